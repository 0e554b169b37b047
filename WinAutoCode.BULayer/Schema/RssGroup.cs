/*
 * Holds the column names of the RssGroup table as strings in three forms: the bare name, the name
 * qualified with the table and a dot, and the name prefixed with the table name with no separator.
 */
using System;

namespace WinAutoCode.BULayer.Schema
{
    public class RssGroup
    {
        public static string TABLENAME = "RssGroup";

        /// <summary>
        /// These fields are static but neither readonly nor const, so any code can reassign them at
        /// run time.
        /// </summary>
        public static string ID = "ID";
        public static string ID_FULL = "RssGroup.ID";
        public static string ID_TABLE_FULL = "RssGroupID";

        public static string FullName = "FullName";
        public static string FullName_FULL = "RssGroup.FullName";
        public static string FullName_TABLE_FULL = "RssGroupFullName";

        public static string URL = "URL";
        public static string URL_FULL = "RssGroup.URL";
        public static string URL_TABLE_FULL = "RssGroupURL";

        public static string Type = "Type";
        public static string Type_FULL = "RssGroup.Type";
        public static string Type_TABLE_FULL = "RssGroupType";

        public static string ParentID = "ParentID";
        public static string ParentID_FULL = "RssGroup.ParentID";
        public static string ParentID_TABLE_FULL = "RssGroupParentID";
    }
}

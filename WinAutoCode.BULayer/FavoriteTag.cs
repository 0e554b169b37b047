/*
 * Holds the values a tree node carries in its Tag: a row ID, a category or URL, the display text,
 * parent and group IDs, and a type. Every field starts as an empty string, and the constructor
 * sets all six.
 */
using System;

namespace WinAutoCode.BULayer
{
   public class FavoriteTag
    {
        public string ID = string.Empty;
        public string Category = string.Empty;
        public string Text = string.Empty;
        public string ParentId = string.Empty;
        public string GroupId = string.Empty;
        public string Type = string.Empty;

        public FavoriteTag(string paramID, string paramCategory, string paramText, string paramParentId, string paramGroupId, string paramType)
        {
            ID = paramID;
            Category = paramCategory;
            Text = paramText;
            ParentId = paramParentId;
            GroupId = paramGroupId;
            Type = paramType;
        }
    }
}

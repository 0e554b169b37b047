namespace WinAutoCode.BULayer.Schema
{
    /// <summary>
    /// 说明：列构造类
    /// </summary>
    public class Group
    {


        //表名
        public static string TABLENAME = "[Group]";
        //ID
        public static string ID = "ID";
        //ID_FULL
        public static string ID_FULL = "Group.ID";
        //ID_TABLE_FULL
        public static string ID_TABLE_FULL = "GroupID";
        //Category
        public static string Category = "Category";
        //Category_FULL
        public static string Category_FULL = "Group.Category";
        //Category_TABLE_FULL
        public static string Category_TABLE_FULL = "GroupCategory";
        //ParentID
        public static string ParentID = "ParentID";
        //ParentID_FULL
        public static string ParentID_FULL = "Group.ParentID";
        //ParentID_TABLE_FULL
        public static string ParentID_TABLE_FULL = "GroupParentID";
        //FullName
        public static string FullName = "FullName";
        //FullName_FULL
        public static string FullName_FULL = "Group.FullName";
        //FullName_TABLE_FULL
        public static string FullName_TABLE_FULL = "GroupFullName";
        //Remark
        public static string Remark = "Remark";
        //Remark_FULL
        public static string Remark_FULL = "Group.Remark";
        //Remark_TABLE_FULL
        public static string Remark_TABLE_FULL = "GroupRemark";
    }
}

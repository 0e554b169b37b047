/*
 * Turns the Group table into a DevExpress tree. Search returns every row in a caller-chosen order.
 * BindGroup reads the rows once through GetList and appends the roots, whose ParentId is -1. It
 * then hands the same DataSet to BindSubGroup, which walks it depth first to add every descendant.
 * Each node carries a FavoriteTag for its row, and getImageIndex picks root icons from the row's
 * Category.
 */
using System;
using System.Data;
using WinAutoCode.BULayer.Data;
using MinoDex.SubstrateLayer.DALayer;
using System.Collections;
namespace WinAutoCode.BULayer
{
	/// <summary>
	///	表数据对象管理： WinAutoCode.BULayer.Schema.Group 相关映射操作
	/// </summary>
    [Serializable]
    public class GroupManager : GroupData
    {
        /// <summary>
        /// 数据查询
        /// </summary>
        public DataSet Search(GroupQuery QueryData)
        {
            //定义查询语句
            string sql = "SELECT * FROM " + WinAutoCode.BULayer.Schema.Group.TABLENAME + " WHERE 1 = 1 ORDER BY " + QueryData.SortField + QueryData.SortDir;
            //定义Hashtable查询参数
            Hashtable ht = new Hashtable();
            //对象初始化，定义了SQL和参数
            BaseDBCon myBaseDBCon = new BaseDBCon();
            DataSet myDataSet = new DataSet();
            try
            {
                myBaseDBCon.Open();
                // SortField and SortDir are joined with no separator, so each must carry its own
                // spaces; the GroupQuery defaults " ID " and " DESC " give "ORDER BY  ID  DESC ".
                myBaseDBCon.Fill(sql, myDataSet, WinAutoCode.BULayer.Schema.Group.TABLENAME, ht);
            }
            catch (Exception ex)
            {
                // The original exception is replaced by a plain Exception whose message ends with
                // the SQL text.
                throw new Exception(ex.Message + "\r\n" + " SQL:" + sql);
            }
            finally
            {
                myBaseDBCon.Close();
            }
            return myDataSet;
        }
        public void BindGroup(DevExpress.XtraTreeList.TreeList myTree)
        {
            BaseDBCon myBaseDBCon = null;
            try
            {
                myBaseDBCon = new BaseDBCon();
                myBaseDBCon.Open();

                DataSet myDataSet = GetList(null, new Hashtable());

                myTree.Nodes.Clear();
                // Only rows with ParentId -1 become roots, so a row whose ParentId matches no
                // existing row is never shown.
                DataRow[] drs = myDataSet.Tables[0].Select("ParentId=-1");
                DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
                for (int i = 0; i < drs.Length; i++)
                {
                    Node = myTree.AppendNode(new object[] { drs[i]["FullName"].ToString() }, null);
                    // The icon is picked by passing Category to getImageIndex, so a root of a known
                    // category keeps its icon whatever its name.
                    Node.SelectImageIndex = this.getImageIndex(drs[i][WinAutoCode.BULayer.Schema.Group.Category].ToString());
                    Node.ImageIndex = Node.SelectImageIndex;
                    // Text comes from FullName and GroupId from the ID column; Type is always
                    // "Group", which the next loop tests.
                    Node.Tag = new FavoriteTag(drs[i]["ID"].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.Category].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.FullName].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.ParentID].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.ID].ToString(), "Group");

                }
                // This runs after all roots exist. Every root appended above has Type "Group", so
                // each one is expanded from the same DataSet without another query.
                for (int i = 0; i < myTree.Nodes.Count; i++)
                {
                    FavoriteTag tag = (FavoriteTag)myTree.Nodes[i].Tag;
                    if (tag.Type == "Group")
                    {
                        BindSubGroup(myTree.Nodes[i], tag.ID, myTree, myDataSet);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // If the BaseDBCon constructor throws (注册码错误!), myBaseDBCon is null and its error is kept.
                if (myBaseDBCon != null) myBaseDBCon.Close();
            }
        }

        /// <summary>
        /// Each child is appended and its own subtree finished before the next sibling. Id goes
        /// into the filter unquoted, so "5" gives "ParentId=5". The rows must form a tree, because
        /// a row that is its own ancestor recurses without end.
        /// </summary>
        public void BindSubGroup(DevExpress.XtraTreeList.Nodes.TreeListNode myNode, string Id, DevExpress.XtraTreeList.TreeList myTree, DataSet myDs)
        {
            DataRow[] drs = myDs.Tables[0].Select("ParentId=" + Id);
            DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
            for (int i = 0; i < drs.Length; i++)
            {
                Node = myTree.AppendNode(new object[] { drs[i][WinAutoCode.BULayer.Schema.Group.FullName].ToString() }, myNode);                
                // Below the roots every node gets icon 0, whatever its Category.
                Node.SelectImageIndex = 0;
                Node.ImageIndex = 0;
                Node.Tag = new FavoriteTag(drs[i]["ID"].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.Category].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.FullName].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.ParentID].ToString(), drs[i][WinAutoCode.BULayer.Schema.Group.ID].ToString(), "Group");
                BindSubGroup(Node, drs[i]["ID"].ToString(), myTree, myDs);
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive: "Xml" gives 1 but "xml" falls through. Any
        /// unmatched value, null included, keeps 0, which is also the sub-group icon.
        /// </summary>
        public int getImageIndex(string Category)
        {
            int ImageIndex = 0;
            switch (Category)
            { 
                case "C#":
                    ImageIndex = 7;
                    break;
                case "Javascript":
                    ImageIndex = 2;
                    break;
                case "Xml":
                    ImageIndex = 1;
                    break;
                case "Html":
                    ImageIndex = 6;
                    break;
                case "Winform":
                    ImageIndex = 3;
                    break;
                case "Ajax":
                    ImageIndex = 9;
                    break;
                case "TSQL":
                    ImageIndex = 10;
                    break;
                case "Report":
                    ImageIndex = 11;
                    break;
            }
            return ImageIndex;
        }
    }
}

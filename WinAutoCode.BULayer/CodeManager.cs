/*
 * Reads rows of the Code table in two ways. Search runs a full-table SELECT ordered by a
 * CodeQuery's sort settings and returns the filled DataSet. BindCode takes the list from the
 * inherited GetList and hangs each code row under the matching group node of a TreeList. Both get
 * their table and column names from Schema.Code. CodeQuery only carries the two ORDER BY
 * fragments.
 */
using System;
using System.Data;
using DevExpress.XtraTreeList ;
using DevExpress.XtraTreeList.Nodes ; 
using MinoDex.SubstrateLayer.DALayer;

using WinAutoCode.BULayer.Data;

namespace WinAutoCode.BULayer
{
	/// <summary>
	/// 代码库管理
	/// </summary>
	[Serializable()]
	public class CodeManager : CodeData
	{
		public DataSet Search(CodeQuery QueryData)
		{
			// The WHERE 1 = 1 lets extra conditions each start with AND; Search adds none, so
			// every row of the table is returned, sorted by QueryData's SortField and SortDir.
			string strSQL = "SELECT * FROM " + Schema.Code.TABLENAME + " WHERE 1 = 1 ORDER BY " + QueryData.SortField + QueryData.SortDir;
			// Passed to Fill empty, since the statement has no parameter markers.
			System.Collections.Hashtable hash = new System.Collections.Hashtable();
			BaseDBCon objDBCom = new BaseDBCon();
			DataSet ds = new DataSet();
			try
			{ 
				objDBCom.Open();
				objDBCom.Fill(strSQL,ds,Schema.Code.TABLENAME,hash); 
			}
			catch( Exception e )
			{
				// Any failure is rethrown as a plain Exception whose message ends with the SQL
				// text, so the failing statement can be seen. The finally block still closes the
				// connection.
				throw new Exception( e.Message + "\r\n SQL:" + strSQL);
			}
			finally
			{
				objDBCom.Close(); 
			}
			return ds;
		}

		public void BindCode(TreeList myTree)
		{
			DataSet ds =GetList(null,new System.Collections.Hashtable());
			 
			TreeListNode myNode = null;
			FavoriteTag tagValue = null;
			// Only the top-level nodes and their direct children are visited, so deeper groups get
			// no code nodes. Each visited node must hold a FavoriteTag in Tag, or the cast or the
			// Type read fails.
			for(int j=0; j<myTree.Nodes.Count;j++)
			{
				tagValue = (FavoriteTag)myTree.Nodes[j].Tag;
  
                if (tagValue.Type == "Group")
                {

                    // The tag ID is pasted into the filter text, so it must be a value
                    // DataTable.Select can compare with GroupId. For example, ID 5 gives
                    // "GroupId=5".
                    DataRow[] rows = ds.Tables[0].Select("GroupId=" + tagValue.ID );
                    for (int i = 0; i < rows.Length; i++)
                    {
                        myNode = myTree.AppendNode(new object[] { rows[i][WinAutoCode.BULayer.Schema.Code.Title].ToString() }, myTree.Nodes[j]);
                        myNode.ImageIndex = 11;
                        myNode.SelectImageIndex = 11;
                        myNode.Tag = new FavoriteTag(rows[i]["ID"].ToString(), rows[i][WinAutoCode.BULayer.Schema.Code.Category].ToString(), rows[i][WinAutoCode.BULayer.Schema.Code.Title].ToString(), "", rows[i][WinAutoCode.BULayer.Schema.Code.GroupID].ToString(), "Code");
                    }
                }

                // Code nodes just appended to this node are counted here too, but their tag Type
                // is "Code", so they are skipped.
                for (int m = 0; m < myTree.Nodes[j].Nodes.Count; m++)
                {
                    tagValue = (FavoriteTag)myTree.Nodes[j].Nodes[m].Tag;

                    if (tagValue.Type == "Group")
                    {
                        DataRow[] rows = ds.Tables[0].Select("GroupId=" + tagValue.ID);
                        for (int i = 0; i < rows.Length; i++)
                        {
                            myNode = myTree.AppendNode(new object[] { rows[i][WinAutoCode.BULayer.Schema.Code.Title].ToString() }, myTree.Nodes[j].Nodes[m]);
                            myNode.ImageIndex = 11;
                            myNode.SelectImageIndex = 11;
                            myNode.Tag = new FavoriteTag(rows[i]["ID"].ToString(), rows[i][WinAutoCode.BULayer.Schema.Code.Category].ToString(), rows[i][WinAutoCode.BULayer.Schema.Code.Title].ToString(), "", rows[i][WinAutoCode.BULayer.Schema.Code.GroupID].ToString(), "Code");
                        }
                    }
                }
			}
		}
	}

	/// <summary>
	/// 代码库查询
	/// </summary>
	[Serializable()]
	public class CodeQuery
	{

		/// <summary>
		/// The surrounding spaces keep the joined SQL valid: the defaults give "... ORDER BY  ID
		/// DESC ".
		/// </summary>
		public string SortField = " ID ";			//排序字段
		public string SortDir = " DESC ";			//排序方式
		
	}
}

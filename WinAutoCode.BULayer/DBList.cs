/*
 * Fills DevExpress TreeList controls with the objects of the SQL Server database described by a
 * DBEntity, and reads or drops single objects by name. Table, view, procedure and function lists
 * arrive as DataSets from BUDBCenter, while the node-based overloads walk an SMO Database's
 * collections directly. Nodes carry a TreeNodeTag whose Tag string names their kind ("DataBase",
 * "Table", "Columns", "Column", "View", "StoredProcedure", "Fuc" and folder kinds), which is how
 * other code tells nodes apart. Tables are bound in two steps: BindDataTable builds the table
 * nodes, each with an empty "字段" child, and BindColumns later fills that child for one table. Each
 * static method opens and closes its own connection per call.
 */
using System;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTreeList;
using Microsoft.SqlServer.Management.Smo;
using MinoDex.SubstrateLayer.DALayer;
using Microsoft.SqlServer.Management.Common;

namespace WinAutoCode.BULayer
{
    /// <summary>
    /// 提取数据库中的对象
    /// </summary>
    public class DBList
    {
        /// <summary>
        /// 绑定表到TreeList
        /// </summary>
        /// <param name="myTree"></param>
        /// <param name="myDBEntity"></param>
        public string BindDataTable(TreeList myTree, DBEntity myDBEntity)
        {
            // Declared outside the try so the finally block can reach it and close the connection.
            BaseDBCon con = null;
            string myTableIds = string.Empty;
            try
            {
                // BUDBCenter builds the connection string from the DBEntity, and the opened
                // BaseDBCon is handed to GetTables rather than opened there.
                con = new BaseDBCon(BUDBCenter.getConnectString(myDBEntity));
                con.Open();
                DataSet ds = BUDBCenter.GetTables(con, myDBEntity);
                // Clearing first means each call rebuilds the whole tree, leaving a single root
                // named after the database.
                myTree.Nodes.Clear();
                TreeListNode treeRootNode = myTree.AppendNode(new object[] { myDBEntity.DataBase }, null);
                TreeNodeTag myNodeTag = new TreeNodeTag("DataBase", myDBEntity.DataBase, "", "");//节点类型
                treeRootNode.Tag = myNodeTag;

                treeRootNode.ImageIndex = 6;
                treeRootNode.SelectImageIndex = 6;

                TreeListNode treeNode = null;
                TreeListNode treeColumnsNode = null;
                // Each row of the first result table becomes a child of the root, with its NAME,
                // ID and Remark fields copied into the tag's Text, ID and Remark.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    treeNode = myTree.AppendNode(new object[] { ds.Tables[0].Rows[i]["NAME"].ToString() }, treeRootNode);
                    treeNode.SelectImageIndex = 1;
                    treeNode.ImageIndex = 1;
                    treeNode.Tag = new TreeNodeTag("Table", ds.Tables[0].Rows[i]["NAME"].ToString(), ds.Tables[0].Rows[i]["ID"].ToString(), ds.Tables[0].Rows[i]["Remark"].ToString());
                    // Builds a comma-separated list of quoted ids. "id" and "ID" reach the same
                    // column because DataTable column lookup falls back to a case-insensitive
                    // match. For example, ids 5 and 9 give "'5','9',".
                    myTableIds += "'" + ds.Tables[0].Rows[i]["id"].ToString() + "',";
                }
                // With no tables, myTableIds stays empty, so it is returned as "" and the trim is skipped.
                if (myTableIds.Length > 0)
                {
                    // Drops the trailing comma, so "'5','9'," becomes "'5','9'". This is the same
                    // quoted format that BindColumns passes to GetColumns for a single id.
                    myTableIds = myTableIds.Substring(0, myTableIds.Length - 1);
                }
                // A second pass over the root's children. Every child was added above as a Table
                // node, so each one gets exactly one "字段" child. BindColumns appends columns to
                // myNode.Nodes[0], so this child must stay the first child of its table node.
                for (int i = 0; i < treeRootNode.Nodes.Count; i++)
                {
                    TreeNodeTag tnt = (TreeNodeTag)treeRootNode.Nodes[i].Tag;
                    if (tnt.Tag == "Table")
                    {
                        treeColumnsNode = myTree.AppendNode(new object[] { "字段" }, treeRootNode.Nodes[i]);
                        treeColumnsNode.SelectImageIndex = 4;
                        treeColumnsNode.ImageIndex = 4;
                        treeColumnsNode.Tag = new TreeNodeTag("Columns", "字段", "", "");
                    }
                }
                treeRootNode.Expanded = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                con.Close();
            }
            // The quoted id list is the only return value, and the tree is changed in place. On
            // failure the exception is rethrown after the connection is closed, and nothing is
            // returned.
            return myTableIds;
        }

        /// <summary>
        /// 绑定StoredProcedures到TreeList
        /// </summary>
        /// <param name="myTree"></param>
        /// <param name="myDBEntity"></param>
        public void BindStoredProcedures(TreeList myTree, DBEntity myDBEntity)
        {
            try
            {
                // BUDBCenter.getSPs handles its own connection, so this method opens none.
                DataSet ds = BUDBCenter.getSPs(myDBEntity);
                myTree.Nodes.Clear();
                TreeListNode treeRootNode = myTree.AppendNode(new object[] { myDBEntity.DataBase }, null);
                TreeNodeTag myNodeTag = new TreeNodeTag("SPFolder", myDBEntity.DataBase, "", "");//节点类型
                treeRootNode.Tag = myNodeTag;

                treeRootNode.ImageIndex = 4;
                treeRootNode.SelectImageIndex = 4;

                TreeListNode treeNode = null;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    treeNode = myTree.AppendNode(
                        new object[] { ds.Tables[0].Rows[i]["NAME"].ToString() }, treeRootNode);
                    treeNode.SelectImageIndex = 7;
                    treeNode.ImageIndex = 7;
                    // The tag's ID slot holds ImplementationType and its Remark slot holds Urn,
                    // not an id and a remark as the field names suggest.
                    treeNode.Tag = new TreeNodeTag
                        ("StoredProcedure", ds.Tables[0].Rows[i]["NAME"].ToString(), ds.Tables[0].Rows[i]["ImplementationType"].ToString(),
                        ds.Tables[0].Rows[i]["Urn"].ToString());
                }
                treeRootNode.Expanded = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       
        /// <summary>
        /// 绑定函数
        /// </summary>
        /// <param name="myTree"></param>
        /// <param name="myDBEntity"></param>
        public void BindFunctions(TreeList myTree, DBEntity myDBEntity)
        {
            try
            {
                myTree.Nodes.Clear();
                // Unlike the other bind methods, the root is labelled with a fixed caption rather
                // than the database name.
                TreeListNode treeRootNode = myTree.AppendNode(new object[] { "函数列表" }, null);
                TreeNodeTag myNodeTag = new TreeNodeTag("ViewFolder", myDBEntity.DataBase, "", "");//节点类型
                treeRootNode.Tag = myNodeTag;

                treeRootNode.ImageIndex = 4;
                treeRootNode.SelectImageIndex = 4;


                TreeListNode treeNode = null;
                TreeListNode treeTableValueNode = myTree.AppendNode(new object[] { "表值函数" }, treeRootNode);
                myNodeTag = new TreeNodeTag("FucFolder", myDBEntity.DataBase, "", "");//节点类型
                treeRootNode.Tag = myNodeTag;

                treeTableValueNode.ImageIndex = 4;
                treeTableValueNode.SelectImageIndex = 4;

                TreeListNode treeScalarValueNode = myTree.AppendNode(new object[] { "标量值函数" }, treeRootNode);
                myNodeTag = new TreeNodeTag("FucFolder", myDBEntity.DataBase, "", "");//节点类型
                treeRootNode.Tag = myNodeTag;

                treeScalarValueNode.ImageIndex = 4;
                treeScalarValueNode.SelectImageIndex = 4;
                // Table-valued functions go under the first folder node; scalar functions are
                // added further down under the second.
                DataSet ds = BUDBCenter.getTableFunctions(myDBEntity);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    treeNode = myTree.AppendNode(
                        new object[] { ds.Tables[0].Rows[i]["NAME"].ToString() }, treeTableValueNode);
                    treeNode.SelectImageIndex = 7;
                    treeNode.ImageIndex = 7;
                    // The ID slot holds the function's schema and the Remark slot holds its Urn.
                    // Name and schema are the two values getFunction needs to look up a
                    // definition.
                    treeNode.Tag = new TreeNodeTag
                        ("Fuc", ds.Tables[0].Rows[i]["NAME"].ToString(), ds.Tables[0].Rows[i]["Schema"].ToString(),
                        ds.Tables[0].Rows[i]["Urn"].ToString());
                }

                #region 标量值函数
                ds = BUDBCenter.getVarFunctions(myDBEntity);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    treeNode = myTree.AppendNode(
                        new object[] { ds.Tables[0].Rows[i]["NAME"].ToString() }, treeScalarValueNode);
                    treeNode.SelectImageIndex = 7;
                    treeNode.ImageIndex = 7;
                    treeNode.Tag = new TreeNodeTag
                        ("Fuc", ds.Tables[0].Rows[i]["NAME"].ToString(), ds.Tables[0].Rows[i]["Schema"].ToString(),
                        ds.Tables[0].Rows[i]["Urn"].ToString());
                }
                #endregion
                treeRootNode.Expanded = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绑定存储过程到TreeList
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="myTree"></param>
        /// <param name="db"></param>
        /// <param name="myDBEntity"></param>
        public void BindStoredProcedures(TreeListNode myNode, TreeList myTree, Database db, DBEntity myDBEntity)
        {
            // Captured before db is reassigned by the SMO lookup below, so the finally block can
            // still tell whether this call opened the connection. A Database supplied by the
            // caller keeps its connection open.
            bool ownConnection = db == null;
            ServerConnection conn = null;
            // Any failure from here on is caught and discarded, so the tree keeps whatever nodes
            // were appended before it.
            try
            {
                if (db == null)
                {
                    // Connects through SMO using Workstation as the server name, then picks the
                    // database by DataBase name from the server's Databases collection.
                    conn = new ServerConnection(myDBEntity.Workstation, myDBEntity.UserName, myDBEntity.Password);
                    Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(conn);
                    conn.Connect();
                    db = server.Databases[myDBEntity.DataBase];
                }
                TreeListNode treeNode = null;

                // Appends under myNode without clearing it first, so calling this twice for the
                // same node adds each procedure twice.
                foreach (StoredProcedure sp in db.StoredProcedures)
                {
                    // System procedures are skipped, so only user-defined ones appear.
                    if (sp.IsSystemObject == false)
                    {
                        treeNode = myTree.AppendNode
                              (new object[] { sp.Name }, myNode);
                        treeNode.SelectImageIndex = 7;
                        treeNode.ImageIndex = 7;
                        // Only the name is stored, so ID and Remark stay empty, unlike the
                        // DataSet-based overload, which keeps ImplementationType and Urn.
                        treeNode.Tag = new TreeNodeTag
                            ("StoredProcedure", sp.Name, "", "");
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (ownConnection)
                {
                    // If the ServerConnection constructor threw, conn is still null here while
                    // ownConnection is true.
                    conn.Disconnect();
                }
            }
        }

        /// <summary>
        /// 绑定视图
        /// </summary>
        /// <param name="myTree"></param>
        /// <param name="myDBEntity"></param>
        public void BindViews(TreeList myTree, DBEntity myDBEntity)
        {
            try
            {
                DataSet ds = BUDBCenter.getViews(myDBEntity);
                myTree.Nodes.Clear();
                TreeListNode treeRootNode = myTree.AppendNode(new object[] { myDBEntity.DataBase }, null);
                TreeNodeTag myNodeTag = new TreeNodeTag("ViewFolder", myDBEntity.DataBase, "", "");//节点类型
                treeRootNode.Tag = myNodeTag;

                treeRootNode.ImageIndex = 4;
                treeRootNode.SelectImageIndex = 4;


                TreeListNode treeNode = null;

                // As with functions, the tag's ID slot holds the view's Schema and its Remark slot
                // holds the Urn.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    treeNode = myTree.AppendNode(
                        new object[] { ds.Tables[0].Rows[i]["NAME"].ToString() }, treeRootNode);
                    treeNode.SelectImageIndex = 7;
                    treeNode.ImageIndex = 7;
                    treeNode.Tag = new TreeNodeTag
                        ("View", ds.Tables[0].Rows[i]["NAME"].ToString(), ds.Tables[0].Rows[i]["Schema"].ToString(),
                        ds.Tables[0].Rows[i]["Urn"].ToString());
                }
                treeRootNode.Expanded = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 绑定视图到TreeList
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="myTree"></param>
        /// <param name="db"></param>
        /// <param name="myDBEntity"></param>
        public void BindViews(TreeListNode myNode, TreeList myTree, Database db, DBEntity myDBEntity)
        {
            // Same ownership rule as the procedure overload: only a connection opened here is
            // disconnected.
            bool ownConnection = db == null;
            ServerConnection conn = null;
            try
            {
                TreeListNode treeNode = null;
                if (db == null)
                {
                    conn = new ServerConnection(myDBEntity.Workstation, myDBEntity.UserName, myDBEntity.Password);
                    Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(conn);
                    conn.Connect();
                    db = server.Databases[myDBEntity.DataBase];
                }

                // Non-system views are appended under myNode. The node is not cleared first, so
                // repeated calls duplicate the views.
                foreach (Microsoft.SqlServer.Management.Smo.View v in db.Views)
                {
                    if (v.IsSystemObject == false)
                    {
                        treeNode = myTree.AppendNode
                              (new object[] { v.Name }, myNode);
                        treeNode.SelectImageIndex = 7;
                        treeNode.ImageIndex = 7;
                        treeNode.Tag = new TreeNodeTag
                            ("View", v.Name, "", "");
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                if (ownConnection)
                {
                    conn.Disconnect();
                }
            }
        }
        /// <summary>
        /// 绑定列到TreeList
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="myNode"></param>
        /// <param name="myDBEntity"></param>
        /// <param name="myTree"></param>
        public void BindColumns(string ID, TreeListNode myNode, DBEntity myDBEntity, TreeList myTree)
        {
            BaseDBCon con = null;
            try
            {
                con = new BaseDBCon(BUDBCenter.getConnectString(myDBEntity));
                con.Open();
                                // The single ID is wrapped in quotes to match the list format
                                // returned by BindDataTable. For example, ID "5" is passed as
                                // "'5'".
                                DataSet ds = BUDBCenter.GetColumns(con, myDBEntity, "'" + ID + "'");
                TreeListNode tn = myTree.Nodes[0];
                TreeListNode treeNode = null;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Columns go under myNode.Nodes[0], the "字段" child that BindDataTable created.
                    // A node without that child makes this access throw, and the empty catch below
                    // absorbs it.
                    treeNode = myTree.AppendNode(
                        new object[] { ds.Tables[0].Rows[i]["字段名"].ToString() }, myNode.Nodes[0]);
                    // A 主键 value of "√" marks a primary-key column, which gets image 5; every
                    // other column gets image 3.
                    if (ds.Tables[0].Rows[i]["主键"].ToString() == "√")
                    {
                        treeNode.SelectImageIndex = 5;
                        treeNode.ImageIndex = 5;
                    }
                    else
                    {
                        treeNode.SelectImageIndex = 3;
                        treeNode.ImageIndex = 3;
                    }
                    treeNode.Tag = new TreeNodeTag
                        ("Column", ds.Tables[0].Rows[i]["字段名"].ToString(), "", "");
                }
                TreeNodeTag tnt = (TreeNodeTag)myNode.Tag;
                // The Load flag is set only after every column has been appended. If anything
                // above throws, the flag stays false.
                tnt.Load = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Returns one procedure's full script by joining SMO's TextHeader (the CREATE … AS part)
        /// with its TextBody. Connect runs before the try, so only failures after connecting reach
        /// the Disconnect.
        /// </summary>
        public static string getStoredProcedure(string Name, DBEntity myDBEntity, SolutionManager mySolution)
        {
            ServerConnection conn = new ServerConnection(myDBEntity.Workstation, myDBEntity.UserName, myDBEntity.Password);

            Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(conn);
            conn.Connect();
            try
            {
                Microsoft.SqlServer.Management.Smo.Database db = server.Databases[myDBEntity.DataBase];

                Microsoft.SqlServer.Management.Smo.StoredProcedure sp = db.StoredProcedures[Name];
                string Script = sp.TextHeader;
                Script = Script + sp.TextBody;
                return Script;
            }
            finally
            {
                // Disconnect is in a finally block, so an exception above does not leave the
                // connection open.
                conn.Disconnect();
            }
        }

        /// <summary>
        /// Reads a function's definition with a catalog query instead of SMO. The type list covers
        /// SQL Server's function kinds: TF, FN, IF, FS and FT. Ower is matched against the schema
        /// name.
        /// </summary>
        public static string getFunction(string Name, string Ower, DBEntity myDBEntity)
        {
            // Single quotes in Name and Ower are doubled so that each value stays inside its N'…'
            // literal, and null becomes an empty string. For example, a'b becomes a''b.
            string sql = @"SELECT
                                ISNULL(smudf.definition, ssmudf.definition) AS [Definition]
                                FROM
                                sys.all_objects AS udf
                                LEFT OUTER JOIN sys.sql_modules AS smudf ON smudf.object_id = udf.object_id
                                LEFT OUTER JOIN sys.system_sql_modules AS ssmudf ON ssmudf.object_id = udf.object_id
                                WHERE
                                (udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and(udf.name=N'" + (Name ?? string.Empty).Replace("'", "''") + @"' and SCHEMA_NAME(udf.schema_id)=N'" + (Ower ?? string.Empty).Replace("'", "''") + @"')";
            BaseDBCon con = new BaseDBCon(BUDBCenter.getConnectString(myDBEntity));
            con.Open();
            try
            {
                // ISNULL returns the user module's definition when one exists and otherwise falls
                // back to the system module's definition.
                return con.ExecuteScalar(sql).ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Same connect, look up and join pattern as getStoredProcedure, applied to a view.
        /// </summary>
        public static string getView(string Name, DBEntity myDBEntity, SolutionManager mySolution)
        {
            ServerConnection conn =
                new ServerConnection(myDBEntity.Workstation, myDBEntity.UserName, myDBEntity.Password);
            Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(conn);
            conn.Connect();
            try
            {
                Microsoft.SqlServer.Management.Smo.Database db = server.Databases[myDBEntity.DataBase];

                Microsoft.SqlServer.Management.Smo.View view = db.Views[Name];
                string Script = view.TextHeader;
                Script = Script + view.TextBody;
                return Script;
            }
            finally
            {
                conn.Disconnect();
            }
        }

        /// <summary>
        /// Drops one object by name. Type is compared in upper case, so "view", "storedprocedure"
        /// and "table" match in any casing. Any other Type drops nothing, but the connection is
        /// still opened and closed.
        /// </summary>
        public static void Del(string Name, DBEntity myDBEntity, SolutionManager mySolution, string Type)
        {
            ServerConnection conn =
                new ServerConnection(myDBEntity.Workstation, myDBEntity.UserName, myDBEntity.Password);
            Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(conn);
            conn.Connect();
            try
            {
                Microsoft.SqlServer.Management.Smo.Database db = server.Databases[myDBEntity.DataBase];

                if (Type.ToUpper() == "VIEW")
                {
                    Microsoft.SqlServer.Management.Smo.View view = db.Views[Name];
                    view.Drop();
                }
                else if (Type.ToUpper() == "StoredProcedure".ToUpper())
                {
                    Microsoft.SqlServer.Management.Smo.StoredProcedure sp = db.StoredProcedures[Name];
                    sp.Drop();
                }
                else if (Type.ToUpper() == "Table".ToUpper())
                {
                    Microsoft.SqlServer.Management.Smo.Table tb = db.Tables[Name];
                    tb.Drop();
                }
            }
            finally
            {
                conn.Disconnect();
            }
        }
    }
}

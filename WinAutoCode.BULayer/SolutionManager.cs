/*
 * Keeps code-generation solutions in Solution.xml under the application base directory. Each
 * operation reloads the whole file through getList and finds a row by ID with a DataTable filter
 * whose values pass through EscapeFilter. It then changes the in-memory DataSet and writes all of
 * it back, so the file is the only state shared between calls. FillDr maps this object's
 * properties onto a row by the Solution schema's column names, and getEmptyDs builds those columns
 * when no file exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode.BULayer.Schema;
using WinAutoCode.BULayer.Data;

namespace WinAutoCode.BULayer
{
    [Serializable]
    public class SolutionManager : SolutionData
    {
        /// <summary>
        /// 获得Class名称
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string getClassName(string TableName)
        {
            // Each '|'-separated part of ClassDelFiled is removed from the table name in turn,
            // wherever it occurs, and empty parts are dropped by RemoveEmptyEntries. Example:
            // ClassDelFiled "tb_|T_" and TableName "tb_Order" give "Order"; an empty ClassDelFiled
            // returns the name unchanged.
            string ClassName = TableName;
            string[] myDelParts = ClassDelFiled.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < myDelParts.Length; i++)
            {
                ClassName = ClassName.Replace(myDelParts[i], "");
            }
            return ClassName;
        }
        /// <summary>
        /// 获得空数据集
        /// </summary>
        /// <returns></returns>
        private DataSet getEmptyDs()
        {
            // Columns are added without a type, so each is a string column; their names must match
            // the ones FillDr writes.
            DataSet ds = new DataSet("Solution");
            DataTable dt = new DataTable("Tables");
            ds.Tables.Add(dt);
            DataColumnCollection dcs = dt.Columns;
            DataColumn[] dcArray = new DataColumn[] {new DataColumn(Solution.ClassDelFiled),
					new DataColumn(Solution.CreateBUDir),
					new DataColumn(Solution.CreateUIDir), 
					new DataColumn(Solution.DataClassName), 
					new DataColumn(Solution.DBPwd), 
					new DataColumn(Solution.DBServer), 
					new DataColumn(Solution.DBType), 
					new DataColumn(Solution.DBUser), 
					new DataColumn(Solution.EditClassName), 
					new DataColumn(Solution.FullName),
					new DataColumn(Solution.ID),
					new DataColumn(Solution.ManagerClassName), 
					new DataColumn(Solution.NameSpace), 
					new DataColumn(Solution.Remark), 
					new DataColumn(Solution.SaveDir), 
					new DataColumn(Solution.SchemaClassName), 
					new DataColumn(Solution.SearchClassName), 
					new DataColumn(Solution.TABLENAME),
                    new DataColumn(Solution.DataBase)};
            dcs.AddRange(dcArray);
            return ds;
        }
        /// <summary>
        /// 生成DataSet
        /// </summary>
        /// <param name="mySolution"></param>
        /// <param name="myDs"></param>
        private void FillDs( SolutionManager mySolution,DataSet myDs)
        {

            // NewRow only creates a row with the table's schema; the row joins the table through
            // Rows.Add after FillDr has filled it.
            DataRow newDr = myDs.Tables[0].NewRow();
            FillDr(mySolution, newDr);
            myDs.Tables[0].Rows.Add(newDr);

        }
        /// <summary>
        /// DataRow
        /// </summary>
        /// <param name="mySolution"></param>
        /// <param name="myDr"></param>
        /// <returns></returns>
        public DataRow FillDr(SolutionManager mySolution,DataRow myDr)
        {
           // Indexing by name throws if the row's table lacks that column, so the table must carry
           // every column written here, as getEmptyDs builds it.
           myDr[Solution.ClassDelFiled] = mySolution.ClassDelFiled;
            myDr[Solution.CreateBUDir] = mySolution.CreateBUDir;
            myDr[Solution.CreateUIDir] = mySolution.CreateUIDir;
            myDr[Solution.DataClassName] = mySolution.DataClassName;
            myDr[Solution.DBPwd] = mySolution.DBPwd;
            myDr[Solution.DBServer] = mySolution.DBServer;
            myDr[Solution.DBType] = mySolution.DBType;
            myDr[Solution.DBUser] = mySolution.DBUser;
            myDr[Solution.EditClassName] = mySolution.EditClassName;
            myDr[Solution.FullName] = mySolution.FullName;
            myDr[Solution.ID] = mySolution.ID;
            myDr[Solution.ManagerClassName] = mySolution.ManagerClassName;
            myDr[Solution.NameSpace] = mySolution.NameSpace;
            myDr[Solution.Remark] = mySolution.Remark;
            myDr[Solution.SaveDir] = mySolution.SaveDir;
            myDr[Solution.SchemaClassName] = mySolution.SchemaClassName;
            myDr[Solution.SearchClassName] = mySolution.SearchClassName;
            myDr[Solution.DataBase] = mySolution.DataBase;
           return myDr;
        }
        /// <summary>
        /// 列表
        /// </summary>
        public DataSet getList()
        {
            DataSet newDs = new DataSet();
            // When the file is missing, or holds no solution since the last was deleted, the empty
            // table with every column is used so that Tables[0] and its columns always exist for callers.
            if(File.Exists(AppDomain.CurrentDomain.BaseDirectory+"Solution.xml"))
                newDs.ReadXml(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            if (newDs.Tables.Count == 0)
                newDs = getEmptyDs();
            return newDs;
        }
        /// <summary>
        /// Returns a path relative to SaveDir, such as BULayer\User\ for ClassName "User" when
        /// CreateBUDir is "1", after making sure the folder exists. Any other flag value gives an
        /// empty string, so files land directly in SaveDir.
        /// </summary>
        public string getBUDir(string ClassName)
        {
            string myDir = string.Empty;
            if (CreateBUDir == "1")
            {
                myDir = "BULayer\\" + ClassName + "\\";
                CheckDir(myDir);
            }
            return myDir;
        }
        public string getUIDir(string ClassName)
        {
            string myDir = string.Empty;
            if (CreateUIDir == "1")
            {
                myDir = "UILayer\\" + ClassName + "\\";
                CheckDir(myDir);
            }
            return myDir;
        }
        /// <summary>
        /// 目录不存在，自动创建目录
        /// </summary>
        public void CheckDir(string DirName)
        {
            // SaveDir and DirName are joined by plain concatenation, so SaveDir needs a trailing
            // separator for the folder to land inside it. CreateDirectory also makes any missing
            // parent folders.
            if (!Directory.Exists(SaveDir +
                DirName))
            {
                Directory.CreateDirectory(SaveDir +
             DirName);
            }
        }
        //增加方法
        public override string Add(BaseDBCon myBaseDBCon)
        {
            // A fresh GUID is assigned on every call, so adding the same object twice stores two
            // entries with different IDs.
            ID = System.Guid.NewGuid().ToString();
            try
            {
                DataSet myDs = null;
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml"))
                    myDs = getEmptyDs();
                else
                    myDs = getList();
                FillDs(this,myDs);
                myDs.WriteXml(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            }
            catch (Exception)
            {
                // On any failure while reading or writing the file, the ID is cleared, so an empty
                // return, which also stays in this object's ID, signals failure.
                ID = string.Empty;
            }
            return ID;
        }
        public void getSolution(string ID)
        {
            DataSet myDs = getList();
            // The parameter shadows the ID property. When no row matches, GetFromDataRow is not
            // called and the object keeps its current values.
            DataRow[] myDrs = myDs.Tables[0].Select("ID='" + EscapeFilter(ID) + "'");
            if (myDrs.Length > 0)
              GetFromDataRow(myDrs[0]);
        }
       
        /// <summary>
        /// 修改方法
        /// </summary>
        public override int Updata(BaseDBCon myBaseDBCon)
        {
            DataSet myDs = getList();
            // Only the first row with this object's ID is overwritten before the file is
            // rewritten; with no match, the file is left alone and 0 is returned.
            DataRow[] myDrs = myDs.Tables[0].Select("ID='" + EscapeFilter(ID) + "'");
            if (myDrs.Length>0)
            {
               
               FillDr(this, myDrs[0]);
               
               myDs.WriteXml(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
               return 1;
            }
           else
               return 0;
        }

        /// <summary>
        /// 读取数据是否已经存在
        /// </summary>
        /// <returns>返回值，存在：true 不存在：false </returns>
        public bool Exists()
        {
            DataSet myDs = getList();
            try
            {
                // True when a different solution already uses this FullName; leaving out the
                // object's own ID lets an existing solution be saved again under its unchanged
                // name.
                DataRow[] myDrs = myDs.Tables[0].Select("FullName ='" + EscapeFilter(FullName) + "' AND ID <>'" + EscapeFilter(ID) + "'");
                return myDrs.Length > 0 ? true : false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
         }

        /// <summary>
        /// 删除方法
        /// </summary>
        public int Delete(BaseDBCon myBaseDBCon)
        {
            DataSet myDs = getList();
            DataRow[] myDrs = myDs.Tables[0].Select("ID='" + EscapeFilter(ID) + "'");
            if (myDrs.Length > 0)
            {
                // Only the first row with the ID is removed, and 1 is returned after the file is
                // rewritten; 0 means no row matched.
                myDs.Tables[0].Rows.Remove(myDrs[0]);
                myDs.WriteXml(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
                return 1;
            }
            else
                return 0;
        }

        /// <summary>
        /// 转义筛选表达式中的单引号
        /// </summary>
        private static string EscapeFilter(string value)
        {
            // Doubling single quotes keeps a value such as a'b literal inside the quoted filter,
            // giving ID='a''b'. A null passes through and concatenates as empty, so the filter
            // becomes ID=''.
            return value == null ? null : value.Replace("'", "''");
        }
      
    }

}

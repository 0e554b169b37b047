/*
 * Maps rows of the T_Formula table to public string fields and back through the BaseDBCon and
 * BUSQLBuilder data classes. Get and GetFromDataSet read one record into the current instance. The
 * list methods return the raw DataSet or reader. Add, Update and Delete write a record taken from
 * the passed object or ID. The static Field_ names are the column names shared by the reads and
 * the writes.
 */
using System;
using System.Data;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer
{
    public class BUFormula
    {
        /// <summary>
        /// These names are static but not readonly, and every query built here concatenates them
        /// into the SQL text.
        /// </summary>
        public static string TableName = "T_Formula";

        public static string Field_ID = "ID";
        public static string Field_FullName = "FullName";
        public static string Field_Code = "Code";
        public static string Field_Company = "Company";
        public static string Field_Tel = "Tel";
        public static string Field_TotalSum = "TotalSum";
        public static string Field_Address = "Address";
        public static string Field_CreateDate = "CreateDate";
        public static string Field_CreateStaff = "CreateStaff";

        public string ID = string.Empty;
        public string FullName = string.Empty;
        public string Code = string.Empty;
        public string Company = string.Empty;
        public string Tel = string.Empty;
        public string Address = string.Empty;
        public string CreateDate = string.Empty;
        public string CreateStaff = string.Empty;
        
        public BUFormula()
        { 

        }
        
        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            ID = string.Empty;
            FullName = string.Empty;
            Code = string.Empty;
            Company = string.Empty;
            Tel = string.Empty;
            Address = string.Empty;
            CreateDate = string.Empty;
            CreateStaff = string.Empty;
        }
        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="myBaseDBCon">数据访问对象</param>
        /// <param name="paramID">编号</param>
        public void Get(BaseDBCon myBaseDBCon, string paramID)
        {
            // The ID value is bound through the "?" placeholder and never concatenated into the
            // SQL.
            string mySql = " SELECT *  FROM " + TableName + " WHERE " + Field_ID + " = ? ";
            string[] parameterString = new string[] { Field_ID };
             object[] parameterObject = new object[] { paramID };
            DataSet myDataSet = new DataSet();
            myBaseDBCon.Fill(mySql, myDataSet, TableName, parameterString, parameterObject);
            this.GetFromDataSet(myDataSet);
        }

        /// <summary>
        /// 将myDataSet的信息提取到业务对象类中。
        /// 例子DataSet中应该有一条纪录（DataRow）。
        /// </summary>
        /// <param name="myDataSet"></param>
        public void GetFromDataSet(DataSet myDataSet)
        {
            // Each row overwrites all fields, so with several rows the last one wins. An empty
            // table leaves the fields as they were.
            foreach (DataRow aDataRow in myDataSet.Tables[0].Rows)
            {
                this.GetFromDataRow(aDataRow);
            }
        }
        /// <summary>
        /// 从单行数据表中取值
        /// </summary>
        /// <param name="myDataRow"></param>
        /// <returns></returns>
        public BUFormula GetFromDataRow(DataRow myDataRow)
        {
            // Each value goes through ToString, so DBNull becomes an empty string. A missing
            // column raises an exception from the DataRow indexer. Returns the same instance so
            // calls can be chained.
            this.ID = myDataRow[Field_ID].ToString();
            this.FullName = myDataRow[Field_FullName].ToString();
            this.Code = myDataRow[Field_Code].ToString();
            this.Tel = myDataRow[Field_Tel].ToString();
            this.Company = myDataRow[Field_Company].ToString();
            this.Address = myDataRow[Field_Address].ToString();
            this.CreateDate = myDataRow[Field_CreateDate].ToString();
            this.CreateStaff = myDataRow[Field_CreateStaff].ToString();
            return this;
        }
        /// <summary>
        /// 获取全部记录
        /// </summary>
        /// <returns></returns>
        public DataSet GetList(BaseDBCon myBaseDBCon)
        {
            string mySql = " SELECT *  FROM " + TableName;
            DataSet myDataSet = new DataSet();

            // Fills the DataSet under a table named after T_Formula.
            myBaseDBCon.Fill(mySql, myDataSet, TableName);

            return myDataSet;
        }

        /// <summary>
        /// 按查询名获取全部
        /// </summary>
        /// <param name="paramQueryName"></param>
        /// <returns></returns>
        public DataSet GetDetailList(BaseDBCon myBaseDBCon, string paramQueryName)
        {
            // Checked first because the name is put straight into the FROM clause and cannot be
            // bound as a parameter.
            CheckQueryName(paramQueryName);
            string mySql = " SELECT *  FROM " + paramQueryName;
            DataSet myDataSet = new DataSet();

            myBaseDBCon.Fill(mySql, myDataSet, paramQueryName);

            return myDataSet;
            
        }

        /// <summary>
        /// 查询名只允许字母、数字、下划线、点和方括号
        /// </summary>
        /// <param name="paramQueryName"></param>
        private static void CheckQueryName(string paramQueryName)
        {
            // An empty or null name passes without an error.
            if (string.IsNullOrEmpty(paramQueryName))
            {
                return;
            }
            foreach (char myChar in paramQueryName)
            {
                // char.IsLetterOrDigit accepts Unicode letters, so CJK names pass. dbo.[V_Formula]
                // passes, while a name containing a space or a semicolon throws.
                if (!char.IsLetterOrDigit(myChar) && myChar != '_' && myChar != '.' && myChar != '[' && myChar != ']')
                {
                    throw new ArgumentException("查询名无效", "paramQueryName");
                }
            }
        }

        /// <summary>
        /// 获取全部记录 以数据集形式提供
        /// </summary>
        /// <returns></returns>
        public IDataReader GetListByReader(BaseDBCon myBaseDBCon)
        {
            string mySql = " SELECT *  FROM " + TableName;

            // Returns an open reader; the caller reads it and closes it.
            IDataReader myIDataReader = myBaseDBCon.Fill(mySql, TableName);

            return myIDataReader;
        }
        #region 增加数据
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="myBaseDBCon">数据访问对象</param>
        public int Add(BaseDBCon myBaseDBCon, object paramobject)
        {
            // The object must be a BUFormula, or the cast throws InvalidCastException. ID is not
            // set, so the database assigns it or it is left out of the insert.
            BUFormula paramBUFormula = (BUFormula)paramobject;
            int intReturnValue = 0;
            BUSQLBuilder myBUSQLBuilder = new BUSQLBuilder();
            //Insert
            myBUSQLBuilder.BeginInsert(TableName);

            myBUSQLBuilder.SetValue(Field_FullName, paramBUFormula.FullName);
            myBUSQLBuilder.SetValue(Field_Company, paramBUFormula.Company);
            myBUSQLBuilder.SetValue(Field_Code, paramBUFormula.Code);
            myBUSQLBuilder.SetValue(Field_Tel, paramBUFormula.Tel);
            myBUSQLBuilder.SetValue(Field_Address, paramBUFormula.Address);
            myBUSQLBuilder.SetValue(Field_CreateDate, paramBUFormula.CreateDate);
            myBUSQLBuilder.SetValue(Field_CreateStaff, paramBUFormula.CreateStaff);

            try
            {
                // Returns EndInsert's result unchanged, and its exceptions are rethrown.
                intReturnValue = myBUSQLBuilder.EndInsert(myBaseDBCon);
            }
            catch (Exception myexception)
            {
                throw myexception;
            }
            return intReturnValue;
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="myBaseDBCon">数据访问对象</param>
        public int Update(BaseDBCon myBaseDBCon, object paramobject)
        {
            //结果值
            BUFormula paramBUFormula = (BUFormula)paramobject;
            int intReturnValue = 0;
            //Update
            BUSQLBuilder myBUSQLBuilder = new BUSQLBuilder();
            myBUSQLBuilder.BeginUpdate(TableName);
            myBUSQLBuilder.SetValue(Field_FullName, paramBUFormula.FullName);
            myBUSQLBuilder.SetValue(Field_Code, paramBUFormula.Code);
            myBUSQLBuilder.SetValue(Field_Tel, paramBUFormula.Tel);
            myBUSQLBuilder.SetValue(Field_Company, paramBUFormula.Company);
            myBUSQLBuilder.SetValue(Field_Address, paramBUFormula.Address);
            myBUSQLBuilder.SetValue(Field_CreateDate, paramBUFormula.CreateDate);
            myBUSQLBuilder.SetValue(Field_CreateStaff, paramBUFormula.CreateStaff);

            // Only the row whose ID equals the object's ID is updated; the other fields overwrite
            // every stored column listed above.
            myBUSQLBuilder.SetWhere(Field_ID, paramBUFormula.ID);

            try
            {
                intReturnValue = myBUSQLBuilder.EndUpdate(myBaseDBCon);
            }
            catch (Exception myexception)
            {
                throw myexception;
            }
            return intReturnValue;
        }

        #endregion

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="paramID">要删除的编号</param>
        public int Delete(BaseDBCon myBaseDBCon, string paramID)
        {
            BUCommon myBUCommon = new BUCommon();
            // Deletion by table name and ID is handed to BUCommon, and its result is returned.
            return myBUCommon.Delete(myBaseDBCon, TableName, paramID);
        }
    }
}

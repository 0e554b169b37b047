/*
 * Keeps named counters in the T_Sequence table, one row per FullName, and turns them into strings
 * of the form Prefix + Separator + number. Each public method first inserts a default row when the
 * name is not yet present (via BUCommon.CheckExist and Add). It then loads the row with Get and
 * works out the next value from it. NewSequence adds Step and writes the new value back with
 * Update. NewDegression subtracts Step from Degression and writes that back. OnlygetNew computes
 * the next ascending value without saving it. Update is keyed on the ID loaded by Get, so Get must
 * run before it.
 */
using System;
using MinoDex.SubstrateLayer.DALayer;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// An instance serves both as the in-memory copy of one T_Sequence row and as the object that
    /// runs the queries on it.
    /// </summary>
    public class BUSequence
    {
        /// <summary>
        /// These table and column names are joined straight into SQL text in Get and GetList and
        /// passed to BUSQLBuilder, so they must match the database schema exactly.
        /// </summary>
        public static string TableName = "T_Sequence";
        public static string Field_ID = "ID";
        public static string Field_FullName = "FullName";
        public static string Field_Prefix = "Prefix";
        public static string Field_Separator = "Separator";
        public static string Field_Sequence = "Sequence";
        public static string Field_Degression = "Degression";
        public static string Field_Step = "Step";
        public static string Field_Description = "Description";
        //构造函数
        public BUSequence()
        {

        }
        public string ID = string.Empty;
        public string FullName = string.Empty;
        public string Prefix = string.Empty;
        public string Separator = string.Empty;
        /// <summary>
        /// The last ascending value handed out; the next one is Sequence + Step.
        /// </summary>
        public int Sequence = 0;
        /// <summary>
        /// The descending counter, which starts at 100000000 for a new row and is lowered by Step
        /// only in NewDegression.
        /// </summary>
        public int Degression = 0;
        public int Step = 0;
        public string Description = string.Empty;
        /// <summary>
        /// Set to true only by GetFromDataRow, and Clear does not reset it.
        /// </summary>
        public bool Find = false;
        #region 方法
        /// <summary>
        /// 清除内存中的数据
        /// </summary>
        public void Clear()
        {
            ID = string.Empty;
            FullName = string.Empty;
            Prefix = string.Empty;
            Separator = string.Empty;
            Sequence = 0;
            Degression = 0;
            Step = 0;
            Description = string.Empty;
        }
        /// <summary>
        ///  根据名称获得记录
        /// </summary>
        private void Get(BaseDBCon myBaseDBCon, string paramFullName)
        {
            // Only the name is sent as a parameter; the table and column names are concatenated
            // into the statement.
            string mySQLString = " SELECT *  FROM " + TableName + " WHERE " + Field_FullName + " = @FullName ";
            Hashtable myHashtable = new Hashtable();
            myHashtable.Add ("@FullName",paramFullName);
            DataSet myDataSet = new DataSet();
            myBaseDBCon.Fill(mySQLString, myDataSet, TableName, myHashtable);
            // When no row matches, the fields keep their previous values; when several match, the
            // last row read wins.
            GetFromDataSet(myDataSet);
        }
        /// <summary>
        /// 从数据集取值
        /// </summary>
        private void GetFromDataSet(DataSet myDataSet)
        {
            // Tables[0] is the table that Fill created under TableName in this fresh DataSet.
            foreach (DataRow myDR in myDataSet.Tables[0].Rows)
            {
                GetFromDataRow(myDR);
            }
        }
        /// <summary>
        /// 从数据行取值
        /// </summary>
        private BUSequence GetFromDataRow(DataRow myDataRow)
        {
            ID = myDataRow[Field_ID].ToString();
            FullName = myDataRow[Field_FullName].ToString();
            Prefix = myDataRow[Field_Prefix].ToString();
            Separator = myDataRow[Field_Separator].ToString();
            // Convert.ToInt32 throws on DBNull, so a NULL in any of these three numeric columns
            // makes the load fail.
            Sequence = Convert.ToInt32(myDataRow[Field_Sequence]);
            Degression = Convert.ToInt32(myDataRow[Field_Degression]);
            Step = Convert.ToInt32(myDataRow[Field_Step]);
            Description = myDataRow[Field_Description].ToString();
            Find = true;
            return this;
        }

        /// <summary>
        ///  获得所有记录
        /// </summary>
        private DataSet GetList(BaseDBCon myBaseDBCon)
        {
            string mySQLString = " SELECT *  FROM " + TableName;
            DataSet myDataSet = new DataSet();
            myBaseDBCon.Fill(mySQLString, myDataSet, TableName);
            return myDataSet;
        }
        /// <summary>
        /// 插入新的记录 
        /// </summary>
        private int Add(BaseDBCon myBaseDBCon, Object paramobject)
        {
            // The values come from paramobject, not from this instance's fields; an object of any
            // other type makes this cast throw.
            BUSequence myBUSequence = (BUSequence)paramobject;
            int result = 0;

            BUSQLBuilder myBUSQLBuilder = new BUSQLBuilder();
            myBUSQLBuilder.BeginInsert(TableName);

            // The new row's ID is itself drawn from the counter named after the table. That call
            // runs on the same connection, so it is not committed or closed here. The table's own
            // counter row, when it is missing, takes its ID from its own values (e.g. "Seq_10000000"),
            // because drawing it from itself would call Add again without end.
            myBUSQLBuilder.SetValue(Field_ID, myBUSequence.FullName == TableName ? myBUSequence.Prefix + myBUSequence.Separator + myBUSequence.Sequence.ToString() : NewSequence(myBaseDBCon, TableName));
            myBUSQLBuilder.SetValue(Field_FullName, myBUSequence.FullName);
            myBUSQLBuilder.SetValue(Field_Prefix, myBUSequence.Prefix);
            myBUSQLBuilder.SetValue(Field_Separator, myBUSequence.Separator);
            myBUSQLBuilder.SetValue(Field_Sequence, myBUSequence.Sequence);
            myBUSQLBuilder.SetValue(Field_Degression, myBUSequence.Degression);
            myBUSQLBuilder.SetValue(Field_Step, myBUSequence.Step);
            myBUSQLBuilder.SetValue(Field_Description, myBUSequence.Description);
            try
            {
                result = myBUSQLBuilder.EndInsert(myBaseDBCon);
                
            }
            catch (Exception myE)
            {

                throw myE;
            }
            return result;
        }
        /// <summary>
        ///  修改记录
        /// </summary>
        private int Update(BaseDBCon myBaseDBCon, int paramSequenec,int paramDegression, string paramID)
        {

            int result = 0;

            BUSQLBuilder myBUSQLBuilder = new BUSQLBuilder();
            myBUSQLBuilder.BeginUpdate(TableName);
            // Only Sequence and Degression are written back; Prefix, Separator, Step and
            // Description stay as stored.
            myBUSQLBuilder.SetValue(Field_Sequence, paramSequenec);
            myBUSQLBuilder.SetValue(Field_Degression, paramDegression);
            // paramID is the ID that Get loaded, so the row changed is the one that was just read.
            myBUSQLBuilder.SetWhere(Field_ID, paramID);

            try
            {
                result = myBUSQLBuilder.EndUpdate(myBaseDBCon);
            }
            catch (Exception myE)
            {
                throw myE;

            }
            return result;
        }

        /// <summary>
        /// 根据 ID物理删除记录
        /// </summary>
        public int Delete(BaseDBCon myBaseDBCon, string paramID)
        {
            int result = 0;

            BUSQLBuilder myBUSQLBuilder = new BUSQLBuilder();
            myBUSQLBuilder.BeginDelete(TableName);
            myBUSQLBuilder.SetWhere(Field_ID, paramID);
            try
            {
                // Rows are removed physically, not flagged through a column.
                result = myBUSQLBuilder.EndDelete(myBaseDBCon);
            }
            catch (Exception myE)
            {
                throw myE;
            }
            return result;
        }
        /// <summary>
        ///  预取下一个序号（不保存）
        /// </summary>
        public string OnlygetNew(string paramFullName)
        {
            BaseDBCon myBaseDBCon = new BaseDBCon();
            string mySequential = string.Empty;
            try
            {
                // From here on every query in this overload goes through this connection, which
                // the finally block closes.
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                BUSequence mySequence = new BUSequence();
                BUCommon myBusCommon = new BUCommon();
                //假如不存在
                if (!myBusCommon.CheckExist(myBaseDBCon, TableName, Field_FullName, paramFullName))
                {
                    mySequence.FullName = paramFullName;
                    // Defaults for a name seen for the first time: Sequence 10000000 with Step 1,
                    // so the first value returned is "Seq_10000001".
                    mySequence.Degression = 100000000;
                    mySequence.Prefix = "Seq";
                    mySequence.Separator = "_";
                    mySequence.Step = 1;
                    mySequence.Sequence = 10000000;
                    // The default row is inserted and saved even though the value computed below
                    // is not.
                    mySequence.Add(myBaseDBCon, mySequence);
                }
                // Reloads the row so that the ID and stored counters are available, whether the
                // row was just inserted or already existed.
                mySequence.Get(myBaseDBCon, paramFullName);
                // The increment stays in memory only, so two calls in a row return the same
                // string, for example "Seq_10000001" each time.
                mySequence.Sequence = mySequence.Sequence + mySequence.Step;
                mySequential = mySequence.Prefix + mySequence.Separator + mySequence.Sequence.ToString();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

                myBaseDBCon.Close();
            }

            return mySequential;

        }
        /// <summary>
        /// 使用现有连接预取下一个序号（不保存）
        /// </summary>
        public string OnlygetNew(BaseDBCon myBaseDBCon,string paramFullName)
        {

            // This overload uses the caller's connection and leaves it open; the empty finally
            // block does nothing.
            string mySequential = string.Empty;
            try
            {
                BUSequence mySequence = new BUSequence();
                BUCommon myBusCommon = new BUCommon();
                //假如不存在
                if (!myBusCommon.CheckExist(myBaseDBCon, TableName, Field_FullName, paramFullName))
                {
                    mySequence.FullName = paramFullName;
                    mySequence.Degression = 100000000;
                    mySequence.Prefix = "Seq";
                    mySequence.Separator = "_";
                    mySequence.Step = 1;
                    mySequence.Sequence = 10000000;
                    mySequence.Add(myBaseDBCon, mySequence);
                }
                mySequence.Get(myBaseDBCon, paramFullName);
                mySequence.Sequence = mySequence.Sequence + mySequence.Step;
                mySequential = mySequence.Prefix + mySequence.Separator + mySequence.Sequence.ToString();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                
            }

            return mySequential;

        }


        /// <summary>
        /// 生成并保存新的递增序号
        /// </summary>
        public static string NewSequence(BaseDBCon myBaseDBCon, string paramFullName)
        {

            // Records whether the caller passed no connection; isCommit goes to the commit,
            // rollback and close calls so that they can tell a connection obtained here from one
            // the caller supplied.
            bool isCommit = (myBaseDBCon == null);
           
            string mySequential = string.Empty;
            try
            {
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                BUSequence mySequence = new BUSequence();
                BUCommon myBusCommon = new BUCommon();
                if (!myBusCommon.CheckExist(myBaseDBCon, TableName, Field_FullName, paramFullName))
                {
                    mySequence.FullName = paramFullName;
                    mySequence.Degression = 100000000;
                    mySequence.Prefix = "Seq";
                    mySequence.Separator = "_";
                    mySequence.Step = 1;
                    mySequence.Sequence = 10000000;
                    mySequence.Add(myBaseDBCon, mySequence);

                }
                mySequence.Get(myBaseDBCon, paramFullName);
                // Worked example: a stored Sequence of 10000005 with Step 1 gives 10000006 and
                // returns "Seq_10000006".
                mySequence.Sequence = mySequence.Sequence + mySequence.Step;
                mySequential = mySequence.Prefix + mySequence.Separator + mySequence.Sequence.ToString();

                // Saves the incremented value against the loaded ID, so the next call starts from
                // it.
                mySequence.Update(myBaseDBCon, mySequence.Sequence, mySequence.Degression, mySequence.ID);

                // Runs after both the possible insert and the update, so on the path that succeeds
                // both are committed together.
                myBaseDBCon.CommitTransaction(isCommit);
            }
            catch (Exception myE)
            {
                // Any failure in CheckExist, Add, Get or Update rolls back with the same flag
                // before the exception is rethrown.
                myBaseDBCon.RollBackTransaction(isCommit);
                throw myE;
            }
            finally
            {
                myBaseDBCon.Close(isCommit);
            }

            return mySequential;

        }

        /// <summary>
        /// Hands out descending values from a counter row. It has no transaction or close handling
        /// of its own and relies entirely on the connection passed in.
        /// </summary>
        public string NewDegression(BaseDBCon myBaseDBCon, string paramFullName)
        {
           
            BUSequence mySequence = new BUSequence();
            BUCommon myBusCommon = new BUCommon();
            if (!myBusCommon.CheckExist(myBaseDBCon, TableName, Field_FullName, paramFullName))
            {
                mySequence.FullName = paramFullName;
                mySequence.Degression = 100000000;
                // Unlike the other methods, a new row here takes the counter name itself as its
                // Prefix, so a new "Order" counter yields "Order_99999999" first.
                mySequence.Prefix = paramFullName;
                mySequence.Separator = "_";
                mySequence.Step = 1;
                mySequence.Sequence = 10000000;
                mySequence.Add(myBaseDBCon, mySequence);

            }
            mySequence.Get(myBaseDBCon, paramFullName);

            // Worked example: Degression 100000000 with Step 1 becomes 99999999; the same Step
            // drives both the ascending and the descending counter.
            mySequence.Degression = mySequence.Degression - mySequence.Step;
            string myDegression = mySequence.Prefix + mySequence.Separator + mySequence.Degression.ToString();

            // Sequence is written back unchanged alongside the new Degression, so an ascending and
            // a descending value can share one row.
            mySequence.Update(myBaseDBCon, mySequence.Sequence, mySequence.Degression, mySequence.ID);

            return myDegression;
        }
        #endregion


    }
}

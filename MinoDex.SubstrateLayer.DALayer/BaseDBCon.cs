/*
 * Wraps one ADO.NET connection, command, data adapter and optional transaction, all built from a
 * single DbProviderFactory chosen by the configured database type, and runs text SQL, stored
 * procedures and paged queries through them. Every helper reuses the same myDbCommand: it sets
 * CommandType, CommandText and Connection, usually clears old parameters, adds new ones through
 * SetValue, then executes through the command or the adapter. The expected order is construct,
 * Open, optionally BeginTransaction, run commands, then CommitTransaction or RollBackTransaction,
 * and Close. Because the command is shared, a transaction begun once is picked up by every later
 * call, and parameters left by one call stay until another clears them.
 */
using System;
using System.Data;
using System.Xml;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;

namespace MinoDex.SubstrateLayer.DALayer
{
	/// <summary>
	/// BaseDBCon 数据库获取连接等信息的基类
	///	<example>
	///		// 创建一个实例:
	///		MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon = new MinoDex.SubstrateLayer.DALayer.BaseDBCon();
	///		// 设置连接字符串
	///		myBaseDBCon.myDbConnection.ConnectionString = ConfigurationSettings.AppSettings["connstring"];
	///		// 设置需要执行的SQL语句或者存储过程名
	///		myBaseDBCon.myDbCommand.CommandText = "SQL语句 或者 存储过程名称";
	///		// 打开连接
	///		try{	myBaseDBCon.Open();		}
	///		catch (Exception e){Console.WriteLine (e.Message);}
	///		myBaseDBCon.SetValue("参数名称",参数);	// 增加参数
	///		// 如果开启,则调用下面一句使用事物
	///		myBaseDBCon.BeginTransaction();
	///		-----------------
	///		// 数据库处理方法
	///		-----------------
	///		// 如果开启,则调用下面一句提交事物
	///		myBaseDBCon.CommitTransaction();
	///		// 关闭连接
	///		myBaseDBCon.Close();
	///	</example>
	/// </summary>
	public class BaseDBCon :IDisposable
    {
        // 格式为"ConfigForXmlDataConn".表示读取的数据库连接字符串.
        public string DataBaseName = string.Empty; //数据库名称

        //是否是xml数据库
        public bool UseXmlDataBase = true;

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DataBaseType myDataBaseType = DataBaseType.Access;

        /// <summary>
        /// 事务
        /// </summary>
        public DbTransaction myDbTransaction;
        /// <summary>
        /// 数据库连接
        /// </summary>
        /// 
        public DbConnection myDbConnection = null;
        /// <summary>
        /// 数据库操作命令
        /// </summary>
        public DbCommand myDbCommand = null;
        /// <summary>
        /// 参数
        /// </summary>
        private DbParameter myDataParameter;

        /// <summary>
        /// 缓冲数据集适配器对象
        /// </summary>
        public DbDataAdapter myDbDataAdapter;

        /// <summary>
        /// 命令生成器
        /// </summary>
        public DbCommandBuilder myOleDbCommandBuilder;

        /// <summary>
        /// 数据读取对象
        /// </summary>
        private IDataReader myDataReader;

        /// <summary>
        /// 是否有事务
        /// </summary>
        public bool HasTran = false;

        /// <summary>
        /// 参数化查询技术
        /// </summary>
        /// <param name="paramNames">列名称集合</param>
        /// <param name="paramValues">列数值集合</param>
        [Obsolete("该方法已过时,请使用 public void SetValue(Hashtable parameters) ")]
        public void SetValue(string[] paramNames, object[] paramValues)
        {
            // A null value array leaves both the parameters and the command text untouched; the
            // loop runs over the values, so the names array needs at least as many entries as
            // there are values.
            if (paramValues != null)
            {
                // Edits go to a local copy that is written back once after the loop, so each
                // IndexOf below sees the placeholders already replaced by earlier iterations.
                string mySql = myDbCommand.CommandText;
                int Pos = -1;
                //为语句添加参数名，为解决OleDb不能使用？代替参数名的问题
                for (int i = 0; i < paramValues.Length; i++)
                {
                    // The value is added through SetValue(string, object), which prefixes "@" only
                    // to a name without one, the same way as the text rewrite below, so parameter
                    // and placeholder names match.
                    this.SetValue(paramNames[i], paramValues[i]);

                    // OleDb binds parameters by position and keeps "?" in the text. Other
                    // providers bind by name, so each "?" in turn is replaced by the name at the
                    // same index, with "@" put before a name that has none. Example: "where a=? and
                    // b=?" with names {"a","@b"} becomes "where a=@a and b=@b".
                    if (!(myDbCommand is OleDbCommand))
                    {
                        // IndexOf finds the first remaining "?", so placeholders are filled left
                        // to right in array order; when none remain, the value is still added as a
                        // parameter and the text is left alone.
                        Pos = mySql.IndexOf("?");

                        if (Pos > -1)
                        {
                            mySql = mySql.Remove(Pos, 1);
                            // The name is tested for "@" anywhere in it, not only at the start,
                            // the same test SetValue(string, object) uses when naming the
                            // parameter.
                            mySql = mySql.Insert(Pos, (paramNames[i].IndexOf("@") == -1 ? "@" : "") + paramNames[i]);
                        }
                    }
                }
                //传给语句
                myDbCommand.CommandText = mySql;
            }
        }

        /// <summary>
        /// 参数化查询技术
        /// </summary>
        /// <param name="paramNames">列名称集合</param>
        /// <param name="paramValues">列数值集合</param>
        [Obsolete("该方法已过时,请使用 public void SetValue(Hashtable parameters) ")]
        public void SetValue(ArrayList paramNames, ArrayList paramValues)
        {
            // Same rewrite as the array overload; names are turned into strings with ToString, so
            // a null entry in paramNames throws NullReferenceException.
            if (paramValues != null)
            {
                string mySql = myDbCommand.CommandText;
                int Pos = -1;
                //为语句添加参数名，为解决OleDb不能使用？代替参数名的问题
                for (int i = 0; i < paramValues.Count; i++)
                {
                    this.SetValue(paramNames[i].ToString(), paramValues[i]);
                    if (!(myDbCommand is OleDbCommand))
                    {
                        // A null value adds no parameter in SetValue(string, object), yet the
                        // matching "?" is still replaced by its name here.
                        Pos = mySql.IndexOf("?");

                        if (Pos > -1)
                        {
                            mySql = mySql.Remove(Pos, 1);
                            mySql = mySql.Insert(Pos, (paramNames[i].ToString().IndexOf("@") == -1 ? "@" : "") + paramNames[i].ToString());
                        }
                    }
                }
                //传给语句
                myDbCommand.CommandText = mySql;
            }
        }

        /// <summary>
        /// 参数化查询技术填充数据集
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="myDataSet">数据集</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        [Obsolete("该方法已过时,请使用 public void Fill(string strQuery, DataSet myDataSet, string paramTableName, Hashtable parameter) ")]
        public void Fill(string strQuery, DataSet myDataSet, string paramTableName, string[] paramNames, object[] paramValues)
        {
            // Type, text and connection are reset on the shared command first, and ClearValue
            // drops parameters from any earlier call before the new ones are added.
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;

            ClearValue();

            this.SetValue(paramNames, paramValues);

            myDbDataAdapter.SelectCommand = myDbCommand;

            try
            {
                // The adapter opens and closes the connection itself only when it is closed;
                // tables it adds get default names such as "Table" and "Table1", since
                // paramTableName is not passed to Fill.
                myDbDataAdapter.Fill(myDataSet);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 参数化查询技术填充数据集
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="myDataSet">数据集</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        [Obsolete("该方法已过时,请使用 public void Fill(string strQuery, DataSet myDataSet, string paramTableName, Hashtable parameter) ")]
        public void Fill(string strQuery, DataSet myDataSet, string paramTableName, ArrayList paramNames, ArrayList paramValues)
        {
            // Same steps as the array overload, with names and values taken from ArrayLists.
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;

            ClearValue();

            this.SetValue(paramNames, paramValues);

            myDbDataAdapter.SelectCommand = myDbCommand;

            try
            {
                myDbDataAdapter.Fill(myDataSet);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 参数化查询技术填充返回一个游标IDataReader
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        /// <returns>游标IDataReader</returns>
        [Obsolete("该方法已过时,请使用 public IDataReader Fill(string strQuery, string paramTableName, Hashtable parameters) ")]
        public IDataReader Fill(string strQuery, string paramTableName, string[] paramNames, object[] paramValues)
        {
            // Unlike the DataSet overloads, nothing is buffered: the command executes directly and
            // the caller reads rows through the returned reader.
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;

            ClearValue();

            this.SetValue(paramNames, paramValues);

            try
            {
                // The reader is stored in myDataReader and returned open; while it is open it
                // occupies the connection, so close it before running another command on this
                // instance.
                myDataReader = myDbCommand.ExecuteReader();
            }
            catch (Exception e)
            {
                throw e;
            }

            return myDataReader;
        }

        /// <summary>
        /// 参数化查询技术填充返回一个游标IDataReader
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        /// <returns>游标IDataReader</returns>
        [Obsolete("该方法已过时,请使用 public IDataReader Fill(string strQuery, string paramTableName, Hashtable parameters) ")]
        public IDataReader Fill(string strQuery, string paramTableName, ArrayList paramNames, ArrayList paramValues)
        {
            // Same as the array reader overload, with names and values from ArrayLists.
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;

            ClearValue();

            this.SetValue(paramNames, paramValues);

            try
            {
                myDataReader = myDbCommand.ExecuteReader();
            }
            catch (Exception e)
            {
                throw e;
            }

            return myDataReader;
        }

        /// <summary>
        /// 执行参数化(针对Insert,Update,Delete)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        /// <returns>影响数据库的行数(针对Insert,Update,Delete查询时返回数据>0时表示成功)</returns>
        [Obsolete("该方法已过时,请使用 public int ExecuteNonQuery(string strQuery, Hashtable parameters) ")]
        public int ExecuteNonQuery(string strQuery, string[] paramNames, object[] paramValues)
        {
            // Parameters are added before Connection is set; the order is immaterial because
            // nothing runs until ExecuteNonQuery.
            myDbCommand.CommandType = CommandType.Text;
            int myReturn = 0;
            myDbCommand.CommandText = strQuery;

            this.ClearValue();
            this.SetValue(paramNames, paramValues);

            myDbCommand.Connection = myDbConnection;
            try
            {
                // Returns the number of rows affected; for statements that are not INSERT, UPDATE
                // or DELETE, SqlClient returns -1.
                myReturn = myDbCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            return myReturn;
        }

        /// <summary>
        /// 执行参数化(针对Insert,Update,Delete)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        /// <returns>影响数据库的行数(针对Insert,Update,Delete查询时返回数据>0时表示成功)</returns>
        [Obsolete("该方法已过时,请使用 public int ExecuteNonQuery(string strQuery, Hashtable parameters) ")]
        public int ExecuteNonQuery(string strQuery, ArrayList paramNames, ArrayList paramValues)
        {
            // Same steps as the array overload, with ArrayList names and values.
            myDbCommand.CommandType = CommandType.Text;
            int myReturn = 0;
            myDbCommand.CommandText = strQuery;

            this.ClearValue();
            this.SetValue(paramNames, paramValues);

            myDbCommand.Connection = myDbConnection;
            try
            {
                myReturn = myDbCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            return myReturn;
        }

        /// <summary>
        /// 执行参数化(针对Select操作)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        /// <returns>返回第一行第一列值</returns>
        [Obsolete("该方法已过时,请使用 public object ExecuteScalar(string strQuery, Hashtable parameters) ")]
        public object ExecuteScalar(string strQuery, string[] paramNames, object[] paramValues)
        {
            myDbCommand.CommandType = CommandType.Text;
            // The initial 0 is always replaced, since the call either assigns or throws;
            // ExecuteScalar returns null when the query yields no rows and DBNull.Value when the
            // first cell is NULL.
            object myReturn = 0;
            myDbCommand.CommandText = strQuery;

            this.ClearValue();
            this.SetValue(paramNames, paramValues);

            myDbCommand.Connection = myDbConnection;

            try
            {
                myReturn = myDbCommand.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw e;
            }

            return myReturn;
        }

        /// <summary>
        /// 执行参数化(针对Select操作)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="paramNames">Sql语句列对应的名称</param>
        /// <param name="paramValues">Sql语句列对应的值</param>
        /// <returns>返回第一行第一列值</returns>
        [Obsolete("该方法已过时,请使用 public object ExecuteScalar(string strQuery, Hashtable parameters) ")]
        public object ExecuteScalar(string strQuery, ArrayList paramNames, ArrayList paramValues)
        {
            // Same as the array overload; see it for the null and empty results.
            myDbCommand.CommandType = CommandType.Text;
            object myReturn = 0;
            myDbCommand.CommandText = strQuery;

            this.ClearValue();
            this.SetValue(paramNames, paramValues);

            myDbCommand.Connection = myDbConnection;

            try
            {
                myReturn = myDbCommand.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw e;
            }

            return myReturn;
        }

        /// <summary>
        /// 执行一个存储过程(不返回值)
        /// </summary>
        /// <param name="ProcedureName">存储过程名称</param>
        public void ExecuteProcedure(string ProcedureName)
        {
            // ClearValue runs after the text is set, so the procedure is called with no parameters
            // at all, including any the caller added through SetValue beforehand.
            myDbCommand.CommandType = CommandType.StoredProcedure;
            myDbCommand.CommandText = ProcedureName;
            this.ClearValue();
            myDbCommand.Connection = myDbConnection;
            try
            {
                myDbCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 执行一个存储过程(返回传出参数的值,类型为Hashtable)
        /// </summary>
        /// <param name="ProcedureName">存储过程名称</param>
        /// <param name="parameter">存储过程参数列表</param>
        /// <returns>Hashtable键值集合</returns>
        public Hashtable ExecuteProcedure(string ProcedureName, IList<ProcedureParam> parameter)
        {
            // Inputs come from the ProcedureParam list through SetProcedureValue; entries whose
            // ParamValue is null are skipped, so an output parameter needs a non-null starting
            // value to be sent.
            myDbCommand.CommandType = CommandType.StoredProcedure;
            myDbCommand.CommandText = ProcedureName;
            this.ClearValue();
            this.SetProcedureValue(parameter);
            myDbCommand.Connection = myDbConnection;
            Hashtable dirParams = new Hashtable();
            try
            {
                myDbCommand.ExecuteNonQuery();
                // After execution, every parameter whose Direction is InputOutput or Output is
                // copied into the table under its final ParameterName, which on non-OleDb
                // providers carries the added "@"; an output named "total" is read back under
                // "@total". Hashtable.Add throws on a repeated name.
                for (int i = 0; i < myDbCommand.Parameters.Count; i++)
                {
                    if (myDbCommand.Parameters[i].Direction == ParameterDirection.InputOutput ||
                        myDbCommand.Parameters[i].Direction == ParameterDirection.Output)
                    {
                        dirParams.Add(myDbCommand.Parameters[i].ParameterName, myDbCommand.Parameters[i].Value);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return dirParams;
        }

        /// <summary>
        /// 执行一个存储过程(返回DataSet)
        /// </summary>
        /// <param name="ProcedureName">存储过程名称</param>
        /// <returns>DataSet</returns>
        public DataSet FillProcedure(string ProcedureName)
        {
            // As in ExecuteProcedure(string), parameters are cleared so the procedure runs with
            // none; each result set becomes one table in the new DataSet.
            myDbCommand.CommandType = CommandType.StoredProcedure;
            myDbCommand.CommandText = ProcedureName;
            this.ClearValue();
            myDbCommand.Connection = myDbConnection;
            myDbDataAdapter.SelectCommand = myDbCommand;
            DataSet _result = new DataSet();

            try
            {
                myDbDataAdapter.Fill(_result);
            }
            catch (Exception e)
            {
                throw e;
            }
            return _result;
        }

        /// <summary>
        /// 执行一个存储过程(返回DataSet)
        /// </summary>
        /// <param name="ProcedureName">存储过程名称</param>
        /// <param name="parameter">参数名称与数值的集合</param>
        /// <returns>DataSet</returns>
        public DataSet FillProcedure(string ProcedureName, Hashtable parameter)
        {
            // Parameters come from the Hashtable through SetValue(Hashtable), so a null value
            // skips that parameter and names gain "@" unless the command is OleDb.
            myDbCommand.CommandType = CommandType.StoredProcedure;
            myDbCommand.CommandText = ProcedureName;
            this.ClearValue();
            this.SetValue(parameter);
            myDbCommand.Connection = myDbConnection;
            myDbDataAdapter.SelectCommand = myDbCommand;
            DataSet _result = new DataSet();

            try
            {
                myDbDataAdapter.Fill(_result);
            }
            catch (Exception e)
            {
                throw e;
            }
            return _result;
        }

        /// <summary>
        /// 执行一个存储过程(带out参数,并返回带out参数的DataSet)
        /// </summary>
        /// <param name="ProcedureName">存储过程名称</param>
        /// <param name="parameter">存储过程参数列表</param>
        /// <returns>DataSet</returns>
        public DataSet FillProcedure(string ProcedureName, IList<ProcedureParam> parameter)
        {
            // Input values come from the list, and after Fill the same list is rewritten to hold
            // the outputs, so the caller's list is changed in place.
            myDbCommand.CommandType = CommandType.StoredProcedure;
            myDbCommand.CommandText = ProcedureName;
            this.ClearValue();
            SetProcedureValue(parameter);
            myDbCommand.Connection = myDbConnection;
            myDbDataAdapter.SelectCommand = myDbCommand;
            DataSet _result = new DataSet();

            try
            {
                myDbDataAdapter.Fill(_result);
                //dataset每次执行完都重置为不包含out参数
                #region 将out参数放在传入泛形接口中
                parameter.Clear();
                // The caller's list was emptied just above and is refilled with only InputOutput
                // and Output parameters, so its input entries are gone afterwards; the new entries
                // carry provider-side names such as "@total" and the values the procedure set.
                // They are read after Fill has read every result set, which is when SqlClient
                // fills output values.
                for (int i = 0; i < myDbCommand.Parameters.Count; i++)
                {
                    if (myDbCommand.Parameters[i].Direction == ParameterDirection.InputOutput ||
                       myDbCommand.Parameters[i].Direction == ParameterDirection.Output)
                    {
                        parameter.Add(new ProcedureParam(myDbCommand.Parameters[i].ParameterName,
                            myDbCommand.Parameters[i].Value, myDbCommand.Parameters[i].Direction));
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                throw e;
            }
            return _result;
        }

        /// <summary>
        /// 执行参数化(针对存储过程)
        /// </summary>
        /// <param name="parameters">存储过程参数列表</param>
        private void SetProcedureValue(IList<ProcedureParam> parameters)
        {
            // Adds one command parameter per list entry, in list order, which is also the binding
            // order for OleDb.
            for (int i = 0; i < parameters.Count; i++)
            {
                SetProcedureValue(parameters[i]);
            }
        }

        /// <summary>
        /// 执行参数化(针对存储过程)
        /// </summary>
        /// <param name="myParam">存储过程参数</param>
        private void SetProcedureValue(ProcedureParam myParam)
        {
            // A null ParamValue skips the entry entirely; DBNull.Value is not null and is sent as
            // SQL NULL.
            if (myParam.ParamValue != null)
            {
                myDataParameter = getNewParameter();

                // Same naming rule as SetValue(string, object): a non-OleDb name without "@" gets
                // one, so "id" becomes "@id", while OleDb keeps "id".
                if (!(myDbCommand is OleDbCommand) && myParam.ParamName.IndexOf("@") == -1)
                {
                    myDataParameter.ParameterName = "@" + myParam.ParamName;
                }
                else
                {
                    myDataParameter.ParameterName = myParam.ParamName;
                }

                myDataParameter.Value = myParam.ParamValue;
                myDataParameter.Direction = myParam.ParamDirection;
                // Size 0 leaves the provider default; SqlClient rejects a zero Size on
                // variable-length output parameters such as strings.
                if (myParam.Size != 0)
                {
                    myDataParameter.Size = myParam.Size;
                }
                myDbCommand.Parameters.Add(myDataParameter);
            }
        }

        /// <summary>
        /// 构造函数(默认程序会调用XmlConfig默认的配置文件,获得连接)
        /// </summary>
        public BaseDBCon()
        {
            // Field initializers run before this body, so GetConfig sees UseXmlDataBase true and
            // DataBaseName empty; changing these fields after construction does not change the
            // connection string already set.
            InstanceObject();
            myDbConnection.ConnectionString = BaseConfig.GetConfig(UseXmlDataBase, DataBaseName);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ConStr">数据库连接字符串</param>
        public BaseDBCon(string ConStr)
        {
            // The given string is used as is, while the provider is still chosen by InstanceObject
            // from BaseConfig, so the string must suit that provider.
            InstanceObject();
            myDbConnection.ConnectionString = ConStr;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="InstanceConStr"></param>
        public BaseDBCon(bool InstanceConStr)
        {
            InstanceObject();
            // With false the ConnectionString stays unset, and it must be assigned before Open is
            // called.
            if (InstanceConStr)
            {
                myDbConnection.ConnectionString = BaseConfig.GetConfig(UseXmlDataBase, DataBaseName);
            }
        }

        /// <summary>
        /// 创建一个BaseDBCon实例
        /// </summary>
        /// <returns>BaseDBCon的实例</returns>
        public static BaseDBCon Instance()
        {
            // Returns an open connection with no transaction; committing and closing are left to
            // the caller.
            BaseDBCon baseDBCon = new BaseDBCon();
            baseDBCon.Open();
            return baseDBCon;
        }

        /// <summary>
        /// 逻辑代码不必判断,只有调用此方法
        /// </summary>
        /// <param name="myBaseDBCon">需要一个BaseDBCon的实体对象</param>
        /// <returns>BaseDBCon的实例</returns>
        public static BaseDBCon Instance(BaseDBCon myBaseDBCon)
        {
            // A null argument yields a new open instance; any instance is returned open and inside
            // a transaction. Calling this again on the same instance opens nothing new and starts
            // no second transaction, because Open and HasTran are checked first.
            if (myBaseDBCon == null)
            {
                myBaseDBCon = Instance();
            }

            if (myBaseDBCon.myDbConnection.State != ConnectionState.Open)
            {
                myBaseDBCon.Open();
            }
            if (!myBaseDBCon.HasTran)
            {
                myBaseDBCon.BeginTransaction();
            }

            return myBaseDBCon;
        }

        /// <summary>
        /// 根据不同的数据库类型创建不同的连接工厂
        /// </summary>
        private void InstanceObject()
        {
            // The type from BaseConfig overwrites the field's Access default, and DataTypeStr.get
            // turns it into the provider invariant name looked up in DbProviderFactories; a name
            // with no registered provider makes GetFactory throw ArgumentException.
            myDataBaseType = BaseConfig.getDataBaseType();
            DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory(DataTypeStr.get(myDataBaseType));
            myDbDataAdapter = dbProviderFactory.CreateDataAdapter();
            myDbConnection = dbProviderFactory.CreateConnection();
            myDbCommand = dbProviderFactory.CreateCommand();
            // This parameter object is replaced by SetValue and SetProcedureValue, each of which
            // creates a fresh one per value.
            myDataParameter = dbProviderFactory.CreateParameter();
        }

        /// <summary>
        /// 开启一个事物,事物能够保证数据库操作的正确性,当应用程序发生
        /// 异常时,能够使数据库恢复到BeginTransaction执行前的状态
        /// 保证数据库不会因为并发,断电而造成数据库数据丢失
        /// </summary>
        public void BeginTransaction()
        {
            // Only the first call begins a transaction; later calls while HasTran is true do
            // nothing. The connection must already be open. ReadUncommitted lets reads inside it
            // see other sessions' uncommitted changes.
            if (!HasTran)
            {
                myDbTransaction = myDbConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                // Attaching it to the shared command enlists every later command run through
                // myDbCommand; ExecuteXml attaches it separately to its own SqlCommand.
                myDbCommand.Transaction = myDbTransaction;
            }
            HasTran = true;
        }

        /// <summary>
        /// 发生异常回滚数据库    必须要调用CommitTransaction否则存储的数据将无法保存
        /// </summary>
        public void CommitTransaction()
        {
            // Without a transaction this throws; HasTran is cleared only after Commit succeeds, so
            // a failed commit leaves it true.
            if (HasTran)
            {
                try
                {
                    myDbTransaction.Commit();
                    HasTran = false;
                }
                catch (Exception te)
                {
                    throw te;
                }
            }
            else
            {
                throw new Exception("事物不存在!");
            }
        }

        /// <summary>
        /// 提交事物
        /// </summary>
        /// <param name="Need">是否需要提交,True提交,false为空</param>
        public void CommitTransaction(bool Need)
        {
            // False does nothing and, unlike CommitTransaction(), does not throw when no
            // transaction exists.
            if (Need)
            {
                CommitTransaction();
            }
        }

        /// <summary>
        /// 异常回滚
        /// </summary>
        public void RollBackTransaction()
        {
            // Without a transaction this returns quietly, unlike CommitTransaction.
            if (HasTran)
            {
                try
                {
                    // Rollback errors are swallowed. HasTran is cleared either way, so Close does not
                    // commit work that was meant to be rolled back.
                    myDbTransaction.Rollback();
                    HasTran = false;
                }
                catch (Exception) { HasTran = false; }
            }
            else
            {
            }
        }

        /// <summary>
        /// 异常回滚
        /// </summary>
        /// <param name="Need">是否需要回滚,true回滚,反之为空</param>
        public void RollBackTransaction(bool Need)
        {
            // False returns at once; otherwise this acts like RollBackTransaction().
            if (!Need)
            {
                return;
            }
            if (HasTran)
            {
                try
                {
                    myDbTransaction.Rollback();
                    HasTran = false;
                }
                catch (Exception) { HasTran = false; }
            }
            else
            {
            }
        }

        /// <summary>
        /// 打开连接
        /// </summary>
        /// <returns>返回一个IDbConnection对象</returns>
        public IDbConnection Open()
        {
            // An open connection is returned as is, so Open can be called repeatedly.
            if (myDbConnection.State == ConnectionState.Open)
            {
                return myDbConnection;
            }

            try
            {
                myDbConnection.Open();
            }
            catch (InvalidOperationException sqlex)
            {
                // An InvalidOperationException, such as an unset connection string or a pool
                // timeout, leads to clearing the SqlClient pool for this connection; the
                // connection is cast to SqlConnection, and the using block disposes
                // myDbConnection. The new Exception keeps only the message.
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                // Other errors are wrapped with a fixed prefix and the original message; the
                // original exception is not attached as inner exception.
                throw new Exception("数据库连接出错! \r\n" + e.Message);
            }

            return myDbConnection;
        }

        /// <summary>
        /// 参数化查询技术
        /// </summary>
        /// <param name="parameters">参数名称与数值的集合</param>
        private void SetValue(Hashtable parameters)
        {
            // Enumeration follows the Hashtable's internal order, not the order keys were added;
            // with OleDb, which binds by position, that order decides which value fills which "?".
            // A null table throws at the foreach.
            foreach (DictionaryEntry entry in parameters)
            {
                this.SetValue(entry.Key.ToString(), entry.Value);
            }
        }

        /// <summary>
        /// 获取一个新的参数化对象
        /// </summary>
        /// <returns>IDbDataParameter参数化对象</returns>
        private DbParameter getNewParameter()
        {
            // A factory lookup runs on every call with the same provider name as InstanceObject,
            // so each new parameter matches the command's provider.
            DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory(DataTypeStr.get(myDataBaseType));
            return dbProviderFactory.CreateParameter();
        }

        /// <summary>
        /// 使数据库操作适应参数化查询技术
        /// </summary>
        /// <param name="paramName">列名称</param>
        /// <param name="paramValue">该列对应的值</param>
        public void SetValue(string paramName, object paramValue)
        {
            // A null value adds nothing, so pass DBNull.Value to send SQL NULL. Parameters are
            // appended without clearing, so values added before a helper that runs ClearValue are
            // lost.
            if (paramValue != null)
            {
                myDataParameter = getNewParameter();

                // The "@" is added only for non-OleDb commands and only when the name has no "@"
                // anywhere; "name" becomes "@name" on SqlClient, while OleDb keeps "name".
                if (!(myDbCommand is OleDbCommand) && paramName.IndexOf("@") == -1)
                {
                    myDataParameter.ParameterName = "@" + paramName;
                }
                else
                {
                    myDataParameter.ParameterName = paramName;
                }

                myDataParameter.Value = paramValue;
                myDbCommand.Parameters.Add(myDataParameter);
            }
        }

        /// <summary>
        /// 缓冲获得一个新的DataSet
        /// </summary>
        /// <param name="strQuery">获得的sql</param>
        /// <param name="myDataSet">获得的DataSet</param>
        /// <param name="paramTableName">表名</param>
        public void Fill(string strQuery, DataSet myDataSet, string paramTableName, Hashtable parameter)
        {
            // Unlike Fill(string, DataSet, string), this clears old parameters first;
            // paramTableName is not passed to the adapter, so new tables get default names such as
            // "Table".
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;
            ClearValue();
            this.SetValue(parameter);
            myDbDataAdapter.SelectCommand = myDbCommand;
            try
            {
                myDbDataAdapter.Fill(myDataSet);
            }
            catch (InvalidOperationException sqlex)
            {
                // Same pool handling as Open: an InvalidOperationException clears the SqlClient
                // pool, disposes the connection and is rethrown as a message-only Exception.
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="myDataSet">数据集</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramPageIndex">起始页</param>
        /// <param name="paramPageSize">每页多少记录</param>
        /// <returns>记录总数</returns>
        public int FillPageQuery(string strQuery, DataSet myDataSet, string paramTableName, Hashtable parameter
            , string paramOrderFelid, int paramPageSize, int paramPageIndex
            , PageQuery.OrderType paramOrderType)
        {
            // DoQuery builds the paging SQL from the query, order field, page size, page index and
            // direction; Fill then appends its result sets to myDataSet.
            PageQuery pq = new PageQuery();

            int allPagingNum = 0;

            try
            {
                string pageSql = pq.DoQuery(strQuery, paramOrderFelid, paramPageSize, paramPageIndex, true, paramOrderType);

                this.Fill(pageSql, myDataSet, paramTableName, parameter);

                // Indexes are taken from the end, so tables already in myDataSet do not shift
                // them. Example: with an empty DataSet, Fill adds "Table" and "Table1"; "Table1"
                // is renamed to paramTableName and the total is read from "Table", row 0, column
                // 0. Fewer than two tables makes the index negative and throws.
                myDataSet.Tables[myDataSet.Tables.Count - 1].TableName = paramTableName;
                // The count (select count(1) as Total) is the result set before the page.
                allPagingNum = Convert.ToInt32(myDataSet.Tables[myDataSet.Tables.Count - 2].Rows[0][0]);
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }

            return allPagingNum;
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="myDataSet">数据集</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramPageIndex">起始页</param>
        /// <param name="paramPageSize">每页多少记录</param>
        /// <returns>记录总数</returns>
        public int FillPageQuery(string strQuery, DataSet myDataSet, string paramTableName
            , string paramOrderFelid, int paramPageSize, int paramPageIndex
            , PageQuery.OrderType paramOrderType)
        {
            PageQuery pq = new PageQuery();

            int allPagingNum = 0;

            try
            {
                // Same as the overload above, but the paging SQL runs through Fill without
                // parameters, so the shared command's existing parameters are not cleared and are
                // sent along.
                string pageSql = pq.DoQuery(strQuery, paramOrderFelid, paramPageSize, paramPageIndex, true, paramOrderType);

                this.Fill(pageSql, myDataSet, paramTableName);

                myDataSet.Tables[myDataSet.Tables.Count - 1].TableName = paramTableName;
                // The count (select count(1) as Total) is the result set before the page.
                allPagingNum = Convert.ToInt32(myDataSet.Tables[myDataSet.Tables.Count - 2].Rows[0][0]);
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (DBConcurrencyException dcex)
            {
                // A DBConcurrencyException is rewrapped with a prefixed message; any other
                // exception is rethrown as caught.
                throw new Exception("发生并发异常：" + dcex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }

            return allPagingNum;
        }

        /// <summary>
        /// 缓冲获得一个新的DataSet
        /// </summary>
        /// <param name="strQuery">获得的sql</param>
        /// <param name="myDataSet">获得的DataSet</param>
        /// <param name="paramTableName">表名</param>
        public void Fill(string strQuery, DataSet myDataSet, string paramTableName)
        {
            // No ClearValue here: parameters left on the shared command by an earlier call are
            // sent with this query.
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;
            myDbDataAdapter.SelectCommand = myDbCommand;
            try
            {
                myDbDataAdapter.Fill(myDataSet);
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 缓冲获得一个新的DataReader
        /// </summary>
        /// <param name="strQuery">查询的sql</param>
        /// <returns>返回DataReader</returns>
        public IDataReader Fill(string strQuery, string paramTableName, Hashtable parameter)
        {
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;
            // Parameters are cleared and rebuilt from the table before ExecuteReader runs.
            ClearValue();
            this.SetValue(parameter);

            try
            {
                // The reader is returned open and kept in myDataReader; while open it occupies the
                // connection.
                myDataReader = myDbCommand.ExecuteReader();
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }

            return myDataReader;
        }

        /// <summary>
        /// 分页存储过程查询
        /// </summary>
        /// <param name="strQuery">查询</param>
        /// <param name="myDs">返回的</param>
        /// <param name="paramTableName">表名</param>
        /// <param name="PageIndex">起始页</param>
        /// <param name="PageSize">每页</param>
        /// <param name="paramOrderField">排序</param>
        /// <param name="paramOrder">排序规则</param>
        /// <returns></returns>
        public int FillPaging(string strQuery, DataSet myDs, string paramTableName, int PageIndex
            , int PageSize, string paramOrderField, int paramOrder)
        {
            // Runs a stored procedure named "pageQuery" with the caller's SQL as @strQuery; its
            // result sets become tables in myDs, and its @Count output is the value returned.
            int myrecount = 0;
            myDbCommand.CommandType = CommandType.StoredProcedure;
            myDbCommand.CommandText = "pageQuery";
            myDbCommand.Connection = myDbConnection;
            Hashtable parameters = new Hashtable();
            // These names already start with "@", so SetValue keeps them unchanged on every
            // provider.
            parameters.Add("@strQuery", strQuery);
            parameters.Add("@OrderField", paramOrderField);
            parameters.Add("@PageSize", PageSize);
            parameters.Add("@PageIndex", PageIndex);
            parameters.Add("@OrderType", paramOrder);
            this.ClearValue();
            this.SetValue(parameters);
            // @Count is built by hand because SetValue cannot set Direction; its starting Value 0
            // is replaced by the procedure.
            IDbDataParameter outputpm = getNewParameter();
            outputpm.ParameterName = "@Count";
            outputpm.Value = 0;
            outputpm.Direction = ParameterDirection.Output;
            myDbCommand.Parameters.Add(outputpm);
            myDbDataAdapter.SelectCommand = myDbCommand;
            try
            {
                myDbDataAdapter.Fill(myDs);
                // The output is read after Fill has read all result sets; Convert.ToInt32 throws
                // InvalidCastException if the procedure leaves it as DBNull.
                myrecount = Convert.ToInt32(myDbCommand.Parameters["@Count"].Value);
            }
            catch (Exception e)
            {
                throw e;
            }

            return myrecount;
        }

        /// <summary>
        /// 缓冲获得一个新的DataReader
        /// </summary>
        /// <param name="strQuery">获得的sql</param>
        /// <param name="paramTableName">表名</param>
        public IDataReader Fill(string strQuery, string paramTableName)
        {
            // No parameters are cleared or added; as with the other reader overloads, the reader
            // stays open for the caller to close.
            myDbCommand.CommandType = CommandType.Text;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;
            try
            {
                myDataReader = myDbCommand.ExecuteReader();
            }
            catch (Exception e)
            {
                throw e;
            }

            return myDataReader;
        }

        /// <summary>
        /// Runs a SQL Server FOR XML query on its own SqlCommand and loads the result into an
        /// XmlDocument. The clause is appended to the text, so the text must be a SELECT that
        /// accepts it; keys from paramHT are used as parameter names exactly as given, without the
        /// "@" rule of SetValue. myDbConnection must be an open SqlConnection, and the command
        /// joins the transaction when HasTran is true.
        /// </summary>
        public XmlDocument ExecuteXml(CommandType paramCmdType, string paramCommText, Hashtable paramHT)
        {
            // Example: "select id from t" becomes "select id from t FOR XML
            // PATH,ELEMENTS,ROOT(N'Results')", giving one Results root with a row element per row
            // and each column as a child element.
            paramCommText += " FOR XML PATH,ELEMENTS,ROOT(N'Results') ";
            SqlCommand oCmd = new SqlCommand();
            oCmd.CommandType = paramCmdType;
            // The as cast yields null for a connection that is not a SqlConnection, and
            // ExecuteXmlReader then throws.
            oCmd.Connection = this.myDbConnection as SqlConnection;
            if (HasTran)
            {
                oCmd.Transaction = this.myDbTransaction as SqlTransaction;
            }
            oCmd.CommandText = paramCommText;
            if (paramHT != null)
            {
                foreach (DictionaryEntry entry in paramHT)
                {
                    oCmd.Parameters.Add(new SqlParameter(entry.Key.ToString(), entry.Value));
                }
            }

            XmlReader oXmlReader = oCmd.ExecuteXmlReader();
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.Load(oXmlReader);
            // The reader holds the connection until it is closed.
            oXmlReader.Close();
            return oXmlDoc;
        }
        /// <summary>
        /// 执行参数化(针对Insert,Update,Delete)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <param name="parameter">Sql语句参数名称与值的集合</param>
        /// <returns>影响数据库的行数(针对Insert,Update,Delete查询时返回数据>0时表示成功)</returns>
        public int ExecuteNonQuery(string strQuery, Hashtable parameter)
        {
            // Parameters are cleared and rebuilt from the table on each call; a null table throws
            // in SetValue(Hashtable) before anything runs.
            myDbCommand.CommandType = CommandType.Text;
            int myReturn = 0;
            myDbCommand.CommandText = strQuery;
            ClearValue();
            this.SetValue(parameter);
            myDbCommand.Connection = myDbConnection;
            try
            {
                // Runs on the shared command, so it joins the transaction if BeginTransaction ran.
                myReturn = myDbCommand.ExecuteNonQuery();
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }
            return myReturn;
        }

        /// <summary>
        /// 执行(针对Insert,Update,Delete)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <returns>影响数据库的行数(针对Insert,Update,Delete查询时返回数据>0时表示成功)</returns>
        public int ExecuteNonQuery(string strQuery)
        {
            // No ClearValue: parameters left on the shared command by an earlier call go with this
            // statement.
            myDbCommand.CommandType = CommandType.Text;
            int myReturn = 0;
            myDbCommand.CommandText = strQuery;

            myDbCommand.Connection = myDbConnection;
            try
            {
                myReturn = myDbCommand.ExecuteNonQuery();
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }
            return myReturn;
        }

        /// <summary>
        /// 执行参数化(针对Select操作)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <returns>返回第一行第一列</returns>
        public object ExecuteScalar(string strQuery, Hashtable parameter)
        {
            // Same parameter handling as ExecuteNonQuery(string, Hashtable); the result follows
            // ExecuteScalar, null for no rows and DBNull.Value for a NULL cell.
            myDbCommand.CommandType = CommandType.Text;
            object myReturn = 0;
            myDbCommand.CommandText = strQuery;
            ClearValue();
            this.SetValue(parameter);
            myDbCommand.Connection = myDbConnection;
            try
            {
                myReturn = myDbCommand.ExecuteScalar();
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }

            return myReturn;
        }

        /// <summary>
        /// 执行参数化(针对Select操作)查询
        /// </summary>
        /// <param name="strQuery">查询字符串</param>
        /// <returns>返回第一行第一列</returns>
        public object ExecuteScalar(string strQuery)
        {
            // No ClearValue here, so earlier parameters on the shared command are sent with this
            // query.
            myDbCommand.CommandType = CommandType.Text;
            object myReturn = 0;
            myDbCommand.CommandText = strQuery;
            myDbCommand.Connection = myDbConnection;
            try
            {
                myReturn = myDbCommand.ExecuteScalar();
            }
            catch (InvalidOperationException sqlex)
            {
                using (SqlConnection sqlCon = (SqlConnection)this.myDbConnection)
                {
                    SqlConnection.ClearPool(sqlCon);
                }

                throw new Exception(sqlex.Message);
            }
            catch (Exception e)
            {
                throw e;
            }

            return myReturn;
        }

        /// <summary>
        /// 删除类内部包含的Parameter内容
        /// </summary>
        private void ClearValue()
        {
            // Most helpers call this before adding parameters, since they all share myDbCommand
            // and its Parameters collection.
            myDbCommand.Parameters.Clear();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            try
            {
                // Close commits a pending transaction rather than rolling it back, so on failure
                // callers roll back before closing. A failed commit (HasTran still true) is thrown
                // again; other errors here are swallowed.
                if (this.HasTran)
                {
                    CommitTransaction();
                }

                myDbConnection.Close();
            }
            catch (Exception)
            {
                if (this.HasTran)
                {
                    throw;
                }
            }
            finally
            {
                // Dispose runs even when commit or close throws, so this instance's connection is
                // released either way.
                myDbConnection.Dispose();
            }
        }

        /// <summary>
        /// 关闭链接
        /// </summary>
        /// <param name="Need">为True关闭!</param>
        public void Close(bool Need)
        {
            // False leaves the connection and any pending transaction as they are.
            if (Need)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Disposes command, connection, adapter and transaction in that order and swallows any
        /// exception. If no transaction was ever begun, myDbTransaction is null and the last call
        /// throws NullReferenceException, caught after the first three are already disposed. A
        /// pending transaction is not committed here, unlike Close.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    myDbCommand.Dispose();
                    myDbConnection.Dispose();
                    myDbDataAdapter.Dispose();
                    myDbTransaction.Dispose();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            // SuppressFinalize marks the instance as needing no finalization once its resources
            // are released.
            GC.SuppressFinalize(this);
        }
    }
}

/*
 * Wraps one OleDbConnection and one OleDbCommand that every method on the instance reuses, so
 * calls run one after another on the same command. Open takes its connection string from
 * BaseConfig, from a given string or from separate settings. The query methods then set the
 * command text, clear the previous parameters, add new ones by position through SetValue, and run
 * the command as a DataSet fill, a reader, a non-query or a scalar. BeginTransaction needs an open
 * connection and attaches the transaction to the shared command, so later calls run inside it
 * until CommitTransaction or RollBackTransaction. The finalizer closes a connection left open.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

namespace Common.DALayer
{
	/// <summary>
	/// BaseDBCon 資料庫連線的函式庫。
	/// </summary>
    public class BaseDBCon
    {
        /// <summary>
        /// 記錄資料庫名稱的字串物件。
        /// </summary>
        public string DataBaseName = string.Empty;

        /// <summary>
        /// 用來判斷是否使用XML內的連線字串，預設值為true。
        /// </summary>
        public bool UseXmlDataBase = true;

        /// <summary>
        /// 用來執行事務的物件。
        /// </summary>
        public OleDbTransaction myOleDbTransaction;

        /// <summary>
        /// 用來連接資料庫的物件。
        /// </summary>
        public OleDbConnection myOleDbConnection = new OleDbConnection();

        /// <summary>
        /// 用來執行SQL命令的物件。
        /// </summary>
        public OleDbCommand myOleDbCommand = new OleDbCommand();

        /// <summary>
        /// 用來接收查詢的結果。
        /// </summary>
        public OleDbDataAdapter myOleDbDataAdapter = null;

        /// <summary>
        /// 用來管理查詢後的結果。
        /// </summary>
        public OleDbCommandBuilder myOleDbCommandBuilder = null;

        /// <summary>
        /// 建構式。
        /// </summary>
        public BaseDBCon()
        {

        }

        /// <summary>
        /// 開始事務。
        /// </summary>
        public void BeginTransaction()
        {
            //開始事務
            myOleDbTransaction = myOleDbConnection.BeginTransaction();
            
            //將事務物件設定到連線
            myOleDbCommand.Transaction = myOleDbTransaction;
        }//BeginTransaction() End

        /// <summary>
        /// 提交事務。
        /// </summary>
        public void CommitTransaction()
        {
            // myOleDbTransaction is null until BeginTransaction has run, so committing or rolling
            // back before that raises NullReferenceException, which is rethrown.
            try
            {
                //提交事務
                myOleDbTransaction.Commit();
            }
            catch(Exception ex)
            {
                //發生錯誤，拋給上一層
                throw ex;
            }
        }//CommitTransaction() End

        /// <summary>
        /// 回復事務。
        /// </summary>
        public void RollBackTransaction()
        {
            try
            {
                //回復事務
                myOleDbTransaction.Rollback();
            }
            catch(Exception ex)
            {
                //發生錯誤，拋給上一層
                throw ex;
            }
        }//RollBackTransaction() End	

		/// <summary>
		/// 開啟資料庫連線。
		/// </summary>
		public OleDbConnection Open()
		{
			// The configuration is read on every call, and with UseXmlDataBase false App.config is
			// parsed again, even when the connection turns out to be already open below.
			BaseConfig myBaseConfig = new BaseConfig();
            
			string myConnectionString = myBaseConfig.GetConfig(UseXmlDataBase, DataBaseName);
			
			// An open connection is returned unchanged and the new string is not applied, since
			// ConnectionString cannot be changed while the connection is open.
			if(myOleDbConnection.State == ConnectionState.Open)
			{
				return myOleDbConnection;
			}

			try
			{
				myOleDbConnection.ConnectionString = myConnectionString;
				myOleDbConnection.Open();

				// A DateTime tick is 100 nanoseconds, so dividing by 1,000,000 gives tenths of a
				// second: the 10,000,000 ticks in one second become 10 units.
				long lngTick = DateTime.Now.Ticks;
				lngTick = lngTick / 1000000;
				Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Ticks: " + lngTick.ToString() + "  Connection.Opened");
			}
			catch (OleDbException ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return myOleDbConnection;
		}//Open() End

		/// <summary>
		/// 開啟資料庫連線。
		/// </summary>
		public OleDbConnection Open(string Connectstring)
		{
			// This overload uses the given string as is and does not consult BaseConfig.
			if(myOleDbConnection.State == ConnectionState.Open)
			{
				return myOleDbConnection;
			}

			try
			{
				myOleDbConnection.ConnectionString = Connectstring;
				myOleDbConnection.Open();

				long lngTick = DateTime.Now.Ticks;
				lngTick = lngTick / 1000000;
				Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Ticks: " + lngTick.ToString() + "  Connection.Opened");
			}
			catch (OleDbException ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return myOleDbConnection;
		}//Open() End

		/// <summary>
		/// 開啟資料庫連線。
		/// </summary>
		public OleDbConnection Open(string paramDataBaseType  ,
                                    string paramDataBase      ,
                                    string paramUserName      ,
                                    string paramPassword      ,
                                    string paramWorkstation   )
		{
			// The string is built from the arguments alone, without touching the static BaseConfig
			// fields.
			string myConnectionString = GetConnectionString
                (paramDataBaseType  ,
                 paramDataBase      ,
                 paramUserName      ,
                 paramPassword      ,
                 paramWorkstation   );
			
			if(myOleDbConnection.State == ConnectionState.Open)
			{
				return myOleDbConnection;
			}

			try
			{
				myOleDbConnection.ConnectionString = myConnectionString;
				myOleDbConnection.Open();

				long lngTick = DateTime.Now.Ticks;
				lngTick = lngTick / 1000000;
				Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Ticks: " + lngTick.ToString() + "  Connection.Opened");
			}
			catch (OleDbException ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return myOleDbConnection;
		}//Open() End

		/// <summary>
		/// 產生連線字串，回覆字串型別。
		/// </summary>
		public string GetConnectionString(
			string paramDataBaseType	,
			string paramDataBase		,
			string paramUserName		,
			string paramPassword		,
			string paramWorkstation		)
		{
			string myConnectionString = string.Empty;

			// Unlike BaseConfig, the type is not upper-cased, so only the exact texts ACCESS,
			// SQLSERVER and ORACLE match; any other value, lowercase ones included, returns an
			// empty string.
			switch(paramDataBaseType)
			{
				case "ACCESS":
					// The Access path is wrapped in double quotes so a path containing spaces or
					// semicolons stays one value.
					myConnectionString = string.Format(
						"Provider=Microsoft.Jet.OLEDB.4.0;" + 
						"Data Source=\"{0}\";" + 
						"User Id={1};" + 
						"Password={2}", 
						paramDataBase,
						paramUserName,
						paramPassword);
					break;

				case "SQLSERVER":
					// For SQL Server the server comes from paramWorkstation and the catalog from
					// paramDataBase; the Oracle case below uses paramDataBase as the data source
					// and ignores paramWorkstation.
					myConnectionString = string.Format(
						"Provider=sqloledb;" + 
						"Data Source={0};" + 
						"Initial Catalog={1};" + 
						"User Id={2};" + 
						"Password={3}", 
						paramWorkstation,
						paramDataBase,
						paramUserName,
						paramPassword
						);
					break;

				case "ORACLE":
					myConnectionString = string.Format(
						"Provider=msdaora;" + 
						"Data Source={0};" + 
						"User Id={1};" + 
						"Password={2};", 
						paramDataBase,
						paramUserName,
						paramPassword);
					break;				
			}
			return myConnectionString;
		}//GetConnectionString() End

		/// <summary>
		/// 設定參數的值，一次設定。
		/// </summary>
		public void SetValue(string[] paramNames,object[] paramValues)
		{
			// Names and values pair by index, so paramNames needs at least as many entries as
			// paramValues. A null paramValues adds nothing, and paramNames is then not looked at.
			if (paramValues != null)
			{	
				for(int i=0; i < paramValues.Length;i++)
				{
					SetValue(paramNames[i],paramValues[i]);
				}
			}
		}//SetValue() End

		/// <summary>
		/// 設定參數的值，一次設定。
		/// </summary>
		public void SetValue(ArrayList paramNames,ArrayList paramValues)
		{
			if (paramValues != null)
			{	
				for(int i=0; i < paramValues.Count; i++)
				{
					SetValue(paramNames[i].ToString(),paramValues[i]);
				}
			}
		}//SetValue() End

		/// <summary>
		/// 設定參數的值，一次設定一項。
		/// </summary>
		public void SetValue(string paramName,object paramValue)
		{
			if (paramValue != null)
			{
				// AddWithValue infers the parameter type from the runtime type of the value.
				myOleDbCommand.Parameters.AddWithValue(paramName, paramValue);
			}
			else
			{
				//OleDb 依位置對應參數，空值也要佔一個位置
				myOleDbCommand.Parameters.AddWithValue(paramName, DBNull.Value);
			}
		}//SetValue() End

		/// <summary>
		/// 填充資料集，查詢結果可以用來連結USER控制元件上。
		/// </summary>
		public void Fill(string strQuery,           //SQL語法
			DataSet myDataSet,                      //DataSet Object
			string paramTableName,		//DataTable名稱
			string[] paramNames,		//參數名稱
			object[] paramValues		//參數ARRAY
			)
		{
			// The command's previous parameters are removed before these are added. OleDb binds
			// parameters in the order they are added, so paramValues must follow the order of the
			// placeholders in strQuery.
			myOleDbCommand.CommandText = strQuery;
			myOleDbCommand.Connection = myOleDbConnection;
			
			//清除參數
			ClearValue();

			//設定參數值
			SetValue(paramNames,paramValues);
            
			// A new adapter and command builder replace the previous ones on each fill. The
			// builder attaches to the adapter and derives insert, update and delete commands from
			// this select, which a later Update through myOleDbDataAdapter can use.
			myOleDbDataAdapter = new OleDbDataAdapter(myOleDbCommand);
			myOleDbCommandBuilder = new OleDbCommandBuilder(myOleDbDataAdapter);

			try
			{
				// Rows go into the table named paramTableName, which Fill creates in myDataSet if
				// it does not exist. A closed connection is opened for the fill and closed again
				// afterwards.
				myOleDbDataAdapter.Fill(myDataSet,paramTableName);
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
		}//Fill() End

		/// <summary>
		/// 填充資料集，查詢結果可以用來連結USER控制元件上。
		/// </summary>
		public void Fill(string strQuery,           //SQL語法
			DataSet myDataSet,                      //DataSet Object
			string paramTableName,		//DataTable名稱
			ArrayList paramNames,		//參數名稱
			ArrayList paramValues		//參數ARRAY
			)
		{
			myOleDbCommand.CommandText = strQuery;
			myOleDbCommand.Connection = myOleDbConnection;
			
			//清除參數
			ClearValue();

			//設定參數值
			SetValue(paramNames,paramValues);
            
			myOleDbDataAdapter = new OleDbDataAdapter(myOleDbCommand);
			myOleDbCommandBuilder = new OleDbCommandBuilder(myOleDbDataAdapter);

			try
			{
				myOleDbDataAdapter.Fill(myDataSet,paramTableName);
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
		}//Fill() End

		/// <summary>
		/// 填充資料集，查詢結果可以用來連結USER控制元件上。
		/// </summary>
		public void Fill(string strQuery,           //SQL語法
			DataSet myDataSet,			//DataSet物件
			string paramTableName		//DataTable名稱
			)
		{
			// This overload does not clear parameters, so any left on the shared command from an
			// earlier call are sent with this query.
			myOleDbCommand.CommandText = strQuery;
			myOleDbCommand.Connection = myOleDbConnection;

            myOleDbDataAdapter = new OleDbDataAdapter(myOleDbCommand);
            myOleDbCommandBuilder = new OleDbCommandBuilder(myOleDbDataAdapter);

			try
			{
				myOleDbDataAdapter.Fill(myDataSet,paramTableName);
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
		}//Fill() End

		/// <summary>
		/// 執行SQL指令。
		/// </summary>
		public OleDbDataReader Fill(string strQuery,	//SQL語法
									string paramTableName,		//DataTable名稱
									string[] paramNames,		//參數名稱
									object[] paramValues		//參數ARRAY
									)
		{		
			myOleDbCommand.CommandText = strQuery;
			myOleDbCommand.Connection = myOleDbConnection;

			//清除參數
			ClearValue();

			//設定參數值
			SetValue(paramNames,paramValues);

			// The reader keeps the connection busy until the caller closes it; paramTableName is
			// not used.
			OleDbDataReader myDataReader;

			try
			{
				myDataReader = myOleDbCommand.ExecuteReader();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return myDataReader;
		}//Fill() End

		/// <summary>
		/// 執行SQL指令。
		/// </summary>
		public OleDbDataReader Fill(string strQuery,	//SQL語法
									string paramTableName,		//DataTable名稱
									ArrayList paramNames,		//參數名稱
									ArrayList paramValues		//參數ARRAY
									)
		{		
			myOleDbCommand.CommandText = strQuery;
			myOleDbCommand.Connection = myOleDbConnection;

			//清除參數
			ClearValue();

			//設定參數值
			SetValue(paramNames,paramValues);

			OleDbDataReader myDataReader;

			try
			{
				myDataReader = myOleDbCommand.ExecuteReader();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return myDataReader;
		}//Fill() End

		/// <summary>
		/// 執行SQL指令，回傳一個Datareader物件。
		/// </summary>
		public OleDbDataReader Fill(string strQuery,        //SQL語法
									string paramTableName)
		{		
			// No parameters are cleared here either, so earlier ones stay on the command.
			myOleDbCommand.CommandText = strQuery;
			myOleDbCommand.Connection = myOleDbConnection;

			OleDbDataReader myDataReader;
			try
			{
				myDataReader = myOleDbCommand.ExecuteReader();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return myDataReader;
		}//Fill() End

		/// <summary>
		/// 執行SQL指令，不傳回結果或筆數。
		/// </summary>
		public int ExecuteNonQuery(
			string strQuery,        //SQL語法
			string[] paramNames,	//參數名稱
			object[] paramValues	//參數ARRAY
			)
		{
			// The count is the number of rows the statement affected; for statements other than
			// insert, update and delete the provider reports -1.
			int Cnt=0;

			myOleDbCommand.CommandText = strQuery;

			//清除參數
			ClearValue();
			//設定參數值
			SetValue(paramNames,paramValues);
			myOleDbCommand.Connection = myOleDbConnection;
			
			try
			{
				Cnt = myOleDbCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return Cnt;
		}//ExecuteNonQuery() End

		/// <summary>
		/// 執行SQL指令，不傳回結果或筆數。
		/// </summary>
		public int ExecuteNonQuery(
			string strQuery,        //SQL語法
			ArrayList paramNames,	//參數名稱
			ArrayList paramValues	//參數ARRAY
			)
		{
			int Cnt=0;

			myOleDbCommand.CommandText = strQuery;

			//清除參數
			ClearValue();
			//設定參數值
			SetValue(paramNames,paramValues);
			myOleDbCommand.Connection = myOleDbConnection;
			
			try
			{
				Cnt = myOleDbCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return Cnt;
		}//ExecuteNonQuery() End
		
		/// <summary>
		/// 執行SQL指令，不傳回結果或筆數。
		/// </summary>
		public int ExecuteNonQuery(string strQuery)		//SQL語法
		{
			// Parameters are not cleared, so any left from an earlier call go along with this
			// statement.
			int Cnt=0;
			
			myOleDbCommand.CommandText = strQuery;
			myOleDbCommand.Connection = myOleDbConnection;
			
			try
			{
				Cnt = myOleDbCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return Cnt;
		}//ExecuteNonQuery() End

		/// <summary>
		/// 執行SQL指令，傳回第一個欄位值。
		/// </summary>
		public object ExecuteScalar(
			string strQuery,		//SQL語法
			string[] paramNames,	//參數名稱
			object[] paramValues	//參數ARRAY
			)
		{
			// The 0 is replaced by whatever ExecuteScalar returns: the first column of the first
			// row, null when there are no rows, or DBNull.Value when that column is NULL.
			object returnValue = 0;

			myOleDbCommand.CommandText = strQuery;
		
			//清除參數
			ClearValue();
			//設定參數值
			SetValue(paramNames,paramValues);
			myOleDbCommand.Connection = myOleDbConnection;
			
			try
			{
				returnValue = myOleDbCommand.ExecuteScalar();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return returnValue;
		}//ExecuteScalar() End

		/// <summary>
		/// 執行SQL指令，傳回第一個欄位值。
		/// </summary>
		public object ExecuteScalar(
			string strQuery,		//SQL語法
			ArrayList paramNames,	//參數名稱
			ArrayList paramValues	//參數ARRAY
			)
		{
			object returnValue = 0;

			myOleDbCommand.CommandText = strQuery;
		
			//清除參數
			ClearValue();
			//設定參數值
			SetValue(paramNames,paramValues);
			myOleDbCommand.Connection = myOleDbConnection;
			
			try
			{
				returnValue = myOleDbCommand.ExecuteScalar();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return returnValue;
		}//ExecuteScalar() End

		/// <summary>
		/// 執行SQL指令，傳回第一個欄位值。
		/// </summary>
		public object ExecuteScalar(
			string strQuery)		//SQL語法
		{
			// This overload also keeps earlier parameters on the command.
			object returnValue = 0;

			myOleDbCommand.CommandText = strQuery;
		
			myOleDbCommand.Connection = myOleDbConnection;
			
			try
			{
				returnValue = myOleDbCommand.ExecuteScalar();
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			return returnValue;
		}//ExecuteScalar() End

		/// <summary>
		/// 清除命令的參數。
		/// </summary>
		private void ClearValue()
		{
			myOleDbCommand.Parameters.Clear();
		}//ClearValue() End

		/// <summary>
		/// 關閉資料庫的連線。
		/// </summary>
		public void Close()
		{
			// The connection object stays reusable after Close, so Open can be called again. A
			// transaction that was begun but not committed is rolled back when the connection
			// closes.
			try
			{
				//關閉連線
				myOleDbConnection.Close();

				long lngTick = DateTime.Now.Ticks;
				lngTick = lngTick / 1000000;
				Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Ticks: " + lngTick.ToString() + "  Connection.Closed");
			}
			catch (Exception ex)
			{
				//發生錯誤，拋給上一層
				throw ex;
			}
			finally
			{
			}
		}//Close() End

		/// <summary>
		/// 解構函式。
		/// </summary>
		~BaseDBCon()
		{
			try
			{
				// Only a connection that is not already closed is closed, and any error is
				// swallowed, because an exception thrown from a finalizer would end the process.
				if (myOleDbConnection.State != ConnectionState.Closed)
				{
					//關閉連線
					myOleDbConnection.Close();

					long lngTick = DateTime.Now.Ticks;
					lngTick = lngTick / 1000000;
					Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Ticks: " + lngTick.ToString() + "  Connection.Closed by ~BaseDBCon");
				}
			}
			catch (Exception)
			{
				//do nothing
			}
			finally
			{
			}
		}//~BaseDBCon() End
    }//class BaseDBCon End
}

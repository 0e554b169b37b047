using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using SQLDMO;
namespace MinoDex.SubstrateLayer.DALayer
{
	public class BaseDBCmd
	{
		/// <summary>
		/// Each instance owns its own SQL-DMO server object. Open must be called before the other
		/// methods.
		/// </summary>
		private SQLServer mySQL= new SQLServerClass();
		public BaseDBCmd()
		{
		}
		public void Open(string paramServer,string paramId,string paramPwd)
		{
			try
			{
				mySQL.Connect(paramServer,paramId,paramPwd);
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}
		/// <summary>
		/// 备份数据库
		/// </summary>
		/// <param name="paramDataBase">数据库名</param>
		/// <param name="paramPath">备份路径</param>
		public void BackUp(string paramDataBase,string paramPath)
		{
			Backup oBackup=new BackupClass();
			oBackup.Database= paramDataBase;
			oBackup.Action= SQLDMO_BACKUP_TYPE.SQLDMOBackup_Database;
			oBackup.Files= MultiString(paramPath);
			// Initialize set to true overwrites existing backup sets in the target file.
			oBackup.Initialize= true;
			oBackup.SQLBackup(this.mySQL);
			oBackup=null;
		}
		/// <summary>
		/// 附加数据库
		/// </summary>
		/// <param name="paramDataBase"></param>
		/// <param name="paramDBPath"></param>
		/// <param name="paramLogPath"></param>
		public void AddSQL(string paramDataBase,string paramDBPath,string paramLogPath)
		{
			String strFiles=MultiString(paramDBPath);
			if (paramLogPath.Length>0)
			{
				// SQL-DMO takes the data and log files as one multistring, separated by commas.
				strFiles+=","+MultiString(paramLogPath);
			}
			
			mySQL.AttachDB(paramDataBase,strFiles);
		}
		/// <summary>
		///  删除数据库
		/// </summary>
		/// <param name="paramDataBase"></param>
		public void DelSQL(string paramDataBase)
		{
			// Remove drops the database on the server, not just this reference.
			Database myDataBase=(Database)mySQL.Databases.Item(paramDataBase,"owner");
			myDataBase.Remove();
		}
		/// <summary>
		/// 还原数据库
		/// </summary>
		/// <param name="paramDataBase"></param>
		/// <param name="paramPath"></param>
		public void Restore(string paramDataBase,string paramPath)
		{
			Restore oRestore=new RestoreClass();
			oRestore.Action= SQLDMO_RESTORE_TYPE.SQLDMORestore_Database;
			oRestore.Database= paramDataBase;
			oRestore.Files= MultiString(paramPath);
			// ReplaceDatabase overwrites an existing database with the same name.
			oRestore.ReplaceDatabase= true;
			oRestore.SQLRestore(this.mySQL);
			oRestore=null;
		}
		/// <summary>
		/// 一个文件在 SQL-DMO 多字符串里的写法: 放在方括号中, 其中的 "]" 写成 "]]" (路径可含空格、逗号、分号)
		/// </summary>
		private static string MultiString(string paramPath)
		{
			return "["+paramPath.Replace("]","]]")+"]";
		}
		public void Close()
		{
			try
			{
				mySQL.DisConnect();
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}
	}
}

/*
 * Builds an OLE DB connection string from settings read through XmlRead.myXml, keeping those
 * settings and the last built string in static fields shared by every instance. GetConfig either
 * returns the cached string or calls GetXmlConfig and then GetConnectionString, which formats the
 * string by database type and stores it in ConnectionString.
 */
using System;

namespace Common.DALayer
{
	/// <summary>
	/// BaseConfig 讀取程式服務設定檔類別。
	/// </summary>
	public class BaseConfig
	{
		//資料庫類型
		public static string DataBaseType = string.Empty;
		//資料庫名稱
		public static string DataBase = string.Empty;
		//登入帳號
		public static string UserName = string.Empty;
		//登入密碼
		public static string Password = string.Empty;
		//Server名稱
		public static string Workstation = string.Empty;
		//連接字串
		public static string ConnectionString = string.Empty;

		///<summary>
		///取得服務設定檔連線字串，回覆一個字串型別。
		///</summary>
		public string GetConfig(bool paramUseXmlDataBase, string paramDataBase)
		{
			if (paramUseXmlDataBase)
			{
				// An empty cache means nothing was built yet or the last build met an unknown
				// type, so the settings are read again.
				if(ConnectionString.Length > 0)
				{
					return ConnectionString;
				}
				else
				{
					GetXmlConfig();
					return GetConnectionString();
				}
			}
			else
			{				
				//用指定的資料庫名稱產生連線字串，不改動快取的連線字串
				string myXmlConnectionString = ConnectionString;
				// GetConnectionString overwrites ConnectionString, so the cached value is saved
				// first and restored after the build; the static DataBase keeps paramDataBase
				// afterwards.
				GetXmlConfig();
				DataBase = paramDataBase;
				string myConnectionString = GetConnectionString();
				ConnectionString = myXmlConnectionString;
				return myConnectionString;
			}
		}//GetConfig() End
		
		///<summary>
		///讀取程式服務設定檔，設定成員資料型別。
		///</summary>
		public void GetXmlConfig()
		{
			// Upper-casing lets the config write the type in any case; a missing key gives an
			// empty string, which matches no case below.
			DataBaseType = XmlRead.myXml.GetXml("DataBaseType").ToUpper();
			DataBase = XmlRead.myXml.GetXml("DataBase");
			UserName = XmlRead.myXml.GetXml("UserName");
			Password = XmlRead.myXml.GetXml("Password");
			Workstation = XmlRead.myXml.GetXml("Workstation");
		}//GetXmlConfig() End

		///<summary>
		///產生連線字串，回覆字串型別。
		///</summary>
		public string GetConnectionString()
		{
			string myConnectionString = string.Empty;

			// Any type other than ACCESS, SQLSERVER or ORACLE leaves the string empty, and that
			// empty value is cached.
			switch(DataBaseType)
			{
				case "ACCESS":
					myConnectionString = string.Format(
						"Provider=Microsoft.Jet.OLEDB.4.0;" + 
						"Data Source=\"{0}\";" + 
						"User Id={1};" + 
						"Password={2}", 
						DataBase,
						UserName,
						Password);
					break;

				case "SQLSERVER":
					myConnectionString = string.Format(
						"Provider=sqloledb;" + 
						"Data Source={0};" + 
						"Initial Catalog={1};" + 
						"User Id={2};" + 
						"Password={3}", 
						Workstation,
						DataBase,
						UserName,
						Password
						);
					break;

				case "ORACLE":
					myConnectionString = string.Format(
						"Provider=msdaora;" + 
						"Data Source={0};" + 
						"User Id={1};" + 
						"Password={2};", 
						DataBase,
						UserName,
						Password);
					break;				
			}

			//連線字串
			ConnectionString = myConnectionString;
			return myConnectionString;
		}//GetConnectionString() End
	}
}

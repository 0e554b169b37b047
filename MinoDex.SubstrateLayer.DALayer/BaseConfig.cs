/*
 * Builds a database connection string from the application's XML config, keeps it in shared static
 * fields, and runs a registration check before the single-string path. GetConfig does one of three
 * things: it reuses the cached ConnectionString; it reads one ConnectionString entry after
 * CheckReg, decrypted when TYPE is ENCRYPT; or it loads the separate parts through GetXmlConfig
 * and formats them with GetConnectionString. Because every field is static, all callers in the
 * process share one configuration. GetConnectionString only sees values that an earlier
 * GetXmlConfig or assignment has set.
 */
using System;
using MinoDex.HardDisk;
namespace MinoDex.SubstrateLayer.DALayer
{
	/// <summary>
	/// BaseConfig 的摘要说明。
	/// </summary>
	public class BaseConfig
	{
		public static string CurrentDataBaseType=string.Empty;
		public static string DataBase=string.Empty;
		public static string UserName=string.Empty;
		public static string Password=string.Empty;
		public static string Workstation=string.Empty;
		public static string ConnectionString=string.Empty;

		public static bool UseOneString=true;	
		public static SequenceType UseBUSequence=SequenceType.SystemCreate;
		public enum SequenceType{SystemCreate,UserSet,SqlCreate,BUSequence=SystemCreate,NO=UserSet,DB=SqlCreate,HashSequenceWithTime};		
		//加载数据库参数
		/// <summary>
		/// 获取连接字符串
		/// </summary>
		/// <param name="paramUseXmlDataBase">是否使用Xml配置文件连接字符串</param>
		/// <param name="paramDataBase">连接字符串</param>
		/// <returns></returns>
		public static string GetConfig(bool paramUseXmlDataBase,string paramDataBase)
		{
			//判断用户是否需要使用*.Config文件
			if (paramUseXmlDataBase==true)
			{
				//检查连接字符是否存在
				if (ConnectionString.Length>0&&ConnectionString!="连接字符串错误!")
				{
					// A cached string is reused unless it is empty or equals the failure text that
					// DataCrypto.Decrypto returns, so a failed decryption is retried on the next
					// call.
					return ConnectionString;
				}
				//从XML文件中读取信息
				XmlRead myXml=new XmlRead();
				//读取返回连接字符串
				string strType=myXml.GetXml("TYPE");
				//这里如果用户需要自己切割连接字符串，就需要修改这里的配置文件
				//记得修改UseOneString
				//默认情况下是自动切割 
				//Workstation,DataBase,UserName,Password参数就可以不读
				if (UseOneString==true)
					ConnectionString=GetOneStringConfig(strType);
				else
				{	
					//初始化连接字符串
					GetXmlConfig();
					//取得连接字符串
					//默认为将所有向导放入一个连接字符串,
					ConnectionString=GetConnectionString();
				}
				return ConnectionString;
			}
			else
			{//从ASPX获取连接字符串
				// This path never uses the cache: each call reloads the parts, replaces DataBase
				// with the caller's value and formats a new string.
				GetXmlConfig();			
				DataBase=paramDataBase;
				return GetConnectionString();
			}
		}
        #region  注册
        /// <summary>
        /// Registration either passes or throws; it never returns false. RegType DATE checks only
        /// the expiry date encoded in RegisterCode, and ALL needs both the disk check and the
        /// expiry. Any other value, including an empty or missing entry, uses the disk check alone.
        /// </summary>
        private static bool CheckReg()
        {
            string SoftName = XmlRead.myXml.GetXml("SoftName");
            string Code = XmlRead.myXml.GetXml("RegisterCode");
            string RegType = XmlRead.myXml.GetXml("RegType");
            if (RegType.ToUpper() == "DATE")
            {
                if (checkCode(Code))
                {
                    return true;
                }
            }
            else if (RegType.ToUpper() == "ALL")
            {
                if (CheckHand(Code, SoftName) && checkCode(Code))
                {
                    return true;
                }
            }
            else
            {
                if (CheckHand(Code, SoftName))
                {
                    return true;
                }
            }
            throw (new Exception("注册码错误! 请联系示例软件有限公司,www.regsoft.example"));
        }
        private static bool CheckHand(string Code, string SoftName)
        {
            // Each check writes disk 0's serial number into the config file as RegisterName and
            // uses it as the encryption key. RegisterCode therefore matches only if it equals
            // SoftName encrypted with this machine's serial.
            MinoDex.HardDisk.HardDiskInfo hddInfo = HardDisk.HardDisk.GetHddInfo((byte)0);
            XmlRead.myXml.SetXml("RegisterName", hddInfo.SerialNumber);
            DataCrypto MyCrypto = new DataCrypto();
            MyCrypto.Key = hddInfo.SerialNumber;
            string strCode = MyCrypto.Encrypto(SoftName);
            if (strCode == Code)
            { return true; }
            return false;
        }

        /// <summary>
        /// 检查注册码
        /// </summary>
        /// <param name="Code">检查注册码</param>
        /// <returns></returns>
        public static bool checkCode(string Code)
        {
            DataCrypto MyCrypto = new DataCrypto();
            try
            {
                // If Code cannot be decrypted, Decrypto returns its failure text, ToDateTime
                // throws on it, and the catch reports the code as invalid.
                DateTime myDate = Convert.ToDateTime(MyCrypto.Decrypto(Code));
                // TimeSpan.Days truncates toward zero. An expiry 12 hours ago gives a span of -0.5
                // days, so Days is 0 and the code still passes; it only fails once a full day has
                // passed.
                System.TimeSpan ts = myDate - DateTime.Now;
                if (ts.Days < 0)
                { return false; }
            }
            catch (Exception)
            { return false; }
            return true;
        }
        #endregion
		//得到XML中的数据库类型
		public static void GetXmlConfig()
		{
			CurrentDataBaseType=XmlRead.myXml.GetXml("DataBaseType").ToUpper();
			DataBase=XmlRead.myXml.GetXml("DataBase");	
			UserName=XmlRead.myXml.GetXml("UserName");	
			Password=XmlRead.myXml.GetXml("Password");			
			Workstation=XmlRead.myXml.GetXml("Workstation");

		}
		/// <summary>
		/// Unlike GetConnectionString, an empty or unknown type here falls back to SQLServer; the
		/// call also refreshes CurrentDataBaseType from the file.
		/// </summary>
		public static MinoDex.SubstrateLayer.DALayer.DataBaseType getDataBaseType()
		{
			CurrentDataBaseType=XmlRead.myXml.GetXml("DataBaseType").ToUpper();
			switch(CurrentDataBaseType.ToUpper())
			{
				case "ACCESS":
					return MinoDex.SubstrateLayer.DALayer.DataBaseType.Access;
				case "SQLSERVER":
					return MinoDex.SubstrateLayer.DALayer.DataBaseType.SQLServer;
				case "ORACLE":
					return MinoDex.SubstrateLayer.DALayer.DataBaseType.Oracle;
				case "EXCEL":
					return MinoDex.SubstrateLayer.DALayer.DataBaseType.Excel;
				default:
					return MinoDex.SubstrateLayer.DALayer.DataBaseType.SQLServer;
			}		
		}
		public static string GetOneStringConfig(string StrType)
		{
            // When registration fails, CheckReg throws out of GetConfig, so no connection string
            // is cached.
            CheckReg();
			string BaseStr= XmlRead.myXml.GetXml("ConnectionString");
			if (StrType=="ENCRYPT")
			{
				DataCrypto MyDataCrypto=new DataCrypto();
				return MyDataCrypto.Decrypto(BaseStr);
			}
			else
			{
				return BaseStr;
			}
		}
		public static  string GetConnectionString()
		{
			string strCon=string.Empty;
			// The fields are inserted as loaded, with no quoting or escaping, and an unknown type
			// gives an empty string. Access and Excel treat DataBase as a file path; SQL Server
			// uses Workstation as the server and DataBase as the catalog; Oracle uses DataBase as
			// the data source.
			switch(CurrentDataBaseType.ToUpper())
			{
				case "ACCESS":
					strCon=string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";User Id={1};Password={2}",DataBase,UserName,Password);
					break;
				case "EXCEL":
					strCon = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Extended Properties=Excel 8.0", DataBase);
					break;
				case "SQLSERVER":
					strCon=string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",Workstation,DataBase,UserName,Password);
					break;
				case "ORACLE":
					strCon=string.Format("Provider=msdaora;Data Source={0};User Id={1};Password={2};",DataBase,UserName,Password);
					break;
				default:
					break;
			}
			return strCon;
		}
	}
}

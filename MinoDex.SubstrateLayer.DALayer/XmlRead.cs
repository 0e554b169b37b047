/*
 * Reads and writes key/value entries in the appSettings section of an XML config file, loading the
 * file anew on every call.
 */
using System;
using System.Xml;

namespace MinoDex.SubstrateLayer.DALayer
{
	/// <summary>
	/// XmlRead 的摘要说明。
	/// </summary>
	public class XmlRead
	{
		public static XmlRead myXml=new XmlRead();
        /// <summary>
        /// Static backing field: setting Path on any instance, including through the constructor,
        /// changes the file used by every instance and by myXml.
        /// </summary>
        private static string _Path = string.Empty;
        public string Path
        {

            get
            {
                return (_Path.Length > 0) ? (_Path) : (AppDomain.CurrentDomain.BaseDirectory + ".\\App.config"); }
              
            set{ _Path=value;}
        }

		public XmlRead(){}
		public XmlRead(string paramPath)
		{
			Path=paramPath;
		}
		/// <summary>
		/// 读取Xml配置
		/// </summary>
		/// <param name="key">要读取的KEY</param>
		/// <returns></returns>
		public string GetXml(string key)
		{
			string Value=string.Empty;
			XmlDocument doc=new XmlDocument();			
			try
			{
				doc.Load(Path); 
				// A missing file, section or key yields an empty string because exceptions are
				// swallowed. The first add element whose key matches exactly is used.
				System.Xml.XmlNodeList addNodes=doc.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
				foreach (System.Xml.XmlElement addNode in addNodes)
				{
					if(addNode.GetAttribute("key")==key)
					{
						Value=addNode.GetAttribute("value");
						break;
					}
				}
			}
			catch (Exception exp)
			{
				return Value;
			}
			return Value;
		}

		public void SetXml(string key,string paramvalue)
		{
			XmlDocument doc=new XmlDocument();
			XmlNodeList addNodes;
			bool isExist=false;
			System.Xml.XmlNode CloneNode=null;
			try
			{
				doc.Load(Path); 
				addNodes=doc.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
			}
			catch (Exception exp)
			{
				throw exp;
			}
			foreach (XmlElement addNode in addNodes)
			{
				if(addNode.GetAttribute("key")==key)
				{
					isExist=true;
					addNode.SetAttribute("value",paramvalue);
					break;
				}
				// CloneNode ends as a copy of the last add element seen, so a new entry keeps that
				// element's other attributes before its key and value are set.
				CloneNode=addNode.Clone();
			}
			if (!isExist)
			{
				XmlNode appSettings=doc.SelectSingleNode("configuration").SelectSingleNode("appSettings");
				if (CloneNode==null)
					CloneNode=doc.CreateElement("add");
				((XmlElement)CloneNode).SetAttribute("key",key);
				((XmlElement)CloneNode).SetAttribute("value",paramvalue);
				appSettings.AppendChild(CloneNode);
			}
			// Updates and appends persist only because the whole document is saved back to Path.
			doc.Save(Path); 
		}
	}
}

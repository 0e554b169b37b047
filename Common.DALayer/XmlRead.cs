/*
 * Reads and writes the value attribute of add elements under configuration/appSettings in the file
 * named App.config in the application base directory. The file is loaded anew on every call, with
 * no caching, and the shared myXml instance holds no state.
 */
using System;
using System.Xml;
using Common.DALayer;

namespace Common.DALayer
{
	/// <summary>
	/// XmlRead 介面設定檔讀取類別。
	/// </summary>
	public class XmlRead
	{
		///XmlRead單例物件
		public static XmlRead myXml = new XmlRead();

		///<summary>
		///取得程式服務設定檔，回覆一個字串型別。
		///</summary>
		public string GetXml(string key)
		{
			string value = string.Empty;
			
			//set up vars
			string ApplicationPath = AppDomain.CurrentDomain.BaseDirectory;
			XmlDocument xmlDoc = new XmlDocument();
			XmlNodeList addNodes;

			try
			{

				//檢查CONFIG|CurrentUse|ConnectString
				xmlDoc.Load(ApplicationPath + ".\\App.config");
				// A missing file, or a missing configuration or appSettings element, makes loading
				// or the chained SelectSingleNode calls throw, and that error is passed on. A key
				// with no matching add element yields an empty string, and the first match wins.
				addNodes = xmlDoc.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
			}
			catch (Exception Ex)
			{
				throw Ex;
			}

			//檢查服務設定檔內容
			foreach (XmlElement addNode in addNodes)
			{
				if (addNode.GetAttribute("key") == key)
				{
					value = addNode.GetAttribute("value");
					break;
				}
			}
			
			return value;
		}//GetXml() End

		///<summary>
		///設定程式服務設定檔
		///</summary>
		public void SetXml(string key, string paramvalue)
		{
			//置入變數
			string ApplicationPath = AppDomain.CurrentDomain.BaseDirectory;
			XmlDocument xmlDoc = new XmlDocument();
			XmlNodeList addNodes;
			
			try
			{
				//檢查CONFIG|CurrentUse|ConnectString
				xmlDoc.Load(ApplicationPath + ".\\App.config");
				addNodes = xmlDoc.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
			}
			catch (Exception Ex)
			{
				throw Ex;
			}

			//檢查服務設定檔內容
			foreach (XmlElement addNode in addNodes)
			{
				// If no element has the key, nothing is added, yet the file is still saved.
				if (addNode.GetAttribute("key") == key)
				{
					addNode.SetAttribute("value", paramvalue);
					break;
				}
			}
			xmlDoc.Save(ApplicationPath + ".\\App.config");
		}//SetXml() End
	} //class XmlRead End
}

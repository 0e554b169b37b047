/*
 * Carries staff search filters for StaffManager.Search. Empty strings leave the name filters off,
 * and "-1" leaves the department and enabled filters off.
 */
using System;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// StaffQuery 的摘要说明。
	/// </summary>
	[Serializable]
	public class StaffQuery
	{

		public StaffQuery(string paramUserName,string paramFullName,string paramPassWord,string paramDepartID,string paramEnabled,string paramCode)
		{

			UserName = paramUserName;
			FullName = paramFullName;
			PassWord = paramPassWord;
			DepartID = paramDepartID;
			Enabled = paramEnabled;
			Code = paramCode;

		}
        public StaffQuery()
        {
        }

		public string UserName = string.Empty;
		public string FullName = string.Empty;
		public string PassWord = string.Empty;
		/// <summary>
		/// Defaults to -1 so that a query built with the parameterless constructor does not filter
		/// by department or by enabled state.
		/// </summary>
		public string DepartID = "-1";		

		public string Enabled = "-1";
		public string Code = string.Empty;
	}
}

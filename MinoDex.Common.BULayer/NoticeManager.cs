/*
 * Reads notices from the database for display. GetEnabled returns enabled notices that have
 * started and whose period in minutes has not yet run out, with the publisher's name joined in
 * from the staff table. Search builds a parameterised query from a NoticeQuery and returns matches
 * newest start first, with a computed end time. Both methods fill a new DataSet under the notice
 * table name and close their connection before returning.
 */
using System ;
using System.Data ;
using System.Collections; 

using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Data;
using MinoDex.Common.BULayer.Schema;
using MinoDex.Common.BULayer;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// NoticeManager 的摘要说明。
	/// </summary>
	[Serializable]
	public class NoticeManager : NoticeData
	{
		 
		#region "有效性查询"
		public DataSet GetEnabled()
		{
			// A notice is current when it has started and the minutes since its start do not
			// exceed Period. Starting at 10:00 with Period 90, it is returned at 11:00 (60
			// minutes) but not at 11:31 (91). The GETDATE() >= StartTime test is needed because a
			// future start gives a negative DATEDIFF, which would pass the period test.
			string sqlStr = @"SELECT T_Notice.Title, T_Notice.Content, T_Staff.FullName,T_Notice.ID
                                FROM  T_Notice
                                LEFT JOIN T_Staff ON(T_Staff.ID = T_Notice.Promulgator)
                                WHERE Enable = 1 
                                AND Period  >= DATEDIFF(MINUTE, StartTime, GETDATE()) 
                                AND GETDATE() >= StartTime ";

			//定义一个数据库的连接
			BaseDBCon myBaseDBCon = BaseDBCon.Instance();
			//定义一个DataSet
			DataSet myDataSet = new DataSet();

            myBaseDBCon.Fill(sqlStr, myDataSet, Notice.TABLENAME);

			myBaseDBCon.Close();
			return myDataSet;
		}
        #endregion 


		#region "查询"

		public DataSet Search(NoticeQuery myQuery)
		{
			// EndTime is StartTime plus Period minutes, so a 10:00 start with Period 90 shows
			// 11:30. Only enabled notices are returned, and the optional filters below are
			// appended with AND.
			string strSQL = " SELECT " + Notice.TABLENAME + "." + Notice.ID + ", " + 
				Notice.TABLENAME + "." + Notice.Title + ", " +
				Notice.TABLENAME + "." + Notice.DateTime + ", " +
				Staff.TABLENAME + "." + Staff.FullName + @" AS Promulgator ," +
				Notice.TABLENAME + "." + Notice.StartTime + ", " +
				Notice.TABLENAME + "." + Notice.Period + @",  DATEADD(MINUTE, CAST(Period AS INT), StartTime) EndTime " + 
				@" FROM " + Notice.TABLENAME + @" LEFT JOIN " + Staff.TABLENAME + 
				" ON " + Notice.TABLENAME + "." + Notice.Promulgator + 
				" = " + Staff.TABLENAME + "." + Staff.ID + @" WHERE " + Notice.TABLENAME + "." + Notice.Enable + @" = 1 ";

			Hashtable myHtb = new Hashtable();

			// Each filter is added only when its field is non-empty. Its placeholder and its
			// Hashtable entry are added together, so the SQL and the parameters stay matched.
			if(myQuery.Title.Length >0)
			{
				strSQL = strSQL + " AND " + Notice.TABLENAME + "." + Notice.Title + " like @Title ";
				// Spaces become wildcards, so "staff meeting" becomes "%staff%meeting%" and
				// matches titles where "staff" appears somewhere before "meeting".
				myHtb.Add("@Title","%" + myQuery.Title.Replace(" ","%") + "%");
			}

			if(myQuery.DateTime.Length >0)
			{
				strSQL = strSQL + " AND " + Notice.TABLENAME + "." + Notice.DateTime + " >= @DateTime ";
				// The text is passed as given, so the database converts it when comparing it with
				// the column.
				myHtb.Add("@DateTime",myQuery.DateTime);
			}
			if(myQuery.Period.Length >0)
			{
				strSQL = strSQL + " AND " + Notice.TABLENAME + "." + Notice.Period + " >= @Period ";
				myHtb.Add("@Period",myQuery.Period );
			}
			if(myQuery.StartTime.Length >0)
			{
				strSQL = strSQL + " AND " + Notice.TABLENAME + "." + Notice.StartTime + " >= @StartTime ";
				myHtb.Add("@StartTime",myQuery.StartTime );
			}
			if(myQuery.Effectual.Trim().Length > 0)
			{
				// The blank test trims the value but this comparison does not, so only an exact 是
				// keeps current notices, and any other non-blank value keeps expired ones. A
				// notice exactly at its end minute matches both branches, since they use >= and
				// <=.
				if(myQuery.Effectual.Equals("是"))
				{
					strSQL = strSQL + " AND " + Notice.TABLENAME + "." + Notice.Period + " >= DATEDIFF(MINUTE, StartTime, GETDATE()) ";
				}
				else
				{
					strSQL = strSQL + " AND " + Notice.TABLENAME + "." + Notice.Period + " <= DATEDIFF(MINUTE, StartTime, GETDATE()) ";
				}
			}

			strSQL = strSQL + " order by " + Notice.TABLENAME + "." + Notice.StartTime + " DESC ";
	
		
			//定义数据库的一个连接
			BaseDBCon myBaseDBCon = new BaseDBCon();
			//定义一个DataSet
			DataSet myDataSet = new DataSet();
			try
			{
				//打开连接数据库
				myBaseDBCon.Open();
				//获取一个DataSet
				
				myBaseDBCon.Fill(strSQL,myDataSet,Notice.TABLENAME,myHtb );

				//返回一个DataSet
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				//关闭数据库连接
				myBaseDBCon.Close();
			}
			return myDataSet;
		}
        #endregion 

	}
}

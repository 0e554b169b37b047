/*
 * Stores and searches reminders. Add builds a RemindData from the given values and saves it on the
 * caller's connection. Search composes a parameterised query over enabled reminders from a
 * RemindQuery, opens its own connection, and returns matches newest first in a DataSet named after
 * the reminder table.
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
	[Serializable]
	public class RemindManager : RemindData
	{
		/// <summary>
		/// Uses the connection passed in and does not open or close it, so the caller controls its
		/// lifetime and can share it with other work.
		/// </summary>
		public static void Add(BaseDBCon myBaseDBCon , string paramTitle ,string paramContent ,string paramCreateStaff , string paramCategory)
		{
            #region "提醒事项SQL"

            RemindData remindData = new RemindData();
            remindData.Title = paramTitle;
            remindData.Content = paramContent;
            remindData.Category = paramCategory;
            remindData.CreateStaffID = paramCreateStaff;
            remindData.Add(myBaseDBCon);

            #endregion
		}

        #region "查询"

		public DataSet Search(RemindQuery myQuery)
		{
			string strSQL = " SELECT " + Remind.ID_FULL + ", " + 
				Remind.Title_FULL + ", " +
				Remind.Content_FULL + ", " +
				Remind.Category_FULL + ", " +
				Remind.CreateDate_FULL +
				@" FROM " + Remind.TABLENAME + @" WHERE " + Remind.Enabled_FULL + @" = 1 ";

			Hashtable myHtb = new Hashtable();

			// Title words are joined by wildcards, so "a b" becomes "%a%b%". The filter is applied
			// only when Title is non-empty, and its parameter is added together with its
			// placeholder.
			if(myQuery.Title.Length >0)
			{
				strSQL = strSQL + " AND " + Remind.TABLENAME + "." + Remind.Title + " like @Title ";
				myHtb.Add("@Title","%" + myQuery.Title.Replace(" ","%") + "%");
			}

			// Both date bounds are inclusive, and either one may be given alone.
			if(myQuery.CreateDateStart.Length > 0)
			{
				strSQL = strSQL + " AND " + Remind.TABLENAME + "." + Remind.CreateDate + " >= @CreateDateStart ";
				myHtb.Add("@CreateDateStart",myQuery.CreateDateStart);
			}

			if(myQuery.CreateDateEnd.Length > 0)
			{
				strSQL = strSQL + " AND " + Remind.TABLENAME + "." + Remind.CreateDate + " <= @CreateDateEnd ";
				myHtb.Add("@CreateDateEnd",myQuery.CreateDateEnd);
			}

			// Type is matched exactly against the Category column.
			if(myQuery.Type.Length > 0)
			{
				strSQL = strSQL + " AND " + Remind.TABLENAME + "." + Remind.Category + " = @Category ";
				myHtb.Add("@Category",myQuery.Type );
			}

			strSQL = strSQL + " order by " + Remind.TABLENAME + "." + Remind.CreateDate + " DESC ";
	
		
			//定义数据库的一个连接
			BaseDBCon myBaseDBCon = new BaseDBCon();
			//定义一个DataSet
			DataSet myDataSet = new DataSet();
			try
			{
				//打开连接数据库
				myBaseDBCon.Open();

				myBaseDBCon.Fill(strSQL,myDataSet,Remind.TABLENAME,myHtb);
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

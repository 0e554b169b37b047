/*
 * Writes, lists and deletes rows of the T_Log table through a BaseDBCon that the caller supplies.
 * The two static Add overloads build a fresh LogData, copy their arguments into it and return the
 * result of its inherited Add. The shorter overload leaves the staff, operation and IP fields
 * empty. GetList and Delete build SQL from Log schema constants and pass their values as named
 * parameters in a Hashtable to BaseDBCon.Fill. None of these methods opens, commits or closes the
 * connection, so its lifetime stays with the caller.
 */
using System;
using System.Collections;
using System.Data;

using MinoDex.SubstrateLayer.DALayer;
using MinoDex.SubstrateLayer.BULayer;

using MinoDex.Common.BULayer.Schema;
using MinoDex.Common.BULayer.Data;

namespace MinoDex.Common.BULayer
{
/// <summary>
/// The inherited LogData fields are never read by the methods below; each one works only from its
/// arguments or from a new LogData.
/// </summary>
[Serializable]
public class LogManager : LogData
   {
    /// <summary>
        /// 查询
        /// </summary>
        /// <param name="QueryData"></param>
        /// <returns></returns>
        public DataSet Search(LogQuery QueryData)
        {
            // Always throws; no query is written for it.
            throw new Exception("请在此添加查询方法的实体");
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="paramModuleFullName"></param>
        /// <param name="paramFlagID"></param>
        /// <param name="paramDescription"></param>
        /// <returns></returns>
        public static string Add(BaseDBCon myBaseDBCon, 
            string paramModuleID, 
            string paramModuleFullName, 
            string paramFlagID, 
            string paramDescription)
        {
            // Forwards with string.Empty for staff ID, staff full name, operation ID and IP
            // address, so a row written this way has an empty CreateStaffID.
            return Add(myBaseDBCon, 
                string.Empty, 
                string.Empty, 
                paramModuleID, 
                paramModuleFullName, 
                paramFlagID, 
                string.Empty, 
                string.Empty, 
                paramDescription);
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="paramStaffID"></param>
        /// <param name="paramStaffFullName"></param>
        /// <param name="paramModuleFullName"></param>
        /// <param name="paramFlagID"></param>
        /// <param name="paramOperationID"></param>
        /// <param name="paramIPAddress"></param>
        /// <param name="paramDescription"></param>
        /// <returns></returns>
        public static string Add(BaseDBCon myBaseDBCon, 
            string paramStaffID, 
            string paramStaffFullName, 
            string paramModuleID, 
            string paramModuleFullName, 
            string paramFlagID, 
            string paramOperationID, 
            string paramIPAddress, 
            string paramDescription)
        {
            //add log
            LogData myData = new LogData();
            
            // The staff ID goes into CreateStaffID, the property tagged ColumnType.CreateStaff;
            // ID, CreateDate and the Modify fields are not set here.
            myData.CreateStaffID = paramStaffID;
            myData.StaffFullName = paramStaffFullName;
            myData.ModuleID = paramModuleID;
            myData.ModuleFullName = paramModuleFullName;
            myData.FlagID = paramFlagID;
            myData.OperationID = paramOperationID;
            myData.IPAddress = paramIPAddress;
            myData.Description = paramDescription;

            // Whatever string the inherited Add returns is passed straight back to the caller.
            return myData.Add(myBaseDBCon);
        }

        /// <summary>
        /// 依据日期获取记录
        /// </summary>
        /// <param name="paramCreateDate"></param>
        /// <param name="paramModuleID"></param>
        /// <param name="paramCreateStaffID"></param>
        /// <returns></returns>
        public DataSet GetList(BaseDBCon myBaseDBCon, 
            string paramCreateDate, 
            string paramModuleID, 
            string paramCreateStaffID)
        {
            // CONVERT style 111 renders CreateDate as yyyy/mm/dd, so paramCreateDate must use that
            // form with slashes. All three conditions always apply, so an empty module or staff ID
            // matches only rows whose column is empty.
            string strSql = " SELECT * FROM " 
                + Log.TABLENAME + " WHERE CONVERT(nvarchar, " 
                + Log.CreateDate + ", 111) = @CreateDate " 
                + "  AND " 
                + Log.ModuleID + " = @ModuleID " 
                + "  AND " 
                + Log.CreateStaffID + " = @CreateStaffID  ";

            // Keys carry the @ prefix so that they match the placeholders in strSql exactly.
            Hashtable htCondition = new Hashtable();
            htCondition.Add("@CreateDate", paramCreateDate);
            htCondition.Add("@ModuleID", paramModuleID);
            htCondition.Add("@CreateStaffID", paramCreateStaffID);

            DataSet myDataSet = new DataSet();

            myBaseDBCon.Fill(strSql, myDataSet, Log.TABLENAME, htCondition);

            return myDataSet;
        }

        /// <summary>
        /// 依据日期获取记录
        /// </summary>
        /// <param name="paramStartDate"></param>
        /// <param name="paramEndDate"></param>
        /// <param name="paramModuleID"></param>
        /// <param name="paramCreateStaffID"></param>
        /// <returns></returns>
        public DataSet GetList(BaseDBCon myBaseDBCon, 
            string paramStartDate, 
            string paramEndDate, 
            string paramModuleID, 
            string paramCreateStaffID)
        {
            // Both bounds are inclusive, and unlike the single-date overload, CreateDate is
            // compared without CONVERT.
            string strSql = " SELECT *  FROM " + Log.TABLENAME + " WHERE " + 
                Log.CreateDate + " >= @StartDate AND " + Log.CreateDate + " <= @EndDate ";

            // paramModuleID is matched as a substring of ModuleFullName, not against ModuleID. An
            // empty string skips this filter; a null would throw NullReferenceException on Length.
            if (paramModuleID.Length > 0)
                strSql += " AND " + Log.ModuleFullName + " like '%' + @ModuleFullName + '%' ";

            if (paramCreateStaffID.Length > 0)
                strSql += " AND " + Log.CreateStaffID + " = @CreateStaffID ";

            // All four parameters are added even when their clauses were skipped, so the SQL may
            // name fewer placeholders than the Hashtable holds.
            Hashtable htCondition = new Hashtable();
            htCondition.Add("@StartDate", paramStartDate);
            htCondition.Add("@EndDate", paramEndDate);
            htCondition.Add("@ModuleFullName", paramModuleID);
            htCondition.Add("@CreateStaffID", paramCreateStaffID);

            DataSet myDataSet = new DataSet();

            myBaseDBCon.Fill(strSql, myDataSet, Log.TABLENAME, htCondition);

            return myDataSet;
        }

        /// <summary>
        /// 依据日期删除记录
        /// </summary>
        /// <param name="paramStartDate"></param>
        /// <param name="paramEndDate"></param>
        /// <param name="paramModuleID"></param>
        /// <param name="paramCreateStaffID"></param>
        /// <returns></returns>
        public DataSet Delete(BaseDBCon myBaseDBCon, 
            string paramStartDate, 
            string paramEndDate, 
            string paramModuleID, 
            string paramCreateStaffID)
        {
            // Applies the same filters as the date-range GetList, so calling that overload with
            // identical arguments lists the rows this statement removes.
            string strSql = " DELETE " + Log.TABLENAME + " WHERE " 
                + Log.CreateDate + " >= @StartDate " +
                "AND " 
                + Log.CreateDate + " <= @EndDate ";

            if (paramModuleID.Length > 0)
                strSql += " AND " + Log.ModuleFullName + " LIKE '%' + @ModuleFullName + '%' ";

            if (paramCreateStaffID.Length > 0)
                strSql += " AND " + Log.CreateStaffID + " = @CreateStaffID ";

            Hashtable htCondition = new Hashtable();
            htCondition.Add("@StartDate", paramStartDate);
            htCondition.Add("@EndDate", paramEndDate);
            htCondition.Add("@ModuleFullName", paramModuleID);
            htCondition.Add("@CreateStaffID", paramCreateStaffID);

            DataSet myDataSet = new DataSet();

            // The DELETE runs through the same Fill call used for queries, and the method returns
            // the DataSet rather than a count of deleted rows.
            myBaseDBCon.Fill(strSql, myDataSet, Log.TABLENAME, htCondition);

            return myDataSet;
        }
    }
}

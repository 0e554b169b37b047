/*
 * Records exceptions in the database. Throw opens its own connection, goes through Add to
 * LogException, and discards any error, so a logging failure never reaches the caller.
 * LogException does nothing when BUBaseSystemInfo.LogException is false. Otherwise it can first
 * write the message to the Windows event log under the SoftName source, then take a new ID from
 * BUSequence and insert one exceptions-table row holding staff, module, message, source, stack
 * trace and creation time. It returns the new ID when the insert affects a row, and an empty
 * string otherwise.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.Common.BULayer.Data;
using MinoDex.Common.BULayer.Schema;
using System.Diagnostics;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// ExceptionManager 基类 
    /// </summary>
    [Serializable]
    public class ExceptionManager : ExceptionData
    {
        #region 异常捕获
        /// <summary>
        /// 异常捕获
        /// </summary>
        /// <param name="OperatorID">OperatorID</param>
        /// <param name="ModuleName">模块名称</param>
        /// <param name="paramEx">异常</param>
        public static void Throw(string OperatorID, string ModuleName, Exception paramEx)
        {
            // Created before the try so the finally block can close it whether Open, Add or the
            // insert fails.
            BaseDBCon baseDBCon = new BaseDBCon();
            try
            {
                baseDBCon.Open();
                Add(baseDBCon, OperatorID, ModuleName, paramEx);
            }
            catch (Exception) { }
            finally { baseDBCon.Close(); }
        }
        #endregion

        #region 异常日志记录

        #region 基类方法

        /// <summary>
        /// 异常日志记录
        /// </summary>
        /// <param name="myBaseDBCon">数据连接参数</param>
        /// <param name="paramStaffID">操作人员编号</param>
        /// <param name="paramModuleName">模块名称</param>
        /// <param name="paramException">异常信息</param>
        /// <returns>提示信息</returns>
        private static string Add(BaseDBCon myBaseDBCon, string paramStaffID, string paramModuleName, Exception paramException)
        {
            return LogException(myBaseDBCon, paramStaffID, paramModuleName, paramException);
        }

        #endregion

        #region 用户模块异常后台记录

        #region 基类方法
        /// <summary>
        /// 将异常写入事件日志（按设置）并记录到异常表
        /// </summary>
        /// <param name="myBaseDBConnection">数据连接参数</param>
        /// <param name="paramStaffID">操作人员编号</param>
        /// <param name="paramModuleName">模块名称</param>
        /// <param name="paramException">异常信息</param>
        /// <returns>新记录编号，未记录时为空</returns>
        public static string LogException(BaseDBCon myBaseDBConnection, string paramStaffID, string paramModuleName, Exception paramException)
        {
            string LogException_O = string.Empty;
            // With logging switched off, neither the event log nor the table is touched, and the
            // result stays empty.
            if (BUBaseSystemInfo.LogException == false)
            {
                return LogException_O;
            }

            if (BUBaseSystemInfo.EventLog == true)
            {
                // The source is created only when absent, because CreateEventSource throws for a
                // source that already exists. SoftName is used as both the source name and the log
                // name.
                if (!EventLog.SourceExists(BUBaseSystemInfo.SoftName))
                {
                    EventLog.CreateEventSource(BUBaseSystemInfo.SoftName, BUBaseSystemInfo.SoftName);
                }
                EventLog myEventLog = new EventLog();
                myEventLog.Source = BUBaseSystemInfo.SoftName;
                myEventLog.WriteEntry(paramException.Message, EventLogEntryType.Error);
            }

            //创建新序列
            string NewID = BUSequence.NewSequence(myBaseDBConnection, Schema.Exceptions.TABLENAME);

            // Fields are set between BeginInsert and EndInsert. CreateDate comes from GetDBNow and
            // not from a caller value.
            BUSQLBuilder busqlBuilder = new BUSQLBuilder();
            busqlBuilder.BeginInsert(Schema.Exceptions.TABLENAME);

            busqlBuilder.SetValue(Schema.Exceptions.ID, NewID);
            busqlBuilder.SetValue(Schema.Exceptions.StaffID, paramStaffID);
            busqlBuilder.SetValue(Schema.Exceptions.ModuleName, paramModuleName);
            busqlBuilder.SetValue(Schema.Exceptions.Message, paramException.Message);
            busqlBuilder.SetValue(Schema.Exceptions.Source, paramException.Source);
            busqlBuilder.SetValue(Schema.Exceptions.StackTrace, paramException.StackTrace);
            busqlBuilder.GetDBNow(Schema.Exceptions.CreateDate);
            // EndInsert's count chooses the result. For example, 1 row affected returns NewID, and
            // 0 returns an empty string.
            LogException_O = busqlBuilder.EndInsert(myBaseDBConnection) > 0 ? NewID : string.Empty;
            return LogException_O;
        }
        #endregion

        #endregion

        #endregion

        public DataSet Search(ExceptionQuery QueryData)
        {
            throw new Exception("请在此添加查询方法的实体");
        }

    }

    /// <summary>
    /// 查询参数类
    /// </summary> 
    [Serializable]
    public class ExceptionQuery
    {
        public ExceptionQuery()
        {

        }
    }
}

/*
 * Maps a DataBaseType to the namespace name of its ADO.NET provider and describes stored procedure
 * parameters. It also builds paged SQL text that selects one ROWNUM range from a caller's query,
 * optionally preceded by a row count.
 */
using System; 
using System.Data;
using System.Data.OleDb; 
using System.Data.SqlClient;

using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.SubstrateLayer.DALayer
{
	/// <summary>
	/// DataTypeStr 的摘要说明。
	/// </summary>
	public class DataTypeStr
	{

		public DataTypeStr()
		{
		}
		/// <summary>
		/// 根据数据类型获取数据提供程序命名空间
		/// </summary>
		/// <param name="myType"></param>
		/// <returns></returns>
		static public string get(DataBaseType myType)
		{
			// Access, Excel and any value outside the enum all map to System.Data.OleDb.
			string returnstr="System.Data.OleDb";
			switch (myType)	
			{
				case DataBaseType.Access:
					returnstr="System.Data.OleDb";
					break;
				case DataBaseType.SQLServer:
					returnstr="System.Data.SqlClient";
					break;
				case DataBaseType.Oracle:
					returnstr="System.Data.OracleClient";
					break;
				case DataBaseType.Excel:
					returnstr = "System.Data.OleDb";
					break;
				default :
					returnstr="System.Data.OleDb";
					break;
			}
			return returnstr;
		}
	}
}
namespace MinoDex.SubstrateLayer.DALayer
{
	public enum DataBaseType{
		Oracle,SQLServer,Access,Excel
	}
	/// <summary>
	/// ProcedureParam 的摘要说明。
	/// 存诸过程的参数类
	/// </summary>
	public class ProcedureParam
	{
		public string ParamName=string.Empty;
		public object ParamValue=String.Empty;
		public ParameterDirection ParamDirection= ParameterDirection.Input;
		public int Size=0;//参数的大小
		public ProcedureParam(string paramName,object paramValue,ParameterDirection paramDir,int paramSize)
		{
			this.ParamName= paramName;
			this.ParamValue=paramValue;
			this.ParamDirection=paramDir;
			this.Size=paramSize;
		}
        /// <summary>
        /// This overload leaves Size at 0.
        /// </summary>
        public ProcedureParam(string paramName,object paramValue,ParameterDirection paramDir)
		{
			this.ParamName= paramName;
			this.ParamValue=paramValue;
			this.ParamDirection=paramDir;
		}
	}
	/// <summary>
	/// PageQuery 的摘要说明。
	/// </summary>
	public class PageQuery
	{
		public enum OrderType{ASC,DESC};
		public string strOldQuery=string.Empty;
		public string strQuery=string.Empty;
		public string OrderFelid=string.Empty;
		public int PageSize=10;
		public int PageIndex=1;
		public bool DoCount=false;
		public string strTmp=string.Empty;
		public string strOrder=string.Empty;
		public PageQuery(){}

		public string DoQuery(string strOldQuery,string paramOrderFelid,int paramPageSize,int paramPageIndex,bool paramDoCount,OrderType paramOrderType)
		{
			int minnum=0;
			int maxnum=0;
			// Pages are numbered from 1 and the range is inclusive. PageSize 10 with PageIndex 3
			// gives rows 21 to 30, while PageIndex 0 gives -9 to 0.
			minnum=paramPageSize*(paramPageIndex-1)+1;
			maxnum=paramPageSize*paramPageIndex;

			// This is a case-sensitive substring test. The inner query must itself produce a
			// column named ROWNUM, numbered from 1, for the BETWEEN range to pick the right rows.
			if (strOldQuery.IndexOf("ROWNUM")<0) 
			{
				throw(new Exception("请在SQL语句里加入ROWNUM列!SQL:"+strOldQuery));
			}
			// The strOldQuery parameter hides the field of that name; strQuery is the only field
			// reset and filled here.
			this.strQuery=string.Empty;
			if (paramDoCount==true)
			{
				// The count and the page select are sent as one batch returning two result sets.
				// When paramDoCount is false, only the page select is built.
				this.strQuery="select count(1) as Total from ("+strOldQuery+") as temp  ";
			}
			this.strQuery+="  SELECT *   FROM ("+strOldQuery+" ) as myTable   "+
							  "  where ROWNUM between "+minnum+" and "+maxnum;
			return strQuery;
		}
	}
	
	
}

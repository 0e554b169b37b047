using System;
using System.Data;

using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Schema;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// BU_Comments
	/// </summary>
	[Serializable]
	public class CommentsManager: Data.CommentsData
	{
		/// <summary>
		/// 根据查询条件获得Comments(请根据需求调整该方法)
		/// </summary>
		/// <param name="QueryData">CommentsQuery</param>
		/// <returns></returns>
		public DataSet Search(CommentsQuery QueryData)
		{
			// Every call throws, so no caller ever receives a DataSet from this method.
			throw new Exception("请在此添加查询方法的实体");
		}
		
	}//end CommentsManager

	/// <summary>
	/// Summary description for CommentsQuery.
	/// </summary>
	[Serializable]
	public class CommentsQuery
	{
		public CommentsQuery()
		{
		}

	}//end CommentsQuery
}//end namespace MinoDex.Common.BULayer

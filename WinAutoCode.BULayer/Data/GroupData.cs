/*
 * Entity for rows of the [Group] table. It is a serializable CommandBuilder subclass whose
 * constructor hands itself to InitObject. ID is marked as primary key through the Column
 * attribute, and the integer ParentID sits beside Category, FullName and Remark strings that start
 * empty rather than null.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;
namespace WinAutoCode.BULayer.Data
{
	//Group 实体类。 
	//---------------------
	[System.Serializable]
	[Table("[Group]")]
	public class GroupData : CommandBuilder<GroupData>
	{
		public GroupData()
		{ base.InitObject(this); }

		#region 属性定义
		private int _ID;
		[Column(SpecValue = ColumnType.PrimaryKey)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}
		private string _Category = string.Empty;
		public string Category
		{
			get { return _Category; }
			set { _Category = value; }
		}
		private int _ParentID;
		public int ParentID
		{
			get { return _ParentID; }
			set { _ParentID = value; }
		}
		private string _FullName = string.Empty;
		public string FullName
		{
			get { return _FullName; }
			set { _FullName = value; }
		}
		private string _Remark = string.Empty;
		public string Remark
		{
			get { return _Remark; }
			set { _Remark = value; }
		}
		#endregion


	}
}

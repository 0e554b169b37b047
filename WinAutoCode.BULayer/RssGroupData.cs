/*
 * Entity for rows of the RssGroup table, built like the Group entity. The constructor passes the
 * new object to InitObject on its CommandBuilder base, and ID carries the primary-key Column
 * attribute. The FullName, URL and Type strings start as empty strings, beside the integer
 * ParentID.
 */
using MinoDex.SubstrateLayer.BULayer;
namespace WinAutoCode.BULayer
{
	//RssGroup 实体类。 
	//---------------------
	[System.Serializable]
	[Table("RssGroup")]
	public class RssGroupData : CommandBuilder<RssGroupData>
	{
		public RssGroupData()
		{ base.InitObject(this); }

		#region 属性定义
		private int _ID;
		[Column(SpecValue = ColumnType.PrimaryKey)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}
		private string _FullName = string.Empty;
		public string FullName
		{
			get { return _FullName; }
			set { _FullName = value; }
		}
		private string _URL = string.Empty;
		public string URL
		{
			get { return _URL; }
			set { _URL = value; }
		}
		private string _Type = string.Empty;
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private int _ParentID;
		public int ParentID
		{
			get { return _ParentID; }
			set { _ParentID = value; }
		}
		#endregion


	}
}

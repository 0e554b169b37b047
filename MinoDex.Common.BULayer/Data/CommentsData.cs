using System;
using MinoDex.SubstrateLayer.BULayer;
namespace MinoDex.Common.BULayer.Data
{
	/// <summary>评论表Data
	/// </summary>
	[Serializable, Table("T_Comments")]
	public class CommentsData : CommandBuilder<CommentsData>
	{
		/// <summary>
		/// This is the only constructor, so every CommentsData instance passes itself to InitObject
		/// before any caller sets a property.
		/// </summary>
		public CommentsData()
		{
			InitObject(this); 
		}
		#region 构造CommentsData的属性
		/// <summary>ID
		///</summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
		public string ID
		{
			// The key is kept as a string. An unset ID reads as
			// an empty string, not null.
			get{ return _ID; }
			set{ _ID = value; }
		}
		/// <summary>Code
		///</summary>
		public double Code
		{
			get{ return _Code; }
			set{ _Code = value; }
		}
		/// <summary>Title
		///</summary>
		public string Title
		{
			get{ return _Title; }
			set{ _Title = value; }
		}
		/// <summary>RelationID
		///</summary>
		public string RelationID
		{
			get{ return _RelationID; }
			set{ _RelationID = value; }
		}
		/// <summary>Category
		///</summary>
		public string Category
		{
			get{ return _Category; }
			set{ _Category = value; }
		}
		/// <summary>Content
		///</summary>
		public string Content
		{
			get{ return _Content; }
			set{ _Content = value; }
		}
		/// <summary>author
		///</summary>
		public string author
		{
			get{ return _author; }
			set{ _author = value; }
		}
		/// <summary>Email
		///</summary>
		public string Email
		{
			get{ return _Email; }
			set{ _Email = value; }
		}
		/// <summary>HomePage
		///</summary>
		public string HomePage
		{
			get{ return _HomePage; }
			set{ _HomePage = value; }
		}
		/// <summary>IPaddress
		///</summary>
		public string IPaddress
		{
			get{ return _IPaddress; }
			set{ _IPaddress = value; }
		}
		/// <summary>Enabled
		///</summary>
        [Column(SpecValue = ColumnType.Enabled)]
		public int Enabled
		{
			// This is tagged as the Enabled column and held as an int. An unset value reads as 0.
			get{ return _Enabled; }
			set{ _Enabled = value; }
		}
		/// <summary>SortCode
		///</summary>
		public string SortCode
		{
			get{ return _SortCode; }
			set{ _SortCode = value; }
		}
		/// <summary>Description
		///</summary>
		public string Description
		{
			get{ return _Description; }
			set{ _Description = value; }
		}
		/// <summary>创建用户
		///</summary>
		[Column(SpecValue = ColumnType.CreateStaff)]
		public string CreateStaffID
		{
			get{ return _CreateStaffID; }
			set{ _CreateStaffID = value; }
		}
		/// <summary>创建日期
		///</summary>
		[Column(SpecValue = ColumnType.CreateDate)]
		public string CreateDate
		{
			// The creation date is stored as text, not as a DateTime. Its Column tag marks it as
			// the creation date, and it reads as an empty string until assigned.
			get{ return _CreateDate; }
			set{ _CreateDate = value; }
		}
		/// <summary>修改用户
		///</summary>
		[Column(SpecValue = ColumnType.ModifyStaff)]
		public string ModifyStaffID
		{
			get{ return _ModifyStaffID; }
			set{ _ModifyStaffID = value; }
		}
		/// <summary>修改日期
		///</summary>
		[Column(SpecValue = ColumnType.ModifyDate)]
		public string ModifyDate
		{
			get{ return _ModifyDate; }
			set{ _ModifyDate = value; }
		}
		#endregion
		#region 构造CommentsData的字段
        /// <summary>
        /// Every string field starts as string.Empty, so an unassigned property reads as empty
        /// text. The setters have no check and store null if given it.
        /// </summary>
        private string _ID=string.Empty;
		private double _Code=0;
		private string _Title=string.Empty;
		private string _RelationID=string.Empty;
		private string _Category=string.Empty;
		private string _Content=string.Empty;
		private string _author=string.Empty;
		private string _Email=string.Empty;
		private string _HomePage=string.Empty;
		private string _IPaddress=string.Empty;
		private int _Enabled=0;
		private string _SortCode=string.Empty;
		private string _Description=string.Empty;
		private string _CreateStaffID=string.Empty;
		private string _CreateDate=string.Empty;
		private string _ModifyStaffID=string.Empty;
		private string _ModifyDate=string.Empty;
		#endregion
	}
}

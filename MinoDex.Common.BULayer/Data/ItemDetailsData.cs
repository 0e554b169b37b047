/*
 * Maps one row of the T_ItemDetails table onto a serializable object whose private fields are
 * exposed through plain get/set properties. The class passes itself as the type argument of
 * CommandBuilder and uses attributes to tag the table name and the primary-key, enabled-flag and
 * creator/modifier audit columns. Nothing in its accessors checks, converts or defaults values. A
 * new instance starts with empty strings and zero flags, and any state the base type needs is set
 * up when InitObject runs in the constructor.
 */
using System;

using MinoDex.SubstrateLayer.DALayer;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
	/// <summary>
	/// D_ItemDetails
	/// </summary>
	[Serializable]
	[TableAttribute("T_ItemDetails")]
	public class ItemDetailsData: CommandBuilder<ItemDetailsData>
	{
      	/// <summary>
      	/// Backing fields start as string.Empty or 0, never null, so a fresh instance can be read
      	/// or used to build SQL without null checks.
      	/// </summary>
      	private string _ID = string.Empty;
      	private string _ParentID = string.Empty;
      	private string _CategoryID = string.Empty;
      	private string _Code = string.Empty;
      	private string _FullName = string.Empty;
      	/// <summary>
      	/// The sort key is held as text, so whoever orders by it compares strings: "10" sorts
      	/// before "9" unless the consumer converts it to a number.
      	/// </summary>
      	private string _SortCode = string.Empty;
      	/// <summary>
      	/// These int fields act as 0/1 flags; ItemDetailsManager maps 0 and 1 of Enabled and
      	/// CanDelete to display labels and tests CANDELETE=1, so other values get no label there.
      	/// </summary>
      	private int _IsCategory = 0;
      	private int _IsInput = 0;
      	private int _IsStatistic = 0;
      	private int _Enabled = 0;
      	private int _CanEdit = 0;
      	private int _CanDelete = 0;
      	private string _Description = string.Empty;
      	private string _CreateStaffID = string.Empty;
      	/// <summary>
      	/// Creation and modification times are kept as strings, not DateTime, so their format is
      	/// whatever the database or caller supplies.
      	/// </summary>
      	private string _CreateDate = string.Empty;
      	private string _ModifyStaffID = string.Empty;
      	private string _ModifyDate = string.Empty;
 
		/// <summary>
		/// 构造函数
		/// </summary>
		public ItemDetailsData() : base()
		{
			// Runs after the base constructor, passing the fully constructed instance so the base
			// type can inspect its attributed members.
			InitObject( this );
		}
       	                     
		/// <summary>
		/// 主键
		/// </summary>
		[ColumnAttribute(SpecValue=ColumnType.PrimaryKey)]
		public string ID
		{
			get
			{
				return _ID;
			}
			set
			{
				this._ID = value;
			}
		}                    
		public string ParentID
		{
			get
			{
				return _ParentID;
			}
			set
			{
				this._ParentID = value;
			}
		}                    
		public string CategoryID
		{
			get
			{
				return _CategoryID;
			}
			set
			{
				this._CategoryID = value;
			}
		}                    
		/// <summary>
		/// 编码
		/// </summary>
		public string Code
		{
			get
			{
				return _Code;
			}
			set
			{
				this._Code = value;
			}
		}                    
		/// <summary>
		/// 名称
		/// </summary>
		public string FullName
		{
			get
			{
				return _FullName;
			}
			set
			{
				this._FullName = value;
			}
		}                    
		/// <summary>
		/// 排序号：数字越大越靠前
		/// </summary>
		public string SortCode
		{
			get
			{
				return _SortCode;
			}
			set
			{
				this._SortCode = value;
			}
		}                    
		/// <summary>
		/// IsCategory
		/// </summary>
		public int IsCategory
		{
			get
			{
				return _IsCategory;
			}
			set
			{
				this._IsCategory = value;
			}
		}                    
		/// <summary>
		/// 是否允许输入
		/// </summary>
		public int IsInput
		{
			get
			{
				return _IsInput;
			}
			set
			{
				this._IsInput = value;
			}
		}                    
		/// <summary>
		/// 是否统计
		/// </summary>
		public int IsStatistic
		{
			get
			{
				return _IsStatistic;
			}
			set
			{
				this._IsStatistic = value;
			}
		}                    
		/// <summary>
		/// 是否有效
		/// </summary>
		[ColumnAttribute(SpecValue=ColumnType.Enabled)]
		public int Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				this._Enabled = value;
			}
		}                    
		/// <summary>
		/// 可编辑:1:是,0否
		/// </summary>
		public int CanEdit
		{
			get
			{
				return _CanEdit;
			}
			set
			{
				this._CanEdit = value;
			}
		}                    
		/// <summary>
		/// 可删除:1:是,0否
		/// </summary>
		public int CanDelete
		{
			get
			{
				return _CanDelete;
			}
			set
			{
				this._CanDelete = value;
			}
		}                    
		/// <summary>
		/// 备注
		/// </summary>
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				this._Description = value;
			}
		}                    
		/// <summary>
		/// 创建者
		/// </summary>
		[ColumnAttribute(SpecValue=ColumnType.CreateStaff)]
		public string CreateStaffID
		{
			get
			{
				return _CreateStaffID;
			}
			set
			{
				this._CreateStaffID = value;
			}
		}                    
		/// <summary>
		/// 创建时间
		/// </summary>
		[ColumnAttribute(SpecValue=ColumnType.CreateDate)]
		public string CreateDate
		{
			get
			{
				return _CreateDate;
			}
			set
			{
				this._CreateDate = value;
			}
		}                    
		/// <summary>
		/// 最后修改者
		/// </summary>
		[ColumnAttribute(SpecValue=ColumnType.ModifyStaff)]
		public string ModifyStaffID
		{
			get
			{
				return _ModifyStaffID;
			}
			set
			{
				this._ModifyStaffID = value;
			}
		}                    
		/// <summary>
		/// 最后修改时间
		/// </summary>
		[ColumnAttribute(SpecValue=ColumnType.ModifyDate)]
		public string ModifyDate
		{
			get
			{
				return _ModifyDate;
			}
			set
			{
				this._ModifyDate = value;
			}
		}                    
	}
}

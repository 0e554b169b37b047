/*
 * Represents one row of T_RoleRight. Each row pairs a role ID with a module ID and carries an
 * enabled flag plus creator and modifier audit columns, and the class inherits its database
 * commands from CommandBuilder<RoleRightData>. The Table and Column attributes name the table and
 * flag the primary key, enabled and audit columns. RoleRightManager derives from this class, and
 * in Save it fills a fresh instance and calls Add on it.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.Common.BULayer.Data
{
	///<summary>
	///数据实体
	///</summary>
	[Serializable]
	[Table("T_RoleRight")]
	public class RoleRightData:CommandBuilder<RoleRightData> 
	{
		#region 变量定义

		private string _ID  = string.Empty; 
		private string _ROLEID  = string.Empty; 
		private string _MODULEID  = string.Empty; 
		/// <summary>
		/// Starts at 0; Save sets it to 1 for every row it inserts.
		/// </summary>
		private int _Enabled  = 0; 
		private string _CreateStaffID  = string.Empty; 
		/// <summary>
		/// Dates are held as strings, not DateTime, and like the other text fields they start empty
		/// rather than null.
		/// </summary>
		private string _CreateDate  = string.Empty; 
		private string _ModifyStaffID  = string.Empty; 
		private string _ModifyDate  = string.Empty; 
		#endregion


		#region 属性定义
		///<summary>
		///ID 
		///</summary>
		[Column(SpecValue=ColumnType.PrimaryKey)] 
		public string ID 
		{  
			get {return _ID;}   

			set {_ID=value;}
  
		}
		///<summary>
		///角色 
		///</summary>
		public string ROLEID 
		{  
			get {return _ROLEID;}   

			set {_ROLEID=value;}
  
		}
		///<summary>
		///功能模块 
		///</summary>
		public string MODULEID 
		{  
			get {return _MODULEID;}   

			set {_MODULEID=value;}
  
		}
		///<summary>
		///有效标识 
		///</summary>
		[Column(SpecValue=ColumnType.Enabled)] 
		public int Enabled 
		{  
			get {return _Enabled;}   

			set {_Enabled=value;}
  
		}
		///<summary>
		///创建人 
		///</summary>
		[Column(SpecValue=ColumnType.CreateStaff)] 
		public string CreateStaffID 
		{  
			get {return _CreateStaffID;}   

			set {_CreateStaffID=value;}
  
		}
		///<summary>
		///创建时间 
		///</summary>
		[Column(SpecValue=ColumnType.CreateDate)] 
		public string CreateDate 
		{  
			get {return _CreateDate;}   

			set {_CreateDate=value;}
  
		}
		///<summary>
		///修改人 
		///</summary>
		[Column(SpecValue=ColumnType.ModifyStaff)] 
		public string ModifyStaffID 
		{  
			get {return _ModifyStaffID;}   

			set {_ModifyStaffID=value;}
  
		}
		///<summary>
		///修改时间 
		///</summary>
		[Column(SpecValue=ColumnType.ModifyDate)] 
		public string ModifyDate 
		{  
			get {return _ModifyDate;}   

			set {_ModifyDate=value;}
  
		}
		
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public RoleRightData()
		{
		   // Runs on every construction, including each RoleRightManager, since that class derives
		   // from this one.
		   InitObject(this);
		}
	
		#endregion



	}
}

/*
 * Entity class for table T_Module, with one public property per column of a module or menu row. It
 * derives from CommandBuilder over its own type and passes each new instance to InitObject. Column
 * attributes tag the primary key, the Enabled column and the four create/modify staff and date
 * columns. The remaining properties have no attribute. Both dates are held as strings and the
 * switches as ints.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
	/// <summary>
	/// 模块信息实体类, 对应表 T_Module (字段见 Schema/ModuleSchema.cs)
	/// </summary>
	[Table("T_Module")]
	[Serializable]
	public class ModuleData : CommandBuilder<ModuleData>
	{
		public ModuleData()
		{
			// Runs in the constructor, so every ModuleData made with new has gone through
			// InitObject before any property is assigned.
			this.InitObject(this);
		}

		/// <summary>唯一流水号</summary>
		[Column(SpecValue = ColumnType.PrimaryKey)]
		public string ID { get; set; }
		/// <summary>父ID</summary>
		public string ParentID { get; set; }
		/// <summary>菜单组件名称</summary>
		public string FullName { get; set; }
		/// <summary>菜单组件编码</summary>
		public string Code { get; set; }
		/// <summary>导航地址</summary>
		public string NavigateUrl { get; set; }
		/// <summary>扩展属性</summary>
		public string Target { get; set; }
		/// <summary>有程序页面</summary>
		public string WinForm { get; set; }
		/// <summary>窗体高度</summary>
		public int ModuleHeight { get; set; }
		/// <summary>窗体宽度</summary>
		public int ModuleWidth { get; set; }
		/// <summary>组件类型</summary>
		public int IsGroup { get; set; }
		/// <summary>级别</summary>
		public string SortCode { get; set; }
		/// <summary>是否可用</summary>
		[Column(SpecValue = ColumnType.Enabled)]
		public int Enabled { get; set; }
		/// <summary>是否公共功能</summary>
		public int IsPublic { get; set; }
		/// <summary>是否列入导航菜单</summary>
		public int IsMenu { get; set; }
		/// <summary>是否展开</summary>
		public int Expand { get; set; }
		/// <summary>描述</summary>
		public string Description { get; set; }
		/// <summary>创建员工</summary>
		[Column(SpecValue = ColumnType.CreateStaff)]
		public string CreateStaffID { get; set; }
		/// <summary>创建日期</summary>
		[Column(SpecValue = ColumnType.CreateDate)]
		public string CreateDate { get; set; }
		/// <summary>修改员工</summary>
		[Column(SpecValue = ColumnType.ModifyStaff)]
		public string ModifyStaffID { get; set; }
		/// <summary>修改日期</summary>
		[Column(SpecValue = ColumnType.ModifyDate)]
		public string ModifyDate { get; set; }
	}
}

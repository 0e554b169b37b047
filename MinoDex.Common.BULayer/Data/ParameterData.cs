/*
 * Describes one row of the T_Parameter table as a serializable object whose twelve properties each
 * wrap a private field with a default value. The Table attribute ties the class to that table.
 * Column attributes flag the key, enabled, creator, creation date, modifier and modification date
 * properties, and the other properties carry no attribute. The constructor hands the new instance
 * to the base class's InitObject before callers can set any property.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.Common.BULayer.Data
{
	/// <summary>
	/// DataObject:  Parameter 
	/// </summary>
	[Serializable,Table("T_Parameter")]
	public class ParameterData : CommandBuilder<ParameterData>
	{
	    #region 自动生成属性	

		/// <summary>
		/// Key value; it starts as an empty string rather than null, as every string field here
		/// does.
		/// </summary>
		private string _ID = string.Empty;
		[Column(SpecValue = ColumnType.PrimaryKey)]
		public string ID
		{
			get{ return _ID;}
            set{ _ID=value;}
		}

		private string _CategoryID = string.Empty;
		public string CategoryID
		{
            get { return _CategoryID; }
            set { _CategoryID = value; }
		}

		private string _FlagID = string.Empty;
		public string FlagID
		{
			get{ return _FlagID;}
            set{ _FlagID=value;}
		}

		private string _FlagCode = string.Empty;
		public string FlagCode
		{
            get { return _FlagCode; }
            set { _FlagCode = value; }
		}

		private string _FlagContent = string.Empty;
		public string FlagContent
		{
            get { return _FlagContent; }
            set { _FlagContent = value; }
		}

		/// <summary>
		/// Held as an int rather than a bool, and a new object starts at 0.
		/// </summary>
		private int _Enabled = 0;
		[Column(SpecValue = ColumnType.Enabled)]
		public int Enabled
		{
			get{ return _Enabled;}
            set{ _Enabled=value;}
		}

		private string _SortCode = string.Empty;
		public string SortCode
		{
            get { return _SortCode; }
            set { _SortCode = value; }
		}

		private string _Description = string.Empty;
		public string Description
		{
            get { return _Description; }
            set { _Description = value; }
		}

		private string _CreateStaffID = string.Empty;
		[Column(SpecValue = ColumnType.CreateStaff)]
		public string CreateStaffID
		{
            get { return _CreateStaffID; }
            set { _CreateStaffID = value; }
		}

		/// <summary>
		/// Dates are kept as strings, so their format is whatever the caller or the database
		/// supplies.
		/// </summary>
		private string _CreateDate = string.Empty;
		[Column(SpecValue = ColumnType.CreateDate)]
		public string CreateDate
		{
            get { return _CreateDate; }
            set { _CreateDate = value; }
		}

		private string _ModifyStaffID = string.Empty;
		[Column(SpecValue = ColumnType.ModifyStaff)]
		public string ModifyStaffID
		{
            get { return _ModifyStaffID; }
            set { _ModifyStaffID = value; }
		}

		private string _ModifyDate = string.Empty;
		[Column(SpecValue = ColumnType.ModifyDate)]
		public string ModifyDate
		{
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
		}
		#endregion
		
		#region 构造函数
        /// <summary>
        /// 初始化自动生成表格的参数
        /// </summary>
		public ParameterData()
		{
            // Runs on every construction, after the field initializers above have already set
            // their defaults.
            InitObject(this);
		}
        #endregion
	}
}

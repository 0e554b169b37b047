/*
 * Maps one row of the Solution table, holding per-solution settings: database connection values,
 * the namespace, output directories, and suffixes for generated class and file names. As in
 * CodeData, the Table attribute names the table, ID is marked as the primary key, and the
 * constructor passes the instance to InitObject. Every field starts as string.Empty, so an unset
 * property reads as an empty string, not null.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;


namespace WinAutoCode.BULayer.Data
{
using MinoDex.SubstrateLayer.BULayer;

	[Table("Solution")]
	[Serializable()]
	public class SolutionData : CommandBuilder<SolutionData>
	{
		public SolutionData()
		{ 
			base.InitObject(this);
		}

		/// <summary>
		/// A string key here, where CodeData uses an int.
		/// </summary>
		string _ID = string.Empty;
		/// <summary>
		/// 解决方案ID
		/// </summary>
		[Column(SpecValue = ColumnType.PrimaryKey)]
		public string ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		string _FullName = string.Empty;
		/// <summary>
		/// Sln全名
		/// </summary>
		public string FullName
		{
			get { return _FullName; }
			set { _FullName = value; }
		}

		string _Remark = string.Empty;
		/// <summary>
		/// 解决方案描述
		/// </summary>
		public string Remark
		{
			get { return _Remark; }
			set { _Remark = value; }
		}

		/// <summary>
		/// The database fields are plain values with no Column mark; nothing in this class checks
		/// or combines them.
		/// </summary>
		string _DBType = string.Empty;
		public string DBType
		{
			get { return _DBType; }
			set { _DBType = value; }
		}

		string _DBServer = string.Empty;
		public string DBServer
		{
			get { return _DBServer; }
			set { _DBServer = value; }
		}

		string _DataBase = string.Empty;
		public string DataBase
		{
			get { return _DataBase; }
			set { _DataBase = value; }
		}

		string _DBUser = string.Empty;
		public string DBUser
		{
			get { return _DBUser; }
			set { _DBUser = value; }
		}

		string _DBPwd = string.Empty;
		public string DBPwd
		{
			get { return _DBPwd; }
			set { _DBPwd = value; }
		}

		/// <summary>
		/// CreateDataClass reads a NameSpace of the same name from its SolutionManager, appends
		/// ".BULayer", and adds ".Data" in the generated header.
		/// </summary>
		string _NameSpace = string.Empty;
		public string NameSpace
		{
			get { return _NameSpace; }
			set { _NameSpace = value; }
		}

		/// <summary>
		/// CreateDataClass places a SaveDir of the same name first in the output file path.
		/// </summary>
		string _SaveDir = string.Empty;
		/// <summary>
		/// 默认保存目录
		/// </summary>
		public string SaveDir
		{
			get { return _SaveDir; }
			set { _SaveDir = value; }
		}

		string _CreateBUDir = string.Empty;
		/// <summary>
		/// 创建Data存放目录
		/// </summary>
		public string CreateBUDir
		{
			get { return _CreateBUDir; }
			set { _CreateBUDir = value; }
		}

		string _CreateUIDir = string.Empty;
		/// <summary>
		/// 创建界面存放目录
		/// </summary>
		public string CreateUIDir
		{
			get { return _CreateUIDir; }
			set { _CreateUIDir = value; }
		}

		/// <summary>
		/// Added after the class name in the output file name only; the class the generator
		/// declares always ends in "Data".
		/// </summary>
		string _DataClassName = string.Empty;
		/// <summary>
		/// 数据类名称后缀
		/// </summary>
		public string DataClassName
		{
			get { return _DataClassName; }
			set { _DataClassName = value; }
		}

		/// <summary>
		/// Among the suffixes, CreateDataClass reads only DataClassName, so this one and those
		/// below are stored here without use in the generator.
		/// </summary>
		string _SchemaClassName = string.Empty;
		/// <summary>
		/// Schema类名称后缀
		/// </summary>
		public string SchemaClassName
		{
			get { return _SchemaClassName; }
			set { _SchemaClassName = value; }
		}

		string _ManagerClassName = string.Empty;
		/// <summary>
		/// 管理类名称后缀
		/// </summary>
		public string ManagerClassName
		{
			get { return _ManagerClassName; }
			set { _ManagerClassName = value; }
		}

		string _SearchClassName = string.Empty;
		/// <summary>
		/// 查询类名称后缀
		/// </summary>
		public string SearchClassName
		{
			get { return _SearchClassName; }
			set { _SearchClassName = value; }
		}

		string _EditClassName = string.Empty;
		/// <summary>
		/// 修改类名称后缀
		/// </summary>
		public string EditClassName
		{
			get { return _EditClassName; }
			set { _EditClassName = value; }
		}

		string _ClassDelFiled = string.Empty;
		/// <summary>
		/// 类前去字段（要去掉的某些表前缀）
		/// </summary>
		public string ClassDelFiled
		{
			get { return _ClassDelFiled; }
			set { _ClassDelFiled = value; }
		}
		
		
	}
}

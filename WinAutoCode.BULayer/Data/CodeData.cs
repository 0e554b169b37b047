/*
 * Maps one row of the Code table: the Table attribute names it, ID carries the primary-key Column
 * mark, and the constructor hands the instance to CommandBuilder's InitObject. CodeManager derives
 * from it and reads the Title, Category and GroupID columns when building tree nodes.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;


namespace WinAutoCode.BULayer.Data
{
using MinoDex.SubstrateLayer.BULayer;

	[Table("Code")]
	[Serializable()]
	public class CodeData : CommandBuilder<CodeData>
	{
		public CodeData()
		{ 
			base.InitObject(this);
		}

		/// <summary>
		/// Unlike the string fields, the int fields have no initializer and start at 0.
		/// </summary>
		int _ID;
		/// <summary>
		/// 代码ID
		/// </summary>
		[Column(SpecValue = ColumnType.PrimaryKey)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		string _Title = string.Empty;
		/// <summary>
		/// 标题
		/// </summary>
		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}

		int _GroupID;
		/// <summary>
		/// 组编号
		/// </summary>
		public int GroupID
		{
			get { return _GroupID; }
			set { _GroupID = value; }
		}

		string _Category = string.Empty;
		/// <summary>
		/// 分类
		/// </summary>
		public string Category
		{
			get { return _Category; }
			set { _Category = value; }
		}

		string _Content = string.Empty;
		/// <summary>
		/// 代码内容
		/// </summary>
		public string Content
		{
			get { return _Content; }
			set { _Content = value; }
		}
		
		
	}
}

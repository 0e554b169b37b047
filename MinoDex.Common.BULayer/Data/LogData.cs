/*
 * Describes one row of table T_Log as a serializable object, with one string property per column,
 * and each property starts as an empty string rather than null. It derives from
 * CommandBuilder<LogData> and hands itself to InitObject on construction. The Column attributes
 * tag ID with ColumnType.PrimaryKey and four properties with the CreateStaff, CreateDate,
 * ModifyStaff and ModifyDate values. LogManager.Add creates one of these, fills it and calls its
 * inherited Add.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
[Table("T_Log")]
[Serializable]
public class LogData : CommandBuilder<LogData>
{
	public LogData()
	{
        // The base class receives this very instance, so a newly constructed LogData is ready for
        // the inherited Add that LogManager calls right after filling it.
        this.InitObject(this);
	}

	private string _ID = string.Empty;
	[Column(SpecValue=ColumnType.PrimaryKey)]
	public string ID
	{
		get {return _ID;}
		set {_ID = value;}
	}

	private string _StaffFullName = string.Empty;
	public string StaffFullName
	{
		get {return _StaffFullName;}
		set {_StaffFullName = value;}
	}

	private string _ModuleID = string.Empty;
	public string ModuleID
	{
		get {return _ModuleID;}
		set {_ModuleID = value;}
	}

	private string _ModuleFullName = string.Empty;
	public string ModuleFullName
	{
		get {return _ModuleFullName;}
		set {_ModuleFullName = value;}
	}

	private string _FlagID = string.Empty;
	public string FlagID
	{
		get { return _FlagID; }
		set { _FlagID = value; }
	}

	private string _OperationID = string.Empty;
	public string OperationID
	{
		get {return _OperationID;}
		set {_OperationID = value;}
	}

	private string _IPAddress = string.Empty;
	public string IPAddress
	{
		get {return _IPAddress;}
		set {_IPAddress = value;}
	}

	private string _SortCode = string.Empty;
	public string SortCode
	{
		get {return _SortCode;}
		set {_SortCode = value;}
	}

	private string _Description = string.Empty;
	public string Description
	{
		get {return _Description;}
		set {_Description = value;}
	}

	/// <summary>
	/// There is no separate StaffID property: LogManager.Add stores its staff ID argument here.
	/// </summary>
	private string _CreateStaffID = string.Empty;
	[Column(SpecValue=ColumnType.CreateStaff)]
	public string CreateStaffID
	{
		get {return _CreateStaffID;}
		set {_CreateStaffID = value;}
	}

	/// <summary>
	/// Held as a string like every other column; LogManager.GetList compares the stored column
	/// through CONVERT style 111 or against date bounds.
	/// </summary>
	private string _CreateDate = string.Empty;
	[Column(SpecValue=ColumnType.CreateDate)]
	public string CreateDate
	{
		get {return _CreateDate;}
		set {_CreateDate = value;}
	}

	private string _ModifyStaffID = string.Empty;
	[Column(SpecValue=ColumnType.ModifyStaff)]
	public string ModifyStaffID
	{
		get {return _ModifyStaffID;}
		set {_ModifyStaffID = value;}
	}

	private string _ModifyDate = string.Empty;
	[Column(SpecValue=ColumnType.ModifyDate)]
	public string ModifyDate
	{
		get {return _ModifyDate;}
		set {_ModifyDate = value;}
	}
}
}

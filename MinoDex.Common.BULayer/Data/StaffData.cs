/*
 * Holds one staff record as plain properties over private backing fields, tagged with the table
 * name T_Staff for the CommandBuilder base, which is declared with this same class as its type
 * argument. Each string field starts as string.Empty and each int field as 0, so a new object's
 * getters return those defaults until a caller assigns something else. The constructor passes the
 * new instance to InitObject from the base class. Five properties carry ColumnAttribute roles: ID
 * as the primary key, Enabled, and the create and modify staff and date columns. No setter checks
 * or converts its value.
 */
using System;	
using System.ComponentModel;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
	///<summary>
	/// StaffData 是 Staff 表的 业务层 对象模型
	///</summary>
	[Serializable]
	[TableAttribute("T_Staff")]
	public class StaffData : CommandBuilder<StaffData>
	{
		#region 字段结构
		/// <summary>
		/// Backing fields for the properties below, one per property. Strings start as string.Empty
		/// rather than null, so reading a property on a fresh object yields an empty string.
		/// </summary>
		private string _ID = string.Empty;
		private string _CompanyID = string.Empty;
		private string _DepartID = string.Empty;
		private string _UserName =string.Empty;
		private string _FullName = string.Empty;
		private string _Code = string.Empty;
		private string _Sex = string.Empty;
		/// <summary>
		/// Birthday and the other date-like fields are plain strings, so this class enforces no
		/// date format and does no parsing or range checks.
		/// </summary>
		private string _Birthday = string.Empty;
		private string _IDCard = string.Empty;
		private string _Nation = string.Empty;
		private string _Polity = string.Empty;
		private string _PolityDate = string.Empty;
		private string _Education = string.Empty;
		private string _School = string.Empty;
		private string _Degree = string.Empty;
		private string _Title = string.Empty;
		private string _TitleDate = string.Empty;
		private string _TitleLevel = string.Empty;
		private string _WorkingDate = string.Empty;
		private string _TeachingDate = string.Empty;
		private string _OldCompany = string.Empty;
		private string _JoinIn = string.Empty;
		private string _Property =string.Empty;
		private string _Category = string.Empty;
		private string _Duty = string.Empty;
		private string _Post =string.Empty;
		private string _Subject = string.Empty;
		private string _OfficeZipCode =string.Empty;
		private string _OfficeAddress = string.Empty;
		private string _OfficeFax = string.Empty;
		private string _OfficePhone = string.Empty;
		private string _HomeZipCode = string.Empty;
		private string _HomeAddress = string.Empty;
		private string _HomeFax = string.Empty;
		private string _Phone = string.Empty;
		private string _Email = string.Empty;
		private string _Mobile = string.Empty;
		private string _OICQ = string.Empty;
		private string _Bargain = string.Empty;
		/// <summary>
		/// The int fields default to 0, and their setters accept any int, so nothing here limits
		/// them to 0 and 1.
		/// </summary>
		private int _IsDimission = 0;
		private string _DimissionDate = string.Empty;
		private string _DimissionCause = string.Empty;
		private string _DimissionCompany =string.Empty;
		private string _NativePlace =string.Empty;
		private string _Residence =string.Empty;
		private string _BankID = string.Empty;
		private int _IsStaff = 0;
		private int _Enabled = 0;
		private int _CanVisit = 0;
		private int _IsVirtual = 0;
		private string _OperatorType =string.Empty;
		/// <summary>
		/// Stored exactly as the setter receives it, with no transformation in this class.
		/// </summary>
		private string _UserPassword = string.Empty;
		private string _FirstVisit = string.Empty;
		private string _PreviousVisit = string.Empty;
		private string _LastVisit =string.Empty;
		/// <summary>
		/// Starts at 0 and changes only when a caller assigns it, because nothing in this class
		/// increments it.
		/// </summary>
		private int _LoginCount =0;
		private string _Lang =string.Empty;
		private string _Theme =string.Empty;
		private int _Visible =0;
		private int _IsOperator =0;
		private string _SortCode = string.Empty;
		private string _Description = string.Empty;
		private string _CreateStaffID =string.Empty;
		private string _CreateDate =string.Empty;
		private string _ModifyStaffID =string.Empty;
		private string _ModifyDate =string.Empty;
		#endregion


		#region 构造函数
		/// <summary>
		/// Field initializers run before the constructor body, so InitObject receives an instance
		/// whose fields already hold their empty-string and zero defaults.
		/// </summary>
		public StaffData()
		{
			InitObject(this);
		}
		#endregion

		#region 字段属性

		/// <summary>
		/// Marked as the primary key column through ColumnAttribute. Because the field starts as
		/// string.Empty, a new object has an empty key until one is assigned.
		/// </summary>
		[ColumnAttribute(SpecValue = ColumnType.PrimaryKey)]
		public string ID
		{
			get { return _ID; }
			// The setter stores whatever it is given, including null, which then replaces the
			// empty-string default.
			set	{_ID = value;}
		}
		/// <summary>
		/// CompanyID and DepartID are plain strings with no link to any other object in this class.
		/// </summary>
		public string CompanyID
		{
			get { return _CompanyID; }
			set	{_CompanyID = value;}
		}
		public string DepartID
		{
			get { return _DepartID; }
			set	{_DepartID = value;}
		}
		public string UserName
		{
			get { return _UserName; }
			set	{_UserName = value;}
		}
		public string FullName
		{
			get { return _FullName; }
			set	{_FullName = value;}
		}
		public string Code
		{
			get { return _Code; }
			set	{_Code = value;}
		}
		public string Sex
		{
			get { return _Sex; }
			set	{_Sex = value;}
		}
		public string Birthday
		{
			get { return _Birthday; }
			set	{_Birthday = value;}
		}
		public string IDCard
		{
			get { return _IDCard; }
			set	{_IDCard = value;}
		}
		public string Nation
		{
			get { return _Nation; }
			set	{_Nation = value;}
		}
		public string Polity
		{
			get { return _Polity; }
			set	{_Polity = value;}
		}
		public string PolityDate
		{
			get { return _PolityDate; }
			set	{_PolityDate = value;}
		}
		public string Education
		{
			get { return _Education; }
			set	{_Education = value;}
		}
		public string School
		{
			get { return _School; }
			set	{_School = value;}
		}
		public string Degree
		{
			get { return _Degree; }
			set	{_Degree = value;}
		}
		public string Title
		{
			get { return _Title; }
			set	{_Title = value;}
		}
		public string TitleDate
		{
			get { return _TitleDate; }
			set	{_TitleDate = value;}
		}
		public string TitleLevel
		{
			get { return _TitleLevel; }
			set	{_TitleLevel = value;}
		}
		public string WorkingDate
		{
			get { return _WorkingDate; }
			set	{_WorkingDate = value;}
		}
		public string TeachingDate
		{
			get { return _TeachingDate; }
			set	{_TeachingDate = value;}
		}
		public string OldCompany
		{
			get { return _OldCompany; }
			set	{_OldCompany = value;}
		}
		public string JoinIn
		{
			get { return _JoinIn; }
			set	{_JoinIn = value;}
		}
		public string Property
		{
			get { return _Property; }
			set	{_Property = value;}
		}
		public string Category
		{
			get { return _Category; }
			set	{_Category = value;}
		}
		public string Duty
		{
			get { return _Duty; }
			set	{_Duty = value;}
		}
		public string Post
		{
			get { return _Post; }
			set	{_Post = value;}
		}
		public string Subject
		{
			get { return _Subject; }
			set	{_Subject = value;}
		}
		public string OfficeZipCode
		{
			get { return _OfficeZipCode; }
			set	{_OfficeZipCode = value;}
		}
		public string OfficeAddress
		{
			get { return _OfficeAddress; }
			set	{_OfficeAddress = value;}
		}
		public string OfficeFax
		{
			get { return _OfficeFax; }
			set	{_OfficeFax = value;}
		}
		public string OfficePhone
		{
			get { return _OfficePhone; }
			set	{_OfficePhone = value;}
		}
		public string HomeZipCode
		{
			get { return _HomeZipCode; }
			set	{_HomeZipCode = value;}
		}
		public string HomeAddress
		{
			get { return _HomeAddress; }
			set	{_HomeAddress = value;}
		}
		public string HomeFax
		{
			get { return _HomeFax; }
			set	{_HomeFax = value;}
		}
		public string Phone
		{
			get { return _Phone; }
			set	{_Phone = value;}
		}
		public string Email
		{
			get { return _Email; }
			set	{_Email = value;}
		}
		public string Mobile
		{
			get { return _Mobile; }
			set	{_Mobile = value;}
		}
		public string OICQ
		{
			get { return _OICQ; }
			set	{_OICQ = value;}
		}
		public string Bargain
		{
			get { return _Bargain; }
			set	{_Bargain = value;}
		}
		/// <summary>
		/// IsDimission is kept separately from DimissionDate, DimissionCause and DimissionCompany,
		/// and no code here keeps these four values consistent with each other.
		/// </summary>
		public int IsDimission
		{
			get { return _IsDimission; }
			set	{_IsDimission = value;}
		}
		public string DimissionDate
		{
			get { return _DimissionDate; }
			set	{_DimissionDate = value;}
		}
		public string DimissionCause
		{
			get { return _DimissionCause; }
			set	{_DimissionCause = value;}
		}
		public string DimissionCompany
		{
			get { return _DimissionCompany; }
			set	{_DimissionCompany = value;}
		}
		public string NativePlace
		{
			get { return _NativePlace; }
			set	{_NativePlace = value;}
		}
		public string Residence
		{
			get { return _Residence; }
			set	{_Residence = value;}
		}
		public string BankID
		{
			get { return _BankID; }
			set	{_BankID = value;}
		}
		/// <summary>
		/// IsStaff, CanVisit, IsVirtual, Visible and IsOperator are plain ints with no attribute,
		/// unlike Enabled, which is marked with a column role.
		/// </summary>
		public int IsStaff
		{
			get { return _IsStaff; }
			set	{_IsStaff = value;}
		}
		/// <summary>
		/// This is the column marked as the Enabled flag for the shared layer. It defaults to 0, so a new
		/// record starts with the flag cleared unless it is set.
		/// </summary>
		[ColumnAttribute(SpecValue = ColumnType.Enabled)]
		public int Enabled
		{
			get { return _Enabled; }
			set	{_Enabled = value;}
		}
		public int CanVisit
		{
			get { return _CanVisit; }
			set	{_CanVisit = value;}
		}
		public int IsVirtual
		{
			get { return _IsVirtual; }
			set	{_IsVirtual = value;}
		}
		public string OperatorType
		{
			get { return _OperatorType; }
			set	{_OperatorType = value;}
		}
		/// <summary>
		/// The getter returns the stored string unchanged, with the same empty-string default as
		/// the other text fields.
		/// </summary>
		public string UserPassword
		{
			get { return _UserPassword; }
			set	{_UserPassword = value;}
		}
		/// <summary>
		/// FirstVisit, PreviousVisit and LastVisit are independent strings, so this class does not
		/// shift one into another.
		/// </summary>
		public string FirstVisit
		{
			get { return _FirstVisit; }
			set	{_FirstVisit = value;}
		}
		public string PreviousVisit
		{
			get { return _PreviousVisit; }
			set	{_PreviousVisit = value;}
		}
		public string LastVisit
		{
			get { return _LastVisit; }
			set	{_LastVisit = value;}
		}
		public int LoginCount
		{
			get { return _LoginCount; }
			set	{_LoginCount = value;}
		}
		public string Lang
		{
			get { return _Lang; }
			set	{_Lang = value;}
		}
		public string Theme
		{
			get { return _Theme; }
			set	{_Theme = value;}
		}
		public int Visible
		{
			get { return _Visible; }
			set	{_Visible = value;}
		}
		public int IsOperator
		{
			get { return _IsOperator; }
			set	{_IsOperator = value;}
		}
		/// <summary>
		/// SortCode is a string, so ordering by it compares text. For example, "10" sorts before
		/// "9".
		/// </summary>
		public string SortCode
		{
			get { return _SortCode; }
			set	{_SortCode = value;}
		}
		public string Description
		{
			get { return _Description; }
			set	{_Description = value;}
		}
		/// <summary>
		/// Marked with the CreateStaff column role. It stays empty until assigned, because this
		/// class never fills it in itself.
		/// </summary>
		[ColumnAttribute(SpecValue = ColumnType.CreateStaff)]
		public string CreateStaffID
		{
			get { return _CreateStaffID; }
			set	{_CreateStaffID = value;}
		}
		/// <summary>
		/// Marked with the CreateDate role and held as a string like the other dates.
		/// </summary>
		[ColumnAttribute(SpecValue = ColumnType.CreateDate)]
		public string CreateDate
		{
			get { return _CreateDate; }
			set	{_CreateDate = value;}
		}
		/// <summary>
		/// Marked with the ModifyStaff role. It is independent of CreateStaffID, and no code here
		/// copies one into the other.
		/// </summary>
		[ColumnAttribute(SpecValue = ColumnType.ModifyStaff)]
		public string ModifyStaffID
		{
			get { return _ModifyStaffID; }
			set	{_ModifyStaffID = value;}
		}
		/// <summary>
		/// Marked with the ModifyDate role. It is the last of the four audit properties and, like
		/// the others, starts as string.Empty.
		/// </summary>
		[ColumnAttribute(SpecValue = ColumnType.ModifyDate)]
		public string ModifyDate
		{
			get { return _ModifyDate; }
			set	{_ModifyDate = value;}
		}
		#endregion
	}
}

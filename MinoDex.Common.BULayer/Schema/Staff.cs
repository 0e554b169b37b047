/*
 * Supplies the table name T_Staff and the names of its columns as static strings, using the same
 * three forms for each column: the bare name, the name qualified with the table and a dot, and the
 * table name joined directly onto the column. The columns cover the identity key and organisation
 * links (ID, CompanyID, DepartID), personal, contact and employment details, dimission data, and
 * login state such as UserName, UserPassword, LoginCount and the three visit timestamps. They also
 * cover display settings and the audit columns for creation and modification. The class holds no
 * instance state, and its constructor does nothing.
 */
using System;
namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// Six bare names here, ID, Enabled, CreateStaffID, CreateDate, ModifyStaffID and ModifyDate,
	/// are the same strings as in RoleRight. Where both tables appear in one SQL statement, the
	/// _FULL forms, such as T_Staff.ID versus T_RoleRight.ID, keep them distinct. The qualified
	/// values are literals, not derived from TABLENAME, so a table rename needs every one of them
	/// edited. Most text columns are NVarChar(50), but NativePlace and Residence are NVarChar(200).
	/// OperatorType, LoginCount and SortCode are Int(4), and the fields are writable statics shared
	/// by every caller.
	/// </summary>
	public class Staff
	{ 
 
		/// <summary>  
		/// Staff <br></br> 
		/// </summary> 
		public Staff() { }
 
        /// <summary>  
        /// T_Staff<br></br> 
        /// </summary> 
        public static string TABLENAME = "T_Staff"; 

        
        /// <summary>  
        /// ID<br></br>UniqueIdentifier(16) identity<br></br> 
        /// </summary> 
        public static string ID = "ID"; 
 
        /// <summary>  
        /// Staff.ID<br></br>UniqueIdentifier(16) identity<br></br> 
        /// </summary> 
        public static string ID_FULL = "T_Staff.ID"; 
        
		/// <summary>  
        /// T_StaffID<br></br>UniqueIdentifier(16) identity<br></br> 
        /// </summary> 
        public static string ID_TABLE_FULL = "T_StaffID";


        /// <summary>  
        /// CompanyID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CompanyID = "CompanyID"; 
 
        /// <summary>  
        /// Staff.CompanyID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CompanyID_FULL = "T_Staff.CompanyID"; 
        
		/// <summary>  
        /// T_StaffCompanyID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CompanyID_TABLE_FULL = "T_StaffCompanyID";


        /// <summary>  
        /// DepartID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string DepartID = "DepartID"; 
 
        /// <summary>  
        /// Staff.DepartID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string DepartID_FULL = "T_Staff.DepartID"; 
        
		/// <summary>  
        /// T_StaffDepartID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string DepartID_TABLE_FULL = "T_StaffDepartID";


        /// <summary>  
        /// UserName<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string UserName = "UserName"; 
 
        /// <summary>  
        /// Staff.UserName<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string UserName_FULL = "T_Staff.UserName"; 
        
		/// <summary>  
        /// T_StaffUserName<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string UserName_TABLE_FULL = "T_StaffUserName";


        /// <summary>  
        /// FullName<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string FullName = "FullName"; 
 
        /// <summary>  
        /// Staff.FullName<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string FullName_FULL = "T_Staff.FullName"; 
        
		/// <summary>  
        /// T_StaffFullName<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string FullName_TABLE_FULL = "T_StaffFullName";


        /// <summary>  
        /// Code<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Code = "Code"; 
 
        /// <summary>  
        /// Staff.Code<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Code_FULL = "T_Staff.Code"; 
        
		/// <summary>  
        /// T_StaffCode<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Code_TABLE_FULL = "T_StaffCode";


        /// <summary>  
        /// Sex<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Sex = "Sex"; 
 
        /// <summary>  
        /// Staff.Sex<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Sex_FULL = "T_Staff.Sex"; 
        
		/// <summary>  
        /// T_StaffSex<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Sex_TABLE_FULL = "T_StaffSex";


        /// <summary>  
        /// Birthday<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string Birthday = "Birthday"; 
 
        /// <summary>  
        /// Staff.Birthday<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string Birthday_FULL = "T_Staff.Birthday"; 
        
		/// <summary>  
        /// T_StaffBirthday<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string Birthday_TABLE_FULL = "T_StaffBirthday";


        /// <summary>  
        /// IDCard<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string IDCard = "IDCard"; 
 
        /// <summary>  
        /// Staff.IDCard<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string IDCard_FULL = "T_Staff.IDCard"; 
        
		/// <summary>  
        /// T_StaffIDCard<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string IDCard_TABLE_FULL = "T_StaffIDCard";


        /// <summary>  
        /// Nation<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Nation = "Nation"; 
 
        /// <summary>  
        /// Staff.Nation<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Nation_FULL = "T_Staff.Nation"; 
        
		/// <summary>  
        /// T_StaffNation<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Nation_TABLE_FULL = "T_StaffNation";


        /// <summary>  
        /// Polity<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Polity = "Polity"; 
 
        /// <summary>  
        /// Staff.Polity<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Polity_FULL = "T_Staff.Polity"; 
        
		/// <summary>  
        /// T_StaffPolity<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Polity_TABLE_FULL = "T_StaffPolity";


        /// <summary>  
        /// PolityDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string PolityDate = "PolityDate"; 
 
        /// <summary>  
        /// Staff.PolityDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string PolityDate_FULL = "T_Staff.PolityDate"; 
        
		/// <summary>  
        /// T_StaffPolityDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string PolityDate_TABLE_FULL = "T_StaffPolityDate";


        /// <summary>  
        /// Education<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Education = "Education"; 
 
        /// <summary>  
        /// Staff.Education<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Education_FULL = "T_Staff.Education"; 
        
		/// <summary>  
        /// T_StaffEducation<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Education_TABLE_FULL = "T_StaffEducation";


        /// <summary>  
        /// School<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string School = "School"; 
 
        /// <summary>  
        /// Staff.School<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string School_FULL = "T_Staff.School"; 
        
		/// <summary>  
        /// T_StaffSchool<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string School_TABLE_FULL = "T_StaffSchool";


        /// <summary>  
        /// Degree<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Degree = "Degree"; 
 
        /// <summary>  
        /// Staff.Degree<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Degree_FULL = "T_Staff.Degree"; 
        
		/// <summary>  
        /// T_StaffDegree<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Degree_TABLE_FULL = "T_StaffDegree";


        /// <summary>  
        /// Title<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Title = "Title"; 
 
        /// <summary>  
        /// Staff.Title<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Title_FULL = "T_Staff.Title"; 
        
		/// <summary>  
        /// T_StaffTitle<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Title_TABLE_FULL = "T_StaffTitle";


        /// <summary>  
        /// TitleDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string TitleDate = "TitleDate"; 
 
        /// <summary>  
        /// Staff.TitleDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string TitleDate_FULL = "T_Staff.TitleDate"; 
        
		/// <summary>  
        /// T_StaffTitleDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string TitleDate_TABLE_FULL = "T_StaffTitleDate";


        /// <summary>  
        /// TitleLevel<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string TitleLevel = "TitleLevel"; 
 
        /// <summary>  
        /// Staff.TitleLevel<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string TitleLevel_FULL = "T_Staff.TitleLevel"; 
        
		/// <summary>  
        /// T_StaffTitleLevel<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string TitleLevel_TABLE_FULL = "T_StaffTitleLevel";


        /// <summary>  
        /// WorkingDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string WorkingDate = "WorkingDate"; 
 
        /// <summary>  
        /// Staff.WorkingDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string WorkingDate_FULL = "T_Staff.WorkingDate"; 
        
		/// <summary>  
        /// T_StaffWorkingDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string WorkingDate_TABLE_FULL = "T_StaffWorkingDate";


        /// <summary>  
        /// TeachingDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string TeachingDate = "TeachingDate"; 
 
        /// <summary>  
        /// Staff.TeachingDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string TeachingDate_FULL = "T_Staff.TeachingDate"; 
        
		/// <summary>  
        /// T_StaffTeachingDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string TeachingDate_TABLE_FULL = "T_StaffTeachingDate";


        /// <summary>  
        /// OldCompany<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OldCompany = "OldCompany"; 
 
        /// <summary>  
        /// Staff.OldCompany<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OldCompany_FULL = "T_Staff.OldCompany"; 
        
		/// <summary>  
        /// T_StaffOldCompany<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OldCompany_TABLE_FULL = "T_StaffOldCompany";


        /// <summary>  
        /// JoinIn<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string JoinIn = "JoinIn"; 
 
        /// <summary>  
        /// Staff.JoinIn<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string JoinIn_FULL = "T_Staff.JoinIn"; 
        
		/// <summary>  
        /// T_StaffJoinIn<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string JoinIn_TABLE_FULL = "T_StaffJoinIn";


        /// <summary>  
        /// Property<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Property = "Property"; 
 
        /// <summary>  
        /// Staff.Property<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Property_FULL = "T_Staff.Property"; 
        
		/// <summary>  
        /// T_StaffProperty<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Property_TABLE_FULL = "T_StaffProperty";


        /// <summary>  
        /// Category<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Category = "Category"; 
 
        /// <summary>  
        /// Staff.Category<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Category_FULL = "T_Staff.Category"; 
        
		/// <summary>  
        /// T_StaffCategory<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Category_TABLE_FULL = "T_StaffCategory";


        /// <summary>  
        /// Duty<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Duty = "Duty"; 
 
        /// <summary>  
        /// Staff.Duty<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Duty_FULL = "T_Staff.Duty"; 
        
		/// <summary>  
        /// T_StaffDuty<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Duty_TABLE_FULL = "T_StaffDuty";


        /// <summary>  
        /// Post<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Post = "Post"; 
 
        /// <summary>  
        /// Staff.Post<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Post_FULL = "T_Staff.Post"; 
        
		/// <summary>  
        /// T_StaffPost<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Post_TABLE_FULL = "T_StaffPost";


        /// <summary>  
        /// Subject<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Subject = "Subject"; 
 
        /// <summary>  
        /// Staff.Subject<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Subject_FULL = "T_Staff.Subject"; 
        
		/// <summary>  
        /// T_StaffSubject<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Subject_TABLE_FULL = "T_StaffSubject";


        /// <summary>  
        /// OfficeZipCode<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeZipCode = "OfficeZipCode"; 
 
        /// <summary>  
        /// Staff.OfficeZipCode<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeZipCode_FULL = "T_Staff.OfficeZipCode"; 
        
		/// <summary>  
        /// T_StaffOfficeZipCode<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeZipCode_TABLE_FULL = "T_StaffOfficeZipCode";


        /// <summary>  
        /// OfficeAddress<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeAddress = "OfficeAddress"; 
 
        /// <summary>  
        /// Staff.OfficeAddress<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeAddress_FULL = "T_Staff.OfficeAddress"; 
        
		/// <summary>  
        /// T_StaffOfficeAddress<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeAddress_TABLE_FULL = "T_StaffOfficeAddress";


        /// <summary>  
        /// OfficeFax<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeFax = "OfficeFax"; 
 
        /// <summary>  
        /// Staff.OfficeFax<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeFax_FULL = "T_Staff.OfficeFax"; 
        
		/// <summary>  
        /// T_StaffOfficeFax<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficeFax_TABLE_FULL = "T_StaffOfficeFax";


        /// <summary>  
        /// OfficePhone<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficePhone = "OfficePhone"; 
 
        /// <summary>  
        /// Staff.OfficePhone<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficePhone_FULL = "T_Staff.OfficePhone"; 
        
		/// <summary>  
        /// T_StaffOfficePhone<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OfficePhone_TABLE_FULL = "T_StaffOfficePhone";


        /// <summary>  
        /// HomeZipCode<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeZipCode = "HomeZipCode"; 
 
        /// <summary>  
        /// Staff.HomeZipCode<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeZipCode_FULL = "T_Staff.HomeZipCode"; 
        
		/// <summary>  
        /// T_StaffHomeZipCode<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeZipCode_TABLE_FULL = "T_StaffHomeZipCode";


        /// <summary>  
        /// HomeAddress<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeAddress = "HomeAddress"; 
 
        /// <summary>  
        /// Staff.HomeAddress<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeAddress_FULL = "T_Staff.HomeAddress"; 
        
		/// <summary>  
        /// T_StaffHomeAddress<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeAddress_TABLE_FULL = "T_StaffHomeAddress";


        /// <summary>  
        /// HomeFax<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeFax = "HomeFax"; 
 
        /// <summary>  
        /// Staff.HomeFax<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeFax_FULL = "T_Staff.HomeFax"; 
        
		/// <summary>  
        /// T_StaffHomeFax<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string HomeFax_TABLE_FULL = "T_StaffHomeFax";


        /// <summary>  
        /// Phone<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Phone = "Phone"; 
 
        /// <summary>  
        /// Staff.Phone<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Phone_FULL = "T_Staff.Phone"; 
        
		/// <summary>  
        /// T_StaffPhone<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Phone_TABLE_FULL = "T_StaffPhone";


        /// <summary>  
        /// Email<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Email = "Email"; 
 
        /// <summary>  
        /// Staff.Email<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Email_FULL = "T_Staff.Email"; 
        
		/// <summary>  
        /// T_StaffEmail<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Email_TABLE_FULL = "T_StaffEmail";


        /// <summary>  
        /// Mobile<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Mobile = "Mobile"; 
 
        /// <summary>  
        /// Staff.Mobile<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Mobile_FULL = "T_Staff.Mobile"; 
        
		/// <summary>  
        /// T_StaffMobile<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Mobile_TABLE_FULL = "T_StaffMobile";


        /// <summary>  
        /// OICQ<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OICQ = "OICQ"; 
 
        /// <summary>  
        /// Staff.OICQ<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OICQ_FULL = "T_Staff.OICQ"; 
        
		/// <summary>  
        /// T_StaffOICQ<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string OICQ_TABLE_FULL = "T_StaffOICQ";


        /// <summary>  
        /// Bargain<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Bargain = "Bargain"; 
 
        /// <summary>  
        /// Staff.Bargain<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Bargain_FULL = "T_Staff.Bargain"; 
        
		/// <summary>  
        /// T_StaffBargain<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Bargain_TABLE_FULL = "T_StaffBargain";


        /// <summary>  
        /// IsDimission<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsDimission = "IsDimission"; 
 
        /// <summary>  
        /// Staff.IsDimission<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsDimission_FULL = "T_Staff.IsDimission"; 
        
		/// <summary>  
        /// T_StaffIsDimission<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsDimission_TABLE_FULL = "T_StaffIsDimission";


        /// <summary>  
        /// DimissionDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string DimissionDate = "DimissionDate"; 
 
        /// <summary>  
        /// Staff.DimissionDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string DimissionDate_FULL = "T_Staff.DimissionDate"; 
        
		/// <summary>  
        /// T_StaffDimissionDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string DimissionDate_TABLE_FULL = "T_StaffDimissionDate";


        /// <summary>  
        /// DimissionCause<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string DimissionCause = "DimissionCause"; 
 
        /// <summary>  
        /// Staff.DimissionCause<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string DimissionCause_FULL = "T_Staff.DimissionCause"; 
        
		/// <summary>  
        /// T_StaffDimissionCause<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string DimissionCause_TABLE_FULL = "T_StaffDimissionCause";


        /// <summary>  
        /// DimissionCompany<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string DimissionCompany = "DimissionCompany"; 
 
        /// <summary>  
        /// Staff.DimissionCompany<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string DimissionCompany_FULL = "T_Staff.DimissionCompany"; 
        
		/// <summary>  
        /// T_StaffDimissionCompany<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string DimissionCompany_TABLE_FULL = "T_StaffDimissionCompany";


        /// <summary>  
        /// NativePlace<br></br>NVarChar(200)<br></br> 
        /// </summary> 
        public static string NativePlace = "NativePlace"; 
 
        /// <summary>  
        /// Staff.NativePlace<br></br>NVarChar(200)<br></br> 
        /// </summary> 
        public static string NativePlace_FULL = "T_Staff.NativePlace"; 
        
		/// <summary>  
        /// T_StaffNativePlace<br></br>NVarChar(200)<br></br> 
        /// </summary> 
        public static string NativePlace_TABLE_FULL = "T_StaffNativePlace";


        /// <summary>  
        /// Residence<br></br>NVarChar(200)<br></br> 
        /// </summary> 
        public static string Residence = "Residence"; 
 
        /// <summary>  
        /// Staff.Residence<br></br>NVarChar(200)<br></br> 
        /// </summary> 
        public static string Residence_FULL = "T_Staff.Residence"; 
        
		/// <summary>  
        /// T_StaffResidence<br></br>NVarChar(200)<br></br> 
        /// </summary> 
        public static string Residence_TABLE_FULL = "T_StaffResidence";


        /// <summary>  
        /// BankID<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string BankID = "BankID"; 
 
        /// <summary>  
        /// Staff.BankID<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string BankID_FULL = "T_Staff.BankID"; 
        
		/// <summary>  
        /// T_StaffBankID<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string BankID_TABLE_FULL = "T_StaffBankID";


        /// <summary>  
        /// IsStaff<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsStaff = "IsStaff"; 
 
        /// <summary>  
        /// Staff.IsStaff<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsStaff_FULL = "T_Staff.IsStaff"; 
        
		/// <summary>  
        /// T_StaffIsStaff<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsStaff_TABLE_FULL = "T_StaffIsStaff";


        /// <summary>  
        /// Enabled<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Enabled = "Enabled"; 
 
        /// <summary>  
        /// Staff.Enabled<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Enabled_FULL = "T_Staff.Enabled"; 
        
		/// <summary>  
        /// T_StaffEnabled<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Enabled_TABLE_FULL = "T_StaffEnabled";


        /// <summary>  
        /// CanVisit<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string CanVisit = "CanVisit"; 
 
        /// <summary>  
        /// Staff.CanVisit<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string CanVisit_FULL = "T_Staff.CanVisit"; 
        
		/// <summary>  
        /// T_StaffCanVisit<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string CanVisit_TABLE_FULL = "T_StaffCanVisit";


        /// <summary>  
        /// IsVirtual<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsVirtual = "IsVirtual"; 
 
        /// <summary>  
        /// Staff.IsVirtual<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsVirtual_FULL = "T_Staff.IsVirtual"; 
        
		/// <summary>  
        /// T_StaffIsVirtual<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsVirtual_TABLE_FULL = "T_StaffIsVirtual";


        /// <summary>  
        /// OperatorType<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string OperatorType = "OperatorType"; 
 
        /// <summary>  
        /// Staff.OperatorType<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string OperatorType_FULL = "T_Staff.OperatorType"; 
        
		/// <summary>  
        /// T_StaffOperatorType<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string OperatorType_TABLE_FULL = "T_StaffOperatorType";


        /// <summary>  
        /// UserPassword<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string UserPassword = "UserPassword"; 
 
        /// <summary>  
        /// Staff.UserPassword<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string UserPassword_FULL = "T_Staff.UserPassword"; 
        
		/// <summary>  
        /// T_StaffUserPassword<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string UserPassword_TABLE_FULL = "T_StaffUserPassword";


        /// <summary>  
        /// FirstVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string FirstVisit = "FirstVisit"; 
 
        /// <summary>  
        /// Staff.FirstVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string FirstVisit_FULL = "T_Staff.FirstVisit"; 
        
		/// <summary>  
        /// T_StaffFirstVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string FirstVisit_TABLE_FULL = "T_StaffFirstVisit";


        /// <summary>  
        /// PreviousVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string PreviousVisit = "PreviousVisit"; 
 
        /// <summary>  
        /// Staff.PreviousVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string PreviousVisit_FULL = "T_Staff.PreviousVisit"; 
        
		/// <summary>  
        /// T_StaffPreviousVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string PreviousVisit_TABLE_FULL = "T_StaffPreviousVisit";


        /// <summary>  
        /// LastVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string LastVisit = "LastVisit"; 
 
        /// <summary>  
        /// Staff.LastVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string LastVisit_FULL = "T_Staff.LastVisit"; 
        
		/// <summary>  
        /// T_StaffLastVisit<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string LastVisit_TABLE_FULL = "T_StaffLastVisit";


        /// <summary>  
        /// LoginCount<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string LoginCount = "LoginCount"; 
 
        /// <summary>  
        /// Staff.LoginCount<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string LoginCount_FULL = "T_Staff.LoginCount"; 
        
		/// <summary>  
        /// T_StaffLoginCount<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string LoginCount_TABLE_FULL = "T_StaffLoginCount";


        /// <summary>  
        /// Lang<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Lang = "Lang"; 
 
        /// <summary>  
        /// Staff.Lang<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Lang_FULL = "T_Staff.Lang"; 
        
		/// <summary>  
        /// T_StaffLang<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Lang_TABLE_FULL = "T_StaffLang";


        /// <summary>  
        /// Theme<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Theme = "Theme"; 
 
        /// <summary>  
        /// Staff.Theme<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Theme_FULL = "T_Staff.Theme"; 
        
		/// <summary>  
        /// T_StaffTheme<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Theme_TABLE_FULL = "T_StaffTheme";


        /// <summary>  
        /// Visible<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Visible = "Visible"; 
 
        /// <summary>  
        /// Staff.Visible<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Visible_FULL = "T_Staff.Visible"; 
        
		/// <summary>  
        /// T_StaffVisible<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Visible_TABLE_FULL = "T_StaffVisible";


        /// <summary>  
        /// IsOperator<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsOperator = "IsOperator"; 
 
        /// <summary>  
        /// Staff.IsOperator<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsOperator_FULL = "T_Staff.IsOperator"; 
        
		/// <summary>  
        /// T_StaffIsOperator<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string IsOperator_TABLE_FULL = "T_StaffIsOperator";


        /// <summary>  
        /// SortCode<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string SortCode = "SortCode"; 
 
        /// <summary>  
        /// Staff.SortCode<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string SortCode_FULL = "T_Staff.SortCode"; 
        
		/// <summary>  
        /// T_StaffSortCode<br></br>Int(4)<br></br> 
        /// </summary> 
        public static string SortCode_TABLE_FULL = "T_StaffSortCode";


        /// <summary>  
        /// Description<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Description = "Description"; 
 
        /// <summary>  
        /// Staff.Description<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Description_FULL = "T_Staff.Description"; 
        
		/// <summary>  
        /// T_StaffDescription<br></br>NVarChar(50)<br></br> 
        /// </summary> 
        public static string Description_TABLE_FULL = "T_StaffDescription";


        /// <summary>  
        /// CreateStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CreateStaffID = "CreateStaffID"; 
 
        /// <summary>  
        /// Staff.CreateStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CreateStaffID_FULL = "T_Staff.CreateStaffID"; 
        
		/// <summary>  
        /// T_StaffCreateStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CreateStaffID_TABLE_FULL = "T_StaffCreateStaffID";


        /// <summary>  
        /// CreateDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string CreateDate = "CreateDate"; 
 
        /// <summary>  
        /// Staff.CreateDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string CreateDate_FULL = "T_Staff.CreateDate"; 
        
		/// <summary>  
        /// T_StaffCreateDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string CreateDate_TABLE_FULL = "T_StaffCreateDate";


        /// <summary>  
        /// ModifyStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ModifyStaffID = "ModifyStaffID"; 
 
        /// <summary>  
        /// Staff.ModifyStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ModifyStaffID_FULL = "T_Staff.ModifyStaffID"; 
        
		/// <summary>  
        /// T_StaffModifyStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ModifyStaffID_TABLE_FULL = "T_StaffModifyStaffID";


        /// <summary>  
        /// ModifyDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string ModifyDate = "ModifyDate"; 
 
        /// <summary>  
        /// Staff.ModifyDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string ModifyDate_FULL = "T_Staff.ModifyDate"; 
        
		/// <summary>  
        /// T_StaffModifyDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string ModifyDate_TABLE_FULL = "T_StaffModifyDate";

	}
}

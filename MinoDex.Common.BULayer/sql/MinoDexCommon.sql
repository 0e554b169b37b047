-- MinoDex.Common.BULayer 所用的表. 在空数据库上执行一次.
-- 主键: 实体类由 BUSequence 取号 (如 'Seq_10000001'), 所以 ID 是 nvarchar(50); T_Formula 由数据库自增.
-- 日期列的值来自 getdate() 或实体的字符串属性; 标志列 (Enabled 等) 取 0/1.

-- BUSequence 的计数器表; 'T_Sequence' 这一行是它自己的计数器, 新增计数器时要用
CREATE TABLE T_Sequence (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    FullName nvarchar(100) NOT NULL,
    Prefix nvarchar(50) NULL,
    Separator nvarchar(10) NULL,
    Sequence int NOT NULL,
    Degression int NOT NULL,
    Step int NOT NULL,
    Description nvarchar(200) NULL
);
INSERT INTO T_Sequence (ID, FullName, Prefix, Separator, Sequence, Degression, Step, Description)
VALUES ('Seq_10000000', 'T_Sequence', 'Seq', '_', 10000000, 100000000, 1, N'序列表自身');

-- 员工
CREATE TABLE T_Staff (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    CompanyID nvarchar(50) NULL,
    DepartID nvarchar(50) NULL,
    UserName nvarchar(50) NULL,
    FullName nvarchar(50) NULL,
    Code nvarchar(50) NULL,
    Sex bit NULL,
    Birthday datetime NULL,
    IDCard nvarchar(50) NULL,
    Nation nvarchar(50) NULL,
    Polity nvarchar(50) NULL,
    PolityDate datetime NULL,
    Education nvarchar(50) NULL,
    School nvarchar(50) NULL,
    Degree nvarchar(50) NULL,
    Title nvarchar(50) NULL,
    TitleDate datetime NULL,
    TitleLevel nvarchar(50) NULL,
    WorkingDate datetime NULL,
    TeachingDate datetime NULL,
    OldCompany nvarchar(50) NULL,
    JoinIn datetime NULL,
    Property nvarchar(50) NULL,
    Category nvarchar(50) NULL,
    Duty nvarchar(50) NULL,
    Post nvarchar(50) NULL,
    Subject nvarchar(50) NULL,
    OfficeZipCode nvarchar(50) NULL,
    OfficeAddress nvarchar(50) NULL,
    OfficeFax nvarchar(50) NULL,
    OfficePhone nvarchar(50) NULL,
    HomeZipCode nvarchar(50) NULL,
    HomeAddress nvarchar(50) NULL,
    HomeFax nvarchar(50) NULL,
    Phone nvarchar(50) NULL,
    Email nvarchar(50) NULL,
    Mobile nvarchar(50) NULL,
    OICQ nvarchar(50) NULL,
    Bargain nvarchar(50) NULL,
    IsDimission bit NULL,
    DimissionDate datetime NULL,
    DimissionCause nvarchar(50) NULL,
    DimissionCompany nvarchar(50) NULL,
    NativePlace nvarchar(200) NULL,
    Residence nvarchar(200) NULL,
    BankID nvarchar(50) NULL,
    IsStaff bit NULL,
    Enabled bit NULL,
    CanVisit bit NULL,
    IsVirtual bit NULL,
    OperatorType int NULL,
    UserPassword nvarchar(50) NULL,
    FirstVisit datetime NULL,
    PreviousVisit datetime NULL,
    LastVisit datetime NULL,
    LoginCount int NULL,
    Lang nvarchar(50) NULL,
    Theme nvarchar(50) NULL,
    Visible bit NULL,
    IsOperator bit NULL,
    SortCode int NULL,
    Description nvarchar(50) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 角色, 员工角色, 角色权限, 员工权限
CREATE TABLE T_Roles (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    FullName nvarchar(50) NULL,
    Enabled int NULL,
    SortCode nvarchar(50) NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);
CREATE TABLE T_StaffRoles (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    RolesID nvarchar(50) NULL,
    StaffID nvarchar(50) NULL,
    Enabled int NULL,
    SortCode nvarchar(50) NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL
);
CREATE TABLE T_RoleRight (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    ROLEID nvarchar(50) NULL,
    MODULEID nvarchar(50) NULL,
    Enabled bit NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);
CREATE TABLE T_StaffRight (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    STAFFID nvarchar(50) NULL,
    MODULEID nvarchar(50) NULL,
    Enabled int NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 模块 (菜单与功能)
CREATE TABLE T_Module (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    ParentID nvarchar(50) NULL,
    FullName nvarchar(50) NULL,
    Code nvarchar(50) NULL,
    NavigateUrl nvarchar(200) NULL,
    Target nvarchar(50) NULL,
    WinForm nvarchar(200) NULL,
    ModuleHeight int NULL,
    ModuleWidth int NULL,
    IsGroup int NULL,
    SortCode nvarchar(50) NULL,
    Enabled int NULL,
    IsPublic int NULL,
    IsMenu int NULL,
    Expand int NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 会员与会员卡
CREATE TABLE Member (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    Code nvarchar(50) NULL,
    CardNum nvarchar(50) NULL,
    MemberLever nvarchar(50) NULL,
    OrganizationID nvarchar(50) NULL,
    State nvarchar(50) NULL,
    FullName nvarchar(50) NULL,
    EnName nvarchar(50) NULL,
    Mobile nvarchar(50) NULL,
    Birthday datetime NULL,
    Enabled int NULL,
    CreateDate datetime NULL
);
CREATE TABLE MemberCard (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    CardNum nvarchar(50) NULL,
    CreateCardDate datetime NULL,
    State nvarchar(50) NULL,
    Enabled int NULL
);

-- 基础资料 (类别与明细)
CREATE TABLE T_ItemDetails (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    ParentID nvarchar(50) NULL,
    CategoryID nvarchar(50) NULL,
    Code nvarchar(50) NULL,
    FullName nvarchar(100) NULL,
    SortCode nvarchar(50) NULL,
    IsCategory int NULL,
    IsInput int NULL,
    IsStatistic int NULL,
    Enabled int NULL,
    CanEdit int NULL,
    CanDelete int NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 操作日志与异常
CREATE TABLE T_Log (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    StaffFullName nvarchar(50) NULL,
    ModuleID nvarchar(50) NULL,
    ModuleFullName nvarchar(100) NULL,
    FlagID nvarchar(50) NULL,
    OperationID nvarchar(50) NULL,
    IPAddress nvarchar(50) NULL,
    SortCode nvarchar(50) NULL,
    Description nvarchar(max) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);
CREATE TABLE T_Exception (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    StaffID nvarchar(50) NULL,
    ModuleName nvarchar(100) NULL,
    Message nvarchar(max) NULL,
    Source nvarchar(200) NULL,
    StackTrace nvarchar(max) NULL,
    CreateDate datetime NULL
);

-- 系统参数
CREATE TABLE T_Parameter (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    CategoryID nvarchar(50) NULL,
    FlagID nvarchar(50) NULL,
    FlagCode nvarchar(50) NULL,
    FlagContent nvarchar(max) NULL,
    Enabled int NULL,
    SortCode nvarchar(50) NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 公告 (Period 为有效分钟数) 与提醒
CREATE TABLE T_Notice (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    Title nvarchar(100) NULL,
    DateTime datetime NULL,
    Promulgator nvarchar(50) NULL,
    Content nvarchar(max) NULL,
    StartTime datetime NULL,
    Period int NULL,
    SortCode nvarchar(50) NULL,
    Item1 nvarchar(50) NULL,
    Item2 nvarchar(50) NULL,
    Item3 nvarchar(50) NULL,
    Enable int NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);
CREATE TABLE Remind (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    Title nvarchar(100) NULL,
    Content nvarchar(max) NULL,
    Category nvarchar(50) NULL,
    SortCode nvarchar(50) NULL,
    Enabled int NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 组织机构 (Code 每级三位)
CREATE TABLE T_Organize (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    Code nvarchar(50) NULL,
    ParentID nvarchar(50) NULL,
    FullName nvarchar(100) NULL,
    ManagerID nvarchar(50) NULL,
    Phone nvarchar(50) NULL,
    DataManager nvarchar(50) NULL,
    Fax nvarchar(50) NULL,
    FaxManager nvarchar(50) NULL,
    EmailManager nvarchar(50) NULL,
    DptEmail nvarchar(50) NULL,
    Enabled int NULL,
    SortCode nvarchar(50) NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 删除时的级联语句 (StrSQL 用 @ID 取被删记录的编号)
CREATE TABLE T_Relation (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    ExcuteType int NULL,
    SourceTable nvarchar(50) NULL,
    TargetTable nvarchar(50) NULL,
    StrSQL nvarchar(max) NULL,
    Enabled int NULL,
    Description nvarchar(200) NULL,
    CreateStaff nvarchar(50) NULL
);

-- 评论
CREATE TABLE T_Comments (
    ID nvarchar(50) NOT NULL PRIMARY KEY,
    Code float NULL,
    Title nvarchar(100) NULL,
    RelationID nvarchar(50) NULL,
    Category nvarchar(50) NULL,
    Content nvarchar(max) NULL,
    author nvarchar(50) NULL,
    Email nvarchar(50) NULL,
    HomePage nvarchar(100) NULL,
    IPaddress nvarchar(50) NULL,
    Enabled int NULL,
    SortCode nvarchar(50) NULL,
    Description nvarchar(200) NULL,
    CreateStaffID nvarchar(50) NULL,
    CreateDate datetime NULL,
    ModifyStaffID nvarchar(50) NULL,
    ModifyDate datetime NULL
);

-- 公式 (BUFormula), 编号由数据库自增
CREATE TABLE T_Formula (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FullName nvarchar(50) NULL,
    Code nvarchar(50) NULL,
    Company nvarchar(100) NULL,
    Tel nvarchar(50) NULL,
    TotalSum decimal(18,2) NULL,
    Address nvarchar(200) NULL,
    CreateDate datetime NULL,
    CreateStaff nvarchar(50) NULL
);

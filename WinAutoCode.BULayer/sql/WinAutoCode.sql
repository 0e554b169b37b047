-- WinAutoCode 程序自己的数据库 (App.config 的 ConnectionString, 默认 Initial Catalog=WinAutoCode)
-- 常用代码: [Group] (GroupData, 根分组 ParentID = -1) 与 Code (CodeData)
-- RSS阅读器: RssGroup (RssGroupData, Type 为 'GROUP' 或 'RSS', 根节点 ParentID = -1)
CREATE TABLE [Group] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Category nvarchar(50) NULL,
    ParentID int NOT NULL,
    FullName nvarchar(100) NULL,
    Remark nvarchar(500) NULL
);
CREATE TABLE Code (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Title nvarchar(200) NULL,
    GroupID int NOT NULL,
    Category nvarchar(50) NULL,
    Content nvarchar(max) NULL
);
CREATE TABLE RssGroup (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FullName nvarchar(200) NULL,
    URL nvarchar(500) NULL,
    Type nvarchar(10) NULL,
    ParentID int NOT NULL
);

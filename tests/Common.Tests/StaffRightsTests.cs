/*
 * Tests the staff, role, right, module and member managers against a SQL Server database. Each
 * test first seeds rows through the small helpers, which save data objects with Save(null) and use
 * the returned ID. Staff-role links are the exception: they are written as raw SQL. The test then
 * reads the same rows back through the manager under test. Rows must be seeded before the calls
 * that depend on them: modules before rights are granted, and a role link before a staff member's
 * role rights can show up.
 */
using System;
using System.Collections;
using System.Data;
using MinoDex.Common.BULayer;
using MinoDex.Common.BULayer.Data;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// MinoDex.Common.BULayer 的员工、角色、权限、模块与会员, 在 SQL Server 替身上
    /// </summary>
    public class StaffRightsTests
    {
        /// <summary>
        /// xUnit creates a new instance of this class for every fact, so Db.Fresh() runs before
        /// each test.
        /// </summary>
        public StaffRightsTests() { Db.Fresh(); }

        /// <summary>
        /// The category defaults to empty. A staff member saved with category "Admin" is left out
        /// of GetStaffList: the list test adds two staff and gets only one row back.
        /// </summary>
        static string AddStaff(string userName, string fullName, string password, string category = "")
        {
            StaffData aStaff = new StaffData();
            aStaff.UserName = userName;
            aStaff.FullName = fullName;
            aStaff.UserPassword = password;
            aStaff.Category = category;
            aStaff.Sex = "1";
            // The birthday is set 30 years and 10 more days back, which keeps it clear of the
            // anniversary. GetListPart's Age column can then be asserted as exactly 30.
            aStaff.Birthday = DateTime.Today.AddYears(-30).AddDays(-10).ToString("yyyy-MM-dd");
            // Save(null) returns the new row's ID. Callers pass it on as the staff ID for logins,
            // role links and rights.
            return aStaff.Save(null);
        }

        static string AddRole(string fullName)
        {
            RolesData aRole = new RolesData();
            aRole.FullName = fullName;
            return aRole.Save(null);
        }

        static string AddModule(string code, string fullName, string parentID, int isMenu, int enabled = 1)
        {
            ModuleData aModule = new ModuleData();
            aModule.Code = code;
            aModule.FullName = fullName;
            aModule.ParentID = parentID;
            aModule.IsMenu = isMenu;
            // SortCode mirrors the code, so the tree built in the module test sorts in code order.
            aModule.SortCode = code;
            aModule.Enabled = enabled;
            return aModule.Save(null);
        }

        static void AddStaffRole(string staffID, string roleID)
        {
            // The link row carries the fixed description 成员. RolesManager.Getlist returns it as
            // SRDescription.
            Db.Exec("INSERT INTO T_StaffRoles (ID, RolesID, StaffID, Enabled, Description) VALUES (@ID, @RolesID, @StaffID, 1, N'成员')",
                "@ID", Guid.NewGuid().ToString("N"), "@RolesID", roleID, "@StaffID", staffID);
        }

        [Fact]
        public void StaffManager_DoLogin_ChecksPassword_AndCountsVisits()
        {
            string aID = AddStaff("zs", "张三", "123");

            StaffManager aManager = new StaffManager();
            // A successful DoLogin returns the staff ID and fills FullName on the same manager.
            Assert.Equal(aID, aManager.DoLogin("zs", "123"));
            Assert.Equal("张三", aManager.FullName);
            // Each successful login adds one to LoginCount. The second login on a fresh manager
            // takes the count from 1 to 2.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT LoginCount FROM T_Staff WHERE ID = '" + aID + "'")));
            new StaffManager().DoLogin("zs", "123");
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT LoginCount FROM T_Staff WHERE ID = '" + aID + "'")));

            // Failures throw a plain Exception. The message distinguishes a wrong password from an
            // unknown user name.
            Assert.Equal("密码错误", Assert.Throws<Exception>(() => new StaffManager().DoLogin("zs", "999")).Message);
            Assert.Equal("用户名错误", Assert.Throws<Exception>(() => new StaffManager().DoLogin("ww", "123")).Message);
        }

        [Fact]
        public void StaffManager_CheckPasswordNameAndLists()
        {
            string aID = AddStaff("zs", "张三", "123");
            AddStaff("admin", "管理员", "1", "Admin");
            StaffManager aManager = new StaffManager();

            // Check is true when the name is already used by a row other than the given ID.
            // Passing zs's own ID, or an unknown name, gives false.
            Assert.True(aManager.Check("zs", ""));
            Assert.False(aManager.Check("zs", aID));
            Assert.False(aManager.Check("ww", ""));

            Assert.True(aManager.CheckPwd(aID, "123"));
            // SetPwd replaces the password, so afterwards only the new one passes CheckPwd.
            aManager.SetPwd(aID, "456");
            Assert.False(aManager.CheckPwd(aID, "123"));
            Assert.True(aManager.CheckPwd(aID, "456"));

            Assert.Equal("张三", aManager.GetStaffName(aID));
            DataTable aList = aManager.GetStaffList().Tables[0];
            // The Admin-category staff is absent, so only 张三 is listed.
            Assert.Equal(1, aList.Rows.Count);
            Assert.Equal("张三", aList.Rows[0]["FULLNAME"]);

            // GetListPart takes a connection that the caller opens and must close.
            BaseDBCon aCon = Db.Open();
            DataTable aPart = aManager.GetListPart(aCon).Tables[0];
            aCon.Close();
            Assert.Equal(30, Convert.ToInt32(aPart.Select("ID = '" + aID + "'")[0]["Age"]));
        }

        [Fact]
        public void StaffManager_Search_ByItsFields()
        {
            // Seeds the department row that Search joins to fill DepartName.
            Db.Exec("INSERT INTO T_ItemDetails (ID, FullName, Enabled) VALUES ('D1', N'财务部', 1)");
            StaffData aStaff = new StaffData();
            aStaff.UserName = "zs";
            aStaff.FullName = "张三";
            aStaff.DepartID = "D1";
            // Sex "0" is shown as 女 in the StaffSex column of the search result.
            aStaff.Sex = "0";
            string aID = aStaff.Save(null);
            AddStaff("ls", "李四", "1");

            StaffManager aManager = new StaffManager();
            // An empty StaffQuery applies no filter and returns both staff.
            Assert.Equal(2, aManager.Search(new StaffQuery()).Tables[0].Rows.Count);
            DataRow aRow = Db.One(aManager.Search(new StaffQuery("", "张三", "", "D1", "1", "")));
            Assert.Equal("财务部", aRow["DepartName"]);
            Assert.Equal("女", aRow["StaffSex"]);
            Assert.Equal("是", aRow["IsEnabled"]);
            // "-1" in the department position leaves that field unfiltered, so user name ls alone
            // picks out one row.
            Assert.Single(aManager.Search(new StaffQuery("ls", "", "", "-1", "-1", "")).Tables[0].Rows);
            // With 0 in the fifth position nobody matches, while 1 matched zs, shown as IsEnabled
            // 是.
            Assert.Empty(aManager.Search(new StaffQuery("", "", "", "-1", "0", "")).Tables[0].Rows);
        }

        [Fact]
        public void RolesManager_SearchGetRoleAndMembers()
        {
            string aAdmin = AddRole("系统管理员");
            AddRole("操作员");
            string aStaff = AddStaff("zs", "张三", "1");
            AddStaffRole(aStaff, aAdmin);
            RolesManager aManager = new RolesManager();

            // The role name filter matches a part of the name: 管理员 finds 系统管理员 but not 操作员.
            Assert.Single(aManager.Search(new RolesQuery("管理员")).Tables[0].Rows);
            Assert.Equal(2, aManager.Search(new RolesQuery()).Tables[0].Rows.Count);
            Assert.Equal(aAdmin, Db.One(aManager.GetRole("系统管理员"))["ID"]);
            // getFullName maps a role ID back to its name.
            Assert.Equal("操作员", aManager.getFullName(aManager.GetRole("操作员").Tables[0].Rows[0]["ID"].ToString()));

            // Getlist lists the members of a role by role ID, taking its own new BaseDBCon.
            DataRow aMember = Db.One(aManager.Getlist(new BaseDBCon(), aAdmin));
            Assert.Equal("张三", aMember["FullName"]);
            Assert.Equal("成员", aMember["SRDescription"]);

            // DeleteStaffRole removes links by staff ID and returns the affected count. Afterwards
            // the role has no members.
            Assert.Equal(1, aManager.DeleteStaffRole(new BaseDBCon(), aStaff));
            Assert.Empty(aManager.Getlist(new BaseDBCon(), aAdmin).Tables[0].Rows);
        }

        [Fact]
        public void RoleRightManager_SaveGrantsAndRevokes()
        {
            // The modules share no parent ID, yet GetModules("001", "R1") returns only 001001
            // below, a granted right starting with that code.
            AddModule("001", "系统", "", 1);
            AddModule("001001", "用户", "", 1);
            AddModule("002", "报表", "", 1);
            RoleRightManager aManager = new RoleRightManager();

            // Keys are module codes and values are "Add" or "Del". Save applies each entry to the
            // role's rights.
            Hashtable aChanges = new Hashtable();
            aChanges.Add("001001", "Add");
            aChanges.Add("002", "Add");
            // "R1" needs no T_Roles row; the rights are stored against that string.
            Assert.True(aManager.Save(aChanges, "R1", "op"));
            Assert.Equal(2, aManager.GetModules("", "R1").Tables[0].Rows.Count);
            // 001 itself was never granted, so only 001001 comes back under the 001 filter.
            Assert.Equal("001001", Db.One(aManager.GetModules("001", "R1"))["MODULEID"]);

            aChanges = new Hashtable();
            aChanges.Add("002", "Del");
            // "Del" revokes 002, leaving 001001 as the single right.
            aManager.Save(aChanges, "R1", "op");
            Assert.Single(aManager.GetModules("", "R1").Tables[0].Rows);

            BaseDBCon aCon = Db.Open();
            // Delete removes the one remaining right. DeleteRoleRight with the table name named
            // explicitly then finds nothing and returns 0.
            Assert.Equal(1, aManager.Delete(aCon, "001001", "R1"));
            Assert.Equal(0, aManager.DeleteRoleRight(aCon, "T_RoleRight", "001001", "R1"));
            Assert.Empty(aManager.GetModules(aCon, "R1").Tables[0].Rows);
            aCon.Close();
        }

        [Fact]
        public void StaffRightManager_OwnAndRoleModules()
        {
            AddModule("001", "系统", "", 1);
            AddModule("002", "报表", "", 1);
            AddModule("003", "帮助", "", 1);
            string aStaff = AddStaff("zs", "张三", "1");
            // Links the staff member to R1, which is then granted 002, so 002 reaches the staff
            // member only through the role.
            AddStaffRole(aStaff, "R1");
            Hashtable aRoleRights = new Hashtable();
            aRoleRights.Add("002", "Add");
            new RoleRightManager().Save(aRoleRights, "R1", "op");
            StaffRightManager aManager = new StaffRightManager();

            Hashtable aChanges = new Hashtable();
            aChanges.Add("001", "Add");
            aChanges.Add("003", "Add");
            // The staff member's own rights become 001 and 003. The next Save revokes 003, leaving
            // own right 001 plus role right 002.
            Assert.True(aManager.Save(aChanges, aStaff, "op"));
            aChanges = new Hashtable();
            aChanges.Add("003", "Del");
            aManager.Save(aChanges, aStaff, "op");

            // GetModules merges own and role rights into one table. TYPE tells which source each
            // row came from.
            DataTable aAll = aManager.GetModules(aStaff).Tables[0];
            Assert.Equal(2, aAll.Rows.Count);
            Assert.Equal("RoleRight", aAll.Select("ModuleID = '002'")[0]["TYPE"]);
            Assert.Equal("StaffRight", aAll.Select("ModuleID = '001'")[0]["TYPE"]);
            Assert.Single(aManager.GetModules("00", aStaff).Tables[0].Rows);

            // CheckModule returns 1 when either an own right or a role right covers the module,
            // and 0 for 003, which was revoked.
            Assert.Equal(1, StaffRightManager.CheckModule(aStaff, "001"));
            Assert.Equal(1, StaffRightManager.CheckModule(aStaff, "002"));
            Assert.Equal(0, StaffRightManager.CheckModule(aStaff, "003"));

            BaseDBCon aCon = Db.Open();
            // Delete removes the own right on 001. No role grants 001, so CheckModule drops to 0.
            Assert.Equal(1, aManager.Delete(aCon, "001", aStaff));
            aCon.Close();
            Assert.Equal(0, StaffRightManager.CheckModule(aStaff, "001"));
        }

        [Fact]
        public void ModuleManager_MenusFunctionsAndMapSite()
        {
            // Builds this tree: root 001; menu 001001 and function 001002 under it; menu 001001001
            // under 001001; disabled root 002; disabled function 001003 under the root.
            string aRoot = AddModule("001", "系统", "", 1);
            string aMenu = AddModule("001001", "用户", aRoot, 1);
            AddModule("001002", "导出", aRoot, 0);
            AddModule("001001001", "密码", aMenu, 1);
            AddModule("002", "停用", "", 1, 0);
            AddModule("001003", "停用功能", aRoot, 0, 0);
            ModuleManager aManager = new ModuleManager();

            // The disabled root 002 is excluded, so 001 is the only menu root.
            Assert.Equal(aRoot, Db.One(aManager.GetMenuRootList())["ID"]);
            Assert.Equal(aMenu, Db.One(aManager.GetChildrensMenu(aRoot))["ID"]);
            // GetChildrensFun lists only the enabled non-menu children, so 导出 is the single
            // function.
            Assert.Equal("导出", Db.One(aManager.GetChildrensFun(aRoot))["FullName"]);
            // Three menus are counted: 001, 001001 and 001001001. The disabled 002 is not among
            // them.
            Assert.Equal(3, aManager.GetMenuList().Tables[0].Rows.Count);
            BaseDBCon aCon = Db.Open();
            Assert.Equal(4, aManager.GetMenuChildrens(aCon, aRoot).Tables[0].Rows.Count);
            aCon.Close();

            // The name 用户 already exists under the root, so the check returns 1. Passing that
            // row's own ID as the excluded ID gives 0.
            Assert.Equal(1, aManager.CheckExistFullName("用户", aRoot, ""));
            Assert.Equal(0, aManager.CheckExistFullName("用户", aRoot, aMenu));
            Assert.Equal(4, aManager.getAllSubFunByFunCode("001").Tables[0].Rows.Count);
            // getMapSite walks from the root down to the given code and joins the full names with
            // the separator.
            Assert.Equal("系统 > 用户 > 密码", aManager.getMapSite("001001001", " > "));
            // An unknown code gives error text instead of an exception.
            Assert.Equal("错误的PageCode,请检查!", aManager.getMapSite("0010", " > "));
            // Dropping the table comes last because earlier assertions need it.
            // getAllSubFunByFunCode then lets the database error surface.
            Db.Exec("DROP TABLE T_Module");
            Assert.ThrowsAny<Exception>(() => aManager.getAllSubFunByFunCode("001"));
        }

        [Fact]
        public void MemberManager_Search_ByItsFields()
        {
            // Seeds the member level row that the search uses for MemberLeverName.
            Db.Exec("INSERT INTO T_ItemDetails (ID, FullName) VALUES ('L1', N'金卡')");
            Db.Exec("INSERT INTO MemberCard (ID, CardNum, CreateCardDate, State, Enabled) VALUES ('C1', 'K001', '2020-05-06', '10010', 1)");
            // M1's CardNum column holds the card row's ID C1. The search matches the card's own
            // number, K001.
            Db.Exec("INSERT INTO Member (ID, Code, CardNum, MemberLever, OrganizationID, FullName, EnName, Mobile, Birthday, Enabled, CreateDate) VALUES ('M1', 'A01', 'C1', 'L1', 'O1', N'王五', 'Wang', '139', '1990-05-17', 1, getdate())");
            Db.Exec("INSERT INTO Member (ID, Code, MemberLever, OrganizationID, FullName, Enabled, CreateDate) VALUES ('M2', 'A02', 'L1', 'O1', N'赵六', 1, getdate())");
            MemberManager aManager = new MemberManager();

            // Filters: card number containing K0, level L1, organization unfiltered ("-1"), name
            // containing 王, and a birthday between 1990-01-01 and 1990-12-31. Only M1 matches.
            MemberQuery aQuery = new MemberQuery("", "K0", "L1", "-1", "王", "", "", "1990-01-01", "1990-12-31");
            DataRow aRow = Db.One(aManager.Search(aQuery));
            Assert.Equal("K001", aRow["CardCardNum"]);
            Assert.Equal("金卡", aRow["MemberLeverName"]);
            // Dates come back as yyyy-MM-dd text in the *Name columns. CreateDateName is taken
            // from the card's creation date, not from the member's getdate().
            Assert.Equal("1990-05-17", aRow["BirthdayName"]);
            Assert.Equal("2020-05-06", aRow["CreateDateName"]);
            Assert.Equal("是", aRow["IsEnabled"]);
            // Code A0 within organization O1, with level "-1" unfiltered, matches both members.
            Assert.Equal(2, aManager.Search(new MemberQuery("A0", "", "-1", "O1", "", "", "", "", "")).Tables[0].Rows.Count);
        }

        [Fact]
        public void CommandBuilder_OnRolesData_StampsCreateAndModify()
        {
            // On insert the create fields are stored. ModifyStaffID and ModifyDate stay empty even
            // though ModifyStaffID was set.
            RolesData aRole = new RolesData();
            aRole.FullName = "审核员";
            aRole.CreateStaffID = "op1";
            aRole.ModifyStaffID = "op1";
            string aID = aRole.Save(null);

            RolesData aRead = new RolesData();
            aRead.Get(null, aID);
            Assert.Equal("op1", aRead.CreateStaffID);
            Assert.Equal("", aRead.ModifyStaffID);
            Assert.NotEqual("", aRead.CreateDate);
            Assert.Equal("", aRead.ModifyDate);

            // On update CreateStaffID is not overwritten ("other" is dropped), while the modify
            // fields are stamped.
            aRead.CreateStaffID = "other";
            aRead.ModifyStaffID = "op2";
            aRead.Save(null);
            RolesData aAfter = new RolesData();
            aAfter.Get(null, aID);
            Assert.Equal("op1", aAfter.CreateStaffID);
            Assert.Equal("op2", aAfter.ModifyStaffID);
            Assert.NotEqual("", aAfter.ModifyDate);
        }
    }
}

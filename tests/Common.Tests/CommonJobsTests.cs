/*
 * Tests the common business layer's logs, exceptions, parameters, notices, reminders, item
 * details, organizations, delete cascades and formulas on a new database for each test, which the
 * constructor creates through Db.Fresh. Most tests write data through manager or data classes,
 * with a BaseDBCon from Db.Open or with null. They then read it back through list or search
 * methods, often with Db.One, which also checks that exactly one row matched. Time filters use
 * Now(minutes) so that ranges sit around the moment of the test. Dispose sets the static flags
 * LogException and EventLog back to true and false, because the exception test changes them.
 */
using System;
using System.Data;
using MinoDex.Common.BULayer;
using MinoDex.Common.BULayer.Data;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// MinoDex.Common.BULayer 的日志、异常、参数、公告、提醒、基础资料、组织、关联、公式与评论, 在 SQL Server 替身上
    /// </summary>
    public class CommonJobsTests : IDisposable
    {
        /// <summary>
        /// Fresh also points BaseConfig.ConnectionString at the new database, and every manager
        /// call in the test then uses it.
        /// </summary>
        public CommonJobsTests() { Db.Fresh(); }

        public void Dispose()
        {
            BUBaseSystemInfo.LogException = true;
            BUBaseSystemInfo.EventLog = false;
        }

        /// <summary>
        /// Returns a time offset from now as yyyy-MM-dd HH:mm:ss. For example, Now(-5) and Now(5)
        /// give a ten-minute window around rows written during the test.
        /// </summary>
        static string Now(int minutes)
        {
            return DateTime.Now.AddMinutes(minutes).ToString("yyyy-MM-dd HH:mm:ss");
        }

        [Fact]
        public void LogManager_AddListAndDeleteRange()
        {
            // Three log rows go in. Two are in the module matched by the filter whose count is 2.
            // Only the second has both M1 and S1, which the date query below expects to find
            // alone.
            LogManager.Add(null, "M1", "员工管理", "F1", "打开");
            LogManager.Add(null, "S1", "张三", "M1", "员工管理", "F2", "O1", "127.0.0.1", "保存");
            LogManager.Add(null, "S2", "李四", "M2", "报表", "F2", "O1", "127.0.0.1", "打印");
            LogManager aManager = new LogManager();
            BaseDBCon aCon = Db.Open();
            try
            {
                // This overload takes a date only. Today as yyyy/MM/dd with M1 and S1 matches just
                // the second row.
                DataRow aRow = Db.One(aManager.GetList(aCon, DateTime.Today.ToString("yyyy/MM/dd"), "M1", "S1"));
                Assert.Equal("保存", aRow["Description"]);
                Assert.Equal(3, aManager.GetList(aCon, Now(-5), Now(5), "", "").Tables[0].Rows.Count);
                Assert.Equal(2, aManager.GetList(aCon, Now(-5), Now(5), "员工", "").Tables[0].Rows.Count);
                Assert.Single(aManager.GetList(aCon, Now(-5), Now(5), "", "S2").Tables[0].Rows);
                // A window lying wholly in the future returns no rows.
                Assert.Empty(aManager.GetList(aCon, Now(5), Now(10), "", "").Tables[0].Rows);

                // The delete uses the same window and module filter as the count of 2. Both module
                // rows go, and the only row left has the description 打印.
                aManager.Delete(aCon, Now(-5), Now(5), "员工", "");
                Assert.Equal("打印", Db.One(aManager.GetList(aCon, Now(-5), Now(5), "", ""))["Description"]);
            }
            finally { aCon.Close(); }
        }

        [Fact]
        public void ExceptionManager_LogsOnlyWhenOn_AndThrowNeverThrows()
        {
            // The first call comes before LogException is set false. It writes a row and returns
            // that row's ID. The second call returns an empty string and writes nothing, which the
            // count of 1 confirms.
            BaseDBCon aCon = Db.Open();
            BUBaseSystemInfo.EventLog = true;
            string aID = ExceptionManager.LogException(aCon, "S1", "员工管理", new InvalidOperationException("出错了"));
            BUBaseSystemInfo.LogException = false;
            Assert.Equal("", ExceptionManager.LogException(aCon, "S1", "员工管理", new Exception("不记录")));
            aCon.Close();

            Assert.StartsWith("Seq_", aID);
            // Get with a null connection reads the row back by the returned ID.
            ExceptionData aData = new ExceptionData();
            aData.Get(null, aID);
            Assert.Equal("出错了", aData.Message);
            Assert.Equal("员工管理", aData.ModuleName);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(1) FROM T_Exception")));

            // With the flag back on, Throw logs a second row and returns without rethrowing.
            BUBaseSystemInfo.LogException = true;
            ExceptionManager.Throw("S1", "员工管理", new Exception("第二条"));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(1) FROM T_Exception")));
            // Points at the common_empty database. The test passes only if Throw returns on that
            // connection too. The next test's constructor sets the connection string again through
            // Db.Fresh.
            BaseConfig.ConnectionString = TestServer.ConnectionString("common_empty");
            ExceptionManager.Throw("S1", "员工管理", new Exception("无表"));
        }

        [Fact]
        public void ParameterManager_SetGetListAndSaveBatch()
        {
            BaseDBCon aCon = Db.Open();
            // The first SetParameter for a key creates a row and returns its new ID. The second
            // call for the same Mail/Smtp/System key returns 1, and Get shows the same ID with the
            // new content.
            string aNewID = new ParameterManager().SetParameter(aCon, "Mail", "Smtp", "System", "mail.example");
            new ParameterManager().SetParameter(aCon, "Mail", "Port", "System", "25");
            Assert.Equal("1", new ParameterManager().SetParameter(aCon, "Mail", "Smtp", "System", "smtp.example"));
            ParameterManager aManager = new ParameterManager();
            aManager.Get(aCon, "Mail", "Smtp", "System");
            Assert.Equal(aNewID, aManager.ID);
            Assert.Equal("smtp.example", aManager.FlagContent);
            Assert.Equal("25", aManager.GetParameter(aCon, "Mail", "Port", "System"));
            // Filtering by System and Port gives one row.
            Assert.Single(aManager.GetList(aCon, "System", "Port").Tables[0].Rows);
            aCon.Close();

            // These overloads take no connection and run after aCon is closed. GetList with System
            // and -1 returns the same two rows as the plain list.
            Assert.Equal("smtp.example", aManager.GetContent("Mail", "Smtp", "System"));
            Assert.Equal(2, aManager.GetList().Tables[0].Rows.Count);
            Assert.Equal(2, aManager.GetList("System", "-1").Tables[0].Rows.Count);
            Assert.Equal(2, aManager.GetFlagCodeList().Tables[0].Rows.Count);

            // Each batch row carries a parameter ID and new content, built as 新 plus its FlagCode.
            // This lets the two asserts after SaveBatch tell the parameters apart.
            DataTable aBatch = new DataTable();
            aBatch.Columns.Add("ID");
            aBatch.Columns.Add("Content");
            foreach (DataRow aRow in aManager.GetList().Tables[0].Rows) aBatch.Rows.Add(aRow["ID"], "新" + aRow["FlagCode"]);
            aManager.SaveBatch(aBatch);
            Assert.Equal("新Port", aManager.GetContent("Mail", "Port", "System"));
            Assert.Equal("新Smtp", aManager.GetContent("Mail", "Smtp", "System"));
            // SaveBatch must throw once the Content column is missing.
            aBatch.Columns.Remove("Content");
            Assert.ThrowsAny<Exception>(() => aManager.SaveBatch(aBatch));
        }

        /// <summary>
        /// DateTime is set equal to StartTime, and Period is a minute count given as text. For
        /// example, start -10 with Period 60 gives an end 50 minutes from now, which the search
        /// test checks.
        /// </summary>
        static void AddNotice(string title, int startMinutes, string period)
        {
            NoticeData aNotice = new NoticeData();
            aNotice.Title = title;
            aNotice.StartTime = Now(startMinutes);
            aNotice.DateTime = Now(startMinutes);
            aNotice.Period = period;
            aNotice.Promulgator = "S1";
            aNotice.Save(null);
        }

        [Fact]
        public void NoticeManager_EnabledInPeriodAndSearch()
        {
            // Staff S1 lets results show the promulgator as the FullName 张三.
            Db.Exec("INSERT INTO T_Staff (ID, FullName) VALUES ('S1', N'张三')");
            // One notice is live now (start -10, 60 minutes), one ended an hour ago (-120 + 60),
            // and one starts tomorrow. GetEnabled returns only the live one.
            AddNotice("放假 通知", -10, "60");
            AddNotice("过期通知", -120, "60");
            AddNotice("明天的通知", 24 * 60, "60");
            NoticeManager aManager = new NoticeManager();

            DataRow aRow = Db.One(aManager.GetEnabled());
            Assert.Equal("放假 通知", aRow["Title"]);
            Assert.Equal("张三", aRow["FullName"]);

            NoticeQuery aQuery = new NoticeQuery();
            // Empty filters with a single space in the last field return all three, and so does a
            // default NoticeQuery.
            aQuery.NoticeQueryInstance("", "", "", "", "", "", "", " ");
            Assert.Equal(3, aManager.Search(aQuery).Tables[0].Rows.Count);
            Assert.Equal(3, aManager.Search(new NoticeQuery()).Tables[0].Rows.Count);
            // A title fragment with its inner space and 是 in the last field selects only the live
            // notice. EndTime is compared to the minute.
            aQuery.NoticeQueryInstance("放假 通", "", "", "", "", "", "", "是");
            aRow = Db.One(aManager.Search(aQuery));
            Assert.Equal("张三", aRow["Promulgator"]);
            Assert.Equal(Convert.ToDateTime(Now(50)).ToString("yyyy-MM-dd HH:mm"), Convert.ToDateTime(aRow["EndTime"]).ToString("yyyy-MM-dd HH:mm"));
            // 否 returns only the expired notice and leaves out the future one, which 是 also left
            // out.
            aQuery.NoticeQueryInstance("", "", "", "", "", "", "", "否");
            Assert.Equal("过期通知", Db.One(aManager.Search(aQuery))["Title"]);
        }

        [Fact]
        public void RemindManager_AddAndSearch()
        {
            BaseDBCon aCon = Db.Open();
            // Judging by the asserts, the second argument ends up as Title and the third as
            // Content, and the last one is the category that the filter below uses.
            RemindManager.Add(aCon, "交报表", "周五前", "S1", "工作");
            RemindManager.Add(aCon, "生日", "张三", "S1", "个人");
            aCon.Close();
            RemindManager aManager = new RemindManager();
            RemindQuery aQuery = new RemindQuery();
            // An empty title, a window around now and the category 工作 match only the first
            // reminder.
            aQuery.RemindQueryInstance("", Now(-5), Now(5), "工作");
            Assert.Equal("交报表", Db.One(aManager.Search(aQuery))["Title"]);
            // A title fragment alone matches the second reminder.
            aQuery.RemindQueryInstance("生", "", "", "");
            Assert.Equal("张三", Db.One(aManager.Search(aQuery))["Content"]);
            // A start time of Now(5) excludes both reminders, because both were added before it.
            aQuery.RemindQueryInstance("", Now(5), "", "");
            Assert.Empty(aManager.Search(aQuery).Tables[0].Rows);
        }

        /// <summary>
        /// Saves with a null connection and returns Save's result. The callers use that result as
        /// the item's ID for parent links and lookups.
        /// </summary>
        static string AddItem(string parentID, string categoryID, string code, string fullName, int canDelete)
        {
            ItemDetailsData aItem = new ItemDetailsData();
            aItem.ParentID = parentID;
            aItem.CategoryID = categoryID;
            aItem.Code = code;
            aItem.FullName = fullName;
            aItem.CanDelete = canDelete;
            return aItem.Save(null);
        }

        [Fact]
        public void ItemDetailsManager_CategoriesDetailsAndChecks()
        {
            // One category row has an empty ParentID, with two detail rows under it. Only D01 has
            // CanDelete set to 1.
            string aCategory = AddItem("", "Dept", "D", "部门", 0);
            string aDetail = AddItem(aCategory, "Dept", "D01", "财务部", 1);
            AddItem(aCategory, "Dept", "D02", "人事部", 0);
            ItemDetailsManager aManager = new ItemDetailsManager();

            Assert.Equal("部门", Db.One(aManager.GetItemDetailsManager("Dept", "", "", "1"))["FullName"]);
            // A default ItemDetailQuery returns the two detail rows. GetList for Dept also counts
            // the category row, which makes 3.
            Assert.Equal(2, aManager.GetItemDetails(new ItemDetailQuery()).Tables[0].Rows.Count);
            // Filtering by 财务 finds D01, whose CanDelete of 1 is shown as 是.
            Assert.Equal("是", Db.One(aManager.GetItemDetails(new ItemDetailQuery("", "财务", "1")))["IsCanDelete"]);
            Assert.Equal(3, aManager.GetList("Dept").Tables[0].Rows.Count);
            // GetCategoryName on a detail returns the category's ID as Save gave it, not its
            // FullName.
            Assert.Equal(aCategory, aManager.GetCategoryName(aDetail));
            Assert.Equal("财务部", aManager.GetOrganizationName(aDetail));
            Assert.True(aManager.CheckCodeExists("D02"));
            Assert.False(aManager.CheckCodeExists("D09"));
            Assert.True(aManager.GetIsCanDelete("SELECT COUNT(1) FROM T_ItemDetails WHERE Code = 'D01' "));
            Assert.False(aManager.GetIsCanDelete("SELECT COUNT(1) FROM T_ItemDetails WHERE Code = 'D02' "));
        }

        [Fact]
        public void OrganizeManager_NextCodesAndNames()
        {
            // The codes traced here grow by three digits per level. An empty parent gives 001.
            // Under the root 001, the next child is 001001, then 001002 once that child is saved.
            BaseDBCon aCon = Db.Open();
            OrganizeManager aManager = new OrganizeManager();
            Assert.Equal("001", aManager.GetShortCode(aCon, ""));
            OrganizeData aRoot = new OrganizeData();
            aRoot.Code = "001";
            aRoot.FullName = "总公司";
            string aRootID = aRoot.Save(aCon);
            Assert.Equal("001001", aManager.GetShortCode(aCon, aRootID));
            OrganizeData aChild = new OrganizeData();
            aChild.Code = "001001";
            aChild.ParentID = aRootID;
            aChild.FullName = "分公司";
            aChild.Save(aCon);
            Assert.Equal("001002", aManager.GetShortCode(aCon, aRootID));
            // GetCode with the connection returns 1002. GetCode("1002") pads it with zeros to six
            // digits, giving 001002.
            Assert.Equal("1002", aManager.GetCode(aCon));
            Assert.Equal("001002", aManager.GetCode("1002"));
            Assert.Equal(2, aManager.GetOrganizeName(aCon, new DataSet()).Tables[0].Rows.Count);
            aCon.CommitTransaction();
            aCon.Close();
        }

        [Fact]
        public void RelationManager_DeletedRunsCascade()
        {
            // Two of the three links are for role R1, so the cascade for R1 must remove exactly
            // two rows.
            Db.Exec("INSERT INTO T_StaffRoles (ID, RolesID, StaffID, Enabled) VALUES ('1', 'R1', 'S1', 1)");
            Db.Exec("INSERT INTO T_StaffRoles (ID, RolesID, StaffID, Enabled) VALUES ('2', 'R1', 'S2', 1)");
            Db.Exec("INSERT INTO T_StaffRoles (ID, RolesID, StaffID, Enabled) VALUES ('3', 'R2', 'S1', 1)");
            // The rule ties T_Roles to StrSQL. When Deleted runs, @ID takes the key being deleted.
            RelationData aRelation = new RelationData();
            aRelation.SourceTable = "T_Roles";
            aRelation.TargetTable = "T_StaffRoles";
            aRelation.StrSQL = "DELETE FROM T_StaffRoles WHERE RolesID = @ID";
            aRelation.Save(null);
            RelationManager aManager = new RelationManager();

            BaseDBCon aCon = Db.Open();
            // GetRelation finds the rule for T_Roles and nothing yet for T_Staff.
            Assert.Equal("T_StaffRoles", Db.One(aManager.GetRelation(aCon, "T_Roles", "0"))["TargetTable"]);
            Assert.Empty(aManager.GetRelation(aCon, "T_Staff", "0").Tables[0].Rows);
            aCon.Close();
            // Deleted returns 2, the rows removed by the rule, which leaves the R2 link as the
            // only row.
            Assert.Equal(2, aManager.Deleted("T_Roles", "R1"));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(1) FROM T_StaffRoles")));

            // This second rule names T_StaffRole rather than T_StaffRoles, and Deleted for T_Staff
            // is expected to throw.
            aRelation = new RelationData();
            aRelation.SourceTable = "T_Staff";
            aRelation.TargetTable = "T_StaffRole";
            aRelation.StrSQL = "DELETE FROM T_StaffRole WHERE StaffID = @ID";
            aRelation.Save(null);
            Assert.ThrowsAny<Exception>(() => aManager.Deleted("T_Staff", "S1"));
        }

        [Fact]
        public void BUFormula_AddGetUpdateListDelete()
        {
            BaseDBCon aCon = Db.Open();
            BUFormula aFormula = new BUFormula();
            aFormula.FullName = "运费";
            aFormula.Code = "F01";
            aFormula.Company = "物流";
            aFormula.CreateDate = "2024-01-02";
            // Add returns 1 for the inserted row. The ID is then read from the list, because Add
            // does not return it.
            Assert.Equal(1, aFormula.Add(aCon, aFormula));
            string aID = Db.One(aFormula.GetList(aCon))["ID"].ToString();

            BUFormula aRead = new BUFormula();
            aRead.Get(aCon, aID);
            Assert.Equal("物流", aRead.Company);
            aRead.Tel = "123";
            Assert.Equal(1, aRead.Update(aCon, aRead));
            Assert.Equal("123", Db.One(aRead.GetDetailList(aCon, "T_Formula"))["Tel"]);
            // The using block disposes the reader before aCon runs more commands.
            using (IDataReader aReader = aRead.GetListByReader(aCon))
            {
                Assert.True(aReader.Read());
                Assert.Equal("F01", aReader["Code"]);
            }
            // A table name carrying extra SQL must raise ArgumentException.
            Assert.Throws<ArgumentException>(() => aRead.GetDetailList(aCon, "T_Formula; DROP TABLE T_Formula"));
            // Delete returns 1, and the list is empty afterwards.
            Assert.Equal(1, aRead.Delete(aCon, aID));
            Assert.Empty(aRead.GetList(aCon).Tables[0].Rows);
            aCon.Close();
        }
    }
}

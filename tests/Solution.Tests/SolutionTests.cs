/*
 * Each test drives the real main form against its own database on the test server. xUnit builds a
 * new instance per test, so every test gets a fresh frmMain and a random database name, and
 * Dispose closes the form and resets Glob.Solution. Press clicks a ribbon or menu item by field
 * name, Click presses a child form's button, and Child finds the newest MDI child of a type. Both
 * clicks run under Ui.Dismiss, so tests read prompts from Ui.Messages. Results are checked in the
 * UI, in Solution.xml through SolutionManager, and on the server through TestServer and Columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Tests;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;

namespace Solution.Tests
{
    /// <summary>
    /// 问题 7、9、10: 经真实的主窗体打开方案、查询窗口和表设计, 数据库是 SQL Server 替身
    /// </summary>
    public class SolutionTests : IDisposable
    {
        /// <summary>
        /// Field initializers run once per test instance, so each test opens its own main form with
        /// no solution.
        /// </summary>
        private readonly frmMain myMain = Ui.Open();
        /// <summary>
        /// A fixed letter followed by eight GUID hex characters gives each test its own database on
        /// the shared server.
        /// </summary>
        private readonly string myDb = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose()
        {
            myMain.Close();
            myMain.Dispose();
            // Glob.Solution is static, so it is reset here to keep one test's solution out of the
            // next.
            Glob.Solution = new SolutionManager();
        }

        /// <summary>
        /// 单击主窗体的功能区项或菜单项 (PerformClick), 等排队的工作做完; 消息框的文字在 Ui.Messages
        /// </summary>
        private void Press(string paramItem)
        {
            object aItem = Ui.Get<object>(myMain, paramItem);
            Ui.Dismiss(() =>
            {
                // The field may be a bar item or a menu item, so the parameterless PerformClick is
                // found by reflection instead of through a shared type. Settle then lets work the
                // click queued with BeginInvoke finish while Dismiss is still answering dialogs.
                aItem.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(aItem, null);
                Ui.Settle(myMain);
            });
        }

        private void Click(Form paramForm, string paramButton)
        {
            Ui.Dismiss(() =>
            {
                Ui.Get<Button>(paramForm, paramButton).PerformClick();
                Ui.Settle(myMain);
            });
        }

        private T Child<T>() where T : Form
        {
            // LastOrDefault returns the most recently opened window of that type, or null when
            // none is open.
            return myMain.MdiChildren.OfType<T>().LastOrDefault();
        }

        private DataTable Columns(string paramTable)
        {
            BaseDBCon aCon = new BaseDBCon(TestServer.ConnectionString(myDb));
            aCon.Open();
            // GetColumns takes the table's object id as a string, read with OBJECT_ID on a
            // separate connection. The first result table has one row per column, headed by names
            // such as 主键, 允许空 and 字段说明.
            DataTable aTable = BUDBCenter.GetColumns(aCon, null, TestServer.Scalar(myDb, "SELECT OBJECT_ID(N'" + paramTable + "')").ToString()).Tables[0];
            aCon.Close();
            return aTable;
        }

        private BarItem MenuItem(string paramCaption)
        {
            BarSubItem aMenu = Ui.Get<BarSubItem>(myMain, "menuSolution");
            // Returns the first item whose caption matches, or null when the solution menu has no
            // such name.
            for (int i = 0; i < aMenu.ItemLinks.Count; i++)
            {
                if (aMenu.ItemLinks[i].Item.Caption == paramCaption)
                    return aMenu.ItemLinks[i].Item;
            }
            return null;
        }

        private static string SavedName(string paramId)
        {
            // A fresh manager loads the entry back by ID, so the result shows what was saved
            // rather than the in-memory Glob.Solution.
            SolutionManager aSolution = new SolutionManager();
            aSolution.getSolution(paramId);
            return aSolution.FullName;
        }

        [Fact]
        public void NewSolution_SavesToXmlAndMenu_RefusesEmptyAndDuplicateName()
        {
            // 第一次使用: 还没有 Solution.xml
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            // Because the file is gone, the refused save can be checked by the file still not
            // existing, and the final single-row check counts only this test's solution.
            Press("btnNewSolution");
            frmSolution aForm = Child<frmSolution>();
            Assert.Equal("frmSolution", aForm.Name);
            Click(aForm, "btnSave");
            Assert.Equal("方案名称不能为空", Ui.Messages.Last());
            Assert.False(File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml"));

            string aName = "新方案_" + myDb;
            Ui.Get<Control>(aForm, "txtFullName").Text = aName;
            Ui.Get<Control>(aForm, "txtDataBase").Text = myDb;
            Ui.Get<Control>(aForm, "txtNameSpace").Text = "Demo";
            Click(aForm, "btnSave");
            Assert.Equal("保存成功", Ui.Messages.Last());
            // Select filters the saved list by name, and Single fails if the save wrote the row
            // zero times or twice.
            DataRow aRow = new SolutionManager().getList().Tables[0].Select("FullName='" + aName + "'").Single();
            Assert.Equal("Demo", aRow["NameSpace"]);
            Assert.Equal(myDb, aRow["DataBase"]);
            Assert.NotNull(MenuItem(aName));

            aForm.Close();
            Press("btnNewSolution");
            aForm = Child<frmSolution>();
            Ui.Get<Control>(aForm, "txtFullName").Text = aName;
            Click(aForm, "btnSave");
            Assert.Equal("方案名称 " + aName + " 已经存在", Ui.Messages.Last());
            // The duplicate name is refused, so the list still holds only the entry saved above.
            Assert.Single(new SolutionManager().getList().Tables[0].Rows);
        }

        [Fact]
        public void OpenSolution_AsksClosesOldWindowsFillsTreesAndStatus()
        {
            // The table is created before the solution opens so that it appears in the object tree
            // when the tree loads.
            TestServer.Execute(myDb, "CREATE TABLE T_Open (ID int NOT NULL PRIMARY KEY)");
            Ui.OpenSolution(myMain, myDb);
            Press("btnSearch");
            Assert.NotNull(Child<FrmSqlCode>());

            // Opening a second solution while a query window is open has to prompt exactly once,
            // close that window, and switch Glob.Solution and the status caption to the new
            // solution.
            SolutionManager aSecond = Ui.OpenSolution(myMain, myDb);
            Assert.Contains("打开新方案会关闭已经打开的方案", Ui.Messages.Single());
            Assert.Null(Child<FrmSqlCode>());
            Assert.Equal(aSecond.ID, Glob.Solution.ID);
            Assert.Equal("当前方案:" + aSecond.FullName, Ui.Get<BarItem>(myMain, "txtSolution").Caption);
            TreeList aTree = Ui.Get<TreeList>(myMain, "treeList1");
            // Tables appear as children of the tree's first root node.
            Assert.NotNull(Ui.Node(aTree.Nodes[0].Nodes, "T_Open"));
        }

        [Fact]
        public void CurrentSolution_SavesChangeToXmlAndGlob()
        {
            SolutionManager aSolution = Ui.OpenSolution(myMain, myDb);
            Press("btnCurrentSolution");
            frmSolution aForm = Child<frmSolution>();
            Assert.Equal("方案管理", aForm.Text);
            Assert.Equal(aSolution.FullName, Ui.Get<Control>(aForm, "txtFullName").Text);
            Ui.Get<Control>(aForm, "txtFullName").Text = aSolution.FullName + "改";
            // The ticked checkbox is stored as the string "1" in CreateBUDir.
            Ui.Get<CheckBox>(aForm, "chkCreateBUDir").Checked = true;
            Click(aForm, "btnSave");
            // Checked both in the saved entry and in Glob.Solution, so the edit has to reach the
            // file as well as the running session.
            Assert.Equal(aSolution.FullName + "改", SavedName(aSolution.ID));
            Assert.Equal(aSolution.FullName + "改", Glob.Solution.FullName);
            Assert.Equal("1", Glob.Solution.CreateBUDir);
        }

        [Fact]
        public void DeleteCurrentSolution_LeavesXmlMenuAndItsWindows()
        {
            // Starting without the file makes the saved list empty once the single solution is
            // deleted.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            SolutionManager aSolution = Ui.OpenSolution(myMain, myDb);
            Press("btnCurrentSolution");
            // Dismiss answers OK to the delete confirmation, and its text is then the last
            // message.
            Click(Child<frmSolution>(), "btnDelete");
            Assert.Contains("是否删除方案", Ui.Messages.Last());
            Assert.Empty(new SolutionManager().getList().Tables[0].Rows);
            Assert.Null(MenuItem(aSolution.FullName));
            Assert.Null(Child<frmSolution>());
            Assert.Equal("", Glob.Solution.ID);
        }

        [Fact]
        public void SolutionManager_StripsPrefixesAndMakesLayerFolders()
        {
            SolutionManager aSolution = new SolutionManager();
            // Prefixes are separated by a vertical bar and getClassName strips a matching one:
            // tb_User gives User and T_Order gives Order.
            aSolution.ClassDelFiled = "tb_|T_";
            aSolution.SaveDir = Path.Combine(Path.GetTempPath(), myDb) + "/";
            aSolution.CreateBUDir = "1";
            Assert.Equal("User", aSolution.getClassName("tb_User"));
            Assert.Equal("Order", aSolution.getClassName("T_Order"));
            // getBUDir returns a backslash-separated relative path and also creates that folder
            // under SaveDir.
            Assert.Equal("BULayer\\User\\", aSolution.getBUDir("User"));
            Assert.True(Directory.Exists(aSolution.SaveDir + "BULayer/User"));
            // While CreateUIDir is unset, getUIDir returns an empty path and creates nothing. Once
            // it is "1", the same call creates UILayer/User.
            Assert.Equal("", aSolution.getUIDir("User"));
            aSolution.CreateUIDir = "1";
            aSolution.getUIDir("User");
            Assert.True(Directory.Exists(aSolution.SaveDir + "UILayer/User"));
            Directory.Delete(aSolution.SaveDir, true);
        }

        /// <summary>
        /// 在查询窗口里执行: 按 执行 按钮, 或按它的快捷键 F5
        /// </summary>
        private FrmSqlCode Run(FrmSqlCode paramForm, string paramSql, bool paramF5 = false)
        {
            // The text goes straight into the editor field. Activate makes this the active MDI
            // child, so the execute button and F5 apply to this window.
            paramForm.txtEditor.Text = paramSql;
            paramForm.Activate();
            // ProcessCmdKey is invoked by reflection with an empty Message, so only the key value
            // reaches the main form's shortcut handling.
            if (paramF5)
                Ui.Dismiss(() => Ui.Call(myMain, "ProcessCmdKey", new Message(), Keys.F5));
            else
                Press("barButtonItem1");
            return paramForm;
        }

        /// <summary>
        /// Walks the control tree depth first in Controls order and collects each grid's
        /// DataSource. Result grids therefore come back in layout order, and an empty list means no
        /// result grid exists.
        /// </summary>
        private static List<DataTable> Grids(Control paramControl)
        {
            List<DataTable> aList = new List<DataTable>();
            foreach (Control aChild in paramControl.Controls)
            {
                if (aChild is GridControl)
                    aList.Add((DataTable)((GridControl)aChild).DataSource);
                aList.AddRange(Grids(aChild));
            }
            return aList;
        }

        private static string Message(Form paramForm)
        {
            return Ui.Get<Control>(paramForm, "txtMessage").Text;
        }

        [Fact]
        public void NewQuery_NeedsSolution_OpensEmptyWindow()
        {
            Press("btnSearch");
            Assert.Equal("请先打开方案", Ui.Messages.Last());
            Assert.Null(Child<FrmSqlCode>());
            Ui.OpenSolution(myMain, myDb);
            Press("menuSearch");
            Assert.Equal("", Child<FrmSqlCode>().txtEditor.Text);
            Press("btnSearch");
            Assert.Equal(2, myMain.MdiChildren.OfType<FrmSqlCode>().Count());
        }

        [Fact]
        public void ExecuteSql_CreatesInsertsAndShowsEachResultSet()
        {
            Ui.OpenSolution(myMain, myDb);
            Press("btnSearch");
            // The batch creates, fills and queries T_Q. The final SELECT returns two rows, which
            // is the count the message is checked for.
            FrmSqlCode aForm = Run(Child<FrmSqlCode>(), "CREATE TABLE T_Q (ID int NOT NULL, Name nvarchar(20) NULL)\r\n"
                + "INSERT INTO T_Q (ID, Name) VALUES (1, N'甲')\r\nINSERT INTO T_Q (ID, Name) VALUES (2, N'乙')\r\nSELECT ID, Name FROM T_Q ORDER BY ID");
            string aMessage = Message(aForm);
            Assert.Contains("(2 行受影响)", aMessage);
            // 刷新 不再执行一遍窗口里的语句
            Press("btnRefresh");
            Assert.Equal(aMessage, Message(aForm));
            // Single requires exactly one result grid because only the last statement returns
            // rows. ORDER BY ID puts the second insert at index 1.
            DataTable aResult = Grids(aForm).Single();
            Assert.Equal("乙", aResult.Rows[1]["Name"]);
            // 结果页显示在前面
            Assert.True(Ui.Get<DevExpress.XtraTab.XtraTabControl>(aForm, "tabResult").SelectedTabPage.Visible);
            // Two SELECTs separated by a semicolon give two grids in statement order: first the
            // name for ID 1, then the count 2.
            Run(aForm, "SELECT Name FROM T_Q WHERE ID = 1; SELECT COUNT(*) FROM T_Q");
            List<DataTable> aGrids = Grids(aForm);
            Assert.Equal(2, aGrids.Count);
            Assert.Equal("甲", aGrids[0].Rows[0][0]);
            Assert.Equal(2, Convert.ToInt32(aGrids[1].Rows[0][0]));
        }

        [Fact]
        public void ExecuteSql_WrongStatementShowsServerErrorAndStaysUsable()
        {
            Ui.OpenSolution(myMain, myDb);
            Press("btnSearch");
            FrmSqlCode aForm = Run(Child<FrmSqlCode>(), "SELECT 1 AS A");
            Ui.Get<XtraTabControl>(aForm, "tabResult").SelectedTabPage = Ui.Get<XtraTabPage>(aForm, "tabMessage");
            // The missing table makes the server report an error that names it, and no grid
            // remains from the earlier SELECT.
            Run(aForm, "SELECT * FROM T_NoSuchTable");
            Assert.Contains("T_NoSuchTable", Message(aForm));
            Assert.Empty(Grids(aForm));
            // Passing true runs the batch through F5 instead of the toolbar button, and shows that
            // the window still executes after an error.
            Run(aForm, "SELECT 5 AS N", true);
            Assert.Equal(5, Convert.ToInt32(Grids(aForm).Single().Rows[0]["N"]));
        }

        private static DataTable Design(frmTableEdit paramForm)
        {
            // The designer grid is bound to a DataTable, so the test edits the design by changing
            // this table's rows.
            return (DataTable)Ui.Get<GridControl>(paramForm, "gridControl1").DataSource;
        }

        [Fact]
        public void NewTable_CreatesKeyIdentityTypesAndDescription()
        {
            Ui.OpenSolution(myMain, myDb);
            Press("btnNewTable");
            frmTableEdit aForm = Child<frmTableEdit>();
            Ui.Get<Control>(aForm, "txtTableName").Text = "T_New";
            DataTable aDesign = Design(aForm);
            // Values follow the designer's columns. The assertions show name, type and length
            // first, then decimal places fourth, allow-null fifth, key sixth, identity seventh and
            // description ninth, with √ as the ticked value.
            aDesign.Rows.Add("ID", "int", "", "", "", "√", "√", "", "");
            aDesign.Rows.Add("Name", "nvarchar", "50", "", "", "", "", "", "名称");
            aDesign.Rows.Add("Born", "datetime", "", "", "√", "", "", "", "");
            Click(aForm, "btnSave");
            Assert.Equal("保存成功", Ui.Messages.Last());
            // After the first save the form switches to editing the new table, as its caption
            // shows.
            Assert.Equal("修改表结构--T_New", aForm.Text);
            TreeList aTree = Ui.Get<TreeList>(myMain, "treeList1");
            Assert.NotNull(Ui.Node(aTree.Nodes[0].Nodes, "T_New"));
            // Columns reads the definition back from the server, one row per column in table
            // order.
            DataTable aColumns = Columns("T_New");
            Assert.Equal("√", aColumns.Rows[0]["主键"]);
            Assert.Equal("√", aColumns.Rows[0]["标识"]);
            Assert.Equal("nvarchar", aColumns.Rows[1]["类型"]);
            Assert.Equal("50", aColumns.Rows[1]["长度"].ToString());
            Assert.Equal("名称", aColumns.Rows[1]["字段说明"]);
            Assert.Equal("", aColumns.Rows[1]["允许空"]);
            Assert.Equal("datetime", aColumns.Rows[2]["类型"]);
            Assert.Equal("√", aColumns.Rows[2]["允许空"]);
        }

        [Fact]
        public void EditTable_AddsChangesAndDropsColumnsAndDescription()
        {
            TestServer.Execute(myDb, "CREATE TABLE T_Edit (ID int NOT NULL PRIMARY KEY, Name nvarchar(20) NULL, Old int NULL, Memo nvarchar(10) NULL)");
            // The extended property gives Memo an existing description for the designer to load
            // and then replace.
            TestServer.Execute(myDb, "EXEC sp_addextendedproperty N'MS_Description', N'旧说明', N'SCHEMA', N'dbo', N'TABLE', N'T_Edit', N'COLUMN', N'Memo'");
            Ui.OpenSolution(myMain, myDb);
            // T_Edit is the only table in this fresh database, so it is the first node under the
            // first root.
            Ui.MenuClick(myMain, "treeList1", Ui.Get<TreeList>(myMain, "treeList1").Nodes[0].Nodes[0], "修改表结构ToolStripMenuItem");
            frmTableEdit aForm = Child<frmTableEdit>();
            Assert.Equal("修改表结构--T_Edit", aForm.Text);
            DataTable aDesign = Design(aForm);
            aDesign.Rows[1]["长度"] = "100";
            // Delete keeps the row in the DataTable and marks it deleted. Memo stays at index 3
            // and the new Price row lands at index 4.
            aDesign.Rows[2].Delete();
            aDesign.Rows[3]["字段说明"] = "新说明";
            aDesign.Rows.Add("Price", "decimal", "18", "2", "√", "", "", "", "价格");
            // 已有字段的 默认值、主键、标识 不能编辑, 新加的字段可以
            GridControl aGrid = Ui.Get<GridControl>(aForm, "gridControl1");
            // Existing rows refuse changes: Space on row 0's key cell leaves it ticked, and row
            // 1's default cell will not enter edit mode.
            aGrid.CurrentCell = aGrid.Rows[0].Cells["col主键"];
            Ui.Call(aGrid, "OnKeyDown", new KeyEventArgs(Keys.Space));
            Assert.Equal("√", aDesign.Rows[0]["主键"]);
            aGrid.CurrentCell = aGrid.Rows[1].Cells["col默认值"];
            Assert.False(aGrid.BeginEdit(false));
            // The grid hides the deleted row, so grid row 3 is Price, the same field that table
            // row 4 holds.
            aGrid.CurrentCell = aGrid.Rows[3].Cells["col默认值"];
            Assert.True(aGrid.BeginEdit(false));
            aGrid.CancelEdit();
            aGrid.CurrentCell = aGrid.Rows[3].Cells["col主键"];
            Ui.Call(aGrid, "OnKeyDown", new KeyEventArgs(Keys.Space));
            Assert.Equal("", aDesign.Rows[4]["主键"]);
            Click(aForm, "btnSave");
            Assert.Equal("保存成功", Ui.Messages.Last());
            DataTable aColumns = Columns("T_Edit");
            // Old is gone and Price is appended after the existing columns.
            Assert.Equal(new[] { "ID", "Name", "Memo", "Price" }, aColumns.Rows.Cast<DataRow>().Select(r => r["字段名"].ToString()).ToArray());
            Assert.Equal("100", aColumns.Rows[1]["长度"].ToString());
            Assert.Equal("新说明", aColumns.Rows[2]["字段说明"]);
            Assert.Equal("decimal", aColumns.Rows[3]["类型"]);
            // Length and decimal places are compared through ToString because they are not read
            // back as strings.
            Assert.Equal("2", aColumns.Rows[3]["小数位"].ToString());
            Assert.Equal("价格", aColumns.Rows[3]["字段说明"]);
        }

        [Fact]
        public void TableEdit_NoNameNoColumnsOrRefusedStatementChangesNothing()
        {
            Ui.OpenSolution(myMain, myDb);
            Press("btnNewTable");
            frmTableEdit aForm = Child<frmTableEdit>();
            DataTable aDesign = Design(aForm);
            // The first save has a column but no name and the second has a name but no columns, so
            // each check is reached on its own.
            aDesign.Rows.Add("ID", "int", "", "", "", "√", "", "", "");
            Click(aForm, "btnSave");
            Assert.Equal("请输入表名", Ui.Messages.Last());
            Ui.Get<Control>(aForm, "txtTableName").Text = "T_Bad";
            aDesign.Rows.Clear();
            Click(aForm, "btnSave");
            Assert.Equal("请添加字段", Ui.Messages.Last());
            aDesign.Rows.Add("ID", "int", "", "", "", "√", "", "", "");
            // Two columns named ID pass the form's own checks but are refused when the statement
            // runs. The caption staying 新建表 shows that the form did not switch to edit mode.
            aDesign.Rows.Add("ID", "int", "", "", "√", "", "", "", "");
            Click(aForm, "btnSave");
            Assert.StartsWith("保存表结构出错:", Ui.Messages.Last());
            Assert.Equal("新建表", aForm.Text);
            // OBJECT_ID gives NULL for a missing table and ExecuteScalar returns that as DBNull,
            // which shows no table was created.
            Assert.Equal(DBNull.Value, TestServer.Scalar(myDb, "SELECT OBJECT_ID(N'T_Bad')"));
        }
    }
}

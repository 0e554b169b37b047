using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solution.Tests
{
    /// <summary>
    /// 问题 7、9、10: 经真实的主窗体打开方案、查询窗口和表设计, 数据库是 SQL Server 替身
    /// </summary>
    public class SolutionTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private readonly frmMain myMain;
        private readonly List<string> myMessages = new List<string>();
        private readonly System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();
        private readonly string myDb = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SolutionTests()
        {
            Glob.Solution = new SolutionManager();
            // 模态消息框由计时器记下内容并按 确定 关闭
            myTimer.Interval = 50;
            myTimer.Tick += delegate
            {
                foreach (Form aForm in new ArrayList(Application.OpenForms))
                {
                    FieldInfo aText = aForm.GetType().GetField("msgbox_text", Any);
                    if (aText != null && aForm.Visible)
                    {
                        myMessages.Add((string)aText.GetValue(aForm));
                        aForm.DialogResult = DialogResult.OK;
                    }
                }
            };
            myTimer.Start();
            myMain = new frmMain();
            myMain.Show();
            Pump();
        }

        public void Dispose()
        {
            myTimer.Stop();
            myMain.Close();
            myMain.Dispose();
            Glob.Solution = new SolutionManager();
        }

        private static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static object Field(object paramObj, string paramName)
        {
            return paramObj.GetType().GetField(paramName, Any).GetValue(paramObj);
        }

        /// <summary>
        /// 单击主窗体的功能区项或菜单项 (PerformClick)
        /// </summary>
        private void Press(object paramItem)
        {
            if (paramItem is string)
                paramItem = Field(myMain, (string)paramItem);
            paramItem.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(paramItem, null);
            Pump();
        }

        /// <summary>
        /// 在表树的第一个表上打开右键菜单
        /// </summary>
        private void TreeMenu()
        {
            TreeList aTree = (TreeList)Field(myMain, "treeList1");
            aTree.FocusedNode = aTree.Nodes[0].Nodes[0];
            Pump();
            ContextMenuStrip aMenu = (ContextMenuStrip)Field(myMain, "contextMenuStrip1");
            // Mono 在 Opening 之后才设置 SourceControl (.NET 在之前): 先设好
            typeof(ContextMenuStrip).GetField("source_control", Any).SetValue(aMenu, aTree);
            aMenu.Show(aTree, new System.Drawing.Point(5, 5));
            Pump();
            aMenu.Close();
        }

        private void Click(Form paramForm, string paramButton)
        {
            ((Control)Field(paramForm, paramButton)).GetType().GetMethod("PerformClick").Invoke(Field(paramForm, paramButton), null);
            Pump();
        }

        private T Child<T>() where T : Form
        {
            return myMain.MdiChildren.OfType<T>().LastOrDefault();
        }

        private BaseDBCon Db()
        {
            BaseDBCon aCon = new BaseDBCon(TestServer.ConnectionString(myDb));
            aCon.Open();
            return aCon;
        }

        private DataTable Columns(string paramTable)
        {
            BaseDBCon aCon = Db();
            DataTable aTable = BUDBCenter.GetColumns(aCon, null, aCon.ExecuteScalar("SELECT OBJECT_ID(N'" + paramTable + "')").ToString()).Tables[0];
            aCon.Close();
            return aTable;
        }

        /// <summary>
        /// 一个指向本测试库的方案, 写入 Solution.xml
        /// </summary>
        private SolutionManager AddSolution()
        {
            SqlConnectionStringBuilder aBuilder = new SqlConnectionStringBuilder(TestServer.ConnectionString(myDb));
            SolutionManager aSolution = new SolutionManager();
            aSolution.FullName = "方案_" + myDb + Guid.NewGuid().ToString("N").Substring(0, 4);
            aSolution.DBType = "SQLSERVER";
            aSolution.DBServer = aBuilder.DataSource;
            aSolution.DataBase = myDb;
            aSolution.DBUser = aBuilder.UserID;
            aSolution.DBPwd = aBuilder.Password;
            Assert.NotEqual("", aSolution.Add(null));
            return aSolution;
        }

        private BarItem MenuItem(string paramCaption)
        {
            BarSubItem aMenu = (BarSubItem)Field(myMain, "menuSolution");
            for (int i = 0; i < aMenu.ItemLinks.Count; i++)
            {
                if (aMenu.ItemLinks[i].Item.Caption == paramCaption)
                    return aMenu.ItemLinks[i].Item;
            }
            return null;
        }

        private SolutionManager OpenSolution()
        {
            SolutionManager aSolution = AddSolution();
            myMain.LoadSolution();
            Press(MenuItem(aSolution.FullName));
            return aSolution;
        }

        private static string SavedName(string paramId)
        {
            SolutionManager aSolution = new SolutionManager();
            aSolution.getSolution(paramId);
            return aSolution.FullName;
        }

        [Fact]
        public void NewSolution_SavesToXmlAndMenu_RefusesEmptyAndDuplicateName()
        {
            // 第一次使用: 还没有 Solution.xml
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            Press("btnNewSolution");
            frmSolution aForm = Child<frmSolution>();
            Assert.Equal("frmSolution", aForm.Name);
            Click(aForm, "btnSave");
            Assert.Equal("方案名称不能为空", myMessages.Last());
            Assert.False(File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml"));

            string aName = "新方案_" + myDb;
            ((Control)Field(aForm, "txtFullName")).Text = aName;
            ((Control)Field(aForm, "txtDataBase")).Text = myDb;
            ((Control)Field(aForm, "txtNameSpace")).Text = "Demo";
            Click(aForm, "btnSave");
            Assert.Equal("保存成功", myMessages.Last());
            DataRow aRow = new SolutionManager().getList().Tables[0].Select("FullName='" + aName + "'").Single();
            Assert.Equal("Demo", aRow["NameSpace"]);
            Assert.Equal(myDb, aRow["DataBase"]);
            Assert.NotNull(MenuItem(aName));
            Assert.Equal("方案管理", aForm.Text);

            aForm.Close();
            Press("btnNewSolution");
            aForm = Child<frmSolution>();
            ((Control)Field(aForm, "txtFullName")).Text = aName;
            Click(aForm, "btnSave");
            Assert.Equal("方案名称 " + aName + " 已经存在", myMessages.Last());
            Assert.Single(new SolutionManager().getList().Tables[0].Rows);
        }

        [Fact]
        public void OpenSolution_AsksClosesOldWindowsFillsTreesAndStatus()
        {
            BaseDBCon aCon = Db();
            aCon.ExecuteNonQuery("CREATE TABLE T_Open (ID int NOT NULL PRIMARY KEY)");
            aCon.Close();
            OpenSolution();
            Press("btnSearch");
            Assert.NotNull(Child<FrmSqlCode>());
            int aAsked = myMessages.Count;

            SolutionManager aSecond = OpenSolution();
            Assert.Contains("打开新方案会关闭已经打开的方案", myMessages[aAsked]);
            Assert.Null(Child<FrmSqlCode>());
            Assert.Equal(aSecond.ID, Glob.Solution.ID);
            Assert.Equal("当前方案:" + aSecond.FullName, ((BarItem)Field(myMain, "txtSolution")).Caption);
            TreeList aTree = (TreeList)Field(myMain, "treeList1");
            Assert.Equal("T_Open", ((TreeNodeTag)aTree.Nodes[0].Nodes[0].Tag).Text);
        }

        [Fact]
        public void CurrentSolution_SavesChangeToXmlAndGlob()
        {
            SolutionManager aSolution = OpenSolution();
            Press("btnCurrentSolution");
            frmSolution aForm = Child<frmSolution>();
            Assert.Equal("方案管理", aForm.Text);
            Assert.Equal(aSolution.FullName, ((Control)Field(aForm, "txtFullName")).Text);
            ((Control)Field(aForm, "txtFullName")).Text = aSolution.FullName + "改";
            ((CheckBox)Field(aForm, "chkCreateBUDir")).Checked = true;
            Click(aForm, "btnSave");
            Assert.Equal(aSolution.FullName + "改", SavedName(aSolution.ID));
            Assert.Equal(aSolution.FullName + "改", Glob.Solution.FullName);
            Assert.Equal("1", Glob.Solution.CreateBUDir);
        }

        [Fact]
        public void DeleteSolution_LeavesXmlAndMenu()
        {
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            SolutionManager aSolution = AddSolution();
            myMain.LoadSolution();
            frmSolution aForm = new frmSolution(aSolution.ID);
            aForm.MdiParent = myMain;
            aForm.Show();
            Click(aForm, "btnDelete");
            Assert.Contains("是否删除方案", myMessages.Last());
            Assert.Empty(new SolutionManager().getList().Tables[0].Rows);
            Assert.Null(MenuItem(aSolution.FullName));
            Assert.Null(Child<frmSolution>());
        }

        [Fact]
        public void SolutionManager_StripsPrefixesAndMakesLayerFolders()
        {
            SolutionManager aSolution = new SolutionManager();
            aSolution.ClassDelFiled = "tb_|T_";
            aSolution.SaveDir = Path.Combine(Path.GetTempPath(), myDb) + "/";
            aSolution.CreateBUDir = "1";
            Assert.Equal("User", aSolution.getClassName("tb_User"));
            Assert.Equal("Order", aSolution.getClassName("T_Order"));
            Assert.Equal("BULayer\\User\\", aSolution.getBUDir("User"));
            Assert.True(Directory.Exists(aSolution.SaveDir + "BULayer/User"));
            Assert.Equal("", aSolution.getUIDir("User"));
            aSolution.CreateUIDir = "1";
            aSolution.getUIDir("User");
            Assert.True(Directory.Exists(aSolution.SaveDir + "UILayer/User"));
            Directory.Delete(aSolution.SaveDir, true);
        }

        private FrmSqlCode Run(FrmSqlCode paramForm, string paramSql)
        {
            paramForm.txtEditor.Text = paramSql;
            paramForm.Activate();
            Press("barButtonItem1");
            return paramForm;
        }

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
            return ((Control)Field(paramForm, "txtMessage")).Text;
        }

        [Fact]
        public void NewQuery_NeedsSolution_OpensEmptyWindow()
        {
            Press("btnSearch");
            Assert.Equal("请先打开方案", myMessages.Last());
            Assert.Null(Child<FrmSqlCode>());
            OpenSolution();
            Press("btnSearch");
            Assert.Equal("", Child<FrmSqlCode>().txtEditor.Text);
            Press("menuSearch");
            Assert.Equal("FrmSqlCode", Child<FrmSqlCode>().Name);
        }

        [Fact]
        public void ExecuteSql_CreatesInsertsAndShowsEachResultSet()
        {
            OpenSolution();
            Press("btnSearch");
            FrmSqlCode aForm = Run(Child<FrmSqlCode>(), "CREATE TABLE T_Q (ID int NOT NULL, Name nvarchar(20) NULL)\r\n"
                + "INSERT INTO T_Q (ID, Name) VALUES (1, N'甲')\r\nINSERT INTO T_Q (ID, Name) VALUES (2, N'乙')\r\nGO\r\nSELECT ID, Name FROM T_Q ORDER BY ID");
            Assert.Contains("(2 行受影响)", Message(aForm));
            DataTable aResult = Grids(aForm).Single();
            Assert.Equal("乙", aResult.Rows[1]["Name"]);
            Run(aForm, "SELECT Name FROM T_Q WHERE ID = 1; SELECT COUNT(*) FROM T_Q");
            List<DataTable> aGrids = Grids(aForm);
            Assert.Equal(2, aGrids.Count);
            Assert.Equal("甲", aGrids[0].Rows[0][0]);
            Assert.Equal(2, Convert.ToInt32(aGrids[1].Rows[0][0]));
        }

        [Fact]
        public void ExecuteSql_WrongStatementShowsServerErrorAndStaysUsable()
        {
            OpenSolution();
            Press("btnSearch");
            FrmSqlCode aForm = Run(Child<FrmSqlCode>(), "SELECT * FROM T_NoSuchTable");
            Assert.Contains("T_NoSuchTable", Message(aForm));
            Assert.Empty(Grids(aForm));
            Run(aForm, "SELECT 5 AS N");
            Assert.Equal(5, Convert.ToInt32(Grids(aForm).Single().Rows[0]["N"]));
        }

        [Fact]
        public void Script_OpensNewQueryWindowThenAppendsToActiveOne()
        {
            BaseDBCon aCon = Db();
            aCon.ExecuteNonQuery("CREATE TABLE T_Script (ID int NOT NULL PRIMARY KEY)");
            aCon.Close();
            OpenSolution();
            TreeMenu();
            Press("btnCreateScript_Select");
            FrmSqlCode aForm = Child<FrmSqlCode>();
            Assert.Equal(" SELECT * FROM T_Script", aForm.txtEditor.Text);
            aForm.Activate();
            Press("btnCreateScript_Delete");
            Assert.Single(myMain.MdiChildren.OfType<FrmSqlCode>());
            Assert.Equal(" SELECT * FROM T_Script\r\n\r\n DELETE FROM T_Script", aForm.txtEditor.Text);
        }

        private static DataTable Design(frmTableEdit paramForm)
        {
            return (DataTable)((GridControl)Field(paramForm, "gridControl1")).DataSource;
        }

        [Fact]
        public void NewTable_CreatesKeyIdentityTypesAndDescription()
        {
            OpenSolution();
            Press("btnNewTable");
            frmTableEdit aForm = Child<frmTableEdit>();
            ((Control)Field(aForm, "txtTableName")).Text = "T_New";
            DataTable aDesign = Design(aForm);
            aDesign.Rows.Add("ID", "int", "", "", "", "√", "√", "", "");
            aDesign.Rows.Add("Name", "nvarchar", "50", "", "", "", "", "", "名称");
            aDesign.Rows.Add("Born", "datetime", "", "", "√", "", "", "", "");
            Click(aForm, "btnSave");
            Assert.Equal("保存成功", myMessages.Last());
            Assert.Equal("修改表结构--T_New", aForm.Text);
            TreeList aTree = (TreeList)Field(myMain, "treeList1");
            Assert.Equal("T_New", ((TreeNodeTag)aTree.Nodes[0].Nodes[0].Tag).Text);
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
            BaseDBCon aCon = Db();
            aCon.ExecuteNonQuery("CREATE TABLE T_Edit (ID int NOT NULL PRIMARY KEY, Name nvarchar(20) NULL, Old int NULL, Memo nvarchar(10) NULL)");
            aCon.ExecuteNonQuery("EXEC sp_addextendedproperty N'MS_Description', N'旧说明', N'SCHEMA', N'dbo', N'TABLE', N'T_Edit', N'COLUMN', N'Memo'");
            aCon.Close();
            OpenSolution();
            TreeMenu();
            Press("修改表结构ToolStripMenuItem");
            frmTableEdit aForm = Child<frmTableEdit>();
            Assert.Equal("修改表结构--T_Edit", aForm.Text);
            DataTable aDesign = Design(aForm);
            aDesign.Rows[1]["长度"] = "100";
            aDesign.Rows[2].Delete();
            aDesign.Rows[3]["字段说明"] = "新说明";
            aDesign.Rows.Add("Price", "decimal", "18", "2", "√", "", "", "", "价格");
            Click(aForm, "btnSave");
            Assert.Equal("保存成功", myMessages.Last());
            DataTable aColumns = Columns("T_Edit");
            Assert.Equal(new[] { "ID", "Name", "Memo", "Price" }, aColumns.Rows.Cast<DataRow>().Select(r => r["字段名"].ToString()).ToArray());
            Assert.Equal("100", aColumns.Rows[1]["长度"].ToString());
            Assert.Equal("新说明", aColumns.Rows[2]["字段说明"]);
            Assert.Equal("decimal", aColumns.Rows[3]["类型"]);
            Assert.Equal("2", aColumns.Rows[3]["小数位"].ToString());
            Assert.Equal("价格", aColumns.Rows[3]["字段说明"]);
        }

        [Fact]
        public void TableEdit_NoNameNoColumnsOrRefusedStatementChangesNothing()
        {
            OpenSolution();
            Press("btnNewTable");
            frmTableEdit aForm = Child<frmTableEdit>();
            DataTable aDesign = Design(aForm);
            aDesign.Rows.Add("ID", "int", "", "", "", "√", "", "", "");
            Click(aForm, "btnSave");
            Assert.Equal("请输入表名", myMessages.Last());
            ((Control)Field(aForm, "txtTableName")).Text = "T_Bad";
            aDesign.Rows.Clear();
            Click(aForm, "btnSave");
            Assert.Equal("请添加字段", myMessages.Last());
            aDesign.Rows.Add("ID", "int", "", "", "", "√", "", "", "");
            aDesign.Rows.Add("ID", "int", "", "", "√", "", "", "", "");
            Click(aForm, "btnSave");
            Assert.StartsWith("保存表结构出错:", myMessages.Last());
            Assert.Equal("新建表", aForm.Text);
            BaseDBCon aCon = Db();
            Assert.Equal(DBNull.Value, aCon.ExecuteScalar("SELECT OBJECT_ID(N'T_Bad')"));
            aCon.Close();
        }
    }
}

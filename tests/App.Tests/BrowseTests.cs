/*
 * Drives the main form against a fresh database to check several features of an opened solution:
 * its trees of tables, columns, views, procedures and functions; the table-structure page; the
 * search box; the script menu; delete and refresh; and a bad login. xUnit builds a new instance
 * for each test, so the constructor runs every time. It gives the database a new random name,
 * creates the schema objects in it, and only then opens the main form and the solution. The tests
 * read and change the database only through that form. Solution.xml is deleted both before and
 * after each test, so no test starts with a file that another one left behind.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// WinAutoCode.BULayer 浏览方案的数据库: 从主窗体打开方案, 树、字段、表结构、检索、脚本、删除、刷新
    /// </summary>
    public class BrowseTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own database name: "B" plus the first 8 hex digits of a new GUID,
        /// for example B3f2a9c01, nine characters in all.
        /// </summary>
        readonly string myDb = "B" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly frmMain myMain;
        readonly SolutionManager mySolution;

        public BrowseTests()
        {
            XmlRead.myXml.Path = string.Empty;
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            // Order matters here: the extended property, the view, the procedure and the
            // table-valued function all refer to Orders, so the two tables are created first.
            foreach (string aSql in new[] {
                "CREATE TABLE Orders (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, Title nvarchar(50) NOT NULL DEFAULT (N'x'), Amount decimal(18,2) NULL)",
                "CREATE TABLE Customer (CustID int NOT NULL PRIMARY KEY, Name nvarchar(20) NULL)",
                "EXEC sp_addextendedproperty @name=N'MS_Description', @value=N'订单标题', @level0type=N'SCHEMA', @level0name=N'dbo', @level1type=N'TABLE', @level1name=N'Orders', @level2type=N'COLUMN', @level2name=N'Title'",
                "CREATE VIEW vOrders AS SELECT ID, Title FROM Orders",
                "CREATE PROCEDURE pOrders AS SELECT * FROM Orders",
                "CREATE FUNCTION fOrders() RETURNS TABLE AS RETURN (SELECT ID FROM Orders)",
                "CREATE FUNCTION fTwice(@x int) RETURNS int AS BEGIN RETURN @x * 2 END" })
            {
                TestServer.Execute(myDb, aSql);
            }
            // The form and the solution are opened only after every object exists, so the trees
            // are filled from the finished schema.
            myMain = Ui.Open();
            mySolution = Ui.OpenSolution(myMain, myDb);
        }

        /// <summary>
        /// Runs after every test, so each test's form is closed and the solution file removed even
        /// when an assertion failed.
        /// </summary>
        public void Dispose()
        {
            myMain.Dispose();
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
        }

        TreeList Tree(string name)
        {
            return Ui.Get<TreeList>(myMain, name);
        }

        [Fact]
        public void OpenSolution_FillsTheFourTrees()
        {
            Assert.Equal("当前方案:" + mySolution.FullName, Ui.Get<BarStaticItem>(myMain, "txtSolution").Caption);
            TreeListNode aDataBase = Tree("treeList1").Nodes[0];
            // Orders is created before Customer, yet the tree is expected to list Customer first,
            // so the table names come out sorted.
            Assert.Equal(new[] { "Customer", "Orders" }, aDataBase.Nodes.Cast<TreeListNode>().Select(n => n.Text));
            // Each table node must hold a "字段" node as its first child. The column tests below
            // read the columns under it.
            Assert.All(aDataBase.Nodes.Cast<TreeListNode>(), n => Assert.Equal("字段", n.Nodes[0].Text));
            TreeListNode aFunctions = Tree("treeFunction").Nodes[0];
            Assert.Equal("函数列表", aFunctions.Text);
            // Functions are split by kind: fOrders returns a table and belongs under 表值函数, while
            // fTwice returns an int and belongs under 标量值函数.
            Assert.Equal("fOrders", Ui.Node(aFunctions.Nodes, "表值函数").Nodes[0].Text);
            Assert.Equal("fTwice", Ui.Node(aFunctions.Nodes, "标量值函数").Nodes[0].Text);
            Assert.Equal("pOrders", Tree("treeSP").Nodes[0].Nodes[0].Text);
            Assert.Equal("vOrders", Tree("treeView").Nodes[0].Nodes[0].Text);
        }

        [Fact]
        public void ExpandTable_ListsColumnsWithKeyImage()
        {
            TreeListNode aOrders = Ui.Node(Tree("treeList1").Nodes[0].Nodes, "Orders");
            aOrders.Expanded = true;
            Ui.Pump(() => aOrders.Nodes[0].Nodes.Count == 3);
            Assert.Equal(new[] { "ID", "Title", "Amount" }, aOrders.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => n.Text));
            // Image index 5 marks ID, the primary key; Title and Amount carry 3.
            Assert.Equal(new[] { 5, 3, 3 }, aOrders.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => n.ImageIndex));
        }

        [Fact]
        public void FocusTable_WritesSchemaHtmlAndShowsStructureWindow()
        {
            // Focusing a table node alone is expected to write Schema.html into the base directory
            // and to open the 表结构 window. The test clicks nothing else.
            Tree("treeList1").FocusedNode = Ui.Node(Tree("treeList1").Nodes[0].Nodes, "Orders");
            string aFile = AppDomain.CurrentDomain.BaseDirectory + "Schema.html";
            string aHtml = File.ReadAllText(aFile);
            Assert.Contains("表「Orders」的文档", aHtml);
            // These checks show that the page carries the key marker, the MS_Description text, the
            // column default and the column type.
            Assert.Contains("(主键)ID</td>", aHtml);
            Assert.Contains("订单标题", aHtml);
            Assert.Contains("(N'x')", aHtml);
            Assert.Contains("decimal", aHtml);
            WebExplorer aWindow = (WebExplorer)myMain.MdiChildren.Single(f => f.Text == "表结构");
            Assert.Same(aWindow, myMain.SchemaExplorer);
            Assert.Equal(aFile, Ui.Get<System.Windows.Forms.ToolStripStatusLabel>(aWindow, "lblUrl").Text);
            // 另一张表显示在同一个窗口里
            Tree("treeList1").FocusedNode = Ui.Node(Tree("treeList1").Nodes[0].Nodes, "Customer");
            Assert.Same(aWindow, myMain.MdiChildren.OfType<WebExplorer>().Single());
            Assert.Contains("CustID", File.ReadAllText(aFile));
        }

        [Fact]
        public void SearchBox_FillsSearchTreeWithTablesAndLoadedColumns()
        {
            TreeListNode aOrders = Ui.Node(Tree("treeList1").Nodes[0].Nodes, "Orders");
            aOrders.Expanded = true;
            Ui.Pump(() => aOrders.Nodes[0].Nodes.Count == 3);
            TextEdit aSearch = Ui.Get<TextEdit>(myMain, "txtSearch");
            // Commas separate the terms, and matching ignores case: "ord" finds Orders and "CUST"
            // finds Customer, which gives the two root nodes awaited next.
            aSearch.Text = "ord,CUST";
            Ui.Pump(() => Tree("treeSearch").Nodes.Count == 2);
            TreeListNode aFound = Ui.Node(Tree("treeSearch").Nodes, "Orders");
            // Orders was expanded before the search, so its found node already carries the three
            // columns that are loaded.
            Assert.Equal(3, aFound.Nodes[0].Nodes.Count);
            aFound.Expanded = true;
            Ui.Settle(Tree("treeSearch"));
            // Expanding the found node again must not add a second copy of the columns, so the
            // count stays 3.
            Assert.Equal(3, aFound.Nodes[0].Nodes.Count);
            // A lone comma leaves no term, and the search tree is expected to empty.
            aSearch.Text = ",";
            Ui.Pump(() => Tree("treeSearch").Nodes.Count == 0);
        }

        [Fact]
        public void ScriptMenu_OpensScriptsInOneQueryWindow()
        {
            TreeListNode aTables = Tree("treeList1").Nodes[0];
            // The first script opens the query window, and every later script menu click must
            // write into that same window. The Assert.Single below checks this.
            Ui.MenuClick(myMain, "treeList1", Ui.Node(aTables.Nodes, "Orders"), "btnCreateScript_Create");
            FrmSqlCode aQuery = (FrmSqlCode)myMain.MdiChildren.Single(f => f is FrmSqlCode);
            Assert.StartsWith("CREATE TABLE [dbo].[Orders](", aQuery.txtEditor.Text);
            Assert.Contains("[ID] [int] IDENTITY(1,1) NOT NULL", aQuery.txtEditor.Text);
            foreach (string aItem in new[] { "btnCreateScript_Select", "btnCreateScript_Insert", "btnCreateScript_Update", "btnCreateScript_Delete" })
            {
                Ui.MenuClick(myMain, "treeList1", Ui.Node(aTables.Nodes, "Customer"), aItem);
            }
            Ui.MenuClick(myMain, "treeSP", Tree("treeSP").Nodes[0].Nodes[0], "btnCreateScript_Create");
            Ui.MenuClick(myMain, "treeView", Tree("treeView").Nodes[0].Nodes[0], "btnCreateScript_Create");
            Ui.MenuClick(myMain, "treeFunction", Ui.Node(Tree("treeFunction").Nodes[0].Nodes, "标量值函数").Nodes[0], "btnCreateScript_Create");
            Assert.Single(myMain.MdiChildren, f => f is FrmSqlCode);
            string aText = aQuery.txtEditor.Text;
            // The SELECT script is expected after a blank line, which separates it from the text
            // already in the window.
            Assert.Contains("\r\n\r\n SELECT * FROM Customer", aText);
            Assert.Contains("INSERT INTO [dbo].[Customer]\r\n           ([CustID]\r\n           ,[Name])", aText);
            // The UPDATE template fills each non-key column with a <name, type,> placeholder and
            // puts the key column CustID in the WHERE clause.
            Assert.Contains("SET [Name] = <Name, nvarchar(20),>\r\n WHERE [CustID] = <CustID, int,>", aText);
            Assert.Contains(" DELETE FROM Customer", aText);
            Assert.Contains("CREATE PROCEDURE pOrders AS SELECT * FROM Orders", aText);
            Assert.Contains("CREATE VIEW vOrders AS SELECT ID, Title FROM Orders", aText);
            Assert.Contains("CREATE FUNCTION fTwice(@x int) RETURNS int", aText);
        }

        [Fact]
        public void DeleteAndRefresh_ReloadTheTrees()
        {
            // Each delete must answer with exactly one message, 删除成功. The following wait checks
            // that only Orders remains among the tables.
            Assert.Equal(new[] { "删除成功" }, Ui.Dismiss(() => Ui.MenuClick(myMain, "treeList1", Ui.Node(Tree("treeList1").Nodes[0].Nodes, "Customer"), "btnDelete")));
            Ui.Pump(() => Tree("treeList1").Nodes[0].Nodes.Count == 1);
            Assert.Equal(new[] { "删除成功" }, Ui.Dismiss(() => Ui.MenuClick(myMain, "treeView", Tree("treeView").Nodes[0].Nodes[0], "btnDelete")));
            Ui.Pump(() => Tree("treeView").Nodes[0].Nodes.Count == 0);
            Assert.Equal(new[] { "删除成功" }, Ui.Dismiss(() => Ui.MenuClick(myMain, "treeSP", Tree("treeSP").Nodes[0].Nodes[0], "btnDelete")));
            Ui.Pump(() => Tree("treeSP").Nodes[0].Nodes.Count == 0);
            // This table is added behind the application's back, so it can show up only after
            // btnRefresh, which brings the count back to 2.
            TestServer.Execute(myDb, "CREATE TABLE Added (ID int NOT NULL PRIMARY KEY)");
            Ui.Get<BarItem>(myMain, "btnRefresh").PerformClick();
            Ui.Pump(() => Tree("treeList1").Nodes[0].Nodes.Count == 2);
        }

        [Fact]
        public void GetColumns_TakesQuotedAndUnquotedIdsAndIgnoresOtherNodes()
        {
            DBEntity aEntity = Glob.getDBEntity();
            string aId = ((TreeNodeTag)Ui.Node(Tree("treeList1").Nodes[0].Nodes, "Orders").Tag).ID;
            BaseDBCon aCon = new BaseDBCon(BUDBCenter.getConnectString(aEntity));
            aCon.Open();
            try
            {
                // The table ID is passed once wrapped in single quotes and once bare, and both
                // forms must give the three Orders columns. The key column shows "√" and the other
                // columns show an empty string.
                DataTable aQuoted = BUDBCenter.GetColumns(aCon, aEntity, "'" + aId + "'").Tables[0];
                Assert.Equal(new[] { "ID", "Title", "Amount" }, aQuoted.Rows.Cast<DataRow>().Select(r => r["字段名"].ToString()));
                Assert.Equal(new object[] { "√", "", "" }, aQuoted.Rows.Cast<DataRow>().Select(r => r["主键"]));
                Assert.Equal(3, BUDBCenter.GetColumns(aCon, aEntity, aId).Tables[0].Rows.Count);
                // "dbo" is not a table ID: no rows come back, yet the result still has its
                // columns, 字段说明 among them.
                DataTable aOther = BUDBCenter.GetColumns(aCon, aEntity, "dbo").Tables[0];
                Assert.Empty(aOther.Rows);
                Assert.Contains("字段说明", aOther.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            }
            finally
            {
                // The connection is closed even when an assertion above throws.
                aCon.Close();
            }
        }

        [Fact]
        public void WrongLogin_ShowsLoginError()
        {
            using (frmMain aWrong = Ui.Open())
            {
                // Opening the solution with "wrong" must fail at login. The single message shown
                // combines the application's load error with the server's login failure for sa.
                Ui.OpenSolution(aWrong, myDb, "wrong");
            }
            Assert.StartsWith("加载表结构错误:数据库连接出错! \r\nLogin failed for user 'sa'.", Ui.Messages.Single());
        }
    }
}

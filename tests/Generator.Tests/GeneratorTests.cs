/*
 * Drives the code-generator application through its WinForms UI. Each test creates a database with
 * a described T_Goods table, opens the main form, loads a solution pointing at it, and opens the
 * table's code-creator form from the tree's context menu. Tests then press the auto-match and
 * create buttons and edit grid rows. They check the field grid, the files written under a temp
 * folder unique to each instance, and the text in the form's tabs. Some tests compile the
 * generated Schema, Data and Manager files and run the compiled Search. Dispose removes the form,
 * the Solution.xml and Setting folder written to the base directory, and the output folder.
 */
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using App.Tests;
using DevExpress.XtraTreeList;
using Microsoft.CSharp;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;

namespace Generator.Tests
{
    /// <summary>
    /// 问题 8: 表的 生成代码 窗体 frmCodeCreator, 七个生成器与 TableSetConfig
    /// </summary>
    public class GeneratorTests : IDisposable
    {
        /// <summary>
        /// The folder is new for every test instance. The trailing slash is needed because file
        /// paths below are built by plain concatenation.
        /// </summary>
        private readonly string mySaveDir = Path.Combine(Path.GetTempPath(), "gen8_" + Guid.NewGuid().ToString("N")) + "/";
        private frmMain myMain;

        /// <summary>
        /// 每个测试一个库: 表 T_Goods (主键+标识, 创建/修改/有效列, nvarchar, money, 字段说明);
        /// 主窗体从 打开方案 菜单打开指向它的方案, 返回 T_Goods 的 生成代码 窗体
        /// </summary>
        private frmCodeCreator OpenTable(string paramDb)
        {
            // Besides the identity key, the columns cover the create and modify date and staff
            // roles and Enabled, plus an nvarchar and a money field.
            TestServer.Execute(paramDb, "CREATE TABLE T_Goods (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, Name nvarchar(50) NOT NULL, Price money NULL, "
                + "CreateDate datetime NULL, CreateStaff nvarchar(50) NULL, ModifyDate datetime NULL, ModifyStaff nvarchar(50) NULL, Enabled int NULL)");
            string[] aNames = { "ID", "Name", "Price", "CreateDate", "CreateStaff", "ModifyDate", "ModifyStaff", "Enabled" };
            string[] aRemarks = { "编号", "名称", "价格", "创建时间", "创建人", "修改时间", "修改人", "有效" };
            for (int i = 0; i < aNames.Length; i++)
            {
                // Each column gets an MS_Description extended property, which the grid shows as
                // the field description.
                TestServer.Execute(paramDb, "EXEC sp_addextendedproperty @name = N'MS_Description', @value = N'" + aRemarks[i]
                    + "', @level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'TABLE', @level1name = N'T_Goods', @level2type = N'COLUMN', @level2name = N'" + aNames[i] + "'");
            }
            // 程序从程序目录读 Schema.config (基目录 + 文件名); xunit 的基目录末尾没有分隔符
            string aBase = AppDomain.CurrentDomain.BaseDirectory;
            // The copy is made only when the concatenated path is missing, so later tests reuse
            // the first copy.
            if (!File.Exists(aBase + "Schema.config"))
            {
                File.Copy(Path.Combine(aBase, "Schema.config"), aBase + "Schema.config");
            }
            myMain = Ui.Open();
            // Sets the solution before it is opened: namespace Demo, the output folder, both layer
            // folders enabled, the class-name suffixes, and T_ as the text removed from table
            // names, which turns T_Goods into Goods.
            Ui.OpenSolution(myMain, paramDb, TestServer.Password, aSolution =>
            {
                aSolution.NameSpace = "Demo";
                aSolution.SaveDir = mySaveDir;
                aSolution.CreateBUDir = "1";
                aSolution.CreateUIDir = "1";
                aSolution.SchemaClassName = "Schema";
                aSolution.DataClassName = "Data";
                aSolution.ManagerClassName = "Manager";
                aSolution.SearchClassName = "Search";
                aSolution.EditClassName = "Edit";
                aSolution.ClassDelFiled = "T_";
            });
            return Show();
        }

        /// <summary>
        /// 表树上 T_Goods 的右键菜单 生成代码
        /// </summary>
        private frmCodeCreator Show()
        {
            // Nodes[0].Nodes[0] is the first table under the first tree node, which is T_Goods
            // here, the only table OpenTable creates.
            Ui.MenuClick(myMain, "treeList1", Ui.Get<TreeList>(myMain, "treeList1").Nodes[0].Nodes[0], "生成代码ToolStripMenuItem");
            // Single throws unless exactly one code-creator MDI child is open.
            return (frmCodeCreator)myMain.MdiChildren.Single(f => f is frmCodeCreator);
        }

        private static DataTable Grid(frmCodeCreator paramForm)
        {
            // The grid's DataSource is the DataTable of field settings. Generate edits its rows
            // directly before pressing create.
            return (DataTable)Ui.Get<DevExpress.XtraGrid.GridControl>(paramForm, "gridControl1").DataSource;
        }

        /// <summary>
        /// 按下按钮; 期间弹出的消息框 (出错时) 被关闭并使测试失败, 不会挂起
        /// </summary>
        private static void Click(frmCodeCreator paramForm, string paramButton)
        {
            // Dismiss returns the message boxes it closed; an empty result means the click showed
            // none.
            Assert.Empty(Ui.Dismiss(() => Ui.Get<Button>(paramForm, paramButton).PerformClick()));
        }

        private static DataRow Row(DataTable paramTable, string paramColumn)
        {
            // Looks a field row up by the field-name column; [0] throws if the field is not
            // listed.
            return paramTable.Select("字段名='" + paramColumn + "'")[0];
        }

        public void Dispose()
        {
            // myMain is still null when a test fails before Ui.Open.
            if (myMain != null)
            {
                myMain.Dispose();
            }
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Setting"))
            {
                Directory.Delete(AppDomain.CurrentDomain.BaseDirectory + "Setting", true);
            }
            if (Directory.Exists(mySaveDir))
            {
                Directory.Delete(mySaveDir, true);
            }
        }

        [Fact]
        public void Grid_ListsColumnsWithKeyTypeLengthAndDescription()
        {
            frmCodeCreator aForm = OpenTable("Gen8Grid");
            // 表格按列名 (gridColumn2 字段名, 4 主键, 5 类型, 7 长度, 10 字段说明) 显示每个字段一行
            DataGridView aGrid = Ui.Get<DataGridView>(aForm, "gridControl1");
            // One grid row for each of the eight T_Goods columns.
            Assert.Equal(8, aGrid.Rows.Count);
            string aShown = "";
            foreach (DataGridViewRow aRow in aGrid.Rows)
            {
                foreach (string aColumn in new string[] { "gridColumn2", "gridColumn4", "gridColumn5", "gridColumn7", "gridColumn10" })
                {
                    aShown += aRow.Cells[aColumn].FormattedValue + "|";
                }
                aShown += "\n";
            }
            // Each row is expected to show name, key mark, type, length and description; money
            // shows a length of 19.
            Assert.StartsWith("ID|√|int|10|编号|\nName||nvarchar|50|名称|\nPrice||money|19|价格|\n", aShown);
            // Before auto-match no role is set, so Price's DBType is empty.
            Assert.Equal("", Row(Grid(aForm), "Price")["DBType"].ToString());
            Assert.Equal("Goods", Ui.Get<Control>(aForm, "txtClassName").Text);
        }

        [Fact]
        public void AutoMatch_SetsRolesAndHidesThem()
        {
            frmCodeCreator aForm = OpenTable("Gen8Auto");
            // btnSelect runs the auto-match.
            Click(aForm, "btnSelect");
            DataTable aTable = Grid(aForm);
            string[] aColumns = { "ID", "CreateDate", "CreateStaff", "ModifyDate", "ModifyStaff", "Enabled" };
            string[] aRoles = { "PrimaryKey", "CreateDate", "CreateStaff", "ModifyDate", "ModifyStaff", "Enabled" };
            for (int i = 0; i < aColumns.Length; i++)
            {
                // Each role column gets its role as DBType and is turned off for both the list
                // (IsShow) and the edit form (IsEdit).
                Assert.Equal(aRoles[i], Row(aTable, aColumns[i])["DBType"].ToString());
                Assert.Equal("0", Row(aTable, aColumns[i])["IsShow"].ToString());
                Assert.Equal("0", Row(aTable, aColumns[i])["IsEdit"].ToString());
            }
            Assert.Equal("1", Row(aTable, "Name")["IsEdit"].ToString());
            Assert.Equal("1", Row(aTable, "Price")["IsShow"].ToString());
        }

        /// <summary>
        /// 自动匹配, 设查询类型, 生成: 七个文件与七个页签
        /// </summary>
        private frmCodeCreator Generate(string paramDb)
        {
            frmCodeCreator aForm = OpenTable(paramDb);
            Click(aForm, "btnSelect");
            // LIKE makes Name a pattern search and AREA makes Price a range, which appears as
            // PriceStart and PriceEnd in the generated Manager and search page.
            Row(Grid(aForm), "Name")["SearchType"] = "LIKE";
            Row(Grid(aForm), "Name")["IsNull"] = "1";
            Row(Grid(aForm), "Price")["SearchType"] = "AREA";
            Click(aForm, "btnCreate");
            return aForm;
        }

        private string Read(string paramFile)
        {
            return File.ReadAllText(mySaveDir + paramFile);
        }

        [Fact]
        public void Create_WritesSevenFilesAndShowsThem()
        {
            frmCodeCreator aForm = Generate("Gen8Create");
            // Files go to SaveDir, then BULayer or UILayer, then a Goods folder, with Goods being
            // the table name after T_ is removed.
            string aSchema = Read("BULayer/Goods/GoodsSchema.cs");
            Assert.Contains("namespace Demo.BULayer.Schema", aSchema);
            Assert.Contains("public static string Price_FULL = \"T_Goods.Price\";", aSchema);
            string aData = Read("BULayer/Goods/GoodsData.cs");
            Assert.Contains("namespace Demo.BULayer.Data", aData);
            Assert.Contains("[Table(\"T_Goods\")]", aData);
            Assert.Contains("[Column(SpecValue = ColumnType.PrimaryKey)]", aData);
            Assert.Contains("[Column(SpecValue = ColumnType.ModifyStaff)]", aData);
            // The money column becomes a double property.
            Assert.Contains("public double Price", aData);
            string aManager = Read("BULayer/Goods/GoodsManager.cs");
            Assert.Contains("public class GoodsManager : GoodsData", aManager);
            Assert.Contains("Goods.Name_FULL  + \" LIKE @Name \"", aManager);
            Assert.Contains("QueryData.PriceStart", aManager);
            // Role columns such as CreateDate get no query field.
            Assert.DoesNotContain("QueryData.CreateDate", aManager);
            string aEditHtml = Read("UILayer/Goods/UIGoodsEdit.aspx");
            Assert.Contains("txtName", aEditHtml);
            // Hidden edit fields get no text box.
            Assert.DoesNotContain("txtCreateDate", aEditHtml);
            // 可不填的 Price 留空时存 0, 不在 try 之前抛出
            Assert.Contains("paramGoods.Price = this.txtPrice.Text.Trim().Length > 0 ? Convert.ToDouble(this.txtPrice.Text) : 0;", Read("UILayer/Goods/UIGoodsEdit.aspx.cs"));
            Assert.Contains("DataField=\"Price\"", Read("UILayer/Goods/UIGoodsSearch.aspx"));
            Assert.Contains("CodeFile=\"UIGoodsSearch.aspx.cs\"", Read("UILayer/Goods/UIGoodsSearch.aspx"));
            Assert.DoesNotContain("DataField=\"ModifyDate\"", Read("UILayer/Goods/UIGoodsSearch.aspx"));
            // The query data is built from the Name box and the two Price range boxes, in that
            // order.
            Assert.Contains("GoodsQueryData(this.txtName.Text.Trim(),this.txtPriceStart.Text.Trim(),this.txtPriceEnd.Text.Trim())", Read("UILayer/Goods/UIGoodsSearch.aspx.cs"));
            Assert.Contains("public class Goods", Ui.Get<Control>(aForm, "txtSchema").Text);
            Assert.Contains("GoodsManager", Ui.Get<Control>(aForm, "txtManager").Text);
            Assert.Contains("btnSearth", Ui.Get<Control>(aForm, "txtSearchHtml").Text);
            // After creation the tab control shows page index 1 rather than the first page.
            Assert.Equal(1, Ui.Get<DevExpress.XtraTab.XtraTabControl>(aForm, "xtraTabControl1").SelectedTabPageIndex);
        }

        /// <summary>
        /// 把生成的 Schema、Data 与 Manager (文件名前缀 paramName) 编译为 paramDll; 断言没有错误
        /// </summary>
        private Assembly Compile(string paramDll, string paramName = "Goods/Goods")
        {
            // Compiles to a file in the output folder, referencing the framework assemblies and
            // the library assemblies that hold TableAttribute, BaseDBCon and Schema.Member.
            CompilerParameters aParams = new CompilerParameters();
            aParams.GenerateInMemory = false;
            aParams.OutputAssembly = mySaveDir + paramDll;
            aParams.ReferencedAssemblies.AddRange(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
            foreach (Type aType in new Type[] { typeof(MinoDex.SubstrateLayer.BULayer.TableAttribute), typeof(BaseDBCon), typeof(MinoDex.Common.BULayer.Schema.Member) })
            {
                aParams.ReferencedAssemblies.Add(aType.Assembly.Location);
            }
            CompilerResults aResults = new CSharpCodeProvider().CompileAssemblyFromFile(aParams,
                mySaveDir + "BULayer/" + paramName + "Schema.cs", mySaveDir + "BULayer/" + paramName + "Data.cs", mySaveDir + "BULayer/" + paramName + "Manager.cs");
            string aErrors = "";
            foreach (CompilerError aError in aResults.Errors)
            {
                // Warnings are skipped; only errors are collected, so the assert fails with their
                // text.
                aErrors += aError.IsWarning ? "" : aError.ToString() + "\n";
            }
            Assert.Equal("", aErrors);
            return aResults.CompiledAssembly;
        }

        /// <summary>
        /// 用编译出的 GoodsManager.Search 在 Gen8Compile 上查询 (paramField 为空时不设条件), 返回行数
        /// </summary>
        private static int Search(Assembly paramAssembly, string paramField, string paramValue)
        {
            // GoodsQuery and GoodsManager are found by their generated full names in Demo.BULayer.
            object aQuery = Activator.CreateInstance(paramAssembly.GetType("Demo.BULayer.GoodsQuery"));
            if (paramField != null)
            {
                // paramField names a public field of GoodsQuery, which receives the raw string.
                aQuery.GetType().GetField(paramField).SetValue(aQuery, paramValue);
            }
            // MinoDex.SubstrateLayer.BULayer 按类型全名缓存映射, 各次编译的 GoodsData 同名, 所以不经构造函数建 GoodsManager (Search 不读实例字段)
            object aManager = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(paramAssembly.GetType("Demo.BULayer.GoodsManager"));
            // 传入的连接由调用方提交并关闭
            BaseDBCon aCon = new BaseDBCon(TestServer.ConnectionString("Gen8Compile"));
            // Search is invoked by reflection with the connection and the query object.
            DataSet aDs = (DataSet)aManager.GetType().GetMethod("Search").Invoke(aManager, new object[] { aCon, aQuery });
            aCon.Close();
            return aDs.Tables[0].Rows.Count;
        }

        [Fact]
        public void Create_SchemaDataManagerCompileAgainstLibraries()
        {
            frmCodeCreator aForm = Generate("Gen8Compile");
            Assert.NotNull(Compile("Goods.dll").GetType("Demo.BULayer.GoodsManager"));
            // One row priced 12, so the > searches below match it for 5 and not for 20.
            TestServer.Execute("Gen8Compile", "INSERT INTO T_Goods (Name, Price) VALUES (N'笔', 12)");
            // 没有查询表: GoodsQuery 只有一个无参构造, Search 选出所有列
            new CreateManagerClass("T_Goods", "Goods", null, Glob.Solution).Create();
            Assert.Equal(1, Search(Compile("GoodsAll.dll"), null, null));
            // 查询类型为其他比较符 (>) 的字段也绑定参数
            DataTable aTable = Grid(aForm).Copy();
            Row(aTable, "Name")["SearchType"] = "";
            Row(aTable, "Price")["SearchType"] = ">";
            new CreateManagerClass("T_Goods", "Goods", aTable, Glob.Solution).Create();
            Assembly aGreater = Compile("GoodsGreater.dll");
            // 12 > 5 matches the row; 12 > 20 does not.
            Assert.Equal(1, Search(aGreater, "Price", "5"));
            Assert.Equal(0, Search(aGreater, "Price", "20"));
        }

        /// <summary>
        /// 类名为空时生成的 Schema、Data 与 Manager 文件按表名命名并显示出来; 没有查询字段时只有一个无参构造; 方法内循环的嵌套节点用各自的字段
        /// </summary>
        [Fact]
        public void Generators_EmptyClassNameNoSearchFieldAndMethodLoop()
        {
            frmCodeCreator aForm = OpenTable("Gen8Direct");
            DataTable aTable = Grid(aForm);
            // With the class name empty, the Schema, Data and Manager files go straight into
            // BULayer as T_GoodsSchema.cs and so on, which Compile reads through the T_Goods
            // prefix.
            Ui.Get<Control>(aForm, "txtClassName").Text = "";
            Click(aForm, "btnCreate");
            Compile("T_Goods.dll", "T_Goods");
            Assert.Contains("public class T_GoodsData", Ui.Get<Control>(aForm, "txtData").Text);
            string aManager = Ui.Get<Control>(aForm, "txtManager").Text;
            Assert.Contains("+ T_Goods.Name_FULL", aManager);
            Assert.Single(Regex.Matches(aManager, @"public T_GoodsQuery\(\)"));
            // The grid was never auto-matched in this test, so no field has a search type and the
            // search page gets only a parameterless GoodsQueryData constructor.
            new UISearchCreater(aTable, "T_Goods", "Goods", Glob.Solution).Create();
            Assert.Single(Regex.Matches(Read("UILayer/Goods/UIGoodsSearch.aspx.cs"), @"public GoodsQueryData\(\)"));
            XmlDocument aTemplate = new XmlDocument();
            // A minimal template: one Init method holding a loop over the fields, bounded by
            // @@LENFIELD with step 1, whose body assigns each field's name to that field.
            aTemplate.LoadXml("<ACG><ACG_TITLE><USING>System</USING></ACG_TITLE><ACG_CLASS><add key=\"ATTRIBLE\" value=\"Public\" /></ACG_CLASS>"
                + "<ACG_Method><CONFIG><add key=\"NAME\" value=\"Init\" /></CONFIG><ACGT_FOR><CONFIG><add key=\"UBORD\" value=\"@@LENFIELD\" /><add key=\"STEP\" value=\"1\" /></CONFIG>"
                + "<ACG_CONTENT><ACG_EXPRESSION><VAR>@@FIELD</VAR><TYPE>System.String</TYPE><VALUE>@@FIELD</VALUE></ACG_EXPRESSION></ACG_CONTENT></ACGT_FOR></ACG_Method></ACG>");
            // The output is written to GoodsSchema.cs; for the Name field the loop yields
            // this.Name = "Name";.
            new BUACGT(aTable, aTemplate.SelectSingleNode("ACG"), "T_Goods", "Goods", Glob.Solution).Generator();
            Assert.Contains("this.Name = \"Name\";", Read("BULayer/Goods/GoodsSchema.cs"));
        }

        [Fact]
        public void Create_ShowsAnErrorWhenSettingsCannotBeSaved()
        {
            frmCodeCreator aForm = OpenTable("Gen8Error");
            // 设置文件夹的位置上是一个文件, 保存设置失败
            string aBlock = AppDomain.CurrentDomain.BaseDirectory + "Setting";
            File.WriteAllText(aBlock, "");
            try
            {
                // The failure must surface as exactly one message box, and no Schema file may have
                // been written.
                Assert.Single(Ui.Dismiss(() => Ui.Get<Button>(aForm, "btnCreate").PerformClick()));
                Assert.False(File.Exists(mySaveDir + "BULayer/Goods/GoodsSchema.cs"));
            }
            finally
            {
                // Removes the blocking file even when an assert fails, so Dispose and later tests
                // find the path free.
                File.Delete(aBlock);
            }
        }

        [Fact]
        public void Reopen_RestoresSavedSettings()
        {
            frmCodeCreator aForm = Generate("Gen8Reopen");
            // Closing the form and reopening it from the menu builds a new instance, whose grid
            // must come from the settings that Generate saved.
            aForm.Close();
            frmCodeCreator aReopened = Show();
            Assert.NotSame(aForm, aReopened);
            DataTable aTable = Grid(aReopened);
            Assert.Equal("PrimaryKey", Row(aTable, "ID")["DBType"].ToString());
            Assert.Equal("0", Row(aTable, "ModifyDate")["IsShow"].ToString());
            Assert.Equal("LIKE", Row(aTable, "Name")["SearchType"].ToString());
            Assert.Equal("1", Row(aTable, "Name")["IsNull"].ToString());
            Assert.Equal("AREA", Row(aTable, "Price")["SearchType"].ToString());
            Assert.Equal("1", Row(aTable, "Price")["IsEdit"].ToString());
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
        private readonly string mySaveDir = Path.Combine(Path.GetTempPath(), "gen8_" + Guid.NewGuid().ToString("N")) + "/";
        private frmMain myMain;

        /// <summary>
        /// 每个测试一个库: 表 T_Goods (主键+标识, 创建/修改/有效列, nvarchar, money, 字段说明);
        /// 主窗体从 打开方案 菜单打开指向它的方案, 返回 T_Goods 的 生成代码 窗体
        /// </summary>
        private frmCodeCreator OpenTable(string paramDb)
        {
            TestServer.Execute(paramDb, "CREATE TABLE T_Goods (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, Name nvarchar(50) NOT NULL, Price money NULL, "
                + "CreateDate datetime NULL, CreateStaff nvarchar(50) NULL, ModifyDate datetime NULL, ModifyStaff nvarchar(50) NULL, Enabled int NULL)");
            string[] aNames = { "ID", "Name", "Price", "CreateDate", "CreateStaff", "ModifyDate", "ModifyStaff", "Enabled" };
            string[] aRemarks = { "编号", "名称", "价格", "创建时间", "创建人", "修改时间", "修改人", "有效" };
            for (int i = 0; i < aNames.Length; i++)
            {
                TestServer.Execute(paramDb, "EXEC sp_addextendedproperty @name = N'MS_Description', @value = N'" + aRemarks[i]
                    + "', @level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'TABLE', @level1name = N'T_Goods', @level2type = N'COLUMN', @level2name = N'" + aNames[i] + "'");
            }
            // 程序从程序目录读 Schema.config (基目录 + 文件名); xunit 的基目录末尾没有分隔符
            string aBase = AppDomain.CurrentDomain.BaseDirectory;
            if (!File.Exists(aBase + "Schema.config"))
            {
                File.Copy(Path.Combine(aBase, "Schema.config"), aBase + "Schema.config");
            }
            myMain = Ui.Open();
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
            Ui.MenuClick(myMain, "treeList1", Ui.Get<TreeList>(myMain, "treeList1").Nodes[0].Nodes[0], "生成代码ToolStripMenuItem");
            return (frmCodeCreator)myMain.MdiChildren.Single(f => f is frmCodeCreator);
        }

        private static DataTable Grid(frmCodeCreator paramForm)
        {
            return (DataTable)Ui.Get<DevExpress.XtraGrid.GridControl>(paramForm, "gridControl1").DataSource;
        }

        /// <summary>
        /// 按下按钮; 期间弹出的消息框 (出错时) 被关闭并使测试失败, 不会挂起
        /// </summary>
        private static void Click(frmCodeCreator paramForm, string paramButton)
        {
            Assert.Empty(Ui.Dismiss(() => Ui.Get<Button>(paramForm, paramButton).PerformClick()));
        }

        private static DataRow Row(DataTable paramTable, string paramColumn)
        {
            return paramTable.Select("字段名='" + paramColumn + "'")[0];
        }

        public void Dispose()
        {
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
            Assert.StartsWith("ID|√|int|10|编号|\nName||nvarchar|50|名称|\nPrice||money|19|价格|\n", aShown);
            Assert.Equal("", Row(Grid(aForm), "Price")["DBType"].ToString());
            Assert.Equal("Goods", Ui.Get<Control>(aForm, "txtClassName").Text);
        }

        [Fact]
        public void AutoMatch_SetsRolesAndHidesThem()
        {
            frmCodeCreator aForm = OpenTable("Gen8Auto");
            Click(aForm, "btnSelect");
            DataTable aTable = Grid(aForm);
            string[] aColumns = { "ID", "CreateDate", "CreateStaff", "ModifyDate", "ModifyStaff", "Enabled" };
            string[] aRoles = { "PrimaryKey", "CreateDate", "CreateStaff", "ModifyDate", "ModifyStaff", "Enabled" };
            for (int i = 0; i < aColumns.Length; i++)
            {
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
            string aSchema = Read("BULayer/Goods/GoodsSchema.cs");
            Assert.Contains("namespace Demo.BULayer.Schema", aSchema);
            Assert.Contains("public static string Price_FULL = \"T_Goods.Price\";", aSchema);
            string aData = Read("BULayer/Goods/GoodsData.cs");
            Assert.Contains("namespace Demo.BULayer.Data", aData);
            Assert.Contains("[Table(\"T_Goods\")]", aData);
            Assert.Contains("[Column(SpecValue = ColumnType.PrimaryKey)]", aData);
            Assert.Contains("[Column(SpecValue = ColumnType.ModifyStaff)]", aData);
            Assert.Contains("public double Price", aData);
            string aManager = Read("BULayer/Goods/GoodsManager.cs");
            Assert.Contains("public class GoodsManager : GoodsData", aManager);
            Assert.Contains("Goods.Name_FULL  + \" LIKE @Name \"", aManager);
            Assert.Contains("QueryData.PriceStart", aManager);
            Assert.DoesNotContain("QueryData.CreateDate", aManager);
            string aEditHtml = Read("UILayer/Goods/UIGoodsEdit.aspx");
            Assert.Contains("txtName", aEditHtml);
            Assert.DoesNotContain("txtCreateDate", aEditHtml);
            Assert.Contains("paramGoods.Price = Convert.ToDouble(this.txtPrice.Text);", Read("UILayer/Goods/UIGoodsEdit.aspx.cs"));
            Assert.Contains("DataField=\"Price\"", Read("UILayer/Goods/UIGoodsSearch.aspx"));
            Assert.Contains("CodeFile=\"UIGoodsSearch.aspx.cs\"", Read("UILayer/Goods/UIGoodsSearch.aspx"));
            Assert.DoesNotContain("DataField=\"ModifyDate\"", Read("UILayer/Goods/UIGoodsSearch.aspx"));
            Assert.Contains("GoodsQueryData(this.txtName.Text.Trim(),this.txtPriceStart.Text.Trim(),this.txtPriceEnd.Text.Trim())", Read("UILayer/Goods/UIGoodsSearch.aspx.cs"));
            Assert.Contains("public class Goods", Ui.Get<Control>(aForm, "txtSchema").Text);
            Assert.Contains("GoodsManager", Ui.Get<Control>(aForm, "txtManager").Text);
            Assert.Contains("btnSearth", Ui.Get<Control>(aForm, "txtSearchHtml").Text);
            Assert.Equal(1, Ui.Get<DevExpress.XtraTab.XtraTabControl>(aForm, "xtraTabControl1").SelectedTabPageIndex);
        }

        [Fact]
        public void Create_SchemaDataManagerCompileAgainstLibraries()
        {
            Generate("Gen8Compile");
            CompilerParameters aParams = new CompilerParameters();
            aParams.GenerateInMemory = false;
            aParams.OutputAssembly = mySaveDir + "Goods.dll";
            aParams.ReferencedAssemblies.AddRange(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
            foreach (Type aType in new Type[] { typeof(MinoDex.SubstrateLayer.BULayer.TableAttribute), typeof(BaseDBCon), typeof(MinoDex.Common.BULayer.Schema.Member) })
            {
                aParams.ReferencedAssemblies.Add(aType.Assembly.Location);
            }
            CompilerResults aResults = new CSharpCodeProvider().CompileAssemblyFromFile(aParams,
                mySaveDir + "BULayer/Goods/GoodsSchema.cs", mySaveDir + "BULayer/Goods/GoodsData.cs", mySaveDir + "BULayer/Goods/GoodsManager.cs");
            string aErrors = "";
            foreach (CompilerError aError in aResults.Errors)
            {
                aErrors += aError.IsWarning ? "" : aError.ToString() + "\n";
            }
            Assert.Equal("", aErrors);
            Assert.NotNull(aResults.CompiledAssembly.GetType("Demo.BULayer.GoodsManager"));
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
                Assert.Single(Ui.Dismiss(() => Ui.Get<Button>(aForm, "btnCreate").PerformClick()));
                Assert.False(File.Exists(mySaveDir + "BULayer/Goods/GoodsSchema.cs"));
            }
            finally
            {
                File.Delete(aBlock);
            }
        }

        [Fact]
        public void Reopen_RestoresSavedSettings()
        {
            frmCodeCreator aForm = Generate("Gen8Reopen");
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

/*
 * Runs xUnit tests that open the main application form and drive it through its named controls:
 * the ribbon page and groups, the status caption, the auto-hidden dock panels, the solution menu,
 * the skin gallery, the F11 key and the config-file editor child form. The constructor clears
 * XmlRead.myXml.Path, reads the path back as the app config, keeps that file's text and deletes
 * Solution.xml from the base directory. Dispose writes the saved text back and deletes
 * Solution.xml again. That puts a skin or setting written by one test back before the next test
 * runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// WinAutoCode 的启动: 主窗体、皮肤、窗口最大化、配置文件窗口
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Config path read right after the reset. The constructor sets it, and Dispose and the
        /// skin test use it again.
        /// </summary>
        readonly string myAppConfig;
        /// <summary>
        /// Config text from before the test. Dispose writes it back so a saved skin does not carry
        /// into the next test.
        /// </summary>
        string mySaved;

        public MainFormTests()
        {
            // The reset comes before the read, so the path is taken in the same state that Dispose
            // sets again.
            XmlRead.myXml.Path = string.Empty;
            myAppConfig = XmlRead.myXml.Path;
            mySaved = File.ReadAllText(myAppConfig);
            // With no Solution.xml, the solution menu later holds two links of its own plus the
            // one solution this test adds, which gives the count of 3.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
        }

        public void Dispose()
        {
            XmlRead.myXml.Path = string.Empty;
            File.WriteAllText(myAppConfig, mySaved);
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
        }

        [Fact]
        public void MainWindow_ShowsRibbonStatusDocksAndSolutions()
        {
            using (frmMain aMain = Ui.Open())
            {
                RibbonPage aPage = Ui.Get<RibbonPage>(aMain, "ribbonPage1");
                Assert.Equal("星河工具包", aPage.Text);
                // Select keeps the order of the group names, so captions are matched group by
                // group and a swap of two captions fails.
                Assert.Equal(new[] { "代码功能", "常用功能", "SQL功能", "皮肤管理" },
                    new[] { "ribbonPageGroup1", "ribbonPageGroup2", "ribbonPageGroup3", "ribbonPageGroup4" }.Select(n => Ui.Get<RibbonPageGroup>(aMain, n).Text));
                // Status caption expected while no solution is open.
                Assert.Equal("当前无打开的方案", Ui.Get<BarStaticItem>(aMain, "txtSolution").Caption);
                Control aHide = Ui.Get<Control>(aMain, "hideContainerLeft");
                Control[] aPanels = new[] { "dockpanelSchema", "dockPanel2", "dockpanelFunction", "dockpanelView", "dockpanelSP" }.Select(n => Ui.Get<Control>(aMain, n)).ToArray();
                Assert.Equal(new[] { "表结构", "检索表结构", "函数", "视图", "存储过程" }, aPanels.Select(p => p.Text));
                // A HashSet counts a panel once even when several click positions show it.
                var aReached = new System.Collections.Generic.HashSet<Control>();
                // OnMouseClick gets a left button, one click, at x 5 and y = 0, 8, 16 and so on
                // below the container's height. Any panel visible after each step is added, and
                // the assert needs all five to have shown at some step.
                for (int y = 0; y < aHide.Height; y += 8)
                {
                    Ui.Call(aHide, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
                    aReached.UnionWith(aPanels.Where(p => p.Visible));
                }
                Assert.Equal(5, aReached.Count);

                // New solution must add a frmSolution to the form's MDI children.
                Ui.Get<BarItem>(aMain, "btnNewSolution").PerformClick();
                Assert.Contains(aMain.MdiChildren, f => f is frmSolution);
                // With no solution open, the current-solution button is expected to yield exactly
                // this one message.
                Assert.Equal(new[] { "您当前还没打开方案!请先打开方案" },
                    Ui.Dismiss(() => Ui.Get<BarItem>(aMain, "btnCurrentSolution").PerformClick()));

                // A solution is added with its FullName, then LoadSolution rebuilds the menu. The
                // new entry sits at index 2 after the two other links, and its Tag carries the
                // solution ID.
                SolutionManager aSolution = new SolutionManager();
                aSolution.FullName = "测试方案";
                aSolution.Add(null);
                aMain.LoadSolution();
                BarSubItem aMenu = Ui.Get<BarSubItem>(aMain, "menuSolution");
                Assert.Equal(3, aMenu.ItemLinks.Count);
                Assert.Equal("测试方案", aMenu.ItemLinks[2].Item.Caption);
                Assert.Equal(aSolution.ID, aMenu.ItemLinks[2].Item.Tag);
            }
        }

        [Fact]
        public void SkinGallery_AppliesSavesAndRestoresSkin()
        {
            // Declared outside the first form so that the second form can be checked against the
            // same caption.
            string aChosen;
            using (frmMain aMain = Ui.Open())
            {
                RibbonGalleryBarItem aSkins = Ui.Get<RibbonGalleryBarItem>(aMain, "rgbiSkins");
                GalleryItem aItem = aSkins.Gallery.Groups[0].Items.Cast<GalleryItem>().Last();
                aChosen = aItem.Caption;
                // The gallery handler is called directly. It must apply the skin to
                // UserLookAndFeel.Default and store the same name under the Skin key of the app
                // config.
                Ui.Call(aMain, "rgbiSkins_Gallery_ItemClick", aSkins, new GalleryItemClickEventArgs(aItem));
                Assert.Equal(aChosen, UserLookAndFeel.Default.SkinName);
                Assert.Equal(aChosen, new XmlRead(myAppConfig).GetXml("Skin"));
            }
            // The skin is changed to Black between the two forms, so the last assert passes only
            // if opening the form reads the saved skin back.
            UserLookAndFeel.Default.SetSkinStyle("Black");
            using (frmMain aMain = Ui.Open())
            {
                Assert.Equal(aChosen, UserLookAndFeel.Default.SkinName);
            }
        }

        [Fact]
        public void MaximizeF11_HidesAndShowsRibbonPage()
        {
            using (frmMain aMain = Ui.Open())
            {
                RibbonPage aPage = Ui.Get<RibbonPage>(aMain, "ribbonPage1");
                // ProcessCmdKey gets an empty Message with F11. The ribbon page must then be
                // hidden, and btnHide must show it again.
                Ui.Call(aMain, "ProcessCmdKey", new Message(), Keys.F11);
                Assert.False(aPage.Visible);
                Ui.Get<BarItem>(aMain, "btnHide").PerformClick();
                Assert.True(aPage.Visible);
            }
        }

        [Fact]
        public void ConfigFile_ReadsDecryptsAndWritesBack()
        {
            // A GUID file name keeps this config apart from any other file in the temp folder. The
            // finally block deletes it.
            string aFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            string aConStr = "Data Source=srv;Initial Catalog=db;User Id=u;Password=p";
            // TYPE is ENCRYPT and the connection string is encrypted with SymmetricMethod. Loading
            // the file must therefore decrypt it before splitting it into server, database, user
            // and password.
            File.WriteAllText(aFile, "<?xml version=\"1.0\"?><configuration><appSettings>"
                + "<add key=\"DataBaseType\" value=\"SQLSERVER\" /><add key=\"TYPE\" value=\"ENCRYPT\" />"
                + "<add key=\"ConnectionString\" value=\"" + new SymmetricMethod().Encrypto(aConStr) + "\" />"
                + "<add key=\"SoftName\" value=\"软件\" /><add key=\"RegisterCode\" value=\"\" />"
                + "<add key=\"Lang\" value=\"zh-CN\" /><add key=\"Themes\" value=\"Blue\" /></appSettings></configuration>");
            try
            {
                using (frmMain aMain = Ui.Open())
                {
                    Ui.Get<BarItem>(aMain, "btnEnCryption").PerformClick();
                    EnCryption aForm = (EnCryption)aMain.MdiChildren.Single(f => f is EnCryption);
                    // FileName is preset so that btnSetPath_Click loads aFile. This load is
                    // expected to produce no messages.
                    Ui.Get<OpenFileDialog>(aForm, "openFileDialog1").FileName = aFile;
                    Assert.Empty(Ui.Dismiss(() => Ui.Call(aForm, "btnSetPath_Click", null, EventArgs.Empty)));
                    Assert.Equal("srv", Ui.Get<Control>(aForm, "txtServerName").Text);
                    Assert.Equal("db", Ui.Get<Control>(aForm, "txtDataBase").Text);
                    Assert.Equal("u", Ui.Get<Control>(aForm, "txtUserID").Text);
                    Assert.Equal("p", Ui.Get<Control>(aForm, "txtPwd").Text);
                    Assert.Equal("软件", Ui.Get<Control>(aForm, "txtSoftName").Text);
                    Assert.Equal("zh-CN", Ui.Get<Control>(aForm, "txtLang").Text);
                    Assert.Equal("Blue", Ui.Get<Control>(aForm, "txtThemes").Text);
                    // The combo selections come from the TYPE and DataBaseType keys.
                    Assert.Equal("ENCRYPT", Ui.Get<ComboBox>(aForm, "cmbEncryto").SelectedItem);
                    Assert.Equal("SQLSERVER", Ui.Get<ComboBox>(aForm, "cmbType").SelectedItem);

                    // Only the database changes, so the saved string must decrypt to the original
                    // with just Initial Catalog=db2. SoftName checks that the other keys survive
                    // the rewrite.
                    Ui.Get<Control>(aForm, "txtDataBase").Text = "db2";
                    Assert.Equal(new[] { "更新成功" }, Ui.Dismiss(() => Ui.Call(aForm, "btnUpdate_Click", null, EventArgs.Empty)));
                    XmlRead aRead = new XmlRead(aFile);
                    Assert.Equal("Data Source=srv;Initial Catalog=db2;User Id=u;Password=p", new SymmetricMethod().Decrypto(aRead.GetXml("ConnectionString")));
                    Assert.Equal("软件", aRead.GetXml("SoftName"));

                    // txtPath points at a file that does not exist, so update must report its
                    // error instead of success.
                    Ui.Get<Control>(aForm, "txtPath").Text = aFile + ".none";
                    Assert.Equal(new[] { "更新文件出错!" }, Ui.Dismiss(() => Ui.Call(aForm, "btnUpdate_Click", null, EventArgs.Empty)));

                    // 随程序发布的设置文件可以读入并保存
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinAutoCode.exe.config"), aFile, true);
                    // The config shipped beside the program is loaded and saved the same way.
                    // Afterwards its TYPE reads UnENCRYPT.
                    Assert.Empty(Ui.Dismiss(() => Ui.Call(aForm, "btnSetPath_Click", null, EventArgs.Empty)));
                    Assert.Equal(new[] { "更新成功" }, Ui.Dismiss(() => Ui.Call(aForm, "btnUpdate_Click", null, EventArgs.Empty)));
                    Assert.Equal("UnENCRYPT", new XmlRead(aFile).GetXml("TYPE"));
                }
            }
            finally
            {
                // Runs even when an assert fails, so the temp config never stays behind.
                File.Delete(aFile);
            }
        }
    }
}

/*
 * xUnit tests that drive the main form and four of its tool windows (start page, web browser,
 * encoding converter, code search) through real control clicks. Each test works in its own
 * temporary folder. OpenMain copies App.config into that folder with the BaseURL value filled in,
 * points XmlRead.myXml.Path at the copy, and opens frmMain. Dispose closes the form, clears the
 * config path, and removes the temporary files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MinoDex.SubstrateLayer.DALayer;
using App.Tests;
using DevExpress.XtraBars;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;

namespace Tools.Tests
{
    /// <summary>
    /// 常用功能的窗口, 都从主窗体打开: 起始页, 网页浏览器, 编码转换, 字符查找
    /// </summary>
    public class ToolsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own GUID-named
        /// folder.
        /// </summary>
        readonly string myDir = Path.Combine(Path.GetTempPath(), "tools" + Guid.NewGuid().ToString("N"));
        frmMain myMain;

        public ToolsTests()
        {
            Directory.CreateDirectory(myDir);
        }

        public void Dispose()
        {
            if (myMain != null)
                myMain.Dispose();
            // The path points at a config file inside myDir, so it is cleared before the recursive
            // delete removes that file.
            XmlRead.myXml.Path = "";
            Directory.Delete(myDir, true);
            // Solution.xml sits in the base directory, outside myDir, so the recursive delete does
            // not cover it.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Solution.xml");
        }

        /// <summary>打开主窗体; BaseURL 写入临时配置文件</summary>
        frmMain OpenMain(string BaseURL)
        {
            string cfg = Path.Combine(myDir, "App.config");
            // The replacement matches only an empty BaseURL entry written exactly this way; for a
            // page at C:\tmp\start.html it yields value="C:\tmp\start.html".
            File.WriteAllText(cfg, File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/App.config")
                .Replace("key=\"BaseURL\" value=\"\"", "key=\"BaseURL\" value=\"" + BaseURL + "\""));
            XmlRead.myXml.Path = cfg;
            myMain = Ui.Open();
            return myMain;
        }

        static void Set(Form f, string name, string text)
        {
            Ui.Get<Control>(f, name).Text = text;
        }

        static void Click(Form f, string name)
        {
            Ui.Get<Button>(f, name).PerformClick();
            // DoEvents processes the messages queued by the click before the caller asserts.
            Application.DoEvents();
        }

        [Fact]
        public void StartPage_OpensOnlyWithBaseURL()
        {
            string page = Path.Combine(myDir, "start.html");
            File.WriteAllText(page, "<html><body>起始页</body></html>");
            OpenMain(page);
            WebExplorer we = myMain.MdiChildren.OfType<WebExplorer>().Single();
            Assert.Equal(page, Ui.Get<ToolStripStatusLabel>(we, "lblUrl").Text);
            // The first main form is disposed here; the second one, assigned to myMain by
            // OpenMain, is disposed by Dispose.
            myMain.Dispose();

            OpenMain("");
            // With an empty BaseURL, no start page child window is opened.
            Assert.Empty(myMain.MdiChildren.OfType<WebExplorer>());
        }

        [Fact]
        public void IE_NavigatesAndReusesWindow()
        {
            string page = Path.Combine(myDir, "p.html");
            File.WriteAllText(page, "<html><body>hello</body></html>");
            OpenMain("");
            Ui.Get<BarItem>(myMain, "btnIE").PerformClick();
            WebExplorers f = myMain.MdiChildren.OfType<WebExplorers>().Single();
            Set(f, "txtUrl", page);
            // Ui.Dismiss returns the texts of the message boxes it closed, so an empty result
            // means navigation raised no message.
            Assert.Empty(Ui.Dismiss(() => Click(f, "btnGo")));
            Ui.Get<BarItem>(myMain, "btnIE").PerformClick();
            // A second click must reuse the existing window, so only one child with this title
            // remains and it keeps the typed URL.
            Assert.Same(f, myMain.MdiChildren.Single(x => x.Text == "网页浏览器"));
            Assert.Equal(page, Ui.Get<Control>(f, "txtUrl").Text);
        }

        [Fact]
        public void FileEncode_Gb2312ToUtf8_MissingFolderGivesMessage()
        {
            string file = Path.Combine(myDir, "a.cs");
            File.WriteAllBytes(file, Encoding.GetEncoding("GB2312").GetBytes("// 中文注释\r\nclass A {}"));
            OpenMain("");
            Ui.Get<BarItem>(myMain, "FileEncode").PerformClick();
            Form f = myMain.MdiChildren.Single(x => x.Name == "FormFileEncode");
            Set(f, "txtPath", myDir);
            Click(f, "btnConvert");
            // The strict decoder throws on invalid UTF-8, so leftover GB2312 bytes fail the test;
            // TrimStart accepts output with or without a BOM.
            Assert.Equal("// 中文注释\r\nclass A {}", new UTF8Encoding(false, true).GetString(File.ReadAllBytes(file)).TrimStart('\uFEFF'));

            Set(f, "txtPath", Path.Combine(myDir, "none"));
            Assert.Equal(new[] { "文件或目录不存在!" }, Ui.Dismiss(() => Click(f, "btnConvert")));
        }

        [Fact]
        public void FindCode_ListsFileAndLine_NoHitIsEmpty()
        {
            Directory.CreateDirectory(Path.Combine(myDir, "sub"));
            File.WriteAllText(Path.Combine(myDir, "a.cs"), "class A\r\n{\r\n    int Foo;\r\n}");
            File.WriteAllText(Path.Combine(myDir, "sub", "b.cs"), "// Foo\r\nclass B {}");
            // c.txt also contains Foo but is absent from the expected hits, while sub/b.cs shows
            // that subfolders are searched.
            File.WriteAllText(Path.Combine(myDir, "c.txt"), "Foo");
            OpenMain("");
            Ui.Get<BarItem>(myMain, "findCode").PerformClick();
            Form f = myMain.MdiChildren.Single(x => x.Name == "frmFindCode");
            Set(f, "txtPath", myDir);
            Set(f, "txtFind", "Foo");
            Click(f, "btnFind");
            ListView lv = Ui.Get<ListView>(f, "lvResult");
            // Rows are reduced to file name plus the line-number column and sorted, so listing
            // order does not matter; Foo is on the third line of a.cs, giving a.cs:3.
            string[] hits = lv.Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text) + ":" + i.SubItems[1].Text).OrderBy(s => s).ToArray();
            Assert.Equal(new[] { "a.cs:3", "b.cs:1" }, hits);

            Set(f, "txtFind", "NoSuchText");
            Click(f, "btnFind");
            // The same list is reused, so a search with no match must also clear the earlier rows.
            Assert.Empty(lv.Items);
        }
    }
}

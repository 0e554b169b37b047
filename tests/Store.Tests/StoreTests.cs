/*
 * Each test builds a new database on the test server from the WinAutoCode.sql script beside the
 * test binaries. It then points the static BaseConfig at that database, or leaves it empty for the
 * unregistered case. Next it opens the code-favorite or RSS window by calling the main form's menu
 * handler. Button handlers run by reflection under Ui.Dismiss, and Click fails any step that shows
 * a message. Results are checked in the window's trees and by querying the database. BaseConfig is
 * static, so every test sets it before opening its main form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;
using App.Tests;

namespace Store.Tests
{
    /// <summary>
    /// 常用代码与 RSS阅读器: 经主窗体的菜单打开, 访问随程序发布的建表脚本建成的库
    /// </summary>
    public class StoreTests
    {
        /// <summary>
        /// Counts the stores created in this process. Together with six GUID hex characters it
        /// makes each name unique, such as Store1_ followed by those characters.
        /// </summary>
        static int ourNo;

        /// <summary>
        /// 新建程序自己的库; 注册时测试自己设置 BaseConfig.ConnectionString (注册码检查之后的路径)
        /// </summary>
        static string NewStore(bool aRegistered)
        {
            string aDb = "Store" + (++ourNo) + "_" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Execute gets its connection through TestServer.ConnectionString, so the missing
            // database is created before the script runs.
            TestServer.Execute(aDb, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinAutoCode.sql")));
            // In the unregistered case the connection string is left empty; the first test shows
            // the app then reports 注册码错误! and stores nothing.
            BaseConfig.ConnectionString = aRegistered ? TestServer.ConnectionString(aDb) : "";
            BaseConfig.UseBUSequence = BaseConfig.SequenceType.HashSequenceWithTime;
            return aDb;
        }

        static T Child<T>(frmMain aMain, string aMenu)
        {
            // Menu handlers are called with a null sender and null event args. Single then fails
            // unless exactly one window of that type is open.
            Ui.Call(aMain, aMenu, null, null);
            return aMain.MdiChildren.OfType<T>().Single();
        }

        static void Click(object aForm, string aButton)
        {
            // Assert.Empty makes any message box raised during the handler fail the test.
            Assert.Empty(Ui.Dismiss(() => Ui.Call(aForm, aButton, null, EventArgs.Empty)));
        }

        [Fact]
        public void Favorite_Unregistered_ReportsAndStoresNothing()
        {
            string aDb = NewStore(false);
            using (frmMain aMain = Ui.Open())
            {
                frmCodeFavorite aForm = null;
                List<string> aTexts = Ui.Dismiss(() => aForm = Child<frmCodeFavorite>(aMain, "btnQCode_ItemClick"));
                Assert.StartsWith("注册码错误!", aTexts.Single());
                Ui.Get<DevExpress.XtraEditors.TextEdit>(aForm, "txtTitle").Text = "C#";
                aTexts = Ui.Dismiss(() => Ui.Call(aForm, "btnAddGroup_Click", null, EventArgs.Empty));
                Assert.Contains("注册码错误!", aTexts.Single());
                // The store database exists with its tables, so a zero count shows the group was
                // not written.
                Assert.Equal(0, Convert.ToInt32(TestServer.Scalar(aDb, "SELECT COUNT(*) FROM [Group]")));
            }
        }

        [Fact]
        public void Favorite_TreeShowsGroupsAndSnippets()
        {
            string aDb = NewStore(true);
            // In a fresh database the first group gets ID 1 and the second ID 2. So Linq sits
            // under C#, Hello under C# and Query under Linq, with ParentID -1 putting C# at the
            // root.
            TestServer.Execute(aDb, "INSERT INTO [Group] (Category, ParentID, FullName) VALUES ('C#', -1, 'C#'); INSERT INTO [Group] (Category, ParentID, FullName) VALUES ('C#', 1, 'Linq'); " +
                "INSERT INTO Code (Title, GroupID, Category, Content) VALUES ('Hello', 1, 'C#', 'Console.WriteLine();'); INSERT INTO Code (Title, GroupID, Category, Content) VALUES ('Query', 2, 'C#', 'from x in y');");
            using (frmMain aMain = Ui.Open())
            {
                frmCodeFavorite aForm = null;
                Assert.Empty(Ui.Dismiss(() => aForm = Child<frmCodeFavorite>(aMain, "btnQCode_ItemClick")));
                TreeList aTree = Ui.Get<TreeList>(aForm, "treeCode");
                TreeListNode aRoot = Ui.Node(aTree.Nodes, "C#");
                // Snippet nodes carry a FavoriteTag whose Type is Code.
                Assert.Equal("Code", ((FavoriteTag)Ui.Node(Ui.Node(aRoot.Nodes, "Linq").Nodes, "Query").Tag).Type);
                aTree.FocusedNode = Ui.Node(aRoot.Nodes, "Hello");
                // Focusing a snippet node loads its content into the editor.
                Assert.Equal("Console.WriteLine();", Ui.Get<ICSharpCode.TextEditor.TextEditorControl>(aForm, "txtContent").Text);
            }
        }

        [Fact]
        public void Favorite_AddSaveDelete_Stored()
        {
            string aDb = NewStore(true);
            using (frmMain aMain = Ui.Open())
            {
                frmCodeFavorite aForm = null;
                Assert.Empty(Ui.Dismiss(() => aForm = Child<frmCodeFavorite>(aMain, "btnQCode_ItemClick")));
                TreeList aTree = Ui.Get<TreeList>(aForm, "treeCode");
                DevExpress.XtraEditors.TextEdit aTitle = Ui.Get<DevExpress.XtraEditors.TextEdit>(aForm, "txtTitle");
                ICSharpCode.TextEditor.TextEditorControl aContent = Ui.Get<ICSharpCode.TextEditor.TextEditorControl>(aForm, "txtContent");
                aTitle.Text = "Javascript";
                Click(aForm, "btnAddGroup_Click");
                // The new group has to be focused so the snippet is added under it. The query then
                // checks that the snippet landed in that group.
                aTree.FocusedNode = Ui.Node(aTree.Nodes, "Javascript");
                aTitle.Text = "alert";
                aContent.Text = "alert(1);";
                Click(aForm, "btnAddCode_Click");
                Assert.Equal("alert(1);", TestServer.Scalar(aDb, "SELECT Content FROM Code WHERE Title = 'alert' AND GroupID = (SELECT ID FROM [Group] WHERE FullName = 'Javascript')"));

                aTree.FocusedNode = Ui.Node(Ui.Node(aTree.Nodes, "Javascript").Nodes, "alert");
                aContent.Text = "alert(2);";
                Click(aForm, "btnSaveCode_Click");
                // The database holds only this one snippet, so an unfiltered query reads it.
                Assert.Equal("alert(2);", TestServer.Scalar(aDb, "SELECT Content FROM Code"));

                aTree.FocusedNode = Ui.Node(Ui.Node(aTree.Nodes, "Javascript").Nodes, "alert");
                Click(aForm, "btnDelCode_Click");
                Assert.Equal(0, Convert.ToInt32(TestServer.Scalar(aDb, "SELECT COUNT(*) FROM Code")));
                // Deleting removes both the row and the node under the group.
                Assert.Empty(Ui.Node(aTree.Nodes, "Javascript").Nodes);
            }
        }

        /// <summary>
        /// 在 127.0.0.1 的一个空闲端口上提供一段订阅 (端口被占用时换一个再试); aUrl 为订阅地址
        /// </summary>
        static HttpListener Serve(string aBody, out string aUrl)
        {
            // Up to 21 random ports in [20000, 60000) are tried. The filter catches a failed Start
            // only while i is below 20, so the 21st failure lets the exception escape.
            Random aRandom = new Random();
            for (int i = 0; ; i++)
            {
                int aPort = aRandom.Next(20000, 60000);
                HttpListener aListener = new HttpListener();
                aListener.Prefixes.Add("http://127.0.0.1:" + aPort + "/");
                try
                {
                    aListener.Start();
                }
                catch (Exception) when (i < 20)
                {
                    aListener.Close();
                    continue;
                }
                // A background thread answers every request with the same body until Stop or Close
                // makes GetContext throw, which ends the loop. Because it is a background thread,
                // it does not keep the process alive.
                new Thread(() =>
                {
                    try
                    {
                        while (aListener.IsListening)
                        {
                            HttpListenerContext aContext = aListener.GetContext();
                            byte[] aBytes = Encoding.UTF8.GetBytes(aBody);
                            aContext.Response.ContentType = "text/xml; charset=utf-8";
                            aContext.Response.OutputStream.Write(aBytes, 0, aBytes.Length);
                            aContext.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();
                // The prefix covers the whole port, so any path, this one included, gets the feed.
                aUrl = "http://127.0.0.1:" + aPort + "/feed.xml";
                return aListener;
            }
        }

        [Fact]
        public void Rss_AddFeed_ListsItemsAndKeepsThem()
        {
            string aDb = NewStore(true);
            string aUrl;
            using (HttpListener aListener = Serve("<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>T</title>" +
                "<item><title>第一篇</title><link>http://127.0.0.1/1</link><author>张三</author><pubDate>Mon, 06 Jan 2025 12:05:30 GMT</pubDate></item>" +
                "<item><title><![CDATA[Second]]></title><link>http://127.0.0.1/2</link><author>Li</author><pubDate>Sun, 05 Jan 2025 12:00:00 GMT</pubDate></item></channel></rss>", out aUrl))
            using (frmMain aMain = Ui.Open())
            {
                frmRss aForm = null;
                Assert.Empty(Ui.Dismiss(() => aForm = Child<frmRss>(aMain, "btnRss_ItemClick")));
                TreeList aGroups = Ui.Get<TreeList>(aForm, "treeGroup");
                TreeList aItems = Ui.Get<TreeList>(aForm, "treeRss");
                Ui.Get<DevExpress.XtraEditors.TextEdit>(aForm, "txtName").Text = "技术";
                Click(aForm, "btnAddGroup_Click");
                aGroups.FocusedNode = Ui.Node(aGroups.Nodes, "技术");
                Ui.Get<DevExpress.XtraEditors.TextEdit>(aForm, "txtName").Text = "博客";
                Ui.Get<DevExpress.XtraEditors.TextEdit>(aForm, "txtUrl").Text = aUrl;
                Click(aForm, "btnAddRss_Click");
                TreeListNode aFeed = Ui.Node(Ui.Node(aGroups.Nodes, "技术").Nodes, "博客");
                FavoriteTag aTag = (FavoriteTag)aFeed.Tag;
                Assert.Equal(aUrl, aTag.Category);
                // The feed's cache is a file named after its ID under Rss in the base directory.
                // Deleting it means the next read has to fetch the feed and write the file again.
                string aCache = AppDomain.CurrentDomain.BaseDirectory + @"Rss\" + aTag.ID + ".xml";
                File.Delete(aCache);

                Assert.Empty(Ui.Dismiss(() => aGroups.FocusedNode = aFeed));
                Assert.Equal(2, aItems.Nodes.Count);
                // Each item line holds title, time and author separated by spaces. The hour is
                // matched loosely and the minutes exactly.
                Assert.Matches("^第一篇 +2025-01-06 [0-9]{2}:05 +张三$", aItems.Nodes[0].Text);
                Assert.StartsWith("Second ", aItems.Nodes[1].Text);
                Assert.Contains("第一篇", File.ReadAllText(aCache));

                // 订阅读不到时提示, 文章从 Rss\ID.xml 再次列出
                aListener.Stop();
                // Focusing the group first makes selecting the feed again a real focus change, so
                // its items are reloaded.
                aGroups.FocusedNode = Ui.Node(aGroups.Nodes, "技术");
                List<string> aTexts = Ui.Dismiss(() => aGroups.FocusedNode = Ui.Node(Ui.Node(aGroups.Nodes, "技术").Nodes, "博客"));
                Assert.StartsWith("无法读取订阅", aTexts.Single());
                Assert.Equal(2, aItems.Nodes.Count);
                // Items listed from the cache still carry their link as the node Tag.
                Assert.Equal("http://127.0.0.1/1", aItems.Nodes[0].Tag);

                // 第一次保存就读不到订阅时存下的缓存, 再列出时没有文章
                File.Delete(aCache);
                // SaveRss is called directly while the listener is stopped.
                RssGroupManager.SaveRss(aTag.ID, aUrl);
                aGroups.FocusedNode = Ui.Node(aGroups.Nodes, "技术");
                aTexts = Ui.Dismiss(() => aGroups.FocusedNode = Ui.Node(Ui.Node(aGroups.Nodes, "技术").Nodes, "博客"));
                Assert.StartsWith("无法读取订阅", aTexts.Single());
                Assert.Empty(aItems.Nodes);
            }
        }

        [Fact]
        public void Rss_ImportOpml_AddsFeeds()
        {
            string aDb = NewStore(true);
            string aPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".opml");
            // The OPML has group 新闻 with feeds A and B, plus a nested group 国内 holding feed C. Two
            // groups and three feeds make five RssGroup rows.
            File.WriteAllText(aPath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><opml version=\"1.0\"><head><title>订阅</title></head><body>" +
                "<outline title=\"新闻\" text=\"新闻\"><outline type=\"rss\" title=\"A\" text=\"A\" xmlUrl=\"http://127.0.0.1/a.xml\" />" +
                "<outline type=\"rss\" title=\"B\" text=\"B\" xmlUrl=\"http://127.0.0.1/b.xml\" />" +
                "<outline title=\"国内\" text=\"国内\"><outline type=\"rss\" title=\"C\" text=\"C\" xmlUrl=\"http://127.0.0.1/c.xml\" /></outline></outline></body></opml>");
            using (frmMain aMain = Ui.Open())
            {
                frmRss aForm = null;
                Assert.Empty(Ui.Dismiss(() => aForm = Child<frmRss>(aMain, "btnRss_ItemClick")));
                List<string> aTexts = Ui.Dismiss(() => Ui.Call(aForm, "ImportOpml", aPath));
                Assert.Equal("导入成功", aTexts.Single());
                TreeList aGroups = Ui.Get<TreeList>(aForm, "treeGroup");
                TreeListNode aNews = Ui.Node(aGroups.Nodes, "新闻");
                // Feed nodes carry a FavoriteTag whose Category is the feed URL and whose Type is
                // RSS.
                Assert.Equal("http://127.0.0.1/b.xml", ((FavoriteTag)Ui.Node(aNews.Nodes, "B").Tag).Category);
                Assert.Equal("RSS", ((FavoriteTag)Ui.Node(aNews.Nodes, "A").Tag).Type);
                Assert.Equal(5, Convert.ToInt32(TestServer.Scalar(aDb, "SELECT COUNT(*) FROM RssGroup")));

                // 再次导入: 同名的分组各自收下自己的订阅
                Assert.Equal("导入成功", Ui.Dismiss(() => Ui.Call(aForm, "ImportOpml", aPath)).Single());
                // The second import adds a second 新闻, and MAX(ID) picks the newer one. It holds A,
                // B and 国内, three children, while the newer 国内 holds only C.
                Assert.Equal(3, Convert.ToInt32(TestServer.Scalar(aDb, "SELECT COUNT(*) FROM RssGroup WHERE ParentID = (SELECT MAX(ID) FROM RssGroup WHERE FullName = '新闻')")));
                Assert.Equal(1, Convert.ToInt32(TestServer.Scalar(aDb, "SELECT COUNT(*) FROM RssGroup WHERE ParentID = (SELECT MAX(ID) FROM RssGroup WHERE FullName = '国内')")));
            }
            // The temporary OPML file is removed after the form has been closed.
            File.Delete(aPath);
        }
    }
}

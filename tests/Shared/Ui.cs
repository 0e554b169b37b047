/*
 * Helpers that drive real WinForms windows from tests. Reflection reads private fields and calls
 * private handlers. Pump and Settle run the message loop until a condition holds or queued work is
 * done. Dismiss answers message boxes and file dialogs that appear while an action runs and
 * records their texts in Messages. Open and OpenSolution show the main form and load a solution
 * against the test server, and MenuClick and Node reach tree nodes and their context menu.
 * Everything runs on the calling thread, which has to be the thread that owns the forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WinAutoCode;
using WinAutoCode.BULayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// 驱动真实窗体: 取私有控件, 调用事件处理, 处理消息, 自动关闭消息框与文件对话框
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Takes public as well as non-public instance members, so the helpers reach designer
        /// fields and handlers whatever their access.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static T Get<T>(object form, string name)
        {
            // An unknown name makes GetField return null, and this line then fails with a
            // NullReferenceException instead of a clear message.
            return (T)form.GetType().GetField(name, Private).GetValue(form);
        }

        public static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, Private).Invoke(form, args);
        }

        /// <summary>
        /// 处理消息直到条件成立 (最多 15 秒)
        /// </summary>
        public static void Pump(Func<bool> until)
        {
            // The condition is tested after every DoEvents. With a 15-second limit and 20 ms
            // sleeps that allows roughly 750 polls, and after the deadline it is tested once more
            // so the assertion reports the final state.
            DateTime aEnd = DateTime.Now.AddSeconds(15);
            do
            {
                Application.DoEvents();
                if (until())
                    return;
                System.Threading.Thread.Sleep(20);
            }
            while (DateTime.Now < aEnd);
            Assert.True(until(), "等待超时");
        }

        /// <summary>
        /// 处理消息直到此前用 BeginInvoke 排队的工作都已执行
        /// </summary>
        public static void Settle(Control control)
        {
            bool aDone = false;
            // BeginInvoke queues behind calls posted earlier, so by the time this one sets the
            // flag, everything posted before it has run.
            control.BeginInvoke(new MethodInvoker(() => aDone = true));
            Pump(() => aDone);
        }

        /// <summary>
        /// 执行 action, 期间弹出的消息框按 确定 关闭, 文件对话框按 取消 关闭; 返回消息框的文字
        /// </summary>
        public static List<string> Messages = new List<string>();

        public static List<string> Dismiss(Action action)
        {
            // Messages is replaced on every call, so after a Dismiss it holds only the texts from
            // that call.
            List<string> aTexts = Messages = new List<string>();
            Timer aTimer = new Timer();
            aTimer.Interval = 100;
            // The WinForms timer ticks on the UI thread, also inside a shown dialog's modal loop.
            // That is how the dialog gets closed while action is still blocked in it.
            aTimer.Tick += delegate
            {
                // OpenForms is copied first because closing a dialog by setting DialogResult
                // removes it from the live collection during the loop.
                foreach (Form aForm in new ArrayList(Application.OpenForms))
                {
                    string aType = aForm.GetType().Name;
                    if (aType == "MessageBoxForm")
                    {
                        aTexts.Add(Get<string>(aForm, "msgbox_text"));
                        aForm.DialogResult = DialogResult.OK;
                    }
                    if (aType == "DialogForm")
                        aForm.DialogResult = DialogResult.Cancel;
                }
            };
            aTimer.Start();
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                aTimer.Dispose();
            }
            return aTexts;
        }

        /// <summary>
        /// 以无方案状态打开主窗体
        /// </summary>
        public static frmMain Open()
        {
            // Clearing Glob.Solution makes the new main form start with no solution loaded.
            Glob.Solution = new SolutionManager();
            frmMain aMain = new frmMain();
            aMain.Show();
            Application.DoEvents();
            return aMain;
        }

        /// <summary>
        /// 新建指向替身库 db 的方案 (set 可改其设置), 从主窗体的 打开方案 菜单打开它, 等树加载完;
        /// 期间的消息在 Messages
        /// </summary>
        public static SolutionManager OpenSolution(frmMain main, string db, string password = TestServer.Password, Action<SolutionManager> set = null)
        {
            // Called for its side effect of creating the database when it is missing.
            TestServer.ConnectionString(db);
            SolutionManager aSolution = new SolutionManager();
            aSolution.FullName = "方案_" + db + "_" + Guid.NewGuid().ToString("N").Substring(0, 4);
            aSolution.DBType = "SQLSERVER";
            aSolution.DBServer = "127.0.0.1," + TestServer.Port;
            aSolution.DataBase = db;
            aSolution.DBUser = TestServer.User;
            aSolution.DBPwd = password;
            if (set != null)
                set(aSolution);
            Assert.NotEqual("", aSolution.Add(null));
            main.LoadSolution();
            Dismiss(() =>
            {
                // Single fails unless exactly one menu entry carries this solution's ID as its
                // Tag. Running the click inside Dismiss answers OK to any prompt about closing the
                // current solution.
                Get<BarSubItem>(main, "menuSolution").ItemLinks.Cast<BarItemLink>().Single(l => aSolution.ID.Equals(l.Item.Tag)).Item.PerformClick();
                Settle(main);
            });
            return aSolution;
        }

        /// <summary>
        /// 在主窗体的树上选中结点, 用菜单键 (WM_CONTEXTMENU) 打开右键菜单并点其中一项
        /// </summary>
        public static void MenuClick(frmMain main, string tree, TreeListNode node, string item)
        {
            TreeList aTree = Get<TreeList>(main, tree);
            aTree.FocusedNode = node;
            // An lParam of -1 marks WM_CONTEXTMENU as coming from the keyboard rather than from a
            // mouse position. WndProc is protected, so it is invoked through reflection.
            Message aMessage = Message.Create(aTree.Handle, 0x007B, aTree.Handle, (IntPtr)(-1));
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aTree, new object[] { aMessage });
            ContextMenuStrip aMenu = Get<ContextMenuStrip>(main, "contextMenuStrip1");
            Assert.Same(aTree, aMenu.SourceControl);
            Get<ToolStripMenuItem>(main, item).PerformClick();
            aMenu.Close();
        }

        /// <summary>
        /// 文字为 text 的那个结点
        /// </summary>
        public static TreeListNode Node(TreeListNodes nodes, string text)
        {
            // Searches only this one level. Zero nodes or several nodes with the text fail the
            // test.
            return nodes.Cast<TreeListNode>().Single(n => n.Text == text);
        }
    }
}

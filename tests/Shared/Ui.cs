using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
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
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Private).GetValue(form);
        }

        public static void Set(object form, string name, object value)
        {
            form.GetType().GetField(name, Private).SetValue(form, value);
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
        /// 执行 action, 期间弹出的消息框和文件对话框自动关闭; 返回消息框的文字
        /// </summary>
        public static List<string> Messages = new List<string>();

        public static List<string> Dismiss(Action action)
        {
            List<string> aTexts = Messages = new List<string>();
            Timer aTimer = new Timer();
            aTimer.Interval = 100;
            aTimer.Tick += delegate
            {
                foreach (Form aForm in new ArrayList(Application.OpenForms))
                {
                    string aType = aForm.GetType().Name;
                    if (aType == "MessageBoxForm")
                        aTexts.Add(Get<string>(aForm, "msgbox_text"));
                    if (aType == "MessageBoxForm" || aType == "DialogForm")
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
            Glob.Solution = new SolutionManager();
            frmMain aMain = new frmMain();
            aMain.Show();
            Application.DoEvents();
            return aMain;
        }
    }
}

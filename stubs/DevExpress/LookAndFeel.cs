// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.LookAndFeel / DevExpress.Skins / DevExpress.UserSkins 部分.
// 基于 System.Windows.Forms 自行编写, 只含本项目调用的类型与成员. 皮肤只是几组纯色, 绘制器画简单的矩形.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;

namespace DevExpress.Skins
{
    /// <summary>一个皮肤: 名称和几种颜色</summary>
    public class SkinContainer
    {
        internal SkinContainer(string name, Color back, Color border, Color buttonTop, Color buttonBottom, Color fore)
        {
            SkinName = name;
            Back = back; Border = border; ButtonTop = buttonTop; ButtonBottom = buttonBottom; Fore = fore;
        }
        public string SkinName { get; private set; }
        internal Color Back, Border, ButtonTop, ButtonBottom, Fore;
    }

    /// <summary>皮肤列表</summary>
    public class SkinContainerCollection : IEnumerable
    {
        internal readonly List<SkinContainer> List = new List<SkinContainer>();
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
        internal SkinContainer Find(string name)
        {
            foreach (SkinContainer s in List)
                if (string.Equals(s.SkinName, name, StringComparison.OrdinalIgnoreCase))
                    return s;
            return null;
        }
        internal void Add(SkinContainer skin)
        {
            if (Find(skin.SkinName) == null)
                List.Add(skin);
        }
    }

    /// <summary>皮肤管理器: 已登记的皮肤</summary>
    public class SkinManager
    {
        private static readonly SkinManager defaultManager = new SkinManager();
        private readonly SkinContainerCollection skins = new SkinContainerCollection();

        private SkinManager()
        {
            skins.Add(new SkinContainer("Caramel", Color.FromArgb(236, 227, 207), Color.FromArgb(160, 140, 100), Color.FromArgb(250, 240, 220), Color.FromArgb(214, 196, 160), Color.Black));
            skins.Add(new SkinContainer("Black", Color.FromArgb(72, 72, 72), Color.FromArgb(30, 30, 30), Color.FromArgb(110, 110, 110), Color.FromArgb(50, 50, 50), Color.White));
            skins.Add(new SkinContainer("Blue", Color.FromArgb(210, 226, 246), Color.FromArgb(100, 140, 200), Color.FromArgb(235, 243, 253), Color.FromArgb(170, 200, 240), Color.Black));
            skins.Add(new SkinContainer("Coffee", Color.FromArgb(200, 184, 160), Color.FromArgb(110, 85, 60), Color.FromArgb(230, 215, 190), Color.FromArgb(170, 140, 110), Color.Black));
            skins.Add(new SkinContainer("Lilian", Color.FromArgb(232, 232, 240), Color.FromArgb(150, 150, 180), Color.FromArgb(250, 250, 255), Color.FromArgb(205, 205, 225), Color.Black));
            skins.Add(new SkinContainer("Money Twins", Color.FromArgb(190, 215, 235), Color.FromArgb(80, 120, 160), Color.FromArgb(225, 240, 250), Color.FromArgb(150, 185, 215), Color.Black));
        }

        public static SkinManager Default { get { return defaultManager; } }

        public SkinContainerCollection Skins { get { return skins; } }

        /// <summary>允许窗体使用皮肤; 这里的窗体本就取皮肤颜色, 无需再做什么</summary>
        public static void EnableFormSkins()
        {
        }
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>Office 系列皮肤</summary>
    public static class OfficeSkins
    {
        /// <summary>把 Office 系列皮肤登记到 SkinManager.Default</summary>
        public static void Register()
        {
            SkinContainerCollection skins = SkinManager.Default.Skins;
            skins.Add(new SkinContainer("Office 2007 Blue", Color.FromArgb(191, 219, 255), Color.FromArgb(101, 147, 207), Color.FromArgb(227, 239, 255), Color.FromArgb(175, 210, 255), Color.Black));
            skins.Add(new SkinContainer("Office 2007 Black", Color.FromArgb(83, 83, 83), Color.FromArgb(40, 40, 40), Color.FromArgb(140, 140, 140), Color.FromArgb(70, 70, 70), Color.White));
            skins.Add(new SkinContainer("Office 2007 Silver", Color.FromArgb(208, 212, 221), Color.FromArgb(140, 145, 160), Color.FromArgb(240, 242, 245), Color.FromArgb(195, 200, 210), Color.Black));
        }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>外观设置: 当前皮肤名与对应的绘制器</summary>
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
        private string skinName;

        /// <summary>全局外观; 未单独设置皮肤的控件都跟随它</summary>
        public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }

        /// <summary>皮肤名; 未设置时跟随 Default</summary>
        public string SkinName
        {
            get
            {
                if (skinName == null)
                    return this == defaultLookAndFeel ? "Caramel" : defaultLookAndFeel.SkinName;
                return skinName;
            }
            set { SetSkinStyle(value); }
        }

        /// <summary>皮肤改变</summary>
        public event EventHandler StyleChanged;

        public void SetSkinStyle(string skinName)
        {
            this.skinName = skinName;
            EventHandler handler = StyleChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        internal SkinContainer Skin
        {
            get
            {
                SkinContainer skin = SkinManager.Default.Skins.Find(SkinName);
                return skin ?? (SkinContainer)SkinManager.Default.Skins.List[0];
            }
        }

        /// <summary>当前皮肤的绘制器</summary>
        public LookAndFeelPainters Painter { get { return new LookAndFeelPainters(Skin); } }
    }

    /// <summary>一组绘制器: 分组面板, 边框, 按钮</summary>
    public class LookAndFeelPainters
    {
        internal LookAndFeelPainters(SkinContainer skin)
        {
            GroupPanel = new SkinPainter(skin, 0);
            Border = new SkinPainter(skin, 1);
            Button = new SkinPainter(skin, 2);
        }
        public ObjectPainter GroupPanel { get; private set; }
        public ObjectPainter Border { get; private set; }
        public ObjectPainter Button { get; private set; }
    }

    /// <summary>用皮肤颜色画纯色面板, 边框或渐变按钮</summary>
    internal class SkinPainter : ObjectPainter
    {
        private readonly SkinContainer skin;
        private readonly int kind;
        public SkinPainter(SkinContainer skin, int kind) { this.skin = skin; this.kind = kind; }

        public override void DrawObject(ObjectInfoArgs e)
        {
            Graphics g = e.Cache.Graphics;
            Rectangle r = e.Bounds;
            if (r.Width <= 0 || r.Height <= 0) return;
            if (kind == 0)
            {
                using (Brush b = new SolidBrush(skin.Back)) g.FillRectangle(b, r);
            }
            else if (kind == 1)
            {
                using (Pen p = new Pen(skin.Border)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
            else
            {
                using (Brush b = new LinearGradientBrush(new Rectangle(r.X, r.Y, r.Width, r.Height + 1), skin.ButtonTop, skin.ButtonBottom, LinearGradientMode.Vertical))
                    g.FillRectangle(b, r);
                using (Pen p = new Pen(skin.Border)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }
    }

    /// <summary>默认外观组件; LookAndFeel 即 UserLookAndFeel.Default</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }

    /// <summary>皮肤颜色, 供本替身的控件取用</summary>
    internal static class SkinColors
    {
        public static Color Back { get { return UserLookAndFeel.Default.Skin.Back; } }
        public static Color Border { get { return UserLookAndFeel.Default.Skin.Border; } }
        public static Color Fore { get { return UserLookAndFeel.Default.Skin.Fore; } }
        public static Color ButtonTop { get { return UserLookAndFeel.Default.Skin.ButtonTop; } }
    }
}

// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.XtraBars.Docking, DevExpress.XtraTabbedMdi 与 DevExpress.XtraNavBar 部分.
// 基于 System.Windows.Forms 自行编写, 只含本项目调用的类型与成员.
// 自动隐藏容器在窗体边上竖排各停靠面板的标题; 单击标题弹出该面板, 再次单击或焦点离开时收回; Visibility=Visible 时面板固定停靠在窗体上.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>停靠位置</summary>
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    /// <summary>面板的可见状态</summary>
    public enum DockVisibility { Visible, Hidden, AutoHide }

    /// <summary>自动隐藏容器集合</summary>
    public class AutoHideContainerCollection : List<AutoHideContainer>
    {
    }

    /// <summary>停靠管理器 (保存设置)</summary>
    public class DockManager : Component, ISupportInitialize
    {
        private readonly AutoHideContainerCollection autoHideContainers = new AutoHideContainerCollection();
        private readonly StringCollection topZIndexControls = new StringCollection();

        public DockManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public AutoHideContainerCollection AutoHideContainers { get { return autoHideContainers; } }
        /// <summary>
        /// Form is only stored in this stub and nothing reads it, unlike DevExpress, where setting
        /// Form attaches the dock manager to that form so its panels dock there.
        /// </summary>
        public ContainerControl Form { get; set; }
        public StringCollection TopZIndexControls { get { return topZIndexControls; } }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>面板内放控件的容器</summary>
    public class ControlContainer : Panel
    {
    }

    /// <summary>停靠面板: 标题栏 (Text) 加内容; 标题栏右端的按钮在固定与自动隐藏之间切换</summary>
    public class DockPanel : Panel
    {
        private const int CaptionHeight = 22;
        private DockingStyle dock = DockingStyle.Left;
        private DockVisibility visibility = DockVisibility.Visible;
        internal AutoHideContainer AutoHideOwner;

        public DockPanel()
        {
            Padding = new Padding(2, CaptionHeight + 2, 2, 2);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UserLookAndFeel.Default.StyleChanged += OnStyleChanged;
        }

        private void OnStyleChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                UserLookAndFeel.Default.StyleChanged -= OnStyleChanged;
            base.Dispose(disposing);
        }

        /// <summary>停靠位置 (隐藏了 Control.Dock)</summary>
        public new DockingStyle Dock
        {
            get { return dock; }
            // Setting Dock here only stores the value; the panel moves only when
            // AutoHideContainer.ApplyVisibility next runs for it, unlike DevExpress, where setting
            // Dock re-docks the panel at once.
            set { dock = value; }
        }

        public Guid ID { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); if (AutoHideOwner != null) AutoHideOwner.Invalidate(); }
        }

        /// <summary>可见状态; 设为 Visible 时面板固定停靠在窗体上, AutoHide 时收进自动隐藏容器</summary>
        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                if (AutoHideOwner != null)
                    AutoHideOwner.ApplyVisibility(this);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ControlContainer)
                ((Control)e.Control).Dock = DockStyle.Fill;
        }

        private Rectangle PinBounds { get { return new Rectangle(Width - CaptionHeight, 2, CaptionHeight - 4, CaptionHeight - 4); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle cap = new Rectangle(0, 0, Width, CaptionHeight);
            using (Brush b = new SolidBrush(SkinColors.ButtonTop)) e.Graphics.FillRectangle(b, cap);
            using (Pen p = new Pen(SkinColors.Border))
            {
                e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                e.Graphics.DrawLine(p, 0, CaptionHeight, Width, CaptionHeight);
                Rectangle pin = PinBounds;
                e.Graphics.DrawRectangle(p, pin);
                // 固定时画一条横线 (点击收起), 自动隐藏时画一条竖线 (点击固定)
                if (visibility == DockVisibility.Visible)
                    e.Graphics.DrawLine(p, pin.Left + 3, pin.Top + pin.Height / 2, pin.Right - 3, pin.Top + pin.Height / 2);
                else
                    e.Graphics.DrawLine(p, pin.Left + pin.Width / 2, pin.Top + 3, pin.Left + pin.Width / 2, pin.Bottom - 3);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, Width - CaptionHeight - 4, CaptionHeight), Color.Black,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (PinBounds.Contains(e.Location))
                Visibility = visibility == DockVisibility.Visible ? DockVisibility.AutoHide : DockVisibility.Visible;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (visibility == DockVisibility.AutoHide && AutoHideOwner != null)
                AutoHideOwner.Collapse(this);
        }
    }

    /// <summary>自动隐藏容器: 停靠在窗体边上, 竖排显示其中各面板的标题</summary>
    public class AutoHideContainer : Panel, IMessageFilter
    {
        private readonly List<DockPanel> panels = new List<DockPanel>();
        private DockPanel shown;

        public AutoHideContainer()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            UserLookAndFeel.Default.StyleChanged += OnStyleChanged;
            BackColor = SkinColors.Back;
        }

        protected override ControlCollection CreateControlsInstance()
        {
            return new HideControls(this);
        }

        /// <summary>加入的停靠面板不作为子控件, 而是登记为本容器的面板</summary>
        private class HideControls : ControlCollection
        {
            private readonly AutoHideContainer owner;
            public HideControls(AutoHideContainer owner) : base(owner) { this.owner = owner; }

            public override void Add(Control value)
            {
                DockPanel panel = value as DockPanel;
                if (panel == null)
                {
                    base.Add(value);
                    return;
                }
                panel.AutoHideOwner = owner;
                owner.panels.Add(panel);
                panel.Visible = false;
                owner.ApplyVisibility(panel);
                owner.Invalidate();
            }
        }

        private void OnStyleChanged(object sender, EventArgs e)
        {
            BackColor = SkinColors.Back;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UserLookAndFeel.Default.StyleChanged -= OnStyleChanged;
                if (shown != null)
                    Application.RemoveMessageFilter(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>各自动隐藏面板的标题区域</summary>
        private List<KeyValuePair<DockPanel, Rectangle>> Tabs(Graphics g)
        {
            List<KeyValuePair<DockPanel, Rectangle>> tabs = new List<KeyValuePair<DockPanel, Rectangle>>();
            int y = 4;
            foreach (DockPanel p in panels)
            {
                if (p.Visibility != DockVisibility.AutoHide) continue;
                int len = (int)g.MeasureString(p.Text ?? "", Font).Width + 16;
                tabs.Add(new KeyValuePair<DockPanel, Rectangle>(p, new Rectangle(1, y, Width - 3, len)));
                y += len + 4;
            }
            return tabs;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (KeyValuePair<DockPanel, Rectangle> tab in Tabs(e.Graphics))
            {
                Rectangle r = tab.Value;
                using (Brush b = new SolidBrush(tab.Key == shown ? SkinColors.Border : SkinColors.ButtonTop)) e.Graphics.FillRectangle(b, r);
                using (Pen p = new Pen(SkinColors.Border)) e.Graphics.DrawRectangle(p, r);
                e.Graphics.TranslateTransform(r.Right - 2, r.Top + 8);
                e.Graphics.RotateTransform(90);
                using (Brush b = new SolidBrush(tab.Key == shown ? Color.White : Color.Black))
                    e.Graphics.DrawString(tab.Key.Text ?? "", Font, b, 0, 0);
                e.Graphics.ResetTransform();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            using (Graphics g = CreateGraphics())
            {
                foreach (KeyValuePair<DockPanel, Rectangle> tab in Tabs(g))
                {
                    if (!tab.Value.Contains(e.Location)) continue;
                    if (tab.Key == shown)
                        Collapse(tab.Key);
                    else
                        Expand(tab.Key);
                    return;
                }
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            PlaceShown();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceShown();
        }

        /// <summary>弹出的面板跟随容器的位置和高度</summary>
        private void PlaceShown()
        {
            if (shown != null && shown.Parent == Parent)
                shown.Bounds = new Rectangle(Right, Top, shown.Width, Height);
        }

        /// <summary>面板弹出时, 在面板和容器以外按下鼠标即收回面板 (弹出的菜单除外)</summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_NCLBUTTONDOWN = 0xA1;
            if (shown == null || (m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_NCLBUTTONDOWN))
                return false;
            Control target = Control.FromChildHandle(m.HWnd);
            if (target == null || target is ToolStripDropDown)
                return false;
            for (Control c = target; c != null; c = c.Parent)
                if (c == shown || c == this || c is ToolStripDropDown)
                    return false;
            DockPanel panel = shown;
            BeginInvoke(new MethodInvoker(delegate { Collapse(panel); }));
            return false;
        }

        /// <summary>在容器旁弹出面板</summary>
        internal void Expand(DockPanel panel)
        {
            if (Parent == null) return;
            if (shown != null && shown != panel)
                Collapse(shown);
            if (panel.Parent != Parent)
                Parent.Controls.Add(panel);
            ((Control)panel).Dock = DockStyle.None;
            panel.Bounds = new Rectangle(Right, Top, panel.Width, Height);
            panel.Visible = true;
            panel.BringToFront();
            if (shown == null)
                Application.AddMessageFilter(this);
            shown = panel;
            panel.SelectNextControl(null, true, true, true, false);
            Invalidate();
        }

        /// <summary>收回弹出的面板</summary>
        internal void Collapse(DockPanel panel)
        {
            if (panel.Visibility == DockVisibility.AutoHide)
                panel.Visible = false;
            if (shown == panel)
            {
                shown = null;
                Application.RemoveMessageFilter(this);
            }
            Invalidate();
        }

        /// <summary>按面板的 Visibility 放置: Visible 时固定停靠在窗体上 (容器旁), 其它时收起</summary>
        internal void ApplyVisibility(DockPanel panel)
        {
            if (panel.Visibility == DockVisibility.Visible)
            {
                if (Parent == null) return;
                if (shown == panel) Collapse(panel);
                if (panel.Parent != Parent)
                    Parent.Controls.Add(panel);
                ((Control)panel).Dock = panel.Dock == DockingStyle.Right ? DockStyle.Right
                    : panel.Dock == DockingStyle.Top ? DockStyle.Top
                    : panel.Dock == DockingStyle.Bottom ? DockStyle.Bottom : DockStyle.Left;
                // 停靠从下标大的控件排起; 面板的下标须小于容器, 才停靠在容器的内侧
                ControlCollection cs = Parent.Controls;
                if (cs.GetChildIndex(panel) > cs.GetChildIndex(this))
                {
                    cs.SetChildIndex(panel, cs.GetChildIndex(this));
                    if (cs.GetChildIndex(panel) > cs.GetChildIndex(this))
                        cs.SetChildIndex(this, cs.GetChildIndex(panel));
                }
                panel.Visible = true;
            }
            else
            {
                panel.Visible = false;
                ((Control)panel).Dock = DockStyle.None;
                if (shown == panel) Collapse(panel);
            }
            panel.Invalidate();
            Invalidate();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent == null) return;
            foreach (DockPanel p in panels)
                if (p.Visibility == DockVisibility.Visible)
                    ApplyVisibility(p);
        }
    }
}

namespace DevExpress.XtraTabbedMdi
{
    /// <summary>MDI 管理器: MDI 子窗体仍是 MdiParent 的 MDI 窗口</summary>
    public class XtraTabbedMdiManager : Component, ISupportInitialize
    {
        public XtraTabbedMdiManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }
        /// <summary>
        /// MdiParent is only stored in this stub, so MDI child forms stay ordinary MDI windows,
        /// unlike DevExpress, where the manager shows each MDI child of that parent as a tab page.
        /// </summary>
        public Form MdiParent { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraNavBar
{
    /// <summary>导航窗格选项</summary>
    public class NavPaneOptions
    {
        public int ExpandedWidth { get; set; }
    }

    /// <summary>导航栏 (无组时只是一块空白区域)</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        private readonly NavPaneOptions optionsNavPane = new NavPaneOptions();
        /// <summary>
        /// This stub draws no groups, links or navigation pane, and ActiveGroup, ContentButtonHint
        /// and OptionsNavPane are only stored, unlike the DevExpress NavBarControl, which renders
        /// its groups and their items.
        /// </summary>
        public object ActiveGroup { get; set; }
        public string ContentButtonHint { get; set; }
        public NavPaneOptions OptionsNavPane { get { return optionsNavPane; } }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

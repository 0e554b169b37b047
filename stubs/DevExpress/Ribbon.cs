// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.XtraBars.Ribbon 部分 (功能区窗体, 功能区, 页, 组, 状态栏, 图库).
// 基于 System.Windows.Forms 自行编写, 只含本项目调用的类型与成员. 功能区由 ToolStrip 组成: 顶部一行是快速工具栏和页标签,
// 下面是当前页的各组按钮; 隐藏的页不显示.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>带功能区的窗体; 功能区各项的快捷键在此处理</summary>
    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Ribbon != null && Ribbon.ProcessShortcut(keyData))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>功能区项集合</summary>
    public class RibbonBarItems : List<BarItem>
    {
    }

    /// <summary>功能区页集合</summary>
    public class RibbonPageCollection : List<RibbonPage>
    {
        private readonly RibbonControl ribbon;
        internal RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }

        public new void AddRange(IEnumerable<RibbonPage> pages)
        {
            foreach (RibbonPage p in pages)
            {
                p.Ribbon = ribbon;
                Add(p);
            }
            ribbon.Rebuild();
        }
    }

    /// <summary>功能区页的组集合</summary>
    public class RibbonPageGroupCollection : List<RibbonPageGroup>
    {
        private readonly RibbonPage page;
        internal RibbonPageGroupCollection(RibbonPage page) { this.page = page; }

        public new void AddRange(IEnumerable<RibbonPageGroup> groups)
        {
            foreach (RibbonPageGroup g in groups)
            {
                g.Page = page;
                Add(g);
            }
            page.Changed();
        }
    }

    /// <summary>功能区页; Visible 为 false 时页不显示</summary>
    public class RibbonPage : Component
    {
        private readonly RibbonPageGroupCollection groups;
        private bool visible = true;
        private string text;
        internal RibbonControl Ribbon;

        public RibbonPage() { groups = new RibbonPageGroupCollection(this); }

        public RibbonPageGroupCollection Groups { get { return groups; } }
        /// <summary>
        /// KeyTip is only stored in this stub and is never shown (the same holds for
        /// RibbonPageGroup.KeyTip). In DevExpress, pressing Alt over the ribbon displays these key
        /// tips on the pages and groups.
        /// </summary>
        public string KeyTip { get; set; }
        public string Name { get; set; }
        public string Text { get { return text; } set { text = value; Changed(); } }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(); }
        }

        internal void Changed()
        {
            if (Ribbon != null) Ribbon.Rebuild();
        }
    }

    /// <summary>功能区页中的一组按钮</summary>
    public class RibbonPageGroup : Component
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        internal RibbonPage Page;

        public RibbonPageGroup()
        {
            itemLinks.Changed += delegate { if (Page != null) Page.Changed(); };
        }

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public string KeyTip { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    /// <summary>快速工具栏 (功能区顶行)</summary>
    public class RibbonQuickAccessToolbar
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        internal RibbonQuickAccessToolbar(RibbonControl ribbon)
        {
            itemLinks.Changed += delegate { ribbon.Rebuild(); };
        }
        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
    }

    /// <summary>应用程序菜单 (只保存设置)</summary>
    public class ApplicationMenu : Component, ISupportInitialize
    {
        public ApplicationMenu(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }
        public object BottomPaneControlContainer { get; set; }
        public object RightPaneControlContainer { get; set; }
        public string Name { get; set; }
        public RibbonControl Ribbon { get; set; }
        public int RightPaneWidth { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>功能区控件: 停靠在窗体顶部</summary>
    public class RibbonControl : Control
    {
        private const int HeaderHeight = 27;
        private const int BodyHeight = 96;
        private readonly RibbonBarItems items = new RibbonBarItems();
        private readonly RibbonPageCollection pages;
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private readonly RibbonQuickAccessToolbar toolbar;
        private readonly ToolStrip header;
        private readonly Panel body;
        private RibbonPage selectedPage;
        private bool initialized;

        public RibbonControl()
        {
            pages = new RibbonPageCollection(this);
            toolbar = new RibbonQuickAccessToolbar(this);
            header = new ToolStrip();
            header.GripStyle = ToolStripGripStyle.Hidden;
            header.Dock = DockStyle.Top;
            header.CanOverflow = false;
            body = new Panel();
            body.Dock = DockStyle.Fill;
            Controls.Add(body);
            Controls.Add(header);
            Dock = DockStyle.Top;
            Height = HeaderHeight + BodyHeight;
            UserLookAndFeel.Default.StyleChanged += OnStyleChanged;
            ApplySkin();
        }

        /// <summary>
        /// The application button settings, its drop-down control and its key tip, are only stored
        /// here. This stub draws no application button; Rebuild shows ApplicationIcon as a plain
        /// 16×16 label in the header. The DevExpress ribbon draws a clickable application button
        /// that opens the drop-down.
        /// </summary>
        public object ApplicationButtonDropDownControl { get; set; }
        public string ApplicationButtonKeyTip { get; set; }
        public Bitmap ApplicationIcon { get; set; }
        /// <summary>
        /// Images and LargeImages are kept but never read anywhere in this file. In DevExpress they
        /// are the image collections from which ribbon items take their pictures by index.
        /// </summary>
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public RibbonBarItems Items { get { return items; } }
        public int MaxItemId { get; set; }
        public RibbonPageCollection Pages { get { return pages; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get { return toolbar; } }

        /// <summary>当前页</summary>
        public RibbonPage SelectedPage
        {
            get { return selectedPage; }
            set { selectedPage = value; Rebuild(); }
        }

        /// <summary>立即建立功能区的显示</summary>
        public void ForceInitialize()
        {
            initialized = true;
            Rebuild();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            initialized = true;
            Rebuild();
        }

        /// <summary>按某键找带此快捷键的按钮项并引发其 ItemClick</summary>
        internal bool ProcessShortcut(Keys keyData)
        {
            foreach (BarItem item in items)
            {
                BarButtonItem b = item as BarButtonItem;
                if (b != null && b.ItemShortcut != null && b.ItemShortcut.Key == keyData)
                {
                    b.PerformClick();
                    return true;
                }
            }
            return false;
        }

        private void OnStyleChanged(object sender, EventArgs e)
        {
            ApplySkin();
            // 可能正处在图库按钮的单击事件中, 稍后再重建, 以免释放正在处理事件的按钮
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(Rebuild));
        }

        private void ApplySkin()
        {
            BackColor = SkinColors.Back;
            ForeColor = SkinColors.Fore;
            body.BackColor = SkinColors.Back;
            header.BackColor = SkinColors.ButtonTop;
            header.ForeColor = SkinColors.Fore;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                UserLookAndFeel.Default.StyleChanged -= OnStyleChanged;
            base.Dispose(disposing);
        }

        /// <summary>按页, 组, 链接重建显示</summary>
        internal void Rebuild()
        {
            if (!initialized || IsDisposed) return;
            SuspendLayout();
            ClearStrip(header);
            foreach (Control c in new ArrayList(body.Controls))
            {
                body.Controls.Remove(c);
                c.Dispose();
            }

            if (ApplicationIcon != null)
            {
                ToolStripLabel icon = new ToolStripLabel(new Bitmap(ApplicationIcon, new Size(16, 16)));
                header.Items.Add(icon);
            }
            foreach (BarItemLink link in toolbar.ItemLinks)
                header.Items.Add(SmallButton(link.Item));
            if (toolbar.ItemLinks.Count > 0)
                header.Items.Add(new ToolStripSeparator());

            if (selectedPage == null || !selectedPage.Visible || !pages.Contains(selectedPage))
            {
                selectedPage = null;
                foreach (RibbonPage p in pages)
                    if (p.Visible) { selectedPage = p; break; }
            }
            foreach (RibbonPage p in pages)
            {
                if (!p.Visible) continue;
                RibbonPage page = p;
                ToolStripButton tab = new ToolStripButton(page.Text);
                tab.Checked = page == selectedPage;
                tab.Click += delegate { SelectedPage = page; };
                header.Items.Add(tab);
            }

            int x = 2;
            if (selectedPage != null)
            {
                foreach (RibbonPageGroup g in selectedPage.Groups)
                {
                    Panel groupPanel = CreateGroupPanel(g);
                    groupPanel.Location = new Point(x, 2);
                    body.Controls.Add(groupPanel);
                    x += groupPanel.Width + 2;
                }
            }
            Height = HeaderHeight + (selectedPage != null ? BodyHeight : 0);
            body.Visible = selectedPage != null;
            ResumeLayout(true);
        }

        private ToolStripItem SmallButton(BarItem item)
        {
            ToolStripItem view = item.CreateView(this, false);
            ToolStripMenuItem m = view as ToolStripMenuItem;
            if (m == null || m.DropDownItems.Count > 0)
                return view;
            // 工具栏上用按钮而不是菜单项
            ToolStripButton b = new ToolStripButton(item.Caption, m.Image);
            b.DisplayStyle = b.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
            b.ToolTipText = item.Caption;
            b.Click += delegate { item.PerformClick(); };
            m.Dispose();
            return item.Track(b);
        }

        private Panel CreateGroupPanel(RibbonPageGroup g)
        {
            ToolStrip strip = new ToolStrip();
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Dock = DockStyle.None;
            strip.CanOverflow = false;
            strip.AutoSize = true;
            strip.BackColor = SkinColors.Back;
            strip.ForeColor = SkinColors.Fore;
            ToolStripProfessionalRenderer renderer = new ToolStripProfessionalRenderer();
            renderer.RoundedEdges = false;
            strip.Renderer = renderer;
            strip.Location = new Point(0, 0);
            List<Control> boxes = new List<Control>();
            foreach (BarItemLink link in g.ItemLinks)
            {
                Control box = link.Item.CreateControl(this);
                if (box != null)
                    boxes.Add(box);
                else
                    strip.Items.Add(link.Item.CreateView(this, true));
            }

            System.Windows.Forms.Label caption = new System.Windows.Forms.Label();
            caption.Text = g.Text;
            caption.Dock = DockStyle.Bottom;
            caption.Height = 17;
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.ForeColor = SkinColors.Fore;

            Panel p = new Panel();
            p.BorderStyle = BorderStyle.FixedSingle;
            p.Height = BodyHeight - 6;
            p.Controls.Add(caption);
            int x = strip.Items.Count > 0 ? strip.PreferredSize.Width : 0;
            foreach (Control box in boxes)
            {
                box.Location = new Point(x + 2, 2);
                p.Controls.Add(box);
                x += box.Width + 4;
            }
            int width = Math.Max(x, TextRenderer.MeasureText(g.Text ?? "", caption.Font).Width + 10);
            p.Width = width + 4;
            if (strip.Items.Count > 0)
                p.Controls.Add(strip);
            else
                strip.Dispose();
            strip.Height = p.Height - 20;
            return p;
        }

        private static void ClearStrip(ToolStrip strip)
        {
            List<ToolStripItem> old = new List<ToolStripItem>();
            foreach (ToolStripItem i in strip.Items) old.Add(i);
            strip.Items.Clear();
            foreach (ToolStripItem i in old) i.Dispose();
        }
    }

    /// <summary>功能区状态栏: 显示各静态文字项, 靠右对齐的项放在右端</summary>
    public class RibbonStatusBar : StatusStrip
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            itemLinks.Changed += delegate { RebuildItems(); };
            UserLookAndFeel.Default.StyleChanged += OnStyleChanged;
            BackColor = SkinColors.Back;
        }

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public RibbonControl Ribbon { get; set; }

        private void OnStyleChanged(object sender, EventArgs e)
        {
            BackColor = SkinColors.Back;
            ForeColor = SkinColors.Fore;
            foreach (ToolStripItem i in Items)
                i.ForeColor = SkinColors.Fore;
            Invalidate(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                UserLookAndFeel.Default.StyleChanged -= OnStyleChanged;
            base.Dispose(disposing);
        }

        private void RebuildItems()
        {
            List<ToolStripItem> old = new List<ToolStripItem>();
            foreach (ToolStripItem i in Items) old.Add(i);
            Items.Clear();
            foreach (ToolStripItem i in old) i.Dispose();
            bool springAdded = false;
            foreach (BarItemLink link in itemLinks)
            {
                // Only one spring label is added, placed before the first right-aligned link.
                // Every link after it therefore ends up at the right end, whatever its own
                // Alignment. DevExpress places each status bar link by its own Alignment,
                // regardless of the order of the links.
                if (link.Item.Alignment == BarItemLinkAlignment.Right && !springAdded)
                {
                    ToolStripStatusLabel spring = new ToolStripStatusLabel();
                    spring.Spring = true;
                    Items.Add(spring);
                    springAdded = true;
                }
                Items.Add(link.Item.CreateView(Ribbon, false));
            }
        }
    }

    /// <summary>图库中的一项</summary>
    public class GalleryItem
    {
        private string caption;
        private Image image;
        internal GalleryItemGroup Group;

        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public Image Image { get { return image; } set { image = value; Changed(); } }
        /// <summary>
        /// HoverImage is only stored, like BaseGallery.AllowHoverImages: Fill puts only Image on
        /// the buttons. DevExpress shows the hover image when the pointer rests on a gallery item
        /// and hover images are allowed.
        /// </summary>
        public Image HoverImage { get; set; }
        public string Hint { get; set; }

        private void Changed()
        {
            if (Group != null) Group.Changed();
        }

        internal GalleryItem Copy()
        {
            GalleryItem item = new GalleryItem();
            item.caption = caption;
            item.image = image;
            item.HoverImage = HoverImage;
            item.Hint = Hint;
            return item;
        }
    }

    /// <summary>图库组的项集合</summary>
    public class GalleryItemCollection : IEnumerable
    {
        private readonly List<GalleryItem> list = new List<GalleryItem>();
        private readonly GalleryItemGroup group;
        internal GalleryItemCollection(GalleryItemGroup group) { this.group = group; }

        public void Add(GalleryItem item)
        {
            item.Group = group;
            list.Add(item);
            group.Changed();
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>图库中的一组</summary>
    public class GalleryItemGroup
    {
        private readonly GalleryItemCollection items;
        private bool visible = true;
        private string caption;
        internal BaseGallery Gallery;

        public GalleryItemGroup() { items = new GalleryItemCollection(this); }

        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public GalleryItemCollection Items { get { return items; } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }

        internal void Changed()
        {
            if (Gallery != null) Gallery.OnChanged();
        }
    }

    /// <summary>图库组集合</summary>
    public class GalleryItemGroupCollection : IEnumerable
    {
        private readonly List<GalleryItemGroup> list = new List<GalleryItemGroup>();
        private readonly BaseGallery gallery;
        internal GalleryItemGroupCollection(BaseGallery gallery) { this.gallery = gallery; }

        public int Count { get { return list.Count; } }
        public GalleryItemGroup this[int index] { get { return list[index]; } }

        public void AddRange(GalleryItemGroup[] groups)
        {
            foreach (GalleryItemGroup g in groups)
            {
                g.Gallery = gallery;
                list.Add(g);
            }
            gallery.OnChanged();
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>图库的外观</summary>
    public class GalleryAppearance
    {
        private readonly AppearanceObject itemCaption = new AppearanceObject();
        /// <summary>
        /// ItemCaption is handed out but GalleryBox.Fill never applies it, so setting its font or
        /// colors changes nothing in this stub. In DevExpress it styles the captions of the gallery
        /// items.
        /// </summary>
        public AppearanceObject ItemCaption { get { return itemCaption; } }
    }

    /// <summary>图库: 各组及显示设置</summary>
    public class BaseGallery
    {
        private readonly GalleryItemGroupCollection groups;
        private readonly GalleryAppearance appearance = new GalleryAppearance();
        internal event EventHandler Changed;

        public BaseGallery()
        {
            groups = new GalleryItemGroupCollection(this);
            ColumnCount = 4;
            ImageSize = new Size(32, 17);
        }

        public bool AllowHoverImages { get; set; }
        public GalleryAppearance Appearance { get { return appearance; } }
        public int ColumnCount { get; set; }
        public GalleryItemGroupCollection Groups { get { return groups; } }
        public Size ImageSize { get; set; }

        internal void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }

    /// <summary>功能区里的图库</summary>
    public class InRibbonGallery : BaseGallery
    {
        internal InRibbonGallery(RibbonGalleryBarItem owner) { Owner = owner; RowCount = 1; }
        internal RibbonGalleryBarItem Owner;
        public bool FixedHoverImageSize { get; set; }
        public Locations ItemImageLocation { get; set; }
        /// <summary>
        /// RowCount, ItemImageLocation and FixedHoverImageSize are only stored in this stub.
        /// GalleryBox gives the in-ribbon gallery a fixed height of 68 and scrolls its items.
        /// DevExpress sizes the in-ribbon gallery to show RowCount rows.
        /// </summary>
        public int RowCount { get; set; }
    }

    /// <summary>下拉出来的图库</summary>
    public class InDropDownGallery : BaseGallery
    {
        /// <summary>
        /// AllowFilter is only stored, and the drop-down built by GalleryBox.ShowDropDown has no
        /// filter menu. In DevExpress, setting it to true adds a filter menu for choosing which
        /// groups the drop-down gallery shows.
        /// </summary>
        public bool AllowFilter { get; set; }
        public bool ShowItemText { get; set; }
        public bool ShowGroupCaption { get; set; }

        /// <summary>复制另一图库的组和项 (项是副本, 修改不影响原图库)</summary>
        public void CreateFrom(BaseGallery gallery)
        {
            List<GalleryItemGroup> copies = new List<GalleryItemGroup>();
            foreach (GalleryItemGroup g in gallery.Groups)
            {
                GalleryItemGroup copy = new GalleryItemGroup();
                copy.Caption = g.Caption;
                copy.Visible = g.Visible;
                foreach (GalleryItem item in g.Items)
                    copy.Items.Add(item.Copy());
                copies.Add(copy);
            }
            Groups.AddRange(copies.ToArray());
            ColumnCount = gallery.ColumnCount;
            ImageSize = gallery.ImageSize;
            AllowHoverImages = gallery.AllowHoverImages;
        }
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    /// <summary>图库项单击参数</summary>
    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item) { Item = item; }
        public GalleryItem Item { get; private set; }
    }

    public delegate void InplaceGalleryEventHandler(object sender, InplaceGalleryEventArgs e);

    /// <summary>下拉图库初始化参数</summary>
    public class InplaceGalleryEventArgs : EventArgs
    {
        public InplaceGalleryEventArgs(InDropDownGallery popupGallery) { PopupGallery = popupGallery; }
        public InDropDownGallery PopupGallery { get; private set; }
    }

    /// <summary>功能区中图库的显示: 各可见组的项按列排成按钮, 右侧按钮打开下拉图库</summary>
    internal class GalleryBox : Panel
    {
        private readonly RibbonGalleryBarItem owner;
        private readonly FlowLayoutPanel itemsPanel;
        private readonly Button dropButton;
        private readonly ToolTip tip = new ToolTip();
        private bool pending;

        public GalleryBox(RibbonGalleryBarItem owner)
        {
            this.owner = owner;
            InRibbonGallery g = owner.Gallery;
            int cellW = g.ImageSize.Width + 10, cellH = g.ImageSize.Height + 10;
            Size = new Size(Math.Max(1, g.ColumnCount) * cellW + 40, 68);
            dropButton = new Button();
            dropButton.Text = "▼";
            dropButton.Dock = DockStyle.Right;
            dropButton.Width = 18;
            dropButton.Click += delegate { ShowDropDown(); };
            itemsPanel = new FlowLayoutPanel();
            itemsPanel.Dock = DockStyle.Fill;
            itemsPanel.AutoScroll = true;
            Controls.Add(itemsPanel);
            Controls.Add(dropButton);
            g.Changed += OnGalleryChanged;
            Fill(itemsPanel, g, false, delegate (GalleryItem item) { owner.PerformGalleryItemClick(item); });
        }

        private void OnGalleryChanged(object sender, EventArgs e)
        {
            if (pending || IsDisposed) return;
            if (!IsHandleCreated)
            {
                Fill(itemsPanel, owner.Gallery, false, delegate (GalleryItem item) { owner.PerformGalleryItemClick(item); });
                return;
            }
            pending = true;
            BeginInvoke(new MethodInvoker(delegate
            {
                pending = false;
                Fill(itemsPanel, owner.Gallery, false, delegate (GalleryItem item) { owner.PerformGalleryItemClick(item); });
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                owner.Gallery.Changed -= OnGalleryChanged;
                tip.Dispose();
            }
            base.Dispose(disposing);
        }

        internal delegate void ItemHandler(GalleryItem item);

        /// <summary>把图库的可见组的项做成按钮放进面板</summary>
        internal void Fill(FlowLayoutPanel panel, BaseGallery g, bool showText, ItemHandler onClick)
        {
            List<Control> old = new List<Control>();
            foreach (Control c in panel.Controls) old.Add(c);
            panel.Controls.Clear();
            foreach (Control c in old) c.Dispose();
            InDropDownGallery drop = g as InDropDownGallery;
            foreach (GalleryItemGroup group in g.Groups)
            {
                if (!group.Visible) continue;
                if (drop != null && drop.ShowGroupCaption)
                {
                    System.Windows.Forms.Label l = new System.Windows.Forms.Label();
                    l.Text = group.Caption;
                    l.AutoSize = false;
                    l.Width = Math.Max(1, g.ColumnCount) * (g.ImageSize.Width + (showText ? 70 : 10));
                    l.Height = 18;
                    l.Font = new Font(l.Font, FontStyle.Bold);
                    panel.SetFlowBreak(l, true);
                    panel.Controls.Add(l);
                }
                foreach (GalleryItem item in group.Items)
                {
                    GalleryItem it = item;
                    Button b = new Button();
                    b.FlatStyle = FlatStyle.Flat;
                    b.Margin = new Padding(1);
                    b.Image = item.Image;
                    if (showText || item.Image == null)
                    {
                        b.Text = item.Caption;
                        b.TextImageRelation = TextImageRelation.ImageAboveText;
                        b.Size = new Size(g.ImageSize.Width + 70, g.ImageSize.Height + 26);
                    }
                    else
                        b.Size = new Size(g.ImageSize.Width + 8, g.ImageSize.Height + 8);
                    tip.SetToolTip(b, item.Hint ?? item.Caption);
                    b.Click += delegate { onClick(it); };
                    panel.Controls.Add(b);
                }
            }
        }

        /// <summary>打开下拉图库: 先引发 GalleryInitDropDownGallery 让调用方设置它</summary>
        private void ShowDropDown()
        {
            InDropDownGallery popup = new InDropDownGallery();
            owner.OnInitDropDownGallery(new InplaceGalleryEventArgs(popup));
            if (popup.Groups.Count == 0)
                popup.CreateFrom(owner.Gallery);
            ToolStripDropDown dropDown = new ToolStripDropDown();
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.AutoScroll = true;
            int cellW = popup.ImageSize.Width + (popup.ShowItemText ? 72 : 10);
            panel.Size = new Size(Math.Max(1, popup.ColumnCount) * cellW + 24, 320);
            Fill(panel, popup, popup.ShowItemText, delegate (GalleryItem item)
            {
                dropDown.Close();
                owner.PerformGalleryItemClick(item);
            });
            Size size = panel.Size;
            ToolStripControlHost host = new ToolStripControlHost(panel);
            host.AutoSize = false;
            dropDown.AutoSize = false;
            dropDown.Items.Add(host);
            host.Size = size;
            panel.Size = size;
            dropDown.Size = new Size(size.Width + 4, size.Height + 4);
            dropDown.Closed += delegate { BeginInvoke(new MethodInvoker(dropDown.Dispose)); };
            dropDown.Show(this, new Point(0, Height));
        }
    }
}

// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.XtraBars 部分 (工具栏项, 链接, 快捷键).
// 基于 System.Windows.Forms 自行编写, 只含本项目调用的类型与成员. 每个 BarItem 在功能区/状态栏/下拉菜单中显示为 ToolStripItem.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>单击事件参数: Item 是被单击的项</summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    /// <summary>项在状态栏中的对齐</summary>
    public enum BarItemLinkAlignment { Default, Left, Right }

    /// <summary>快捷键</summary>
    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    /// <summary>工具栏项的基类</summary>
    public class BarItem : Component
    {
        private string caption;
        /// <summary>此项在界面上的各个显示 (功能区按钮, 菜单项, 状态栏文字)</summary>
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

        public BarItem()
        {
            ImageIndex = -1;
            LargeImageIndex = -1;
        }

        /// <summary>标题; 运行时改变会立即显示</summary>
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                Views.RemoveAll(delegate (ToolStripItem v) { return v.IsDisposed; });
                foreach (ToolStripItem v in Views)
                    v.Text = value;
            }
        }

        public object Tag { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public int ImageIndex { get; set; }
        public int LargeImageIndex { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>引发 ItemClick, e.Item 为本项</summary>
        public void PerformClick()
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, new ItemClickEventArgs(this));
        }

        /// <summary>建一个显示本项的 ToolStripItem; large 为功能区大按钮, 否则为菜单/工具栏小项</summary>
        internal virtual ToolStripItem CreateView(RibbonControl ribbon, bool large)
        {
            ToolStripItem view;
            if (large)
            {
                ToolStripButton b = new ToolStripButton(Caption);
                b.Image = RibbonImage(ribbon, true);
                b.TextImageRelation = TextImageRelation.ImageAboveText;
                b.ImageScaling = ToolStripItemImageScaling.None;
                view = b;
            }
            else
            {
                ToolStripMenuItem m = new ToolStripMenuItem(Caption);
                m.Image = RibbonImage(ribbon, false);
                view = m;
            }
            view.Click += delegate { PerformClick(); };
            return Track(view);
        }

        /// <summary>需要在功能区组中以控件 (而非 ToolStripItem) 显示时返回该控件, 否则返回 null</summary>
        internal virtual Control CreateControl(RibbonControl ribbon)
        {
            return null;
        }

        internal ToolStripItem Track(ToolStripItem view)
        {
            Views.RemoveAll(delegate (ToolStripItem v) { return v.IsDisposed; });
            Views.Add(view);
            view.Name = Name;
            view.Tag = this;
            return view;
        }

        internal Image RibbonImage(RibbonControl ribbon, bool large)
        {
            if (ribbon == null) return null;
            Image img = null;
            if (large)
                img = DevExpress.Utils.ImageSource.Get(ribbon.LargeImages, LargeImageIndex);
            if (img == null)
                img = DevExpress.Utils.ImageSource.Get(ribbon.Images, ImageIndex);
            return img;
        }
    }

    /// <summary>按钮项</summary>
    public class BarButtonItem : BarItem
    {
        /// <summary>快捷键; 窗体 (RibbonForm) 收到此键即引发 ItemClick</summary>
        public BarShortcut ItemShortcut { get; set; }
    }

    /// <summary>按钮组项</summary>
    public class BarButtonGroup : BarItem
    {
    }

    /// <summary>列表项</summary>
    public class BarListItem : BarItem
    {
    }

    /// <summary>静态文字项 (状态栏)</summary>
    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }

        internal override ToolStripItem CreateView(RibbonControl ribbon, bool large)
        {
            ToolStripStatusLabel l = new ToolStripStatusLabel(Caption);
            l.TextAlign = TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter
                : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            l.Click += delegate { PerformClick(); };
            return Track(l);
        }
    }

    /// <summary>编辑项: 标题加一个文本框</summary>
    public class BarEditItem : BarItem
    {
        public BarEditItem() { Width = 100; }
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; }

        internal override ToolStripItem CreateView(RibbonControl ribbon, bool large)
        {
            // The view is always a plain text box. Edit is ignored and Caption appears only as a
            // tooltip. DevExpress instead builds the in-place editor from the Edit repository item
            // and shows the caption next to it.
            ToolStripTextBox t = new ToolStripTextBox();
            t.Width = Width;
            t.ToolTipText = Caption;
            return Track(t);
        }
    }

    /// <summary>保存的链接信息</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    /// <summary>链接信息集合; AddRange 把各项加入所属下拉项的 ItemLinks</summary>
    public class LinksInfo : List<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection links;
        internal LinksInfo(BarItemLinkCollection links) { this.links = links; }

        public new void AddRange(IEnumerable<LinkPersistInfo> infos)
        {
            foreach (LinkPersistInfo info in infos)
            {
                Add(info);
                links.Add(info.Item);
            }
        }
    }

    /// <summary>一个项的链接</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    /// <summary>项链接集合; 改变时通知所属的功能区/状态栏/下拉项重建显示</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> list = new List<BarItemLink>();
        internal event EventHandler Changed;

        public int Count { get { return list.Count; } }
        public BarItemLink this[int index] { get { return list[index]; } }

        public BarItemLink Add(BarItem item)
        {
            BarItemLink link = new BarItemLink(item);
            list.Add(link);
            OnChanged();
            return link;
        }

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
            OnChanged();
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public IEnumerator<BarItemLink> GetEnumerator() { return list.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>下拉项: 单击显示 ItemLinks 中各项组成的菜单, 菜单可在运行时增删</summary>
    public class BarSubItem : BarItem
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        private readonly LinksInfo linksPersistInfo;

        public BarSubItem()
        {
            linksPersistInfo = new LinksInfo(itemLinks);
            itemLinks.Changed += delegate { RebuildDropDowns(); };
        }

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }

        public void AddItem(BarItem item)
        {
            itemLinks.Add(item);
        }

        internal override ToolStripItem CreateView(RibbonControl ribbon, bool large)
        {
            ToolStripDropDownItem d;
            if (large)
            {
                ToolStripDropDownButton b = new ToolStripDropDownButton(Caption);
                b.Image = RibbonImage(ribbon, true);
                b.TextImageRelation = TextImageRelation.ImageAboveText;
                b.ImageScaling = ToolStripItemImageScaling.None;
                d = b;
            }
            else
            {
                d = new ToolStripMenuItem(Caption);
                d.Image = RibbonImage(ribbon, false);
            }
            d.Tag = ribbon;
            FillDropDown(d, ribbon);
            Track(d);
            d.Tag = ribbon;
            return d;
        }

        private void FillDropDown(ToolStripDropDownItem d, RibbonControl ribbon)
        {
            List<ToolStripItem> old = new List<ToolStripItem>();
            foreach (ToolStripItem i in d.DropDownItems) old.Add(i);
            d.DropDownItems.Clear();
            foreach (ToolStripItem i in old) i.Dispose();
            foreach (BarItemLink link in itemLinks)
                d.DropDownItems.Add(link.Item.CreateView(ribbon, false));
        }

        private void RebuildDropDowns()
        {
            Views.RemoveAll(delegate (ToolStripItem v) { return v.IsDisposed; });
            foreach (ToolStripItem v in Views)
            {
                ToolStripDropDownItem d = v as ToolStripDropDownItem;
                if (d != null)
                    FillDropDown(d, d.Tag as RibbonControl);
            }
        }
    }

    /// <summary>功能区中的图库项 (皮肤图库)</summary>
    public class RibbonGalleryBarItem : BarItem
    {
        private readonly InRibbonGallery gallery;

        public RibbonGalleryBarItem()
        {
            gallery = new InRibbonGallery(this);
        }

        public InRibbonGallery Gallery { get { return gallery; } }

        public event GalleryItemClickEventHandler GalleryItemClick;
        public event InplaceGalleryEventHandler GalleryInitDropDownGallery;

        /// <summary>引发 GalleryItemClick, e.Item 为 item (单击图库项时调用)</summary>
        public void PerformGalleryItemClick(GalleryItem item)
        {
            GalleryItemClickEventHandler handler = GalleryItemClick;
            if (handler != null)
                handler(this, new GalleryItemClickEventArgs(item));
        }

        internal void OnInitDropDownGallery(InplaceGalleryEventArgs e)
        {
            InplaceGalleryEventHandler handler = GalleryInitDropDownGallery;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>图库在功能区组里直接作为控件显示</summary>
        internal override Control CreateControl(RibbonControl ribbon)
        {
            return new GalleryBox(this);
        }
    }
}

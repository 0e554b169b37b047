/*
 * Shows feed subscriptions in a left tree of groups and feeds, and the focused feed's articles in
 * a right tree. Adding a group or feed, or importing an OPML file, writes through RssGroupManager
 * and then calls BindTree to rebuild the left tree; ParentId picks the new node's parent from the
 * focused node. Focusing a feed node calls ShowRss, which reads the feed, stores it when items
 * come back and fills the right tree. Double-clicking an article opens its Tag as an address in a
 * WebExplorer window. BindTree raises IsBinding so that focus events during a rebuild are ignored.
 */
namespace WinAutoCode
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using WinAutoCode.BULayer;

    /// <summary>
    /// RSS阅读器: 左边分组与订阅 (RssGroup), 右边选中订阅的文章, 双击文章在网页窗口打开
    /// </summary>
    public class frmRss : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared instance used to bind both trees and to import OPML. AddNode builds its own
        /// instance, so the fields it sets never land on this one.
        /// </summary>
        private RssGroupManager myManager = new RssGroupManager();

        /// <summary>
        /// 绑定树时不响应节点切换
        /// </summary>
        private bool IsBinding = false;

        public frmRss()
        {
            InitializeComponent();
        }

        private void frmRss_Load(object sender, EventArgs e)
        {
            BindTree();
        }

        /// <summary>
        /// 绑定分组与订阅, 出错时提示 (未注册时为 "注册码错误!")
        /// </summary>
        private void BindTree()
        {
            // Raised before binding and cleared in finally, even when BindGroup throws. Any
            // FocusedNodeChanged raised while the tree is refilled returns early, so a rebuild
            // does not start a feed read.
            IsBinding = true;
            try
            {
                myManager.BindGroup(treeGroup);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                IsBinding = false;
            }
        }

        /// <summary>
        /// 新节点的上级: 选中的分组, 选中订阅时为它的上级, 没有选中时为根 (-1)
        /// </summary>
        private string ParentId()
        {
            if (treeGroup.FocusedNode == null || treeGroup.FocusedNode.Tag == null)
                return "-1";
            FavoriteTag aTag = (FavoriteTag)treeGroup.FocusedNode.Tag;
            // Example: a focused feed whose ParentId is "7" gives "7", so a node added while a
            // feed is selected becomes that feed's sibling.
            return aTag.Type == "GROUP" ? aTag.ID : aTag.ParentId;
        }

        /// <summary>
        /// 添加分组或订阅
        /// </summary>
        private void AddNode(string aType, string aName, string aUrl)
        {
            try
            {
                RssGroupManager aRss = new RssGroupManager();
                aRss.FullName = aName;
                aRss.URL = aUrl;
                aRss.Type = aType;
                // ParentId returns a string. A value that int.Parse cannot read throws here and
                // ends in the add-failed message below.
                aRss.ParentID = int.Parse(ParentId());
                aRss.Add(null);
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("添加失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            // A group needs a name; its URL is stored empty.
            if (txtName.Text.Trim().Length == 0)
                MessageBox.Show("请输入名称", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                AddNode("GROUP", txtName.Text.Trim(), "");
        }

        private void btnAddRss_Click(object sender, EventArgs e)
        {
            string aUrl = txtUrl.Text.Trim();
            if (aUrl.Length == 0)
                MessageBox.Show("请输入订阅地址", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                AddNode("RSS", txtName.Text.Trim().Length > 0 ? txtName.Text.Trim() : aUrl, aUrl);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog aDialog = new OpenFileDialog();
            aDialog.Filter = "OPML文件(*.opml;*.xml)|*.opml;*.xml|所有文件(*.*)|*.*";
            if (aDialog.ShowDialog() == DialogResult.OK)
            {
                ImportOpml(aDialog.FileName);
            }
        }

        /// <summary>
        /// 导入 OPML 文件到选中的分组下 (RssGroupManager.Import 自己提示结果)
        /// </summary>
        private void ImportOpml(string aPath)
        {
            try
            {
                // The import target follows the same parent rule as added nodes: the focused
                // group, the focused feed's parent, or the root.
                myManager.Import(aPath, ParentId());
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("导入失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void treeGroup_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Skipped during rebinding and when no tagged node is focused. Group nodes leave the
            // right tree as it was.
            if (IsBinding || treeGroup.FocusedNode == null || treeGroup.FocusedNode.Tag == null)
                return;
            FavoriteTag aTag = (FavoriteTag)treeGroup.FocusedNode.Tag;
            // For feed nodes the feed address is kept in Category and is passed to ShowRss
            // together with the node ID.
            if (aTag.Type == "RSS")
                ShowRss(aTag.ID, aTag.Category);
        }

        /// <summary>
        /// 读取订阅并存入 Rss\ID.xml, 再从那里列出文章; 读不到时提示并列出已存的文章
        /// </summary>
        private void ShowRss(string aID, string aUrl)
        {
            // The wait cursor is restored in finally, whether the read succeeds, returns nothing
            // or throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                List<ServiceResponseInfoItem> aList = RssGroupManager.CallRssService(aUrl);
                if (aList.Count == 0)
                    MessageBox.Show("无法读取订阅:" + aUrl, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    RssGroupManager.SaveRss(aID, aUrl);
                // If CallRssService or SaveRss throws, this call is skipped and the right tree
                // keeps its previous content.
                myManager.BindRss(aID, aUrl, treeRss);
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取订阅出错:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void treeRss_DoubleClick(object sender, EventArgs e)
        {
            // An article with no Tag, or an empty one, has no address to open, so double-clicking
            // it does nothing.
            if (treeRss.FocusedNode == null || treeRss.FocusedNode.Tag == null || treeRss.FocusedNode.Tag.ToString().Length == 0)
                return;
            WebExplorer aWeb = new WebExplorer(treeRss.FocusedNode.Tag.ToString());
            // The browser window joins the same MDI parent as this form, so it opens beside the
            // reader rather than inside it.
            aWeb.MdiParent = this.MdiParent;
            aWeb.Show();
        }

        #region 窗体设计
        private SplitContainer splitContainer1;
        private FlowLayoutPanel panelTool;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl lblUrl;
        private DevExpress.XtraEditors.TextEdit txtUrl;
        private DevExpress.XtraEditors.SimpleButton btnAddGroup;
        private DevExpress.XtraEditors.SimpleButton btnAddRss;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraTreeList.TreeList treeGroup;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.TreeList treeRss;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTitle;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPubDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAuthor;

        /// <summary>
        /// FieldName is set to the caption, so the data bound to these trees must expose fields
        /// named exactly 名称, 标题, 日期 and 作者 for the columns to show values.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn NewColumn(string aName, string aCaption, int aIndex, int aWidth)
        {
            DevExpress.XtraTreeList.Columns.TreeListColumn aColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            aColumn.Name = aName;
            aColumn.Caption = aCaption;
            aColumn.FieldName = aCaption;
            aColumn.Visible = true;
            aColumn.VisibleIndex = aIndex;
            aColumn.Width = aWidth;
            return aColumn;
        }

        /// <summary>
        /// Each button is appended to panelTool, so panelTool must already exist. Buttons appear in
        /// the flow panel in call order, after the name and URL boxes.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton NewButton(string aName, string aText, EventHandler aClick)
        {
            DevExpress.XtraEditors.SimpleButton aButton = new DevExpress.XtraEditors.SimpleButton();
            aButton.Name = aName;
            aButton.Text = aText;
            aButton.Size = new System.Drawing.Size(75, 23);
            aButton.Click += aClick;
            panelTool.Controls.Add(aButton);
            return aButton;
        }

        /// <summary>
        /// Both TreeLists sit between BeginInit and EndInit, and layout stays suspended until every
        /// control and handler has been attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.panelTool = new FlowLayoutPanel();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblUrl = new DevExpress.XtraEditors.LabelControl();
            this.txtUrl = new DevExpress.XtraEditors.TextEdit();
            this.treeGroup = new DevExpress.XtraTreeList.TreeList();
            this.treeRss = new DevExpress.XtraTreeList.TreeList();
            ((System.ComponentModel.ISupportInitialize)(this.treeGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeRss)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // splitContainer1
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(800, 500);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.Panel1.Controls.Add(this.treeGroup);
            this.splitContainer1.Panel1.Controls.Add(this.panelTool);
            this.splitContainer1.Panel2.Controls.Add(this.treeRss);
            // panelTool
            this.panelTool.Dock = DockStyle.Top;
            this.panelTool.AutoSize = true;
            this.panelTool.Name = "panelTool";
            this.panelTool.Size = new System.Drawing.Size(260, 90);
            this.lblName.Name = "lblName";
            this.lblName.Text = "名称";
            this.panelTool.Controls.Add(this.lblName);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 21);
            this.panelTool.Controls.Add(this.txtName);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Text = "地址";
            this.panelTool.Controls.Add(this.lblUrl);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(200, 21);
            this.panelTool.Controls.Add(this.txtUrl);
            this.btnAddGroup = NewButton("btnAddGroup", "添加分组", this.btnAddGroup_Click);
            this.btnAddRss = NewButton("btnAddRss", "添加订阅", this.btnAddRss_Click);
            this.btnImport = NewButton("btnImport", "导入OPML", this.btnImport_Click);
            // treeGroup
            this.colName = NewColumn("colName", "名称", 0, 200);
            this.treeGroup.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.colName });
            this.treeGroup.Dock = DockStyle.Fill;
            this.treeGroup.Name = "treeGroup";
            this.treeGroup.OptionsBehavior.Editable = false;
            this.treeGroup.OptionsView.ShowColumns = false;
            this.treeGroup.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeGroup_FocusedNodeChanged);
            // treeRss
            this.colTitle = NewColumn("colTitle", "标题", 0, 300);
            this.colPubDate = NewColumn("colPubDate", "日期", 1, 110);
            this.colAuthor = NewColumn("colAuthor", "作者", 2, 100);
            this.treeRss.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.colTitle, this.colPubDate, this.colAuthor });
            this.treeRss.Dock = DockStyle.Fill;
            this.treeRss.Name = "treeRss";
            this.treeRss.OptionsBehavior.Editable = false;
            this.treeRss.DoubleClick += new EventHandler(this.treeRss_DoubleClick);
            // frmRss
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmRss";
            this.Text = "RSS阅读器";
            this.Load += new EventHandler(this.frmRss_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeRss)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Keeps code snippets filed under groups, shown as one tree on the left and an edit panel on the
 * right. BindTree reloads the tree through GroupManager and CodeManager and refills the group
 * drop-down together with the parallel myGroupIds list; each successful add, rename, delete or
 * save calls it again. Focusing a node copies its data into the title box, group drop-down and
 * editor, and the buttons read those same fields back when writing.
 */
namespace WinAutoCode
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DevExpress.XtraTreeList.Nodes;
    using WinAutoCode.BULayer;

    /// <summary>
    /// 常用代码: 分组 ([Group]) 与代码 (Code) 的树, 右边编辑选中代码的内容
    /// </summary>
    public class frmCodeFavorite : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 分组下拉框各项对应的分组ID
        /// </summary>
        private List<string> myGroupIds = new List<string>();

        public frmCodeFavorite()
        {
            InitializeComponent();
        }

        private void frmCodeFavorite_Load(object sender, EventArgs e)
        {
            BindTree();
        }

        /// <summary>
        /// 绑定分组与代码, 出错时提示 (未注册时为 "注册码错误!")
        /// </summary>
        private bool BindTree()
        {
            try
            {
                // Drawing is suspended while both managers fill the tree. EndUpdate sits in
                // finally so the tree is redrawn even when loading throws.
                treeCode.BeginUpdate();
                new GroupManager().BindGroup(treeCode);
                new CodeManager().BindCode(treeCode);
                // Both lists are cleared and refilled side by side, so item i of cboGroup names
                // the group whose ID is myGroupIds[i]. FillCode and the focus handler rely on that
                // pairing.
                myGroupIds.Clear();
                cboGroup.Items.Clear();
                for (int i = 0; i < treeCode.Nodes.Count; i++)
                {
                    FillGroup(treeCode.Nodes[i], "");
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                treeCode.EndUpdate();
            }
        }

        /// <summary>
        /// 把分组节点及其子分组加入分组下拉框
        /// </summary>
        private void FillGroup(TreeListNode aNode, string aPrefix)
        {
            // Expects every node's Tag to be a FavoriteTag. A non-group node ends the walk for its
            // branch, so codes and anything under them stay out of the drop-down.
            FavoriteTag aTag = (FavoriteTag)aNode.Tag;
            if (aTag.Type != "Group")
                return;
            cboGroup.Items.Add(aPrefix + aTag.Text);
            myGroupIds.Add(aTag.ID);
            for (int i = 0; i < aNode.Nodes.Count; i++)
            {
                // Each level adds two spaces of indent. For example, root A with subgroup B, which
                // holds subgroup C, yields "A", "  B", "    C" in depth-first order, with the IDs
                // appended in the same order.
                FillGroup(aNode.Nodes[i], aPrefix + "  ");
            }
        }

        /// <summary>
        /// 当前选中节点的标记, 类型不符时为 null
        /// </summary>
        private FavoriteTag FocusedTag(string aType)
        {
            // Null covers three cases: no focused node, no tag, or a different Type. Callers
            // therefore need only one null test.
            if (treeCode.FocusedNode == null || treeCode.FocusedNode.Tag == null)
                return null;
            FavoriteTag aTag = (FavoriteTag)treeCode.FocusedNode.Tag;
            return aTag.Type == aType ? aTag : null;
        }

        private void treeCode_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {
                // Code is tried first, then group; any other node leaves the fields as they were.
                FavoriteTag aTag = FocusedTag("Code");
                if (aTag != null)
                {
                    CodeManager aCode = new CodeManager();
                    aCode.Get(null, aTag.ID);
                    txtTitle.Text = aCode.Title;
                    txtContent.Text = aCode.Content;
                    // GroupID is turned into a string to compare with the stored IDs. A group not
                    // in the list gives -1, which leaves the drop-down with no selection.
                    cboGroup.SelectedIndex = myGroupIds.IndexOf(aCode.GroupID.ToString());
                    return;
                }
                aTag = FocusedTag("Group");
                if (aTag != null)
                {
                    txtTitle.Text = aTag.Text;
                    txtContent.Text = "";
                    // Selecting the group itself lets btnAddCode file a new snippet under the
                    // group just clicked.
                    cboGroup.SelectedIndex = myGroupIds.IndexOf(aTag.ID);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 名称不能为空
        /// </summary>
        private bool CheckTitle()
        {
            if (txtTitle.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入名称", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 添加分组 (根分组, ParentID 为 -1)
        /// </summary>
        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            if (!CheckTitle())
                return;
            try
            {
                // New groups go at the root whatever node is focused, and they take the name as
                // their Category too.
                GroupManager aGroup = new GroupManager();
                aGroup.FullName = txtTitle.Text.Trim();
                aGroup.Category = aGroup.FullName;
                aGroup.ParentID = -1;
                aGroup.Add(null);
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("添加分组失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRenameGroup_Click(object sender, EventArgs e)
        {
            FavoriteTag aTag = FocusedTag("Group");
            if (aTag == null)
            {
                MessageBox.Show("请先选择分组", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!CheckTitle())
                return;
            try
            {
                GroupManager aGroup = new GroupManager();
                // The group is loaded first so only FullName changes; Category and the other
                // loaded values are written back unchanged.
                aGroup.Get(null, aTag.ID);
                aGroup.FullName = txtTitle.Text.Trim();
                aGroup.Updata(null);
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("重命名分组失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 只删除空分组, 分组下还有分组或代码时提示
        /// </summary>
        private void btnDelGroup_Click(object sender, EventArgs e)
        {
            FavoriteTag aTag = FocusedTag("Group");
            if (aTag == null)
            {
                MessageBox.Show("请先选择分组", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // FocusedTag found a group, so FocusedNode is set here. Any child node in the tree
            // blocks the delete.
            if (treeCode.FocusedNode.Nodes.Count > 0)
            {
                MessageBox.Show("请先删除该分组下的分组和代码", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                new GroupManager().Delete(null, aTag.ID);
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("删除分组失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 把标题、分组、内容写入代码对象; 没有选择分组时提示
        /// </summary>
        private bool FillCode(CodeManager aCode)
        {
            if (!CheckTitle())
                return false;
            // The selected index is the only link to a group ID, through myGroupIds.
            if (cboGroup.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择分组", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            GroupManager aGroup = new GroupManager();
            // The group is read by ID so the code gets both its ID and its Category. The title is
            // trimmed, but the content is kept as typed.
            aGroup.Get(null, myGroupIds[cboGroup.SelectedIndex]);
            aCode.Title = txtTitle.Text.Trim();
            aCode.GroupID = aGroup.ID;
            aCode.Category = aGroup.Category;
            aCode.Content = txtContent.Text;
            return true;
        }

        private void btnAddCode_Click(object sender, EventArgs e)
        {
            try
            {
                // No focused node is needed because everything comes from the edit fields. Editing
                // a shown code and pressing this button therefore stores a new copy.
                CodeManager aCode = new CodeManager();
                if (!FillCode(aCode))
                    return;
                aCode.Add(null);
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("添加代码失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSaveCode_Click(object sender, EventArgs e)
        {
            FavoriteTag aTag = FocusedTag("Code");
            if (aTag == null)
            {
                MessageBox.Show("请先选择代码", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                CodeManager aCode = new CodeManager();
                // Loading the record first keeps stored fields that FillCode leaves alone; only
                // Title, GroupID, Category and Content are replaced.
                aCode.Get(null, aTag.ID);
                if (!FillCode(aCode))
                    return;
                aCode.Updata(null);
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存代码失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDelCode_Click(object sender, EventArgs e)
        {
            FavoriteTag aTag = FocusedTag("Code");
            if (aTag == null)
            {
                MessageBox.Show("请先选择代码", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                new CodeManager().Delete(null, aTag.ID);
                BindTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show("删除代码失败:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region 窗体设计
        private SplitContainer splitContainer1;
        private DevExpress.XtraTreeList.TreeList treeCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private FlowLayoutPanel panelTool;
        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.TextEdit txtTitle;
        private DevExpress.XtraEditors.LabelControl lblGroup;
        private ComboBox cboGroup;
        private DevExpress.XtraEditors.SimpleButton btnAddGroup;
        private DevExpress.XtraEditors.SimpleButton btnRenameGroup;
        private DevExpress.XtraEditors.SimpleButton btnDelGroup;
        private DevExpress.XtraEditors.SimpleButton btnAddCode;
        private DevExpress.XtraEditors.SimpleButton btnSaveCode;
        private DevExpress.XtraEditors.SimpleButton btnDelCode;
        private ICSharpCode.TextEditor.TextEditorControl txtContent;

        /// <summary>
        /// Appends each button to panelTool in call order, so the buttons flow after the name and
        /// group fields. panelTool must already exist when this is called.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton NewButton(string aName, string aText, EventHandler aClick)
        {
            DevExpress.XtraEditors.SimpleButton aButton = new DevExpress.XtraEditors.SimpleButton();
            aButton.Name = aName;
            aButton.Text = aText;
            aButton.Size = new System.Drawing.Size(80, 23);
            aButton.Click += aClick;
            panelTool.Controls.Add(aButton);
            return aButton;
        }

        /// <summary>
        /// txtContent is added to Panel2 before panelTool, so the Top-docked tool panel is laid out
        /// first and the Fill editor takes the rest. The tree has one header-less, read-only column
        /// bound to FullName.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.treeCode = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelTool = new FlowLayoutPanel();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.txtTitle = new DevExpress.XtraEditors.TextEdit();
            this.lblGroup = new DevExpress.XtraEditors.LabelControl();
            this.cboGroup = new ComboBox();
            this.txtContent = new ICSharpCode.TextEditor.TextEditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.treeCode)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // splitContainer1
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(800, 500);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.Panel1.Controls.Add(this.treeCode);
            this.splitContainer1.Panel2.Controls.Add(this.txtContent);
            this.splitContainer1.Panel2.Controls.Add(this.panelTool);
            // treeCode
            this.colName.Caption = "名称";
            this.colName.FieldName = "FullName";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.treeCode.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.colName });
            this.treeCode.Dock = DockStyle.Fill;
            this.treeCode.Name = "treeCode";
            this.treeCode.OptionsBehavior.Editable = false;
            this.treeCode.OptionsView.ShowColumns = false;
            this.treeCode.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeCode_FocusedNodeChanged);
            // panelTool
            this.panelTool.Dock = DockStyle.Top;
            this.panelTool.AutoSize = true;
            this.panelTool.Name = "panelTool";
            this.panelTool.Size = new System.Drawing.Size(560, 62);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "名称";
            this.panelTool.Controls.Add(this.lblTitle);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(180, 21);
            this.panelTool.Controls.Add(this.txtTitle);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Text = "分组";
            this.panelTool.Controls.Add(this.lblGroup);
            this.cboGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup.Name = "cboGroup";
            this.cboGroup.Size = new System.Drawing.Size(150, 21);
            this.panelTool.Controls.Add(this.cboGroup);
            this.btnAddGroup = NewButton("btnAddGroup", "添加分组", this.btnAddGroup_Click);
            this.btnRenameGroup = NewButton("btnRenameGroup", "重命名分组", this.btnRenameGroup_Click);
            this.btnDelGroup = NewButton("btnDelGroup", "删除分组", this.btnDelGroup_Click);
            this.btnAddCode = NewButton("btnAddCode", "添加代码", this.btnAddCode_Click);
            this.btnSaveCode = NewButton("btnSaveCode", "保存代码", this.btnSaveCode_Click);
            this.btnDelCode = NewButton("btnDelCode", "删除代码", this.btnDelCode_Click);
            // txtContent
            this.txtContent.Dock = DockStyle.Fill;
            this.txtContent.Name = "txtContent";
            this.txtContent.ShowLineNumbers = true;
            this.txtContent.SetHighlighting("C#");
            // frmCodeFavorite
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmCodeFavorite";
            this.Text = "常用代码";
            this.Load += new EventHandler(this.frmCodeFavorite_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeCode)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

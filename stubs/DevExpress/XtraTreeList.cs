// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.XtraTreeList (及 .Nodes, .Columns) 部分.
// 基于 System.Windows.Forms.TreeView 自行编写, 只含本项目调用的类型与成员.
// 节点是真正的树节点; 多列时节点文字为各可见列的值依次排列.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>焦点节点改变参数</summary>
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; private set; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    /// <summary>节点展开前参数; CanExpand 设为 false 可阻止展开</summary>
    public class BeforeExpandEventArgs : EventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) { Node = node; CanExpand = true; }
        public TreeListNode Node { get; private set; }
        public bool CanExpand { get; set; }
    }

    /// <summary>树的外观</summary>
    public class TreeListAppearanceCollection
    {
        /// <summary>
        /// This stub never applies the SelectedRow appearance to any node, unlike DevExpress, which
        /// uses it to paint selected rows.
        /// </summary>
        private readonly AppearanceObject selectedRow = new AppearanceObject();
        public AppearanceObject SelectedRow { get { return selectedRow; } }
    }

    /// <summary>行为选项</summary>
    public class TreeListOptionsBehavior
    {
        /// <summary>
        /// This stub only records Editable and has no in-place editor, while the DevExpress
        /// TreeList lets users edit cell values when it is true.
        /// </summary>
        public TreeListOptionsBehavior() { AutoChangeParent = true; Editable = true; }
        public bool AutoChangeParent { get; set; }
        public bool Editable { get; set; }
    }

    /// <summary>菜单选项</summary>
    public class TreeListOptionsMenu
    {
        public TreeListOptionsMenu() { EnableColumnMenu = true; EnableFooterMenu = true; }
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
    }

    /// <summary>选择选项</summary>
    public class TreeListOptionsSelection
    {
        public bool InvertSelection { get; set; }
    }

    /// <summary>显示选项</summary>
    public class TreeListOptionsView
    {
        /// <summary>
        /// This stub only stores these view flags and nothing draws from them; in DevExpress they
        /// show or hide the column headers, the grid lines and the row indicator.
        /// </summary>
        public TreeListOptionsView() { ShowColumns = true; ShowHorzLines = true; ShowIndicator = true; ShowVertLines = true; }
        public bool ShowColumns { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowVertLines { get; set; }
    }

    /// <summary>
    /// 树: AppendNode 建节点; FocusedNode 即选中节点, 改变时引发 FocusedNodeChanged; 展开前引发 BeforeExpand;
    /// 右键单击先选中鼠标下的节点, 再显示 ContextMenuStrip.
    /// </summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private readonly TreeListColumnCollection columns = new TreeListColumnCollection();
        private readonly TreeListAppearanceCollection appearance = new TreeListAppearanceCollection();
        private readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        private readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
        private readonly TreeListOptionsSelection optionsSelection = new TreeListOptionsSelection();
        private readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        private readonly TreeListNodes nodes;
        private object selectImageList;
        private TreeListNode lastFocused;

        public TreeList()
        {
            nodes = new TreeListNodes(base.Nodes);
            HideSelection = false;
        }

        public TreeListAppearanceCollection Appearance { get { return appearance; } }
        public TreeListColumnCollection Columns { get { return columns; } }
        public object ColumnsImageList { get; set; }

        /// <summary>节点图片列表 (ImageCollection 或 ImageList)</summary>
        public object SelectImageList
        {
            get { return selectImageList; }
            set { selectImageList = value; ImageList = ImageSource.ToImageList(value); }
        }

        public TreeListOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public TreeListOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public TreeListOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public TreeListOptionsView OptionsView { get { return optionsView; } }

        /// <summary>根节点集合</summary>
        public new TreeListNodes Nodes { get { return nodes; } }

        /// <summary>焦点节点 (选中节点)</summary>
        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set
            {
                SelectedNode = value;
                // 句柄未建时 TreeView 不引发 AfterSelect, 此处补发 (已发过则不重复)
                RaiseFocusedNodeChanged();
            }
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public new event BeforeExpandEventHandler BeforeExpand;

        /// <summary>在 parent 下 (null 为根) 加一个节点, data 依次为各列的值</summary>
        public TreeListNode AppendNode(object[] data, TreeListNode parent)
        {
            TreeListNode node = new TreeListNode(data);
            node.Text = NodeText(data);
            if (parent == null)
                base.Nodes.Add(node);
            else
                parent.BaseNodes.Add(node);
            return node;
        }

        private string NodeText(object[] data)
        {
            if (data == null || data.Length == 0) return string.Empty;
            List<int> order = new List<int>();
            for (int i = 0; i < columns.Count && i < data.Length; i++)
                if (columns[i].Visible) order.Add(i);
            order.Sort(delegate (int a, int b) { return columns[a].VisibleIndex.CompareTo(columns[b].VisibleIndex); });
            if (order.Count <= 1)
                return Convert.ToString(data[order.Count == 1 ? order[0] : 0]);
            string[] parts = new string[order.Count];
            for (int i = 0; i < order.Count; i++)
                parts[i] = Convert.ToString(data[order[i]]);
            // This stub joins the values of the visible columns with four spaces into one node
            // label, where the DevExpress TreeList draws each column in its own cell.
            return string.Join("    ", parts);
        }

        /// <summary>已由 TreeListNode.Expanded 引发过 BeforeExpand 的节点</summary>
        internal TreeListNode RaisedNode;

        /// <summary>引发 BeforeExpand; 返回是否允许展开</summary>
        internal bool RaiseBeforeExpand(TreeListNode node)
        {
            BeforeExpandEventHandler handler = BeforeExpand;
            if (node == null || handler == null) return true;
            BeforeExpandEventArgs args = new BeforeExpandEventArgs(node);
            handler(this, args);
            return args.CanExpand;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            if (e.Node != RaisedNode && !RaiseBeforeExpand(e.Node as TreeListNode))
                e.Cancel = true;
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            RaiseFocusedNodeChanged();
        }

        private void RaiseFocusedNodeChanged()
        {
            TreeListNode node = FocusedNode;
            if (node == lastFocused) return;
            TreeListNode old = lastFocused;
            lastFocused = node;
            FocusedNodeChangedEventHandler handler = FocusedNodeChanged;
            if (handler != null)
                handler(this, new FocusedNodeChangedEventArgs(old, node));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = GetNodeAt(e.Location);
                if (node != null)
                    SelectedNode = node;
            }
            base.OnMouseDown(e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>树节点</summary>
    public class TreeListNode : TreeNode
    {
        private readonly TreeListNodes nodes;

        internal TreeListNode(object[] data)
        {
            Data = data;
            nodes = new TreeListNodes(base.Nodes);
            ImageIndex = -1;
            SelectedImageIndex = -1;
        }

        internal object[] Data;
        internal TreeNodeCollection BaseNodes { get { return base.Nodes; } }

        /// <summary>子节点集合</summary>
        public new TreeListNodes Nodes { get { return nodes; } }

        /// <summary>选中时的图片序号</summary>
        public int SelectImageIndex
        {
            get { return SelectedImageIndex; }
            set { SelectedImageIndex = value; }
        }

        /// <summary>是否展开</summary>
        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (!value)
                {
                    Collapse();
                    return;
                }
                if (IsExpanded) return;
                // 展开前引发 BeforeExpand (句柄未建时 TreeView 自己不引发), 并防止 TreeView 再引发一次
                TreeList tree = TreeView as TreeList;
                if (tree != null && Nodes.Count > 0)
                {
                    if (!tree.RaiseBeforeExpand(this)) return;
                    tree.RaisedNode = this;
                }
                try { Expand(); }
                finally { if (tree != null) tree.RaisedNode = null; }
            }
        }
    }

    /// <summary>节点集合</summary>
    public class TreeListNodes : IEnumerable
    {
        private readonly TreeNodeCollection inner;
        internal TreeListNodes(TreeNodeCollection inner) { this.inner = inner; }

        public int Count { get { return inner.Count; } }
        public TreeListNode this[int index] { get { return (TreeListNode)inner[index]; } }
        public void Clear() { inner.Clear(); }
        public IEnumerator GetEnumerator() { return inner.GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>树列选项</summary>
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn() { AllowEdit = true; AllowMove = true; }
        public bool AllowEdit { get; set; }
        public bool AllowMove { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>树列</summary>
    public class TreeListColumn : Component
    {
        private readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();
        public TreeListColumn() { Width = 75; VisibleIndex = -1; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        public string Name { get; set; }
        public TreeListOptionsColumn OptionsColumn { get { return optionsColumn; } }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
    }

    /// <summary>树列集合</summary>
    public class TreeListColumnCollection : List<TreeListColumn>
    {
    }
}

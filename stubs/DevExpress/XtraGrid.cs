// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.XtraTab 与 DevExpress.XtraGrid 部分.
// 基于 System.Windows.Forms 自行编写 (TabControl, DataGridView), 只含本项目调用的类型与成员.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraTab
{
    /// <summary>标签头位置</summary>
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    /// <summary>标签页</summary>
    public class XtraTabPage : TabPage
    {
    }

    /// <summary>标签控件</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private TabHeaderLocation headerLocation = TabHeaderLocation.Top;
        private XtraTabPage pendingPage;

        public TabHeaderLocation HeaderLocation
        {
            get { return headerLocation; }
            set
            {
                headerLocation = value;
                switch (value)
                {
                    case TabHeaderLocation.Bottom: Alignment = TabAlignment.Bottom; break;
                    case TabHeaderLocation.Left: Alignment = TabAlignment.Left; break;
                    case TabHeaderLocation.Right: Alignment = TabAlignment.Right; break;
                    default: Alignment = TabAlignment.Top; break;
                }
            }
        }

        /// <summary>当前页; 设置时该页尚未加入则在加入后再选中</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (value != null && TabPages.Contains(value))
                {
                    // Mono 在选中页前插入新页后, 选中序号不变, 显示的仍是原来的页: 换一下选中页让它重新显示
                    if (SelectedTab == value && TabCount > 1)
                        SelectedIndex = TabPages.IndexOf(value) == 0 ? 1 : 0;
                    SelectedTab = value;
                }
                else
                    pendingPage = value;
            }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (pendingPage != null && e.Control == pendingPage)
            {
                XtraTabPage page = pendingPage;
                pendingPage = null;
                SelectedTab = page;
            }
        }

        /// <summary>Mono 移除选中页后, 剩下的选中页不显示: 重新选中它 (序号已越界时 Mono 随后自己降低序号并选中)</summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (SelectedIndex < TabCount && SelectedTab != null && !SelectedTab.Visible)
            {
                int index = SelectedIndex;
                SelectedIndex = -1;
                SelectedIndex = index;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>表格内嵌导航条的一个按钮</summary>
    public class NavigatorButton
    {
        public NavigatorButton() { Visible = true; }
        public bool Visible { get; set; }
    }

    /// <summary>表格内嵌导航条的按钮组</summary>
    public class NavigatorButtons
    {
        private readonly NavigatorButton cancelEdit = new NavigatorButton();
        private readonly NavigatorButton endEdit = new NavigatorButton();
        public NavigatorButton CancelEdit { get { return cancelEdit; } }
        public NavigatorButton EndEdit { get { return endEdit; } }
    }

    /// <summary>表格内嵌导航条 (只保存设置)</summary>
    public class GridEmbeddedNavigator
    {
        private readonly NavigatorButtons buttons = new NavigatorButtons();
        public NavigatorButtons Buttons { get { return buttons; } }
        public string Name { get; set; }
    }

    /// <summary>视图集合</summary>
    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    /// <summary>
    /// 表格: 用 MainView (GridView) 的列显示 DataSource (DataTable), 编辑直接写回 DataTable.
    /// 列的 ColumnEdit 决定单元格编辑器: 查找框显示 DisplayMember 存 ValueMember, 复选框存 ValueChecked/ValueUnchecked, 下拉框提供 Items.
    /// </summary>
    public class GridControl : DataGridView
    {
        private readonly GridEmbeddedNavigator embeddedNavigator = new GridEmbeddedNavigator();
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private readonly ViewRepositoryCollection viewCollection = new ViewRepositoryCollection();
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersWidth = 24;
            DataError += delegate (object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            CellFormatting += OnLookUpFormatting;
            CellParsing += OnLookUpParsing;
            CellFormatting += OnCheckFormatting;
            CellPainting += OnCheckPainting;
            CellValueChanged += OnLookUpValueChanged;
            CellBeginEdit += delegate (object sender, DataGridViewCellCancelEventArgs e) { e.Cancel = !CanShowEditor(); };
            CellMouseClick += delegate (object sender, DataGridViewCellMouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && e.RowIndex >= 0) ToggleCheck(e.RowIndex, e.ColumnIndex);
            };
            KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Space && CurrentCell != null && ToggleCheck(CurrentCell.RowIndex, CurrentCell.ColumnIndex))
                    e.Handled = true;
            };
            CurrentCellDirtyStateChanged += delegate (object sender, EventArgs e)
            {
                // 复选框与下拉框一改就提交, 使 DataTable 立即得到新值
                if (CurrentCell is DataGridViewCheckBoxCell || CurrentCell is DataGridViewComboBoxCell)
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
        }

        public GridEmbeddedNavigator EmbeddedNavigator { get { return embeddedNavigator; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public ViewRepositoryCollection ViewCollection { get { return viewCollection; } }

        public BaseView MainView
        {
            get { return mainView; }
            set { mainView = value; if (value != null) value.GridControl = this; BuildColumns(); }
        }

        /// <summary>数据源 (DataTable); 读回的是设置的同一对象</summary>
        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                BuildColumns();
                base.DataSource = value;
            }
        }

        /// <summary>查找框列所用的设置 (按表格列名)</summary>
        private readonly Dictionary<string, RepositoryItemLookUpEdit> lookUps = new Dictionary<string, RepositoryItemLookUpEdit>();

        /// <summary>在查找框的数据源里按一列的值找另一列的值</summary>
        private static bool MapLookUp(RepositoryItemLookUpEdit lookUp, object value, string fromMember, string toMember, out object result)
        {
            result = null;
            // Only a DataTable or DataView data source is searched. Any other list, which
            // DevExpress lookups accept, finds no match, so the cell keeps its raw value.
            DataTable table = lookUp.DataSource as DataTable;
            if (table == null && lookUp.DataSource is DataView) table = ((DataView)lookUp.DataSource).Table;
            if (table == null || !table.Columns.Contains(fromMember) || !table.Columns.Contains(toMember)) return false;
            string key = Convert.ToString(value);
            foreach (DataRow row in table.Rows)
            {
                if (Convert.ToString(row[fromMember]) == key)
                {
                    result = row[toMember];
                    return true;
                }
            }
            return false;
        }

        /// <summary>复选框列所用的设置 (按表格列名)</summary>
        private readonly Dictionary<string, RepositoryItemCheckEdit> checks = new Dictionary<string, RepositoryItemCheckEdit>();

        private static bool SameValue(object a, object b)
        {
            if (a == null || a == DBNull.Value) return b == null || b == DBNull.Value;
            return b != null && b != DBNull.Value && Convert.ToString(a) == Convert.ToString(b);
        }

        /// <summary>复选框列: 值为 ValueChecked 显示勾选, ValueUnchecked 不勾, 其它 (允许灰色时) 显示灰色</summary>
        private void OnCheckFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count) return;
            RepositoryItemCheckEdit check;
            if (!checks.TryGetValue(Columns[e.ColumnIndex].Name, out check)) return;
            CheckState state = CheckStateOf(check, e.Value);
            if (check.AllowGrayed)
                e.Value = state;
            else
                e.Value = state == CheckState.Checked;
            e.FormattingApplied = true;
        }

        private static CheckState CheckStateOf(RepositoryItemCheckEdit check, object value)
        {
            return SameValue(value, check.ValueChecked) ? CheckState.Checked
                : SameValue(value, check.ValueUnchecked) || !check.AllowGrayed ? CheckState.Unchecked : CheckState.Indeterminate;
        }

        /// <summary>Mono 的复选框单元格不看格式化后的值: 按单元格的值自己画勾 (灰色只在 AllowGrayed 时)</summary>
        private void OnCheckPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            RepositoryItemCheckEdit check;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !checks.TryGetValue(Columns[e.ColumnIndex].Name, out check)) return;
            CheckState state = CheckStateOf(check, e.Value);
            e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
            Rectangle box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(e.Graphics, box, state == CheckState.Unchecked ? ButtonState.Normal
                : state == CheckState.Checked ? ButtonState.Checked : ButtonState.Checked | ButtonState.Inactive);
            e.Handled = true;
        }

        /// <summary>切换复选框单元格: 勾选存 ValueChecked, 否则存 ValueUnchecked, 直接写入数据行</summary>
        private bool ToggleCheck(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || columnIndex < 0 || columnIndex >= Columns.Count || rowIndex >= Rows.Count) return false;
            RepositoryItemCheckEdit check;
            if (!checks.TryGetValue(Columns[columnIndex].Name, out check) || !CanShowEditor()) return false;
            DataGridViewCell cell = Rows[rowIndex].Cells[columnIndex];
            object value = SameValue(cell.Value, check.ValueChecked) ? check.ValueUnchecked : check.ValueChecked;
            DataRowView rowView = Rows[rowIndex].DataBoundItem as DataRowView;
            string field = Columns[columnIndex].DataPropertyName;
            if (rowView != null && !string.IsNullOrEmpty(field))
                rowView.Row[field] = value ?? DBNull.Value;
            else
                cell.Value = value;
            InvalidateCell(cell);
            return true;
        }

        /// <summary>视图的 ShowingEditor 可以拒绝编辑当前单元格</summary>
        private bool CanShowEditor()
        {
            GridView view = mainView as GridView;
            return view == null || view.RaiseShowingEditor();
        }

        /// <summary>查找框列显示 DisplayMember</summary>
        private void OnLookUpFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count) return;
            RepositoryItemLookUpEdit lookUp;
            if (!lookUps.TryGetValue(Columns[e.ColumnIndex].Name, out lookUp)) return;
            object display;
            if (MapLookUp(lookUp, e.Value, lookUp.ValueMember, lookUp.DisplayMember, out display))
            {
                e.Value = Convert.ToString(display);
                e.FormattingApplied = true;
            }
        }

        /// <summary>编辑控件写入的若是显示文字 (或数据行), 换成对应的 ValueMember 写回数据行</summary>
        private void OnLookUpValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count) return;
            RepositoryItemLookUpEdit lookUp;
            if (!lookUps.TryGetValue(Columns[e.ColumnIndex].Name, out lookUp)) return;
            object current = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            object value, display;
            DataRowView picked = current as DataRowView;
            if (picked != null && picked.Row.Table.Columns.Contains(lookUp.ValueMember))
                value = picked[lookUp.ValueMember];
            else if (MapLookUp(lookUp, current, lookUp.ValueMember, lookUp.DisplayMember, out display)
                || !MapLookUp(lookUp, current, lookUp.DisplayMember, lookUp.ValueMember, out value))
                return;
            DataRowView rowView = Rows[e.RowIndex].DataBoundItem as DataRowView;
            string field = Columns[e.ColumnIndex].DataPropertyName;
            if (rowView != null && !string.IsNullOrEmpty(field))
                rowView.Row[field] = value;
        }

        /// <summary>查找框列选中的显示文字存为 ValueMember</summary>
        private void OnLookUpParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count) return;
            RepositoryItemLookUpEdit lookUp;
            if (!lookUps.TryGetValue(Columns[e.ColumnIndex].Name, out lookUp)) return;
            object value = e.Value;
            DataRowView rowView = value as DataRowView;
            if (rowView != null && rowView.Row.Table.Columns.Contains(lookUp.ValueMember))
                value = rowView[lookUp.ValueMember];
            else if (!MapLookUp(lookUp, e.Value, lookUp.DisplayMember, lookUp.ValueMember, out value))
                return;
            e.Value = value;
            e.ParsingApplied = true;
        }

        /// <summary>按视图的可见列 (VisibleIndex 顺序) 建立表格列</summary>
        internal void BuildColumns()
        {
            GridView view = mainView as GridView;
            if (view == null) return;
            Columns.Clear();
            MultiSelect = view.OptionsSelection.MultiSelect;
            AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            List<GridColumn> visible = new List<GridColumn>();
            foreach (GridColumn c in view.Columns)
                if (c.Visible) visible.Add(c);
            visible.Sort(delegate (GridColumn a, GridColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });
            lookUps.Clear();
            checks.Clear();
            foreach (GridColumn c in visible)
            {
                DataGridViewColumn col = CreateColumn(c);
                if (c.ColumnEdit is RepositoryItemLookUpEdit)
                    lookUps[col.Name] = (RepositoryItemLookUpEdit)c.ColumnEdit;
                if (c.ColumnEdit is RepositoryItemCheckEdit)
                    checks[col.Name] = (RepositoryItemCheckEdit)c.ColumnEdit;
                Columns.Add(col);
            }
        }

        private static DataGridViewColumn CreateColumn(GridColumn c)
        {
            DataGridViewColumn col;
            RepositoryItemLookUpEdit lookUp = c.ColumnEdit as RepositoryItemLookUpEdit;
            RepositoryItemCheckEdit check = c.ColumnEdit as RepositoryItemCheckEdit;
            RepositoryItemComboBox combo = c.ColumnEdit as RepositoryItemComboBox;
            if (lookUp != null)
            {
                DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
                cb.DataSource = lookUp.DataSource;
                cb.DisplayMember = lookUp.DisplayMember;
                cb.ValueMember = lookUp.ValueMember;
                cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                col = cb;
            }
            else if (check != null)
            {
                // 由 OnCheckFormatting/ToggleCheck 显示与修改, 单元格本身只读
                DataGridViewCheckBoxColumn ck = new DataGridViewCheckBoxColumn(check.AllowGrayed);
                ck.ReadOnly = true;
                col = ck;
            }
            else if (combo != null)
            {
                DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
                cb.Items.AddRange(combo.Items.ToArray());
                cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                col = cb;
            }
            else
            {
                col = new DataGridViewTextBoxColumn();
            }
            col.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
            col.DataPropertyName = c.FieldName;
            col.HeaderText = c.Caption;
            col.Width = c.Width;
            if (c.OptionsColumn.FixedWidth)
                col.Resizable = DataGridViewTriState.False;
            return col;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>视图基类</summary>
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>表格视图的选择选项</summary>
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    /// <summary>表格视图的显示选项</summary>
    public class GridOptionsView
    {
        public GridOptionsView() { ColumnAutoWidth = true; ShowGroupPanel = true; }
        /// <summary>
        /// ShowGroupPanel is only stored and no group panel is drawn. DevExpress shows one above
        /// the column headers by default.
        /// </summary>
        public bool ColumnAutoWidth { get; set; }
        public bool ShowGroupPanel { get; set; }
    }

    /// <summary>表格视图: 列及选项</summary>
    public class GridView : BaseView
    {
        /// <summary>
        /// Columns added or changed after EndInit are not shown until BuildColumns runs again,
        /// through MainView, DataSource or EndInit. DevExpress updates the grid as soon as a column
        /// changes.
        /// </summary>
        private readonly GridColumnCollection columns = new GridColumnCollection();
        private readonly GridOptionsSelection optionsSelection = new GridOptionsSelection();
        private readonly GridOptionsView optionsView = new GridOptionsView();

        public GridColumnCollection Columns { get { return columns; } }
        public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public GridOptionsView OptionsView { get { return optionsView; } }

        /// <summary>编辑当前单元格之前; Cancel 则不能编辑</summary>
        public event CancelEventHandler ShowingEditor;

        /// <summary>当前单元格所在的列</summary>
        public GridColumn FocusedColumn
        {
            get
            {
                DataGridViewCell cell = GridControl == null ? null : GridControl.CurrentCell;
                // The column is found by matching FieldName against the cell's DataPropertyName.
                // When two columns share a field, the first one in Columns is returned. DevExpress
                // returns the focused column object itself.
                return cell == null ? null : columns.Find(c => c.FieldName == cell.OwningColumn.DataPropertyName);
            }
        }

        /// <summary>当前行的数据行</summary>
        public DataRow GetFocusedDataRow()
        {
            DataRowView row = GridControl == null || GridControl.CurrentRow == null ? null : GridControl.CurrentRow.DataBoundItem as DataRowView;
            return row == null ? null : row.Row;
        }

        internal bool RaiseShowingEditor()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (ShowingEditor != null) ShowingEditor(this, e);
            return !e.Cancel;
        }

        public override void EndInit()
        {
            if (GridControl != null && GridControl.MainView == this)
                GridControl.BuildColumns();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>列选项</summary>
    public class OptionsColumn
    {
        public bool FixedWidth { get; set; }
    }

    /// <summary>表格列</summary>
    public class GridColumn : Component
    {
        private readonly OptionsColumn optionsColumn = new OptionsColumn();
        public GridColumn() { Width = 75; VisibleIndex = -1; }
        public string Caption { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get { return optionsColumn; } }
        /// <summary>
        /// Visible and VisibleIndex are independent here. BuildColumns shows a column only when
        /// Visible is true and uses VisibleIndex just for ordering. So a column with VisibleIndex 2
        /// but Visible left false stays hidden. In DevExpress, setting VisibleIndex to zero or more
        /// makes the column visible, and setting it to -1 hides it.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
    }

    /// <summary>表格列集合</summary>
    public class GridColumnCollection : List<GridColumn>
    {
    }
}

/*
 * Creates a SQL Server table, or changes the columns of an existing one, from an editable grid
 * bound to the string-only DataTable myColumns. LoadColumns fills that table from the database and
 * accepts the changes, so each row's RowState and Original values then describe what the database
 * holds. btnSave_Click checks the rows, builds either CREATE TABLE or per-row ALTER TABLE
 * statements with getColumnText and getTypeText, writes column descriptions as extended
 * properties, and runs all of it in one transaction. TableName is empty for a new table and is set
 * after the first successful save, which switches the form into edit mode and reloads the columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode.BULayer;

namespace WinAutoCode
{
    /// <summary>
    /// 表设计: 新建表, 修改表结构 (增加、修改、删除字段, 字段说明)
    /// </summary>
    public class frmTableEdit : DevExpress.XtraEditors.XtraForm, Iform
    {
        /// <summary>
        /// 正在修改的表, 新建表时为空
        /// </summary>
        private string TableName = string.Empty;
        /// <summary>
        /// 字段表: 每行一个字段, 列名与 BUDBCenter.GetColumns 相同
        /// </summary>
        private DataTable myColumns;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtTableName;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboType;
        /// <summary>
        /// Maps a ticked box to "√" and an empty one to "", the same markers that getColumnText and
        /// the save code test for.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit;

        /// <summary>
        /// 新建表
        /// </summary>
        public frmTableEdit()
        {
            InitializeComponent();
            myColumns = new DataTable("Columns");
            // Columns are added without a type, so every value is a string; check-box columns hold
            // "√" or an empty string.
            foreach (string aName in new string[] { "字段名", "类型", "长度", "小数位", "允许空", "主键", "标识", "默认值", "字段说明" })
                myColumns.Columns.Add(aName);
            this.gridControl1.DataSource = myColumns;
        }

        /// <summary>
        /// 修改已有表
        /// </summary>
        public frmTableEdit(string TableName) : this()
        {
            this.TableName = TableName;
            this.Text = "修改表结构--" + TableName;
            this.txtTableName.Text = TableName;
            this.txtTableName.Enabled = false;
            try
            {
                // A load failure is reported, but the form still opens, with an empty grid.
                LoadColumns();
            }
            catch (Exception Er)
            {
                MessageBox.Show("读取表结构出错:" + Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 从数据库读出表的字段
        /// </summary>
        private void LoadColumns()
        {
            BaseDBCon aBaseDBCon = new BaseDBCon(BUDBCenter.getConnectString(Glob.getDBEntity()));
            try
            {
                aBaseDBCon.Open();
                Hashtable aParameters = new Hashtable();
                aParameters.Add("@TableName", TableName);
                // OBJECT_ID turns the name into the object id that GetColumns takes. The name is
                // passed as a parameter, not concatenated into the SQL.
                object aId = aBaseDBCon.ExecuteScalar("SELECT OBJECT_ID(@TableName)", aParameters);
                DataSet aDs = BUDBCenter.GetColumns(aBaseDBCon, Glob.getDBEntity(), Convert.ToString(aId));
                myColumns.Rows.Clear();
                foreach (DataRow aRow in aDs.Tables[0].Rows)
                {
                    DataRow aNew = myColumns.NewRow();
                    foreach (DataColumn aColumn in myColumns.Columns)
                        aNew[aColumn.ColumnName] = aRow[aColumn.ColumnName].ToString();
                    myColumns.Rows.Add(aNew);
                }
                // Marks every loaded row Unchanged, so its Original version holds the database
                // values. Save then treats these rows as existing columns; only rows added
                // afterwards count as Added.
                myColumns.AcceptChanges();
            }
            finally
            {
                aBaseDBCon.Close();
            }
        }

        /// <summary>
        /// 字段类型的脚本写法, 如 [nvarchar](50)、[decimal](18, 2)、[int]
        /// </summary>
        private static string getTypeText(DataRow myRow, DataRowVersion myVersion)
        {
            // The version parameter lets save compare the type text before and after an edit.
            string aType = myRow["类型", myVersion].ToString().Trim().ToLower();
            string aLength = myRow["长度", myVersion].ToString().Trim();
            switch (aType)
            {
                case "char":
                case "varchar":
                case "nchar":
                case "nvarchar":
                case "binary":
                case "varbinary":
                    // Examples: length "" gives [nvarchar](50); "-1" or "MAX" gives
                    // [nvarchar](max); "20" gives [nvarchar](20).
                    return "[" + aType + "](" + (aLength == "-1" || aLength.ToLower() == "max" ? "max" : (aLength.Length == 0 ? "50" : aLength)) + ")";
                case "decimal":
                case "numeric":
                    string aScale = myRow["小数位", myVersion].ToString().Trim();
                    // Example: decimal with length and scale both empty gives [decimal](18, 0);
                    // length 10 with scale 2 gives [decimal](10, 2).
                    return "[" + aType + "](" + (aLength.Length == 0 ? "18" : aLength) + ", " + (aScale.Length == 0 ? "0" : aScale) + ")";
                default:
                    // Other types carry no size, so any length entered for them is ignored.
                    return "[" + aType + "]";
            }
        }

        /// <summary>
        /// 字段定义: [名称] 类型 [IDENTITY] NULL|NOT NULL [DEFAULT ...]
        /// </summary>
        private static string getColumnText(DataRow myRow, bool WithDefault)
        {
            // A ] in the name is doubled inside the brackets, so a]b becomes [a]]b]. Example:
            // Price, decimal, length 10, scale 2, not nullable gives [Price] [decimal](10, 2) NOT
            // NULL.
            string aText = "[" + myRow["字段名"].ToString().Trim().Replace("]", "]]") + "] " + getTypeText(myRow, DataRowVersion.Current);
            if (myRow["标识"].ToString() == "√")
                aText += " IDENTITY(1,1)";
            aText += myRow["允许空"].ToString() == "√" ? " NULL" : " NOT NULL";
            // The default value is appended as raw SQL text, so it has to be a valid expression
            // such as 0.
            if (WithDefault && myRow["默认值"].ToString().Trim().Length > 0)
                aText += " DEFAULT " + myRow["默认值"].ToString().Trim();
            return aText;
        }

        /// <summary>
        /// 保存: 新表 CREATE TABLE, 已有表 ALTER TABLE ADD / ALTER COLUMN / DROP COLUMN, 字段说明写入 MS_Description;
        /// 全部语句在一个事务中, 出错时回滚
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the edit still open in the grid into its DataRow, so a value that has been
            // typed but not yet left is included in the checks and SQL below.
            this.gridControl1.BindingContext[myColumns].EndCurrentEdit();
            string aTableName = this.txtTableName.Text.Trim();
            if (aTableName.Length == 0)
            {
                MessageBox.Show("请输入表名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int aCount = 0;
            foreach (DataRow aRow in myColumns.Rows)
            {
                // Deleted rows are skipped because their current values can no longer be read;
                // only their Original version exists.
                if (aRow.RowState == DataRowState.Deleted)
                    continue;
                if (aRow["字段名"].ToString().Trim().Length == 0 || aRow["类型"].ToString().Trim().Length == 0)
                {
                    MessageBox.Show("字段名和类型不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The save path has no rename statement, so a change to the name of a loaded
                // column is refused instead of saved.
                if (aRow.RowState == DataRowState.Modified && aRow["字段名", DataRowVersion.Original].ToString() != aRow["字段名"].ToString())
                {
                    MessageBox.Show("不能修改已有字段的名称: " + aRow["字段名", DataRowVersion.Original], "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                aCount++;
            }
            if (aCount == 0)
            {
                MessageBox.Show("请添加字段", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The table always goes into schema dbo, with any ] in the name doubled.
            string aTable = "[dbo].[" + aTableName.Replace("]", "]]") + "]";
            BaseDBCon aBaseDBCon = new BaseDBCon(BUDBCenter.getConnectString(Glob.getDBEntity()));
            try
            {
                aBaseDBCon.Open();
                // All later calls go through this same aBaseDBCon. CommitTransaction or
                // RollBackTransaction ends the transaction.
                aBaseDBCon.BeginTransaction();
                if (TableName.Length == 0)
                {
                    StringBuilder aSql = new StringBuilder("CREATE TABLE " + aTable + "(\r\n");
                    StringBuilder aKeys = new StringBuilder();
                    foreach (DataRow aRow in myColumns.Rows)
                    {
                        if (aRow.RowState == DataRowState.Deleted)
                            continue;
                        aSql.Append("\t" + getColumnText(aRow, true) + ",\r\n");
                        if (aRow["主键"].ToString() == "√")
                            aKeys.Append(aKeys.Length == 0 ? "" : ", ").Append("[" + aRow["字段名"].ToString().Trim().Replace("]", "]]") + "]");
                    }
                    // With primary keys, the last column line keeps its comma and the CONSTRAINT
                    // line follows it. Without keys, the trailing ",\r\n" (3 characters) is cut so
                    // that the column list ends without a comma.
                    if (aKeys.Length > 0)
                        aSql.Append("\tCONSTRAINT [PK_" + aTableName.Replace("]", "]]") + "] PRIMARY KEY (" + aKeys + ")\r\n");
                    else
                        aSql.Length = aSql.Length - 3;
                    aSql.Append(")");
                    aBaseDBCon.ExecuteNonQuery(aSql.ToString(), new Hashtable());
                }
                else
                {
                    // Statements run one per row, in grid order. Deleted rows DROP by their
                    // Original name, and added rows ADD with their default. Modified rows ALTER
                    // COLUMN only when the type text or nullability differs; ALTER COLUMN gets no
                    // DEFAULT and has IDENTITY removed, since SQL Server does not accept them
                    // there. A row whose only change is its description issues no ALTER and is
                    // handled in the loop below.
                    foreach (DataRow aRow in myColumns.Rows)
                    {
                        if (aRow.RowState == DataRowState.Deleted)
                            aBaseDBCon.ExecuteNonQuery("ALTER TABLE " + aTable + " DROP COLUMN [" + aRow["字段名", DataRowVersion.Original].ToString().Replace("]", "]]") + "]", new Hashtable());
                        else if (aRow.RowState == DataRowState.Added)
                            aBaseDBCon.ExecuteNonQuery("ALTER TABLE " + aTable + " ADD " + getColumnText(aRow, true), new Hashtable());
                        else if (aRow.RowState == DataRowState.Modified
                            && (getTypeText(aRow, DataRowVersion.Original) != getTypeText(aRow, DataRowVersion.Current)
                            || aRow["允许空", DataRowVersion.Original].ToString() != aRow["允许空"].ToString()))
                            aBaseDBCon.ExecuteNonQuery("ALTER TABLE " + aTable + " ALTER COLUMN " + getColumnText(aRow, false).Replace(" IDENTITY(1,1)", ""), new Hashtable());
                    }
                }
                // 字段说明: 新加的用 sp_addextendedproperty, 改动的用 sp_updateextendedproperty
                foreach (DataRow aRow in myColumns.Rows)
                {
                    if (aRow.RowState == DataRowState.Deleted)
                        continue;
                    // Added rows have no Original version, and a new table has no stored
                    // descriptions, so in both cases the old description counts as empty.
                    string aOld = aRow.RowState == DataRowState.Added || TableName.Length == 0 ? "" : aRow["字段说明", DataRowVersion.Original].ToString();
                    string aNew = aRow["字段说明"].ToString();
                    if (aOld == aNew)
                        continue;
                    List<ProcedureParam> aParams = new List<ProcedureParam>();
                    aParams.Add(new ProcedureParam("@name", "MS_Description", ParameterDirection.Input));
                    // @value is passed only when there is new text. An empty new text leads to
                    // sp_dropextendedproperty, which takes no value.
                    if (aNew.Length > 0)
                        aParams.Add(new ProcedureParam("@value", aNew, ParameterDirection.Input));
                    aParams.Add(new ProcedureParam("@level0type", "SCHEMA", ParameterDirection.Input));
                    aParams.Add(new ProcedureParam("@level0name", "dbo", ParameterDirection.Input));
                    aParams.Add(new ProcedureParam("@level1type", "TABLE", ParameterDirection.Input));
                    aParams.Add(new ProcedureParam("@level1name", aTableName, ParameterDirection.Input));
                    aParams.Add(new ProcedureParam("@level2type", "COLUMN", ParameterDirection.Input));
                    aParams.Add(new ProcedureParam("@level2name", aRow["字段名"].ToString().Trim(), ParameterDirection.Input));
                    // Examples: old "" and new "编号" calls sp_addextendedproperty; old "a" and new
                    // "b" calls sp_updateextendedproperty; old "a" and new "" calls
                    // sp_dropextendedproperty.
                    aBaseDBCon.ExecuteProcedure(aNew.Length == 0 ? "sp_dropextendedproperty" : (aOld.Length == 0 ? "sp_addextendedproperty" : "sp_updateextendedproperty"), aParams);
                }
                aBaseDBCon.CommitTransaction();
            }
            catch (Exception Er)
            {
                // After the rollback the method returns before the post-save steps. TableName, the
                // title and every row's RowState stay as they were, so the user can correct the
                // grid and save again.
                aBaseDBCon.RollBackTransaction();
                MessageBox.Show("保存表结构出错:" + Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                aBaseDBCon.Close();
            }
            // From here the form is in edit mode. LoadColumns reloads from the database and
            // accepts the changes, so the next save compares against what was just written.
            TableName = aTableName;
            this.Text = "修改表结构--" + TableName;
            this.txtTableName.Enabled = false;
            LoadColumns();
            // The main form's tree is refreshed only when this window's MDI parent is a frmMain.
            if (this.MdiParent is frmMain)
                ((frmMain)this.MdiParent).RefreshTree();
            MessageBox.Show("保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 增加字段 (默认允许空)
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DataRow aRow = myColumns.NewRow();
            // A new column starts nullable, matching the "√" marker of the check box. Its Added
            // state makes save emit ADD, or include it in CREATE TABLE.
            aRow["允许空"] = "√";
            myColumns.Rows.Add(aRow);
        }

        /// <summary>
        /// 删除当前行的字段 (保存时 DROP COLUMN)
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            CurrencyManager aManager = (CurrencyManager)this.gridControl1.BindingContext[myColumns];
            // Position is checked against Count, so an empty grid does nothing. Deleting a row
            // added since the last load removes it outright and no SQL follows; deleting a loaded
            // row marks it Deleted, which save turns into DROP COLUMN.
            if (aManager.Position >= 0 && aManager.Position < aManager.Count)
                ((DataRowView)aManager.Current).Row.Delete();
        }

        /// <summary>
        /// 已有字段保存时只改类型、长度、允许空和字段说明: 它的默认值、主键、标识不能编辑;
        /// 已有的表加字段时不建主键, 所以主键只在新建表时能编辑
        /// </summary>
        private void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataRow aRow = this.gridView1.GetFocusedDataRow();
            string aField = this.gridView1.FocusedColumn == null ? "" : this.gridView1.FocusedColumn.FieldName;
            // Examples: on an existing table, 主键 is locked for every row. On a loaded row, 默认值 and
            // 标识 are locked as well, while on a newly added row they stay editable.
            e.Cancel = (aField == "主键" && TableName.Length > 0) || (aRow != null && aRow.RowState != DataRowState.Added && (aField == "默认值" || aField == "标识"));
        }

        /// <summary>
        /// 刷新: 从数据库重读字段 (未保存的修改丢弃)
        /// </summary>
        void Iform.Refresh()
        {
            // A table not yet saved has nothing to reload.
            if (TableName.Length > 0)
                LoadColumns();
        }

        /// <summary>
        /// 功能区隐藏或显示后占满主窗体
        /// </summary>
        public void btnMaxClick()
        {
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// 表格的一列
        /// </summary>
        private GridColumn NewColumn(string FieldName, int Width, RepositoryItem myEdit)
        {
            GridColumn aColumn = new GridColumn();
            aColumn.Caption = FieldName;
            aColumn.FieldName = FieldName;
            aColumn.Name = "col" + FieldName;
            aColumn.Visible = true;
            // Using the current column count as the index shows the columns in the order NewColumn
            // is called, with headers equal to the DataTable column names.
            aColumn.VisibleIndex = this.gridView1.Columns.Count;
            aColumn.Width = Width;
            if (myEdit != null)
                aColumn.ColumnEdit = myEdit;
            this.gridView1.Columns.AddRange(new GridColumn[] { aColumn });
            return aColumn;
        }

        /// <summary>
        /// comboType lists the types offered for 类型. getTypeText adds a size only to the character,
        /// binary, decimal and numeric ones.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtTableName = new DevExpress.XtraEditors.TextEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.comboType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();

            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.txtTableName);
            this.panelControl1.Controls.Add(this.btnSave);
            this.panelControl1.Controls.Add(this.btnAdd);
            this.panelControl1.Controls.Add(this.btnDelete);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(780, 40);

            this.labelControl1.Location = new System.Drawing.Point(12, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 14);
            this.labelControl1.Text = "表名";

            this.txtTableName.Location = new System.Drawing.Point(60, 10);
            this.txtTableName.Name = "txtTableName";
            this.txtTableName.Size = new System.Drawing.Size(200, 21);

            this.btnSave.Location = new System.Drawing.Point(280, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);

            this.btnAdd.Location = new System.Drawing.Point(365, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.Text = "增加字段";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

            this.btnDelete.Location = new System.Drawing.Point(450, 8);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.Text = "删除字段";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);

            this.comboType.Name = "comboType";
            this.comboType.Items.AddRange(new object[] { "int", "bigint", "smallint", "tinyint", "bit", "decimal", "numeric", "money", "float", "real",
                "datetime", "smalldatetime", "char", "varchar", "nchar", "nvarchar", "text", "ntext", "binary", "varbinary", "image", "uniqueidentifier" });
            this.checkEdit.Name = "checkEdit";
            this.checkEdit.ValueChecked = "√";
            this.checkEdit.ValueUnchecked = "";

            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.comboType, this.checkEdit });
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            this.NewColumn("字段名", 120, null);
            this.NewColumn("类型", 90, this.comboType);
            this.NewColumn("长度", 50, null);
            this.NewColumn("小数位", 50, null);
            this.NewColumn("允许空", 50, this.checkEdit);
            this.NewColumn("主键", 50, this.checkEdit);
            this.NewColumn("标识", 50, this.checkEdit);
            this.NewColumn("默认值", 80, null);
            this.NewColumn("字段说明", 200, null);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 500);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "frmTableEdit";
            this.Text = "新建表";
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Query window that runs the SQL in its editor against the database from Glob.getDBEntity. Each
 * returned result set is shown as a grid tab placed before a fixed message tab. ExcuteSql removes
 * earlier result tabs and opens a new BaseDBCon. It walks every result set of the reader through
 * ReadTable and AddResult, then writes the row counts or error text to txtMessage. txtEditor is
 * public so other code can set its text.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using MinoDex.SubstrateLayer.DALayer;
using WinAutoCode.BULayer;

namespace WinAutoCode
{
    /// <summary>
    /// 查询窗口: 在当前方案的数据库上执行 SQL (F5), 每个结果集一个表格, 消息页显示影响的行数或错误
    /// </summary>
    public class FrmSqlCode : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// SQL 编辑器 (主窗体在这里追加脚本)
        /// </summary>
        public ICSharpCode.TextEditor.TextEditorControl txtEditor;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraTab.XtraTabControl tabResult;
        private DevExpress.XtraTab.XtraTabPage tabMessage;
        private System.Windows.Forms.TextBox txtMessage;

        public FrmSqlCode()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates txtEditor, and sets it up for T-SQL.
            frmCodeCreator.InitEditor(txtEditor, "TSQL");
        }

        /// <summary>
        /// 打开一段 SQL
        /// </summary>
        public FrmSqlCode(string Sql) : this()
        {
            // this() runs first, so the editor already exists here.
            this.txtEditor.Text = Sql;
        }

        /// <summary>
        /// 执行编辑器中的 SQL
        /// </summary>
        public void ExcuteSql()
        {
            if (this.txtEditor.Text.Trim().Length == 0)
                return;
            // 上一次的结果页去掉, 只留消息页
            for (int i = this.tabResult.TabPages.Count - 1; i >= 0; i--)
            {
                // Walking backwards keeps RemoveAt from shifting pages not yet visited. tabMessage
                // is kept.
                if (this.tabResult.TabPages[i] != this.tabMessage)
                    this.tabResult.TabPages.RemoveAt(i);
            }
            StringBuilder aMessage = new StringBuilder();
            // A new connection is built on each run from the current DBEntity.
            BaseDBCon aBaseDBCon = new BaseDBCon(BUDBCenter.getConnectString(Glob.getDBEntity()));
            this.Cursor = Cursors.WaitCursor;
            try
            {
                aBaseDBCon.Open();
                // The do/while handles the first result set before NextResult moves on.
                IDataReader aReader = aBaseDBCon.Fill(this.txtEditor.Text, "Result");
                try
                {
                    do
                    {
                        // FieldCount 0 marks a statement with no result set, which is skipped.
                        if (aReader.FieldCount > 0)
                        {
                            DataTable aTable = ReadTable(aReader);
                            AddResult(aTable);
                            aMessage.AppendLine("(" + aTable.Rows.Count + " 行受影响)");
                        }
                    } while (aReader.NextResult());
                }
                finally
                {
                    // The reader is closed before RecordsAffected is read, since ADO.NET sets that
                    // value only after the reader is closed.
                    aReader.Close();
                }
                // 没有结果集的语句 (INSERT、UPDATE、DELETE) 影响的行数
                if (aReader.RecordsAffected >= 0)
                    aMessage.AppendLine("(" + aReader.RecordsAffected + " 行受影响)");
                aMessage.AppendLine("命令已成功完成。");
            }
            catch (Exception Er)
            {
                aMessage.AppendLine(Er.Message);
                // Result tabs added before the error stay, but the message tab is brought forward.
                this.tabResult.SelectedTabPage = this.tabMessage;
            }
            finally
            {
                // Closed on success and on error alike.
                aBaseDBCon.Close();
                this.Cursor = Cursors.Default;
            }
            // Written after finally, so it holds either the counts or the error text.
            this.txtMessage.Text = aMessage.ToString();
        }

        /// <summary>
        /// 读出当前结果集; 没有列名或重名的列另起名字
        /// </summary>
        private DataTable ReadTable(IDataReader myReader)
        {
            DataTable aTable = new DataTable();
            for (int i = 0; i < myReader.FieldCount; i++)
            {
                string aName = myReader.GetName(i);
                // A column without a name, as in SELECT 1, gets "(无列名)". A clash appends the index
                // until the name is unique. For example, a second "ID" at index 1 becomes "ID1",
                // or "ID11" if "ID1" is already taken.
                if (aName.Length == 0)
                    aName = "(无列名)";
                while (aTable.Columns.Contains(aName))
                    aName = aName + i;
                aTable.Columns.Add(aName, myReader.GetFieldType(i));
            }
            // One buffer is reused for every row. Rows.Add copies its values into a new DataRow.
            object[] aValues = new object[myReader.FieldCount];
            while (myReader.Read())
            {
                myReader.GetValues(aValues);
                aTable.Rows.Add(aValues);
            }
            return aTable;
        }

        /// <summary>
        /// 一个结果集一页表格, 放在消息页前面
        /// </summary>
        private void AddResult(DataTable myTable)
        {
            XtraTabPage aPage = new XtraTabPage();
            // The name counts existing pages including the message tab, so the first result is
            // "结果1" and the next "结果2".
            aPage.Text = "结果" + this.tabResult.TabPages.Count;
            GridControl aGrid = new GridControl();
            aGrid.Dock = DockStyle.Fill;
            aGrid.Name = "gridResult" + this.tabResult.TabPages.Count;
            GridView aView = new GridView();
            aGrid.MainView = aView;
            foreach (DataColumn aColumn in myTable.Columns)
            {
                GridColumn aGridColumn = new GridColumn();
                aGridColumn.Caption = aColumn.ColumnName;
                aGridColumn.FieldName = aColumn.ColumnName;
                aGridColumn.Visible = true;
                aGridColumn.VisibleIndex = aColumn.Ordinal;
                aView.Columns.AddRange(new GridColumn[] { aGridColumn });
            }
            aGrid.DataSource = myTable;
            aPage.Controls.Add(aGrid);
            // Inserting at Count - 1 keeps the message tab last.
            this.tabResult.TabPages.Insert(this.tabResult.TabPages.Count - 1, aPage);
            // Count is 2 only after the first result is added, so only that page is selected.
            if (this.tabResult.TabPages.Count == 2)
                this.tabResult.SelectedTabPage = aPage;
        }

        private void InitializeComponent()
        {
            this.txtEditor = new ICSharpCode.TextEditor.TextEditorControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabResult = new DevExpress.XtraTab.XtraTabControl();
            this.tabMessage = new DevExpress.XtraTab.XtraTabPage();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();

            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.txtEditor);
            this.splitContainer1.Panel2.Controls.Add(this.tabResult);
            this.splitContainer1.Size = new System.Drawing.Size(780, 540);
            this.splitContainer1.SplitterDistance = 300;

            this.txtEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.TabIndex = 0;

            this.tabResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabResult.Name = "tabResult";
            this.tabResult.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tabMessage });

            this.tabMessage.Controls.Add(this.txtMessage);
            this.tabMessage.Name = "tabMessage";
            this.tabMessage.Text = "消息";

            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 540);
            this.Controls.Add(this.splitContainer1);
            this.Name = "FrmSqlCode";
            this.Text = "查询";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

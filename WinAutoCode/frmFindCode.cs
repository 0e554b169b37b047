/*
 * Searches text files under a chosen folder for a literal string and lists every matching line.
 * The folder comes from the path box or the browse dialog. btnFind_Click, reached by the button or
 * by Enter in the search box, lists the files that match the pattern and reads each whole file. It
 * adds one result row per matching line, holding the file path, the 1-based line number and the
 * trimmed line text.
 */
namespace WinAutoCode
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// 字符查找:在目录(可含子目录)中符合文件类型的文本文件里查找字符,列出所在文件和行。
    /// </summary>
    public class frmFindCode : XtraForm
    {
        private IContainer components;
        private GroupControl groupControl1;
        private Label label1;
        private TextEdit txtPath;
        private SimpleButton btnFolder;
        private Label label2;
        private TextEdit txtPattern;
        private CheckBox chkSub;
        private Label label3;
        private TextEdit txtFind;
        private SimpleButton btnFind;
        private Label lblResult;
        private ListView lvResult;
        private ColumnHeader colFile;
        private ColumnHeader colLine;
        private ColumnHeader colText;
        private FolderBrowserDialog folderBrowserDialog1;

        public frmFindCode()
        {
            this.InitializeComponent();
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                this.txtPath.Text = this.folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// 逐行查找(区分大小写),每处一行:文件、行号、该行内容。文件按系统默认编码读取,带BOM的按BOM读取。
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            string myPath = this.txtPath.Text.Trim();
            string myFind = this.txtFind.Text;
            // A blank or missing folder stops the search before the list is cleared, so earlier
            // results stay visible.
            if (myPath.Length == 0 || !Directory.Exists(myPath))
            {
                MessageBox.Show("目录不存在!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The search text is not trimmed, so leading or trailing spaces are part of what is
            // matched.
            if (myFind.Length == 0)
            {
                MessageBox.Show("请输入要查找的字符!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string myPattern = this.txtPattern.Text.Trim();
            // A blank pattern falls back to "*.*", meaning every file.
            if (myPattern.Length == 0)
                myPattern = "*.*";
            this.lvResult.Items.Clear();
            this.Cursor = Cursors.WaitCursor;
            this.lvResult.BeginUpdate();
            try
            {
                // The checkbox decides whether subfolders are searched. Any file that cannot be
                // read ends the whole search in the catch, which keeps the rows already added but
                // leaves the count label un-updated.
                foreach (string aFile in Directory.GetFiles(myPath, myPattern, this.chkSub.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    string[] aLines = File.ReadAllLines(aFile, Encoding.Default);
                    for (int i = 0; i < aLines.Length; i++)
                    {
                        // Ordinal comparison makes the match exact and case-sensitive. A line
                        // containing the text several times still gives one row.
                        if (aLines[i].IndexOf(myFind, StringComparison.Ordinal) > -1)
                        {
                            ListViewItem aItem = new ListViewItem(aFile);
                            // i is zero-based, so the first line is reported as 1.
                            aItem.SubItems.Add((i + 1).ToString());
                            aItem.SubItems.Add(aLines[i].Trim());
                            this.lvResult.Items.Add(aItem);
                        }
                    }
                }
                this.lblResult.Text = "共找到" + this.lvResult.Items.Count + "处";
            }
            catch (Exception ex)
            {
                MessageBox.Show("查找出错:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.lvResult.EndUpdate();
                this.Cursor = Cursors.Default;
            }
        }

        private void txtFind_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                this.btnFind_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupControl1 = new GroupControl();
            this.label1 = new Label();
            this.txtPath = new TextEdit();
            this.btnFolder = new SimpleButton();
            this.label2 = new Label();
            this.txtPattern = new TextEdit();
            this.chkSub = new CheckBox();
            this.label3 = new Label();
            this.txtFind = new TextEdit();
            this.btnFind = new SimpleButton();
            this.lblResult = new Label();
            this.lvResult = new ListView();
            this.colFile = new ColumnHeader();
            this.colLine = new ColumnHeader();
            this.colText = new ColumnHeader();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            ((ISupportInitialize)this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)this.txtPath.Properties).BeginInit();
            ((ISupportInitialize)this.txtPattern.Properties).BeginInit();
            ((ISupportInitialize)this.txtFind.Properties).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "目录";
            this.txtPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPath.Location = new Point(72, 29);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(555, 21);
            this.txtPath.TabIndex = 1;
            this.btnFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFolder.Location = new Point(633, 28);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new Size(75, 23);
            this.btnFolder.TabIndex = 2;
            this.btnFolder.Text = "浏览";
            this.btnFolder.Click += new EventHandler(this.btnFolder_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 62);
            this.label2.Name = "label2";
            this.label2.Size = new Size(55, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "文件类型";
            this.txtPattern.Location = new Point(72, 59);
            this.txtPattern.Name = "txtPattern";
            this.txtPattern.Size = new Size(120, 21);
            this.txtPattern.TabIndex = 4;
            this.txtPattern.Text = "*.cs";
            this.chkSub.AutoSize = true;
            this.chkSub.Checked = true;
            this.chkSub.Location = new Point(208, 60);
            this.chkSub.Name = "chkSub";
            this.chkSub.Size = new Size(86, 18);
            this.chkSub.TabIndex = 5;
            this.chkSub.Text = "包含子目录";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 92);
            this.label3.Name = "label3";
            this.label3.Size = new Size(55, 14);
            this.label3.TabIndex = 6;
            this.label3.Text = "查找内容";
            this.txtFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFind.Location = new Point(72, 89);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new Size(474, 21);
            this.txtFind.TabIndex = 7;
            this.txtFind.KeyPress += new KeyPressEventHandler(this.txtFind_KeyPress);
            this.btnFind.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFind.Location = new Point(552, 88);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(75, 23);
            this.btnFind.TabIndex = 8;
            this.btnFind.Text = "查找";
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            this.lblResult.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new Point(633, 92);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(0, 14);
            this.lblResult.TabIndex = 9;
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.txtPath);
            this.groupControl1.Controls.Add(this.btnFolder);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.txtPattern);
            this.groupControl1.Controls.Add(this.chkSub);
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.txtFind);
            this.groupControl1.Controls.Add(this.btnFind);
            this.groupControl1.Controls.Add(this.lblResult);
            this.groupControl1.Dock = DockStyle.Top;
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(716, 124);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "字符查找";
            this.colFile.Text = "文件";
            this.colFile.Width = 360;
            this.colLine.Text = "行号";
            this.colLine.Width = 50;
            this.colText.Text = "内容";
            this.colText.Width = 300;
            this.lvResult.Columns.AddRange(new ColumnHeader[] { this.colFile, this.colLine, this.colText });
            this.lvResult.Dock = DockStyle.Fill;
            this.lvResult.FullRowSelect = true;
            this.lvResult.GridLines = true;
            this.lvResult.Location = new Point(0, 124);
            this.lvResult.Name = "lvResult";
            this.lvResult.Size = new Size(716, 340);
            this.lvResult.TabIndex = 1;
            this.lvResult.UseCompatibleStateImageBehavior = false;
            this.lvResult.View = View.Details;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(716, 464);
            base.Controls.Add(this.lvResult);
            base.Controls.Add(this.groupControl1);
            base.Name = "frmFindCode";
            this.Text = "字符查找";
            ((ISupportInitialize)this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((ISupportInitialize)this.txtPath.Properties).EndInit();
            ((ISupportInitialize)this.txtPattern.Properties).EndInit();
            ((ISupportInitialize)this.txtFind.Properties).EndInit();
            base.ResumeLayout(false);
        }
    }
}

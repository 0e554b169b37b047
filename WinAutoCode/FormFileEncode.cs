/*
 * Converts text files in place from one encoding to another, either a single file or every file in
 * a folder that matches a search pattern, optionally including subfolders. The file and folder
 * buttons only fill txtPath. btnConvert_Click resolves that path to a file list, reads each file
 * with the source encoding, rewrites it with the target encoding and lists it. Both combo boxes
 * offer the same four names, resolved by Encoding.GetEncoding.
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
    /// 编码转换:把选定的文件(一个文件,或目录中符合文件类型的文件)从原编码转为目标编码,就地改写。
    /// </summary>
    public class FormFileEncode : XtraForm
    {
        private IContainer components;
        private GroupControl groupControl1;
        private Label label1;
        private TextEdit txtPath;
        private SimpleButton btnFile;
        private SimpleButton btnFolder;
        private Label label2;
        private TextEdit txtPattern;
        private CheckBox chkSub;
        private Label label3;
        private ComboBox cmbFrom;
        private Label label4;
        private ComboBox cmbTo;
        private SimpleButton btnConvert;
        private Label lblResult;
        private ListBox lstFiles;
        private OpenFileDialog openFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;

        public FormFileEncode()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because the combo items are added there. The defaults
            // are GB2312 to UTF-8.
            this.cmbFrom.SelectedItem = "GB2312";
            this.cmbTo.SelectedItem = "UTF-8";
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                this.txtPath.Text = this.openFileDialog1.FileName;
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                this.txtPath.Text = this.folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// 路径是文件时只转换该文件;是目录时转换其中符合文件类型的文件(可含子目录)。
        /// 带BOM的文件按BOM读取,写出时使用目标编码。
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            string myPath = this.txtPath.Text.Trim();
            string[] aFiles;
            // A path is tried as a file before a folder. An empty path falls through to the
            // not-found message.
            if (myPath.Length > 0 && File.Exists(myPath))
            {
                aFiles = new string[] { myPath };
            }
            else if (myPath.Length > 0 && Directory.Exists(myPath))
            {
                string myPattern = this.txtPattern.Text.Trim();
                // An empty pattern means every file.
                if (myPattern.Length == 0)
                    myPattern = "*.*";
                // chkSub decides between the whole tree and the top folder only.
                aFiles = Directory.GetFiles(myPath, myPattern, this.chkSub.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            }
            else
            {
                MessageBox.Show("文件或目录不存在!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The list is cleared only once a valid path is known, so it shows just this run.
            this.lstFiles.Items.Clear();
            try
            {
                // Resolving both encodings inside try sends a bad name to the error box before any
                // file is touched.
                Encoding aFrom = Encoding.GetEncoding(this.cmbFrom.Text);
                Encoding aTo = Encoding.GetEncoding(this.cmbTo.Text);
                this.Cursor = Cursors.WaitCursor;
                // A failure partway leaves the earlier files already rewritten and listed.
                // lblResult is then left unchanged.
                foreach (string aFile in aFiles)
                {
                    string aText = File.ReadAllText(aFile, aFrom);
                    File.WriteAllText(aFile, aText, aTo);
                    this.lstFiles.Items.Add(aFile);
                }
                // Reached only when every file succeeded, so the count equals the number listed.
                this.lblResult.Text = "共转换" + aFiles.Length + "个文件";
            }
            catch (Exception ex)
            {
                MessageBox.Show("转换出错:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The wait cursor is reset on both success and error.
                this.Cursor = Cursors.Default;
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
            this.btnFile = new SimpleButton();
            this.btnFolder = new SimpleButton();
            this.label2 = new Label();
            this.txtPattern = new TextEdit();
            this.chkSub = new CheckBox();
            this.label3 = new Label();
            this.cmbFrom = new ComboBox();
            this.label4 = new Label();
            this.cmbTo = new ComboBox();
            this.btnConvert = new SimpleButton();
            this.lblResult = new Label();
            this.lstFiles = new ListBox();
            this.openFileDialog1 = new OpenFileDialog();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            ((ISupportInitialize)this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)this.txtPath.Properties).BeginInit();
            ((ISupportInitialize)this.txtPattern.Properties).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new Size(55, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "文件/目录";
            this.txtPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPath.Location = new Point(80, 29);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(466, 21);
            this.txtPath.TabIndex = 1;
            this.btnFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFile.Location = new Point(552, 28);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new Size(75, 23);
            this.btnFile.TabIndex = 2;
            this.btnFile.Text = "选择文件";
            this.btnFile.Click += new EventHandler(this.btnFile_Click);
            this.btnFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFolder.Location = new Point(633, 28);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new Size(75, 23);
            this.btnFolder.TabIndex = 3;
            this.btnFolder.Text = "选择目录";
            this.btnFolder.Click += new EventHandler(this.btnFolder_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 62);
            this.label2.Name = "label2";
            this.label2.Size = new Size(55, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = "文件类型";
            this.txtPattern.Location = new Point(80, 59);
            this.txtPattern.Name = "txtPattern";
            this.txtPattern.Size = new Size(120, 21);
            this.txtPattern.TabIndex = 5;
            this.txtPattern.Text = "*.cs";
            this.chkSub.AutoSize = true;
            this.chkSub.Checked = true;
            this.chkSub.Location = new Point(216, 60);
            this.chkSub.Name = "chkSub";
            this.chkSub.Size = new Size(86, 18);
            this.chkSub.TabIndex = 6;
            this.chkSub.Text = "包含子目录";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 92);
            this.label3.Name = "label3";
            this.label3.Size = new Size(43, 14);
            this.label3.TabIndex = 7;
            this.label3.Text = "原编码";
            this.cmbFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFrom.FormattingEnabled = true;
            this.cmbFrom.Items.AddRange(new object[] { "GB2312", "UTF-8", "Unicode", "BIG5" });
            this.cmbFrom.Location = new Point(80, 89);
            this.cmbFrom.Name = "cmbFrom";
            this.cmbFrom.Size = new Size(120, 20);
            this.cmbFrom.TabIndex = 8;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(216, 92);
            this.label4.Name = "label4";
            this.label4.Size = new Size(55, 14);
            this.label4.TabIndex = 9;
            this.label4.Text = "目标编码";
            this.cmbTo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTo.FormattingEnabled = true;
            this.cmbTo.Items.AddRange(new object[] { "GB2312", "UTF-8", "Unicode", "BIG5" });
            this.cmbTo.Location = new Point(280, 89);
            this.cmbTo.Name = "cmbTo";
            this.cmbTo.Size = new Size(120, 20);
            this.cmbTo.TabIndex = 10;
            this.btnConvert.Location = new Point(416, 88);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new Size(75, 23);
            this.btnConvert.TabIndex = 11;
            this.btnConvert.Text = "转换";
            this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new Point(504, 92);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(0, 14);
            this.lblResult.TabIndex = 12;
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.txtPath);
            this.groupControl1.Controls.Add(this.btnFile);
            this.groupControl1.Controls.Add(this.btnFolder);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.txtPattern);
            this.groupControl1.Controls.Add(this.chkSub);
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.cmbFrom);
            this.groupControl1.Controls.Add(this.label4);
            this.groupControl1.Controls.Add(this.cmbTo);
            this.groupControl1.Controls.Add(this.btnConvert);
            this.groupControl1.Controls.Add(this.lblResult);
            this.groupControl1.Dock = DockStyle.Top;
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(716, 124);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "编码转换";
            this.lstFiles.Dock = DockStyle.Fill;
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.ItemHeight = 12;
            this.lstFiles.Location = new Point(0, 124);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new Size(716, 340);
            this.lstFiles.TabIndex = 1;
            this.openFileDialog1.Filter = "所有文件|*.*";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(716, 464);
            base.Controls.Add(this.lstFiles);
            base.Controls.Add(this.groupControl1);
            base.Name = "FormFileEncode";
            this.Text = "编码转换";
            ((ISupportInitialize)this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((ISupportInitialize)this.txtPath.Properties).EndInit();
            ((ISupportInitialize)this.txtPattern.Properties).EndInit();
            base.ResumeLayout(false);
        }
    }
}

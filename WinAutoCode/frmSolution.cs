/*
 * Edits one code-generation solution record held in a SolutionManager: the parameterless
 * constructor fills in defaults for a new record, and the ID constructor loads an existing one.
 * ShowSolution copies the record into the controls, and GetSolution copies it back, trimming most
 * text and turning the two check boxes into "1" or "0". Saving checks the name, calls Add or
 * Updata, reloads Glob.Solution when the edited record is the current one, and asks frmMain to
 * reload its list. Deleting removes the record and, when it was current, resets Glob.Solution and
 * calls Glob.CloseSolutionForm. AddField lays out every label and input pair on a fixed grid.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WinAutoCode.BULayer;

namespace WinAutoCode
{
    /// <summary>
    /// 方案管理: 新建、修改、删除方案 (保存在程序目录的 Solution.xml)
    /// </summary>
    public class frmSolution : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 正在编辑的方案, ID 为空时是新方案
        /// </summary>
        private SolutionManager mySolution = new SolutionManager();
        private System.Windows.Forms.TextBox txtFullName;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.ComboBox cmbDBType;
        private System.Windows.Forms.TextBox txtDBServer;
        private System.Windows.Forms.TextBox txtDataBase;
        private System.Windows.Forms.TextBox txtDBUser;
        private System.Windows.Forms.TextBox txtDBPwd;
        private System.Windows.Forms.TextBox txtNameSpace;
        private System.Windows.Forms.TextBox txtSaveDir;
        private System.Windows.Forms.CheckBox chkCreateBUDir;
        private System.Windows.Forms.CheckBox chkCreateUIDir;
        private System.Windows.Forms.TextBox txtDataClassName;
        private System.Windows.Forms.TextBox txtSchemaClassName;
        private System.Windows.Forms.TextBox txtManagerClassName;
        private System.Windows.Forms.TextBox txtSearchClassName;
        private System.Windows.Forms.TextBox txtEditClassName;
        private System.Windows.Forms.TextBox txtClassDelFiled;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton btnClose;

        /// <summary>
        /// 新建方案
        /// </summary>
        public frmSolution()
        {
            // Defaults for a new solution. Flags are stored as the strings "1" and "0", and "1"
            // here makes both check boxes start ticked.
            InitializeComponent();
            mySolution.DBType = "SQLSERVER";
            mySolution.DataClassName = "Data";
            mySolution.SchemaClassName = "Schema";
            mySolution.ManagerClassName = "Manager";
            mySolution.SearchClassName = "Search";
            mySolution.EditClassName = "Edit";
            mySolution.CreateBUDir = "1";
            mySolution.CreateUIDir = "1";
            ShowSolution();
        }

        /// <summary>
        /// 修改已有方案
        /// </summary>
        public frmSolution(string ID) : this()
        {
            // The chained constructor has already set the defaults and shown them. A fresh manager
            // replaces that record, so the defaults never leak into a loaded solution, and
            // ShowSolution then runs a second time with the loaded values.
            mySolution = new SolutionManager();
            mySolution.getSolution(ID);
            ShowSolution();
            // Replaces the new-solution title set in InitializeComponent.
            this.Text = "方案管理";
        }

        /// <summary>
        /// 把方案显示到界面
        /// </summary>
        private void ShowSolution()
        {
            this.btnDelete.Enabled = mySolution.ID.Length > 0;
            this.txtFullName.Text = mySolution.FullName;
            this.txtRemark.Text = mySolution.Remark;
            this.cmbDBType.Text = mySolution.DBType;
            this.txtDBServer.Text = mySolution.DBServer;
            this.txtDataBase.Text = mySolution.DataBase;
            this.txtDBUser.Text = mySolution.DBUser;
            this.txtDBPwd.Text = mySolution.DBPwd;
            this.txtNameSpace.Text = mySolution.NameSpace;
            this.txtSaveDir.Text = mySolution.SaveDir;
            // Only the exact string "1" ticks a box. Any other stored value shows unticked and is
            // saved back as "0".
            this.chkCreateBUDir.Checked = mySolution.CreateBUDir == "1";
            this.chkCreateUIDir.Checked = mySolution.CreateUIDir == "1";
            this.txtDataClassName.Text = mySolution.DataClassName;
            this.txtSchemaClassName.Text = mySolution.SchemaClassName;
            this.txtManagerClassName.Text = mySolution.ManagerClassName;
            this.txtSearchClassName.Text = mySolution.SearchClassName;
            this.txtEditClassName.Text = mySolution.EditClassName;
            this.txtClassDelFiled.Text = mySolution.ClassDelFiled;
        }

        /// <summary>
        /// 从界面读回方案; 保存目录补上结尾的分隔符
        /// </summary>
        private void GetSolution()
        {
            mySolution.FullName = this.txtFullName.Text.Trim();
            // Remark and DBPwd are not trimmed, so any leading or trailing spaces in them are
            // kept.
            mySolution.Remark = this.txtRemark.Text;
            mySolution.DBType = this.cmbDBType.Text;
            mySolution.DBServer = this.txtDBServer.Text.Trim();
            mySolution.DataBase = this.txtDataBase.Text.Trim();
            mySolution.DBUser = this.txtDBUser.Text.Trim();
            mySolution.DBPwd = this.txtDBPwd.Text;
            mySolution.NameSpace = this.txtNameSpace.Text.Trim();
            string aSaveDir = this.txtSaveDir.Text.Trim();
            // Example: "Out" becomes "Out" followed by Path.DirectorySeparatorChar. A value that
            // already ends in \ or /, and an empty value, are left unchanged.
            if (aSaveDir.Length > 0 && !aSaveDir.EndsWith("\\") && !aSaveDir.EndsWith("/"))
                aSaveDir = aSaveDir + Path.DirectorySeparatorChar;
            mySolution.SaveDir = aSaveDir;
            mySolution.CreateBUDir = this.chkCreateBUDir.Checked ? "1" : "0";
            mySolution.CreateUIDir = this.chkCreateUIDir.Checked ? "1" : "0";
            mySolution.DataClassName = this.txtDataClassName.Text.Trim();
            mySolution.SchemaClassName = this.txtSchemaClassName.Text.Trim();
            mySolution.ManagerClassName = this.txtManagerClassName.Text.Trim();
            mySolution.SearchClassName = this.txtSearchClassName.Text.Trim();
            mySolution.EditClassName = this.txtEditClassName.Text.Trim();
            mySolution.ClassDelFiled = this.txtClassDelFiled.Text.Trim();
        }

        /// <summary>
        /// 保存: 新方案用 Add, 已有方案用 Updata; 名称不能为空也不能重复
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Form values are read first, so the checks below see the trimmed name.
                GetSolution();
                if (mySolution.FullName.Length == 0)
                {
                    MessageBox.Show("方案名称不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Checked for both new and existing records, before anything is written.
                if (mySolution.Exists())
                {
                    MessageBox.Show("方案名称 " + mySolution.FullName + " 已经存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (mySolution.ID.Length == 0)
                {
                    // Add returns a string. An empty one is turned into an exception so that it
                    // reaches the error message in the catch block.
                    if (mySolution.Add(null).Length == 0)
                        throw new Exception("写入 Solution.xml 失败");
                }
                else
                    mySolution.Updata(null);
                // 修改的是当前打开的方案时, 当前方案随之更新
                if (mySolution.ID == Glob.Solution.ID)
                {
                    // A separate instance is loaded from storage, so later unsaved edits in this
                    // form do not change Glob.Solution.
                    Glob.Solution = new SolutionManager();
                    Glob.Solution.getSolution(mySolution.ID);
                }
                // Shows the record again, so the form and the delete button reflect the stored
                // state.
                ShowSolution();
                // Only a frmMain parent is refreshed; without one, the save still counts as done.
                if (this.MdiParent is frmMain)
                    ((frmMain)this.MdiParent).LoadSolution();
                MessageBox.Show("保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception Er)
            {
                MessageBox.Show("保存方案出错:" + Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 删除方案; 删除的是当前方案时关闭它的窗口
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A record without an ID has nothing stored to delete.
            if (mySolution.ID.Length == 0)
                return;
            if (MessageBox.Show("是否删除方案 " + mySolution.FullName + "?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            try
            {
                mySolution.Delete(null);
                // The as cast gives null when the parent is not frmMain, and the steps that use
                // aMain are then skipped.
                frmMain aMain = this.MdiParent as frmMain;
                // Compared after Delete, while mySolution still holds the deleted ID. When that ID
                // was current, Glob.Solution is reset to an empty manager before its windows are
                // closed.
                if (mySolution.ID == Glob.Solution.ID)
                {
                    Glob.Solution = new SolutionManager();
                    if (aMain != null)
                        Glob.CloseSolutionForm(aMain);
                }
                // Reloads the main form's solution list so that the deleted record disappears from
                // it.
                if (aMain != null)
                    aMain.LoadSolution();
                // 删除当前方案时本窗体已随方案窗口一起关闭
                if (!this.IsDisposed)
                    this.Close();
            }
            catch (Exception Er)
            {
                MessageBox.Show("删除方案出错:" + Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog aDialog = new FolderBrowserDialog();
            // The dialog opens at the current text. The picked path has no trailing separator,
            // which GetSolution adds when saving.
            aDialog.SelectedPath = this.txtSaveDir.Text;
            if (aDialog.ShowDialog() == DialogResult.OK)
                this.txtSaveDir.Text = aDialog.SelectedPath;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 在第 Row 行、第 Col 栏放一个标签和输入框
        /// </summary>
        private void AddField(string Caption, Control myControl, int Row, int Col)
        {
            LabelControl aLabel = new LabelControl();
            aLabel.Text = Caption;
            // Columns are 330 px apart and rows 30 px apart, and each label sits 3 px lower than
            // its box. Example: Row 2, Col 1 puts the label at (350, 83) and the box at (455, 80).
            aLabel.Location = new Point(20 + Col * 330, 23 + Row * 30);
            aLabel.Size = new Size(100, 14);
            myControl.Location = new Point(125 + Col * 330, 20 + Row * 30);
            // Row 9 of column 0 holds the save directory. Its box is 150 px wide and ends at x
            // 275, which leaves room for btnBrowse at (280, 290); that y is the row's 20 + 9 × 30.
            myControl.Size = new Size(Col == 0 && Row == 9 ? 150 : 190, 21);
            this.Controls.Add(aLabel);
            this.Controls.Add(myControl);
        }

        /// <summary>
        /// Every input is placed by AddField, which also adds it to Controls. Only the four buttons
        /// are positioned here by hand.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtFullName = new System.Windows.Forms.TextBox();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.cmbDBType = new System.Windows.Forms.ComboBox();
            this.txtDBServer = new System.Windows.Forms.TextBox();
            this.txtDataBase = new System.Windows.Forms.TextBox();
            this.txtDBUser = new System.Windows.Forms.TextBox();
            this.txtDBPwd = new System.Windows.Forms.TextBox();
            this.txtNameSpace = new System.Windows.Forms.TextBox();
            this.txtSaveDir = new System.Windows.Forms.TextBox();
            this.chkCreateBUDir = new System.Windows.Forms.CheckBox();
            this.chkCreateUIDir = new System.Windows.Forms.CheckBox();
            this.txtDataClassName = new System.Windows.Forms.TextBox();
            this.txtSchemaClassName = new System.Windows.Forms.TextBox();
            this.txtManagerClassName = new System.Windows.Forms.TextBox();
            this.txtSearchClassName = new System.Windows.Forms.TextBox();
            this.txtEditClassName = new System.Windows.Forms.TextBox();
            this.txtClassDelFiled = new System.Windows.Forms.TextBox();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();

            this.txtFullName.Name = "txtFullName";
            this.txtRemark.Name = "txtRemark";
            this.cmbDBType.Name = "cmbDBType";
            this.cmbDBType.Items.AddRange(new object[] { "SQLSERVER" });
            this.txtDBServer.Name = "txtDBServer";
            this.txtDataBase.Name = "txtDataBase";
            this.txtDBUser.Name = "txtDBUser";
            this.txtDBPwd.Name = "txtDBPwd";
            this.txtDBPwd.PasswordChar = '*';
            this.txtNameSpace.Name = "txtNameSpace";
            this.txtSaveDir.Name = "txtSaveDir";
            this.chkCreateBUDir.Name = "chkCreateBUDir";
            this.chkCreateBUDir.Text = "生成BU层子目录";
            this.chkCreateUIDir.Name = "chkCreateUIDir";
            this.chkCreateUIDir.Text = "生成UI层子目录";
            this.txtDataClassName.Name = "txtDataClassName";
            this.txtSchemaClassName.Name = "txtSchemaClassName";
            this.txtManagerClassName.Name = "txtManagerClassName";
            this.txtSearchClassName.Name = "txtSearchClassName";
            this.txtEditClassName.Name = "txtEditClassName";
            this.txtClassDelFiled.Name = "txtClassDelFiled";
            this.AddField("方案名称", this.txtFullName, 0, 0);
            this.AddField("方案描述", this.txtRemark, 0, 1);
            this.AddField("数据库类型", this.cmbDBType, 1, 0);
            this.AddField("服务器", this.txtDBServer, 2, 0);
            this.AddField("数据库", this.txtDataBase, 3, 0);
            this.AddField("用户名", this.txtDBUser, 4, 0);
            this.AddField("密码", this.txtDBPwd, 5, 0);
            this.AddField("命名空间", this.txtNameSpace, 6, 0);
            this.AddField("去掉的表前缀(|分隔)", this.txtClassDelFiled, 7, 0);
            this.AddField("BU层", this.chkCreateBUDir, 8, 0);
            this.AddField("保存目录", this.txtSaveDir, 9, 0);
            this.AddField("UI层", this.chkCreateUIDir, 8, 1);
            this.AddField("数据类后缀", this.txtDataClassName, 1, 1);
            this.AddField("Schema类后缀", this.txtSchemaClassName, 2, 1);
            this.AddField("管理类后缀", this.txtManagerClassName, 3, 1);
            this.AddField("查询页后缀", this.txtSearchClassName, 4, 1);
            this.AddField("编辑页后缀", this.txtEditClassName, 5, 1);

            this.btnBrowse.Location = new System.Drawing.Point(280, 290);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(35, 21);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);

            this.btnSave.Location = new System.Drawing.Point(350, 340);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);

            this.btnDelete.Location = new System.Drawing.Point(435, 340);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);

            this.btnClose.Location = new System.Drawing.Point(520, 340);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 390);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnClose);
            this.Name = "frmSolution";
            this.Text = "新建方案";
            this.ResumeLayout(false);
        }
    }
}

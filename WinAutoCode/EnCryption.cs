/*
 * A Windows form for editing an application's XML settings file. Browsing to a file reads it
 * through XmlRead, decrypts the ConnectionString entry with SymmetricMethod when TYPE is ENCRYPT,
 * splits it into server, database, user and password boxes, and fills the other boxes. Update
 * rebuilds the connection string through the static BaseConfig settings and writes every entry
 * back, encrypting it again if ENCRYPT is chosen. Update writes to whatever path txtPath holds, so
 * a file is normally loaded first.
 */
namespace WinAutoCode
{
    using DevExpress.XtraEditors;
    using MinoDex.SubstrateLayer.DALayer;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;

    public class EnCryption : XtraForm
    {
        private IContainer components;
        private Label label4;
        private Label label1;
        private ComboBox cmbType;
        private Label label2;
        private Label label3;
        private Label label5;
        private ComboBox cmbEncryto;
        private Label label6;
        private OpenFileDialog openFileDialog1;
        private Label label7;
        private TextEdit txtSoftName;
        private Label label8;
        private TextEdit txtPwd;
        private TextEdit txtUserID;
        private TextEdit txtDataBase;
        private TextEdit txtServerName;
        private TextEdit txtPath;
        private SimpleButton btnUpdate;
        private SimpleButton btnSetPath;
        private Label lblCode;
        private TextEdit txtCode;
        private Label label9;
        private TextEdit txtThemes;
        private Label lblLang;
        private TextEdit txtLang;
        private GroupControl groupControl1;

        public EnCryption()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Loads every box from the chosen file. If the dialog is cancelled, FileName keeps its
        /// last value, and any read failure is reported in one error box.
        /// </summary>
        private void btnSetPath_Click(object sender, EventArgs e)
        {
            try
            {
                this.openFileDialog1.ShowDialog();
                this.txtPath.Text = this.openFileDialog1.FileName;
                XmlRead read = new XmlRead(this.txtPath.Text.Trim());
                string myType = read.GetXml("TYPE");
                string myConStr = "";
                // The check ignores case here, but btnUpdate_Click compares SelectedItem against
                // the exact text ENCRYPT.
                if (myType.ToUpper() == "ENCRYPT")
                {
                    // Decrypto returns a message instead of throwing, so a bad cipher text reaches
                    // GetConnectionString, matches none of its keys and leaves the connection
                    // boxes unchanged.
                    myConStr = new SymmetricMethod().Decrypto(read.GetXml("ConnectionString"));
                }
                else
                {
                    myConStr = read.GetXml("ConnectionString");
                }
                this.GetConnectionString(read.GetXml("DataBaseType"), myConStr);
                this.cmbEncryto.SelectedItem = myType;
                this.txtCode.Text = read.GetXml("RegisterCode");
                this.txtSoftName.Text = read.GetXml("SoftName");
                this.txtLang.Text = read.GetXml("Lang");
                this.txtThemes.Text = read.GetXml("Themes");
            }
            catch (Exception)
            {
                MessageBox.Show("打开文件出错!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies the boxes into BaseConfig's static properties, which are state shared with the
        /// rest of the program, and lets BaseConfig build the string for the selected database
        /// type.
        /// </summary>
        private string getConStr()
        {
            BaseConfig.Workstation = this.txtServerName.Text.Trim();
            BaseConfig.DataBase = this.txtDataBase.Text.Trim();
            BaseConfig.CurrentDataBaseType = this.cmbType.Text;
            BaseConfig.UserName = this.txtUserID.Text.Trim();
            BaseConfig.Password = this.txtPwd.Text.Trim();
            return BaseConfig.GetConnectionString();
        }

        /// <summary>
        /// Fills the connection boxes from a semicolon-separated string. For example, "Data
        /// Source=srv;Initial Catalog=db" puts srv in txtServerName and db in txtDataBase. Matching
        /// is by exact substring, so "User ID=" or "Data Source = x" is not stripped as expected,
        /// and boxes for keys that are absent keep their earlier text.
        /// </summary>
        public void GetConnectionString(string CurrentDataBaseType, string ConStr)
        {
            string[] strArray = ConStr.Split(new char[] { ';' });
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i].IndexOf("Data Source") > -1)
                {
                    this.txtServerName.Text = strArray[i].Replace("Data Source=", "");
                }
                else if (strArray[i].IndexOf("User Id") > -1)
                {
                    this.txtUserID.Text = strArray[i].Replace("User Id=", "");
                }
                else if (strArray[i].IndexOf("Password") > -1)
                {
                    this.txtPwd.Text = strArray[i].Replace("Password=", "");
                }
                else if (strArray[i].IndexOf("Initial Catalog") > -1)
                {
                    this.txtDataBase.Text = strArray[i].Replace("Initial Catalog=", "");
                }
            }
            this.cmbType.SelectedItem = CurrentDataBaseType;
        }

        /// <summary>
        /// Builds and lays out the controls. It is the only place where the two button click
        /// handlers are attached.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EnCryption));
            this.label4 = new Label();
            this.label1 = new Label();
            this.cmbType = new ComboBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label5 = new Label();
            this.cmbEncryto = new ComboBox();
            this.label6 = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.label7 = new Label();
            this.txtSoftName = new TextEdit();
            this.label8 = new Label();
            this.txtPwd = new TextEdit();
            this.txtUserID = new TextEdit();
            this.txtDataBase = new TextEdit();
            this.txtServerName = new TextEdit();
            this.txtPath = new TextEdit();
            this.btnUpdate = new SimpleButton();
            this.btnSetPath = new SimpleButton();
            this.lblCode = new Label();
            this.txtCode = new TextEdit();
            this.label9 = new Label();
            this.txtThemes = new TextEdit();
            this.lblLang = new Label();
            this.txtLang = new TextEdit();
            this.groupControl1 = new GroupControl();
            ((ISupportInitialize)this.txtSoftName.Properties).BeginInit();
            ((ISupportInitialize)this.txtPwd.Properties).BeginInit();
            ((ISupportInitialize)this.txtUserID.Properties).BeginInit();
            ((ISupportInitialize)this.txtDataBase.Properties).BeginInit();
            ((ISupportInitialize)this.txtServerName.Properties).BeginInit();
            ((ISupportInitialize)this.txtPath.Properties).BeginInit();
            ((ISupportInitialize)this.txtCode.Properties).BeginInit();
            ((ISupportInitialize)this.txtThemes.Properties).BeginInit();
            ((ISupportInitialize)this.txtLang.Properties).BeginInit();
            ((ISupportInitialize)this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            base.SuspendLayout();
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 32);
            this.label4.Name = "label4";
            this.label4.Size = new Size(55, 14);
            this.label4.TabIndex = 20;
            this.label4.Text = "配置文件";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 67);
            this.label1.Name = "label1";
            this.label1.Size = new Size(67, 14);
            this.label1.TabIndex = 21;
            this.label1.Text = "数据库类型";
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Items.AddRange(new object[] { "SQLSERVER", "ACCESS", "ORACLE" });
            this.cmbType.Location = new Point(81, 64);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(121, 20);
            this.cmbType.TabIndex = 22;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 101);
            this.label2.Name = "label2";
            this.label2.Size = new Size(55, 14);
            this.label2.TabIndex = 23;
            this.label2.Text = "服务器名";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(7, 171);
            this.label3.Name = "label3";
            this.label3.Size = new Size(43, 14);
            this.label3.TabIndex = 25;
            this.label3.Text = "用户ID";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(223, 67);
            this.label5.Name = "label5";
            this.label5.Size = new Size(55, 14);
            this.label5.TabIndex = 27;
            this.label5.Text = "是否加密";
            this.cmbEncryto.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEncryto.FormattingEnabled = true;
            this.cmbEncryto.Items.AddRange(new object[] { "ENCRYPT", "UnENCRYPT" });
            this.cmbEncryto.Location = new Point(282, 64);
            this.cmbEncryto.Name = "cmbEncryto";
            this.cmbEncryto.Size = new Size(102, 20);
            this.cmbEncryto.TabIndex = 28;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(7, 206);
            this.label6.Name = "label6";
            this.label6.Size = new Size(31, 14);
            this.label6.TabIndex = 29;
            this.label6.Text = "密码";
            this.openFileDialog1.FileName = "App.ld";
            this.openFileDialog1.Filter = "新配置文件|*.ld|旧配置文件|*.config";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(7, 136);
            this.label7.Name = "label7";
            this.label7.Size = new Size(43, 14);
            this.label7.TabIndex = 32;
            this.label7.Text = "数据库";
            this.txtSoftName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSoftName.Location = new Point(81, 234);
            this.txtSoftName.Name = "txtSoftName";
            this.txtSoftName.Size = new Size(836, 21);
            this.txtSoftName.TabIndex = 34;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(7, 237);
            this.label8.Name = "label8";
            this.label8.Size = new Size(55, 14);
            this.label8.TabIndex = 35;
            this.label8.Text = "项目名称";
            this.txtPwd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPwd.Location = new Point(81, 203);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new Size(836, 21);
            this.txtPwd.TabIndex = 36;
            this.txtUserID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtUserID.Location = new Point(81, 168);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new Size(836, 21);
            this.txtUserID.TabIndex = 37;
            this.txtDataBase.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDataBase.Location = new Point(81, 133);
            this.txtDataBase.Name = "txtDataBase";
            this.txtDataBase.Size = new Size(836, 21);
            this.txtDataBase.TabIndex = 38;
            this.txtServerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtServerName.Location = new Point(81, 98);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.Size = new Size(836, 21);
            this.txtServerName.TabIndex = 39;
            this.txtPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPath.Location = new Point(81, 29);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(755, 21);
            this.txtPath.TabIndex = 40;
            this.btnUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnUpdate.Location = new Point(843, 385);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(75, 23);
            this.btnUpdate.TabIndex = 41;
            this.btnUpdate.Text = "更新";
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            this.btnSetPath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSetPath.Location = new Point(843, 27);
            this.btnSetPath.Name = "btnSetPath";
            this.btnSetPath.Size = new Size(75, 23);
            this.btnSetPath.TabIndex = 42;
            this.btnSetPath.Text = "浏览";
            this.btnSetPath.Click += new EventHandler(this.btnSetPath_Click);
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new Point(7, 276);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new Size(43, 14);
            this.lblCode.TabIndex = 44;
            this.lblCode.Text = "注册码";
            this.txtCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCode.Location = new Point(81, 273);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(836, 21);
            this.txtCode.TabIndex = 43;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(7, 353);
            this.label9.Name = "label9";
            this.label9.Size = new Size(31, 14);
            this.label9.TabIndex = 48;
            this.label9.Text = "主题";
            this.txtThemes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtThemes.Location = new Point(81, 350);
            this.txtThemes.Name = "txtThemes";
            this.txtThemes.Size = new Size(836, 21);
            this.txtThemes.TabIndex = 47;
            this.lblLang.AutoSize = true;
            this.lblLang.Location = new Point(7, 314);
            this.lblLang.Name = "lblLang";
            this.lblLang.Size = new Size(43, 14);
            this.lblLang.TabIndex = 46;
            this.lblLang.Text = "多语言";
            this.txtLang.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLang.Location = new Point(81, 311);
            this.txtLang.Name = "txtLang";
            this.txtLang.Size = new Size(836, 21);
            this.txtLang.TabIndex = 45;
            this.groupControl1.Controls.Add(this.label4);
            this.groupControl1.Controls.Add(this.label9);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.txtThemes);
            this.groupControl1.Controls.Add(this.cmbType);
            this.groupControl1.Controls.Add(this.lblLang);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.txtLang);
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.lblCode);
            this.groupControl1.Controls.Add(this.label5);
            this.groupControl1.Controls.Add(this.txtCode);
            this.groupControl1.Controls.Add(this.cmbEncryto);
            this.groupControl1.Controls.Add(this.btnSetPath);
            this.groupControl1.Controls.Add(this.label6);
            this.groupControl1.Controls.Add(this.label7);
            this.groupControl1.Controls.Add(this.txtPath);
            this.groupControl1.Controls.Add(this.txtSoftName);
            this.groupControl1.Controls.Add(this.txtServerName);
            this.groupControl1.Controls.Add(this.label8);
            this.groupControl1.Controls.Add(this.txtDataBase);
            this.groupControl1.Controls.Add(this.txtPwd);
            this.groupControl1.Controls.Add(this.txtUserID);
            this.groupControl1.Dock = DockStyle.Top;
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(963, 379);
            this.groupControl1.TabIndex = 49;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(963, 412);
            base.Controls.Add(this.groupControl1);
            base.Controls.Add(this.btnUpdate);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "EnCryption";
            this.Text = "配置文件设置";
            base.WindowState = FormWindowState.Maximized;
            ((ISupportInitialize)this.txtSoftName.Properties).EndInit();
            ((ISupportInitialize)this.txtPwd.Properties).EndInit();
            ((ISupportInitialize)this.txtUserID.Properties).EndInit();
            ((ISupportInitialize)this.txtDataBase.Properties).EndInit();
            ((ISupportInitialize)this.txtServerName.Properties).EndInit();
            ((ISupportInitialize)this.txtPath.Properties).EndInit();
            ((ISupportInitialize)this.txtCode.Properties).EndInit();
            ((ISupportInitialize)this.txtThemes.Properties).EndInit();
            ((ISupportInitialize)this.txtLang.Properties).EndInit();
            ((ISupportInitialize)this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Releases the designer container, if one was created, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Saves the form back to the file named in txtPath. An empty combo selection makes
        /// ToString throw, which is caught and shown as the update error.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                string myConStr = this.getConStr();
                XmlRead read = new XmlRead(this.txtPath.Text.Trim());
                // The two items of cmbEncryto are the values written to TYPE, and btnSetPath_Click
                // reads them back.
                if (this.cmbEncryto.SelectedItem.ToString() == "ENCRYPT")
                {
                    read.SetXml("ConnectionString", new SymmetricMethod().Encrypto(myConStr));
                }
                else
                {
                    read.SetXml("ConnectionString", myConStr);
                }
                read.SetXml("TYPE", this.cmbEncryto.SelectedItem.ToString());
                read.SetXml("DataBaseType", this.cmbType.SelectedItem.ToString());
                read.SetXml("SoftName", this.txtSoftName.Text);
                read.SetXml("RegisterCode", this.txtCode.Text);
                read.SetXml("Lang", this.txtLang.Text);
                read.SetXml("Themes", this.txtThemes.Text);
                MessageBox.Show("更新成功");
            }
            catch (Exception)
            {
                MessageBox.Show("更新文件出错!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }


    /// <summary>
    /// Rijndael encryption of strings to and from Base64. The key and IV come from fixed strings
    /// fitted to the algorithm's sizes, so the same text always gives the same output.
    /// </summary>
    public class SymmetricMethod
    {
        private string Key;
        /// <summary>
        /// One algorithm object per instance. Its Key and IV are set again at the start of each
        /// call.
        /// </summary>
        private SymmetricAlgorithm mobjCryptoService = new RijndaelManaged();

        public SymmetricMethod()
        {
            this.Key = "<ENCRYPTION_KEY>";
        }

        /// <summary>
        /// Reverses Encrypto. Invalid Base64 or a padding error yields the message string instead
        /// of an exception.
        /// </summary>
        public string Decrypto(string Source)
        {
            string str = string.Empty;
            try
            {
                byte[] buffer = Convert.FromBase64String(Source);
                MemoryStream stream = new MemoryStream(buffer, 0, buffer.Length);
                this.mobjCryptoService.Key = this.GetLegalKey();
                this.mobjCryptoService.IV = this.GetLegalIV();
                CryptoStream stream2 = new CryptoStream(stream, this.mobjCryptoService.CreateDecryptor(), CryptoStreamMode.Read);
                return new StreamReader(stream2).ReadToEnd();
            }
            catch (Exception)
            {
                str = "密串错误!";
            }
            return str;
        }

        /// <summary>
        /// For example, 5 input bytes fill one 16-byte block once padding is added by
        /// FlushFinalBlock, which gives 24 Base64 characters. FlushFinalBlock must run before
        /// ToArray, or the last block is lost.
        /// </summary>
        public string Encrypto(string Source)
        {
            string str = string.Empty;
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(Source);
                MemoryStream stream = new MemoryStream();
                this.mobjCryptoService.Key = this.GetLegalKey();
                this.mobjCryptoService.IV = this.GetLegalIV();
                ICryptoTransform transform = this.mobjCryptoService.CreateEncryptor();
                CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Write);
                stream2.Write(bytes, 0, bytes.Length);
                stream2.FlushFinalBlock();
                stream.Close();
                byte[] inArray = stream.ToArray();
                str = Convert.ToBase64String(inArray);
            }
            catch (Exception)
            {
                str = "源字串有误!";
            }
            return str;
        }

        /// <summary>
        /// GenerateIV is called only to learn the IV length, 16 bytes for Rijndael's default block.
        /// The fixed string is cut or space-padded to that length, and ASCII gives one byte per
        /// character.
        /// </summary>
        private byte[] GetLegalIV()
        {
            string s = "<ENCRYPTION_IV>";
            this.mobjCryptoService.GenerateIV();
            byte[] iV = this.mobjCryptoService.IV;
            int length = iV.Length;
            if (s.Length > length)
            {
                s = s.Substring(0, length);
            }
            else if (s.Length < length)
            {
                s = s.PadRight(length, ' ');
            }
            return Encoding.ASCII.GetBytes(s);
        }

        /// <summary>
        /// This works the same way as GetLegalIV, but for the key. With the default 32-byte key, a
        /// 10-character string gets 22 trailing spaces.
        /// </summary>
        private byte[] GetLegalKey()
        {
            string key = this.Key;
            this.mobjCryptoService.GenerateKey();
            byte[] buffer = this.mobjCryptoService.Key;
            int length = buffer.Length;
            if (key.Length > length)
            {
                key = key.Substring(0, length);
            }
            else if (key.Length < length)
            {
                key = key.PadRight(length, ' ');
            }
            return Encoding.ASCII.GetBytes(key);
        }
    }
}

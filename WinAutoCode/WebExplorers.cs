/*
 * A small browser window: the user types an address in txtUrl and presses Enter or the Go button,
 * and both paths reach btnGo_Click, which trims the text and navigates the WebBrowser. When
 * loading finishes, the address box is overwritten with the loaded URL, so it shows where the
 * browser ended up rather than what was typed.
 */
namespace WinAutoCode
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 网页浏览器:在地址栏输入网址或本地文件,按回车或"转到"打开。
    /// </summary>
    public class WebExplorers : XtraForm
    {
        private IContainer components;
        private PanelControl panelControl1;
        private LabelControl labelControl1;
        private TextEdit txtUrl;
        private SimpleButton btnGo;
        private WebBrowser webBrowser1;

        public WebExplorers()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 打开地址栏中的网址
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            string Url = this.txtUrl.Text.Trim();
            // An empty or all-space entry is ignored without a message.
            if (Url.Length == 0)
            {
                return;
            }
            try
            {
                this.webBrowser1.Navigate(Url);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开网页出错:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtUrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Marking the key handled stops the Enter from reaching the text box. The click
                // handler is then reused, so both paths share the same trimming and error
                // handling.
                e.Handled = true;
                this.btnGo_Click(sender, e);
            }
        }

        /// <summary>
        /// 载入完成后地址栏显示实际地址(可能已被重定向)
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (e.Url != null)
                this.txtUrl.Text = e.Url.ToString();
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
            this.panelControl1 = new PanelControl();
            this.labelControl1 = new LabelControl();
            this.txtUrl = new TextEdit();
            this.btnGo = new SimpleButton();
            this.webBrowser1 = new WebBrowser();
            ((ISupportInitialize)this.panelControl1).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)this.txtUrl.Properties).BeginInit();
            base.SuspendLayout();
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.txtUrl);
            this.panelControl1.Controls.Add(this.btnGo);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(792, 34);
            this.panelControl1.TabIndex = 0;
            this.labelControl1.Location = new Point(8, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "地址";
            this.txtUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtUrl.Location = new Point(40, 7);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new Size(658, 21);
            this.txtUrl.TabIndex = 1;
            this.txtUrl.KeyPress += new KeyPressEventHandler(this.txtUrl_KeyPress);
            this.btnGo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnGo.Location = new Point(706, 6);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new Size(75, 23);
            this.btnGo.TabIndex = 2;
            this.btnGo.Text = "转到";
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 34);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(792, 532);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(792, 566);
            base.Controls.Add(this.webBrowser1);
            base.Controls.Add(this.panelControl1);
            base.Name = "WebExplorers";
            this.Text = "网页浏览器";
            ((ISupportInitialize)this.panelControl1).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)this.txtUrl.Properties).EndInit();
            base.ResumeLayout(false);
        }
    }
}

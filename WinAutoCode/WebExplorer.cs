/*
 * Shows one web page or local file in a WebBrowser, with its address in a status bar label. The
 * constructor builds the controls and then calls Navigate, and other code can call Navigate again
 * to reuse the same window. When a page finishes loading, the DocumentCompleted handler replaces
 * the label with the address that was actually loaded.
 */
namespace WinAutoCode
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 网页窗口:打开起始页(BaseURL)和表结构页(Schema.html),状态栏显示当前地址。
    /// </summary>
    public class WebExplorer : XtraForm
    {
        private IContainer components;
        private WebBrowser webBrowser1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblUrl;

        /// <summary>
        /// 打开网址或本地文件
        /// </summary>
        public WebExplorer(string Url)
        {
            this.InitializeComponent();
            this.Navigate(Url);
        }

        /// <summary>
        /// 在同一窗口中打开另一页
        /// </summary>
        public void Navigate(string Url)
        {
            // The label is set before navigating, so the requested address stays visible even when
            // Navigate throws and only the error box is shown.
            this.lblUrl.Text = Url;
            try
            {
                this.webBrowser1.Navigate(Url);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开网页出错:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 载入完成后显示实际地址(可能已被重定向)
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (e.Url != null)
                this.lblUrl.Text = e.Url.ToString();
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
            this.webBrowser1 = new WebBrowser();
            this.statusStrip1 = new StatusStrip();
            this.lblUrl = new ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            base.SuspendLayout();
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(792, 544);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.lblUrl });
            this.statusStrip1.Location = new Point(0, 544);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(792, 22);
            this.statusStrip1.TabIndex = 1;
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new Size(0, 17);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(792, 566);
            base.Controls.Add(this.webBrowser1);
            base.Controls.Add(this.statusStrip1);
            base.Name = "WebExplorer";
            this.Text = "起始页";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}

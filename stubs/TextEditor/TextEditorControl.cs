// 替身: 代替 ICSharpCode.TextEditor (代码编辑控件). 基于 System.Windows.Forms 自行编写, 只含本项目调用的成员.
// 多行, 可滚动的等宽文本框, 左侧可显示行号; 显示设置 (ShowLineNumbers, 高亮方式, Encoding 等) 都会保存, 高亮为纯文本.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    /// <summary>代码编辑控件</summary>
    public class TextEditorControl : UserControl
    {
        private readonly TextBox textBox;
        private readonly LineNumberGutter gutter;
        private bool showLineNumbers = true;

        public TextEditorControl()
        {
            textBox = new TextBox();
            textBox.Multiline = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.AcceptsTab = true;
            textBox.AcceptsReturn = true;
            textBox.MaxLength = 0;
            textBox.HideSelection = false;
            textBox.Font = new Font(FontFamily.GenericMonospace, 10f);
            textBox.Dock = DockStyle.Fill;
            textBox.BorderStyle = BorderStyle.None;
            textBox.TextChanged += delegate { gutter.Invalidate(); OnTextChanged(EventArgs.Empty); };
            gutter = new LineNumberGutter(textBox);
            gutter.Dock = DockStyle.Left;
            Controls.Add(textBox);
            Controls.Add(gutter);
            BorderStyle = BorderStyle.FixedSingle;
            Encoding = Encoding.Default;
            HighlightingName = "Default";
        }

        /// <summary>全部文字</summary>
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value ?? string.Empty; gutter.Invalidate(); }
        }

        /// <summary>编码设置 (只保存; 控件不读写文件)</summary>
        public Encoding Encoding { get; set; }

        /// <summary>
        /// These display flags are only stored in this stub and change nothing on screen, whereas
        /// the real editor draws end-of-line markers, spaces, tabs, rulers, invalid-line marks and
        /// the icon bar when they are set.
        /// </summary>
        public bool ShowEOLMarkers { get; set; }
        public bool ShowSpaces { get; set; }
        public bool ShowTabs { get; set; }
        public bool ShowVRuler { get; set; }
        public bool ShowHRuler { get; set; }
        public bool ShowInvalidLines { get; set; }
        public bool IsIconBarVisible { get; set; }

        /// <summary>是否显示行号</summary>
        public bool ShowLineNumbers
        {
            get { return showLineNumbers; }
            set { showLineNumbers = value; gutter.Visible = value; }
        }

        /// <summary>当前的高亮方式名</summary>
        internal string HighlightingName { get; private set; }

        /// <summary>设置高亮方式 (调用方传 "C#", "HTML", "TSQL"); 只记下名称, 文字以纯文本显示</summary>
        public void SetHighlighting(string name)
        {
            HighlightingName = name;
        }
    }
}

// 调用方 (WinAutoCode 的 frmCodeCreator) using 这个命名空间
namespace ICSharpCode.TextEditor.Document
{
    /// <summary>编辑控件左侧的行号栏</summary>
    internal class LineNumberGutter : Control
    {
        private readonly TextBox box;
        private readonly Timer timer = new Timer();
        private int shownFirst = -1;

        public LineNumberGutter(TextBox box)
        {
            this.box = box;
            // 文本框没有滚动事件, 定时检查首个可见行是否变化
            timer.Interval = 250;
            timer.Tick += delegate { if (Visible && box.IsHandleCreated && FirstVisibleLine() != shownFirst) Invalidate(); };
            timer.Start();
            Width = 40;
            BackColor = Color.FromArgb(240, 240, 240);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            box.KeyUp += delegate { Invalidate(); };
            box.MouseWheel += delegate { Invalidate(); };
            box.MouseUp += delegate { Invalidate(); };
            box.Resize += delegate { Invalidate(); };
        }

        /// <summary>首行的纵坐标 (滚动后为负)</summary>
        private int FirstLineTop()
        {
            return box.TextLength == 0 ? 1 : box.GetPositionFromCharIndex(0).Y;
        }

        private int LineHeight()
        {
            if (box.Lines.Length > 1)
            {
                int h = box.GetPositionFromCharIndex(box.GetFirstCharIndexFromLine(1)).Y - FirstLineTop();
                if (h > 0) return h;
            }
            return Math.Max(1, box.Font.Height);
        }

        private int FirstVisibleLine()
        {
            int top = FirstLineTop();
            return top >= 0 ? 0 : (-top) / LineHeight();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int lineHeight = LineHeight();
            int first = FirstVisibleLine();
            shownFirst = first;
            int lines = Math.Max(1, box.Lines.Length);
            using (Brush b = new SolidBrush(Color.Gray))
            {
                for (int i = first, y = FirstLineTop() + first * lineHeight; i < lines && y < Height; i++, y += lineHeight)
                {
                    string s = (i + 1).ToString();
                    SizeF size = e.Graphics.MeasureString(s, box.Font);
                    e.Graphics.DrawString(s, box.Font, b, Width - size.Width - 4, y);
                }
            }
        }
    }
}

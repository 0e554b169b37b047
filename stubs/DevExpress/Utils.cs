// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.Utils / DevExpress.Utils.Drawing / DevExpress.Data 部分.
// 基于 System.Windows.Forms 自行编写, 只含本项目 (WinAutoCode, WinAutoCode.BULayer) 调用的类型与成员.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>水平对齐</summary>
    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>格式类型</summary>
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>图片相对文字的位置</summary>
    public enum Locations { Default, Left, Top, Right, Bottom }

    /// <summary>外观选项: 哪些外观设置生效</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
    }

    /// <summary>文字选项</summary>
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>外观: 颜色与选项</summary>
    public class AppearanceObject
    {
        private readonly AppearanceOptions options = new AppearanceOptions();
        private readonly TextOptions textOptions = new TextOptions();
        /// <summary>
        /// Setting BackColor or ForeColor here leaves the matching Options.UseBackColor or
        /// UseForeColor flag unchanged. DevExpress switches that flag on by itself. Code that reads
        /// these flags therefore needs them set explicitly, or the color is ignored.
        /// </summary>
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public AppearanceOptions Options { get { return options; } }
        public TextOptions TextOptions { get { return textOptions; } }
    }

    /// <summary>图片集合; 内部用一个 ImageList 保存图片, 供树, 按钮等取用</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        private ImageCollectionStreamer imageStream;
        internal readonly ImageList List = new ImageList();

        public ImageCollection(IContainer container)
        {
            List.ColorDepth = ColorDepth.Depth32Bit;
            if (container != null)
                container.Add(this);
        }

        /// <summary>资源里保存的图片流; 设置时把其中的图片载入集合, 可为 null</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return imageStream; }
            set
            {
                imageStream = value;
                List.Images.Clear();
                if (value == null || value.Images.Count == 0)
                    return;
                List.ImageSize = value.Images[0].Size;
                foreach (Image img in value.Images)
                    List.Images.Add(img);
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                List.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// 图片集合的序列化形式 (resx 里 "xxx.ImageStream" 的类型).
    /// 序列化字段: "Count" (int), 每张 "Image0".."Image{n-1}" (Bitmap); 缺少某张图时用 "Width"/"Height" (默认 16) 的空白图.
    /// </summary>
    [Serializable]
    public class ImageCollectionStreamer : ISerializable
    {
        [NonSerialized]
        internal List<Image> Images = new List<Image>();

        protected ImageCollectionStreamer(SerializationInfo info, StreamingContext context)
        {
            int count = 0, width = 16, height = 16;
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == "Count") count = Convert.ToInt32(entry.Value);
                else if (entry.Name == "Width") width = Convert.ToInt32(entry.Value);
                else if (entry.Name == "Height") height = Convert.ToInt32(entry.Value);
            }
            Images = new List<Image>();
            for (int i = 0; i < count; i++)
            {
                Image img = null;
                try { img = (Image)info.GetValue("Image" + i, typeof(Bitmap)); }
                catch (SerializationException) { }
                Images.Add(img ?? new Bitmap(width, height));
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Count", Images.Count);
            for (int i = 0; i < Images.Count; i++)
                info.AddValue("Image" + i, new Bitmap(Images[i]));
        }
    }

    /// <summary>取图片列表 (ImageList 或 ImageCollection) 中的一张图</summary>
    internal static class ImageSource
    {
        public static ImageList ToImageList(object images)
        {
            if (images is ImageList) return (ImageList)images;
            if (images is ImageCollection) return ((ImageCollection)images).List;
            return null;
        }

        public static Image Get(object images, int index)
        {
            ImageList list = ToImageList(images);
            if (list == null || index < 0 || index >= list.Images.Count) return null;
            return list.Images[index];
        }
    }

    /// <summary>等待窗口: 构造时立即显示提示文字, Close() 时关闭</summary>
    public class WaitDialogForm : Form
    {
        private readonly System.Windows.Forms.Label lblCaption;

        public WaitDialogForm(string caption, string title)
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ControlBox = false;
            this.ClientSize = new System.Drawing.Size(300, 70);
            this.Text = title;
            lblCaption = new System.Windows.Forms.Label();
            lblCaption.Dock = DockStyle.Fill;
            lblCaption.TextAlign = ContentAlignment.MiddleCenter;
            lblCaption.Text = string.IsNullOrEmpty(caption) ? title : caption + "\r\n" + title;
            this.Controls.Add(lblCaption);
            this.Show();
            this.Refresh();
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>绘图缓存: 包装一个 Graphics</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }
        public void Dispose() { }
    }

    /// <summary>绘制参数</summary>
    public class ObjectInfoArgs
    {
        public GraphicsCache Cache { get; set; }
        public Rectangle Bounds { get; set; }
    }

    /// <summary>带样式的绘制参数</summary>
    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public StyleObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
    }

    /// <summary>绘制器: 把一个对象画到参数给出的区域</summary>
    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);
    }
}

namespace DevExpress.Data
{
    /// <summary>列排序方式</summary>
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>过滤条件的基类; 本项目只引用此命名空间, 未调用其成员</summary>
    public abstract class CriteriaOperator
    {
    }
}

namespace WinAutoCode.Properties
{
    using System.Drawing;

    /// <summary>
    /// 程序的资源 (图标为空白占位图)
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// 功能区应用程序按钮的图标
        /// </summary>
        internal static Bitmap vcdgear
        {
            get
            {
                return new Bitmap(32, 32);
            }
        }
    }
}

namespace WinAutoCode
{
    /// <summary>
    /// 主窗体对活动子窗体的操作: 刷新, 窗口最大化(F11)后调整
    /// </summary>
    public interface Iform
    {
        /// <summary>
        /// 刷新
        /// </summary>
        void Refresh();

        /// <summary>
        /// 主窗体隐藏或显示功能区后调用
        /// </summary>
        void btnMaxClick();
    }
}

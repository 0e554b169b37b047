/*
 * Holds the kind, display text, ID and remark that DBList attaches to each tree node's Tag, plus a
 * Load flag.
 */
namespace WinAutoCode.BULayer
{
    /// <summary>
    /// 树节点实体
    /// </summary>
    public class TreeNodeTag
    {
        public TreeNodeTag(string paramTag, string paramText, string paramID, string paramRemark)
        {
            this.Tag = paramTag;
            this.Text = paramText;
            this.ID = paramID;
            this.Remark = paramRemark;
        }
        /// <summary>
        /// Starts false and is set to true by BindColumns once a table's columns have been
        /// appended.
        /// </summary>
        public bool Load = false;
        public string Tag = string.Empty;
        public string Text = string.Empty;
        public string ID = string.Empty;
        public string Remark = string.Empty;
    }
}

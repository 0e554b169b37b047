using System;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// 连接模式
    /// </summary>
    public enum JoinMode
    {
        /// <summary>
        /// 内连接
        /// </summary>
        Inner,
        /// <summary>
        /// 左连接
        /// </summary>
        Left,
        /// <summary>
        /// 右连接
        /// </summary>
        Right,
        /// <summary>
        /// 横向连接
        /// </summary>
        Cross
    }
    /// <summary>
    /// 描述链接关系属性
    /// </summary>
    [Serializable]
    public class Join
    {
        public readonly JoinMode JoinMode;
        public readonly Type JoinTarget;
        public Join(JoinAttribute att)
        {
            JoinTarget = att.JoinTarget;
            JoinMode = att.JoinMode;
        }
    }
}

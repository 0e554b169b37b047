/*
 * Copies a JoinAttribute's target type and join mode into read-only fields of a serializable
 * object.
 */
using System;

namespace MinoDex.SubstrateLayer.BULayer
{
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

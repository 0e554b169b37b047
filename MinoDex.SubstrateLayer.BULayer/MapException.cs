using System;

namespace MinoDex.SubstrateLayer.BULayer 
{
    /// <summary>
    /// ORM异常类
    /// </summary>
    public class MapException : Exception
    {
        /// <summary>
        /// 构造异常类
        /// </summary>
        /// <param name="msg"></param>
        public MapException(string msg, Type t) : base(msg)
        {
        }
    }
}

using System;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Schema;
using MinoDex.Common.BULayer.Data;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// RelationQuery
    ///</summary>
    [Serializable]
    public class RelationQuery
    {
    }
}

/*
 * Declares an empty serializable type that ParameterManager.Search takes as its argument.
 */
using System;

using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;

using MinoDex.Common.BULayer.Schema;

namespace MinoDex.Common.BULayer
{
    [Serializable]
    public class ParameterQuery
    {
    }
}

/*
 * Exposes the data-layer DataCrypto under this namespace and adds only a public parameterless
 * constructor.
 */
using System.Web;
using System.Web.Security;
using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// 信息加解密实现类
    /// </summary>
    public class DataCrypto: MinoDex.SubstrateLayer.DALayer.DataCrypto
    {
        public DataCrypto() { }
    }
}

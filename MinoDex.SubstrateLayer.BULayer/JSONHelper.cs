/*
 * Turns a Hashtable of field names and values into a JSON object string, and back, using
 * JavaScriptSerializer with a Dictionary in between.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// JSON 序列化帮助类
    /// </summary>
    public static class JSONHelper
    {
        /// <summary>
        /// 把字段名/值的哈希表序列化为 JSON 对象
        /// </summary>
        public static string ToJSON(Hashtable paramHash)
        {
            Dictionary<string, object> myDic = new Dictionary<string, object>();
            foreach (DictionaryEntry myEntry in paramHash)
            {
                // DBNull becomes null so it is written as JSON null. Keys go through ToString, so
                // two keys with the same text keep the later value.
                myDic[myEntry.Key.ToString()] = myEntry.Value == DBNull.Value ? null : myEntry.Value;
            }
            return new JavaScriptSerializer().Serialize(myDic);
        }
        /// <summary>
        /// 把 JSON 对象还原为字段名/值的哈希表
        /// </summary>
        public static Hashtable FromJSON(string paramInput)
        {
            Dictionary<string, object> myDic = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(paramInput);
            // Values come back as the serializer's own types, not DBNull.
            return new Hashtable(myDic);
        }
    }
}

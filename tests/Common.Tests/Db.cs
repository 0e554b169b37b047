/*
 * Gives each test a new database and short-lived connections. Fresh creates a database named
 * common_ plus 12 GUID hex digits and runs the schema script under the base directory's sql folder
 * on it. It then points BaseConfig at that database with BUSequence. Open, Exec and Scalar work on
 * whatever database Fresh last set, so Fresh must run first.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using MinoDex.SubstrateLayer.DALayer;

namespace Common.Tests
{
    /// <summary>
    /// 每个测试一个新库: 执行 MinoDex.Common.BULayer 的建表脚本 (sql/MinoDexCommon.sql), BaseConfig 指向该库 (不经注册检查)
    /// </summary>
    static class Db
    {
        public static string Fresh()
        {
            string aName = "common_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            TestServer.Execute(aName, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "MinoDexCommon.sql")));
            BaseConfig.ConnectionString = TestServer.ConnectionString(aName);
            BaseConfig.UseBUSequence = BaseConfig.SequenceType.BUSequence;
            return aName;
        }

        public static BaseDBCon Open()
        {
            BaseDBCon aCon = new BaseDBCon();
            aCon.Open();
            return aCon;
        }

        /// <summary>执行带参数的语句 (准备数据)</summary>
        public static void Exec(string sql, params object[] nameValues)
        {
            Hashtable aParams = new Hashtable();
            // nameValues alternate name and value, so its length must be even, or nameValues[i +
            // 1] goes out of range.
            for (int i = 0; i < nameValues.Length; i += 2) aParams.Add(nameValues[i], nameValues[i + 1]);
            BaseDBCon aCon = Open();
            try { aCon.ExecuteNonQuery(sql, aParams); }
            finally { aCon.Close(); }
        }

        /// <summary>结果的唯一一行</summary>
        public static DataRow One(DataSet ds)
        {
            // Fails the test unless the first table has exactly one row.
            Xunit.Assert.Equal(1, ds.Tables[0].Rows.Count);
            return ds.Tables[0].Rows[0];
        }

        public static object Scalar(string sql)
        {
            BaseDBCon aCon = Open();
            // finally closes the connection even when the query throws.
            try { return aCon.ExecuteScalar(sql); }
            finally { aCon.Close(); }
        }
    }
}

/*
 * Tests configuration reading in Common.DALayer, which reads only the App.config in the base
 * directory. Each test writes that file fresh and deletes it afterwards.
 * BaseConfig.ConnectionString is cleared on both sides because GetConfig(true, ...) caches the
 * string it builds there. That cache would otherwise leak between tests.
 */
using System;
using System.IO;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Common.DALayer 的配置读取 (它只读基目录下的 App.config)
    /// </summary>
    public class CommonDALayerTests : IDisposable
    {
        /// <summary>
        /// The path must be the base directory, since that is the only location this layer reads.
        /// </summary>
        readonly string myPath = AppDomain.CurrentDomain.BaseDirectory + "/App.config";

        public CommonDALayerTests()
        {
            File.WriteAllText(myPath, "<?xml version=\"1.0\"?><configuration><appSettings>" +
                "<add key=\"DataBaseType\" value=\"sqlserver\" /><add key=\"Workstation\" value=\"srv\" />" +
                "<add key=\"DataBase\" value=\"db\" /><add key=\"UserName\" value=\"sa\" /><add key=\"Password\" value=\"old\" />" +
                "</appSettings></configuration>");
            // Clears the static connection string cache so that the first GetConfig builds from
            // this file.
            Common.DALayer.BaseConfig.ConnectionString = string.Empty;
        }

        public void Dispose()
        {
            File.Delete(myPath);
            // Clears the cache again so that later tests don't pick up this test's string.
            Common.DALayer.BaseConfig.ConnectionString = string.Empty;
        }

        [Fact]
        public void XmlReadAndConnectionString()
        {
            Common.DALayer.XmlRead.myXml.SetXml("Password", "pw");
            Assert.Equal("pw", Common.DALayer.XmlRead.myXml.GetXml("Password"));
            string s = new Common.DALayer.BaseConfig().GetConfig(true, string.Empty);
            // For type sqlserver the string starts with Provider=sqloledb. The password comes from
            // the value just set, not from "old".
            Assert.Equal("Provider=sqloledb;Data Source=srv;Initial Catalog=db;User Id=sa;Password=pw", s);
            // 第二次取用缓存的连接字符串
            Common.DALayer.XmlRead.myXml.SetXml("Password", "changed");
            Assert.Equal(s, new Common.DALayer.BaseConfig().GetConfig(true, string.Empty));
            // 不用 XML 的库名时换成指定的库, 缓存的连接字符串不变
            Assert.Equal("Provider=sqloledb;Data Source=srv;Initial Catalog=other;User Id=sa;Password=changed",
                new Common.DALayer.BaseConfig().GetConfig(false, "other"));
            Assert.Equal(s, new Common.DALayer.BaseConfig().GetConfig(true, string.Empty));
        }
    }
}

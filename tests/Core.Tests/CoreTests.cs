/*
 * Tests the substrate layer: the XmlRead settings file, DataCrypto, connection strings per
 * database type, the licence check on BaseDBCon and PageQuery SQL. It also covers the JSON and
 * text helpers of BULayer. XmlRead.myXml and BaseConfig.ConnectionString are static and shared, so
 * parallel runs are turned off. Each DALayerTests instance points myXml at its own temp file and
 * resets both values in Dispose.
 */
using System;
using System.Collections;
using System.IO;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests
{
    /// <summary>
    /// A minimal entity mapped to T_Person with ID as primary key, used by the JSON round trip
    /// below.
    /// </summary>
    [Table("T_Person")]
    [Serializable]
    public class PersonData : CommandBuilder<PersonData>
    {
        public PersonData() { base.InitObject(this); }
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID { get; set; }
        public string FullName { get; set; }
        public int Age { get; set; }
    }

    /// <summary>
    /// MinoDex.SubstrateLayer.DALayer 的配置、加密与注册检查
    /// </summary>
    public class DALayerTests : IDisposable
    {
        /// <summary>
        /// The GUID file name gives each test instance its own settings file.
        /// </summary>
        readonly string myConfig = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");

        public DALayerTests()
        {
            File.WriteAllText(myConfig, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"DataBaseType\" value=\"SQLSERVER\" /></appSettings></configuration>");
            // Every XmlRead.myXml call in the test now reads and writes this temp file.
            XmlRead.myXml.Path = myConfig;
            BaseConfig.ConnectionString = string.Empty;
        }

        public void Dispose()
        {
            // An empty path makes myXml fall back to App.config in the program directory, as the
            // XmlRead test checks.
            XmlRead.myXml.Path = string.Empty;
            BaseConfig.ConnectionString = string.Empty;
            File.Delete(myConfig);
        }

        [Fact]
        public void XmlRead_SetsThenGetsKey()
        {
            XmlRead.myXml.SetXml("Skin", "Blue");
            // The second SetXml overwrites the key, and a separate XmlRead on the same file reads
            // Black.
            XmlRead.myXml.SetXml("Skin", "Black");
            Assert.Equal("Black", new XmlRead(myConfig).GetXml("Skin"));
            Assert.Equal("SQLSERVER", XmlRead.myXml.GetXml("DataBaseType"));
            // A missing key gives an empty string, not an exception.
            Assert.Equal(string.Empty, XmlRead.myXml.GetXml("None"));
            // 未设路径时读程序目录下的 App.config
            XmlRead.myXml.Path = string.Empty;
            Assert.StartsWith(AppDomain.CurrentDomain.BaseDirectory, XmlRead.myXml.Path);
            Assert.EndsWith("App.config", XmlRead.myXml.Path);
        }

        [Fact]
        public void DataCrypto_RoundTripAndFailureText()
        {
            DataCrypto myCrypto = new DataCrypto();
            string myCode = myCrypto.Encrypto("Data Source=x;中文");
            Assert.NotEqual("Data Source=x;中文", myCode);
            Assert.Equal("Data Source=x;中文", new DataCrypto().Decrypto(myCode));
            DataCrypto myOther = new DataCrypto();
            myOther.Key = "another key";
            // A different key gives some other text instead of throwing.
            Assert.NotEqual("Data Source=x;中文", myOther.Decrypto(myCode));
            // Input that cannot be decrypted returns error text rather than an exception.
            Assert.Equal("连接字符串错误!", new DataCrypto().Decrypto("not base64 !"));
        }

        [Theory]
        [InlineData("SQLSERVER", "Data Source=srv;Initial Catalog=db;User Id=sa;Password=pw")]
        [InlineData("ACCESS", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"db\";User Id=sa;Password=pw")]
        [InlineData("ORACLE", "Provider=msdaora;Data Source=db;User Id=sa;Password=pw;")]
        public void BaseConfig_BuildsConnectionStringPerType(string type, string expected)
        {
            // DataBase is set to x but is ignored because the database name comes from the
            // argument. ACCESS and ORACLE use it as Data Source and drop Workstation srv.
            // SQLSERVER puts srv in Data Source and db in Initial Catalog.
            XmlRead.myXml.SetXml("DataBaseType", type);
            XmlRead.myXml.SetXml("Workstation", "srv");
            XmlRead.myXml.SetXml("DataBase", "x");
            XmlRead.myXml.SetXml("UserName", "sa");
            XmlRead.myXml.SetXml("Password", "pw");
            // paramUseXmlDataBase=false takes the database from the argument
            Assert.Equal(expected, BaseConfig.GetConfig(false, "db"));
        }

        [Fact]
        public void LicenceCheck_RefusesShippedSettings()
        {
            // 随程序发布的 App.config (无注册码)
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shipped.App.config"), myConfig, true);
            // Constructing BaseDBCon runs the licence check. With the shipped settings it throws
            // and leaves the cached connection string empty.
            Exception e = Assert.ThrowsAny<Exception>(() => new BaseDBCon());
            Assert.StartsWith("注册码错误!", e.Message);
            Assert.Equal(string.Empty, BaseConfig.ConnectionString);
        }

        [Fact]
        public void PageQuery_BuildsCountAndPageAndNeedsRownum()
        {
            // Page 3 with page size 10 selects rows (3-1)*10+1 = 21 through 3*10 = 30. Passing
            // true adds a count query wrapping the original SQL.
            string q = new PageQuery().DoQuery("select ROWNUM=1", "ID", 10, 3, true, PageQuery.OrderType.ASC);
            Assert.Contains("select count(1) as Total from (select ROWNUM=1) as temp", q);
            Assert.Contains("where ROWNUM between 21 and 30", q);
            // SQL without a ROWNUM column is rejected with an exception.
            Exception e = Assert.ThrowsAny<Exception>(() => new PageQuery().DoQuery("select 1", "ID", 10, 1, true, PageQuery.OrderType.ASC));
            Assert.StartsWith("请在SQL语句里加入ROWNUM列!", e.Message);
        }
    }

    /// <summary>
    /// MinoDex.SubstrateLayer.BULayer 的 JSON 与文本工具
    /// </summary>
    public class BULayerTests
    {
        [Fact]
        public void Entity_JsonRoundTrip()
        {
            PersonData a = new PersonData();
            a.ID = "P1";
            // The space and embedded quotes check that TOJSON escapes text that GetFromJSON can
            // restore.
            a.FullName = "张三 \"x\"";
            a.Age = 30;
            string json = a.TOJSON();
            PersonData b = new PersonData();
            b.GetFromJSON(json);
            Assert.Equal("P1", b.ID);
            Assert.Equal("张三 \"x\"", b.FullName);
            Assert.Equal(30, b.Age);
        }

        [Fact]
        public void BUCommon_TextHelpers()
        {
            // Chinese characters become uppercase initials, while ASCII letters pass through
            // unchanged.
            Assert.Equal("ZGR", BUCommon.GetChineseSpell("中国人"));
            Assert.Equal("aB", BUCommon.GetChineseSpell("aB"));
            Assert.Equal("零元整", BUCommon.ToUpper(0m));
            Assert.Equal("壹佰贰拾叁元肆角伍分", BUCommon.ToUpper(123.45m));
            // 100000001 reads as one hundred million and one: 零 stands for the skipped units
            // between 亿 and 壹元.
            Assert.Equal("壹亿零壹元整", BUCommon.ToUpper(100000001m));
            // The weekday number follows DayOfWeek, so Sunday is 0 and 3 is Wednesday.
            Assert.Equal("星期日", new BUCommon().EntoCnWeekday((int)DayOfWeek.Sunday));
            Assert.Equal("星期三", new BUCommon().EntoCnWeekday(3));
        }
    }
}

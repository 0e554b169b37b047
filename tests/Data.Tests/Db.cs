/*
 * Prepares the shared DataTests database and gives the tests small helpers over it. The static
 * constructor creates T_Sequence with one seed row, T_Item, the IDENTITY table T_Auto and the
 * procedure P_ItemCount. Use points BaseConfig at this database, while Open, Scalar and Item run
 * SQL on connections of their own. ItemData and AutoData map the two tables for CommandBuilder and
 * mark which properties hold the key, create-date and enabled roles. The assembly attribute runs
 * tests one at a time because BaseConfig is static state that tests change.
 */
using System;
using System.Collections;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Data.Tests
{
    /// <summary>测试库 DataTests: T_Sequence (带种子行), T_Item, T_Auto (IDENTITY), 过程 P_ItemCount</summary>
    public static class Db
    {
        public const string Name = "DataTests";
        public static readonly string ConStr;

        /// <summary>
        /// Runs once per process, the first time any Db member is touched, so the schema exists
        /// before a test constructor calls Use.
        /// </summary>
        static Db()
        {
            ConStr = TestServer.ConnectionString(Name);
            // The seed row starts Sequence at 10000001 with Step 1 and Degression 100000000; the
            // sequence tests derive their expected keys from these values.
            TestServer.Execute(Name, @"CREATE TABLE T_Sequence (ID nvarchar(50) NOT NULL PRIMARY KEY, FullName nvarchar(100), Prefix nvarchar(50),
                    Separator nvarchar(10), Sequence int NOT NULL, Degression int NOT NULL, Step int NOT NULL, Description nvarchar(200))
                INSERT INTO T_Sequence VALUES (N'Seq_10000001', N'T_Sequence', N'Seq', N'_', 10000001, 100000000, 1, N'')
                CREATE TABLE T_Item (ID nvarchar(50) NOT NULL PRIMARY KEY, Name nvarchar(50), Code nvarchar(20), Hits int NOT NULL DEFAULT 0,
                    SortCode nvarchar(50), CreateDate datetime, Enabled int NOT NULL DEFAULT 1)
                CREATE TABLE T_Auto (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, Name nvarchar(50), Enabled bit NOT NULL DEFAULT 1)");
            TestServer.Execute(Name, @"CREATE PROCEDURE P_ItemCount @Name nvarchar(50), @Total int OUTPUT
                AS
                SELECT @Total = COUNT(*) FROM T_Item WHERE Name = @Name
                SELECT ID, Name FROM T_Item WHERE Name = @Name");
        }

        /// <summary>让 new BaseDBCon() 连到测试库 (注册码检查照旧)</summary>
        public static void Use()
        {
            BaseConfig.ConnectionString = ConStr;
            // Restores the default mode, because some tests switch it to NO or DB.
            BaseConfig.UseBUSequence = BaseConfig.SequenceType.BUSequence;
        }

        /// <summary>打开的连接</summary>
        public static BaseDBCon Open(string conStr = null)
        {
            // Defaults to the DataTests database; callers may pass another connection string, as
            // the restore and attach tests do.
            BaseDBCon con = new BaseDBCon(conStr ?? ConStr);
            con.Open();
            return con;
        }

        public static object Scalar(string sql)
        {
            // Each call uses a connection of its own, and the finally block closes it even when
            // the query throws.
            BaseDBCon con = Open();
            try { return con.ExecuteScalar(sql); }
            finally { con.Close(); }
        }

        /// <summary>插入一行 T_Item, 返回其 ID</summary>
        public static string Item(string name, string sortCode = "", int enabled = 1)
        {
            // The key is a 32-character hex GUID, so these rows never draw on T_Sequence and never
            // collide across tests.
            string id = Guid.NewGuid().ToString("N");
            BaseDBCon con = Open();
            Hashtable ht = new Hashtable { { "@ID", id }, { "@Name", name }, { "@Sort", sortCode }, { "@En", enabled } };
            // CreateDate is taken from the server clock through getdate().
            con.ExecuteNonQuery("INSERT INTO T_Item (ID, Name, SortCode, Enabled, CreateDate) VALUES (@ID, @Name, @Sort, @En, getdate())", ht);
            con.Close();
            return id;
        }
    }

    [Table("T_Item")]
    public class ItemData : CommandBuilder<ItemData>
    {
        /// <summary>
        /// Hands the instance to the base class before any CommandBuilder call is made on it.
        /// </summary>
        public ItemData() { base.InitObject(this); }

        string _ID = string.Empty;
        /// <summary>
        /// The Column roles mark the key, the column that receives the creation time and the
        /// logical-delete flag. Properties without an attribute map by name.
        /// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID { get { return _ID; } set { _ID = value; } }
        public string Name { get; set; }
        public string Code { get; set; }
        public int Hits { get; set; }
        public string SortCode { get; set; }
        [Column(SpecValue = ColumnType.CreateDate)]
        public string CreateDate { get; set; }
        [Column(SpecValue = ColumnType.Enabled)]
        public int Enabled { get; set; }
    }

    [Table("T_Auto")]
    public class AutoData : CommandBuilder<AutoData>
    {
        public AutoData() { base.InitObject(this); }

        /// <summary>
        /// Integer key backed by IDENTITY, read back in DB mode. Enabled is a bit column here, so
        /// the property is a bool.
        /// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public int ID { get; set; }
        public string Name { get; set; }
        [Column(SpecValue = ColumnType.Enabled)]
        public bool Enabled { get; set; }
    }
}

/*
 * Drives the business-layer helpers directly against the test database. It covers BUSequence
 * counters, BUCommon property, list, delete and sort-order calls, BUSQLBuilder statements, and
 * BaseDBCmd backup, restore, attach and drop. Tests take either a plain connection from Db.Open or
 * one wrapped by BaseDBCon.Instance, and with the wrapped one they call CommitTransaction before
 * Close. Keys and names carry GUIDs so tests can share one database without meeting each other's
 * rows. The backup and attach tests create throwaway databases of their own through TestServer.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

namespace Data.Tests
{
    /// <summary>MinoDex.SubstrateLayer.BULayer 的 BUSequence、BUCommon、BUSQLBuilder 与 MinoDex.SubstrateLayer.DALayer 的 BaseDBCmd</summary>
    public class OrmTests
    {
        /// <summary>
        /// Resets BaseConfig before each test.
        /// </summary>
        public OrmTests() { Db.Use(); }

        [Fact]
        public void SequenceCountsUpAndDown()
        {
            string key = "K" + Guid.NewGuid().ToString("N");
            // A fresh key first gets Seq_10000001. OnlygetNew then reports the next value without
            // taking it, so NewSequence still returns Seq_10000002.
            string first = BUSequence.NewSequence(null, key);
            Assert.Equal("Seq_10000001", first);
            Assert.Equal("Seq_10000002", new BUSequence().OnlygetNew(key));
            Assert.Equal("Seq_10000002", BUSequence.NewSequence(null, key));
            BaseDBCon con = BaseDBCon.Instance(new BaseDBCon(Db.ConStr));
            // NewDegression counts down from the Degression start: 100000000 minus 1 gives
            // 99999999, joined to the key with an underscore.
            Assert.Equal("D" + key + "_99999999", new BUSequence().NewDegression(con, "D" + key));
            con.CommitTransaction();
            con.Close();
            // The key's counter row is found by FullName and deleted by its ID, after which the
            // count for that key is 0.
            string id = (string)Db.Scalar("SELECT ID FROM T_Sequence WHERE FullName = '" + key + "'");
            con = Db.Open();
            Assert.Equal(1, new BUSequence().Delete(con, id));
            con.Close();
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM T_Sequence WHERE FullName = '" + key + "'"));
            // 库里还没有 T_Sequence 自身的计数器行时, 第一个计数器同时建出这一行
            string db = "Seq" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Same T_Sequence schema as in Db but without the seed row.
            TestServer.Execute(db, @"CREATE TABLE T_Sequence (ID nvarchar(50) NOT NULL PRIMARY KEY, FullName nvarchar(100), Prefix nvarchar(50),
                Separator nvarchar(10), Sequence int NOT NULL, Degression int NOT NULL, Step int NOT NULL, Description nvarchar(200))");
            con = BaseDBCon.Instance(new BaseDBCon(TestServer.ConnectionString(db)));
            Assert.Equal("Seq_10000001", BUSequence.NewSequence(con, key));
            con.CommitTransaction();
            con.Close();
            // The new key's row is itself stored under the ID Seq_10000001.
            Assert.Equal("Seq_10000001", TestServer.Scalar(db, "SELECT ID FROM T_Sequence WHERE FullName = '" + key + "'"));
        }

        [Fact]
        public void CommonPropertiesListsAndDelete()
        {
            string name = "common-" + Guid.NewGuid().ToString("N");
            // Two rows share one unique name, so the list and multi-row calls below expect exactly
            // 2.
            string a = Db.Item(name), b = Db.Item(name);
            BUCommon bu = new BUCommon();
            BaseDBCon con = Db.Open();
            Assert.True(bu.CheckExist(con, "T_Item", "Name", name));
            Assert.Equal(1, bu.SetProperty(con, "T_Item", "Code", "X", a));
            // Sets Hits to 3 on both IDs in the list and reports 2 affected rows.
            Assert.Equal(2, bu.SetPropertyByArray(con, "T_Item", "Hits", 3, "ID", new ArrayList { a, b }));
            Assert.Equal(1, bu.SetPropertys(con, "T_Item", new Hashtable { { "Code", "Y" } }, "ID", b));
            Assert.Equal("Y", bu.GetProperty(con, "T_Item", "Code", b));
            // AddCount adds 1 to Hits, so 3 becomes 4, and GetProperty returns it as the string 4.
            Assert.Equal(1, bu.AddCount(con, "T_Item", "Hits", a));
            Assert.Equal("4", bu.GetProperty(con, "T_Item", "Hits", a));
            Assert.Equal(2, bu.GetList(con, "T_Item", new Hashtable { { "Name", name } }).Tables[0].Rows.Count);
            Assert.Equal(1, bu.Delete(con, "T_Item", a));
            Assert.False(bu.CheckExist(con, "T_Item", "ID", a));
            con.Close();
        }

        [Fact]
        public void CommonSortOrder()
        {
            string name = "sort-" + Guid.NewGuid().ToString("N");
            // SortCode values a1, a2 and a3 give the order that SetUp and SetDown move through.
            string a = Db.Item(name, "a1"), b = Db.Item(name, "a2"), c = Db.Item(name, "a3");
            BUCommon bu = new BUCommon();
            BaseDBCon con = BaseDBCon.Instance(new BaseDBCon(Db.ConStr));
            // SetUp moves a to the next code, a2; SetDown moves it back to a1; SwapLocation then
            // exchanges a with c, so a ends with a3.
            bu.SetUp(con, "T_Item", a);
            Assert.Equal("a2", bu.GetProperty(con, "T_Item", "SortCode", a));
            bu.SetDown(con, "T_Item", a);
            Assert.Equal("a1", bu.GetProperty(con, "T_Item", "SortCode", a));
            bu.SwapLocation(con, "T_Item", a, c);
            Assert.Equal("a3", bu.GetProperty(con, "T_Item", "SortCode", a));
            // SetTop is expected to give b a SortCode ending in _99999999, the same suffix the
            // first degression value gets.
            Assert.Equal(1, bu.SetTop(con, "T_Item", b));
            Assert.EndsWith("_99999999", bu.GetProperty(con, "T_Item", "SortCode", b));
            // The Instance connection is committed before it is closed.
            con.CommitTransaction();
            con.Close();
        }

        [Fact]
        public void SqlBuilderChangesRows()
        {
            string id = Guid.NewGuid().ToString("N");
            BaseDBCon con = Db.Open();
            BUSQLBuilder sb = new BUSQLBuilder();
            // The INSERT is built from BeginInsert, SetValue calls and EndInsert, which returns
            // the affected row count.
            sb.BeginInsert("T_Item");
            sb.SetValue("ID", id);
            sb.SetValue("Name", "builder");
            sb.GetDBNow("CreateDate");
            Assert.Equal(1, sb.EndInsert(con));
            // The same builder then starts a second INSERT that sets only an ID.
            sb.BeginInsert("T_Item");
            sb.SetValue("ID", id + "b");
            Assert.Equal(1, sb.EndInsert(con));
            // Fresh builders are used for the UPDATE and the DELETE.
            sb = new BUSQLBuilder();
            sb.BeginUpdate("T_Item");
            sb.SetValue("Hits", 2);
            sb.SetWhere("ID", id);
            Assert.Equal(1, sb.EndUpdate(con));
            Assert.Equal(2, Db.Scalar("SELECT Hits FROM T_Item WHERE ID = '" + id + "'"));
            sb = new BUSQLBuilder();
            sb.BeginDelete("T_Item");
            sb.SetWhere("ID", id);
            // The second condition is joined with AND. The command text checked below shows each
            // column bound as a parameter named after it.
            sb.SetWhere("Name", "builder", SQLRelation.AND);
            Assert.Equal(1, sb.EndDelete(con));
            // myDbCommand still holds the command the builder last ran on this connection.
            Assert.EndsWith("WHERE (ID = @ID )  AND (Name = @Name )", con.myDbCommand.CommandText);
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM T_Item WHERE ID = '" + id + "'"));
            con.Close();
        }

        /// <summary>
        /// BaseDBCmd takes the server in host,port form, using the test server's port.
        /// </summary>
        static string Server { get { return "127.0.0.1," + TestServer.Port; } }

        [Fact]
        public void BackUpThenRestoreBringsBackARow()
        {
            string db = "Bak" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TestServer.Execute(db, "CREATE TABLE T (ID int) INSERT INTO T VALUES (1)");
            // The backup path contains a space and non-ASCII characters.
            string file = Path.Combine(Path.GetTempPath(), db + " 备份.bak");
            BaseDBCmd cmd = new BaseDBCmd();
            cmd.Open(Server, TestServer.User, TestServer.Password);
            cmd.BackUp(db, file);
            Assert.True(File.Exists(file));
            // The single row is deleted before the restore, so a count of 1 afterwards can only
            // come from the restore.
            TestServer.Execute(db, "DELETE T");
            cmd.Restore(db, file);
            cmd.Close();
            Assert.Equal(1, Db.Open(TestServer.ConnectionString(db)).ExecuteScalar("SELECT COUNT(*) FROM T"));
            File.Delete(file);
        }

        [Fact]
        public void AttachThenDropDatabase()
        {
            string src = "Src" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TestServer.Execute(src, "CREATE TABLE T (ID int) INSERT INTO T VALUES (5)");
            string file = Path.Combine(Path.GetTempPath(), src + ".mdf");
            // The source database's data file is copied out of TestServer.DataFolder and attached
            // under a new name.
            File.Copy(Path.Combine(TestServer.DataFolder, src + ".sqlite"), file);
            string db = "Att" + src;
            BaseDBCmd cmd = new BaseDBCmd();
            cmd.Open(Server, TestServer.User, TestServer.Password);
            cmd.AddSQL(db, file, "");
            Assert.Equal(5, Db.Open(TestServer.ConnectionString(db)).ExecuteScalar("SELECT ID FROM T"));
            cmd.DelSQL(db);
            cmd.Close();
            // Once the database is dropped, a second DelSQL on it is expected to throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => { cmd.Open(Server, TestServer.User, TestServer.Password); cmd.DelSQL(db); });
            File.Delete(file);
        }
    }
}

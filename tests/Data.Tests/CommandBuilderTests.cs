/*
 * Tests the CommandBuilder-based ItemData and AutoData entities against the test database. It
 * covers inserts under each ID mode, save then update, reads, physical and logical deletes, and
 * code numbering. The constructor calls Db.Use before every test, so a test that switches the
 * sequence mode to NO or DB does not affect the next one. Every entity call passes null for the
 * connection, and results are checked afterwards through Db.Scalar, which opens a separate
 * connection.
 */
using System;
using System.Collections;
using System.Data;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

namespace Data.Tests
{
    /// <summary>MinoDex.SubstrateLayer.BULayer 的 CommandBuilder 对测试实体的数据库操作</summary>
    public class CommandBuilderTests
    {
        /// <summary>
        /// xunit builds a new instance for every test, so this reset runs before each one.
        /// </summary>
        public CommandBuilderTests() { Db.Use(); }

        /// <summary>
        /// Inserts one T_Item row named name and stores the returned key on the entity, so later
        /// calls such as Delete or SetProperty address that row.
        /// </summary>
        static ItemData New(string name)
        {
            ItemData d = new ItemData();
            d.Name = name;
            // In the default BUSequence mode the entity's ID is still empty here, and Add hands
            // back the key it generated.
            d.ID = d.Add(null);
            return d;
        }

        [Fact]
        public void AddTakesIdFromBUSequence()
        {
            ItemData d = New("seq");
            // The key must be a word prefix, an underscore and eight digits starting with 1, the
            // shape of the seed row Seq_10000001.
            Assert.Matches(@"^\w+_1\d{7}$", d.ID);
            Assert.Equal("seq", Db.Scalar("SELECT Name FROM T_Item WHERE ID = '" + d.ID + "'"));
            // CreateDate carries the CreateDate role, and the test expects Add to fill it even
            // though the entity never set it.
            Assert.IsType<DateTime>(Db.Scalar("SELECT CreateDate FROM T_Item WHERE ID = '" + d.ID + "'"));
        }

        [Fact]
        public void AddWritesEntityIdInNoMode()
        {
            // In NO mode the key already on the entity is written as is; the next test's
            // constructor restores BUSequence.
            BaseConfig.UseBUSequence = BaseConfig.SequenceType.NO;
            ItemData d = new ItemData();
            d.ID = Guid.NewGuid().ToString("N");
            d.Name = "own";
            d.Add(null);
            Assert.Equal("own", Db.Scalar("SELECT Name FROM T_Item WHERE ID = '" + d.ID + "'"));
        }

        [Fact]
        public void AddReadsIdentityBackInDbMode()
        {
            BaseConfig.UseBUSequence = BaseConfig.SequenceType.DB;
            AutoData a = new AutoData();
            a.Name = "auto";
            // In DB mode Add returns the IDENTITY value as a string. With IDENTITY(1,1), two
            // consecutive inserts must differ by 1.
            int first = int.Parse(a.Add(null));
            int second = int.Parse(a.Add(null));
            Assert.Equal(first + 1, second);
            Assert.Equal("auto", Db.Scalar("SELECT Name FROM T_Auto WHERE ID = " + second));
        }

        [Fact]
        public void SaveAddsThenUpdates()
        {
            ItemData d = new ItemData();
            d.Name = "save";
            // The first Save, with an empty ID, inserts and returns the new key. The second Save,
            // on the now keyed entity, updates and returns the affected row count as a string.
            d.ID = d.Save(null);
            d.Name = "saved";
            Assert.Equal("1", d.Save(null));
            // Updata returns the same count as an int.
            Assert.Equal(1, d.Updata(null));
            Assert.Equal("saved", Db.Scalar("SELECT Name FROM T_Item WHERE ID = '" + d.ID + "'"));
        }

        [Fact]
        public void GetAndGetFieldValue()
        {
            ItemData d = New("get");
            ItemData g = new ItemData();
            g.Get(null, d.ID);
            Assert.Equal("get", g.Name);
            // New never set Enabled, yet the test expects 1 for the Enabled-role column once the
            // row is read back.
            Assert.Equal(1, g.Enabled);
            ItemData f = new ItemData();
            // GetFieldValue loads only the named column into the entity.
            f.GetFieldValue(null, d.ID, "Name");
            Assert.Equal("get", f.Name);
        }

        [Fact]
        public void DeleteDeleteByFieldAndBatchDel()
        {
            ItemData a = New("del"), b = New("del-field"), c = New("del-batch"), e = New("del-batch");
            a.Delete(null, a.ID);
            b.DeleteByField(null, "Name", "del-field");
            c.BatchDel(null, new ArrayList { c.ID, e.ID });
            // COUNT(*) comes back as an int, so 0 means all four rows were removed by the three
            // different delete calls.
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM T_Item WHERE ID IN ('" + a.ID + "','" + b.ID + "','" + c.ID + "','" + e.ID + "')"));
        }

        [Fact]
        public void LogicDelHidesRowsFromLists()
        {
            // A unique name keeps rows from other tests out of the Name filter used below.
            string name = "logic-" + Guid.NewGuid().ToString("N");
            ItemData a = New(name), b = New(name), c = New(name), d = New(name);
            a.LogicDel(null, a.ID);
            a.BatchLogicDel(null, new ArrayList { b.ID, c.ID });
            // LogicDel keeps the row and sets its Enabled column to 0.
            Assert.Equal(0, Db.Scalar("SELECT Enabled FROM T_Item WHERE ID = '" + b.ID + "'"));
            DataSet list = a.GetList(null, "Name", name);
            // Three of the four rows are logically deleted, so the list methods return only d.
            Assert.Equal(1, list.Tables[0].Rows.Count);
            Assert.Equal(d.ID, list.Tables[0].Rows[0]["ID"]);
            Assert.Single(a.GetSortList(null, "ID", "DESC", "Name", name).Tables[0].Rows.Cast());
        }

        [Fact]
        public void CodesFromSequenceAndDate()
        {
            ItemData d = new ItemData();
            // getNewCode yields a five-digit string and UpdateCode advances it. For example, 00007
            // is followed by 00008.
            string code = d.getNewCode(null);
            Assert.Equal(5, code.Length);
            d.UpdateCode(null);
            Assert.Equal((int.Parse(code) + 1).ToString("00000"), d.getNewCode(null));
            string today = DateTime.Now.ToString("yyMMdd");
            // A date code is today's yyMMdd plus a four-digit running number over the Code column.
            // With no stored code for today, the first one is 0001.
            string first = d.getNewCodeByDate(null, "Code", 4);
            Assert.Equal(today + "0001", first);
            ItemData c = New("code");
            // Once a row stores that code, the next call finds it and returns 0002.
            c.SetProperty(null, "Code", first, c.ID);
            Assert.Equal(today + "0002", d.getNewCodeByDate(null, "Code", 4));
        }
    }
}

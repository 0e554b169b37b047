/*
 * Tests BaseDBCon and BaseDBCmd: filling DataSets and readers with and without parameters,
 * non-queries, scalars, shared transactions, paging, stored procedures, XML results and attaching
 * a database file. Tests give their rows GUID-based names or IDs, so queries pick up only the
 * test's own rows. Two tests create separate databases for a custom paging procedure and for the
 * attach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

namespace Data.Tests
{
    /// <summary>MinoDex.SubstrateLayer.DALayer 的 BaseDBCon 经 SQL Server 替身</summary>
    public class BaseDBConTests
    {
        /// <summary>
        /// Runs before every test, since xUnit creates a new instance for each fact.
        /// </summary>
        public BaseDBConTests() { Db.Use(); }

        [Fact]
        public void FillDataSetAndReaderWithAndWithoutParameters()
        {
            // The GUID suffix keeps the Name filter from matching rows left by other tests.
            string name = "fill-" + Guid.NewGuid().ToString("N");
            string id = Db.Item(name);
            BaseDBCon con = Db.Open();
            DataSet ds = new DataSet();
            con.Fill("SELECT * FROM T_Item WHERE Name = @Name", ds, "T", new Hashtable { { "@Name", name } });
            Assert.Equal(id, ds.Tables[0].Rows[0]["ID"]);
            // CreateDate comes back as a DateTime, not as text.
            Assert.IsType<DateTime>(ds.Tables[0].Rows[0]["CreateDate"]);
            DataSet all = new DataSet();
            con.Fill("SELECT ID FROM T_Item", all, "T");
            Assert.Contains(all.Tables[0].Rows.Cast(), r => (string)r["ID"] == id);
            DataSet named = new DataSet();
#pragma warning disable 618
            // The obsolete overload takes a positional "?" placeholder plus parallel name and
            // value arrays. Warning 618 is suppressed around it.
            con.Fill("SELECT ID FROM T_Item WHERE Name = ?", named, "T", new[] { "@Name" }, new object[] { name });
#pragma warning restore 618
            Assert.Equal(id, named.Tables[0].Rows[0]["ID"]);
            // The reader overload returns an open IDataReader. The using block disposes it before
            // the connection is closed.
            using (IDataReader rd = con.Fill("SELECT Name, Hits FROM T_Item WHERE ID = @ID", "T", new Hashtable { { "@ID", id } }))
            {
                Assert.True(rd.Read());
                Assert.Equal(name, rd.GetString(0));
                Assert.Equal(0, rd.GetInt32(1));
            }
            con.Close();
        }

        [Fact]
        public void ExecuteNonQueryAndScalar()
        {
            string id = Db.Item("nq");
            BaseDBCon con = Db.Open();
            // Hashtable keys are parameter names, and the call returns the affected row count.
            Assert.Equal(1, con.ExecuteNonQuery("UPDATE T_Item SET Hits = @Hits WHERE ID = @ID", new Hashtable { { "@Hits", 7 }, { "@ID", id } }));
            // ExecuteScalar returns the boxed int 7 set just above.
            Assert.Equal(7, con.ExecuteScalar("SELECT Hits FROM T_Item WHERE ID = @ID", new Hashtable { { "@ID", id } }));
            Assert.Equal(1, con.ExecuteNonQuery("DELETE T_Item WHERE ID = '" + id + "'"));
            Assert.Equal(0, Convert.ToInt32(con.ExecuteScalar("SELECT COUNT(*) FROM T_Item WHERE ID = '" + id + "'")));
            con.Close();
        }

        [Fact]
        public void SharedTransactionCommits()
        {
            string id = Guid.NewGuid().ToString("N");
            // Instance wraps a new connection in a shared transaction. Passing the wrapped
            // connection again returns the same object, so both statements run in one transaction.
            BaseDBCon con = BaseDBCon.Instance(new BaseDBCon(Db.ConStr));
            con.ExecuteNonQuery("INSERT INTO T_Item (ID, Name) VALUES (@ID, N'tx')", new Hashtable { { "@ID", id } });
            Assert.Same(con, BaseDBCon.Instance(con));
            con.ExecuteNonQuery("UPDATE T_Item SET Hits = Hits + 1 WHERE ID = @ID", new Hashtable { { "@ID", id } });
            con.CommitTransaction();
            con.Close();
            // After the commit the update is visible from outside: Hits went from 0 to 1.
            Assert.Equal(1, Db.Scalar("SELECT Hits FROM T_Item WHERE ID = '" + id + "'"));
            // 提交失败 (读取器未关闭) 时 Close 不吞掉异常
            string id2 = Guid.NewGuid().ToString("N");
            con = BaseDBCon.Instance(new BaseDBCon(Db.ConStr));
            con.ExecuteNonQuery("INSERT INTO T_Item (ID, Name) VALUES (@ID, N'tx')", new Hashtable { { "@ID", id2 } });
            // The reader is left open on purpose, so the commit inside Close fails. The exception
            // reaches the caller and the insert is not kept.
            con.Fill("SELECT ID FROM T_Item WHERE ID = @ID", "T", new Hashtable { { "@ID", id2 } });
            Assert.ThrowsAny<Exception>(() => con.Close());
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM T_Item WHERE ID = '" + id2 + "'"));
        }

        [Fact]
        public void SharedTransactionRollsBack()
        {
            string id = Guid.NewGuid().ToString("N");
            BaseDBCon con = BaseDBCon.Instance(new BaseDBCon(Db.ConStr));
            con.ExecuteNonQuery("INSERT INTO T_Item (ID, Name) VALUES (@ID, N'tx')", new Hashtable { { "@ID", id } });
            // The rollback discards the insert, so the row count is 0.
            con.RollBackTransaction();
            con.Close();
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM T_Item WHERE ID = '" + id + "'"));
        }

        [Fact]
        public void FillPageQueryGivesCountAndPage()
        {
            string name = "page-" + Guid.NewGuid().ToString("N");
            // Adds five rows with sort codes s0 through s4 under one name.
            for (int i = 0; i < 5; i++) Db.Item(name, "s" + i);
            BaseDBCon con = Db.Open();
            DataSet ds = new DataSet();
            string sql = "SELECT ROW_NUMBER() OVER (ORDER BY SortCode) AS ROWNUM, SortCode FROM T_Item WHERE Name = @Name";
            // Page 2 with size 2 returns s2 and s3, and the return value is the total of 5 rows.
            Assert.Equal(5, con.FillPageQuery(sql, ds, "Page",
                new Hashtable { { "@Name", name } }, "SortCode", 2, 2, PageQuery.OrderType.ASC));
            Assert.Equal(new[] { "s2", "s3" }, new[] { ds.Tables["Page"].Rows[0]["SortCode"], ds.Tables["Page"].Rows[1]["SortCode"] });
            // 不要总数时只取这一页
            DataSet page = new DataSet();
            // Page 3 with size 2 holds only s4. Passing false drops the count query, leaving a
            // single table.
            con.Fill(new PageQuery().DoQuery(sql, "SortCode", 2, 3, false, PageQuery.OrderType.ASC), page, "Page", new Hashtable { { "@Name", name } });
            Assert.Single(page.Tables);
            Assert.Equal("s4", Assert.Single(page.Tables[0].Rows.Cast())["SortCode"]);
        }

        [Fact]
        public void ProcedureWithOutputParameter()
        {
            string name = "proc-" + Guid.NewGuid().ToString("N");
            Db.Item(name); Db.Item(name);
            BaseDBCon con = Db.Open();
            // ExecuteProcedure returns the output values keyed by parameter name. @Total is 2 for
            // the two rows added.
            Hashtable outs = con.ExecuteProcedure("P_ItemCount", new List<ProcedureParam>
                { new ProcedureParam("@Name", name, ParameterDirection.Input), new ProcedureParam("@Total", 0, ParameterDirection.Output) });
            Assert.Equal(2, outs["@Total"]);
            List<ProcedureParam> prms = new List<ProcedureParam>
                { new ProcedureParam("@Name", name, ParameterDirection.Input), new ProcedureParam("@Total", 0, ParameterDirection.Output) };
            // FillProcedure writes output values back into the passed ProcedureParam list, which
            // is checked at the end.
            DataSet ds = con.FillProcedure("P_ItemCount", prms);
            // 过程之后用旧的重载执行 SQL 文本
#pragma warning disable 618
            using (IDataReader rd = con.Fill("SELECT COUNT(*) FROM T_Item WHERE Name = ?", "T", new[] { "Name" }, new object[] { name }))
            {
                Assert.True(rd.Read());
                Assert.Equal(2, rd.GetInt32(0));
            }
            con.ExecuteProcedure("P_ItemCount", new List<ProcedureParam>
                { new ProcedureParam("@Name", name, ParameterDirection.Input), new ProcedureParam("@Total", 0, ParameterDirection.Output) });
            // The obsolete update overload returns 2, one for each row with this name.
            Assert.Equal(2, con.ExecuteNonQuery("UPDATE T_Item SET Hits = 3 WHERE Name = ?", new[] { "Name" }, new object[] { name }));
#pragma warning restore 618
            con.Close();
            Assert.Equal(2, ds.Tables[0].Rows.Count);
            Assert.Contains(prms, p => p.ParamName == "@Total" && p.ParamDirection == ParameterDirection.Output && Equals(p.ParamValue, 2));
        }

        [Fact]
        public void ExecuteXmlGivesResultsRoot()
        {
            string name = "xml-" + Guid.NewGuid().ToString("N");
            Db.Item(name);
            BaseDBCon con = Db.Open();
            // ExecuteXml puts the result under a Results root with one row element per record and
            // a child element per column.
            XmlDocument doc = con.ExecuteXml(CommandType.Text, "SELECT Name, Hits FROM T_Item WHERE Name = @Name", new Hashtable { { "@Name", name } });
            // 事务中也能执行 ExecuteXml
            con.BeginTransaction();
            // Inside a begun transaction ExecuteXml still returns the row, with Hits still at its
            // initial 0.
            Assert.Equal("0", con.ExecuteXml(CommandType.Text, "SELECT Hits FROM T_Item WHERE Name = @Name", new Hashtable { { "@Name", name } })
                .SelectSingleNode("/Results/row/Hits").InnerText);
            con.Close();
            Assert.Equal("Results", doc.DocumentElement.Name);
            Assert.Equal(name, doc.SelectSingleNode("/Results/row/Name").InnerText);
        }

        [Fact]
        public void FillPagingTwiceAfterAParameterizedCall()
        {
            string db = "Paging" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A separate database holds a pageQuery procedure that outputs the row count and
            // selects the row whose ID equals @PageIndex. The returned ID therefore shows which
            // page index arrived.
            TestServer.Execute(db, "CREATE TABLE T (ID int) INSERT INTO T VALUES (1) INSERT INTO T VALUES (2)");
            TestServer.Execute(db, @"CREATE PROCEDURE pageQuery @strQuery nvarchar(4000), @OrderField nvarchar(50), @PageSize int, @PageIndex int, @OrderType int, @Count int OUTPUT
                AS
                SELECT @Count = COUNT(*) FROM T
                SELECT ID FROM T WHERE ID = @PageIndex");
            BaseDBCon con = Db.Open(TestServer.ConnectionString(db));
            // A parameterized call runs first. The two FillPaging calls that follow must each pass
            // their own page index, 2 and then 1, and both return the count of 2.
            Assert.Equal(1, con.ExecuteScalar("SELECT COUNT(*) FROM T WHERE ID = @ID", new Hashtable { { "@ID", 1 } }));
            DataSet ds = new DataSet();
            Assert.Equal(2, con.FillPaging("SELECT ID FROM T", ds, "T", 2, 1, "ID", 0));
            Assert.Equal(2, ds.Tables[0].Rows[0]["ID"]);
            ds = new DataSet();
            Assert.Equal(2, con.FillPaging("SELECT ID FROM T", ds, "T", 1, 1, "ID", 0));
            Assert.Equal(1, ds.Tables[0].Rows[0]["ID"]);
            con.Close();
        }

        [Fact]
        public void AttachWithDataAndLogFile()
        {
            string src = "Src" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TestServer.Execute(src, "CREATE TABLE T (ID int) INSERT INTO T VALUES (5)");
            // The folder name contains a space, so the attach has to handle a path with a space.
            string dir = Path.Combine(Path.GetTempPath(), "attach " + src);
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, src + ".mdf");
            // Copies the source database's data file into the folder as an .mdf for attaching.
            File.Copy(Path.Combine(TestServer.DataFolder, src + ".sqlite"), file);
            string db = "Att" + src;
            BaseDBCmd cmd = new BaseDBCmd();
            cmd.Open("127.0.0.1," + TestServer.Port, TestServer.User, TestServer.Password);
            // AddSQL attaches the file under a new database name with a log path in the same
            // folder. The query that follows reads 5 back from it.
            cmd.AddSQL(db, file, Path.Combine(dir, src + "_log.ldf"));
            Assert.Equal(5, Db.Open(TestServer.ConnectionString(db)).ExecuteScalar("SELECT ID FROM T"));
            // DelSQL removes the attached database before the folder is deleted.
            cmd.DelSQL(db);
            cmd.Close();
            Directory.Delete(dir, true);
        }
    }

    static class RowsExt
    {
        /// <summary>
        /// Yields the rows one by one so that DataRowCollection can be passed to Assert.Contains
        /// and Assert.Single as IEnumerable&lt;DataRow&gt;.
        /// </summary>
        public static IEnumerable<DataRow> Cast(this DataRowCollection rows) { foreach (DataRow r in rows) yield return r; }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using MinoDex.SubstrateLayer.DALayer;
using Xunit;

namespace Data.Tests
{
    /// <summary>004 BaseDBCon 经 SQL Server 替身</summary>
    public class BaseDBConTests
    {
        public BaseDBConTests() { Db.Use(); }

        [Fact]
        public void FillDataSetAndReaderWithAndWithoutParameters()
        {
            string name = "fill-" + Guid.NewGuid().ToString("N");
            string id = Db.Item(name);
            BaseDBCon con = Db.Open();
            DataSet ds = new DataSet();
            con.Fill("SELECT * FROM T_Item WHERE Name = @Name", ds, "T", new Hashtable { { "@Name", name } });
            Assert.Equal(id, ds.Tables[0].Rows[0]["ID"]);
            Assert.IsType<DateTime>(ds.Tables[0].Rows[0]["CreateDate"]);
            DataSet all = new DataSet();
            con.Fill("SELECT ID FROM T_Item", all, "T");
            Assert.Contains(all.Tables[0].Rows.Cast(), r => (string)r["ID"] == id);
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
            Assert.Equal(1, con.ExecuteNonQuery("UPDATE T_Item SET Hits = @Hits WHERE ID = @ID", new Hashtable { { "@Hits", 7 }, { "@ID", id } }));
            Assert.Equal(7, con.ExecuteScalar("SELECT Hits FROM T_Item WHERE ID = @ID", new Hashtable { { "@ID", id } }));
            Assert.Equal(1, con.ExecuteNonQuery("DELETE T_Item WHERE ID = '" + id + "'"));
            Assert.Equal(0, Convert.ToInt32(con.ExecuteScalar("SELECT COUNT(*) FROM T_Item WHERE ID = '" + id + "'")));
            con.Close();
        }

        [Fact]
        public void SharedTransactionCommits()
        {
            string id = Guid.NewGuid().ToString("N");
            BaseDBCon con = BaseDBCon.Instance(new BaseDBCon(Db.ConStr));
            con.ExecuteNonQuery("INSERT INTO T_Item (ID, Name) VALUES (@ID, N'tx')", new Hashtable { { "@ID", id } });
            Assert.Same(con, BaseDBCon.Instance(con));
            con.ExecuteNonQuery("UPDATE T_Item SET Hits = Hits + 1 WHERE ID = @ID", new Hashtable { { "@ID", id } });
            con.CommitTransaction();
            con.Close();
            Assert.Equal(1, Db.Scalar("SELECT Hits FROM T_Item WHERE ID = '" + id + "'"));
        }

        [Fact]
        public void SharedTransactionRollsBack()
        {
            string id = Guid.NewGuid().ToString("N");
            BaseDBCon con = BaseDBCon.Instance(new BaseDBCon(Db.ConStr));
            con.ExecuteNonQuery("INSERT INTO T_Item (ID, Name) VALUES (@ID, N'tx')", new Hashtable { { "@ID", id } });
            con.RollBackTransaction();
            con.Close();
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM T_Item WHERE ID = '" + id + "'"));
        }

        [Fact]
        public void FillPageQueryGivesCountAndPage()
        {
            string name = "page-" + Guid.NewGuid().ToString("N");
            for (int i = 0; i < 5; i++) Db.Item(name, "s" + i);
            BaseDBCon con = Db.Open();
            DataSet ds = new DataSet();
            Assert.Equal(5, con.FillPageQuery("SELECT ROW_NUMBER() OVER (ORDER BY SortCode) AS ROWNUM, SortCode FROM T_Item WHERE Name = @Name", ds, "Page",
                new Hashtable { { "@Name", name } }, "SortCode", 2, 2, PageQuery.OrderType.ASC));
            Assert.Equal(new[] { "s2", "s3" }, new[] { ds.Tables["Page"].Rows[0]["SortCode"], ds.Tables["Page"].Rows[1]["SortCode"] });
        }

        [Fact]
        public void ProcedureWithOutputParameter()
        {
            string name = "proc-" + Guid.NewGuid().ToString("N");
            Db.Item(name); Db.Item(name);
            BaseDBCon con = Db.Open();
            Hashtable outs = con.ExecuteProcedure("P_ItemCount", new List<ProcedureParam>
                { new ProcedureParam("@Name", name, ParameterDirection.Input), new ProcedureParam("@Total", 0, ParameterDirection.Output) });
            Assert.Equal(2, outs["@Total"]);
            List<ProcedureParam> prms = new List<ProcedureParam>
                { new ProcedureParam("@Name", name, ParameterDirection.Input), new ProcedureParam("@Total", 0, ParameterDirection.Output) };
            DataSet ds = con.FillProcedure("P_ItemCount", prms);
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
            XmlDocument doc = con.ExecuteXml(CommandType.Text, "SELECT Name, Hits FROM T_Item WHERE Name = @Name", new Hashtable { { "@Name", name } });
            con.Close();
            Assert.Equal("Results", doc.DocumentElement.Name);
            Assert.Equal(name, doc.SelectSingleNode("/Results/row/Name").InnerText);
        }
    }

    static class RowsExt
    {
        public static IEnumerable<DataRow> Cast(this DataRowCollection rows) { foreach (DataRow r in rows) yield return r; }
    }
}

// Stand-in for Microsoft SQL Server: one connection's work. Runs T-SQL batches, RPC calls and
// transactions on the SQLite file of the current database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class Scope
    {
        public Dictionary<string, object> Vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public IResultSink Sink;
        public string Sql;
    }

    public partial class SqlSession : IDisposable
    {
        readonly SqlEngine myEngine;
        public string Database;
        public SqlEngine Engine { get { return myEngine; } }
        SqliteConnection myConn;
        string myConnDb;
        int myConnGen;
        int myTranCount;
        long myTranId;
        static long ourTranId;

        public SqlSession(SqlEngine engine, string database)
        {
            myEngine = engine;
            Database = database;
        }

        public void Dispose()
        {
            if (myConn != null) { try { myConn.Close(); } catch { } myConn = null; }
        }

        public static void EnsureMeta(SqliteConnection c)
        {
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS __tds_objects(object_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT COLLATE NOCASE, type TEXT, parent TEXT COLLATE NOCASE, definition TEXT, create_date TEXT, modify_date TEXT);" +
                    "CREATE TABLE IF NOT EXISTS __tds_meta(kind TEXT, tbl TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, name TEXT, value TEXT, extra TEXT);" +
                    "INSERT INTO sqlite_sequence(name, seq) SELECT '__tds_objects', 245575000 WHERE NOT EXISTS (SELECT 1 FROM sqlite_sequence WHERE name = '__tds_objects');";
                cmd.ExecuteNonQuery();
            }
        }

        public SqliteConnection C
        {
            get
            {
                int gen = myEngine.Generation(Database);
                if (myConn != null && (myConnDb != Database || myConnGen != gen))
                {
                    // A drop, restore or attach that bumps the generation closes the connection
                    // and zeroes the transaction count without a TranEnd notice, while SQL Server
                    // refuses to drop or restore a database that is in use.
                    if (myTranCount > 0 && myConnDb == Database) { myTranCount = 0; }
                    myConn.Close(); myConn = null;
                }
                if (myConn == null)
                {
                    string real = myEngine.FindDatabase(Database);
                    if (real == null) throw new TSqlException(911, 16, "Database '" + Database + "' does not exist. Make sure that the name is entered correctly.");
                    myConn = new SqliteConnection("Data Source=" + myEngine.FileOf(real));
                    myConn.Open();
                    myConnDb = Database; myConnGen = gen;
                    // A locked file makes a statement wait about ten seconds and then fail, unlike
                    // SQL Server, whose default LOCK_TIMEOUT of -1 waits with no limit.
                    using (SqliteCommand cmd = myConn.CreateCommand()) { cmd.CommandText = "PRAGMA busy_timeout = 10000"; cmd.ExecuteNonQuery(); }
                    EnsureMeta(myConn);
                }
                return myConn;
            }
        }

        public int Run(string sql, params object[] args)
        {
            using (SqliteCommand cmd = C.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, ToSqlite(args[i])));
                try { return cmd.ExecuteNonQuery(); }
                catch (SqliteException e) { throw Translate(e); }
            }
        }

        public List<object[]> Rows(string sql, params object[] args)
        {
            List<object[]> r = new List<object[]>();
            using (SqliteCommand cmd = C.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, ToSqlite(args[i])));
                try
                {
                    using (SqliteDataReader rd = cmd.ExecuteReader())
                        while (rd.Read())
                        {
                            object[] row = new object[rd.FieldCount];
                            for (int k = 0; k < row.Length; k++) row[k] = RawValue(rd, k);
                            r.Add(row);
                        }
                }
                catch (SqliteException e) { throw Translate(e); }
            }
            return r;
        }

        public static object ToSqlite(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return SqlFunctions.Format((DateTime)v);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is Guid) return v.ToString().ToUpperInvariant();
            // decimal and money values become double, so values beyond about 15 significant digits
            // lose precision, unlike SQL Server, which keeps decimal exact up to 38 digits.
            if (v is decimal) return (double)(decimal)v;
            if (v is float) return (double)(float)v;
            if (v is byte || v is short || v is sbyte || v is ushort || v is uint) return Convert.ToInt64(v);
            if (v is char) return v.ToString();
            return v;
        }

        static object RawValue(SqliteDataReader rd, int k)
        {
            try { return rd.GetValue(k); }
            catch (Exception)
            {
                try { return rd.GetString(k); } catch (Exception) { return DBNull.Value; }
            }
        }

        public static TSqlException Translate(SqliteException e)
        {
            string m = e.Message.Replace("SQLite error", "").Trim();
            int nl = m.IndexOf('\n');
            string msg = nl >= 0 ? m.Substring(nl + 1).Trim() : m;
            if (msg.Length == 0) msg = m;
            if (msg.StartsWith("no such table:")) return new TSqlException(208, 16, "Invalid object name '" + msg.Substring(14).Trim().Replace("main.", "") + "'.");
            if (msg.StartsWith("no such column:")) return new TSqlException(207, 16, "Invalid column name '" + msg.Substring(15).Trim() + "'.");
            // Every uniqueness failure becomes error 2627 with PRIMARY KEY wording, while SQL
            // Server names UNIQUE KEY constraints in its 2627 message and reports unique indexes
            // as error 2601.
            if (msg.StartsWith("UNIQUE constraint failed") || msg.Contains("PRIMARY KEY must be unique") || msg.Contains("is not unique"))
                return new TSqlException(2627, 14, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key. (" + msg + ")");
            if (msg.StartsWith("NOT NULL constraint failed") || msg.Contains("may not be NULL"))
                return new TSqlException(515, 16, "Cannot insert the value NULL into column '" + msg.Substring(msg.LastIndexOf('.') + 1).Trim() + "'; column does not allow nulls. INSERT fails.");
            if (msg.StartsWith("table") && msg.Contains("already exists"))
                return new TSqlException(2714, 16, "There is already an object named '" + msg.Split(' ')[1].Trim('"') + "' in the database.");
            if (msg.StartsWith("no such function:")) return new TSqlException(195, 15, "'" + msg.Substring(17).Trim() + "' is not a recognized built-in function name.");
            if (msg.Contains("syntax error")) return new TSqlException(102, 15, "Incorrect syntax: " + msg);
            // Any other SQLite error comes back as number 50000 carrying the SQLite message text,
            // not a SQL Server error number.
            return new TSqlException(50000, 16, msg);
        }

        // ---------- transactions ----------
        public void BeginTran(IResultSink sink)
        {
            if (myTranCount == 0)
            {
                Run("BEGIN");
                myTranId = System.Threading.Interlocked.Increment(ref ourTranId);
                sink.TranBegin(myTranId);
            }
            myTranCount++;
        }

        public void CommitTran(IResultSink sink)
        {
            if (myTranCount == 0) throw new TSqlException(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            myTranCount--;
            if (myTranCount == 0)
            {
                Run("COMMIT");
                sink.TranEnd(true, myTranId);
            }
        }

        public void RollbackTran(IResultSink sink)
        {
            if (myTranCount == 0) throw new TSqlException(3903, 16, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            myTranCount = 0;
            Run("ROLLBACK");
            sink.TranEnd(false, myTranId);
        }

        public void Reset(string database)
        {
            if (myTranCount > 0)
            {
                myTranCount = 0;
                try { Run("ROLLBACK"); } catch (Exception) { }
            }
            Database = database;
        }

        // ---------- batches ----------
        public void ExecuteBatch(string sql, Scope scope, IResultSink sink)
        {
            if (scope == null) scope = new Scope();
            scope.Sink = sink;
            scope.Sql = sql;
            List<Node> nodes = new BatchParser(sql).Parse();
            foreach (Node n in nodes) Exec(n, scope);
        }

        public int ExecuteRpc(string proc, List<RpcParam> prms, IResultSink sink)
        {
            string p = proc.Trim();
            string[] parts = p.Split('.');
            p = parts[parts.Length - 1].Trim('[', ']');
            if (p.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                if (prms.Count == 0) throw new TSqlException(201, 16, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                Scope sc = new Scope();
                for (int i = 2; i < prms.Count; i++) SetVar(sc, prms[i].Name, prms[i].Value, null);
                DeclTypes(sc, prms.Count > 1 ? Convert.ToString(prms[1].Value) : "");
                ExecuteBatch(Convert.ToString(prms[0].Value), sc, sink);
                for (int i = 2; i < prms.Count; i++) if (prms[i].IsOutput) prms[i].Value = sc.Vars[prms[i].Name];
                return 0;
            }
            List<ProcArg> args = prms.Select(x => new ProcArg { Name = x.Name, Value = x.Value, Output = x.IsOutput }).ToList();
            int status = CallProc(p, args, sink);
            for (int i = 0; i < prms.Count; i++) if (prms[i].IsOutput) prms[i].Value = args[i].Value;
            return status;
        }

        void DeclTypes(Scope sc, string defs)
        {
            if (string.IsNullOrEmpty(defs)) return;
            List<Tok> t = Lexer.Lex(defs);
            foreach (List<Tok> d in Rewriter.SplitCommas(t, 0, t.Count))
                if (d.Count > 1 && d[0].Kind == TK.Var) sc.Types[d[0].Text] = d[1].Text.ToLowerInvariant();
        }

        void Exec(Node n, Scope sc)
        {
            if (n is BlockNode)
            {
                foreach (Node x in ((BlockNode)n).Items) Exec(x, sc);
            }
            else if (n is IfNode)
            {
                IfNode f = (IfNode)n;
                if (Cond(f.Cond, sc)) { if (f.Then != null) Exec(f.Then, sc); }
                else if (f.Else != null) Exec(f.Else, sc);
            }
            else Statement((StmtNode)n, sc);
        }

        public bool Cond(List<Tok> cond, Scope sc)
        {
            Rewriter rw = NewRewriter(sc);
            string sql = "SELECT CASE WHEN " + rw.Rewrite(cond) + " THEN 1 ELSE 0 END";
            object v = Scalar(sql, rw, sc);
            return Convert.ToInt64(v) == 1;
        }

        public Rewriter NewRewriter(Scope sc)
        {
            Rewriter rw = new Rewriter(this);
            rw.IsStringVar = name =>
            {
                string ty;
                if (sc.Types.TryGetValue(name, out ty)) return ty.Contains("char") || ty.Contains("text");
                object v;
                return sc.Vars.TryGetValue(name, out v) && v is string;
            };
            return rw;
        }

        SqliteCommand Command(string sql, Rewriter rw, Scope sc)
        {
            if (rw.Catalog.Count > 0) Catalog.Materialize(this, rw.Catalog);
            SqliteCommand cmd = C.CreateCommand();
            cmd.CommandText = sql;
            foreach (string v in rw.Vars)
            {
                object val;
                if (!sc.Vars.TryGetValue(v, out val))
                    throw new TSqlException(137, 15, "Must declare the scalar variable \"" + v + "\".");
                cmd.Parameters.Add(new SqliteParameter(v, ToSqlite(val)));
            }
            return cmd;
        }

        public object Scalar(string sql, Rewriter rw, Scope sc)
        {
            ResultSet rs = Query(sql, rw, sc);
            return rs.Rows.Count == 0 ? DBNull.Value : rs.Rows[0][0];
        }

        public ResultSet Query(string sql, Rewriter rw, Scope sc)
        {
            using (SqliteCommand cmd = Command(sql, rw, sc))
            {
                try
                {
                    using (SqliteDataReader rd = cmd.ExecuteReader())
                    {
                        ResultSet rs = Read(rd);
                        return rs;
                    }
                }
                catch (SqliteException e) { throw Translate(e); }
            }
        }

        public int NonQuery(string sql, Rewriter rw, Scope sc)
        {
            using (SqliteCommand cmd = Command(sql, rw, sc))
            {
                try { return cmd.ExecuteNonQuery(); }
                catch (SqliteException e) { throw Translate(e); }
            }
        }

        static bool IsName(string s)
        {
            if (string.IsNullOrEmpty(s) || char.IsDigit(s[0])) return false;
            foreach (char c in s) if (!(char.IsLetterOrDigit(c) || c == '_' || c == ' ' || c == '#' || c == '@' || c == '$' || c == '-')) return false;
            return true;
        }

        public static string MapType(string decl)
        {
            string d = (decl ?? "").ToLowerInvariant();
            if (d == "") return "";
            if (d.StartsWith("bigint")) return "bigint";
            if (d.StartsWith("bit")) return "bit";
            if (d.Contains("int")) return "int";
            if (d.StartsWith("float") || d.StartsWith("real") || d.StartsWith("double")) return "float";
            if (d.StartsWith("money") || d.StartsWith("smallmoney")) return "decimal(19,4)";
            if (d.StartsWith("decimal") || d.StartsWith("numeric")) return d.Contains("(") ? "decimal" + d.Substring(d.IndexOf('(')) : "decimal(18,0)";
            // date, time, smalldatetime, datetime2 and datetimeoffset all map to datetime here,
            // while SQL Server keeps them as separate types with their own ranges and precision.
            if (d.Contains("date") || d.StartsWith("time")) return "datetime";
            if (d.StartsWith("uniqueidentifier")) return "uniqueidentifier";
            if (d.Contains("binary") || d == "image" || d == "blob" || d == "timestamp" || d == "rowversion") return "varbinary";
            return "nvarchar";
        }

        public static ResultSet Read(SqliteDataReader rd)
        {
            ResultSet rs = new ResultSet();
            int n = rd.FieldCount;
            for (int i = 0; i < n; i++)
            {
                string name = rd.GetName(i);
                string decl = "";
                try { decl = rd.GetDataTypeName(i); } catch (Exception) { }
                if (decl == "" && !IsName(name)) name = "";
                rs.Names.Add(name);
                rs.Types.Add(MapType(decl));
            }
            while (rd.Read())
            {
                object[] row = new object[n];
                for (int i = 0; i < n; i++) row[i] = RawValue(rd, i);
                rs.Rows.Add(row);
            }
            for (int i = 0; i < n; i++) Normalize(rs, i);
            return rs;
        }

        static readonly System.Text.RegularExpressions.Regex DateRe = new System.Text.RegularExpressions.Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d+)?$");

        static void Normalize(ResultSet rs, int c)
        {
            string t = rs.Types[c];
            if (t == "")
            {
                // 表达式列: 由值推断类型
                bool any = false, allInt = true, allNum = true, allDate = true, allBool = true, allBlob = true;
                bool big = false;
                foreach (object[] r in rs.Rows)
                {
                    object v = r[c];
                    if (v == null || v is DBNull) continue;
                    any = true;
                    bool isInt = v is long || v is int || v is short || v is byte;
                    if (isInt) { long l = Convert.ToInt64(v); if (l > int.MaxValue || l < int.MinValue) big = true; }
                    if (!isInt) allInt = false;
                    if (!(isInt || v is double || v is decimal || v is float)) allNum = false;
                    if (!(v is DateTime || (v is string && DateRe.IsMatch((string)v)))) allDate = false;
                    if (!(v is bool)) allBool = false;
                    if (!(v is byte[])) allBlob = false;
                }
                t = !any ? "int" : allBool ? "bit" : allInt ? (big ? "bigint" : "int") : allNum ? "float" : allDate ? "datetime" : allBlob ? "varbinary" : "nvarchar";
                if (!any && rs.Rows.Count > 0) t = "nvarchar";
            }
            foreach (object[] r in rs.Rows)
            {
                object v = r[c];
                if (v == null || v is DBNull) { r[c] = DBNull.Value; continue; }
                object nv;
                if (!Coerce(t, v, out nv)) { t = "nvarchar"; break; }
                r[c] = nv;
            }
            if (t == "nvarchar")
                foreach (object[] r in rs.Rows)
                {
                    object v = r[c];
                    if (v == null || v is DBNull) continue;
                    if (v is DateTime) r[c] = SqlFunctions.Format((DateTime)v);
                    else if (v is byte[]) r[c] = Encoding.UTF8.GetString((byte[])v);
                    else if (v is double) r[c] = ((double)v).ToString("R", CultureInfo.InvariantCulture);
                    else if (v is Guid) r[c] = v.ToString().ToUpperInvariant();
                    else r[c] = Convert.ToString(v, CultureInfo.InvariantCulture);
                }
            rs.Types[c] = t;
        }

        public static bool Coerce(string t, object v, out object nv)
        {
            nv = v;
            try
            {
                switch (t)
                {
                    case "int":
                        {
                            if (v is bool) { nv = (bool)v ? 1 : 0; return true; }
                            if (v is string) { long l; if (!long.TryParse((string)v, out l)) return false; v = l; }
                            if (v is double) { double d = (double)v; if (d != Math.Floor(d)) return false; }
                            long x = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                            if (x > int.MaxValue || x < int.MinValue) return false;
                            nv = (int)x; return true;
                        }
                    case "bigint":
                        if (v is string) { long l; if (!long.TryParse((string)v, out l)) return false; nv = l; return true; }
                        nv = Convert.ToInt64(v, CultureInfo.InvariantCulture); return true;
                    case "bit":
                        if (v is string) { string s = ((string)v).Trim().ToLowerInvariant(); if (s == "true" || s == "1") nv = true; else if (s == "false" || s == "0") nv = false; else return false; return true; }
                        nv = Convert.ToBoolean(v, CultureInfo.InvariantCulture); return true;
                    case "float":
                        if (v is string) { double d; if (!double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false; nv = d; return true; }
                        nv = Convert.ToDouble(v, CultureInfo.InvariantCulture); return true;
                    case "datetime":
                        { DateTime d; if (!SqlFunctions.TryDate(v, out d)) return false; nv = d; return true; }
                    case "uniqueidentifier":
                        { if (v is Guid) return true; Guid g; if (!Guid.TryParse(v.ToString(), out g)) return false; nv = g; return true; }
                    case "varbinary":
                        if (v is byte[]) return true;
                        if (v is string) { nv = Encoding.UTF8.GetBytes((string)v); return true; }
                        return false;
                    case "nvarchar":
                        return true;
                    default:
                        if (t.StartsWith("decimal"))
                        {
                            if (v is string) { decimal d; if (!decimal.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false; nv = d; return true; }
                            nv = Convert.ToDecimal(v, CultureInfo.InvariantCulture); return true;
                        }
                        return true;
                }
            }
            catch (Exception) { return false; }
        }

        // ---------- variables ----------
        public void SetVar(Scope sc, string name, object value, string type)
        {
            if (type != null) sc.Types[name] = type;
            string ty;
            sc.Types.TryGetValue(name, out ty);
            if (value != null && !(value is DBNull) && ty != null)
            {
                string m = MapType(ty);
                object nv;
                if (m != "" && Coerce(m, value, out nv)) value = nv;
                if (m == "nvarchar" && !(value is string)) value = value is DateTime ? SqlFunctions.Format((DateTime)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            sc.Vars[name] = value ?? DBNull.Value;
        }

        public object Eval(List<Tok> expr, Scope sc)
        {
            Rewriter rw = NewRewriter(sc);
            return Scalar("SELECT " + rw.Rewrite(expr), rw, sc);
        }

        public string IdentCurrentSql(string nameExpr)
        {
            // A table with no sqlite_sequence row gives NULL, unlike SQL Server's IDENT_CURRENT,
            // which returns the identity seed for an identity table that has never had a row
            // inserted.
            return "(SELECT seq FROM sqlite_sequence WHERE name = T_OBJNAME(" + nameExpr + ") COLLATE NOCASE)";
        }
    }

    public class ProcArg
    {
        public string Name;
        public object Value;
        public bool Output;
    }
}

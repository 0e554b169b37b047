// Stand-in for Microsoft SQL Server: CREATE/ALTER/DROP of tables, views, procedures, functions
// and databases, kept in SQLite with the SQL Server facts (types, identity, defaults,
// key names, definitions) in the tables __tds_objects and __tds_meta.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public class ColDef
    {
        public string Name, Type, Default, DefaultName;
        public bool NotNull, Identity;
        public long Seed = 1, Incr = 1;
    }

    public partial class SqlSession
    {
        string NowText() { return SqlFunctions.Format(DateTime.Now); }

        void Create(List<Tok> t, StmtNode n, Scope sc)
        {
            Tok k = t[1];
            string def = sc.Sql.Substring(n.Start, n.End - n.Start).Trim();
            if (k.Is("TABLE")) { CreateTable(t, sc); return; }
            if (k.Is("VIEW")) { View(t, def, sc, false); return; }
            if (k.Is("PROCEDURE") || k.Is("PROC") || k.Is("FUNCTION")) { Module(t, def, false); return; }
            if (k.Is("DATABASE"))
            {
                string name = t[2].Text;
                if (t.Any(x => x.Is("ATTACH")))
                {
                    int f = t.FindIndex(x => x.Is("FILENAME"));
                    if (f < 0 || f + 2 >= t.Count) Syntax(t[t.Count - 1]);
                    myEngine.Attach(name, t[f + 2].Text);
                }
                else myEngine.CreateDatabase(name);
                sc.Sink.Done(0, false, 0);
                return;
            }
            Syntax(k);
        }

        void Alter(List<Tok> t, StmtNode n, Scope sc)
        {
            Tok k = t[1];
            string def = sc.Sql.Substring(n.Start, n.End - n.Start).Trim();
            if (k.Is("TABLE")) { AlterTable(t, sc); return; }
            if (k.Is("VIEW")) { View(t, def, sc, true); return; }
            if (k.Is("PROCEDURE") || k.Is("PROC") || k.Is("FUNCTION")) { Module(t, def, true); return; }
            Syntax(k);
        }

        static string ModuleType(List<Tok> t)
        {
            if (t[1].Is("PROCEDURE") || t[1].Is("PROC")) return "P";
            int r = t.FindIndex(x => x.Is("RETURNS"));
            if (r >= 0 && r + 1 < t.Count && t[r + 1].Is("TABLE")) return "IF";
            if (r >= 0 && r + 2 < t.Count && t[r + 1].Kind == TK.Var && t[r + 2].Is("TABLE")) return "TF";
            return "FN";
        }

        /// <summary>
        /// Procedure and function bodies are stored only as text in __tds_objects, with no parse or
        /// check of the body. SQL Server compiles the body at CREATE or ALTER and rejects one with
        /// syntax errors.
        /// </summary>
        void Module(List<Tok> t, string def, bool alter)
        {
            int i = 2;
            string name = ObjName(t, ref i);
            string type = ModuleType(t);
            if (alter)
            {
                if (Run("UPDATE __tds_objects SET definition = @p0, modify_date = @p1, type = @p2 WHERE name = @p3 AND type IN ('P','FN','TF','IF')", def, NowText(), type, name) == 0)
                    throw new TSqlException(208, 16, "Invalid object name '" + name + "'.");
                return;
            }
            if (ObjectExists(name)) throw new TSqlException(2714, 16, "There is already an object named '" + name + "' in the database.");
            Run("INSERT INTO __tds_objects(name, type, parent, definition, create_date, modify_date) VALUES (@p0, @p1, '', @p2, @p3, @p3)", name, type, def, NowText());
        }

        void View(List<Tok> t, string def, Scope sc, bool alter)
        {
            int i = 2;
            string name = ObjName(t, ref i);
            string cols = "";
            if (i < t.Count && t[i].IsOp("("))
            {
                int j = Rewriter.Match(t, i);
                cols = "(" + string.Join(",", Rewriter.SplitCommas(t, i + 1, j).Select(c => Rewriter.Q(c[0].Text))) + ")";
                i = j + 1;
            }
            while (i < t.Count && !t[i].Is("AS")) i++;
            if (i >= t.Count) Syntax(t[t.Count - 1]);
            Rewriter rw = NewRewriter(sc);
            string select = rw.Range(t, i + 1, t.Count);
            bool exists = Rows("SELECT 1 FROM sqlite_master WHERE type = 'view' AND name = @p0 COLLATE NOCASE", name).Any();
            if (alter && !exists) throw new TSqlException(208, 16, "Invalid object name '" + name + "'.");
            if (!alter && ObjectExists(name)) throw new TSqlException(2714, 16, "There is already an object named '" + name + "' in the database.");
            if (alter) Run("DROP VIEW " + Rewriter.Q(name));
            Run("CREATE VIEW " + Rewriter.Q(name) + cols + " AS " + select);
            if (Run("UPDATE __tds_objects SET definition = @p0, modify_date = @p1 WHERE name = @p2 AND type = 'V'", def, NowText(), name) == 0)
                Run("INSERT INTO __tds_objects(name, type, parent, definition, create_date, modify_date) VALUES (@p0, 'V', '', @p1, @p2, @p2)", name, def, NowText());
        }

        // ---------- tables ----------
        static string TypeText(List<Tok> p, ref int k)
        {
            StringBuilder sb = new StringBuilder(p[k].Text.ToLowerInvariant());
            k++;
            if (k < p.Count && p[k].Is("VARYING")) { sb.Append(" varying"); k++; }
            if (k < p.Count && p[k].IsOp("("))
            {
                sb.Append('(');
                int j = Rewriter.Match(p, k);
                for (int m = k + 1; m < j; m++) sb.Append(p[m].Is("MAX") ? "max" : p[m].Text);
                sb.Append(')');
                k = j + 1;
            }
            return sb.ToString();
        }

        static string DefaultText(List<Tok> p, ref int k, string sql)
        {
            int s = k;
            if (p[k].IsOp("(")) k = Rewriter.Match(p, k) + 1;
            else if (p[k].IsOp("-") || p[k].IsOp("+")) k += 2;
            else if (p[k].Kind == TK.Word && k + 1 < p.Count && p[k + 1].IsOp("(")) k = Rewriter.Match(p, k + 1) + 1;
            else k++;
            string text = sql.Substring(p[s].Pos, p[k - 1].End - p[s].Pos).Trim();
            // SQL Server 保存的形式: ((0)), (getdate()), (N'x')
            string inner = text;
            while (inner.StartsWith("(") && inner.EndsWith(")")) inner = inner.Substring(1, inner.Length - 2).Trim();
            double d;
            if (double.TryParse(inner, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return "((" + inner + "))";
            return "(" + inner + ")";
        }

        static ColDef ParseColumn(List<Tok> p, string sql, string table, ref List<string> pk, ref string pkName)
        {
            ColDef c = new ColDef { Name = p[0].Text };
            int k = 1;
            if (k >= p.Count) Syntax(p[0]);
            if (p[k].Is("AS")) throw new TSqlException(50000, 16, "computed columns are not supported by this server");
            c.Type = TypeText(p, ref k);
            string cname = null;
            // Column options other than IDENTITY, NULL, NOT NULL, a CONSTRAINT name, PRIMARY KEY
            // and DEFAULT end in a syntax error. SQL Server also accepts UNIQUE, CHECK,
            // REFERENCES, COLLATE and others at this point.
            while (k < p.Count)
            {
                Tok x = p[k];
                if (x.Is("IDENTITY"))
                {
                    c.Identity = true; c.NotNull = true; k++;
                    if (k < p.Count && p[k].IsOp("("))
                    {
                        int j = Rewriter.Match(p, k);
                        List<List<Tok>> a = Rewriter.SplitCommas(p, k + 1, j);
                        c.Seed = long.Parse(string.Join("", a[0].Select(z => z.Text)), CultureInfo.InvariantCulture);
                        if (a.Count > 1) c.Incr = long.Parse(string.Join("", a[1].Select(z => z.Text)), CultureInfo.InvariantCulture);
                        k = j + 1;
                    }
                }
                else if (x.Is("NOT") && k + 1 < p.Count && p[k + 1].Is("NULL")) { c.NotNull = true; k += 2; }
                else if (x.Is("NULL")) k++;
                else if (x.Is("CONSTRAINT")) { cname = p[k + 1].Text; k += 2; }
                else if (x.Is("PRIMARY"))
                {
                    pk = new List<string> { c.Name }; pkName = cname; c.NotNull = true; k += 2;
                    while (k < p.Count && (p[k].Is("CLUSTERED") || p[k].Is("NONCLUSTERED") || p[k].Is("ASC") || p[k].Is("DESC"))) k++;
                }
                else if (x.Is("DEFAULT")) { k++; c.Default = DefaultText(p, ref k, sql); c.DefaultName = cname ?? "DF_" + table + "_" + c.Name; }
                else Syntax(x);
            }
            return c;
        }

        static List<string> KeyCols(List<Tok> p, ref int k)
        {
            while (k < p.Count && !p[k].IsOp("(")) k++;
            int j = Rewriter.Match(p, k);
            List<string> r = Rewriter.SplitCommas(p, k + 1, j).Select(c => c[0].Text).ToList();
            k = j + 1;
            return r;
        }

        /// <summary>表约束 [CONSTRAINT x] PRIMARY KEY [CLUSTERED] (列, ..)</summary>
        static void TableConstraint(List<Tok> d, ref List<string> pk, ref string pkName)
        {
            int k = 0;
            string cname = null;
            if (d[0].Is("CONSTRAINT") && d.Count > 1) { cname = d[1].Text; k = 2; }
            // Only PRIMARY KEY table constraints are accepted. UNIQUE, FOREIGN KEY and CHECK table
            // constraints, which SQL Server allows, give a syntax error.
            if (k >= d.Count || !d[k].Is("PRIMARY")) Syntax(k < d.Count ? d[k] : d[d.Count - 1]);
            k += 2; pk = KeyCols(d, ref k); pkName = cname;
        }

        void CreateTable(List<Tok> t, Scope sc)
        {
            int i = 2;
            string name = ObjName(t, ref i);
            if (ObjectExists(name)) throw new TSqlException(2714, 16, "There is already an object named '" + name + "' in the database.");
            if (i >= t.Count || !t[i].IsOp("(")) Syntax(i < t.Count ? t[i] : t[t.Count - 1]);
            int j = Rewriter.Match(t, i);
            List<ColDef> cols = new List<ColDef>();
            List<string> pk = null; string pkName = null;
            foreach (List<Tok> d in Rewriter.SplitCommas(t, i + 1, j))
            {
                if (d.Count == 0) continue;
                if (d[0].Is("CONSTRAINT") || d[0].Is("PRIMARY")) TableConstraint(d, ref pk, ref pkName);
                else cols.Add(ParseColumn(d, sc.Sql, name, ref pk, ref pkName));
            }
            BuildTable(name, cols, pk, pkName, false);
            sc.Sink.Done(0, false, 0);
        }

        static bool IsText(string type)
        {
            string b = type.Split('(')[0];
            return b.Contains("char") || b.Contains("text") || b == "xml" || b == "sysname";
        }

        /// <summary>按列定义建表 (新建或重建), 并记下 SQL Server 的列信息</summary>
        void BuildTable(string name, List<ColDef> cols, List<string> pk, string pkName, bool rebuild)
        {
            if (cols.Count == 0) throw new TSqlException(102, 15, "Incorrect syntax near ')'.");
            string target = rebuild ? "__tds_rebuild" : name;
            if (!rebuild) { BuildTableCore(name, target, cols, pk, pkName, false); return; }
            Run("SAVEPOINT tds_rebuild");
            try
            {
                BuildTableCore(name, target, cols, pk, pkName, true);
                Run("RELEASE tds_rebuild");
            }
            catch (Exception)
            {
                Run("ROLLBACK TO tds_rebuild");
                Run("RELEASE tds_rebuild");
                throw;
            }
        }

        void BuildTableCore(string name, string target, List<ColDef> cols, List<string> pk, string pkName, bool rebuild)
        {
            ColDef idc = cols.FirstOrDefault(c => c.Identity);
            bool idPk = idc != null && pk != null && pk.Count == 1 && pk[0].Equals(idc.Name, StringComparison.OrdinalIgnoreCase);
            StringBuilder sb = new StringBuilder("CREATE TABLE " + Rewriter.Q(target) + " (");
            for (int k = 0; k < cols.Count; k++)
            {
                ColDef c = cols[k];
                if (k > 0) sb.Append(", ");
                sb.Append(Rewriter.Q(c.Name)).Append(' ');
                // When the identity column is also the only key column, it becomes SQLite's
                // AUTOINCREMENT rowid, which counts up by one from the stored sequence value
                // rather than by the IDENTITY increment as SQL Server does. For IDENTITY(100,5)
                // the sequence is set to 95 further down, so the first row gets 96 rather than
                // 100.
                if (c.Identity && idPk) { sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT"); continue; }
                sb.Append(c.Type.Replace("(max)", "(-1)").Replace(" ", "_"));
                if (c.NotNull && !c.Identity) sb.Append(" NOT NULL");
                if (c.Default != null)
                {
                    Rewriter rw = new Rewriter(this);
                    sb.Append(" DEFAULT (").Append(rw.Rewrite(Lexer.Lex(c.Default))).Append(')');
                }
                if (IsText(c.Type)) sb.Append(" COLLATE NOCASE");
            }
            if (pk != null && !idPk) sb.Append(", PRIMARY KEY (" + string.Join(",", pk.Select(Rewriter.Q)) + ")");
            sb.Append(')');
            Run(sb.ToString());
            if (rebuild)
            {
                List<string> old = Rows("SELECT name FROM pragma_table_info(@p0)", name).Select(r => r[0].ToString()).ToList();
                string common = string.Join(",", cols.Where(c => old.Any(o => o.Equals(c.Name, StringComparison.OrdinalIgnoreCase))).Select(c => Rewriter.Q(c.Name)));
                object seq = Rows("SELECT seq FROM sqlite_sequence WHERE name = @p0 COLLATE NOCASE", name).Select(r => r[0]).FirstOrDefault();
                if (common.Length > 0) Run("INSERT INTO " + Rewriter.Q(target) + " (" + common + ") SELECT " + common + " FROM " + Rewriter.Q(name));
                Run("PRAGMA legacy_alter_table = ON");
                Run("DROP TABLE " + Rewriter.Q(name));
                Run("ALTER TABLE " + Rewriter.Q(target) + " RENAME TO " + Rewriter.Q(name));
                Run("PRAGMA legacy_alter_table = OFF");
                Run("DELETE FROM sqlite_sequence WHERE name = @p0 COLLATE NOCASE", name);
                if (seq != null && idc != null) Run("INSERT INTO sqlite_sequence(name, seq) VALUES (@p0, @p1)", name, seq);
                Run("DELETE FROM __tds_meta WHERE kind IN ('identity','default','pk') AND tbl = @p0", name);
            }
            else Run("DELETE FROM __tds_meta WHERE tbl = @p0", name);
            if (idc != null)
            {
                Run("INSERT INTO __tds_meta(kind, tbl, col, name, value, extra) VALUES ('identity', @p0, @p1, '', @p2, @p3)", name, idc.Name, idc.Type, idc.Seed + "," + idc.Incr);
                if (!Rows("SELECT 1 FROM sqlite_sequence WHERE name = @p0 COLLATE NOCASE", name).Any())
                    Run("INSERT INTO sqlite_sequence(name, seq) VALUES (@p0, @p1)", name, idc.Seed - idc.Incr);
                if (!idPk)
                    Run("CREATE TRIGGER " + Rewriter.Q("__tds_id_" + name) + " AFTER INSERT ON " + Rewriter.Q(name) + " WHEN NEW." + Rewriter.Q(idc.Name) + " IS NULL BEGIN " +
                        "UPDATE sqlite_sequence SET seq = seq + " + idc.Incr + " WHERE name = " + Rewriter.Lit(name) + "; " +
                        "UPDATE " + Rewriter.Q(name) + " SET " + Rewriter.Q(idc.Name) + " = (SELECT seq FROM sqlite_sequence WHERE name = " + Rewriter.Lit(name) + ") WHERE rowid = NEW.rowid; END");
            }
            // SQL Server 把写入 bit 列的 'TRUE'/'FALSE' (不分大小写) 存为 1/0, 写入日期列的 '' 存为 1900-01-01
            List<string> tests = new List<string>(), sets = new List<string>();
            foreach (ColDef c in cols)
            {
                string v = "NEW." + Rewriter.Q(c.Name), type = MapType(c.Type), test = null, value = null;
                if (type == "bit") { test = "lower(trim(" + v + ")) IN ('true','false')"; value = "lower(trim(" + v + ")) = 'true'"; }
                if (type == "datetime") { test = "trim(" + v + ") = ''"; value = Rewriter.Lit(SqlFunctions.Format(new DateTime(1900, 1, 1))); }
                if (test == null) continue;
                tests.Add(test);
                sets.Add(Rewriter.Q(c.Name) + " = CASE WHEN " + test + " THEN " + value + " ELSE " + v + " END");
            }
            if (tests.Count > 0)
                foreach (string when in new[] { "INSERT", "UPDATE" })
                    Run("CREATE TRIGGER " + Rewriter.Q("__tds_cv_" + when + "_" + name) + " AFTER " + when + " ON " + Rewriter.Q(name) + " WHEN " + string.Join(" OR ", tests) +
                        " BEGIN UPDATE " + Rewriter.Q(name) + " SET " + string.Join(", ", sets) + " WHERE rowid = NEW.rowid; END");
            foreach (ColDef c in cols.Where(c => c.Default != null))
                Run("INSERT INTO __tds_meta(kind, tbl, col, name, value) VALUES ('default', @p0, @p1, @p2, @p3)", name, c.Name, c.DefaultName, c.Default);
            if (pk != null)
                Run("INSERT INTO __tds_meta(kind, tbl, col, name, value) VALUES ('pk', @p0, '', @p1, @p2)", name, pkName ?? "PK_" + name, string.Join(",", pk));
            if (!rebuild && !Rows("SELECT 1 FROM __tds_objects WHERE name = @p0 AND type = 'U'", name).Any())
                Run("INSERT INTO __tds_objects(name, type, parent, definition, create_date, modify_date) VALUES (@p0, 'U', '', NULL, @p1, @p1)", name, NowText());
            if (rebuild) Run("UPDATE __tds_objects SET modify_date = @p1 WHERE name = @p0 AND type = 'U'", name, NowText());
        }

        /// <summary>读出表的列定义 (SQLite 的列 + 记下的 SQL Server 信息)</summary>
        public List<ColDef> LoadColumns(string table, out List<string> pk, out string pkName)
        {
            List<ColDef> cols = new List<ColDef>();
            List<object[]> info = Rows("SELECT name, type, \"notnull\", dflt_value, pk FROM pragma_table_info(@p0) ORDER BY cid", table);
            List<object[]> meta = Rows("SELECT kind, col, name, value, extra FROM __tds_meta WHERE tbl = @p0 AND kind IN ('identity','default','pk')", table);
            SortedDictionary<long, string> pkc = new SortedDictionary<long, string>();
            foreach (object[] r in info)
            {
                ColDef c = new ColDef { Name = r[0].ToString(), Type = (r[1] ?? "").ToString().ToLowerInvariant().Replace("(-1)", "(max)").Replace("_", " "), NotNull = Convert.ToInt64(r[2]) != 0 };
                if (c.Type == "") c.Type = "nvarchar(max)";
                if (c.Type == "integer") c.Type = "int";
                object[] id = meta.FirstOrDefault(m => (string)m[0] == "identity" && c.Name.Equals((string)m[1], StringComparison.OrdinalIgnoreCase));
                if (id != null)
                {
                    c.Identity = true; c.NotNull = true; c.Type = (string)id[3];
                    string[] si = ((string)id[4]).Split(',');
                    c.Seed = long.Parse(si[0]); c.Incr = long.Parse(si[1]);
                }
                object[] df = meta.FirstOrDefault(m => (string)m[0] == "default" && c.Name.Equals((string)m[1], StringComparison.OrdinalIgnoreCase));
                if (df != null) { c.DefaultName = (string)df[2]; c.Default = (string)df[3]; }
                else if (r[3] != null && !(r[3] is DBNull)) { c.Default = "(" + r[3] + ")"; c.DefaultName = "DF_" + table + "_" + c.Name; }
                long pkPos = Convert.ToInt64(r[4]);
                if (pkPos > 0) { pkc[pkPos] = c.Name; if (!c.Identity) c.NotNull = true; }
                cols.Add(c);
            }
            pk = pkc.Count > 0 ? pkc.Values.ToList() : null;
            object[] pm = meta.FirstOrDefault(m => (string)m[0] == "pk");
            pkName = pk == null ? null : pm != null ? (string)pm[2] : "PK_" + table;
            return cols;
        }

        bool TableExists(string name)
        {
            return Rows("SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = @p0 COLLATE NOCASE", name).Any();
        }

        void AlterTable(List<Tok> t, Scope sc)
        {
            int i = 2;
            string name = ObjName(t, ref i);
            if (!TableExists(name)) throw new TSqlException(4902, 16, "Cannot find the object \"" + name + "\" because it does not exist or you do not have permissions.");
            List<string> pk; string pkName;
            List<ColDef> cols = LoadColumns(name, out pk, out pkName);
            if (i >= t.Count) Syntax(t[t.Count - 1]);
            Tok op = t[i];
            if (op.Is("ADD"))
            {
                foreach (List<Tok> cd in Rewriter.SplitCommas(t, i + 1, t.Count))
                {
                    if (cd.Count == 0) continue;
                    // ALTER TABLE ... ADD accepts only column definitions here. ADD CONSTRAINT and
                    // ADD PRIMARY KEY, which SQL Server allows, give a syntax error.
                    if (cd[0].Is("CONSTRAINT") || cd[0].Is("PRIMARY")) Syntax(cd[0]);
                    if (cols.Any(c => c.Name.Equals(cd[0].Text, StringComparison.OrdinalIgnoreCase)))
                        throw new TSqlException(2705, 16, "Column names in each table must be unique. Column name '" + cd[0].Text + "' in table '" + name + "' is specified more than once.");
                    cols.Add(ParseColumn(cd, sc.Sql, name, ref pk, ref pkName));
                }
            }
            else if (op.Is("ALTER") && i + 1 < t.Count && t[i + 1].Is("COLUMN"))
            {
                List<Tok> cd = t.GetRange(i + 2, t.Count - i - 2);
                ColDef c = cols.FirstOrDefault(x => x.Name.Equals(cd[0].Text, StringComparison.OrdinalIgnoreCase));
                if (c == null) throw new TSqlException(4924, 16, "ALTER TABLE ALTER COLUMN failed because column '" + cd[0].Text + "' does not exist in table '" + name + "'.");
                int k = 1;
                c.Type = TypeText(cd, ref k);
                c.NotNull = k + 1 < cd.Count && cd[k].Is("NOT") && cd[k + 1].Is("NULL") || (pk != null && pk.Contains(c.Name, StringComparer.OrdinalIgnoreCase));
            }
            else if (op.Is("DROP"))
            {
                // Only DROP COLUMN is handled. ALTER TABLE ... DROP CONSTRAINT, which SQL Server
                // supports, gives a syntax error here.
                if (i + 1 >= t.Count || !t[i + 1].Is("COLUMN")) Syntax(i + 1 < t.Count ? t[i + 1] : op);
                foreach (List<Tok> d in Rewriter.SplitCommas(t, i + 1, t.Count))
                {
                    if (d.Count == 0) continue;
                    string cnm = d[0].Is("COLUMN") ? d[1].Text : d[0].Text;
                    ColDef col = cols.FirstOrDefault(x => x.Name.Equals(cnm, StringComparison.OrdinalIgnoreCase));
                    if (col == null) throw new TSqlException(4924, 16, "ALTER TABLE DROP COLUMN failed because column '" + cnm + "' does not exist in table '" + name + "'.");
                    if (pk != null && pk.Contains(col.Name, StringComparer.OrdinalIgnoreCase))
                        throw new TSqlException(5074, 16, "The object '" + pkName + "' is dependent on column '" + col.Name + "'.");
                    cols.Remove(col);
                    Run("DELETE FROM __tds_meta WHERE kind = 'prop' AND tbl = @p0 AND col = @p1", name, col.Name);
                }
            }
            else Syntax(op);
            BuildTable(name, cols, pk, pkName, true);
            sc.Sink.Done(0, false, 0);
        }

        void Drop(List<Tok> t, Scope sc)
        {
            Tok k = t[1];
            int i = 2;
            string kind = k.U == "PROC" ? "PROCEDURE" : k.U;
            while (i < t.Count)
            {
                string name = ObjName(t, ref i);
                if (i < t.Count && t[i].IsOp(",")) i++;
                switch (kind)
                {
                    case "TABLE":
                        if (!TableExists(name)) throw new TSqlException(3701, 11, "Cannot drop the table '" + name + "', because it does not exist or you do not have permission.");
                        Run("DROP TABLE " + Rewriter.Q(name));
                        Run("DELETE FROM __tds_meta WHERE tbl = @p0", name);
                        Run("DELETE FROM __tds_objects WHERE (name = @p0 AND type = 'U') OR parent = @p0", name);
                        Run("DELETE FROM sqlite_sequence WHERE name = @p0 COLLATE NOCASE", name);
                        break;
                    case "VIEW":
                        if (!Rows("SELECT 1 FROM sqlite_master WHERE type = 'view' AND name = @p0 COLLATE NOCASE", name).Any())
                            throw new TSqlException(3701, 11, "Cannot drop the view '" + name + "', because it does not exist or you do not have permission.");
                        Run("DROP VIEW " + Rewriter.Q(name));
                        Run("DELETE FROM __tds_objects WHERE name = @p0 AND type = 'V'", name);
                        Run("DELETE FROM __tds_meta WHERE tbl = @p0", name);
                        break;
                    case "PROCEDURE": case "FUNCTION":
                        {
                            string types = kind == "PROCEDURE" ? "'P'" : "'FN','TF','IF'";
                            if (Run("DELETE FROM __tds_objects WHERE name = @p0 AND type IN (" + types + ")", name) == 0)
                                throw new TSqlException(3701, 11, "Cannot drop the " + kind.ToLowerInvariant() + " '" + name + "', because it does not exist or you do not have permission.");
                            Run("DELETE FROM __tds_meta WHERE tbl = @p0", name);
                            break;
                        }
                    case "DATABASE":
                        if (string.Equals(name, Database, StringComparison.OrdinalIgnoreCase))
                            throw new TSqlException(3702, 16, "Cannot drop database \"" + name + "\" because it is currently in use.");
                        myEngine.DropDatabase(name);
                        break;
                    default: Syntax(k); break;
                }
            }
            sc.Sink.Done(0, false, 0);
        }
    }
}

// Stand-in for Microsoft SQL Server: the statements of a batch (queries, DML, variables, EXEC,
// transactions, USE, database files, views, procedures and functions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace SqlServerStandIn
{
    public partial class SqlSession
    {
        static string Rest(Scope sc, List<Tok> t, int i) { return i < t.Count ? sc.Sql.Substring(t[i].Pos, t[t.Count - 1].End - t[i].Pos) : ""; }

        /// <summary>读取可带 dbo. 前缀的对象名</summary>
        public static string ObjName(List<Tok> t, ref int i)
        {
            string name = t[i].Text; i++;
            while (i + 1 < t.Count && t[i].IsOp(".") && (t[i + 1].IsName || t[i + 1].IsOp(".")))
            {
                if (t[i + 1].IsOp(".")) { i++; continue; }
                name = t[i + 1].Text; i += 2;
            }
            return name;
        }

        static void Syntax(Tok t) { throw new TSqlException(102, 15, "Incorrect syntax near '" + (t == null ? "" : t.Text) + "'."); }

        void Statement(StmtNode n, Scope sc)
        {
            List<Tok> t = n.Toks;
            if (t.Count == 0) return;
            string w = t[0].Kind == TK.Word ? t[0].U : "";
            switch (w)
            {
                case "SELECT": Select(t, sc); return;
                case "WITH":
                    {
                        bool dml = false; int d = 0;
                        foreach (Tok x in t) { if (x.IsOp("(")) d++; else if (x.IsOp(")")) d--; else if (d == 0 && (x.Is("INSERT") || x.Is("UPDATE") || x.Is("DELETE"))) dml = true; }
                        if (dml) Dml(t, sc); else Select(t, sc);
                        return;
                    }
                case "INSERT": case "UPDATE": case "DELETE": Dml(t, sc); return;
                case "DECLARE": Declare(t, sc); return;
                case "SET": Set(t, sc); return;
                case "CREATE": Create(t, n, sc); return;
                case "ALTER": Alter(t, n, sc); return;
                case "DROP": Drop(t, sc); return;
                case "EXEC": case "EXECUTE": ExecStmt(t, sc); return;
                case "BEGIN": BeginTran(sc.Sink); return;
                case "COMMIT": CommitTran(sc.Sink); return;
                case "ROLLBACK": RollbackTran(sc.Sink); return;
                case "SAVE": case "GRANT": case "DENY": case "REVOKE": return;
                case "RETURN":
                    if (t.Count > 1) { object v = Eval(t.GetRange(1, t.Count - 1), sc); sc.Return = v is DBNull ? 0 : Convert.ToInt32(v); }
                    sc.Returned = true; return;
                case "PRINT": sc.Sink.Info(Convert.ToString(Eval(t.GetRange(1, t.Count - 1), sc))); return;
                case "USE": Use(t[1].Text, sc.Sink); return;
                case "TRUNCATE":
                    { int i = 2; string name = ObjName(t, ref i); sc.RowCount = Run("DELETE FROM " + Rewriter.Q(name)); return; }
                case "BACKUP": BackupRestore(t, sc, true); return;
                case "RESTORE": BackupRestore(t, sc, false); return;
                case "RAISERROR":
                    {
                        int a = t.Count > 1 && t[1].IsOp("(") ? 2 : 1;
                        List<List<Tok>> args = Rewriter.SplitCommas(t, a, a == 2 ? Rewriter.Match(t, 1) : t.Count);
                        object msg = Eval(args[0], sc);
                        int sev = args.Count > 1 ? Convert.ToInt32(Eval(args[1], sc)) : 16;
                        if (sev <= 10) { sc.Sink.Info(Convert.ToString(msg)); return; }
                        throw new TSqlException(50000, (byte)Math.Min(sev, 18), Convert.ToString(msg));
                    }
            }
            if (t[0].IsOp("(")) { Select(t, sc); return; }
            Syntax(t[0]);
        }

        public void Use(string name, IResultSink sink)
        {
            string real = myEngine.FindDatabase(name);
            if (real == null) throw new TSqlException(911, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            string old = Database;
            Database = real;
            sink.Env(1, real, old);
            sink.Info("Changed database context to '" + real + "'.");
        }

        static int SelectListStart(List<Tok> t, int i)
        {
            i++;
            if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
            if (i < t.Count && t[i].Is("TOP"))
            {
                i++;
                if (t[i].IsOp("(")) i = Rewriter.Match(t, i) + 1; else i++;
                if (i < t.Count && t[i].Is("PERCENT")) i++;
            }
            return i;
        }

        void Select(List<Tok> t, Scope sc)
        {
            int s = t[0].Is("SELECT") ? SelectListStart(t, 0) : -1;
            if (s >= 0 && s + 1 < t.Count && t[s].Kind == TK.Var && t[s + 1].IsOp("="))
            {
                AssignSelect(t, s, sc);
                return;
            }
            // FOR XML
            int d = 0, forAt = -1;
            for (int k = 0; k < t.Count; k++)
            {
                if (t[k].IsOp("(")) d++; else if (t[k].IsOp(")")) d--;
                else if (d == 0 && t[k].Is("FOR") && k + 1 < t.Count && t[k + 1].Is("XML")) forAt = k;
            }
            Rewriter rw = NewRewriter(sc);
            if (forAt >= 0)
            {
                ResultSet src = Query(rw.Range(t, 0, forAt), rw, sc);
                sc.Sink.Result(ForXml(src, t, forAt));
                sc.Sink.Done(1, true, 0xC1);
                return;
            }
            ResultSet rs = Query(rw.Rewrite(t), rw, sc);
            sc.Sink.Result(rs);
            sc.RowCount = rs.Rows.Count;
            sc.Sink.Done(rs.Rows.Count, true, 0xC1);
        }

        ResultSet ForXml(ResultSet src, List<Tok> t, int forAt)
        {
            string rowName = "row", root = null;
            for (int k = forAt + 2; k < t.Count; k++)
            {
                if ((t[k].Is("PATH") || t[k].Is("RAW")) && k + 2 < t.Count && t[k + 1].IsOp("(")) rowName = t[k + 2].Text;
                if (t[k].Is("ROOT")) root = k + 2 < t.Count && t[k + 1].IsOp("(") && t[k + 2].Kind == TK.Str ? t[k + 2].Text : "root";
                if (t[k].Is("AUTO")) rowName = "row";
            }
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xs = new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };
            using (XmlWriter x = XmlWriter.Create(sb, xs))
            {
                if (root != null) x.WriteStartElement(root);
                foreach (object[] r in src.Rows)
                {
                    x.WriteStartElement(rowName);
                    for (int c = 0; c < src.Names.Count; c++)
                    {
                        if (r[c] is DBNull) continue;
                        string name = XmlConvert.EncodeLocalName(src.Names[c] == "" ? "Column" + (c + 1) : src.Names[c]);
                        object v = r[c];
                        string s = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture)
                            : v is bool ? ((bool)v ? "1" : "0") : Convert.ToString(v, CultureInfo.InvariantCulture);
                        x.WriteElementString(name, s);
                    }
                    x.WriteEndElement();
                }
                if (root != null) x.WriteEndElement();
            }
            ResultSet rs = new ResultSet();
            rs.Names.Add("XML_F52E2B61-18A1-11d1-B105-00805F49916B");
            rs.Types.Add("xml");
            rs.Rows.Add(new object[] { sb.ToString() });
            return rs;
        }

        void AssignSelect(List<Tok> t, int s, Scope sc)
        {
            int end = s, d = 0;
            string[] ends = { "FROM", "WHERE", "GROUP", "ORDER", "UNION", "HAVING" };
            for (; end < t.Count; end++)
            {
                if (t[end].IsOp("(")) d++; else if (t[end].IsOp(")")) d--;
                else if (d == 0 && t[end].Kind == TK.Word && ends.Contains(t[end].U)) break;
            }
            List<Tok> nt = t.GetRange(0, s);
            List<string> vars = new List<string>();
            foreach (List<Tok> item in Rewriter.SplitCommas(t, s, end))
            {
                if (nt.Count > s) nt.Add(new Tok { Kind = TK.Op, Text = "," });
                if (item.Count > 2 && item[0].Kind == TK.Var && item[1].IsOp("=")) { vars.Add(item[0].Text); nt.AddRange(item.GetRange(2, item.Count - 2)); }
                else { vars.Add(null); nt.AddRange(item); }
            }
            nt.AddRange(t.GetRange(end, t.Count - end));
            Rewriter rw = NewRewriter(sc);
            ResultSet rs = Query(rw.Rewrite(nt), rw, sc);
            sc.RowCount = rs.Rows.Count;
            if (rs.Rows.Count == 0) return;
            object[] last = rs.Rows[rs.Rows.Count - 1];
            for (int k = 0; k < vars.Count; k++) if (vars[k] != null) SetVar(sc, vars[k], last[k], null);
        }

        void Dml(List<Tok> t, Scope sc)
        {
            List<Tok> nt = t;
            if (t[0].Is("INSERT") && t.Count > 1 && !t[1].Is("INTO"))
            {
                nt = new List<Tok>(t);
                nt.Insert(1, new Tok { Kind = TK.Word, Text = "INTO" });
            }
            Rewriter rw = NewRewriter(sc);
            string sql = rw.Rewrite(nt);
            int n = NonQuery(sql, rw, sc);
            sc.RowCount = n;
            sc.Sink.Done(n, true, t[0].Is("INSERT") ? 0xC3 : t[0].Is("DELETE") ? 0xC4 : 0xC5);
        }

        void Declare(List<Tok> t, Scope sc)
        {
            foreach (List<Tok> item in Rewriter.SplitCommas(t, 1, t.Count))
            {
                if (item.Count < 2 || item[0].Kind != TK.Var) Syntax(item.Count > 0 ? item[0] : t[0]);
                int eq = item.FindIndex(x => x.IsOp("="));
                int te = eq < 0 ? item.Count : eq;
                int ts = item[1].Is("AS") ? 2 : 1;
                if (item[ts].Is("TABLE")) throw new TSqlException(50000, 16, "table variables are not supported by this server");
                string type = string.Join("", item.GetRange(ts, te - ts).Select(x => x.Text)).ToLowerInvariant();
                object v = eq < 0 ? DBNull.Value : Eval(item.GetRange(eq + 1, item.Count - eq - 1), sc);
                SetVar(sc, item[0].Text, v, type);
            }
        }

        void Set(List<Tok> t, Scope sc)
        {
            if (t.Count > 2 && t[1].Kind == TK.Var)
            {
                string op = t[2].Text;
                object v = Eval(t.GetRange(3, t.Count - 3), sc);
                if (op == "+=" || op == "-=")
                {
                    object old = sc.Vars.ContainsKey(t[1].Text) ? sc.Vars[t[1].Text] : DBNull.Value;
                    if (old is string || v is string) v = Convert.ToString(old) + Convert.ToString(v);
                    else v = Convert.ToDouble(old) + (op == "+=" ? 1 : -1) * Convert.ToDouble(v);
                }
                SetVar(sc, t[1].Text, v, null);
                return;
            }
            // SET NOCOUNT / ANSI_NULLS / QUOTED_IDENTIFIER / IDENTITY_INSERT / TRANSACTION ISOLATION LEVEL ...
        }

        void ExecStmt(List<Tok> t, Scope sc)
        {
            int i = 1;
            string retVar = null;
            if (t.Count > 2 && t[1].Kind == TK.Var && t[2].IsOp("=")) { retVar = t[1].Text; i = 3; }
            if (t[i].IsOp("("))
            {
                int j = Rewriter.Match(t, i);
                string dyn = Convert.ToString(Eval(t.GetRange(i + 1, j - i - 1), sc));
                ExecuteBatch(dyn, new Scope(), sc.Sink);
                return;
            }
            string name = ObjName(t, ref i);
            List<ProcArg> args = new List<ProcArg>();
            List<string> outVars = new List<string>();
            if (i < t.Count)
                foreach (List<Tok> a in Rewriter.SplitCommas(t, i, t.Count))
                {
                    ProcArg pa = new ProcArg();
                    List<Tok> e = a;
                    if (e.Count > 2 && e[0].Kind == TK.Var && e[1].IsOp("=")) { pa.Name = e[0].Text; e = e.GetRange(2, e.Count - 2); }
                    if (e.Count > 1 && (e[e.Count - 1].Is("OUTPUT") || e[e.Count - 1].Is("OUT"))) { pa.Output = true; e = e.GetRange(0, e.Count - 1); }
                    if (e.Count == 1 && e[0].Is("DEFAULT")) continue;
                    pa.Value = e.Count == 1 && e[0].Kind == TK.Word && !e[0].Is("NULL") ? e[0].Text : Eval(e, sc);
                    outVars.Add(pa.Output && e.Count == 1 && e[0].Kind == TK.Var ? e[0].Text : null);
                    args.Add(pa);
                }
            int status = CallProc(name, args, sc.Sink);
            for (int k = 0; k < args.Count; k++) if (outVars[k] != null) SetVar(sc, outVars[k], args[k].Value, null);
            if (retVar != null) SetVar(sc, retVar, status, null);
        }

        static string Arg(List<ProcArg> args, string name, int pos)
        {
            ProcArg a = args.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (a == null && pos < args.Count && string.IsNullOrEmpty(args[pos].Name)) a = args[pos];
            return a == null || a.Value == null || a.Value is DBNull ? null : Convert.ToString(a.Value, CultureInfo.InvariantCulture);
        }

        public int CallProc(string name, List<ProcArg> args, IResultSink sink)
        {
            string ln = name.ToLowerInvariant();
            switch (ln)
            {
                case "sp_executesql":
                    {
                        Scope sc = new Scope();
                        for (int i = 2; i < args.Count; i++) SetVar(sc, args[i].Name, args[i].Value, null);
                        DeclTypes(sc, args.Count > 1 ? Convert.ToString(args[1].Value) : "");
                        ExecuteBatch(Convert.ToString(args[0].Value), sc, sink);
                        for (int i = 2; i < args.Count; i++) if (args[i].Output) args[i].Value = sc.Vars[args[i].Name];
                        return 0;
                    }
                case "sp_addextendedproperty": case "sp_updateextendedproperty": case "sp_dropextendedproperty":
                    ExtendedProperty(ln, args);
                    return 0;
                case "sp_rename":
                    {
                        string obj = Arg(args, "@objname", 0), nn = Arg(args, "@newname", 1), type = Arg(args, "@objtype", 2);
                        List<Tok> ot = Lexer.Lex(obj);
                        List<string> parts = ot.Where(x => x.IsName).Select(x => x.Text).ToList();
                        if (string.Equals(type, "COLUMN", StringComparison.OrdinalIgnoreCase))
                        {
                            string tb = parts[parts.Count - 2], col = parts[parts.Count - 1];
                            Run("ALTER TABLE " + Rewriter.Q(tb) + " RENAME COLUMN " + Rewriter.Q(col) + " TO " + Rewriter.Q(nn));
                            Run("UPDATE __tds_meta SET col = @p0 WHERE tbl = @p1 AND col = @p2", nn, tb, col);
                        }
                        else
                        {
                            string tb = parts[parts.Count - 1];
                            Run("ALTER TABLE " + Rewriter.Q(tb) + " RENAME TO " + Rewriter.Q(nn));
                            Run("UPDATE __tds_meta SET tbl = @p0 WHERE tbl = @p1", nn, tb);
                            Run("UPDATE __tds_objects SET name = @p0 WHERE name = @p1 AND type = 'U'", nn, tb);
                            Run("UPDATE __tds_objects SET parent = @p0 WHERE parent = @p1", nn, tb);
                            Run("UPDATE sqlite_sequence SET name = @p0 WHERE name = @p1", nn, tb);
                        }
                        return 0;
                    }
            }
            List<object[]> def = Rows("SELECT definition FROM __tds_objects WHERE name = @p0 AND type = 'P'", name);
            if (def.Count == 0) throw new TSqlException(2812, 16, "Could not find stored procedure '" + name + "'.");
            return RunProc(name, Convert.ToString(def[0][0]), args, sink);
        }

        class ProcParam { public string Name, Type; public List<Tok> Default; public bool Output; }

        static List<ProcParam> ParseParams(string def, out int bodyStart)
        {
            List<Tok> t = Lexer.Lex(def);
            int i = 2;
            ObjName(t, ref i);
            if (i < t.Count && t[i].IsOp(";")) i += 2;
            int end;
            bool paren = i < t.Count && t[i].IsOp("(") && i + 1 < t.Count && t[i + 1].Kind == TK.Var;
            if (paren) { end = Rewriter.Match(t, i); i++; }
            else { end = i; while (end < t.Count && !t[end].Is("AS") && !t[end].Is("RETURNS") && !(t[end].Is("WITH") && end + 1 < t.Count && !t[end + 1].IsOp("("))) end++; }
            List<ProcParam> r = new List<ProcParam>();
            if (end > i)
                foreach (List<Tok> p in Rewriter.SplitCommas(t, i, end))
                {
                    if (p.Count == 0 || p[0].Kind != TK.Var) continue;
                    ProcParam pp = new ProcParam { Name = p[0].Text };
                    int k = 1;
                    if (k < p.Count && p[k].Is("AS")) k++;
                    StringBuilder ty = new StringBuilder();
                    while (k < p.Count && !p[k].IsOp("=") && !p[k].Is("OUTPUT") && !p[k].Is("OUT") && !p[k].Is("READONLY")) ty.Append(p[k++].Text);
                    pp.Type = ty.ToString().ToLowerInvariant();
                    if (k < p.Count && p[k].IsOp("="))
                    {
                        int ds = ++k;
                        while (k < p.Count && !p[k].Is("OUTPUT") && !p[k].Is("OUT") && !p[k].Is("READONLY")) k++;
                        pp.Default = p.GetRange(ds, k - ds);
                    }
                    for (; k < p.Count; k++) if (p[k].Is("OUTPUT") || p[k].Is("OUT")) pp.Output = true;
                    r.Add(pp);
                }
            int a = paren ? end + 1 : end;
            int d = 0;
            for (; a < t.Count; a++)
            {
                if (t[a].IsOp("(")) d++; else if (t[a].IsOp(")")) d--;
                else if (d == 0 && t[a].Is("AS")) break;
            }
            bodyStart = a < t.Count ? t[a].End : def.Length;
            return r;
        }

        int RunProc(string name, string def, List<ProcArg> args, IResultSink sink)
        {
            int bodyStart;
            List<ProcParam> ps = ParseParams(def, out bodyStart);
            Scope sc = new Scope();
            for (int k = 0; k < args.Count; k++)
                if (!string.IsNullOrEmpty(args[k].Name) && !args[k].Name.StartsWith("@")) args[k].Name = "@" + args[k].Name;
            for (int k = 0; k < ps.Count; k++)
            {
                ProcParam p = ps[k];
                ProcArg a = args.FirstOrDefault(x => string.Equals(x.Name, p.Name, StringComparison.OrdinalIgnoreCase));
                if (a == null && k < args.Count && string.IsNullOrEmpty(args[k].Name)) a = args[k];
                object v;
                if (a != null) v = a.Value;
                else if (p.Default != null) { sc.Sql = def; v = Eval(p.Default, sc); }
                else throw new TSqlException(201, 16, "Procedure or function '" + name + "' expects parameter '" + p.Name + "', which was not supplied.");
                SetVar(sc, p.Name, v, p.Type);
            }
            foreach (ProcArg a in args)
                if (!string.IsNullOrEmpty(a.Name) && !ps.Any(p => string.Equals(p.Name, a.Name, StringComparison.OrdinalIgnoreCase)))
                    throw new TSqlException(8145, 16, a.Name + " is not a parameter for procedure " + name + ".");
            ExecuteBatch(def.Substring(bodyStart), sc, sink);
            for (int k = 0; k < ps.Count; k++)
            {
                if (!ps[k].Output) continue;
                ProcArg a = args.FirstOrDefault(x => string.Equals(x.Name, ps[k].Name, StringComparison.OrdinalIgnoreCase));
                if (a == null && k < args.Count && string.IsNullOrEmpty(args[k].Name)) a = args[k];
                if (a != null && a.Output) a.Value = sc.Vars[ps[k].Name];
            }
            return sc.Return;
        }

        void ExtendedProperty(string proc, List<ProcArg> args)
        {
            string name = Arg(args, "@name", 0), value = Arg(args, "@value", 1);
            string l1 = Arg(args, "@level1name", 5), l2 = Arg(args, "@level2name", 7);
            if (proc == "sp_dropextendedproperty") { l1 = Arg(args, "@level1name", 4); l2 = Arg(args, "@level2name", 6); }
            if (l1 == null) throw new TSqlException(15135, 16, "Object is invalid. Extended properties are not permitted on 'dbo', or the object does not exist.");
            if (!ObjectExists(l1)) throw new TSqlException(15135, 16, "Object is invalid. Extended properties are not permitted on 'dbo." + l1 + "', or the object does not exist.");
            string col = l2 ?? "";
            if (col != "" && !Rows("SELECT 1 FROM pragma_table_info(@p0) WHERE name = @p1 COLLATE NOCASE", l1, col).Any())
                throw new TSqlException(15135, 16, "Object is invalid. Extended properties are not permitted on 'dbo." + l1 + "." + col + "', or the object does not exist.");
            bool exists = Rows("SELECT 1 FROM __tds_meta WHERE kind = 'prop' AND tbl = @p0 AND col = @p1 AND name = @p2", l1, col, name).Any();
            string target = "dbo." + l1 + (col == "" ? "" : "." + col);
            if (proc == "sp_addextendedproperty")
            {
                if (exists) throw new TSqlException(15233, 16, "Property cannot be added. Property '" + name + "' already exists for '" + target + "'.");
                Run("INSERT INTO __tds_meta(kind, tbl, col, name, value) VALUES ('prop', @p0, @p1, @p2, @p3)", l1, col, name, value);
            }
            else
            {
                if (!exists) throw new TSqlException(15217, 16, "Property cannot be updated or deleted. Property '" + name + "' does not exist for '" + target + "'.");
                if (proc == "sp_updateextendedproperty") Run("UPDATE __tds_meta SET value = @p3 WHERE kind = 'prop' AND tbl = @p0 AND col = @p1 AND name = @p2", l1, col, name, value);
                else Run("DELETE FROM __tds_meta WHERE kind = 'prop' AND tbl = @p0 AND col = @p1 AND name = @p2", l1, col, name);
            }
        }

        public bool ObjectExists(string name)
        {
            return Rows("SELECT 1 FROM sqlite_master WHERE name = @p0 COLLATE NOCASE AND type IN ('table','view') UNION ALL SELECT 1 FROM __tds_objects WHERE name = @p0 AND type IN ('P','FN','TF','IF','TR')", name).Any();
        }

        void BackupRestore(List<Tok> t, Scope sc, bool backup)
        {
            if (!t[1].Is("DATABASE")) Syntax(t[1]);
            string name = t[2].Kind == TK.Var ? Convert.ToString(sc.Vars[t[2].Text]) : t[2].Text;
            string path = null;
            bool replace = false;
            for (int k = 3; k < t.Count; k++)
            {
                if (t[k].Is("DISK") && k + 2 < t.Count && t[k + 1].IsOp("="))
                    path = t[k + 2].Kind == TK.Var ? Convert.ToString(sc.Vars[t[k + 2].Text]) : t[k + 2].Text;
                if (t[k].Is("REPLACE")) replace = true;
            }
            if (path == null) Syntax(t[t.Count - 1]);
            if (backup)
            {
                if (myTranCount > 0 && string.Equals(name, Database, StringComparison.OrdinalIgnoreCase)) throw new TSqlException(3021, 16, "Cannot perform a backup or restore operation within a transaction.");
                myEngine.Backup(name, path);
                sc.Sink.Info("BACKUP DATABASE successfully processed.");
            }
            else
            {
                if (string.Equals(name, Database, StringComparison.OrdinalIgnoreCase))
                    throw new TSqlException(3102, 16, "RESTORE cannot process database '" + name + "' because it is in use by this session.");
                myEngine.Restore(name, path, replace);
                sc.Sink.Info("RESTORE DATABASE successfully processed.");
            }
            sc.Sink.Done(0, false, 0);
        }
    }
}

// Stand-in for Microsoft SQL Server: the statements of a batch (queries, DML, EXEC of procedures,
// BACKUP/RESTORE of database files) and the stored procedures called by name.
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
                case "INSERT": case "UPDATE": case "DELETE": Dml(t, sc); return;
                case "CREATE": Create(t, n, sc); return;
                case "ALTER": Alter(t, n, sc); return;
                case "DROP": Drop(t, sc); return;
                case "EXEC": case "EXECUTE": ExecStmt(t, sc); return;
                case "BACKUP": BackupRestore(t, sc, true); return;
                case "RESTORE": BackupRestore(t, sc, false); return;
            }
            if (t[0].IsOp("(")) { Select(t, sc); return; }
            Syntax(t[0]);
        }

        static int SelectListStart(List<Tok> t, int i)
        {
            i++;
            if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
            if (i < t.Count && t[i].Is("TOP")) i += 2;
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
            // FOR XML PATH, ELEMENTS, ROOT('x') (MinoDex.SubstrateLayer.DALayer BaseDBCon.ExecuteXml)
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
            sc.Sink.Done(rs.Rows.Count, true, 0xC1);
        }

        ResultSet ForXml(ResultSet src, List<Tok> t, int forAt)
        {
            string root = null;
            // Only FOR XML PATH is accepted here, and RAW, AUTO or EXPLICIT raise error 102,
            // whereas SQL Server supports all four modes.
            if (!(forAt + 2 < t.Count && t[forAt + 2].Is("PATH"))) Syntax(forAt + 2 < t.Count ? t[forAt + 2] : t[forAt + 1]);
            for (int k = forAt + 3; k < t.Count; k++)
            {
                if (t[k].Is("ROOT")) root = k + 2 < t.Count && t[k + 1].IsOp("(") && t[k + 2].Kind == TK.Str ? t[k + 2].Text : "root";
            }
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xs = new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };
            using (XmlWriter x = XmlWriter.Create(sb, xs))
            {
                if (root != null) x.WriteStartElement(root);
                foreach (object[] r in src.Rows)
                {
                    // Each row element is always named "row", whatever argument PATH is given,
                    // unlike SQL Server, where PATH('x') names the element x and PATH('') writes
                    // no row element.
                    x.WriteStartElement("row");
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
            sc.Sink.Done(n, true, t[0].Is("INSERT") ? 0xC3 : t[0].Is("DELETE") ? 0xC4 : 0xC5);
        }

        void ExecStmt(List<Tok> t, Scope sc)
        {
            int i = 1;
            // EXEC must be followed by an object name, so EXEC('...') with a string fails with a
            // syntax error here, whereas SQL Server runs the string as a dynamic batch.
            if (i >= t.Count || !t[i].IsName) Syntax(i < t.Count ? t[i] : t[0]);
            string name = ObjName(t, ref i);
            List<ProcArg> args = new List<ProcArg>();
            if (i < t.Count)
                foreach (List<Tok> a in Rewriter.SplitCommas(t, i, t.Count))
                {
                    ProcArg pa = new ProcArg();
                    List<Tok> e = a;
                    if (e.Count > 2 && e[0].Kind == TK.Var && e[1].IsOp("=")) { pa.Name = e[0].Text; e = e.GetRange(2, e.Count - 2); }
                    pa.Value = e.Count == 1 && e[0].Kind == TK.Word && !e[0].Is("NULL") ? e[0].Text : Eval(e, sc);
                    args.Add(pa);
                }
            CallProc(name, args, sc.Sink);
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
                case "sp_addextendedproperty": case "sp_updateextendedproperty": case "sp_dropextendedproperty":
                    ExtendedProperty(ln, args);
                    return 0;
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
            return 0; // 不支持 RETURN 语句: 过程的返回状态为 0
        }

        void ExtendedProperty(string proc, List<ProcArg> args)
        {
            // Only the property name, value and level-1 and level-2 names are read, and the
            // level-0 schema and the level types are ignored, so the object is always taken as
            // dbo; SQL Server instead resolves the object from @level0name and the type arguments.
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
            return Rows("SELECT 1 FROM sqlite_master WHERE name = @p0 COLLATE NOCASE AND type IN ('table','view') UNION ALL SELECT 1 FROM __tds_objects WHERE name = @p0 AND type IN ('P','FN','TF','IF')", name).Any();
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
                // The transaction check is made only when backing up the session's current
                // database, whereas SQL Server refuses BACKUP inside any open user transaction,
                // whichever database is named.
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

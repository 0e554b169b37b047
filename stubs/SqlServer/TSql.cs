// Stand-in for Microsoft SQL Server: T-SQL tokens, batch structure (statements, IF/ELSE,
// BEGIN..END) and the rewrite of T-SQL expressions and queries into SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public enum TK { Word, Ident, Str, Num, Var, Op }

    public class Tok
    {
        public TK Kind;
        public string Text;   // Word/Op/Num/Var: 原文; Ident: 去掉括号的名字; Str: 内容
        public int Pos, End;
        public bool Is(string w) { return Kind == TK.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string o) { return Kind == TK.Op && Text == o; }
        public bool IsName { get { return Kind == TK.Word || Kind == TK.Ident; } }
        public string U { get { return Text.ToUpperInvariant(); } }
        public override string ToString() { return Text; }
    }

    public static class Lexer
    {
        public static List<Tok> Lex(string s)
        {
            List<Tok> r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? n : e + 2; continue;
                }
                Tok t = new Tok { Pos = i };
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    t.Kind = TK.Str; t.Text = sb.ToString();
                }
                else if (c == '[' || c == '"')
                {
                    // Double-quoted text is always read as an identifier, as SQL Server does with
                    // QUOTED_IDENTIFIER ON; with it OFF, SQL Server reads such text as a string
                    // literal, which this stub never does.
                    char close = c == '[' ? ']' : '"';
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    t.Kind = TK.Ident; t.Text = sb.ToString();
                }
                else if (c == '@')
                {
                    int st = i; i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    t.Kind = TK.Var; t.Text = s.Substring(st, i - st);
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int st = i;
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    t.Kind = TK.Num; t.Text = s.Substring(st, i - st);
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int st = i;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    t.Kind = TK.Word; t.Text = s.Substring(st, i - st);
                }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    if (two == "<>" || two == "!=" || two == ">=" || two == "<=") { t.Text = two; i += 2; }
                    else { t.Text = c.ToString(); i++; }
                    t.Kind = TK.Op;
                }
                t.End = i;
                r.Add(t);
            }
            return r;
        }
    }

    // ---------- batch structure ----------
    public abstract class Node { }
    public class StmtNode : Node { public List<Tok> Toks; public int Start, End; }
    public class BlockNode : Node { public List<Node> Items = new List<Node>(); }
    public class IfNode : Node { public List<Tok> Cond; public Node Then, Else; }

    public class BatchParser
    {
        readonly List<Tok> t;
        readonly string mySql;
        int i;
        static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","INSERT","UPDATE","DELETE","CREATE","ALTER","DROP","IF","ELSE","BEGIN","END","EXEC","EXECUTE","BACKUP","RESTORE","GO"
        };

        public BatchParser(string sql) { mySql = sql; t = Lexer.Lex(sql); }

        public List<Node> Parse()
        {
            List<Node> r = new List<Node>();
            while (i < t.Count)
            {
                Node n = ParseNode();
                if (n != null) r.Add(n);
            }
            return r;
        }

        Tok P(int k) { return i + k < t.Count ? t[i + k] : null; }

        Node ParseNode()
        {
            while (i < t.Count && t[i].IsOp(";")) i++;
            if (i >= t.Count) return null;
            Tok a = t[i];
            // GO ends a batch wherever it appears as a word, even in the middle of a line, and a
            // repeat count after it is not read as one. In SQL Server tools, GO is a client
            // command that counts only when it stands alone on its line.
            if (a.Is("GO")) { i++; return null; }
            if (a.Is("BEGIN"))
            {
                i++;
                BlockNode b = new BlockNode();
                while (i < t.Count && !t[i].Is("END"))
                {
                    Node n = ParseNode();
                    if (n != null) b.Items.Add(n);
                    while (i < t.Count && t[i].IsOp(";")) i++;
                }
                i++; // END
                return b;
            }
            if (a.Is("IF"))
            {
                i++;
                List<Tok> cond = Collect(true);
                Node body = ParseNode();
                IfNode f = new IfNode { Cond = cond, Then = body };
                int save = i;
                while (i < t.Count && t[i].IsOp(";")) i++;
                if (i < t.Count && t[i].Is("ELSE")) { i++; f.Else = ParseNode(); }
                else i = save;
                return f;
            }
            if ((a.Is("CREATE") || a.Is("ALTER")) && P(1) != null &&
                (P(1).Is("PROCEDURE") || P(1).Is("PROC") || P(1).Is("FUNCTION") || P(1).Is("VIEW")))
            {
                StmtNode s = new StmtNode { Toks = t.GetRange(i, t.Count - i), Start = a.Pos, End = mySql.Length };
                int k = t.Count;
                // 到下一个 GO 为止
                for (int j = i; j < t.Count; j++) if (t[j].Is("GO") && j > i) { k = j; break; }
                s.Toks = t.GetRange(i, k - i);
                s.End = k < t.Count ? t[k].Pos : mySql.Length;
                i = k;
                return s;
            }
            int st = i;
            List<Tok> toks = Collect(false);
            return new StmtNode { Toks = toks, Start = t[st].Pos, End = toks.Count > 0 ? toks[toks.Count - 1].End : t[st].End };
        }

        /// <summary>收集一个语句 (或 IF 条件) 的记号, 到下一个语句开头为止</summary>
        List<Tok> Collect(bool cond)
        {
            List<Tok> r = new List<Tok>();
            int depth = 0, caseDepth = 0;
            Tok first = cond ? null : t[i];
            bool seenValues = false, seenSelect = false;
            while (i < t.Count)
            {
                Tok x = t[i];
                if (depth == 0 && caseDepth == 0 && r.Count > 0 || (cond && depth == 0 && caseDepth == 0))
                {
                    if (x.IsOp(";")) { if (!cond) i++; break; }
                    if (x.Kind == TK.Word && Starts.Contains(x.Text) && !(cond && r.Count == 0 && x.Is("SELECT")) && IsBoundary(x, first, r, seenValues, seenSelect)) break;
                }
                if (x.IsOp("(")) depth++;
                else if (x.IsOp(")")) depth--;
                else if (x.Is("CASE")) caseDepth++;
                else if (x.Is("END") && caseDepth > 0) caseDepth--;
                if (depth == 0)
                {
                    if (x.Is("VALUES")) seenValues = true;
                    if (x.Is("SELECT") && r.Count > 0) seenSelect = true;
                }
                r.Add(x); i++;
            }
            return r;
        }

        bool IsBoundary(Tok x, Tok first, List<Tok> r, bool seenValues, bool seenSelect)
        {
            Tok prev = r.Count > 0 ? r[r.Count - 1] : null;
            Tok next = P(1);
            string f = first == null ? "" : first.U;
            switch (x.U)
            {
                case "SELECT":
                    if (prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) return false;
                    if (f == "INSERT" && !seenValues && !seenSelect) return false;
                    return true;
                case "DROP":
                    return !(f == "ALTER");
                case "ALTER":
                    return !(f == "ALTER" && next != null && next.Is("COLUMN"));
                default:
                    return true;
            }
        }
    }

    // ---------- rewrite into SQLite ----------
    public class Rewriter
    {
        readonly SqlSession mySession;
        public HashSet<string> Catalog = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Vars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Func<string, bool> IsStringVar = v => false;

        public Rewriter(SqlSession s) { mySession = s; }

        public static int Match(List<Tok> t, int i)
        {
            int d = 0;
            for (int j = i; j < t.Count; j++)
            {
                if (t[j].IsOp("(")) d++;
                else if (t[j].IsOp(")")) { d--; if (d == 0) return j; }
            }
            throw new TSqlException(102, 15, "Incorrect syntax near '('.");
        }

        public static List<List<Tok>> SplitCommas(List<Tok> t, int a, int b)
        {
            List<List<Tok>> r = new List<List<Tok>>();
            List<Tok> cur = new List<Tok>();
            int d = 0;
            for (int j = a; j < b; j++)
            {
                if (t[j].IsOp("(")) d++;
                else if (t[j].IsOp(")")) d--;
                if (d == 0 && t[j].IsOp(",")) { r.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(t[j]);
            }
            if (cur.Count > 0 || r.Count > 0) r.Add(cur);
            return r;
        }

        public static string Q(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }
        public static string Lit(string s) { return "'" + (s ?? "").Replace("'", "''") + "'"; }

        public string Rewrite(List<Tok> t) { t = DateMinus(t); return Range(t, 0, t.Count); }

        /// <summary>getdate() - x (日期相减) 改写为 T_DAYS(getdate(), x): 相差的天数</summary>
        static List<Tok> DateMinus(List<Tok> t)
        {
            for (int i = 0; i + 4 < t.Count; i++)
            {
                if (!(t[i].Is("GETDATE") && t[i + 1].IsOp("(") && t[i + 2].IsOp(")") && t[i + 3].IsOp("-"))) continue;
                int e = OperandEnd(t, i + 4, t.Count);
                List<Tok> r = t.GetRange(0, i);
                r.Add(new Tok { Kind = TK.Word, Text = "T_DAYS" });
                r.Add(new Tok { Kind = TK.Op, Text = "(" });
                r.AddRange(t.GetRange(i, 3));
                r.Add(new Tok { Kind = TK.Op, Text = "," });
                r.AddRange(t.GetRange(i + 4, e - i - 3));
                r.Add(new Tok { Kind = TK.Op, Text = ")" });
                r.AddRange(t.GetRange(e + 1, t.Count - e - 1));
                t = r;
            }
            return t;
        }

        public string Range(List<Tok> t, int a, int b)
        {
            StringBuilder sb = new StringBuilder();
            string limit = null;
            int i = a;
            while (i < b)
            {
                Tok x = t[i];
                Tok nx = i + 1 < b ? t[i + 1] : null;
                if (x.IsOp("("))
                {
                    int j = Match(t, i);
                    sb.Append(" (").Append(Range(t, i + 1, j)).Append(")");
                    i = j + 1; continue;
                }
                if (x.Kind == TK.Str) { sb.Append(' ').Append(Lit(x.Text)); i++; continue; }
                if (x.Kind == TK.Num) { sb.Append(' ').Append(x.Text); i++; continue; }
                if (x.Kind == TK.Var)
                {
                    // @@ 全局变量只有 @@IDENTITY (本会话最后插入的标识值); 未声明的变量由 SqlSession.Command 报 137 错
                    if (x.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { sb.Append(" last_insert_rowid()"); i++; continue; }
                    Vars.Add(x.Text); sb.Append(' ').Append(x.Text);
                    i++; continue;
                }
                if (x.Kind == TK.Op)
                {
                    // Concatenation is chosen from the look of the operands: literals, string
                    // variables, a few functions, and CONVERT or CAST to a character type. SQL
                    // Server chooses by data type, so here two character columns joined with +
                    // reach SQLite as +, which adds them as numbers.
                    if (x.Text == "+" && IsConcat(t, i, a, b)) sb.Append(" ||");
                    else if (x.Text == "!=") sb.Append(" <>");
                    else sb.Append(' ').Append(x.Text);
                    i++; continue;
                }
                // 名字 (可能带限定)
                if (nx != null && nx.IsOp(".") && x.IsName)
                {
                    string q = x.Text.ToLowerInvariant();
                    if (q == "sys" && i + 2 < b && t[i + 2].IsName)
                    {
                        string v = "sys_" + t[i + 2].Text.ToLowerInvariant();
                        Catalog.Add(v);
                        sb.Append(' ').Append(v);
                        i += 3; continue;
                    }
                    if (q == "dbo") { i += 2; continue; }
                    sb.Append(' ').Append(x.Kind == TK.Ident ? Q(x.Text) : x.Text).Append('.');
                    i += 2;
                    if (i < b && t[i].IsOp("*")) { sb.Append('*'); i++; }
                    else if (i < b && t[i].IsName) { sb.Append(t[i].Kind == TK.Ident ? Q(t[i].Text) : t[i].Text); i++; }
                    continue;
                }
                if (x.Kind == TK.Ident) { sb.Append(' ').Append(Q(x.Text)); i++; continue; }
                string w = x.U;
                if (w == "SELECT")
                {
                    sb.Append(" SELECT");
                    i++;
                    if (i < b && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) { sb.Append(' ').Append(t[i].Text); i++; }
                    // Only the single token after TOP is taken as the row count and emitted as a
                    // LIMIT at the end of this range. Forms that SQL Server also accepts, such as
                    // TOP (5), TOP 10 PERCENT or WITH TIES, are not rewritten as such.
                    if (i < b && t[i].Is("TOP")) { limit = t[i + 1].Text; i += 2; }
                    // 选择列表: alias = expr
                    int end = ListEnd(t, i, b);
                    List<List<Tok>> items = SplitCommas(t, i, end);
                    for (int k = 0; k < items.Count; k++)
                    {
                        List<Tok> it = items[k];
                        if (k > 0) sb.Append(',');
                        if (it.Count > 2 && it[0].IsName && it[1].IsOp("=") && it[0].Kind != TK.Var)
                            sb.Append(Range(it, 2, it.Count)).Append(" AS ").Append(Q(it[0].Text));
                        else sb.Append(Range(it, 0, it.Count));
                    }
                    i = end; continue;
                }
                if (w == "DELETE" && nx != null && !nx.Is("FROM") && nx.IsName) { sb.Append(" DELETE FROM"); i++; continue; }
                if (nx != null && nx.IsOp("("))
                {
                    int j = Match(t, i + 1);
                    string f = Function(w, t, i + 2, j);
                    if (f != null) { sb.Append(' ').Append(f); i = j + 1; continue; }
                }
                sb.Append(' ').Append(x.Text);
                i++;
            }
            if (limit != null) sb.Append(" LIMIT ").Append(limit);
            return sb.ToString();
        }

        const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        static readonly HashSet<string> ListEnds = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "FROM", "INTO", "WHERE", "GROUP", "ORDER", "UNION", "HAVING", "EXCEPT", "INTERSECT", "FOR" };

        static int ListEnd(List<Tok> t, int i, int b)
        {
            int d = 0;
            for (int j = i; j < b; j++)
            {
                if (t[j].IsOp("(")) d++;
                else if (t[j].IsOp(")")) d--;
                else if (d == 0 && t[j].Kind == TK.Word && ListEnds.Contains(t[j].Text)) return j;
            }
            return b;
        }

        static readonly HashSet<string> StrFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "DB_NAME", "SCHEMA_NAME" };

        bool StringOperand(List<Tok> t, int j, bool before, int a, int b)
        {
            if (j < a || j >= b) return false;
            Tok x = t[j];
            if (x.Kind == TK.Str) return true;
            if (x.Kind == TK.Var) return IsStringVar(x.Text);
            if (before && x.IsOp(")"))
            {
                int d = 0, k = j;
                for (; k >= a; k--) { if (t[k].IsOp(")")) d++; else if (t[k].IsOp("(")) { d--; if (d == 0) break; } }
                if (k - 1 >= a && t[k - 1].Kind == TK.Word)
                {
                    string f = t[k - 1].U;
                    if (StrFuncs.Contains(f)) return true;
                    if (f == "CONVERT" || f == "CAST")
                    {
                        for (int m = k; m <= j; m++) if (t[m].Kind == TK.Word && (t[m].U.Contains("CHAR") || t[m].U.Contains("TEXT"))) return true;
                    }
                    if (f == "ISNULL") return StringOperand(t, j - 1, true, a, b);
                }
                return false;
            }
            if (!before && x.Kind == TK.Word && StrFuncs.Contains(x.Text)) return true;
            if (!before && x.Kind == TK.Word && (x.Is("CONVERT") || x.Is("CAST")) && j + 2 < b)
            {
                int e = Match(t, j + 1);
                for (int m = j + 1; m < e; m++) if (t[m].Kind == TK.Word && (t[m].U.Contains("CHAR") || t[m].U.Contains("TEXT"))) return true;
            }
            return false;
        }

        static int OperandStart(List<Tok> t, int j, int a)
        {
            if (t[j].IsOp(")"))
            {
                int d = 0, k = j;
                for (; k >= a; k--) { if (t[k].IsOp(")")) d++; else if (t[k].IsOp("(")) { d--; if (d == 0) break; } }
                return k - 1 >= a && t[k - 1].Kind == TK.Word ? k - 1 : k;
            }
            int m = j;
            while (m - 2 >= a && t[m - 1].IsOp(".") && t[m - 2].IsName) m -= 2;
            return m;
        }

        static int OperandEnd(List<Tok> t, int j, int b)
        {
            if (t[j].IsOp("(")) return Match(t, j);
            if (t[j].Kind == TK.Word && j + 1 < b && t[j + 1].IsOp("(")) return Match(t, j + 1);
            while (j + 2 < b && t[j + 1].IsOp(".") && t[j + 2].IsName) j += 2;
            return j;
        }

        bool IsConcat(List<Tok> t, int i, int a, int b)
        {
            int j = i - 1;
            while (j >= a)
            {
                if (StringOperand(t, j, true, a, b)) return true;
                int s = OperandStart(t, j, a);
                if (s - 1 > a && t[s - 1].IsOp("+")) j = s - 2; else break;
            }
            j = i + 1;
            while (j < b)
            {
                if (StringOperand(t, j, false, a, b)) return true;
                int e = OperandEnd(t, j, b);
                if (e + 2 < b && t[e + 1].IsOp("+")) j = e + 2; else break;
            }
            return false;
        }

        string Arg(List<List<Tok>> args, int k) { return Range(args[k], 0, args[k].Count); }

        static string TypeOf(List<Tok> ty)
        {
            return string.Join("", ty.Select(x => x.Text)).ToLowerInvariant();
        }

        string CastTo(string expr, string type, string style)
        {
            string bt = type.Split('(')[0];
            int len = -1;
            int p = type.IndexOf('(');
            if (p > 0) { int.TryParse(type.Substring(p + 1).TrimEnd(')'), out len); }
            if (bt == "int") return "CAST(" + expr + " AS INTEGER)";
            // Only int, varchar and nvarchar are accepted as CAST and CONVERT targets. Every other
            // type that SQL Server converts to, such as datetime or decimal, raises error 50000
            // here.
            if (bt != "nvarchar" && bt != "varchar") throw new TSqlException(50000, 16, "conversion to " + bt + " is not supported by this server");
            string s = "T_TOSTR(" + expr + "," + (style ?? "0") + ")";
            if (p < 0) len = 30;
            return len > 0 ? "substr(" + s + ",1," + len + ")" : s;
        }

        string Function(string w, List<Tok> t, int a, int b)
        {
            List<List<Tok>> args = a < b ? SplitCommas(t, a, b) : new List<List<Tok>>();
            switch (w)
            {
                case "GETDATE": return Now;
                case "ISNULL": return "ifnull(" + Arg(args, 0) + "," + Arg(args, 1) + ")";
                case "DATEDIFF": return "T_DATEDIFF('" + args[0][0].Text + "'," + Arg(args, 1) + "," + Arg(args, 2) + ")";
                case "DATEADD": return "T_DATEADD('" + args[0][0].Text + "'," + Arg(args, 1) + "," + Arg(args, 2) + ")";
                case "CONVERT":
                    return CastTo(Arg(args, 1), TypeOf(args[0]), args.Count > 2 ? Arg(args, 2) : null);
                case "CAST":
                    {
                        List<Tok> all = args[0];
                        int asAt = -1, d = 0;
                        for (int k = 0; k < all.Count; k++)
                        {
                            if (all[k].IsOp("(")) d++; else if (all[k].IsOp(")")) d--;
                            else if (d == 0 && all[k].Is("AS")) asAt = k;
                        }
                        if (asAt < 0) return null;
                        return CastTo(Range(all, 0, asAt), TypeOf(all.GetRange(asAt + 1, all.Count - asAt - 1)), null);
                    }
                case "IDENT_CURRENT":
                    return mySession.IdentCurrentSql(Arg(args, 0));
                case "OBJECT_ID":
                    Catalog.Add("sys_objects");
                    return "(SELECT object_id FROM sys_objects WHERE name = T_OBJNAME(" + Arg(args, 0) + ") AND parent_object_id = 0)";
                // 替身里的对象都建在 dbo 架构 (目录视图中 schema_id 为 1), 别的编号没有架构
                case "SCHEMA_NAME": return "(CASE WHEN " + Arg(args, 0) + " = 1 THEN 'dbo' END)";
                case "DB_NAME": return Lit(mySession.Database);
            }
            return null;
        }
    }
}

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
                    if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "+=" || two == "-=" || two == "!<" || two == "!>") { t.Text = two; i += 2; }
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
    public class WhileNode : Node { public List<Tok> Cond; public Node Body; }

    public class BatchParser
    {
        readonly List<Tok> t;
        readonly string mySql;
        int i;
        static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","INSERT","UPDATE","DELETE","CREATE","ALTER","DROP","IF","ELSE","BEGIN","END","DECLARE","SET","EXEC","EXECUTE",
            "RETURN","PRINT","USE","TRUNCATE","COMMIT","ROLLBACK","SAVE","BACKUP","RESTORE","WHILE","GRANT","RAISERROR","GO","WITH","DENY","REVOKE"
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
            if (a.Is("GO")) { i++; return null; }
            if (a.Is("BEGIN") && !(P(1) != null && (P(1).Is("TRAN") || P(1).Is("TRANSACTION") || P(1).Is("DISTRIBUTED"))))
            {
                i++;
                if (P(0) != null && (P(0).Is("TRY"))) i++;
                BlockNode b = new BlockNode();
                while (i < t.Count && !t[i].Is("END"))
                {
                    Node n = ParseNode();
                    if (n != null) b.Items.Add(n);
                    while (i < t.Count && t[i].IsOp(";")) i++;
                }
                i++; // END
                if (P(0) != null && (P(0).Is("TRY"))) i++;
                return b;
            }
            if (a.Is("IF") || a.Is("WHILE"))
            {
                i++;
                List<Tok> cond = Collect(true);
                Node body = ParseNode();
                if (a.Is("WHILE")) return new WhileNode { Cond = cond, Body = body };
                IfNode f = new IfNode { Cond = cond, Then = body };
                int save = i;
                while (i < t.Count && t[i].IsOp(";")) i++;
                if (i < t.Count && t[i].Is("ELSE")) { i++; f.Else = ParseNode(); }
                else i = save;
                return f;
            }
            if ((a.Is("CREATE") || a.Is("ALTER")) && P(1) != null &&
                (P(1).Is("PROCEDURE") || P(1).Is("PROC") || P(1).Is("FUNCTION") || P(1).Is("VIEW") || P(1).Is("TRIGGER")))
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
            bool seenSet = false, seenValues = false, seenSelect = false;
            while (i < t.Count)
            {
                Tok x = t[i];
                if (depth == 0 && caseDepth == 0 && r.Count > 0 || (cond && depth == 0 && caseDepth == 0))
                {
                    if (x.IsOp(";")) { if (!cond) i++; break; }
                    if (x.Kind == TK.Word && Starts.Contains(x.Text) && !(cond && r.Count == 0 && x.Is("SELECT")) && IsBoundary(x, first, r, seenSet, seenValues, seenSelect, cond)) break;
                }
                if (x.IsOp("(")) depth++;
                else if (x.IsOp(")")) depth--;
                else if (x.Is("CASE")) caseDepth++;
                else if (x.Is("END") && caseDepth > 0) caseDepth--;
                if (depth == 0)
                {
                    if (x.Is("SET")) seenSet = true;
                    if (x.Is("VALUES")) seenValues = true;
                    if (x.Is("SELECT") && r.Count > 0) seenSelect = true;
                }
                r.Add(x); i++;
            }
            return r;
        }

        bool IsBoundary(Tok x, Tok first, List<Tok> r, bool seenSet, bool seenValues, bool seenSelect, bool cond)
        {
            Tok prev = r.Count > 0 ? r[r.Count - 1] : null;
            Tok next = P(1);
            string f = first == null ? "" : first.U;
            switch (x.U)
            {
                case "SELECT":
                    if (prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) return false;
                    if (f == "INSERT" && !seenValues && !seenSelect) return false;
                    if (f == "WITH" && !seenSelect) return false;
                    if (f == "DECLARE" && prev != null && prev.Is("FOR")) return false;
                    return true;
                case "SET":
                    return !(f == "UPDATE" && !seenSet);
                case "INSERT": case "UPDATE": case "DELETE":
                    return !(prev != null && (prev.Is("ON") || prev.Is("FOR") || prev.Is("AFTER") || prev.Is("OF") || prev.IsOp(",")));
                case "DROP":
                    return !(f == "ALTER");
                case "ALTER":
                    return !(f == "ALTER" && next != null && next.Is("COLUMN"));
                case "IF":
                    return !(next != null && next.Is("EXISTS") && prev != null && prev.Kind == TK.Word);
                case "EXEC": case "EXECUTE":
                    return f != "INSERT";
                case "WITH":
                    return next != null && next.IsName && P(2) != null && (P(2).Is("AS") || P(2).IsOp("("));
                case "END":
                    return true;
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
                    string u = x.Text.ToUpperInvariant();
                    if (u == "@@IDENTITY") sb.Append(" last_insert_rowid()");
                    else if (u == "@@ERROR") sb.Append(" 0");
                    else if (u == "@@VERSION") sb.Append(" 'Microsoft SQL Server 2012 (stand-in)'");
                    else if (u == "@@SERVERNAME") sb.Append(" 'SQLSTANDIN'");
                    else if (u == "@@SPID") sb.Append(" 51");
                    else { Vars.Add(x.Text); sb.Append(' ').Append(u.StartsWith("@@") ? "@__" + x.Text.Substring(2) : x.Text); if (u.StartsWith("@@")) Vars.Add("@__" + x.Text.Substring(2)); }
                    i++; continue;
                }
                if (x.Kind == TK.Op)
                {
                    if (x.Text == "+" && IsConcat(t, i, a, b)) sb.Append(" ||");
                    else if (x.Text == "!=") sb.Append(" <>");
                    else sb.Append(' ').Append(x.Text);
                    i++; continue;
                }
                // 名字 (可能带限定)
                if (nx != null && nx.IsOp(".") && x.IsName)
                {
                    string q = x.Text.ToLowerInvariant();
                    if ((q == "sys" || q == "information_schema") && i + 2 < b && t[i + 2].IsName)
                    {
                        string v = (q == "sys" ? "sys_" : "is_") + t[i + 2].Text.ToLowerInvariant();
                        Catalog.Add(v);
                        sb.Append(' ').Append(v);
                        i += 3; continue;
                    }
                    if (q == "dbo" || q == "guest") { i += 2; continue; }
                    // 数据库名.dbo.x 或 数据库名..x
                    if (i + 2 < b && (t[i + 2].IsOp(".") || (t[i + 2].IsName && t[i + 2].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 3 < b && t[i + 3].IsOp("."))))
                    {
                        i += t[i + 2].IsOp(".") ? 3 : 4; continue;
                    }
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
                    if (i < b && t[i].Is("TOP"))
                    {
                        i++;
                        if (t[i].IsOp("(")) { int j = Match(t, i); limit = Range(t, i + 1, j); i = j + 1; }
                        else { limit = t[i].Text; i++; }
                        if (i < b && t[i].Is("PERCENT")) { i++; limit = null; }
                        if (i < b && t[i].Is("WITH") && i + 1 < b && t[i + 1].Is("TIES")) i += 2;
                    }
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
                if (w == "WITH" && nx != null && nx.IsOp("(") && i + 2 < b && (t[i + 2].Is("NOLOCK") || t[i + 2].Is("ROWLOCK") || t[i + 2].Is("UPDLOCK") || t[i + 2].Is("READPAST") || t[i + 2].Is("HOLDLOCK") || t[i + 2].Is("TABLOCK") || t[i + 2].Is("INDEX")))
                {
                    i = Match(t, i + 1) + 1; continue;
                }
                if (w == "CURRENT_TIMESTAMP") { sb.Append(" " + Now); i++; continue; }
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
        { "SUBSTRING", "LEFT", "RIGHT", "LTRIM", "RTRIM", "UPPER", "LOWER", "REPLACE", "STR", "NEWID", "DB_NAME", "SCHEMA_NAME", "OBJECT_NAME", "REPLICATE", "SPACE", "TYPE_NAME" };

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
                    if (f == "ISNULL" || f == "COALESCE") return StringOperand(t, j - 1, true, a, b);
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
            switch (bt)
            {
                case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                    return "CAST(" + expr + " AS INTEGER)";
                case "float": case "real":
                    return "CAST(" + expr + " AS REAL)";
                case "decimal": case "numeric": case "money": case "smallmoney":
                    return "CAST(" + expr + " AS REAL)";
                case "datetime": case "date": case "smalldatetime": case "datetime2":
                    return "T_TODATE(" + expr + ")";
                default:
                    {
                        string s = "T_TOSTR(" + expr + "," + (style ?? "0") + ")";
                        if (p < 0 && (bt.Contains("char"))) len = 30;
                        return len > 0 ? "substr(" + s + ",1," + len + ")" : s;
                    }
            }
        }

        string Function(string w, List<Tok> t, int a, int b)
        {
            List<List<Tok>> args = a < b ? SplitCommas(t, a, b) : new List<List<Tok>>();
            switch (w)
            {
                case "GETDATE": case "SYSDATETIME": return Now;
                case "GETUTCDATE": return "strftime('%Y-%m-%d %H:%M:%f','now')";
                case "ISNULL": return "ifnull(" + Arg(args, 0) + "," + Arg(args, 1) + ")";
                case "LEN": return "length(rtrim(" + Arg(args, 0) + "))";
                case "DATALENGTH": return "length(" + Arg(args, 0) + ")";
                case "SUBSTRING": return "substr(" + Arg(args, 0) + "," + Arg(args, 1) + "," + Arg(args, 2) + ")";
                case "LEFT": return "substr(" + Arg(args, 0) + ",1," + Arg(args, 1) + ")";
                case "RIGHT": return "substr(" + Arg(args, 0) + ",-(" + Arg(args, 1) + "))";
                case "CHARINDEX": return "instr(" + Arg(args, 1) + "," + Arg(args, 0) + ")";
                case "NEWID": return "T_NEWID()";
                case "SCOPE_IDENTITY": return "last_insert_rowid()";
                case "YEAR": return "CAST(strftime('%Y'," + Arg(args, 0) + ") AS INTEGER)";
                case "MONTH": return "CAST(strftime('%m'," + Arg(args, 0) + ") AS INTEGER)";
                case "DAY": return "CAST(strftime('%d'," + Arg(args, 0) + ") AS INTEGER)";
                case "DATEDIFF": return "T_DATEDIFF('" + args[0][0].Text + "'," + Arg(args, 1) + "," + Arg(args, 2) + ")";
                case "DATEADD": return "T_DATEADD('" + args[0][0].Text + "'," + Arg(args, 1) + "," + Arg(args, 2) + ")";
                case "DATEPART": return "T_DATEPART('" + args[0][0].Text + "'," + Arg(args, 1) + ")";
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
                case "OBJECT_NAME":
                    Catalog.Add("sys_objects");
                    return "(SELECT name FROM sys_objects WHERE object_id = " + Arg(args, 0) + ")";
                case "OBJECT_DEFINITION":
                    Catalog.Add("sys_sql_modules");
                    return "(SELECT definition FROM sys_sql_modules WHERE object_id = " + Arg(args, 0) + ")";
                case "TYPE_NAME":
                    Catalog.Add("sys_types");
                    return "(SELECT name FROM sys_types WHERE user_type_id = " + Arg(args, 0) + ")";
                case "COLUMNPROPERTY":
                    Catalog.Add("sys_columns");
                    return "(SELECT CASE lower(" + Arg(args, 2) + ") WHEN 'isidentity' THEN is_identity WHEN 'allowsnull' THEN is_nullable WHEN 'precision' THEN (CASE WHEN precision > 0 OR max_length = -1 THEN precision WHEN system_type_id IN (231, 239) THEN max_length / 2 ELSE max_length END) WHEN 'scale' THEN scale ELSE NULL END FROM sys_columns WHERE object_id = " + Arg(args, 0) + " AND name = " + Arg(args, 1) + ")";
                case "OBJECTPROPERTY":
                    Catalog.Add("sys_objects");
                    return "(SELECT CASE lower(" + Arg(args, 1) + ") WHEN 'isusertable' THEN type = 'U' WHEN 'isview' THEN type = 'V' WHEN 'isprocedure' THEN type = 'P' " +
                        "WHEN 'istablefunction' THEN type IN ('TF','IF') WHEN 'isscalarfunction' THEN type = 'FN' WHEN 'ismsshipped' THEN 0 ELSE NULL END FROM sys_objects WHERE object_id = " + Arg(args, 0) + ")";
                case "SCHEMA_NAME": return "'dbo'";
                case "SCHEMA_ID": return "1";
                case "DB_NAME": return Lit(mySession.Database);
                case "DB_ID": return "1";
                case "USER_NAME": case "CURRENT_USER": return "'dbo'";
                case "SUSER_SNAME": case "SUSER_NAME": return Lit(mySession.Login);
                case "ISNUMERIC": return "T_ISNUMERIC(" + Arg(args, 0) + ")";
                case "LOWER": case "UPPER": case "LTRIM": case "RTRIM": case "REPLACE": case "ABS": case "ROUND": case "COALESCE":
                case "COUNT": case "SUM": case "MAX": case "MIN": case "AVG": case "EXISTS": case "IN": case "VALUES": case "ROW_NUMBER":
                case "NULLIF":
                    return null;
            }
            return null;
        }
    }
}

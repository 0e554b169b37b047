// Stand-in for Microsoft SQL Server: the catalog views (sys.*) that the project queries (WinAutoCode.BULayer BUDBCenter
// and DBList, the SMO and SQL-DMO stand-ins), filled as SQLite temp tables from the current database
// when a statement names them, and OBJECT_ID. The list is in CATALOG.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Catalog
    {
        const string N = "nvarchar(128) COLLATE NOCASE";
        static readonly Dictionary<string, string> Shapes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "sys_objects", "object_id int, name " + N + ", principal_id int, schema_id int, parent_object_id int, type " + N + ", type_desc " + N + ", create_date datetime, modify_date datetime, is_ms_shipped bit, is_published bit, is_schema_published bit" },
            { "sys_columns", "object_id int, name " + N + ", column_id int, system_type_id tinyint, user_type_id int, max_length smallint, precision tinyint, scale tinyint, collation_name " + N + ", is_nullable bit, is_ansi_padded bit, is_rowguidcol bit, is_identity bit, is_computed bit, is_filestream bit, is_replicated bit, is_xml_document bit, default_object_id int, rule_object_id int" },
            { "sys_types", "name " + N + ", system_type_id tinyint, user_type_id int, schema_id int, principal_id int, max_length smallint, precision tinyint, scale tinyint, collation_name " + N + ", is_nullable bit, is_user_defined bit, is_assembly_type bit, default_object_id int, rule_object_id int, is_table_type bit" },
            { "sys_identity_columns", "object_id int, name " + N + ", column_id int, system_type_id tinyint, user_type_id int, max_length smallint, precision tinyint, scale tinyint, is_nullable bit, is_identity bit, seed_value bigint, increment_value bigint, last_value bigint" },
            { "sys_default_constraints", "object_id int, name " + N + ", principal_id int, schema_id int, parent_object_id int, type " + N + ", type_desc " + N + ", create_date datetime, modify_date datetime, is_ms_shipped bit, parent_column_id int, definition nvarchar(4000), is_system_named bit" },
            { "sys_indexes", "object_id int, name " + N + ", index_id int, type tinyint, type_desc " + N + ", is_unique bit, data_space_id int, is_primary_key bit, is_unique_constraint bit, is_disabled bit" },
            { "sys_index_columns", "object_id int, index_id int, index_column_id int, column_id int, key_ordinal tinyint, partition_ordinal tinyint, is_descending_key bit, is_included_column bit" },
            { "sys_extended_properties", "class tinyint, class_desc " + N + ", major_id int, minor_id int, name " + N + ", value nvarchar(4000)" },
            { "sys_sql_modules", "object_id int, definition nvarchar(-1), uses_ansi_nulls bit, uses_quoted_identifier bit, is_schema_bound bit" },
            { "sys_system_sql_modules", "object_id int, definition nvarchar(-1)" },
            { "sys_databases", "name " + N + ", database_id int, create_date datetime, compatibility_level tinyint, state tinyint, state_desc " + N },
        };

        // name, system_type_id, max_length, precision, scale
        static readonly object[][] TypeRows =
        {
            new object[] { "image", 34, 16, 0, 0 }, new object[] { "text", 35, 16, 0, 0 }, new object[] { "uniqueidentifier", 36, 16, 0, 0 },
            new object[] { "date", 40, 3, 10, 0 }, new object[] { "time", 41, 5, 16, 7 }, new object[] { "datetime2", 42, 8, 27, 7 },
            new object[] { "tinyint", 48, 1, 3, 0 }, new object[] { "smallint", 52, 2, 5, 0 }, new object[] { "int", 56, 4, 10, 0 },
            new object[] { "smalldatetime", 58, 4, 16, 0 }, new object[] { "real", 59, 4, 24, 0 }, new object[] { "money", 60, 8, 19, 4 },
            new object[] { "datetime", 61, 8, 23, 3 }, new object[] { "float", 62, 8, 53, 0 }, new object[] { "ntext", 99, 16, 0, 0 },
            new object[] { "bit", 104, 1, 1, 0 }, new object[] { "decimal", 106, 17, 38, 38 }, new object[] { "numeric", 108, 17, 38, 38 },
            new object[] { "smallmoney", 122, 4, 10, 4 }, new object[] { "bigint", 127, 8, 19, 0 }, new object[] { "varbinary", 165, 8000, 0, 0 },
            new object[] { "varchar", 167, 8000, 0, 0 }, new object[] { "binary", 173, 8000, 0, 0 }, new object[] { "char", 175, 8000, 0, 0 },
            new object[] { "timestamp", 189, 8, 0, 0 }, new object[] { "nvarchar", 231, 8000, 0, 0 }, new object[] { "nchar", 239, 8000, 0, 0 },
            new object[] { "xml", 241, -1, 0, 0 },
        };

        static string TypeDesc(string t)
        {
            switch (t)
            {
                case "U": return "USER_TABLE";
                case "V": return "VIEW";
                case "P": return "SQL_STORED_PROCEDURE";
                case "FN": return "SQL_SCALAR_FUNCTION";
                case "TF": return "SQL_TABLE_VALUED_FUNCTION";
                case "IF": return "SQL_INLINE_TABLE_VALUED_FUNCTION";
                case "PK": return "PRIMARY_KEY_CONSTRAINT";
                case "D": return "DEFAULT_CONSTRAINT";
            }
            // Codes not listed come back unchanged, so a trigger shows type_desc TR rather than
            // SQL Server's SQL_TRIGGER.
            return t;
        }

        class Obj { public long Id; public string Name, Type, Parent, Definition; public object Created, Modified; }

        static void Fill(SqlSession s, string table, List<object[]> rows)
        {
            string shape = Shapes[table];
            s.Run("DROP TABLE IF EXISTS temp." + table);
            s.Run("CREATE TEMP TABLE " + table + " (" + shape + ")");
            if (rows.Count == 0) return;
            int n = shape.Split(',').Length;
            string ins = "INSERT INTO temp." + table + " VALUES (" + string.Join(",", Enumerable.Range(0, n).Select(i => "@p" + i)) + ")";
            foreach (object[] r in rows) s.Run(ins, r);
        }

        static void Add(List<object[]> rows, params object[] v) { rows.Add(v); }

        /// <summary>建立语句用到的目录视图</summary>
        public static void Materialize(SqlSession s, HashSet<string> wanted)
        {
            foreach (string w in wanted)
                if (!Shapes.ContainsKey(w) && w != "sys_all_objects")
                    throw new TSqlException(208, 16, "Invalid object name '" + w.Replace("sys_", "sys.") + "'.");

            // 表和视图
            List<object[]> master = s.Rows("SELECT name, type FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name NOT LIKE '__tds_%' ORDER BY name");
            Dictionary<string, List<ColDef>> cols = new Dictionary<string, List<ColDef>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, List<string>> pks = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> pkNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (object[] m in master)
            {
                string name = (string)m[0];
                List<string> pk; string pkName;
                cols[name] = s.LoadColumns(name, out pk, out pkName);
                if ((string)m[1] == "table" && pk != null) { pks[name] = pk; pkNames[name] = pkName; }
            }
            // 同步对象编号: 表/视图/主键/默认值各有一行, 编号不变
            List<Obj> objs = s.Rows("SELECT object_id, name, type, parent, definition, create_date, modify_date FROM __tds_objects").Select(r => new Obj
            { Id = Convert.ToInt64(r[0]), Name = (string)r[1], Type = (string)r[2], Parent = r[3] as string ?? "", Definition = r[4] as string, Created = r[5], Modified = r[6] }).ToList();
            List<Tuple<string, string, string>> need = new List<Tuple<string, string, string>>();
            foreach (object[] m in master)
            {
                string name = (string)m[0];
                need.Add(Tuple.Create(name, (string)m[1] == "table" ? "U" : "V", ""));
                if (pkNames.ContainsKey(name)) need.Add(Tuple.Create(pkNames[name], "PK", name));
                foreach (ColDef c in cols[name]) if ((string)m[1] == "table" && c.Default != null) need.Add(Tuple.Create(c.DefaultName, "D", name));
            }
            bool changed = false;
            foreach (Obj o in objs.Where(o => o.Type == "U" || o.Type == "V" || o.Type == "PK" || o.Type == "D").ToList())
                if (!need.Any(x => x.Item2 == o.Type && x.Item1.Equals(o.Name, StringComparison.OrdinalIgnoreCase) && x.Item3.Equals(o.Parent, StringComparison.OrdinalIgnoreCase)))
                { s.Run("DELETE FROM __tds_objects WHERE object_id = @p0", o.Id); changed = true; }
            // An object is identified by name, type and parent, so a renamed table gets a new
            // object_id, whereas sp_rename in SQL Server keeps it; create_date is the time the
            // object was first noticed here.
            foreach (Tuple<string, string, string> x in need)
                if (!objs.Any(o => o.Type == x.Item2 && o.Name.Equals(x.Item1, StringComparison.OrdinalIgnoreCase) && o.Parent.Equals(x.Item3, StringComparison.OrdinalIgnoreCase)))
                {
                    string now = SqlFunctions.Format(DateTime.Now);
                    s.Run("INSERT INTO __tds_objects(name, type, parent, create_date, modify_date) VALUES (@p0, @p1, @p2, @p3, @p3)", x.Item1, x.Item2, x.Item3, now);
                    changed = true;
                }
            if (changed)
                objs = s.Rows("SELECT object_id, name, type, parent, definition, create_date, modify_date FROM __tds_objects").Select(r => new Obj
                { Id = Convert.ToInt64(r[0]), Name = (string)r[1], Type = (string)r[2], Parent = r[3] as string ?? "", Definition = r[4] as string, Created = r[5], Modified = r[6] }).ToList();
            Func<string, string, long> idOf = (name, type) => objs.Where(o => o.Type == type && o.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(o => o.Id).FirstOrDefault();
            Func<string, string, string, long> idOfChild = (name, type, parent) => objs.Where(o => o.Type == type && o.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && o.Parent.Equals(parent, StringComparison.OrdinalIgnoreCase)).Select(o => o.Id).FirstOrDefault();

            List<object[]> objRows = new List<object[]>();
            foreach (Obj o in objs.OrderBy(o => o.Id))
            {
                long parent = o.Parent == "" ? 0 : idOf(o.Parent, "U");
                Add(objRows, o.Id, o.Name, null, 1, parent, o.Type, TypeDesc(o.Type), o.Created, o.Modified, 0, 0, 0);
            }
            foreach (string w in wanted)
            {
                switch (w.ToLowerInvariant())
                {
                    case "sys_objects": Fill(s, w, objRows); break;
                    // sys.all_objects gets the same rows as sys.objects, and is_ms_shipped is
                    // always 0, whereas SQL Server adds its system objects there.
                    case "sys_all_objects":
                        Shapes[w] = Shapes["sys_objects"];
                        Fill(s, w, objRows);
                        break;
                    case "sys_types":
                        // Only the built-in types of TypeRows appear, whereas SQL Server also
                        // lists sysname and user-defined types.
                        Fill(s, w, TypeRows.Select(t => new object[] { t[0], t[1], t[1], 4, null, t[2], t[3], t[4], null, 1, 0, 0, 0, 0, 0 }).ToList());
                        break;
                    case "sys_databases":
                        {
                            int k = 1;
                            // create_date is null, compatibility_level is fixed at 110 and every
                            // database is ONLINE here, unlike SQL Server's real values.
                            Fill(s, w, s.Engine.Databases().Select(d => new object[] { d, k++, null, 110, 0, "ONLINE" }).ToList());
                            break;
                        }
                    case "sys_sql_modules":
                        Fill(s, w, objs.Where(o => o.Definition != null).Select(o => new object[] { o.Id, o.Definition, 1, 1, 0 }).ToList());
                        break;
                    // Always empty here, whereas SQL Server holds the definitions of its system
                    // objects.
                    case "sys_system_sql_modules": Fill(s, w, new List<object[]>()); break;
                    case "sys_extended_properties":
                        {
                            List<object[]> rows = new List<object[]>();
                            foreach (object[] p in s.Rows("SELECT tbl, col, name, value FROM __tds_meta WHERE kind = 'prop'"))
                            {
                                string tb = (string)p[0], col = p[1] as string ?? "";
                                Obj o = objs.FirstOrDefault(x => x.Name.Equals(tb, StringComparison.OrdinalIgnoreCase) && x.Parent == "" && x.Type != "PK" && x.Type != "D");
                                if (o == null) continue;
                                int minor = 0;
                                if (col != "")
                                {
                                    if (!cols.ContainsKey(tb)) continue;
                                    minor = cols[tb].FindIndex(c => c.Name.Equals(col, StringComparison.OrdinalIgnoreCase)) + 1;
                                    if (minor == 0) continue;
                                }
                                rows.Add(new object[] { 1, "OBJECT_OR_COLUMN", o.Id, minor, p[2], p[3] });
                            }
                            Fill(s, w, rows);
                            break;
                        }
                    // sys.default_constraints rows have null create_date and modify_date, unlike
                    // SQL Server.
                    case "sys_columns": case "sys_identity_columns": case "sys_default_constraints":
                        {
                            List<object[]> rows = new List<object[]>();
                            foreach (object[] m in master)
                            {
                                string tb = (string)m[0];
                                long oid = idOf(tb, (string)m[1] == "table" ? "U" : "V");
                                object seq = w == "sys_identity_columns" ? s.Rows("SELECT seq FROM sqlite_sequence WHERE name = @p0 COLLATE NOCASE", tb).Select(r => r[0]).FirstOrDefault() : null;
                                int cid = 0;
                                foreach (ColDef c in cols[tb])
                                {
                                    cid++;
                                    string bt; int tid, ml, pr, sc;
                                    TypeFacts(c.Type, out bt, out tid, out ml, out pr, out sc);
                                    long did = c.Default != null && (string)m[1] == "table" ? idOfChild(c.DefaultName, "D", tb) : 0;
                                    // Character columns always get the collation Chinese_PRC_CI_AS
                                    // rather than the one the column or database really has.
                                    if (w == "sys_columns")
                                        rows.Add(new object[] { oid, c.Name, cid, tid, tid, ml, pr, sc, IsCharType(bt) ? "Chinese_PRC_CI_AS" : null, !c.NotNull, 1, 0, c.Identity, 0, 0, 0, 0, did, 0 });
                                    else if (w == "sys_identity_columns" && c.Identity)
                                        rows.Add(new object[] { oid, c.Name, cid, tid, tid, ml, pr, sc, 0, 1, c.Seed, c.Incr, seq == null || seq is DBNull || Convert.ToInt64(seq) < c.Seed ? null : seq });
                                    else if (w == "sys_default_constraints" && did != 0)
                                        rows.Add(new object[] { did, c.DefaultName, null, 1, oid, "D", "DEFAULT_CONSTRAINT", null, null, 0, cid, c.Default, 0 });
                                }
                            }
                            Fill(s, w, rows);
                            break;
                        }
                    // Only primary keys appear, as clustered index 1; SQL Server also lists a heap
                    // row for tables without one and every other index.
                    case "sys_indexes": case "sys_index_columns":
                        {
                            List<object[]> rows = new List<object[]>();
                            foreach (KeyValuePair<string, List<string>> pk in pks)
                            {
                                long tid = idOf(pk.Key, "U");
                                if (w == "sys_indexes") rows.Add(new object[] { tid, pkNames[pk.Key], 1, 1, "CLUSTERED", 1, 1, 1, 0, 0 });
                                else
                                    for (int k = 0; k < pk.Value.Count; k++)
                                    {
                                        int col = cols[pk.Key].FindIndex(c => c.Name.Equals(pk.Value[k], StringComparison.OrdinalIgnoreCase)) + 1;
                                        rows.Add(new object[] { tid, 1, k + 1, col, k + 1, 0, 0, 0 });
                                    }
                            }
                            Fill(s, w, rows);
                            break;
                        }
                }
            }
        }

        static bool IsCharType(string bt) { return bt.Contains("char") || bt.Contains("text") || bt == "xml"; }

        /// <summary>SQL Server 类型的 system_type_id, max_length (字节), precision, scale</summary>
        public static void TypeFacts(string type, out string bt, out int tid, out int ml, out int pr, out int sc)
        {
            string t = (type ?? "").ToLowerInvariant().Trim();
            bt = t.Split('(')[0].Trim();
            if (bt == "integer") bt = "int";
            if (bt == "sysname") { bt = "nvarchar"; t = "nvarchar(128)"; }
            string b = bt;
            object[] row = TypeRows.FirstOrDefault(r => (string)r[0] == b) ?? TypeRows.First(r => (string)r[0] == "nvarchar");
            if (TypeRows.All(r => (string)r[0] != b)) bt = "nvarchar";
            tid = (int)row[1]; ml = (int)row[2]; pr = (int)row[3]; sc = (int)row[4];
            string args = t.Contains("(") ? t.Substring(t.IndexOf('(') + 1).TrimEnd(')') : null;
            if (IsCharType(bt) && bt != "text" && bt != "ntext" && bt != "xml" || bt == "varbinary" || bt == "binary")
            {
                int n = 1;
                if (args == "max" || args == "-1") ml = -1;
                else { if (args != null) int.TryParse(args, out n); ml = bt.StartsWith("n") ? n * 2 : n; }
            }
            if (bt == "decimal" || bt == "numeric")
            {
                pr = 18; sc = 0;
                if (args != null)
                {
                    string[] a = args.Split(',');
                    int.TryParse(a[0], out pr);
                    if (a.Length > 1) int.TryParse(a[1], out sc);
                }
                ml = pr <= 9 ? 5 : pr <= 19 ? 9 : pr <= 28 ? 13 : 17;
            }
        }
    }
}

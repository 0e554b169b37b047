// Stand-in for Microsoft SQL Server: SQL Server's built-in functions that SQLite lacks
// (CONVERT styles, DATEDIFF, DATEADD, date subtraction, object names), registered as SQLite functions.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class SqlFunctions
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public static void Register()
        {
            foreach (Type t in typeof(SqlFunctions).GetNestedTypes())
                if (typeof(SqliteFunction).IsAssignableFrom(t)) SqliteFunction.RegisterFunction(t);
        }

        public static bool TryDate(object v, out DateTime d)
        {
            d = DateTime.MinValue;
            if (v == null || v is DBNull) return false;
            if (v is DateTime) { d = (DateTime)v; return true; }
            if (v is long || v is double) { d = new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v)); return true; }
            string s = v.ToString().Trim();
            string[] f = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d", "yyyy/M/d H:m:s", "yyyy/M/d" };
            return DateTime.TryParseExact(s, f, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        static object Date(object v)
        {
            DateTime d;
            if (v == null || v is DBNull) return DBNull.Value;
            if (!TryDate(v, out d)) throw new TSqlException(241, 16, "Conversion failed when converting date and/or time from character string.");
            return d;
        }

        public static string Format(DateTime d) { return d.ToString(DateFormat, CultureInfo.InvariantCulture); }

        /// <summary>CONVERT(char, x, style) 的日期样式 (项目用到的 12, 111, 120)</summary>
        public static string Style(DateTime d, int style)
        {
            string f;
            switch (style)
            {
                case 12: f = "yyMMdd"; break;
                case 111: f = "yyyy/MM/dd"; break;
                case 120: f = "yyyy-MM-dd HH:mm:ss"; break;
                // Any style other than 12, 111 and 120 throws here, while SQL Server also accepts
                // many others, such as 101, 112 and 121.
                default: throw new TSqlException(281, 16, style + " is not a valid style number when converting from datetime to a character string.");
            }
            return d.ToString(f, CultureInfo.InvariantCulture);
        }

        /// <summary>DATEDIFF/DATEADD 的日期部分: 项目只用 MINUTE</summary>
        static void CheckPart(object part, string fn)
        {
            // Only minute is accepted, unlike SQL Server, whose DATEDIFF and DATEADD also take
            // parts such as year, day, hour and second.
            if (!string.Equals(Convert.ToString(part), "minute", StringComparison.OrdinalIgnoreCase))
                throw new TSqlException(155, 15, "'" + part + "' is not a recognized " + fn + " option.");
        }

        [SqliteFunction(Name = "T_DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
        public class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = Date(a[1]), y = Date(a[2]);
                if (x is DBNull || y is DBNull) return DBNull.Value;
                CheckPart(a[0], "datediff");
                // 跨过的分钟边界数
                return ((DateTime)y).Ticks / TimeSpan.TicksPerMinute - ((DateTime)x).Ticks / TimeSpan.TicksPerMinute;
            }
        }

        [SqliteFunction(Name = "T_DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
        public class DateAdd : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = Date(a[2]);
                if (x is DBNull || a[1] == null || a[1] is DBNull) return DBNull.Value;
                CheckPart(a[0], "dateadd");
                DateTime d = ((DateTime)x).AddMinutes((int)Convert.ToDouble(a[1], CultureInfo.InvariantCulture));
                // The result is text in DateFormat rather than a datetime value, unlike SQL
                // Server, whose DATEADD returns the type of its date argument.
                return Format(d);
            }
        }

        [SqliteFunction(Name = "T_TOSTR", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class ToStr : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object v = a[0];
                if (v == null || v is DBNull) return DBNull.Value;
                int style = a[1] == null || a[1] is DBNull ? 0 : Convert.ToInt32(a[1]);
                DateTime d;
                string s = v as string;
                if (v is DateTime || (s != null && s.Length >= 10 && s[4] == '-' && s[7] == '-' && TryDate(s, out d)))
                {
                    TryDate(v, out d);
                    if (style == 0 && v is DateTime) return Format(d);
                    if (style == 0) return s;
                    return Style(d, style);
                }
                if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
                if (v is byte[]) return System.Text.Encoding.Unicode.GetString((byte[])v);
                return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        [SqliteFunction(Name = "T_DAYS", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class Days : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = Date(a[0]), y = Date(a[1]);
                if (x is DBNull || y is DBNull) return DBNull.Value;
                // Subtracting dates gives a fractional day count here, unlike SQL Server, where
                // datetime minus datetime is itself a datetime counted from 1900-01-01.
                return ((DateTime)x - (DateTime)y).TotalDays;
            }
        }

        /// <summary>'dbo.[x]' 形式的对象名 -> x</summary>
        [SqliteFunction(Name = "T_OBJNAME", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class ObjName : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (a[0] == null || a[0] is DBNull) return DBNull.Value;
                string s = a[0].ToString().Trim();
                int dot = s.LastIndexOf('.');
                if (dot >= 0 && !(s.EndsWith("]") && s.LastIndexOf('[') > dot)) s = s.Substring(dot + 1);
                else if (dot >= 0) s = s.Substring(s.LastIndexOf('['));
                return s.Trim('[', ']', '"');
            }
        }
    }
}

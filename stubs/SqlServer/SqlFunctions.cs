// Stand-in for Microsoft SQL Server: SQL Server's built-in functions that SQLite lacks
// (CONVERT styles, DATEDIFF, DATEADD, DATEPART, NEWID, ISNUMERIC), registered as SQLite functions.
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

        /// <summary>CONVERT(char, x, style) 的日期样式</summary>
        public static string Style(DateTime d, int style)
        {
            string f;
            switch (style)
            {
                case 1: f = "MM/dd/yy"; break;
                case 101: f = "MM/dd/yyyy"; break;
                case 2: f = "yy.MM.dd"; break;
                case 102: f = "yyyy.MM.dd"; break;
                case 3: f = "dd/MM/yy"; break;
                case 103: f = "dd/MM/yyyy"; break;
                case 4: f = "dd.MM.yy"; break;
                case 104: f = "dd.MM.yyyy"; break;
                case 5: f = "dd-MM-yy"; break;
                case 105: f = "dd-MM-yyyy"; break;
                case 8: case 108: f = "HH:mm:ss"; break;
                case 10: f = "MM-dd-yy"; break;
                case 110: f = "MM-dd-yyyy"; break;
                case 11: f = "yy/MM/dd"; break;
                case 111: f = "yyyy/MM/dd"; break;
                case 12: f = "yyMMdd"; break;
                case 112: f = "yyyyMMdd"; break;
                case 20: case 120: f = "yyyy-MM-dd HH:mm:ss"; break;
                case 21: case 121: f = "yyyy-MM-dd HH:mm:ss.fff"; break;
                case 23: f = "yyyy-MM-dd"; break;
                case 126: f = "yyyy-MM-ddTHH:mm:ss.fff"; break;
                default: f = "MMM d yyyy h:mmtt"; break;
            }
            return d.ToString(f, CultureInfo.InvariantCulture);
        }

        static long Part(string part, DateTime a, DateTime b)
        {
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return b.Year - a.Year;
                case "quarter": case "qq": case "q": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": case "mm": case "m": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "day": case "dd": case "d": case "dayofyear": case "dy": case "y": return (long)(b.Date - a.Date).TotalDays;
                case "week": case "wk": case "ww": return (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                case "hour": case "hh": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": case "mi": case "n": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": case "ss": case "s": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                case "millisecond": case "ms": return (long)(b - a).TotalMilliseconds;
            }
            throw new TSqlException(155, 15, "'" + part + "' is not a recognized datediff option.");
        }

        static long Trunc(DateTime d, long unit) { return d.Ticks - d.Ticks % unit; }

        [SqliteFunction(Name = "T_DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
        public class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = Date(a[1]), y = Date(a[2]);
                if (x is DBNull || y is DBNull) return DBNull.Value;
                return Part(a[0].ToString(), (DateTime)x, (DateTime)y);
            }
        }

        [SqliteFunction(Name = "T_DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
        public class DateAdd : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = Date(a[2]);
                if (x is DBNull || a[1] == null || a[1] is DBNull) return DBNull.Value;
                DateTime d = (DateTime)x;
                double n = Convert.ToDouble(a[1], CultureInfo.InvariantCulture);
                int k = (int)n;
                switch (a[0].ToString().ToLowerInvariant())
                {
                    case "year": case "yy": case "yyyy": d = d.AddYears(k); break;
                    case "quarter": case "qq": case "q": d = d.AddMonths(3 * k); break;
                    case "month": case "mm": case "m": d = d.AddMonths(k); break;
                    case "day": case "dd": case "d": case "dayofyear": case "dy": case "y": d = d.AddDays(k); break;
                    case "week": case "wk": case "ww": d = d.AddDays(7 * k); break;
                    case "hour": case "hh": d = d.AddHours(k); break;
                    case "minute": case "mi": case "n": d = d.AddMinutes(k); break;
                    case "second": case "ss": case "s": d = d.AddSeconds(k); break;
                    case "millisecond": case "ms": d = d.AddMilliseconds(k); break;
                    default: throw new TSqlException(155, 15, "'" + a[0] + "' is not a recognized dateadd option.");
                }
                return Format(d);
            }
        }

        [SqliteFunction(Name = "T_DATEPART", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class DatePart : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = Date(a[1]);
                if (x is DBNull) return DBNull.Value;
                DateTime d = (DateTime)x;
                switch (a[0].ToString().ToLowerInvariant())
                {
                    case "year": case "yy": case "yyyy": return (long)d.Year;
                    case "quarter": case "qq": case "q": return (long)((d.Month - 1) / 3 + 1);
                    case "month": case "mm": case "m": return (long)d.Month;
                    case "day": case "dd": case "d": return (long)d.Day;
                    case "dayofyear": case "dy": case "y": return (long)d.DayOfYear;
                    case "weekday": case "dw": return (long)d.DayOfWeek + 1;
                    case "hour": case "hh": return (long)d.Hour;
                    case "minute": case "mi": case "n": return (long)d.Minute;
                    case "second": case "ss": case "s": return (long)d.Second;
                    case "millisecond": case "ms": return (long)d.Millisecond;
                }
                throw new TSqlException(155, 15, "'" + a[0] + "' is not a recognized datepart option.");
            }
        }

        [SqliteFunction(Name = "T_TODATE", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class ToDate : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = Date(a[0]);
                return x is DBNull ? x : Format((DateTime)x);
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
                return ((DateTime)x - (DateTime)y).TotalDays;
            }
        }

        [SqliteFunction(Name = "T_NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class NewId : SqliteFunction
        {
            public override object Invoke(object[] a) { return Guid.NewGuid().ToString().ToUpperInvariant(); }
        }

        [SqliteFunction(Name = "T_ISNUMERIC", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class IsNumeric : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                double d;
                if (a[0] is long || a[0] is double) return 1L;
                return a[0] != null && double.TryParse(a[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? 1L : 0L;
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

// Stand-in for Microsoft SQL Server: TDS data types (column metadata, row values, RPC parameter
// values) for the types the stand-in answers with and the types SqlClient sends.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    public static class TdsTypes
    {
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        static void B(Stream s, int b) { s.WriteByte((byte)b); }
        static void U16(Stream s, int v) { B(s, v); B(s, v >> 8); }
        static void W(Stream s, byte[] b) { s.Write(b, 0, b.Length); }

        static void Scale(string type, out byte prec, out byte scale)
        {
            prec = 38; scale = 0;
            int i = type.IndexOf('(');
            if (type.StartsWith("money") || type.StartsWith("smallmoney")) { prec = 19; scale = 4; return; }
            if (i < 0) { scale = 0; prec = 18; return; }
            string[] a = type.Substring(i + 1).TrimEnd(')').Split(',');
            int p; int sc;
            if (int.TryParse(a[0].Trim(), out p)) prec = (byte)Math.Min(38, Math.Max(1, p));
            if (a.Length > 1 && int.TryParse(a[1].Trim(), out sc)) scale = (byte)Math.Min((int)prec, Math.Max(0, sc));
        }

        public static void WriteResult(Stream s, ResultSet rs)
        {
            B(s, 0x81); U16(s, rs.Names.Count);
            for (int c = 0; c < rs.Names.Count; c++)
            {
                s.Write(new byte[4], 0, 4);
                U16(s, 0x0001 | 0x0008);
                string t = rs.Types[c];
                // A decimal column is always described with precision 38 in this stub, whatever
                // precision its type name gives. Any type name not listed, sized nvarchar or
                // varchar included, goes out as 0xE7 with length 0xFFFF and one fixed collation.
                // SQL Server describes each column with its declared type, precision, length and
                // collation.
                if (t == "int") { B(s, 0x26); B(s, 4); }
                else if (t == "bigint") { B(s, 0x26); B(s, 8); }
                else if (t == "bit") { B(s, 0x68); B(s, 1); }
                else if (t == "float") { B(s, 0x6D); B(s, 8); }
                else if (t == "datetime") { B(s, 0x6F); B(s, 8); }
                else if (t == "uniqueidentifier") { B(s, 0x24); B(s, 16); }
                else if (t.StartsWith("decimal")) { byte p, sc; Scale(t, out p, out sc); B(s, 0x6A); B(s, 17); B(s, 38); B(s, sc); }
                else if (t == "varbinary") { B(s, 0xA5); U16(s, 0xFFFF); }
                else if (t == "xml") { B(s, 0xF1); B(s, 0); }
                else { B(s, 0xE7); U16(s, 0xFFFF); W(s, Collation); }
                string n = rs.Names[c] ?? "";
                B(s, n.Length); W(s, Encoding.Unicode.GetBytes(n));
            }
            foreach (object[] row in rs.Rows)
            {
                B(s, 0xD1);
                for (int c = 0; c < rs.Names.Count; c++) WriteValue(s, rs.Types[c], row[c]);
            }
        }

        static void Plp(Stream s, byte[] data)
        {
            if (data == null) { W(s, BitConverter.GetBytes(-1L)); return; }
            W(s, BitConverter.GetBytes((long)data.Length));
            if (data.Length > 0) { W(s, BitConverter.GetBytes(data.Length)); W(s, data); }
            W(s, new byte[4]);
        }

        public static byte[] DecimalBytes(decimal d, byte scale)
        {
            d = Math.Round(d, scale);
            for (int i = 0; i < scale; i++) d *= 10;
            d = decimal.Truncate(d);
            int[] bits = decimal.GetBits(d);
            byte[] r = new byte[17];
            r[0] = (byte)(d < 0 ? 0 : 1);
            Buffer.BlockCopy(BitConverter.GetBytes(bits[0]), 0, r, 1, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(bits[1]), 0, r, 5, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(bits[2]), 0, r, 9, 4);
            return r;
        }

        public static byte[] DateTimeBytes(DateTime dt)
        {
            int days = (int)(dt.Date - Base1900).TotalDays;
            long ticks = (long)Math.Round(dt.TimeOfDay.Ticks / 10000m * 0.3m);
            if (ticks >= 25920000) { ticks = 0; days++; }
            byte[] r = new byte[8];
            Buffer.BlockCopy(BitConverter.GetBytes(days), 0, r, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes((uint)ticks), 0, r, 4, 4);
            return r;
        }

        public static void WriteValue(Stream s, string t, object v)
        {
            bool nul = v == null || v is DBNull;
            if (t == "int" || t == "bigint")
            {
                if (nul) { B(s, 0); return; }
                long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                if (t == "int") { B(s, 4); W(s, BitConverter.GetBytes((int)l)); } else { B(s, 8); W(s, BitConverter.GetBytes(l)); }
            }
            else if (t == "bit") { if (nul) B(s, 0); else { B(s, 1); B(s, Convert.ToBoolean(v) ? 1 : 0); } }
            else if (t == "float") { if (nul) B(s, 0); else { B(s, 8); W(s, BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture))); } }
            else if (t == "datetime") { if (nul) B(s, 0); else { B(s, 8); W(s, DateTimeBytes((DateTime)v)); } }
            else if (t == "uniqueidentifier") { if (nul) B(s, 0); else { B(s, 16); W(s, ((Guid)v).ToByteArray()); } }
            else if (t.StartsWith("decimal"))
            {
                if (nul) { B(s, 0); return; }
                byte p, sc; Scale(t, out p, out sc);
                B(s, 17); W(s, DecimalBytes(Convert.ToDecimal(v, CultureInfo.InvariantCulture), sc));
            }
            else if (t == "varbinary") Plp(s, nul ? null : (byte[])v);
            else Plp(s, nul ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        // ---------- RPC parameters ----------
        static byte[] ReadPlp(TdsReader r)
        {
            long total = r.I64();
            if (total == -1) return null;
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                int n = r.I32();
                if (n == 0) break;
                ms.Write(r.Data, r.Pos, n); r.Pos += n;
            }
            return ms.ToArray();
        }

        static decimal ReadDecimal(byte[] b, byte scale)
        {
            // b[0] 符号, 其余为小端数值
            byte[] m = new byte[12];
            Buffer.BlockCopy(b, 1, m, 0, Math.Min(12, b.Length - 1));
            return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), b[0] == 0, scale);
        }

        public static void ReadParam(TdsReader r, RpcParam p)
        {
            int start = r.Pos;
            byte t = r.Byte();
            p.Type = t;
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: case 0x2A: case 0x29: case 0x2B:
                    p.MaxLen = (t == 0x2A || t == 0x29 || t == 0x2B) ? 0 : r.Byte();
                    if (t == 0x2A || t == 0x29 || t == 0x2B) p.Scale = r.Byte();
                    break;
                case 0x28: break;
                case 0x6A: case 0x6C: p.MaxLen = r.Byte(); p.Precision = r.Byte(); p.Scale = r.Byte(); break;
                // The five collation bytes are skipped. Non-Unicode text (0xA7, 0xAF) is later
                // decoded with the process default encoding, whereas SQL Server uses the code page
                // of the collation sent with the parameter.
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: p.MaxLen = r.U16(); r.Take(5); break;
                case 0xA5: case 0xAD: p.MaxLen = r.U16(); break;
                case 0x38: case 0x7F: case 0x32: case 0x30: case 0x34: case 0x3E: case 0x3D: break;
                // Typed XML parameters are rejected in this stub, while SQL Server accepts XML
                // parameters bound to a schema collection.
                case 0xF1: if (r.Byte() != 0) throw new TSqlException(102, 16, "XML 架构参数不受支持"); break;
                default: throw new TSqlException(8016, 16, "The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Parameter type 0x" + t.ToString("X2") + " is not supported.");
            }
            p.TypeInfo = new byte[r.Pos - start];
            Buffer.BlockCopy(r.Data, start, p.TypeInfo, 0, p.TypeInfo.Length);
            // value
            switch (t)
            {
                case 0x38: p.Value = r.I32(); return;
                case 0x7F: p.Value = r.I64(); return;
                case 0x30: p.Value = (int)r.Byte(); return;
                case 0x34: p.Value = (int)(short)r.U16(); return;
                case 0x32: p.Value = r.Byte() != 0; return;
                case 0x3E: p.Value = BitConverter.ToDouble(r.Take(8), 0); return;
            }
            if (t == 0xE7 || t == 0xEF || t == 0xA7 || t == 0xAF || t == 0xA5 || t == 0xAD || t == 0xF1)
            {
                byte[] data;
                if (p.MaxLen == 0xFFFF || t == 0xF1) data = ReadPlp(r);
                else { int n = r.U16(); data = n == 0xFFFF ? null : r.Take(n); }
                if (data == null) p.Value = DBNull.Value;
                else if (t == 0xA5 || t == 0xAD) p.Value = data;
                else if (t == 0xA7 || t == 0xAF) p.Value = Encoding.Default.GetString(data);
                else p.Value = Encoding.Unicode.GetString(data);
                return;
            }
            int len = r.Byte();
            if (len == 0 && t != 0x28) { p.Value = DBNull.Value; return; }
            byte[] v = r.Take(len);
            switch (t)
            {
                case 0x26: p.Value = len == 1 ? v[0] : len == 2 ? BitConverter.ToInt16(v, 0) : len == 4 ? BitConverter.ToInt32(v, 0) : (object)BitConverter.ToInt64(v, 0); break;
                case 0x68: p.Value = v[0] != 0; break;
                case 0x6D: p.Value = len == 4 ? BitConverter.ToSingle(v, 0) : BitConverter.ToDouble(v, 0); break;
                case 0x6A: case 0x6C: p.Value = ReadDecimal(v, p.Scale); break;
                case 0x6E:
                    if (len == 4) p.Value = BitConverter.ToInt32(v, 0) / 10000m;
                    else p.Value = (((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4)) / 10000m;
                    break;
                case 0x6F:
                    if (len == 4) p.Value = Base1900.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2));
                    else p.Value = Base1900.AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3));
                    break;
                case 0x24: p.Value = new Guid(v); break;
                case 0x28: p.Value = len == 0 ? (object)DBNull.Value : new DateTime(1, 1, 1).AddDays(v[0] | (v[1] << 8) | (v[2] << 16)); break;
                case 0x2A:
                    {
                        long ticks = 0; for (int i = len - 4; i >= 0; i--) ticks = (ticks << 8) | v[i];
                        for (int i = p.Scale; i < 7; i++) ticks *= 10;
                        int days = v[len - 3] | (v[len - 2] << 8) | (v[len - 1] << 16);
                        p.Value = new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
                        break;
                    }
                default: p.Value = DBNull.Value; break;
            }
        }

        /// <summary>按参数自己的类型写回输出参数的值</summary>
        public static void WriteParamValue(Stream s, RpcParam p)
        {
            object v = p.Value;
            bool nul = v == null || v is DBNull;
            byte t = p.Type;
            try
            {
                switch (t)
                {
                    case 0x26:
                        if (nul) { B(s, 0); return; }
                        B(s, p.MaxLen);
                        long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                        if (p.MaxLen == 1) B(s, (int)l); else if (p.MaxLen == 2) W(s, BitConverter.GetBytes((short)l));
                        else if (p.MaxLen == 4) W(s, BitConverter.GetBytes((int)l)); else W(s, BitConverter.GetBytes(l));
                        return;
                    case 0x68: if (nul) B(s, 0); else { B(s, 1); B(s, Convert.ToBoolean(v) ? 1 : 0); } return;
                    case 0x6D:
                        if (nul) { B(s, 0); return; }
                        B(s, p.MaxLen);
                        if (p.MaxLen == 4) W(s, BitConverter.GetBytes(Convert.ToSingle(v))); else W(s, BitConverter.GetBytes(Convert.ToDouble(v)));
                        return;
                    case 0x6A: case 0x6C:
                        if (nul) { B(s, 0); return; }
                        byte[] d = DecimalBytes(Convert.ToDecimal(v, CultureInfo.InvariantCulture), p.Scale);
                        B(s, p.MaxLen); s.Write(d, 0, p.MaxLen);
                        return;
                    case 0x6E:
                        if (nul) { B(s, 0); return; }
                        long mny = (long)(Convert.ToDecimal(v) * 10000m);
                        if (p.MaxLen == 4) { B(s, 4); W(s, BitConverter.GetBytes((int)mny)); }
                        else { B(s, 8); W(s, BitConverter.GetBytes((int)(mny >> 32))); W(s, BitConverter.GetBytes((uint)mny)); }
                        return;
                    case 0x6F:
                        if (nul) { B(s, 0); return; }
                        B(s, 8); W(s, DateTimeBytes(v is DateTime ? (DateTime)v : DateTime.Parse(v.ToString(), CultureInfo.InvariantCulture)));
                        return;
                    case 0x24:
                        if (nul) { B(s, 0); return; }
                        B(s, 16); W(s, (v is Guid ? (Guid)v : new Guid(v.ToString())).ToByteArray());
                        return;
                    case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                        {
                            byte[] data = nul ? null : (t == 0xA5 || t == 0xAD) ? (byte[])v
                                : (t == 0xA7 || t == 0xAF) ? Encoding.Default.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture))
                                : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                            if (p.MaxLen == 0xFFFF) { Plp(s, data); return; }
                            if (data == null) { U16(s, 0xFFFF); return; }
                            if (data.Length > p.MaxLen) Array.Resize(ref data, p.MaxLen);
                            U16(s, data.Length); W(s, data);
                            return;
                        }
                    case 0x38: W(s, BitConverter.GetBytes(nul ? 0 : Convert.ToInt32(v))); return;
                    case 0x7F: W(s, BitConverter.GetBytes(nul ? 0L : Convert.ToInt64(v))); return;
                }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            // 其它类型: 以 NULL 返回
            if (t == 0x2A || t == 0x29 || t == 0x2B || t == 0x28) { B(s, 0); return; }
            // This line and the one above both send a zero length. So output parameters of 0x28
            // and of the scaled types read in ReadParam always come back as NULL, where SQL Server
            // returns their real output values.
            B(s, 0);
        }
    }
}

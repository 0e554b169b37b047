// Stand-in for Microsoft SQL Server: a small TDS 7.4 server (the part of the protocol that
// System.Data.SqlClient speaks) that runs each statement on SQLite, one file per database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>TDS 监听程序: 每个连接一个线程</summary>
    public class TdsServer
    {
        TcpListener myListener;
        Thread myThread;
        volatile bool myStopped;
        readonly List<TdsSession> mySessions = new List<TdsSession>();
        public SqlEngine Engine;
        public int Port;
        public string User;
        public string Password;

        public static TdsServer Start(string address, int port, string dataFolder, string user, string password)
        {
            TdsServer aServer = new TdsServer();
            aServer.Engine = new SqlEngine(dataFolder);
            aServer.User = user;
            aServer.Password = password;
            aServer.myListener = new TcpListener(IPAddress.Parse(address), port);
            aServer.myListener.Start();
            aServer.Port = ((IPEndPoint)aServer.myListener.LocalEndpoint).Port;
            aServer.myThread = new Thread(aServer.AcceptLoop);
            aServer.myThread.IsBackground = true;
            aServer.myThread.Start();
            return aServer;
        }

        public void Stop()
        {
            myStopped = true;
            try { myListener.Stop(); } catch { }
            lock (mySessions)
            {
                foreach (TdsSession s in mySessions.ToArray()) s.Close();
            }
        }

        void AcceptLoop()
        {
            while (!myStopped)
            {
                TcpClient aClient;
                try { aClient = myListener.AcceptTcpClient(); }
                catch { if (myStopped) return; continue; }
                TdsSession aSession = new TdsSession(this, aClient);
                lock (mySessions) mySessions.Add(aSession);
                Thread t = new Thread(() =>
                {
                    try { aSession.Run(); }
                    catch (Exception) { }
                    finally
                    {
                        aSession.Close();
                        lock (mySessions) mySessions.Remove(aSession);
                    }
                });
                t.IsBackground = true;
                t.Start();
            }
        }
    }

    /// <summary>SQL Server 风格的错误 (编号, 级别, 状态)</summary>
    public class TSqlException : Exception
    {
        public int Number;
        public byte Class;
        public byte State;
        public TSqlException(int number, byte cls, string message) : base(message)
        {
            Number = number; Class = cls; State = 1;
        }
    }

    /// <summary>一个结果集: 列名, 列类型 (SQL Server 类型名), 行</summary>
    public class ResultSet
    {
        public List<string> Names = new List<string>();
        public List<string> Types = new List<string>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>执行结果的接收者 (TDS 会话把它们写成令牌)</summary>
    public interface IResultSink
    {
        void Result(ResultSet rs);
        void Done(long count, bool hasCount, int curCmd);
        void Info(string message);
        void TranBegin(long id);
        void TranEnd(bool commit, long id);
    }

    /// <summary>RPC 参数</summary>
    public class RpcParam
    {
        public string Name;
        public object Value;
        public bool IsOutput;
        public byte[] TypeInfo;
        public byte Type;
        public int MaxLen;
        public byte Precision;
        public byte Scale;
    }

    /// <summary>一个客户端连接</summary>
    public class TdsSession : IResultSink
    {
        const byte PT_SQLBATCH = 1, PT_RPC = 3, PT_ATTENTION = 6, PT_TM = 14, PT_LOGIN7 = 16, PT_PRELOGIN = 18;
        readonly TdsServer myServer;
        readonly TcpClient myClient;
        readonly Stream myStream;
        int myPacketSize = 4096;
        MemoryStream myOut = new MemoryStream();
        bool myInProc;
        SqlSession mySql;
        string myLoginDatabase;
        static int ourSpid = 51;
        readonly int mySpid;

        public TdsSession(TdsServer server, TcpClient client)
        {
            myServer = server;
            myClient = client;
            myClient.NoDelay = true;
            myStream = client.GetStream();
            mySpid = Interlocked.Increment(ref ourSpid);
        }

        public void Close()
        {
            try { if (mySql != null) mySql.Dispose(); } catch { }
            try { myClient.Close(); } catch { }
        }

        // ---------- packets ----------
        bool ReadFull(byte[] buf, int off, int len)
        {
            while (len > 0)
            {
                int n = myStream.Read(buf, off, len);
                if (n <= 0) return false;
                off += n; len -= n;
            }
            return true;
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            type = 0; status = 0;
            MemoryStream ms = new MemoryStream();
            byte[] hdr = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadFull(hdr, 0, 8)) return null;
                int len = (hdr[2] << 8) | hdr[3];
                byte[] body = new byte[len - 8];
                if (!ReadFull(body, 0, body.Length)) return null;
                if (first) { type = hdr[0]; status = hdr[1]; first = false; }
                ms.Write(body, 0, body.Length);
                if ((hdr[1] & 1) != 0) break;
            }
            return ms.ToArray();
        }

        void Flush(byte type)
        {
            byte[] data = myOut.ToArray();
            myOut = new MemoryStream();
            int max = myPacketSize - 8;
            int off = 0;
            byte pid = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                byte[] p = new byte[n + 8];
                p[0] = type; p[1] = (byte)(last ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                p[4] = (byte)(mySpid >> 8); p[5] = (byte)mySpid; p[6] = pid++; p[7] = 0;
                Buffer.BlockCopy(data, off, p, 8, n);
                myStream.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
            myStream.Flush();
        }

        // ---------- writers ----------
        void B(int b) { myOut.WriteByte((byte)b); }
        void U16(int v) { B(v); B(v >> 8); }
        void U32(long v) { B((int)v); B((int)(v >> 8)); B((int)(v >> 16)); B((int)(v >> 24)); }
        void U64(long v) { U32(v); U32(v >> 32); }
        void Bytes(byte[] b) { myOut.Write(b, 0, b.Length); }
        void BVarChar(string s) { s = s ?? ""; B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { s = s ?? ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        void WriteEnv(int type, byte[] newV, byte[] oldV)
        {
            B(0xE3); U16(1 + 1 + newV.Length + 1 + oldV.Length);
            B(type); B(newV.Length); Bytes(newV); B(oldV.Length); Bytes(oldV);
        }

        static byte[] Ucs(string s) { byte[] b = Encoding.Unicode.GetBytes(s ?? ""); byte[] r = new byte[b.Length + 1]; r[0] = (byte)(s ?? "").Length; Buffer.BlockCopy(b, 0, r, 1, b.Length); return r; }

        void WriteEnvString(int type, string newV, string oldV)
        {
            byte[] n = Ucs(newV), o = Ucs(oldV);
            B(0xE3); U16(1 + n.Length + o.Length); B(type); Bytes(n); Bytes(o);
        }

        void WriteError(int number, byte cls, byte state, string msg, bool info)
        {
            MemoryStream save = myOut; myOut = new MemoryStream();
            U32(number); B(state); B(cls); UsVarChar(msg); BVarChar("SQLSTANDIN"); BVarChar(""); U32(1);
            byte[] body = myOut.ToArray(); myOut = save;
            B(info ? 0xAB : 0xAA); U16(body.Length); Bytes(body);
        }

        void WriteDone(int token, int status, long count)
        {
            B(token); U16(status); U16(0); U64(count);
        }

        // ---------- IResultSink ----------
        public void Result(ResultSet rs) { TdsTypes.WriteResult(myOut, rs); }
        public void Done(long count, bool hasCount, int curCmd) { B(myInProc ? 0xFF : 0xFD); U16(0x01 | (hasCount ? 0x10 : 0)); U16(curCmd); U64(count); }
        public void Info(string message) { WriteError(0, 0, 1, message, true); }
        public void TranBegin(long id)
        {
            byte[] d = BitConverter.GetBytes(id);
            WriteEnv(8, d, new byte[0]);
        }
        public void TranEnd(bool commit, long id)
        {
            WriteEnv(commit ? 9 : 10, new byte[0], BitConverter.GetBytes(id));
        }

        // ---------- main loop ----------
        public void Run()
        {
            byte type, status;
            while (true)
            {
                byte[] msg = ReadMessage(out type, out status);
                if (msg == null) return;
                switch (type)
                {
                    case PT_PRELOGIN: PreLogin(); break;
                    case PT_LOGIN7: if (!Login(msg)) return; break;
                    case PT_SQLBATCH: Request(msg, status, 1); break;
                    case PT_RPC: Request(msg, status, 3); break;
                    case PT_TM: Request(msg, status, 14); break;
                    case PT_ATTENTION: WriteDone(0xFD, 0x20, 0); Flush(4); break;
                    default:
                        WriteError(102, 16, 1, "不支持的 TDS 包类型 " + type, false); WriteDone(0xFD, 2, 0); Flush(4); break;
                }
            }
        }

        void PreLogin()
        {
            // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS
            byte[] ver = { 11, 0, 0x0C, 0x38, 0, 0 };
            int hdrLen = 5 * 5 + 1;
            int off = hdrLen;
            // The encryption option is answered with 2 (encryption not supported), so the login
            // that follows runs without a TLS handshake, unlike SQL Server, which offers
            // encryption during pre-login.
            byte[][] opts = { ver, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            for (int i = 0; i < opts.Length; i++)
            {
                B(i); B(off >> 8); B(off); B(opts[i].Length >> 8); B(opts[i].Length);
                off += opts[i].Length;
            }
            B(0xFF);
            foreach (byte[] o in opts) Bytes(o);
            Flush(4);
        }

        static string Field(byte[] m, int pos, bool password)
        {
            int off = m[pos] | (m[pos + 1] << 8);
            int len = m[pos + 2] | (m[pos + 3] << 8);
            if (len == 0) return "";
            byte[] b = new byte[len * 2];
            Buffer.BlockCopy(m, off, b, 0, b.Length);
            if (password)
                for (int i = 0; i < b.Length; i++)
                {
                    int x = b[i] ^ 0xA5;
                    b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4));
                }
            return Encoding.Unicode.GetString(b);
        }

        bool Login(byte[] m)
        {
            int reqPacket = BitConverter.ToInt32(m, 8);
            string user = Field(m, 40, false);
            string pwd = Field(m, 44, true);
            string db = Field(m, 68, false);
            // Only the single user name and password given to TdsServer.Start are accepted, and
            // they are compared exactly as strings, unlike SQL Server, which checks each login
            // against its own logins and permissions; any other pair gets error 18456 and the
            // session ends.
            if (user != myServer.User || pwd != myServer.Password)
            {
                WriteError(18456, 14, 1, "Login failed for user '" + user + "'.", false);
                WriteDone(0xFD, 2, 0); Flush(4);
                return false;
            }
            if (string.IsNullOrEmpty(db)) db = "master";
            string real = myServer.Engine.FindDatabase(db);
            if (real == null)
            {
                WriteError(4060, 11, 1, "Cannot open database \"" + db + "\" requested by the login. The login failed.", false);
                WriteError(18456, 14, 1, "Login failed for user '" + user + "'.", false);
                WriteDone(0xFD, 2, 0); Flush(4);
                return false;
            }
            myLoginDatabase = real;
            mySql = new SqlSession(myServer.Engine, real);
            if (reqPacket >= 512 && reqPacket <= 32767) myPacketSize = reqPacket;
            WriteEnvString(1, real, "master");
            WriteError(5701, 0, 2, "Changed database context to '" + real + "'.", true);
            WriteEnv(7, Collation, new byte[0]);
            WriteEnvString(2, "us_english", "");
            WriteError(5703, 0, 1, "Changed language setting to us_english.", true);
            // LOGINACK
            MemoryStream save = myOut; myOut = new MemoryStream();
            B(1); B(0x74); B(0); B(0); B(4); BVarChar("Microsoft SQL Server"); B(11); B(0); B(0x0C); B(0x38);
            byte[] ack = myOut.ToArray(); myOut = save;
            B(0xAD); U16(ack.Length); Bytes(ack);
            WriteEnvString(4, myPacketSize.ToString(), myPacketSize.ToString());
            WriteDone(0xFD, 0, 0);
            Flush(4);
            return true;
        }

        static int SkipAllHeaders(byte[] m)
        {
            if (m.Length < 4) return 0;
            int total = BitConverter.ToInt32(m, 0);
            // ALL_HEADERS 存在时其总长度不会超过消息; 没有时第一个字符就是 SQL 文本
            if (total >= 4 && total <= m.Length && total < 1024) return total;
            return 0;
        }

        void Request(byte[] m, byte status, int kind)
        {
            if ((status & 0x08) != 0 || (status & 0x10) != 0)
            {
                mySql.Reset(myLoginDatabase);
                WriteEnv(18, new byte[0], new byte[0]);
            }
            int pos = SkipAllHeaders(m);
            try
            {
                if (kind == 1)
                {
                    myInProc = false;
                    string sql = Encoding.Unicode.GetString(m, pos, m.Length - pos);
                    mySql.ExecuteBatch(sql, null, this);
                    WriteDone(0xFD, 0, 0);
                }
                else if (kind == 14)
                {
                    myInProc = false;
                    int req = m[pos] | (m[pos + 1] << 8);
                    if (req == 5) mySql.BeginTran(this);
                    else if (req == 7) mySql.CommitTran(this);
                    else if (req == 8) mySql.RollbackTran(this);
                    else if (req == 9) { }
                    else throw new TSqlException(102, 16, "不支持的事务请求 " + req);
                    WriteDone(0xFD, 0, 0);
                }
                else
                {
                    Rpc(m, pos);
                }
            }
            catch (TSqlException e)
            {
                WriteError(e.Number, e.Class, e.State, e.Message, false);
                WriteDone(myInProc ? 0xFE : 0xFD, 2, 0);
            }
            catch (Exception e)
            {
                // Any error that the SQLite engine does not raise as a TSqlException is reported
                // as number 50000, class 16, with the engine's message. Client code that checks
                // SqlException.Number therefore sees 50000 here, where SQL Server would give the
                // specific number for that error.
                WriteError(50000, 16, 1, e.Message, false);
                WriteDone(myInProc ? 0xFE : 0xFD, 2, 0);
            }
            myInProc = false;
            Flush(4);
        }

        void Rpc(byte[] m, int pos)
        {
            TdsReader r = new TdsReader(m, pos);
            while (r.Pos < r.Data.Length)
            {
                string proc;
                int nameLen = r.U16();
                if (nameLen == 0xFFFF)
                {
                    int id = r.U16();
                    proc = id == 10 ? "sp_executesql" : id == 12 ? "sp_prepexec" : "sp_" + id;
                }
                else proc = r.Chars(nameLen);
                r.U16(); // option flags
                List<RpcParam> prms = new List<RpcParam>();
                while (r.Pos < r.Data.Length && r.Data[r.Pos] != 0x80 && r.Data[r.Pos] != 0xFF && r.Data[r.Pos] != 0xFE)
                {
                    RpcParam p = new RpcParam();
                    p.Name = r.Chars(r.Byte());
                    p.IsOutput = (r.Byte() & 1) != 0;
                    TdsTypes.ReadParam(r, p);
                    prms.Add(p);
                }
                myInProc = true;
                int retStatus = mySql.ExecuteRpc(proc, prms, this);
                B(0x79); U32(retStatus);
                for (int i = 0; i < prms.Count; i++)
                {
                    if (!prms[i].IsOutput) continue;
                    B(0xAC); U16(i); BVarChar(prms[i].Name); B(1); U32(0); U16(0);
                    Bytes(prms[i].TypeInfo);
                    TdsTypes.WriteParamValue(myOut, prms[i]);
                }
                WriteDone(0xFE, 0, 0);
                if (r.Pos < r.Data.Length) r.Byte(); // batch separator
            }
        }
    }

    /// <summary>读取 TDS 消息</summary>
    public class TdsReader
    {
        public byte[] Data;
        public int Pos;
        public TdsReader(byte[] d, int p) { Data = d; Pos = p; }
        public byte Byte() { return Data[Pos++]; }
        public int U16() { int v = Data[Pos] | (Data[Pos + 1] << 8); Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(Data, Pos); Pos += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(Data, Pos); Pos += 8; return v; }
        public byte[] Take(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(Data, Pos, b, 0, n); Pos += n; return b; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(Data, Pos, n * 2); Pos += n * 2; return s; }
    }
}

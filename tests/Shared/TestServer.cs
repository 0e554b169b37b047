// 测试共用: 在本进程内启动 SQL Server 替身 (stubs/SqlServer), 每个进程一次, 监听 127.0.0.1 的空闲端口,
// 数据目录在临时文件夹; ConnectionString(库名) 在库不存在时先建库, 返回 SqlClient 连接串.
using System;
using System.Data.SqlClient;
using System.IO;
using SqlServerStandIn;

public static class TestServer
{
    public const string User = "sa";
    public const string Password = "Test#Pwd1";
    /// <summary>
    /// Guards both the one-time start of the server and the check-then-create of databases, so two
    /// callers cannot start two servers or create one database twice.
    /// </summary>
    static readonly object ourLock = new object();
    static TdsServer ourServer;

    /// <summary>替身服务 (首次调用时启动)</summary>
    public static TdsServer Server
    {
        get
        {
            lock (ourLock)
            {
                // The first call starts the server and later calls return the same instance, so
                // every test in the process shares one server and one data folder.
                if (ourServer == null)
                {
                    // A new GUID-named folder under the temp path keeps this process's databases
                    // apart from any earlier run.
                    string dir = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N"));
                    // Port 0 lets the system pick a free port; Port and ConnectionString read the
                    // chosen one back from the server.
                    ourServer = TdsServer.Start("127.0.0.1", 0, dir, User, Password);
                    AppDomain.CurrentDomain.ProcessExit += (s, e) =>
                    {
                        // Runs at process exit; any failure to stop the server or delete the
                        // folder is swallowed.
                        try { ourServer.Stop(); Directory.Delete(dir, true); } catch (Exception) { }
                    };
                }
                return ourServer;
            }
        }
    }

    public static int Port { get { return Server.Port; } }

    /// <summary>数据目录 (每个库一个 .sqlite 文件)</summary>
    public static string DataFolder { get { return Server.Engine.Folder; } }

    /// <summary>连接串; 库不存在时先建库</summary>
    public static string ConnectionString(string database)
    {
        TdsServer s = Server;
        lock (ourLock)
        {
            // Execute and Scalar also go through here, so naming a new database in them is enough
            // to create it.
            if (s.Engine.FindDatabase(database) == null) s.Engine.CreateDatabase(database);
        }
        return "Data Source=127.0.0.1," + s.Port + ";Initial Catalog=" + database + ";User Id=" + User + ";Password=" + Password;
    }

    /// <summary>在指定库上执行一段 T-SQL (测试准备数据用)</summary>
    public static void Execute(string database, string sql)
    {
        using (SqlConnection c = new SqlConnection(ConnectionString(database)))
        {
            c.Open();
            using (SqlCommand cmd = new SqlCommand(sql, c)) cmd.ExecuteNonQuery();
        }
    }

    /// <summary>在指定库上取一个值 (测试核对用)</summary>
    public static object Scalar(string database, string sql)
    {
        using (SqlConnection c = new SqlConnection(ConnectionString(database)))
        {
            c.Open();
            using (SqlCommand cmd = new SqlCommand(sql, c)) return cmd.ExecuteScalar();
        }
    }
}

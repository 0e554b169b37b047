// Stand-in for Microsoft SQL Server: the console program. Settings come from App.config
// (appSettings Address, Port, DataFolder, User, Password) and may be overridden on the command
// line as -address X -port N -data DIR -user U -password P. "-script DB FILE" creates database DB
// if missing, runs the T-SQL file FILE on it as one batch and exits.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Settings from App.config are overridden by flag and value pairs, and any unknown flag prints
    /// usage and returns 2. It then either listens on the configured address with the calling
    /// thread asleep forever, or, with -script, starts a temporary server on port 0, runs the file
    /// as one batch through SqlClient using the port that server reports, and stops. The real SQL
    /// Server has no such script option.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string address = ConfigurationManager.AppSettings["Address"] ?? "127.0.0.1";
            string port = ConfigurationManager.AppSettings["Port"] ?? "14330";
            string data = ConfigurationManager.AppSettings["DataFolder"] ?? "data";
            string user = ConfigurationManager.AppSettings["User"] ?? "sa";
            string password = ConfigurationManager.AppSettings["Password"] ?? "";
            string scriptDb = null, scriptFile = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i].TrimStart('-', '/').ToLowerInvariant() == "script" && i + 2 < args.Length)
                {
                    scriptDb = args[i + 1];
                    scriptFile = args[++i + 1];
                    continue;
                }
                switch (args[i].TrimStart('-', '/').ToLowerInvariant())
                {
                    case "address": address = args[i + 1]; break;
                    case "port": port = args[i + 1]; break;
                    case "data": case "datafolder": data = args[i + 1]; break;
                    case "user": user = args[i + 1]; break;
                    case "password": password = args[i + 1]; break;
                    default: Console.Error.WriteLine("用法: SqlServerStandIn.exe [-address 127.0.0.1] [-port 14330] [-data 目录] [-user sa] [-password 密码] [-script 库名 脚本文件]"); return 2;
                }
            }
            if (!Path.IsPathRooted(data)) data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, data);
            if (scriptDb != null)
            {
                TdsServer once = TdsServer.Start("127.0.0.1", 0, data, user, password);
                try
                {
                    if (once.Engine.FindDatabase(scriptDb) == null) once.Engine.CreateDatabase(scriptDb);
                    string conStr = "Data Source=127.0.0.1," + once.Port + ";Initial Catalog=" + scriptDb + ";User Id=" + user + ";Password=" + password + ";Pooling=false";
                    using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(conStr))
                    using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(File.ReadAllText(scriptFile), con))
                    {
                        con.Open();
                        cmd.ExecuteNonQuery();
                    }
                    Console.WriteLine("已在 " + scriptDb + " 上执行 " + scriptFile);
                    return 0;
                }
                finally { once.Stop(); }
            }
            TdsServer server = TdsServer.Start(address, int.Parse(port), data, user, password);
            Console.WriteLine("SQL Server stand-in listening on " + address + "," + server.Port + " data " + data);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

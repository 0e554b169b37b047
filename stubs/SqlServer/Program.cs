// Stand-in for Microsoft SQL Server: the console program. Settings come from App.config
// (appSettings Address, Port, DataFolder, User, Password) and may be overridden on the command
// line as -address X -port N -data DIR -user U -password P.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string address = ConfigurationManager.AppSettings["Address"] ?? "127.0.0.1";
            string port = ConfigurationManager.AppSettings["Port"] ?? "14330";
            string data = ConfigurationManager.AppSettings["DataFolder"] ?? "data";
            string user = ConfigurationManager.AppSettings["User"] ?? "sa";
            string password = ConfigurationManager.AppSettings["Password"] ?? "";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i].TrimStart('-', '/').ToLowerInvariant())
                {
                    case "address": address = args[i + 1]; break;
                    case "port": port = args[i + 1]; break;
                    case "data": case "datafolder": data = args[i + 1]; break;
                    case "user": user = args[i + 1]; break;
                    case "password": password = args[i + 1]; break;
                    default: Console.Error.WriteLine("用法: SqlServerStandIn.exe [-address 127.0.0.1] [-port 14330] [-data 目录] [-user sa] [-password 密码]"); return 2;
                }
            }
            if (!Path.IsPathRooted(data)) data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, data);
            TdsServer server = TdsServer.Start(address, int.Parse(port), data, user, password);
            Console.WriteLine("SQL Server stand-in listening on " + address + "," + server.Port + " data " + data);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

// Stand-in for SQL-DMO (the COM library SQLDMO): only the members that MinoDex.SubstrateLayer.DALayer's BaseDBCmd calls.
// Each call is sent as T-SQL through System.Data.SqlClient to the server given to Connect.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace SQLDMO
{
    public enum SQLDMO_BACKUP_TYPE { SQLDMOBackup_Database = 0 }

    public enum SQLDMO_RESTORE_TYPE { SQLDMORestore_Database = 0 }

    /// <summary>一台服务器 (Connect 之后可用)</summary>
    public interface SQLServer
    {
        void Connect(object ServerName, object Login, object Password);
        void DisConnect();
        string AttachDB(string DBName, string DataFiles);
        Databases Databases { get; }
    }

    public class SQLServerClass : SQLServer
    {
        SqlConnection myConnection;

        public void Connect(object ServerName, object Login, object Password)
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            b.DataSource = Convert.ToString(ServerName);
            b.InitialCatalog = "master";
            b.UserID = Convert.ToString(Login);
            b.Password = Convert.ToString(Password);
            b.Pooling = false;
            myConnection = new SqlConnection(b.ConnectionString);
            myConnection.Open();
        }

        public void DisConnect()
        {
            if (myConnection != null) myConnection.Close();
            myConnection = null;
        }

        internal void Execute(string sql)
        {
            if (myConnection == null) throw new InvalidOperationException("[SQL-DMO]This object has not been connected to a server.");
            using (SqlCommand cmd = new SqlCommand(sql, myConnection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        internal object Scalar(string sql, params object[] values)
        {
            if (myConnection == null) throw new InvalidOperationException("[SQL-DMO]This object has not been connected to a server.");
            using (SqlCommand cmd = new SqlCommand(sql, myConnection))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        internal static string Name(string name) { return "[" + name.Replace("]", "]]") + "]"; }

        internal static string Lit(string s) { return "N'" + s.Replace("'", "''") + "'"; }

        public string AttachDB(string DBName, string DataFiles)
        {
            string files = "";
            foreach (string f in MultiString(DataFiles))
            {
                files += (files.Length > 0 ? ", " : "") + "(FILENAME = " + Lit(f) + ")";
            }
            Execute("CREATE DATABASE " + Name(DBName) + " ON " + files + " FOR ATTACH");
            // Always returns an empty string, whereas SQL-DMO returns the messages of the attach
            // operation.
            return string.Empty;
        }

        /// <summary>SQL-DMO 多字符串: [S1],[S2] (方括号之间的空格、逗号、分号可有可无, 方括号内 "]]" 为 "]");
        /// 旧格式 (没有方括号) 以空格、逗号、分号分隔</summary>
        internal static List<string> MultiString(string s)
        {
            List<string> r = new List<string>();
            if (s.IndexOf('[') < 0)
            {
                r.AddRange(s.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
                return r;
            }
            for (int i = s.IndexOf('['); i >= 0 && i < s.Length; i = s.IndexOf('[', i))
            {
                StringBuilder b = new StringBuilder();
                for (i++; i < s.Length && !(s[i] == ']' && (i + 1 == s.Length || s[i + 1] != ']')); i++)
                {
                    b.Append(s[i]);
                    if (s[i] == ']') i++;
                }
                r.Add(b.ToString());
            }
            return r;
        }

        public Databases Databases { get { return new Databases(this); } }
    }

    /// <summary>服务器上的数据库</summary>
    public class Databases
    {
        readonly SQLServerClass myServer;
        internal Databases(SQLServerClass server) { myServer = server; }

        public Database Item(object Index, object Owner)
        {
            string name = Convert.ToString(Index);
            object found = myServer.Scalar("SELECT name FROM sys.databases WHERE name = @p0", name);
            if (found == null || found is DBNull) throw new InvalidOperationException("[SQL-DMO]'" + name + "' 未在集合中找到。");
            return new Database(myServer, Convert.ToString(found));
        }
    }

    public class Database
    {
        readonly SQLServerClass myServer;
        readonly string myName;
        internal Database(SQLServerClass server, string name) { myServer = server; myName = name; }

        /// <summary>在服务器上删除数据库</summary>
        public void Remove()
        {
            myServer.Execute("DROP DATABASE " + SQLServerClass.Name(myName));
        }
    }

    public interface Backup
    {
        string Database { get; set; }
        SQLDMO_BACKUP_TYPE Action { get; set; }
        string Files { get; set; }
        bool Initialize { get; set; }
        void SQLBackup(SQLServer ServerObject);
    }

    public class BackupClass : Backup
    {
        public string Database { get; set; }
        public SQLDMO_BACKUP_TYPE Action { get; set; }
        public string Files { get; set; }
        public bool Initialize { get; set; }

        /// <summary>
        /// Only the first file in Files is used and Action is ignored, whereas SQL-DMO spreads the
        /// backup over every listed file.
        /// </summary>
        public void SQLBackup(SQLServer ServerObject)
        {
            ((SQLServerClass)ServerObject).Execute("BACKUP DATABASE " + SQLServerClass.Name(Database) + " TO DISK = " + SQLServerClass.Lit(SQLServerClass.MultiString(Files)[0]) + (Initialize ? " WITH INIT" : " WITH NOINIT"));
        }
    }

    public interface Restore
    {
        string Database { get; set; }
        SQLDMO_RESTORE_TYPE Action { get; set; }
        string Files { get; set; }
        bool ReplaceDatabase { get; set; }
        void SQLRestore(SQLServer ServerObject);
    }

    public class RestoreClass : Restore
    {
        public string Database { get; set; }
        public SQLDMO_RESTORE_TYPE Action { get; set; }
        public string Files { get; set; }
        public bool ReplaceDatabase { get; set; }

        /// <summary>
        /// As with Backup, only the first file is read and Action is ignored.
        /// </summary>
        public void SQLRestore(SQLServer ServerObject)
        {
            ((SQLServerClass)ServerObject).Execute("RESTORE DATABASE " + SQLServerClass.Name(Database) + " FROM DISK = " + SQLServerClass.Lit(SQLServerClass.MultiString(Files)[0]) + (ReplaceDatabase ? " WITH REPLACE" : ""));
        }
    }
}

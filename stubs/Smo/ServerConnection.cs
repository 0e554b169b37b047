// Stands in for SQL Server Management Objects (Microsoft.SqlServer.Management.Common.ServerConnection):
// a SQL login to a server, reached through System.Data.SqlClient.
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
    /// <summary>
    /// 服务器连接 (SQL 登录)
    /// </summary>
    public class ServerConnection
    {
        private readonly string myServer;
        private readonly string myLogin;
        private readonly string myPassword;
        private SqlConnection myConnection;

        public ServerConnection(string serverInstance, string userName, string password)
        {
            myServer = serverInstance;
            myLogin = userName;
            myPassword = password;
        }

        /// <summary>
        /// 某个数据库上的连接字符串
        /// </summary>
        internal string GetConnectionString(string dataBase)
        {
            SqlConnectionStringBuilder aBuilder = new SqlConnectionStringBuilder();
            aBuilder.DataSource = myServer;
            aBuilder.InitialCatalog = dataBase;
            aBuilder.UserID = myLogin;
            aBuilder.Password = myPassword;
            return aBuilder.ConnectionString;
        }

        /// <summary>
        /// 登录服务器, 登录失败时抛出 SqlException
        /// </summary>
        public void Connect()
        {
            if (myConnection != null)
                return;
            myConnection = new SqlConnection(GetConnectionString("master"));
            myConnection.Open();
        }

        public void Disconnect()
        {
            if (myConnection != null)
            {
                myConnection.Close();
                myConnection = null;
            }
        }

        internal SqlConnection Connection
        {
            get
            {
                Connect();
                return myConnection;
            }
        }
    }
}

// Stands in for SQL Server Management Objects (Microsoft.SqlServer.Management.Smo.Server, Database and their
// collections): the databases, procedures, views and tables are read from the server's catalog views
// through System.Data.SqlClient.
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        private readonly ServerConnection myConnection;

        public Server(ServerConnection serverConnection)
        {
            myConnection = serverConnection;
        }

        public DatabaseCollection Databases
        {
            // A new collection is made on each access and every lookup queries the server again,
            // whereas SMO caches a collection until Refresh is called.
            get { return new DatabaseCollection(myConnection); }
        }
    }

    public class DatabaseCollection
    {
        private readonly ServerConnection myConnection;

        internal DatabaseCollection(ServerConnection serverConnection)
        {
            myConnection = serverConnection;
        }

        /// <summary>
        /// 按名称取数据库, 没有时返回 null
        /// </summary>
        public Database this[string name]
        {
            get
            {
                using (SqlCommand aCommand = new SqlCommand("SELECT name FROM sys.databases WHERE name = @name", myConnection.Connection))
                {
                    aCommand.Parameters.AddWithValue("@name", name);
                    object aName = aCommand.ExecuteScalar();
                    return aName == null ? null : new Database(myConnection, aName.ToString());
                }
            }
        }
    }

    public class Database
    {
        internal readonly ServerConnection ServerConnection;
        public readonly string Name;

        internal Database(ServerConnection serverConnection, string name)
        {
            ServerConnection = serverConnection;
            Name = name;
        }

        public StoredProcedureCollection StoredProcedures
        {
            get { return new StoredProcedureCollection(this); }
        }

        public ViewCollection Views
        {
            get { return new ViewCollection(this); }
        }

        public TableCollection Tables
        {
            get { return new TableCollection(this); }
        }

        /// <summary>
        /// 在本数据库上执行一条语句
        /// </summary>
        internal void Execute(string sql)
        {
            using (SqlConnection aConnection = new SqlConnection(ServerConnection.GetConnectionString(Name)))
            using (SqlCommand aCommand = new SqlCommand(sql, aConnection))
            {
                aConnection.Open();
                aCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 读取某类对象的名称、系统标记和定义
        /// </summary>
        internal List<string[]> ReadObjects(string type, string name)
        {
            List<string[]> aList = new List<string[]>();
            string sql = "SELECT o.name, o.is_ms_shipped, ISNULL(m.definition, '') FROM sys.all_objects o LEFT JOIN sys.sql_modules m ON m.object_id = o.object_id WHERE o.type = @type"
                + (name == null ? "" : " AND o.name = @name") + " ORDER BY o.name";
            using (SqlConnection aConnection = new SqlConnection(ServerConnection.GetConnectionString(Name)))
            using (SqlCommand aCommand = new SqlCommand(sql, aConnection))
            {
                aCommand.Parameters.AddWithValue("@type", type);
                if (name != null)
                    aCommand.Parameters.AddWithValue("@name", name);
                aConnection.Open();
                using (SqlDataReader aReader = aCommand.ExecuteReader())
                {
                    while (aReader.Read())
                    {
                        aList.Add(new string[] { aReader.GetValue(0).ToString(), aReader.GetValue(1).ToString(), aReader.GetValue(2).ToString() });
                    }
                }
            }
            return aList;
        }
    }

    public class StoredProcedureCollection : IEnumerable
    {
        private readonly Database myDatabase;

        internal StoredProcedureCollection(Database database)
        {
            myDatabase = database;
        }

        public StoredProcedure this[string name]
        {
            get
            {
                // The name is matched in every schema and the first row found is taken, whereas
                // SMO's name-only lookup uses the default schema.
                List<string[]> aList = myDatabase.ReadObjects("P", name);
                return aList.Count == 0 ? null : new StoredProcedure(myDatabase, aList[0]);
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (string[] aRow in myDatabase.ReadObjects("P", null))
                yield return new StoredProcedure(myDatabase, aRow);
        }
    }

    public class ViewCollection : IEnumerable
    {
        private readonly Database myDatabase;

        internal ViewCollection(Database database)
        {
            myDatabase = database;
        }

        public View this[string name]
        {
            get
            {
                List<string[]> aList = myDatabase.ReadObjects("V", name);
                return aList.Count == 0 ? null : new View(myDatabase, aList[0]);
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (string[] aRow in myDatabase.ReadObjects("V", null))
                yield return new View(myDatabase, aRow);
        }
    }

    /// <summary>
    /// Unlike SMO's TableCollection, this one cannot be enumerated.
    /// </summary>
    public class TableCollection
    {
        private readonly Database myDatabase;

        internal TableCollection(Database database)
        {
            myDatabase = database;
        }

        public Table this[string name]
        {
            get
            {
                List<string[]> aList = myDatabase.ReadObjects("U", name);
                return aList.Count == 0 ? null : new Table(myDatabase, aList[0][0]);
            }
        }
    }
}

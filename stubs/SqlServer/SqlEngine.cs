// Stand-in for Microsoft SQL Server: the databases (one SQLite file each in the data folder) and
// the files behind CREATE/DROP DATABASE, BACKUP, RESTORE and FOR ATTACH.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class SqlEngine
    {
        public readonly string Folder;
        readonly Dictionary<string, int> myGen = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        public readonly object Lock = new object();

        static SqlEngine()
        {
            SqlFunctions.Register();
        }

        public SqlEngine(string folder)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
            if (FindDatabase("master") == null) CreateFile("master");
        }

        public string FileOf(string name) { return Path.Combine(Folder, name + ".sqlite"); }

        public List<string> Databases()
        {
            return Directory.GetFiles(Folder, "*.sqlite").Select(f => Path.GetFileNameWithoutExtension(f)).OrderBy(x => x).ToList();
        }

        public string FindDatabase(string name)
        {
            foreach (string d in Databases()) if (string.Equals(d, name, StringComparison.OrdinalIgnoreCase)) return d;
            return null;
        }

        public int Generation(string name)
        {
            lock (Lock) { int g; myGen.TryGetValue(name, out g); return g; }
        }

        void Bump(string name) { lock (Lock) { int g; myGen.TryGetValue(name, out g); myGen[name] = g + 1; } }

        static void CheckName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Contains(".."))
                throw new TSqlException(102, 15, "Incorrect syntax near '" + name + "'.");
        }

        void CreateFile(string name)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + FileOf(name)))
            {
                c.Open();
                SqlSession.EnsureMeta(c);
            }
        }

        public void CreateDatabase(string name)
        {
            CheckName(name);
            lock (Lock)
            {
                if (FindDatabase(name) != null) throw new TSqlException(1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
                CreateFile(name);
                Bump(name);
            }
        }

        string Existing(string name)
        {
            string real = FindDatabase(name);
            if (real == null) throw new TSqlException(3701, 11, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
            return real;
        }

        public void DropDatabase(string name)
        {
            lock (Lock)
            {
                string real = Existing(name);
                if (real.Equals("master", StringComparison.OrdinalIgnoreCase)) throw new TSqlException(3708, 16, "Cannot drop the database 'master' because it is a system database.");
                // DROP DATABASE here deletes the file without checking for other sessions, unlike
                // SQL Server, which refuses with error 3702 while the database is in use; open
                // sessions notice the change only through Bump.
                File.Delete(FileOf(real));
                File.Delete(FileOf(real) + "-journal");
                Bump(real);
            }
        }

        public void Backup(string name, string path)
        {
            lock (Lock)
            {
                string real = FindDatabase(name);
                if (real == null) throw new TSqlException(911, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
                try
                {
                    string dir = Path.GetDirectoryName(Path.GetFullPath(path));
                    if (!Directory.Exists(dir)) throw new IOException();
                    // An existing backup file is overwritten, unlike SQL Server, whose BACKUP
                    // appends a new backup set unless WITH INIT or FORMAT is given; any failure
                    // here is reported as operating system error 3.
                    File.Copy(FileOf(real), path, true);
                }
                catch (Exception)
                {
                    throw new TSqlException(3201, 16, "Cannot open backup device '" + path + "'. Operating system error 3(The system cannot find the path specified.).");
                }
            }
        }

        static void CheckSqlite(string path, string what)
        {
            byte[] head = new byte[16];
            bool ok = false;
            if (File.Exists(path))
                using (FileStream f = File.OpenRead(path)) ok = f.Read(head, 0, 16) == 16 && System.Text.Encoding.ASCII.GetString(head, 0, 15) == "SQLite format 3";
            if (!ok) throw new TSqlException(3201, 16, "Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.).");
        }

        public void Restore(string name, string path, bool replace)
        {
            CheckName(name);
            lock (Lock)
            {
                CheckSqlite(path, "backup");
                string real = FindDatabase(name);
                if (real != null && !replace)
                    throw new TSqlException(3159, 16, "The tail of the log for the database \"" + real + "\" has not been backed up. Use WITH REPLACE to overwrite it.");
                string target = FileOf(real ?? name);
                if (File.Exists(target)) File.Delete(target);
                File.Copy(path, target);
                Bump(real ?? name);
            }
        }

        public void Attach(string name, string path)
        {
            CheckName(name);
            lock (Lock)
            {
                if (FindDatabase(name) != null) throw new TSqlException(1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
                if (!File.Exists(path)) throw new TSqlException(5120, 16, "Unable to open the physical file \"" + path + "\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
                CheckSqlite(path, "attach");
                // The file is copied into the data folder, so later changes never reach the given
                // path, unlike SQL Server, which uses an attached file in place.
                File.Copy(path, FileOf(name));
                Bump(name);
            }
        }
    }
}

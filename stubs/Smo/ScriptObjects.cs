// Stands in for SQL Server Management Objects (Microsoft.SqlServer.Management.Smo.StoredProcedure, View, Table):
// the text comes from sys.sql_modules, Drop sends DROP statements through System.Data.SqlClient.
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Smo
{
    /// <summary>
    /// 带定义文本的对象 (存储过程、视图)
    /// </summary>
    public abstract class ScriptSchemaObject
    {
        internal readonly Database Parent;
        private readonly string myDefinition;
        private readonly int myHeaderLength;

        internal ScriptSchemaObject(Database parent, string[] row)
        {
            Parent = parent;
            Name = row[0];
            IsSystemObject = row[1] == "1" || row[1] == "True";
            myDefinition = row[2];
            // 文本头到第一个 AS 关键字为止, 其后是文本体
            Match aMatch = Regex.Match(myDefinition, @"\bAS\b", RegexOptions.IgnoreCase);
            myHeaderLength = aMatch.Success ? aMatch.Index + aMatch.Length : myDefinition.Length;
        }

        public string Name { get; private set; }

        public bool IsSystemObject { get; private set; }

        public string TextHeader
        {
            get { return myDefinition.Substring(0, myHeaderLength); }
        }

        public string TextBody
        {
            get { return myDefinition.Substring(myHeaderLength); }
        }
    }

    public class StoredProcedure : ScriptSchemaObject
    {
        internal StoredProcedure(Database parent, string[] row) : base(parent, row) { }

        public void Drop()
        {
            // Drop here always targets schema dbo, whereas SMO drops the object in its own schema.
            Parent.Execute("DROP PROCEDURE [dbo].[" + Name.Replace("]", "]]") + "]");
        }
    }

    public class View : ScriptSchemaObject
    {
        internal View(Database parent, string[] row) : base(parent, row) { }

        public void Drop()
        {
            Parent.Execute("DROP VIEW [dbo].[" + Name.Replace("]", "]]") + "]");
        }
    }

    public class Table
    {
        private readonly Database myParent;
        private readonly string myName;

        internal Table(Database parent, string name)
        {
            myParent = parent;
            myName = name;
        }

        public void Drop()
        {
            myParent.Execute("DROP TABLE [dbo].[" + myName.Replace("]", "]]") + "]");
        }
    }
}

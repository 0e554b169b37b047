/*
 * Reads user tables, columns, stored procedures, views and functions from a SQL Server database
 * through its sys catalog views, and builds CREATE TABLE, INSERT and UPDATE script text for one
 * table. ColumnSql is a shared query that ends in WHERE, and each caller appends its own filter
 * and ORDER BY. GetTables and GetColumns use a connection the caller opens and closes. getObjects
 * and getColumns open their own connection from getConnectString and close it in finally. The
 * three script builders each call getColumns first and format every column row through
 * getTypeText.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using MinoDex.SubstrateLayer.DALayer;

namespace WinAutoCode.BULayer
{
    /// <summary>
    /// 读取 SQL Server (2005 及以上) 数据库的表、字段、存储过程、视图和函数, 并生成表的脚本
    /// </summary>
    public class BUDBCenter
    {
        /// <summary>
        /// 字段查询: 每个字段一行, 按表和字段序号排列
        /// </summary>
        private const string ColumnSql = @"SELECT c.column_id AS [字段序号], c.name AS [字段名],
            CASE WHEN c.is_identity = 1 THEN N'√' ELSE N'' END AS [标识],
            CASE WHEN ic.column_id IS NULL THEN N'' ELSE N'√' END AS [主键],
            t.name AS [类型], c.max_length AS [占用字节数],
            CASE WHEN c.max_length = -1 THEN -1 WHEN c.precision > 0 THEN c.precision WHEN t.name IN ('nchar', 'nvarchar') THEN c.max_length / 2 ELSE c.max_length END AS [长度],
            c.scale AS [小数位],
            CASE WHEN c.is_nullable = 1 THEN N'√' ELSE N'' END AS [允许空],
            ISNULL(dc.definition, N'') AS [默认值],
            ISNULL(CONVERT(nvarchar(4000), ep.value), N'') AS [字段说明]
            FROM sys.columns c
            INNER JOIN sys.types t ON t.user_type_id = c.user_type_id
            LEFT JOIN sys.indexes i ON i.object_id = c.object_id AND i.is_primary_key = 1
            LEFT JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id AND ic.column_id = c.column_id
            LEFT JOIN sys.default_constraints dc ON dc.object_id = c.default_object_id
            LEFT JOIN sys.extended_properties ep ON ep.class = 1 AND ep.major_id = c.object_id AND ep.minor_id = c.column_id AND ep.name = 'MS_Description'
            WHERE ";

        /// <summary>
        /// 连接字符串
        /// </summary>
        public static string getConnectString(DBEntity myDBEntity)
        {
            // SQL Server authentication string built from four DBEntity fields in the order
            // server, catalog, user, password.
            return string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}", myDBEntity.Workstation, myDBEntity.DataBase, myDBEntity.UserName, myDBEntity.Password);
        }

        /// <summary>
        /// 用户表: NAME, ID, Remark (连接由调用者打开和关闭)
        /// </summary>
        public static DataSet GetTables(BaseDBCon con, DBEntity myDBEntity)
        {
            // minor_id = 0 picks the table's own MS_Description rather than a column's. Type 'U'
            // with is_ms_shipped = 0 keeps only user tables.
            string sql = @"SELECT o.name AS NAME, o.object_id AS ID, ISNULL(CONVERT(nvarchar(4000), ep.value), N'') AS Remark
                FROM sys.objects o
                LEFT JOIN sys.extended_properties ep ON ep.class = 1 AND ep.major_id = o.object_id AND ep.minor_id = 0 AND ep.name = 'MS_Description'
                WHERE o.type = 'U' AND o.is_ms_shipped = 0 ORDER BY o.name";
            DataSet ds = new DataSet();
            // Fills a table named "Tables" with no parameters, using the connection the caller has
            // already opened.
            con.Fill(sql, ds, "Tables", new Hashtable());
            return ds;
        }

        /// <summary>
        /// 字段: ids 为表的 object_id 列表, 带引号 ('1','2') 或不带 (1); 不是数字的 id (非表结点) 不查
        /// </summary>
        public static DataSet GetColumns(BaseDBCon con, DBEntity myDBEntity, string ids)
        {
            Hashtable aParameters = new Hashtable();
            StringBuilder aWhere = new StringBuilder();
            // A null ids becomes one empty piece, which fails the parse below.
            foreach (string aId in (ids ?? string.Empty).Split(','))
            {
                int aObjectId;
                // Strips spaces and single quotes, so " '123'" gives 123. Pieces that are not
                // integers are dropped without error.
                if (int.TryParse(aId.Trim().Trim('\''), out aObjectId))
                {
                    // The name is built from Count before Add increments it, so text and parameter
                    // match. For example, "'5','x','9'" gives "@ID0,@ID1" with values 5 and 9.
                    aWhere.Append(aWhere.Length == 0 ? "" : ",").Append("@ID" + aParameters.Count);
                    aParameters.Add("@ID" + aParameters.Count, aObjectId);
                }
            }
            // With no usable id, "1 = 0" yields an empty Columns table instead of an invalid "IN
            // ()".
            string sql = ColumnSql + (aWhere.Length == 0 ? "1 = 0" : "c.object_id IN (" + aWhere + ")") + " ORDER BY c.object_id, c.column_id";
            DataSet ds = new DataSet();
            con.Fill(sql, ds, "Columns", aParameters);
            return ds;
        }

        /// <summary>
        /// 存储过程: NAME, ImplementationType, Urn
        /// </summary>
        public static DataSet getSPs(DBEntity myDBEntity)
        {
            // 'P' is a T-SQL procedure and 'PC' a CLR one. The extra ImplementationType column
            // tells them apart.
            return getObjects(myDBEntity, "StoredProcedure", "'P', 'PC'",
                ", CASE WHEN o.type = 'PC' THEN 'SqlClr' ELSE 'TransactSql' END AS ImplementationType");
        }

        /// <summary>
        /// 表值函数: NAME, Schema, Urn
        /// </summary>
        public static DataSet getTableFunctions(DBEntity myDBEntity)
        {
            // Table-valued function types: 'TF' multi-statement, 'IF' inline and 'FT' CLR.
            return getObjects(myDBEntity, "UserDefinedFunction", "'TF', 'IF', 'FT'", "");
        }

        /// <summary>
        /// 标量值函数: NAME, Schema, Urn
        /// </summary>
        public static DataSet getVarFunctions(DBEntity myDBEntity)
        {
            // Scalar function types: 'FN' T-SQL and 'FS' CLR.
            return getObjects(myDBEntity, "UserDefinedFunction", "'FN', 'FS'", "");
        }

        /// <summary>
        /// 视图: NAME, Schema, Urn
        /// </summary>
        public static DataSet getViews(DBEntity myDBEntity)
        {
            return getObjects(myDBEntity, "View", "'V'", "");
        }

        /// <summary>
        /// 按类型列出用户对象, 自己打开和关闭连接
        /// </summary>
        private static DataSet getObjects(DBEntity myDBEntity, string UrnType, string Types, string ExtraColumns)
        {
            // Doubled quotes inside the SQL literals give a Urn such as
            // Database[@Name='db1']/View[@Name='v1' and @Schema='dbo']. UrnType and Types are
            // pasted into the text and come only from the fixed calls above.
            string sql = @"SELECT o.name AS NAME, SCHEMA_NAME(o.schema_id) AS [Schema],
                N'Database[@Name=''' + DB_NAME() + N''']/" + UrnType + @"[@Name=''' + o.name + N''' and @Schema=''' + SCHEMA_NAME(o.schema_id) + N''']' AS Urn"
                + ExtraColumns + @"
                FROM sys.all_objects o WHERE o.type IN (" + Types + ") AND o.is_ms_shipped = 0 ORDER BY o.name";
            // Each call opens its own connection. The DataTable is named after UrnType.
            BaseDBCon con = new BaseDBCon(getConnectString(myDBEntity));
            DataSet ds = new DataSet();
            try
            {
                // finally closes the connection even when Open or Fill throws.
                con.Open();
                con.Fill(sql, ds, UrnType, new Hashtable());
            }
            finally
            {
                con.Close();
            }
            return ds;
        }

        /// <summary>
        /// 按表名读取字段
        /// </summary>
        private DataTable getColumns(string TableName, DBEntity myDBEntity, out string Identity)
        {
            // The same @TableName parameter table serves both queries, and OBJECT_ID resolves the
            // name inside SQL.
            BaseDBCon con = new BaseDBCon(getConnectString(myDBEntity));
            DataSet ds = new DataSet();
            Hashtable aParameters = new Hashtable();
            aParameters.Add("@TableName", TableName);
            try
            {
                con.Open();
                con.Fill(ColumnSql + "c.object_id = OBJECT_ID(@TableName) ORDER BY c.column_id", ds, "Columns", aParameters);
                DataSet aIdentity = new DataSet();
                con.Fill("SELECT seed_value, increment_value FROM sys.identity_columns WHERE object_id = OBJECT_ID(@TableName)", aIdentity, "Identity", aParameters);
                // With no identity column Identity is "(1,1)". Seed 100 with increment 5 gives
                // "(100,5)".
                Identity = aIdentity.Tables[0].Rows.Count == 0 ? "(1,1)"
                    : "(" + aIdentity.Tables[0].Rows[0][0] + "," + aIdentity.Tables[0].Rows[0][1] + ")";
            }
            finally
            {
                con.Close();
            }
            // An unknown table makes OBJECT_ID null and returns no rows. The exception is thrown
            // after the connection has been closed.
            if (ds.Tables[0].Rows.Count == 0)
                throw new Exception("表 " + TableName + " 不存在");
            return ds.Tables[0];
        }

        /// <summary>
        /// 字段类型的脚本写法, 如 [nvarchar](50)、[decimal](18, 2)、[int]
        /// </summary>
        private static string getTypeText(DataRow myRow)
        {
            // 长度 comes from ColumnSql. nvarchar(50) stores max_length 100, which is halved to 50.
            // A max type has -1, which is written as "max". decimal(18,2) has precision 18, joined
            // with 小数位 2. int also has a precision, but it falls to the default branch.
            string aType = myRow["类型"].ToString();
            string aLength = myRow["长度"].ToString();
            switch (aType)
            {
                case "char":
                case "varchar":
                case "nchar":
                case "nvarchar":
                case "binary":
                case "varbinary":
                    return "[" + aType + "](" + (aLength == "-1" ? "max" : aLength) + ")";
                case "decimal":
                case "numeric":
                    return "[" + aType + "](" + aLength + ", " + myRow["小数位"] + ")";
                default:
                    return "[" + aType + "]";
            }
        }

        /// <summary>
        /// 建表脚本
        /// </summary>
        public string getCreateTabScript(string TableName, DBEntity myDBEntity)
        {
            string aIdentity;
            DataTable aColumns = getColumns(TableName, myDBEntity, out aIdentity);
            StringBuilder aScript = new StringBuilder();
            StringBuilder aKeys = new StringBuilder();
            // The schema is always written as dbo, whatever schema the table has.
            aScript.Append("CREATE TABLE [dbo].[" + TableName + "](\r\n");
            foreach (DataRow aRow in aColumns.Rows)
            {
                aScript.Append("\t[" + aRow["字段名"] + "] " + getTypeText(aRow));
                // Every identity column gets the single seed/increment pair read by getColumns.
                if (aRow["标识"].ToString() == "√")
                    aScript.Append(" IDENTITY" + aIdentity);
                aScript.Append(aRow["允许空"].ToString() == "√" ? " NULL" : " NOT NULL");
                // The default's definition text is appended as stored, e.g. "(getdate())".
                if (aRow["默认值"].ToString().Length > 0)
                    aScript.Append(" DEFAULT " + aRow["默认值"]);
                aScript.Append(",\r\n");
                // Key columns are gathered in column_id order for the constraint.
                if (aRow["主键"].ToString() == "√")
                    aKeys.Append(aKeys.Length == 0 ? "" : ", ").Append("[" + aRow["字段名"] + "] ASC");
            }
            // With keys, the constraint follows the last column's ",\r\n". Without keys, the last
            // 3 characters ",\r\n" are cut. getColumns throws on zero rows, so there is always a
            // column line to cut from.
            if (aKeys.Length > 0)
                aScript.Append(" CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED (" + aKeys + ")\r\n");
            else
                aScript.Length = aScript.Length - 3;
            aScript.Append(")\r\n");
            return aScript.ToString();
        }

        /// <summary>
        /// 插入脚本模板 (标识列不写入)
        /// </summary>
        public string getInsertScript(string TableName, DBEntity myDBEntity, string id)
        {
            string aIdentity;
            DataTable aColumns = getColumns(TableName, myDBEntity, out aIdentity);
            StringBuilder aNames = new StringBuilder();
            StringBuilder aValues = new StringBuilder();
            foreach (DataRow aRow in aColumns.Rows)
            {
                // Identity columns are left out of both lists.
                if (aRow["标识"].ToString() == "√")
                    continue;
                aNames.Append(aNames.Length == 0 ? "" : "\r\n           ,").Append("[" + aRow["字段名"] + "]");
                // Placeholder per column with brackets removed from the type, e.g. <Name,
                // nvarchar(50),>.
                aValues.Append(aValues.Length == 0 ? "" : "\r\n           ,").Append("<" + aRow["字段名"] + ", " + getTypeText(aRow).Replace("[", "").Replace("]", "") + ",>");
            }
            return "INSERT INTO [dbo].[" + TableName + "]\r\n           (" + aNames + ")\r\n     VALUES\r\n           (" + aValues + ")\r\n";
        }

        /// <summary>
        /// 更新脚本模板 (按主键更新, 主键和标识列不在 SET 中)
        /// </summary>
        public string getUpdateScript(string TableName, DBEntity myDBEntity, string id)
        {
            string aIdentity;
            DataTable aColumns = getColumns(TableName, myDBEntity, out aIdentity);
            StringBuilder aSets = new StringBuilder();
            StringBuilder aWhere = new StringBuilder();
            foreach (DataRow aRow in aColumns.Rows)
            {
                // Gives e.g. "[ID] = <ID, int,>" for both SET and WHERE.
                string aItem = "[" + aRow["字段名"] + "] = <" + aRow["字段名"] + ", " + getTypeText(aRow).Replace("[", "").Replace("]", "") + ",>";
                // The key test comes first, so an identity key column still goes into WHERE,
                // joined by AND. Other identity columns are skipped.
                if (aRow["主键"].ToString() == "√")
                    aWhere.Append(aWhere.Length == 0 ? "" : " AND ").Append(aItem);
                else if (aRow["标识"].ToString() != "√")
                    aSets.Append(aSets.Length == 0 ? "   SET " : "\r\n      ,").Append(aItem);
            }
            // A table with no primary key gets a search-condition placeholder after WHERE.
            return "UPDATE [dbo].[" + TableName + "]\r\n" + aSets + "\r\n WHERE " + (aWhere.Length == 0 ? "<搜索条件,,>" : aWhere.ToString()) + "\r\n";
        }
    }
}

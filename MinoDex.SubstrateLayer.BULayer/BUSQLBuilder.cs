/*
 * Builds parameterised INSERT, UPDATE and DELETE statements one piece at a time and runs them
 * through a BaseDBCon. Each statement starts with a Begin call, which clears the shared state,
 * then gathers columns with SetValue or GetDBNow and conditions with SetWhere, and finishes with
 * the matching End call, which assembles the text and executes it. The column names, the value
 * placeholders and the parameters are built up in fields that all three statement kinds share. The
 * End call leaves that state in place, so a new Begin is needed before the builder is used again.
 */
using System;
using System.Collections;

using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// 给INSERT UPDATE DELETE SQL语句动态生成的bulider 
    /// </summary>
    public class BUSQLBuilder
    {
        /// <summary>
        /// Statement text so far; each End call appends the column list, SET pairs or WHERE clause
        /// to it.
        /// </summary>
        private string strQuery = string.Empty;
        private string strWhere = string.Empty;
        /// <summary>
        /// Comma-terminated column list, e.g. "A,B,"; the trailing comma is cut off when the
        /// statement is assembled.
        /// </summary>
        private string Names = string.Empty;
        private string Values = string.Empty;
        /// <summary>
        /// Parameters keyed by name and passed to ExecuteNonQuery; SET and WHERE entries share this
        /// table, so the same name used in both makes Hashtable.Add throw.
        /// </summary>
        private Hashtable myParam = new Hashtable();

        public BUSQLBuilder()
        {
        }

        /// <summary>
        /// Insert语句，大概够用了，放这儿做参考
        /// </summary>
        public void BeginInsert(string paramTableName)
        {
            myParam.Clear();
            strWhere = Names = Values = string.Empty;
            strQuery = " insert into " + paramTableName;
        }

        public int EndInsert(BaseDBCon myBaseDBCon)
        {
            int li_return = 0;
            // If no column was set, the statement is sent without a column or values list.
            // Example: SetValue("A",1) and GetDBNow("B") on table T give " insert into T (A,B)
            // values  (@A,getdate()) ".
            if (this.Names.Length > 0)
            {
                string strNames = " (" + this.Names.Substring(0, this.Names.Length - 1) + ") ";//Names字段
                string strValues = this.Values.Substring(0, this.Values.Length - 1);
                strValues = " (" + strValues + ") ";

                strQuery += strNames + " values " + strValues;
            }

            try
            {
                li_return = myBaseDBCon.ExecuteNonQuery(strQuery, myParam);
            }
            catch (Exception e)
            {
                throw e;
            }
            return li_return;
        }

        /// <summary>
        /// Update语句大概合用，放这儿做参考
        /// </summary>
        public void BeginUpdate(string paramTableName)
        {
            myParam.Clear();
            strWhere = Names = Values = string.Empty;
            strQuery = " update " + paramTableName;
        }

        public int EndUpdate(BaseDBCon myBaseDBCon)
        {
            int li_return = 0;
            string strPairs = string.Empty;//pair值，格式如：COL1 = @COL1
            if (this.Names.Length > 0)
            {
                // Names and Values are split in step, so index i pairs a column with its
                // placeholder; neither "@name" nor "getdate()" contains a comma.
                string[] nlist = this.Names.Substring(0, this.Names.Length - 1).Split(',');
                string[] vlist = this.Values.Substring(0, this.Values.Length - 1).Split(',');

                for (int i = 0; i < nlist.Length; i++)
                {
                    strPairs += nlist[i] + " = " + vlist[i] + ",";
                }
                strPairs = strPairs.Substring(0, strPairs.Length - 1);
            }

            // SET is appended even when no column was set, in which case nothing follows it.
            strQuery += " SET " + strPairs;
            if (this.strWhere.Length > 0)
            {
                strQuery += this.strWhere;
            }
            try
            {
                li_return = myBaseDBCon.ExecuteNonQuery(strQuery, myParam);
            }
            catch (Exception e)
            {
                throw e;
            }

            return li_return;
        }

        /// <summary>
        /// Delete语句
        /// </summary>
        public void BeginDelete(string paramTableName)
        {
            myParam.Clear();
            strWhere = Names = Values = string.Empty;
            strQuery = " DELETE " + paramTableName;
        }
        /// <summary>
        /// 执行DELETE语句
        /// </summary>
        /// <param name="UImyBaseDBCon">执行SQL所依赖的数据源C#类</param>
        /// <returns>受语句影响的行数</returns>
        public int EndDelete(BaseDBCon UImyBaseDBCon)
        {
            int li_return = 0;
            if (this.strWhere.Length > 0)
            {
                this.strQuery += this.strWhere;
            }

            try
            {
                li_return = UImyBaseDBCon.ExecuteNonQuery(this.strQuery, this.myParam);
            }
            catch (Exception e)
            {
                throw e;
            }
            return li_return;
        }

        /// <summary>
        /// 加一个参数
        /// </summary>
        /// <param name="paramName">名</param>
        /// <param name="paramValue">值</param>
        public void SetValue(string paramName, object paramValue)
        {
            // A null value is skipped without any error, so neither its column nor its parameter
            // is added.
            if (paramValue != null&&paramName.Length>0)
            {
                this.Names += paramName + ",";
                this.Values += "@" + paramName + ",";
                this.myParam.Add(paramName, paramValue);
            }
        }

        /// <summary>
        /// 将DB的服务器是作为一条记录的字段的值，只用于表的字段的值，禁止执行函数
        /// </summary>
        /// <param name="paramName"></param>
        public void GetDBNow(string paramName)
        {
            if (paramName!=null)
            {
                this.Names += paramName + ",";
                // Writes the SQL Server function getdate() into the value list instead of a
                // parameter, so the database clock supplies the value and myParam is not touched.
                this.Values += "getdate(),";
            }
        }

        /// <summary>
        /// 设定WHERE条件
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="paramValue">参数值</param>
        public void SetWhere(string paramName, object paramValue)
        {
            // The first condition opens the WHERE clause and each later one is ANDed on. Example:
            // SetWhere("Id",5) then SetWhere("Kind",2) give " WHERE (Id = @Id )  AND (Kind = @Kind
            // )".
            if (this.strWhere == string.Empty)
            {
                this.strWhere = " WHERE (" + paramName + " = @" + paramName + " ) ";
            }
            else
            {
                this.strWhere += " AND (" + paramName + " = @" + paramName + " )";
            }

            this.myParam.Add(paramName, paramValue);
        }

        public void SetWhere(string paramName, object paramValue,SQLRelation myRelation)
        {
            // On the first condition myRelation is ignored; on later ones a relation that is
            // neither AND nor OR appends no text, but its parameter is still added at the end.
            if (this.strWhere == string.Empty)
            {
                this.strWhere = " WHERE (" + paramName + " = @" + paramName + " ) ";
            }
            else
            {
                switch (myRelation)
                {
                    case SQLRelation.AND:
                        this.strWhere += " AND (" + paramName + " = @" + paramName + " )";
                        break;
                    case SQLRelation.OR:
                        this.strWhere += " OR (" + paramName + " = @" + paramName + " )";
                        break;
                }
            }

            this.myParam.Add(paramName, paramValue);
        }

    }
}

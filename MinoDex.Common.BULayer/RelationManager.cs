/*
 * Deletes data linked to a record. Deleted reads the enabled relation rows whose source table
 * matches and whose execute type is "0", then runs each row's stored SQL with @ID bound to the
 * given id. GetRelation runs its lookup on a connection the caller has already opened, which is
 * why Deleted opens the connection first. All the stored statements share one transaction, so
 * either all of them commit or all of them roll back.
 */
using System;
using System.Data;
using System.Collections;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Schema;
using MinoDex.Common.BULayer.Data;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// RelationManager
    ///</summary>
    [Serializable]
    public class RelationManager : RelationData
    {
        #region Deleted
        /// <summary>
        /// Deleted
        ///</summary>
        /// <param name="paramTable"></param>
        /// <param name="paramID"></param>
        public int Deleted(string paramTable, string paramID)
        {
            int returnValue = 0;
            System.Collections.Hashtable keyItems = new System.Collections.Hashtable();
            string strSQL = string.Empty;
            BaseDBCon myBaseDBCon = new BaseDBCon();
            myBaseDBCon.Open();
            try
            {
                // This lookup runs before the transaction begins, so it is not part of what a
                // rollback undoes.
                DataSet ds = GetRelation(myBaseDBCon, paramTable, "0");
                myBaseDBCon.BeginTransaction();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    strSQL = dr[MinoDex.Common.BULayer.Schema.Relation.StrSQL].ToString();
                    // The parameter table is cleared for each row, so each statement gets only
                    // @ID; the stored SQL must use exactly that parameter name.
                    keyItems.Clear();
                    keyItems.Add("@ID", paramID);
                    // Affected-row counts are added up across statements. For example, two
                    // statements touching 3 and 2 rows return 5. With no matching relation rows,
                    // nothing runs and 0 is returned.
                    returnValue += myBaseDBCon.ExecuteNonQuery(strSQL, keyItems);
                }

                myBaseDBCon.CommitTransaction();
            }
            catch (Exception ex)
            {
                // A failure in any statement undoes the earlier ones before the exception is
                // thrown again.
                myBaseDBCon.RollBackTransaction();
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, so the connection opened above is always closed.
                myBaseDBCon.Close();
            }
            return returnValue;
        }
        #endregion Deleted

        #region GetRelation
        /// <summary>
        /// GetRelation
        ///</summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTable"></param>
        /// <param name="paramType"></param>
        public DataSet GetRelation(BaseDBCon myBaseDBCon, string paramTable, string paramType)
        {
            // Table and column names come from the schema constants, while the type and source
            // table values are passed as parameters.
            string strSQL = " SELECT *"
                            + "  FROM " + MinoDex.Common.BULayer.Schema.Relation.TABLENAME
                            + " WHERE " + MinoDex.Common.BULayer.Schema.Relation.ExcuteType + "= @ExcuteType"
                            + "  AND " + MinoDex.Common.BULayer.Schema.Relation.Enabled + "= 1"
                            + "  AND " + MinoDex.Common.BULayer.Schema.Relation.SourceTable + "= @SourceTable ";
            System.Collections.Hashtable keyItems = new System.Collections.Hashtable();
            keyItems.Add("@" + MinoDex.Common.BULayer.Schema.Relation.ExcuteType, paramType);
            keyItems.Add("@" + MinoDex.Common.BULayer.Schema.Relation.SourceTable, paramTable);
            DataSet returnValue = new DataSet();
            myBaseDBCon.Fill(strSQL, returnValue, MinoDex.Common.BULayer.Schema.Relation.TABLENAME, keyItems);
            return returnValue;
        }
        #endregion GetRelation

        #region Search
        /// <summary>
        /// Search
        ///</summary>
        /// <param name="QueryData"></param>
        public DataSet Search(RelationQuery QueryData)
        {
            // Always throws, so callers never get a result set.
            throw new System.Exception("请在此添加查询方法的实体");
        }
        #endregion Search
    }
}

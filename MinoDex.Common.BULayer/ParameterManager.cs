/*
 * Reads and writes parameter rows identified by CategoryID, FlagID and FlagCode, whose value is
 * FlagContent. Get loads the matching row into this instance's inherited ParameterData fields.
 * SetParameter then uses the resulting ID to choose between inserting a new row and updating
 * FlagContent on the existing one. Overloads that take a BaseDBCon run on the caller's connection.
 * GetList(), GetList(string, string), GetFlagCodeList and SaveBatch create, open and close their
 * own connection. GetParameter and GetContent obtain theirs through BaseDBCon.Instance.
 */
using System;
using System.Collections;
using System.Data;

using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;

using MinoDex.Common.BULayer.Schema;
using MinoDex.Common.BULayer.Data;

namespace MinoDex.Common.BULayer
{
[Serializable]
public class ParameterManager : ParameterData
   {
        /// <summary>
        /// 依据参数名称获取列表
        /// </summary>
        /// <param name="paramFlagID"></param>
        /// <returns></returns>
        public void Get(BaseDBCon myBaseDBCon, 
            string paramFlagID, 
            string paramFlagCode, 
            string paramCategoryID)
        {
            // After a successful Fill, GetFromDataSet copies the result into this instance, so
            // callers read ID, FlagContent and the other fields from the ParameterManager itself.
            string sql = "SELECT * FROM " + Parameter.TABLENAME 
                + " WHERE CategoryID = @CategoryID "
                + " AND FlagID = @FlagID "
                + " AND FlagCode = @FlagCode ";

            Hashtable htCondition = new Hashtable();
            htCondition.Add("@CategoryID", paramCategoryID);
            htCondition.Add("@FlagID", paramFlagID);
            htCondition.Add("@FlagCode", paramFlagCode);

            DataSet myDs = new DataSet();

            try
            {
                myBaseDBCon.Fill(sql, myDs, Parameter.TABLENAME, htCondition);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reached only if Fill did not throw; SetParameter reads ID immediately after this
            // call to decide whether a row exists.
            GetFromDataSet(myDs);
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="paramFlagID"></param>
        /// <returns></returns>
        public string GetParameter(BaseDBCon myBaseDBCon, 
            string paramFlagID, 
            string paramFlagCode, 
            string paramCategoryID)
        {
            // Selects only FlagContent for the three-part key; the value comes back as a string
            // through ExecuteScalar.
            string sql = "SELECT FlagContent FROM " + Parameter.TABLENAME 
                + " WHERE CategoryID = @CategoryID"
                + " AND FlagID = @FlagID "
                + " AND FlagCode = @FlagCode ";

            Hashtable htCondition = new Hashtable();
            htCondition.Add("@CategoryID", paramCategoryID);
            htCondition.Add("@FlagID", paramFlagID);
            htCondition.Add("@FlagCode", paramFlagCode);

            string ParaContent = string.Empty;

            // True only when the caller passed null. The flag is handed to commit, rollback and
            // close, so a caller-supplied connection always receives false there.
            bool isCommit = (myBaseDBCon == null);
    
            try
            {
                // With a null argument, Instance supplies the connection used for the rest of the
                // method.
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                ParaContent = myBaseDBCon.ExecuteScalar(sql, htCondition).ToString();
                myBaseDBCon.CommitTransaction(isCommit);
            }
            catch (Exception ex)
            {
                // The exception is caught and not rethrown, so after rollback and close
                // ParaContent is returned still holding string.Empty.
                myBaseDBCon.RollBackTransaction(isCommit);
            }
            finally
            {
                myBaseDBCon.Close(isCommit);
            }
               
            return ParaContent;

        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="paramFlagID"></param>
        /// <param name="paramFlagCode"></param>
        /// <param name="paramFlagContent"></param>
        public string SetParameter(BaseDBCon myBaseDBCon, 
            string paramFlagID, 
            string paramFlagCode, 
            string paramCategoryID, 
            string paramFlagContent)
        {
            string rtnVal = string.Empty;
            // Fills this instance's inherited fields from the row matching the key, if any; the ID
            // checked next comes from that load.
            Get(myBaseDBCon, paramFlagID, paramFlagCode, paramCategoryID);

            // An ID of length zero is taken to mean that no row exists, and a new record is
            // inserted. Otherwise BUCommon.SetProperty updates only FlagContent of the row with
            // that ID, and its result is returned as text.
            if (ID.Length <= 0)
            {
                // Only these four fields are set on the new record before Add runs on the caller's
                // connection.
                ParameterData myData = new ParameterData();

                myData.CategoryID = paramCategoryID;
                myData.FlagID = paramFlagID;
                myData.FlagCode = paramFlagCode;
                myData.FlagContent = paramFlagContent;

                rtnVal = myData.Add(myBaseDBCon);
            }
            else
            {
                BUCommon myBUCommon = new BUCommon();
                rtnVal = myBUCommon.SetProperty(myBaseDBCon, 
                    Parameter.TABLENAME, 
                    Parameter.FlagContent, 
                    paramFlagContent, 
                    ID).ToString();
            }

            return rtnVal;
        }

        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <returns></returns>
        /// <returns></returns>
        public DataSet GetList(BaseDBCon myBaseDBCon, string paramCategory, string paramFlagCode)
        {
             // Returns only rows with Enabled = 1 in the given category.
             string strSql = " SELECT *  FROM " 
                + Parameter.TABLENAME 
                + " WHERE " 
                + Parameter.Enabled + "= 1  AND " 
                + Parameter.CategoryID + " = @CategoryID ";

             Hashtable htCondition = new Hashtable();
             htCondition.Add("@CategoryID", paramCategory);
            

             // The value "-1" means no FlagCode filter, and @FlagCode is added only together with
             // its clause. For example, ("c", "-1") returns every enabled row in category c.
             if (paramFlagCode != "-1")
             {
                 strSql += " AND " + Parameter.FlagCode + " = @FlagCode ";
                 htCondition.Add("@FlagCode", paramFlagCode);
             }

            DataSet myDataSet = new DataSet();
            // ORDER BY is appended after every WHERE clause and must stay last.
            strSql += " ORDER BY " + Parameter.SortCode;

            myBaseDBCon.Fill(strSql, myDataSet, Parameter.TABLENAME, htCondition);
            return myDataSet;
        }


        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <returns></returns>
        /// <returns></returns>
        public DataSet GetList()
        {
            // Owns its connection: it opens the connection here and closes it in finally.
            BaseDBCon myBaseDBCon = new BaseDBCon();

            DataSet myDataSet = new DataSet();
            try
            {
                myBaseDBCon.Open();

                string strSql = " SELECT *  FROM "
                + Parameter.TABLENAME
                + " WHERE "
                + Parameter.Enabled + "= 1 ";

                strSql += " ORDER BY " + Parameter.SortCode;

                // Uses the Fill overload without a parameter table because this SQL has no
                // placeholders.
                myBaseDBCon.Fill(strSql, myDataSet, Parameter.TABLENAME);
            }
            catch (Exception ex)
            {

            }
            finally
            {
                myBaseDBCon.Close();
            }

            return myDataSet;
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="paramCategory"></param>
        /// <param name="paramFlagCode"></param>
        /// <returns></returns>
        public DataSet GetList(string paramCategory, string paramFlagCode)
        {
            // Wraps the connection-taking overload with a connection it opens itself and always
            // closes in finally; unlike GetList(), errors are rethrown.
            BaseDBCon myBaseDBCon = new BaseDBCon();

            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();

                myDataSet = GetList(myBaseDBCon, paramCategory, paramFlagCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                myBaseDBCon.Close();
            }

            return myDataSet;
        }

        /// <summary>
        /// 获取FlagCode
        /// </summary>
        /// <returns></returns>
        public DataSet GetFlagCodeList()
        {
            // Uses the literal table name T_Parameter rather than Parameter.TABLENAME and does not
            // filter on Enabled, giving one row per distinct FlagCode.
            string strSql = " select distinct FlagCode from T_Parameter ";

            BaseDBCon myBaseDBCon = new BaseDBCon();

            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();
                myBaseDBCon.Fill(strSql, myDataSet, "T_Parameter");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                myBaseDBCon.Close();
            }
            return myDataSet;
        }

        /// <summary>
        /// 获取参数的值
        /// </summary>
        /// <param name="paramFlagID"></param>
        /// <param name="paramFlagCode"></param>
        /// <param name="paramCategoryID"></param>
        /// <returns></returns>
        public string GetContent(string paramFlagID,
            string paramFlagCode,
            string paramCategoryID)
        {
            // The connection from Instance() is passed in as non-null, so GetParameter's flag is
            // false for commit and close; this method closes the connection itself afterwards.
            BaseDBCon myBaseDBCon = BaseDBCon.Instance();
            string ParaContent = GetParameter(myBaseDBCon, paramFlagID, paramFlagCode, paramCategoryID);
            myBaseDBCon.Close();
            return ParaContent;
        }

        public void SaveBatch(DataTable myDt)
        {
            // One ParameterData is reused for every row. SetProperty receives the target column,
            // the new value, the key column and the key value, and runs on the shared connection
            // inside the transaction.
            ParameterData myEntity = new ParameterData();
            BaseDBCon myBaseDBCon = new BaseDBCon();

            try
            {
                myBaseDBCon.Open();
                myBaseDBCon.BeginTransaction();

                // The DataTable must have columns named Content and ID, and each row updates
                // FlagContent of the record with that ID. An empty table commits an empty
                // transaction.
                for (int i = 0; i < myDt.Rows.Count; i++)
                {
                    myEntity.SetProperty(myBaseDBCon, Parameter.FlagContent, myDt.Rows[i]["Content"].ToString(), 
                        Parameter.ID, myDt.Rows[i]["ID"].ToString());
                }

                myBaseDBCon.CommitTransaction();
            }
            catch (Exception ex)
            {
                // If any row fails, the transaction is rolled back and the exception rethrown, and
                // finally still closes the connection.
                myBaseDBCon.RollBackTransaction();
                throw ex;
            }
            finally
            {
                myBaseDBCon.Close();
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="QueryData"></param>
        /// <returns></returns>
        public DataSet Search(ParameterQuery QueryData)
        {
            // Always throws; no query is written for it.
            throw new Exception("请在此添加查询方法的实体");
        }
    }
}

/*
 * Reads the item-detail dictionary table for business screens: top-level entries (no ParentID)
 * through GetItemDetailsManager, child entries through GetItemDetails, and single values, lookups
 * and existence checks through the other methods. Most methods open their own BaseDBCon, build SQL
 * from ItemDetails schema constants plus named parameters collected in a Hashtable, and close the
 * connection in a finally block, so no connection outlives a call. GetListByReader is the
 * exception: it borrows the caller's connection and leaves it open. ItemDetailQuery carries the
 * optional filters, where an empty string means "no filter".
 */
using System;
using System.Collections;
using System.Data;

using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Schema;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// BU_ItemDetails
	/// </summary>
	[Serializable]
	public class ItemDetailsManager: Data.ItemDetailsData
	{
		/// <summary>
		/// 根据查询条件获得ItemDetails(请根据需求调整该方法)
		/// </summary>
		/// <param name="QueryData">ItemDetailQuery</param>
		/// <returns></returns>
		public DataSet Search(ItemDetailQuery QueryData)
		{
			throw new Exception("请在此添加查询方法的实体");
		}

        /// <summary>
        /// 字典目录的列表
        /// </summary>
        /// <param name="paramCategoryID"></param>
        /// <param name="paramCode"></param>
        /// <param name="paramFullName"></param>
        /// <param name="paramEnabled"></param>
        /// <returns></returns>
        public DataSet GetItemDetailsManager(string paramCategoryID, string paramCode, string paramFullName, string paramEnabled)
        {
            // A fresh connection per call; it is opened inside the try and closed in finally even
            // when Fill throws.
            BaseDBCon myBaseDBCon = new BaseDBCon();
            DataSet myDataSet = new DataSet();

            // Only root entries are selected: ParentID is NULL or empty. The CASE turns Enabled
            // 0/1 into text labels in an extra IsEnabled column; any other value yields NULL
            // there.
            string strSQl = @" SELECT ID,ParentID,Code,FullName, Enabled, Description, CASE Enabled WHEN 0 THEN '无效' WHEN 1 THEN '有效' END AS IsEnabled FROM " + ItemDetails.TABLENAME + " WHERE (ParentID IS NULL OR ParentID='')";

            // 哈希表   
            Hashtable htData = new Hashtable();

            // Each filter is added only for a non-empty argument, so passing "" for all four
            // returns every root entry. A null argument throws here on .Length.
            if (paramCategoryID.Length > 0)
            {
                strSQl += " AND " + ItemDetails.CategoryID + " = @CategoryID ";
                htData.Add("@CategoryID", paramCategoryID);
            }

            if (paramCode.Length > 0)
            {
                strSQl += " AND " + ItemDetails.Code + " = @Code ";
                htData.Add("@Code", paramCode);
            }

            if (paramFullName.Length > 0)
            {
                strSQl += " AND " + ItemDetails.FullName + " like @FullName ";
                // Spaces become wildcards, so "red box" becomes "%red%box%" and matches names
                // containing "red" followed later by "box".
                htData.Add("@FullName", "%" + paramFullName.Replace(" ", "%") + "%");
            }

            if (paramEnabled.Length > 0)
            {
                strSQl += " AND " + ItemDetails.Enabled + " = @Enabled ";
                htData.Add("@Enabled", paramEnabled);
            }

            // Results come back sorted by Code, highest first.
            strSQl += "ORDER BY CODE DESC";

            try
            {
                myBaseDBCon.Open();
                // Rows land in a DataTable named after the item-details table, so callers can
                // reach them through that table name.
                myBaseDBCon.Fill(strSQl, myDataSet, ItemDetails.TABLENAME, htData);
            }
            catch (Exception MyException)
            {
                throw MyException;
            }
            finally
            {
                // Closing in finally guarantees the connection is released on both success and
                // error paths.
                myBaseDBCon.Close();
            }

            return myDataSet;
        }

        /// <summary>
        /// 字典分类的子类列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetItemDetails(ItemDetailQuery myItemDetailQuery)
        {
            BaseDBCon myBaseDBCon = new BaseDBCon();
            DataSet myDataSet = new DataSet();

            // Selects the opposite set from GetItemDetailsManager: rows with a non-null, non-empty
            // ParentID. It also labels CanDelete 0/1 in IsCanDelete alongside IsEnabled.
            string strSQl = @" SELECT ID,ParentID,Code,CategoryID, FullName, Enabled, CanDelete, CASE CanDelete WHEN 0 THEN '否' WHEN 1 THEN '是' END AS IsCanDelete, Description, CASE Enabled WHEN 0 THEN '无效' WHEN 1 THEN '有效' END AS IsEnabled FROM " + ItemDetails.TABLENAME + " WHERE (ParentID IS NOT NULL) and ParentID != ''";

            // 哈希表   
            Hashtable htData = new Hashtable();

            // The filters read ItemDetailQuery fields, whose defaults are empty strings, so an
            // unset filter is skipped; a field set to null throws here.
            if (myItemDetailQuery.Code.Length > 0)
            {
                strSQl += " AND " + ItemDetails.Code + " = @Code ";
                htData.Add("@Code", myItemDetailQuery.Code);
            }

            if (myItemDetailQuery.FullName.Length > 0)
            {
                strSQl += " AND " + ItemDetails.FullName + " like @FullName ";
                // Same wildcard expansion as GetItemDetailsManager: "a b" becomes "%a%b%".
                htData.Add("@FullName", "%" + myItemDetailQuery.FullName.Replace(" ", "%") + "%");
            }

            if (myItemDetailQuery.Enabled.Length > 0)
            {
                strSQl += " AND " + ItemDetails.Enabled + " = @Enabled ";
                htData.Add("@Enabled", myItemDetailQuery.Enabled);
            }

            strSQl += "ORDER BY CODE DESC";

            try
            {
                myBaseDBCon.Open();
                myBaseDBCon.Fill(strSQl, myDataSet, ItemDetails.TABLENAME, htData);
            }
            catch (Exception MyException)
            {
                throw MyException;
            }
            finally
            {
                myBaseDBCon.Close();
            }

            return myDataSet;
        }

        /// <summary>
        /// Reads the ParentID column (not FullName) of the row whose ID equals paramID, through
        /// BUCommon.GetProperty on the instance connection, which is closed afterwards.
        /// </summary>
        public string GetCategoryName(string paramID)
        {
            BUCommon myBUCommon = new BUCommon();
            BaseDBCon myBaseDBCon = BaseDBCon.Instance();//取得一个数据库操作对象

            string strReturn = myBUCommon.GetProperty(
                    myBaseDBCon,
                    ItemDetails.TABLENAME,
                    ItemDetails.ParentID,
                    ItemDetails.ID,
                    paramID);

            myBaseDBCon.Close();
            return strReturn;
        }

        /// <summary>
        /// 字典分类
        /// </summary>
        /// <param name="paramCategory"></param>
        /// <returns></returns>
        public DataSet GetList(string paramCategory)
        {
            BaseDBCon myBaseDBCon = new BaseDBCon();
            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();
                // Delegates to the GetList overload that takes an open connection, filtering on
                // the CategoryID column with paramCategory.
                myDataSet = this.GetList(myBaseDBCon,
                                            ItemDetails.CategoryID,
                                            paramCategory);
            }
            catch (Exception MyException)
            {
                throw MyException;
            }
            finally
            {
                myBaseDBCon.Close();
            }
            return myDataSet;
        }

        /// <summary>
        /// Same lookup as GetCategoryName, except the column read is FullName.
        /// </summary>
        public string GetOrganizationName(string paramID)
        {
            BUCommon myBUCommon = new BUCommon();

             BaseDBCon myBaseDBCon = BaseDBCon.Instance();//取得一个数据库操作对象

            string strReturn = myBUCommon.GetProperty(
                myBaseDBCon,
                ItemDetails.TABLENAME,
                ItemDetails.FullName,
                ItemDetails.ID,
                paramID);

            myBaseDBCon.Close();
            return strReturn;
        }

        #region  CheckCodeExists
        /// <summary>
        /// 根据代码查询是否存在字典
        /// </summary>
        /// <param name="paramCode"></param>
        /// <returns></returns>
        public bool CheckCodeExists(string paramCode)
        {
            // 初始化返回值
            bool returnValue = false;

            // 构造查询语句
            string sqlQuery = " SELECT COUNT(1) FROM " + ItemDetails.TABLENAME +
                              " WHERE ( " + ItemDetails.Code + " = @Code ) ";

            // 哈希表   
            Hashtable htData = new Hashtable();
            // Matches Code across every row, regardless of ParentID or Enabled, so a code used by
            // a disabled entry still counts as taken.
            htData.Add("@Code", paramCode);

            // 查找返回值
            int result = 0;

            BaseDBCon myBaseDBCon = new BaseDBCon();

            try
            {
                myBaseDBCon.Open();
                // 执行查询语句
                result = Convert.ToInt32(myBaseDBCon.ExecuteScalar(sqlQuery, htData).ToString());

                // COUNT(1) comes back as a scalar, is converted through its string form, and any
                // count of 1 or more means the code exists.
                if (result > 0)
                    returnValue = true;
            }
            catch (Exception MyException)
            {
                throw MyException;
            }
            finally
            {
                myBaseDBCon.Close();
            }

            // 返回值
            return returnValue;
        }
        #endregion

        /// <summary>
        /// Runs caller-built SQL, expected to be a scalar count query, after appending a
        /// CANDELETE=1 condition, and returns true when the count is positive.
        /// </summary>
        public bool GetIsCanDelete(string strQuery)
        {
            // 初始化返回值
            bool returnValue = false;

            strQuery += "AND CANDELETE=1";

            // 查找返回值
            int result = 0;

            BaseDBCon myBaseDBCon = new BaseDBCon();

            try
            {
                myBaseDBCon.Open();
                // 执行查询语句
                result = Convert.ToInt32(myBaseDBCon.ExecuteScalar(strQuery).ToString());

                // Any exception from opening or querying is caught and ignored, so the method then
                // returns false.
                if (result > 0)
                    returnValue = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                myBaseDBCon.Close();
            }

            // 返回值
            return returnValue;

        }
		
		/// <summary>
		/// The caller owns the connection: it is neither opened nor closed here, and the returned
		/// reader draws on it, so the connection must stay open until reading ends.
		/// </summary>
		public IDataReader GetListByReader(BaseDBCon myBaseDBCon)
        {
            string sqlQuery = @" SELECT *  FROM " + ItemDetails.TABLENAME;
			
			IDataReader myIDataReader = myBaseDBCon.Fill(sqlQuery,ItemDetails.TABLENAME);
			return myIDataReader;
        }
	}//end ItemDetailsManager

	/// <summary>
	/// Summary description for ItemDetailQuery.
	/// </summary>
	[Serializable]
	public class ItemDetailQuery
	{
		/// <summary>
		/// Public fields default to empty strings, which GetItemDetails treats as "filter not set".
		/// </summary>
		public string Code		= string.Empty;
		public string FullName		= string.Empty;
		public string Enabled		= string.Empty;

		/// <summary>
		/// Values are stored as given; passing null makes GetItemDetails throw when it checks
		/// .Length.
		/// </summary>
		public ItemDetailQuery(string paramCode,string paramFullName,string paramEnabled)
		{
			Code		= paramCode;
			FullName		= paramFullName;
			Enabled		= paramEnabled;
		}

		public ItemDetailQuery()
		{
		}

	}//end ItemDetailQuery
}//end namespace MinoDex.Common.BULayer

/*
 * Reads module and menu records from the module table for navigation and permission screens: root
 * menus, all menus, direct children split into menu items (IsMenu = 1) and functions (IsMenu = 0),
 * code-prefixed subtrees, name-clash counts, and breadcrumb text. Public wrappers such as
 * GetChildrensMenu and GetChildrensFun open a BaseDBCon, call a worker that takes the open
 * connection, and close it in finally. The workers never open or close the connection, so callers
 * of the connection-taking overloads must manage it. Most queries add Enabled = 1, and results are
 * usually sorted by SortCode.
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
	/// 管理模块信息
	/// </summary>
	[Serializable]
	public class ModuleManager: Data.ModuleData
	{
		/// <summary>
		/// 根据查询条件获得模块信息(请根据需求调整该方法)
		/// </summary>
		/// <param name="QueryData">模块信息查询类</param>
		/// <returns></returns>
		public DataSet Search(ModuleQuery QueryData)
		{
			throw new Exception("请在此添加查询方法的实体");
		}

        /// <summary>
        /// 获取指定根节点下所有的子节点
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetChildrensMenu(string paramParentID)
        {
            BaseDBCon myBaseDBCon = new BaseDBCon();
            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();
                // The true flag restricts the worker to menu rows (IsMenu = 1).
                myDataSet = GetMenuChildrens(myBaseDBCon,paramParentID,true);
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
        /// 获取菜单根列表
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetMenuRootList()
        {
            BaseDBCon myBaseDBCon = new BaseDBCon();

            // Roots here are enabled menu rows with ParentID exactly ''. Unlike GetMenuChildrens
            // with an empty parent, rows with a NULL ParentID are not included.
            string sqlQuery = @" SELECT *  FROM " + ModuleSchema.TABLENAME + " WHERE " + ModuleSchema.IsMenu + " = 1 " +
                                    " AND " + ModuleSchema.ParentID + " = '' " +
                                    " and " + ModuleSchema.Enabled + "= 1 " +
									@" ORDER BY SortCode ";

            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();
                myBaseDBCon.Fill(sqlQuery, myDataSet, ModuleSchema.TABLENAME);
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


        public IDataReader GetListByReader(BaseDBCon myBaseDBCon)
        {
            // Returns every enabled module through a reader on the caller's connection, which
            // stays open and is not closed here.
            string sqlQuery = @" SELECT *  FROM " + ModuleSchema.TABLENAME +" where "+ModuleSchema.Enabled+"= 1 ";
			
			IDataReader myIDataReader = myBaseDBCon.Fill(sqlQuery,ModuleSchema.TABLENAME);
			return myIDataReader;
        }

        /// <summary>
        /// 获取菜单列表 根据IsMenu取出菜单还是功能列表，IsMenu = 1 菜单   IsMenu = 0 功能
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetMenuChildrens(BaseDBCon myBaseDBConn, string paramParentID, bool IsMenu)
        {
            // "(1 = 1)" lets every later condition start with AND. Only enabled rows are
            // considered.
            string sqlQuery = @" SELECT * FROM " + ModuleSchema.TABLENAME + " WHERE (1 = 1) and " + ModuleSchema.Enabled + "= 1 ";

            // An empty parent ID means "top level", which matches both '' and NULL; any other
            // value must match exactly.
            if (paramParentID.Length < 1)
            {
                sqlQuery += " AND (" + ModuleSchema.ParentID + " = @ParentID OR " + ModuleSchema.ParentID + " is null ) ";
            }
            else
            {
                sqlQuery += " AND (" + ModuleSchema.ParentID + " = @ParentID) ";
            }

            sqlQuery += " AND (" + ModuleSchema.IsMenu + " = @IsMenu) ";

			sqlQuery += " ORDER BY " + ModuleSchema.SortCode;

            //为Hashtable提供键/值对列表  
            Hashtable htData = new Hashtable();
            htData.Add("@ParentID", paramParentID);
            // The bool is bound as 1 or 0 to match the integer IsMenu column.
            htData.Add("@IsMenu", IsMenu ? 1 : 0);

            DataSet myDataSet = new DataSet();

            myBaseDBConn.Fill(sqlQuery, myDataSet, ModuleSchema.TABLENAME, htData);
            return myDataSet;
        }

		public DataSet GetMenuChildrens(BaseDBCon myBaseDBConn, string paramParentID)
		{
            string sqlQuery = @" SELECT * FROM " + ModuleSchema.TABLENAME + @" WHERE (1 = 1) ";

            // Returns the node itself (ID = @ID), its direct children, and the children of those
            // children, two levels down in total. Enabled applies to all three groups, and unlike
            // the three-argument overload there is no IsMenu filter.
            sqlQuery += " AND (" + ModuleSchema.ID + @" = @ID  OR " + ModuleSchema.ParentID + @" = @ParentID  OR " + ModuleSchema.ParentID + @" in (SELECT ID FROM  " + ModuleSchema.TABLENAME + @" WHERE  " + ModuleSchema.ParentID + @" = @ParentID )) and " + ModuleSchema.Enabled + "= 1 ";

            sqlQuery += " ORDER BY " + ModuleSchema.SortCode;

            //为Hashtable提供键/值对列表  
            Hashtable htData = new Hashtable();
            // Both placeholders get the same value: the given node's ID.
            htData.Add("@ID", paramParentID);
            htData.Add("@ParentID", paramParentID);

            DataSet myDataSet = new DataSet();

            myBaseDBConn.Fill(sqlQuery, myDataSet, ModuleSchema.TABLENAME, htData);
            return myDataSet;
		}

        /// <summary>
        /// 获取菜单列表
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetMenuList()
        {
            BaseDBCon myBaseDBCon = new BaseDBCon();

            // All enabled menu rows at every level, ordered by SortCode, with no parent filter.
            string sqlQuery = @" SELECT *  FROM " + ModuleSchema.TABLENAME + " WHERE " + ModuleSchema.IsMenu + " = 1 " +
                                    " and " + ModuleSchema.Enabled + "= 1 " +
									@" order by " + ModuleSchema.SortCode;

            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();
                myBaseDBCon.Fill(sqlQuery, myDataSet, ModuleSchema.TABLENAME);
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
        /// 获取指定根节点下所有的子节点
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetChildrensFun(string paramParentID)
        {
            BaseDBCon myBaseDBCon = new BaseDBCon();
            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();
                // False selects function rows (IsMenu = 0) under the given parent instead of menu
                // rows.
                myDataSet = GetMenuChildrens(myBaseDBCon, paramParentID, false);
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
        /// 是否存在该信息名称
        /// </summary>
        /// <param name="paramFullName"></param>
        /// <param name="paramParentID"></param>
		/// <param name="paramID"></param>
        /// <returns></returns>
        public int CheckExistFullName(string paramFullName, string paramParentID, string paramID)
        {
            // Counts enabled modules under the same parent with the given FullName. Because
            // equality never matches NULL, rows with a NULL ParentID are never counted.
            string strQuery = " SELECT COUNT(1) FROM T_Module WHERE FullName = @FullName AND ParentID = @ParentID and " + ModuleSchema.Enabled + "= 1 ";
            int result = 0;

            BaseDBCon myBaseDBCon = new BaseDBCon();

            Hashtable myHashtableDbProerty = new Hashtable();
            // Keys are built from schema constants, so they line up with the literal @FullName,
            // @ParentID and @ID placeholders only while those constants hold the plain column
            // names.
            myHashtableDbProerty.Add("@" + ModuleSchema.FullName, paramFullName);
            myHashtableDbProerty.Add("@" + ModuleSchema.ParentID, paramParentID);
            // When editing an existing module, its own ID is excluded so it does not clash with
            // itself; an empty paramID checks against all rows.
            if (paramID.Length > 0)
            {
                strQuery += " and ID <> @ID ";
                myHashtableDbProerty.Add("@" + ModuleSchema.ID, paramID);
            }

            try
            {
                myBaseDBCon.Open();
                result = Convert.ToInt32(myBaseDBCon.ExecuteScalar(strQuery, myHashtableDbProerty));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                myBaseDBCon.Close();
            }
            return result;
        }

        /// <summary>
        /// 获取某顶级功能代码下的所有功能(用户权限分配中使用)
        /// </summary>
        /// <param name="paramCode"></param>
        /// <returns></returns>
        public DataSet getAllSubFunByFunCode(string paramCode)
        {
            string[] paramName = new string[1];
            object[] paramValue = new object[1];

            string sqlQuery = @" SELECT * FROM " + ModuleSchema.TABLENAME + @" WHERE (1 = 1) ";

            // Uses a positional '?' placeholder, bound from the parallel paramName/paramValue
            // arrays instead of a Hashtable.
            sqlQuery += " AND " + ModuleSchema.Code + @" like ? and " + ModuleSchema.Enabled + "= 1 ";

            sqlQuery += " ORDER BY " + ModuleSchema.SortCode;

            paramName[0] = ModuleSchema.Code;
            // Prefix match: "001" becomes "001%" and returns 001 itself plus 001002, 001002003 and
            // so on, all enabled and ordered by SortCode.
            paramValue[0] = paramCode + "%";

            DataSet myDataSet = new DataSet();
            BaseDBCon myBaseDBCon = new BaseDBCon();

            try
            {
                myBaseDBCon.Open();
                myBaseDBCon.Fill(sqlQuery, myDataSet, ModuleSchema.TABLENAME, paramName, paramValue);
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
        /// 页面上使用的导航栏
        /// </summary>
        /// <returns></returns>
        public string getMapSite(string PageCode,string Separator)
        {
            // Codes are built from 3-character levels, so the length must be a positive multiple
            // of 3; otherwise a message string is returned instead of a trail. A null PageCode
            // throws on .Length.
            if (PageCode == "" || PageCode.Length % 3 != 0)
            {
                return "错误的PageCode,请检查!";
            }

            string inSQL = "";
            Hashtable htData = new Hashtable();
            int codeIndex = 0;
            //每一级的编码是上级编码加三位: 001002 的上级是 001
            string levelCode = string.Empty;
            // Example "001002003": the loop binds @Code0="001", @Code1="001002",
            // @Code2="001002003", one prefix per ancestor level.
            while (PageCode.Length > 0)
            {
                inSQL += "@Code" + codeIndex + ",";
                // levelCode accumulates, so each parameter is the full code of that level, not
                // just its own 3 characters.
                levelCode += PageCode.Substring(0, 3);
                htData.Add("@Code" + codeIndex, levelCode);
                PageCode = PageCode.Substring(3);
                codeIndex++;
            }

            // Drops the trailing comma; the earlier length check ensures at least one parameter
            // was added, so the string is never empty here.
            inSQL = inSQL.Substring(0, inSQL.Length - 1);

            // Ordering by Code puts shorter prefixes first, so names come out root first. Codes
            // with no matching row are simply left out of the trail.
            string strSQL = "select FullName from dbo.T_Module " +
                " where Code in (" + inSQL + ")" +
                " order by Code";

            BaseDBCon myBaseDBCon = new BaseDBCon();
            string result = "";
            try
            {
                myBaseDBCon.Open();
                DataSet myDataSet = new DataSet();
                myBaseDBCon.Fill(strSQL, myDataSet, "Tmp", htData);
                // Names are joined with Separator, e.g. "System" + " > " + "Users" gives "System >
                // Users".
                foreach (DataRow dr in myDataSet.Tables[0].Rows)
                {
                    result += dr["FullName"].ToString() + Separator;
                }
                if (result.Length > 0)
                {
                    // Removes the one trailing Separator; an empty result (no rows) is returned as
                    // "".
                    result = result.Substring(0, result.Length - Separator.Length);
                }
                return result;

            }
            catch
            {
            }
            finally
            {
                myBaseDBCon.Close();
            }
            return result;

        }

	}//end ModuleManager

	/// <summary>
	/// Summary description for ModuleQuery.
	/// </summary>
	[Serializable]
	public class ModuleQuery
	{
		public ModuleQuery()
		{
		}

	}//end ModuleQuery
}//end namespace MinoDex.Common.BULayer

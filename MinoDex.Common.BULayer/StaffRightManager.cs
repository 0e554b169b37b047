/*
 * Manages staff-to-module rights in the StaffRight table and reads the menus and rights built from
 * them. A single-object Save updates a row when its ID is set and inserts it otherwise. The
 * Hashtable Save applies a batch of per-module "Add" and "Del" actions for one staff member inside
 * one transaction. GetModules(staffID) and CheckModule merge rights granted directly to the staff
 * member with rights granted through the staff member's enabled roles. GetModules(con, code,
 * staff) reads direct rights only, filtered by module-code prefix. Methods that take a BaseDBCon
 * run on the caller's open connection. The others open and close their own connection.
 */
using System;
using System.Data;
using System.Collections;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.Common.BULayer.Data;
using MinoDex.Common.BULayer.Schema;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// StaffRightManager 基类 
    /// </summary>
    [Serializable]
    public class StaffRightManager : StaffRightData
    {
        public DataSet Search(StaffRightQuery QueryData)
        {
            throw new Exception("请在此添加查询方法的实体");
        }

        #region public string Save(BaseDBCon paramBaseDBCon, object paramObject)
        /// <summary>
        /// 单表存储
        /// </summary>
        public string Save(BaseDBCon paramBaseDBCon, object paramObject)
        {

            // The cast throws InvalidCastException when paramObject is not a StaffRightManager or
            // a type derived from it.
            StaffRightManager StaffRight_O = (StaffRightManager)paramObject;
            string Save_O = string.Empty;
            try
            {
                // A non-empty ID marks an existing row, so it is updated and Updata's result is
                // returned as text. An empty ID means a new row through Add.
                if (StaffRight_O.ID.Length > 0)
                {
                    Save_O = StaffRight_O.Updata(paramBaseDBCon).ToString();
                }
                else
                {
                    Save_O = StaffRight_O.Add(paramBaseDBCon);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Save_O;
        }
        #endregion

        #region 保存人员功能权限
        /// <summary>
        /// 保存人员功能权限
        /// </summary>
        public bool Save(Hashtable paramModelIDs, string paramStaffID, string paramOperatorID)
        {
            // One connection and one transaction cover the whole batch, so every module change
            // commits together or not at all.
            BaseDBCon baseDBCon = new BaseDBCon();
            bool Save_O = true;
            StaffRightManager StaffRight_O = new StaffRightManager();
            try
            {
                baseDBCon.Open();
                baseDBCon.BeginTransaction();
                // Keys are module IDs and values are actions. For example,
                // {"M01":"Del","M02":"Add"} removes the staff member's M01 row and inserts an
                // enabled M02 row. Values other than "Del" or "Add" are skipped. Hashtable
                // enumeration order is not defined, so the rows are processed in no set order.
                foreach (System.Collections.DictionaryEntry dic in paramModelIDs)
                {
                    if (dic.Value.ToString() == "Del")
                    {
                        // Delete removes by module and staff through DeleteStaffRight, on the
                        // transaction's connection.
                        Delete(baseDBCon, dic.Key.ToString(), paramStaffID);
                    }
                    else if (dic.Value.ToString() == "Add")
                    {
                        // A fresh instance per row, so no field values carry over from the
                        // previous insert.
                        StaffRight_O = new StaffRightManager();
                        StaffRight_O.CreateStaffID = paramOperatorID;
                        // Enabled must be 1 for the grant to count, because GetModules(paramStaffID) and
                        // CheckModule only read rows with Enabled = 1.
                        StaffRight_O.Enabled = 1;
                        StaffRight_O.ModifyStaffID = paramOperatorID;
                        StaffRight_O.MODULEID = dic.Key.ToString();
                        StaffRight_O.STAFFID = paramStaffID;
                        StaffRight_O.Add(baseDBCon);
                    }
                }
                Save_O = true;
                baseDBCon.CommitTransaction();
            }
            catch (Exception ex)
            {
                Save_O = false;
                // Rolls back every delete and insert already made in this batch. The exception is
                // then rethrown, so the method returns only after a successful commit.
                baseDBCon.RollBackTransaction();
                throw ex;
            }
            finally
            {
                baseDBCon.Close();
            }
            return Save_O;
        }
        #endregion

        #region public string Save(object paramObject)
        /// <summary>
        /// 单表存储
        /// </summary>
        public string Save(object paramObject)
        {
            // Opens its own connection for the connection-taking Save and closes it in finally,
            // whatever the result.
            BaseDBCon baseDBCon = new BaseDBCon();
            string Save_O = string.Empty;
            try
            {
                baseDBCon.Open();
                Save_O = Save(baseDBCon, paramObject);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                baseDBCon.Close();
            }
            return Save_O;
        }
        #endregion
        #region public DataSet GetModules()
        /// <summary>
        /// 获取权限菜单
        /// </summary>
        public DataSet GetModules(string paramCode, string paramStaffID)
        {
            // Wraps the connection-taking GetModules overload with a connection opened and closed
            // here.
            BaseDBCon baseDBCon = new BaseDBCon();
            DataSet GetModules_O = new DataSet();
            try
            {
                baseDBCon.Open();
                GetModules_O = GetModules(baseDBCon, paramCode, paramStaffID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                baseDBCon.Close();
            }
            return GetModules_O;
        }

        public DataSet GetModules(string paramStaffID)
        {
            // First branch lists direct rights, with ID = StaffID and TYPE 'StaffRight'. Second
            // branch lists rights of roles the staff member holds through enabled StaffRoles rows,
            // with ID = RoleID and TYPE 'RoleRight'. UNION drops only identical rows. A module
            // granted both directly and by a role, or by two roles, therefore appears once per
            // source.
            string GetModules_S = @"SELECT StaffID AS ID, ModuleID, TYPE = 'StaffRight' 
                                FROM  " + StaffRightSchema.TABLENAME + @" 
                                WHERE Enabled = 1 
                                AND staffID = @StaffID 
                                UNION 
                                SELECT RoleID AS ID, ModuleID, TYPE = 'RoleRight' 
                                FROM " + RoleRight.TABLENAME + @" WHERE Enabled = 1 
                                AND RoleID IN (SELECT RolesID FROM " + StaffRoles.TABLENAME + @" 
                                WHERE Enabled =1 AND StaffID = @StaffID )";
            Hashtable HashDBParameter_O = new Hashtable();
            HashDBParameter_O.Add("@StaffID", paramStaffID);
            DataSet GetModules_O = new DataSet();
            BaseDBCon baseDBCon = new BaseDBCon();
            try
            {
                baseDBCon.Open();
                // The result table is named after the StaffRight table, even though it also holds
                // role rights.
                baseDBCon.Fill(GetModules_S, GetModules_O, StaffRightSchema.TABLENAME, HashDBParameter_O);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                baseDBCon.Close();
            }
            return GetModules_O;
        }
        /// <summary>
        /// 取菜单树根节点
        /// </summary>
        /// <returns></returns>
        public DataSet GetMenuRootList()
        {
            BaseDBCon baseDBCon = new BaseDBCon();
            // Root menu items are rows with IsMenu = 1 and ParentID equal to the empty string,
            // ordered by SortCode. A NULL ParentID does not match = ''.
            string SQL = " SELECT *  FROM " + ModuleSchema.TABLENAME + " WHERE " + ModuleSchema.IsMenu + " = 1  AND " + ModuleSchema.ParentID + " =''  ORDER BY SortCode ";
            DataSet dataSet = new DataSet();
            try
            {
                baseDBCon.Open();
                baseDBCon.Fill(SQL, dataSet, ModuleSchema.TABLENAME);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                baseDBCon.Close();
            }
            return dataSet;
        }
        /// <summary>
        /// 根据该菜单的父节点进行菜单獲取其下属子菜单（不递归）
        /// </summary>
        /// <param name="paramParentID">父菜单编号</param>
        /// <returns>子菜单</returns>
        public DataSet GetChildrensMenu(string paramParentID)
        {
            BaseDBCon baseDBCon = new BaseDBCon();
            DataSet dataSet = new DataSet();
            ModuleManager modulemanager = new ModuleManager();
            try
            {
                baseDBCon.Open();
                // Reuses ModuleManager's query on this method's connection, so the connection is
                // opened and closed here.
                dataSet = modulemanager.GetMenuChildrens(baseDBCon, paramParentID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                baseDBCon.Close();
            }
            return dataSet;
        }

        #endregion
        #region 检查权限
        /// <summary>
        /// 取得员工的模块权限
        /// </summary>
        /// <param name="paramStaffID">员工编号</param>
        /// <param name="paramModuleID">模块编号</param>
        /// <returns>权限数</returns>
        public static int CheckModule(string paramStaffID, string paramModuleID)
        {
            int RightCount = 0;
            // Counts the same union as GetModules(staffID), limited to one module. For example,
            // one direct grant plus two roles that grant the module gives 3. Any value above 0
            // means the staff member has the right, and 0 means none.
            string SQL = @" SELECT ISNULL(COUNT(ID),0) AS RightCount " +
                                @" FROM (SELECT StaffID AS ID, ModuleID, TYPE = 'StaffRight' " +
                                @" FROM " + StaffRightSchema.TABLENAME + @" " +
                                @" WHERE Enabled = 1 " +
                                @" AND staffID = @StaffID AND ModuleID = @ModuleID " +
                                @" UNION " +
                                @" SELECT RoleID AS ID, ModuleID, TYPE = 'RoleRight' " +
                                @" FROM " + RoleRight.TABLENAME + @" WHERE Enabled = 1 " +
                                @" AND RoleID IN (SELECT RolesID FROM " + StaffRoles.TABLENAME + @" " +
                                @" WHERE Enabled =1 AND StaffID = @StaffID )"
                                + @" AND ModuleID = @ModuleID ) AS Rights ";
            Hashtable HashDBParameter_O = new Hashtable();
            HashDBParameter_O.Add("@StaffID", paramStaffID);
            HashDBParameter_O.Add("@ModuleID", paramModuleID);
            BaseDBCon baseDBCon = new BaseDBCon();
            try
            {
                baseDBCon.Open();
                // ExecuteScalar returns the single count cell, which is converted to int.
                RightCount = Convert.ToInt32(baseDBCon.ExecuteScalar(SQL, HashDBParameter_O));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                baseDBCon.Close();
            }
            return RightCount;
        }
        #endregion
        #region 删除单条数据

        #region 基类方法
        /// <summary>
        /// 删除单条数据 
        /// </summary>
        /// <param name="myBaseDBCon">数据库链接</param>
        /// <param name="paramTableName">表名</param>
        /// <param name="WhereField">条件字段</param>
        /// <param name="paramID">编号</param>
        /// <returns>int</returns>
        public int Delete(BaseDBCon myBaseDBCon, string paramTableName, string WhereField, string paramID, string paramField, string paramOther)
        {
            int Delete_O = 0;
            // Builds a delete on paramTableName with two SetWhere conditions, field equal to
            // value. It returns EndDelete's int result. It runs on the caller's connection and
            // inside the caller's transaction.
            BUSQLBuilder sqlBuilder = new BUSQLBuilder();
            sqlBuilder.BeginDelete(paramTableName);
            sqlBuilder.SetWhere(WhereField, paramID);
            sqlBuilder.SetWhere(paramField, paramOther);
            try
            {
                Delete_O = sqlBuilder.EndDelete(myBaseDBCon);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Delete_O;
        }
        #endregion

        #region 表员工权限删除
        /// <summary>
        /// 员工权限删除
        /// </summary>
        /// <param name="myBaseDBCon">数据库链接</param>
        /// <param name="paramTableName">表名</param>
        /// <param name="paramModuleID">模块编号</param>
        /// <param name="paramStaffID">员工编号</param>
        /// <returns>int</returns>
        public int DeleteStaffRight(BaseDBCon myBaseDBCon, string paramTableName, string paramModuleID, string paramStaffID)
        {
            // Column names are fixed as MODULEID and STAFFID, so paramTableName must have both
            // columns.
            return Delete(myBaseDBCon, paramTableName, "MODULEID", paramModuleID, "STAFFID", paramStaffID);
        }
        #endregion


        #endregion
        #region 取得权限菜单
        /// <summary>
        /// 取得权限菜单
        /// </summary>
        public virtual DataSet GetModules(BaseDBCon myBaseDBCon, string paramCode, string paramStaffID)
        {
            // Reads only rights granted directly to the staff member, ignoring roles and Enabled.
            // Module codes match by prefix.
            string SQL = @" SELECT " + StaffRightSchema.MODULEID +
                " FROM " + StaffRightSchema.TABLENAME +
                " WHERE " + StaffRightSchema.MODULEID + " IN ( SELECT " + ModuleSchema.Code + " FROM " +
                ModuleSchema.TABLENAME + " WHERE " + ModuleSchema.Code + " LIKE @Code) " +
                " AND " + StaffRightSchema.STAFFID + " = @StaffID ";
            Hashtable HashDBParameter_O = new Hashtable();
            // The appended % makes a prefix match. For example, "01" matches "01" and "0102", and
            // an empty code matches every code.
            HashDBParameter_O.Add("@Code", paramCode + "%");
            HashDBParameter_O.Add("@StaffID", paramStaffID);
            DataSet DS = new DataSet();
            // Fills through the caller's connection and does not open or close it.
            myBaseDBCon.Fill(SQL, DS, StaffRightSchema.TABLENAME, HashDBParameter_O);
            return DS;
        }
        #endregion
        /// <summary>
        /// 员工权限删除
        /// </summary>
        /// <param name="myBaseDBCon">数据库链接</param>
        /// <param name="paramModuleID">模块编号</param>
        /// <param name="paramStaffID">员工编号</param>
        /// <returns>int</returns>
        public virtual int Delete(BaseDBCon myBaseDBCon, string paramModuleID, string paramStaffID)
        {
            // Targets the StaffRight table. This is the overload the batch Save calls for "Del".
            return DeleteStaffRight(myBaseDBCon, StaffRightSchema.TABLENAME, paramModuleID, paramStaffID);
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        public StaffRightManager()
        {
        }
    }

    /// <summary>
    /// 查询参数类
    /// </summary> 
    [Serializable]
    public class StaffRightQuery
    {
        public StaffRightQuery()
        {

        }
    }
}

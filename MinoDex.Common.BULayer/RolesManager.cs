/*
 * Adds database work to the RolesData role object: listing the staff who hold a role, deleting a
 * staff member's role links, finding roles by name, and looking up a role name by ID. Getlist and
 * DeleteStaffRole open the BaseDBCon passed in by the caller and close it in finally, so the
 * connection is closed when they return. GetRole and Search create their own connections, and
 * getFullName takes one from BaseDBCon.Instance.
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
    /// <summary>
    /// 处理角色资料
    /// </summary>
    [Serializable()]
    public class RolesManager : RolesData
    {
        /// <summary>
        /// 根据角色得到相应人员
        /// </summary>
        /// <param name="paramRoleID"></param>
        /// <returns></returns>
        public DataSet Getlist(BaseDBCon myBaseDBCon, string paramRoleID)
        {
            // The subquery selects the T_StaffRoles rows for the role. Joining them to T_Staff
            // gives one row per assignment, with the link's ID and Description renamed to SRID and
            // SRDescription.
            string vSQL = " SELECT T_Staff.*,SatffIDs.ID as SRID, SatffIDs.Description as SRDescription FROM T_Staff, (SELECT StaffID, ID, Description FROM T_StaffRoles WHERE RolesID = @RolesID ) as SatffIDs WHERE (T_Staff.ID = SatffIDs.StaffID)";

            // Field names and values are paired by position, so RolesID goes with paramRoleID.
            string[] vFieldName = { "RolesID" };
            Object[] vFieldData = { paramRoleID };

            DataSet myDataSet = new DataSet();

            try
            {
                myBaseDBCon.Open();
                // The result table takes the roles table name even though its rows are staff.
                myBaseDBCon.Fill(vSQL, myDataSet, Schema.Roles.TABLENAME,vFieldName,vFieldData);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                myBaseDBCon.Close();
            }

            return myDataSet;
        }

        public int DeleteStaffRole(BaseDBCon myBaseDBCon, string paramStaffID)
        {
       
            int rtnValue = 0;
            BUSQLBuilder sqlStaffRole = new BUSQLBuilder();

            try
            {
                myBaseDBCon.Open();
                // BeginDelete, SetWhere and EndDelete must run in this order on one builder.
                // EndDelete executes on the open connection, and its result is returned as
                // rtnValue.
                sqlStaffRole.BeginDelete("T_StaffRoles");
                sqlStaffRole.SetWhere("StaffID", paramStaffID);
                rtnValue = sqlStaffRole.EndDelete(myBaseDBCon);

            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                myBaseDBCon.Close();
            }
            return rtnValue;
        }

        /// <summary>
        /// 取得角色
        /// </summary>
        /// <param name="paramFullName"></param>
        /// <returns></returns>
        public DataSet GetRole(string paramFullName)
        {
            BaseDBCon myDBCon = new BaseDBCon();

            DataSet ds = new DataSet();

            try
            {
                myDBCon.Open();
                ds = this.GetList(myDBCon, Schema.Roles.FullName, paramFullName, new string[0]);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                myDBCon.Close();
            }

            return ds;
        }


        /// <summary>
        /// 根据ID查角色名称
        /// </summary>
        /// <param name="paramID">角色ID</param>
        /// <returns></returns>
        public string getFullName(string paramID)
        {
            string strFullName = string.Empty;
            BaseDBCon myDBCon = BaseDBCon.Instance();
            BUCommon buCommon = new BUCommon();

            // BaseDBCon.Instance returns myDBCon already open. It is closed afterwards only if GetProperty
            // returns without throwing.
            strFullName = buCommon.GetProperty(myDBCon,Schema.Roles.TABLENAME,Schema.Roles.FullName,Schema.Roles.ID, paramID);
            myDBCon.Close();

            return strFullName;
        }

        public DataSet Search(RolesQuery QueryData)
        {
            //构建Sql语句
            BaseDBCon myDBCon = new BaseDBCon();

            // Table and column names are joined in from Schema.Roles constants, and only the user
            // text goes in as a parameter.
            string vSQL = " SELECT *  FROM " + Schema.Roles.TABLENAME + " WHERE " + Schema.Roles.FullName +" like @RoleName ";
            Hashtable vParam = new Hashtable();
            // Only a leading % is added, so the pattern matches names that end with the given
            // text. For example, Admin matches SysAdmin but not Administrator, and an empty
            // FullName gives % and matches every role.
            vParam.Add("@RoleName", "%" + QueryData.FullName);

            DataSet ds = new DataSet();
            try
            {
                myDBCon.Open();
                myDBCon.Fill(vSQL, ds, Schema.Roles.TABLENAME, vParam);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                myDBCon.Close();
            }

            return ds;
        }
    }
}

/*
 * Maintains which modules a role is granted in the role-right table and reads the module menu
 * tree. Save applies a batch of per-module "Add" and "Del" marks for one role inside a single
 * transaction, and the GetModules overloads list a role's granted module IDs. Methods without a
 * BaseDBCon parameter open their own connection and close it in finally. The overloads that take
 * one leave opening, transactions and closing to the caller, which is how Save runs its deletes
 * and inserts on one shared connection.
 */
using System;
using System.Data;
using System.Collections;
using System.Security.Cryptography;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Schema;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// 角色权限
	/// </summary>
	[Serializable]
	public class RoleRightManager:MinoDex.Common.BULayer.Data.RoleRightData
	{
	    /// <summary>
		/// 保存
		/// </summary>
		/// <param name="paramModelIDs"></param>
		/// <param name="paramRoleID"></param>
		/// <param name="paramOperatorID"></param>
		/// <returns></returns>
		public Boolean Save(Hashtable paramModelIDs,string paramRoleID,string paramOperatorID)
        {
			// Keys of paramModelIDs are module IDs, and values are compared as text,
			// case-sensitively, against "Del" and "Add"; any other value is skipped. Example:
			// {"0101":"Add", "0102":"Del"} with role R inserts (R, 0101) and deletes (R, 0102). A
			// null value throws on ToString and rolls everything back. Hashtable order is
			// unspecified, so deletes are not guaranteed to run before inserts. An empty table
			// commits nothing and returns true.
			MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon = new MinoDex.SubstrateLayer.DALayer.BaseDBCon();
			bool result = false;
			MinoDex.Common.BULayer.Data.RoleRightData roleRight = new MinoDex.Common.BULayer.Data.RoleRightData();
			try
			{
				myBaseDBCon.Open();
				myBaseDBCon.BeginTransaction();
				foreach (DictionaryEntry item in paramModelIDs)
				{
					if (item.Value.ToString() == "Del")
					{
						this.Delete(myBaseDBCon, item.Key.ToString(), paramRoleID);
					}
					else if (item.Value.ToString() == "Add")
					{
						// A fresh object per row keeps fields set for an earlier Add from carrying
						// into the next insert.
						roleRight = new MinoDex.Common.BULayer.Data.RoleRightData();
						roleRight.CreateStaffID =  paramOperatorID;
						roleRight.Enabled = 1;
						roleRight.ModifyStaffID =  paramOperatorID;
						roleRight.MODULEID =  item.Key.ToString();
						roleRight.ROLEID =  paramRoleID;
						// Runs on the shared connection, so the insert is part of the open
						// transaction.
						roleRight.Add(myBaseDBCon);
					}
				}
				// The method either returns true or throws: if the commit fails, the catch rolls
				// back and rethrows before the return is reached.
				result = true;
				myBaseDBCon.CommitTransaction();
			}
			catch (Exception ex)
			{
				result = false;
				myBaseDBCon.RollBackTransaction();
				throw ex;
			}
			finally
			{
				myBaseDBCon.Close();
			}
			return result;
        }


		/// <summary>
		/// 获取模块列表
		/// </summary>
		/// <param name="paramCode"></param>
		/// <param name="paramRoleID"></param>
		/// <returns></returns>
		public DataSet GetModules(string paramCode, string paramRoleID)
		{
			MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon = new MinoDex.SubstrateLayer.DALayer.BaseDBCon();
			DataSet ds = new DataSet();
			try
			{
				myBaseDBCon.Open();
				ds = this.GetModules(myBaseDBCon, paramCode, paramRoleID);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				myBaseDBCon.Close();
			}
			return ds;
		}

		/// <summary>
		/// 获取模块列表
		/// </summary>
		/// <param name="myBaseDBCon"></param>
		/// <param name="paramCode"></param>
		/// <param name="paramRoleID"></param>
		/// <returns></returns>
		public virtual DataSet GetModules(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramCode, string paramRoleID)
		{
			// Neither this query nor the single-role overload below filters on the Enabled column,
			// so rows with Enabled 0 are returned too.
			string strQuery = " SELECT "
				+ RoleRight.MODULEID + " FROM " + RoleRight.TABLENAME
				+ " WHERE " + RoleRight.MODULEID
				+ " IN ( SELECT " + ModuleSchema.Code + " FROM " + ModuleSchema.TABLENAME
				+ " WHERE " + ModuleSchema.Code + " LIKE @Code)  AND "
				+ RoleRight.ROLEID + " = @RoleID ";
			Hashtable objParams = new Hashtable();
			// The appended % makes this a prefix match: paramCode "01" matches codes 01 and 0102,
			// while an empty or null paramCode becomes just % and matches every module. A % or _
			// inside paramCode also acts as a wildcard.
			objParams.Add("@Code", paramCode + "%");
			objParams.Add("@RoleID", paramRoleID);
			DataSet ds = new DataSet();
			myBaseDBCon.Fill(strQuery, ds, RoleRight.TABLENAME, objParams);

			return ds;
		}



		/// <summary>
		/// 获取菜单，只获取一级
		/// </summary>
		/// <returns></returns>
		public DataSet GetMenuRootList()
		{
			MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon = new MinoDex.SubstrateLayer.DALayer.BaseDBCon();
			// Root menus are modules flagged IsMenu = 1 whose ParentID is the empty string; a row
			// with a NULL ParentID does not match = '' and is left out.
			string strQuery = " SELECT * "
						+ " FROM " + ModuleSchema.TABLENAME
						+ " WHERE " + ModuleSchema.IsMenu + " = 1 "
						+" AND "+ ModuleSchema.ParentID +" ='' "
						+" ORDER BY SortCode ";
			DataSet ds = new DataSet();
			try
			{
				myBaseDBCon.Open();
				myBaseDBCon.Fill(strQuery, ds,ModuleSchema.TABLENAME);
				// The finally block still runs after this return, so the connection is closed
				// before the caller receives the filled DataSet.
				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				myBaseDBCon.Close();
			}
		}

		/// <summary>
		/// 得到模块的子菜单
		/// </summary>
		/// <param name="paramParentID"></param>
		public DataSet GetChildrensMenu(string paramParentID)
		{
			MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon = new MinoDex.SubstrateLayer.DALayer.BaseDBCon();
			DataSet dsModules = new DataSet();
			ModuleManager module = new ModuleManager();
			try
			{
				myBaseDBCon.Open();
				// Child lookup is handed to ModuleManager on a connection opened here, which this
				// method closes.
				dsModules = module.GetMenuChildrens(myBaseDBCon,paramParentID);
				return dsModules;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				myBaseDBCon.Close();
			}
		}

		/// <summary>
		/// 删除指定对象
		/// </summary>
		/// <param name="myBaseDBCon"></param>
		/// <param name="paramTableName"></param>
		/// <param name="WhereField"></param>
		/// <param name="paramID"></param>
		/// <param name="paramField"></param>
		/// <param name="paramOther"></param>
		/// <returns></returns>
		public int Delete(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramTableName, string WhereField, string paramID,string paramField,string paramOther)
		{
			int result = 0;
			MinoDex.SubstrateLayer.BULayer.BUSQLBuilder sqlBuilder = new MinoDex.SubstrateLayer.BULayer.BUSQLBuilder();
			sqlBuilder.BeginDelete(paramTableName);
			sqlBuilder.SetWhere(WhereField, paramID);
			sqlBuilder.SetWhere(paramField, paramOther);
			try
			{
				result = sqlBuilder.EndDelete(myBaseDBCon);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return result;
		}
		public int DeleteRoleRight(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramTableName, string paramModuleID, string paramRoleID)
		{
			// Column names are passed as literals matching the RoleRightData property names, with
			// the module ID first and the role ID second.
			return this.Delete(myBaseDBCon, paramTableName, "MODULEID", paramModuleID, "ROLEID", paramRoleID);
		}
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="myBaseDBCon"></param>
		/// <param name="paramModuleID"></param>
		/// <param name="paramRoleID"></param>
		/// <returns></returns>
		public virtual int Delete(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramModuleID, string paramRoleID)
		{
			// Save calls this overload; because it is virtual, a derived class can change which
			// table or columns Save deletes from.
			return DeleteRoleRight(myBaseDBCon, RoleRight.TABLENAME, paramModuleID, paramRoleID);
		}


		/// <summary>
		/// 模块关联
		/// </summary>
		/// <param name="myBaseDBCon"></param>
		/// <param name="paramID"></param>
		/// <returns></returns>
		public virtual DataSet GetModules(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramID)
		{
			// Lists every module ID recorded for the role; the caller must have opened
			// myBaseDBCon, and it is left open.
			string strQuery = " SELECT "
				+ RoleRight.MODULEID + " FROM " + RoleRight.TABLENAME
				+ " WHERE " + RoleRight.ROLEID + " = @ROLEID ";
			Hashtable objParams = new Hashtable();
			objParams.Add("@ROLEID", paramID);
			DataSet ds = new DataSet();
			myBaseDBCon.Fill(strQuery, ds, RoleRight.TABLENAME, objParams);

			return ds;
		}

		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="QueryData"></param>
		/// <returns></returns>
		public System.Data.DataSet Search(RoleRightQuery QueryData)
		{

			throw new Exception("请在此添加查询方法的实体");
		}



	}
}

/*
 * Handles staff accounts: login, login statistics, duplicate-name checks, password check and
 * change, and staff lists and searches. DoLogin finds the account by user name and compares the
 * password. It then loads the row into this object and calls FillNowTime on the same open
 * connection to record the visit. DoLogin, Check, CheckPwd, SetPwd and Search open their own
 * connection and close it in finally. GetListPart and FillNowTime work on a connection the caller
 * supplies and leave it open.
 */
using System;
using System.Data;
using System.Collections;

using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Data;
using MinoDex.Common.BULayer.Schema;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// StaffManager 的摘要说明。
	/// </summary>
	[Serializable]
	public class StaffManager : StaffData
	{
		 
		/// <summary>
		/// Returns the staff ID on success. Every failure throws an Exception whose message is the
		/// wrong-password text, the wrong-user text, or the database error message. paramFullName
		/// is matched against the user name column, and if several rows match, only the first is
		/// checked.
		/// </summary>
		public string DoLogin(string paramFullName, string paramPassWord)
		{
			/*************************************************
			 * <para> 检查用户名是否存在</para>
			 * <para> 1)用户名存在,登陆成功
			 *        2)用户名不存在,登陆失败</para>
			 * ***********************************************/


			string err = string.Empty;			//错误提示默认为空
			string sqlStr;				//SQL语句
			Hashtable myHashtable;		//参数声明
			DataSet myDataSet;		
			BaseDBCon myBaseDBCon;

			string myStaffID;		//用于保存 用户ID
			
			//生成SQL语句
			sqlStr = @" SELECT *  FROM " + Staff.TABLENAME + " WHERE (" + Staff.UserName + @" = @UserName)";
			//生成参数数组
			myHashtable = new Hashtable();
			myHashtable.Add("@UserName",paramFullName);
			//初始化
			myDataSet = new DataSet();
			myBaseDBCon = new BaseDBCon();
			try
			{
				//打开数据库
				myBaseDBCon.Open();

				//传参数方式

				myBaseDBCon.Fill(sqlStr,myDataSet,Staff.TABLENAME,myHashtable);

			
				//此用户是否存在
				if(myDataSet.Tables[0].Rows.Count > 0)
				{
					//密码是否正确
					if(paramPassWord == myDataSet.Tables[0].Rows[0][Staff.UserPassword].ToString())
					{
						//登陆信息正确
						//更新登陆信息
						myStaffID = myDataSet.Tables[0].Rows[0][Staff.ID].ToString();

						//装载给定员工对象信息 
                        GetFromDataRow(myDataSet.Tables[0].Rows[0]);

						//更新登陆信息
						this.FillNowTime(myBaseDBCon,myStaffID);
						
						// The return inside try still runs the finally block, so the connection is
						// closed after FillNowTime has used it.
						return myStaffID;			//返回结果  1
					}
					else
					{
						err = "密码错误";  //错误信息
					}
				}
				else
				{
					err = "用户名错误";		
				}
			}
			catch(Exception ex)
			{
				err = ex.Message;
			}
			finally
			{
				//关闭连接
				myBaseDBCon.Close();
			}

			// Reached only when login failed, since a successful login returns above.
			throw new Exception(err);


		}




		//// <summary>
		//// <para>补充登陆的时间,登陆次数字段</para>
		//// </summary>
		public void FillNowTime(BaseDBCon myBaseDBCon,  string paramID)
		{
			// Single quotes in the ID are doubled so it stays inside its string literal. When
			// LoginCount is above zero it is incremented (3 becomes 4); otherwise, including NULL,
			// it is set to 1. Both branches copy the old LastVisit into PreviousVisit, because
			// UPDATE right-hand sides read the values from before the update. The connection must
			// already be open.
			string strSQL = string.Format(@"IF (SELECT LoginCount FROM {0} WHERE id = '{1}') > 0 
 BEGIN  
 UPDATE {0} SET  PreviousVisit = LastVisit, LoginCount = LoginCount + 1,LastVisit=getdate() 
 WHERE id = '{1}' 
 END 
 ELSE 
 BEGIN 
 UPDATE {0} SET  LoginCount = 1,PreviousVisit=LastVisit,LastVisit=getdate()  
 where id = '{1}' 
 END", Staff.TABLENAME,paramID == null ? null : paramID.Replace("'","''"));
			try
			{
				myBaseDBCon.ExecuteNonQuery(strSQL);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		public bool Check(string paramUserName,string paramID)
		{
			//统一检查实体对象
			BUCommon myBUCommon = new BUCommon();
			//数据库连接
			BaseDBCon myBaseDBCon = new BaseDBCon();

			bool result = true;
			
			// The connection is closed in finally even when CheckExist throws.
			try
			{
				
				myBaseDBCon.Open();
				
				result = myBUCommon.CheckExist(myBaseDBCon,Staff.TABLENAME,Staff.UserName,paramUserName,Staff.ID,paramID);
				//true   exist
				//false	not exist
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				//关闭连接
				myBaseDBCon.Close();
			}
			return result;
		}

		///// <summary>
		///// 公共函数GetListPart
		///// </summary>
		public DataSet GetListPart(BaseDBCon myBaseDBCon)
		{
			// Age is whole days since the birthday divided by 365 with integer division, so 10,000
			// days gives 27. The query runs on the caller's connection.
			string strSQL = "SELECT ID,FULLNAME,Code,Sex,HomeAddress, CAST((getdate() -birthday ) AS int)/365 AS 'Age' FROM t_staff";
			DataSet myDataSet = new DataSet();
			myBaseDBCon.Fill(strSQL,myDataSet,Staff.TABLENAME);
			return myDataSet;
		}


		public DataSet GetStaffList()
		{
			// Also leaves out rows whose Category is NULL, since NULL <> 'Admin' is not true.
			string strSQL = @"SELECT ID,FULLNAME,Code   FROM " + Staff.TABLENAME + " where Category <> 'Admin'";
			DataSet myDataSet = new DataSet();
			BaseDBCon myBaseDBCon = new BaseDBCon();
			myBaseDBCon.Open();
			myBaseDBCon.Fill(strSQL,myDataSet,Staff.TABLENAME);
			myBaseDBCon.Close();
			return myDataSet;
		}



		public string GetStaffName(string paramID)
		{
			BUCommon myBUCommon = new BUCommon();
			BaseDBCon myBaseDBCon = BaseDBCon.Instance();

			string result = myBUCommon.GetProperty(myBaseDBCon,Staff.TABLENAME,Staff.FullName,Staff.ID,paramID);

			myBaseDBCon.Close();
			
			return result;
		}
		/// <summary>
		/// Returns true only when a row for the ID exists and its stored password text equals
		/// paramPwd exactly. When no row exists the scalar is null, so the result is false.
		/// </summary>
		public bool CheckPwd(string paramID,string paramPwd)
		{

			string sqlStr;				//SQL语句
			Hashtable myHashtable = new Hashtable();		//参数声明
					
			//生成SQL语句
			sqlStr = @" SELECT  " + Staff.UserPassword + " FROM " + Staff.TABLENAME + " WHERE (" + Staff.ID + " = @ID )";
			//生成参数数组
			
			myHashtable.Add("@ID",paramID);

            //初始化
			BaseDBCon myBaseDBCon = new BaseDBCon();
			
			try
			{
				//打开数据库
				myBaseDBCon.Open();

				//传参数方式
				object result = myBaseDBCon.ExecuteScalar(sqlStr,myHashtable);

				if(result != null && paramPwd == result.ToString())
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				//关闭连接
				myBaseDBCon.Close();
			}
			
		}
		/// <summary>
		/// Reads the whole record, changes only the password and writes the record back, so every
		/// other field is saved with its current value. Both steps share one opened connection.
		/// </summary>
		public void SetPwd(string paramID,string paramPwd)
		{
			BaseDBCon myBaseDBCon = new BaseDBCon();

			StaffData myStaffData = new StaffData();

			try
			{
				//打开数据库
				myBaseDBCon.Open();

				myStaffData.Get(myBaseDBCon,paramID);

				myStaffData.UserPassword = paramPwd;
				
				myStaffData.Updata(myBaseDBCon);
					
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				//关闭连接
				myBaseDBCon.Close();
			}
		}

		/// <summary>
		/// WHERE 1 = 1 lets every optional filter be appended with AND. The CASE columns turn
		/// Enabled 0/1 and Sex '1'/'0' into display text, and any other value yields NULL. FullName
		/// and UserName match exactly, not with LIKE.
		/// </summary>
		public DataSet Search(StaffQuery myStaffQuery)
		{
			//定义一个SQL语句
			string strSQL = @"SELECT *, T_ItemDetails.FULLNAME AS DepartName ,CASE T_Staff.Enabled WHEN 0 THEN '否' WHEN 1 THEN '是' END AS IsEnabled 
                                ,CASE T_Staff.Sex WHEN '1' THEN '男' WHEN '0' THEN '女' END AS StaffSex                               
                                FROM T_Staff  
                                   
                                    LEFT JOIN T_ItemDetails 
                                ON T_Staff.DepartID = T_ItemDetails.ID WHERE 1 = 1 ";

			//参数
			Hashtable myHashtable = new Hashtable();
			//检查参数是否正确
			if(myStaffQuery.FullName.Length >0)
			{
				strSQL = strSQL + " AND " + Staff.TABLENAME + "." + Staff.FullName + " = @FullName ";
				myHashtable.Add("@FullName",myStaffQuery.FullName);
			}

			if(myStaffQuery.UserName.Length >0)
			{
				strSQL = strSQL + " AND " + Staff.TABLENAME + "." + Staff.UserName + " = @UserName ";
				myHashtable.Add("@UserName",myStaffQuery.UserName);
			}

			// -1 is the "no filter" value and matches the StaffQuery default, so an empty DepartID
			// is still applied as a filter.
			if(myStaffQuery.DepartID != "-1")
			{
				strSQL = strSQL + " AND " + Staff.TABLENAME + ".DepartID = @DepartID ";
				myHashtable.Add("@DepartID",myStaffQuery.DepartID);
			}


			if(myStaffQuery.Enabled != "-1")
			{
				strSQL = strSQL + " AND " + Staff.TABLENAME + "." + Staff.Enabled + " = @Enabled ";
				myHashtable.Add("@Enabled",myStaffQuery.Enabled);
			}
			//定义数据库的一个连接
			BaseDBCon myBaseDBCon = new BaseDBCon();
			//定义一个DataSet
			DataSet myDataSet = new DataSet();
			try
			{
				//打开连接数据库
				myBaseDBCon.Open();
				//获取一个DataSet
				//调用带Hashtable参数的Fill,给SQL语句配置参数
				myBaseDBCon.Fill(strSQL,myDataSet,Staff.TABLENAME,myHashtable);

				//返回一个DataSet
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				//关闭数据库连接
				myBaseDBCon.Close();
			}
			return myDataSet;
		}


	}

    
}

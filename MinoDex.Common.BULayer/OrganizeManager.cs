/*
 * Adds organization code and name queries on top of OrganizeData. GetShortCode drives the
 * child-code path. It asks the database for MAX(Code)+1 under one parent, then either pads that
 * number with GetCode(string) or, when the parent has no children, builds the first child code
 * from the parent's own code. The database methods run SQL built from the Organize schema names on
 * the caller's BaseDBCon.
 */
using System;
using System.Data;
using System.Collections;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer.Schema;
using MinoDex.Common.BULayer.Data;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// BLLManager:  Organize 
    /// 对 Organize 表的自定义扩展
	/// </summary>
	[Serializable]
	public class OrganizeManager: OrganizeData
	{	
		#region  自定义扩展
        /// <summary>
        /// 获取最大编号
        /// </summary>
        public string GetCode(BaseDBCon myBaseDBCon)
        {
            string retString = string.Empty;
            string strSQL = " SELECT MAX(" + Organize.Code + ") + 1  FROM " + Organize.TABLENAME;

            // A null scalar leaves the empty string. A DBNull result, such as MAX over an empty
            // table, also becomes empty, because DBNull's ToString returns an empty string.
            object retObject = myBaseDBCon.ExecuteScalar(strSQL);
            if (retObject != null)
            {
                retString = retObject.ToString();
            }
            return retString;
        }
        /// <summary>
        ///  获取父级ID下的最大编号
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramParentID"></param>
        /// <returns></returns>
        public string GetShortCode(BaseDBCon myBaseDBCon,string paramParentID)
        {
            string retString = string.Empty;

            // The parent ID is bound as the @ParentID parameter rather than pasted into the text,
            // and MAX+1 covers only the direct children of that parent.
            string strSQL = " SELECT MAX("+Organize.Code + " ) + 1  FROM "+Organize.TABLENAME + "  WHERE "+Organize.ParentID+" =@ParentID";
            Hashtable hashParam = new Hashtable();
            hashParam.Add("@ParentID", paramParentID);
            try{
                retString = myBaseDBCon.ExecuteScalar(strSQL, hashParam).ToString();
                // An empty result means the parent has no children yet. The first child gets "001"
                // appended to what BUCommon.GetProperty returns for the parent's Code column, and
                // an empty parent ID gives plain "001".
                if (retString.Length == 0)
                {
                    if (paramParentID.Length > 0)
                    {
                        BUCommon myBUCommon = new BUCommon();
                        retString = myBUCommon.GetProperty(myBaseDBCon, Organize.TABLENAME, Organize.Code, paramParentID) + "001";
                    }
                    else
                    {
                        retString = "001";
                    }
                }
                else
                {
                    // A numeric MAX+1 can lose leading zeros, so the result is padded back out to
                    // whole three-digit groups.
                    retString = GetCode(retString);
                }
            }catch(Exception ex)
            {
                throw ex;
            }
            return retString;
        }
        /// <summary>
        /// 获取编号
        /// </summary>
        /// <param name="ShortCode"></param>
        /// <returns></returns>
        public string GetCode(string ShortCode)
        {
            int len = ShortCode.Length;
            // Rounds the length up to a multiple of three. For "1003" the length is 4, and 4 % 3 =
            // 1, so 4 / 3 + 1 = 2 groups, or 6 digits, and D6 turns 1003 into "001003". For "1"
            // the result is "001".
            int lenNew = len % 3 > 0 ? len / 3 + 1 : len / 3;
            lenNew = lenNew * 3;
            // int.Parse throws FormatException on non-digit text and OverflowException beyond
            // int's range.
            return string.Format("{0:D" + lenNew + "}", int.Parse(ShortCode));
        }
        /// <summary>
        /// 获取组织架构名称
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="myDataSet"></param>
        /// <returns></returns>
        public DataSet GetOrganizeName(BaseDBCon myBaseDBCon,DataSet myDataSet)
        {
            string strSQL = " SELECT " + Organize.ID + "," + Organize.FullName + " FROM " + Organize.TABLENAME;

            // Fills the caller's DataSet under the table name and returns that same instance.
            myBaseDBCon.Fill(strSQL, myDataSet, Organize.TABLENAME);
            return myDataSet;
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="QueryData"></param>
        /// <returns></returns>
        public DataSet Search(OrganizeQuery QueryData)
        {
            throw new Exception("请在此添加查询方法的实体");
        }
        #endregion
	}
    /// <summary>
    /// 组织架构查询条件
    /// </summary>
    [Serializable]
    public class OrganizeQuery
    {
    }
}

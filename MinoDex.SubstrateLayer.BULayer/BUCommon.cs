/*
 * Runs generic data operations on any table through a BaseDBCon. Each method builds SQL by joining
 * table and column names into the text, puts values into a Hashtable keyed by "@name", and hands
 * both to ExecuteScalar, ExecuteNonQuery or Fill. The group covers existence checks, single-column
 * and multi-column updates, scalar reads, deletes through BUSQLBuilder, counter increments and
 * reordering by a SortCode column. For reordering, SetUp and SetDown pick a neighbour row, and
 * SwapLocation exchanges the two SortCodes using GetProperty and SetProperty. Static helpers cover
 * weekday names, first letters from GB2312 codes, Chinese uppercase money amounts and list
 * joining; the only instance state is the SortCode column name.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    ///BULayer 的摘要说明
    /// </summary>
    public class BUCommon
    {
        public BUCommon()
        {
        }
        #region 星期转换
        /// <summary>
        /// Members are in DayOfWeek order, Sunday through Saturday, so they take the values 0 to 6.
        /// </summary>
        public enum EnWeekday
        {
            Sunday,
            Monday,
            Tuesday,
            Wednesday,
            Thursday,
            Friday,
            Saturday
        }
        /// <summary>
        /// Members take the default values 0 to 6 in the same order, so a DayOfWeek number maps
        /// straight to its Chinese name.
        /// </summary>
        public enum CnWeekday
        {
            星期日,
            星期一,
            星期二,
            星期三,
            星期四,
            星期五,
            星期六
        }
        /// <summary>
        /// 英文星期到中文星期的转换
        /// </summary>
        /// <param name="WeekDay"></param>
        /// <returns></returns>
        public string EntoCnWeekday(int WeekDay)
        {
            // Enum.Parse with a numeric string picks the member with that value, so 3 gives 星期三. A
            // number outside 0–6 still parses, and ToString then returns the digits, so 9 gives
            // "9".
            return Enum.Parse(typeof(CnWeekday), WeekDay.ToString()).ToString();
        }
        /// <summary>
        /// 测试方法
        /// </summary>
        public void Converts()
        {
            // Casting DayOfWeek to int gives 0 for Sunday, which lines up with CnWeekday; the name
            // is held in a local and not returned.
            string Today = EntoCnWeekday((int)(DateTime.Now.DayOfWeek));
        }
        #endregion
        #region 私有属性
        /// <summary>
        /// Column name used by SetTop and SwapLocation; SetUp and SetDown write SortCode and ID
        /// directly into their SQL, so a rename has to be made in both places.
        /// </summary>
        private string SortCode = "SortCode";
        #endregion
        #region 公有方法
        #region 检查是否存在
        /// <summary>
        /// 检查是否存在
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramFiledName"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramTableName"></param>
        /// <returns></returns>
        public bool CheckExist(BaseDBCon myBaseDBCon, string paramTableName, string paramFiledName, object paramValue, string paramFiledID, string paramID)
        {
            // An empty paramFiledID falls back to the four-argument check that excludes no row;
            // paramFiledID must not be null, since Length is read first.
            if (paramFiledID.Length == 0)
            {
                return CheckExist(myBaseDBCon, paramTableName, paramFiledName, paramValue);
            }

            // Counts rows whose field equals the value but whose key differs from paramID, so a
            // record being edited is not counted as its own duplicate. For example, if Name 'A' is
            // held only by ID 5, paramID 5 gives 0 and paramID 7 gives 1. Table and column names
            // go into the text, and only the two values travel as parameters.
            string mySql = " SELECT Count(1)  as cout  FROM " +
                             paramTableName +
                             " WHERE ( " +
                             paramFiledName +
                             " = @FiledName )  AND ( " +
                             paramFiledID +
                             " <> @FiledID ) ";

            Hashtable myhashtable = new Hashtable();
            myhashtable.Add("@FiledName", paramValue);
            myhashtable.Add("@FiledID", paramID);

            int cout = 0;
            try
            {
                cout = Convert.ToInt32(myBaseDBCon.ExecuteScalar(mySql, myhashtable));
            }
            catch (Exception e)
            {
                throw e;
            }
            // Any count above zero is reported as already existing.
            return cout > 0;
        }
        /// <summary>
        /// 根据字段集合来判断是否重复
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="FiledValues"></param>
        /// <param name="paramFiledID"></param>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public bool CheckExist(BaseDBCon myBaseDBCon, string paramTableName, Hashtable FiledValues, string paramFiledID, string paramID)
        {
            // An empty key column recurses with column text "1" and id "-1", which adds a clause
            // comparing the constant 1 with "-1" instead of a real key. The recursion stops after
            // one level because "1" is not empty.
            if (paramFiledID.Length == 0)
            {
                return CheckExist(myBaseDBCon, paramTableName, FiledValues, "1", "-1");
            }

            Hashtable ht = new Hashtable();
            string mySql = " SELECT Count(1)  as cout  FROM " + paramTableName + " WHERE 1= 1 ";

            // Each key becomes both the column name and the parameter name, joined with AND, and
            // the order follows Hashtable enumeration. An empty table leaves only WHERE 1=1 plus
            // the key clause. A key named FiledID would clash with the @FiledID added after the
            // loop, and Hashtable.Add would throw ArgumentException.
            foreach (DictionaryEntry sk in FiledValues)
            {
                mySql += " AND ( " + sk.Key.ToString() + " = @" + sk.Key.ToString() + " ) ";
                ht.Add("@" + sk.Key.ToString(), sk.Value);
            }
            mySql += " AND ( " + paramFiledID + " <> @FiledID ) ";
            ht.Add("@FiledID", paramID);

            int cout = 0;
            try
            {
                cout = Convert.ToInt32(myBaseDBCon.ExecuteScalar(mySql, ht));
            }
            catch (Exception e)
            {
                throw e;
            }
            return cout > 0;
        }

        /// <summary>
        /// 检查是否存在
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramFiledName"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramTableName"></param>
        /// <returns></returns>
        public bool CheckExist(BaseDBCon myBaseDBCon, string paramTableName, string paramFiledName, object paramValue)
        {
            // Counts every row holding the value, with no key excluded; the six-argument overload
            // delegates here when it gets no key column.
            string mySql = " SELECT Count(1)  as cout  FROM " +
                             paramTableName +
                             " WHERE (" +
                             paramFiledName +
                             " = @FiledName ) ";

            Hashtable myhashtable = new Hashtable();
            myhashtable.Add("@FiledName", paramValue);
            int cout = 0;
            try
            {
                cout = Convert.ToInt32(myBaseDBCon.ExecuteScalar(mySql, myhashtable));
            }
            catch (Exception e)
            {
                throw e;
            }
            return cout > 0;
        }
        #endregion
        #region 设置字段的值 并返回处理个数
        /// <summary>
        /// 设置字段的值 并返回处理个数 固定主键为ID
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="paramFiledName"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public int SetProperty(BaseDBCon myBaseDBCon, string paramTableName, string paramFiledName, object paramValue, string paramID)
        {
            // Fixes the key column to "ID"; the string id passes to the object parameter of the
            // next overload.
            return SetProperty(myBaseDBCon, paramTableName, paramFiledName, paramValue, "ID", paramID);
        }
        /// <summary>
        /// 设置字段的值 并返回处理个数 支持自定义主键Fieldid
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="paramFiledName"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramFieldID"></param>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public int SetProperty(BaseDBCon myBaseDBCon, string paramTableName, string paramFiledName, object paramValue, string paramFieldID, object paramID)
        {
            // Writes one column in the rows whose key equals paramID and returns the count from
            // BaseDBCon.ExecuteNonQuery. That count is 0 when no key matches and can exceed 1 if
            // the key column is not unique.
            string mySql = " UPDATE " + paramTableName +
                            " SET " +
                            paramFiledName +
                            " = @FiledName  WHERE ( " + paramFieldID + " = @FieldID ) ";

            Hashtable myhashtable = new Hashtable();
            myhashtable.Add("@FiledName", paramValue);
            myhashtable.Add("@FieldID", paramID);

            int result = 0;
            try
            {
                result = myBaseDBCon.ExecuteNonQuery(mySql, myhashtable);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// 设置使用ID列表来设置属性的方法
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="paramFiledName"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramFieldID"></param>
        /// <param name="paramIDs"></param>
        /// <returns></returns>
        public int SetPropertyByArray(BaseDBCon myBaseDBCon, string paramTableName, string paramFiledName, object paramValue, string paramFieldID, ArrayList paramIDs)
        {
            //ID列表为空时没有要更新的记录
            if (paramIDs.Count == 0)
            {
                // Returning before any SQL is built keeps an empty "in ()" list out of the
                // statement; paramIDs must not be null because Count is read first.
                return 0;
            }
            Hashtable myhashtable = new Hashtable();
            //拼串
            string myIDString = string.Empty;
            // Each id gets its own parameter, so three ids build "@ID0,@ID1,@ID2," before the
            // trailing comma is cut. Every id is sent as its ToString text, whatever its original
            // type.
            for (int i = 0; i < paramIDs.Count; i++)
            {
                myIDString += "@ID" + i.ToString() + ",";
                myhashtable.Add("@ID" + i.ToString(), paramIDs[i].ToString());
            }
            if (myIDString.Length > 0)
            {
                myIDString = myIDString.Substring(0, myIDString.Length - 1);
            }

            string mySql = " UPDATE " + paramTableName + " SET "
                           + paramFiledName + " = @FiledName  WHERE  " + paramFieldID + " in ("+myIDString+") ";

            // The value parameter is added after the loop; its name cannot clash with the
            // generated @ID0, @ID1 and so on.
            myhashtable.Add("@FiledName", paramValue);

            int result = 0;
            try
            {
                result = myBaseDBCon.ExecuteNonQuery(mySql, myhashtable);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// 设置字段的值 并返回处理个数
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="FieldValues"></param>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public int SetPropertys(BaseDBCon myBaseDBCon, string paramTableName, Hashtable FieldValues, string paramFieldID, object paramID)
        {
            // Each entry adds "Col = @Col ,", and the last comma is then cut. For {Name, Age}
            // keyed on ID, the statement reads "UPDATE T SET Name = @Name ,Age = @Age  WHERE ( ID
            // = @FieldID )", with the pair order set by Hashtable enumeration.
            string mySql = " UPDATE " + paramTableName + " SET ";
            Hashtable ht = new Hashtable();

            foreach (DictionaryEntry sk in FieldValues)
            {
                mySql += sk.Key.ToString() + " = @" + sk.Key.ToString() + " ,";
                ht.Add("@" + sk.Key.ToString(), sk.Value);
            }
            // Trimming only when entries exist keeps the space after SET from being cut; with no
            // entries the SET list stays empty.
            if (FieldValues.Count > 0)
            {
                mySql = mySql.Substring(0, mySql.Length - 1);
            }

            mySql += " WHERE ( " + paramFieldID + " = @FieldID ) ";
            // A FieldValues key named FieldID would clash here, and Hashtable.Add would throw
            // ArgumentException.
            ht.Add("@FieldID", paramID);

            int result = 0;
            try
            {
                result = myBaseDBCon.ExecuteNonQuery(mySql, ht);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }
        #endregion
        #region 得到字段的值
        /// <summary>
        /// 得到字段的值
        /// </summary>
        /// <returns></returns>
        public string GetProperty(BaseDBCon myBaseDBCon, string paramTableName, string paramTargetFieldName, string paramID)
        {
            // Fixes the key column to "ID".
            return GetProperty(myBaseDBCon, paramTableName, paramTargetFieldName, "ID", paramID);
        }
        /// <summary>
        /// 得到字段的值 spec_id
        /// </summary>
        /// <returns></returns>
        public string GetProperty(BaseDBCon myBaseDBCon, string paramTableName, string paramTargetFieldName, string paramFieldID, object paramID)
        {
            string mySql = " SELECT " + paramTargetFieldName +
                           " FROM " + paramTableName + " WHERE ( " + paramFieldID + " = @FieldID ) ";

            Hashtable myhashtable = new Hashtable();
            myhashtable.Add("@FieldID", paramID);


            string result = string.Empty;
            try
            {
                // Any exception becomes an empty string, including the one from calling ToString
                // on a null scalar. DBNull.Value also prints as empty, so callers cannot tell a
                // missing row, a NULL column and a failed query apart.
                result = myBaseDBCon.ExecuteScalar(mySql, myhashtable).ToString();
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// 得到字段的值 只要找到第一个就返回 
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="paramTargetFieldName"></param>
        /// <param name="FieldValues"></param>
        /// <returns></returns>
        public string GetProperty(BaseDBCon myBaseDBCon, string paramTableName, string paramTargetFieldName, Hashtable FieldValues)
        {

            // Each entry adds an equality condition joined with AND; empty FieldValues leaves only
            // WHERE 1=1. With no ORDER BY, when several rows match, the database decides which
            // row's value the scalar returns.
            string mySql = " SELECT " + paramTargetFieldName +
                           " FROM " + paramTableName + " WHERE 1=1 ";

            Hashtable ht = new Hashtable();
            foreach (DictionaryEntry sk in FieldValues)
            {
                mySql += " AND (" + sk.Key.ToString() + " = @" + sk.Key.ToString() + ") ";
                ht.Add("@" + sk.Key.ToString(), sk.Value);
            }


            string result = string.Empty;
            try
            {
                result = myBaseDBCon.ExecuteScalar(mySql, ht).ToString();
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }
        #endregion
        #region 置顶置底
        /// <summary>
        /// 置顶
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接信息</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramID">当前修改对象的ID</param>
        /// <returns></returns>
        public int SetTop(BaseDBCon myBaseDBCon, string paramTableName, string paramID)
        {
            // Writes the value from BUSequence.NewDegression for this table into SortCode of the
            // row whose ID is paramID, and returns the row count from SetProperty.
            BUSequence myBUSequence = new BUSequence();
            return SetProperty(myBaseDBCon, paramTableName, SortCode, myBUSequence.NewDegression(myBaseDBCon, paramTableName), paramID);
        }
        /// <summary>
        /// 交换两条记录的排序位置
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接信息</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramID">当前选中记录的ID</param>
        /// <param name="TargetID">目标记录的ID</param>
        public void SwapLocation(BaseDBCon myBaseDBCon, string paramTableName, string paramID, string TargetID)
        {
            // Both ids must be non-empty; otherwise nothing is read or written.
            if (TargetID.Length > 0 && paramID.Length > 0)
            {
                // Both SortCodes are read before either write. Reading after the first SetProperty
                // would return the value just written, and both rows would end with the same code.
                // Values pass as strings, and a failed read gives "", which is then written as is.
                string CurrentSortCode = GetProperty(myBaseDBCon, paramTableName, SortCode, paramID);
                string TargetSortCode = GetProperty(myBaseDBCon, paramTableName, SortCode, TargetID);
                SetProperty(myBaseDBCon, paramTableName, SortCode, CurrentSortCode, TargetID);
                SetProperty(myBaseDBCon, paramTableName, SortCode, TargetSortCode, paramID);
            }
        }
        /// <summary>
        /// 向上
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接信息</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramID">当前修改对象的ID</param>
        public void SetUp(BaseDBCon myBaseDBCon, string paramTableName, string paramID)
        {
            if (paramID.Length > 0)
            {
                //查询到当前选中行的记录
                string mySql = " SELECT TOP 1 ID "
                         + " FROM " + paramTableName
                         + " WHERE (SortCode >  (SELECT SortCode "
                                     + " FROM " + paramTableName + " WHERE ID = @ID ))"
                         + " ORDER BY SortCode";


                Hashtable hashtable = new Hashtable();
                hashtable.Add("@ID", paramID);

                string TargetID = string.Empty;
                try
                {
                    object myValue = myBaseDBCon.ExecuteScalar(mySql, hashtable);
                    // A null scalar means no row qualified, either because the current row already
                    // has the highest SortCode or because its ID was not found, and the method
                    // returns without changes.
                    if (myValue == null)
                    {
                        return;
                    }
                    TargetID = myValue.ToString();

                }
                catch (Exception e)
                {
                    throw e;
                }
                // The neighbour's ID is known at this point, and SwapLocation reads and rewrites
                // both SortCodes.
                SwapLocation(myBaseDBCon, paramTableName, paramID, TargetID);
            }
        }
        /// <summary>
        /// 向下
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接信息</param>
        /// <param name="paramTableName">表名称</param>
        /// <param name="paramID">当前修改对象的ID主键值</param>
        public void SetDown(BaseDBCon myBaseDBCon, string paramTableName, string paramID)
        {
            if (paramID.Length > 0)
            {
                //查询到当前选中行的记录
                string mySql = " SELECT TOP 1 ID "
                         + " FROM " + paramTableName
                         + " WHERE (SortCode <  (SELECT SortCode "
                                     + " FROM " + paramTableName + " WHERE ID = @ID))"
                         + " ORDER BY SortCode DESC";

                Hashtable hashtable = new Hashtable();
                hashtable.Add("@ID", paramID);

                string TargetID = string.Empty;
                try
                {
                    object myValue = myBaseDBCon.ExecuteScalar(mySql, hashtable);
                    if (myValue == null)
                    {
                        return;
                    }
                    TargetID = myValue.ToString();
                }
                catch (Exception e)
                {
                    throw e;
                }
                SwapLocation(myBaseDBCon, paramTableName, paramID, TargetID);
            }
        }
        #endregion
        #region 数据列表
        /// <summary>
        /// 获取整个表
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTable"></param>
        /// <returns></returns>
        public DataSet GetList(BaseDBCon myBaseDBCon, string paramTable)
        {
            // Loads every row and column of the table into a new DataSet, under a DataTable named
            // after the table.
            string mySql = " SELECT *  FROM " + paramTable;

            DataSet MyDataSet = new DataSet();
            myBaseDBCon.Fill(mySql, MyDataSet, paramTable);

            return MyDataSet;
        }
        /// <summary>
        /// 获取指定查询条件的结果集
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTable"></param>
        /// <param name="WhereFieldValues"></param>
        /// <returns></returns>
        public DataSet GetList(BaseDBCon myBaseDBCon, string paramTable, Hashtable WhereFieldValues)
        {
            string mySql = " SELECT *  FROM " + paramTable + " WHERE 1=1 ";

            Hashtable ht = new Hashtable();
            // Conditions are equality tests joined with AND; empty WhereFieldValues returns the
            // whole table.
            foreach (DictionaryEntry sk in WhereFieldValues)
            {
                mySql += " AND (" + sk.Key.ToString() + " = @" + sk.Key.ToString() + " )";
                ht.Add("@" + sk.Key.ToString(), sk.Value);
            }

            DataSet MyDataSet = new DataSet();
            myBaseDBCon.Fill(mySql, MyDataSet, paramTable, ht);

            return MyDataSet;
        }
        #endregion
        #region 删除方法

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="WhereFieldValues">查询语句</param>
        /// <returns></returns>
        public int Delete(BaseDBCon myBaseDBCon, string paramTableName, Hashtable WhereFieldValues)
        {
            int MyReturn = 0;
            // The builder is used in order: BeginDelete names the table, SetWhere adds one
            // condition per entry, and EndDelete runs the statement and supplies the return value.
            BUSQLBuilder myBUSQLBuilder = new BUSQLBuilder();
            myBUSQLBuilder.BeginDelete(paramTableName);
            foreach (DictionaryEntry sk in WhereFieldValues)
            {
                myBUSQLBuilder.SetWhere(sk.Key.ToString(), sk.Value);
            }
            try
            {
                MyReturn = myBUSQLBuilder.EndDelete(myBaseDBCon);
            }
            catch (Exception e)
            {
                throw e;
            }
            return MyReturn;
        }
        /// <summary>
        /// 完成删除某id与预期相等的删除操作
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public int Delete(BaseDBCon myBaseDBCon, string paramTableName, string paramID)
        {
            // Fixes the key column to "ID".
            return Delete(myBaseDBCon, paramTableName, "ID", paramID);
        }
        /// <summary>
        /// 完成删除某字段与预期相等的删除操作
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="WhereField"></param>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public int Delete(BaseDBCon myBaseDBCon, string paramTableName, string WhereField, string paramID)
        {
            int MyReturn = 0;
            BUSQLBuilder myBUSQLBuilder = new BUSQLBuilder();
            myBUSQLBuilder.BeginDelete(paramTableName);
            // Adds a single condition: WhereField equals paramID.
            myBUSQLBuilder.SetWhere(WhereField, paramID);
            try
            {
                MyReturn = myBUSQLBuilder.EndDelete(myBaseDBCon);
            }
            catch (Exception e)
            {
                throw e;
            }
            return MyReturn;
        }
        #endregion
        #region 增加计数
        /// <summary>
        /// 增加点击率
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <param name="paramTargetField">被修改的字段</param>
        /// <param name="paramID">被修改的记录的主键</param>
        public int AddCount(BaseDBCon myBaseDBCon, string TableName, string paramTargetField, string paramID)
        {
            // The increment happens inside one UPDATE, so the database computes the new value
            // rather than it being read and written back; a NULL column stays NULL under SQL
            // arithmetic. For example, 41 becomes 42.
            string mySql =
                "UPDATE " + TableName + " SET " +
                paramTargetField + " = " + paramTargetField + " + 1 WHERE ID = @ID ";

            Hashtable hashtable = new Hashtable();
            hashtable.Add("@ID", paramID);

            int MyReturn = 0;
            try
            {
                MyReturn = myBaseDBCon.ExecuteNonQuery(mySql, hashtable);
            }
            catch (Exception e)
            {
                throw e;
            }
            return MyReturn;
        }
        /// <summary>
        /// 增加指定的数值的记录的数值之值的计数方法
        /// </summary>
        /// <param name="myBaseDBCon"></param>
        /// <param name="paramTableName"></param>
        /// <param name="paramTargetField"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramID"></param>
        /// <returns></returns>
        public int AddCount(BaseDBCon myBaseDBCon, string paramTableName, string paramTargetField, int paramValue, string paramID)
        {
            // paramValue is written into the SQL text rather than passed as a parameter. A
            // negative value such as -3 produces "Hits + -3" and so decreases the column.
            string mySql =
                "UPDATE " + paramTableName + " SET " +
                paramTargetField + " = " + paramTargetField + " + " + paramValue.ToString() + " WHERE ID = @ID ";

            Hashtable hashtable = new Hashtable();
            hashtable.Add("@ID", paramID);

            int MyReturn = 0;
            try
            {
                MyReturn = myBaseDBCon.ExecuteNonQuery(mySql, hashtable);
            }
            catch (Exception e)
            {
                throw e;
            }
            return MyReturn;
        }
        #endregion
        #endregion
        #region 获得拼音首字母
        /// <summary>
        /// 得到汉字的拼音首字母
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static string GetChineseSpell(string strText)
        {
            // Converts one character at a time and concatenates the results, so "ab" returns "ab"
            // and an empty string returns "".
            int len = strText.Length;
            string myStr = "";
            for (int i = 0; i < len; i++)
            {
                myStr += getSpell(strText.Substring(i, 1));
            }
            return myStr;
        }
        public static string getSpell(string myChar)
        {
            // A character that encodes to a single byte under GB2312 is returned unchanged by the
            // else branch; only two-byte codes go through the range search.
            byte[] arrCN = Encoding.GetEncoding("GB2312").GetBytes(myChar);
            if (arrCN.Length > 1)
            {
                int area = arrCN[0];
                int pos = arrCN[1];
                // Combines the two bytes as first × 256 + second; bytes 0xC1 and 0xA2 give 193 ×
                // 256 + 162 = 49570.
                int code = (area << 8) + pos;
                // Holds 26 ascending lower bounds. Index i covers codes from areacode[i] up to the
                // next bound, and the last index runs up to 55290. Where two neighbours are equal,
                // that index covers no codes and is never returned.
                int[] areacode ={ 45217,45253,45761,46318,46826,47010,47297,47614,  
            48119,48119,49062,49324,49896,50371,50614,50622,50906,51387,51446,52218,52698,52698,52698,52980,53689,54481}; for (int i = 0; i < 26; i++) {
                    int max = 55290;
                    if (i != 25)
                        max = areacode[i + 1];
                    if (areacode[i] <= code && code < max) {
                        // Returns a one-byte string made from 65 + i, which is the ASCII letter at
                        // position i counting from 'A'.
                        return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });
                    }
                }
                                            // Codes below the first bound or at 55290 and above
                                            // match no index and become "*".
                                            return "*";
            }
            else return myChar;
        }    
        #endregion
        #region 将数字转换成大写
        public static string ToUpper(decimal paramMoney)
        {
            // Zero is handled here; later steps would otherwise clear an all-zero amount to an
            // empty string.
            if (paramMoney == 0)
            {
                return "零元整";
            }
            // The format rounds to two decimals and writes no leading zero below 1, so 0.05
            // becomes ".05".
            string str = paramMoney.ToString("####.00");
            // Thirteen or more integer digits make the text longer than 15 characters, and the
            // result is empty.
            if (str.Length > 15)
            {
                return "";
            }
            // Left padding to 15 characters fixes the layout. Positions 0–3 are the 亿 group, 4–7
            // the 万 group, 8–11 the 元 group, 12 the point and 13–14 the jiao and fen digits.
            str = new string('0', 15 - str.Length) + str;

            //分为亿,万,元三个等级
            string strLevelYi = str.Substring(0, 4);
            string strLevelWan = str.Substring(4, 4);
            string strLevelYuan = str.Substring(8, 4);
            string strJiaoFen = str.Substring(13, 2);    //角分
            string strDigit = "";                        //角、分的大写数字
            string strLevel1 = "";
            string strLevel2 = "";
            string strLevel3 = "";
            strLevel1 = getupper(strLevelYi, "亿");
            strLevel2 = getupper(strLevelWan, "万");
            strLevel3 = getupper(strLevelYuan, "元");
            string strZeroAfterYi = "";
            string strZeroAfterWan = "";
            // A zero on either side of a group boundary adds a linking 零. For 100005.50 the padded
            // text is "000000100005.50", which gives 零 + 壹拾万 + 零 + 伍元, trimmed to 壹拾万零伍元.
            if (str[3] == '0' || str[4] == '0') strZeroAfterYi = "零";
            if (str[7] == '0' || str[8] == '0') strZeroAfterWan = "零";
            // For 100000005, the groups are "0001", "0000" and "0005". Without this line the
            // result would carry two 零 between 壹亿 and 伍元; with it the result is 壹亿零伍元.
            if (strLevelYi != "0000" && strLevelWan == "0000") strZeroAfterWan = "";//万级全为零时, 亿与元之间只补一个零
            string ret = strLevel1 + strZeroAfterYi + strLevel2 + strZeroAfterWan + strLevel3;
            // Strips leading 零. An all-零 string finds no break and is left as it is.
            for (int i = 0; i < ret.Length; i++)
            {
                if (ret[i] != '零')//非零字符
                {
                    ret = ret.Substring(i);
                    break;
                }
            }
            for (int i = ret.Length - 1; i > -1; i--)
            {
                if (ret[i] != '零')//非零字符
                {
                    ret = ret.Substring(0, i + 1);
                    break;
                }
            }
            // Appends 元 when the 元 group was empty and so brought no unit, as in 壹拾万 for 100000.
            if (ret[ret.Length - 1] != '元')//元字符
                ret += "元";//末尾补加"元"
            // An amount below 1 produces "零零" from the two zero links, which becomes "零零元" here
            // and is cleared so that only jiao and fen remain.
            if (ret == "零零元")
                ret = "";
            // A zero jiao digit adds 零, and a zero fen digit adds 整. So 12.30 gives 壹拾贰元叁角整 and
            // 12.05 gives 壹拾贰元零伍分.
            if (strJiaoFen == "00")
            {
                ret += "整";
            }
            else
            {
                strDigit = getUpperDigit(strJiaoFen[0]);
                if (strDigit == "零")
                    ret += strDigit;
                else
                    ret = ret + strDigit + "角";
                strDigit = getUpperDigit(strJiaoFen[1]);
                if (strDigit == "零")
                    ret += "整";
                else
                    ret = ret + strDigit + "分";
            }
            // A leading 零 can appear only after the integer part was cleared. For example, 0.05
            // yields 零伍分 here and returns 伍分.
            if (ret[0] == '零')
            {
                ret = ret.Substring(1);
            }
            return ret;
        }
        /// <summary>
        /// Turns one four-digit group into words followed by its unit; "0000" returns an empty
        /// string so both the group and its unit vanish.
        /// </summary>
        private static string getupper(string str, string strDW)
        {
            if (str == "0000")
                return "";
            string ret = "";
            string StrQian = getUpperDigit(str[0]);
            string StrBai = getUpperDigit(str[1]);
            string StrShi = getUpperDigit(str[2]);
            string StrGe = getUpperDigit(str[3]);
            // A zero adds 零 only when the digit before it was non-zero, so runs of zeros collapse.
            // For example, 1005 gives 壹仟零伍, 0105 gives 壹佰零伍 and 1000 gives 壹仟.
            if (StrQian != "零")
            {
                ret = ret + StrQian + "仟";
            }
            else
            {
                ret += StrQian;
            }
            if (StrBai != "零")
            {
                ret = ret + StrBai + "佰";
            }
            else
            {
                if (StrQian != "零")
                    ret += StrBai;
            }
            if (StrShi != "零")
            {
                ret = ret + StrShi + "拾";
            }
            else
            {
                if (StrBai != "零")
                    ret += StrShi;
            }
            if (StrGe != "零")
            {
                ret += StrGe;
            }
            // The group has at least one non-zero digit here, so ret is never empty when it is
            // indexed.
            if (ret[0] == '零')
                ret = ret.Substring(1);
            if (ret[ret.Length - 1] == '零')
                ret = ret.Substring(0, ret.Length - 1);
            return ret + strDW;
        }
        /// <summary>
        /// Characters other than '0' to '9' match no case and map to an empty string.
        /// </summary>
        private static string getUpperDigit(char c)
        {
            string str = "";
            switch (c)
            {
                case '0':
                    str = "零";
                    break;
                case '1':
                    str = "壹";
                    break;
                case '2':
                    str = "贰";
                    break;
                case '3':
                    str = "叁";
                    break;
                case '4':
                    str = "肆";
                    break;
                case '5':
                    str = "伍";
                    break;
                case '6':
                    str = "陆";
                    break;
                case '7':
                    str = "柒";
                    break;
                case '8':
                    str = "捌";
                    break;
                case '9':
                    str = "玖";
                    break;
            }
            return str;
        }
        #endregion
        #region 列表转字符串
        /// <summary>
        /// 将列表中某个属性导出为字符串
        /// </summary>
        /// <param name="myList">列表</param>
        /// <param name="SplitChar">分隔符</param>
        /// <returns></returns>
        public static string ListToStr(ArrayList myList, string SplitChar)
        {
            // Appends each item's ToString followed by the separator, then cuts one separator's
            // length off the end. So [1, 2, 3] with ", " gives "1, 2, 3", and an empty list gives
            // "".
            string MyString = string.Empty;
            for (int i = 0; i < myList.Count; i++)
            {
                MyString += myList[i].ToString() + SplitChar;
            }
            if (MyString.Length > 0)
            {
                MyString = MyString.Substring(0, MyString.Length - SplitChar.Length);
            }
            return MyString;
        }
        #endregion
    }
    
}

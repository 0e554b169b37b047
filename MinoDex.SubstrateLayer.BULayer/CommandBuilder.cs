/*
 * Maps one entity of type T onto a database table and runs inserts, updates, physical and logical
 * deletes, single-row loads and filtered lists against it. The column metadata comes from a MapSet
 * that is resolved once per T in the constructor and cached in a static Hashtable. Clear, the Get
 * methods, GetFromDataRow and GetFromJSON write the fields of myEntity, while Add, Updata, Save
 * and TOJSON read them. Most database methods take an optional BaseDBCon: if it is null they
 * obtain one through BaseDBCon.Instance and then commit, roll back and close it themselves, and if
 * it is given they leave all three to the caller, so Save and the batch methods can run several
 * steps on one connection. Codes come either from a named sequence (getNewCode, UpdateCode) or
 * from the day's highest existing code (getNewCodeByDate).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// 业务层命令对象(添加，删除，更新，查询)
    /// </summary>
    [Serializable]
    public class CommandBuilder<T>
    {
        /// <summary>
        /// Column mapping for T, set by getMapSet in the constructor. The SQL-building and
        /// entity-copying methods take the table name and the ID, insert, update, enable and date
        /// fields from it, so replacing it changes which table they all hit.
        /// </summary>
        public MapSet myMapset;
        /// <summary>
        /// The entity instance whose mapped fields Add, Updata, Save and TOJSON read, and which
        /// Clear, Get, GetFieldValue, GetFromDataRow and GetFromJSON write. It stays at the default
        /// of T until InitObject or a caller assigns it.
        /// </summary>
        public T myEntity;
        /// <summary>
        /// Resolves the mapping first so every method can use myMapset right after construction;
        /// the entity itself is not touched here.
        /// </summary>
        public CommandBuilder()
        {
            getMapSet();
        }
        /// <summary>
        /// Binds the entity and then resets its mapped fields through Clear, so values the passed
        /// object already held are overwritten with Clear's defaults, with enable fields ending at
        /// 1. Assigning myEntity directly keeps the incoming values.
        /// </summary>
        protected void InitObject(T entity)
        {
            myEntity = entity;
            Clear();
        }
        /// <summary>
        /// Shared by all instances with the same T, so the mapping is built on the first
        /// construction for that type and later constructors only look it up. Being public, other
        /// code can read or replace its entries.
        /// </summary>
        public static Hashtable myMapSetList = new Hashtable();
        /// <summary>
        /// 是否添加状态
        /// </summary>

        public bool IsAdd = true;

        /// <summary>
        /// 获得编码
        /// </summary>
        public virtual string getNewCode(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon)
        {
            //编码
            string NewCode = string.Empty;
            // Connection ownership: the flag records whether the caller supplied a connection.
            // Only when it did not, so that this method obtained one through BaseDBCon.Instance,
            // does the method commit on success, roll back on failure and close in finally. A
            // caller-supplied connection is left open and uncommitted, so the caller can group
            // several calls into one unit of work. The methods below repeat this pattern.
            bool isCallerConnection = true;
            try
            {
                // The flag is set before Instance runs, so it is correct even if Instance throws.
                // The null checks in catch and finally cover the case where no connection was
                // obtained.
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                #region.....
                // The connection is now non-null, so the inner overload treats it as the caller's
                // and leaves commit and close to this method. The result is the last 5 characters
                // of the sequence value.
                NewCode = getNewCode(myBaseDBCon, 5);
                #endregion
                #region Commit
                // The commit runs only after the inner call has returned, so an exception from
                // either one reaches the rollback below.
                if (!isCallerConnection)
                    myBaseDBCon.CommitTransaction();
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection)
                    if (null != myBaseDBCon)
                    {
                        myBaseDBCon.RollBackTransaction();
                    }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection)
                    if (null != myBaseDBCon)
                        myBaseDBCon.Close();
            }
            return NewCode;
        }

        /// <summary>
        /// 获得编码
        /// </summary>
        public virtual string getNewCode(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, int Length)
        {

            string NewCode = string.Empty;
            bool isCallerConnection = true;
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                #region.....
                // Reads the next value of the sequence named after the table plus "Code", for
                // example "OrdersCode" for a table Orders. This overload never calls UpdateCode;
                // Save calls it after an insert whose ID was empty.
                MapSet myMapset = this.myMapset;
                BUSequence mySequence = new BUSequence();
                string codestr = mySequence.OnlygetNew(myBaseDBCon, myMapset.TableName + "Code");
                // Keeps only the last Length characters: a sequence string "0000012345" with
                // Length 5 gives "12345". A value shorter than Length makes Substring throw
                // ArgumentOutOfRangeException, which goes through the catch below. Returning from
                // inside the try still runs finally, so a connection this method obtained is
                // closed.
                return codestr.Substring(codestr.Length - Length, Length);
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection)
                    if (null != myBaseDBCon)
                    {
                        myBaseDBCon.RollBackTransaction();
                    }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection)
                    if (null != myBaseDBCon)
                        myBaseDBCon.Close();
            }
        }

        /// <summary>
        /// 添加一些条件去生成BillCode
        /// </summary>
        /// <param name="paramFieldCode">数据库字段名</param>
        /// <param name="CodeCount">格式长度（10位，11位，12位）</param>
        /// <returns>BillCode</returns>
        public string getNewCodeByDate(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramFieldCode, int CodeCount)
        {
            // Resolves the caller's field name to its mapped spelling. An unknown name throws
            // ArgumentException before any SQL is built or any connection is opened.
            string FieldCode = GetColumnName(paramFieldCode);
            // SQL Server style 12 formats getdate() as yymmdd, so the LIKE keeps only codes that
            // start with the database server's current date. MAX returns the highest of them as
            // text, or NULL when none match. Because MAX compares strings, it picks the
            // numerically highest code only while all of the day's codes have the same length.
            string Sql = " SELECT Max(" + FieldCode + ") FROM " + myMapset.TableName + " WHERE " + FieldCode + " like Convert(nvarchar(10),getdate(),12)+'%'";
            DataSet myDataSet = new DataSet();
            string NewCode = string.Empty;

            // This flag is true when the caller passed no connection, the opposite of
            // isCallerConnection in the other methods; it is handed to the commit and close overloads
            // as it stands.
            bool isNewConnection = (null == myBaseDBCon);
            try
            {
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                // The DataSet was created empty above, so Tables[0] below is the table "T" that
                // this query fills.
                myBaseDBCon.Fill(Sql, myDataSet, "T");

                // Rows[0] exists whatever the data, because an aggregate MAX without GROUP BY
                // returns exactly one row, holding NULL when nothing matched.
                if (myDataSet.Tables[0].Rows[0][0] != DBNull.Value)
                {
                    string MaxCode = myDataSet.Tables[0].Rows[0][0].ToString();
                    // Increments the code numerically and pads it back to its old width. MaxCode
                    // "00999" parses to 999 and becomes 1000; icha = 5 - 4 = 1, so NewCode is
                    // "01000". A code that is not all digits or does not fit a long makes
                    // long.Parse throw. When the increment gains a digit ("99" to 100), icha is
                    // negative, the loop does not run and the code grows by one character.
                    long iMaxCode = long.Parse(MaxCode);
                    iMaxCode += 1;
                    int icha = MaxCode.Length - iMaxCode.ToString().Length;
                    for (int i = 0; i < icha; i++)
                    {
                        NewCode = NewCode + "0";
                    }
                    NewCode = NewCode + iMaxCode.ToString();
                }
                else if (myDataSet.Tables[0].Rows[0][0] == DBNull.Value)
                {
                    // The day's first code uses the local machine's clock rather than getdate():
                    // yyMMdd, then CodeCount - 1 zeros, then a 1. With CodeCount 4 that is six
                    // date digits followed by "0001", ten characters in all. A CodeCount of 1 or
                    // less adds no zeros, giving the date followed by "1".
                    string strToday = DateTime.Now.ToString("yyMMdd");
                    string strZeros = string.Empty;
                    for (int j = 0; j < CodeCount - 1; j++)
                    {
                        strZeros += "0";
                    }
                    NewCode = strToday + strZeros + "1";
                }
                myBaseDBCon.CommitTransaction(isNewConnection);

            }
            catch (Exception ex)
            {
                // The failure is rethrown as a plain Exception whose message is the original
                // message plus the SQL text. The original exception type and its stack are not
                // kept as an inner exception.
                throw new Exception(ex.Message + "\r\n SQL:" + Sql);
            }
            finally
            {
                myBaseDBCon.Close(isNewConnection);
            }

            return NewCode;
        }


        /// <summary>
        /// 更新编码
        /// </summary>
        public virtual void UpdateCode(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon)
        {
            bool isCallerConnection = true;

            MapSet myMapset = this.myMapset;

            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                #region
                // Calls NewSequence on the same sequence name that getNewCode reads, TableName +
                // "Code"; the value it returns is not used here.
                BUSequence.NewSequence(myBaseDBCon, myMapset.TableName + "Code");
                #endregion
                #region Commit
                if (!isCallerConnection)
                    myBaseDBCon.CommitTransaction();
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection)
                    if (null != myBaseDBCon)
                    {
                        myBaseDBCon.RollBackTransaction();
                    }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection)
                    if (null != myBaseDBCon)
                        myBaseDBCon.Close();
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        public virtual string Add(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon)
        {
            MapSet myMapset = this.myMapset;

            BUSQLBuilder bus = new BUSQLBuilder();
            string sID = string.Empty;

            IList<MapField> myList = myMapset.GetInsertFields();
            bool isCallerConnection = true;

            // Checked before any connection is obtained, so a mapping with no insert fields throws
            // MapException without touching the database.
            if (myList.Count == 0)
            {
                throw new MapException("no insert fields", typeof(T));
            }

            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // BUSQLBuilder collects column/value pairs between BeginInsert and EndInsert, and
                // EndInsert runs the statement on the given connection. Every SetValue and
                // GetDBNow call therefore has to come before EndInsert.
                bus.BeginInsert(myMapset.TableName);
                // BaseConfig.UseBUSequence decides the ID. BUSequence draws a new value from the
                // sequence named after the table, writes it and returns it. NO writes the entity's
                // own ID and returns an empty string. DB sets no ID here and reads the generated
                // identity after the insert.
                if (BaseConfig.UseBUSequence == BaseConfig.SequenceType.BUSequence)
                {
                    sID = BUSequence.NewSequence(myBaseDBCon, myMapset.TableName);
                    bus.SetValue(myMapset.GetIdField().ColumnName, sID);
                }
                else if (BaseConfig.UseBUSequence == BaseConfig.SequenceType.NO)
                {
                    bus.SetValue(myMapset.GetIdField().ColumnName, myMapset.GetIdField().GetValue(myEntity));
                }
                foreach (MapField myMapField in myList)
                {
                    bus.SetValue(myMapField.ColumnName, myMapField.GetValue(myEntity));
                }
                // A mapped insert-date column takes the database clock through GetDBNow, not a
                // value from the entity.
                MapField myInsertDateField = myMapset.GetInsertDateField();
                if (myInsertDateField != null)
                {
                    bus.GetDBNow(myInsertDateField.ColumnName);
                }
                bus.EndInsert(myBaseDBCon);
                // @@IDENTITY is read after EndInsert on the same connection. It reports the last
                // identity value this session inserted, so another session's insert into the table
                // does not change it (SCOPE_IDENTITY would be NULL here: the parameterized insert
                // ran in a scope of its own).
                if (BaseConfig.UseBUSequence == BaseConfig.SequenceType.DB)
                {
                    string sqlId = "SELECT @@IDENTITY AS 'ID'";
                    // A failed or NULL identity read is absorbed here: if ExecuteScalar returns
                    // null, ToString throws, the empty catch swallows it, sID stays empty and the
                    // insert still commits.
                    try
                    {
                        //表不为空或数据表没有填写种子（第一个）
                        sID = myBaseDBCon.ExecuteScalar(sqlId).ToString();
                    }
                    catch (System.Exception)
                    {

                    }

                }
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion

            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion

            // Holds the new ID in BUSequence and DB mode and is empty in NO mode; Save passes this
            // value on as its own result.
            return sID;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public virtual int Updata(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon)
        {
            MapSet myMapset = this.myMapset;

            BUSQLBuilder bus = new BUSQLBuilder();

            IList<MapField> myList = myMapset.GetUpdateFields();
            bool isCallerConnection = true;

            // Checked before a connection is obtained, so a mapping without update fields throws
            // MapException without any database work.
            if (myList.Count == 0)
            {
                throw new MapException("no insert fields", typeof(T));
            }

            int affectLine = 0;

            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // Same builder sequence as Add: every SetValue, GetDBNow and SetWhere call must
                // come before EndUpdate runs the statement.
                bus.BeginUpdate(myMapset.TableName);
                foreach (MapField myMapField in myList)
                {
                    bus.SetValue(myMapField.ColumnName, myMapField.GetValue(myEntity));
                }
                MapField myUpdatefield = myMapset.GetUpdateDateField();
                if (myUpdatefield != null)
                {
                    // As in Add, the update-date column is set from the database clock, not from
                    // the entity.
                    bus.GetDBNow(myUpdatefield.ColumnName);
                }
                // The row is matched only by the entity's current ID value, so whatever ID the
                // entity holds at this point decides which row is updated.
                bus.SetWhere(myMapset.GetIdField().ColumnName, myMapset.GetIdField().GetValue(myEntity));
                // affectLine is EndUpdate's result; Save turns it into text as its return value.
                affectLine = bus.EndUpdate(myBaseDBCon);

                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return affectLine;
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="paramID"></param>
        public virtual void Delete(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramID)
        {
            MapSet myMapset = this.myMapset;

            BUCommon bucom = new BUCommon();

            bool isCallerConnection = true;

            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // Deletes by the mapped ID column. The table and the column come from the mapping,
                // and only the value comes from the caller.
                bucom.Delete(myBaseDBCon, myMapset.TableName, myMapset.GetIdField().ColumnName, paramID);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="WhereFieldValues"></param>
        public virtual void Delete(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, Hashtable WhereFieldValues)
        {
            MapSet myMapset = this.myMapset;

            BUCommon bucom = new BUCommon();

            bool isCallerConnection = true;

            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // The conditions go to BUCommon as given, without the GetColumnName lookup that
                // the query methods use.
                bucom.Delete(myBaseDBCon, myMapset.TableName, WhereFieldValues);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="paramField"></param>
        /// <param name="paramValue"></param>
        public virtual void DeleteByField(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramField, string paramValue)
        {
            MapSet myMapset = this.myMapset;

            BUCommon bucom = new BUCommon();

            bool isCallerConnection = true;

            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // paramField is passed to BUCommon as given; it is not resolved through
                // GetColumnName.
                bucom.Delete(myBaseDBCon, myMapset.TableName, paramField, paramValue);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Ids"></param>
        public virtual void BatchDel(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, ArrayList Ids)
        {
            bool isCallerConnection = true;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // All deletes share one connection. Each Delete call receives it non-null, so it
                // neither commits nor closes. When this method obtained the connection, a failure
                // on any ID rolls back the deletes already done. An empty list commits nothing,
                // and a null entry makes ToString throw.
                for (int i = 0; i < Ids.Count; i++)
                {
                    Delete(myBaseDBCon, Ids[i].ToString());
                }
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="paramID"></param>
        public virtual void LogicDel(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramID)
        {
            MapSet myMapset = this.myMapset;
            // Only fields the mapping marks as enable fields take part. With none, the loop below
            // does not run and nothing is written, not even the update date.
            IList<MapField> myList = myMapset.GetEnableFields();
            BUCommon bucom = new BUCommon();
            bool isCallerConnection = true;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // Each enable field is switched off in its type's form: int 0, bool false, string
                // "false". A field of any other type is skipped, but the update-date write below
                // still runs for it.
                for (int i = 0; i < myList.Count; i++)
                {
                    if (myList[i].Type == typeof(int))
                    {
                        bucom.SetProperty(myBaseDBCon, myMapset.TableName, myList[i].ColumnName, 0, myMapset.GetIdField().ColumnName, paramID);
                    }
                    else if (myList[i].Type == typeof(bool))
                    {
                        bucom.SetProperty(myBaseDBCon, myMapset.TableName, myList[i].ColumnName, false, myMapset.GetIdField().ColumnName, paramID);
                    }
                    else if (myList[i].Type == typeof(string))
                    {
                        bucom.SetProperty(myBaseDBCon, myMapset.TableName, myList[i].ColumnName, "false", myMapset.GetIdField().ColumnName, paramID);
                    }
                    // This block sits inside the loop, so the update date is written once per
                    // enable field, each as a separate SetProperty call. The value is the local
                    // clock formatted as text, unlike the database clock that Add and Updata use.
                    MapField myUpdatefield = myMapset.GetUpdateDateField();
                    if (myUpdatefield != null)
                    {
                        bucom.SetProperty(myBaseDBCon, myMapset.TableName, myUpdatefield.ColumnName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), myMapset.GetIdField().ColumnName, paramID);
                    }
                }
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="Ids"></param>
        public virtual void BatchLogicDel(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, ArrayList Ids)
        {
            bool isCallerConnection = true;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // As in BatchDel, one shared connection makes the logical deletes succeed or roll
                // back together when this method owns it. Each LogicDel call leaves commit and
                // close to this method.
                for (int i = 0; i < Ids.Count; i++)
                {
                    LogicDel(myBaseDBCon, Ids[i].ToString());
                }
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// Dr获得信息
        /// </summary>
        public void GetFromDataSet(DataSet myDataSet)
        {
            // Every row is applied to the same entity, so with several rows the last one wins.
            // With no rows the entity keeps the values it had.
            foreach (DataRow row in myDataSet.Tables[0].Rows)
            {
                GetFromDataRow(row);
            }
        }
        /// <summary>
        /// Dr获得信息
        /// </summary>
        public void GetFromDataRow(DataRow myDr)
        {
            // For each column of the row, searches the mapped fields for an exact, case-sensitive
            // name match and stops at the first hit. Columns with no mapped field are ignored, and
            // mapped fields with no column keep their current value.
            MapSet myMapset = this.myMapset;

            IList<MapField> myList = myMapset.GetAllField();
            for (int i = 0; i < myDr.ItemArray.Length; i++)
            {
                for (int j = 0; j < myList.Count; j++)
                {
                    if (myDr.Table.Columns[i].ColumnName == myList[j].ColumnName)
                    {
                        // A database NULL leaves the field untouched, so after Clear it keeps
                        // Clear's default: 0, an empty string, false or null.
                        if (myDr[i] != DBNull.Value)
                        {
                            myList[j].SetValue(myEntity, myDr[i]);
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 获得信息
        /// </summary>
        /// <param name="paramID"></param>
        public void Get(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramID)
        {
            MapSet myMapset = this.myMapset;

            bool isCallerConnection = true;

            // The ID value is sent as the @ColumnName parameter; only the table name and the ID
            // column name, both taken from the mapping, are concatenated into the SQL.
            string Sql = " SELECT *  FROM " + myMapset.TableName + " WHERE " + myMapset.GetIdField().ColumnName + " = @ColumnName ";
            Hashtable myHashtable = new Hashtable();
            myHashtable.Add("@ColumnName", paramID);

            DataSet myDataSet = new DataSet();
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                myBaseDBCon.Fill(Sql, myDataSet, myMapset.TableName, myHashtable);
                // Clear runs after Fill has succeeded and before the copy. If no row matches, the
                // entity ends up holding Clear's defaults, with enable fields at 1, instead of its
                // earlier values. If Fill throws, the entity is left unchanged.
                Clear();
                GetFromDataSet(myDataSet);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// 获得信息
        /// </summary>
        /// <param name="paramID"></param>
        public void GetFieldValue(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramID, params string[] paramFields)
        {
            MapSet myMapset = this.myMapset;

            bool isCallerConnection = true;

            string SelectFields = string.Empty;
            // Builds the select list from resolved names. If the mapping spells them Name and
            // Code, ["name", "code"] becomes "Name, Code, " and the Substring drops the trailing
            // ", ". No fields at all gives " * ".
            for (int i = 0; i < paramFields.Length; i++)
            {
                SelectFields += GetColumnName(paramFields[i]) + ", ";
            }
            if (SelectFields.Length > 0)
            {
                SelectFields = SelectFields.Substring(0, SelectFields.Length - 2);
            }
            else
            {
                SelectFields = " * ";
            }
            string Sql = " SELECT " + SelectFields + " FROM " + myMapset.TableName + " WHERE " + myMapset.GetIdField().ColumnName + " = @ColumnName ";
            Hashtable myHashtable = new Hashtable();
            myHashtable.Add("@ColumnName", paramID);

            DataSet myDataSet = new DataSet();
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                myBaseDBCon.Fill(Sql, myDataSet, myMapset.TableName, myHashtable);
                // The entity is cleared first, so mapped fields that were not selected come back
                // as defaults, not as their earlier values.
                Clear();
                GetFromDataSet(myDataSet);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public virtual void Clear()
        {
            MapSet myMapset = this.myMapset;

            // Resets each mapped field by its declared type: int and double to 0, string to empty,
            // bool to false, any other type to null. For double fields SetValue receives an int 0.
            IList<MapField> myList = myMapset.GetAllField();
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i].Type == typeof(int))
                {
                    myList[i].SetValue(myEntity, 0);
                }
                else if (myList[i].Type == typeof(string))
                {
                    myList[i].SetValue(myEntity, string.Empty);
                }
                else if (myList[i].Type == typeof(bool))
                {
                    myList[i].SetValue(myEntity, false);
                }
                else if (myList[i].Type == typeof(double))
                {
                    myList[i].SetValue(myEntity, 0);
                }
                else
                {
                    myList[i].SetValue(myEntity, null);
                }
            }
            // Enable fields are then set to 1 even though the loop above already reset them, so a
            // cleared entity counts as active. The value handed over is an int whatever the
            // field's type.
            IList<MapField> myEnableList = myMapset.GetEnableFields();
            foreach (MapField myenablefield in myEnableList)
            {
                myenablefield.SetValue(myEntity, 1);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        public virtual string Save(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon)
        {
            MapSet myMapset = this.myMapset;
            string keyValue = string.Empty;
            bool isCallerConnection = true;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // The ID value's text decides the path. Non-empty goes to the IsAdd and sequence
                // test below; empty goes straight to Add. Clear leaves string IDs empty, which
                // takes the Add path, and a null ID makes ToString throw.
                if (myMapset.GetIdField().GetValue(myEntity).ToString().Length > 0)
                {
                    // With a filled ID in BUSequence mode it is always an update, since a new row
                    // in that mode draws its own ID. In the other modes IsAdd decides: Add when
                    // true, Updata when false. For example, mode NO with IsAdd true and ID "A1"
                    // inserts A1 and returns an empty string; with IsAdd false it returns the
                    // updated row count as text, such as "1".
                    if (BaseConfig.UseBUSequence != BaseConfig.SequenceType.BUSequence && IsAdd == true)
                    { keyValue = Add(myBaseDBCon); }
                    else
                    { keyValue = Updata(myBaseDBCon).ToString(); }
                }
                else
                {
                    // Empty ID: insert, then call UpdateCode. Both run on the same connection, so
                    // they commit or roll back together when Save owns that connection.
                    keyValue = Add(myBaseDBCon);
                    UpdateCode(myBaseDBCon);
                }
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return keyValue;
        }
        /// <summary>
        /// Maps a caller-supplied field name to the exact column name from the mapping, matching
        /// case-insensitively after trimming. " code " returns the mapping's own spelling, such as
        /// "Code". Only mapped names come back, which keeps caller text out of the SQL the query
        /// methods concatenate. Null, empty and unknown names throw ArgumentException.
        /// </summary>
        private string GetColumnName(string paramName)
        {
            string name = (paramName ?? string.Empty).Trim();
            // The ID field is checked on its own first, so it resolves even if GetAllField does
            // not list it.
            MapField idField = myMapset.GetIdField();
            if (idField != null && string.Equals(idField.ColumnName, name, StringComparison.OrdinalIgnoreCase))
            {
                return idField.ColumnName;
            }
            foreach (MapField field in myMapset.GetAllField())
            {
                if (string.Equals(field.ColumnName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return field.ColumnName;
                }
            }
            throw new ArgumentException("unknown field: " + paramName);
        }

        /// <summary>
        /// Accepts only an empty direction or ASC or DESC in any case, and returns the trimmed text
        /// as given (" desc " returns "desc"). Anything else throws, so nothing else reaches an
        /// ORDER BY clause.
        /// </summary>
        private static string GetSortDirection(string paramSortDir)
        {
            string dir = (paramSortDir ?? string.Empty).Trim();
            if (dir.Length == 0 || dir.Equals("ASC", StringComparison.OrdinalIgnoreCase) || dir.Equals("DESC", StringComparison.OrdinalIgnoreCase))
            {
                return dir;
            }
            throw new ArgumentException("unknown sort direction: " + paramSortDir);
        }

        /// <summary>
        /// 获得映射对象
        /// </summary>
        private void getMapSet()
        {
            // The cache is a static of CommandBuilder<T>, so each entity type T has its own and
            // holds only T's entry, keyed by its short Name. The check runs without a lock; the
            // write is locked and overwrites an entry another thread added meanwhile.
            string sTypeName = typeof(T).Name;
            if (!myMapSetList.Contains(sTypeName))
            {
                // MetaDataFactory builds the mapping from typeof(T). This runs on the first
                // construction for T, and again if two threads miss the cache at the same time.
                myMapset = MetaDataFactory.GetMapSet(typeof(T));
                lock (myMapSetList) { myMapSetList[sTypeName] = myMapset; }
            }
            else
            {
                myMapset = (MapSet)myMapSetList[sTypeName];
            }
        }

        #region//通用方法
        /// <summary>
        /// 获得字段值
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="TargetFieldName">目标字段名</param>
        /// <param name="paramFieldName">参数字段名</param>
        /// <param name="paramValue">参数的值</param>
        /// <returns></returns>
        public string GetProperty(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string TargetFieldName, string paramFieldName, object paramValue)
        {
            bool isCallerConnection = true;
            BUCommon bucom = new BUCommon();
            string Value = string.Empty;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                // Reads one column's value from the mapped table through BUCommon, as a string.
                // Both field names are passed as given.
                Value = bucom.GetProperty(myBaseDBCon, myMapset.TableName, TargetFieldName, paramFieldName, paramValue);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return Value;
        }
        /// <summary>
        /// 获得字段值
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="TargetFieldName">目标字段名</param>
        /// <param name="WhereFieldValues">过滤的条件</param>
        /// <returns></returns>
        public string GetProperty(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string TargetFieldName, Hashtable WhereFieldValues)
        {
            bool isCallerConnection = true;
            BUCommon bucom = new BUCommon();
            string Value = string.Empty;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                // Same as the overload above, but the row is chosen by every condition in the
                // Hashtable, which is passed to BUCommon unchanged.
                Value = bucom.GetProperty(myBaseDBCon, myMapset.TableName, TargetFieldName, WhereFieldValues);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return Value;
        }
        /// <summary>
        /// 设置字段值,返回被更新的行数
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="TargetFieldName">目标字段名</param>
        /// <param name="paramValue">目标字段的值</param>
        /// <param name="paramIDValue">主键的值</param>
        /// <returns></returns>
        public int SetProperty(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string TargetFieldName, object paramValue, string paramIDValue)
        {
            bool isCallerConnection = true;
            BUCommon bucom = new BUCommon();
            int ReturnValue = 0;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // Uses the first key field from GetKeyFields, not GetIdField. With no key fields
                // it throws before any update; that happens inside the try, so a connection this
                // method owns is rolled back and closed.
                IList<MapField> keyFields = myMapset.GetKeyFields();
                if (keyFields.Count == 0)
                {
                    throw new Exception("找不到主键!");
                }

                ReturnValue = bucom.SetProperty(myBaseDBCon, myMapset.TableName, TargetFieldName, paramValue, keyFields[0].ColumnName, paramIDValue);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return ReturnValue;
        }
        /// <summary>
        /// 设置字段值,返回被更新的行数
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="TargetFieldValues">目标字段及其值</param>
        /// <param name="paramIDValue">主键的值</param>
        /// <returns></returns>
        public int SetPropertys(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, Hashtable TargetFieldValues, string paramIDValue)
        {
            bool isCallerConnection = true;
            BUCommon bucom = new BUCommon();
            int ReturnValue = 0;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // Same key lookup as SetProperty. All target columns and values in the Hashtable
                // go to BUCommon in a single call.
                IList<MapField> keyFields = myMapset.GetKeyFields();
                if (keyFields.Count == 0)
                {
                    throw new Exception("找不到主键!");
                }

                ReturnValue = bucom.SetPropertys(myBaseDBCon, myMapset.TableName, TargetFieldValues, keyFields[0].ColumnName, paramIDValue);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return ReturnValue;
        }
        /// <summary>
        /// 设置字段值,返回被更新的行数
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="TargetFieldName">目标字段名</param>
        /// <param name="paramValue">目标字段的值</param>
        /// <param name="paramFilField">过滤的字段名</param>
        /// <param name="paramFilValue">过滤的字段的值</param>
        /// <returns></returns>
        public int SetProperty(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string TargetFieldName, object paramValue, string paramFilField, object paramFilValue)
        {
            bool isCallerConnection = true;
            BUCommon bucom = new BUCommon();
            int ReturnValue = 0;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                // Filters on a caller-named field instead of the key, and returns the count that
                // BUCommon reports.
                ReturnValue = bucom.SetProperty(myBaseDBCon, myMapset.TableName, TargetFieldName, paramValue, paramFilField, paramFilValue);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return ReturnValue;
        }
        /// <summary>
        /// 设置字段值,返回被更新的行数
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="TargetFieldName">目标字段名</param>
        /// <param name="paramValue">目标字段的值</param>
        /// <param name="paramFilField">过滤的字段名</param>
        /// <param name="paramFilValue">过滤的字段的值列表</param>
        /// <returns></returns>
        public int BatchSetProperty(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string TargetFieldName, object paramValue, string paramFilField, ArrayList paramFilValue)
        {
            bool isCallerConnection = true;

            BUCommon bucom = new BUCommon();
            int ReturnValue = 0;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);
                // Passes the whole value list to BUCommon.SetPropertyByArray in one call and
                // returns its count.
                ReturnValue = bucom.SetPropertyByArray(myBaseDBCon, myMapset.TableName, TargetFieldName, paramValue, paramFilField, paramFilValue);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return ReturnValue;
        }
        /// <summary>
        /// 检查是否已存在
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="paramFieldName">要检查的参数字段名</param>
        /// <param name="paramValue">要检查的参数的值</param>
        /// <param name="paramFieldID">要保留的主键</param>
        /// <param name="paramID">要保留的主键的值</param>
        /// <returns></returns>
        public bool CheckExist(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramFieldName, object paramValue, string paramFieldID, string paramID)
        {
            bool isCallerConnection = true;
            BUCommon bucom = new BUCommon();
            // The initial true is never returned: BUCommon's answer replaces it, or the method
            // throws.
            bool ret = true;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                ret = bucom.CheckExist(myBaseDBCon, myMapset.TableName, paramFieldName, paramValue, paramFieldID, paramID);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return ret;
        }
        /// <summary>
        /// 检查是否已存在
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="whereFieldValues">要检查HASH参数的值</param>
        /// <param name="paramFieldID">要保留的主键</param>
        /// <param name="paramID">要保留的主键的值</param>
        /// <returns></returns>
        public bool CheckExist(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, Hashtable whereFieldValues, string paramFieldID, string paramID)
        {
            bool isCallerConnection = true;
            BUCommon bucom = new BUCommon();
            bool ret = true;
            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                // Same as the single-field overload, with the conditions from whereFieldValues
                // passed to BUCommon unchanged.
                ret = bucom.CheckExist(myBaseDBCon, myMapset.TableName, whereFieldValues, paramFieldID, paramID);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion
            return ret;
        }
        /// <summary>
        /// 获得列表
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="paramFilterName">过滤的字段名</param>
        /// <param name="paramValue">过滤的字段的值</param>
        /// <param name="SelectFields">选择的查询字段</param>
        /// <returns></returns>
        public DataSet GetList(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramFilterName, object paramValue, params string[] SelectFields)
        {
            // An empty sort field means GetSortList adds no ORDER BY.
            return GetSortList(myBaseDBCon, string.Empty, string.Empty, paramFilterName, paramValue, SelectFields);
        }
        /// <summary>
        /// 获得排序列表
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="paramSortFiled">排序字段</param>
        /// <param name="paramSortDir">排序方向</param>
        /// <param name="paramFilterName">过滤的字段名</param>
        /// <param name="paramValue">过滤的字段的值</param>
        /// <param name="SelectFields">选择的查询字段</param>
        /// <returns></returns>
        public DataSet GetSortList(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramSortFiled, string paramSortDir, string paramFilterName, object paramValue, params string[] SelectFields)
        {
            MapSet myMapset = this.myMapset;
            bool isCallerConnection = true;
            // Only the first enable field becomes a filter, so rows where it is not 1, such as
            // rows LogicDel set to 0, are left out.
            IList<MapField> myEnableList = myMapset.GetEnableFields();
            string SelectFieldsValue = string.Empty;
            for (int i = 0; i < SelectFields.Length; i++)
            {
                SelectFieldsValue += GetColumnName(SelectFields[i]) + ", ";
            }
            if (SelectFieldsValue.Length > 0)
            {
                SelectFieldsValue = SelectFieldsValue.Substring(0, SelectFieldsValue.Length - 2);
            }
            else
            {
                SelectFieldsValue = " * ";
            }

            Hashtable mhash = new Hashtable();

            // The filter column goes through GetColumnName and its value through the @FilterName
            // parameter, so only mapped names are concatenated.
            string Sql = " SELECT  " + SelectFieldsValue + " FROM " + myMapset.TableName + " WHERE " + GetColumnName(paramFilterName) + " = @FilterName ";
            mhash.Add("@FilterName", paramValue);
            if (myEnableList.Count > 0)
            {
                Sql += " AND " + myEnableList[0].ColumnName + " = @EnabedField ";
                mhash.Add("@EnabedField", 1);
            }

            // paramSortFiled must not be null, because .Length is read directly; an empty string
            // skips sorting. Sort field "name" with direction "desc" appends " order by Name desc"
            // if the mapping spells the column Name.
            if (paramSortFiled.Length > 0)
            {
                Sql += " order by " + GetColumnName(paramSortFiled) + " " + GetSortDirection(paramSortDir);
            }

            DataSet myDataSet = new DataSet();

            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                myBaseDBCon.Fill(Sql, myDataSet, myMapset.TableName, mhash);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion

            return myDataSet;
        }
        /// <summary>
        /// 获得列表
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="WhereFieldValues">过滤的条件(FilterName,value)</param>
        /// <param name="SelectFields">选择的查询字段</param>
        /// <returns></returns>
        public DataSet GetList(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, Hashtable WhereFieldValues, params string[] SelectFields)
        {
            // Forwards to the Hashtable overload with no sort.
            return GetSortList(myBaseDBCon, string.Empty, string.Empty, WhereFieldValues, SelectFields);
        }
        /// <summary>
        /// 获得排序列表
        /// </summary>
        /// <param name="myBaseDBCon">数据库连接</param>
        /// <param name="paramSortFiled">排序字段</param>
        /// <param name="paramSortDir">排序方向</param>
        /// <param name="WhereFieldValues">过滤的条件(FilterName,value)</param>
        /// <param name="SelectFields">选择的查询字段</param>
        /// <returns></returns>
        public DataSet GetSortList(MinoDex.SubstrateLayer.DALayer.BaseDBCon myBaseDBCon, string paramSortFiled, string paramSortDir, Hashtable WhereFieldValues, params string[] SelectFields)
        {
            MapSet myMapset = this.myMapset;

            bool isCallerConnection = true;
            IList<MapField> myEnableList = myMapset.GetEnableFields();
            string SelectFieldsValue = string.Empty;
            for (int i = 0; i < SelectFields.Length; i++)
            {
                SelectFieldsValue += GetColumnName(SelectFields[i]) + ", ";
            }
            if (SelectFieldsValue.Length > 0)
            {
                SelectFieldsValue = SelectFieldsValue.Substring(0, SelectFieldsValue.Length - 2);
            }
            else
            {
                SelectFieldsValue = " * ";
            }

            Hashtable mhash = new Hashtable();

            // WHERE 1 = 1 lets each condition be appended with a leading AND, and an empty
            // Hashtable returns every row of the table. Unlike the single-filter overload, no
            // enable-field condition is added.
            string Sql = " SELECT  " + SelectFieldsValue + " FROM " + myMapset.TableName + " WHERE 1 = 1 ";
            foreach (DictionaryEntry de in WhereFieldValues)
            {
                // Each key is resolved to its mapped column, which also names the parameter: key
                // "code" mapped as Code becomes " AND (Code = @Code )" with @Code bound to the
                // value. Two keys that resolve to the same column, such as "Code" and "code", make
                // mhash.Add throw ArgumentException.
                string ColumnName = GetColumnName(de.Key.ToString());
                Sql += " AND (" + ColumnName + " = @" + ColumnName + " )";
                mhash.Add("@" + ColumnName, de.Value);
            }
            if (paramSortFiled.Length > 0)
            {
                Sql += " order by " + GetColumnName(paramSortFiled) + " " + GetSortDirection(paramSortDir);
            }

            DataSet myDataSet = new DataSet();

            #region
            try
            {
                isCallerConnection = (null != myBaseDBCon);
                myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);

                myBaseDBCon.Fill(Sql, myDataSet, myMapset.TableName, mhash);
                #region Commit
                if (!isCallerConnection) { myBaseDBCon.CommitTransaction(); }
                #endregion
            }
            catch (Exception ex)
            {
                #region RollbackTransaction
                if (!isCallerConnection) { if (null != myBaseDBCon) { myBaseDBCon.RollBackTransaction(); } }
                #endregion
                throw ex;
            }
            finally
            {
                if (!isCallerConnection) { if (null != myBaseDBCon) myBaseDBCon.Close(); }
            }
            #endregion

            return myDataSet;
        }
        #endregion

        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <returns>返回值</returns>
        public virtual string TOJSON()
        {
            MapSet myMapset = this.myMapset;
            IList<MapField> myList = myMapset.GetAllField();
            Hashtable hash = new Hashtable();
            for (int j = 0; j < myList.Count; j++)
            {
                // Copies each mapped field's current value under its column name. Hashtable.Add
                // throws if two fields share a column name, and the Hashtable keeps no insertion
                // order.
                hash.Add(myList[j].ColumnName, myList[j].GetValue(myEntity));
            }
            return JSONHelper.ToJSON(hash);
        }
        public virtual void GetFromJSON(string input)
        {
            MapSet myMapset = this.myMapset;
            IList<MapField> myList = myMapset.GetAllField();
            Hashtable hash = JSONHelper.FromJSON(input);
            for (int j = 0; j < myList.Count; j++)
            {
                // Only keys found by ContainsKey on the parsed Hashtable are applied, and fields
                // with no such key keep their current values. Each value is handed over as its
                // ToString text, so SetValue receives a string even for numeric or boolean fields.
                if (hash.ContainsKey(myList[j].ColumnName))
                {
                    myList[j].SetValue(myEntity, hash[myList[j].ColumnName].ToString());
                }
            }
        }
        /// <summary>
        /// 克隆当前对象
        /// </summary>
        /// <returns></returns>
        public Object Clone()
        {
            // Makes a deep copy by a binary round trip in memory. The clone gets its own copies of
            // myEntity and myMapset, separate from the cached MapSet, while the static cache is
            // not part of the copy. The entity and MapSet types must be serializable, or Serialize
            // throws SerializationException.
            System.Runtime.Serialization.IFormatter binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream serStream = new System.IO.MemoryStream();
            binFormatter.Serialize(serStream, this);
            // Rewinds to the start so Deserialize reads what Serialize just wrote.
            serStream.Seek(0, System.IO.SeekOrigin.Begin);
            return binFormatter.Deserialize(serStream);
        }
    }
}

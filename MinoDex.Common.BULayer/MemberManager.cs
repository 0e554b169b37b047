/*
 * Searches member records. Search builds one SELECT over Member, left-joined to MemberCard, with
 * lookups of display names in T_ItemDetails. For each condition set in a MemberQuery it adds one
 * filter and one named parameter, then fills a DataSet through a BaseDBCon that it opens and
 * closes within the call. Only rows with Member.Enabled = 1 are returned, newest CreateDate first.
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
    /// 处理人员资料
    /// </summary>
    [Serializable()]
    public class MemberManager : MemberData
    {
        /// <summary>
        /// 查询会员资料
        /// </summary>
        /// <param name="myQuery"></param>
        /// <returns></returns>
        public DataSet Search(MemberQuery myQuery)
        {
            // The CASE has no ELSE, so an Enabled value other than 0 or 1 gives a null IsEnabled.
            string vSQL = " SELECT * ,CASE Member.Enabled WHEN 0 THEN '否' WHEN 1 THEN '是' END AS IsEnabled";
            // Converting with style 120 into varchar(10) keeps only the yyyy-mm-dd part, and
            // isnull turns a missing Birthday into an empty string.
            vSQL = vSQL + " ,isnull(CONVERT(varchar(10), Birthday, 120),'') as BirthdayName";
            vSQL = vSQL + " , isnull(CONVERT(varchar(10), leftMemberCard.CreateCardDate, 120),'') as CreateDateName";
            vSQL = vSQL + " , isnull((select FullName from T_ItemDetails where T_ItemDetails.ID = Member.State),'')  as MemberState";
            vSQL = vSQL + " ,isnull((select FullName from T_ItemDetails where T_ItemDetails.ID = Member.MemberLever),'')  as MemberLeverName";
            vSQL = vSQL + " ,isnull((select FullName from T_ItemDetails where T_ItemDetails.ID = Member.OrganizationID),'') as Organization";
            vSQL = vSQL + " ,leftMemberCard.CardNum as CardCardNum";
            
            // Only a card that is enabled and in state '10010' is joined. A member without such a
            // card still appears, with null card columns.
            vSQL = vSQL + " FROM  Member left JOIN  MemberCard leftMemberCard ON (leftMemberCard.ID = Member.CardNum and leftMemberCard.Enabled = 1 and leftMemberCard.State = '10010') where Member.Enabled = 1  ";
            
            Hashtable vParam = new Hashtable();
         
            // An empty text condition adds no filter. A value that is set is wrapped in % so it
            // matches anywhere in the column, and it goes in as a parameter rather than as SQL
            // text.
            if (myQuery.Code != string.Empty)
            {
                vSQL += " AND Code like @Code ";
                vParam.Add("@Code", "%" + myQuery.Code + "%");
            }

            if (myQuery.CardNum != string.Empty)
            {
                vSQL += " AND leftMemberCard.CardNum like @CardNum ";
                vParam.Add("@CardNum", "%" + myQuery.CardNum + "%");
            }


            // For MemberLever, and for OrganizationID below, only -1 means no filter. An empty
            // string here adds an equality test against ''.
            if (myQuery.MemberLever != "-1")
            {
                vSQL += " AND MemberLever = @MemberLever ";
                vParam.Add("@MemberLever", myQuery.MemberLever);
            }

            if (myQuery.OrganizationID != "-1")
            {
                vSQL += " AND OrganizationID = @OrganizationID ";
                vParam.Add("@OrganizationID", myQuery.OrganizationID);
            }

            if (myQuery.FullName != string.Empty)
            {
                vSQL += " AND FullName like @FullName ";
                vParam.Add("@FullName", "%" + myQuery.FullName + "%");
            }

            if (myQuery.EnName != string.Empty)
            {
                vSQL += " AND EnName like @EnName ";
                vParam.Add("@EnName", "%" + myQuery.EnName + "%");
            }

            if (myQuery.Mobile != string.Empty)
            {
                vSQL += " AND Mobile like @Mobile ";
                vParam.Add("@Mobile", "%" + myQuery.Mobile + "%");
            }

           
            if (myQuery.UcDateBegin != string.Empty)
            {
                // Birthday is compared as yyyy-mm-dd text, so both bounds need that form. For
                // example, 1990-01-01 to 1990-12-31 takes in all of 1990, with both ends
                // inclusive.
                vSQL += " AND CONVERT(varchar(10), Birthday, 120) >= @DateBegin ";
                vParam.Add("@DateBegin", myQuery.UcDateBegin);
            }

            if (myQuery.UcDateEnd != string.Empty)
            {
                vSQL += " AND  CONVERT(varchar(10), Birthday, 120) <= @DateEnd ";
                vParam.Add("@DateEnd", myQuery.UcDateEnd);
            }

          
            vSQL += " order by Member.CreateDate DESC ";

            BaseDBCon vDBCon = new BaseDBCon();
            DataSet ds = new DataSet();
            try
            {
                vDBCon.Open();
                vDBCon.Fill(vSQL, ds, Member.TABLENAME, vParam);
            }
            catch (Exception ex)
            {
                // throw (ex) rethrows the same exception object but resets its stack trace to this
                // point.
                throw (ex);
            }
            finally
            {
                // The connection is closed whether or not Fill succeeds.
                vDBCon.Close();
            }

            return ds;
        }
    }

}

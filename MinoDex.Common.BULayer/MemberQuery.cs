/*
 * Holds the filter values that MemberManager.Search reads. All fields are public strings that
 * default to empty, and they are set either directly or by the nine-argument constructor in
 * parameter order.
 */
using System;

namespace MinoDex.Common.BULayer
{

    /// <summary>
    /// 人员资料查询条件
    /// </summary>
    [Serializable()]
    public class MemberQuery
    {
        public string Code = string.Empty;
        public string CardNum = string.Empty;
        /// <summary>
        /// Search treats -1 as no filter for this field and for OrganizationID. The empty default
        /// instead filters on ''.
        /// </summary>
        public string MemberLever = string.Empty;
        public string OrganizationID = string.Empty;
        public string FullName = string.Empty;
        public string EnName = string.Empty;
        public string Mobile = string.Empty;
        /// <summary>
        /// Both date bounds are compared against Birthday written as yyyy-mm-dd, and an empty value
        /// means no bound.
        /// </summary>
        public string UcDateBegin = string.Empty;
        public string UcDateEnd = string.Empty;

        public MemberQuery(string paramCode,
                           string paramCardNum,
            string paramMemberLever,
                            string paramOrganizationID,
                            string paramFullName,
                            string paramEnName,
                            string paramMobile,
                            string paramUcDateBegin,
                            string paramUcDateEnd
    )
        {
            this.Code = paramCode;
            this.CardNum = paramCardNum;
            this.MemberLever = paramMemberLever;
            this.OrganizationID = paramOrganizationID;
            this.FullName = paramFullName;
            this.EnName = paramEnName;
            this.Mobile = paramMobile;
            this.UcDateBegin = paramUcDateBegin;
            this.UcDateEnd = paramUcDateEnd;

        }

        /// <summary>
        /// Every field stays empty, so MemberLever and OrganizationID must still be set to -1 to
        /// search without those two filters.
        /// </summary>
        public MemberQuery()
        {
        }
        
    }

}

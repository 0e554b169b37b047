/*
 * Carries the role-name text that RolesManager.Search matches as a suffix. The default is empty,
 * which matches every role.
 */
using System;

namespace MinoDex.Common.BULayer
{

    /// <summary>
    /// 角色资料查询条件
    /// </summary>
    [Serializable()]
    public class RolesQuery
    {
        public string FullName = string.Empty;

        public RolesQuery()
        {
        }

        public RolesQuery(string paramName)
        {
            this.FullName = paramName;
        }
    }
}

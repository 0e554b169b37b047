/*
 * Carries database connection settings in five public string fields, each starting empty; the
 * class only stores them.
 */
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Windows.Forms;
namespace WinAutoCode.BULayer
{
    public class DBEntity
    {
        public string DataBaseType = string.Empty;
        public string DataBase = string.Empty;
        public string UserName = string.Empty;
        public string Password = string.Empty;
        public string Workstation = string.Empty;
    }
}

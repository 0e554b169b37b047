/*
 * Writes a string to a file as UTF-8 through one static helper; File.Create makes the file or
 * truncates an existing one, and Close flushes the text.
 */
using System.Text;
using System.IO;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Windows.Forms;
namespace WinAutoCode.BULayer
{
    public class FileMethond
    {

        public static void SaveFile(string paramContent, string paramFilePath)
        {
            StreamWriter objWriter = new StreamWriter(System.IO.File.Create(paramFilePath), System.Text.Encoding.GetEncoding("utf-8"));
            objWriter.Write(paramContent);
            objWriter.Close();
        }
    }
}

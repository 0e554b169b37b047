/*
 * Builds an HTML page that documents one table's columns. The page has a heading with the table
 * name, a navigation line carrying the Remark text, and a grid whose header row labels name, type,
 * length, nullability, default and remark. CreateHtml supplies the fixed page shell and places the
 * output of CreateRow between the header row and the closing tags of the grid. CreateRow turns
 * each data row into one grid row.
 */
using System;
using System.Data;
namespace WinAutoCode.BULayer
{
    /// <summary>
    /// 产生表结构的HTML信息
    /// </summary>
    public class SchemaHtml
    {
        /// <summary>
        /// 构造HTML
        /// </summary>
        public static string CreateHtml(DataSet myDs, string TableName, DBEntity myDBEntity,SolutionManager mySolution,string Remark)
        {

            // Remark and the column values are inserted as they are, so any markup in them is
            // rendered as HTML.
            string strReturn = @"<html>
<head>
    <title>表结构</title>
</head>
<body>
    <div style='font-weight: bold; font-size: 16px; margin: 25px 0px 10px; height: 25px;
        text-align: center'>
        表「" + TableName + @"」的文档</div>
    <div style='font-weight: bold; font-size: 14px; margin: 7px 0px 10px; height: 20px'>
        <span style='text-decoration: underline'>↘数据表导航:&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; " + Remark + @"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; </span>&nbsp;
    </div>
    <div   style='padding-right: 5px; padding-left: 5px; padding-bottom: 5px; padding-top: 5px'>
        <table  border='0' cellpadding='0' cellspacing='0' style='width: 1010px'>
            <tr>
                <td bgcolor='#cccccc'>
                    <table border='0' cellpadding='3' cellspacing='1' width='100%'>
                        <tr style='font-weight: bold; font-size: 14px; color: #ffffff; height: 25px; background-color: #999999'>
                            <td width='120'>
                                字段名称
                            </td>
                            <td width='80'>
                                类型
                            </td>
                            <td width='50'>
                                长度
                            </td>
                            <td width='80'>
                                允许为空
                            </td>
                            <td width='50'>
                                默认值
                            </td>
                            <td>
                                备注
                            </td>
                        </tr>
                        " + CreateRow(myDs) + @"
                    </table>
                </td>
            </tr>
        </table>
    </div>
</body>
</html>
";
            // The page is only returned as a string; nothing here writes it out.
            return strReturn;
        }

        /// <summary>
        /// Reads only the first table of the DataSet. It must have the columns 主键, 字段名, 类型, 长度,
        /// 允许空, 默认值 and 字段说明.
        /// </summary>
        private static string CreateRow(DataSet myDs)
        {
            // Rows are appended by string concatenation. An empty first table leaves this empty,
            // so the grid shows only its header row.
            string myReturn = string.Empty;
            // Tables[0] must exist. The row count is read again on every pass.
            for (int i = 0; i < myDs.Tables[0].Rows.Count; i++)
            {

                // Every data row becomes one white grid row, in the DataTable's row order.
                myReturn += "<tr style='font-size: 13px; height: 22px; background-color: #ffffff'>";
                // A primary key column is recognised only by the exact text "√" and is shown in
                // red with a marker.
                if (myDs.Tables[0].Rows[i]["主键"].ToString() == "√")
                {
                    // The name cell is opened here but not closed. Both branches leave it open for
                    // the field name, which is appended next together with the closing tag.
                    myReturn += "<td style='font-weight: bold; color: red'>(主键)";
                }
                else
                {
                    myReturn += "<td style='font-weight: bold;'> ";
                }
                // Only the field name is trimmed. The other values are concatenated as objects, so
                // a DBNull shows as an empty cell.
                myReturn += "" + myDs.Tables[0].Rows[i]["字段名"].ToString().Trim() + "</td>"
            + @"
                            <td>
                                 " + myDs.Tables[0].Rows[i]["类型"] + @"
                            </td>
                            <td>
                                " + myDs.Tables[0].Rows[i]["长度"] + @"
                            </td>
                            <td>
                                " + myDs.Tables[0].Rows[i]["允许空"] + @"
                            </td>
                            <td>
                                " + myDs.Tables[0].Rows[i]["默认值"] + @"
                            </td>
                            <td>
                                " + myDs.Tables[0].Rows[i]["字段说明"] + @"
                            </td>
                        </tr>";
            }
            // For three rows, this holds three grid rows in row order, ready to be placed after
            // the header row.
            return myReturn;
        }
    }
}

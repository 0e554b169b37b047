/*
 * Generates an ASP.NET edit page (.aspx) from a table of column metadata. The constructor keeps
 * only the rows marked editable. Create then writes the page directive, lays the fields out two
 * per table row, each with a label, a TextBox and a red asterisk when required. It adds the button
 * content block and saves the text under the solution's UI folder. All output accumulates in
 * myCode, which is never cleared, so calling Create twice on one instance writes the first page
 * again ahead of the second.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;

namespace WinAutoCode.BULayer
{
    public class UIHTMLCreater
    {

        public DataTable myDt;
        public StringBuilder myCode = new StringBuilder();
        public string Namespace = string.Empty;
        public string ClassName = string.Empty;

        /// <summary>
        /// Replaced by the constructor's argument, whose EditClassName, SaveDir and CreateUIDir
        /// settings shape the class names and the output path.
        /// </summary>
        SolutionManager mySolution = new SolutionManager();
        public UIHTMLCreater(DataTable paramDt, string paramTableName, string paramClassName, SolutionManager paramSolution)
        {
            myDt = RemoveNoEditRow(paramDt);
            Namespace = paramSolution.NameSpace;
            ClassName = paramClassName;
            mySolution = paramSolution;
        }

        /// <summary>
        /// 去除不需编辑的列
        /// </summary>
        public DataTable RemoveNoEditRow(DataTable myDt)
        {
            // Working on a copy leaves the caller's table untouched, and walking backwards means
            // removing a row never shifts one not yet visited. A row stays only when IsEdit holds
            // a value other than "0", and the table must have an IsEdit column.
            DataTable newDt = myDt.Copy();
            for (int i = newDt.Rows.Count - 1; i >= 0; i--)
            {
                if (newDt.Rows[i]["IsEdit"] == DBNull.Value ||
                    newDt.Rows[i]["IsEdit"].ToString() == "0")
                {
                    newDt.Rows.Remove(newDt.Rows[i]);
                }
            }
            return newDt;
        }
        /// <summary>
        /// 创建窗体代码
        /// </summary>
        public void Create()
        {

            // With ClassName "Order", EditClassName "Edit" and NameSpace "Demo", the directive
            // names code-behind UIOrderEdit.aspx.cs and class Demo.UILayer.UIOrderEdit, matching
            // the saved file name UIOrderEdit.aspx.
            myCode.Append("<%@ Page Language=\"C#\" MasterPageFile=\"~/CommonEdit.master\" AutoEventWireup=\"true\" CodeFile=\"UI"+ClassName+mySolution.EditClassName+".aspx.cs\" Inherits=\"" + Namespace + 
                ".UILayer.UI" + ClassName + mySolution.EditClassName + "\" Title=\"\" %>\r\n");
            myCode.Append("<%@ MasterType VirtualPath=\"~/CommonEdit.master\" %>\r\n");
            myCode.Append("<asp:Content ID=\"Content1\" ContentPlaceHolderID=\"ContentPlaceHolder1\" runat=\"Server\">\r\n");
            myCode.Append("<table border=\"0\" cellpadding=\"2\" cellspacing=\"2\" style=\"width: 100%\">\r\n");
            int i;
            string rightName, rightRemark;
            bool rightRequired;
            // Rows are taken in pairs, i on the left and i+1 on the right. With five rows the
            // pairs are (0,1), (2,3) and (4, blank), and the blank side gets empty strings and no
            // required mark. An empty table emits only the opening and closing table tags.
            for (i = 0; i < myDt.Rows.Count; i += 2)
            {
                if (myDt.Rows.Count > i + 1)
                {
                    rightName = myDt.Rows[i + 1]["字段名"].ToString();
                    rightRemark = myDt.Rows[i + 1]["字段说明"].ToString();
                    // IsNull is the 是否必填 flag: null, "0" or "" leave the field optional; any other
                    // value marks it required.
                    if (myDt.Rows[i + 1]["IsNull"] == DBNull.Value ||
                    myDt.Rows[i + 1]["IsNull"].ToString() == "0"||
                    myDt.Rows[i + 1]["IsNull"].ToString() == "")
                    {
                        rightRequired = false;
                    }
                    else
                    {
                        rightRequired = true;
                    }
                }
                else
                {
                    rightName = "";
                    rightRemark = "";
                    rightRequired = false;
                }
                // Only the first pair goes through CreateBeginDataRow, whose cells carry fixed
                // widths; later pairs use CreateDataRow. Each row's 字段说明 value becomes the label,
                // and its 字段名 value becomes the TextBox ID after a txt prefix.
                if (i == 0)
                {
                    bool Required = false;
                    if (myDt.Rows[i]["IsNull"] == DBNull.Value ||
                        myDt.Rows[i]["IsNull"].ToString() == "0" ||
                        myDt.Rows[i]["IsNull"].ToString() == "")
                    {
                        Required = false;
                    }
                    else
                    {
                        Required = true;
                    }
                    CreateBeginDataRow(myDt.Rows[i]["字段说明"].ToString(), myDt.Rows[i]["字段名"].ToString(), Required, rightRemark, rightName, rightRequired);
                }
                else
                {
                    bool Required = false;
                    if (myDt.Rows[i]["IsNull"] == DBNull.Value ||
                        myDt.Rows[i]["IsNull"].ToString() == "0" ||
                        myDt.Rows[i]["IsNull"].ToString() == "")
                    {
                        Required = false;
                    }
                    else
                    {
                        Required = true;
                    }
                    CreateDataRow(myDt.Rows[i]["字段说明"].ToString(), myDt.Rows[i]["字段名"].ToString(), Required, rightRemark, rightName, rightRequired);
                }
            }
            myCode.Append("\r\n    </table>\r\n</asp:Content>");
            // The button block is appended after the first content block's closing tag, since both
            // go into the same buffer.
            CreateContentCmd();
            // getUIDir may create the UI folder before SaveFile opens the file, which needs the
            // folder to exist.
            SaveFile(myCode, mySolution.SaveDir + mySolution.getUIDir(ClassName) + "UI" + ClassName + mySolution.EditClassName + ".aspx");
        }
        /// <summary>
        /// 创建命令样式
        /// </summary>
        public void CreateContentCmd()
        {
            // The save and cancel buttons name the handlers btnConfirm_Click and btnCancel_Click,
            // which the generated code-behind class has to define for the page to compile.
            myCode.Append("\r\n<asp:Content ID=\"Content2\" ContentPlaceHolderID=\"Contentplaceholder2\" runat=\"Server\">\r\n    <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        <tr>\r\n            <td>\r\n                <asp:Button ID=\"btnConfirm\" runat=\"server\" Text=\"保存\" OnClick=\"btnConfirm_Click\" /></td>\r\n            <td style=\"width: 4px\">\r\n            </td>\r\n            <td>\r\n                <asp:Button ID=\"btnCancel\" runat=\"server\" Text=\"取消\" OnClick=\"btnCancel_Click\" /></td>\r\n        </tr>\r\n    </table>\r\n</asp:Content>");
        }
        /// <summary>
        /// Emits one table row of eight cells. The left field gets a label, a TextBox and a mark
        /// cell, followed by a spacer; the right field gets the same three, plus a trailing empty
        /// cell. When paramEnField1 is empty, the right TextBox and mark are left out but the cell
        /// count stays eight; paramEnField1 must not be null.
        /// </summary>
        public void CreateBeginDataRow(string paramField, string paramEnField, bool Required, string paramField1, string paramEnField1, bool Required1)
        {
            myCode.Append("        <tr>\r\n            <td style=\"width: 100px\"> ");
            myCode.Append(paramField == null ? "" : paramField);
            myCode.Append("</td>\r\n            <td style=\"width: 120px\">");
            string RequiredMark = Required == true ? "&nbsp;<font color=\"#CC0000\">*</font>" : "";
            myCode.Append("\r\n                <asp:TextBox ID=\"txt" + paramEnField + "\" runat=\"server\" width=\"100%\"></asp:TextBox>\r\n            </td>");
            myCode.Append("\r\n            <td style=\"width: 40px\">" + RequiredMark+"</td>");
            myCode.Append("\r\n            <td style=\"width: 40px\"></td>\r\n            <td style=\"width: 100px\">");
            myCode.Append(paramField1 == null ? "" : paramField1);
            myCode.Append("</td>\r\n            <td style=\"width: 120px\">");
            if (paramEnField1.Length > 0)
            {
                RequiredMark = Required1 == true ? "&nbsp;<font color=\"#CC0000\">*</font>" : "";
                myCode.Append("<asp:TextBox ID=\"txt" + paramEnField1 + "\" runat=\"server\" width=\"100%\"></asp:TextBox>");
                myCode.Append("\r\n            </td>");
                myCode.Append("\r\n            <td style=\"width:40px\">" + RequiredMark );
            }
            else
            {
                myCode.Append("\r\n            </td>\r\n            <td>");
            }
            myCode.Append("\r\n            </td>\r\n            <td>\r\n            </td>\r\n        </tr>");
        }

        /// <summary>
        /// Same eight-cell layout as CreateBeginDataRow, without width styles.
        /// </summary>
        public void CreateDataRow(string paramField, string paramEnField, bool Required, string paramField1, string paramEnField1, bool Required1)
        {
            myCode.Append("\r\n        <tr>\r\n            <td> ");
            myCode.Append(paramField);
            myCode.Append("</td>\r\n            <td >");
            string RequiredMark = Required == true ? "&nbsp;<font color=\"#CC0000\">*</font>" : "";
            myCode.Append("<asp:TextBox ID=\"txt" + paramEnField + "\" runat=\"server\" width=\"100%\"></asp:TextBox></td>\r\n");
            myCode.Append("\r\n            <td>" + RequiredMark + "</td>");
            myCode.Append("\r\n            <td >\r\n            </td>\r\n            <td >");
            myCode.Append(paramField1 == null ? "" : paramField1);
            myCode.Append("</td>\r\n            <td>");
            if (paramEnField1.Length > 0)
            {
                RequiredMark = Required1 == true ? "&nbsp;<font color=\"#CC0000\">*</font>" : "";
                myCode.Append("<asp:TextBox ID=\"txt" + paramEnField1 + "\" runat=\"server\" width=\"100%\"></asp:TextBox>");
                myCode.Append("\r\n            </td>");
                myCode.Append("\r\n            <td>" + RequiredMark);
            }
            else
            {
                myCode.Append("\r\n            </td>\r\n            <td>");
            }
            myCode.Append("\r\n            </td>\r\n            <td>\r\n            </td>\r\n        </tr>");
        }

        /// <summary>
        /// Emits a row of six empty cells.
        /// </summary>
        public void CreateEmptyRow()
        {
            myCode.Append("\r\n        <tr>\r\n            <td>\r\n            </td>\r\n            <td>\r\n            </td>\r\n            <td>\r\n            </td>\r\n            <td>\r\n            </td>\r\n            <td>\r\n            </td>\r\n            <td>\r\n            </td>\r\n            </tr>");
        }
        // 创建 StreamWriter 的实例。   
        public void SaveFile(StringBuilder paramContent, string paramFilePath)
        {
            // File.Create overwrites an existing file of that name, and the UTF-8 encoding from
            // GetEncoding writes a byte order mark first.
            StreamWriter sw = new StreamWriter(File.Create(paramFilePath), Encoding.GetEncoding("utf-8"));

            //写入字符串
            sw.Write(paramContent);
            //关闭 StreamWriter 对象。
            sw.Close();
        }
    }
}

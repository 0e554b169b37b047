/*
 * Generates an ASP.NET search page as .aspx markup from a DataTable that describes a table's
 * fields, reading its SearchType, 字段名, 字段说明 and IsShow columns. Create builds the page in the
 * shared myCode buffer in three Content blocks. The first is a search form whose rows come from
 * getFields and are written by CreateBeginDataRow or CreateDataRow. The second is a GridView whose
 * bound columns come from CreateGridCol, and the third is a fixed button bar. SaveFile then writes
 * the buffer to disk. myCode is only ever appended to, so a second Create call on the same
 * instance writes the earlier page again ahead of the new one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;

namespace WinAutoCode.BULayer
{
    public class UISearchHTMLCreater
    {
        /// <summary>
        /// Field descriptions, one row per column. getFields works on a copy, while CreateGridCol
        /// reads this table directly in row order.
        /// </summary>
        public DataTable myDt;
        /// <summary>
        /// Holds the whole generated page. Every Create* method appends here and nothing clears it.
        /// </summary>
        public StringBuilder myCode = new StringBuilder();
        public string Namespace = string.Empty;
        public string ClassName = string.Empty;

        /// <summary>
        /// The constructor replaces this initial instance. The one passed in supplies
        /// SearchClassName, SaveDir and getUIDir for the page name and path.
        /// </summary>
        SolutionManager mySolution = new SolutionManager();
        /// <summary>
        /// Only stores references; no markup is produced until Create is called.
        /// </summary>
        public UISearchHTMLCreater(DataTable paramDt, string paramTableName, string paramClassName, SolutionManager paramSolution)
        {
            myDt = paramDt;
            Namespace = paramSolution.NameSpace;
            ClassName = paramClassName;
            mySolution = paramSolution;
        }


        /// <summary>
        /// Turns field descriptions into rows of two query fields each. Rows with no SearchType are
        /// skipped. An "AREA" field becomes two fields, &lt;name&gt;Start labelled "…从" and
        /// &lt;name&gt;End labelled "…到".
        /// </summary>
        public List<RowFiled> getFields()
        {
            List<RowFiled> Rows = new List<RowFiled>();
            List<Filed> Fields = new List<Filed>();
            // The loop works on a copy so that removing rows does not change myDt, which
            // CreateGridCol still reads.
            DataTable dt = myDt.Copy();
            // Each pass handles row 0 and then removes it, so every pass uses up exactly one row
            // and the loop ends when the copy is empty.
            while (dt.Rows.Count > 0)
            {
                // A DBNull and an empty string both mean the field is not searchable.
                if (dt.Rows[0]["SearchType"] == DBNull.Value || dt.Rows[0]["SearchType"].ToString() == "")
                {
                    dt.Rows.RemoveAt(0);
                }
                else
                {
                    // The match is case-sensitive, so "area" is treated as an ordinary single
                    // field.
                    if (dt.Rows[0]["SearchType"].ToString() == "AREA")
                    {
                        Fields.Add(new Filed(dt.Rows[0]["字段名"].ToString() + "Start", dt.Rows[0]["字段说明"].ToString() + "从"));
                        Fields.Add(new Filed(dt.Rows[0]["字段名"].ToString() + "End", dt.Rows[0]["字段说明"].ToString() + "到"));
                        dt.Rows.RemoveAt(0);
                    }
                    else
                    {
                        Fields.Add(new Filed(dt.Rows[0]["字段名"].ToString(), dt.Rows[0]["字段说明"].ToString()));
                        dt.Rows.RemoveAt(0);
                    }
                }
            }
            // An odd count is padded with an empty field so that every row has two. For example, 3
            // fields give 2 rows, and the second row's right-hand slot is empty.
            if (Fields.Count % 2 == 1)
            {
                Fields.Add(new Filed(string.Empty, string.Empty));
            }
            // Stepping by two is safe because the padding above makes the count even; for example,
            // 4 fields give pairs (0,1) and (2,3).
            for (int i = 0; i < Fields.Count; i += 2)
            {
                Rows.Add(new RowFiled(Fields[i], Fields[i + 1]));
            }
            return Rows;
        }

        public void Create()
        {
            // CodeFile includes SearchClassName, but Inherits does not. For example, with
            // ClassName "User", SearchClassName "Search" and namespace "Demo", this writes
            // CodeFile="UIUserSearch.aspx.cs" and Inherits="Demo.UILayer.UIUser".
            myCode.Append("<%@ Page Language=\"C#\" MasterPageFile=\"~/CommonManager.master\" AutoEventWireup=\"true\" CodeFile=\"UI"
                + ClassName + mySolution.SearchClassName + ".aspx.cs\" Inherits=\"" + this.Namespace + ".UILayer.UI" + ClassName + "\" Title=\"\" %>\r\n");
            myCode.Append("<%@ MasterType VirtualPath=\"~/CommonManager.master\" %>\r\n");
            myCode.Append("<asp:Content ID=\"Content1\" ContentPlaceHolderID=\"ContentPlaceHolder1\" runat=\"Server\">\r\n");
            myCode.Append(@"
    <table border=""0"" cellpadding=""2"" cellspacing=""2"" style=""width: 100%"">");

            // The search button is added only to the last row. With no searchable fields, no rows
            // and no search button are written.
            List<RowFiled> Rows = getFields();
            for (int i = 0; i < Rows.Count; i++)
            {
                bool HaveBottomRow = false;
                // With 3 rows, only i = 2 satisfies i + 1 == Rows.Count, so only that row gets the
                // search button.
                if (i + 1 == Rows.Count)
                {
                    HaveBottomRow = true;
                }
                // The first row carries the fixed column widths; later rows inherit them from the
                // table layout.
                if (i == 0)
                {
                    CreateBeginDataRow(Rows[i].Fileds[0].Remark, Rows[i].Fileds[0].FieldName,
    Rows[i].Fileds[1].Remark, Rows[i].Fileds[1].FieldName, HaveBottomRow);
                }
                else
                {
                    CreateDataRow(Rows[i].Fileds[0].Remark, Rows[i].Fileds[0].FieldName,
Rows[i].Fileds[1].Remark, Rows[i].Fileds[1].FieldName, HaveBottomRow);
                }
            }
            myCode.Append(@"
    </table>
</asp:Content>");
            // Content blocks must follow in order: the search table, then the grid, then the
            // command buttons. The file is saved only after all three are appended.
            CreateContent();
            CreateContentCmd();
            // The file name is "UI" + ClassName + SearchClassName + ".aspx", its code file the same + ".cs".
            SaveFile(myCode, mySolution.SaveDir + mySolution.getUIDir(ClassName) + "UI" + ClassName + mySolution.SearchClassName + ".aspx");
        }
        public void CreateContent()
        {
            #region

            // DataKeyNames="ID" and the detail button's Eval("ID") both expect the bound data to
            // have an ID column. The header checkbox passes 99 to SelectAll, and the same number
            // is the tabIndex of each row's chkSelected.
            myCode.Append(@"<asp:Content ID=""Content2"" ContentPlaceHolderID=""ContentPlaceHolder2"" runat=""Server"">
    <asp:GridView id=""grdvMessage"" runat=""server"" AutoGenerateColumns=""False"" BackColor=""#E7E7FF"" BorderStyle=""Ridge"" DataKeyNames=""ID"" Height=""5px"" width=""100%""  OnRowDataBound=""grdvMessage_RowDataBound"">
        <footerstyle backcolor=""#B5C7DE"" forecolor=""#4A3C8C"" />
        <columns>
            <asp:TemplateField>
                <HeaderTemplate>
                    <INPUT id=""chkAll"" onclick=""SelectAll(this, 99)"" type=""checkbox"" />
                </HeaderTemplate>
                <ItemStyle Width=""30px"" HorizontalAlign=""Center""></ItemStyle>
                <HeaderStyle HorizontalAlign=""Center""></HeaderStyle>
                <ItemTemplate>
                    <asp:CheckBox id=""chkSelected"" tabIndex=99 runat=""server"" type=""checkbox""></asp:CheckBox> 
                </ItemTemplate>
            </asp:TemplateField>");
            // Bound columns are placed between the checkbox column and the detail column, in the
            // order of myDt's rows.
            CreateGridCol();
            myCode.Append(@"    
            <asp:TemplateField HeaderText=""详细"">
                <ItemStyle Width=""30px"" HorizontalAlign=""Center""></ItemStyle>
                    <ItemTemplate>
                        <asp:ImageButton id=""imgbtnDetail"" runat=""server"" CommandArgument='<%# Eval(""ID"") %>'  SkinID=""btnDetail""></asp:ImageButton> 
                    </ItemTemplate>
            </asp:TemplateField>                                   
        </columns>
        <rowstyle backcolor=""White"" cssclass=""GridRow"" height=""5px"" horizontalalign=""Center"" />
        <selectedrowstyle backcolor=""#738A9C"" font-bold=""True"" forecolor=""#F7F7F7"" />
        <pagerstyle forecolor=""#4A3C8C"" horizontalalign=""Right"" />
        <headerstyle cssclass=""GridHeader"" font-bold=""True"" />
        <alternatingrowstyle backcolor=""#F7F7F7"" height=""5px"" />
    </asp:GridView>
</asp:Content>");
            #endregion
        }

        /// <summary>
        /// Adds one BoundField per row whose IsShow is set and not "0". Its return value is always
        /// empty; the output goes into myCode.
        /// </summary>
        public string CreateGridCol()
        {
            string strFiledName = string.Empty;
            string strFiledRemark = string.Empty;
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                // For example, IsShow "1" shows the column, while "0", an empty string or DBNull
                // hides it.
                if (myDt.Rows[i]["IsShow"] != DBNull.Value && myDt.Rows[i]["IsShow"].ToString() != string.Empty && myDt.Rows[i]["IsShow"].ToString() != "0")
                {
                    strFiledName = myDt.Rows[i]["字段名"].ToString();
                    strFiledRemark = myDt.Rows[i]["字段说明"].ToString();
                    // The field name serves as both DataField and SortExpression, and the field
                    // description becomes the header text.
                    myCode.Append(@"
                <asp:BoundField DataField=""" + strFiledName + @""" SortExpression=""" + strFiledName + @""" HeaderText=""" + strFiledRemark + @"""> <HeaderStyle HorizontalAlign=""Center"" Wrap=""False"" /> </asp:BoundField>");
                }
            }
            return string.Empty;
        }

        public void CreateContentCmd()
        {
            #region

            // The markup refers to btnDel_Click, btnExport_Click and, in the search form,
            // btnSearth_Click, so the code-behind class must define these handlers for the page to
            // compile. btnAdd has no OnClick here.
            myCode.Append(@"
<asp:Content ID=""Content3"" ContentPlaceHolderID=""Contentplaceholder3"" runat=""Server"">
    <table border=""0"" cellpadding=""0"" cellspacing=""0"">
        <tr>
            <td><asp:Button ID=""btnAdd"" runat=""server"" Text=""添加""  /></td>
            <td style=""width: 4px""></td>
            <td><asp:Button ID=""btnDel"" runat=""server"" Text=""删除"" OnClick=""btnDel_Click"" /></td>
            <td style=""width: 4px""></td>
            <td><asp:Button ID=""btnExport"" runat=""server"" Text=""EXCEL导出"" OnClick=""btnExport_Click"" SkinID=""button4""  /></td>
        </tr>
    </table>
</asp:Content>");
            #endregion
        }

        /// <summary>
        /// Writes a six-cell row: label, TextBox, 40px spacer, label, TextBox, then a final cell
        /// that holds either the search button or nothing. A null label is written as an empty
        /// string.
        /// </summary>
        public void CreateBeginDataRow(string paramField, string paramEnField, string paramField1, string paramEnField1, bool BottomRow)
        {
            myCode.Append(@"
        <tr>
            <td style=""width: 100px"">");
            myCode.Append(paramField ?? "");
            myCode.Append(@"</td>
            <td style=""width: 120px"">");
            // The TextBox ID is "txt" plus the field name; for example, an AREA field Age yields
            // txtAgeStart and txtAgeEnd.
            myCode.Append(@"<asp:TextBox ID=""txt" + paramEnField + @""" runat=""server"" width=""100%""></asp:TextBox></td>");
            myCode.Append(@"
            <td style=""width: 40px"">
            </td>
            <td style=""width: 100px"">");
            myCode.Append(paramField1 ?? "");
            myCode.Append(@"</td>
            <td style=""width: 120px"">");
            // An empty right-hand field, which is the padding from getFields, gets no TextBox.
            // That keeps blank cells from producing a control with the bare ID "txt".
            if (paramEnField1.Length > 0)
            {
                myCode.Append(@"<asp:TextBox ID=""txt" + paramEnField1 + @""" runat=""server"" width=""100%""></asp:TextBox>");
            }
            myCode.Append(@"</td>");
            // Both branches open the last cell, and the append after them closes it and the row.
            if (BottomRow)
            {
                myCode.Append(@"
            <td  style=""text-align: right"" ><asp:Button ID=""btnSearth"" runat=""server"" Text=""查询"" OnClick=""btnSearth_Click"" /> ");
            }
            else
            {
                myCode.Append(@"
            <td>");
            }
            myCode.Append(@"</td>
        </tr>");
        }
        /// <summary>
        /// Same six-cell layout as CreateBeginDataRow but without widths, since the first row
        /// already fixes them. Appending a null label adds nothing.
        /// </summary>
        public void CreateDataRow(string paramField, string paramEnField, string paramField1, string paramEnField1, bool BottomRow)
        {
            myCode.Append(@"
        <tr>
            <td >");
            myCode.Append(paramField);
            myCode.Append(@"</td>
            <td>");
            myCode.Append(@"<asp:TextBox ID=""txt" + paramEnField + @""" runat=""server"" width=""100%""></asp:TextBox></td>");
            myCode.Append(@"
            <td >
            </td>
            <td>");
            myCode.Append(paramField1);
            myCode.Append(@"</td>
            <td>");
            // getFields never supplies a null name here, because the padding field uses
            // string.Empty.
            if (paramEnField1.Length > 0)
            {
                myCode.Append(@"<asp:TextBox ID=""txt" + paramEnField1 + @""" runat=""server"" width=""100%""></asp:TextBox>");
            }
            myCode.Append(@"</td>");
            if (BottomRow)
            {
                myCode.Append(@"
            <td style=""text-align: right"" ><asp:Button ID=""btnSearth"" runat=""server"" Text=""查询"" OnClick=""btnSearth_Click"" /> ");
            }
            else
            {
                myCode.Append(@"
            <td>");
            }
            myCode.Append(@"</td>
        </tr>");
        }
        /// <summary>
        /// Writes a row of six empty cells, the same width as the data rows.
        /// </summary>
        public void CreateEmptyRow()
        {
            myCode.Append(@"
        <tr>
            <td>
            </td>
            <td>
            </td>
            <td>
            </td>
            <td>
            </td>
            <td>
            </td>
            <td>
            </td>
        </tr>");
        }
        public void SaveFile(StringBuilder paramContent, string paramFilePath)
        {
            // File.Create overwrites an existing file. The page is written as UTF-8.
            StreamWriter sw = new StreamWriter(File.Create(paramFilePath), Encoding.GetEncoding("utf-8"));
            // Close flushes the writer and closes the FileStream that File.Create opened.
            sw.Write(paramContent);
            sw.Close();
        }
    }
    /// <summary>
    /// One line of the search form, with a left field and a right field.
    /// </summary>
    public class RowFiled
    {
        /// <summary>
        /// Always holds exactly two fields, left and right, which Create reads as Fileds[0] and
        /// Fileds[1].
        /// </summary>
        public List<Filed> Fileds = new List<Filed>();
        public RowFiled(Filed Field1, Filed Field2)
        {
            this.Fileds.Add(Field1);
            this.Fileds.Add(Field2);
        }
    }
    /// <summary>
    /// FieldName becomes the suffix of the TextBox ID and Remark becomes the label. Both are empty
    /// for the padding field.
    /// </summary>
    public class Filed
    {
        public Filed(string paramFieldName, string paramRemark)
        {
            this.FieldName = paramFieldName;
            this.Remark = paramRemark;
        }
        public string FieldName = string.Empty;
        public string Remark = string.Empty;
    }
}

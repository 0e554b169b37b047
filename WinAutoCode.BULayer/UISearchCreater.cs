/*
 * Generates the code-behind C# text of a search page and saves it to a file. Create runs the
 * section emitters in a fixed order; each appends lines to the shared myCode builder through
 * getRowString, which indents by the shared deep counter and moves it on every exact "{" or "}"
 * line, so every section must stay brace-balanced. Rows of myDt drive the variable parts:
 * SearchType selects text boxes, search arguments and query-class constructor parameters, 字段名
 * names them, 字段说明 supplies export captions, and IsShow counts grid columns. The emitted text
 * refers to page controls and base-page members by fixed names.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.Common.BULayer;
using System.IO;

namespace WinAutoCode.BULayer
{
    /// <summary>
    /// 建立查询页面类
    /// </summary>
    public class UISearchCreater
    {
        /// <summary>
        /// Each row describes one field and is read by the columns SearchType, 字段名, 字段说明 and
        /// IsShow.
        /// </summary>
        private DataTable myDt = null;
        /// <summary>
        /// Current nesting depth, one tab per level; it starts at 0 and only getRowString changes
        /// it.
        /// </summary>
        private int deep;
        /// <summary>
        /// Holds the whole generated file; it is never cleared, so calling Create twice on one
        /// instance writes the page twice into one file.
        /// </summary>
        public StringBuilder myCode = new StringBuilder();
        public string ClassName = string.Empty;
        public string Namespace = string.Empty;
        SolutionManager mySolution = new SolutionManager();

        /// <summary>
        /// The generated namespace is paramSolution.NameSpace followed by ".UILayer".
        /// </summary>
        public UISearchCreater(DataTable paramDt, string paramTableName, string paramClassName, SolutionManager paramSolution)
        {
            myDt = paramDt;
            ClassName = paramClassName;
            Namespace = paramSolution.NameSpace;
            mySolution = paramSolution;
        }

        /// <summary>
        /// 创建页面
        /// </summary>
        public void Create()
        {
            // Order matters: CreatePageCodeVar opens the namespace and the page class, and every
            // later section up to CreateSetSort lands inside that class body.
            this.CreatePageCodeVar();
            this.CreatePageLoad();
            this.CreateAccessCheck();
            this.CreateInitGrid();
            this.CreateQueryData();
            this.CreatFaceInit();
            this.CreateBindGrid();
            this.CreateSetTrigger();
            this.RowDataBond();
            this.CreatebtnbtnSearth_Click();
            this.CreatebtnDel_Click();
            this.CreatebtnExport_Click();
            this.CreateSetSort();
            // Closes the page class; it is appended raw, so it gets no indent or line break and
            // deep stays unchanged.
            myCode.Append(@"}");
            // The query-data class is emitted after the page class but still inside the namespace.
            this.CreateQueryDataClass();
            // Closes the namespace.
            myCode.Append(@"}");

            // Example: ClassName "Order" saves to SaveDir + getUIDir("Order") + "UIOrder" +
            // SearchClassName + ".aspx.cs", while the class inside is named UIOrder.
            SaveFile(myCode, mySolution.SaveDir + mySolution.getUIDir(ClassName) + "UI" + ClassName + mySolution.SearchClassName + ".aspx.cs");
        }

        #region private string getRowString(string Content)
        /// <summary>
        /// 重起新行并加上位置
        /// </summary>
        /// <returns></returns>
        private string getRowString(string Content)
        {
            string myString = string.Empty;
            // The brace is written at the current depth and deep then grows, so the lines after it
            // get one more tab.
            if (Content == "{")
            {
                myString = getlocation() + Content + "\r\n";
                deep++;
            }
            else if (Content == "}")
            {
                // Decrementing before writing lines the closing brace up with its opener: a "{"
                // written at depth 1 leaves deep at 2, and the matching "}" drops it back to 1 and
                // gets one tab.
                deep--;
                myString = getlocation() + Content + "\r\n";
            }
            else if (Content == "")
            {
                // Produces a blank line that still carries the current tabs.
                myString = getlocation() + "\r\n";
            }
            else
            {
                // Only the exact strings "{" and "}" change depth, so "{ }" or a line ending in a
                // brace counts as plain text.
                myString = getlocation() + Content + "\r\n";
            }
            return myString;
        }

        #endregion

        #region private string getlocation()

        /// <summary>
        /// 获得文本的位置
        /// </summary>
        /// <returns></returns>
        private string getlocation()
        {
            string location = "";
            // Builds one tab per level; a depth of 0 or less gives an empty prefix.
            for (int i = 0; i < deep; i++)
            {
                location += "\t";
            }
            return location;
        }

        #endregion

        /// <summary>
        /// using 导入要引用的名字空间及类
        /// </summary>
        public void CreatePageCodeVar()
        {
            // The verbatim block is written with its own line breaks and no indent from deep; it
            // ends in trailing spaces with no line break, and the getRowString("") that follows
            // ends that line.
            myCode.Append(@"using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
                            ");

            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("namespace " + this.Namespace + ".UILayer"));
            // deep goes from 0 to 1 for the namespace body.
            myCode.Append(this.getRowString("{"));
            // These using directives are emitted inside the namespace, after the framework usings
            // above.
            myCode.Append(this.getRowString("using MinoDex.UILayer.Common;"));
            myCode.Append(this.getRowString("using MinoDex.SubstrateLayer.DALayer;"));
            myCode.Append(this.getRowString("using MinoDex.Common.BULayer;"));
            myCode.Append(this.getRowString("using " + this.Namespace + ".BULayer;"));
            myCode.Append(this.getRowString("using " + this.Namespace + ".BULayer.Schema;"));
            myCode.Append(this.getRowString(""));
            // The page class is named "UI" plus ClassName and derives from BasePage and
            // ISearchPage.
            myCode.Append(this.getRowString("public partial class UI" + this.ClassName + " : BasePage, ISearchPage"));
            // deep goes to 2 here and stays there for every class member emitted until Create
            // appends the raw closing brace.
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("#region 页面权限"));
            // The same page-code literal is emitted for every page; the generated CheckAccess
            // passes it to CheckPageAccess.
            myCode.Append(this.getRowString("public string PageCode = \"001001006\";"));
            myCode.Append(this.getRowString("#endregion"));
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("public " + this.ClassName + "QueryData myQueryData"));
            myCode.Append(this.getRowString("{"));
            // The generated property keeps the query object in Session under ClassName +
            // "QueryData", for example "OrderQueryData", so it lasts across requests in the
            // session.
            myCode.Append(this.getRowString("get { return Session[\"" + this.ClassName + "QueryData\"] != null ? (" + this.ClassName + "QueryData)Session[\"" + this.ClassName + "QueryData\"] : null; }"));
            myCode.Append(this.getRowString("set"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("Session[\"" + ClassName + "QueryData\"] = value;"));
            myCode.Append(this.getRowString("}"));
            myCode.Append(this.getRowString("}"));
        }

        /// <summary>
        /// 创建页面加载快
        /// </summary>
        public void CreatePageLoad()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("protected void Page_Load(object sender, EventArgs e)"));
            myCode.Append(this.getRowString("{"));
            // The generated Page_Load restores the query and checks access only on the first
            // request, not on postbacks.
            myCode.Append(this.getRowString("if (!IsPostBack)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("this.GetQueryData();"));
            myCode.Append(this.getRowString("this.CheckAccess();"));
            myCode.Append(this.getRowString("}"));
            myCode.Append(this.getRowString("}"));
        }

        #region public void CreateInitGrid()
        /// <summary>
        /// 创建初实化GRID
        /// </summary>
        public void CreateInitGrid()
        {
            myCode.Append(this.getRowString(""));

            myCode.Append(this.getRowString("public void IniGrid()"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("//throw new Exception(\"The method or operation is not implemented.\");"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        #region public void CreateQueryData()
        /// <summary>
        /// 创建取得查询数据
        /// </summary>
        public void CreateQueryData()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("public void GetQueryData()"));
            myCode.Append(this.getRowString("{"));
            // The generated GetQueryData restores state only when the request carries IsPageBack
            // and a saved query exists in Session.
            myCode.Append(this.getRowString("if (Request[\"IsPageBack\"] != null)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("if (this.myQueryData != null)"));
            myCode.Append(this.getRowString("{"));
            // Rows whose SearchType is DBNull or empty get no text box line.
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                if (myDt.Rows[i]["SearchType"] != System.DBNull.Value && System.Convert.ToString(myDt.Rows[i]["SearchType"]) != string.Empty)
                {
                    // Example: an AREA field "Price" restores txtPriceStart and txtPriceEnd from
                    // PriceStart and PriceEnd, while any other non-empty type such as field "Name"
                    // restores only txtName from Name.
                    if (myDt.Rows[i]["SearchType"].ToString() == "AREA")
                    {
                        myCode.Append(this.getRowString("this.txt" + myDt.Rows[i]["字段名"].ToString() + "Start.Text = this.myQueryData." + myDt.Rows[i]["字段名"].ToString() + "Start;"));
                        myCode.Append(this.getRowString("this.txt" + myDt.Rows[i]["字段名"].ToString() + "End.Text = this.myQueryData." + myDt.Rows[i]["字段名"].ToString() + "End;"));
                    }
                    else
                    {
                        myCode.Append(this.getRowString("this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text = this.myQueryData." + myDt.Rows[i]["字段名"].ToString() + ";"));
                    }
                }
            }
            // Restores the saved paging and then rebinds the grid at that page.
            myCode.Append(this.getRowString("this.Master.PageIndex = this.myQueryData.PageIndex;"));
            myCode.Append(this.getRowString("this.Master.PageSize = this.myQueryData.PageSize;"));
            myCode.Append(this.getRowString("this.BindGrid(this.myQueryData.PageIndex, this.myQueryData.PageSize);"));
            myCode.Append(this.getRowString("}"));
            myCode.Append(this.getRowString("}"));
            // These three braces close the inner if, the outer if and the method, which brings
            // deep back to 2.
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        #region public void CreateAccessCheck()
        /// <summary>
        /// 创建检查权限
        /// </summary>
        public void CreateAccessCheck()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("#region public void CheckAccess() 检查权限"));
            myCode.Append(this.getRowString("/// <summary>"));
            myCode.Append(this.getRowString("/// 检查权限"));
            myCode.Append(this.getRowString("/// </summary>"));
            myCode.Append(this.getRowString("public void CheckAccess()"));
            myCode.Append(this.getRowString("{"));
            // The generated method passes the PageCode field to the base page's access check.
            myCode.Append(this.getRowString("base.CheckPageAccess(this.PageCode);"));
            myCode.Append(this.getRowString("}"));
            myCode.Append(this.getRowString("#endregion"));
        }

        #endregion

        #region public void CreateBindGrid()
        /// <summary>
        /// 创建绑定GRID
        /// </summary>
        public void CreateBindGrid()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("public void BindGrid(int paramPageIndex, int paramPageSize)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString(ClassName + "Manager my" + ClassName + " = new " + ClassName + "Manager();"));
            // The generated BindGrid searches with the query object held in Session.
            myCode.Append(this.getRowString("DataSet myDs = my" + ClassName + ".Search(null, this.myQueryData);"));
            myCode.Append(this.getRowString("this.Master.BindData(this.grdvMessage, myDs.Tables[0].DefaultView);"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        #region public void CreatFaceInit()
        /// <summary>
        /// 创建初实化页面
        /// </summary>
        public void CreatFaceInit()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("#region public void Face_Init() 初实化页面"));
            myCode.Append(this.getRowString("/// <summary>"));
            myCode.Append(this.getRowString("/// 初实化页面"));
            myCode.Append(this.getRowString("/// </summary>"));
            myCode.Append(this.getRowString("public void Face_Init()"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("this.Master.SetTitle(\"大类 > 小类\");"));
            // In the generated page, btnDel runs CheckSelect before posting back, and btnAdd calls
            // ShowDetail('') and returns false to cancel its postback.
            myCode.Append(this.getRowString("this.btnDel.Attributes.Add(\"onclick\", \"return CheckSelect(this,99);\");"));
            myCode.Append(this.getRowString("this.btnAdd.Attributes.Add(\"onclick\", \"ShowDetail('');return false;\");"));
            myCode.Append(this.getRowString("}"));
            myCode.Append(this.getRowString("#endregion"));

        }

        #endregion

        #region public void CreateSetTrigger()
        /// <summary>
        /// 创建设置触发部件
        /// </summary>
        public void CreateSetTrigger()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("public void SetTrigger()"));
            myCode.Append(this.getRowString("{"));
            // Each button is registered with the master page by its UniqueID.
            myCode.Append(this.getRowString("this.Master.SetTrigger(this.btnSearth.UniqueID, this.Page);"));
            myCode.Append(this.getRowString("this.Master.SetTrigger(this.btnAdd.UniqueID, this.Page);"));
            myCode.Append(this.getRowString("this.Master.SetTrigger(this.btnDel.UniqueID, this.Page);"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        public int getShowColumnCount()
        {
            int ColCount = 0;
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                // A row counts only when IsShow is non-null, non-empty and not "0"; for example,
                // the values "1", "", "0", DBNull and "1" count 2.
                if (myDt.Rows[i]["IsShow"] != System.DBNull.Value && myDt.Rows[i]["IsShow"].ToString() != string.Empty && myDt.Rows[i]["IsShow"].ToString() != "0")
                {
                    ColCount += 1;
                }
            }
            return ColCount;
        }
        #region public void RowDataBond()
        /// <summary>
        /// 创建绑定事件 grdvMessage_RowDataBound
        /// </summary>
        public void RowDataBond()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("protected void grdvMessage_RowDataBound(object sender, GridViewRowEventArgs e)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("if (e.Row.RowType == DataControlRowType.DataRow)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("DataRowView myDrv = (DataRowView)e.Row.DataItem;"));
            // The cell index is the shown-column count plus one, for example Cells[4] for 3 shown
            // columns; FindControl searches only that cell, so the index must match where the grid
            // markup puts imgbtnDetail.
            myCode.Append(this.getRowString("ImageButton mybtn = (ImageButton)e.Row.Cells[" + System.Convert.ToString(this.getShowColumnCount() + 1) + "].FindControl(\"imgbtnDetail\");"));
            // The generated handler sends the browser to UI<ClassName>Edit.aspx with the row's ID
            // column, so the search result must contain an ID column.
            myCode.Append(this.getRowString("mybtn.Attributes.Add(\"onclick\", \"window.location.href='UI" + ClassName + "Edit.aspx?ID=\" + myDrv[\"ID\"].ToString() + \"'\");"));
            myCode.Append(this.getRowString("}"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        #region public void CreatebtnDel_Click()
        /// <summary>
        /// 创建删除事件
        /// </summary>
        public void CreatebtnDel_Click()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString("protected void btnDel_Click(object sender, EventArgs e)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("//在数据库级分页时开启"));
            myCode.Append(this.getRowString("//this.Master.ClearSort();"));
            // The generated handler collects the ids of the selected grid rows and passes them to
            // the manager's BatchLogicDel.
            myCode.Append(this.getRowString("ArrayList Ids = base.GetSelectedIds(this.grdvMessage);"));
            myCode.Append(this.getRowString(ClassName + "Manager my" + ClassName + " = new " + ClassName + "Manager();"));
            myCode.Append(this.getRowString("my" + ClassName + ".BatchLogicDel(null, Ids);"));
            // Rebinds at page 1 with size 10, the same defaults the generated QueryData class
            // uses.
            myCode.Append(this.getRowString("this.BindGrid(1, 10);"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        #region CreatebtnbtnSearth_Click()
        /// <summary>
        /// 创建搜索
        /// </summary>
        public void CreatebtnbtnSearth_Click()
        {
            myCode.Append(this.getRowString(""));
            string SearchParam = string.Empty;
            // Uses the same row filter and order as CreateQueryDataClass, so these arguments line
            // up with that constructor's parameters.
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                if (myDt.Rows[i]["SearchType"] != System.DBNull.Value && System.Convert.ToString(myDt.Rows[i]["SearchType"]) != string.Empty)
                {
                    if (myDt.Rows[i]["SearchType"].ToString() == "AREA")
                    {
                        // Example: an AREA field "Price" adds
                        // this.txtPriceStart.Text.Trim(),this.txtPriceEnd.Text.Trim(), to the
                        // list.
                        SearchParam = SearchParam + "this.txt" + myDt.Rows[i]["字段名"].ToString() + "Start.Text.Trim(),";
                        SearchParam = SearchParam + "this.txt" + myDt.Rows[i]["字段名"].ToString() + "End.Text.Trim(),";
                    }
                    else
                    {
                        SearchParam = SearchParam + "this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text.Trim(),";
                    }
                }
            }
            if (SearchParam.Length > 0)
            {
                // Drops the trailing comma; with no searchable field, the call uses the
                // parameterless constructor.
                SearchParam = SearchParam.Substring(0, SearchParam.Length - 1);
            }
            myCode.Append(this.getRowString("protected void btnSearth_Click(object sender, EventArgs e)"));
            myCode.Append(this.getRowString("{"));
            // The new query object replaces the one held in Session before the grid rebinds.
            myCode.Append(this.getRowString("this.myQueryData = new " + ClassName + "QueryData(" + SearchParam + ");"));
            myCode.Append(this.getRowString("this.BindGrid(1, 10);"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        #region CreatebtnExport_Click()
        /// <summary>
        /// 创建导出
        /// </summary>
        public void CreatebtnExport_Click()
        {
            myCode.Append(this.getRowString(""));
            myCode.Append(this.getRowString(" protected void btnExport_Click(object sender, EventArgs e)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString(this.ClassName + "Manager my" + this.ClassName + " = new " + this.ClassName + "Manager();"));
            myCode.Append(this.getRowString("DataSet myDs = my" + this.ClassName + ".Search(null,this.myQueryData);"));
            // With an empty result, the generated handler shows an alert and exports nothing.
            myCode.Append(this.getRowString("if (myDs.Tables[0].Rows.Count <= 0)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("this.Alert(\"没有数据！\", \"提示\");"));
            myCode.Append(this.getRowString("return;"));
            myCode.Append(this.getRowString("}"));
            myCode.Append(this.getRowString("for (int i = 0; i < myDs.Tables[0].Columns.Count; i++)"));
            myCode.Append(this.getRowString("{"));
            // Clearing every caption first leaves descriptive captions only on searchable fields.
            myCode.Append(this.getRowString("myDs.Tables[0].Columns[i].Caption = \"\";"));
            myCode.Append(this.getRowString("}"));
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                if (myDt.Rows[i]["SearchType"] != System.DBNull.Value && System.Convert.ToString(myDt.Rows[i]["SearchType"]) != string.Empty)
                {
                    // The caption comes from 字段说明; the content ends with its own \r\n, so each
                    // caption line is followed by a blank line.
                    myCode.Append(this.getRowString("myDs.Tables[0].Columns[\"" + myDt.Rows[i]["字段名"].ToString() + "\"].Caption = \"" + myDt.Rows[i]["字段说明"].ToString() + "\";\r\n"));
                }
            }
            myCode.Append(this.getRowString("myDs.AcceptChanges();"));
            myCode.Append(this.getRowString("string Path = AppDomain.CurrentDomain.BaseDirectory;"));
            // A GUID in the file name gives each export its own file name.
            myCode.Append(this.getRowString("string FileName = \"" + this.ClassName + "\" + Guid.NewGuid().ToString(); "));
            myCode.Append(this.getRowString("string outFile = Path + \"\\\\Export\\\\\" + FileName + \".xls\";"));
            myCode.Append(this.getRowString("ExportExcel myExcel = new ExportExcel();"));
            myCode.Append(this.getRowString("myExcel.ExportExcelData(Path, FileName, myDs);"));
            myCode.Append(this.getRowString("this.Master.JsWrite(this.DownLoadFile(outFile), \"DownLoadFile\");"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        #region CreateSetSort()
        /// <summary>
        /// 创建设置排序
        /// </summary>
        public void CreateSetSort()
        {
            myCode.Append(this.getRowString(""));
            // The generated SetSort body holds only comments, so sorting does nothing there.
            myCode.Append(this.getRowString("public void SetSort(string SortField, string SortDir)"));
            myCode.Append(this.getRowString("{"));
            myCode.Append(this.getRowString("//用数据库级分页就开启这两行"));
            myCode.Append(this.getRowString("//this.myQueryData.SortField = SortField;"));
            myCode.Append(this.getRowString("//this.myQueryData.SortDir = SortDir;"));
            myCode.Append(this.getRowString("}"));
        }

        #endregion

        /// <summary>
        /// 生成一个容器用来查询条件的类
        /// </summary>
        public void CreateQueryDataClass()
        {
            myCode.Append(this.getRowString(""));
            // Params declares the constructor parameters and ParentPatams forwards them to the
            // base constructor in the same order.
            string Params = string.Empty;
            string ParentPatams = string.Empty;
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                if (myDt.Rows[i]["SearchType"] != System.DBNull.Value && System.Convert.ToString(myDt.Rows[i]["SearchType"]) != string.Empty)
                {
                    if (myDt.Rows[i]["SearchType"].ToString() == "AREA")
                    {
                        // Example: an AREA field "Price" adds string paramPriceStart,string
                        // paramPriceEnd, to Params and paramPriceStart,paramPriceEnd, to
                        // ParentPatams.
                        Params = Params + "string param" + myDt.Rows[i]["字段名"].ToString() + "Start,";
                        Params = Params + "string param" + myDt.Rows[i]["字段名"].ToString() + "End,";

                        ParentPatams = ParentPatams + "param" + myDt.Rows[i]["字段名"].ToString() + "Start,";
                        ParentPatams = ParentPatams + "param" + myDt.Rows[i]["字段名"].ToString() + "End,";
                    }
                    else
                    {
                        Params = Params + "string param" + myDt.Rows[i]["字段名"].ToString() + ",";
                        ParentPatams = ParentPatams + "param" + myDt.Rows[i]["字段名"].ToString() + ",";
                    }
                }
            }
            if (Params.Length > 0)
            {
                // Both lists drop their trailing comma; they are empty together when no row has a
                // SearchType.
                Params = Params.Substring(0, Params.Length - 1);
            }
            if (ParentPatams.Length > 0)
            {
                ParentPatams = ParentPatams.Substring(0, ParentPatams.Length - 1);
            }
            // The class derives from ClassName + "Query", whose constructor must accept these
            // strings in this order.
            myCode.Append(this.getRowString(" public class " + this.ClassName + "QueryData : " + this.ClassName + "Query"));
            myCode.Append(this.getRowString("{"));
            // These defaults are what the generated GetQueryData reads back as page index and page
            // size.
            myCode.Append(this.getRowString("public int PageIndex = 1;"));
            myCode.Append(this.getRowString("public int PageSize = 10;"));
            myCode.Append(this.getRowString("public " + this.ClassName + "QueryData()"));
            // "{ }" is not exactly "{", so the empty body stays on one line and deep is unchanged.
            myCode.Append(this.getRowString("{ }"));
            // With no searchable field the constructor above is the only one.
            if (Params.Length > 0)
            {
                // Example: fields Name and Price (AREA) give OrderQueryData(string
                // paramName,string paramPriceStart,string paramPriceEnd) for ClassName "Order".
                myCode.Append(this.getRowString("public " + this.ClassName + "QueryData(" + Params + ")"));
                myCode.Append(this.getRowString(": base(" + ParentPatams + ")"));
                myCode.Append(this.getRowString("{ }"));
            }
            // Closes the query-data class; the namespace brace follows in Create.
            myCode.Append(this.getRowString("}"));
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="paramContent"></param>
        /// <param name="paramFilePath"></param>
        public void SaveFile(StringBuilder paramContent, string paramFilePath)
        {
            // File.Create truncates any existing file, the text is written as UTF-8, and Close
            // flushes it.
            StreamWriter objWriter = new StreamWriter(System.IO.File.Create(paramFilePath), System.Text.Encoding.GetEncoding("utf-8"));
            objWriter.Write(paramContent);
            objWriter.Close();
        }
    }
}

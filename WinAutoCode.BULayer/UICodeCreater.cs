/*
 * Generates the C# code-behind of an ASP.NET edit page from a table of column settings and writes
 * it to disk. The constructor takes the primary key name from the full table and then keeps only
 * the rows marked editable. Create calls the Create methods in a fixed order, and each appends
 * text to the shared myCode buffer through getRowString, which indents by the shared deep counter.
 * The body of PrePageLoad is built by getEmptyMember and then getNumberMember, which number slots
 * in a generated Value array and build a client-side CheckInput script. SaveFile writes the
 * finished buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;

namespace WinAutoCode.BULayer
{
    public class UICodeCreater
    {

        /// <summary>
        /// Column settings, one row per field. After the constructor it holds only the rows whose
        /// IsEdit is set, and every generated member loops over these rows in table order.
        /// </summary>
        private DataTable myDt;

        /// <summary>
        /// Current indent level in tabs. Only getRowString changes it, so the { and } lines across
        /// all Create methods must balance for later lines to indent correctly.
        /// </summary>
        private int deep;

        /// <summary>
        /// Accumulates the whole generated file. Nothing here clears it, so calling Create a second
        /// time appends a second copy before saving.
        /// </summary>
        public StringBuilder myCode = new StringBuilder();

        /// <summary>
        /// Stem for generated names: the page class UI&lt;ClassName&gt;Edit, the business type
        /// &lt;ClassName&gt;Manager, and variables such as my&lt;ClassName&gt;.
        /// </summary>
        public string ClassName = string.Empty;

        /// <summary>
        /// Name of the primary-key column; the generated GetParam reads the request value of this
        /// name into ID.
        /// </summary>
        public string IdField = string.Empty;

        /// <summary>
        /// The generated page goes in this namespace plus .UILayer and imports its .BULayer and
        /// .BULayer.Schema namespaces.
        /// </summary>
        public string Namespace = string.Empty;


        /// <summary>
        /// The constructor replaces this with its argument, which supplies the output folder and
        /// the file-name parts used by Create.
        /// </summary>
        private SolutionManager mySolution = new SolutionManager();

        /// <summary>
        /// Order matters here: getKeyField runs on the unfiltered table, so the key is found even
        /// when its row has IsEdit off and is removed next. Namespace is read from paramSolution
        /// because mySolution is still the default instance at that point.
        /// </summary>
        public UICodeCreater(DataTable paramDt,string paramTableName,string paramClassName,SolutionManager paramSolution)
        {
            myDt = paramDt;
            ClassName = paramClassName;
            Namespace = paramSolution.NameSpace;
            IdField = getKeyField();
            myDt = RemoveNoEditRow(myDt);
            mySolution = paramSolution;
        }

        /// <summary>
        /// Works on a copy so the caller's table is untouched, and walks backward so removing row i
        /// doesn't shift rows not yet visited. A row is dropped when IsEdit is DBNull or the text
        /// "0", so any other value, such as "1" or "True", keeps it.
        /// </summary>
        public DataTable RemoveNoEditRow(DataTable myDt)
        {
            DataTable myReturn = myDt.Copy();
            for(int i = myReturn.Rows.Count - 1;i >= 0;i --)
            {
                if (myReturn.Rows[i]["IsEdit"] == DBNull.Value || myReturn.Rows[i]["IsEdit"].ToString() == "0")
                {
                    myReturn.Rows.Remove(myReturn.Rows[i]);
                }
            }
            return myReturn;
        }

        /// <summary>
        /// 获取主键
        /// </summary>
        public string getKeyField()
        {
            // Returns the 字段名 of the first row whose DBType is exactly "PrimaryKey". When no row
            // matches it returns the empty string, which then becomes the request key in the
            // generated GetParam.
            for (int i = 0; i < myDt.Rows.Count; i ++)
            {
                if (myDt.Rows[i]["DBType"].ToString() == "PrimaryKey")
                {
                    return myDt.Rows[i]["字段名"].ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns one output line made of the current indent tabs, the content and CRLF. Only
        /// content exactly "{" or "}" moves the depth: "{" raises it after writing and "}" lowers
        /// it before, so both braces of a pair sit at the outer level. Lines such as "get { ... }"
        /// leave the depth unchanged.
        /// </summary>
        private string getRowString(string Content)
        {
            string Text = string.Empty;
            if (Content == "{")
            {
                Text = getlocation() + Content + "\r\n";
                deep ++;
            }
            else if (Content == "}")
            {
                deep --;
                Text = getlocation() + Content + "\r\n";
            }
            else if (Content == "")
            {
                // An empty line still carries the indent tabs.
                Text = getlocation() + "\r\n";
            }
            else
            {
                Text = getlocation() + Content + "\r\n";
            }
            return Text;
        }

        /// <summary>
        /// A depth of zero or below gives no tabs.
        /// </summary>
        private string getlocation()
        {
            string Text = "";
            for (int i = 0; i < deep; i++)
            {
                Text += "\t";
            }
            return Text;
        }

        /// <summary>
        /// 创建内容
        /// </summary>
        public void Create()
        {
            // Each step appends in turn, so this call order is the member order in the generated
            // file.
            CreatePageCodeVar();
            CreatePageLoad();
            CreateAccessCheck();
            CreatePreLoad();
            CreatFaceInit();
            CreateGetParam();
            CreateSetPageValue();
            CreateGetPageValue();
            CreateCheck();
            CreateClear();
            CreatebtnCancel_Click();
            CreatebtnConfirm_Click();
            // Closes the class and namespace braces opened in CreatePageCodeVar. It is appended
            // raw, so deep stays at 2 and no newline follows.
            myCode.Append("}}");
            // The file name is built as SaveDir + getUIDir(ClassName) + "UI" + ClassName +
            // EditClassName + ".aspx.cs".
            SaveFile(myCode, mySolution.SaveDir + mySolution.getUIDir(ClassName) + "UI" +ClassName + mySolution.EditClassName + ".aspx.cs");
        }

        /// <summary>
        /// 页面变量
        /// </summary>
        public void CreatePageCodeVar()
        {
            // The using header is appended raw, outside getRowString, so it is never indented.
            myCode.Append("using System;\r\nusing System.Data;\r\nusing System.Configuration;\r\nusing System.Collections;\r\nusing System.Web;\r\nusing System.Web.Security;\r\nusing System.Web.UI;\r\nusing System.Web.UI.WebControls;\r\nusing System.Web.UI.WebControls.WebParts;\r\nusing System.Web.UI.HtmlControls;\r\n" +
                "                            \r\n");
            // Opens the namespace and then the class, leaving deep at 2; the project usings land
            // inside the namespace.
            myCode.Append(
               getRowString("namespace "+Namespace+".UILayer")+
               getRowString("{")+
               getRowString("using MinoDex.UILayer.Common;") +
               getRowString("using MinoDex.SubstrateLayer.DALayer;")+
               getRowString("using MinoDex.Common.BULayer;")+
               getRowString("using " + Namespace + ".BULayer;")+
               getRowString("using " + Namespace + ".BULayer.Schema;") +
               getRowString("")+
               getRowString("public partial class UI"+ClassName+ "Edit : BasePage, IEditPage") +
               getRowString("{")
               );
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region 页面权限"));
            myCode.Append(getRowString("public string PageCode = \"001001006\";"));
            myCode.Append(getRowString("#endregion"));
            // The generated ID keeps the record key in ViewState so it survives postbacks. An
            // absent entry reads as empty, and the generated save handler then saves a new record.
            myCode.Append(getRowString("public string ID  "));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("get { return ViewState[\"ID\"] != null ? ViewState[\"ID\"].ToString() : string.Empty; }"));
            myCode.Append(getRowString("set"));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("ViewState[\"ID\"] = value;"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("}"));
        }

        /// <summary>
        /// 创建 Page_Load
        /// </summary>
        public void CreatePageLoad()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("protected void Page_Load(object sender, EventArgs e)"));
            myCode.Append(getRowString("{"));
            // In the generated page, PrePageLoad runs on every request, so the client CheckInput
            // script is always registered; the other three calls run only on the first load.
            myCode.Append(getRowString("this.PrePageLoad();"));
            myCode.Append(getRowString("if (!IsPostBack)"));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("this.Face_Init();"));
            myCode.Append(getRowString("this.GetParam();"));
            myCode.Append(getRowString("this.CheckAccess();"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("}"));
        }

        /// <summary>
        /// 创建 CheckAccess
        /// </summary>
        public void CreateAccessCheck()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region public void CheckAccess() 检查权限"));
            myCode.Append(getRowString("/// <summary>"));
            myCode.Append(getRowString("/// 检查权限"));
            myCode.Append(getRowString("/// </summary>"));
            myCode.Append(getRowString("public void CheckAccess()"));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("base.CheckPageAccess(this.PageCode);"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("#endregion"));
        }

        /// <summary>
        /// 创建 Page_PreLoad
        /// </summary>
        public void CreatePreLoad()
        {
           myCode.Append(getRowString(""));
           myCode.Append(getRowString("#region public void PrePageLoad() 页面加载前"));
           myCode.Append(getRowString("/// <summary>"));
           myCode.Append(getRowString("/// 页面加载前"));
           myCode.Append(getRowString("/// </summary>"));
           myCode.Append(getRowString("public void PrePageLoad()"));
           myCode.Append(getRowString("{"));
           // The generated Value array receives a client ID and a description for each check, and
           // later serves as the argument list of string.Format.
           myCode.Append(getRowString("object[] Value = new object[100];"));
           myCode.Append(getRowString(""));

           // Appends the Value assignments, the opening of the generated temp string and one
           // script check per field; the next lines finish that string.
           getEmptyMember(0);
           
           // Ends the generated concatenation. In the Format string, doubled braces become single
           // literal braces and {n} markers become Value entries.
           myCode.Append(getRowString("+ \" return true; \\r\\n\""));
           myCode.Append(getRowString("+ \" }}\";"));
           // For example, a check written as CheckEmpty('{0}', '{1}') becomes CheckEmpty('<client
           // id>', '<description>') once Format fills it from Value[0] and Value[1].
           myCode.Append(getRowString("base.JsWrite(string.Format(temp, Value), \"CheckInput\");"));
           myCode.Append(getRowString("}"));
           myCode.Append(getRowString("#endregion"));
        }

        /// <summary>
        /// 创建 FaceInit
        /// </summary>
        public void CreatFaceInit()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region public void Face_Init() 初实化页面"));
            myCode.Append(getRowString("/// <summary>"));
            myCode.Append(getRowString("/// 初实化页面"));
            myCode.Append(getRowString("/// </summary>"));
            myCode.Append(getRowString("public void Face_Init()"));
            myCode.Append(getRowString("{"));
            // Ties the confirm button to the client CheckInput function built in PrePageLoad; when
            // that function returns false, the browser cancels the postback.
            myCode.Append(getRowString("this.btnConfirm.Attributes.Add(\"onclick\", \"return CheckInput();\");"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("#endregion"));
        }

        /// <summary>
        /// 创建取参数
        /// </summary>
        public void CreateGetParam()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region public void GetParam() 获取参数"));
            myCode.Append(getRowString("/// <summary>"));
            myCode.Append(getRowString("/// 获取参数"));
            myCode.Append(getRowString("/// </summary>"));
            myCode.Append(getRowString("public void GetParam()"));
            myCode.Append(getRowString("{"));
            // The generated page loads a record only when the request carries a non-empty value
            // named after the key column, such as ?ID=5 when IdField is ID.
            myCode.Append(getRowString("if (Request[\""+IdField+"\"] != null "+" && "+"Request[\""+IdField+"\"].ToString().Length > 0)"));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("this.ID = Request[\""+IdField+"\"].ToString();"));
            myCode.Append(getRowString(ClassName + "Manager my" + ClassName + " = new " + ClassName + "Manager();"));
            // Get is called with null and the key, and the loaded manager then fills the text
            // boxes.
            myCode.Append(getRowString("my" + ClassName + ".Get(null,ID);"));
            myCode.Append(getRowString("this.SetPageValue(my" + ClassName + ");"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("#endregion"));
        }


        /// <summary>
        /// 创建设置页面属性方法
        /// </summary>
        public void CreateSetPageValue()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region public void SetPageValue(" + ClassName + "Manager param" + ClassName + ") 获取页面数据"));
            myCode.Append(getRowString("/// <summary>"));
            myCode.Append(getRowString("/// 获取页面数据"));
            myCode.Append(getRowString("/// </summary>"));
            myCode.Append(getRowString("/// <param name=\"paramConsumeCodeManager\"></param>"));
            myCode.Append(getRowString("public void SetPageValue(" + ClassName + "Manager param" + ClassName + ") "));
            myCode.Append(getRowString("{"));
            // Writes one line per editable row, expecting a text box txt<field> on the page and a
            // property <field> on the manager.
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                myCode.Append(getRowString("this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text = param" + ClassName + "." + myDt.Rows[i]["字段名"].ToString() + ".ToString();"));
            }
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("#endregion"));
        }

        /// <summary>
        /// 创建取页面属性方法
        /// </summary>
        public void CreateGetPageValue()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region public " + ClassName + "Manager GetPageValue(" + ClassName + "Manager param" + ClassName + ") 获取页面数据  "));
            myCode.Append(getRowString("/// <summary>"));
            myCode.Append(getRowString("/// 获取页面数据"));
            myCode.Append(getRowString("/// </summary>"));
            myCode.Append(getRowString("/// <param name=\"paramConsumeCodeManager\"></param>"));
            myCode.Append(getRowString("public " + ClassName + "Manager GetPageValue(" + ClassName + "Manager param" + ClassName + ")"));
            myCode.Append(getRowString("{"));
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                // The type match ignores case. INT columns and the types the Data class makes
                // double (FLOAT, MONEY, NUMERIC) get a conversion; every other type is assigned as text.
                if (myDt.Rows[i]["类型"].ToString().ToUpper() == "INT")
                {
                    // In the generated page, Convert.ToInt32 throws on text that is not a number;
                    // an empty box (an optional field) gives 0.
                    myCode.Append(getRowString("param" + ClassName + "." + myDt.Rows[i]["字段名"].ToString() + " = this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text.Trim().Length > 0 ? Convert.ToInt32(this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text) : 0;"));
                }
                else if ("|FLOAT|MONEY|NUMERIC|".IndexOf("|" + myDt.Rows[i]["类型"].ToString().ToUpper() + "|") > -1)
                {
                    myCode.Append(getRowString("param" + ClassName + "." + myDt.Rows[i]["字段名"].ToString() + " = this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text.Trim().Length > 0 ? Convert.ToDouble(this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text) : 0;"));
                }
                else
                {
                    // Text is assigned untrimmed, and an empty box gives an empty string rather
                    // than a default value.
                    myCode.Append(getRowString("param" + ClassName + "." + myDt.Rows[i]["字段名"].ToString() + " = this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text;"));
                }
            }
            // Returns the same instance it was given, now holding the page values.
            myCode.Append(getRowString("return param" + ClassName + ";"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("#endregion"));
        }

        /// <summary>
        /// 生成检查输入格式
        /// </summary>
        public void CreateCheck()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region public bool CheckInput() 检查格式"));
            myCode.Append(getRowString("/// <summary>"));
            myCode.Append(getRowString("/// 检查格式"));
            myCode.Append(getRowString("/// </summary>"));
            myCode.Append(getRowString("/// <returns>布尔值</returns>"));
            myCode.Append(getRowString("public bool CheckInput()"));
            myCode.Append(getRowString("{"));
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                // A row gets a server check when IsNull is neither DBNull, "0" nor empty;
                // getEmptyMember uses the same test to pick the client checks.
                if (myDt.Rows[i]["IsNull"] != DBNull.Value && myDt.Rows[i]["IsNull"].ToString() != "0" && myDt.Rows[i]["IsNull"].ToString() != "")
                {
                    myCode.Append(getRowString("// " + myDt.Rows[i]["字段说明"].ToString()));
                    // Fields are tested in row order, and the first empty one returns false, so
                    // only that field is reported and focused.
                    myCode.Append(getRowString("if (this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text.Trim().Length == 0) "));
                    myCode.Append(getRowString("{"));
                    // The extra CRLF leaves a blank line after the Alert call in the output.
                    myCode.Append(getRowString("this.Alert(\"请输入 " + myDt.Rows[i]["字段说明"].ToString() + "!\", \"Check\");"+"\r\n"));
                    myCode.Append(getRowString("this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Focus();"));
                    myCode.Append(getRowString("return false;"));
                    myCode.Append(getRowString("}"));
                }
            }
            myCode.Append(getRowString("return true;"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("#endregion"));
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void CreateClear()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("#region public void Clear() 清空"));
            myCode.Append(getRowString("/// <summary>"));
            myCode.Append(getRowString("/// 清空"));
            myCode.Append(getRowString("/// </summary>"));
            myCode.Append(getRowString("public void Clear()"));
            myCode.Append(getRowString("{"));
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                // Every editable box is emptied, including the key field when its row was kept.
                myCode.Append(getRowString("this.txt" + myDt.Rows[i]["字段名"].ToString() + ".Text = string.Empty;"));
            }
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("#endregion"));
        }

        /// <summary>
        /// btnCancel_Click方法
        /// </summary>
        public void CreatebtnCancel_Click()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("protected void btnCancel_Click(object sender, EventArgs e)"));
            myCode.Append(getRowString("{"));
            // The cancel handler only writes a script through JsWrite that closes the browser
            // window.
            myCode.Append(getRowString("base.JsWrite(\"window.close();\", \"Close\");"));
            myCode.Append(getRowString("}"));
        }

        /// <summary>
        /// btnConfirm_Click方法
        /// </summary>
        public void CreatebtnConfirm_Click()
        {
            myCode.Append(getRowString(""));
            myCode.Append(getRowString("protected void btnConfirm_Click(object sender, EventArgs e)"));
            myCode.Append(getRowString("{"));
            // The server repeats the input check, so the check still holds when the client script
            // does not run.
            myCode.Append(getRowString("if (!this.CheckInput())"));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("return;"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString(ClassName + "Manager my" + ClassName + "= new " + ClassName + "Manager(); "));
            // With a stored ID the existing record is loaded first, so the page values overwrite
            // only the editable fields and Save acts on that record. Without an ID, a fresh
            // manager is saved.
            myCode.Append(getRowString("if(this.ID.Length > 0)"));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("my" + ClassName + ".Get(null, this.ID);"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("my" + ClassName + " = this.GetPageValue(my" + ClassName + ");"));
            myCode.Append(getRowString("try"));
            myCode.Append(getRowString("{"));
            myCode.Append(getRowString("my" + ClassName + ".Save(null);"));
            // Clear and the success alert follow Save inside the try, so they run only when Save
            // returns without throwing.
            myCode.Append(getRowString("this.Clear();"));
            myCode.Append(getRowString("this.Alert(\"保存成功\", \"Saved\");"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("catch (Exception myException)"));
            myCode.Append(getRowString("{"));
            // A failure is passed to ExceptionManager.Throw with OperatorID and an operation
            // label, and then a failure alert is shown.
            myCode.Append(getRowString("ExceptionManager.Throw(this.OperatorID, \"维护\", myException);"));
            myCode.Append(getRowString("this.Alert(\"保存失败,此次操作无效!\", \"Error\");"));
            myCode.Append(getRowString("}"));
            myCode.Append(getRowString("}"));
        }

        /// <summary>
        /// 生成数字字段的检查输入代码
        /// </summary>
        public void getNumberMember(string Define, string js, int Count)
        {
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                if (myDt.Rows[i]["类型"].ToString().ToUpper() == "INT" || myDt.Rows[i]["类型"].ToString().ToUpper() == "FLOAT")
                {
                    if (myDt.Rows[i]["IsNull"] != DBNull.Value && myDt.Rows[i]["IsNull"].ToString() != "0" && myDt.Rows[i]["IsNull"].ToString() != "")
                    {
                        // Each check takes two slots, myCount for the client ID and myCount+1 for
                        // the description, and the two increments advance Count by 2. For example,
                        // starting at Count 4, a required INT row uses Value[4] and Value[5] and
                        // leaves Count at 6.
                        int myCount = Count++;
                        Define += getRowString("Value[" + myCount + "] = txt" + myDt.Rows[i]["字段名"].ToString() + ".ClientID;");
                        Define += getRowString("Value[" + Convert.ToString(myCount + 1) + "] = \"" + myDt.Rows[i]["字段说明"].ToString() + "\";");
                        // CheckNumInput receives the type in upper case, INT or FLOAT; the doubled
                        // braces around the return survive string.Format as single braces.
                        js += getRowString(" +\"if(!CheckNumInput('{"+ Convert.ToString(myCount) +"}', '"+ myDt.Rows[i]["类型"].ToString().ToUpper() + "', '{"+ Convert.ToString(myCount+1) +"}')) \"") + getRowString("+ \"    {{  \\r\\n\"")+getRowString("+\"        return false; \\r\\n\"")+getRowString("+ \"}}\\r\\n\"");
                        Count++;
                    }
                }
            }
            // All Value assignments come before the temp string, so every slot is set by the time
            // Format runs.
            myCode.Append(Define);
            myCode.Append(getRowString("string temp = \"function CheckInput() \\r\\n\""));
            myCode.Append(getRowString("+ \"{{\\r\\n\""));
            myCode.Append(js);// 拼接Js
        }

        /// <summary>
        /// Collects an empty check for every required row, starting at slot Count, then passes the
        /// text and the next free slot to getNumberMember. For example, starting from 0, required
        /// rows Name (text) and Age (INT) use slots 0-1 and 2-3 here, and Age's number check gets
        /// slots 4-5, so a required number field is checked twice. With no required rows, both
        /// strings stay empty and the generated CheckInput just returns true.
        /// </summary>
        public void getEmptyMember(int Count)
        {
            string Define = string.Empty;
            string js = string.Empty;
            for (int i = 0; i < myDt.Rows.Count; i++)
            {
                if (myDt.Rows[i]["IsNull"] != DBNull.Value && myDt.Rows[i]["IsNull"].ToString() != "0" && myDt.Rows[i]["IsNull"].ToString() != "")
                {
                    int myCount = Count++;
                    Define += getRowString("Value[" + myCount + "] = txt" + myDt.Rows[i]["字段名"].ToString() + ".ClientID;");
                    Define += getRowString("Value[" + Convert.ToString(myCount + 1) + "] = \"" + myDt.Rows[i]["字段说明"].ToString() + "\";");
                    js +=  getRowString("+\"if(!CheckEmpty('{"+ Convert.ToString(myCount) +"}', '{"+ Convert.ToString(myCount+1) +"}')) \\r\\n\"")+ getRowString("+ \"    {{  \\r\\n\"") + getRowString("+ \"        return false; \\r\\n\"")+ getRowString("+\"}}\\r\\n\"");
                    Count++;
                }
            }
            getNumberMember(Define, js,Count);
        }


        /// <summary>
        /// 保存文件
        /// </summary>
        public void SaveFile(StringBuilder paramContent,string paramFilePath)
        {
            // File.Create makes or overwrites the file but needs its folder to exist; Close
            // flushes the writer and releases the file.
            StreamWriter myWrite = new StreamWriter(File.Create(paramFilePath), System.Text.Encoding.GetEncoding("utf-8"));
            myWrite.Write(paramContent);
            myWrite.Close();
        }
    }
}

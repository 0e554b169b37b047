/*
 * Generates the C# source of a business-layer manager class and its companion query class from a
 * table of searchable fields, then writes it to disk. Create starts a StringBuilder and
 * CreateHeader fills it with the banner, the usings, the namespace and both classes. To build the
 * body pieces, CreateHeader calls CreateSearch, CreateVar, CreateParam and CreateSetParam, and
 * SaveFile writes the result. Most emitted lines pass through getRowString, which reads and
 * updates the shared indentation depth, so the pieces must be produced in the order they appear in
 * the output. Each helper walks the rows of the copied search table, reading its "字段名" and
 * "SearchType" columns.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;

namespace WinAutoCode.BULayer
{
    public class CreateManagerClass
    {

        private string TableName = string.Empty;
        private string ClassName = string.Empty;
        /// <summary>
        /// Current indentation level, in tabs, for generated lines. It starts at 0, and every
        /// opening brace emitted here is matched by a closing one, so it is back at 0 when Create
        /// finishes.
        /// </summary>
        private int deep;
        /// <summary>
        /// The constructor replaces this instance. It supplies the namespace root, the output
        /// directory and parts of the file name.
        /// </summary>
        private SolutionManager mySolution = new SolutionManager();
        /// <summary>
        /// Generated code goes into the solution's namespace with ".BULayer" appended, and the same
        /// value prefixes the Data and Schema usings in the output.
        /// </summary>
        private string NameSpace { get { return mySolution.NameSpace + ".BULayer"; } }
        /// <summary>
        /// Each row describes one field. "字段名" gives the name used in generated identifiers, and
        /// "SearchType" picks the filter operator. Rows with a null or empty SearchType are
        /// selected in the query but not filtered on.
        /// </summary>
        private DataTable mySearch;

        public CreateManagerClass(string paramTableName, string paramClassName, DataTable paramSearch , SolutionManager paramSolution)
        {
            TableName = paramTableName;
            ClassName = paramClassName;
            if (paramSearch != null)
            {
                // The copy keeps later changes to the caller's table from altering the generated
                // output.
                mySearch = paramSearch.Copy();
            }
            else
            {
                // An empty table has no rows, so every loop is skipped. The query then selects "*"
                // with no filters, and the query class gets only its sort fields and a
                // parameterless constructor.
                mySearch = new DataTable();
            }
            mySolution = paramSolution;
        }

        public void Create()
        {
            System.Text.StringBuilder myContent = new System.Text.StringBuilder();
            //创建文件头
            CreateHeader(myContent);

            // Closes the namespace block opened in CreateHeader, which takes deep from 1 back to
            // 0.
            myContent.Append(getRowString("}"));
            // The file name is ClassName, or TableName when ClassName is empty, followed by the
            // solution's ManagerClassName and ".cs". It is placed under SaveDir plus whatever
            // getBUDir returns for ClassName.
            SaveFile(myContent, mySolution.SaveDir + mySolution.getBUDir(ClassName) + (ClassName.Length > 0 ? ClassName : TableName) + mySolution.ManagerClassName + ".cs");
        }

        /// <summary>
        /// Returns one generated line: tabs for the current depth, then the content, then CRLF. An
        /// opening brace is indented at the old depth before the depth increases, while a closing
        /// brace first lowers the depth so it lines up with its opener. For example, at depth 2,
        /// "{" yields two tabs, "{" and CRLF and leaves depth 3, and a following "}" drops back to
        /// 2 and also gets two tabs. Only a lone brace changes the depth.
        /// </summary>
        private string getRowString(string Content)
        {
            string strReturn = string.Empty;
            if (Content == "{")
            {
                strReturn = getlocation() + Content + "\r\n";
                deep++;
            }
            else if (Content == "}")
            {
                deep--;
                strReturn = getlocation() + Content + "\r\n";
            }
            else if (Content == "")
            {
                strReturn = getlocation() + "\r\n";
            }
            else
            {
                strReturn = getlocation() + Content + "\r\n";
            }

            return strReturn;
        }

        /// <summary>
        /// Builds one tab per depth level. When deep is 0 or below, the loop does not run and the
        /// result is empty.
        /// </summary>
        private string getlocation()
        {
            string myLocation = "";
            for (int i = 0; i < deep; i++)
            {
                myLocation += "\t";
            }
            return myLocation;
        }


        /// <summary>
        /// 创建文件头部信息
        /// </summary>
        /// <param name="paramContent"></param>
        public void CreateHeader(System.Text.StringBuilder paramContent)
        {
            paramContent.Append("/******************************************************************\r\n** Copyright (c) 2005 -2007 示例研发部\r\n** 创建人:\r\n** 创建日期:\r\n** 修改人:\r\n** 修改日期:\r\n** 描 述: \r\n** 版 本:1.0\r\n**----------------------------------------------------------------------------\r\n******************************************************************/");
            // Ends the banner's last line, which was appended without a line break, and the second
            // call adds a blank line.
            paramContent.Append(getRowString(""));
            paramContent.Append(getRowString(""));
            paramContent.Append(getRowString("using System;"));
            paramContent.Append(getRowString("using System.Collections;"));
            paramContent.Append(getRowString("using System.Collections.Generic;"));
            paramContent.Append(getRowString("using System.Data;"));
            paramContent.Append(getRowString("using System.Text;"));
            paramContent.Append(getRowString(""));
            if (NameSpace.Length > 0)
            {
                paramContent.Append(getRowString("namespace " + NameSpace));
            }
            else
            {
                paramContent.Append(getRowString("namespace MinoDex.BULayer"));
            }
            // Opens the namespace block, taking depth from 0 to 1, so the usings below are
            // indented inside it.
            paramContent.Append(getRowString("{"));
            paramContent.Append(getRowString("using " + NameSpace + ".Data;"));
            paramContent.Append(getRowString("using " + NameSpace + ".Schema;"));
            paramContent.Append(getRowString("using MinoDex.SubstrateLayer.BULayer;"));
            paramContent.Append(getRowString("using MinoDex.SubstrateLayer.DALayer;"));
            paramContent.Append(getRowString("using MinoDex.Common.BULayer;"));
            paramContent.Append(getRowString("using MinoDex.Common.BULayer.Schema;"));
            paramContent.Append(getRowString(""));
            paramContent.Append(getRowString("[Serializable()]"));
            // When ClassName is empty, the declarations, the Search body and the file name fall
            // back to TableName.
            if (ClassName.Length > 0)
            {
                paramContent.Append(getRowString("public class " + ClassName + "Manager : " + ClassName + "Data"));
            }
            else
            {
                paramContent.Append(getRowString("public class " + TableName + "Manager : " + TableName + "Data"));
            }
            // Opens the manager class at depth 2. The Search method's brace below takes depth to
            // 3.
            paramContent.Append(getRowString("{"));

            if (ClassName.Length > 0)
            {
                paramContent.Append(getRowString("public DataSet Search(BaseDBCon myBaseDBCon, " + ClassName + "Query QueryData)"));
            }
            else
            {
                paramContent.Append(getRowString("public DataSet Search(BaseDBCon myBaseDBCon, " + TableName + "Query QueryData)"));
            }
            paramContent.Append(getRowString("{"));
            // CreateSearch runs after the method's opening brace, so its lines get the depth of
            // the method body.
            paramContent.Append(CreateSearch());
            paramContent.Append(getRowString("}"));

            // Closes the manager class and leaves depth at 1 for the query class.
            paramContent.Append(getRowString("}"));

            paramContent.Append(getRowString(""));
            paramContent.Append(getRowString("[Serializable()]"));
            if (ClassName.Length > 0)
            {
                paramContent.Append(getRowString("public class " + ClassName + "Query"));
            }
            else
            {
                paramContent.Append(getRowString("public class " + TableName + "Query"));
            }
            paramContent.Append(getRowString("{"));
            // Field declarations come first, indented inside the query class.
            paramContent.Append(CreateVar());
            // The constructor takes one parameter per searchable field. The parameterless one is
            // added only when there are such fields, or it would be declared twice.
            if (ClassName.Length > 0)
            {
                paramContent.Append(getRowString("public " + ClassName + "Query(" + CreateParam() + ")"));
            }
            else
            {
                paramContent.Append(getRowString("public " + TableName + "Query(" + CreateParam() + ")"));
            }
            paramContent.Append(getRowString("{"));
            // The assignments are built at the constructor body's depth, so they sit inside its
            // braces.
            paramContent.Append(CreateSetParam());
            paramContent.Append(getRowString("}"));
            // CreateParam only concatenates strings and never touches deep, so calling it a second
            // time here does not disturb the indentation.
            if (CreateParam().Length > 0)
            {
                if (ClassName.Length > 0)
                {
                    paramContent.Append(getRowString("public " + ClassName + "Query()"));
                }
                else
                {
                    paramContent.Append(getRowString("public " + TableName + "Query()"));
                }
                paramContent.Append(getRowString("{"));
                paramContent.Append(getRowString("}"));
            }
            // Closes the query class and returns depth to 1. Create then emits the namespace's
            // closing brace.
            paramContent.Append(getRowString("}"));
        }

        /// <summary>
        /// 创建查询方法
        /// </summary>
        public string CreateSearch()
        {
            // Like the declarations in CreateHeader, the class falls back to TableName.
            string aClassName = ClassName.Length > 0 ? ClassName : TableName;
            // The generated method opens with a commented-out paging wrapper, followed by a
            // verbatim string holding the SELECT. Each field after it is emitted as its own "+
            // ..." line that continues that expression.
            string strReturn = getRowString("//string strQuery = @\"SELECT *, ROW_NUMBER() Over(order by \"") +
             getRowString("//+ QuerysData.SortField + \" \"  + QuerysData.SortDir + \") as ROWNUM FROM ( ") +
             getRowString("string strQuery = @\"SELECT \"");

            string strFields = string.Empty;
            // Only the last field has no trailing comma, so the select list is separated by
            // commas. If there are no rows, every column is selected with "*".
            for (int i = 0; i < mySearch.Rows.Count; i++)
            {
                if (i == mySearch.Rows.Count - 1)
                {
                    // Each field is referenced through the class's _FULL member. For class Order
                    // and field Code, the emitted line is "+ Order.Code_FULL".
                    strFields += getRowString("+ " + aClassName + "." + mySearch.Rows[i]["字段名"].ToString() + "_FULL ");
                }
                else
                {
                    strFields += getRowString("+ " + aClassName + "." + mySearch.Rows[i]["字段名"].ToString() + "_FULL + \",\"");
                }
            }
            if (strFields.Length == 0)
            {
                strFields = getRowString("+ \"*\"");
            }

            // "WHERE 1 = 1" lets every generated filter begin with " AND ", whichever filters end
            // up active. DbCloce records whether the caller passed no connection and is handed to
            // the later commit, rollback and close calls.
            strReturn += strFields + getRowString(" + \" FROM \" + " + aClassName + ".TABLENAME + \" WHERE 1 = 1 \";") +
             getRowString("") +
             getRowString("bool DbCloce = myBaseDBCon == null;") +
             getRowString("Hashtable myParam = new Hashtable();");
            string strCondition;
            //限定条件
            for (int i = 0; i < mySearch.Rows.Count; i++)
            {
                // Only rows with a non-null, non-empty SearchType produce filters. CreateVar,
                // CreateParam and CreateSetParam apply the same test in the same row order, which
                // keeps the query fields, the constructor parameters and the QueryData references
                // here in step.
                if (mySearch.Rows[i]["SearchType"] != System.DBNull.Value && mySearch.Rows[i]["SearchType"].ToString() != "")
                {
                    strCondition = mySearch.Rows[i]["SearchType"].ToString();
                    // "EQUAL" becomes "=". Any other SearchType except "AREA" is written into the
                    // SQL verbatim as the operator.
                    if (strCondition == "EQUAL")
                    {
                        strCondition = "=";
                    }
                    if (mySearch.Rows[i]["SearchType"].ToString() == "AREA")
                    {
                        // AREA produces a range with two parts: an optional lower bound, the field
                        // name plus "Start", compared with >=, and an optional upper bound, the
                        // field name plus "End", compared with <=. Each part applies only when its
                        // string is non-empty, so either end can stay open.
                        strReturn += getRowString("") +
                        getRowString("if (QueryData." + mySearch.Rows[i]["字段名"].ToString() + "Start.Length > 0)") +
                        getRowString("{") +
                        getRowString("strQuery += \" AND \" + " + aClassName + "." + mySearch.Rows[i]["字段名"].ToString() + "_FULL + \">= @" + mySearch.Rows[i]["字段名"].ToString() + "Start \";") +
                        getRowString("myParam.Add(\"@" + mySearch.Rows[i]["字段名"].ToString() + "Start\",  QueryData." + mySearch.Rows[i]["字段名"].ToString() + "Start);") +
                        getRowString("}") ;
                        strReturn += getRowString("") +
                        getRowString("if (QueryData." + mySearch.Rows[i]["字段名"].ToString() + "End.Length > 0)") +
                        getRowString("{") +
                        getRowString("strQuery += \" AND \" + " + aClassName + "." + mySearch.Rows[i]["字段名"].ToString() + "_FULL  + \" <= @" + mySearch.Rows[i]["字段名"].ToString() + "End \";") +
                        getRowString("myParam.Add(\"@" + mySearch.Rows[i]["字段名"].ToString() + "End\",  QueryData." + mySearch.Rows[i]["字段名"].ToString() + "End);") +
                        getRowString("}") ;
                    }
                    else
                    {
                        // A filter is added only when its query field is non-empty. Its value goes
                        // into myParam under "@" plus the field name instead of being placed in
                        // the SQL text.
                        strReturn += getRowString("") +
                       getRowString("if (QueryData." + mySearch.Rows[i]["字段名"].ToString() + ".Length > 0)") +
                       getRowString("{") +
                       getRowString("strQuery += \" AND \" +" + aClassName + "." + mySearch.Rows[i]["字段名"].ToString() + "_FULL  + \" " + strCondition + " @" + mySearch.Rows[i]["字段名"].ToString() + " \";");

                        // For LIKE, spaces in the input become wildcards and the value is wrapped
                        // in %. For example, "ab cd" becomes "%ab%cd%". Any other operator binds
                        // the value as given.
                        if (strCondition.Trim().ToUpper() == "LIKE")
                        {
                            strReturn += getRowString("myParam.Add(\"@" + mySearch.Rows[i]["字段名"].ToString() + "\", \"%\" + QueryData." + mySearch.Rows[i]["字段名"].ToString() + ".Replace(\" \", \"%\") + \"%\");");
                        }
                        else
                        {
                            strReturn += getRowString("myParam.Add(\"@" + mySearch.Rows[i]["字段名"].ToString() + "\",  QueryData." + mySearch.Rows[i]["字段名"].ToString() + ");");
                        }
                        strReturn += getRowString("}");
                    }
                }
            }

            // Emits the tail of the generated method. The connection passes through
            // BaseDBCon.Instance, and results are filled into a table named by the class's
            // TABLENAME. On failure, the generated code rolls back and rethrows with the SQL
            // appended to the message, and Close runs in finally on both paths.
            strReturn += getRowString("// strQuery += \") AS \" + " + aClassName + ".TABLENAME;") +
                     getRowString("") +
                     getRowString("DataSet myDs = new DataSet();") +
                     getRowString("try") +
                     getRowString("{") +
                     getRowString("myBaseDBCon = BaseDBCon.Instance(myBaseDBCon);") +
                     getRowString("//myBaseDBCon.FillPageQuery(strQuery, myDs, " + aClassName + ".TABLENAME, myParam, \"\", PageSize, PageIndex, PageQuery.OrderType.ASC);") +
                     getRowString("myBaseDBCon.Fill(strQuery, myDs, " + aClassName + ".TABLENAME, myParam);") +
                     getRowString("myBaseDBCon.CommitTransaction(DbCloce);") +
                     getRowString("}") +
                     getRowString("catch (Exception myEx)") +
                     getRowString("{") +
                     getRowString("myBaseDBCon.RollBackTransaction(DbCloce);") +
                     getRowString("throw new Exception(myEx.Message + \"\\r\\n SQL:\" + strQuery);") +
                     getRowString("}") +
                     getRowString("finally") +
                     getRowString("{") +
                     getRowString("myBaseDBCon.Close(DbCloce);") +
                     getRowString("}") +
                     getRowString("return myDs;");

            return strReturn;
        }


        /// <summary>
        /// 创建查询类的查询属性区域
        /// </summary>
        public string CreateVar()
        {
            // Each searchable field becomes a public string initialised to string.Empty, so the
            // generated Length checks start from an empty value. AREA fields get a Start and End
            // pair.
            string strReturn = string.Empty;
            for (int i = 0; i < mySearch.Rows.Count; i++)
            {
                if (mySearch.Rows[i]["SearchType"] != System.DBNull.Value && mySearch.Rows[i]["SearchType"].ToString() != "")
                {
                    if (mySearch.Rows[i]["SearchType"].ToString() == "AREA")
                    {
                        strReturn += getRowString("public string " + mySearch.Rows[i]["字段名"].ToString() + "Start = string.Empty;");
                        strReturn += getRowString("public string " + mySearch.Rows[i]["字段名"].ToString() + "End = string.Empty;");
                    }
                    else
                    {
                        strReturn += getRowString("public string " + mySearch.Rows[i]["字段名"].ToString() + " = string.Empty;");
                    }
                }
            }
            // SortField and SortDir are always declared, defaulting to " ID " and " DESC ". The
            // generated Search refers to them only in a commented-out line.
            strReturn += getRowString("");
            strReturn += getRowString("public string SortField = \" ID \";");
            strReturn += getRowString("public string SortDir = \" DESC \";");
            return strReturn;
        }

        public string CreateParam()
        {
            // Builds the constructor's parameter list on a single line, without indentation or
            // line breaks, in the same order as CreateVar. For field A (EQUAL) and field B (AREA),
            // the loop yields "string paramA,string paramBStart,string paramBEnd," and the final
            // comma is then cut off.
            string strReturn = string.Empty;
            for (int i = 0; i < mySearch.Rows.Count; i++)
            {
                if (mySearch.Rows[i]["SearchType"] != System.DBNull.Value && mySearch.Rows[i]["SearchType"].ToString() != "")
                {
                    if (mySearch.Rows[i]["SearchType"].ToString() == "AREA")
                    {
                        strReturn += "string param" + mySearch.Rows[i]["字段名"].ToString() + "Start,";
                        strReturn += "string param" + mySearch.Rows[i]["字段名"].ToString() + "End,";
                    }
                    else
                    {
                        strReturn += "string param" + mySearch.Rows[i]["字段名"].ToString() + ",";
                    }
                }
            }
            // With no searchable fields the string stays empty, nothing is trimmed, and the
            // constructor is declared without parameters.
            if (strReturn.Length > 0)
            {
                strReturn = strReturn.Substring(0, strReturn.Length - 1);
            }
            return strReturn;
        }

        public string CreateSetParam()
        {
            // Emits one assignment per parameter from CreateParam, copying paramX into the field
            // of the same name. AREA fields get both their Start and End assigned.
            string strReturn = string.Empty;
            for (int i = 0; i < mySearch.Rows.Count; i++)
            {
                if (mySearch.Rows[i]["SearchType"] != System.DBNull.Value && mySearch.Rows[i]["SearchType"].ToString() != "")
                {
                    if (mySearch.Rows[i]["SearchType"].ToString() == "AREA")
                    {
                        strReturn += getRowString("this." + mySearch.Rows[i]["字段名"].ToString() + "Start= param" + mySearch.Rows[i]["字段名"].ToString() + "Start;");
                        strReturn += getRowString("this." + mySearch.Rows[i]["字段名"].ToString() + "End= param" + mySearch.Rows[i]["字段名"].ToString() + "End;");
                    }
                    else
                    {
                        strReturn += getRowString("this." + mySearch.Rows[i]["字段名"].ToString() + "= param" + mySearch.Rows[i]["字段名"].ToString() + ";");
                    }
                }
            }
            return strReturn;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="paramContent"></param>
        /// <param name="paramFilePath"></param>
        public void SaveFile(System.Text.StringBuilder paramContent, string paramFilePath)
        {
            // File.Create overwrites any existing file at the path, and the target directory must
            // already exist.
            System.IO.StreamWriter myWriter = new System.IO.StreamWriter(System.IO.File.Create(paramFilePath), System.Text.Encoding.GetEncoding("utf-8"));
            myWriter.Write(paramContent);
            // Closing the writer flushes the buffered text and closes the underlying file stream.
            myWriter.Close();
        }

        public ArrayList getTypeAndValue(string ColumnType)
        {
            // Maps a SQL column type name to a two-element list: the C# type to declare, then its
            // default-value literal. Text and date types become string with string.Empty, money,
            // numeric and float become double with 0, and int stays int with 0.
            ArrayList myReturn = new ArrayList();
            switch (ColumnType)
            {
                case "nvarchar":
                case "smalldatetime":
                case "datetime":
                case "ntext":
                case "text":
                case "varchar":
                    myReturn.Add("string");
                    myReturn.Add("string.Empty");
                    break;
                case "money":
                case "numeric":
                case "float":
                    myReturn.Add("double");
                    myReturn.Add("0");
                    break;
                case "int" :
                    myReturn.Add("int");
                    myReturn.Add("0");
                    break;
                // The switch is case-sensitive, so any unlisted name falls back to string,
                // including a listed type written in different case such as "INT".
                default:
                    myReturn.Add("string");
                    myReturn.Add("string.Empty");
                    break;
            }
            return myReturn;
        }
    }
}

/*
 * Generates the C# source of a data class from a table that describes columns, and writes it to a
 * .cs file. Create first calls CreateHeader, which writes a banner, the namespace, a Table
 * attribute, a class deriving from CommandBuilder and its constructor, leaving the namespace and
 * class braces open. Create then adds one private field and one public property per column row,
 * closes both braces and calls SaveFile. Indentation comes from the shared deep counter, which
 * getRowString raises after each "{" line and lowers before each "}" line, so every line must pass
 * through getRowString in order. getTypeAndValue turns a database type name into the field's C#
 * type and default value.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections;
using MinoDex.SubstrateLayer.DALayer;

namespace WinAutoCode.BULayer
{
    public class CreateDataClass
    {
        /// <summary>
        /// The setter stores the value through XmlRead under the key NameSpace. The getter does not
        /// read that value back; it builds the name from the solution instead.
        /// </summary>
        private string NameSpace
        {
            set 
            {
                XmlRead xmlRead = new XmlRead();
                xmlRead.SetXml("NameSpace", value);
            }
            get
            {
                // Never empty while the suffix is added, so the MinoDex.BULayer.Data fallback in
                // CreateHeader is not reached.
                return mySolution.NameSpace + ".BULayer";
            }
        }

        /// <summary>
        /// Holds one row per column. Create reads its columns 字段名, DBType, 字段说明 and 类型.
        /// </summary>
        private DataTable TargetTable = new DataTable();
        private string TableName = string.Empty;
        /// <summary>
        /// When empty, the table name is used for the class name, the constructor and the output
        /// file name.
        /// </summary>
        private string ClassName = string.Empty;
        /// <summary>
        /// Replaced by the constructor's argument, which supplies the namespace, save directory, BU
        /// directory and file name suffix.
        /// </summary>
        private SolutionManager mySolution = new SolutionManager();
        public CreateDataClass(DataTable paramTable, string paramTableName, string paramClassName, SolutionManager paramSolution)
        {
            this.TargetTable = paramTable;
            this.TableName = paramTableName;
            this.ClassName = paramClassName;
            this.mySolution = paramSolution;
        }

        /// <summary>
        /// Current tab depth of emitted lines. A full Create brings it back to zero: the header
        /// opens namespace, class and constructor (3), closes the constructor (2), and Create
        /// closes the other two.
        /// </summary>
        private int deep = 0;

        public void Create()
        {
            StringBuilder strContent = new StringBuilder();

            CreateHeader(strContent);

            String ColumnName = string.Empty;
            String ColumnType = string.Empty;
            String ColumnRemark = string.Empty;
            ArrayList TypeAndValue = new ArrayList();

            foreach (DataRow dtRow in TargetTable.Rows)
            {
                ColumnName = dtRow["字段名"].ToString();
                ColumnType = dtRow["DBType"].ToString();
                ColumnRemark = dtRow["字段说明"].ToString();
                TypeAndValue = getTypeAndValue(dtRow["类型"].ToString());

                // For example, a row named Age of type int emits "private int _Age = 0;".
                strContent.Append(getRowString("private " + TypeAndValue[0].ToString() + " _" + ColumnName + " = " + TypeAndValue[1].ToString() + ";"));
                strContent.Append(getRowString("/// <summary>"));
                strContent.Append(getRowString("/// " + ColumnRemark));
                strContent.Append(getRowString("/// </summary>"));
                // A DBType such as PrimaryKey becomes [Column(SpecValue = ColumnType.PrimaryKey)].
                // An empty value or CommonField emits no attribute.
                if (ColumnType.Length > 0 && ColumnType != "CommonField")
                {
                    strContent.Append(getRowString("[Column(SpecValue = ColumnType." + ColumnType + ")]"));
                }
                strContent.Append(getRowString("public " + TypeAndValue[0].ToString() + " " + ColumnName));
                strContent.Append(getRowString("{"));
                strContent.Append(getRowString("get { return _" + ColumnName + "; }"));
                strContent.Append(getRowString("set { _" + ColumnName + " = value; }"));
                strContent.Append(getRowString("}"));
                strContent.Append(getRowString(""));
            }

            strContent.Append(getRowString("}"));
            strContent.Append(getRowString("}"));

            // The path is a plain join, for example SaveDir "D:\\Out\\", BU dir "BULayer\\User\\", class
            // "User" and suffix "Data" give D:\\Out\\BULayer\\User\\UserData.cs, so each part must carry
            // its own separators. Like the class, the file name falls back to the table name.
            SaveFile(strContent, mySolution.SaveDir + mySolution.getBUDir(ClassName) + (ClassName.Length > 0 ? ClassName : TableName) + mySolution.DataClassName + ".cs");
        }

        private string getRowString(string Content)
        {
            string strReturn = string.Empty;

            // A line only counts as a brace when it is a single brace, so lines like "get { ... }"
            // leave the depth unchanged. An opening brace is written at the outer depth before
            // deep rises, and a closing one after deep falls, so both sit at the same indent.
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
            else
            {
                strReturn = getlocation() + Content + "\r\n";
            }

            return strReturn;
        }

        private string getlocation()
        {
            string strResult = "";
            // Adds one tab per level; a depth of zero or less gives an empty string.
            for (int i = 0; i < deep; i++)
            {
                strResult += "\t";
            }
            return strResult;
        }

        public void CreateHeader(StringBuilder paramContent)
        {
            // The banner has no line break at its end; the following getRowString("") ends its
            // last line.
            paramContent.Append("/******************************************************************\r\n** Copyright (c) 2005 -2007 北辰科技研发部\r\n" +
                                "** 创建人:\r\n** 创建日期:\r\n** 修改人:\r\n** 修改日期:\r\n** 描 述: \r\n" +
                                "** 版 本:1.0\r\n**----------------------------------------------------------------------------\r\n"+
                                "******************************************************************/");
            paramContent.Append(getRowString(""));
            paramContent.Append(getRowString(""));
            paramContent.Append(getRowString("using System;"));
            paramContent.Append(getRowString(""));

            // For example, solution namespace Shop gives "namespace Shop.BULayer.Data".
            if (this.NameSpace.Length > 0)
                paramContent.Append(getRowString("namespace " + this.NameSpace + ".Data"));
            else
                paramContent.Append(getRowString("namespace MinoDex.BULayer.Data"));

            paramContent.Append(getRowString("{"));
            paramContent.Append(getRowString("using MinoDex.SubstrateLayer.BULayer;"));
            paramContent.Append(getRowString(""));
            paramContent.Append(getRowString("[Table(\"" + this.TableName + "\")]"));
            paramContent.Append(getRowString("[Serializable()]"));

            // For example, an empty class name and table Users give "public class UsersData :
            // CommandBuilder<UsersData>".
            if (this.ClassName.Length > 0)
                paramContent.Append(getRowString("public class " + this.ClassName + "Data : CommandBuilder<" + this.ClassName + "Data>"));
            else
                paramContent.Append(getRowString("public class " + this.TableName + "Data : CommandBuilder<" + this.TableName + "Data>"));

            paramContent.Append(getRowString("{"));
            if (this.ClassName.Length > 0)
                paramContent.Append(getRowString("public " + ClassName + "Data()"));
            else
                paramContent.Append(getRowString("public " + TableName + "Data()"));
            paramContent.Append(getRowString("{"));
            paramContent.Append(getRowString("base.InitObject(this);"));
            paramContent.Append(getRowString("}"));
            paramContent.Append(getRowString(""));
        }

        public void SaveFile(StringBuilder paramContent, string paramFilePath)
        {
            // File.Create makes a new file or empties an existing one. The target directory must
            // already exist, or the call throws.
            System.IO.StreamWriter fileWrite = new System.IO.StreamWriter(System.IO.File.Create(paramFilePath), System.Text.Encoding.GetEncoding("utf-8"));
            fileWrite.Write(paramContent);
            fileWrite.Close();
        }

        /// <summary>
        /// Returns a two-item list: the C# type name at index 0 and its default-value literal at
        /// index 1. Both are inserted as text into the generated field.
        /// </summary>
        public ArrayList getTypeAndValue(string ColumnType)
        {
            ArrayList listResult = new ArrayList();

            switch (ColumnType)
            {
                // Date types also map to string. Matching is case-sensitive, so for example "INT"
                // falls to the default.
                case "nvarchar":
                case "smalldatetime":
                case "datetime":
                case "ntext":
                case "text":
                case "varchar":
                    listResult.Add("string");
                    listResult.Add("string.Empty");
                    break;
                case "money":
                case "numeric":
                case "float":
                    listResult.Add("double");
                    listResult.Add("0");
                    break;
                case "int":
                    listResult.Add("int");
                    listResult.Add("0");
                    break;
                // Any type not listed, such as bit, becomes a string field with an empty default.
                default:
                    listResult.Add("string");
                    listResult.Add("string.Empty");
                    break;
            }

            return listResult;
        }
    }
}

/*
 * Saves and loads column settings as XML files, one per solution and table name, under
 * Setting\<solution FullName>\ in the application base directory. SaveConfig keeps only the
 * columns CheckSaveColumn accepts and creates the folder through CheckDir before writing.
 * getConfig reads the file back, or returns an empty table when the file is absent.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.IO;
using WinAutoCode.BULayer;

namespace WinAutoCode.BULayer
{
    public class TableSetConfig
    {
        public void SaveConfig(DataTable paramDt,SolutionManager mySolution,string TableName)
        {
            // Works on a copy so removing columns leaves the caller's table intact; looping
            // backward keeps the indices of columns not yet visited stable.
            DataTable myTable = paramDt.Copy();
            for (int i = myTable.Columns.Count - 1; i >= 0; i--)
            {

                if (!CheckSaveColumn(myTable.Columns[i].ColumnName))
                {
                    myTable.Columns.Remove(myTable.Columns[i]);
                }

            }
            // The DataSet name becomes the root element of the written XML.
            DataSet myDs = new DataSet(TableName);
            myDs.Tables.Add(myTable);
            CheckDir(mySolution);
            // WriteXml replaces any existing file of the same name.
            myDs.WriteXml(AppDomain.CurrentDomain.BaseDirectory+ "Setting\\" + mySolution.FullName + "\\"+TableName + ".xml");
        }

        public DataTable getConfig(string TableName,SolutionManager mySolution)
        {
            DataSet myDs = new DataSet();     
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Setting\\" + mySolution.FullName+"\\"+TableName + ".xml"))
            {
                XmlReaderSettings mySettings = new XmlReaderSettings();
                // With these settings the reader rejects any DTD and resolves no external
                // resources.
                mySettings.DtdProcessing = DtdProcessing.Prohibit;
                mySettings.XmlResolver = null;
                using (XmlReader myReader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory+ "Setting\\" + mySolution.FullName + "\\" +  TableName + ".xml", mySettings))
                {
                    myDs.ReadXml(myReader);
                }
            }
            else
            {
                // With no file, an empty table with no columns and no rows is returned, so callers
                // still receive a table.
                myDs.Tables.Add();
            }
            // Returns the first table read; SaveConfig writes only one table per file.
            return myDs.Tables[0];
        }

        public void CheckDir(SolutionManager mySolution)
        {
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Setting\\" + mySolution.FullName))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Setting\\" + mySolution.FullName);
            }
        }

        public bool CheckSaveColumn(string ColumnName)
        {
            bool myReturn = false;
            // Matching is exact and case-sensitive: "IsNull" is kept, but "isnull" is dropped, as
            // is every name not listed.
            switch (ColumnName)
            {
                case "IsNull":
                    myReturn = true;
                    break;
                case "DBType":
                    myReturn = true;
                    break;
                case "SearchType":
                    myReturn = true;
                    break;
                case "IsShow":
                    myReturn = true;
                    break;
                case "IsEdit":
                    myReturn = true;
                    break;
                case "字段名":
                    myReturn = true;
                    break;
                default:
                    myReturn = false;
                    break;
            }
            return myReturn;
        }
    }
}

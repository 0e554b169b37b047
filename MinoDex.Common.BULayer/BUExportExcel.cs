/*
 * Fills an Excel workbook with DataTable contents through Excel COM automation and saves it under
 * a given path. Each export calls Open first, which starts a hidden Excel instance and opens the
 * template (or a blank workbook) into the shared excelApp, excelBook and myWorksheet fields. It
 * then writes each table with an optional title row and a numbered data block. Next it writes the
 * LocationValues cells and saves. Close always runs last, even on failure, and releases the COM
 * objects so the Excel process can end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Reflection;

using Microsoft.Office.Interop.Excel;

using DataTable = System.Data.DataTable;

namespace MinoDex.Common.BULayer
{
    [Serializable]
    public class BUBaseExportExcel
    {
        /// <summary>
        /// Passed for every optional COM parameter so that Excel applies its own default for it.
        /// </summary>
        private object oMissing = System.Reflection.Missing.Value;

        /// <summary>
        /// 自定义位置的值
        /// </summary>
        public List<LocationValue> LocationValues = new List<LocationValue>();

        /// <summary>
        /// Set by Open, used by the fill methods and the save, and set back to null by Close; one
        /// export at a time can use an instance.
        /// </summary>
        private Microsoft.Office.Interop.Excel.ApplicationClass excelApp = null;
        private Microsoft.Office.Interop.Excel.Workbook excelBook = null;
        private Microsoft.Office.Interop.Excel.Worksheet myWorksheet = null;

        public BUBaseExportExcel()
        {
        }

        /// <summary>
        /// 如果存在目标文件就删除
        /// </summary>
        /// <param name="paramFileName">目标文件名</param>
        private void DeleteExistFile(string paramFileName)
        {
            if (File.Exists(paramFileName))
            {
                File.Delete(paramFileName);
            }
        }
        
        /// <summary> 
        /// 固定数据集的标题和Caption一致 
        /// </summary> 
        /// <param name="myDataSet"></param> 
        /// <param name="paramTemplateFilePath"></param> 
        /// <param name="paramOutFilePath"></param> 
        /// <param name="paramStartRowIndex"></param> 
        /// <param name="paramStartColIndex"></param> 
        /// <param name="FillTableTitle"></param> 
        public string GetExcelFile(DataSet myDataSet, string  paramTemplateFilePath, string paramOutFilePath, int paramStartRowIndex, int paramStartColIndex, bool FillTableTitle)
        {
            string strFilePath = string.Empty;
            string strFullFileName = string.Empty;

            strFilePath = paramTemplateFilePath;
            strFullFileName = paramOutFilePath;
            
            try
            {
                DataView myDataView = myDataSet.Tables[0].DefaultView;
                DataTable myDataTable = myDataView.ToTable();
                Open(strFilePath, strFullFileName);
                
                if (FillTableTitle)
                {
                    FillTitle(myWorksheet, myDataTable, paramStartRowIndex, paramStartColIndex);
                }
                // With a title row the data starts on the row below it.
                FillDs(myWorksheet, myDataTable, FillTableTitle ? paramStartRowIndex + 1 : paramStartRowIndex, paramStartColIndex);
                // Runs after FillDs, so the row and column numbers refer to the sheet after the
                // data rows were inserted.
                FillLocationValue();

                DeleteExistFile(strFullFileName);
                myWorksheet.SaveAs(strFullFileName, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Close();
            }
            return strFullFileName;
        }

        /// <summary> 
        ///  生成多数据集，多Sheet 的工作簿
        /// </summary> 
        /// <param name="paramDts"></param> 
        /// <param name="paramTemplateFilePath"></param> 
        /// <param name="paramOutFilePath"></param> 
        /// <param name="FillTableTitle"></param> 
        public string GetMultiDsExcelFile(List<DtLocation> paramDts, string paramTemplateFilePath, string paramOutFilePath, bool FillTableTitle)
        {
            string strFilePath = string.Empty;
            string strFullFileName = string.Empty;

            strFilePath = paramTemplateFilePath;
            strFullFileName = paramOutFilePath;

            try
            {
                Open(strFilePath, strFullFileName);
                for (int i = 0; i < paramDts.Count; i++)
                {
                    if (myWorksheet.Name != paramDts[i].SheetName)
                    {
                        myWorksheet = getSheet(excelBook, paramDts[i].SheetName);
                    }

                    if (FillTableTitle) {
                        FillTitle(myWorksheet, paramDts[i].myDt, paramDts[i].StartRowIndex, paramDts[i].StartColIndex);
                    }
                    FillDs(myWorksheet, paramDts[i].myDt, FillTableTitle ? paramDts[i].StartRowIndex + 1 : paramDts[i].StartRowIndex, paramDts[i].StartColIndex);
                }

              
                // Runs once, after every table has been written and its rows inserted.
                FillLocationValue();

                DeleteExistFile(strFullFileName);
                myWorksheet.SaveAs(strFullFileName, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Close();
            }
            return strFullFileName;
        }

        /// <summary>
        /// 根据sheet名 找到当前的sheet
        /// </summary>
        /// <param name="paramexcelBook"></param>
        /// <param name="SheetName"></param>
        /// <returns></returns>
        private Worksheet getSheet(Workbook paramexcelBook, string SheetName)
        {
            // Excel's Worksheets collection is 1-based. The first sheet whose name matches exactly
            // is returned, or null when none matches.
            for (int m = 1; m <= paramexcelBook.Worksheets.Count; m++)
            {
                Worksheet mySheet = (Worksheet)paramexcelBook.Worksheets[m];
                if (mySheet.Name == SheetName)
                {
                    return mySheet;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据列名添加标题
        /// 标题为粗体
        /// </summary>
        /// <param name="myWorksheet">目标worksheet</param>
        /// <param name="myDt">数据集</param>
        /// <param name="paramStartRowIndex">行位移</param>
        /// <param name="paramStartColIndex">列位移</param>
        private void FillTitle(Microsoft.Office.Interop.Excel.Worksheet myWorksheet, DataTable myDt, int paramStartRowIndex, int paramStartColIndex) {

            Range myRange = null;
            int myTitleCount = 0;
            // The start column gets the row-number heading, and the captions follow in the next
            // columns.
            myWorksheet.Cells[paramStartRowIndex, paramStartColIndex] = "序号";
            for (int j = 0; j < myDt.Columns.Count; j++)
            {
                // DataColumn.Caption returns ColumnName when no caption is set, so only a caption
                // set to an empty string skips a column. Kept captions are packed left with no
                // gaps, matching the packing in FillDs.
                if (myDt.Columns[j].Caption != string.Empty) {
                    myWorksheet.Cells[paramStartRowIndex, paramStartColIndex + myTitleCount + 1] = myDt.Columns[j].Caption;
                    myTitleCount++;
                }
            }
            // Formats from the row-number heading to the last caption: with 4 columns, one of them
            // with an empty caption, the start column plus 3 more cells.
            myRange = myWorksheet.get_Range(myWorksheet.Cells[paramStartRowIndex, paramStartColIndex], myWorksheet.Cells[paramStartRowIndex, paramStartColIndex + myTitleCount]);
            myRange.Font.Bold = true;
            myRange.Borders.Weight = 2;
            myRange.Borders.LineStyle = 1;
            myRange.ShrinkToFit = true;
            myRange.WrapText = false;
        }

        /// <summary>
        /// 将数据表的内容填充到worksheet
        /// 跳过标题为空的列
        /// </summary>
        /// <param name="myWorksheet">目标worksheet</param>
        /// <param name="myDt">数据集</param>
        /// <param name="paramStartRowIndex">行位移</param>
        /// <param name="paramStartColIndex">列位移</param>
        private void FillDs(Microsoft.Office.Interop.Excel.Worksheet myWorksheet,DataTable myDt, int paramStartRowIndex, int paramStartColIndex) { 
            int myColIndex = 0;
            int myRowIndex = 0;
            int DtRows = myDt.Rows.Count;
            // The first column holds the row number (under the "序号" title when FillTitle wrote
            // one). Skipped columns leave null at the end of each row.
            int DtCols = myDt.Columns.Count + 1;
            //将新数据填充到OBJECT数组中
            object[,] objData = new object[DtRows, DtCols];
            Range myRange = null;

         

            // Walks DefaultView, so the rows follow the view's sort and filter; the array is sized
            // from Rows.Count.
            foreach (DataRowView myRowView in myDt.DefaultView)
            {
                objData[myRowIndex, 0] = myRowIndex + 1;
                myColIndex = 1;
                // Each data row inserts one sheet row at the start row, pushing template content
                // below it down. In total DtRows rows of space are made before the array is
                // written. When a title was written one row above, it stays in place.
                InsertRows(myWorksheet, paramStartRowIndex, 1);

                foreach (DataColumn myColumn in myDt.Columns)
                {
                    if (myColumn.Caption == string.Empty)
                    {
                        //跳过列名为空的单元格
                        continue;
                    }

                    // A non-empty date value is written as yyyy-MM-dd text. An empty one is
                    // written as "", which covers DBNull because its ToString is empty.
                    if (myColumn.DataType == System.Type.GetType("System.DateTime"))
                    {
                        if (myRowView[myColumn.ColumnName].ToString().Length > 0)
                        {
                            objData[myRowIndex, myColIndex] = Convert.ToDateTime(myRowView[myColumn.ColumnName].ToString()).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            objData[myRowIndex, myColIndex] = "";
                        }
                    }
                    else
                    {

                        if (myColumn.DataType == System.Type.GetType("System.String"))
                        {
                            //文本格式
                            objData[myRowIndex, myColIndex] = "'" + myRowView[myColumn.ColumnName].ToString();
                        }
                        else
                        {
                            objData[myRowIndex, myColIndex] = myRowView[myColumn.ColumnName].ToString();
                        }
                    }

                    myColIndex++;
                }
                myRowIndex++;
            }
            // The range covers DtRows rows and DtCols columns, and the whole array is
            // written in one COM call.
            myRange = myWorksheet.get_Range(myWorksheet.Cells[paramStartRowIndex, paramStartColIndex],
            myWorksheet.Cells[DtRows + paramStartRowIndex - 1, paramStartColIndex + DtCols - 1]);
            myRange.Value2 = objData;
            myRange.Borders.Weight = 2;
            myRange.Borders.LineStyle = 1;
            myRange.ShrinkToFit = true;
            myRange.WrapText = false;

        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="paramTemplateFilePath">模板文件路径</param>
        /// <param name="paramOutFilePath">输出文件路径</param>
        private void Open(string paramTemplateFilePath, string paramOutFilePath)
        {
            // Hidden, with alerts off, so that SaveAs over an existing file does not stop at a
            // dialog.
            excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
            excelApp.Visible = false;
            excelApp.DisplayAlerts = false;
            excelBook = null;

            // With no template file present, a blank workbook is used instead; the first sheet
            // becomes the current one either way.
            if (File.Exists(paramTemplateFilePath))
            {
                excelBook = excelApp.Workbooks.Open(paramTemplateFilePath, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
            }
            else {
                excelBook = excelApp.Workbooks.Add(Missing.Value);
            }
           
            myWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)excelBook.Sheets[1];
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void Close()
        {

            // The workbook is closed and Excel quits before the COM references are released. The
            // references are released so the Excel process can exit; only COM objects have any.
            // The workbook or worksheet is null when Open or getSheet failed.
            if (excelBook != null)
            {
                excelBook.Close(Missing.Value, Missing.Value, Missing.Value);
            }
            // Closes any workbooks left open before Excel quits.
            excelApp.Workbooks.Close();
            excelApp.Quit();

            if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp))
            {
                if (myWorksheet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(myWorksheet);
                }
                if (excelBook != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelBook);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
            }

            myWorksheet = null;
            excelBook = null;
            excelApp = null;
            // Forces a collection so that runtime wrappers still holding COM references are freed.
            GC.Collect();
        }

        /// <summary>
        /// 处理自定义的几个位置元素
        /// </summary>
        private void FillLocationValue()
        {
            for (int i = 0; i < LocationValues.Count; i++) {
                if (LocationValues[i].SheetName == "")
                {
                    if (myWorksheet.Index != 1)
                    {
                        myWorksheet = (Worksheet)excelBook.Worksheets[1];
                    }
                }
                else {
                    if (myWorksheet.Name != LocationValues[i].SheetName) {
                        myWorksheet = getSheet(excelBook, LocationValues[i].SheetName);
                    }
                }
                myWorksheet.Cells[LocationValues[i].RowIndex, LocationValues[i].ColIndex] = LocationValues[i].Value;
            
            }
        }

        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="workSheet"></param>
        /// <param name="rowIndex">插入的行号</param>
        /// <param name="count">插入的行数</param>
        public void InsertRows(Microsoft.Office.Interop.Excel.Worksheet workSheet, int rowIndex, int count)
        {
            // Takes the entire row at rowIndex and shifts it down once per count. Each insert
            // pushes the earlier inserts and everything below further down.
            Microsoft.Office.Interop.Excel.Range range = (Microsoft.Office.Interop.Excel.Range)workSheet.Rows[rowIndex, Type.Missing];
            for (int i = 0; i < count; i++)
                range.Insert(Microsoft.Office.Interop.Excel.XlDirection.xlDown, null);
        }
    }

    /// <summary>
    /// 位置变量
    /// </summary>
    public class LocationValue {
        public int RowIndex = 0;
        public int ColIndex = 0;
        public string Value = string.Empty;
        public string SheetName = string.Empty;

        /// <summary>
        /// Leaves SheetName empty, so FillLocationValue writes the value on the first sheet.
        /// </summary>
        public LocationValue(int paramRowIndex, int paramColIndex, string paramvalue)
        {
            RowIndex = paramRowIndex;
            ColIndex = paramColIndex;
            Value = paramvalue;
        }

        public LocationValue(int paramRowIndex, int paramColIndex, string paramvalue, string paramSheetName)
        {
            RowIndex = paramRowIndex;
            ColIndex = paramColIndex;
            Value = paramvalue;
            SheetName = paramSheetName;
        }
    }

    /// <summary>
    /// 定位器
    /// </summary>
    public class DtLocation {

        public DataTable myDt = null;
        public int StartRowIndex = 0;
        public int StartColIndex = 1;
        public string SheetName = string.Empty;

        public DtLocation(DataTable paramDt, int paramRowIndex, int paramColIndex) {
            myDt = paramDt;
            StartRowIndex = paramRowIndex;
            StartColIndex = paramColIndex;
        }
    }
}

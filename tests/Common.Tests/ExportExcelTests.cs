/*
 * Tests BUBaseExportExcel by writing workbooks into a temp folder for each test and reading them
 * back with EPPlus. The checks cover headers, the sequence column, cell values, rows inserted into
 * a template and values placed at fixed cells. MakeTable builds a string, an int and a DateTime
 * column, and their captions become the header text. The assembly attribute turns off parallel
 * runs for every test in this assembly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using MinoDex.Common.BULayer;
using OfficeOpenXml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>
    /// BUBaseExportExcel 经 Excel 替身写出工作簿, 再用 EPPlus 读回
    /// </summary>
    public class ExportExcelTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder. Dispose
        /// deletes it together with its contents.
        /// </summary>
        readonly string myDir = Path.Combine(Path.GetTempPath(), "xls" + Guid.NewGuid().ToString("N"));

        public ExportExcelTests() { Directory.CreateDirectory(myDir); }

        public void Dispose() { Directory.Delete(myDir, true); }

        static DataTable MakeTable(string name, params string[] names)
        {
            DataTable aTable = new DataTable(name);
            // The headers are expected to show captions, not column names.
            aTable.Columns.Add("Name", typeof(string)).Caption = "姓名";
            aTable.Columns.Add("Age", typeof(int)).Caption = "年龄";
            aTable.Columns.Add("Born", typeof(DateTime)).Caption = "生日";
            int i = 0;
            foreach (string aName in names)
            {
                // Row i gets the age 20 + i and the birth date 2000-01-(1 + i). For example, the
                // second name gets 21 and 2000-01-02.
                aTable.Rows.Add(aName, 20 + i, new DateTime(2000, 1, 1 + i));
                i++;
            }
            return aTable;
        }

        static ExcelPackage Read(string path)
        {
            return new ExcelPackage(new FileInfo(path));
        }

        [Fact]
        public void GetExcelFile_NewWorkbook_WritesTitleAndRowsAtStart()
        {
            DataSet aSet = new DataSet();
            aSet.Tables.Add(MakeTable("T", "张三", "007"));
            string aOut = Path.Combine(myDir, "out.xlsx");

            // The template path does not exist, so a new workbook is made. Start row 2 and column
            // 3 with true put a bold header row at row 2, the sequence in column C and data from
            // row 3.
            new BUBaseExportExcel().GetExcelFile(aSet, Path.Combine(myDir, "none.xlsx"), aOut, 2, 3, true);

            using (ExcelPackage p = Read(aOut))
            {
                ExcelWorksheet s = p.Workbook.Worksheets[1];
                Assert.Equal("序号", s.Cells[2, 3].Value);
                Assert.Equal("姓名", s.Cells[2, 4].Value);
                Assert.Equal("生日", s.Cells[2, 6].Value);
                Assert.True(s.Cells[2, 3].Style.Font.Bold);
                // Numbers read back as doubles and dates as yyyy-MM-dd text. 007 stays text with
                // its zeros.
                Assert.Equal(1d, s.Cells[3, 3].Value);
                Assert.Equal("张三", s.Cells[3, 4].Value);
                Assert.Equal(20d, s.Cells[3, 5].Value);
                Assert.Equal("2000-01-01", s.Cells[3, 6].Value);
                Assert.Equal("007", s.Cells[4, 4].Value);
                Assert.Null(s.Cells[5, 4].Value);
            }
        }

        [Fact]
        public void GetExcelFile_Template_InsertsRowsAndFillsLocations()
        {
            string aTemplate = Path.Combine(myDir, "tpl.xlsx");
            using (ExcelPackage p = new ExcelPackage())
            {
                ExcelWorksheet s = p.Workbook.Worksheets.Add("报表");
                s.Cells[1, 1].Value = "员工表";
                s.Cells[2, 1].Value = "合计";
                p.SaveAs(new FileInfo(aTemplate));
            }
            DataSet aSet = new DataSet();
            aSet.Tables.Add(MakeTable("T", "甲", "乙", "丙"));
            string aOut = Path.Combine(myDir, "out.xlsx");
            BUBaseExportExcel aExport = new BUBaseExportExcel();
            // Places a fixed value at row 1, column 3 of the first sheet.
            aExport.LocationValues.Add(new LocationValue(1, 3, "制表人"));

            // With false there is no header row, so data starts at row 2 itself. The template's
            // total line at row 2 is pushed down to row 5, below the three rows.
            aExport.GetExcelFile(aSet, aTemplate, aOut, 2, 1, false);

            using (ExcelPackage p = Read(aOut))
            {
                ExcelWorksheet s = p.Workbook.Worksheets[1];
                Assert.Equal("报表", s.Name);
                Assert.Equal("员工表", s.Cells[1, 1].Value);
                Assert.Equal("制表人", s.Cells[1, 3].Value);
                Assert.Equal(1d, s.Cells[2, 1].Value);
                Assert.Equal("甲", s.Cells[2, 2].Value);
                Assert.Equal("丙", s.Cells[4, 2].Value);
                Assert.Equal("合计", s.Cells[5, 1].Value);
            }
        }

        [Fact]
        public void GetMultiDsExcelFile_WritesEachTableToItsSheet()
        {
            string aOut = Path.Combine(myDir, "multi.xlsx");
            // A DtLocation pairs a table with its start row, start column and target sheet.
            DtLocation aFirst = new DtLocation(MakeTable("A", "甲"), 1, 1);
            aFirst.SheetName = "Sheet2";
            DtLocation aSecond = new DtLocation(MakeTable("B", "乙", "丙"), 3, 2);
            aSecond.SheetName = "Sheet3";
            BUBaseExportExcel aExport = new BUBaseExportExcel();
            // A value with no sheet name lands on Sheet1. The one that names Sheet3 lands there.
            aExport.LocationValues.Add(new LocationValue(1, 1, "首页"));
            aExport.LocationValues.Add(new LocationValue(1, 2, "第三页", "Sheet3"));

            aExport.GetMultiDsExcelFile(new List<DtLocation> { aFirst, aSecond }, "", aOut, true);

            using (ExcelPackage p = Read(aOut))
            {
                Assert.Equal("首页", p.Workbook.Worksheets["Sheet1"].Cells[1, 1].Value);
                ExcelWorksheet s2 = p.Workbook.Worksheets["Sheet2"];
                Assert.Equal("姓名", s2.Cells[1, 2].Value);
                Assert.Equal("甲", s2.Cells[2, 2].Value);
                ExcelWorksheet s3 = p.Workbook.Worksheets["Sheet3"];
                Assert.Equal("第三页", s3.Cells[1, 2].Value);
                // Table B starts at row 3, column 2. The header sits at row 3 with the sequence in
                // column 2, so Age falls in column 4, the first name at row 4, column 3, and
                // sequence 2 at row 5.
                Assert.Equal("年龄", s3.Cells[3, 4].Value);
                Assert.Equal("乙", s3.Cells[4, 3].Value);
                Assert.Equal(2d, s3.Cells[5, 2].Value);
            }
        }

        [Fact]
        public void GetMultiDsExcelFile_UnknownSheet_ThrowsAndWritesNothing()
        {
            string aOut = Path.Combine(myDir, "bad.xlsx");
            DtLocation aLocation = new DtLocation(MakeTable("A", "甲"), 1, 1);
            // A sheet name the new workbook lacks must make the call throw and leave no output
            // file.
            aLocation.SheetName = "员工";

            Assert.ThrowsAny<Exception>(() => new BUBaseExportExcel().GetMultiDsExcelFile(new List<DtLocation> { aLocation }, Path.Combine(myDir, "none.xlsx"), aOut, true));
            Assert.False(File.Exists(aOut));
        }

        [Fact]
        public void GetExcelFile_TemplateNotAWorkbook_ThrowsItsOwnError()
        {
            string aTemplate = Path.Combine(myDir, "tpl.xlsx");
            // A text file with an xlsx name must fail with the export's own exception rather than
            // a NullReferenceException.
            File.WriteAllText(aTemplate, "不是工作簿");
            DataSet aSet = new DataSet();
            aSet.Tables.Add(MakeTable("T", "甲"));

            Exception aError = Record.Exception(() => new BUBaseExportExcel().GetExcelFile(aSet, aTemplate, Path.Combine(myDir, "out.xlsx"), 1, 1, true));
            Assert.NotNull(aError);
            Assert.IsNotType<NullReferenceException>(aError);
        }
    }
}

// 替身: Microsoft.Office.Interop.Excel 的 Workbook 与 Sheets (Excel 的 COM 互操作).
// 工作簿是一个 EPPlus ExcelPackage; 工作表按 1 开始编号, 与 Excel 相同.
using System;
using System.Collections.Generic;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// 工作簿
    /// </summary>
    public class Workbook
    {
        internal readonly ExcelPackage Package;
        internal List<Workbook> Owner;

        internal Workbook(ExcelPackage paramPackage)
        {
            Package = paramPackage;
        }

        /// <summary>工作表集合</summary>
        public Sheets Sheets { get { return new Sheets(this); } }

        /// <summary>工作表集合 (与 Sheets 相同)</summary>
        public Sheets Worksheets { get { return new Sheets(this); } }

        /// <summary>
        /// 关闭工作簿. 未保存的修改被丢弃 (SaveChanges 等参数不用).
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // SaveChanges and Filename are ignored, so nothing is saved, whereas Excel saves the
            // workbook when SaveChanges is true.
            if (Owner != null)
            {
                Owner.Remove(this);
                Owner = null;
                Package.Dispose();
            }
        }
    }

    /// <summary>
    /// 工作表集合, 下标从 1 开始
    /// </summary>
    public class Sheets
    {
        private readonly Workbook myBook;

        internal Sheets(Workbook paramBook)
        {
            myBook = paramBook;
        }

        public int Count { get { return myBook.Package.Workbook.Worksheets.Count; } }

        public object this[object Index]
        {
            get
            {
                ExcelWorksheets aSheets = myBook.Package.Workbook.Worksheets;
                // A sheet name as Index fails here; Excel accepts names too.
                int aIndex = Convert.ToInt32(Index);
                if (aIndex < 1 || aIndex > aSheets.Count)
                {
                    throw new IndexOutOfRangeException("工作表下标超出范围: " + aIndex);
                }
                int i = 1;
                foreach (ExcelWorksheet aSheet in aSheets)
                {
                    if (i++ == aIndex)
                    {
                        return new Worksheet(myBook, aSheet);
                    }
                }
                return null;
            }
        }
    }
}

// 替身: Microsoft.Office.Interop.Excel 的 Worksheet (Excel 的 COM 互操作).
// 单元格、区域与整行都交给 EPPlus 的 ExcelWorksheet; SaveAs 把整个工作簿写成 .xlsx 文件.
using System;
using System.IO;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// 工作表
    /// </summary>
    public class Worksheet
    {
        internal readonly Workbook Book;
        internal readonly ExcelWorksheet Sheet;

        internal Worksheet(Workbook paramBook, ExcelWorksheet paramSheet)
        {
            Book = paramBook;
            Sheet = paramSheet;
        }

        public string Name
        {
            // No setter here; Excel renames the sheet when Name is set.
            get { return Sheet.Name; }
        }

        /// <summary>在工作簿中的位置, 从 1 开始</summary>
        public int Index
        {
            get
            {
                int i = 1;
                foreach (ExcelWorksheet aSheet in Sheet.Workbook.Worksheets)
                {
                    if (aSheet == Sheet)
                    {
                        return i;
                    }
                    i++;
                }
                return 0;
            }
        }

        /// <summary>全部单元格: Cells[行, 列] 读出单元格区域, 赋值写入单元格</summary>
        public Range Cells { get { return new Range(this, 1, 1, ExcelPackage.MaxRows, ExcelPackage.MaxColumns, RangeKind.Cells); } }

        /// <summary>全部行: Rows[行, Missing] 读出整行区域</summary>
        public Range Rows { get { return new Range(this, 1, 1, ExcelPackage.MaxRows, ExcelPackage.MaxColumns, RangeKind.Rows); } }

        /// <summary>
        /// 以两个单元格为对角的区域
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range aFirst = AsRange(Cell1);
            Range aLast = (Cell2 == null || Cell2 == Type.Missing) ? aFirst : AsRange(Cell2);
            return new Range(this, Math.Min(aFirst.Row1, aLast.Row1), Math.Min(aFirst.Col1, aLast.Col1),
                Math.Max(aFirst.Row2, aLast.Row2), Math.Max(aFirst.Col2, aLast.Col2), RangeKind.Block);
        }

        /// <summary>
        /// 保存整个工作簿到 Filename (.xlsx), 其余参数不用. 文件已存在时覆盖.
        /// </summary>
        public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // FileFormat, passwords and the other arguments are ignored; the whole package is
            // always written as .xlsx, whereas Excel saves in the given format.
            byte[] aBytes = Book.Package.GetAsByteArray();
            File.WriteAllBytes(Filename, aBytes);
        }

        private Range AsRange(object paramCell)
        {
            Range aRange = paramCell as Range;
            if (aRange != null)
            {
                return aRange;
            }
            if (paramCell is string)
            {
                ExcelAddressBase aAddress = new ExcelAddressBase((string)paramCell);
                return new Range(this, aAddress.Start.Row, aAddress.Start.Column, aAddress.End.Row, aAddress.End.Column, RangeKind.Block);
            }
            throw new ArgumentException("不是单元格或地址: " + paramCell);
        }
    }
}

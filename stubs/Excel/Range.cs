// 替身: Microsoft.Office.Interop.Excel 的 Range、Font、Borders 与 XlDirection (Excel 的 COM 互操作).
// 写入的值按 Excel 输入的规则落到 EPPlus 单元格: 以 ' 开头的文字去掉 ' 保留为文本, 能读成数字的文字存为数字.
using System;
using System.Globalization;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>插入单元格时的移动方向 (取值与 Excel 相同)</summary>
    public enum XlDirection
    {
        /// <summary>
        /// Excel's XlDirection also has xlUp, xlToLeft and xlToRight.
        /// </summary>
        xlDown = -4121
    }

    internal enum RangeKind { Block, Cells, Rows }

    /// <summary>
    /// 单元格区域 (行列从 1 开始)
    /// </summary>
    public class Range
    {
        internal readonly Worksheet Owner;
        internal int Row1, Col1, Row2, Col2;
        private readonly RangeKind myKind;

        internal Range(Worksheet paramOwner, int paramRow1, int paramCol1, int paramRow2, int paramCol2, RangeKind paramKind)
        {
            Owner = paramOwner;
            Row1 = paramRow1;
            Col1 = paramCol1;
            Row2 = paramRow2;
            Col2 = paramCol2;
            myKind = paramKind;
        }

        internal ExcelRange Cells { get { return Owner.Sheet.Cells[Row1, Col1, Row2, Col2]; } }

        /// <summary>
        /// Cells[行, 列] 取单元格区域, 赋值写单元格; Rows[行, Missing] 取整行
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int aRow = Row1 + Convert.ToInt32(RowIndex) - 1;
                if (myKind == RangeKind.Rows)
                {
                    return new Range(Owner, aRow, 1, aRow, ExcelPackage.MaxColumns, RangeKind.Rows);
                }
                int aCol = Col1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Owner, aRow, aCol, aRow, aCol, RangeKind.Block);
            }
            set
            {
                ((Range)this[RowIndex, ColumnIndex]).Value2 = value;
            }
        }

        /// <summary>
        /// 区域的值 (只写). 赋二维数组时按位置写入 (数组外的单元格不动); 赋单个值时整个区域取该值.
        /// </summary>
        public object Value2
        {
            // Write-only here, whereas Excel's Value2 also reads cell values.
            set
            {
                Array aArray = value as Array;
                for (int r = Row1; r <= Row2; r++)
                {
                    for (int c = Col1; c <= Col2; c++)
                    {
                        object aValue = value;
                        if (aArray != null && aArray.Rank == 2)
                        {
                            int i = aArray.GetLowerBound(0) + r - Row1;
                            int j = aArray.GetLowerBound(1) + c - Col1;
                            if (i > aArray.GetUpperBound(0) || j > aArray.GetUpperBound(1))
                            {
                                continue;
                            }
                            aValue = aArray.GetValue(i, j);
                        }
                        Owner.Sheet.Cells[r, c].Value = AsTyped(aValue);
                    }
                }
            }
        }

        public Font Font { get { return new Font(this); } }

        public Borders Borders { get { return new Borders(this); } }

        public object ShrinkToFit
        {
            set { Cells.Style.ShrinkToFit = Convert.ToBoolean(value); }
        }

        public object WrapText
        {
            set { Cells.Style.WrapText = Convert.ToBoolean(value); }
        }

        /// <summary>
        /// 在整行区域处插入同样多的空行, 原来的行及其下方的行下移, 区域随原来的行下移
        /// </summary>
        public object Insert(object Shift, object CopyOrigin)
        {
            // Shift and CopyOrigin are ignored and only whole rows can be inserted, whereas Excel
            // also inserts cell blocks shifted as Shift says.
            if (myKind != RangeKind.Rows)
            {
                throw new NotSupportedException("只支持整行插入");
            }
            int aCount = Row2 - Row1 + 1;
            Owner.Sheet.InsertRow(Row1, aCount);
            Row1 += aCount;
            Row2 += aCount;
            return true;
        }

        /// <summary>
        /// 按 Excel 输入的规则转换写入的值
        /// </summary>
        private static object AsTyped(object paramValue)
        {
            string aText = paramValue as string;
            if (aText == null)
            {
                return paramValue;
            }
            // Only a leading apostrophe and plain numbers are handled; a text starting with =
            // stays text here, whereas Excel enters it as a formula.
            if (aText.StartsWith("'"))
            {
                return aText.Substring(1);
            }
            double aNumber;
            if (aText.Trim().Length > 0 && double.TryParse(aText, NumberStyles.Float, CultureInfo.CurrentCulture, out aNumber))
            {
                return aNumber;
            }
            return aText.Length == 0 ? null : aText;
        }
    }

    /// <summary>
    /// 区域的字体
    /// </summary>
    public class Font
    {
        private readonly Range myRange;

        internal Font(Range paramRange)
        {
            myRange = paramRange;
        }

        public object Bold
        {
            set { myRange.Cells.Style.Font.Bold = Convert.ToBoolean(value); }
        }
    }

    /// <summary>
    /// 区域的边框 (四边). Weight: 1 极细, 2 细, -4138 中, 4 粗; LineStyle: 1 实线, -4142 无.
    /// </summary>
    public class Borders
    {
        private readonly Range myRange;

        internal Borders(Range paramRange)
        {
            myRange = paramRange;
        }

        public object Weight
        {
            set
            {
                switch (Convert.ToInt32(value))
                {
                    case 1: SetStyle(ExcelBorderStyle.Hair); break;
                    case -4138: SetStyle(ExcelBorderStyle.Medium); break;
                    case 4: SetStyle(ExcelBorderStyle.Thick); break;
                    default: SetStyle(ExcelBorderStyle.Thin); break;
                }
            }
        }

        public object LineStyle
        {
            set
            {
                // Any value but -4142 gives a thin solid border, and only if the top edge has
                // none; Excel's dashed, dotted or double styles are not reproduced.
                if (Convert.ToInt32(value) == -4142)
                {
                    SetStyle(ExcelBorderStyle.None);
                }
                else if (myRange.Cells.Style.Border.Top.Style == ExcelBorderStyle.None)
                {
                    SetStyle(ExcelBorderStyle.Thin);
                }
            }
        }

        private void SetStyle(ExcelBorderStyle paramStyle)
        {
            Border aBorder = myRange.Cells.Style.Border;
            aBorder.Top.Style = paramStyle;
            aBorder.Bottom.Style = paramStyle;
            aBorder.Left.Style = paramStyle;
            aBorder.Right.Style = paramStyle;
        }
    }
}

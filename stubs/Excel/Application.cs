// 替身: Microsoft.Office.Interop.Excel 的 ApplicationClass 与 Workbooks (Excel 的 COM 互操作).
// 这里没有 Excel 也没有 COM; 工作簿由 EPPlus 在内存中打开或新建, SaveAs 写出真正的 .xlsx 文件.
// 只有 MinoDex.Common.BULayer 的 BUExportExcel.cs 调用的成员.
using System;
using System.Collections.Generic;
using System.IO;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel 程序. Visible 与 DisplayAlerts 只记录设置 (没有界面).
    /// </summary>
    public class ApplicationClass
    {
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }

        private readonly Workbooks myWorkbooks = new Workbooks();
        public Workbooks Workbooks { get { return myWorkbooks; } }

        /// <summary>
        /// 退出: 关闭仍打开的工作簿, 不保存
        /// </summary>
        public void Quit()
        {
            myWorkbooks.Close();
        }
    }

    /// <summary>
    /// 已打开的工作簿集合
    /// </summary>
    public class Workbooks
    {
        private readonly List<Workbook> myBooks = new List<Workbook>();

        /// <summary>
        /// 打开已有的工作簿文件 (.xlsx). 其余参数是 Excel 的可选参数, 这里不用.
        /// 文件不存在或不是 .xlsx 时抛出异常.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            if (!File.Exists(Filename))
            {
                throw new FileNotFoundException("找不到工作簿: " + Filename, Filename);
            }
            ExcelPackage aPackage;
            using (FileStream aStream = File.OpenRead(Filename))
            {
                aPackage = new ExcelPackage(aStream);
            }
            if (aPackage.Workbook.Worksheets.Count == 0)
            {
                aPackage.Workbook.Worksheets.Add("Sheet1");
            }
            return Keep(new Workbook(aPackage));
        }

        /// <summary>
        /// 新建工作簿, 带 Sheet1、Sheet2、Sheet3 三个工作表 (Template 参数不用)
        /// </summary>
        public Workbook Add(object Template)
        {
            ExcelPackage aPackage = new ExcelPackage();
            for (int i = 1; i <= 3; i++)
            {
                aPackage.Workbook.Worksheets.Add("Sheet" + i);
            }
            return Keep(new Workbook(aPackage));
        }

        /// <summary>
        /// 关闭全部工作簿, 不保存
        /// </summary>
        public void Close()
        {
            foreach (Workbook aBook in myBooks.ToArray())
            {
                aBook.Close(false, Type.Missing, Type.Missing);
            }
        }

        private Workbook Keep(Workbook paramBook)
        {
            paramBook.Owner = myBooks;
            myBooks.Add(paramBook);
            return paramBook;
        }
    }
}

// Stand-in for Excel automation: Excel is a host program these machines lack, so this reads .xls
// workbooks through NPOI's HSSF, with only the members that ExcelExtractor calls.
using System;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// No Excel instance runs here, so there is nothing to end.
        /// </summary>
        public void Quit()
        { }
    }

    public class ApplicationClass : Application
    { }

    public class Workbooks
    {
        /// <summary>
        /// Loads the .xls file; the fourteen arguments after the name are unused.
        /// </summary>
        public Workbook Open(string Filename, object unused1, object unused2, object unused3, object unused4,
            object unused5, object unused6, object unused7, object unused8, object unused9, object unused10,
            object unused11, object unused12, object unused13, object unused14)
        {
            return new Workbook { Worksheets = new Sheets(new HSSFWorkbook(OleStreams.Open(Filename))) };
        }
    }

    public interface _Workbook
    { }

    public class Workbook : _Workbook
    {
        public Sheets Worksheets { get; internal set; }
    }

    public class Sheets
    {
        private readonly IWorkbook workbook;

        internal Sheets(IWorkbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => workbook.NumberOfSheets;

        /// <summary>
        /// The worksheet at a 1-based index.
        /// </summary>
        public Worksheet this[int index] => new Worksheet(workbook.GetSheetAt(index - 1));
    }

    public interface _Worksheet
    { }

    public class Worksheet : _Worksheet
    {
        private readonly ISheet sheet;

        internal Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// The rectangle of rows and columns that hold cells; A1 alone on an empty sheet.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
                foreach (IRow row in sheet)
                {
                    if (row.FirstCellNum < 0)
                        continue;
                    top = Math.Min(top, row.RowNum);
                    bottom = Math.Max(bottom, row.RowNum);
                    left = Math.Min(left, row.FirstCellNum);
                    right = Math.Max(right, row.LastCellNum - 1);
                }
                if (top == int.MaxValue)
                    return new Range(sheet, 1, 1, 1, 1);
                return new Range(sheet, top + 1, left + 1, bottom - top + 1, right - left + 1);
            }
        }
    }

    /// <summary>
    /// A rectangle of cells; Row and Column are the 1-based sheet row and column of its top-left cell.
    /// </summary>
    public class Range
    {
        private static readonly DataFormatter formatter = new DataFormatter();
        private readonly ISheet sheet;
        private readonly int height, width;

        internal Range(ISheet sheet, int row, int column, int height, int width)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            this.height = height;
            this.width = width;
        }

        public int Row { get; }

        public int Column { get; }

        /// <summary>
        /// The number of cells in the range.
        /// </summary>
        public int Count => height * width;

        public Range Cells => this;

        /// <summary>
        /// Rows and Columns stand for the range by its first column and first row, so their Count is
        /// the number of rows or columns.
        /// </summary>
        public Range Rows => new Range(sheet, Row, Column, height, 1);

        public Range Columns => new Range(sheet, Row, Column, 1, width);

        /// <summary>
        /// The cell at row r and column c counted from this range's top-left cell, which is [1, 1];
        /// an index past the range's end is a cell further on.
        /// </summary>
        public Range this[int r, int c] => new Range(sheet, Row + r - 1, Column + c - 1, 1, 1);

        /// <summary>
        /// The top-left cell as displayed; "" for an empty cell.
        /// </summary>
        public string Text => formatter.FormatCellValue(sheet.GetRow(Row - 1)?.GetCell(Column - 1));
    }
}

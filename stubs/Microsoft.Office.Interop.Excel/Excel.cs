// Stand-in for the Excel COM interop (Microsoft.Office.Interop.Excel, not served; no Excel on this machine): only the members
// this project calls. Workbooks live in NPOI: Open reads a file, Add makes a new .xls workbook, and making the application
// Visible saves each open workbook to the temp folder and opens that file, as Excel would show it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                // Unlike Excel, which shows its window, setting true here writes each open
                // workbook to the temp folder, named after its first sheet, and opens that file
                // with the system's program for .xls.
                visible = value;
                if (value)
                {
                    Workbooks.Show();
                }
            }
        }

        private bool visible;

        public void Quit()
        {
            Workbooks.Close();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private readonly List<Workbook> open = new List<Workbook>();

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            // Only Filename is used here; ReadOnly, Password, Format and the other arguments are
            // ignored, unlike Excel.
            using (FileStream stream = new FileStream(Filename, FileMode.Open, FileAccess.Read))
            {
                return Keep(new Workbook(WorkbookFactory.Create(stream), Filename));
            }
        }

        public Workbook Add(object Template)
        {
            // Template is ignored in this stub; the result is a new .xls workbook with one sheet,
            // Sheet1.
            HSSFWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Keep(new Workbook(book, null));
        }

        public void Close()
        {
            open.Clear();
        }

        internal void Show()
        {
            foreach (Workbook book in open)
            {
                string path = Path.Combine(Path.GetTempPath(), book.Book.GetSheetName(0) + ".xls");
                using (FileStream stream = File.Create(path))
                {
                    book.Book.Write(stream);
                }
                try
                {
                    Process.Start(path);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // No program opens .xls here: the file stays in the temp folder.
                }
            }
        }

        private Workbook Keep(Workbook book)
        {
            open.Add(book);
            return book;
        }
    }

    public class _Workbook
    {
        internal readonly IWorkbook Book;
        internal readonly string FileName;

        internal _Workbook(IWorkbook book, string fileName)
        {
            Book = book;
            FileName = fileName;
            Worksheets = new Sheets(this);
        }

        public Sheets Worksheets { get; private set; }

        /// <summary>Writes the workbook to Filename; the open workbook stays as it is.</summary>
        public void SaveCopyAs(object Filename)
        {
            using (FileStream stream = File.Create(Filename.ToString()))
            {
                Book.Write(stream);
            }
        }

        /// <summary>Closes the workbook; with SaveChanges true an opened file is written back.</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // Filename and RouteWorkbook are ignored here, unlike Excel, which saves under
            // Filename; a workbook made by Add is never written by this method.
            if (SaveChanges is bool && (bool)SaveChanges && FileName != null)
            {
                using (FileStream stream = File.Create(FileName))
                {
                    Book.Write(stream);
                }
            }
        }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(IWorkbook book, string fileName)
            : base(book, fileName)
        {
        }
    }

    public class Sheets
    {
        private readonly _Workbook book;

        internal Sheets(_Workbook book)
        {
            this.book = book;
        }

        /// <summary>The sheet at a 1-based index, or by name.</summary>
        [System.Runtime.CompilerServices.IndexerName("Sheet")]
        public object this[object Index]
        {
            get { return get_Item(Index); }
        }

        public object get_Item(object Index)
        {
            ISheet sheet = Index is string ? book.Book.GetSheet((string)Index) : book.Book.GetSheetAt(Convert.ToInt32(Index) - 1);
            return sheet == null ? null : new Worksheet(sheet);
        }
    }

    public class _Worksheet
    {
        internal readonly ISheet Sheet;

        internal _Worksheet(ISheet sheet)
        {
            Sheet = sheet;
        }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Sheet.Workbook.SetSheetName(Sheet.Workbook.GetSheetIndex(Sheet), WorkbookUtil.CreateSafeSheetName(value)); }
        }

        /// <summary>All cells; Cells[row, column] is one cell (1-based).</summary>
        public Range Cells
        {
            get { return new Range(Sheet, 1, 1, 65536, 256); }
        }

        /// <summary>From A1 to the last row and column that hold something.</summary>
        public Range UsedRange
        {
            get
            {
                int rows = Sheet.PhysicalNumberOfRows == 0 ? 1 : Sheet.LastRowNum + 1;
                int columns = 1;
                for (int r = 0; r < rows; r++)
                {
                    IRow row = Sheet.GetRow(r);
                    if (row != null && row.LastCellNum > columns)
                    {
                        columns = row.LastCellNum;
                    }
                }
                return new Range(Sheet, 1, 1, rows, columns);
            }
        }

        /// <summary>The range of a cell name ("A1"), or from Cell1 to Cell2.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            CellReference first = new CellReference(Cell1.ToString());
            CellReference last = Cell2 is string ? new CellReference((string)Cell2) : first;
            return new Range(Sheet, first.Row + 1, first.Col + 1, last.Row - first.Row + 1, last.Col - first.Col + 1);
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(ISheet sheet)
            : base(sheet)
        {
        }
    }

    /// <summary>A block of cells (1-based row and column, and its size).</summary>
    public class Range
    {
        private readonly ISheet sheet;
        private readonly int row;
        private readonly int column;
        private readonly int rows;
        private readonly int columns;
        private readonly int count;

        internal Range(ISheet sheet, int row, int column, int rows, int columns)
            : this(sheet, row, column, rows, columns, rows * columns)
        {
        }

        private Range(ISheet sheet, int row, int column, int rows, int columns, int count)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.rows = rows;
            this.columns = columns;
            this.count = count;
        }

        /// <summary>The cell at a 1-based offset in this range.</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(sheet, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1, 1, 1); }
        }

        /// <summary>Resize[rows, columns]: the range from the same corner with that size.</summary>
        public RangeResize Resize
        {
            get { return new RangeResize(this); }
        }

        public class RangeResize
        {
            private readonly Range range;

            internal RangeResize(Range range)
            {
                this.range = range;
            }

            public Range this[object RowSize, object ColumnSize]
            {
                get { return new Range(range.sheet, range.row, range.column, Convert.ToInt32(RowSize), Convert.ToInt32(ColumnSize)); }
            }
        }

        /// <summary>The same cells, counted by rows.</summary>
        public Range Rows
        {
            get { return new Range(sheet, row, column, rows, columns, rows); }
        }

        /// <summary>The same cells, counted by columns.</summary>
        public Range Columns
        {
            get { return new Range(sheet, row, column, rows, columns, columns); }
        }

        public int Count
        {
            get { return count; }
        }

        /// <summary>The first cell's text as shown.</summary>
        public object Text
        {
            get
            {
                ICell cell = Cell(row, column, false);
                return cell == null ? "" : new DataFormatter().FormatCellValue(cell, Evaluator(cell));
            }
        }

        /// <summary>Get: the first cell's value. Set: a [rows, columns] array, a one-row array, or one value for every cell.</summary>
        public object Value2
        {
            get
            {
                // Only the first cell comes back even for a larger range, where Excel returns a
                // two-dimensional array.
                ICell cell = Cell(row, column, false);
                if (cell == null)
                {
                    return null;
                }
                CellValue result = Evaluator(cell).Evaluate(cell);
                switch (result == null ? CellType.Blank : result.CellType)
                {
                    case CellType.Numeric:
                        return result.NumberValue;
                    case CellType.Boolean:
                        return result.BooleanValue;
                    case CellType.String:
                        return result.StringValue;
                    default:
                        return null;
                }
            }
            set
            {
                object[,] grid = value as object[,];
                object[] line = value as object[];
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < columns; c++)
                    {
                        object item = grid != null ? (r < grid.GetLength(0) && c < grid.GetLength(1) ? grid[r, c] : null)
                            : line != null ? (c < line.Length ? line[c] : null) : value;
                        Write(Cell(row + r, column + c, true), item);
                    }
                }
            }
        }

        public object Value
        {
            get { return Value2; }
            set { Value2 = value; }
        }

        public bool MergeCells
        {
            // Always false in this stub, where Excel reports whether the cells are merged.
            get { return false; }
            set
            {
                if (value && rows * columns > 1)
                {
                    sheet.AddMergedRegion(new CellRangeAddress(row - 1, row + rows - 2, column - 1, column + columns - 2));
                }
            }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        /// <summary>Widens the range's columns to their contents.</summary>
        public object AutoFit()
        {
            // Widens columns even on a Rows range, where Excel adjusts row heights instead.
            for (int c = 0; c < columns; c++)
            {
                sheet.AutoSizeColumn(column + c - 1);
            }
            return null;
        }

        internal void SetBold(bool bold)
        {
            // Gives each cell a new style holding only the bold font, replacing its other
            // formatting, where Excel changes just the bold setting.
            IFont font = sheet.Workbook.CreateFont();
            font.IsBold = bold;
            ICellStyle style = sheet.Workbook.CreateCellStyle();
            style.SetFont(font);
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    Cell(row + r, column + c, true).CellStyle = style;
                }
            }
        }

        private static IFormulaEvaluator Evaluator(ICell cell)
        {
            return cell.Sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator();
        }

        private ICell Cell(int r, int c, bool create)
        {
            IRow sheetRow = sheet.GetRow(r - 1) ?? (create ? sheet.CreateRow(r - 1) : null);
            return sheetRow == null ? null : sheetRow.GetCell(c - 1) ?? (create ? sheetRow.CreateCell(c - 1) : null);
        }

        /// <summary>Numbers, booleans and dates keep their type; text starting with "=" is a formula, as Excel takes it.</summary>
        private static void Write(ICell cell, object item)
        {
            if (item == null)
            {
                cell.SetBlank();
            }
            else if (item is bool)
            {
                cell.SetCellValue((bool)item);
            }
            else if (item is DateTime)
            {
                // Dates are stored as text in this stub, where Excel stores a date number.
                cell.SetCellValue(((DateTime)item).ToString("yyyy/MM/dd HH:mm"));
            }
            else if (item is string && ((string)item).StartsWith("=") && ((string)item).Length > 1)
            {
                cell.SetCellFormula(((string)item).Substring(1));
                Evaluator(cell).EvaluateFormulaCell(cell);
            }
            else if (item is IConvertible && !(item is string) && !(item is char) && !(item is Enum))
            {
                cell.SetCellValue(Convert.ToDouble(item));
            }
            else
            {
                cell.SetCellValue(item.ToString());
            }
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public bool Bold
        {
            set { range.SetBold(value); }
        }
    }
}

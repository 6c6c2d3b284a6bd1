// Stand-in for Excel's COM server (Microsoft.Office.Interop.Excel), which cannot run here: the
// interfaces UCCheckMoney uses beyond the part's own interop file, and a managed
// ApplicationClass behind them that writes the workbook to an .xlsx file through ClosedXML.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook : _Workbook
    {
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046")]
    public interface Worksheet : _Worksheet
    {
    }

    /// <summary>The managed Excel application: workbooks held in memory until saved.</summary>
    public class ApplicationClass : Application, Workbooks
    {
        private readonly ArrayList _books = new ArrayList();

        public Workbooks Workbooks { get { return this; } }

        public void Quit()
        {
            _books.Clear();
        }

        /// <summary>
        /// Template is ignored; Excel would build the workbook from the template file or type given
        /// here.
        /// </summary>
        public Workbook Add(object Template)
        {
            ManagedWorkbook book = new ManagedWorkbook();
            _books.Add(book);
            return book;
        }

        public IEnumerator GetEnumerator()
        {
            return _books.GetEnumerator();
        }
    }

    internal class ManagedWorkbook : Workbook, Sheets
    {
        internal readonly XLWorkbook Book = new XLWorkbook();
        private readonly ArrayList _sheets = new ArrayList();

        public ManagedWorkbook()
        {
            _sheets.Add(new ManagedWorksheet(this, Book.AddWorksheet("Sheet1")));
        }

        public Sheets Worksheets { get { return this; } }

        /// <summary>Excel collections count from 1.</summary>
        public object this[object Index] { get { return _sheets[Convert.ToInt32(Index) - 1]; } }

        /// <summary>
        /// SaveChanges and Filename are ignored and nothing is written, unlike Excel, which saves
        /// to Filename when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            Book.Dispose();
        }

        public IEnumerator GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }
    }

    internal class ManagedWorksheet : Worksheet
    {
        private readonly ManagedWorkbook _book;
        private readonly IXLWorksheet _sheet;

        public ManagedWorksheet(ManagedWorkbook book, IXLWorksheet sheet)
        {
            _book = book;
            _sheet = sheet;
        }

        public Range Cells { get { return new ManagedRange(_sheet, 1, 1); } }

        public Range this[object Cell1, object Cell2] { get { return Cells.get_Range(Cell1, Cell2); } }

        public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // FileFormat, Password and the other options are ignored: the whole workbook is
            // written by ClosedXML as .xlsx, whereas Excel would write the format FileFormat asks
            // for.
            _book.Book.SaveAs(Filename);
        }
    }

    /// <summary>A block of cells from (row, column) on; Cells is the whole sheet.</summary>
    internal class ManagedRange : Range
    {
        private readonly IXLWorksheet _sheet;
        private readonly int _row, _column, _lastRow, _lastColumn;

        public ManagedRange(IXLWorksheet sheet, int row, int column, int lastRow = 0, int lastColumn = 0)
        {
            _sheet = sheet;
            _row = row;
            _column = column;
            _lastRow = lastRow == 0 ? row : lastRow;
            _lastColumn = lastColumn == 0 ? column : lastColumn;
        }

        private IXLCell Cell(object rowIndex, object columnIndex)
        {
            return _sheet.Cell(_row + Convert.ToInt32(rowIndex) - 1, _column + Convert.ToInt32(columnIndex) - 1);
        }

        /// <summary>A cell counted from 1 within this range; setting writes its value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                IXLCell c = Cell(RowIndex, ColumnIndex);
                return new ManagedRange(_sheet, c.Address.RowNumber, c.Address.ColumnNumber);
            }
            set { Cell(RowIndex, ColumnIndex).Value = value; }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            ManagedRange first = (ManagedRange)Cell1;
            ManagedRange last = Cell2 as ManagedRange ?? first;
            return new ManagedRange(_sheet, first._row, first._column, last._lastRow, last._lastColumn);
        }

        private IXLRange Block { get { return _sheet.Range(_row, _column, _lastRow, _lastColumn); } }

        public object HorizontalAlignment
        {
            // Right and center read back as general here; Excel reports the alignment that is set.
            get { return Block.Style.Alignment.Horizontal == XLAlignmentHorizontalValues.Left ? XlHAlign.xlHAlignLeft : XlHAlign.xlHAlignGeneral; }
            set
            {
                switch ((XlHAlign)Convert.ToInt32(value))
                {
                    case XlHAlign.xlHAlignLeft: Block.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left; break;
                    case XlHAlign.xlHAlignRight: Block.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right; break;
                    case XlHAlign.xlHAlignCenter: Block.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; break;
                    default: Block.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.General; break;
                }
            }
        }
    }
}

// Stand-in for Microsoft Excel's automation interface (Microsoft.Office.Interop.Excel, Microsoft.Office.Core).
// Excel is a host program that is not on these machines: this keeps, in memory, what the project's code sets
// (workbooks, sheets, cell values, charts and their formatting) and reads it back, so that the Excel viewer runs.
// Only the members that the viewer calls are here. Nothing is drawn, printed or laid out; sizes are rough.
// Enum values that the viewer's macros compare with numbers carry those numbers; the others are in order.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary> Formatting object: every property set is kept and read back; one never set reads as a nested object. </summary>
    public class ExcelObject : DynamicObject
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = Get<object>(binder.Name, null) ?? Set(binder.Name, NewChild(binder.Name));
            return true;
        }

        /// <summary> A Font, Border or Borders where the name says so, else a plain formatting object. </summary>
        private static ExcelObject NewChild(string name)
        {
            switch (name)
            {
                case "Font": return new Font();
                case "Border": return new Border();
                case "Borders": return new Borders();
                default: return new ExcelObject();
            }
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            Set(binder.Name, value);
            return true;
        }

        /// <summary> Methods (Select, Delete, get_Characters, ...) do nothing and give the object that their name keeps. </summary>
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = Get<object>(binder.Name, null) ?? Set(binder.Name, new ExcelObject());
            return true;
        }

        protected T Get<T>(string name, T fallback)
        {
            return m_values.TryGetValue(name, out object value) ? (T)value : fallback;
        }

        protected T Set<T>(string name, T value)
        {
            m_values[name] = value;
            return value;
        }
    }

    public class Font : ExcelObject
    {
        public object FontStyle { get { return Get<object>("FontStyle", "Regular"); } set { Set("FontStyle", value); } }
        public object Size { get { return Get<object>("Size", 11.0); } set { Set("Size", value); } }
        public object Name { get { return Get<object>("Name", "Calibri"); } set { Set("Name", value); } }
    }

    public class Border : ExcelObject
    {
        public object Color { get { return Get<object>("Color", 0); } set { Set("Color", value); } }
        public object LineStyle { get { return Get<object>("LineStyle", XlLineStyle.xlLineStyleNone); } set { Set("LineStyle", value); } }
        public object Weight { get { return Get<object>("Weight", XlBorderWeight.xlThin); } set { Set("Weight", value); } }
    }

    public class Borders : ExcelObject
    {
        private readonly Dictionary<XlBordersIndex, Border> m_borders = new Dictionary<XlBordersIndex, Border>();

        public Border this[XlBordersIndex index] => m_borders.TryGetValue(index, out Border border) ? border : m_borders[index] = new Border();

        public object LineStyle { get { return Get<object>("LineStyle", XlLineStyle.xlLineStyleNone); } set { Set("LineStyle", value); } }
        public object Weight { get { return Get<object>("Weight", XlBorderWeight.xlThin); } set { Set("Weight", value); } }
        public object Color { get { return Get<object>("Color", 0); } set { Set("Color", value); } }
    }

    public class AxisTitle : ExcelObject
    {
        public string Caption { get { return Get("Caption", ""); } set { Set("Caption", value); } }
        public Font Font { get; } = new Font();

        /// <summary> Characters of the title (all or from start for length): their Text and Font. </summary>
        public dynamic get_Characters(object start = null, object length = null)
        {
            return Get<ExcelObject>("Characters", null) ?? Set("Characters", new ExcelObject());
        }
    }

    public class Hyperlink : ExcelObject
    {
        public string Address { get; internal set; }
    }

    public class Application
    {
        private readonly List<Workbook> m_workbooks = new List<Workbook>();

        public Application()
        {
            Workbooks = new Workbooks(this);
            Charts = new Charts(this);
            WorksheetFunction = new WorksheetFunction();
        }

        internal List<Workbook> OpenWorkbooks => m_workbooks;
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook => m_workbooks.LastOrDefault();
        public object ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Window ActiveWindow => ActiveWorkbook?.ActiveWindow;
        public Chart ActiveChart { get; internal set; }
        public Charts Charts { get; }
        public Sheets Sheets => ActiveWorkbook?.Sheets;
        public object Selection { get; internal set; }
        public WorksheetFunction WorksheetFunction { get; }
        public string DecimalSeparator => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool ShowWindowsInTaskbar { get; set; } = true;
        public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;
        public int SheetsInNewWorkbook { get; set; } = 1;
        public XlWindowState WindowState { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; } = 800;
        public double Height { get; set; } = 600;
        public string Caption { get; set; } = "Excel stand-in";
        public XlFileFormat DefaultSaveFormat { get; set; } = XlFileFormat.xlOpenXMLWorkbook;
        /// <summary> The stand-in is no Excel version. </summary>
        public string Version => "0";

        public string get_International(XlApplicationInternational index)
        {
            return index == XlApplicationInternational.xlListSeparator ? CultureInfo.CurrentCulture.TextInfo.ListSeparator : DecimalSeparator;
        }

        public double CentimetersToPoints(double centimeters)
        {
            return centimeters / 2.54 * 72;
        }

        public void Quit()
        {
            m_workbooks.Clear();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private readonly Application m_application;

        internal Workbooks(Application application)
        {
            m_application = application;
        }

        public int Count => m_application.OpenWorkbooks.Count;

        /// <summary> A new workbook named after the file, with the application's SheetsInNewWorkbook sheets (a template's content is not read). </summary>
        public Workbook Open(string filename, object updateLinks, object readOnly, object format, object password, object writeResPassword,
            object ignoreReadOnlyRecommended, object origin, object delimiter, object editable, object notify, object converter,
            object addToMru, object local, object corruptLoad)
        {
            var workbook = new Workbook(m_application, Path.GetFileName(filename));
            m_application.OpenWorkbooks.Add(workbook);
            return workbook;
        }

        public void Close()
        {
            m_application.OpenWorkbooks.Clear();
        }
    }

    public class _Workbook
    {
        private readonly List<Window> m_windows = new List<Window>();

        internal _Workbook(Application application, string name)
        {
            Application = application;
            Name = name;
            Sheets = new Sheets(this);
            for (int i = 0; i < application.SheetsInNewWorkbook; i++)
                Sheets.Add();
            Windows = new Windows();
            NewWindow();
        }

        public Application Application { get; }
        public string Name { get; }
        public Sheets Sheets { get; }
        public object ActiveSheet { get; internal set; }
        public Window ActiveWindow => m_windows.Last();
        public Windows Windows { get; }

        public Window NewWindow()
        {
            var window = new Window(Application);
            m_windows.Add(window);
            return window;
        }

        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
            // The saveChanges and filename arguments are ignored and nothing is written; Excel
            // saves the workbook first when saveChanges is true.
            Application.OpenWorkbooks.Remove((Workbook)this);
        }

        /// <summary> Writes each sheet's cells as text: a "[sheet name]" line, then one line per row with tab-separated values. </summary>
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword, object readOnlyRecommended,
            object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage,
            object textVisualLayout, object local)
        {
            var text = new StringBuilder();
            for (int i = 1; i <= Sheets.Count; i++)
                ((_Worksheet)Sheets[i]).WriteTo(text);
            // The fileFormat argument is ignored and the text is always tab-separated; Excel
            // writes the file in the format asked for.
            File.WriteAllText((string)filename, text.ToString());
        }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Application application, string name) : base(application, name)
        {
        }
    }

    public class Sheets
    {
        private readonly _Workbook m_workbook;
        private readonly List<Worksheet> m_sheets = new List<Worksheet>();

        internal Sheets(_Workbook workbook)
        {
            m_workbook = workbook;
        }

        public int Count => m_sheets.Count;

        /// <summary> A sheet by its number (from 1) or its name. </summary>
        public object this[object index]
        {
            get
            {
                if (index is string name)
                    return m_sheets.First(sheet => sheet.Name == name);
                return m_sheets[Convert.ToInt32(index, CultureInfo.InvariantCulture) - 1];
            }
        }

        internal Worksheet Add(int position = -1)
        {
            var sheet = new Worksheet(m_workbook, this, "Sheet" + (m_sheets.Count + 1));
            m_sheets.Insert(position < 0 ? m_sheets.Count : position, sheet);
            m_workbook.ActiveSheet = sheet;
            return sheet;
        }

        internal int IndexOf(_Worksheet sheet)
        {
            return m_sheets.IndexOf((Worksheet)sheet);
        }
    }

    /// <summary> Indexed property Range[cell1, cell2] of a sheet. </summary>
    public class RangeAccessor
    {
        private readonly _Worksheet m_sheet;

        internal RangeAccessor(_Worksheet sheet)
        {
            m_sheet = sheet;
        }

        public Range this[object cell1, object cell2 = null] => m_sheet.get_Range(cell1, cell2);
    }

    public class _Worksheet
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;
        private readonly Dictionary<long, object> m_cells = new Dictionary<long, object>();
        private readonly Dictionary<long, ExcelObject> m_interiors = new Dictionary<long, ExcelObject>();
        private readonly Dictionary<int, double> m_columnWidths = new Dictionary<int, double>();
        private readonly Sheets m_sheets;
        internal readonly List<ChartObject> m_chartObjects = new List<ChartObject>();

        internal _Worksheet(_Workbook workbook, Sheets sheets, string name)
        {
            Workbook = workbook;
            m_sheets = sheets;
            Name = name;
            Range = new RangeAccessor(this);
            Shapes = new Shapes();
            Hyperlinks = new Hyperlinks();
        }

        internal _Workbook Workbook { get; }
        public string Name { get; set; }
        public Application Application => Workbook.Application;
        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Cells);
        public Range Columns => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Columns);
        public RangeAccessor Range { get; }
        public Shapes Shapes { get; }
        public Hyperlinks Hyperlinks { get; }
        public dynamic PageSetup { get; } = NewPageSetup();
        public double StandardHeight => 15;

        private static ExcelObject NewPageSetup()
        {
            dynamic pageSetup = new ExcelObject();
            pageSetup.LeftMargin = 50.0;
            pageSetup.RightMargin = 50.0;
            return pageSetup;
        }

        /// <summary> An A1 address ("B3", "$B$3", "A1:C4", "B:B") or two corner cells or ranges. </summary>
        public Microsoft.Office.Interop.Excel.Range get_Range(object cell1, object cell2 = null)
        {
            Microsoft.Office.Interop.Excel.Range first = cell1 as Microsoft.Office.Interop.Excel.Range ?? Parse((string)cell1);
            if (cell2 == null || cell2 == Type.Missing || cell2 is System.Reflection.Missing)
                return first;
            Microsoft.Office.Interop.Excel.Range second = cell2 as Microsoft.Office.Interop.Excel.Range ?? Parse((string)cell2);
            return new Microsoft.Office.Interop.Excel.Range(this, Math.Min(first.Row, second.Row), Math.Min(first.Column, second.Column),
                Math.Max(first.LastRow, second.LastRow), Math.Max(first.LastColumn, second.LastColumn), RangeKind.Cells);
        }

        private Microsoft.Office.Interop.Excel.Range Parse(string address)
        {
            string[] corners = address.Replace("$", "").Split(':');
            Microsoft.Office.Interop.Excel.Range first = ParseCell(corners[0], true), last = ParseCell(corners[corners.Length - 1], false);
            return new Microsoft.Office.Interop.Excel.Range(this, first.Row, first.Column, last.LastRow, last.LastColumn, RangeKind.Cells);
        }

        private Microsoft.Office.Interop.Excel.Range ParseCell(string cell, bool first)
        {
            int i = 0, column = 0;
            while (i < cell.Length && char.IsLetter(cell[i]))
                column = column * 26 + char.ToUpperInvariant(cell[i++]) - 'A' + 1;
            int row = i < cell.Length ? int.Parse(cell.Substring(i), CultureInfo.InvariantCulture) : (first ? 1 : MaxRows);
            if (column == 0) column = first ? 1 : MaxColumns;
            return new Microsoft.Office.Interop.Excel.Range(this, row, column, row, column, RangeKind.Cells);
        }

        internal object GetCell(int row, int column)
        {
            return m_cells.TryGetValue((long)row * MaxColumns + column, out object value) ? value : null;
        }

        internal void SetCell(int row, int column, object value)
        {
            long key = (long)row * MaxColumns + column;
            if (value == null || value as string == "")
                m_cells.Remove(key);
            else
                m_cells[key] = value;
        }

        internal IEnumerable<KeyValuePair<long, object>> CellsIn(Microsoft.Office.Interop.Excel.Range range)
        {
            return m_cells.Where(cell => cell.Key / MaxColumns >= range.Row && cell.Key / MaxColumns <= range.LastRow
                && cell.Key % MaxColumns >= range.Column && cell.Key % MaxColumns <= range.LastColumn).ToList();
        }

        internal void ClearCells(Microsoft.Office.Interop.Excel.Range range)
        {
            foreach (var cell in CellsIn(range))
                m_cells.Remove(cell.Key);
        }

        internal ExcelObject GetInterior(int row, int column)
        {
            long key = (long)row * MaxColumns + column;
            return m_interiors.TryGetValue(key, out ExcelObject interior) ? interior : m_interiors[key] = new ExcelObject();
        }

        internal double GetColumnWidth(int column)
        {
            return m_columnWidths.TryGetValue(column, out double width) ? width : 8.43;
        }

        internal void SetColumnWidth(int column, double width)
        {
            m_columnWidths[column] = width;
        }

        public void Activate()
        {
            Workbook.ActiveSheet = this;
        }

        /// <summary> Copies the sheet's cells into a new sheet after (or before) the given one, which becomes the active sheet. </summary>
        public void Copy(object before, object after)
        {
            var anchor = (after as _Worksheet) ?? (before as _Worksheet);
            int position = m_sheets.IndexOf(anchor) + (after is _Worksheet ? 1 : 0);
            // The copy gets the next "SheetN" name, where Excel names it after the source sheet
            // with a number in brackets. Only the cell values are copied; the formatting and the
            // charts are not.
            Worksheet copy = m_sheets.Add(position);
            foreach (var cell in m_cells)
                copy.m_cells[cell.Key] = cell.Value;
        }

        public object ChartObjects(object index)
        {
            var all = new ChartObjects(m_chartObjects);
            return index == null || index == Type.Missing || index is System.Reflection.Missing ? (object)all : all.Item(index);
        }

        /// <summary> Printing: nothing is printed. </summary>
        public void PrintOut(object from, object to, object copies, object preview, object activePrinter, object printToFile, object collate, object prToFileName)
        {
        }

        internal void WriteTo(StringBuilder text)
        {
            text.AppendLine("[" + Name + "]");
            if (m_cells.Count == 0)
                return;
            long lastRow = m_cells.Keys.Max(key => key / MaxColumns);
            long lastColumn = m_cells.Keys.Max(key => key % MaxColumns);
            for (int row = 1; row <= lastRow; row++)
                text.AppendLine(string.Join("\t", Enumerable.Range(1, (int)lastColumn)
                    .Select(column => Convert.ToString(GetCell(row, column), CultureInfo.InvariantCulture))));
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(_Workbook workbook, Sheets sheets, string name) : base(workbook, sheets, name)
        {
        }
    }

    internal enum RangeKind
    {
        Cells,
        Columns
    }

    /// <summary> A block of cells of a sheet (rows and columns from 1). </summary>
    public class Range
    {
        private readonly _Worksheet m_sheet;
        private readonly RangeKind m_kind;

        internal Range(_Worksheet sheet, int row, int column, int lastRow, int lastColumn, RangeKind kind)
        {
            m_sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
            m_kind = kind;
        }

        public int Row { get; }
        public int Column { get; }
        internal int LastRow { get; }
        internal int LastColumn { get; }
        public Borders Borders { get; } = new Borders();
        public Font Font { get; } = new Font();
        public dynamic Interior => m_sheet.GetInterior(Row, Column);
        public object NumberFormat { get; set; } = "General";
        public object WrapText { get; set; } = false;
        public object HorizontalAlignment { get; set; }
        public object MergeCells { get; set; } = false;

        /// <summary> Cells[row, column] of a block of cells, Columns[column] of a block of columns; setting it sets the cell's value. </summary>
        public object this[object rowIndex, object columnIndex = null]
        {
            get
            {
                int first = Convert.ToInt32(rowIndex, CultureInfo.InvariantCulture);
                if (m_kind == RangeKind.Columns)
                    return new Range(m_sheet, Row, Column + first - 1, LastRow, Column + first - 1, RangeKind.Cells);
                int column = Column + Convert.ToInt32(columnIndex, CultureInfo.InvariantCulture) - 1;
                return new Range(m_sheet, Row + first - 1, column, Row + first - 1, column, RangeKind.Cells);
            }
            set { ((Range)this[rowIndex, columnIndex]).Value = value; }
        }

        /// <summary> The top left cell's value; setting it sets every cell of the block (a two-dimensional array: cell by cell). </summary>
        public object Value
        {
            // Excel gives a two-dimensional array, indexed from 1, for a block of more than one
            // cell; this stub gives only the top left cell's value, whatever the block's size.
            get { return m_sheet.GetCell(Row, Column); }
            set { set_Value(null, value); }
        }

        public object Value2
        {
            // Value2 here is the same as Value, unlike Excel, where Value2 gives dates and
            // currency amounts as plain doubles instead of Date and Currency values.
            get { return Value; }
            set { Value = value; }
        }

        public void set_Value(object rangeValueDataType, object value)
        {
            if (value is Array array && array.Rank == 2)
            {
                // Every element of the array is written from the top left cell, even past the
                // block's last row or column; Excel fills only the block, cutting off a larger
                // array and repeating or padding a smaller one.
                for (int r = 0; r < array.GetLength(0); r++)
                    for (int c = 0; c < array.GetLength(1); c++)
                        m_sheet.SetCell(Row + r, Column + c, array.GetValue(r + array.GetLowerBound(0), c + array.GetLowerBound(1)));
                return;
            }
            // Only up to 10001 rows and 1001 columns from the top left cell are written, so a
            // whole-sheet or whole-column block is only partly filled; Excel sets every cell of
            // the block.
            for (int r = Row; r <= Math.Min(LastRow, Row + 10000); r++)
                for (int c = Column; c <= Math.Min(LastColumn, Column + 1000); c++)
                    m_sheet.SetCell(r, c, value);
        }

        public Range get_Resize(object rows, object columns)
        {
            return new Range(m_sheet, Row, Column, Row + Convert.ToInt32(rows, CultureInfo.InvariantCulture) - 1,
                Column + Convert.ToInt32(columns, CultureInfo.InvariantCulture) - 1, m_kind);
        }

        /// <summary> Width in characters of the first column. </summary>
        public object ColumnWidth
        {
            get { return m_sheet.GetColumnWidth(Column); }
            set
            {
                for (int c = Column; c <= Math.Min(LastColumn, Column + 1000); c++)
                    m_sheet.SetColumnWidth(c, Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary> Width in points, roughly 5.25 points a character. </summary>
        public object Width => Enumerable.Range(Column, Math.Min(LastColumn, Column + 1000) - Column + 1).Sum(c => m_sheet.GetColumnWidth(c) * 5.25);

        internal int CountNonEmpty => m_sheet.CellsIn(this).Count();

        public void ClearContents()
        {
            m_sheet.ClearCells(this);
        }

        public void Clear()
        {
            // Only the values are removed, as in ClearContents; Excel's Clear also removes the
            // formats, and here fonts, borders, interiors and number formats stay as they were.
            m_sheet.ClearCells(this);
        }

        public object Select()
        {
            m_sheet.Application.Selection = this;
            return true;
        }

        /// <summary> Printing: nothing is printed. </summary>
        public void PrintOut(object from, object to, object copies, object preview, object activePrinter, object printToFile, object collate, object prToFileName)
        {
        }
    }

    public class WorksheetFunction
    {
        /// <summary> The number of cells that hold a value in the ranges. </summary>
        public double CountA(params object[] ranges)
        {
            // Arguments that are not Range objects are skipped; Excel's CountA also counts each
            // such argument that is not empty as one.
            return ranges.OfType<Range>().Sum(range => range.CountNonEmpty);
        }
    }

    public class Hyperlinks
    {
        /// <summary> Links the anchor cell to the address; the cell shows TextToDisplay (or the address). </summary>
        public object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            ((Range)Anchor).Value = TextToDisplay ?? Address;
            return new Hyperlink { Address = Address };
        }
    }

    public class Window
    {
        internal Window(Application application)
        {
            Application = application;
        }

        public Application Application { get; }
        public string Caption { get; set; }
        public XlWindowState WindowState { get; set; }
        public bool DisplayVerticalScrollBar { get; set; } = true;
        public double UsableWidth => Application.Width;
        public double UsableHeight => Application.Height;
        public object Zoom { get; set; } = 100.0;

        public void Activate()
        {
        }
    }

    public class Windows
    {
        public void Arrange(XlArrangeStyle arrangeStyle, object activeWorkbook, object syncHorizontal, object syncVertical)
        {
        }
    }

    public class Shape
    {
        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public object Placement { get; set; }
        internal Shapes Owner { get; set; }

        public void Delete()
        {
            Owner.Remove(this);
        }

        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, object Scale = null)
        {
            Width *= Factor;
        }

        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, object Scale = null)
        {
            Height *= Factor;
        }

        public void IncrementLeft(float increment)
        {
            Left += increment;
        }

        public void IncrementTop(float increment)
        {
            Top += increment;
        }
    }

    public class Shapes
    {
        private readonly List<Shape> m_shapes = new List<Shape>();

        public int Count => m_shapes.Count;

        /// <summary> A shape by its number (from 1) or its name. </summary>
        public Shape Item(object index)
        {
            if (index is string name)
                return m_shapes.First(shape => shape.Name == name);
            return m_shapes[Convert.ToInt32(index, CultureInfo.InvariantCulture) - 1];
        }

        public Shape AddPicture(string filename, MsoTriState linkToFile, MsoTriState saveWithDocument, float left, float top, float width, float height)
        {
            // The file is not read and the width and height are kept as given; Excel loads the
            // picture, and -1 for either size makes it keep the picture's own size.
            return Add(new Shape { Name = "Picture " + (Count + 1), Left = left, Top = top, Width = width, Height = height });
        }

        internal Shape Add(Shape shape)
        {
            shape.Owner = this;
            m_shapes.Add(shape);
            return shape;
        }

        internal void Remove(Shape shape)
        {
            m_shapes.Remove(shape);
        }
    }

    public class Charts
    {
        private readonly Application m_application;

        internal Charts(Application application)
        {
            m_application = application;
        }

        /// <summary> A new chart, which becomes the active chart; Location puts it on a sheet. </summary>
        public object Add(object before = null, object after = null, object count = null)
        {
            // The arguments are ignored and the chart goes into no sheet list; Excel adds a chart
            // sheet to the workbook, which Sheets and Count then include.
            return m_application.ActiveChart = new Chart(m_application);
        }
    }

    public class ChartObject
    {
        internal ChartObject(Chart chart)
        {
            Chart = chart;
        }

        public Chart Chart { get; }

        public object Activate()
        {
            Chart.Application.ActiveChart = Chart;
            return true;
        }
    }

    public class ChartObjects
    {
        private readonly List<ChartObject> m_chartObjects;

        internal ChartObjects(List<ChartObject> chartObjects)
        {
            m_chartObjects = chartObjects;
        }

        public int Count => m_chartObjects.Count;

        public object Item(object index)
        {
            return m_chartObjects[Convert.ToInt32(index, CultureInfo.InvariantCulture) - 1];
        }
    }

    public class Axis
    {
        public XlAxisGroup AxisGroup { get; internal set; }
        public AxisTitle AxisTitle { get; } = new AxisTitle();
        public XlAxisCrosses Crosses { get; set; }
        public double CrossesAt { get; set; }
        public bool HasMajorGridlines { get; set; }
        public bool HasMinorGridlines { get; set; }
        public bool HasTitle { get; set; }
        public dynamic MajorGridlines { get; } = new ExcelObject();
        public XlTickMark MajorTickMark { get; set; }
        public XlTickMark MinorTickMark { get; set; }
        public double MajorUnit { get; set; } = 0.2;
        public double MinorUnit { get; set; } = 0.04;
        public double MaximumScale { get; set; } = 1;
        public double MinimumScale { get; set; }
        public bool MaximumScaleIsAuto { get; set; } = true;
        public bool MinimumScaleIsAuto { get; set; } = true;
        public bool ReversePlotOrder { get; set; }
        public XlScaleType ScaleType { get; set; } = XlScaleType.xlScaleLinear;
        public dynamic TickLabels { get; } = new ExcelObject();
    }

    public class Series
    {
        public string Name { get; set; }
        public object Values { get; set; }
        public object XValues { get; set; }
        public XlAxisGroup AxisGroup { get; set; }
        public Border Border { get; } = new Border();
        public dynamic ErrorBars { get; } = new ExcelObject();
        public object MarkerBackgroundColor { get; set; }
        public object MarkerForegroundColor { get; set; }
        public int MarkerSize { get; set; } = 5;
        public XlMarkerStyle MarkerStyle { get; set; }

        public object ErrorBar(XlErrorBarDirection Direction, XlErrorBarInclude Include, XlErrorBarType Type, object Amount = null, object MinusValues = null)
        {
            return ErrorBars;
        }
    }

    public class _Chart
    {
        private readonly Dictionary<Tuple<XlAxisType, XlAxisGroup>, Axis> m_axes = new Dictionary<Tuple<XlAxisType, XlAxisGroup>, Axis>();
        private readonly List<Series> m_series = new List<Series>();

        internal _Chart(Application application)
        {
            Application = application;
            ChartArea.Width = 480.0;
            ChartArea.Height = 300.0;
        }

        internal Application Application { get; }
        public string Name { get; internal set; } = "Chart";
        public XlChartType ChartType { get; set; }
        public bool HasTitle { get; set; }
        public dynamic ChartArea { get; } = new ExcelObject();
        public dynamic PlotArea { get; } = new ExcelObject();
        public dynamic ChartTitle { get; } = new ExcelObject();
        public dynamic Legend { get; } = new ExcelObject();
        public Range SourceData { get; private set; }

        public object Axes(object type, object axisGroup)
        {
            var key = Tuple.Create((XlAxisType)type, (XlAxisGroup)axisGroup);
            return m_axes.TryGetValue(key, out Axis axis) ? axis : m_axes[key] = new Axis { AxisGroup = key.Item2 };
        }

        public void set_HasAxis(object type, object axisGroup, object value)
        {
            // Setting the value to false does nothing, and an axis already made stays in Axes;
            // Excel removes the axis.
            if (value is bool has && has)
                Axes(type, axisGroup);
        }

        /// <summary> The series with the number (from 1); series are made as they are asked for. </summary>
        public object SeriesCollection(object index = null)
        {
            // A number past the last series adds empty series instead of failing as in Excel, and
            // a missing index gives series 1, where Excel gives the whole collection.
            int number = Convert.ToInt32(index ?? 1, CultureInfo.InvariantCulture);
            while (m_series.Count < number)
                m_series.Add(new Series());
            return m_series[number - 1];
        }

        public void SetSourceData(Range Source, object PlotBy = null)
        {
            SourceData = Source;
        }

        /// <summary> Puts the chart on the named sheet as an embedded chart ("sheet Chart n"), with its shape ("Chart n"). </summary>
        public Chart Location(XlChartLocation where, object name)
        {
            // The where argument is ignored, so the chart is always embedded in the named sheet;
            // Excel can also move it to a chart sheet of its own, and it removes the chart sheet
            // the chart came from.
            var sheet = (_Worksheet)Application.ActiveWorkbook.Sheets[name];
            sheet.m_chartObjects.Add(new ChartObject((Chart)this));
            string shapeName = "Chart " + sheet.m_chartObjects.Count;
            Name = sheet.Name + " " + shapeName;
            sheet.Shapes.Add(new Shape { Name = shapeName, Width = 480, Height = 300 });
            return (Chart)this;
        }

        /// <summary> Printing: nothing is printed. </summary>
        public void PrintOut(object from, object to, object copies, object preview, object activePrinter, object printToFile, object collate, object prToFileName)
        {
        }
    }

    public class Chart : _Chart
    {
        internal Chart(Application application) : base(application)
        {
        }
    }

    public enum XlApplicationInternational
    {
        xlDecimalSeparator,
        xlListSeparator
    }

    public enum XlArrangeStyle
    {
        xlArrangeStyleTiled
    }

    public enum XlAxisCrosses
    {
        xlAxisCrossesCustom
    }

    public enum XlAxisGroup
    {
        xlPrimary,
        xlSecondary
    }

    public enum XlAxisType
    {
        xlCategory,
        xlValue
    }

    public enum XlBorderWeight
    {
        xlHairline,
        xlMedium,
        xlThick,
        xlThin
    }

    public enum XlBordersIndex
    {
        xlEdgeBottom,
        xlEdgeLeft,
        xlEdgeRight,
        xlEdgeTop,
        xlInsideVertical
    }

    public enum XlCalculation
    {
        xlCalculationAutomatic,
        xlCalculationManual
    }

    public enum XlChartLocation
    {
        xlLocationAsObject
    }

    public enum XlChartType
    {
        xlXYScatterLines
    }

    public enum XlColorIndex
    {
        xlColorIndexAutomatic
    }

    public enum XlEndStyleCap
    {
        xlCap
    }

    public enum XlErrorBarDirection
    {
        xlY
    }

    public enum XlErrorBarInclude
    {
        xlErrorBarIncludeBoth
    }

    public enum XlErrorBarType
    {
        xlErrorBarTypeCustom
    }

    public enum XlFileFormat
    {
        xlOpenXMLWorkbook,
        xlWorkbookNormal
    }

    public enum XlHAlign
    {
        xlHAlignCenter
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlDash = -4115,
        xlDashDot = 4,
        xlDot = -4118,
        xlLineStyleNone = -4142
    }

    public enum XlMarkerStyle
    {
        xlMarkerStyleCircle = 8,
        xlMarkerStyleDiamond = 2,
        xlMarkerStyleNone = -4142,
        xlMarkerStylePlus = 9,
        xlMarkerStyleSquare = 1,
        xlMarkerStyleTriangle = 3,
        xlMarkerStyleX = -4168
    }

    public enum XlPattern
    {
        xlPatternSolid
    }

    public enum XlPlacement
    {
        xlFreeFloating
    }

    public enum XlRowCol
    {
        xlColumns
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange
    }

    public enum XlScaleType
    {
        xlScaleLinear,
        xlScaleLogarithmic
    }

    public enum XlTickMark
    {
        xlTickMarkCross,
        xlTickMarkInside
    }

    public enum XlWindowState
    {
        xlMaximized,
        xlMinimized
    }

}

namespace Microsoft.Office.Core
{
    public enum MsoScaleFrom
    {
        msoScaleFromTopLeft
    }

    public enum MsoTriState
    {
        msoFalse,
        msoTrue
    }

}

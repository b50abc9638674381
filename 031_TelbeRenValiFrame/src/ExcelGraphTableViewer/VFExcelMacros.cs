/*
 * Builds a formatted table and an embedded XY scatter chart in a running Excel instance through
 * COM interop. Each public method takes one delimited parameter string, splits it with SplitRows
 * and reads the fields by fixed position, so callers must send the fields in exactly the order
 * each method reads them. writeDataInitial sets column formats and widths, the merged title,
 * header lines and column data on the active sheet. AddScatterLinesChart embeds and styles a
 * chart, SetAllSeriesAndLegends restyles existing series of a sheet's first chart object, and
 * SetAxis configures the axes. GetColumn turns offsets into column letters for the A1-style
 * addresses used throughout.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Microsoft.VisualBasic;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.ExcelGraphTableViewer
{
    public class VFExcelMacros
    {
        /// <summary>
        /// The Excel application whose active sheet, active workbook, charts, worksheet functions
        /// and selection every method reads or changes, so results depend on what is active when a
        /// method is called.
        /// </summary>
        private readonly Application m_ExcelApp;

        /// <summary>
        /// writeDataInitial resets this to empty. SetAxis clears the contents of the range it names
        /// on the active sheet only when it is non-empty.
        /// </summary>
        private string temporaryDataRangeForIntialization;
        public VFExcelMacros(Application excelApp)
        {
            m_ExcelApp = excelApp;
        }
        /// <summary>
        /// Splits on the factory's shared separator with no limit on the number of parts and a
        /// case-sensitive compare, so empty fields between adjacent separators are kept and field
        /// positions stay fixed.
        /// </summary>
        private string[] SplitRows(string input)
        {
            return Strings.Split(input, VFGraphTableViewerFactory.m_sStringSeparator, -1, CompareMethod.Binary);

        }

        /// <summary>
        /// Parameter fields in order are top table row, first column (1-based), row count, column
        /// count, hasTitle, maximum table width in points, isCatalog, full title and title row,
        /// then header lines from index 9. The format string holds a number-format and width pair
        /// for each column. The data string holds, for each column, a count followed by that many
        /// values.
        /// </summary>
        public void writeDataInitial(
            string paramStr, 
            string dataStr, 
            string formatStr
            )
        {

            double widthAdjust = 0;
            temporaryDataRangeForIntialization = "";
            string rng;

            int c;
            long nextRow;
            long colCounter;

            string[] param = SplitRows(paramStr);
            string[] data = SplitRows(dataStr);
            // Column c reads its number format from format[2c] and its width in character units
            // from format[2c+1].
            string[] format = SplitRows(formatStr);

            long iTopRow = Convert.ToInt32(param[0]);
            int iFirstCol = Convert.ToInt32(param[1]);

            long nrows = Convert.ToInt32(param[2]);
            int ncols = Convert.ToInt32(param[3]);

            bool hasTitle = Convert.ToBoolean(param[4]);
            double maxWidth = Convert.ToDouble(param[5]);

            bool isCatalog = Convert.ToBoolean(param[6]);
            string fullTitle = param[7];

            long iRowTitle = Convert.ToInt32(param[8]);
            // Index of the first header line in param. It doubles as the loop counter, and its
            // offset from 9 picks the sheet row.
            long firstDataRow = 9;

            double accumWidth = 0;
            int lastCol = 0;
            double lastColWidth = 0;
            // A flag per column, set to 1 for "$" columns, whose data values are later written as
            // hyperlinks rather than plain values.
            int[] isHyperlink = new int[ncols + 1];

            Worksheet activeSheet = (Worksheet)m_ExcelApp.ActiveSheet;

            // Applies each column's format and width while summing the point widths, to find the
            // first column whose right edge passes maxWidth.
            for (c = 0; c <= ncols - 1; c += 1)
            {
                long ic = c * 2;
                Microsoft.Office.Interop.Excel.Range activeRange = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)m_ExcelApp.ActiveSheet).Columns[c + iFirstCol];
                activeRange.NumberFormat = format[ic];
                // Text-format columns wrap. For the first column, rows 1 to iTopRow-1 are set back
                // to not wrapping, so only cells from the table row down wrap in that column.
                if (format[ic] == "@")
                {
                    activeRange.WrapText = true;
                    if (c == 0)
                    {
                        // GetColumn("A", n-1) gives the letter of 1-based column n. With iFirstCol
                        // 1 and c 0 this is "A", giving "A1:A4" when iTopRow is 5.
                        string titleCol = GetColumn("A", iFirstCol - 1 + c);
                        rng = titleCol + "1:" + titleCol + Strings.Format(iTopRow - 1, "");
                        activeSheet.Range[rng].WrapText = false;
                    }
                }
                else if (format[ic] == "$")
                {
                    // "$" is still written as the column's NumberFormat above; this flag only
                    // changes how the data loop writes the column's values.
                    isHyperlink[c] = 1;
                }
                // Conversion.Val reads the leading number of the width string and yields 0 if
                // there is none.
                double thisColWidth = Conversion.Val(format[ic + 1]);
                activeRange.ColumnWidth = thisColWidth;
                // ColumnWidth is in character units while Width reads back in points, so
                // accumWidth is the table width in points so far.
                accumWidth = accumWidth + (double)activeRange.Width;
                // Set once, from the first column, as points per character unit. It is used later
                // to turn leftover points back into a ColumnWidth.
                if (VFMath.AlmostEqual(lastColWidth, 0))
                {
                    lastColWidth = (double)activeRange.Width / thisColWidth;
                }
                if (lastCol == 0)
                {
                    // Only the first overflowing column is recorded. widthAdjust is the space left
                    // before that column, in character units, plus 2. For example, maxWidth 500,
                    // earlier columns totalling 400 points and 5 points per unit give 100/5+2 =
                    // 22.
                    if (accumWidth > maxWidth)
                    {
                        lastCol = c + iFirstCol;
                        widthAdjust = (maxWidth - (accumWidth - (double)activeRange.Width)) / lastColWidth + 2;
                    }
                }
            }
            if (lastCol > 0)
            {
                // lastCol - iFirstCol equals the overflowing column's index c, which is below
                // ncols, so this branch runs whenever an overflow was found.
                if (ncols >= lastCol - iFirstCol)
                {
                    // Moves back to the column before the overflow and widens it by the leftover.
                    // Continuing the example, a 40-unit column becomes 40+22+1 = 63 units wide.
                    lastCol -= 1;
                    widthAdjust = (double)((Microsoft.Office.Interop.Excel.Range)activeSheet.Columns[lastCol, System.Type.Missing]).ColumnWidth + widthAdjust + 1;
                }
            }
            else
            {
                // No overflow, so the column just past the data gets the unused width. For
                // example, maxWidth 500, 400 points used and 5 points per unit give (500-400)/5+2
                // = 22.
                lastCol = ncols + iFirstCol;
                widthAdjust = (maxWidth - accumWidth) / lastColWidth + 2;
            }
            ((Microsoft.Office.Interop.Excel.Range)activeSheet.Columns[lastCol, System.Type.Missing]).ColumnWidth = widthAdjust;

            // Row 1, from the first data column to lastCol, is merged and holds the full title.
            // For iFirstCol 1 and lastCol 3 this is "A1:C1".
            rng = GetColumn("A", iFirstCol - 1) + "1"
                 + ":" + GetColumn("A", lastCol - 1) + "1";
            Microsoft.Office.Interop.Excel.Range titleRange = activeSheet.Range[rng];
            titleRange.MergeCells = true;
            titleRange.Value = fullTitle;
            // Writes each header line from param[9] up to, but not including, the last element.
            // Each line is split on "~" into cells starting at column A. param[9] goes to row
            // iRowTitle, param[10] to the next row, and so on.
            for (; firstDataRow < (Information.UBound(param, 1)); firstDataRow++)
            {
                long iCol = 0;
                string[] dataLine = Strings.Split(param[firstDataRow], "~", -1, CompareMethod.Binary);
                for (; iCol <= Information.UBound(dataLine, 1);
                        iCol = iCol + 1)
                {
                    ((Microsoft.Office.Interop.Excel.Range)activeSheet.Cells[iRowTitle + firstDataRow - 9, iCol + 1]).Value = dataLine[iCol];
                }

            }


            // Only when hasTitle is false, cell A of the title row is set to 12-point bold.
            if (!hasTitle)
            {
                Font titleFont =
                        ((Microsoft.Office.Interop.Excel.Range)activeSheet.Cells[iRowTitle, 1]).Font;
                titleFont.Size = 12;
                titleFont.FontStyle = "Bold";
            }
            if (ncols > 0)
            {
                // The header row range runs from the first data column to the column whose letter
                // is GetColumn("A", ncols). With iFirstCol 1, ncols 3 and iTopRow 5 this is
                // "A5:D5".
                rng = GetColumn("A", iFirstCol - 1) +
                       Strings.Format(iTopRow, "") +
                       ":" + GetColumn("A", ncols) +
                       Strings.Format(iTopRow, "");
                Microsoft.Office.Interop.Excel.Range range = activeSheet.Range[rng];
                range.NumberFormat = "@";
                range.WrapText = true;
                range.HorizontalAlignment =
                            XlHAlign.xlHAlignCenter;
                // Read position in the data stream. It is shared across all columns, so each
                // column's count must match the number of values that follow it.
                long iRow = 0;
                for (c = iFirstCol; c <= (iFirstCol + ncols - 1); c += 1)
                {
                    // Each column's block starts with a value count. A count of 1 or more puts the
                    // first value in the header row and the rest below it. For example,
                    // "3","Name","x1","x2" gives Name at iTopRow, then x1 and x2 in the next two
                    // rows. A count of 0 consumes only the count itself.
                    long colCount = Convert.ToInt32(data[iRow]);
                    iRow += 1;
                    if (colCount >= 1)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)activeSheet.Cells[iTopRow, c]).Value = data[iRow];
                        iRow += 1;
                        nextRow = iTopRow + 1;
                        colCount -= 1;
                    }
                    else
                    {
                        // With a count of 0, colCount stays 0 and nothing more is written for this
                        // column.
                        nextRow = iTopRow;
                    }
                    if (colCount > 0)
                    {
                        // isHyperlink is indexed from 0, while c here is the sheet column number,
                        // hence the subtraction.
                        if (isHyperlink[c - iFirstCol] == 1)
                        {
                            for (colCounter = nextRow; colCounter <= (nextRow + colCount - 1); colCounter += 1)
                            {
                                // The cell shows only the text getLinkText derives from the
                                // address, not the full address.
                                Microsoft.Office.Interop.Excel.Hyperlink myHyperLink = (Microsoft.Office.Interop.Excel.Hyperlink)activeSheet.Hyperlinks.Add(
                                    Anchor: activeSheet.Cells[colCounter, c],
                                    Address: data[iRow],
                                    SubAddress: "",
                                    ScreenTip: "",
                                    TextToDisplay: getLinkText(data[iRow])
                                );
                                iRow += 1;
                            }
                        }
                        else
                        {
                            for (colCounter = nextRow; colCounter <= (nextRow + colCount - 1); colCounter += 1)
                            {
                                ((Microsoft.Office.Interop.Excel.Range)activeSheet.Cells[colCounter, c]).Value = data[iRow];
                                iRow += 1;
                            }
                        }
                    }
                }
                // The bitwise | evaluates both operands, which is harmless for bools. Borders are
                // drawn for multi-row tables or any catalog.
                if (nrows > 1 | isCatalog)
                {
                    // The box runs from the first data column to the column of GetColumn("A",
                    // ncols-1), over nrows rows. With iFirstCol 1, ncols 3, iTopRow 5 and nrows 10
                    // this is "A5:C14".
                    rng = GetColumn("A", iFirstCol - 1)
                                + Strings.Format(iTopRow, "") + ":" + GetColumn("A", ncols - 1)
                            + Strings.Format(iTopRow + nrows - 1, "");
                    Borders border = activeSheet.Range[rng].Borders;
                    border.LineStyle = XlLineStyle.xlContinuous;
                    border.Weight = XlBorderWeight.xlThin;
                }
            }
        }
        /// <summary>
        /// Converts a one- or two-letter column name plus an offset into a column name of one or
        /// two letters. Any other input length returns an empty string. For example, ("A", 27)
        /// gives "AB".
        /// </summary>
        public string GetColumn(string startCol, int offset)
        {
            string returnValue = null;
            int dLastColCode = Strings.Asc("Z");
            int dFirstColCode = Strings.Asc("A");
            int lStartLen = Strings.Len(startCol);
            int dNumCols = dLastColCode - dFirstColCode + 1;
            if (lStartLen >= 1 && lStartLen <= 2)
            {
                // Zero-based index of the first letter, so "A" is 0 and "C" is 2.
                int lColCodeA = Strings.Asc(startCol) - dFirstColCode;
                if (lStartLen > 1)
                {
                    string sColCodeB = Strings.Mid(startCol, 2, 1);
                    // A two-letter start is indexed as (first+1)*26 + second. For example, "AB" is
                    // (0+1)*26+1 = 27.
                    lColCodeA = ((lColCodeA + 1) * dNumCols) + (Strings.Asc(sColCodeB) - dFirstColCode);
                }
                int dTryColCode = lColCodeA + offset;
                // Indexes of 26 and above become two letters: index/26 - 1 for the first and
                // index%26 for the second. For 27 this gives 0 and 1, so "AB"; for 51 it gives 0
                // and 25, so "AZ".
                if (dTryColCode >= dNumCols)
                {
                    char cFirstCode = Convert.ToChar((dTryColCode / dNumCols) - 1 + dFirstColCode);
                    char cSecondCode = Convert.ToChar((dTryColCode % dNumCols) + dFirstColCode);
                    returnValue = new string(new char[2] { cFirstCode, cSecondCode });
                }
                else
                {
                    // Indexes 0 to 25 map directly to "A" to "Z".
                    returnValue = new string(new char[1] { (char)(dTryColCode + dFirstColCode) });
                }
            }
            else
            {
                returnValue = "";
            }
            return returnValue;
        }

        /// <summary>
        /// Embeds an XY scatter-with-lines chart on the sheet over dataRange, plotted by columns.
        /// It sizes and places the chart at the given point coordinates, applies fixed border and
        /// fill styles, and finally writes the two-line title.
        /// </summary>
        public void AddScatterLinesChart(
            _Worksheet activeSheet,
            double chartLeft,
            double chartTop,
            double chartWidth,
            double chartHeight,
            string dataRange,
            string title,
            string subTitle,
            string XAxisTitle,
            string YAxisTitle
            )
        {
            double scaleX = 1.0;
            double scaleY = 1.0;
            string sheetName = activeSheet.Name;

            // Charts.Add makes a chart sheet. Location then moves it onto the worksheet as an
            // embedded object.
            Microsoft.Office.Interop.Excel.Chart chart = (Microsoft.Office.Interop.Excel.Chart)m_ExcelApp.Charts.Add();
            chart.Location(XlChartLocation.xlLocationAsObject, sheetName);
            // A short pause after the move before the active chart is read back.
            System.Threading.Thread.Sleep(100);
            // If no chart is active after the move, the sheet's first chart object is activated so
            // ActiveChart can be read.
            if (m_ExcelApp.ActiveChart == null)
            {
                {
                    var withBlock = activeSheet.ChartObjects(1) as Microsoft.Office.Interop.Excel.ChartObject;
                    if (withBlock != null)
                    {
                        withBlock.Activate();
                    }
                }
            }
            // From here on the code works on whatever chart is active, not the object returned by
            // Charts.Add.
            chart = m_ExcelApp.ActiveChart;
            // Strips the sheet name and one separator character from the front of the chart's
            // name. For example, "Data Chart 1" on sheet "Data" gives "Chart 1", which is then
            // looked up in the sheet's Shapes.
            string chartName = Strings.Right(
                    chart.Name,
                    Strings.Len(chart.Name) - Strings.Len(sheetName) - 1
                );

            chart.ChartType = Microsoft.Office.Interop.Excel.XlChartType.xlXYScatterLines;
            chart.SetSourceData(
                    Source: activeSheet.Range[dataRange],
                    PlotBy: Microsoft.Office.Interop.Excel.XlRowCol.xlColumns
                );

            ((Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlCategory, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary))
                    .HasTitle = true;
            ((Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlCategory, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary))
                    .AxisTitle.get_Characters().Text = XAxisTitle;
            ((Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlValue, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary))
                    .HasTitle = true;
            ((Microsoft.Office.Interop.Excel.Axis)chart.Axes(XlAxisType.xlValue, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary))
                    .AxisTitle.get_Characters().Text = YAxisTitle;

            // The factors map the current chart area size to the requested size. A zero or missing
            // size leaves the factor at 1, so that dimension is not scaled.
            if (chart.ChartArea != null)
            {
                if (chart.ChartArea.Width > 0)
                {
                    scaleX = chartWidth / chart.ChartArea.Width;
                }
                if (chart.ChartArea.Height > 0)
                {
                    scaleY = chartHeight / chart.ChartArea.Height;
                }
            }

            var isp = activeSheet.Shapes.Item(chartName);
            // Scaling is relative to the current size (msoFalse) and anchored at the top-left, so
            // the corner does not move while resizing.
            isp.ScaleWidth(
                    Factor: (float)scaleX,
                    RelativeToOriginalSize: MsoTriState.msoFalse,
                    Scale: MsoScaleFrom.msoScaleFromTopLeft
                );
            isp.ScaleHeight(
                Factor: (float)scaleY,
                RelativeToOriginalSize: MsoTriState.msoFalse,
                Scale: MsoScaleFrom.msoScaleFromTopLeft
            );
            // IncrementLeft moves by a delta, so subtracting (Left - 1 - chartLeft) places the
            // shape at chartLeft+1. For example, Left 200 and chartLeft 50 give a delta of -149
            // and a new Left of 51. The same applies to Top.
            isp.IncrementLeft(-(isp.Left - 1 - (float)chartLeft));
            isp.IncrementTop(-(isp.Top - 1 - (float)chartTop));
            // Free floating keeps the chart's size and position when cells underneath are resized
            // or moved.
            isp.Placement = XlPlacement.xlFreeFloating;
            chart.Legend.Border.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;

            chart.ChartArea.Border.Weight = XlBorderWeight.xlHairline;
            chart.ChartArea.Border.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
            chart.ChartArea.Interior.ColorIndex = Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic;

            // Color indexes 1 and 2 in the default palette are black and white, giving a plot area
            // with a thin black frame and a solid white fill.
            chart.PlotArea.Border.ColorIndex = 1;
            chart.PlotArea.Border.Weight = XlBorderWeight.xlThin;
            chart.PlotArea.Border.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            chart.PlotArea.Interior.ColorIndex = 2;
            chart.PlotArea.Interior.PatternColorIndex = 1;
            chart.PlotArea.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternSolid;
            // Runs last, after resizing, because the title fonts are fixed and not auto-scaled.
            SetChartTitle(chart, title, subTitle);
        }

        /// <summary>
        /// Writes title and subTitle as two lines separated by a line feed, then formats each line
        /// separately by character position.
        /// </summary>
        public void SetChartTitle(Microsoft.Office.Interop.Excel.Chart activeChart, string title, string subTitle)
        {
            activeChart.HasTitle = true;
            activeChart.ChartTitle.Select();

            // Puts the subtitle in the 2nd line.
            activeChart.ChartTitle.get_Characters().Text = title + Strings.Chr(10).ToString() + subTitle;
            // Turning auto-scaling off keeps the font sizes set below when the chart is resized
            // later.
            activeChart.ChartTitle.AutoScaleFont = false;
            // Sets the font of the title and of the subtitle.
            Font chFont =
                activeChart.ChartTitle.get_Characters(1, Strings.Len(title)).Font;
            chFont.Name = "Arial";
            chFont.FontStyle = "Bold";
            chFont.Size = 14;
            // Starts at the line feed after the title. The length runs past the end of the text,
            // and Excel stops at the end, so the line feed and the whole subtitle get the 12-point
            // regular font.
            Font chFont2 =
                activeChart.ChartTitle.get_Characters(Strings.Len(title) + 1,
                Strings.Len(title) + Strings.Len(subTitle) + 1).Font;
            chFont2.Name = "Arial";
            chFont2.FontStyle = "Regular";
            chFont2.Size = 12;
        }

        /// <summary>
        /// Re-binds and restyles the existing series of the first chart object on a sheet chosen by
        /// index. Series are addressed by position from 1, so the chart must already hold at least
        /// as many series as there are records, for example from AddScatterLinesChart's
        /// SetSourceData.
        /// </summary>
        public void SetAllSeriesAndLegends(string param)
        {
            bool SetAutoSeriesName = false; ;

            // pp[0] is the sheet index, pp[1] forceMarkers, pp[2] linestyle and pp[3]
            // ifEmptyAsZero. pp[4] and pp[5] are not read here. pp[6] and pp[7] are appended to
            // column letters to form each range's first and last cell. Series records start at
            // pp[8].
            string[] pp = SplitRows(param);
            int startIndex = 1;
            int iSheet = Convert.ToInt32(pp[0]);
            bool forceMarkers = Convert.ToBoolean(pp[startIndex]);
            bool linestyle = Convert.ToBoolean(pp[startIndex + 1]);
            bool ifEmptyAsZero = Convert.ToBoolean(pp[startIndex + 2]);
            string trailingCol = pp[startIndex + 5];
            string trailingRow = pp[startIndex + 6];
            startIndex = startIndex + 7;

            Worksheet activeSheet = (Worksheet)((Workbook)
                            m_ExcelApp.ActiveWorkbook).Sheets[iSheet];
            Microsoft.Office.Interop.Excel.Chart activeChart = (Microsoft.Office.Interop.Excel.Chart)((Microsoft.Office.Interop.Excel.ChartObject)
                            activeSheet.ChartObjects(1)).Chart;
            int iSeries = 0;
            // Each record holds name, X column, Y column, and an error column or "0". With
            // forceMarkers, six more fields follow: marker code, line-style code, line weight,
            // red, green and blue. The loop ends at an empty name field or when startIndex reaches
            // the last element's index.
            while (
                    (startIndex < Information.UBound(pp, 1))
                    && (Strings.Len(pp[startIndex]) > 0)
                )
            {
                // Counts every record, including skipped ones, so record n always targets series
                // n.
                iSeries++;
                Microsoft.Office.Interop.Excel.Series activeSeries =
                        (Microsoft.Office.Interop.Excel.Series)activeChart.SeriesCollection(iSeries);
                // The series is renamed only when forceMarkers or linestyle is true; otherwise it
                // keeps the name it already has.
                if (forceMarkers | linestyle)
                {
                    // add series name
                    activeSeries.Name = pp[startIndex];
                }
                // With column "B", pp[6] "5" and pp[7] "20", this forms "B5:B20".
                string rng = pp[startIndex + 1] + trailingCol
                        + ":"
                        + pp[startIndex + 1] + trailingRow;
                string rngy = pp[startIndex + 2] + trailingCol
                        + ":"
                        + pp[startIndex + 2] + trailingRow;
                Range RngD;
                Range RngE;
                RngD = activeSheet.Range[rng];
                RngE = activeSheet.Range[rngy];
                // CountA counts non-empty cells. With ifEmptyAsZero, a record whose X or Y column
                // range is completely empty is skipped. Without it, no record is skipped.
                if (ifEmptyAsZero)
                {
                    if (
                            VFMath.AlmostEqual(
                                m_ExcelApp.WorksheetFunction.CountA(RngD), 0)
                            || VFMath.AlmostEqual(
                                    m_ExcelApp.WorksheetFunction.CountA(RngE), 0)
                        )
                    {
                        SetAutoSeriesName = true;
                    }
                    else
                    {
                        SetAutoSeriesName = false;
                    }
                }
                else
                {
                    SetAutoSeriesName = false;
                }

                rng = pp[startIndex + 1] + trailingCol + ":"
                        + pp[startIndex + 1] + trailingRow;
                // X values are assigned before the skip check, so even a skipped record updates
                // its series' X values.
                activeSeries.XValues = activeSheet.Range[rng];

                if (SetAutoSeriesName)
                {
                    // A skipped record always advances 10 fields, the length of a record that
                    // includes the six marker and colour fields.
                    startIndex = startIndex + 10;
                }
                else
                {
                    rng = pp[startIndex + 2] + trailingCol + ":"
                            + pp[startIndex + 2] + trailingRow;
                    activeSeries.Values = activeSheet.Range[rng];

                    // "0" means the series has no error bars; any other value is the error
                    // column's letters.
                    if (pp[startIndex + 3] != "0")
                    {
                        // Without ifEmptyAsZero, the first cell of the error column is overwritten
                        // with 0 before the range is used.
                        if (!ifEmptyAsZero)
                        {
                            rng = pp[startIndex + 3] + trailingCol
                                    + ":"
                                    + pp[startIndex + 3] + trailingCol;
                            // set the first error cell to zero
                            Range errorCol0 = activeSheet.Range[rng];
                            errorCol0.Value = 0.0;
                        }
                        rng = pp[startIndex + 3] + trailingCol
                                + ":"
                                + pp[startIndex + 3] + trailingRow;
                        Range errorCol = activeSheet.Range[rng];
                        // Custom Y error bars use the same column for the plus and minus amounts,
                        // so the bars are symmetric.
                        activeSeries.ErrorBar(
                                Direction: XlErrorBarDirection.xlY,
                                Include: XlErrorBarInclude.xlErrorBarIncludeBoth,
                                Type: XlErrorBarType.xlErrorBarTypeCustom,
                                Amount: errorCol, MinusValues: errorCol
                            );
                        activeSeries.ErrorBars.EndStyle = XlEndStyleCap.xlCap;
                    }
                    // Moves past the four base fields. Without forceMarkers, the next record
                    // starts here.
                    startIndex = startIndex + 4;

                    if (forceMarkers)
                    {
                        Microsoft.Office.Interop.Excel.Series cursorSeries = activeSeries;
                        // The numeric code is matched to marker style enum members. Both 8 and 10
                        // give a circle, and any other code leaves the marker unchanged.
                        long cursorITemp = Convert.ToInt64(pp[startIndex]);
                        if (cursorITemp == -4142)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
                        }
                        else if (cursorITemp == -4168)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleX;
                        }
                        else if (cursorITemp == 10)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleCircle;
                        }
                        else if (cursorITemp == 9)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStylePlus;
                        }
                        else if (cursorITemp == 3)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleTriangle;
                        }
                        else if (cursorITemp == 2)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleDiamond;
                        }
                        else if (cursorITemp == 1)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleSquare;
                        }
                        else if (cursorITemp == 8)
                        {
                            cursorSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleCircle;
                        }

                        Border border = cursorSeries.Border;
                        // The weight field is applied before the line style. A line-style code of
                        // -4142 then overrides it with a hairline and no line.
                        border.Weight = Convert.ToInt64(
                                pp[startIndex + 2]
                            );
                        // Line-style codes are matched to XlLineStyle members. An unmatched code
                        // leaves the style as it was.
                        long iTemp = Convert.ToInt64(pp[startIndex + 1]);
                        if (iTemp == 1)
                        {
                            border.LineStyle = XlLineStyle.xlContinuous;
                        }
                        else if (iTemp == -4118)
                        {
                            border.LineStyle = XlLineStyle.xlDot;
                        }
                        else if (iTemp == -4115)
                        {
                            border.LineStyle = XlLineStyle.xlDash;
                        }
                        else if (iTemp == 4)
                        {
                            border.LineStyle = XlLineStyle.xlDashDot;
                        }
                        else if (iTemp == -4142)
                        {
                            border.Weight = XlBorderWeight.xlHairline;
                            border.LineStyle = XlLineStyle.xlLineStyleNone;
                        }
                        startIndex = startIndex + 3;
                        // A negative red value skips all colouring and keeps Excel's colours.
                        // Otherwise RGB packs the values as red + green*256 + blue*65536.
                        if (
                                Conversion.Val(pp[startIndex]) >= 0
                            )
                        {
                            int lRGBColor = Information.RGB(
                                        Convert.ToInt32(pp[startIndex]),
                                        Convert.ToInt32(pp[startIndex + 1]),
                                        Convert.ToInt32(pp[startIndex + 2])
                                    );
                            Border otherBorder = activeSeries.Border;
                            // The line colour is not set when the line is hidden.
                            if (iTemp != -4142)
                            {
                                otherBorder.Color = lRGBColor;
                            }
                            Series cursorSeries2 = activeSeries;
                            // Code-10 circles are filled and outlined in the series colour at size
                            // 2. Other visible markers get a black outline (0) with a coloured
                            // fill, and no marker gets no colour.
                            if (cursorITemp == 10)
                            {
                                cursorSeries2.MarkerForegroundColor = lRGBColor;
                                cursorSeries2.MarkerBackgroundColor = lRGBColor;
                                cursorSeries2.MarkerSize = 2;
                            }
                            else if (cursorITemp != -4142)
                            {
                                cursorSeries2.MarkerForegroundColor = 0;
                                cursorSeries2.MarkerBackgroundColor = lRGBColor;
                            }
                        }
                        // Skips the three colour fields whether or not they were applied.
                        startIndex = startIndex + 3;
                    }
                }
            }
            // Set once after all records, for the whole legend.
            activeChart.Legend.Font.Size = 10;
        }

        /// <summary>
        /// Configures the chart's axes from consecutive records: the first record sets the primary
        /// category axis, the second the primary value axis, and the third the secondary value
        /// axis. Series moved to the secondary group are named by extra fields at the start of the
        /// third record.
        /// </summary>
        public void SetAxis(
            _Chart oChart,
            string param
            )
        {
            Microsoft.Office.Interop.Excel.Axis oAxis;
            double nMinorUnit = 0;

            // A null chart returns before the temporary range is cleared.
            if (oChart == null)
            {
                return;
            }

            string[] pp = SplitRows(param);
            int offset = 0;
            int iAxis = 0;

            // Each axis record holds number format, font style, font size, an unread field, a
            // reverse flag, a division count, forceLinear, minimum, maximum, gridline colour,
            // title font size, title caption and gridline weight. The loop stops at an empty field
            // or the last element's index.
            while (
                (offset < Information.UBound(pp, 1)) && (Strings.Len(pp[offset]) > 0)
                )
            {
                iAxis++;

                double dMajorUnitStep;

                // The third record starts with a first series number and a series count. For
                // example, 3 and 2 move series 3 and 4 to the secondary axis group.
                if (iAxis == 3)
                {
                    int iSeries = Convert.ToInt32(pp[offset]);
                    int seriesCount = Convert.ToInt32(pp[offset + 1]);
                    for (int i = iSeries;
                            (i <= (iSeries + seriesCount - 1));
                            i++)
                    {
                        ((Microsoft.Office.Interop.Excel.Series)oChart.SeriesCollection(i)).AxisGroup = XlAxisGroup.xlSecondary;
                    }
                    offset += 2;
                }
                switch (iAxis)
                {
                    // A fourth record returns at once, before the temporary-range clearing at the
                    // end of the method.
                    default:
                        return;
                    case 1:
                        oAxis = ((Microsoft.Office.Interop.Excel.Axis)oChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary));
                        break;
                    case 2:
                        oAxis = ((Microsoft.Office.Interop.Excel.Axis)oChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary));
                        break;
                    case 3:
                        oChart.set_HasAxis(
                            XlAxisType.xlValue,
                            XlAxisGroup.xlSecondary,
                                true);
                        oAxis = ((Microsoft.Office.Interop.Excel.Axis)oChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary));
                        break;
                }

                // "General" is set first. If Excel rejects the requested format in the next step,
                // the swallowed exception leaves the axis at "General".
                try
                {
                    oAxis.TickLabels.NumberFormat = "General";
                }
                catch { }
                try
                {
                    oAxis.TickLabels.NumberFormat = pp[offset];
                }
                catch { }
                oAxis.TickLabels.Font.FontStyle = pp[offset + 1];
                oAxis.TickLabels.Font.Size = Conversion.Val(pp[offset + 2]);
                // Only the text "TRUE", in any case, reverses the axis. Anything else leaves its
                // current direction unchanged.
                if (pp[offset + 4].ToUpper() == "TRUE")
                {
                    oAxis.ReversePlotOrder = true;
                }

                // The field is the number of divisions minus 1. The linear branch divides the axis
                // span by this value plus 1.
                dMajorUnitStep = Convert.ToDouble(pp[offset + 5]) + 1;
                Boolean forceLinear = Convert.ToBoolean(pp[offset + 6]);
                // The offset now points at minimum, maximum and the remaining fields.
                offset += 7;

                // forceLinear true leaves the scale type as it is rather than setting it linear.
                // The checks below read the type back from the axis.
                if (!forceLinear)
                {
                    oAxis.ScaleType = XlScaleType.xlScaleLogarithmic;
                }

                // A logarithmic axis only takes a positive minimum or maximum. A zero or negative
                // value leaves the current bound in place, which is then fixed by turning auto
                // off.
                if (
                        (oAxis.ScaleType == XlScaleType.xlScaleLinear)
                        || ((oAxis.ScaleType == XlScaleType.xlScaleLogarithmic) && (Convert.ToDouble(pp[offset]) > 0))
                    )
                {
                    oAxis.MinimumScale = Convert.ToDouble(pp[offset]);
                }

                if (
                        (oAxis.ScaleType == XlScaleType.xlScaleLinear)
                        || ((oAxis.ScaleType == XlScaleType.xlScaleLogarithmic) && (Convert.ToDouble(pp[offset + 1]) > 0))
                    )
                {
                    oAxis.MaximumScale = Convert.ToDouble(pp[offset + 1]);
                }
                oAxis.MinimumScaleIsAuto = false;
                oAxis.MaximumScaleIsAuto = false;
                oAxis.Crosses = Microsoft.Office.Interop.Excel.XlAxisCrosses.xlAxisCrossesCustom;
                // The crossing axis is placed at this axis's minimum, read back after the bounds
                // were set.
                oAxis.CrossesAt = oAxis.MinimumScale;

                offset += 2;
                // Gridline colour and weight are applied only on primary axes. The fields are
                // still consumed for the secondary axis.
                if (oAxis.AxisGroup == XlAxisGroup.xlPrimary)
                {
                    oAxis.HasMajorGridlines = true;
                    oAxis.HasMinorGridlines = false;
                    oAxis.MajorGridlines.Border.Color =
                            Conversion.Val(pp[offset]);
                    oAxis.MajorGridlines.Border.Weight =
                            Convert.ToInt64(pp[offset + 3]);
                }

                if (forceLinear)
                {
                    // For example, a minimum of 0, a maximum of 100 and a division field of 4 give
                    // a major unit of 100/5 = 20 and a minor unit of 4. A zero span falls back to
                    // a major unit of 1.
                    nMinorUnit = Math.Abs(oAxis.MaximumScale - oAxis.MinimumScale);
                    oAxis.MajorUnit = nMinorUnit > 0 ? (nMinorUnit / dMajorUnitStep) : 1;
                    oAxis.MinorUnit = oAxis.MajorUnit / 5;
                }
                else
                {
                    // The ratio is inverted for a reversed axis, so the logarithm counts decades
                    // between the bounds.
                    if (oAxis.ReversePlotOrder)
                    {
                        nMinorUnit = oAxis.MinimumScale / oAxis.MaximumScale;
                    }
                    else
                    {
                        nMinorUnit = oAxis.MaximumScale / oAxis.MinimumScale;
                    }
                    nMinorUnit = Math.Log10(nMinorUnit);
                    // Fewer decades give a smaller major unit: up to 5 gives 10, under 10 gives
                    // 100, under 15 gives 1000, and anything else gives 10000.
                    if (nMinorUnit <= 5)
                    {
                        nMinorUnit = 10;
                    }
                    else if (nMinorUnit < 10)
                    {
                        nMinorUnit = 100;
                    }
                    else if (nMinorUnit < 15)
                    {
                        nMinorUnit = 1000;
                    }
                    else
                    {
                        nMinorUnit = 10000;
                    }
                    oAxis.MajorUnit = nMinorUnit;
                    // The minor unit is a tenth of the major, but never below 10. For example, min
                    // 1 and max 1e8 give 8 decades, major 100 and minor 10; 3 decades give major
                    // 10 and a minor unit clamped from 1 to 10.
                    nMinorUnit = nMinorUnit / 10;
                    if (nMinorUnit < 10)
                    {
                        nMinorUnit = 10;
                    }
                    oAxis.MinorUnit = nMinorUnit;
                }
                oAxis.HasTitle = true;

                {
                    AxisTitle oTitle = oAxis.AxisTitle;
                    // Caption and title size come from the fields after the gridline colour. The
                    // gridline weight field that follows was already read above.
                    oTitle.Caption = pp[offset + 2];
                    Font fT = oTitle.Font;
                    fT.FontStyle = "Standard";
                    fT.Size = Conversion.Val(pp[offset + 1]);
                }

                oAxis.MinorTickMark = XlTickMark.xlTickMarkInside;
                oAxis.MajorTickMark = XlTickMark.xlTickMarkCross;
                // Skips the colour, title size, caption and weight fields, to the start of the
                // next axis record.
                offset += 4;
            }
            // remove temporary 0 column for y-error-bars
            if (
                    Strings.Len(temporaryDataRangeForIntialization) > 0
                )
            {
                ((Microsoft.Office.Interop.Excel.Worksheet)m_ExcelApp.ActiveSheet).Range[
                    temporaryDataRangeForIntialization
                ].ClearContents();
            }
            oAxis = null;
        }

        public string getLinkText(string linkString)
        {
            string returnValue = null;
            bool finished = false;
            // Strings.Mid is 1-based, so starting at Len-1 means the final character is never
            // tested as the slash.
            int i = Strings.Len(linkString) - 1;
            while (!finished && i > 0)
            {
                if (Strings.Mid(linkString, i, 1) == "/")
                {
                    finished = true;
                }
                else
                {
                    i--;
                }
            }
            // The scan reached 0, so no slash was found at positions 1 to Len-1. An empty string
            // also lands here and is returned unchanged.
            if (i <= 0)
            {
                returnValue = linkString;

            }
            else
            {
                // The length asked for is one more than what remains, and Mid stops at the end of
                // the string, so the rest of the text is returned.
                returnValue = Strings.Mid(linkString, i + 1,
                                Strings.Len(linkString) - i + 1);
            }
            return returnValue;
        }

        /// <summary>
        /// aPar[0] names the sheet, aPar[1] is the link address, and aPar[2] and aPar[3] are the
        /// row and column of the anchor cell. The cell's text is set from getLinkText.
        /// </summary>
        public void SetHyperlink(string param)
        {
            string[] aPar = SplitRows(param);
            Worksheet orgSheet = (Worksheet)
                m_ExcelApp.Sheets[aPar[0]];
            Microsoft.Office.Interop.Excel.Hyperlink oHl = (Microsoft.Office.Interop.Excel.Hyperlink)orgSheet.Hyperlinks.Add
                    (
                            Anchor: orgSheet.Cells[
                                        Convert.ToInt32(aPar[2]),
                                        Convert.ToInt32(aPar[3])
                                    ],
                            Address: aPar[1],
                            SubAddress: "",
                            ScreenTip: "",
                            TextToDisplay: getLinkText(aPar[1])
                    );
        }

        /// <summary>
        /// aPar[0] names the sheet and aPar[1] is a row number. Every later field is a column
        /// offset from A (0 is A, 2 is C). Each such cell in that row whose text is longer than one
        /// character becomes a hyperlink to that text.
        /// </summary>
        public void FormatHyperlinks(string param)
        {
            string[] aPar = SplitRows(param);
            string col;
            string cellAdr;
            string linkCell;
            // Unlike the other loops here, this one reads up to and including the last element.
            for (int num = 2;
                num <= Information.UBound(aPar, 1);
                num++)
            {
                col = GetColumn("A", Convert.ToInt32(aPar[num]));
                cellAdr = col + aPar[1];
                linkCell = cellAdr + ":" + cellAdr;
                Worksheet orgSheet = (Worksheet)
                        m_ExcelApp.Sheets[aPar[0]];
                Microsoft.Office.Interop.Excel.Range myRange = orgSheet.Range[linkCell];
                string rngVal = (string) myRange.Value;
                // Empty and one-character cells are left as plain values.
                if (Strings.Len(rngVal) > 1)
                {
                    Microsoft.Office.Interop.Excel.Hyperlink oHl = (Microsoft.Office.Interop.Excel.Hyperlink)orgSheet.Hyperlinks.Add
                                    (
                                            Anchor: myRange,
                                            Address: rngVal,
                                            SubAddress: "",
                                            ScreenTip: "",
                                            TextToDisplay: getLinkText(rngVal)
                                    );
                }
            }
        }

        /// <summary>
        /// ps[0] is a colour number, parsed as a double, and ps[1] is a cell address on the active
        /// sheet. The cell is filled solid with that colour.
        /// </summary>
        public void ColouriseCell(string param)
        {
            string[] ps = SplitRows(param);
            double LColor = double.Parse(ps[0]);
            // The range is selected and then styled through Selection, so the user's selection
            // moves to this cell as a side effect.
            string cellAdr = ps[1];
            ((Worksheet)m_ExcelApp.ActiveSheet).Range[cellAdr].Select();
            ((Microsoft.Office.Interop.Excel.Range)m_ExcelApp.Selection).Interior.Pattern = XlPattern.xlPatternSolid;
            ((Microsoft.Office.Interop.Excel.Range)m_ExcelApp.Selection).Interior.PatternColorIndex = XlColorIndex.xlColorIndexAutomatic;
            ((Microsoft.Office.Interop.Excel.Range)m_ExcelApp.Selection).Interior.Color = LColor;
        }

    }
}

/*
 * Drives one Excel worksheet through COM interop as a live result table with an optional scatter
 * chart. The constructor binds or clones a worksheet and its window. Init then lays out the title,
 * parameters and column headers and, when a graph is used, builds the chart with its series and
 * axes. Values arrive through AddEntry, SetEntry, SetX and the other Add methods, which all pass
 * through SetCellValue. In LargeGraph mode a row is held in a buffer until every column has been
 * set and is then written in one range call; other modes write each cell at once and widen the
 * chart axes per value. Most formatting goes to VFExcelMacros as separator-joined strings built in
 * one shared StringBuilder, and Close releases the COM references the other methods rely on.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using TelbeRen.ValiFrame.Data;
using TelbeRen.ValiFrame.Base;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.IO;
using Microsoft.Office.Core;
using System.Globalization;


namespace TelbeRen.ValiFrame.ExcelGraphTableViewer 
{
    /// <summary>
    /// Call Init once before adding any value. It computes the row layout (m_nFirstRow,
    /// m_nParameterRowStart, m_nHeaderRowStart, m_nDisplayRowStart), allocates the per-column
    /// counters and buffers and, for graphs, creates the chart and fetches its axes. The Add, Set,
    /// Adjust and Print methods all read that state. Call Close last, because it releases and nulls
    /// the COM objects those methods use.
    /// </summary>
    public class VFGraphTableView : VFObject, IVFGraphTableView
    {
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public VFGraphTableView(int TableNo, VFGraphTableViewer parent)
            :base("Sheet")
        {
            m_viewer = parent;
            m_ExcelMacros = new VFExcelMacros(parent.Factory.ExcelApplication);
            // m_nTableNo is one-based. It appears in the window caption, and SetAllSeries sends it
            // as the sheet number in the series macro header.
            m_nTableNo = TableNo + 1;
            m_maxHiddenColumns = 0;
            m_nCurrentRowsInSeries = 0;
            m_bRowDone = false;
            m_mainView = null;
            m_oErrorBarRange = null;
            // There are four axis slots and a 4×3 limit table, both indexed by the int value of
            // AxisTypeE. Each limit row holds the minimum, maximum and axis crossing in columns 0,
            // 1 and 2.
            m_oExcelAxis = new object[4];
            m_excelAxisLimits = new double[4, 3];
            m_bSingleXColumn = true;
            // One scratch buffer serves every macro call. Each builder clears or recreates it
            // before use, so only one macro string is assembled at a time.
            m_sbMacroBuffer = new StringBuilder(1000);
            m_htRegKeyToPath = new Hashtable();
            m_naHyperlinkColumns = new VFNumberArray1D("Hyperlink Columns");
            try
            {
                // Sheets collections are one-based, so a count above TableNo means the sheet for
                // this table already exists. In that case the view adopts the currently active
                // sheet and window instead of creating new ones.
                if (m_viewer.Sheets.Count > TableNo)
                {
                    m_oWorksheet = (Microsoft.Office.Interop.Excel._Worksheet)m_viewer.Workbook.ActiveSheet;
                    m_oWindow = m_viewer.Factory.ExcelApplication.ActiveWindow;
                }
                else
                {
                    // Otherwise a new window is opened and sheet TableNo, which is the last sheet
                    // when Count equals TableNo, is copied to the position directly after itself.
                    // The code then takes the active sheet as the copy and wipes its contents,
                    // borders and formatting.
                    m_oWindow = m_viewer.Workbook.NewWindow();
                    Microsoft.Office.Interop.Excel._Worksheet newSheet = (Microsoft.Office.Interop.Excel._Worksheet)m_viewer.Sheets[TableNo];
                    newSheet.Copy(System.Reflection.Missing.Value, newSheet);
                    m_oWorksheet = (Microsoft.Office.Interop.Excel._Worksheet)m_viewer.Workbook.ActiveSheet;
                    m_oWorksheet.Cells.ClearContents();
                    m_oWorksheet.Cells.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
                    m_oWorksheet.Cells.Clear();
                    try
                    {
                        // The loop always deletes shape 1 because each deletion shrinks the
                        // collection. Errors while deleting are swallowed, so a partly cleared
                        // sheet is still used.
                        while (m_oWorksheet.Shapes.Count > 0) 
                        {
                            m_oWorksheet.Shapes.Item(1).Delete();
                        }
                    }
                    catch (Exception) { }
                }

                // TryParse writes 0 into m_ExcelVersion when the version text does not parse,
                // replacing the field's initial value of 10. SetAxisPropertiesToString compares
                // this value against 99 to choose the first axis format field.
                Double.TryParse(m_oWindow.Application.Version, out m_ExcelVersion);

                m_nWindowHashCode = m_oWindow.GetHashCode();
                m_nWorksheetHashCode = m_oWorksheet.GetHashCode();
                m_nWindowIndex = TableNo + 1;
            }
            catch (Exception ex) 
            {
                // An exception whose message is exactly this HRESULT text is dropped without
                // logging; every other failure is logged. In both cases construction continues
                // with whatever fields were already set.
                if (ex.Message != "Exception from HRESULT: 0x800A03EC")
                {
                    string outp;
                    outp = string.Format("Error: {0} Line: {1}", ex.Message, ex.Source);
                    Log.Warning(outp);
                    Log.Internal(ex);
                }
            }

            // WorkbookAlive is set true even when the setup above threw. Later WorkbookLiving
            // checks therefore pass until a failed write or macro call sets it false.
            m_viewer.WorkbookAlive = true;
        }

        /// <summary>
        /// Print preview is used instead of direct printing the worksheet.
        /// </summary>
        public bool PrintPreview { get; set; }

        /// <summary>
        /// Position of the excel table window.
        /// </summary>
        public System.Drawing.Rectangle WindowPosition { get; set; } = new System.Drawing.Rectangle(0, 20, 440, 320);

        /// <summary>
        /// Rows are added at one time by this amount.
        /// </summary>
        public int MaxRowsIncrement { get; set; } = 100;

        /// <summary>
        /// Mode of excel adaption.
        /// </summary>
        public DataTransferModeType DataTransferMode { get; set; } = DataTransferModeType.LargeGraph;

        /// <summary>
        /// If true import was unsuccessful. 
        /// </summary>
        public bool CleanupOnErrorFlag { get; set; }
        
        /// <summary>
        /// Can be set by control.
        /// </summary>
        public string Title { get; set; } = "";

        /// <summary>
        /// Clean up after each error. Log message is set by parameter.
        /// </summary>
        /// <param name="errorMessage">For logging</param>
        /// <returns>Returns always false</returns>
        public bool CleanupOnError(string errorMessage)
        {
            // The flag is set before cleanup so callers can see afterwards that the import failed.
            // A null or empty message only skips the warning; cleanup still runs.
            CleanupOnErrorFlag = true;
            if (errorMessage!= null && errorMessage.Length > 0) Log.Warning(errorMessage);
            m_viewer.Factory.CleanupExcelAutomation(true);
            // Always returning false lets error paths write "return CleanupOnError(...)" in one
            // statement.
            return false;
        }

        /// <summary>
        /// Used to stop excel adaption when table is not in focus.
        /// </summary>
        public bool SwitchExcelActive(bool bActive)
        {
            try
            {
                bool bUpdate;
                // The static factory flags cache Excel's current state across all views, so a COM
                // property is written only when the requested state differs. Screen updating and
                // automatic calculation are switched together: SetCellValue turns both off while a
                // chart series is extended and back on afterwards.
                if (VFGraphTableViewerFactory.m_bScreenUpdating != bActive)
                {
                    m_viewer.Factory.ExcelApplication.ScreenUpdating = bUpdate = bActive;
                    VFGraphTableViewerFactory.m_bScreenUpdating = bUpdate;
                }

                if (VFGraphTableViewerFactory.m_bCalculating != bActive)
                {
                    VFGraphTableViewerFactory.m_bCalculating = bActive;
                    // Manual calculation stops formulas from recomputing while many cells change;
                    // automatic mode brings recalculation back.
                    if (bActive) m_viewer.Factory.ExcelApplication.Calculation = XlCalculation.xlCalculationAutomatic;
                    else m_viewer.Factory.ExcelApplication.Calculation = XlCalculation.xlCalculationManual;
                }
            }
            catch (Exception ex) 
            {
                // Any COM failure is logged and reported with false. The cached flags keep
                // whatever values were already assigned before the failure.
                Log.Internal("Failed to change Excel's mode");
                Log.Internal(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initialises the graph table
        /// </summary>
        /// <param name="table">Contains the data that is shown in excel</param>
        /// <param name="importColumnData">If true only table is shown. No further settings are possible.</param>
        /// <returns>True on success</returns>
        public bool Init(VFTableData table, bool importColumnData)
        {
            if (table == null)
            {
                Log.Warning("VFTableData object missing");
                return false;
            }

            if (table.Graph != null)
            {
                // This checks whether every plot on both axes shares one X column ID. The first Y1
                // plot sets the reference. If the Y1 list is empty, the reference stays -1, so any
                // Y2 plot whose X column ID differs from -1 marks the columns as unequal.
                bool bFirst = true;
                long oldColumnID = -1;
                bool bEqualXColumns = true;
                foreach (VFPlotData plotData in table.Graph.Y1PlotList)
                {
                    if (bFirst) { bFirst = false; oldColumnID = plotData.XColumn.ColumnID; }
                    else if (plotData.XColumn.ColumnID != oldColumnID) bEqualXColumns = false;
                }

                foreach (VFPlotData plotData in table.Graph.Y2PlotList)
                {
                    if (plotData.XColumn.ColumnID != oldColumnID) bEqualXColumns = false;
                }

                // Different X columns force Synchronous mode, which writes each cell at once
                // instead of buffering complete rows as LargeGraph does. This overrides any mode
                // the caller set beforehand.
                if (!bEqualXColumns) DataTransferMode = DataTransferModeType.Synchronous;
            }

            m_tableData = table;
            m_bUseGraph = m_tableData.UseGraph;
            // The table must be laid out first, because DisplayChart reads the row positions, the
            // per-column arrays and the hidden placeholder block that DisplayTable fills in.
            bool bRet = DisplayTable(importColumnData);
            if (!bRet) return false;
            if (m_bUseGraph) return DisplayChart();

            return true;
        }

        /// <summary>
        /// Closes all unmanaged excel objects.
        /// </summary>
        /// <returns>True on success</returns>
        public bool Close()
        {
            m_oRange = null;
            // The COM references are released from the axes and chart down to the worksheet and
            // window. Each field is nulled afterwards, so a second Close skips them. m_oRange is
            // only cleared.
            for (int a = 0; a < m_oExcelAxis.Length; a++)
            {
                if (m_oExcelAxis[a] != null)
                {
                    Marshal.ReleaseComObject(m_oExcelAxis[a]);
                    m_oExcelAxis[a] = null;
                }
            }
            if (m_oChart != null) 
            {
                Marshal.ReleaseComObject(m_oChart);
                m_oChart = null;
            }
            
            if (m_oChartObject != null) 
            {
                Marshal.ReleaseComObject(m_oChartObject);
                m_oChartObject = null;
            }

            if (m_oWorksheet != null) 
            {
                Marshal.ReleaseComObject(m_oWorksheet);
                m_oWorksheet = null;
            }

            if (m_oWindow != null) 
            {
                Marshal.ReleaseComObject(m_oWindow);
                m_oWindow = null;
            }
            return true;
        }

        /// <summary>
        /// Prints the excel sheet. Even if prints not work correct when there is no
        /// printer connected.
        /// </summary>
        /// <param name="printGraph">Graph is printed</param>
        /// <param name="printTable">Table is printed</param>
        /// <returns>True on success</returns>
        public bool Print(bool printGraph, bool printTable)
        {
            // Each image file is added as a picture stacked down the left edge, starting 27 points
            // from the top. Its size in points is pixels × 72 / horizontal DPI. Example: a 960×480
            // image at 96 DPI becomes 720×360 points, and the next picture starts 370 points
            // lower.
            if (m_tableData.ImageFilePaths.Count > 0) 
            {
                float currentPosition = 0;

                foreach (string path in m_tableData.ImageFilePaths)
                {                   
                    float resolution;
                    Bitmap bm = new Bitmap(path);
                    using (Graphics gr = Graphics.FromImage(bm))
                    {
                        resolution = gr.DpiX;
                    }
                    m_oWorksheet.Shapes.AddPicture(path, MsoTriState.msoFalse, MsoTriState.msoTrue, 0, 27 + currentPosition, bm.Width * 72 / resolution, bm.Height * 72 / resolution ); 
                    currentPosition += bm.Height * 72 / resolution + 10;
                }
            }

            // The image step above already uses m_oWorksheet before this check.
            if (m_viewer == null || m_oWorksheet == null) 
            {
                Log.Warning("Failed to print. Viewer or Worksheet is missing.");
                return false;
            }

            try
            {
                // The grid is drawn only when printing the table in live mode, and only if it has
                // not been drawn yet. In offline mode the table prints without it.
                if (printTable && !m_viewer.OfflineMode && !m_bTableGridDrawn) DrawGridForTable();
               
                // The non-short-circuit & is used here. With both flags set, the whole worksheet
                // prints after its window and sheet are activated. Graph alone prints only the
                // chart; table alone prints the table range.
                if (printGraph & printTable)
                {
                    m_oWindow.Activate();
                    m_oWorksheet.Activate();
                    m_oWorksheet.PrintOut(Type.Missing, Type.Missing, 1, PrintPreview, Type.Missing, false, false, "");
                }
                else if (printGraph) m_oChart.PrintOut(Type.Missing, Type.Missing, 1, PrintPreview, Type.Missing, false, false, "");
                else if (printTable)
                {
                    // The table range runs from m_sColumnStart at the first table row to the last
                    // column at m_nDisplayRowEnd. Example: first row 3, end column "E" and end row
                    // 110 give A3:E110.
                    string rangeStart = m_sColumnStart + m_nFirstRow.ToString();
                    string rangeEnd = m_sColumnEnd + m_nDisplayRowEnd.ToString();
                    Range rge = m_oWorksheet.get_Range(rangeStart, rangeEnd);
                    rge.Select();
                    rge.PrintOut(Type.Missing, Type.Missing, 1, PrintPreview, Type.Missing, false, false, "");
                }
                else return false;
            }
            catch (Exception ex)
            {
                string outp;
                outp = string.Format("Error: {0} Line: {1}", ex.Message, ex.Source);
                Log.Warning(outp);
                Log.Internal(ex);
                return false;
            }
            return true;
        }
                
        /// <summary>
        /// Counts the elements in the Y Axis list.
        /// </summary>
        /// <param name="axisType">Left or right axis</param>
        /// <returns>Element count</returns>
        private int GetYPlotListCount(AxisTypeE axisType)
        {
            // A list counts as empty when its axis object is null, even if it holds plots. Every
            // loop bounded by this method therefore skips the plots of an undefined axis.
            if (axisType == AxisTypeE.Y1Axis)
            {
                if (m_tableData.Graph.Y1Axis == null) return 0;
                return m_tableData.Graph.Y1PlotList.Count;
            }
            if (axisType == AxisTypeE.Y2Axis)
            {
                if (m_tableData.Graph.Y2Axis == null) return 0;
                return m_tableData.Graph.Y2PlotList.Count;
            }
            return 0;
        }

        /// <summary>
        /// Is ture if excel workbook is alive.
        /// </summary>
        private bool WorkbookLiving()
        {
            // A missing viewer is only logged and still reports alive, so the caller goes on with
            // the write.
            if (m_viewer == null)
            {
                Log.Warning("Viewer is missing");
                return true;
            }
            return m_viewer.WorkbookAlive;
        }

        /// <summary>
        /// Creates a new entry and returns the index.
        /// </summary>
        /// <param name="columnID">ID to the column</param>
        /// <param name="entry">New value with displayable format</param>
        /// <returns>True on success</returns>
        public bool AddEntry(long columnID, string entry)
        {
            if (!WorkbookLiving()) return false;
            // The row index 0 is ignored when addEntry is true. SetCellValue takes the next free
            // row from that column's own counter instead.
            return SetCellValue(true, columnID, 0, null, entry);
        }

        /// <summary>
        /// Creates a new entry and returns the index.
        /// </summary>
        /// <param name="columnID">ID to the column</param>
        /// <param name="entry">New value with displayable format</param>
        /// <param name="color">new RGB value</param>
        /// <returns>True on success</returns>
        public bool AddEntry(long columnID, string entry, VFColor color)
        {
            if (!WorkbookLiving()) return false;
            // The colour overload paints the cell interior at once and also keeps the colour so a
            // buffered row rewrite can repaint it.
            return SetCellValue(true, columnID, 0, null, entry, color.Value.R, color.Value.G, color.Value.B);
        }

        /// <summary>
        /// Creates a new row and adds a table cell
        /// </summary>
        /// <param name="columnID">columnID: ID to the column</param>
        /// <param name="entry">entry: cell value as double and its unit</param>
        /// <returns>True on success</returns>
        public bool AddEntry(long columnID, VFValue entry)
        {
            if (!WorkbookLiving()) return false;
            return SetCellValue(true, columnID, 0, entry, null);
        }

        /// <summary>
        /// Creates a new row and adds a table cell
        /// </summary>
        /// <param name="columnID">columnID: ID to the column</param>
        /// <param name="entry">entry: cell value as double and its unit</param>
        /// <param name="color">new RGB value</param>
        /// <returns>True on success</returns>
        public bool AddEntry(long columnID, VFValue entry, VFColor color)
        {
            if (!WorkbookLiving()) return false;
            return SetCellValue(true, columnID, 0, entry, null, color.Value.R, color.Value.G, color.Value.B);
        }

        /// <summary>
        /// Overwrites a byref given string with the new value
        /// </summary>
        /// <param name="columnID">ID to the column</param>
        /// <param name="rowNumber">0 for newly created row.Larger value than 0 for previousl ones.</param>
        /// <param name="entry">New value string</param>
        /// <returns>True on success</returns>
        public bool SetEntry(long columnID, int rowNumber, string entry)
        {
            if (!WorkbookLiving()) return false;
            // With addEntry false the target row is m_nDisplayRowStart + rowNumber, and the column
            // counter does not advance. rowNumber 0 therefore addresses the first data row, not
            // the newest one.
            return SetCellValue(false, columnID, rowNumber, null, entry);
        }

        /// <summary>
        /// Overwrites a byref given string with the new value
        /// </summary>
        /// <param name="columnID">ID to the column</param>
        /// <param name="rowNumber">0 for newly created row.Larger value than 0 for previousl ones.</param>
        /// <param name="entry">New value string</param>
        /// <returns>True on success</returns>
        public bool SetEntry(long columnID, int rowNumber, VFValue entry)
        {
            if (!WorkbookLiving()) return false;
            return SetCellValue(false, columnID, rowNumber, entry, null);
        }

        /// <summary>
        /// Sets x value of graph for next y value
        /// </summary>
        /// <param name="x">Excel x value</param>
        /// <returns>True on success</returns>
        public bool SetX(VFValue x)
        {
            if (!WorkbookLiving()) return false;
            VFPlotData plotData;
            // The X column is taken from the first Y1 plot, or from the first Y2 plot when Y1 has
            // none. The value lands only in that plot's X column.
            if (GetYPlotListCount(AxisTypeE.Y1Axis) > 0)
            {
                plotData = (VFPlotData)m_tableData.Graph.Y1PlotList[0];
            }
            else if (GetYPlotListCount(AxisTypeE.Y2Axis) > 0)
            {
                plotData = (VFPlotData)m_tableData.Graph.Y2PlotList[0];
            }
            else
            {
                Log.Warning("SetX:No valid plotlist found");
                return false;
            }

            if (!SetCellValue(true, plotData.XColumn.ColumnID, 0, x, null))
            {
                Log.Warning("SetX:SetCellValue failed");
                return false;
            }

            // Outside LargeGraph mode each value widens the axis at once. In LargeGraph mode the
            // axes are adjusted once per completed row inside SetCellValue.
            if ((DataTransferMode != DataTransferModeType.LargeGraph) && !AdjustScalesImmediate(x.Value, 0, true))
            {
                Log.Warning("SetX: AdjustScalesImmediate failed");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Sets the plot y easyly without beeing bonded to a certain row
        /// </summary>
        /// <param name="plotID">ID to plot</param>
        /// <param name="y">Excel Y value</param>
        /// <returns>True on success</returns>
        public bool AddY(long plotID, VFValue y)
        {
            if (!WorkbookLiving()) return false;
            // FindPlotData stores the plot in m_plotData and its axis side in m_bCurrentPlotY1.
            // AdjustScalesImmediate reads m_bCurrentPlotY1 to choose the Y1 or Y2 limits.
            if (!FindPlotData(plotID)){
                Log.Warning("AddY:FindPlotData failed"); 
                return false;
            }
            long columnID = m_plotData.YColumn.ColumnID;

            if (!SetCellValue(true, columnID, 0, y, null))
            {
                Log.Warning("AddY:SetCellValue failed");
                return false;
            }

            if ((DataTransferMode != DataTransferModeType.LargeGraph) && !AdjustScalesImmediate(y.Value, 0, false))
            {
                Log.Warning("AddY:AdjustScalesImmediate failed");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the plot y with uncertainty easily without beeing bonded to a certain row
        /// Uncertainties are communicated here
        /// </summary>
        /// <param name="plotID">ID to plot</param>
        /// <param name="y">Excel Y value with uncertainty</param>
        /// <returns>True on success</returns>
        public bool AddYdY(long plotID, VFUncertainValue y)
        {
            if (!WorkbookLiving()) return false;
            // The skip flag makes the AdjustScalesImmediate call inside AddY return without
            // touching the axis, and that call clears the flag. The Y axis is then widened once
            // below, using the value and its uncertainty together.
            m_bSkipSetAxisCrossing = true;
            // m_tmpValue is static, so one object is shared by every view. Its Value and Unit are
            // overwritten before each of the two writes.
            m_tmpValue.Value = y.Value;
            m_tmpValue.Unit = y.Unit;
            bool ret = AddY(plotID, m_tmpValue);
            if (!ret) return false;
            
            // The plot found by AddY needs an uncertainty column. The uncertainty is written as
            // its own cell in that column, with the same unit and its own row counter.
            long columnID = m_plotData.UncertaintyColumn.ColumnID;
            m_tmpValue.Value = y.Uncertainty;
            m_tmpValue.Unit = y.Unit;
            if (!SetCellValue(true,columnID, 0, m_tmpValue, null))
            {
                Log.Warning("AddYdY:SetCellValue failed");
                return false;
            }

            if ((DataTransferMode != DataTransferModeType.LargeGraph) && !AdjustScalesImmediate(y.Value, y.Uncertainty, false))
            {
                Log.Warning("AddYdY:AdjustScalesImmediate failed");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets a whole row of data in table and a plot in the chart
        /// </summary>
        /// <param name="plotID">ID to plot</param>
        /// <param name="x">Excel X value</param>
        /// <param name="y">Excel Y value</param>
        /// <returns>True on success</returns>
        public bool AddXY(long plotID, VFValue x, VFValue y)
        {
            if (!WorkbookLiving()) return false;

            if (!FindPlotData(plotID))
            {
                Log.Warning("AddXY:FindPlotData failed");
                return false;
            }

            // X and Y go to the plot's own columns, and each write advances that column's counter.
            // In LargeGraph mode the row reaches the sheet only after every table column has been
            // set.
            long columnID = m_plotData.XColumn.ColumnID;
            if (!SetCellValue(true, columnID, 0, x, null))
            {
                Log.Warning("AddXY:SetCellValue failed");
                return false;
            }

            columnID = m_plotData.YColumn.ColumnID;
            if (!SetCellValue(true, columnID, 0, y, null))
            {
                Log.Warning("AddXY:SetCellValue failed");
                return false;
            }

            if (DataTransferMode != DataTransferModeType.LargeGraph)
            {
                // The Y adjustment is chained with else-if, so a failed X adjustment returns
                // before Y is tried.
                if (!AdjustScalesImmediate(x.Value, 0, true))
                {
                    Log.Warning("AddXY:AdjustScalesImmediate failed");
                    return false;
                }
                else if (!AdjustScalesImmediate(y.Value, 0, false))
                {
                    Log.Warning("AddXY:AdjustScalesImmediate failed");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets a whole row of data in table and a plot with uncertainty in the chart
        /// </summary>
        /// <param name="plotID">ID to plot</param>
        /// <param name="x">Excel X value</param>
        /// <param name="y">Excel Y value with uncertainty</param>
        /// <returns>True on success</returns>
        public bool AddXYdY(long plotID, VFValue x, VFUncertainValue y)
        {
            if (!WorkbookLiving()) return false;

            if (!FindPlotData(plotID))
            {
                Log.Warning("AddXYdY:FindPlotData failed");
                return false;
            }
            if (!SetCellValue(true, m_plotData.XColumn.ColumnID, 0, x, null))
            {
                Log.Warning("AddXYdY:SetCellValue failed");
                return false;
            }

            if (DataTransferMode != DataTransferModeType.LargeGraph && !AdjustScalesImmediate(x.Value, 0, true))
            {
                Log.Warning("AddXYdY:AdjustScalesImmediate failed");
                return false;
            }
            // AddYdY writes and scales the Y value and its uncertainty, repeating the plot lookup
            // on the way.
            return AddYdY(plotID, y);
        }

        /// <summary>
        /// Sets parameters in the table and chart. Not for chart parameters.
        /// </summary>
        /// <param name="parameterName">Name of the parameter which is searched in the table</param>
        /// <param name="parameterValue">Value of the parameter</param>
        /// <returns>True on success</returns>
        public bool SetParameter(string parameterName, string parameterValue)
        {
            if (!WorkbookLiving()) return false;
            string parameter;
            // This follows the parameter layout built by DisplayTable. Each name takes as many
            // rows as it has separator-delimited parts, and its value goes on the last of those
            // rows. Example: with m_nParameterRowStart 6, three one-part names use rows 6, 7 and
            // 8; a two-part name after them takes rows 9 and 10, and its value lands in row 10.
            int row = m_nParameterRowStart - 1;
            for (int a = 0; a < m_tableData.ParameterNameList.Count; a++)
            {
                parameter = m_tableData.ParameterNameList[a].ToString();
                // Header and footer entries do not occupy parameter rows, matching how
                // DisplayTable skips them.
                if (parameter == "<Header>" || parameter == "<Footer>") continue;
                row += parameter.Split(new string[] { VFGraphTableViewerFactory.m_sStringSeparator }, StringSplitOptions.None).Length;
                if (parameter == parameterName)
                {
                    parameter = string.Format("{0}", parameterValue);
                    m_oWorksheet.Cells[row, m_ParameterValueColumnIndex] = parameter;
                    return true;
                }
            }
            // An unlisted name returns false without writing anything.
            return false;
        }

        /// <summary>
        /// Searches a plot using the plot id.
        /// </summary>
        /// <param name="plotID">To search for.</param>
        /// <returns>True if the plot was found.</returns>
        private bool FindPlotData(long plotID)
        {
            // Y1 is searched first, so an ID present on both axes resolves to the Y1 plot. The Y1
            // loop is bounded by GetYPlotListCount, while the Y2 loop uses the list count
            // directly.
            m_plotData = null;

            for (int index = 0; index < GetYPlotListCount(AxisTypeE.Y1Axis); index++)
            {
                if (plotID == ((VFPlotData)m_tableData.Graph.Y1PlotList[index]).PlotID)
                {
                    m_plotData = (VFPlotData)m_tableData.Graph.Y1PlotList[index];
                    m_bCurrentPlotY1 = true;
                    break;
                }
            }

            if (m_plotData == null)
            {
                int index = 0;
                for (; index < m_tableData.Graph.Y2PlotList.Count; index++)
                {
                    if (plotID == ((VFPlotData)m_tableData.Graph.Y2PlotList[index]).PlotID)
                    {
                        break;
                    }
                }
                if (index >= m_tableData.Graph.Y2PlotList.Count)
                {
                    Log.Warning(string.Format("AddY: column of plotID: {0} not found", plotID));
                    return false;
                }
                m_plotData = (VFPlotData)m_tableData.Graph.Y2PlotList[index];
                m_bCurrentPlotY1 = false;
            }
            return true;
        }

        /// <summary>
        /// Adds an entry to the string buffer.
        /// </summary>
        /// <param name="sbArray">Where to add.</param>
        /// <param name="newValue">New value.</param>
        private void Add(ref StringBuilder sbArray, string newValue)
        {
            // Every value is followed by the separator, including the last one, so n values
            // produce n separators.
            sbArray.Append(newValue);
            sbArray.Append(VFGraphTableViewerFactory.m_sStringSeparator);
        }

        /// <summary>
        /// Displays the first part of the table.
        /// </summary>
        /// <param name="importColumnData">Import data without worksheet binding.</param>
        /// <returns>True on success.</returns>
        private bool DisplayTable(bool importColumnData)
        {
            try
            {
                if (m_tableData.ColumnList.Count <= 0) 
                {
                    Log.DebugWarning("DisplayTable: No columns defined");
                }

                VFCulture.SetCultureEnglishOnCurrentThread();
                int maxLength = 0;

                // Offline mode means the whole data set is already in the column entry lists, so
                // the layout reserves rows for the longest column. Live mode reserves
                // MaxRowsIncrement rows and starts with no rows in the chart series.
                m_viewer.OfflineMode = importColumnData;
                if (importColumnData)
                {
                    for (int columnIndex = 0; columnIndex < m_tableData.ColumnList.Count; columnIndex++)
                    {
                        VFColumnData ColumnData = (VFColumnData)m_tableData.ColumnList[columnIndex];
                        if (ColumnData.EntryList.Count > maxLength)
                        {
                            maxLength = ColumnData.EntryList.Count;
                        }
                    }
                    m_nCurrentRowsInSeries = maxLength;
                }
                else
                {
                    maxLength = MaxRowsIncrement;
                    m_nCurrentRowsInSeries = 0;
                }
                //Plus header row
                int linesNeeded = importColumnData ? maxLength + 1 : 1;

                
                // m_rowDone and m_rowCount get one slot per column. SetCellValue, CheckRowDone and
                // the colour import loop index them by column position.
                m_rowDone = new int[m_tableData.ColumnList.Count];
                m_rowCount = new int[m_tableData.ColumnList.Count];

                m_sSheetName = m_tableData.NameForExportWithoutSpecialChars;
                m_oWorksheet.Name = m_sSheetName;

                Log.Internal("DisplayTable: worksheet name \"" + m_sSheetName + "\".");

                // Example: a caption "Scan" for table index 0 gives the window caption "Scan:1".
                m_windowCaption = string.Format("{0}:{1}", m_tableData.Caption, m_nTableNo);
                m_viewer.Factory.ExcelApplication.ActiveWindow.Caption = m_windowCaption;
                Title = m_tableData.Title;

                m_nFirstRow = TableStartDisplayRow();
                // A non-positive start row abandons the table through CleanupOnError.
                if (m_nFirstRow <= 0) { return CleanupOnError("DisplayTable: starting row for data not found"); }

                StringBuilder sbPara = new StringBuilder(1000);
                // The first parameter string is the <Header> value, or the table Name when that is
                // missing or empty. Two spaces and the <Footer> value follow; a missing footer
                // adds nothing after the spaces.
                string parameter = (string)m_tableData.ParameterHashTable["<Header>"];
                if (parameter == null) parameter = "";
                if (parameter.Length == 0) parameter = m_tableData.Name;
                
                string footer = (string)m_tableData.ParameterHashTable["<Footer>"];
                if (parameter != null)
                {
                    parameter = parameter + "  ";
                    parameter = parameter + footer;
                }
                Add(ref sbPara, parameter);
                // The first row number follows the header text in the parameter string.
                Add(ref sbPara, m_nFirstRow.ToString());

                if (m_tableData.ImageFilePaths.Count > 0)
                {
                    float defaultHeight = (float)m_oWorksheet.StandardHeight;
                    // Images go below the table. The start row is the first row plus the reserved
                    // data rows plus one, plus one row per separator-delimited part of every
                    // listed parameter name. Example: first row 3, 100 rows and two one-part names
                    // give 106 rows, or 1590 points at a standard height of 15.
                    int rownumberheader = m_nFirstRow + maxLength + 1;
                    foreach (string str in m_tableData.ParameterNameList)
                    {
                        rownumberheader += str.Split(new string[] { VFGraphTableViewerFactory.m_sStringSeparator }, StringSplitOptions.None).Length;
                    }
                    float currentPosition = rownumberheader * defaultHeight;

                    for (int i = 1; i <= m_oWorksheet.Shapes.Count; i++)
                    {
                        // Every shape already on the sheet pushes the images further down by its
                        // own height.
                        currentPosition += m_oWorksheet.Shapes.Item(i).Height;
                    }

                    foreach (string filepath in m_tableData.ImageFilePaths)
                    {                        
                        float resolution = 72;
                        Bitmap bm = new Bitmap(filepath);
                        // Graphics.FromImage cannot work on indexed-pixel bitmaps. For those the
                        // resolution stays at 72, so the picture's size in points equals its size
                        // in pixels.
                        if (!bm.PixelFormat.ToString().Contains("Indexed"))
                        {
                            try
                            {
                                using (Graphics gr = Graphics.FromImage(bm))
                                {
                                    resolution = gr.DpiX;
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("Could not add image to result!", ex);
                            }
                        }                       

                        m_oWorksheet.Shapes.AddPicture(filepath, MsoTriState.msoFalse, MsoTriState.msoTrue, 0, 27 + currentPosition, bm.Width * 72 / resolution, bm.Height * 72 / resolution);
                        currentPosition += bm.Height * 72 / resolution + 10;
                    }
                }

                // Without a graph, the title, the subtitle and a blank line go above the
                // parameters, each shifting them down one row. sbPara already holds the header
                // text and first row at this point, so the blank line is always added in that
                // case.
                int extraOffset = 0;
                if (!m_bUseGraph)
                {
                    if (m_tableData.Title != null && m_tableData.Title.Length > 0)
                    {
                        Add(ref sbPara, m_tableData.Title);
                        extraOffset++;
                    }
                    if (m_tableData.SubTitle != null && m_tableData.SubTitle.Length > 0)
                    {
                        Add(ref sbPara, m_tableData.SubTitle);
                        extraOffset++;
                    }
                    if (sbPara.Length > 0)
                    {
                        Add(ref sbPara, "");
                        extraOffset++;
                    }
                }
                // Example: first row 3 with both title and subtitle gives extraOffset 3, so
                // parameters start at row 6.
                m_nParameterRowStart = m_nFirstRow + extraOffset;

                if (m_tableData.ParameterNameList.Count > 0)
                {
                    foreach (string parameterName in m_tableData.ParameterNameList)
                    {
                        if (parameterName == "<Header>" || parameterName == "<Footer>") continue;

                        parameter = (string)m_tableData.ParameterHashTable[parameterName];
                        
                        Add(ref sbPara, parameterName + "~" + parameter );
                        // Each parameter advances the offset by its number of separator-delimited
                        // parts, matching the row walk in SetParameter. Continuing the example,
                        // two one-part parameters bring extraOffset to 5, the header row to 9 and
                        // the first data row to 10.
                        extraOffset += parameterName.Split(new string[] { VFGraphTableViewerFactory.m_sStringSeparator }, StringSplitOptions.None).Length;

                    }
                }

                m_nHeaderRowStart = m_nFirstRow + extraOffset + 1;
                m_nDisplayRowStart = m_nHeaderRowStart + 1;

                if (m_bUseGraph)
                {
                    // A hidden placeholder block is written from A2, with one column for X plus
                    // one per plot. Row 2 holds the names "xcol", "ser1" and so on; row 3 holds
                    // the dummy value 0.123. With two Y1 plots and one Y2 plot, m_nMaxPlotCount is
                    // 4 and the block is A2:D3. DisplayChart hands this block to the chart macro
                    // and clears it afterwards.
                    m_nMaxPlotCount = 1 + GetYPlotListCount(AxisTypeE.Y1Axis) + GetYPlotListCount(AxisTypeE.Y2Axis);
                    if (m_rowBuffer != null) m_rowBuffer = null;
                    m_rowBuffer = new object[2, m_nMaxPlotCount];
                    const string sStartHiddenRangeForSeriesInitializationColumn = "A";
                    const int sStartHiddenRangeForSeriesInitializationRow = 2;

                    int columnIndex = 0;
                    m_rowBuffer[0, 0] = "xcol";
                    m_rowBuffer[1, 0] = 0.123;
                    columnIndex = 1;
                    for (; columnIndex < m_nMaxPlotCount; columnIndex++)
                    {
                        m_rowBuffer[0, columnIndex] = string.Format("ser{0}", columnIndex);
                        m_rowBuffer[1, columnIndex] = 0.123;
                    }
                    string startRange = string.Format("{0}{1}", sStartHiddenRangeForSeriesInitializationColumn, sStartHiddenRangeForSeriesInitializationRow);
                    m_endRange = string.Format("{0}{1}", GetColumnString(sStartHiddenRangeForSeriesInitializationColumn, m_nMaxPlotCount - 1),
                        sStartHiddenRangeForSeriesInitializationRow + 1);
                    m_oWorksheet.get_Range(startRange, m_endRange).Value2 = m_rowBuffer;

                    // The block width is kept so DisplayChart can address the same range. It stays
                    // 0 when no graph is used.
                    m_maxHiddenColumns = columnIndex;
                }

                if (m_rowBuffer != null) m_rowBuffer = null;
                // From here on, m_rowBuffer is the per-row staging array for LargeGraph writes.
                // Its first row holds one value per table column.
                m_rowBuffer = new object[2, m_tableData.ColumnList.Count];

                m_rgbBuffer = new int[m_tableData.ColumnList.Count];
                for (int i = 0; i < m_rgbBuffer.Length; i++)
                {
                    // Every column starts uncoloured; Transparent's ARGB value marks "no colour"
                    // in m_rgbBuffer.
                    m_rgbBuffer[i] = Color.Transparent.ToArgb();
                }

                // Example: five columns starting at "A" give m_sColumnEnd "E".
                m_sColumnEnd = GetColumnString(m_sColumnStart, m_tableData.ColumnList.Count - 1);
                StringBuilder sbFormatLine = new StringBuilder(1000);
                StringBuilder sbHeaderLine = new StringBuilder(10000);
                for (int columnIndex = 0; columnIndex < m_tableData.ColumnList.Count; columnIndex++)
                {
                    VFColumnData columnData = (VFColumnData)m_tableData.ColumnList[columnIndex];
                    if (columnData.EntryType == ColumnEntryType.HyperlinkFormat)
                    {
                        // Hyperlink column positions are zero-based. After each buffered row they
                        // are passed to FormatHyperlinks.
                        m_naHyperlinkColumns.Add(columnIndex);
                    }
                    
                    // The header data for each column is its entry count plus one, its label, then
                    // every existing entry. The formatting data is its number format and its
                    // width.
                    int length = columnData.EntryList.Count + 1;
                    Add(ref sbHeaderLine, length.ToString());
                    Add(ref sbHeaderLine, columnData.Label);
                    Add(ref sbFormatLine, GetColumnNumberFormat(columnData));
                    Add(ref sbFormatLine, GetColumnWidth(columnData).ToString());

                    for (int entryIndex = 0; entryIndex < columnData.EntryList.Count; entryIndex++)
                    {
                        switch (columnData.EntryType)
                        {
                            case ColumnEntryType.Number:
                                VFValue val = new VFValue((double)columnData.EntryList[entryIndex], UnitType.NoUnit, false);

                                // Special replacement values are sent as empty cells. Other
                                // numbers are scaled by the column multiplier and printed in the
                                // invariant culture, so the decimal mark is always a period.
                                sbHeaderLine.Append(VFParameter.Formatter.IsSpecialReplacementValue(val.Value) ? "" : ((double)columnData.EntryList[entryIndex] * columnData.Multiplier).ToString(System.Globalization.CultureInfo.InvariantCulture));
                                break;
                            case ColumnEntryType.Text:
                                sbHeaderLine.Append(columnData.EntryList[entryIndex]);
                                break;
                            case ColumnEntryType.HyperlinkFormat:
                                sbHeaderLine.Append(FormatHyperlink((string)columnData.EntryList[entryIndex]));
                                break;
                            default:
                                // An unknown entry type aborts the whole table and triggers
                                // cleanup.
                                return CleanupOnError("Invalid ColumnEntryType");
                        }
                        sbHeaderLine.Append(VFGraphTableViewerFactory.m_sStringSeparator);
                    }
                }
                string headerInfo = sbHeaderLine.ToString();
                string tableFormating = sbFormatLine.ToString();

                m_sbMacroBuffer.Remove(0, m_sbMacroBuffer.Length);
                // The initial macro fields, in order, are: header row, the constant 1, lines to
                // prepare, column count, graph flag, table width from WindowPosition, offline
                // flag, then the parameter string. Lines to prepare are the data rows plus the
                // header row when importing, otherwise just the header row.
                Add(ref m_sbMacroBuffer, m_nHeaderRowStart.ToString());
                Add(ref m_sbMacroBuffer, "1");
                Add(ref m_sbMacroBuffer, linesNeeded.ToString()); //number of lines
                Add(ref m_sbMacroBuffer, m_tableData.ColumnList.Count.ToString()); //number of columns
                Add(ref m_sbMacroBuffer, m_bUseGraph.ToString());
                Add(ref m_sbMacroBuffer, WindowPosition.Width.ToString()); // table width
                Add(ref m_sbMacroBuffer, importColumnData.ToString());
                m_sbMacroBuffer.Append(sbPara);
                string sMacroData = m_sbMacroBuffer.ToString();
                m_ExcelMacros.writeDataInitial(sMacroData, headerInfo, tableFormating);

                //Set cell colors if predefined
                if (importColumnData && m_tableData.ColourList.Count > 0)
                {
                    int rowIndex;
                    for (int entryIndex = 0; entryIndex < maxLength; entryIndex++)
                    {
                        for (int columnIndex = 0; columnIndex < m_tableData.ColumnList.Count; columnIndex++)
                        {
                            // ColourList is read row by row: the colour for column c in row r sits
                            // at r × columnCount + c. With three columns, row 1, column 2 uses
                            // entry 5. The inner loop stops at the end of the list, and
                            // transparent entries are skipped after their counter has advanced.
                            int colorIndex = columnIndex + (m_rowCount[columnIndex] * m_tableData.ColumnList.Count);
                            if (colorIndex >= m_tableData.ColourList.Count) break;
                            m_colour = (VFColor)m_tableData.ColourList[colorIndex];
                            rowIndex = m_nDisplayRowStart + m_rowCount[columnIndex];
                            m_rowCount[columnIndex]++;
                            if (m_colour.Value.ToArgb() == Color.Transparent.ToArgb()) continue;

                            m_cellColourise = string.Format("{0}{1}", GetColumnString(m_sColumnStart, columnIndex), rowIndex);

                            m_sbMacroBuffer.Remove(0, m_sbMacroBuffer.Length);
                            Add(ref m_sbMacroBuffer, RGB(m_colour.Value.R, m_colour.Value.G, m_colour.Value.B).ToString());
                            Add(ref m_sbMacroBuffer, m_cellColourise);
                            sMacroData = m_sbMacroBuffer.ToString();
                            try
                            {
                                // A failed macro call marks the workbook dead, so later Add and
                                // Set calls return false at once.
                                m_ExcelMacros.ColouriseCell(sMacroData);
                            }
                            catch
                            {
                                m_viewer.WorkbookAlive = false;
                                return false;
                            }
                        }
                    }
                }
                // In offline mode this is the end of the imported data; in live mode it is the end
                // of the first MaxRowsIncrement block. Print uses it as the last row of the table
                // range.
                m_nDisplayRowEnd = m_nDisplayRowStart + maxLength;
            }
            catch (Exception ex)
            {
                string str = "Error: " + ex.Message + " Line: " + ex.Source;
                Log.Warning(str, ex);
                return CleanupOnError(null);
            }
            return true;
        }

        /// <summary>
        /// Formats a given link to an network specific link if available
        /// </summary>
        /// <param name="sLink">The given link</param>
        /// <returns>The formatted link</returns>
        private string FormatHyperlink(string sLink)
        {
            // Empty links, links without a leading "$" and links without any "/" are returned
            // unchanged.
            if (sLink.Length <= 0)
            {
                return sLink;
            }

            // add drive
            if (sLink[0] == '$')
            {
                string driveLetter;
                string rest;
                int index = sLink.IndexOf("/");
                if (index <= 0)
                {
                    return sLink;
                }

                // The text between "$" and the first "/" is a key into the "Directories" settings,
                // and its resolved path is kept in m_htRegKeyToPath. Example:
                // "$Results/run1/log.txt" becomes the stored path for Results followed by
                // "/run1/log.txt".
                rest = sLink.Substring(1,index -1) ;
                if (m_htRegKeyToPath.ContainsKey(rest))
                {
                    driveLetter = (string)m_htRegKeyToPath[(object)rest];
                }
                else
                {
                    VFString defPath = new VFString(rest, rest);
                    // A failed load only logs a warning. The loaded Value is still cached and used
                    // as the prefix.
                    if (!defPath.Load("Directories"))
                    {
                        Log.Warning("Path for additional result files is missing!");
                    }
                    m_htRegKeyToPath.Add(defPath.Name, defPath.Value);
                    driveLetter = defPath.Value;
                }
                driveLetter += sLink.Substring(index, sLink.Length - index);

                return driveLetter;
            }

            return sLink;
        }

        /// <summary>
        /// Returns the correct number format for the given ColumnData.
        /// </summary>
        /// <param name="ColumnData">Information about the displayed entries.</param>
        /// <returns>Format string.</returns>
        private string GetColumnNumberFormat(VFColumnData ColumnData)
        {
            string numberFormat = "";
            // Columns with unit value 17 take no numeric format and fall through to the empty
            // string.
            if (ColumnData.EntryType == ColumnEntryType.Number && (int)ColumnData.Unit != 17)
            {
                if (ColumnData.DisplayedPrecision != 0)
                {
                    numberFormat = "0.";
                    // PadRight fills "0." with zeros up to precision + 2 characters, so precision
                    // 3 gives "0.000". A negative precision leaves "0." as it is.
                    numberFormat = numberFormat.PadRight(ColumnData.DisplayedPrecision + 2, '0');
                }
                else
                {
                    numberFormat = "0";
                }
            }
            else if (ColumnData.EntryType == ColumnEntryType.Text)
            {
                numberFormat = "";
            }
            else if (ColumnData.EntryType == ColumnEntryType.HyperlinkFormat)
            {
                // Hyperlink columns get "$" as their format field.
                numberFormat = "$";
            }

            // A bare "0" followed by the factory's decimal separator is reduced to "0".
            if (numberFormat == "0" + VFGraphTableViewerFactory.DecimalSeparator)
            {
                numberFormat = "0";
            }

            return numberFormat;
        }

        /// <summary>
        /// Calculates the width of the given column.
        /// </summary>
        /// <param name="ColumnData">Contains displayed data.</param>
        /// <returns>Width opf column.</returns>
        private int GetColumnWidth(VFColumnData ColumnData)
        {
            // Width is counted in characters. A positive limit is used as is; -1 means the longest
            // space-separated word of the label, but at least 7; any other value gives 7. Example:
            // "Supply voltage measured" has words of 6, 7 and 8 letters, so the width is 8.
            int width = 7;
            if (ColumnData.DisplayedCharactersLimit > 0)
            {
                width = ColumnData.DisplayedCharactersLimit;
            }
            else if (ColumnData.DisplayedCharactersLimit == -1)//AUTO
            {
                int maxWordLength = 7;
                string sLabel = ColumnData.Label;
                int start = 0;
                int end = 0;
                bool labelFinished = false;
                while (!labelFinished)
                {
                    end = sLabel.IndexOf(' ', start);
                    if (end == -1)
                    {
                        end = sLabel.Length;
                        labelFinished = true;
                    }
                    if (end - start > maxWordLength)
                    {
                        maxWordLength = end - start;
                    }
                    start = end + 1;
                    // The scan ends once the next search start reaches the end of the label, for
                    // example when the label ends in a space.
                    if (!labelFinished && start >= sLabel.Length) labelFinished = true;
                }
                width = maxWordLength;
            }
            return width;
        }

        /// <summary>
        /// Finds the maximum value of the rowCount array.
        /// </summary>
        /// <returns>Largest row count.</returns>
        private int GetMaximumOfRowCount()
        {
            // With no columns, or no rows in any column, the result is 0.
            int maxValue = 0;
            for (int index = m_rowCount.GetLength(0) - 1; index >= 0; index--)
            {
                if (m_rowCount[index] > maxValue)
                {
                    maxValue = m_rowCount[index];
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Draws a border around the drawn table.
        /// </summary>
        /// <returns>True on success.</returns>
        public bool DrawGridForTable()
        {
            // In offline mode the rows to frame are the rows held by the series; otherwise they
            // are the largest per-column row count. Example: header row 9, three columns and 20
            // rows give the box A9:C29 with vertical lines between columns, then a line under the
            // header range A9:C9.
            int valueRowsToBorder = m_viewer.OfflineMode ? m_nCurrentRowsInSeries : GetMaximumOfRowCount();
            Range rng;
            string sStart = string.Format("{0}{1}", m_sColumnStart, m_nHeaderRowStart);
            string sEnd = string.Format("{0}{1}", GetColumnString(m_sColumnStart, m_tableData.ColumnList.Count - 1), m_nHeaderRowStart + valueRowsToBorder);
            try
            {
                rng = m_oWorksheet.get_Range(sStart, sEnd);  //same row as header
                XlBordersIndex[] bordersif = new XlBordersIndex[5] {
                    XlBordersIndex.xlEdgeTop,
                    XlBordersIndex.xlEdgeLeft,
                    XlBordersIndex.xlEdgeBottom,
                    XlBordersIndex.xlEdgeRight,
                    XlBordersIndex.xlInsideVertical };

                foreach (XlBordersIndex bordi in bordersif)
                {
                    Microsoft.Office.Interop.Excel.Border borderi = rng.Borders[bordi];
                    borderi.LineStyle = XlLineStyle.xlContinuous;
                    borderi.Weight = XlBorderWeight.xlThin;
                }

                sEnd = string.Format("{0}{1}", GetColumnString(m_sColumnStart, m_tableData.ColumnList.Count - 1), m_nHeaderRowStart);  //same row as header
                rng = m_oWorksheet.get_Range(sStart, sEnd);
                
                Microsoft.Office.Interop.Excel.Border lowerBorder = rng.Borders[XlBordersIndex.xlEdgeBottom];
                lowerBorder.LineStyle = XlLineStyle.xlContinuous;
                lowerBorder.Weight = XlBorderWeight.xlThin;

                // Print reads this flag and skips its own grid drawing once it is set.
                m_bTableGridDrawn = true;
            }
            catch (Exception ex) 
            {
                string sError = "Error: " + ex.Message + " Line: " + ex.Source;
                Log.Warning(sError);
                Log.Internal(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The opened excel sheet is brought to the front
        /// </summary>
        public bool SetWorksheetToWindow()
        {
            m_oWindow.Activate();
            m_oWorksheet.Activate();
            return true;
        }

        /// <summary>
        /// Sets initial zoom and horizontal scroll position.
        /// </summary>
        /// <param name="mainView">VFGraphTableView that keeps main restult so that windows can be linked.</param>
        /// <returns>True on success.</returns>
        public bool SetZoomAndScrollPosition(VFGraphTableView mainView)
        {
            try
            {
                if (mainView != null)
                {
                    // The main view is only stored here; a null argument keeps the one already
                    // set.
                    m_mainView = mainView;
                }

                m_oWindow.Activate();
                m_oWorksheet.Activate();

                double minWidth = 20;

                // The zoom ratio fits WindowPosition's width into the usable width minus 20
                // points. With a graph, the chart height plus VisibleRowsUnderChart standard rows
                // must also fit, and the smaller ratio wins. Example: usable width 900 gives 880 /
                // 440 = 2, and usable height 600 against 320 + 15 × 6 = 410 gives about 1.46, so
                // the zoom is about 146 percent.
                double currentZoomWidth = (m_oWindow.UsableWidth - minWidth) / WindowPosition.Width;

                if (m_bUseGraph)
                {
                    double tmp = WindowPosition.Height + m_oWorksheet.StandardHeight * VisibleRowsUnderChart;
                    double currentZoomHeight = m_oWindow.UsableHeight / tmp;
                    currentZoomWidth = Math.Min(currentZoomWidth, currentZoomHeight);
                }

                currentZoomWidth *= 100;
                //maximum so font is readable if table is small
                currentZoomWidth = VFMath.Clamp(currentZoomWidth, 10, 400);

                // The ratio has already been turned into a percentage and held between 10 and 400
                // when it is applied.
                m_oWindow.Zoom = currentZoomWidth;
                m_oWindow.DisplayVerticalScrollBar = true;
            }
            catch (Exception ex) 
            {
                string strError = string.Format("Error: {0}\nLine: {1}", ex.Message, ex.Source);
                Log.Warning(strError);
                Log.Internal(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets all string buffers of a series.
        /// </summary>
        /// <param name="plotData">Series.</param>
        /// <param name="rowLength">Amount of plotted rows.</param>
        /// <param name="initial">First time is set to true.</param>
        /// <returns>True on success.</returns>
        private bool SetSeriesToString(VFPlotData plotData, int rowLength, bool initial)
        {
            // Columns are found by name in ColumnHashTable and turned into zero-based positions,
            // then into letters counted from m_sColumnStart. Each series adds its name, its X
            // letter, its Y letter, and its uncertainty letter or "0" when it has none.
            VFColumnData columnData = (VFColumnData)m_tableData.ColumnHashTable[plotData.XColumn.Name];
            int xColumn = m_tableData.ColumnList.IndexOf(columnData);
            columnData = (VFColumnData)m_tableData.ColumnHashTable[plotData.YColumn.Name];
            int yColumn = m_tableData.ColumnList.IndexOf(columnData);


            string sXVal;
            string sYVal;

            sXVal = GetColumnString(m_sColumnStart, xColumn);
            sYVal = GetColumnString(m_sColumnStart, yColumn);
            Add(ref m_sbMacroBuffer, plotData.Name);
            Add(ref m_sbMacroBuffer, sXVal);
            Add(ref m_sbMacroBuffer, sYVal);

            if (plotData.UncertaintyColumn != null)
            {
                VFColumnData uncertaintyColumn = (VFColumnData)m_tableData.ColumnHashTable[plotData.UncertaintyColumn.Name];
                int uncColumn = m_tableData.ColumnList.IndexOf(uncertaintyColumn);
                string sColVal = GetColumnString(m_sColumnStart, uncColumn);
                Add(ref m_sbMacroBuffer, sColVal);
            }
            else { Add(ref m_sbMacroBuffer, "0"); }
            return true;
        }


        /// <summary>
        /// Sets all properties of a given series.
        /// </summary>
        /// <param name="plotData">Contains infos to series.</param>
        /// <param name="seriesIndex">Index of series.</param>
        /// <param name="bInitial">If true series are initialized.</param>
        /// <returns>True on success.</returns>
        private bool SetSeriesProperties(VFPlotData plotData, int seriesIndex, int nLength, bool bInitial)
        {
            if (!SetSeriesToString(plotData, nLength, bInitial)) return false;
            // Style fields are appended only on the initial call, so extension calls send the
            // shorter per-series record.
            if (bInitial && !SetSeriesLegendPropertiesToString(plotData)) return false;
            return true;
        }

        /// <summary>
        /// Gets string buffers for the x column reference of all series.
        /// It is possible to have only one common x column for all series otherwise
        /// every series has its own x column. The row number are calculated and the resulting
        /// string where added to given param.
        /// </summary>
        /// <param name="plotData">Reference to plot.</param>
        /// <param name="XColumn">Column index of x values.</param>
        /// <param name="sRangeString">Resulting appended string of ranges.</param>
        /// <param name="rowLength">Amount of rows to display.</param>
        /// <returns>True on success.</returns>
        private bool CheckSetSingleXColumnSeries(VFPlotData plotData, ref int XColumn, ref string sRangeString, int rowLength)
        {
            VFColumnData columnData = (VFColumnData)m_tableData.ColumnHashTable[plotData.XColumn.Name];
            int newXcolumn = m_tableData.ColumnList.IndexOf(columnData);
            columnData = (VFColumnData)m_tableData.ColumnHashTable[plotData.YColumn.Name];
            int yColumn = m_tableData.ColumnList.IndexOf(columnData);

            //Check whether each series holds only one x column
            if (m_bSingleXColumn)
            {
                // The single-X flag is cleared when a known X index differs from this series' X
                // column, or when the X column is not left of the Y column. Once cleared, it stays
                // false for the remaining series.
                if ((XColumn >= 0 && XColumn != newXcolumn) || newXcolumn >= yColumn)
                {
                    m_bSingleXColumn = false;
                }
            }

            //If series has one global x column : create a string
            if (m_bSingleXColumn)
            {
                // The range text starts with the shared X range and appends each Y range after the
                // range separator. Example: sheet "Res", X in A, Y in B, display start 30 and 100
                // rows give "Res!$A$30:$A$130", then the separator and "Res!$B$30:$B$130".
                if (sRangeString.Length == 0)
                {
                    sRangeString = string.Format("{0}!${1}${2}:${3}${4}",
                        m_sSheetName,
                        GetColumnString(m_sColumnStart, newXcolumn),
                        m_nDisplayRowStart,
                        GetColumnString(m_sColumnStart, newXcolumn),
                        m_nDisplayRowStart + rowLength);
                }
                sRangeString += string.Format("{0}{1}!${2}${3}:${4}${5}",
                    VFGraphTableViewerFactory.m_sRangeSeparator,
                    m_sSheetName,
                    GetColumnString(m_sColumnStart, yColumn),
                    m_nDisplayRowStart,
                    GetColumnString(m_sColumnStart, yColumn),
                    m_nDisplayRowStart + rowLength);
            }
            else
            {
                sRangeString = "";
            }
            return true;
        }

        /// <summary>
        /// Initializes the macro buffer for plotting x values.
        /// </summary>
        /// <param name="nLength">Currently displayed rows.</param>
        /// <returns>True on success;</returns>
        private bool InitSeriesValues(int nLength)
        {
            if (m_rowBuffer != null) m_rowBuffer = null;
            // m_rowBuffer is replaced by a fresh array of the same shape, dropping any staged
            // values. The single-X flag is then recomputed over every plot, Y1 first, before
            // SetAllSeries puts it in the macro header.
            m_rowBuffer = new object[2, m_tableData.ColumnList.Count];
            int XColumn = -1;
            m_bSingleXColumn = true;
            string sRangeString = "";

            //Y1 Axis
            if (GetYPlotListCount(AxisTypeE.Y1Axis) > 0)
            {
                foreach (VFPlotData series in m_tableData.Graph.Y1PlotList)
                {
                    if (!CheckSetSingleXColumnSeries(series, ref XColumn, ref sRangeString, nLength)) return false;
                }
            }

            //Y2 Axis
            if (GetYPlotListCount(AxisTypeE.Y2Axis) > 0)
            {
                foreach (VFPlotData series in m_tableData.Graph.Y2PlotList)
                {
                    if (!CheckSetSingleXColumnSeries(series, ref XColumn, ref sRangeString, nLength)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets all series given in the table.
        /// The macro buffer is used to communicate with the excel macro.
        /// </summary>
        /// <param name="nLength">The currently displayed rows.</param>
        /// <param name="bInitial">True for the first time series are initialized.</param>
        /// <returns>True on success.</returns>
        private bool SetAllSeries(int nLength, bool bInitial)
        {
            // The error bar array is allocated once, with one slot per table column.
            if (m_oErrorBarRange == null) m_oErrorBarRange = new object[m_tableData.ColumnList.Count];
            if (bInitial) InitSeriesValues(nLength);
            
            //Initialize header of macro buffer for communication with excel macro
            m_sbMacroBuffer.Remove(0, m_sbMacroBuffer.Length);
            // The header fields, in order, are: table number, initial flag, single-X flag, offline
            // flag, first column letter, column count, then the first and last display rows. The
            // per-series records follow, with all Y1 plots before the Y2 plots.
            Add(ref m_sbMacroBuffer, m_nTableNo.ToString());//sheet number
            Add(ref m_sbMacroBuffer, bInitial.ToString());
            Add(ref m_sbMacroBuffer, m_bSingleXColumn.ToString());
            Add(ref m_sbMacroBuffer, m_viewer.OfflineMode.ToString());
            Add(ref m_sbMacroBuffer, m_sColumnStart);
            Add(ref m_sbMacroBuffer, m_tableData.ColumnList.Count.ToString());
            Add(ref m_sbMacroBuffer, m_nDisplayRowStart.ToString());
            // The last row is inclusive: display start 30 and 100 rows give 129.
            int displayRowEnd = m_nDisplayRowStart + nLength - 1;
            Add(ref m_sbMacroBuffer, displayRowEnd.ToString());

            int serieIndex = 1;
            VFPlotData plotData;
            for (int index = 0; index < GetYPlotListCount(AxisTypeE.Y1Axis); index++)
            {
                plotData = (VFPlotData)m_tableData.Graph.Y1PlotList[index];
                if (!SetSeriesProperties(plotData, serieIndex, nLength, bInitial)) { return false; };
                serieIndex++;
            }
            for (int index = 0; index < GetYPlotListCount(AxisTypeE.Y2Axis); index++)
            {
                plotData = (VFPlotData)m_tableData.Graph.Y2PlotList[index];
                if (!SetSeriesProperties(plotData, serieIndex, nLength, bInitial)) { return false; };
                serieIndex++;
            }

            // Every period in the finished buffer becomes Excel's decimal separator, so numbers
            // formatted with a period match Excel's locale. Any other text in the buffer that
            // contains a period is changed the same way.
            m_sbMacroBuffer = m_sbMacroBuffer.Replace(".", m_viewer.Factory.ExcelApplication.DecimalSeparator);

            string sMacroData = m_sbMacroBuffer.ToString();
            try
            {
                m_ExcelMacros.SetAllSeriesAndLegends(sMacroData);
            }
            catch
            {
                // A failed macro call marks the workbook dead and leaves m_nCurrentRowsInSeries
                // unchanged.
                m_viewer.WorkbookAlive = false;
                return false;
            }

            // The row count is recorded only after the macro succeeded. SetCellValue compares it
            // with each write offset to decide when the series must grow again.
            m_nCurrentRowsInSeries = nLength;
            return true;
        }

        /// <summary>
        /// Finally draws the chart using values of several excel macros.
        /// </summary>
        /// <returns>True on success.</returns>
        private bool DisplayChart()
        {
            bool bRet = false;
            Log.Internal("DisplayChart: ");
            try
            {
                // Getting all cell managment and initial settings out of the way here
                VFColumnData ColumnData = (VFColumnData)m_tableData.ColumnList[0];

                //Remove series values hold on hidden range
                string startRange = string.Format("{0}{1}", "A", 2);
                // This addresses the same hidden placeholder block that DisplayTable wrote: A2 to
                // row 3, across m_maxHiddenColumns columns. Its address is the range argument
                // given to AddScatterLinesChart.
                string endRange = string.Format("{0}{1}", GetColumnString("A", m_maxHiddenColumns - 1), 3);
                string errorRange = string.Format("{0}:{1}", startRange, endRange);
                Range rng = m_oWorksheet.get_Range(startRange).get_Resize(2, m_maxHiddenColumns);
                            
                String xAxisLabel = m_tableData.Graph.XAxis != null ? m_tableData.Graph.XAxis.Label : "";
                String yAxisLabel = m_tableData.Graph.Y1Axis != null ? m_tableData.Graph.Y1Axis.Label : "";

                // The chart is placed two standard row heights below WindowPosition.Top.
                double verticalOffSet = m_oWorksheet.StandardHeight * 2;

                m_ExcelMacros.AddScatterLinesChart(m_oWorksheet,
                    WindowPosition.Left,
                    WindowPosition.Top + verticalOffSet,
                    WindowPosition.Width,
                    WindowPosition.Height,
                    errorRange,
                    m_tableData.Title,
                    m_tableData.SubTitle,
                    xAxisLabel,
                    yAxisLabel);

                // We need some time for the chart to get ready before proceeding
                Thread.Sleep(200);

                // The newest chart object on the sheet is taken as this view's chart. When none
                // exists, m_oChart stays null and the Axes calls below throw into the catch, which
                // cleans up.
                ChartObjects chartsObjs = (ChartObjects)m_oWorksheet.ChartObjects(Type.Missing);
                int index = chartsObjs.Count;

                if (index > 0)
                {
                    m_oChartObject = (ChartObject)chartsObjs.Item(index);
                    m_oChart = m_oChartObject.Chart;
                }
                
                // Offline views show all imported rows at once. Live views start with
                // MaxRowsIncrement rows and grow in steps of that size.
                bRet = SetAllSeries(m_viewer.OfflineMode ? m_nCurrentRowsInSeries : MaxRowsIncrement, true);
                rng.ClearContents();//if title is not set, error plot labels are still in the area
                // The axes are configured after the series exist. The axis objects are then kept
                // for scaling per value and per row; a Y slot stays null when that side has no
                // plots.
                bRet = InitAxisMacro();
                m_oExcelAxis[(int)AxisTypeE.XAxis] = m_oChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
                m_oExcelAxis[(int)AxisTypeE.Y1Axis] = GetYPlotListCount(AxisTypeE.Y1Axis) > 0 ? m_oChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary) : null;
                m_oExcelAxis[(int)AxisTypeE.Y2Axis] = GetYPlotListCount(AxisTypeE.Y2Axis) > 0 ? m_oChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary) : null;
            }
            catch (Exception ex)
            {
                string strError = "Error: " + ex.Message + "\nLine: " + ex.Source;
                Log.Warning(strError);
                Log.Internal(ex);
                CleanupOnError(null);
                return false;
            }
            return bRet;
        }

        /// <summary>
        /// Calculates the excel table column name.
        /// </summary>
        /// <param name="start">Base value.</param>
        /// <param name="offset">Number of steps calculating to the right relative to base value.</param>
        /// <returns>Resulting column name.</returns>
        private string GetColumnString(string start, int offset)
        {
            // Converts a one- or two-letter start column plus an offset into a column name of at
            // most two letters, below "IV". A two-letter start is first turned into a zero-based
            // index, so "AB" becomes (0 + 1) × 26 + 1 = 27. Example: start "A" with offset 27
            // gives "AB", and offset 25 gives "Z".
            const char a = 'A';
            string sRet = start;
            int chr = 0; int chr2 = 0; int maxLength = 2;
            int maxChars = 26;
            string sLargestStr = "IV";
            start = start.ToUpper();

            // An empty start, or one longer than two letters, returns an empty string, as does
            // every rejected result below.
            if (start.Length > maxLength || start.Length == 0)
            {
                Log.Warning(string.Format("{0} number characters not supported. Max: {1}", start.Length, maxLength));
                return "";
            }
            else if (start.Length == maxLength && start[0] >= sLargestStr[0] && start[1] >= sLargestStr[1])
            {
                Log.Warning("\"" + start + "\" larger or equal as maximum: \"" + sLargestStr + "\"");
                return "";
            }
            int baseValueofColumn = start[0] - a;
            if (start.Length == 2) baseValueofColumn = (baseValueofColumn + 1) * maxChars + start[1] - a;

            int totalOffset = baseValueofColumn + offset;
            if (totalOffset >= maxChars)
            {
                // Example: a total of 51 gives chr2 1 and chr 25, so "AZ"; a total of 52 gives
                // chr2 2 and chr 0, so "BA".
                chr2 = totalOffset / maxChars;
                chr = totalOffset - (chr2 * maxChars);
            }
            else
            {
                chr = totalOffset;
            }

            sRet = string.Format("{0}", (char)(a + chr));

            if (chr2 > 0)
            {
                // chr2 counts from 1, hence the -1 for the leading letter.
                sRet = string.Format("{0}{1}", (char)(a + chr2 - 1), sRet);
            }

            if (sRet.Length == 2)
            {
                if (start[0] >= 'I' && start[1] >= 'V')
                {
                    Log.Warning("\"" + start + "\" larger or equal as maximum: \"" + sLargestStr + "\"");
                    return "";
                }
            }
            else if (sRet.Length > 2)
            {
                Log.Warning("\"" + start + "\" larger or equal as maximum: \"" + sLargestStr + "\"");
                return "";
            }
            return sRet;
        }

        /// <summary>
        /// Adjusts the plots appearance in the chart.
        /// </summary>
        /// <param name="plot">Plot to set.</param>
        /// <returns>True on successs.</returns>
        private bool SetSeriesLegendPropertiesToString(VFPlotData plot)
        {
            // Set the series to not use a marker, use a line and use a different color
            bool bRet = true;
            string value;

            // Marker, line style and line weight are appended as the integer values of the Excel
            // enums, followed by the plot colour as R, G and B. Dot markers send 10 in place of an
            // enum member.
            if (plot.Marker == MarkerType.Square)
            {
                value = string.Format("{0}", (int)XlMarkerStyle.xlMarkerStyleSquare);
            }
            else if (plot.Marker == MarkerType.X)
            {
                value = string.Format("{0}", (int)XlMarkerStyle.xlMarkerStyleX);
            }
            else if (plot.Marker == MarkerType.Circle)
            {
                value = string.Format("{0}", (int)XlMarkerStyle.xlMarkerStyleCircle);
            }
            else if (plot.Marker == MarkerType.None)
            {
                value = string.Format("{0}", (int)XlMarkerStyle.xlMarkerStyleNone);
            }
            else if (plot.Marker == MarkerType.Diamond)
            {
                value = string.Format("{0}", (int)XlMarkerStyle.xlMarkerStyleDiamond);
            }
            else if (plot.Marker == MarkerType.Triangle)
            {
                value = string.Format("{0}", (int)XlMarkerStyle.xlMarkerStyleTriangle);
            }
            else if (plot.Marker == MarkerType.Dot)
            {
                value = 10.ToString();
            }
            else if (plot.Marker == MarkerType.Plus)
            {
                value = string.Format("{0}", (int)XlMarkerStyle.xlMarkerStylePlus);
            }
            else
            {
                // An unknown value still appends an empty field, so the record keeps its length,
                // and it makes the method return false. SetAllSeries then stops without calling
                // the macro.
                value = "";
                bRet = false;
                Log.Warning("Invalid MarkerType.");
            }

            Add(ref m_sbMacroBuffer, value);

            if (plot.LineStyle == LineStyleType.Dash)
            {
                value = string.Format("{0}", (int)XlLineStyle.xlDash);
            }
            else if (plot.LineStyle == LineStyleType.DashDot)
            {
                value = string.Format("{0}", (int)XlLineStyle.xlDashDot);
            }
            else if (plot.LineStyle == LineStyleType.Dot)
            {
                value = string.Format("{0}", (int)XlLineStyle.xlDot);
            }
            else if (plot.LineStyle == LineStyleType.Continuous)
            {
                value = string.Format("{0}", (int)XlLineStyle.xlContinuous);
            }
            else if (plot.LineStyle == LineStyleType.None)
            {
                value = string.Format("{0}", (int)XlLineStyle.xlLineStyleNone);
            }
            else
            {
                bRet = false;
                value = "";
                Log.Warning("Invalid LineStyle.");
            }

            Add(ref m_sbMacroBuffer, value);

            if (plot.LineThickness == LineThicknessType.Thick)
            {
                value = string.Format("{0}", (int)XlBorderWeight.xlThick);
            }
            else if (plot.LineThickness == LineThicknessType.Thin)
            {
                value = string.Format("{0}", (int)XlBorderWeight.xlThin);
            }
            else if (plot.LineThickness == LineThicknessType.Hairline)
            {
                value = string.Format("{0}", (int)XlBorderWeight.xlHairline);
            }
            else if (plot.LineThickness == LineThicknessType.Medium)
            {
                value = string.Format("{0}", (int)XlBorderWeight.xlMedium);
            }
            else
            {
                value = "";
                bRet = false;
                Log.Warning("Invalid BorderWeight.");
            }

            Add(ref m_sbMacroBuffer, value);

            if (!plot.PlotColor.IsEmpty)
            {
                Add(ref m_sbMacroBuffer, plot.PlotColor.R.ToString());
                Add(ref m_sbMacroBuffer, plot.PlotColor.G.ToString());
                Add(ref m_sbMacroBuffer, plot.PlotColor.B.ToString());
            }
            else
            {
                // The three -1 values keep the same field count as an RGB triple when the plot
                // colour is empty.
                m_sbMacroBuffer.AppendFormat("-1{0}-1{0}-1{0}", VFGraphTableViewerFactory.m_sStringSeparator);
            }

            return bRet;
        }

        /// <summary>
        /// Gets the row to start the excel table.
        /// If graph is used table is moved downwards depending on the docked chart size in pixel.
        /// </summary>
        /// <returns>Row number.</returns>
        private int TableStartDisplayRow()
        {
            // Without a graph the table starts at row 3. With one, rows for the chart's bottom
            // edge are added: WindowPosition.Bottom divided by the standard row height, plus 1,
            // truncated, plus 2. Example: the default bottom of 340 and a height of 15 give 23.67,
            // truncated to 23, plus 2, so row 28.
            int startRow = 3;
            try
            {
                if (m_bUseGraph)
                {
                    double nHeightOneCol = (double)m_oWorksheet.StandardHeight;
                    startRow += (int)(WindowPosition.Bottom / nHeightOneCol + 1) + 2;
                }
            }
            catch (Exception ex) 
            {
                // On failure the method logs and returns the row computed so far, 3 when the
                // height could not be read.
                string outp;
                outp = string.Format("Error: {0} Line: {1}, Printer missing ?", ex.Message, ex.Source);
                Log.Warning(outp);
                Log.Internal(ex);
            }
            return startRow;
        }

        /// <summary>
        /// Checks whether given values overflow already set axis.
        /// </summary>
        /// <param name="newValue">Value of graph</param>
        /// <param name="uncertainty">Uncertainty of Graph</param>
        /// <param name="bXAxis">If true only x axis is adjusted</param>
        /// <returns>True on success</returns>
        private bool AdjustScalesImmediate(double newValue, double uncertainty, bool bXAxis)
        {
            // There is nothing to do in LargeGraph mode, where axes follow completed rows instead,
            // or when there is no chart.
            if (DataTransferMode == DataTransferModeType.LargeGraph || !m_bUseGraph) return true;
            if (m_bSkipSetAxisCrossing)
            {
                m_bSkipSetAxisCrossing = false;
                return true;
            }

            VFAxisData axis = null;
            // The axis data comes from the X axis, or from Y1 or Y2 according to the side
            // FindPlotData recorded for the current plot.
            if (bXAxis) axis = m_tableData.Graph.XAxis;
            else
            {
                if (m_bCurrentPlotY1) axis = m_tableData.Graph.Y1Axis;
                else axis = m_tableData.Graph.Y2Axis;
            }
            if (axis == null)
            {
                Log.Warning("AdjustScalesImmediate axis invalid");
                return false;
            }

            try
            {
                
                bool bMaxMin = true;
                int index = bXAxis ? (int)AxisTypeE.XAxis : (m_bCurrentPlotY1 ? (int)AxisTypeE.Y1Axis : (int)AxisTypeE.Y2Axis);
                object axisObj = m_oExcelAxis[index];
                Microsoft.Office.Interop.Excel.Axis xAxis = (Microsoft.Office.Interop.Excel.Axis)axisObj;
                // X values are scaled by the axis multiplier and move at most one limit per call:
                // the maximum when the value lies above it, otherwise the minimum when it lies
                // below it.
                if (bXAxis)
                {
                    newValue *= axis.Multiplier;
                    if (newValue > m_excelAxisLimits[index, 1])
                    {
                        xAxis.MaximumScale = newValue;
                        m_excelAxisLimits[index, 1] = newValue;
                    }
                    else if (newValue < m_excelAxisLimits[index, 0])
                    {
                        xAxis.MinimumScale = newValue;
                        m_excelAxisLimits[index, 0] = newValue;
                    }
                    else bMaxMin = false;
                }
                else//Y Axis
                {
                    // Y values span value ± uncertainty and are scaled and rounded. Example:
                    // limits [0, 10], crossing 0 and value -2 ± 1 give min -3 and max -1. The
                    // minimum moves to -3, the crossing follows to -3, and the units are
                    // recomputed over [-3, 10].
                    double max = (newValue + uncertainty) * axis.Multiplier;
                    double min = (newValue - uncertainty) * axis.Multiplier;
                    RoundLimits(ref min, ref max);
                    if (max > m_excelAxisLimits[index, 1])
                    {
                        xAxis.MaximumScale = max;
                        m_excelAxisLimits[index, 1] = max;
                    }
                    else if (min < m_excelAxisLimits[index, 0])
                    {
                        xAxis.MinimumScale = min;
                        m_excelAxisLimits[index, 0] = min;
                    }
                    else bMaxMin = false;

                    //Current value not in graph
                    if (m_excelAxisLimits[index, 0] < m_excelAxisLimits[index, 2] )
                    {
                        // The crossing only follows the minimum downward. It is set to the
                        // computed minimum and recorded as the current lower limit.
                        xAxis.CrossesAt = min;
                        m_excelAxisLimits[index, 2] = m_excelAxisLimits[index, 0];
                    }

                }

                if (bMaxMin)
                {
                    // Tick spacing is recomputed only when a limit actually moved.
                    SetMajorMinorUnits(xAxis, m_excelAxisLimits[index, 0], m_excelAxisLimits[index, 1], bXAxis ? XAxisGridLinesCount : YAxisGridLinesCount);
                }
            }
            catch (Exception ex)
            {
                string outp;
                outp = string.Format("Error: {0} Line: {1}", ex.Message, ex.Source);
                Log.Warning(outp);
                Log.Internal(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rounds the newly set max or min values for the axis of the chart.
        /// </summary>
        /// <param name="min">Current Minimum of axis.</param>
        /// <param name="max">Current Maximum of axis.</param>
        /// <returns>True if successful.</returns>
        private bool RoundLimits(ref double min, ref double max)
        {
            // Reversed input is left unchanged and reported with false.
            if (min > max)
            {
                Log.Warning("min > max is not handled by RoundLimits");
                return false;
            }

            min = VFMath.Round(min, 5, MidpointRounding.AwayFromZero);
            max = VFMath.Round(max, 5, MidpointRounding.AwayFromZero);

            return true;
        }

        /// <summary>
        /// Sets the large and small ticks of the axis
        /// </summary>
        /// <param name="axis">Axis to set</param>
        /// <param name="min">Minimum of axis</param>
        /// <param name="max">Maximum of axis</param>
        /// <param name="tickMarks">Gridlines of x and y and grid</param>
        private bool SetMajorMinorUnits(Microsoft.Office.Interop.Excel.Axis axis, double min, double max, double tickMarks)
        {
            // The range is split into tickMarks + 1 major intervals, each holding five minor
            // units. Example: a Y range of 0 to 100 with 9 gives major 10 and minor 2; an X range
            // of 0 to 100 with 4 gives major 20 and minor 4.
            double majorUnit = Math.Abs(max - min) / (tickMarks + 1);//number of ticks
            axis.MajorUnit = majorUnit;
            axis.MinorUnit = majorUnit / 5;
            return true;
        }

        /// <summary>
        /// Adjsuts the scale of the table and the axis at ones. Is used for (large) synchronous tables.
        /// </summary>
        /// <param name="row">row that is adjusted</param>
        /// <param name="oList">plot list with multiple plots</param>
        /// <param name="axis">axis that is adjusted</param>
        /// <param name="yAxisOffset">0 for x axis, 1 for y1 and 2 for y2 axis</param>
        /// <returns>True on success</returns>
        private bool AdjustYPlot(int row, VFObjectList oList, VFAxisData axis, int yAxisOffset)
        {
            if (axis == null || oList == null) return false;
            double min, max, val, valMax;
            // The current limits are divided back into raw units so they can be compared with raw
            // entry values. They are then widened by this row's value ± uncertainty for every plot
            // on the axis, clamped to MinStart and MaxEnd, scaled again and rounded.
            min = m_excelAxisLimits[yAxisOffset, 0] / axis.Multiplier;
            max = m_excelAxisLimits[yAxisOffset, 1] / axis.Multiplier;

            foreach (VFPlotData plotData in oList)
            {
                bool bUncertainty = plotData.UncertaintyColumn != null;
                
                // The values come from the column's EntryList at this row index, not from the
                // sheet.
                val = valMax = (double)plotData.YColumn.EntryList[row];
                if (bUncertainty)
                {
                   val -= (double)plotData.UncertaintyColumn.EntryList[row];
                   valMax += (double)plotData.UncertaintyColumn.EntryList[row];
                }
                
                min = Math.Min(min, val);
                max = Math.Max(max, valMax);
            }

            if (min < axis.MinStart.Value) min = axis.MinStart.Value;
            if (max > axis.MaxEnd.Value) max = axis.MaxEnd.Value;
            max *= axis.Multiplier;
            min *= axis.Multiplier;

            RoundLimits(ref min, ref max);

            bool bMaxMin = false;
            try
            {
                object axisObj = m_oExcelAxis[yAxisOffset];
                Microsoft.Office.Interop.Excel.Axis xAxis = (Microsoft.Office.Interop.Excel.Axis)axisObj;

                // Limits only grow, so a tighter range never shrinks the axis. Example: multiplier
                // 1000 and limits [0, 5000] compare as raw [0, 5]. A value of 6 with MaxEnd 10
                // gives 6000, which raises the maximum.
                if (m_excelAxisLimits[yAxisOffset, 0] > min)
                {
                    xAxis.MinimumScale = min;
                    m_excelAxisLimits[yAxisOffset, 0] = min;
                    bMaxMin = true;
                }
                if (m_excelAxisLimits[yAxisOffset, 1] < max)
                {
                    xAxis.MaximumScale = max;
                    m_excelAxisLimits[yAxisOffset, 1] = max;
                    bMaxMin = true;
                }
                // Here the crossing moves to the lower limit whenever the two differ, in either
                // direction.
                if (!VFMath.AlmostEqual(m_excelAxisLimits[yAxisOffset, 2], m_excelAxisLimits[yAxisOffset, 0]))
                {
                    xAxis.CrossesAt = m_excelAxisLimits[yAxisOffset, 0];
                    m_excelAxisLimits[yAxisOffset, 2] = m_excelAxisLimits[yAxisOffset, 0];
                }

                if (bMaxMin) SetMajorMinorUnits((Microsoft.Office.Interop.Excel.Axis)xAxis, min, max, YAxisGridLinesCount);
            }
            catch (Exception ex)
            {
                string outp;
                outp = string.Format("Error: {0} Line: {1}", ex.Message, ex.Source);
                Log.Warning(outp);
                Log.Internal(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adjsuts the scale of the table and the axis at ones. Is used for (large) synchronous tables.
        /// </summary>
        /// <param name="row">row that is adjusted</param>
        /// <returns>True on success</returns>
        private bool AdjustXPlot(int row)
        {
            VFAxisData axis = m_tableData.Graph.XAxis;
            int xAxisOffset = (int)AxisTypeE.XAxis;
            double max = m_excelAxisLimits[xAxisOffset, 1] / axis.Multiplier;
            double min = m_excelAxisLimits[xAxisOffset, 0] / axis.Multiplier;
            double temp;

            // With a single shared X column only the first Y1 plot is read, since every plot uses
            // the same X values. Y2 plots are always read one by one.
            if (GetYPlotListCount(AxisTypeE.Y1Axis) > 0)
            {
                foreach (VFPlotData plotData in m_tableData.Graph.Y1PlotList)
                {
                    temp = (double)plotData.XColumn.EntryList[row];
                    max = Math.Max(max, temp);
                    min = Math.Min(min, temp);
                    if (m_bSingleXColumn) break;
                }
            }

            if (GetYPlotListCount(AxisTypeE.Y2Axis) > 0)
            {
                foreach (VFPlotData plotData in m_tableData.Graph.Y2PlotList)
                {
                    temp = (double)plotData.XColumn.EntryList[row];
                    max = Math.Max(max, temp);
                    min = Math.Min(min, temp);
                }
            }

            // Clamping happens in raw units before scaling, as in AdjustYPlot. The X crossing is
            // not changed here.
            if (min < axis.MinStart.Value) min = axis.MinStart.Value;
            if (max > axis.MaxEnd.Value) max = axis.MaxEnd.Value;

            min *= axis.Multiplier;
            max *= axis.Multiplier;

            RoundLimits(ref min, ref max);

            bool bMaxMin = false;
            try
            {
                if (m_excelAxisLimits[xAxisOffset, 1] < max)
                {
                    ((Microsoft.Office.Interop.Excel.Axis)m_oExcelAxis[xAxisOffset]).MaximumScale = max;
                    m_excelAxisLimits[xAxisOffset, 1] = max;
                    bMaxMin = true;
                }
                if (m_excelAxisLimits[xAxisOffset, 0] > min)
                {
                    ((Microsoft.Office.Interop.Excel.Axis)m_oExcelAxis[xAxisOffset]).MinimumScale = min;
                    m_excelAxisLimits[xAxisOffset, 0] = min;
                    bMaxMin = true;
                }
                if (bMaxMin)
                {
                    SetMajorMinorUnits((Microsoft.Office.Interop.Excel.Axis)m_oExcelAxis[xAxisOffset], min, max, XAxisGridLinesCount);
                }
            }
            catch (Exception ex)
            {
                string outp;
                outp = string.Format("Error: {0} Line: {1}", ex.Message, ex.Source);
                Log.Warning(outp);
                Log.Internal(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adjsuts the scale of the table and the axis at ones. Is used for (large) synchronous tables.
        /// </summary>
        /// <param name="row">row that is adjusted</param>
        /// <returns>True on success</returns>
        private bool AdjustPlotsCrossingBoundaries(int row)
        {
            if(!m_bUseGraph) return true;
            // X is adjusted first, then each Y side that has plots. The first failure stops the
            // rest.
            bool ret = AdjustXPlot(row);
            if (!ret) return false;
            VFAxisData axis;
            int yAxisOffset;

            if (GetYPlotListCount(AxisTypeE.Y1Axis) > 0)
            {
                axis = m_tableData.Graph.Y1Axis;
                yAxisOffset = (int)AxisTypeE.Y1Axis;
                ret = AdjustYPlot(row, m_tableData.Graph.Y1PlotList, axis, yAxisOffset);
                if (!ret) return false;
            }

            
            if (GetYPlotListCount(AxisTypeE.Y2Axis) > 0)
            {
                axis = m_tableData.Graph.Y2Axis;
                yAxisOffset = (int)AxisTypeE.Y2Axis;
                ret = AdjustYPlot(row, m_tableData.Graph.Y2PlotList, axis, yAxisOffset);
                if (!ret) return false;
            }
            return true;
        }

        /// <summary>
        /// Calculates the minimum and maximum for an axis of the chart.
        /// </summary>
        private bool GetMinMaxVal(bool bXAxis, VFPlotData plotData, ref double min, ref double max)
        {
            double val2;
            double val;
            bool bUncertainty = plotData.UncertaintyColumn != null;
            // Every stored row of the plot's X or Y column is scanned, widening min and max in
            // place. The column's own multiplier is used, not the axis one. Y values with an
            // uncertainty column contribute value ± uncertainty.
            int nRowCount = bXAxis ? plotData.XColumn.EntryList.Count : plotData.YColumn.EntryList.Count;
            double nMultiplier = bXAxis ? plotData.XColumn.Multiplier : plotData.YColumn.Multiplier;
            for (int row = 0; row < nRowCount; row++)
            {
                val = bXAxis ? Convert.ToDouble(plotData.XColumn.EntryList[row]) : Convert.ToDouble(plotData.YColumn.EntryList[row]);
                val *= nMultiplier;

                if (!bXAxis & bUncertainty)
                {
                    val2 = val - (double)plotData.UncertaintyColumn.EntryList[row] * nMultiplier;
                    double val3 = val + (double)plotData.UncertaintyColumn.EntryList[row] * nMultiplier;
                    max = Math.Max(max, val3);
                    min = Math.Min(min, val2);
                }
                else
                {
                    max = Math.Max(max, val);
                    min = Math.Min(min, val);
                }
            }
            return true;
        }


        /// <summary>
        /// Calculates min und max values of all plots of the axis defined by the offset.
        /// </summary>
        private bool GetMinMaxValues(int axisOffset, ref double min, ref double max)
        {
            bool bXAxis = (axisOffset == (int)AxisTypeE.XAxis);
            bool bY1Axis = (axisOffset == (int)AxisTypeE.Y1Axis);
            bool bY2Axis = (axisOffset == (int)AxisTypeE.Y2Axis);
            // GETTING MIN AND MAX VALUES
            if (m_tableData.Graph.Y1Axis != null && (bXAxis || bY1Axis))
            {
                foreach (VFPlotData plotData in m_tableData.Graph.Y1PlotList)
                {
                    GetMinMaxVal(bXAxis, plotData, ref min, ref max);
                }
            }

            if (m_tableData.Graph.Y2Axis != null && (bXAxis || bY2Axis))
            {
                foreach (VFPlotData plotData in m_tableData.Graph.Y2PlotList)
                {
                    GetMinMaxVal(bXAxis, plotData, ref min, ref max);
                }
            }
            return true;
        }

        /// <summary>
        /// Adjusts an axis using the parameters transferred from the calling function.
        /// </summary>
        /// <param name="axisOffset">Index of axis.</param>
        /// <param name="axis">Contains informations about the axis.</param>
        /// <returns>True of success.</returns>
        private bool SetAxisPropertiesToString(int axisOffset, VFAxisData axis)
        {
            bool bXAxis = (axisOffset == (int)AxisTypeE.XAxis);
            // The fields, in order, are: format name ("Standard" above version 99, else
            // "General"), "Standard", 10, offline flag, reverse flag, grid line count,
            // linear-scale flag, min, max, gray colour, 10, label, and 2.
            if (m_ExcelVersion > 99) Add(ref m_sbMacroBuffer, "Standard");
            else Add(ref m_sbMacroBuffer, "General");
            Add(ref m_sbMacroBuffer, "Standard");
            Add(ref m_sbMacroBuffer, 10.ToString());
            Add(ref m_sbMacroBuffer, m_viewer.OfflineMode.ToString());
            // An axis whose End lies below its Start is flagged as reversed, and its limits are
            // swapped so min does not exceed max.
            bool bReverse = axis.End.Value < axis.Start.Value;
            Add(ref m_sbMacroBuffer, bReverse.ToString());
            Add(ref m_sbMacroBuffer, bXAxis ? XAxisGridLinesCount.ToString() : YAxisGridLinesCount.ToString());

            double min = axis.Start.Value * axis.Multiplier;
            double max = axis.End.Value * axis.Multiplier;

            if (bReverse)
            {
                double tmp = min;
                min = max;
                max = tmp;
            }

            bool bStandardScaling = axis.Scale == ScaleType.Linear;
            Add(ref m_sbMacroBuffer, bStandardScaling.ToString());

            // In offline mode the limits are widened to cover all imported data, then clamped to
            // MinStart and MaxEnd times the multiplier. Live views keep the configured Start and
            // End.
            if (m_viewer.OfflineMode)
            {
                if (!GetMinMaxValues(axisOffset, ref min, ref max)) return false;

                double tmp = axis.MinStart.Value * axis.Multiplier;
                if (min < tmp) min = tmp;

                tmp = axis.MaxEnd.Value * axis.Multiplier;
                if (max > tmp) max = tmp;
            }

            RoundLimits(ref min, ref max);
            Add(ref m_sbMacroBuffer, min.ToString());
            Add(ref m_sbMacroBuffer, max.ToString());
            // The minimum seeds both the lower limit and the crossing, so later scaling starts
            // from exactly the range sent to Excel.
            m_excelAxisLimits[axisOffset, 2] = m_excelAxisLimits[axisOffset, 0] = min;
            m_excelAxisLimits[axisOffset, 1] = max;

            // RGB(220, 220, 220) packs to 220 × 65536 + 220 × 256 + 220 = 14474460.
            int rgbGray = RGB(220, 220, 220);
            Add(ref m_sbMacroBuffer, rgbGray.ToString());
            Add(ref m_sbMacroBuffer, 10.ToString());
            Add(ref m_sbMacroBuffer, axis.Label);
            Add(ref m_sbMacroBuffer, 2.ToString());

            return true;
        }

        /// <summary>
        /// Sets the properties of the axis using a macro.
        /// </summary>
        /// <returns>True on success.</returns>
        private bool InitAxisMacro()
        {
            // Cell axis properties
            if (m_sbMacroBuffer != null) m_sbMacroBuffer = null;
            // A fresh buffer replaces the shared one, so nothing left from SetAllSeries ends up in
            // the axis string.
            m_sbMacroBuffer = new StringBuilder(1000);
            int axisOffset = (int)AxisTypeE.XAxis;
            if (!SetAxisPropertiesToString(axisOffset, m_tableData.Graph.XAxis)) return false;

            axisOffset = (int)AxisTypeE.Y1Axis;
            // Y1 is skipped when its axis object is missing; Y2 is added only when it has plots.
            if (m_tableData.Graph.Y1Axis != null && !SetAxisPropertiesToString(axisOffset, m_tableData.Graph.Y1Axis)) return false;

            //Second (y2) Axis
            if (GetYPlotListCount(AxisTypeE.Y2Axis) > 0)
            {
                // The Y2 axis record is preceded by the one-based index of the first Y2 series,
                // which comes right after all Y1 series, and by the Y2 series count. With three Y1
                // plots and two Y2 plots, these are 4 and 2.
                Add(ref m_sbMacroBuffer, (m_tableData.Graph.Y1PlotList.Count + 1).ToString());
                Add(ref m_sbMacroBuffer, m_tableData.Graph.Y2PlotList.Count.ToString());

                axisOffset = (int)AxisTypeE.Y2Axis;
                if (!SetAxisPropertiesToString(axisOffset, m_tableData.Graph.Y2Axis)) return false;
            }

            string sMacroData = m_sbMacroBuffer.ToString();
            m_ExcelMacros.SetAxis(m_oChart, sMacroData);


            return true;
        }

        /// <summary>
        /// Detects for every row if it is completly filled with values.
        /// </summary>
        /// <param name="currentColumn">Index of current cell to check</param>
        /// <param name="done">If true row is complete</param>
        /// <returns>True on success</returns>
        private bool CheckRowDone(int currentColumn, out bool done)
        {
            // Each column marks its slot when it receives a value. Once every slot is marked, the
            // row counts as done and all slots reset for the next row. Example with three columns:
            // setting columns 0 and 2 leaves done false; setting column 1 then makes done true and
            // clears all three. Setting one column twice before the row completes fails.
            done = false;
            if (currentColumn >= m_rowDone.Length)
            {
                Log.Warning("Array for row complete detection exceeded");
                return false;
            }
            if (m_rowDone[currentColumn] == 1)
            {
                Log.Warning("Setting same column more than once");
                return false;
            }

            m_rowDone[currentColumn] = 1;
            int nChecksum = 0;
            for (nChecksum = 0; nChecksum < m_rowDone.Length; nChecksum++)
            {
                if (m_rowDone[nChecksum] == 0)
                    break;
            }

            if (nChecksum == m_rowDone.Length)
            {
                done = true;
                for (nChecksum = 0; nChecksum < m_rowDone.Length; nChecksum++)
                {
                    m_rowDone[nChecksum] = 0;
                }
            }
            else done = false;

            return true;
        }

        /// <summary>
        /// Gives all plot values to the excel table and sets all related ranges.
        /// </summary>
        /// <param name="addEntry">If true a new row is added, otherwise value is stored in the just displayed row.</param>
        /// <param name="columnID">Column id of column that should be changed.</param>
        /// <param name="rowIndex">If larger than 0 row to update.</param>
        /// <param name="nValue">New value that will be formated to column unit and precision.</param>
        /// <param name="sValue">New value as string.</param>
        /// <returns>True on success</returns>
        private bool SetCellValue(bool addEntry, long columnID, int rowIndex, VFValue nValue, string sValue)
        {
            bool bRet = true;
            int index = -1;
            // The row defaults to m_nDisplayRowStart + rowIndex. Appending replaces it with the
            // column's next free row from m_rowCount, so each column fills downward on its own.
            int displayRowValue = m_nDisplayRowStart + rowIndex;
            try
            {
                // The column is found by a linear search on its ID. When nothing matches, the loop
                // leaves index equal to the column count, which the check after the try reports.
                for (index = 0; index < m_tableData.ColumnList.Count; index++)
                {
                    VFColumnData ColumnData = (VFColumnData)m_tableData.ColumnList[index];
                    if (columnID == ColumnData.ColumnID)
                    {
                        // In LargeGraph mode the completion check runs first, so a second value
                        // for the same column before the row completes is rejected before anything
                        // is staged.
                        if (DataTransferMode == DataTransferModeType.LargeGraph)
                            bRet = CheckRowDone(index, out m_bRowDone);
                        if (!bRet) return false;

                        if (addEntry)
                        {
                            displayRowValue = m_nDisplayRowStart + m_rowCount[index];
                            m_rowCount[index]++;
                        }
                        // This overload clears the column's colour for the next buffered repaint.
                        m_rgbBuffer[index] = Color.Transparent.ToArgb();
                        if (nValue != null)
                        {
                            // Special replacement values are written as text, and other numbers
                            // are scaled by the column multiplier. LargeGraph stages the value in
                            // m_rowBuffer, while other modes write the cell directly at index + 1,
                            // because Excel cells are one-based.
                            if (VFParameter.Formatter.IsSpecialReplacementValue(nValue.Value))
                            {
                                if (DataTransferMode == DataTransferModeType.LargeGraph)
                                {
                                    m_rowBuffer[0, index] = nValue.ToString();
                                }
                                else
                                {
                                    m_oWorksheet.Cells[displayRowValue, index + 1] = nValue.ToString();
                                }
                            }
                            else
                            {
                                double val = (double)(nValue.Value * ColumnData.Multiplier);
                                if (DataTransferMode == DataTransferModeType.LargeGraph)
                                {
                                    m_rowBuffer[0, index] = val;
                                }
                                else
                                {
                                    m_oWorksheet.Cells[displayRowValue, index + 1] = val;
                                }
                            }
                        }
                        else
                        {
                            if (DataTransferMode == DataTransferModeType.LargeGraph)
                            {
                                // Hyperlink strings are resolved through FormatHyperlink in either
                                // mode. Direct writes go through the SetHyperlink macro instead of
                                // a plain cell value.
                                m_rowBuffer[0, index] = ColumnData.EntryType == ColumnEntryType.HyperlinkFormat ? FormatHyperlink(sValue) : sValue;
                            }
                            else
                            {
                                if (ColumnData.EntryType == ColumnEntryType.HyperlinkFormat)
                                {
                                    SetHyperlink(sValue, displayRowValue, index + 1);
                                }
                                else
                                {
                                    m_oWorksheet.Cells[displayRowValue, index + 1] = sValue;
                                }
                            }   
                        }


                        // Once the row is complete, it is written in one range call from column A
                        // to the last column. The range is one row high, so only the buffer's
                        // first row fills it. Hyperlink cells are then formatted, and the axes are
                        // widened for the completed row, whose entry index is this column's count
                        // minus one.
                        if (DataTransferMode == DataTransferModeType.LargeGraph && m_bRowDone)
                        {
                            m_startRange = string.Format("{0}{1}", "A", displayRowValue);
                            m_endRange = string.Format("{0}{1}",
                                GetColumnString(m_sColumnStart, m_tableData.ColumnList.Count - 1),
                                displayRowValue);
                            m_oRange = m_oWorksheet.get_Range(m_startRange, m_endRange);
                            m_oRange.set_Value(System.Reflection.Missing.Value, m_rowBuffer);

                            //Format hyperlinks
                            if (m_naHyperlinkColumns.Count > 0)
                            {
                                FormatHyperlinks(displayRowValue);
                            }

                            AdjustPlotsCrossingBoundaries(m_rowCount[index] - 1);
                        }

                        //Update Chart as soon as graph hits bottom border of actually displayed table  
                        if (m_bUseGraph && m_nCurrentRowsInSeries < displayRowValue - m_nDisplayRowStart)
                        {
                            if (bRet)
                            {
                                SwitchExcelActive(false);
                                // bRet also serves as a flag here: false means Excel was paused
                                // and must be switched back on below.
                                bRet = false;
                            }
                            if (!SetAllSeries(m_nCurrentRowsInSeries + MaxRowsIncrement, false))
                            {
                                Log.Warning("SetAllSeries failed");
                                CleanupOnError("Failed to set series to excel chart");
                                return false;
                            }
                        }

                        if (!bRet) { SwitchExcelActive(true); }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any COM failure marks the workbook dead and triggers cleanup, so later calls
                // stop at WorkbookLiving.
                string outp;
                outp = string.Format(@"Error: {0} Line: {1}", ex.Message, ex.Source);
                Log.Warning(outp);
                Log.Internal(ex);
                m_viewer.WorkbookAlive = false;
                CleanupOnError("Failed to write to excel table");

                return false;
            }

            if (index >= m_tableData.ColumnList.Count)
            {
                string value = nValue != null ? nValue.ToString() : sValue;
                Log.Warning(string.Format("Could not write number to table row: {0}. Column with ID: {1} was not found. Value: {2}.", rowIndex, columnID, value));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites current row with new values. Append ist possible using bool. Used for formated value output using the given color.
        /// </summary>
        /// <param name="addEntry">Appends row if true. Currently last and defined row if false.</param>
        /// <param name="columnID">Column of the row. </param>
        /// <param name="rowIndex">ONLY used for LargeGraph mode. 1 for current or n for previous rows. All rows can be changed this way.</param>
        /// <param name="nValue">Formated value</param>
        /// <param name="sValue">String value</param>
        /// <param name="Red">Red part of the cell colour</param>
        /// <param name="Green">Green part of the cell colour</param>
        /// <param name="Blue">Blue part of the cell colour</param>
        /// <returns>True on success</returns>
        private bool SetCellValue(
            bool addEntry,
            long columnID,
            int rowIndex,
            VFValue nValue,
            string sValue,
            int Red,
            int Green,
            int Blue)
        {
            int index = -1;
            VFColumnData ColumnData = null;
            int displayRowValue = m_nDisplayRowStart + rowIndex;
            bool bRet = true;
            try
            {
                for (index = 0; index < m_tableData.ColumnList.Count; index++)
                {
                    ColumnData = (VFColumnData)m_tableData.ColumnList[index];
                    if (columnID == ColumnData.ColumnID)
                    {
                        if (DataTransferMode == DataTransferModeType.LargeGraph)
                            bRet = CheckRowDone(index, out m_bRowDone);
                        if (!bRet) return false;

                        if (addEntry)
                        {
                            displayRowValue = m_nDisplayRowStart + m_rowCount[index];
                            m_rowCount[index]++;
                        }

                        // The colour is applied to the cell right away and also kept in
                        // m_rgbBuffer, because the buffered row write below repaints every cell of
                        // the row from that buffer.
                        m_rgbBuffer[index] = RGB(Red, Green, Blue);
                        ((Range)m_oWorksheet.Cells[displayRowValue, index + 1]).Interior.Color = m_rgbBuffer[index];

                        if (nValue != null)
                        {
                            if (VFParameter.Formatter.IsSpecialReplacementValue(nValue.Value))
                            {
                                if (DataTransferMode == DataTransferModeType.LargeGraph)
                                {
                                    m_rowBuffer[0, index] = nValue.ToString();
                                }
                                else
                                {
                                    m_oWorksheet.Cells[displayRowValue, index + 1] = nValue.ToString();
                                }
                            }
                            else
                            {
                                double val = (double)(nValue.Value * ColumnData.Multiplier);
                                if (DataTransferMode == DataTransferModeType.LargeGraph)
                                {
                                    m_rowBuffer[0, index] = val;
                                }
                                else
                                {
                                    m_oWorksheet.Cells[displayRowValue, index + 1] = val;
                                }
                            }
                        }
                        else
                        {
                            if (DataTransferMode == DataTransferModeType.LargeGraph)
                            {
                                if (ColumnData.EntryType == ColumnEntryType.HyperlinkFormat)
                                {
                                    m_rowBuffer[0, index] = FormatHyperlink(sValue);
                                }
                                else
                                {
                                    m_rowBuffer[0, index] = sValue;
                                }
                            }
                            else
                            {
                                if (ColumnData.EntryType == ColumnEntryType.HyperlinkFormat)
                                {
                                    SetHyperlink(sValue, displayRowValue, index + 1);
                                }
                                else
                                {
                                    m_oWorksheet.Cells[displayRowValue, index + 1] = sValue;
                                }
                            }
                        }


                        if (DataTransferMode == DataTransferModeType.LargeGraph && m_bRowDone)
                        {
                            m_startRange = string.Format("{0}{1}", "A", displayRowValue);
                            m_endRange = string.Format("{0}{1}",
                                GetColumnString(m_sColumnStart, m_tableData.ColumnList.Count - 1),
                                displayRowValue);
                            m_oRange = m_oWorksheet.get_Range(m_startRange, m_endRange);
                            m_oRange.set_Value(System.Reflection.Missing.Value, m_rowBuffer);

                            int pColumn = 0;
                            // Each cell of the completed row is repainted from m_rgbBuffer and
                            // given a border of RGB(217, 217, 217). Columns set through the
                            // uncoloured overload carry Transparent's value.
                            foreach (int pColor in m_rgbBuffer)
                            {
                                m_startRangeColourise = string.Format("{0}{1}",
                                    GetColumnString(m_sColumnStart, pColumn),
                                    displayRowValue);
                                m_oRange = m_oWorksheet.get_Range(m_startRangeColourise);
                                m_oRange.Interior.Color = pColor;
                                m_oRange.Borders.Color = RGB(217, 217, 217);
                                pColumn++;
                            }

                            //Format hyperlinks
                            if (m_naHyperlinkColumns.Count > 0)
                            {
                                FormatHyperlinks(displayRowValue);
                            }

                            AdjustPlotsCrossingBoundaries(m_rowCount[index] - 1);
                        }

                        //Update Chart as soon as graph hits bottom border of actually displayed table
                        if (m_bUseGraph && m_nCurrentRowsInSeries < displayRowValue - m_nDisplayRowStart)
                        {
                            if (bRet)
                            {
                                SwitchExcelActive(false);
                                bRet = false;
                            }
                            if (!SetAllSeries(m_nCurrentRowsInSeries + MaxRowsIncrement, false)) { 
                                Log.Warning("SetAllSeries failed");
                                CleanupOnError("Failed to set series to excel chart");
                                return false; 
                            }
                        }

                        if (!bRet) { SwitchExcelActive(true); }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string outp;
                outp = string.Format("Error: {0} Line: {1}", ex.Message, ex.Source);
                Log.Warning(outp);
                Log.Internal(ex);
                m_viewer.WorkbookAlive = false;
                CleanupOnError("Failed to write to excel table");

                return false;
            }

            if (index >= m_tableData.ColumnList.Count)
            {
                string value = nValue != null ? nValue.ToString() : sValue;
                Log.Warning(string.Format("Could not write number to table row: {0}. Column with ID: {1} was not found. Value: {2}.", rowIndex, columnID, value));
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Sets the hyplerlink in the given cell
        /// </summary>
        /// <param name="link">The link to set</param>
        /// <param name="row">The current row</param>
        /// <param name="column">the current column</param>
        /// <returns>true on success</returns>
        private bool SetHyperlink(string link, int row, int column)
        {
            // The arguments are the sheet name, the resolved link, the row and the one-based
            // column, joined by the separator with no trailing one.
            string args = string.Format("{0}{1}{2}{3}{4}{5}{6}",
                m_oWorksheet.Name,
                VFGraphTableViewerFactory.m_sStringSeparator,
                FormatHyperlink(link),
                VFGraphTableViewerFactory.m_sStringSeparator,
                row, 
                VFGraphTableViewerFactory.m_sStringSeparator,
                column);

            m_ExcelMacros.SetHyperlink(args);
            return true;
        }

        /// <summary>
        /// Formats all hyperlink columns of row
        /// </summary>
        /// <param name="row">The row which cells should be formatted</param>
        /// <returns>true if there are hyperlink cells to format; false otherwise</returns>
        private bool FormatHyperlinks(int row)
        {
            if (m_naHyperlinkColumns.Count == 0)
            {
                return false;
            }
            // The arguments are the sheet name, the row, then each zero-based hyperlink column
            // position recorded by DisplayTable.
            string args = string.Format("{0}{1}{2}", m_oWorksheet.Name, VFGraphTableViewerFactory.m_sStringSeparator, row.ToString());
            for(int i = 0; i < m_naHyperlinkColumns.Count; ++i)
            {
                args += string.Format("{0}{1}", VFGraphTableViewerFactory.m_sStringSeparator, m_naHyperlinkColumns[i]);
            }
            m_ExcelMacros.FormatHyperlinks(args);
            return true;
        }

        /// <summary>
        /// Red Green Blue to combined single int
        /// </summary>
        /// <param name="red">R</param>
        /// <param name="green">G</param>
        /// <param name="blue">B</param>
        /// <returns>Integer</returns>
        private int RGB(int red, int green, int blue)
        {
            // Red goes into the low byte, green into the next byte and blue above them, the order
            // Excel's Color property uses. RGB(255, 0, 0) is 255 and RGB(0, 0, 255) is 16711680.
            return (blue << 16) | (green << 8) | red;
        }

        /// <summary>
        /// As a static field, this one VFValue is shared by every view and reused as scratch space
        /// by AddYdY.
        /// </summary>
        private static readonly VFValue m_tmpValue = new VFValue(0, UnitType.NoUnit, false);

        //Referneces
        private _Worksheet m_oWorksheet;//ref excel sheet 
        private _Chart m_oChart;//ref excel chart
        private Microsoft.Office.Interop.Excel.ChartObject m_oChartObject;
        private readonly VFGraphTableViewer m_viewer; //Parent managed class object 
        private Window m_oWindow; //Excel
        private Range m_oRange;

        //Additional information
        private readonly VFExcelMacros m_ExcelMacros;
        private readonly int m_nWindowHashCode;//ref excel window number
        private readonly int m_nWindowIndex;
        private readonly int m_nWorksheetHashCode;//ref excel sheet number
        /// <summary>
        /// The table is indexed as [axis, n], with n 0 = minimum, 1 = maximum and 2 = crossing, all
        /// in scaled axis units.
        /// </summary>
        private readonly double[,] m_excelAxisLimits;      //Store for preventing recalculation
        private object[] m_oErrorBarRange;
        /// <summary>
        /// The slots are indexed by AxisTypeE value. DisplayChart fills them, the scaling methods
        /// cast and use them, and Close releases them.
        /// </summary>
        private readonly object[] m_oExcelAxis;            //Ref for checking axis values

        //Macros
        private VFTableData m_tableData;
        private VFPlotData m_plotData;
        private VFGraphTableView m_mainView;
        /// <summary>
        /// Two rows, sized either for the hidden placeholder block or for one table row.
        /// DisplayTable and InitSeriesValues reallocate it.
        /// </summary>
        private object[,] m_rowBuffer;

        private bool m_bTableGridDrawn;

        private string m_sSheetName;
        /// <summary>
        /// One-based worksheet column that SetParameter writes parameter values into.
        /// </summary>
        private const int m_ParameterValueColumnIndex = 2;//Same as value column
        private const string m_sColumnStart = "A";
        private string m_sColumnEnd;

        //Table location
        private int m_nHeaderRowStart;
        private int m_nFirstRow;
        private int m_nParameterRowStart;
        /// <summary>
        /// First data row, directly below the header row; row offsets in SetCellValue are measured
        /// from here.
        /// </summary>
        private int m_nDisplayRowStart;
        private int m_nDisplayRowEnd;

        //Chart location
        private readonly double m_ExcelVersion = 10;
        private readonly int m_nTableNo;
        private string m_windowCaption;
        /// <summary>
        /// Width of the hidden placeholder block from DisplayTable, used by DisplayChart to address
        /// and clear it.
        /// </summary>
        private int m_maxHiddenColumns;

        //Chart related
        private bool m_bSkipSetAxisCrossing;
        /// <summary>
        /// Rows currently covered by the chart series, compared with write offsets to decide when
        /// to extend them.
        /// </summary>
        private int m_nCurrentRowsInSeries;
        private bool m_bCurrentPlotY1;
        /// <summary>
        /// Set by CheckRowDone for the current write; true means the buffered row is complete and
        /// must be flushed.
        /// </summary>
        private bool m_bRowDone;
        private bool m_bUseGraph;

        /// <summary>
        /// One flag per column for the current LargeGraph row, all reset when the row completes.
        /// </summary>
        private int[] m_rowDone;
        /// <summary>
        /// Rows used so far per column. The next appended value goes to m_nDisplayRowStart plus
        /// this count.
        /// </summary>
        private int[] m_rowCount;
        private string m_startRange;
        private string m_endRange;
        private VFColor m_colour;
        private string m_cellColourise;
        private string m_startRangeColourise;
        /// <summary>
        /// Packed colour per column for the row being built, applied when a coloured buffered row
        /// is flushed.
        /// </summary>
        private int[] m_rgbBuffer;
        /// <summary>
        /// True while every plot shares one X column that lies left of its Y column. It is sent in
        /// the series macro header.
        /// </summary>
        private bool m_bSingleXColumn;
        private int m_nMaxPlotCount;

        //Performance
        private StringBuilder m_sbMacroBuffer;

        //Visibility
        private int VisibleRowsUnderChart { get; set; } = 6;//How many rows in the table are visible under the graph.
        /// <summary>
        /// Passed as tickMarks to SetMajorMinorUnits, which splits the range into this value plus
        /// one intervals, so 4 gives five major units across the X axis.
        /// </summary>
        private double XAxisGridLinesCount { get; set; } = 4.0;//Number of minor tick marks for x Axis
        /// <summary>
        /// The same divisor for Y axes: 9 gives ten major units over the Y range.
        /// </summary>
        private double YAxisGridLinesCount { get; set; } = 9.0;//Number of minor tick marks for y1 or y2 Axis
        
        //Hyperlink
        private readonly Hashtable m_htRegKeyToPath;
        /// <summary>
        /// Zero-based positions of hyperlink columns, filled by DisplayTable and sent to
        /// FormatHyperlinks after each flushed row.
        /// </summary>
        private readonly VFNumberArray1D m_naHyperlinkColumns;
        private const string m_sStartHiddenRangeForSeriesInitializationColumn = "A";
        private const int m_sStartHiddenRangeForSeriesInitializationRow = 2;
    }
}

/*
 * Manages one Excel workbook opened from a template file in the results directory, plus the views
 * created on it. The constructor opens the template through the factory's Workbooks collection,
 * switches off screen updating and derives a page-sized WindowPosition. CreateView makes sure the
 * factory has a live Excel and a loaded workbook before appending a view. Show then sizes and
 * tiles the windows once, Print and SaveTo act on the views or the workbook, and Close or
 * CleanupExcelAutomation close the views and release the COM references. WorkbookAlive must be
 * true for Close and SaveTo to touch the workbook, and cleanup clears it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Data;
using TelbeRen.ValiFrame.Logging;
using Excel = Microsoft.Office.Interop.Excel;

namespace TelbeRen.ValiFrame.ExcelGraphTableViewer
{
  /// <summary>
  /// Class to handle result output through Excel.
  /// </summary>
  public class VFGraphTableViewer : VFObject, IVFGraphTableViewer
  {
    /// <summary>
    /// Views created by CreateView, in creation order; Close and CleanupExcelAutomation close every
    /// entry and then empty the list.
    /// </summary>
    private readonly ArrayList m_graphTableViews;
    /// <summary>
    /// Most recently created view; Show refuses to run while it is null.
    /// </summary>
    private VFGraphTableView m_view;
    /// <summary>
    /// Set once TileWindows succeeds, so later Show calls only make Excel visible instead of
    /// resizing and re-tiling.
    /// </summary>
    private bool m_bWindowsTiled;
    /// <summary>
    /// Mirrors what this viewer last wrote to Excel's Visible; Hide and Close only write false
    /// while it is true.
    /// </summary>
    private bool m_bVisible;
    /// <summary>
    /// 
    /// </summary>
    private readonly bool m_bFinalize;
    /// <summary>
    /// 
    /// </summary>
    private const string m_sTemplateWorkbookFilename = "ExcelGraphTableViewerTemplate.xlt";

    /// <summary>
    /// Gets/sets the Window postion in "points".
    /// </summary>
    public Rectangle WindowPosition { get; set; } = new Rectangle(0, 0, 480, 300);

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parent">The parent VFGraphTableViewerFactory.</param>
    public VFGraphTableViewer(VFGraphTableViewerFactory parent)
      : base("Workbook")
    {
      // Factory must be set before LoadTemplateWorkbook, which opens the template through
      // Factory.Workbooks.
      Factory = parent;
      try
      {
        if (m_graphTableViews == null)
          m_graphTableViews = new ArrayList();

        Log.Internal("Add a workbook with one worksheet");
        LoadTemplateWorkbook();

        m_bWindowsTiled = false;
        // Screen updating is switched off through the shared static flag, so the factory's
        // LoadViewer knows to turn it back on.
        VFGraphTableViewerFactory.m_bScreenUpdating = false;
        Factory.ExcelApplication.ScreenUpdating = VFGraphTableViewerFactory.m_bScreenUpdating;

        var sheet = (Excel._Worksheet)Workbook.ActiveSheet;
        // sq.2 aspect and width of current page
        double lPageSetupWidth = 21.6;
        // The page width of 21.6 cm is about 612 points; the side margins plus a further 2.54 cm
        // are subtracted, and the height follows a 1:√2 ratio. For example, 54-point margins give
        // 612 − 180 = 432 wide and 432 / 1.414 ≈ 305 high.
        lPageSetupWidth = sheet.Application.CentimetersToPoints(lPageSetupWidth);
        double lMargin = sheet.PageSetup.LeftMargin + sheet.PageSetup.RightMargin + sheet.Application.CentimetersToPoints(2.54);
        var lWidth = (int)(lPageSetupWidth - lMargin);
        var newPosition = new Rectangle(0, 0,
            lWidth, (int)(lWidth / Math.Sqrt(2)));
        WindowPosition = newPosition;
      }
      catch (Exception ex)
      {
        // Failures during construction are only logged, so the object can exist with Workbook
        // null; CreateView loads the template again in that case.
        string ss = $"Error: {ex.Message}, Line: {ex.Source}";
        Log.Warning(ss);
        Log.Internal(ex);
      }
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    ~VFGraphTableViewer()
    {
    }

    #region Private attributes

    /// <summary>
    /// 
    /// </summary>
    public Excel._Workbook Workbook { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public VFGraphTableViewerFactory Factory { get; set; }
    
    /// <summary>
    /// 
    /// </summary>
    public Excel.Sheets Sheets { get; set; }

    #endregion

    #region IVFGraphTableViewer methods

    /// <summary>
    /// 
    /// </summary>
    public bool WorkbookAlive { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public bool OfflineMode { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public bool DontKeepExcelAutomationInterface { get; set; }

    /// <summary>
    /// Number of the different views contained in this viewer.
    /// </summary>
    public int CountViews
    {
      get { return m_graphTableViews.Count; }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool LoadTemplateWorkbook()
    {
      // The template is looked up in the results Excel directory.
      var templateFile = Path.Combine(VFDirectories.ResultsExcel, m_sTemplateWorkbookFilename);
      try
      {
        VFCulture.SetCultureEnglishOnCurrentThread();
        // The positional interop arguments open the template read-write, without updating links or
        // notifying, not added to the recent-file list and with Local true; Type.Missing leaves
        // the rest at Excel's defaults.
        Workbook = Factory.Workbooks.Open(templateFile, false, false, Type.Missing, Type.Missing, Type.Missing,
            false, Type.Missing, Type.Missing, Type.Missing, false, Type.Missing, false,
            true, Type.Missing);
        Sheets = null;
        // Sheets is taken from the newly opened workbook, so views work on its sheet collection.
        Sheets = Workbook.Sheets;
      }
      catch (Exception ex)
      {
        string ss = $"Error: {ex.Message}, Line: {ex.Source}";
        VFLogger.Instance.Critical(ss);
        Log.Internal(ex);
        // On failure Workbook keeps its previous value (null on the first load) and false is
        // returned.
        return false;
      }
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public bool CleanupOnError(string errorMessage)
    {
      // Null or empty messages are not logged; cleanup runs regardless.
      if (errorMessage != null && errorMessage.Length > 0)
      {
        Log.Warning(errorMessage);
      }
      CleanupExcelAutomation();
      // Always false, so a failing bool method can return the result of this call directly.
      return false;
    }

    /// <summary>
    /// 
    /// </summary>
    public void CleanupExcelAutomation()
    {
      // Marking the workbook dead first makes later Close and SaveTo calls return early instead of
      // touching released COM objects.
      WorkbookAlive = false;

      if (m_graphTableViews.Count > 0)
      {
        foreach (var item in m_graphTableViews)
        {
          ((VFGraphTableView)item).Close();
        }
        m_graphTableViews.Clear();
      }
      // Sheets is released before its owning Workbook; the workbook itself is not closed here,
      // only the references are dropped.
      if (Sheets != null)
        System.Runtime.InteropServices.Marshal.ReleaseComObject(Sheets);
      if (Workbook != null)
        System.Runtime.InteropServices.Marshal.ReleaseComObject(Workbook);
      Sheets = null;
      Workbook = null;
    }

    /// <summary>
    /// excelToo also requires the factory's Excel application; CreateView passes false because it
    /// calls SetExcel right afterwards to obtain one.
    /// </summary>
    private bool CheckFactoryAvailable(bool excelToo)
    {
      if (Factory is null)
      {
        Log.Warning("The VFGraphTableViewerFactory is missing");
        return false;
      }

      if (excelToo && Factory.ExcelApplication is null)
      {
        Log.Warning("Excel is missing");
        return false;
      }
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public IVFGraphTableView CreateView()
    {
      // make sure we have a valid interface to excel
      if (!CheckFactoryAvailable(false))
      {
        return null;
      }

      // SetExcel starts or repairs Excel and yields null only when no instance could be obtained.
      if (Factory.SetExcel() is null)
      {
        return null;
      }

      // The template is only loaded when no workbook exists yet, for example after a failed load
      // in the constructor or after a cleanup.
      if (Workbook == null && !LoadTemplateWorkbook())
        return null;
      
      if (Sheets == null)
        Sheets = Workbook.Sheets;
      
      // The index is the count before adding, so the first view gets 0 and the second gets 1.
      m_view = new VFGraphTableView(m_graphTableViews.Count, this);
      m_graphTableViews.Add(m_view);

      return m_view;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool Show()
    {
      Log.Internal("Show");

      if (!CheckFactoryAvailable(true))
      {
        return false;
      }

      // Without any view the whole Excel instance is torn down; setting
      // DontKeepExcelAutomationInterface first stops the factory from starting Excel again after
      // quitting it and killing its process.
      if (m_view is null)
      {
        DontKeepExcelAutomationInterface = true;
        Factory.CleanupExcelAutomation(true);
        Log.Warning("No view for this viewer initialized");
        return false;
      }

      if (!m_bWindowsTiled)
      {
        System.Drawing.Rectangle position = Factory.WindowPosition;
        // A single view uses half of ExcelWindowWidth (1018 / 2 = 509), and more views use the
        // full 1018. The factory setter applies the rectangle to Excel only while Excel is
        // visible.
        if (m_graphTableViews.Count == 1)
        {
          position.Width = Factory.ExcelWindowWidth / 2;
        }
        else
        {
          position.Width = Factory.ExcelWindowWidth;
        }
        Factory.WindowPosition = position;
        if (!m_bVisible)
          m_bVisible = Factory.ExcelApplication.Visible = true;

        // If tiling fails, m_bWindowsTiled stays false and the next Show tries sizing and tiling
        // again.
        if (TileWindows())
          m_bWindowsTiled = true;
        else
          Log.Warning("TileWindows failed");
      }
      else
        m_bVisible = Factory.ExcelApplication.Visible = true;
      
      if (OfflineMode)
      {
        // Disable alerts if offline mode - user allows to close window manually after
        // seeing the result.
        Factory.ExcelApplication.DisplayAlerts = false;
        // Because OfflineMode is set, the factory with removeExcel false drops its Excel
        // references without quitting, so the Excel window stays open for the user.
        Factory.CleanupExcelAutomation(false);
      }
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool Hide()
    {
      Log.Info("Hide");
      
      if (!CheckFactoryAvailable(true))
      {
        return false;
      }

      // Visible is only written when this viewer had made Excel visible.
      if (m_bVisible)
        m_bVisible = Factory.ExcelApplication.Visible = false;

      return true;
    }
    
    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool Close()
    {
      // m_view is cleared before any check, so a later Show reports no view even if Close returns
      // early.
      if (m_view != null)
        m_view = null;

      if (!CheckFactoryAvailable(true))
      {
        return false;
      }

      try
      {
        // A workbook already marked dead counts as closed, and true is returned without touching
        // Excel.
        if (!WorkbookAlive)
        {
          return true;
        }
        System.Diagnostics.Trace.WriteLine(string.Format("Closing viewer {0}", Factory.ExcelApplication.Caption));
        if (m_bVisible)
          m_bVisible = Factory.ExcelApplication.Visible = false;
          
        if (Workbook != null)
        {
          // SaveChanges false discards unsaved edits; the views are closed only after the
          // workbook.
          Workbook.Close(false, "", false);
          if (m_graphTableViews.Count > 0)
          {
            for (int i = 0; i < m_graphTableViews.Count; i++)
            {
              ((VFGraphTableView)m_graphTableViews[i]).Close();
            }
            m_graphTableViews.Clear();
          }
          // An offline viewer takes Excel down completely through the factory, which quits it and
          // kills its process. Otherwise only this viewer's COM references are released and Excel
          // stays available.
          if (OfflineMode)
          {
            Factory.CleanupExcelAutomation(true);
          }
          else
          {
            CleanupExcelAutomation();
          }
        }
      }
      catch (Exception ex)
      {
        string ss = $"Error: {ex.Message}, Line: {ex.Source}";
        // m_bFinalize only suppresses logging. After any failure the factory is closed, which
        // quits Excel, and false is returned.
        if (!m_bFinalize)
        {
          Log.Warning(ss);
          Log.Internal(ex);
        }
        Factory.Close();
        return false;
      }
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="printGraphs"></param>
    /// <param name="printTables"></param>
    /// <returns>True if all became fine</returns>
    public bool Print(bool printGraphs, bool printTables)
    {
      bool lRetValue = true;

      // Views are printed in creation order, and the loop stops at the first view that returns
      // false, so later views are not printed.
      for (int i = 0; i < m_graphTableViews.Count; i++)
      {
        lRetValue = ((VFGraphTableView)m_graphTableViews[i]).Print(printGraphs, printTables);
        if (!lRetValue)
          break;
      }
      if (!lRetValue)
        Log.Warning("Failed to print all sheets");
      return lRetValue;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public override bool SaveTo(string fileName)
    {
      VFCulture.SetCultureEnglishOnCurrentThread();
      // Once the workbook is marked dead, this fails without touching Excel.
      if (!WorkbookAlive)
      {
        Log.Warning("Failed to save because excel died");
        return false;
      }
      try
      {
        // Alerts are off during SaveAs so that Excel does not stop at a prompt, such as before
        // overwriting an existing file. They are turned back on after both success and failure.
        Factory.ExcelApplication.DisplayAlerts = false;
        Excel.XlFileFormat lFileFormat = Factory.ExcelApplication.DefaultSaveFormat;

        FileInfo lInfo = new FileInfo(fileName);
        // "report" becomes "report.xls" saved as xlWorkbookNormal. ".xls" in any case keeps the
        // name with xlWorkbookNormal, ".xlsx" uses xlOpenXMLWorkbook, and any other extension
        // saves in Excel's DefaultSaveFormat.
        if (lInfo.Extension == "")
        {
          fileName = fileName + ".xls";
          lFileFormat = Excel.XlFileFormat.xlWorkbookNormal;
        }
        else if (string.Equals(lInfo.Extension, ".xls", StringComparison.OrdinalIgnoreCase))
          lFileFormat = Excel.XlFileFormat.xlWorkbookNormal;
        else if (string.Equals(lInfo.Extension, ".xlsx", StringComparison.OrdinalIgnoreCase))
          lFileFormat = Excel.XlFileFormat.xlOpenXMLWorkbook;

        // The file is saved without a backup or a read-only recommendation, not added to the
        // recent-file list, and with Local true.
        Workbook.SaveAs(fileName, lFileFormat,
            Type.Missing, Type.Missing, false, false,
            Excel.XlSaveAsAccessMode.xlNoChange,
            Type.Missing, false, Type.Missing, Type.Missing, true);

        Factory.ExcelApplication.DisplayAlerts = true;
      }
      catch (Exception ex)
      {
        string ss = $"Excel Error, please check Excel activation status and if you have agreed to the Excel EULA! Error: {ex.Message} Line: {ex.Source}";
        Log.Warning(ss);
        Log.Internal(ex);
        // Restoring alerts is wrapped separately because Excel itself may be what failed.
        try { Factory.ExcelApplication.DisplayAlerts = true; } catch (Exception) { }
        return false;
      }
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private bool TileWindows()
    {
      if (Factory.ExcelApplication is null)
        return false;

      try
      {
        VFGraphTableView lView = null;
        VFGraphTableView lLargextView = null;
        int lCounter;
        int lWorkbookCount = Sheets.Count;

        Log.Internal(nameof(TileWindows));

        // doing so before tiling causes multiple (about parts.count) appearances of workbook windows ...
        if (!m_bVisible)
          m_bVisible = Factory.ExcelApplication.Visible = true;

        // Several sheets are arranged tiled inside Excel; a single sheet just maximizes the active
        // window.
        if (Workbook.Sheets.Count > 1)
          Workbook.Windows.Arrange(Excel.XlArrangeStyle.xlArrangeStyleTiled, false, false, false);
        else
          Factory.ExcelApplication.ActiveWindow.WindowState = Excel.XlWindowState.xlMaximized;

        for (lCounter = 0; lCounter < m_graphTableViews.Count; lCounter++)
        {
          lView = (VFGraphTableView)m_graphTableViews[lCounter];
          // The first view in the list becomes the reference whose zoom and scroll position every
          // view, itself included, is aligned to.
          if (lLargextView == null)
            lLargextView = lView;

          if (lView == null)
            throw new ArgumentException("Expecting only objects of type VFGraphTableView in collection.");

          lView.SetZoomAndScrollPosition(lLargextView);
        }

        // After aligning, the first view is made the active one in Excel.
        lock (m_view)
        {
          ((VFGraphTableView)(m_graphTableViews[0])).SwitchExcelActive(true);
        }
      }
      catch (Exception ex)
      {
        // Errors return false, so Show logs the failure and leaves m_bWindowsTiled unset.
        Log.Warning("Error: " + ex.Message + ", Line: " + ex.Source);
        Log.Internal(ex);
        return false;
      }
      return true;
    }

    #endregion
  }
}

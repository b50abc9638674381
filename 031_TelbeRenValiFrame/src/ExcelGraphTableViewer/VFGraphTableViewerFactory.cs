/*
 * Owns the Excel Application COM object and the current viewer, and decides when Excel is started,
 * reused, restarted, quit or killed. SetExcel is the common entry: it starts Excel when none
 * exists or the existing one fails a probe, records the process it started so it can be killed
 * later, and configures Excel hidden and minimized. It also stores Excel's list and decimal
 * separators in shared statics. CreateViewer builds a viewer on that instance.
 * CleanupExcelAutomation releases references and, depending on its argument and the viewer's
 * flags, quits and kills Excel or reconnects to it. Close closes all workbooks before a full
 * teardown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Data;
using TelbeRen.ValiFrame.Logging;
using Excel = Microsoft.Office.Interop.Excel;

namespace TelbeRen.ValiFrame.ExcelGraphTableViewer
{
  /// <summary>
  /// 
  /// </summary>
  public class VFGraphTableViewerFactory : VFComponentClass, IVFGraphTableViewerFactory
  {
    /// <summary>
    /// Process name used to list Excel processes before and after Excel is started.
    /// </summary>
    private const string m_sApplicationString = "EXCEL";
    /// <summary>
    /// 
    /// </summary>
    public static string m_sRangeSeparator = "";
    /// <summary>
    /// 
    /// </summary>
    public static string m_sStringSeparator = "|";
    /// <summary>
    /// 
    /// </summary>
    public static string DecimalSeparator { get; private set; } = "";
    /// <summary>
    /// 
    /// </summary>
    public static bool m_bScreenUpdating = true;
    /// <summary>
    /// 
    /// </summary>
    public static bool m_bCalculating = true;

    /// <summary>
    /// The Excel process started by this factory, kept so that CleanupExcelAutomation(true) can
    /// kill it; it is null when Excel was started without process tracking.
    /// </summary>
    private Process m_process;
    /// <summary>
    /// The current viewer; its OfflineMode and DontKeepExcelAutomationInterface flags decide
    /// whether cleanup keeps Excel.
    /// </summary>
    private VFGraphTableViewer m_graphTableViewer;
    /// <summary>
    /// While true, Close sends errors to Trace instead of the log, and CleanupExcelAutomation does
    /// not start Excel again.
    /// </summary>
    private bool m_bFinalize;

    /// <summary>
    /// 
    /// </summary>
    public static int m_mainExcelProcessID = -99;
    /// <summary>
    /// PID of the tracked Excel process, or -1 when none is tracked; StartExcelGetID loads it from
    /// and saves it to the registry.
    /// </summary>
    private int m_processID = -1;
    private Rectangle m_windowPosition;
    /// <summary>
    /// 
    /// </summary>
    public int ExcelWindowWidth { get; } = 1018;

    /// <summary>
    /// 
    /// </summary>
    public VFGraphTableViewerFactory()
      : base("Excel Graph Table Viewer")
    {
      VFCulture.SetCultureEnglishOnCurrentThread();

      // This is a registry-backed option. When it is set, the window starts at x 200 with the
      // primary screen's working-area size; otherwise it starts at 1,1 with a size of 1024×769.
      VFBoolean lUseFullWindow = new VFBoolean("Use full screen size for excel viewer", false);
      lUseFullWindow.Load(RegistryParentKey);
      if (lUseFullWindow.Value)
      {
        m_windowPosition = new Rectangle(200, 1, Screen.AllScreens[0].WorkingArea.Width, Screen.AllScreens[0].WorkingArea.Height);
      }
      else
      {
        m_windowPosition = new Rectangle(1, 1, 1024, 769);
      }
      // Excel is started or reused as soon as the factory exists.
      SetExcel();
    }

    /// <summary>
    /// 
    /// </summary>
    ~VFGraphTableViewerFactory()
    {
      // Marks finalization so that the teardown paths skip logging and do not start Excel again.
      m_bFinalize = true;
    }

    #region Private attributes

    /// <summary>
    /// 
    /// </summary>
    public Rectangle WindowPosition
    {
      get
      {
        return m_windowPosition;
      }
      set
      {
        // The rectangle is stored even when Excel is hidden or unreachable. It is pushed to Excel
        // only while Excel is visible, with left and top unchanged and the sizes scaled by 0.75,
        // so a width of 1018 becomes 763.5.
        m_windowPosition = value;
        try
        {
          if (ExcelApplication.Visible)
          {
            ExcelApplication.Left = m_windowPosition.Left;
            ExcelApplication.Top = m_windowPosition.Top;
            ExcelApplication.Width = m_windowPosition.Width * 0.75;
            ExcelApplication.Height = m_windowPosition.Height * 0.75;
          }
        }
        catch (Exception ex)
        {
          Log.Critical(ex);
        }
      }
    }

    /// <summary>
    /// Excel application
    /// </summary>
    public Excel.Application ExcelApplication { get; private set; }

    /// <summary>
    /// The collection of all workbooks of the current excel app.
    /// </summary>
    public Excel.Workbooks Workbooks { get; set; }

    #endregion

    #region IVFGraphTableViewerFactory methods
    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public IVFGraphTableViewer CreateViewer(bool disableClosing = false)
    {
      // Ensures a live Excel before building the viewer, whose constructor opens the template
      // through Workbooks.
      if (SetExcel() is null)
      {
        VFLogger.Instance.Critical("No valid instance of Excel found or created");
        return null;
      }
      
      // The previous viewer is only unreferenced here; its workbook is not closed.
      if (m_graphTableViewer != null)
      {
        m_graphTableViewer = null;
      }
      // Create excel workbook
      m_graphTableViewer = new VFGraphTableViewer(this);
      return m_graphTableViewer;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public virtual bool Show()
    {
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public virtual bool Hide()
    {
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool Close()
    {
      if (ExcelApplication != null)
      {
        try
        {
          // close all workbooks

          if ((m_graphTableViewer != null) && (m_graphTableViewer.WorkbookAlive))
          {
            try
            {
              Workbooks.Close();
            }
            catch (Exception ex)
            {
              String ss = String.Format("Error: {0}, Line: {1}", ex.Message, ex.Source);
              if (!m_bFinalize)
              {
                Log.Warning(ss);
                Log.Internal(ex);
              }
              else
              {
                Trace.WriteLine(ss);
              }
            }

          }
          
          // m_bFinalize is raised around the teardown so that CleanupExcelAutomation quits and
          // kills Excel without starting a new instance.
          m_bFinalize = true;

          CleanupExcelAutomation(true);

          m_bFinalize = false;
        }
        catch
        {
        }
      }
      // Always reports success; failures inside are swallowed.
      return true;
    }
   

    /// <summary>
    /// 
    /// </summary>
    /// <param name="removeExcel"></param>
    /// <returns></returns>
    public bool CleanupExcelAutomation(bool removeExcel)
    {
      // Excel is kept only when a viewer exists that has neither DontKeepExcelAutomationInterface
      // nor OfflineMode set. With such a viewer and removeExcel false, the Application stays and
      // SetExcel refreshes Workbooks. With removeExcel true, Excel is quit and killed, then
      // SetExcel starts a new instance. An offline viewer with removeExcel false releases the
      // Application without quitting, so Excel stays open.
      bool lRetainExcel = false;

      if (m_graphTableViewer != null)
      {
        lRetainExcel = !m_graphTableViewer.DontKeepExcelAutomationInterface;
        if (lRetainExcel)
          lRetainExcel = !m_graphTableViewer.OfflineMode;

        m_graphTableViewer.CleanupExcelAutomation();
      }
      
      if (ExcelApplication != null)
      {
        // Errors from Quit are ignored so that the release and kill steps below still run.
        if (removeExcel)
        {
          try
          {
            ExcelApplication.Quit();
            m_graphTableViewer = null;
          }
          catch
          {
          }
        }
      }

      // Workbooks is always released here; SetExcel reads it again when Excel is kept or
      // restarted.
      if (Workbooks != null)
      {
        Marshal.ReleaseComObject(Workbooks);
        Workbooks = null;
      }

      if ((lRetainExcel == false) || removeExcel)
      {
        if (ExcelApplication != null)
        {
          Marshal.ReleaseComObject(ExcelApplication);
          ExcelApplication = null;
        }
        System.GC.Collect();
      }

      if (removeExcel)
      {
        try
        {
          // kill found EXCEL process with specific process ID
          if (m_process != null)
          {
            // The tracked process is killed if it is still running and then awaited for up to 5000
            // ms. Errors are ignored, and the PID is reset even on failure.
            if (!m_process.HasExited)
            {
              m_process.Kill();
            }
            m_process.WaitForExit(5000);
            m_process.Dispose();
            m_process = null;
          }
        }
        catch
        {
        }
        m_processID = -1;
      }

      //at the end init excel again
      if (lRetainExcel && !m_bFinalize)
      {
        SetExcel();
      }
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public bool LoadViewer(string fileName)
    {
      // Opens the given file in the factory's current Excel with the same options as the template
      // load; exceptions from Open are not caught here.
      Excel.Workbook lWorkbook = (Excel.Workbook)ExcelApplication.Workbooks.Open(fileName,
          false, false, Type.Missing, Type.Missing, Type.Missing, false, Type.Missing,
          Type.Missing, Type.Missing, false, Type.Missing, false, true, Type.Missing);

      if (lWorkbook != null)
      {
        // Screen updating and automatic calculation are restored only if they were switched off,
        // as the viewer constructor does for screen updating, and then Excel is shown.
        if (!m_bScreenUpdating)
        {
          m_bScreenUpdating = ExcelApplication.ScreenUpdating = true;
        }
        if (!m_bCalculating)
        {
          m_bCalculating = true;
          ExcelApplication.Calculation = Excel.XlCalculation.xlCalculationAutomatic;
        }
        ExcelApplication.Visible = true;
      }
      else
        return false;
      return true;
    }

    /// <summary>
    /// Finds the Excel process created by this call by comparing the EXCEL process list before and
    /// after creating the Application. For example, with PIDs 1200 and 3400 running and 3400 stored
    /// in the registry, 3400 is killed and 1200 is remembered. If 1200 and 5600 run afterwards,
    /// 5600 is tracked and stored.
    /// </summary>
    private bool StartExcelGetID(bool killPreviousExcel)
    {
      // The registry value falls back to the current m_processID when nothing is stored.
      VFInteger lProcessID = new VFInteger("Main Excel Process ID", m_processID);
      lProcessID.Load(RegistryParentKey);

      List<int> lIDsBefore = new List<int>();
      if (killPreviousExcel)
      {
        System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(m_sApplicationString);
        m_processID = lProcessID.Value;
        // for all processes found
        foreach (System.Diagnostics.Process p in processes)
        {
          // if process ID matches the stored one
          if (m_processID == p.Id)
          {
            p.Kill();
            m_process = null;
            m_processID = -1;
          }
          else
            lIDsBefore.Add(p.Id);
          // Each Process object is disposed; only the IDs are kept.
          p.Dispose();
        }
      }

      try
      {
        // Creating the Application starts a new Excel process; on failure this is logged and false
        // is returned with ExcelApplication unchanged.
        ExcelApplication = new Excel.ApplicationClass();
      }
      catch (Exception ex)
      {
        VFLogger.Instance.Critical("Failed to initialize Excel. Is Excel (>=2000) installed ?");
        String ss = String.Format("Error: {0}, Line: {1}", ex.Message, ex.Source);
        VFLogger.Instance.Critical(ss);
        VFLogger.Instance.Internal(ex);
        return false;
      }
      
      // Tracking only happens when killPreviousExcel is true; otherwise m_process and m_processID
      // keep their earlier values.
      if (killPreviousExcel)
      {
        // find newly started process and remember the ID for later killing it
        System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(m_sApplicationString);
        // for all processes found
        foreach (System.Diagnostics.Process p in processes)
        {
          // if this is the initially one ignore
          if (!lIDsBefore.Contains(p.Id))
          {
            m_processID = p.Id;
            m_process = p;
            // The PID is persisted to the registry and the settings file so that a later session
            // can kill this Excel if it is left running. It is also published in the static
            // m_mainExcelProcessID, which stops later SetExcel calls from killing again.
            lProcessID.Value = m_processID;
            lProcessID.SaveProperty = true;
            lProcessID.Save(RegistryParentKey);
            VFXml2Serializer.Instance.SaveSettingsFile();

            m_mainExcelProcessID = m_processID;
            break;
          }
        }
        // All Process objects except the tracked one are disposed; the tracked one stays open for
        // Kill during cleanup.
        foreach (System.Diagnostics.Process p in processes)
        {
          if (p != m_process)
            p.Dispose();
        }
      }
      return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public Excel.Application SetExcel()
    {
      // Returns the Application after starting, reconnecting or repairing Excel. If Excel could
      // not be started, the configuring step below throws and is only logged, so null is returned.
      bool lStartExcel = false;
      try
      {
        if (ExcelApplication is null)
        {
          // -99 means no Excel has been tracked in this process yet, so only the first start kills
          // the Excel PID stored in the registry.
          if (m_mainExcelProcessID == -99)
          {
            StartExcelGetID(true);
          }
          else
            StartExcelGetID(false);
          lStartExcel = true;
        }
        else
        {
          try
          {
            // Reading Visible serves as a liveness probe: a dead COM server throws, and the catch
            // restarts Excel; the value itself is unused.
            bool lVisit = ExcelApplication.Visible;
            // A failed workbook-count probe closes Excel through Close, which leaves
            // ExcelApplication null so that the restart below creates a new instance.
            if (CheckBadExcelAndClose() == false)
            {
              lStartExcel = true;
            }
          }
          catch
          {
            if (ExcelApplication != null)
              CleanupExcelAutomation(true);
            lStartExcel = true;
            VFLogger.Instance.Info("Excel restarted");
          }
        }

        if (lStartExcel)
        {
          // Covers the cases where teardown set the Application to null; this path does no process
          // tracking.
          if (ExcelApplication is null)
            StartExcelGetID(false);
          VFCulture.SetCultureEnglishOnCurrentThread();

          // The separators are read from the running Excel into the shared statics.
          m_sRangeSeparator = ExcelApplication.get_International(Excel.XlApplicationInternational.xlListSeparator);
          DecimalSeparator = ExcelApplication.get_International(Excel.XlApplicationInternational.xlDecimalSeparator);

          Workbooks = ExcelApplication.Workbooks;

          // New workbooks get one sheet, and Excel stays out of the taskbar, minimized and hidden
          // until a viewer shows it.
          ExcelApplication.SheetsInNewWorkbook = 1;
          ExcelApplication.ShowWindowsInTaskbar = false;
          ExcelApplication.WindowState = Excel.XlWindowState.xlMinimized;
          ExcelApplication.Visible = false;
        }
      }
      catch (Exception ex)
      {
        String ss = String.Format("Error: {0}, Line: {1}", ex.Message, ex.Source);
        VFLogger.Instance.Critical(ss);
        VFLogger.Instance.Internal(ex);
      }

      return ExcelApplication;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private bool CheckBadExcelAndClose()
    {
      // A null Application counts as bad but closes nothing. An Excel that cannot report its
      // workbook count is shut down through Close (quit and kill) and reported as bad.
      bool lOK = true;
      if (ExcelApplication == null)
        return false;
      try
      {
        // check for availability of Excel by simply reading the workbook count
        string comp = ExcelApplication.Workbooks.Count.ToString();
      }
      catch
      {
        lOK = false;
      }
      if (!lOK)
        Close();
      return lOK;
    }
    #endregion
  }
}

/*
 * Creates Excel graph/table viewer factories. On the first call per creator, it looks up the Excel
 * process ID stored in the registry, kills that process if it still exists and is named Excel, and
 * resets the stored ID to -99. Every call then returns a new factory after calling its OnCreate.
 */
using System;
using System.Diagnostics;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.ExcelGraphTableViewer
{
  /// <summary>
  /// 
  /// </summary>
  public class VFInstanceCreator : VFComponent
  {
    /// <summary>
    /// Counts CreateInstance calls on this creator; only the first call cleans up a leftover Excel.
    /// </summary>
    private int m_instanceCount;

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public override IVFComponentClass CreateInstance()
    {
      m_instanceCount++;

      if (m_instanceCount == 1)
      {
        // kill dangling instances of the main excel process.

        VFInteger lExcelProcessID = new VFInteger("Main Excel Process ID", -99);
        lExcelProcessID.SaveProperty = true;
        lExcelProcessID.Load(RegistryParentKey);

        // first invocation is easy
        if (lExcelProcessID.Value != -99)
        {
          // first we try to find the process - its PID is still stored in the registry
          System.Diagnostics.Process p = null;
          try
          {
            Process[] processlist = Process.GetProcesses();
            for (int i = 0; i < processlist.Length; i++)
            {
              Process theprocess = processlist[i];
              if (lExcelProcessID.Value == theprocess.Id)
              {
                p = theprocess;
                break;
              }
            }
            // The name check keeps a PID now reused by another program from being killed.
            if (p != null && p.ProcessName.ToLower() == "excel")
            {
              p.Kill();
              lExcelProcessID.Value = -99;
              lExcelProcessID.Save(RegistryParentKey);
            }
          }
          catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException || ex is System.ComponentModel.Win32Exception)
          {
            // If the process vanished or cannot be inspected or killed, the stored ID is still
            // reset so it is not tried again.
            lExcelProcessID.Value = -99;
            lExcelProcessID.Save(RegistryParentKey);
            Log.Internal("Error storing main excel process ID.", ex);
          }
        }
      }

      // Each call returns a new factory, whose constructor starts or reuses Excel.
      var lFactory = new VFGraphTableViewerFactory();
      lFactory.OnCreate();
      return lFactory;
    }
  }
}

/*
 * Lists chart axes; XAxis shares X1Axis's value, so both names compare equal.
 */
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Data;
using TelbeRen.ValiFrame.Logging;
using Excel = Microsoft.Office.Interop.Excel;

namespace TelbeRen.ValiFrame.ExcelGraphTableViewer
{
  internal enum AxisTypeE
  {
    X1Axis,
    XAxis = X1Axis,
    Y1Axis,
    Y2Axis
  }
}

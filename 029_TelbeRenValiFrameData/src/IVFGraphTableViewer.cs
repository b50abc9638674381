/*
 * Window holding views: CreateView returns an IVFGraphTableView, and show, hide, close, print and
 * save each report success as a bool.
 */
using System.Drawing;


namespace TelbeRen.ValiFrame.Data
{
    public interface IVFGraphTableViewer
    {
        IVFGraphTableView CreateView();

        Rectangle WindowPosition { get; set; }

        bool Show();

        bool Hide();

        bool Close();

        bool Print(bool printGraphs, bool printTables);
        bool SaveTo(string fileName);
    }
}

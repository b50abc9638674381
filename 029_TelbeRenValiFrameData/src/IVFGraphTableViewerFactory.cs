/*
 * Creates viewers or loads one from a file name; disableClosing defaults to false, and window
 * control returns bools.
 */
using System.Drawing;


namespace TelbeRen.ValiFrame.Data
{
    public interface IVFGraphTableViewerFactory
    {
        IVFGraphTableViewer CreateViewer(bool disableClosing = false);

        bool LoadViewer(string fileName);

        Rectangle WindowPosition { get; set; }

        bool Show();

        bool Hide();

        bool Close();
    }
}

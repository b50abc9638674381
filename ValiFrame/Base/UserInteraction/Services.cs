using System.Windows.Forms;

namespace TelbeRen.ValiFrame.Base.UserInteraction
{
    public enum IconE
    {
        Information
    }

    /// <summary> Messages to the person at the test station. </summary>
    public class VFUserInteraction
    {
        /// <summary> Shows the message in a box and waits until it is confirmed. </summary>
        public void ShowMessage(string message, string caption, IconE icon = IconE.Information)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    public static class Services
    {
        public static VFUserInteraction UserInteraction { get; } = new VFUserInteraction();
    }
}

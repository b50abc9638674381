using System.Windows.Forms;

namespace TelbeRen.ValiFrame.Base.UserInteraction
{
    /// <summary> The symbol beside a message; the values are those of MessageBoxIcon. </summary>
    public enum IconE
    {
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }

    /// <summary> The buttons under a message; the values are those of MessageBoxButtons. </summary>
    public enum OptionsE
    {
        Ok,
        OkCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel
    }

    /// <summary> Which button is the default one; the values are those of MessageBoxDefaultButton. </summary>
    public enum DefaultOptionE
    {
        Button1 = 0,
        Button2 = 256,
        Button3 = 512
    }

    /// <summary> The button the user chose; the values are those of DialogResult. </summary>
    public enum ResultE
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }

    /// <summary> Messages to the person at the test station. </summary>
    public class VFUserInteraction
    {
        /// <summary> Shows the message in a box and waits until it is confirmed. </summary>
        public virtual void ShowMessage(string message, string caption, IconE icon = IconE.Information)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, (MessageBoxIcon)icon);
        }

        /// <summary> Shows the message with the given buttons and waits for the user's choice. </summary>
        public virtual ResultE ShowMessage(string message, string caption, OptionsE options, IconE icon, DefaultOptionE defaultOption)
        {
            return (ResultE)MessageBox.Show(message, caption, (MessageBoxButtons)options, (MessageBoxIcon)icon, (MessageBoxDefaultButton)defaultOption);
        }

        /// <summary> Shows how to connect the setup and waits until the user confirms it (OK) or gives up (Cancel). </summary>
        public virtual ResultE ShowConnection(VFConnectionSetup view, IWin32Window owner, string caption)
        {
            return (ResultE)MessageBox.Show(owner, view.Name + "\n\n" + view.Description, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }
    }

    public static class Services
    {
        public static VFUserInteraction UserInteraction { get; private set; } = new VFUserInteraction();

        /// <summary> Lets the program that hosts the framework show the messages in its own way. </summary>
        public static void RegisterUserInteraction(VFUserInteraction userInteraction)
        {
            UserInteraction = userInteraction;
        }
    }

    public static class OptionsConverter
    {
        public static OptionsE ToOptionsE(MessageBoxButtons buttons) => (OptionsE)buttons;
    }

    public static class IconConverter
    {
        /// <summary> MessageBoxIcon names some symbols twice (Hand, Stop and Error; Asterisk and Information; ...): all are the same value. </summary>
        public static IconE ToIconE(MessageBoxIcon icon) => (IconE)icon;
    }

    public static class DefaultOptionConverter
    {
        public static DefaultOptionE ToDefaultOptionE(MessageBoxDefaultButton button) => (DefaultOptionE)button;
    }

    public static class ResultConverter
    {
        public static DialogResult ToDialogResult(ResultE result) => (DialogResult)result;
    }
}

// Stand-in for the dialogs of the ValiFrame test executive (a host program that is not in the first commit) and its
// dialog manager, which hands each dialog to whoever listens (the ValiFrame API answers them for its remote client)
// or else shows it. The dialogs are plain forms with a text and buttons; they hold only what the API calls.
using System.Linq;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.UserInteraction;

namespace TelbeRen.ValiFrame.UserInterface
{
    public delegate void ShowDialogEventHandler(object sender, Form dialog, bool modal);

    /// <summary> The buttons of a decision dialog. </summary>
    public enum ButtonE
    {
        Ok,
        NotOk,
        Retry,
        Abort
    }

    /// <summary> A dialog that knows itself whether the result it was given is one of its choices. </summary>
    public interface IVFCustomUserInteractionDialog
    {
        bool IsDialogResultValid { get; }
    }

    /// <summary> Hands each dialog of the executive to the listener of ShowDialogEvent; without one, shows it. </summary>
    public class VFDialogManager
    {
        private static readonly VFDialogManager s_Instance = new VFDialogManager();

        public static VFDialogManager GetInstance() => s_Instance;

        public event ShowDialogEventHandler ShowDialogEvent;

        /// <summary> Shows the dialog, or lets the listener answer it; gives the dialog's result. </summary>
        public DialogResult ShowDialog(object sender, Form dialog, bool modal)
        {
            ShowDialogEventHandler handler = ShowDialogEvent;
            if (handler != null)
                handler(sender, dialog, modal);
            else
                dialog.ShowDialog();
            return dialog.DialogResult;
        }
    }

    /// <summary> The executive's messages to the user: through its own dialogs and the dialog manager. </summary>
    public class VisualUserInteraction : VFUserInteraction
    {
        public override void ShowMessage(string message, string caption, IconE icon = IconE.Information)
        {
            ShowMessage(message, caption, OptionsE.Ok, icon, DefaultOptionE.Button1);
        }

        public override ResultE ShowMessage(string message, string caption, OptionsE options, IconE icon, DefaultOptionE defaultOption)
        {
            using (var messageBox = new VFMessageBox(message, caption, (MessageBoxButtons)options))
                return (ResultE)VFDialogManager.GetInstance().ShowDialog(this, messageBox, true);
        }

        public override ResultE ShowConnection(VFConnectionSetup view, IWin32Window owner, string caption)
        {
            using (var dialog = new ConnectionSetupDialog(view) { Text = caption })
                return (ResultE)VFDialogManager.GetInstance().ShowDialog(owner, dialog, true);
        }
    }

    /// <summary> A plain form with a text and a row of buttons, each closing it with its result, which is valid where a button gives it. </summary>
    public class VFPlainDialog : Form, IVFCustomUserInteractionDialog
    {
        private readonly Label m_Text = new Label { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel m_Buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };

        protected VFPlainDialog(string text)
        {
            m_Text.Text = text;
            Controls.Add(m_Text);
            Controls.Add(m_Buttons);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public string GetText() => m_Text.Text;

        public bool IsDialogResultValid => m_Buttons.Controls.Cast<Button>().Any(button => button.DialogResult == DialogResult);

        /// <summary> Closes the dialog as the button does (the dialog need not be shown). </summary>
        protected void CloseAs(Button button) => DialogResult = button.DialogResult;

        protected Button AddButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, DialogResult = result };
            m_Buttons.Controls.Add(button);
            return button;
        }
    }

    public class VFMessageBox : VFPlainDialog
    {
        public VFMessageBox(string messageText, string caption, MessageBoxButtons buttons) : base(messageText)
        {
            Text = caption;
            MessageText = messageText;
            MessageBoxButtons = buttons;
            foreach (DialogResult result in s_Buttons[(int)buttons])
                AddButton(result.ToString(), result);
        }

        /// <summary> The buttons of each MessageBoxButtons value, in its order. </summary>
        private static readonly DialogResult[][] s_Buttons =
        {
            new[] { DialogResult.OK },
            new[] { DialogResult.OK, DialogResult.Cancel },
            new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore },
            new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel },
            new[] { DialogResult.Yes, DialogResult.No },
            new[] { DialogResult.Retry, DialogResult.Cancel }
        };

        public string MessageText { get; }
        public MessageBoxButtons MessageBoxButtons { get; }
    }

    /// <summary> Shows how to connect the instruments; OK once they are, Cancel to give up. </summary>
    public class ConnectionSetupDialog : VFPlainDialog
    {
        private readonly VFConnectionSetup m_Connection;

        public ConnectionSetupDialog(VFConnectionSetup connection) : base(connection.Description)
        {
            m_Connection = connection;
            Text = connection.Name;
            AddButton("OK", DialogResult.OK);
            AddButton("Cancel", DialogResult.Cancel);
        }

        public bool CancelButtonVisible => true;

        public VFConnectionSetup GetConnection() => m_Connection;
    }

    /// <summary> Tells the user to do something and waits until it is done. </summary>
    public class VFSynchronizedUserActionForm : VFPlainDialog
    {
        private readonly Button m_Action;

        public VFSynchronizedUserActionForm(string text, string buttonText) : base(text)
        {
            m_Action = AddButton(buttonText, DialogResult.OK);
        }

        public string GetButtonText() => m_Action.Text;

        public void PerformActionButtonClick() => CloseAs(m_Action);
    }

    /// <summary> Asks the user for a text. </summary>
    public class SynchronizedUserInputForm : VFPlainDialog
    {
        private readonly TextBox m_Input = new TextBox { Dock = DockStyle.Bottom };
        private readonly Button m_Action;

        public SynchronizedUserInputForm(string text, string buttonText) : base(text)
        {
            Controls.Add(m_Input);
            m_Action = AddButton(buttonText, DialogResult.OK);
        }

        public string GetActionButtonText() => m_Action.Text;
        public string GetInput() => m_Input.Text;
        public void SetInputPresetting(string input) => m_Input.Text = input;
        public void PerformActionButtonClick() => CloseAs(m_Action);
    }

    /// <summary> Asks the user whether the product passed (OK) or not (Not OK), to repeat, or to abort. </summary>
    public class VFSynchronizedUserDecisionForm : VFPlainDialog
    {
        private readonly Button m_Ok;
        private readonly Button m_NotOk;
        private readonly Button m_Retry;
        private readonly Button m_Abort;

        public VFSynchronizedUserDecisionForm(string text) : base(text)
        {
            m_Ok = AddButton("OK", DialogResult.OK);
            m_NotOk = AddButton("Not OK", DialogResult.No);
            m_Retry = AddButton("Retry", DialogResult.Retry);
            m_Abort = AddButton("Abort", DialogResult.Abort);
        }

        public string GetOkButtonText() => m_Ok.Text;
        public string GetNotOkButtonText() => m_NotOk.Text;

        public void PerformClick(ButtonE button)
        {
            Button[] buttons = { m_Ok, m_NotOk, m_Retry, m_Abort };
            CloseAs(buttons[(int)button]);
        }
    }

    /// <summary> Lets the user set parameters (Set) or leave them (Abort). </summary>
    public class VFParameterSetupDialog : VFPlainDialog
    {
        private readonly Button m_Set;
        private readonly Button m_Abort;

        public VFParameterSetupDialog(string description, VFValue[] parameters) : base(description)
        {
            Description = description;
            Parameters = parameters;
            m_Set = AddButton("Set", DialogResult.OK);
            m_Abort = AddButton("Abort", DialogResult.Abort);
        }

        public string Description { get; }
        public VFValue[] Parameters { get; set; }

        public string GetOkButtonText() => m_Set.Text;
        public string GetAbortButtonText() => m_Abort.Text;
        public void PerformSetButtonClick() => CloseAs(m_Set);
        public void PerformAbortButtonClick() => CloseAs(m_Abort);
    }

    /// <summary> Lets the user pick the floating licences to reserve. </summary>
    public class LicenseSelectionDialog : VFPlainDialog
    {
        public LicenseSelectionDialog() : base("Select the licences to reserve.")
        {
            AddButton("OK", DialogResult.OK);
            AddButton("Cancel", DialogResult.Cancel);
        }
    }
}

using System.Windows.Forms;

namespace TelbeRen.ValiFrame.UserInterface
{
    /// <summary> Asks the user for the data that an application on the scope requests. </summary>
    public class VFScopeDataInputDialog : VFUserInputDialog
    {
        public VFScopeDataInputDialog(string caption, string message)
        {
            SetTitle(caption);
            SetText(message);
        }

        public string InputData => GetInput();

        /// <summary> Shows the dialog until it is closed: OK once the data is entered. </summary>
        public new DialogResult ShowDialog()
        {
            return ((Form)this).ShowDialog();
        }
    }

    /// <summary> Asks the user to change the connection to the device, as an application on the scope requests, and to confirm it (OK) or give up (Cancel). </summary>
    public class VFScopeConnectionDialog : Form
    {
        private readonly Label m_Text = new Label { Dock = DockStyle.Fill };
        private readonly LinkLabel m_Link = new LinkLabel { Dock = DockStyle.Top, AutoSize = true };

        public VFScopeConnectionDialog()
        {
            Text = "Change connection";
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_Text);
            Controls.Add(m_Link);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            m_Link.LinkClicked += (sender, e) => System.Diagnostics.Process.Start(Url);
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(420, 160);
        }

        /// <summary> What the user is to do, besides the picture behind Url. </summary>
        public string AdditionalText
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }

        /// <summary> Where the application shows the new connection. </summary>
        public string Url
        {
            get { return m_Link.Text; }
            set { m_Link.Text = value; }
        }
    }
}

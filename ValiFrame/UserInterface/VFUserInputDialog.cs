using System.Windows.Forms;

namespace TelbeRen.ValiFrame.UserInterface
{
    /// <summary> Asks the user for one value: a prompt, a text box and an OK button. </summary>
    public class VFUserInputDialog : Form
    {
        private readonly Label m_Prompt = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly TextBox m_Input = new TextBox { Dock = DockStyle.Top };

        public VFUserInputDialog()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_Input);
            Controls.Add(m_Prompt);
            Controls.Add(ok);
            AcceptButton = ok;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 90);
        }

        public void SetTitle(string title)
        {
            Text = title;
        }

        public void SetText(string text)
        {
            m_Prompt.Text = text;
        }

        public void PredefineValue(string value)
        {
            m_Input.Text = value;
        }

        /// <summary> The text entered so far. </summary>
        protected string InputText => m_Input.Text;

        /// <summary> Shows the dialog until it is closed and gives the text that was entered. </summary>
        public new string ShowDialog()
        {
            base.ShowDialog();
            return m_Input.Text;
        }
    }
}

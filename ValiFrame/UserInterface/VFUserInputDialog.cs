using System.Windows.Forms;

namespace TelbeRen.ValiFrame.UserInterface
{
    /// <summary> Asks the user for one value: a prompt, a text box and an OK button. </summary>
    public class VFUserInputDialog : Form
    {
        private readonly Label m_Prompt = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly TextBox m_Input = new TextBox { Dock = DockStyle.Top };
        private readonly Button m_Ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

        public VFUserInputDialog()
        {
            Controls.Add(m_Input);
            Controls.Add(m_Prompt);
            Controls.Add(m_Ok);
            AcceptButton = m_Ok;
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

        public string GetText() => m_Prompt.Text;

        /// <summary> The text entered so far. </summary>
        public string GetInput() => m_Input.Text;

        public string GetOkButtonText() => m_Ok.Text;

        /// <summary> Closes the dialog as the OK button does. </summary>
        public void OkButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary> Shows the dialog until it is closed and gives the text that was entered. </summary>
        public new string ShowDialog()
        {
            base.ShowDialog();
            return m_Input.Text;
        }
    }
}

/*
 * A dialog that passes the current and new passwords, each run through Encryption.Encrypt, to
 * GuiData.ChangePassword and closes with OK when that returns. Any exception is traced and its
 * message is shown in red, keeping the dialog open for another try.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Data;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Operator
{
    /// <summary>Changes the logged in operator's password (GuiData.ChangePassword).</summary>
    internal class ChangePasswordForm : Form
    {
        private GuiData m_GuiData;
        private TextBox m_txtCurrent, m_txtNew;
        private Label m_lblError;

        internal ChangePasswordForm(GuiData guiData, Icon icon)
        {
            m_GuiData = guiData;
            InitializeComponent();
            if (icon != null)
                Icon = icon;
        }

        private void OnOK(object sender, EventArgs e)
        {
            try
            {
                m_GuiData.ChangePassword(Encryption.Encrypt(m_txtCurrent.Text), Encryption.Encrypt(m_txtNew.Text));
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                m_lblError.Text = ex.Message;
            }
        }

        private TextBox AddField(string sCaption, int y)
        {
            Controls.Add(new Label { Text = sCaption, Location = new Point(12, y + 3), AutoSize = true });
            // TabIndex takes the control count at creation, so fields tab in the order AddField is
            // called; for example, the first field gets 1 because its label was added just before
            // it, and the second gets 3.
            TextBox txt = new TextBox { Location = new Point(140, y), Width = 200, PasswordChar = '*', TabIndex = Controls.Count };
            Controls.Add(txt);
            return txt;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            m_txtCurrent = AddField("Current password:", 12);
            m_txtNew = AddField("New password:", 40);
            m_lblError = new Label { Name = "m_lblError", Location = new Point(12, 68), Size = new Size(328, 32), ForeColor = Color.Red };
            Button btnOK = new Button { Name = "m_btnOK", Text = "OK", Location = new Point(184, 104), TabIndex = 20 };
            btnOK.Click += new EventHandler(OnOK);
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(265, 104), DialogResult = DialogResult.Cancel, TabIndex = 21 };
            Controls.AddRange(new Control[] { m_lblError, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(352, 138);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Change Password";
            ResumeLayout(false);
        }
    }
}

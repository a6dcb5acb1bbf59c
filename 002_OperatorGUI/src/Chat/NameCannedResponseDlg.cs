/*
 * Shows the URL in a clipped label above a name box; Save closes with OK and Don't Save with
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    /// <summary>Asks for the name under which a pushed URL is saved as a canned response.</summary>
    public class NameCannedResponseDlg : Form
    {
        private TextBox m_txtName;

        public NameCannedResponseDlg(string sUrl, Icon icon)
        {
            InitializeComponent(sUrl);
            if (icon != null)
                Icon = icon;
        }

        /// <summary>
        /// Trimmed, so a name made only of spaces reads as empty.
        /// </summary>
        public string ResponseName { get { return m_txtName.Text.Trim(); } }

        private void InitializeComponent(string sUrl)
        {
            SuspendLayout();
            Label lbl = new Label { Text = "Save this URL as a canned response named:\r\n" + sUrl, Location = new Point(12, 10), Size = new Size(336, 36), AutoEllipsis = true };
            m_txtName = new TextBox { Location = new Point(12, 50), Width = 336 };
            Button btnOK = new Button { Text = "Save", Location = new Point(192, 80), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Don't Save", Location = new Point(273, 80), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lbl, m_txtName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 114);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Name Canned Response";
            ResumeLayout(false);
        }
    }
}

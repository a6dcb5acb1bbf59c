/*
 * Collects multi-line invitation text; Invite closes the form with OK and Cancel with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    /// <summary>Asks for the text of a text invite to a visitor.</summary>
    public class TextInviteDlg : Form
    {
        private TextBox m_txtInvite;

        public TextInviteDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Not trimmed, so leading or trailing spaces and line breaks reach the caller.
        /// </summary>
        public string InviteText { get { return m_txtInvite.Text; } }

        private void InitializeComponent()
        {
            SuspendLayout();
            Label lbl = new Label { Text = "Text of the invitation sent to the visitor:", Location = new Point(12, 10), AutoSize = true };
            m_txtInvite = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 30), Size = new Size(336, 90) };
            Button btnOK = new Button { Text = "Invite", Location = new Point(192, 128), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(273, 128), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lbl, m_txtInvite, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 162);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Text Invite";
            ResumeLayout(false);
        }
    }
}

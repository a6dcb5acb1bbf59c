/*
 * Offers the texts of the given URL canned responses in an editable combo, alongside a push
 * checkbox. In push-only mode that box is forced on and disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    /// <summary>Asks for a URL (typed or one of the URL canned responses) to push to a visitor or paste into the chat.</summary>
    public class PushURLDlg : Form
    {
        private ComboBox m_cbUrl;
        private CheckBox m_cbPush;

        public PushURLDlg(CannedResponseSharedData[] urlCannedResponses, Icon icon, bool bPushOnly)
        {
            InitializeComponent();
            foreach (CannedResponseSharedData cr in urlCannedResponses)
                m_cbUrl.Items.Add(cr.Text);
            m_cbPush.Checked = bPushOnly;
            m_cbPush.Enabled = !bPushOnly;
            if (icon != null)
                Icon = icon;
        }

        public string FullUrl
        {
            // Trimmed text, whether typed or picked from the list.
            get { return m_cbUrl.Text.Trim(); }
            set { m_cbUrl.Text = value; }
        }

        // where the URL itself ('http...') starts in FullUrl
        public int CannedResponseStartingIndex
        {
            get { return Math.Max(0, FullUrl.IndexOf("http", StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Push { get { return m_cbPush.Checked; } }

        private void InitializeComponent()
        {
            SuspendLayout();
            Label lbl = new Label { Text = "URL:", Location = new Point(12, 15), AutoSize = true };
            m_cbUrl = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Location = new Point(50, 12), Width = 360 };
            m_cbPush = new CheckBox { Text = "Push the visitor's browser to this URL (else paste it into the chat)", Location = new Point(50, 40), AutoSize = true };
            Button btnOK = new Button { Text = "OK", Location = new Point(254, 70), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(335, 70), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lbl, m_cbUrl, m_cbPush, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(422, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Push URL";
            ResumeLayout(false);
        }
    }
}

/*
 * Prompts for a site address, prefilled with the given URL, and returns the edited text trimmed;
 * Preview closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor
{
    /// <summary>Asks for the web site address under which a survey preview is opened.</summary>
    public class GetPreviewURLDlg : Form
    {
        private TextBox m_txtUrl;

        public GetPreviewURLDlg(string sUrl, Icon icon)
        {
            InitializeComponent();
            // Set after InitializeComponent because the text box exists only once that method has
            // run.
            m_txtUrl.Text = sUrl;
            if (icon != null)
                Icon = icon;
        }

        public string URL { get { return m_txtUrl.Text.Trim(); } }

        private void InitializeComponent()
        {
            SuspendLayout();
            Label lbl = new Label { Text = "Address of the SightMax web site (e.g. http://www.website.example):", Location = new Point(12, 10), AutoSize = true };
            m_txtUrl = new TextBox { Location = new Point(12, 30), Width = 396 };
            Button btnOK = new Button { Text = "Preview", Location = new Point(252, 60), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(333, 60), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lbl, m_txtUrl, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(420, 94);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Survey Preview";
            ResumeLayout(false);
        }
    }
}

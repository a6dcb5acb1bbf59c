/*
 * Builds a fixed-size notice about canned responses in code and reports whether the operator
 * ticked the don't-show-again box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    /// <summary>Tells the operator how canned responses work now, with a "don't show again" box.</summary>
    public class ChangeNotificationWnd : Form
    {
        private CheckBox m_cbDontShowAgain;

        public ChangeNotificationWnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read this after the form closes; the box starts unchecked.
        /// </summary>
        public bool DontShowAgain { get { return m_cbDontShowAgain.Checked; } }

        private void InitializeComponent()
        {
            SuspendLayout();
            Label lbl = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(376, 124),
                Text = "Canned responses have changed.\r\n\r\n"
                    + "Your own and your account's canned responses are in the Canned Responses list; double-click one to use it in the current chat. "
                    + "Manage them with Canned Responses > Manage (F4): shortcuts are Ctrl+1..9 for account responses and Ctrl+Shift+1..9 for yours, "
                    + "URL responses can be pushed to the visitor, and a response can carry a tag."
            };
            m_cbDontShowAgain = new CheckBox { Text = "Don't show this again", Location = new Point(12, 144), AutoSize = true };
            Button btnOK = new Button { Text = "OK", Location = new Point(313, 140), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { lbl, m_cbDontShowAgain, btnOK });
            AcceptButton = btnOK;
            ClientSize = new Size(400, 174);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "What's New";
            ResumeLayout(false);
        }
    }
}

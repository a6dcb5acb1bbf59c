/*
 * Prompts for one line of tag text; crTag returns it trimmed, so blanks read as empty, and OK or
 * Cancel closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    /// <summary>Asks for the tag of a canned response.</summary>
    public class TagEditor : Form
    {
        private TextBox m_txtTag;

        public TagEditor()
        {
            InitializeComponent();
        }

        public string crTag { get { return m_txtTag.Text.Trim(); } }

        private void InitializeComponent()
        {
            SuspendLayout();
            m_txtTag = new TextBox { Location = new Point(60, 12), Width = 220 };
            Button btnOK = new Button { Text = "OK", Location = new Point(124, 44), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(205, 44), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Tag:", Location = new Point(12, 15), AutoSize = true }, m_txtTag, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(292, 78);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Tag";
            ResumeLayout(false);
        }
    }
}

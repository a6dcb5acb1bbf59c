/*
 * Hosts two CannedResponseControl tabs, operator first and account second, both initialized from
 * the same GuiData. When either control raises ReturnSelectedResponse, the dialog records that
 * response and closes with OK. Close ends it with Cancel and leaves no selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    /// <summary>Manages the operator's and the account's canned responses (one CannedResponseControl each) and returns the one selected.</summary>
    internal class CannedResponseManagerDlg : Form
    {
        internal CannedResponseManagerDlg(GuiData guiData, Icon icon)
        {
            InitializeComponent(guiData);
            if (icon != null)
                Icon = icon;
        }

        /// <summary>
        /// Stays null unless a control returned a response, so read it only when DialogResult is
        /// OK.
        /// </summary>
        internal CannedResponseSharedData SelectedResponse { get; private set; }

        private void OnReturnSelectedResponse(CannedResponseControl sender, CannedResponseControl.ReturnSelectedResponseEventArgs e)
        {
            SelectedResponse = e.Response;
            // Setting DialogResult on a form shown with ShowDialog hides it and ends the modal
            // loop.
            DialogResult = DialogResult.OK;
        }

        private void AddPage(TabControl tabs, string sText, GuiData guiData, bool bOperatorCannedResponses)
        {
            CannedResponseControl control = new CannedResponseControl { Dock = DockStyle.Fill };
            // Initialize runs before the handler is attached, so a ReturnSelectedResponse raised
            // during setup would not reach this dialog.
            control.Initialize(guiData, bOperatorCannedResponses);
            control.ReturnSelectedResponse += new CannedResponseControl.ReturnSelectedResponseEventHandler(OnReturnSelectedResponse);
            TabPage page = new TabPage(sText);
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
        }

        private void InitializeComponent(GuiData guiData)
        {
            SuspendLayout();
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            AddPage(tabs, "Operator Canned Responses", guiData, true);
            AddPage(tabs, "Account Canned Responses", guiData, false);
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Size = new Size(565, 36) };
            Button btnClose = new Button { Text = "Close", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(480, 6), DialogResult = DialogResult.Cancel };
            bottom.Controls.Add(btnClose);
            Controls.Add(tabs);
            Controls.Add(bottom);
            CancelButton = btnClose;
            ClientSize = new Size(565, 380);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Manage Canned Responses";
            ResumeLayout(false);
        }
    }
}

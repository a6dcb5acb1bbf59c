/*
 * Shows a fixed login dialog; when OK is pressed it tidies the typed server URL, opens a WCF
 * channel to the operator service and calls Login with the trimmed names and the password passed
 * through Encryption.Encrypt. Everything the server returns is copied into read-only properties
 * for the caller. The URL and protocol used are stored only once both the call and the channel's
 * disposal succeed. A failed attempt keeps the dialog open with the exception message in the red
 * label, so the operator can correct the fields and retry.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Remoting;
using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.Login
{
    /// <summary>Asks for account, operator, password and server URL and logs the operator in (IRemotedOperator.Login).</summary>
    public class LoginForm : Form
    {
        private Version m_GuiVersion;
        private TextBox m_txtAccount, m_txtOperator, m_txtPassword, m_txtUrl;
        private CheckBox m_cbSavePassword;
        private Label m_lblError;
        private Button m_btnOK, m_btnCancel;

        /// <summary>
        /// RemotingUrl starts as the caller's URL and keeps it after a failed or cancelled attempt;
        /// Whiteboxversion starts from bWhiteBoxVersion until a successful login replaces it with
        /// the server's value.
        /// </summary>
        public LoginForm(Version guiVersion, string sAccount, string sOperator, string sPassword, string sRemotingUrl,
            bool bShowAdvanced, bool bReconnect, Icon icon, bool bWhiteBoxVersion, bool bSavePassword)
        {
            InitializeComponent();
            m_GuiVersion = guiVersion;
            m_txtAccount.Text = sAccount;
            m_txtOperator.Text = sOperator;
            m_txtPassword.Text = sPassword;
            m_txtUrl.Text = sRemotingUrl;
            m_cbSavePassword.Checked = bSavePassword;
            RemotingUrl = sRemotingUrl;
            Whiteboxversion = bWhiteBoxVersion;
            if (icon != null)
                Icon = icon;
            // With an operator name already filled in, focus goes straight to the password box;
            // otherwise it starts at the account box.
            ActiveControl = sOperator.Length > 0 ? m_txtPassword : m_txtAccount;
        }

        /// <summary>
        /// Account and operator names are trimmed before use; the password never is.
        /// </summary>
        public string AccountName { get { return m_txtAccount.Text.Trim(); } }
        public string Pass { get { return m_txtPassword.Text; } }
        public string OperatorPassword { get { return m_txtPassword.Text; } }
        public bool SavePassword { get { return m_cbSavePassword.Checked; } }
        public string RemotingUrl { get; private set; }
        public RemotingProtocol ProtocolUsed { get; private set; }
        public OperatorAgentSharedData SharedData { get; private set; }
        public Guid LoginID { get; private set; }
        public SyncDataSpool InitialDataSpool { get; private set; }
        public CannedResponseSharedDataCollection AccountCannedResponses { get; private set; }
        public AccountCannedResponseAssociationCollection AccountCannedResponseAssociations { get; private set; }
        public CannedResponseSharedDataCollection OperatorCannedResponses { get; private set; }
        public CannedResponseSharedDataCollection OperatorCannedResponseShortcuts { get; private set; }
        public int OperatorTimeoutSeconds { get; private set; }
        public bool Whiteboxversion { get; private set; }
        public Image LoginImage { get; private set; }

        /// <summary>
        /// The OK button has no DialogResult of its own, so the dialog closes only when Login
        /// returns true.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            if (Login())
                DialogResult = DialogResult.OK;
        }

        private bool Login()
        {
            string url = m_txtUrl.Text.Trim();
            if (!url.ToLower().StartsWith("http://") && !url.ToLower().StartsWith("https://"))
                url = "http://" + url;
            if (!url.EndsWith("/"))
                url += "/";
            RemotingProtocol protocol = url.ToLower().StartsWith("https://") ? RemotingProtocol.Https : RemotingProtocol.Http;
            // An https entry selects the sOperator endpoint, anything else the Operator endpoint.
            string endpoint = (protocol == RemotingProtocol.Https) ? "sOperator" : "Operator";

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            m_lblError.Text = "";
            try
            {
                // The endpoint string is used twice: as the name of a configured client endpoint
                // and as the path after the URL.
                ChannelFactory<IRemotedOperator> factory = new ChannelFactory<IRemotedOperator>(endpoint, new EndpointAddress(url + endpoint));
                using (ClientOperator client = new ClientOperator(factory))
                {
                    SyncDataSpool spool;
                    SecurityIdentifier sid;
                    Version serverVersion;
                    CannedResponseSharedDataCollection accountCRs, operatorCRs, operatorShortcuts;
                    AccountCannedResponseAssociationCollection associations;
                    int timeoutSeconds;
                    bool previouslyLoggedIn, whiteBox;

                    SharedData = client.IOperator.Login(m_GuiVersion, m_txtOperator.Text.Trim(), Encryption.Encrypt(m_txtPassword.Text), AccountName,
                        out spool, out sid, out serverVersion, out accountCRs, out associations, out operatorCRs, out operatorShortcuts,
                        out timeoutSeconds, out previouslyLoggedIn, out whiteBox);

                    InitialDataSpool = spool;
                    LoginID = sid.AgentLoginID;
                    AccountCannedResponses = accountCRs;
                    AccountCannedResponseAssociations = associations;
                    OperatorCannedResponses = operatorCRs;
                    OperatorCannedResponseShortcuts = operatorShortcuts;
                    OperatorTimeoutSeconds = timeoutSeconds;
                    Whiteboxversion = whiteBox;
                }
                // Reached only when Login and the client's disposal both finished without
                // throwing.
                RemotingUrl = url;
                ProtocolUsed = protocol;
                return true;
            }
            catch (Exception ex)
            {
                // A failure from the channel, the server call or disposal is traced in full, while
                // only its message is shown.
                Trace.WriteLine(ex.ToString());
                m_lblError.Text = ex.Message;
                return false;
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// TabIndex is the control count after the caption label is added, so the four boxes get 1,
        /// 3, 5 and 7 and tab in creation order, ahead of the check box and buttons at 20 to 22.
        /// </summary>
        private TextBox AddField(string sCaption, string sName, int y)
        {
            Controls.Add(new Label { Text = sCaption, Location = new Point(12, y + 3), AutoSize = true });
            TextBox txt = new TextBox { Name = sName, Location = new Point(110, y), Width = 260, TabIndex = Controls.Count };
            Controls.Add(txt);
            return txt;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            m_txtAccount = AddField("Account:", "m_txtAccount", 12);
            m_txtOperator = AddField("Operator:", "m_txtOperator", 40);
            m_txtPassword = AddField("Password:", "m_txtPassword", 68);
            m_txtPassword.PasswordChar = '*';
            m_txtUrl = AddField("Server URL:", "m_txtUrl", 96);
            m_cbSavePassword = new CheckBox { Name = "m_cbSavePassword", Text = "Save password", Location = new Point(110, 124), AutoSize = true, TabIndex = 20 };
            m_lblError = new Label { Name = "m_lblError", Location = new Point(12, 150), Size = new Size(358, 44), ForeColor = Color.Red };
            m_btnOK = new Button { Name = "m_btnOK", Text = "OK", Location = new Point(214, 200), TabIndex = 21 };
            m_btnOK.Click += new EventHandler(OnOK);
            m_btnCancel = new Button { Name = "m_btnCancel", Text = "Cancel", Location = new Point(295, 200), DialogResult = DialogResult.Cancel, TabIndex = 22 };
            Controls.AddRange(new Control[] { m_cbSavePassword, m_lblError, m_btnOK, m_btnCancel });
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
            ClientSize = new Size(384, 235);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SightMax Operator Login";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

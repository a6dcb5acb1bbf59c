/*
 * Logs an operator in to a remote operator agent over .NET Remoting and keeps what the server
 * sends back. The caller passes the GUI version, account, login, password and server address to
 * the constructor, then calls Login. Only after Login returns true should the session IDs, initial
 * data spool, canned responses and timeout be read from the properties. Every exception inside
 * Login is swallowed and reported only as false.
 */
using System;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.Login
{
    /// <summary>
    /// Each instance carries the inputs for one login and, after a successful Login, the session
    /// data the server returned.
    /// </summary>
    public class MobileLogin
    {
        private Version m_GuiVersion;
        private string m_sSightMaxAccount;
        private string m_sOperatorLogin;
        private string m_sOperatorPassword;
        /// <summary>
        /// Login rewrites this field in place, so after a call it holds the full endpoint address
        /// rather than what the caller passed in.
        /// </summary>
        private string m_sRemotingUrl;

        private OperatorAgentSharedData m_SharedData;
        private Guid m_LoginID;
        private SyncDataSpool m_InitialDataSpool;
        private int m_OperatorTimeoutSeconds;
        private CannedResponseSharedDataCollection m_AccountCannedResponses;
        private AccountCannedResponseAssociationCollection m_AccountCannedResponseAssociations;
        private CannedResponseSharedDataCollection m_OperatorCannedRsponses;
        private CannedResponseSharedDataCollection m_OperatorCannedResponseShortcuts;

        private bool m_PreviouslyLoggedIn;
        /// <summary>
        /// Filled from the security identifier the server returns, together with m_LoginID and
        /// m_nAccountID.
        /// </summary>
        private int m_nOperatorID;
        private int m_nAccountID;

        #region Properties
        public Version GuiVersion
        {
            get { return m_GuiVersion; }
            set { m_GuiVersion = value; }
        }

        public string SightMaxAccount
        {
            get { return m_sSightMaxAccount; }
            set { m_sSightMaxAccount = value; }
        }

        public string OperatorLogin
        {
            get { return m_sOperatorLogin; }
            set { m_sOperatorLogin = value; }
        }

        public string OperatorPassword
        {
            get { return m_sOperatorPassword; }
            set { m_sOperatorPassword = value; }
        }

        public string RemotingUrl
        {
            get { return m_sRemotingUrl; }
            set { m_sRemotingUrl = value; }
        }

        public OperatorAgentSharedData SharedData
        {
            get { return m_SharedData; }
            set { m_SharedData = value; }
        }

        public Guid LoginID
        {
            get { return m_LoginID; }
            set { m_LoginID = value; }
        }

        public SyncDataSpool InitialDataSpool
        {
            get { return m_InitialDataSpool; }
            set { m_InitialDataSpool = value; }
        }

        public int OperatorTimeoutSeconds
        {
            get { return m_OperatorTimeoutSeconds; }
            set { m_OperatorTimeoutSeconds = value; }
        }

        public CannedResponseSharedDataCollection AccountCannedResponses
        {
            get { return m_AccountCannedResponses; }
            set { m_AccountCannedResponses = value; }
        }

        public AccountCannedResponseAssociationCollection AccountCannedResponseAssociations
        {
            get { return m_AccountCannedResponseAssociations; }
            set { m_AccountCannedResponseAssociations = value; }
        }

        public CannedResponseSharedDataCollection OperatorCannedRsponses
        {
            get { return m_OperatorCannedRsponses; }
            set { m_OperatorCannedRsponses = value; }
        }

        public CannedResponseSharedDataCollection OperatorCannedResponseShortcuts
        {
            get { return m_OperatorCannedResponseShortcuts; }
            set { m_OperatorCannedResponseShortcuts = value; }
        }

        public bool PreviouslyLoggedIn
        {
            get { return m_PreviouslyLoggedIn; }
            set { m_PreviouslyLoggedIn = value; }
        }

        public int OperatorID
        {
            get { return m_nOperatorID; }
            set { m_nOperatorID = value; }
        }

        public int AccountID
        {
            get { return m_nAccountID; }
            set { m_nAccountID = value; }
        }
        #endregion

        /// <summary>
        /// Only stores the values; nothing is checked or normalized until Login runs.
        /// </summary>
        public MobileLogin(Version version,
                           string sAccount,
                           string sOperatorLogin,
                           string sOperatorPassword,
                           string sRemotingUrl)
        {
            m_GuiVersion = version;
            m_sSightMaxAccount = sAccount;
            m_sOperatorLogin = sOperatorLogin;
            m_sOperatorPassword = sOperatorPassword;
            m_sRemotingUrl = sRemotingUrl;
        }

        /// <summary>
        /// Returns true only when the address was normalized and the remote Login call returned
        /// without throwing. Any exception becomes false with no detail kept, including a null
        /// RemotingUrl failing at ToLower.
        /// </summary>
        public bool Login()
        {
            try
            {
                string sHttp = "http://";
                string sHttps = "https://";
                string sRemExt = "smrem";
                string sRelativeUrl = "SightMaxWebServices/OperatorAgent." + sRemExt;

                if (!m_sRemotingUrl.ToLower().StartsWith(sHttp) && !m_sRemotingUrl.ToLower().StartsWith(sHttps))
                {
                    m_sRemotingUrl = sHttp + m_sRemotingUrl;
                }

                if (!m_sRemotingUrl.ToLower().EndsWith(sRemExt))
                {
                    if (!m_sRemotingUrl.EndsWith("/"))
                    {
                        m_sRemotingUrl += "/" + sRelativeUrl;
                    }
                    else
                    {
                        m_sRemotingUrl += sRelativeUrl;
                    }
                }

                SyncDataSpool dataSpool = null;
                SecurityIdentifier sidNew = new SecurityIdentifier(-1, -1, Guid.Empty);
                Version serverVersion = null;
                IRemotedOperator remoteOperator = null;
                OperatorAgentSharedData operatorSharedData = null;

                // GetObject only builds a proxy for the address. The server is first contacted by
                // the Login call below, which is where connection failures surface.
                remoteOperator = (IRemotedOperator)Activator.GetObject(typeof(IRemotedOperator), m_sRemotingUrl);
                bool clientIsLatestVersion;
                // The password goes through Encryption.Encrypt before it is sent. Several out
                // parameters write the canned response collections, the timeout and the
                // previously-logged-in flag straight into this object's fields.
                operatorSharedData = remoteOperator.Login(m_GuiVersion, m_sOperatorLogin,
                    Encryption.Encrypt(m_sOperatorPassword), m_sSightMaxAccount,
                    out dataSpool, out sidNew, out serverVersion,
                    out m_AccountCannedResponses, out m_AccountCannedResponseAssociations,
                    out m_OperatorCannedRsponses, out m_OperatorCannedResponseShortcuts,
                    out m_OperatorTimeoutSeconds, out m_PreviouslyLoggedIn, out clientIsLatestVersion);

                // Set login values into the login object
                m_InitialDataSpool = dataSpool;
                // The server's security identifier supplies the operator, login session and
                // account database IDs.
                m_nOperatorID = sidNew.AgentDataBaseID;
                m_LoginID = sidNew.AgentLoginID;
                m_nAccountID = sidNew.AccountDataBaseID;
                m_SharedData = operatorSharedData;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when both the Major and the Minor parts of the GUI and server versions
        /// match; Build and Revision are ignored. For example, GUI 2.1 against server 2.1.5 gives
        /// nDiff 0 and true. GUI 2.1 against server 2.2 falls to the second branch, giving -1 and
        /// false.
        /// </summary>
        private bool ValidateServerVersion(SecurityIdentifier sid, Version serverVersion)
        {
            int nDiff;
            if (m_GuiVersion.Major > serverVersion.Major || m_GuiVersion.Minor > serverVersion.Minor)
                nDiff = 1;
            else if (m_GuiVersion.Major < serverVersion.Major || m_GuiVersion.Minor < serverVersion.Minor)
                nDiff = -1;
            else
                nDiff = 0;

            return 0 == nDiff;
        }
    }
}

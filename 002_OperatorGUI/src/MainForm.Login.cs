/*
 * Runs the console's connect and disconnect cycle and the display of the current chat. Login shows
 * the login dialog, saves its settings and passes the returned data to m_GuiData.Initialize. It
 * then sets up the site tree, processes the initial spool and starts the spool and GUI timers.
 * Logout warns the operator about open chats and transfers, logs off through m_GuiData, and clears
 * menus, grids, browsers and timers. SetRibbonButtonsEnabled runs at the end of Login and after an
 * accepted Logout, so ribbon commands follow the connection state. The other helpers set chat
 * buttons, refill the visitor grid, fill the visitor info panel, dispose menu items and open the
 * quickstart guide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Telerik.WinControls.UI;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Diagnostics;
using FenvaLio.SightMax.Login;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Website;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void OnAcceptChatEnableChanged(object sender, EventArgs e)
        {
        }

        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Logs in and gets necessary data initialized
        /// </summary>
        //------------------------------------------------------------------------------------------------------------------
        private void Login()
        {
            // The wait cursor covers the whole login and is restored in the finally block, so a
            // thrown exception still brings back the previous cursor.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                string sAccountName = mySettings.Account;
                string sOperatorName = mySettings.OperatorLogin;
                string sRemotingURL = mySettings.WebServiceURL;

                // The trees and the session table are emptied before the dialog opens, so data
                // from an earlier connection is gone even if the dialog is cancelled.
                m_tvSites.Nodes.Clear();
                m_tvOperators.Nodes.Clear();
                // Only the children of the chats tree's first node are removed. That root stays,
                // and later lines select m_tvChats.Nodes[0], which needs it to exist.
                m_tvChats.Nodes[0].Nodes.Clear();
                m_SessionsDT.Rows.Clear();

                // Null settings become empty strings so the Length checks in the dialog arguments
                // below cannot throw.
                if (sAccountName == null)
                    sAccountName = "";
                if (sOperatorName == null)
                    sOperatorName = "";
                if (sRemotingURL == null)
                    sRemotingURL = "";

                // When m_GuiData still holds a logged-in operator, that operator's password
                // pre-fills the dialog; otherwise the value saved in the settings is used.
                GuiOperatorAgent dummyOA = m_GuiData.LoggedInOperator;

                // The flag after the URL is true when either the account name or the URL is empty;
                // for example, an account of "" with any URL gives true.
                LoginForm loginDlg = new LoginForm(m_Version, sAccountName, sOperatorName,
                    (dummyOA == null) ? mySettings.stringID : dummyOA.Password, sRemotingURL,
                    (sAccountName.Length == 0 || sRemotingURL.Length == 0), false, this.Icon,
                    mySettings.WhiteBoxVersion, mySettings.SavePassword);

                // Cancelling the dialog skips all of the setup; the method then only refreshes the
                // tray tooltip.
                if (loginDlg.ShowDialog() == DialogResult.OK)
                {
                    // loginResult is set as soon as the dialog returns OK, before any of the setup
                    // below can fail.
                    loginResult = DialogResult.OK;

                    mySettings.Account = loginDlg.AccountName;
                    mySettings.OperatorLogin = loginDlg.SharedData.Name;
                    mySettings.WebServiceURL = loginDlg.RemotingUrl;
                    mySettings.SavePassword = loginDlg.SavePassword;
                    // The password is kept only when the operator asked to save it; otherwise the
                    // stored value is blanked.
                    mySettings.stringID = loginDlg.SavePassword ? loginDlg.Pass : "";
                    // Exactly one account record is required. The exception goes to the catch
                    // below, which only traces it, so login stops with the settings above already
                    // saved and loginResult already OK.
                    if (loginDlg.InitialDataSpool.Accounts.Count != 1)
                    {
                        throw new ApplicationException("Login received more than one AccountSharedData object.");
                    }

                    GuiOperatorAgent goa = new GuiOperatorAgent(loginDlg.OperatorPassword, loginDlg.LoginID, loginDlg.SharedData);

                    // Texts from account responses, operator responses and operator shortcuts are
                    // merged into one list that drives autocompletion in m_typeNfill.
                    AutoCompleteStringCollection autoComplete = new AutoCompleteStringCollection();
                    foreach (CannedResponseSharedData crSD in loginDlg.AccountCannedResponses.Values)
                    {
                        autoComplete.Add(crSD.Text);
                    }

                    foreach (CannedResponseSharedData crSD in loginDlg.OperatorCannedResponses.Values)
                    {
                        autoComplete.Add(crSD.Text);
                    }

                    foreach (CannedResponseSharedData crSD in loginDlg.OperatorCannedResponseShortcuts.Values)
                    {
                        autoComplete.Add(crSD.Text);
                    }
                    m_typeNfill.AutoCompleteCustomSource = autoComplete;

                    mySettings.WhiteBoxVersion = loginDlg.Whiteboxversion;

                    // Dequeue takes the single account checked above out of the spool before
                    // Initialize; the rest of the spool is handled afterwards by
                    // ProcessNewDataFromServerV2.
                    m_GuiData.Initialize(loginDlg.RemotingUrl, loginDlg.InitialDataSpool.Accounts.Dequeue(), goa,
                        loginDlg.AccountCannedResponses, loginDlg.AccountCannedResponseAssociations,
                        loginDlg.OperatorCannedResponses, loginDlg.OperatorCannedResponseShortcuts,
                        loginDlg.OperatorTimeoutSeconds, loginDlg.InitialDataSpool.Version, loginDlg.LoginImage, loginDlg.ProtocolUsed);

                    // The hidden my-chats node is added first and the all-sites node second, so
                    // Nodes[1] below is the all-sites node, which starts out selected. Neither
                    // node is given a Tag here.
                    RadTreeNode allSitesTopLevelNode = new RadTreeNode(SITES_TV_TOP_NODE, 3, 3);
                    RadTreeNode myChatsTopLevelNode = new RadTreeNode(S_MyChatsNodeText, 10, 10);
                    myChatsTopLevelNode.Visible = false;
                    m_tvSites.Nodes.Add(myChatsTopLevelNode);
                    m_tvSites.Nodes.Add(allSitesTopLevelNode);
                    m_tvSites.SelectedNode = m_tvSites.Nodes[1];
                    m_tvChats.SelectedNode = m_tvChats.Nodes[0];

                    allSitesTopLevelNode = null;
                    myChatsTopLevelNode = null;

                    // The initial spool is processed before the spool timer is enabled, so the
                    // startup data is applied before any timer-driven processing starts.
                    ProcessNewDataFromServerV2(loginDlg.InitialDataSpool, goa);
                    m_spoolTimer.Enabled = true;

                    {
                        m_GuiData.LoginFinished(mySettings.UpdateFrequency);
                        // Queue names are joined with ", " for the warning; for example, queues
                        // Sales and Support give "Sales, Support".
                        ArrayList queuesNotSignedInto = m_GuiData.QueuesNotSignedInto(m_GuiData.LoggedInOperator);
                        if (queuesNotSignedInto.Count > 0)
                        {
                            string reducedSet = null;
                            foreach (GuiCallQueue cq in queuesNotSignedInto)
                            {
                                if (reducedSet == null)
                                {
                                    reducedSet = String.Format("{0}", cq.SharedData.Name);
                                }
                                else
                                {
                                    reducedSet += String.Format(", {0}", cq.SharedData.Name);
                                }
                            }

                            NotifyOperatorDelegate notifyOperator = new NotifyOperatorDelegate(NotifyOperator);
                            // The warning goes through Invoke with NotifyOperator as the target,
                            // so it runs on the form's thread with the arguments passed as given.
                            Invoke(notifyOperator, SightMaxNotifications.NotSignedIntoQueues,
                                "You are NOT signed into these queues:", reducedSet, true, 300000, new object[0]);
                        }

                        // Account and operator shortcuts are loaded into their own menus, with
                        // true passed for the account menu and false for the operator menu.
                        LoadCannedResponseShortcutsMenu(m_miAccountCannedResponses, true);
                        LoadCannedResponseShortcutsMenu(m_miOperatorCannedResponses, false);

                        AddAdministratorMenuItems(m_ChatSurveysButtonItems);
                        
                        // The connection item switches to its disconnect caption and image; Logout
                        // switches it back to connect.
                        m_miServerConnection.Caption = "&Disconnect";
                        m_miServerConnection.LargeImageIndex = 30;

                        InitCannedRespGrid(false);

                        m_tvOperators.ExpandAll();
                        m_tvChats.ExpandAll();
                        // Only the operators tree is checked for being empty; the chats tree keeps
                        // its root node, so Nodes[0] there exists.
                        if (m_tvOperators.Nodes.Count > 0)
                        {
                            m_tvOperators.SelectedNode = m_tvOperators.Nodes[0];
                        }
                        m_tvChats.SelectedNode = m_tvChats.Nodes[0];

                        InitGuiTimer();

                        m_MouseLocation = Cursor.Position;

                        // Ribbon commands are enabled last, once m_GuiData holds the logged-in
                        // operator whose permissions SetRibbonButtonsEnabled reads.
                        this.SetRibbonButtonsEnabled(true);
                        this.Text = m_GuiData.AccountData.SharedData.Name + " Operator Console";
                    }
                }

                // The tooltip is refreshed whether the dialog was accepted or cancelled.
                UpdateNotificationIconToolTip();
            }
            catch (Exception ex)
            {
                // Any failure is traced and swallowed: no message is shown, and the form stays in
                // whatever state the code had reached.
                TraceGui(ex.ToString());
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Switches the ribbon commands as a group. On login, the reports, rules and surveys
        /// buttons are only ever switched on, so they stay off only because the logout branch
        /// disabled them earlier.
        /// </summary>
        private void SetRibbonButtonsEnabled(bool loggingIn)
        {
            if (loggingIn == true)
            {
                // Account admins get reports, rules and surveys; the reports button is enabled on
                // no other path.
                if (m_GuiData.AccountData.Me.SharedData.Permissions.IsAccountAdmin == true)
                {
                    m_ReportsButtonItem.Enabled = true;
                    m_EditRulesBtn.Enabled = true;
                    m_ChatSurveysButtonItems.Enabled = true;
                }

                // Being admin of any one website is enough for rules and surveys; the loop stops
                // at the first such site.
                foreach (WebsitePermission wsp in m_GuiData.LoggedInOperator.SharedData.Permissions.WebsitePermissions.Values)
                {
                    if (wsp.IsSiteAdmin == true)
                    {
                        m_EditRulesBtn.Enabled = true;
                        m_ChatSurveysButtonItems.Enabled = true;
                        break;
                    }
                }

                // The chained assignment gives every listed command the same value.
                m_changeOpStatusBI.Enabled = m_filterOperatorsBI.Enabled = m_ChatsFilterBI.Enabled = m_InviteVisitorButton.Enabled = m_TextInviteBtn.Enabled = m_BanVisitorButton.Enabled = m_ReleaseBanButton.Enabled = m_miManageCannedResponses.Enabled = m_ChatHistoryBI.Enabled = m_OptionsBI.Enabled = m_ChangePasswordBI.Enabled = rgbiSkins.Enabled = windowsGallery.Enabled = m_AppButtinItem.Enabled = true;
            }
            else
            {
                m_changeOpStatusBI.Enabled = m_filterOperatorsBI.Enabled = m_ChatsFilterBI.Enabled = m_InviteVisitorButton.Enabled = m_TextInviteBtn.Enabled = m_BanVisitorButton.Enabled = m_ReleaseBanButton.Enabled = m_miManageCannedResponses.Enabled = m_ChatHistoryBI.Enabled = m_OptionsBI.Enabled = m_ChangePasswordBI.Enabled = rgbiSkins.Enabled = windowsGallery.Enabled = m_AppButtinItem.Enabled = false;
                // On logout, the admin buttons are disabled whatever the permissions.
                m_ReportsButtonItem.Enabled = false;
                m_EditRulesBtn.Enabled = false;
                m_ChatSurveysButtonItems.Enabled = false;
            }
        }

        /// <summary>
        /// Logs out with the chat check and server notification turned on; the ribbon is disabled
        /// only when the operator did not cancel.
        /// </summary>
        private bool Logout()
        {
            if (!Logout(true, true, null))
                return false;
            SetRibbonButtonsEnabled(false);
            return true;
        }

        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Logs out of the server and resets the console
        /// </summary>
        /// <param name="bCheckChats">If true the operator will be asked if know how many chats, transfer
        /// 									   requests to the operator and from the operator will orphaned.</param>
        /// <param name="bNotifyServer">If true the server will be notifier the operator is logging off.</param>
        /// <param name="sMsg">Not used.</param>
        /// <returns>True if the logout went ahead.</returns>
        //------------------------------------------------------------------------------------------------------------------
        private bool Logout(bool bCheckChats, bool bNotifyServer, string sMsg)
        {
            bool bRet = true;
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Counts for the current operator: active chats, transfer requests made by the
                // operator, and transfer requests sent to the operator.
                int iNumChats = m_GuiData.GetActiveChatCount(m_GuiData.AccountData.Me);
                int iNumTR_FromOp = m_GuiData.TransferRequests(GuiData.ChatTransferringType.FromOp, m_GuiData.AccountData.Me);
                int iNumTR_ToOp = m_GuiData.TransferRequests(GuiData.ChatTransferringType.ToOp, m_GuiData.AccountData.Me);
                if (bCheckChats == true)
                {
                    // The prompt appears only when at least one count is above zero; with all
                    // three at zero, logout goes ahead without asking.
                    if (iNumChats > 0 || iNumTR_FromOp > 0 || iNumTR_ToOp > 0)
                    {
                        string sMessage;
                        // The message has a fixed priority: an outgoing transfer first, then
                        // active chats, then incoming transfers. For example, 2 chats and 1
                        // incoming transfer give the active-chats text.
                        if (iNumTR_FromOp > 0)
                        {
                            sMessage = "You can not exit SightMax while requesting a chat transfer. You must either\r\n" +
                                "withdraw your transfer request" + ((iNumTR_FromOp == 1) ? "" : "s") + " or the transfer recipient must accept the transfer.";
                        }
                        else if (iNumChats > 0)
                        {
                            sMessage = "If you continue and exit, you will be removed from your active chats.\r\n" +
                                 "Do you want to continue and exit?";
                        }
                        else
                        {
                            sMessage = "You have " + ((iNumTR_ToOp == 1) ? "a chat transfer request" : "chat transfer requests") + " pending.\r\n" +
                                 "Do you want to continue and exit?";
                        }

                        // The body shows all three counts in a tab-aligned table, followed by the
                        // chosen message.
                        string sMsgBody = String.Format("My active chats:\t\t{0}\r\nTransfer requests from me:\t{1}\r\nTransfer requests to me:\t{2}\r\n\r\n{3}", iNumChats, iNumTR_FromOp, iNumTR_ToOp, sMessage);

                        // With an outgoing transfer only OK is offered, so the result cannot be
                        // Yes and logout is refused; otherwise Yes continues and No stops.
                        DialogResult dr = MessageBox.Show(sMsgBody, "Current Chat Activity",
                            (iNumTR_FromOp == 0) ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        if (dr != DialogResult.Yes)
                            bRet = false;
                    }
                }

                if (bRet == true)
                {
                    // The server is contacted only for an operator who exists and is not already
                    // logged off, so a repeated logout does not log off a second time.
                    if (m_GuiData.AccountData.Me != null &&
                        OperatorAgentAvailability.LoggedOffOperator != m_GuiData.AccountData.Me.SharedData.Availability)
                    {
                        m_GuiData.LogoutOperator(bNotifyServer);
                    }

                    // From here the console is reset whether or not the server was contacted.
                    UnLoadTreeViews();
                    m_ChatHistoryPanel.Text = "Chat History";
                    m_ChatHistoryPanel.ImageIndex = 31;
                    LoadBrowserHTML(m_ChatHistory, "");
                    m_CannedRespDT.Rows.Clear();

                    m_miServerConnection.Caption = "&Connect";
                    m_miServerConnection.LargeImageIndex = 29;

                    m_SessionsDT.Rows.Clear();
                    m_SessionsDT.AcceptChanges();
                    m_myChatList.Clear();
                    ClearSessionDetails(null);
                    m_btnAcceptNextChat.Enabled = m_btnRespondToSegment.Enabled
                        = m_btnPrevChat.Enabled = m_btnNextChat.Enabled =
                                      m_btnAcceptNextChatTB.Enabled = m_btnJoinChatTB.Enabled =
                                      m_btnJoinChatAsCoachTB.Enabled = m_btnTransferChatTB.Enabled = m_btnEndChatTB.Enabled = false;
                    // Open pop-up notifications are disposed and the list is emptied, so no
                    // notifier from this connection carries over into the next login.
                    foreach (AV.TaskBarNotifier.TaskbarNotifier tbn in m_arNotifications)
                    {
                        tbn.Dispose();
                    }
                    m_arNotifications.Clear();

                    // Passing null clears the chat control and disables the join, coach, transfer
                    // and end buttons.
                    SetChatOrRequestOnChatControl(null, false);
                    this.m_SiteDockPanel.Text = "Site List";
                    this.m_ChatDockPanel.Text = "Chats: 0 Waiting / 0 Accepted";

                    VirtualEarthBrowser.Navigate("about:blank");
                    m_CoBrowser.Navigate("about:blank");

                    // GuiTimerProc is no longer run by the GUI timer after logout; Login calls
                    // InitGuiTimer on the next connection.
                    m_GuiTimer.Tick -= new EventHandler(GuiTimerProc);

                    // Every field is blanked. The last argument is a bool, not a geo location, so
                    // the geo fields come out empty too.
                    UpdateVisitorInfo("", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true);

                    // Menu items are disposed through DisposeBarItems before their links are
                    // cleared: the surveys menu through its ItemLinks, the others through
                    // ClearLinks.
                    DisposeBarItems(m_RespondCTX.ItemLinks);
                    DisposeBarItems(m_SpecificChatbtnCTX.ItemLinks);
                    DisposeBarItems(m_ChatOptionsCTX.ItemLinks);
                    DisposeBarItems(m_DDMTransfer.ItemLinks);
                    DisposeBarItems(m_OperatorTreeCTX.ItemLinks);
                    DisposeBarItems(m_DDMCannedRes.ItemLinks);
                    DisposeBarItems(m_DDMSurveys.ItemLinks);
                    m_DDMSurveys.ItemLinks.Clear();

                    m_RespondCTX.ClearLinks();
                    m_SpecificChatbtnCTX.ClearLinks();
                    m_ChatOptionsCTX.ClearLinks();
                    m_DDMTransfer.ClearLinks();
                    m_OperatorTreeCTX.ClearLinks();
                    m_DDMCannedRes.ClearLinks();

                    m_ctxSessionLV.Items.Clear();
                    m_ctxFilteredChatMenu.Items.Clear();
                    m_ctxMyChatMenu.Items.Clear();

                    this.ribbonControl1.Tag = null;
                    m_InviteVisitorButton.Tag = null;
                    m_BanVisitorButton.Tag = null;
                    m_ReleaseBanButton.Tag = null;

                    m_ChatStatReq.Caption = "";
                    m_ChatStatTotal.Caption = "";
                    m_ChatStatMine.Caption = "";
                    m_VisitorStatTB.Caption = "";
                    m_VisitorStatFiltered.Caption = "";

                    // The spool timer stops and queued spool data is dropped, so nothing from the
                    // old connection is processed later.
                    m_spoolTimer.Enabled = false;
                    m_syncSpoolQueue.Clear();
                }
                UpdateNotificationIconToolTip();
            }
            catch (Exception ex)
            {
                // Errors are only traced; bRet keeps its value, so a failure during teardown still
                // returns true if the operator had agreed.
                TraceGui(ex.ToString());
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

            return bRet;
        }
        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// This will switch the displayed chat.
        /// </summary>
        /// <param name="oChatOrRequest">In GuiChat or GuiChatRequest object.</param>
        /// <param name="bSetFocus">True: Set the focus on the RichTextBox. This should always be true
        /// when the operator clicks on a node because nothing can be done if the window does not have
        /// focus but should be false when called internally because the operator may be away from the
        /// console. Setting the focus would launch the console to the front</param>
        //------------------------------------------------------------------------------------------------------------------
        private void SetChatOrRequestOnChatControl(object oChatOrRequest, bool bSetFocus)
        {
            // Both casts are tried and at most one can succeed; a non-null argument of any other
            // type is rejected below.
            GuiChat agc = oChatOrRequest as GuiChat;
            GuiChatRequest gcr = oChatOrRequest as GuiChatRequest;

            if (null != oChatOrRequest && null == agc && null == gcr)
            {
                throw new ArgumentException("Object must be null, GuiChat or GuiChatRequest object.", "oChatOrRequest");
            }

            string sChatControlPaneCaption;
            // A chat request gets no join, coach, end or transfer buttons; when focus is asked
            // for, the chat dock panel is also activated.
            if (null != gcr)
            {
                m_ChatCtrl.SetChatControl(gcr);
                sChatControlPaneCaption = "Chat Request: " + gcr.SharedData.Name;
                m_btnJoinChatTB.Enabled = m_btnJoinChatAsCoachTB.Enabled = m_btnEndChatTB.Enabled = m_btnTransferChatTB.Enabled = false;
                if (bSetFocus)
                {
                    dockManager1.ActivePanel = this.m_ChatDockItemContainerItem;
                    m_ChatCtrl.SetChatFocus();
                }
            }
            else if (null != agc)
            {
                m_ChatCtrl.SetChatControl(agc);
                // Waiting chats show their plain name; chats in any other state use the fully
                // formatted name.
                sChatControlPaneCaption = "Chat: " + ((ChatState.Waiting != agc.SharedData.State) ? agc.FullyFormattedName : agc.SharedData.Name);

                bool bIsPart = agc.IsParticipating(m_GuiData.LoggedInOperator);
                // Ended is checked before participation, so an ended chat the operator took part
                // in still has every action disabled.
                if (ChatState.Ended == agc.SharedData.State)
                {
                    m_btnJoinChatTB.Enabled = m_btnJoinChatAsCoachTB.Enabled = m_btnEndChatTB.Enabled = m_btnTransferChatTB.Enabled = false;
                    m_CannedResponsBI.Enabled = false;
                    LoadChatHistory(null);

                }
                else if (bIsPart)
                {
                    m_btnJoinChatTB.Enabled = m_btnJoinChatAsCoachTB.Enabled = false;
                    m_btnEndChatTB.Enabled = true;
                    // With one participating operator the button reads End; with two or more it
                    // reads Leave.
                    int iNumActive = agc.SharedData.ParticipatingOperatorAgents.Count;
                    m_btnEndChatTB.Caption = (iNumActive == 1) ? "End" : "Leave";
                    m_CannedResponsBI.Enabled = true;
                    // Transfer is offered only to the chat's owner. The transfer menu is rebuilt
                    // for the shown chat each time, after the old items are disposed.
                    m_btnTransferChatTB.Enabled = agc.ChatOwner == m_GuiData.AccountData.Me;
                    if (m_btnTransferChatTB.Enabled)
                    {
                        DisposeBarItems(m_DDMTransfer.ItemLinks);
                        m_DDMTransfer.ItemLinks.Clear();
                        m_DDMTransfer.ItemLinks.Add(MenuHelper.BuildTransferMenu(agc, m_GuiData.AccountData.Me, new ItemClickEventHandler(OnRequestTransfer), ribbonControl1));
                    }
                }
                else
                {
                    // An operator who is not in the chat can join or coach only while it is
                    // waiting; only then is the chat stored in both buttons' Tags.
                    m_btnJoinChatTB.Enabled = (ChatState.Waiting == agc.SharedData.State);
                    m_btnJoinChatAsCoachTB.Enabled = (ChatState.Waiting == agc.SharedData.State);
                    m_btnEndChatTB.Enabled = false;
                    m_btnTransferChatTB.Enabled = false;
                    m_CannedResponsBI.Enabled = false;

                    if (m_btnJoinChatAsCoachTB.Enabled && m_btnJoinChatTB.Enabled)
                    {
                        this.m_btnJoinChatTB.Tag = agc;
                        this.m_btnJoinChatAsCoachTB.Tag = agc;
                    }
                }
                if (bSetFocus)
                {
                    m_ChatCtrl.SetChatFocus();
                }
                // Showing a chat removes its pending Respond entries and applies the Ended segment
                // format to every grid row of its visitor session.
                RemoveChatResponsesFromButton(agc);

                foreach (XDataRow session in m_SessionsDT.Rows)
                {
                    if (agc.Session == (GuiVisitorAgentSession)session.Tag)
                    {
                        UIFormatting.SessionQueueSegments((int)UIFormatting.SQS.Ended, session);
                    }
                }
            }
            else
            {
                // The null is cast to GuiChat to select that overload of SetChatControl, since a
                // GuiChatRequest overload is also called above.
                m_ChatCtrl.SetChatControl((GuiChat)null);
                sChatControlPaneCaption = "Chat:";
                m_btnJoinChatTB.Enabled = m_btnJoinChatAsCoachTB.Enabled = m_btnTransferChatTB.Enabled = m_btnEndChatTB.Enabled = false;
            }

            m_ChatDockItemContainerItem.Text = sChatControlPaneCaption;
        }

        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Disposes the bar items of the given links, including those of sub menus.
        /// </summary>
        /// <param name="subItem">The links whose items are disposed.</param>
        //------------------------------------------------------------------------------------------------------------------
        private void DisposeBarItems(BarItemLinkCollection subItem)
        {
            // Items are collected in a first pass and disposed in a second, so the links
            // collection is not changed while the foreach walks it.
            List<BarItem> barItems = new List<BarItem>();
            foreach (BarItemLink link in subItem)
            {
                // Sub menus are handled depth first: their children are disposed before the sub
                // item itself is added to this list.
                if (link.Item is BarSubItem)
                {
                    DisposeBarItems(((BarSubItem)link.Item).ItemLinks);
                }
                barItems.Add(link.Item);
            }

            foreach (BarItem item in barItems)
            {
                // Tag is cleared before Dispose, so the item no longer refers to the chat or other
                // object it held.
                item.Tag = null;
                item.Dispose();
            }
            barItems.Clear();
        }

        private void LoadBrowserHTML(WebBrowser browser, string sHTML)
        {
            // The browser is cleared and styled with the options' CSS first. If no document or
            // body is available, the HTML is not written; Logout passes "" to leave a blank styled
            // page.
            HtmlDocument doc = Helpers.ClearBrowserAndSetStyles(browser, m_Options.CssURL);
            if (null != doc && null != doc.Body)
            {
                doc.Body.InnerHtml = sHTML;
            }
        }

        // empties the page details and the chat history of the previously selected session
        private void ClearSessionDetails(object reason)
        {
            m_PageDetailsTable.Rows.Clear();
            LoadChatHistory(null);
        }

        // the Visitor Info panel: geo location (when location is one), IP, session and browser details, the first page's referrer
        private void UpdateVisitorInfo(string sTimeOnSite, string sIdleTime, string sCurrentPage, string sPagesVisited, string sScreenResolution,
            string sSite, string sHostName, string sChat, string sPreviousChats, string sChatInvites, string sIPAddress, string sOS,
            string sBrowser, string sUserAgent, string sPreviousVisits, object location)
        {
            // A location that is not a GeoLocation, including null or Logout's bool, gives nine
            // nulls, which end up as empty cells.
            FenvaLio.SightMax.GeoLocator.GeoLocation geo = location as FenvaLio.SightMax.GeoLocator.GeoLocation;
            object[] geoValues = (null == geo) ? new object[9]
                : new object[] { geo.City, geo.Region, geo.Country, geo.PostalCode, geo.Longitude, geo.Latitude, geo.AreaCode, geo.Organization, geo.ISP };
            // The referrer comes from the first page of the session in the selected grid row, not
            // from the arguments; a null referrer string is parsed as empty.
            GuiVisitorAgentSession session = (null == SelectedXDataRow) ? null : SelectedXDataRow.Tag as GuiVisitorAgentSession;
            FenvaLio.SightMax.Data.Referrer.HttpReferrerDetails referrer = (null == session || null == session.FirstPage) ? null
                : new FenvaLio.SightMax.Data.Referrer.HttpReferrerDetails(m_KnownSearchEngines, session.FirstPage.SharedData.Referrer ?? "");
            // The order must match the rows of the table in grdCntlVisitorInfo.Tag: entry i goes
            // to row i, column 2, across 29 entries. The last entry turns a query string such as
            // a=1&b=2 into a=1, b=2.
            object[] values = {
                geoValues[0], geoValues[1], geoValues[2], geoValues[3], geoValues[4], geoValues[5], geoValues[6], geoValues[7],
                sHostName, sIPAddress, geoValues[8], sSite, sTimeOnSite, sIdleTime, sPreviousVisits, sCurrentPage, sPagesVisited,
                sChat, sPreviousChats, sChatInvites, sOS, sBrowser, sUserAgent, sScreenResolution,
                (null != referrer && referrer.ImageIndex > -1) ? "Logo" : "No Logo Available",
                (null == referrer) ? null : referrer.Referrer,
                (null == referrer) ? null : referrer.SearchKeywords,
                (null == referrer) ? null : referrer.QueryString,
                (null == referrer || null == referrer.QueryString) ? null : referrer.QueryString.Replace("&", ", ") };

            System.Data.DataTable dt = (System.Data.DataTable)grdCntlVisitorInfo.Tag;
            for (int i = 0; i < values.Length; i++)
            {
                string sValue = (null == values[i]) ? "" : values[i].ToString();
                // A cell is written only when its text changes, so unchanged values do not touch
                // the table.
                if (sValue != dt.Rows[i][2].ToString())
                {
                    dt.Rows[i][2] = sValue;
                }
            }
        }

        // the chat's responses are read: its entries leave the Respond button's menu
        private void RemoveChatResponsesFromButton(GuiChat chat)
        {
            // Matching links are gathered first and removed afterwards, so the menu's link
            // collection is not changed while the foreach walks it.
            List<BarItemLink> links = new List<BarItemLink>();
            foreach (BarItemLink link in m_RespondCTX.ItemLinks)
            {
                if (link.Item.Tag == chat)
                {
                    links.Add(link);
                }
            }
            foreach (BarItemLink link in links)
            {
                m_RespondCTX.RemoveLink(link);
                link.Item.Dispose();
            }
            // The Respond button stays enabled only while entries for other chats remain.
            m_btnRespondToSegment.Enabled = m_RespondCTX.ItemLinks.Count > 0;
        }

        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// This will focus the grid row of the given session.
        /// </summary>
        /// <param name="session">The session whose row is focused.</param>
        //------------------------------------------------------------------------------------------------------------------
        private void SelectSession(GuiVisitorAgentSession session)
        {
            // Rows are matched by reference on their Tag and the first match wins; when the
            // session has no row, the focus is left as it is.
            XDataRow dr = null;
            foreach (XDataRow xdr in m_SessionsDT.Rows)
            {
                if (xdr.Tag == session)
                {
                    dr = xdr;
                    break;
                }
            }

            if (null != dr)
            {
                m_VisitorGridView.FocusedRowHandle = FindRowHandleByDataRow(m_VisitorGridView, dr);
            }
        }
        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// This will switch the displayed chat.
        /// </summary>
        /// <param name="tn">The chat or chat request to show.</param>
        //------------------------------------------------------------------------------------------------------------------
        private void SelectChatRequestOrChatNode(object tn)
        {
            // Focuses the rows for the item, then brings the chat panel forward, puts focus in the
            // chat control and shows the application window.
            SetFocusedRows(tn);
            dockManager1.ActivePanel = this.m_ChatDockItemContainerItem;
            m_ChatCtrl.SetChatFocus();
            ShowApp();
        }

        /// <summary>
        /// Will return the SiteID of the selected Chat TreeView Node
        /// </summary>
        /// <returns>-1 if no node is selected, otherwise the Site ID.</returns>
        private int GetSelectedChatTVNodeSiteIDContext()
        {
            // -1 stands for no selection; every selected node must carry one of the three tag
            // types handled below.
            int siteIdContext = -1;

            if (null != m_tvChats.SelectedNode)
            {
                if (m_tvChats.SelectedNode.Tag is GuiWebsite)
                {
                    siteIdContext = ((GuiWebsite)m_tvChats.SelectedNode.Tag).SharedData.DataBaseID;
                }
                else if (m_tvChats.SelectedNode.Tag is GuiOperatorAgent)
                {
                    // An operator node takes its site from the node that GetParentByDepth returns
                    // for Level - 1; that node's tag is cast to GuiCallQueue.
                    siteIdContext = ((GuiCallQueue)m_tvChats.SelectedNode.GetParentByDepth(m_tvChats.SelectedNode.Level - 1).Tag).Website.SharedData.DataBaseID;
                }
                else if (m_tvChats.SelectedNode.Tag is GuiCallQueue)
                {
                    siteIdContext = ((GuiCallQueue)m_tvChats.SelectedNode.Tag).Website.SharedData.DataBaseID;
                }
                else
                {
                    // Any other tag, including null, throws, so a selected but unrecognized node
                    // never yields -1.
                    throw new Exception("Unknown tag type:" + (null == m_tvChats.SelectedNode.Tag ? "NULL" : m_tvChats.SelectedNode.Tag.ToString()));
                }
            }

            return siteIdContext;
        }

        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// When selecting the site
        /// </summary>
        //------------------------------------------------------------------------------------------------------------------
        private void AddOrRemoveVisitorsFromDueToSiteSelection()
        {
            // The result is null when the selected node's tag is not a website, as with the two
            // top nodes added in Login.
            GuiWebsite gws = (null == m_tvSites.SelectedNode) ? null : m_tvSites.SelectedNode.Tag as GuiWebsite;

            // BeginDataUpdate and EndDataUpdate bracket the rebuild so the grid refreshes once
            // rather than once per row.
            m_VisitorGridView.BeginDataUpdate();
            m_SessionsDT.Rows.Clear();
            foreach (GuiVisitorAgent gva in m_GuiData.Visitors.Values)
            {
                foreach (GuiVisitorAgentSession session in gva.Sessions.Values)
                {
                    // Timed-out sessions are left out whatever node is selected.
                    if (false == session.SharedData.IsTimedOut)
                    {
                        XDataRow xr = CreateSessionForLV(session);
                        // Column 3 status: an open request takes priority over a chat. A chat is
                        // labelled by its state, and any state other than waiting or waiting for
                        // transfer counts as ended. A request that has ended with no chat is
                        // marked as timed out.
                        if (null != session.ChatRequest && false == session.ChatRequest.SharedData.Ended)
                        {
                            xr[3] = "Chat Request: " + session.ChatRequest.SharedData.Name;
                        }
                        else if (null != session.Chat)
                        {
                            if (ChatState.Waiting == session.Chat.SharedData.State)
                            {
                                xr[3] = "In Chat: " + session.Chat.FullyFormattedName;
                            }
                            else if (ChatState.WaitingForTransfer == session.Chat.SharedData.State)
                            {
                                xr[3] = "Transfer Request: " + session.Chat.FullyFormattedName;
                            }
                            else
                            {
                                xr[3] = "Ended Chat: " + session.Chat.FullyFormattedName;
                            }
                        }
                        else if (null != session.ChatRequest)
                        {
                            xr[3] = "Ended Chat: " + session.ChatRequest.SharedData.Name + " (timed out)";
                        }

                        if (!session.ReferredVisitor)
                        {
                            xr[0] = session.Website.SharedData.Name;
                        }
                        else
                        {
                            xr[0] = "Referred: " + session.Website.SharedData.Name;
                        }

                        xr[2] = session.Visitor.SharedData.BrowserCapabilities.Browser;

                        // A site node shows only that site's sessions, matched by database ID. The
                        // my-chats node shows sessions whose chat the operator is in or took part
                        // in. Any other node shows all sessions.
                        if (null != gws)
                        {
                            if (session.Website.SharedData.DataBaseID == gws.SharedData.DataBaseID)
                            {
                                m_SessionsDT.Rows.Add(xr);
                            }
                        }
                        else if (m_tvSites.SelectedNode.Text == S_MyChatsNodeText)
                        {
                            if ((null != session.Chat && session.Chat.IsParticipating(m_GuiData.AccountData.Me))
                                || (null != session.Chat && session.Chat.DidIParticipate))
                            {
                                m_SessionsDT.Rows.Add(xr);
                            }
                        }
                        else
                        {
                            m_SessionsDT.Rows.Add(xr);
                        }
                    }
                }
            }

            m_VisitorGridView.EndDataUpdate();

            // Details of the previous selection are cleared, since its row may no longer be in the
            // table.
            ClearSessionDetails(null);
        }

        //------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Opens the Operator Quickstart Guide.
        /// </summary>
        //------------------------------------------------------------------------------------------------------------------
        private void OpenOperatorQuickstartGuide()
        {
            // Does nothing while any of the three tracked modifier-key flags is set.
            if (m_bCtrlKeyDown || m_bAtlKeyDown || m_bShiftKeyDown)
            {
                return;
            }

            string sErrMsg = null;
            string sErrDebugMsg = null;
            string sFileName = "OperatorQuickstart.htm";
            // The guide is looked for in a Readme folder under the application base directory.
            // Process.Start opens it with the shell's default handler for the file.
            string sHelpFile = AppDomain.CurrentDomain.BaseDirectory + @"Readme\" + sFileName;
            try
            {
                System.Diagnostics.Process.Start(sHelpFile, @"");
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                TraceGui(ex.ToString());
                // Native error code 2 is treated as a missing file, and the message shows the full
                // path; other Win32 errors get the generic text.
                if (2 == ex.NativeErrorCode)
                {
                    sErrMsg = "Unable to find Operator Quickstart Guide:\r\n\r\n" + sHelpFile;
                }
                else
                {
                    sErrMsg = "Error opening Operator Quickstart Guide.";
                }
                sErrDebugMsg = ex.ToString();
            }
            catch (Exception ex)
            {
                TraceGui(ex.ToString());
                sErrMsg = "Error opening Operator Quickstart Guide.";
                sErrDebugMsg = ex.ToString();
            }
            finally
            {
                // The event-log entry and the message box appear only when one of the catch blocks
                // set a message.
                if (null != sErrMsg)
                {
                    SmartEventLog.WriteEntryForOperatorGui(sErrMsg + "\r\n\r\n" + sErrDebugMsg, EventLogEntryType.Error, EventIdTypeForOperatorGui.UnableToDisplayErrorFile);
                    MessageBox.Show(sErrMsg, "Help Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }
    }
}

/*
 * Handles the menu, ribbon, balloon and context-menu clicks of the main form. Each handler works
 * out its target object from the sender or the clicked item's Tag, and most wrap the work in
 * try/catch and send any exception to TraceGui. Most of the work goes to m_GuiData, which talks to
 * the server and returns a ChatSegmentSharedData. Private helpers such as JoinChat, LeaveChat and
 * the transfer methods then pass that segment on to the tree, grids and chat control, in that
 * order. Handlers come in pairs: one takes ItemClickEventArgs from XtraBars items, and one takes
 * EventArgs from DXMenuItem context menus, where the Tag sits on the sender.
 */
using FenvaLio.SightMax.OperatorGUIv3.AV;
using FenvaLio.SightMax.OperatorGUIv3.AV.TaskBarNotifier;
using System;
using System.Drawing;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Windows.Forms;

using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.About;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;


using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;

using Telerik.WinControls.UI;

using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;

using System.Web;

using System.IO.Compression;

using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.Net.Security;



 namespace FenvaLio.SightMax.OperatorGUIv3
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
        #region GUI Event Handler
        #region Menu Events
        /// <summary>
        /// Handle the balloon goto call queue item click event - taskbarnotofier version
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGotoCallQueue(Object sender, EventArgs e)
        {
            // A cast that fails here, or a Tag that is not a tree node, ends up in the catch block
            // and is only traced.
            try
            {
                // The notifier's Tag holds the RadTreeNode of the call queue that raised the
                // balloon.
                TaskbarNotifier tn = (TaskbarNotifier)sender;
                RadTreeNode tvn = (RadTreeNode)tn.Tag;

                // The window is restored first so that the focus and selection below happen on a
                // visible form.
                ShowApp();

                m_tvChats.Focus();
                m_tvChats.SelectedNode = tvn;
                // Selecting the node and then scrolling to it leaves the queue highlighted and on
                // screen.
                m_tvChats.BringIntoView(tvn);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }


        
        #region chat request balloon events
        /// <summary>
        /// Handle the balloon goto chat request item click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGotoChatRequest(Object sender, EventArgs e)
        {
            try
            {
                TaskbarNotifier tn = (TaskbarNotifier)sender;
                ShowApp();
                // The balloon Tag holds the chat request the notification was raised for, and it
                // may be null.
                GuiChatRequest cr = (GuiChatRequest)tn.Tag;

                // The request is selected only while the logged-in operator has no active chat, so
                // a balloon click never moves focus away from a running conversation; with one or
                // more active chats, the app is only shown.
                if (cr != null && m_GuiData.GetActiveChatCount(m_GuiData.AccountData.Me) < 1)
                {
                    SelectChatRequestOrChatNode(cr);
                }

            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Handle the balloon goto chat item click event - taskbarnotofier version
        /// This method is shared with the RibbonControl goto item click, the Taskbar button,
        /// the DevEx Goto chat dropdown item click, and the treeview gotochat dropdown item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGotoChat(Object sender, EventArgs e)
        {
            try
            {
                // Each sender type carries its target in a different place, so tag stays null for
                // any other sender, and that case is logged below.
                object tag = null;
                ShowApp();

                if (sender is TaskbarNotifier)
                {
                    TaskbarNotifier tn = sender as TaskbarNotifier;
                    // Balloon notifiers carry the chat's tree node rather than the GuiChat itself;
                    // SelectChatRequestOrChatNode receives whichever of the two arrives.
                    tag = (RadTreeNode)tn.Tag;
                }
                else if (sender is BarButtonItem)
                {
                    BarButtonItem barButton = sender as BarButtonItem;
                    tag = (GuiChat)barButton.Tag;
                }
                else if (sender is RibbonBarManager)
                {
                    // For the ribbon manager, the chat comes from the ribbon control's own Tag,
                    // not from the sender.
                    tag = (GuiChat)ribbonControl1.Tag;
                }
                else if (sender is SimpleButton)
                {
                    SimpleButton cannedResponse = sender as SimpleButton;
                    // A SimpleButton sender is expected to carry a tree node in its Tag, like the
                    // balloon case.
                    tag = (RadTreeNode)cannedResponse.Tag;
                }

                if (tag != null)
                {
                    SelectChatRequestOrChatNode(tag);
                }
                else
                {
                    // A null tag, whether set that way or left by an unknown sender, is not an
                    // error to the user; only the sender's type is traced.
                    TraceGui("OnGotoChat() - Error: The sender's tag was not the correct type: " + sender.GetType().ToString());
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }


        /// <summary>
        /// Transfers started from a bar item. A Tag of fewer than three elements means a direct
        /// transfer: element 0 is the chat and element 1 is the operator. Otherwise it is a queue
        /// transfer that reads chat, site id, queue id and the skip-survey flag from elements 0 to
        /// 3.
        /// </summary>
        private void OnRequestTransfer(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Every element is cast to the type its position requires, so a Tag built in a
                // different order throws and is traced.
                object[] transferTag = (object[])e.Item.Tag;

                if (transferTag.Length < 3)
                {
                    GuiOperatorAgent goa = (GuiOperatorAgent)transferTag[1];
                    RequestTransferChat((GuiChat)transferTag[0], goa);
                }
                else
                {
                    // skill transfer
                    RequestQueueTransfer((GuiChat)transferTag[0], (int)transferTag[1], (int)transferTag[2], (bool)transferTag[3]);
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Context-menu version of the bar-item handler above: the same Tag layout, read from the
        /// DXMenuItem that raised the click.
        /// </summary>
        private void OnRequestTransfer(Object sender, System.EventArgs e)
        {
            try
            {
                DXMenuItem mi = sender as DXMenuItem;

                object[] transferTag = (object[])mi.Tag;

                if (transferTag.Length < 3)
                {
                    GuiOperatorAgent goa = (GuiOperatorAgent)transferTag[1];

                    RequestTransferChat((GuiChat)transferTag[0], goa);
                }
                else
                {
                    // skill transfer
                    RequestQueueTransfer((GuiChat)transferTag[0], (int)transferTag[1],(int)transferTag[2], (bool)transferTag[3]);
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Request a queue transfer
        /// </summary>
        /// <param name="guiChat">active chat</param>
        /// <param name="siteID">id of the site to transfer to</param>
        /// <param name="queueID">id of the queue to transfer to</param>
        /// <param name="skipPreChat">whether to skip the visitor survey on this queue at the new site</param>
        private void RequestQueueTransfer(GuiChat guiChat, int siteID, int queueID, bool skipPreChat)
        {
            // Builds the query string that is sent to the chat as a URL segment. For account
            // database id 5, site 2 and queue 7 with skipPreChat false, the result is
            // "accountID=5&siteID=2&queueID=7". With skipPreChat true and a visitor named "Ann
            // Lee", "&skipSurvey=yes&ChatName=Ann%20Lee" is added. A null name becomes an empty
            // ChatName value.
            string strFinalUrl =
                String.Format(
                    "accountID={0}&siteID={1}&queueID={2}{3}",
                    guiChat.CallQueue.Website.AccountData.SharedData.DataBaseID,
                    siteID,
                    queueID,
                    ((skipPreChat) ? "&skipSurvey=yes&ChatName=" + Uri.EscapeDataString(guiChat.SharedData.Name ?? "") : ""));

            // The URL is sent as a Data-type segment with null as the second argument; the
            // server's returned segment is what gets recorded.
            ChatSegmentSharedData csSharedData = 
                m_GuiData.SendUrlSegment(guiChat, null, strFinalUrl, (int) ChatSS.TypeID.Data);

            // Adding the returned segment keeps the chat's local segment list in step with what
            // was sent to the server.
            guiChat.Segments.Add(csSharedData);
        }

        private void OnAcceptTransfer(Object sender, ItemClickEventArgs e)
        {
            try
            {
                // Bar items for transfer actions carry the GuiChat directly in their Tag.
                GuiChat gc = (GuiChat)e.Item.Tag;
                
                // Any failure in the server call or the view updates inside AcceptTransfer is
                // caught and traced by this handler.
                AcceptTransfer(gc);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnAcceptTransfer(Object sender, System.EventArgs e)
        {
            try
            {
                // The context-menu item itself carries the chat; if the sender is not a
                // DXMenuItem, the null reference is caught and traced.
                DXMenuItem addItem = sender as DXMenuItem;

                GuiChat gc = (GuiChat)addItem.Tag;

                AcceptTransfer(gc);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnRejectTransfer(Object sender, ItemClickEventArgs e)
        {
            try
            {
                // Same Tag layout as the accept handler; the rejection is then applied through
                // RejectTransfer.
                GuiChat gc = (GuiChat)e.Item.Tag;

                RejectTransfer(gc);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnRejectTransfer(Object sender, System.EventArgs e)
        {
            try
            {
                // Context-menu form of the reject action, reading the chat from the clicked item.
                DXMenuItem addItem = sender as DXMenuItem;

                GuiChat gc = (GuiChat)addItem.Tag;

                RejectTransfer(gc);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnWithdrawTransferRequest(Object sender, ItemClickEventArgs e)
        {
            try
            {
                // Withdraws this operator's own pending transfer request for the tagged chat.
                GuiChat gc = (GuiChat)e.Item.Tag;

                WithdrawTransferRequest(gc);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }


        private void OnWithdrawTransferRequest(Object sender, System.EventArgs e)
        {
            try
            {
                // Context-menu form of the withdraw action, reading the chat from the clicked
                // item.
                DXMenuItem addItem = sender as DXMenuItem;

                GuiChat gc = (GuiChat)addItem.Tag;

                WithdrawTransferRequest(gc);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        #endregion

        #region UI Factories
        #region DevEx

        #region visitorGridView
        /// <summary>
        /// Builds a ribbon or popup button for one operator. The caption offers a live IM when the
        /// operator is online and the IM history otherwise. Both cases lead to OnStartIM, which
        /// reads the operator back from the Tag.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem MakeOperatorIMMenuItem(GuiOperatorAgent op)
        {
            DevExpress.XtraBars.BarButtonItem btn = new DevExpress.XtraBars.BarButtonItem();
            string caption;
            if (op.Online)
            {
                // The caption joins the text and the name as they are, so the two spaces before
                // the name appear in the menu.
                caption= "Send an IM to  " + op.SharedData.Name;
            }
            else
            {
                caption = "Get IM history with " + op.SharedData.Name;
            }
            btn.Caption = caption;

            // The handler is attached before the Tag is set, but nothing reads the Tag until a
            // click, so the order has no effect.
            btn.ItemClick += new ItemClickEventHandler(OnStartIM);
            btn.Tag = op;

            return btn;
        }
        private void OnStartIM(Object sender, ItemClickEventArgs e)
        {
            try
            {
                // The "as" cast gives null for any other Tag type, and StartIM then fails on the
                // null operator; the catch block traces that failure.
                GuiOperatorAgent op = e.Item.Tag as GuiOperatorAgent;

                StartIM(op);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnSelectSession(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }
        #endregion

        #region shared browser processing
        /// <summary>
        /// Each completed page load has a new HtmlDocument, so the click handler has to be attached
        /// again for every document.
        /// </summary>
        private void m_CoBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser url = sender as WebBrowser;
            // The handler is attached to the document, not to the WebBrowser, so it only covers
            // the page just loaded.
            url.Document.Click += new System.Windows.Forms.HtmlElementEventHandler(this.Document_Click);
        }

        private void Document_Click(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            // Setting ReturnValue to false cancels the click's default action, so links in the
            // co-browsed page do not navigate or act in the operator's view.
            e.ReturnValue = false;
        }
        #endregion

        #region main menuitems
        /// <summary>
        /// One menu item toggles the connection: it logs out when LoggedIn is true and logs in
        /// otherwise.
        /// </summary>
        private void OnServerConnection(object sender, ItemClickEventArgs e)
        {
            if (LoggedIn)
            {
                LogoutDelegate logout = new LogoutDelegate(Logout);
                // Invoke runs Logout on the form's UI thread and waits until it finishes.
                this.Invoke(logout);
            }
            else
            {
                LoginDelegate login = new LoginDelegate(Login);
                // Invoke runs Login the same way, synchronously on the UI thread.
                this.Invoke(login);
            }
        }

        private void OnSetOptions(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The options object is passed by reference, so the dialog can replace m_Options
                // itself, not only change its members.
                GuiOptionsDlg optionsDlg = new GuiOptionsDlg(ref m_Options, Icon);

                // Closing the dialog is handled by dlg_FormClosing, and the dialog's reset-layout
                // button is wired to this form, so the reset works while the modal dialog is open.
                optionsDlg.FormClosing += new System.Windows.Forms.FormClosingEventHandler(dlg_FormClosing);
                optionsDlg.m_ResetLayoutButton.Click += new EventHandler(m_ResetLayoutButton_Click);
                // The default language is taken from the logged-in operator, so this handler needs
                // a logged-in operator; otherwise the exception is traced and the dialog does not
                // open.
                optionsDlg.DefaultLanguage = m_GuiData.LoggedInOperator.SharedData.DefaultLanguage;

                optionsDlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Asks for confirmation, then reloads the default layouts of the canned response grid,
        /// dock manager, visitor grid, my-chats grid and filtered-chats grid. The XML files are
        /// read from the Default folder under the application directory.
        /// </summary>
        private void m_ResetLayoutButton_Click(object sender, EventArgs e)
        {
            // Layout is suspended around the whole operation, and resumed on both answers, so the
            // five restores are applied without relayout between them.
            this.SuspendLayout();

            DialogResult confirmReset = MessageBox.Show("This will reset your Operator layout", "Warning!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (confirmReset == DialogResult.Yes)
            {
                //Try load xml files to restore the layout
                try
                {
                    // The restores run in sequence inside one try block. If one file fails, the
                    // earlier layouts stay restored, the later ones are skipped, and nothing is
                    // reported.
                    m_CannedRespView.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + @"Default\CannedGrid.xml");
                    dockManager1.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + @"Default\Layout.xml");
                    m_VisitorGridView.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + @"Default\Grid.xml");
                    m_myChatsGV.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + @"Default\MyChatGrid.xml");
                    m_filteredChatsGV.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + @"Default\FilteredChatGrid.xml");
                }
                catch
                { }

            }
            
            this.ResumeLayout();
        }

        private void OnOperatorQuickstartGuide(object sender, ItemClickEventArgs e)
        {
            try
            {
                OpenOperatorQuickstartGuide();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnViewIconList(object sender, ItemClickEventArgs e)
        {
            try
            {
                ViewIconList();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnAboutSightMax(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The remoting URL is passed only when logged in; otherwise the About form gets
                // null.
                string strUrl = null;

                if (LoggedIn)
                {
                    strUrl = m_GuiData.RemotingUrl;
                }

                // Only one About box is kept. A closed or hidden one is replaced by a new form,
                // and a visible one is only brought into focus.
                if ( m_AboutBox == null ||  m_AboutBox.Visible == false )
                {
                    m_AboutBox = new AboutForm(strUrl, Icon, m_GuiData.WhiteBoxVersionImage);
                    m_AboutBox.Show();
                }
                else
                {
                    m_AboutBox.Focus();
                }

            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnExitApp(object sender, ItemClickEventArgs e)
        {
            // A hidden main window is shown before closing, so Close always runs on a visible
            // form.
            if (!this.Visible)
            {
                ShowApp();
            }
            Close();
        }

        private void OnChangePassword(Object sender, ItemClickEventArgs e)
        {
            try
            {
                // The dialog receives m_GuiData and the form icon. Its result is read but not
                // used, so nothing here changes after it closes.
                ChangePasswordForm cp_Form = new ChangePasswordForm(m_GuiData, Icon);

                DialogResult res = cp_Form.ShowDialog();
            }
            catch (System.Exception ex)
            {
                // This handler writes to Trace directly, so its messages lack the "GUI - " prefix
                // that TraceGui adds.
                Trace.WriteLine(ex.ToString());
            }
        }


        private void OnShowChatHistoryDlg(Object sender, ItemClickEventArgs e)
        {
            try
            {

                // Chat history needs the server, so when not logged in only an error box is shown.
                if (LoggedIn)
                {
                    // Only one history dialog is kept. It is created on first use, shown again if
                    // hidden, and focused if already visible.
                    if (m_ChatHistoryDlg == null)
                    {
                        // The close callback clears m_ChatHistoryDlg, so the next request after
                        // the dialog closes creates a new one.
                        m_ChatHistoryDlg = new ChatHistoryDlg(m_GuiData, new EventHandler(OnCloseChatHistoryDlg), Icon);
                        m_ChatHistoryDlg.Show(this);
                    }
                    else if (!m_ChatHistoryDlg.Visible)
                    {
                        m_ChatHistoryDlg.Show(this);
                    }
                    else
                    {
                        m_ChatHistoryDlg.Focus();
                    }
                }
                else
                {
                    MessageBox.Show("Unable to get chat history unless logged in to SightMax", "Error opening chat history", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }

        private void OnCloseChatHistoryDlg(object sender, EventArgs e)
        {
            try
            {
                // Dropping the reference makes OnShowChatHistoryDlg build a new dialog next time
                // instead of showing a closed one.
                m_ChatHistoryDlg = null;
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnReportDlg(Object sender, ItemClickEventArgs e)
        {
            // BeginInvoke queues StartReportProcess on the UI thread and returns at once, so
            // report processing starts only after this click handler has finished.
            this.BeginInvoke(new ProcessReports(StartReportProcess));
        }

        #region docking window event handlers
        /// <summary>
        /// Toggles the dock panel whose Name equals the clicked item's Tag text. Auto-hidden or
        /// hidden panels become visible, and visible ones become hidden.
        /// </summary>
        private void onShowHideWindow(object sender, ItemClickEventArgs e)
        {
            foreach (DockPanel cp in dockManager1.Panels)
            {
                if (cp.Name == e.Item.Tag.ToString())
                {
                    if (cp.Visibility == DockVisibility.AutoHide || cp.Visibility == DockVisibility.Hidden)
                    {
                        cp.Visibility = DockVisibility.Visible;
                        // When a tabbed panel is shown, its parent container takes the panel's
                        // title, and the tabs go on the side the panel is docked to, with Top for
                        // any dock style other than Right or Left.
                        if (cp.Tabbed)
                        {
                            cp.ParentPanel.Text = cp.Text;
                            if (cp.Dock == DockingStyle.Right)
                            { cp.TabsPosition = TabsPosition.Right; }
                            else if (cp.Dock == DockingStyle.Left)
                            { cp.TabsPosition = TabsPosition.Left; }
                            else
                            { cp.TabsPosition = TabsPosition.Top; }
                        }
                    }
                    else
                    {
                        cp.Visibility = DockVisibility.Hidden;

                    }
                }
            }


        }
        #endregion

        #endregion

        private void OnHideApp(object sender, ItemClickEventArgs e)
        {
            try
            {
                HideApp();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }

        #region visitor grid invite

        /// <summary>
        /// Open the Text Invite Dlg
        /// Create a text invite
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextInviteSessionToChat(object sender, ItemClickEventArgs e)
        {
            TextInviteDlg tid = new TextInviteDlg();


            DialogResult result = tid.ShowDialog();

            if (result == DialogResult.OK)
            {
                // This overload has no try/catch, and it takes the session from the focused
                // visitor row, so a dialog confirmed with no focused row fails here.
                GuiVisitorAgentSession gvas = (GuiVisitorAgentSession)SelectedXDataRow.Tag;

                bool otherOps;
                // On failure, otherOps tells the two cases apart. True means the server is still
                // waiting on an earlier invite to this visitor; false means another operator's
                // invite was accepted first.
                bool success = m_GuiData.TextInviteSessionToChat(gvas, out otherOps, tid.InviteText);

                if (success)
                {
                    // The row is checked again before the grid is written, because it may no
                    // longer be selected after the server call.
                    if (m_VisitorGridView.SelectedRowsCount > 0)
                    {
                        // The invite kind is stored both on the form and on the session, so later
                        // code can tell text invites from standard ones.
                        isTextInvite = true;
                        gvas.SharedData.LastInviteIsTextInvite = true;

                        // The Message column shows the inviting prefix plus the host name worked
                        // out from the session and this operator's name.
                        SelectedXDataRow[(int)SightMaxIndex.Message] = S_sInviting + UIFormatting.DisplayedHostName(gvas, m_GuiData.LoggedInOperator.SharedData.Name);
                    }
                }
                else
                {
                    if (otherOps)
                    {
                        MessageBox.Show("The server is still waiting for the visitor to receive a previous invite to chat.", "Invite Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        TraceGui("OnInviteSessionToChat() - Another operator sent an invite and beat me to the punch!");
                    }
                }
            }
        }


        private void OnInviteSessionToChat(object sender, ItemClickEventArgs e)
        {
            try
            {
                // With no selected rows there is no session to invite, so the handler returns
                // before any server call.
                if (m_VisitorGridView.SelectedRowsCount < 1)
                { return; }

                GuiVisitorAgentSession gvas = (GuiVisitorAgentSession)SelectedXDataRow.Tag;

                bool otherOps;
                // A standard invite carries no text; otherOps has the same meaning as in the
                // text-invite path.
                bool success = m_GuiData.InviteSessionToChat(gvas, out otherOps);

                if (success)
                {
                    if (m_VisitorGridView.SelectedRowsCount > 0)
                    {
                        // Records that the last invite was a standard one, undoing any earlier
                        // text-invite mark on this session.
                        isTextInvite = false;
                        gvas.SharedData.LastInviteIsTextInvite = false;

                        SelectedXDataRow[(int)SightMaxIndex.Message] = S_sInviting + UIFormatting.DisplayedHostName(gvas, m_GuiData.LoggedInOperator.SharedData.Name);
                    }
                }
                else
                {
                    if (otherOps)
                    {
                        MessageBox.Show("The server is still waiting for the visitor to receive a previous invite to chat.", "Invite Status", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    else
                    {
                        TraceGui("OnInviteSessionToChat() - Another operator sent an invite and beat me to the punch!");
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }


        /// <summary>
        /// Context-menu form of the text invite. The session to invite comes from the menu item's
        /// Tag, but the marking and Message text go to the session of the focused grid row.
        /// </summary>
        private void OnTextInviteSessionToChat(Object sender, System.EventArgs e)
        {
            TextInviteDlg tid = new TextInviteDlg();

            DialogResult result = tid.ShowDialog();

            if (result == DialogResult.OK)
            {
                DXMenuItem addItem = sender as DXMenuItem;

                GuiVisitorAgentSession gvas = (GuiVisitorAgentSession)addItem.Tag;

                bool otherOps;
                bool success = m_GuiData.TextInviteSessionToChat(gvas, out otherOps, tid.InviteText);

                if (success)
                {
                    if (m_VisitorGridView.SelectedRowsCount > 0)
                    {
                        isTextInvite = true;

                        // The flag and the row text are applied to the focused row's session,
                        // which may differ from the invited session in gvas.
                        GuiVisitorAgentSession gvas2 = (GuiVisitorAgentSession)SelectedXDataRow.Tag;
                        gvas2.SharedData.LastInviteIsTextInvite = true;

                        SelectedXDataRow[(int)SightMaxIndex.Message] = S_sInviting + UIFormatting.DisplayedHostName(gvas2, m_GuiData.LoggedInOperator.SharedData.Name);
                    }
                }
                else
                {
                    if (otherOps)
                    {
                        MessageBox.Show("The server is still waiting for the visitor to receive a previous invite to chat.", "Invite Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        TraceGui("OnInviteSessionToChat() - Another operator sent an invite and beat me to the punch!");
                    }
                }
            }
        }

        private void OnInviteSessionToChat(Object sender, System.EventArgs e)
        {
            try
            {
                DXMenuItem addItem = sender as DXMenuItem;

                // The invited session comes from the context-menu item's Tag.
                GuiVisitorAgentSession gvas = (GuiVisitorAgentSession)addItem.Tag;

                bool otherOps;
                bool success = m_GuiData.InviteSessionToChat(gvas, out otherOps);

                if (success)
                {
                    if (m_VisitorGridView.SelectedRowsCount > 0)
                    {
                        isTextInvite = false;

                        // As in the text variant, the row update uses the focused row's session
                        // rather than the invited one.
                        GuiVisitorAgentSession gvas2 = (GuiVisitorAgentSession)SelectedXDataRow.Tag;
                        gvas2.SharedData.LastInviteIsTextInvite = false;

                        SelectedXDataRow[(int)SightMaxIndex.Message] = S_sInviting + UIFormatting.DisplayedHostName(gvas2, m_GuiData.LoggedInOperator.SharedData.Name);
                    }
                }
                else
                {
                    if (otherOps)
                    {
                        MessageBox.Show("The server is still waiting for the visitor to receive a previous invite to chat.", "Invite Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        TraceGui("OnInviteSessionToChat() - Another operator sent an invite and beat me to the punch!");
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }


        private void OnBanVisitor(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The Tag holds the visitor agent, not a session, because the ban applies to the
                // visitor as a whole.
                GuiVisitorAgent gva = (GuiVisitorAgent)e.Item.Tag;
                m_GuiData.BanVisitor(gva);


                if (m_VisitorGridView.SelectedRowsCount > 0)
                {
                    GuiVisitorAgentSession gvas = SelectedXDataRow.Tag as GuiVisitorAgentSession;

                    // A null operator name goes to DisplayedHostName, so the banned prefix is
                    // followed by the host name alone.
                    SelectedXDataRow[(int)SightMaxIndex.Message] = S_sInviteBanned + UIFormatting.DisplayedHostName(gvas, null);
                }

            }
            catch (System.Exception ex)
            {
                // Errors from banning go to Trace directly, without the GUI prefix.
                Trace.WriteLine(ex.ToString());
            }
        }

        private void OnBanVisitor(Object sender, System.EventArgs e)
        {
            try
            {
                DXMenuItem addItem = sender as DXMenuItem;

                // The context-menu version reads the visitor agent from the clicked item.
                GuiVisitorAgent gva = (GuiVisitorAgent)addItem.Tag;
                m_GuiData.BanVisitor(gva);

                if (m_VisitorGridView.SelectedRowsCount > 0)
                {
                    GuiVisitorAgentSession gvas = SelectedXDataRow.Tag as GuiVisitorAgentSession;

                    SelectedXDataRow[(int)SightMaxIndex.Message] = S_sInviteBanned + UIFormatting.DisplayedHostName(gvas, null);
                }

            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }


        private void OnRelaseBan(object sender, ItemClickEventArgs e)
        {
            try
            {
                GuiVisitorAgent gva = (GuiVisitorAgent)e.Item.Tag;
                // After the ban is lifted on the server, the row's Message text becomes the host
                // name with no prefix.
                m_GuiData.ReleaseVisitorBan(gva);

                if (m_VisitorGridView.SelectedRowsCount > 0)
                {
                    // A null selected row gives a null session for the display name, but the
                    // assignment below still indexes that row.
                    GuiVisitorAgentSession gvas = SelectedXDataRow != null ? SelectedXDataRow.Tag as GuiVisitorAgentSession : null;

                    SelectedXDataRow[(int)SightMaxIndex.Message] = UIFormatting.DisplayedHostName(gvas, null);
                }

            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

        }
        #endregion


        #region canned response events
        private void OnManageCannedResponses(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The manager dialog works on m_GuiData directly, so its changes are already
                // stored when it closes.
                CannedResponseManagerDlg crDlg = new CannedResponseManagerDlg(m_GuiData, Icon);

                crDlg.ShowDialog();

                // update the chat canned response menu
                LoadCannedResponseShortcutsMenu(m_miAccountCannedResponses, true);
                // The account and operator shortcut menus are rebuilt from the current data; the
                // flag picks account-level (true) or operator-level (false) responses.
                LoadCannedResponseShortcutsMenu(m_miOperatorCannedResponses, false);
                // update the Canned Response ribbon dropdown
                m_CannedRespDT.Rows.Clear();
                // The backing table is cleared before the grid is filled again, so responses are
                // not listed twice.
                InitCannedRespGrid(false);

                // A response chosen in the dialog is inserted into the chat text only when the
                // dialog closed with OK.
                if (DialogResult.OK == crDlg.DialogResult && null != crDlg.SelectedResponse)
                {
                    m_ChatCtrl.InsertCannedResponse(crDlg.SelectedResponse.Text);
                }

            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        #endregion


        #region chat  callqueue events
        private void OnAcceptNextChat(object sender, ItemClickEventArgs e)
        {
            try
            {
                // get the longest waiting request and process it
                GuiChatRequest cr = m_GuiData.GetLongestWaitingChatRequest();
                // The request with the longest wait is put through the chat throttle, and then the
                // matching session is selected in the grids.
                ProcessChatThrottle(cr);
                UpdateSameSessionSelection(cr);

            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnJoinChat(object sender, ItemClickEventArgs e)
        {
            try
            {
                // A null item means the call did not come from a bar item, so the chat is taken
                // from the selected tree node's Tag instead.
                GuiChat gc = (GuiChat)((e.Item != null) ? e.Item.Tag : this.m_tvChats.SelectedNode.Tag);
               
                JoinChat(gc, false);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnJoinChat(Object sender, System.EventArgs e)
        {
            try
            {
                DXMenuItem addItem = sender as DXMenuItem;

                // When the sender is not a DXMenuItem, the chat comes from the selected node, so a
                // direct call with a null sender still works.
                GuiChat gc = (GuiChat)((addItem != null) ? addItem.Tag : this.m_tvChats.SelectedNode.Tag);

                JoinChat(gc, false);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Joina chat as coach
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnJoinChatAsCoach(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Same source rules as OnJoinChat, but the join is made in the coach role.
                GuiChat gc = (GuiChat)((e.Item!=null) ? e.Item.Tag : this.m_tvChats.SelectedNode.Tag);

                JoinChat(gc, true);

            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Join chat as coach event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnJoinChatAsCoach(Object sender, System.EventArgs e)
        {
            try
            {
                DXMenuItem addItem = sender as DXMenuItem;

                GuiChat gc = (GuiChat)((addItem != null) ? addItem.Tag : this.m_tvChats.SelectedNode.Tag);

                JoinChat(gc, true);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnBuildXfrMenu(object sender, ItemClickEventArgs e)
        {
        }

        private void OnLeaveChat(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Null makes LeaveChat act on the chat currently shown in the chat control.
                LeaveChat(null);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private bool LoggedIn
        {
            // Reflects m_GuiData's login state; other handlers use it as a guard before server
            // calls.
            get { return m_GuiData.AmLoggedIn; }
        }

        /// <summary>
        /// Joins on the server first, then runs the throttle and refreshes the my-chats grid. The
        /// chat control is told of the join only if it shows this chat, and then the chat is
        /// selected in the tree.
        /// </summary>
        private void JoinChat(GuiChat chat, bool bCoach)
        {
            ChatSegmentSharedData segment = m_GuiData.JoinChat(chat, bCoach);
            ProcessChatThrottle(chat);
            UpdateMyChatsGV();
            // The segment goes to the chat control only when that control is showing this chat;
            // otherwise it would land in the wrong conversation.
            if (m_ChatCtrl.Chat == chat)
                m_ChatCtrl.JoinedChat(segment, bCoach);
            SelectChatRequestOrChatNode(chat);
        }

        // null leaves the chat shown in the chat control
        private void LeaveChat(GuiChat chat)
        {
            // With a null argument, the chat shown in the chat control is the one left.
            if (chat == null)
                chat = m_ChatCtrl.Chat;
            ChatSegmentSharedData segment = m_GuiData.LeaveChat(chat);
            // The state is read after the server call, so a chat that ends when this operator
            // leaves is treated as an ended chat, not as a normal leave.
            if (ChatState.Ended == chat.SharedData.State)
            {
                HandleEndedChat(chat);
                ServerNotifiedUsOfChatEnding(chat);
            }
            else
            {
                // If the chat goes on, the chat control is reset for it when it is the chat on
                // show, and the throttle is run again.
                if (m_ChatCtrl.Chat == chat)
                    SetChatOrRequestOnChatControl(chat, false);
                ProcessChatThrottle(chat);
            }
            UpdateMyChatsGV();
            // The leave segment is added to the chat control only when the control still shows
            // this chat, after any reset above.
            if (m_ChatCtrl.Chat == chat)
                m_ChatCtrl.LeaveChat(segment);
        }

        private void AcceptTransfer(GuiChat chat)
        {
            ChatSegmentSharedData segment = m_GuiData.AcceptTransfer(chat);
            // The chat view is refreshed using the chat owner's database id, and then the transfer
            // segment is added to the views.
            UpdateChatView(chat, chat.ChatOwner.SharedData.DataBaseID, 10, false);
            AddChatSegmentToViews(chat, segment, false);
            SelectChatRequestOrChatNode(chat);
            // Accepting makes this operator a participant, so the chat is selected and input in
            // the chat control is enabled.
            m_ChatCtrl.EnableOperatorInChat();
        }

        private void RejectTransfer(GuiChat chat)
        {
            ChatSegmentSharedData segment = m_GuiData.RejectTransfer(chat);
            // Rejecting refreshes the chat view and records the segment in the same way as
            // accepting, but leaves the selection and chat input alone.
            UpdateChatView(chat, chat.ChatOwner.SharedData.DataBaseID, 10, false);
            AddChatSegmentToViews(chat, segment, false);
        }

        private void WithdrawTransferRequest(GuiChat chat)
        {
            // Withdrawing refreshes the chat view and records the returned segment, in the same
            // steps as a reject.
            ChatSegmentSharedData segment = m_GuiData.WithdrawTransferRequest(chat);
            UpdateChatView(chat, chat.ChatOwner.SharedData.DataBaseID, 10, false);
            AddChatSegmentToViews(chat, segment, false);
        }

        private void RequestTransferChat(GuiChat chat, GuiOperatorAgent op)
        {
            ChatSegmentSharedData segment = m_GuiData.RequestChatTransfer(chat, op);
            // The chat is marked as transferring before its segment is added to the views.
            MarkChatAsTransferring(chat);
            AddChatSegmentToViews(chat, segment, false);
        }

        // opens (or brings up) the IM window with the operator
        private void StartIM(GuiOperatorAgent op)
        {
            // IM windows are kept by operator database id in the account data; a null lookup means
            // this operator has no window yet.
            Agent.Operator.IM.IMDlg dlg = m_GuiData.AccountData.IMs[op.SharedData.DataBaseID];
            if (dlg == null)
            {
                // A new window starts in history-only mode when the operator is offline, and it is
                // registered before it is shown, so later calls reuse it.
                dlg = new Agent.Operator.IM.IMDlg(m_GuiData, m_Options, op, true, !op.Online, Icon);
                m_GuiData.AccountData.IMs.Add(op.SharedData.DataBaseID, dlg);
                dlg.Show();
                // History covering all dates is loaded after the window is shown.
                dlg.AddHistoricalSegments(m_GuiData.GetIMHistory(op.SharedData.DataBaseID, DateTime.MinValue, DateTime.MaxValue));
            }
            // Show and Activate run for both new and existing windows, so a hidden or background
            // IM window comes to the front.
            dlg.Show();
            dlg.Activate();
        }
        #endregion


        #endregion


        #endregion

        #endregion

    }
}

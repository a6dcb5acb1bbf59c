/*
 * Turns client events into operator-facing feedback on the main form: choosing and playing a
 * notification sound, opening survey dialogs, stepping through and focusing the operator's own
 * chats, adjusting the visitor-info grid, and enforcing per-queue chat limits. Sound choice reads
 * each group's sound option in m_Options, together with whether the signed-in operator
 * (AccountData.Me) is signed into the relevant call queue or is taking part in the chat. GetMyChat
 * finds the neighbouring active chat and hands it to SetFocusedRows, which syncs the chat grids,
 * the visitor grid and the chat control; GetMyChat then aligns the chats tree selection. Both
 * ProcessChatThrottle overloads count the logged-in operator's active chats in one queue. One uses
 * that count to change the queue sign-in status when the limit is reached or freed, and the other
 * refuses to accept a request that would go over the limit.
 */
using FenvaLio.SightMax.OperatorGUIv3.BindableObjects;
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using Telerik.WinControls.UI;
using FenvaLio.SightMax.Utility;
using DevExpress.XtraGrid.Views.Base;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.Data.Referrer;


namespace FenvaLio.SightMax.OperatorGUIv3
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Picks at most one wav path for the notification and plays it. A notification whose
        /// checks fail, or that has no case here, leaves wav null and plays nothing. tags carries
        /// the event's objects: the request and chat cases cast tags[0] to GuiChatRequest or
        /// GuiChat, and the transfer cases cast tags[1] to ChatSegmentSharedData. Callers must pass
        /// enough tags of those types, or the casts throw.
        /// </summary>
        private void PlayOurSound(SightMaxNotifications soundNotification, params object[] tags)
        {
            // Every option lookup below pairs a notification group with this Sound subgroup, so
            // only each group's sound toggle is consulted here.
            NotificationOptionsSubGroup optionSubGroup = NotificationOptionsSubGroup.Sound;

            ChatSegmentSharedData nextChatSharedData = null;
            GuiChat chat = null;
            GuiChatRequest request = null;

            // Stays null unless a case both matches and passes its checks; the null test at the
            // end turns that into silence.
            String wav = null;
            switch (soundNotification)
            {
                case SightMaxNotifications.SystemMessage:
                    wav = this.m_SoundFiles.SystemMessage;
                    break;
                case SightMaxNotifications.AlertOperator:
                    wav = this.m_SoundFiles.OperatorAlert;
                    break;
                case SightMaxNotifications.NewChatRequest:
                    request = (GuiChatRequest)tags[0];

                    // Sounds only when the operator is signed into the request's queue and the
                    // option is on; unlike the chat cases, being a participant is not checked
                    // here.
                    if (this.m_GuiData.AccountData.Me.IsSignedIntoCallQueue(request.CallQueue.SharedData.DataBaseID) &&
                        this.m_Options[NotificationOptionsGroup.NewChatRequest, optionSubGroup])
                    {
                        wav = this.m_SoundFiles.NewChatRequest;
                        // The ring's time span is reset only when the sound is actually chosen, so
                        // a muted request or one from another queue leaves the ring timing
                        // untouched.
                        this.m_NewChatRing.ResetTimeSpan();
                    }
                    break;
                case SightMaxNotifications.ChatRequestAccepted:
                    chat = (GuiChat)tags[0];

                    // Being signed into the chat's queue or already being a participant qualifies;
                    // only then is the option itself checked.
                    if (this.m_GuiData.AccountData.Me.IsSignedIntoCallQueue(chat.CallQueue.SharedData.DataBaseID) ||
                        chat.IsParticipating(this.m_GuiData.AccountData.Me))
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatRequestAccepted, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatRequestAccepted;
                        }
                    }
                    break;
                case SightMaxNotifications.ChatRequestEndedBeforeAnswer:
                    request = (GuiChatRequest)tags[0];

                    // A request that ends unanswered reuses the ChatEnded option and sound, and
                    // only for queues the operator is signed into.
                    if (this.m_Options[NotificationOptionsGroup.ChatEnded, optionSubGroup] &&
                        this.m_GuiData.AccountData.Me.IsSignedIntoCallQueue(request.CallQueue.SharedData.DataBaseID))
                    {
                        wav = this.m_SoundFiles.ChatEnded;
                    }
                    break;
                case SightMaxNotifications.ChatEnded:
                    chat = (GuiChat)tags[0];

                    if (this.m_Options[NotificationOptionsGroup.ChatEnded, optionSubGroup])
                    {
                        if (this.m_GuiData.AccountData.Me.IsSignedIntoCallQueue(chat.CallQueue.SharedData.DataBaseID) ||
                            chat.IsParticipating(this.m_GuiData.AccountData.Me))
                        {
                            wav = this.m_SoundFiles.ChatEnded;
                        }
                    }

                    break;
                case SightMaxNotifications.NewVisitor:
                    if (this.m_Options[NotificationOptionsGroup.NewVisitor, optionSubGroup])
                    {
                        wav = this.m_SoundFiles.NewVisitor;
                    }
                    break;
                case SightMaxNotifications.ChatSegment:
                    chat = (GuiChat)tags[0];

                    // Segment sounds require the operator's database ID to be a key in the chat's
                    // participating-operator map; queue sign-in alone is not enough here, unlike
                    // the join, leave and end cases.
                    if (chat.SharedData.ParticipatingOperatorAgents.ContainsKey(this.m_GuiData.AccountData.Me.SharedData.DataBaseID) &&
                        this.m_Options[NotificationOptionsGroup.ChatSegments, optionSubGroup])
                    {
                        wav = this.m_SoundFiles.ChatSegment;
                    }
                    break;
                case SightMaxNotifications.JoinChat:
                    // Join, coach join and leave follow one pattern: their own option group must
                    // be on, then the queue sign-in or participation test must pass.
                    chat = (GuiChat)tags[0];

                    if (this.m_Options[NotificationOptionsGroup.OperatorJoinChat, optionSubGroup])
                    {
                        if (this.m_GuiData.AccountData.Me.IsSignedIntoCallQueue(chat.CallQueue.SharedData.DataBaseID) ||
                            chat.IsParticipating(this.m_GuiData.AccountData.Me))
                        {
                            wav = this.m_SoundFiles.JoinChat;
                        }
                    }
                    break;
                case SightMaxNotifications.JoinChatAsCoach:
                    chat = (GuiChat)tags[0];

                    if (this.m_Options[NotificationOptionsGroup.CoachJoinChat, optionSubGroup])
                    {
                        if (this.m_GuiData.AccountData.Me.IsSignedIntoCallQueue(chat.CallQueue.SharedData.DataBaseID) ||
                            chat.IsParticipating(this.m_GuiData.AccountData.Me))
                        {
                            wav = this.m_SoundFiles.JoinChatAsCoach;
                        }
                    }
                    break;
                case SightMaxNotifications.OperatorLeftChat:
                    chat = (GuiChat)tags[0];

                    if (this.m_Options[NotificationOptionsGroup.OperatorLeavesChat, optionSubGroup])
                    {
                        if (this.m_GuiData.AccountData.Me.IsSignedIntoCallQueue(chat.CallQueue.SharedData.DataBaseID) ||
                            chat.IsParticipating(this.m_GuiData.AccountData.Me))
                        {
                            wav = this.m_SoundFiles.OperatorLeftChat;
                        }
                    }
                    break;
                case SightMaxNotifications.RequestTransfer:
                    // Transfer cases read the segment data from tags[1] and ignore tags[0]. If
                    // TransferPeerID equals the operator's own database ID, the "to or from me"
                    // option decides; otherwise the "others" option does. Both branches choose the
                    // same file.
                    nextChatSharedData = (ChatSegmentSharedData)tags[1];

                    if (nextChatSharedData.TransferPeerID == this.m_GuiData.AccountData.Me.SharedData.DataBaseID)
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromMe, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferRequest;
                        }
                    }
                    else
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromOthers, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferRequest;
                        }
                    }
                    break;
                case SightMaxNotifications.AcceptTransfer:

                    // Same peer test as a transfer request, choosing the accept sound.
                    nextChatSharedData = (ChatSegmentSharedData)tags[1];

                    if (nextChatSharedData.TransferPeerID == this.m_GuiData.AccountData.Me.SharedData.DataBaseID)
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromMe, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferAccept;
                        }
                    }
                    else
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromOthers, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferAccept;
                        }
                    }
                    break;
                case SightMaxNotifications.RejectTransfer:
                    nextChatSharedData = (ChatSegmentSharedData)tags[1];

                    if (nextChatSharedData.TransferPeerID == this.m_GuiData.AccountData.Me.SharedData.DataBaseID)
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromMe, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferRejected;
                        }
                    }
                    else
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromOthers, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferRejected;
                        }
                    }
                    break;
                case SightMaxNotifications.WithdrawTransfer:
                    nextChatSharedData = (ChatSegmentSharedData)tags[1];

                    if (nextChatSharedData.TransferPeerID == this.m_GuiData.AccountData.Me.SharedData.DataBaseID)
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromMe, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferWithdraw;
                        }
                    }
                    else
                    {
                        if (this.m_Options[NotificationOptionsGroup.ChatTransfersToOrFromOthers, optionSubGroup])
                        {
                            wav = this.m_SoundFiles.ChatTransferWithdraw;
                        }
                    }
                    break;
                case SightMaxNotifications.OperatorIM:
                    if (this.m_Options[NotificationOptionsGroup.OperatorIM, optionSubGroup])
                    {
                        wav = this.m_SoundFiles.OperatorIM;
                    }
                    break;
                // These four operator events fall through to one shared option group and sound.
                case SightMaxNotifications.OperatorLogsIn:
                case SightMaxNotifications.OperatorAvailabilityChange:
                case SightMaxNotifications.OperatorLogsOut:
                case SightMaxNotifications.OperatorCallQueueSignInStatus:
                    if (this.m_Options[NotificationOptionsGroup.OperatorStatus, optionSubGroup])
                    {
                        wav = this.m_SoundFiles.OperatorStatus;
                    }
                    break;
                case SightMaxNotifications.CallQueueStatus:
                    if (this.m_Options[NotificationOptionsGroup.CallQueueStatus, optionSubGroup])
                    {
                        wav = this.m_SoundFiles.CallQueueStatus;
                    }
                    break;
            }

            Boolean playSound = (null != wav);

            if (playSound)
            {
                // SND_FILENAME makes wav a file path and SND_ASYNC returns at once, so the UI
                // thread does not wait for playback. The module handle is zero because a file name
                // needs none.
                Sounds.PlaySound(wav, IntPtr.Zero, (Sounds.PlaySoundFlags.SND_ASYNC | Sounds.PlaySoundFlags.SND_FILENAME));
            }
        }

        private void OnToolsMenuPopup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The clicked bar item's Tag must be an object array holding the call queue at [0] and the
        /// SurveyType at [1]. Any cast or index failure, or an error while building the dialog, is
        /// caught and traced instead of reaching the ribbon.
        /// </summary>
        private void OnAdministerSurvey(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
               
                object[] parameters = (object[])e.Item.Tag; 
                GuiCallQueue cq = (GuiCallQueue)parameters[0];
                SurveyType type = (SurveyType)parameters[1];

                AdministerSurveyDlg asd = new AdministerSurveyDlg(cq, type, m_GuiData, this.Icon);
                // Show opens the dialog modeless, so the main form stays usable while the survey
                // is open.
                asd.Show();
                                
            }
            catch (Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Moves to the next (bNext true) or previous active chat of the operator, relative to the
        /// chat now in m_ChatCtrl, wrapping at both ends. With three active chats and the current
        /// one at index 2, next picks index 0; with it at index 0, previous picks index 2. If the
        /// chat control holds none of the active chats, gc stays null and nothing changes.
        /// </summary>
        private void GetMyChat(bool bNext)
        {
            ArrayList activeChats = m_GuiData.GetActiveChats(m_GuiData.AccountData.Me);

            if (activeChats.Count > 0)
            {
                RadTreeNode tn = m_tvChats.SelectedNode;
                GuiChat gc = null;

                for (int i = 0; i < activeChats.Count; i++)
                {
                    // Reference comparison: the chat control's chat must be the very object held
                    // in the active list.
                    if ((GuiChat)activeChats[i] == this.m_ChatCtrl.Chat)
                    {
                        if (bNext == true)
                        {
                            // SetFocusedRows updates the grids and chat control before the tree is
                            // touched below.
                            if (i == activeChats.Count - 1)
                            {
                                gc = (GuiChat)activeChats[0];
                                SetFocusedRows(gc);
                                break;
                            }
                            else
                            {
                                gc = (GuiChat)activeChats[i + 1];
                                SetFocusedRows(gc);
                                break;
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                gc = (GuiChat)activeChats[activeChats.Count - 1];
                                SetFocusedRows(gc);
                                break;
                            }
                            else
                            {
                                gc = (GuiChat)activeChats[i - 1];
                                SetFocusedRows(gc);
                                break;
                            }
                        }
                    }
                }

                // Tree sync selects the node under the chosen chat's call queue whose Tag is the
                // chat owner. It does this only when nothing is selected, or when the selection
                // points at a different website, queue or operator; a selection that already
                // covers the chat is left as is.
                if (gc != null)
                {
                    if (m_tvChats.SelectedNode == null)
                    {
                        foreach (RadTreeNode tnItem in gc.CallQueue.Node.Nodes)
                        {
                            // The direct cast requires each child node of the queue to carry a
                            // GuiOperatorAgent tag or null.
                            if ((GuiOperatorAgent)tnItem.Tag == gc.ChatOwner)
                            {
                                m_tvChats.SelectedNode = tnItem;
                                break;
                            }
                        }
                    }
                    else if (m_tvChats.SelectedNode.Tag != null)
                    {
                        // For a website, queue or operator node, at most one of these as-casts
                        // succeeds. Any other tag type leaves all three null and the selection
                        // unchanged.
                        GuiOperatorAgent goa = m_tvChats.SelectedNode.Tag as GuiOperatorAgent;
                        GuiWebsite         gw = m_tvChats.SelectedNode.Tag as GuiWebsite;
                        GuiCallQueue       gq = m_tvChats.SelectedNode.Tag as GuiCallQueue;

                        // Tested in the order website, queue, operator; only the branch for the
                        // selected node's kind of tag can fire.
                        if (gw != null && gw != gc.CallQueue.Website)
                        {
                            foreach (RadTreeNode tnItem in gc.CallQueue.Node.Nodes)
                            {
                                if ((GuiOperatorAgent)tnItem.Tag == gc.ChatOwner)
                                {
                                    m_tvChats.SelectedNode = tnItem;
                                    break;
                                }
                            }
                        }
                        else if (gq != null && gc.CallQueue != gq)
                        {
                            foreach (RadTreeNode tnItem in gc.CallQueue.Node.Nodes)
                            {
                                if ((GuiOperatorAgent)tnItem.Tag == gc.ChatOwner)
                                {
                                    m_tvChats.SelectedNode = tnItem;
                                    break;
                                }
                            }
                        }
                        else if (goa != null && gc.ChatOwner != goa)
                        {
                            foreach (RadTreeNode tnItem in gc.CallQueue.Node.Nodes)
                            {
                                if ((GuiOperatorAgent)tnItem.Tag == gc.ChatOwner)
                                {
                                    m_tvChats.SelectedNode = tnItem;
                                    break;
                                }
                            }
                        }
                    }
                    
 
                }
            }
        }

        /// <summary>
        /// Accepts a visitor session, a chat or a chat request and focuses its rows in the my-chats
        /// grid, the filtered-chats grid and the visitor grid, then shows the matching chat or
        /// request in the chat control. Any other object, or null, matches none of the branches and
        /// changes nothing.
        /// </summary>
        private void SetFocusedRows( Object SessionOrChatOrRequest)
        {
            GuiVisitorAgentSession session = SessionOrChatOrRequest as GuiVisitorAgentSession;
            GuiChat                chat    = SessionOrChatOrRequest as GuiChat ;
            GuiChatRequest         request = SessionOrChatOrRequest as GuiChatRequest;

            if (session != null)
            {
                if (session.ChatRequest != null)
                {
                    // A session's pending request takes priority over its chat. Lookup uses a new
                    // BindableGuiChatOrRequest wrapper, so whether IndexOf finds the existing list
                    // entry depends on how that type defines equality.
                    BindableGuiChatOrRequest chatOrRequest = new BindableGuiChatOrRequest(session.ChatRequest);
                    int               index = this.m_myChatList.IndexOf(chatOrRequest);
                    int nRowHandle;
                    if(index > -1)
                    {
                        // The list index is turned into a grid row handle, which can differ from
                        // the index once the grid sorts, groups or filters. A negative handle is
                        // replaced with 0, so focus falls on the first row.
                        nRowHandle = this.m_myChatsGV.GetRowHandle(index);
                        this.m_myChatsGV.FocusedRowHandle = nRowHandle < 0 ? 0 : nRowHandle;
                    }
                     
                    index = this.m_myChatList.IndexOf(chatOrRequest);
                    int nFRowHandle;
                    if(index > -1)
                    {
                        // The filtered grid is positioned with the same index taken from
                        // m_myChatList, converted through its own view's row handles.
                        nFRowHandle = this.m_filteredChatsGV.GetRowHandle(index);
                        this.m_filteredChatsGV.FocusedRowHandle = nFRowHandle < 0 ? 0 : nFRowHandle;
                    }
                    this.SetChatOrRequestOnChatControl(session.ChatRequest, true);
                }
                else if (session.Chat != null)
                {
                    BindableGuiChatOrRequest chatOrRequest = new BindableGuiChatOrRequest(session.Chat);
                    int               index = this.m_myChatList.IndexOf(chatOrRequest);
                    if(index > -1)
                    {
                        int   nRowHandle = this.m_myChatsGV.GetRowHandle(index);
                        this.m_myChatsGV.FocusedRowHandle = nRowHandle < 0 ? 0 : nRowHandle;
                    }
                    
                    index = this.m_myChatList.IndexOf(chatOrRequest);
                    if(index > -1)
                    {
                        int   nFRowHandle = this.m_filteredChatsGV.GetRowHandle(index);
                        this.m_filteredChatsGV.FocusedRowHandle = nFRowHandle < 0 ? 0 : nFRowHandle;
                    }
                    this.SetChatOrRequestOnChatControl(session.Chat, true);
                }
                else
                {
                    // A session with neither a request nor a chat clears the chat control by
                    // passing null and false.
                    this.SetChatOrRequestOnChatControl(null, false);
                }

                int index1 = -1;

                // Linear search of the sessions table for the row tagged with this exact session
                // object. If no row has it, index1 stays -1 and the visitor grid keeps its focus.
                for (int i = 0; i < this.m_SessionsDT.Rows.Count; i++)
                {
                    XDataRow dataRow = this.m_SessionsDT.Rows[i] as XDataRow;
                    GuiVisitorAgentSession tmpSession = dataRow.Tag as GuiVisitorAgentSession;
                    if (session == tmpSession)
                    {
                        index1 = i;
                        break;
                    }
                }

                if (index1 > -1)
                {
                    int nRowHandle = this.m_VisitorGridView.GetRowHandle(index1);
                    this.m_VisitorGridView.FocusedRowHandle = nRowHandle < 0 ? 0 : nRowHandle;
                }

            }
            else if (chat != null)
            {
                // A chat focuses the same three grids, using chat.Session to find the visitor row.
                BindableGuiChatOrRequest chatOrRequest = new BindableGuiChatOrRequest(chat);
                int               index = this.m_myChatList.IndexOf(chatOrRequest);
                int nRowHandle;
                if(index > -1)
                {
                    nRowHandle = this.m_myChatsGV.GetRowHandle(index);
                    this.m_myChatsGV.FocusedRowHandle = nRowHandle < 0 ? 0 : nRowHandle;
                }
                
                index = this.m_myChatList.IndexOf(chatOrRequest);
                int nFRowHandle;
                if(index > -1)
                {
                    nFRowHandle = this.m_filteredChatsGV.GetRowHandle(index);
                    this.m_filteredChatsGV.FocusedRowHandle = nFRowHandle < 0 ? 0 : nFRowHandle;
                }
                int index1 = -1;

                for (int i = 0; i < this.m_SessionsDT.Rows.Count; i++)
                {
                    XDataRow dataRow = this.m_SessionsDT.Rows[i] as XDataRow;
                    GuiVisitorAgentSession tmpSession = dataRow.Tag as GuiVisitorAgentSession;
                    if (chat.Session == tmpSession)
                    {
                        index1 = i;
                        break;
                    }
                }

                if (index1 > -1)
                {
                    int  nRowHandle1 = this.m_VisitorGridView.GetRowHandle(index1);
                    this.m_VisitorGridView.FocusedRowHandle = nRowHandle1 < 0 ? 0 : nRowHandle1;
                }

                this.SetChatOrRequestOnChatControl(chat, true);
            }
            else if (request != null)
            {
                BindableGuiChatOrRequest chatOrRequest = new BindableGuiChatOrRequest(request);
                int  index = this.m_myChatList.IndexOf(chatOrRequest);
                int nRowHandle;
                if(index > -1)
                {
                    nRowHandle = this.m_myChatsGV.GetRowHandle(index);
                    this.m_myChatsGV.FocusedRowHandle = nRowHandle < 0 ? 0 : nRowHandle;
                }
               
                index = this.m_myChatList.IndexOf(chatOrRequest);
                int nFRowHandle;
                if(index > -1)
                {
                    nFRowHandle = this.m_filteredChatsGV.GetRowHandle(index);
                    this.m_filteredChatsGV.FocusedRowHandle = nFRowHandle < 0 ? 0 : nFRowHandle;
                }
                int index1 = -1;

                for (int i = 0; i < this.m_SessionsDT.Rows.Count; i++)
                {
                    XDataRow dataRow = this.m_SessionsDT.Rows[i] as XDataRow;
                    GuiVisitorAgentSession tmpSession = dataRow.Tag as GuiVisitorAgentSession;
                    if (request.Session == tmpSession)
                    {
                        index1 = i;
                        break;
                    }
                }

                if (index1 > -1)
                {
                    int nRowHandle1 = this.m_VisitorGridView.GetRowHandle(index1);
                    this.m_VisitorGridView.FocusedRowHandle = nRowHandle1 < 0 ? 0 : nRowHandle1;
                }

                // The request is pushed to the chat control only when the control does not already
                // show this request ID, so refocusing the current request does not reload it.
                if (this.m_ChatCtrl.ID != request.SharedData.ChatRequestID)
                {
                    this.SetChatOrRequestOnChatControl(request, true);
                }

            }



        }
        private void grdViewVisitorInfo_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            String text = "";
            if (e.Column.FieldName != "gridColumn3")
            {
                return;
            }
            try
            {
                GridView gvView = sender as GridView;
                
                text = gvView.GetRowCellValue(e.RowHandle, gvView.Columns["gridColumn3"]).ToString();

                if(text.ToLower().StartsWith("http://") || text.ToLower().StartsWith("https://"))
                {
                    e.RepositoryItem = repositoryItemHyperLinkEdit1;
                }

            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Draws the referring search engine's 16x16 logo in gridColumn3 cells whose text starts
        /// with "Logo". The referrer comes from the first page of the session in SelectedXDataRow,
        /// not from the row being drawn. Setting Handled stops the grid from painting the cell
        /// itself. When the session has no first page, details is null and reading ImageIndex
        /// throws; that and any other failure is swallowed, so the cell is painted normally.
        /// </summary>
        private void grdViewVisitorInfo_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName != "gridColumn3")
            {
                return;
            }

            GridView gvView = sender as GridView;
            try
            {
                GuiVisitorAgentSession sess = SelectedXDataRow.Tag as GuiVisitorAgentSession;
                HttpReferrerDetails details = sess.FirstPage == null ? null : new HttpReferrerDetails(m_KnownSearchEngines,sess.FirstPage.SharedData.Referrer);
                // A negative ImageIndex leaves no image to draw, so such cells get default
                // painting.
                bool image = details.ImageIndex > -1;


                String text = gvView.GetRowCellValue(e.RowHandle, gvView.Columns["gridColumn3"]).ToString();

                if (text.StartsWith("Logo"))
                {
                    if (image)
                    {
                        Rectangle r = e.Bounds;
                        // DrawImageUnscaled places the icon at the cell's top-left corner at its
                        // natural size rather than stretching it to the bounds.
                        e.Graphics.DrawImageUnscaled(this.m_16x16Images.Images[details.ImageIndex], r);
                        e.Handled = true;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Keeps focus off the non-text rows in gridColumn3: when focus lands on a row whose text
        /// starts with "Logo" or "No", focus is moved to the next row handle. A failed read, such
        /// as a null cell value, is ignored and focus stays where it landed.
        /// </summary>
        private void grdViewVisitorInfo_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            GridView gvView = sender as GridView;

            try
            {
                String text = gvView.GetRowCellValue(e.FocusedRowHandle, gvView.Columns["gridColumn3"]).ToString();
                if (text.StartsWith("Logo") || text.StartsWith("No")) // this is not a text cell so don't focus on it.
                {
                    gvView.FocusedRowHandle = e.FocusedRowHandle + 1;
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Changes the logged-in operator's sign-in status for the chat's call queue around the
        /// queue's ChatThrottle limit, based on that operator's active chats in the same queue. At
        /// exactly the limit, while the operator is a participant, it calls
        /// ChangeCallQueueSignInStatus once and announces it. At one below the limit, once the
        /// operator is no longer a participant, it calls it again to restore the status. With a
        /// throttle of 3, a count of 3 triggers the sign-out, and a later call with a count of 2
        /// restores it. A throttle of -1 can match neither count, so unlimited queues are never
        /// changed.
        /// </summary>
        private void ProcessChatThrottle(GuiChat chat)
        {
            int chatCount = 0;

            bool imParticipating = chat.IsParticipating(m_GuiData.LoggedInOperator);

            foreach (GuiChat cht in m_GuiData.GetActiveChats(m_GuiData.LoggedInOperator))
            {
                // Queues are matched by database ID, so chats in other queues don't count toward
                // this queue's limit.
                if (cht.CallQueue.SharedData.DataBaseID == chat.CallQueue.SharedData.DataBaseID)
                {
                    chatCount++;
                }
            }

            if (chatCount == chat.CallQueue.SharedData.ChatThrottle)
            {
                if (imParticipating)
                {
                    // BeenSentOnce records that the limit sign-out was already sent for this
                    // queue. Further calls at the limit therefore neither change the status again
                    // nor repeat the notification.
                    if (!chat.CallQueue.BeenSentOnce)
                    {
                        chat.CallQueue.BeenSentOnce = true;
                        this.m_GuiData.ChangeCallQueueSignInStatus(chat.CallQueue);

                        GuiOperatorAgent tmpoa = m_GuiData.LoggedInOperator;

                        ArrayList operatorTNs = this.GetOperatorTNs(tmpoa);
                        
                        //need to make sure we don't lock the treeview to lock because if we leave this method still locked nothing will work.
                        
                        this.LockBig3TreeViews(true);

                        // Every tree node that represents this operator gets its icon refreshed.
                        foreach (RadTreeNode tnOperator in operatorTNs)
                        {
                            Data.Helpers.UpdateOperatorIconTN(tnOperator, false, true);
                        }

                        this.LockBig3TreeViews(false);
                        
                        // The notification lingers for NOTIFICATION_LINGER and carries the call
                        // queue as its tag.
                        this.NotifyOperator(SightMaxNotifications.OperatorChatLimitReached, "Operator Chat Limit", tmpoa.SharedData.Name + " has reached the maximum chat limit.\r\nThey are being automatically signed out of queue " + chat.CallQueue.SharedData.Name, true, NOTIFICATION_LINGER, chat.CallQueue);
                    }
                }
            }
            else if (chatCount == chat.CallQueue.SharedData.ChatThrottle - 1)
            {
                // Only a queue that was signed out by the limit is restored. Clearing BeenSentOnce
                // lets a later return to the limit sign the operator out again.
                if (chat.CallQueue.BeenSentOnce)
                {
                    if (!imParticipating)
                    {
                        chat.CallQueue.BeenSentOnce = false;
                        this.m_GuiData.ChangeCallQueueSignInStatus(chat.CallQueue);

                        GuiOperatorAgent tmpoa = m_GuiData.LoggedInOperator;

                        ArrayList operatorTNs = this.GetOperatorTNs(tmpoa);

                        //need to make sure we don't lock the treeview to lock because if we leave this method still locked nothing will work.

                        this.LockBig3TreeViews(true);

                        foreach (RadTreeNode tnOperator in operatorTNs)
                        {
                            Data.Helpers.UpdateOperatorIconTN(tnOperator, false, true);
                        }

                        this.LockBig3TreeViews(false);

                    }
                }
            }

        }

        /// <summary>
        /// Decides whether a request may be accepted by counting the logged-in operator's active
        /// chats in the request's queue. It accepts only while that count is below the queue's
        /// ChatThrottle. With a throttle of 2 and two active chats in that queue, 2 &lt; 2 fails
        /// and the operator gets a message box instead; chats in other queues don't count.
        /// </summary>
        private void ProcessChatThrottle(GuiChatRequest request)
        {
            int chatCount = 0;

            

            foreach (GuiChat cht in this.m_GuiData.GetActiveChats(m_GuiData.LoggedInOperator))
            {
                if (cht.CallQueue.SharedData.DataBaseID == request.CallQueue.SharedData.DataBaseID)
                {
                    chatCount++;
                }
            }

            if(request.CallQueue.SharedData.ChatThrottle == -1 || //-1 is unlimited
                chatCount < request.CallQueue.SharedData.ChatThrottle)
            {
                this.AcceptChatRequest(request);
            }
            else
            {
                // The message shows the queue's limit, and nothing is accepted; the request itself
                // is left untouched here.
                MessageBox.Show(String.Format("Your current maximum simultaneous chat limit is {0}.\r\n You must finish one of your chats before accepting a new chat.", request.CallQueue.SharedData.ChatThrottle), "Error Accepting new Chat", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

    }
}

/*
 * Handles the operator-facing side of chat events: accepting a chat request, removing stale
 * request menu items, finding the selected chat, raising taskbar popups and window flashes, and
 * locating sound files. NotifyOperator is the main entry point for an event. It plays a sound,
 * calls FlashWindow, then runs its own switch to decide whether a popup is shown, which click
 * handler it gets and what it carries as its tag. TaskBoxNotification builds each popup and stacks
 * it by slot in m_arNotifications. InitSoundFiles fills m_SoundFiles with paths to the wav files
 * that exist.
 */
using FenvaLio.SightMax.OperatorGUIv3.AV.TaskBarNotifier;
using FenvaLio.SightMax.OperatorGUIv3.BindableObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.Utils;
using Telerik.WinControls.UI;
using C1.Win.C1Report;

using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Website;



namespace FenvaLio.SightMax.OperatorGUIv3
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region P/Invoke Declarations


        #endregion // P/Invoke Declarations

        /// <summary>
        /// Accepts a pending request through m_GuiData and, on success, opens it in the UI and
        /// plays the accepted sound. It plays the sound directly instead of going through
        /// NotifyOperator, so no popup or window flash follows. Any failure leaves oChat null, so
        /// nothing after the try block runs.
        /// </summary>
        private void AcceptChatRequest(GuiChatRequest request)
        {
            // Stays null unless the accept call returns, and that null is what skips the follow-up
            // handling below.
            GuiChat oChat = null;
            try
            {
                // A VisitorAgentNotFoundException here means the request is stale. It is handled
                // below by dropping the request from the local list and from the specific-chat
                // menu.
                oChat = m_GuiData.AcceptChatRequest(request);
            }
            catch (VisitorAgentNotFoundException)
            {
                // The request doesnt even appear in our list. remove the old request from our lists

                BindableGuiChatOrRequest bindableReq = new BindableGuiChatOrRequest(request);
                // m_myChatList is locked because other code uses it too. Removing a freshly built
                // wrapper only finds the stored entry if the wrapper's equality compares the
                // wrapped request.
                lock (m_myChatList)
                {
                    m_myChatList.Remove(bindableReq);
                }


                // Also drops the menu entry for this request, keyed by ChatRequestID, so the
                // operator can't pick it again.
                RemoveSpecificChatCTX(request.SharedData.ChatRequestID);
            }
            catch (Exception ex)
            {
                // Any other failure is only traced. The operator gets no message, and the request
                // stays wherever it is listed.
                Trace.WriteLine(ex.ToString());
            }

            if (oChat != null)
            {
                // HandleAcceptedChatRequest runs before the sound, so the chat is already handled
                // in the UI when the sound plays.
                HandleAcceptedChatRequest(oChat, true);
                // The accepted chat is passed as the tag so PlayOurSound gets the same argument
                // shape NotifyOperator would give it.
                PlayOurSound(SightMaxNotifications.ChatRequestAccepted, oChat);
            }
        }


        /// <summary>
        /// Remove the Chat context menu that contains the specific chat request
        /// </summary>
        private void RemoveSpecificChatCTX(int id)
        {

            // Matches are gathered first and removed in a second loop, so the ItemLinks collection
            // is never changed while it is being enumerated.
            var itemsToRemove = new List<BarItemLink>();
            foreach (BarItemLink itemLink in m_SpecificChatbtnCTX.ItemLinks)
            {
                // Every link in this menu must carry a GuiChatRequest in its item Tag. The cast
                // throws for any other type, and a null Tag fails on the SharedData access below.
                GuiChatRequest req = (GuiChatRequest)itemLink.Item.Tag;

                // Every link with a matching request ID is collected, so duplicates for one
                // request are all removed.
                if (req.SharedData.ChatRequestID == id)
                {
                    itemsToRemove.Add(itemLink);
                }
            }

            foreach (BarItemLink itemLink in itemsToRemove)
            {
                // Closes the popup menu if it is open before its contents change, so an item is
                // not removed while it is shown.
                m_SpecificChatbtnCTX.HidePopup();
                BarItem item = itemLink.Item;
                // The Tag is cleared before Dispose so the disposed item no longer references the
                // request. The link is then detached from the menu.
                item.Tag = null;
                item.Dispose();
                m_SpecificChatbtnCTX.RemoveLink(itemLink);
            }
        }

        /// <summary>
        /// Returns the chat behind the tree's selected node. It returns null when nothing is
        /// selected or when the node's Tag holds anything other than a GuiChat, such as a request
        /// or call queue.
        /// </summary>
        GuiChat GetSelectedChat()
        {
            GuiChat oChat = null;

            RadTreeNode node = m_tvChats.SelectedNode;
            
            if (node!=null && node.Tag is GuiChat)
            {
                oChat = node.Tag as GuiChat;
            }

            node = null;

            return oChat;
        }

        #region Notifications

        /// <summary>
        /// Builds one popup from the named embedded background bitmap and the close.bmp bitmap,
        /// sizes its title and content areas from the background's dimensions, places it in the
        /// lowest free stacking slot and shows it for nTimeToShowFor. If either bitmap fails to
        /// load, the method returns and nothing is shown.
        /// </summary>
        void TaskBoxNotification(string sTitle, string sMsg, bool bCenterMsg, EventHandler TitleClickHandler, EventHandler MsgClickHandler, object oTag, string sBMP, int nTimeToShowFor)
        {
            // OnNotificationFinished is passed as the finish handler. The window icon is the
            // form's own Icon.
            TaskbarNotifier taskbarNotifier = new TaskbarNotifier(null, TitleClickHandler, MsgClickHandler, new EventHandler(OnNotificationFinished), Icon);
            taskbarNotifier.NormalTitleColor = Color.Yellow;
            taskbarNotifier.HoverTitleColor = Color.Yellow;
            taskbarNotifier.NormalContentColor = Color.White;
            taskbarNotifier.HoverContentColor = Color.White;

            taskbarNotifier.CenterContentText = bCenterMsg;

            Bitmap bitmap = null;
            Bitmap closeButton = null;
            try
            {
                // Copies of the embedded images are used so the copies can be disposed at the end
                // of the method. A load failure is only traced and leads to the early return
                // below.
                bitmap = new Bitmap(EmbeddedResource.GetImage(sBMP, m_Assembly));
                closeButton = new Bitmap(EmbeddedResource.GetImage("close.bmp", m_Assembly));

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }


            // WTF???? do we complain?????
            if (bitmap == null || closeButton == null)
                return;


            // The tag is whatever NotifyOperator chose, such as a tree node or a request. The
            // click handlers can reach it through the notifier.
            taskbarNotifier.Tag = oTag;

            int nVscrollBarMargin = H_SCROLLBAR_MARGIN;
            int nHScrollbarMargin = 10;
            int nHCloseButton = 22;

            // The title area starts H_SCROLLBAR_MARGIN from the left and ends 22 pixels short of
            // the close-button region. With a 200-pixel-wide bitmap its width is 200 minus
            // H_SCROLLBAR_MARGIN minus 22.
            int nTitleRectangleWidth = bitmap.Width - nVscrollBarMargin - nHCloseButton;
            int nTitleRectangleHeight = V_SCROLLBAR_MARGIN;

            Rectangle rTitle = new Rectangle(nVscrollBarMargin, nHScrollbarMargin, nTitleRectangleWidth, nTitleRectangleHeight);
            
            int nContantsRectMargin = 15;
            int nH = 2;
            // The content area starts below the title: 10 pixels top margin, plus the title
            // height, plus a 15-pixel gap.
            int nV = nHScrollbarMargin + nTitleRectangleHeight + nContantsRectMargin;
            int nWidth = bitmap.Width - nH - 2;
            // Content keeps a 2-pixel border on the left, right and bottom. For a 200 by 120
            // bitmap it is 196 wide and 120 minus nV minus 2 tall.
            int nHeight = bitmap.Height - nV - 2;

            Rectangle rContent = new Rectangle(nH, nV, nWidth, nHeight);

            taskbarNotifier.TitleRectangle = rTitle;
            taskbarNotifier.ContentRectangle = rContent;

            // The same magenta color is passed with both bitmaps, so the background and the close
            // button share one key color.
            taskbarNotifier.SetBackgroundBitmap(bitmap, Color.FromArgb(255, 0, 255));
            // The close button sits 20 pixels in from the right edge of the background and 8
            // pixels from its top.
            taskbarNotifier.SetCloseBitmap(closeButton, Color.FromArgb(255, 0, 255), new Point(bitmap.Width - 20, 8));

            // Finds the lowest stacking index that no open notifier uses, so a gap left by a
            // closed popup is reused before a new one is added on top. For example, notifiers with
            // indices 0 and 2 give nIndex 1, and indices 0 and 1 give nIndex 2.
            int nCount = m_arNotifications.Count;
            int nIndex = 0;

            bool bBreakout = false;
            // With an empty list this loop does not run, bBreakout stays false, and the check
            // below yields index 0.
            for (int i = 0; i < nCount; i++)
            {
                bBreakout = true;
                for (int j = 0; j < nCount; j++)
                {
                    TaskbarNotifier elem = m_arNotifications[j] as TaskbarNotifier;
                    // Every item in m_arNotifications is assumed to be a TaskbarNotifier. Any
                    // other item makes elem null, and this access throws.
                    if (elem.Index == i)
                    {
                        bBreakout = false;
                        break;
                    }
                }
                if (bBreakout)
                {
                    nIndex = i;
                    break;
                }
            }
            // Every index from 0 to nCount-1 is in use, so the new popup takes the next one above
            // them.
            if (!bBreakout)
                nIndex = nCount;

            taskbarNotifier.Index = nIndex;
            // Each slot is offset by one background height. Slot 2 with 120-pixel bitmaps gives an
            // offset of 240, so popups stack without overlapping.
            taskbarNotifier.Offset = nIndex * bitmap.Height;
            m_arNotifications.Add(taskbarNotifier);
            // The notifier is added to the list before Show, so a popup created right after this
            // one already sees its slot as taken.
            taskbarNotifier.Show(sTitle, sMsg, 0, nTimeToShowFor, 0);

            // Only the local bitmap copies are released here.
            bitmap.Dispose();
            closeButton.Dispose();
        }

        /// <summary>
        /// Central entry point for an event. It does nothing when the operator is not logged in.
        /// Otherwise it plays the event's sound and flashes the window, then shows a popup only
        /// when sMsg and sTitle are non-null and the switch allows it. The tags array must match
        /// the event: a GuiChatRequest first for request events, a GuiChat first for chat events, a
        /// GuiChat then a ChatSegmentSharedData for transfer events, and a GuiCallQueue first for
        /// queue events.
        /// </summary>
        void NotifyOperator(SightMaxNotifications notification, string sTitle, string sMsg, bool bCenterMsg, int nTimeToShowFor, params object[] tags)
        {
            if (!m_GuiData.AmLoggedIn)
                return;

            // A wrong or missing tag throws an InvalidCastException or IndexOutOfRangeException.
            // It is caught below and only traced, and any later step for this event is skipped,
            // including the flash if the failure is in the sound call.
            try
            {
                // Sound and flash run before the message check, so a call with a null sMsg still
                // plays the sound and can flash the window.
                PlayOurSound(notification, tags);
                FlashWindow(notification, tags);

                if (sMsg != null)
                {
                    bool bShowNotification = false;
                    // Never assigned below, so popups from this method never react to a click on
                    // the title.
                    EventHandler TitleClickHandler = null;
                    EventHandler MessageClickHandler = null;

                    ChatSegmentSharedData segdata = null;
                    GuiChat oChat = null;
                    GuiChatRequest oReq = null;

                    object notificationTag = null;

                   

                    switch (notification)
                    {
                        // System messages, operator alerts and the not-signed-into-queues warning
                        // are shown with no option check and no click handler.
                        case SightMaxNotifications.SystemMessage:
                            {
                                bShowNotification = true;
                            }
                            break;

                        case SightMaxNotifications.AlertOperator:
                            {
                                bShowNotification = true;
                            }
                            break;
                        case SightMaxNotifications.NotSignedIntoQueues:
                            {
                                bShowNotification = true;
                            }
                            break;
                        case SightMaxNotifications.NewChatRequest:
                            {
                                oReq = (GuiChatRequest)tags[0];

                                // Shown only when the operator is signed into the request's queue
                                // and has popups enabled for new requests. A click goes to the
                                // request, which is passed as the tag.
                                if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oReq.CallQueue.SharedData.DataBaseID) &&
                                    m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.NewChatRequest, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    MessageClickHandler = new EventHandler(OnGotoChatRequest);
                                    notificationTag = oReq;
                                    bShowNotification = true;
                                }
                            }
                            break;

                        case SightMaxNotifications.ChatRequestAccepted:
                            {
                                oChat = (GuiChat)tags[0];

                                if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) &&
                                    m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatRequestAccepted, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    MessageClickHandler = new EventHandler(OnGotoChat);
                                    // The tree node is passed rather than the chat, so the click
                                    // handler can go to that entry in the tree.
                                    notificationTag = oChat.Node;
                                    bShowNotification = true;

                                }
                            }
                            break;
                        case SightMaxNotifications.NewVisitor:
                            // New visitors need only the option check. tags[0] is forwarded as is
                            // for the session click handler.
                            if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.NewVisitor, NotificationOptionsSubGroup.NotifyWnd])
                            {
                                bShowNotification = true;
                                MessageClickHandler = new EventHandler(OnGotoSession);
                                notificationTag = tags[0];
                            }

                            break;

                        case SightMaxNotifications.ChatSegment:
                            {

                                oChat = (GuiChat)tags[0];

                                // Chat segments notify only an operator who is listed among the
                                // chat's participating operators, keyed by their DataBaseID, and
                                // only when the option is on.
                                if (oChat.SharedData.ParticipatingOperatorAgents.ContainsKey(m_GuiData.AccountData.Me.SharedData.DataBaseID) &&
                                    m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatSegments, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    MessageClickHandler = new EventHandler(OnGotoChat);
                                    notificationTag = oChat.Node;
                                    bShowNotification = true;
                                }
                            }
                            break;
                        case SightMaxNotifications.JoinChat:
                            {
                                oChat = (GuiChat)tags[0];

                                // Only notify the operator if: the Pending operator is in the same Queue that the local operator is signed in to.
                                // if false dont show the notification to the local operator
                                // OR Local operator is Equal to the Pending operator

                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorJoinChat, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    // Unlike new requests, join, leave and end events also reach
                                    // an operator who is not signed into the chat's queue but is
                                    // participating in the chat.
                                    if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                                    {
                                        MessageClickHandler = new EventHandler(OnGotoChat);
                                        notificationTag = oChat.Node;
                                        bShowNotification = true;

                                    }
                                }
                            }
                            break;
                        case SightMaxNotifications.JoinChatAsCoach:
                            {
                                oChat = (GuiChat)tags[0];

                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.CoachJoinChat, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    // Same rule as an operator joining, but under the separate
                                    // coach-join option group.
                                    if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                                    {
                                        MessageClickHandler = new EventHandler(OnGotoChat);
                                        notificationTag = oChat.Node;
                                        bShowNotification = true;



                                    }
                                }
                            }
                            break;
                        case SightMaxNotifications.OperatorLeftChat:
                            {
                                oChat = (GuiChat)tags[0];

                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorLeavesChat, NotificationOptionsSubGroup.NotifyWnd])	
                                {
                                    if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                                    {
                                        MessageClickHandler = new EventHandler(OnGotoChat);
                                        notificationTag = oChat.Node;
                                        bShowNotification = true;

                                    }
                                }
                            }
                            break;
                        case SightMaxNotifications.ChatRequestEndedBeforeAnswer:
                            {
                                oReq = (GuiChatRequest)tags[0];

                                // Uses the ChatEnded option group. With no click handler or tag,
                                // clicking the popup goes nowhere.
                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatEnded, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oReq.CallQueue.SharedData.DataBaseID))
                                    {
                                        bShowNotification = true;
                                    }
                                }
                            }
                            break;
                        case SightMaxNotifications.ChatEnded:
                            {
                                oChat = (GuiChat)tags[0];

                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatEnded, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                                    {
                                        // Ended chats use their own click handler instead of
                                        // OnGotoChat.
                                        MessageClickHandler = new EventHandler(OnGotoEndedChat);
                                        notificationTag = oChat.Node;
                                        bShowNotification = true;
                                    }
                                }
                            }
                            break;
                        case SightMaxNotifications.RequestTransfer:
                        case SightMaxNotifications.AcceptTransfer:
                        case SightMaxNotifications.RejectTransfer:
                        case SightMaxNotifications.WithdrawTransfer:
                            {
                                oChat = (GuiChat)tags[0];
                                segdata = (ChatSegmentSharedData)tags[1];

                                // When the segment's transfer peer is this operator, only the
                                // to-or-from-me option decides. Otherwise the to-or-from-others
                                // option also needs the operator to be signed into the chat's
                                // queue.
                                if (segdata.TransferPeerID == m_GuiData.AccountData.Me.SharedData.DataBaseID)
                                {
                                    if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatTransfersToOrFromMe, NotificationOptionsSubGroup.NotifyWnd])
                                    {
                                        bShowNotification = true;
                                    }
                                }
                                else
                                {
                                    if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatTransfersToOrFromOthers, NotificationOptionsSubGroup.NotifyWnd])
                                    {
                                        if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID))
                                        {
                                            bShowNotification = true;
                                        }
                                    }
                                }

                                // The click target is set only after one of the branches allowed
                                // the popup.
                                if (bShowNotification)
                                {
                                    MessageClickHandler = new EventHandler(OnGotoChat);
                                    notificationTag = oChat.Node;

                                }
                            }
                            break;
                        case SightMaxNotifications.OperatorLogsIn:
                        case SightMaxNotifications.OperatorAvailabilityChange:
                        case SightMaxNotifications.OperatorLogsOut:
                            {
                                // Logins, logouts and availability changes share the
                                // OperatorStatus option and get no click handler.
                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorStatus, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    bShowNotification = true;
                                }
                            }
                            break;
                        case SightMaxNotifications.OperatorIM:
                           {
                                // since there is no selection to go to at this time
                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorIM, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    // notificationTag stays null, so OnGotoIM gets no object
                                    // through the tag.
                                    MessageClickHandler = new EventHandler(OnGotoIM);
                                    bShowNotification = true;
                                }
                            }

                            break;
                        case SightMaxNotifications.OperatorCallQueueSignInStatus:
                            {
                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorStatus, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    MessageClickHandler = new EventHandler(OnGotoCallQueue);
                                    // Queue sign-in changes also use the OperatorStatus option,
                                    // but the popup links to the queue's tree node in tags[0].
                                    notificationTag = ((GuiCallQueue)tags[0]).Node;
                                    bShowNotification = true;
                                }
                            }
                            break;
                        case SightMaxNotifications.CallQueueStatus:
                            {
                                if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.CallQueueStatus, NotificationOptionsSubGroup.NotifyWnd])
                                {
                                    MessageClickHandler = new EventHandler(OnGotoCallQueue);
                                    notificationTag = ((GuiCallQueue)tags[0]).Node;
                                    bShowNotification = true;
                                }
                            }
                            break;
                    }

                    // A null title also suppresses the popup even when the switch allowed it.
                    // "MsgWnd.bmp" is the embedded background used for every popup from here.
                    if (bShowNotification && sTitle!=null && sMsg != null)
                    {
                        TaskBoxNotification(sTitle, sMsg, bCenterMsg, TitleClickHandler, MessageClickHandler, notificationTag, "MsgWnd.bmp", nTimeToShowFor);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures go to TraceGui, not Trace, and never reach the caller.
                TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Applies the same rules as NotifyOperator's switch but reads each group's Flash setting
        /// instead of NotifyWnd. It calls the two-argument overload with the form's Handle when the
        /// event qualifies. It is called inside NotifyOperator's try block, so a bad tag cast here
        /// is caught there.
        /// </summary>
        void FlashWindow(SightMaxNotifications notification, params object[] tags)
        {
            NotificationOptionsSubGroup subGroup = NotificationOptionsSubGroup.Flash;
         
            bool bShowNotification = false;
            ChatSegmentSharedData segdata = null;
            GuiChat oChat = null;
            GuiChatRequest oReq = null;


            switch (notification)
            {
                // System messages and operator alerts flash with no option check.
                case SightMaxNotifications.SystemMessage:

                    bShowNotification = true;

                    break;
                case SightMaxNotifications.AlertOperator:

                    bShowNotification = true;

                    break;
                case SightMaxNotifications.NewChatRequest:
                    {
                        oReq = (GuiChatRequest)tags[0];

                        // The queue check comes first, so for a request from an unsigned queue the
                        // option is never read.
                        if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oReq.CallQueue.SharedData.DataBaseID) &&
                            m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.NewChatRequest, subGroup])
                        {
                            bShowNotification = true;
                        }
                    }
                    break;

                case SightMaxNotifications.ChatRequestAccepted:
                    {
                        oChat = (GuiChat)tags[0];

                        if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) &&
                            m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatRequestAccepted, subGroup])
                        {
                            bShowNotification = true;
                        }
                    }
                    break;

                case SightMaxNotifications.ChatRequestEndedBeforeAnswer:
                    {
                        oReq = (GuiChatRequest)tags[0];

                        if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatEnded, subGroup] &&
                            m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oReq.CallQueue.SharedData.DataBaseID))
                        {
                            bShowNotification = true;
                        }
                    }
                    break;
                case SightMaxNotifications.ChatEnded:
                    {
                        oChat = (GuiChat)tags[0];

                        if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatEnded, subGroup])
                        {
                            if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                            {
                                bShowNotification = true;
                            }
                        }
                    }
                    break;
                case SightMaxNotifications.NewVisitor:
                    if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.NewVisitor, subGroup])
                    {
                        bShowNotification = true;
                    }
                    break;

                case SightMaxNotifications.ChatSegment:
                    {
                        oChat = (GuiChat)tags[0];

                        // A chat segment flashes only for an operator listed as participating in
                        // the chat.
                        if (oChat.SharedData.ParticipatingOperatorAgents.ContainsKey(m_GuiData.AccountData.Me.SharedData.DataBaseID) &&
                            m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatSegments, subGroup])
                        {
                            bShowNotification = true;
                        }
                    }
                    break;
                case SightMaxNotifications.JoinChat:
                    {
                        oChat = (GuiChat)tags[0];

                        if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorJoinChat, subGroup])
                        {
                            // Joining, coaching and leaving flash for an operator signed into the
                            // chat's queue or one participating in the chat.
                            if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                            {
                                bShowNotification = true;
                            }
                        }
                    }
                    break;
                case SightMaxNotifications.JoinChatAsCoach:
                    {
                        oChat = (GuiChat)tags[0];

                        if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.CoachJoinChat, subGroup])
                        {
                            if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                            {
                                bShowNotification = true;
                            }
                        }
                    }
                    break;
                case SightMaxNotifications.OperatorLeftChat:
                    {
                        oChat = (GuiChat)tags[0];

                        if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorLeavesChat, subGroup])
                        {
                            if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID) || oChat.IsParticipating(m_GuiData.AccountData.Me))
                            {
                                bShowNotification = true;
                            }
                        }
                    }
                    break;
                case SightMaxNotifications.OperatorLogsIn:
                case SightMaxNotifications.OperatorAvailabilityChange:
                case SightMaxNotifications.OperatorLogsOut:
                // Queue sign-in status shares the OperatorStatus flash option with the login,
                // logout and availability events.
                case SightMaxNotifications.OperatorCallQueueSignInStatus:
                    {
                        if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.OperatorStatus, subGroup])
                        {
                            bShowNotification = true;
                        }
                    }
                    break;
                case SightMaxNotifications.RequestTransfer:
                case SightMaxNotifications.AcceptTransfer:
                case SightMaxNotifications.RejectTransfer:
                case SightMaxNotifications.WithdrawTransfer:
                    {
                        oChat = (GuiChat)tags[0];
                        segdata = (ChatSegmentSharedData)tags[1];

                        // Same peer test as in NotifyOperator: transfers to or from this operator
                        // use their own option, and others also need queue sign-in.
                        if (segdata.TransferPeerID == m_GuiData.AccountData.Me.SharedData.DataBaseID)
                        {
                            if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatTransfersToOrFromMe, subGroup])
                            {
                                bShowNotification = true;
                            }
                        }
                        else
                        {
                            if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.ChatTransfersToOrFromOthers, subGroup])
                            {
                                if (m_GuiData.AccountData.Me.IsSignedIntoCallQueue(oChat.CallQueue.SharedData.DataBaseID))
                                {
                                    bShowNotification = true;
                                }
                            }
                        }
                    }
                    break;
                case SightMaxNotifications.CallQueueStatus:
                    {
                        if (m_Options[FenvaLio.SightMax.OperatorGUIv3.Options.NotificationOptionsGroup.CallQueueStatus, subGroup])
                        {
                            bShowNotification = true;
                        }
                    }
                    break;

            }

            if (bShowNotification)
            {

                // Calls the FlashWindow overload that takes the form's window handle and a bool,
                // with true.
                FlashWindow(Handle, true);
            }
        }

        #endregion // Notifications


        #region Sound

        /// <summary>
        /// Points each m_SoundFiles entry at a wav file in the AV folder under the application's
        /// base directory, or at null when that file is absent. Code that reads these entries must
        /// allow for null.
        /// </summary>
        private void InitSoundFiles()
        {
            // BaseDirectory is used as is, with "AV\\" appended, so the path only works when
            // BaseDirectory ends in a separator.
            string sRootPath = AppDomain.CurrentDomain.BaseDirectory + "AV\\";
            m_SoundFiles.NewChatRequest = GetPathNameIfExists(sRootPath + "NewChatRequest.wav");
            m_SoundFiles.ChatRequestAccepted = GetPathNameIfExists(sRootPath + "ChatRequestAccepted.wav");
            m_SoundFiles.ChatEnded = GetPathNameIfExists(sRootPath + "ChatEnded.wav");
            m_SoundFiles.NewVisitor = GetPathNameIfExists(sRootPath + "NewVisitor.wav");
            m_SoundFiles.ChatSegment = GetPathNameIfExists(sRootPath + "ChatSegment.wav");
            m_SoundFiles.JoinChat = GetPathNameIfExists(sRootPath + "JoinChat.wav");
            m_SoundFiles.JoinChatAsCoach = GetPathNameIfExists(sRootPath + "JoinChatAsCoach.wav");

            m_SoundFiles.OperatorIM = GetPathNameIfExists(sRootPath + "OperatorIM.wav");
            m_SoundFiles.ChatTransferRequest = GetPathNameIfExists(sRootPath + "ChatTransferRequest.wav");
            m_SoundFiles.ChatTransferAccept = GetPathNameIfExists(sRootPath + "ChatTransferAccept.wav");
            m_SoundFiles.ChatTransferRejected = GetPathNameIfExists(sRootPath + "ChatTransferRejected.wav");
            m_SoundFiles.ChatTransferWithdraw = GetPathNameIfExists(sRootPath + "ChatTransferWithdraw.wav");

            m_SoundFiles.OperatorStatus = GetPathNameIfExists(sRootPath + "OperatorStatus.wav");
            m_SoundFiles.OperatorLeftChat = GetPathNameIfExists(sRootPath + "OperatorLeftChat.wav");
            m_SoundFiles.CallQueueStatus = GetPathNameIfExists(sRootPath + "CallQueueStatus.wav");
            m_SoundFiles.SystemMessage = GetPathNameIfExists(sRootPath + "SystemMessage.wav");
            
            // The OperatorAlert entry is loaded from GenericAlert.wav, not from a file named after
            // the entry.
            m_SoundFiles.OperatorAlert = GetPathNameIfExists(sRootPath + "GenericAlert.wav");
        }

        /// <summary>
        /// Returns the path unchanged when File.Exists finds it, otherwise null. File.Exists also
        /// returns false for null, empty or invalid paths and for files the process can't access,
        /// so those give null too.
        /// </summary>
        private string GetPathNameIfExists(string sPathName)
        {
            if (!File.Exists(sPathName))
                return null;
            else
                return sPathName;
        }

        #endregion // Sound
    }
}

/*
 * Builds DevExpress context menus and submenus for an operator's chat view. The menus cover
 * availability changes, chat transfer targets (other operators, or site and queue pairs), and
 * per-item actions for chat requests, chats, call queues, operators and visitor sessions. Two
 * parallel families exist: one builds `DXMenuItem` trees for a grid popup, and the other builds
 * `BarItem` trees for a `PopupMenu`. In the second family, helper-built items are registered in
 * the ribbon's `Items` collection before being linked. Every handler is supplied by the caller and
 * attached as the item is made, and each item's `Tag` carries the payload that handler reads. The
 * context-menu builders call the transfer and availability builders to produce nested submenus.
 */
using System;
using System.Collections;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Menu;
using DevExpress.Utils.Menu;

using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;

using Telerik.WinControls.UI;

namespace FenvaLio.SightMax.OperatorGUIv3.Utility
{
    /// <summary>
    /// Stateless static helpers. The only shared state they touch is the `RibbonControl.Items`
    /// collection passed in, which owns the bar items the ribbon-based methods create.
    /// </summary>
    internal class MenuHelper
    {
        /// <summary>
        /// Returns a submenu titled after the operator's current availability, with one button for
        /// each of the other three states. It returns null when the availability is none of the
        /// four handled values, and the caller checks for that before linking. The buttons are
        /// cached in the ribbon under fixed ids 900 to 903. The handler is attached only when a
        /// button is first created, so later calls reuse the existing button with whatever handler
        /// it already has.
        /// </summary>
        internal static BarSubItem MakeOperatorAvailabilityMenuItem(GuiOperatorAgent op, ItemClickEventHandler handler, RibbonControl ribbon)
        {
            BarSubItem bsiAvailability = null;
            string menuItemText = null;
            // Maps the current state to its display text. Any other enum value leaves
            // `menuItemText` null, so no submenu is built.
            switch (op.SharedData.Availability)
            {
                case OperatorAgentAvailability.Online:
                    menuItemText = "Online";
                   break;
                case OperatorAgentAvailability.Away:
                    menuItemText = "Away";
                    break;
                case OperatorAgentAvailability.BackInFive:
                    menuItemText = "Back in Five";
                    break;
                case OperatorAgentAvailability.OutForLunch:
                    menuItemText = "Out for Lunch";
                    break;
            }

            if (null != menuItemText)
            {
                bsiAvailability = new BarSubItem();
                // Example: an operator who is Away gets the caption "Change from Away to:".
                bsiAvailability.Caption = "Change from " + menuItemText + " to:";

                // Each block skips the state the operator is already in. An Away operator, for
                // example, gets links for Online, Back in Five and Out for Lunch, three in all.
                if (OperatorAgentAvailability.Online != op.SharedData.Availability)
                {
                    // Looks the button up by its fixed id so repeated calls share one ribbon item
                    // instead of adding another each time. The `as` cast yields null for a missing
                    // item.
                    BarButtonItem mnuOnline = ribbon.Items.FindById(900) as BarButtonItem;
                    if (null == mnuOnline)
                    {
                        mnuOnline = new BarButtonItem();
                        mnuOnline.Caption = "Online";
                        mnuOnline.ItemClick += handler;
                        // The `Tag` holds the target availability, which is the value the click
                        // handler receives for this option.
                        mnuOnline.Tag = OperatorAgentAvailability.Online;
                        mnuOnline.Id = 900;
                        // Registering in `ribbon.Items` makes the ribbon own the item. The submenu
                        // below holds only a link to it.
                        ribbon.Items.Add(mnuOnline);
                    }
                    // A new link is added on every call because the `BarSubItem` itself is created
                    // fresh each time.
                    bsiAvailability.ItemLinks.Add(mnuOnline);
                }

                if (OperatorAgentAvailability.Away != op.SharedData.Availability)
                {
                    BarButtonItem mnuAway = ribbon.Items.FindById(901) as BarButtonItem;
                    if (null == mnuAway)
                    {
                        mnuAway = new BarButtonItem();
                        mnuAway.Caption = "Away";
                        mnuAway.ItemClick += handler;
                        mnuAway.Tag = OperatorAgentAvailability.Away;
                        mnuAway.Id = 901;
                        ribbon.Items.Add(mnuAway);
                    }
                    bsiAvailability.ItemLinks.Add(mnuAway);
                }

                if (OperatorAgentAvailability.BackInFive != op.SharedData.Availability)
                {
                    BarButtonItem mnuBackInFive = ribbon.Items.FindById(902) as BarButtonItem;
                    if (null == mnuBackInFive)
                    {
                        mnuBackInFive = new BarButtonItem();
                        mnuBackInFive.Caption = "Back in Five";
                        mnuBackInFive.ItemClick += handler;
                        mnuBackInFive.Tag = OperatorAgentAvailability.BackInFive;
                        mnuBackInFive.Id = 902;
                        ribbon.Items.Add(mnuBackInFive);
                    }
                    bsiAvailability.ItemLinks.Add(mnuBackInFive);
                }

                if (OperatorAgentAvailability.OutForLunch != op.SharedData.Availability)
                {
                    BarButtonItem mnuOutForLunch = ribbon.Items.FindById(903) as BarButtonItem;
                    if (null == mnuOutForLunch)
                    {
                        mnuOutForLunch = new BarButtonItem();
                        mnuOutForLunch.Caption = "Out for Lunch";
                        mnuOutForLunch.ItemClick += handler;
                        mnuOutForLunch.Tag = OperatorAgentAvailability.OutForLunch;
                        mnuOutForLunch.Id = 903;
                        ribbon.Items.Add(mnuOutForLunch);
                    }
                    bsiAvailability.ItemLinks.Add(mnuOutForLunch);
                }
            }
            return bsiAvailability;
        }

        /// <summary>
        /// Builds the grid-popup transfer submenu and creates the top-level item only when there is
        /// something to list. It returns null when no operator can accept the transfer and `opMe`
        /// has no known sites. Operator targets come first as flat items tagged `{chat, operator}`.
        /// Known sites follow as per-site submenus, each holding one submenu per queue with two
        /// survey options tagged `{chat, SiteID, QueueID, flag}`. The shared handler therefore
        /// receives Tag arrays of two or four elements.
        /// </summary>
        internal static DevExpress.Utils.Menu.DXSubMenuItem BuildTransferMenu(GuiChat chat, GuiOperatorAgent opMe, EventHandler RequestTransferHandler)
        {
            DevExpress.Utils.Menu.DXSubMenuItem bsiTransferTopLevel = null;
            // The sequence of eligible operators comes from
            // `chat.OperatorWhoCanAcceptTransfer(opMe)`. The top-level item is made lazily on the
            // first entry.
            foreach (GuiOperatorAgent opTransferTo in chat.OperatorWhoCanAcceptTransfer(opMe))
            {
                if (bsiTransferTopLevel == null)
                {
                    bsiTransferTopLevel = new DevExpress.Utils.Menu.DXSubMenuItem();
                    bsiTransferTopLevel.Caption = "Transfer " + chat.SharedData.Name + " to:";
                }
                DevExpress.Utils.Menu.DXMenuItem menuItem = new DevExpress.Utils.Menu.DXMenuItem();
                menuItem.Caption = opTransferTo.SharedData.Name;
                // Attaching the `Invoke` method group subscribes a delegate that forwards to the
                // same handler. The site items below attach the handler directly.
                menuItem.Click += RequestTransferHandler.Invoke;
                // Element 0 is the chat and element 1 is the target operator.
                menuItem.Tag = new object[] { chat, opTransferTo };
                bsiTransferTopLevel.Items.Add(menuItem);
            }

            DevExpress.Utils.Menu.DXSubMenuItem bsiOldSiteGrouping = null;
            DevExpress.Utils.Menu.DXMenuItem butTransferOperatorForPrechat;
            DevExpress.Utils.Menu.DXMenuItem butTransferOperatorNoPrechat;
            DevExpress.Utils.Menu.DXSubMenuItem bsiQueue = null;

            // Grouping depends on the order of `KnownSites`. Consecutive entries with the same
            // `SiteName` share one submenu, and a name that reappears later starts a new submenu.
            // Example: sites A, A, B, A produce groups A with 2 queues, B with 1, and A with 1.
            foreach (KnownSite vSiteAndQueue in opMe.SharedData.KnownSites)
            {
                // Needed when no operator targets were found, so that queue targets alone still
                // produce a menu.
                if (bsiTransferTopLevel == null)
                {
                    bsiTransferTopLevel = new DevExpress.Utils.Menu.DXSubMenuItem();
                    bsiTransferTopLevel.Caption = "Transfer " + chat.SharedData.Name + " to:";
                }

                // The first site opens a group. When the name changes, the finished group is added
                // to the top level before a new one starts.
                if (bsiOldSiteGrouping == null)
                {
                    bsiOldSiteGrouping = new DevExpress.Utils.Menu.DXSubMenuItem();
                    bsiOldSiteGrouping.Caption = vSiteAndQueue.SiteName;
                }
                else if (bsiOldSiteGrouping.Caption != vSiteAndQueue.SiteName)
                {
                    bsiTransferTopLevel.Items.Add(bsiOldSiteGrouping);
                    bsiOldSiteGrouping = new DevExpress.Utils.Menu.DXSubMenuItem();
                    bsiOldSiteGrouping.Caption = vSiteAndQueue.SiteName;
                }

                if (vSiteAndQueue.SiteName == bsiOldSiteGrouping.Caption)
                {
                    // One submenu per queue entry, captioned with the queue name and placed under
                    // the current site group.
                    bsiQueue = new DevExpress.Utils.Menu.DXSubMenuItem();
                    bsiQueue.Caption = vSiteAndQueue.QueueName.ToString();

                    butTransferOperatorForPrechat = new DevExpress.Utils.Menu.DXMenuItem();
                    butTransferOperatorForPrechat.Caption = "Pre-Chat Survey";
                    butTransferOperatorForPrechat.Click += RequestTransferHandler;
                    // The fourth element is false for the survey option and true for the skip
                    // option. Both items point at the same site and queue.
                    butTransferOperatorForPrechat.Tag = new object[] { chat, vSiteAndQueue.SiteID, vSiteAndQueue.QueueID, false };

                    butTransferOperatorNoPrechat = new DevExpress.Utils.Menu.DXMenuItem();
                    butTransferOperatorNoPrechat.Caption = "Skip Pre-Chat Survey";
                    butTransferOperatorNoPrechat.Click += RequestTransferHandler;
                    butTransferOperatorNoPrechat.Tag = new object[] { chat, vSiteAndQueue.SiteID, vSiteAndQueue.QueueID, true };

                    bsiQueue.Items.Add(butTransferOperatorForPrechat);
                    bsiQueue.Items.Add(butTransferOperatorNoPrechat);

                    bsiOldSiteGrouping.Items.Add(bsiQueue);
                }
            }

            // The last open group is never added inside the loop, because only a name change adds
            // a group, so it is added here.
            if (bsiOldSiteGrouping != null)
            {
                bsiTransferTopLevel.Items.Add(bsiOldSiteGrouping);
            }

            return bsiTransferTopLevel;
        }

        /// <summary>
        /// Ribbon version of the transfer submenu with the same structure and Tag layout as the
        /// grid version. Each created item is added to `ribbon.Items` and then linked into its
        /// parent. Unlike the availability buttons, nothing is looked up by id, so every call
        /// creates and registers new items.
        /// </summary>
        internal static BarSubItem BuildTransferMenu(GuiChat chat, GuiOperatorAgent opMe, ItemClickEventHandler RequestTransferHandler, RibbonControl ribbon)
        {
            BarSubItem bsiTransferTopLevel = null;
            foreach (GuiOperatorAgent opTransferTo in chat.OperatorWhoCanAcceptTransfer(opMe))
            {
                if (bsiTransferTopLevel == null)
                {
                    bsiTransferTopLevel = new BarSubItem();
                    bsiTransferTopLevel.Caption = "Transfer " + chat.SharedData.Name + " to:";
                }
                BarButtonItem mnuTransferOperator = new BarButtonItem();
                mnuTransferOperator.Caption = opTransferTo.SharedData.Name;
                mnuTransferOperator.ItemClick += RequestTransferHandler;
                mnuTransferOperator.Tag = new object[] { chat, opTransferTo };
                // The item is registered in the ribbon before the link is made, and this order
                // holds for every item in this method.
                ribbon.Items.Add(mnuTransferOperator);
                bsiTransferTopLevel.ItemLinks.Add(mnuTransferOperator);
            }

            BarSubItem bsiOldSiteGrouping = null;
            BarButtonItem butTransferOperatorForPrechat;
            BarButtonItem butTransferOperatorNoPrechat;
            BarSubItem bsiQueue = null;

            foreach (KnownSite vSiteAndQueue in opMe.SharedData.KnownSites)
            {
                if (bsiTransferTopLevel == null)
                {
                    bsiTransferTopLevel = new BarSubItem();
                    bsiTransferTopLevel.Caption = "Transfer " + chat.SharedData.Name + " to:";
                }

                if (bsiOldSiteGrouping == null)
                {
                    bsiOldSiteGrouping = new BarSubItem();
                    bsiOldSiteGrouping.Caption = vSiteAndQueue.SiteName;
                    // A site group is registered as soon as it is created but is linked into the
                    // top level only when it is finished, either below or after the loop.
                    ribbon.Items.Add(bsiOldSiteGrouping);
                }
                else if (bsiOldSiteGrouping.Caption != vSiteAndQueue.SiteName)
                {
                    bsiTransferTopLevel.ItemLinks.Add(bsiOldSiteGrouping);
                    bsiOldSiteGrouping = new BarSubItem();
                    bsiOldSiteGrouping.Caption = vSiteAndQueue.SiteName;
                    ribbon.Items.Add(bsiOldSiteGrouping);
                }

                // Each queue gets a `BarSubItem` with two registered buttons. The Tag layout
                // matches the grid version: the fourth element is false to show the pre-chat
                // survey and true to skip it.
                if (vSiteAndQueue.SiteName == bsiOldSiteGrouping.Caption)
                {
                    bsiQueue = new BarSubItem();
                    bsiQueue.Caption = vSiteAndQueue.QueueName;
                    ribbon.Items.Add(bsiQueue);

                    butTransferOperatorForPrechat = new BarButtonItem();
                    butTransferOperatorForPrechat.Caption = "Pre-Chat Survey";
                    butTransferOperatorForPrechat.ItemClick += RequestTransferHandler;
                    butTransferOperatorForPrechat.Tag = new object[] { chat, vSiteAndQueue.SiteID, vSiteAndQueue.QueueID, false };
                    ribbon.Items.Add(butTransferOperatorForPrechat);

                    butTransferOperatorNoPrechat = new BarButtonItem();
                    butTransferOperatorNoPrechat.Caption = "Skip Pre-Chat Survey";
                    butTransferOperatorNoPrechat.ItemClick += RequestTransferHandler;
                    butTransferOperatorNoPrechat.Tag = new object[] { chat, vSiteAndQueue.SiteID, vSiteAndQueue.QueueID, true };
                    ribbon.Items.Add(butTransferOperatorNoPrechat);

                    bsiQueue.ItemLinks.Add(butTransferOperatorForPrechat);
                    bsiQueue.ItemLinks.Add(butTransferOperatorNoPrechat);

                    bsiOldSiteGrouping.ItemLinks.Add(bsiQueue);
                }
            }

            // Adds the final site group, which the loop leaves unlinked.
            if (bsiOldSiteGrouping != null)
            {
                bsiTransferTopLevel.ItemLinks.Add(bsiOldSiteGrouping);
            }

            return bsiTransferTopLevel;
        }

        /// <summary>
        /// Walks the subtree depth-first and adds each descendant whose `Tag` is a `GuiChat`. When
        /// `bOnlyEndedChats` is set, only chats in the Ended state are added. The starting node
        /// itself is never examined. Nodes without a chat tag are skipped, but their children are
        /// still visited. The caller must pass a non-null list, which is only appended to.
        /// </summary>
        internal static void GetChatNodes(RadTreeNode tnStartingNode, bool bOnlyEndedChats, ref ArrayList arNodes)
        {
            foreach (RadTreeNode tnCurrent in tnStartingNode.Nodes)
            {
                // Recursing before testing the current node puts descendants ahead of their
                // parent. Example: root holding ended chat C1, which holds active chat C2, yields
                // [C2, C1] with the flag off and [C1] with it on.
                GetChatNodes(tnCurrent, bOnlyEndedChats, ref arNodes);

                GuiChat chat = tnCurrent.Tag as GuiChat;
                if (chat != null)
                {
                    if (!bOnlyEndedChats || ChatState.Ended == chat.SharedData.State)
                    {
                        arNodes.Add(tnCurrent);
                    }
                }
            }
        }

        /// <summary>
        /// Fills a grid popup menu in two independent parts. Visitor-session actions come first,
        /// then at most one chat-related group, where a chat request takes precedence over a chat.
        /// Items are appended to `ctx`, and each click handler receives its target through `Tag`.
        /// </summary>
        internal static void CreateChatContextMenu(ref DevExpress.XtraGrid.Menu.GridViewMenu ctx, object tnRemoveEndedChatsUnderMe, GuiOperatorAgent opMe, GuiChatRequest chatRequest, GuiChat chat, GuiCallQueue cq, GuiOperatorAgent op, GuiVisitorAgentSession session, EventHandler AcceptSpecificChatHandler, EventHandler LeaveChatHandler, EventHandler RequestTransferHandler, EventHandler AcceptTransferHandler, EventHandler RejectTransferHandler, EventHandler WithdrawTransferRequestHandler, EventHandler JoinChatHandler, EventHandler CoachChatHandler, EventHandler InviteSessionToChatHandler, EventHandler BanVisitorHandler, EventHandler ReleaseVisitorBanHandler, EventHandler TextInviteSessionToChatHandler, EventHandler PushSession, EventHandler RemoveEndedChat)
        {
            // Session actions appear only when the session allows an invite. The ban and push
            // items are in the same block, so they are hidden whenever inviting is not allowed.
            if (session != null && session.CanInviteToChat)
            {
                string inviteMenuText;
                int iNumPreviousInvites = session.SharedData.NumberOfPreviousChatInvites;
                if (iNumPreviousInvites == 0)
                {
                    inviteMenuText = "Invite to Chat";
                }
                else
                {
                    // Example: 1 previous invite gives "Invite to Chat (1 Previous Invite)", and 3
                    // give "Invite to Chat (3 Previous Invites)".
                    inviteMenuText = "Invite to Chat (" + iNumPreviousInvites + " Previous Invite" + (iNumPreviousInvites == 1 ? "" : "s") + ")";
                }
                DevExpress.Utils.Menu.DXMenuItem mnuInvite = new DevExpress.Utils.Menu.DXMenuItem();
                mnuInvite.Caption = inviteMenuText;
                mnuInvite.Click += InviteSessionToChatHandler;
                mnuInvite.Tag = session;
                ctx.Items.Add(mnuInvite);

                // A check item whose click goes to the text-invite handler, with the session as
                // its tag.
                DevExpress.Utils.Menu.DXMenuCheckItem chkSendTextMessage = new DevExpress.Utils.Menu.DXMenuCheckItem();
                chkSendTextMessage.Caption = "Send Text Invite";
                chkSendTextMessage.Click += TextInviteSessionToChatHandler;
                chkSendTextMessage.Tag = session;
                ctx.Items.Add(chkSendTextMessage);

                // Exactly one of Ban and Release is offered, depending on the visitor's banned
                // flag. Both are tagged with the visitor, not the session.
                if (!session.Visitor.SharedData.IsBannedVisitor)
                {
                    DevExpress.Utils.Menu.DXMenuItem mnuBanVisitor = new DevExpress.Utils.Menu.DXMenuItem();
                    mnuBanVisitor.Caption = "Ban Visitor";
                    mnuBanVisitor.Click += BanVisitorHandler;
                    mnuBanVisitor.Tag = session.Visitor;
                    ctx.Items.Add(mnuBanVisitor);
                }
                else
                {
                    DevExpress.Utils.Menu.DXMenuItem mnuReleaseVisitorBan = new DevExpress.Utils.Menu.DXMenuItem();
                    mnuReleaseVisitorBan.Caption = "Release Visitor Ban";
                    mnuReleaseVisitorBan.Click += ReleaseVisitorBanHandler;
                    mnuReleaseVisitorBan.Tag = session.Visitor;
                    ctx.Items.Add(mnuReleaseVisitorBan);
                }
                DevExpress.Utils.Menu.DXMenuItem mnuPush = new DevExpress.Utils.Menu.DXMenuItem();
                mnuPush.Caption = "Push Visitor";
                mnuPush.Click += PushSession.Invoke;
                mnuPush.Tag = session;
                ctx.Items.Add(mnuPush);
            }

            // When a chat request is present, only the accept item is added, even if a chat is
            // also passed.
            if (chatRequest != null)
            {
                DevExpress.Utils.Menu.DXMenuItem mnuAcceptChatRequest = new DevExpress.Utils.Menu.DXMenuItem();
                // Example: a request whose name is "Alex" gives the caption "Accept Chat Request
                // for Alex".
                mnuAcceptChatRequest.Caption = string.Format("Accept Chat Request for {0}", chatRequest.SharedData.Name);
                mnuAcceptChatRequest.Click += AcceptSpecificChatHandler;
                mnuAcceptChatRequest.Tag = chatRequest;
                ctx.Items.Add(mnuAcceptChatRequest);
            }
            else if (chat != null)
            {
                // For a transferring chat, the withdraw check runs first. An operator who passes
                // both checks sees only Withdraw, and one who passes neither sees nothing.
                if (ChatState.Transferring == chat.SharedData.State)
                {
                    if (chat.CanWithdrawTransferRequest(opMe))
                    {
                        string transferDestination = chat.TransferRecipient.SharedData.Name;
                        DevExpress.Utils.Menu.DXMenuItem mnuWithdrawTransferChat = new DevExpress.Utils.Menu.DXMenuItem();
                        mnuWithdrawTransferChat.Caption = "Withdraw Transfer Request to " + transferDestination;
                        mnuWithdrawTransferChat.Click += WithdrawTransferRequestHandler;
                        mnuWithdrawTransferChat.Tag = chat;
                        ctx.Items.Add(mnuWithdrawTransferChat);
                    }
                    else if (chat.CanAcceptTransferRequest(opMe))
                    {
                        // The initiator's name labels both the Accept and Reject items, and both
                        // are tagged with the chat.
                        string transferingFrom = chat.TransferInitiator.SharedData.Name;
                        DevExpress.Utils.Menu.DXMenuItem mnuAcceptTransferChat = new DevExpress.Utils.Menu.DXMenuItem();
                        mnuAcceptTransferChat.Caption = "Accept Transfer Request From " + transferingFrom;
                        mnuAcceptTransferChat.Click += AcceptTransferHandler;
                        mnuAcceptTransferChat.Tag = chat;
                        ctx.Items.Add(mnuAcceptTransferChat);

                        DevExpress.Utils.Menu.DXMenuItem mnuRejectTransferChat = new DevExpress.Utils.Menu.DXMenuItem();
                        mnuRejectTransferChat.Caption = "Reject Transfer Request From " + transferingFrom;
                        mnuRejectTransferChat.Click += RejectTransferHandler;
                        mnuRejectTransferChat.Tag = chat;
                        ctx.Items.Add(mnuRejectTransferChat);
                    }
                }
                else if (ChatState.Active == chat.SharedData.State)
                {
                    // A participant can leave the chat. When exactly one operator is
                    // participating, the caption reads "End Chat" instead of "Leave Chat".
                    if (chat.IsParticipating(opMe))
                    {
                        string leaveMenuText = chat.SharedData.ParticipatingOperatorAgents.Count == 1 ? "End Chat" : "Leave Chat";
                        DevExpress.Utils.Menu.DXMenuItem mnuLeaveChat = new DevExpress.Utils.Menu.DXMenuItem();
                        mnuLeaveChat.Caption = leaveMenuText;
                        mnuLeaveChat.Click += LeaveChatHandler;
                        mnuLeaveChat.Tag = chat;
                        ctx.Items.Add(mnuLeaveChat);

                        DevExpress.Utils.Menu.DXSubMenuItem bsiTransfer = null;
                        // In this version only the chat owner is offered the transfer submenu,
                        // which may still be null when there are no targets.
                        if (chat.ChatOwner == opMe)
                        {
                            bsiTransfer = BuildTransferMenu(chat, opMe, RequestTransferHandler);
                        }
                        if (null != bsiTransfer)
                        {
                            ctx.Items.Add(bsiTransfer);
                        }
                    }
                    else
                    {
                        // Non-participants get Join and Coach, both tagged with the chat.
                        DevExpress.Utils.Menu.DXMenuItem mnuJoinChat = new DevExpress.Utils.Menu.DXMenuItem();
                        mnuJoinChat.Caption = "Join Chat";
                        mnuJoinChat.Click += JoinChatHandler;
                        mnuJoinChat.Tag = chat;
                        ctx.Items.Add(mnuJoinChat);
                        DevExpress.Utils.Menu.DXMenuItem mnuCoachChat = new DevExpress.Utils.Menu.DXMenuItem();
                        mnuCoachChat.Caption = "Coach Chat";
                        mnuCoachChat.Click += CoachChatHandler;
                        mnuCoachChat.Tag = chat;
                        ctx.Items.Add(mnuCoachChat);
                    }
                }
                else if (ChatState.Ended == chat.SharedData.State)
                {
                    // An ended chat gets a single remove item tagged with the chat. States other
                    // than Transferring, Active and Ended add nothing here.
                    DevExpress.Utils.Menu.DXMenuItem mnuRemoveEndedChat = new DevExpress.Utils.Menu.DXMenuItem();
                    mnuRemoveEndedChat.Caption = "Remove Ended Chat";
                    mnuRemoveEndedChat.Click += RemoveEndedChat;
                    mnuRemoveEndedChat.Tag = chat;
                    ctx.Items.Add(mnuRemoveEndedChat);
                }
            }
        }

        /// <summary>
        /// Fills a ribbon popup menu. The checks run in priority order: chat request, chat, call
        /// queue, then operator, and only the first non-null target contributes items. A "remove
        /// ended chats under" item is appended afterwards whenever a tree node is given. Submenus
        /// from the helper methods are registered in `ribbon`.
        /// </summary>
        internal static void CreateChatContextMenu(ref DevExpress.XtraBars.PopupMenu ctx, RadTreeNode tnRemoveEndedChatsUnderMe, GuiOperatorAgent opMe, GuiChatRequest chatRequest, GuiChat chat, GuiCallQueue cq, GuiOperatorAgent op, GuiVisitorAgentSession session, ItemClickEventHandler ChangeCallQueueSignInStatus, ItemClickEventHandler StartImHandler, ItemClickEventHandler RemoveEndedChatsUnderNodeHandler, ItemClickEventHandler ChangeAvailabilityHandler, ItemClickEventHandler AcceptSpecificChatHandler, ItemClickEventHandler LeaveChatHandler, ItemClickEventHandler RequestTransferHandler, ItemClickEventHandler AcceptTransferHandler, ItemClickEventHandler RejectTransferHandler, ItemClickEventHandler WithdrawTransferRequestHandler, ItemClickEventHandler JoinChatHandler, ItemClickEventHandler CoachChatHandler, RibbonControl ribbon)
        {
            if (chatRequest != null)
            {
                BarButtonItem mnuAcceptChatRequest = new BarButtonItem();
                mnuAcceptChatRequest.Caption = string.Format("Accept Chat Request for {0}", chatRequest.SharedData.Name);
                mnuAcceptChatRequest.ItemClick += AcceptSpecificChatHandler;
                mnuAcceptChatRequest.Tag = chatRequest;
                // As in the grid version, a chat request excludes every chat, queue and operator
                // item.
                ctx.ItemLinks.Add(mnuAcceptChatRequest);
            }
            else if (chat != null)
            {
                if (ChatState.Transferring == chat.SharedData.State)
                {
                    // The withdraw check takes precedence over the accept and reject check, as in
                    // the grid version.
                    if (chat.CanWithdrawTransferRequest(opMe))
                    {
                        string transferDestination = chat.TransferRecipient.SharedData.Name;
                        BarButtonItem mnuWithdrawTransferChat = new BarButtonItem();
                        mnuWithdrawTransferChat.Caption = "Withdraw Transfer Request to " + transferDestination;
                        mnuWithdrawTransferChat.ItemClick += WithdrawTransferRequestHandler;
                        mnuWithdrawTransferChat.Tag = chat;
                        ctx.ItemLinks.Add(mnuWithdrawTransferChat);
                    }
                    else if (chat.CanAcceptTransferRequest(opMe))
                    {
                        string transferingFrom = chat.TransferInitiator.SharedData.Name;
                        BarButtonItem mnuAcceptTransferChat = new BarButtonItem();
                        mnuAcceptTransferChat.Caption = "Accept Transfer Request From " + transferingFrom;
                        mnuAcceptTransferChat.ItemClick += AcceptTransferHandler;
                        mnuAcceptTransferChat.Tag = chat;
                        ctx.ItemLinks.Add(mnuAcceptTransferChat);

                        BarButtonItem mnuRejectTransferChat = new BarButtonItem();
                        mnuRejectTransferChat.Caption = "Reject Transfer Request From " + transferingFrom;
                        mnuRejectTransferChat.ItemClick += RejectTransferHandler;
                        mnuRejectTransferChat.Tag = chat;
                        ctx.ItemLinks.Add(mnuRejectTransferChat);
                    }
                }
                else if (ChatState.Ended == chat.SharedData.State)
                {
                    // The remove item appears only when no visitor session is given. It is tagged
                    // with `chat.Node`, so the remove handler receives a tree node here, just as
                    // it does for the final item below.
                    if (session == null)
                    {
                        BarButtonItem mnuRemoveEndedChat = new BarButtonItem();
                        mnuRemoveEndedChat.Caption = "Remove Ended Chat";
                        mnuRemoveEndedChat.ItemClick += RemoveEndedChatsUnderNodeHandler;
                        mnuRemoveEndedChat.Tag = chat.Node;
                        ctx.ItemLinks.Add(mnuRemoveEndedChat);
                    }
                }
                else
                {
                    if (chat.IsParticipating(opMe))
                    {
                        // Example: with 1 participating operator the caption is "End Chat", and
                        // with 2 it is "Leave Chat".
                        string leaveMenuText = chat.SharedData.ParticipatingOperatorAgents.Count == 1 ? "End Chat" : "Leave Chat";
                        BarButtonItem mnuLeaveChat = new BarButtonItem();
                        mnuLeaveChat.Caption = leaveMenuText;
                        mnuLeaveChat.ItemClick += LeaveChatHandler;
                        mnuLeaveChat.Tag = chat;
                        ctx.ItemLinks.Add(mnuLeaveChat);

                        // Here any participant, not only the owner, gets the transfer submenu. It
                        // is linked only when the helper found at least one target.
                        BarSubItem bsiTransfer = BuildTransferMenu(chat, opMe, RequestTransferHandler, ribbon);
                        if (null != bsiTransfer)
                        {
                            ctx.ItemLinks.Add(bsiTransfer);
                        }
                    }
                    else
                    {
                        BarButtonItem mnuJoinChat = new BarButtonItem();
                        mnuJoinChat.Caption = "Join Chat";
                        mnuJoinChat.ItemClick += JoinChatHandler;
                        mnuJoinChat.Tag = chat;
                        ctx.ItemLinks.Add(mnuJoinChat);
                        BarButtonItem mnuCoachChat = new BarButtonItem();
                        mnuCoachChat.Caption = "Coach Chat";
                        mnuCoachChat.ItemClick += CoachChatHandler;
                        mnuCoachChat.Tag = chat;
                        ctx.ItemLinks.Add(mnuCoachChat);
                    }
                }
            }
            else if (cq != null)
            {
                string menuText;
                // The caption reflects whether `opMe` is signed into the queue, looked up by its
                // database id. The same handler serves both directions and receives the queue
                // through `Tag`.
                if(opMe.IsSignedIntoCallQueue(cq.SharedData.DataBaseID))
                {
                    menuText = "Sign out of " + cq.SharedData.Name + " queue";
                }
                else
                {
                    menuText = "Sign into " + cq.SharedData.Name + " queue";
                }
                BarButtonItem mniChangeQueueLogStatus = new BarButtonItem();
                mniChangeQueueLogStatus.Caption = menuText;
                mniChangeQueueLogStatus.ItemClick += ChangeCallQueueSignInStatus;
                mniChangeQueueLogStatus.Tag = cq;
                ctx.ItemLinks.Add(mniChangeQueueLogStatus);
            }
            else if (op != null)
            {
                // Selecting yourself offers the availability submenu, which can be null for an
                // unhandled state. Selecting another operator offers IM instead.
                if (op == opMe)
                {
                    BarSubItem mnuChangeAvailability = MakeOperatorAvailabilityMenuItem(opMe, ChangeAvailabilityHandler, ribbon);
                    if (mnuChangeAvailability != null)
                    {
                        ctx.ItemLinks.Add(mnuChangeAvailability);
                    }
                }
                else
                {
                    BarButtonItem mniStartIm = new BarButtonItem();
                    // An online operator gets "Send an IM to"; an offline one gets "Get IM history
                    // with". Both use the same handler and operator tag.
                    if (op.Online)
                    {
                        mniStartIm.Caption = "Send an IM to " + op.SharedData.Name;
                    }
                    else
                    {
                        mniStartIm.Caption = "Get IM history with " + op.SharedData.Name;
                    }
                    mniStartIm.ItemClick += StartImHandler;
                    mniStartIm.Tag = op;
                    ctx.ItemLinks.Add(mniStartIm);
                }
            }

            // Added regardless of which branch ran above. The item is tagged with the node, and
            // its caption uses the node's text.
            if (null != tnRemoveEndedChatsUnderMe)
            {
                string ctl = "Remove ended chats under " + tnRemoveEndedChatsUnderMe.Text;
                BarButtonItem mniRemoveEndedChatsUnderMe = new BarButtonItem();
                mniRemoveEndedChatsUnderMe.Caption = ctl;
                mniRemoveEndedChatsUnderMe.ItemClick += RemoveEndedChatsUnderNodeHandler;
                mniRemoveEndedChatsUnderMe.Tag = tnRemoveEndedChatsUnderMe;
                ctx.ItemLinks.Add(mniRemoveEndedChatsUnderMe);
            }
        }
    }
}

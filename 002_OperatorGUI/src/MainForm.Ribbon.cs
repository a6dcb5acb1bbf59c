/*
 * Handles the main window's user events for the operator tree, the chats tree, the system tray
 * menu, the ribbon status items, the reports and about dialogs, and dock panel switching. Context
 * menus are rebuilt on every right-click. The old bar items are disposed, their links cleared, and
 * MenuHelper then fills the menu from the clicked node's Tag, wiring each item back to a handler
 * in this class. Every availability change goes through ChangeOperatorAvailability, which updates
 * m_GuiData, the toggle item's Tag, the four status check items and the logged-in operator's tree
 * nodes. The visitor detail panes are refreshed through ConditionalBrowse, which loads only panels
 * that are standalone and visible, or that are the active tab of a container. Most handlers catch
 * every exception and pass its text to TraceGui, so a failing handler leaves the UI running.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing.Text;
using System.Windows.Forms;
using C1.Win.C1Spell;
using System.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using FenvaLio.SightMax.OperatorGUIv3.Agent;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Reports;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Agent.Operator;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Ribbon And Data Management
        void OnLeaveChat(object sender, System.EventArgs e)
        {
            try
            {
                // The clicked DXMenuItem carries the chat in its Tag, and LeaveChat receives it.
                // If the sender is not a DXMenuItem, the null dereference is caught below and only
                // traced.
                DevExpress.Utils.Menu.DXMenuItem mi = sender as DevExpress.Utils.Menu.DXMenuItem;
                FenvaLio.SightMax.OperatorGUIv3.Chat.GuiChat chat = mi.Tag as FenvaLio.SightMax.OperatorGUIv3.Chat.GuiChat;
                LeaveChat(chat);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }
        private void OnDblClkOperatorsTV(object sender, System.EventArgs e)
        {
            try
            {
                // The double-click acts on whatever node is selected at that moment, not on a
                // hit-test at the mouse position. HandleDoubleClickedTreeNode returns early when
                // nothing is selected.
                RadTreeNode tn = (sender as RadTreeView).SelectedNode;
                HandleDoubleClickedTreeNode(tn);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnMouseUpOperatorsTV(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Only the right button builds a menu; other buttons fall through without touching
                // the selection or m_OperatorTreeCTX.
                if (e.Button == MouseButtons.Right)
                {
                    RadTreeView treeview = (RadTreeView)sender;
                    Point location = new Point(e.X, e.Y);
                    // The hit-test uses the control-relative mouse coordinates. Clicking empty
                    // space returns null, and the handler leaves the current selection and the
                    // previous menu contents as they were.
                    RadTreeNode focussedTn = treeview.GetNodeAt(location.X, location.Y);
                    if (focussedTn == null)
                        return;
                    if (treeview.SelectedNode != focussedTn)
                        treeview.SelectedNode = focussedTn; // this way when right clicking on an item it gets selected
                    // The old items are disposed while their links still exist, and only then are
                    // the links cleared; reversing the order would leave nothing to dispose.
                    DisposeBarItems(m_OperatorTreeCTX.ItemLinks);
                    m_OperatorTreeCTX.ItemLinks.Clear();
                    if (focussedTn.Tag is FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent)
                    {
                        FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent op = (FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent)focussedTn.Tag;
                        FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent loggedInOp = m_GuiData.LoggedInOperator;
                        // This is a reference comparison with the shared LoggedInOperator object,
                        // so only the node for the current user gets the availability submenu.
                        if (op == loggedInOp)
                        {
                            BarSubItem bi = FenvaLio.SightMax.OperatorGUIv3.Utility.MenuHelper.MakeOperatorAvailabilityMenuItem(loggedInOp, new DevExpress.XtraBars.ItemClickEventHandler(OnChangeOperatorAvailability), ribbonControl1);
                            if (bi != null)
                                m_OperatorTreeCTX.ItemLinks.Add(bi);
                        }
                        else if ((FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Offline != loggedInOp.SharedData.Availability))
                        {
                            // For any other operator, an IM item is offered only while the
                            // logged-in operator is not Offline. When MakeOperatorIMMenuItem
                            // returns null, the menu stays empty.
                            DevExpress.XtraBars.BarBaseButtonItem bi = MakeOperatorIMMenuItem(op);
                            if (bi != null)
                                m_OperatorTreeCTX.ItemLinks.Add(bi);
                        }
                    }
                    else if (focussedTn.Tag is FenvaLio.SightMax.OperatorGUIv3.Chat.GuiChat)
                    {
                        // Each argument casts the same Tag with "as", so every parameter whose
                        // type does not match the Tag is null; this branch is entered only for
                        // GuiChat tags. The menu field is passed by ref so MenuHelper fills this
                        // instance, and the handlers given here are what its items call back.
                        FenvaLio.SightMax.OperatorGUIv3.Utility.MenuHelper.CreateChatContextMenu(
                            ref this.m_OperatorTreeCTX,
                            treeview.SelectedNode,
                            m_GuiData.LoggedInOperator,
                            treeview.SelectedNode.Tag as GuiChatRequest,
                            treeview.SelectedNode.Tag as GuiChat,
                            treeview.SelectedNode.Tag as GuiCallQueue,
                            treeview.SelectedNode.Tag as FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent,
                            null,
                            new DevExpress.XtraBars.ItemClickEventHandler(OnChangeCallQueueSignInStatus),
                            new DevExpress.XtraBars.ItemClickEventHandler(OnStartIM),
                            new ItemClickEventHandler(OnRemoveEndedChatsUnderNode),
                            new ItemClickEventHandler(OnChangeOperatorAvailability),
                            new ItemClickEventHandler(OnAcceptSpecificChat),
                            new ItemClickEventHandler(OnLeaveChat),
                            new ItemClickEventHandler(OnRequestTransfer),
                            new ItemClickEventHandler(OnAcceptTransfer),
                            new ItemClickEventHandler(OnRejectTransfer),
                            new ItemClickEventHandler(OnWithdrawTransferRequest),
                            new ItemClickEventHandler(OnJoinChat),
                            new ItemClickEventHandler(OnJoinChatAsCoach),
                            ribbonControl1
                            );

                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnDblClkChatsTV(object sender, System.EventArgs e)
        {
            try
            {
                // Same path as the operators tree: the selected node goes to
                // HandleDoubleClickedTreeNode.
                RadTreeNode tn = (sender as RadTreeView).SelectedNode;
                HandleDoubleClickedTreeNode(tn);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnMouseUpChatsTV(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Unlike the operators tree, the selection is assigned unconditionally, so
                    // right-clicking empty space clears it and skips the menu. This assignment
                    // also leaves OnChatTVNodeSelected attached, unlike
                    // SelectChatsTVNodeWithoutSelectEvent.
                    m_tvChats.SelectedNode = m_tvChats.GetNodeAt(e.X, e.Y);
                    if (m_tvChats.SelectedNode != null)
                    {
                        // Disposal again comes before Clear. Here every Tag type (request, chat,
                        // call queue or operator) goes to MenuHelper through the as-casts.
                        DisposeBarItems(m_ChatOptionsCTX.ItemLinks);
                        m_ChatOptionsCTX.ItemLinks.Clear();
                        FenvaLio.SightMax.OperatorGUIv3.Utility.MenuHelper.CreateChatContextMenu(
                            ref m_ChatOptionsCTX,
                            m_tvChats.SelectedNode,
                            m_GuiData.LoggedInOperator,
                            m_tvChats.SelectedNode.Tag as GuiChatRequest,
                            m_tvChats.SelectedNode.Tag as GuiChat,
                            m_tvChats.SelectedNode.Tag as GuiCallQueue,
                            m_tvChats.SelectedNode.Tag as FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent,
                            null,
                            new DevExpress.XtraBars.ItemClickEventHandler(OnChangeCallQueueSignInStatus),
                            new DevExpress.XtraBars.ItemClickEventHandler(OnStartIM),
                            new ItemClickEventHandler(OnRemoveEndedChatsUnderNode),
                            new ItemClickEventHandler(OnChangeOperatorAvailability),
                            new ItemClickEventHandler(OnAcceptSpecificChat),
                            new ItemClickEventHandler(OnLeaveChat),
                            new ItemClickEventHandler(OnRequestTransfer),
                            new ItemClickEventHandler(OnAcceptTransfer),
                            new ItemClickEventHandler(OnRejectTransfer),
                            new ItemClickEventHandler(OnWithdrawTransferRequest),
                            new ItemClickEventHandler(OnJoinChat),
                            new ItemClickEventHandler(OnJoinChatAsCoach),
                            ribbonControl1
                            );
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }

        /// <summary>
        /// The body is empty, so the grid cells keep their default drawing.
        /// </summary>
        private void m_VisitorGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {

        }

        /// <summary>
        /// Scans data row handles from 0 up to DataRowCount - 1 and compares each DataRow by
        /// reference; the first match wins. For rows A, B, C, looking for C returns 2. A row that
        /// is not found, or a view with no rows, gives InvalidRowHandle.
        /// </summary>
        private int FindRowHandleByDataRow(GridView view, DataRow row)
        {
            for (int i = 0; i < view.DataRowCount; i++)
            {
                if (row == view.GetDataRow(i))
                    return i;
            }
            return GridControl.InvalidRowHandle;
        }

        private void SyncSitesTVtoChatsTV()
        {
            // A value of -1 means the selected chat node has no site context; together with a
            // missing or non-website site selection, or ids that already match, it leaves the
            // sites tree untouched.
            int ChatTVNodesSiteId = GetSelectedChatTVNodeSiteIDContext();
            FenvaLio.SightMax.OperatorGUIv3.Website.GuiWebsite siteTvNodeSite = m_tvSites.SelectedNode == null ? null : m_tvSites.SelectedNode.Tag as FenvaLio.SightMax.OperatorGUIv3.Website.GuiWebsite;
            if (siteTvNodeSite != null && ChatTVNodesSiteId != -1 && siteTvNodeSite.SharedData.DataBaseID != ChatTVNodesSiteId)
            {
                FenvaLio.SightMax.OperatorGUIv3.Website.GuiWebsite similarDesiredSite;
                // Only the children of the second root node are searched. The first site whose
                // DataBaseID equals the chat's site id is selected; if none matches, the selection
                // stays where it was.
                foreach (RadTreeNode curNode in m_tvSites.Nodes[1].Nodes)
                {
                    similarDesiredSite = curNode.Tag as FenvaLio.SightMax.OperatorGUIv3.Website.GuiWebsite; ;
                    if (similarDesiredSite.SharedData.DataBaseID == ChatTVNodesSiteId)
                    {
                        m_tvSites.SelectedNode = curNode;
                        break;
                    }
                }
            }
        }

        private void OnShowChatsToAccept(object sender, System.EventArgs e)
        {

        }

        private void OnShowNewResponseSegments(object sender, System.EventArgs e)
        {
            try
            {
                // The popup opens at the current screen cursor position rather than anchored to
                // any control.
                m_RespondCTX.ShowPopup(System.Windows.Forms.Cursor.Position);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnGotoMyPrevChat(object sender, System.EventArgs e)
        {
            try
            {
                // The false argument steps backward through the operator's chats; OnGotoMyNextChat
                // passes true.
                GetMyChat(false);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnGotoMyNextChat(object sender, System.EventArgs e)
        {
            try
            {
                GetMyChat(true);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }

        private void OnRemoveEndedChatsUnderNode(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The bar item's Tag holds the tree node the menu was built for, not the chat
                // itself.
                RadTreeNode tn = (RadTreeNode)e.Item.Tag;
                if (tn.Tag is FenvaLio.SightMax.OperatorGUIv3.Chat.GuiChat)
                {
                    FenvaLio.SightMax.OperatorGUIv3.Chat.GuiChat chat = (FenvaLio.SightMax.OperatorGUIv3.Chat.GuiChat)tn.Tag;
                    // A single chat node is removed only once its state is Ended.
                    // SetChatNode(null) then drops the chat's link to the detached node so later
                    // updates do not touch it.
                    if (ChatState.Ended == chat.SharedData.State)
                    {
                        tn.Remove();
                        chat.SetChatNode(null);
                    }
                }
                else
                    RemoveEndedChatsUnderTN(tn);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        void OutputTree(Telerik.WinControls.UI.RadTreeNodeCollection collection)
        {
            // Walks the tree depth-first and writes a trace line for every GuiChat-tagged node. It
            // expects each such node to have both a parent and a grandparent, since it reads their
            // Text.
            foreach (Telerik.WinControls.UI.RadTreeNode curNode in collection)
            {
                if (curNode.Tag is GuiChat)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("FOUND HIDDEN CHAT: {0}, Parent: {1}, parent of Parent: {2}", curNode.Text, curNode.Parent.Text, curNode.Parent.Parent.Text));
                }
                if (curNode.Nodes.Count > 0)
                    OutputTree(curNode.Nodes);
            }
        }

        private void OnEnterChatTab(object sender, System.EventArgs e)
        {
            try
            {
                // Entering the chat tab moves keyboard focus into the chat control.
                m_ChatCtrl.SetChatFocus();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void dockManager1_ActiveChildChanged(object sender, DevExpress.XtraBars.Docking.DockPanelEventArgs e)
        {
            // Nothing is refreshed while no visitor row is focused; a negative handle covers both
            // an empty grid and group rows.
            if (m_VisitorGridView.FocusedRowHandle < 0)
                return;
            try
            {
                // Panels are matched by Name for the co-browse, map and history panes, but by
                // reference for the chat panels. A container panel matches none of these and falls
                // to the ActiveChild checks below.
                if (e.Panel.Name == this.m_CoBrowsePanel.Name || e.Panel.Name == this.m_VirtualEarthPanel.Name || e.Panel.Name == this.m_ChatHistoryPanel.Name)
                {
                    // The focused visitor row's Tag is cast directly to the session;
                    // ConditionalBrowse then loads only the panes that are actually showing.
                    GuiVisitorAgentSession s = (GuiVisitorAgentSession)this.SelectedXDataRow.Tag;
                    ConditionalBrowse(s);
                }
                else if (e.Panel == m_myChatsDP)
                {
                    UpdateMyChatsGV();
                }
                else if (e.Panel == m_ChatDockPanel)
                    UpdateFilteredChatList();
                else if (e.Panel.HasChildren)
                {
                    // For a tabbed container, only the newly active tab is refreshed, using the
                    // same order of checks as for a standalone panel.
                    if (e.Panel.ActiveChild.Name == this.m_CoBrowsePanel.Name || e.Panel.ActiveChild.Name == this.m_VirtualEarthPanel.Name || e.Panel.ActiveChild.Name == this.m_ChatHistoryPanel.Name)
                    {
                        GuiVisitorAgentSession s = (GuiVisitorAgentSession)this.SelectedXDataRow.Tag;
                        ConditionalBrowse(s);
                    }
                    else if (e.Panel.ActiveChild == m_ChatDockPanel)
                        UpdateFilteredChatList();
                    else if (e.Panel.ActiveChild == m_myChatsDP)
                        UpdateMyChatsGV();
                }

            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnChangeCallQueueSignInStatus(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The bar item's Tag holds the call queue, which m_GuiData receives.
                FenvaLio.SightMax.OperatorGUIv3.Website.GuiCallQueue cq = (FenvaLio.SightMax.OperatorGUIv3.Website.GuiCallQueue)e.Item.Tag;
                m_GuiData.ChangeCallQueueSignInStatus(cq);
                FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent op = m_GuiData.LoggedInOperator;
                // The operator's icon can appear in more than one tree node, so every node
                // returned for the logged-in operator is refreshed. This uses the flags (false,
                // true), where ChangeOperatorAvailability uses (true, false).
                ArrayList tns = this.GetOperatorTNs(op);
                foreach (RadTreeNode tn in tns)
                {
                    FenvaLio.SightMax.OperatorGUIv3.Data.Helpers.UpdateOperatorIconTN(tn, false, true);
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }
        private void OnChangeOperatorAvailability(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The ribbon toggle flips its own Tag before the Tag is read below. If it held
                // Available, it now holds Offline, and the reverse, so newAvailability is the
                // state being switched to.
                if (e.Item == m_changeOpStatusBI)
                {
                    if ((FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability)e.Item.Tag == FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Available)
                        m_changeOpStatusBI.Tag = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Offline;
                    else
                        m_changeOpStatusBI.Tag = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Available;
                }

                // Other items carry their target availability in Tag directly. The server call is
                // skipped when the shared availability already equals it, but the check items
                // below are still re-synced.
                FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability newAvailability = (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability)e.Item.Tag;
                if (m_GuiData.LoggedInOperator.SharedData.Availability != newAvailability)
                    ChangeOperatorAvailability(newAvailability, false);
                if (newAvailability == FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Available)
                {
                    m_OpStatusAwayBC.Checked = false;
                    m_OpStatusBack5BC.Checked = false;
                    m_OpStatusLunchBC.Checked = false;
                    m_OpStatusOnlineBC.Checked = true;
                }
                else if (newAvailability == FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Offline)
                {
                    // This runs after ChangeOperatorAvailability, which leaves every check item
                    // false for Offline because none of them equals Offline. This branch then
                    // re-checks Away, so a toggle to Offline ends with Away checked.
                    m_OpStatusOnlineBC.Checked = false;
                    m_OpStatusLunchBC.Checked = false;
                    m_OpStatusBack5BC.Checked = false;
                    m_OpStatusAwayBC.Checked = true;
                }
                else if (newAvailability == FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Break)
                {
                    m_OpStatusAwayBC.Checked = false;
                    m_OpStatusLunchBC.Checked = false;
                    m_OpStatusOnlineBC.Checked = false;
                    m_OpStatusBack5BC.Checked = true;
                }
                else if (newAvailability == FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Lunch)
                {
                    m_OpStatusOnlineBC.Checked = false;
                    m_OpStatusBack5BC.Checked = false;
                    m_OpStatusAwayBC.Checked = false;
                    m_OpStatusLunchBC.Checked = true;
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }


        }
        private void OnChangeOperatorAvailability(object sender, System.EventArgs e) //operators
        {
            try
            {
                // The DXMenuItem overload always calls ChangeOperatorAvailability, with no
                // comparison against the current state. It passes bTimeout false because a user
                // click caused the change.
                DevExpress.Utils.Menu.DXMenuItem mi = sender as DevExpress.Utils.Menu.DXMenuItem;
                FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability newAvailability = (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability)mi.Tag;
                ChangeOperatorAvailability(newAvailability, false);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnSysTrayIconDblClick(object Sender, System.EventArgs e)
        {
            try
            {
                // Double-clicking the tray icon restores the window through ShowApp.
                ShowApp();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnAcceptNextChat(object sender, System.EventArgs e)
        {
            try
            {
                // With more than one link in the specific-chat menu, the operator is shown the
                // popup to pick a request. Otherwise the longest-waiting request is taken, and
                // when none exists, nothing happens.
                if (m_SpecificChatbtnCTX.ItemLinks.Count > 1)
                {
                    m_SpecificChatbtnCTX.ShowPopup(System.Windows.Forms.Cursor.Position);
                }
                else
                {
                    GuiChatRequest chatRequest = m_GuiData.GetLongestWaitingChatRequest();
                    if (chatRequest != null)
                    {
                        // Accepting goes through ProcessChatThrottle first; then the detail panes
                        // are synced if the request's session is the selected visitor.
                        ProcessChatThrottle(chatRequest);
                        UpdateSameSessionSelection(chatRequest);
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnSysTrayContextMenuPopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The menu is rebuilt on every opening, so its first entry reflects the current
                // window state. Each opening creates new Hide, Open, About and Exit items, while
                // the shown-from-tray item is one reused field.
                m_ctxSysTray.Items.Clear();
                if (System.Windows.Forms.FormWindowState.Minimized == WindowState)
                {
                    m_ctxSysTray.Items.Add(m_miShowAppFromSysTray);
                }
                else
                {
                    // Outside the minimized state, a visible window offers Hide and a hidden one
                    // offers Open.
                    if (this.Visible)
                        m_ctxSysTray.Items.Add(new ToolStripMenuItem("&Hide", (System.Drawing.Image)null, new EventHandler(OnHideApp)));
                    else
                        m_ctxSysTray.Items.Add(new ToolStripMenuItem("&Open", (System.Drawing.Image)null, new EventHandler(OnShowApp)));
                }
                m_ctxSysTray.Items.Add(new ToolStripMenuItem("&About SightMax", (System.Drawing.Image)null, new EventHandler(OnAboutSightMax)));
                m_ctxSysTray.Items.Add("-");
                m_ctxSysTray.Items.Add(new ToolStripMenuItem("&Exit", (System.Drawing.Image)null, new EventHandler(OnExitApp)));
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnAboutSightMax(object sender, System.EventArgs e)
        {
            try
            {
                // When logged in, the about form receives m_GuiData.RemotingUrl as its first
                // argument; otherwise it receives null.
                string version = null;
                if (LoggedIn)
                {
                    version = m_GuiData.RemotingUrl;
                }
                // A new modal form is created when none exists or the last one is no longer
                // visible; a visible one is only focused.
                if (this.m_AboutBox == null || !this.m_AboutBox.Visible)
                {
                    m_AboutBox = new FenvaLio.SightMax.OperatorGUIv3.About.AboutForm(version, this.Icon, m_GuiData.WhiteBoxVersionImage);
                    m_AboutBox.ShowDialog();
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
        private void OnHideApp(object sender, System.EventArgs e)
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
        private void OnShowApp(object sender, System.EventArgs e)
        {
            try
            {
                ShowApp();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnExitApp(object sender, System.EventArgs e)
        {
            // Exceptions are not caught here, so a failure in ShowApp or Close leaves this
            // handler.
            if (!this.Visible)// gotta open it as if flag of closing the form does not take - it closes on screen open
                ShowApp();
            Close();
        }
        private void OnCloseReportsDlg(object sender, System.EventArgs e)
        {
            try
            {
                // Dropping the reference makes the next StartReportProcess build a fresh dialog
                // instead of reusing a closed one.
                m_ReportsDlg = null;
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnReportDlg(object sender, System.EventArgs e)
        {
            // BeginInvoke queues StartReportProcess on the form's message loop, so it runs after
            // the current click handler has returned.
            this.BeginInvoke(new ProcessReports(StartReportProcess));
        }
        private void StartReportProcess()
        {
            try
            {
                // There are three cases: with no dialog, one is created with OnCloseReportsDlg as
                // its close callback; a hidden dialog is made visible again; a visible one is only
                // focused.
                if (LoggedIn)
                {
                    if (m_ReportsDlg == null)
                    {
                        m_ReportsDlg = new ReportsDlg(m_GuiData, new System.EventHandler(OnCloseReportsDlg), this.Icon);
                        m_ReportsDlg.Show();
                        m_ReportsDlg.Focus();
                    }
                    else if (!m_ReportsDlg.Visible)
                    {
                        m_ReportsDlg.Visible = true;
                        m_ReportsDlg.Focus();
                    }
                    else
                    {
                        m_ReportsDlg.Focus();
                    }
                }
                else
                {
                    // Without a login there is no data source for reports, so the operator gets an
                    // error box instead.
                    System.Windows.Forms.MessageBox.Show("Unable to get report unless logged in to SightMax", "Error opening reports", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }

        private void dlg_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // If the sender is not a GuiOptionsDlg, dlg is null and the failure is swallowed by
            // the empty catch, with no trace.
            GuiOptionsDlg dlg = sender as GuiOptionsDlg;
            try
            {//saves data in guidata incase it needs it to re-open
                m_GuiData.UpdateDefaultLanguage(dlg.DefaultLanguage);
            }
            catch
            {
            }
        }

        private void OnAcceptSpecificChat(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The bar-item overload reads the request from e.Item.Tag; the overload below
                // reads it from a DXMenuItem. Both then follow the same accept path.
                GuiChatRequest chatRequest = (GuiChatRequest)e.Item.Tag;
                ProcessChatThrottle(chatRequest);
                UpdateSameSessionSelection(chatRequest);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OnAcceptSpecificChat(object sender, System.EventArgs e)
        {
            try
            {
                DevExpress.Utils.Menu.DXMenuItem mi = sender as DevExpress.Utils.Menu.DXMenuItem;
                GuiChatRequest chatRequest = (GuiChatRequest)mi.Tag;
                ProcessChatThrottle(chatRequest);
                UpdateSameSessionSelection(chatRequest);
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }
        }
        private void OpenHelpDocs()
        {
        }
        private void MainForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the help request handled stops WinForms from passing it on to parent
                // controls. OpenHelpDocs has an empty body, so the key press has no further
                // effect.
                hlpevent.Handled = true;
                OpenHelpDocs();
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
            }

        }

        void ConditionalBrowse(object j)
        {
            // A null object blanks the co-browser and the map browser and returns early; the chat
            // history panel is left as it was.
            if (j == null)
            {
                m_CoBrowser.Navigate("about:blank");
                this.VirtualEarthBrowser.Navigate("about:blank");
                return;
            }
            foreach (DockPanel curpanel in this.dockManager1.Panels)
            {
                // This covers standalone panels (not tabs, visible, with no nested panels), which
                // are loaded directly. A session co-browses its CurrentPage, while a GuiPage
                // argument is browsed as is.
                if (!curpanel.IsTab && curpanel.Visibility == DockVisibility.Visible && curpanel.Count == 0)
                {
                    if (curpanel == m_CoBrowsePanel)
                    {
                        GuiVisitorAgentSession session = j as GuiVisitorAgentSession;
                        GuiPage pg = j as GuiPage;
                        if (session != null)
                            this.CoBrowseToPage(session.CurrentPage);
                        else
                            this.CoBrowseToPage(pg);
                    }
                    else if (curpanel == m_VirtualEarthPanel)
                    {
                        VirtualEarthPage();
                    }
                    else if (curpanel == m_ChatHistoryPanel)
                    {
                        // Passing a GuiPage instead of a session gives null here, which
                        // LoadChatHistory treats as clearing the history.
                        GuiVisitorAgentSession session = j as GuiVisitorAgentSession;
                        LoadChatHistory(session);
                    }
                }
                else
                {
                    // For containers, only the active child is loaded. Inactive tabs are refreshed
                    // later, when dockManager1_ActiveChildChanged fires for them.
                    if (curpanel.HasChildren && curpanel.Count > 0)
                    {
                        if (curpanel.ActiveChild == m_CoBrowsePanel)
                        {
                            GuiVisitorAgentSession session = j as GuiVisitorAgentSession;
                            GuiPage pg = j as GuiPage;
                            if (session != null)
                                this.CoBrowseToPage(session.CurrentPage);
                            else
                                this.CoBrowseToPage(pg);
                        }
                        else if (curpanel.ActiveChild == m_VirtualEarthPanel)
                        {
                            VirtualEarthPage();
                        }
                        else if (curpanel.ActiveChild == m_ChatHistoryPanel)
                        {

                            GuiVisitorAgentSession session = j as GuiVisitorAgentSession;
                            LoadChatHistory(session);
                        }
                    }
                }
            }

            //lets see if there is any ended chat stuff to flash
            GuiVisitorAgentSession gs = j as GuiVisitorAgentSession;
            if (gs != null)
            {
                // Ended chats are counted for the session's own website id. When there are any,
                // the history panel's image index changes; this method never sets it back.
                if (gs.GetEndedChatCount(gs.Website.SharedData.DataBaseID) > 0)
                {
                    m_ChatHistoryPanel.ImageIndex = 21;
                }
            }
        }
        void VirtualEarthPage()
        {
            // When the setting disables the map, the method returns before reading any data, and
            // the browser keeps its previous page.
            if (mySettings.DisableVirtualEarth)
                return;
            using (DataTable dt = (DataTable)grdCntlVisitorInfo.Tag)
            {
                // The values come from column 2 of rows 7, 5, 4 and 8 of the table held in the
                // visitor info grid's Tag. Row 5 fills placeholder 0, row 4 placeholder 1, row 8
                // placeholder 2, and the city placeholder 3.
                string city = dt.Rows[7][2].ToString();
                city = city.Replace("&", "&amp;");
                string url = string.Format("http://local.live.com/default.aspx?cp={0}~{1}&style=h&lvl=12&sp=aN.{0}_{1}_{2}_{3}", dt.Rows[5][2], dt.Rows[4][2], dt.Rows[8][2], city);

                try
                {
                    // If navigation throws, the map browser falls back to a blank page instead of
                    // keeping stale content.
                    this.VirtualEarthBrowser.Navigate(url);
                }
                catch
                {
                    this.VirtualEarthBrowser.Navigate("about:blank");
                }
            }
        }
        void SelectChatsTVNodeWithoutSelectEvent(RadTreeNode tn)
        {
            // Detaching the handler lets code move the selection and scroll to the node without
            // running OnChatTVNodeSelected. The handler is re-added even when tn is null.
            m_tvChats.Selected -= new EventHandler(this.OnChatTVNodeSelected);
            m_tvChats.SelectedNode = tn;
            if (tn != null)
                m_tvChats.BringIntoView(tn);
            m_tvChats.Selected += new System.EventHandler(this.OnChatTVNodeSelected);
        }
        private void UpdatePagesViews(GuiVisitorAgentSession session, bool bNewSessionSelected, GuiPage passedpage)
        {
            // A newly selected session rebuilds the whole table from its page list; otherwise only
            // passedpage is appended.
            if (bNewSessionSelected)
            {
                m_PageDetailsTable.Rows.Clear();
                GuiPageCollection pages = session.Pages;
                GuiPage page = null;
                for (int i = 0; i < pages.Count; i++)
                {
                    // Each page adds three rows that share a label made of a zero-padded counter
                    // and the title. Page 3 becomes "03", page 12 stays "12", and page 100 or more
                    // prints all its digits.
                    pagecounter = i + 1;
                    page = pages[i];
                    string pv = pagecounter < 10 ? "0" + pagecounter.ToString() : pagecounter.ToString();
                    m_PageDetailsTable.Rows.Add(pv + " " + page.SharedData.Title, "Current Target", page.SharedData.Target);
                    m_PageDetailsTable.Rows.Add(pv + " " + page.SharedData.Title, "Current Referrer", page.SharedData.Referrer);
                    m_PageDetailsTable.Rows.Add(pv + " " + page.SharedData.Title, "Query String", page.SharedData.QueryString);
                }
            }
            else
            {
                // pagecounter is a field carried over from the last rebuild, so appending assumes
                // the table still holds that session's pages. A session that had 4 pages gets "05"
                // for the next one.
                pagecounter++;
                string pv = pagecounter < 10 ? "0" + pagecounter.ToString() : pagecounter.ToString();
                m_PageDetailsTable.Rows.Add(pv + " " + passedpage.SharedData.Title, "Current Target", passedpage.SharedData.Target);
                m_PageDetailsTable.Rows.Add(pv + " " + passedpage.SharedData.Title, "Current Referrer", passedpage.SharedData.Referrer);
                m_PageDetailsTable.Rows.Add(pv + " " + passedpage.SharedData.Title, "Query String", passedpage.SharedData.QueryString);
            }
        }
        // an operator opens the IM window with them, a chat or chat request is shown in the chat control
        private void HandleDoubleClickedTreeNode(RadTreeNode tn)
        {
            // A null node does nothing. Double-clicking the logged-in operator's own node also
            // does nothing, because its Tag is neither a chat nor a request.
            if (tn == null)
                return;
            FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent op = tn.Tag as FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent;
            if (op != null && op != m_GuiData.LoggedInOperator)
                StartIM(op);
            else if (tn.Tag is GuiChat || tn.Tag is GuiChatRequest)
                SelectChatRequestOrChatNode(tn.Tag);
        }
        private void RemoveEndedChatsUnderTN(RadTreeNode tn)
        {
            ArrayList nodes = new ArrayList();
            // MenuHelper collects the chat nodes below tn into nodes. Each one found is cast to
            // GuiChat, detached, unlinked from its chat, and dropped from m_myChatList.
            MenuHelper.GetChatNodes(tn, true, ref nodes);
            foreach (RadTreeNode node in nodes)
            {
                GuiChat chat = (GuiChat)node.Tag;
                node.Remove();
                chat.SetChatNode(null);
                lock (m_myChatList)
                {
                    // A new wrapper is built to remove the entry, so the match depends on how
                    // BindableGuiChatOrRequest compares itself in Equals. The lock only excludes
                    // other code that locks the same list object.
                    m_myChatList.Remove(new BindableObjects.BindableGuiChatOrRequest(chat));
                }
            }
        }
        // bTimeout: set by the away timeout, which sets the operator available again on the next user action.
        // The Status toggle's Offline shows as Away (OnChangeOperatorAvailability) and GuiData refuses Offline: the server is told Away.
        private void ChangeOperatorAvailability(FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability availability, bool bTimeout)
        {
            m_GuiData.ChangeOperatorAvailability(FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Offline == availability ? FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Away : availability, this);
            m_bAwaySetByTimeout = bTimeout;
            // The toggle's Tag keeps the requested value, not the Away that is sent, so after
            // Offline the next toggle click flips it to Available. Each check item is set by
            // equality with the requested value, so Offline leaves all four unchecked.
            m_changeOpStatusBI.Tag = availability;
            m_OpStatusOnlineBC.Checked = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Available == availability;
            m_OpStatusAwayBC.Checked = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Away == availability;
            m_OpStatusBack5BC.Checked = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Break == availability;
            m_OpStatusLunchBC.Checked = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Lunch == availability;
            // Every tree node showing the logged-in operator gets its text and icon refreshed to
            // match the new state.
            foreach (RadTreeNode tn in GetOperatorTNs(m_GuiData.LoggedInOperator))
            {
                FenvaLio.SightMax.OperatorGUIv3.Data.Helpers.UpdateOperatorTextTN(tn);
                FenvaLio.SightMax.OperatorGUIv3.Data.Helpers.UpdateOperatorIconTN(tn, true, false);
            }
        }
        // the details panes follow the session of the request just accepted when it is the selected one
        private void UpdateSameSessionSelection(GuiChatRequest request)
        {
            // The request's session is compared by reference with the selected visitor row's Tag.
            // Only a match rebuilds the page table and reloads the visible panes.
            if (request != null && SelectedXDataRow != null && SelectedXDataRow.Tag == request.Session)
            {
                UpdatePagesViews(request.Session, true, null);
                ConditionalBrowse(request.Session);
            }
        }
        private void CoBrowseToPage(GuiPage page)
        {
            // A null page shows a blank page; otherwise the browser opens the page's recorded
            // target.
            m_CoBrowser.Navigate(page == null ? "about:blank" : page.SharedData.Target);
        }
        // the session's earlier chats in the Chat History panel, fetched from the server the first time (null clears it)
        private void LoadChatHistory(GuiVisitorAgentSession session)
        {
            // An empty string clears the panel. When the server still has to be asked, the panel
            // is left unchanged here and only the load on m_GuiData is started. A null HTML value
            // is shown as empty.
            if (session == null)
                LoadBrowserHTML(m_ChatHistory, "");
            else if (session.NeedToGetEndedChatsFromServer)
                m_GuiData.BeginLoadChatHistoryOnSess(session);
            else
                LoadBrowserHTML(m_ChatHistory, session.HistorialChatsAsHtml ?? "");
        }
        #endregion
    }
}

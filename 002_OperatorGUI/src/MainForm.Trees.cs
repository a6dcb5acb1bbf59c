using FenvaLio.SightMax.OperatorGUIv3.BindableObjects;
using System;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Collections.Generic;
using System.ComponentModel;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.Data;
using DevExpress.XtraEditors;

using Telerik.WinControls.UI;
using Telerik.WinControls.RadTreeView;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;

using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Agent;
using FenvaLio.SightMax.Chat.Operator;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Diagnostics;
using FenvaLio.SightMax.Agent;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Agent;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;

using ParticipatingOperatorAgentSharedData = FenvaLio.SightMax.Chat.Operator.ParticipatingOperatorAgentSharedData;
using OperatorAgentAvailability = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    /// <summary>
    /// Summary description for MainForm..
    /// </summary>
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm 
    {

        /// <summary>
        /// Opens the Readme\IconList.htm file under the application base directory with
        /// Process.Start. Failures are traced at once, but the event-log entry and the message box
        /// are both produced in the finally block, so each failure path reports exactly once and a
        /// successful launch reports nothing.
        /// </summary>
        private void ViewIconList()
        {
            string error = null;
            string errorDetails = null;
            string helpFile = "IconList.htm";
            // BaseDirectory is concatenated directly with the relative folder, so this relies on
            // BaseDirectory ending in a path separator.
            string startPath = AppDomain.CurrentDomain.BaseDirectory + @"Readme\" + helpFile;

            try
            {
                Process.Start(startPath, "");
            }
            catch (Win32Exception wex)
            {
                TraceGui(wex.ToString());
                // Native error 2 is the Win32 file-not-found code, so only that case names the
                // missing path; every other Win32 failure gets the generic message.
                if (wex.NativeErrorCode == 2)
                {
                    error = "Unable to find Icon List:\r\n\r\n" + startPath;
                }
                else
                {
                    error = "Error opening Icon List.";
                }
                errorDetails = wex.ToString();
            }
            catch (Exception ex)
            {
                TraceGui(ex.ToString());
                error = "Error opening Icon List.";
                errorDetails = ex.ToString();
            }
            finally
            {
                // error stays null unless one of the catch blocks ran, which is what separates
                // success from failure here.
                if (error != null)
                {
                    SmartEventLog.WriteEntryForOperatorGui(error + "\r\n\r\n" + errorDetails, EventLogEntryType.Error, EventIdTypeForOperatorGui.ErrorOpeningHelp);
                    MessageBox.Show(error, "Help Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Saves the current window state before hiding so ShowApp can restore it, then minimizes
        /// the hidden form.
        /// </summary>
        private void HideApp()
        {
            // Must be captured before WindowState is set to Minimized below, otherwise ShowApp
            // would restore to Minimized.
            previousState = WindowState;
            Hide();
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Brings the form back from HideApp: it shows the form, restores the saved state only if
        /// the form is still minimized, and activates it.
        /// </summary>
        private void ShowApp()
        {
            Show();
            TopLevel = true;

            if (FormWindowState.Minimized == WindowState)
            {
                WindowState = previousState;
            }

            Activate();
        }

        /// <summary>
        /// Helper for error conditions to both trace and log
        /// </summary>
        private void TraceAndLog(string s)
        {
            // Writes the message to the GUI trace and to the event log as an Error with the
            // general Operator_Gui event id.
            TraceGui(s);
            SmartEventLog.WriteEntryForOperatorGui(s, EventLogEntryType.Error, EventIdTypeForOperatorGui.Operator_Gui);
        }

        /// <summary>
        /// Finds the GuiChat with the given ChatID by first checking the chats attached to sessions
        /// in the visitor grid, then the chat-or-request items in m_myChatList; the first match
        /// wins and null means the chat is in neither place.
        /// </summary>
        private GuiChat GetChatFromTV(int nChatID)
        {
            // look in sessions first
            foreach (XDataRow lvi in m_SessionsDT.Rows)
            {
                // Each session grid row carries its GuiVisitorAgentSession in Tag; rows whose
                // session has no chat are skipped by the null check below.
                GuiVisitorAgentSession ses = lvi.Tag as GuiVisitorAgentSession;

                if (ses.Chat != null && ses.Chat.SharedData.ChatID == nChatID)
                    return ses.Chat;
            }

            // look in chat list next
            foreach (BindableGuiChatOrRequest req in m_myChatList)
            {
                if (req.Chat != null && req.Chat.SharedData.ChatID == nChatID)
                    return req.Chat;
            }

            // not found in view
            return null;
        }

        /// <summary>
        /// Empties all three trees while LockBig3TreeViews is set. The chats tree keeps its first
        /// root node and loses only that node's children, while the operators and sites trees lose
        /// all their root nodes.
        /// </summary>
        private void UnLoadTreeViews()
        {
            LockBig3TreeViews(true);

            // Nodes are copied into this list first so that the removal loops do not change the
            // collection being enumerated; the list is cleared and reused for each tree.
            List<RadTreeNode> RootNodes = new List<RadTreeNode>();

            // Clear out TreeViews
            foreach (RadTreeNode tnTemp in m_tvChats.Nodes[0].Nodes)
            {
                RootNodes.Add(tnTemp);
            }

            foreach (RadTreeNode tnTemp in RootNodes)
            {
                m_tvChats.Nodes[0].Nodes.Remove(tnTemp);
            }
            RootNodes.Clear();


            foreach (RadTreeNode tnTemp in m_tvOperators.Nodes)
            {
                RootNodes.Add(tnTemp);
            }

            foreach (RadTreeNode tnTemp in RootNodes)
            {
                m_tvOperators.Nodes.Remove(tnTemp);
            }
            RootNodes.Clear();


            foreach (RadTreeNode tnTemp in m_tvSites.Nodes)
            {
                RootNodes.Add(tnTemp);
            }

            foreach (RadTreeNode tnTemp in RootNodes)
            {
                m_tvSites.Nodes.Remove(tnTemp);
            }
            RootNodes.Clear();

            LockBig3TreeViews(false);
        }

        #region trees

        /// <summary>
        /// Removes every tree node GetWebsiteTNs finds for the website, at most one per tree.
        /// </summary>
        private void RemoveWebsiteTN(GuiWebsite website)
        {
            foreach (RadTreeNode removeme in GetWebsiteTNs(website))
                removeme.Remove();
        }

        /// <summary>
        /// Removes every node that represents the operator in the operators and chats trees,
        /// between LockBig3TreeViews(true) and LockBig3TreeViews(false).
        /// </summary>
        private void RemoveOperatorTN(GuiOperatorAgent op)
        {
            LockBig3TreeViews(true);

            foreach (RadTreeNode removeme in GetOperatorTNs(op))
                removeme.Remove();

            LockBig3TreeViews(false);
        }

        /// <summary>
        /// Removes the call queue's nodes under every website node of the chats tree.
        /// </summary>
        private void RemoveCallQueueTN(GuiCallQueue callQueue)
        {
            foreach (RadTreeNode removeme in GetCallQueueTNs(callQueue))
                removeme.Remove();
        }

        /// <summary>
        /// Collects the nodes that show a website by comparing DataBaseID values rather than object
        /// references. Each tree is searched only at the level where website nodes live, and each
        /// search stops at its first match, so the result has at most three nodes: site tree,
        /// operator tree, chat tree, in that order.
        /// </summary>
        private ArrayList GetWebsiteTNs(GuiWebsite website)
        {
            ArrayList nodes = new System.Collections.ArrayList();

            int nWebsiteDBID = website.SharedData.DataBaseID;

            // any thing on site tree view
            foreach (RadTreeNode tn in m_tvSites.Nodes[1].Nodes)
            {
                GuiWebsite webTemp = (GuiWebsite)tn.Tag;
                if (webTemp.SharedData.DataBaseID == nWebsiteDBID)
                {
                    nodes.Add(tn);
                    break;
                }
            }

            // anything on operator tree view
            foreach (RadTreeNode tn in m_tvOperators.Nodes)
            {
                if (tn.Tag is GuiWebsite)
                {
                    GuiWebsite webTemp = (GuiWebsite)tn.Tag;
                    if (webTemp.SharedData.DataBaseID == nWebsiteDBID)
                    {
                        nodes.Add(tn);
                        break;
                    }
                }
            }

            // any thing on chat tree view
            foreach (RadTreeNode tn in m_tvChats.Nodes[0].Nodes)
            {
                if (tn.Tag is GuiWebsite)
                {
                    GuiWebsite webTemp = (GuiWebsite)tn.Tag;
                    if (webTemp.SharedData.DataBaseID == nWebsiteDBID)
                    {
                        nodes.Add(tn);
                        break;
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Collects every node for an operator by DataBaseID. An operator can appear once per
        /// permitted website and once per permitted call queue, so unlike GetWebsiteTNs there is no
        /// early break. For example, an operator allowed on two websites and three call queues
        /// yields five nodes.
        /// </summary>
        private ArrayList GetOperatorTNs(GuiOperatorAgent op)
        {
            ArrayList nodes = new System.Collections.ArrayList();

            int nDBID = op.SharedData.DataBaseID;

            // any thing on operator tree view
            foreach (RadTreeNode tnWebsiteOrOperator in m_tvOperators.Nodes)
            {
                // A root node that is this operator is an account-admin node; any other root node
                // is treated as a website node, and its children are taken to be operator nodes.
                if (tnWebsiteOrOperator.Tag is GuiOperatorAgent && ((GuiOperatorAgent)tnWebsiteOrOperator.Tag).SharedData.DataBaseID == nDBID)
                {
                    nodes.Add(tnWebsiteOrOperator);
                }
                else
                {
                    foreach (RadTreeNode tnOperator in tnWebsiteOrOperator.Nodes)
                    {
                        if (((GuiOperatorAgent)tnOperator.Tag).SharedData.DataBaseID == nDBID)
                        {
                            nodes.Add(tnOperator);
                        }
                    }
                }
            }

            // any thing on chat tree view
            foreach (RadTreeNode tnWebsite in m_tvChats.Nodes[0].Nodes)
            {
                foreach (RadTreeNode tnCallQueue in tnWebsite.Nodes)
                {
                    foreach (RadTreeNode tnOp in tnCallQueue.Nodes)
                    {
                        if (tnOp.Tag is GuiOperatorAgent && ((GuiOperatorAgent)tnOp.Tag).SharedData.DataBaseID == nDBID)
                        {
                            nodes.Add(tnOp);
                        }
                    }
                }
            }

            return nodes;
        }

        /// <summary>
        /// Matches call-queue nodes by DataBaseID among the children of each website node on the
        /// chats tree; nodes whose Tag is not a GuiCallQueue are ignored.
        /// </summary>
        private ArrayList GetCallQueueTNs(GuiCallQueue callQueue)
        {
            ArrayList nodes = new System.Collections.ArrayList();

            // anything on chat tree view
            foreach (RadTreeNode tnWebsite in m_tvChats.Nodes[0].Nodes)
            {
                foreach (RadTreeNode tn in tnWebsite.Nodes)
                {
                    if (tn.Tag is GuiCallQueue && ((GuiCallQueue)tn.Tag).SharedData.DataBaseID == callQueue.SharedData.DataBaseID)
                    {
                        nodes.Add(tn);
                    }
                }
            }

            return nodes;
        }

        /// <summary>
        /// Adds one node for the website to each of the three trees. The original node goes to the
        /// sites tree and separate clones go to the operators and chats trees, all inserted without
        /// making them visible or selecting them.
        /// </summary>
        private void InsertWebsiteTN(GuiWebsite website)
        {
            // Image 4 marks a validated website and image 5 one that is not validated; the same
            // index is used for the selected image.
            int nImgIdx = website.SharedData.Validated ? 4 : 5;
            RadTreeNode tnWebsite = new RadTreeNode(website.SharedData.Name, nImgIdx, nImgIdx);
            tnWebsite.Tag = website;

            // insert site on site tree
            Helpers.InsertTreeNode(m_tvSites.Nodes[1].Nodes, tnWebsite, false, false);

            // insert site on operator tree
            Helpers.InsertTreeNode(m_tvOperators.Nodes, (RadTreeNode)tnWebsite.Clone(), false, false);

            // insert site on chat tree
            Helpers.InsertTreeNode(m_tvChats.Nodes[0].Nodes, (RadTreeNode)tnWebsite.Clone(), false, false);
        }

        /// <summary>
        /// Places an operator in the trees according to permissions. An account admin gets a single
        /// root node on the operators tree; any other operator gets a node under each website node
        /// whose DataBaseID is in the operator's website permissions. Separately, a node is added
        /// under every call-queue node on the chats tree that the call-queue permissions contain.
        /// bEnsureVisible and bSelect are passed to every insertion.
        /// </summary>
        private void InsertOperatorTN(GuiOperatorAgent op, bool bEnsureVisible, bool bSelect)
        {
            RadTreeNode tnOperator;
            WebsitePermissionCollection websites = op.SharedData.Permissions.WebsitePermissions;
            CallQueuePermissionCollection callQueues = op.SharedData.Permissions.CallQueuePermissions;

            if (op.SharedData.Permissions.IsAccountAdmin)
            {
                tnOperator = Helpers.CreateOperatorTN(TreeViewType.Operators, op);
                Helpers.InsertTreeNode(m_tvOperators.Nodes, tnOperator, bEnsureVisible, bSelect);
            }
            else
            {
                // Nodes are added only under website nodes that already exist, so websites must be
                // inserted before operators for a non-admin to show up here.
                foreach (RadTreeNode tnWebsite in m_tvOperators.Nodes)
                {
                    if (tnWebsite.Tag is GuiWebsite)
                    {
                        GuiWebsite website = (GuiWebsite)tnWebsite.Tag;

                        if (websites.Contains(website.SharedData.DataBaseID))
                        {
                            tnOperator = Helpers.CreateOperatorTN(TreeViewType.Operators, op, website);
                            Helpers.InsertTreeNode(tnWebsite.Nodes, tnOperator, bEnsureVisible, bSelect);
                        }
                    }
                }
            }

            // call queue operators only on chat tree
            foreach (RadTreeNode tnWebsite in m_tvChats.Nodes[0].Nodes)
            {
                foreach (RadTreeNode tnCallQueue in tnWebsite.Nodes)
                {
                    if (tnCallQueue.Tag is GuiCallQueue)
                    {
                        GuiCallQueue callQueue = (GuiCallQueue)tnCallQueue.Tag;

                        if (callQueues.Contains(callQueue.SharedData.DataBaseID))
                        {
                            tnOperator = Helpers.CreateOperatorTN(TreeViewType.CallQueues, op, callQueue);
                            Helpers.InsertTreeNode(tnCallQueue.Nodes, tnOperator, bEnsureVisible, bSelect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a call-queue node under the chats tree's website node whose DataBaseID equals the
        /// queue's WebsiteDataBaseID. Every child of the first root node is cast to GuiWebsite.
        /// </summary>
        private void InsertCallQueueTN(GuiCallQueue callQueue)
        {
            foreach (RadTreeNode tn in m_tvChats.Nodes[0].Nodes)
            {
                GuiWebsite website = (GuiWebsite)tn.Tag;

                if (website.SharedData.DataBaseID == callQueue.SharedData.WebsiteDataBaseID)
                {
                    // The icon follows the owning website's Validated flag: 6 when validated, 7
                    // otherwise.
                    int nImgIdx = website.SharedData.Validated ? 6 : 7;

                    RadTreeNode tnCallQueue = new RadTreeNode(callQueue.SharedData.Name, nImgIdx, nImgIdx);
                    tnCallQueue.Tag = callQueue;
                    // The queue keeps a reference to its node, so if more than one website node
                    // matched, Node would point to the last one created.
                    callQueue.Node = tnCallQueue;

                    Helpers.InsertTreeNode(tn.Nodes, tnCallQueue, false, false);
                    tnCallQueue = null;
                }
            }
        }

        /// <summary>
        /// Builds a node for a new chat request and keeps it on request.Node without adding it to
        /// any tree here, then adds the request to m_myChatList and marks the session's grid row as
        /// a chat request. Image 9 is the index that SetIconAndNameOnChatLVI turns into "Chat
        /// Request:".
        /// </summary>
        private void InsertChatRequestTN(GuiChatRequest request)
        {
            int nImgIdx = 9;

            RadTreeNode tnQueuedChat = new RadTreeNode(request.SharedData.Name, nImgIdx, nImgIdx);
            tnQueuedChat.Tag = request;
            request.Node = tnQueuedChat;

            // add to My Chat list
            BindableGuiChatOrRequest newItem = new BindableGuiChatOrRequest(request);

            // Contains relies on BindableGuiChatOrRequest equality, so a second insert for the
            // same item does not add a duplicate.
            if (!m_myChatList.Contains(newItem))
            {
                lock (m_myChatList)
                {
                    m_myChatList.Add(newItem);
                }
            }

            SetIconAndNameOnChatLVI(request.Session, request.SharedData.Name, nImgIdx);
        }

        /// <summary>
        /// Linear search by ID that returns true and the position of the first match, or false with
        /// index -1. For example, list IDs [5, 8, 8] and an item with ID 8 give true and index 1.
        /// </summary>
        private bool ContainsBindableObject(BindableGuiChatOrRequest item, BindingList<BindableGuiChatOrRequest> list, out int index)
        {
            int i = -1;
            foreach (BindableGuiChatOrRequest req in list)
            {
                i++;
                if (req.ID == item.ID)
                {
                    index = i;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        /// <summary>
        /// Used for chats that already exist when the operator logs in: it creates the chat's node
        /// through SetChatNode, adds the chat to m_myChatList if absent and updates the grid row.
        /// </summary>
        private void CreateChatNodeForNewChatOnLogin(GuiChat chat)
        {
            // A pending chat gets image 10 (shown as "In Chat:") and any other state gets 11,
            // which SetIconAndNameOnChatLVI labels "Transfer Request:".
            int nImgIdx = chat.SharedData.State == ChatState.Pending ? 10 : 11;

            RadTreeNode tnChat = new RadTreeNode(chat.FullyFormattedName, nImgIdx, nImgIdx);
            chat.SetChatNode(tnChat);

            // add to My Chat list
            BindableGuiChatOrRequest newItem = new BindableGuiChatOrRequest(chat);
            
            if (!m_myChatList.Contains(newItem))
            {
                lock (m_myChatList)
                {
                    m_myChatList.Add(newItem);
                }
            }

            SetIconAndNameOnChatLVI(chat.Session, chat.FullyFormattedName, nImgIdx);
        }

        /// <summary>
        /// Shows a chat as transferring by giving its node image 11 and the current formatted name,
        /// then labels the session row "Transfer Request:". Node properties are written only when
        /// they differ.
        /// </summary>
        private void MarkChatAsTransferring(GuiChat chat)
        {
            string chatName = chat.FullyFormattedName;

            // update chatview
            if (m_ChatCtrl.ID == chat.SharedData.ChatID)
            {
                if (chat.Node.ImageIndex != 11)
                    chat.Node.ImageIndex = chat.Node.SelectedImageIndex = 11;

                if (chat.Node.Text != chatName)
                    chat.Node.Text = chatName;
            }
            else
            {
                if (chat.Node.ImageIndex != 11)
                    chat.Node.ImageIndex = chat.Node.SelectedImageIndex = 11;

                if (chat.Node.Text != chatName)
                    chat.Node.Text = chatName;
            }

            // update my chat list
            if (chat.CanAcceptTransferRequest(m_GuiData.LoggedInOperator) && m_tvSites.SelectedNode.Text == S_MyChatsNodeText)
            {
                XDataRow lviTemp = CreateSessionForLV(chat.Session);

                // BeginDataUpdate and EndDataUpdate bracket the row insert so the grid refreshes
                // once after the change.
                m_VisitorGridView.BeginDataUpdate();

                m_SessionsDT.Rows.Add(lviTemp);

                m_VisitorGridView.EndDataUpdate();
            }
            SetIconAndNameOnChatLVI(chat.Session, chatName, 11);
        }

        /// <summary>
        /// Applies a chat's new image and name to its node and grid row, then reconciles the chat
        /// control: while the chat is not ended, an owner change (or no owner) moves the chat onto
        /// the control if its session's row is selected but the control shows another chat; once
        /// the chat is ended, the control's EndChat runs if it is showing this chat.
        /// ProcessChatThrottle runs in every case.
        /// </summary>
        private void UpdateChatView(GuiChat chat, int nOldOwnerID, int nImageIndex, bool bSetChatFocus)
        {
            if (chat.Node.ImageIndex != nImageIndex)
                chat.Node.ImageIndex = chat.Node.SelectedImageIndex = nImageIndex;

            string sChatName = chat.FullyFormattedName;
            if (chat.Node.Text != sChatName)
                chat.Node.Text = sChatName;

            SetIconAndNameOnChatLVI(chat.Session, sChatName, nImageIndex);

            // update chat on operator-chat control
            if (ChatState.Ended != chat.SharedData.State)
            {
                ParticipatingOperatorAgentSharedData ownerParticipant = chat.SharedData.ParticipatingOperatorAgents.ChatOwnerParticipant;

                // nOldOwnerID is the owner before the change; comparing it with the current owner
                // participant decides whether the control may need to switch.
                if (ownerParticipant == null || nOldOwnerID != ownerParticipant.OperatorAgentID)
                {
                    bool bSelected = SelectedXDataRow != null && ((GuiVisitorAgentSession)SelectedXDataRow.Tag).Chat == chat;

                    // check selected on chat view
                    if (bSelected && m_ChatCtrl.Chat != chat)
                    {
                        SetChatOrRequestOnChatControl(chat, bSetChatFocus);
                    }
                }
            }
            else
            {
                if (chat == m_ChatCtrl.Chat)
                    m_ChatCtrl.EndChat();
            }

            ProcessChatThrottle(chat);
        }

        /// <summary>
        /// Handles a chat the server reports as ended, either dropping it or leaving it greyed out.
        /// With &amp;&amp; binding tighter than ||, it is removed when lingering is turned off, or
        /// when only the operator's own ended chats linger and this operator did not take part. For
        /// example, LingerChats on, OnlyLingerMyEndedChats on and DidIParticipate false removes it.
        /// </summary>
        private void ServerNotifiedUsOfChatEnding(GuiChat chat)
        {
            BindableGuiChatOrRequest newItem = new BindableGuiChatOrRequest(chat);

            if (m_Options.OnlyLingerMyEndedChats && !chat.DidIParticipate || !mySettings.LingerChats)
            {
                // Clearing the chat node comes before removal from m_myChatList; Remove matches by
                // the item's equality, like Contains does.
                chat.SetChatNode(null);
                
                lock (m_myChatList)
                {
                    m_myChatList.Remove(newItem);
                }
            }
            else
            {
                // make it gray
                chat.Node.ImageIndex = chat.Node.SelectedImageIndex = 12;
                chat.Node.Text = chat.SharedData.Name + " (Ended)";
            }
            // The grid row is relabelled "Ended Chat:" whether the chat was removed or kept; image
            // 12 is the index that selects that label.
            SetIconAndNameOnChatLVI(chat.Session, chat.SharedData.Name + " (Ended)", 12);
        }

        #endregion

        #region UI Updates (Trees, ListViews, and UserControls)

        /// <summary>
        /// Rewrites the status column (index 3) of the grid row whose Tag is this session. This
        /// happens only when the sites tree's selected node has no Tag or its Tag is the session's
        /// website. The text is chosen from the image index: 12 gives "Ended Chat:", 9 gives "Chat
        /// Request:", 11 gives "Transfer Request:", and 10 or any other index leaves "In Chat:".
        /// Column 9 is set to false for ended chats and requests.
        /// </summary>
        private void SetIconAndNameOnChatLVI(GuiVisitorAgentSession session, string sChatName, int nImageIndex)
        {
            // current in selected website
            if (m_tvSites.SelectedNode.Tag == null || (GuiWebsite)m_tvSites.SelectedNode.Tag == session.Website)
            {
                foreach (XDataRow lvi in m_SessionsDT.Rows)
                {
                    GuiVisitorAgentSession sessionTemp = (GuiVisitorAgentSession)lvi.Tag;
                    if (session == sessionTemp)
                    {
                        m_VisitorGridView.BeginDataUpdate();
                        // The "In Chat:" text is written first as the default, and the branches
                        // below overwrite it for the other image indexes.
                        if (lvi[3].ToString() != "In Chat: " + sChatName)
                            lvi[3] = "In Chat: " + sChatName;

                        if (nImageIndex == 12)
                        {
                            lvi[3] = "Ended Chat: " + sChatName;
                            lvi[9] = false;
                        }
                        else if (nImageIndex == 9)
                        {
                            lvi[3] = "Chat Request: " + sChatName;
                            lvi[9] = false;
                        }
                        else if (nImageIndex == 10 && !session.Chat.IsParticipating(m_GuiData.LoggedInOperator))
                        {
                            lvi[3] = "In Chat: " + sChatName;
                        }
                        else if (nImageIndex == 10 && session.Chat.IsParticipating(m_GuiData.LoggedInOperator))
                        {
                            // chat mine
                            lvi[3] = "In Chat: " + sChatName;
                        }
                        else if (nImageIndex == 11)
                        {
                            lvi[3] = "Transfer Request: " + sChatName;
                        }
                        m_VisitorGridView.EndDataUpdate();
                        // Stops after the first row for the session, since each session is
                        // expected to appear in one row.
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Creates the Windows Forms timer that drives GuiTimerProc every 500 ms on the UI thread
        /// and starts it.
        /// </summary>
        private void InitGuiTimer()
        {
            m_GuiTimer = new System.Windows.Forms.Timer();
            m_GuiTimer.Interval = 500; // 2x a second

            m_GuiTimer.Tick += new System.EventHandler(this.GuiTimerProc);
            m_GuiTimer.Enabled = true;
        }

        /// <summary>
        /// called 2x per second
        /// </summary>
        private void GuiTimerProc(Object sender, EventArgs e)
        {
            // Two separately gated sections run inside one try block: the slow status update and
            // the geo-location pane update. Any exception is only traced, and the finally block
            // restarts the timer either way.
            try
            {
                // Only once m_tsSlowTimerUpdateDelay has passed since the last reset does the slow
                // work run; the check runs every tick, but the stopwatch is reset only inside this
                // branch.
                if (m_LastSlowTimerUpdate.GetTimeSpan() >= m_tsSlowTimerUpdateDelay)
                {
                    UpdateSessionTimes();
                    CheckForAwayTimeout();
                    CheckForActivateRingback();

                    m_LastSlowTimerUpdate.ResetTimeSpan();
                    m_ChatStatReq.Caption = string.Format("Total Chat Request: {0}", m_GuiData.TotalChatRequestCount.ToString());
                    m_ChatStatMine.Caption = string.Format("My Chats: {0}", m_GuiData.GetActiveChatCount(m_GuiData.AccountData.Me).ToString());
                    m_ChatStatTotal.Caption = string.Format("Total Active Chats: {0}", m_GuiData.TotalActiveChatCount.ToString());

                    // this is currently the total as we don't have the concept of website filtering
                    int nVisitorCount = 0;
                    // Counts every session that has not timed out, over all visitors, so a visitor
                    // with two live sessions counts twice.
                    foreach (GuiVisitorAgent visitor in m_GuiData.Visitors.Values)
                    {
                        foreach (GuiVisitorAgentSession session in visitor.Sessions.Values)
                        {
                            if (!session.SharedData.IsTimedOut)
                            {
                                nVisitorCount++;
                            }
                        }
                    }

                    m_VisitorStatTB.Caption = string.Format("Total Visitors: {0}", nVisitorCount.ToString());
                    // RowCount of the grid view shows how many rows remain after the grid's own
                    // filtering.
                    m_VisitorStatFiltered.Caption = string.Format("Filtered Visitors: {0}", m_VisitorGridView.RowCount.ToString() );

                    // With auto-accept on, the next chat is accepted on this slow tick by calling
                    // the same handler as the toolbar button with a synthetic click event; its
                    // exceptions are traced and do not stop the rest of the update.
                    if (mySettings.AutoAcceptChat && m_GuiData.AmSignedIntoCallQueueWithChatRequest)
                    {
                        try
                        {
                            ItemClickEventArgs eTemp = new ItemClickEventArgs(m_btnAcceptNextChatTB, null);
                            OnAcceptNextChat(m_btnAcceptNextChatTB, eTemp);
                        }
                        catch 
                        {
                            System.Diagnostics.Trace.WriteLine("Received Exception due to AutoAcceptChat");
                        }
                    }

                    // Check chat dirty bit and priority
                    bool bNeedUpdate = false;
                    // Each item checks its dirty state and priority against the thresholds for its
                    // state: requests use the request thresholds and active chats use the chat
                    // thresholds. One dirty item is enough to refresh both grids.
                    foreach (BindableGuiChatOrRequest req in m_myChatList)
                    {
                        req.CheckDirty();

                        if (req.State == GenericSessionState.Request)
                        {
                            req.CheckPriorityChange(mySettings.PriorityRequestMedium, mySettings.PriorityRequestHigh);
                        }
                        else if (req.State == GenericSessionState.Active)
                        {
                            req.CheckPriorityChange(mySettings.PriorityChatMedium, mySettings.PriorityChatHigh);
                        }

                        if (req.IsDirty)
                        {
                            bNeedUpdate = true;
                        }
                    }

                    if (bNeedUpdate)
                    {
                        UpdateFilteredChatList();
                        UpdateMyChatsGV();
                    }
                }

                // The geo section runs only while the geo dock panel is visible or floating. Its
                // stopwatch is reset only when a row is selected, so with no selection it is
                // checked on every tick.
                if (m_LastSlowGeoUpdate.GetTimeSpan() >= m_tsSlowGeoLocationUpdate)
                {

                    if (m_GeoLocationDockPanel.ControlContainer.Visible || m_GeoLocationDockPanel.Dock == DockingStyle.Float)
                    {
                        if (SelectedXDataRow != null)
                        {
                            m_LastSlowGeoUpdate.ResetTimeSpan();
                            GuiVisitorAgentSession session = SelectedXDataRow.Tag as GuiVisitorAgentSession;
                            UpdateVisitorInfo(
                                                FormatText.FormatTimeSpan(session.SecondsSinceStart, true),
                                                FormatText.FormatTimeSpan(session.SecondsSinceLastActivity, true),
                                                session.CurrentPageTitle,
                                                session.Pages.Count.ToString(),
                                                session.Visitor.SharedData.ScreenResolution,
                                                session.Website.SharedData.Name,
                                                session.Visitor.SharedData.HostName,
                                                session.Chat == null ? null : session.Chat.FullyFormattedName,
                                                session.GetEndedChatCount(session.Website.SharedData.DataBaseID).ToString(),
                                                session.SharedData.NumberOfPreviousChatInvites.ToString(),
                                                session.Visitor.SharedData.IPAddress,
                                                session.Visitor.SharedData.BrowserCapabilities.Platform,
                                                session.Visitor.SharedData.BrowserCapabilities.Browser,
                                                session.Visitor.SharedData.BrowserCapabilities.UserAgent,
                                                session.SharedData.PreviousVisits.ToString(),
                                                session.Visitor.SharedData.VisitorLocation
                                            );
                            m_previousSelection = SelectedXDataRow;
                        }
                        else
                        {
                            // m_previousSelection lets the pane be cleared once after the
                            // selection goes away instead of on every tick.
                            if (m_previousSelection != null)
                            {
                                // clear pane
                                UpdateVisitorInfo("", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true);
                            }
                            m_previousSelection = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceGui(ex.ToString());
            }
            finally
            {
                // Starts the timer again after every tick, including one that threw.
                m_GuiTimer.Start();
            }
        }

        /// <summary>
        /// Binds the My Chats grid to m_myChatList the first time it runs, then refreshes it only
        /// while its dock panel is visible or floating.
        /// </summary>
        private void UpdateMyChatsGV()
        {
            if (m_MyChatsGC.DataSource == null)
            {
                m_MyChatsGC.DataSource = m_myChatList;
            }

            if (m_myChatsDP.ControlContainer.Visible || m_myChatsDP.Dock == DockingStyle.Float)
            {
                m_MyChatsGC.RefreshDataSource();
            }
        }

        /// <summary>
        /// Returns without doing anything while nothing is selected on the chats tree. Otherwise it
        /// binds the filtered chat grid to the same m_myChatList and refreshes it only while the
        /// chat dock panel is visible or floating.
        /// </summary>
        private void UpdateFilteredChatList()
        {
            if (m_tvChats.SelectedNode == null)
                return;

            if (m_filteredChatGC.DataSource == null)
            {
                m_filteredChatGC.DataSource = m_myChatList;
            }

            if (m_ChatDockPanel.ControlContainer.Visible || m_ChatDockPanel.Dock == DockingStyle.Float)
            {
                m_filteredChatGC.RefreshDataSource();
            }
        }

        /// <summary>
        /// Called if away timeout specified in UI
        /// </summary>
        private void CheckForAwayTimeout()
        {
            // Waits up to 210 ms for m_ServerSyncTimeoutObject and skips this check if it is busy;
            // the next slow tick tries again.
            if (!Monitor.TryEnter(m_ServerSyncTimeoutObject, 210))
                return;

            try
            {
                // This return is inside the try block, so the finally block still releases the
                // monitor.
                if (m_GuiData.AccountData.Me == null || !m_Options.UsingAwayTimeout)
                    return;

                if (OperatorAgentAvailability.Available == m_GuiData.AccountData.Me.SharedData.Availability)
                {
                    // Idle time strictly greater than the timeout makes an Available operator
                    // Away. For example, with a 300-second timeout, 301 idle seconds switches and
                    // 300 does not.
                    if (SecondsSinceLastUserAction() > (int)m_Options.AwayTimeout.TotalSeconds)
                    {
                        ChangeOperatorAvailability(OperatorAgentAvailability.Away, true);
                    }
                }
                else if (OperatorAgentAvailability.Away == m_GuiData.AccountData.Me.SharedData.Availability)
                {
                    // Switching back to Available happens only when m_bAwaySetByTimeout is set, so
                    // an Away status reached with that flag clear is left as it is.
                    if( m_bAwaySetByTimeout )
                    {
                        if( SecondsSinceLastUserAction() < (int)m_Options.AwayTimeout.TotalSeconds)
                        {
                            ChangeOperatorAvailability(OperatorAgentAvailability.Available, false);
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(m_ServerSyncTimeoutObject);
            }
        }

        /// <summary>
        ///   update session time on each visitor row
        /// </summary>
        private void UpdateSessionTimes()
        {

            // Refreshes the time column for every session row in the grid.
            int nInTimeoutCount = 0;

            for (int i = 0; i < m_SessionsDT.Rows.Count; i++)
            {
                // Rows are read by index from m_SessionsDT.Rows and cast to XDataRow.
                XDataRow lvi = m_SessionsDT.Rows[i] as XDataRow;

                if (UpdateSessionTimesOnListViewItem(lvi))
                    nInTimeoutCount++;
            }
        }

        // the row's time on site (idle time); true when the session has timed out
        private bool UpdateSessionTimesOnListViewItem(XDataRow lvi)
        {
            // The text is the formatted time since the session started, followed by the formatted
            // idle time in parentheses, and the cell is written only when the text has changed.
            GuiVisitorAgentSession session = (GuiVisitorAgentSession)lvi.Tag;
            string sTimes = FormatText.FormatTimeSpan(session.SecondsSinceStart, true) + " (" + FormatText.FormatTimeSpan(session.SecondsSinceLastActivity, true) + ")";
            if (lvi[S_TIME_ON_SITE].ToString() != sTimes)
                lvi[S_TIME_ON_SITE] = sTimes;
            return session.SharedData.IsTimedOut;
        }

        // rings again for the longest waiting request while requests wait unanswered in my queues
        private void CheckForActivateRingback()
        {
            // All three conditions must hold: ringback is enabled, m_tsRingback has passed since
            // the last ring, and a call queue the operator is signed into has a waiting request.
            if (m_Options.UseRingback && m_NewChatRing.GetTimeSpan() >= m_tsRingback && m_GuiData.AmSignedIntoCallQueueWithChatRequest)
            {
                PlayOurSound(SightMaxNotifications.NewChatRequest, m_GuiData.GetLongestWaitingChatRequest());
                // Resetting after each ring spaces later rings at least m_tsRingback apart,
                // checked on the slow timer ticks.
                m_NewChatRing.ResetTimeSpan();
            }
        }

        #endregion

    }
}

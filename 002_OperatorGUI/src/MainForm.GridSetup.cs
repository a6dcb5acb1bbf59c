using System;
using Timer = System.Threading.Timer;

#if UseXPO
  using DevExpress.Xpo;
#endif

using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.IO;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.ServiceModel;
using DevExpress.XtraBars;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;

using FenvaLio.SightMax.Login;
using FenvaLio.SightMax.Chat;
using DevExpress.XtraGrid.Columns;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void InitGuiData()
        {
            //listen for callbacks sent by the server        
            m_GuiData.ProcessNewDataFromServer += new GuiData.ProcessNewDataFromServerEventHandler(OnProcessNewDataFromServer);
            m_GuiData.ServerDisconnected += new GuiData.ServerDisconnectedEventHandler(OnServerDisconnected);
            m_GuiData.ServerSyncTimeout += new GuiData.ServerSyncTimeoutEventHandler(OnServerSyncTimeout);
            m_GuiData.VisitorOrSessionMissing += new GuiData.VisitorOrSessionMissingEventHandler(OnVisitorOrSessionMissing);
            this.m_GuiData.DoneGettingHistory += new GuiData.LoadingChathistoryFinished(this.m_GuiData_DoneGettingHistory);
        }

        private void LoadCannedResponseShortcutsMenu(DevExpress.XtraBars.BarSubItem mi, bool bAccountCannedResponses)
        {
            try
            {
                DisposeBarItems(mi.ItemLinks);
                mi.ItemLinks.Clear();
                CannedResponseSharedData[] crCollection = bAccountCannedResponses ? m_GuiData.CannedResponses.AccountCannedResponseShortcuts.GetSequencedCannedResponses() :
                    m_GuiData.CannedResponses.OperatorCannedResponseShortcuts.GetSequencedCannedResponses();

                //all account canned response shortcuts are stored with the minimum CANNED_RESPONSE_MIN_SHORTCUT_VALUE + some offset
                Shortcut shortcutKey = bAccountCannedResponses ? CannedResponses.MinAccountShortcutValue : CannedResponses.MinOperatorShortcutValue;
                Shortcut maxShortcutKey = bAccountCannedResponses ? CannedResponses.MaxAccountShortcutValue : CannedResponses.MaxOperatorShortcutValue;


                string szName;
                DevExpress.XtraBars.BarButtonItem item;
                DevExpress.XtraBars.BarShortcut shortcut;
                foreach (CannedResponseSharedData cr in crCollection)
                {
                    //if name is too big, need to truncate					
                    szName = cr.Name.Length > 20 ? cr.Name.Substring(0, 17) + "..." : cr.Name;

                    item = new DevExpress.XtraBars.BarButtonItem();
                    item.Caption = szName;

                    item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnSelectCannedResponse);
                    shortcut = new DevExpress.XtraBars.BarShortcut(shortcutKey++);
                    item.ItemShortcut = shortcut;

                    item.Tag = cr;

                    mi.ItemLinks.Add(item);

                    if (maxShortcutKey < shortcutKey)
                    {
                        TraceGui(
                            String.Format("ERROR: There are {0} shortcut canned responses but only {1} are allowed",
                            crCollection.Length, (maxShortcutKey - shortcutKey)));
                    }
                }//endforeach

                mi.Enabled = mi.ItemLinks.Count > 0;
            }
            catch (System.Exception e)
            {
                TraceGui("LoadCannedResponseMenu() - Exception:\r\n" + e.ToString());
            }//endexc
        }
        private void InitSessionAndPageViews()
        {
            InitSessionsGrid();
            InitVisitorDetails();
            InitPageDetails();


            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Layout.xml"))
            {
                this.dockManager1.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + "Layout.xml");
            }
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Grid.xml"))
            {
                this.m_VisitorGridView.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + "Grid.xml");
            }
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "MyChatGrid.xml"))
            {
                this.m_myChatsGV.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + "MyChatGrid.xml");
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "FilteredChatGrid.xml"))
            {
                this.m_filteredChatsGV.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + "FilteredChatGrid.xml");
            }
        }

        private void InitCannedRespGrid(bool logingIn)
        {
            if (logingIn)
            {
                m_CannedRespDT.Columns.Clear();
                m_CannedRespDT.Columns.Add("ID");
                m_CannedRespDT.Columns.Add("Name");
                m_CannedRespDT.Columns.Add("Text");
                m_CannedRespDT.Columns.Add("Shortcut");
                m_CannedRespDT.Columns.Add("Tag");
                m_CannedRespDT.Columns.Add("IsURL");
                m_CannedRespGrid.DataSource = m_CannedRespDT;

                m_CannedRespView.Columns[0].Visible = false;

                m_CannedRespView.Columns[1].OptionsColumn.AllowEdit = false;
                m_CannedRespView.Columns[2].OptionsColumn.AllowEdit = false;
                m_CannedRespView.Columns[3].OptionsColumn.AllowEdit = false;
                m_CannedRespView.Columns[5].OptionsColumn.AllowEdit = false;

                m_CannedRespView.Columns[5].Visible = false;
                StyleFormatCondition urlCondition = new StyleFormatCondition(DevExpress.XtraGrid.FormatConditionEnum.Equal,
                    m_CannedRespView.Columns[5],
                    null, true);
                urlCondition.ApplyToRow = true;
                urlCondition.Appearance.ForeColor = Color.Blue;
                m_CannedRespView.FormatConditions.Add(urlCondition);

                m_CannedRespView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(m_CannedRespView_CellValueChanged);
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "CannedGrid.xml"))
                {
                    bool cannotRestore = false;
                    // open the file for scanning
                    using (XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "CannedGrid.xml"))
                    {
                        while (reader.Read())
                        {
                            // handle the node
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == "property" && reader.AttributeCount > 1)
                            {
                                string name = reader.GetAttribute("name");
                                if (name == "Columns" && reader.GetAttribute("value") == "0")
                                {
                                    cannotRestore = true;
                                    break;
                                }
                            }
                        }
                        reader.Close();
                    }

                    if (cannotRestore)
                    {
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "CannedGrid.xml");
                    }
                    else
                    {
                        m_CannedRespView.RestoreLayoutFromXml(AppDomain.CurrentDomain.BaseDirectory + "CannedGrid.xml");
                    }
                }
            }

            //can't populate the DT until the Grid is initialized, so if we haven't done that, dont bother going any further
            //we will get walled again when we load the actual response data from a different thread
            if (m_CannedRespView.Columns.Count == 0)
                return;
            BuildCannedRespDT();
        }

        private void BuildCannedRespDT()
        {
            m_CannedRespDT.Rows.Clear();

            //all account canned response shortcuts are stored with the minimum CANNED_RESPONSE_MIN_SHORTCUT_VALUE + some offset
            Shortcut accountCRshortcutKey = CannedResponses.MinAccountShortcutValue;
            foreach (CannedResponseSharedData cr in this.m_GuiData.CannedResponses.AccountCannedResponses.Values)
            {
                m_CannedRespDT.Rows.Add(
                    cr.DatabaseID,
                    cr.Name,
                    cr.Text,
                    "",//no shortcut for these items
                    "Account Canned Response",
                    cr.IsUrl);
            }

            CannedResponseSharedData[] crArray = m_GuiData.CannedResponses.AccountCannedResponseShortcuts.GetSequencedCannedResponses();
            foreach (CannedResponseSharedData cr in crArray)
            {
                m_CannedRespDT.Rows.Add(
                    cr.DatabaseID,
                    cr.Name,
                    cr.Text,
                    accountCRshortcutKey++,
                    "Account Canned Response",
                    cr.IsUrl);
            }

            foreach (CannedResponseSharedData cr in m_GuiData.CannedResponses.OperatorCannedResponses.Values)
            {
                m_CannedRespDT.Rows.Add(
                    cr.DatabaseID,
                    cr.Name,
                    cr.Text,
                    "",//no shortcut for these items
                    cr.crTag,
                    cr.IsUrl);
            }

            //all account canned response shortcuts are stored with the minimum CANNED_RESPONSE_MIN_SHORTCUT_VALUE + some offset
            Shortcut opCRshortcutKey = CannedResponses.MinOperatorShortcutValue;
            crArray = m_GuiData.CannedResponses.OperatorCannedResponseShortcuts.GetSequencedCannedResponses();
            foreach (CannedResponseSharedData cr in crArray)
            {
                m_CannedRespDT.Rows.Add(
                    cr.DatabaseID,
                    cr.Name,
                    cr.Text,
                    opCRshortcutKey++,
                    cr.crTag,
                    cr.IsUrl);
            }

        }//end BuildCannedRespDT()

        private void m_CannedRespView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DataRow dr = m_CannedRespDT.Rows[m_CannedRespView.ViewRowHandleToDataSourceIndex(e.RowHandle)];
            int crID = int.Parse(dr[0].ToString());
            bool operatorOwned = true;
            //if its the edited item was one of the account canned response (either normal or shortcut rows)
            //then refresh the row
            foreach (CannedResponseSharedData cr in this.m_GuiData.CannedResponses.AccountCannedResponses.Values)
            {
                if (cr.DatabaseID == crID)
                    operatorOwned = false;
            }
            foreach (CannedResponseSharedData cr in this.m_GuiData.CannedResponses.AccountCannedResponseShortcuts.Values)
            {
                if (cr.DatabaseID == crID)
                    operatorOwned = false;
            }

            //if it wasnt an operator item, refresh the row this will restore the original value, since the edit will not be allowed()
            if (!operatorOwned)
            {
                dr[4] = "Account Canned Response";
            }
            else //it was operator owned, save the response data in the database, and update the in-memory cr representation
            {
                this.m_GuiData.ModifyCannedResponseTag(crID, e.Value.ToString());
                if (m_GuiData.CannedResponses.OperatorCannedResponses.ContainsKey(crID))
                    m_GuiData.CannedResponses.OperatorCannedResponses[crID].crTag = e.Value.ToString();
                else
                    m_GuiData.CannedResponses.OperatorCannedResponseShortcuts[crID].crTag = e.Value.ToString();
            }
        }//end m_CannedRespView_CellValueChanged()

        private void InitSessionsGrid()
        {
            m_SessionsDT = new XDataTable();
            m_SessionsDT.Columns.Add("Site");
            m_SessionsDT.Columns.Add("HostName");
            m_SessionsDT.Columns.Add("Browser");
            m_SessionsDT.Columns.Add("Chat");
            m_SessionsDT.Columns.Add("CurrentPage");
            m_SessionsDT.Columns.Add("PagesVisited");
            m_SessionsDT.Columns.Add("PreviousChats");
            m_SessionsDT.Columns.Add("TimeIdle");
            m_SessionsDT.Columns.Add("PreviousVisits");
            m_SessionsDT.Columns.Add("PendingSegs");
            m_lvSessions.DataSource = m_SessionsDT;
            m_lvSessions.MainView = m_VisitorGridView;

            StyleFormatCondition condition = new StyleFormatCondition(DevExpress.XtraGrid.FormatConditionEnum.Equal,
                m_VisitorGridView.Columns[9], null, true);
            condition.Appearance.ForeColor = System.Drawing.Color.Blue;
            condition.ApplyToRow = true;
            m_VisitorGridView.FormatConditions.Add(condition);

            m_VisitorGridView.Images = m_16x16Images;

        }

        private void InitVisitorDetails()
        {
            DataTable data = new System.Data.DataTable();
            data.Columns.Add("gridColumn1");
            data.Columns.Add("gridColumn2");
            data.Columns.Add("gridColumn3");
            data.Rows.Add("Geo Location Details", "City", "");
            data.Rows.Add("Geo Location Details", "State", "");
            data.Rows.Add("Geo Location Details", "Country", "");
            data.Rows.Add("Geo Location Details", "Postal Code", "");
            data.Rows.Add("Geo Location Details", "Longitude", "");
            data.Rows.Add("Geo Location Details", "Latitude", "");
            data.Rows.Add("Geo Location Details", "Area Code", "");
            data.Rows.Add("Geo Location Details", "Organization", "");
            data.Rows.Add("IP Details", "Host Name", "");
            data.Rows.Add("IP Details", "IP Address", "");
            data.Rows.Add("IP Details", "ISP", "");
            data.Rows.Add("Session Details", "Site", "");
            data.Rows.Add("Session Details", "Time on Site", "");
            data.Rows.Add("Session Details", "Idle Time", "");
            data.Rows.Add("Session Details", "# Previous Visits");
            data.Rows.Add("Session Details", "Current Page", "");
            data.Rows.Add("Session Details", "# Pages visited", "");
            data.Rows.Add("Session Details", "Chat", "");
            data.Rows.Add("Session Details", "# Previous Chats", "");
            data.Rows.Add("Session Details", "# Chat Invites", "");
            data.Rows.Add("Session Details", "OS", "");
            data.Rows.Add("Session Details", "Browser", "");
            data.Rows.Add("Session Details", "User Agent", "");
            data.Rows.Add("Session Details", "Screen Resolution", "");
            data.Rows.Add("Referrer Details", "Search Engine", "No Logo Available");
            data.Rows.Add("Referrer Details", "Referrer", "");
            data.Rows.Add("Referrer Details", "Keywords", "");
            data.Rows.Add("Referrer Details", "Query String", "");
            data.Rows.Add("Referrer Details", "Name Value Pairs", "");
            grdCntlVisitorInfo.DataSource = data.DefaultView;
            grdCntlVisitorInfo.Tag = data;
            grdViewVisitorInfo.Columns[0].GroupIndex = 0;
            grdViewVisitorInfo.Columns[0].Caption = "Visitor Info";
            grdViewVisitorInfo.Columns[1].Caption = "";
            grdViewVisitorInfo.Columns[2].Caption = "";
            grdViewVisitorInfo.Columns[0].OptionsColumn.AllowMove = false;
            grdViewVisitorInfo.Columns[1].OptionsColumn.AllowMove = false;
            grdViewVisitorInfo.Columns[2].OptionsColumn.AllowMove = false;
            grdViewVisitorInfo.Columns[0].OptionsColumn.AllowEdit = false;
            grdViewVisitorInfo.Columns[1].OptionsColumn.AllowEdit = false;
            //This allows us to control which cells can be selected via code in RestoreLayoutToXML
            grdViewVisitorInfo.Columns[2].OptionsColumn.AllowEdit = true;
            grdViewVisitorInfo.Columns[2].OptionsColumn.ReadOnly = true;

            grdViewVisitorInfo.CustomRowCellEdit += new CustomRowCellEditEventHandler(grdViewVisitorInfo_CustomRowCellEdit);
            grdViewVisitorInfo.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(grdViewVisitorInfo_CustomDrawCell);
            grdViewVisitorInfo.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(grdViewVisitorInfo_FocusedRowChanged);
            grdViewVisitorInfo.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;

            repositoryItemHyperLinkEdit1 = new RepositoryItemHyperLinkEdit();
            repositoryItemHyperLinkEdit1.SingleClick = true;
            repositoryItemHyperLinkEdit1.AutoHeight = true;
            grdCntlVisitorInfo.RepositoryItems.Add(repositoryItemHyperLinkEdit1);
        }

        private void InitPageDetails()
        {
            m_PageDetailsTable.Columns.Add("PageColumn");
            m_PageDetailsTable.Columns.Add("DetailsTitle");
            m_PageDetailsTable.Columns.Add("Data");
            m_PageDetailsGrid.DataSource = m_PageDetailsTable.DefaultView;

            m_pageDetailsGridView.Columns[0].GroupIndex = 0;
            m_pageDetailsGridView.Columns[0].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            m_pageDetailsGridView.Columns[0].Caption = "Page";
            m_pageDetailsGridView.Columns[1].Caption = "";
            m_pageDetailsGridView.Columns[2].Caption = "";
            m_pageDetailsGridView.Columns[0].OptionsColumn.AllowMove = false;
            m_pageDetailsGridView.Columns[1].OptionsColumn.AllowMove = false;
            m_pageDetailsGridView.Columns[2].OptionsColumn.AllowMove = false;
            m_pageDetailsGridView.Columns[0].OptionsColumn.AllowEdit = true;
            //This allows us to control which cells can be selected via code in RestoreLayoutToXML
            m_pageDetailsGridView.Columns[2].OptionsColumn.ReadOnly = false;
            //Button Column
            m_PageDetailsGrid.RepositoryItems.Add(repositoryItemHyperLinkEdit1);										
        }		

        /// <summary>
        /// Notifies GUI to delete a session OR notifies GUI to delete a Visitor and all related sessions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnVisitorOrSessionMissing(object sender, GuiData.VisitorOrSessionMissingEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GuiData.VisitorOrSessionMissingEventHandler(OnVisitorOrSessionMissing), sender, e);
                return;
            }
            try
            {
                ArrayList rowsToRemove = new ArrayList();

                m_VisitorGridView.BeginDataUpdate();
                //remove it from the visitor grid view
                foreach (XDataRow row in m_SessionsDT.Rows)
                {
                    GuiVisitorAgentSession gSession = (GuiVisitorAgentSession)row.Tag;

                    if (e.Visitor != null)	//we are deleting the entire visitor, so remove all sessions it held
                    {
                        if (gSession.Visitor == e.Visitor)
                            rowsToRemove.Add(row);
                    }
                    else //just removing one session, but finding the session on either collection
                    {
                        if (gSession == e.Session)
                        {
                            rowsToRemove.Add(row);
                            break;
                        }
                    }
                }

                //removing the data now, otherwise the select command will fail because we will be removing/modifying 
                //elements as we iterrate over the collection
                foreach (XDataRow row in rowsToRemove)
                {
                    m_SessionsDT.Rows.Remove(row);
                }


                //remove the session(s) we removed from the visitor grid from the chat lists. Remember , a session may be only 
                //visible in one of those lists or sometimes part of the filtered list and part of "myChats"
                //find all the nodes

                //get all the nodes first
                ArrayList chatNodes = new ArrayList();
                foreach (RadTreeNode parentNode in m_tvChats.Nodes)
                {
                    MenuHelper.GetChatNodes(parentNode, true, ref chatNodes);
                }

                foreach (RadTreeNode node in chatNodes)
                {
                    GuiChat chat = (GuiChat)node.Tag;

                    foreach (XDataRow row in rowsToRemove)
                    {
                        GuiVisitorAgentSession gSession = (GuiVisitorAgentSession)row.Tag;
                        if (gSession.SharedData.SessionID == chat.Session.SharedData.SessionID)
                        {
                            chat.Node.Remove(); //removed from the list, note this handler runs on the GUI thread
                                                //so we wont cause any problems leaving a dirty Node somewhere
                                                //the GUI doesnt REALLY hold any chats besides the active chat...
                                                //but it can probably live without removing from the list, or we can delete it here
                        }
                    }//endforeach
                }//endforeach
            }
            catch (System.Exception error)
            {
                TraceGui(error.ToString());
            }
            finally
            {
                m_VisitorGridView.EndDataUpdate();
            }
        }

        // raised on a worker thread when the session's chat history arrived: stored, and shown if the session is still selected
        private void m_GuiData_DoneGettingHistory(GuiVisitorAgentSession session, HistoricalChatSharedDataCollection visitorsPersistedChats, HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GuiData.LoadingChathistoryFinished(m_GuiData_DoneGettingHistory), session, visitorsPersistedChats, sessionsRuntimeEndedChatsBeforeILoggedIn);
                return;
            }
            m_GuiData.EndLoadChatHistoryOnSess(session, visitorsPersistedChats, sessionsRuntimeEndedChatsBeforeILoggedIn);
            if (null != SelectedXDataRow && SelectedXDataRow.Tag == session)
                LoadBrowserHTML(m_ChatHistory, session.HistorialChatsAsHtml ?? "");
        }

        private void OnServerSyncTimeout(object sender, GuiData.ServerSyncTimeoutEventArgs e)
        {
            lock (m_ServerSyncTimeoutObject)
            {
                ServerSyncTimeoutDelegate d =
                    new ServerSyncTimeoutDelegate(this.ServerSyncTimeout);
                Invoke(d, new Object[] { e });
            }
        }

        /// <summary>
        /// Notifies GUI of a server timeout with a sync
        /// </summary>
        /// <param name="lostConnectionToServerMessage"></param>
        private void ServerSyncTimeout(GuiData.ServerSyncTimeoutEventArgs e)
        {
            try
            {
                if (e.Message != null)
                {
                    Logout(false, false, null);
                    MessageBox.Show(e.Message, "Error communicating with server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception error)
            {
                Trace.WriteLine(error.ToString());
            }
        }
    }
}

/*
 * Tracks one visitor session for the operator console by wrapping the server's session snapshot
 * and linking it to its visitor, website, page list and any current chat or chat request. The
 * constructor resolves the website from the supplied collection and rebuilds the session's start
 * time from the reported tick age; the elapsed-time properties measure against that point. Session
 * state and display strings are derived from whether a chat request or a chat is attached. Ended
 * chats come from three places: runtime chats ended before login, runtime chats ended after login,
 * and the visitor's persisted chats. These are counted together and rendered as HTML.
 */
using System;
using System.Collections;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Website;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.Chat;
using System.Windows.Forms;
using System.Collections.Generic;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor
{
    internal class GuiVisitorAgentSession
    {
        /// <summary>
        /// Server snapshot of this session; UpdateSharedData swaps it out, carrying the locally
        /// held ended-chat ID list over to the new object.
        /// </summary>
        private FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData m_SharedData;

        private GuiVisitorAgent m_ParentVisitor;
        private GuiPageCollection m_Pages;

        private GuiChat m_Chat;
        private GuiChatRequest m_ChatRequest;

        private GuiWebsite m_Website;

        private PointInTime m_StartingPointInTime;
        /// <summary>
        /// Stays null until LastWebSiteActivity is set; until then SecondsSinceLastActivity reports
        /// the session age instead.
        /// </summary>
        private PointInTime m_LastWebsiteActivity;

        /// <summary>
        /// Both collections start null. The before-login one is assigned from outside, and
        /// NeedToGetEndedChatsFromServer treats null as not yet loaded. The after-login one is
        /// created lazily by its property.
        /// </summary>
        private FenvaLio.SightMax.Chat.HistoricalChatSharedDataCollection m_RuntimeEndedChatsBeforeILoggedIn;
        private FenvaLio.SightMax.Chat.HistoricalChatSharedDataCollection m_RuntimeEndedChatsAfterILoggedIn;

        private bool viewingOpIsAdmin;

        /// <summary>
        /// Created empty in the constructor and never replaced here, so GetEndedChatCount can read
        /// Count without a null check.
        /// </summary>
        private List<int> m_RuntimeChatIDsEndedAfterILoggedIn;

        public bool ViewingOpIsAdmin
        {
            get { return viewingOpIsAdmin; }
            set { viewingOpIsAdmin = value; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the session's WebsiteID is not in webSites, so
        /// every constructed session has a non-null Website.
        /// </summary>
        internal GuiVisitorAgentSession(GuiVisitorAgent visitor, FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData sharedData, GuiWebsiteCollection webSites)
        {
            m_ParentVisitor = visitor;
            m_SharedData = sharedData;
            m_Pages = new GuiPageCollection(this);
            m_Chat = null;
            m_ChatRequest = null;
            // The collection's indexer returns null for an unknown key rather than throwing, which
            // is why the null check below is needed.
            m_Website = webSites[sharedData.WebsiteID];
            if (m_Website == null)
            {
                throw new ArgumentOutOfRangeException("sharedData.WebsiteID", SharedData.WebsiteID, "Unable to find website for session " + sharedData.SessionID);
            }
            m_RuntimeEndedChatsBeforeILoggedIn = null;
            m_RuntimeEndedChatsAfterILoggedIn = null;
            m_RuntimeChatIDsEndedAfterILoggedIn = new List<int>();

            // Backdates the start by the age the server reported. For example, TicksSinceStart of
            // 600,000,000 (60 seconds at 10,000,000 ticks per second) makes SecondsSinceStart read
            // 60 right away.
            m_StartingPointInTime = FenvaLio.SightMax.Utility.PointInTime.TickCount - TimeSpan.FromTicks(m_SharedData.TicksSinceStart);
            m_LastWebsiteActivity = null;
        }

        /// <summary>
        /// Detaches this session from its visitor by SessionID; when that was the visitor's last
        /// session, the visitor itself is removed from its collection by BrowserID.
        /// </summary>
        internal void Remove()
        {
            m_ParentVisitor.Sessions.Remove(m_SharedData.SessionID);
            // If their are no more sessions for this visitor then remove the visitor.
            if (m_ParentVisitor.Sessions.Count == 0)
            {
                m_ParentVisitor.ParentCollection.Remove(m_ParentVisitor.SharedData.BrowserID);
            }
        }

        /// <summary>
        /// Adopts a fresh snapshot but keeps the old EndedRuntimedChatIDs list on it, so chat
        /// endings recorded locally are not lost when the server resends data. Returns the replaced
        /// snapshot.
        /// </summary>
        internal FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData UpdateSharedData(FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData dataNew)
        {
            FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData dataOld = m_SharedData;
            // Account for possible locally attached chat updates.
            List<int> endedChatIDs = m_SharedData.EndedRuntimedChatIDs;
            m_SharedData = dataNew;
            m_SharedData.EndedRuntimedChatIDs = endedChatIDs;
            return dataOld;
        }

        /// <summary>
        /// Adds persisted chats for websiteID to both runtime lists; only the persisted part
        /// depends on websiteID. Example: 3 persisted IDs for the site, 2 in EndedRuntimedChatIDs
        /// and 1 ended after login gives 6. A missing or empty persisted dictionary contributes 0.
        /// </summary>
        internal int GetEndedChatCount(int websiteID)
        {
            int count = 0;
            if (m_ParentVisitor.SharedData.PersistedChatIDs != null && 0 < m_ParentVisitor.SharedData.PersistedChatIDs.Count)
            {
                count = (m_ParentVisitor.SharedData.PersistedChatIDs.ContainsKey(websiteID) ? m_ParentVisitor.SharedData.PersistedChatIDs[websiteID].Length : 0);
            }
            count += m_SharedData.EndedRuntimedChatIDs.Count + m_RuntimeChatIDsEndedAfterILoggedIn.Count;

            return count;
        }

        /// <summary>
        /// Returns the snapshot's PreviousVisits; websiteID does not affect the result.
        /// </summary>
        internal int GetPreviousVisits(int websiteID)
        {
            return m_SharedData.PreviousVisits;
        }

        internal GuiWebsite Website
        {
            get
            {
                return m_Website;
            }
        }

        internal GuiVisitorAgent Visitor
        {
            get
            {
                return m_ParentVisitor;
            }
        }

        public GuiPageCollection Pages
        {
            get
            {
                return m_Pages;
            }
        }

        /// <summary>
        /// First page of the collection, or null when no page has been recorded.
        /// </summary>
        internal GuiPage FirstPage
        {
            get
            {
                if (0 < m_Pages.Count)
                {
                    return m_Pages[0] as GuiPage;
                }
                return null;
            }
        }

        /// <summary>
        /// The last page in the collection counts as the current one; null when empty.
        /// </summary>
        internal GuiPage CurrentPage
        {
            get
            {
                if (0 < m_Pages.Count)
                {
                    return m_Pages[m_Pages.Count - 1] as GuiPage;
                }
                return null;
            }
        }

        internal GuiChat Chat
        {
            get { return m_Chat; }
            set { m_Chat = value; }
        }

        internal GuiChatRequest ChatRequest
        {
            get { return m_ChatRequest; }
            set { m_ChatRequest = value; }
        }

        /// <summary>
        /// True only when a first page exists and its Referrer is non-null and non-empty.
        /// </summary>
        public bool ReferredVisitor
        {
            get { return null != FirstPage && null != FirstPage.SharedData.Referrer && 0 < FirstPage.SharedData.Referrer.Length; }
        }

        internal FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData SharedData
        {
            get
            {
                return m_SharedData;
            }
        }

        /// <summary>
        /// A pending chat request takes precedence over any attached chat. Without either the state
        /// is None, and otherwise the chat's state is mapped.
        /// </summary>
        public GenericSessionState SessionState
        {
            get
            {
                if (this.ChatRequest != null)
                {
                    return GenericSessionState.Request;
                }
                else if (this.Chat == null)
                {
                    return GenericSessionState.None;
                }
                else
                {
                    GenericSessionState state = GenericSessionState.None;
                    // Chat states other than Chatting, Ended and Transfer fall through and leave
                    // the result as None.
                    switch (this.Chat.SharedData.State)
                    {
                        case FenvaLio.SightMax.Chat.ChatState.Chatting:
                            state = GenericSessionState.Active;
                            break;
                        case FenvaLio.SightMax.Chat.ChatState.Ended:
                            state = GenericSessionState.Ended;
                            break;
                        case FenvaLio.SightMax.Chat.ChatState.Transfer:
                            state = GenericSessionState.Transfer;
                            break;
                    }
                    return state;
                }
            }
        }

        public string SiteName
        {
            get
            {
                return this.Website.SharedData.Name;
            }
        }

        /// <summary>
        /// Re-evaluates SessionState for each branch. Active, Ended and Transfer all use the chat's
        /// formatted name, so Chat is non-null there.
        /// </summary>
        public string ChatName
        {
            get
            {
                if (GenericSessionState.Request == this.SessionState)
                {
                    return ChatRequest.SharedData.Name;
                }
                else if (GenericSessionState.None == this.SessionState)
                {
                    return "";
                }
                else
                {
                    return this.Chat.FullyFormattedName;
                }
            }
        }

        internal HistoricalChatSharedDataCollection RuntimeEndedChatsBeforeILoggedIn
        {
            get
            {
                return m_RuntimeEndedChatsBeforeILoggedIn;
            }
            set
            {
                m_RuntimeEndedChatsBeforeILoggedIn = value;
            }
        }

        /// <summary>
        /// Created on first read so callers can add to it without a null check;
        /// HistorialChatsAsHtml reads the field directly and so never forces creation.
        /// </summary>
        public HistoricalChatSharedDataCollection RuntimeEndedChatsAfterILoggedIn
        {
            get
            {
                if (null == m_RuntimeEndedChatsAfterILoggedIn)
                {
                    m_RuntimeEndedChatsAfterILoggedIn = new HistoricalChatSharedDataCollection();
                }
                return m_RuntimeEndedChatsAfterILoggedIn;
            }
        }

        /// <summary>
        /// Concatenates formatted chats in a fixed order: ended after login, ended before login,
        /// then persisted chats for this website's DataBaseID. Each entry is followed by two line
        /// breaks. Null collections are skipped.
        /// </summary>
        internal string HistorialChatsAsHtml
        {
            get
            {
                System.Text.StringBuilder html = new System.Text.StringBuilder();
                ArrayList chats = new ArrayList();
                if (null != m_RuntimeEndedChatsAfterILoggedIn)
                {
                    chats.Add(m_RuntimeEndedChatsAfterILoggedIn);
                }
                if (null != m_RuntimeEndedChatsBeforeILoggedIn)
                {
                    chats.Add(m_RuntimeEndedChatsBeforeILoggedIn);
                }
                HistoricalChatSharedDataCollection persistedChats = m_ParentVisitor.GetPersistedChats(this.Website.SharedData.DataBaseID);
                if (null != persistedChats)
                {
                    chats.Add(persistedChats);
                }
                foreach (HistoricalChatSharedDataCollection chatCollection in chats)
                {
                    // The lookup tables are rebuilt for each collection. A first pass fills them,
                    // and a second pass formats.
                    Dictionary<int, string> siteIdAndNames = new Dictionary<int, string>();
                    Dictionary<int, string> queueIdAndNames = new Dictionary<int, string>();
                    Dictionary<int, string> opIdAndNames = new Dictionary<int, string>();
                    foreach (HistoricalChatSharedData chat in chatCollection)
                    {
                        GuiWebsite website = null;
                        // Names come from the account's websites and their call queues. If a site
                        // or queue is absent, a placeholder text is stored instead.
                        if (this.Website.AccountData.Websites.Contains(chat.WebsiteID))
                        {
                            website = this.Website.AccountData.Websites[chat.WebsiteID] as GuiWebsite;

                            if (!siteIdAndNames.ContainsKey(chat.WebsiteID))
                            {
                                siteIdAndNames.Add(chat.WebsiteID, website.SharedData.Name);
                            }
                            if (!queueIdAndNames.ContainsKey(chat.CallQueueID))
                            {
                                if (website.CallQueues.Contains(chat.CallQueueID))
                                {
                                    queueIdAndNames.Add(chat.CallQueueID, website.CallQueues[chat.CallQueueID].SharedData.Name);
                                }
                                else
                                {
                                    queueIdAndNames.Add(chat.CallQueueID, "Queue does not exist");
                                }
                            }
                        }
                        else
                        {
                            // Here both keys are stored even without a known site. Together with
                            // the branch above, every chat's WebsiteID and CallQueueID ends up as
                            // a key, which the direct indexing in the second loop depends on.
                            if (!siteIdAndNames.ContainsKey(chat.WebsiteID)) siteIdAndNames.Add(chat.WebsiteID, "Website does not exist");
                            if (!queueIdAndNames.ContainsKey(chat.CallQueueID)) queueIdAndNames.Add(chat.CallQueueID, "Queue does not exist");
                        }
                        // Every account operator is added by DataBaseID so the formatter can
                        // resolve operator names inside each chat.
                        foreach (FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent op in this.Website.AccountData.Operators.Values)
                        {
                            if (!opIdAndNames.ContainsKey(op.SharedData.DataBaseID)) opIdAndNames.Add(op.SharedData.DataBaseID, op.SharedData.Name);
                        }
                    }
                    foreach (HistoricalChatSharedData chat in chatCollection)
                    {
                        html.Append(FenvaLio.SightMax.Utility.FormatHistoricChat.Format(chat, opIdAndNames, siteIdAndNames[chat.WebsiteID], queueIdAndNames[chat.CallQueueID], ViewingOpIsAdmin));
                        html.Append("<BR><BR>");
                    }
                }

                // Returns null instead of an empty string when no collection held any chat.
                string s = html.ToString();
                if (0 < s.Length)
                {
                    return s;
                }
                return null;
            }
        }

        /// <summary>
        /// The cast truncates fractions, so 59.9 seconds reads as 59.
        /// </summary>
        public int SecondsSinceStart
        {
            get
            {
                // A TimeSpan can only go up to max Int32 entries.
                return (int)(PointInTime.TickCount - this.m_StartingPointInTime).TotalSeconds;
            }
        }

        public int SecondsSinceLastActivity
        {
            get
            {
                int secondsLastActivity;
                // With no recorded website activity, the time since the session started is used.
                if (null == this.m_LastWebsiteActivity)
                {
                    secondsLastActivity = this.SecondsSinceStart;
                }
                else
                {
                    // A TimeSpan can only go up to max Int32 entries.
                    secondsLastActivity = (int)(PointInTime.TickCount - this.m_LastWebsiteActivity).TotalSeconds;
                }
                return secondsLastActivity;
            }
        }

        internal PointInTime LastWebSiteActivity
        {
            set
            {
                this.m_LastWebsiteActivity = value;
            }
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        internal TreeNode CurrentChatNode
        {
            get
            {
                return null;
            }
        }


        public string CurrentTarget
        {
            get
            {
                GuiPage page = this.CurrentPage;
                if (null != page)
                {
                    return page.SharedData.Target;
                }
                return "";
            }
        }


        public string CurrentPageTitle
        {
            get
            {
                GuiPage page = this.CurrentPage;
                if (null != page)
                {
                    return page.SharedData.Title;
                }
                return "";
            }
        }

        /// <summary>
        /// Allowed only when no request is pending and there is either no chat or the chat has
        /// Ended.
        /// </summary>
        internal bool CanInviteToChat
        {
            get
            {
                return null == m_ChatRequest && (null == m_Chat || SightMax.Chat.ChatState.Ended == m_Chat.SharedData.State);
            }
        }

        /// <summary>
        /// True while either the visitor's persisted chats for this site or the before-login
        /// runtime collection has not been loaded yet.
        /// </summary>
        internal bool NeedToGetEndedChatsFromServer
        {
            get
            {
                return (null == m_ParentVisitor.GetPersistedChats(this.Website.SharedData.DataBaseID)) || (null == m_RuntimeEndedChatsBeforeILoggedIn);
            }
        }

        /// <summary>
        /// Returns the live list, so callers' additions are counted by GetEndedChatCount.
        /// </summary>
        internal List<int> RuntimeChatIDsEndedAfterILoggedIn
        {
            get { return m_RuntimeChatIDsEndedAfterILoggedIn; }
        }

        public override string ToString()
        {
            return "Visitor: " + this.m_ParentVisitor.SharedData.BrowserID + ", Session: " + this.m_SharedData.SessionID;
        }
    }
}

/*
 * Wraps one operator's shared data, along with an optional password and login ID, and answers
 * questions about that operator's website and call-queue permissions. The diff methods treat the
 * current shared data as the new state and compare it against an older snapshot passed in. The new
 * data must therefore be assigned through SharedData before they are called. The class also orders
 * operators for display and builds the name, availability and permission text shown to users.
 */
using System;
using System.Collections;

using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Website;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Operator
{
    internal class GuiOperatorAgent : IComparable
    {
        /// <summary>
        /// Stays null, and m_LoginID stays Guid.Empty, when the shared-data-only constructor is
        /// used.
        /// </summary>
        private string m_sPassword;
        /// <summary>
        /// Holds the operator's name, ID, availability and permissions; every query and diff in
        /// this class reads through this reference.
        /// </summary>
        private OperatorAgentSharedData m_SharedData;
        private Guid m_LoginID;
        internal GuiOperatorAgent(OperatorAgentSharedData sharedData)
        {
            Initialize(null, Guid.Empty, sharedData);
        }

        internal GuiOperatorAgent(string sPassword, Guid guidSessionID, OperatorAgentSharedData sharedData)
        {
            Initialize(sPassword, guidSessionID, sharedData);
        }

        private void Initialize(string sPassword, Guid loginID, OperatorAgentSharedData sharedData)
        {
            m_sPassword = sPassword;
            m_LoginID = loginID;
            m_SharedData = sharedData;
        }

        /// <summary>
        /// Produces "{start text} {site name}, {operator name} {end text}", taking the site from
        /// the queue's website and the operator's name from this agent's own shared data.
        /// </summary>
        internal string CreateAcceptChatMessage(GuiCallQueue cq, GuiChatRequest request, InternationalOp op)
        {
            return string.Format("{0} {1}, {2} {3}", op.BegWelcomeMess, cq.Website.SharedData.Name,
                m_SharedData.Name, op.EndWelcomeMessage);
        }

        internal void PermissionsTrace()
        {
            string sT = string.Format("Operator {0} ({1}) permissions:\r\n   AccountAdmin: {2}", SharedData.Name,
                SharedData.DataBaseID, SharedData.Permissions.IsAccountAdmin);

            if (SharedData.Permissions.WebsitePermissions.Count > 0)
            {
                string sTIn = null;

                foreach (WebsitePermission wp in SharedData.Permissions.WebsitePermissions.Values)
                {
                    // The first website entry carries the "WebsitePermissions:" label, and later
                    // entries are padded with spaces so they line up beneath it.
                    if (sTIn == null)
                    {
                        sTIn = string.Format("\r\n   WebsitePermissions: Site ID - {0},  {1}", wp.DataBaseID,
                            (wp.IsSiteAdmin ? " Site Admin" : " Not Site Admin"));
                    }
                    else
                    {
                        sTIn = string.Format("\r\n                       Site ID - {0},  {1}", wp.DataBaseID,
                            (wp.IsSiteAdmin ? " Site Admin" : " Not Site Admin"));
                    }

                    sT += sTIn;
                }
            }
            else
            {
                sT += string.Format("\r\n   WebsitePermissions: None");
            }

            if (SharedData.Permissions.CallQueuePermissions.Count > 0)
            {
                string sTIn = null;

                foreach (CallQueuePermission cqp in SharedData.Permissions.CallQueuePermissions.Values)
                {
                    // The same first-label-then-indent layout is used for the call-queue entries.
                    if (sTIn == null)
                    {
                        sTIn = string.Format("\r\n   CallQueuePermissions: Site ID {0},  Queue ID - {1},  {2}",
                            cqp.WebsiteDataBaseID, cqp.CallQueueDataBaseID,
                            (cqp.IsSignedIn ? " signed in" : " not signed in"));
                    }
                    else
                    {
                        sTIn = string.Format("\r\n                         Site ID {0},  Queue ID - {1},  {2}",
                            cqp.WebsiteDataBaseID, cqp.CallQueueDataBaseID,
                            (cqp.IsSignedIn ? " signed in" : " not signed in"));
                    }

                    sT += sTIn;
                }
            }
            else
            {
                sT += string.Format("\r\n   CallQueuePermissions: None");
            }
        }

        /// <summary>
        /// Returns true as soon as one website ID of this operator is also among the other
        /// operator's website permissions. If this operator has no website permissions, the result
        /// is false.
        /// </summary>
        internal bool CanSeeOperator(GuiOperatorAgent op)
        {
            foreach (WebsitePermission wp in m_SharedData.Permissions.WebsitePermissions.Values)
            {
                if (op.SharedData.Permissions.WebsitePermissions.Contains(wp.DataBaseID))
                {
                    return true;
                }
            }

            return false;
        }

        internal bool IsSignedIntoCallQueue(int nCallQueueID)
        {
            // The indexer result is null-checked here, so a queue with no permission entry gives
            // false rather than an error.
            CallQueuePermission cqp = m_SharedData.Permissions.CallQueuePermissions[nCallQueueID];

            return cqp != null && cqp.IsSignedIn;
        }

        /// <summary>
        /// Lists the website IDs that are in the current permissions but not in the old collection.
        /// For example, old {1,2} and current {2,3} give [3].
        /// </summary>
        internal ArrayList WebsiteIDsGained(WebsitePermissionCollection oldWebsites)
        {
            ArrayList aret = new ArrayList();

            foreach (WebsitePermission wpNew in m_SharedData.Permissions.WebsitePermissions.Values)
            {
                if (!oldWebsites.Contains(wpNew.DataBaseID))
                {
                    aret.Add(wpNew.DataBaseID);
                }
            }

            return aret;
        }

        /// <summary>
        /// The reverse difference: with old {1,2} and current {2,3}, this returns [1].
        /// </summary>
        internal ArrayList WebsiteIDsLost(WebsitePermissionCollection oldWebsites)
        {
            ArrayList aret = new ArrayList();

            foreach (WebsitePermission wpOld in oldWebsites.Values)
            {
                if (!m_SharedData.Permissions.WebsitePermissions.Contains(wpOld.DataBaseID))
                {
                    aret.Add(wpOld.DataBaseID);
                }
            }

            return aret;
        }

        /// <summary>
        /// Call-queue permissions are matched by CallQueueDataBaseID, not by any website ID.
        /// </summary>
        internal ArrayList CallQueueIDsGained(CallQueuePermissionCollection oldCallQueues)
        {
            ArrayList aret = new ArrayList();

            foreach (CallQueuePermission cqpNew in m_SharedData.Permissions.CallQueuePermissions.Values)
            {
                if (!oldCallQueues.Contains(cqpNew.CallQueueDataBaseID))
                {
                    aret.Add(cqpNew.CallQueueDataBaseID);
                }
            }

            return aret;
        }

        internal ArrayList CallQueueIDsLost(CallQueuePermissionCollection oldCallQueues)
        {
            ArrayList aret = new ArrayList();

            foreach (CallQueuePermission cqpOld in oldCallQueues.Values)
            {
                if (!m_SharedData.Permissions.CallQueuePermissions.Contains(cqpOld.CallQueueDataBaseID))
                {
                    aret.Add(cqpOld.CallQueueDataBaseID);
                }
            }

            return aret;
        }

        /// <summary>
        /// Presence of an entry is enough here; unlike IsActiveInQueue, the signed-in flag is not
        /// checked.
        /// </summary>
        internal bool HasCallQueuePermissions(int nCallQueueID)
        {
            return m_SharedData.Permissions.CallQueuePermissions[nCallQueueID] != null;
        }

        internal bool HasCallQueuePermissions(GuiCallQueue cq)
        {
            return HasCallQueuePermissions(cq.SharedData.DataBaseID);
        }

        /// <summary>
        /// True only when a permission exists for the queue and its IsSignedIn flag is set.
        /// </summary>
        internal bool IsActiveInQueue(int nCallQueueID)
        {
            CallQueuePermission cqp = m_SharedData.Permissions.CallQueuePermissions[nCallQueueID];

            if (cqp != null && cqp.IsSignedIn)
            {
                return true;
            }

            return false;
        }

        internal bool IsActiveInQueue(GuiCallQueue cq)
        {
            return IsActiveInQueue(cq.SharedData.DataBaseID);
        }

        /// <summary>
        /// Scans all website permissions for a matching ID. A site with no entry, or an entry
        /// without admin rights, gives false.
        /// </summary>
        internal bool IsSiteAdmin(int nSiteID)
        {
            foreach (WebsitePermission wpNew in m_SharedData.Permissions.WebsitePermissions.Values)
            {
                if (nSiteID == wpNew.DataBaseID)
                {
                    if (wpNew.IsSiteAdmin)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region IComparable Members

        /// <summary>
        /// Gives the default sort used by sorted collections: account admins first, then a
        /// case-insensitive name order.
        /// </summary>
        public int CompareTo(Object o)
        {
            GuiOperatorAgent op = o as GuiOperatorAgent;

            if (op == null)
            {
                throw new ArgumentException("Argument must be of type GuiOperatorAgent", "op");
            }

            return CompareOperators(this, op);
        }

        #endregion IComparable Members

        internal int CompareOperators(GuiOperatorAgent opl, GuiOperatorAgent opr)
        {
            return CompareOperators(opl, opr, false, -1);
        }

        /// <summary>
        /// Orders operators in three tiers. Account admins come first; then, when bUseSiteID is
        /// set, site admins of nSiteID; then names compared without regard to case. For example,
        /// account admin "zoe" against non-admin "Al" returns -1, so zoe sorts first despite the
        /// name. Both operators' permission lookups for nSiteID are used without a null check, so
        /// both must hold a permission for that site when bUseSiteID is true.
        /// </summary>
        internal int CompareOperators(GuiOperatorAgent opl, GuiOperatorAgent opr, bool bUseSiteID, int nSiteID)
        {
            if (opl.SharedData.Permissions.IsAccountAdmin && !opr.SharedData.Permissions.IsAccountAdmin)
            {
                return -1;
            }

            if (!opl.SharedData.Permissions.IsAccountAdmin && opr.SharedData.Permissions.IsAccountAdmin)
            {
                return 1;
            }

            // Without a site ID, two operators with the same account-admin status are ordered by
            // name alone.
            if (!bUseSiteID)
            {
                return new CaseInsensitiveComparer().Compare(opl.SharedData.Name, opr.SharedData.Name);
            }

            WebsitePermission wpl = opl.SharedData.Permissions.WebsitePermissions[nSiteID];
            WebsitePermission wpr = opr.SharedData.Permissions.WebsitePermissions[nSiteID];

            bool bLSiteAdmin = wpl.IsSiteAdmin;
            bool bRSiteAdmin = wpr.IsSiteAdmin;

            if (bLSiteAdmin && !bRSiteAdmin)
            {
                return -1;
            }

            if (!bLSiteAdmin && bRSiteAdmin)
            {
                return 1;
            }

            return new CaseInsensitiveComparer().Compare(opl.SharedData.Name, opr.SharedData.Name);
        }

        /// <summary>
        /// Reports whether account-admin status differs, or whether any site's admin flag differs,
        /// between the current permissions and permToTest.
        /// </summary>
        internal bool AdminStatusDifferent(OperatorAgentPermissionsSharedData permToTest)
        {
            if (m_SharedData.Permissions.IsAccountAdmin != permToTest.IsAccountAdmin)
            {
                return true;
            }

            // Finds sites where permToTest grants admin but the current data has no entry or no
            // admin right.
            foreach (WebsitePermission wpNew in permToTest.WebsitePermissions.Values)
            {
                if (wpNew.IsSiteAdmin)
                {
                    WebsitePermission wpOld = m_SharedData.Permissions.WebsitePermissions[wpNew.DataBaseID];

                    if (wpOld == null || !wpOld.IsSiteAdmin)
                    {
                        return true;
                    }
                }
            }

            // The reverse check finds admin rights that permToTest drops. A site present on only
            // one side without admin rights does not count as a difference.
            foreach (WebsitePermission wpOld in m_SharedData.Permissions.WebsitePermissions.Values)
            {
                if (wpOld.IsSiteAdmin)
                {
                    WebsitePermission wpNew = permToTest.WebsitePermissions[wpOld.DataBaseID];

                    if (wpNew == null || !wpNew.IsSiteAdmin)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Appends to the caller's lists rather than creating new ones. Only queues present in both
        /// the old and the current permissions are considered, so newly gained or lost queues never
        /// appear. The current permission object, not the old one, is what gets added.
        /// </summary>
        internal void CallQueueSignInChange(OperatorAgentSharedData dataOld, ArrayList arCallQueuesSignedInto,
            ArrayList arCallQueuesSignedOutOf)
        {
            foreach (CallQueuePermission cpOld in dataOld.Permissions.CallQueuePermissions.Values)
            {
                CallQueuePermission cpNew = m_SharedData.Permissions.CallQueuePermissions[cpOld.CallQueueDataBaseID];

                if (cpNew != null && cpNew.IsSignedIn != cpOld.IsSignedIn)
                {
                    // The old flag decides the direction. For example, old signed-in true and new
                    // false means the queue was signed out of.
                    if (cpOld.IsSignedIn)
                    {
                        arCallQueuesSignedOutOf.Add(cpNew);
                    }
                    else
                    {
                        arCallQueuesSignedInto.Add(cpNew);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a three-line summary. Site IDs are comma-separated, with " Admin" after admin
        /// sites, and call-queue IDs are listed without their sign-in state.
        /// </summary>
        public override string ToString()
        {
            string sT = string.Format("{0} ({1}),  Acct Admin: {2},  Avail: {3}", m_SharedData.Name,
                m_SharedData.DataBaseID, m_SharedData.Permissions.IsAccountAdmin.ToString(),
                m_SharedData.Availability.ToString());

            sT += "\r\n   Site Permissions: ";

            string sTIn = "";

            foreach (WebsitePermission wp in m_SharedData.Permissions.WebsitePermissions.Values)
            {
                // A separator is added only once sTIn already holds text, so the list has no
                // leading comma.
                sTIn += string.Format("{0}{1}{2}", (sTIn.Length == 0 ? "" : ", "), wp.DataBaseID,
                    (wp.IsSiteAdmin ? " Admin" : ""));
            }

            sT += sTIn;

            sT += "\r\n   Call Queue Permissions: ";

            sTIn = "";

            foreach (CallQueuePermission cqp in m_SharedData.Permissions.CallQueuePermissions.Values)
            {
                sTIn += string.Format("{0}{1}", (sTIn.Length == 0 ? "" : ", "), cqp.CallQueueDataBaseID);
            }

            sT += sTIn;

            return sT;
        }

        /// <summary>
        /// Returns null for any availability value that no case covers.
        /// </summary>
        internal string AvailabilityAsString
        {
            get
            {
                switch (m_SharedData.Availability)
                {
                    case OperatorAgentAvailability.AWAY:
                        return "Away";
                    case OperatorAgentAvailability.BACK_IN_FIVE:
                        return "Back in 5";
                    case OperatorAgentAvailability.OFFLINE:
                        return "Offline";
                    case OperatorAgentAvailability.ONLINE:
                        return "Online";
                    case OperatorAgentAvailability.OUT_FOR_LUNCH:
                        return "Out for lunch";
                }

                return null;
            }
        }

        /// <summary>
        /// Plain name when online. Every availability other than the four listed cases falls into
        /// the "(Offline)" label.
        /// </summary>
        internal string NameAndAvailability
        {
            get
            {
                switch (m_SharedData.Availability)
                {
                    case OperatorAgentAvailability.ONLINE:
                        return string.Format("{0}", m_SharedData.Name);
                    case OperatorAgentAvailability.AWAY:
                        return string.Format("{0} (Away)", m_SharedData.Name);
                    case OperatorAgentAvailability.BACK_IN_FIVE:
                        return string.Format("{0} (Back In 5)", m_SharedData.Name);
                    case OperatorAgentAvailability.OUT_FOR_LUNCH:
                        return string.Format("{0} (Lunch)", m_SharedData.Name);
                    default:
                        return string.Format("{0} (Offline)", m_SharedData.Name);
                }
            }
        }

        internal OperatorAgentSharedData SharedData
        {
            get
            {
                return m_SharedData;
            }

            set
            {
                m_SharedData = value;
            }
        }

        internal Guid LoginID
        {
            get
            {
                return m_LoginID;
            }
        }

        internal string Password
        {
            get
            {
                return m_sPassword;
            }
        }

        /// <summary>
        /// Any availability other than OFFLINE counts as online, including away, lunch and
        /// back-in-five.
        /// </summary>
        internal bool Online
        {
            get
            {
                return OperatorAgentAvailability.OFFLINE != m_SharedData.Availability;
            }
        }
    }
}

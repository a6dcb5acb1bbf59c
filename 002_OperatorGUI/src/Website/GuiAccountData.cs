/*
 * Holds the logged-in operator's account state: operators, websites, visitors, chat requests, IMs,
 * rules and canned responses. The constructor creates empty collections. Initialize then stores
 * the remoting URL, the account snapshot and the operator, and builds the canned responses; Me,
 * SID and CannedResponses depend on that call. LogoutOperator marks the operator's availability
 * Unknown, empties every collection and drops the canned responses. GetOperatorsForCallQueue
 * filters the operator collection by per-queue permissions.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Security;

using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Chat;

namespace FenvaLio.SightMax.OperatorGUIv3.Website
{
    internal class GuiAccountData
	{
		private string m_sRemotingUrl;
		FenvaLio.SightMax.Website.AccountSharedData m_SharedData;

		/// <summary>
		/// The operator this console is signed in as; null until Initialize.
		/// </summary>
		private GuiOperatorAgent m_OpMe;
		private GuiOperatorAgentCollection m_Operators;
		private GuiWebsiteCollection m_Websites;
		private FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor.GuiVisitorAgentCollection m_Visitors;
		private GuiChatRequestCollection m_ChatRequests;
		private FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM.GuiIMCollection m_IMs;
		private GuiRuleCollection m_Rules;

        /// <summary>
        /// Null until Initialize builds it and null again after LogoutOperator.
        /// </summary>
        private CannedResponses m_CannedResponses;

		internal GuiAccountData()
		{
			m_Operators = new GuiOperatorAgentCollection();
			m_Websites = new GuiWebsiteCollection();
			m_Visitors = new FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor.GuiVisitorAgentCollection();
			m_ChatRequests = new GuiChatRequestCollection();
			m_IMs = new FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM.GuiIMCollection();
			m_Rules = new GuiRuleCollection();
            m_CannedResponses = null;
			m_OpMe = null;
		}

		internal GuiOperatorAgentCollection Operators
		{
			get { return m_Operators; }
		}

		internal GuiWebsiteCollection Websites
		{
			get { return m_Websites; }
		}

		internal FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor.GuiVisitorAgentCollection Visitors
		{
			get { return m_Visitors; }
		}

		internal GuiChatRequestCollection ChatRequests
		{
			get { return m_ChatRequests; }
		}

		internal FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM.GuiIMCollection IMs
		{
			get { return m_IMs; }
		}

		internal GuiOperatorAgent Me
		{
			get { return m_OpMe; }
		}

		internal GuiRuleCollection Rules
		{
			get { return m_Rules; }
		}


		/// <summary>
		/// Replaces the account snapshot and returns the previous one.
		/// </summary>
		internal FenvaLio.SightMax.Website.AccountSharedData UpdateAccountSharedData(FenvaLio.SightMax.Website.AccountSharedData dataNew)
		{
			FenvaLio.SightMax.Website.AccountSharedData dataOld = m_SharedData;
			m_SharedData = dataNew;
			return dataOld;
		}
		
		/// <summary>
		/// Leaves the remoting URL, account snapshot and Me in place; only the operator's
		/// availability, the collections and the canned responses are reset.
		/// </summary>
		internal void LogoutOperator()
		{
			m_OpMe.SharedData.Availability = FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Unknown;
			m_Operators.Clear();
			m_Websites.Clear();
			m_Visitors.Clear();
			m_ChatRequests.Clear();
			m_IMs.Clear();
			m_CannedResponses.Clear();
			m_Rules.Clear();
            m_CannedResponses = null;
		}

		/// <summary>
		/// Splits the account's canned responses into shortcuts and plain responses and hands both,
		/// with the operator's own sets, to a new CannedResponses. The passed shared-data objects
		/// are modified in place.
		/// </summary>
		internal void Initialize(string sRemotingUrl, FenvaLio.SightMax.Website.AccountSharedData accountSharedData, GuiOperatorAgent op, FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection allAccountCannedResponses, FenvaLio.SightMax.Chat.AccountCannedResponseAssociationCollection accountCannedResponseAssociations, FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection operatorCannedResponses, FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection operatorCannedResponseShortcuts)
		{
			m_sRemotingUrl = sRemotingUrl;
			m_SharedData = accountSharedData;
			m_OpMe = op;

            // Account Canned Responses
            FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection accountCannedResponses = new FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection(accountSharedData.DataBaseID);
            FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection accountCannedResponseShortcuts = new FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection(accountSharedData.DataBaseID);

            // Plain responses are numbered 0, 1, 2… in enumeration order. Shortcuts take their
            // number from the association. Example: A, B, C with only B associated at 5 gives A=0,
            // B=5 (shortcut), C=1.
            int sequence = 0;
            foreach (FenvaLio.SightMax.Chat.CannedResponseSharedData sharedData in allAccountCannedResponses.Values)
            {
                sharedData.IsShortcut = accountCannedResponseAssociations.Contains(sharedData.DatabaseID);
                if (sharedData.IsShortcut)
                {
                    sharedData.IsShortcut = true;
                    sharedData.ResponseSequence = accountCannedResponseAssociations[sharedData.DatabaseID];
                    accountCannedResponseShortcuts.Add(sharedData);
                }
                else
                {
                    sharedData.IsShortcut = false;
                    sharedData.ResponseSequence = sequence++;
                    accountCannedResponses.Add(sharedData);
                }
            }
            m_CannedResponses = new CannedResponses(this, accountCannedResponses, accountCannedResponseShortcuts, operatorCannedResponses, operatorCannedResponseShortcuts);
		}

		/// <summary>
		/// An operator is included only when their permissions have an entry for the queue's
		/// DataBaseID. The flags then optionally require being signed in to that queue and being
		/// Online. Example: true/false returns queue-signed-in operators whatever their
		/// availability.
		/// </summary>
		internal GuiOperatorAgent[] GetOperatorsForCallQueue(GuiCallQueue cq, bool bOnlyIfSignedIn, bool bOnlyIfAvailable)
		{
			ArrayList guiOperatorAgents = new ArrayList();

			FenvaLio.SightMax.Agent.Operator.OperatorAgentPermissionsSharedData opPermissions;
			FenvaLio.SightMax.Agent.Operator.CallQueuePermission cqPermission;
			foreach(GuiOperatorAgent op in m_Operators.Values)
			{
				opPermissions = op.SharedData.Permissions;
				cqPermission = opPermissions.CallQueuePermissions[cq.SharedData.DataBaseID];
				if(cqPermission != null)
				{
					if(bOnlyIfSignedIn == false || cqPermission.IsSignedIn == true)
					{
						if(bOnlyIfAvailable == false || op.SharedData.Availability == FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Online)
						{
							guiOperatorAgents.Add(op);
							continue;
						}
					}
				}
			}
			// Copies the untyped list into a typed array; with no matches this yields an empty
			// array, not null.
			GuiOperatorAgent[] ops = new GuiOperatorAgent[guiOperatorAgents.Count];
			Array.Copy(guiOperatorAgents.ToArray(), ops, guiOperatorAgents.Count);
			return ops;
		}

		/// <summary>
		/// Built anew on each read from the account ID, Me's DataBaseID and Me's LoginID, so it
		/// needs Initialize to have set Me.
		/// </summary>
		internal FenvaLio.SightMax.Agent.Operator.SecurityIdentifier SID
		{
			get
			{
				return new FenvaLio.SightMax.Agent.Operator.SecurityIdentifier(
					m_SharedData.DataBaseID, m_OpMe.SharedData.DataBaseID, m_OpMe.LoginID);
			}
		}

		internal string RemotingUrl
		{
			get
			{
				return m_sRemotingUrl;
			}
		}

        internal CannedResponses CannedResponses
        {
            get
            {
                return m_CannedResponses;
            }
        }

        internal FenvaLio.SightMax.Website.AccountSharedData SharedData
        {
            get
            {
                return m_SharedData;
            }
        }
	}
}

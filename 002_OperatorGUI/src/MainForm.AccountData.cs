/*
 * Applies server sync data to the operator console. Each record goes first into the in-memory
 * model `m_GuiData`, then out to the site, queue and operator tree views, the visitor session
 * grid, pop-up notifications and status captions. Two entry points walk a `SyncDataSpool` in the
 * same fixed order, so later records can find objects that earlier ones created: one calls the
 * handlers directly, the other marshals each call through `Invoke`. Each handler gets the live GUI
 * object back from `m_GuiData`, along with the previous data through an `out` parameter. A null
 * previous value means a first arrival, which inserts; `Deleted` means remove; anything else is
 * diffed so that only changed cells, texts and icons are touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ServiceModel;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Data;

namespace FenvaLio.SightMax.OperatorGUIv3
{
	//================================================================================
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Calls every handler directly, so it must already be on the UI thread. A non-null
		/// `opMeLoggingIn` marks a login load: the trees stay locked during the bulk inserts, the
		/// operator's own data is applied, the site tree is expanded, and segments are flagged as
		/// initial.
		/// </summary>
		void ProcessNewDataFromServerV2(FenvaLio.SightMax.Agent.Operator.SyncDataSpool spool, GuiOperatorAgent opMeLoggingIn) {
			try {
				// Order matters because handlers look up objects made by earlier passes. For
				// example, `NewCallQueueData` reads `guiCallQueue.Website`, and session handling
				// reads `guiSession.Website` and `guiSession.Visitor`.
				foreach (FenvaLio.SightMax.Website.AccountSharedData acctNew in spool.Accounts) {
					this.NewAccountData(acctNew);
				}

				if (null != opMeLoggingIn) {
					this.LockBig3TreeViews(true);
				}

				foreach (FenvaLio.SightMax.Website.WebsiteSharedData wsdNew in spool.Websites) {
					this.NewWebsiteData(wsdNew);
				}

				foreach (FenvaLio.SightMax.Chat.Visitor.CallQueueSharedData cqNew in spool.CallQueues) {
					this.NewCallQueueData(cqNew);
				}

				foreach (FenvaLio.SightMax.Agent.Operator.OperatorAgentSharedData opNew in spool.OperatorAgents) {
					this.NewOperatorAgentData(opNew);
				}

				if (opMeLoggingIn != null) {
					// Runs after the spool's operator list. If the spool already held this
					// operator, the model reports old data and the record takes the
					// changed-operator path rather than an insert.
					this.NewOperatorAgentData(opMeLoggingIn.SharedData);
				}

				foreach (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailabilityChangedSharedData opAC in spool.OperatorAvailabilityChanges) {
					this.OperatorAgentAvailabilityChanged(opAC);
				}

				foreach (FenvaLio.SightMax.Agent.Visitor.VisitorAgentSharedData visitorNew in spool.VisitorAgents) {
					this.NewVisitorAgentData(visitorNew);
				}

				foreach (FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData vasNew in spool.VisitorAgentsSessions) {
					this.NewVisitorAgentSessionData(vasNew);
				}

				foreach (FenvaLio.SightMax.Agent.Visitor.PageSharedData pData in spool.VisitorAgentPages) {
					this.NewVisitorAgentPageData(pData);
				}

				foreach (FenvaLio.SightMax.Chat.Visitor.ChatRequestSharedData crNew in spool.ChatRequests) {
					this.NewChatRequestData(crNew);
				}

				foreach (FenvaLio.SightMax.Chat.ChatSharedData chNew in spool.Chats) {
					this.NewChatData(chNew);
				}

				// if we have just logged in, exapnd the 'All' node in the site TV...
				if (opMeLoggingIn != null) {
					// Runs after chats but before segments, so the trees are unlocked again before
					// segment handling starts.
					m_tvSites.SelectedNode = m_tvSites.Nodes[1];
					m_tvSites.ExpandAll();
					this.LockBig3TreeViews(false);
				}

				foreach (FenvaLio.SightMax.Chat.ChatSegmentSharedData csNew in spool.ChatSegments) {
					// The flag is true only during a login load, which lets segment handling tell
					// backlog apart from live traffic.
					this.NewChatSegments(csNew, (null != opMeLoggingIn) ? true : false);
				}

				foreach (FenvaLio.SightMax.Chat.CannedResponseSharedData cr in spool.AccountCannedResponses) {
					this.NewAccountCannedResponseData(cr);
				}

				foreach (FenvaLio.SightMax.Agent.Operator.IM.IMSegmentSharedData imSegment in spool.IMSegments) {
					this.NewIMSegmentsData(imSegment);
				}

				// Only this direct-call variant applies rules. The `Invoke` variant below has no
				// rules pass.
				foreach (FenvaLio.SightMax.Website.RuleSharedData ruleData in spool.Rules) {
					this.NewRuleData(ruleData);
				}

				// The chat counters and buttons are refreshed once, after every record is in,
				// rather than per record.
				this.UpdateChatRequestAndChatCountDisplays();
			}
			catch (Exception e) {
				// An exception thrown out of any loop ends the rest of the spool. It is only
				// traced.
				this.TraceGui(e.ToString());
			}
		}

		/// <summary>
		/// Stores the rule in the model. When the rule has fired, it may alert the operator and
		/// then retitle the grid row of the session it fired on.
		/// </summary>
		private void NewRuleData(FenvaLio.SightMax.Website.RuleSharedData data) {
			m_GuiData.NewRuleData(data);

			if (data.Triggered) {
				// NOTIFICATION:  Rule triggered
				if (data.AlertOp) {
					this.NotifyOperator(SightMaxNotifications.AlertOperator,
						"Alert!", data.PredicateActionValue,
						true, this.NOTIFICATION_LINGER, null);
				}
				
				// update Name of existing session
				GuiVisitorAgent visitor;
				GuiVisitorAgentSession session;

				// Sessions are looked up per visitor by `data.SessionID`, so every visitor in the
				// model is scanned. Grid rows are matched by reference against the session held in
				// each row's `Tag`.
				IEnumerator enumeratorType = this.m_GuiData.Visitors.Values.GetEnumerator();
				while (enumeratorType.MoveNext()) {
					visitor = (GuiVisitorAgent)enumeratorType.Current;

					session = visitor.Sessions[data.SessionID];

					if (null != session) {
						foreach (XDataRow xdrSess in m_SessionsDT.Rows) {
							if (session == (GuiVisitorAgentSession)xdrSess.Tag) {
								// The rule name goes in front of the displayed host. For example,
								// rule "VIP" on a session whose host shows as "host1" gives
								// `S_sRule + "VIP: host1"`.
								xdrSess[(int)SessionColums.Host] = S_sRule + data.RuleName + ": " + UIFormatting.DisplayedHostName(session);
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Same pass order as the V2 method, but each handler runs through `this.Invoke`, which
		/// blocks until the UI thread has run it. Records therefore still apply one at a time and
		/// in order.
		/// </summary>
		private void ProcessNewDataFromServer(FenvaLio.SightMax.Agent.Operator.SyncDataSpool spool, GuiOperatorAgent opMeLoggingIn) {
			try {
                foreach (FenvaLio.SightMax.Website.AccountSharedData acctNew in spool.Accounts) {
                    NewAccountDataDelegate nad = new NewAccountDataDelegate(NewAccountData);
                    this.Invoke(nad, new object[] {acctNew});
                }

                if (null != opMeLoggingIn) {
                    this.LockBig3TreeViews(true);
                }

                foreach (FenvaLio.SightMax.Website.WebsiteSharedData wsdNew in spool.Websites) {
                    NewWebsiteDataDelegate wsd = new NewWebsiteDataDelegate(NewWebsiteData);
                    this.Invoke(wsd, new object[] {wsdNew});
                }

                foreach (FenvaLio.SightMax.Chat.Visitor.CallQueueSharedData cqNew in spool.CallQueues) {
                    NewCallQueueDataDelegate cqd = new NewCallQueueDataDelegate(NewCallQueueData);
                    this.Invoke(cqd, new object[] {cqNew});
                }

                foreach (FenvaLio.SightMax.Agent.Operator.OperatorAgentSharedData opNew in spool.OperatorAgents) {
                    NewOperatorAgentDataDelegate opAD = new NewOperatorAgentDataDelegate(NewOperatorAgentData);
                    this.Invoke(opAD, new object[] {opNew});
                }

                if (opMeLoggingIn != null) {
                    this.NewOperatorAgentData(opMeLoggingIn.SharedData);
                }

                foreach (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailabilityChangedSharedData opAC in spool.OperatorAvailabilityChanges) {
                    OperatorAgentAvailabilityChangedDelegate acd = new OperatorAgentAvailabilityChangedDelegate(OperatorAgentAvailabilityChanged);
                    this.Invoke(acd, new object[] {opAC});
                }

                foreach (FenvaLio.SightMax.Agent.Visitor.VisitorAgentSharedData visitorNew in spool.VisitorAgents) {
                    NewVisitorAgentDataDelegate vad = new NewVisitorAgentDataDelegate (NewVisitorAgentData);
                    this.Invoke(vad, new object[] {visitorNew});
                }

                foreach (FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData vasNew in spool.VisitorAgentsSessions) {
                    NewVisitorAgentSessionDataDelegate vasd = new NewVisitorAgentSessionDataDelegate(NewVisitorAgentSessionData);
                    this.Invoke(vasd, new object[] {vasNew});
                }

                foreach (FenvaLio.SightMax.Agent.Visitor.PageSharedData pData in spool.VisitorAgentPages) {
                    NewVisitorAgentPageDataDelegate pd = new NewVisitorAgentPageDataDelegate(NewVisitorAgentPageData);
                    this.Invoke(pd, new object[] {pData});
                }

                foreach (FenvaLio.SightMax.Chat.Visitor.ChatRequestSharedData crNew in spool.ChatRequests) {
                    NewChatRequestDataDelegate crd = new NewChatRequestDataDelegate(NewChatRequestData);
                    this.Invoke(crd, new object[] {crNew});
                }

                foreach (FenvaLio.SightMax.Chat.ChatSharedData chNew in spool.Chats) {
                    NewChatDataDelegate chnd = new NewChatDataDelegate(NewChatData);
                    this.Invoke(chnd, new object[] {chNew});
                }

                // if we have just logged in, exapnd the 'All' node in the site TV...
                if (opMeLoggingIn != null) {
                    m_tvSites.SelectedNode = m_tvSites.Nodes[1];
                    m_tvSites.ExpandAll();
                    this.LockBig3TreeViews(false);
                }

                foreach (FenvaLio.SightMax.Chat.ChatSegmentSharedData csNew in spool.ChatSegments) {
                    NewChatSegmentsDataDelegate csd = new NewChatSegmentsDataDelegate (NewChatSegments);
                    // The argument array must match the delegate's two parameters: the segment
                    // data and the login flag.
                    this.Invoke(csd, new object[] {csNew, (null != opMeLoggingIn) ? true : false});
                }

                foreach (FenvaLio.SightMax.Chat.CannedResponseSharedData cr in spool.AccountCannedResponses) {
                    NewAccountCannedResponseDataDelegate crd = new NewAccountCannedResponseDataDelegate(NewAccountCannedResponseData);
                    this.Invoke(crd, new object[] {cr});
                }

                foreach (FenvaLio.SightMax.Agent.Operator.IM.IMSegmentSharedData imSegment in spool.IMSegments) {
                    NewIMSegmentsDataDelegate imsd = new NewIMSegmentsDataDelegate(NewIMSegmentsData);
                    this.Invoke(imsd, new object[] {imSegment});
                }

                // Caption and button refresh, marshalled once at the end like the V2 method.
                this.Invoke(new UpdatChatREquestAndCountDisplaysDelegate(UpdateChatRequestAndChatCountDisplays));
			}
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
        }

        /// <summary>
        /// Only updates the model; the replaced account data returned through `dataOld` is not
        /// used. Exceptions are traced so the caller's loop continues.
        /// </summary>
        private void NewAccountData(FenvaLio.SightMax.Website.AccountSharedData dataNew) {
			try {
				FenvaLio.SightMax.Website.AccountSharedData dataOld;
				this.m_GuiData.NewAccountData(dataNew, out dataOld);
			}
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
		}

		private void NewWebsiteData(FenvaLio.SightMax.Website.WebsiteSharedData dataNew) {
			try	{
				FenvaLio.SightMax.Website.WebsiteSharedData dataOld;
				// Returns the live GUI website. `dataOld` is null the first time this website ID
				// is seen.
				GuiWebsite guiWebsite = this.m_GuiData.NewWebsiteData(dataNew, out dataOld);

				if (guiWebsite.SharedData.Deleted) {
					this.RemoveWebsiteTN(guiWebsite);
				}
				else if (dataOld == null) {
					this.InsertWebsiteTN(guiWebsite);
				}
				else {
					// A website can have several tree nodes, so every node returned here is
					// updated.
					ArrayList alist = this.GetWebsiteTNs(guiWebsite);

					foreach (RadTreeNode node in alist) {
						// Text is rewritten only when the name really changed, which avoids
						// needless redraws.
						if (dataOld.Name != guiWebsite.SharedData.Name) {
							node.Text = guiWebsite.SharedData.Name;
						}

						if (dataOld.Validated != guiWebsite.SharedData.Validated) {
							// The validation flag picks the image index: 4 when validated, 5 when
							// not.
							int imageIdx = guiWebsite.SharedData.Validated ? 4 : 5;

							if (node.ImageIndex != imageIdx) {
								node.ImageIndex = node.SelectedImageIndex = imageIdx;
							}

							// Only child nodes tagged with a call queue that belongs to this
							// website (matched on database ID) get the queue icon, 6 when
							// validated or 7 when not.
							foreach (RadTreeNode queueNode in node.Nodes) {
								if (queueNode.Tag is GuiCallQueue && guiWebsite.SharedData.DataBaseID == ((GuiCallQueue)queueNode.Tag).SharedData.WebsiteDataBaseID) {
									imageIdx = guiWebsite.SharedData.Validated ? 6 : 7;

									if (queueNode.ImageIndex != imageIdx) {
										queueNode.ImageIndex = queueNode.SelectedImageIndex = imageIdx;
									}
								}
							}
						}
					}
				}
			}
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
		}

		/// <summary>
		/// Notifies on queue state changes, then inserts, removes or updates the queue's tree nodes
		/// the same way websites are handled.
		/// </summary>
		private void NewCallQueueData(FenvaLio.SightMax.Chat.Visitor.CallQueueSharedData dataNew) {
			try	{
				FenvaLio.SightMax.Chat.Visitor.CallQueueSharedData sdOld;
				GuiCallQueue guiCallQueue = this.m_GuiData.NewCallQueueData(dataNew, out sdOld);

				// No notification on first arrival (`sdOld` null). Only a real state change raises
				// one.
				if (sdOld != null && guiCallQueue.SharedData.State != sdOld.State) {
					String stateDesc = null;
					// `Available` gets the "is available" text; every other state gets the "NOT
					// available" text.
					if (FenvaLio.SightMax.Chat.Visitor.CallQueueState.Available == guiCallQueue.SharedData.State) {
						stateDesc = String.Format(
							"{0} on website {1}\r\nis available for chat.",
                            guiCallQueue.SharedData.Name, 
							guiCallQueue.Website.SharedData.Name);
					}
					else {
						stateDesc = String.Format(
							"{0} on website {1}\r\nis NOT available for chat.",
							guiCallQueue.SharedData.Name, 
							guiCallQueue.Website.SharedData.Name);
					}
					this.NotifyOperator(SightMaxNotifications.CallQueueStateChange,
						"Queue " + guiCallQueue.SharedData.Name + " status changed", stateDesc,
						true, this.NOTIFICATION_LINGER, guiCallQueue);
				}

				if (guiCallQueue.SharedData.Deleted) {
					this.RemoveCallQueueTN(guiCallQueue);
				}
				else if (sdOld == null) {
					this.InsertCallQueueTN(guiCallQueue);
				}
				else {
					ArrayList alist = this.GetCallQueueTNs(guiCallQueue);
					// The queue icon follows the owning website's `Validated` flag, with the
					// website fetched by the queue's `WebsiteDataBaseID`.
					GuiWebsite guiWebsite = this.m_GuiData.GetWebsite(guiCallQueue.SharedData.WebsiteDataBaseID);
					
					foreach (RadTreeNode queueNode in alist) {
						int imageIdx = guiWebsite.SharedData.Validated ? 6 : 7;

						if (queueNode.ImageIndex != imageIdx) {
							queueNode.ImageIndex = queueNode.SelectedImageIndex = imageIdx;
						}

						if (sdOld.Name != guiCallQueue.SharedData.Name) {
							queueNode.Text = guiCallQueue.SharedData.Name;
						}
					}
				}
			} 
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
		}

		/// <summary>
		/// Does nothing unless availability actually changed. Otherwise it refreshes the operator's
		/// node text and icon, adds or removes nodes according to the filter check boxes, tells any
		/// open IM window, and raises one notification.
		/// </summary>
		private void OperatorAgentAvailabilityChanged(FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailabilityChangedSharedData dataNew) {
			try {
				FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability availabilityOld;
				GuiOperatorAgent guiOperatorAgent = this.m_GuiData.OperatorAgentAvailabilityChanged(dataNew, out availabilityOld);

				if (guiOperatorAgent.SharedData.Availability != availabilityOld) {

					ArrayList alist = this.GetOperatorTNs(guiOperatorAgent);

					LockBig3TreeViews(true);
					foreach (RadTreeNode node in alist) {
						Helpers.UpdateOperatorTextTN(node);
						// Nodes are refreshed while the trees are locked, and the lock is released
						// right after.
						Helpers.UpdateOperatorIconTN(node, true, false);
					}
					LockBig3TreeViews(false);

					// Raise notification
					String text; SightMaxNotifications notificationType;
					if (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Online == guiOperatorAgent.SharedData.Availability) {
						text = guiOperatorAgent.SharedData.Name + " Logged In";
						notificationType = SightMaxNotifications.OperatorLogsIn;

						// need to add a basic tnode for this operator...
						if (alist.Count == 0) {
							// No node exists yet, for example when an earlier logout removed it
							// under the online filter, so a basic one is added now.
							InsertOperatorTN(guiOperatorAgent, false /*expand*/, false);
						}						
					}
					else if (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Offline == guiOperatorAgent.SharedData.Availability) {
						text = guiOperatorAgent.SharedData.Name + " Logged Out";
						notificationType = SightMaxNotifications.OperatorLogsOut;

						// With the "online only" filter on, an operator going offline drops out of
						// every tree.
						if (this.m_filterOnlineOpsCB.Checked) {
							this.LockBig3TreeViews(true);
							foreach (RadTreeNode node in alist) {
								node.Remove();
							}
							this.LockBig3TreeViews(false);
						}
					}
					else {
						// Any other availability, such as a non-online, non-offline state, removes
						// the nodes only when both the online and the available filters are
						// checked.
						if (this.m_filterOnlineOpsCB.Checked && this.m_filterAvailOpsCB.Checked) {
							this.LockBig3TreeViews(true);
							foreach (RadTreeNode node in alist) {
								node.Remove();
							}
							this.LockBig3TreeViews(false);
						}
							
						text = guiOperatorAgent.SharedData.Name + " Changed Status";
						notificationType = SightMaxNotifications.OperatorAvailabilityChange;
					}
				
					// if any instant messaging window from this operator is currently open,
					// then we can send a message and inform the user of status of operator
					if (guiOperatorAgent.Online) {
                        // IM windows are keyed by operator database ID. The `as` cast yields null
                        // when no `IMDlg` is stored under that key.
                        IMDlg imDlg = this.m_GuiData.AccountData.IMs[guiOperatorAgent.SharedData.DataBaseID] as IMDlg;
                        if (imDlg != null) {
							imDlg.MessageFromSystem(guiOperatorAgent.SharedData.Name + "'s availability is now " + guiOperatorAgent.AvailabilityAsString);
						}
					}

					// The body reads like "<name> is now <AvailabilityAsString>". The final null
					// means no related object is attached.
					this.NotifyOperator(notificationType, text,
						guiOperatorAgent.SharedData.Name + " is now " + guiOperatorAgent.AvailabilityAsString,
						true, this.NOTIFICATION_LINGER, null);
				}
			} 
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
		}

		/// <summary>
		/// On an update, the handler first announces any call-queue sign-in changes and then does
		/// the smallest tree update that matches the change. A new operator gets a node, and a
		/// deleted one loses its nodes.
		/// </summary>
		private void NewOperatorAgentData(FenvaLio.SightMax.Agent.Operator.OperatorAgentSharedData dataNew) {
			try {
				FenvaLio.SightMax.Agent.Operator.OperatorAgentSharedData dataOld;
				GuiOperatorAgent guiOperatorAgent = this.m_GuiData.NewOperatorAgentData(dataNew, out dataOld);

				/***************************************************************************************/
				/* New call queue sign in notifications */
				if (dataOld != null) {
					ArrayList cQueuesSignedInTo = new ArrayList();
					ArrayList cQueuesSignedOutOf = new ArrayList();

					// Compares the old data with the current data and fills the two lists with
					// `CallQueuePermission` entries, one list for queues joined and one for queues
					// left.
					guiOperatorAgent.CallQueueSignInChange(dataOld, cQueuesSignedInTo, cQueuesSignedOutOf);

					foreach (FenvaLio.SightMax.Agent.Operator.CallQueuePermission perms in cQueuesSignedInTo) {
						// The queue is found by the permission's `CallQueueDataBaseID`, and its
						// name and website name go into the message.
						GuiCallQueue guiCallQueue = this.m_GuiData.GetCallQueue(perms.CallQueueDataBaseID);

						this.NotifyOperator(SightMaxNotifications.CallQueueSignIn,
							"Operator Signed into Queue",
							guiOperatorAgent.SharedData.Name + " signed into " +
							guiCallQueue.SharedData.Name + " on website " +
							guiCallQueue.Website.SharedData.Name,
							false, this.NOTIFICATION_LINGER, guiCallQueue);
					}

					foreach (FenvaLio.SightMax.Agent.Operator.CallQueuePermission perms in cQueuesSignedOutOf) {
						GuiCallQueue guiCallQueue = this.m_GuiData.GetCallQueue(perms.CallQueueDataBaseID);

						this.NotifyOperator(SightMaxNotifications.CallQueueSignIn,
							"Operator Signed out of Queue",
							guiOperatorAgent.SharedData.Name + " signed out of " +
							guiCallQueue.SharedData.Name + " on website " +
							guiCallQueue.Website.SharedData.Name,
							false, this.NOTIFICATION_LINGER, guiCallQueue);
					}

				}

				/***************************************************************************************/
				/* Rebuild TreeNodes in case Operator data has changed */
				if (guiOperatorAgent.SharedData.Deleted) {
					this.RemoveOperatorTN(guiOperatorAgent);
				}
				else if (dataOld == null) {
					if ((this.m_filterOnlineOpsCB.Checked && guiOperatorAgent.Online) || guiOperatorAgent == this.m_GuiData.LoggedInOperator) {
						this.InsertOperatorTN(guiOperatorAgent, false /*expand*/, false);
					}
					else {
						this.InsertOperatorTN(guiOperatorAgent, false /*expand*/, false);
					}
				}
				else {
					// an operator has been changed. Do the minimum update needed to
					// have GUI reflect change.

					ArrayList alist = this.GetOperatorTNs(guiOperatorAgent);

					// Admin permission changes go through their own handler. All other changes go
					// to `OperatorDataChanged`. Both receive every node of this operator.
					if (guiOperatorAgent.AdminStatusDifferent(dataOld.Permissions)) {
						this.OperatorAdminStatusChanged(alist, guiOperatorAgent, dataOld);
					}
					else {
						this.OperatorDataChanged(alist, guiOperatorAgent, dataOld);
					}
				}
			}
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
		}

		/// <summary>
		/// A visitor record changes no grid rows on first arrival; rows come from session records.
		/// On change it refreshes the host, visits, chat-name and banned markings in the visitor's
		/// session rows. Timed-out visitors are only traced.
		/// </summary>
		private void NewVisitorAgentData(FenvaLio.SightMax.Agent.Visitor.VisitorAgentSharedData dataNew) {
			try {
				FenvaLio.SightMax.Agent.Visitor.VisitorAgentSharedData dataOld;
				GuiVisitorAgent guiVisitor = this.m_GuiData.NewVisitorAgentData(dataNew, out dataOld);

				if (guiVisitor.SharedData.IsTimedOut) {
					this.TraceGui("Timed out visitor: " + guiVisitor.ToString());
				}
				else if (dataOld != null) {

					// Find any visitor in list view whose data has changed & change it
					if (dataOld.HostName != dataNew.HostName || dataOld.ScreenResolution != dataNew.ScreenResolution) {
						// `as` gives null when the selected node is not a website node, such as
						// the top node. That is treated as "all sites" below.
						GuiWebsite guiSelectedWebsite = this.m_tvSites.SelectedNode.Tag as GuiWebsite;

						// update name of all of this visitors sessions who are on right site
						if (null == guiSelectedWebsite || guiVisitor.HasSessionsOnSite(guiSelectedWebsite)) {
							foreach (XDataRow xdr in this.m_SessionsDT.Rows) {
								GuiVisitorAgentSession guiSession = (GuiVisitorAgentSession)xdr.Tag;

								if (guiSession.Visitor == guiVisitor) {
									// `EndDataUpdate` sits in `finally` so the grid is never left
									// in update mode if a cell write throws.
									try {
										this.m_VisitorGridView.BeginDataUpdate();
										if (xdr[(int)SessionColums.Host].ToString() != UIFormatting.DisplayedHostName(guiSession)) {
											xdr[(int)SessionColums.Host] = UIFormatting.DisplayedHostName(guiSession);
										}

										// Copies the visitor's previous-visit count into the
										// session data so later row builds, which read
										// `PreviousVisits`, see it.
										guiSession.SharedData.PreviousVisits = guiVisitor.SharedData.NumberOfPreviousVisits;
										int itmp = 0;
										// An unparsable cell leaves `itmp` at 0. The Visits column
										// is compared with the ended-chat count for the session's
										// website: for example, a cell of "3" with 4 ended chats
										// is rewritten to 4.
										Int32.TryParse(xdr[(int)SessionColums.Visits].ToString(), out itmp);
										if (itmp != guiSession.GetEndedChatCount(guiSession.Website.SharedData.DataBaseID)) {
											xdr[(int)SessionColums.Visits] = guiSession.GetEndedChatCount(guiSession.Website.SharedData.DataBaseID);
										}
									}
									finally {
										this.m_VisitorGridView.EndDataUpdate();
									}
								}
							}
						}
					}

					if (dataOld.PreviousChatName != dataNew.PreviousChatName) {
						// Stops at the first row belonging to this visitor, so only one of the
						// visitor's session rows gets the new name.
						for (int idx = 0; idx < this.m_SessionsDT.Rows.Count; ++idx) {
							XDataRow xdr = this.m_SessionsDT.Rows[idx] as XDataRow;

							GuiVisitorAgentSession guiSession = (GuiVisitorAgentSession)xdr.Tag;
							if (guiSession.Visitor == guiVisitor) {
								this.m_VisitorGridView.BeginDataUpdate();
								xdr[(int)SessionColums.Host] = UIFormatting.DisplayedHostName(guiSession);
								this.m_VisitorGridView.EndDataUpdate();

								break;
							}
						}
					}

					if (dataOld.IsBannedVisitor != dataNew.IsBannedVisitor) {
						for (int idx = 0; idx < this.m_SessionsDT.Rows.Count; ++idx) {
							XDataRow xdr = this.m_SessionsDT.Rows[idx] as XDataRow;
							
							GuiVisitorAgentSession guiSession = (GuiVisitorAgentSession)xdr.Tag;
							if (guiSession.Visitor == guiVisitor) {
								// Banned visitors get `S_sInviteBanned` in front of the host.
								// Unbanning restores the plain host. Only the first matching row
								// is changed.
								if (dataNew.IsBannedVisitor) {
									this.m_VisitorGridView.BeginDataUpdate();
									xdr[(int)SessionColums.Host] = S_sInviteBanned + UIFormatting.DisplayedHostName(guiSession);
									this.m_VisitorGridView.EndDataUpdate();
									break;
								}
								else if (dataOld.IsBannedVisitor && !dataNew.IsBannedVisitor) {
									this.m_VisitorGridView.BeginDataUpdate();
									xdr[(int)SessionColums.Host] = UIFormatting.DisplayedHostName(guiSession);
									this.m_VisitorGridView.EndDataUpdate();
									break;
								}
							}
						}
					}

					this.TraceGui("Visitor " + guiVisitor.ToString() + " data changed");
				}
			}
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
		}

		/// <summary>
		/// Removes timed-out sessions from the grid. A new session is added only if it belongs to
		/// the site selected in the tree, and it always raises a notification. A changed session
		/// only has its host cell refreshed.
		/// </summary>
		private void NewVisitorAgentSessionData(FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData dataNew) {
			try	{
				FenvaLio.SightMax.Agent.Visitor.VisitorAgentSessionSharedData dataOld;
				GuiVisitorAgentSession guiSession = this.m_GuiData.NewVisitorAgentSessionData(dataNew, out dataOld);

				if (guiSession.SharedData.IsTimedOut) {
					this.RemoveSession(guiSession);
					this.TraceGui("Timed out session: " + guiSession.Visitor.SharedData.HostName);
				}
				else {
					// `isTextInvite` is a single form field, so the last session record processed
					// decides its value.
					if (guiSession.SharedData.LastInviteIsTextInvite) {
						this.isTextInvite = true;
					}
					else {
						this.isTextInvite = false;
					}

					if (dataOld == null) {
						if (this.m_tvSites.SelectedNode != null) {
							// A row is added only when the top node is selected (no `Tag`, text
							// equal to `SITES_TV_TOP_NODE`) or when the selected website's
							// database ID matches the session's website.
							if ((this.m_tvSites.SelectedNode.Tag == null && this.m_tvSites.SelectedNode.Text == SITES_TV_TOP_NODE) 
								|| (this.m_tvSites.SelectedNode.Tag is GuiWebsite && ((GuiWebsite)this.m_tvSites.SelectedNode.Tag).SharedData.DataBaseID == guiSession.Website.SharedData.DataBaseID)) {

								XDataRow xdr = this.CreateSessionForLV(guiSession);
								m_VisitorGridView.BeginDataUpdate();
								// After `CreateSessionForLV` has filled cells by column name,
								// these lines overwrite cells by column index. The Resolution cell
								// is cleared.
								xdr[(int)SessionColums.Site] = guiSession.ReferredVisitor ? "Referred: " + guiSession.Website.SharedData.Name : guiSession.Website.SharedData.Name;
								xdr[(int)SessionColums.State] = guiSession.Visitor.SharedData.BrowserCapabilities.Browser;
								xdr[(int)SessionColums.Resolution] = "";
								this.m_SessionsDT.Rows.Add(xdr);
								this.m_VisitorGridView.EndDataUpdate();
							}
						}

						this.NotifyOperator(SightMaxNotifications.NewWebsiteSessionAppeared,
							"New Visitor on " + guiSession.Website.SharedData.Name,
							"A new visitor started browsing website: " + guiSession.Website.SharedData.Name,
							true, this.NOTIFICATION_LINGER, guiSession);
					}
					else {
						this.TraceGui("Session " + guiSession.ToString() + " data changed");

						// The refresh is skipped only when a different website node is selected.
						// No selection, or a non-website node, counts as a match.
						if (this.m_tvSites.SelectedNode == null || !(this.m_tvSites.SelectedNode.Tag is GuiWebsite) || ((GuiWebsite)this.m_tvSites.SelectedNode.Tag).SharedData.DataBaseID == guiSession.Website.SharedData.DataBaseID) {
							foreach (XDataRow xdr in m_SessionsDT.Rows) {
								GuiVisitorAgentSession guiSessTest = (GuiVisitorAgentSession)xdr.Tag;

								if (guiSessTest == guiSession) {
									this.m_VisitorGridView.BeginDataUpdate();
									UIFormatting.SessionsListViewHostname(xdr, guiSession);
									this.m_VisitorGridView.EndDataUpdate();
									break;
								}
							}
						}
					}
				}

                // The tray tooltip is refreshed for every session record, including timed-out
                // ones.
                this.UpdateNotificationIconToolTip();

				if (this.m_tvSites.SelectedNode != null) {
					GuiWebsite guiWebsiteOfSelected = this.m_tvSites.SelectedNode.Tag as GuiWebsite;

					// The visitor count caption changes only when the selection shows all sites or
					// this session's site.
					if (guiWebsiteOfSelected == null || guiWebsiteOfSelected.SharedData.DataBaseID == guiSession.Website.SharedData.DataBaseID) {							
						this.UpdateSessionCountDisplay();
					}
				}
			}
			catch(Exception e) {
				this.TraceGui(e.ToString());
			}
		}

		// the chats panel caption, the Next buttons and their menu of waiting requests, and the arrows through my chats
		private void UpdateChatRequestAndChatCountDisplays() {
			// A menu entry is stale once its session's current request is no longer that same
			// request object. IDs are collected first and removed afterwards, because removing
			// links while enumerating `ItemLinks` would change the collection mid-loop.
			ArrayList gone = new ArrayList();
			foreach (DevExpress.XtraBars.BarItemLink link in this.m_SpecificChatbtnCTX.ItemLinks) {
				Chat.Visitor.GuiChatRequest request = (Chat.Visitor.GuiChatRequest)link.Item.Tag;
				if (request.Session.ChatRequest != request) {
					gone.Add(request.SharedData.ChatRequestID);
				}
			}
			foreach (int id in gone) {
				this.RemoveSpecificChatCTX(id);
			}

			int nWaiting = this.m_GuiData.TotalChatRequestCount;
			// For example, 2 waiting and 3 accepted gives "Chats: 2 Waiting / 3 Accepted".
			// Accept-next is enabled only while at least one request waits.
			this.m_ChatDockPanel.Text = String.Format("Chats: {0} Waiting / {1} Accepted", nWaiting, this.m_GuiData.TotalActiveChatCount);
			this.m_btnAcceptNextChat.Enabled = this.m_btnAcceptNextChatTB.Enabled = nWaiting > 0;
			// Previous and next chat navigation needs at least two active chats for the logged-in
			// operator (`AccountData.Me`).
			this.m_btnPrevChat.Enabled = this.m_btnNextChat.Enabled = this.m_GuiData.GetActiveChatCount(this.m_GuiData.AccountData.Me) > 1;
		}

		private void UpdateSessionCountDisplay() {
			// Counts rows in the grid table, which reflects only the sessions added for the
			// current site selection, not the model total.
			this.m_SiteDockPanel.Text = String.Format("Site List: {0} Visitors", this.m_SessionsDT.Rows.Count);
		}

		private void UpdateNotificationIconToolTip() {
			// Logged in, this shows model-wide totals, for example "SightMax - 12 Visitors, 2
			// Waiting Chats"; otherwise it shows a fixed title.
			this.m_SysTrayIcon.Text = this.LoggedIn
				? String.Format("SightMax - {0} Visitors, {1} Waiting Chats", this.m_GuiData.TotalSessionCount, this.m_GuiData.TotalChatRequestCount)
				: "SightMax Operator Console";
		}

		// a new visitor grid row for the session (not yet added to the table)
		private XDataRow CreateSessionForLV(GuiVisitorAgentSession session) {
			// `Tag` must hold the session, because every other handler finds a session's row by
			// comparing `Tag` by reference.
			XDataRow xdr = (XDataRow)this.m_SessionsDT.NewRow();
			xdr.Tag = session;
			xdr[S_SITE_NAME] = session.ReferredVisitor ? "Referred: " + session.Website.SharedData.Name : session.Website.SharedData.Name;
			UIFormatting.SessionsListViewHostname(xdr, session);
			xdr[S_BROWSER] = session.Visitor.SharedData.BrowserCapabilities.Browser;
			xdr[S_CURRENT_CHAT] = "";
			xdr[S_CURRENT_TARGET] = session.CurrentTarget;
			xdr[S_NUM_PAGES] = session.Pages.Count;
			// Both chat and visit counts are taken from the session at build time. Later changes
			// arrive through the visitor and session handlers.
			xdr[S_NUM_PREV_CHATS] = session.GetEndedChatCount(session.Website.SharedData.DataBaseID);
			xdr[S_NUM_PREV_VISITS] = session.SharedData.PreviousVisits;
			xdr[S_PendingSegs] = false;
			this.UpdateSessionTimesOnListViewItem(xdr);
			return xdr;
		}

		private void RemoveSession(GuiVisitorAgentSession session) {
			// `break` after removing is required: carrying on the `foreach` over `Rows` after a
			// removal would enumerate a modified collection. Only the first row tagged with the
			// session is removed.
			foreach (XDataRow xdr in this.m_SessionsDT.Rows) {
				if (xdr.Tag == session) {
					this.m_VisitorGridView.BeginDataUpdate();
					this.m_SessionsDT.Rows.Remove(xdr);
					this.m_VisitorGridView.EndDataUpdate();
					break;
				}
			}
		}
	}
}

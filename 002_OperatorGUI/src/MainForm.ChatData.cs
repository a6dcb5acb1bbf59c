using FenvaLio.SightMax.OperatorGUIv3.AV.TaskBarNotifier;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;


using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Website;

using Telerik.WinControls.UI;


namespace FenvaLio.SightMax.OperatorGUIv3
{
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		private void NewVisitorAgentPageData( FenvaLio.SightMax.Agent.Visitor.PageSharedData dataNew )
		{
			try
			{
				GuiPage pPage = m_GuiData.NewVisitorAgentPageData( dataNew );

				XDataRow row = null;
				int guiRowIndex = -1;

				if( pPage != null )
				{
					// Only Update the GridView if it is Browsing the GuiSharedData.AllWebsites or the page's parent session's website
					if( (m_lvSessions.Tag == null) || (m_lvSessions.Tag == pPage.ParentSession.Website) )
					{
						foreach (XDataRow searchVisitorRow in m_SessionsDT.Rows)
						{
							// Incremented before the compare, so after the break it holds the
							// matched row's index.
							guiRowIndex++;

							if ( searchVisitorRow.Tag == pPage.ParentSession )
							{
								// Row writes are grouped between BeginDataUpdate and EndDataUpdate
								// so the grid refreshes once.
								m_VisitorGridView.BeginDataUpdate();

								// Column 4 holds the page target, column 5 the page number and
								// column 0 the website name, prefixed with "Referred: " for
								// referred visitors.
								searchVisitorRow[4] = pPage.SharedData.Target;
								searchVisitorRow[5] = pPage.PageNumber.ToString();
								GuiVisitorAgentSession guiSession =( GuiVisitorAgentSession )searchVisitorRow.Tag;
								if( guiSession.ReferredVisitor == true )
								{
									searchVisitorRow[0] = "Referred: " + guiSession.Website.SharedData.Name;
								}
								else
								{
									searchVisitorRow[0] = guiSession.Website.SharedData.Name;
								}
								row = searchVisitorRow;

								m_VisitorGridView.EndDataUpdate();

								break;
							}
						}
					}
				}

				// row is set only when a match broke the loop, so guiRowIndex then points at that
				// row; without a match it ends at the last row and must not be used. The pages
				// view and browser follow only when the grid's focused row is the session just
				// updated.
				if ( (row != null) && (m_VisitorGridView.FocusedRowHandle == FindRowHandleByDataRow(m_VisitorGridView,m_SessionsDT.Rows[guiRowIndex])) )
				{
					UpdatePagesViews( null,false,pPage );
					ConditionalBrowse( pPage.ParentSession );
				}
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		private void NewChatRequestData( FenvaLio.SightMax.Chat.Visitor.ChatRequestSharedData dataNew )
		{
			try
			{
				GuiChatRequest pChatRequest = m_GuiData.NewChatRequestData( dataNew );

				// An ended request is still delivered as request data; it is cleared from my list,
				// its session row and the Next menu, and announced instead of offered.
				if ( pChatRequest.SharedData.Ended )
				{
					// This censored way to destroy chat requests is only used for Callback Requests because we cannot move NewVisitorChatSession into
					// a state where it knows it is a Callback Request without totally messing up our GUI interface. 
					// The server simply changes the chat object state to Ended and updates the database to Removed.  Unlike Waiting Chats, which are transferred
					// to the Removed Chats List (where they exist until the server shuts down).
					int i;
					// Only the first entry with this ID is removed; the break keeps the loop from
					// stepping over the shifted index.
					for ( i=0; i<m_myChatList.Count; i++ )
					{
						if ( m_myChatList[i].ID == pChatRequest.SharedData.ChatRequestID )
						{
							lock( m_myChatList )
							{
								m_myChatList.RemoveAt( i );
							}
							break;
						}
					}

					// Rows are updated only when the selected site node is the all-websites node
					// (null Tag) or the request's own website; with no node selected nothing
					// changes.
					if ( ((m_tvSites.SelectedNode != null) && (m_tvSites.SelectedNode.Tag == null)) ||
						((m_tvSites.SelectedNode != null) && (((GuiWebsite )m_tvSites.SelectedNode.Tag) == pChatRequest.Session.Website)) )
					{
						foreach (XDataRow searchSessionRow in m_SessionsDT.Rows)
						{
							GuiVisitorAgentSession guiSession = (GuiVisitorAgentSession )searchSessionRow.Tag;
							if ( guiSession== pChatRequest.Session )
							{
								m_VisitorGridView.BeginDataUpdate();
								// Column 3 of the session row carries the chat status text.
								searchSessionRow[3] = "Ended Chat: " + pChatRequest.SharedData.Name + " (timed out)";
								m_VisitorGridView.EndDataUpdate();
								break;
							}
						}
					}
					
					// Record an ended chat
					HandleChatRequestEndedBeforeAnswering( pChatRequest );

					NotifyOperator( SightMaxNotifications.WaitingChatEnded, 
						"Waiting Chat Ended!", 
						pChatRequest.SharedData.Name + " left before it was answered.",
						false,
						NOTIFICATION_LINGER,
						pChatRequest );
				}
				else
				{
					// Add new record for new chat request and bring up NewRequestForm dialog
					HandleNewChatRequest( pChatRequest );

					// Add the chat request to the Chats TreeView
					InsertChatRequestTN( pChatRequest );

					NotifyOperator( SightMaxNotifications.NewChatRequest, 
						"New Chat Request", 
						String.Format(
							"{0} is waiting to be answered.\r\nQueue:    {1}\r\nWebsite:   {2}",
							pChatRequest.SharedData.Name,	
							pChatRequest.CallQueue.SharedData.Name,
							pChatRequest.CallQueue.Website.SharedData.Name),
						false,
						NOTIFICATION_LINGER,
						pChatRequest );
				}
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}
	
		private void NewChatData( FenvaLio.SightMax.Chat.ChatSharedData dataNew )
		{
			try
			{
				ChatSharedData pDataOld;
				GuiChat pChat = m_GuiData.NewChatData( dataNew, out pDataOld );

				// This should never happen, but what the hay!
				if ( pChat.Node == null )
				{
					CreateChatNodeForNewChatOnLogin( pChat );
				}
				else if ( ChatState.Ended == pChat.SharedData.State )
				{
					// An open transfer menu would refer to a chat that has ended.
					m_DDMTransfer.HidePopup();

					HandleEndedChat( pChat );

					ServerNotifiedUsOfChatEnding( pChat );
					if ( m_ChatCtrl.ID == pChat.SharedData.ChatID )
					{
						// Cleared and set again so the control, which is showing this chat, loads
						// it afresh from its ended data.
						m_ChatCtrl.SetChatControl( (GuiChat)null );
						m_ChatCtrl.SetChatControl( pChat );
					}
				}
				else if ( ChatState.TransferPending == pChat.SharedData.State )
				{
					MarkChatAsTransferring( pChat );
				}
				else if ( pDataOld == null )
				{
					// This is a join of a chat either as owner or coach
					if ( m_ChatCtrl.ID != pChat.SharedData.ChatID )
					{
						HandleAcceptedChatRequest( pChat, false );
					}
					else	// The control is already up, because it was an un-noticed observer mode
					{
						HandleAcceptedChatRequest( pChat, true );
					}
				}
				else
				{
					// The old owner's ID lets the view compare against who owned the chat before
					// this update.
					UpdateChatView( pChat, pDataOld.ParticipatingOperatorAgents.ChatOwnerParticipant.OperatorAgentID, 10, false );
				}
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		/// <summary>
		/// Insert a new Canned Response.  If the name and text are null, the response is deleted.
		/// If the DatabaseID matches an existing account response, this is an update.
		/// </summary>
		/// <param name="newResponseData"></param>
		private void NewAccountCannedResponseData( CannedResponseSharedData newResponseData )
		{
			try
			{	
				string szTitle = null;
				string szContent = null;

				FenvaLio.SightMax.Chat.CannedResponseSharedDataCollection pList = null;

				// In case someone added the same canned response at the same time we are adding ours
				if ( m_GuiData.CannedResponses.AccountCannedResponses.Contains( newResponseData.DatabaseID ) == true )
				{
					pList = m_GuiData.CannedResponses.AccountCannedResponses;
				}
				else if ( m_GuiData.CannedResponses.AccountCannedResponseShortcuts.Contains( newResponseData.DatabaseID ) == true )
				{
					pList = m_GuiData.CannedResponses.AccountCannedResponseShortcuts;
				}
				else
				{
					m_GuiData.CannedResponses.AccountCannedResponses.Add( newResponseData );
					{
						szTitle = "Account Canned Response Added";
						szContent = String.Format("Name:  {0}\r\nText: {1}", newResponseData.Name, newResponseData.Text );
					}
				}

				if ( pList != null )
				{
					// Name and Text both null is the delete signal; the text shown is read from
					// the local copy before it is removed.
					if ( (newResponseData.Name == null) && (newResponseData.Text == null ) )
					{
						FenvaLio.SightMax.Chat.CannedResponseSharedData pCannedResponseLocal = pList[ newResponseData.DatabaseID ];
						szContent = String.Format("Name:  {0}\r\nText:  {1}", pCannedResponseLocal.Name, pCannedResponseLocal.Text );
						pList.Remove( newResponseData.DatabaseID );
						szTitle = "Account Canned Response Deleted";
					}
					else
					{
						szTitle = "Account Canned Response Modified";
						szContent = String.Format("Name:  {0}\r\nText:  {1}", newResponseData.Name, newResponseData.Text );

						FenvaLio.SightMax.Chat.CannedResponseSharedData pCannedResponseLocal = pList[ newResponseData.DatabaseID ];
						{
							// A null field leaves the stored value as it is, so a partial update
							// changes only what was sent.
							if ( newResponseData.Name != null )
							{
								pCannedResponseLocal.Name = newResponseData.Name;
							}
							if ( newResponseData.Text != null )
							{
								pCannedResponseLocal.Text = newResponseData.Text;
							}
						}
					}
				}

				// Every path above sets both the title and the content before this point.
				NotifyOperator( SightMaxNotifications.SystemMessage, 
					szTitle,
					szContent,
					false,
					NOTIFICATION_LINGER,
					null );
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		private void NewIMSegmentsData( FenvaLio.SightMax.Agent.Operator.IM.IMSegmentSharedData segment )
		{
			try
			{
				// IM dialogs are keyed by the sender's database ID, so each operator has at most
				// one.
				FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.GuiOperatorAgent opFrom = m_GuiData.AccountData.Operators[segment.FromOperatorID];
				FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM.IMDlg pIMDlg = m_GuiData.AccountData.IMs[opFrom.SharedData.DataBaseID];
				string szNotifyString;

				// The first segment from an operator opens a dialog, registered before it is shown
				// so later segments find it.
				if ( pIMDlg == null )
				{
					pIMDlg = new FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM.IMDlg( m_GuiData, m_Options, opFrom, false, false, Icon );
					m_GuiData.AccountData.IMs.Add( opFrom.SharedData.DataBaseID, pIMDlg );
					pIMDlg.Show();

					szNotifyString = String.Format("New IM session\r\n{0}", segment.Text); 
				}
				else if ( FenvaLio.SightMax.Agent.Operator.IM.IMSegmentAction.sessionEnd == segment.ActionType )
				{
					szNotifyString = String.Format("{0} ended the IM session", opFrom.SharedData.Name ); 
				}
				else
				{
					szNotifyString = String.Format("{0}", segment.Text ); 
				}
				// Every segment goes to the dialog, including the one that opened it and a session
				// end.
				pIMDlg.SegmentFromOperator( segment );
				NotifyOperator( SightMaxNotifications.NewIMInitiated,
					"IM From " + opFrom.SharedData.Name,
					szNotifyString,
					true,
					NOTIFICATION_LINGER,
					pIMDlg );
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		private void NewChatSegments(FenvaLio.SightMax.Chat.ChatSegmentSharedData segment, bool bLoggingIn )
		{
			try
			{
				GuiChat pChat = m_GuiData.NewChatSegmentData( segment );
				// The segment is appended here by hand, since the lookup through m_GuiData
				// returned no chat.
				if ( pChat == null )
				{
					// This can happen with a snapshot when we were not up when the chat started
					pChat = GetChatFromTV( segment.ChatID );
					if ( pChat == null )
					{
						TraceGui( String.Format( 
							"Received segment but couldn't find chat:\r\n   ChatID: {0}\r\n   Type:   {1}\r\n   Op ID:  {2}\r\n   Text:   {3}",
							segment.ChatID, segment.ChatSegmentType.ToString(), segment.FromOperatorID.ToString(), segment.Text ) );
					}
					else
					{
						pChat.Segments.Add( segment );
					}
				}

				if ( pChat != null )
				{
					AddChatSegmentToViews( pChat, segment, bLoggingIn );
				
					string szNotifyString = null;
					string szNotifyTitle = null;

					// Handle playing custom wav and visual notifications here
					bool bPopup = true;
					// Only a placeholder: segment types not in the switch leave the title null,
					// and then nothing is played or shown.
					SightMaxNotifications pNotification = SightMaxNotifications.AcceptTransfer;
					switch( segment.ChatSegmentType )
					{
						case FenvaLio.SightMax.Chat.ChatSegmentType.AcceptRequest:

							pNotification = SightMaxNotifications.ChatRequestAccepted;

							szNotifyTitle = "Chat Request Accepted";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " has accepted " + pChat.SharedData.Name + ".";
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.LeaveChat:
							
							pNotification = SightMaxNotifications.OperatorLeftChat;

							szNotifyTitle = "Operator Left Chat";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " has left " + pChat.SharedData.Name + ".";
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.JoinAsCoach:
							
							pNotification = SightMaxNotifications.JoinChatAsCoach;

							szNotifyTitle = "Operator Joined Chat as Coach";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " has joined " + pChat.SharedData.Name + " as coach.";
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.JoinAsParticipant:
							
							pNotification = SightMaxNotifications.JoinChat;

							szNotifyTitle = "Operator Joined Chat";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " has joined " + pChat.SharedData.Name + ".";
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.RequestTransfer:
							
							pNotification = SightMaxNotifications.RequestTransfer;

							szNotifyTitle = "Chat Transfer Requested";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " is requesting to transfer " + pChat.SharedData.Name + " to " + m_GuiData.AccountData.Operators[segment.TransferPeerID].SharedData.Name;
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.AcceptTransfer:

							pNotification = SightMaxNotifications.AcceptTransfer;

							szNotifyTitle = "Chat Transfer Accepted";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " has accepted the transfer of chat " + pChat.SharedData.Name + ".";

							// On an accepted transfer the chat control is re-enabled for the
							// operator.
							m_ChatCtrl.EnableOperatorInChat();
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.RejectTransfer:
							
							pNotification = SightMaxNotifications.RejectTransfer;

							szNotifyTitle = "Chat Transfer Rejected";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " has rejected the transfer of chat " + pChat.SharedData.Name + ".";
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.WithdrawTransfer:
							
							pNotification = SightMaxNotifications.WithdrawTransfer;

							szNotifyTitle = "Chat Transfer Withdrawn";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " is withdrawing the transfer request of chat " + pChat.SharedData.Name;
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.VisitorSaysThis:
							
							pNotification = SightMaxNotifications.ChatSegment;

							szNotifyTitle = "Visitor Chat Segment";
							szNotifyString = pChat.SharedData.Name + " says:\r\n" + segment.Text;

							// Chat text gets the sound and notification but no popup; the same
							// holds for operator text below.
							bPopup = false;
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.OperatorSaysThis:
							
							pNotification = SightMaxNotifications.ChatSegment;
							
							szNotifyTitle = "Operator Chat Segment";
							szNotifyString = m_GuiData.AccountData.Operators[segment.FromOperatorID].SharedData.Name + " says:\r\n" + segment.Text;

							bPopup = false;
							break;

						case FenvaLio.SightMax.Chat.ChatSegmentType.OwnerEndsChat:
						case FenvaLio.SightMax.Chat.ChatSegmentType.VisitorEndsChat:
						case FenvaLio.SightMax.Chat.ChatSegmentType.FatalIncidentEndsChat:
							
							pNotification = SightMaxNotifications.ChatEnded;

							szNotifyTitle = "Chat Ended";
							szNotifyString = pChat.SharedData.Name + " on website " + pChat.CallQueue.SharedData.Name + " has ended.";	
							break;
					}

					// The sound is played before the notification is shown.
					if ( (szNotifyTitle != null) && (szNotifyString != null) )
					{
						PlayOurSound( pNotification, pChat, segment );
						NotifyOperator( pNotification,
						szNotifyTitle,
						szNotifyString,
						bPopup,
						NOTIFICATION_LINGER,
						pChat,
						segment );
					}
				}
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		// a waiting request enables the Next buttons and is offered in the Next button's menu of specific chats
		private void HandleNewChatRequest( GuiChatRequest request )
		{
			// Any existing entry for this ID is dropped first, so a repeated request leaves one
			// menu item.
			RemoveSpecificChatCTX( request.SharedData.ChatRequestID );

			DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem();
			item.Caption = request.SharedData.Name + " (" + request.CallQueue.SharedData.Name + ")";
			item.Tag = request;
			item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( OnAcceptSpecificChat );
			// The item is registered with the ribbon before a link to it is placed in the menu.
			ribbonControl1.Items.Add( item );
			m_SpecificChatbtnCTX.ItemLinks.Add( item );

			// Both Next buttons, the ribbon one and the toolbar one, are enabled together.
			m_btnAcceptNextChat.Enabled = m_btnAcceptNextChatTB.Enabled = true;
		}

		// the request left: out of the Next menu and the chat control, recorded as an ended chat of its session
		private void HandleChatRequestEndedBeforeAnswering( GuiChatRequest request )
		{
			RemoveSpecificChatCTX( request.SharedData.ChatRequestID );
			// The ID is recorded once even if the end is reported again.
			if ( !request.Session.RuntimeChatIDsEndedAfterILoggedIn.Contains( request.SharedData.ChatRequestID ) )
			{
				request.Session.RuntimeChatIDsEndedAfterILoggedIn.Add( request.SharedData.ChatRequestID );
			}
			// The chat control is cleared only when it shows this request.
			if ( m_ChatCtrl.ID == request.SharedData.ChatRequestID )
			{
				SetChatOrRequestOnChatControl( null, false );
			}
		}

		// the chat is recorded as an ended chat of its session (count and history), its responses dropped and its buttons updated
		private void HandleEndedChat( GuiChat chat )
		{
			GuiVisitorAgentSession session = chat.Session;
			// The ID check keeps one history record per chat, so the ID list and the history grow
			// together.
			if ( !session.RuntimeChatIDsEndedAfterILoggedIn.Contains( chat.SharedData.ChatID ) )
			{
				session.RuntimeChatIDsEndedAfterILoggedIn.Add( chat.SharedData.ChatID );
				session.RuntimeEndedChatsAfterILoggedIn.Add( new HistoricalChatSharedData( chat.SharedData.ChatID,
					chat.ChatOwner == null ? -1 : chat.ChatOwner.SharedData.DataBaseID, chat.StartTime, chat.EndTime, chat.SharedData.Type,
					chat.SharedData.Name, session.Website.SharedData.DataBaseID, chat.CallQueue.SharedData.DataBaseID, session.SharedData.DataBaseID,
					session.Visitor.SharedData.HostName, session.Visitor.SharedData.IPAddress, chat.Segments, chat.SharedData.PreChatSurvey, chat.SharedData.PostChatSurvey ) );
			}
			// No break: every row tagged with the session gets the ended-chat count for the
			// session's website.
			foreach ( XDataRow row in m_SessionsDT.Rows )
			{
				if ( row.Tag == session )
				{
					row[S_NUM_PREV_CHATS] = session.GetEndedChatCount( session.Website.SharedData.DataBaseID );
				}
			}
			RemoveChatResponsesFromButton( chat );
			// A control showing this chat is reloaded so it reflects the ended state.
			if ( m_ChatCtrl.Chat == chat )
			{
				SetChatOrRequestOnChatControl( chat, false );
			}
			ProcessChatThrottle( chat );
		}

		// the request became a chat of mine: it leaves the Next menu, its row and list entry show the chat (bShow: in the chat control too)
		private void HandleAcceptedChatRequest( GuiChat chat, bool bShow )
		{
			// The menu item was added under the request ID and is removed here under the chat ID,
			// so a chat and its request share one ID.
			RemoveSpecificChatCTX( chat.SharedData.ChatID );
			lock ( m_myChatList )
			{
				// List Remove matches by Equals, so this fresh wrapper finds the stored entry only
				// through the wrapper's equality, never by reference.
				m_myChatList.Remove( new BindableObjects.BindableGuiChatOrRequest( chat ) );
			}
			CreateChatNodeForNewChatOnLogin( chat );
			ProcessChatThrottle( chat );
			UpdateChatRequestAndChatCountDisplays();
			UpdateFilteredChatList();
			UpdateMyChatsGV();
			if ( bShow )
			{
				SetFocusedRows( chat );
			}
		}

		// the chat control shows the segment when it shows the chat; otherwise a visitor's words in one of my chats wait on the Respond button
		private void AddChatSegmentToViews( GuiChat chat, ChatSegmentSharedData segment, bool bLoggingIn )
		{
			// A chat shown in the control receives the segment there and needs no Respond entry.
			if ( m_ChatCtrl.Chat == chat )
			{
				m_ChatCtrl.AddSegmentToChat( segment );
				return;
			}
			if ( bLoggingIn || FenvaLio.SightMax.Chat.ChatSegmentType.FromVisitor != segment.ChatSegmentType || !chat.IsParticipating( m_GuiData.AccountData.Me ) )
			{
				return;
			}
			// One Respond entry per chat; further visitor segments add nothing.
			foreach ( DevExpress.XtraBars.BarItemLink link in m_RespondCTX.ItemLinks )
			{
				if ( link.Item.Tag == chat )
				{
					return;
				}
			}
			DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem();
			item.Caption = "Respond to " + chat.FullyFormattedName;
			item.Tag = chat;
			item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( OnGotoChat );
			ribbonControl1.Items.Add( item );
			m_RespondCTX.ItemLinks.Add( item );
			m_btnRespondToSegment.Enabled = true;
			foreach ( XDataRow row in m_SessionsDT.Rows )
			{
				if ( row.Tag == chat.Session )
				{
					// The session's row is marked as having a pending segment.
					UIFormatting.SessionQueueSegments( (int)UIFormatting.SQS.Pending, row );
				}
			}
		}

		private void GotoSession( GuiVisitorAgentSession session )
		{
			SetFocusedRows( session );
			UpdatePagesViews( session, true, null );
			ConditionalBrowse( session );
		}

		private void OperatorAdminStatusChanged( ArrayList arOpTNs, GuiOperatorAgent op, FenvaLio.SightMax.Agent.Operator.OperatorAgentSharedData dataOld )
		{
			// Easiest is to nuke 'em all and redraw
			foreach (RadTreeNode opTN in arOpTNs)
			{
				// Every node of the operator is removed and one fresh insert redraws it.
				opTN.Remove();
			}

			InsertOperatorTN( op, false, false );
		}

		private void OperatorDataChanged( ArrayList arOpTNs, GuiOperatorAgent op, FenvaLio.SightMax.Agent.Operator.OperatorAgentSharedData dataOld )
		{
			ArrayList WebsiteIDsGained = op.WebsiteIDsGained( dataOld.Permissions.WebsitePermissions );
			ArrayList WebsiteIDsLost   = op.WebsiteIDsLost  ( dataOld.Permissions.WebsitePermissions );

			ArrayList CallQIDsGained = op.CallQueueIDsGained( dataOld.Permissions.CallQueuePermissions );
			ArrayList CallQIDsLost   = op.CallQueueIDsLost  ( dataOld.Permissions.CallQueuePermissions );

			// Any gained site or queue triggers a fresh insert of the operator.
			if ( WebsiteIDsGained.Count > 0 || CallQIDsGained.Count > 0)
			{
				InsertOperatorTN( op, false, false );
			}
			if ( WebsiteIDsLost.Count > 0 )
			{
				foreach (RadTreeNode opTN in arOpTNs)
				{
					// The node one level up is the website or call queue node the operator sits
					// under.
					if ( opTN.GetParentByDepth(opTN.Level-1) != null )
					{
						GuiWebsite site = (  opTN.GetParentByDepth(opTN.Level-1).Tag as GuiWebsite );
						if ( (site != null) && (WebsiteIDsLost.Contains( site.SharedData.DataBaseID )) )
						{
							opTN.Remove();
						}
					}
				}
			}
			if ( CallQIDsLost.Count > 0 )
			{
				foreach (RadTreeNode opTN in arOpTNs)
				{
					if ( opTN.GetParentByDepth(opTN.Level-1) != null )
					{
						GuiCallQueue callq = opTN.GetParentByDepth(opTN.Level-1).Tag as GuiCallQueue;
						if ( (callq != null) && (CallQIDsLost.Contains( callq.SharedData.DataBaseID )) )
						{
							opTN.Remove();
						}
					}
				}
			}

			bool bAdminChanged;

			// If we lost admin status, remove the op from the optree too
			if ( dataOld.Permissions.IsAccountAdmin && op.SharedData.Permissions.IsAccountAdmin == false )
			{
				foreach (RadTreeNode opTN in m_tvOperators.Nodes)
				{
					if ( opTN.Tag == op )
					{
						opTN.Remove();
						break;
					}
				}
				bAdminChanged = true;
			}
			else if ( dataOld.Permissions.IsAccountAdmin == false && op.SharedData.Permissions.IsAccountAdmin )
			{
				bool bExists = false;
				// Inserted only when no top-level node for the operator exists yet.
				foreach (RadTreeNode opTN in m_tvOperators.Nodes)
				{
					if ( opTN.Tag == op )
					{
						bExists = true;
						break;
					}
				}
				if ( !bExists )
				{
					InsertOperatorTN( op,false,false );
				}
				bAdminChanged = true;
			}
			else
			{
				bAdminChanged = false;
			}

			bool bNameChanged = ( op.SharedData.Name != dataOld.Name );
			bool bStatusChanged = ( op.SharedData.Availability != dataOld.Availability );
			ArrayList arSignInsGained = new ArrayList();
			ArrayList arSignInsLost = new ArrayList();
			op.CallQueueSignInChange( dataOld, arSignInsGained, arSignInsLost );
			bool bSignInChanged = (arSignInsGained.Count > 0) || (arSignInsLost.Count > 0);

			foreach (RadTreeNode opTN in arOpTNs)
			{
				bool bUpdateOp = false;
				bool bUpdateOpStatusIcon = false;

				if ( bNameChanged || bStatusChanged)
				{
					bUpdateOp = true;
				}

				// Status, sign-in and account admin changes always refresh the icon; otherwise
				// only a change of site admin on the enclosing website does.
				if ( bStatusChanged || bSignInChanged || bAdminChanged)
				{
					// We need to check the site to see whether or not we are admins for it
					bUpdateOpStatusIcon = true;
				}
				else if ( opTN.GetParentByDepth(opTN.Level-1) != null )
				{
					// Look for changes in admin status of sites
					GuiWebsite site = (  opTN.GetParentByDepth(opTN.Level-1).Tag as GuiWebsite );
					if ( site == null )
					{
						// We may be at grandparent level for a capable op node
						site = (  opTN.GetParentByDepth(opTN.Level-2).Tag as GuiWebsite );
					}

					bool bNewAdmin = op.SharedData.Permissions.WebsitePermissions[site.SharedData.DataBaseID].IsSiteAdmin;
					bool bOldAdmin = dataOld.Permissions.WebsitePermissions[site.SharedData.DataBaseID].IsSiteAdmin;

					if ( bNewAdmin != bOldAdmin )
					{
						bUpdateOpStatusIcon = true;
					}
				}

				if ( bUpdateOp )
				{
					// The tree views are locked around the text update and unlocked after it.
					LockBig3TreeViews(true);
					FenvaLio.SightMax.OperatorGUIv3.Data.Helpers.UpdateOperatorTextTN( opTN );
					LockBig3TreeViews(false);
				}
				if ( bUpdateOpStatusIcon )
				{
					FenvaLio.SightMax.OperatorGUIv3.Data.Helpers.UpdateOperatorIconTN( opTN, bStatusChanged, bSignInChanged  );
				}
			}
		}

		#region Server Connection Event Handlers

		/// <summary>
		/// Connection was closed either lost or because admin logged in.  Most cleanup is delayed 
		/// until the OnAppClosing, but we need to get user off the chat listview to avoid errors.
		/// NOTES:  If we get this event as a result of WE initiated the Logoff, it is because the
		/// <<UserLoggingOff Event for the application happens before the SendAndExit message gets
		/// sent to the server.  Nonetheless, the DataEndSession is still even if it is blank.
		/// </summary>
		/// close connection
		private void OnServerDisconnected( object sender, GuiData.ServerDisconnectedEventArgs e )
		{
			try
			{
				ServerDisconnectedDelegate disconnectDelegate = new ServerDisconnectedDelegate( this.ServerDisconnected );
				// Invoke runs ServerDisconnected on the form's thread and blocks until it returns.
				base.Invoke( disconnectDelegate, new object[] { e.Reason } );
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		private void ServerDisconnected( GuiData.ReasonForDisconnect reason )
		{
			try
			{
				// The sessions table is emptied before logging out.
				m_SessionsDT.Rows.Clear();
				Logout( false, false, null );
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		#endregion

		

		#region Database Helpers

		/// <summary>
		/// For all surveys admin is able to administer (for all his site admin sites at least, if the user hasn't checked the 'account admin'
		/// checkbock), build a DevExpress.XtraBars.BarSubItem to be part of the members of DevExpress.XtraBars.PopupMenu in order to display
		/// with Ribbon control of DevExpress to the user
		/// </summary>
		/// <param name="mainButtonItem">the main popup menu</param>
		private void AddAdministratorMenuItems( DevExpress.XtraBars.BarButtonItem mainButtonItem )
		{
			bool bAccountAdmin = m_GuiData.AccountData.Me.SharedData.Permissions.IsAccountAdmin;
			foreach ( GuiWebsite pSite in m_GuiData.AccountData.Websites.Values )
			{
				// Determine whether admin is account admin, or he is site admin withe the visited site
				bool bSiteAdmin;
				// An account admin counts as site admin on every site.
				if ( true == bAccountAdmin ) 
				{
					bSiteAdmin = true;
				}
				else 
				{
					// Search permission for this site
					FenvaLio.SightMax.Agent.Operator.WebsitePermission pPermission = m_GuiData.AccountData.Me.SharedData.Permissions.WebsitePermissions[pSite.SharedData.DataBaseID];
					// A site with no permission entry for me is not administered.
					if ( null != pPermission && true == pPermission.IsSiteAdmin )
					{
						bSiteAdmin = true;
					}
					else
					{
						bSiteAdmin = false;
					}
				}
				
				// Surveys adminsitration only for site admin
				if ( true == bSiteAdmin ) 
				{
					//always enable it
					mainButtonItem.Enabled = true;
					
					// For the current website, create the surveys administration sub-menu
					DevExpress.XtraBars.BarSubItem pSubMenuSite = new DevExpress.XtraBars.BarSubItem();
					pSubMenuSite.Caption = pSite.SharedData.Name;

					// Ids restart at 950 for each site and take four per call queue: queue
					// sub-menu, Pre-Chat, Offline, Post Chat; the first queue gets 950 to 953, the
					// second 954 to 957.
					int itemId = 950;
					foreach ( GuiCallQueue pCallQueue in pSite.CallQueues.Values ) 
					{
						DevExpress.XtraBars.BarSubItem pSubMenuCallQueue = new DevExpress.XtraBars.BarSubItem();
						pSubMenuCallQueue.Caption = pCallQueue.SharedData.Name;
						pSubMenuCallQueue.Id = itemId;
						itemId++;

						DevExpress.XtraBars.BarButtonItem pBarButtonPreChat = new DevExpress.XtraBars.BarButtonItem();
						pBarButtonPreChat.Caption = "Pre-Chat";
						pBarButtonPreChat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OnAdministerSurvey );
						// OnAdministerSurvey receives the queue and the survey type through this
						// Tag.
						pBarButtonPreChat.Tag = new object[] { pCallQueue, SurveyType.PreChat };
						pBarButtonPreChat.Id = itemId;
						itemId++;

						DevExpress.XtraBars.BarButtonItem pBarButtonOffline = new DevExpress.XtraBars.BarButtonItem();
						pBarButtonOffline.Caption = "Offline";
						pBarButtonOffline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OnAdministerSurvey );
						pBarButtonOffline.Tag = new object[] { pCallQueue, SurveyType.Offline };
						pBarButtonOffline.Id = itemId;
						itemId++;

						DevExpress.XtraBars.BarButtonItem pBarButtonPostChat = new DevExpress.XtraBars.BarButtonItem();
						pBarButtonPostChat.Caption = "Post Chat";
						pBarButtonPostChat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OnAdministerSurvey );
						pBarButtonPostChat.Tag = new object[] { pCallQueue, SurveyType.PostChat };
						pBarButtonPostChat.Id = itemId;
						itemId++;

						// Add the created pop up menu tree  to the ribbon controls items
						ribbonControl1.Items.Add( pBarButtonOffline );
						ribbonControl1.Items.Add( pBarButtonPreChat );
						ribbonControl1.Items.Add( pBarButtonPostChat );

						// Add the created pop up menu tree of the add-surveys-operation the main pop-up menu
						pSubMenuCallQueue.ItemLinks.Add( pBarButtonPreChat );
						pSubMenuCallQueue.ItemLinks.Add( pBarButtonPostChat );
						pSubMenuCallQueue.ItemLinks.Add( pBarButtonOffline );
						ribbonControl1.Items.Add( pSubMenuCallQueue );
						pSubMenuSite.ItemLinks.Add( pSubMenuCallQueue );
					}

					// A site without call queues gets no sub-menu, though the main button was
					// enabled above.
					if ( pSubMenuSite.ItemLinks.Count > 0 )
					{
						// Means that admin can define at least one survey
						m_DDMSurveys.ItemLinks.Add( pSubMenuSite );
					}
				}
			}
		}

		#endregion

		#region Tray Icon Notification Actions

		private void OnSelectCannedResponse( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			try
			{
				CannedResponseSharedData data = ( CannedResponseSharedData )e.Item.Tag;
				m_ChatCtrl.InsertCannedResponse( data.Text );
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		private void OnNotificationFinished(object sender, System.EventArgs e)
		{
			try
			{
				// Only notifiers still tracked are removed and disposed, so a second finish is
				// ignored.
				if ( m_arNotifications.Contains( sender ) )
				{
					TaskbarNotifier pTaskbarNotifier = ( TaskbarNotifier )sender;
					m_arNotifications.Remove( pTaskbarNotifier );
					pTaskbarNotifier.Dispose();
				}
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		private void OnGotoEndedChat(object sender, System.EventArgs e)
		{
			try
			{
				TaskbarNotifier pTaskbarNotifier = sender as TaskbarNotifier;
				// The notifier for an ended chat carries its tree node in Tag.
				RadTreeNode pChatTN = ( RadTreeNode )pTaskbarNotifier.Tag;

				ShowApp();
				m_tvChats.Focus();
				m_tvChats.SelectedNode = pChatTN;
				m_tvChats.BringIntoView( pChatTN );
			}
			catch(Exception ee)
			{
				Trace.WriteLine(ee.ToString());
			}
		}

		private void OnGotoIM(object sender, System.EventArgs e)
		{
			try
			{
				TaskbarNotifier pTaskbarNotifier = sender as TaskbarNotifier;
				FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM.IMDlg dlg = 
					( FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM.IMDlg )pTaskbarNotifier.Tag;

				if ( dlg != null )
				{
					// A dialog that already has focus is left as it is.
					if ( false == dlg.ContainsFocus )
					{
						dlg.Show();
						dlg.TopLevel = true;
						// A minimized dialog is restored before it is brought to the front.
						if ( System.Windows.Forms.FormWindowState.Minimized== dlg.WindowState )
						{
							dlg.WindowState = System.Windows.Forms.FormWindowState.Normal;
						}
						dlg.BringToFront();
						dlg.Focus();
					}
				}
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		private void OnGotoSession(object sender, System.EventArgs e)
		{
			try
			{
				TaskbarNotifier pTaskbarNotifier = sender as TaskbarNotifier;
				GuiVisitorAgentSession pSession = ( GuiVisitorAgentSession )pTaskbarNotifier.Tag;

				ShowApp();
				GotoSession( pSession );
			}
			catch(Exception ee)
			{
				TraceGui(ee.ToString());
			}
		}

		#endregion
	}
}

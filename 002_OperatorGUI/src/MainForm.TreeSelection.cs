/*
 * Handles how the operator main form reacts to sorting, clicks and tree selections, and keeps its
 * visitor grid, chat grids, chat tree, site tree and operator tree pointing at the same visitor,
 * chat or site. A grid click resolves a visitor session and moves the chat tree selection to match
 * it. Selecting a chat tree node does the reverse: it moves the site tree and the visitor grid
 * focus to match. The operator filters remove or re-add operator nodes in the chat and operator
 * trees and record the choice in mySettings. Each bulk tree change sits between
 * LockBig3TreeViews(true) and LockBig3TreeViews(false).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using Telerik.WinControls.UI;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars;


namespace FenvaLio.SightMax.OperatorGUIv3
{
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Custom sorts for three visitor grid columns, picked by index (0, 7 and 4). Any other
		/// column keeps Handled false, so the grid sorts it in the normal way. Each Result is
		/// negative, zero or positive, like any comparer.
		/// </summary>
		private void m_VisitorGridView_CustomColumnSort( object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e )
		{
			// Column 0 drops a leading "Referred: " before comparing, so referred and plain
			// entries sort by the same text, ignoring case in the current culture. For example
			// "Referred: alpha" compares as "alpha" and so comes before "Beta".
			if ( e.Column == m_VisitorGridView.Columns[ 0 ] )
			{
				e.Handled = true;

				string Value1 = null;
				if( e.Value1.ToString().StartsWith( "Referred: " ) )
				{
					// 10 is the length of "Referred: ", so only the text after the prefix is kept.
					// Both cell values must be non-null, because ToString is called on them.
					Value1 = e.Value1.ToString().Substring( 10 );
				}
				else
				{
					Value1 = e.Value1.ToString();
				}

				string Value2 = null;
				if( e.Value2.ToString().StartsWith( "Referred: " ) )
				{
					Value2 = e.Value2.ToString().Substring( 10 );
				}
				else
				{
					Value2 = e.Value2.ToString();
				}

				e.Result = string.Compare( Value1, Value2, StringComparison.CurrentCultureIgnoreCase );
			}
			else if ( e.Column == m_VisitorGridView.Columns[ 7 ] )
			{
				// Column 7 ignores the cell text and sorts by how long each session has run. The
				// session is read from the Tag of the XDataRow at each list-source index in
				// m_SessionsDT, so every row there must carry a GuiVisitorAgentSession.
				e.Handled = true;

				//this is the name field, sorts on visitor session
				Utility.XDataRow xRow1 = m_SessionsDT.Rows[ e.ListSourceRowIndex1 ] as Utility.XDataRow;
				Utility.XDataRow xRow2 = m_SessionsDT.Rows[ e.ListSourceRowIndex2 ] as Utility.XDataRow;

				Agent.Visitor.GuiVisitorAgentSession session1 = xRow1.Tag as Agent.Visitor.GuiVisitorAgentSession;
				Agent.Visitor.GuiVisitorAgentSession session2 = xRow2.Tag as Agent.Visitor.GuiVisitorAgentSession;

				// Example: a session at 30 seconds against one at 120 gives -1, so in ascending
				// order the newer session comes first.
				if ( session1.SecondsSinceStart < session2.SecondsSinceStart )
				{
					e.Result = -1;
				}
				else if ( session1.SecondsSinceStart > session2.SecondsSinceStart )
				{
					e.Result = 1;
				}
				else
				{
					e.Result = 0;
				}

			}

			else if ( e.Column == m_VisitorGridView.Columns[ 4 ] )
			{
				e.Handled = true;

				//this is the Site Sort Column
				string strVal1 = e.Value1.ToString().ToLower();
				string strVal2 = e.Value2.ToString().ToLower();

				e.Result = String.CompareOrdinal( strVal1, strVal2 );
			}
		}

		/// <summary>
		/// Mouse-up handler shared by the visitor grid and the two chat grids. It resolves the
		/// clicked visitor session, sets the context menu tags, focuses the matching rows and moves
		/// the chat tree selection to match. It refreshes page views and the browser only when that
		/// session is also the selected visitor row. Any exception is traced and goes no further.
		/// </summary>
		private void m_VisitorGridView_MouseUp( object sender, MouseEventArgs e )
		{
			try
			{
				//ignore right clicks and clicks without a focused row
				if ( e.Button == MouseButtons.Right || ( ( DevExpress.XtraGrid.Views.Grid.GridView )sender ).FocusedRowHandle < 0 )
				{
					return;
				}

				//clear session info
				ClearSessionDetails( "yep" );

				if ( ( ( DevExpress.XtraGrid.Views.Grid.GridView )sender ).SelectedRowsCount == 0 )
				{
					ConditionalBrowse( null );
				}
				else
				{
					Agent.Visitor.GuiVisitorAgentSession session = null;
					BindableObjects.BindableGuiChatOrRequest bcor = null;

					// For the visitor grid the session comes from the selected data row. For a
					// chat grid the focused row is a BindableGuiChatOrRequest, and its request's
					// session is used in preference to its chat's session.
					if ( sender == m_VisitorGridView )
					{
						session = SelectedXDataRow == null ? null : SelectedXDataRow.Tag as Agent.Visitor.GuiVisitorAgentSession;
					}
					else if ( sender == m_filteredChatsGV  ||sender == m_myChatsGV )
					{
						DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
						bcor = ( BindableObjects.BindableGuiChatOrRequest )gv.GetRow( gv.FocusedRowHandle );

						if( bcor.Request != null )
						{
							session = bcor.Request.Session;
						}
						else
						{
							session = bcor.Chat.Session;
						}
					}

					//set the context menu tags
					if( bcor == null )
					{
						m_InviteVisitorButton.Tag = session;
						m_BanVisitorButton.Tag = session.Visitor;
						m_ReleaseBanButton.Tag = session.Visitor;

						SetFocusedRows( session );
					}
					else if( bcor.Request != null )
					{
						SetFocusedRows( bcor.Request );
					}
					else 
					{
						SetFocusedRows( bcor.Chat );
					}

					//selected TV node based on visitor selection, in one way shape or form we want the chat list to reflect the selected person for moderator ease of use
					if ( sender == m_VisitorGridView )
					{
						//visitor and request or chat?
						if ( session.ChatRequest != null )
						{
							if ( m_tvChats.SelectedNode == null )
							{
								m_tvChats.SelectedNode = session.ChatRequest.CallQueue.Node.GetParentByDepth( session.ChatRequest.CallQueue.Node.Level - 1 );
							}
							//is my current selection more accurate than the parent generic node?
							else if ( m_tvChats.SelectedNode.Tag != null )
							{//have a more specific selection, we will retain it if valid
								Website.GuiWebsite website = m_tvChats.SelectedNode.Tag as Website.GuiWebsite;
								Website.GuiCallQueue queue = m_tvChats.SelectedNode.Tag as Website.GuiCallQueue;
								Agent.Operator.GuiOperatorAgent op = m_tvChats.SelectedNode.Tag as Agent.Operator.GuiOperatorAgent;

								if ( op != null )
								{
									//valid selectino?
									if ( !op.HasCallQueuePermissions( session.ChatRequest.CallQueue ) )
									{
										m_tvChats.SelectedNode = session.ChatRequest.CallQueue.Node;
									}
								}
								else if ( queue != null )
								{
									if ( queue != session.ChatRequest.CallQueue )
									{
										m_tvChats.SelectedNode = session.ChatRequest.CallQueue.Node;
									}
								}
								else if ( website != null )
								{
									if ( website != session.ChatRequest.CallQueue.Website )
									{
										m_tvChats.SelectedNode = session.ChatRequest.CallQueue.Node.GetParentByDepth( session.ChatRequest.CallQueue.Node.Level - 1 );
									}
								}
							}

							m_tvChats.BringIntoView( m_tvChats.SelectedNode );
							string n = session.ChatRequest.SharedData.Name;

						}
						else if ( session.Chat != null )
						{
							if ( m_tvChats.SelectedNode == null )
							{
								m_tvChats.SelectedNode = session.Chat.CallQueue.Node.GetParentByDepth( session.Chat.CallQueue.Node.Level - 1 );
							}
							//is my current selection more accurate than the parent generic node?
							else if ( m_tvChats.SelectedNode.Tag != null )
							{//have a more specific selection, we will retain it if valid
								Website.GuiWebsite website = m_tvChats.SelectedNode.Tag as Website.GuiWebsite;
								Website.GuiCallQueue queue = m_tvChats.SelectedNode.Tag as Website.GuiCallQueue;
								Agent.Operator.GuiOperatorAgent op = m_tvChats.SelectedNode.Tag as Agent.Operator.GuiOperatorAgent;

								// For a chat, the selected node moves to the child of the chat's
								// queue node whose Tag is the chat owner. An operator selection is
								// always checked this way, and queue and website selections only
								// when they differ from the chat's own. If no child carries the
								// owner, the selection stays as it is.
								if ( op != null )
								{
									//is the op a potential owner of the chat?
									foreach ( RadTreeNode child in session.Chat.CallQueue.Node.Nodes )
									{
										Agent.Operator.GuiOperatorAgent agent = child.Tag as Agent.Operator.GuiOperatorAgent;

										if ( session.Chat.ChatOwner == agent )
										{
											m_tvChats.SelectedNode = child;
											break;
										}
									}
								}
								else if ( queue != null )
								{
									if( queue != session.Chat.CallQueue )
									{
										//are we causing a chat op owner change?
										foreach ( RadTreeNode child in session.Chat.CallQueue.Node.Nodes )
										{
											Agent.Operator.GuiOperatorAgent agent = child.Tag as Agent.Operator.GuiOperatorAgent;

											if ( session.Chat.ChatOwner == agent )
											{
												m_tvChats.SelectedNode = child;
												break;
											}
										}
									}
								}
								else if ( website != null )
								{
									if ( website != session.Chat.CallQueue.Website )
									{
										//are we causing a chat op owner change?
										foreach ( RadTreeNode child in session.Chat.CallQueue.Node.Nodes )
										{
											Agent.Operator.GuiOperatorAgent agent = child.Tag as Agent.Operator.GuiOperatorAgent;

											if ( session.Chat.ChatOwner == agent )
											{
												m_tvChats.SelectedNode = child;
												break;
											}
										}
									}
								}
							}

							m_tvChats.BringIntoView( m_tvChats.SelectedNode );
							string d = session.Chat.FullyFormattedName;

						}
					}
					else if ( sender == m_filteredChatsGV )
					{
						//visitor and request or chat?
						if ( bcor.Request != null )
						{
							if ( m_tvChats.SelectedNode == null )
							{
								m_tvChats.SelectedNode = bcor.Request.CallQueue.Node.GetParentByDepth( bcor.Request.CallQueue.Node.Level - 1 );
							}
							//is my current selection more accurate than the parent generic node?
							else if ( m_tvChats.SelectedNode.Tag != null )
							{//have a more specific selection, we will retain it if valid
								Website.GuiWebsite website = m_tvChats.SelectedNode.Tag as Website.GuiWebsite;
								Website.GuiCallQueue queue = m_tvChats.SelectedNode.Tag as Website.GuiCallQueue;
								Agent.Operator.GuiOperatorAgent op = m_tvChats.SelectedNode.Tag as Agent.Operator.GuiOperatorAgent;

								if ( op != null )
								{
									//valid selectino?
									if ( !op.HasCallQueuePermissions( bcor.Request.CallQueue ) )
									{
										m_tvChats.SelectedNode = bcor.Request.CallQueue.Node;
									}
								}
								else if ( queue != null )
								{
									if ( queue != bcor.Request.CallQueue )
									{
										m_tvChats.SelectedNode = bcor.Request.CallQueue.Node;
									}
								}
								else if ( website != null )
								{
									if ( website != bcor.Request.CallQueue.Website )
									{
										m_tvChats.SelectedNode = bcor.Request.CallQueue.Node.GetParentByDepth( bcor.Request.CallQueue.Node.Level - 1 );
									}
								}
							}

							m_tvChats.BringIntoView( m_tvChats.SelectedNode );
							string n = bcor.Request.SharedData.Name;

						}
						else if( bcor.Chat != null )
						{
							if ( m_tvChats.SelectedNode == null )
							{
								m_tvChats.SelectedNode = bcor.Chat.CallQueue.Node.GetParentByDepth( bcor.Chat.CallQueue.Node.Level - 1 );
							}
							//is my current selection more accurate than the parent generic node?
							else if ( m_tvChats.SelectedNode.Tag != null )
							{//have a more specific selection, we will retain it if valid
								Website.GuiWebsite website = m_tvChats.SelectedNode.Tag as Website.GuiWebsite;
								Website.GuiCallQueue queue = m_tvChats.SelectedNode.Tag as Website.GuiCallQueue;
								Agent.Operator.GuiOperatorAgent op = m_tvChats.SelectedNode.Tag as Agent.Operator.GuiOperatorAgent;

								if ( op != null )
								{
									//is the op a potential owner of the chat?
									foreach ( RadTreeNode child in bcor.Chat.CallQueue.Node.Nodes )
									{
										Agent.Operator.GuiOperatorAgent agent = child.Tag as Agent.Operator.GuiOperatorAgent;

										if ( bcor.Chat.ChatOwner == agent )
										{
											m_tvChats.SelectedNode = child;
											break;
										}
									}
								}
								else if ( queue != null )
								{
									if( queue != bcor.Chat.CallQueue )
									{
										//are we causing a chat op owner change?
										foreach ( RadTreeNode child in bcor.Chat.CallQueue.Node.Nodes )
										{
											Agent.Operator.GuiOperatorAgent agent = child.Tag as Agent.Operator.GuiOperatorAgent;

											if ( bcor.Chat.ChatOwner == agent )
											{
												m_tvChats.SelectedNode = child;
												break;
											}
										}
									}
								}
								else if ( website != null )
								{
									if ( website != bcor.Chat.CallQueue.Website )
									{
										//are we causing a chat op owner change?
										foreach ( RadTreeNode child in bcor.Chat.CallQueue.Node.Nodes )
										{
											Agent.Operator.GuiOperatorAgent agent = child.Tag as Agent.Operator.GuiOperatorAgent;

											if ( bcor.Chat.ChatOwner == agent )
											{
												m_tvChats.SelectedNode = child;
												break;
											}
										}
									}
								}
							}

							m_tvChats.BringIntoView( m_tvChats.SelectedNode );
							string d = session.Chat.FullyFormattedName;

						}
						else //neither probably should not get here
						{
							SetFocusedRows( session );
						}
					}

					if ( session.Visitor.SharedData.BrowserCapabilities.Browser != null )
					{
						string toName = session.Visitor.SharedData.BrowserCapabilities.Browser;
					}

					Agent.Visitor.GuiVisitorAgentSession xrSession = null;
					// For a chat grid click, page views and browsing update only if the visitor
					// grid's selected row already holds the same session.
					if( SelectedXDataRow != null )
					{
						xrSession = SelectedXDataRow.Tag as Agent.Visitor.GuiVisitorAgentSession;
					}

					//make sure that this session is the selected one
					if( session == xrSession )
					{
						UpdatePagesViews( session, true, null );
						ConditionalBrowse( session );
					}
				}
			}
			catch ( Exception ex )
			{
				TraceGui( ex.ToString() );
			}
		}

		/// <summary>
		/// Closing a dock panel toggles its visibility between visible and hidden, and sets the
		/// Checked state of its item in both window galleries to match. An item matches when its
		/// Tag text equals the panel name. Both galleries are read with the same index i, so their
		/// first groups must list the panels in the same order.
		/// </summary>
		private void dockManager1_ClosingPanel( object sender, DockPanelCancelEventArgs e )
		{
			for( int i = 0; i < m_WindowsGalleryDD.Gallery.Groups[ 0 ].Items.Count; i++ )
			{
				if( m_WindowsGalleryDD.Gallery.Groups[ 0 ].Items[ i ].Tag.ToString() == e.Panel.Name )
				{
					if( e.Panel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible )
					{
						m_WindowsGalleryDD.Gallery.Groups[ 0 ].Items[ i ].Checked = false;
						windowsGallery.Gallery.Groups[ 0 ].Items[ i ].Checked = false;
						e.Panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

					}
					else
					{
						m_WindowsGalleryDD.Gallery.Groups[ 0 ].Items[ i ].Checked = true;
						windowsGallery.Gallery.Groups[ 0 ].Items[ i ].Checked = true;
						e.Panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
					}
				}
			}
		}

		/// <summary>
		/// Tabs of a tabbed panel follow its docking side: right-docked panels put tabs on the
		/// right, left-docked panels on the left, and every other docking style on top.
		/// </summary>
		private void dockManager1_TabbedChanged( object sender, DockPanelEventArgs e )
		{
			DevExpress.XtraBars.Docking.DockPanel panel = e.Panel;

			if( panel.Tabbed == true )
			{
				if( panel.Dock == DockingStyle.Right)
				{
					panel.TabsPosition = TabsPosition.Right;
				}
				else if( panel.Dock == DockingStyle.Left )
				{
					panel.TabsPosition = TabsPosition.Left;
				}
				else
				{
					panel.TabsPosition = TabsPosition.Top;
				}
			}
		}

		/// <summary>
		/// Any chat tree node selection re-runs the filtered chats grid through RefreshData. A
		/// sender that is not a RadTreeNode is ignored.
		/// </summary>
		private void OnChatTVNodeSelected( object sender, EventArgs e )
		{
			RadTreeNode node = sender as RadTreeNode;
			if ( node == null )
			{//invalid???
				return;
			}

			m_filteredChatsGV.RefreshData();
		}

		/// <summary>
		/// When a website is picked in the site tree and the chat tree's current site context
		/// differs, the top-level website node under m_tvChats.Nodes[0] with the same DataBaseID is
		/// selected. The visitor list and session count are then updated for the new site.
		/// </summary>
		private void OnSelectSitesTV( object sender, EventArgs e )
		{
			Website.GuiWebsite site = null;

			try
			{
				if ( m_tvSites.SelectedNode != null )
				{
					site = m_tvSites.SelectedNode.Tag as Website.GuiWebsite;
				}

				if ( site != null )
				{
					if ( GetSelectedChatTVNodeSiteIDContext() != site.SharedData.DataBaseID )
					{
						foreach ( RadTreeNode node in m_tvChats.Nodes[ 0 ].Nodes )
						{
							if ( node.Tag as Website.GuiWebsite != null )
							{
								if ( ( ( Website.GuiWebsite )node.Tag ).SharedData.DataBaseID == site.SharedData.DataBaseID )
								{
									if ( m_tvChats.SelectedNode != node )
									{
										m_tvChats.SelectedNode = node;
									}
									break;
								}
							}
						}
					}
				}

				AddOrRemoveVisitorsFromDueToSiteSelection();

				UpdateSessionCountDisplay();
			}
			catch ( Exception ex )
			{
				TraceGui( ex.ToString() );
			}
			finally
			{
				// Runs in the finally block, so m_lvSessions.Tag records the picked site, or null
				// for a non-site node, even after an exception.
				m_lvSessions.Tag = site;
			}
		}

		/// <summary>
		/// Wraps bulk changes to the chat, operator and site trees in BeginUpdate and EndUpdate.
		/// Every call with true must be followed by a call with false, or the trees stay in update
		/// mode.
		/// </summary>
		private void LockBig3TreeViews( bool lockit )
		{
			if ( lockit )
			{
				m_tvChats.BeginUpdate();
				m_tvOperators.BeginUpdate();
				m_tvSites.BeginUpdate();
			}
			else
			{
				m_tvChats.EndUpdate();
				m_tvOperators.EndUpdate();
				m_tvSites.EndUpdate();
			}
		}

		/// <summary>
		/// Three cases. The online-only item, the available-only item, and any other item, which
		/// flips the online-only checkbox itself. The available filter is enabled only while the
		/// online filter is on. Turning the online filter off clears the available filter first,
		/// re-adding unavailable operators, and then re-adds offline operators.
		/// </summary>
		private void OnShowHideOfflineOps( object sender, ItemClickEventArgs e )
		{
			if ( e.Item == m_filterOnlineOpsCB )
			{
				if ( m_filterOnlineOpsCB.Checked == true )
				{
					//remove offline ops anyway from member list
					mySettings.ShowOnlineOpsOnly = true;

					//allow avail ops cb to be enabled as well
					m_filterAvailOpsCB.Enabled = true;
					// Turning on the online filter enables the available filter but leaves it
					// unchecked.
					m_filterAvailOpsCB.Checked = false;

					//lock tree updates
					LockBig3TreeViews( true );
					// The chat tree is filtered below its first root, and the operator tree from
					// its roots down.
					RemoveOfflineOps( m_tvChats.Nodes[ 0 ].Nodes );
					RemoveOfflineOps( m_tvOperators.Nodes );
					LockBig3TreeViews( false );
				}
				else
				{
					mySettings.ShowOnlineOpsOnly = false;

					//just in case reset as well
					if ( m_filterAvailOpsCB.Checked == true )
					{
						m_filterAvailOpsCB.Checked = false;
						mySettings.ShowAvailOpsOnly = false;

						//lock tree updates
						LockBig3TreeViews( true );
						AddUnAvailOps();
						LockBig3TreeViews( false );
					}

					//set available ops to disabled
					m_filterAvailOpsCB.Enabled = false;

					//lock tree updates
					LockBig3TreeViews( true );
					AddOfflineOps();
					LockBig3TreeViews( false );
				}
			}
			else if ( e.Item == m_filterAvailOpsCB )
			{
				if ( m_filterAvailOpsCB.Checked == true )
				{
					//lock tree updates
					LockBig3TreeViews( true );
					RemoveUnAvailOps( m_tvChats.Nodes[ 0 ].Nodes );
					RemoveUnAvailOps( m_tvOperators.Nodes );
					LockBig3TreeViews( false );
				}
				else
				{
					//lock tree updates
					LockBig3TreeViews( true );
					AddUnAvailOps();
					LockBig3TreeViews( false );
				}
			}
			else
			{
				// Any other item flips the online filter and does the same work as the online-only
				// branches above, setting the checkbox from code.
				if ( m_filterOnlineOpsCB.Checked == true )
				{
					m_filterOnlineOpsCB.Checked = false;
					mySettings.ShowOnlineOpsOnly = false;

					//reset avail ops cb as well
					if ( m_filterAvailOpsCB.Checked == true )
					{
						m_filterAvailOpsCB.Checked = false;
						mySettings.ShowAvailOpsOnly = false;

						//lock tree updates
						LockBig3TreeViews( true );
						AddUnAvailOps();
						LockBig3TreeViews( false );
					}

					//set available ops to disabled
					m_filterAvailOpsCB.Enabled = false;

					//lock tree updates
					LockBig3TreeViews( true );
					AddOfflineOps();
					LockBig3TreeViews( false );
				}
				else
				{
					m_filterOnlineOpsCB.Checked = true;

					//set available ops to enabled
					m_filterAvailOpsCB.Enabled = true;
					mySettings.ShowOnlineOpsOnly = true;

					//lock tree updates
					LockBig3TreeViews( true );
					RemoveOfflineOps( m_tvChats.Nodes[ 0 ].Nodes );
					RemoveOfflineOps( m_tvOperators.Nodes );
					LockBig3TreeViews( false );
				}
			}
		}

		/// <summary>
		/// Walks the tree recursively and removes operator nodes whose availability is not
		/// Available, except the node for the current user (AccountData.Me). Nodes are first
		/// collected and then removed, because removing them inside the foreach would change the
		/// collection during enumeration. Only nodes that are kept are searched deeper.
		/// </summary>
		private void RemoveUnAvailOps( RadTreeNodeCollection nodes )
		{
			List<RadTreeNode> removeNodes = new List<RadTreeNode>();

			foreach ( RadTreeNode node in nodes )
			{
				if ( node.Tag as Agent.Operator.GuiOperatorAgent != null
					&& ( ( Agent.Operator.GuiOperatorAgent )node.Tag ).SharedData.Availability != FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Available
					&& ( Agent.Operator.GuiOperatorAgent )node.Tag != m_GuiData.AccountData.Me )
				{
					removeNodes.Add( node );
				}
				else
				{
					if ( node.Nodes.Count > 0 )
					{
						RemoveUnAvailOps( node.Nodes );
					}
				}
			}

			foreach ( RadTreeNode node in removeNodes )
			{
				node.Remove();
			}
		}

		/// <summary>
		/// Re-inserts every online operator who is not Available through InsertOperatorTN. Placing
		/// the node in the tree is left to InsertOperatorTN, not to a search of the tree.
		/// </summary>
		private void AddUnAvailOps()
		{
			//rebuilding up front is more efficient than searching the whole tree for available nodes
			foreach ( Agent.Operator.GuiOperatorAgent op in m_GuiData.AccountData.Operators.Values )
			{
				if ( op.SharedData.Availability != FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Available && op.Online == true )
				{
					InsertOperatorTN( op, false, false );
				}
			}
		}

		/// <summary>
		/// Re-inserts every offline operator through InsertOperatorTN with the same false, false
		/// arguments.
		/// </summary>
		private void AddOfflineOps()
		{
			//rebuild from the beginning as we need automatic re-appearing nodes (very lazy but much more effieicnt than searching tree each time
			foreach ( Agent.Operator.GuiOperatorAgent op in m_GuiData.AccountData.Operators.Values )
			{
				if ( op.Online == false )
				{
					InsertOperatorTN( op, false, false );
				}
			}
		}

		/// <summary>
		/// Same collect-then-remove walk as RemoveUnAvailOps, but it removes offline operator nodes
		/// and makes no exception for the current user.
		/// </summary>
		private void RemoveOfflineOps( RadTreeNodeCollection nodes )
		{
			List<RadTreeNode> removeNodes = new List<RadTreeNode>();

			foreach ( RadTreeNode node in nodes )
			{
				if ( node.Tag as Agent.Operator.GuiOperatorAgent != null
					&& ( ( Agent.Operator.GuiOperatorAgent )node.Tag ).Online == false )
				{
					removeNodes.Add( node );
				}
				else
				{
					if ( node.Nodes.Count > 0 )
					{
						RemoveOfflineOps( node.Nodes );
					}
				}
			}

			foreach ( RadTreeNode node in removeNodes )
			{
				nodes.Remove( node );
			}
		}

		/// <summary>
		/// Keeps the "only my chats" and "all chats" checkboxes from both being checked and drives
		/// the site tree from them: root 0 for my chats, root 1 for all chats. The site tree must
		/// have at least two roots.
		/// </summary>
		private void OnShowOnlyMyChats( object sender, ItemClickEventArgs e )
		{
			// The ribbon item cycles the filter: my chats goes to all, all goes to my chats, and
			// neither goes to all.
			if ( e.Item == m_ChatsFilterBI )
			{
				//simply toggle using existing functionality
				if ( m_ShowOnlyMyChatsCB.Checked == true )
				{
					m_ShowOnlyMyChatsCB.Checked = false;
					m_tvSites.SelectedNode = m_tvSites.Nodes[1];
					m_ShowAllChatsCB.Checked = true;
				}
				else if( m_ShowAllChatsCB.Checked == true )
				{
					m_ShowAllChatsCB.Checked = false;
					m_ShowOnlyMyChatsCB.Checked = true;
					m_tvSites.SelectedNode = m_tvSites.Nodes[0];
				}
				else
				{
					m_ShowOnlyMyChatsCB.Checked = false;
					m_tvSites.SelectedNode = m_tvSites.Nodes[1];
					m_ShowAllChatsCB.Checked = true;
				}
			}
			else if ( e.Item == m_ShowOnlyMyChatsCB )
			{
				if ( m_ShowOnlyMyChatsCB.Checked == true )
				{
					m_tvSites.SelectedNode = m_tvSites.Nodes[0];
					m_ShowAllChatsCB.Checked = false;
				}
			}
			else if ( e.Item == m_ShowAllChatsCB )
			{
				if ( m_ShowAllChatsCB.Checked == true )
				{
					m_tvSites.SelectedNode = m_tvSites.Nodes[1];
					m_ShowOnlyMyChatsCB.Checked = false;
				}
			}

			// Whenever both boxes end up unchecked, the "all" root is selected, so the site tree
			// always has a selection.
			if( ( m_ShowAllChatsCB.Checked == false ) && ( m_ShowOnlyMyChatsCB.Checked == false ) )
			{
				m_tvSites.SelectedNode = m_tvSites.Nodes[1];
			}
		}

		/// <summary>
		/// Syncs the other views when a chat tree node is picked. It first selects the matching
		/// site in the site tree, then focuses the visitor row whose session owns the chat or
		/// request, then updates the chat control. Exceptions, including the one thrown for a stale
		/// chat, are traced and stop the rest of the method, including the count update.
		/// </summary>
		private void OnChatOrRequestNodeSelected( object sender, EventArgs e )
		{
			RadTreeNode node = sender as RadTreeNode;
			if ( node == null )
			{//invalid???
				return;
			}

			try
			{
				//click site tag to be this value
				int siteIDofSelectedChatsTVN = GetSelectedChatTVNodeSiteIDContext();
				Website.GuiWebsite selectedWebsite = m_tvSites.SelectedNode.Tag as Website.GuiWebsite;

				if ( selectedWebsite != null )
				{
					if ( selectedWebsite.SharedData.DataBaseID != siteIDofSelectedChatsTVN )
					{
						// Searches the children of the site tree's "all" root by DataBaseID. Each
						// child is cast to GuiWebsite, so every child there must be a website
						// node.
						foreach ( RadTreeNode node2 in m_tvSites.Nodes[ 1 ].Nodes )
						{
							if ( ( ( Website.GuiWebsite )node2.Tag ).SharedData.DataBaseID == siteIDofSelectedChatsTVN )
							{
								m_tvSites.SelectedNode = node2;
								break;
							}
						}
					}
				}

				Agent.Visitor.GuiVisitorAgentSession session = null;
				if ( node.Tag as Chat.GuiChat != null )
				{
					Chat.GuiChat chat = node.Tag as Chat.GuiChat;

					bool foundSession = false;
					// The search is skipped when the selected visitor row already holds this chat.
					// That case counts as found.
					if ( SelectedXDataRow == null || chat != ( ( Agent.Visitor.GuiVisitorAgentSession )SelectedXDataRow.Tag ).Chat )
					{
						foreach ( Utility.XDataRow dr in m_SessionsDT.Rows )
						{
							session = dr.Tag as Agent.Visitor.GuiVisitorAgentSession;
							if ( chat == session.Chat )
							{
								//a matching session that still carries a request ends the search
								if ( session.ChatRequest != null )
								{
									foundSession = true;
									break;
								}

								if ( dr != SelectedXDataRow )
								{
									m_VisitorGridView.FocusedRowHandle = FindRowHandleByDataRow( m_VisitorGridView, dr );
								}

								foundSession = true;
								break;
							}
						}
					}
					else
					{
						foundSession = true;
					}

					//a chat node without a matching session that is no longer active is stale
					if ( foundSession == false && FenvaLio.SightMax.Chat.ChatState.Active != chat.SharedData.State )
					{
						node.Remove();
						throw new ApplicationException( "Unable to match a chat to a session in the list view" );
					}

					SetChatOrRequestOnChatControl( chat, true );
				}
				else if ( node.Tag as Chat.Visitor.GuiChatRequest != null )
				{
					Chat.Visitor.GuiChatRequest cr = node.Tag as Chat.Visitor.GuiChatRequest;
					// For a request, the visitor grid focuses the row whose session holds that
					// request, unless the selected row already holds it. The chat control is not
					// changed in this case.
					if ( SelectedXDataRow == null || cr != ( ( Agent.Visitor.GuiVisitorAgentSession )SelectedXDataRow.Tag ).ChatRequest )
					{
						foreach ( Utility.XDataRow dr in m_SessionsDT.Rows )
						{
							session = dr.Tag as Agent.Visitor.GuiVisitorAgentSession;
							if ( cr == session.ChatRequest )
							{
								m_VisitorGridView.FocusedRowHandle = FindRowHandleByDataRow( m_VisitorGridView, dr );
								break;
							}
						}
					}
				}
				else //Call Queue, we still want the name of the Call Queue or generic node selected if, that is the pick up queue
				{
					// Any other node clears the chat control by passing null and false.
					SetChatOrRequestOnChatControl( null, false );
				}

				// Request and chat counts are refreshed on every path that does not throw.
				UpdateChatRequestAndChatCountDisplays();
			}
			catch ( Exception ex )
			{
				TraceGui( ex.ToString() );
			}
		}
	}
}

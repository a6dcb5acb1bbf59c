/*
 * Lists canned chat responses for either the operator or the account, and lets the user edit, add,
 * delete, reorder, tag, mark as URL and bind responses to shortcut hotkeys. Choosing one raises
 * ReturnSelectedResponse so the response can be inserted in a chat. Initialize must run after
 * construction: it stores the GuiData, picks the mode and fills the ListView through Init. Each
 * change is sent through m_GuiData first and then mirrored in the ListView rows, whose Tag holds
 * the CannedResponseSharedData. Every UI handler wraps its work in try/catch, writes failures to
 * Trace and resubscribes the selection handler so the list keeps reacting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using C1.Win.C1Spell;
using Diag=System.Diagnostics;



namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
	/// <summary>
	/// Summary description for CannedResponseControl.
	/// </summary>
	internal class CannedResponseControl : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Payload for ReturnSelectedResponse, carrying the CannedResponseSharedData of the row
		/// that was chosen with the Select button.
		/// </summary>
		internal class ReturnSelectedResponseEventArgs
		{
			public readonly CannedResponseSharedData Response;
			public ReturnSelectedResponseEventArgs( CannedResponseSharedData response )
			{
				Response		= response;
			}
		} //end class ReturnSelectedResponseEventArgs
		internal delegate void ReturnSelectedResponseEventHandler( CannedResponseControl sender, ReturnSelectedResponseEventArgs e );
		/// <summary>
		/// Raised by OnReturnSelectedResponse only when a subscriber is attached, with the Tag of
		/// the first selected row.
		/// </summary>
		internal event ReturnSelectedResponseEventHandler ReturnSelectedResponse;

		/// <summary>
		/// Chooses which column layout Init builds and which GuiData calls the edit, swap and
		/// shortcut methods use; AccountAdmin makes ToggleShortcutStatus and SwapCannedResponses
		/// throw.
		/// </summary>
		private enum CannedResponseTypeToManage : byte
		{
			AccountAdmin = 0x00,
			AccountCannedResponses = 0x01,
			OperatorCannedResponses = 0x02,
		};

		private FormSettings mySettings = new FormSettings();

		private CannedResponseTypeToManage m_CannedResponseTypeToManage;
		/// <summary>
		/// Rebuilt on every Init with one comparer type per column, so its column count must match
		/// the layout Init just created.
		/// </summary>
		private FenvaLio.SightMax.Utility.ListViewSortManager m_CannedResponseSorter;
		/// <summary>
		/// Null from the constructor until Initialize runs; nearly every handler dereferences it,
		/// so Initialize must precede user interaction.
		/// </summary>
		private FenvaLio.SightMax.OperatorGUIv3.Data.GuiData m_GuiData;

		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl m_lblText;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.MemoEdit m_txtResponse;
		private DevExpress.XtraEditors.SplitterControl splitterControl1;
		private DevExpress.XtraEditors.SimpleButton m_picMoveResponseDown;
		private DevExpress.XtraEditors.SimpleButton m_btnSelectResponse;
		private DevExpress.XtraEditors.SimpleButton m_btnDelete;
		private DevExpress.XtraEditors.SimpleButton m_btnSaveResponse;
		private DevExpress.XtraEditors.SimpleButton m_btnNewResponse;
		private System.Windows.Forms.ListView m_lvCannedResponses;
		private SimpleButton m_picMoveResponseUp;
		private ContextMenuStrip m_CannedRespCTX;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Defaults to operator mode with no data; the list stays empty until Initialize is called.
		/// </summary>
		public CannedResponseControl()
		{
			DevExpress.Skins.SkinManager.EnableFormSkins();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_CannedResponseTypeToManage					= CannedResponseTypeToManage.OperatorCannedResponses;
			m_GuiData										= null;

            ToolTip t = new ToolTip();
            t.SetToolTip(this.m_btnSelectResponse, "Select a Canned Response to be inserted in the current chat.");
		} //end constructor

		/// <summary>
		/// True selects the operator's own responses and shortcut limits; false shows account
		/// responses read-only by hiding New, Save and Delete and locking the text box. The mode is
		/// stored before Init because Init branches on it.
		/// </summary>
		internal void Initialize( GuiData guiData, bool bOperatorCannedResponses )
		{
			m_GuiData										= guiData;
			int nMaxShortcuts;
			CannedResponseSharedDataCollection cannedResponses;
			CannedResponseSharedDataCollection cannedResponseShortcuts;
			if ( bOperatorCannedResponses )
			{
				m_lblText.Text									= " Operator Canned Responses";
				nMaxShortcuts									= m_GuiData.AccountData.CannedResponses.MaxOperatorShortcutsAllowed;
				cannedResponses									= m_GuiData.AccountData.CannedResponses.OperatorCannedResponses;
				cannedResponseShortcuts							= m_GuiData.AccountData.CannedResponses.OperatorCannedResponseShortcuts;
				m_CannedResponseTypeToManage					= CannedResponseTypeToManage.OperatorCannedResponses;
			}
			else
			{
				m_lblText.Text									= " Account Canned Responses";
				nMaxShortcuts									= m_GuiData.AccountData.CannedResponses.MaxAccountShortcutsAllowed;
				cannedResponses									= m_GuiData.AccountData.CannedResponses.AccountCannedResponses;
				cannedResponseShortcuts							= m_GuiData.AccountData.CannedResponses.AccountCannedResponseShortcuts;
				m_CannedResponseTypeToManage					= CannedResponseTypeToManage.AccountCannedResponses;
				m_txtResponse.Properties.ReadOnly				= true;
				m_btnNewResponse.Visible						= false;
				m_btnSaveResponse.Visible						= false;
				m_btnDelete.Visible								= false;
			} 
			Init( nMaxShortcuts, cannedResponses, cannedResponseShortcuts );

		} //end Initialize()

		/// <summary>
		/// Clears and rebuilds the list. Outside admin mode, shortcut responses come first in their
		/// stored sequence with generated hotkeys, then the remaining responses with an empty
		/// hotkey cell. Finally it sorts on column 0 ascending.
		/// </summary>
		private void Init( int nMaxShortcuts, CannedResponseSharedDataCollection cannedResponses, CannedResponseSharedDataCollection cannedResponseShortcuts )
		{
			//listview initialization..
			m_lvCannedResponses.ContextMenuStrip					= m_CannedRespCTX;
			// Hooks the opening event so the context menu is rebuilt for the current selection
			// each time it appears.
			m_lvCannedResponses.ContextMenuStrip.Opening			+= new System.ComponentModel.CancelEventHandler( OnListViewContextMenuPopup );

			m_lvCannedResponses.Clear();
			m_lvCannedResponses.Columns.Clear();
			ListViewItem lvi;

			if ( CannedResponseTypeToManage.AccountAdmin == m_CannedResponseTypeToManage )
			{
				m_lvCannedResponses.Columns.Add( "Response Name", 130, HorizontalAlignment.Left );
				m_lvCannedResponses.Columns.Add( "Response Text", 260, HorizontalAlignment.Left );
				m_lvCannedResponses.CheckBoxes										= false;

				foreach( CannedResponseSharedData cr in cannedResponses.Values )
				{
					string [] sCRArray = new string[2];
					sCRArray[ 0 ] = cr.Name;
					sCRArray[ 1 ] = cr.Text;
					
					lvi													= new ListViewItem( sCRArray );
					lvi.Tag												= cr;
					lvi.ForeColor										= cr.IsUrl ? Color.Blue : SystemColors.WindowText;
					m_lvCannedResponses.Items.Add( lvi );
				}

				Type [] col_Types									= { typeof( ListViewSortCannedResponse ), typeof( ListViewSortCannedResponse ) };
				m_CannedResponseSorter								= new ListViewSortManager( m_lvCannedResponses, col_Types );
			}
			else
			{
				m_lvCannedResponses.Columns.Add( "Response Name", 130, HorizontalAlignment.Left );
				m_lvCannedResponses.Columns.Add( "Hot Key", 60, HorizontalAlignment.Left );
				m_lvCannedResponses.Columns.Add( "Response Text", 200, HorizontalAlignment.Left );
				m_lvCannedResponses.Columns.Add( "Tag", 60, HorizontalAlignment.Left );

				// Hotkeys run upward from the mode's minimum shortcut value. Each shortcut row
				// takes the current value, then it is incremented, so the third shortcut row gets
				// the minimum plus 2.
				Shortcut scReference												= ( CannedResponseTypeToManage.AccountCannedResponses == m_CannedResponseTypeToManage ) ?
																						CannedResponses.MinAccountShortcutValue : CannedResponses.MinOperatorShortcutValue;

				Shortcut scMax														= ( CannedResponseTypeToManage.AccountCannedResponses == m_CannedResponseTypeToManage ) ?
																						CannedResponses.MaxAccountShortcutValue : CannedResponses.MaxOperatorShortcutValue;
				// Hotkey strings come from the enum name of scReference, so the order returned by
				// GetSequencedCannedResponses decides which row gets which key.
				foreach( CannedResponseSharedData cr in  cannedResponseShortcuts.GetSequencedCannedResponses() )
				{
					lvi													= new ListViewItem();
					lvi.Text											= cr.Name;
					lvi.SubItems.Add( scReference.ToString() );
					lvi.SubItems.Add( cr.Text );
					lvi.SubItems.Add( cr.crTag );
					lvi.Tag												= cr;
					lvi.ForeColor										= cr.IsUrl ? Color.Blue : SystemColors.WindowText;
					++scReference;
					if ( scMax < scReference )
					{
						Diag.Trace.WriteLine( string.Format( "ERROR: There are {0} shortcut canned responses but only {1} are allowed", cannedResponseShortcuts.Count, ( (int)scMax - (int)scReference ).ToString() ) );
					}
					m_lvCannedResponses.Items.Add( lvi );
				}

				// Non-shortcut rows get an empty hotkey cell; ToggleShortcutStatus later treats a
				// non-empty column 1 as the mark of a shortcut row.
				foreach( CannedResponseSharedData cr in cannedResponses.Values )
				{
					string [] sCRArray = new string[4];
					sCRArray[ 0 ] = cr.Name;
					sCRArray[ 1 ] = "";
					sCRArray[ 2 ] = cr.Text;
					sCRArray[ 3 ] = cr.crTag;
					
					lvi													= new ListViewItem( sCRArray );
					lvi.Tag												= cr;
					lvi.ForeColor										= cr.IsUrl ? Color.Blue : SystemColors.WindowText;
					m_lvCannedResponses.Items.Add( lvi );
				}

				// Four comparer entries, one per column in this layout; the admin layout above
				// uses two.
				Type [] col_Types									= { typeof( ListViewSortCannedResponse ), typeof( ListViewSortCannedResponse ), typeof( ListViewSortCannedResponse ), typeof( ListViewSortCannedResponse ) };
				m_CannedResponseSorter								= new ListViewSortManager( m_lvCannedResponses, col_Types );
			}

			//Allow item_checked and selectedindexchanged handlers,
			EnableCheckAndSelectHandlers( true );

			//now sort it...
			m_CannedResponseSorter.Sort( 0, SortOrder.Ascending );
		}

		#region Form Event Handlers

		/// <summary>
		/// Save button: delegates to SaveNewResponseOrModifyText under a wait cursor; the finally
		/// block restores the cursor even when saving throws.
		/// </summary>
		private void OnSaveResponse( object sender, EventArgs e )
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
				SaveNewResponseOrModifyText();
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		/// <summary>
		/// Acts on the first selected row; with nothing selected the indexer throws and the catch
		/// logs it.
		/// </summary>
		private void OnDeleteCannedResponse( object sender, EventArgs e )
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
				DeleteCannedResponse( m_lvCannedResponses.SelectedItems[ 0 ] );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		/// <summary>
		/// Raises ReturnSelectedResponse for the selected row; the Select button is enabled only
		/// while EnableButtons sees a selection.
		/// </summary>
		private void OnSelectResponse( object sender, EventArgs e )
		{
			try
			{
				OnReturnSelectedResponse( new ReturnSelectedResponseEventArgs( (CannedResponseSharedData)m_lvCannedResponses.SelectedItems[ 0 ].Tag ) );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
		}

		/// <summary>
		/// The hotkey text belongs to the row position, not the response. It is read from both rows
		/// before the swap and written back crosswise afterwards, so the top slot keeps its key. On
		/// the first row Index-1 is -1 and the indexer throws into the catch; EnableButtons
		/// normally disables the button there.
		/// </summary>
		private void OnMoveCannedResponseUp( object sender, EventArgs e )
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
				string sHotkeyPart1														= null;
				string sHotkeyPart2														= null;

				//swap canned responses button was clicked...swap out the canned response tags..
				ListViewItem lvi1														= m_lvCannedResponses.SelectedItems[ 0 ];
				ListViewItem lvi2														= m_lvCannedResponses.Items[ lvi1.Index-1 ];
				
				//swap the hot key
				sHotkeyPart1															= lvi1.SubItems[1].Text;
				sHotkeyPart2															= lvi2.SubItems[1].Text;

				//get other parts..
				SwapCannedResponses( lvi1, lvi2 );

				//set hotkey and text...
				lvi1.SubItems[1].Text													= sHotkeyPart2;
				lvi2.SubItems[1].Text													= sHotkeyPart1;
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		/// <summary>
		/// Mirror of OnMoveCannedResponseUp using the row below; on the last row Index+1 is out of
		/// range and throws into the catch.
		/// </summary>
		private void OnMoveCannedResponseDown( object sender, EventArgs e )
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
				string sHotkeyPart1														= null;
				string sHotkeyPart2														= null;

				//swap canned responses button was clicked...swap out the canned response tags..
				ListViewItem lvi1														= m_lvCannedResponses.SelectedItems[ 0 ];
				ListViewItem lvi2														= m_lvCannedResponses.Items[ lvi1.Index + 1 ];
				
				//swap the hot key
				sHotkeyPart1															= lvi1.SubItems[1].Text;
				sHotkeyPart2															= lvi2.SubItems[1].Text;

				//get other parts..
				SwapCannedResponses( lvi1, lvi2 );

				//set hotkey and text...
				lvi1.SubItems[1].Text													= sHotkeyPart2;
				lvi2.SubItems[1].Text													= sHotkeyPart1;
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		/// <summary>
		/// Clears the selection and text so the next Save takes the "no selection, no match" branch
		/// of SaveNewResponseOrModifyText and creates a new response.
		/// </summary>
		private void OnNewCannedResponse( object sender, EventArgs e )
		{
			try
			{
				m_lvCannedResponses.SelectedItems.Clear();
				m_btnDelete.Enabled														= false;
				m_btnSaveResponse.Enabled												= true;
				m_txtResponse.Text														= "";
				m_txtResponse.Focus();
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
		}

		/// <summary>
		/// Starts in-place label editing; the result is handled in OnAfterLabelEditLV.
		/// </summary>
		private void OnEditCannedResponseName( object sender, System.EventArgs e )
		{
			try
			{
				m_lvCannedResponses.SelectedItems[ 0 ].BeginEdit();
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
		}

		private void OnEditCannedResponseText( object sender, System.EventArgs e )
		{
			try
			{
				m_txtResponse.Focus();
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
		}

		/// <summary>
		/// Context-menu entry for adding to or removing from shortcuts, acting on the selected row.
		/// </summary>
		private void OnToggleShortcutStatus( object sender, System.EventArgs e )
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
				ToggleShortcutStatus( m_lvCannedResponses.SelectedItems[ 0 ] );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		/// <summary>
		/// Same toggle driven by a checkbox event; e.Index is the row whose check state is
		/// changing.
		/// </summary>
		private void OnItemCheck( object sender, ItemCheckEventArgs e )
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
				ToggleShortcutStatus( m_lvCannedResponses.Items[ e.Index ] );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		/// <summary>
		/// Toggles URL status on the selected row under a wait cursor.
		/// </summary>
		private void OnToggleUrlStatus( object sender, System.EventArgs e )
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
			ToggleUrlStatus( m_lvCannedResponses.SelectedItems[ 0 ] );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}

		}

		private void OnListViewContextMenuPopup( object sender, System.ComponentModel.CancelEventArgs e )
		{
			try
			{
				BuildListViewContextMenu( m_lvCannedResponses.ContextMenuStrip );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
		}

		private void OnSelectedIndexChangedLV( object sender, System.EventArgs e )
		{
			try
			{
				SelectedIndexChanged( m_lvCannedResponses );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
		}

		/// <summary>
		/// WinForms passes a null Label when the edit was cancelled, so nothing is saved. If the
		/// new name is rejected, CancelEdit puts the old text back.
		/// </summary>
		private void OnAfterLabelEditLV( object sender, LabelEditEventArgs e )
		{
			if ( null == e.Label ) { return; }
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
				if ( ! ModifyCannedResponseName( m_lvCannedResponses.Items[ e.Item ], e.Label ) )
				{
					e.CancelEdit														= true;
				}
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		private void OnTextChanged(object sender, System.EventArgs e)
		{
			Cursor cBackup																= Cursor.Current;
			Cursor.Current																= Cursors.WaitCursor;
			try
			{
			}
			finally
			{
				Cursor.Current															= cBackup;
			}
		}

		/// <summary>
		/// Flips a response's shortcut status in GuiData, then updates the hotkey column, check
		/// mark, selection, sort and buttons. Adding is refused when the mode has no unused
		/// shortcut slots; removing is always allowed.
		/// </summary>
		private void ToggleShortcutStatus( ListViewItem lvi )
		{
			if ( CannedResponseTypeToManage.AccountAdmin == m_CannedResponseTypeToManage )
			{
				throw( new ApplicationException( "No account admin of canned responses yet" ) );
			}
			bool bIsOperatorCannedResponse											= ( CannedResponseTypeToManage.OperatorCannedResponses == m_CannedResponseTypeToManage );

			CannedResponseSharedData crData											= (CannedResponseSharedData)lvi.Tag;

			// Unused-slot count for the current mode; it is checked only when adding, since
			// removing frees a slot.
			int nAvailableShortcuts													= bIsOperatorCannedResponse ? m_GuiData.AccountData.CannedResponses.NumberOfOperatorShortcutsUnused : m_GuiData.AccountData.CannedResponses.NumberOfAccountShortcutsUnused;
			if ( ! crData.IsShortcut && nAvailableShortcuts <= 0 )
			{
				MessageBox.Show( "The maximum number of canned response shortcuts have been used.", "Error Canned Response as Shortcut", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			// The GuiData call changes crData itself; after it, crData.IsShortcut is read as the
			// new state.
			if ( bIsOperatorCannedResponse )
			{
				m_GuiData.ChangeOperatorCannedResponseShortcutStatus( crData );
			}
			else
			{
				m_GuiData.ChangeOperatorAccountCannedResponseShortcutStatus( crData );
			}

			string sHotkey;
			if ( crData.IsShortcut )
			{
				// Adding a shortcut: it takes the key after the last row that already shows a
				// hotkey. If that row is at index 2, the new key is the minimum plus 3; with no
				// hotkey rows it is the minimum itself.
				Shortcut scReference											= ( CannedResponseTypeToManage.AccountCannedResponses == m_CannedResponseTypeToManage ) ?
																						CannedResponses.MinAccountShortcutValue : CannedResponses.MinOperatorShortcutValue;
				ListViewItem lviMaxShortcut										= null;
				foreach( ListViewItem l in m_lvCannedResponses.Items )
				{
					if ( "" != l.SubItems[ 1 ].Text )
					{
						if ( null == lviMaxShortcut || l.Index > lviMaxShortcut.Index )
						{
							lviMaxShortcut										= l;
						}
					}
				}
				// Computed as an int and cast back, so the result is the enum name at that numeric
				// offset.
				scReference														= (Shortcut)( ( null == lviMaxShortcut ) ? (int)scReference : (int)scReference + lviMaxShortcut.Index + 1 );
				sHotkey															= scReference.ToString();
			}
			else
			{
				//when canned response removed as accan shortcut, 
				//move its account tag out of sequence without changing order of the others...
				
				//start moving the tags of others into this hole...
				int nItemIndex													= lvi.Index;
				Shortcut scReference											= Shortcut.None;

				//use the index into the LV...
				if ( bIsOperatorCannedResponse )
				{
					// Removing: the key that the removed row's slot would hold, e.g. index 2 gives
					// CtrlF1 + 2, which is CtrlF3. Following checked rows are renumbered from that
					// key to close the gap.
					scReference													= (Shortcut)( (int)Shortcut.CtrlF1 + lvi.Index );
				}
				else
				{
					scReference													= (Shortcut)( (int)Shortcut.CtrlShiftF1 + lvi.Index );
				}

				// Renumbering stops at the first unchecked row, so non-shortcut rows below keep
				// their empty hotkey cell.
				for( int i = nItemIndex + 1; i < m_lvCannedResponses.Items.Count; ++i )
				{
					if ( ! m_lvCannedResponses.Items[ i ].Checked )
					{
						break;
					}
					m_lvCannedResponses.Items[ i ].SubItems[ 1 ].Text			= scReference.ToString();
					scReference													= (Shortcut)( (int)scReference + 1 );
				}

				sHotkey															= "";
			}

			// Only the SelectedIndexChanged subscription is removed around this assignment;
			// ItemCheck subscriptions are not touched.
			EnableCheckAndSelectHandlers( false );
			lvi.Checked															= crData.IsShortcut;
			EnableCheckAndSelectHandlers( true );
			lvi.SubItems[ 1 ].Text												= sHotkey;

			// Selects and scrolls to the toggled row when the toggle came from a row other than
			// the current selection, e.g. a checkbox click.
			if ( m_lvCannedResponses.SelectedItems.Count == 0 || lvi != m_lvCannedResponses.SelectedItems[ 0 ] )
			{
				lvi.Selected													= true;
				lvi.EnsureVisible();
				lvi.Focused														= true;
			}

			// Re-applies the list's current sorter so the row moves to where its new state
			// belongs.
			m_lvCannedResponses.Sort();
			
			EnableButtons( (CannedResponseSharedData)lvi.Tag );
		} //end ToggleShortcutStatus()

		private void ToggleUrlStatus( ListViewItem lvi )
		{
			CannedResponseSharedData crData											= (CannedResponseSharedData)lvi.Tag;

			//if they want us to set it to url, but it's not an url based on yr
			//protocol...show an error..
			if ( ! crData.IsUrl && ! UsesHttpProtocol( crData.Text, true )  )
			{
				return;
			}

			// Null name and text arguments tell ModifyOperatorCannedResponse to change only the
			// URL flag, which is passed inverted.
			m_GuiData.ModifyOperatorCannedResponse( crData, null, null, ! crData.IsUrl );
			lvi.ForeColor															= crData.IsUrl ? Color.Blue : SystemColors.WindowText;
		} //end ToggleUrlStatus()

		/// <summary>
		/// Accepts names of 1 to 32 characters. Anything else shows an error and returns false so
		/// the caller cancels the label edit. A null name returns false silently.
		/// </summary>
		private bool ModifyCannedResponseName( ListViewItem lvi, string sNewName )
		{
			bool bModified															= false;
			if ( null != sNewName )
			{
				if ( sNewName.Length == 0 )
				{
					MessageBox.Show( "An empty Response Name is not allowed.", "Error setting Response Name", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else if ( sNewName.Length > 32 )
				{
					MessageBox.Show( string.Format( "Canned Response Names are limited to {0} characters.", 32 ), "Error setting Response Name", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					CannedResponseSharedData crData									= (CannedResponseSharedData)lvi.Tag;
					// Sends only the name (text null) and keeps the current URL flag, then copies
					// the name into column 0.
					m_GuiData.ModifyOperatorCannedResponse( crData, sNewName, null, crData.IsUrl );
					lvi.SubItems[ 0 ].Text											= sNewName;
					bModified														= true;
				}
			}
			return bModified;
		}

		/// <summary>
		/// Compares lower-cased text against the two prefixes. When bPromptToContinueAnyway is set
		/// it asks the user, and only Yes counts as acceptance; No and Cancel return false.
		/// </summary>
		private bool UsesHttpProtocol( string sText, bool bPromptToContinueAnyway )
		{
			sText																	= sText.ToLower();
			if ( sText.StartsWith( "http://" ) )
			{
				return true;
			}
			else if ( sText.StartsWith( "https://" ) )
			{
				return true;
			}

			if ( bPromptToContinueAnyway && DialogResult.Yes == MessageBox.Show( "The Canned Response being set as a URL does not begin with http:// or https://.\r\n\r\nAre you sure you want to set this Canned Response as a URL?", "URL Protocol error?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error ) )
			{
				return true;
			}

			return false;
		} //end UsesHttpProtocol()

		/// <summary>
		/// Swaps the sequence of two adjacent responses in GuiData, then swaps their rows. Removing
		/// lvi2 and inserting it at lvi1's earlier index works both ways: with lvi2 above, lvi1
		/// slides up and lvi2 lands below it; with lvi2 below, lvi2 lands in front of lvi1.
		/// </summary>
		private void SwapCannedResponses( ListViewItem lvi1, ListViewItem lvi2 )
		{
			if ( CannedResponseTypeToManage.AccountAdmin == m_CannedResponseTypeToManage )
			{
				throw( new ApplicationException( "No account admin of canned responses yet" ) );
			}

			CannedResponseSharedData crData1										= (CannedResponseSharedData)lvi1.Tag;
			CannedResponseSharedData crData2										= (CannedResponseSharedData)lvi2.Tag;

			if ( CannedResponseTypeToManage.AccountCannedResponses == m_CannedResponseTypeToManage )
			{
				m_GuiData.SwapOperatorAccountCannedResponseSequences( crData1, crData2 );
			}
			else
			{
				m_GuiData.SwapOperatorCannedResponseSequences( crData1, crData2 );
			}

			EnableCheckAndSelectHandlers( false );
			// The index is read before Remove, because removing the row above would shift lvi1's
			// index down by one.
			int iSelectedIndex													= lvi1.Index;
			lvi2.Remove();
			m_lvCannedResponses.Items.Insert( iSelectedIndex, lvi2 );
			m_lvCannedResponses.Sort();
			EnableButtons( (CannedResponseSharedData)lvi1.Tag );
			EnableCheckAndSelectHandlers( true );
		}

		/// <summary>
		/// Copies the selected response's text into the editor, or clears it with no selection,
		/// then updates the buttons.
		/// </summary>
		private void SelectedIndexChanged( ListView lv )
		{
			CannedResponseSharedData selectedCr									= ( lv.SelectedItems.Count == 0 ) ? null : lv.SelectedItems[ 0 ].Tag as CannedResponseSharedData;
			m_txtResponse.Text													= ( null == selectedCr ) ? "" : selectedCr.Text;

			EnableButtons( selectedCr );
		}

		/// <summary>
		/// Save and Select need a selection. The move buttons follow CanMoveResponseUp and
		/// CanMoveResponseDown, which return false for null.
		/// </summary>
		private void EnableButtons( CannedResponseSharedData selectedCr )
		{
			m_btnSaveResponse.Enabled											= ( null == selectedCr ) ? false : true;
			m_btnSelectResponse.Enabled											= ( null == selectedCr ) ? false : true;
			m_picMoveResponseUp.Enabled											= ( CanMoveResponseUp( selectedCr ) );
			m_picMoveResponseDown.Enabled										= ( CanMoveResponseDown( selectedCr ) );
		}

		/// <summary>
		/// In account mode only shortcut responses can move, within the shortcut sequence. In
		/// operator mode shortcuts move within the shortcut sequence and others within the general
		/// collection. Admin mode and null always give false.
		/// </summary>
		private bool CanMoveResponseUp( CannedResponseSharedData cr )
		{
			if ( null != cr )
			{
				if ( CannedResponseTypeToManage.AccountCannedResponses == m_CannedResponseTypeToManage )
				{
					if ( cr.IsShortcut && m_GuiData.AccountData.CannedResponses.AccountCannedResponseShortcuts.CanMoveUpInSequence( cr ) )
					{
						return true;
					}
				}
				else if ( CannedResponseTypeToManage.OperatorCannedResponses == m_CannedResponseTypeToManage )
				{
					if ( cr.IsShortcut )
					{
						if ( m_GuiData.AccountData.CannedResponses.OperatorCannedResponseShortcuts.CanMoveUpInSequence( cr ) )
						{
							return true;
						}
					}
					else if ( m_GuiData.AccountData.CannedResponses.OperatorCannedResponses.CanMoveUpInSequence( cr ) )
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same rules as CanMoveResponseUp, asked of CanMoveDownInSequence.
		/// </summary>
		private bool CanMoveResponseDown( CannedResponseSharedData cr )
		{
			if ( null != cr )
			{
				if ( CannedResponseTypeToManage.AccountCannedResponses == m_CannedResponseTypeToManage )
				{
					if ( cr.IsShortcut && m_GuiData.AccountData.CannedResponses.AccountCannedResponseShortcuts.CanMoveDownInSequence( cr ) )
					{
						return true;
					}
				}
				else if ( CannedResponseTypeToManage.OperatorCannedResponses == m_CannedResponseTypeToManage )
				{
					if ( cr.IsShortcut )
					{
						if ( m_GuiData.AccountData.CannedResponses.OperatorCannedResponseShortcuts.CanMoveDownInSequence( cr ) )
						{
							return true;
						}
					}
					else if ( m_GuiData.AccountData.CannedResponses.OperatorCannedResponses.CanMoveDownInSequence( cr ) )
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Rebuilt from scratch on every opening for the selected row; with no selection the menu
		/// is left empty. Shortcut and move entries appear outside admin mode. Edit, delete, URL
		/// and tag entries appear only in operator mode.
		/// </summary>
		private void BuildListViewContextMenu( ContextMenuStrip ctx )
		{
			ctx.Items.Clear();

			if ( m_lvCannedResponses.SelectedItems.Count == 0 ) 
			{
				return;
			}
			ListViewItem lvi													= m_lvCannedResponses.SelectedItems[ 0 ];
			CannedResponseSharedData crData										= lvi.Tag as CannedResponseSharedData;

			if ( CannedResponseTypeToManage.AccountAdmin != m_CannedResponseTypeToManage )
			{
				if ( crData.IsShortcut )
				{
					ctx.Items.Add( new ToolStripMenuItem( "Remove From Shortcuts", null, OnToggleShortcutStatus ) );
				}
				else
				{
					ctx.Items.Add( new ToolStripMenuItem( "Add to Shortcuts", null, OnToggleShortcutStatus ) );
					int nShortcuts												= ( CannedResponseTypeToManage.OperatorCannedResponses == m_CannedResponseTypeToManage ) ?
						m_GuiData.AccountData.CannedResponses.OperatorCannedResponseShortcuts.Count : m_GuiData.AccountData.CannedResponses.AccountCannedResponseShortcuts.Count;
					int nMaxShortcuts											= ( CannedResponseTypeToManage.OperatorCannedResponses == m_CannedResponseTypeToManage ) ?
						m_GuiData.AccountData.CannedResponses.MaxOperatorShortcutsAllowed : m_GuiData.AccountData.CannedResponses.MaxAccountShortcutsAllowed;
					// Add to Shortcuts is still shown but greyed out once the mode's shortcut
					// count reaches its maximum.
					if ( nShortcuts >= nMaxShortcuts )
					{
						ctx.Items[ctx.Items.Count-1].Enabled							= false;
					}
				}
			}

			if ( CannedResponseTypeToManage.AccountAdmin != m_CannedResponseTypeToManage )
			{
				ToolStripItem menuMoveUp											= new ToolStripMenuItem( "Move Up", null, OnMoveCannedResponseUp );
				ToolStripItem menuMoveDown											= new ToolStripMenuItem( "Move Down", null, OnMoveCannedResponseDown );
				ctx.Items.Add( menuMoveUp );
				ctx.Items.Add( menuMoveDown );
				if ( ! CanMoveResponseUp( (CannedResponseSharedData)lvi.Tag ) )
				{
					menuMoveUp.Enabled												= false;
				}
				if ( ! CanMoveResponseDown( (CannedResponseSharedData)lvi.Tag ) )
				{
					menuMoveDown.Enabled											= false;
				}
			}

			if ( CannedResponseTypeToManage.OperatorCannedResponses == m_CannedResponseTypeToManage )
			{
				ctx.Items.Add( "-" );
				ctx.Items.Add( "Add New", null, OnNewCannedResponse );
				ctx.Items.Add( "Delete", null, OnDeleteCannedResponse );
				ctx.Items.Add( "-" );
				ctx.Items.Add( "Edit Name", null, OnEditCannedResponseName );
				ctx.Items.Add( "Edit Text", null, OnEditCannedResponseText );

				ctx.Items.Add( "-" );
				ctx.Items.Add( crData.IsUrl ? "Set as Non-URL" : "Set as URL", null, OnToggleUrlStatus );
				
				ctx.Items.Add( "-" );
				ctx.Items.Add( "Edit Tag", null, OnAddTagg );
				ctx.Items.Add( "Remove Tag", null, OnRemoveTag );
			}
		}

		/// <summary>
		/// Rows created by SaveNewResponseOrModifyText have only three cells, so the tag cell is
		/// appended rather than overwritten. The tag is then stored on the data object and saved by
		/// DatabaseID.
		/// </summary>
		void OnAddTagg(object sender, EventArgs e)
		{
			TagEditor TagEditor = new TagEditor();
			if (DialogResult.OK == TagEditor.ShowDialog())
			{
				if (m_lvCannedResponses.SelectedItems[ 0 ].SubItems.Count < 4)
				{
					m_lvCannedResponses.SelectedItems[ 0 ].SubItems.Add(TagEditor.crTag);
				}
				else
				{
					m_lvCannedResponses.SelectedItems[ 0 ].SubItems[3].Text	= TagEditor.crTag;
				}

				// update local and database...

				CannedResponseSharedData crData = m_lvCannedResponses.SelectedItems[ 0 ].Tag as CannedResponseSharedData;
				crData.crTag = TagEditor.crTag;
				m_GuiData.ModifyCannedResponseTag(crData.DatabaseID, TagEditor.crTag);
			}
		}

		void OnRemoveTag(object sender, EventArgs e)
		{
			// Only rows that already have a tag cell are cleared; the tag is blanked in the row,
			// the object and the database.
			if (m_lvCannedResponses.SelectedItems[ 0 ].SubItems.Count > 3)
			{
				CannedResponseSharedData crData = m_lvCannedResponses.SelectedItems[ 0 ].Tag as CannedResponseSharedData;

				crData.crTag = "";
				m_lvCannedResponses.SelectedItems[ 0 ].SubItems[3].Text	= "";

				m_GuiData.ModifyCannedResponseTag(crData.DatabaseID, "");
			}
		}

		/// <summary>
		/// Adds or removes one OnSelectedIndexChangedLV subscription. ItemSelectionChanged, wired
		/// in InitializeComponent, is not affected and keeps updating the editor during
		/// programmatic changes.
		/// </summary>
		private void EnableCheckAndSelectHandlers( bool bEnable )
		{
			if ( bEnable )
			{
				m_lvCannedResponses.SelectedIndexChanged						+= new EventHandler( OnSelectedIndexChangedLV );
			}
			else
			{
				m_lvCannedResponses.SelectedIndexChanged						-= new EventHandler( OnSelectedIndexChangedLV );
			}
		}

		/// <summary>
		/// Deletes only after the user answers Yes; No and Cancel leave everything unchanged. The
		/// database delete runs before the row is removed.
		/// </summary>
		private void DeleteCannedResponse( ListViewItem lvi )
		{

			CannedResponseSharedData crSharedData									= lvi.Tag as CannedResponseSharedData;

			string sMsg																= string.Format( "Preparing to delete canned response:\r\n\r\n      {0}\r\n\r\nAre you sure you want to proceed?", crSharedData.Name );
			DialogResult result														= MessageBox.Show( sMsg , "Deleting canned response", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error );
			if ( DialogResult.Yes == result )
			{
				//save to database..
				m_GuiData.DeleteOperatorCannedResponse( crSharedData );


				int nIndex															= lvi.Index;
				EnableCheckAndSelectHandlers( false );
				lvi.Remove();
				EnableCheckAndSelectHandlers( true );
				// After deleting row 0 the new first row is selected, if any remain; otherwise the
				// row above the deleted one, e.g. deleting index 3 selects index 2.
				if ( 0 == nIndex )
				{
					if ( m_lvCannedResponses.Items.Count > 0 )
					{
						//select first item..
						m_lvCannedResponses.Items[ 0 ].Selected		= true;
						m_lvCannedResponses.Items[ 0 ].EnsureVisible();
						m_lvCannedResponses.Items[ 0 ].Focused		= true;
					}
				}
				else
				{
					m_lvCannedResponses.Items[ nIndex-1 ].Selected	= true;
					m_lvCannedResponses.Items[ nIndex-1 ].EnsureVisible();
					m_lvCannedResponses.Items[ nIndex-1 ].Focused	= true;
				}
			}
		}

		/// <summary>
		/// Saves the editor text as a new response, or as new text for the selected response, after
		/// checking its length and that no other row already has the same text.
		/// </summary>
		private void SaveNewResponseOrModifyText()
		{
			ListView lv																= m_lvCannedResponses;

			// The text must be under 1024 characters. At 1030 characters, 7 too many are counted
			// and the last 7 are selected, leaving 1023.
			const int nMaxCRLength													= 1024;
			if ( m_txtResponse.Text.Length >= nMaxCRLength  )
			{
				int nCharactersTooMany												= m_txtResponse.Text.Length - nMaxCRLength + 1;
				//lock the cursor on the textbox...
				m_txtResponse.Focus();
				m_txtResponse.Select( m_txtResponse.Text.Length-nCharactersTooMany, nCharactersTooMany );
				string sMsg;
				// The "n" format adds grouping and two decimals; removing ".00" turns 1,024.00
				// into 1,024 where the decimal separator is a period.
				sMsg													= string.Format( "Canned responses must be less than {0} characters in length.\r\n\r\nThis canned response is {1} characters long. You need to reduce the\r\nsize of the canned response by at least {2} characters.", nMaxCRLength.ToString( "n" ).Replace( ".00", "" ),
					m_txtResponse.Text.Length.ToString( "n" ).Replace( ".00", "" ), nCharactersTooMany.ToString( "n" ).Replace( ".00", "" ) );

				MessageBox.Show( sMsg, "Canned Response length too long", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			if ( m_txtResponse.Text.Length > 0 )
			{
				EnableCheckAndSelectHandlers( false );
				//check the existing list on the left
				ListViewItem lviSelected											= ( m_lvCannedResponses.SelectedItems.Count > 0 ) ? m_lvCannedResponses.SelectedItems[ 0 ] : null;

				ListViewItem lviFound												= null;
				//look for text already being selected...
				foreach( ListViewItem lvi in lv.Items )
				{
					CannedResponseSharedData reference									= lvi.Tag as CannedResponseSharedData;
					// Case-insensitive match against every row's stored text; the first match
					// wins.
					if ( 0 == string.Compare( reference.Text, m_txtResponse.Text, true ) )
					{
						lviFound													= lvi;
						break;								
					}
				}
				
				//check for different items...
				if ( ( null == lviSelected && null != lviFound ) || ( null != lviSelected && null != lviFound && lviSelected != lviFound ) )
				{
					lviFound.Selected												= true;
					lviFound.EnsureVisible();
					lviFound.Focused												= true;
					MessageBox.Show( "This canned response response already exists:\r\n\r\n" + lviFound.SubItems[ 0 ].Text, "Response already exists", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				//if the response is different...that's okay.
				else if ( null == lviSelected || lviSelected != lviFound )
				{
					if ( null != lviSelected && null == lviFound )
					{
						//text change..
						CannedResponseSharedData crOperatorSharedDataClone = lviSelected.Tag as CannedResponseSharedData;
						// For a URL response, UsesHttpProtocol, which may prompt, must accept
						// crData's current Text before the edit is saved.
						if ( ! crOperatorSharedDataClone.IsUrl || UsesHttpProtocol( crOperatorSharedDataClone.Text, true ) )
						{
							m_GuiData.ModifyOperatorCannedResponse( crOperatorSharedDataClone, null, m_txtResponse.Text, crOperatorSharedDataClone.IsUrl ); 
							lviSelected.SubItems[ 2 ].Text							= m_txtResponse.Text;
						}
					}
					else if ( null == lviSelected && null == lviFound )
					{
						//new
						const string sNEW											= "<NEW>";
						// New responses are created under a placeholder name and not as URLs; the
						// name can be changed later by label editing.
						CannedResponseSharedData crOperatorSharedDataClone			= m_GuiData.NewOperatorCannedResponse( sNEW, m_txtResponse.Text, false );

						string [] sCRArray											= new string[3];
						sCRArray[ 0 ]												= crOperatorSharedDataClone.Name;
						sCRArray[ 1 ]												= "";
						sCRArray[ 2 ]												= crOperatorSharedDataClone.Text;
						ListViewItem lviNewItem										= new ListViewItem( sCRArray );
						lviNewItem.Tag												= crOperatorSharedDataClone;
						lviNewItem.ForeColor										= crOperatorSharedDataClone.IsUrl ? Color.Blue : SystemColors.WindowText;
						lv.Items.Add( lviNewItem );
						lviNewItem.Selected											= true;
					}
					else
					{
						//old
						return;
					}
				}
				// Resubscribes the selection handler, then enables Delete only while a row is
				// selected.
				EnableCheckAndSelectHandlers( true );
				m_btnDelete.Enabled					= ( m_lvCannedResponses.SelectedItems.Count > 0 ) ? true : false;

			}
		} //end SaveNewResponseOrModifyText()

		#endregion Form Event Handlers

		/// <summary>
		/// Standard raise pattern; the null check skips the call when nobody listens.
		/// </summary>
		protected virtual void OnReturnSelectedResponse( ReturnSelectedResponseEventArgs e )
		{
			if ( null != ReturnSelectedResponse )
			{
				ReturnSelectedResponse( this, e );
			}
		} //end OnReturnResponse()

		/// <summary>
		/// Wired in InitializeComponent, so it fires on every selection change, including
		/// programmatic ones made while the SelectedIndexChanged subscription is removed.
		/// </summary>
		private void m_lvCannedResponses_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			try
			{
				SelectedIndexChanged( m_lvCannedResponses );
			}
			catch( Exception ex )
			{
				EnableCheckAndSelectHandlers( true );
				Diag.Trace.WriteLine( ex.ToString() );
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container, which owns the context menu
			// strip.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CannedResponseControl));
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.m_lblText = new DevExpress.XtraEditors.LabelControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.m_picMoveResponseUp = new DevExpress.XtraEditors.SimpleButton();
			this.m_picMoveResponseDown = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnSelectResponse = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnDelete = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnSaveResponse = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnNewResponse = new DevExpress.XtraEditors.SimpleButton();
			this.m_txtResponse = new DevExpress.XtraEditors.MemoEdit();
			this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
			this.m_lvCannedResponses = new System.Windows.Forms.ListView();
			this.m_CannedRespCTX = new System.Windows.Forms.ContextMenuStrip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_txtResponse.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.m_lblText);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(547, 24);
			this.panelControl1.TabIndex = 0;
			this.panelControl1.Text = "panelControl1";
			// 
			// m_lblText
			// 
			this.m_lblText.Location = new System.Drawing.Point(5, 5);
			this.m_lblText.Name = "m_lblText";
			this.m_lblText.Size = new System.Drawing.Size(92, 13);
			this.m_lblText.TabIndex = 0;
			this.m_lblText.Text = "Canned Responses";
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.m_picMoveResponseUp);
			this.panelControl2.Controls.Add(this.m_picMoveResponseDown);
			this.panelControl2.Controls.Add(this.m_btnSelectResponse);
			this.panelControl2.Controls.Add(this.m_btnDelete);
			this.panelControl2.Controls.Add(this.m_btnSaveResponse);
			this.panelControl2.Controls.Add(this.m_btnNewResponse);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl2.Location = new System.Drawing.Point(470, 24);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(77, 284);
			this.panelControl2.TabIndex = 1;
			this.panelControl2.Text = "panelControl2";
			// 
			// m_picMoveResponseUp
			// 
			this.m_picMoveResponseUp.Appearance.Options.UseTextOptions = true;
			this.m_picMoveResponseUp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.m_picMoveResponseUp.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_picMoveResponseUp.Image = ((System.Drawing.Image)(resources.GetObject("m_picMoveResponseUp.Image")));
			this.m_picMoveResponseUp.ImageAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.m_picMoveResponseUp.Location = new System.Drawing.Point(2, 186);
			this.m_picMoveResponseUp.Name = "m_picMoveResponseUp";
			this.m_picMoveResponseUp.Size = new System.Drawing.Size(73, 32);
			this.m_picMoveResponseUp.TabIndex = 5;
			this.m_picMoveResponseUp.Text = "Move Up";
			this.m_picMoveResponseUp.Click += new System.EventHandler(this.OnMoveCannedResponseUp);
			// 
			// m_picMoveResponseDown
			// 
			this.m_picMoveResponseDown.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_picMoveResponseDown.Image = ((System.Drawing.Image)(resources.GetObject("m_picMoveResponseDown.Image")));
			this.m_picMoveResponseDown.ImageAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.m_picMoveResponseDown.Location = new System.Drawing.Point(2, 218);
			this.m_picMoveResponseDown.Name = "m_picMoveResponseDown";
			this.m_picMoveResponseDown.Size = new System.Drawing.Size(73, 32);
			this.m_picMoveResponseDown.TabIndex = 4;
			this.m_picMoveResponseDown.Text = "Move Down";
			this.m_picMoveResponseDown.Click += new System.EventHandler(this.OnMoveCannedResponseDown);
			// 
			// m_btnSelectResponse
			// 
			this.m_btnSelectResponse.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_btnSelectResponse.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSelectResponse.Image")));
			this.m_btnSelectResponse.Location = new System.Drawing.Point(2, 250);
			this.m_btnSelectResponse.Name = "m_btnSelectResponse";
			this.m_btnSelectResponse.Size = new System.Drawing.Size(73, 32);
			this.m_btnSelectResponse.TabIndex = 3;
			this.m_btnSelectResponse.Text = "Select";
			this.m_btnSelectResponse.Click += new System.EventHandler(this.OnSelectResponse);
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("m_btnDelete.Image")));
			this.m_btnDelete.Location = new System.Drawing.Point(2, 66);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(73, 32);
			this.m_btnDelete.TabIndex = 2;
			this.m_btnDelete.Text = "Delete";
			this.m_btnDelete.Click += new System.EventHandler(this.OnDeleteCannedResponse);
			// 
			// m_btnSaveResponse
			// 
			this.m_btnSaveResponse.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_btnSaveResponse.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSaveResponse.Image")));
			this.m_btnSaveResponse.Location = new System.Drawing.Point(2, 34);
			this.m_btnSaveResponse.Name = "m_btnSaveResponse";
			this.m_btnSaveResponse.Size = new System.Drawing.Size(73, 32);
			this.m_btnSaveResponse.TabIndex = 1;
			this.m_btnSaveResponse.Text = "Save";
			this.m_btnSaveResponse.Click += new System.EventHandler(this.OnSaveResponse);
			// 
			// m_btnNewResponse
			// 
			this.m_btnNewResponse.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_btnNewResponse.Image = ((System.Drawing.Image)(resources.GetObject("m_btnNewResponse.Image")));
			this.m_btnNewResponse.Location = new System.Drawing.Point(2, 2);
			this.m_btnNewResponse.Name = "m_btnNewResponse";
			this.m_btnNewResponse.Size = new System.Drawing.Size(73, 32);
			this.m_btnNewResponse.TabIndex = 0;
			this.m_btnNewResponse.Text = "New";
			this.m_btnNewResponse.Click += new System.EventHandler(this.OnNewCannedResponse);
			// 
			// m_txtResponse
			// 
			this.m_txtResponse.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_txtResponse.Location = new System.Drawing.Point(0, 24);
			this.m_txtResponse.Name = "m_txtResponse";
			this.m_txtResponse.Size = new System.Drawing.Size(470, 127);
			this.m_txtResponse.TabIndex = 2;
			this.m_txtResponse.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// splitterControl1
			// 
			this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterControl1.Location = new System.Drawing.Point(0, 151);
			this.splitterControl1.Name = "splitterControl1";
			this.splitterControl1.Size = new System.Drawing.Size(470, 6);
			this.splitterControl1.TabIndex = 3;
			this.splitterControl1.TabStop = false;
			// 
			// m_lvCannedResponses
			// 
			this.m_lvCannedResponses.ContextMenuStrip = this.m_CannedRespCTX;
			this.m_lvCannedResponses.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvCannedResponses.FullRowSelect = true;
			this.m_lvCannedResponses.HideSelection = false;
			this.m_lvCannedResponses.LabelEdit = true;
			this.m_lvCannedResponses.Location = new System.Drawing.Point(0, 157);
			this.m_lvCannedResponses.MultiSelect = false;
			this.m_lvCannedResponses.Name = "m_lvCannedResponses";
			this.m_lvCannedResponses.Size = new System.Drawing.Size(470, 151);
			this.m_lvCannedResponses.TabIndex = 4;
			this.m_lvCannedResponses.UseCompatibleStateImageBehavior = false;
			this.m_lvCannedResponses.View = System.Windows.Forms.View.Details;
			this.m_lvCannedResponses.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.m_lvCannedResponses_ItemSelectionChanged);
			this.m_lvCannedResponses.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.OnAfterLabelEditLV);
			// 
			// m_CannedRespCTX
			// 
			this.m_CannedRespCTX.Name = "m_CannedRespCTX";
			this.m_CannedRespCTX.Size = new System.Drawing.Size(61, 4);
			// 
			// CannedResponseControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lvCannedResponses);
			this.Controls.Add(this.splitterControl1);
			this.Controls.Add(this.m_txtResponse);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.panelControl1);
			this.Name = "CannedResponseControl";
			this.Size = new System.Drawing.Size(547, 308);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_txtResponse.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


	}
}

/*
 * Holds MainForm's delegate types, interop declarations and enums, plus two event handlers.
 * OnEditRules opens the rules dialog modally over the form, and the grid handler replaces a cell's
 * editor with a hyperlink editor when the cell text starts with a web scheme. The delegate types
 * give signatures for handlers taking each kind of shared data: website, operator, availability,
 * chat, visitor, segment, IM segment, account, canned response, chat request, call queue, session
 * and page. Sounds wraps the winmm PlaySound call, and INTERNET_CACHE_ENTRY_INFOA declares a
 * WinINet cache entry layout. SightMaxNotifications enumerates operator notifications and gives
 * several of them second names that share the same value.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Messaging;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.ServiceModel; 
using System.Runtime.InteropServices.ComTypes;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraPivotGrid;

using C1.Win.C1Report;
using C1.Win.C1FlexGrid;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;


using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Website;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.Agent.Visitor;

using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Rules;


using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace FenvaLio.SightMax.OperatorGUIv3
{
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm 
	{
	    #region Event Handlers

	    /// <summary>
	    /// Passes the form's m_GuiData to the dialog; ShowDialog with this as owner blocks until
	    /// the dialog closes.
	    /// </summary>
	    private void OnEditRules(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
	        RulesDlg rulesDlg = new RulesDlg(m_GuiData);
	        rulesDlg.ShowDialog(this);
	    }

        
        void m_pageDetailsGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            string sValue = "";
            // DevExpress uses negative row handles for non-data rows such as group rows, which
            // have no cell value to inspect.
            if (e.RowHandle < 0)
                return;
            try
            {
                GridView view = sender as GridView;
                // A null cell value makes ToString throw; the catch below traces it and the cell
                // keeps its default editor.
                sValue = view.GetRowCellValue(e.RowHandle, e.Column).ToString();
                if (sValue.ToLower().StartsWith("http://") ||
                    sValue.ToLower().StartsWith("https://"))
                {
                    // Only matching cells get the hyperlink editor; every other cell keeps its
                    // default editor.
                    e.RepositoryItem = this.repositoryItemHyperLinkEdit1;
                }
            }
            catch (Exception ee)
            {
                Trace.WriteLine(ee.ToString());
            }
        }
	    #endregion


        #region Sounds
        class Sounds
        {
            /// <summary>
            /// Platform call into winmm's PlaySound; the flags decide whether szSound is read as a
            /// file name, an alias or a resource.
            /// </summary>
            [DllImport("winmm.dll")]
            public static extern long PlaySound(String szSound, IntPtr hMod, PlaySoundFlags flags);

            // Define the flags that can be passed in
            [Flags]
            public enum PlaySoundFlags : int
            {
                SND_SYNC = 0x0000,      // Synchronous play
                SND_ASYNC = 0x0001,     // Asynchronous play
                SND_NODEFAULT = 0x0002, // No default fallback
                SND_MEMORY = 0x0004,    // Play from memory
                SND_LOOP = 0x0008,      // Loop player - must also specify ASYNC
                SND_NOSTOP = 0x0010,    // Do not stop other wave sounds
                SND_NOWAIT = 0x00002000,// If busy, return immediately (does not play sound)
                SND_ALIAS = 0x00010000, // Passed string is an alias
                /// <summary>
                /// This value includes the SND_ALIAS bit 0x00010000, so a flags test for SND_ALIAS
                /// is also true when SND_ALIAS_ID is set.
                /// </summary>
                SND_ALIAS_ID = 0x00110000, // (not supported in Windows NT) Alias is a predefined ID
                SND_FILENAME = 0x00020000, // Passed string is a filename
                /// <summary>
                /// This value includes the SND_MEMORY bit 0x0004, so a SND_MEMORY test is also true
                /// for SND_RESOURCE.
                /// </summary>
                SND_RESOURCE = 0x00040004,
            };
        }
        #endregion



        /// <summary>
        /// Returns the segment that was created, and carries both the private flag and the
        /// translation choice with the text.
        /// </summary>
        private delegate ChatSegmentSharedData SendSegAsyc( GuiChat chat, string sSegment, bool bPrivate, bool translate, SegmentTranslatedType translateTo ); 

        
        #region IMClientEventHandlers

		
		#endregion
		

		#region Trended chat functions
		#endregion

		#region OperatorGui methods and handlers

		private delegate void LoginDelegate();
		/// <summary>
		/// Unlike LoginDelegate, this returns a bool result to its caller.
		/// </summary>
		private delegate bool LogoutDelegate();

		#endregion


		#region New Central Message Handlers


			#region NewWebsiteDataDelegate
			
		private delegate void NewWebsiteDataDelegate(WebsiteSharedData dataNew);
		
			#endregion

			#region NewOperatorAgentData


		private delegate void NewOperatorAgentDataDelegate(OperatorAgentSharedData dataNew);
		#endregion

		#region NewOperatorAgentAvailability

		private delegate void OperatorAgentAvailabilityChangedDelegate(OperatorAgentAvailabilityChangedSharedData dataNew);
		#endregion

		#region NewChatData

		private delegate void NewChatDataDelegate( ChatSharedData dataNew );
		
		
		#endregion

			#region NewVisitorAgentData

		
		private delegate void NewVisitorAgentDataDelegate( VisitorAgentSharedData dataNew );
		

			#endregion

			#region NewChatSegmentsData
		
		
		/// <summary>
		/// Carries a login flag alongside the segment itself.
		/// </summary>
		private delegate void NewChatSegmentsDataDelegate( ChatSegmentSharedData segment, bool bLoggingIn );
		

			#endregion

		#region New IM Segments

		
		private delegate void NewIMSegmentsDataDelegate( IMSegmentSharedData segment );
		#endregion

			#region NewAccountData

		
		private delegate void NewAccountDataDelegate( AccountSharedData dataNew );
		

			#endregion
        #region NewCannedResponseData
        private delegate void NewAccountCannedResponseDataDelegate( CannedResponseSharedData newResponseData );
        #endregion

		#region NewChatRequestData
		

		private delegate void NewChatRequestDataDelegate( ChatRequestSharedData dataNew );
		

		#endregion

		#region NewCallQueueData
		private delegate void NewCallQueueDataDelegate( CallQueueSharedData dataNew );

		#endregion

		#region NewVisitorAgentSessionData

		private delegate void NewVisitorAgentSessionDataDelegate( VisitorAgentSessionSharedData dataNew );
		

		#endregion

			#region NewVisitorAgentPageData



		private delegate void NewVisitorAgentPageDataDelegate( PageSharedData dataNew );
		
         #endregion

                #endregion

        #region ExitProgram() and shutdown handler


        

        #endregion

		#region  Sound methods and Event Handlers

		/// <summary>
		/// The notification kind is passed together with an untyped object array.
		/// </summary>
		private delegate void delPlayOurSound(SightMaxNotifications notification, object[] myobject);


		/// <summary>
		/// A default SoundFiles has every path null; each field holds one sound path as a string.
		/// </summary>
		struct SoundFiles
		{
			public string NewChatRequest;
			public string ChatRequestAccepted;
			public string ChatEnded;
			public string NewVisitor;
			public string ChatSegment;
			public string JoinChat;
			public string JoinChatAsCoach;
			public string OperatorIM;
			public string ChatTransferRequest;
			public string ChatTransferAccept;
			public string ChatTransferRejected;
			public string ChatTransferWithdraw;
			public string OperatorStatus;
			public string OperatorLeftChat;
			public string CallQueueStatus;
			public string SystemMessage;
			public string OperatorAlert;
		};

		#endregion


		#region Server Status Display updated

		/// <summary>
		/// None is the last value, 4.
		/// </summary>
		private enum ServerStatusBarIcons
		{
			Disconnected,
			Connected,
			Connecting1,
			Connecting2,
			None
		}
		#endregion


		#region StatusBarPanels
		/// <summary>
		/// The values run 0, 1, 2 in declaration order.
		/// </summary>
		private enum StatusBarPanels
		{
			GuiOperator = 0,
			Server,
			Chats,
		}
		#endregion




        #region GuiData Events

        /// <summary>
        /// Carries the GuiData timeout event args unchanged.
        /// </summary>
        private delegate void ServerSyncTimeoutDelegate(GuiData.ServerSyncTimeoutEventArgs e);
        private delegate void ServerDisconnectedDelegate(GuiData.ReasonForDisconnect reason);
        #endregion
		
		#region MonitoringFormsClosed()
		#endregion



		#region OperatorActionsInLiveChatTree

		#endregion
	
		#region IMEvents





					




			#region OperatorStatusChangingSoException
		#endregion

		#region OperatorAgentStatusChangedEventArgs
		#endregion

		#region GuestTreeViewEvents

		#region SortingChatNodes
		#endregion

        #endregion

		#endregion

		#region DisplayMethods

		private delegate void LockGUITreeViews( bool lockit /*also locks dropdownlists*/ );


		#endregion

		#region ProcessReports

		public delegate void ProcessReports();

		#endregion


		#region SightMaxNotifications
		/// <summary>
		/// Values count up from 0, for example ChatRequestEndedBeforeAnswer is 12; the aliases
		/// below reuse existing values, so a switch cannot contain both a name and its alias as
		/// separate cases.
		/// </summary>
		internal enum SightMaxNotifications
		{
			ChatRequestAccepted,
			NewChatRequest,
			Ringback,
			NewVisitor,
			ChatSegment,
			JoinChat,
			JoinChatAsCoach,
			RequestTransfer,
			AcceptTransfer,
			RejectTransfer,
			WithdrawTransfer,
			OperatorLeftChat,
			ChatRequestEndedBeforeAnswer,
			ChatEnded,
			OperatorLogsIn,
			OperatorIM,
			NotSignedIntoQueues,
			OperatorAvailabilityChange,
			OperatorLogsOut,
			OperatorCallQueueSignInStatus,
			CallQueueStatus,
			SystemMessage,
			AlertOperator,
			WaitingChatEnded = ChatRequestEndedBeforeAnswer,
			NewIMInitiated = OperatorIM,
			/// <summary>
			/// OperatorChatLimitReached and CallQueueSignIn both equal
			/// OperatorCallQueueSignInStatus, so a value alone cannot tell these three apart.
			/// </summary>
			OperatorChatLimitReached = OperatorCallQueueSignInStatus,
			CallQueueStateChange = CallQueueStatus,
			CallQueueSignIn = OperatorCallQueueSignInStatus,
			NewWebsiteSessionAppeared = NewVisitor
		};
		#endregion

		#region NotifyOperator methods

		#region Chat Requests and Visitros


		
		/// <summary>
		/// The trailing tags are a params array; when this delegate is passed to Control.Invoke
		/// with an argument array, tags must be supplied as one object[] element.
		/// </summary>
		private delegate void NotifyOperatorDelegate(SightMaxNotifications notification, string sTitle, string sMsg, bool bCenterMsg, int nTimeToShowFor, params object[] tags);

        #endregion

		#endregion




        #region MonitoringFormsEventHandlers
        #endregion

        #region Chat Monitoring Methods
        #endregion



		#region delAddChatSegmentToViews methods and delegate

		/// <summary>
		/// Delegate and method to allow updating the GUI Thread from OtherThreads
		/// </summary>
		private delegate void delAddChatSegmentToViews( GuiChat chat, ChatSegmentSharedData segment );
		

		#endregion




		#region UpdatChatREquest and count displays
		
		private delegate void UpdatChatREquestAndCountDisplaysDelegate();

		#endregion

		#region VirtualEarth Delegate
		public delegate void VirtualEarthDelegate();
		#endregion

		#region Check for Shut Down
		/// <summary>
		/// Explicit offsets give an 80-byte layout with 4-byte pointer fields, matching the ANSI
		/// WinINet cache entry structure.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Size = 80)]
		public struct INTERNET_CACHE_ENTRY_INFOA
		{
			[FieldOffset(0)]
			public uint dwStructSize; // version specifier for entry info structure
			[FieldOffset(4)]
			public IntPtr lpszSourceUrlName; // name of the source Url
			[FieldOffset(8)]
			public IntPtr lpszLocalFileName; // name of the local file
			[FieldOffset(12)]
			public uint CacheEntryType; // cache entry type
			[FieldOffset(16)]
			public uint dwUseCount; // count of times entry has been used
			[FieldOffset(20)]
			public uint dwHitRate; // count of hits to the cache
			[FieldOffset(24)]
			public uint dwSizeLow; // low part of the file size
			[FieldOffset(28)]
			public uint dwSizeHigh; // high part of the file size
			[FieldOffset(32)]
			public System.Runtime.InteropServices.ComTypes.FILETIME LastModifiedTime; // last modified time
			[FieldOffset(40)]
			public System.Runtime.InteropServices.ComTypes.FILETIME ExpireTime; // expire time
			[FieldOffset(48)]
			public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime; // last accessed time
			[FieldOffset(56)]
			public System.Runtime.InteropServices.ComTypes.FILETIME LastSyncTime; // last time source was checked
			[FieldOffset(64)]
			public IntPtr lpHeaderInfo; // response header info
			[FieldOffset(68)]
			public uint dwHeaderInfoSize; // size of response header
			[FieldOffset(72)]
			public IntPtr lpszFileExtension; // file extension of source Url
			/// <summary>
			/// dwReserved and dwExemptDelta share offset 76 as a union, so writing either one
			/// changes the other.
			/// </summary>
			[FieldOffset(76)]
			public uint dwReserved;
			[FieldOffset(76)]
			public uint dwExemptDelta;
		}
		#endregion



		/// <summary>
		/// Takes the whole visitor session rather than a single chat.
		/// </summary>
		private delegate void GetChatHistoryDelegate( GuiVisitorAgentSession session );

	}
}

/*
 * Holds the main operator window's native imports, its layout and Win32 constants, the
 * designer-created controls (ribbon, dock panels, grids, tree views, popup menus, tray icon) and
 * the form's runtime state, and ends the form's life through an overridden Dispose. The wininet
 * imports and cache constants together cover setting cookies and enumerating and deleting URL
 * cache groups and entries. Dispose ties the pieces together at shutdown: it reads m_bInitialized
 * and m_ReasonForClose, asks Logout first, and only then releases components, stops m_GuiTimer and
 * saves m_Options.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Spell;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Scrolling;
using DevExpress.XtraExport;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Drawing;
using DevExpress.XtraGrid.Views.Layout.Handler;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using Microsoft.Win32;
using FenvaLio.SightMax.Data.SearchEngine;
using FenvaLio.SightMax.OperatorGUIv3.About;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Reports;
using FenvaLio.SightMax.OperatorGUIv3.Rules;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using Telerik.WinControls.UI;

namespace FenvaLio.SightMax.OperatorGUIv3
{
	public partial class MainForm : RibbonForm
	{
		/// <summary>
		/// These three entry points come from a native library found by file name alone. P/Invoke
		/// loads it on the first call, so a missing DLL raises DllNotFoundException at that call
		/// rather than when the form loads. None of the three takes arguments, and each returns
		/// int.
		/// </summary>
		[DllImport(@"UserActivityHook.dll")]
		internal static extern int
			StartIdleTracking();

		[DllImport(@"UserActivityHook.dll")]
		internal static extern int
			StopIdleTracking();

		[DllImport(@"UserActivityHook.dll")]
		internal static extern int
			SecondsSinceLastUserAction();

		/// <summary>
		/// Writes into the WinINet cookie store, which is the same store the form's WebBrowser
		/// controls read from.
		/// </summary>
		[DllImport("wininet.dll")]
		public static extern bool InternetSetCookie(string sURL, string sCookieName, string sCookieData);

		/// <summary>
		/// With bInvert true, each call flips the caption once between its active and inactive
		/// look, so a lasting flash needs repeated calls. Unlike the wininet imports, this one is
		/// private.
		/// </summary>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		private static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

		/// <summary>
		/// Group enumeration works as a sequence: FindFirstUrlCacheGroup returns a search handle
		/// and writes the first group id into lpGroupId, FindNextUrlCacheGroup advances that
		/// handle, and DeleteUrlCacheGroup removes one id. Because SetLastError is true, the end of
		/// the list can be read through Marshal.GetLastWin32Error as ERROR_NO_MORE_ITEMS.
		/// </summary>
		[DllImport("wininet", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr FindFirstUrlCacheGroup(int dwFlags, int dwFilter, IntPtr lpSearchCondition, int dwSearchCondition, ref long lpGroupId, IntPtr lpReserved);

		[DllImport("wininet", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool FindNextUrlCacheGroup(IntPtr hFind, ref long lpGroupId, IntPtr lpReserved);

		[DllImport("wininet", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool DeleteUrlCacheGroup(long GroupId, int dwFlags, IntPtr lpReserved);

		/// <summary>
		/// These bind explicitly to the ANSI exports. The caller supplies an unmanaged buffer and
		/// its size, and the size goes by ref because WinINet writes back the size it needs when
		/// the buffer is too small. The usual pattern is to call once, allocate that many bytes,
		/// then call again.
		/// </summary>
		[DllImport("wininet", EntryPoint = "FindFirstUrlCacheEntryA", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr FindFirstUrlCacheEntry([MarshalAs(UnmanagedType.LPTStr)] string lpszUrlSearchPattern, IntPtr lpFirstCacheEntryInfo, ref int lpdwFirstCacheEntryInfoBufferSize);

		[DllImport("wininet", EntryPoint = "FindNextUrlCacheEntryA", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool FindNextUrlCacheEntry(IntPtr hFind, IntPtr lpNextCacheEntryInfo, ref int lpdwNextCacheEntryInfoBufferSize);

		/// <summary>
		/// Takes the URL as a raw pointer rather than a string, so the caller must pass the address
		/// of a null-terminated ANSI string held in native memory.
		/// </summary>
		[DllImport("wininet", EntryPoint = "DeleteUrlCacheEntryA", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool DeleteUrlCacheEntry(IntPtr lpszUrlName);

		private const int
			V_SCROLLBAR_MARGIN = 18,
			H_SCROLLBAR_MARGIN = 40;

		private const string CONFIG_FILE = @"OperatorGui.Custom.config";

		#region Site Tree View Layout Constants

		//Site layout consts.
		private const int ALL_SITES_NODE_INDEX = 1;

		private const string SITES_TV_TOP_NODE = "All Sites";

		/// <summary>
		/// Ten consecutive values from 0 through 9, one for each named visitor attribute. Each
		/// value is distinct, so adding an entry means taking the next free number, 10.
		/// </summary>
		private const int
			S_SITE_NAME     = 0,
			S_HOST_NAME     = 1,
			S_BROWSER       = 2,
			S_CURRENT_CHAT  = 3,
			S_CURRENT_TARGET = 4,
			S_NUM_PAGES     = 5,
			S_NUM_PREV_CHATS = 6,
			S_TIME_ON_SITE  = 7,
			S_NUM_PREV_VISITS = 8,
			S_PendingSegs	 = 9;

		/// <summary>
		/// Each prefix ends in a colon and a space, so text can be appended directly after it.
		/// </summary>
		private const string
			S_sInviting       = @"Inviting: ",
			S_sInviteAccepted = @"IAccepted: ",
			S_sInviteDeclined = @"IDeclined: ",
			S_sInviteBanned   = @"Banned: ";
		#endregion

		#region Chat Tree View Layout Constants
		private const string S_MyChatsNodeText = @"My Chats";
		#endregion

		#region Rule Editor Constants
		private const string
			S_sRule = @"Rule:";
		#endregion

		#region CacheGroup
		/// <summary>
		/// These are standard Win32 values. WM_SYSCOMMAND is 274 (0x112), and SC_CLOSE is the
		/// command it carries when close is chosen from the system menu, the caption button or
		/// Alt+F4. WM_DESTROY is 2.
		/// </summary>
		private const int WM_DESTROY = 2;
		private const int SC_CLOSE = 0xF060;
		private const int WM_SYSCOMMAND = 274;
		/// <summary>
		/// CACHEGROUP_SEARCH_ALL is the dwFilter for FindFirstUrlCacheGroup that matches every
		/// group.
		/// </summary>
		private const int CACHEGROUP_SEARCH_ALL = 0;
		/// <summary>
		/// When passed to DeleteUrlCacheGroup, this flag removes the group's cached URLs along with
		/// the group itself.
		/// </summary>
		private const int CACHEGROUP_FLAG_FLUSHURL_ONDELETE = 2;
		/// <summary>
		/// These are GetLastError codes the wininet enumerations report. 259 means there is no
		/// further group or entry.
		/// </summary>
		private const int ERROR_FILE_NOT_FOUND = 2;
		private const int ERROR_NO_MORE_ITEMS = 259;
		#endregion

		/// <summary>
		/// Holds the designer-created components. Dispose releases it only when disposing is true.
		/// </summary>
		private IContainer components;

		#region Main Form Fields
		private DefaultLookAndFeel defaultLookAndFeel1;

		private RibbonControl ribbonControl1;

		private RibbonPage m_SettingsPage;

		private RibbonPageGroup ribbonPageGroup1;

		private DockManager dockManager1;

		private DockPanel m_PageDetails;

		private ControlContainer dockPanel2_Container;

		private DockPanel panelContainer1;

		private DockPanel m_SiteDockPanel;

		private ControlContainer dockPanel3_Container;

		private DockPanel m_OperatorDockPanel;

		private ControlContainer dockPanel1_Container;

		private DockPanel panelContainer2;

		private DockPanel m_ChatDockItemContainerItem;

		private ControlContainer dockPanel4_Container;

		private DockPanel m_GeoLocationDockPanel;

		private ControlContainer dockPanel6_Container;

		private DockPanel m_ChatDockPanel;

		private ControlContainer dockPanel5_Container;

		private DockPanel m_CannedRespPanel;

		private ControlContainer dockPanel7_Container;

		private DockPanel m_VirtualEarthPanel;

		private ControlContainer dockPanel8_Container;

		private DockPanel m_CoBrowsePanel;

		private ControlContainer dockPanel9_Container;

		private DockPanel m_ChatHistoryPanel;

        private ControlContainer dockPanel10_Container;

		private GridControl m_lvSessions;

		private GridView m_VisitorGridView;

		private BarButtonItem m_OptionsBI;

		private BarButtonItem m_ChangePasswordBI;

		private BarButtonItem m_ChatHistoryBI;

		private RibbonPageGroup ribbonPageGroup3;

		private RibbonPage m_HomePage;

		private RibbonPageGroup ribbonPageGroup2;

		private BarButtonItem m_ReportsButtonItem;

		private BarButtonItem barButtonItem5;

		private BarButtonItem m_AppButtinItem;

		private RibbonPageGroup ribbonPageGroup4;

		private BarButtonItem m_ChatSurveysButtonItems;

		private RibbonPageGroup ribbonPageGroup5;

		private BarButtonItem m_InviteVisitorButton;

		private BarButtonItem m_BanVisitorButton;

		private BarButtonItem m_ReleaseBanButton;

		private BarButtonItem m_CannedResponsBI;

		private BarButtonItem m_miManageCannedResponses;

		private BarButtonItem m_btnJoinChatTB;

		private BarButtonItem m_btnJoinChatAsCoachTB;

		private BarButtonItem m_btnTransferChatTB;

		private BarButtonItem m_btnEndChatTB;

		private RibbonPageGroup ribbonPageGroup6;

		private RibbonPageGroup ribbonPageGroup7;

		private ImageCollection m_32ImageCollection;

		private BarButtonItem m_HideButtonItem;

		private PopupMenu m_DDMHideSightMax;

		private PopupMenu m_DDMWindow;

		private BarButtonItem m_ShowHideSiteList;

		private BarButtonItem m_ShowHideOperators;

		private BarButtonItem m_ShowHideChatList;

		private BarButtonItem m_ShowHideGeoLocation;

		private BarButtonItem m_ShowHideChat;

		private BarButtonItem m_ShowHidePageDetails;

		private BarButtonItem m_ShowHideVirtualEarth;

		private BarButtonItem m_ShowHideCoBrowse;

		private BarButtonItem m_ShowHideChatHistory;

		private ImageCollection m_16ImageCollection;

		private GridControl grdCntlVisitorInfo;

		private GridView grdViewVisitorInfo;

		private GridControl m_PageDetailsGrid;

		private GridView m_pageDetailsGridView;

		private WebBrowser VirtualEarthBrowser;

		private WebBrowser m_CoBrowser;

		private WebBrowser m_ChatHistory;

		private PopupMenu m_DDMCannedRes;

		private PopupMenu m_DDMTransfer;

		private BarSubItem barSubItem1;

		private BarButtonItem barButtonItem2;

		private BarButtonItem m_miServerConnection;

		private BarSubItem barSubItem2;

		private BarButtonItem barButtonItem4;

		private BarButtonItem barButtonItem6;

		private BarButtonItem barButtonItem8;

		private PanelControl panelControl1;

		private SimpleButton m_btnNextChat;

		private SimpleButton m_btnPrevChat;

		private SimpleButton m_btnAcceptNextChat;

		private SimpleButton m_btnRespondToSegment;

		private BarSubItem m_miAccountCannedResponses;

		private BarSubItem m_miOperatorCannedResponses;

		private PopupMenu m_ChatOptionsCTX;

		private PopupMenu m_SpecificChatbtnCTX;

		private PopupMenu m_RespondCTX;

		private PopupMenu m_OperatorTreeCTX;

		private PopupMenu m_DDMSurveys;

		private NotifyIcon m_SysTrayIcon;

		private ContextMenuStrip m_ctxSysTray;

		private ToolStripMenuItem m_miAboutAppFromSysTray;

		private ToolStripMenuItem m_miHideAppFromSysTray;

		private ToolStripMenuItem m_miShowAppFromSysTray;

		private ToolStripMenuItem m_miExitAppFromSysTray;

		private BarButtonItem m_btnAcceptNextChatTB;

		private RibbonGalleryBarItem rgbiSkins;

		private GridControl m_CannedRespGrid;

		private GridView m_CannedRespView;

		private TextBox m_typeNfill;

		private ApplicationMenu m_MainAppMenu;

		private RibbonGalleryBarItem windowsGallery;

		private GalleryDropDown m_WindowsGalleryDD;

		private BarButtonItem m_TextInviteBtn;

		private RadTreeView m_tvChats;

		private RadTreeView m_tvOperators;

		private RibbonPageGroup ribbonPageGroup8;

		private BarButtonItem m_ChatsFilterBI;

		private BarCheckItem m_filterOnlineOpsCB;

		private BarCheckItem m_filterAvailOpsCB;

		private PopupMenu m_DDMChatsFilter;

		private BarCheckItem m_ShowOnlyMyChatsCB;

		private BarCheckItem m_ShowAllChatsCB;

		private BarButtonItem m_filterOperatorsBI;

		private PopupMenu m_DDMFilterOperators;

		private BarButtonItem m_changeOpStatusBI;

		private PopupMenu m_DDMStatus;

		private BarCheckItem m_OpStatusOnlineBC;

		private BarCheckItem m_OpStatusAwayBC;

		private BarCheckItem m_OpStatusBack5BC;

		private BarCheckItem m_OpStatusLunchBC;

		private BarButtonGroup barButtonGroup1;

		private BarStaticItem m_ChatStatReq;

		private RibbonStatusBar ribbonStatusBar1;

		private BarStaticItem m_VisitorStatTB;

		private BarButtonGroup barButtonGroup2;

		private BarStaticItem m_ChatStatTotal;

		private BarButtonGroup barButtonGroup3;

		private BarStaticItem m_ChatStatMine;

		private BarButtonGroup barButtonGroup4;

		private BarButtonGroup barButtonGroup5;

		private BarStaticItem m_VisitorStatFiltered;

		private RadTreeView m_tvSites;

		private SplitterControl splitterControl1;

		private DockPanel m_myChatsDP;

		private ControlContainer controlContainer1;

		private GridControl m_filteredChatGC;

		private GridView m_filteredChatsGV;

		private GridColumn m_filterdGVColSite;

		private GridColumn m_filteredGVColQueue;

		private GridColumn m_filteredGVColChatState;

		private GridControl m_MyChatsGC;

		private GridView m_myChatsGV;

		private GridColumn m_myChatGVSiteCol;

		private GridColumn m_myChatGVQueueCol;

		private GridColumn m_myChatGVStateCol;

		private GridColumn m_myChatsGVNameCol;

		private GridColumn m_filteredGVColName;
		private ToolTipController toolTipController1;
		private LayoutViewCard layoutViewCard2;
		private LayoutViewCard layoutViewCard1;
		private GridColumn gridColumn1;
		private GridColumn gridColumn12;
		private GridColumn gridColumn13;
		private GridColumn gridColumn14;
		private GridColumn gridColumn15;
		private GridColumn gridColumn16;
		private GridColumn gridColumn17;
		private GridColumn gridColumn18;
		private GridColumn gridColumn19;
		private GridColumn gridColumn20;

		private System.Windows.Forms.Timer m_spoolTimer;
		private BarButtonItem m_EditRulesBtn;
		private GridViewMenu m_ctxSessionLV;
		#endregion

		private XDataTable m_SessionsDT;
		private FormWindowState previousState;

		private System.Drawing.Point m_MouseLocation;

		/// <summary>
		/// Dispose stops this timer only inside the disposing branch, and only when components is
		/// non-null.
		/// </summary>
		private System.Windows.Forms.Timer m_GuiTimer;
		private GuiOptions m_Options;
		/// <summary>
		/// Stays false until initialization completes. While it is false, Dispose skips Logout and
		/// does not save m_Options.
		/// </summary>
		private bool m_bInitialized;

		/// <summary>
		/// Being readonly, these two can be assigned only in a constructor or initializer.
		/// </summary>
		private readonly System.Reflection.Assembly m_Assembly;
		private readonly System.Version m_Version;

		private bool m_bCtrlKeyDown;
		private bool m_bAtlKeyDown;
		private bool m_bShiftKeyDown;

		private RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
		private bool m_bServerTraffic;
		private MainForm.ServerStatusBarIcons m_LastServerTrafficIcon;

		private ChatHistoryDlg m_ChatHistoryDlg;
		private ReportsDlg m_ReportsDlg;
		private AboutForm m_AboutBox;
		private SearchEngineInfo[] m_KnownSearchEngines;
		private GuiChatControl m_ChatCtrl;
		private GridViewMenu m_ctxMyChatMenu;
		private GridViewMenu m_ctxFilteredChatMenu;
		private bool isTextInvite;
		private int pagecounter;
		private XDataRow m_previousSelection;
		private bool m_bAwaySetByTimeout;
        private SoundFiles m_SoundFiles;

		/// <summary>
		/// Teardown is gated by Logout. If the form is initialized and Logout returns false, the
		/// whole body is skipped: the window stays visible, components are not released, options
		/// are not saved and base.Dispose is not called.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// bCloseSession is true only for a reason that is set, known and not a system
			// shutdown. For example, ReasonForClose.SystemShutdown gives false, and so does the
			// enum's default value.
			bool bCloseSession = m_ReasonForClose != default(ReasonForClose)
				&& m_ReasonForClose != ReasonForClose.Unknown
				&& m_ReasonForClose != ReasonForClose.SystemShutdown;

			// When m_bInitialized is false, short-circuit evaluation means Logout is never called,
			// so a form that never finished initializing still goes straight to teardown.
			if (!m_bInitialized || Logout(bCloseSession, true, null))
			{
				Visible = false;
				if (disposing && components != null)
				{
					components.Dispose();
					// The timer is stopped after components.Dispose, so it must still accept Stop
					// at that point.
					if (m_GuiTimer != null)
						m_GuiTimer.Stop();
				}

				// Options are saved even when disposing is false, which is the finalizer path, as
				// long as initialization had completed.
				if (m_bInitialized)
					m_Options.SaveOptionsToFile();

				// The base Form teardown sits inside the same if, so it depends on the same Logout
				// result as everything above it.
				base.Dispose(disposing);
			}
		}
	}
}

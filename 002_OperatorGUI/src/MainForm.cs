/*
 * Defines the main form's shared fields and its startup. The constructor applies the saved size,
 * and the Load handler then builds grid menus and options and wires panel visibility. Initialize
 * then fills image lists, tree views, the chat control, sound and data, with an optional splash
 * whose opacity rises with each step, and ends with Login. Its result decides whether the canned
 * response grid is filled and the form is marked initialized. Text typed in the chat control is
 * sent through m_GuiData, and data arriving from the server is only queued in m_syncSpoolQueue
 * here.
 */
using FenvaLio.SightMax.OperatorGUIv3.BindableObjects;
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;
using System.Resources;
using System.Runtime.Remoting.Lifetime;
using System.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
//
using Microsoft.Win32;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using C1.Win.C1Spell;
using C1.Win.C1Report;
using Telerik.WinControls;
//
using FenvaLio.SightMax.Data.SearchEngine;
using FenvaLio.SightMax.Utility;
//
using CommonOp = FenvaLio.SightMax.Agent.Operator;
//
//
//
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Utility;

#pragma warning disable 162

namespace FenvaLio.SightMax.OperatorGUIv3
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Exposes the form's timer so that other classes can read or replace it.
        /// </summary>
        public System.Windows.Forms.Timer GuiTimer
        {
            get
            {
                return m_GuiTimer;
            }
            set
            {
                m_GuiTimer = value;
            }
        }
        /// <summary>
        /// Maps the focused visitor grid row back to its XDataRow in m_SessionsDT, giving null when
        /// no row has focus (handle below 0).
        /// </summary>
        private XDataRow SelectedXDataRow
        {
            get
            {
                // The view handle is turned into a data-source index because sorting or filtering
                // changes row order. For example, focused handle 0 can stand for data row 5 of the
                // table.
                if (m_VisitorGridView.FocusedRowHandle < 0)
                    return (XDataRow)null;
                else
                    return this.m_SessionsDT.Rows[this.m_VisitorGridView.ViewRowHandleToDataSourceIndex(this.m_VisitorGridView.FocusedRowHandle)] as XDataRow;
            }
        }

        /// <summary>
        /// Binding list of chats and requests for data binding; changes to its contents raise
        /// list-changed events for bound controls.
        /// </summary>
        private System.ComponentModel.BindingList<BindableGuiChatOrRequest> m_myChatList = new System.ComponentModel.BindingList<BindableGuiChatOrRequest>();
        
        DataTable m_PageDetailsTable = new DataTable ();
		GuiData m_GuiData = new GuiData();

        #region Constants

        int NOTIFICATION_LINGER							= 4000;
		
		#endregion

		/// <summary>
		/// Untyped list of notifications kept by the form.
		/// </summary>
		ArrayList m_arNotifications = new ArrayList();
		SmartTimeSpan m_NewChatRing = new SmartTimeSpan ();
		/// <summary>
		/// A twenty-second span stored beside m_NewChatRing, the SmartTimeSpan kept for new-chat
		/// rings.
		/// </summary>
		TimeSpan m_tsRingback = TimeSpan.FromSeconds (20);
        ReasonForClose m_ReasonForClose = ReasonForClose.Unknown;

		#region Member Fields
		
		ImageList m_16x16Images = new ImageList ();
		ImageList m_24x24Images = new ImageList ();

		/// <summary>
		/// Delay span kept with m_AnimationPointInTime, which starts as PointInTime.TickCount.
		/// </summary>
		TimeSpan m_tsAnimationDelay = TimeSpan.FromMilliseconds (375);
        PointInTime m_AnimationPointInTime = PointInTime.TickCount;

		/// <summary>
		/// Half-second span stored with m_LastSlowTimerUpdate, which measures elapsed time in the
		/// same way as the splash step timer in Initialize.
		/// </summary>
		TimeSpan m_tsSlowTimerUpdateDelay = TimeSpan.FromMilliseconds (500);
		SmartTimeSpan m_LastSlowTimerUpdate = new SmartTimeSpan ();
		
		/// <summary>
		/// One-second span stored with m_LastSlowGeoUpdate for geo-location refreshes.
		/// </summary>
		TimeSpan m_tsSlowGeoLocationUpdate = TimeSpan.FromMilliseconds (1000);
		SmartTimeSpan m_LastSlowGeoUpdate = new SmartTimeSpan ();

		/// <summary>
		/// Holds sync spools from the server in arrival order; OnProcessNewDataFromServer adds to
		/// it, and it is emptied elsewhere.
		/// </summary>
		Queue<CommonOp.SyncDataSpool> m_syncSpoolQueue = new Queue<CommonOp.SyncDataSpool> ();		
		
		#endregion

        #region Panel Asynchronous Request Interface

		private System.Windows.Forms.Panel m_panelBrowserURL2 = new System.Windows.Forms.Panel();
        private System.Windows.Forms.TextBox m_txtURL = new System.Windows.Forms.TextBox();

		#endregion

		/// <summary>
		/// Persisted settings: the constructor reads the form size from it, and GuiOptions, the
		/// splash choice and the canned-response notice are read from it too.
		/// </summary>
		FormSettings mySettings = new FormSettings ();		

		DataTable m_CannedRespDT = new DataTable ();

        /// <summary>
        /// Starts as Cancel, so if login does not set it to OK, Initialize treats startup as not
        /// logged in.
        /// </summary>
        DialogResult loginResult = DialogResult.Cancel;

		#region Chat History Related

        private List<GuiChat> m_endedChatList = new List<GuiChat>();

        #endregion

		#region Server Synchronization Retry Logic Related Fields

		/// <summary>
		/// Object kept for server-sync timeout handling.
		/// </summary>
		object m_ServerSyncTimeoutObject = new Object ();

		#endregion

		#region Schema Tooltip Related
		private System.Windows.Forms.ToolTip	m_ttReferrerLink		= new System.Windows.Forms.ToolTip ();
		private System.Windows.Forms.ToolTip	m_ttReferrerSearchKeywords	= new System.Windows.Forms.ToolTip ();
		private System.Windows.Forms.ToolTip	m_ttReferrerQueryString		= new System.Windows.Forms.ToolTip ();
		#endregion		

		#region Form Members

		/// <summary>
		/// InitializeComponent must run first, because the size assignment and later setup depend
		/// on the controls it creates.
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The saved window size is applied through base.Size before any other setup.
			base.Size = mySettings.MainFormSize;

			// The assembly is cached because embedded icons and images are loaded from it during
			// Initialize.
			m_Assembly = this.GetType().Assembly;

			m_Version = m_Assembly.GetName().Version;
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Context menus are built for the visitor, filtered-chat and my-chat grids before
			// Initialize runs.
			m_ctxSessionLV = new GridViewMenu (m_VisitorGridView);
			m_ctxFilteredChatMenu = new GridViewMenu (m_filteredChatsGV);
			m_ctxMyChatMenu = new GridViewMenu(m_myChatsGV);

			// Options wrap the saved settings and must exist before InitTabPages passes them to
			// the chat control.
			m_Options = new GuiOptions (this.mySettings);

			// The three dock panels share one visibility handler that refreshes their content from
			// the focused session.
			m_CoBrowsePanel.ControlContainer.VisibleChanged += new EventHandler (ControlContainer_VisibleChanged);
			m_VirtualEarthPanel.ControlContainer.VisibleChanged += new EventHandler (ControlContainer_VisibleChanged);
			m_ChatHistoryPanel.ControlContainer.VisibleChanged += new EventHandler (ControlContainer_VisibleChanged);

			// The tree views use the no-animation theme when its XML file is next to the
			// executable, and fall back to ControlDefault if it is missing.
			if (File.Exists (AppDomain.CurrentDomain.BaseDirectory + "RadTreeView_Office2007BlueNoAnimation.xml"))
            {
                ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.File, AppDomain.CurrentDomain.BaseDirectory + "RadTreeView_Office2007BlueNoAnimation.xml");

				this.m_tvChats.ThemeName = this.m_tvOperators.ThemeName = this.m_tvSites.ThemeName = "Office2007BlueNoAnimation";
			}
			else
			{
				this.m_tvChats.ThemeName = this.m_tvOperators.ThemeName = this.m_tvSites.ThemeName = "ControlDefault";
			}

            // Initialize also performs the login, so the galleries below are set up after the user
            // has logged in or cancelled.
            Initialize ();

			InitSkinGallery ();
			InitWindowGallery ();

			// The notice is shown until the user confirms it with "don't show again"; closing it
			// any other way leaves the setting unchanged.
			if (!this.mySettings.CannedRespNotify) 
			{
				ChangeNotificationWnd notifyDlg = new ChangeNotificationWnd ();

				if (DialogResult.OK == notifyDlg.ShowDialog ())
				{
					this.mySettings.CannedRespNotify = notifyDlg.DontShowAgain;
				}
			}
		}

		void ControlContainer_VisibleChanged(object sender, EventArgs e)
		{
			// Without a focused visitor row there is no session to load into the panels.
			if (this.m_VisitorGridView.FocusedRowHandle < 0)
				return;

			GuiVisitorAgentSession agentSession = this.SelectedXDataRow.Tag as GuiVisitorAgentSession;

			// Each panel is refreshed only when it is in auto-hide state, using the focused row's
			// session for co-browse and chat history.
			if (m_CoBrowsePanel.Visibility == DockVisibility.AutoHide)
				CoBrowseToPage (agentSession.CurrentPage);

			if (m_VirtualEarthPanel.Visibility == DockVisibility.AutoHide)
				VirtualEarthPage ();

			if (m_ChatHistoryPanel.Visibility == DockVisibility.AutoHide)
				LoadChatHistory (agentSession);
		}
        
		void InitWindowGallery ()
		{
			// Compares every dock panel with every item in the first group of the dropdown gallery
			// by name and Tag. The check mark of the matching item is then set from the panel's
			// visibility.
			for (int i = 0; i < this.dockManager1.Panels.Count; ++i)
			{
				for (int j = 0; j < this.m_WindowsGalleryDD.Gallery.Groups [0].Items.Count; ++j)
				{
					if (this.dockManager1.Panels [i].Name == this.m_WindowsGalleryDD.Gallery.Groups [0].Items [j].Tag.ToString ())
					{
						if (this.dockManager1.Panels [i].Visibility == DockVisibility.Visible)
						{
							// The ribbon gallery is updated with the same index j, so its first
							// group must list the same items in the same order as the dropdown
							// gallery.
							m_WindowsGalleryDD.Gallery.Groups [0].Items [j].Checked = true;
							windowsGallery.Gallery.Groups [0].Items [j].Checked = true;
						}
						else
						{
							m_WindowsGalleryDD.Gallery.Groups [0].Items [j].Checked = false;
							windowsGallery.Gallery.Groups [0].Items [j].Checked = false;
						}
					}
				}
			}
		}
        
        void ChatTxtBox_EnabledChanged(object sender, EventArgs e)
        {
            // Type-and-fill is only usable while the chat text box accepts input, so it follows
            // that box's Enabled state.
            this.m_typeNfill.Enabled = m_ChatCtrl.ChatTxtBox.Enabled;
        }

		private void TraceGui (string s)
		{
			// All GUI traces carry a "GUI - " prefix so they can be told apart in the trace
			// output.
			Trace.WriteLine ("GUI - " + s);
		}

	    /// <summary>
	    /// Runs the startup steps in a fixed order: image lists before tree views, which use them;
	    /// the chat control before GuiData; session views and search engines before Login. The
	    /// splash branch does the same work but also fades in the splash and traces each step's
	    /// time.
	    /// </summary>
	    private void Initialize()
		{
			try
			{
				this.Icon = EmbeddedResource.GetIcon("sightmax_desktop_icon.ico", this.m_Assembly);

                // Checks that required files are next to the executable before anything loads
                // them.
                VerifySupportingFilesExistance ();

                if (mySettings.ShowSplashScreen)
                {
                    Splash2 splash = new Splash2();
                    splash.Opacity = 0;
                    splash.Text = "Loading SightMax";
                    splash.Show();

                    // The timer is reset after each step, so each "Step N" trace shows the
                    // milliseconds of that step alone.
                    SmartTimeSpan spanTimer = new SmartTimeSpan();

                    Init16x16ImageList();
                    TraceGui("Step 1 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();
                    // Short sleeps between steps give the splash time to repaint at its new
                    // opacity.
                    Thread.Sleep(50);

                    splash.Opacity = 0.1;
                    Init24x24ImageList();
                    TraceGui("Step 2 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();

                    splash.Opacity = 0.2;
                    InitTreeViews();
                    TraceGui("Step 3 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();
                    Thread.Sleep(50);

                    splash.Opacity = 0.3;
                    TraceGui("Step 4 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();
                    Thread.Sleep(50);

                    splash.Opacity = 0.4;
                    TraceGui("Step 5 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();

                    splash.Opacity = 0.5;
                    InitTabPages();
                    TraceGui("Step 6 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();
                    Thread.Sleep(50);

                    splash.Opacity = 0.6;
                    InitSoundFiles();
                    TraceGui("Step 7 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();
                    Thread.Sleep(50);

                    splash.Opacity = 0.7;
                    InitGuiData();
                    TraceGui("Step 8 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();
                    Thread.Sleep(50);

                    splash.Opacity = 0.8;
                    TraceGui("Step 9 - " + spanTimer.GetTimeSpan().TotalMilliseconds.ToString());
                    spanTimer.ResetTimeSpan();
                    Thread.Sleep(50);

                    splash.Opacity = 0.9;

                    Thread.Sleep(50);
                    splash.Opacity = 1;

                    // The main form is activated after the splash reaches full opacity and before
                    // the remaining views load.
                    this.Activate();

                    InitSessionAndPageViews();
                    InitKnownSearchEngines();
                    LoadMyCustomSettings();

                    Thread.Sleep(200);
                    // The splash closes before Login, so the login prompt is not hidden behind it.
                    splash.Close();

                    Login();
                }
                else
                {
                    Init16x16ImageList();
                    Init24x24ImageList();
                    InitTreeViews();
                    InitTabPages();
                    InitSoundFiles();
                    InitGuiData();

                    this.Activate();

                    InitSessionAndPageViews();

                    InitKnownSearchEngines();
                    LoadMyCustomSettings();

                    this.Login();
                }

                // Only a successful login fills the canned response grid and sets m_bInitialized;
                // otherwise only the title is set.
                if (DialogResult.OK == this.loginResult)
                {
                    InitCannedRespGrid(true);

                    this.m_bInitialized = true;
                }
                else
                    this.Text = "SightMax Operator Console";

                // The form becomes fully opaque whether or not login succeeded.
                this.Opacity = 100;
            }
            catch (Exception ex)
            {
                // Startup errors are written with message, source and stack trace, and the form
                // still loads with whatever was set up before the failure.
                Trace.WriteLine(ex.Message + "\r\n" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        private void VerifySupportingFilesExistance()
        {
            // Drops the last character of the base directory, its trailing separator, so "C:\App\"
            // becomes "C:\App" before the check.
            string fileLocation = AppDomain.CurrentDomain.BaseDirectory.Substring(0, AppDomain.CurrentDomain.BaseDirectory.Length - 1);
			SupportFiles.CheckExistance (fileLocation, new string[] { "UserActivityHook.dll", "C1.Win.C1Spell.2.dll", "FenvaLio.SightMax.OperatorGUI.exe.config", "SpellCheck.dct" });
        }

		private void InitKnownSearchEngines ()
		{
			this.m_KnownSearchEngines = new SearchEngineInfo [] {
																	new SearchEngineInfo ("search.tucows.", "Tucows", "search", TrafficEngineImages.TEI_SEARCH_ENGINE_NONE),
																	new SearchEngineInfo ("www.search.com", "Search.com", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_NONE),
																	new SearchEngineInfo ("web.ask.", "Ask Jeeves", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_ASK_JEEVES),
																	new SearchEngineInfo ("pictures.ask.", "Ask Jeeves Images", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_ASK_JEEVES),
																	new SearchEngineInfo ("news.ask.", "Ask Jeeves News", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_ASK_JEEVES),
																	new SearchEngineInfo ("local.ask.", "Ask Jeeves Local", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_ASK_JEEVES),
																	new SearchEngineInfo ("maps.ask.", "Ask Jeeves Maps", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_ASK_JEEVES),
																	new SearchEngineInfo ("ask2.pricegrabber.", "Ask Jeeves Products", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_ASK_JEEVES),
																	new SearchEngineInfo ("www.espotting.", "Espotting", "", TrafficEngineImages.TEI_SEARCH_ENGINE_ESPOTTING),
																	new SearchEngineInfo ("msxml.excite.", "Excite", null, TrafficEngineImages.TEI_SEARCH_ENGINE_EXCITE),
																	new SearchEngineInfo ("www.hotbot.", "HotBot", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_HOTBOT),
																	new SearchEngineInfo ("search.looksmart.", "Look Smart", "qt", TrafficEngineImages.TEI_SEARCH_ENGINE_LOOKSMART),
																	new SearchEngineInfo ("search.lycos.", "Lycos", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_LYCOS),
																	new SearchEngineInfo ("peoplesearch.lycos.", "Lycos People", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_LYCOS),
																	new SearchEngineInfo ("discussion.lycos.", "Lycos Discussion", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_LYCOS),
																	new SearchEngineInfo ("shop.lycos.", "Lycos Shop", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_LYCOS),
																	new SearchEngineInfo ("www.metacrawler.", "Metacrawler", null, TrafficEngineImages.TEI_SEARCH_ENGINE_METACRAWLER),
																	new SearchEngineInfo ("search.msn.", "MSN", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_MSN),
																	new SearchEngineInfo ("www.overture.", "Overture", "keywords", TrafficEngineImages.TEI_SEARCH_ENGINE_OVERTURE),
																	new SearchEngineInfo ("www.altavista.", "Altavista", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_ALTAVISTA),
																	new SearchEngineInfo ("www.google.", "Google", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_GOOGLE),
																	new SearchEngineInfo ("images.google.", "Google Images", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_GOOGLE),
																	new SearchEngineInfo ("groups-beta.google.", "Google Groups", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_GOOGLE),
																	new SearchEngineInfo ("groups.google.", "Google Groups", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_GOOGLE),
																	new SearchEngineInfo ("news.google.", "Google News", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_GOOGLE),
																	new SearchEngineInfo ("froogle.google.", "Froogle", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_GOOGLE),
																	new SearchEngineInfo ("local.google.", "Google Local", "q", TrafficEngineImages.TEI_SEARCH_ENGINE_GOOGLE),
																	new SearchEngineInfo ("search.yahoo.", "Yahoo", "p", TrafficEngineImages.TEI_SEARCH_ENGINE_YAHOO),
																	new SearchEngineInfo ("images.search.yahoo.", "Yahoo Images", "p", TrafficEngineImages.TEI_SEARCH_ENGINE_YAHOO),
																	new SearchEngineInfo ("video.search.yahoo.", "Yahoo Video", "p", TrafficEngineImages.TEI_SEARCH_ENGINE_YAHOO),
																	new SearchEngineInfo ("local.yahoo.", "Yahoo Local", "p", TrafficEngineImages.TEI_SEARCH_ENGINE_YAHOO),
																	new SearchEngineInfo ("news.yahoo.", "Yahoo News", "p", TrafficEngineImages.TEI_SEARCH_ENGINE_YAHOO),
																	new SearchEngineInfo ("shopping.yahoo.", "Yahoo Products", "p", TrafficEngineImages.TEI_SEARCH_ENGINE_YAHOO),
																	new SearchEngineInfo ("search.aol.", "AOL", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_AOL),
																	new SearchEngineInfo ("aolsearch.aol.", "AOL", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_AOL),
																	new SearchEngineInfo ("msxml.webcrawler.", "Web Crawler", null, TrafficEngineImages.TEI_SEARCH_ENGINE_WEBCRAWLER),
																	new SearchEngineInfo ("search.netscape.", "Netscape", "query", TrafficEngineImages.TEI_SEARCH_ENGINE_NETSCAPE),
																	new SearchEngineInfo ("investors.tiscali.", "Tiscali", "words", TrafficEngineImages.TEI_SEARCH_ENGINE_TISCALI),
																	new SearchEngineInfo ("www.sightmax.", "SightMax", "", TrafficEngineImages.TEI_SEARCH_ENGINE_SIGHTMAX),
																	new SearchEngineInfo ("sightmax.", "SightMax", "", TrafficEngineImages.TEI_SEARCH_ENGINE_SIGHTMAX)
																};
		}

		/// <summary>
		/// Images are added in a fixed order, and each one's position in the ImageList is its image
		/// index.
		/// </summary>
		private void Init24x24ImageList ()
		{
			this.m_24x24Images.ImageSize = new Size (24, 24);
			// These 24x24 action icons use 8-bit color, while the 16x16 list below uses 32-bit.
			this.m_24x24Images.ColorDepth = ColorDepth.Depth8Bit;
			this.m_24x24Images.TransparentColor = System.Drawing.Color.Transparent;
			this.m_24x24Images.Images.Add (EmbeddedResource.GetImage ("accept_longest_waiting.gif", this.m_Assembly));
			this.m_24x24Images.Images.Add (EmbeddedResource.GetImage ("join_chat.gif", this.m_Assembly));
			this.m_24x24Images.Images.Add (EmbeddedResource.GetImage ("coach_chat.gif", this.m_Assembly));
			this.m_24x24Images.Images.Add (EmbeddedResource.GetImage ("transfer_chat.gif", this.m_Assembly));
			this.m_24x24Images.Images.Add (EmbeddedResource.GetImage ("end_chat.gif", this.m_Assembly));
		}

		/// <summary>
		/// The tree views and other users pick images by index, so inserting or reordering entries
		/// here shifts every later index.
		/// </summary>
		private void Init16x16ImageList ()
		{
			this.m_16x16Images.ImageSize = new Size (16, 16);
			this.m_16x16Images.ColorDepth = ColorDepth.Depth32Bit;
			this.m_16x16Images.TransparentColor = System.Drawing.Color.Transparent;
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("up_arrow.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("down_arrow_grey.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("blank.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("all_sites.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("generic_site.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("disabled_site.png", this.m_Assembly));			
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("call_queue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("call_queue_disabled.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("call_queue_offline.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("new_chat.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("chat1.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("chat_transferring.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("chat_ended.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("accountadmin_offline.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("accountadmin_notavailable_notinqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("accountadmin_notavailable_inqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("accountadmin_available_notinqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("accountadmin_available_inqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("siteadmin_offline.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("siteadmin_notavailable_notinqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("siteadmin_notavailable_inqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("siteadmin_available_notinqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("siteadmin_available_inqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("operator_offline.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("operator_notavailable_notinqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("operator_notavailable_inqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("operator_available_notinqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("operator_available_inqueue.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("co_browse.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("chat_history.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("chat_history_na.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("page_details.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("browser_explorer.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("browser_firefox.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("browser_mozilla.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("browser_netscape.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("browser_opera.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("browser_safari.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("browser_maxthon.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_altavista.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_aol.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_askjeeves.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_espotting.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_excite.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_google.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_hotbot.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_looksmart.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_lycos.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_metacrawler.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_msn.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_netscape.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_overture.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_sightmax.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_tiscali.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_yahoo.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("search_engine_webcrawler.gif", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage ("referred_visitor.png", this.m_Assembly));
			this.m_16x16Images.Images.Add (EmbeddedResource.GetImage("earth_find.png", this.m_Assembly));
		}

		private void InitTreeViews ()
		{
			// Associate our ImageList with each TreeView
			this.m_tvSites.ImageList = this.m_16x16Images;
			// All three tree views share one image list, so their image indexes all refer to the
			// 16x16 list above.
			this.m_tvOperators.ImageList = this.m_16x16Images;
			this.m_tvChats.ImageList = this.m_16x16Images;
		}

		private void InitTabPages ()
		{
			// The chat control is created with a small initial size and then docked to fill its
			// container.
			this.m_ChatCtrl = new GuiChatControl (this.m_GuiData, this.m_Options, 0, 0, 100, 100, this.Icon, this.mySettings.LangBeta);
			m_ChatCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ChatCtrl.SendingText += new GuiChatControl.ChatEventHandler(OnSendChatSegment);
			this.m_ChatDockItemContainerItem.Controls.Add (m_ChatCtrl);
			// Type-and-fill starts disabled and is enabled later by ChatTxtBox_EnabledChanged when
			// the chat text box is enabled.
			this.m_typeNfill.Enabled = false;
            m_ChatCtrl.ChatTxtBox.EnabledChanged += new EventHandler(ChatTxtBox_EnabledChanged);
			// Both browsers start on about:blank; the first co-browse load then raises
			// DocumentCompleted, which attaches the click suppression.
			this.m_CoBrowser.Navigate ("about:blank");
            this.m_ChatHistory.Navigate("about:blank");

            // Loads the chat history panel with no session.
            LoadChatHistory(null);
		}

		// sends what the operator typed in the chat control and shows the segment the server made of it
		private void OnSendChatSegment(object sender, GuiChatControl.ChatEventArgs e)
		{
			try
			{
				// The delegate is invoked directly, so the send runs on the calling thread and
				// this handler waits for the server's segment.
				SendSegAsyc send = new SendSegAsyc(m_GuiData.SendChatSegment);
				FenvaLio.SightMax.Chat.ChatSegmentSharedData segment = send(e.Chat, e.Message, e.Private, e.Translate, e.TranslateTo);
				// The segment is added to the chat control only if the control still shows the
				// chat the message was sent in.
				if (m_ChatCtrl.Chat == e.Chat)
					m_ChatCtrl.AddSegmentToChat(segment);
			}
			catch (Exception ex)
			{
				TraceGui(ex.ToString());
			}
		}

		private void OnProcessNewDataFromServer (object sender, GuiData.NewDataFromServerEventArgs e)
		{
			try
			{
				// m_bServerTraffic is true only while the spool is queued, and the finally block
				// clears it even if queuing fails.
				m_bServerTraffic = true;

				// New server data is only queued here; handling it is left to whatever empties
				// m_syncSpoolQueue.
				this.m_syncSpoolQueue.Enqueue (e.Spool);
			}
			catch (Exception ex)
			{
				TraceGui (ex.ToString());
			}
			finally
            {
                m_bServerTraffic = false;
            }
        }

        #endregion
    }

    #region Nested Classes

    #endregion		
}

/*
 * Builds a chat-history search dialog: the filter controls are turned into a SQL query over
 * tblChats, which the dialog's GuiData runs in pages of 5000 rows. Each page's summaries are
 * merged into one collection kept in the summary list view's Tag, and the list rows are then built
 * from it. Selecting a single row fetches the full chat through GuiData and caches it in one of
 * two hashtables, one keyed by database ID and one by runtime ID. The chat is rendered as HTML in
 * the embedded browser, where it can be printed. Every new search empties both caches, the list
 * and the browser. Deletion is limited to persisted chats, and the delete button is enabled only
 * for account admins or admins of the chat's site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Data;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Website;

using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;


namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
	/// <summary>
	/// State shared across handlers: m_lvSummaries.Tag holds the merged summary collection, and
	/// each row's Tag holds its own ChatSummarySharedData. Both GetChat and DeleteChats rely on
	/// these Tags.
	/// </summary>
	public class ChatHistoryDlg : DevExpress.XtraEditors.XtraForm
	{
        /// <summary>
        /// Shown in the Accepting Operator column when the summary's operator ID has no entry in
        /// the result's operator name map.
        /// </summary>
        internal const string DISPLAY_NULL = "<NULL>";

		/// <summary>
		/// Subitem indexes that match the columns built by InitSummaryLV: 0 is the hidden ID column
		/// and 1 is the chat name, which DeleteChats reads for its confirmation text.
		/// </summary>
		private const int CHAT_ID = 0;
		private const int CHAT_NAME = 1;
		#region Member Variables

		// this dialog model is to have a summary table that has the basic chat information, and to contain all known chats
		// chats that have been pulled..  keyed by Database ID,
		// this way, once you've received a chat, asking for it again will not be necessary.
		
		// first the runtime hashtable keyed by runtime chat id
		private Hashtable m_htRuntimeChats = new Hashtable();
		
		// secondly, the persisted hashtable keyed by database chat id
		private Hashtable m_htPersistedChats = new Hashtable();

        // The form settings contains the name of the css for formatting.
        private FormSettings settings = new FormSettings();

		private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private TextEdit m_txtChatName;
        private CheckEdit m_chkChatNameExact;
        private CheckEdit m_chkSearchChatName;
        private LabelControl labelControl1;
        private ComboBoxEdit m_cboAcceptingOperator;
        private ComboBoxEdit m_cboQueue;
        private ComboBoxEdit m_cboSite;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private GroupControl groupControl2;
        private DateEdit m_dtpMinDate;
        private LabelControl labelControl4;
        private CheckEdit m_chkSpecificDateRange;
        private CheckEdit m_chkOperatorInvited;
        private CheckEdit m_chkVisitorInitiated;
        private CheckEdit m_chkRestrictChatType;
        private CheckEdit m_chkPreChatSurveySkipped;
        private CheckEdit m_chkChatTimedOut;
        private CheckEdit m_chkVisitorResponse;
        private CheckEdit m_chkJoinActivity;
        private CheckEdit m_chkTransferActivity;
        private CheckEdit m_chkAcceptedOnly;
        private LabelControl labelControl5;
        private DateEdit m_dtpMaxDate;
        private PanelControl panelControl1;

        private SimpleButton m_btnGetChatSummary;
        private SimpleButton m_btnPrint;
        private SimpleButton m_btnPrintPreview;
        private ListView m_lvSummaries;

        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private SplitterControl splitterControl1;
        private WebBrowser m_ChatDisplay;
        
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private LabelControl m_lblSummaryCount;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private SimpleButton m_DeleteChatBtn;
        private TimeEdit m_dtpMinTime;
        private TimeEdit m_dtpMaxTime;


        /// <summary>
        /// Supplies the account's websites, queues, operators and permissions, and performs the
        /// summary query, the chat fetch and the deletion. Only the three-argument constructor sets
        /// it.
        /// </summary>
        private GuiData m_GuiData;

        /// <summary>
        /// Invoked from ChatHistoryDlg_FormClosed, with this dialog as the sender.
        /// </summary>
        private EventHandler m_ClosedHandler;
		
        /// <summary>
        /// Created in InitSummaryLV with one comparer type per column, in column order.
        /// </summary>
        private ListViewSortManager m_SummarySorter;
		#endregion

        

		#region Constructors

		/// <summary>
		/// Sets neither m_GuiData nor m_ClosedHandler, so it only builds the layout.
		/// </summary>
		public ChatHistoryDlg()
		{
            DevExpress.Skins.SkinManager.EnableFormSkins();
            InitializeComponent();
		}


        internal ChatHistoryDlg(GuiData guiData, EventHandler closedHandler, Icon icon)
        {
            DevExpress.Skins.SkinManager.EnableFormSkins();
            InitializeComponent();
            m_GuiData = guiData;
            m_ClosedHandler = closedHandler;
            
            // A new Icon is made from the passed one at that icon's own size, and the form is
            // given the new object.
            this.Icon = new Icon(icon, icon.Size);
        }

		#endregion

		#region Clean up

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Three Top-docked panels, the list and the splitter stack above the browser, which fills
		/// the rest of the form. The event handlers are wired here. The 13 designer columns are
		/// replaced by InitSummaryLV when the form loads.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChatHistoryDlg));
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.m_cboAcceptingOperator = new DevExpress.XtraEditors.ComboBoxEdit();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.m_dtpMaxTime = new DevExpress.XtraEditors.TimeEdit();
			this.m_dtpMinTime = new DevExpress.XtraEditors.TimeEdit();
			this.m_chkOperatorInvited = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkVisitorInitiated = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkRestrictChatType = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkPreChatSurveySkipped = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkChatTimedOut = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkVisitorResponse = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkJoinActivity = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkTransferActivity = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkAcceptedOnly = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.m_dtpMaxDate = new DevExpress.XtraEditors.DateEdit();
			this.m_dtpMinDate = new DevExpress.XtraEditors.DateEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.m_chkSpecificDateRange = new DevExpress.XtraEditors.CheckEdit();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.m_DeleteChatBtn = new DevExpress.XtraEditors.SimpleButton();
			this.m_lblSummaryCount = new DevExpress.XtraEditors.LabelControl();
			this.m_btnGetChatSummary = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnPrint = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnPrintPreview = new DevExpress.XtraEditors.SimpleButton();
			this.m_lvSummaries = new System.Windows.Forms.ListView();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
			this.m_ChatDisplay = new System.Windows.Forms.WebBrowser();
			this.m_cboQueue = new DevExpress.XtraEditors.ComboBoxEdit();
			this.m_cboSite = new DevExpress.XtraEditors.ComboBoxEdit();
			this.m_txtChatName = new DevExpress.XtraEditors.TextEdit();
			this.m_chkChatNameExact = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkSearchChatName = new DevExpress.XtraEditors.CheckEdit();
			this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_cboAcceptingOperator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMaxTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMinTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkOperatorInvited.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkVisitorInitiated.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkRestrictChatType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkPreChatSurveySkipped.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkChatTimedOut.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkVisitorResponse.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkJoinActivity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkTransferActivity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkAcceptedOnly.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMaxDate.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMaxDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMinDate.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMinDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkSpecificDateRange.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_cboQueue.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_cboSite.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtChatName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkChatNameExact.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkSearchChatName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.labelControl3);
			this.groupControl1.Controls.Add(this.labelControl2);
			this.groupControl1.Controls.Add(this.labelControl1);
			this.groupControl1.Controls.Add(this.m_cboAcceptingOperator);
			this.groupControl1.Controls.Add(this.m_cboQueue);
			this.groupControl1.Controls.Add(this.m_cboSite);
			this.groupControl1.Controls.Add(this.m_txtChatName);
			this.groupControl1.Controls.Add(this.m_chkChatNameExact);
			this.groupControl1.Controls.Add(this.m_chkSearchChatName);
			this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupControl1.Location = new System.Drawing.Point(0, 0);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(829, 77);
			this.toolTipController1.SetSuperTip(this.groupControl1, null);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "Primary Search Options";
			// 
			// labelControl3
			// 
			this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl3.LineLocation = DevExpress.XtraEditors.LineLocation.Top;
			this.labelControl3.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
			this.labelControl3.LineVisible = true;
			this.labelControl3.Location = new System.Drawing.Point(621, 26);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(157, 18);
			this.labelControl3.TabIndex = 7;
			this.labelControl3.Text = "Accepting Operator";
			// 
			// labelControl2
			// 
			this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl2.LineLocation = DevExpress.XtraEditors.LineLocation.Top;
			this.labelControl2.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
			this.labelControl2.LineVisible = true;
			this.labelControl2.Location = new System.Drawing.Point(458, 26);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(157, 18);
			this.labelControl2.TabIndex = 6;
			this.labelControl2.Text = "Queue";
			// 
			// labelControl1
			// 
			this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl1.LineLocation = DevExpress.XtraEditors.LineLocation.Top;
			this.labelControl1.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
			this.labelControl1.LineVisible = true;
			this.labelControl1.Location = new System.Drawing.Point(295, 26);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(157, 18);
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Site";
			// 
			// m_cboAcceptingOperator
			// 
			this.m_cboAcceptingOperator.Location = new System.Drawing.Point(621, 47);
			this.m_cboAcceptingOperator.Name = "m_cboAcceptingOperator";
			this.m_cboAcceptingOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_cboAcceptingOperator.Size = new System.Drawing.Size(157, 20);
			this.m_cboAcceptingOperator.TabIndex = 4;
			this.m_cboAcceptingOperator.ToolTipController = this.toolTipController1;
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.m_dtpMaxTime);
			this.groupControl2.Controls.Add(this.m_dtpMinTime);
			this.groupControl2.Controls.Add(this.m_chkOperatorInvited);
			this.groupControl2.Controls.Add(this.m_chkVisitorInitiated);
			this.groupControl2.Controls.Add(this.m_chkRestrictChatType);
			this.groupControl2.Controls.Add(this.m_chkPreChatSurveySkipped);
			this.groupControl2.Controls.Add(this.m_chkChatTimedOut);
			this.groupControl2.Controls.Add(this.m_chkVisitorResponse);
			this.groupControl2.Controls.Add(this.m_chkJoinActivity);
			this.groupControl2.Controls.Add(this.m_chkTransferActivity);
			this.groupControl2.Controls.Add(this.m_chkAcceptedOnly);
			this.groupControl2.Controls.Add(this.labelControl5);
			this.groupControl2.Controls.Add(this.m_dtpMaxDate);
			this.groupControl2.Controls.Add(this.m_dtpMinDate);
			this.groupControl2.Controls.Add(this.labelControl4);
			this.groupControl2.Controls.Add(this.m_chkSpecificDateRange);
			this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupControl2.Location = new System.Drawing.Point(0, 77);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(829, 100);
			this.toolTipController1.SetSuperTip(this.groupControl2, null);
			this.groupControl2.TabIndex = 1;
			this.groupControl2.Text = "Additional Constraints";
			// 
			// m_dtpMaxTime
			// 
			this.m_dtpMaxTime.EditValue = new System.DateTime(2008, 1, 28, 0, 0, 0, 0);
			this.m_dtpMaxTime.Location = new System.Drawing.Point(167, 73);
			this.m_dtpMaxTime.Name = "m_dtpMaxTime";
			this.m_dtpMaxTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_dtpMaxTime.Size = new System.Drawing.Size(100, 20);
			this.m_dtpMaxTime.TabIndex = 17;
			// 
			// m_dtpMinTime
			// 
			this.m_dtpMinTime.EditValue = new System.DateTime(2008, 1, 28, 0, 0, 0, 0);
			this.m_dtpMinTime.Location = new System.Drawing.Point(167, 48);
			this.m_dtpMinTime.Name = "m_dtpMinTime";
			this.m_dtpMinTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_dtpMinTime.Size = new System.Drawing.Size(100, 20);
			this.m_dtpMinTime.TabIndex = 16;
			// 
			// m_chkOperatorInvited
			// 
			this.m_chkOperatorInvited.Location = new System.Drawing.Point(621, 71);
			this.m_chkOperatorInvited.Name = "m_chkOperatorInvited";
			this.m_chkOperatorInvited.Properties.Caption = "Operator Invited";
			this.m_chkOperatorInvited.Size = new System.Drawing.Size(157, 18);
			this.m_chkOperatorInvited.TabIndex = 15;
			this.m_chkOperatorInvited.CheckedChanged += new System.EventHandler(this.OnChatTypeSelectionChanged);
			// 
			// m_chkVisitorInitiated
			// 
			this.m_chkVisitorInitiated.Location = new System.Drawing.Point(621, 48);
			this.m_chkVisitorInitiated.Name = "m_chkVisitorInitiated";
			this.m_chkVisitorInitiated.Properties.Caption = "Visitor Initiated";
			this.m_chkVisitorInitiated.Size = new System.Drawing.Size(157, 18);
			this.m_chkVisitorInitiated.TabIndex = 14;
			this.m_chkVisitorInitiated.CheckedChanged += new System.EventHandler(this.OnChatTypeSelectionChanged);
			// 
			// m_chkRestrictChatType
			// 
			this.m_chkRestrictChatType.EditValue = true;
			this.m_chkRestrictChatType.Location = new System.Drawing.Point(621, 23);
			this.m_chkRestrictChatType.Name = "m_chkRestrictChatType";
			this.m_chkRestrictChatType.Properties.Caption = "Restrict Chat Type:";
			this.m_chkRestrictChatType.Size = new System.Drawing.Size(157, 18);
			this.m_chkRestrictChatType.TabIndex = 13;
			this.m_chkRestrictChatType.CheckedChanged += new System.EventHandler(this.m_chkRestrictChatType_CheckedChanged);
			// 
			// m_chkPreChatSurveySkipped
			// 
			this.m_chkPreChatSurveySkipped.Location = new System.Drawing.Point(458, 71);
			this.m_chkPreChatSurveySkipped.Name = "m_chkPreChatSurveySkipped";
			this.m_chkPreChatSurveySkipped.Properties.Caption = "Pre-Chat Survey Skipped";
			this.m_chkPreChatSurveySkipped.Size = new System.Drawing.Size(157, 18);
			this.m_chkPreChatSurveySkipped.TabIndex = 12;
			// 
			// m_chkChatTimedOut
			// 
			this.m_chkChatTimedOut.Location = new System.Drawing.Point(458, 47);
			this.m_chkChatTimedOut.Name = "m_chkChatTimedOut";
			this.m_chkChatTimedOut.Properties.Caption = "Chat Timed Out";
			this.m_chkChatTimedOut.Size = new System.Drawing.Size(128, 18);
			this.m_chkChatTimedOut.TabIndex = 11;
			// 
			// m_chkVisitorResponse
			// 
			this.m_chkVisitorResponse.Location = new System.Drawing.Point(458, 23);
			this.m_chkVisitorResponse.Name = "m_chkVisitorResponse";
			this.m_chkVisitorResponse.Properties.Caption = "Visitor Response";
			this.m_chkVisitorResponse.Size = new System.Drawing.Size(128, 18);
			this.m_chkVisitorResponse.TabIndex = 10;
			// 
			// m_chkJoinActivity
			// 
			this.m_chkJoinActivity.Location = new System.Drawing.Point(295, 71);
			this.m_chkJoinActivity.Name = "m_chkJoinActivity";
			this.m_chkJoinActivity.Properties.Caption = "Join Activity";
			this.m_chkJoinActivity.Size = new System.Drawing.Size(157, 18);
			this.m_chkJoinActivity.TabIndex = 9;
			// 
			// m_chkTransferActivity
			// 
			this.m_chkTransferActivity.Location = new System.Drawing.Point(295, 47);
			this.m_chkTransferActivity.Name = "m_chkTransferActivity";
			this.m_chkTransferActivity.Properties.Caption = "Transfer Activity";
			this.m_chkTransferActivity.Size = new System.Drawing.Size(157, 18);
			this.m_chkTransferActivity.TabIndex = 8;
			// 
			// m_chkAcceptedOnly
			// 
			this.m_chkAcceptedOnly.EditValue = true;
			this.m_chkAcceptedOnly.Location = new System.Drawing.Point(295, 23);
			this.m_chkAcceptedOnly.Name = "m_chkAcceptedOnly";
			this.m_chkAcceptedOnly.Properties.Caption = "Chat Accepted";
			this.m_chkAcceptedOnly.Size = new System.Drawing.Size(157, 18);
			this.m_chkAcceptedOnly.TabIndex = 7;
			this.m_chkAcceptedOnly.CheckedChanged += new System.EventHandler(this.m_chkAcceptedOnly_CheckedChanged);
			// 
			// labelControl5
			// 
			this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl5.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
			this.labelControl5.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
			this.labelControl5.LineVisible = true;
			this.labelControl5.Location = new System.Drawing.Point(12, 72);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(45, 19);
			this.labelControl5.TabIndex = 6;
			this.labelControl5.Text = "To";
			// 
			// m_dtpMaxDate
			// 
			this.m_dtpMaxDate.EditValue = null;
			this.m_dtpMaxDate.Location = new System.Drawing.Point(61, 73);
			this.m_dtpMaxDate.Name = "m_dtpMaxDate";
			this.m_dtpMaxDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_dtpMaxDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_dtpMaxDate.Size = new System.Drawing.Size(100, 20);
			this.m_dtpMaxDate.TabIndex = 4;
			// 
			// m_dtpMinDate
			// 
			this.m_dtpMinDate.EditValue = null;
			this.m_dtpMinDate.Location = new System.Drawing.Point(61, 47);
			this.m_dtpMinDate.Name = "m_dtpMinDate";
			this.m_dtpMinDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_dtpMinDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_dtpMinDate.Size = new System.Drawing.Size(100, 20);
			this.m_dtpMinDate.TabIndex = 2;
			// 
			// labelControl4
			// 
			this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl4.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
			this.labelControl4.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
			this.labelControl4.LineVisible = true;
			this.labelControl4.Location = new System.Drawing.Point(12, 47);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(45, 19);
			this.labelControl4.TabIndex = 1;
			this.labelControl4.Text = "From";
			// 
			// m_chkSpecificDateRange
			// 
			this.m_chkSpecificDateRange.Location = new System.Drawing.Point(12, 23);
			this.m_chkSpecificDateRange.Name = "m_chkSpecificDateRange";
			this.m_chkSpecificDateRange.Properties.Caption = "Specific Date/Time Range";
			this.m_chkSpecificDateRange.Size = new System.Drawing.Size(149, 18);
			this.m_chkSpecificDateRange.TabIndex = 0;
			this.m_chkSpecificDateRange.ToolTipController = this.toolTipController1;
			this.m_chkSpecificDateRange.ToolTipTitle = "Search for chats in a specific Date/Time range";
			this.m_chkSpecificDateRange.CheckedChanged += new System.EventHandler(this.m_chkSpecificDateRange_CheckedChanged);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.m_DeleteChatBtn);
			this.panelControl1.Controls.Add(this.m_lblSummaryCount);
			this.panelControl1.Controls.Add(this.m_btnGetChatSummary);
			this.panelControl1.Controls.Add(this.m_btnPrint);
			this.panelControl1.Controls.Add(this.m_btnPrintPreview);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 177);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(829, 34);
			this.toolTipController1.SetSuperTip(this.panelControl1, null);
			this.panelControl1.TabIndex = 2;
			// 
			// m_DeleteChatBtn
			// 
			this.m_DeleteChatBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_DeleteChatBtn.Enabled = false;
			this.m_DeleteChatBtn.Image = ((System.Drawing.Image)(resources.GetObject("m_DeleteChatBtn.Image")));
			this.m_DeleteChatBtn.Location = new System.Drawing.Point(621, 2);
			this.m_DeleteChatBtn.Name = "m_DeleteChatBtn";
			this.m_DeleteChatBtn.Size = new System.Drawing.Size(97, 30);
			this.m_DeleteChatBtn.TabIndex = 4;
			this.m_DeleteChatBtn.Text = "Delete Chat";
			this.m_DeleteChatBtn.Click += new System.EventHandler(this.OnDeleteChat);
			// 
			// m_lblSummaryCount
			// 
			this.m_lblSummaryCount.Location = new System.Drawing.Point(366, 15);
			this.m_lblSummaryCount.Name = "m_lblSummaryCount";
			this.m_lblSummaryCount.Size = new System.Drawing.Size(0, 13);
			this.m_lblSummaryCount.TabIndex = 3;
			// 
			// m_btnGetChatSummary
			// 
			this.m_btnGetChatSummary.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_btnGetChatSummary.Image = ((System.Drawing.Image)(resources.GetObject("m_btnGetChatSummary.Image")));
			this.m_btnGetChatSummary.Location = new System.Drawing.Point(718, 2);
			this.m_btnGetChatSummary.Name = "m_btnGetChatSummary";
			this.m_btnGetChatSummary.Size = new System.Drawing.Size(109, 30);
			this.m_btnGetChatSummary.TabIndex = 2;
			this.m_btnGetChatSummary.Text = "Get Summary";
			this.m_btnGetChatSummary.Click += new System.EventHandler(this.m_btnGetChatSummary_Click);
			// 
			// m_btnPrint
			// 
			this.m_btnPrint.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPrint.Image")));
			this.m_btnPrint.Location = new System.Drawing.Point(111, 2);
			this.m_btnPrint.Name = "m_btnPrint";
			this.m_btnPrint.Size = new System.Drawing.Size(75, 30);
			this.m_btnPrint.TabIndex = 1;
			this.m_btnPrint.Text = "Print";
			this.m_btnPrint.Click += new System.EventHandler(this.m_btnPrint_Click);
			// 
			// m_btnPrintPreview
			// 
			this.m_btnPrintPreview.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_btnPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPrintPreview.Image")));
			this.m_btnPrintPreview.Location = new System.Drawing.Point(2, 2);
			this.m_btnPrintPreview.Name = "m_btnPrintPreview";
			this.m_btnPrintPreview.Size = new System.Drawing.Size(109, 30);
			this.m_btnPrintPreview.TabIndex = 0;
			this.m_btnPrintPreview.Text = "Print Preview";
			this.m_btnPrintPreview.Click += new System.EventHandler(this.m_btnPrintPreview_Click);
			// 
			// m_lvSummaries
			// 
			this.m_lvSummaries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader13,
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5,
				this.columnHeader6,
				this.columnHeader7,
				this.columnHeader8,
				this.columnHeader9,
				this.columnHeader10,
				this.columnHeader11,
				this.columnHeader12});
			this.m_lvSummaries.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_lvSummaries.FullRowSelect = true;
			this.m_lvSummaries.Location = new System.Drawing.Point(0, 211);
			this.m_lvSummaries.Name = "m_lvSummaries";
			this.m_lvSummaries.Size = new System.Drawing.Size(829, 161);
			this.toolTipController1.SetSuperTip(this.m_lvSummaries, null);
			this.m_lvSummaries.TabIndex = 3;
			this.m_lvSummaries.UseCompatibleStateImageBehavior = false;
			this.m_lvSummaries.View = System.Windows.Forms.View.Details;
			this.m_lvSummaries.SelectedIndexChanged += new System.EventHandler(this.m_lvSummaries_SelectedIndexChanged);
			// 
			// columnHeader13
			// 
			this.columnHeader13.DisplayIndex = 12;
			this.columnHeader13.Text = "ID";
			// 
			// columnHeader1
			// 
			this.columnHeader1.DisplayIndex = 0;
			this.columnHeader1.Text = "Name";
			// 
			// columnHeader2
			// 
			this.columnHeader2.DisplayIndex = 1;
			this.columnHeader2.Text = "Type";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader3
			// 
			this.columnHeader3.DisplayIndex = 2;
			this.columnHeader3.Text = "Website";
			// 
			// columnHeader4
			// 
			this.columnHeader4.DisplayIndex = 3;
			this.columnHeader4.Text = "Queue";
			// 
			// columnHeader5
			// 
			this.columnHeader5.DisplayIndex = 4;
			this.columnHeader5.Text = "Accepting Operator";
			this.columnHeader5.Width = 123;
			// 
			// columnHeader6
			// 
			this.columnHeader6.DisplayIndex = 5;
			this.columnHeader6.Text = "Start Time";
			// 
			// columnHeader7
			// 
			this.columnHeader7.DisplayIndex = 6;
			this.columnHeader7.Text = "End Time";
			// 
			// columnHeader8
			// 
			this.columnHeader8.DisplayIndex = 7;
			this.columnHeader8.Text = "Visitor Response";
			// 
			// columnHeader9
			// 
			this.columnHeader9.DisplayIndex = 8;
			this.columnHeader9.Text = "Pre-Chat Survey";
			// 
			// columnHeader10
			// 
			this.columnHeader10.DisplayIndex = 9;
			this.columnHeader10.Text = "Timeout";
			// 
			// columnHeader11
			// 
			this.columnHeader11.DisplayIndex = 10;
			this.columnHeader11.Text = "Transfer";
			// 
			// columnHeader12
			// 
			this.columnHeader12.DisplayIndex = 11;
			this.columnHeader12.Text = "Joined";
			// 
			// splitterControl1
			// 
			this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterControl1.Location = new System.Drawing.Point(0, 372);
			this.splitterControl1.Name = "splitterControl1";
			this.splitterControl1.Size = new System.Drawing.Size(829, 6);
			this.toolTipController1.SetSuperTip(this.splitterControl1, null);
			this.splitterControl1.TabIndex = 4;
			this.splitterControl1.TabStop = false;
			// 
			// m_ChatDisplay
			// 
			this.m_ChatDisplay.AllowWebBrowserDrop = false;
			this.m_ChatDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ChatDisplay.Location = new System.Drawing.Point(0, 378);
			this.m_ChatDisplay.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_ChatDisplay.Name = "m_ChatDisplay";
			this.m_ChatDisplay.Size = new System.Drawing.Size(829, 301);
			this.toolTipController1.SetSuperTip(this.m_ChatDisplay, null);
			this.m_ChatDisplay.TabIndex = 5;
			// 
			// m_cboQueue
			// 
			this.m_cboQueue.Location = new System.Drawing.Point(458, 47);
			this.m_cboQueue.Name = "m_cboQueue";
			this.m_cboQueue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_cboQueue.Size = new System.Drawing.Size(157, 20);
			this.m_cboQueue.TabIndex = 3;
			// 
			// m_cboSite
			// 
			this.m_cboSite.Location = new System.Drawing.Point(295, 47);
			this.m_cboSite.Name = "m_cboSite";
			this.m_cboSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_cboSite.Size = new System.Drawing.Size(157, 20);
			this.m_cboSite.TabIndex = 2;
			this.m_cboSite.SelectedIndexChanged += new System.EventHandler(this.m_cboSite_Click);
			// 
			// m_txtChatName
			// 
			this.m_txtChatName.Location = new System.Drawing.Point(12, 47);
			this.m_txtChatName.Name = "m_txtChatName";
			this.m_txtChatName.Size = new System.Drawing.Size(264, 20);
			this.m_txtChatName.TabIndex = 1;
			// 
			// m_chkChatNameExact
			// 
			this.m_chkChatNameExact.Location = new System.Drawing.Point(157, 26);
			this.m_chkChatNameExact.Name = "m_chkChatNameExact";
			this.m_chkChatNameExact.Properties.Caption = "Match Text Exactly";
			this.m_chkChatNameExact.Size = new System.Drawing.Size(119, 18);
			this.m_chkChatNameExact.TabIndex = 1;
			// 
			// m_chkSearchChatName
			// 
			this.m_chkSearchChatName.EditValue = true;
			this.m_chkSearchChatName.Location = new System.Drawing.Point(12, 26);
			this.m_chkSearchChatName.Name = "m_chkSearchChatName";
			this.m_chkSearchChatName.Properties.Caption = "Search For Chat Name";
			this.m_chkSearchChatName.Size = new System.Drawing.Size(139, 18);
			this.m_chkSearchChatName.TabIndex = 0;
			this.m_chkSearchChatName.CheckedChanged += new System.EventHandler(this.m_chkSearchChatName_CheckedChanged);
			// 
			// popupMenu1
			// 
			this.popupMenu1.Name = "popupMenu1";
			// 
			// ChatHistoryDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(829, 679);
			this.Controls.Add(this.m_ChatDisplay);
			this.Controls.Add(this.splitterControl1);
			this.Controls.Add(this.m_lvSummaries);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Name = "ChatHistoryDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.toolTipController1.SetSuperTip(this, null);
			this.Text = "Chat History";
			this.Load += new System.EventHandler(this.ChatHistoryDlg_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChatHistoryDlg_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_cboAcceptingOperator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMaxTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMinTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkOperatorInvited.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkVisitorInitiated.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkRestrictChatType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkPreChatSurveySkipped.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkChatTimedOut.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkVisitorResponse.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkJoinActivity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkTransferActivity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkAcceptedOnly.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMaxDate.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMaxDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMinDate.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dtpMinDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkSpecificDateRange.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_cboQueue.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_cboSite.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtChatName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkChatNameExact.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkSearchChatName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Returns true at once when the date range is off. Otherwise it runs GetMinMaxDT: on
		/// success it enables the summary button and resets the checkbox text, and on an exception
		/// it disables the button, marks the checkbox text with ERROR!, shows the message and
		/// returns false.
		/// </summary>
		private bool ValidateTimes()
		{
			if(!m_chkSpecificDateRange.Checked)
			{
				// nothing to do, date range ignored
				return true;
			}

			DateTime dtMin, dtMax;

			try
			{
				GetMinMaxDT(out dtMin, out dtMax);
				m_btnGetChatSummary.Enabled = true;
				this.m_chkSpecificDateRange.Text = "Specific Date/Time Range:";
				return true;
			}
			catch(Exception ex)
			{
				m_btnGetChatSummary.Enabled = false;
				this.m_chkSpecificDateRange.Text = "Specific Date/Time Range:  ERROR!";
				MessageBox.Show(ex.Message, "Date/Time Range Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return false;
		}

		private void DeleteChats()
		{
			// With nothing selected, no prompt is shown and nothing is deleted.
			if(m_lvSummaries.SelectedItems.Count == 0)
			{
				return;
			}

			// cannot delete chats that are in memory on server, only delete persisted chats
			ArrayList list = new ArrayList();
			// The {0} placeholder is filled later with "s" or "", depending on how many chats are
			// selected.
			string sTrace = "Are you sure you want to delete the following chat{0}?\r\n";
			int i = 0;
			foreach(ListViewItem item in m_lvSummaries.SelectedItems)
			{
				ChatSummarySharedData summaryData = (ChatSummarySharedData)item.Tag;
				// A single runtime chat aborts the whole deletion before the confirmation prompt.
				// The error box is shown, then the exception is thrown and caught by OnDeleteChat,
				// and nothing is deleted, even persisted chats in the same selection.
				if(!summaryData.IsChatPersisted)
				{
					string sMsg = string.Format("Chat {0} is still in memory on the server and may not be deleted until it has been saved to the database.", summaryData.ChatName);
					MessageBox.Show(sMsg, "Error Deleting Chat", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new ApplicationException(sMsg);
				}
				list.Add(item);

				// i is 1-based. Names for i = 1 to 19 are listed, i = 20 adds one "..." line, and
				// later items are only counted. Names longer than 30 characters are cut to 30 plus
				// "...". For example, 25 selected chats give 19 names, one "..." and the plural
				// "chats".
				i++;
				if(i < 20)
				{
					string sName = item.SubItems[CHAT_NAME].Text;
					if(sName.Length > 30)
					{
						sName = sName.Substring(0, 30) + "...";
					}
					sTrace += string.Format("\r\n{0}", sName);
				}
				else if (i == 20)
				{
					sTrace += "\r\n...";
				}
			}
			sTrace = string.Format(sTrace, i > 1 ? "s" : "");
			DialogResult result = MessageBox.Show(sTrace, "Confirm deleting chats", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// Rows are removed from the list first, and each removed item still carries its Tag,
			// from which the database IDs are gathered. All IDs go to GuiData.DeleteChats in one
			// call.
			if(DialogResult.Yes == result)
			{
				int[] rgDBIDs = new int[list.Count];
				int j = 0;
				
				foreach(ListViewItem item in list)
				{
					item.Remove();
					ChatSummarySharedData data = (ChatSummarySharedData)item.Tag;
					rgDBIDs[j++] = data.DatabaseChatID;
				}
				m_GuiData.DeleteChats(rgDBIDs);
			}
		}

		/// <summary>
		/// Replaces the designer columns with 13 new ones, in the order the rows' subitems are
		/// added in m_btnGetChatSummary_Click.
		/// </summary>
		private void InitSummaryLV()
		{
			m_lvSummaries.Columns.Clear();
			ColumnHeader header1 = new ColumnHeader();
			ColumnHeader header2 = new ColumnHeader();
			ColumnHeader header3 = new ColumnHeader();
			ColumnHeader header4 = new ColumnHeader();
			ColumnHeader header5 = new ColumnHeader();
			ColumnHeader header6 = new ColumnHeader();
			ColumnHeader header7 = new ColumnHeader();
			ColumnHeader header8 = new ColumnHeader();
			ColumnHeader header9 = new ColumnHeader();
			ColumnHeader header10 = new ColumnHeader();
			ColumnHeader header11 = new ColumnHeader();
			ColumnHeader header12 = new ColumnHeader();
			ColumnHeader header13 = new ColumnHeader();

			header1.Text = "ID";
			header2.Text = "Name";
			header3.Text = "Type";
			header4.Text = "Website";
			header5.Text = "Queue";
			header6.Text = "Operator";
			header7.Text = "Start time";
			header8.Text = "End time";
			header9.Text = "Visitor Response";
			header10.Text = "Pre-Chat Survey";
			header11.Text = "Timed Out";
			header12.Text = "Transfer Activity";
			header13.Text = "Join Activity";

			// Width 0 hides the column, but its text still exists for the Int32 sorter.
			header1.Width = 0;		// should not be visible

			header2.Width = 80;
			header3.Width = 60;
			header4.Width = 80;
			header5.Width = 70;
			header6.Width = 110;
			header7.Width = 80;
			header8.Width = 80;
			header9.Width = 60;
			header10.Width = 60;
			header11.Width = 60;
			header12.Width = 60;
			header13.Width = 60;
			// The sorter's type array follows this column order: Int32 for the ID, date comparers
			// for Start and End time (indexes 6 and 7), and case-insensitive text for the rest.
			// The sort on index 6, descending, puts the newest start times first.
			m_lvSummaries.Columns.AddRange(new ColumnHeader[]{
																 header1, 
																 header2,  
																 header3,  
																 header4,  
																 header5,  
																 header6,  
																 header7,
																 header8,
																 header9,
																 header10,
																 header11,
																 header12,
																 header13
															 });

			// save for later, setting the column widths is final.. ADD THE SORTER
			m_SummarySorter = new ListViewSortManager(m_lvSummaries, new Type[]{
																				   typeof(ListViewInt32Sort),
																				   typeof(ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextCaseInsensitiveSort), 
																				   typeof (ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextDateSort),
																				   typeof(ListViewTextDateSort),
																				   typeof(ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextCaseInsensitiveSort),
																				   typeof(ListViewTextCaseInsensitiveSort)
																			   });
			// since we're sorting on the 'Start Time' field,  kick off a sort now
			m_SummarySorter.Sort(6, SortOrder.Descending);
		}

		/// <summary>
		/// Exceptions, including the one DeleteChats throws for runtime chats after its own message
		/// box, are only traced here.
		/// </summary>
		private void OnDeleteChat(object sender, System.EventArgs e)
		{
			try
			{
				DeleteChats();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// The From pair is set to today at 00:00:00 and the To pair to the current moment. Both
		/// the date and time editors of each pair get the same value, because GetMinMaxDT takes the
		/// date from one and the clock time from the other.
		/// </summary>
		private void InitTimes()
		{
			DateTime dtNow = DateTime.Now;
			DateTime dtToday = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, 0, 0, 0, 0);

			m_dtpMinDate.DateTime = dtToday;
			m_dtpMinTime.Time = dtToday;
			m_dtpMaxDate.DateTime = dtNow;
			m_dtpMaxTime.Time = dtNow;
		}

		private void InitChatDisplay()
		{
            // Loads an empty page, so the browser shows nothing until a chat is selected.
            m_ChatDisplay.Navigate("about:blank");
        }

		/// <summary>
		/// Index 0 of the site combo is a null holder shown as "All Sites". The queue combo gets
		/// only "All Queues" until a site is picked.
		/// </summary>
		private void InitSitesAndQueues()
		{
			m_cboSite.Properties.Items.Clear();
			m_cboSite.Properties.Items.Add(new SiteHolder(null));

			foreach(GuiWebsite ws in m_GuiData.AccountData.Websites.Values)
			{
				m_cboSite.Properties.Items.Add(new SiteHolder(ws));
			}
			m_cboQueue.Properties.Items.Clear();
			m_cboQueue.Properties.Items.Add(new QueueHolder(null));
		}

		/// <summary>
		/// Same pattern as the sites: index 0 is a null holder shown as "All Operators", followed
		/// by every operator of the account.
		/// </summary>
		private void InitOperators()
		{
			m_cboAcceptingOperator.Properties.Items.Clear();
			m_cboAcceptingOperator.Properties.Items.Add(new OperatorHolder(null));
			foreach(GuiOperatorAgent op in m_GuiData.AccountData.Operators.Values)
			{
				m_cboAcceptingOperator.Properties.Items.Add(new OperatorHolder(op));
			}
		}

		/// <summary>
		/// Joins the date part of each date editor with the hour, minute and second of its time
		/// editor, with milliseconds set to 0. For example, a From date with time 14:30:15 gives
		/// 14:30:15 on that day.
		/// </summary>
		private void GetMinMaxDT(out DateTime dtMin, out DateTime dtMax)
		{
			DateTime dtMinDate = m_dtpMinDate.DateTime;
			DateTime dtMinTime = m_dtpMinTime.Time;
			DateTime dtMaxDate = m_dtpMaxDate.DateTime;
			DateTime dtMaxTime = m_dtpMaxTime.Time;

			DateTime dMin = new DateTime(dtMinDate.Year, 
										 dtMinDate.Month, 
										 dtMinDate.Day,
										 dtMinTime.Hour,
										 dtMinTime.Minute,
										 dtMinTime.Second,
										 0);

			DateTime dMax = new DateTime(dtMaxDate.Year, 
										 dtMaxDate.Month, 
										 dtMaxDate.Day,
										 dtMaxTime.Hour,
										 dtMaxTime.Minute,
										 dtMaxTime.Second,
										 0);

			// Checks run in order: From must not be after To, and both must lie within
			// SqlConstants' SQL date bounds. The ApplicationException message is what callers
			// display.
			if(dMin > dMax)
			{
				throw new ApplicationException("The minimum date and time must be less than the maximum date and time");
			}

			if(dMin < SqlConstants.MinSqlDateTime)
			{
				throw new ApplicationException("The minimum date and time may not be less than: " + SqlConstants.MinSqlDateTime.ToString());
			}

			if(dMax > SqlConstants.MaxSqlDateTime)
			{
				throw new ApplicationException("The maximum date and time may not be greater than: " + SqlConstants.MaxSqlDateTime.ToString());
			}
			dtMin = dMin;
			dtMax = dMax;
		}


		#endregion

		#region Event Handlers

		private void ChatHistoryDlg_Load(object sender, System.EventArgs e)
		{
			// Setting Checked raises CheckedChanged only when the value changes. The designer
			// defaults (true, false, true) make all three change, so the handlers disable the name
			// box, enable the date editors and disable the chat-type boxes.
			m_chkSearchChatName.Checked = false;
			m_chkSpecificDateRange.Checked = true;
			m_chkRestrictChatType.Checked = false;

			ToolTip toolTip = new ToolTip();
			toolTip.InitialDelay = 250;
			toolTip.ReshowDelay = 250;
            // The note lists the same SQL date bounds that GetMinMaxDT enforces.
            m_chkSpecificDateRange.ToolTip = "Note:\n   'From' must be less than 'To'\n   'From' must be greater than or equal to:  " + SqlConstants.MinSqlDateTime.ToString() + "\n   'To' must be less than or equal to:  " + SqlConstants.MaxSqlDateTime.ToString();


			// Moves the action buttons, list and browser to the end of the tab order, after the
			// filter controls.
			m_btnPrintPreview.TabIndex = 22;
			m_btnPrint.TabIndex = 23;
			m_btnGetChatSummary.TabIndex = 24;
			m_lvSummaries.TabIndex = 25;
			m_ChatDisplay.TabIndex = 26;


			// The combos must be filled before the selections below, because selecting an index
			// needs items to exist.
			InitTimes();
			InitChatDisplay();
			InitSitesAndQueues();
			InitOperators();
			InitSummaryLV();

			// Selecting index 0 raises SelectedIndexChanged, which runs m_cboSite_Click. That
			// refills the queue combo with only "All Queues" and disables it.
			m_cboSite.SelectedIndex = 0;
			m_cboAcceptingOperator.SelectedIndex = 0;
		}


		private void m_chkSearchChatName_CheckedChanged(object sender, System.EventArgs e)
		{
			// The name text box and the exact-match box are both enabled or disabled together,
			// following the search checkbox.
			m_txtChatName.Enabled = m_chkChatNameExact.Enabled = m_chkSearchChatName.Checked;
		}

		private void m_chkSpecificDateRange_CheckedChanged(object sender, System.EventArgs e)
		{
			// All four date and time editors follow the range checkbox. Their values are still
			// kept while disabled, but GetChatSummary ignores them.
			m_dtpMinDate.Enabled = m_chkSpecificDateRange.Checked;
			m_dtpMinTime.Enabled = m_chkSpecificDateRange.Checked;
			
			m_dtpMaxTime.Enabled = m_chkSpecificDateRange.Checked;
			m_dtpMaxDate.Enabled = m_chkSpecificDateRange.Checked;
		}

		private void m_chkAcceptedOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Visitor Response applies only to accepted chats. Unchecking Chat Accepted also
				// clears it, so no HasVisitorSegments clause is added to a search for unaccepted
				// chats.
				m_chkVisitorResponse.Enabled = m_chkAcceptedOnly.Checked;
				if(!m_chkAcceptedOnly.Checked)
				{
					m_chkVisitorResponse.Checked = false;
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		private void m_chkRestrictChatType_CheckedChanged(object sender, System.EventArgs e)
		{
			// if this is checked, then the chat types become valid.  If it's not, chat type is ignored
			m_chkVisitorInitiated.Enabled = m_chkOperatorInvited.Enabled = m_chkRestrictChatType.Checked;
		}

		/// <summary>
		/// Runs on every change of either type box. Unchecking the last one shows the warning at
		/// once, but the exception is only traced and the box stays unchecked, so GetChatSummary
		/// will refuse the search later.
		/// </summary>
		private void OnChatTypeSelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				ValidateChatTypeCheckBoxes();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		private void m_btnPrintPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The print buttons are enabled only after LoadChatDisplay has shown a chat, and
				// ClearBrowser disables them again.
				m_ChatDisplay.ShowPrintPreviewDialog();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageBox.Show(ex.Message, "Error Printing Chat", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void m_btnPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_ChatDisplay.ShowPrintDialog();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageBox.Show(ex.Message, "Print Preview Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Pages through the query until it is exhausted, then builds every list row in one batch.
		/// The button is disabled and a wait cursor is shown while this runs.
		/// </summary>
		private void m_btnGetChatSummary_Click(object sender, System.EventArgs e)
		{
			Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
			
			try
			{
				m_btnGetChatSummary.Enabled = false;

				ClearSummary();
				int nRecordsLeft;
				int nRecords;
				int nStartChatID = 0;

				do
				{
					// The out value is the highest database ID in the page, and the next page
					// starts one above it. Example: a full page of 5000 ending at ID 7200, with
					// 300 left, returns 300, so the next call starts at 7201. A page of 300 is
					// short, returns 0, and the loop stops. An empty page also stops it, because
					// the last ID is then -1.
					nRecords = GetChatSummary(nStartChatID, 5000, out nRecordsLeft);
					nStartChatID = nRecordsLeft + 1;	// add one because we order by and get based on >=
				}while(nRecords > 0 && nRecordsLeft > -1);

				ChatSummarySharedDataCollection sharedData = new ChatSummarySharedDataCollection();
				if(m_lvSummaries.Tag != null)
				{
					sharedData = (ChatSummarySharedDataCollection)m_lvSummaries.Tag;
					// ToString("N") gives, for example, "1,234.00", which becomes "1,234 Summaries
					// Found". A count of 0 or 1 uses the singular "Summary".
					this.m_lblSummaryCount.Text = sharedData.Count.ToString("N").Replace(".00", "" ) + (sharedData.Count < 2? " Summary Found" : " Summaries Found");

					// populate the listview from the real data.  LET THE SORTING COMMENCE!!!
					m_lvSummaries.BeginUpdate();
					// bSort is always true, so every item is collected in rgLV and added with one
					// AddRange call, inside BeginUpdate/EndUpdate.
					bool bSort = true;
					           
					ListViewItem[] rgLV = new ListViewItem[sharedData.Count];
					int i = 0;
					foreach(ChatSummarySharedData data in sharedData)
					{
						string sChatType;
						// Any type other than OperatorInvited or OperatorForced is shown as
						// "Visitor Initiated".
						if(FenvaLio.SightMax.Chat.ChatType.OperatorInvited == data.ChatType)
						{
							sChatType = "Operator Invite";
						}
						else if(FenvaLio.SightMax.Chat.ChatType.OperatorForced == data.ChatType)
						{
							sChatType = "Operator Forced";
						}
						else
						{
							sChatType = "Visitor Initiated";
						}

						// For example, "123 (Persisted)" for a saved chat, or the runtime ID
						// followed by " (Runtime)" for one still on the server.
						string sFirstCol = data.IsChatPersisted ? data.DatabaseChatID + " (Persisted)": data.RuntimeChatID + " (Runtime)";
													 
						ListViewItem item = new ListViewItem(sFirstCol);
						item.SubItems.Add(data.ChatName);
						item.SubItems.Add(sChatType);
						// Site and queue names are indexed directly by ID. Only the operator
						// lookup has a fallback, DISPLAY_NULL.
						item.SubItems.Add(sharedData.Websites[data.WebsiteID]);
						item.SubItems.Add(sharedData.CallQueues[data.CallQueueID]);
						item.SubItems.Add(sharedData.Operators.ContainsKey(data.AcceptingOperatorID) ? sharedData.Operators[data.AcceptingOperatorID] : DISPLAY_NULL);
						// The stored times are shown in local time. The query compared them in
						// UTC.
						item.SubItems.Add(data.StartTime.ToLocalTime().ToString());
						item.SubItems.Add(data.EndTime.ToLocalTime().ToString());
						item.SubItems.Add(data.HasVisitorSegments ? "Y" : "N");
						item.SubItems.Add(data.PreChatSurveySkipped ? "N" : "Y"); // shown to be consistent with chat browser report: 'Pre-Chat Survey was Provided'
						item.SubItems.Add(data.TimedOut ? "Y" : "N");
                        item.SubItems.Add(data.TransferActvity ? "Y" : "N");
						item.SubItems.Add(data.JoinActivity ? "Y" : "N");

						// GetChat and DeleteChats read the summary back from this Tag.
						item.Tag = data;

						if(bSort)
						{
							rgLV[i++] = item;
						}
						else
						{
							m_lvSummaries.Items.Add(item);
						}
					}
					if(bSort)
					{
						// first add the items
						m_lvSummaries.Items.AddRange(rgLV);
					}
					m_lvSummaries.EndUpdate();
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageBox.Show(ex.Message, "Error Getting Chat Summary", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on both success and failure, so the button is always re-enabled and the
				// previous cursor restored.
				m_btnGetChatSummary.Enabled = true;
				Cursor.Current = currentCursor;
			}
		}

        private void ClearBrowser()
        {
            // Unlike ClearSummary, this also disables printing, because no chat is shown any more.
            m_btnPrint.Enabled = false;
            m_btnPrintPreview.Enabled = false;
            Helpers.ClearBrowser(m_ChatDisplay);
        }
		
		private void m_lvSummaries_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only a single selection shows a chat. With several selected, the browser is
				// cleared, but the delete button keeps the state set by the last single selection.
				if(m_lvSummaries.SelectedItems.Count == 1)
				{
					GetChat();
				}
				else
				{
					ClearBrowser();
					if(m_lvSummaries.SelectedItems.Count < 1)
					{
						m_DeleteChatBtn.Enabled = false;
					}
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		private void ClearSummary()
		{
			// whenever updating the model, whether it is for a change in criteria,
			// or appending additional information => WIPE THE CHAT CLEAN!
			m_htRuntimeChats.Clear();
			// Both caches are emptied, so fetched chats are reused only within one search result.
			m_htPersistedChats.Clear();


			m_lvSummaries.Items.Clear();

			this.m_lblSummaryCount.Text = "";
            // Calls Helpers.ClearBrowser directly, so the print buttons keep their current enabled
            // state.
            Helpers.ClearBrowser(m_ChatDisplay);
			// A null Tag tells GetChatSummary to start a new collection with the first page.
			m_lvSummaries.Tag = null;
		}

		private void LoadChatDisplay(string sHTML)
		{
			// Clears the page and applies the stylesheet from the form settings, then wraps the
			// chat HTML in a div appended to the body. Printing is enabled only once this has
			// succeeded.
			HtmlDocument hd = Helpers.ClearBrowserAndSetStyles(m_ChatDisplay, settings.CSSUrl);

			HtmlElement div = hd.CreateElement("Div");
			div.InnerHtml = sHTML;

			HtmlElement body = hd.Body;
			body.AppendChild(div);
            m_btnPrint.Enabled = true;
            m_btnPrintPreview.Enabled = true;
		}

		private void ChatHistoryDlg_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			try
			{
				// called to notify of window closing:
				if(m_ClosedHandler != null)
				{
					// Lets the owner learn that the dialog has closed. Exceptions from the
					// callback are only traced.
					m_ClosedHandler(this, new EventArgs());
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		private void GetChat()
		{
			if(m_lvSummaries.SelectedItems.Count == 0)
			{
				ClearBrowser();
				return;
			}
			ListViewItem selectedItem = m_lvSummaries.SelectedItems[0];

			// if the current operator is a site admin or ACCOUNT admin, allow deletion
			ChatSummarySharedData chatSummaryData = (ChatSummarySharedData)selectedItem.Tag;

			// Delete is allowed for account admins or for admins of the chat's website. This is
			// checked on every single selection.
			if(m_GuiData.AccountData.Me.SharedData.Permissions.IsAccountAdmin ||
				m_GuiData.AccountData.Me.IsSiteAdmin(chatSummaryData.WebsiteID))
			{
				m_DeleteChatBtn.Enabled = true;
			}
			else
			{
				m_DeleteChatBtn.Enabled = false;
			}

			// use the cached persisted/runtime key
			Hashtable hash;
			int key;
			// Persisted and runtime chats are cached separately, because their IDs come from
			// different number spaces.
			if(chatSummaryData.IsChatPersisted)
			{
				key = chatSummaryData.DatabaseChatID;
				hash = m_htPersistedChats;
			}
			else
			{
				key = chatSummaryData.RuntimeChatID;
				hash = m_htRuntimeChats;
			}
			// The "as" cast yields null when the key is absent, which is what triggers the fetch.
			HistoricalChatSharedData historicChat = hash[key] as HistoricalChatSharedData;
			if(historicChat == null)
			{
				// it wasn't in the hashtable; the chat has not been fetched;
				// we must fetch it, cache it, then show it
				historicChat = m_GuiData.GetChatFromSummary(chatSummaryData);
				// The fetch happens only when the key is absent, so the Add does not meet a
				// duplicate key for this chat.
				hash.Add(key, historicChat);
			}
			ChatSummarySharedDataCollection sharedData = (ChatSummarySharedDataCollection)m_lvSummaries.Tag;

			// This flag goes to the formatter. It repeats the admin test, but reads
			// LoggedInOperator and the fetched chat's WebsiteID.
			bool bHasChatAdministrationPermissions = m_GuiData.LoggedInOperator.IsSiteAdmin(historicChat.WebsiteID) 
				|| m_GuiData.LoggedInOperator.SharedData.Permissions.IsAccountAdmin;
			string sHTML = FenvaLio.SightMax.Utility.FormatHistoricChat.Format(historicChat, 
				sharedData.Operators, 
				sharedData.Websites[historicChat.WebsiteID], 
				sharedData.CallQueues[historicChat.CallQueueID], 
				bHasChatAdministrationPermissions);

			LoadChatDisplay(sHTML);
		}

		/// <summary>
		/// This method builds the Select statement based on what information is of importance:  
		/// 'where' criteria:  specific websites, date range, restricting chat type, specific operator
		/// lastly, appends to the summary cache.  when calling this method multiple times (it should be in a loop
		/// there could potentially (its not such a good idea) be 2 billion records to pull down, hence getting them 5000 at a time)
		/// </summary>
		/// <param name="nStartingChatID"></param>
		/// <param name="nMaxSummaries"></param>
		/// <param name="nLastChatID"></param>
		/// <returns></returns>
		private int GetChatSummary(int nStartingChatID, int nMaxSummaries, out int nLastChatID) 
		{
			StringBuilder sbSelectTop = new StringBuilder();
			// The page size becomes TOP n. The column list is indented with "\r\n   ", which is
			// collapsed later.
			sbSelectTop.Append("SET NOCOUNT ON\r\nSELECT TOP ")
				.Append(nMaxSummaries)
				.Append("\r\n" + 
				"   ID,\r\n" +
				"   SessionID,\r\n" +
				"   StartTime,\r\n" +
				"   EndTime,\r\n" +
				"   ChatName,\r\n" +
				"   WebsiteID,\r\n" +
				"   CallQueueID,\r\n" +
				"   AcceptingOperatorID,\r\n" +
				"   ChatType,\r\n" +
				"   PreChatSurveySkipped,\r\n" +
				"   TimedOut,\r\n" +
				"   TransferActivity,\r\n" +
				"   JoinActivity,\r\n" +
				"   HasVisitorSegments,\r\n" +
				"   Accepted\r\n" +
				"FROM tblChats");
			StringBuilder sbWhere = new StringBuilder();
			// Keyset paging: together with ORDER BY ID, each call returns the next rows at or
			// above nStartingChatID.
			sbWhere.Append("\r\nWHERE ID >= ").Append(nStartingChatID).Append(" AND \r\n");

			// -1 tells GetEndedChatSummaries that the site, queue or operator is not restricted.
			int nSite = -1, nQueue = -1, nOperator = -1;
			if(m_cboSite.SelectedIndex > 0)
			{
				GuiWebsite website = ((SiteHolder)m_cboSite.SelectedItem).Website;
				sbWhere.Append(FormatWhereClauseItem("WebsiteID = " + website.SharedData.DataBaseID));
				nSite = website.SharedData.DataBaseID;

				// A queue is filtered only when a specific site is chosen. The queue combo's index
				// 0 means all queues of that site.
				if(m_cboQueue.SelectedIndex > 0)
				{
					GuiCallQueue queue = ((QueueHolder)m_cboQueue.SelectedItem).CallQueue;
					sbWhere.Append(FormatWhereClauseItem("CallQueueID = " + queue.SharedData.DataBaseID));
					nQueue = queue.SharedData.DataBaseID;
				}
			}
			else
			{
				// all sites is selected.  add all queues to the where clause
				// restrict by:  "CallQueueID in (1, 2, 3,  4, 5)"
				string sWhere = "";
				// this only happens when all sites are selected in the combo box, so, enumerate the combobox
				// and enumerate the queues
				foreach(SiteHolder site in m_cboSite.Properties.Items)
				{
					// Collects the queue IDs of every listed site. For example, sites with queues
					// 1, 2 and 5 give "CallQueueID IN (1,2,5)", so results stay within this
					// account's queues.
					GuiWebsite website = site.Website;
					if(website == null)
						continue;	// that's the 'ALL WEBSITES', and should be skipped
					foreach(GuiCallQueue queue in website.CallQueues.Values)
					{
						if(sWhere.Length == 0)
						{
							sWhere = queue.SharedData.DataBaseID.ToString();
						}
						else
						{
							sWhere += "," + queue.SharedData.DataBaseID.ToString();
						}
					}
				}
				sbWhere.Append(FormatWhereClauseItem("CallQueueID IN (" + sWhere + ")"));
			}

			DateTime dtMin = new DateTime();

			DateTime dtMax = new DateTime();
			if(m_chkSpecificDateRange.Checked)
			{
				// Range errors from GetMinMaxDT propagate to the click handler, which shows them.
				GetMinMaxDT(out dtMin, out dtMax);
                // The Sql query expects UTC times, so convert from local time to utc
                dtMin = dtMin.ToUniversalTime();
                dtMax = dtMax.ToUniversalTime();
                
				// StartTime >= From and EndTime <= To, so a chat must lie entirely inside the
				// range. The invariant culture keeps the ISO-like format independent of the user's
				// locale.
				sbWhere.Append(FormatWhereClauseItem("StartTime >= '" + dtMin.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'"));
				sbWhere.Append(FormatWhereClauseItem("EndTime <= '" + dtMax.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'"));
			}

			if(m_chkSearchChatName.Checked)
			{
				if(this.m_txtChatName.Text.Length == 0)
				{
					throw new ApplicationException("No name was entered for the chat name search");
				}
				// Single quotes are doubled for the SQL string literal, so it's becomes it''s. A
				// non-exact search becomes LIKE '%text%', matching the text anywhere in the name.
				string sName = m_txtChatName.Text.Replace("'", "''");
				if(m_chkChatNameExact.Checked)
				{
					sbWhere.Append(FormatWhereClauseItem(string.Format("ChatName = '{0}'", sName)));
				}
				else
				{
					sbWhere.Append(FormatWhereClauseItem(string.Format("ChatName LIKE '%{0}%'", sName)));
				}

			}

			if(m_chkTransferActivity.Checked)
			{
				sbWhere.Append(FormatWhereClauseItem("TransferActivity = 1"));
			}
			if(m_chkJoinActivity.Checked)
			{
				sbWhere.Append(FormatWhereClauseItem("JoinActivity = 1"));
			}

			// There is no unrestricted option: checked means Accepted = 1 and unchecked means
			// Accepted = 0.
			if(m_chkAcceptedOnly.Checked)
			{
				sbWhere.Append(FormatWhereClauseItem("Accepted = 1"));
			}
			else
			{
				sbWhere.Append(FormatWhereClauseItem("Accepted = 0"));
			}

			if(m_chkVisitorResponse.Checked)
			{
				sbWhere.Append(FormatWhereClauseItem("HasVisitorSegments = 1"));
			}

			if(m_chkChatTimedOut.Checked)
			{
				sbWhere.Append(FormatWhereClauseItem("TimedOut = 1"));
			}

			if(m_chkPreChatSurveySkipped.Checked)
			{
				sbWhere.Append(FormatWhereClauseItem("PreChatSurveySkipped = 1"));
			}

			if(m_chkRestrictChatType.Checked)
			{
				// Throws if neither type box is checked, which aborts the whole search.
				ValidateChatTypeCheckBoxes();

				// When both types are checked, no clause is added. When exactly one is checked,
				// ChatType is compared to that enum value cast to byte.
				if(m_chkVisitorInitiated.Checked && m_chkOperatorInvited.Checked)
				{
					// both are checked.  not restricted/ignored
					Trace.WriteLine("All chat types were selected which is essentially non-constraining");
				}
				else if (m_chkVisitorInitiated.Checked && !m_chkOperatorInvited.Checked)
				{
					// visitor initiated
					sbWhere.Append(FormatWhereClauseItem("ChatType = " + (byte)FenvaLio.SightMax.Chat.ChatType.VisitorInitiated));
				}
				else if (m_chkOperatorInvited.Checked && !m_chkVisitorInitiated.Checked)
				{
					// operator invited
					sbWhere.Append(FormatWhereClauseItem("ChatType = " + (byte)ChatType.OperatorInvite));
				}
			}

			if(m_cboAcceptingOperator.SelectedIndex > 0)
			{
				// Index 0 is the "All Operators" null holder, so any higher index has an operator.
				OperatorHolder opHolder = m_cboAcceptingOperator.SelectedItem as OperatorHolder;
				GuiOperatorAgent op = opHolder.Operator;
				sbWhere.Append(FormatWhereClauseItem("AcceptingOperatorID = " + op.SharedData.DataBaseID));
				nOperator = op.SharedData.DataBaseID;
			}

			// remove the trailing " AND\r\n"
			string sWhere2 = sbWhere.ToString();
			// Removes 6 characters, " AND\r\n". The Accepted clause is always appended, so the
			// WHERE text always ends with that suffix from FormatWhereClauseItem.
			sWhere2 = sWhere2.Substring(0, sWhere2.Length - 6);

			string sSelect = sbSelectTop.ToString() + "\r\n" + sWhere2 + " ORDER BY ID";
			// remove line breaks and tabs:
			sSelect = sSelect.Replace("\r\n   ", " ");
			sSelect = sSelect.Replace("\r\n", " ");


			// tell guidata to cache the summary
			int nRecordsLeft;
			// GuiData runs the query and reports the number of matching rows still left beyond
			// this page.
			ChatSummarySharedDataCollection chats = m_GuiData.GetEndedChatSummaries(sSelect, out nRecordsLeft, nSite, nQueue, nOperator);


			// save the last chat ID
			nLastChatID = -1;

			foreach(ChatSummarySharedData summary in chats)
			{
				// The page's highest database ID is returned, and stays -1 for an empty page.
				if(summary.DatabaseChatID > nLastChatID)
				{
					nLastChatID = summary.DatabaseChatID;
				}
			}

			Trace.WriteLine("Number of summmaries: " + chats.Count + " \nNumber of chats left: " + nRecordsLeft);
			// append to the collection:

			if(m_lvSummaries.Tag == null)
			{
				// The first page becomes the Tag. Later pages are combined with it through the
				// collection type's += operator.
				m_lvSummaries.Tag = chats;
			}
			else
			{
				ChatSummarySharedDataCollection col = (ChatSummarySharedDataCollection)m_lvSummaries.Tag;
				col += chats;
			}
			// A short page returns 0, which ends the caller's loop. A full page returns the
			// remaining count from GuiData.
			return chats.Count < nMaxSummaries ? 0 : nRecordsLeft;
		}

		private void ValidateChatTypeCheckBoxes() 
		{
			if(!m_chkVisitorInitiated.Checked &&
				!m_chkOperatorInvited.Checked)
			{
				// Called both when a type box changes and during query building. The message box
				// appears before the throw, so callers only trace or show the message again.
				string sMsg = "When restricting the type of chat to search for, at least one type must be selected.";
                MessageBox.Show(sMsg, "Chat Type Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                throw new ApplicationException(sMsg);
			}
		}

		/// <summary>
		/// For example, "TimedOut = 1" becomes "   TimedOut = 1 AND\r\n".
		/// </summary>
		private string FormatWhereClauseItem(string sWhere) 
		{

			// including \r so printing the select statement looks prettier
			// format is:  '"   " + sWhere + " AND\r\n"

			return string.Format("   {0} AND\r\n", sWhere);
		}


		#endregion

		/// <summary>
		/// Handles SelectedIndexChanged of the site combo. The queue list is always rebuilt with
		/// "All Queues" first, and selecting index 0 leaves the queue combo disabled.
		/// </summary>
		private void m_cboSite_Click(object sender, System.EventArgs e)
		{
			try
			{
				// clear all the queues
				m_cboQueue.Properties.Items.Clear();
				m_cboQueue.Properties.Items.Add(new QueueHolder(null));

				if(m_cboSite.SelectedIndex == 0)
				{
					// disable the 'queue' combobox
					m_cboQueue.Enabled = false;
				}
				else
				{
					GuiWebsite website = ((SiteHolder)m_cboSite.SelectedItem).Website;
					foreach(GuiCallQueue queue in website.CallQueues.Values)
					{
						m_cboQueue.Properties.Items.Add(new QueueHolder(queue));
					}
					m_cboQueue.Enabled = true;
				}
				// Resets the queue choice to "All Queues" after each site change.
				m_cboQueue.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Combo item wrappers, here and in the two classes below: ToString supplies the shown
		/// text, and a null payload stands for the "All" entry at index 0.
		/// </summary>
		private class SiteHolder
		{
			private GuiWebsite _website;
			public SiteHolder(GuiWebsite ws)
			{
				_website = ws;
			}

			public GuiWebsite Website
			{
				get
				{
					return _website;
				}
			}

			public override string ToString()
			{
				if(_website != null)
				{
					return _website.SharedData.Name;
				}
				return "All Sites";
			}
		}

		private class QueueHolder
		{
			private GuiCallQueue _queue;
			public QueueHolder(GuiCallQueue cq)
			{
				_queue = cq;
			}

			public GuiCallQueue CallQueue
			{
				get
				{
					return _queue;
				}
			}
			public override string ToString()
			{
				if(_queue != null)
				{
					return _queue.SharedData.Name;
				}

				return "All Queues";
			}
		}

		private class OperatorHolder
		{
			private GuiOperatorAgent _op;
			public OperatorHolder(GuiOperatorAgent op)
			{
				_op = op;
			}

			public GuiOperatorAgent Operator
			{
				get
				{
					return _op;
				}
			}
			public override string ToString()
			{
				if(_op != null)
				{
					return _op.SharedData.Name;
				}
				return "All Operators";
			}
		}
	}
}

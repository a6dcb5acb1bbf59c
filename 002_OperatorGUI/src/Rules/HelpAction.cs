/*
 * Shows a fixed help window that explains rule actions and the tags that can be placed in their
 * text. The constructor first builds the designer layout. It then fills two in-memory DataTables
 * and binds each one to a card-view grid: one lists each action with its expected value and
 * result, and the other lists tags with their descriptions. Both card views and both summary memos
 * are set read-only, so the window only displays data. The tables are rebuilt each time a new form
 * instance is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data;

namespace FenvaLio.SightMax.OperatorGUIv3.Rules
{
    /// <summary>
    /// The controls dock in reverse order of how they were added. The summary group takes the top
    /// first, then the action grid below it, then the email group. The tag grid fills whatever
    /// height is left of the 761-pixel client area.
    /// </summary>
    public class HelpAction : XtraForm
    {
        #region Designer
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// The designer controls are released through the form's Controls collection instead.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// When disposing is true, the form releases the container (if one exists) before the base
        /// Form disposes its child controls. When disposing is false, only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpAction));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.m_ActionGC = new DevExpress.XtraGrid.GridControl();
            this.cardView1 = new DevExpress.XtraGrid.Views.Card.CardView();
            this.m_ActionNameCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_ValueCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.m_ResultCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_tagsGC = new DevExpress.XtraGrid.GridControl();
            this.cardView2 = new DevExpress.XtraGrid.Views.Card.CardView();
            this.m_CustomTagCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_CustomTagDescCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ActionGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tagsGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.memoEdit1);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(354, 76);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "Summary";
            // 
            // memoEdit1
            // 
            this.memoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEdit1.EditValue = resources.GetString("memoEdit1.EditValue");
            this.memoEdit1.Location = new System.Drawing.Point(2, 20);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.ReadOnly = true;
            this.memoEdit1.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoEdit1.Size = new System.Drawing.Size(350, 54);
            this.memoEdit1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 23);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0, 13);
            this.labelControl1.TabIndex = 0;
            // 
            // m_ActionGC
            // 
            this.m_ActionGC.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_ActionGC.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_ActionGC.EmbeddedNavigator.Name = "";
            this.m_ActionGC.Location = new System.Drawing.Point(0, 76);
            this.m_ActionGC.MainView = this.cardView1;
            this.m_ActionGC.Name = "m_ActionGC";
            this.m_ActionGC.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
            this.m_ActionGC.Size = new System.Drawing.Size(354, 301);
            this.m_ActionGC.TabIndex = 1;
            this.m_ActionGC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardView1});
            // 
            // cardView1
            // 
            this.cardView1.CardCaptionFormat = "Record [{0} of {1}]";
            this.cardView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_ActionNameCol,
            this.m_ValueCol,
            this.m_ResultCol});
            this.cardView1.FocusedCardTopFieldIndex = 0;
            this.cardView1.GridControl = this.m_ActionGC;
            this.cardView1.Name = "cardView1";
            this.cardView1.OptionsBehavior.AutoHorzWidth = true;
            this.cardView1.OptionsBehavior.Editable = false;
            this.cardView1.OptionsBehavior.FieldAutoHeight = true;
            this.cardView1.OptionsFilter.AllowFilterEditor = false;
            this.cardView1.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.cardView1.OptionsView.ShowCardCaption = false;
            this.cardView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.cardView1.OptionsView.ShowQuickCustomizeButton = false;
            // 
            // m_ActionNameCol
            // 
            this.m_ActionNameCol.Caption = "Action";
            this.m_ActionNameCol.FieldName = "ActionName";
            this.m_ActionNameCol.Name = "m_ActionNameCol";
            this.m_ActionNameCol.OptionsColumn.AllowEdit = false;
            this.m_ActionNameCol.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_ActionNameCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_ActionNameCol.OptionsColumn.ReadOnly = true;
            this.m_ActionNameCol.OptionsFilter.AllowFilter = false;
            this.m_ActionNameCol.Visible = true;
            this.m_ActionNameCol.VisibleIndex = 0;
            // 
            // m_ValueCol
            // 
            this.m_ValueCol.Caption = "Expected Value";
            this.m_ValueCol.ColumnEdit = this.repositoryItemMemoEdit1;
            this.m_ValueCol.FieldName = "Value";
            this.m_ValueCol.Name = "m_ValueCol";
            this.m_ValueCol.OptionsColumn.AllowEdit = false;
            this.m_ValueCol.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.m_ValueCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_ValueCol.OptionsColumn.ReadOnly = true;
            this.m_ValueCol.OptionsFilter.AllowFilter = false;
            this.m_ValueCol.Visible = true;
            this.m_ValueCol.VisibleIndex = 1;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // m_ResultCol
            // 
            this.m_ResultCol.Caption = "Result";
            this.m_ResultCol.ColumnEdit = this.repositoryItemMemoEdit1;
            this.m_ResultCol.FieldName = "Result";
            this.m_ResultCol.Name = "m_ResultCol";
            this.m_ResultCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_ResultCol.OptionsFilter.AllowFilter = false;
            this.m_ResultCol.Visible = true;
            this.m_ResultCol.VisibleIndex = 2;
            // 
            // m_tagsGC
            // 
            this.m_tagsGC.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_tagsGC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tagsGC.EmbeddedNavigator.Name = "";
            this.m_tagsGC.Location = new System.Drawing.Point(0, 477);
            this.m_tagsGC.MainView = this.cardView2;
            this.m_tagsGC.Name = "m_tagsGC";
            this.m_tagsGC.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit2});
            this.m_tagsGC.Size = new System.Drawing.Size(354, 284);
            this.m_tagsGC.TabIndex = 3;
            this.m_tagsGC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardView2});
            // 
            // cardView2
            // 
            this.cardView2.CardCaptionFormat = "Record [{0} of {1}]";
            this.cardView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_CustomTagCol,
            this.m_CustomTagDescCol});
            this.cardView2.FocusedCardTopFieldIndex = 0;
            this.cardView2.GridControl = this.m_tagsGC;
            this.cardView2.Name = "cardView2";
            this.cardView2.OptionsBehavior.AutoHorzWidth = true;
            this.cardView2.OptionsBehavior.Editable = false;
            this.cardView2.OptionsBehavior.FieldAutoHeight = true;
            this.cardView2.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.cardView2.OptionsView.ShowCardCaption = false;
            this.cardView2.OptionsView.ShowCardExpandButton = false;
            this.cardView2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.cardView2.OptionsView.ShowQuickCustomizeButton = false;
            // 
            // m_CustomTagCol
            // 
            this.m_CustomTagCol.Caption = "Tag";
            this.m_CustomTagCol.FieldName = "Tag";
            this.m_CustomTagCol.Name = "m_CustomTagCol";
            this.m_CustomTagCol.Visible = true;
            this.m_CustomTagCol.VisibleIndex = 0;
            // 
            // m_CustomTagDescCol
            // 
            this.m_CustomTagDescCol.Caption = "Description";
            this.m_CustomTagDescCol.ColumnEdit = this.repositoryItemMemoEdit2;
            this.m_CustomTagDescCol.FieldName = "Desc";
            this.m_CustomTagDescCol.Name = "m_CustomTagDescCol";
            this.m_CustomTagDescCol.Visible = true;
            this.m_CustomTagDescCol.VisibleIndex = 1;
            // 
            // repositoryItemMemoEdit2
            // 
            this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.memoEdit2);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl2.Location = new System.Drawing.Point(0, 377);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(354, 100);
            this.groupControl2.TabIndex = 2;
            this.groupControl2.Text = "Send Email Action";
            // 
            // memoEdit2
            // 
            this.memoEdit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEdit2.EditValue = resources.GetString("memoEdit2.EditValue");
            this.memoEdit2.Location = new System.Drawing.Point(2, 20);
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Properties.ReadOnly = true;
            this.memoEdit2.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoEdit2.Size = new System.Drawing.Size(350, 78);
            this.memoEdit2.TabIndex = 0;
            // 
            // HelpAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 761);
            this.Controls.Add(this.m_tagsGC);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.m_ActionGC);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "HelpAction";
            this.Text = "Action Help";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ActionGC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tagsGC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// The action grid binds to CreateActionTable's table by matching column FieldName values
        /// to DataTable column names ("ActionName", "Value", "Result"). If either side is renamed
        /// and the other is not, that card field shows empty.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_ActionGC;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        /// <summary>
        /// The tag grid shows CreateCustomTagTable's data through the FieldNames "Tag" and "Desc".
        /// Those names must match the DataTable columns exactly.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_tagsGC;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraGrid.Views.Card.CardView cardView1;
        private DevExpress.XtraGrid.Columns.GridColumn m_ActionNameCol;
        private DevExpress.XtraGrid.Columns.GridColumn m_ValueCol;
        private DevExpress.XtraGrid.Columns.GridColumn m_ResultCol;
        private DevExpress.XtraGrid.Views.Card.CardView cardView2;
        private DevExpress.XtraGrid.Columns.GridColumn m_CustomTagCol;
        private DevExpress.XtraGrid.Columns.GridColumn m_CustomTagDescCol;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;

        #endregion

        public HelpAction()
        {
            // This must run first, because both grid fields are null until InitializeComponent
            // creates them. Setting DataSource earlier would throw.
            InitializeComponent();

            // The two table builders touch separate grids and share no state, so their order does
            // not matter.
            CreateActionTable();
            CreateCustomTagTable();
        }

        private void CreateCustomTagTable()
        {
            // Columns added by name alone default to the string type, so every cell holds plain
            // text.
            DataTable table = new DataTable();
            table.Columns.Add("Tag");
            table.Columns.Add("Desc");
            // Each row pairs a tag string, written in braces exactly as listed, with its
            // description. Rows appear as cards in the order they are added here.
            table.Rows.Add(new object[] { "{ChatName}", "Gets the last name the visitor used in a chat" });
            table.Rows.Add(new object[] { "{IPAddress}", "Retrieves the IP Address of the Visitor" });
            table.Rows.Add(new object[] { "{LastChat}", "Retrieves the last chat of the Visitor (formatted in HTML)" });
            table.Rows.Add(new object[] { "{HostName}", "Retrieves the Visitor's HostName" });
            table.Rows.Add(new object[] { "{NumberOfVisits}", "The number of previous visits to the site by this Visitor" });
            table.Rows.Add(new object[] { "{NumberOfChats}", "The Visitor's number of previous chats" });
            table.Rows.Add(new object[] { "{NumberOfPages}", "The number of pages the Visitor viewed during the current session" });
            table.Rows.Add(new object[] { "{TotalTimeOnSite}", "Total time the Visitor spent on the site" });
            table.Rows.Add(new object[] { "{GeoLocation}", "Retrieves the Country, State/Province, City, ISP, and Organization of the Visitor" });
            table.Rows.Add(new object[] { "{Referrer}", "Retrieves the referrer of the page the Visitor is currently on" });
            table.Rows.Add(new object[] { "{Browser}", "Retrieves the name of the Browser the Visitor is using" });
            table.Rows.Add(new object[] { "{PageHistory}", "Retrieves the list of pages the Visitor viewed for the current session" });
            table.Rows.Add(new object[] { "{SessionStartTime}", "Retrieves the start time of the Visitor's session in UTC" });
            table.Rows.Add(new object[] { "{SessionEndTime}", "Retrieves the end time of the Visitor's session in UTC" });
            table.Rows.Add(new object[] { "{HasChatRequestWaiting}", "Returns True if the Visitor has an active chat request" });
            table.Rows.Add(new object[] { "{HasActiveChat}", "Returns True if the Visitor is currently in a chat" });
            table.Rows.Add(new object[] { "{Website}", "Returns the name of the website the Visitor was viewing" });
            table.Rows.Add(new object[] { "{Queue}", "If the Visitor is in a Chat, returns the Chat's Queue, otherwise returns the session's Queue" });
            table.Rows.Add(new object[] { "{CallQueueState}", "Returns the state of the current Queue the Visitor is browsing" });
            table.Rows.Add(new object[] { "{QueryString}", "Returns the query string of the page the visitor is currently viewing" });
            table.Rows.Add(new object[] { "{Account}", "Returns the name of the Account the Visitor's session is a part of" });
            table.Rows.Add(new object[] { "{CurrentPage}", "Returns the address of the page the Visitor is currently viewing" });
            table.Rows.Add(new object[] { "{VisitorEmailAddress}", "Returns the Visitor's email address used in their last chat" });
            table.Rows.Add(new object[] { "{TotalPagesVisited}", "Returns the number of total pages visited by the Visitor in the current session" });
            table.Rows.Add(new object[] { "{LastOperatorToChat}", "Returns the name of the last Operator to chat with the Visitor" });

            // Setting DataSource replaces anything previously bound. The grid keeps a reference to
            // this table for the life of the form.
            m_tagsGC.DataSource = table;
        }

        private void CreateActionTable()
        {
            // The three columns are added in this order so that indexes 0, 1 and 2 below refer to
            // ActionName, Value and Result.
            DataTable actionsData = new DataTable();
            actionsData.Columns.Add("ActionName");
            actionsData.Columns.Add("Value");
            actionsData.Columns.Add("Result");

            // NewRow gives a row that has the table's schema but is not yet part of the table. For
            // example, pushRow[0] sets ActionName to "Invite Visitor". Rows built this way appear
            // only after Rows.Add is called on them further down.
            DataRow pushRow = actionsData.NewRow();
            pushRow[0] = "Invite Visitor";
            pushRow[1] = "No Value Expected";
            pushRow[2] = "Sends a normal invite to the visitor";

            DataRow pushSessionRow = actionsData.NewRow();
            pushSessionRow[0] = "Push Visitor Session";
            // The Value field describes the kind of input the action expects, shown here with an
            // example URL. It is not checked against anything.
            pushSessionRow[1] = "Fully Qualified URL (ex: http://www.website.example)";
            pushSessionRow[2] = "Pushes the visitor to the specified URL";


            DataRow sendTextInviteRow = actionsData.NewRow();
            sendTextInviteRow[0] = "Send Text Invite";
            sendTextInviteRow[1] = "Text";
            sendTextInviteRow[2] = "The visitor will be sent a text invite with the specified string";

            DataRow endChatRow = actionsData.NewRow();
            endChatRow[0] = "End Chat";
            endChatRow[1] = "No Value Expected";
            endChatRow[2] = "Ends the chat the visitor is participating in.";

            DataRow sendEmailRow = actionsData.NewRow();
            sendEmailRow[0] = "Send Email";
            sendEmailRow[1] = "Text";
            sendEmailRow[2] = "Sends an email to the specified recipient from the specified sender";

            DataRow chatSegmentRow = actionsData.NewRow();
            chatSegmentRow[0] = "Send Chat Segment";
            chatSegmentRow[1] = "Text";
            chatSegmentRow[2] = "Sends a text chat segment to the visitor.  The segment will appear to come from the Operator";

            DataRow banVisitorRow = actionsData.NewRow();
            banVisitorRow[0] = "Ban Visitor";
            banVisitorRow[1] = "No Value Expected";
            banVisitorRow[2] = "Bans the visitor from chatting with Operators";

            DataRow alertOperatorRow = actionsData.NewRow();
            alertOperatorRow[0] = "Alert Operator";
            alertOperatorRow[1] = "Text";
            alertOperatorRow[2] = "Sends an alert to all the operators, displaying the specified value";

            DataRow terminateRow = actionsData.NewRow();
            terminateRow[0] = "Terminate All Other Rules";
            terminateRow[1] = "No Value Expected";
            terminateRow[2] = "When this rule is triggered, it prevents any more rules from being triggered";

            // The order of these Add calls sets the order of the cards, from "Invite Visitor"
            // first to "Terminate All Other Rules" last. Moving a call moves its card, and leaving
            // one out hides that action even though its row was built.
            actionsData.Rows.Add(pushRow);
            actionsData.Rows.Add(pushSessionRow);
            actionsData.Rows.Add(sendTextInviteRow);
            actionsData.Rows.Add(endChatRow);
            actionsData.Rows.Add(sendEmailRow);
            actionsData.Rows.Add(chatSegmentRow);
            actionsData.Rows.Add(banVisitorRow);
            actionsData.Rows.Add(alertOperatorRow);
            actionsData.Rows.Add(terminateRow);

            // The action grid binds after all nine rows have been added, so the card view displays
            // the complete list.
            m_ActionGC.DataSource = actionsData;
        }
    }
}

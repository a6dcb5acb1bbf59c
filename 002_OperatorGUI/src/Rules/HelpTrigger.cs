/*
 * Builds a fixed-size tool window with a read-only summary memo docked at the top and a card view
 * filling the rest. The constructor first creates the controls, then CreateTriggerTable fills a
 * three-column DataTable with one row per trigger and binds it to the grid. The card columns find
 * their data in the table by field name. Nothing in the window is editable, and each new window
 * builds its own table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Card;

namespace FenvaLio.SightMax.OperatorGUIv3.Rules
{
    /// <summary>Read-only help window listing the rule triggers, the value each expects and when it fires.</summary>
    public class HelpTrigger : XtraForm
    {
        private GroupControl groupControl1;
        private MemoEdit memoEdit1;
        private GridControl m_TriggerGC;
        private CardView cardView1;

        public HelpTrigger()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the table is bound to the grid that call
            // creates.
            CreateTriggerTable();
        }

        /// <summary>
        /// Each columns entry pairs a caption with the DataTable column it binds to, and its width
        /// sits at the same index in widths. The grid is added before the summary group, so the
        /// group docks to the top first and the grid fills the space that remains.
        /// </summary>
        private void InitializeComponent()
        {
            groupControl1 = new GroupControl();
            memoEdit1 = new MemoEdit();
            m_TriggerGC = new GridControl();
            cardView1 = new CardView();
            SuspendLayout();

            memoEdit1.Dock = DockStyle.Fill;
            memoEdit1.Properties.ReadOnly = true;
            memoEdit1.Text = "A rule runs its action when its trigger fires for a visitor of the rule's account, site or queue. "
                + "Some triggers compare a value: type it in the Value box as the trigger's Expected Value says.";
            groupControl1.Controls.Add(memoEdit1);
            groupControl1.Dock = DockStyle.Top;
            groupControl1.Size = new Size(354, 76);
            groupControl1.Text = "Summary";

            cardView1.OptionsBehavior.Editable = false;
            cardView1.OptionsView.ShowCardCaption = false;
            string[,] columns = { { "Trigger", "TriggerName" }, { "Expected Value", "Value" }, { "Fires When", "Result" } };
            int[] widths = { 110, 80, 160 };
            for (int i = 0; i < columns.GetLength(0); i++)
                cardView1.Columns.Add(new GridColumn { Caption = columns[i, 0], FieldName = columns[i, 1], Name = "m_" + columns[i, 1] + "Col", VisibleIndex = i, Width = widths[i] });
            m_TriggerGC.Dock = DockStyle.Fill;
            m_TriggerGC.MainView = cardView1;
            m_TriggerGC.ViewCollection.Add(cardView1);

            ClientSize = new Size(354, 600);
            Controls.Add(m_TriggerGC);
            Controls.Add(groupControl1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "HelpTrigger";
            Text = "Trigger Help";
            ResumeLayout(false);
        }

        /// <summary>
        /// These column names must match the FieldName values set in InitializeComponent, or a card
        /// field finds no data. The columns are untyped and hold strings. The 22 rows appear as
        /// cards in the order they are added.
        /// </summary>
        private void CreateTriggerTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("TriggerName");
            table.Columns.Add("Value");
            table.Columns.Add("Result");
            table.Rows.Add(new object[] { "Visitor Enters Site", "No Value Expected", "A visitor starts a new session on the site" });
            table.Rows.Add(new object[] { "Visitor Changes Page", "No Value Expected", "The visitor views another page" });
            table.Rows.Add(new object[] { "Visitor Declines Invite", "No Value Expected", "The visitor declines an invitation to chat" });
            table.Rows.Add(new object[] { "Returning Visitor", "No Value Expected", "A visitor who has been on the site before comes back" });
            table.Rows.Add(new object[] { "Query String Contains", "Text", "The query string of the visitor's page contains the text" });
            table.Rows.Add(new object[] { "Number Of Visits", "Number", "The visitor's number of visits to the site reaches the number" });
            table.Rows.Add(new object[] { "Visitor Starts Chat", "No Value Expected", "The visitor requests a chat" });
            table.Rows.Add(new object[] { "Visitor Ends Chat", "No Value Expected", "The visitor's chat ends" });
            table.Rows.Add(new object[] { "Visitor Chat Segment Contains", "Text", "Something the visitor says in a chat contains the text" });
            table.Rows.Add(new object[] { "Visitor City Contains", "Text", "The visitor's city contains the text" });
            table.Rows.Add(new object[] { "Visitor Country Contains", "Text", "The visitor's country contains the text" });
            table.Rows.Add(new object[] { "Number Of Pages Visited", "Number", "The visitor has viewed the number of pages in this session" });
            table.Rows.Add(new object[] { "Visitor Referrer Contains", "Text", "The referrer of the visitor's page contains the text" });
            table.Rows.Add(new object[] { "Visitor Browser", "Text", "The name of the visitor's browser contains the text" });
            table.Rows.Add(new object[] { "Visitor Idle On Page", "Number of seconds", "The visitor has stayed on one page for the number of seconds" });
            table.Rows.Add(new object[] { "Visitor Idle In Chat", "Number of seconds", "The visitor has said nothing in a chat for the number of seconds" });
            table.Rows.Add(new object[] { "Visitor Enters Page Address", "Page address (ex: http://www.website.example/page.htm)", "The visitor lands on a page whose address contains the text" });
            table.Rows.Add(new object[] { "Visitor Host Name", "Text", "The visitor's host name or IP address contains the text" });
            table.Rows.Add(new object[] { "Visitor State Or Province", "Text", "The visitor's state or province contains the text" });
            table.Rows.Add(new object[] { "Visitor Zip Code", "Text", "The visitor's ZIP code contains the text" });
            table.Rows.Add(new object[] { "Chat Request Timed Out", "No Value Expected", "No operator answered the visitor's chat request in time" });
            table.Rows.Add(new object[] { "Visitor Has Previous Chat", "No Value Expected", "The visitor has chatted before" });

            m_TriggerGC.DataSource = table;
        }
    }
}

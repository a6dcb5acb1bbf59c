/*
 * Drives the administrator reports dialog. The operator picks a date and time range, a report
 * type, a website, a sort key, an order and a page orientation, and the dialog turns that choice
 * into a C1Report saved as PDF, Excel or HTML. The Generate button copies every control value into
 * a ReportSettings object and starts the background worker, whose DoWork calls StartReportProcess
 * off the UI thread. That method checks the range, fetches the matching data collection from the
 * shared GuiData, sorts it, and builds a DataTable whose last row holds totals, then passes it to
 * RenderReport or RenderKeywordReport. Each renderer lays out its sections, then uses Invoke to
 * show the save dialog and open the written file on the dialog's thread. Progress reaches the bar
 * through ProgressChanged, and RunWorkerCompleted re-enables the button and reports errors that
 * escaped.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using C1.Win.C1Report;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.Reports;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using DevExpress.Skins;
namespace FenvaLio.SightMax.OperatorGUIv3.Reports
{
    public partial class ReportsDlg : DevExpress.XtraEditors.XtraForm
    {
        #region Member variables

        private GuiData m_GuiData; /* Reference to gui data */
        private EventHandler m_CloseHandler; /* Form close should notify controller thread */
        /// <summary>
        /// Column captions for the printed reports. RenderReport pairs caption i with DataTable
        /// column i, so each array must keep the count and order of the columns its
        /// ConstructDataTable overload adds: 5 for operators, 6 for visitors, 11 for chats and 8
        /// for websites.
        /// </summary>
        private string[] m_OperatorReportHeaders;
        private string[] m_visitorReportHeaders;
        private string[] m_ChatReportHeaders;
        private string[] m_WebsiteReportHeaders;
        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor that only builds the controls. It leaves m_GuiData, the close
        /// handler and every caption array null.
        /// </summary>
        public ReportsDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor the program uses. It turns on DevExpress form skins before the controls are
        /// created, gives the form its own Icon built from the passed one at the same size, fills
        /// the caption arrays, and keeps the shared data and the handler that FormClosed calls.
        /// </summary>
        internal ReportsDlg( GuiData guiData, EventHandler closeHandler, Icon icon)
        {
            SkinManager.EnableFormSkins();
            InitializeComponent();
            Icon = new Icon(icon, icon.Size);

            // Five captions in the order OperatorName, AcceptedChats, ChatInvites, IMsInitiated,
            // PercentageChats.
            m_OperatorReportHeaders = new string[] { "Operator Name", "Total Chats Accepted",
                                                     "Total Chats Invited", "Total IMs Initiated", "Percentage of chats" };

            // Six captions matching HostName, WebsiteName, IpAddress, TotalPages, TotalChats and
            // TotalTimeOnSite, in that order.
            m_visitorReportHeaders = new string[] { "Host Name", "Website", "IP Address",
                                                     "Total Pages Visited", "Total Chats", "Total Time on Site" };
            // Eleven captions in the order of the chat table columns, from ChatName through
            // AvgVisitorResponseTime.
            m_ChatReportHeaders = new string[] { "Chat Name", "Website Name", "Queue Name","Accepting Operator", "Total Visitor Segments",
                                                     "Total Operator Segments", "Start Time", "Waiting Time for Chat", "Chat Time","Avg Operator Response Time",
                                                    "Avg Visitor Response Time" };
            // Eight captions in the order of the website table columns, from WebsiteName through
            // AvgVisitorsPerDay.
            m_WebsiteReportHeaders = new string[] { "Website Name", "Total Visitors", "Offline Clicks", "Total Pre Chat Surveys",
                                                     "Total Skipped Surveys", "Total Chats",  "Avg Waiting Time for Chats", "Avg Visitors per Day" };
    

            // Every fetch goes through m_GuiData, and so does the account name printed in each
            // report header.
            m_GuiData = guiData;
            m_CloseHandler = closeHandler;
        }
        #endregion

        /// <summary>
        /// Delegate that is called to invoke methods on the main UI thread.
        /// </summary>
        public delegate void InvokeDelegate();

        /// <summary>
        /// Refills the sort list each time the report type changes, so the sort box only offers
        /// values of the selected report's own enum. StartReportProcess later casts the chosen item
        /// back to that enum type. The items are the enum values themselves: the box shows their
        /// ToString, and the selected object carries the value. Each known index also enables the
        /// website box.
        /// </summary>
        private void comboBoxReportSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Emptied before the switch, so an unknown index leaves no sort keys at all.
            this.comboBoxSorter.Properties.Items.Clear();

            switch( this.comboBoxReportSelector.SelectedIndex )
            {
                // Indexes follow the designer's item list for the report combo: 0 operator, 1
                // visitor, 2 chat, 3 website, 4 keyword.
                case 0:
                    this.comboBoxWebsiteSelector.Enabled = true;
                    comboBoxSorter.Properties.Items.Clear();
                    this.comboBoxSorter.Properties.Items.Add(OperatorReportSortingParameters.Operator);
                    this.comboBoxSorter.Properties.Items.Add(OperatorReportSortingParameters.AcceptedChats);
                    this.comboBoxSorter.Properties.Items.Add(OperatorReportSortingParameters.InvitedChats);
                    this.comboBoxSorter.Properties.Items.Add(OperatorReportSortingParameters.IMsInitiated);
                    this.comboBoxSorter.Properties.Items.Add(OperatorReportSortingParameters.Percentage);
                    break;
                    
                case 1:
                    this.comboBoxWebsiteSelector.Enabled = true;
                    comboBoxSorter.Properties.Items.Clear();
                    this.comboBoxSorter.Properties.Items.Add(VisitorReportSortingParameters.Host);
                    this.comboBoxSorter.Properties.Items.Add(VisitorReportSortingParameters.Chat);
                    this.comboBoxSorter.Properties.Items.Add(VisitorReportSortingParameters.Pages);
                    this.comboBoxSorter.Properties.Items.Add(VisitorReportSortingParameters.TotalTime);
                    this.comboBoxSorter.Properties.Items.Add(VisitorReportSortingParameters.IpAddress);
                    this.comboBoxSorter.Properties.Items.Add(VisitorReportSortingParameters.WebsiteName);
                    this.comboBoxSorter.Properties.Items.Add(VisitorReportSortingParameters.Sessions);
                    break;
                
                case 2:
                    this.comboBoxWebsiteSelector.Enabled = true;
                    comboBoxSorter.Properties.Items.Clear();
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.ChatName);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.CallQueue);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.OperatorMessages);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.VisitorMessages);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.StartTime);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.WaitingTime);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.ChatTime);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.WebsiteName);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.OperatorName);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.ResponseTime);
                    this.comboBoxSorter.Properties.Items.Add(ChatReportSortingParameters.VisitorResponseTime);
                    break;
                
                case 3:
                    this.comboBoxWebsiteSelector.Enabled = true;
                    comboBoxSorter.Properties.Items.Clear();
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.WebsiteName);
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.TotalVisitors);
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.Chats);
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.PreChatSurveys);
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.SkippedSurveys);
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.OfflineClicks);
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.AvgWaitingTime);
                    this.comboBoxSorter.Properties.Items.Add(WebsiteReportSortingParameters.AvgVisitorsPerDay);
                    break;

                case 4:
                    comboBoxWebsiteSelector.Enabled = true;
                    comboBoxSorter.Properties.Items.Clear();
                    comboBoxSorter.Properties.Items.Add(KeywordReportSortingParameters.Keyword);
                    comboBoxSorter.Properties.Items.Add(KeywordReportSortingParameters.TotalClicks);
                    comboBoxSorter.Properties.Items.Add(KeywordReportSortingParameters.TargetPage);
                    comboBoxSorter.Properties.Items.Add(KeywordReportSortingParameters.Domain);
                    comboBoxSorter.Properties.Items.Add(KeywordReportSortingParameters.ReferrelURL);
                    break;

                // Reached when no report is selected (SelectedIndex -1). The sort list then stays
                // empty.
                default:
                    Trace.WriteLine("Wrong sorter selection");
                    break;
            }
        }

         /// <summary>
        /// Converts the radio button and text boxes for the date into minimum and maximum DateTime representations
        /// </summary>
        /// <param name="dtMin">the minimum DateTime that the reports will use</param>
        /// <param name="dtMax">the maximum DateTime that the reports will use</param>
        /// <param name="rs">the report settings that were passed into the background worker</param>
        /// <exception cref="ApplicationException">if the user entered date range is invalid this exception is thrown</exception>
        private void GetMinMaxDT(out DateTime dtMin, out DateTime dtMax, ReportSettings rs)
        {
            // Dates and times come from separate picker controls. Each bound is rebuilt from the
            // date part of one value and the hour, minute and second of the other, with
            // milliseconds set to zero. For example, day D with a time of 09:30:15.750 becomes day
            // D at 09:30:15.000.
            DateTime min = new DateTime(rs.MinDate.Year, rs.MinDate.Month, rs.MinDate.Day, rs.MinTime.Hour, rs.MinTime.Minute, rs.MinTime.Second, 0);
            DateTime max = new DateTime(rs.MaxDate.Year, rs.MaxDate.Month, rs.MaxDate.Day, rs.MaxTime.Hour, rs.MaxTime.Minute, rs.MaxTime.Second, 0);

            // Equal bounds pass; only a start strictly after the end is rejected.
            // StartReportProcess catches this ApplicationException and shows its message to the
            // user instead of failing the worker.
            if (min > max)
                throw new ApplicationException("The minimum date and time must be less than the maximum date and time");

            // Both bounds are checked against the SQL limits in SqlConstants before any query is
            // made, and the message includes the limit itself.
            if (min < SqlConstants.MinSqlDateTime)
                throw new ApplicationException("The minimum date and time may not be less than: " + SqlConstants.MinSqlDateTime.ToString());

            if (max > SqlConstants.MaxSqlDateTime)
                throw new ApplicationException("The maximum date and time may not be greater than: " + SqlConstants.MaxSqlDateTime.ToString());

            // The out parameters are assigned only after every check passes. After a throw the
            // caller never reads them.
            dtMin = min;
            dtMax = max;
        }

        /// <summary>
        /// Fills the website list and sets the default date range.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private void ReportsDlg_Load(object sender, EventArgs e)
        {
            // Version 5.0 is Windows 2000 and is turned away. Versions 5.1, 5.2 and any major
            // version above 5 pass.
            if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor < 1)
            {
                MessageBox.Show("Due to compatibility issues reports can only be run on Windows XP, Windows 2003, or Windows Vista");
                Close();
            }

            ToolTip toolTip1 = new ToolTip();
            toolTip1.InitialDelay = 250;
            toolTip1.ReshowDelay = 250;

            // All is added first, so it is always item 0. StartReportProcess passes the selected
            // item on unchanged, so the data layer receives this string, a GuiWebsite, or null
            // when nothing is chosen.
            comboBoxWebsiteSelector.Properties.Items.Add("All");

            // Each website from the shared data is added as the object itself. The box shows its
            // ToString, and the report header later prints the same text.
            foreach (GuiWebsite qg in m_GuiData.Websites.Values)
                comboBoxWebsiteSelector.Properties.Items.Add(qg);

            // The default range runs from midnight today up to the current moment.
            dateTimeEndDate.DateTime = DateTime.Now;
            dateTimeEndTime.Time = DateTime.Now;
            datetimeStartDate.DateTime = DateTime.Now;
            // Only the hour, minute and second of this value are used later, by GetMinMaxDT.
            dateTimeStartTime.Time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            // Neither date picker can go past the time the dialog loaded, and both share the same
            // lower bound. This replaces the start picker's MinValue set in the designer.
            datetimeStartDate.Properties.MaxValue = dateTimeEndDate.Properties.MaxValue = DateTime.Now;
            datetimeStartDate.Properties.MinValue = new DateTime(2000, 1, 1);
            dateTimeEndDate.Properties.MinValue = datetimeStartDate.Properties.MinValue;

        }

        /// <summary>
        /// Cleanup closing form
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private void ReportsDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Tells the owner the dialog has closed and passes the dialog itself as sender. An
            // exception from the handler is only traced, so closing still completes.
            try
            {
                if (null != m_CloseHandler)
                    m_CloseHandler(this, new EventArgs());
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString());
            }
        }


        /// <summary>
        /// The Primary method that starts the report process, receives it's arguments from the UI in the form
        /// of a ReportSettings object.  This method also reports it's progress by interacting with the background
        /// workers ReportProgress method, which is passed to the background thread in the worker parameter.
        /// </summary>
        /// <param name="r">Arguments for the report thread (read type)</param>
        /// <param name="worker">Reference to the background worker thread that executes this method.</param>
        /// <remarks>
        /// This method calls the various Initialization and Rendering methods in the reports classes.
        /// This class is called from the background worker thread, it acts as the control or center for
        /// all ease of use in the reporting system.  This method is called by Background.RunWorkerAsync.
        /// </remarks>
        public void StartReportProcess(object r, BackgroundWorker worker)
        {
            // Progress moves in fixed steps: 25 on entry, 50 after the data fetch, 75 once the
            // table is built, and 100 after rendering. Each value reaches the bar through
            // ProgressChanged.
            worker.ReportProgress(25);

            //Allow cross thread manipulations of the reports
            Control.CheckForIllegalCrossThreadCalls = false;

            //local modify the startup parameters object of this thread
            ReportSettings rs = r as ReportSettings;

            // One variable per report type; only the one matching ReportIndex gets filled.
            OperatorActivityReportSharedDataCollection OptActReport = null;
            VisitorActivityReportSharedDataCollection IPActReport = null;
            WebsiteActivityReportSharedDataCollection WebActReport = null;
            ChatActivityReportSharedDataCollection ChtActivityReport = null;
            KeywordReportSharedDataCollection KeyWordReport = null;

            try
            {
                DateTime minDate;
                DateTime maxDate;
                // A bad range throws ApplicationException here. The first catch below handles it,
                // and no data is fetched.
                GetMinMaxDT(out minDate, out maxDate, rs);

                // Queries run in UTC while the pickers hold local time. The renderers receive the
                // bounds converted back with ToLocalTime, so the printed header shows local times.
                minDate = minDate.ToUniversalTime();
                maxDate = maxDate.ToUniversalTime();
                // Case numbers match the report combo: 0 operator, 1 visitor, 2 chat, 3 website, 4
                // keyword. The chat and website cases are written in the order 3 then 2, which
                // does not change how the switch dispatches.
                switch (rs.ReportIndex)
                {
                    case 0:
                        OptActReport = m_GuiData.GetOperatorActivityReport(minDate, maxDate, rs.WebsiteItem);
                        worker.ReportProgress(50);
                        // SortIndex is -1 when no sort key is chosen, and the collection then
                        // keeps the sort parameter it already has. Otherwise the selected item, an
                        // OperatorReportSortingParameters value placed in the list by the selector
                        // handler, is unboxed to int and cast back to the enum.
                        if (rs.SortIndex != -1)
                            OptActReport.SortingParameter = (OperatorReportSortingParameters)((int)rs.SortItem);
                        
                        // The collection's values are copied into an array and sorted with the
                        // elements' own comparison. The sort parameter has already been set on the
                        // collection at this point.
                        OperatorActivityReportSharedData[] OptReportData =  new OperatorActivityReportSharedData[OptActReport.Values.Count];
                        OptActReport.Values.CopyTo(OptReportData, 0);
                        Array.Sort<OperatorActivityReportSharedData>(OptReportData);

                        // OrderIndex 1 is Descending in the order combo. Both 0 (Ascending) and -1
                        // (nothing chosen) keep the sorted order.
                        if (rs.OrderIndex == 1)
                            Array.Reverse(OptReportData);

                        // The returned table ends with a totals row. RenderReport removes that row
                        // and prints it in the report footer.
                        DataTable OptactivityTable = ConstructDataTable(OptReportData);
                        worker.ReportProgress(75);
                        // The last argument selects the layout case in RenderReport and must match
                        // this report's caption array.
                        RenderReport(OptactivityTable, minDate.ToLocalTime(), maxDate.ToLocalTime(), 0);
                        break;
                    case 1:
                        // Same steps as the operator case, using visitor data and
                        // VisitorReportSortingParameters. It renders with index 1 and
                        // m_visitorReportHeaders.
                        IPActReport = m_GuiData.GetVisitorActivityReport(minDate, maxDate, rs.WebsiteItem);
                        worker.ReportProgress(50);
                        if (rs.SortIndex != -1)
                            IPActReport.SortingParameter = (VisitorReportSortingParameters)((int)rs.SortItem);

                        VisitorActivityReportSharedData[] IpReportData = new VisitorActivityReportSharedData[IPActReport.Values.Count];
                        IPActReport.Values.CopyTo(IpReportData, 0);
                        Array.Sort<VisitorActivityReportSharedData>(IpReportData);

                        if (rs.OrderIndex == 1)
                            Array.Reverse(IpReportData);

                        DataTable ActivityReportTable = ConstructDataTable(IpReportData);
                        worker.ReportProgress(75);
                        RenderReport(ActivityReportTable, minDate.ToLocalTime(), maxDate.ToLocalTime(), 1); 
                        break;
                    case 3:
                        // Website report: same fetch, sort and order steps, rendered with index 3
                        // and m_WebsiteReportHeaders.
                        WebActReport = m_GuiData.GetWebsiteActivityReport(minDate, maxDate, rs.WebsiteItem);
                        worker.ReportProgress(50);
                        if (rs.SortIndex != -1)
                            WebActReport.SortingParameter = (WebsiteReportSortingParameters)((int)rs.SortItem);

                        WebsiteActivityReportSharedData[] WebReportData = new WebsiteActivityReportSharedData[WebActReport.Values.Count];
                        WebActReport.Values.CopyTo(WebReportData, 0);
                        Array.Sort<WebsiteActivityReportSharedData>(WebReportData);

                        if (rs.OrderIndex == 1)
                            Array.Reverse(WebReportData);

                        DataTable WebActReportTable = ConstructDataTable(WebReportData);
                        worker.ReportProgress(75);
                        RenderReport(WebActReportTable, minDate.ToLocalTime(), maxDate.ToLocalTime(), 3);
                        break;
                    
                    case 2:
                        // Chat report: same steps, rendered with index 2 and m_ChatReportHeaders.
                        ChtActivityReport = m_GuiData.GetChatActivityReport(minDate, maxDate, rs.WebsiteItem);
                        worker.ReportProgress(50);
                        if (rs.SortIndex != -1)
                            ChtActivityReport.SortingParameter = (ChatReportSortingParameters)((int)rs.SortItem);

                        ChatActivityReportSharedData[] chatData = new ChatActivityReportSharedData[ChtActivityReport.Values.Count];
                        ChtActivityReport.Values.CopyTo(chatData, 0);
                        Array.Sort<ChatActivityReportSharedData>(chatData);

                        if (rs.OrderIndex == 1)
                            Array.Reverse(chatData);

                        DataTable ChtActReportTable = ConstructDataTable(chatData);
                        worker.ReportProgress(75);
                        RenderReport(ChtActReportTable, minDate.ToLocalTime(), maxDate.ToLocalTime(), 2);
                        break;
                    case 4:
                        // The keyword report uses the same fetch and sort steps but its own
                        // renderer. That renderer places fixed-width columns instead of using a
                        // caption array.
                        KeyWordReport = m_GuiData.GetKeywordActivityReport(minDate, maxDate, rs.WebsiteItem);
                        worker.ReportProgress(50);
                        if (rs.SortIndex != -1)
                            KeyWordReport.SortingParameter = (KeywordReportSortingParameters)((int)rs.SortItem);

                        KeywordDetailsReportSharedData[] keyWordData = new KeywordDetailsReportSharedData[KeyWordReport.Values.Count];
                        KeyWordReport.Values.CopyTo(keyWordData, 0);
                        Array.Sort<KeywordDetailsReportSharedData>(keyWordData);

                        if (rs.OrderIndex == 1)
                            Array.Reverse(keyWordData);

                        DataTable KeReportTable = ConstructDataTable(keyWordData);
                        worker.ReportProgress(75);
                        RenderKeywordReport(KeReportTable, minDate.ToLocalTime(), maxDate.ToLocalTime());

                        break;
                    // Reached when no report type is chosen (ReportIndex -1). Nothing is rendered,
                    // but progress still goes to 100.
                    default:
                        Trace.WriteLine("Invalid Selection from reports combo box");
                        break;
                }
                worker.ReportProgress(100);
            }
            catch (ApplicationException appException)
            {
                // Range errors from GetMinMaxDT end here. The message is shown and the exception
                // is not rethrown, so RunWorkerCompleted sees no error and only re-enables the
                // button.
                Trace.WriteLine(appException.ToString());
                MessageBox.Show(appException.Message, "Error generating report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                // Any other exception is traced and rethrown. BackgroundWorker then hands it to
                // RunWorkerCompleted as e.Error.
                Trace.WriteLine(e.ToString());
                throw;
            }            
        }

        /// <summary>
        /// Creates and starts a new report thread and performs call backs
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        /// <remarks>
        /// This method is called by the main thread and the report process is called inside the
        /// run asynchronous method.  In order for the report window to update the progress bar
        /// this method start the seperate thread using RunWorkerAsync and passes this thread a 
        /// report settings object, from the UI as it's parametor.</remarks>
        private void buttonGenerateReport_Click(object sender, EventArgs e)
        {
            // Stays disabled until RunWorkerCompleted runs. This also prevents a second
            // RunWorkerAsync call while the worker is busy, which BackgroundWorker rejects with
            // InvalidOperationException.
            buttonGenerateReport.Enabled = false;

            // Every control value is read here on the UI thread and carried to the worker in one
            // ReportSettings object.
            ReportSettings r = new ReportSettings();

            r.MaxDate = dateTimeEndDate.DateTime;
            r.MaxTime = dateTimeEndTime.Time;
            r.MinDate = datetimeStartDate.DateTime;
            r.MinTime = dateTimeStartTime.Time;
            // SelectedIndex is -1 for any combo left empty. StartReportProcess reads -1 as default
            // sort, ascending order, or no report.
            r.OrderIndex = comboBoxOrder.SelectedIndex;
            r.ReportIndex = comboBoxReportSelector.SelectedIndex;
            r.SortIndex = comboBoxSorter.SelectedIndex;
            r.SortItem = comboBoxSorter.SelectedItem;
            r.WebsiteIndex = comboBoxWebsiteSelector.SelectedIndex;
            // WebsiteItem holds the All string, a GuiWebsite, or null.
            r.WebsiteItem = comboBoxWebsiteSelector.SelectedItem;

            // the worker reports its progress and its end on this thread (Program.Main leaves the WinForms context uninstalled)
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // BackgroundWorker reads the current SynchronizationContext at the moment
            // RunWorkerAsync is called. Resetting it to null on the next line therefore does not
            // change where ProgressChanged and RunWorkerCompleted run.
            reportBackGroundWorker.RunWorkerAsync(r);
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
        }

        /// <summary>
        /// Method where the second thread starts.
        /// </summary>
        /// <param name="sender">the sender object, will be ReportBackgroundWorker</param>
        /// <param name="e">Must have Argument of ReportSettingsObject for starting the report process</param>
        private void reportBackGroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread; e.Argument is the ReportSettings built in the click
            // handler. Exceptions that StartReportProcess rethrows are caught by the worker and
            // passed to RunWorkerCompleted.
            BackgroundWorker worker = sender as BackgroundWorker;
            this.StartReportProcess(e.Argument, worker);
        }

        /// <summary>
        /// Method called cross thread to update the progress bar.
        /// </summary>
        /// <param name="sender">the sender object, will be ReportBackgroundWorker</param>
        /// <param name="e">contains a percent compleate value representing the progress of the backgroundworker thread.</param>
        private void reportBackGroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Receives the values 25, 50, 75 and 100 sent by StartReportProcess.
            this.reportProgressBar.EditValue = e.ProgressPercentage;
        }

        /// <summary>
        /// Method called when the background worker finishes it's work or encounters an error.
        /// </summary>
        /// <param name="sender">the sender object, will be ReportBackgroundWorker</param>
        /// <param name="e">contains an exception if Background worker did not complete successfully.</param>
        private void reportBackGroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //check for errors in background worker and report them to user
            if(e.Error != null)
            {
                // Only exceptions rethrown by StartReportProcess arrive here. Range errors were
                // already shown to the user inside that method.
                MessageBox.Show("Error Processting Reports.  This Operation Could Not Complete");
                Trace.WriteLine(e.Error);
            }
            // Re-enabled whether the run succeeded, failed, or stopped at a range check.
            this.buttonGenerateReport.Enabled = true;
        }

        #region Datatable Construction and report rendering

        /// <summary>
        /// Constructs a datatable from an array of keyword values
        /// </summary>
        /// <param name="report">an unsorted array of values to be inserted into a datatable</param>
        /// <returns>a DataTable containing the data from the array passed into the method</returns>
        private DataTable ConstructDataTable(KeywordDetailsReportSharedData[] report)
        {
            // The seven columns are added without a type, so they are string columns. Besides the
            // raw target page and referral URL, the table keeps shortened copies of both.
            // RenderKeywordReport shows the shortened text and links to the full value.
            DataTable table = new DataTable();

            // Running sum of clicks for the totals row.
            int total = 0;

            table.Columns.Add("Domain");
            table.Columns.Add("Keyword");
            table.Columns.Add("TargetPage");
            table.Columns.Add("TargetPageWithEllipsis");
            table.Columns.Add("ReferrelURL");
            table.Columns.Add("ReferrelURLWithEllipsis");
            table.Columns.Add("TotalClicks");

            for (int i = 0; i < report.Length; i++)
            {
                string h;
                if (report[i].TargetPage.StartsWith("https://"))
                    h = report[i].TargetPage.Substring(8);
                else
                    h = report[i].TargetPage.Substring(7);

                string display = null;
                // The whole address is shown when the part after the scheme has no slash, or when
                // its only slash is the last character. So a host alone, or a host followed by one
                // slash, is shown unchanged.
                if (h.IndexOf("/") < 0 || h.Length == h.IndexOf("/") + 1)
                    display = report[i].TargetPage;
                else
                {
                    // Otherwise the display is the first 15 characters of the full address, then
                    // ..., then the last path segment with its slash. A last segment of /page.html
                    // (10 characters) is kept whole after the ellipsis.
                    string end = h.Substring(h.LastIndexOf("/"));
                    // A last segment over 20 characters is cut to its first 18 characters, slash
                    // included, plus ..., so it is at most 21 characters long.
                    if (end.Length > 20)
                        end = h.Substring(h.LastIndexOf("/"), 18) + "...";
                    display = report[i].TargetPage.Substring(0, 15) + "..." + end;
                }                
                // Row values follow the column order above. The shortened referral URL comes from
                // FormatText.EliipseIfNeeded with a limit of 35.
                table.Rows.Add(new object[]{
                                                report[i].Domain,
                                                report[i].SearchKeywords,
                                                report[i].TargetPage,
                                                display,
                                                report[i].ReferrelURL,
                                                FenvaLio.SightMax.Utility.FormatText.EliipseIfNeeded(report[i].ReferrelURL, 35),
                                                report[i].TotalClicks});
                // Only the click count is summed; every other column has no total.
                total += report[i].TotalClicks;
            }
            // The totals row puts Total: in the Domain column, a dash in the five middle columns
            // and the click sum last. RenderKeywordReport removes this row and places its cells by
            // index in the report footer.
            table.Rows.Add(new object[]{
                                            "Total:",
                                            "-",
                                            "-",
                                            "-",
                                            "-",
                                            "-",
                                            total});
            return table;
        }

        /// <summary>
        /// Constructs a datatable from an array of operator values
        /// </summary>
        /// <param name="report">an unsorted array of values to be inserted into a datatable</param>
        /// <returns>a DataTable containing the data from the array passed into the method</returns>
        private DataTable ConstructDataTable(OperatorActivityReportSharedData[] report)
        {
            // Five string columns, in the same order as m_OperatorReportHeaders.
            DataTable table = new System.Data.DataTable();
            table.Columns.Add("OperatorName");
            table.Columns.Add("AcceptedChats");
            table.Columns.Add("ChatInvites");
            table.Columns.Add("IMsInitiated");
            table.Columns.Add("PercentageChats");

            int totalChats = 0;
            int chatInvites = 0;
            int imsinit = 0;

            for (int i = 0; i < report.Length; i++)
            {
                // The percentage is stored as text with a % suffix, so 42 becomes 42%.
                table.Rows.Add(new object[]{
                                                report[i].OperatorName,
                                                report[i].AcceptedChats,
                                                report[i].InvitedChats,
                                                report[i].IMsInitiated,
                                                report[i].PercentageChats + "%"});
                // Accepted chats, invitations and IMs are summed for the totals row. The
                // percentage column is not summed; that row always shows 100%.
                totalChats += report[i].AcceptedChats;
                chatInvites += report[i].InvitedChats;
                imsinit += report[i].IMsInitiated;
            }
            table.Rows.Add(new object[] {
                                            "Total:",
                                            totalChats,
                                            chatInvites,
                                            imsinit,
                                            "100%" });
            return table;

        }

        /// <summary>
        /// Constructs a datatable from an array of visitor (ip address like) values
        /// </summary>
        /// <param name="report">an unsorted array of values to be inserted into a datatable</param>
        /// <returns>a DataTable containing the data from the array passed into the method</returns>
        private DataTable ConstructDataTable(VisitorActivityReportSharedData[] report)
        {
            // Six columns matching m_visitorReportHeaders. Time on site is stored already
            // formatted by FormatText.FormatTimeSpan.
            DataTable table = new DataTable();

            table.Columns.Add("HostName");
            table.Columns.Add("WebsiteName");
            table.Columns.Add("IpAddress");
            table.Columns.Add("TotalPages");
            table.Columns.Add("TotalChats");
            table.Columns.Add("TotalTimeOnSite");

            int totalSessions = 0;
            int totalPagesVisited = 0;
            int totalChats = 0;
            long totalTimeInTicks = 0;

            for (int i = 0; i < report.Length; i++)
            {
                table.Rows.Add(new object[]{
                                                report[i].VisitorHostName,
                                                report[i].WebsiteName,
                                                report[i].IpAddress,
                                                report[i].PagesVisited,
                                                report[i].TotalChats,
                                                FormatText.FormatTimeSpan(report[i].TotalTimeOnSite.Ticks, false)});
                totalSessions += report[i].TotalSessions;
                totalPagesVisited += report[i].PagesVisited;
                totalChats += report[i].TotalChats;
                // Time is summed in ticks so the total can be formatted with the same
                // FormatTimeSpan call as the rows. For example, 90 and 30 minutes give two hours'
                // worth of ticks.
                totalTimeInTicks += report[i].TotalTimeOnSite.Ticks;
            }
            // Host name becomes Total:, and the website and IP columns get a dash because they
            // have no sum.
            table.Rows.Add(new object[]{
                                            "Total:",
                                            "-",
                                            "-",
                                            totalPagesVisited,
                                            totalChats,
                                            FormatText.FormatTimeSpan(totalTimeInTicks, false)});
            return table;
        }

        /// <summary>
        /// Constructs a datatable from an array of website values
        /// </summary>
        /// <param name="report">an unsorted array of values to be inserted into a datatable</param>
        /// <returns>a DataTable containing the data from the array passed into the method</returns>
        private DataTable ConstructDataTable(WebsiteActivityReportSharedData[] report)
        {
            // Eight columns matching m_WebsiteReportHeaders.
            DataTable table = new DataTable();
            table.Columns.Add("WebsiteName");
            table.Columns.Add("TotalVisitors");
            table.Columns.Add("OfflineClicks");
            table.Columns.Add("PreChatSurveys");
            table.Columns.Add("SkippedSurveys");
            table.Columns.Add("Chats");
            table.Columns.Add("AvgWaitingTime");
            table.Columns.Add("AvgVisitorsPerDay");

            // Counters for the totals row. Counts are summed, while the two average columns are
            // averaged again across the rows.
            int totalVisitors, chats, skipped, prechat, offlines;
            totalVisitors = chats = skipped = prechat = offlines = 0;
            double totalWaitTime = 0;
            TimeSpan totalWaitTimeSpan = new TimeSpan();
            double avgVistorItems = 0;

            for (int i = 0; i < report.Length; i++)
            {
                table.Rows.Add(new object[]{
                                                report[i].WebsiteName,
                                                report[i].TotalVisitors,
                                                report[i].OfflineClicks,
                                                report[i].PreChatSurveys,
                                                report[i].SkippedSurveys,
                                                report[i].Chats,
                                                FormatText.FormatTimeSpan(report[i].AvgWaitTimeForChats, false),
                                                report[i].AvgVisitorsPerDay});
                totalVisitors += report[i].TotalVisitors;
                offlines += report[i].OfflineClicks;
                prechat += report[i].PreChatSurveys;
                skipped += report[i].SkippedSurveys;
                chats += report[i].Chats;
                // Wait time is accumulated in milliseconds so it can be averaged after the loop.
                totalWaitTime += report[i].AvgWaitTimeForChats.TotalMilliseconds;
                avgVistorItems += report[i].AvgVisitorsPerDay;
            }
            // The totals row shows the plain mean of the per-website averages, not a mean weighted
            // by visitors or chats. Rows with 30 s and 90 s average waits give 60 s, and 4 and 6
            // visitors per day give 5. With no rows the divisor becomes 1, so both results are 0
            // rather than NaN.
            double avg = avgVistorItems / ((report.Length == 0) ? 1 : report.Length);
            totalWaitTimeSpan = TimeSpan.FromMilliseconds(totalWaitTime / ((report.Length == 0) ? 1 : report.Length));

            table.Rows.Add(new object[]{
                                            "Total:",
                                            totalVisitors,
                                            offlines,
                                            prechat,
                                            skipped,
                                            chats,
                                            FormatText.FormatTimeSpan(totalWaitTimeSpan, false),
                                            avg});
            return table;
        }

        /// <summary>
        /// Constructs a datatable from an array of chat values.
        /// </summary>
        /// <param name="report">an unsorted array of values to be inserted into a datatable</param>
        /// <returns>a DataTable containing the data from the array passed into the method</returns>
        private DataTable ConstructDataTable(ChatActivityReportSharedData[] report)
        {
            // Eleven columns matching m_ChatReportHeaders. Every duration is stored as formatted
            // text.
            DataTable table = new DataTable();

            table.Columns.Add("ChatName");
            table.Columns.Add("WebsiteName");
            table.Columns.Add("CallQueueName");
            table.Columns.Add("OperatorName");
            table.Columns.Add("TotalVisitorSegments");
            table.Columns.Add("TotalOperatorSegments");
            table.Columns.Add("StartTime");
            table.Columns.Add("WaitingTime");
            table.Columns.Add("ChatTime");
            table.Columns.Add("AvgOperatorResponseTime");
            table.Columns.Add("AvgVisitorResponseTime");

            int totalVisitorSegments, totalOperatorSegments;
            totalVisitorSegments = totalOperatorSegments = 0;
            double totalOptResponse = 0;
            double totatVisitorResponse = 0;
            TimeSpan totalWaitTime = new TimeSpan();
            TimeSpan totalChatTime = new TimeSpan(0);

            // Both time totals start at zero. Wait and chat times are summed, while the two
            // response times are averaged for the totals row.
            totalWaitTime = totalChatTime;
            for (int i = 0; i < report.Length; i++)
            {
                // Start time is converted with ToLocalTime before it goes into the row.
                table.Rows.Add(new object[]{
                                                report[i].ChatName,
                                                report[i].WebsiteName,
                                                report[i].CallQueueName,
                                                report[i].OperatorName,
                                                report[i].TotalVisitorSegments,
                                                report[i].TotalOperatorSegments,
                                                report[i].StartTime.ToLocalTime(),
                                                FormatText.FormatTimeSpan(report[i].WaitingTime, false),
                                                FormatText.FormatTimeSpan(report[i].ChatTime, false),
                                                FormatText.FormatTimeSpan(report[i].AvgOperatorResponseTime, false),
                                                FormatText.FormatTimeSpan(report[i].AvgVisitorResponseTime, false)
                                            });
                totalVisitorSegments += report[i].TotalVisitorSegments;
                totalOperatorSegments += report[i].TotalOperatorSegments;
                // Wait and chat times are added as TimeSpans, so the totals row shows sums: 2 min
                // and 3 min of waiting give 5 min.
                totalWaitTime = totalWaitTime.Add(report[i].WaitingTime);
                totalChatTime = totalChatTime.Add(report[i].ChatTime);
                totalOptResponse += report[i].AvgOperatorResponseTime.TotalMilliseconds;
                totatVisitorResponse += report[i].AvgVisitorResponseTime.TotalMilliseconds;
            }

            // Response times are averaged over the chats. For an empty report the divisor is set
            // to 1, so the result is 0 rather than NaN.
            TimeSpan avgOperatorResponse = TimeSpan.FromMilliseconds(totalOptResponse / ((report.Length == 0) ? 1 : report.Length));
            TimeSpan avgVisitorResponse = TimeSpan.FromMilliseconds(totatVisitorResponse / ((report.Length == 0) ? 1 : report.Length));

            // Text columns and the start time get a dash in the totals row.
            table.Rows.Add(new object[]{
                                            "Total:",
                                            "-",
                                            "-",
                                            "-",
                                            totalVisitorSegments,
                                            totalOperatorSegments,
                                            "-",
                                            FormatText.FormatTimeSpan(totalWaitTime, false),
                                            FormatText.FormatTimeSpan(totalChatTime, false),
                                            FormatText.FormatTimeSpan(avgOperatorResponse, false),
                                            FormatText.FormatTimeSpan(avgVisitorResponse, false)
                                        });
            return table;
        }

        /// <summary>
        /// C1 Report rendering structure  This is a long method that basically sets up every field in the report,
        ///  based on the type of report that the reports dialog instructss it to render.  It also saves the file 
        ///  using the C1 Report Structure for Saving files.
        /// </summary>
        /// <param name="source">Data structure containing the data to be rendered in the report</param>
        /// <param name="minDate">The minimum date that is displayed on the report</param>
        /// <param name="maxDate">The maximum date that is displayed on the report</param>
        /// <param name="index">An index indicating what report is to be renderd.</param>
        private void RenderReport(DataTable source, DateTime minDate, DateTime maxDate, int index)
        {

            // datafieldNames receives the table's column names. They serve as field names and, in
            // the detail section, as the expressions that pull each record's value. textFieldNames
            // receives the captions of the chosen report.
            ArrayList datafieldNames = new ArrayList();
            ArrayList textFieldNames = new ArrayList();
            // left and width are set in the switch below. Every column gets the same width,
            // starting at left.
            int left = 0;
            int width = 0;

            C1Report report1 = new C1Report();
            C1.Win.C1Report.Field fldReport = new C1.Win.C1Report.Field();
            // The default printer's settings supply paper size and margins. Only the orientation
            // comes from the dialog's radio buttons.
            System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
            System.Drawing.Printing.PageSettings pageSettings = ps.DefaultPageSettings;
            //Set the orientation of the reports to that selected in the dialog
            pageSettings.Landscape = rbLandScape.Checked;
            // When the new report reports itself busy, nothing is rendered and no file is saved.
            if (report1.IsBusy)
            {
                Trace.WriteLine("I am Busy");
                return;//make sure the report is not 'busy' (Already running or whatever)
            }

            //Clear any remaining sections in the report
            report1.Clear();
            //Create a reference to the new layout structure
            Layout layout = report1.Layout;

            report1.GrowShrinkMode = GrowShrinkModeEnum.C1Report;
            layout.Orientation = pageSettings.Landscape ? OrientationEnum.Landscape : OrientationEnum.Portrait;
            layout.PaperSize = pageSettings.PaperSize.Kind;
            layout.MarginLeft = pageSettings.Margins.Left;
            layout.MarginRight = pageSettings.Margins.Right;
            layout.MarginTop = pageSettings.Margins.Top;
            layout.MarginBottom = pageSettings.Margins.Bottom;
            // Paper sizes are in hundredths of an inch and are multiplied by 14 to get the layout
            // width; landscape uses the paper height instead. A Letter page of 850 by 1100 gives
            // 11900 in portrait and 15400 in landscape.
            layout.Width = pageSettings.Landscape ? pageSettings.PaperSize.Height * 14 : pageSettings.PaperSize.Width * 14;
            layout.ColumnLayout = ColumnLayoutEnum.Down;

            // The last row is always the totals row added by ConstructDataTable, so the table
            // holds at least one row here. Its values are copied out and the row removed, so the
            // detail section prints only real records and the totals appear once, in the report
            // footer.
            DataRow lastRow = source.Rows[source.Rows.Count - 1];
            object[] totals = new object[lastRow.ItemArray.Length];

            for (int j = 0; j < lastRow.ItemArray.Length; j++)
                totals[j] = lastRow.ItemArray[j];

            source.Rows.Remove(lastRow);
            //Set the Datasource of the report to the table read from last call
            report1.DataSource.Recordset = source;
            // Column names are read after the totals row is removed. Removing a row leaves the
            // columns unchanged, so these names still line up with the totals array by index.
            foreach (System.Data.DataColumn c in source.Columns)
            {
                datafieldNames.Add(c.ColumnName);
            }
            C1.Win.C1Report.Section header = report1.Sections[SectionTypeEnum.Header];
            // The report header holds the title band (0 to 700) and the description band (700 to
            // 1400) within its height of 1500.
            header.Height = 1500;
            header.Visible = true;

            // The index comes from StartReportProcess: 0 operator, 1 visitor, 2 chat, 3 website.
            // The keyword report has its own method.
            switch (index)
            {
                case 0:
                    report1.ReportName = "Operator Activity Report";
                    report1.Document.DocumentName = "Sightmax - Operator Activity Report";
                    string title = "Operator Activity Report";

                    // Sort and website texts are read from the combos again at render time. With
                    // nothing selected they fall back to the report's first sort key and to All.
                    string SortedBy = ((comboBoxSorter.SelectedItem == null) ? OperatorReportSortingParameters.Operator : comboBoxSorter.SelectedItem).ToString();
                    string website = ((comboBoxWebsiteSelector.SelectedItem == null) ? "All" : comboBoxWebsiteSelector.SelectedItem).ToString();

                    // Description lines give the range, sort key, website, creation time, and the
                    // name from m_GuiData.AccountData.Me.
                    string description = string.Format("Date: From {0} To {1} \r\nSorted By: {2}\r\nWebsite: {3}\r\nCreated on: {4}\r\nGenerated by: {5}", 
                                    minDate.ToString(), maxDate.ToString(), SortedBy, website, DateTime.Now, m_GuiData.AccountData.Me.SharedData.Name);

                    // The title spans the full layout width; both header fields are 700 high.
                    fldReport = header.Fields.Add("FldTitle", title, 0, 0, layout.Width, 700);
                    fldReport.Font.Size = 18;
                    fldReport.Font.Bold = true;
                    fldReport.BackColor = Color.AliceBlue;
                    fldReport.Align = FieldAlignEnum.CenterBottom;

                    fldReport = header.Fields.Add("FldDesc", description, 0, 700, layout.Width, 700);
                    fldReport.Font.Size = 8;
                    fldReport.CanGrow = true;

                    left = 0;                    
                    // Columns split the width equally: on a portrait Letter page, 11900 / 5 = 2380
                    // per operator column.
                    width = (int)(layout.Width / m_OperatorReportHeaders.Length);
                    textFieldNames.AddRange(m_OperatorReportHeaders); 
                    break;
                
                case 1:
                    report1.ReportName = "Visitor Activity Report";
                    report1.Document.DocumentName = "Sightmax - Visitor Activity Report";
                    title = string.Format("Visitor Activity Report");
                    SortedBy = ((comboBoxSorter.SelectedItem == null) ? VisitorReportSortingParameters.Host : comboBoxSorter.SelectedItem).ToString();
                    website = ((comboBoxWebsiteSelector.SelectedItem == null) ? "All" : comboBoxWebsiteSelector.SelectedItem).ToString();
            
                    description = string.Format("Date: From {0} To {1} \r\nSorted By: {2}\r\nWebsite: {3}\r\nCreated on: {4}\r\nGenerated by: {5}",
                                    minDate.ToString(), maxDate.ToString(), SortedBy, website, DateTime.Now, m_GuiData.AccountData.Me.SharedData.Name);

                    fldReport = header.Fields.Add("FldTitle", title, 0, 0, layout.Width, 700);
                    fldReport.Font.Size = 18;
                    fldReport.Font.Bold = true;
                    fldReport.BackColor = Color.AliceBlue;
                    fldReport.Align = FieldAlignEnum.CenterBottom;

                    fldReport = header.Fields.Add("FldDesc", description, 0, 700, layout.Width, 700);
                    fldReport.Font.Size = 8;
                    fldReport.CanGrow = true;

                    left = 0;
                    // Six visitor columns: 11900 / 6 = 1983 each on a portrait Letter page, with
                    // the fraction dropped by the int cast.
                    width = (int)(layout.Width / m_visitorReportHeaders.Length);
                    textFieldNames.AddRange(m_visitorReportHeaders);
                    break;

                case 2:
                    report1.ReportName = "Chat Activity Report";
                    report1.Document.DocumentName = "Sightmax - Chat Activity Report";
                    title = string.Format("Chat Activity Report");
                    SortedBy = ((comboBoxSorter.SelectedItem == null) ? ChatReportSortingParameters.ChatName : comboBoxSorter.SelectedItem).ToString();
                    website = ((comboBoxWebsiteSelector.SelectedItem == null) ? "All" : comboBoxWebsiteSelector.SelectedItem).ToString();

                    description = string.Format("Date: From {0} To {1} \r\nSorted By: {2}\r\nWebsite: {3}\r\nCreated on: {4}\r\nGenerated by: {5}",
                                    minDate.ToString(), maxDate.ToString(), SortedBy, website, DateTime.Now, m_GuiData.AccountData.Me.SharedData.Name);

                    fldReport = header.Fields.Add("FldTitle", title, 0, 0, layout.Width, 700);
                    fldReport.Font.Size = 18;
                    fldReport.Font.Bold = true;
                    fldReport.BackColor = Color.AliceBlue;
                    fldReport.Align = FieldAlignEnum.CenterBottom;

                    fldReport = new C1.Win.C1Report.Field();
                    fldReport = header.Fields.Add("FldDesc", description, 0, 700, layout.Width, 700);
                    fldReport.Font.Size = 8;
                    fldReport.CanGrow = true;

                    left = 0;
                    // Eleven chat columns share the width: 1081 each on a portrait Letter page, or
                    // 1400 each in landscape.
                    width = (int)(layout.Width / m_ChatReportHeaders.Length);
                    textFieldNames.AddRange(m_ChatReportHeaders);
                    break;

                case 3:
                    report1.ReportName = "Website Activity Report";
                    report1.Document.DocumentName = "Sightmax - Website Activity Report";
                    title = string.Format("Website Activity Report");
                    SortedBy = ((comboBoxSorter.SelectedItem == null) ? WebsiteReportSortingParameters.WebsiteName : comboBoxSorter.SelectedItem).ToString();
                    website = ((comboBoxWebsiteSelector.SelectedItem == null) ? "All" : comboBoxWebsiteSelector.SelectedItem).ToString();

                    description = string.Format("Date: From {0} To {1} \r\nSorted By: {2}\r\nWebsite: {3}\r\nCreated on: {4}\r\nGenerated by: {5}",
                                    minDate.ToString(), maxDate.ToString(), SortedBy, website, DateTime.Now, m_GuiData.AccountData.Me.SharedData.Name);

                    fldReport = header.Fields.Add("FldTitle", title, 0, 0, layout.Width, 700);
                    fldReport.Font.Size = 18;
                    fldReport.Font.Bold = true;
                    fldReport.BackColor = Color.AliceBlue;
                    fldReport.Align = FieldAlignEnum.CenterBottom;
                    
                    fldReport = new C1.Win.C1Report.Field();
                    fldReport = header.Fields.Add("FldDesc", description, 0, 700, layout.Width, 700);
                    fldReport.Font.Size = 8;
                    fldReport.CanGrow = true;

                    left = 0;
                    // Eight website columns: 1487 each on a portrait Letter page.
                    width = (int)(layout.Width / m_WebsiteReportHeaders.Length);
                    textFieldNames.AddRange(m_WebsiteReportHeaders);
                    break;
                
                default:
                    Trace.WriteLine("Wrong index for report selection");
                    break;
            }
            //Create the page footer and add its labels
            header = report1.Sections[SectionTypeEnum.PageFooter];
            header.Height = 500;
            header.Visible = true;

            // The left footer prints the picker dates as plain text; with Calculated false it is
            // shown as is. It reads the date controls directly, not minDate and maxDate.
            fldReport = header.Fields.Add("FldFtrLeft", string.Format("Date Range: From {0} To {1}", datetimeStartDate.DateTime, dateTimeEndDate.DateTime), 0, 0, 4000, 300);
            fldReport.Calculated = false;
            fldReport.CanGrow = true;

            // This text is a report expression. With Calculated true the engine evaluates it on
            // each page, printing for example Page 2 of 5. Its width is then stretched from 4000
            // to the right edge.
            fldReport = header.Fields.Add("FldFtrRight", "\"Page \" & Page & \" of \" & Pages", 4000, 0, 4000, 300);
            fldReport.Calculated = true;
            fldReport.Align = FieldAlignEnum.RightTop;
            fldReport.Width = layout.Width - fldReport.Left;
            // A thin rule across the full width at the top of the footer.
            fldReport = header.Fields.Add("FldLine", "", 0, 0, layout.Width, 20);
            fldReport.LineSlant = LineSlantEnum.Forward;
            fldReport.BorderStyle = BorderStyleEnum.Solid;

            //Create the page header and add the column labels
            header = report1.Sections[SectionTypeEnum.PageHeader];
            // The page header repeats the column captions on every page, between rules at 0 and at
            // 400.
            header.KeepTogether = false;
            C1.Win.C1Report.Field fld = new C1.Win.C1Report.Field();
            fld = header.Fields.Add("FldLine", "", 0, 0, layout.Width, 20);
            fld.LineSlant = LineSlantEnum.Forward;
            fld.LineWidth = 30;
            fld.BorderStyle = BorderStyleEnum.Solid;
            fld.BorderColor = Color.FromArgb(100, 100, 100);
            header.Height = 500;
            header.Visible = true;

            report1.Font.Bold = true;
            int posRef = left;
            // Captions are placed left to right, each one width wide, and paired by index with the
            // column names, so caption i labels column i. Even columns get AliceBlue and odd ones
            // white. The footer and detail loops use the same rule, so each column keeps one
            // colour down the page.
            for (int i = 0; i < textFieldNames.Count; i++)
            {
                fld = header.Fields.Add((string)datafieldNames[i], (string)textFieldNames[i], posRef, 50, width, 300);
                fld.CanGrow = true;
                fld.CanShrink = true;
                fld.WordWrap = true;
                posRef += width;
                fld.Align = FieldAlignEnum.CenterBottom;

                if ((i % 2) == 0)
                {
                    fld.BackColor = Color.AliceBlue;
                }
                else
                {
                    fld.BackColor = Color.White;
                }

            }
            fld = header.Fields.Add("FldLine", "", 0, 400, layout.Width, 20);
            fld.LineSlant = LineSlantEnum.Forward;
            fld.LineWidth = 30;
            fld.BorderStyle = BorderStyleEnum.Solid;
            fld.BorderColor = Color.FromArgb(100, 100, 100);

            //Create the report footer holding the totals row

            header = report1.Sections[SectionTypeEnum.Footer];
            header.KeepTogether = false;
            // The report footer is printed once after the last record. It holds the totals row
            // removed earlier, at offset 700 within the section.
            header.Height = 1000;
            header.Visible = true;
            
            posRef = left;
            for (int i = 0; i < totals.Length; i++)
            {
                // Each totals value is cast to string. ConstructDataTable adds untyped string
                // columns, so the summed ints come back as text. Each cell sits at the same
                // position as its column caption.
                fld = header.Fields.Add((string)datafieldNames[i], (string)totals[i], posRef, 700, width, 300);
                fld.CanGrow = true;
                fld.WordWrap = true;
                fld.Font.Size = 10;
                posRef += width;
                fld.Align = FieldAlignEnum.CenterBottom;
                fld.Calculated = true;
                if ((i % 2) == 0)
                {
                    fld.BackColor = Color.AliceBlue;
                }
                else
                {
                    fld.BackColor = Color.White;
                }
                //bold font for the cell texts
                fld.Font.Bold = true;
                fld.Calculated = true;
                fld.CanGrow = true;
                fld.Align = FieldAlignEnum.CenterBottom;
            }

            // Bold is switched off again before the detail fields are created.
            report1.Font.Bold = false;
            header = report1.Sections[SectionTypeEnum.Detail];
            header.Height = 100;
            header.Visible = true;
            header.KeepTogether = false;


            posRef = left;
            // Each detail field's text is its column name. With Calculated true the engine
            // evaluates it per record and prints that record's value in the column.
            for (int i = 0; i < datafieldNames.Count; i++)
            {
                fld = header.Fields.Add((string)datafieldNames[i], (string)datafieldNames[i], posRef, 50, width, 300);
                posRef += width;
                fld.Align = FieldAlignEnum.CenterBottom;
                fld.Calculated = true;
                if ((i % 2) == 0)
                {
                    fld.BackColor = Color.AliceBlue;
                }
                else
                {
                    fld.BackColor = Color.White;
                }
                fld.CanGrow = true;
                fld.WordWrap = true;
            }


            // The save dialog's filter lists PDF, Excel and HTML in that order, and the file name
            // defaults to the report name.
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.AddExtension = true;
            saveDlg.Filter = "PDF files(*.pdf)|*.pdf |Excel files (*.xls)|*.xls |HTML files (*.html) | *.html";
            saveDlg.OverwritePrompt = true;
            saveDlg.RestoreDirectory = true;
            saveDlg.Title = "Save SightMax Reports Dialog";
            saveDlg.ValidateNames = true;
            saveDlg.FileName = report1.ReportName;
            FileFormatEnum ff = FileFormatEnum.PDF;
            saveDlg.OverwritePrompt = false;//Allows us to colect the filter index before the file gets saved to the desired format
            // RenderReport runs on the worker thread, so the dialog is shown through Invoke.
            // Invoke blocks the worker until the delegate finishes on the dialog's thread.
            Invoke((InvokeDelegate)delegate   // the save dialog and the file it opens belong to the dialog's own thread
            {
            try
            {
                if (DialogResult.OK == saveDlg.ShowDialog(this) )
                {
                    // FilterIndex is 1-based and follows the order of the filter string; any other
                    // value keeps the PDF default.
                    switch (saveDlg.FilterIndex)
                    {
                        case 1:
                            ff = FileFormatEnum.PDF;
                            break;
                        case 2:
                            ff = FileFormatEnum.Excel;
                            break;
                        case 3:
                            ff = FileFormatEnum.HTML;
                            break;
                    }
                    // After writing, the quoted file name is passed to Process.Start, which opens
                    // the file with the program the shell associates with its extension.
                    report1.RenderToFile(saveDlg.FileName, ff);
                    string _arguments = "\"" + saveDlg.FileName + "\"";
                    new System.Diagnostics.Process();
                    System.Diagnostics.Process.Start(_arguments);
                }
            }
            catch (System.ComponentModel.Win32Exception w)
            {
                // Process.Start throws Win32Exception when no program is associated with the file
                // type. By that point the file has already been written.
                DialogResult result = MessageBox.Show("There is an error diplaying the report.\r\n"
                                 + " Check that all required files are installed properly.", "Error Displaying report",
                                 MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                Trace.WriteLine(w.ToString());
            }
            });
        }

        /// <summary>
        /// C1 Report rendering structure  This is a long method that basically sets up every field in the keyword report,
        ///  based on the type of report that the reports dialog instructss it to render.  It also saves the file 
        ///  using the C1 Report Structure for Saving files.
        /// </summary>
        /// <param name="source">Data structure containing the data to be rendered in the report</param>
        /// <param name="minDate">The minimum date that is displayed on the report</param>
        /// <param name="maxDate">The maximum date that is displayed on the report</param>
        private void RenderKeywordReport(DataTable source, DateTime minDate, DateTime maxDate)
        {
            // Create report and sections
            C1Report report1 = new C1Report();
            // Same page setup, totals handling and save flow as RenderReport, but with five fixed
            // columns: Keyword 0 to 2000, Domain 2000 to 4000, Landing Page 4000 to 7500, Referrel
            // URL 7700 to 11000, and Total Clicks 11000 to 11800.
            C1.Win.C1Report.Section hdr = null;
            System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
            System.Drawing.Printing.PageSettings pageSettings = ps.DefaultPageSettings;
            pageSettings.Landscape = rbLandScape.Checked;

            // make sure the report is not 'busy'
            if (report1.IsBusy)
                return;

            // layout report
            report1.Clear();
            Layout layout = report1.Layout;
            report1.GrowShrinkMode = GrowShrinkModeEnum.C1Report;
            layout.Orientation = pageSettings.Landscape ? OrientationEnum.Landscape : OrientationEnum.Portrait;
            layout.PaperSize = pageSettings.PaperSize.Kind;
            layout.MarginLeft = pageSettings.Margins.Left;
            layout.MarginRight = pageSettings.Margins.Right;
            layout.MarginTop = pageSettings.Margins.Top;
            layout.MarginBottom = pageSettings.Margins.Bottom;
            // Same width rule as RenderReport. The fixed columns end at 11800, just inside the
            // 11900 of a portrait Letter page.
            layout.Width = pageSettings.Landscape ? pageSettings.PaperSize.Height * 14 : pageSettings.PaperSize.Width * 14;
            layout.ColumnLayout = ColumnLayoutEnum.Down;

            // The totals row, always last, is copied out and removed before the table becomes the
            // record source.
            DataRow lastRow = source.Rows[source.Rows.Count - 1];
            object[] totals = new object[lastRow.ItemArray.Length];
            for (int j = 0; j < lastRow.ItemArray.Length; j++)
                totals[j] = lastRow.ItemArray[j];

            source.Rows.Remove(lastRow);
            report1.DataSource.Recordset = source;

            // Create and Initialize Header
            hdr = report1.Sections[SectionTypeEnum.Header];
            hdr.Height = 1500;
            hdr.Visible = true;

            C1.Win.C1Report.Field fldHeader = new C1.Win.C1Report.Field();
            report1.ReportName = "Keyword Activity Report";
            report1.Document.DocumentName = "Sightmax - keyword Activity Report";
            
            // Falls back to Keyword as the sort text and All as the website when nothing is
            // selected.
            string sortedBy = ((comboBoxSorter.SelectedItem == null) ? KeywordReportSortingParameters.Keyword : comboBoxSorter.SelectedItem).ToString();
            string website = ((comboBoxWebsiteSelector.SelectedItem == null) ? "All" : comboBoxWebsiteSelector.SelectedItem).ToString(); 
            string description = string.Format("Date: From {0} To {1} \r\nSorted By: {2}\r\nWebsite: {3}\r\nCreated on: {4}\r\nGenerated by: {5}",
                                    minDate.ToString(), maxDate.ToString(), sortedBy, website, DateTime.Now, m_GuiData.AccountData.Me.SharedData.Name);

            fldHeader = hdr.Fields.Add("FldTitle", "Keyword Activity Report", 0, 0, layout.Width, 700);
            fldHeader.Font.Size = 18;
            fldHeader.Font.Bold = true;
            fldHeader.BackColor = Color.AliceBlue;
            fldHeader.Align = FieldAlignEnum.CenterBottom;

            fldHeader = hdr.Fields.Add("FldDesc", description, 0, 700, layout.Width, 700);
            fldHeader.Font.Size = 8;
            fldHeader.CanGrow = true;

            // Create and initialize page header with the column labels
            hdr = report1.Sections[SectionTypeEnum.PageHeader];
            hdr.KeepTogether = false;
            C1.Win.C1Report.Field fld = new C1.Win.C1Report.Field();
            fld = hdr.Fields.Add("FldLine", "", 0, 0, layout.Width, 20);
            fld.LineSlant = LineSlantEnum.Forward;
            fld.LineWidth = 30;
            fld.BorderStyle = BorderStyleEnum.Solid;
            fld.BorderColor = Color.FromArgb(100, 100, 100);
            hdr.Height = 500;
            hdr.Visible = true;

            report1.Font.Bold = true;
            // Captions use fixed positions rather than the layout width, so landscape only adds
            // empty space on the right.
            fld = hdr.Fields.Add("Keyword", "Keywords", 0, 50, 2000, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;

            fld = hdr.Fields.Add("Domain", "Domain", 2000, 50, 2000, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.White;

            fld = hdr.Fields.Add("TargetPage", "Landing Page", 4000, 50, 3500, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;

            fld = hdr.Fields.Add("ReferrelURL", "Referrel URL", 7700, 50, 3300, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.White;

            fld = hdr.Fields.Add("TotalClicks", "Total Clicks", 11000, 50, 800, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;

            fld = hdr.Fields.Add("FldLine", "", 0, 400, layout.Width, 20);
            fld.LineSlant = LineSlantEnum.Forward;
            fld.LineWidth = 30;
            fld.BorderStyle = BorderStyleEnum.Solid;
            fld.BorderColor = Color.Black;

            // Create and initialize page footer
            hdr = report1.Sections[SectionTypeEnum.PageFooter];
            hdr.Height = 500;
            hdr.Visible = true;

            // The left footer shows the picker dates, not the UTC-converted bounds used for the
            // query.
            fld = hdr.Fields.Add("FldFtrLeft", string.Format("Date Range: From {0} To {1}",
                                        datetimeStartDate.DateTime, dateTimeEndDate.DateTime), 0, 0, 4000, 300);
            fld.Calculated = true;
            fld.CanGrow = true;

            fld = hdr.Fields.Add("FldFtrRight", "\"Page \" & Page & \" of \" & Pages", 4000, 0, 4000, 300);
            fld.Calculated = true;
            fld.Align = FieldAlignEnum.RightTop;
            fld.Width = layout.Width - fld.Left;

            fld = hdr.Fields.Add("FldLine", "", 0, 0, layout.Width, 20);
            fld.LineSlant = LineSlantEnum.Forward;
            fld.BorderStyle = BorderStyleEnum.Solid;

            // Initialize and add data fields to the detail section
            report1.Font.Bold = false;

            hdr = report1.Sections[SectionTypeEnum.Detail];
            hdr.Height = 100;
            hdr.Visible = true;
            hdr.KeepTogether = false;

            fld = hdr.Fields.Add("Keyword", "Keyword", 0, 50, 2000, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;

            // Hidden helper fields, 1 unit wide, bind the shortened address columns so their text
            // can be reused by the visible fields below.
            fld = hdr.Fields.Add("TargetPageWithEllipsis", "TargetPageWithEllipsis", 1, 50, 1, 300);
            fld.Calculated = true;
            fld.Visible = false;

            fld = hdr.Fields.Add("ReferrelURLWithEllipsis", "ReferrelURLWithEllipsis", 2, 50, 1, 300);
            fld.Visible = false;

            fld = hdr.Fields.Add("Domain", "Domain", 2000, 50, 2000, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.White;

            // The target page field keeps its column name as the link target, so the hyperlink
            // gets the full address. Its visible text is switched to the hidden shortened field's
            // expression.
            fld = hdr.Fields.Add("TargetPage", "TargetPage", 4000, 50, 3500, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.RunningSum = RunningSumEnum.None;
            fld.LinkTarget = fld.Text;
            fld.Text = hdr.Fields["TargetPageWithEllipsis"].Text;
            fld.Align = FieldAlignEnum.LeftBottom;
            fld.BackColor = Color.AliceBlue;

            // The referral URL uses the same split: the link target is the full address and the
            // visible text is the shortened copy.
            fld = hdr.Fields.Add("ReferrelURL", "ReferrelURL", 7700, 50, 3300, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.LinkTarget = fld.Text;
            fld.Text = hdr.Fields["ReferrelURLWithEllipsis"].Text;
            fld.Align = FieldAlignEnum.LeftBottom;
            fld.BackColor = Color.White;

            fld = hdr.Fields.Add("TotalClicks", "TotalClicks", 11000, 50, 800, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;
          
            // Create and initialize report footer with the totals row
            hdr = report1.Sections[SectionTypeEnum.Footer];
            hdr.KeepTogether = false;
            hdr.Height = 1000;
            hdr.Visible = true;

            // Footer cells are taken by index from the totals row. Its columns run Domain,
            // Keyword, TargetPage, TargetPageWithEllipsis, ReferrelURL, ReferrelURLWithEllipsis,
            // TotalClicks. Index 0 holds Total: and is placed under Keyword.
            fld = hdr.Fields.Add("Keyword", (string)totals[0], 0, 700, 2000, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Font.Bold = true;
            fld.Font.Size = 10;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;

            // Indexes 3, 4 and 5 each hold a dash, so the Domain, Landing Page and Referrel URL
            // footer cells each show a dash.
            fld = hdr.Fields.Add("Domain", (string)totals[3], 2000, 700, 2000, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Font.Bold = true;
            fld.Font.Size = 10;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.White;

            fld = hdr.Fields.Add("TargetPage", (string)totals[4], 4000, 700, 3500, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Font.Bold = true;
            fld.Font.Size = 10;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;

            fld = hdr.Fields.Add("ReferrelURL", (string)totals[5], 7700, 700, 3300, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Font.Bold = true;
            fld.Font.Size = 10;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.White;

            // The click total, from index 6, goes under Total Clicks.
            fld = hdr.Fields.Add("TotalClicks", (string)totals[6], 11000, 700, 800, 300);
            fld.CanGrow = true;
            fld.WordWrap = true;
            fld.Calculated = true;
            fld.Font.Bold = true;
            fld.Font.Size = 10;
            fld.Align = FieldAlignEnum.CenterBottom;
            fld.BackColor = Color.AliceBlue;

            // Save report

            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.AddExtension = true;
            saveDlg.Filter = "PDF files(*.pdf)|*.pdf |Excel files (*.xls)|*.xls |HTML files (*.html) | *.html";
            saveDlg.OverwritePrompt = true;
            saveDlg.RestoreDirectory = true;
            saveDlg.Title = "Save SightMax Reports Dialog";
            saveDlg.ValidateNames = true;
            saveDlg.FileName = report1.ReportName;
            FileFormatEnum ff = FileFormatEnum.PDF;
            saveDlg.OverwritePrompt = false;// Allows us to colect the filter index before the file gets saved to the desired format

            // Invoke runs the save and open steps on the dialog's thread and makes the worker wait
            // for them.
            Invoke((InvokeDelegate)delegate   // the save dialog and the file it opens belong to the dialog's own thread
            {
            try
            {
                if (DialogResult.OK == saveDlg.ShowDialog(this))
                {
                    switch (saveDlg.FilterIndex)
                    {
                        case 1:
                            ff = FileFormatEnum.PDF;
                            break;
                        case 2:
                            ff = FileFormatEnum.Excel;
                            break;
                        case 3:
                            ff = FileFormatEnum.HTML;
                            break;
                    }
                    report1.RenderToFile(saveDlg.FileName, ff);
                    string arg = "\"" + saveDlg.FileName + "\"";
                    new Process();
                    // Opens the saved file with its associated program.
                    Process.Start(arg);
                }
            }
            catch (Win32Exception w)
            {
                // Raised when no program is associated with the saved format; the written file
                // stays on disk.
                DialogResult result = MessageBox.Show("There is an error diplaying the report.\r\n"
                                 + " Check that all required files are installed properly.",
                                 "Error Displaying report", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                Trace.WriteLine(w.ToString());
            }
            catch (Exception e)
            {
                // Any other failure while saving or opening is only traced. The worker then
                // continues and reports 100.
                Trace.WriteLine(e.ToString());
            }
            });
        }
        #endregion
    }
}

namespace FenvaLio.SightMax.OperatorGUIv3.Reports
{
    partial class ReportsDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.DateEdit dateTimeEndDate;
        private DevExpress.XtraEditors.DateEdit datetimeStartDate;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxReportSelector;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxOrder;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxSorter;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxWebsiteSelector;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.CheckEdit rbLandScape;
        private DevExpress.XtraEditors.CheckEdit rbPortrait;
        private DevExpress.XtraEditors.ProgressBarControl reportProgressBar;
        private DevExpress.XtraEditors.SimpleButton buttonGenerateReport;
        private System.ComponentModel.BackgroundWorker reportBackGroundWorker;
        private DevExpress.XtraEditors.TimeEdit dateTimeEndTime;
        private DevExpress.XtraEditors.TimeEdit dateTimeStartTime;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsDlg));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.dateTimeEndDate = new DevExpress.XtraEditors.DateEdit();
            this.datetimeStartDate = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxOrder = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxSorter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxWebsiteSelector = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxReportSelector = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.rbLandScape = new DevExpress.XtraEditors.CheckEdit();
            this.rbPortrait = new DevExpress.XtraEditors.CheckEdit();
            this.reportProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.buttonGenerateReport = new DevExpress.XtraEditors.SimpleButton();
            this.reportBackGroundWorker = new System.ComponentModel.BackgroundWorker();
            this.dateTimeStartTime = new DevExpress.XtraEditors.TimeEdit();
            this.dateTimeEndTime = new DevExpress.XtraEditors.TimeEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEndDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEndDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datetimeStartDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datetimeStartDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSorter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxWebsiteSelector.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxReportSelector.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbLandScape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeStartTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEndTime.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.dateTimeEndTime);
            this.groupControl1.Controls.Add(this.dateTimeStartTime);
            this.groupControl1.Controls.Add(this.dateTimeEndDate);
            this.groupControl1.Controls.Add(this.datetimeStartDate);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(288, 78);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Select Date Range";
            // 
            // dateTimeEndDate
            // 
            this.dateTimeEndDate.EditValue = null;
            this.dateTimeEndDate.Location = new System.Drawing.Point(73, 49);
            this.dateTimeEndDate.Name = "dateTimeEndDate";
            this.dateTimeEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateTimeEndDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateTimeEndDate.Size = new System.Drawing.Size(100, 20);
            this.dateTimeEndDate.TabIndex = 1;
            // 
            // datetimeStartDate
            // 
            this.datetimeStartDate.EditValue = new System.DateTime(2003, 12, 22, 0, 0, 0, 0);
            this.datetimeStartDate.Location = new System.Drawing.Point(73, 23);
            this.datetimeStartDate.Name = "datetimeStartDate";
            this.datetimeStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.datetimeStartDate.Properties.MinValue = new System.DateTime(2001, 1, 1, 0, 0, 0, 0);
            this.datetimeStartDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.datetimeStartDate.Size = new System.Drawing.Size(100, 20);
            this.datetimeStartDate.TabIndex = 2;
            // 
            // labelControl2
            // 
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.labelControl2.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl2.LineVisible = true;
            this.labelControl2.Location = new System.Drawing.Point(12, 52);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(55, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "To";
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.labelControl1.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl1.LineVisible = true;
            this.labelControl1.Location = new System.Drawing.Point(12, 26);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(55, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "From";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.labelControl6);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.comboBoxOrder);
            this.groupControl2.Controls.Add(this.comboBoxSorter);
            this.groupControl2.Controls.Add(this.comboBoxWebsiteSelector);
            this.groupControl2.Controls.Add(this.labelControl3);
            this.groupControl2.Controls.Add(this.comboBoxReportSelector);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl2.Location = new System.Drawing.Point(0, 78);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(288, 129);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "Report";
            // 
            // labelControl6
            // 
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.labelControl6.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl6.LineVisible = true;
            this.labelControl6.Location = new System.Drawing.Point(12, 104);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(100, 13);
            this.labelControl6.TabIndex = 7;
            this.labelControl6.Text = "Order";
            // 
            // labelControl5
            // 
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.labelControl5.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl5.LineVisible = true;
            this.labelControl5.Location = new System.Drawing.Point(12, 78);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(100, 13);
            this.labelControl5.TabIndex = 6;
            this.labelControl5.Text = "Sort By";
            // 
            // labelControl4
            // 
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.labelControl4.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl4.LineVisible = true;
            this.labelControl4.Location = new System.Drawing.Point(12, 52);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(100, 13);
            this.labelControl4.TabIndex = 5;
            this.labelControl4.Text = "Website";
            // 
            // comboBoxOrder
            // 
            this.comboBoxOrder.Location = new System.Drawing.Point(118, 101);
            this.comboBoxOrder.Name = "comboBoxOrder";
            this.comboBoxOrder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxOrder.Properties.Items.AddRange(new object[] {
            "Ascending",
            "Descending"});
            this.comboBoxOrder.Size = new System.Drawing.Size(161, 20);
            this.comboBoxOrder.TabIndex = 4;
            // 
            // comboBoxSorter
            // 
            this.comboBoxSorter.Location = new System.Drawing.Point(118, 75);
            this.comboBoxSorter.Name = "comboBoxSorter";
            this.comboBoxSorter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxSorter.Size = new System.Drawing.Size(161, 20);
            this.comboBoxSorter.TabIndex = 3;
            // 
            // comboBoxWebsiteSelector
            // 
            this.comboBoxWebsiteSelector.Location = new System.Drawing.Point(118, 49);
            this.comboBoxWebsiteSelector.Name = "comboBoxWebsiteSelector";
            this.comboBoxWebsiteSelector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxWebsiteSelector.Size = new System.Drawing.Size(161, 20);
            this.comboBoxWebsiteSelector.TabIndex = 2;
            // 
            // labelControl3
            // 
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.labelControl3.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl3.LineVisible = true;
            this.labelControl3.Location = new System.Drawing.Point(12, 26);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(100, 13);
            this.labelControl3.TabIndex = 1;
            this.labelControl3.Text = "Report Type";
            // 
            // comboBoxReportSelector
            // 
            this.comboBoxReportSelector.Location = new System.Drawing.Point(118, 23);
            this.comboBoxReportSelector.Name = "comboBoxReportSelector";
            this.comboBoxReportSelector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxReportSelector.Properties.Items.AddRange(new object[] {
            "Operator Activity Report",
            "Visitor Activity Report",
            "Chat Details Report",
            "Website Activity Report",
            "Keyword Details Report"});
            this.comboBoxReportSelector.Size = new System.Drawing.Size(161, 20);
            this.comboBoxReportSelector.TabIndex = 0;
            this.comboBoxReportSelector.SelectedIndexChanged += new System.EventHandler(this.comboBoxReportSelector_SelectedIndexChanged);
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.rbLandScape);
            this.groupControl3.Controls.Add(this.rbPortrait);
            this.groupControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl3.Location = new System.Drawing.Point(0, 207);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(288, 43);
            this.groupControl3.TabIndex = 2;
            this.groupControl3.Text = "Page Layout";
            // 
            // rbLandScape
            // 
            this.rbLandScape.Location = new System.Drawing.Point(98, 23);
            this.rbLandScape.Name = "rbLandScape";
            this.rbLandScape.Properties.Caption = "Landscape";
            this.rbLandScape.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbLandScape.Properties.RadioGroupIndex = 1;
            this.rbLandScape.Size = new System.Drawing.Size(75, 18);
            this.rbLandScape.TabIndex = 4;
            this.rbLandScape.TabStop = false;
            // 
            // rbPortrait
            // 
            this.rbPortrait.EditValue = true;
            this.rbPortrait.Location = new System.Drawing.Point(12, 23);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Properties.Caption = "Portrait";
            this.rbPortrait.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbPortrait.Properties.RadioGroupIndex = 1;
            this.rbPortrait.Size = new System.Drawing.Size(75, 18);
            this.rbPortrait.TabIndex = 4;
            // 
            // reportProgressBar
            // 
            this.reportProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.reportProgressBar.Location = new System.Drawing.Point(0, 278);
            this.reportProgressBar.Name = "reportProgressBar";
            this.reportProgressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            this.reportProgressBar.Properties.ShowTitle = true;
            this.reportProgressBar.Size = new System.Drawing.Size(288, 18);
            this.reportProgressBar.TabIndex = 3;
            // 
            // buttonGenerateReport
            // 
            this.buttonGenerateReport.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonGenerateReport.Image = ((System.Drawing.Image)(resources.GetObject("buttonGenerateReport.Image")));
            this.buttonGenerateReport.Location = new System.Drawing.Point(164, 250);
            this.buttonGenerateReport.Name = "buttonGenerateReport";
            this.buttonGenerateReport.Size = new System.Drawing.Size(124, 28);
            this.buttonGenerateReport.TabIndex = 4;
            this.buttonGenerateReport.Text = "Generate Report";
            this.buttonGenerateReport.Click += new System.EventHandler(this.buttonGenerateReport_Click);
            // 
            // reportBackGroundWorker
            // 
            this.reportBackGroundWorker.WorkerReportsProgress = true;
            this.reportBackGroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.reportBackGroundWorker_DoWork);
            this.reportBackGroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.reportBackGroundWorker_RunWorkerCompleted);
            this.reportBackGroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.reportBackGroundWorker_ProgressChanged);
            // 
            // dateTimeStartTime
            // 
            this.dateTimeStartTime.EditValue = new System.DateTime(2008, 2, 21, 0, 0, 0, 0);
            this.dateTimeStartTime.Location = new System.Drawing.Point(179, 23);
            this.dateTimeStartTime.Name = "dateTimeStartTime";
            this.dateTimeStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateTimeStartTime.Size = new System.Drawing.Size(100, 20);
            this.dateTimeStartTime.TabIndex = 5;
            // 
            // dateTimeEndTime
            // 
            this.dateTimeEndTime.EditValue = new System.DateTime(2008, 2, 21, 0, 0, 0, 0);
            this.dateTimeEndTime.Location = new System.Drawing.Point(179, 49);
            this.dateTimeEndTime.Name = "dateTimeEndTime";
            this.dateTimeEndTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateTimeEndTime.Size = new System.Drawing.Size(100, 20);
            this.dateTimeEndTime.TabIndex = 6;
            // 
            // ReportsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(288, 296);
            this.Controls.Add(this.buttonGenerateReport);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.reportProgressBar);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ReportsDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Administrator Reports";
            this.Load += new System.EventHandler(this.ReportsDlg_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReportsDlg_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEndDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEndDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datetimeStartDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datetimeStartDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSorter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxWebsiteSelector.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxReportSelector.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbLandScape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeStartTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEndTime.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

namespace FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor
{
    public partial class AdministerSurveyDlg : DevExpress.XtraEditors.XtraForm
    {


        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdministerSurveyDlg));
            this.tabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.m_tpCurrentSurvey = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.button1 = new DevExpress.XtraEditors.SimpleButton();
            this.m_lvCurrentSurvey = new System.Windows.Forms.ListView();
            this.m_colType = new System.Windows.Forms.ColumnHeader();
            this.m_colLabel = new System.Windows.Forms.ColumnHeader();
            this.m_colRequired = new System.Windows.Forms.ColumnHeader();
            this.m_colDefaultValue = new System.Windows.Forms.ColumnHeader();
            this.m_colToolTip = new System.Windows.Forms.ColumnHeader();
            this.m_tpNewSurvey = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.buttonReplace = new DevExpress.XtraEditors.SimpleButton();
            this.checkBoxDeleteExistingSurvey = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.buttonPreview = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEdit = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.buttonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.buttonNewItem = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.buttonDown = new DevExpress.XtraEditors.SimpleButton();
            this.buttonUp = new DevExpress.XtraEditors.SimpleButton();
            this.checkBoxConfirmDeleteItem = new DevExpress.XtraEditors.CheckEdit();
            this.m_lvTempSurvey = new System.Windows.Forms.ListView();
            this.m_colTempType = new System.Windows.Forms.ColumnHeader();
            this.m_colTempLabel = new System.Windows.Forms.ColumnHeader();
            this.m_colTempRequired = new System.Windows.Forms.ColumnHeader();
            this.m_colTempDefaultValue = new System.Windows.Forms.ColumnHeader();
            this.m_colTempToolTip = new System.Windows.Forms.ColumnHeader();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelQueueName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.m_txtDescription = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelSiteName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.buttonClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.m_tpCurrentSurvey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.m_tpNewSurvey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDeleteExistingSurvey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxConfirmDeleteItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 69);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabPage = this.m_tpCurrentSurvey;
            this.tabControl1.Size = new System.Drawing.Size(590, 293);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_tpCurrentSurvey,
            this.m_tpNewSurvey});
            this.tabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // m_tpCurrentSurvey
            // 
            this.m_tpCurrentSurvey.Controls.Add(this.panelControl1);
            this.m_tpCurrentSurvey.Controls.Add(this.m_lvCurrentSurvey);
            this.m_tpCurrentSurvey.Image = ((System.Drawing.Image)(resources.GetObject("m_tpCurrentSurvey.Image")));
            this.m_tpCurrentSurvey.Name = "m_tpCurrentSurvey";
            this.m_tpCurrentSurvey.Size = new System.Drawing.Size(581, 260);
            this.m_tpCurrentSurvey.Text = "Current (Type) Survey";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.button1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 227);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(581, 33);
            this.panelControl1.TabIndex = 3;
            this.panelControl1.Text = "panelControl1";
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Left;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(2, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 29);
            this.button1.TabIndex = 0;
            this.button1.Text = "View";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // m_lvCurrentSurvey
            // 
            this.m_lvCurrentSurvey.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_colType,
            this.m_colLabel,
            this.m_colRequired,
            this.m_colDefaultValue,
            this.m_colToolTip});
            this.m_lvCurrentSurvey.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lvCurrentSurvey.Location = new System.Drawing.Point(0, 0);
            this.m_lvCurrentSurvey.Name = "m_lvCurrentSurvey";
            this.m_lvCurrentSurvey.Size = new System.Drawing.Size(581, 227);
            this.m_lvCurrentSurvey.TabIndex = 2;
            this.m_lvCurrentSurvey.UseCompatibleStateImageBehavior = false;
            this.m_lvCurrentSurvey.View = System.Windows.Forms.View.Details;
            // 
            // m_colType
            // 
            this.m_colType.Text = "Type";
            // 
            // m_colLabel
            // 
            this.m_colLabel.Text = "Label";
            // 
            // m_colRequired
            // 
            this.m_colRequired.Text = "Required";
            // 
            // m_colDefaultValue
            // 
            this.m_colDefaultValue.Text = "Default Value";
            // 
            // m_colToolTip
            // 
            this.m_colToolTip.Text = "Tool Tip";
            // 
            // m_tpNewSurvey
            // 
            this.m_tpNewSurvey.Controls.Add(this.panelControl5);
            this.m_tpNewSurvey.Controls.Add(this.panelControl4);
            this.m_tpNewSurvey.Controls.Add(this.panelControl3);
            this.m_tpNewSurvey.Controls.Add(this.panelControl2);
            this.m_tpNewSurvey.Controls.Add(this.checkBoxConfirmDeleteItem);
            this.m_tpNewSurvey.Controls.Add(this.m_lvTempSurvey);
            this.m_tpNewSurvey.Image = ((System.Drawing.Image)(resources.GetObject("m_tpNewSurvey.Image")));
            this.m_tpNewSurvey.Name = "m_tpNewSurvey";
            this.m_tpNewSurvey.Size = new System.Drawing.Size(581, 260);
            this.m_tpNewSurvey.Text = "New (Type) Survey";
            // 
            // panelControl5
            // 
            this.panelControl5.Controls.Add(this.buttonReplace);
            this.panelControl5.Controls.Add(this.checkBoxDeleteExistingSurvey);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl5.Location = new System.Drawing.Point(219, 198);
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(160, 62);
            this.panelControl5.TabIndex = 16;
            this.panelControl5.Text = "panelControl5";
            // 
            // buttonReplace
            // 
            this.buttonReplace.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonReplace.Image = ((System.Drawing.Image)(resources.GetObject("buttonReplace.Image")));
            this.buttonReplace.Location = new System.Drawing.Point(2, 2);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new System.Drawing.Size(156, 34);
            this.buttonReplace.TabIndex = 10;
            this.buttonReplace.Text = "Replace Current Survey";
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // checkBoxDeleteExistingSurvey
            // 
            this.checkBoxDeleteExistingSurvey.Location = new System.Drawing.Point(2, 42);
            this.checkBoxDeleteExistingSurvey.Name = "checkBoxDeleteExistingSurvey";
            this.checkBoxDeleteExistingSurvey.Properties.Caption = "Delete Existing Survey";
            this.checkBoxDeleteExistingSurvey.Size = new System.Drawing.Size(127, 19);
            this.checkBoxDeleteExistingSurvey.TabIndex = 11;
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.buttonPreview);
            this.panelControl4.Controls.Add(this.buttonEdit);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl4.Location = new System.Drawing.Point(135, 198);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(84, 62);
            this.panelControl4.TabIndex = 15;
            this.panelControl4.Text = "panelControl4";
            // 
            // buttonPreview
            // 
            this.buttonPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPreview.Image = ((System.Drawing.Image)(resources.GetObject("buttonPreview.Image")));
            this.buttonPreview.Location = new System.Drawing.Point(2, 33);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(80, 27);
            this.buttonPreview.TabIndex = 9;
            this.buttonPreview.Text = "Preview";
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Image = ((System.Drawing.Image)(resources.GetObject("buttonEdit.Image")));
            this.buttonEdit.Location = new System.Drawing.Point(2, 2);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(80, 31);
            this.buttonEdit.TabIndex = 8;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.buttonDelete);
            this.panelControl3.Controls.Add(this.buttonNewItem);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl3.Location = new System.Drawing.Point(45, 198);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(90, 62);
            this.panelControl3.TabIndex = 14;
            this.panelControl3.Text = "panelControl3";
            // 
            // buttonDelete
            // 
            this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.Location = new System.Drawing.Point(2, 33);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(86, 27);
            this.buttonDelete.TabIndex = 7;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonNewItem
            // 
            this.buttonNewItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonNewItem.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewItem.Image")));
            this.buttonNewItem.Location = new System.Drawing.Point(2, 2);
            this.buttonNewItem.Name = "buttonNewItem";
            this.buttonNewItem.Size = new System.Drawing.Size(86, 31);
            this.buttonNewItem.TabIndex = 6;
            this.buttonNewItem.Text = "New Item";
            this.buttonNewItem.Click += new System.EventHandler(this.buttonNewItem_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.buttonDown);
            this.panelControl2.Controls.Add(this.buttonUp);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl2.Location = new System.Drawing.Point(0, 198);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(45, 62);
            this.panelControl2.TabIndex = 13;
            this.panelControl2.Text = "panelControl2";
            // 
            // buttonDown
            // 
            this.buttonDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDown.Enabled = false;
            this.buttonDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonDown.Image")));
            this.buttonDown.Location = new System.Drawing.Point(2, 32);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(41, 28);
            this.buttonDown.TabIndex = 5;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonUp.Enabled = false;
            this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
            this.buttonUp.Location = new System.Drawing.Point(2, 2);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(41, 30);
            this.buttonUp.TabIndex = 4;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // checkBoxConfirmDeleteItem
            // 
            this.checkBoxConfirmDeleteItem.Location = new System.Drawing.Point(406, 216);
            this.checkBoxConfirmDeleteItem.Name = "checkBoxConfirmDeleteItem";
            this.checkBoxConfirmDeleteItem.Properties.Caption = "Confirm Item Delete";
            this.checkBoxConfirmDeleteItem.Size = new System.Drawing.Size(120, 19);
            this.checkBoxConfirmDeleteItem.TabIndex = 12;
            // 
            // m_lvTempSurvey
            // 
            this.m_lvTempSurvey.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_colTempType,
            this.m_colTempLabel,
            this.m_colTempRequired,
            this.m_colTempDefaultValue,
            this.m_colTempToolTip});
            this.m_lvTempSurvey.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lvTempSurvey.FullRowSelect = true;
            this.m_lvTempSurvey.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvTempSurvey.HideSelection = false;
            this.m_lvTempSurvey.Location = new System.Drawing.Point(0, 0);
            this.m_lvTempSurvey.MultiSelect = false;
            this.m_lvTempSurvey.Name = "m_lvTempSurvey";
            this.m_lvTempSurvey.Size = new System.Drawing.Size(581, 198);
            this.m_lvTempSurvey.TabIndex = 3;
            this.m_lvTempSurvey.UseCompatibleStateImageBehavior = false;
            this.m_lvTempSurvey.View = System.Windows.Forms.View.Details;
            this.m_lvTempSurvey.SelectedIndexChanged += new System.EventHandler(this.m_lvTempSurvey_SelectedIndexChanged);
            // 
            // m_colTempType
            // 
            this.m_colTempType.Text = "Type";
            this.m_colTempType.Width = 69;
            // 
            // m_colTempLabel
            // 
            this.m_colTempLabel.Text = "Label";
            this.m_colTempLabel.Width = 103;
            // 
            // m_colTempRequired
            // 
            this.m_colTempRequired.Text = "Required";
            // 
            // m_colTempDefaultValue
            // 
            this.m_colTempDefaultValue.Text = "Default Value";
            this.m_colTempDefaultValue.Width = 122;
            // 
            // m_colTempToolTip
            // 
            this.m_colTempToolTip.Text = "Tool Tip";
            this.m_colTempToolTip.Width = 125;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelQueueName);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.m_txtDescription);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelSiteName);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(590, 69);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "Survey For";
            // 
            // labelQueueName
            // 
            this.labelQueueName.Location = new System.Drawing.Point(319, 23);
            this.labelQueueName.Name = "labelQueueName";
            this.labelQueueName.Size = new System.Drawing.Size(63, 13);
            this.labelQueueName.TabIndex = 5;
            this.labelQueueName.Text = "labelControl4";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(277, 23);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(36, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Queue:";
            // 
            // m_txtDescription
            // 
            this.m_txtDescription.Location = new System.Drawing.Point(75, 39);
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Size = new System.Drawing.Size(503, 20);
            this.m_txtDescription.TabIndex = 3;
            this.m_txtDescription.TextChanged += new System.EventHandler(this.m_txtDescription_TextChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 42);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(57, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Description:";
            // 
            // labelSiteName
            // 
            this.labelSiteName.Location = new System.Drawing.Point(75, 23);
            this.labelSiteName.Name = "labelSiteName";
            this.labelSiteName.Size = new System.Drawing.Size(63, 13);
            this.labelSiteName.TabIndex = 1;
            this.labelSiteName.Text = "labelControl2";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 23);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(22, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Site:";
            // 
            // buttonClose
            // 
            this.buttonClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonClose.Location = new System.Drawing.Point(514, 362);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(76, 29);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // AdministerSurveyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 391);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupControl1);
            this.Name = "AdministerSurveyDlg";
            this.Text = "Manage Surveys";
            this.Load += new System.EventHandler(this.AdministerSurveyDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.m_tpCurrentSurvey.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.m_tpNewSurvey.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDeleteExistingSurvey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxConfirmDeleteItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).EndInit();
            this.ResumeLayout(false);

        }



        private DevExpress.XtraTab.XtraTabControl tabControl1;
        private DevExpress.XtraTab.XtraTabPage m_tpCurrentSurvey;
        private DevExpress.XtraTab.XtraTabPage m_tpNewSurvey;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelSiteName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit m_txtDescription;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelQueueName;
        private DevExpress.XtraEditors.SimpleButton buttonClose;
        private System.Windows.Forms.ListView m_lvCurrentSurvey;
        private System.Windows.Forms.ColumnHeader m_colType;
        private System.Windows.Forms.ColumnHeader m_colLabel;
        private System.Windows.Forms.ColumnHeader m_colRequired;
        private System.Windows.Forms.ColumnHeader m_colDefaultValue;
        private System.Windows.Forms.ColumnHeader m_colToolTip;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton button1;
        private System.Windows.Forms.ListView m_lvTempSurvey;
        private System.Windows.Forms.ColumnHeader m_colTempType;
        private System.Windows.Forms.ColumnHeader m_colTempLabel;
        private System.Windows.Forms.ColumnHeader m_colTempRequired;
        private System.Windows.Forms.ColumnHeader m_colTempDefaultValue;
        private System.Windows.Forms.ColumnHeader m_colTempToolTip;
        private DevExpress.XtraEditors.CheckEdit checkBoxConfirmDeleteItem;
        private DevExpress.XtraEditors.CheckEdit checkBoxDeleteExistingSurvey;
        private DevExpress.XtraEditors.SimpleButton buttonReplace;
        private DevExpress.XtraEditors.SimpleButton buttonPreview;
        private DevExpress.XtraEditors.SimpleButton buttonEdit;
        private DevExpress.XtraEditors.SimpleButton buttonDelete;
        private DevExpress.XtraEditors.SimpleButton buttonNewItem;
        private DevExpress.XtraEditors.SimpleButton buttonDown;
        private DevExpress.XtraEditors.SimpleButton buttonUp;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.PanelControl panelControl5;




        private OperatorGUIv3.Website.GuiCallQueue m_callQueue;
        private OperatorGUIv3.Data.GuiData m_guiData;
        private FenvaLio.SightMax.Chat.Visitor.Survey m_liveSurvey;
        private FenvaLio.SightMax.Chat.Visitor.Survey m_tempSurvey;
        private string m_previewURL;
    }
}

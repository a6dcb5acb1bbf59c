namespace FenvaLio.SightMax.OperatorGUIv3.Rules {
    partial class RulesDlg {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RulesDlg));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.m_TriggerValue = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.m_TriggerCB = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.m_EmailGroup = new DevExpress.XtraEditors.GroupControl();
            this.m_BodyText = new DevExpress.XtraEditors.MemoEdit();
            this.m_Subject = new DevExpress.XtraEditors.TextEdit();
            this.m_RcptTo = new DevExpress.XtraEditors.TextEdit();
            this.m_MailFrom = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.m_ActionValue = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.m_ActionCB = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_ApplyBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_ExitBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_DeleteBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_RulesTV = new Telerik.WinControls.UI.RadTreeView();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.m_LevelCB = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_TriggerNotLoggedIn = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.m_triggerOnce = new DevExpress.XtraEditors.CheckEdit();
            this.m_QueueGC = new DevExpress.XtraGrid.GridControl();
            this.m_QeueuIDGV = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_QueueCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_siteGC = new DevExpress.XtraGrid.GridControl();
            this.m_SiteLevelIDGV = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_SiteCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.m_status = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TriggerValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TriggerCB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_EmailGroup)).BeginInit();
            this.m_EmailGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_BodyText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Subject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_RcptTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_MailFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ActionValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ActionCB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_RulesTV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_LevelCB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TriggerNotLoggedIn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_triggerOnce.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_QueueGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_QeueuIDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SiteLevelIDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Italic);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(5, 563);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(358, 26);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "*Rules can be read as \"If-Then\" statements: \r\nIf Trigger meets Trigger Value, Then execute Action with this Action Value.";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.pictureEdit2);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.m_TriggerValue);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.m_TriggerCB);
            this.groupControl1.Location = new System.Drawing.Point(252, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(364, 76);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Rule Trigger";
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.EditValue = resources.GetObject("pictureEdit2.EditValue");
            this.pictureEdit2.Location = new System.Drawing.Point(339, 0);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Size = new System.Drawing.Size(25, 19);
            this.pictureEdit2.TabIndex = 7;
            this.pictureEdit2.Click += new System.EventHandler(this.OnTriggerHelpClick);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(215, 23);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(63, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "Trigger Value";
            // 
            // m_TriggerValue
            // 
            this.m_TriggerValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TriggerValue.Location = new System.Drawing.Point(215, 42);
            this.m_TriggerValue.Name = "m_TriggerValue";
            this.m_TriggerValue.Size = new System.Drawing.Size(129, 20);
            this.m_TriggerValue.TabIndex = 2;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 23);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(34, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Trigger";
            // 
            // m_TriggerCB
            // 
            this.m_TriggerCB.Location = new System.Drawing.Point(12, 42);
            this.m_TriggerCB.Name = "m_TriggerCB";
            this.m_TriggerCB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_TriggerCB.Size = new System.Drawing.Size(171, 20);
            this.m_TriggerCB.TabIndex = 0;
            this.m_TriggerCB.SelectedIndexChanged += new System.EventHandler(this.OnTriggerChange);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.pictureEdit1);
            this.groupControl2.Controls.Add(this.m_EmailGroup);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Controls.Add(this.m_ActionValue);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.m_ActionCB);
            this.groupControl2.Location = new System.Drawing.Point(252, 103);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(364, 269);
            this.groupControl2.TabIndex = 3;
            this.groupControl2.Text = "Rule Action";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = resources.GetObject("pictureEdit1.EditValue");
            this.pictureEdit1.Location = new System.Drawing.Point(339, 0);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Size = new System.Drawing.Size(25, 19);
            this.pictureEdit1.TabIndex = 6;
            this.pictureEdit1.Click += new System.EventHandler(this.OnActionHelpClick);
            // 
            // m_EmailGroup
            // 
            this.m_EmailGroup.Controls.Add(this.m_BodyText);
            this.m_EmailGroup.Controls.Add(this.m_Subject);
            this.m_EmailGroup.Controls.Add(this.m_RcptTo);
            this.m_EmailGroup.Controls.Add(this.m_MailFrom);
            this.m_EmailGroup.Controls.Add(this.labelControl9);
            this.m_EmailGroup.Controls.Add(this.labelControl8);
            this.m_EmailGroup.Controls.Add(this.labelControl7);
            this.m_EmailGroup.Controls.Add(this.labelControl6);
            this.m_EmailGroup.Location = new System.Drawing.Point(5, 77);
            this.m_EmailGroup.Name = "m_EmailGroup";
            this.m_EmailGroup.Size = new System.Drawing.Size(344, 187);
            this.m_EmailGroup.TabIndex = 4;
            this.m_EmailGroup.Text = "Email Values";
            // 
            // m_BodyText
            // 
            this.m_BodyText.Location = new System.Drawing.Point(61, 94);
            this.m_BodyText.Name = "m_BodyText";
            this.m_BodyText.Size = new System.Drawing.Size(268, 88);
            this.m_BodyText.TabIndex = 8;
            // 
            // m_Subject
            // 
            this.m_Subject.Location = new System.Drawing.Point(61, 73);
            this.m_Subject.Name = "m_Subject";
            this.m_Subject.Size = new System.Drawing.Size(268, 20);
            this.m_Subject.TabIndex = 7;
            // 
            // m_RcptTo
            // 
            this.m_RcptTo.Location = new System.Drawing.Point(61, 47);
            this.m_RcptTo.Name = "m_RcptTo";
            this.m_RcptTo.Size = new System.Drawing.Size(268, 20);
            this.m_RcptTo.TabIndex = 6;
            // 
            // m_MailFrom
            // 
            this.m_MailFrom.Location = new System.Drawing.Point(61, 21);
            this.m_MailFrom.Name = "m_MailFrom";
            this.m_MailFrom.Size = new System.Drawing.Size(268, 20);
            this.m_MailFrom.TabIndex = 5;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(27, 97);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(28, 13);
            this.labelControl9.TabIndex = 3;
            this.labelControl9.Text = "Body:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(15, 76);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(40, 13);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "Subject:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(14, 50);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(41, 13);
            this.labelControl7.TabIndex = 1;
            this.labelControl7.Text = "Rcpt To:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(6, 24);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(49, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Mail From:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(215, 23);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(59, 13);
            this.labelControl5.TabIndex = 3;
            this.labelControl5.Text = "Action Value";
            // 
            // m_ActionValue
            // 
            this.m_ActionValue.Location = new System.Drawing.Point(215, 42);
            this.m_ActionValue.Name = "m_ActionValue";
            this.m_ActionValue.Size = new System.Drawing.Size(134, 20);
            this.m_ActionValue.TabIndex = 2;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 23);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(71, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Action To Take";
            // 
            // m_ActionCB
            // 
            this.m_ActionCB.Location = new System.Drawing.Point(11, 42);
            this.m_ActionCB.Name = "m_ActionCB";
            this.m_ActionCB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_ActionCB.Size = new System.Drawing.Size(171, 20);
            this.m_ActionCB.TabIndex = 0;
            this.m_ActionCB.SelectedIndexChanged += new System.EventHandler(this.OnActionChange);
            // 
            // m_ApplyBtn
            // 
            this.m_ApplyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ApplyBtn.Location = new System.Drawing.Point(461, 566);
            this.m_ApplyBtn.Name = "m_ApplyBtn";
            this.m_ApplyBtn.Size = new System.Drawing.Size(75, 23);
            this.m_ApplyBtn.TabIndex = 5;
            this.m_ApplyBtn.Text = "Save";
            this.m_ApplyBtn.Click += new System.EventHandler(this.OnSaveRule);
            // 
            // m_ExitBtn
            // 
            this.m_ExitBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExitBtn.Location = new System.Drawing.Point(541, 566);
            this.m_ExitBtn.Name = "m_ExitBtn";
            this.m_ExitBtn.Size = new System.Drawing.Size(75, 23);
            this.m_ExitBtn.TabIndex = 7;
            this.m_ExitBtn.Text = "Exit";
            this.m_ExitBtn.Click += new System.EventHandler(this.OnExit);
            // 
            // m_DeleteBtn
            // 
            this.m_DeleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DeleteBtn.Location = new System.Drawing.Point(379, 566);
            this.m_DeleteBtn.Name = "m_DeleteBtn";
            this.m_DeleteBtn.Size = new System.Drawing.Size(75, 23);
            this.m_DeleteBtn.TabIndex = 8;
            this.m_DeleteBtn.Text = "Delete";
            this.m_DeleteBtn.Click += new System.EventHandler(this.OnDeleteRule);
            // 
            // m_RulesTV
            // 
            this.m_RulesTV.AccessibleName = "RadTreeView";
            this.m_RulesTV.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.m_RulesTV.AllowEdit = true;
            this.m_RulesTV.BackColor = System.Drawing.Color.White;
            this.m_RulesTV.CheckBoxes = true;
            this.m_RulesTV.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_RulesTV.ExpandAnimation = Telerik.WinControls.UI.ExpandAnimation.None;
            this.m_RulesTV.Font = new System.Drawing.Font("Tahoma", 8.6F);
            this.m_RulesTV.ForeColor = System.Drawing.Color.Black;
            this.m_RulesTV.FullRowSelect = true;
            this.m_RulesTV.LabelEdit = true;
            this.m_RulesTV.Location = new System.Drawing.Point(12, 12);
            this.m_RulesTV.Name = "m_RulesTV";
            this.m_RulesTV.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_RulesTV.RootElement.ForeColor = System.Drawing.Color.Black;
            this.m_RulesTV.Size = new System.Drawing.Size(234, 534);
            this.m_RulesTV.TabIndex = 9;
            this.m_RulesTV.Text = "radTreeView1";
            this.m_RulesTV.Selected += new System.EventHandler(this.OnSelectedRuleChange);
            this.m_RulesTV.Leave += new System.EventHandler(this.OnLeaveTree);
            this.m_RulesTV.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClick);
            this.m_RulesTV.DoubleClick += new System.EventHandler(this.OnRuleTreeDblClick);
            this.m_RulesTV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnEnterKeyUp);
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(11, 26);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(70, 13);
            this.labelControl10.TabIndex = 10;
            this.labelControl10.Text = "Apply Rule To:";
            // 
            // m_LevelCB
            // 
            this.m_LevelCB.EditValue = "";
            this.m_LevelCB.Location = new System.Drawing.Point(87, 23);
            this.m_LevelCB.Name = "m_LevelCB";
            this.m_LevelCB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_LevelCB.Size = new System.Drawing.Size(125, 20);
            this.m_LevelCB.TabIndex = 11;
            this.m_LevelCB.SelectedIndexChanged += new System.EventHandler(this.OnLevelChange);
            // 
            // m_TriggerNotLoggedIn
            // 
            this.m_TriggerNotLoggedIn.Location = new System.Drawing.Point(10, 141);
            this.m_TriggerNotLoggedIn.Name = "m_TriggerNotLoggedIn";
            this.m_TriggerNotLoggedIn.Properties.Caption = "Run Rule When Not Logged In";
            this.m_TriggerNotLoggedIn.Size = new System.Drawing.Size(163, 19);
            this.m_TriggerNotLoggedIn.TabIndex = 12;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.m_triggerOnce);
            this.groupControl3.Controls.Add(this.m_QueueGC);
            this.groupControl3.Controls.Add(this.m_siteGC);
            this.groupControl3.Controls.Add(this.labelControl10);
            this.groupControl3.Controls.Add(this.m_TriggerNotLoggedIn);
            this.groupControl3.Controls.Add(this.m_LevelCB);
            this.groupControl3.Location = new System.Drawing.Point(252, 378);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(354, 168);
            this.groupControl3.TabIndex = 14;
            this.groupControl3.Text = "Rule Level";
            // 
            // m_triggerOnce
            // 
            this.m_triggerOnce.EditValue = true;
            this.m_triggerOnce.Location = new System.Drawing.Point(185, 141);
            this.m_triggerOnce.Name = "m_triggerOnce";
            this.m_triggerOnce.Properties.Caption = "Trigger Executes Once";
            this.m_triggerOnce.Size = new System.Drawing.Size(149, 19);
            this.m_triggerOnce.TabIndex = 19;
            // 
            // m_QueueGC
            // 
            this.m_QueueGC.EmbeddedNavigator.Name = "";
            this.m_QueueGC.Location = new System.Drawing.Point(187, 49);
            this.m_QueueGC.MainView = this.m_QeueuIDGV;
            this.m_QueueGC.Name = "m_QueueGC";
            this.m_QueueGC.Size = new System.Drawing.Size(147, 75);
            this.m_QueueGC.TabIndex = 18;
            this.m_QueueGC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_QeueuIDGV});
            // 
            // m_QeueuIDGV
            // 
            this.m_QeueuIDGV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_QueueCol});
            this.m_QeueuIDGV.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_QeueuIDGV.GridControl = this.m_QueueGC;
            this.m_QeueuIDGV.Name = "m_QeueuIDGV";
            this.m_QeueuIDGV.OptionsBehavior.Editable = false;
            this.m_QeueuIDGV.OptionsCustomization.AllowColumnMoving = false;
            this.m_QeueuIDGV.OptionsCustomization.AllowColumnResizing = false;
            this.m_QeueuIDGV.OptionsCustomization.AllowFilter = false;
            this.m_QeueuIDGV.OptionsCustomization.AllowGroup = false;
            this.m_QeueuIDGV.OptionsCustomization.AllowSort = false;
            this.m_QeueuIDGV.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_QeueuIDGV.OptionsView.ShowGroupPanel = false;
            this.m_QeueuIDGV.OptionsView.ShowHorzLines = false;
            this.m_QeueuIDGV.OptionsView.ShowIndicator = false;
            this.m_QeueuIDGV.OptionsView.ShowVertLines = false;
            // 
            // m_QueueCol
            // 
            this.m_QueueCol.Caption = "Queue";
            this.m_QueueCol.FieldName = "Name";
            this.m_QueueCol.Name = "m_QueueCol";
            this.m_QueueCol.Visible = true;
            this.m_QueueCol.VisibleIndex = 0;
            // 
            // m_siteGC
            // 
            this.m_siteGC.EmbeddedNavigator.Name = "";
            this.m_siteGC.Location = new System.Drawing.Point(11, 49);
            this.m_siteGC.MainView = this.m_SiteLevelIDGV;
            this.m_siteGC.Name = "m_siteGC";
            this.m_siteGC.Size = new System.Drawing.Size(147, 75);
            this.m_siteGC.TabIndex = 17;
            this.m_siteGC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_SiteLevelIDGV});
            // 
            // m_SiteLevelIDGV
            // 
            this.m_SiteLevelIDGV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_SiteCol});
            this.m_SiteLevelIDGV.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_SiteLevelIDGV.GridControl = this.m_siteGC;
            this.m_SiteLevelIDGV.Name = "m_SiteLevelIDGV";
            this.m_SiteLevelIDGV.OptionsBehavior.Editable = false;
            this.m_SiteLevelIDGV.OptionsCustomization.AllowColumnMoving = false;
            this.m_SiteLevelIDGV.OptionsCustomization.AllowColumnResizing = false;
            this.m_SiteLevelIDGV.OptionsCustomization.AllowFilter = false;
            this.m_SiteLevelIDGV.OptionsCustomization.AllowGroup = false;
            this.m_SiteLevelIDGV.OptionsCustomization.AllowSort = false;
            this.m_SiteLevelIDGV.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_SiteLevelIDGV.OptionsView.ShowGroupPanel = false;
            this.m_SiteLevelIDGV.OptionsView.ShowHorzLines = false;
            this.m_SiteLevelIDGV.OptionsView.ShowIndicator = false;
            this.m_SiteLevelIDGV.OptionsView.ShowVertLines = false;
            this.m_SiteLevelIDGV.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnSiteChange);
            // 
            // m_SiteCol
            // 
            this.m_SiteCol.Caption = "Website";
            this.m_SiteCol.FieldName = "Name";
            this.m_SiteCol.Name = "m_SiteCol";
            this.m_SiteCol.Visible = true;
            this.m_SiteCol.VisibleIndex = 0;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_status});
            this.barManager1.MaxItemId = 3;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageEdit1,
            this.repositoryItemPictureEdit1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_status)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // m_status
            // 
            this.m_status.Caption = "Status: None";
            this.m_status.Id = 0;
            this.m_status.Name = "m_status";
            this.m_status.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // repositoryItemImageEdit1
            // 
            this.repositoryItemImageEdit1.AutoHeight = false;
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // RulesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 617);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.m_RulesTV);
            this.Controls.Add(this.m_DeleteBtn);
            this.Controls.Add(this.m_ExitBtn);
            this.Controls.Add(this.m_ApplyBtn);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new System.Drawing.Size(634, 406);
            this.Name = "RulesDlg";
            this.Text = "Rules";
            this.Load += new System.EventHandler(this.RulesDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TriggerValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TriggerCB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_EmailGroup)).EndInit();
            this.m_EmailGroup.ResumeLayout(false);
            this.m_EmailGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_BodyText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Subject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_RcptTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_MailFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ActionValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ActionCB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_RulesTV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_LevelCB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TriggerNotLoggedIn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_triggerOnce.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_QueueGC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_QeueuIDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteGC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SiteLevelIDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ComboBoxEdit m_TriggerCB;
        private DevExpress.XtraEditors.TextEdit m_TriggerValue;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit m_ActionCB;
        private DevExpress.XtraEditors.GroupControl m_EmailGroup;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit m_ActionValue;
        private DevExpress.XtraEditors.SimpleButton m_ApplyBtn;
        private DevExpress.XtraEditors.SimpleButton m_ExitBtn;
        private DevExpress.XtraEditors.SimpleButton m_DeleteBtn;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit m_Subject;
        private DevExpress.XtraEditors.TextEdit m_RcptTo;
        private DevExpress.XtraEditors.TextEdit m_MailFrom;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.MemoEdit m_BodyText;
        private Telerik.WinControls.UI.RadTreeView m_RulesTV;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.ComboBoxEdit m_LevelCB;
        private DevExpress.XtraEditors.CheckEdit m_TriggerNotLoggedIn;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraGrid.GridControl m_siteGC;
        private DevExpress.XtraGrid.Views.Grid.GridView m_SiteLevelIDGV;
        private DevExpress.XtraGrid.Columns.GridColumn m_SiteCol;
        private DevExpress.XtraGrid.GridControl m_QueueGC;
        private DevExpress.XtraGrid.Views.Grid.GridView m_QeueuIDGV;
        private DevExpress.XtraGrid.Columns.GridColumn m_QueueCol;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarStaticItem m_status;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        private DevExpress.XtraEditors.CheckEdit m_triggerOnce;
    }
}

/*
 * Edits the account's automation rules, each read as "if trigger meets trigger value, then run
 * action with action value". The constructor fills the rule tree, the level, site and queue
 * pickers and the trigger and action combos from the shared GuiData. Selecting a tree node copies
 * that rule into the editors; Save either adds a rule from the "<New Rule>" placeholder node or
 * modifies the selected one, and Delete removes it from GuiData and the tree. Level, site and
 * queue selections are linked: the level decides which grids are active, and the focused site
 * decides which queues are listed. m_CurrentSelection is shared by these handlers so each one can
 * focus the rows belonging to the selected rule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Website;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace FenvaLio.SightMax.OperatorGUIv3.Rules {
    public partial class RulesDlg : XtraForm {
        /// <summary>
        /// Source of rules, websites, queues and the logged-in operator's permissions, and the
        /// target of every add, modify and delete.
        /// </summary>
        private GuiData m_GuiData;
        /// <summary>
        /// Rule of the selected tree node, or null when the placeholder is selected; OnLevelChange
        /// and PopulateQueueGrid read it to focus matching site and queue rows, so it must be set
        /// before they run.
        /// </summary>
        private GuiRule m_CurrentSelection;
        /// <summary>
        /// Help windows are created on first use, reused while open and rebuilt once disposed.
        /// </summary>
        private HelpAction m_helpAction;
        private HelpTrigger m_helpTrigger;
        /// <summary>
        /// Colours read from the site grid at construction so that EnableGrids can restore both
        /// grids after greying them out.
        /// </summary>
        private Color m_originalSelectedRow;
        private Color m_originalRow;
        private Color m_originalBg;
        private Color m_originalSelectedUnfocused;
        /// <summary>
        /// Websites the operator may manage; it backs the site grid, and its list index is turned
        /// into grid row handles.
        /// </summary>
        private List<WebsiteSharedData> m_sites;
        /// <summary>
        /// Constructor That Creates The Dlg
        /// </summary>
        public RulesDlg() {
            // Only builds the controls; no rules, levels, sites, queues or combo items are loaded
            // here.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor That Creates The Dlg
        /// </summary>
        /// <param name="data"></param>
        internal RulesDlg(GuiData data) {
            // The site grid's colours are captured before EnableGrids first changes them. The site
            // list is filled before the queue grid because PopulateQueueGrid reads the focused
            // site row; if there are no sites, the queue grid gets an empty list.
            InitializeComponent();
            m_GuiData = data;
            m_originalBg = m_SiteLevelIDGV.Appearance.Empty.BackColor;
            m_originalRow = m_SiteLevelIDGV.Appearance.Row.BackColor;
            m_originalSelectedRow = m_SiteLevelIDGV.Appearance.SelectedRow.BackColor;
            m_originalSelectedUnfocused = m_SiteLevelIDGV.Appearance.HideSelectionRow.BackColor;
            m_sites = new List<WebsiteSharedData>();
            PopulateRulesTV(data.AccountData.Rules);

            PopulateLevelCB(data.LoggedInOperator.SharedData.Permissions.IsAccountAdmin);
            PopulateSiteLB(m_GuiData.LoggedInOperator.SharedData.Permissions.IsAccountAdmin);
            PopulateQueueLB();
            // Actions are listed in the order Enum.GetValues returns them, which is by underlying
            // value, so a new rule defaults to the lowest-valued action at index 0.
            foreach (RuleAction action in Enum.GetValues(typeof(RuleAction))) {
                m_ActionCB.Properties.Items.Add(new EnumBindingObject<RuleAction>(action));
            }
            PopululateTriggerCB();
        }

        /// <summary>
        /// Only the triggers listed here can be chosen, and this order sets the combo index; a new
        /// rule gets index 0, VisitorEntersSite. Entries with a second argument use that text as
        /// their display label.
        /// </summary>
        private void PopululateTriggerCB() {
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>((RuleTrigger.VisitorEntersSite)));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorStartsChat));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorCityContains));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.QueryStringContains));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorHasPreviousChat));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorEntersPageAddress, "Visitor Lands on Page Address"));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorIdleOnPage, "Visitor Idle on Page (in seconds)"));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorReferrerContains, "Page Referrer Contains"));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorChatSegmentContains));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorEndsChat));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.ChatRequestTimedOut));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.NumberOfPagesVisited));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorDeclinesInvite));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.NumberOfVisits));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorIdleInChat, "Visitor Idle in Chat (in seconds)"));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.ReturningVisitor));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorCountryContains));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorStateOrProvince, "Vistor State Or Province Contains"));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorZipCode, "Visitor ZIP Code Contains"));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorBrowser));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorHostName, "Host Name Or IP Address Contains"));
            m_TriggerCB.Properties.Items.Add(new EnumBindingObject<RuleTrigger>(RuleTrigger.VisitorChangesPage));
        }

        /// <summary>
        /// Returns The Selected Action Or -1
        /// </summary>
        private int SelectedAction {
            // The sentinel -1 lets EnableDisableControls treat "no selection" like an action that
            // takes no value.
            get {
                EnumBindingObject<RuleAction> ruleAction = m_ActionCB.SelectedItem as EnumBindingObject<RuleAction>;
                if (ruleAction == null)
                    return -1;
                return (int)ruleAction.EnumValue;
            }
        }

        /// <summary>
        /// Returns The Selected Trigger Or -1
        /// </summary>
        private int SelectedTrigger {
            // -1 when nothing is selected; EnableDisableControls disables the trigger value box in
            // that case.
            get {
                EnumBindingObject<RuleTrigger> trigger = m_TriggerCB.SelectedItem as EnumBindingObject<RuleTrigger>;
                if (trigger == null) return -1;
                return (int)trigger.EnumValue;
                
            }
        }

        /// <summary>
        /// Populates The Queue List Box
        /// </summary>
        private void PopulateQueueLB() {
            // Queues come from the site focused in the site grid, so this must run after
            // PopulateSiteLB.
            PopulateQueueGrid();
        }

        /// <summary>
        /// Populates The Site List Box
        /// </summary>
        private void PopulateSiteLB(bool isAccountAdmin) {
            // Account admins get every website; other operators get only the sites where
            // IsSiteAdmin holds for the site's database ID.
            foreach (GuiWebsite data in m_GuiData.Websites.Values) {
                if (isAccountAdmin || m_GuiData.LoggedInOperator.IsSiteAdmin(data.SharedData.DataBaseID)) {
                    m_sites.Add(data.SharedData);
                }
            }
            // The data source is left unset when no site qualifies, so the grid shows no rows.
            if (m_sites.Count > 0) {
                m_siteGC.DataSource = m_sites;
            }
        }
        /// <summary>
        /// Populates The Level Combo Box
        /// </summary>
        private void PopulateLevelCB(bool isAccountAdmin) {
            // Adds every level from ACCOUNT to QUEUE by integer value, skipping ACCOUNT for
            // non-admins, so the combo indices differ by role: admins get 0 to 2, others 0 to 1.
            // SelectedRuleLevel and IndexToSelect hard-code that mapping as ACCOUNT, WEBSITE,
            // QUEUE and must change with this loop.
            for (int i = (int)RuleLevel.ACCOUNT; i < (int)RuleLevel.QUEUE + 1; ++i) {
                if (isAccountAdmin || (int)RuleLevel.ACCOUNT != i) {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Value = (RuleLevel)i;
                    m_LevelCB.Properties.Items.Add(cbi);
                }
            }
        }
        /// <summary>
        /// Populates The Rule List In The Tree View
        /// </summary>
        /// <param name="guiRuleCollection"></param>
        private void PopulateRulesTV(GuiRuleCollection guiRuleCollection) {
            // The first node is always the "<New Rule>" placeholder with a null Tag; OnSaveRule
            // treats Nodes[0] as "add" and RulesDlg_Load selects it.
            Telerik.WinControls.UI.RadTreeNode addRule = new Telerik.WinControls.UI.RadTreeNode("<New Rule>");
            addRule.Tag = null;
            m_RulesTV.Nodes.Add(addRule);

            // A rule is shown only if the operator may manage its level: account rules need
            // account admin; website rules need admin rights on the LevelID site or account admin.
            // Queue rules need the queue to exist in GuiData and admin rights on its website or
            // account admin. Rules with any other level, or whose queue is not found, are left
            // out.
            foreach (GuiRule rule in guiRuleCollection) {
                bool triggerIt = false;
                switch (rule.SharedData.Level) {
                    case RuleLevel.ACCOUNT:
                        triggerIt = m_GuiData.LoggedInOperator.SharedData.Permissions.IsAccountAdmin;
                        break;
                    case RuleLevel.QUEUE:
                        GuiCallQueue queue_q = m_GuiData.GetCallQueue(rule.SharedData.LevelID);
                        if( queue_q != null ) {
                            if (m_GuiData.LoggedInOperator.IsSiteAdmin(queue_q.Website.SharedData.DataBaseID)
                                || m_GuiData.LoggedInOperator.SharedData.Permissions.IsAccountAdmin) {
                                triggerIt = true;
                            }
                        }
                        break;
                    case RuleLevel.WEBSITE:
                        if (m_GuiData.LoggedInOperator.IsSiteAdmin(rule.SharedData.LevelID)
                            || m_GuiData.LoggedInOperator.SharedData.Permissions.IsAccountAdmin) {
                            triggerIt = true;
                        }
                        break;
                }
                if (triggerIt) {
                    Telerik.WinControls.UI.RadTreeNode rtn = new Telerik.WinControls.UI.RadTreeNode(rule.Name);
                    rtn.Tag = rule;
                    m_RulesTV.Nodes.Add(rtn);
                    // The node's check box mirrors the rule's Enabled flag, and its state is what
                    // gets saved as Enabled.
                    rtn.Checked = rule.SharedData.Enabled;
                }
            }
        }


        private void OnTriggerChange( object sender, EventArgs e ) {
            EnableDisableControls();
        }
        private void OnActionChange( object sender, EventArgs e ) {
            EnableDisableControls();
        }

        /// <summary>
        /// Enables/Disables The Value Box Based On The Selected Trigger
        /// </summary>
        private void EnableDisableControls() {
            // Triggers that are plain events and need no comparison value disable the trigger
            // value box. Every other trigger, including ones added later to the enum, enables it
            // through the default branch.
            switch (SelectedTrigger) {
                case -1:
                case (int)RuleTrigger.VisitorEntersSite:
                case (int)RuleTrigger.VisitorHasPreviousChat:
                case (int)RuleTrigger.VisitorDeclinesInvite:
                case (int)RuleTrigger.VisitorStartsChat:
                case (int)RuleTrigger.VisitorEndsChat:
                case (int)RuleTrigger.ChatRequestTimedOut:
                case (int)RuleTrigger.ReturningVisitor:
                    m_TriggerValue.Enabled = false;
                    break;
                default:
                    m_TriggerValue.Enabled = true;
                    break;
            }

            // SendEmail takes its value from the email group rather than the single action value
            // box; actions with no value disable both.
            switch (SelectedAction) {
                case -1:
                case (int)RuleAction.InviteVisitor:
                case (int)RuleAction.EndChat:
                case (int)RuleAction.BanVisitor:
                    m_ActionValue.Enabled = false;
                    m_EmailGroup.Enabled = false;
                    break;
                case (int)RuleAction.SendEmail:
                    m_ActionValue.Enabled = false;
                    m_EmailGroup.Enabled = true;
                    break;
                default:
                    m_ActionValue.Enabled = true;
                    m_EmailGroup.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Deletes The Selected Rule
        /// </summary>
        private void OnDeleteRule( object sender, EventArgs e ) {
            // DeleteSelectedRule returns the removed node's index, so that index now points at the
            // following node. Example: placeholder plus two rules (3 nodes); deleting index 2
            // leaves Count 2, equal to the index, so the last node, Nodes[1], is selected instead.
            // With the placeholder selected nothing is removed and index 0 is reselected.
            int selectedIndex = DeleteSelectedRule();
            if (m_RulesTV.Nodes.Count == selectedIndex ) {
                m_RulesTV.SelectedNode = m_RulesTV.Nodes[m_RulesTV.Nodes.Count - 1];
            } else {
                m_RulesTV.SelectedNode = m_RulesTV.Nodes[selectedIndex];
            }
        }

        /// <summary>
        /// Removes the rule from GuiData first and then its node; when the placeholder (null Tag)
        /// is selected it does nothing and returns 0.
        /// </summary>
        private int DeleteSelectedRule() {
            int selectedIndex = 0;
            if (m_RulesTV.SelectedNode.Tag is GuiRule) {
                ChangeStatusCaption("Deleting Rule");
                GuiRule rule = (GuiRule)m_RulesTV.SelectedNode.Tag;
                m_GuiData.DeleteRule(rule.ID);
                Telerik.WinControls.UI.RadTreeNode toDelet = m_RulesTV.SelectedNode;
                selectedIndex = m_RulesTV.Nodes.IndexOf(toDelet);
                m_RulesTV.Nodes.Remove(toDelet);
                ChangeStatusCaption("Rule Successfully Deleted");
            }
            return selectedIndex;
        }

        private void ChangeStatusCaption( string message ) {
            // Every status message shown in the bar goes through here and gets the "Status: "
            // prefix.
            m_status.Caption = String.Format( "Status: {0}", message);
        }
        /// <summary>
        /// Saves A New Rule
        /// </summary>
        private void OnSaveRule( object sender, EventArgs e ) {
            // Checks run in order: action, trigger, level, then a focused queue or site row when
            // the level needs one, then all four email fields when the action is SendEmail. The
            // first failure sets the status, sometimes focuses the control, and stops without
            // saving.
            if (m_ActionCB.SelectedIndex < 0) {
                ChangeStatusCaption("Please Select a Valid Action!");
                m_ActionCB.Focus();
                return;
            }

            if (m_TriggerCB.SelectedIndex < 0) {
                ChangeStatusCaption("Please Select a Valid Trigger!");
                m_TriggerCB.Focus();
                return;
            }

            if (m_LevelCB.SelectedIndex < 0) {
                ChangeStatusCaption("Please Select a Level to Apply the Rule");
                m_LevelCB.Focus();
                return;
            }

            if (SelectedRuleLevel() == RuleLevel.QUEUE && !(m_QeueuIDGV.GetRow(m_QeueuIDGV.FocusedRowHandle) is CallQueueSharedData)) {
                ChangeStatusCaption("Please Select a Queue to Apply the Rule");
                return;
            }

            if (SelectedRuleLevel() == RuleLevel.WEBSITE && !(m_SiteLevelIDGV.GetRow(m_SiteLevelIDGV.FocusedRowHandle) is WebsiteSharedData)) {
                ChangeStatusCaption("Please Select a Website to Apply the Rule");
                return;
            }

            // Each email field must have at least one character once trimmed; the four are later
            // joined with "%%" separators.
            if (SelectedAction == (int)RuleAction.SendEmail) {
                if (m_MailFrom.Text.Trim().Length < 1
                    || m_RcptTo.Text.Trim().Length < 1
                    || m_Subject.Text.Trim().Length < 1
                    || m_BodyText.Text.Trim().Length < 1) {
                    ChangeStatusCaption("Please fill out the email form completely");
                    return;
                }
            }
            
            // Saving from the placeholder turns that node into the new rule's node by storing the
            // returned GuiRule in its Tag. A fresh placeholder is then inserted at index 0, which
            // pushes the saved node to index 1, so that node is selected.
            if (m_RulesTV.Nodes[0] == m_RulesTV.SelectedNode) {
                ChangeStatusCaption("Saving Rule");
                m_RulesTV.SelectedNode.Tag = SaveRule();
                Telerik.WinControls.UI.RadTreeNode addRule = new Telerik.WinControls.UI.RadTreeNode("<New Rule>");
                m_RulesTV.Nodes.Insert(0, addRule);
                m_RulesTV.SelectedNode = m_RulesTV.Nodes[1];
                ChangeStatusCaption("Rule Saved");
            } else {
                ChangeStatusCaption("Modifying Rule");
                try {
                    ModifySelectedRule();
                    ChangeStatusCaption("Rule Successfully Modified");
                } catch (KeyNotFoundException) {
                    // A KeyNotFoundException from ModifySelectedRule is taken to mean the rule no
                    // longer exists; it is deleted from GuiData, its node removed and the
                    // placeholder selected.
                    GuiRule rule = (GuiRule)m_RulesTV.SelectedNode.Tag;
                    m_GuiData.DeleteRule(rule.ID);
                    Telerik.WinControls.UI.RadTreeNode r_toDelet = m_RulesTV.SelectedNode;
                    m_RulesTV.Nodes.Remove(r_toDelet);
                    m_RulesTV.SelectedNode = m_RulesTV.Nodes[0];
                    ChangeStatusCaption("Rule has been deleted by another Operator");
                }
            }
        }

        /// <summary>
        /// Turns the level combo index back into a RuleLevel using the role-dependent order built
        /// by PopulateLevelCB. Example: a non-admin's index 0 is WEBSITE, an admin's index 0 is
        /// ACCOUNT. Any unmatched index, such as -1, returns ACCOUNT, which makes EnableGrids grey
        /// out both grids.
        /// </summary>
        internal RuleLevel SelectedRuleLevel() {
            RuleLevel level = RuleLevel.ACCOUNT;
            if (m_GuiData.LoggedInOperator.SharedData.Permissions.IsAccountAdmin) {
                switch (m_LevelCB.SelectedIndex) {
                    case 0:
                        level = RuleLevel.ACCOUNT;
                        break;
                    case 1:
                        level = RuleLevel.WEBSITE;
                        break;
                    case 2:
                        level = RuleLevel.QUEUE;
                        break;
                }
            } else {
                switch (m_LevelCB.SelectedIndex) {
                    case 0:
                        level = RuleLevel.WEBSITE;
                        break;
                    case 1:
                        level = RuleLevel.QUEUE;
                        break;
                }
            }
            return level;
        }

        /// <summary>
        /// The inverse of SelectedRuleLevel. Example: QUEUE is 2 for an admin and 1 for others.
        /// ACCOUNT for a non-admin, or any unlisted level, gives -1, which clears the combo's
        /// selection.
        /// </summary>
        internal int IndexToSelect(RuleLevel level) {
            int indexToSelect = -1;
            if (m_GuiData.LoggedInOperator.SharedData.Permissions.IsAccountAdmin) {
                switch (level) {
                    case RuleLevel.ACCOUNT:
                        indexToSelect = 0;
                        break;
                    case RuleLevel.QUEUE:
                        indexToSelect = 2;
                        break;
                    case RuleLevel.WEBSITE:
                        indexToSelect = 1;
                        break;
                }
            } else {
                switch (level) {
                    case RuleLevel.QUEUE:
                        indexToSelect = 1;
                        break;
                    case RuleLevel.WEBSITE:
                        indexToSelect = 0;
                        break;
                }
            }
            return indexToSelect;
        }


        /// <summary>
        /// Modifies The Selected Rule
        /// </summary>
        private void ModifySelectedRule() {
            // LevelID is the account's database ID, the focused queue's ID or the focused site's
            // ID, depending on the level. OnSaveRule has already checked that a queue or site row
            // is focused.
            int levelID = -1;
            switch (SelectedRuleLevel()) {
                case RuleLevel.ACCOUNT:
                    levelID = m_GuiData.AccountData.SharedData.DataBaseID;
                    break;
                case RuleLevel.QUEUE:
                    CallQueueSharedData csd = m_QeueuIDGV.GetRow(m_QeueuIDGV.FocusedRowHandle) as CallQueueSharedData;
                    levelID = csd.DataBaseID;
                    break;
                case RuleLevel.WEBSITE:
                    WebsiteSharedData wsd = m_SiteLevelIDGV.GetRow(m_SiteLevelIDGV.FocusedRowHandle) as WebsiteSharedData;
                    levelID = wsd.DataBaseID;
                    break;
            }
            string actionValue = "";
            // Email actions are stored as one string of four trimmed fields, each followed by
            // "%%". For example "a", "b", "c", "d" become "a%%b%%c%%d%%", which
            // OnSelectedRuleChange splits back apart. The single action value is trimmed, while
            // the trigger value below is passed as typed.
            if(SelectedAction == (int)RuleAction.SendEmail) {
                actionValue += m_MailFrom.Text.Trim() + "%%";
                actionValue += m_RcptTo.Text.Trim() + "%%";
                actionValue += m_Subject.Text.Trim() + "%%";
                actionValue += m_BodyText.Text.Trim() + "%%";
            } else {
                actionValue = m_ActionValue.Text.Trim();
            }
            

            // The rule name is the node's text, possibly changed by in-place editing in the tree,
            // and Enabled is the node's check box state.
            RuleSharedData rsd = new RuleSharedData(SelectedRuleLevel(), m_RulesTV.SelectedNode.Text, actionValue, m_TriggerValue.Text,
                (RuleTrigger)SelectedTrigger, (RuleAction)SelectedAction, m_TriggerNotLoggedIn.Checked, levelID, m_GuiData.AccountData.SharedData.DataBaseID, m_triggerOnce.Checked, m_RulesTV.SelectedNode.Checked );
            // The existing GuiRule in the node's Tag is updated in place through GuiData rather
            // than replaced.
            GuiRule modGuiRule = m_RulesTV.SelectedNode.Tag as GuiRule;
            m_GuiData.ModifyRule(modGuiRule, rsd);
        }

        /// <summary>
        /// Saves A New Rule
        /// </summary>
        private GuiRule SaveRule() {
            // Builds the rule exactly as ModifySelectedRule does, but adds it to GuiData and
            // returns the new GuiRule so OnSaveRule can store it in the node's Tag.
            int levelID = -1;
            switch (SelectedRuleLevel()) {
                case RuleLevel.ACCOUNT:
                    levelID = m_GuiData.AccountData.SharedData.DataBaseID;
                    break;
                case RuleLevel.QUEUE:
                    CallQueueSharedData csd = m_QeueuIDGV.GetRow(m_QeueuIDGV.FocusedRowHandle) as CallQueueSharedData;
                    levelID = csd.DataBaseID;
                    break;
                case RuleLevel.WEBSITE:
                    WebsiteSharedData wsd = m_SiteLevelIDGV.GetRow(m_SiteLevelIDGV.FocusedRowHandle) as WebsiteSharedData;
                    levelID = wsd.DataBaseID;
                    break;
            }
            string actionValue = "";
            if (SelectedAction == (int)RuleAction.SendEmail) {
                actionValue += m_MailFrom.Text.Trim() + "%%";
                actionValue += m_RcptTo.Text.Trim() + "%%";
                actionValue += m_Subject.Text.Trim() + "%%";
                actionValue += m_BodyText.Text.Trim() + "%%";
            } else {
                actionValue = m_ActionValue.Text.Trim();
            }
            RuleSharedData rsd = new RuleSharedData(SelectedRuleLevel(), m_RulesTV.SelectedNode.Text, actionValue, m_TriggerValue.Text,
                (RuleTrigger)SelectedTrigger, (RuleAction)SelectedAction, m_TriggerNotLoggedIn.Checked, levelID, m_GuiData.AccountData.SharedData.DataBaseID, m_triggerOnce.Checked, m_RulesTV.SelectedNode.Checked);
            GuiRule guiRule = m_GuiData.AddRule(rsd);
            return guiRule;
        }

        /// <summary>
        /// Exits The Form
        /// </summary>
        private void OnExit( object sender, EventArgs e ) {
            // Closing the dialog raises FormClosing, where OnClosing also closes any open help
            // windows.
            this.Close();
        }

        /// <summary>
        /// Sets The Trigger And Action Combo Box Control For The Node Selected
        /// </summary>
        private void OnSelectedRuleChange( object sender, EventArgs e ) {
            GuiRule rule = m_RulesTV.SelectedNode.Tag as GuiRule;
            // Stored before the level combo changes, because OnLevelChange and PopulateQueueGrid
            // use it to focus the rule's site and queue.
            m_CurrentSelection = rule;
            if (rule != null) {
                ChangeStatusCaption("Ready to modify Rule");
                m_DeleteBtn.Enabled = true;

                // The helpers return null when the rule's trigger or action is not in the combo,
                // for example a trigger left out of PopululateTriggerCB.
                m_TriggerCB.SelectedItem = (SetSelectedTriggerIndex((int)rule.SharedData.Trigger, m_TriggerCB.Properties.Items));
                m_ActionCB.SelectedItem = (SetSelectedActionItem((int)rule.SharedData.Action, m_ActionCB.Properties.Items));
                m_triggerOnce.Checked = rule.SharedData.FireOncePerSession;
                // If the combo already shows the right level, SelectedIndexChanged does not fire,
                // so OnLevelChange is called directly to refocus the site and queue rows for the
                // new rule.
                if (m_LevelCB.SelectedIndex != IndexToSelect(rule.SharedData.Level)) {
                    m_LevelCB.SelectedIndex = IndexToSelect(rule.SharedData.Level);
                } else {
                    OnLevelChange(null, null);
                }
                
                if( rule.SharedData.Action == RuleAction.SendEmail ) {
                    // We need to bust apart our emails here.
                    string[] emails = rule.SharedData.PredicateActionValue.Split(new[] { "%%" }, StringSplitOptions.RemoveEmptyEntries);
                    string mailFrom = emails[0];
                    string rcptTo = emails[1];
                    string subject = emails[2];
                    string body = emails[3];
                    m_MailFrom.Text = mailFrom;
                    m_RcptTo.Text = rcptTo;
                    m_Subject.Text = subject;
                    m_BodyText.Text = body;
                    m_EmailGroup.Enabled = true;
                    m_TriggerNotLoggedIn.Checked = rule.SharedData.TriggerWhenNotLoggedIn;
                } else {
                    m_EmailGroup.Enabled = false;
                    m_TriggerNotLoggedIn.Checked = rule.SharedData.TriggerWhenNotLoggedIn;
                    m_MailFrom.Text = "";
                    m_RcptTo.Text = "";
                    m_Subject.Text = "";
                    m_BodyText.Text = "";
                }
            } else {
                ChangeStatusCaption( "Ready to add new Rule" );
                // A new rule starts from the first trigger, action and level. For an admin that
                // level is ACCOUNT; for others it is WEBSITE, since the ACCOUNT entry is not in
                // their list.
                m_TriggerCB.SelectedIndex = 0;
                m_ActionCB.SelectedIndex = 0;
                m_LevelCB.SelectedIndex = 0;
                m_EmailGroup.Enabled = false;
                m_TriggerNotLoggedIn.Checked = false;
                m_MailFrom.Text = "";
                m_RcptTo.Text = "";
                m_Subject.Text = "";
                m_BodyText.Text = "";
                m_DeleteBtn.Enabled = false;
            }
            // Runs after the combos are set so the Enabled states below match the loaded trigger
            // and action.
            EnableDisableControls();

            // Stored values are shown only in boxes that are enabled. For example, a SendEmail
            // rule leaves the action value box empty, because its value lives in the email fields.
            m_TriggerValue.Text = ( (m_TriggerValue.Enabled) 
                ? ( ( m_CurrentSelection == null ) ? "" : m_CurrentSelection.SharedData.SubjectTriggerCondition )
                : "" );
            m_ActionValue.Text = ( ( m_ActionValue.Enabled )
                ? ( (m_CurrentSelection == null) ? "" : m_CurrentSelection.SharedData.PredicateActionValue )
                : "" );
        }

        private EnumBindingObject<RuleAction> SetSelectedActionItem( int p, ComboBoxItemCollection comboBoxItemCollection ) {
            // A linear search over the combo items, matching by the enum's integer value.
            foreach (EnumBindingObject<RuleAction> rule in comboBoxItemCollection) {
                if (p == (int)rule.EnumValue) {
                    return rule;                    
                }
            }
            return null;
        }

        private EnumBindingObject<RuleTrigger> SetSelectedTriggerIndex( int p, ComboBoxItemCollection comboBoxItemCollection ) {
            // Same search as SetSelectedActionItem, for the trigger combo.
            foreach (EnumBindingObject<RuleTrigger> rule in comboBoxItemCollection) {
                if (p == (int)rule.EnumValue) {
                    return rule;
                }
            }
            return null;
        }
        /// <summary>
        /// Populates The Site And Queue Grid Based On The Level Selected
        /// </summary>
        private void OnLevelChange(object sender, EventArgs e) {
            // For website- or queue-level choices, focuses the site that owns the current rule.
            // For a website rule that is the site whose ID equals LevelID; otherwise it is the
            // site holding a queue with that ID. Nothing is refocused for the placeholder or for
            // the account level.
            if (SelectedRuleLevel() != RuleLevel.ACCOUNT) {
                foreach (WebsiteSharedData site in m_sites) {
                    if (m_CurrentSelection != null) {
                        if (m_CurrentSelection.SharedData.Level == RuleLevel.WEBSITE && site.DataBaseID == m_CurrentSelection.SharedData.LevelID) {
                            m_SiteLevelIDGV.FocusedRowHandle = m_SiteLevelIDGV.GetRowHandle(m_sites.IndexOf(site));
                            break;
                        }
                        bool selectedWebsite = false;
                        // Websites is looked up by the site's database ID, the same ID the site
                        // list holds.
                        foreach (GuiCallQueue queue in m_GuiData.Websites[site.DataBaseID].CallQueues.Values) {
                            if (queue.SharedData.DataBaseID == m_CurrentSelection.SharedData.LevelID) {
                                int rowHandle = m_SiteLevelIDGV.GetRowHandle(m_sites.IndexOf(site));
                                // Setting FocusedRowHandle to the row that is already focused does
                                // not raise FocusedRowChanged, so the queue grid is rebuilt
                                // directly; PopulateQueueGrid then focuses the rule's queue.
                                if (m_SiteLevelIDGV.FocusedRowHandle == rowHandle) {
                                    OnSiteChange(null, null);
                                }
                                m_SiteLevelIDGV.FocusedRowHandle = rowHandle;
                                selectedWebsite = true;
                                break;
                            }
                        }
                        if (selectedWebsite) break;
                    }
                }
            }
            // Always runs, so the grids' enabled state and colours follow the level even when no
            // row was refocused.
            EnableGrids();
        }
        /// <summary>
        /// Enables/Disables Site/Queue Grids Based On Current Selected Level
        /// </summary>
        private void EnableGrids() {
            RuleLevel level = SelectedRuleLevel();
            #region AccountLevel
            // Account level uses neither grid, so both are disabled and painted light grey to look
            // inactive.
            if (level == RuleLevel.ACCOUNT) {
                m_siteGC.Enabled = false;
                m_QueueGC.Enabled = false;
                m_QeueuIDGV.Appearance.HideSelectionRow.ForeColor = m_QeueuIDGV.Appearance.Row.ForeColor
                    = m_SiteLevelIDGV.Appearance.Row.ForeColor = m_SiteLevelIDGV.Appearance.HideSelectionRow.ForeColor 
                    = Color.LightGray;
                m_QeueuIDGV.Appearance.Empty.BackColor = m_QeueuIDGV.Appearance.Row.BackColor = m_QeueuIDGV.Appearance.HideSelectionRow.BackColor
                    = m_SiteLevelIDGV.Appearance.Row.BackColor = m_SiteLevelIDGV.Appearance.Empty.BackColor = m_SiteLevelIDGV.Appearance.HideSelectionRow.BackColor
                    = Color.LightGray;
            #endregion
            #region WebsiteLevel
            } else if (level == RuleLevel.WEBSITE) {
                // Website level restores the site grid to the colours captured in the constructor
                // and keeps the queue grid greyed out.
                m_siteGC.Enabled = true;
                m_SiteLevelIDGV.Appearance.Empty.BackColor = m_originalBg;
                m_SiteLevelIDGV.Appearance.Row.BackColor = m_originalRow;
                m_SiteLevelIDGV.Appearance.Row.ForeColor = m_SiteLevelIDGV.Appearance.HideSelectionRow.ForeColor = Color.Black;
                m_SiteLevelIDGV.Appearance.HideSelectionRow.BackColor = m_originalSelectedUnfocused;

                m_QueueGC.Enabled = false;
                m_QeueuIDGV.Appearance.Empty.BackColor = m_QeueuIDGV.Appearance.Row.BackColor = m_QeueuIDGV.Appearance.SelectedRow.BackColor = m_QeueuIDGV.Appearance.HideSelectionRow.BackColor = Color.LightGray;
                m_QeueuIDGV.Appearance.HideSelectionRow.ForeColor = m_QeueuIDGV.Appearance.Row.ForeColor = Color.LightGray;
            #endregion
            #region QueueLevel
            } else {
                // Queue level needs both a site and a queue, so both grids are enabled and
                // restored. The queue grid gets the colours captured from the site grid.
                m_siteGC.Enabled = true;
                m_QueueGC.Enabled = true;
                m_SiteLevelIDGV.Appearance.Empty.BackColor = m_QeueuIDGV.Appearance.Empty.BackColor = m_originalBg;
                m_SiteLevelIDGV.Appearance.Row.BackColor = m_QeueuIDGV.Appearance.Row.BackColor = m_originalRow;
                m_QeueuIDGV.Appearance.HideSelectionRow.ForeColor = m_QeueuIDGV.Appearance.Row.ForeColor = m_SiteLevelIDGV.Appearance.Row.ForeColor
                    = m_SiteLevelIDGV.Appearance.HideSelectionRow.ForeColor = Color.Black;
                m_SiteLevelIDGV.Appearance.HideSelectionRow.BackColor = m_QeueuIDGV.Appearance.HideSelectionRow.BackColor = m_originalSelectedUnfocused;
            }
            #endregion
        }

        /// <summary>
        /// Populates The Queue Grid From The current Website Selected
        /// </summary>
        private void OnSiteChange( object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e ) {
            PopulateQueueGrid();
        }

        private void PopulateQueueGrid() {
            // Lists the queues of the focused site, keeping only those whose WebsiteDataBaseID
            // matches that site. With no focused site, the grid is bound to an empty list.
            List<CallQueueSharedData> queues = new List<CallQueueSharedData>();
            WebsiteSharedData siteSD = m_SiteLevelIDGV.GetRow(m_SiteLevelIDGV.FocusedRowHandle) as WebsiteSharedData;
            if (siteSD != null)
            foreach (GuiCallQueue queue in m_GuiData.Websites[siteSD.DataBaseID].CallQueues.Values) {
                if (queue.SharedData.WebsiteDataBaseID == siteSD.DataBaseID) {
                    queues.Add(queue.SharedData);
                }
            }
            // Clearing the data source before assigning the new list makes the grid rebind even
            // when the list content is similar.
            m_QueueGC.DataSource = null;
            m_QueueGC.DataSource = queues;

            // Focuses the queue whose ID equals the selected rule's LevelID, if one is listed.
            foreach (CallQueueSharedData csd in queues) {
                if (m_CurrentSelection != null && m_CurrentSelection.SharedData.LevelID == csd.DataBaseID) {
                    m_QeueuIDGV.FocusedRowHandle = m_QeueuIDGV.GetRowHandle(queues.IndexOf(csd));
                    break;
                }
            }
        }

        private void RulesDlg_Load( object sender, EventArgs e ) {
            // Opens the dialog with the "<New Rule>" placeholder selected, so the editors start in
            // add mode.
            m_RulesTV.SelectedNode = m_RulesTV.Nodes[0];
        }

        private void OnRuleTreeDblClick( object sender, EventArgs e ) {
            // The tree allows label editing; the edited text becomes the node's text, which is
            // saved as the rule's name.
            m_RulesTV.BeginEdit();
        }

        private void OnMouseClick( object sender, MouseEventArgs e ) {
            // Clicking the tree, leaving it or pressing Return each end any in-place edit of a
            // node name.
            EndNodeEdit();
        }

        private void EndNodeEdit() {
            if (m_RulesTV.IsEditing) {
                m_RulesTV.EndEdit(false);
            }
        }

        private void OnLeaveTree( object sender, EventArgs e ) {
            EndNodeEdit();
        }

        private void OnEnterKeyUp( object sender, KeyEventArgs e ) {
            if (e.KeyCode == Keys.Return) {
                EndNodeEdit();
            }
        }

        private void OnActionHelpClick( object sender, EventArgs e ) {
            // Reuses the open help window, or creates a new one if none exists yet or the last one
            // was disposed. Show(this) makes the dialog its owner.
            if (m_helpAction == null || m_helpAction.IsDisposed) {
                m_helpAction = new HelpAction();
            }
            m_helpAction.Show(this);
        }

        private void OnTriggerHelpClick( object sender, EventArgs e ) {
            // Same create-or-reuse handling as the action help window.
            if (m_helpTrigger == null || m_helpTrigger.IsDisposed) {
                m_helpTrigger = new HelpTrigger();
            }
            m_helpTrigger.Show(this);
        }

        private void OnClosing( object sender, FormClosingEventArgs e ) {
            // Closes any help windows still referenced so they do not stay open after the dialog
            // closes.
            if (m_helpTrigger != null) {
                m_helpTrigger.Close();
            }
            if (m_helpAction != null) {
                m_helpAction.Close();
            }
        }
    }
}

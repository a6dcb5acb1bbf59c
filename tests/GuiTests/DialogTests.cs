using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Login;
using FenvaLio.SightMax.OperatorGUIv3;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Reports;
using FenvaLio.SightMax.OperatorGUIv3.Rules;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Website;
using Telerik.WinControls.UI;
using Xunit;

namespace SightMax.GuiTests
{
    /// <summary>The dialogs' jobs through their own controls and handlers against the stand-in server (under Xvfb).</summary>
    [Collection("Server")]
    public class DialogTests : IClassFixture<ServerFixture>
    {
        static readonly Icon Icon = SystemIcons.Application;
        readonly ServerFixture server;
        readonly List<string> printed = new List<string>();

        public DialogTests(ServerFixture server)
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;   // WCF calls from this thread would deadlock under it
            this.server = server;
            server.Host.State.Printed += delegate(string line) { lock (printed) printed.Add(line); };
        }

        OperatorSession LogIn(string name) { return new OperatorSession(server.Url, name, name); }

        bool Printed(string text) { lock (printed) return printed.Any(l => l.Contains(text)); }

        GuiChat AcceptedChat(OperatorSession op, int visitor, string name)
        {
            int id = server.Host.VisitorRequestsChat(visitor, 1, name);
            op.SyncUntil(() => op.Data.AccountData.ChatRequests.Contains(id));
            return op.Data.AcceptChatRequest(op.Data.AccountData.ChatRequests[id]);
        }

        // The spell checker wants BaseDirectory + "SpellCheck.dct", but the test domain's BaseDirectory has no trailing '/'.
        static GuiOptions NoSpellCheck() { return new GuiOptions(new FormSettings()) { SpellCheckChat = false, SpellCheckIM = false }; }

        // ---- driving forms: their private controls by name, clicks, and the modal windows a click opens ----
        static T F<T>(object o, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            Type t = o.GetType();
            while (t.GetField(name, all) == null) t = t.BaseType;
            return (T)t.GetField(name, all).GetValue(o);
        }

        static void Type(object form, string name, string text) { F<Control>(form, name).Text = text; }

        static void Click(object form, string name) { Click(F<Control>(form, name)); }

        static void Click(Control c)
        {
            Assert.True(c.Enabled && c.Visible, c.Name + " cannot be clicked");
            if (c is Button) ((Button)c).PerformClick();
            else typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k))); }

        static Action<Form> Reply(DialogResult result) { return f => f.DialogResult = result; }

        /// <summary>Runs the action while a timer on this thread answers each modal window it opens, in order; others are cancelled.</summary>
        static void Answering(Action action, params Action<Form>[] answers)
        {
            Dictionary<Form, DateTime> seen = Application.OpenForms.Cast<Form>().ToDictionary(f => f, f => DateTime.MaxValue);
            int next = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        if (!seen.ContainsKey(f))
                        {
                            seen[f] = DateTime.UtcNow;
                            (next < answers.Length ? answers[next++] : Reply(DialogResult.Cancel))(f);
                        }
                        else if (DateTime.UtcNow - seen[f] > TimeSpan.FromSeconds(10))
                            f.DialogResult = DialogResult.Cancel;   // an answer that left its window open must not hang the test
                };
                timer.Start();
                action();
            }
            Assert.Equal(answers.Length, next);
        }

        [Fact]
        public void LoginFormLogsInAndARefusedLoginStaysOpen()
        {
            using (LoginForm dlg = new LoginForm(new Version(6, 0), "Demo", "operator", "wrong", server.Url.TrimEnd('/'), false, false, Icon, false, true))
            {
                dlg.Show();
                Click((Control)dlg.AcceptButton);
                Assert.Equal("Wrong password for operator 'operator'.", F<Label>(dlg, "m_lblError").Text);
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                Assert.True(dlg.Visible);

                Type(dlg, "m_txtPassword", "operator");
                Click((Control)dlg.AcceptButton);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);   // what MainForm.Login reads:
                Assert.Equal("operator", dlg.SharedData.Name);
                Assert.Equal(server.Url, dlg.RemotingUrl);
                Assert.Single(dlg.InitialDataSpool.Accounts);
                Assert.NotEqual(Guid.Empty, dlg.LoginID);
                Assert.Equal(3, dlg.AccountCannedResponses.Count);
                Assert.Contains(dlg.OperatorCannedResponseShortcuts.Values, r => r.Name == "Thanks");
            }
        }

        [Fact]
        public void ChatHistorySearchesViewsAndDeletesEndedChats()
        {
            using (OperatorSession admin = LogIn("admin"))
            using (ChatHistoryDlg dlg = new ChatHistoryDlg(admin.Data, null, Icon))
            {
                int visitor = server.Host.VisitorArrives(1, "10.0.0.21", "Firefox", "/", null);
                GuiChat chat = AcceptedChat(admin, visitor, "Dora");
                server.Host.VisitorSays(visitor, "Thanks, bye");
                server.Host.VisitorEndsChat(visitor);
                admin.SyncUntil(() => ChatState.Ended == chat.SharedData.State);

                dlg.Show();
                F<CheckBox>(dlg, "m_chkAcceptedOnly").Checked = F<CheckBox>(dlg, "m_chkSearchChatName").Checked = true;
                Type(dlg, "m_txtChatName", "Dor");
                F<DateTimePicker>(dlg, "m_dtpMinDate").Value = F<DateTimePicker>(dlg, "m_dtpMinTime").Value = DateTime.Now.AddHours(-1);
                F<DateTimePicker>(dlg, "m_dtpMaxDate").Value = F<DateTimePicker>(dlg, "m_dtpMaxTime").Value = DateTime.Now.AddMinutes(1);
                Click(dlg, "m_btnGetChatSummary");
                ListView summaries = F<ListView>(dlg, "m_lvSummaries");
                Assert.Equal("Dora", Assert.Single(summaries.Items.Cast<ListViewItem>()).SubItems[1].Text);

                summaries.Items[0].Selected = true;   // the WebBrowser shows nothing under Mono: the chat it is handed is fetched
                HistoricalChatSharedData shown = F<Hashtable>(dlg, "m_htPersistedChats").Values.Cast<HistoricalChatSharedData>().Single();
                Assert.Contains(shown.Segments.Cast<ChatSegmentSharedData>(), s => s.Text == "Thanks, bye");

                Answering(() => Click(dlg, "m_DeleteChatBtn"), Reply(DialogResult.Yes));
                Assert.Empty(summaries.Items);
                int left;
                Assert.Empty(admin.Data.GetEndedChatSummaries("SELECT TOP 9 * FROM tblChats WHERE ChatName = 'Dora' ORDER BY ID", out left, -1, -1, -1));
            }
        }

        [Fact]
        public void ReportsAreWrittenSortedInTheChosenFormats()
        {
            string folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (OperatorSession admin = LogIn("admin"))
            using (ReportsDlg dlg = new ReportsDlg(admin.Data, null, Icon))
            {
                AcceptedChat(admin, server.Host.VisitorArrives(1, "10.0.0.51", "Firefox", "/shoes", "http://www.google.com/search?q=blue+shoes"), "Zed");
                AcceptedChat(admin, server.Host.VisitorArrives(1, "10.0.0.52", "Opera", "/hats", "http://www.bing.com/search?q=red+hats"), "Amy");
                server.Host.VisitorArrives(2, "10.0.0.53", "Opera", "/", null);
                var reports = new[]
                {   // report, sort item, order (1 = descending), site (0 = all), file type (1 PDF, 2 XLS, 3 HTML), the rows expected first and then
                    new { Report = 0, Sort = 0, Order = 1, Site = 0, Type = 1, First = "siteadmin", Then = "operator" },
                    new { Report = 1, Sort = 4, Order = 1, Site = 1, Type = 2, First = "10.0.0.52", Then = "10.0.0.51" },
                    new { Report = 2, Sort = 0, Order = 0, Site = 0, Type = 3, First = ">Amy<", Then = ">Zed<" },
                    new { Report = 3, Sort = 0, Order = 1, Site = 0, Type = 3, First = ">www.demo-shop.example<", Then = ">blog.demo-shop.example<" },
                    new { Report = 4, Sort = 0, Order = 1, Site = 0, Type = 2, First = "red hats", Then = "blue shoes" },
                };
                dlg.Show();
                F<DateTimePicker>(dlg, "datetimeStartDate").Value = DateTime.Today.AddDays(-1);
                F<DateTimePicker>(dlg, "dateTimeEndTime").Value = DateTime.Today.AddDays(1).AddSeconds(-1);
                foreach (var r in reports)
                {
                    F<ComboBox>(dlg, "comboBoxReportSelector").SelectedIndex = r.Report;
                    F<ComboBox>(dlg, "comboBoxSorter").SelectedIndex = r.Sort;
                    F<ComboBox>(dlg, "comboBoxOrder").SelectedIndex = r.Order;
                    ComboBox sites = F<ComboBox>(dlg, "comboBoxWebsiteSelector");
                    sites.SelectedItem = sites.Items.Cast<object>().First(i => i is GuiWebsite ? ((GuiWebsite)i).SharedData.DataBaseID == r.Site : 0 == r.Site);
                    string file = Path.Combine(folder, r.Report + new[] { "", ".pdf", ".xls", ".html" }[r.Type]);
                    int type = r.Type;
                    // then the error box of opening the file (Mono finds no viewer) is cancelled
                    Answering(() => dlg.StartReportProcess(Settings(dlg), new BackgroundWorker { WorkerReportsProgress = true }), f => SaveAs(f, file, type));
                    string text = File.ReadAllText(file);
                    Assert.True(text.IndexOf(r.First, StringComparison.Ordinal) >= 0, file + " lacks " + r.First);
                    Assert.True(text.IndexOf(r.First, StringComparison.Ordinal) < text.IndexOf(r.Then, StringComparison.Ordinal), file + " is not sorted");
                }
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(folder, "0.pdf")));
                Assert.DoesNotContain("10.0.0.53", File.ReadAllText(Path.Combine(folder, "1.xls")));
            }
            Directory.Delete(folder, true);
        }

        // what the generate button hands the report worker
        static ReportSettings Settings(ReportsDlg dlg)
        {
            ComboBox sorter = F<ComboBox>(dlg, "comboBoxSorter"), site = F<ComboBox>(dlg, "comboBoxWebsiteSelector");
            return new ReportSettings
            {
                MaxDate = F<DateTimePicker>(dlg, "dateTimeEndDate").Value, MaxTime = F<DateTimePicker>(dlg, "dateTimeEndTime").Value,
                MinDate = F<DateTimePicker>(dlg, "datetimeStartDate").Value, MinTime = F<DateTimePicker>(dlg, "dateTimeStartTime").Value,
                OrderIndex = F<ComboBox>(dlg, "comboBoxOrder").SelectedIndex, ReportIndex = F<ComboBox>(dlg, "comboBoxReportSelector").SelectedIndex,
                SortIndex = sorter.SelectedIndex, SortItem = sorter.SelectedItem, WebsiteIndex = site.SelectedIndex, WebsiteItem = site.SelectedItem,
            };
        }

        // answers Mono's save file dialog: file type, name, Save
        static void SaveAs(Form f, string file, int type)
        {
            List<ComboBox> boxes = All(f).Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().ToList();
            ComboBox types = boxes.First(b => b.Items.Count > 0 && b.Items[0].ToString().Contains("(*."));
            types.SelectedIndex = type - 1;
            boxes.First(b => b != types).Text = file;
            Click(All(f).OfType<Button>().First(b => b.Text == "Save"));
        }

        [Fact]
        public void RulesAreAddedAndDeletedThroughTheDialog()
        {
            using (OperatorSession admin = LogIn("admin"))
            using (RulesDlg dlg = new RulesDlg(admin.Data))
            {
                dlg.Show();
                RadTreeView tree = F<RadTreeView>(dlg, "m_RulesTV");
                RadTreeNode promo = tree.SelectedNode;
                Assert.Equal("<New Rule>", promo.Text);
                promo.Text = "Promo";
                promo.Checked = true;   // enabled
                F<ComboBox>(dlg, "m_LevelCB").SelectedIndex = 1;   // website 1
                F<DevExpress.XtraGrid.Views.Grid.GridView>(dlg, "m_SiteLevelIDGV").FocusedRowHandle = F<List<WebsiteSharedData>>(dlg, "m_sites").FindIndex(w => w.DataBaseID == 1);
                ComboBox trigger = F<ComboBox>(dlg, "m_TriggerCB"), action = F<ComboBox>(dlg, "m_ActionCB");
                trigger.SelectedItem = trigger.Items.Cast<EnumBindingObject<RuleTrigger>>().First(i => i.EnumValue == RuleTrigger.VisitorEntersPageAddress);
                action.SelectedItem = action.Items.Cast<EnumBindingObject<RuleAction>>().First(i => i.EnumValue == RuleAction.AlertOperator);
                Type(dlg, "m_TriggerValue", "promo");
                Type(dlg, "m_ActionValue", "Promo page!");
                Click(dlg, "m_ApplyBtn");
                Assert.Equal("<New Rule>", tree.Nodes[0].Text);

                server.Host.VisitorArrives(1, "10.0.0.31", "Firefox", "/promo", null);
                Assert.True(Printed("rule 'Promo' fires: AlertOperator Promo page!"));
                int other = server.Host.VisitorArrives(2, "10.0.0.32", "Firefox", "/promo", null);
                Assert.False(Printed("[visitor " + other + "] rule 'Promo'"));   // not on site 2

                tree.SelectedNode = tree.Nodes[0];   // the operator picks the rule in the tree again
                tree.SelectedNode = promo;
                Click(dlg, "m_DeleteBtn");
                Assert.DoesNotContain(promo, tree.Nodes.Cast<RadTreeNode>());
                other = server.Host.VisitorArrives(1, "10.0.0.33", "Firefox", "/promo", null);
                Assert.False(Printed("[visitor " + other + "] rule 'Promo'"));

                Click(dlg, "pictureEdit1");
                Click(dlg, "pictureEdit2");
                Assert.Contains(dlg.OwnedForms, f => f is HelpAction && f.Visible);
                Assert.Contains(dlg.OwnedForms, f => f is HelpTrigger && f.Visible);
                dlg.Close();
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is HelpAction || f is HelpTrigger);
            }
        }

        [Fact]
        public void ASurveyItemIsAddedMovedAndSavedAndAnotherDeleted()
        {
            using (OperatorSession admin = LogIn("admin"))
            using (AdministerSurveyDlg dlg = new AdministerSurveyDlg(admin.Data.GetCallQueue(1), SurveyType.PreChat, admin.Data, Icon))
            {
                dlg.Show();
                F<TabControl>(dlg, "tabControl1").SelectedIndex = 1;   // the new survey's tab
                Answering(() => Click(dlg, "buttonNewItem"), f =>
                {
                    F<CheckBox>(f, "radioButtonNewLocationBottom").Checked = F<CheckBox>(f, "radioButtonItemTypeStandard").Checked = true;
                    F<ComboBox>(f, "comboBoxStandardItemType").SelectedItem = SurveyItemType.Label;
                    Type(f, "textBoxStandardItemLabel", "Tell us more");
                    Click(f, "buttonSave");
                });
                ListView items = F<ListView>(dlg, "m_lvTempSurvey");
                items.Items[2].Selected = true;
                Click(dlg, "buttonUp");
                items.SelectedItems.Clear();
                items.Items[2].Selected = true;   // "Your email"
                Click(dlg, "buttonDelete");   // the delete confirmation is off by default
                Assert.Equal(new[] { "Your name", "Tell us more" }, items.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

                Answering(() => Click(dlg, "buttonReplace"), Reply(DialogResult.Yes), Reply(DialogResult.OK));
                Survey saved = admin.Data.GetSurvey(admin.Data.GetCallQueue(1), SurveyType.PreChat);
                Assert.Equal(new[] { "Your name", "Tell us more" }, saved.SurveyItems.Cast<SurveyItemBase>().Select(i => i.Label));
            }
        }

        [Fact]
        public void CannedResponsesAreCreatedEditedPickedAndDeleted()
        {
            using (OperatorSession op = LogIn("siteadmin"))
            using (CannedResponseManagerDlg dlg = new CannedResponseManagerDlg(op.Data, Icon))
            {
                dlg.Show();
                CannedResponseControl mine = All(dlg).OfType<CannedResponseControl>().First();
                Click(mine, "m_btnNewResponse");
                Type(mine, "m_txtResponse", "We open at nine.");
                Click(mine, "m_btnSaveResponse");
                Type(mine, "m_txtResponse", "We open at ten.");   // the new response stays selected: this changes its text
                Click(mine, "m_btnSaveResponse");
                Click(mine, "m_btnSelectResponse");
                Assert.Equal("We open at ten.", dlg.SelectedResponse.Text);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            using (OperatorSession op = LogIn("siteadmin"))
            using (CannedResponseManagerDlg dlg = new CannedResponseManagerDlg(op.Data, Icon))
            {
                dlg.Show();
                CannedResponseControl mine = All(dlg).OfType<CannedResponseControl>().First();
                F<ListView>(mine, "m_lvCannedResponses").Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "We open at ten.").Selected = true;
                Answering(() => Click(mine, "m_btnDelete"), Reply(DialogResult.Yes));
                Assert.Empty(F<ListView>(mine, "m_lvCannedResponses").Items);
            }
            using (OperatorSession op = LogIn("siteadmin"))
                Assert.Empty(op.Data.CannedResponses.OperatorCannedResponses.Values);
        }

        [Fact]
        public void ChatControlSendsTextToTheVisitorButKeepsPrivateTextAndPushesAUrl()
        {
            using (OperatorSession op = LogIn("operator"))
            using (Form window = new Form())
            {
                int visitor = server.Host.VisitorArrives(1, "10.0.0.41", "Firefox", "/", null);
                GuiChat chat = AcceptedChat(op, visitor, "Ann");
                GuiChatControl control = new GuiChatControl(op.Data, NoSpellCheck(), 0, 0, 300, 400, Icon, false) { Dock = DockStyle.Fill };
                ChatSegmentSharedData sent = null;
                control.SendingText += (s, e) => sent = op.Data.SendChatSegment(e.Chat, e.Message, e.Private, e.Translate, e.TranslateTo);   // MainForm's part
                window.Controls.Add(control);
                window.Show();
                control.SetChatControl(chat);

                control.ChatTxtBox.Text = "How can I help?";
                Click(control, "m_btnSend");
                Assert.True(Printed("[visitor " + visitor + "] operator: How can I help?"));
                control.ChatTxtBox.Text = "Note the customer";
                Click(control, "m_btnSendPrivate");
                Assert.True(sent.Private && sent.Text == "Note the customer");
                Assert.False(Printed("Note the customer"));

                Answering(() => Click(control, "m_btnPushUrl"), f =>
                {
                    Type(f, "m_cbUrl", "http://www.demo-shop.example/sale");
                    F<CheckBox>(f, "m_cbPush").Checked = true;
                    f.DialogResult = DialogResult.OK;
                }, Reply(DialogResult.Cancel));   // not kept as a canned response
                Assert.True(Printed("[visitor " + visitor + "] operator pushes the page http://www.demo-shop.example/sale"));
            }
        }

        [Fact]
        public void IMDialogSendsToTheOtherOperatorAndSaysGoodbye()
        {
            using (OperatorSession admin = LogIn("admin"))
            using (OperatorSession op = LogIn("operator"))
            {
                IMDlg dlg = new IMDlg(op.Data, NoSpellCheck(), op.Data.AccountData.Operators[1], true, false, Icon);
                dlg.Show();
                GuiChatControl control = F<GuiChatControl>(dlg, "m_ChatCtrl");
                control.ChatTxtBox.Text = "hello";
                Click(control, "m_btnSend");
                admin.SyncUntil(() => admin.IMs.Any(m => m.Text == "hello" && m.ActionType == IMSegmentAction.StartIMConversation));
                dlg.Close();
                admin.SyncUntil(() => admin.IMs.Any(m => m.ActionType == IMSegmentAction.LastOperatorLeft));
            }
        }

        [Fact]
        public void OptionsDialogWritesBackOnOKAndTheOptionsAreKept()
        {
            FormSettings settings = new FormSettings();
            GuiOptions options = new GuiOptions(settings);
            bool spell = options.SpellCheckChat, flash = options[NotificationOptionsGroup.ChatSegments, NotificationOptionsSubGroup.Flash];
            using (GuiOptionsDlg dlg = new GuiOptionsDlg(ref options, Icon))
            {
                dlg.Show();
                F<CheckBox>(dlg, "m_cbSpellChat").Checked = !spell;
                F<CheckBox[,]>(dlg, "m_cbNotify")[(int)NotificationOptionsGroup.ChatRequestAccepted, (int)NotificationOptionsSubGroup.Flash].Checked = !flash;
                F<CheckBox>(dlg, "m_cbAway").Checked = true;
                F<NumericUpDown>(dlg, "m_nudAway").Value = 120;
                Click((Control)dlg.AcceptButton);
            }
            options.SaveOptionsToFile();
            foreach (GuiOptions o in new[] { options, new GuiOptions(settings) })   // as edited, and as the next start reads them
            {
                Assert.Equal(!spell, o.SpellCheckChat);
                Assert.Equal(!flash, o[NotificationOptionsGroup.ChatRequestAccepted, NotificationOptionsSubGroup.Flash]);
                Assert.Equal(flash, o[NotificationOptionsGroup.ChatSegments, NotificationOptionsSubGroup.Flash]);
                Assert.Equal(TimeSpan.FromSeconds(120), o.AwayTimeout);
            }
        }

        [Fact]
        public void PasswordChangesOnlyWithTheCurrentOneAndTheNewOneLogsIn()
        {
            using (OperatorSession op = LogIn("operator"))
            using (ChangePasswordForm dlg = new ChangePasswordForm(op.Data, Icon))
            {
                dlg.Show();
                Type(dlg, "m_txtCurrent", "operator");
                Type(dlg, "m_txtNew", "n3wpass");
                Type(dlg, "m_txtConfirm", "n3wpas");
                Click((Control)dlg.AcceptButton);
                Assert.Equal("The new password and its confirmation differ.", F<Label>(dlg, "m_lblError").Text);
                Type(dlg, "m_txtCurrent", "guess");
                Type(dlg, "m_txtConfirm", "n3wpass");
                Click((Control)dlg.AcceptButton);
                Assert.Equal("The current password is wrong.", F<Label>(dlg, "m_lblError").Text);
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                Type(dlg, "m_txtCurrent", "operator");
                Click((Control)dlg.AcceptButton);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            using (OperatorSession again = new OperatorSession(server.Url, "operator", "n3wpass"))
                again.Data.ChangePassword(Encryption.Encrypt("n3wpass"), Encryption.Encrypt("operator"));   // back, for the other tests
        }
    }
}

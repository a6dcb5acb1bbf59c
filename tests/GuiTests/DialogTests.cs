/*
 * Drives the operator application's dialogs against a running server. The dialogs covered are
 * login, chat history, reports, rules, survey editing, canned responses, options and password
 * change. Most tests open a MainWindow as a given user, reach the dialog through its menu item or
 * button, set its controls directly, and then check the dialog and the data read back from the
 * server. Tests in the "Server" collection run one after another, and the password and canned
 * response tests leave the server data as they found it.
 */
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
using DevExpress.XtraBars;
using Telerik.WinControls.UI;
using Xunit;

namespace SightMax.GuiTests
{
    /// <summary>The dialogs' jobs, each dialog opened from the main window as the program opens it, driven through its own controls (under Xvfb).</summary>
    [Collection("Server")]
    public class DialogTests : GuiTest
    {
        /// <summary>
        /// One icon shared by every dialog constructed here that takes one.
        /// </summary>
        static readonly Icon Icon = SystemIcons.Application;

        public DialogTests(ServerFixture server) : base(server) { }

        /// <summary>The window's open form of this type (modeless dialogs).</summary>
        static T Open<T>(MainWindow w) where T : Form
        {
            // The assignment inside the condition keeps the first visible form that satisfied it,
            // so it is returned without a second lookup.
            T found = null;
            w.Until(() => null != (found = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)));
            return found;
        }

        [Fact]
        public void LoginFormLogsInAndARefusedLoginStaysOpen()
        {
            using (LoginForm dlg = new LoginForm(new Version(6, 0), "Demo", "operator", "wrong", server.Url.TrimEnd('/'), false, false, Icon, false, true))
            {
                dlg.Show();
                Click((Control)dlg.AcceptButton);
                // A refused login shows the server's message, sets no OK result and leaves the
                // dialog open for another try.
                Assert.Equal("Wrong password for operator 'operator'.", F<Label>(dlg, "m_lblError").Text);
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                Assert.True(dlg.Visible);

                // With the right password the same dialog closes with OK. It then holds the
                // operator's name, the URL, an initial spool with one account, a login ID, three
                // account canned responses and an operator shortcut named Thanks.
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
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                EndedChat(w, "10.0.0.21", "Dora", "Thanks, bye");
                w.Click("m_ChatHistoryBI");
                ChatHistoryDlg dlg = Open<ChatHistoryDlg>(w);
                // Only accepted chats, filtered by name. The partial "Dor" must find "Dora".
                F<CheckBox>(dlg, "m_chkAcceptedOnly").Checked = F<CheckBox>(dlg, "m_chkSearchChatName").Checked = true;
                Type(dlg, "m_txtChatName", "Dor");
                // Both the date and the time pickers are set, giving a window from an hour ago to
                // a minute ahead that covers the chat just ended.
                F<DateTimePicker>(dlg, "m_dtpMinDate").Value = F<DateTimePicker>(dlg, "m_dtpMinTime").Value = DateTime.Now.AddHours(-1);
                F<DateTimePicker>(dlg, "m_dtpMaxDate").Value = F<DateTimePicker>(dlg, "m_dtpMaxTime").Value = DateTime.Now.AddMinutes(1);
                Click(dlg, "m_btnGetChatSummary");
                ListView summaries = F<ListView>(dlg, "m_lvSummaries");
                // Exactly one summary, with the chat name in the second column.
                Assert.Equal("Dora", Assert.Single(summaries.Items.Cast<ListViewItem>()).SubItems[1].Text);

                summaries.Items[0].Selected = true;   // the WebBrowser shows nothing under Mono: the chat it is handed is fetched
                // Selecting the row fetches the chat into the dialog's cache, which must then hold
                // exactly that chat with its last line.
                HistoricalChatSharedData shown = F<Hashtable>(dlg, "m_htPersistedChats").Values.Cast<HistoricalChatSharedData>().Single();
                Assert.Contains(shown.Segments.Cast<ChatSegmentSharedData>(), s => s.Text == "Thanks, bye");

                // Deletion is confirmed with Yes. The row disappears, and a direct server query by
                // name then finds nothing.
                Answering(() => Click(dlg, "m_DeleteChatBtn"), Reply(DialogResult.Yes));
                Assert.Empty(summaries.Items);
                int left;
                Assert.Empty(w.Data.GetEndedChatSummaries("SELECT TOP 9 * FROM tblChats WHERE ChatName = 'Dora' ORDER BY ID", out left, -1, -1, -1));
                dlg.Close();
            }
        }

        [Fact]
        public void ReportsAreWrittenOneAfterAnotherSortedInTheChosenFormatsForAdminsOnly()
        {
            // A unique folder per run for the generated reports; it is deleted once all have been
            // checked.
            string folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // Two chats are requested and accepted on site 1 from search referrers with
                // different keywords. A third visitor arrives on site 2 without a request and must
                // not appear in the site-1 report.
                Request(w, Arrive("10.0.0.51", 1, "/shoes", "http://www.google.com/search?q=blue+shoes"), "Zed");
                w.Click("m_btnAcceptNextChatTB");
                Request(w, Arrive("10.0.0.52", 1, "/hats", "http://www.bing.com/search?q=red+hats"), "Amy");
                w.Click("m_btnAcceptNextChatTB");
                Arrive("10.0.0.53", 2);
                var reports = new[]
                {   // report, sort item, order (1 = descending), site (0 = all), file type (1 PDF, 2 XLS, 3 HTML), the rows expected first and then
                    new { Report = 0, Sort = 0, Order = 1, Site = 0, Type = 1, First = "siteadmin", Then = "operator" },
                    new { Report = 1, Sort = 4, Order = 1, Site = 1, Type = 2, First = "10.0.0.52", Then = "10.0.0.51" },
                    new { Report = 2, Sort = 0, Order = 0, Site = 0, Type = 3, First = ">Amy<", Then = ">Zed<" },
                    new { Report = 3, Sort = 0, Order = 1, Site = 0, Type = 3, First = ">www.demo-shop.example<", Then = ">blog.demo-shop.example<" },
                    new { Report = 4, Sort = 0, Order = 1, Site = 0, Type = 2, First = "red hats", Then = "blue shoes" },
                };
                w.Click("m_ReportsButtonItem");
                ReportsDlg dlg = Open<ReportsDlg>(w);
                // Yesterday to 23:59:59 today covers the chats created above.
                F<DateTimePicker>(dlg, "datetimeStartDate").Value = DateTime.Today.AddDays(-1);
                F<DateTimePicker>(dlg, "dateTimeEndTime").Value = DateTime.Today.AddDays(1).AddSeconds(-1);
                Control generate = F<Control>(dlg, "buttonGenerateReport");
                foreach (var r in reports)
                {
                    F<ComboBox>(dlg, "comboBoxReportSelector").SelectedIndex = r.Report;
                    F<ComboBox>(dlg, "comboBoxSorter").SelectedIndex = r.Sort;
                    F<ComboBox>(dlg, "comboBoxOrder").SelectedIndex = r.Order;
                    ComboBox sites = F<ComboBox>(dlg, "comboBoxWebsiteSelector");
                    // Site 0 picks the entry that is not a GuiWebsite (all sites); otherwise the
                    // GuiWebsite with that database ID is picked.
                    sites.SelectedItem = sites.Items.Cast<object>().First(i => i is GuiWebsite ? ((GuiWebsite)i).SharedData.DataBaseID == r.Site : 0 == r.Site);
                    // The report index plus the extension for its type, for example report 1 of
                    // type 2 gives "1.xls". Slot 0 is unused because types start at 1.
                    string file = Path.Combine(folder, r.Report + new[] { "", ".pdf", ".xls", ".html" }[r.Type]);
                    int type = r.Type;
                    // rendered on the report worker, saved on the dialog's thread; then the error box of opening the file (Mono finds no viewer) is cancelled
                    Answering(() => { Click(generate); w.Until(() => File.Exists(file) && generate.Enabled); }, f => SaveAs(f, file, type));
                    string text = File.ReadAllText(file);
                    // Ordinal search. First must be present and appear before Then; if Then were
                    // missing its index would be -1 and the second assertion would fail, so both
                    // must appear.
                    Assert.True(text.IndexOf(r.First, StringComparison.Ordinal) >= 0, file + " lacks " + r.First);
                    Assert.True(text.IndexOf(r.First, StringComparison.Ordinal) < text.IndexOf(r.Then, StringComparison.Ordinal), file + " is not sorted");
                }
                // A PDF file begins with the "%PDF" signature.
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(folder, "0.pdf")));
                // The site-1 filter must leave out the site-2 visitor.
                Assert.DoesNotContain("10.0.0.53", File.ReadAllText(Path.Combine(folder, "1.xls")));
                dlg.Close();
            }
            Directory.Delete(folder, true);
            // A plain operator gets the reports button disabled.
            using (MainWindow w = new MainWindow(server.Url, "operator"))
                Assert.False(Enabled(w, "m_ReportsButtonItem"));
        }

        // answers Mono's save file dialog: file type, name, Save
        static void SaveAs(Form f, string file, int type)
        {
            // The exact type match leaves out ComboBox subclasses. The type list is the box whose
            // items contain "(*.", and the other plain box takes the file name.
            List<ComboBox> boxes = All(f).Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().ToList();
            ComboBox types = boxes.First(b => b.Items.Count > 0 && b.Items[0].ToString().Contains("(*."));
            // Types are 1-based and the list is 0-based, so HTML (3) selects index 2.
            types.SelectedIndex = type - 1;
            boxes.First(b => b != types).Text = file;
            Click(All(f).OfType<Button>().First(b => b.Text == "Save"));
        }

        [Fact]
        public void RulesAreAddedAndDeletedThroughTheDialog()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
                Answering(() => w.Click("m_EditRulesBtn"), dlg =>
                {
                    RadTreeView tree = F<RadTreeView>(dlg, "m_RulesTV");
                    // The dialog opens with a new, unnamed rule selected.
                    RadTreeNode promo = tree.SelectedNode;
                    Assert.Equal("<New Rule>", promo.Text);
                    promo.Text = "Promo";
                    promo.Checked = true;   // enabled
                    F<ComboBox>(dlg, "m_LevelCB").SelectedIndex = 1;   // website 1
                    // The grid row is found by the position of site 1 in the dialog's own site
                    // list.
                    F<DevExpress.XtraGrid.Views.Grid.GridView>(dlg, "m_SiteLevelIDGV").FocusedRowHandle = F<List<WebsiteSharedData>>(dlg, "m_sites").FindIndex(s => s.DataBaseID == 1);
                    ComboBox trigger = F<ComboBox>(dlg, "m_TriggerCB"), action = F<ComboBox>(dlg, "m_ActionCB");
                    trigger.SelectedItem = trigger.Items.Cast<EnumBindingObject<RuleTrigger>>().First(i => i.EnumValue == RuleTrigger.VisitorEntersPageAddress);
                    action.SelectedItem = action.Items.Cast<EnumBindingObject<RuleAction>>().First(i => i.EnumValue == RuleAction.AlertOperator);
                    Type(dlg, "m_TriggerValue", "promo");
                    Type(dlg, "m_ActionValue", "Promo page!");
                    Click(dlg, "m_ApplyBtn");
                    // After Apply, a fresh "<New Rule>" node heads the tree again.
                    Assert.Equal("<New Rule>", tree.Nodes[0].Text);

                    // A site-1 visitor on /promo must make the server print the rule firing with
                    // its action and text.
                    Arrive("10.0.0.31", 1, "/promo");
                    Assert.True(Printed("rule 'Promo' fires: AlertOperator Promo page!"));
                    // Arrive returns the visitor's number, which prefixes that visitor's printed
                    // lines.
                    int other = Arrive("10.0.0.32", 2, "/promo");
                    Assert.False(Printed("[visitor " + other + "] rule 'Promo'"));   // not on site 2

                    // Selecting another node first makes the return to promo a real selection
                    // change.
                    tree.SelectedNode = tree.Nodes[0];   // the operator picks the rule in the tree again
                    tree.SelectedNode = promo;
                    Click(dlg, "m_DeleteBtn");
                    Assert.DoesNotContain(promo, tree.Nodes.Cast<RadTreeNode>());
                    // Once the rule is deleted, a site-1 visitor on /promo fires nothing.
                    other = Arrive("10.0.0.33", 1, "/promo");
                    Assert.False(Printed("[visitor " + other + "] rule 'Promo'"));

                    // Each picture opens a help form owned by the dialog. Closing the dialog must
                    // close both.
                    Click(dlg, "pictureEdit1");
                    Click(dlg, "pictureEdit2");
                    Assert.Contains(dlg.OwnedForms, f => f is HelpAction && f.Visible);
                    Assert.Contains(dlg.OwnedForms, f => f is HelpTrigger && f.Visible);
                    dlg.Close();
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is HelpAction || f is HelpTrigger);
                });
        }

        [Fact]
        public void ASurveyItemIsAddedMovedAndSavedAndAnotherDeleted()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                AdministerSurveyDlg dlg = null;
                // Walks the surveys popup menu from site to queue to survey type, waits for the
                // dialog and selects the new survey's tab.
                Action<string, string, string> open = (siteName, queueName, type) =>
                {
                    BarSubItem site = (BarSubItem)w.Get<PopupMenu>("m_DDMSurveys").ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == siteName).Item;
                    BarSubItem queue = (BarSubItem)site.ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == queueName).Item;
                    MainWindow.Click(queue.ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == type).Item);
                    dlg = Open<AdministerSurveyDlg>(w);
                    F<TabControl>(dlg, "tabControl1").SelectedIndex = 1;   // the new survey's tab
                };
                // Answers the new-item dialog: place the item at the bottom and make it a standard
                // Label item with the given text.
                Action<string> add = label => Answering(() => Click(dlg, "buttonNewItem"), f =>
                {
                    F<CheckBox>(f, "radioButtonNewLocationBottom").Checked = F<CheckBox>(f, "radioButtonItemTypeStandard").Checked = true;
                    F<ComboBox>(f, "comboBoxStandardItemType").SelectedItem = SurveyItemType.Label;
                    Type(f, "textBoxStandardItemLabel", label);
                    Click(f, "buttonSave");
                });
                open("www.demo-shop.example", "Sales", "Pre-Chat");
                add("Tell us more");
                ListView items = F<ListView>(dlg, "m_lvTempSurvey");
                // The added item is third, after "Your name" and "Your email"; moving it up puts
                // it above "Your email".
                items.Items[2].Selected = true;
                Click(dlg, "buttonUp");
                // The selection is cleared first so that only the row now at index 2 is deleted.
                items.SelectedItems.Clear();
                items.Items[2].Selected = true;   // "Your email"
                Click(dlg, "buttonDelete");   // the delete confirmation is off by default
                // Item labels are in the second column of the list.
                Assert.Equal(new[] { "Your name", "Tell us more" }, items.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

                // Replace is confirmed with Yes and the following message with OK. The saved
                // pre-chat survey of queue 1 must then show the new order.
                Answering(() => Click(dlg, "buttonReplace"), Reply(DialogResult.Yes), Reply(DialogResult.OK));
                Survey saved = w.Data.GetSurvey(w.Data.GetCallQueue(1), SurveyType.PreChat);
                Assert.Equal(new[] { "Your name", "Tell us more" }, saved.SurveyItems.Cast<SurveyItemBase>().Select(i => i.Label));
                dlg.Close();

                open("blog.demo-shop.example", "General", "Offline");   // no items yet: a row says so
                add("Hello");   // takes that row's place
                add("World");   // goes below it
                Assert.Equal(new[] { "Hello", "World" }, F<ListView>(dlg, "m_lvTempSurvey").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                dlg.Close();
            }
        }

        [Fact]
        public void CannedResponsesAreCreatedEditedPickedAndDeleted()
        {
            using (MainWindow w = new MainWindow(server.Url, "siteadmin"))
            {
                Accepted(w, "10.0.0.41", "Ann");   // a picked response goes into this chat's message box
                Answering(() => w.Click("m_miManageCannedResponses"), dlg =>
                {
                    CannedResponseControl mine = All(dlg).OfType<CannedResponseControl>().First();
                    Click(mine, "m_btnNewResponse");
                    Type(mine, "m_txtResponse", "We open at nine.");
                    Click(mine, "m_btnSaveResponse");
                    Type(mine, "m_txtResponse", "We open at ten.");   // the new response stays selected: this changes its text
                    Click(mine, "m_btnSaveResponse");
                    // Selecting puts the response's current, edited text into the open chat's
                    // message box.
                    Click(mine, "m_btnSelectResponse");
                });
                Assert.Equal("We open at ten.", w.Get<GuiChatControl>("m_ChatCtrl").ChatTxtBox.Text);
                Answering(() => w.Click("m_miManageCannedResponses"), dlg =>
                {
                    CannedResponseControl mine = All(dlg).OfType<CannedResponseControl>().First();
                    // The response is found by its text in the third column.
                    F<ListView>(mine, "m_lvCannedResponses").Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "We open at ten.").Selected = true;
                    Answering(() => Click(mine, "m_btnDelete"), Reply(DialogResult.Yes));
                    Assert.Empty(F<ListView>(mine, "m_lvCannedResponses").Items);
                    dlg.Close();
                });
            }
            // A fresh login reads from the server, so the deletion must have reached it.
            using (MainWindow again = new MainWindow(server.Url, "siteadmin"))
                Assert.Empty(again.Data.CannedResponses.OperatorCannedResponses.Values);
        }

        [Fact]
        public void OptionsDialogWritesBackOnOKAndTheOptionsAreKept()
        {
            FormSettings settings = new FormSettings();
            GuiOptions options = new GuiOptions(settings);
            // The current values are recorded so the test flips them from whatever the settings
            // hold.
            bool spell = options.SpellCheckChat, flash = options[NotificationOptionsGroup.ChatSegments, NotificationOptionsSubGroup.Flash];
            // Passed by ref so that the OK click can write the edited options back into this
            // variable.
            using (GuiOptionsDlg dlg = new GuiOptionsDlg(ref options, Icon))
            {
                dlg.Show();
                F<CheckBox>(dlg, "m_cbSpellChat").Checked = !spell;
                // Only the ChatRequestAccepted/Flash cell is flipped; the ChatSegments/Flash value
                // must stay as it was, which checks that the grid's cells are not crossed.
                F<CheckBox[,]>(dlg, "m_cbNotify")[(int)NotificationOptionsGroup.ChatRequestAccepted, (int)NotificationOptionsSubGroup.Flash].Checked = !flash;
                F<CheckBox>(dlg, "m_cbAway").Checked = true;
                // 120 in the box becomes an away timeout of 120 seconds.
                F<NumericUpDown>(dlg, "m_nudAway").Value = 120;
                Click((Control)dlg.AcceptButton);
            }
            // Saved, then read again through a new GuiOptions on the same settings.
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
            using (MainWindow w = new MainWindow(server.Url, "operator"))
                Answering(() => w.Click("m_ChangePasswordBI"), dlg =>
                {
                    // A wrong current password is refused with a message, and the dialog gives no
                    // OK result.
                    Type(dlg, "m_txtCurrent", "guess");
                    Type(dlg, "m_txtNew", "n3wpass");
                    Click((Control)dlg.AcceptButton);
                    Assert.Equal("The current password is wrong.", F<Label>(dlg, "m_lblError").Text);
                    Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                    Type(dlg, "m_txtCurrent", "operator");
                    Click((Control)dlg.AcceptButton);
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                });
            // The new password must now log in.
            using (MainWindow w = new MainWindow(server.Url, "operator", "n3wpass"))
            {
                Assert.True(w.Data.AmLoggedIn);
                Answering(() => w.Click("m_ChangePasswordBI"), dlg =>   // back, for the other tests
                {
                    Type(dlg, "m_txtCurrent", "n3wpass");
                    Type(dlg, "m_txtNew", "operator");
                    Click((Control)dlg.AcceptButton);
                });
            }
        }
    }
}

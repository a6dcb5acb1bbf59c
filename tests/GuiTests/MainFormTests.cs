/*
 * Drives the operator console's main window against the shared server fixture. Each test logs a
 * MainWindow in as one account, then makes visitors act through server.Host with the GuiTest
 * helpers (Arrive, Request, Accepted, EndedChat). Because the window catches up with the server
 * later, checks that depend on server events wait in Until. The tests then read the window's
 * private controls by name, its grid rows and trees, and the lines the server printed. Each test
 * uses its own block of IP addresses, and rows are looked up by address. Visitors a test brought
 * are made to leave when the test is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Menu;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.AV.TaskBarNotifier;
using FenvaLio.SightMax.OperatorGUIv3.Beta;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using Telerik.WinControls.UI;
using Xunit;

namespace SightMax.GuiTests
{
    /// <summary>The main window's jobs: MainForm shown under Xvfb, logged in through its LoginForm, against the stand-in server.</summary>
    [Collection("Server")]
    public class MainFormTests : GuiTest
    {
        /// <summary>
        /// The fixture is the one shared by the "Server" collection; the base constructor hooks the
        /// server's Printed event and starts tracking this test's visitors.
        /// </summary>
        public MainFormTests(ServerFixture server) : base(server) { }

        /// <summary>
        /// Reads the private m_ChatCtrl field; its Chat property follows whichever chat the window
        /// is currently showing.
        /// </summary>
        static GuiChatControl ChatControl(MainWindow w) { return w.Get<GuiChatControl>("m_ChatCtrl"); }

        [Fact]
        public void LoginShowsTheAccountAndTheVisitorsOnTheServer()
        {
            // This visitor arrives before login, so its row must come from the window's initial
            // load, while the later one must come from updates after login.
            Arrive("10.0.1.1");
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                Assert.Equal("Demo Operator Console", w.Form.Text);
                Assert.Equal("&Disconnect", w.Get<BarItem>("m_miServerConnection").Caption);
                // The expected text lists tree nodes separated by commas, with each node's
                // children in brackets.
                Assert.Equal("My Chats,All Sites[blog.demo-shop.example,www.demo-shop.example]", w.Tree("m_tvSites"));
                Assert.Equal("admin,blog.demo-shop.example,www.demo-shop.example[siteadmin (Offline),operator (Offline)]", w.Tree("m_tvOperators"));
                // StartsWith pins only the start of the chats tree, up to the first member of the
                // Sales queue.
                Assert.StartsWith("All[blog.demo-shop.example[General[admin]],www.demo-shop.example[Sales[admin,", w.Tree("m_tvChats"));
                Assert.NotNull(w.Row("10.0.1.1"));
                int v = Arrive("10.0.1.2", 2);
                w.Until(() => w.Row("10.0.1.2") != null);
                // Arrive with site 2 sends the browser "Opera" and the page "/", so the row reads
                // site, IP, Opera, an empty chat-status column and the site's root URL.
                Assert.Equal(new object[] { "blog.demo-shop.example", "10.0.1.2", "Opera", "", "http://blog.demo-shop.example/" }, w.Row("10.0.1.2").ItemArray.Take(5));
                // The visitor count is taken from the window's Sessions table rather than fixed.
                Assert.Equal("Site List: " + w.Sessions.Rows.Count + " Visitors", w.Get<Control>("m_SiteDockPanel").Text);
                // Leave also removes the visitor from tracking, so Dispose does not make it leave
                // a second time; the row goes away only later, hence Until.
                Leave(v);
                w.Until(() => w.Row("10.0.1.2") == null);
            }
        }

        [Fact]
        public void AChatRequestEnablesNextAndIsAcceptedThroughIt()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // With no request waiting, the toolbar's Next stays disabled.
                Assert.False(Enabled(w, "m_btnAcceptNextChatTB"));
                // Request returns only once the Next menu holds a caption beginning with the name
                // and a space.
                int v = Request(w, "10.0.2.1", "Bob");
                Assert.True(Enabled(w, "m_btnAcceptNextChatTB"));
                // Captions read "name (queue)"; queue 1, the default, is Sales.
                Assert.Equal(new[] { "Bob (Sales)" }, Links(w, "m_SpecificChatbtnCTX"));
                Assert.Equal("Chats: 1 Waiting / 0 Accepted", w.Get<Control>("m_ChatDockPanel").Text);
                // The My Chats panel is shown first, and then its own Next button is pressed
                // directly instead of the toolbar item.
                w.ShowTab("m_myChatsDP");
                ((Button)w.Get<Control>("m_btnAcceptNextChat")).PerformClick();   // the My Chats panel's Next
                Assert.Equal("Bob", ChatControl(w).Chat.SharedData.Name);
                Assert.Empty(Links(w, "m_SpecificChatbtnCTX"));
                Assert.False(Enabled(w, "m_btnAcceptNextChatTB"));
                Assert.True(Enabled(w, "m_btnEndChatTB"));
                Assert.Equal("Chats: 0 Waiting / 1 Accepted", w.Get<Control>("m_ChatDockPanel").Text);
                // Printed matches by substring, so this checks only that a line containing the
                // visitor's tag and an asterisk reached the server's log.
                Assert.True(Printed("[visitor " + v + "] *"));
                // The grid's chat-status column, index 3, updates later than the chat panel, so
                // the test waits for it.
                w.Until(() => "In Chat: Bob (admin)" == (string)w.Row("10.0.2.1")[3]);
            }
        }

        [Fact]
        public void ASpecificRequestIsAcceptedFromTheNextMenuAndAWithdrawnOneLeavesIt()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // Queue 1 takes a site 1 visitor; queue 3 in the next call makes Request's Arrive
                // use site 2.
                int carl = Request(w, "10.0.3.1", "Carl");
                Request(w, "10.0.3.2", "Dora", 3);
                Assert.Equal(new[] { "Carl (Sales)", "Dora (General)" }, Links(w, "m_SpecificChatbtnCTX"));
                // ItemLinks[1] is the second request, in the order of the menu captions checked
                // just above.
                MainWindow.Click(w.Get<PopupMenu>("m_SpecificChatbtnCTX").ItemLinks[1].Item);
                Assert.Equal("Dora", ChatControl(w).Chat.SharedData.Name);
                Assert.Equal(new[] { "Carl (Sales)" }, Links(w, "m_SpecificChatbtnCTX"));
                // Next stays enabled because one request is still waiting.
                Assert.True(Enabled(w, "m_btnAcceptNextChatTB"));
                // A request that ends before it is accepted shows "timed out" in the status
                // column, not "Ended".
                server.Host.VisitorEndsChat(carl);
                w.Until(() => 0 == Links(w, "m_SpecificChatbtnCTX").Count);
                Assert.False(Enabled(w, "m_btnAcceptNextChatTB"));
                Assert.Equal("Ended Chat: Carl (timed out)", w.Row("10.0.3.1")[3]);
                // The shown chat is not disturbed by the other request's end.
                Assert.Equal("Dora", ChatControl(w).Chat.SharedData.Name);
            }
        }

        [Fact]
        public void VisitorTextWaitsOnRespondWhileAnotherChatIsShown()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int ann = Accepted(w, "10.0.4.1", "Ann");
                GuiChat annChat = ChatControl(w).Chat;
                server.Host.VisitorSays(ann, "Hello?");
                // While this chat is the one shown, the visitor's text lands in its segments and
                // adds no Respond entry.
                w.Until(() => annChat.Segments.Any(s => s.Text == "Hello?"));
                Assert.Empty(Links(w, "m_RespondCTX"));   // shown in the chat control
                // Accepting a second chat makes it the shown one.
                Accepted(w, "10.0.4.2", "Ben");
                Assert.Equal("Ben", ChatControl(w).Chat.SharedData.Name);
                server.Host.VisitorSays(ann, "Still there?");
                // Text in a chat that is not shown adds one Respond entry and enables the Respond
                // button.
                w.Until(() => 1 == Links(w, "m_RespondCTX").Count);
                Assert.Equal("Respond to Ann (admin)", Links(w, "m_RespondCTX")[0]);
                Assert.True(w.Get<Control>("m_btnRespondToSegment").Enabled);
                // Column 9 of the visitor's row reads "True" while that text waits on a response.
                Assert.Equal("True", w.Row("10.0.4.1")[9]);
                // Responding brings back the same GuiChat object and clears the Respond entry and
                // button.
                MainWindow.Click(w.Get<PopupMenu>("m_RespondCTX").ItemLinks[0].Item);
                Assert.Same(annChat, ChatControl(w).Chat);
                Assert.Empty(Links(w, "m_RespondCTX"));
                Assert.False(w.Get<Control>("m_btnRespondToSegment").Enabled);
            }
        }

        [Fact]
        public void TextTypedInTheChatPanelReachesTheVisitorPrivateTextStaysAndAPageIsPushed()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int v = Accepted(w, "10.0.5.1", "Cleo");
                GuiChatControl chat = ChatControl(w);
                // F walks up the base types until it finds the private field, here the chat
                // control's Send button.
                Button send = F<Button>(chat, "m_btnSend");
                Assert.Same(send, w.Hit(send));   // shown in the Chat panel, on top
                chat.ChatTxtBox.Text = "How can I help you";
                // Click asserts the button is enabled and visible before PerformClick.
                Click(send);
                Assert.True(Printed("[visitor " + v + "] admin: How can I help you"));
                Assert.Contains(chat.Chat.Segments.Cast<ChatSegmentSharedData>(), s => s.Text == "How can I help you");
                // Sending empties the message box.
                Assert.Equal("", chat.ChatTxtBox.Text);

                chat.ChatTxtBox.Text = "Note the customer";
                // A private send adds a segment marked Private, and the server never prints it.
                Click(chat, "m_btnSendPrivate");
                Assert.Contains(chat.Chat.Segments.Cast<ChatSegmentSharedData>(), s => s.Private && s.Text == "Note the customer");
                Assert.False(Printed("Note the customer"));

                // Answering answers the push dialog with the first action and the modal window
                // that follows with the second; it fails unless both windows opened.
                Answering(() => Click(chat, "m_btnPushUrl"), f =>
                {
                    // Type sets the Text of the dialog's private URL control.
                    Type(f, "m_cbUrl", "http://www.demo-shop.example/sale");
                    F<CheckBox>(f, "m_cbPush").Checked = true;
                    f.DialogResult = DialogResult.OK;
                }, Reply(DialogResult.Cancel));   // not kept as a canned response
                Assert.True(Printed("[visitor " + v + "] admin pushes the page http://www.demo-shop.example/sale"));
            }
        }

        [Fact]
        public void ShortcutKeysPutTheCannedResponsesInTheMessageBox()
        {
            // Logged in as operator, whose login notice and shortcut responses differ from
            // admin's.
            using (MainWindow w = new MainWindow(server.Url, "operator"))
            {
                // Assert.Single fails unless exactly one notification was raised at login.
                Assert.Equal("Support", F<string>(Assert.Single(w.Get<ArrayList>("m_arNotifications")), "m_sContent"));   // the login notice: signed into Sales only
                Accepted(w, "10.0.5.2", "Dan");
                TextBox box = ChatControl(w).ChatTxtBox;
                // The shortcut response is inserted into the shown chat's message box.
                w.Press(Keys.Control | Keys.D1);   // the account's first shortcut response
                Assert.Equal("Hello, how may I help you?", box.Text);
                w.Press(Keys.Control | Keys.Shift | Keys.D1);   // the operator's own first one
                // The second shortcut appends to the text already there instead of replacing it,
                // so both responses run together.
                Assert.Equal("Hello, how may I help you?Thank you for contacting us!", box.Text);
            }
        }

        [Fact]
        public void AChatEndsByTheVisitorAndByTheEndButton()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int eve = Accepted(w, "10.0.6.1", "Eve");
                server.Host.VisitorEndsChat(eve);
                // A visitor's end reaches the grid later, hence Until.
                w.Until(() => "Ended Chat: Eve (Ended)" == (string)w.Row("10.0.6.1")[3]);
                Assert.Equal("1", w.Row("10.0.6.1")[6]);
                // Once the shown chat has ended, End is disabled.
                Assert.False(Enabled(w, "m_btnEndChatTB"));
                int fay = Accepted(w, "10.0.6.2", "Fay");
                GuiChat chat = ChatControl(w).Chat;
                // The End button ends the chat at once, so its state is Ended without waiting,
                // while the grid row is awaited.
                w.Click("m_btnEndChatTB");
                Assert.Equal(ChatState.Ended, chat.SharedData.State);
                Assert.True(Printed("[visitor " + fay + "] *"));
                w.Until(() => "Ended Chat: Fay (Ended)" == (string)w.Row("10.0.6.2")[3]);
                Assert.False(Enabled(w, "m_btnEndChatTB"));
            }
        }

        [Fact]
        public void AnotherOperatorsChatIsCoachedAndMineIsTransferredToHim()
        {
            // Two windows log in as different accounts against the same server, each with its own
            // Data.
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            using (MainWindow o = new MainWindow(server.Url, "operator"))
            {
                Accepted(o, "10.0.9.1", "Gus");
                // The admin window learns of the other operator's chat only through the server, so
                // it waits for the row's status.
                w.Until(() => w.Row("10.0.9.1") != null && "In Chat: Gus (operator)" == (string)w.Row("10.0.9.1")[3]);
                // Selecting the row shows that chat in admin's chat control.
                w.Select("10.0.9.1");
                GuiChat gus = ChatControl(w).Chat;
                // End is disabled because admin is not a participant.
                Assert.False(Enabled(w, "m_btnEndChatTB"));
                // Joining as coach turns the End item into Leave; leaving drops admin but keeps
                // the chat Active.
                w.Click("m_btnJoinChatAsCoachTB");
                Assert.True(gus.IsCoach && gus.IsParticipating(w.Me));
                Assert.Equal("Leave", w.Get<BarItem>("m_btnEndChatTB").Caption);
                w.Click("m_btnEndChatTB");
                Assert.False(gus.IsParticipating(w.Me));
                Assert.Equal(ChatState.Active, gus.SharedData.State);

                Accepted(w, "10.0.9.2", "Hal");
                GuiChat hal = ChatControl(w).Chat;
                // The first item of the transfer popup is a submenu whose items are the target
                // operators.
                BarSubItem targets = (BarSubItem)w.Get<PopupMenu>("m_DDMTransfer").ItemLinks[0].Item;
                MainWindow.Click(targets.ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == "operator").Item);
                // Chat returns null until the transfer reaches the other window, so the comparison
                // with true treats that as not yet.
                o.Until(() => true == o.Chat("Hal")?.CanAcceptTransferRequest(o.Me));
                // Right-clicking the row opens the grid's context menu, which offers accepting the
                // transfer.
                o.RightClickRow("10.0.9.2");
                MainWindow.Click(o.Get<GridViewMenu>("m_ctxSessionLV").Items.Single(i => i.Caption == "Accept Transfer Request From admin"));
                w.Until(() => "In Chat: Hal (operator)" == (string)w.Row("10.0.9.2")[3]);
                // After the transfer, admin is no longer a participant.
                Assert.False(hal.IsParticipating(w.Me));
            }
        }

        [Fact]
        public void AnIMGoesToTheOtherOperatorsWindowWhichTheTreeMenuOpensAgain()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            using (MainWindow o = new MainWindow(server.Url, "operator"))
            {
                // The operators tree is on this panel; RightClick calls the tree's mouse-up
                // handler on the first node whose text matches.
                o.ShowTab("m_OperatorDockPanel");
                o.RightClick("m_tvOperators", "OnMouseUpOperatorsTV", n => n.Text == "admin");
                MainWindow.Click(o.Get<PopupMenu>("m_OperatorTreeCTX").ItemLinks[0].Item);   // Send an IM to admin
                // The sender's IM dialog is at key 1 of its IM collection; the receiver's dialog
                // for it is at key 3.
                IMDlg mine = o.Data.AccountData.IMs[1];
                GuiChatControl control = F<GuiChatControl>(mine, "m_ChatCtrl");
                control.ChatTxtBox.Text = "hello";
                Click(control, "m_btnSend");
                GuiIMCollection ims = w.Data.AccountData.IMs;
                // The receiving dialog is null until the IM arrives, then it holds one segment and
                // is visible.
                w.Until(() => ims[3] != null && 1 == ims[3].SegmentCount);
                Assert.True(ims[3].Visible);
                // Closing the sender's dialog empties the receiver's segments.
                mine.Close();   // says goodbye
                w.Until(() => 0 == ims[3].SegmentCount);
                // Closing a dialog removes it from the collection, so the indexer returns null.
                ims[3].Close();
                Assert.Null(ims[3]);
                w.ShowTab("m_OperatorDockPanel");
                // The tree menu opens a new visible dialog for the same operator.
                w.RightClick("m_tvOperators", "OnMouseUpOperatorsTV", n => n.Text == "operator");
                MainWindow.Click(w.Get<PopupMenu>("m_OperatorTreeCTX").ItemLinks[0].Item);   // Send an IM to operator
                Assert.True(ims[3].Visible);
                ims[3].Close();
            }
        }

        [Fact]
        public void AvailabilityFollowsTheRibbonAndTheAwayTimeout()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // Each ribbon status change prints a line on the server and renames the operator's
                // node in the tree.
                w.Click("m_OpStatusLunchBC");
                Assert.True(Printed("operator admin is OutForLunch"));
                Assert.Equal("admin (Lunch)", w.Get<RadTreeView>("m_tvOperators").Nodes[0].Text);
                w.Click("m_OpStatusOnlineBC");
                Assert.Equal(OperatorAgentAvailability.Available, w.Me.SharedData.Availability);
                GuiOptions options = w.Get<GuiOptions>("m_Options");
                options.UsingAwayTimeout = true;
                // A zero timeout makes any idle time count as away.
                options.AwayTimeout = TimeSpan.Zero;   // idle longer than that: away
                w.Until(() => OperatorAgentAvailability.Away == w.Me.SharedData.Availability);
                // The ribbon's Away item follows the automatic change.
                Assert.True(w.Get<BarCheckItem>("m_OpStatusAwayBC").Checked);
                options.AwayTimeout = TimeSpan.FromDays(1);   // active again within the timeout: back
                w.Until(() => OperatorAgentAvailability.Available == w.Me.SharedData.Availability);
                Assert.True(w.Get<BarCheckItem>("m_OpStatusOnlineBC").Checked);
            }
        }

        [Fact]
        public void AQueueIsSignedOutOfAndIntoFromTheChatsTreeMenu()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                w.ShowTab("m_ChatDockPanel");
                // Right-clicks the Support queue node, clicks its sign-in or sign-out item, and
                // returns the line the server should print; signIn(false) clicks "Sign out of
                // Support queue" and returns "operator admin signs out of Support".
                Func<bool, string> signIn = into =>
                {
                    w.RightClick("m_tvChats", "OnMouseUpChatsTV", n => n.Tag is GuiCallQueue && "Support" == ((GuiCallQueue)n.Tag).SharedData.Name);
                    MainWindow.Click(w.Get<PopupMenu>("m_ChatOptionsCTX").ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == (into ? "Sign into" : "Sign out of") + " Support queue").Item);
                    return "operator admin signs " + (into ? "in to" : "out of") + " Support";
                };
                // The account starts signed into Support, queue id 2, so the test signs out first.
                Assert.True(Printed(signIn(false)));
                Assert.False(w.Me.IsSignedIntoCallQueue(2));
                Assert.True(Printed(signIn(true)));
                Assert.True(w.Me.IsSignedIntoCallQueue(2));
            }
        }

        [Fact]
        public void TheChatLimitSignsOutOfAQueueUntilOneOfTheChatsEnds()
        {
            using (MainWindow w = new MainWindow(server.Url, "siteadmin"))
            {
                // Queue 2 is Support, so Request's Arrive uses site 1.
                int jo = Accepted(w, "10.0.10.1", "Jo", 2);
                Accepted(w, "10.0.10.2", "Kim", 2);   // Support's limit is 2
                // Accepting the second chat reaches the limit, and the window signs out of the
                // queue.
                Assert.True(Printed("operator siteadmin signs out of Support"));
                // Ending one chat drops below the limit, and the window signs back in.
                server.Host.VisitorEndsChat(jo);
                w.Until(() => w.Me.IsSignedIntoCallQueue(2));
                Assert.True(Printed("operator siteadmin signs in to Support"));
            }
        }

        [Fact]
        public void InviteAndBanActOnTheSelectedVisitorRow()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // The visitor arrives after login, so its row is awaited before it is selected.
                int v = Arrive("10.0.8.1");
                w.Until(() => w.Row("10.0.8.1") != null);
                // The invite and ban buttons act on this selected row.
                w.Select("10.0.8.1");
                w.Click("m_InviteVisitorButton");
                // Column 1 prefixes the IP with the visitor's status and goes back to the bare IP
                // once the ban is released.
                Assert.Equal("Inviting: 10.0.8.1 by admin", w.Row("10.0.8.1")[1]);
                Assert.True(Printed("[visitor " + v + "] admin invites you to chat"));
                w.Click("m_BanVisitorButton");
                Assert.Equal("Banned: 10.0.8.1", w.Row("10.0.8.1")[1]);
                Assert.True(Printed("[visitor " + v + "] banned by admin"));
                w.Click("m_ReleaseBanButton");
                Assert.True(Printed("[visitor " + v + "] released from the ban by admin"));
                Assert.Equal("10.0.8.1", w.Row("10.0.8.1")[1]);
            }
        }

        [Fact]
        public void ATextInviteReachesTheSelectedVisitor()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int v = Arrive("10.0.8.2");
                w.Until(() => w.Row("10.0.8.2") != null);
                w.Select("10.0.8.2");
                // Only the text-invite dialog is expected; Answering fails if it never opens.
                Answering(() => w.Click("m_TextInviteBtn"), f =>
                {
                    Type(f, "m_txtInvite", "Need a hand?");
                    f.DialogResult = DialogResult.OK;
                });
                Assert.True(Printed("[visitor " + v + "] text invitation from admin: Need a hand?"));
                Assert.Equal("Inviting: 10.0.8.2 by admin", w.Row("10.0.8.2")[1]);
            }
        }

        [Fact]
        public void TheDetailsPanesFollowTheSelectedVisitorsPages()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // The visitor arrives on the page "/shoes" with a search referrer.
                int v = Arrive("10.0.8.3", 1, "/shoes", "http://www.google.com/search?q=red+shoes");
                w.Until(() => w.Row("10.0.8.3") != null);
                w.Select("10.0.8.3");
                DataTable pages = w.Get<DataTable>("m_PageDetailsTable");
                // The visitor-info grid keeps its table in Tag; detail finds the row whose column
                // 1 holds the name and returns column 2.
                DataTable details = (DataTable)w.Get<Control>("grdCntlVisitorInfo").Tag;
                Func<string, object> detail = name => details.Rows.Cast<DataRow>().Single(r => name == (string)r[1])[2];
                // Page URLs are built from the site's host and the visitor's path.
                Assert.Equal("http://www.demo-shop.example/shoes", pages.Rows[0][2]);
                w.Until(() => "red shoes" == (string)detail("Keywords"));   // the panel follows on the window's timer
                server.Host.VisitorMovesTo(v, "/hats");
                // After the move, the table holds six rows, and the new page is at index 3.
                w.Until(() => 6 == pages.Rows.Count);
                Assert.Equal("http://www.demo-shop.example/hats", pages.Rows[3][2]);
                w.Until(() => "http://www.demo-shop.example/hats" == (string)detail("Current Page"));
            }
        }

        [Fact]
        public void ANewChatRequestRingsAndShowsItsToast()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                TaskbarNotifier toast = null;
                // Standard error is captured only while the request is made and its toast awaited.
                string played = NativeStandardError(() =>
                {
                    Request(w, "10.0.7.1", "Ida");
                    // The toast is found among the open forms by its private content and kept for
                    // the title check after capture ends.
                    w.Until(() => null != (toast = Application.OpenForms.OfType<TaskbarNotifier>().FirstOrDefault(t => F<string>(t, "m_sContent").StartsWith("Ida is waiting"))));
                });
                Assert.Contains("NewChatRequest.wav", played);
                Assert.Equal("New Chat Request", F<string>(toast, "m_sTitle"));
            }
        }

        [Fact]
        public void TheChatHistoryPanelGetsTheSelectedVisitorsEarlierChats()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // The first window ends a chat and is disposed before a second account logs in and
                // looks for it.
                EndedChat(w, "10.0.8.4", "Dora", "See you");
            }
            using (MainWindow later = new MainWindow(server.Url, "siteadmin"))
            {
                later.Until(() => later.Row("10.0.8.4") != null);
                later.ShowTab("m_ChatHistoryPanel");
                later.Select("10.0.8.4");
                // The visitor agent is found by IP, then its only session; Single fails if there
                // are none or several.
                GuiVisitorAgentSession session = later.Data.AccountData.Visitors.Values.Cast<GuiVisitorAgent>().Single(a => "10.0.8.4" == a.SharedData.IPAddress)
                    .Sessions.Values.Cast<GuiVisitorAgentSession>().Single();
                // The history is null until loaded, hence the empty-string fallback.
                later.Until(() => (session.HistorialChatsAsHtml ?? "").Contains("See you"));   // what the panel's browser is handed
            }
        }

        [Fact]
        public void DisconnectConnectAndExit()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                // The first click disconnects, empties the trees and grid, and disables the
                // visitor buttons; the second reconnects.
                w.Click("m_miServerConnection");
                Assert.False(w.Data.AmLoggedIn);
                Assert.Equal("&Connect", w.Get<BarItem>("m_miServerConnection").Caption);
                Assert.Equal("", w.Tree("m_tvSites"));
                Assert.Equal(0, w.Sessions.Rows.Count);
                Assert.False(Enabled(w, "m_InviteVisitorButton"));
                w.Click("m_miServerConnection");
                Assert.Equal("&Disconnect", w.Get<BarItem>("m_miServerConnection").Caption);
                Assert.Equal("My Chats,All Sites[blog.demo-shop.example,www.demo-shop.example]", w.Tree("m_tvSites"));
                // Exit disposes the form and logs out.
                w.Click("barButtonItem2");   // Exit
                Assert.True(w.Form.IsDisposed);
                Assert.False(w.Data.AmLoggedIn);
            }
        }

        /// <summary>
        /// Finds the submenu item with that caption; Single fails on none or duplicates.
        /// </summary>
        static BarItem Sub(object menu, string caption)
        {
            return ((BarSubItem)menu).ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == caption).Item;
        }

        [Fact]
        public void AQueueTransferPutsTheVisitorsNewRequestInTheOtherQueue()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int v = Accepted(w, "10.0.12.1", "Ivy & Al");
                GuiChat sales = ChatControl(w).Chat;
                object transfer = w.Get<PopupMenu>("m_DDMTransfer").ItemLinks[0].Item;
                // Walks transfer, site, queue, then the option that skips the pre-chat survey.
                MainWindow.Click(Sub(Sub(Sub(transfer, "www.demo-shop.example"), "Support"), "Skip Pre-Chat Survey"));
                w.Until(() => Links(w, "m_SpecificChatbtnCTX").Contains("Ivy & Al (Support)"));
                // The first chat ends, and the visitor's new request waits in Support.
                Assert.Equal(ChatState.Ended, sales.SharedData.State);
                Assert.True(Printed("visitor " + v + " requests chat"));
            }
        }

        [Fact]
        public void TranslatedTextReachesTheVisitorWithItsTranslation()
        {
            // WebRequest calls go through the server's proxy address; the second argument is
            // BypassOnLocal.
            WebRequest.DefaultWebProxy = new WebProxy(server.Host.ProxyAddress, true);   // the README's http_proxy and no_proxy
            // The timer confirms any beta-feature dialog every 100 ms by pressing its
            // AcceptButton.
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            using (Timer beta = new Timer { Interval = 100, Enabled = true })
            {
                int v = Accepted(w, "10.0.12.2", "Jan");
                GuiChatControl chat = ChatControl(w);
                beta.Tick += delegate { foreach (BetaFeatureDlg d in Application.OpenForms.OfType<BetaFeatureDlg>().ToList()) d.AcceptButton.PerformClick(); };
                ((CheckBox)chat.Controls.Find("m_translateCE", true)[0]).Checked = true;   // Translate Chat, the beta notice confirmed
                ((ComboBox)chat.Controls.Find("m_languageControl", true)[0].Controls[0]).SelectedItem = SegmentTranslatedType.de;
                chat.ChatTxtBox.Text = "Good morning";
                Click(chat, "m_btnSend");
                // The server prints the translated text, and the segment keeps both the original
                // and its translation.
                Assert.True(Printed("[visitor " + v + "] admin: [de] Good morning"));
                Assert.Contains(chat.Chat.Segments.Cast<ChatSegmentSharedData>(), s => s.Text == "Good morning" && s.TranslatedText == "[de] Good morning");
            }
        }
    }
}

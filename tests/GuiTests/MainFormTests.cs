using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Util;
using System.Windows.Forms;
using DevExpress.XtraBars;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Beta;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using Telerik.WinControls.UI;
using Xunit;

namespace SightMax.GuiTests
{
    /// <summary>The main window's jobs: MainForm shown under Xvfb, logged in through its LoginForm, against the stand-in server.</summary>
    [Collection("Server")]
    public class MainFormTests : IClassFixture<ServerFixture>, IDisposable
    {
        readonly ServerFixture server;
        readonly List<string> printed = new List<string>();
        readonly List<int> visitors = new List<int>();

        public MainFormTests(ServerFixture server)
        {
            this.server = server;
            server.Host.State.Printed += delegate(string line) { lock (printed) printed.Add(line); };
        }

        public void Dispose()
        {
            foreach (int v in visitors) server.Host.VisitorLeaves(v);
        }

        bool Printed(string text) { lock (printed) return printed.Any(l => l.Contains(text)); }

        int Arrive(string ip, int site = 1)
        {
            int v = server.Host.VisitorArrives(site, ip, site == 1 ? "Firefox" : "Opera", "/", null);
            visitors.Add(v);
            return v;
        }

        /// <summary>A visitor who requests a chat in a queue (1 Sales, 3 General on site 2); the window waits for it in its Next menu.</summary>
        int Request(MainWindow w, string ip, string name, int queue = 1)
        {
            int v = Arrive(ip, 3 == queue ? 2 : 1);
            server.Host.VisitorRequestsChat(v, queue, name);
            w.Until(() => Links(w, "m_SpecificChatbtnCTX").Any(c => c.StartsWith(name + " ")));
            return v;
        }

        static List<string> Links(MainWindow w, string popup)
        {
            return w.Get<PopupMenu>(popup).ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption).ToList();
        }

        static bool Enabled(MainWindow w, string item) { return w.Get<BarItem>(item).Enabled; }

        static GuiChatControl ChatControl(MainWindow w) { return w.Get<GuiChatControl>("m_ChatCtrl"); }

        [Fact]
        public void LoginShowsTheAccountAndTheVisitorsOnTheServer()
        {
            Arrive("10.0.1.1");
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                Assert.Equal("Demo Operator Console", w.Form.Text);
                Assert.Equal("&Disconnect", w.Get<BarItem>("m_miServerConnection").Caption);
                Assert.Equal("My Chats,All Sites[blog.demo-shop.example,www.demo-shop.example]", w.Tree("m_tvSites"));
                Assert.Equal("admin,blog.demo-shop.example,www.demo-shop.example[siteadmin (Offline),operator (Offline)]", w.Tree("m_tvOperators"));
                Assert.StartsWith("All[blog.demo-shop.example[General[admin]],www.demo-shop.example[Sales[admin,", w.Tree("m_tvChats"));
                Assert.NotNull(w.Row("10.0.1.1"));
                int v = Arrive("10.0.1.2", 2);
                w.Until(() => w.Row("10.0.1.2") != null);
                Assert.Equal(new object[] { "blog.demo-shop.example", "10.0.1.2", "Opera", "", "http://blog.demo-shop.example/" }, w.Row("10.0.1.2").ItemArray.Take(5));
                Assert.Equal("Site List: " + w.Sessions.Rows.Count + " Visitors", w.Get<Control>("m_SiteDockPanel").Text);
                server.Host.VisitorLeaves(v);
                visitors.Remove(v);
                w.Until(() => w.Row("10.0.1.2") == null);
            }
        }

        [Fact]
        public void AChatRequestEnablesNextAndIsAcceptedThroughIt()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                Assert.False(Enabled(w, "m_btnAcceptNextChatTB"));
                int v = Request(w, "10.0.2.1", "Bob");
                Assert.True(Enabled(w, "m_btnAcceptNextChatTB"));
                Assert.Equal(new[] { "Bob (Sales)" }, Links(w, "m_SpecificChatbtnCTX"));
                Assert.Equal("Chats: 1 Waiting / 0 Accepted", w.Get<Control>("m_ChatDockPanel").Text);
                w.ShowTab("m_myChatsDP");
                ((Button)w.Get<Control>("m_btnAcceptNextChat")).PerformClick();   // the My Chats panel's Next
                Assert.Equal("Bob", ChatControl(w).Chat.SharedData.Name);
                Assert.Empty(Links(w, "m_SpecificChatbtnCTX"));
                Assert.False(Enabled(w, "m_btnAcceptNextChatTB"));
                Assert.True(Enabled(w, "m_btnEndChatTB"));
                Assert.Equal("Chats: 0 Waiting / 1 Accepted", w.Get<Control>("m_ChatDockPanel").Text);
                Assert.True(Printed("[visitor " + v + "] *"));
                w.Until(() => "In Chat: Bob (admin)" == (string)w.Row("10.0.2.1")[3]);
            }
        }

        [Fact]
        public void ASpecificRequestIsAcceptedFromTheNextMenuAndAWithdrawnOneLeavesIt()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int carl = Request(w, "10.0.3.1", "Carl");
                Request(w, "10.0.3.2", "Dora", 3);
                Assert.Equal(new[] { "Carl (Sales)", "Dora (General)" }, Links(w, "m_SpecificChatbtnCTX"));
                MainWindow.Click(w.Get<PopupMenu>("m_SpecificChatbtnCTX").ItemLinks[1].Item);
                Assert.Equal("Dora", ChatControl(w).Chat.SharedData.Name);
                Assert.Equal(new[] { "Carl (Sales)" }, Links(w, "m_SpecificChatbtnCTX"));
                Assert.True(Enabled(w, "m_btnAcceptNextChatTB"));
                server.Host.VisitorEndsChat(carl);
                w.Until(() => 0 == Links(w, "m_SpecificChatbtnCTX").Count);
                Assert.False(Enabled(w, "m_btnAcceptNextChatTB"));
                Assert.Equal("Ended Chat: Carl (timed out)", w.Row("10.0.3.1")[3]);
                Assert.Equal("Dora", ChatControl(w).Chat.SharedData.Name);
            }
        }

        [Fact]
        public void VisitorTextWaitsOnRespondWhileAnotherChatIsShown()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int ann = Request(w, "10.0.4.1", "Ann");
                w.Click("m_btnAcceptNextChatTB");
                GuiChat annChat = ChatControl(w).Chat;
                server.Host.VisitorSays(ann, "Hello?");
                w.Until(() => annChat.Segments.Any(s => s.Text == "Hello?"));
                Assert.Empty(Links(w, "m_RespondCTX"));   // shown in the chat control
                Request(w, "10.0.4.2", "Ben");
                w.Click("m_btnAcceptNextChatTB");
                Assert.Equal("Ben", ChatControl(w).Chat.SharedData.Name);
                server.Host.VisitorSays(ann, "Still there?");
                w.Until(() => 1 == Links(w, "m_RespondCTX").Count);
                Assert.Equal("Respond to Ann (admin)", Links(w, "m_RespondCTX")[0]);
                Assert.True(w.Get<Control>("m_btnRespondToSegment").Enabled);
                Assert.Equal("True", w.Row("10.0.4.1")[9]);
                MainWindow.Click(w.Get<PopupMenu>("m_RespondCTX").ItemLinks[0].Item);
                Assert.Same(annChat, ChatControl(w).Chat);
                Assert.Empty(Links(w, "m_RespondCTX"));
                Assert.False(w.Get<Control>("m_btnRespondToSegment").Enabled);
            }
        }

        [Fact]
        public void TextTypedInTheChatControlReachesTheVisitor()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int v = Request(w, "10.0.5.1", "Cleo");
                w.Click("m_btnAcceptNextChatTB");
                GuiChatControl chat = ChatControl(w);
                chat.ChatTxtBox.Text = "How can I help you";
                w.ShowTab("m_ChatDockItemContainerItem");
                ((Button)chat.Controls.Find("m_btnSend", true)[0]).PerformClick();
                Assert.True(Printed("[visitor " + v + "] admin: How can I help you"));
                Assert.Contains(chat.Chat.Segments.Cast<ChatSegmentSharedData>(), s => s.Text == "How can I help you");
                Assert.Equal("", chat.ChatTxtBox.Text);
            }
        }

        [Fact]
        public void AChatEndsByTheVisitorAndByTheEndButton()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int eve = Request(w, "10.0.6.1", "Eve");
                w.Click("m_btnAcceptNextChatTB");
                server.Host.VisitorEndsChat(eve);
                w.Until(() => "Ended Chat: Eve (Ended)" == (string)w.Row("10.0.6.1")[3]);
                Assert.Equal("1", w.Row("10.0.6.1")[6]);
                Assert.False(Enabled(w, "m_btnEndChatTB"));
                int fay = Request(w, "10.0.6.2", "Fay");
                w.Click("m_btnAcceptNextChatTB");
                GuiChat chat = ChatControl(w).Chat;
                w.Click("m_btnEndChatTB");
                Assert.Equal(ChatState.Ended, chat.SharedData.State);
                Assert.True(Printed("[visitor " + fay + "] *"));
                w.Until(() => "Ended Chat: Fay (Ended)" == (string)w.Row("10.0.6.2")[3]);
                Assert.False(Enabled(w, "m_btnEndChatTB"));
            }
        }

        static GuiChat Theirs(OperatorSession op, string name)
        {
            return op.Data.AccountData.Visitors.Values.Cast<GuiVisitorAgent>().SelectMany(v => v.Sessions.Values.Cast<GuiVisitorAgentSession>())
                .Select(s => s.Chat).FirstOrDefault(c => c != null && c.SharedData.Name == name);
        }

        [Fact]
        public void AnotherOperatorsChatIsCoachedAndMineIsTransferredToHim()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            using (OperatorSession op = new OperatorSession(server.Url, "operator", "operator"))
            {
                server.Host.VisitorRequestsChat(Arrive("10.0.9.1"), 1, "Gus");
                op.SyncUntil(() => op.Data.GetLongestWaitingChatRequest() != null);
                op.Data.AcceptChatRequest(op.Data.GetLongestWaitingChatRequest());
                w.Until(() => w.Row("10.0.9.1") != null && "In Chat: Gus (operator)" == (string)w.Row("10.0.9.1")[3]);
                w.Select("10.0.9.1");
                GuiChat gus = ChatControl(w).Chat;
                Assert.False(Enabled(w, "m_btnEndChatTB"));
                w.Click("m_btnJoinChatAsCoachTB");
                Assert.True(gus.IsCoach && gus.IsParticipating(w.Me));
                Assert.Equal("Leave", w.Get<BarItem>("m_btnEndChatTB").Caption);
                w.Click("m_btnEndChatTB");
                Assert.False(gus.IsParticipating(w.Me));
                Assert.Equal(ChatState.Active, gus.SharedData.State);

                Request(w, "10.0.9.2", "Hal");
                w.Click("m_btnAcceptNextChatTB");
                GuiChat hal = ChatControl(w).Chat;
                BarSubItem targets = (BarSubItem)w.Get<PopupMenu>("m_DDMTransfer").ItemLinks[0].Item;
                MainWindow.Click(targets.ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == "operator").Item);
                GuiChat theirs = null;
                op.SyncUntil(() => null != (theirs = Theirs(op, "Hal")) && theirs.CanAcceptTransferRequest(op.Data.AccountData.Me));
                op.Data.AcceptTransfer(theirs);
                w.Until(() => "In Chat: Hal (operator)" == (string)w.Row("10.0.9.2")[3]);
                Assert.False(hal.IsParticipating(w.Me));
            }
        }

        [Fact]
        public void AnIMOpensItsWindowAndTheOperatorsTreeMenuOpensItAgain()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            using (OperatorSession op = new OperatorSession(server.Url, "operator", "operator"))
            using (IMDlg to = new IMDlg(op.Data, new GuiOptions(new FormSettings()), op.Data.AccountData.Operators[1], true, false, System.Drawing.SystemIcons.Application))
            {
                op.Data.SendIMSegment(to, IMSegmentAction.StartIMConversation, "Lunch?");
                GuiIMCollection ims = w.Data.AccountData.IMs;
                w.Until(() => ims[3] != null);
                Assert.True(ims[3].Visible);
                Assert.Equal(1, ims[3].SegmentCount);
                ims[3].Close();
                Assert.Null(ims[3]);
                RadTreeView tree = w.Get<RadTreeView>("m_tvOperators");
                w.ShowTab("m_OperatorDockPanel");
                RadTreeNode node = tree.Nodes.Cast<RadTreeNode>().SelectMany(n => n.Nodes.Cast<RadTreeNode>()).First(n => n.Text == "operator");
                w.Call("OnMouseUpOperatorsTV", tree, new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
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
                w.Click("m_OpStatusLunchBC");
                Assert.True(Printed("operator admin is OutForLunch"));
                Assert.Equal("admin (Lunch)", w.Get<RadTreeView>("m_tvOperators").Nodes[0].Text);
                w.Click("m_OpStatusOnlineBC");
                Assert.Equal(OperatorAgentAvailability.Available, w.Me.SharedData.Availability);
                GuiOptions options = w.Get<GuiOptions>("m_Options");
                options.UsingAwayTimeout = true;
                options.AwayTimeout = TimeSpan.Zero;   // idle longer than that: away
                w.Until(() => OperatorAgentAvailability.Away == w.Me.SharedData.Availability);
                Assert.True(w.Get<BarCheckItem>("m_OpStatusAwayBC").Checked);
                options.AwayTimeout = TimeSpan.FromDays(1);   // active again within the timeout: back
                w.Until(() => OperatorAgentAvailability.Available == w.Me.SharedData.Availability);
                Assert.True(w.Get<BarCheckItem>("m_OpStatusOnlineBC").Checked);
            }
        }

        [Fact]
        public void InviteAndBanActOnTheSelectedVisitorRow()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int v = Arrive("10.0.8.1");
                w.Until(() => w.Row("10.0.8.1") != null);
                w.Select("10.0.8.1");
                w.Click("m_InviteVisitorButton");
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
        public void DisconnectConnectAndExit()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                w.Click("m_miServerConnection");
                Assert.False(w.Data.AmLoggedIn);
                Assert.Equal("&Connect", w.Get<BarItem>("m_miServerConnection").Caption);
                Assert.Equal("", w.Tree("m_tvSites"));
                Assert.Equal(0, w.Sessions.Rows.Count);
                Assert.False(Enabled(w, "m_InviteVisitorButton"));
                w.Click("m_miServerConnection");
                Assert.Equal("&Disconnect", w.Get<BarItem>("m_miServerConnection").Caption);
                Assert.Equal("My Chats,All Sites[blog.demo-shop.example,www.demo-shop.example]", w.Tree("m_tvSites"));
                w.Click("barButtonItem2");   // Exit
                Assert.True(w.Form.IsDisposed);
                Assert.False(w.Data.AmLoggedIn);
            }
        }

        static BarItem Sub(object menu, string caption)
        {
            return ((BarSubItem)menu).ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == caption).Item;
        }

        [Fact]
        public void AQueueTransferPutsTheVisitorsNewRequestInTheOtherQueue()
        {
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            {
                int v = Request(w, "10.0.12.1", "Ivy");
                w.Click("m_btnAcceptNextChatTB");
                GuiChat sales = ChatControl(w).Chat;
                object transfer = w.Get<PopupMenu>("m_DDMTransfer").ItemLinks[0].Item;
                MainWindow.Click(Sub(Sub(Sub(transfer, "www.demo-shop.example"), "Support"), "Skip Pre-Chat Survey"));
                w.Until(() => Links(w, "m_SpecificChatbtnCTX").Contains("Ivy (Support)"));
                Assert.Equal(ChatState.Ended, sales.SharedData.State);
                Assert.True(Printed("visitor " + v + " requests chat"));
            }
        }

        [Fact]
        public void TranslatedTextReachesTheVisitorWithItsTranslation()
        {
            WebRequest.DefaultWebProxy = new WebProxy(server.Host.ProxyAddress, true);   // the README's http_proxy and no_proxy
            HttpEncoder.Current = new HttpEncoder();   // else the translation's UrlEncode hands this domain's configuration to System.Web
            using (MainWindow w = new MainWindow(server.Url, "admin"))
            using (Timer beta = new Timer { Interval = 100, Enabled = true })
            {
                int v = Request(w, "10.0.12.2", "Jan");
                w.Click("m_btnAcceptNextChatTB");
                GuiChatControl chat = ChatControl(w);
                beta.Tick += delegate { foreach (BetaFeatureDlg d in Application.OpenForms.OfType<BetaFeatureDlg>().ToList()) d.AcceptButton.PerformClick(); };
                ((CheckBox)chat.Controls.Find("m_translateCE", true)[0]).Checked = true;   // Translate Chat, the beta notice confirmed
                ((ComboBox)chat.Controls.Find("m_languageControl", true)[0].Controls[0]).SelectedItem = SegmentTranslatedType.de;
                chat.ChatTxtBox.Text = "Good morning";
                w.ShowTab("m_ChatDockItemContainerItem");
                ((Button)chat.Controls.Find("m_btnSend", true)[0]).PerformClick();
                Assert.True(Printed("[visitor " + v + "] admin: [de] Good morning"));
                Assert.Contains(chat.Chat.Segments.Cast<ChatSegmentSharedData>(), s => s.Text == "Good morning" && s.TranslatedText == "[de] Good morning");
            }
        }
    }
}

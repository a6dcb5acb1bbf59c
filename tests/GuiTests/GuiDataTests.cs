using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.Website;
using Xunit;

namespace SightMax.GuiTests
{
    /// <summary>The data layer's jobs through GuiData against the stand-in server.</summary>
    [Collection("Server")]
    public class GuiDataTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        readonly List<string> printed = new List<string>();

        public GuiDataTests(ServerFixture server)
        {
            this.server = server;
            server.Host.State.Printed += delegate(string line) { lock (printed) printed.Add(line); };
        }

        OperatorSession LogIn(string name) { return new OperatorSession(server.Url, name, name); }

        GuiChatRequest RequestChat(OperatorSession op, string name, out int visitor)
        {
            visitor = server.Host.VisitorArrives(1, "10.0.0.9", "Firefox", "/products", null);
            int id = server.Host.VisitorRequestsChat(visitor, 1, name);
            op.SyncUntil(() => op.Data.AccountData.ChatRequests.Contains(id));
            return op.Data.AccountData.ChatRequests[id];
        }

        bool Printed(string text) { lock (printed) return printed.Any(l => l.Contains(text)); }

        [Fact]
        public void LoginAppliesTheAccountSitesQueuesAndOperators()
        {
            using (OperatorSession admin = LogIn("admin"))
            {
                Assert.Equal("Demo", admin.Data.AccountData.SharedData.Name);
                Assert.Equal(2, admin.Data.AccountData.Websites.Count);
                Assert.Equal(2, admin.Data.GetWebsite(1).CallQueues.Count);
                Assert.Equal(3, admin.Data.AccountData.Operators.Count);
                Assert.Same(admin.Data.AccountData.Me, admin.Data.AccountData.Operators[1]);
            }
            Assert.ThrowsAny<FaultException>(() => new OperatorSession(server.Url, "operator", "wrong"));
        }

        [Fact]
        public void AVisitorAndHisChatRequestArriveThroughSync()
        {
            using (OperatorSession op = LogIn("operator"))
            {
                int visitor;
                GuiChatRequest request = RequestChat(op, "Jane", out visitor);
                Assert.Equal("Jane", request.SharedData.Name);
                Assert.Equal("http://www.demo-shop.example/products", request.Session.Pages[0].SharedData.Target);
                Assert.Same(request, op.Data.GetLongestWaitingChatRequest());
            }
        }

        [Fact]
        public void AnAcceptedChatCarriesTextBothWays()
        {
            using (OperatorSession op = LogIn("operator"))
            {
                int visitor;
                GuiChat chat = op.Data.AcceptChatRequest(RequestChat(op, "Ann", out visitor));
                Assert.True(chat.IsParticipating(op.Data.AccountData.Me));
                op.Data.SendChatSegment(chat, "How can I help?", false, false, SegmentTranslatedType.en);
                Assert.True(Printed("How can I help?"));
                server.Host.VisitorSays(visitor, "Where is my order?");
                op.SyncUntil(() => chat.Segments.Any(s => s.Text == "Where is my order?"));
            }
        }

        [Fact]
        public void ChatsAreJoinedTransferredAndLeft()
        {
            using (OperatorSession admin = LogIn("admin"))
            using (OperatorSession op = LogIn("operator"))
            {
                int visitor;
                GuiChatRequest request = RequestChat(op, "Bob", out visitor);
                admin.SyncUntil(() => admin.Data.AccountData.ChatRequests.Contains(request.SharedData.ChatRequestID));
                GuiChat mine = op.Data.AcceptChatRequest(request);
                GuiChat seen = null;
                admin.SyncUntil(() => null != (seen = FindChat(admin, mine.SharedData.ChatID)));
                op.Data.RequestChatTransfer(mine, op.Data.AccountData.Operators[1]);
                admin.SyncUntil(() => seen.CanAcceptTransferRequest(admin.Data.AccountData.Me));
                admin.Data.AcceptTransfer(seen);
                Assert.Equal(1, seen.ChatOwner.SharedData.DataBaseID);
                op.SyncUntil(() => !mine.IsParticipating(op.Data.AccountData.Me));
                op.Data.JoinChat(mine, true);
                Assert.True(mine.IsCoach);
                op.Data.LeaveChat(mine);
                admin.SyncUntil(() => !seen.SharedData.ParticipatingOperatorAgents.ContainsKey(3));
            }
        }

        static GuiChat FindChat(OperatorSession op, int chatID)
        {
            foreach (GuiVisitorAgent v in op.Data.AccountData.Visitors.Values)
                foreach (GuiVisitorAgentSession s in v.Sessions.Values)
                                    if (null != s.Chat && s.Chat.SharedData.ChatID == chatID)
                        return s.Chat;
            return null;
        }

        [Fact]
        public void VisitorsAreInvitedAndBanned()
        {
            using (OperatorSession op = LogIn("operator"))
            {
                int visitor = server.Host.VisitorArrives(1, "10.0.0.7", "Opera", "/", null);
                GuiVisitorAgent guest = null;
                op.SyncUntil(() => null != (guest = op.Data.AccountData.Visitors.Values.Cast<GuiVisitorAgent>().FirstOrDefault(v => v.SharedData.IPAddress == "10.0.0.7")));
                GuiVisitorAgentSession session = guest.Sessions.Values.Cast<GuiVisitorAgentSession>().First();
                bool waiting;
                Assert.True(op.Data.InviteSessionToChat(session, out waiting));
                Assert.True(Printed("invit"));
                op.Data.BanVisitor(guest);
                op.SyncUntil(() => guest.SharedData.IsBannedVisitor);
                op.Data.ReleaseVisitorBan(guest);
                op.SyncUntil(() => !guest.SharedData.IsBannedVisitor);
            }
        }

        [Fact]
        public void CannedResponsesAreCreatedModifiedAndDeleted()
        {
            using (OperatorSession op = LogIn("siteadmin"))
            {
                CannedResponses canned = op.Data.CannedResponses;
                CannedResponseSharedData made = op.Data.NewOperatorCannedResponse("Hours", "We open at nine.", false);
                Assert.Same(made, canned.OperatorCannedResponses[made.DatabaseID]);
                op.Data.ModifyOperatorCannedResponse(made, "Hours", "We open at ten.", false);
                Assert.Equal("We open at ten.", canned.OperatorCannedResponses[made.DatabaseID].Text);
                op.Data.DeleteOperatorCannedResponse(made);
                Assert.False(canned.OperatorCannedResponses.ContainsKey(made.DatabaseID));
            }
            using (OperatorSession again = LogIn("siteadmin"))
                Assert.DoesNotContain(again.Data.CannedResponses.OperatorCannedResponses.Values, r => r.Name == "Hours");
        }

        [Fact]
        public void AnIMReachesTheOtherOperatorAndItsHistory()
        {
            using (OperatorSession admin = LogIn("admin"))
            using (OperatorSession op = LogIn("operator"))
            {
                GuiOperatorAgent to = op.Data.AccountData.Operators[1];
                IMDlg dlg = new IMDlg(op.Data, new GuiOptions(new FormSettings()), to, true, false, System.Drawing.SystemIcons.Application);
                op.Data.SendIMSegment(dlg, IMSegmentAction.StartIMConversation, "Coffee?");
                admin.SyncUntil(() => admin.IMs.Any(m => m.Text == "Coffee?"));
                Assert.Contains(op.Data.GetIMHistory(1, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1)), m => m.Text == "Coffee?");
                dlg.Dispose();
            }
        }

        [Fact]
        public void EndedChatsAreSummarisedAndRead()
        {
            using (OperatorSession admin = LogIn("admin"))
            {
                int visitor;
                GuiChat chat = admin.Data.AcceptChatRequest(RequestChat(admin, "Carol", out visitor));
                server.Host.VisitorSays(visitor, "Thanks, bye");
                server.Host.VisitorEndsChat(visitor);
                admin.SyncUntil(() => ChatState.Ended == chat.SharedData.State);
                int left;
                ChatSummarySharedDataCollection summaries = admin.Data.GetEndedChatSummaries(
                    "SELECT TOP 50 * FROM Chats WHERE ChatName LIKE '%Carol%' AND Accepted = 1 ORDER BY ID", out left, -1, -1, -1);
                ChatSummarySharedData summary = Assert.Single(summaries);
                Assert.Equal(0, left);
                HistoricalChatSharedData historical = admin.Data.GetChatFromSummary(summary);
                Assert.Contains(historical.Segments, s => s.Text == "Thanks, bye");
            }
        }

        [Fact]
        public void ASessionsEarlierChatsLoadInTheBackground()
        {
            int visitor;
            using (OperatorSession admin = LogIn("admin"))
            {
                GuiChat chat = admin.Data.AcceptChatRequest(RequestChat(admin, "Dora", out visitor));
                server.Host.VisitorSays(visitor, "See you");
                server.Host.VisitorEndsChat(visitor);
                admin.SyncUntil(() => ChatState.Ended == chat.SharedData.State);
            }
            using (OperatorSession later = LogIn("siteadmin"))
            {
                GuiVisitorAgentSession session = null;
                later.SyncUntil(() => null != (session = later.Data.AccountData.Visitors.Values.Cast<GuiVisitorAgent>()
                    .SelectMany(v => v.Sessions.Values.Cast<GuiVisitorAgentSession>()).FirstOrDefault(s => s.SharedData.EndedRuntimedChatIDs.Count > 0)));
                HistoricalChatSharedDataCollection earlier = null;
                ManualResetEvent done = new ManualResetEvent(false);
                later.Data.DoneGettingHistory += delegate(GuiVisitorAgentSession s, HistoricalChatSharedDataCollection persisted, HistoricalChatSharedDataCollection runtime)
                {
                    earlier = runtime;
                    done.Set();
                };
                later.Data.BeginLoadChatHistoryOnSess(session);
                Assert.True(done.WaitOne(20000));
                Assert.Contains(earlier.SelectMany(c => c.Segments), s => s.Text == "See you");
            }
        }

        [Fact]
        public void RulesAreAddedModifiedAndDeleted()
        {
            using (OperatorSession admin = LogIn("admin"))
            {
                GuiRule rule = admin.Data.AddRule(new RuleSharedData(RuleLevel.Site, "Promo", "contains", "promo", RuleTrigger.VisitorEntersPageAddress,
                    RuleAction.AlertOperator, false, 1, admin.Data.AccountData.SharedData.DataBaseID, false, true));
                Assert.Contains(rule, admin.Data.AccountData.Rules);
                RuleSharedData changed = rule.SharedData;
                changed.RuleName = "Promotion";
                admin.Data.ModifyRule(rule, changed);
                admin.Data.DeleteRule(rule.ID);
                Assert.DoesNotContain(rule, admin.Data.AccountData.Rules);
            }
        }

        [Fact]
        public void ASurveyIsReadAndReplaced()
        {
            using (OperatorSession admin = LogIn("admin"))
            {
                GuiCallQueue queue = admin.Data.GetCallQueue(1);
                Survey survey = admin.Data.GetSurvey(queue, SurveyType.PreChat).CreateCopyOfSurvey();
                survey.SurveyItems.Add(new SurveyItemLabel(survey.SurveyItems, -1, "Tell us more"));
                int id;
                admin.Data.ReplaceSurvey(queue, survey, true, out id);
                Assert.Contains(admin.Data.GetSurvey(queue, SurveyType.PreChat).SurveyItems, i => i.Label == "Tell us more");
            }
        }

        [Fact]
        public void ReportsAreForAccountAdminsOnly()
        {
            DateTime from = DateTime.UtcNow.AddDays(-1), to = DateTime.UtcNow.AddDays(1);
            using (OperatorSession admin = LogIn("admin"))
            {
                Assert.NotNull(admin.Data.GetOperatorActivityReport(from, to, null));
                Assert.NotNull(admin.Data.GetVisitorActivityReport(from, to, null));
                Assert.NotNull(admin.Data.GetWebsiteActivityReport(from, to, null));
                Assert.NotNull(admin.Data.GetChatActivityReport(from, to, null));
                Assert.NotNull(admin.Data.GetKeywordActivityReport(from, to, null));
            }
            using (OperatorSession op = LogIn("operator"))
                Assert.Throws<InvalidOperationException>(() => op.Data.GetOperatorActivityReport(from, to, null));
        }

        [Fact]
        public void AvailabilityQueueSignInAndLogoutReachTheOthers()
        {
            using (OperatorSession admin = LogIn("admin"))
            {
                OperatorSession op = LogIn("operator");
                op.Data.ChangeOperatorAvailability(OperatorAgentAvailability.Away, null);
                admin.SyncUntil(() => OperatorAgentAvailability.Away == admin.Data.AccountData.Operators[3].SharedData.Availability);
                GuiCallQueue support = op.Data.GetCallQueue(2);
                op.Data.ChangeCallQueueSignInStatus(support);
                admin.SyncUntil(() => admin.Data.AccountData.Operators[3].SharedData.Permissions.CallQueuePermissions[2].IsSignedIn);
                op.Dispose();
                Assert.False(op.Data.AmLoggedIn);
                admin.SyncUntil(() => OperatorAgentAvailability.Offline == admin.Data.AccountData.Operators[3].SharedData.Availability);
            }
        }
    }
}

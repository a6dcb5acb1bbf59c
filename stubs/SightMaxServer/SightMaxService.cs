// Stands in for the SightMax chat server (not in this repository): the operator service (IRemotedOperator) that
// the operator console calls; every call works on the shared SightMaxState under its lock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Operator;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Website;

namespace SightMaxServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public partial class SightMaxService : MarshalByRefObject, IRemotedOperator, IRemotedAccountAdministrator
    {
        public const int TimeoutSeconds = 120;
        readonly SightMaxState S;

        public SightMaxService(SightMaxState state)
        {
            S = state;
        }

        public override object InitializeLifetimeService() => null;

        static FaultException Fault(string message) => new FaultException(message);

        Op Auth(SecurityIdentifier sid)
        {
            var l = Find(sid) ?? throw Fault("This login session is not known to the server; please log in again.");
            l.LastSeen = DateTime.UtcNow;
            return l.Op;
        }

        Login Find(SecurityIdentifier sid) => sid == null ? null : S.Logins.FirstOrDefault(l =>
            l.Id == sid.AgentLoginID && l.Op.Id == sid.AgentDataBaseID && sid.AccountDataBaseID == S.Account.DataBaseID);

        T Do<T>(SecurityIdentifier sid, Func<Op, T> work)
        {
            lock (S.Lock)
            {
                var op = Auth(sid);
                try
                {
                    return work(op);
                }
                catch (Exception e) when (!(e is FaultException))
                {
                    S.Print($"refused {op.Name}: {e.Message}");
                    throw Fault(e.Message);
                }
            }
        }

        void Do(SecurityIdentifier sid, Action<Op> work) => Do(sid, op => { work(op); return 0; });

        // ---- login session ----
        public OperatorAgentSharedData Login(Version guiVersion, string userName, byte[] password, string accountName,
            out SyncDataSpool initialDataSpool, out SecurityIdentifier sid, out Version serverVersion,
            out CannedResponseSharedDataCollection accountCannedResponses, out AccountCannedResponseAssociationCollection accountCannedResponseAssociations,
            out CannedResponseSharedDataCollection operatorCannedResponses, out CannedResponseSharedDataCollection operatorCannedResponseShortcuts,
            out int operatorTimeoutSeconds, out bool previouslyLoggedIn, out bool whiteboxversion)
        {
            lock (S.Lock)
            {
                string reason = !string.Equals(accountName?.Trim(), S.Account.Name, StringComparison.OrdinalIgnoreCase) ? $"There is no account named '{accountName}'." : null;
                var op = S.Ops.FirstOrDefault(o => string.Equals(o.Name, userName?.Trim(), StringComparison.OrdinalIgnoreCase));
                reason = reason ?? (op == null ? $"There is no operator named '{userName}' in account '{accountName}'."
                    : !Encryption.CompareByteArrays(op.Password, password) ? $"Wrong password for operator '{userName}'." : null);
                if (reason != null)
                {
                    S.Print("login refused: " + reason);
                    throw Fault(reason);
                }
                previouslyLoggedIn = false;
                foreach (var old in S.Logins.Where(l => l.Op == op).ToList())
                {
                    previouslyLoggedIn = true;
                    S.EndLogin(old, "You were logged out because you logged in again elsewhere.", false);
                }
                var login = new Login { Op = op, Id = Guid.NewGuid(), LastSeen = DateTime.UtcNow };
                S.Logins.Add(login);
                if (op.Data.Availability == OperatorAgentAvailability.Offline)
                {
                    op.Data.Availability = OperatorAgentAvailability.Online;
                    S.Spool(new OperatorAgentAvailabilityChangedSharedData(op.Id, OperatorAgentAvailability.Online), o => true, op);
                }
                S.UpdateQueueStates();
                initialDataSpool = S.InitialSpool(op);
                sid = new SecurityIdentifier(S.Account.DataBaseID, op.Id, login.Id);
                serverVersion = typeof(IRemotedOperator).Assembly.GetName().Version;   // that of the FenvaLio.SightMax.Common it runs with
                accountCannedResponses = new CannedResponseSharedDataCollection(S.Account.DataBaseID);
                foreach (var c in S.AccountCanned)
                    accountCannedResponses.Add(SightMaxState.Clone(c));
                accountCannedResponseAssociations = new AccountCannedResponseAssociationCollection();
                foreach (var a in op.AccountShortcuts)
                    accountCannedResponseAssociations.Add(a.Key, a.Value);
                operatorCannedResponses = new CannedResponseSharedDataCollection(S.Account.DataBaseID);
                operatorCannedResponseShortcuts = new CannedResponseSharedDataCollection(S.Account.DataBaseID);
                foreach (var c in op.Canned)
                    (c.IsShortcut ? operatorCannedResponseShortcuts : operatorCannedResponses).Add(SightMaxState.Clone(c));
                operatorTimeoutSeconds = TimeoutSeconds;
                whiteboxversion = false;
                S.Print($"operator {op.Name} logs in");
                return SightMaxState.Clone(op.Data);
            }
        }

        public SyncDataSpool Sync(SecurityIdentifier sid, int version, out bool loggedOut)
        {
            lock (S.Lock)
            {
                var l = Find(sid);
                loggedOut = l == null;
                if (l == null)
                    return null;
                l.LastSeen = DateTime.UtcNow;
                try
                {
                    return S.Take(l, version);
                }
                catch (Exception e)
                {
                    S.Print("sync error: " + e);
                    return null;
                }
            }
        }

        public void Logout(SecurityIdentifier sid)
        {
            lock (S.Lock)
            {
                var l = Find(sid);
                if (l != null)
                    S.EndLogin(l, "logged out", true);
            }
        }

        public bool GetOperatorLoginSessionMessages(SecurityIdentifier sid, out string message)
        {
            lock (S.Lock)
            {
                var l = Find(sid);
                message = null;
                if (l != null)
                    l.LastSeen = DateTime.UtcNow;
                else if (sid == null || !S.EndedLogins.TryGetValue(sid.AgentLoginID, out message))
                    message = "This login session is not known to the server.";
                return l != null;
            }
        }

        public void SetAvailability(SecurityIdentifier sid, OperatorAgentAvailability newAvailability) => Do(sid, op =>
        {
            op.Data.Availability = newAvailability;
            S.Spool(new OperatorAgentAvailabilityChangedSharedData(op.Id, newAvailability), o => true, op);
            S.UpdateQueueStates();
            S.Print($"operator {op.Name} is {SightMaxState.Name(newAvailability)}");
        });

        public void SetCallQueueSignedInStatus(SecurityIdentifier sid, int callQueueDataBaseID, bool newSignedInStatus) => Do(sid, op =>
        {
            var perm = op.Data.Permissions.CallQueuePermissions[callQueueDataBaseID] ?? throw new InvalidOperationException($"{op.Name} may not take queue {callQueueDataBaseID}.");
            perm.IsSignedIn = newSignedInStatus;
            S.Spool(op.Data, o => true, op);
            S.UpdateQueueStates();
            S.Print($"operator {op.Name} signs {(newSignedInStatus ? "in to" : "out of")} {S.Queues[callQueueDataBaseID].Name}");
        });

        public void ChangePassword(SecurityIdentifier sid, byte[] currentPassword, byte[] newPassword) => Do(sid, op =>
        {
            if (!Encryption.CompareByteArrays(op.Password, currentPassword))
                throw new InvalidOperationException("The current password is wrong.");
            op.Password = newPassword;
        });

        public void ChangeDefaultLanguage(SecurityIdentifier sid, SegmentTranslatedType type) => Do(sid, op =>
        {
            op.Data.DefaultLanguage = type;
            S.Spool(op.Data, o => true, op);
        });

        // ---- chats ----
        public ChatSegmentSharedData AcceptChatRequest(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatRequestID, string text) => Do(sid, op =>
        {
            var c = S.Chats.FirstOrDefault(x => x.Id == chatRequestID) ?? throw new InvalidOperationException($"There is no chat request {chatRequestID}.");
            if (c.IsEnded)
                throw new InvalidOperationException($"The visitor withdrew chat request {chatRequestID}.");
            if (c.Data != null)
                throw new InvalidOperationException($"Chat request {chatRequestID} was already accepted by {S.FindOp(c.AcceptedBy)?.Name}.");
            if (!S.SeesQueue(op, c.Queue))
                throw new InvalidOperationException($"{op.Name} may not take chats in queue {S.Queues[c.Queue].Name}.");
            var r = c.Request;
            c.Data = new ChatSharedData(op.Id, op.Name, c.Id, r.ServerCreatedTimestamp, DateTime.MinValue, r.Type, ChatState.Active, r.Name,
                c.Queue, r.VisitorAgentID, r.SessionID, r.PreChatSurvey, null, false);
            c.Accepted = DateTime.UtcNow;
            c.AcceptedBy = op.Id;
            var seg = S.Segment(c, ChatSegmentType.AcceptChat, text ?? $"{op.Name} {S.Lang.EndWelcomeMessage}", op);
            S.SpoolChat(c, op);
            return seg;
        });

        public void UpdateInternational(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, InternationalOp IntOp) =>
            Do(sid, op => { S.ActiveChat(chatID).Data.InternationalOperator = IntOp; });

        public ChatSegmentSharedData JoinChat(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, bool isCoach) => Do(sid, op =>
        {
            var c = S.ActiveChat(chatID);
            var parts = c.Data.ParticipatingOperatorAgents;
            if (parts.ContainsKey(op.Id))
                throw new InvalidOperationException($"{op.Name} is already in chat {chatID}.");
            if (!S.SeesQueue(op, c.Queue))
                throw new InvalidOperationException($"{op.Name} may not join chats in queue {S.Queues[c.Queue].Name}.");
            parts.Add(op.Id, new ParticipatingOperatorAgentSharedData(op.Id, false, isCoach, parts.NextParticipantSequence, op.Name));
            var seg = S.Segment(c, isCoach ? ChatSegmentType.JoinChatAsCoach : ChatSegmentType.JoinChat,
                $"{op.Name} {(isCoach ? S.LangOf(c).Coach : S.LangOf(c).JoinChat)}", op, isCoach);
            S.SpoolChat(c, op);
            return seg;
        });

        ParticipatingOperatorAgentCollectionBase Participating(Chat c, Op op) => c.Data.ParticipatingOperatorAgents.ContainsKey(op.Id)
            ? c.Data.ParticipatingOperatorAgents : throw new InvalidOperationException($"{op.Name} is not in chat {c.Id}.");

        public ChatSegmentSharedData LeaveChat(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatRequestID) => Do(sid, op =>
        {
            var c = S.ActiveChat(chatRequestID);
            Participating(c, op);
            return S.Leave(c, op);
        });

        public ChatSegmentSharedData RequestChatTransfer(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, int recipientID) => Do(sid, op =>
        {
            var c = S.ActiveChat(chatID);
            Participating(c, op);
            var to = S.Logins.FirstOrDefault(l => l.Op.Id == recipientID)?.Op ?? throw new InvalidOperationException($"Operator {recipientID} is not logged in.");
            if (c.Data.State == ChatState.Transferring)
                throw new InvalidOperationException($"Chat {chatID} is already being transferred.");
            c.Data.State = ChatState.Transferring;
            c.Data.TransferInitiatorID = op.Id;
            c.Data.TransferRecipientID = to.Id;
            var seg = S.Segment(c, ChatSegmentType.TransferRequest, $"{op.Name} {S.LangOf(c).RequestTransfer} {to.Name}", op, true, to.Id);
            S.SpoolChat(c, op);
            return seg;
        });

        Chat Transferring(int chatID, Func<ChatSharedData, bool> mine)
        {
            var c = S.ActiveChat(chatID);
            return c.Data.State == ChatState.Transferring && mine(c.Data) ? c : throw new InvalidOperationException($"There is no such transfer request for chat {chatID}.");
        }

        ChatSegmentSharedData EndTransfer(Chat c, Op op, ChatSegmentType type, string text, int peer, bool priv)
        {
            c.Data.State = ChatState.Active;
            c.Data.TransferInitiatorID = -1;
            c.Data.TransferRecipientID = -1;
            var seg = S.Segment(c, type, text, op, priv, peer);
            S.SpoolChat(c, op);
            return seg;
        }

        public ChatSegmentSharedData AcceptTransfer(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID) => Do(sid, op =>
        {
            var c = Transferring(chatID, d => d.TransferRecipientID == op.Id);
            var from = S.FindOp(c.Data.TransferInitiatorID);
            var parts = c.Data.ParticipatingOperatorAgents;
            parts.Clear();
            parts.Add(op.Id, new ParticipatingOperatorAgentSharedData(op.Id, false, false, parts.NextParticipantSequence, op.Name));
            return EndTransfer(c, op, ChatSegmentType.TransferAccept, $"{from.Name} {S.LangOf(c).AcceptTransfer} {op.Name}", from.Id, false);
        });

        public ChatSegmentSharedData RejectTransfer(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID) => Do(sid, op =>
        {
            var c = Transferring(chatID, d => d.TransferRecipientID == op.Id);
            var from = S.FindOp(c.Data.TransferInitiatorID);
            return EndTransfer(c, op, ChatSegmentType.TransferReject, $"{op.Name} {S.LangOf(c).RejectTransfer} {from.Name}", from.Id, true);
        });

        public ChatSegmentSharedData WithdrawTransferRequest(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID) => Do(sid, op =>
        {
            var c = Transferring(chatID, d => d.TransferInitiatorID == op.Id);
            int to = c.Data.TransferRecipientID;
            return EndTransfer(c, op, ChatSegmentType.TransferRequestWithdraw, $"{op.Name} {S.LangOf(c).WithdrewTransfer} {c.Name}", to, true);
        });

        public ChatSegmentSharedData SendChatSegment(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, string segment, bool isPrivate) =>
            SendChatSegment(sid, websiteDataBaseID, browserID, sessionID, chatID, segment, isPrivate, null, SegmentTranslatedType.en);

        public ChatSegmentSharedData SendChatSegment(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, string segment, bool isPrivate,
            string translatedText, SegmentTranslatedType translatedTo) => Do(sid, op =>
        {
            var c = S.ActiveChat(chatID);
            if (!S.SeesQueue(op, c.Queue))
                throw new InvalidOperationException($"{op.Name} may not write in chat {chatID}.");
            var me = c.Data.ParticipatingOperatorAgents[op.Id];
            if (me != null)
                me.IsTyping = false;
            return S.Segment(c, ChatSegmentType.FromOperator, segment, op, isPrivate, -1, translatedText, translatedTo);
        });

        public ChatSegmentSharedData SendUrlSegment(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID,
            string cannedResponseName, string url, int push) => Do(sid, op =>
        {
            var c = S.ActiveChat(chatID);
            if (push == 2)   // ChatSS.TypeID.Data: a queue transfer
                return S.VisitorTransfers(c, url, op);
            var seg = S.Segment(c, push > 0 ? ChatSegmentType.Push : ChatSegmentType.Link, url, op);
            if (push > 0)
                S.AddPage(c.Session, url, c.Session.Pages.LastOrDefault()?.Data.Target);
            return seg;
        });

        public void SetOperatorTypingStatus(SecurityIdentifier sid, int websiteDataBaseID, Guid browserID, Guid sessionID, int chatID, bool isTyping) => Do(sid, op =>
        {
            var c = S.Chats.FirstOrDefault(x => x.Id == chatID && x.Data != null && !x.IsEnded);
            var me = c?.Data.ParticipatingOperatorAgents[op.Id];
            if (me == null || me.IsTyping == isTyping)
                return;
            me.IsTyping = isTyping;
            S.SpoolChat(c, op);
            if (isTyping && !me.IsCoach)
                S.Print($"[visitor {c.Session.Visitor.Number}] ({op.Name} is typing)");
        });

        // ---- visitors ----
        public void SetForcedPushURL(SecurityIdentifier sid, int websiteID, Guid browswerID, Guid sessionID, string Url) => Do(sid, op =>
        {
            var s = S.FindSession(sessionID);
            S.Print($"[visitor {s.Visitor.Number}] {op.Name} pushes the browser to {Url}");
            S.AddPage(s, Url, s.Pages.LastOrDefault()?.Data.Target);
        });

        public bool InviteSessionToChat(SecurityIdentifier sid, int websiteID, Guid browserID, Guid sessionID, int numPreviousInvites,
            out bool waitingForVisitorToGetLastInvite)
        {
            waitingForVisitorToGetLastInvite = false;
            return Do(sid, op =>
            {
                var s = S.FindSession(sessionID);
                if (s.Chat != null || s.Data.NumberOfPreviousChatInvites != numPreviousInvites)
                    return false;
                s.Data.InviteVisitorToChat(op.Id);
                S.SpoolSession(s, op);
                S.Print($"[visitor {s.Visitor.Number}] {op.Name} invites you to chat (accept: request {s.Visitor.Number} <queue> <name>; decline {s.Visitor.Number})");
                return true;
            });
        }

        public bool TextInviteSessionToChat(SecurityIdentifier sid, int websiteID, Guid browserID, Guid sessionID, int numPreviousInvites,
            out bool waitingForVisitorToGetLastInvite, string inviteText)
        {
            waitingForVisitorToGetLastInvite = false;
            return Do(sid, op =>
            {
                var s = S.FindSession(sessionID);
                if (s.Chat != null)
                    return false;
                S.Print($"[visitor {s.Visitor.Number}] text invitation from {op.Name}: {inviteText}");
                return true;
            });
        }

        void Ban(SecurityIdentifier sid, Guid browserID, bool ban) => Do(sid, op =>
        {
            var v = S.Visitors.FirstOrDefault(x => x.Data.BrowserID == browserID) ?? throw new InvalidOperationException("There is no such visitor.");
            int site = (v.Current ?? v.Sessions.Last()).Site;
            v.Data.IsBannedVisitor = ban;
            v.Data.BannedVisitorReleaseTime = ban ? DateTime.UtcNow.AddSeconds(S.Sites.First(w => w.DataBaseID == site).BannedVisitorTimeout) : DateTime.MinValue;
            S.Spool(v.Data, o => SightMaxState.SeesSite(o, site));
            S.Print($"[visitor {v.Number}] {(ban ? "banned" : "released from the ban")} by {op.Name}");
        });

        public void BanVisitor(SecurityIdentifier sid, Guid visitorBrowserId) => Ban(sid, visitorBrowserId, true);
        public void ReleaseVisitorBan(SecurityIdentifier sid, Guid visitorBrowserID) => Ban(sid, visitorBrowserID, false);

        public VisitorAgentSharedData GetMissingVisitor(Guid BrowserID, SecurityIdentifier sid) =>
            Do(sid, op => SightMaxState.Clone(S.Visitors.First(v => v.Data.BrowserID == BrowserID).Data));

        public PageSharedData[] GetMissingPageData(Guid sessionID, Guid VisitorID, SecurityIdentifier sid) =>
            Do(sid, op => S.FindSession(sessionID).Pages.Select(p => SightMaxState.Clone(p.Data)).ToArray());

        public void TranslateVisitorSegment(int chatID, DateTime stamp, SecurityIdentifier sid, string text, SegmentTranslatedType type) =>
            throw new NotSupportedException();

        // ---- canned responses ----
        CannedResponseSharedData OwnCanned(Op op, int id) =>
            op.Canned.FirstOrDefault(c => c.DatabaseID == id) ?? throw new InvalidOperationException($"{op.Name} has no canned response {id}.");

        static int Next(IEnumerable<int> sequences, bool highest) =>
            !sequences.Any() ? 0 : highest ? sequences.Max() + 1 : sequences.Min() - 1;

        public void ModifyCannedResponseTag(SecurityIdentifier sid, int ID, string Tag) => Do(sid, op =>
        {
            var own = op.Canned.FirstOrDefault(c => c.DatabaseID == ID);
            if (own != null)
            {
                own.crTag = Tag;
                return;
            }
            var acct = S.AccountCanned.FirstOrDefault(c => c.DatabaseID == ID) ?? throw new InvalidOperationException($"There is no canned response {ID}.");
            acct.crTag = Tag;
            S.Spool(acct, o => true, op);
        });

        public CannedResponseSharedData NewOperatorCannedResponse(SecurityIdentifier sid, string sName, string sText, bool isUrl) => Do(sid, op =>
        {
            var c = new CannedResponseSharedData(S.NextId++, true, sName, sText, false, isUrl,
                Next(op.Canned.Where(x => !x.IsShortcut).Select(x => x.ResponseSequence), true), null);
            op.Canned.Add(c);
            return SightMaxState.Clone(c);
        });

        public void DeleteOperatorCannedResponse(SecurityIdentifier sid, int responseDatabaseID, bool isShortcut) =>
            Do(sid, op => { op.Canned.Remove(OwnCanned(op, responseDatabaseID)); });

        public void ModifyOperatorCannedResponse(SecurityIdentifier sid, int responseDatabaseID, string newName, string newText, bool newIsUrl) => Do(sid, op =>
        {
            var c = OwnCanned(op, responseDatabaseID);
            c.Name = newName ?? c.Name;
            c.Text = newText ?? c.Text;
            c.IsUrl = newIsUrl;
        });

        public void ChangeOperatorCannedResponseShortcutStatus(SecurityIdentifier sid, int responseDatabaseID, bool isShortcut) => Do(sid, op =>
        {
            var c = OwnCanned(op, responseDatabaseID);
            c.ResponseSequence = Next(op.Canned.Where(x => x.IsShortcut == !isShortcut).Select(x => x.ResponseSequence), !isShortcut);
            c.IsShortcut = !isShortcut;
        });

        public void SwapOperatorCannedResponseSequences(SecurityIdentifier sid, int responseDatabaseID1, int responseDatabaseID2, bool isShortcut) => Do(sid, op =>
        {
            CannedResponseSharedData a = OwnCanned(op, responseDatabaseID1), b = OwnCanned(op, responseDatabaseID2);
            (a.ResponseSequence, b.ResponseSequence) = (b.ResponseSequence, a.ResponseSequence);
        });

        public void ChangeOperatorAccountCannedResponseShortcutStatus(SecurityIdentifier sid, int responseDatabaseID, bool isShortcut) => Do(sid, op =>
        {
            if (!S.AccountCanned.Any(c => c.DatabaseID == responseDatabaseID))
                throw new InvalidOperationException($"There is no account canned response {responseDatabaseID}.");
            if (isShortcut)
                op.AccountShortcuts.Remove(responseDatabaseID);
            else
                op.AccountShortcuts[responseDatabaseID] = Next(op.AccountShortcuts.Values, true);
        });

        public void SwapOperatorAccountCannedResponseSequences(SecurityIdentifier sid, int responseDatabaseID1, int responseDatabaseID2) => Do(sid, op =>
        {
            var d = op.AccountShortcuts;
            if (!d.ContainsKey(responseDatabaseID1) || !d.ContainsKey(responseDatabaseID2))
                throw new InvalidOperationException("Both canned responses must be shortcuts of the operator.");
            (d[responseDatabaseID1], d[responseDatabaseID2]) = (d[responseDatabaseID2], d[responseDatabaseID1]);
        });

        // ---- instant messages ----
        public IMSegmentSharedData SendIMSegment(SecurityIdentifier sid, int toOperatorID, IMSegmentAction action, string text) => Do(sid, op =>
        {
            var to = S.FindOp(toOperatorID) ?? throw new InvalidOperationException($"There is no operator {toOperatorID}.");
            var seg = new IMSegmentSharedData(to.Id, op.Id, action, text);
            S.IMs.Add(seg);
            S.Spool(seg, o => o == to);
            return seg;
        });

        public IMSegmentSharedDataCollection GetIMHistory(SecurityIdentifier sid, int firstOpID, int secondOpID, DateTime min, DateTime max) => Do(sid, op =>
        {
            var list = new IMSegmentSharedDataCollection();
            DateTime from = Utc(min), to = Utc(max);
            foreach (var m in S.IMs.Where(m => (m.FromOperatorID == firstOpID && m.ToOperatorID == secondOpID || m.FromOperatorID == secondOpID && m.ToOperatorID == firstOpID)
                && m.ServerTimestamp >= from && m.ServerTimestamp <= to))
                list.Add(m);
            return list;
        });

        static DateTime Utc(DateTime t) => t.Kind == DateTimeKind.Utc || t == DateTime.MinValue || t == DateTime.MaxValue ? t : t.ToUniversalTime();

        // ---- rules ----
        public RuleSharedData CreateNewRule(RuleLevel level, string name, string predicatevalue, string subjectcondition, RuleTrigger trigger, RuleAction action,
            bool triggerWhenNotLoggedIn, SecurityIdentifier sid, int levelID, int accountID, bool fireoncepersession, bool enabled) => Do(sid, op =>
        {
            RequireRuleAdmin(op);
            var r = new RuleSharedData(level, name, predicatevalue, subjectcondition, trigger, action, triggerWhenNotLoggedIn, levelID, S.Account.DataBaseID, fireoncepersession, enabled)
                { DatabaseID = S.NextId++, AlertOp = action == RuleAction.AlertOperator };
            S.Rules.Add(r);
            S.Spool(r, o => true, op);
            return SightMaxState.Clone(r);
        });

        public void ModifyRule(RuleSharedData data, SecurityIdentifier sid) => Do(sid, op =>
        {
            RequireRuleAdmin(op);
            int i = S.Rules.FindIndex(r => r.DatabaseID == data.DatabaseID);
            if (i < 0)
                throw new KeyNotFoundException($"There is no rule {data.DatabaseID}.");
            data.Triggered = false;
            data.AlertOp = data.Action == RuleAction.AlertOperator;
            S.Rules[i] = SightMaxState.Clone(data);
            S.Spool(data, o => true, op);
        });

        public void DeleteRule(int databaseID, SecurityIdentifier sid) => Do(sid, op =>
        {
            RequireRuleAdmin(op);
            if (S.Rules.RemoveAll(r => r.DatabaseID == databaseID) == 0)
                throw new KeyNotFoundException($"There is no rule {databaseID}.");
            S.Spool(new RuleSharedData { DatabaseID = databaseID, RuleName = "" }, o => true, op);
        });

        static void RequireRuleAdmin(Op op)
        {
            if (!op.IsAdmin && !op.Data.Permissions.WebsitePermissions.Values.Any(w => w.IsSiteAdmin))
                throw new InvalidOperationException($"{op.Name} may not change rules.");
        }
    }
}

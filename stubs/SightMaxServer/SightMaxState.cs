// Stands in for the SightMax chat server (not in this repository): the in-memory state of one account, seeded from
// SightMaxServer.xml, the simulated website visitors, and the per-login change logs that Sync hands out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Operator;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Website;

namespace SightMaxServer
{
    class Op
    {
        public OperatorAgentSharedData Data;
        public byte[] Password;
        public List<CannedResponseSharedData> Canned = new List<CannedResponseSharedData>();
        public Dictionary<int, int> AccountShortcuts = new Dictionary<int, int>();
        public int Id => Data.DataBaseID;
        public string Name => Data.Name;
        public bool IsAdmin => Data.Permissions.IsAccountAdmin;
    }

    class Login
    {
        public Op Op;
        public Guid Id;
        public DateTime LastSeen;
        public List<Entry> Log = new List<Entry>();
    }

    class Entry
    {
        public int Version;
        public object Item;
        public bool Barrier;
    }

    class Visitor
    {
        public int Number;
        public VisitorAgentSharedData Data;
        public List<Session> Sessions = new List<Session>();
        public Session Current => Sessions.LastOrDefault(s => !s.Data.IsTimedOut);
    }

    class Session
    {
        public Visitor Visitor;
        public VisitorAgentSessionSharedData Data;
        public int Site;
        public List<Page> Pages = new List<Page>();
        public Chat Chat;
        public HashSet<int> FiredRules = new HashSet<int>();
        public DateTime End => Data.IsTimedOut ? Data.EndTime : DateTime.UtcNow;
    }

    class Page
    {
        public PageSharedData Data;
        public DateTime At;
    }

    class Chat
    {
        public int Id, Queue, AcceptedBy = -1;
        public Session Session;
        public ChatRequestSharedData Request;
        public ChatSharedData Data;
        public List<ChatSegmentSharedData> Segments = new List<ChatSegmentSharedData>();
        public DateTime Requested, Accepted, Ended;
        public bool IsEnded, TimedOut;
        public int Site => Session.Site;
        public string Name => Request.Name;
    }

    public class SightMaxState
    {
        internal readonly object Lock = new object();
        internal AccountSharedData Account;
        internal List<WebsiteSharedData> Sites = new List<WebsiteSharedData>();
        internal Dictionary<int, CallQueueSharedData> Queues = new Dictionary<int, CallQueueSharedData>();
        internal List<Op> Ops = new List<Op>();
        internal List<CannedResponseSharedData> AccountCanned = new List<CannedResponseSharedData>();
        internal List<RuleSharedData> Rules = new List<RuleSharedData>();
        internal Dictionary<string, Survey> Surveys = new Dictionary<string, Survey>();
        internal List<Login> Logins = new List<Login>();
        internal Dictionary<Guid, string> EndedLogins = new Dictionary<Guid, string>();
        internal List<Visitor> Visitors = new List<Visitor>();
        internal List<Chat> Chats = new List<Chat>();
        internal List<IMSegmentSharedData> IMs = new List<IMSegmentSharedData>();
        internal int Version, NextChat = 1, NextId = 1000;
        internal readonly InternationalOp Lang = new InternationalOp();
        public event Action<string> Printed;
        public TextWriter Output = Console.Out;

        public SightMaxState(string dataFile)
        {
            Lang.Init("");
            var doc = XDocument.Load(dataFile).Root;
            var acct = doc.Element("Account");
            Account = new AccountSharedData(I(acct, "id"), (string)acct.Attribute("name"));
            foreach (var w in doc.Elements("Website"))
            {
                var site = new WebsiteSharedData(Account.DataBaseID, I(w, "id")) { Name = (string)w.Attribute("name") };
                Sites.Add(site);
                foreach (var q in w.Elements("CallQueue"))
                    Queues[I(q, "id")] = new CallQueueSharedData(site.DataBaseID, I(q, "id")) { Name = (string)q.Attribute("name"), ChatThrottle = (int?)q.Attribute("chatLimit") ?? -1 };
            }
            foreach (var c in doc.Elements("CannedResponse"))
                AccountCanned.Add(Canned(c, false, AccountCanned.Count));
            foreach (var o in doc.Elements("Operator"))
            {
                var op = new Op { Data = new OperatorAgentSharedData(Account.DataBaseID, I(o, "id")) { Name = (string)o.Attribute("name") } };
                op.Data.KnownSites = Queues.Values.Select(q => new KnownSite { QueueID = q.DataBaseID, QueueName = q.Name, SiteID = q.WebsiteDataBaseID, SiteName = Sites.First(s => s.DataBaseID == q.WebsiteDataBaseID).Name }).ToList();
                op.Password = Encryption.Encrypt((string)o.Attribute("password"));
                var perm = op.Data.Permissions;
                perm.IsAccountAdmin = B(o, "accountAdmin");
                foreach (var w in o.Elements("Website"))
                    perm.WebsitePermissions.Add(I(w, "id"), new WebsitePermission(I(w, "id"), B(w, "siteAdmin")));
                foreach (var site in Sites.Where(s => perm.IsAccountAdmin && !perm.WebsitePermissions.ContainsKey(s.DataBaseID)))
                    perm.WebsitePermissions.Add(site.DataBaseID, new WebsitePermission(site.DataBaseID, true));
                foreach (var q in Queues.Values.Where(q => IsSiteAdmin(op, q.WebsiteDataBaseID)))
                    perm.CallQueuePermissions[q.DataBaseID] = new CallQueuePermission(q.WebsiteDataBaseID, q.DataBaseID, true);
                foreach (var q in o.Elements("CallQueue"))
                    perm.CallQueuePermissions[I(q, "id")] = new CallQueuePermission(Queues[I(q, "id")].WebsiteDataBaseID, I(q, "id"), B(q, "signedIn"));
                foreach (var c in o.Elements("CannedResponse"))
                    op.Canned.Add(Canned(c, true, op.Canned.Count));
                foreach (var s in o.Elements("AccountShortcut"))
                    op.AccountShortcuts[I(s, "id")] = op.AccountShortcuts.Count;
                Ops.Add(op);
            }
            foreach (var r in doc.Elements("Rule"))
            {
                var action = E<RuleAction>(r, "action");
                Rules.Add(new RuleSharedData(E<RuleLevel>(r, "level"), (string)r.Attribute("name"), (string)r.Attribute("value"),
                    (string)r.Attribute("condition"), E<RuleTrigger>(r, "trigger"), action, false, I(r, "levelId"),
                    Account.DataBaseID, B(r, "fireOnce"), r.Attribute("enabled") == null || B(r, "enabled"))
                    { DatabaseID = I(r, "id"), AlertOp = action == RuleAction.AlertOperator });
            }
            foreach (var s in doc.Elements("Survey"))
            {
                var survey = new Survey(NextId++, E<SurveyType>(s, "type"), (string)s.Attribute("description"));
                foreach (var i in s.Elements("Item"))
                {
                    string label = (string)i.Attribute("label"), type = (string)i.Attribute("type");
                    int id = NextId++;
                    bool req = B(i, "required");
                    var items = survey.SurveyItems;
                    items.Add(type == "VisitorName" ? new SurveyItemVisitorName(items, id, label, "", req, label)
                        : type == "VisitorEmailAddress" ? new SurveyItemVisitorEmailAddress(items, id, label, "", req, label, true)
                        : type == "TextArea" ? new SurveyItemTextArea(items, id, label, "", req, label)
                        : (SurveyItemBase)new SurveyItemTextBox(items, id, label, "", req, label));
                }
                Surveys[SurveyKey(I(s, "website"), I(s, "queue"), survey.Type)] = survey;
            }
        }

        static int I(XElement e, string a) => (int)e.Attribute(a);
        static bool B(XElement e, string a) => (bool?)e.Attribute(a) ?? false;
        static T E<T>(XElement e, string a) => (T)Enum.Parse(typeof(T), (string)e.Attribute(a));
        static CannedResponseSharedData Canned(XElement c, bool op, int sequence) =>
            new CannedResponseSharedData(I(c, "id"), op, (string)c.Attribute("name"), (string)c.Attribute("text"), B(c, "shortcut"), B(c, "url"), sequence, null);
        internal static string SurveyKey(int site, int queue, SurveyType type) => site + "/" + queue + "/" + type;

        internal static T Clone<T>(T o)
        {
            var s = new DataContractSerializer(o.GetType());
            using (var m = new MemoryStream())
            {
                s.WriteObject(m, o);
                m.Position = 0;
                return (T)s.ReadObject(m);
            }
        }

        internal void Print(string line)
        {
            Output?.WriteLine(line);
            Printed?.Invoke(line);
        }

        // ---- who sees what ----
        internal static bool IsSiteAdmin(Op op, int site) => op.IsAdmin || (op.Data.Permissions.WebsitePermissions[site]?.IsSiteAdmin ?? false);
        internal static bool SeesSite(Op op, int site) => op.IsAdmin || op.Data.Permissions.WebsitePermissions.ContainsKey(site);
        internal bool SeesQueue(Op op, int queue) => IsSiteAdmin(op, Queues[queue].WebsiteDataBaseID) || op.Data.Permissions.CallQueuePermissions.Contains(queue);
        internal Op FindOp(int id) => Ops.FirstOrDefault(o => o.Id == id);
        internal string SiteName(int id) => Sites.First(s => s.DataBaseID == id).Name;
        internal static string Name(OperatorAgentAvailability a) => new[] { "Online", "BackIn5", "OutForLunch", "Away", "Offline" }[(int)a];

        // ---- change logs ----
        internal void Spool(object item, Func<Op, bool> to, Op except = null, bool barrier = false)
        {
            var entry = new Entry { Version = ++Version, Item = Clone(item), Barrier = barrier };
            foreach (var l in Logins.Where(l => l.Op != except && to(l.Op)))
                l.Log.Add(entry);
        }

        internal void SpoolSession(Session s, Op except = null, bool barrier = false)
        {
            s.Data.TicksSinceStart = (DateTime.UtcNow - s.Data.StartTime).Ticks;
            Spool(s.Data, o => SeesSite(o, s.Site), except, barrier);
        }

        internal void SpoolChat(Chat c, Op except) => Spool(c.Data, o => SeesQueue(o, c.Queue), except);

        internal void SpoolRequest(Chat c)
        {
            c.Request.PrepareEnqueue();
            Spool(c.Request, o => SeesQueue(o, c.Queue));
        }

        // A session that ends opens a new spool: the console applies sessions before requests and chats, so the
        // ends of its chat must reach the console before the session disappears.
        internal SyncDataSpool Take(Login l, int version)
        {
            l.Log.RemoveAll(e => e.Version <= version);
            if (l.Log.Count == 0)
                return null;
            var spool = new SyncDataSpool();
            foreach (var e in l.Log)
            {
                if (e.Barrier && spool.Version != 0)
                    break;
                Add(spool, e.Item);
                spool.Version = e.Version;
            }
            return spool;
        }

        static void Add(SyncDataSpool sp, object o)
        {
            switch (o)
            {
                case AccountSharedData a: sp.Accounts.Enqueue(a); break;
                case WebsiteSharedData w: sp.Websites.Enqueue(w); break;
                case CallQueueSharedData q: sp.CallQueues.Enqueue(q); break;
                case OperatorAgentSharedData op: sp.OperatorAgents.Enqueue(op); break;
                case OperatorAgentAvailabilityChangedSharedData a: sp.OperatorAvailabilityChanges.Enqueue(a); break;
                case VisitorAgentSharedData v: sp.VisitorAgents.Enqueue(v); break;
                case VisitorAgentSessionSharedData s: sp.VisitorAgentsSessions.Enqueue(s); break;
                case PageSharedData p: sp.VisitorAgentPages.Add(p); break;
                case ChatRequestSharedData r: sp.ChatRequests.Add(r); break;
                case ChatSharedData c: sp.Chats.Enqueue(c); break;
                case ChatSegmentSharedData s: sp.ChatSegments.Enqueue(s); break;
                case CannedResponseSharedData c: sp.AccountCannedResponses.Enqueue(c); break;
                case IMSegmentSharedData m: sp.IMSegments.Enqueue(m); break;
                case RuleSharedData r: sp.Rules.Enqueue(r); break;
            }
        }

        internal SyncDataSpool InitialSpool(Op me)
        {
            var sp = new SyncDataSpool { Version = Version };
            var now = DateTime.UtcNow;
            sp.Accounts.Enqueue(Clone(Account));
            Sites.ForEach(s => sp.Websites.Enqueue(Clone(s)));
            foreach (var q in Queues.Values)
                sp.CallQueues.Enqueue(Clone(q));
            Ops.ForEach(o => sp.OperatorAgents.Enqueue(Clone(o.Data)));
            foreach (var v in Visitors.Where(v => v.Current != null))
            {
                var sessions = v.Sessions.Where(s => !s.Data.IsTimedOut && SeesSite(me, s.Site)).ToList();
                if (sessions.Count > 0)
                    sp.VisitorAgents.Enqueue(Clone(v.Data));
                foreach (var s in sessions)
                {
                    s.Data.TicksSinceStart = (now - s.Data.StartTime).Ticks;
                    sp.VisitorAgentsSessions.Enqueue(Clone(s.Data));
                    foreach (var p in s.Pages)
                    {
                        var page = Clone(p.Data);
                        page.TicksSinceLastWebActivity = (now - p.At).Ticks;
                        sp.VisitorAgentPages.Add(page);
                    }
                    var c = s.Chat;
                    if (c == null || !SeesQueue(me, c.Queue))
                        continue;
                    if (c.Data == null)
                    {
                        c.Request.PrepareEnqueue();
                        sp.ChatRequests.Add(Clone(c.Request));
                        continue;
                    }
                    sp.Chats.Enqueue(Clone(c.Data));
                    c.Segments.ForEach(g => sp.ChatSegments.Enqueue(g));
                }
            }
            Rules.ForEach(r => sp.Rules.Enqueue(Clone(r)));
            return sp;
        }

        internal void EndLogin(Login l, string reason, bool offline)
        {
            Logins.Remove(l);
            EndedLogins[l.Id] = reason;
            if (!offline || Logins.Any(x => x.Op == l.Op))
                return;
            foreach (var c in Chats.Where(c => c.Data != null && !c.IsEnded && c.Data.ParticipatingOperatorAgents.ContainsKey(l.Op.Id)).ToList())
                Leave(c, l.Op);
            l.Op.Data.Availability = OperatorAgentAvailability.Offline;
            Spool(new OperatorAgentAvailabilityChangedSharedData(l.Op.Id, OperatorAgentAvailability.Offline), o => true, l.Op);
            UpdateQueueStates();
            Print($"operator {l.Op.Name}: {reason}");
        }

        internal void ExpireLogins(TimeSpan timeout)
        {
            lock (Lock)
                foreach (var l in Logins.Where(l => DateTime.UtcNow - l.LastSeen > timeout).ToList())
                    EndLogin(l, $"logged out: no contact for {timeout.TotalSeconds} s", true);
        }

        // A queue is Online while an Online operator who may take it is signed in to it.
        internal void UpdateQueueStates()
        {
            foreach (var q in Queues.Values)
            {
                bool online = Logins.Any(l => l.Op.Data.Availability == OperatorAgentAvailability.Online
                    && (l.Op.Data.Permissions.CallQueuePermissions[q.DataBaseID]?.IsSignedIn ?? false));
                var state = online ? CallQueueState.Online : CallQueueState.Away;
                if (q.State == state)
                    continue;
                q.State = state;
                Spool(q, o => true);
            }
        }

        // ---- chats ----
        internal Chat ActiveChat(int id) =>
            Chats.FirstOrDefault(c => c.Id == id && c.Data != null && !c.IsEnded) ?? throw new InvalidOperationException($"Chat {id} is not an active chat.");

        internal InternationalOp LangOf(Chat c) => c.Data?.InternationalOperator?.JoinChat != null ? c.Data.InternationalOperator : Lang;

        internal ChatSegmentSharedData Segment(Chat c, ChatSegmentType type, string text, Op from, bool priv = false, int peer = -1,
            string translated = null, SegmentTranslatedType language = SegmentTranslatedType.en)
        {
            var s = new ChatSegmentSharedData(c.Id, false, text, priv, type, from?.Id ?? -1, peer, -1, DateTime.UtcNow);
            if (translated != null)
            {
                s.TranslatedText = translated;
                s.Translated = language;
            }
            c.Segments.Add(s);
            Spool(s, o => SeesQueue(o, c.Queue), from);
            if (priv || type == ChatSegmentType.FromVisitor)
                return s;
            string shown = string.IsNullOrEmpty(translated) ? text : translated;
            Print($"[visitor {c.Session.Visitor.Number}] " + (type == ChatSegmentType.FromOperator ? $"{from.Name}: {shown}"
                : type == ChatSegmentType.Link ? $"link from {from.Name}: {shown}"
                : type == ChatSegmentType.Push ? $"{from.Name} pushes the page {shown}" : "* " + shown));
            return s;
        }

        internal void EndChat(Chat c, ChatSegmentType? type, string text, Op by)
        {
            if (c.Data == null)
            {
                c.Request.Ended = true;
                SpoolRequest(c);
            }
            else
            {
                if (type != null)
                    Segment(c, type.Value, text, by);
                c.Data.State = ChatState.Ended;
                c.Data.EndTime = DateTime.UtcNow;
                c.Data.IsVisitorTyping = false;
                c.Data.ParticipatingOperatorAgents.Clear();   // its operators become former participants
                SpoolChat(c, by);
                if (by != null)
                    Print($"[visitor {c.Session.Visitor.Number}] * {LangOf(c).NoopEndedChat}");
            }
            c.IsEnded = true;
            c.Ended = DateTime.UtcNow;
            c.Session.Chat = null;
            c.Session.Data.EndedRuntimedChatIDs.Add(c.Id);
            FireRules(c.Session, RuleTrigger.VisitorEndsChat);
        }

        internal ChatSegmentSharedData Leave(Chat c, Op op)
        {
            c.Data.ParticipatingOperatorAgents.Remove(op.Id);
            var seg = Segment(c, ChatSegmentType.OperatorLeftChat, $"{op.Name} {LangOf(c).LeftChat}", op);
            if (c.Data.ParticipatingOperatorAgents.HasNonCoachParticipants)
                SpoolChat(c, op);
            else
                EndChat(c, null, null, op);
            return seg;
        }

        // ---- rules ----
        internal void FireRules(Session s, RuleTrigger trigger, string subject = null)
        {
            foreach (var r in Rules.Where(r => r.Enabled && r.Trigger == trigger).ToList())
            {
                if (r.Level == RuleLevel.Site && r.LevelID != s.Site || r.Level == RuleLevel.Queue && r.LevelID != s.Data.QueueID)
                    continue;
                string cond = r.SubjectTriggerCondition ?? "";
                if (trigger == RuleTrigger.NumberOfPagesVisited ? !(int.TryParse(cond, out int n) && s.Pages.Count == n)
                    : cond != "" && (subject ?? "").IndexOf(cond, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                if (r.FireOncePerSession && !s.FiredRules.Add(r.DatabaseID))
                    continue;
                var fired = Clone(r);
                fired.Triggered = true;
                fired.SessionID = s.Data.SessionID;
                fired.AlertOp = r.Action == RuleAction.AlertOperator;
                Spool(fired, o => SeesSite(o, s.Site));
                Print($"[visitor {s.Visitor.Number}] rule '{r.RuleName}' fires: {r.Action} {r.PredicateActionValue}");
            }
        }

        // ---- simulated visitors (console commands and tests) ----
        internal Visitor FindVisitor(int number) =>
            Visitors.FirstOrDefault(v => v.Number == number && v.Current != null) ?? throw new ArgumentException($"There is no visitor {number} on the sites.");
        internal Session FindSession(Guid id) => Visitors.SelectMany(v => v.Sessions).FirstOrDefault(s => s.Data.SessionID == id && !s.Data.IsTimedOut)
            ?? throw new InvalidOperationException("The visitor's session has ended.");

        internal int VisitorArrives(int site, string ip, string browser, string page, string referrer)
        {
            if (!Sites.Any(s => s.DataBaseID == site))
                throw new ArgumentException($"There is no website {site}.");
            int number = Visitors.Count + 1;
            ip = ip ?? "10.0.0." + number;
            browser = browser ?? "Firefox";
            var caps = new BrowserCapabilities(false, false, browser, true, false, "Linux", $"Mozilla/5.0 (X11; Linux x86_64) {browser}");
            var v = new Visitor { Number = number, Data = new VisitorAgentSharedData(Guid.NewGuid(), ip, caps) { ScreenResolution = "1920x1080" } };
            var s = new Session { Visitor = v, Site = site, Data = new VisitorAgentSessionSharedData(v.Data.BrowserID, Guid.NewGuid(), site, -1) { DataBaseID = NextId++ } };
            v.Sessions.Add(s);
            Visitors.Add(v);
            Spool(v.Data, o => SeesSite(o, site));
            SpoolSession(s);
            Print($"visitor {number} arrives on {SiteName(site)} from {ip} ({browser})");
            FireRules(s, RuleTrigger.VisitorEntersSite);
            FireRules(s, RuleTrigger.VisitorBrowser, browser);
            if (!string.IsNullOrEmpty(referrer))
                FireRules(s, RuleTrigger.VisitorReferrerContains, referrer);
            AddPage(s, page ?? "/", referrer);
            return number;
        }

        internal void AddPage(Session s, string url, string referrer)
        {
            int q = url.IndexOf('?');
            string target = q < 0 ? url : url.Substring(0, q), query = q < 0 ? "" : url.Substring(q + 1);
            if (!target.Contains("://")) target = "http://" + Sites.First(w => w.DataBaseID == s.Site).Name + (target.StartsWith("/") ? "" : "/") + target;
            var page = new PageSharedData(s.Visitor.Data.BrowserID, s.Data.SessionID, target, target, referrer ?? "", query);
            s.Pages.Add(new Page { Data = page, At = DateTime.UtcNow });
            Spool(page, o => SeesSite(o, s.Site));
            Print($"visitor {s.Visitor.Number} views {url}");
            FireRules(s, RuleTrigger.VisitorEntersPageAddress, url);
            FireRules(s, RuleTrigger.QueryStringContains, query);
            FireRules(s, RuleTrigger.NumberOfPagesVisited);
        }

        internal void VisitorMovesTo(int visitor, string page)
        {
            var s = FindVisitor(visitor).Current;
            FireRules(s, RuleTrigger.VisitorChangesPage, page);
            AddPage(s, page, s.Pages.LastOrDefault()?.Data.Target);
        }

        internal int VisitorRequestsChat(int visitor, int queue, string name, bool skipSurvey = false)
        {
            var v = FindVisitor(visitor);
            var s = v.Current;
            if (!Queues.TryGetValue(queue, out var cq) || cq.WebsiteDataBaseID != s.Site)
                throw new ArgumentException($"Queue {queue} is not a queue of {SiteName(s.Site)}.");
            if (s.Chat != null)
                throw new InvalidOperationException($"Visitor {visitor} already has chat {s.Chat.Id}.");
            if (v.Data.IsBannedVisitor)
                throw new InvalidOperationException($"Visitor {visitor} is banned until {v.Data.BannedVisitorReleaseTime:u}.");
            var type = ChatType.VisitorInitiated;
            if (s.Data.InviteStatus == VisitorAgentSessionSharedData.ChatInviteStatus.Invited)
            {
                type = ChatType.OperatorInvited;
                s.Data.InviteAccepted();
            }
            s.Data.QueueID = queue;
            SpoolSession(s);
            Survey survey = null;
            if (!skipSurvey && Surveys.TryGetValue(SurveyKey(s.Site, queue, SurveyType.PreChat), out var pre))
            {
                survey = pre.CreateCopyOfSurvey();
                foreach (var item in survey.SurveyItems.OfType<SurveyItemVisitorName>())
                    item.Value = name;
            }
            var c = new Chat { Id = NextChat++, Session = s, Queue = queue, Requested = DateTime.UtcNow };
            c.Request = new ChatRequestSharedData(c.Id, queue, v.Data.BrowserID, s.Data.SessionID, type, name, survey);
            Chats.Add(c);
            s.Chat = c;
            SpoolRequest(c);
            bool staffed = cq.State == CallQueueState.Online;
            Print($"visitor {visitor} requests chat {c.Id} in {cq.Name} as '{c.Name}'" + (staffed ? "" : " (nobody is signed in to it)"));
            FireRules(s, RuleTrigger.VisitorStartsChat);
            return c.Id;
        }

        internal void VisitorSays(int visitor, string text)
        {
            var s = FindVisitor(visitor).Current;
            var c = s.Chat;
            if (c?.Data == null)
                throw new InvalidOperationException(c == null ? $"Visitor {visitor} has no chat." : $"Chat {c.Id} is not accepted yet.");
            c.Data.IsVisitorTyping = false;
            Segment(c, ChatSegmentType.FromVisitor, text, null);
            FireRules(s, RuleTrigger.VisitorChatSegmentContains, text);
        }

        // What the visitor's chat window does with a queue transfer (accountID=…&siteID=…&queueID=…[&skipSurvey=yes&ChatName=…]):
        // the chat with the operator ends and the visitor requests a chat in that queue.
        internal ChatSegmentSharedData VisitorTransfers(Chat c, string query, Op op)
        {
            var p = query.Split('&').Select(x => x.Split(new[] { '=' }, 2)).ToDictionary(x => x[0], x => x.Length > 1 ? Uri.UnescapeDataString(x[1]) : "");
            int visitor = c.Session.Visitor.Number, queue = int.Parse(p["queueID"]);
            if (!Queues.TryGetValue(queue, out var q) || q.WebsiteDataBaseID != c.Site)
                throw new InvalidOperationException($"Queue {queue} is not a queue of {SiteName(c.Site)}.");
            var seg = Segment(c, ChatSegmentType.QueueTransfer, query, op);
            VisitorEndsChat(visitor);
            VisitorRequestsChat(visitor, queue, p.TryGetValue("ChatName", out var name) ? name : c.Name, p.ContainsKey("skipSurvey"));
            return seg;
        }

        internal void VisitorEndsChat(int visitor)
        {
            var c = FindVisitor(visitor).Current.Chat ?? throw new InvalidOperationException($"Visitor {visitor} has no chat.");
            EndChat(c, ChatSegmentType.VisitorEndedChat, $"{c.Name} {LangOf(c).EndChat}", null);
            Print($"visitor {visitor} ends chat {c.Id}");
        }

        internal void VisitorDeclinesInvite(int visitor)
        {
            var s = FindVisitor(visitor).Current;
            if (s.Data.InviteStatus != VisitorAgentSessionSharedData.ChatInviteStatus.Invited)
                throw new InvalidOperationException($"Visitor {visitor} has no invitation.");
            s.Data.InviteDeclined();
            SpoolSession(s);
            Print($"visitor {visitor} declines the invitation");
            FireRules(s, RuleTrigger.VisitorDeclinesInvite);
        }

        internal void VisitorLeaves(int visitor)
        {
            var v = FindVisitor(visitor);
            foreach (var s in v.Sessions.Where(s => !s.Data.IsTimedOut))
            {
                if (s.Chat != null)
                {
                    var c = s.Chat;
                    c.TimedOut = true;
                    EndChat(c, ChatSegmentType.SystemTimedOutChat, $"{c.Name} left the website; the chat timed out.", null);
                }
                s.Data.IsTimedOut = true;
                SpoolSession(s, barrier: true);
            }
            Print($"visitor {visitor} leaves");
        }
    }
}

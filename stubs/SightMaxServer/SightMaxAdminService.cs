// Stands in for the SightMax chat server (not in this repository): chat history (the select string of the console's
// chat history dialog is applied to the chats this server holds), surveys, and the account administrator's reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Reports;
using FenvaLio.SightMax.Website;

namespace SightMaxServer
{
    public partial class SightMaxService
    {
        // ---- history ----
        static readonly Regex Quoted = new Regex("'((?:[^']|'')*)'");
        static readonly Regex Condition = new Regex(@"^\s*(\w+)\s*(>=|<=|<>|=|>|<|LIKE\b|IN\b)\s*(.*?)\s*$", RegexOptions.IgnoreCase);

        static object Field(Chat c, string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "id": return c.Id;
                case "sessionid": return c.Session.Data.DataBaseID;
                case "starttime": return c.Requested;
                case "endtime": return c.Ended;
                case "chatname": return c.Name;
                case "websiteid": return c.Site;
                case "callqueueid": return c.Queue;
                case "acceptingoperatorid": return c.AcceptedBy;
                case "chattype": return (int)c.Request.Type;
                case "prechatsurveyskipped": return c.Request.PreChatSurvey == null;
                case "timedout": return c.TimedOut;
                case "transferactivity": return c.Segments.Any(s => s.ChatSegmentType == ChatSegmentType.TransferRequest);
                case "joinactivity": return c.Segments.Any(s => s.ChatSegmentType == ChatSegmentType.JoinChat || s.ChatSegmentType == ChatSegmentType.JoinChatAsCoach);
                case "hasvisitorsegments": return c.Segments.Any(s => s.ChatSegmentType == ChatSegmentType.FromVisitor);
                case "accepted": return c.Data != null;
                default: throw new ArgumentException($"Unknown column {name} in the chat select.");
            }
        }

        static bool Matches(Chat c, string column, string op, string value)
        {
            object field = Field(c, column);
            op = op.ToUpperInvariant();
            if (op == "IN")
                return value.Trim('(', ')').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Any(v => Matches(c, column, "=", v));
            if (op == "LIKE")
                return Regex.IsMatch((string)field, "^" + Regex.Escape(value).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            int cmp;
            if (field is DateTime time)
                cmp = time.CompareTo(ParseUtc(value));
            else if (field is string text)
                cmp = string.Compare(text, value, StringComparison.OrdinalIgnoreCase);
            else
                cmp = (field is bool b ? (b ? 1 : 0) : (int)field).CompareTo(int.Parse(value, CultureInfo.InvariantCulture));
            return op == "=" ? cmp == 0 : op == "<>" ? cmp != 0 : op == ">=" ? cmp >= 0 : op == "<=" ? cmp <= 0 : op == ">" ? cmp > 0 : cmp < 0;
        }

        // The console writes the UTC times as "yyyy-MM-ddTHH:mm:ss".
        static DateTime ParseUtc(string value)
        {
            var styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, styles, out var t) ? t : DateTime.Parse(value, CultureInfo.CurrentCulture, styles);
        }

        // The console sends "SET NOCOUNT ON SELECT TOP n <columns> FROM tblChats WHERE a AND b ... ORDER BY ID".
        internal static List<Chat> Select(IEnumerable<Chat> chats, string select, out int left)
        {
            var top = Regex.Match(select ?? "", @"\bTOP\s+(\d+)", RegexOptions.IgnoreCase);
            var where = Regex.Match(select ?? "", @"\bWHERE\b(.*?)(\bORDER\s+BY\b.*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var strings = new List<string>();
            string conditions = Quoted.Replace(where.Success ? where.Groups[1].Value : "", m =>
            {
                strings.Add(m.Groups[1].Value.Replace("''", "'"));
                return "\u0001" + (strings.Count - 1) + "\u0001";
            });
            var tests = new List<Func<Chat, bool>>();
            // Only conditions joined by AND are split out here, each read as one column, one
            // operator and one value. OR, NOT and parentheses are not evaluated as SQL Server
            // would evaluate the statement: such a condition either fails to parse or is compared
            // as one long value.
            foreach (var part in Regex.Split(conditions, @"\s+AND\s+", RegexOptions.IgnoreCase).Where(p => p.Trim() != ""))
            {
                var m = Condition.Match(part);
                if (!m.Success)
                    throw new ArgumentException($"Cannot read the condition '{part.Trim()}'.");
                string value = Regex.Replace(m.Groups[3].Value, "\u0001(\\d+)\u0001", q => strings[int.Parse(q.Groups[1].Value)]);
                tests.Add(c => Matches(c, m.Groups[1].Value, m.Groups[2].Value, value));
            }
            // The result is always ordered by Id, whatever the ORDER BY clause says, where SQL
            // Server would follow that clause.
            var all = chats.Where(c => tests.All(t => t(c))).OrderBy(c => c.Id).ToList();
            int n = top.Success ? int.Parse(top.Groups[1].Value) : all.Count;
            left = Math.Max(0, all.Count - n);
            return all.Take(n).ToList();
        }

        IEnumerable<Chat> History(Op op) => S.Chats.Where(c => c.IsEnded && S.SeesQueue(op, c.Queue));

        public ChatSummarySharedDataCollection GetEndedChatSummaries(SecurityIdentifier sid, string selectStatement, out int chatsLeft, int tSiteID, int tQueueID, int tOpID)
        {
            int left = 0;
            var result = Do(sid, op =>
            {
                var chats = History(op).Where(c => (tSiteID == -1 || c.Site == tSiteID) && (tQueueID == -1 || c.Queue == tQueueID) && (tOpID == -1 || c.AcceptedBy == tOpID));
                var list = new ChatSummarySharedDataCollection();
                foreach (var c in Select(chats, selectStatement, out left))
                    list.Add(new ChatSummarySharedData(c.Id, c.Session.Data.DataBaseID, c.Requested, c.Ended, c.Name, c.Site, c.Queue, c.AcceptedBy, c.Request.Type,
                        (bool)Field(c, "PreChatSurveySkipped"), c.TimedOut, (bool)Field(c, "TransferActivity"), (bool)Field(c, "JoinActivity"), (bool)Field(c, "HasVisitorSegments")));
                return list;
            });
            chatsLeft = left;
            return result;
        }

        static HistoricalChatSharedData Historical(Chat c)
        {
            var segments = new ChatSegmentSharedDataCollection();
            c.Segments.ForEach(segments.Add);
            var v = c.Session.Visitor.Data;
            return new HistoricalChatSharedData(c.Id, c.AcceptedBy, c.Requested, c.Ended, c.Request.Type, c.Name, c.Site, c.Queue,
                c.Session.Data.DataBaseID, v.HostName, v.IPAddress, segments, c.Request.PreChatSurvey, null);
        }

        public HistoricalChatSharedData GetHistoricalChat(SecurityIdentifier sid, int chatID, bool isPersisted) =>
            Do(sid, op => Historical(History(op).FirstOrDefault(c => c.Id == chatID) ?? throw new InvalidOperationException($"There is no ended chat {chatID}.")));

        public void GetChatHistory(SecurityIdentifier SID, List<int> runtimeChatIDsBeforeILoggedIn, int[] persistedChatIDs,
            out HistoricalChatSharedDataCollection visitorsPersistedChats, out HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn)
        {
            HistoricalChatSharedDataCollection persisted = new HistoricalChatSharedDataCollection(), runtime = new HistoricalChatSharedDataCollection();
            Do(SID, op =>
            {
                foreach (var c in History(op))
                {
                    if (persistedChatIDs?.Contains(c.Id) == true)
                        persisted.Add(Historical(c));
                    if (runtimeChatIDsBeforeILoggedIn?.Contains(c.Id) == true)
                        runtime.Add(Historical(c));
                }
            });
            visitorsPersistedChats = persisted;
            sessionsRuntimeEndedChatsBeforeILoggedIn = runtime;
        }

        public void DeleteChats(SecurityIdentifier sid, int[] chatIDs) => Do(sid, op =>
        {
            var chats = History(op).Where(c => chatIDs.Contains(c.Id)).ToList();
            if (chats.Any(c => !SightMaxState.IsSiteAdmin(op, c.Site)))
                throw new InvalidOperationException($"{op.Name} may not delete these chats.");
            S.Chats.RemoveAll(chats.Contains);
            S.Print($"operator {op.Name} deletes chats {string.Join(", ", chats.Select(c => c.Id))}");
        });

        // ---- surveys ----
        void RequireSiteAdmin(Op op, int site)
        {
            if (!SightMaxState.IsSiteAdmin(op, site))
                throw new InvalidOperationException($"{op.Name} is not an administrator of website {site}.");
        }

        public Survey GetSurvey(SecurityIdentifier SID, int websiteID, int callQueueID, SurveyType type) => Do(SID, op =>
        {
            RequireSiteAdmin(op, websiteID);
            return S.Surveys.TryGetValue(SightMaxState.SurveyKey(websiteID, callQueueID, type), out var s) ? s.CreateCopyOfSurvey() : new Survey(-1, type, "");
        });

        public bool ReplaceSurvey(SecurityIdentifier SID, int websiteID, int callQueueID, Survey survey, bool deleteOldSurveyIfPossible, out int newSurveyID)
        {
            int id = 0;
            bool done = Do(SID, op =>
            {
                RequireSiteAdmin(op, websiteID);
                var copy = survey.CreateCopyOfSurvey();
                copy.DatabaseID = id = S.NextId++;
                string key = SightMaxState.SurveyKey(websiteID, callQueueID, survey.Type);
                // the old survey is deleted when asked, unless chats hold visitors' answers to it; else it is kept
                bool deleted = deleteOldSurveyIfPossible && S.Surveys.TryGetValue(key, out var old) && !S.Chats.Any(c => c.Request.PreChatSurvey?.DatabaseID == old.DatabaseID);
                S.Surveys[key] = copy;
                S.Print($"operator {op.Name} replaces the {survey.Type} survey of queue {callQueueID}; the old one is {(deleted ? "deleted" : "kept")}");
                return deleted;
            });
            newSurveyID = id;
            return done;
        }

        public void SetPreviewSurvey(SecurityIdentifier sid, int websiteDataBaseID, int callQueueDataBaseID, Survey survey) => Do(sid, op =>
        {
            RequireSiteAdmin(op, websiteDataBaseID);
            var type = survey.Type == SurveyType.PreChat ? SurveyType.PreChatPreview : survey.Type == SurveyType.PostChat ? SurveyType.PostChatPreview
                : survey.Type == SurveyType.Offline ? SurveyType.OfflinePreview : survey.Type;
            S.Surveys[SightMaxState.SurveyKey(websiteDataBaseID, callQueueDataBaseID, type)] = survey.CreateCopyOfSurvey();
        });

        // ---- reports (account administrators only) ----
        T Report<T>(SecurityIdentifier sid, DateTime start, DateTime end, int site, Func<Func<DateTime, bool>, Func<int, bool>, T> build) => Do(sid, op =>
        {
            if (!op.IsAdmin)
                throw new InvalidOperationException("Only an account administrator can run reports.");
            DateTime from = Utc(start), to = Utc(end);
            return build(t => t >= from && t <= to, id => site == -1 || id == site);
        });

        string OpName(int id) => S.FindOp(id)?.Name ?? "";

        public OperatorActivityReportSharedDataCollection GetOperatorActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDataBaseID, int websiteID) =>
            Report(SID, startTime, endTime, websiteID, (inTime, onSite) =>
            {
                var report = new OperatorActivityReportSharedDataCollection();
                var chats = S.Chats.Where(c => c.Data != null && inTime(c.Requested) && onSite(c.Site)).ToList();
                foreach (var op in S.Ops)
                {
                    var mine = chats.Where(c => c.AcceptedBy == op.Id).ToList();
                    report.Add(new OperatorActivityReportSharedData(op.Id, op.Name, report)
                    {
                        AcceptedChats = mine.Count(c => c.Request.Type == ChatType.VisitorInitiated),
                        InvitedChats = mine.Count(c => c.Request.Type != ChatType.VisitorInitiated),
                        IMsInitiated = S.IMs.Count(m => m.FromOperatorID == op.Id && m.ActionType == FenvaLio.SightMax.Agent.Operator.IM.IMSegmentAction.Initiate && inTime(m.ServerTimestamp)),
                        PercentageChats = chats.Count == 0 ? 0 : 100.0 * mine.Count / chats.Count,
                    });
                }
                return report;
            });

        IEnumerable<Session> SessionsIn(Func<DateTime, bool> inTime, Func<int, bool> onSite) =>
            S.Visitors.SelectMany(v => v.Sessions).Where(s => inTime(s.Data.StartTime) && onSite(s.Site));

        public VisitorActivityReportSharedDataCollection GetVisitorActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDataBaseID, int websiteID) =>
            Report(SID, startTime, endTime, websiteID, (inTime, onSite) =>
            {
                var report = new VisitorActivityReportSharedDataCollection();
                foreach (var g in SessionsIn(inTime, onSite).GroupBy(s => s.Visitor))
                {
                    var time = TimeSpan.FromTicks(g.Sum(s => (s.End - s.Data.StartTime).Ticks));
                    report.Add(new VisitorActivityReportSharedData(g.Key.Number, g.Key.Data.HostName, report)
                    {
                        WebsiteID = g.First().Site,
                        WebsiteName = S.SiteName(g.First().Site),
                        IpAddress = g.Key.Data.IPAddress,
                        TotalSessions = g.Count(),
                        PagesVisited = g.Sum(s => s.Pages.Count),
                        TotalChats = S.Chats.Count(c => c.Data != null && g.Contains(c.Session)),
                        TotalTimeOnSite = time,
                        AvgTimeOnSite = TimeSpan.FromTicks(time.Ticks / g.Count()),
                    });
                }
                return report;
            });

        public WebsiteActivityReportSharedDataCollection GetWebsiteActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDatabaseID, int websiteID) =>
            Report(SID, startTime, endTime, websiteID, (inTime, onSite) =>
            {
                var report = new WebsiteActivityReportSharedDataCollection();
                double days = Math.Max(1, Math.Ceiling((Utc(endTime) - Utc(startTime)).TotalDays));
                foreach (var site in S.Sites.Where(w => onSite(w.DataBaseID)))
                {
                    int visitors = SessionsIn(inTime, id => id == site.DataBaseID).Select(s => s.Visitor).Distinct().Count();
                    var requests = S.Chats.Where(c => c.Site == site.DataBaseID && inTime(c.Requested)).ToList();
                    var accepted = requests.Where(c => c.Data != null).ToList();
                    report.Add(new WebsiteActivityReportSharedData(site.DataBaseID, site.Name, report)
                    {
                        TotalVisitors = visitors,
                        AvgVisitorsPerDay = visitors / days,
                        PreChatSurveys = requests.Count(c => c.Request.PreChatSurvey != null),
                        SkippedSurveys = requests.Count(c => c.Request.PreChatSurvey == null),
                        Chats = accepted.Count,
                        AvgWaitTimeForChats = accepted.Count == 0 ? TimeSpan.Zero : TimeSpan.FromTicks((long)accepted.Average(c => (c.Accepted - c.Requested).Ticks)),
                    });
                }
                return report;
            });

        public ChatActivityReportSharedDataCollection GetChatActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDatabaseID, int websiteID) =>
            Report(SID, startTime, endTime, websiteID, (inTime, onSite) =>
            {
                var report = new ChatActivityReportSharedDataCollection();
                foreach (var c in S.Chats.Where(c => c.Data != null && inTime(c.Requested) && onSite(c.Site)))
                {
                    // a response time runs from the other side's last segment to this side's first answer
                    TimeSpan op = TimeSpan.Zero, visitor = TimeSpan.Zero;
                    int opAnswers = 0, visitorAnswers = 0;
                    ChatSegmentSharedData last = null;
                    foreach (var s in c.Segments.Where(s => s.ChatSegmentType == ChatSegmentType.FromVisitor || s.ChatSegmentType == ChatSegmentType.FromOperator && !s.Private))
                    {
                        if (last != null && last.ChatSegmentType != s.ChatSegmentType)
                        {
                            if (s.ChatSegmentType == ChatSegmentType.FromOperator) { op += s.Timestamp - last.Timestamp; opAnswers++; }
                            else { visitor += s.Timestamp - last.Timestamp; visitorAnswers++; }
                        }
                        last = s;
                    }
                    report.Add(new ChatActivityReportSharedData(c.Id, c.Site, c.Name, OpName(c.AcceptedBy), S.SiteName(c.Site), S.Queues[c.Queue].Name, report)
                    {
                        TotalVisitorSegments = c.Segments.Count(s => s.ChatSegmentType == ChatSegmentType.FromVisitor),
                        TotalOperatorSegments = c.Segments.Count(s => s.ChatSegmentType == ChatSegmentType.FromOperator),
                        StartTime = c.Requested,
                        WaitingTime = c.Accepted - c.Requested,
                        TotalOperatorResponseTime = op,
                        AvgOperatorResponseTime = opAnswers == 0 ? TimeSpan.Zero : TimeSpan.FromTicks(op.Ticks / opAnswers),
                        TotalVisitorResponseTime = visitor,
                        AvgVisitorResponseTime = visitorAnswers == 0 ? TimeSpan.Zero : TimeSpan.FromTicks(visitor.Ticks / visitorAnswers),
                        ChatTime = (c.IsEnded ? c.Ended : DateTime.UtcNow) - c.Accepted,
                    });
                }
                return report;
            });

        // Keywords are the search words in the query of a referrer (q=, p=, query=, text=, search=).
        public KeywordReportSharedDataCollection GetKeywordActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDatabaseID, int websiteID) =>
            Report(SID, startTime, endTime, websiteID, (inTime, onSite) =>
            {
                var report = new KeywordReportSharedDataCollection();
                var clicks = from s in SessionsIn(inTime, onSite)
                             from p in s.Pages
                             let uri = Uri.TryCreate(p.Data.Referrer, UriKind.Absolute, out var u) ? u : null
                             let keywords = uri == null ? null : new[] { "q", "p", "query", "text", "search" }.Select(k => Uri.UnescapeDataString(Regex.Match(uri.Query, "[?&]" + k + "=([^&]*)").Groups[1].Value.Replace('+', ' '))).FirstOrDefault(k => k != "")
                             where keywords != null
                             group p by new { uri.Host, Keywords = keywords, p.Data.Target, Site = s.Site, Url = p.Data.Referrer };
                foreach (var g in clicks)
                    report.Add(new KeywordDetailsReportSharedData(report.Count + 1, g.Key.Keywords, g.Key.Url, g.Key.Host, report)
                        { WebsiteName = S.SiteName(g.Key.Site), TargetPage = g.Key.Target, TotalClicks = g.Count() });
                return report;
            });

        // ---- administration the operator console never calls ----
        public void KickOffOperator(SecurityIdentifier sid, int accountDataBaseID, int operatorDataBaseID) => throw new NotSupportedException();
        public void CreateWebsite(SecurityIdentifier sid, WebsiteSharedData newWebsiteData, CallQueueSharedData modifiedCallQueueSharedData, string smtpAuthPassword, out int newWebsiteDataBaseID) => throw new NotSupportedException();
        public void ModifyWebsite(SecurityIdentifier sid, WebsiteSharedData modifiedWebsiteData, CallQueueSharedData modifiedCallQueueSharedData, string modifiedSmtpAuthPassword) => throw new NotSupportedException();
        public void DeleteWebsite(SecurityIdentifier sid, int accountDataBaseID, int WebsiteDataBaseID) => throw new NotSupportedException();
        public void ModifyOperatorPermissions(SecurityIdentifier sid, int accountDataBaseID, int operatorAgentDataBaseID, OperatorAgentPermissionsSharedData modifiedPermissions) => throw new NotSupportedException();
        public void CreateOperator(SecurityIdentifier sid, int accountDataBaseID, OperatorAgentSharedData newOperatorAgentData, byte[] password, out int newOperatorAgentDataBaseID) => throw new NotSupportedException();
        public void ModifyOperator(SecurityIdentifier sid, int accountDataBaseID, OperatorAgentSharedData modifiedOperatorAgentData, byte[] password) => throw new NotSupportedException();
        public void DeleteOperator(SecurityIdentifier sid, int accountDataBaseID, int operatorAgentDataBaseID) => throw new NotSupportedException();
        public int AddAccountCannedResponse(SecurityIdentifier sid, int accountID, string name, string text) => throw new NotSupportedException();
        public void ModifyAccountCannedResponse(SecurityIdentifier sid, int accountID, int cannedResponseID, string name, string text) => throw new NotSupportedException();
        public void DeleteAccountCannedResponse(SecurityIdentifier sid, int accountID, int cannedResponseID) => throw new NotSupportedException();
        public void CreateCallQueue(SecurityIdentifier sid, int accountDataBaseID, CallQueueSharedData newCallQueueData, CallQueueImagesSharedData newCallQueueImageData, out int newCallQueueDataBaseID) => throw new NotSupportedException();
        public void ModifyCallQueue(SecurityIdentifier sid, int accountDataBaseID, CallQueueSharedData modifiedCallQueueData, CallQueueImagesSharedData modifiedCallQueueImageData, bool notifyOperators, bool bJustRenameCallQueue) => throw new NotSupportedException();
        public void GetCallQueueImages(SecurityIdentifier sid, int accountDataBaseID, int websiteDataBaseID, int callQueueDataBaseID, out CallQueueImagesSharedData callQueueImages) => throw new NotSupportedException();
        public void DeleteCallQueue(SecurityIdentifier sid, int accountDataBaseID, int websiteDataBaseID, int callQueueDataBaseID) => throw new NotSupportedException();
    }
}

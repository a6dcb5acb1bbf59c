/*
 * Unit tests for the chat-side shared data collections: how canned responses are sequenced, how
 * participants are ordered and who owns the chat, how the spool queue drops duplicates, how report
 * rows sort, and how permissions compare. Each fact builds its objects directly through
 * constructors and Add calls, with no server or database. Results are read back through public
 * properties and methods, and no state is shared between facts.
 */
using System;
using System.Collections.Generic;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Operator;
using FenvaLio.SightMax.Reports;
using FenvaLio.SightMax.Website;
using Xunit;

namespace SightMax.Tests
{
    public class ChatDataTests
    {
        [Fact]
        public void CannedResponsesKeepTheirSequenceRules()
        {
            CannedResponseSharedDataCollection responses = new CannedResponseSharedDataCollection(4);
            CannedResponseSharedData[] r = new CannedResponseSharedData[3];
            // Only r[1] gets true as the sixth argument, and only r[1] comes back from
            // GetSequencedUrlCannedResponses below. Sequences run 3, 2 and 1, so r[2] sorts first.
            for (int i = 0; i < 3; i++)
                r[i] = new CannedResponseSharedData(i == 0 ? 10 : -5, false, "n", "t", false, i == 1, 3 - i, "");
            // Add returns the key each response is stored under. The ID 10 is kept, while both
            // responses with ID -5 get fresh keys -1 and -2, in the order they are added, so the
            // two equal IDs do not clash.
            Assert.Equal(new[] { 10, -1, -2 }, Array.ConvertAll(r, responses.Add));

            // The list is ordered by sequence, lowest first: r[2] (1), r[1] (2), r[0] (3).
            Assert.Equal(new[] { r[2], r[1], r[0] }, responses.GetSequencedCannedResponses());
            Assert.Equal(new[] { r[1] }, responses.GetSequencedUrlCannedResponses());
            // Adjacency is decided by sequence, not by key: r[0] and r[1] hold 3 and 2, while r[0]
            // and r[2] hold 3 and 1.
            Assert.True(responses.AreResponsesNextToEachOther(r[0], r[1]));
            Assert.False(responses.AreResponsesNextToEachOther(r[0], r[2]));
            // The first entry in the sequenced list (r[2]) cannot move up, and the last entry
            // (r[0]) cannot move down.
            Assert.False(responses.CanMoveUpInSequence(r[2]));
            Assert.True(responses.CanMoveDownInSequence(r[2]));
            Assert.False(responses.CanMoveDownInSequence(r[0]));
            // The expected values 0 and 4 lie just outside the used sequence range of 1 to 3.
            Assert.Equal(0, responses.NextLowestResponseSequence);
            Assert.Equal(4, responses.NextHighestResponseSequence);
        }

        [Fact]
        public void ChatParticipantsTrackOwnerSequenceAndFormerMembers()
        {
            ParticipatingOperatorAgentCollectionBase p = new ParticipatingOperatorAgentCollectionBase();
            // The third flag is true only for Coach, and it is the flag that
            // HasNonCoachParticipants checks below. Sequences are 0, 2 and 1.
            p.Add(1, new ParticipatingOperatorAgentSharedData(1, false, false, 0, "Ann"));
            p.Add(2, new ParticipatingOperatorAgentSharedData(2, false, true, 2, "Coach"));
            p.Add(3, new ParticipatingOperatorAgentSharedData(3, false, false, 1, "Cy"));
            // The highest sequence in use is 2, and the next sequence expected is 3.
            Assert.Equal(3, p.NextParticipantSequence);
            // The participants come back ordered by sequence, not by the order they were added or
            // their ID.
            Assert.Equal(new[] { "Ann", "Cy", "Coach" }, Array.ConvertAll(p.SequencedParticipants, x => x.Name));
            p.Remove(1);
            p.Remove(3);
            // Once Ann and Cy are gone, only the coach remains, and the coach is then reported as
            // the owner.
            Assert.Equal("Coach", p.ChatOwnerParticipant.Name);
            Assert.False(p.HasNonCoachParticipants);

            ChatSharedData chat = new ChatSharedData(1, "Ann", 12, DateTime.UtcNow, DateTime.MinValue, ChatType.VisitorInitiated,
                ChatState.Active, "Bob", 5, Guid.NewGuid(), Guid.NewGuid(), null, null, false);
            // The chat is built with operator 1 named Ann. Even after operator 1 is removed, a
            // segment from operator 1 still renders under Ann's name, so removing someone does not
            // remove the name.
            chat.ParticipatingOperatorAgents.Remove(1);
            Assert.Contains("<DIV class='header'>Ann<", chat.RenderHtmlSegment(
                new ChatSegmentSharedData(12, true, "hi", false, ChatSegmentType.FromOperator, 1, -1, -1, DateTime.UtcNow)));
        }

        [Fact]
        public void SpoolQueueKeepsEachItemOnceInOrder()
        {
            SpooledAccountSharedDataQueue queue = new SpooledAccountSharedDataQueue();
            AccountSharedData a = new AccountSharedData(1, "A"), b = new AccountSharedData(2, "B");
            // Enqueue and Add both append to the queue. Queuing a a second time neither adds a
            // copy nor moves a behind b, so the count stays at 2.
            queue.Enqueue(a);
            queue.Add(b);
            queue.Enqueue(a);
            Assert.Equal(2, queue.Count);
            Assert.Same(a, queue.Dequeue());
            Assert.Same(b, queue.Dequeue());
        }

        [Fact]
        public void ReportRowsSortByTheCollectionsSortParameter()
        {
            VisitorActivityReportSharedDataCollection report = new VisitorActivityReportSharedDataCollection();
            report.SortingParameter = VisitorReportSortingParameters.TotalVisits;
            foreach (int visits in new[] { 5, 1, 3 })
                report.Add(new VisitorActivityReportSharedData(visits, "h", report) { TotalSessions = visits });
            List<VisitorActivityReportSharedData> rows = new List<VisitorActivityReportSharedData>(report.Values);
            rows.Sort();
            Assert.Equal(new[] { 1, 3, 5 }, rows.ConvertAll(r => r.TotalSessions));
        }

        [Fact]
        public void PermissionsCompareByWebsiteAdminAndCallQueue()
        {
            // Both indexers return null for a key that is not present; they do not throw.
            Assert.Null(new WebsitePermissionCollection()[3]);
            Assert.Null(new CallQueuePermissionCollection()[3]);
            // Every permission set built here is an admin on website 1, not an admin on website 2,
            // and signed in to one call queue whose ID is the parameter.
            Func<int, OperatorAgentPermissionsSharedData> make = queue =>
            {
                OperatorAgentPermissionsSharedData p = new OperatorAgentPermissionsSharedData();
                p.WebsitePermissions.Add(1, new WebsitePermission(1, true));
                p.WebsitePermissions.Add(2, new WebsitePermission(2, false));
                p.CallQueuePermissions.Add(queue, new CallQueuePermission(2, queue, true));
                return p;
            };
            OperatorAgentPermissionsSharedData mine = make(20), adminQueue = make(20);
            // The extra queue 10 belongs to website 1, where both sets hold admin rights. The
            // comparison still calls the two sets equal, while a different queue ID or a different
            // IsAccountAdmin value makes them unequal.
            adminQueue.CallQueuePermissions.Add(10, new CallQueuePermission(1, 10, false));
            Assert.True(mine.ArePermissionsEqual(adminQueue));
            Assert.False(mine.ArePermissionsEqual(make(21)));
            Assert.False(mine.ArePermissionsEqual(new OperatorAgentPermissionsSharedData { IsAccountAdmin = true }));
            // ToString lists each queue on an indented line beneath its website line.
            Assert.Contains("WebsiteID: 1 - Website admin: True\r\n   CallQueueID: 10 - Signed in: False\r\n", adminQueue.ToString());
        }
    }
}

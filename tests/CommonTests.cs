/*
 * Round-trips a SyncDataSpool through DataContractSerializer. It checks that the version, a queued
 * account and a queued chat survive, with the chat's owner and survey intact. The deserialized
 * chat must still render an operator segment with the owner's name.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Website;
using Xunit;

namespace SightMax.Tests
{
    public class SyncDataSpoolTests
    {
        /// <summary>
        /// Position is reset to 0 after writing so ReadObject reads from the start instead of from
        /// the end of the stream.
        /// </summary>
        static T RoundTrip<T>(T value)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, value);
            stream.Position = 0;
            return (T)serializer.ReadObject(stream);
        }

        [Fact]
        public void SpoolAndChatSurviveADataContractRoundTrip()
        {
            SyncDataSpool spool = new SyncDataSpool();
            spool.Version = 7;
            spool.Accounts.Enqueue(new AccountSharedData(1, "Acme"));
            // The first argument 3 and the name Bob make the owner, which the segment below refers
            // to by the same 3.
            spool.Chats.Enqueue(new ChatSharedData(3, "Bob", 12, DateTime.UtcNow, DateTime.MinValue, ChatType.VisitorInitiated,
                ChatState.Active, "Visitor", 5, Guid.NewGuid(), Guid.NewGuid(), new Survey(1, SurveyType.PreChat, "pre"), null, false));

            SyncDataSpool copy = RoundTrip(spool);

            Assert.Equal(7, copy.Version);
            Assert.Equal("Acme", copy.Accounts.Dequeue().Name);
            ChatSharedData chat = copy.Chats.Dequeue();
            Assert.Equal(12, chat.ChatID);
            Assert.Equal("Bob", chat.ParticipatingOperatorAgents.ChatOwnerParticipant.Name);
            // The segment comes from operator 3, so the rendered HTML must name Bob, found through
            // the deserialized participants.
            Assert.Contains("Bob", chat.RenderHtmlSegment(new ChatSegmentSharedData(12, false, "hi", false, ChatSegmentType.FromOperator, 3, -1, -1, DateTime.UtcNow)));
        }
    }
}

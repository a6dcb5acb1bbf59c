/*
 * Tests for the HTML renderers of chat transcripts. They cover live segments, finished chats with
 * their summary and survey, the summary table, the older path that formats from a DataSet, and
 * both style sheet strings. Start is a fixed UTC instant, and each expected time is built from
 * Start.ToLocalTime, so the asserts hold in any time zone. Chat wraps a finished chat of 150
 * seconds around that instant. LegacyChat lays out the three tables that the DataSet path takes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FenvaLio.SightMax;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Utility;
using Xunit;
using ChatType = FenvaLio.SightMax.Chat.ChatType;
using SegmentFormat = FenvaLio.SightMax.Utility.SegmentFormat;

namespace SightMax.Tests
{
    public class FormattingTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 5, 14, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The chat ends 150 seconds after Start, which the summary shows as 2.5 minutes. A null
        /// segment list becomes an empty collection. Only a pre-chat survey is attached; the last
        /// argument is null, which the transcript reports as "No Post-Chat Survey".
        /// </summary>
        static HistoricalChatSharedData Chat(ChatSegmentSharedDataCollection segments, ChatType type = ChatType.VisitorInitiated)
        {
            return new HistoricalChatSharedData(12, 1, Start, Start.AddSeconds(150), type, "Bob", 1, 2, 3, "host", "10.0.0.7",
                segments ?? new ChatSegmentSharedDataCollection(), new Survey(1, SurveyType.PreChat, "pre"), null);
        }

        [Fact]
        public void LiveSegmentIsFormattedByItsKind()
        {
            // For an operator segment, CRLF and a lone LF both become <BR>. The time is the local
            // long-time string, and the translation sits in its own div inside the text div.
            Assert.Equal("<DIV class='operator'><DIV class='header'>Ann<span class='time'> " + Start.ToLocalTime().ToLongTimeString() +
                "</span></DIV><DIV class='text'>a<BR>b<BR>c<div class='translated'>tr</div></DIV></DIV>",
                FormatChatSegment.Segment("Ann", "a\r\nb\nc", SegmentFormat.Operator, Start, "tr"));
            // In a push segment, the text is turned into a link that opens in a new window.
            Assert.Contains("<a href=\"http://x/\"  target=\"_blank\">http://x/</a>", FormatChatSegment.Segment("Ann", "http://x/", SegmentFormat.Push, Start, ""));
            // A system message is wrapped in the systemMsg div with no header or time.
            Assert.Equal("<DIV class='systemMsg'>Bye</DIV>", FormatChatSegment.System("Bye"));
            Assert.Contains("<DIV class='text'>1 &lt; 2<BR>ok<div", FormatChatSegment.Segment("Bob", "1 < 2\nok", SegmentFormat.Visitor, Start, ""));   // what a visitor types is shown as text
        }

        [Fact]
        public void FinishedChatIsFormattedWithSummarySurveyAndTranscript()
        {
            ChatSegmentSharedDataCollection segments = new ChatSegmentSharedDataCollection();
            // There are two operator segments: one from operator 1, which is in the name map, and
            // one from 99, which is not. A visitor segment and a system segment follow.
            foreach (object[] s in new[] { new object[] { ChatSegmentType.FromOperator, 1 }, new object[] { ChatSegmentType.FromOperator, 99 },
                new object[] { ChatSegmentType.FromVisitor, -1 }, new object[] { ChatSegmentType.System, -1 } })
                segments.Add(new ChatSegmentSharedData(12, true, "t" + s[1], false, (ChatSegmentType)s[0], (int)s[1], -1, -1, Start));

            string html = FormatHistoricChat.Format(Chat(segments), new Dictionary<int, string> { { 1, "Ann" } }, "Shop", "Sales", true);

            // Operator 99 has no entry in the name map, so its header falls back to this text.
            Assert.Contains("<DIV class='header'>Operator Deleted From Database<", html);
            // Visitor segments are headed with the chat's visitor name, taken from the chat and
            // not from the segment.
            Assert.Contains("<DIV class='visitor'><DIV class='header'>Bob<", html);
            // A system segment shows only its text, with no header.
            Assert.Contains("<DIV class='systemMsg'>t-1</DIV>", html);
            // With no post-chat survey attached, the output ends with this placeholder between
            // horizontal rules.
            Assert.EndsWith("<HR>No Post-Chat Survey<HR>", html);
        }

        [Fact]
        public void ChatSummaryTableShowsTypeLengthAndPlaces()
        {
            string html = FormatChatSummaryAsHTML.RenderChatSummary(Chat(null, ChatType.OperatorInvited), "Shop", "Ann", "Sales");
            // The 150-second length is shown as 2.5 minutes after the visitor name.
            Assert.Contains("Bob &nbsp; &nbsp;(2.5 Minutes)", html);
            // The OperatorInvited chat type is described with this wording.
            Assert.Contains("&nbsp;Invited to chat with an operator.", html);
            Assert.Contains("&nbsp;Sales</div>", html);
        }

        [Fact]
        public void ChatSummaryPrintsTheStartDateOnceAndThenTheTime()
        {
            string html = FormatChatSummaryAsHTML.RenderChatSummary(Chat(null), "Shop", "Ann", "Sales");
            DateTime local = Start.ToLocalTime();
            // The start is printed as the local long date, then " at ", then the local long time,
            // before the length in brackets.
            Assert.Contains("&nbsp;" + local.ToLongDateString() + " at " + local.ToLongTimeString() + " &nbsp;(", html);
        }

        static DataSet LegacyChat(DateTime start, DateTime end)
        {
            DataSet ds = new DataSet();
            DataTables.Add(ds, new[] { "ChatName", "HostName", "IP", "SiteName", "QueueName", "AcceptingOperator", "StartTime", "EndTime", "TypeOfChat" },
                new object[] { "Bob", "host", "10.0.0.7", "Shop", "Sales", "Ann", start, end, (int)FenvaLio.SightMax.ChatType.VisitorInitiated });
            // The null check-box and radio labels give string columns through DataTables.Add.
            DataTables.Add(ds, new[] { "ChatID", "SurveyType", "FieldType", "SurveyItemLabel", "CheckBoxLabel", "RadioButtonLabel", "Data" },
                new object[] { 12, (int)ChatSurveyType.PreChat, (int)ChatSurveyFieldType.TextBox, "Order", null, null, "A<1>" });
            DataTables.Add(ds, new[] { "Text" }, new object[] { "<DIV>hi</DIV>" });
            return ds;
        }

        [Fact]
        public void LegacyDataSetTranscriptIsFormatted()
        {
            string html = FormatChat.ForDisplay(TimeSpan.Zero, LegacyChat(Start, Start.AddSeconds(150)), true);
            Assert.Contains("Bob &nbsp; &nbsp;(2.5 Minutes)", html);
            // A visitor-initiated chat in the older format is described as "Requested by Visitor".
            Assert.Contains("&nbsp;Requested by Visitor", html);
            // The heading comes from the PreChat survey type, and the answer is HTML-encoded.
            Assert.Contains("\"surveyheading\">Pre-Chat Survey</DIV>\r\n\r\n<DIV class=\"surveyitemheading\">Order</DIV>\r\n<DIV class=\"surveyresponse\">A&lt;1&gt;</DIV>", html);
            // The transcript text is appended as it is, followed by two <BR>.
            Assert.EndsWith("<DIV>hi</DIV><BR><BR>", html);

            // FormatSegment wraps text that is already encoded, and ChatSegment.Text gives back
            // plain text with &amp; turned back into &.
            string op = ChatSegment.FormatSegment("Ann", "a &amp; b", FenvaLio.SightMax.SegmentFormat.Operator);
            Assert.Equal("a & b", new ChatSegment(1, 2, 3, SegmentAction.SendSegment, op, Start).Text);
        }

        [Fact]
        public void LegacyTranscriptErrorSaysTheStartIsNotBeforeTheEnd()
        {
            // When the start falls one minute after the end, the output carries an error instead
            // of a length.
            string html = FormatChat.ForDisplay(TimeSpan.Zero, LegacyChat(Start.AddMinutes(1), Start), true);
            Assert.Contains("ERROR - Chat start time is not earlier than chat end time", html);
        }

        [Fact]
        public void ChatStyleSheetsAreBuilt()
        {
            // StylesString uses a real tab and CRLF, whereas StylesStringJS writes them as
            // backslash escapes, for use inside a script string.
            Assert.Contains("   .systemMsg\t\t{ width: 100%; color: #3A6587; font-weight: bold; padding: 3px; }\r\n", FenvaLio.SightMax.SmartStyles.StylesString());
            Assert.Contains(".visitor\\t\\t{ width: 100%; background-color: #FFFFFF; padding: 3px; }\\r\\n", FenvaLio.SightMax.Utility.SmartStyles.StylesStringJS);
        }
    }

    static class DataTables
    {
        /// <summary>Adds a table whose column types are those of the first row's values (null: string).</summary>
        public static void Add(DataSet ds, string[] columns, params object[][] rows)
        {
            // Tables are added without names, so they can only be told apart by the order of the
            // calls.
            DataTable table = ds.Tables.Add();
            for (int i = 0; i < columns.Length; i++)
                table.Columns.Add(columns[i], rows.Length > 0 && rows[0][i] != null ? rows[0][i].GetType() : typeof(string));
            foreach (object[] row in rows)
                table.Rows.Add(row);
        }
    }
}

/*
 * Builds an HTML summary table for a finished chat by filling one composite format string with the
 * chat's name, duration, start time and chat type, its host and IP address, and the site, queue
 * and operator names the caller supplies. RenderChatSummary is the only entry point and returns
 * the finished markup.
 */
using System;
using System.Net;

using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.Utility
{
	public class FormatChatSummaryAsHTML
	{
		private const string SUMMARY_TABLE_START = "<TABLE width=\"100%\" border=\"1\" cellpadding=\"2\" bordercolor=\"#666666\" style=\"border-collapse: collapse\">\r\n";
		private const string SUMMARY_TR_HEADER = "  <TR bgcolor=\"#3A6587\"><TD colspan=\"2\"><div class=\"tabletextheading\">";
		private const string SUMMARY_TR_START = "  <TR><TD width=\"16%\"><div class=\"tabletext\">";
		private const string SUMMARY_TR_MIDDLE = "</DIV></TD><TD width=\"84%\"><div class=\"tabletext\">";
		private const string SUMMARY_TR_END = "</div></TD></TR>\r\n";
		private const string SUMMARY_TABLE_END = "</TABLE><BR>\r\n";

		/// <summary>
		/// Placeholders {0} to {9} are filled by position in RenderChatSummary, so adding or
		/// reordering a row here means changing that argument list to match; a placeholder with no
		/// argument makes string.Format throw FormatException.
		/// </summary>
		private const string CHAT_SUMMARY = SUMMARY_TABLE_START +
											SUMMARY_TR_HEADER + "{0} &nbsp; &nbsp;({1})" + SUMMARY_TR_END +
											SUMMARY_TR_START + "Date & Time:" + SUMMARY_TR_MIDDLE + "&nbsp;{2} &nbsp;({3} - GMT)" + SUMMARY_TR_END +
											SUMMARY_TR_START + "Chat Type:" + SUMMARY_TR_MIDDLE + "&nbsp;{4}" + SUMMARY_TR_END +
											SUMMARY_TR_START + "Hostname:" + SUMMARY_TR_MIDDLE + "&nbsp;{5}" + SUMMARY_TR_END +
											SUMMARY_TR_START + "IP Address:" + SUMMARY_TR_MIDDLE + "&nbsp;{6}" + SUMMARY_TR_END +

											SUMMARY_TR_START + "Site:" + SUMMARY_TR_MIDDLE + "&nbsp;{7}" + SUMMARY_TR_END +
											SUMMARY_TR_START + "Queue:" + SUMMARY_TR_MIDDLE + "&nbsp;{8}" + SUMMARY_TR_END +
											SUMMARY_TR_START + "Operator:" + SUMMARY_TR_MIDDLE + "&nbsp;{9}" + SUMMARY_TR_END +
											SUMMARY_TABLE_END;

		public static string RenderChatSummary (HistoricalChatSharedData historicChat,
												string siteName,
												string operatorName,
												string callQueueName)
		{
			string sRenderedHtml = null;

			// Duration is the tick difference between end and start, so a chat from 10:00:00 to
			// 10:15:30 gives 15 minutes 30 seconds for the header row.
			TimeSpan tsTotalChatLength = TimeSpan.FromTicks (historicChat.EndTime.Ticks - historicChat.StartTime.Ticks);
			string sChatTime = FormatText.FormatTimeSpan (tsTotalChatLength, false);

			string sChatType;
			switch (historicChat.ChatType)
			{
				case FenvaLio.SightMax.Chat.ChatType.VisitorInitiated:
					sChatType = "Started by visitor.";
					break;

				case FenvaLio.SightMax.Chat.ChatType.OperatorInvited:
					sChatType = "Invited to chat with an operator.";
					break;

				case FenvaLio.SightMax.Chat.ChatType.OperatorForced:
					sChatType = "Operator forced a chat.";
					break;

				// Any chat type other than the three named ones falls here, so a new enum value
				// shows this text until it gets its own case.
				default:
					sChatType = "Prompted to chat with an operator.";
					break;
			}

			DateTime startTime = historicChat.StartTime;

			// The chat name, host name and IP address are HTML-encoded before insertion. Row {2}
			// uses local time, while {3} prints StartTime unconverted beside the GMT label. A null
			// operator name shows as an empty cell.
			sRenderedHtml = string.Format (CHAT_SUMMARY,
										   WebUtility.HtmlEncode (historicChat.ChatName),
										   sChatTime,
										   startTime.ToLocalTime ().ToLongDateString () + " at " + startTime.ToLocalTime ().ToLongTimeString (),
										   startTime.ToLongTimeString (),
										   sChatType,
										   WebUtility.HtmlEncode (historicChat.HostName),
										   WebUtility.HtmlEncode (historicChat.IPAddress),
										   siteName,
										   callQueueName,
										   operatorName);

			return sRenderedHtml;
		}
	}
}

/*
 * Assembles a full HTML record of a past chat in a fixed order: summary table, pre-chat survey, a
 * rule, each transcript segment, then the post-chat survey if requested. Operator IDs are resolved
 * through the caller's dictionary, and each segment goes to FormatChatSegment with a format chosen
 * from its type.
 */
using System.Collections.Generic;
using System.Text;

using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.Utility
{
	public class FormatHistoricChat
	{
		public static string Format (HistoricalChatSharedData historicChat,
									 Dictionary<int, string> operators,
									 string sWebsiteName,
									 string sCallQueueName,
									 bool showPostChat)
		{
			// If the accepting operator is missing from the dictionary, null is passed, which
			// gives an empty Operator cell.
			StringBuilder sResult = new StringBuilder ();

			//	Chat Summary
			sResult.Append (FormatChatSummaryAsHTML.RenderChatSummary (historicChat,
																	   sWebsiteName,
																	   operators.ContainsKey (historicChat.AcceptingOperatorID) ? operators[historicChat.AcceptingOperatorID] : null,
																	   sCallQueueName));

			//	Pre-Chat Survey
			string sSurvey = RenderSurvey.Html (historicChat.PreChatSurvey);
			// RenderSurvey.Html returns null for a missing survey, so a placeholder line is shown
			// instead.
			if (null == sSurvey)
				sSurvey = "<HR>No Pre-Chat Survey";

			sResult.Append (sSurvey);

			//	Chat Transcript
			sResult.Append ("<HR>");

			SegmentFormat sf;
			string from = null;
			foreach (ChatSegmentSharedData segment in historicChat.Segments)
			{
				// from is cleared for each segment so that one segment's sender never carries over
				// to the next. A null from after the switch renders the segment as a plain system
				// message.
				from = null;
				switch (segment.ChatSegmentType)
				{
					case ChatSegmentType.FromOperator:
						sf = segment.Private ? SegmentFormat.OperatorPrivate : SegmentFormat.Operator;
						from = operators.ContainsKey (segment.FromOperatorID) ? operators[segment.FromOperatorID] : null;

						if (null == from)	//	Nullified if operator was deleted from database...
							from = "Operator Deleted From Database";

						break;

					case ChatSegmentType.FromVisitor:
						sf = SegmentFormat.Visitor;
						from = historicChat.ChatName;
						break;

					// Unlike operator text, a push, link or queue transfer whose operator is
					// missing from the dictionary keeps from null, so it is written as a system
					// message of its raw text.
					case ChatSegmentType.Push:
						sf = SegmentFormat.Push;
						from = operators.ContainsKey (segment.FromOperatorID) ? operators[segment.FromOperatorID] : null;
						break;

					case ChatSegmentType.Link:
						sf = SegmentFormat.Link;
						from = operators.ContainsKey (segment.FromOperatorID) ? operators[segment.FromOperatorID] : null;
						break;
					case ChatSegmentType.QueueTransfer:
						sf = SegmentFormat.QueueTransfer;
						from = operators.ContainsKey (segment.FromOperatorID) ? operators[segment.FromOperatorID] : null;
						break;
					default:
						sf = SegmentFormat.SystemMessage;
						break;
				}

				if (null == from)
					sResult.Append (FormatChatSegment.System (segment.Text));
				else
					sResult.Append (FormatChatSegment.Segment (from,
															   segment.Text,
															   sf,
															   segment.Timestamp,
															   segment.TranslatedText));
			}

			// When requested, the post-chat section ends with its own rule after the survey.
			if (showPostChat)
			{
				// Post-Chat Survey
				sSurvey = RenderSurvey.Html (historicChat.PostChatSurvey);
				if (null == sSurvey)
					sSurvey = "<HR>No Post-Chat Survey";

				sResult.Append (sSurvey);
				sResult.Append ("<HR>");
			}

			return (sResult.ToString ());
		}
	}
}

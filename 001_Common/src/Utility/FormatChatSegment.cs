/*
 * Turns one chat transcript entry into an HTML fragment whose outer DIV class and layout depend on
 * the segment format, with the sender header, the local time of the timestamp and the body text.
 * System is a shortcut for system messages, which carry no header, time or translation.
 */
using System;
using System.Net;

using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.Utility
{
	public class FormatChatSegment
	{
		public static string System (string sText)
		{
			return FormatChatSegment.Segment ("", sText, SegmentFormat.SystemMessage, DateTime.Now, "");
		}

		public static string Segment (string sHeader, string sText, SegmentFormat format, DateTime timestamp, string translatedSegment)
		{
			//	Convert all possible line breaks to "<BR>"
			sText = sText.Replace ("\r\n", "<BR>");
			// CRLF is replaced first so that it becomes a single <BR>; doing the single-character
			// replacements first would turn "a\r\nb" into "a<BR><BR>b". sText must not be null,
			// because Replace is called on it.
			sText = sText.Replace ("\n", "<BR>");
			sText = sText.Replace ("\r", "<BR>");

			switch (format)
			{
				case SegmentFormat.Operator:
					return "<DIV class='operator'><DIV class='header'>" + sHeader + "<span class='time'> " + timestamp.ToLocalTime ().ToLongTimeString () + "</span></DIV><DIV class='text'>" + sText + "<div class='translated'>" + translatedSegment + "</div></DIV></DIV>";

				case SegmentFormat.OperatorPrivate:
					return "<DIV class='operator'><DIV class='header'>" + sHeader + "<span class='time'> " + timestamp.ToLocalTime ().ToLongTimeString () + "</span></DIV><DIV class='privateText'>" + sText + "</DIV></DIV>";

				case SegmentFormat.Visitor:
					// Encoding visitor text also escapes the <BR> markers added above, so the
					// trailing Replace turns &lt;BR&gt; back into real line breaks.
					return "<DIV class='visitor'><DIV class='header'>" + WebUtility.HtmlEncode (sHeader) + "<span class='time'> " + timestamp.ToLocalTime ().ToLongTimeString () + "</span></DIV><DIV class='text'>" + WebUtility.HtmlEncode (sText).Replace ("&lt;BR&gt;", "<BR>") + "<div class='translated'>" + translatedSegment + "</div></DIV></DIV>";

				case SegmentFormat.SystemMessage:
					return "<DIV class='systemMsg'>" + sText + "</DIV>";

				case SegmentFormat.Push:
					// The text serves both as the link target and as its visible label.
					return "<DIV class='operator'><DIV class='header'>" + sHeader + "<span class='time'> " + timestamp.ToLocalTime ().ToLongTimeString () + "</span></DIV>" +
								 "<DIV class='text'>Sending URL Push to: <a href=\"" + sText + "\"  target=\"_blank\">" + sText + "</a>" +
								 "<BR>(If a browser window does not open to this page, click the link above)" +
								 "</DIV></DIV>";

				case SegmentFormat.QueueTransfer:
					// sText is not shown for a queue transfer; only the header and a fixed message
					// are emitted.
					return "<DIV class='operator'><DIV class='header'>" + sHeader + "<span class='time'> " + timestamp.ToLocalTime ().ToLongTimeString () + "</span></DIV>" +
								 "<DIV class='text'>Transferring to new Queue <BR>" +
								 "</DIV></DIV>";

				case SegmentFormat.Link:
					return "<DIV class='operator'><DIV class='header'>" + sHeader + "<span class='time'> " + timestamp.ToLocalTime ().ToLongTimeString () + "</span></DIV>" +
								 "<DIV class='text'><a href=\"" + sText + "\"  target=\"_blank\">" + sText + "</a>" +
						         "</DIV></DIV>";

			}

			// A format with no case above yields an empty fragment.
			return "";
		}
	}
}

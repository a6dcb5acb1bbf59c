using System;
using System.Data;
using System.Collections;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// Takes the DataSet obtained in GetChat and formats for display
	/// </summary>
	public class FormatChat
	{
		// Every time we need a reference to the style sheet, we create
		//  one reference to the name.  This way there won't be any typos.

		private const string SUMMARY_TABLE_START	= "<TABLE width=\"100%\" border=\"1\" cellpadding=\"2\" bordercolor=\"#666666\" style=\"border-collapse: collapse\">\r\n";
		private const string SUMMARY_TR_HEADER		= "  <TR bgcolor=\"#3A6587\"><TD colspan=\"2\"><div class=\"tabletextheading\">";
		private const string SUMMARY_TR_START		= "  <TR><TD width=\"16%\"><div class=\"tabletext\">";

		// This constant has the assumption that the values to start and end  the div wrapper is already set
		private const string SUMMARY_TR_MIDDLE		= "</DIV></TD><TD width=\"84%\"><div class=\"tabletext\">";

		private const string SUMMARY_TR_END			= "</div></TD></TR>\r\n";
		private const string SUMMARY_TABLE_END		= "</TABLE><BR>\r\n";

		/// <summary>
		/// Composite format string: {0} chat name, {1} duration, {2} start time, {3} chat type, {4}
		/// host, {5} IP, {6} site, {7} queue, {8} accepting operator. Literal braces added here
		/// would need doubling.
		/// </summary>
		private const string CHAT_SUMMARY = SUMMARY_TABLE_START					+
											SUMMARY_TR_HEADER	+ "{0} &nbsp; &nbsp;" + "({1})</div></TD></TR>\r\n"	+
											SUMMARY_TR_START	+ "Date & Time:"		+ SUMMARY_TR_MIDDLE + "&nbsp;{2}" + SUMMARY_TR_END	+
											SUMMARY_TR_START	+ "Chat Type:"			+ SUMMARY_TR_MIDDLE + "&nbsp;{3}" + SUMMARY_TR_END	+
											SUMMARY_TR_START	+ "Hostname:"			+ SUMMARY_TR_MIDDLE + "&nbsp;{4}" + SUMMARY_TR_END	+
											SUMMARY_TR_START	+ "IP Address:"			+ SUMMARY_TR_MIDDLE + "&nbsp;{5}" + SUMMARY_TR_END	+
											SUMMARY_TR_START	+ "Site:"				+ SUMMARY_TR_MIDDLE + "&nbsp;{6}" + SUMMARY_TR_END	+
											SUMMARY_TR_START	+ "Queue:"				+ SUMMARY_TR_MIDDLE + "&nbsp;{7}" + SUMMARY_TR_END	+
											SUMMARY_TR_START	+ "Accepted By:"		+ SUMMARY_TR_MIDDLE + "&nbsp;{8}" + SUMMARY_TR_END	+
											SUMMARY_TABLE_END;

		/// <summary>
		/// Empty constructor
		/// </summary>
		public FormatChat()
		{
			
		}

		/// <summary>
		/// Returns a formatted transcript from the Dataset.
		/// </summary>
		/// <param name="tsLocalOffset">Difference between local time and server time.</param>
		/// <param name="ds">A dataset obtained from GetChatResponse.SerializedDataSet</param>
		/// <returns>A string containing a formatted transcript ready for display in a control that uses HTML.</returns>
		public static string ForDisplay( TimeSpan tsLocalOffset, DataSet ds, bool bIncludeSummary)
		{
			// Initial approach taken here is to do the simplest possible implementation that
			//  will work with the intial requirements.  If the prioritized feature list
			//  dictates it, we can pull the formatting out so that it is user definable.

			string sHtmlChat = null;

			try
			{
				// Fat loop optimization
				int iChatTextColumn = -1;

				// Temporary string to collect the contents of this table on.
				string sText = "";

				// Requires exactly three tables: summary, survey response items and chat text. Any
				// other shape returns null.
				if(null != ds && ds.Tables.Count == 3)
				{
					// These values will be inserted directly into the small HTML table at the
					//  start of the chat text.  Let the formatting in the Text column surround
					//  the values.
					if(bIncludeSummary)
					{
						DataTable dtGetChatSummary	= ds.Tables[0];
						// Only the first summary row is used. An empty table throws, and the
						// method then returns null.
						DataRow	  SummaryRow		= dtGetChatSummary.Rows[0];

						// Date/Time
						Object dbStartTime				= SummaryRow[ dtGetChatSummary.Columns["StartTime"].Ordinal];
						Object dbEndTime				= SummaryRow[ dtGetChatSummary.Columns["EndTime"].Ordinal];

						Object dbChatName				= SummaryRow[ dtGetChatSummary.Columns["ChatName"].Ordinal];
						Object dbHostName				= SummaryRow[ dtGetChatSummary.Columns["HostName"].Ordinal];
						Object dbIP						= SummaryRow[ dtGetChatSummary.Columns["IP"].Ordinal];
						Object dbSiteName				= SummaryRow[ dtGetChatSummary.Columns["SiteName"].Ordinal];
						Object dbQueueName				= SummaryRow[ dtGetChatSummary.Columns["QueueName"].Ordinal];
						Object dbAcceptingOperator		= SummaryRow[ dtGetChatSummary.Columns["AcceptingOperator"].Ordinal];
						Object dbTypeOfChat				= SummaryRow[ dtGetChatSummary.Columns["TypeOfChat"].Ordinal];

						String sChatStartTime;

						if(DBNull.Value == dbStartTime)
							sChatStartTime = "";
						else 
						{
							DateTime dtGMTTime = (DateTime) dbStartTime;
							// The offset is subtracted from the stored GMT time: with an offset of
							// 5 hours, 14:00 GMT shows as 09:00 local.
							DateTime dtLocalTime = dtGMTTime.Add( -tsLocalOffset);
							sChatStartTime = "" + dtLocalTime.ToString() + "  "
										   + "Local Time" + " &nbsp; &nbsp; (" + dtGMTTime.ToString() + " &nbsp;GMT)";
						}

						// Summary values are HTML-encoded before insertion, and DBNull becomes "".
						String sChatName				= (DBNull.Value == dbChatName			) ? "" : System.Net.WebUtility.HtmlEncode((String) dbChatName);
						String sHostName				= (DBNull.Value == dbHostName			) ? "" : System.Net.WebUtility.HtmlEncode((String) dbHostName);
						String sIP						= (DBNull.Value == dbIP					) ? "" : System.Net.WebUtility.HtmlEncode((String) dbIP);
						String sSite					= (DBNull.Value == dbSiteName			) ? "" : System.Net.WebUtility.HtmlEncode((String) dbSiteName);
						String sQueue					= (DBNull.Value == dbQueueName			) ? "" : System.Net.WebUtility.HtmlEncode((String) dbQueueName);
						String sAccepting				= (DBNull.Value == dbAcceptingOperator	) ? "" : System.Net.WebUtility.HtmlEncode((String) dbAcceptingOperator);
						String sChatDuration;

						if(DBNull.Value == dbStartTime || DBNull.Value == dbEndTime )
							sChatDuration = "Unknown";
						else
						{
							// StartTime&EndTime are DateTime objects, so computing the difference yields a TimeSpan object directly.
							DateTime	dtStartDateTime	= (DateTime) dbStartTime;
							DateTime	dtEndDateTime	= (DateTime) dbEndTime;

							// Equal or reversed times give the error text instead of a zero or
							// negative duration.
							if(dtEndDateTime > dtStartDateTime )
							{
								TimeSpan	tsDiff			= TimeSpan.FromTicks( dtEndDateTime.Ticks - dtStartDateTime.Ticks );

								sChatDuration = FormatText.FormatTimeSpan( tsDiff, false);
							}
							else
								sChatDuration = "ERROR - Chat start time is not earlier than chat end time";
						}
							
						// This cast unboxes, so the stored value must match ChatType's underlying
						// type. DBNull here throws, and the method returns null.
						ChatType ctType = (ChatType) dbTypeOfChat;

						String sTypeOfChatDescr;

						switch(ctType)
						{
							case(ChatType.IM				): sTypeOfChatDescr = "Instant Message"; break;
							case(ChatType.OperatorForce		): sTypeOfChatDescr = "Operator Forced"; break;
							case(ChatType.OperatorInvite	): sTypeOfChatDescr = "Operator Invite"; break;
							case(ChatType.VisitorInitiated	): sTypeOfChatDescr = "Requested by Visitor" ; break;
							default							: sTypeOfChatDescr = ""; break;
						}

						// The argument order must follow the placeholder numbers in CHAT_SUMMARY.
						sText = string.Format( 	CHAT_SUMMARY,
												sChatName,
												sChatDuration,
												sChatStartTime,
												sTypeOfChatDescr,
												sHostName,
												sIP,
												sSite,
												sQueue,
												sAccepting );
					}

					// In the future, this assumption that the chat wasn't embedded in a survey would not be good.
					DataTable	dtGetSurveyResponseItems		= ds.Tables[1];
					DataTable	dtChatText						= ds.Tables[2];

					// Handle all the surveys
					Hashtable htSurveyItems = SurveyForm.LoadChatSurveyItems( dtGetSurveyResponseItems);

					// Hashtable enumeration order is not defined, so surveys may appear in any
					// order.
					foreach( DictionaryEntry de in htSurveyItems)
					{
						String sFormattedSurvey = SurveyForm.FormatChatSurvey( de.Value as Hashtable, (ChatSurveyType) de.Key);

						if( null != sFormattedSurvey && sFormattedSurvey.Length > 0)
							sText += sFormattedSurvey;
					}

					if(-1==iChatTextColumn)
						iChatTextColumn = dtChatText.Columns["Text"].Ordinal;

					// Chat text is appended as stored, without encoding. A null or non-string cell
					// adds nothing.
					foreach(DataRow dr in dtChatText.Rows)
						sText += dr[iChatTextColumn] as string;

					sHtmlChat = sText + "<BR><BR>";
				}
			}
			catch( Exception e)
			{
				// Any failure returns null, never partial HTML.
				System.Diagnostics.Trace.WriteLine( e.ToString());
				sHtmlChat = null;
			}

			return sHtmlChat;			
		}
	}
}

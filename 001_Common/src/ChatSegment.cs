using System;
using System.Data;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// Summary description for ChatSegment.
	/// </summary>
	/// 
	[Serializable]
	public class ChatSegment
	{		
		/// <summary>
		/// Leaves session cookie, privacy, queue, audio and chat name at their defaults. Chat style
		/// stays "" from its field initializer.
		/// </summary>
		public ChatSegment( int nIMID, 
							int nOpFromID, 
							int nOpToID, 
							SegmentAction action, 
							string sMessage, 
							DateTime dtTimestamp)
		{
			m_nChatID			= nIMID;
			m_nOperatorID		= nOpFromID;		
			m_nTargetOperatorID	= nOpToID;			
			m_SegmentAction		= action;
			m_sHtmlText			= sMessage;
			m_Timestamp			= dtTimestamp;
		}

		/// <summary>
		/// Timestamp keeps the construction-time UtcNow from the field initializer. htmlText must
		/// not be null, because HtmlText and Text lock on that string.
		/// </summary>
		public ChatSegment( int		nChatID,
							string	sChatName,
							int		nOperatorID,
							Guid	guidSessionCookie,
							bool	bPrivate,
							SegmentAction SegmentAction,
							string	htmlText,
							int		nTargetOperatorID,
							int		nTargetQueue,
							ChatAudio	Audio)
		{

			m_sChatName					= sChatName;
			m_nChatID					= nChatID;
			m_nOperatorID				= nOperatorID;
			m_guidSession				= guidSessionCookie;
			m_bPrivate					= bPrivate;
			m_SegmentAction				= SegmentAction;
			m_sHtmlText					= htmlText;
			m_nTargetOperatorID			= nTargetOperatorID;
			m_nTargetQueue				= nTargetQueue;
			m_ChatAudio					= Audio;
		}

		/// <summary>
		/// Every column is cast directly, so a missing column or a DBNull value throws.
		/// segmentAction and audio must hold Int32 values, because other integer widths fail to
		/// unbox.
		/// </summary>
		public ChatSegment(DataRow row)
		{
			m_Timestamp				= DateTime.UtcNow;
			// Rows other than RequestChat never set the style, so it needs a non-null value for
			// the lock in ChatStyle.
			m_sChatStyle			= "";

			m_nChatID				= (int) row[ "chatID" ];
			m_nOperatorID			= (int) row[ "operatorID" ];
			m_guidSession			= (Guid)  row[ "sessionCookie" ];
			m_bPrivate				= (bool) row[ "private" ];
			m_SegmentAction			= (SegmentAction) (int) row[ "segmentAction" ];
			m_sHtmlText				= (string) row[ "htmlText" ];
			m_Timestamp				= (DateTime) row[ "timestamp" ];
			m_nTargetOperatorID		= (int) row[ "targetOperatorID"];
			m_nTargetQueue			= (int) row[ "targetQueue"];
			m_ChatAudio				= (ChatAudio) (int) row[ "audio"];
			m_sChatName				= (string) row[ "chatName"];

			if(SegmentAction.RequestChat == m_SegmentAction)
			{
				// The chat type is embedded in the ChatSegment, rather than
				//  in the row.

				m_sChatStyle		= (string) row[ "chatStyle" ];
			}
		}

		/// <summary>
		/// System messages carry no header.
		/// </summary>
		public static string FormatSystemSegment( string sText)
		{
			return FormatSegment( "", sText, SegmentFormat.SystemMessage);
		}

		/// <summary>
		/// Header and text are inserted as given, so callers must HTML-encode them. Text only
		/// decodes &amp;amp;, &amp;quot;, &amp;gt; and &amp;lt;. Any other format yields "".
		/// </summary>
		public static string FormatSegment( string			sHeader,
											string			sText,
											SegmentFormat	format)
		{
			// This function wraps a segment of text with HTML
			//  tags, based on the nature of the format requested.
			//  You can then concatenate segments, and the result
			//  is a full chat history.

			// Avoid referencing the style sheet multiple times, by
			//  pulling these constants up to the top.

			const String DIV_TEXT	= "<DIV class='text'>";
			// These class strings must match those searched in Text character for character, since
			// that search is case-sensitive. They must also match the selectors in SmartStyles.
			const String DIV_PRIVATE= "<DIV class='privateText'>";
			const String DIV_SYS_MSG= "<DIV class='systemMsg'>";
			const String DIV_END	= "</DIV>";

			string sResult;

			switch(format)
			{
				// Text from the operator
				case SegmentFormat.Operator:
						sResult = "<DIV CLASS='operator'>"	+
									"<DIV class='header'>"	 +
									sHeader +
									"</DIV>"				+
									DIV_TEXT +	
									sText	 +
									DIV_END	 +
									DIV_END;
						break;
				// Operator's private text
				case SegmentFormat.OperatorPrivate:
						sResult = "<DIV CLASS='operator'>"	+
							"<DIV class='header'>"	 +
							sHeader +
							"</DIV>"				+
							DIV_PRIVATE +	
							sText	 +
							DIV_END	 +
							DIV_END;
						break;
				// The visitor's text
				case SegmentFormat.Visitor:
						sResult = "<DIV CLASS='visitor'>"	+
							"<DIV class='header'>"	 +
							sHeader +
							"</DIV>"				+
							DIV_TEXT +	
							sText	 +
							DIV_END	 +
							DIV_END;
						break;
				// System messages
				case SegmentFormat.SystemMessage:
						sResult = DIV_SYS_MSG	 +
								  sText	 +
								  DIV_END;
						break;

				default:
						sResult = "";
						break;
			}

			return sResult;
		}

		// Read only properties
		public string	ChatName			{ get{ return m_sChatName;			} }
		public int		ChatID				{ get{ return m_nChatID;			} }
		public int		OperatorID			{ get{ return m_nOperatorID;		} }
		public Guid		SessionCookie		{ get{ return m_guidSession;		} }
		public bool		IsPrivate			{ get{ return m_bPrivate;			} }
		public SegmentAction	SegmentAction		{ get{ return m_SegmentAction;		} }
		public DateTime	Timestamp			{ get{ return m_Timestamp;			} }
		public int		TargetOperatorID	{ get{ return m_nTargetOperatorID;	} }
		public int		TargetQueue			{ get{ return m_nTargetQueue;		} }
	
		// Writable properties
		public string Text
		{
			get
			{
				string sPlainText = null;
			
				// Locks the current string instance, so m_sHtmlText must be non-null here.
				lock(m_sHtmlText)
				{
					// This routine takes apart the formatting that was added to the
					//  segment when it was passed by the http server.  If we don't find
					//  any of the expected formatting, we simply return the raw text.

					// We expect to find it encapsulated in either a 'text' 'privateText' or 'systemMsg'
					//  div tag.

					string DIV_TEXT			= "<DIV class='text'>";
					string DIV_PRIVATE		= "<DIV class='privateText'>";
					string DIV_SYS_MSG		= "<DIV class='systemMsg'>";
					string DIV_END			= "</DIV>";

					// Search for the text of this chat segment
					int nStartIndex = m_sHtmlText.IndexOf( DIV_TEXT);
		
					// If we didn't find the div, the text may be private or a system message
					if( -1 != nStartIndex)
					{
						// Strip off the portion of the string we already found
						sPlainText = m_sHtmlText.Substring( nStartIndex + DIV_TEXT.Length, m_sHtmlText.Length -  (nStartIndex + DIV_TEXT.Length));

						// Find the end div
						sPlainText = sPlainText.Substring(0, sPlainText.IndexOf( DIV_END));
					}
					else
					{
						// This text may be marked as private
						nStartIndex = m_sHtmlText.IndexOf( DIV_PRIVATE);
						if( -1 != nStartIndex)
						{
							// Strip off the portion of the string we already found
							sPlainText = m_sHtmlText.Substring( nStartIndex + DIV_PRIVATE.Length, m_sHtmlText.Length -  (nStartIndex + DIV_PRIVATE.Length));

							// Find the end div
							sPlainText = sPlainText.Substring(0, sPlainText.IndexOf( DIV_END));
						}
						else
						{
							// The text may represent a system message
							nStartIndex = m_sHtmlText.IndexOf( DIV_SYS_MSG);
							if( -1 != nStartIndex)
							{
								// Strip off the portion of the string we already found
								sPlainText = m_sHtmlText.Substring( nStartIndex + DIV_SYS_MSG.Length, m_sHtmlText.Length -  (nStartIndex + DIV_SYS_MSG.Length));

								// Find the end div
								sPlainText = sPlainText.Substring(0, sPlainText.IndexOf( DIV_END));
							}
							else
								sPlainText = m_sHtmlText;
						}
					}

				} // Exit lock

				// Example: "<DIV class='systemMsg'>a &lt;b&gt;</DIV>" becomes "a <b>".
				if( null != sPlainText)
				{
					// Change the HTML codes into the proper unicode characters
					sPlainText = sPlainText.Replace( "&amp;", "&");
					sPlainText = sPlainText.Replace( "&quot;", "\"");
					sPlainText = sPlainText.Replace( "&gt;",  ">");
					sPlainText = sPlainText.Replace( "&lt;",  "<");
				}

				return sPlainText;
			}
		}

		// Provide raw access to HTML text.  This is needed when
		//  chat is transferred, because the html text gets
		//  modified when it goes from one server that has
		//  a visitor to another.
		public string HtmlText
		{
			get
			{
				string sHtmlText;

				lock(m_sHtmlText)
				{
					sHtmlText = m_sHtmlText;
				}

				return sHtmlText;
			}

			// A null value makes later reads of Text and HtmlText throw on the lock.
			set
			{
				lock(m_sHtmlText)
				{	
					m_sHtmlText = value;
				}
			}
		}

		// Writable properties
		public ChatAudio Audio
		{
			get { return m_ChatAudio; }
			set { m_ChatAudio = value; }
		}

		public string ChatStyle
		{
			get
				{
					string sReturnThis;

					lock(m_sChatStyle)
					{
						sReturnThis = m_sChatStyle;
					}

					return sReturnThis;
				}

			// A null value makes the next lock here throw.
			set
				{
					lock(m_sChatStyle)
					{
						m_sChatStyle = value;
					}
				}
		}

		// ChatSegment private data members
		int						m_nChatID;
		int						m_nOperatorID;
		Guid					m_guidSession;
		bool					m_bPrivate;
		SegmentAction			m_SegmentAction;
		/// <summary>
		/// Field initializers run before any constructor body. Constructors that do not assign
		/// these fields keep UtcNow and "".
		/// </summary>
		DateTime				m_Timestamp = DateTime.UtcNow;
		string					m_sHtmlText;
		int						m_nTargetOperatorID;
		int						m_nTargetQueue;
		string					m_sChatStyle = "";
		ChatAudio				m_ChatAudio;
		string					m_sChatName;

	}
}

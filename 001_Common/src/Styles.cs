using System;
using System.Collections;

namespace FenvaLio.SightMax
{
	// This class encapsulates the style sheet with a styles function that formats
	//  it according to XHTML / CSS standards.
	public class SmartStyles
	{	
		/// <summary>
		/// Builds a new table on each call. Keys are CSS selectors that must match the class names
		/// written by ChatSegment.FormatSegment. Add throws on a duplicate key.
		/// </summary>
		public static Hashtable		Styles()
		{
			// The operator version and the online version of this item must stay in sync.
			// Do not add values here without checking for impacts.
			Hashtable styles = new Hashtable();

			styles.Add( "body"				, "font-family: arial, veranda, helvetica, san-serif; font-size: 12px; margin: 2px");
			styles.Add( ".operator"			, "width: 100%; background-color: #ECF2F9; padding: 3px;");
			styles.Add( ".operator .header ", "width: 100%; color: #A80000; font-weight:bold;");
			styles.Add( ".operator .text"	, "width: 100%; color: #000000; margin-left: 10px;");

			styles.Add( ".visitor"			, "width: 100%; background-color: #FFFFFF; padding: 3px;");
			styles.Add( ".visitor .header"	, "width: 100%; color: #000000; font-weight:bold;");
			styles.Add( ".visitor .text"	, "width: 100%; color: #000000; margin-left: 10px;");

			styles.Add( ".systemMsg"		, "width: 100%; color: #3A6587; font-weight: bold; padding: 3px;");

			// Summary heading at the top of the transcript
			styles.Add( ".tabletextheading"	, "width: 100%; color: #FFFFFF; font-weight: bold; padding: 3px; font-size: 12px");

			// Summary table
			styles.Add( ".tabletext"		, "width: 100%; color: #3A6587; padding: 3px; font-size: 12px");

			// Survey text in the transcript
			styles.Add( ".privateText"		, "width: 100%; color: #669999; padding: 3px;");
			styles.Add( ".surveyheading"	, "background-color: #3A6587; color: #FFFFFF; font-weight: bold; padding: 3px; margin-top: 10px; font-size: 12px");
			styles.Add( ".surveyitemheading", "width: 100%; color: #3A6587; font-weight: bold; padding: 3px; margin-top: 10px; font-size: 12px");
			styles.Add( ".surveyresponse"	, "width: 100%; color: #228855; font-size: 10px; margin-left: 25px;");
			styles.Add( ".surveyresponse2"	, "width: 100%; color: #3A6587; font-weight: bold; padding: 3px; margin-top: 10px; font-size: 12px");

			return styles;
		}

		public static string	StylesString()
		{
			string	sReturnThis = "";	
			string	sKey, sValue;

			// Loop through the hashtable, and create a
			//  string containing all of them.

			foreach( DictionaryEntry styleDef in Styles())
			{
				sKey = styleDef.Key as String;
				sValue = styleDef.Value as String;

				// Doubled braces are literal. The body entry becomes "   body\t\t{ font-family:
				// ... }\r\n".
				sReturnThis += string.Format( "   {0}\t\t{{ {1} }}\r\n", sKey, sValue);
			}

			// An empty table yields "" rather than an empty STYLE element.
			if(sReturnThis.Length > 0)
				sReturnThis = string.Format( "<STYLE>\r\n{0}</STYLE>", sReturnThis);

			return sReturnThis;
		}
	}
}

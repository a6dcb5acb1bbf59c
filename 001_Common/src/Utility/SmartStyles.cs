/*
 * Builds, once per process in the static constructor, a table that maps CSS selectors for
 * operator, visitor, system, table and survey text to their declarations. It then renders that
 * table into an HTML STYLE block and into a copy escaped for embedding in JavaScript. Both strings
 * are computed only once, so later edits to StylesHashtable do not change them.
 */
using System;
using System.Collections;
using System.Web;

namespace FenvaLio.SightMax.Utility
{
    public class SmartStyles
    {
        /// <summary>
        /// Holds the STYLE element with one rule per line, or an empty string if the table is
        /// empty.
        /// </summary>
        public static string  StylesString;
        /// <summary>
        /// Same text as StylesString, with carriage returns, line feeds and tabs turned into
        /// backslash escape sequences.
        /// </summary>
        public static string  StylesStringJS;
        /// <summary>
        /// Maps each selector to its declaration text. It is filled only by the static constructor
        /// below.
        /// </summary>
        public static Hashtable  StylesHashtable;



        // Styles for all message text inside arrows.

        // Note that the style that selects the message text
        // (e.g., .operator) is automatically applied to every child.
        private static string s_operatorStyle = ".operator";
        /// <summary>
        /// Static field initializers run before the static constructor body, so these selectors are
        /// already set when they are used as keys below.
        /// </summary>
        private static string s_operatorHeaderStyle = ".operator .header ";
        private static string s_operatorTextStyle = ".operator .text";

        private static string s_visitorStyle = ".visitor";
        private static string s_visitorHeaderStyle = ".visitor .header";
        private static string s_visitorTextStyle = ".visitor .text";

        // System (meaning website) messages that should be styled.
        private static string s_systemMessagesStyle = ".systemMsg";
        private static string s_tabletextheadingStyle = ".tabletextheading";
        private static string s_tabletextStyle = ".tabletext";
        private static string s_privateTextStyle = ".privateText";


        private static string s_surveyheadingStyle = ".surveyheading";
        private static string s_surveyitemheadingStyle = ".surveyitemheading";
        private static string s_surveyresponseStyle = ".surveyresponse";
        private static string s_surveyDefaultStyle = ".surveyresponse2";


        static SmartStyles()
        {
            // Hashtable.Add throws on a duplicate key. Two selectors with the same text would make
            // type initialization fail, and every later use of the class would throw
            // TypeInitializationException.
            StylesHashtable = new System.Collections.Hashtable() ;


            // The master style for the page.

            StylesHashtable.Add("body", "font-family: arial, veranda, helvetica, san-serif; font-size: 12px; margin: 2px");

            // Note that the style that selects the message text
            // (e.g., .operator) is automatically applied to every child.

            StylesHashtable.Add(s_operatorStyle, "width: 100%; background-color: #e0edff; padding: 3px;");
            StylesHashtable.Add(s_operatorHeaderStyle, "width: 100%; color: #A80000; font-weight:bold;");
            StylesHashtable.Add(s_operatorTextStyle, "width: 100%; color: #000000; margin-left: 10px;");

            StylesHashtable.Add(s_visitorStyle, "width: 100%; background-color: #FFFFFF; padding: 3px;");
            StylesHashtable.Add(s_visitorHeaderStyle, "width: 100%; color: #000000; font-weight:bold;");
            StylesHashtable.Add(s_visitorTextStyle, "width: 100%; color: #000000; margin-left: 10px;");

            // System (meaning website) messages that should be styled.
            StylesHashtable.Add(s_systemMessagesStyle, "width: 100%; color: #000000; background-color: #eeeeee; font-weight: bold; padding: 3px;");
            StylesHashtable.Add(s_tabletextheadingStyle, "width: 100%; color: #FFFFFF; font-weight: bold; padding: 3px; font-size: 14px");
            StylesHashtable.Add(s_tabletextStyle, "width: 100%; color: #3A6587; padding: 3px; font-size: 12px");
            StylesHashtable.Add(s_privateTextStyle, "width: 100%; color: #669999; padding: 3px;");


            // Survey messages
            StylesHashtable.Add(s_surveyheadingStyle, "color: #3A6587; font-weight: bold; padding: 3px; margin-top: 10px; font-size: 14px");
            StylesHashtable.Add(s_surveyitemheadingStyle, "width: 100%; color: #3A6587; font-weight: bold; padding: 3px; margin-top: 10px; font-size: 12px");
            StylesHashtable.Add(s_surveyresponseStyle, "width: 100%; color: #228855; font-size: 10px; margin-left: 25px;");
            StylesHashtable.Add(s_surveyDefaultStyle, "width: 100%; color: #3A6587; font-weight: bold; padding: 3px; margin-top: 10px; font-size: 12px");



            // Build style strings.

            string sStyles = "";
            // Hashtable enumeration order is not the order of the Add calls, so the rules can come
            // out in any order. A new rule must not rely on appearing after another rule of equal
            // specificity.
            foreach (DictionaryEntry de in StylesHashtable)
            {
                string key = de.Key as string;
                string val = de.Value as string;
                // Doubled braces are literal braces. Each rule becomes three spaces, the selector,
                // two tabs, the declarations inside braces, and a CRLF.
                sStyles += string.Format("   {0}\t\t{{ {1} }}\r\n", key, val);
            }

            if (sStyles.Length > 0)
            {
                sStyles = string.Format("<STYLE>\r\n{0}</STYLE>",  sStyles);
            }

            StylesString = sStyles;

            // Line terminators and tabs need to be escaped for javascript.
            sStyles = sStyles.Replace("\r", "\\r");
            // Only these three characters are escaped; every other character passes through
            // unchanged.
            sStyles = sStyles.Replace("\n", "\\n");
            sStyles = sStyles.Replace("\t", "\\t");

            StylesStringJS = sStyles;
        }



    }
}

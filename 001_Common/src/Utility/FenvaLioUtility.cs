/*
 * Static helpers. One starts an asynchronous DNS lookup for the host of a URL. The other
 * translates a text segment by fetching a translation web page over HTTP and cutting the
 * translated text out of its HTML. Translation returns an empty string whenever no translation is
 * wanted or none is found.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Net;
using System.Web;
using System.Net.NetworkInformation;
using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.Utility
{
    public class HelperUtility
    {
        /// <summary>
        /// The pattern matches the div that holds the translated text; TranslatedSegment then cuts
        /// the content out of the whole match.
        /// </summary>
        private const string ltrRegEx = "<div id=result_box .*?>(.*?)<\\/div>";

        public static void GetIPFromURL(string sURL, AsyncCallback OnIPResolved)
        {
            // The Uri constructor throws on a string that is not an absolute URI; when the host is
            // empty no lookup starts and OnIPResolved is never called.
            Uri url = new Uri(sURL);
            if (url.Host.Length > 0)
            {
                // The callback must pass its IAsyncResult to Dns.EndGetHostAddresses to get the
                // addresses; no state object is passed.
                Dns.BeginGetHostAddresses(url.Host, OnIPResolved, null);
            }
        }

        public static string TranslatedSegment(SegmentTranslatedType translateFrom, SegmentTranslatedType translateTo, string text)
        {
            // Only German-French in either direction and pairs with English on one side get
            // through: es to fr, or en to en, returns an empty string at once.
            if (!(translateFrom == SegmentTranslatedType.de && translateTo == SegmentTranslatedType.fr) &&
                !(translateFrom == SegmentTranslatedType.fr && translateTo == SegmentTranslatedType.de))
            {
                if ((translateFrom == translateTo) ||
                    (translateFrom != SegmentTranslatedType.en && translateTo != SegmentTranslatedType.en))
                {
                    return "";
                }
            }

            string m_convertTo = "";
            // Enum names cannot hold a hyphen, so the two Chinese variants are mapped to their
            // hyphenated codes; every other value uses its enum name.
            if (translateTo == SegmentTranslatedType.zh_CN)
            {
                m_convertTo = "zh-CN";
            }
            else if (translateTo == SegmentTranslatedType.zh_TW)
            {
                m_convertTo = "zh-TW";
            }
            else
            {
                m_convertTo = translateTo.ToString();
            }

            string m_convertFrom = "";

            if (translateFrom == SegmentTranslatedType.zh_CN)
            {
                m_convertFrom = "zh-CN";
            }
            else if (translateFrom == SegmentTranslatedType.zh_TW)
            {
                m_convertFrom = "zh-TW";
            }
            else
            {
                m_convertFrom = translateFrom.ToString();
            }

            // UrlEncode keeps spaces and symbols in the text from breaking the query string.
            String webUrl = String.Format("http://google.com/translate_t?langpair={0}|{1}&text={2}", m_convertFrom, m_convertTo, HttpUtility.UrlEncode(text));
            String result = "";
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(webUrl);
            http.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

            // Network or HTTP errors from GetResponse are not caught and reach the caller.
            HttpWebResponse httpResponse = (HttpWebResponse)http.GetResponse();
            using (Stream stream = httpResponse.GetResponseStream())
            {
                using (StreamReader objReader = new StreamReader(stream))
                {

                    string strResponse = objReader.ReadToEnd();
                    Regex rtext = new Regex(HelperUtility.ltrRegEx);
                    Match mresult = rtext.Match(strResponse);

                    if (mresult.Success)
                    {
                        // Group 0 is the whole match, tags included: for <div id=result_box
                        // dir=ltr>Hallo</div>, cutting after the first > gives Hallo</div>, and
                        // cutting at the next < leaves Hallo.
                        result = mresult.Groups[0].Captures[0].Value;
                        int iopenTag = result.IndexOf(">") + 1;
                        result = result.Substring(iopenTag);
                        int iclosingTag = result.IndexOf("<");
                        result = result.Substring(0, iclosingTag);
                        result.Replace("<br>", "");
                    }
                    objReader.Close();
                }
                stream.Close();

            }
            httpResponse.Close();
            // An answer equal to the input, ignoring case, counts as no translation and gives an
            // empty string; a page with no match gives one too.
            if (text.ToLower() == result.ToLower())
            {
                return "";
            }
            return result;
        }
    }
}

/*
 * Splits an HTTP or HTTPS referrer into protocol, host and query string. It then matches the host
 * against a list of search engines to get a display name, an image index and a keyword parameter,
 * and extracts the search keywords. The constructor does all the parsing once and stores the
 * results in private fields that the read-only properties expose; anything not found keeps its
 * default of empty string, false or -1. Parsing works on a lowercase copy of the referrer. The
 * encoded referrer is rebuilt from the original text, with only the keyword span URL-encoded.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using FenvaLio.SightMax.Data.SearchEngine;
using System.Web;

namespace FenvaLio.SightMax.Data.Referrer
{
    public class HttpReferrerDetails
    {
        public bool HttpProtocol
        {
            get { return m_bHttpProtocol; }
        }
        public string Referrer
        {
            get { return m_sReferrer; }
        }
        public string EncodedReferrer
        {
            get
            {
                return m_sEncodedReferrer;
            }
        }

        public bool Secure
        {
            get { return m_bSecure; }
        }
        public string Protocol
        {
            get { return m_sProtocol; }
        }

        public string Domain
        {
            get { return m_sDomain; }
        }
        public string QueryString
        {
            get { return m_sQueryString; }
        }

        public string DisplayName
        {
            get { return m_sDisplayName; }
        }
        public string SearchKeywordToken
        {
            get { return m_sSearchKeywordToken; }
        }
        public string SearchKeywords
        {
            get { return m_sSearchKeywords; }
        }

        public int ImageIndex
        {
            get { return m_nImageIndex; }
        }

        private bool m_bHttpProtocol = false;
        private bool m_bSecure = false;

        private string m_sReferrer = "";
        private string m_sEncodedReferrer = "";
        private string m_sProtocol = "";
        private string m_sDomain = "";
        private string m_sQueryString = "";

        private string m_sDisplayName = "";
        private string m_sSearchKeywordToken = "";
        private string m_sSearchKeywords = "";
        private int m_nStartKeywordIndex = -1;
        private int m_nEndKeywordIndex = -1;


        private int m_nImageIndex = -1;

        /// <summary>
        /// engines is scanned in array order and the first matching entry wins. sReferrer must not
        /// be null, because it is lowercased before any error handling begins.
        /// </summary>
        public HttpReferrerDetails(SearchEngineInfo[] engines, string sReferrer)
        {
            m_sReferrer = sReferrer;
            GetSearchEngineInfo(engines);
        }

        private void GetSearchEngineInfo(SearchEngineInfo[] engines)
        {
            // Keyword offsets found in this lowercase copy are also used to cut the original
            // m_sReferrer, so the two strings are taken to line up character for character.
            string s = m_sReferrer.ToLower();
            // A referrer that is neither http nor https returns here, leaving HttpProtocol false
            // and EncodedReferrer empty.
            if (s.StartsWith("http://"))
            {
                m_sProtocol = "http";
            }
            else if (s.StartsWith("https://"))
            {
                m_sProtocol = "https";
                m_bSecure = true;
            }
            else
            {
                // The referrer won't be parsable.
                return;
            }

            m_bHttpProtocol = true;

            // Any exception, such as a Substring out of range, stops parsing with the fields set
            // so far and is only written to the trace.
            try
            {
                // 7 and 8 are the lengths of the http and https scheme prefixes, so the host
                // starts right after the double slash.
                int nDomainStart = m_bSecure ? 8 : 7;

                // Find the end of the domain name
                int nEndDomainIndex = s.IndexOfAny(new char[] { (char)'/', (char)'\\' }, nDomainStart);
                // The host ends at the first forward slash or backslash. With neither, the rest of
                // the string is the host, including any query that follows it.
                if (-1 == nEndDomainIndex)
                {
                    // Get the rest of the string.
                    nEndDomainIndex = s.Length;
                }
                m_sDomain = s.Substring(nDomainStart, nEndDomainIndex - nDomainStart);


                // A query is sought only when something follows the host's closing slash. The text
                // after the first '?' becomes QueryString, and a '?' at the very end yields none.
                if (s.Length > nEndDomainIndex + 1)
                {
                    int nStartQueryStringIndex = s.IndexOfAny(new char[] { (char)'?' }, nEndDomainIndex);

                    if (-1 != nStartQueryStringIndex && s.Length > nStartQueryStringIndex + 1)
                    {
                        nStartQueryStringIndex++;
                        m_sQueryString = s.Substring(nStartQueryStringIndex, s.Length - nStartQueryStringIndex);
                    }
                }

                if ("" != m_sDomain)
                {
                    // Try to match to a known search engine.
                    foreach (SearchEngineInfo sei in engines)
                    {
                        // NameCheck is a plain substring test on the host, so an entry matches any
                        // host that contains it.
                        if (-1 != m_sDomain.IndexOf(sei.NameCheck))
                        {
                            m_sDisplayName = sei.DisplayName;
                            m_nImageIndex = sei.ImageIndex;

                            int nStartKeywordIndex = 0, keywordLen = 0;
                            m_sSearchKeywordToken = SearchKeywordPositionForKnownEngine(s, nEndDomainIndex,
                                out nStartKeywordIndex, out keywordLen, sei);

                            // Keywords are kept only when a token was found and a non-empty value
                            // starts after the host. The host test rejects a last slash that sits
                            // in the scheme's double slash.
                            if (m_sSearchKeywordToken.Length > 0 && nEndDomainIndex < nStartKeywordIndex && keywordLen > 0)
                            {
                                m_sSearchKeywords = s.Substring(nStartKeywordIndex, keywordLen);
                                m_nStartKeywordIndex = nStartKeywordIndex;
                                m_nEndKeywordIndex = nStartKeywordIndex + keywordLen;
                            }

                            break;
                        }
                    }

                    // No engine matched, so the host itself becomes the display name and common
                    // query parameter names are tried instead.
                    if ("" == m_sDisplayName)
                    {
                        m_sDisplayName = m_sDomain;

                        int nStartKeywordIndex = 0, keywordLen = 0;
                        m_sSearchKeywordToken = SearchKeywordPositionForUnknownEngine(s,
                            out nStartKeywordIndex, out keywordLen);

                        if (m_sSearchKeywordToken.Length > 0 && nEndDomainIndex < nStartKeywordIndex && keywordLen > 0)
                        {
                            m_sSearchKeywords = s.Substring(nStartKeywordIndex, keywordLen);
                            m_nStartKeywordIndex = nStartKeywordIndex;
                            m_nEndKeywordIndex = nStartKeywordIndex + keywordLen;
                        }
                    }
                }

                // Encode Search Keywords
                {
                    // Example: with q=red+shoes&p=2 in the query, the keywords are red+shoes. The
                    // encoded referrer keeps the text around that span and replaces the span with
                    // red%2bshoes. SearchKeywords is then decoded to red shoes, because UrlDecode
                    // turns a plus into a space.
                    if (0 < m_sSearchKeywords.Length)
                    {
                        string sEncoded = m_sReferrer.Substring(0, m_nStartKeywordIndex);
                        sEncoded += HttpUtility.UrlEncode(m_sSearchKeywords);

                        if (m_sReferrer.Length > m_nEndKeywordIndex)
                        {
                            sEncoded += m_sReferrer.Substring(m_nEndKeywordIndex, m_sReferrer.Length - m_nEndKeywordIndex);
                        }

                        // This encoded string can be parsed client side.
                        m_sEncodedReferrer = sEncoded;

                        m_sSearchKeywords = HttpUtility.UrlDecode(m_sSearchKeywords);
                    }
                    else
                    {
                        // Without keywords, the encoded referrer is the referrer unchanged.
                        m_sEncodedReferrer = m_sReferrer;
                    }
                }
            }
            catch (Exception e)
            {
                // Fail silently, just don't fill in the blanks.
                Trace.WriteLine("" + e.ToString());
            }
        }

        /// <summary>
        /// For a matched engine, a null SearchKeywordToken means the keywords are the last path
        /// segment, and an empty one means the engine has none. Otherwise the token is a
        /// comma-separated list of parameter names, tried in list order. Returns the token found,
        /// or an empty string.
        /// </summary>
        private string SearchKeywordPositionForKnownEngine(string sReferrer, int nEndDomainIndex, out int nSearchKeywordIndex, out int nSearchKeywordLen, SearchEngineInfo sei)
        {
            string found = "";

            nSearchKeywordIndex = -1;
            nSearchKeywordLen = 0;
            if (sei.SearchKeywordToken == null)
            {
                if (sReferrer.Length > nEndDomainIndex)
                {
                    // The last slash anywhere in the string is used. A trailing slash gives no
                    // keyword, since nothing follows it.
                    nSearchKeywordIndex = sReferrer.LastIndexOfAny(new char[] { (char)'/' });
                    if (-1 != nSearchKeywordIndex && sReferrer.Length > nSearchKeywordIndex + 1)
                    {
                        nSearchKeywordIndex = nSearchKeywordIndex + 1;
                        nSearchKeywordLen = sReferrer.Length - nSearchKeywordIndex;
                        found = "End of URL";
                    }
                }
            }
            else if (sei.SearchKeywordToken.Length != 0)
            {
                string[] tokens = sei.SearchKeywordToken.Split((char)',');
                foreach (string token in tokens)
                {
                    string ss = token + "=";
                    // Requiring ? or & before the name means token q matches q= but not aq=. The
                    // search starts at the end of the host, so the host text is never matched.
                    Match m = new Regex("[?&]" + Regex.Escape(ss)).Match(sReferrer, nEndDomainIndex);   // the whole parameter name
                    // m.Index points at the ? or &. With '?' at 29 and token q=, the name starts
                    // at 30 and the value at 32.
                    nSearchKeywordIndex = m.Success ? m.Index + 1 : -1;
                    if (-1 != nSearchKeywordIndex)
                    {
                        nSearchKeywordIndex = nSearchKeywordIndex + ss.Length;
                        // The value ends at the next ? or &, or at the end of the string. An empty
                        // value gives length 0, which the caller rejects.
                        int nEndQueryIndex =
                            sReferrer.IndexOfAny(new char[] { (char)'?', (char)'&' }, nSearchKeywordIndex);
                        if (-1 == nEndQueryIndex)
                        {
                            nSearchKeywordLen = sReferrer.Length - nSearchKeywordIndex;
                        }
                        else
                        {
                            nSearchKeywordLen = nEndQueryIndex - nSearchKeywordIndex;
                        }
                        found = ss;
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Does the same lookup for hosts no engine matched, with a fixed list of names searched
        /// from the start of the string. List order, not position in the URL, decides which name
        /// wins.
        /// </summary>
        private string SearchKeywordPositionForUnknownEngine(string sReferrer,
            out int nStartIndex, out int nLen)
        {
            string found = "";

            nStartIndex = -1;
            // Without a match, the start and length stay -1 and the empty token tells the caller
            // nothing was found.
            nLen = -1;
            string[] tokens = { "q=", "query=", "keywords=", "search=" };
            foreach (string token in tokens)
            {
                Match m = new Regex("[?&]" + Regex.Escape(token)).Match(sReferrer);   // the whole parameter name
                nStartIndex = m.Success ? m.Index + 1 : -1;
                if (-1 != nStartIndex)
                {
                    nStartIndex = nStartIndex + token.Length;
                    found = token;
                    break;
                }
            }

            // The value runs to the first later ? or &. A token at the very end of the string
            // gives length 0.
            if (-1 != nStartIndex)
            {
                if (sReferrer.Length > nStartIndex)
                {
                    // Assume end of the string

                    int nEnd = -1;
                    foreach (char endChar in new char[] { (char)'?', (char)'&' })
                    {
                        nEnd = sReferrer.IndexOfAny(new char[] { '?', '&' }, nStartIndex);
                        if (-1 != nEnd)
                        {
                            break;
                        }
                    }
                    if (-1 == nEnd)
                    {
                        nLen = sReferrer.Length - nStartIndex;
                    }
                    else
                    {
                        nLen = nEnd - nStartIndex;
                    }
                }
                else
                {
                    nLen = 0;
                }
            }
            return found;
        }
    }
}

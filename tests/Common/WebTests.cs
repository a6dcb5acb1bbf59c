/*
 * Checks that user-agent strings are named as a browser and a platform. It also checks that
 * referrer URLs yield a display name, an icon index, search keywords and an encoded referrer. Both
 * known and unknown engines are tried against the one engine entry.
 */
using FenvaLio.SightMax.Data.Referrer;
using FenvaLio.SightMax.Data.SearchEngine;
using FenvaLio.SightMax.Website;
using Xunit;

namespace SightMax.Tests
{
    public class WebTests
    {
        /// <summary>
        /// Matched by "google." in the host, shown as Google with image index 3, with keywords
        /// taken from the q parameter.
        /// </summary>
        static readonly SearchEngineInfo[] Engines = { new SearchEngineInfo("google.", "Google", "q", 3) };

        [Fact]
        public void UserAgentAndPlatformAreNamed()
        {
            BrowserCapabilities bc = new BrowserCapabilities(false, false, "IE", true, false, "WinNT",
                "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705)");
            Assert.Equal("IE", bc.Browser);
            // "Windows NT 5.2" in the agent string is named Windows 2003.
            Assert.Equal("Windows 2003", bc.Platform);
            Assert.Equal("Firefox", ParseUserAgent.ParseBrowser("Mozilla/5.0 (X11; Linux) Gecko/20100101 Firefox/91.0"));
            Assert.Equal("Windows 98", ParseUserAgent.ParsePlatform("Win98", null));
        }

        [Fact]
        public void UnknownBrowserIsNamedByTheTextBeforeTheSlash()
        {
            // An unrecognized agent is named by the text before its first slash, while a bare
            // Mozilla/4 agent is named Netscape.
            Assert.Equal("Lynx", ParseUserAgent.ParseBrowser("Lynx/2.8.8rel.2 libwww-FM/2.14"));
            Assert.Equal("Netscape", ParseUserAgent.ParseBrowser("Mozilla/4.08 [en] (X11; I; Linux)"));
        }

        [Fact]
        public void SearchKeywordsOfAKnownEngineAreFoundAndEncoded()
        {
            HttpReferrerDetails d = new HttpReferrerDetails(Engines, "http://www.google.de/search?hl=de&aq=f&oq=&q=rote+schuhe");
            Assert.Equal("Google", d.DisplayName);
            Assert.Equal(3, d.ImageIndex);
            Assert.Equal("rote schuhe", d.SearchKeywords);   // q, not the q of aq
            // Only the keyword value is re-encoded ("+" becomes "%2b"); the rest of the URL is
            // unchanged.
            Assert.Equal("http://www.google.de/search?hl=de&aq=f&oq=&q=rote%2bschuhe", d.EncodedReferrer);

            HttpReferrerDetails plain = new HttpReferrerDetails(Engines, "ftp://files.example.com/x");
            // A non-HTTP referrer is flagged and gives empty keywords.
            Assert.False(plain.HttpProtocol);
            Assert.Equal("", plain.SearchKeywords);
        }

        [Fact]
        public void UnknownEngineKeywordsEndAtTheFirstAmpersandOrQuestionMark()
        {
            // For an unknown engine, the display name is the host and the q value ends at the next
            // "&", so "abc".
            HttpReferrerDetails d = new HttpReferrerDetails(Engines, "http://search.example.com/find?aq=f&q=abc&u=http://x.com/?a");
            Assert.Equal("search.example.com", d.DisplayName);
            Assert.Equal("abc", d.SearchKeywords);
        }

        [Fact]
        public void EncodedReferrerKeepsASingleTrailingCharacter()
        {
            // A trailing "&" after the keywords is kept in the encoded referrer.
            HttpReferrerDetails d = new HttpReferrerDetails(Engines, "http://www.google.com/search?q=abc&");
            Assert.Equal("http://www.google.com/search?q=abc&", d.EncodedReferrer);
        }
    }
}

using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FenvaLio.SightMax.Website	{
	/// <summary>
	/// Static helpers that turn the platform and user-agent strings of a request into short display
	/// names.
	/// </summary>
	public class ParseUserAgent	{

		/// <summary>
		/// Parses HttpRequest.Browser.Platform to reveal platform name and version.
		/// </summary>
		/// <param name="sPlatform">The platform in HttpRequest.Browser.Platform.</param>
		/// <param name="sUserAgent">The useragent in HttpRequest.UserAgent,used to reveal NT version.</param>
		/// <returns>A string with formatted platform and version information.</returns>
		public static string ParsePlatform(string sPlatform, string sUserAgent)	{

			// sPlatform must not be null, since it is lowered before any check; only sUserAgent is
			// null-checked.
			string sTemp = sPlatform.ToLower();
			string sPlatformVer;

			// "winnt" is handled here, so the generic "win" branch below never sees it. That
			// branch turns "Win98" into "Windows 98", and leaves "Win" alone and anything starting
			// "wind" unchanged.
			if(sTemp == "winnt")	{
			
				if(sUserAgent != null) {

					/*
						Win2003 Server user-agent: Mozilla/4.0 (compatible; MSIE 6.0; 
						Windows NT 5.2; .NET CLR 1.0.3705)
					*/

					string sUserAgentTemp = sUserAgent.ToLower();

					// The trailing semicolon keeps near misses such as "windows nt 5.21" from
					// matching. Every other NT version, including 5.0 and 5.1, falls through to
					// "Windows NT".
					if(-1 != sUserAgentTemp.IndexOf("windows nt 5.2;"))
						sPlatformVer = "Windows 2003";

					else if(-1 != sUserAgentTemp.IndexOf("windows nt 4.0;"))
						sPlatformVer = "Windows NT 4.0";

					else if(-1 != sUserAgentTemp.IndexOf("windows nt 3.51;"))
						sPlatformVer = "Windows NT 3.51";

					else
						sPlatformVer = "Windows NT";
				}

				else
					sPlatformVer = sPlatform;
			}

			else if(sTemp.StartsWith("win")	// Only work for Win 95,98,NT,...
					&& sTemp.Length > 3		// It can't be only Win9x or WinNT
					&& sTemp[3] != 'd')		// To come out Win and Wind
				sPlatformVer = "Windows " + sPlatform.Substring(3);
			
			else
				sPlatformVer = sPlatform;

			return sPlatformVer;
		}

		/// <summary>
		/// Parses HttpRequest.UserAgent to reveal Browser information.
		/// </summary>
		/// <param name="sUserAgent">The HttpRequest.UserAgent string.</param>
		/// <returns>An string with formatted browser and version information.</returns>
		public static string ParseBrowser(string sUserAgent)	{

			// Null in gives null out; callers must cope with a null browser name.
			if(sUserAgent == null)
				return null;

			/*
				There are a businel of browser in use today and each browser
				reports/extends UserAgent slightly differently to reveal different
				information. However most reports there browser name and informaion in
				the first part of the UserAgent.	
			*/

			string sUserAgentTemp = sUserAgent.ToLower();

			// The first match wins, so order matters. A string holding both "maxthon" and "msie"
			// returns "Maxthon", which is why the generic "msie", "netscape" and "mozilla/5.0"
			// checks come last.
			if(sUserAgentTemp.IndexOf("opera") != -1)
				return "Opera";

			if(sUserAgentTemp.IndexOf("staroffice") != -1)
				return "Star Office";

			if(sUserAgentTemp.IndexOf("beonex") != -1)
				return "Beonex";

			if(sUserAgentTemp.IndexOf("chimera") != -1)
				return "Chimera";

			if(sUserAgentTemp.IndexOf("netpositive") != -1)
				return "NetPositive";

			if(sUserAgentTemp.IndexOf("phoenix") != -1)
				return "Phoenix";

			if(sUserAgentTemp.IndexOf("firefox") != -1)
				return "Firefox";

			if(sUserAgentTemp.IndexOf("safari") != -1)
				return "Safari";

			if(sUserAgentTemp.IndexOf("internet ninja") != -1)
				return "Internet Ninja";

			if(sUserAgentTemp.IndexOf("skipstone") != -1)
				return "SkipStone";

			if(sUserAgentTemp.IndexOf("k-meleon") != -1)
				return "K-Meleon";

			if(sUserAgentTemp.IndexOf("maxthon") != -1)
				return "Maxthon";

			if(sUserAgentTemp.IndexOf("windows ce; ppc;") != -1)
				return "Pocket PC";

			if(sUserAgentTemp.IndexOf("blazer") != -1)
				return "Blazer";

			if(sUserAgentTemp.IndexOf("msie") != -1)
				return "IE";

			if(sUserAgentTemp.IndexOf("netscape") != -1)
				return "Netscape";

			// Past this point, the token before the first "/" is returned as written, so
			// "Lynx/2.8" gives "Lynx". A leading "Mozilla/" with none of the names above gives
			// "Netscape".
			if(sUserAgentTemp.IndexOf("mozilla/5.0") != -1)
				return "Mozilla";

			// Make sense if there is other navigator
			if(sUserAgentTemp.IndexOf(@"/") != -1)	{

				// Mozilla/X.0 (compatible; BrowserName Version; platform)
				if(sUserAgentTemp.Substring(0, sUserAgentTemp.IndexOf(@"/")) != "mozilla")
					return sUserAgent.Substring(0,sUserAgent.IndexOf(@"/"));

				else
					return "Netscape";
			}
			
			// Reached only when there is no "/". The first space-delimited word is cut from the
			// original string, so its case is kept.
			if(sUserAgentTemp.IndexOf(" ") != -1)
				return sUserAgent.Substring(0,sUserAgent.IndexOf(" "));

			// With no slash or space, the whole string is returned, empty included.
			return sUserAgent;
		}
	}
}

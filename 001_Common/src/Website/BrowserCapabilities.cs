/*
 * Carries a visitor's browser flags, browser name, platform and user agent as a data contract so
 * they can be passed between processes. The main constructor refines generic browser names and the
 * platform through ParseUserAgent. The copy constructor duplicates an existing instance field by
 * field.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.Website
{
	/// <summary>
	/// Serializable wrapper that exposes the browser capabilities
	/// that need to be passed along.
	/// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    [Serializable]
    public class BrowserCapabilities : IExtensibleDataObject
	{
		public BrowserCapabilities(
            bool   aol,
            bool   beta,
            string browser,
            bool   cookies,
            bool   crawler,
            string platform,
            string userAgent)
		{
			_aol = aol;
			_beta = beta;
			_cookies = cookies;
			_crawler = crawler;
			_userAgent = userAgent;

            // browser must not be null, since ToLower is called on it. The lowercased copy makes
            // the name test case-insensitive.
            string s = browser.ToLower();
			// For these three generic names, the browser comes from ParseUserAgent.ParseBrowser on
			// the user agent. Any other name is stored as given.
			if (s == "netscape" || s == "unknown" || s == "ie")
			{
				_browser = ParseUserAgent.ParseBrowser(_userAgent);
			}
			else
			{
        _browser = browser;
			}
            // The platform always passes through ParseUserAgent.ParsePlatform, which gets both the
            // reported platform and the user agent.
            _platform = ParseUserAgent.ParsePlatform(platform, _userAgent);
		}

        public BrowserCapabilities(BrowserCapabilities bc)
        {
            _aol = bc.AOL;
            _beta = bc.Beta;
            _browser = bc.Browser;
            _cookies = bc.Cookies;
            _crawler = bc.Crawler;
            _platform = bc.Platform;
            _userAgent = bc.UserAgent;
        }

        /// <summary>
        /// The private setters let DataContractSerializer fill the properties, and it does not run
        /// either constructor. With IsRequired, a missing element makes deserialization fail.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AOL
        {
            get { return _aol; }
            private set { _aol = value; }
        }

        [DataMember(IsRequired = true)]
        public bool Beta
        {
            get { return _beta; }
            private set { _beta = value; }
        }

        [DataMember(IsRequired = true)]
        public bool Cookies
        {
            get { return _cookies; }
            private set { _cookies = value; }
        }

        [DataMember(IsRequired = true)]
        public bool Crawler
        {
            get { return _crawler; }
            private set { _crawler = value; }
        }

        [DataMember(IsRequired = true)]
        public string Platform
        {
            get { return _platform; }
            private set { _platform = value; }
        }

        [DataMember(IsRequired = true)]
        public string UserAgent
        {
            get { return _userAgent; }
            private set { _userAgent = value; }
        }

        [DataMember(IsRequired = true)]
        public string Browser
        {
            get { return _browser; }
            private set { _browser = value; }
        }

        /// <summary>
        /// Keeps members unknown to this contract so they survive a round trip. It is excluded from
        /// binary serialization and hidden from property grids.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }

        private bool _aol;
        private bool _beta;
        private string _browser;
        private bool _cookies;
        private bool _crawler;
        private string _platform;
        private string _userAgent;
    }
}

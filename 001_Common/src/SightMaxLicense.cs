/*
 * Holds the state of a product license. The state covers the MD5 hashes of MAC addresses it is
 * bound to, optional grace and license expiration dates, site and operator counts, a version
 * number and a branding flag. Its mode combines a limit kind (unlimited, site-limited or
 * operator-limited) with a timing state (plain, InGrace, ExpiringLic), or is Initial or DemoMode.
 * SetGraceExpiration and SetLicenseExpiration store a date and can move Mode between variants of
 * the same limit kind, lowering Timeout to the new date. AllowUnlimitedSites,
 * AllowUnlimitedOperators, UsingTimeout and GetValidatedModeString all derive their answers from
 * Mode alone. Static helpers list local adapter MAC addresses through WMI, hash a MAC's six bytes
 * with MD5, and compare byte arrays.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Management;

namespace FenvaLio.SightMax
{
	[Serializable]
	public class SightMaxLicense
	{
        /// <summary>
        /// Fourteen days each. These are only exposed through read-only properties and are not used
        /// elsewhere in this class.
        /// </summary>
        private TimeSpan m_tsInitialDemoPeriod = TimeSpan.FromDays(14);
        private TimeSpan m_tsInitialGracePeriod = TimeSpan.FromDays(14);
        /// <summary>
        /// Cap of 16 entries, enforced by AddMacAddress and AddMD5MacAddress. The hash-list
        /// constructor and the copy constructor add to the list directly.
        /// </summary>
        private int m_nMaxMacAddresses = 16;
        /// <summary>
        /// Each entry is a 16-byte MD5 digest of a 6-byte MAC address, not the address text, so
        /// licenses are matched by hash.
        /// </summary>
        private ArrayList m_arMD5MacAddresses = new ArrayList();
        private DateTime m_dtDemoExpires = DateTime.MinValue;
        private bool m_bFileUsesGracePeriod = false;
        private DateTime m_dtGraceExpriationDate = DateTime.MinValue;
        private bool m_bLicenseFileExpires = false;
        private DateTime m_dtLicenseExpirationDate = DateTime.MinValue;
        private SightMaxLicenseMode m_LicenseMode = SightMaxLicenseMode.Initial;
        /// <summary>
        /// A value of -1 means no limit was supplied. The reader rejects SiteLimit or OperatorLimit
        /// mode when the matching count is still -1.
        /// </summary>
        private int m_nSiteLimit = -1;
        private int m_nOperatorLimit = -1;
        private int m_nLicenseVersion = -1;
        private bool m_bUseSightMaxBranding = true;
        /// <summary>
        /// Stays MinValue until a copy, a direct set, or a mode change in SetGraceExpiration or
        /// SetLicenseExpiration assigns it.
        /// </summary>
        private DateTime m_dtTimeout = DateTime.MinValue;
        /// <summary>
        /// Only set from outside. Within this class it only switches GetValidatedModeString to the
        /// "(Expired!)" texts.
        /// </summary>
        private bool m_TimedOut = false;
        /// <summary>
        /// Lets a reader return a license object that carries its loading error instead of
        /// throwing.
        /// </summary>
        private Exception m_LicenseException = null;

        public SightMaxLicense()
        {
        }

        /// <summary>
        /// Each MAC string is hashed through AddMacAddress. Addresses past the 16-entry cap are
        /// silently dropped, and a malformed address throws. Mode is stored directly and Timeout is
        /// not computed.
        /// </summary>
        public SightMaxLicense(ArrayList arMacAddresses, bool bFileUsesGracePeriod, DateTime dtGraceExpriationDate,
            bool bLicenseFileExpires, DateTime dtLicenseExpiration, SightMaxLicenseMode LicenseMode, int nSiteLimit, int nOperatorLimit)
        {
            foreach (string sMacAddress in arMacAddresses)
                this.AddMacAddress(sMacAddress);
            m_bFileUsesGracePeriod = bFileUsesGracePeriod;
            m_dtGraceExpriationDate = dtGraceExpriationDate;
            m_bLicenseFileExpires = bLicenseFileExpires;
            m_dtLicenseExpirationDate = dtLicenseExpiration;
            this.m_LicenseMode = LicenseMode;
            this.m_nSiteLimit = nSiteLimit;
            this.m_nOperatorLimit = nOperatorLimit;

        }
        /// <summary>
        /// Takes hashes that are already computed. The grace period is always disabled here, with
        /// its date recorded as the current UTC time.
        /// </summary>
        public SightMaxLicense(ArrayList arMD5MacAddresses, bool bLicenseFileExpires, DateTime dtLicenseExpiration, SightMaxLicenseMode LicenseMode, int nSiteLimit, int nOperatorLimit)
        {
            foreach (byte[] baMD5MacAddress in arMD5MacAddresses)
                m_arMD5MacAddresses.Add(baMD5MacAddress);
            m_bFileUsesGracePeriod = false;
            m_dtGraceExpriationDate = DateTime.UtcNow;
            m_bLicenseFileExpires = bLicenseFileExpires;
            m_dtLicenseExpirationDate = dtLicenseExpiration;
            this.m_LicenseMode = LicenseMode;
            this.m_nSiteLimit = nSiteLimit;
            this.m_nOperatorLimit = nOperatorLimit;
        }
        /// <summary>
        /// The setters are called with bAllowModeChange false, so Mode is copied unchanged instead
        /// of being re-derived. The list entries are the same byte-array objects as in the source
        /// license. TimedOut and LicenseException are not copied.
        /// </summary>
        public SightMaxLicense(SightMaxLicense lic)
        {
            foreach (byte[] baMD5Mac in lic.MD5MacAddresses)
                MD5MacAddresses.Add(baMD5Mac);
            SetGraceExpiration(lic.FileUsesGracePeriod, lic.GetGracePeriodExpiration(), false);
            SetLicenseExpiration(lic.LicenseFileExpires, lic.GetLicenseExpiration(), false);
            this.DemoExpirationDate = lic.DemoExpirationDate;
            this.m_LicenseMode = lic.Mode;
            this.m_nSiteLimit = lic.SiteLimit;
            this.m_nOperatorLimit = lic.OperatorLimit;
            this.m_nLicenseVersion = lic.LicenseVersion;
            this.m_bUseSightMaxBranding = lic.UseSightMaxBranding;
            // Timeout follows the dates in use. Demo uses the demo date, a single enabled date is
            // used as is, and when both are enabled the earlier one wins. For example, grace
            // ending in 5 days and license in 30 gives the grace date. With neither enabled,
            // Timeout stays MinValue.
            if (SightMaxLicenseMode.DemoMode == m_LicenseMode)
                m_dtTimeout = this.DemoExpirationDate;
            else if (!m_bFileUsesGracePeriod && m_bLicenseFileExpires)
                m_dtTimeout = m_dtLicenseExpirationDate;
            else if (m_bFileUsesGracePeriod && !m_bLicenseFileExpires)
                m_dtTimeout = m_dtGraceExpriationDate;
            else if (m_bFileUsesGracePeriod && m_bLicenseFileExpires)
                m_dtTimeout = m_dtGraceExpriationDate < m_dtLicenseExpirationDate ? m_dtGraceExpriationDate : m_dtLicenseExpirationDate;
        }

        public DateTime DemoExpirationDate
        {
            get { return m_dtDemoExpires; }
            set {m_dtDemoExpires = value; }
        }

        /// <summary>
        /// True for DemoMode and for every Unlimited and OperatorLimit variant; false for Initial
        /// and every SiteLimit variant. The final `true !=` test is just an inequality check on
        /// OperatorLimitExpiringLic.
        /// </summary>
        public bool AllowUnlimitedSites
        {
            get
            {
                if (this.m_LicenseMode != SightMaxLicenseMode.DemoMode &&
                    this.m_LicenseMode != SightMaxLicenseMode.Unlimited &&
                    this.m_LicenseMode != SightMaxLicenseMode.OperatorLimit &&
                    this.m_LicenseMode != SightMaxLicenseMode.UnlimitedInGrace &&
                    this.m_LicenseMode != SightMaxLicenseMode.OperatorLimitInGrace &&
                    this.m_LicenseMode != SightMaxLicenseMode.UnlimitedExpiringLic &&
                    true != (SightMaxLicenseMode.OperatorLimitExpiringLic == m_LicenseMode)
                    )
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Mirror of AllowUnlimitedSites. It is true for DemoMode and every Unlimited and SiteLimit
        /// variant, and false for Initial and every OperatorLimit variant.
        /// </summary>
        public bool AllowUnlimitedOperators
        {
            get
            {
                if (this.m_LicenseMode != SightMaxLicenseMode.DemoMode &&
                    this.m_LicenseMode != SightMaxLicenseMode.Unlimited &&
                    this.m_LicenseMode != SightMaxLicenseMode.SiteLimit &&
                    this.m_LicenseMode != SightMaxLicenseMode.UnlimitedInGrace &&
                    this.m_LicenseMode != SightMaxLicenseMode.SiteLimitInGrace &&
                    this.m_LicenseMode != SightMaxLicenseMode.UnlimitedExpiringLic &&
                    true != (SightMaxLicenseMode.SiteLimitExpiringLic == m_LicenseMode)
                    )
                    return false;
                return true;
            }
        }

        public bool FileUsesGracePeriod
        {
            get { return m_bFileUsesGracePeriod; }
        }

        public bool LicenseFileExpires
        { 
            get {return m_bLicenseFileExpires;}
        }

        public bool TimedOut
        {
            get { return m_TimedOut; }
            set { m_TimedOut = value; }
        }

        /// <summary>
        /// True only for DemoMode and the InGrace and ExpiringLic variants, meaning Timeout limits
        /// the license. Initial and the three plain modes return false.
        /// </summary>
        public bool UsingTimeout
        {
            get
            {
                if (this.m_LicenseMode != SightMaxLicenseMode.DemoMode &&
                    this.m_LicenseMode != SightMaxLicenseMode.UnlimitedInGrace &&
                    this.m_LicenseMode != SightMaxLicenseMode.SiteLimitInGrace &&
                    this.m_LicenseMode != SightMaxLicenseMode.OperatorLimitInGrace &&
                    this.m_LicenseMode != SightMaxLicenseMode.UnlimitedExpiringLic &&
                    this.m_LicenseMode != SightMaxLicenseMode.SiteLimitExpiringLic &&
                    this.m_LicenseMode != SightMaxLicenseMode.OperatorLimitExpiringLic)
                    return false;
                return true;
            }
        }

 		public DateTime Timeout
		{
			get { return m_dtTimeout; }
            // Writes a trace line only when the value actually changes.
            set 
            {
                if (m_dtTimeout != value)
                {
                    DateTime dtOld = m_dtTimeout;
                    m_dtTimeout = value; 
                    System.Diagnostics.Trace.WriteLine("Setting License Timeout from  " + dtOld.ToString() + "  to  " + m_dtTimeout.ToString());
                }
            }
		}

        public int LicenseVersion
        {
            get { return m_nLicenseVersion; }
            set { m_nLicenseVersion = value; }
        }

        public bool UseSightMaxBranding
        {
            get { return m_bUseSightMaxBranding; }
            set { m_bUseSightMaxBranding = value; }
        }

        public TimeSpan InitialDemoPeriod
        {
            get { return this.m_tsInitialDemoPeriod; }
        }
        public TimeSpan InitialGracePeriod
        {
            get { return this.m_tsInitialGracePeriod; }
        }

        public Exception LicenseException
        {
            get { return this.m_LicenseException; }
            set { this.m_LicenseException = value; }
        }
        public int MaxNumMacAddresses
        {
            get { return m_nMaxMacAddresses; }
        }

        public ArrayList MD5MacAddresses
        {
            get { return m_arMD5MacAddresses; }
        }

        public SightMaxLicenseMode Mode
        {
            get { return m_LicenseMode; }
            // Writes a trace line only on a real change, so the repeated mode assignments in the
            // expiration setters are logged once each.
            set
            {
                if (m_LicenseMode != value)
                {
                    SightMaxLicenseMode OldMode = m_LicenseMode;
                    m_LicenseMode = value;
                    System.Diagnostics.Trace.WriteLine("License changing from  " + OldMode + "  to  " + m_LicenseMode);
                }
            }
        }

        public int SiteLimit
        {
            get { return m_nSiteLimit; }
            set { m_nSiteLimit = value; }
        }

        public int OperatorLimit
        {
            get { return m_nOperatorLimit; }
            set { m_nOperatorLimit = value; }
        }
        /// <summary>
        /// The three plain modes report a valid license whatever TimedOut holds. Demo, grace and
        /// expiring modes append "(Expired!)" once TimedOut is true.
        /// </summary>
        public string GetValidatedModeString()
        {
            string sRet;
            switch (m_LicenseMode)
            {
                case SightMaxLicenseMode.Initial:
                    sRet = "Initial.";
                    break;
                case SightMaxLicenseMode.DemoMode:
                    if (false == TimedOut)
                        sRet = "Evaluation License";
                    else
                        sRet = "Evaluation License(Expired!)";
                    break;
                case SightMaxLicenseMode.Unlimited:
                case SightMaxLicenseMode.SiteLimit:
                case SightMaxLicenseMode.OperatorLimit:
                    sRet = "Valid License";
                    break;
                case SightMaxLicenseMode.UnlimitedInGrace:
                case SightMaxLicenseMode.SiteLimitInGrace:
                case SightMaxLicenseMode.OperatorLimitInGrace:
                    if (false == TimedOut)
                        sRet = "Grace Period License";
                    else
                        sRet = "Grace Period License(Expired!)";
                    break;
                case SightMaxLicenseMode.UnlimitedExpiringLic:
                case SightMaxLicenseMode.SiteLimitExpiringLic:
                case SightMaxLicenseMode.OperatorLimitExpiringLic:
                    if (false == TimedOut)
                        sRet = "Expiring License";
                    else
                        sRet = "Expiring License(Expired!)";
                    break;
                default:
                    sRet = "Unknown";
                    break;
            }
            return sRet;
        }

        /// <summary>
        /// The flag and date are always stored first, so they persist even when a
        /// ModeErrorException follows. With bUse false, only ExpiringLic modes revert to their
        /// plain modes and Timeout is left as it was.
        /// </summary>
        public void SetLicenseExpiration(bool bUse, DateTime dtExpiration, bool bAllowModeChange)
        {
            m_bLicenseFileExpires = bUse;
            m_dtLicenseExpirationDate = dtExpiration;
            System.Diagnostics.Trace.WriteLine("Setting License License Expiration Date to " + dtExpiration.ToString() + " - Use = " + bUse.ToString());
            if (false == bAllowModeChange)
                return;
            if (!bUse)
            {
                if (SightMaxLicenseMode.UnlimitedExpiringLic == Mode)
                    Mode = SightMaxLicenseMode.Unlimited;
                else if (SightMaxLicenseMode.SiteLimitExpiringLic == Mode)
                    Mode = SightMaxLicenseMode.SiteLimit;
                else if (SightMaxLicenseMode.OperatorLimitExpiringLic == Mode)
                    Mode = SightMaxLicenseMode.OperatorLimit;
            }
            else
            {
                // No timed mode yet: a plain mode becomes its ExpiringLic variant with Timeout set
                // to the date. Initial or any other mode throws.
                if (!UsingTimeout)
                {
                    if (SightMaxLicenseMode.Unlimited == Mode)
                        Mode = SightMaxLicenseMode.UnlimitedExpiringLic;
                    else if (Mode == SightMaxLicenseMode.SiteLimit)
                        Mode = SightMaxLicenseMode.SiteLimitExpiringLic;
                    else if (Mode == SightMaxLicenseMode.OperatorLimit)
                        Mode = SightMaxLicenseMode.OperatorLimitExpiringLic;
                    else
                        throw new ModeErrorException("Error setting licnese expiration. Mode should have been Unlimited, SiteLimit or OperatorLimit but was " + Mode.ToString());
                    Timeout = dtExpiration;
                }
                else
                {
                    // Already timed: nothing changes unless the new date is earlier than Timeout.
                    // For example, SiteLimitInGrace with grace ending in 10 days and a license
                    // date in 5 becomes SiteLimitExpiringLic with the 5-day Timeout. DemoMode in
                    // this case throws.
                    if (Timeout > dtExpiration)
                    {
                        if (SightMaxLicenseMode.UnlimitedExpiringLic != Mode &&
                            SightMaxLicenseMode.SiteLimitExpiringLic != Mode &&
                            SightMaxLicenseMode.OperatorLimitExpiringLic != Mode)
                        {
                            if (SightMaxLicenseMode.UnlimitedInGrace == Mode)
                                Mode = SightMaxLicenseMode.UnlimitedExpiringLic;
                            else if (SightMaxLicenseMode.SiteLimitInGrace == Mode)
                                Mode = SightMaxLicenseMode.SiteLimitExpiringLic;
                            else if (SightMaxLicenseMode.OperatorLimitInGrace == Mode)
                                Mode = SightMaxLicenseMode.OperatorLimitExpiringLic;
                            else
                                throw new ModeErrorException("Mode should have been UnlimitedInGrace, SiteLimitInGrace or OperatorLimitInGrace but was " + Mode.ToString());
                        }
                        Timeout = dtExpiration;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of SetLicenseExpiration for the grace date. It moves plain modes to InGrace,
        /// moves ExpiringLic to InGrace when the grace date is earlier, and reverts InGrace to
        /// plain when bUse is false.
        /// </summary>
        public void SetGraceExpiration(bool bUse, DateTime dtExpiration, bool bAllowModeChange)
        {
            m_bFileUsesGracePeriod = bUse;
            m_dtGraceExpriationDate = dtExpiration;
            System.Diagnostics.Trace.WriteLine("Setting License Grace Expiration Date to " + dtExpiration.ToString() + " - Use = " + bUse.ToString());
            if (false == bAllowModeChange)
                return;
            if (!bUse)
            {
                if (SightMaxLicenseMode.UnlimitedInGrace == Mode)
                    Mode = SightMaxLicenseMode.Unlimited;
                else if (SightMaxLicenseMode.SiteLimitInGrace == Mode)
                    Mode = SightMaxLicenseMode.SiteLimit;
                else if (SightMaxLicenseMode.OperatorLimitInGrace == Mode)
                    Mode = SightMaxLicenseMode.OperatorLimit;
            }
            else
            {
                if (!UsingTimeout)
                {
                    if (SightMaxLicenseMode.Unlimited == Mode)
                        Mode = SightMaxLicenseMode.UnlimitedInGrace;
                    else if (Mode == SightMaxLicenseMode.SiteLimit)
                        Mode = SightMaxLicenseMode.SiteLimitInGrace;
                    else if (Mode == SightMaxLicenseMode.OperatorLimit)
                        Mode = SightMaxLicenseMode.OperatorLimitInGrace;
                    else
                        throw new ModeErrorException("Error setting licnese grace period. Mode should have been Unlimited, SiteLimit or OperatorLimit but was " + Mode.ToString());
                    Timeout = dtExpiration;
                }
                else
                {
                    if (Timeout > dtExpiration)
                    {
                        if (SightMaxLicenseMode.UnlimitedInGrace != Mode &&
                            SightMaxLicenseMode.SiteLimitInGrace != Mode &&
                            SightMaxLicenseMode.OperatorLimitInGrace != Mode)
                        {
                            if (SightMaxLicenseMode.UnlimitedExpiringLic == Mode)
                                Mode = SightMaxLicenseMode.UnlimitedInGrace;
                            else if (SightMaxLicenseMode.SiteLimitExpiringLic == Mode)
                                Mode = SightMaxLicenseMode.SiteLimitInGrace;
                            else if (SightMaxLicenseMode.OperatorLimitExpiringLic == Mode)
                                Mode = SightMaxLicenseMode.OperatorLimitInGrace;
                            else
                                throw new ModeErrorException("Mode should have been UnlimitedExpiringLic, SiteLimitExpiringLic or OperatorLimitExpiringLic but was " + Mode.ToString());
                        }
                        Timeout = dtExpiration;
                    }
                }
            }
        }

        public DateTime GetLicenseExpiration()
		{
			return m_dtLicenseExpirationDate;
		}

		public DateTime GetGracePeriodExpiration()
		{
            return m_dtGraceExpriationDate;
		}

        /// <summary>
        /// Returns false without hashing once 16 entries exist. A malformed MAC string throws from
        /// the hashing helper.
        /// </summary>
        public bool AddMacAddress(string sMacAddress)
        {
            if (this.m_nMaxMacAddresses <= m_arMD5MacAddresses.Count)
                return false;
            AddMD5MacAddress(CreateMD5HashFromMacAddress(sMacAddress));
            return true;
        }

        public bool AddMD5MacAddress(byte[] baMD5MacAddress)
        {
            if (this.m_nMaxMacAddresses <= m_arMD5MacAddresses.Count)
                return false;
            m_arMD5MacAddresses.Add(baMD5MacAddress);
            return true;
        }

        /// <summary>
        /// Only the three plain limit modes may start a new license. The timed variants, Initial
        /// and DemoMode are rejected.
        /// </summary>
        public static bool IsModeValidForNewLicense(int nMode)
        {
            if ((int)SightMaxLicenseMode.Unlimited == nMode ||
                (int)SightMaxLicenseMode.SiteLimit == nMode ||
                (int)SightMaxLicenseMode.OperatorLimit == nMode
                )
                return true;
            return false;
        }

        /// <summary>
        /// Converts an integer to one of the three plain modes, throwing ModeErrorException for any
        /// other value, so it matches IsModeValidForNewLicense.
        /// </summary>
        public static SightMaxLicenseMode GetModeForNewLicense(int nMode)
        {
            switch (nMode)
            {
                case (int)SightMaxLicenseMode.Unlimited:
                    return SightMaxLicenseMode.Unlimited;
                case (int)SightMaxLicenseMode.SiteLimit:
                    return SightMaxLicenseMode.SiteLimit;
                case (int)SightMaxLicenseMode.OperatorLimit:
                    return SightMaxLicenseMode.OperatorLimit;
                default:
                    break;
            }
            throw new ModeErrorException("This mode is not valid for a new SightMax license.");
        }

        /// <summary>
        /// Queries every Win32_NetworkAdapterConfiguration instance and skips those with a null or
        /// empty MacAddress. With bGetEnabledOnly, only IP-enabled adapters are kept. With
        /// bIncludeVM false, adapters whose Description starts with the virtual-adapter prefix in
        /// the literal are also skipped. Addresses are returned in the text form WMI reports.
        /// </summary>
        public static StringCollection GetLocalMacAddresses(bool bGetEnabledOnly, bool bIncludeVM)
        {
            StringCollection addr = new StringCollection();
            ManagementObjectSearcher objMOS = new ManagementObjectSearcher("SELECT * FROM  Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection objMOC = objMOS.Get();
            String sMacAddress;
            foreach (ManagementObject objMO in objMOC)
            {
                sMacAddress = objMO["MacAddress"] as string;
                if (null != sMacAddress && sMacAddress.Length > 0)
                    if (false == bGetEnabledOnly || (bool)objMO["IPEnabled"])
                        if (false == bIncludeVM && true == (objMO["Description"] as string).StartsWith("VMware Virtual Ethernet Adapter"))
                        { }
                        else
                            addr.Add(sMacAddress);
            }
            return addr;
        }
        /// <summary>
        /// Accepts exactly 17 characters with ':' or '-' at index 2, and splits only on that
        /// character, so mixed separators fail the six-segment check. Each segment is parsed as
        /// hex, so "00-1A-2B-3C-4D-5E" and "00:1a:2b:3c:4d:5e" give the same six bytes and the same
        /// 16-byte MD5 hash.
        /// </summary>
        public static byte[] CreateMD5HashFromMacAddress(string sMacAddress)
        {
            byte[] arRet = null;
            if (sMacAddress.Length != 17)
                throw new Exception("Error creating a byte array from mac address: Invalid mac address length");
            if (sMacAddress[2] != ':' && sMacAddress[2] != '-')
                throw new Exception("Error creating a byte array from mac address: Invalid mac address format");
            char cMacAddressSeparator = sMacAddress[2];
            string[] arMacAddressSegments = sMacAddress.Split(cMacAddressSeparator);
            if (6 != arMacAddressSegments.Length)
                throw new Exception("Error creating a byte array from mac address: Invalid mac address format");

            byte[] arMacAddress = new byte[6];
            int i = 0;
            foreach (string sSegment in arMacAddressSegments)
            {
                // Byte.Parse throws on a segment that is not valid hex, such as "G1".
                arMacAddress[i] = Byte.Parse(sSegment, System.Globalization.NumberStyles.AllowHexSpecifier);
                i++;
            }
            MD5 md5 = new MD5CryptoServiceProvider();
            arRet = md5.ComputeHash(arMacAddress);
 
            return arRet;
        }

        /// <summary>
        /// Two nulls are equal, and one null against a non-null array is unequal. Otherwise arrays
        /// must match in length and in every byte, and the loop stops at the first difference.
        /// </summary>
        public static bool CompareByteArrays(byte[] a, byte[] b)
        {
            if (a == null && b == null)
                return true;
            else if (a != null && b == null)
                return false;
            else if (a == null && b != null)
                return false;
            else if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

	}
}

using System;
using System.Runtime.Serialization;
using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.License
{
    /// <summary>
    /// Only DataMember properties travel; m_Start and m_TimeTillExipres are set only by the
    /// constructors. As a struct, the expired flag latched by TimedOut is stored only in the copy
    /// it was read from.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.License")]
    public struct License
    {
        //--- fields ---------------------------------------------

        #region Fields

        private Guid m_LicenseID;
        private int m_LicenseVersion;
        private LicenseType m_LicenseType;
        private LicenseTimeoutType m_TimeoutType;
        private int m_SiteLimit;
        private int m_OperatorLimit;
        private bool m_RemoveBranding;
        private bool m_LicenseExpired;
        private DateTime m_dtDemoExpires;
        private DateTime m_dtLicenseExpires;
        private DateTime m_dtGraceExpires;
        private TimeSpan m_TimeTillExipres;
        /// <summary>
        /// Elapsed time is measured from this PointInTime rather than the system clock, so clock
        /// changes after construction do not move the expiry.
        /// </summary>
        private PointInTime m_Start;
        private string _licenseInfo;
        private bool _inDemoMode;
        private bool _inExpiringLicenseMode;
        private bool _inGracePeriodMode;
        private string _reasonForTimeout;
        private bool _licenseDoesNotExpire;

        #endregion

        //--- license creation settings ---------------------------------------------

        #region License creation

        /// <summary>
        /// This constructor is used to create an expiring or non-expiring (LicenseType.None), with or without grace period, license.
        /// </summary>
        public License(Guid licenseID, int licenseVersion,
            bool expiringLicense, DateTime dateLicenseExpires,
            bool inGrace, DateTime dateGraceExpires,
            int siteLimit, int operatorLimit, bool removeBranding)
        {
            // License type.
            m_Start = PointInTime.TickCount;
            m_LicenseExpired = false;
            m_LicenseID = licenseID;
            m_LicenseVersion = licenseVersion;
            m_SiteLimit = siteLimit;
            m_OperatorLimit = operatorLimit;
            m_RemoveBranding = removeBranding;
            // A placeholder only; CalulateExpiringTimeSpan overwrites it on every path.
            m_TimeTillExipres = TimeSpan.MinValue;
            m_dtDemoExpires = DateTime.MinValue; // Not used.
            m_dtLicenseExpires = dateLicenseExpires;
            m_dtGraceExpires = dateGraceExpires;

            // int.MaxValue means no limit. Both at MaxValue gives Unlimited.
            if (siteLimit != int.MaxValue && operatorLimit == int.MaxValue)
            {
                m_LicenseType = LicenseType.SiteLimit;
            }
            else
                if (siteLimit == int.MaxValue && operatorLimit != int.MaxValue)
                {
                    m_LicenseType = LicenseType.OperatorLimit;
                }
                else
                    if (siteLimit != int.MaxValue && operatorLimit != int.MaxValue)
                    {
                        m_LicenseType = LicenseType.SiteAndOperatorLimit;
                    }
                    else
                    {
                        m_LicenseType = LicenseType.Unlimited;
                    }

            // License timeout type.
            DateTime dtTimeOutExpired = DateTime.MaxValue;

            // Expiring only uses the license date, grace only uses the grace date, both use the
            // earlier of the two, and neither gives None, which never expires.
            if (expiringLicense && !inGrace)
            {
                m_TimeoutType = LicenseTimeoutType.ExpiringLicense;
                dtTimeOutExpired = dateLicenseExpires;
            }
            else
                if (!expiringLicense && inGrace != false)
                {
                    m_TimeoutType = LicenseTimeoutType.GracePeriod;
                    dtTimeOutExpired = dateGraceExpires;
                }
                else
                    if (expiringLicense && inGrace != false)
                    {
                        // Equal dates choose GracePeriod.
                        if (dateLicenseExpires < dateGraceExpires)
                        {
                            m_TimeoutType = LicenseTimeoutType.ExpiringLicense;
                            dtTimeOutExpired = dateLicenseExpires;
                        }
                        else
                        {
                            m_TimeoutType = LicenseTimeoutType.GracePeriod;
                            dtTimeOutExpired = dateGraceExpires;
                        }
                    }
                    else
                    {
                        m_TimeoutType = LicenseTimeoutType.None;
                    }

            // A struct constructor must assign every field before calling an instance method,
            // which is why these are set here.
            _inDemoMode = false;
            _inExpiringLicenseMode = false;
            _inGracePeriodMode = false;
            _licenseDoesNotExpire = false;
            _reasonForTimeout = "";
            _licenseInfo = "";

            // This must come last, because it reads m_TimeoutType through LicenseDoesNotExpire.
            CalulateExpiringTimeSpan(dtTimeOutExpired);
        }


        /// <summary>
        /// This constructor is used to create a demo license.
        /// </summary>
        public License(DateTime dateDemoExpires)
        {
            // A demo license has no limits, an empty ID and version -1, and times out on
            // dateDemoExpires.
            m_Start = PointInTime.TickCount;
            m_LicenseExpired = false;
            m_LicenseID = Guid.Empty;
            m_LicenseVersion = -1;
            m_LicenseType = LicenseType.Unlimited;
            m_TimeoutType = LicenseTimeoutType.Demo;
            m_SiteLimit = int.MaxValue;
            m_OperatorLimit = int.MaxValue;
            m_RemoveBranding = false;
            m_TimeTillExipres = TimeSpan.MinValue;
            m_dtDemoExpires = dateDemoExpires;
            m_dtLicenseExpires = DateTime.MinValue; // Not used.
            m_dtGraceExpires = DateTime.MinValue; // Not used

            _licenseDoesNotExpire = false;
            _inExpiringLicenseMode = false;
            _inGracePeriodMode = false;
            _reasonForTimeout = "";
            _licenseDoesNotExpire = false;
            _inDemoMode = false;
            _licenseInfo = "";

            CalulateExpiringTimeSpan(dateDemoExpires);
        }

        #endregion

        //======================================================================================================


        [DataMember(IsRequired = true)]
        public string LicenseInfo
        {
            // Rebuilt on every read from the core fields; the value set on deserialization is not
            // returned. Example: "License mode: Fully licensed.\r\nLimits: 5 operators, unlimited
            // web sites."
            get {
                string strLimits;
                string strMode;

                if (m_LicenseType == LicenseType.SiteLimit)
                {
                    strLimits = "Unlimited operators, " + m_SiteLimit + " web sites";
                }
                else
                    if (LicenseType.OperatorLimit == m_LicenseType)
                    {
                        strLimits = m_OperatorLimit + " operators, unlimited web sites";
                    }
                    else
                        if (LicenseType.SiteAndOperatorLimit == m_LicenseType)
                        {
                            strLimits = m_OperatorLimit + " operators, " + m_SiteLimit + " web sites";
                        }
                        else
                        {
                            strLimits = "Unlimited operators, unlimited web sites";
                        }

                if (LicenseTimeoutType.None == m_TimeoutType)
                {
                    strMode = "Fully licensed";
                }
                else
                {
                    TimeSpan timeSinceLastStarted = TimeSpan.MinValue;
                    PointInTime pitNow = PointInTime.TickCount;
                    timeSinceLastStarted = pitNow - m_Start;
                    TimeSpan timeTillTimeout = m_TimeTillExipres - timeSinceLastStarted;
                    // The shown day count is truncated after adding one day. With 10 days allowed
                    // and 7.5 elapsed, 2.5 + 1 = 3.5 shows as "3 days."
                    timeTillTimeout = timeTillTimeout.Add(TimeSpan.FromDays(1)); // account for rounding.

                    bool blExpired;

                    // An already expired license has a negative time span, so this reports it as
                    // expired.
                    if (timeSinceLastStarted > m_TimeTillExipres)
                    {
                        blExpired = true;
                    }
                    else
                    {
                        blExpired = false;
                    }

                    if (LicenseTimeoutType.Demo == m_TimeoutType)
                    {
                        strMode = "Demo version\r\nTime remaining: " + (blExpired ? "The demo period has expired. Please contact SightMax to acquire a license" : ((int)timeTillTimeout.TotalDays).ToString() + " days."); ;
                    }
                    else
                        if (LicenseTimeoutType.ExpiringLicense == m_TimeoutType)
                        {
                            strMode = "Expiring license\r\nTime remaining: " + (blExpired ? "The license has expired. Please contact SightMax to acquire a license" : ((int)timeTillTimeout.TotalDays).ToString() + " days.");
                        }
                        else
                        {
                            strMode  = "In license grace period\r\nTime remaining: " + (blExpired ? "The grace period has expired. Please contact SightMax to acquire a correct license" : ((int)timeTillTimeout.TotalDays).ToString() + " days.");
                        }
                }

                return string.Format("License mode: {0}.\r\nLimits: {1}.",strMode,strLimits);
            }
            private set {
                _licenseInfo = value;
            }
        }


        //--- license settings ---------------------------------------------

        #region License settings

        /// <summary>
        /// The limit type of the license.
        /// </summary>
        [DataMember(IsRequired=true)]
        public LicenseType LicneseType
        {
            get { return m_LicenseType; }
            private set { m_LicenseType = value; }
        }

        /// <summary>
        /// The timeout type of the license.
        /// </summary>
        [DataMember(IsRequired = true)]
        public LicenseTimeoutType TimeoutType
        {
            get { return m_TimeoutType; }
            private set { m_TimeoutType = value; }
        }

        /// <summary>
        /// A unique ID for the license.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid LicenseID
        {
            get { return m_LicenseID; }
            private set { m_LicenseID = value; }
        }

        /// <summary>
        /// Revision number of this license. Useful for recording purposes.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Version
        {
            get { return m_LicenseVersion; }
            private set { m_LicenseVersion = value; }
        }

        /// <summary>
        /// The maximum number of web sites the license allows.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int SiteLimit
        {
            get { return m_SiteLimit; }
            private set { m_SiteLimit = value; }
        }

        /// <summary>
        /// The maximum number of operators the license allows.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int OperatorLimit
        {
            get { return m_OperatorLimit; }
            private set { m_OperatorLimit = value; }
        }

        /// <summary>
        /// Determines whether to display branding on the web sites.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool RemoveBranding
        {
            get { return m_RemoveBranding; }
            private set { m_RemoveBranding = value; }
        }

        /// <summary>
        /// Temporary DateTime for demo expiring. Will not be synchronized to system time, but rather will have an offset applied to it.
        /// This is so any time changes in the system time will be accounted for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DemoExpires
        {
            get { return m_dtDemoExpires; }
            private set { m_dtDemoExpires = value; }
        }

        /// <summary>
        /// Temporary DateTime for license expiring. Will not be synchronized to system time, but rather will have an offset applied to it.
        /// This is so any time changes in the system time will be accounted for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime LicenseExpires
        {
            get { return m_dtLicenseExpires; }
            private set { m_dtLicenseExpires = value; }
        }

        /// <summary>
        /// Temporary DateTime for license grace periood. Will not be synchronized to system time, but rather will have an offset applied to it.
        /// This is so any time changes in the system time will be accounted for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime GraceExpires
        {
            get { return m_dtGraceExpires; }
            private set {  m_dtGraceExpires = value; }
        }

        /// <summary>
        /// Reports the license as timed out regardless of the reason.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool TimedOut
        {
            get
            {
                // Checked first because a non-expiring license holds TimeSpan.MaxValue.
                if (LicenseDoesNotExpire)
                {
                    return false;
                }

                // Once latched, the clock is not read again.
                if (m_LicenseExpired)
                {
                    return true; // it has already expired.
                }

                PointInTime now = PointInTime.TickCount;
                TimeSpan timeSinceLastStarted = now - m_Start;

                // This is a strict comparison, so elapsed time exactly equal to the allowance is
                // not yet expired. The getter latches the flag into this instance.
                if (timeSinceLastStarted > m_TimeTillExipres)
                {
                    m_LicenseExpired = true;
                }

                return m_LicenseExpired;
            }
            private set
            {
                m_LicenseExpired = value;
            }
        }

        /// <summary>
        /// Determines if the license is in demo mode.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool InDemoMode
        {
            // Derived from TimeoutType; a value received through the setter does not change what
            // is returned.
            get { return m_TimeoutType == LicenseTimeoutType.Demo; }
            private set { _inDemoMode = value; }
        }

        /// <summary>
        /// Determines if the license is that of expiring.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool InExpiringLicenseMode
        {
            get { return (m_TimeoutType == LicenseTimeoutType.ExpiringLicense); }
            private set { _inExpiringLicenseMode = value; }
        }

        /// <summary>
        /// Determines if the license in grace period mode
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool InGracePeriodMode
        {
            get { return m_TimeoutType == LicenseTimeoutType.GracePeriod; }
            private set { _inGracePeriodMode = value; }
        }

        /// <summary>
        /// Reports the reason for the timeout.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ReasonForTimeout
        {
            get
            {
                // Returns null while the license is valid. Reading this can latch the expired
                // flag.
                if (TimedOut)
                {
                    if (InDemoMode)
                    {
                        return "The demo period has expired.";
                    }
                    else if (InExpiringLicenseMode)
                    {
                        return "The license period expired.";
                    }
                    else if (InGracePeriodMode)
                    {
                        return "The license failed to validate against the server and the grace period has expired.";
                    }

                    return "An unknown reason.";
                }

                return null;
            }
            private set { _reasonForTimeout = value; }
        }

        /// <summary>
        /// Determines if the license does not expire because its type is None when the TimeoutType is called.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool LicenseDoesNotExpire
        {
            get { return m_TimeoutType == LicenseTimeoutType.None; }
            private set { _licenseDoesNotExpire = value; }
        }

        #endregion


        //--- helper methods ---------------------------------------------

        #region Methods

        private void CalulateExpiringTimeSpan(DateTime dateExpires)
        {
            if (LicenseDoesNotExpire)
            {
                m_TimeTillExipres = TimeSpan.MaxValue;
                m_LicenseExpired = false;
                return;
            }

            // DateTime subtraction ignores Kind, so dateExpires must be given in UTC, or the
            // result shifts by the local UTC offset.
            m_TimeTillExipres = dateExpires - DateTime.UtcNow; 

            // If the licensing is already expired we don't want to waste cycles comparing all the time.
            // So if the time is already below 0, set the LicenseTimedOut flag to true.

            if (m_TimeTillExipres.TotalDays <= 0)
            {
                m_LicenseExpired = true;
                return;
            }

            // Spans beyond PointInTime.MaxTimeSpan make the constructor throw LicenseException.
            if (m_TimeTillExipres > PointInTime.MaxTimeSpan)
            {
                throw new LicenseException("The amount of time until the license expires time is too great. Max days allowed: "
                    + ((int)PointInTime.MaxTimeSpan.TotalDays).ToString()   
                    ,LicenseException.LicenseExceptionType.TimeTillLicenseExpiresTooGreat);
            }

            m_LicenseExpired = false;
            return;
        }

        #endregion
    } // License
} // FenvaLio.SightMax.License

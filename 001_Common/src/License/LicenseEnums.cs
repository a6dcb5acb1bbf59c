/*
 * License enums as data contracts, returned through GetLicenseInformation and RequestLicense in
 * the system administrator contract.
 */
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Resources;

namespace FenvaLio.SightMax.License
{
    /// <summary>
    /// Implicit numbering gives SiteLimit 0 through Unlimited 3.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.License")]
    public enum LicenseType
    {
        [EnumMember]
        SiteLimit = 0,
        [EnumMember]
        OperatorLimit,
        [EnumMember]
        SiteAndOperatorLimit,
        [EnumMember]
        Unlimited
    };
    [DataContract(Namespace = "FenvaLio.SightMax.License")]
    public enum LicenseTimeoutType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Demo,
        [EnumMember]
        ExpiringLicense,
        [EnumMember]
        GracePeriod
    }
    /// <summary>
    /// RequestUnsuccessful is 0, so a default value of this enum reads as unsuccessful.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.License")]
    public enum LicenseInstallResultEnum
    {
        [EnumMember]
        RequestUnsuccessful,
        [EnumMember]
        RequestSentToSightMax,
        [EnumMember]
        InstalledAndRunning,
        [EnumMember]
        InstalledAndRequiresRestart,
    };
}

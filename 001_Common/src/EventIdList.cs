/*
 * Groups fixed integer identifiers into enums by area. Most areas take their own block of a
 * hundred: 1000s for the operator GUI, 1100s for the web service, 1200s for the server and 1300s
 * for licensing.
 */
namespace FenvaLio.SightMax
{
  public enum EvtLogHelpDocumentation : int
  {
    UnableToFindDocumentation = 1600
  }

  /// <summary>
  /// ErrorDeletingChats shares the value 1600 with UnableToFindDocumentation, so the stored number
  /// alone cannot show which of the two enums it came from.
  /// </summary>
  public enum EvtLogChat : int
  {
    ErrorDeletingChats = 1600
  }

  public enum EvtLogLicensing : int
  {
    /// <summary>
    /// Licensing values run consecutively from 1300 to 1314, so the next appended member would take
    /// 1315.
    /// </summary>
    UnableToSetInstallDate = 1300,
    InDemoPeriod = 1301,
    DemoPeriodExpired = 1302,
    GracePeriodSet = 1303,
    GracePeriodCleared = 1304,
    GracePeriodExpired = 1305,
    InGracePeriod = 1306,
    HardwareValidatedOK = 1307,
    LicenseExpired = 1308,
    UsingExpiringLicense = 1309,
    InvalidLicenseVersion = 1310,
    UnableToGetInstallDate = 1311,
    LicensingMode = 1312,
    LicenseRequiresServerRestart = 1313,
    InstallingNewLicense = 1314
  }

  public enum EvtLogOperatorGui : int
  {
    ApplicationError = 1000,
    LoginError = 1001
  }

  public enum EvtLogServer : int
  {
    FirewallHandshakeComplete = 1200,
    FirewallFailed = 1201,
    ConnectedToServer = 1202,
    LoginComplete = 1203,
    ConnectionTimedOut = 1204,
    ConnectionClosed = 1205,
    LoggedOut = 1206,
    EmailSendFailed = 1207
  }

  public enum EvtLogWebSvc : int
  {
    SoapException = 1100,
    WebException = 1101,
    WebSvcError = 1102,
    Exception = 1103
  }
}

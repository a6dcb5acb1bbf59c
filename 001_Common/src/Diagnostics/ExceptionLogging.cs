/*
 * Event id enums for server and operator GUI logging, plus a source selector. Ids count up from
 * 3000 for the server and from 2000 for the GUI.
 */
namespace FenvaLio.SightMax.Diagnostics
{
    /// <summary>
    /// Each member after the first is one higher, so EmailError is 3003 and DataBasePurge is 3011.
    /// Inserting a member in the middle renumbers every later id.
    /// </summary>
    public enum EventIdTypeForServer
    {
        InitializationStarted = 3000,
        InitializationCompleted,
        Initialization,
        EmailError,
        LicenseTimeout,
        InitializationError,
        FlushToDatabaseError,
        WindowsServiceStopped,
        SettingUpDatabase,
        UpdatingDatabase,
        DatabaseUpdateSucceeded,
        DataBasePurge
    }
    /// <summary>
    /// Likewise, LoginException is 2010 and OperatorError is 2011. The trailing aliases reuse these
    /// ids; for example, ErrorOpeningHelp equals 2006.
    /// </summary>
    public enum EventIdTypeForOperatorGui
    {
        Debugging = 2000,
        UnknownApplicationError,
        LogoutError,
        SyncError,
        FileNotFoundException,
        FileLoadException,
        UnableToOpenDocumentation,
        TransferException,
        WebException,
        IMException,
        LoginException,
        OperatorError,
        ServerSynchUnhandledError = SyncError, ServerCommunicationErrorServerSyncData = SyncError, LogoutServerCommunicationError = LogoutError,
        OCGenericError = UnknownApplicationError, Operator_Gui = UnknownApplicationError, OperatorServerCommunicationLoginError = LoginException,
        ServerCommunicationWebExceptionTimeout = WebException, ErrorOpeningHelp = UnableToOpenDocumentation, UnableToDisplayErrorFile = UnableToOpenDocumentation
    }
    public enum SourceType
    {
        Server,
        Gui
    }
}

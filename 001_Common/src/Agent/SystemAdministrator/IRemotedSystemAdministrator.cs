/*
 * Defines the WCF service contract for a system administrator client, extending the account and
 * website administrator contracts so one channel carries all three. Login returns a
 * SecurityIdentifier along with the server version, canned responses and a spool of system data.
 * Every other operation declared here takes that SecurityIdentifier as its first argument.
 */
using System;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.License;
using FenvaLio.SightMax.Website;
using System.ServiceModel;

namespace FenvaLio.SightMax.Agent.SystemAdministrator
{
    [ServiceContract(Namespace = "FenvaLio.SightMax.Agent.SystemAdministrator")]
    public interface IRemotedSystemAdministrator : IRemotedAccountAdministrator, IRemotedWebsiteAdministrator
    {

        /// <summary>
        /// The Name attributes set the operation names on the wire, so the service exposes
        /// LoginSystemAdmin, LogoutSystemAdmin and SyncSystemAdmin rather than the shorter method
        /// names.
        /// </summary>
        [OperationContract(Name = "LoginSystemAdmin")]
        void Login(Version guiVersion, String userName, byte[] password, out SecurityIdentifier sid, out Version serverVersion, out AccountsCannedResponseCollection responses, out SyncDataSpool systemData);

        [OperationContract(Name = "LogoutSystemAdmin")]
        void Logout(SecurityIdentifier sid);

        [OperationContract(Name = "SyncSystemAdmin")]
        void Sync(SecurityIdentifier sid);

        [OperationContract]
        SyncDataSpool GetAllSystemData(SecurityIdentifier sid, out AccountsCannedResponseCollection responses);

        /// <summary>
        /// Every license detail comes back through out parameters, which WCF carries in the reply
        /// message, so the call itself returns nothing.
        /// </summary>
        [OperationContract]
        void GetLicenseInformation(SecurityIdentifier sid, out LicenseType type, out LicenseTimeoutType timeout, out DateTime demoExpires, out DateTime licenseExpires, out DateTime graceExpires, out bool timedout, out int siteLimit, out int opLimit, out Boolean removeBranding);

        [OperationContract]
        void CreateAccount(SecurityIdentifier sid, AccountSharedData newAccountData, out Int32 newAccountDataBaseID);

        [OperationContract]
        void ModifyAccount(SecurityIdentifier sid, AccountSharedData modifiedData);

        [OperationContract]
        void DeleteAccount(SecurityIdentifier sid, Int32 dataBaseID);

        [OperationContract]
        Int32 CreateSystemAdmin(SecurityIdentifier sid, String sName, byte[] Password);

        [OperationContract]
        void DeleteSystemAdmin(SecurityIdentifier sid, Int32 databaseID);

        [OperationContract]
        void ModifySystemAdmin(SecurityIdentifier sid, int databseID, String Name, byte[] Password);

        /// <summary>
        /// The outcome of the request comes back as an out LicenseInstallResultEnum alongside the
        /// returned string.
        /// </summary>
        [OperationContract]
        String RequestLicense(SecurityIdentifier sid, String orderID, out LicenseInstallResultEnum result);

        [OperationContract]
        Boolean InstallLicense(SecurityIdentifier sid, byte[] baLicenseFileData);
    }
}

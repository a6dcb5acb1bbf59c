using System;
using System.Linq;

using System.ServiceModel;

using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Website;
using FenvaLio.SightMax.Reports;

namespace FenvaLio.SightMax.Agent.Operator
{
    [ServiceContractAttribute(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    public interface IRemotedAccountAdministrator : IRemotedWebsiteAdministrator
    {
        #region OperatorAgent creation, modification & deletion methods

        /// <summary>
        /// Method to log-out a currently logged in Operator Agent.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        [OperationContractAttribute(IsOneWay = false, IsInitiating = true)]
        void KickOffOperator(SecurityIdentifier sid, int accountDataBaseID, int operatorDataBaseID);

        /// <summary>
        /// Method to create a new website.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="newWebsiteData">WebsiteSharedData object that contains the data associated with the new website</param>
        [OperationContractAttribute]
        void CreateWebsite(SecurityIdentifier sid, WebsiteSharedData newWebsiteData, CallQueueSharedData modifiedCallQueueSharedData, string smtpAuthPassword, out int newWebsiteDataBaseID);

        /// <summary>
        /// Method to modify a website.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        [OperationContractAttribute]
        void ModifyWebsite(SecurityIdentifier sid, WebsiteSharedData modifiedWebsiteData, CallQueueSharedData modifiedCallQueueSharedData, string modifiedSmtpAuthPassword);

        /// <summary>
        /// Method to delete a website.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="accountDataBaseID">Database ID of the account associated with the website to be deleted.</param>
        /// <param name="WebsiteDataBaseID">Database ID of the website to be deleted.</param>
        [OperationContractAttribute]
        void DeleteWebsite(SecurityIdentifier sid, int accountDataBaseID, int WebsiteDataBaseID);

        /// <summary>
        /// Method to modify the permissions of an OperatorAgent.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="accountDataBaseID">Database ID if the account that is modifying the operator's permissions.</param>
        /// <param name="operatorAgentDataBaseID">Database ID of the operator of which the permissions are to be modified.</param>
        /// <param name="modifiedPermissions">OperatorAgentPermissionsSharedData object containing the new permissions 
        /// defined in this object.</param>
        [OperationContractAttribute]
        void ModifyOperatorPermissions(SecurityIdentifier sid, int accountDataBaseID, int operatorAgentDataBaseID, OperatorAgentPermissionsSharedData modifiedPermissions);

        /// <summary>
        /// Method to create a new OperatorAgent/SightMax operator.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="accountDataBaseID">Database ID of the account associated with the new operator.</param>
        /// <param name="newOperatorAgentData">OperatorAgentSharedData object containing info to define the new operator.</param>
        /// <param name="password">Byte array containing the password for the new operator to log in.</param>
        /// <param name="newOperatorAgentDataBaseID">Database ID of the new operator.</param>
        [OperationContractAttribute]
        void CreateOperator(SecurityIdentifier sid, int accountDataBaseID, OperatorAgentSharedData newOperatorAgentData, byte[] password, out int newOperatorAgentDataBaseID);

        /// <summary>
        /// Method to modify an operator/OperatorAgent.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="accountDataBaseID">Database ID of the account associated with the operator that is being modified</param>
        /// <param name="modifiedOperatorAgentData">OperatorAgentSharedData object with the modified attributes</param>
        /// <param name="password">Byte array containing the password of the operator that is being modified.</param>
        [OperationContractAttribute]
        void ModifyOperator(SecurityIdentifier sid, int accountDataBaseID, OperatorAgentSharedData modifiedOperatorAgentData, byte[] password);

        /// <summary>
        /// Method to delete an operator from the database.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="accountDataBaseID">Database ID of the account associated with the oeprator to be deleted.</param>
        /// <param name="operatorAgentDataBaseID">Database ID of the operator to be deleted.</param>
        [OperationContractAttribute]
        void DeleteOperator(SecurityIdentifier sid, int accountDataBaseID, int operatorAgentDataBaseID);


        #endregion

        #region Canned Response methods

        /// <summary>
        /// Method to add a new standard canned response associated with the specified account
        /// </summary>
        /// <param name="sid">The SecurityIdentifier of the remote client.</param>
        /// <param name="accountID">The dataBaseID of the account with which to associate this CannedResponseSharedData</param>
        /// <param name="name">The name of the new CannedResponseSharedData</param>
        /// <param name="text">The text of the new CannedResponseSharedData</param>
        /// <returns>The database id of the new CannedResponseSharedData.</returns>
        [OperationContractAttribute]
        int AddAccountCannedResponse(SecurityIdentifier sid, int accountID, string name, string text);

        /// <summary>
        /// Method to modify a standard CannedResponse associated with the account.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="cannedResponseID">The dataBaseID of the CannedResponseSharedData being modified.</param>
        /// <param name="name">The new name of the CannedResponseSharedData being modified.</param>
        /// <param name="text">The new text of the CannedResponseSharedData being modified.
        /// </param>
        [OperationContractAttribute]
        void ModifyAccountCannedResponse(SecurityIdentifier sid, int accountID, int cannedResponseID, string name, string text);

        /// <summary>
        /// Method to delete the specified CannedResponse object from the Account.
        /// </summary>
        /// <param name="sid">SecurityIdentifier of the remote client.</param>
        /// <param name="cannedResponseID">DataBaseID of the CannedResponseSharedData object being deleted.
        /// </param>
        [OperationContractAttribute]
        void DeleteAccountCannedResponse(SecurityIdentifier sid, int accountID, int cannedResponseID);

        #endregion

        #region Report methods...

        /// <summary>
        /// Method to get operator activity report data.
        /// </summary>
        /// <returns>A OperatorActivityReportSharedDataCollection object.  </returns>
        [OperationContractAttribute]
        OperatorActivityReportSharedDataCollection GetOperatorActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDataBaseID, int websiteID);

        #endregion

        #region Report methods...

        /// <summary>
        /// Method to get visitor activity report data.
        /// </summary>
        /// <returns>A VisitorActivityReportSharedDataCollection object.</returns>
        [OperationContractAttribute]
        VisitorActivityReportSharedDataCollection GetVisitorActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDataBaseID, int websiteID);

        #endregion

        #region Report methods...

        /// <summary>
        /// Method to get website activity report data.
        /// </summary>
        /// <returns>A WebsiteActivityReportSharedDataCollection object</returns>
        [OperationContractAttribute]
        WebsiteActivityReportSharedDataCollection GetWebsiteActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDatabaseID, int websiteID);

        #endregion

        /// <summary>
        /// Method to get chat activity report data.
        /// </summary>
        /// <returns>A chat activity report collection.</returns>
        [OperationContractAttribute]
        ChatActivityReportSharedDataCollection GetChatActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDatabaseID, int websiteID);

        /// <summary>
        /// Method to get keyword activity report data.
        /// </summary>
        /// <returns>A keyword activity report collection.</returns>
        [OperationContractAttribute]
        KeywordReportSharedDataCollection GetKeywordActivityReportData(SecurityIdentifier SID, DateTime startTime, DateTime endTime, int accountDatabaseID, int websiteID);
    }
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Security;

using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.Agent.Operator
{
    /// <summary>
    /// An account admin covers everything. Otherwise access is per website, looked up by website
    /// ID, and per call queue, looked up by queue ID. Deserialization skips the constructor, so
    /// both collections come from the wire.
    /// </summary>
    [DataContractAttribute(Namespace="FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class OperatorAgentPermissionsSharedData : IExtensibleDataObject
    {
        #region Members...

        private bool _isAccountAdmin;                   // true if operator is an account administrator
        private WebsitePermissionCollection _websitePermissions;            // Collection of WebsitePermission objects, one for each website that the operator
                                                                            //   has permission to view

        private CallQueuePermissionCollection _callQueuePermissions;        // Collection of CallQueuePermission objects, one for each call queue that the 
                                                                            //   operator is allowed to sign in to or out of

        #endregion

        #region Constructor...

        /// <summary>
        /// Constructor.
        /// </summary>
        public OperatorAgentPermissionsSharedData()
        {
            // The operator is not an account administrator by default
            this._isAccountAdmin = false;

            // Create the collection of websites the operator has permission to access
            this._websitePermissions = new WebsitePermissionCollection();

            // Create the collection of call queues the operator has permission to 
            //   sign in to and out of
            this._callQueuePermissions = new CallQueuePermissionCollection();
        }

        #endregion

        #region Public methods...

        /// <summary>
        /// Method to compare two OperatorAgentPermissionsSharedData objects to determine if they 
        /// match.
        /// </summary>
        /// <param name="perm">Object to compare to this to determine if the attributes
        /// stored in both object match</param>
        /// <returns>true if the both OperatorAgentPermissionsSharedData objects have 
        /// identical permissions</returns>
        public bool ArePermissionsEqual(OperatorAgentPermissionsSharedData perm)
        {
            // Compare the account admin flags - if they DONT match, return false
            if (this._isAccountAdmin != perm.IsAccountAdmin)
            {
                // perm must not be null; it is dereferenced here without a check.
                return false;
            }

            // If both objects are account admins, no more comparisons needed - return true 
            if (this._isAccountAdmin == true)
            {
                // Two account admins compare equal whatever their website and queue entries hold.
                // Those collections are not examined at all.
                return true;
            }

            // Create a collection of ints to store the database ids of the websites this object has permissions to
            ArrayList thisIDs = new ArrayList();

            // Loop through the websites this object has permissions to
            foreach (WebsitePermission thisWebsitePerm in this._websitePermissions.Values)
            {
                // If the other object doesnt have permissions to this website,
                //   return false since these objects have permissions to different
                //   websites
                if (perm.WebsitePermissions.Contains(thisWebsitePerm.DataBaseID) == false)
                {
                    // The website sets must match in both directions. This loop checks that every
                    // site here exists in perm, and the next loop checks the reverse.
                    return false;
                }

                // Get the WebsitePermission object that to corresponds to this object's 
                //   permission info
                WebsitePermission otherWebsitePerm = perm.WebsitePermissions[thisWebsitePerm.DataBaseID];

                // If this object doesnt have the same permission as the other object,
                //   return false because they're not the same
                if (thisWebsitePerm.IsSiteAdmin != otherWebsitePerm.IsSiteAdmin)
                {
                    return false;
                }

                // Queues on sites where the operator is site admin are exempt from the queue
                // comparison below, so their IDs are recorded.
                if (thisWebsitePerm.IsSiteAdmin == true)
                {
                    // ArrayList boxes the int, and ArrayList.Contains compares with Equals, so IDs
                    // still match by value.
                    thisIDs.Add(thisWebsitePerm.DataBaseID);
                }
            }


            // Do the same thing for the other object
            ArrayList otherIDs = new ArrayList();

            // Loop through the websites the other object has permissions to
            foreach (WebsitePermission otherWebsitePerm in perm.WebsitePermissions.Values)
            {
                // If this object doesnt have permissions to this website,
                //   return false since these objects have permissions to different
                //   websites
                if (this._websitePermissions.Contains(otherWebsitePerm.DataBaseID) == false)
                {
                    return false;
                }

                // Get the WebsitePermission object that to corresponds to this object's 
                //   permission info
                WebsitePermission thisWebsitePerm = this._websitePermissions[otherWebsitePerm.DataBaseID];

                // If this object doesnt have the same permission as the other object,
                //   return false because they're not the same
                if (otherWebsitePerm.IsSiteAdmin != thisWebsitePerm.IsSiteAdmin)
                {
                    return false;
                }

                if (otherWebsitePerm.IsSiteAdmin == true)
                {
                    // If both loops pass, otherIDs holds the same IDs as thisIDs, because keys and
                    // admin flags were already matched.
                    otherIDs.Add(otherWebsitePerm.DataBaseID);
                }
            }

            // Loop thru the permissions of this object
            foreach (CallQueuePermission callQueuePerm in this._callQueuePermissions.Values)
            {
                // A queue matches if its website is a site-admin site, or if perm has the same
                // queue ID. Only presence counts: queue 7 signed in here and signed out there
                // still compares equal.
                if ((thisIDs.Contains(callQueuePerm.WebsiteDataBaseID) == false) &&
                    (perm.CallQueuePermissions.Contains(callQueuePerm.CallQueueDataBaseID) == false))
                {
                    return false;
                }
            }


            // Loop thru the permissions of the other object
            foreach (CallQueuePermission callQueuePerm in perm.CallQueuePermissions.Values)
            {
                // The same check from perm's side. Without it, an extra non-admin queue in perm
                // would go unnoticed.
                if ((otherIDs.Contains(callQueuePerm.WebsiteDataBaseID) == false) &&
                    (this._callQueuePermissions.Contains(callQueuePerm.CallQueueDataBaseID) == false))
                {   // The website CallQueue not a site admin and the other object
                    // doesnt have permissions to the call queue
                    return false;
                }
            }

            // Reached only when the admin flags, website keys, site-admin flags and non-admin
            // queue IDs all agree.
            return true;
        }

        /// <summary>
        /// Method to get a string representation of this OperatorAgentPermissionsSharedData object.
        /// </summary>
        /// <returns>String representation of this object</returns>
        public override string ToString()
        {
            // Determine if this object represents an account admin
            string sRtnStr = "Account Admin: " + this._isAccountAdmin.ToString() + "\r\n";
            // Loop thru sites operator has permission to access

            // Loop thru the array of WebsitePermission objects
            foreach (WebsitePermission po_loopWebsitePermObj in this._websitePermissions.Values)
            {
                // Queues print under the website matching their WebsiteDataBaseID. A queue whose
                // website has no entry is never printed. The cost is websites × queues.
                sRtnStr += string.Format("WebsiteID: {0} - Website admin: {1}\r\n", po_loopWebsitePermObj.DataBaseID, po_loopWebsitePermObj.IsSiteAdmin.ToString());


                // Loop thru the array of CallQueuePermission objects
                foreach (CallQueuePermission po_loopCallQueuePermObj in this._callQueuePermissions.Values)
                {
                    // Determine if the CallQueuePermission object is for the current WebsitePermission object
                    if (po_loopCallQueuePermObj.WebsiteDataBaseID == po_loopWebsitePermObj.DataBaseID)
                    {   // CallQueuePermission object is for the current WebsitePermission object

                        // Add to the string with the website's call queue info
                        sRtnStr += string.Format("   CallQueueID: {0} - Signed in: {1}\r\n", po_loopCallQueuePermObj.CallQueueDataBaseID, po_loopCallQueuePermObj.IsSignedIn.ToString());
                    }
                }
            }

            // Return the string representation of this object
            return sRtnStr;
        }

        #endregion

        #region Public properties...

        /// <summary>
        /// Property to determine if this OperatorAgentPermissionsSharedData object represents
        /// a an account administrator.  Property defaults to false.
        /// </summary>
        [DataMember(IsRequired=true)]
        public bool IsAccountAdmin
        {
            get { return this._isAccountAdmin; }
            // Setting this to true makes ArePermissionsEqual ignore both collections.
            set { this._isAccountAdmin = value; }
        }

        /// <summary>
        /// Property to get the collection of websites that the operator has permission to access.
        /// If the operator is an administrator on a website, then they will have permission to access
        /// all of the operator's call queues for that website, so no need to worry about a call queues
        /// that the operator is not an administrator on in the CallQueuePermissionCollection object.
        /// </summary>
        [DataMember(IsRequired = true)]
        public WebsitePermissionCollection WebsitePermissions
        {
            get { return this._websitePermissions; }
            // The private setter serves the serializer. Callers change entries in the collection,
            // not the collection reference.
            private set { this._websitePermissions = value; }
        }

        /// <summary>
        /// Property to get the collection of call queues in that the operator has permission to access.
        /// If the operator is a site administrator, then permission will be granted to all the operator's
        /// call queues for the website so no need to worry about call queues that the operator is 
        /// not an administrator on in the WebsitePermissionCollection object.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CallQueuePermissionCollection CallQueuePermissions
        {
            get { return this._callQueuePermissions; }
            private set { this._callQueuePermissions = value; }
        }

        #endregion

        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

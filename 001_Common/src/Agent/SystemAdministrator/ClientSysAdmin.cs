/*
 * Opens a channel to the remote system administrator on construction and shuts it on disposal, so
 * it fits a using block.
 */
using System;
using System.ServiceModel;

namespace FenvaLio.SightMax.Agent.SystemAdministrator
{
    public class ClientSysAdmin : IDisposable
    {
        public ClientSysAdmin(ChannelFactory<IRemotedSystemAdministrator> factory)
        {
            ISysAdmin = factory.CreateChannel();
            ((ICommunicationObject)ISysAdmin).Open();
        }

        public IRemotedSystemAdministrator ISysAdmin { get; private set; }

        #region IDisposable Members
        public void Dispose()
        {
            ICommunicationObject client = ISysAdmin as ICommunicationObject;
            // A faulted channel cannot be closed cleanly, so it is aborted instead.
            if (client.State == CommunicationState.Faulted)
            {
                client.Abort();
            }
            else
            {
                client.Close();
            }
        }

        #endregion
    }
}

/*
 * Owns one opened client channel to the remoted website administrator: the constructor creates and
 * opens it from the given factory, and Dispose releases it, so an instance fits a using block.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Security;

namespace FenvaLio.SightMax.Agent.Operator
{
    public class ClientSiteAdmin : IDisposable
    {

        public IRemotedWebsiteAdministrator ISiteAdmin
        {
            get;
            private set;
        }


        public ClientSiteAdmin(ChannelFactory<IRemotedWebsiteAdministrator> factory)
        {
            ISiteAdmin = factory.CreateChannel();
            ((ICommunicationObject)ISiteAdmin).Open();
        }


        public void Dispose()
        {
            var comm = ISiteAdmin as ICommunicationObject;
            // Close on a faulted channel throws, so a faulted channel is aborted instead.
            if (comm.State == CommunicationState.Faulted)
            {
                comm.Abort();
            }
            else
            {
                comm.Close();
            }

        }
    }
}

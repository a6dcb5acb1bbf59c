/*
 * Holds one opened channel for the remote account administration contract: the constructor creates
 * it from the given factory and opens it at once, and Dispose ends it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace FenvaLio.SightMax.Agent.Operator
{
    public class ClientAccountAdmin : IDisposable
    {
        public ClientAccountAdmin(ChannelFactory<IRemotedAccountAdministrator> factory)
        {
            IAccountAdmin = factory.CreateChannel();
            ((ICommunicationObject)IAccountAdmin).Open();
        }
        public IRemotedAccountAdministrator IAccountAdmin
        {
            get;
            private set;
        }
        public void Dispose()
        {
            ICommunicationObject o = IAccountAdmin as ICommunicationObject;
            // Close throws on a faulted channel, so a faulted one is aborted and any other is
            // closed.
            if (o.State == CommunicationState.Faulted)
                o.Abort();
            else
                o.Close();
        }
    }
}

/*
 * Holds one opened channel for the remote operator contract. The channel is created from the given
 * factory and opened in the constructor, then released in Dispose.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace FenvaLio.SightMax.Agent.Operator
{
    public class ClientOperator : IDisposable
    {
        public ClientOperator(ChannelFactory<IRemotedOperator> factory)
        {
            IOperator = factory.CreateChannel();
            ((ICommunicationObject)IOperator).Open();
        }
        public IRemotedOperator IOperator
        {
            get;
            private set;
        }
        public void Dispose()
        {
            ICommunicationObject o = IOperator as ICommunicationObject;
            // A faulted channel cannot be closed without an exception, so it is aborted; otherwise
            // it is closed normally.
            if (o.State == CommunicationState.Faulted)
                o.Abort();
            else
                o.Close();
        }
    }
}

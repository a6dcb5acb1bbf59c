/*
 * Holds one opened channel for the remote visitor website contract, created from the given factory
 * and opened in the constructor.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace FenvaLio.SightMax.Website
{
    public class ClientVisitorWebsite : IDisposable
    {
        public ClientVisitorWebsite(ChannelFactory<IRemotedVisitorWebsite> factory)
        {
            IVisitorWebsite = factory.CreateChannel();
            ((ICommunicationObject)IVisitorWebsite).Open();
        }
        public IRemotedVisitorWebsite IVisitorWebsite
        {
            get;
            private set;
        }
        public void Dispose()
        {
            ICommunicationObject o = IVisitorWebsite as ICommunicationObject;
            // Abort releases a faulted channel without the exception Close would throw; any other
            // state is closed normally.
            if (o.State == CommunicationState.Faulted)
                o.Abort();
            else
                o.Close();
        }
    }
}

/*
 * Opens a channel to the remote visitor chat service on construction and shuts it down on Dispose.
 * Callers use IVisitorChat between those two points.
 */
using System;
using System.ServiceModel;


namespace FenvaLio.SightMax.Chat.Visitor
{
	/// <summary>
	/// Wraps an open channel to the remoted visitor chat service.
	/// </summary>
	public class ClientVisitorChat: IDisposable
	{
		public ClientVisitorChat(
            ChannelFactory<IRemotedVisitorChat> factory)
        {
            IVisitorChat = factory.CreateChannel();
            ((ICommunicationObject)IVisitorChat).Open();
        }

        public IRemotedVisitorChat IVisitorChat { get; private set; }

		#region IDisposable Members

		public void Dispose()
		{
            ICommunicationObject channel = IVisitorChat as ICommunicationObject; 
            // Closing a faulted channel throws, so a faulted channel is aborted instead. Any other
            // state gets a graceful Close.
            if (channel.State == CommunicationState.Faulted) 
            { 
                channel.Abort(); 
            } 
            else 
            { 
                channel.Close(); 
            } 

        }

		#endregion
	}
}

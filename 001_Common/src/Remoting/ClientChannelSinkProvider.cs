using System;
using System.Diagnostics;
using System.Runtime.Remoting.Channels;

namespace  FenvaLio.SightMax.Remoting
{
    /// <summary>
    /// Provides the agent app with client channel sinks.
    /// </summary>
    public class ClientChannelSinkProvider : IClientChannelSinkProvider
    {
        public ClientChannelSinkProvider()
        {
            Trace.WriteLine("ClientChannelSinkProvider");
        }

        #region IClientChannelSinkProvider Members

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            // Only the URL is passed on. The channel and remoteChannelData arguments are ignored.
            return new ClientChannelSink(url);
        }

        // The Next always returns null, and shouldn't be called.
        public IClientChannelSinkProvider Next
        {
            get
            {
                return null;
            }
            set
            {
                // Not implemented.
                throw new System.NotSupportedException();
            }
        }


        #endregion
    }
}

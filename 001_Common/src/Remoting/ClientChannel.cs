/*
 * Provides a .NET Remoting client channel that turns target URLs into message sinks for outgoing
 * calls. The constructor reads optional name, priority and httpTimeout settings, then builds a
 * sink-provider chain that ends in a ClientChannelSinkProvider. When no chain is supplied, a
 * binary formatter provider is placed in front of it. CreateMessageSink resolves a channel URI
 * from the URL, or from remote channel data, and builds a sink only when that succeeds.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Diagnostics;

namespace FenvaLio.SightMax.Remoting
{
    public class ClientChannel : IChannelSender
    {
        /// <summary>
        /// These defaults apply when the properties dictionary is null or omits the matching key.
        /// </summary>
        private string _name = "smartHttp";
        private int _priority = 1;
        private IClientChannelSinkProvider _sinkProviderChain;
        private int _httpRequestTimeout = 60 ; // Default 60

        public ClientChannel()
            : this(null, null)
        {
            Trace.WriteLine("ClientChannel default ctor");
        }

        public ClientChannel(IDictionary properties, IClientChannelSinkProvider sinkProviderChain)
        {
            Trace.WriteLine("ClientChannel ctor");

            if (properties != null)
            {
                foreach (DictionaryEntry entry in properties)
                {
                    // Keys are cast to string, so a non-string key throws InvalidCastException.
                    // Unknown keys are ignored. A non-numeric priority or httpTimeout makes
                    // Int32.Parse throw FormatException.
                    switch ((string)entry.Key)
                    {
                        case "name":
                            _name = (string)entry.Value;
                            break;
                        case "priority":
                            _priority = Int32.Parse((string)entry.Value);
                            break;
                        case "httpTimeout":
                            _httpRequestTimeout = Int32.Parse((string)entry.Value);
                            break;
                    }
                }
            }

            // With no chain supplied, each message is serialized by the binary formatter and then
            // handed to the transport provider.
            if (sinkProviderChain == null)
            {
                BinaryClientFormatterSinkProvider formatterSinkProvider = new BinaryClientFormatterSinkProvider();
                formatterSinkProvider.Next = new ClientChannelSinkProvider();
                _sinkProviderChain = formatterSinkProvider;
            }
            else
            {
                // set the chain and make sure the transport sink is the last one in the chain
                _sinkProviderChain = sinkProviderChain;

                IClientChannelSinkProvider lastSinkProvider = _sinkProviderChain;
                // For a supplied chain A -> B, the loop stops at B, and the chain becomes A -> B
                // -> ClientChannelSinkProvider, so the caller's providers run before transport.
                while (lastSinkProvider.Next != null)
                    lastSinkProvider = lastSinkProvider.Next;

                lastSinkProvider.Next = new ClientChannelSinkProvider();
            }
        }

        #region IChannelSender Members

        public System.Runtime.Remoting.Messaging.IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            objectURI = null; // stifle the warning here
            string channelURI = null;
            IMessageSink messageSink = null;

            // Check for the url.
            if (url != null)
            {
                // A non-null url takes priority, and remote channel data is consulted only when
                // url is null.
                channelURI = Parse(url, out objectURI);
            }

            // If the url was not specified, check remote channel data.
            else if (remoteChannelData != null &&
                     remoteChannelData is IChannelDataStore)
            {
                IChannelDataStore channelData = (IChannelDataStore)remoteChannelData;
                // Only the first channel URI is tried. If it parses, url is replaced by it so
                // CreateSink receives a concrete address.
                channelURI = Parse(channelData.ChannelUris[0], out objectURI);
                if (channelURI != null)
                {
                    // Set the url to be the channel uri.
                    url = channelData.ChannelUris[0];
                }
            }

            // A null channel URI means this channel cannot serve the address. Returning a null
            // sink lets the remoting infrastructure try another registered channel.
            if (channelURI != null)
            {
                // The channel supports the url, so we need to build a sink chain.  Use the channel sink provider
                // to build the sink chain.
                messageSink = (IMessageSink)_sinkProviderChain.CreateSink(this, url, remoteChannelData);
            }

            return messageSink;
        }

        #endregion

        #region IChannel Members

        public String ChannelName
        {
            get { return _name; }
        }

        public int ChannelPriority
        {
            get { return _priority; }
        }

        /// <summary>
        /// Returns the channel URI and sets objectURI through RemotingUtility. CreateMessageSink
        /// treats a null return as an unsupported address.
        /// </summary>
        public String Parse(String url, out string objectURI)
        {
            return RemotingUtility.Parse(url, out objectURI);
        }

        #endregion
    }
}

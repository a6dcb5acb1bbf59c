using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace FenvaLio.SightMax.Remoting
{
	/// <summary>
	/// Remoting server channel that exposes the IisToWindowsServiceBridge over an internal TCP channel.
	/// </summary>
	/// 
	public class ServerChannel : IChannelReceiver
	{
		/// <summary>
		/// Only one channel may exist per process. The second constructor call throws, and Instance
		/// hands the one channel to other code.
		/// </summary>
		private static ServerChannel _instance;
		private ChannelDataStore _channelDataStore;
		private IServerChannelSinkProvider _serverSinkProvider;
		private ServerChannelSink _transportSink;
		private TcpChannel _internalTcpChannel;
		/// <summary>
		/// Used unless the "name" property overrides it.
		/// </summary>
		private string _name = "smartHttp";
		private int _priority;
		private int _port;

        /// <summary>
		/// Initializes the static state of the channel.
		/// </summary>
		static ServerChannel()
		{
            Trace.WriteLine("ServerChannel static ctor");
			_instance = null;
		}

		/// <summary>
		/// This constructor is invoked by Remoting.
		/// </summary>
		public ServerChannel() : this(null,null) 
		{
			Trace.WriteLine("ServerChannel Default ctor");
		}

		/// <summary>
		/// This constructor is invoked by Remoting.
		/// </summary>
		/// <param name="properties"></param>
		/// <param name="provider"></param>
		public ServerChannel(IDictionary properties,IServerChannelSinkProvider provider) 
		{
			Trace.WriteLine("ServerChannel overloaded ctor");
			if(_instance!=null)
			{
				throw new InvalidOperationException("This channel can't be created twice!");
			}
			_instance = this;
			
			if(properties!=null) 
			{
				// Keys other than name, priority and port are ignored. Values must be strings: a
				// non-string throws InvalidCastException, and non-numeric text throws
				// FormatException from int.Parse.
				foreach(DictionaryEntry entry in properties) 
				{
					switch((string)entry.Key) 
					{
						case "name":
							_name = (string) entry.Value;
							break;
						case "priority":
							_priority = int.Parse((string)entry.Value);
							break;
						case "port":
							_port = int.Parse((string)entry.Value);
							break;
					}
				}
			}

			_serverSinkProvider=provider;
			if(_serverSinkProvider==null) 
			{
				
				// This default applies only when Remoting passes no provider.
				_serverSinkProvider = new BinaryServerFormatterSinkProvider();
                ((BinaryServerFormatterSinkProvider)_serverSinkProvider).TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
			}
			
			// for full support of relative 'ObjectUri' in urls there must be
			// close binding between channel and marshal (in order to have
			// 'ChannelServices.GetUrlsForObject' to work properly...).
			// So we 'emulate' some other channel url...
			string[] uris = new string[1]{"http://localhost/"}; 
			
			_channelDataStore = new ChannelDataStore(uris);

			// Put the "serverSinks" into channeldata, so GetChannelUri() can use it
			IServerChannelSinkProvider nextSinkProvider = _serverSinkProvider;
			// Walks the whole provider chain so each provider can add its data to the channel data
			// store.
			while (nextSinkProvider != null) 
			{
				nextSinkProvider.GetChannelData(_channelDataStore);
				nextSinkProvider = nextSinkProvider.Next;
			}

			IServerChannelSink sink = ChannelServices.CreateServerChannelSinkChain(_serverSinkProvider, this);

			_transportSink = new ServerChannelSink(sink);
			
			// Passing true does the one-time registration. Any other value only restarts the
			// internal TCP channel, which must already exist.
			StartListening(true);
		}

		/// <summary>
		/// This tells this Channel to start listening.
		/// </summary>
		/// <param name="data"></param>
		public void StartListening(object data)
		{
            Trace.WriteLine("ServerChannel.StartListening()");
			if(data is bool && (bool)data==true)
			{
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(IisToWindowsServiceBridge), "IisToWindowsServiceBridge", WellKnownObjectMode.Singleton);
                
                Hashtable properties = new Hashtable();
                properties.Add("port", _port);
                
                // This local provider serves only the internal TCP channel; the field of the same
                // name keeps the outer chain's provider.
                BinaryServerFormatterSinkProvider _serverSinkProvider = new BinaryServerFormatterSinkProvider();
                _serverSinkProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

                _internalTcpChannel = new TcpChannel(properties, null, _serverSinkProvider);
                ChannelServices.RegisterChannel(_internalTcpChannel, false);
			}
			else
			{
				_internalTcpChannel.StartListening(null);
			}
		}

		/// <summary>
		/// This tells this Channel to stop listening.
		/// </summary>
		/// <param name="data"></param>
		public void StopListening(object data)
		{
			// Relies on the internal TCP channel that the constructor created through
			// StartListening(true).
			_internalTcpChannel.StopListening(null);
		}

		/// <summary>
		/// This simply returns the channel data.
		/// </summary>
		public object ChannelData
		{
			get
			{
				return _channelDataStore;
			}
		}

		/// <summary>
		/// This is invoked by Remoting..
		/// </summary>
		public string[] GetUrlsForUri(string objectURI)
		{
			string[] uris = new string[1];
			if (!objectURI.StartsWith("/"))
			{
				objectURI = "/" + objectURI;
			}
			uris[0] = "http://localhost" + objectURI;
			
			return uris;
		}

		/// <summary>
		/// This simply returns the channel name.
		/// </summary>
		public string ChannelName 
		{
			get
			{
				return _name;
			}
		}
		
		/// <summary>
		/// This simply returns the channel priority.
		/// </summary>
		public int ChannelPriority 
		{
			get
			{
				return _priority;
			}
		}

		/// <summary>
		/// This simply calls RemotingUtility.Parse.
		/// </summary>
		public string Parse(string url, out string objectURI)
		{
			return RemotingUtility.Parse(url, out objectURI);
		}
		
		/// <summary>
		/// Returns the instance of this object.
		/// </summary>
		internal static ServerChannel Instance
		{
			get
			{
				return _instance;
			}
		}

		/// <summary>
		/// Returns the Transport Sink.
		/// </summary>
		internal ServerChannelSink TransportSink
		{
			get
			{
				return _transportSink;
			}
		}
	}
}

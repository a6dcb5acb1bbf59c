/*
 * Captures a remoting message's URI, transport headers and body bytes, so the body can be read
 * again later. MessageStream hands out a new read-only MemoryStream over the copied bytes on every
 * get, and each one starts at position 0.
 */
using System;
using System.IO;

using System.Runtime.Remoting.Channels;

namespace FenvaLio.SightMax.Remoting
{
	[Serializable]
	public class ChannelMessageData 
	{
		#region Private Fields

		private string				uri;
		private ITransportHeaders	transportHeaders;
		private byte[]				streamBytes;

		#endregion

		#region C'tor - D'tor

		public ChannelMessageData( string url, ITransportHeaders transportHeaders, Stream messageStream )
		{
			try 
			{
				string newUrl = null;
				string ret = RemotingUtility.Parse( url, out newUrl );
				// When RemotingUtility.Parse returns null, the URL is kept exactly as given.
				if( ret == null )
				{
					newUrl = url;
				}

				this.uri                = newUrl;
				this.transportHeaders	= transportHeaders;
				this.streamBytes = new byte[( int )messageStream.Length ];
				messageStream.Read( streamBytes, 0, ( int )messageStream.Length );
				// The caller's stream is rewound after copying so it can still be read from the
				// start, which requires a seekable stream.
				messageStream.Position = 0;
			}
			catch( Exception exc )
			{
				System.Diagnostics.Trace.WriteLine( exc.ToString() );
				throw;
			}
		}

		#endregion

		#region Properties

		public string Uri
		{
			get { return uri; }
		}

		public ITransportHeaders TransportHeaders
		{
			get { return transportHeaders; }
		}

		public Stream MessageStream
		{
			get { return new MemoryStream( streamBytes, false ); }
		}

		#endregion
	}
}

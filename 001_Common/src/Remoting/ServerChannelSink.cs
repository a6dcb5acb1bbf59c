using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace FenvaLio.SightMax.Remoting
{
	/// <summary>
	/// The server half of ClientChannelSink: unpacks the ChannelMessageData that the bridge hands on,
	/// dispatches it down the server sink chain and packs the reply the same way.
	/// </summary>
	public class ServerChannelSink
	{
		private IServerChannelSink _next;

		public ServerChannelSink(IServerChannelSink next)
		{
			_next = next;
		}

		public byte[] ProcessRequest(byte[] remotedData)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			// The payload and the reply use the same formatter with the Low filter level.
			formatter.FilterLevel = TypeFilterLevel.Low;
			ChannelMessageData request = (ChannelMessageData)formatter.Deserialize(new MemoryStream(remotedData));

			ITransportHeaders requestHeaders = request.TransportHeaders;
			// Downstream sinks read the target object from RequestUri, so it must be set before
			// dispatch.
			requestHeaders[CommonTransportKeys.RequestUri] = request.Uri;

			IMessage responseMessage;
			ITransportHeaders responseHeaders;
			Stream responseStream;
			// Null request message, because the chain builds it from the stream. A fresh sink
			// stack is used per call.
			_next.ProcessMessage(new ServerChannelSinkStack(), null, requestHeaders, request.MessageStream,
				out responseMessage, out responseHeaders, out responseStream);

			MemoryStream reply = new MemoryStream();
			// The reply keeps the request's Uri and is wrapped in ChannelMessageData, the same
			// shape as the request.
			formatter.Serialize(reply, new ChannelMessageData(request.Uri, responseHeaders, responseStream));
			return reply.ToArray();
		}
	}
}

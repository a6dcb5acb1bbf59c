/*
 * A client transport sink for .NET Remoting that sends each call synchronously over HTTP.
 * ProcessMessage wraps the target URI, transport headers and request stream in a
 * ChannelMessageData and binary-serializes it. It then POSTs the result to the configured url and
 * deserializes the reply into response headers and a response stream. As the chain's last sink it
 * has no successor, no properties and no request stream of its own.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters.Binary;

namespace FenvaLio.SightMax.Remoting
{
    public class ClientChannelSink : IClientChannelSink
    {
        string url;

        public ClientChannelSink(string url)
        {
            System.Diagnostics.Trace.WriteLine("ClientChannelSink ctor");
            this.url = url;
        }

        public void AsyncProcessRequest(IClientChannelSinkStack sinkStack,
            IMessage msg, ITransportHeaders headers, Stream stream)
        {
            //not supported  
        }
        public void ProcessMessage(IMessage msg,
            ITransportHeaders requestHeaders, Stream requestStream,
            out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            try
            {
                string uri = ExtractURI(msg);
                ChannelMessageData messageData = new ChannelMessageData(
                    uri, requestHeaders, requestStream);
                BinaryFormatter formatter = new BinaryFormatter();
                // Low restricts which types the formatter will deserialize, which applies to the
                // response read back from the server below.
                formatter.FilterLevel =
                System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

                //serialze it to a memory stream 
                Stream memStream = new MemoryStream();
                formatter.Serialize(memStream, messageData);
                // Rewinds the buffer so the copy loop sends from the first byte; the ContentLength
                // set below must equal the total bytes written.
                memStream.Position = 0;

                // Create post and set the headers  
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
                wr.Method = "POST";
                wr.ContentLength = memStream.Length;
                wr.ContentType = "application/octet-stream";

                // Send the data to the remote object 
                Stream requestStreamInternal = wr.GetRequestStream();
                byte[] buffer = new byte[8192];

                // Copies in 8 KB chunks until Read returns 0 at the end of the buffer.
                int l = memStream.Read(buffer, 0, buffer.Length);
                while (l != 0)
                {
                    requestStreamInternal.Write(buffer, 0, l);
                    l = memStream.Read(buffer, 0, buffer.Length);
                }
                memStream.Close();
                requestStreamInternal.Close();

                // Receive the response 
                HttpWebResponse httpResponse = (HttpWebResponse)wr.GetResponse();
                Stream responseStreamInternal = httpResponse.GetResponseStream();
                // The reply body must itself be a serialized ChannelMessageData; anything else
                // makes the deserialization or the cast throw.
                ChannelMessageData messageDataResponse = (ChannelMessageData)
                    formatter.Deserialize(responseStreamInternal);
                responseStreamInternal.Close();

                responseHeaders = messageDataResponse.TransportHeaders;
                responseStream = messageDataResponse.MessageStream;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // Traces the failure and rethrows with the original stack, so the remoting caller
                // still sees the exception.
                throw;
            }
        }
        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack,
            object state, ITransportHeaders headers, Stream stream)
        {
            //not supported  
        }
        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
        {
            // Null means this sink offers no stream, so the caller serializes the request into one
            // of its own.
            return null;
        }
        public IClientChannelSink NextChannelSink
        {
            get { return null; }
        }
        public IDictionary Properties
        {
            get { return null; }
        }
        private string ExtractURI(IMessage msg)
        {
            // Throws InvalidCastException if the message is not a method call.
            return ((IMethodCallMessage)msg).Uri;
        }
    }
}

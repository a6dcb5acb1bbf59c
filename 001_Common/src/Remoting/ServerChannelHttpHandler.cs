using System;
using System.Web;
using System.Runtime.Remoting;
using System.Diagnostics;

namespace FenvaLio.SightMax.Remoting
{
    public class ServerChannelHttpHandler : IHttpAsyncHandler
    {
        public ServerChannelHttpHandler()
        {
            Trace.WriteLine("ServerChannelHttpHandler ctor");
        }

        #region IHttpAsyncHandler Members

        /// <summary>
        /// Static, so every request reuses one callback. RemoteCallComplete gets each request's
        /// state from AsyncState, not from handler fields.
        /// </summary>
        private static AsyncCallback remoteCallCompleteCallback = new AsyncCallback(RemoteCallComplete);

        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
        {
	        HttpAsyncResult result = null;
            try
            {
	            // Get the contents of the HTTP request body
	            byte[] request = new byte[context.Request.ContentLength];
		            // The whole body must arrive in this single Read. If fewer bytes than
		            // ContentLength are read, the mismatch is only traced and nothing is forwarded
		            // to the bridge.
		            int readStreamLength = context.Request.InputStream.Read(request, 0, request.Length);
	            if (readStreamLength != request.Length)
	            {
                    Trace.WriteLine("ERROR: ServerChannelHttpHandler.BeginProcessRequest() - The number of bytes read from the request do not match the content length!!");
	            }
	            else
	            {
                    // Connect to the windows service that forwards the request to the
                    // SessionSpooler remotable object
                    IisToWindowsServiceBridge bridge = (IisToWindowsServiceBridge)
                        Activator.GetObject(typeof(IisToWindowsServiceBridge),
                                            "tcp://localhost:5/IisToWindowsServiceBridge");

                    if (bridge == null)
                        Trace.WriteLine("ERROR: ServerChannelHttpHandler.BeginProcessRequest() - bridge is null");

                    // create a delegate that calls the forwarding object
			        IisToWindowsServiceBridgeDelegate remoteClientMethod = new IisToWindowsServiceBridgeDelegate(bridge.ProcessRequest);

			        // create a asynchronous context that holds the delegate and HTTP
			        // context and the extra data that was passed to this method
			        result = new HttpAsyncResult(extraData, cb, context,
					        remoteClientMethod);

                    if (result == null)
                        Trace.WriteLine("ERROR: ServerChannelHttpHandler.BeginProcessRequest() - result is null");

			        // Call the delegate asynchronously
			        remoteClientMethod.BeginInvoke(request,
					        remoteCallCompleteCallback, result);
	            }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                // Rethrows after tracing so ASP.NET still sees the original exception and stack.
                throw;
            }

	        return result;
        }

        public void EndProcessRequest(IAsyncResult result)
        {
	        // Nothing to do here since this method is never called.
        }

        public void ProcessRequest(HttpContext context)
        {
	        // Nothing to do here since this method is never called.
        }

        public bool IsReusable
        {
            // Reusable because the handler keeps no per-request state; that state lives in
            // HttpAsyncResult.
            get { return true; }
        }

        #endregion

        static void RemoteCallComplete(IAsyncResult ar)
        {
            // Get the async context created in the BeginProcessRequest method
            HttpAsyncResult httpAsyncResult = (HttpAsyncResult)ar.AsyncState;
            // get the delegate out of the async context
	        IisToWindowsServiceBridgeDelegate remoteClientMethod = httpAsyncResult.IisToWindowsServiceBridgeDelegate;
	        try
	        {
                // Get return value
                byte[] clientResult = remoteClientMethod.EndInvoke(ar);
		        httpAsyncResult.Context.Response.ContentType = "application/octet-stream";
                // Unbuffered, so the reply bytes go straight to the client as they are written.
                httpAsyncResult.Context.Response.Buffer = false;
		        httpAsyncResult.Context.Response.BinaryWrite(clientResult);
	        }
	        catch (Exception e)
	        {
                Trace.WriteLine(e.ToString());
                // Setting StatusCode throws HttpException once headers have been sent, so that
                // case is swallowed and the trace entry is all that remains.
                try { httpAsyncResult.Context.Response.StatusCode = 500; }
                catch (HttpException) { }
	        }
	        finally
	        {
                // Signal to ASP.NET that the request has completed
                httpAsyncResult.IsCompleted = true;
	        }
        }
    }
}

/*
 * Implements IAsyncResult for a request that ServerChannelHttpHandler forwards to the bridge,
 * holding the HTTP context and the bridge delegate for whoever completes the work. Completion is
 * signalled only by setting IsCompleted to true, which sets the wait handle and then invokes the
 * callback. CompletedSynchronously is always false.
 */
using System;
using System.Threading;
using System.Web;

namespace FenvaLio.SightMax.Remoting
{
    /// <summary>
    /// The asynchronous state of one request that ServerChannelHttpHandler forwards to the bridge.
    /// </summary>
    public class HttpAsyncResult : IAsyncResult
    {
        private AsyncCallback _callback;
        private object _extraData;
        private bool _isCompleted;
        /// <summary>
        /// Starts unsignalled. Only the IsCompleted setter sets it, and nothing in this class
        /// resets it.
        /// </summary>
        private ManualResetEvent _completedEvent = new ManualResetEvent(false);

        public HttpAsyncResult(object extraData, AsyncCallback callback, HttpContext context, IisToWindowsServiceBridgeDelegate iisToWindowsServiceBridgeDelegate)
        {
            _extraData = extraData;
            _callback = callback;
            Context = context;
            IisToWindowsServiceBridgeDelegate = iisToWindowsServiceBridgeDelegate;
        }

        public HttpContext Context { get; private set; }

        public IisToWindowsServiceBridgeDelegate IisToWindowsServiceBridgeDelegate { get; private set; }

        /// <summary>
        /// Setting it tells ASP.NET that the request has completed.
        /// </summary>
        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                _isCompleted = value;
                // Setting false only stores the flag and leaves the event set. Setting true a
                // second time sets the event again and invokes the callback again.
                if (value)
                {
                    _completedEvent.Set();
                    if (null != _callback)
                        _callback(this);
                }
            }
        }

        public object AsyncState
        {
            get { return _extraData; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return _completedEvent; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }
    }
}

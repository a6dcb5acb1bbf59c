/*
 * A MarshalByRefObject through which request bytes from another process or domain reach the
 * transport sink of the ServerChannel instance; that sink's reply bytes are returned as they are.
 */
using System;
using FenvaLio.SightMax.Remoting;

namespace FenvaLio.SightMax.Remoting
{
    [Serializable]
    public class IisToWindowsServiceBridge : MarshalByRefObject
    {
        public byte[] ProcessRequest(byte[] remotedData)
        {
            byte[] returnData = null;

            try
            {
                // These checks only trace. A null value still reaches the call below, and the
                // resulting exception is traced and rethrown by the catch.
                if (remotedData == null)
                    System.Diagnostics.Trace.WriteLine("ERROR: IisToWindowsServiceBridge.ProcessRequest() - remotedData is null");
                if (ServerChannel.Instance == null)
                    System.Diagnostics.Trace.WriteLine("ERROR: IisToWindowsServiceBridge.ProcessRequest() - Instance is null");
                if (ServerChannel.Instance.TransportSink == null)
                    System.Diagnostics.Trace.WriteLine("ERROR: IisToWindowsServiceBridge.ProcessRequest() - TransportSink is null");

                returnData = ServerChannel.Instance.TransportSink.ProcessRequest(remotedData);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
                throw;
            }
            return returnData;
        }

    }
}

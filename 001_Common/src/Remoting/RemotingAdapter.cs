/*
 * A byte-array-in, byte-array-out bridge delegate and a transport choice enum in which Tcp is
 * another name for NetTcp.
 */
using System.Security.Principal;
using System.Net.Sockets;
using System.ServiceModel;

using FenvaLio.SightMax.Diagnostics;

namespace FenvaLio.SightMax.Remoting
{
    public delegate byte[] IisToWindowsServiceBridgeDelegate(byte[] remotedData);

    public enum RemotingProtocol
    {
        NetTcp,
        Http,
        Https,
        Ipc,
        Tcp = NetTcp
    }
}

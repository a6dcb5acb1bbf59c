/*
 * Splits a case-sensitive http or https address into a machine part and a trailing object URI,
 * returning null for any other scheme.
 */
using System;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;
using System.Runtime.Remoting.Channels.Ipc;

namespace FenvaLio.SightMax.Remoting
{
    internal class RemotingUtility
    {
        internal static string Parse(string url, out string objectURI)
        {
            objectURI = null;
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                return null;

            int startAddress = url.IndexOf("://", 0, url.Length) + 3;
            int endAddress = url.LastIndexOf("/");
            string machineName = null;
            if (startAddress < endAddress)
            {
                machineName = url.Substring(startAddress, endAddress - startAddress);
                objectURI = url.Substring(endAddress + 1);
            }
            else
            {
                machineName = url.Substring(startAddress);
            }
            return machineName;
        }
    }
}

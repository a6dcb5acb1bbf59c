/*
 * Collects the local machine's 6-byte hardware addresses and parses MAC address text into bytes.
 * GetLocalMacAddresses formats each interface address as colon-separated hex and hands it to the
 * MacAddress constructor, whose ToString gives the same uppercase colon form back.
 * CreateMD5HashFromMacAddress parses the same text form and passes the six bytes to
 * Encryption.Encrypt.
 */
using System;
using System.Net.NetworkInformation;
using System.Collections.Specialized;

namespace FenvaLio.SightMax.Utility
{
	public struct MacAddress
	{
		public byte[]		Octets;

		public MacAddress (string sMacAddress)
		{
			//	Valid length:  17 for physical address, 21 for user defined
			if (17 != sMacAddress.Length && 21 != sMacAddress.Length)
				throw new ApplicationException ("Error creating a byte array from mac address: Invalid mac address length");

			// The separator is the character at index 2, either '-' or ':'. Splitting on it must
			// give exactly six parts, each parsed as one hex byte, and a part above FF makes
			// Byte.Parse throw OverflowException.
			if ('-' != sMacAddress[2] && ':' != sMacAddress[2])
				throw new ApplicationException ("Error creating a byte array from mac address: Invalid mac address format");

			string[] rgOctets = sMacAddress.Split (sMacAddress[2]);
			if (6 != rgOctets.Length)
				throw new ApplicationException ("Error creating a byte array from mac address: Invalid mac address format");

			int nIndex = 0;
			this.Octets = new byte[6];
			foreach (string sHex in rgOctets)
				this.Octets[nIndex++] = Byte.Parse (sHex, System.Globalization.NumberStyles.AllowHexSpecifier);
		}

		/// <summary>
		/// Each octet prints as two uppercase hex digits, so bytes 0x0A and 0xFF give "0A" and
		/// "FF".
		/// </summary>
		public override string ToString ()
		{
			string sFormat = "{0}:{1}:{2}:{3}:{4}:{5}";

			return string.Format (sFormat,
								  this.Octets[0].ToString ("X2"),
								  this.Octets[1].ToString ("X2"),
								  this.Octets[2].ToString ("X2"),
								  this.Octets[3].ToString ("X2"),
								  this.Octets[4].ToString ("X2"),
								  this.Octets[5].ToString ("X2"));
		}
	}

	public class Hardware
	{
		public static MacAddress[] GetLocalMacAddresses (bool bGetEnabledOnly, bool bIncludeVM)
		{
			MacAddress[] rgMacs = null;
			StringCollection strCollectionMacs = new StringCollection ();

			NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces ();
			foreach (NetworkInterface networkInterface in allNetworkInterfaces)
			{
				// PhysicalAddress.ToString gives bare hex digits with no separators. Only six-byte
				// addresses pass the check below, so the string is 12 characters long.
				string mac = networkInterface.GetPhysicalAddress ().ToString ();

				if ((networkInterface.GetPhysicalAddress ().ToString () != null) &&
					(networkInterface.GetPhysicalAddress ().ToString ().Length > 0) &&
					(6 == networkInterface.GetPhysicalAddress ().GetAddressBytes ().Length))
				{
					// Colons go in at 2, 5, 8, 11 and 14, each index allowing for the colons
					// already added, so "001A2B3C4D5E" becomes "00:1A:2B:3C:4D:5E", the
					// 17-character form that MacAddress accepts.
					for (int i = 2; i < 15; i += 3)
					{
						try
						{
							mac = mac.Insert (i, ":");
						}
						catch (Exception exc)
						{
							System.Diagnostics.Trace.WriteLine (exc.Message);
						}
					}

					strCollectionMacs.Add (mac);
				}
			}

			rgMacs = new MacAddress[strCollectionMacs.Count];
			for (int i = 0; i < strCollectionMacs.Count; i++)
				rgMacs[i] = new MacAddress (strCollectionMacs[i]);

			return rgMacs;
		}

		//	Convert mac address of type "XX:XX:XX:XX:XX:XX" to 6 byte array
		//	and hash it
		public static byte[] CreateMD5HashFromMacAddress (string sMacAddress)
		{
			byte[] rgHash = null;

			// Only the 17-character form is accepted here, while the MacAddress constructor also
			// takes 21 characters.
			if (17 != sMacAddress.Length)
				throw new ApplicationException ("Error creating a byte array from mac address: Invalid mac address length");

			if (':' != sMacAddress[2] && '-' != sMacAddress[2])
				throw new ApplicationException ("Error creating a byte array from mac address: Invalid mac address format");

			string[] octets = sMacAddress.Split (sMacAddress[2]);
			if (6 != octets.Length)
				throw new ApplicationException ("Error creating a byte array from mac address: Invalid mac address format");

			byte[] data = new byte[6];

			int nIndex = 0;
			foreach (string sHex in octets)
				data[nIndex++] = Byte.Parse (sHex, System.Globalization.NumberStyles.AllowHexSpecifier);

			rgHash = Encryption.Encrypt (data);

			return rgHash;
		}
	}
}

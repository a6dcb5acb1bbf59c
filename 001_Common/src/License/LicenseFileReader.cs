/*
 * Reads a license file and unpacks its fields. Read loads the bytes and passes them to
 * ReadBinaryData. ReadBinaryData splits them into records through GetArraysOfDataBytes, which
 * first runs ValidateFileHash on the trailing 16 bytes, then reads the fields in a fixed order.
 * Finally, Read requires the file name to be the license Guid. Every check failure raises
 * LicenseException with InvalidLicenseFile.
 */
using System;
using System.IO;

using System.Collections;

using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.License
{
    public class LicenseFileReader
    {
        public static void Read(string sFilePathName
                                , out Guid licenseID
                                , out int nVersion
                                , out ArrayList md5Addresses
                                , out bool bExpiringLicense
                                , out DateTime dtExpiration
                                , out int nSiteLimit
                                , out int nOpLimit
                                , out bool bRemoveBranding)
        {
            byte[] readBytes = ReadFileBytes(sFilePathName);
            ReadBinaryData(readBytes, out licenseID, out nVersion, out md5Addresses
                                , out bExpiringLicense, out dtExpiration, out nSiteLimit, out nOpLimit
                                , out bRemoveBranding);

            // The name is the text after the last backslash, minus its final four characters, so a
            // path ending in \abc.lic yields abc. That text must parse as a Guid equal to
            // licenseID, otherwise new Guid throws FormatException.
            int lastBackSlashIndex           = sFilePathName.LastIndexOf('\\');
            string guidfilenameWithoutExtension = sFilePathName.Substring(lastBackSlashIndex + 1, sFilePathName.Length - lastBackSlashIndex - 1 - 4);
            if (licenseID != new Guid(guidfilenameWithoutExtension))
                throw new LicenseException("The license file is invalid.", LicenseException.LicenseExceptionType.InvalidLicenseFile);
        }

        public static void ReadBinaryData(byte[] baLicenseFileData, out Guid licenseID, out int nVersion
                                                , out ArrayList md5Addresses, out bool bExpiringLicense, out DateTime dtExpiration
                                                , out int nSiteLimit, out int nOpLimit
                                                , out bool bRemoveBranding)
        {
            int nArrayIndex = 0;

            // Records are consumed strictly in this order: Guid, version, a count N, N byte arrays
            // collected into md5Addresses, the expiring flag, the expiration ticks, the site
            // limit, the operator limit and the branding flag. Too few records makes the ArrayList
            // index throw ArgumentOutOfRangeException.
            ArrayList dataBytesArrayList = GetArraysOfDataBytes(baLicenseFileData);

            // Guid
            licenseID = new Guid((byte[])dataBytesArrayList[nArrayIndex++]);

            // version
            nVersion = GetInt32FromData((byte[])dataBytesArrayList[nArrayIndex++], 0);

            // md5 addresses
            int count = GetInt32FromData((byte[])dataBytesArrayList[nArrayIndex++], 0);
            md5Addresses = new ArrayList();
            for (int i = 0; i < count; i++)
            {
                md5Addresses.Add((byte[])dataBytesArrayList[nArrayIndex++]);
            }

            // is license expiring
            bExpiringLicense = IsByteTrue(((byte[])(dataBytesArrayList[nArrayIndex++]))[0]);

            // get expiration date.
            dtExpiration = new DateTime(BitConverter.ToInt64((byte[])dataBytesArrayList[nArrayIndex++], 0));

            // get max sites allowed
            nSiteLimit = GetInt32FromData((byte[])dataBytesArrayList[nArrayIndex++], 0);

            // get max opertors allowed
            nOpLimit = GetInt32FromData((byte[])dataBytesArrayList[nArrayIndex++], 0);

            // get remove branding option
            bRemoveBranding = IsByteTrue(((byte[])(dataBytesArrayList[nArrayIndex++]))[0]);
        }

		/// <summary>
		/// Only the lowest bit counts: 1 or 3 gives true, 0 or 2 gives false.
		/// </summary>
		private static bool IsByteTrue(byte b)
        {
            return (b % 2 != 0);
        }

		/// <summary>
		/// Runs Encryption.Encrypt over every byte except the last 16 and requires the result to
		/// equal those last 16 bytes, compared as Guids. new Guid throws ArgumentException if the
		/// result is not exactly 16 bytes long.
		/// </summary>
		public static void ValidateFileHash(byte[] baLicenseFileData)
        {
            byte[] bHash1, bHash2;
            bHash2 = new byte[16]; // will be filled with the hash in license file
            bHash1 = Encryption.Encrypt(baLicenseFileData, 0, baLicenseFileData.Length - bHash2.Length);
            Array.Copy(baLicenseFileData, baLicenseFileData.Length - bHash2.Length, bHash2, 0, bHash2.Length);

            Guid g1 = new Guid(bHash1);
            Guid g2 = new Guid(bHash2);

            if (g1 != g2)
                throw new LicenseException("The license file is invalid.", LicenseException.LicenseExceptionType.InvalidLicenseFile);
        }

        private static ArrayList GetArraysOfDataBytes(byte[] baLicenseFileData)
        {
            ValidateFileHash(baLicenseFileData);

            ArrayList list = new ArrayList();

            int i = 0;
            // The trailing 16 bytes are excluded from record parsing. Each record is one byte
            // giving a count of bytes to skip, then a 4-byte length, then the content bytes.
            while (i < (baLicenseFileData.Length - 16))
            {
                byte b = baLicenseFileData[i++];
                i += b;

                // get the length of array
                int nLength = GetInt32FromData(baLicenseFileData, i);
                i += 4;

                // A negative length is refused before it can be used to size the array.
                if (nLength < 0)
                    throw new LicenseException("The license file data is invalid.", LicenseException.LicenseExceptionType.InvalidLicenseFile);

                int nCounter = 0;
                byte[] contentBytes = new byte[nLength];
                // The content bytes are spread out: after byte j, j+1 filler bytes are skipped,
                // and none are skipped after the last byte. With length 3 starting at p, the bytes
                // come from p, p+2 and p+5, and the next record starts at p+6.
                for (int j = 0; j < nLength; j++)
                {
                    byte bContent = baLicenseFileData[i];
                    contentBytes[j] = bContent;
                    if (j < nLength - 1)
                        nCounter++;
                    else
                        nCounter = 0;

                    i += nCounter + 1;
                }

                list.Add(contentBytes);
            }
            return list;
        }

        /// <summary>
        /// Takes the four bytes starting at index in BitConverter's machine byte order. If index+3
        /// is past the end, it throws IndexOutOfRangeException.
        /// </summary>
        public static int GetInt32FromData(byte[] ba, int index)
        {
            byte[] ba1;
            ba1 = new byte[4];
            ba1[0] = ba[index];
            ba1[1] = ba[index + 1];
            ba1[2] = ba[index + 2];
            ba1[3] = ba[index + 3];
            return BitConverter.ToInt32(ba1, 0);
        }

        public static byte[] ReadFileBytes(string sFilePathName)
        {
            FileStream fileStream = null;
            BinaryReader binaryReader = null;
            byte[] returnBytes = null;
            try
            {
                // ReadWrite access with FileShare.None means the open fails for a read-only file
                // or for a file another handle has open.
                fileStream = new FileStream(sFilePathName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                binaryReader = new BinaryReader(fileStream);
                returnBytes = new byte[fileStream.Length];
                binaryReader.Read(returnBytes, 0, (int)fileStream.Length);
            }
            finally
            {
                // Both are closed in finally, so the file handle is released even when reading
                // throws.
                if (binaryReader != null)
                    binaryReader.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
            return returnBytes;
        }
    }

}

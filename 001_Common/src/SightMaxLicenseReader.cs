/*
 * Turns a license file's bytes into a SightMaxLicense. The last 16 bytes must be the MD5 of
 * everything before them. The rest is split into length-prefixed, padded records, which are
 * decoded in a fixed order: MAC hash count, 16 hash slots, grace date, license date, mode, site
 * limit, operator limit, version, and then, for versions above 1, a branding flag. Mode is set
 * before the two expiration setters run, so they can move it to an InGrace or ExpiringLic variant.
 * ReadLicenseFile reports failures through the returned license's LicenseException, while
 * CreateLicenseFromData throws them.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;


namespace FenvaLio.SightMax
{
	public partial class SightMaxLicenseReader
	{

        /// <summary>
        /// Holds the raw bytes of the most recent ReadLicenseFile or CreateLicenseFromData call,
        /// exposed through BinaryData.
        /// </summary>
        private byte[] m_baData = null;

		public SightMaxLicenseReader()
		{
		}

        /// <summary>
        /// Only the lowest bit matters: 1 and 3 read as true, 0 and 2 as false.
        /// </summary>
        public static bool IsByteTrue(byte b)
        {
            if (b % 2 == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Reads four bytes at nIndex in the machine's byte order, so {5,0,0,0} gives 5 on a
        /// little-endian machine. Any out-of-range index becomes ErrorParsingLicenseFileException.
        /// </summary>
        public static Int32 GetInt32FromData(byte[] ba, int nIndex)
        {
            Int32 nRet = -1;
            try
            {
                byte[] workArray = new byte[4];
                workArray[0] = ba[nIndex];
                workArray[1] = ba[nIndex + 1];
                workArray[2] = ba[nIndex + 2];
                workArray[3] = ba[nIndex + 3];
                nRet = BitConverter.ToInt32(workArray, 0);
            }
            catch (Exception)
            {
                throw new ErrorParsingLicenseFileException("Error loading license. The license could possibly be corrupted.");
            }
            return nRet;
        }

        public Byte[] BinaryData
        {
            get { return m_baData; }
        }

        /// <summary>
        /// Each record is one padding-count byte P, a 4-byte length N, P ignored bytes, then N data
        /// bytes. For example {2, 3,0,0,0, x,x, a,b,c} yields {a,b,c}. A zero length, a negative
        /// length or a truncated record becomes ErrorParsingLicenseFileException. Input of zero
        /// bytes returns null.
        /// </summary>
        private static ArrayList RemoveDataPadding(byte[] baData)
        {
            ArrayList arRet = null;
            try
            {
                ArrayList arWork = new ArrayList();
                int index = 0;
                while (index < baData.Length)
                {
                    byte cPaddingSize = baData[index++];
                    Int32 nDataSize = GetInt32FromData(baData, index);
                    index = index + cPaddingSize + 4;
                    byte[] baWork = new byte[nDataSize];
                    int indexEnd = index + nDataSize - 1;
                    int indexWork = 0;
                    while (index <= indexEnd)
                        baWork[indexWork++] = baData[index++];
                    //should always have at least 1 byte to add
                    if (0 == indexWork)
                        throw new Exception("");
                    arWork.Add(baWork);
                    arRet = arWork;
                }
            }
            catch(Exception)
            {
                throw new ErrorParsingLicenseFileException("Error loading license. The license could be corrupt.");
            }
            return arRet;
        }

        /// <summary>
        /// The file is opened for read and write with FileShare.None, so it must be writable and
        /// not open elsewhere. The listed exception types are kept and any other is wrapped. On
        /// failure the returned license may still be a fresh Initial one, so callers have to check
        /// LicenseException.
        /// </summary>
        public SightMaxLicense ReadLicenseFile(string sFile)
        {
            SightMaxLicense license = new SightMaxLicense();
            FileStream fs = null;
            BinaryReader reader = null;

            try
            {
                fs = new FileStream(sFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                reader = new BinaryReader(fs);
                byte[] buf = new byte[fs.Length];
                reader.Read(buf, 0, (int)fs.Length);
                m_baData = buf;
                license = CreateLicenseFromData(buf);
            }
            catch(Exception e)
            {
                if (e is ErrorParsingLicenseFileException ||
                    e is LicenseFileMD5ValidationException ||
                    e is ModeErrorException ||
                    e is SiteLimitException ||
                    e is OperatorLimitException ||
                    e is FileNotFoundException)
                { }
                else
                    e = new ErrorParsingLicenseFileException(e.Message);
                System.Diagnostics.Trace.WriteLine(e.ToString());
                license.LicenseException = e;
            }
            finally
            {
                if (null != reader)
                    reader.Close();
                if (null != fs)
                    fs.Close();
            }
            return license;
        }

        /// <summary>
        /// The stored hash must equal a fresh MD5 of the preceding bytes, or
        /// LicenseFileMD5ValidationException is thrown. A buffer under 16 bytes fails when the
        /// negative-length array is created.
        /// </summary>
        public SightMaxLicense CreateLicenseFromData(byte[] buf)
        {
            m_baData = buf;
            SightMaxLicense license = new SightMaxLicense();
            byte[] baDataMD5 = new byte[buf.Length - 16];
            byte[] baMD5 = new byte[16];

            Array.Copy(buf, 0, baDataMD5, 0, baDataMD5.Length);
            Array.Copy(buf, baDataMD5.Length, baMD5, 0, baMD5.Length);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] baNewMD5 = md5.ComputeHash(baDataMD5);
            if (false == SightMaxLicense.CompareByteArrays(baMD5, baNewMD5))
                throw new LicenseFileMD5ValidationException("The license file's MD5 calculated result does not equal it's stored result.");

            ArrayList arData = RemoveDataPadding(baDataMD5);

            // Record 0 holds the count of MAC hashes, and records 1 to 16 are always reserved for
            // hashes whatever that count is. For example, a count of 3 reads records 1 to 3, skips
            // 4 to 16, and finds the grace date at record 17.
            int index = 0;
            byte[] ba = (byte[])arData[index++];
            int nMacAddresses = BitConverter.ToInt32(ba, 0);
            byte[] baWork;
            for (int i = 0; i < nMacAddresses; i++)
            {
                baWork = (byte[])arData[index + i];
                license.AddMD5MacAddress(baWork);
            }
            index += 16;
            DateTime dtGraceExpiration;
            DateTime dtLicenseExpiration;
            // Each bool return becomes the "use" flag passed later to the matching expiration
            // setter.
            bool bGrace = GetDateFromByteArray((byte[])arData[index++], out dtGraceExpiration);
            bool bLicenseFile = GetDateFromByteArray((byte[])arData[index++], out dtLicenseExpiration);
            ba = (byte[])arData[index++];
            // The mode is stored as a two-byte char and then compared against the enum's integer
            // values.
            char cMode = BitConverter.ToChar(ba, 0);
            ba = (byte[])arData[index++];
            license.SiteLimit = BitConverter.ToInt32(ba, 0);
            ba = (byte[])arData[index++];
            license.OperatorLimit = BitConverter.ToInt32(ba, 0);
            ba = (byte[])arData[index++];
            license.LicenseVersion = BitConverter.ToInt32(ba, 0);
            // Versions of 1 or below have no branding record, so UseSightMaxBranding keeps its
            // default of true.
            if (1 < license.LicenseVersion)
            {
                ba = (byte[])arData[index++];
                license.UseSightMaxBranding = IsByteTrue(ba[0]);
            }

            // Every record must be consumed. Extra records make the file invalid even when the
            // checksum matched.
            if (index != arData.Count)
                throw new ErrorParsingLicenseFileException("The license file is not in the correct format. There is data left over after the file was fully parsed");

            // Only Unlimited, SiteLimit or OperatorLimit are accepted. A limited mode also needs
            // its count to differ from -1.
            if ((int)SightMaxLicenseMode.SiteLimit == cMode)
            {
                if (-1 == license.SiteLimit)
                    throw new SiteLimitException("License file indicates Site Limit mode but the site limit count is invalid.");
            }
            else if ((int)SightMaxLicenseMode.OperatorLimit == cMode)
            {
                if (-1 == license.OperatorLimit)
                    throw new OperatorLimitException("License file indicates Operator Limit mode but the operator limit count is invalid.");
            }
            else if ((int)SightMaxLicenseMode.Unlimited != cMode)
                throw new ModeErrorException("The license mode is invalid.");
            // Mode must be a plain mode before the setters run, because they only move plain,
            // InGrace or ExpiringLic modes. Grace is applied first. If both dates are used and the
            // license date is earlier, the mode goes to InGrace with the grace Timeout, then to
            // ExpiringLic with the earlier license date.
            license.Mode = (SightMaxLicenseMode)((Int32)cMode);
            license.SetGraceExpiration(bGrace, dtGraceExpiration, true);
            license.SetLicenseExpiration(bLicenseFile, dtLicenseExpiration, true);
            return license;
        }
    }
}

/*
 * Static helpers that compute MD5 digests of a string or a byte range, and compare two byte arrays
 * element by element.
 */
using System.Text;
using System.Security.Cryptography;

namespace FenvaLio.SightMax.Utility
{
    public class Encryption
    {
        /// <summary>
        /// Computes the MD5 hash of the ASCII bytes of a string.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static byte[] Encrypt(string s)
        {
            MD5 hash = new MD5CryptoServiceProvider();

            // ASCIIEncoding replaces each character outside 0 to 127 with '?', so strings that
            // differ only in such characters give the same digest.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] ba = hash.ComputeHash(encoding.GetBytes(s));
            return ba;
        }


        /// <summary>
        /// Hashes count bytes starting at offset. A range past the end of the array throws
        /// ArgumentException.
        /// </summary>
        public static byte[] Encrypt(byte[] ba, int offset, int count)
        {
            MD5 hash = new MD5CryptoServiceProvider();
            return hash.ComputeHash(ba, offset, count);
        }
        public static byte[] Encrypt(byte[] ba)
        {
            MD5 hash = new MD5CryptoServiceProvider();
            return hash.ComputeHash(ba);
        }

        /// <summary>
        /// Two nulls compare equal and a single null compares unequal. Otherwise the arrays must
        /// match in length and in every byte, and the loop returns at the first difference.
        /// </summary>
        public static bool CompareByteArrays(byte[] a, byte[] b)
        {
            if (a == null && b == null)
            {
                return true;
            }
            else if (a != null && b == null)
            {
                return false;
            }
            else if (a == null && b != null)
            {
                return false;
            }

            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}

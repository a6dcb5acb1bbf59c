/*
 * Helpers that look up the public key token of an assembly already loaded in the current
 * application domain and check that required files are present.
 */
using System;
using System.Reflection;
using System.IO;
using System.Threading;

namespace FenvaLio.SightMax.Utility
{
	public class SupportFiles
	{
		public static string GetPublicKey(string sAssemblyName)
		{
			string sRes = null;
			Assembly[] assemblies = Thread.GetDomain().GetAssemblies();
			Assembly assembly = null;
			for (int i=0; i<assemblies.Length; i++)
			{
				// Matches the simple name case-sensitively; if several loaded assemblies share it,
				// the last one wins.
				if(String.Compare(assemblies[i].GetName().Name, sAssemblyName)==0)
				{
					assembly = assemblies[i];
				}
			}
			if(null!=assembly)
			{
				string sToken = "";
				byte[] bToken= assembly.GetName().GetPublicKeyToken();
				for (int i = 0; i < bToken.GetLength(0); i++)
					sToken += String.Format("{0:x2}", bToken[i]);
				if(sToken.Length > 0)
					sRes = sToken;
			}
			return sRes;
		}

		/// <summary>
		/// Check existance of files in required path
		/// </summary>
		/// <param name="sPath">Full path to files</param>
		/// <param name="sFiles">List of FileNames and Extensions (if any)</param>
        /// <exception cref="System.IO.FileNotFoundException">One or more files are missing</exception>
		public static void CheckExistance(string sPath, params string[] sFiles)
		{
            string sErrorMsg = string.Empty;
            string sActualPath = (sPath == null ? "" : sPath + "\\");
            foreach (string sFile in sFiles)
            {
                if (!(File.Exists(sActualPath + sFile)))
                    sErrorMsg += sErrorMsg.Length == 0 ? "   " + sFile : "\r\n" + "   " + sFile;
            }
            if (sErrorMsg.Length > 0)
            {
                // One missing file gives "file is missing" and two or more give "files are
                // missing", since only multiple entries contain a line break.
                sErrorMsg = string.Format("The following required file{0} missing:\r\n\r\n{1}", -1 == sErrorMsg.IndexOf("\r\n") ? " is" : "s are", sErrorMsg);
                throw new FileNotFoundException(sErrorMsg);
            }
		}
	}
}

using System;
using System.IO;
using System.Diagnostics;

namespace FenvaLio.SightMax.Utility
{
	public class FileIO
	{
		/// <summary>
		/// Given a file path AND name, write the given binary data to the file specified
		/// </summary>
		/// <param name="sFilePathName">This is the filename AND path</param>
		/// <param name="baData">The binary data to write out</param>
		public static void WriteBinaryDataToFile( string sFilePathName, bool bRemoveAllFilesOfTypeFirst, byte[] baData )
		{
			FileStream fs = null;
			BinaryWriter bw = null;
			try
			{
				if ( bRemoveAllFilesOfTypeFirst )
				{
					try
					{ 
						// Remove all files with the same extension in the given directory, then create the one file
						string sPath = sFilePathName.Substring( 0, sFilePathName.LastIndexOf( '\\' ) );
						int nSlashIndex = sFilePathName.LastIndexOf( '.' );
						string sExtension = sFilePathName.Substring( nSlashIndex + 1, sFilePathName.Length - nSlashIndex - 1 );
						DirectoryInfo dirDir = new DirectoryInfo( sPath );
						FileInfo[] files = dirDir.GetFiles();
						// delete all of the files with that extension
						foreach ( FileInfo file in files )
						{
							if ( file.Name.EndsWith( "." + sExtension ) )
							{
								File.Delete( sPath + "\\" + file.Name );
							}
						}
					}
					catch ( Exception e )
					{
						Trace.WriteLine( e.ToString() );
					}
				}
	
				// Create overwrites an existing file. FileShare.None keeps other openers out until
				// it is closed.
				fs = new FileStream( sFilePathName, FileMode.Create, FileAccess.Write, FileShare.None );
				bw = new BinaryWriter( fs );
				bw.Write( baData );
			}
			finally
			{
				if ( null != bw ) bw.Close();
				if ( null != fs ) fs.Close();
			}
		}
	}
}

using System;
using System.Xml;

namespace FenvaLio.SightMax
{
	public class ConfigFile
	{
		// Attempt to open the config file for the calling component
		public static bool ConfigFileExists( string sFileName)
		{
			bool bConfigFileExists = false;

			// Resolved against the process working directory, which may differ from the
			// executable's folder.
			String path = System.Environment.CurrentDirectory + @"\" + sFileName;
			XmlDocument doc = new XmlDocument();
			// No external DTDs or entities are fetched while loading.
			doc.XmlResolver = null;

			try
			{
				// Load our XML document
				doc.Load(path);
				bConfigFileExists = true;
			}
			catch( System.IO.FileNotFoundException)
			{
				// This isn't an error.
				System.Diagnostics.Trace.WriteLine( "Config file " + sFileName + " was not found");
			}

			return bConfigFileExists;
		}


		// sFileName:  The name of the XML configuration file
		// sElement:   The name of the element to be returned
		// returns:    The contents of the inner text, or NULL if no value is set
		public static string ReadFromConfig( string sFileName, string sElement)
		{
			string sValue = null;

			try
			{
				String path = System.Environment.CurrentDirectory + @"\" + sFileName;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;

				// Load our XML document
				doc.Load(path);			

				if( null != doc)
				{
					// Retrieve the value of the requested element
					XmlNode xmlValue = doc.DocumentElement.GetElementsByTagName(sElement)[0];

					if( null != xmlValue)
					{
						sValue = xmlValue.InnerText;
					}
				}
			}
			catch( Exception e)
			{
				System.Diagnostics.Trace.WriteLine( "Error reading config file: " + sFileName + " - element: " + sElement + "\r\n" + e.ToString());
			}

			return sValue;
		}

		// sFileName:  The name of the XML configuration file
		// sElement:   The name of the element to be returned
		// sNewValue:  The new contents of the inner text
		public static void WriteToConfig( string sFileName, string sElement, string sNewValue)
		{
			try
			{
				String path = System.Environment.CurrentDirectory + @"\" + sFileName;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;

				try
				{
					// Load our XML document
					doc.Load(path);
				}
				catch( System.IO.FileNotFoundException)
				{
					// This file simply didn't exist yet, so we create it
					using( XmlTextWriter writer = new XmlTextWriter( path, System.Text.Encoding.UTF8))
					{
						writer.Formatting = Formatting.Indented;	
						writer.WriteStartDocument();
						writer.WriteStartElement( "CustomConfig");
						writer.WriteEndElement();
						writer.WriteEndDocument();
						writer.Flush();
						writer.Close();
					}

					// Re-open the file, here is the new one
					doc.Load(path);
				}

				XmlNode xmlValue = doc.DocumentElement.GetElementsByTagName(sElement)[0];

				if( null == xmlValue)
				{
					// New elements are appended directly under the root.
					XmlElement tmpElement = doc.CreateElement( sElement);

					tmpElement.InnerText = sNewValue;

					doc.DocumentElement.AppendChild( tmpElement);
				}
				else
				{
					xmlValue.InnerText = sNewValue;
				}

				// Rewrites the whole file. Failures are only traced, including the new value.
				using( XmlTextWriter tmpWriter = new XmlTextWriter( path, null))
				{
					tmpWriter.Formatting = Formatting.Indented;  

					doc.WriteContentTo(tmpWriter);
					tmpWriter.Close();
				}
			}
			catch( Exception e)
			{
				System.Diagnostics.Trace.WriteLine( "Error writing to config file: " + sFileName + " - element: " + sElement + " - value: " + sNewValue + "\r\n" + e.ToString());
			}
		}
	}
}

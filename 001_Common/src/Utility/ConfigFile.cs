/*
 * Reads and writes single values in small XML files kept in the application's base directory.
 * Reads return the inner text of the first element with a given tag anywhere under the root, or
 * null. Writes update that element or append a new one under the root, creating the file with an
 * empty CustomConfig root when it does not exist. Errors are traced rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.IO;

namespace FenvaLio.SightMax.Utility
{
	public class ConfigFile
	{
        public static bool ConfigFileExists(string sFileName, bool bCheckXmlFormat)
		{
			bool bOK = false;
			// Plain concatenation, so sFileName is taken relative to BaseDirectory.
			string sConfigFile = AppDomain.CurrentDomain.BaseDirectory + sFileName;
            if(bCheckXmlFormat)
            {
                XmlDocument config = new XmlDocument();
                // A null resolver stops the parser from fetching external resources such as DTDs
                // while loading.
                config.XmlResolver = null;
                try
                {
                    config.Load(sConfigFile);
                    // Reached only when the whole file parses; a missing file, malformed XML or
                    // any other error leaves the result false.
                    bOK = true;
                }
                catch (FileNotFoundException)
                {
                    Trace.WriteLine("Config file '" + sFileName + "' was not found");
                }
                catch (XmlException e)
                {
                    Trace.WriteLine(e.ToString());
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
            }
            else
            {
                bOK = File.Exists(sConfigFile);
            }
			return bOK;
        }

        public static string ReadFromConfig(string sFileName, string sElement,string sDefault)
        {
            string sValue = ReadFromConfig(sFileName, sElement);
            if(null==sValue)
                sValue = sDefault;
            return sValue;

        }
        public static string ReadFromConfig(string sFileName, string sElement)
		{
            string sValue = null;
            try
            {
			    string sConfigFile = AppDomain.CurrentDomain.BaseDirectory + sFileName;

                XmlDocument config = new XmlDocument();
                config.XmlResolver = null;
                if (File.Exists(sConfigFile))
                {
                    config.Load(sConfigFile);
                    if (null != config)
                    {
                        // The list indexer returns null when no element matches, which leads to
                        // the null result.
                        XmlNode nodeValue = config.DocumentElement.GetElementsByTagName(sElement)[0];
                        if (null != nodeValue)
                            sValue = nodeValue.InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error reading config file: " + sFileName + " - element: " + sElement + "\r\n" + e.ToString());

            }
            return sValue;
		}

		public static void WriteToConfig(string sFileName, string sElement, string sNewValue)
		{
			WriteToConfig(sFileName, sElement, sNewValue, false);
		}

		private static void WriteToConfig(string sFileName, string sElement, string sNewValue, bool bDeleteFirst)
		{
			try			
			{
				string sConfigFile = AppDomain.CurrentDomain.BaseDirectory + sFileName;
				if(bDeleteFirst)
					File.Delete(sConfigFile);

				XmlDocument config = new XmlDocument();
				config.XmlResolver = null;
				XmlTextWriter xtw;
				try
				{
					config.Load(sConfigFile);
				}
				catch (FileNotFoundException)
				{
					// Builds a file with just an empty CustomConfig root, so the element below has
					// a parent to go under.
					xtw = new XmlTextWriter(sConfigFile, Encoding.UTF8);
					xtw.Formatting = Formatting.Indented;
					xtw.WriteStartDocument();
					xtw.WriteStartElement("CustomConfig");
					xtw.WriteEndElement();
					xtw.WriteEndDocument();
					xtw.Flush();
					xtw.Close();
					config.Load(sConfigFile);
				}
				
				// Get the node which you want to modify
				XmlNode nodeValue = config.DocumentElement.GetElementsByTagName(sElement)[0];
				if (null==nodeValue)
				{ // Create node if not found
					XmlElement el = config.CreateElement(sElement);
					el.InnerText = sNewValue;
					config.DocumentElement.AppendChild(el);
				}
				else
					nodeValue.InnerText = sNewValue;

				// Write the values
				xtw = new XmlTextWriter(sConfigFile, null);
				xtw.Formatting = Formatting.Indented;
				config.WriteContentTo(xtw);
				xtw.Close();
			}
			catch (XmlException e)
			{
				Trace.WriteLine("Error writing to config file: " + sFileName + " - element: " + sElement + " - value: " + sNewValue + "\r\n" + e.ToString());
				// Malformed XML is retried once with the file deleted first, so the file is
				// rebuilt holding only this element and any other values in it are lost. A second
				// failure is not retried because bDeleteFirst is then true.
				if(false==bDeleteFirst)
					WriteToConfig(sFileName, sElement, sNewValue, true); // delete first
			}
			catch (Exception e)
			{
				Trace.WriteLine("Error writing to config file: " + sFileName + " - element: " + sElement + " - value: " + sNewValue + "\r\n" + e.ToString());
			}
		}
	}
}

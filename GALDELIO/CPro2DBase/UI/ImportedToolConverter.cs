/*
 * Keeps an in-memory copy of a tool conversion table stored as XML, where each named Format maps
 * an OrigTool value to a ConvTool value. All state is static, so every caller shares one cache
 * tied to the last file read. Reads reparse only when a different file name is requested. Writes
 * merge one format into that cache and then rewrite the whole file from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    
    /// <summary>
    /// helper class to convert line thicknesses / punch diameters found in tool setup settings to LaserCut-Parameters
    /// </summary>
    public class ImportedToolConverter
    {

        public const string Ignored = "Ignored";

		public static readonly string UserDirectory = SettingsConfiguration.GetUserDocumentsPath();
		
		/// <summary>
		/// Name of the file whose contents are in myData. Empty means nothing is loaded, so the
		/// next call always reads.
		/// </summary>
		private static string myLastFile;
		/// <summary>
		/// Format name mapped to its OrigTool to ConvTool dictionary.
		/// </summary>
		private static Dictionary<string, Dictionary<string, string>> myData;


        static ImportedToolConverter()
        {
			// The file is copied from the default config folder only when no user copy exists. If
			// neither file exists, nothing is created here.
			string myDefaultFile = Path.Combine(UserDirectory, "tooltable.xml");

            /* 4.9.2015: copy default file only once from INI folder at startup
             * but not every time a new instance of Converter is created 
             */
            if (!File.Exists(myDefaultFile))
            {
                string defaultExportfilePath = SettingsConfiguration.GetDefaultConfigPath();
                string orginalFile = Path.Combine(defaultExportfilePath, "tooltable.xml");
                if (File.Exists(orginalFile))
                {
                    File.Copy(orginalFile, myDefaultFile);
                }
            }

            myData = new Dictionary<string, Dictionary<string, string>>();
			myLastFile = string.Empty;
		}


		/// <summary>
		/// must be put in order to create the default file when we are running the first time on this machine
		/// </summary>
		public static string DefaultTableFile()
		{
			return Path.Combine(UserDirectory, "tooltable.xml");
		}


		private static bool ReadConversionTable(object theFileName)
		{
            // A missing file leaves myData and myLastFile unchanged.
            if (!File.Exists((string)theFileName))
                return false;

            // This is set before parsing and cleared again if the file fails to parse.
            myLastFile = (string)theFileName;

			XmlReader xmlreader = null;
			Dictionary<string, string> myDict = null;
			string myFormatName = null;
			XmlReader xmlInternalReader = null;
			string myElement = null, myValue = null;

			myData.Clear();

			try
			{
				XmlReaderSettings xs = new XmlReaderSettings();
				// Fragment level accepts several top-level Format elements with no single root,
				// which is the shape WriteConversionTable writes.
				xs.ConformanceLevel = ConformanceLevel.Fragment;
				xs.IgnoreComments = true;
				xs.IgnoreWhitespace = true;

				xmlreader = XmlReader.Create((string)theFileName, xs);

				xmlreader.ReadToFollowing("Format");
				while (!xmlreader.EOF && xmlreader.NodeType == XmlNodeType.Element)
				{
					myFormatName = Convert.ToString(xmlreader.GetAttribute("n"));

					// A Format with no n attribute, or written as an empty element, is skipped and
					// never enters the cache.
					if (!string.IsNullOrEmpty(myFormatName) && !xmlreader.IsEmptyElement)
					{
						myDict = new Dictionary<string, string>();

						// The subtree reader keeps the ToolData search inside this Format. Closing
						// it leaves the outer reader at this Format's end, ready for
						// ReadToNextSibling.
						xmlInternalReader = xmlreader.ReadSubtree();
						xmlInternalReader.ReadToFollowing("ToolData");

						if (!xmlInternalReader.EOF && xmlInternalReader.NodeType == XmlNodeType.Element)
						{
							do
							{
								myElement = Convert.ToString(xmlInternalReader.GetAttribute("OrigTool"));
								myValue = Convert.ToString(xmlInternalReader.GetAttribute("ConvTool"));
								// Add throws on a duplicate OrigTool within one format. The catch
								// below then ends reading, clears the cache and returns false.
								myDict.Add(myElement, myValue);
							}
							while (xmlInternalReader.ReadToNextSibling("ToolData"));
						}

						xmlInternalReader.Close();

						// A repeated format name makes Add throw, which the catch turns into an
						// empty cache and false.
						myData.Add(myFormatName, myDict);
					}

					if (!xmlreader.ReadToNextSibling("Format"))
						break;
				}

				xmlreader.Close();
			}
			catch(Exception)
			{
				myData.Clear();
				myLastFile = string.Empty;
				return false;
			}
			return true;
		}


		public static Dictionary<string, string> ReadConversionTable(string theFileName, string theFormat)
		{
			// The cache is keyed only by file name, so asking again for the same name returns the
			// stored data without rereading the file.
			if (theFileName != myLastFile)
			{
				if (!ReadConversionTable((object)theFileName))
					return null;
			}

			// The stored dictionary itself is returned, so changes made by the caller change the
			// cache.
			if (myData.ContainsKey(theFormat))
				return myData[theFormat];
			else
				return null;
		}


		public static bool WriteConversionTable(string theFileName, string theFormat, Dictionary<string, string> theData)
		{
			bool Result = false;
			try
			{
				if (theFileName != myLastFile)
				{
					if (!ReadConversionTable((object)theFileName))
					{
						// A file that exists but fails to parse is not overwritten. A missing file
						// starts a new, empty table.
						if (File.Exists(theFileName))
							return false;
						myData.Clear();
						myLastFile = theFileName;
					}
				}

				if (myData.ContainsKey(theFormat))
					myData[theFormat] = theData;
				else
					myData.Add(theFormat, theData);

				XmlWriterSettings xws = new XmlWriterSettings();
				xws.Indent = true;
				xws.IndentChars = "  ";
				xws.ConformanceLevel = ConformanceLevel.Fragment;
				XmlWriter xmlw = XmlWriter.Create(theFileName, xws);

				// Every cached format is written, so formats other than theFormat are kept.
				foreach (KeyValuePair<string, Dictionary<string, string>> myFormat in myData)
				{
					xmlw.WriteStartElement("Format");
					xmlw.WriteAttributeString("n", myFormat.Key);
					if (myFormat.Value != null && myFormat.Value.Count > 0)
					{
						foreach (KeyValuePair<string, string> mData in myFormat.Value)
						{
							xmlw.WriteStartElement("ToolData");
							xmlw.WriteAttributeString("OrigTool", mData.Key);
							xmlw.WriteAttributeString("ConvTool", mData.Value);
							xmlw.WriteEndElement();
						}
					}
					// A full end tag is written even for a format with no entries, for example
					// Format n="A" followed by its closing tag. On reread, that format loads with
					// an empty dictionary.
					xmlw.WriteFullEndElement();
				}

				xmlw.Close();

				Result = true;
			}
			catch(Exception)
			{
				// myData still holds theData even when writing fails.
				Result = false;
			}

			return Result;
		}

    }

}

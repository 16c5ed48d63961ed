/*
 * Keeps, per import format, a table that maps tool names to replacement names, stored as XML and
 * cached in static fields for the last file read. The static constructor makes sure the user
 * directory exists and seeds the user table from the default config copy when none is there.
 * Reading fills the cache from every format-tagged tools element. Writing merges one format into
 * that cache and rewrites the whole file from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GALDELIO.Pritalio.UI
{
    public class ImportedToolConverter
    {
        #region helper

        public static readonly string UserDirectory;

        #endregion helper

        #region data

        /// <summary>
        /// Names the file whose contents are in myData; empty means the cache belongs to no file.
        /// myData is keyed by format, and each inner table maps a tool name to its replacement.
        /// </summary>
        private static string myLastFile = string.Empty;
        private static Dictionary<string, Dictionary<string, string>> myData = new Dictionary<string, Dictionary<string, string>>();

        #endregion data

        #region construction

        static ImportedToolConverter()
        {
            UserDirectory = GALDELIO.Core.UI.Common.SettingsConfiguration.GetUserDocumentsPath();
            if (!Directory.Exists(UserDirectory))
                Directory.CreateDirectory(UserDirectory);
            // The default table is copied only when the user file is missing; if the default is
            // missing too, no file is created here.
            string outputFile = Path.Combine(UserDirectory, "ToolConversionTable.xml");
            if (!File.Exists(outputFile))
            {
                string defaultConfig = GALDELIO.Core.UI.Common.SettingsConfiguration.GetDefaultConfigPath();
                string inputFile = Path.Combine(defaultConfig, "DefaultToolConversionTable.xml");
                if (File.Exists(inputFile))
                {
                    File.Copy(inputFile, outputFile);
                }
            }
        }

        #endregion construction

        #region XML helper

        public static string DefaultTableFile()
        {
            return Path.Combine(UserDirectory, "ToolConversionTable.xml");
        }

        /// <summary>
        /// A file that exists but fails to parse counts as not read: the cache is cleared and
        /// false is returned.
        /// </summary>
        private static bool ReadConversionTable(string theFileName)
        {
            if (!File.Exists(theFileName))
                return false;
            // The name is remembered before parsing and forgotten again if parsing fails.
            myLastFile = theFileName;
            myData.Clear();
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = true;
                XmlReader rd = XmlReader.Create(theFileName, settings);
                // A file with no tools element leaves the cache empty but still counts as read, so
                // true is returned.
                rd.ReadToFollowing("tools");
                if (!rd.EOF && rd.NodeType == XmlNodeType.Element)
                {
                    do
                    {
                        String fmt = rd.GetAttribute("format");
                        // Elements without a format, or self-closed ones, are skipped. The
                        // writer's full end tags keep an empty format as a non-empty element, so
                        // it reads back as an empty table.
                        if (!string.IsNullOrEmpty(fmt) && !rd.IsEmptyElement)
                        {
                            Dictionary<string, string> sub = new Dictionary<string,string>();
                            XmlReader rsub = rd.ReadSubtree();
                            rsub.ReadToFollowing("tool");
                            if (!rsub.EOF && rsub.NodeType == XmlNodeType.Element)
                            {
                                do
                                {
                                    String name = rsub.GetAttribute("name");
                                    String value = rsub.GetAttribute("replace_by");
                                    // A duplicate or missing tool name makes Add throw, and the
                                    // whole read then fails. A missing replace_by is stored as
                                    // null.
                                    sub.Add(name, value);
                                } while (rsub.ReadToNextSibling("tool"));
                            }
                            rsub.Close();
                            myData.Add(fmt, sub);
                        }
                    } while (rd.ReadToNextSibling("tools"));
                }
                rd.Close();
            }
            catch (Exception)
            {
                myData.Clear();
                myLastFile = string.Empty;
                return false;
            }
            return true;
        }

        public static Dictionary<string, string> ReadConversionTable(string theFileName, string theFormat)
        {
            // A file name equal to the cached one is answered from memory without looking at the
            // file again.
            if (theFileName != myLastFile && !ReadConversionTable(theFileName))
            {
                return null;
            }
            if (myData.ContainsKey(theFormat))
            {
                // The cached dictionary itself is returned, so changes to it by the caller alter
                // the cache.
                return myData[theFormat];
            }
            else
            {
                return null;
            }
        }

        public static bool WriteConversionTable(string theFileName, string theFormat, Dictionary<string, string> theData)
        {
            bool retval = false;
            try
            {
                // An existing file that cannot be parsed is not overwritten and false is returned.
                // A missing file starts an empty cache under its name.
                if (theFileName != myLastFile)
                {
                    if (!ReadConversionTable(theFileName))
                    {
                        if (File.Exists(theFileName))
                            return false;
                        myData.Clear();
                        myLastFile = theFileName;
                    }
                }
                if (myData.ContainsKey(theFormat))
                {
                    // The whole table for this format is replaced, while tables of other formats
                    // in the cache are kept.
                    myData[theFormat] = theData;
                }
                else
                {
                    myData.Add(theFormat, theData);
                }
            
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "    ";
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                // Fragment conformance allows one top-level tools element per format with no
                // enclosing root. Every cached format is written.
                XmlWriter wr = XmlWriter.Create(theFileName, settings);
                foreach (KeyValuePair<string, Dictionary<string, string>> mainitem in myData)
                {
                    wr.WriteStartElement("tools");
                    wr.WriteAttributeString("format", mainitem.Key);
                    // A null or empty table is written as a tools element with no tool children.
                    if (mainitem.Value != null && mainitem.Value.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> subitem in mainitem.Value)
                        {
                            wr.WriteStartElement("tool");
                            wr.WriteAttributeString("name", subitem.Key);
                            wr.WriteAttributeString("replace_by", subitem.Value);
                            wr.WriteEndElement();
                        }
                    }
                    wr.WriteFullEndElement();
                }
                wr.Close();
                retval = true;
            }
            catch (Exception)
            {
                // The cache already holds the new table at this point, even when writing the file
                // failed.
                retval = false;
            }
            return retval;
        }

        #endregion XML helper
    }
}

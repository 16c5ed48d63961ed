/*
 * Sets up per-user folders and seeds them with default assignment and aperture template files,
 * maps import format names to native library identifiers, and reads and writes the XML files that
 * tie file name patterns to formats and layers. The static constructor runs before any member is
 * used, so the folder paths are ready before any path method returns them. The two lookup tables
 * are built lazily on first use. GetSupportedFormats stores the list of libraries in the
 * preferences and then reads it back, and GetSupportedFormatNames turns that stored list back into
 * format names. The XML readers return null on a missing file, on no matches or on any exception,
 * and the writer returns false on any exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GALDELIO.Pritalio.UI
{
    public class ImportAssignmentsController
    {
        /// <summary>
        /// Set once by the static constructor; the folder exists after that constructor has run.
        /// </summary>
        public static readonly string UserDirectory;
        /// <summary>
        /// Subfolder of UserDirectory that holds one assignment file per CAD system, seeded with
        /// Eagle.xml and Other.xml.
        /// </summary>
        public static readonly string UserAssignmentDirectory;

        /// <summary>
        /// Maps a format's display name to its native library identifier; stays null until
        /// initSupportedFormats first runs.
        /// </summary>
        static Dictionary<string, string> mySupportedFormats = null;

        /// <summary>
        /// Maps a format's display name to a semicolon-separated list of aperture configuration
        /// names; stays null until initApertureConfigurations first runs.
        /// </summary>
        static Dictionary<string, string> myApertureConfigs = null;

        /// <summary>
        /// Both folders are created first because the copies below write into them.
        /// </summary>
        static ImportAssignmentsController()
        {
            UserDirectory = GALDELIO.Core.UI.Common.SettingsConfiguration.GetUserDocumentsPath();
            if (!Directory.Exists(UserDirectory))
            {
                Directory.CreateDirectory(UserDirectory);
            }
            UserAssignmentDirectory = Path.Combine(UserDirectory, "Import Assignments");
            if (!Directory.Exists(UserAssignmentDirectory))
            {
                Directory.CreateDirectory(UserAssignmentDirectory);
            }

            string[] defaultFiles = {
                "Eagle.xml",
                "Other.xml"
            };
            string defaultFilePath = GALDELIO.Core.UI.Common.SettingsConfiguration.GetDefaultConfigPath();
            // A default is copied only when the user's file is absent and its source exists, so
            // files the user has edited are never overwritten. A missing source is skipped without
            // error.
            foreach (string f in defaultFiles)
            {
                string targetFile = Path.Combine(UserAssignmentDirectory, f);
                if (!File.Exists(targetFile))
                {
                    // Sources carry a "Default" prefix, so Eagle.xml is copied from
                    // DefaultEagle.xml.
                    string source = Path.Combine(defaultFilePath, "Default" + f);
                    if (File.Exists(source))
                    {
                        File.Copy(source, targetFile);
                    }
                }
            }

            {
                // The aperture template file goes in UserDirectory itself, not in the assignment
                // subfolder.
                string targetFile = Path.Combine(UserDirectory, "ApertureTemplates.xml");
                if (!File.Exists(targetFile))
                {
                    string source = Path.Combine(defaultFilePath, "DefaultApertureTemplates.xml");
                    if (File.Exists(source)) File.Copy(source, targetFile);
                }
            }
        }

        /// <summary>
        /// Returns the path of the seeded Other.xml; the file may be missing if no default source
        /// was there to copy.
        /// </summary>
        public static string DefaultImportAssignmentsFile()
        {
            return Path.Combine(UserAssignmentDirectory, "Other.xml");
        }

        public static string DefaultApertureTemplatesFile()
        {
            return Path.Combine(UserDirectory, "ApertureTemplates.xml");
        }

        /// <summary>
        ///  Determines the default CAD system
        /// </summary>
        public static string DefaultCADSystem()
        {
            return "CircuitPro";
        }

        /// <summary>
        /// Not locked, so the first call from two threads at once could build the table twice.
        /// </summary>
        static void initSupportedFormats()
        {
            if (mySupportedFormats == null)
            {
                mySupportedFormats = new Dictionary<string, string>();
                // Gerber and GerberX share one library, so the 9 names map to 8 distinct
                // libraries.
                mySupportedFormats.Add("Gerber", "GALDELIO.Pritalio.OCC.GerberData.Native");
                mySupportedFormats.Add("GerberX", "GALDELIO.Pritalio.OCC.GerberData.Native");
                mySupportedFormats.Add("Excellon", "GALDELIO.Pritalio.OCC.ExcelData.Native");
                mySupportedFormats.Add("S&M", "GALDELIO.Pritalio.OCC.SMData.Native");
                mySupportedFormats.Add("Dxf format", "GALDELIO.Pritalio.OCC.DxfData.Native");
                mySupportedFormats.Add("HP-GL data format", "GALDELIO.Pritalio.OCC.HPGLData.Native");
                mySupportedFormats.Add("ODB++", "GALDELIO.Pritalio.OCC.ODBData.Native");
                mySupportedFormats.Add("GALDELIO_Mill_Drill File (LMD)", "GALDELIO.Pritalio.OCC.LmdData.Native");
                mySupportedFormats.Add("Circuit CAM EDIF binary", "GALDELIO.Pritalio.OCC.CCamData.Native");
            }
        }

        /// <summary>
        /// The libraries are deduplicated in insertion order. With the table below, 9 entries yield
        /// 8 libraries, and those are joined with commas and written to preferences. The return
        /// value is whatever the preferences hold afterward, not the local list.
        /// </summary>
        public static string GetSupportedFormats()
        {
            initSupportedFormats();
            IList<string> checkList = new List<string>();
            foreach (string libName in mySupportedFormats.Values)
            {
                if (!checkList.Contains(libName))
                {
                    checkList.Add(libName);
                }
            }

            // The count is never zero with the fixed table above, so the preference is written on
            // every call.
            if (checkList.Count > 0)
            {
                string[] items = new string[checkList.Count];
                checkList.CopyTo(items, 0);
                GALDELIO.Core.UI.UILogicController.PreferencesController.SetValue(null, GALDELIO.Core.UI.Common.EditingArea.ImportSupportedFormats,
                    String.Join(",", items));
            }

            string value = GALDELIO.Core.UI.UILogicController.PreferencesController.GetStringValue(null,
                GALDELIO.Core.UI.Common.EditingArea.ImportSupportedFormats);
            return value;
        }

        /// <summary>
        /// Splits the stored comma list and keeps every format name whose library appears in it.
        /// Because Gerber and GerberX share a library, both names come back. The table is already
        /// built because GetSupportedFormats initializes it.
        /// </summary>
        public static IList<string> GetSupportedFormatNames()
        {
            var libValueList = GetSupportedFormats();
            Char[] seperator = { ',' };
            var currentLibs = new List<string>(libValueList.Split(seperator));
            var resultList = new List<String>();
            foreach (KeyValuePair<string, string> item in mySupportedFormats)
            {
                if (currentLibs.Contains(item.Value)) resultList.Add(item.Key);
            }
            return resultList;
        }

        /// <summary>
        /// Returns null for an unknown name. Names match exactly and are case-sensitive, as the
        /// dictionary uses its default comparer.
        /// </summary>
        public static string GetSupportedFormatLibrary(string theFormatName)
        {
            initSupportedFormats();
            string library = null;
            if (mySupportedFormats.ContainsKey(theFormatName))
            {
                library = mySupportedFormats[theFormatName];
            }
            return library;
        }

        static void initApertureConfigurations()
        {
            if (myApertureConfigs == null)
            {
                myApertureConfigs = new Dictionary<string, string>();
                myApertureConfigs.Add("Gerber", ("Gerber;GerberX"));
                myApertureConfigs.Add("HP-GL data format", ("HPGL"));
                myApertureConfigs.Add("S&M", ("Excellon;Sieb&Meyer;S&M"));
                myApertureConfigs.Add("Excellon", ("Excellon;Sieb&Meyer;S&M"));
            }
        }

        /// <summary>
        /// Unknown formats give an empty string rather than null. For example, "GerberX" is not a
        /// key here and returns "", while "S&amp;M" and "Excellon" both return
        /// "Excellon;Sieb&amp;Meyer;S&amp;M".
        /// </summary>
        public static string GetApertureConfiguration(string theFileFormat)
        {
            initApertureConfigurations();
            string configName = string.Empty;
            if (myApertureConfigs.ContainsKey(theFileFormat))
            {
                configName = myApertureConfigs[theFileFormat];
            }
            return configName;
        }

        /// <summary>
        /// Library identifier used for aperture list files; no entry in the supported format table
        /// has this value.
        /// </summary>
        public static string ApertureListFormat
        {
            get
            {
                return "GALDELIO.Pritalio.OCC.AperConv.Native";
            }
        }

        /// <summary>
        /// Collects the name attribute of each template element. Returns null if the file is
        /// missing, if no names were found or if reading throws.
        /// </summary>
        public static string[] ReadApertureListTemplates(string theFileName)
        {
            if (!File.Exists(theFileName))
            {
                return null;
            }

            string[] output = null;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Fragment conformance lets the reader accept a file with more than one top-level
                // element.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = true;

                XmlReader reader = XmlReader.Create(theFileName, settings);
                IList<string> resultList = new List<string>();

                // The reader jumps to the first template element at any depth. After that, only
                // templates that are siblings of it are visited, so templates under a different
                // parent are skipped.
                reader.ReadToFollowing("template");
                if (!reader.EOF && (reader.NodeType == XmlNodeType.Element))
                {
                    do
                    {
                        string format = reader.GetAttribute("name");
                        // Templates with a missing or empty name attribute are dropped.
                        if (!string.IsNullOrEmpty(format))
                        {
                            resultList.Add(format);
                        }
                    }
                    while (reader.ReadToNextSibling("template"));
                }
                reader.Close();

                if (resultList.Count > 0)
                {
                    output = new string[resultList.Count];
                    resultList.CopyTo(output, 0);
                }
            }
            catch (Exception)
            {
                output = null;
            }

            return output;
        }

        /// <summary>
        /// Builds one descriptor per file element found inside the sibling assignment elements.
        /// Returns null when the file is missing, when nothing matches or when reading throws.
        /// </summary>
        public static ImportAssignmentDescriptor[] ReadImportAssignments(string theFileName,
            string theCADSystem)
        {
            if (!File.Exists(theFileName))
            {
                return null;
            }

            ImportAssignmentDescriptor[] output = null;
            try
            {
                XmlReaderSettings readSettings = new XmlReaderSettings
                {
                    ConformanceLevel = ConformanceLevel.Fragment,
                    IgnoreComments = true,
                    IgnoreWhitespace = true
                };

                XmlReader reader = XmlReader.Create(theFileName, readSettings);
                IList<ImportAssignmentDescriptor> resultList = new List<ImportAssignmentDescriptor>();

                reader.ReadToFollowing("assignment");
                if (!reader.EOF && (reader.NodeType == XmlNodeType.Element))
                {
                    do
                    {
                        // A self-closing assignment has no children to read, so it is skipped.
                        if (!reader.IsEmptyElement)
                        {
                            // The subtree reader cannot move past the current assignment element.
                            // Closing it leaves the outer reader on that element's end, so
                            // ReadToNextSibling can move on to the next assignment.
                            XmlReader childReader = reader.ReadSubtree();
                            childReader.ReadToFollowing("file");
                            if (!childReader.EOF && (childReader.NodeType == XmlNodeType.Element))
                            {
                                do
                                {
                                    var config = new ImportAssignmentDescriptor();
                                    config.FilePattern = childReader.GetAttribute("pattern");
                                    config.Format = childReader.GetAttribute("format");
                                    config.IsApertureList = false;
                                    // Any format string containing "Aperture" marks the entry as
                                    // an aperture list. For such entries the shared
                                    // LayerOrTemplate field is read from the template attribute,
                                    // and for all others from the layer attribute.
                                    if (!string.IsNullOrEmpty(config.Format) && config.Format.Contains("Aperture"))
                                    {
                                        config.IsApertureList = true;
                                    }
                                    if (config.IsApertureList)
                                    {
                                        config.LayerOrTemplate = childReader.GetAttribute("template");
                                    }
                                    else
                                    {
                                        config.LayerOrTemplate = childReader.GetAttribute("layer");
                                    }
                                    // GetAttribute gives null for an attribute that is absent, so
                                    // missing attributes become null fields rather than errors.
                                    config.ApertureList = childReader.GetAttribute("aperture");
                                    resultList.Add(config);
                                }
                                while (childReader.ReadToNextSibling("file"));
                            }
                            childReader.Close();
                        }
                    }
                    while (reader.ReadToNextSibling("assignment"));
                }
                reader.Close();

                if (resultList.Count > 0)
                {
                    output = new ImportAssignmentDescriptor[resultList.Count];
                    resultList.CopyTo(output, 0);
                }
            }
            catch (Exception)
            {
                output = null;
            }

            return output;
        }


        /// <summary>
        /// Replaces the file's contents with one assignments root holding a single assignment
        /// tagged with the CAD system. It returns true only if every step succeeds.
        /// </summary>
        public static bool WriteImportAssignments(string theFileName,
            string theCADSystem, ImportAssignmentDescriptor[] theData)
        {
            var result = false;
            try
            {
                XmlWriterSettings xmlSettings = new XmlWriterSettings()
                {
                    Indent = true,
                    IndentChars = "    "
                };

                XmlWriter writer = XmlWriter.Create(theFileName, xmlSettings);
                writer.WriteStartElement("assignments");
                writer.WriteStartElement("assignment");
                writer.WriteAttributeString("system", theCADSystem);
                if (theData != null && theData.Length > 0)
                {
                    foreach (ImportAssignmentDescriptor config in theData)
                    {
                        writer.WriteStartElement("file");
                        writer.WriteAttributeString("pattern", config.FilePattern);
                        writer.WriteAttributeString("format", config.Format);
                        // The flag picks between the template and layer attributes, mirroring how
                        // ReadImportAssignments fills LayerOrTemplate.
                        if (config.IsApertureList)
                        {
                            writer.WriteAttributeString("template", config.LayerOrTemplate);
                        }
                        else
                        {
                            writer.WriteAttributeString("layer", config.LayerOrTemplate);
                        }
                        writer.WriteAttributeString("aperture", config.ApertureList);
                        writer.WriteEndElement();
                    }
                }
                // Full end elements write explicit closing tags even when there are no file
                // entries, so the written assignment is not self-closing.
                writer.WriteFullEndElement();
                writer.WriteFullEndElement();
                // Close flushes the buffered output to disk, and result is set only after that
                // succeeds.
                writer.Close();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
    }
}

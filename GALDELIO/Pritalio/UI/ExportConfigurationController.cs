using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Descriptor for standard export formats.
    /// </summary>
    public class ExportFormatDescriptor : OCC.Algo.FormatDescriptor
    {
        /// <summary>
        /// File filter to be used in file open dialog.
        /// </summary>
        public string FileFilter
        {
            // Yields a file dialog filter of the form "description|pattern", for example
            // "translated text|*.lmd".
            get { return TranslationController.tr(myFilterKey, typeof(ExportConfigurationController)) + "|" + myFilterExt; }
        }

        /// <summary>
        /// File extension.
        /// </summary>
        public string FileExtension;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theLibrary">Name of the library containing the exporter.</param>
        /// <param name="theName">Name of the exporter.</param>
        /// <param name="theExtension">File extension.</param>
        /// <param name="theFilterKey">Translation key.</param>
        /// <param name="theFilterExt">File filter expression.</param>
        public ExportFormatDescriptor(string theLibrary, string theName, string theExtension, string theFilterKey, string theFilterExt)
            : base(theLibrary, theName)
        {
            FileExtension = theExtension;
            myFilterKey = theFilterKey;
            myFilterExt = theFilterExt;
        }

        // -- Private Members ----------------------------------------
        private string myFilterKey;
        private string myFilterExt;
    }

    /// <summary>
    /// Descriptor class for export configurations.
    /// This is a plain old data structure that defines what should be exported and in which format.
    /// </summary>
    public class ExportConfigurationDescriptor
    {
        /// <summary>
        /// Type of export configuration source.
        /// </summary>
        public enum SourceType
        {
            Selection = 0,
            Layer = 1,
            Phase = 2
        }

        /// <summary>
        /// Source descriptor within an export configuration.
        /// This specifies what the export shall be based on.
        /// </summary>
        public struct Source
        {
            public SourceType Type;
            public string Name;

            public override string ToString()
            {
                switch (Type)
                {
                    case SourceType.Selection:
                        return "<Current selection>";
                    case SourceType.Layer:
                        return "Layer " + Name;
                    case SourceType.Phase:
                        return "Phase " + Name;
                    default:
                        return "Unknown";
                }
            }
        }

        // -- Public Properties --------------------------------------

        /// <summary>
        /// Configuration name shall be logically unique.
        /// </summary>
        public string Name;

        /// <summary>
        /// Exporter format name.
        /// </summary>
        public string Format;

        /// <summary>
        /// Full path and name of output file.
        /// </summary>
        public string FileName;

        /// <summary>
        /// List of export sources.
        /// </summary>
        public Source[] Sources;


        public override string ToString()
        {
            // Sources is an array, so this prints its type name, not the sources themselves.
            return Name + ", Format: " + Format + ", File Name: " + ((string.IsNullOrEmpty(FileName)) ? "<document name>" : FileName) + ", Source: " + Sources;
        }
    }

    /// <summary>
    /// Class for handling export configurations.
    /// </summary>
    public class ExportConfigurationController
    {

        public static readonly string UserDirectory;
        private static Dictionary<string, ExportFormatDescriptor> mySupportedFormats = null;


        /// <summary>
        /// Static constructor.
        /// </summary>
        static ExportConfigurationController()
        {
            //
            // User Directory
            //
            UserDirectory = SettingsConfiguration.GetUserDocumentsPath();
            // Runs once, before the first use of the class, so the user folder and its
            // configuration file exist before any read or write.
            if (!Directory.Exists(UserDirectory))
            {
                Directory.CreateDirectory(UserDirectory);
            }

            //
            // Initial user export configuration.
            //
            string userConfigFile = System.IO.Path.Combine(UserDirectory, "ExportConfigurations.xml");
            // The defaults are copied only when no user file exists, so user edits are never
            // overwritten; with no default file either, reads return null.
            if (!File.Exists(userConfigFile))
            {
                string defConfigDir = SettingsConfiguration.GetDefaultConfigPath();
                string defConfigFile = System.IO.Path.Combine(defConfigDir, "DefaultExportConfigurations.xml");
                if (File.Exists(defConfigFile))
                {
                    File.Copy(defConfigFile, userConfigFile);
                }
            }
        }


        /// <summary>
        /// Get the full path of the default export configuration file.
        /// </summary>
        public static string DefaultExportConfigFile()
        {
            return System.IO.Path.Combine(UserDirectory, "ExportConfigurations.xml");
        }


        /// <summary>
        /// Load a list of known format descriptors.
        /// </summary>
        static private void initSupportedFormats()
        {
            // Built lazily on first request and then reused; the dictionary is keyed by the
            // descriptor Name, so adding a second format with the same name would throw.
            if (null == mySupportedFormats)
            {
                mySupportedFormats = new Dictionary<string, ExportFormatDescriptor>();

                // LMD File Export
                ExportFormatDescriptor fd = new ExportFormatDescriptor(
                    "GALDELIO.Pritalio.OCC.LmdData.Native",
                    "GALDELIO_Mill_Drill File (LMD)",
                    "lmd",
                    "IT_FILTER_LMD",
                    "*.lmd");
                mySupportedFormats.Add(fd.Name, fd);
            }
        }


        /// <summary>
        /// Get list of names of supported export formats.
        /// </summary>
        static public IList<string> GetSupportedFormatNames()
        {
            initSupportedFormats();

            return new List<string>(mySupportedFormats.Keys);
        }


        /// <summary>
        /// Get Exporter Format Descriptor for a given format name.
        /// </summary>
        /// <param name="theFormatName">Name of format.</param>
        static public ExportFormatDescriptor GetSupportedFormatInfo(string theFormatName)
        {
            initSupportedFormats();

            ExportFormatDescriptor fd = null;
            // Null, empty or unknown names return null rather than throwing.
            if ((!string.IsNullOrEmpty(theFormatName)) && mySupportedFormats.ContainsKey(theFormatName))
            {
                fd = mySupportedFormats[theFormatName];
            }
            return fd;
        }


        /// <summary>
        /// Read a list of export configurations from an xml file.
        /// </summary>
        /// <param name="theFileName">Full path and name of file.</param>
        /// <returns>List of export configurations contained in the file.</returns>
        static public ExportConfigurationDescriptor[] ReadExportConfigurations(string theFileName)
        {
            // A missing file returns null without an exception.
            if (!File.Exists(theFileName)) return null;

            ExportConfigurationDescriptor[] ecArray = null;

            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Fragment conformance lets the reader accept the file without checking for a
                // single root, so only the exportconfig elements matter, not the wrapping
                // configurations element.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = true;

                // The reader is never disposed on the exception path, so a parse failure can leave
                // the file handle open until finalization.
                XmlReader reader = XmlReader.Create(theFileName, settings);

                IList<ExportConfigurationDescriptor> ecList = new List<ExportConfigurationDescriptor>();

                reader.ReadToFollowing("exportconfig");
                if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
                {
                    do
                    {
                        ExportConfigurationDescriptor ec = new ExportConfigurationDescriptor();
                        ec.Name = reader.GetAttribute("name");
                        ec.Format = reader.GetAttribute("format");
                        ec.FileName = reader.GetAttribute("filename");

                        if (!reader.IsEmptyElement)
                        {
                            IList<ExportConfigurationDescriptor.Source> sourceList = new List<ExportConfigurationDescriptor.Source>();

                            // Reading the sources through a subtree keeps ReadToFollowing from
                            // running past this exportconfig into the next one; closing the
                            // subtree leaves the outer reader on the end of this element so
                            // ReadToNextSibling can continue.
                            XmlReader childReader = reader.ReadSubtree();
                            childReader.ReadToFollowing("source");
                            if (!childReader.EOF && childReader.NodeType == XmlNodeType.Element)
                            {
                                do
                                {
                                    ExportConfigurationDescriptor.Source src = new ExportConfigurationDescriptor.Source();
                                    // Enum.Parse throws on an unknown or missing type attribute;
                                    // the catch below then discards every configuration in the
                                    // file, not just this one.
                                    src.Type = (ExportConfigurationDescriptor.SourceType)Enum.Parse(typeof(ExportConfigurationDescriptor.SourceType), childReader.GetAttribute("type"));
                                    src.Name = childReader.GetAttribute("name");
                                    sourceList.Add(src);
                                }
                                while (childReader.ReadToNextSibling("source"));
                            }
                            childReader.Close();

                            // A configuration with no source elements keeps Sources as null rather
                            // than an empty array; WriteExportConfigurations treats both the same.
                            if (sourceList.Count > 0)
                            {
                                ExportConfigurationDescriptor.Source[] srcArray = new ExportConfigurationDescriptor.Source[sourceList.Count];
                                sourceList.CopyTo(srcArray, 0);
                                ec.Sources = srcArray;
                            }
                        }
                        ecList.Add(ec);
                    }
                    while (reader.ReadToNextSibling("exportconfig"));
                }
                reader.Close();

                // An existing file with no exportconfig elements returns null, the same as a
                // missing or unreadable file, so callers cannot tell these cases apart.
                if (ecList.Count > 0)
                {
                    ecArray = new ExportConfigurationDescriptor[ecList.Count];
                    ecList.CopyTo(ecArray, 0);
                }
            }
            catch (Exception)
            {
                // Any read or parse error yields null instead of a partial list.
                ecArray = null;
            }

            return ecArray;
        }


        /// <summary>
        /// Write a list of export configurations to an xml file.
        /// </summary>
        /// <param name="theFileName">Full path and name or file.</param>
        /// <param name="theData">List of export configurations that are to be exported.</param>
        /// <returns>true for success, false for error</returns>
        static public bool WriteExportConfigurations(string theFileName, ExportConfigurationDescriptor[] theData)
        {
            bool success = false;
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "    ";

                // XmlWriter.Create overwrites an existing file at this path.
                XmlWriter writer = XmlWriter.Create(theFileName, settings);

                // first write a dummy element so that we always get a valid XML document, even if there is no exporter configuration
                writer.WriteStartElement("configurations");

                if ((null != theData) && (theData.Length > 0))
                {
                    foreach (ExportConfigurationDescriptor ec in theData)
                    {
                        writer.WriteStartElement("exportconfig");
                        writer.WriteAttributeString("name", ec.Name);
                        writer.WriteAttributeString("format", ec.Format);
                        writer.WriteAttributeString("filename", ec.FileName);

                        ExportConfigurationDescriptor.Source[] srcArray = ec.Sources;
                        if ((null != srcArray) && (srcArray.Length > 0))
                        {
                            foreach (ExportConfigurationDescriptor.Source src in srcArray)
                            {
                                writer.WriteStartElement("source");
                                writer.WriteAttributeString("type", src.Type.ToString());
                                writer.WriteAttributeString("name", src.Name);
                                writer.WriteEndElement();
                            }
                        }
                        // WriteFullEndElement always writes a separate closing tag, so an
                        // exportconfig without sources is never self-closing; on reading,
                        // IsEmptyElement is then false and the subtree path simply finds no
                        // source.
                        writer.WriteFullEndElement();
                    }
                }
                writer.WriteFullEndElement();

                // On an exception the writer is not closed, so the file may stay locked and partly
                // written while false is returned.
                writer.Close();
                success = true;
            }
            catch(Exception)
            {
                success = false;
            }

            return success;
        }
    }
}

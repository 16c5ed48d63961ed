/*
 * Manages export configurations, which are named settings holding a format, a file name and a list
 * of typed sources. The static constructor sets the user directory and, if the user has no config
 * file yet, copies one from the default config path. A format table is built on first use.
 * ReadExportConfigurations parses configuration elements with nested source elements from XML, and
 * WriteExportConfigurations writes the same shape under a configurations root, so either one's
 * output suits the other. Both catch every exception: reading then returns null and writing
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
    {
    /// <summary>
    /// Controller for handling export configurations.
    /// </summary>
    public partial class ExportConfigurationController
        {
        /// <summary>
        /// Directory of the default configuration file.
        /// </summary>
        public static readonly string UserDirectory;

        /// <summary>
        /// Stays null until the first call to initSupportedFormats, then maps each descriptor's
        /// Name to the descriptor itself.
        /// </summary>
        private static Dictionary<string, ExportFormatDescriptor> mySupportedFormats;

        /// <summary>
        /// Class constructor
        /// </summary>
        static ExportConfigurationController(  )
            {
            // Leaving the table null lets initSupportedFormats build it on first use rather than
            // in the constructor.
            mySupportedFormats = null;

            // Initialize UserDirectory
            UserDirectory = GALDELIO.Core.UI.Common.SettingsConfiguration.GetUserDocumentsPath();
            // This file name must match the one in DefaultExportConfigFile, or the seeded copy
            // would never be found.
            string newFile = Path.Combine( UserDirectory, "2DExportConfig.xml" );

            // The copy runs only when the user file is absent, so an existing user file is never
            // overwritten. If the default file is missing too, no user file exists and
            // ReadExportConfigurations on it returns null.
            if ( !File.Exists( newFile ) )
                {
                string configPath = GALDELIO.Core.UI.Common.SettingsConfiguration.GetDefaultConfigPath();

                // copy file from the default config path to the user documents path
                string oldFile = Path.Combine( configPath, "DefaultConfig.xml" );
                if ( File.Exists( oldFile ) )
                    File.Copy( oldFile, newFile );
                }
            }


        /// <summary>
        /// Returns the path of the default config file
        /// </summary>
        /// <returns>Path of the default config file</returns>
        public static string DefaultExportConfigFile()
            {
            // Builds the same path the static constructor seeds, without checking whether the file
            // exists.
            return Path.Combine( UserDirectory, "2DExportConfig.xml" );
            }


        /// <summary>
        /// Initializes the supported formats.
        /// </summary>
        private static void initSupportedFormats()
            {
            // Only the first call fills the table; later calls return at once.
            if ( mySupportedFormats == null )
                {
                ExportFormatDescriptor fd;

                mySupportedFormats = new Dictionary<string, ExportFormatDescriptor>();
                fd = new ExportFormatDescriptor(
                    "Gerber RS-274X",
                    "gerber",
                    "Gerber RS-274X files (*.gbr,*.GBR,*.pho,*.gdo,*.art,*.gtl,*.gts,*.gto,*.gbl,*.gbs,*.gbo,*.gko,*.PHO,*.GDO,*.ART,*.GBL,*.GBO,*.GBS,*.GTL,*.GTO,*.GTS, *.trl,*.brl,*.tsr,*.bsr,*.tcr,*.bcr,*.tor,*.bor,*.tss,*.bss,*.ssr,*.sst,*.ssb,*.tst,*.bst,*.sor,*.pol,*.drl,*.gm1)",
                    "gbr",
                    "gerb_*" );
                // Dictionary.Add throws on a duplicate key, so any format added later needs a
                // distinct Name.
                mySupportedFormats.Add( fd.Name, fd );
                }
            }


        /// <summary>
        /// Liefert die Liste der unterstützten Formate
        /// </summary>
        /// <returns>Liste mit den Namen der unterstützten Formate</returns>
        public static IList<string> GetSupportedFormatNames()
            {
            initSupportedFormats();
            // Returns a new list copied from the keys, so callers can change it without touching
            // the table.
            return new List<string>( mySupportedFormats.Keys );
            }


        /// <summary>
        /// Liefert die Format-Informationen zu einem Format.
        /// </summary>
        /// <param name="theFormatName">Name des Formats</param>
        /// <returns>Format-Informationen für das Format bzw <code>null</code></returns>
        public static ExportFormatDescriptor GetSupportedFormatInfo( string theFormatName )
            {
            ExportFormatDescriptor fd;

            initSupportedFormats();
            // A null or empty name is caught here and gives null, because Dictionary.ContainsKey
            // would throw on a null key. An unknown name also gives null.
            if ( string.IsNullOrEmpty( theFormatName ) == false &&
                 mySupportedFormats.ContainsKey( theFormatName ) == true )
                fd = mySupportedFormats[theFormatName];
            else
                fd = null;
            return fd;
            }


        /// <summary>
        /// Liest aus einer XML-Datei die Liste der im System verfügbaren Export-Konfigurationen.
        /// </summary>
        /// <param name="theFileName">Name der XML-Datei, aus der die Konfigurationen gelesen werden sollen</param>
        /// <returns>Liste von Export-Konfigurationen</returns>
        public static ExportConfigurationDescriptor[] ReadExportConfigurations( string theFileName )
            {
            ExportConfigurationDescriptor[] fds;

            // A missing file, a parse failure and a file with no configuration elements all give
            // the same null result.
            if ( File.Exists( theFileName ) )
                {
                fds = null;

                try
                    {
                    XmlReaderSettings xmlSettings = new XmlReaderSettings();
                    // Fragment conformance accepts several top-level configuration elements with
                    // no common root, as well as the configurations root written by
                    // WriteExportConfigurations.
                    xmlSettings.ConformanceLevel = ConformanceLevel.Fragment;
                    xmlSettings.IgnoreComments = true;
                    xmlSettings.IgnoreWhitespace = true;
                    XmlReader xmlReader = XmlReader.Create( theFileName, xmlSettings );
                    List<ExportConfigurationDescriptor> cfgs = new List<ExportConfigurationDescriptor>();
                    // Jumps to the first configuration element at any depth. If there is none, the
                    // reader ends at EOF and the method returns null.
                    xmlReader.ReadToFollowing( "configuration" );
                    if ( !xmlReader.EOF && xmlReader.NodeType == XmlNodeType.Element )
                        {
                        do
                            {
                            ExportConfigurationDescriptor cfg = new ExportConfigurationDescriptor();
                            // GetAttribute returns null for a missing attribute, so absent name,
                            // format or fileName values stay null.
                            cfg.Name = xmlReader.GetAttribute( "name" );
                            cfg.Format = xmlReader.GetAttribute( "format" );
                            cfg.FileName = xmlReader.GetAttribute( "fileName" );

                            // A self-closing configuration element has no children, so its Sources
                            // are left at their default.
                            if ( !xmlReader.IsEmptyElement )
                                {
                                List<ExportConfigurationDescriptor.Source> sources = new List<ExportConfigurationDescriptor.Source>();
                                XmlReader readerSources = xmlReader.ReadSubtree();
                                readerSources.ReadToFollowing( "source" );
                                if ( !readerSources.EOF && readerSources.NodeType == XmlNodeType.Element )
                                    {
                                    do
                                        {
                                        ExportConfigurationDescriptor.Source src = new ExportConfigurationDescriptor.Source();
                                        // Enum.Parse throws on a missing or unknown type value.
                                        // That ends the whole read in the catch block and returns
                                        // null, rather than skipping only this source.
                                        src.Type = (ExportConfigurationDescriptor.SourceType)Enum.Parse(
                                            typeof( ExportConfigurationDescriptor.SourceType ),
                                            readerSources.GetAttribute( "type" ) );
                                        src.Name = readerSources.GetAttribute( "name" );
                                        sources.Add( src );
                                        }
                                    while ( readerSources.ReadToNextSibling( "source" ) );
                                    }
                                readerSources.Close();
                                if ( sources.Count > 0 )
                                    {
                                    ExportConfigurationDescriptor.Source[] srcs = new ExportConfigurationDescriptor.Source[sources.Count];
                                    sources.CopyTo( srcs, 0 );
                                    cfg.Sources = srcs;
                                    }
                                }
                            cfgs.Add( cfg );
                            }
                        while ( xmlReader.ReadToNextSibling( "configuration" ) );
                        }
                    xmlReader.Close();
                    // Zero configurations gives null, not an empty array.
                    if ( cfgs.Count > 0 )
                        {
                        fds = new ExportConfigurationDescriptor[cfgs.Count];
                        cfgs.CopyTo( fds, 0 );
                        }
                    }
                catch ( Exception )
                    {
                    fds = null;
                    }
                }
            else
                fds = null;
            return fds;
            }


        /// <summary>
        /// Schreibt die Export-Konfigurationen in eine Datei im XML-Format
        /// </summary>
        /// <param name="theFileName">Name der Datei die geschrieben werden soll</param>
        /// <param name="theData">Zu schreibende Daten</param>
        /// <returns>Erfolg</returns>
        public static bool WriteExportConfigurations( string theFileName, ExportConfigurationDescriptor[] theData )
            {
            bool rc;

            try
                {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.Indent = true;
                xmlSettings.IndentChars = "  ";
                // XmlWriter.Create replaces an existing file at this path.
                XmlWriter xmlWriter = XmlWriter.Create( theFileName, xmlSettings );
                xmlWriter.WriteStartElement( "configurations" );
                // With null or empty data, the file still gets an empty configurations root
                // element.
                if ( theData != null && theData.Length > 0 )
                    {
                    ExportConfigurationDescriptor[] cfgs = theData;
                    for ( int i = 0; i < cfgs.Length; i++ )
                        {
                        ExportConfigurationDescriptor cfg = cfgs[i];
                        ExportConfigurationDescriptor.Source[] sources = cfg.Sources;
                        xmlWriter.WriteStartElement( "configuration" );
                        xmlWriter.WriteAttributeString( "name", cfg.Name );
                        xmlWriter.WriteAttributeString( "format", cfg.Format );
                        xmlWriter.WriteAttributeString( "fileName", cfg.FileName );
                        // Null or empty Sources write no source elements.
                        if ( sources != null && sources.Length > 0 )
                            {
                            for ( int k = 0; k < sources.Length; k++ )
                                {
                                ExportConfigurationDescriptor.Source src = sources[k];
                                xmlWriter.WriteStartElement( "source" );
                                // The enum member name written here is what Enum.Parse in
                                // ReadExportConfigurations turns back into the value.
                                xmlWriter.WriteAttributeString( "type", src.Type.ToString() );
                                xmlWriter.WriteAttributeString( "name", src.Name );
                                xmlWriter.WriteEndElement();
                                }
                            }
                        // WriteFullEndElement writes an explicit closing tag even when there are
                        // no sources. On reading, IsEmptyElement is then false, the subtree holds
                        // no source, and Sources stays unset.
                        xmlWriter.WriteFullEndElement();
                        }
                    }
                xmlWriter.WriteFullEndElement();
                xmlWriter.Close();
                // True is reached only after Close has written the file; any exception before that
                // returns false.
                rc = true;
                }
            catch ( Exception )
                {
                rc = false;
                }
            return rc;
            }
        }
    }

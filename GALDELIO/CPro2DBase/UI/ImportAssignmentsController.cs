using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Controls the import assignment rules. For easier customization these are
    /// defined in an xml file.
    /// </summary>
    public class ImportAssignmentsController
    {
        /// <summary>
        /// The default user directory. In there the default config is stored.
        /// </summary>
        public static readonly string UserDirectory;
        /// <summary>
        /// The default user directory for the import assignment files.
        /// </summary>
        public static readonly string UserAssignmentDirectory;

        /// <summary>
        /// The supported bitmap extensions.
        /// </summary>
        private static Dictionary<string, string> mySupportedFormats = null;

        /// <summary>
        /// Default aperture configurations.
        /// </summary>
        private static Dictionary<string, string> myApertureConfigs = null;

        /// <summary>
        /// This runs once, before the first use of any member. It creates the user folder and
        /// copies the defaults there. If it throws, for example because the documents folder cannot
        /// be written, every later access to this class fails with a TypeInitializationException.
        /// </summary>
        static ImportAssignmentsController()
        {
            // Prepare the user assignment directory name.
            UserDirectory = SettingsConfiguration.GetUserDocumentsPath();
            // The same resource key also names the rule-section element in the assignment XML, so
            // changing it affects both the folder name and the file format.
            UserAssignmentDirectory = Path.Combine(UserDirectory, ResourceUtils.GetString("Str21368"));

            // When this class is used for the first time check if the user directories exist, if not crate them.
            // Also copy the ImportAssignment.xml and ApertureTemplates.xml.
            if (!Directory.Exists(UserAssignmentDirectory))
            {
                // Does not exists, create it!
                Directory.CreateDirectory(UserAssignmentDirectory);
            }

            // Get the path of the assignment files in application directory, they should be copied to the
            // AppData folder.
            string aSourcePath = SettingsConfiguration.GetDefaultConfigPath();
            string[] aFilesNames = new string[2];
            aFilesNames[0] = ResourceUtils.GetString("Str21218");
            aFilesNames[1] = ResourceUtils.GetString("Str21246");
            foreach (string aFileName in aFilesNames)
            {
                // The source name carries an extra resource prefix, but the destination uses the
                // plain file name. So the shipped default and the user copy are named differently.
                string aSrcPath = Path.Combine(aSourcePath, ResourceUtils.GetString("Str21370") + aFileName);
                string aDstPath = Path.Combine(UserAssignmentDirectory, aFileName);
                // An existing user file is never overwritten, so user edits survive restarts. A
                // missing default is skipped silently and does not cause an error.
                if (File.Exists(aSrcPath) && !File.Exists(aDstPath))
                {
                    // Only copy when default file exists and destination does not.
                    File.Copy(aSrcPath, aDstPath);
                }
            }

            // Copy the aperture templates to the user directory.
            string aTemplatesDstPath = Path.Combine(UserDirectory, ResourceUtils.GetString("Str21372"));
            // The aperture templates go to UserDirectory itself, not into the assignment
            // subfolder; DefaultApertureTemplatesFile resolves into the same folder.
            if (!File.Exists(aTemplatesDstPath))
            {
                string aTemplatesSrcPath = Path.Combine(aSourcePath, ResourceUtils.GetString("Str21374"));
                if (File.Exists(aTemplatesSrcPath))
                {
                    // Only copy when default file exists and destination does not.
                    File.Copy(aTemplatesSrcPath, aTemplatesDstPath);
                }
            }
        }

        /// <summary>
        /// Get the default import assignment file.
        /// </summary>
        public static string DefaultImportAssignmentsFile()
        {
            // This only builds the path. The file may not exist if no default was shipped to copy.
            return Path.Combine(UserAssignmentDirectory, ResourceUtils.GetString("Str21344"));
        }

        /// <summary>
        /// Get the user aperture template file.
        /// </summary>
        public static string DefaultApertureTemplatesFile()
        {
            return Path.Combine(UserDirectory, ResourceUtils.GetString("Str21356"));
        }

        /// <summary>
        /// Get the default source CAD system.
        /// </summary>
        public static string DefaultCADSystem()
        {
            return ResourceUtils.GetString("Str30618");
        }

        /// <summary>
        /// Initialize supported bitmap formats.
        /// </summary>
        private static void initSupportedFormats()
        {
            // The dictionary is built lazily on first use. A second call reuses it, so resource
            // strings are read only once per process.
            if (mySupportedFormats == null)
            {
                mySupportedFormats = new Dictionary<string, string>();
                // Keys must be distinct, because Dictionary.Add throws ArgumentException on a
                // duplicate. Values may repeat, since several formats can share one library.
                mySupportedFormats.Add(ResourceUtils.GetString("Str30636"), ResourceUtils.GetString("Str30638"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str30640"), ResourceUtils.GetString("Str30642"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str30644"), ResourceUtils.GetString("Str30646"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str30648"), ResourceUtils.GetString("Str30650"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str30652"), ResourceUtils.GetString("Str30654"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str26416"), ResourceUtils.GetString("Str26418"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str26415"), ResourceUtils.GetString("Str26417"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str26420"), ResourceUtils.GetString("Str26421"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str26419"), ResourceUtils.GetString("Rtr36511"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str26424"), ResourceUtils.GetString("Str26425"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str26422"), ResourceUtils.GetString("Str26423"));
                mySupportedFormats.Add(ResourceUtils.GetString("Str26412"), ResourceUtils.GetString("Str26413"));
            }
        }

        /// <summary>
        /// Get a list of all supported bitmap formats.
        /// </summary>
        public static string GetSupportedFormats()
        {
            // This is required because mySupportedFormats is null until initialised.
            initSupportedFormats();

            // First create a list with all formats and then remove duplicates.
            IList<string> aFormats = new List<string>();
            // The libraries are deduplicated in the order they first appear. For example, values
            // A, B, A give the list A, B.
            foreach (string aFormat in mySupportedFormats.Values)
            {
                if (!aFormats.Contains(aFormat))
                {
                    aFormats.Add(aFormat);
                }
            }
            // Preference 1002 is overwritten with the joined library list on every call. The
            // return value is then read back from the preference store, not from the local list.
            if (aFormats.Count > 0)
            {
                string[] aFormatArray = new string[aFormats.Count];
                aFormats.CopyTo(aFormatArray, 0);
                // The separator comes from a resource string and is placed between the entries,
                // with none at the end.
                GALDELIO.Core.UI.UILogicController.PreferencesController.SetValue(null, 1002, string.Join(ResourceUtils.GetString("Str29392"), aFormatArray));
            }

            return GALDELIO.Core.UI.UILogicController.PreferencesController.GetStringValue(null, 1002);
        }

        /// <summary>
        /// Get a list of all supported bitmap format names.
        /// </summary>
        public static IList<string> GetSupportedFormatNames()
        {
            // This fills mySupportedFormats as a side effect, which the loop below depends on.
            string aFormats = GetSupportedFormats();
            // The stored preference is split on commas to recover the individual library entries.
            IList<string> aFormatList = new List<string>(aFormats.Split(new char[] { ',' }));
            IList<string> aList = new List<string>();
            foreach (KeyValuePair<string, string> aPair in mySupportedFormats)
            {
                // A format name is returned only when its library appears in the preference list.
                // The names keep the dictionary's insertion order.
                if (aFormatList.Contains(aPair.Value))
                {
                    aList.Add(aPair.Key);
                }
            }
            return aList;
        }

        /// <summary>
        /// Get the library the format is defined in.
        /// </summary>
        public static string GetSupportedFormatLibrary(string theFormatName)
        {
            // This returns null for a format name that is not listed. The lookup is
            // case-sensitive, as with the default string comparer.
            initSupportedFormats();

            string aLibrary = null;
            if (mySupportedFormats.ContainsKey(theFormatName))
            {
                aLibrary = mySupportedFormats[theFormatName];
            }
            return aLibrary;
        }

        /// <summary>
        /// Initialize the default aperture configurations
        /// </summary>
        private static void initApertureConfigurations()
        {
            if (myApertureConfigs == null)
            {
                myApertureConfigs = new Dictionary<string, string>();
                myApertureConfigs.Add(ResourceUtils.GetString("Str30660"), ResourceUtils.GetString("Str30676"));
                myApertureConfigs.Add(ResourceUtils.GetString("Str26415"), ResourceUtils.GetString("Str26506"));
                myApertureConfigs.Add(ResourceUtils.GetString("Str26414"), ResourceUtils.GetString("Str26507"));
                myApertureConfigs.Add(ResourceUtils.GetString("Str26424"), ResourceUtils.GetString("Str26508"));
            }
        }

        /// <summary>
        /// Get the aperture configuration of the given format.
        /// </summary>
        /// <param name="theFileFormat">The file format to search for.</param>
        public static string GetApertureConfiguration(string theFileFormat)
        {
            // Unlike GetSupportedFormatLibrary, an unknown format gives string.Empty here, not
            // null.
            initApertureConfigurations();

            // Callers must test for an empty string, not for null.
            string aConfig = string.Empty;
            if (myApertureConfigs.ContainsKey(theFileFormat))
            {
                aConfig = myApertureConfigs[theFileFormat];
            }
            return aConfig;
        }

        /// <summary>
        /// Gest the aperture list format name.
        /// </summary>
        public static string ApertureListFormat
        {
            get
            {
                return ResourceUtils.GetString("Str26616");
            }
        }

        /// <summary>
        /// Read an aperture list file and get all CutAperture elements defined therein.
        /// </summary>
        /// <param name="theFileName">Name of the descriptor file to read.</param>
        /// <returns>The list of aperture templates.</returns>
        public static string[] ReadApertureListTemplates(string theFileName)
        {
            // In case the given filename is null or does not exists retiurn null.
            if ((string.IsNullOrEmpty(theFileName)) || (!File.Exists(theFileName)))
            {
                // The result is null when the file is missing, when no template is found, and when
                // any read error occurs. Callers cannot tell these cases apart.
                return null;
            }

            string[] aTemplates = null;
            XmlReader aApertureListReader = null;
            IList<string> aApertureList = null;
            try
            {
                // Create the document reader settings object.
                XmlReaderSettings aReaderSettings = new XmlReaderSettings();
                // Fragment conformance lets the file contain several top-level elements without
                // one root.
                aReaderSettings.ConformanceLevel = ConformanceLevel.Fragment;
                aReaderSettings.IgnoreWhitespace = true;
                aReaderSettings.IgnoreComments = true;

                // Open the descriptor file.
                aApertureListReader = XmlReader.Create(theFileName, aReaderSettings);

                // Create a temporary list to hold the templates.
                aApertureList = new List<string>();

                // Find the first template element.
                aApertureListReader.ReadToFollowing(ResourceUtils.GetString("Str26615"));
                // If ReadToFollowing finds nothing, the reader is at EOF and the loop is skipped.
                // The NodeType test makes sure GetAttribute is called on an element.
                if (!aApertureListReader.EOF && aApertureListReader.NodeType == XmlNodeType.Element)
                {
                    // Extract all templates
                    do
                    {
                        // Elements without the name attribute, or with an empty one, are skipped
                        // rather than added. Only siblings of the first match are visited after
                        // this.
                        string aApertureName = aApertureListReader.GetAttribute(ResourceUtils.GetString("Str26614"));
                        if (!string.IsNullOrEmpty(aApertureName))
                        {
                            aApertureList.Add(aApertureName);
                        }
                    } while (aApertureListReader.ReadToNextSibling(ResourceUtils.GetString("Str26615")));
                }
                // Close is reached only on success. On an exception the reader is left for the
                // garbage collector to release.
                aApertureListReader.Close();

                if (aApertureList.Count > 0)
                {
                    aTemplates = new string[aApertureList.Count];
                    aApertureList.CopyTo(aTemplates, 0);
                }
            }
            catch (Exception)
            {
                aTemplates = null;
            }
            return aTemplates;
        }

        /// <summary>
        /// Read an import assignment file and return the assignments defined there.
        /// </summary>
        /// <param name="theFileName">Name of the descriptor file to read.</param>
        /// <param name="theCADSystem">The CAD system.</param>
        /// <returns>An array of assignment descriptors.</returns>
        public static ImportAssignmentDescriptor[] ReadImportAssignments(string theFileName, string theCADSystem)
        {
            // In case the given filename is null or does not exists retiurn null.
            if ((string.IsNullOrEmpty(theFileName)) || (!File.Exists(theFileName)))
            {
                // The result is null when the file is missing, when there are no assignments, or
                // when any XML error occurs.
                return null;
            }

            ImportAssignmentDescriptor[] aAssignments = null;
            XmlReader aDescriptorReader = null;
            IList<ImportAssignmentDescriptor> aAssignmentList = null;
            XmlReader aSubtreeReader = null;
            ImportAssignmentDescriptor anAssignment = default(ImportAssignmentDescriptor);
            try
            {
                // Create the document reader settings object.
                XmlReaderSettings aReaderSettings = new XmlReaderSettings();
                aReaderSettings.ConformanceLevel = ConformanceLevel.Fragment;
                aReaderSettings.IgnoreWhitespace = true;
                aReaderSettings.IgnoreComments = true;

                // Open the descriptor file.
                aDescriptorReader = XmlReader.Create(theFileName, aReaderSettings);

                // Create a temporary list to hold the descriptors.
                aAssignmentList = new List<ImportAssignmentDescriptor>();

                // Search for the first rule section.
                aDescriptorReader.ReadToFollowing(ResourceUtils.GetString("Str21368"));
                // Several rule sections may follow one another. Assignments from all of them are
                // merged into one list in file order.
                if (!aDescriptorReader.EOF && aDescriptorReader.NodeType == XmlNodeType.Element)
                {
                    do
                    {
                        // ReadSubtree on an empty element would give no children, so empty rule
                        // sections are skipped.
                        if (!aDescriptorReader.IsEmptyElement)
                        {
                            // Get the subtree reader.
                            aSubtreeReader = aDescriptorReader.ReadSubtree();
                            // Get all layer assignments.
                            aSubtreeReader.ReadToFollowing(ResourceUtils.GetString("Str21364"));
                            // The assignment element and its pattern attribute share one resource
                            // name, as the writer below also uses.
                            if (!aSubtreeReader.EOF && aSubtreeReader.NodeType == XmlNodeType.Element)
                            {
                                do
                                {
                                    // Create a new assignment.
                                    anAssignment = new ImportAssignmentDescriptor();
                                    anAssignment.FilePattern = aSubtreeReader.GetAttribute(ResourceUtils.GetString("Str21364"));
                                    anAssignment.Format = aSubtreeReader.GetAttribute(ResourceUtils.GetString("Str21342"));
                                    // A format counts as an aperture list if it contains the
                                    // aperture-list format name, not only if it equals it. A null
                                    // or empty format is never treated as one.
                                    if ((!string.IsNullOrEmpty(anAssignment.Format)) && (anAssignment.Format.Contains(ApertureListFormat)))
                                    {
                                        anAssignment.IsApertureList = true;
                                    }
                                    else
                                    {
                                        anAssignment.IsApertureList = false;
                                    }
                                    // The flag decides which attribute holds LayerOrTemplate.
                                    // WriteImportAssignments makes the same choice, so a file read
                                    // and then written keeps its attribute names.
                                    if (anAssignment.IsApertureList)
                                    {
                                        anAssignment.LayerOrTemplate = aSubtreeReader.GetAttribute(ResourceUtils.GetString("Str26613"));
                                    }
                                    else
                                    {
                                        anAssignment.LayerOrTemplate = aSubtreeReader.GetAttribute(ResourceUtils.GetString("Str21244"));
                                    }
                                    // This may be null when the attribute is missing. Nothing here
                                    // validates it.
                                    anAssignment.ApertureList = aSubtreeReader.GetAttribute(ResourceUtils.GetString("Str26612"));
                                    aAssignmentList.Add(anAssignment);
                                } while (aSubtreeReader.ReadToNextSibling(ResourceUtils.GetString("Str21364")));
                            }
                            // Closing the subtree reader moves the parent reader past the
                            // section's end tag, which ReadToNextSibling needs.
                            aSubtreeReader.Close();
                        }
                    } while (aDescriptorReader.ReadToNextSibling(ResourceUtils.GetString("Str21368")));
                }

                aDescriptorReader.Close();

                // An empty list yields null, not an empty array.
                if (aAssignmentList.Count > 0)
                {
                    aAssignments = new ImportAssignmentDescriptor[aAssignmentList.Count];
                    aAssignmentList.CopyTo(aAssignments, 0);
                }
            }
            catch (Exception)
            {
                aAssignments = null;
            }
            return aAssignments;
        }

        /// <summary>
        /// Write import assignments to a descriptor file.
        /// </summary>
        /// <param name="theFileName">Name of the descriptor file to write.</param>
        /// <param name="theCADSystem">The CAD system to use.</param>
        /// <param name="theData">Assignment descriptor data.</param>
        public static bool WriteImportAssignments(string theFileName, string theCADSystem,
                                                  ImportAssignmentDescriptor[] theData)
        {
            XmlWriter aDescriptorWriter = null;
            ImportAssignmentDescriptor anAssignment = default(ImportAssignmentDescriptor);
            ImportAssignmentDescriptor[] aAssignments = default(ImportAssignmentDescriptor[]);
            int i = 0;
            bool bResult = false;
            try
            {
                // Create the document writer settings object.
                XmlWriterSettings aWriterSettings = new XmlWriterSettings();
                // Tabs are used for indentation so the file stays easy to edit by hand.
                aWriterSettings.Indent = true;
                aWriterSettings.IndentChars = "\t";

                // Open the descriptor file.
                aDescriptorWriter = XmlWriter.Create(theFileName, aWriterSettings);

                // Write ImportAssignments element.
                aDescriptorWriter.WriteStartElement(ResourceUtils.GetString("Str21328"));
                // Write the rule section together with the CAD system.
                aDescriptorWriter.WriteStartElement(ResourceUtils.GetString("Str21368"));
                // The CAD system is stored as an attribute of the single rule section, so the
                // writer always produces exactly one section.
                aDescriptorWriter.WriteAttributeString(ResourceUtils.GetString("Str21376"), theCADSystem);
                // Write all assignments.
                if (theData != null)
                {
                    // Null or empty data still produces a valid file with an empty rule section.
                    if (theData.Length > 0)
                    {
                        aAssignments = theData;
                        for (i = 0; i < aAssignments.Length; i++)
                        {
                            anAssignment = aAssignments[i];
                            aDescriptorWriter.WriteStartElement(ResourceUtils.GetString("Str21364"));
                            // Missing attributes that were read back as null end up here.
                            // XmlWriter writes a null attribute value as an empty string.
                            aDescriptorWriter.WriteAttributeString(ResourceUtils.GetString("Str21364"), anAssignment.FilePattern);
                            aDescriptorWriter.WriteAttributeString(ResourceUtils.GetString("Str21342"), anAssignment.Format);
                            if (anAssignment.IsApertureList)
                            {
                                aDescriptorWriter.WriteAttributeString(ResourceUtils.GetString("Str26613"), anAssignment.LayerOrTemplate);
                            }
                            else
                            {
                                aDescriptorWriter.WriteAttributeString(ResourceUtils.GetString("Str21244"), anAssignment.LayerOrTemplate);
                            }
                            aDescriptorWriter.WriteAttributeString(ResourceUtils.GetString("Str26612"), anAssignment.ApertureList);
                            aDescriptorWriter.WriteEndElement();
                        }
                    }
                }
                // This forces an explicit end tag even when the section has no assignments,
                // instead of a self-closing element.
                aDescriptorWriter.WriteFullEndElement();

                // Write ImportAssignments element - end.
                aDescriptorWriter.WriteFullEndElement();

                aDescriptorWriter.Close();
                // True is returned only after Close has flushed everything to disk. Any exception
                // gives false and may leave a partly written file.
                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }
    }
}

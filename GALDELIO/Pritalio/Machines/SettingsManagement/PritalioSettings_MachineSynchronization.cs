using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public class PritalioSettings_MachineSynchronization
    {
        #region private

        private string m_AdditionalMachineSettingsStorageFolder;
        private string m_LastSendCommand;
        private string m_Version_LastConnection;
        private ulong m_LastReadChecksum;
        private string m_SerialNumberLastRead;
        private bool m_DebugReadingFromMachine;
        private string m_VersionRead;
        private string m_VersionSettingsInMachineWritten;
        private bool m_SkipReadSettings;
        private Version m_VersionSettingsFileWritten; //#9686 - new machine settings file schema


        #endregion

        #region Constructor
        /// <summary>
        /// the constructor
        /// </summary> 
        public PritalioSettings_MachineSynchronization()
        {
            m_AdditionalMachineSettingsStorageFolder = string.Empty;
            m_LastSendCommand = string.Empty;
            m_Version_LastConnection = string.Empty;
            m_LastReadChecksum = 0;
            m_SerialNumberLastRead = string.Empty;
            m_DebugReadingFromMachine = false;
            m_VersionRead = string.Empty;
            m_VersionSettingsInMachineWritten = string.Empty;
            m_SkipReadSettings = false;
            // Starts at (0, 0) so the property is never null for a fresh instance. The XML setter
            // leaves it at this value when the element is missing or empty.
            m_VersionSettingsFileWritten = new Version(0, 0);//#9686 - new machine settings file schema

        }//Constructor()
        #endregion

        #region Methods
        /// <summary>
        /// creates a human-readable string for debugging
        /// </summary>
        /// <returns>A string describing this object</returns>
        public override string ToString()
        {
            // Returns a fixed resource token, not the field values, so it cannot be used to tell
            // instances apart.
            return (CoreTokens.TId_3_UiTools);
        }//ToString(

        /// <summary>
        /// Deep copy method for class PritalioSettings_MachineSynchronization 
        /// </summary>
        /// <param name="theInput">Source</param>
        /// <param name="theOutput">Target</param>
        public static void DeepCopy(PritalioSettings_MachineSynchronization theInput, ref PritalioSettings_MachineSynchronization theOutput)
        {
            // A null source makes the target null too, so any existing target object is dropped
            // rather than cleared.
            if (theInput == null)
            {
                theOutput = null;
                return;
            }
            // An existing target is reused and overwritten in place. The caller's instance keeps
            // its identity.
            if (theOutput == null)
                theOutput = new PritalioSettings_MachineSynchronization();

            // Strings are immutable, so sharing the references here gives the same result as
            // copying the text.
            theOutput.m_AdditionalMachineSettingsStorageFolder = theInput.m_AdditionalMachineSettingsStorageFolder;
            theOutput.m_LastSendCommand = theInput.m_LastSendCommand;
            theOutput.m_Version_LastConnection = theInput.m_Version_LastConnection;
            theOutput.m_LastReadChecksum = theInput.m_LastReadChecksum;
            theOutput.m_SerialNumberLastRead = theInput.m_SerialNumberLastRead;
            theOutput.m_DebugReadingFromMachine = theInput.m_DebugReadingFromMachine;
            theOutput.m_VersionRead = theInput.m_VersionRead;
            theOutput.m_VersionSettingsInMachineWritten = theInput.m_VersionSettingsInMachineWritten;
            theOutput.m_SkipReadSettings = theInput.m_SkipReadSettings;

            // Version is a reference type, so it is cloned to keep the two objects independent. A
            // null source version stays null.
            if(theInput.m_VersionSettingsFileWritten != null)
                theOutput.m_VersionSettingsFileWritten = (Version)theInput.m_VersionSettingsFileWritten.Clone(); //#9686 - new machine settings file schema
            else
                theOutput.m_VersionSettingsFileWritten = null;

        } // DeepCopy()
        #endregion
        
        #region Properties
        #region AdditionalMachineSettingsStorageFolder
        /// <summary>
        /// Folder containing additional machine settings
        /// </summary>
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        [XmlIgnore()]
        public string AdditionalMachineSettingsStorageFolder
        {
            get { return (m_AdditionalMachineSettingsStorageFolder); }
            set { m_AdditionalMachineSettingsStorageFolder = value; }
        }
        #endregion

        #region LastSendCommand
        /// <summary>
        /// gets/sets the last send command
        /// </summary>
        [Browsable(false)]
        public string LastSendCommand
        {
            set { m_LastSendCommand = value; }
            get { return m_LastSendCommand; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize the LastSendCommand. Is used to shorten extreme long settings files
        /// </summary>
        /// <returns>false - Reject</returns>
        public bool ShouldSerializeLastSendCommand()
        {
            // The XmlSerializer ShouldSerialize pattern. Returning false omits the element, so an
            // empty command is never written and loads back as the constructor's empty string.
            if (string.IsNullOrEmpty(m_LastSendCommand))
                return (false);
            return (true);
        }
        #endregion

        #region Version_LastConnection
        /// <summary>
        /// last pritalio machine version
        /// </summary>
        public string Version_LastConnection
        {
            get { return m_Version_LastConnection; }
            set { m_Version_LastConnection = value; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize Version_LastConnection
        /// </summary>
        /// <returns>false - Reject</returns>
        public bool ShouldSerializeVersion_LastConnection()
        {
            // An empty or null value is omitted from the file and reads back as string.Empty.
            if (string.IsNullOrEmpty(m_Version_LastConnection))
                return (false);
            return (true);
        }
        #endregion

        #region LastReadChecksum
        /// <summary>
        /// last sent machine setting checksum
        /// </summary>
        public ulong LastReadChecksum
        {
            get { return m_LastReadChecksum; }
            set { m_LastReadChecksum = value; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize the LastReadChecksum. Is used to shorten extreme long settings files
        /// </summary>
        /// <returns>false - Reject</returns>
        public bool ShouldSerializeLastReadChecksum()
        {
            // Zero is omitted, so a file without the element loads the constructor default of 0,
            // which gives the same round-trip result.
            if (m_LastReadChecksum == 0)
                return (false);
            return (true);
        }
        #endregion

        #region write side
        /// <summary>
        /// The checksum last written and the serial number of the shared storage it was written to;
        /// empty until a write.
        /// </summary>
        public string LastWriteChecksum { get; set; } = string.Empty;

        public string SharedStorageSerialNumber { get; set; } = string.Empty;
        #endregion

        #region SerialNumberLastRead
        /// <summary>
        /// last machine serial number
        /// </summary>
        public string SerialNumberLastRead
        {
            get { return m_SerialNumberLastRead; }
            set { m_SerialNumberLastRead = value; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize the SerialNumberLastRead. Is used to shorten extreme long settings files
        /// </summary>
        /// <returns>false - Reject</returns>
        public bool ShouldSerializeSerialNumberLastRead()
        {
            if (string.IsNullOrEmpty(m_SerialNumberLastRead))
                return (false);
            return (true);
        }
        #endregion

        #region DebugReadingFromMachine
        /// <summary>
        /// Sets If GALDELIO.LoaderSloaderMachineSynchronisator will create detailed log files
        /// </summary>
        public bool DebugReadingFromMachine
        {
            get { return m_DebugReadingFromMachine; }
            set { m_DebugReadingFromMachine = value; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize the DebugReadingFromMachine. Is used to shorten extreme long settings files
        /// </summary>
        /// <returns>false - Reject</returns>
        public bool ShouldSerializeDebugReadingFromMachine()
        {
            // Only true is written. A missing element loads as false.
            if (m_DebugReadingFromMachine == false)
                return (false);
            return (true);
        }
        #endregion

        #region VersionRead
        /// <summary>
        /// While reading machine settings we write here the machine version
        /// Do not change its name! String is hardcoded in LoaderSloaderMachine_Settings!
        /// </summary>
        public string VersionRead
        {
            get { return m_VersionRead; }
            set { m_VersionRead = value; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize the VersionRead. Is used to shorten extreme long settings files
        /// </summary>
        /// <returns>false - Reject</returns>
        public bool ShouldSerializeVersionRead()
        {
            // Omitted when empty or null. Reading a file without it leaves string.Empty.
            if (string.IsNullOrEmpty(m_VersionRead))
                return (false);
            return (true);
        }
        #endregion

        #region VersionSettingsInMachineWritten
        /// <summary>
        /// While writing machine settings we write here the machine version
        /// Will be the Version field of RD what the machine has received in comupter SW for every write.
        /// RD: Communication Protocol between machine and PC V1.2.9
        /// </summary>
        public string VersionSettingsInMachineWritten
        {
            get { return m_VersionSettingsInMachineWritten; }
            set { m_VersionSettingsInMachineWritten = value; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize the VersionSettingsInMachineWritten. Is used to shorten extreme long settings files
        /// </summary>
        /// <returns>false - Reject</returns>
        public bool ShouldSerializeVersionSettingsInMachineWritten()
        {
            // Omitted when empty. This element, not the "VersionWritten" alias, is what gets
            // written on save.
            if (string.IsNullOrEmpty(m_VersionSettingsInMachineWritten))
                return (false);
            return (true);
        }
        #endregion

        #region SkipReadSettings
        /// <summary>
        /// Sets If GALDELIO.LoaderSloaderMachineSynchronisator will call readsetting operations after machine start.
        /// </summary>
        public bool SkipReadSettings
        {
            get { return m_SkipReadSettings; }
            set { m_SkipReadSettings = value; }
        }

        /// <summary>
        /// ALWAYS include this field on settings file save, because Clients with setting version prior to 2.30.107.4 
        /// would assume a different default (see SPS-240)
        /// </summary>
        /// <returns>true</returns>
        public bool ShouldSerializeSkipReadSettings()
        {
            // Unlike the other flags, SkipReadSettings is written even when false, so files
            // readers without this element, which would assume another default, still get the
            // explicit value.
            return true;
        }
        #endregion

        #region VersionWrittenForXmlSerializer
        /// <summary>
        /// For legacy reasons the VersionSettingsInMachineWritten is serialized in VersionWritten
        /// </summary>
        [Browsable(false), XmlElement("VersionWritten")]
        public string VersionWrittenForXmlSerializer
        {
            // Forwards through the public property, so this and VersionSettingsInMachineWritten
            // share one backing field.
            get { return (VersionSettingsInMachineWritten); }
            set { VersionSettingsInMachineWritten = value; }
        }
        /// <summary>
        /// Indicates if the XML Serializer should serialize the VersionWrittenForXmlSerializer. Is used to shorten extreme long settings files
        /// </summary>
        /// <returns>false - Reject Serializing, because VersionSettingsInMachineWritten already contains this value</returns>
        public bool ShouldSerializeVersionWrittenForXmlSerializer()
        {
            // Always false, so this element is never written. The setter still runs when an old
            // file holds "VersionWritten", and it routes that value into
            // VersionSettingsInMachineWritten.
            return (false);
        }
        #endregion

        #region VersionSettingsFileWritten
        /// <summary>
        /// #9714 - Refactoring of PritalioSettings_MachineSynchronization  //#9686 - new machine settings file schema
        /// </summary>
        [XmlIgnore, ReadOnly(true)]
        public Version VersionSettingsFileWritten
        {
            get { return m_VersionSettingsFileWritten; }
            set { m_VersionSettingsFileWritten = value; }
        }
        
        /// <summary>
        /// Required for XMLSerialization. public Version cannot be serialized properly, so a special property for
        /// XMLSerialization needs tobe implemented.
        /// #9714 - Refactoring of PritalioSettings_MachineSynchronization  //#9686 - new machine settings file schema
        /// </summary>
        [Browsable(false), XmlElement("Version_SettingsFileWritten")]
        public string XmlSerializerAccessToVersionSettingsFileWritten
        {
            get
            {
                Assembly ass = Assembly.GetAssembly(typeof(GALDELIO.Core.UI.Common.CoreResources.CoreTokens));

                if (ass != null)
                    return ass.GetName().Version.ToString();

                return string.Empty;
            }
            set
            {
                // Null or empty input keeps the current value, (0, 0) after construction. A
                // non-empty string that Version cannot parse throws during deserialization.
                if (!string.IsNullOrEmpty(value))
                {
                    // Loading only fills the field that the XmlIgnore property exposes. Saving
                    // writes the assembly version again through the getter.
                    m_VersionSettingsFileWritten = new Version(value);
                }
            }
        }
        #endregion
        #endregion

        #region public Methods
        /// <summary>
        /// Sets data of the last read machine settings
        /// </summary>
        /// <param name="theChecksum">sets the internal checsum field</param>
        /// <param name="theVersionWritten">sets the internal MachineVersionWrittenSettings field</param>
        /// <param name="theMachineSerialNumber">sets the internal SerialNumberLastRead field</param>
        public void SetData(ulong theChecksum, string theVersionWritten, string theMachineSerialNumber)
        {
            //remember the last read checksum
            m_LastReadChecksum = theChecksum;

            // A zero checksum counts as "nothing read", and the version is cleared. This matches
            // ShouldSerializeLastReadChecksum, which omits zero.
            if (theChecksum > 0)
            {
                try
                {
                    // Records the software version that did the read, taken from the assembly
                    // holding CoreTokens, not a version reported by the machine.
                    m_VersionRead = Assembly.GetAssembly(typeof(GALDELIO.Core.UI.Common.CoreResources.CoreTokens)).GetName().Version.ToString();
                }
                catch
                {
                    // Any failure in the lookup chain, such as a null assembly or name, leaves an
                    // empty version, so VersionRead is dropped from the settings file.
                    m_VersionRead = string.Empty;
                }
            }
            else
            {
                m_VersionRead = string.Empty;
            }
            // Stored even when the checksum is zero, and null is accepted. Null and empty values
            // are skipped on save.
            m_SerialNumberLastRead = theMachineSerialNumber;
            m_VersionSettingsInMachineWritten = theVersionWritten;   

        } // SetData() 
        #endregion
    }
}

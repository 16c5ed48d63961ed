using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
  /// <summary>
  /// Setting parameter for synchronisation with machine.
  /// </summary>
  public class PritalioSettings_MachineSynchronization
  {
    #region Attributes
    private string m_Version_LastConnection;
    /// <summary>
    /// Checksum of last successful access to SMCU IO flash.
    /// </summary>
    private ulong m_LastReadChecksum;

    /// <summary>
    /// Indicates if last access to SMCU IO memory was for debugging
    /// (validation of checksum) or for data transfer.
    /// </summary>
    private bool m_DebugReadingFromMachine;

    /// <summary>
    /// Version string of software version, which read the data.
    /// </summary>
    private string m_VersionRead;

    /// <summary>
    /// Version string of software, which writes the machine settings.
    /// </summary>
    private string m_VersionSettingsInMachineWritten;

    /// <summary>
    /// Assembly version of software version, which saved the settings to file.
    /// </summary>
    private Version m_VersionSettingsFileWritten;
    #endregion
    #region Methods
    /// <summary>
    /// Constructor.
    /// </summary>
    public PritalioSettings_MachineSynchronization( )
    {
      m_LastReadChecksum = 0UL;
      m_VersionRead = String.Empty;
      m_VersionSettingsInMachineWritten = String.Empty;
      m_Version_LastConnection = String.Empty;
      // Must never be null; the XML setter replaces it only when the stored text is non-empty.
      m_VersionSettingsFileWritten=new Version(0, 0); //should not be null, otherwise exception. It will never be written to the xml file.
      m_DebugReadingFromMachine = false;
    }
    #region Methods AnyFormat
    /// <summary>
    /// Method for a deep copy of PritalioSettings instance.
    /// </summary>
    /// <param name="theInput">instance to be copied.</param>
    /// <param name="theOutput">destination. Can be null and is then created.</param>
    public static void DeepCopy(PritalioSettings_MachineSynchronization theInput, 
                                               ref PritalioSettings_MachineSynchronization theOutput )
    {
      // A null source also clears the destination instead of leaving its old contents.
      if( theInput == null )
      { theOutput = null; }
      else
      {
        // An existing destination is reused and overwritten field by field, so its reference stays
        // the same.
        if( theOutput == null )
          theOutput = new PritalioSettings_MachineSynchronization( );
        theOutput.m_LastReadChecksum = theInput.m_LastReadChecksum;
        theOutput.m_DebugReadingFromMachine = theInput.m_DebugReadingFromMachine;
        theOutput.m_Version_LastConnection = theInput.m_Version_LastConnection;
        theOutput.m_VersionRead = theInput.m_VersionRead;
        theOutput.m_VersionSettingsInMachineWritten = theInput.m_VersionSettingsInMachineWritten;
        // Version is copied with Clone, so source and copy never share one instance.
        if( theInput.m_VersionSettingsFileWritten == null )
          theOutput.m_VersionSettingsFileWritten = null;
        else
          theOutput.m_VersionSettingsFileWritten = theInput.m_VersionSettingsFileWritten.Clone( ) as Version;
      }
    }
    #endregion
    /// <summary>
    /// TO string method for Property grid visual representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString( )
    {
      return "Machine Synchronization Settings";
    }
    
    /// <summary>
    /// Set data after a read operation.
    /// </summary>
    /// <param name="theChecksum"></param>
    /// <param name="theVersionWritten"></param>
    public void SetData( ulong theChecksum, string theVersionWritten )
    {
      // A checksum of zero marks a failed read; VersionRead is then cleared so the data counts as
      // invalid.
      if( theChecksum > 0UL )
      {
        // If checksum positve, the read method was successful.
        try
        {
          // Records the version of the assembly holding PritalioController; any failure leaves an
          // empty string.
          this.m_VersionRead = Assembly.GetAssembly( typeof( GALDELIO.Machines.Pritalio.Machine.PritalioController ) ).GetName( ).Version.ToString( );
        }
        catch { m_VersionRead = String.Empty; }  
      }
      else
        this.m_VersionRead = String.Empty;  // if there was no checksum, data is considered as invalid.

      // The checksum and written version are stored even when zero or empty, overwriting earlier
      // values.
      this.m_LastReadChecksum = theChecksum;
      this.m_VersionSettingsInMachineWritten = theVersionWritten;
    }
    #endregion
    #region Properties and Attributes

    public string Version_LastConnection
    {
      get { return m_Version_LastConnection; }
      set { m_Version_LastConnection = value; }
    }
    public bool ShouldSerializeVersion_LastConnection()
    {
      return !String.IsNullOrEmpty(m_Version_LastConnection);
    }
    /// <summary>
    /// Checksum of last successful access to SMCU IO flash.
    /// </summary>
    public ulong LastReadChecksum { get { return m_LastReadChecksum; } set { m_LastReadChecksum = value; } }
    public bool ShouldSerializeLastReadChecksum( )
    {
      // Zero means nothing was read, so it is left out of the XML.
      return (m_LastReadChecksum != 0);
    }
    public bool DebugReadingFromMachine { get { return m_DebugReadingFromMachine; } set { m_DebugReadingFromMachine = value; } }
    public bool ShouldSerializeDebugReadingFromMachine( )
    {
      return (m_DebugReadingFromMachine == true);
    }
    public string VersionRead { get { return m_VersionRead; } set { m_VersionRead = value; } }
    public bool ShouldSerializeVersionRead( )
    {
      return !String.IsNullOrEmpty( m_VersionRead );
    }
    public string VersionSettingsInMachineWritten { get { return m_VersionSettingsInMachineWritten; } set { m_VersionSettingsInMachineWritten = value; } }
    public bool ShouldSerializeVersionSettingsInMachineWritten( )
    {
      return !String.IsNullOrEmpty( m_VersionSettingsInMachineWritten );
    }
    /// <summary>
    /// Strange: When read / written with Xml serializer, variable name
    /// seems to be overridden with same name as the public variable Version_LastConnection
    /// (independent of its own [XmlElement]-attribute).
    /// </summary>
    [Browsable( false )]
    [XmlElement( "VersionWritten" )]
    public string VersionWrittenForXmlSerializer { get { return VersionSettingsInMachineWritten; }set { VersionSettingsInMachineWritten=value; } }
    public bool ShouldSerializeVersionWrittenForXmlSerializer( )
    {
      // Always false, so this alias is never written and is only read back from older XML files.
      return false;
    }
    [XmlIgnore]
    [ReadOnly( true )]
    public Version VersionSettingsFileWritten { get { return m_VersionSettingsFileWritten; } set { m_VersionSettingsFileWritten = value; } }
    [XmlElement("Version_SettingsFileWritten")]
    [Browsable(false)]
    public string XmlSerializerAccessToVersionSettingsFileWritten
    {
      get
      {
        // The getter always gives the running assembly version, not the stored value, so every
        // save writes the current version.
        Assembly asm = Assembly.GetAssembly( typeof( GALDELIO.Machines.Pritalio.Machine.PritalioController ) );
        if( asm != null )
          return asm.GetName( ).Version.ToString( );
        else
          return String.Empty;
      }
      set
      {
        // An empty or missing element keeps the constructor default of 0.0; malformed text makes
        // the Version constructor throw.
        if( !String.IsNullOrEmpty( value ) )
          m_VersionSettingsFileWritten = new Version( value );
      }
    }
    #endregion
  }
}

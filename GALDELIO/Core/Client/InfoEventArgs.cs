/*
 * Carries the details of one informational event from the code that raises it to its handlers: the
 * source module, an optional subsystem, instance indexes, type, code, text, a time string and
 * extra values. Four constructors each fill a different subset of the fields. Every field can also
 * be read or replaced through its property after construction, so all handlers of one event share
 * one mutable object. Fields a constructor does not set keep their defaults: null for strings and
 * ValueList, zero for the indexes, and the enums' zero value for InfoType and SubSystemID.
 */
namespace GALDELIO.Core.Client
{
  using System;
  using System.Runtime.InteropServices;

  using GALDELIO.Core.Client.IContracts.Enumerations;

  using GALDELIO.Core.Client.IContracts.Enumerations.ID;
  using GALDELIO.Core.Client.IContracts.Enumerations.State;
  using GALDELIO.Core.Client.IContracts.Enumerations.Type;

  /// <summary>
  /// Kept out of COM type exposure, so only .NET callers see these event arguments.
  /// </summary>
  [ComVisible(false)]
  public class InfoEventArgs : EventArgs
  {
    private int m_InfoCode;
    private string m_InfoCodeDescription;
    private string m_InfoTime;
    private InfoType m_InfoType;
    private int m_InstanceIndex;
    private string m_ModuleDescription;
    private ModuleID m_ModuleID;
    private string m_ModuleIDDescription;
    private int m_ModuleInstanceIndex;
    private string m_SubSystemDescription;
    private SubSystemID m_SubSystemID;
    private string m_SubSystemIDDescription;
    private int m_SubSystemInstanceIndex;
    /// <summary>
    /// Holds the caller's array itself, not a copy, so later changes to that array show through
    /// ValueList.
    /// </summary>
    private object[] m_ValueList;

    /// <summary>
    /// Only ModuleID is set; every other field stays at its default, for example InfoCode 0 and
    /// InfoCodeDescription null.
    /// </summary>
    public InfoEventArgs()
    {
      m_ModuleID = ModuleID.NONE;
    }

    /// <summary>
    /// Leaves InstanceIndex at 0 and ValueList null, since this overload takes neither.
    /// </summary>
    public InfoEventArgs(ModuleID theModuleID, string theInfoTime, InfoType theInfoType, int theInfoCode, string theInfoDescription)
    {
      m_ModuleID = theModuleID;
      m_InfoTime = theInfoTime;
      m_InfoType = theInfoType;
      m_InfoCode = theInfoCode;
      m_InfoCodeDescription = theInfoDescription;
    }

    /// <summary>
    /// Because theValueList is params, a call with no trailing values stores an empty array rather
    /// than null; passing null explicitly stores null.
    /// </summary>
    public InfoEventArgs(ModuleID theModuleID, int theInstanceIndex, string theInfoTime, InfoType theInfoType, int theInfoCode,
                         string theInfoDescription, params object[] theValueList)
    {
      m_ModuleID = theModuleID;
      m_InstanceIndex = theInstanceIndex;
      m_InfoTime = theInfoTime;
      m_InfoType = theInfoType;
      m_InfoCode = theInfoCode;
      m_InfoCodeDescription = theInfoDescription;
      m_ValueList = theValueList;
    }
    /// <summary>
    /// InfoType comes before theInfoTime here, the reverse of the shorter overloads. Fills
    /// InstanceIndex and the ID description fields, while ModuleInstanceIndex,
    /// SubSystemInstanceIndex and the plain description fields stay at their defaults.
    /// </summary>
    public InfoEventArgs(ModuleID theModuleID, string theModuleIDDescription, int theInstanceIndex,
                         SubSystemID theSubSystemID, string theSubSystemIDDescription,
                         InfoType theInfoType, string theInfoTime, int theInfoCode,
                         string theInfoCodeDescription, params object[] theValueList)
    {
      m_ModuleID = theModuleID;
      m_ModuleIDDescription = theModuleIDDescription;
      m_InstanceIndex = theInstanceIndex;
      m_SubSystemID = theSubSystemID;
      m_SubSystemIDDescription = theSubSystemIDDescription;
      m_InfoTime = theInfoTime;
      m_InfoType = theInfoType;
      m_InfoCode = theInfoCode;
      m_InfoCodeDescription = theInfoCodeDescription;
      m_ValueList = theValueList;
    }

    /// <summary>
    /// Takes separate module and subsystem instance indexes instead of InstanceIndex, which
    /// therefore stays 0. ModuleIDDescription and SubSystemIDDescription stay null, so which fields
    /// carry data depends on the overload that built the object.
    /// </summary>
    public InfoEventArgs(ModuleID theModuleID, int theModuleInstanceIndex, string theModuleDescription,
                         SubSystemID theSubSystemID, int theSubSystemInstanceIndex, string theSubSystemDescription,
                         InfoType theInfoType, string theInfoTime, int theInfoCode,
                         string theInfoCodeDescription, params object[] theValueList)
    {
      m_ModuleID = theModuleID;
      m_ModuleInstanceIndex = theModuleInstanceIndex;
      m_ModuleDescription = theModuleDescription;
      m_SubSystemID = theSubSystemID;
      m_SubSystemInstanceIndex = theSubSystemInstanceIndex;
      m_SubSystemDescription = theSubSystemDescription;
      m_InfoTime = theInfoTime;
      m_InfoType = theInfoType;
      m_InfoCode = theInfoCode;
      m_InfoCodeDescription = theInfoCodeDescription;
      m_ValueList = theValueList;
    }

    #region Properties
    public int InfoCode
    {
      get { return m_InfoCode; }
      set { m_InfoCode = value; }
    }

    public string InfoCodeDescription
    {
      get { return m_InfoCodeDescription; }
      set { m_InfoCodeDescription = value; }
    }

    public string InfoTime
    {
      get { return m_InfoTime; }
      set { m_InfoTime = value; }
    }

    public InfoType InfoType
    {
      get { return m_InfoType; }
      set { m_InfoType = value; }
    }

    /// <summary>
    /// Only the second and third constructors set this; the fourth stores its indexes in
    /// ModuleInstanceIndex and SubSystemInstanceIndex instead.
    /// </summary>
    public int InstanceIndex
    {
      get { return m_InstanceIndex; }
      set { m_InstanceIndex = value; }
    }

    public string ModuleDescription
    {
      get { return m_ModuleDescription; }
      set { m_ModuleDescription = value; }
    }

    public ModuleID ModuleID
    {
      get { return m_ModuleID; }
      set { m_ModuleID = value; }
    }

    public string ModuleIDDescription
    {
      get { return m_ModuleIDDescription; }
      set { m_ModuleIDDescription = value; }
    }

    public int ModuleInstanceIndex
    {
      get { return m_ModuleInstanceIndex; }
      set { m_ModuleInstanceIndex = value; }
    }

    public string SubSystemDescription
    {
      get { return m_SubSystemDescription; }
      set { m_SubSystemDescription = value; }
    }

    public SubSystemID SubSystemID
    {
      get { return m_SubSystemID; }
      set { m_SubSystemID = value; }
    }

    public string SubSystemIDDescription
    {
      get { return m_SubSystemIDDescription; }
      set { m_SubSystemIDDescription = value; }
    }

    public int SubSystemInstanceIndex
    {
      get { return m_SubSystemInstanceIndex; }
      set { m_SubSystemInstanceIndex = value; }
    }

    /// <summary>
    /// The getter returns the stored array itself, so a handler that changes its elements changes
    /// what later handlers see; the setter replaces the reference.
    /// </summary>
    public object[] ValueList
    {
      get { return m_ValueList; }
      set { m_ValueList = value; }
    }
    #endregion
  }
}

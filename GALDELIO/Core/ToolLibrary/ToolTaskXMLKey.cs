/*
 * Holds the four values that identify a tool task in storage: class id, material GUID, spindle
 * type and diameter. ToolTask.GetXMLKey builds one from a task, and the ToolTask constructor that
 * takes a key sets those four values on a new task.
 */
using System;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using System.Xml.Serialization;

namespace GALDELIO.Core.ToolLibrary
{
  [Serializable]
  public class ToolTaskXMLKey
  {
    private string myClassID;
    private string myMaterialGUID;
    private SpindleType mySpindleType;
    private double myDiameter;

    public string ClassID
    {
      get
      {
        return myClassID;
      }
      set
      {
        myClassID = value;
      }
    } // ClassID
    public GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleType
    {
      get
      {
        return mySpindleType;
      }
      set
      {
        mySpindleType = value;
      }
    } // SpindleType
    public string MaterialGUID
    {
      get
      {
        return myMaterialGUID;
      }
      set
      {
        myMaterialGUID = value;
      }
    } // MaterialGUID
    public Double Diameter
    {
      get
      {
        return myDiameter;
      }
      set
      {
        myDiameter = value;
      }
    } // Diameter

    /// <summary>
    /// Stores the arguments as given, without checks. The diameter uses the parameter-set scale,
    /// not BeamDiameter's.
    /// </summary>
    public ToolTaskXMLKey(string theClassID, string theMaterialGUID, SpindleType theSpindleType, double theDiameter)
    {
      this.myClassID = theClassID;
      this.myMaterialGUID = theMaterialGUID;
      this.mySpindleType = theSpindleType;
      this.myDiameter = theDiameter;
    } // ctor
  } // ToolTaskXMLKey
} // namespace GALDELIO.Core.ToolLibrary

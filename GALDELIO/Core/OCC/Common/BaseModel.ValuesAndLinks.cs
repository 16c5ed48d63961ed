namespace GALDELIO.Core.OCC.Common
{
  using GALDELIO.Core.OCC.UnmanagedCommon;

  public partial class BaseModel
  {
    /// <summary>
    /// The ID no object of a document has.
    /// </summary>
    public const int InvalidID = -1;

    /// <summary>
    /// The ID a container of several objects carries instead of a single object ID.
    /// </summary>
    public const int MultyID = -2;

    /// <summary>
    /// Link roles between the objects of a document.
    /// </summary>
    protected const string LinkLayer = "Layer";
    protected const string LinkPhase = "Phase";
    protected const string LinkTool = "Tool";
    protected const string LinkAlgo = "Algo";
    protected const string LinkAlgoTemp = "AlgoTemp";

    /// <summary>
    /// Gets an object of the document's native model when it has the given type; null for an
    /// unknown ID, another type or no valid model (the error message tells which).
    /// </summary>
    protected NativeObject getObject(int theID, GALDELIO.Core.IContracts.ObjectType theType)
    {
      if (!checkModelValidity())
      {
        return null;
      }
      NativeObject nativeObject = Document.Native.GetObject(theID);
      if (nativeObject == null || nativeObject.Type != (int)theType)
      {
        myErrorMessage = GALDELIO.Core.Utility.TranslationController.tr("MSG_INVALID_OBJECT_ID", this);
        return null;
      }
      return nativeObject;
    }

    /// <summary>
    /// Reads an integer value of an object; the default when it was never set.
    /// </summary>
    protected static int getValue(NativeObject theObject, string theKey, int theDefault)
    {
      string value;
      return theObject != null && theObject.Values.TryGetValue(theKey, out value) ? int.Parse(value) : theDefault;
    }

    /// <summary>
    /// Sets a value of an object and records the object as modified.
    /// </summary>
    protected void setValue(NativeObject theObject, string theKey, object theValue)
    {
      theObject.Values[theKey] = System.Convert.ToString(theValue, System.Globalization.CultureInfo.InvariantCulture);
      Document.ObjectModified(theObject.ID);
    }

    /// <summary>
    /// Links an object to another by role, or unlinks it for InvalidID, and records it as modified.
    /// </summary>
    protected void setLink(NativeObject theObject, string theRole, int theTargetID)
    {
      if (theTargetID == InvalidID)
      {
        theObject.Links.Remove(theRole);
      }
      else
      {
        theObject.Links[theRole] = theTargetID;
      }
      Document.ObjectModified(theObject.ID);
    }
  }
}

namespace GALDELIO.Core.OCC.Common
{
  using System.Collections.Generic;
  using System.Linq;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.UnmanagedCommon;
  using GALDELIO.Core.Utility;

  /// <summary>
  /// Moves, turns, scales, mirrors and copies the geometry of document objects and measures it.
  /// The geometry is the kernel's: each call hands the objects to it and reports whether it did
  /// the work.
  /// </summary>
  public class TransformModel : BaseModel
  {
    public TransformModel(OccDocument theDocument)
      : base(theDocument)
    {
    }

    public bool Translate(IEnumerable<int> theObjectIDs, double theX1, double theY1, double theZ1, double theX2, double theY2, double theZ2)
    {
      return modify("Translate", theObjectIDs, theX1, theY1, theZ1, theX2, theY2, theZ2);
    }

    public bool Rotate(IEnumerable<int> theObjectIDs, double theX, double theY, double theZ, double theDirX, double theDirY, double theDirZ, double theAngle)
    {
      return modify("Rotate", theObjectIDs, theX, theY, theZ, theDirX, theDirY, theDirZ, theAngle);
    }

    public bool Mirror(IEnumerable<int> theObjectIDs, double theX1, double theY1, double theZ1, double theX2, double theY2, double theZ2)
    {
      return modify("Mirror", theObjectIDs, theX1, theY1, theZ1, theX2, theY2, theZ2);
    }

    public bool Scale(IEnumerable<int> theObjectIDs, double theScaleX, double theScaleY, double theScaleZ)
    {
      return modify("Scale", theObjectIDs, theScaleX, theScaleY, theScaleZ);
    }

    public bool Scale(IEnumerable<int> theObjectIDs, double theScale, out IEnumerable<int> theCreatedObjects)
    {
      theCreatedObjects = new List<int>();
      return modify("Scale", theObjectIDs, theScale, theScale, theScale);
    }

    public bool ScaleIndividually(IEnumerable<int> theObjectIDs, double theScale, out IEnumerable<int> theCreatedObjects)
    {
      theCreatedObjects = new List<int>();
      return modify("ScaleIndividually", theObjectIDs, theScale);
    }

    public bool InvertFaces(IEnumerable<int> theObjectIDs)
    {
      return modify("InvertFaces", theObjectIDs);
    }

    /// <summary>
    /// Copies objects in steps along X and Y.
    /// </summary>
    public bool Multiply(IEnumerable<int> theObjectIDs, int theCountX, double theStepX, int theCountY, double theStepY,
      out IEnumerable<int> theCreatedObjects, out IList<int> theModifiedObjects, IProgressable theProgressable)
    {
      theCreatedObjects = new List<int>();
      theModifiedObjects = new List<int>();
      return modify("Multiply", theObjectIDs, theCountX, theStepX, theCountY, theStepY);
    }

    public bool GetCenter(IEnumerable<int> theObjectIDs, out double theX, out double theY, out double theZ)
    {
      double[] values = new double[3];
      bool result = measure("Center", theObjectIDs, values);
      theX = values[0];
      theY = values[1];
      theZ = values[2];
      return result;
    }

    public bool GetBox(IEnumerable<int> theObjectIDs, out double theXMin, out double theYMin, out double theZMin, out double theXMax, out double theYMax, out double theZMax)
    {
      return getBox("Box", theObjectIDs, out theXMin, out theYMin, out theZMin, out theXMax, out theYMax, out theZMax);
    }

    /// <summary>
    /// Gets the box of objects including the width of the tools of toolpaths.
    /// </summary>
    public bool GetBoxWithTools(IEnumerable<int> theObjectIDs, out double theXMin, out double theYMin, out double theZMin, out double theXMax, out double theYMax, out double theZMax)
    {
      return getBox("BoxWithTools", theObjectIDs, out theXMin, out theYMin, out theZMin, out theXMax, out theYMax, out theZMax);
    }

    public bool GetInertiaAxes(int theObjectID, out double theX, out double theY, out double theZ,
      out double theFirstX, out double theFirstY, out double theFirstZ,
      out double theSecondX, out double theSecondY, out double theSecondZ,
      out double theThirdX, out double theThirdY, out double theThirdZ)
    {
      double[] values = new double[12];
      bool result = measure("InertiaAxes", new[] { theObjectID }, values);
      theX = values[0]; theY = values[1]; theZ = values[2];
      theFirstX = values[3]; theFirstY = values[4]; theFirstZ = values[5];
      theSecondX = values[6]; theSecondY = values[7]; theSecondZ = values[8];
      theThirdX = values[9]; theThirdY = values[10]; theThirdZ = values[11];
      return result;
    }

    private bool getBox(string theOperation, IEnumerable<int> theObjectIDs, out double theXMin, out double theYMin, out double theZMin, out double theXMax, out double theYMax, out double theZMax)
    {
      double[] values = new double[6];
      bool result = measure(theOperation, theObjectIDs, values);
      theXMin = values[0]; theYMin = values[1]; theZMin = values[2];
      theXMax = values[3]; theYMax = values[4]; theZMax = values[5];
      return result;
    }

    /// <summary>
    /// Has the kernel change the objects' geometry; the changed objects are recorded as modified.
    /// </summary>
    private bool modify(string theOperation, IEnumerable<int> theObjectIDs, params double[] theValues)
    {
      int[] ids = theObjectIDs == null ? new int[0] : theObjectIDs.ToArray();
      if (!kernel(theOperation, ids, theValues))
      {
        return false;
      }
      foreach (int id in ids)
      {
        Document.ObjectModified(id);
      }
      return true;
    }

    /// <summary>
    /// Copies objects with their values and links (layer, phase, aperture ...).
    /// </summary>
    /// <returns>The IDs of the copies, in the order of the originals; unknown IDs are skipped.</returns>
    public IList<int> CopyObjects(IList<int> theObjectIDs)
    {
      List<int> copies = new List<int>();
      if (!checkModelValidity() || theObjectIDs == null)
      {
        return copies;
      }
      foreach (int id in theObjectIDs)
      {
        NativeObject original = Document.Native.GetObject(id);
        if (original == null)
        {
          continue;
        }
        NativeObject copy = Document.Native.GetObject(Document.CreateObject((ObjectType)original.Type, original.Name));
        foreach (KeyValuePair<string, string> value in original.Values)
        {
          copy.Values[value.Key] = value.Value;
        }
        foreach (KeyValuePair<string, int> link in original.Links)
        {
          copy.Links[link.Key] = link.Value;
        }
        copies.Add(copy.ID);
      }
      return copies;
    }

    /// <summary>
    /// Has the kernel measure the objects' geometry into theValues.
    /// </summary>
    private bool measure(string theOperation, IEnumerable<int> theObjectIDs, double[] theValues)
    {
      return kernel(theOperation, theObjectIDs == null ? new int[0] : theObjectIDs.ToArray(), theValues);
    }

    private unsafe bool kernel(string theOperation, int[] theObjectIDs, double[] theValues)
    {
      if (!checkModelValidity())
      {
        return false;
      }
      if (Occ.native_geometryOperation(Document.Model(), theOperation, theObjectIDs, theValues) == 0)
      {
        myErrorMessage = TranslationController.tr("MSG_TRANSFORMATION_FAILED", this);
        return false;
      }
      return true;
    }
  }
}

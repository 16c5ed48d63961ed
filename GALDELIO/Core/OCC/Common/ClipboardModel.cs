namespace GALDELIO.Core.OCC.Common
{
  using System.Collections.Generic;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.UnmanagedCommon;

  /// <summary>
  /// Copies, cuts and pastes objects of a document. The clipboard keeps its own copies of the
  /// objects, so they can be pasted after the originals changed or were removed. There is one
  /// clipboard: the cut, copy and paste operations each hold a model of their own.
  /// </summary>
  public class ClipboardModel : BaseModel
  {
    private readonly Dictionary<ObjectType, bool> myAvailableTypes = new Dictionary<ObjectType, bool>();

    private static readonly List<NativeObject> myClipboard = new List<NativeObject>();

    public ClipboardModel(OccDocument theDocument)
      : base(theDocument)
    {
    }

    /// <summary>Sets which object types may be copied; types not named may be copied.</summary>
    public void SetAvailableTypes(Dictionary<ObjectType, bool> theTypes)
    {
      myAvailableTypes.Clear();
      foreach (KeyValuePair<ObjectType, bool> aType in theTypes)
        myAvailableTypes[aType.Key] = aType.Value;
    }

    public bool CanCopy(ObjectType theType)
    {
      bool aCan;
      return !myAvailableTypes.TryGetValue(theType, out aCan) || aCan;
    }

    /// <summary>Puts copies of the copyable objects on the clipboard.</summary>
    public bool Copy(IList<int> theObjects)
    {
      if (!checkModelValidity())
        return false;
      NativeModel aModel = Document.Native;
      myClipboard.Clear();
      foreach (int anID in theObjects)
      {
        NativeObject anObject = aModel.GetObject(anID);
        if (anObject != null && CanCopy((ObjectType)anObject.Type))
          myClipboard.Add(clone(anObject));
      }
      return myClipboard.Count > 0;
    }

    /// <summary>Copies the objects, then removes them; theFailed names those not removed.</summary>
    public bool Cut(IList<int> theObjects, out IList<int> theFailed)
    {
      theFailed = new List<int>();
      if (!Copy(theObjects))
      {
        foreach (int anID in theObjects)
          theFailed.Add(anID);
        return false;
      }
      List<int> aCopied = new List<int>();
      foreach (int anID in theObjects)
      {
        NativeObject anObject = Document.Native.GetObject(anID);
        if (anObject != null && CanCopy((ObjectType)anObject.Type))
          aCopied.Add(anID);
        else
          theFailed.Add(anID);
      }
      IList<int> aNotDeleted;
      Document.DeleteObjects(aCopied, new List<int>(), out aNotDeleted);
      foreach (int anID in aNotDeleted)
        theFailed.Add(anID);
      return theFailed.Count == 0;
    }

    /// <summary>
    /// Adds copies of the clipboard's objects to the document, on the given layer when one is
    /// given, else on the layers they were copied from.
    /// </summary>
    public bool Paste(int? theLayer, IProgressable theProgress, out IList<int> theNewObjects)
    {
      theNewObjects = new List<int>();
      if (myClipboard.Count == 0 || !checkModelValidity())
        return false;
      NativeModel aModel = Document.Native;
      Dictionary<int, int> aNewIDs = new Dictionary<int, int>();
      List<NativeObject> aPasted = new List<NativeObject>();
      foreach (NativeObject anObject in myClipboard)
      {
        NativeObject aCopy = aModel.GetObject(Document.CreateObject((ObjectType)anObject.Type, anObject.Name));
        aCopy.IsVisible = anObject.IsVisible;
        aCopy.Values = new Dictionary<string, string>(anObject.Values);
        aCopy.Links = new Dictionary<string, int>(anObject.Links);
        aNewIDs[anObject.ID] = aCopy.ID;
        aPasted.Add(aCopy);
        theNewObjects.Add(aCopy.ID);
      }
      // links among the pasted objects point at the new copies
      foreach (NativeObject aCopy in aPasted)
      {
        foreach (string aRole in new List<string>(aCopy.Links.Keys))
        {
          int aNewID;
          if (aNewIDs.TryGetValue(aCopy.Links[aRole], out aNewID))
            aCopy.Links[aRole] = aNewID;
          else if (aModel.GetObject(aCopy.Links[aRole]) == null)
            aCopy.Links.Remove(aRole);
        }
        if (theLayer.HasValue && aCopy.Type != (int)ObjectType.LayerObject)
          setLink(aCopy, LinkLayer, theLayer.Value);
      }
      return true;
    }

    private static NativeObject clone(NativeObject theObject)
    {
      return new NativeObject
      {
        ID = theObject.ID,
        Type = theObject.Type,
        Name = theObject.Name,
        IsVisible = theObject.IsVisible,
        Links = new Dictionary<string, int>(theObject.Links),
        Values = new Dictionary<string, string>(theObject.Values)
      };
    }
  }
}

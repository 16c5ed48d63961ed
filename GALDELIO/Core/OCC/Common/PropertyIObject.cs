namespace GALDELIO.Core.OCC.Common
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.IContracts.EventArgs;

  /// <summary>
  /// Property grid object of one selected document object: it is attached to the object, shows
  /// its name and ID and tells the views when it changed the object.
  /// </summary>
  public class PropertyIObject : IDisposable
  {
    protected OccDocument myDocument;
    protected ObjectWithComponents mySelected;
    private readonly ViewType myViewType;

    /// <summary>
    /// Occurs when the property object changed document objects.
    /// </summary>
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

    public PropertyIObject(ViewType theViewType)
    {
      myViewType = theViewType;
      mySelected = ObjectWithComponents.Empty;
    }

    /// <summary>
    /// Gets the document the object belongs to.
    /// </summary>
    [Browsable(false)]
    public OccDocument Document
    {
      get { return myDocument; }
    }

    /// <summary>
    /// Gets or sets the name of the attached object.
    /// </summary>
    public virtual string Name
    {
      get { return myDocument == null ? string.Empty : myDocument.GetObjectName(mySelected.ID); }
      set
      {
        if (myDocument != null)
        {
          myDocument.SetObjectName(mySelected.ID, value);
          RaiseObjectModified(myViewType);
        }
      }
    }

    /// <summary>
    /// Gets the ID of the attached object.
    /// </summary>
    public virtual int ID
    {
      get { return mySelected.ID; }
    }

    /// <summary>
    /// Attaches the property object to a selected object of a document.
    /// </summary>
    public virtual unsafe void Attach(OccDocument theDocument, ObjectWithComponents* theSelected)
    {
      myDocument = theDocument;
      mySelected = theSelected == null ? ObjectWithComponents.Empty : *theSelected;
    }

    /// <summary>
    /// Detaches the property object from its object.
    /// </summary>
    public virtual void Detach()
    {
      myDocument = null;
      mySelected = ObjectWithComponents.Empty;
    }

    /// <summary>
    /// Clears the values read from the attached object.
    /// </summary>
    protected virtual void Reset()
    {
    }

    /// <summary>
    /// Tells the views of a type that the attached object changed.
    /// </summary>
    protected void RaiseObjectModified(ViewType theViewType)
    {
      EventHandler<ObjectModifiedEventArgs> handler = ObjectsModified;
      if (handler != null)
      {
        handler(this, new ObjectModifiedEventArgs(theViewType, new List<int> { mySelected.ID }));
      }
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}

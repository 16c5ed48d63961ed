namespace GALDELIO.Core.OCC.Common
{
  using System;
  using System.Collections.Generic;
  using GALDELIO.Core.IContracts;

  /// <summary>
  /// Makes the property grid objects of a selection: one per selected object, by its type.
  /// </summary>
  public abstract class PropertyFactory : IDisposable, IPropertyFactory
  {
    protected OccDocument myDocument;
    protected PropertyDocument myDocumentProperty;

    /// <summary>
    /// The document the properties are read from, as the property view hands it on; a document
    /// that is not an OccDocument leaves none.
    /// </summary>
    public virtual IDocument Document
    {
      get { return myDocument; }
      set { myDocument = value as OccDocument; }
    }

    protected PropertyFactory(OccDocument theDocument)
    {
      myDocument = theDocument;
    }

    /// <summary>
    /// Gets the property objects of the selected objects, attached to them; objects of a type
    /// without property object are left out.
    /// </summary>
    public virtual unsafe object[] GetProperties(IList<ObjectWithComponents> theObjectIDs)
    {
      var result = new List<object>();
      foreach (ObjectWithComponents selected in theObjectIDs)
      {
        PropertyIObject property = createIObjectProperty(getObjectType(selected));
        if (property != null)
        {
          ObjectWithComponents item = selected;
          property.Attach(myDocument, &item);
          result.Add(property);
        }
      }
      return result.ToArray();
    }

    /// <summary>
    /// Gets the type code of a selected object.
    /// </summary>
    protected virtual int getObjectType(ObjectWithComponents theSelected)
    {
      return getObjectType(theSelected.ID);
    }

    /// <summary>
    /// Gets the type code of a document object.
    /// </summary>
    protected int getObjectType(int theObjectID)
    {
      return myDocument == null ? (int)ObjectType.Undefined : (int)myDocument.GetObjectType(theObjectID);
    }

    /// <summary>
    /// Makes the property object of a type code; null for a type without one.
    /// </summary>
    protected abstract PropertyIObject createIObjectProperty(int theObjectType);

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

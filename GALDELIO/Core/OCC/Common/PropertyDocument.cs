namespace GALDELIO.Core.OCC.Common
{
  using System.ComponentModel;

  /// <summary>
  /// Property grid object of the document itself, shown when nothing is selected.
  /// </summary>
  public class PropertyDocument
  {
    protected OccDocument myDocument;

    /// <summary>
    /// Gets the document shown.
    /// </summary>
    [Browsable(false)]
    public OccDocument Document
    {
      get { return myDocument; }
    }

    /// <summary>
    /// Attaches the property object to a document.
    /// </summary>
    public virtual void Attach(OccDocument theDocument)
    {
      myDocument = theDocument;
    }
  }
}

namespace GALDELIO.Core.OCC.Common
{
  using System;
  using GALDELIO.Core.OCC.UnmanagedCommon;
  using GALDELIO.Core.Utility;


  /// <summary>
  /// This class represents an essential part of the model.
  /// </summary>
  public partial class BaseModel : IDisposable
  {
    /// <summary>
    /// Wrapped member that is link to hold the representation of an occ document that holds all data about a occ model.
    /// </summary>
    protected OccDocument myDocument;
    
    /// <summary>
    /// Wrapped member that is link to hold error messages.
    /// </summary>
    protected string myErrorMessage;
    
    /// <summary>
    /// Wrapped member that is link to hold warning messages.
    /// </summary>
    protected string myWarningMessage;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseModel"/> class.
    /// </summary>
    /// <param name="theDocument">document that should be linked with the new content model.</param>
    public BaseModel(OccDocument theDocument)
    {
      // Both messages start empty rather than null, so callers can read them before any check has
      // run.
      myDocument = theDocument;
      myErrorMessage = string.Empty;
      myWarningMessage = string.Empty;
    }

    /// <summary>
    /// Gets or sets document that should be linked with the new content model.
    /// </summary>
    public virtual OccDocument Document
    {
      get
      {
        return myDocument;
      }

      set
      {
        // Switching documents clears both messages, because they described the previous document.
        myDocument = value;
        myErrorMessage = string.Empty;
        myWarningMessage = string.Empty;
      }
    }

    /// <summary>
    /// Gets error messages.
    /// </summary>
    public string ErrorMessage
    {
      get 
      {
        return myErrorMessage;  
      }
    }

    /// <summary>
    /// Gets warning messages.
    /// </summary>
    public string WarningMessage
    {
      get
      {
        return myWarningMessage;
      }
    }

    /// <summary>
    /// Initiate model checking - especially checking if native part is present.
    /// </summary>
    /// <returns>True if it's ok - false otherwise.</returns>
    protected unsafe bool checkModelValidity()
    {
      // Checks the managed wrapper and its native model pointer first, because the lookup below
      // passes Model() straight to native code.
      if (null == Document || Document.Model() == null)
      {
        myErrorMessage = TranslationController.tr("MSG_INVALID_DOCUMENT_INSTANCE", this);
        return false;
      }

      // A document can have a native model whose data model handle is empty; native_isHandleNull
      // returns 1 in that case.
      if (Occ.native_isHandleNull(Occ.native_getDataModelFromDoc(Document.Model())) == 1)
      {
        myErrorMessage = TranslationController.tr("MSG_INVALID_INTERNAL_DATA_MODEL", this);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Dispose managed and unmanaged objects.
    /// </summary>
    /// <param name="disposing">true if user calls it explicitly.</param>
    protected virtual void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Dispose resources that are explicit for this class.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}

/*
 * Assigns the curves and polylines selected in the project edit view to a layer whose integer id
 * is supplied as a parameter before the operation starts. If the operation id is not
 * ASSIGN_TO_LAYER, the operation runs in copy mode: it copies and pastes the objects through a
 * clipboard model and assigns only the pasted copies. Otherwise it moves the originals. The
 * constructor takes the first layer view controller and subscribes to document changes so the
 * clipboard model follows the active document. Failures abort the operation, most of them with an
 * error message; success logs a count and commits.
 */
namespace GALDELIO.Pritalio.UI
{
  using System;
  using System.Collections.Generic;

  using GALDELIO.Core;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.EventArgs;

  public class OperationAssignToLayer : OperationTransaction, IParameterizable
  {
    #region Fields

    private LayerViewController myLayerCntrl;

    private OperationParametersContainer myParameters;

    private bool isCopyMode;

    private ClipboardModel myModel;

    #endregion Fields

    #region Constructors

    public OperationAssignToLayer(int theOperationId)
      : base(theOperationId)
    {
      // Every id except ASSIGN_TO_LAYER turns on copy mode; otherwise the flag keeps its default
      // of false.
      if (theOperationId != (int)OPERATION_TYPE.ASSIGN_TO_LAYER)
      {
        this.isCopyMode = true;
      }

      this.myParameters = new OperationParametersContainer();
      IList<IDisplayView> layerViews = UILogicController.DisplayController.DisplayViews(ViewType.LayerView);
      if (layerViews != null && layerViews.Count > 0)
      {
        // If there is no layer view, or the first one is not a LayerViewController, the field
        // stays null and startOperation later aborts.
        this.myLayerCntrl = layerViews[0] as LayerViewController;
      }

      this.myModel = new ClipboardModel(UILogicController.Document as OccDocument);

      UILogicController.Instance.DocumentSet += new EventHandler<DocumentEventArgs>(this.OnDocumentSet);
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Sets the new active document.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="GALDELIO.Core.Utility.EventArgs.DocumentEventArgs" /> instance containing the event data.</param>
    private void OnDocumentSet(object sender, DocumentEventArgs args)
    {
      OccDocument document = null;
      // A null args clears the model's document instead of leaving the old one.
      if (args != null)
      {
        document = args.Document as OccDocument;
      }

      this.myModel.Document = document;
    }

    public void SetParameter(object theParam)
    {
      this.myParameters.AddParameter(theParam);
    }

    protected override void startOperation()
    {
      object layerObj = this.myParameters.GetLastParameter();
      // The layer id must be a boxed int; null or any other type aborts with an error.
      if (layerObj == null || !(layerObj is int))
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_ASSIGN_TO_LAYER_FAILED_INVALID_LAYER_OBJECT_ID", this));
        this.Abort();
        return;
      }

      int layerId = (int)layerObj;

      IList<int> selection = UILogicController.SelectionController.Selected(ViewType.ProjectEditView);

      IList<int> objIds = new List<int>();

      foreach (int objectID in selection)
      {
        ObjectType objectType = UILogicController.Document.GetObjectType(objectID);

        // Selected objects of other types are dropped silently.
        if (objectType == ObjectType.OCC_Curve || objectType == ObjectType.OCC_Polyline)
        {
          objIds.Add(objectID);
        }
      }

      if (objIds.Count == 0)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_ASSIGN_TO_LAYER_FAILED_INVALID_NO_VALID_OBJECTS", this));
        this.Abort();
        return;
      }

      // This abort reports no message, unlike the checks above.
      if (this.myLayerCntrl == null)
      {
        this.Abort();
        return;
      }

      // "clear" transactions
      if (this.hasOpenTransaction())
      {
        // An open transaction is aborted so the assignment does not join pending changes.
        this.abortTransaction();
      }

      #region match copy for normal operation

      try
      {
        // execute as copy if copying
        if (isCopyMode)
        {
          myModel.Copy(objIds);
          IList<int> newObjIds = null;
          // If the paste fails, nothing is assigned, but the operation still logs its message and
          // commits.
          bool success = myModel.Paste(null, null, out newObjIds);
          if (success)
          {
            myLayerCntrl.AssignObjectsToLayer(layerId, newObjIds, isCopyMode);
          }
        }
        // otherwise execute as cut
        else
        {
          myLayerCntrl.AssignObjectsToLayer(layerId, objIds, isCopyMode);
        }
      }
      catch (Exception ex)
      {
        string errorText = string.Format(TranslationController.tr("MSG_ASSIGN_TO_LAYER_FAILED_EXCEPTION_OCCURS", this), ex.Message);
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, errorText);
        this.Abort();
        return;
      }

      #endregion match copy for normal operation

      // log message
      string msgText = string.Format(TranslationController.tr("MSG_ASSIGNED_OBJECTS", this), objIds.Count, UILogicController.Document.GetObjectName(layerId));
      // The reported count is the number of filtered selected objects, in copy mode as well.
      UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, msgText);

      this.Commit();
    }

    #endregion Methods
  }
}

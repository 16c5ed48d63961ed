/*
 * Builds and runs a dispensing toolpath operation. startOperation fills the FormDispensing dialog
 * with a tolerance from preferences, the dispensing tools not in the deprecated list, source
 * choices and saved pad parameters, then shows the dialog. On apply, onViewApply collects source
 * objects and pad parameters, registers each pad's tool, and runs the DispensingAlgo inside a
 * transaction. On success the new objects are drawn, the transaction is committed, pad parameters
 * are saved and the dialog is refilled. On failure the transaction is aborted and any removed old
 * objects are drawn again.
 */
using GALDELIO.CPro2DBase.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines;

using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Device.SyreDex;

namespace GALDELIO.Pritalio.UI
{
  sealed partial class OperationDispense : GALDELIO.CPro2DBase.UI.OperationMillingBase
  {
    protected override void startOperation()
    {
      // The dialog is filled before it is shown, so it lists the current tools and layers.
      initDialog();
      OperationView.ShowView(UILogicController.MainFrame);
    }

    private void initDialog()
    {
      FormDispensing theForm = OperationView as FormDispensing;

      PreferencesController thePreferences = UILogicController.PreferencesController as PreferencesController;

      theForm.Tolerance = thePreferences.GetDoubleValue(null, 59);
      // These defaults are set again on every call, including the call after a successful apply.
      theForm.IsRemoveExisting = true;
      theForm.IsSmooth = false;

      // Only tools whose type is Dispensing and whose ClassID is not deprecated are offered.
      IList<GALDELIO.Core.ToolLibrary.ToolClass> theTools = new List<ToolClass>();
      foreach (GALDELIO.Core.ToolLibrary.ToolClass theTool in OperationTools.LibraryTools)
      {
        if (theTool.Type == ToolType.Dispensing
          && !StandardToolIDs.DeprecatedToolIds.Contains(theTool.ClassID)
          )
        {
          theTools.Add(theTool);
        }
      }

      theForm.InitToolObjects(theTools.ToArray());

      IList<BaseDescriptorObject> theLayers = GALDELIO.CPro2DBase.UI.OperationUtilities.GetDocumentSortedLayers(true);
      // Three fixed entries come before the layers; with 4 layers the array has 7 slots and the
      // layers fill indices 3 to 6.
      BaseDescriptorObject[] theItems = new BaseDescriptorObject[theLayers.Count + 3];
      theItems[0] = new BaseDescriptorObject(-5, TranslationController.tr("Objects", this));
      theItems[1] = new BaseDescriptorObject(-2, TranslationController.tr("Box", this));
      theItems[2] = new BaseDescriptorObject(-4, TranslationController.tr("Outside", this));
      // Copying starts at index 3 so the three fixed entries are kept.
      theLayers.CopyTo(theItems, 3);

      theForm.InitSourceObjects(theItems);

      // Pad parameters come from preferences and are written back by SavePadParameters after a
      // successful apply.
      theForm.ReadPadParameters(thePreferences);
    }

    protected override void onViewApply(object theSender, EventArgs theArgs)
    {
      FormDispensing theForm = OperationView as FormDispensing;
      IDocument theDocument = UILogicController.Document as IDocument;

      IMessageController theMessageController = UILogicController.MessageController as IMessageController;

      if (theForm == null || theDocument == null)
      {
        theMessageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("Unable to initialize dispensing operation.", this));

        return;
      }

      DispenseParameter theDispenseParameter = new DispenseParameter();
      IList<int> theSourceObjects = getSourceObjects(theDocument, theForm.SourceObjectID, LayerModel.TD_SOLDER_PASTE);
      checkSourceObjects(ref theSourceObjects, -1);
      theDispenseParameter.SourceObjectIDs = theSourceObjects;

      // With no sources, any open transaction is aborted before tools are registered or the
      // algorithm runs.
      if (theDispenseParameter.SourceObjectIDs == null || theDispenseParameter.SourceObjectIDs.Count == 0)
      {
        theMessageController.AddMessage(MSG_TYPE.WARN, TranslationController.tr("No source objects selected.", this));
        abortTransaction();

        return;
      }

      theDispenseParameter.Parameters = theForm.GetPadParameters();
      if (theDispenseParameter.Parameters != null)
      {
        foreach (DispensePadDescriptor theDescriptor in theDispenseParameter.Parameters)
        {
          ToolClass theToolClass = theDescriptor.ToolClass as ToolClass;
          // When UpdateTool returns -1, the descriptor keeps its previous ToolID.
          int theToolID = ToolModel.UpdateTool(theToolClass, true);
          if (theToolID != -1)
          {
            theDescriptor.ToolID = theToolID;
          }
        }
      }

      theDispenseParameter.Tolerance = theForm.Tolerance;
      theDispenseParameter.Strategy = theForm.FillingStrategy;
      theDispenseParameter.IsInside = theForm.IsInside;
      theDispenseParameter.IsRemoveExisting = theForm.IsRemoveExisting;
      theDispenseParameter.IsSmooth = theForm.IsSmooth;

      string theErrorMessage = null;
      AlgoResult theAlgoResult = AlgoResult.Failed;

      GALDELIO.Core.Utility.Profiler.Profiler aTimer = null;
      // The measurement runs from here and the profiler is handed to displayNewObjects on success.
      ProfilingController.Instance.CreateProfilerByName("DispenseTool", out aTimer);
      aTimer.StartMeasurement();

      // Any transaction still open is discarded first, so the deletion and the algorithm share one
      // new transaction.
      if (hasOpenTransaction())
      {
        abortTransaction();
      }
      openTransaction();

      int theNewToolID = -1;
      IList<int> myNewObjIDs = null;
      IList<int> myOldObjIDs = null;

      try
      {
        // Old dispensing objects are deleted inside the transaction, so an abort restores them;
        // their IDs are kept for redrawing.
        if (theDispenseParameter.IsRemoveExisting)
        {
          myOldObjIDs = getObjectsOfGroup(ToolpathGroup.Dispensing);
          if (deleteObjectsOfGroup(myOldObjIDs) == false)
          {
            abortTransaction();

            return;
          }
        }
        // The algorithm sets theNewToolID through ref, and the model's error message is read right
        // after the call.
        theAlgoResult = dispensingAlgo().PerformDispensing(ref theNewToolID, theDispenseParameter, out myNewObjIDs);
        theErrorMessage = (AlgoModel as BaseModel).ErrorMessage;
      }
      catch (Exception ex)
      {
        // An exception is turned into AlgoResult.Exception, so control takes the failure path
        // below.
        theAlgoResult = AlgoResult.Exception;
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERR, TranslationController.tr("Unable to perform dispensing operation.", this), ex);
      }

      // Progress is reset whether the algorithm succeeded or failed.
      UILogicController.Progressable.Reset();

      if (theAlgoResult == GALDELIO.Core.OCC.Common.AlgoResult.Success)
      {
        // Any new objects already shown are erased first, then displayNewObjects draws them with
        // the new tool.
        if (myNewObjIDs != null && myNewObjIDs.Count > 0)
        {
          (UILogicController.DisplayController as DisplayController).EraseObjects(myNewObjIDs);
        }
        displayNewObjects(theNewToolID, aTimer);
        commitTransaction();

        theForm.SavePadParameters(UILogicController.PreferencesController as PreferencesController);
        // Refilling resets the dialog defaults and reloads tools and layers for the next apply.
        initDialog();

        return;
      }

      // An empty model error message is not posted; exceptions were already reported above.
      if (!string.IsNullOrEmpty(theErrorMessage))
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, theErrorMessage);
      }
      abortTransaction();

      // After the abort the deleted objects are back in the document, so they are sorted by type
      // and drawn again.
      if (myOldObjIDs != null)
      {
        Dictionary<int, ObjectType> theObjectLayers;
        Dictionary<ObjectType, IList<int>> theCachedObjects;

        ObjectsUtilities.SortObjectsByType(theDocument, myOldObjIDs, out theObjectLayers, out theCachedObjects);

        (UILogicController.InstanceRP as GALDELIO.CPro2DBase.UI.UILogicController).DisplayObjects(myOldObjIDs, theObjectLayers, theCachedObjects);
      }
    }

    private DispensingAlgo dispensingAlgo()
    {
      // Gives null if AlgoModel is not a DispensingAlgo.
      return AlgoModel as DispensingAlgo;
    }
  }
}

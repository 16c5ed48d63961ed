/*
 * Defines the operation that creates rubout geometry on layers with the rubout technology
 * descriptor. It suggests "Rubout" as the layer name and offers rectangle, circle and line as the
 * creating operations. The base layer-driven create operation calls the overridden getters.
 * FillDropDown adds a first menu entry tagged with every rubout layer id. While the operation is
 * active, four import operations are made unavailable. A flag shared between start and stop makes
 * stop restore them only if start had disabled them.
 */
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Operation which allows to create "rubout" (special geometrics).
  /// </summary>
  class OperationRubout : OperationCreateByLayer
  {
    private const string PredefinedDestLayerName = "Rubout";

    /// <summary>
    /// The construktor.
    /// </summary>
    public OperationRubout()
      : base((int)UIMessages.IdRubout)
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <returns></returns>
    protected override int GetLayerTechDescriptor()
    {
      return LayerModel.TD_RUBOUT;
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <returns></returns>
    protected override string GetPredefinedLayerName()
    {
      return PredefinedDestLayerName;
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <returns></returns>
    protected override string GetPredefinedLayersToolTip()
    {
      return "";
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <param name="theItem"></param>
    public override void FillDropDown(ToolStripDropDownItem theItem)
    {
      base.FillDropDown(theItem);

      // The entry goes in at index 0, so it comes before the entries the base has just filled. Its
      // Tag carries the ids of all rubout layers, looked up when the drop-down is filled.
      ToolStripMenuItem allLayersItem = new ToolStripMenuItem(TranslationController.tr("RUBOUT_ALL_LAYERS_MENU_ITEM_TXT", this));

      IList<int> allRuboutLayers = myLayerModel.GetLayersByTech(GetLayerTechDescriptor());
      allLayersItem.Tag = allRuboutLayers;

      theItem.DropDownItems.Insert(0, allLayersItem);
    }


    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <returns></returns>
    protected override string getLayerContainerName()
    {
      return TranslationController.tr("RUBOUT_ALL_LAYERS_CONTAINER_TXT", this);
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <returns></returns>
    protected override IList<int> GetCreateOperations()
    {
      // A new list is built on each call, so a caller that changes it does not affect later calls.
      return new List<int>(new int[] { (int)UIMessages.IdRectangle, 
          (int)UIMessages.IdCircle, (int)UIMessages.IdLine
        });
    }

    /// <summary>
    /// Set only when start has disabled the import operations. Stop checks it, so availability is
    /// restored only after it was actually taken away.
    /// </summary>
    bool myStateChanged;

    protected override void startOperation()
    {
      base.startOperation();
      // The base start may leave the operation inactive. In that case nothing is locked and the
      // flag stays false.
      if (State == Core.IContracts.OperationState.Active)
      {
        OperationTracker tracker = UILogicController.OperationTracker;
        tracker.SetAvailabilityOfOperation(false, (int)UIMessages.IdImportImageSelAll);
        tracker.SetAvailabilityOfOperation(false, (int)UIMessages.IdImportLayerSelFirst);
        tracker.SetAvailabilityOfOperation(false, (int)UIMessages.IdImportLayerSelLast);
        tracker.SetAvailabilityOfOperation(false, (int)UIMessages.IdImportImageAssign);

        myStateChanged = true;
      }
    }

    protected override void stopOperation()
    {
      base.stopOperation();
      if (myStateChanged)
      {
        OperationTracker tracker = UILogicController.OperationTracker;
        tracker.SetAvailabilityOfOperation(true, (int)UIMessages.IdImportImageSelAll);
        tracker.SetAvailabilityOfOperation(true, (int)UIMessages.IdImportLayerSelFirst);
        tracker.SetAvailabilityOfOperation(true, (int)UIMessages.IdImportLayerSelLast);
        tracker.SetAvailabilityOfOperation(true, (int)UIMessages.IdImportImageAssign);

        // Cleared so that a repeated stop does not re-enable the operations again.
        myStateChanged = false;
      }
    }
  }
}

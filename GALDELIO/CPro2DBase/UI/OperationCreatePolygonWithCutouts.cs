/*
 * Cuts inner shapes out of outer shapes through the model, taking the shape IDs and the
 * keep-cutouts flag from its own form. If the cut succeeds but removes any outer shape, the user
 * is asked whether to proceed; declining makes the operation report failure.
 */
namespace GALDELIO.CPro2DBase.UI
{
  using System.Collections.Generic;
  using System.Windows.Forms;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;
  using GALDELIO.Core.Utility;

  /// <summary>
  /// Class to create a polygon with cutouts.
  /// </summary>
  internal class OperationCreatePolygonWithCutouts : OperationBooleanBase
  {
      public OperationCreatePolygonWithCutouts()
        : base((int)OperationID2DBase.CreatePolygonWithCutouts)
      {
        // createObject casts OperationView back to this form type, so assigning another view here
        // would leave that cast null.
        OperationView = new FormCreatePolygonWithCutouts();
        myOperationName = TranslationController.tr("OPERATION_NAME", this);
      }

    protected override bool createObject(out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs)
    {
      string temp1;
      string temp2;
      bool result = false;
      var form = this.OperationView as FormCreatePolygonWithCutouts;
      // CutObjects fills all four ID lists, and its return value says whether the cut succeeded.
      result = this.myModel.CutObjects(
        form.OuterShapes,
        form.InnerShapes,
        form.KeepCutouts,
        out theCreatedIDs,
        out theModifiedIDs,
        out theRemovedIDs,
        out theBadIDs);

      if (result)
      {
        bool wasRemoved = false;
        // Stops at the first outer ID found among the removed IDs; with outer {5, 7} and removed
        // {7}, the prompt is shown.
        foreach (int id in form.OuterShapes)
        {
          if (theRemovedIDs.Contains(id))
          {
            wasRemoved = true;
            break;
          }
        }

        // An outer shape was removed, so ask the user whether to go on
        if (wasRemoved)
        {
          // The button labels are also passed into the message text, so the message can name them.
          temp1 = TranslationController.tr("BTN_PROCEED", this);
          temp2 = TranslationController.tr("BTN_CLOSE");
          DialogResult answer = CProMessageBox.ShowDialog(
            TranslationController.tr("FRM_WARNING", UILogicController.MessageController),
            TranslationController.format("MSG_PROCEED_WITH_CUT", this, new object[] { temp1, temp2 }),
            temp1,
            temp2,
            MessageBoxIcon.Exclamation);
          // Any answer other than OK turns the result false, but the ID lists still hold what
          // CutObjects returned.
          if (answer != DialogResult.OK)
          {
            result = false;
          }
        }
      }

      return result;
    }
  }
}

/*
 * Creates polygons with cutouts by handing the form's outer shapes, inner shapes and keep-cutouts
 * flag to the model's CutObjects. If the cut succeeded and removes any of the outer source shapes,
 * a warning dialog asks the user whether to proceed. Declining turns the result into false, while
 * the id lists the model produced are still returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    class OperationCreatePolygonWithCutouts : OperationBooleanBase
    {
        public OperationCreatePolygonWithCutouts()
            : base(1014)
        {
            OperationView = new FormCreatePolygonWithCutouts();
            // Gives the operation a translated display name.
            myOperationName = TranslationController.tr("OPERATION_NAME", this);
        }

        protected override bool createObject(out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs)
        {
            FormCreatePolygonWithCutouts aView = OperationView as FormCreatePolygonWithCutouts;

            bool result = myModel.CutObjects(aView.OuterShapes, aView.InnerShapes, aView.KeepCutouts,
                out theCreatedIDs, out theModifiedIDs, out theRemovedIDs, out theBadIDs);

            if (result)
            {
                bool sourceRemoved = false;
                // The scan stops at the first outer shape that appears in the removed list,
                // because one match is enough to trigger the warning.
                foreach (int objectID in aView.OuterShapes)
                {
                    if (theRemovedIDs.Contains(objectID))
                    {
                        sourceRemoved = true;
                        break;
                    }
                }

                if (sourceRemoved)
                {
                    String buttonOk = TranslationController.tr("BTN_PROCEED", this);
                    String buttonCancel = TranslationController.tr("BTN_CLOSE");                        

                    // The warning text is formatted with both button labels, so it names the same
                    // buttons the dialog shows.
                    DialogResult messageBoxResult = CProMessageBox.ShowDialog(
                        TranslationController.tr("FRM_WARNING", UILogicController.MessageController),
                        String.Format(TranslationController.tr("MSG_PROCEED_WITH_CUT", this), buttonOk, buttonCancel),
                        buttonOk, buttonCancel, MessageBoxIcon.Exclamation);

                    // Any answer other than OK, including closing the dialog, makes the operation
                    // report failure.
                    if (messageBoxResult != DialogResult.OK)
                    {
                        result = false;   
                    }
                }
            }

            return result;
        }
    }

}

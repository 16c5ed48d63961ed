/*
 * Builds copper pouring by cutting the outer shapes chosen in FormCreateCopperPouring with its
 * inner shapes at the form's offset, through the model's CutObjectsWithOffset. If the cut succeeds
 * and removes any of the chosen outer shapes, the user must confirm in a warning dialog. A failed
 * cut or a declined dialog makes createObject return false.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.OCC;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
    internal class OperationCreateCopperPouring : OperationBooleanBase
    {
        public OperationCreateCopperPouring()
            : base(OperationID.COPPER_POURING)
        {
            OperationView = new FormCreateCopperPouring();
            myOperationName = TranslationController.tr("OPERATION_NAME", this);
        }

        protected override bool createObject(
            out IList<int> theCreatedIDs,
            out IList<int> theModifiedIDs,
            out IList<int> theRemovedIDs,
            out IList<int> theBadIDs)
        {
            var aFormCreateCopperPouring = OperationView as FormCreateCopperPouring;

            // The model fills all four ID lists; they keep the model's values even if the user
            // later declines.
            bool aCutSucceeded = myModel.CutObjectsWithOffset(
                aFormCreateCopperPouring.OuterShapes,
                aFormCreateCopperPouring.InnerShapes,
                aFormCreateCopperPouring.Offset,
                out theCreatedIDs,
                out theModifiedIDs,
                out theRemovedIDs,
                out theBadIDs);

            if (aCutSucceeded)
            {
                // write warning that operation will do some changes to selected objects
                // operation may fail when there are some conflicting trouble lines, but we have no control about that
                bool aCutOnObject = false;

                // Stops at the first outer shape found among the removed IDs; one is enough to
                // require confirmation.
                foreach (int aOuterShape in aFormCreateCopperPouring.OuterShapes)
                {
                    if (theRemovedIDs.Contains(aOuterShape))
                    {
                        aCutOnObject = true;
                        break;
                    }
                }

                if (aCutOnObject)
                {
                    string anOK = TranslationController.tr("BTN_PROCEED", this);
                    string aCancel = TranslationController.tr("BTN_CLOSE");

                    // The button labels are also formatted into the message text so it can name
                    // both choices.
                    DialogResult aResult = CProMessageBox.ShowDialog(TranslationController.tr("FRM_WARNING", UILogicController.MessageController),
                        string.Format(TranslationController.tr("MSG_PROCEED_WITH_CUT", this), anOK, aCancel),
                        anOK, aCancel, MessageBoxIcon.Warning);

                    // Any result other than OK, such as closing the dialog, counts as declining.
                    if (aResult != DialogResult.OK)
                    {
                        aCutSucceeded = false;
                    }
                }

            }

            return aCutSucceeded;
        }

        protected void OnPointClick(object sender, ClickEventArgs args)
        {
        }
    }
}

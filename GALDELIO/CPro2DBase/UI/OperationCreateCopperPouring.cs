/*
 * Creates copper pouring from shapes and an offset chosen in a form, by cutting the selected outer
 * shapes with the inner shapes. The model performs the cut and fills the created, modified,
 * removed and bad ID lists. If any selected outer shape appears among the removed IDs, the user is
 * asked to confirm, and any answer other than OK makes the operation report failure.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    internal class OperationCreateCopperPouring : OperationBooleanBase
    {
        public OperationCreateCopperPouring()
            : base((int)OperationID2DBase.CreateCopperPouring)
        {
            // createObject casts OperationView back to this form type to read the outer shapes,
            // inner shapes and offset.
            OperationView = new FormCreateCopperPouring();
            myOperationName = TranslationController.tr("OPERATION_NAME", this);
        }

        protected override bool createObject(out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs)
        {
            FormCreateCopperPouring formCreateCopperPouring = OperationView as FormCreateCopperPouring;
            bool isCut = myModel.CutObjectsWithOffset(formCreateCopperPouring.OuterShapes, formCreateCopperPouring.InnerShapes, formCreateCopperPouring.Offset, out theCreatedIDs, out theModifiedIDs, out theRemovedIDs, out theBadIDs);
            if (isCut)
            {
                bool removesSelectedShape = false;
                // The scan stops at the first outer shape found among the removed IDs; for
                // example, outer {4, 7} with removed {7} sets the flag.
                foreach (int item in formCreateCopperPouring.OuterShapes)
                {
                    if (theRemovedIDs.Contains(item))
                    {
                        removesSelectedShape = true;
                        break;
                    }
                }
                if (removesSelectedShape)
                {
                    string text = TranslationController.tr("CutFailedDeepScratch", this);
                    string intersectionFailedText = TranslationController.tr("IntersectionFailed");
                    DialogResult dialogResult = CProMessageBox.ShowDialog(TranslationController.tr("", UILogicController.MessageController), TranslationController.format("PaddingFailedTryOffset", this, new object[] { text, intersectionFailedText }), text, intersectionFailedText, MessageBoxIcon.Exclamation);
                    // The ID lists keep what the cut reported; only the returned result changes.
                    if (dialogResult != DialogResult.OK)
                    {
                        isCut = false;
                    }
                }
            }
            return isCut;
        }

        protected void OnPointClick(object sender, ClickEventArgs args)
        {

        }
    }
}

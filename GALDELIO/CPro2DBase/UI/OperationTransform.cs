using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public class OperationTransform : GALDELIO.Core.UI.OperationTransform
    {
        /// <summary>
        /// Metode hardcodes the values in the lineedit field - controlled by the type of the controller
        /// </summary>
        protected override void refillDialogByDefaultValues()
        {
            //handle transform
            FormTransform dlg = OperationView as FormTransform;
            dlg.TransRelYEdt = 0.0;
            dlg.TransRelXEdt = 0.0;
            dlg.RotationAngle = 0.0;
            // Scale is given as a percentage, so 100 leaves the size unchanged.
            dlg.ScaleFactor  = 100;
            // The fields are set before the base call, so the base implementation sees these
            // values when it runs.
            base.refillDialogByDefaultValues();
        }

        /// <summary>
        /// Metode specifies the tab that is shown by depending on the processing entities like surface or models
        /// </summary>
        /// <returns>Enum which specifies shown tabs for transform operation</returns>
        protected override GALDELIO.Core.UI.TypeOfTransformDialog defineDialogTypeBySelectedObjs()
        {
            TypeOfTransformDialog trsnDialogType = TypeOfTransformDialog.OnlyFor2DObjects;

            IList<int> all = UILogicController.SelectionController.Selected();
            IList<int> threeDObjects = get3DSelectedOnly(false);
            // Selected IDs not in the 3D subset are treated as flat items, so one flat item in a
            // mixed selection is enough to pick the Surface page.
            IEnumerable<int> twoDObjects = all.Except(threeDObjects);

            // Flat items take precedence over solids; the BoundingBox page is used only when the
            // selection holds solid items alone.
            if (twoDObjects != null && twoDObjects.Count() > 0)
            {
                trsnDialogType = TypeOfTransformDialog.OnlyFor2DObjects;
            }
            else if (threeDObjects != null && threeDObjects.Count() > 0)
            {
                trsnDialogType = TypeOfTransformDialog.OnlyFor3DObjects;
            }
            else if ((OperationView as FormTransform) != null)
            {
                trsnDialogType = (OperationView as FormTransform).TypeOfVisibleTabs;
            }
            return trsnDialogType;
        }

        /// <summary>
        /// redisplay view by transform
        /// </summary>
        /// <param name="theSelectedObjects">Current selected objects</param>
        protected override void redisplay3DObjects(IList<int> theSelectedObjects)
        {
            // in case of 2D, the  DlgTransform.Hide is called to enable the correct view update after cancel
            // the InteractiveContext::Redisplay method is called be this event when transform is finished
            raiseObjectsModifiedEvent(this, new ObjectModifiedEventArgs(ViewType.View3D, ObjectModifiedEventArgs.ViewUpdateType.Redisplay, theSelectedObjects));
        }

        protected override void getCenterOfProcessingVolume(out double x, out double y, out double z)
        {
            // The origin is always reported as the centre of the work area, regardless of what is
            // selected.
            x = 0.0;
            y = 0.0;
            z = 0.0;
        }

        /// <summary>
        /// Defines customized selection filter
        /// </summary>
        private class CustomSelectionFilter : FilterObjectType
        {
            public override IDocument Document
            {
                get
                {
                    return base.Document;
                }
                set
                {
                    base.Document = value;
                    // The B-Rep model must follow the document, because IsOk queries object types
                    // through it.
                    myBRepModel.Document = value as OccDocument;
                }
            }

            public override bool IsOk(int theObjectId)
            {
                bool retVal = base.IsOk(theObjectId);
                if (!retVal)
                {
                    return false;
                }
                // Objects that are not Dip pass once the base filter accepts them; Dip objects are
                // rejected only when they are vertices.
                if (ObjectType.Dip != myBRepModel.Document.GetObjectType(theObjectId))
                {
                    return true;
                }

                return BRepType.Vertex != myBRepModel.GetType(theObjectId);
            }

            private BRepModel myBRepModel = new BRepModel(null);
        }
    }
}

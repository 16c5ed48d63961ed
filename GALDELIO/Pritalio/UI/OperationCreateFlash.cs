/*
 * Places a flash, a single aperture-shaped object at a point clicked in the view, using
 * FormCreateFlash. The operation aborts with an error message when the model finds no apertures
 * for myApertureFilter. Each click stores its coordinates in the form's CenterPoint and ends
 * object creation. createObject builds the flash on the given layer at CenterPoint with the
 * selected aperture, or returns InvalidID when no aperture is selected.
 */
using GALDELIO.Core.IContracts;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.OCC;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    internal class OperationCreateFlash : OperationGeomBase
    {
        public OperationCreateFlash(int theOperationId)
            : base(theOperationId)
        {
            OperationView = new FormCreateFlash();
        }

        protected override void startOperation()
        {
            IList<ApertureListDescriptorObject> aCollectedApertures = myModel.GetApertures(myApertureFilter);

            // An empty aperture list aborts before the base start runs.
            if (aCollectedApertures.Count <= 0)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
                                                                    TranslationController.tr("MSG_FLASH_NO_APERTURES", this));
                Abort();
                return;
            }

            base.startOperation();
        }

        protected override int createObject(int theLayerID)
        {
            var aFormCreateFlash = OperationView as FormCreateFlash;
            var aAperture = aFormCreateFlash.SelectedAperture as ApertureListDescriptorObject;

            // No selected aperture, or one of another descriptor type, creates nothing.
            if (aAperture == null)
                return BaseModel.InvalidID;

            return myModel.CreateFlash(theLayerID, aFormCreateFlash.CenterPoint.X, aFormCreateFlash.CenterPoint.Y, aAperture.ID);
        }

        protected override void OnPointClick(object sender, ClickEventArgs args)
        {
            var aFormCreateFlash = OperationView as FormCreateFlash;

            // Click coordinates are written into the form's CenterPoint, which createObject reads.
            aFormCreateFlash.CenterPoint.X = args.X;
            aFormCreateFlash.CenterPoint.Y = args.Y;

            endObjectCreation();
        }

        protected override string getObjectName()
        {
            // Returns the fixed name "Flash" as this operation's object name.
            return "Flash";
        }

    }
}

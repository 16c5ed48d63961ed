/*
 * Lets the user place a flash interactively. startOperation goes ahead only if the model has at
 * least one aperture that passes myApertureFilter; otherwise it posts an error and aborts. Each
 * point click stores the clicked X/Y in the form's CenterPoint and ends object creation.
 * createObject then reads that point and the form's aperture ID to create the flash on the given
 * layer.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Allows to create a new flash object interactively by specifying position and
    /// a valid aperture.
    /// </summary> 
    internal class OperationCreateFlash : OperationGeomBase

    {
        public OperationCreateFlash(int theOperationID)
            : base(theOperationID)
        {
            OperationView = new FormCreateFlash();
        }

        #region ----------  operation control methods  ----------
        protected override void startOperation()
        {
            if (myModel.GetApertures(myApertureFilter).Count > 0)
                base.startOperation();
            else
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("NO_VAILD_APERTURE_FOUND", this));
                this.Abort();
            }
        }
        #endregion

        protected override int createObject(int theLayerID)
        {

            int objectID = -1;
            // get current value
            FormCreateFlash form = OperationView as FormCreateFlash;
            int apID = form.ApertureID;
            // When ApertureID is -1, the model is not called and -1 is returned.
            if (apID != -1)

                objectID = myModel.CreateFlash(theLayerID, form.CenterPoint.X, form.CenterPoint.Y, apID);

            return (objectID);
        }

        protected override void onPointClick(object sender, ClickEventArgs args)
        {
            // get current value
            FormCreateFlash form = OperationView as FormCreateFlash;

            // update view
            form.CenterPoint.SetCoords(args.X, args.Y);

            // CenterPoint must be updated before this call, because createObject reads it.
            endObjectCreation();
        }

        protected override string getObjectName(int theObjectID)
        {
            return ("AP_TYPE_FLASH");
        }
    }
}

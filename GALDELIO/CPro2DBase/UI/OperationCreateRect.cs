/*
 * Drives interactive creation of a rectangle from two corner points. The first click sets the
 * start corner, mouse movement drags the end corner, and a second click fixes the end corner and
 * finishes creation. Each point edit in the form redraws one temporary rectangle primitive as a
 * preview. createObject then asks the model for the real rectangle built from the form's two
 * points.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.CPro2DBase.UI
{
    class OperationCreateRect : OperationGeomBase
    {
        public OperationCreateRect()
            : base((int)OperationID2DBase.CreateRectangle)
        {
            this.OperationView = new FormCreateRectangle();
        }

        protected override void  installEventsHandlers()
        {
            base.installEventsHandlers();
            // The handlers are attached through the base form type, so a view that is not a
            // FormCreateGeomBase gets no point-change handlers at all.
            FormCreateGeomBase theForm = OperationView as FormCreateGeomBase;
            if (theForm != null)
            {
                theForm.StartPointModified += new EventHandler(onStartPointModified);
                theForm.EndPointModified += new EventHandler(onEndPointModified);
            }
        }

        protected override int createObject(Int32 theLayerID)
        {
            FormCreateRectangle theForm = OperationView as FormCreateRectangle;
            // The corners are passed as start X, start Y, end X, end Y. A returned ID of -1 means
            // no rectangle was created, and in that case the anchor is left where it was.
            Int32 theID = myModel.CreateRectangle(theLayerID, theForm.StartPoint.X, theForm.StartPoint.Y, theForm.EndPoint.X, theForm.EndPoint.Y);
            if (theID != -1)
                this.setAnchorPoint(theForm.EndPoint); // this has to be set at the end !!!
            return theID;
        }

        protected override void startObjectCreation()
        {
            // The temporary primitive's ID is added to the list before the base call.
            // updatePreview always draws list slot 0, so this must run before any preview update.
            int myTempObjID = OperationUtilities.GetView2D().DisplayerPrimitives.CreateTemporary(PrimitiveType.Rectangle);
            myTempObjList.Add(myTempObjID);
            base.startObjectCreation();
        }

        protected override void onPointClick(object sender, ClickEventArgs args)
        {
            FormCreateRectangle theForm = OperationView as FormCreateRectangle;
            // myFirstClick is cleared only in onStartPointModified, so reaching the else branch
            // depends on that handler having run after the start corner was set.
            if (myFirstClick)
                theForm.StartPoint.SetCoords(args.X, args.Y);
            else
            {
                theForm.EndPoint.SetCoords(args.X, args.Y);
                endObjectCreation();
            }
        }

        protected override void onPointMoved(object sender, ClickEventArgs args)
        {
            if (!myFirstClick)
            {
                FormCreateRectangle theForm = OperationView as FormCreateRectangle;
                theForm.EndPoint.SetCoords(args.X, args.Y);
            }
        }

        private void onStartPointModified(object sender, EventArgs e)
        {
            if (myFirstClick)
            {
                myFirstClick = false;
            }
            FormCreateRectangle theForm = OperationView as FormCreateRectangle;
            // While drawing, the anchor follows the start corner; createObject moves it to the end
            // corner once the object exists.
            setAnchorPoint(theForm.StartPoint);
            updatePreview();
        }

        private void onEndPointModified(object sender, EventArgs e)
        {
            updatePreview();
        }

        private void updatePreview()
        {
            FormCreateRectangle theForm = OperationView as FormCreateRectangle;

            // The corners are packed in the same order CreateRectangle takes them: for example,
            // start (0,0) and end (10,5) give [0, 0, 10, 5].
            List<Double> myPrimitiveData = new List<Double>(4);
            myPrimitiveData.Add(theForm.StartPoint.X);
            myPrimitiveData.Add(theForm.StartPoint.Y);
            myPrimitiveData.Add(theForm.EndPoint.X);
            myPrimitiveData.Add(theForm.EndPoint.Y);

            ViewController theView2D = OperationUtilities.GetView2D();
            theView2D.DisplayerPrimitives.DisplayTemporary(myTempObjList[0], myPrimitiveData, this.BuildColor, this.LineWidth);
            theView2D.DisplayerPrimitives.UpdateTemporaryContext();
        }

        protected override String getObjectName(Int32 theObjectID)
        {
            // The same label is returned for every object ID.
            return "Add Geometry Rectangle";
        }
    }
}

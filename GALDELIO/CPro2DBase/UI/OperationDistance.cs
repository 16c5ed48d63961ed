/*
 * Measures the distance between two arcs, circles or ellipses of the current document and shows
 * the result in the 2D view. The dialog lists every arc, circle and ellipse. The two object ids
 * come from the view selection or from the dialog, and each change runs processSelected, which
 * asks MeasurementModel for the center distance, the minimum distance and the end points of both.
 * The values go to the dialog fields, and the end points go to two temporary polylines: red for
 * the center line, yellow-green for the minimum distance. resumeOperation creates these
 * temporaries before anything is drawn, suspendOperation removes them, and -1 marks an unset
 * object or temporary id throughout.
 */
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System;
using System.Collections.Generic;
using System.Drawing;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
    internal sealed partial class OperationDistance : OperationController
    {
        /// <summary>
        /// Computes the distances; OnDocumentSet replaces its document whenever the application
        /// document changes.
        /// </summary>
        private MeasurementModel myAlgo;
        /// <summary>
        /// Ids of the two measured objects; -1 means not chosen yet, and a measurement runs only
        /// when both are set.
        /// </summary>
        private int myFirstObjId;
        private int mySecondObjId;
        /// <summary>
        /// Ids of the temporary polylines for the minimum-distance and center lines; -1 means not
        /// created, which resumeOperation checks before creating them.
        /// </summary>
        private int myCurrentMinDistId;
        private int myCurrentCenterId;

        public OperationDistance()
            : base((int)OperationID2DBase.Distance)
        {
            OperationView = new FormDistance();
            (OperationView as FormDistance).ObjectsChanged += new EventHandler(onDialogObjectModified);
            myCurrentMinDistId = -1;
            myCurrentCenterId = -1;
            myFirstObjId = -1;
            mySecondObjId = -1;
            // Built with the document current at construction; OnDocumentSet keeps it in step
            // afterwards.
            myAlgo = new MeasurementModel(UILogicController.Document as OccDocument);
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument document = null;
            // Without event data the model is given a null document; a document that is not an
            // OccDocument also ends up null through the as cast.
            if (args != null)
            {
                document = args.Document as OccDocument;
            }

            myAlgo.Document = document;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            // Clearing the temporary ids lets resumeOperation create a fresh pair of polylines,
            // and clearing the object ids lets fillInitObjects and the selection choose anew.
            myCurrentMinDistId = -1;
            myCurrentCenterId = -1;
            myFirstObjId = -1;
            mySecondObjId = -1;

            // The dialog is shown only after the lines exist and the objects are filled in.
            resumeOperation();

            ((FormDistance)OperationView).ShowView(UILogicController.MainFrame);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
            // Temporaries are removed first, while their ids are still valid; the object ids are
            // cleared afterwards so the next start begins with no choice.
            suspendOperation();
            myCurrentMinDistId = -1;
            myCurrentCenterId = -1;
            myFirstObjId = -1;
            mySecondObjId = -1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
            ViewController view = OperationUtilities.GetView2D();
            if (view != null)
            {
                // Both ids must be -1, so a second resume without a suspend does not create an
                // extra pair.
                if (myCurrentCenterId == -1 && myCurrentMinDistId == -1)
                {
                    myCurrentCenterId = view.DisplayerPrimitives.CreateTemporary(PrimitiveType.Polyline);
                    myCurrentMinDistId = view.DisplayerPrimitives.CreateTemporary(PrimitiveType.Polyline);
                }
            }
            // fillInitObjects preselects the first two listed objects before SelectionChanged
            // runs, so a current view selection overrides that default.
            fillInitObjects();
            SelectionChanged();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
            ViewController view = OperationUtilities.GetView2D();
            if (view != null)
            {
                // Removes the two temporary lines only when at least one was created, and sets the
                // ids back to -1 so that resumeOperation creates them anew.
                if (myCurrentCenterId != -1 || myCurrentMinDistId != -1)
                {
                    view.DisplayerPrimitives.RemoveTemporary(myCurrentCenterId);
                    view.DisplayerPrimitives.RemoveTemporary(myCurrentMinDistId);
                    myCurrentCenterId = -1;
                    myCurrentMinDistId = -1;
                    view.DisplayerPrimitives.UpdateTemporaryContext();
                }
                view.UpdateView();
            }

            processSelected(null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onDialogObjectModified(object sender, EventArgs e)
        {
            // Only the object in the active slot is passed, as a one-item list, so processSelected
            // treats it like a single pick and moves the active slot to the other object.
            IList<int> list = new List<int>();
            FormDistance operationView = OperationView as FormDistance;
            if (operationView.IsFirstObjectSelected)
            {
                list.Add(((BaseDescriptorObject)operationView.FirstObject).ID);
            }
            else
            {
                list.Add(((BaseDescriptorObject)operationView.SecondObject).ID);
            }
            processSelected(list);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SelectionChanged()
        {
            // An empty selection clears the lines and the shown distances.
            processSelected(UILogicController.SelectionController.Selected());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void processSelected(IList<int> selectedObjs)
        {
            FormDistance operationView = OperationView as FormDistance;
            IDocument document = UILogicController.Document;
            // A null list, document or model skips all work, including the final context update.
            if (document != null && myAlgo != null && selectedObjs != null)
            {
                ViewController view2D = OperationUtilities.GetView2D();
                int count = selectedObjs.Count;
                if (count > 0 && view2D != null)
                {
                    // With nothing chosen yet, or with two or more objects selected, the first two
                    // selected ids fill the slots and any further ids are ignored; a selection of
                    // [5, 9] sets first 5 and second 9.
                    if ((myFirstObjId == -1 && mySecondObjId == -1) || count > 1)
                    {
                        myFirstObjId = selectedObjs[0];
                        BaseDescriptorObject firstObject = new BaseDescriptorObject(myFirstObjId, document.GetObjectName(myFirstObjId));
                        operationView.FirstObject = firstObject;
                        if (count > 1)
                        {
                            mySecondObjId = selectedObjs[1];
                            BaseDescriptorObject secondObject = new BaseDescriptorObject(mySecondObjId, document.GetObjectName(mySecondObjId));
                            operationView.SecondObject = secondObject;
                        }
                    }
                    // A single pick goes to the slot the dialog marks active and then makes the
                    // other slot active. With first 5, second 9 and the first slot active, picking
                    // 7 gives first 7 and second 9, and the next pick replaces 9. On the very
                    // first pick, both this block and the one above set the first id.
                    if (count == 1)
                    {
                        int pickedId = selectedObjs[0];
                        BaseDescriptorObject pickedObject = new BaseDescriptorObject(pickedId, document.GetObjectName(pickedId));
                        if (operationView.IsFirstObjectSelected)
                        {
                            myFirstObjId = pickedId;
                            operationView.FirstObject = pickedObject;
                            operationView.IsSecondObjectSelected = true;
                        }
                        else
                        {
                            mySecondObjId = pickedId;
                            operationView.SecondObject = pickedObject;
                            operationView.IsFirstObjectSelected = true;
                        }
                    }

                    // Distances are computed only when both ids are set; otherwise the lines are
                    // erased and both values are shown as zero.
                    if (myFirstObjId != -1 && mySecondObjId != -1)
                    {
                        IMessageController messageController = UILogicController.MessageController;
                        try
                        {
                            double centerDist = 0.0;
                            double minDist = 0.0;
                            // Each line is two end points that ComputeDistance fills in place, so
                            // the arrays and their points are allocated beforehand.
                            Point2D[] centerLine = new Point2D[2]
                            {
                                new Point2D(),
                                new Point2D()
                            };
                            Point2D[] minDistanceLine = new Point2D[2]
                            {
                                new Point2D(),
                                new Point2D()
                            };
                            // On failure the model's error message is reported and the method
                            // returns before the dialog, the lines and the temporary context are
                            // updated, so the previous values stay visible.
                            if (!myAlgo.ComputeDistance(myFirstObjId, mySecondObjId, out centerDist, out minDist, centerLine, minDistanceLine))
                            {
                                messageController.AddMessage(MSG_TYPE.MSG_ERROR, myAlgo.ErrorMessage);
                                return;
                            }
                            operationView.CenterDistance = centerDist;
                            DisplayEdge(centerLine, Color.Red, myCurrentCenterId);
                            operationView.MinDistance = minDist;
                            DisplayEdge(minDistanceLine, Color.YellowGreen, myCurrentMinDistId);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the computation or the drawing are reported as a
                            // message instead of reaching the caller.
                            messageController.AddMessage(MSG_TYPE.MSG_EXCEPTION, TranslationController.tr("Distance measurement failed.", this), ex);
                        }
                    }
                    else
                    {
                        view2D.DisplayerPrimitives.EraseTemporary(myCurrentCenterId);
                        view2D.DisplayerPrimitives.EraseTemporary(myCurrentMinDistId);
                        operationView.CenterDistance = 0.0;
                        operationView.MinDistance = 0.0;
                    }
                }
                else
                {
                    // This branch is reached for an empty selection or a missing 2D view; only the
                    // empty case with a view present clears the lines and distances.
                    if (count < 1 && view2D != null)
                    {
                        view2D.DisplayerPrimitives.EraseTemporary(myCurrentCenterId);
                        view2D.DisplayerPrimitives.EraseTemporary(myCurrentMinDistId);
                        operationView.CenterDistance = 0.0;
                        operationView.MinDistance = 0.0;
                    }
                }

                if (view2D != null)
                {
                    // Applies the erase or display calls made above to the view's temporary
                    // context.
                    view2D.DisplayerPrimitives.UpdateTemporaryContext();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void fillInitObjects()
        {
            FormDistance formDistance = OperationView as FormDistance;
            IList<BaseDescriptorObject> list = new List<BaseDescriptorObject>();
            IDocument document = UILogicController.Document;
            // Arcs, then circles, then ellipses are listed in that order, so the default pair is
            // the first two of that sequence; with one object only the first id is set.
            foreach (int item in document.GetObjects(ObjectType.SOAP_ARC))
            {
                list.Add(new BaseDescriptorObject(item, document.GetObjectName(item)));
            }

            foreach (int circleId in document.GetObjects(ObjectType.SOAP_CIRCLE))
            {
                list.Add(new BaseDescriptorObject(circleId, document.GetObjectName(circleId)));
            }

            foreach (int ellipseId in document.GetObjects(ObjectType.SOAP_ELLIPSE))
            {
                list.Add(new BaseDescriptorObject(ellipseId, document.GetObjectName(ellipseId)));
            }

            if (list.Count > 0)
            {
                myFirstObjId = list[0].ID;
                if (list.Count > 1)
                {
                    mySecondObjId = list[1].ID;
                }
            }
            // The list is handed to the dialog's collections as an object array.
            formDistance.InitObjectCollections(asArray(list));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] asArray(IList<BaseDescriptorObject> list)
        {
            BaseDescriptorObject[] descriptors;
            // A null list yields an empty array instead of null.
            if (list != null)
            {
                descriptors = new BaseDescriptorObject[list.Count];
                list.CopyTo(descriptors, 0);
            }
            else
            {
                descriptors = new BaseDescriptorObject[0];
            }
            return descriptors;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DisplayEdge(Point2D[] thePnt, Color theColor, int theTmpObjID)
        {
            ViewController view = OperationUtilities.GetView2D();
            if (view != null)
            {
                // Flattens the two points into x0, y0, x1, y1; for (0, 0) and (3, 4) this gives
                // [0, 0, 3, 4]. Only the first two entries of thePnt are read.
                IList<double> list = new List<double>(4)
                {
                    thePnt[0].X,
                    thePnt[0].Y,
                    thePnt[1].X,
                    thePnt[1].Y
                };
                // Draws into the temporary created in resumeOperation, identified by theTmpObjID,
                // with the given colour.
                view.DisplayerPrimitives.DisplayTemporary(theTmpObjID, list, theColor);
            }
        }

        /// <summary>
        /// Empty: the results go only to the dialog fields and to temporary lines, which
        /// suspendOperation removes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void commitOperation()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void abortOperation()
        {
        }
    }
}

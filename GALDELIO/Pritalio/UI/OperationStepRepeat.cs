/*
 * Step-and-repeat copies the selected composed objects, flashes and polylines into a grid of
 * CountX by CountY copies spaced StepX and StepY apart, optionally combining them first into one
 * flash with a new aperture. While the operation is active, each selection change redraws a
 * temporary rectangle around the selection's bounding box in the 2D view and loads the box width
 * and height into the form as step values. Apply checks the input, works inside one transaction,
 * and then reports the created IDs through a message and events. Suspending or stopping erases the
 * rectangle.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// 外形重复的操作
    /// </summary>
    internal class OperationStepRepeat : OperationCombineToFlash, IObjectsModifier
    {
        /// <summary>
        /// onViewApply rejects a step whose absolute value is below this, but only along an axis
        /// with more than one copy.
        /// </summary>
        private const double MinDistValue = 0.0001;

        /// <summary>
        /// Supplies the bounding boxes and performs the multiplication. OnDocumentSet keeps its
        /// document in step with the application's document.
        /// </summary>
        private readonly TransformModel myTransformModel;
        /// <summary>
        /// Key of the temporary rectangle in the 2D view. It is int.MaxValue until the first
        /// rectangle is drawn, and each erase uses the key last returned by DisplayPrimitive.
        /// </summary>
        private int myRecTmpKey;
        
        private Color mySelectedFrameColor;

        /// <summary>
        /// IDs created by the current apply, grouped by type. onViewApply clears it, fills it, and
        /// then gathers it into the success message and the new-objects event; getSuccessfulMessage
        /// reads it too.
        /// </summary>
        private IDictionary<ObjectType, IList<int>> myCreatedIDs;
        
        /// <summary>
        /// The order of this array sets the order in which filterSelected concatenates the selected
        /// IDs.
        /// </summary>
        private readonly ObjectType[] myTypes;

        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        public OperationStepRepeat()
            : base(1035)
        {
            mySelectedFrameColor = Color.LightGreen;

            // 只要这里面指定的一种类型的对象被选中了，就可以启用本操作的按钮
            myTypes = new ObjectType[] { ObjectType.COMPOSED_OBJS, ObjectType.FLASH, ObjectType.POLYLINE };

            OperationView = new FormStepRepeat();

            var occDocument = UILogicController.Document as OccDocument;
            myTransformModel = new TransformModel(occDocument);
            myCreatedIDs = new Dictionary<ObjectType, IList<int>>();

            UILogicController.Instance.DocumentSet += OnDocumentSet;

            myRecTmpKey = int.MaxValue;
        }

        /// <summary>
        /// A null args, or a document that is not an OccDocument, leaves the transform model with a
        /// null document.
        /// </summary>
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument newDocument = null;
            if (args != null)
            {
                newDocument = args.Document as OccDocument;
            }
            myTransformModel.Document = newDocument;
        }

        /// <summary>
        /// The aperture lists and the defaults are loaded before the form is shown. resumeOperation
        /// then handles the current selection, which replaces the default steps of 1.0 whenever the
        /// selection has a bounding box.
        /// </summary>
        protected override void startOperation()
        {
            initApertureLists();
            refillByDefaultValues();

            OperationView.ShowView(UILogicController.MainFrame);

            resumeOperation();
        }

        protected override void stopOperation()
        {
            // Stopping does the same cleanup as suspending.
            suspendOperation();
        }

        protected override void resumeOperation()
        {
            SelectionChanged();
        }

        protected override void suspendOperation()
        {
            // Handing processSelected no selection erases the current rectangle. The erase below
            // repeats this by key and then refreshes the view.
            processSelected(null);

            var view = OperationUtilities.GetView2D();
            if (view != null)
            {
                view.DisplayerPrimitives.ErasePrimitive(myRecTmpKey);
                view.UpdateView();
            }
        }

        /// <summary>
        /// When lists exist, the one whose ID matches the current APERTURE_LIST object is
        /// preselected; with no match, view.ApertureList is not set here. When no lists exist, a
        /// descriptor with InvalidID and the default name is offered, so getApertureList can create
        /// a real list with that name on apply.
        /// </summary>
        private void initApertureLists()
        {
            var view = OperationView as FormStepRepeat;

            var apertureLists = myApertureModel.GetApertureLists();
            if (apertureLists.Count > 0)
            {
                view.InitApertureLists(apertureLists.ToArray());         // 提供备选的光圈表集合

                var curListID = UILogicController.InstanceRP.GetCurrentObject(ObjectType.APERTURE_LIST);
                if (curListID != BaseModel.InvalidID)
                {
                    foreach (var list in apertureLists)
                    {
                        if (list.ID == curListID)
                        {
                            view.ApertureList = list;
                            break;
                        }
                    }
                }
            }
            else
            {
                var defaultList = new ApertureListDescriptorObject(BaseModel.InvalidID, DefaultApertureListName, string.Empty);
                apertureLists.Insert(0, defaultList);      // 姑且给一个描述符
                view.InitApertureLists(apertureLists.ToArray());
            }
        }

        /// <summary>
        /// Returns the IDs of selected objects whose type is in myTypes, or an empty list when
        /// nothing is selected or none of those types is present.
        /// </summary>
        private IList<int> filterSelected()
        {
            var retVal = new List<int>();
            var selectedByTypes = UILogicController.SelectionController.SelectedByTypes();
            if (selectedByTypes != null && selectedByTypes.Count > 0)
            {
                foreach (ObjectType t in myTypes)
                {
                    if (selectedByTypes.ContainsKey(t))
                    {
                        retVal.AddRange(selectedByTypes[t]);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Keeps the rectangle, the step values and the combine switch in step with the current
        /// selection.
        /// </summary>
        public override void SelectionChanged()
        {
            processSelected(filterSelected());
        }

        /// <summary>
        /// The previous rectangle is erased first. When GetBox fails, no new rectangle is drawn and
        /// the form's steps and combine flag keep their old values.
        /// </summary>
        private void processSelected(IList<int> selectedObjs)
        {
            var view = OperationUtilities.GetView2D();
            if (view != null)
            {
                view.DisplayerPrimitives.ErasePrimitive(myRecTmpKey);
            }

            double minX;
            double minY;
            double maxX;
            double maxY;
            // Both Z outputs write into this one discarded variable.
            double unusedZ;

            if (myTransformModel.GetBox(selectedObjs, out minX, out minY, out unusedZ, out maxX, out maxY, out unusedZ))
            {
                // The rectangle primitive takes its corners in the order minX, minY, maxX, maxY.
                IList<double> boundBox = new List<double>();
                boundBox.Add(minX);
                boundBox.Add(minY);
                boundBox.Add(maxX);
                boundBox.Add(maxY);

                if (view != null)
                {
                    // The key is kept so the next selection change or suspend can erase this
                    // rectangle.
                    myRecTmpKey = view.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.RECTANGLE, boundBox, mySelectedFrameColor);
                }

                var currentView = OperationView as FormStepRepeat;
                // The steps default to the box size; for example, a box from (2,3) to (7,5) gives
                // StepX 5 and StepY 2.
                currentView.StepX = maxX - minX;
                currentView.StepY = maxY - minY;

                // Combining is offered only when at least one selected object is not a FLASH. Two
                // flashes alone leave it disabled; adding a polyline enables it.
                bool isCombineEnable = false;
                foreach (var id in selectedObjs)
                {
                    if (UILogicController.Document.GetObjectType(id) != ObjectType.FLASH)
                    {
                        isCombineEnable = true;
                        break;
                    }
                }

                currentView.IsCombineToFlashEnable = isCombineEnable;
            }

            // NOTE：执行本操作时应该没有新的图形生成，所以不用做操作的撤销。
            if (view != null)
            {
                view.UpdateView();
            }
        }

        /// <summary>
        /// Validates the selection and steps, optionally combines into a flash, multiplies, deletes
        /// the structures consumed by the combine, commits, and reports the results. Every return
        /// after openTransaction either aborts or commits.
        /// </summary>
        protected override void onViewApply(object sender, EventArgs e)
        {
            var view = OperationView as FormStepRepeat;
            IMessageController msg = UILogicController.MessageController;
            string operationName = TranslationController.tr("OPERATION_NAME", this);

            myCreatedIDs.Clear();           // 这里应该没必要，不过还是调用一下

            var selectedObjs = filterSelected();
            #region 检查选择对象状态
            if (selectedObjs == null || selectedObjs.Count == 0)
            {
                msg.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_SELECT_VALID_OBJECTS_AND_TRY_AGAIN", this));
                return;
            }

            // A CountX of 1 passes with any StepX. A CountX of 3 with StepX 0.00005 is rejected.
            if (view.CountX > 1 && Math.Abs(view.StepX) < MinDistValue)
            {
                msg.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_PLEASE_INPUT_VALID_DISTANCE_VALUE", this));
                return;
            }

            if (view.CountY > 1 && Math.Abs(view.StepY) < MinDistValue)
            {
                msg.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_PLEASE_INPUT_VALID_DISTANCE_VALUE", this));
                return;
            }
            #endregion

            #region 搞定各图元应该在的Layer
            LayerModel layerModel = new LayerModel(UILogicController.Document as OccDocument);
            var layers = new List<int>();

            int layerID;
            foreach (var id in selectedObjs)
            {
                layerID = layerModel.GetObjectLayer(id);
                if (layerID != BaseModel.InvalidID && !layers.Contains(layerID))
                {
                    layers.Add(layerID);
                }
            }
            #endregion

            // Any transaction still open is aborted first, so this apply's changes sit in a
            // transaction of their own.
            if (hasOpenTransaction())
            {
                abortTransaction();
            }
            openTransaction();

            IList<int> structures = null;

            // Gets or creates the aperture list, creates a new aperture in it, and combines the
            // selection into one flash.
            if (view.IsCombineToFlash)
            {
                int apertureListID = getApertureList();
                if (apertureListID == BaseModel.InvalidID)
                {
                    abortTransaction();

                    msg.AddMessage(MSG_TYPE.MT_ERROR, string.Format(TranslationController.tr("MSG_FAILED_TO_CREATE_APERTURE_LIST", this), operationName));
                    return;
                }

                int apertureID = myApertureModel.CreateNewAperture(apertureListID, string.Empty);
                if (apertureID == BaseModel.InvalidID)
                {
                    abortTransaction();

                    msg.AddMessage(MSG_TYPE.MT_ERROR, string.Format(TranslationController.tr("MSG_FAILED_TO_CREATE_APERTURE", this), operationName));
                    return;
                }

                int flashID = BaseModel.InvalidID;

                if (myAlgoModel.CombineToFlash(selectedObjs, apertureID, out flashID, out structures))
                {
                    // 记录一下这个Apeture，为了最后生成回馈信息作准备
                    myCreatedIDs.Add(ObjectType.APERTURE, new List<int>() { apertureID });
                    myCreatedIDs.Add(ObjectType.COMPOSED_OBJS, new List<int>() { flashID });

                    // The consumed structures are swapped for the new flash, so the flash is what
                    // gets repeated. If polyline 10 and flash 11 combine into flash 20 with
                    // structures {10,11}, the list becomes {20}.
                    foreach (var id in structures)
                    {
                        selectedObjs.Remove(id);
                    }

                    selectedObjs.Add(flashID);
                }
                else
                {
                    msg.AddMessage(MSG_TYPE.MT_WARNING, myTransformModel.ErrorMessage);

                    // If the combine fails, the user may go on with the uncombined selection;
                    // answering No aborts the transaction.
                    var result = CProMessageBox.ShowWarningOn(UILogicController.MainFrame
                        , TranslationController.tr("CAPTION_WARNING", this)
                        , TranslationController.tr("MSG_CANNOT_COMBINE_SELECTED_OBJECTS", this));
                    if (result == DialogResult.No)
                    {
                        abortTransaction();

                        msg.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_OPERATION_CANCELLED_BY_USER", this));
                        return;
                    }
                }
            }

            IEnumerable<int> createdSteps;
            IList<int> createdStructures;

            if (myTransformModel.Multiply(selectedObjs, view.CountX, view.StepX, view.CountY, view.StepY
                , out createdSteps, out createdStructures, UILogicController.Progressable))
            {
                // The originals consumed by the combine are deleted only after Multiply succeeds,
                // inside the same transaction, so a failed Multiply aborts and leaves them in
                // place.
                if (structures != null && structures.Count > 0)
                {
                    deleteObjects(structures);
                }

                raiseObjectsModified(createdStructures);

                commitTransaction();

                // When combining, COMPOSED_OBJS already holds the flash ID, so the created steps
                // are appended to it. getSuccessfulMessage counts this combined list.
                if (myCreatedIDs.ContainsKey(ObjectType.COMPOSED_OBJS))
                {
                    (myCreatedIDs[ObjectType.COMPOSED_OBJS] as List<int>).AddRange(createdSteps);
                }
                else
                {
                    myCreatedIDs.Add(ObjectType.COMPOSED_OBJS, createdSteps as IList<int>);
                }

                string successMessage = getSuccessfulMessage();
                IList<int> allObjsIDs = new List<int>();
                // Gathers the aperture, any new list and the composed IDs, followed by
                // createdStructures, to attach to the message and the event.
                foreach (var idList in myCreatedIDs.Values)
                {
                    (allObjsIDs as List<int>).AddRange(idList);
                }
                if (createdStructures != null)
                {
                    (allObjsIDs as List<int>).AddRange(createdStructures);
                }
                msg.AddMessage(MSG_TYPE.MT_SUCCESS, successMessage, allObjsIDs);

                raiseNewObjectsCreated(allObjsIDs);

                // Reloads the lists so that a list created by this apply shows up in the form.
                initApertureLists();
            }
            else
            {
                abortTransaction();

                msg.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_FAILED_TO_COPY_SELECTED_OBJECTS", this));
            }
        }

        /// <summary>
        /// Returns the ID of the list chosen in the form. When that ID is below zero and the choice
        /// is a descriptor, a list is created under the descriptor's name and recorded. An
        /// InvalidID result is treated as failure by onViewApply.
        /// </summary>
        private int getApertureList()
        {
            var view = OperationView as FormStepRepeat;

            int retVal = OperationUtilities.GetObjectID(view.ApertureList);
            if (retVal < 0 && view.ApertureList != null && view.ApertureList is BaseDescriptorObject)
            {
                string apertureListName = (view.ApertureList as BaseDescriptorObject).Name;
                retVal = myApertureModel.CreateNewApertureList(apertureListName);     // 新建光圈表

                myCreatedIDs.Add(ObjectType.APERTURE_LIST, new List<int>() { retVal });
            }
            return retVal;
        }

        /// <summary>
        /// Picks one of three messages: combine with a new list, combine into an existing list, or
        /// plain copy. realCreatedFlashes is the size of the COMPOSED_OBJS list, which onViewApply
        /// always fills before calling this. For example, a combine followed by 5 created steps
        /// gives 6.
        /// </summary>
        private string getSuccessfulMessage()
        {
            var view = OperationView as FormStepRepeat;
            IDocument doc = UILogicController.Document;
            string retVal = string.Empty;

            string operationName = TranslationController.tr("OPERATION_NAME", this);
            int realCreatedFlashes = myCreatedIDs[ObjectType.COMPOSED_OBJS].Count;

            if (view.IsCombineToFlash && myCreatedIDs.ContainsKey(ObjectType.APERTURE))
            {
                int apertureId = myCreatedIDs[ObjectType.APERTURE][0];
                string apertureName = doc.GetObjectName(apertureId);
                if (myCreatedIDs.ContainsKey(ObjectType.APERTURE_LIST))
                {
                    int apertureListId = myCreatedIDs[ObjectType.APERTURE_LIST][0];
                    retVal = string.Format(TranslationController.tr("MSG_SUCCEED_MESSAGE_WITH_COMBINE_WIDE", this)
                        , operationName, doc.GetObjectName(apertureListId), apertureName, realCreatedFlashes);
                }
                else
                {
                    retVal = string.Format(TranslationController.tr("MSG_SUCCEED_MESSAGE_WITH_COMBINE", this)
                        , operationName, apertureName, realCreatedFlashes);
                }
            }
            else
            {
                // The plain copy message also reports the document's count of modified objects.
                retVal = string.Format(TranslationController.tr("MSG_OBJECTS_WERE_CREATED", this)
                    , operationName, realCreatedFlashes, UILogicController.Document.ModifiedObjects().Count);
            }

            return retVal;
        }

        /// <summary>
        /// Resets the form to a single copy on each axis with unit steps; the selection's box
        /// usually overwrites the steps afterwards.
        /// </summary>
        private void refillByDefaultValues()
        {
            var view = OperationView as FormStepRepeat;

            view.StepX = 1.0;
            view.StepY = 1.0;
            view.CountX = 1;
            view.CountY = 1;
        }

        /// <summary>
        /// Reports the given IDs to subscribers with ViewType.None; nothing happens when there are
        /// no subscribers.
        /// </summary>
        protected void raiseObjectsModified(IList<int> theModifiedIDs)
        {
            if (ObjectsModified != null)
            {
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.None, theModifiedIDs));
            }
        }

        /// <summary>
        /// Also returns true for operation 1124, even when the base check returns false.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            bool isValid = base.IsValid(theOtherOperationID);
            return isValid || theOtherOperationID == 1124;
        }
    }
}

/*
 * Collects selected path and flash objects into a form, highlights them in the 2D view, and on
 * apply runs a subclass's createObject inside a document transaction. Starting the operation shows
 * the form and turns the 3D view to the right-hand view. Resuming hooks the popup menu, the Escape
 * key and the current selection. Suspending undoes those hooks and restores the objects' saved
 * colours and display modes. The colour and mode dictionaries are filled when objects are
 * highlighted and emptied when the view is restored, so every highlight is undone once. On apply,
 * removed objects are deleted, listeners are notified, the transaction is committed and a summary
 * message is posted.
 */
#region Using directives

using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.Utility;
using System.Windows.Forms;
using System.Drawing;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio;
using GALDELIO.Pritalio.UI.Properties;

#endregion

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Fulfils IObjectsCreator and IObjectsModifier through the NewObjectsCreated and
    /// ObjectsModified events raised in onViewApply; subclasses supply the geometry step in
    /// createObject.
    /// </summary>
    internal abstract class OperationBooleanBase : OperationTransaction, IObjectsCreator, IObjectsModifier
    {
        /// <summary>
        /// Supplies a context menu with a single Delete entry that drops the form's current item
        /// through RemoveCurrentObject.
        /// </summary>
        private class PopupController : GALDELIO.Core.UI.Common.PopupController
        {
            // ReSharper disable UnusedMember.Local
            private enum CommandID
            {
                Delete
            };
            // ReSharper restore UnusedMember.Local

            public PopupController(OperationBooleanBase theOperation)
            {
                myOperation = theOperation;
                // Items are stored under the integer value of CommandID, so the clicked item can
                // be cast back to that value in OnCommandSelected.
                myMenuItems[(int)CommandID.Delete] = new ToolStripMenuItem(TranslationController.tr("MSG_DELETE", "OperationBooleanBase"));
                myMenuItems[(int)CommandID.Delete].Image = Resources.del;
                // A single handler serves every item, and the switch in OnCommandSelected tells
                // the commands apart.
                EventHandler aPopupClick = OnCommandSelected;
                foreach (ToolStripMenuItem aCurItem in myMenuItems.Values)
                {
                    aCurItem.Click += aPopupClick;
                }
            }

            /// <summary>
            /// A null menu is left untouched; otherwise only the Delete item is added, whatever
            /// view or object ids are given.
            /// </summary>
            protected override void fillPopupMenu(ContextMenuStrip thePopupMenu, ViewType theViewType, IList<int> theObjectIds)
            {
                if (null == thePopupMenu)
                    return;
                thePopupMenu.Items.Add(myMenuItems[(int)CommandID.Delete]);
            }

            private void OnCommandSelected(object sender, EventArgs e)
            {
                // An id that matches no case falls through the switch and does nothing.
                CommandID aCommand = (CommandID)getIDForMenuItem(sender);

                switch (aCommand)
                {
                    case CommandID.Delete:
                        myOperation.RemoveCurrentObject();
                        break;
                }
            }

            private OperationBooleanBase myOperation;
        }

        /// <summary>
        /// Binds the model to the current document and follows later document changes. The key and
        /// popup handlers are stored as fields so that suspendOperation can unsubscribe the same
        /// delegate instances that resumeOperation added.
        /// </summary>
        public OperationBooleanBase(Int32 theOperationID)
            : base(theOperationID)
        {
            myModel = new GeomBuildModel(UILogicController.Document as GALDELIO.Core.OCC.Common.OccDocument);
            myPopupController = new PopupController(this);
            myColorObjMap = new Dictionary<int, Color>();
            myModeObjMap = new Dictionary<int, int>();
            UILogicController.Instance.DocumentSet += onDocumentSet;
            myKeyDownHandler = onKeyDown;
            myPopupHandler = onPopupRequested;
        }

        private void onDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
        {
            GALDELIO.Core.OCC.Common.OccDocument aDoc = null;
            // Null event args leave the model with a null document.
            if(null != args)
                 aDoc = args.Document as GALDELIO.Core.OCC.Common.OccDocument;

            myModel.Document = aDoc;
        }

        public override bool IsReadyToStart()
        {
            return true;
        }

        /// <summary>
        /// Allows any of the listed creation operations to take over from this one; every other id
        /// is decided by the base class.
        /// </summary>
        public override bool CanBeReplaced(int theOtherOperationID)
        {
            OperationID anOperationId = (OperationID)theOtherOperationID;

            if (anOperationId == OperationID.CreateOpenPath
                    || anOperationId == OperationID.CreateClosedPath
                    || anOperationId == OperationID.CreatePolygon
                    || anOperationId == OperationID.CreateRectangle
                    || anOperationId == OperationID.CreateCircle
                    || anOperationId == OperationID.CreateCirclePath
                    || anOperationId == OperationID.CreateFlash
                    || anOperationId == OperationID.DefineText
                    || anOperationId == OperationID.CreateFiducial
                    || anOperationId == OperationID.CreateRubout
                    || anOperationId == OperationID.CreateDrillHole
                    || anOperationId == OperationID.SetTopography
                    || anOperationId == OperationID.CreatePolygonWithCutouts
                    || anOperationId == OperationID.CreateCopperPouring
                    || anOperationId == OperationID.CreateMillingCurve)
                return true;
            else
                return base.CanBeReplaced(theOtherOperationID);
        }

        /// <summary>
        /// Resets the form, wires up the handlers and shows the form. It then records the 3D view
        /// mode before switching to RIGHT, so that stopOperation can put the old mode back.
        /// </summary>
        protected override void startOperation()
        {
            FormBooleanBase aFormView = OperationView as FormBooleanBase;
            aFormView.InitDefault();
            resumeOperation();
            aFormView.ShowView(UILogicController.MainFrame);
            ViewWindow aView = (UILogicController.MainFrame.GetView(ViewType.View3D) as TabWindow).View;
            myInitialViewMode = aView.GetViewPort().ViewMode;
            aView.ChangeViewMode(enViewMode.RIGHT);
        }

        protected override void resumeOperation()
        {
            // Must be set before SelectionChanged runs, because highlighting reads and writes
            // colours through this view.
            myView = OperationUtilities.GetView2D();
            (OperationView as FormBooleanBase).PopupRequested += myPopupHandler;
            // Saves the frame's previous KeyPreview so suspendOperation can restore it. Setting it
            // to true lets the frame see Escape before the focused control does.
            myMainFrameKeyPreview = UILogicController.MainFrame.KeyPreview;
            UILogicController.MainFrame.KeyPreview = true;
            UILogicController.MainFrame.KeyDown += myKeyDownHandler;
            // Highlights and adds whatever is already selected when the operation starts or
            // resumes.
            SelectionChanged();
        }

        protected override void suspendOperation()
        {
            // Runs while the form still lists its outer and inner shapes, which restoreView needs
            // to know which objects to put back.
            restoreView();
            (OperationView as FormBooleanBase).PopupRequested -= myPopupHandler;
            UILogicController.MainFrame.KeyPreview = myMainFrameKeyPreview;
            UILogicController.MainFrame.KeyDown -= myKeyDownHandler;
            UILogicController.SelectionController.SetSelected(new List<int>());
        }

        /// <summary>
        /// Does the same cleanup as a suspend and also returns the 3D view to the mode saved in
        /// startOperation.
        /// </summary>
        protected override void stopOperation()
        {
            suspendOperation();
            ViewWindow aView = (UILogicController.MainFrame.GetView(ViewType.View3D) as TabWindow).View;
            aView.ChangeViewMode(myInitialViewMode);
        }

        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            // Clears the selection and restores the objects' looks before any geometry is built,
            // so the model works on objects in their normal state.
            UILogicController.SelectionController.SetSelected(new List<int>());
            restoreView();
            bool aRc = false;

            // Any transaction left open is aborted, so the result is committed or rolled back as
            // one fresh unit.
            if (hasOpenTransaction())
                abortTransaction();

            openTransaction();

            IMessageController aMsgController = UILogicController.MessageController;
            IList<int> aCreatedIDs = null, aModifiedIDs = null, aRemovedIDs = null, aBadIDs = null;
            try
            {
                // An exception is reported and then handled like a false result, which aborts the
                // transaction below. The id lists stay null because they were set to null before
                // the call.
                aRc = createObject(out aCreatedIDs, out aModifiedIDs, out aRemovedIDs, out aBadIDs);
            }
            catch (Exception anErr)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_ERROR_CREATING_NEW_GEOMETRICAL_OBJECT", this), anErr);
                aRc = false;
            }

            if (aRc)
            {
                // Removed objects are deleted inside the same transaction, before the commit, so
                // they disappear in the same change that adds the results.
                deleteObjects(aRemovedIDs);

                if (null != aModifiedIDs && aModifiedIDs.Count > 0 && null != ObjectsModified)
                {
                    // Listeners are told about the modified objects twice, once for the 3D view
                    // and once for the 2D view.
                    ObjectsModified.Invoke(this, new ObjectModifiedEventArgs(ViewType.View3D, aModifiedIDs));
                    ObjectsModified.Invoke(this, new ObjectModifiedEventArgs(ViewType.View2D, aModifiedIDs));
                }
                if (null != aCreatedIDs && aCreatedIDs.Count > 0 && null != NewObjectsCreated)
                {
                    NewObjectsCreated.Invoke(this, new ObjectCollectionEventArgs(aCreatedIDs));
                }

                commitTransaction();

                // Appends one clause for each non-empty list. For example, 1 created and 2 removed
                // objects give two clauses, and a check list of 3 ids attached to the message.
                String aMsg = string.Format(TranslationController.tr("MSG_OPERATION_DONE", this), myOperationName);
                var aCheckList = new List<int>();
                if (null != aCreatedIDs && aCreatedIDs.Count > 0)
                {
                    aMsg += string.Format(TranslationController.tr("MSG_NEW_OBJECT_CREATED", this), aCreatedIDs.Count);
                    aCheckList.AddRange(aCreatedIDs);
                }
                if (null != aModifiedIDs && aModifiedIDs.Count > 0)
                {
                    aMsg += string.Format(TranslationController.tr("MSG_OBJECT_MODIFIED", this), aModifiedIDs.Count);
                    aCheckList.AddRange(aModifiedIDs);
                }
                if (null != aRemovedIDs && aRemovedIDs.Count > 0)
                {
                    aMsg += string.Format(TranslationController.tr("MSG_OBJECT_REMOVED", this), aRemovedIDs.Count);
                    aCheckList.AddRange(aRemovedIDs);
                }
                aMsgController.AddMessage(MSG_TYPE.MT_USER, aMsg, aCheckList);
                (OperationView as FormBooleanBase).InitDefault();
            }
            else
            {
                // Rolls back everything createObject did. The model's message is shown only if it
                // is non-empty, and the failing ids are attached when there are any.
                abortTransaction();
                String aErrMsg = myModel.ErrorMessage;
                if (null != aErrMsg && aErrMsg != string.Empty)
                {
                    if (null != aBadIDs && aBadIDs.Count > 0)
                        aMsgController.AddMessage(MSG_TYPE.MT_INFO, myModel.ErrorMessage, aBadIDs);
                    else
                        aMsgController.AddMessage(MSG_TYPE.MT_INFO, myModel.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Returns true on success. Any of the lists may come back null or empty, and the caller
        /// checks for both.
        /// </summary>
        protected abstract bool createObject(out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs);

        /// <summary>
        /// Accepts only the operation id 20.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            return (20 == theOtherOperationID);
        }

        /// <summary>
        /// Adds the filtered selection to the form, and the result of AddShapes picks one colour
        /// for the whole batch: true gives OuterColor and false gives InnerColor. Each object's
        /// original colour and mode are recorded only the first time it is seen, so selecting it
        /// again does not overwrite the saved look with the highlight.
        /// </summary>
        public override void SelectionChanged()
        {
            IList<BaseDescriptorObject> anOuterObjList = filterSelected();
            if (null != anOuterObjList && anOuterObjList.Count > 0)
            {
                bool aMatch = (OperationView as FormBooleanBase).AddShapes(anOuterObjList);
                Color aColor = aMatch ? OuterColor : InnerColor;
                foreach (BaseDescriptorObject aCurObj in anOuterObjList)
                {
                    if (!myColorObjMap.ContainsKey(aCurObj.ID))
                    {
                        myColorObjMap.Add(aCurObj.ID, myView.GetColor(aCurObj.ID));
                        myModeObjMap.Add(aCurObj.ID, myView.GetDisplayMode(aCurObj.ID));
                    }
                    // Every chosen object is drawn as an outline in the chosen colour.
                    dipslayObject(aCurObj.ID, aColor, LayerModel.VM_OUTLINE);
                }
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when nothing is selected. Ids are grouped in the
        /// order of myTypes, so paths come before flashes.
        /// </summary>
        private IList<BaseDescriptorObject> filterSelected()
        {
            IDictionary<GALDELIO.Core.IContracts.ObjectType, IList<int>> aSelectedObjMap = UILogicController.SelectionController.SelectedByTypes();
            IDocument aDoc = UILogicController.Document;
            IList<BaseDescriptorObject> aRc = new List<BaseDescriptorObject>();
            if (null != aSelectedObjMap && aSelectedObjMap.Count > 0)
            {
                foreach (ObjectType aType in myTypes)
                {
                    if (aSelectedObjMap.ContainsKey(aType))
                    {
                        foreach (int aId in aSelectedObjMap[aType])
                        {
                            aRc.Add(new BaseDescriptorObject(aId, aDoc.GetObjectName(aId)));
                        }
                    }
                }
            }
            return aRc;
        }

        private void dipslayObject(int theObjID, Color theColor, int theMode)
        {
            myView.SetColor(theObjID, theColor);
            myView.SetDisplayMode(theObjID, theMode);
        }

        /// <summary>
        /// Restores only the objects the form still lists as outer or inner shapes. Both
        /// dictionaries are then cleared, so the next SelectionChanged records fresh originals.
        /// </summary>
        private void restoreView()
        {
            FormBooleanBase aView = (OperationView as FormBooleanBase);
            List<int> aTmpList = new List<int>();
            aTmpList.AddRange(aView.OuterShapes);
            aTmpList.AddRange(aView.InnerShapes);

            foreach (int aObjectID in aTmpList)
            {
                if (myColorObjMap.ContainsKey(aObjectID))
                {
                    myView.SetColor(aObjectID, myColorObjMap[aObjectID]);
                }
                if (myModeObjMap.ContainsKey(aObjectID))
                {
                    myView.SetDisplayMode(aObjectID, myModeObjMap[aObjectID]);
                }
            }

            myColorObjMap.Clear();
            myModeObjMap.Clear();
        }

        private void onPopupRequested(object sender, PopupEventArgs e)
        {
            myPopupController.OnPopupRequested(sender, e);
        }

        /// <summary>
        /// Called from the popup's Delete entry. Nothing happens when the form has no selected
        /// item.
        /// </summary>
        public void RemoveCurrentObject()
        {
            FormBooleanBase aView = (OperationView as FormBooleanBase);
            BaseDescriptorObject aCurObj = aView.SelectedItem;
            if (null != aCurObj)
            {
                int aObjID = aCurObj.ID;
                aView.RemoveShape(aCurObj);
                // Restores the original color and display mode of the dropped shape. A shape that
                // was never recorded in SelectionChanged, or whose look restoreView already put
                // back, is left as it is.
                if (myColorObjMap.ContainsKey(aObjID) && myModeObjMap.ContainsKey(aObjID))
                    dipslayObject(aObjID, myColorObjMap[aObjID], myModeObjMap[aObjID]);
            }
        }

        private void onKeyDown(object theSender, KeyEventArgs theArgs)
        {
            // Escape aborts the whole operation and is marked handled so no other handler
            // processes it.
            if (theArgs.KeyCode == Keys.Escape)
            {
                Abort();
                theArgs.Handled = true;
            }
        }

        /// <summary>
        /// The 2D view controller, taken again on every resume.
        /// </summary>
        private ViewController myView;
        private bool myMainFrameKeyPreview;
        private KeyEventHandler myKeyDownHandler;
        private EventHandler<PopupEventArgs> myPopupHandler;
        /// <summary>
        /// The original colour of each highlighted object id, filled in SelectionChanged and
        /// emptied in restoreView.
        /// </summary>
        private Dictionary<int, Color> myColorObjMap;
        /// <summary>
        /// The original display mode of each highlighted object id, kept in step with
        /// myColorObjMap.
        /// </summary>
        private Dictionary<int, int> myModeObjMap;
        /// <summary>
        /// The 3D view mode recorded in startOperation and reapplied in stopOperation.
        /// </summary>
        private enViewMode myInitialViewMode;
        private PopupController myPopupController;
        /// <summary>
        /// Only selected objects of these types are picked up by filterSelected.
        /// </summary>
        private ObjectType[] myTypes = { ObjectType.Path, ObjectType.Flash };

        /// <summary>
        /// Bound to the active document. Its ErrorMessage is shown when createObject fails.
        /// </summary>
        protected GeomBuildModel myModel;
        protected String myOperationName;
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
        /// <summary>
        /// Used when AddShapes returns true; InnerColor is used otherwise.
        /// </summary>
        public Color OuterColor = Color.Yellow;
        public Color InnerColor = Color.Green;

    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;
using EventArgs = System.EventArgs;
using PopupEventArgs = GALDELIO.Core.IContracts.EventArgs.PopupEventArgs;

namespace GALDELIO.CPro2DBase.UI
{
    public abstract partial class OperationBooleanBase : OperationTransaction, IObjectsCreator, IObjectsModifier
    {
        protected GALDELIO.CPro2DBase.OCC.Algo.GeomBuildModel myModel;
        private PopupController myPopupController;
        private Dictionary<int, Color> myColorObjMap;
        private Dictionary<int, int> myModeObjMap;
        private ViewController myView;
        private KeyEventHandler myKeyDownHandler;
        private EventHandler<PopupEventArgs> myPopupHandler;
        private bool myMainFrameKeyPreview;
        private bool myDeleteAllowed;
        private enViewMode myInitialViewMode;
        private ObjectType[] myTypes = { ObjectType.GeomObject };
        protected string myOperationName;
        public Color OuterColor = Color.Yellow;
        public Color InnerColor = Color.Green;

        public OperationBooleanBase(int theOperationID)
            : base(theOperationID)
        {
            myModel = new GALDELIO.CPro2DBase.OCC.Algo.GeomBuildModel(UILogicController.Document as OccDocument);
            myPopupController = new PopupController(this);
            myColorObjMap = new Dictionary<int, Color>();
            myModeObjMap = new Dictionary<int, int>();
            UILogicController.Instance.DocumentSet += onDocumentSet;
            myKeyDownHandler = onKeyDown;
            myPopupHandler = onPopupRequested;
        }

        #region Events

        /// <summary>New CPro-objects have been created or deleted.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        /// <summary>CPro-objects have been modified.
        /// </summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion Events

        protected abstract bool createObject(out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs);

        /// <summary>Document set event handler.
        /// </summary>
        /// <param name="sender">Event sender containing a reference to the active document.</param>
        /// <param name="args">Event parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument document = null;

            if (args != null)
            {
                // When the document is not an OccDocument, or args is null, the model's document
                // is set to null.
                document = args.Document as OccDocument;
            }

            myModel.Document = document;
        }
        #region OperationController Members

        /// <summary> IsReadyToStart overriden method of OperationController-class.
        /// </summary>
        /// <returns>Returns true if ready, otherwise false.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsReadyToStart()
        {
            return true; 

        }

        /// <summary>CanBeReplaced overriden method of OperationController-class.
        /// </summary>
        /// <param name="theOtherOperationID">Item to compare with on calling object.
        /// </param>
        /// <returns>Returns true if can be replaced, otherwise false.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanBeReplaced(int theOtherOperationID)
        {
            OperationID2DBase operationID = (OperationID2DBase)theOtherOperationID;

            switch (operationID)
            {
                // Starting any of these creation operations may replace this one; every other ID
                // is left to the base class.
                case OperationID2DBase.CreateRubout:
                case OperationID2DBase.DefineText:
                case OperationID2DBase.CreateFiducial:
                case OperationID2DBase.CreateCircle:
                case OperationID2DBase.CreateMillingCurve:
                case OperationID2DBase.CreateCirclePath:
                case OperationID2DBase.CreateRectangle:
                case OperationID2DBase.CreateFlash:
                case OperationID2DBase.CreateDrillHole:
                case OperationID2DBase.SetTopography:
                case OperationID2DBase.CreatePolygonWithCutouts:
                case OperationID2DBase.CreateClosedPath:
                case OperationID2DBase.CreateOpenPath:
                case OperationID2DBase.CreatePolygon:
                case OperationID2DBase.CreateCopperPouring:
                    return true;
                default:
                    return base.CanBeReplaced(theOtherOperationID);
            }
        }

        /// <summary>StartOperation overriden method of OperationController-class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            // just forwarding the call to the view object...
            FormBooleanBase topForm = OperationView as FormBooleanBase;
            // The form is reset before resumeOperation, so SelectionChanged there fills an empty
            // form from the current selection.
            topForm.InitDefault();

            resumeOperation();

            // no Delete-allowed...
            myDeleteAllowed = false;

            topForm.ShowView(UILogicController.MainFrame);

            // The 2D view's mode is saved before it is switched to the default mode; stopOperation
            // puts the saved mode back.
            ViewWindow favouredView = (UILogicController.MainFrame.GetView(ViewType.TABVIEW_2D) as TabWindow).View;
            myInitialViewMode = favouredView.GetViewPort().ViewMode;
            favouredView.ChangeViewMode(default(enViewMode));
        }

        /// <summary>ResumeOperation overriden method of OperationController-class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
            myView = OperationUtilities.GetView2D();

            // context menu popup
            (OperationView as FormBooleanBase).PopupRequested += myPopupHandler;

            // The earlier KeyPreview value is saved so suspendOperation can put it back. Forcing
            // it on lets the main frame see keys before child controls do.
            myMainFrameKeyPreview = UILogicController.MainFrame.KeyPreview;
            // fix to avoid that the OperationBoolean becomes stopped in case of using ACTION_Save-shortcut...
            UILogicController.MainFrame.KeyPreview = true;

            //key handling
            UILogicController.MainFrame.KeyDown += myKeyDownHandler;

            // Whatever is already selected when the operation resumes is taken over at once.
            SelectionChanged();
        }

        /// <summary>SuspendOperation overriden method of OperationController-class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
            // The original colours are restored before handlers are detached and the selection is
            // cleared.
            restoreView();
            (OperationView as FormBooleanBase).PopupRequested -= myPopupHandler;

            UILogicController.MainFrame.KeyPreview = myMainFrameKeyPreview;

            UILogicController.MainFrame.KeyDown -= myKeyDownHandler;

            UILogicController.SelectionController.ClearSelected();
        }

        /// <summary>StopOperation overriden method of OperationController-class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
            // Suspend does the shared cleanup; stop also puts back the view mode saved in
            // startOperation.
            suspendOperation();

            //restore view
            ViewWindow favouredView = (UILogicController.MainFrame.GetView(ViewType.TABVIEW_2D) as TabWindow).View;
            favouredView.ChangeViewMode(myInitialViewMode);
        }

        /// <summary>OnViewApply overriden method of OperationController-class.
        /// </summary>
        /// <param name="theSender">Parameter of interface method OnFormApply()
        /// </param>
        /// <param name="theArgs">Parameter of interface method OnFormApply()
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            FormBooleanBase topForm = OperationView as FormBooleanBase;

            // The view stays deactivated with a wait cursor until ActivateView at the end; an
            // exception thrown outside the try block would leave it that way.
            Cursor.Current = Cursors.WaitCursor;
            OperationView.DeactivateView();
            UILogicController.SelectionController.ClearSelected();
            // Original colours and display modes are restored and the saved maps cleared before
            // the transaction opens, so later highlighting saves fresh values.
            restoreView();

            bool created = false;

            //to fix issues with planner/emergency-button...
            if (hasOpenTransaction())
            {
                // Any transaction left open is aborted first, so openTransaction always starts
                // from a clean state.
                abortTransaction();
            }
            openTransaction();

            // get message controller
            IMessageController messageController = UILogicController.MessageController;

            IList<int> outerObjIDs = null;
            IList<int> innerObjIDs = null;
            IList<int> cutObjsIDs = null;
            IList<int> deletedObjIDs = null;

            // create object...
            try
            {
                // Any exception is turned into an error message and handled like a normal failure,
                // which aborts the transaction below.
                created = createObject(out outerObjIDs, out innerObjIDs, out cutObjsIDs, out deletedObjIDs);
            }
            catch (Exception ex)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
                    TranslationController.tr(@"Unable to execute the operation '{0}'", typeof(OperationBooleanBase)),
                    ex);
                created = false;
            }

            // display error message...
            if (!created)
            {
                abortTransaction();

                string errorMessage = myModel.ErrorMessage;
                if (errorMessage != null && errorMessage != String.Empty)
                {
                    // When createObject filled deletedObjIDs before failing, those IDs are
                    // attached to the warning so the message can point at the affected objects.
                    if (deletedObjIDs != null && deletedObjIDs.Count > 0)
                    {
                        messageController.AddMessage(MSG_TYPE.WARNING, myModel.ErrorMessage, deletedObjIDs);
                    }
                    else
                    {
                        messageController.AddMessage(MSG_TYPE.WARNING, myModel.ErrorMessage);
                    }
                }
            }
            else
            {
                // Cut-out shapes are deleted inside the same open transaction, so an undo restores
                // them together with the merge result.
                deleteObjects(cutObjsIDs);

                // inform that objects have been modified
                if ((innerObjIDs != null) && (innerObjIDs.Count > 0))
                {
                    if (ObjectsModified != null)
                    {
                        // Inner shapes count as modified; the same ID list is reported twice, once
                        // for the 2D view and once for the object list.
                        ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.TABVIEW_2D, innerObjIDs));
                        ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.TABLIST_OBJECTS, innerObjIDs));
                    }
                }

                // inform that there are new objects...
                if ((outerObjIDs != null) && (outerObjIDs.Count > 0))
                {
                    if (NewObjectsCreated != null)
                    {
                        // Outer shapes count as newly created objects and are reported once.
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(outerObjIDs));
                    }
                }

                // Commit comes only after deletion and both notifications, so listeners see the
                // changes while they are still part of this one undoable step.
                commitTransaction();

                string message = TranslationController.format(@"Operation '{0}' finished.", typeof(OperationBooleanBase), new object[] { myOperationName });
                // Collects every ID named in the summary message: outer, then inner, then cut
                // shapes. An ID present in more than one list appears more than once.
                List<int> modifiedIDs = new List<int>();

                // inform that an object has been created
                if ((outerObjIDs != null) && (outerObjIDs.Count > 0))
                {
                    // Counts come from list lengths; for example 2 outer, 3 inner and 1 cut shape
                    // give "Created objects: 2. Modified objects: 3. Deleted objects: 1." after
                    // the finished text.
                    message += TranslationController.format(@" Created objects: {0}.", typeof(OperationBooleanBase), new object[] { outerObjIDs.Count });
                    modifiedIDs.AddRange(outerObjIDs);
                }

                // inform that an object has been modified
                if ((innerObjIDs != null) && (innerObjIDs.Count > 0))
                {
                    message += TranslationController.format(@" Modified objects: {0}.", typeof(OperationBooleanBase), new object[] { innerObjIDs.Count });
                    modifiedIDs.AddRange(innerObjIDs);
                }

                if (cutObjsIDs != null && cutObjsIDs.Count > 0)
                {
                    message += TranslationController.format(@" Deleted objects: {0}.", typeof(OperationBooleanBase), new object[] { cutObjsIDs.Count });
                    modifiedIDs.AddRange(cutObjsIDs);
                }

                messageController.AddMessage(MSG_TYPE.INFO, message, modifiedIDs);

                // inform operation view (topform) that the operation has finished
                // and the view properties can be restored
                topForm.InitDefault();
            }

            // Runs after both success and failure. Shapes still displayed get their highlight
            // back, and shapes no longer displayed, such as deleted cut-outs, are dropped from the
            // form's lists.
            updateObjects(topForm.OuterShapes, OuterColor);
            updateObjects(topForm.InnerShapes, InnerColor);

            OperationView.ActivateView();
            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>IsValid implementation of OperationController-class.
        /// </summary>
        /// <param name="theOtherOperationID">ID of the operation which would like to replace the actual active operation.
        /// </param>
        /// <returns>Returns true if theOtherOperationID is the delete operation and deleting is allowed, otherwise false.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the delete operation is ever accepted, and only while myDeleteAllowed is set;
            // startOperation clears that flag.
            return (theOtherOperationID == (uint)OperationID2DBase.DeleteObjects && myDeleteAllowed);
        }

        /// <summary>SelectionChanged implementation of OperationController-class.
        /// </summary>
        /// <remarks>This method is called after selection has changed.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SelectionChanged()
        {
            // Only objects whose type is in myTypes are taken; if there are none, nothing changes.
            IList<BaseDescriptorObject> selectedObject = filterSelected();
            if (selectedObject == null || selectedObject.Count <= 0)
            {
                return;
            }

            bool added = (OperationView as FormBooleanBase).AddShapes(selectedObject);
            // AddShapes decides the role: when it returns true the shapes are coloured as outer,
            // otherwise as inner.
            Color color = added ? OuterColor : InnerColor;
            foreach (BaseDescriptorObject selected in selectedObject)
            {
                // An object's original colour and mode are saved only the first time it is seen,
                // so highlighting it again never overwrites the true original.
                if (!myColorObjMap.ContainsKey(selected.ID))
                {
                    myColorObjMap.Add(selected.ID, myView.GetColor(selected.ID));
                    myModeObjMap.Add(selected.ID, myView.GetDisplayMode(selected.ID));
                }
                displayObject(selected.ID, color, LayerModel.VM_OUTLINE);
            }
        }
        #endregion // OperationController Members

        /// <summary>Filter the current selection according to my type filter...
        /// </summary>
        /// <returns>Returns list of filtered outlines.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<BaseDescriptorObject> filterSelected()
        {
            IDictionary<ObjectType, IList<int>> selectedByType = UILogicController.SelectionController.SelectedByTypes();

            IDocument doc = UILogicController.Document;
            IList<BaseDescriptorObject> filteredItems = new List<BaseDescriptorObject>();
            if ((selectedByType != null) && (selectedByType.Count > 0))
            {
                // The order of myTypes sets the order of the result; an ID listed under more than
                // one accepted type is added once for each.
                foreach (ObjectType type in myTypes)
                {
                    if (selectedByType.ContainsKey(type))
                    {
                        // found selected (acceptable) object(s)...
                        foreach (int objID in selectedByType[type])
                        {
                            filteredItems.Add(new BaseDescriptorObject(objID, doc.GetObjectName(objID)));
                        }
                    }
                }
            }
            return filteredItems;
        }

        /// <summary>Display object in given mode and given color.
        /// </summary>
        /// <param name="theObjID">Object to be displayed.
        /// </param>
        /// <param name="theColor">Display color of object.
        /// </param>
        /// <param name="theMode">Display mode of object.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void displayObject(int theObjID, Color theColor, int theMode)
        {
            myView.SetColor(theObjID, theColor);
            myView.SetDisplayMode(theObjID, theMode);
        }

        /// <summary>Restore previous doc-color and doc-mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void restoreView()
        {
            List<int> allInnerOuters = new List<int>();
            FormBooleanBase topForm = OperationView as FormBooleanBase;

            // get inner and outer list to allow restoring...
            allInnerOuters.AddRange(topForm.OuterShapes);
            allInnerOuters.AddRange(topForm.InnerShapes);

            foreach (int objID in allInnerOuters)
            {
                // Objects that were never highlighted have no saved entry and keep their current
                // look.
                if (myColorObjMap.ContainsKey(objID))
                {
                    displayObject(objID, myColorObjMap[objID], myModeObjMap[objID]);
                }
            }

            // clear map
            myColorObjMap.Clear();
            myModeObjMap.Clear();
        }

        /// <summary>Update internal object list and display color of given objects according to callers information.
        /// </summary>
        /// <param name="theObjects">Objects to be updated.
        /// </param>
        /// <param name="theColor">Display color of given objects.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateObjects(IList<int> theObjects, Color theColor)
        {
            // check if there wasn't any selected object ahead...
            if (theObjects == null || theObjects.Count == 0)
            {
                return;
            }

            FormBooleanBase topForm = OperationView as FormBooleanBase;
            foreach (int objID in theObjects)
            {
                // A descriptor needs only the ID here, so an empty name is enough for RemoveShape.
                BaseDescriptorObject currObj = new BaseDescriptorObject(objID, String.Empty);

                // avoid select outline of deleted objects
                if (myView.IsDisplayed(objID))
                {
                    // graphic feedback...
                    if (!myColorObjMap.ContainsKey(currObj.ID))
                    {
                        myColorObjMap.Add(currObj.ID, myView.GetColor(currObj.ID));
                        myModeObjMap.Add(currObj.ID, myView.GetDisplayMode(currObj.ID));
                    }

                    displayObject(objID, theColor, LayerModel.VM_OUTLINE);
                }
                else
                {
                    topForm.RemoveShape(currObj);
                }
            }
        }
        #region internals...

        /// <summary>Popup-request manager.
        /// </summary>
        /// <remarks>This event handler forwards the request to open the context-menu on operation's view.
        /// </remarks>
        /// <param name="sender">Sender of the event.
        /// </param>
        /// <param name="e">Argument of the event which contains the menu which has to be initialized...
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onPopupRequested(object sender, PopupEventArgs e)
        {
            myPopupController.OnPopupRequested(sender, e);
        }

        /// <summary>
        /// Removes the item which is currently selected in topform.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveCurrentObject()
        {
            FormBooleanBase topForm = OperationView as FormBooleanBase;
            BaseDescriptorObject selectedItem = topForm.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            int objID = selectedItem.ID;

            topForm.RemoveShape(selectedItem);

            // The original look is restored only when a saved entry exists. The entry stays in the
            // maps until restoreView clears them.
            if (myColorObjMap.ContainsKey(objID))
            {
                displayObject(objID, myColorObjMap[objID], myModeObjMap[objID]);
            }
        }

        /// <summary>Key-down manager.
        /// </summary>
        /// <param name="theSender">Sender of the event.
        /// </param>
        /// <param name="theArgs">Argument of the event which contains the pressed key.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onKeyDown(object theSender, KeyEventArgs theArgs)
        {
            if (theArgs.KeyCode == Keys.Escape)
            {
                // Escape aborts the whole operation; marking the key handled keeps the main frame
                // from acting on it again.
                Abort();
                theArgs.Handled = true;
            }
            else if (theArgs.KeyCode == Keys.Delete)
            {
                // Delete only takes the current item out of the shape lists and never deletes
                // document objects.
                RemoveCurrentObject();
                theArgs.Handled = true;
            }
        }

        #endregion // internals...

        /// <summary>!!!Internal use only!!!
        /// </summary>
        private partial class PopupController : global::GALDELIO.Core.UI.Common.PopupController
        {
            private enum CommandID
            {
                Delete
            }

            private OperationBooleanBase myOperation;

            /// <summary>Constructor of class PopupController.
            /// </summary>
            /// <param name="theOperation">Pointer to operation.
            /// </param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public PopupController(OperationBooleanBase theOperation)
            {
                myOperation = theOperation;
                // Only index 0 is filled; fillPopupMenu adds this single Delete entry.
                myMenuItems[0] = new ToolStripMenuItem(TranslationController.tr(@"Delete", typeof(OperationBooleanBase)));
                myMenuItems[0].Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.Edit_Delete.ToBitmap();

                EventHandler handler = new EventHandler(OnCommandSelected);

                foreach (ToolStripMenuItem item in myMenuItems.Values)
                {
                    item.Click += handler;
                }
            }

            /// <summary>fillPopupMenu implementation of PropertyPopupController-class.
            /// </summary>
            /// <param name="thePopupMenu">The menu which gets its items added by this method.
            /// </param>
            /// <param name="theViewType">Enumerator which shows which view has fired the popup event.
            /// </param>
            /// <param name="theObjectIds">List of ids of objects which were selected while the popup event was fired.
            /// </param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void fillPopupMenu(ContextMenuStrip thePopupMenu, ViewType theViewType, IList<int> theObjectIds)
            {
                if (thePopupMenu == null)
                {
                    return;
                }

                thePopupMenu.Items.Add(myMenuItems[0]);
            }

            /// <summary>Handles whenever a menu item is selected.
            /// </summary>
            /// <param name="sender">Originator of the action.
            /// </param>
            /// <param name="e">Any arguments, if none provided "EventArgs.Empty" is passed.
            /// </param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void OnCommandSelected(object sender, EventArgs e)
            {
                // Only the Delete command is acted on; any other ID is ignored.
                CommandID id = (CommandID)getIDForMenuItem(sender);

                if (id == CommandID.Delete)
                {
                    myOperation.RemoveCurrentObject();
                }
            }
        }
    }
}

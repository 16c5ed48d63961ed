using System;
using System.Collections.Generic;
using System.Drawing;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
namespace GALDELIO.Core.UI
{
    /// <summary>
    /// a ui operation for displaying selected objects in a view element
    /// </summary>
    public class OperationDisplay : OperationController
    {
        /// <summary>
        /// this implements the mode - the view type will be displayed or not.
        /// </summary>
        protected Dictionary<ViewType, Int32> myViewTypesToDisplayModes;

        /// <summary>
        /// instantiates the operation with a single view type and the default display mode
        /// </summary>
        /// <param name="theOperationId"></param>
        /// <param name="theViewType"></param>
        public OperationDisplay(int theOperationId, ViewType theViewType)
            : this(theOperationId, theViewType, -1)
        {
        }

        /// <summary>
        /// instantiates the operation with a single view type and a display mode
        /// </summary>
        /// <param name="theOperationId"></param>
        /// <param name="theViewType"></param>
        /// <param name="theDisplayMode"></param>
        public OperationDisplay(int theOperationId, ViewType theViewType, Int32 theDisplayMode)
            : base(theOperationId)
        {
            // Each view type can be added only once, because Dictionary.Add throws on a duplicate
            // key.
            myViewTypesToDisplayModes = new Dictionary<ViewType, int>();
            AddViewType(theViewType, theDisplayMode);
        }

        /// <summary>
        /// add another view type
        /// </summary>
        /// <param name="theViewType"></param>
        /// <param name="theDisplayMode"></param>
        public void AddViewType(ViewType theViewType, Int32 theDisplayMode)
        {
            myViewTypesToDisplayModes.Add(theViewType, theDisplayMode);
        }

        /// <summary>
        /// the view types with their display modes (the live dictionary)
        /// </summary>
        public Dictionary<ViewType, Int32> GetViewTypes()
        {
            return myViewTypesToDisplayModes;
        }

        /// <summary>
        /// determines, whether the predecessors of this undo item must be undone or not
        /// </summary>
        /// <returns></returns>
        public override bool IsGranted()
        {
            return true;
        }

        /// <summary>
        /// Determines whether the specified object can be displayed
        /// </summary>
        /// <param name="theType">Object type to check.</param>
        /// <returns></returns>
        protected virtual Boolean isDisplayableObjectType(ObjectType theType)
        {
            return theType == ObjectType.CONTOUR ||
                theType == ObjectType.PATTERN ||
                theType == ObjectType.GRAPHICOBJECT ||
                theType == ObjectType.BITMAPFILTER ||
                theType == ObjectType.ERRORLOGOUTPUT ||
                theType == ObjectType.OUTLINE;
        }

        /// <summary>
        /// Converts a list of selected objects into list of displayable objects, expaning toolpaths to objects it stores.
        /// </summary>
        /// <returns>Filtered list of object ids to display.</returns>
        protected IList<Int32> getObjectsToBeDisplayed()
        {
            // Keeps the selection order; a toolpath is replaced by the objects returned for it,
            // and other types are dropped.
            IList<Int32> selectedObjectsIds = UILogicController.SelectionController.Selected();
            List<Int32> retVal = new List<int>(selectedObjectsIds.Count);
            IDocument currentDocument = UILogicController.Document;
            foreach (Int32 selectedObjectId in selectedObjectsIds)
            {
                ObjectType type = currentDocument.GetObjectType(selectedObjectId);
                if (isDisplayableObjectType(type))
                {
                    retVal.Add(selectedObjectId);
                }
                else if (type == ObjectType.TOOLPATH)
                {
                    // Relies on the current document being an OccDocument; with any other kind,
                    // null is passed.
                    retVal.AddRange(AlgoModel.GetToolpaths((currentDocument as OccDocument), selectedObjectId));
                }
            }
            return retVal;
        }

        /// <summary>
        /// starts the command operation
        /// </summary>
        protected override void startOperation()
        {
            IProgressable progressable = UILogicController.Progressable;
            DisplayController displayController = UILogicController.DisplayController;

            IList<Int32> objectsToBeDisplayed = getObjectsToBeDisplayed();
            try
            {
                // Every view of every registered type gets the same object list, and the selection
                // is synchronised per view type after its views are drawn.
                foreach (KeyValuePair<ViewType, Int32> entry in myViewTypesToDisplayModes)
                {
                    IList<IDisplayView> displayViews = displayController.DisplayViews(entry.Key);
                    foreach (IDisplayView displayView in displayViews)
                    {
                        displayView.Display(objectsToBeDisplayed, entry.Value, Color.Empty, progressable);
                    }
                    UILogicController.SelectionController.SyncSelected(entry.Key);
                }
            }
            catch (System.OutOfMemoryException)
            {
                // We are running out of memory: report it depending on the current video quality setting.
                var videoPerformanceMode = (PerformanceQualitySettings)UILogicController.PreferencesController.GetIntegerValue(null, (int)UILogicController.Parameter.VIDEO_PERFORMANCE_MODE);
                if (videoPerformanceMode == PerformanceQualitySettings.SETTING_LOW_QUALITY)
                {
                    // This event means that we ran out of memory in low quality mode.
                    UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_LOW_MEMORY_DURING_DISPLAYING_FINAL", this));
                }
                else
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_LOW_MEMORY_DURING_DISPLAYING", this));
                }
            }
            catch (Exception e)
            {
                if (progressable != null)
                {
                    progressable.Reset();
                }
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, "Failed to display selected objects.", e);
            }
            // The operation commits even when displaying failed, since the failure has already
            // been reported to the user.
            Commit();
        }

        /// <summary>
        /// operation was executed as single operation
        /// </summary>
        protected override void abortOperation() { }

        /// <summary>
        /// operation was committed after complete execution
        /// </summary>
        protected override void commitOperation() { }

        /// <summary>
        /// operation is stopped to execute a sub operation
        /// </summary>
        protected override void stopOperation() { }

        /// <summary>
        /// operation resumes operation
        /// </summary>
        protected override void resumeOperation() { }

        /// <summary>
        /// operation suspends to execute a sub operation
        /// </summary>
        protected override void suspendOperation() { }

        public override string ToString()
        {
            return OperationStack.ToString(this);
        }
    }
}

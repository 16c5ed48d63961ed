using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.OCC;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.Utility.EventArgs;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Controller for the popup menus of the views
    /// </summary>
    public class PopupController : GALDELIO.Core.UI.Common.PopupController
    {
        protected const int MaxNumberOfAnalizedObjects = 20;

        private InsulationAlgo myMillModel = null;
        private ConvertToolpathAlgo myConvertModel = null;
        private DrillingAlgo myDrillAlgo = null;
        private DispensingAlgo myDispAlgo = null;
        private BRepModel myBRepModel = null;
        private PhaseModel myPhaseModel = null;

        protected ToolModel myToolModel = null;
        protected ToolpathModel myToolpathModel = null;

        /// <summary>
        /// initializes a new PopupController
        /// </summary>
        /// <param name="theTracker">the OperationTracker holding the MenuStrip's and the current OccDocument</param>
        public PopupController(OperationTracker theTracker)
        {
            // The models start without a document. onDocumentSet assigns it once the DocumentSet
            // event is raised.
            myToolModel = new ToolModel(null);
            myMillModel = new InsulationAlgo(null);
            myConvertModel = new ConvertToolpathAlgo(null);
            myDrillAlgo = new DrillingAlgo(null);
            myDispAlgo = new DispensingAlgo(null);
            myBRepModel = new BRepModel(null);
            myPhaseModel = new PhaseModel(null);
            myToolpathModel = new ToolpathModel(null);
            // -----------------
            GALDELIO.Core.UI.UILogicController.Instance.DocumentSet += new EventHandler<DocumentEventArgs>(onDocumentSet);
            // -----------------
            createMenuItem((int)OperationID.Display2D, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID.Hide2D, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID.Display3D, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID.Hide3D, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID.Transform, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Toolbar_TransformObjects, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.Import, "@IDS_MM_3D_IMPORT", new System.Drawing.Icon(CoreResources.Icons.File_Import, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.Reimport, "@IDS_MM_3D_REIMPORT", new System.Drawing.Icon(CoreResources.Icons.File_Reimport, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.Delete, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Edit_Delete, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.Export, "@IDS_MM_3D_EXPORT", new System.Drawing.Icon(CoreResources.Icons.File_Export, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.ToolLibrary, "@IDS_TOOL_LIBRARY_SETUP", new System.Drawing.Icon(CoreResources.Icons.Edit_Toollibrary, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.ApertureLists, "@IDS_APERTURE_LIST", new System.Drawing.Icon(CoreResources.Icons.Edit_Aperturelibrary, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.Cut, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Edit_Cut, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.Copy, "@IDS_COPY", new System.Drawing.Icon(CoreResources.Icons.Edit_Copy, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.Paste, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Edit_Paste, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.AssignTool, "@IDS_EDIT_TOOL", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.CurveCombine, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Modify_Curve_Combine, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.CurveClose, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Modify_Curve_Close, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.FilterCurve, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.ConvertToPolygon, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Modify_Convert_Polygon, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.ConvertToPath, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Modify_Convert_Path, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.NewPhase, "@IDS_RENAME_LAYER", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.ProcessToolpath, "@IDS_CREATE_CUTTING_PROCESS", new System.Drawing.Icon(CoreResources.Icons.Operate_ProzessSelected, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.ProcessAll, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.Process_Following, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.CreateOpenPath, "@IDS_INSERT_OPEN_PATH", new System.Drawing.Icon(CoreResources.Icons.Insert_InsertPath, 24, 24).ToBitmap(), theTracker, true);
            createMenuItem((int)OperationID2DBase.CreateClosedPath, "@IDS_INSERT_CLOSED_PATH", new System.Drawing.Icon(CoreResources.Icons.Insert_InsertClosedPath, 24, 24).ToBitmap(), theTracker, true);
            createMenuItem((int)OperationID2DBase.CreatePolygon, "@IDS_INSERT_POLYGONAL_AREA", new System.Drawing.Icon(CoreResources.Icons.Insert_InsertPolygon, 24, 24).ToBitmap(), theTracker, true);
            createMenuItem((int)OperationID2DBase.CreateRectangle, "@IDS_INSERT_RECTANGLE", new System.Drawing.Icon(CoreResources.Icons.Insert_InsertRectangle, 24, 24).ToBitmap(), theTracker, true);
            createMenuItem((int)OperationID2DBase.CreateCircle, "@IDS_INSERT_CIRCLE", new System.Drawing.Icon(CoreResources.Icons.Insert_InsertCircle, 24, 24).ToBitmap(), theTracker, true);
            createMenuItem((int)OperationID2DBase.CreateCirclePath, "@IDS_INSERT_CIRCLE_PATH", new System.Drawing.Icon(CoreResources.Icons.Insert_InsertCirclePath, 24, 24).ToBitmap(), theTracker, true);
            createMenuItem((int)OperationID2DBase.DefineText, "@IDS_INSERT_TEXT", new System.Drawing.Icon(CoreResources.Icons.Insert_InsertTextObject, 24, 24).ToBitmap(), theTracker, true);
            createMenuItem((int)OperationID2DBase.StepAndRepeat, "@IDS_STEP_REPEAT", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.ConvertTo2D, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.Placement, "@IDS_CURVE", new System.Drawing.Icon(CoreResources.Icons.Placement, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.MaterialProperties, "@IDS_MATERIAL_SIZE", new System.Drawing.Icon(CoreResources.Icons.Operate_Material_Size, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.MaterialPlacement, "@IDS_MATERIAL_SETTINGS", new System.Drawing.Icon(CoreResources.Icons.Material_Settings, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.MachineConnect, "@IDS_MACHINE_PROCESSING", new System.Drawing.Icon(CoreResources.Icons.Operate_ProzessAll, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.Measure, "@IDS_MEASUREDISTANCE", new System.Drawing.Icon(CoreResources.Icons.MeasureDistancebetween2Points, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.SaveMessages, "@IDS_UNREADABLE", new System.Drawing.Icon(CoreResources.Icons.File_Export, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID.ClearMessages, "@IDS_CLEAR_OOB", new System.Drawing.Icon(CoreResources.Icons.FaultMon_Clear, 24, 24).ToBitmap(), theTracker, false);
            createMenuItem((int)OperationID2DBase.SelectAll, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.SelectedLayersVidible, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.SelectedLayersInvidible, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.SelectedLayersSelectable, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.SelectedLayersNotSelectable, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.OnlySelectedLayersVisible, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.SelectedLayersInvertSelection, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.MoveToolpathDown, "@IDS_UNREADABLE", null, theTracker, false);
            createMenuItem((int)OperationID2DBase.MoveToolpathUp, "@IDS_UNREADABLE", null, theTracker, false);
            // -----------------
            myMenuItems[(int)OperationID2DBase.SelectByAperture] = new ToolStripMenuItem(TranslationController.tr("@IDS_UNREADABLE", this));
            myMenuItemsStrKeys[(int)OperationID2DBase.SelectByAperture] = "@IDS_UNREADABLE";
            myMenuItems[(int)OperationID2DBase.SelectByAperture].Click += new EventHandler(OnSelectByAperture);
            myMenuItems[(int)OperationID2DBase.AssignToPhase] = new ToolStripMenuItem(TranslationController.tr("@IDS_ASSIGN_TO_PHASE", this));
            myMenuItemsStrKeys[(int)OperationID2DBase.AssignToPhase] = "@IDS_ASSIGN_TO_PHASE";
            myMenuItems[(int)OperationID2DBase.AssignToLayer] = new ToolStripMenuItem(TranslationController.tr("@IDS_UNREADABLE", this));
            myMenuItemsStrKeys[(int)OperationID2DBase.AssignToLayer] = "@IDS_UNREADABLE";
            myMenuItems[(int)OperationID2DBase.CopyToLayer] = new ToolStripMenuItem(TranslationController.tr("@IDS_UNREADABLE", this));
            myMenuItemsStrKeys[(int)OperationID2DBase.CopyToLayer] = "@IDS_UNREADABLE";
            myMenuItems[(int)OperationID2DBase.ConvertPathToToolpath] = new ToolStripMenuItem(TranslationController.tr("@IDS_ASSIGN_TOOL", this));
            myMenuItemsStrKeys[(int)OperationID2DBase.ConvertPathToToolpath] = "@IDS_ASSIGN_TOOL";
            myMenuItems[(int)OperationID2DBase.ConvertTo2D] = new ToolStripMenuItem(TranslationController.tr("@IDS_UNREADABLE", this));
            myMenuItemsStrKeys[(int)OperationID2DBase.ConvertTo2D] = "@IDS_UNREADABLE";
            myMenuItems[(int)OperationID2DBase.ToolAttachment] = new ToolStripMenuItem(TranslationController.tr("@IDS_SELECT_TOOL", this), new System.Drawing.Icon(CoreResources.Icons.Select_SelectTool, 24, 24).ToBitmap());
            myMenuItemsStrKeys[(int)OperationID2DBase.ToolAttachment] = "@IDS_SELECT_TOOL";
            // -----------------
            createMenuItemWithParameter((int)OperationID2DBase.PolygonSelectionRollback, "@IDS_UNREADABLE", new System.Drawing.Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.PolygonSelection_Back, 24, 24).ToBitmap(), theTracker, false);
            createMenuItemWithParameter((int)OperationID2DBase.PolygonSelectionConfirm, "@IDS_CREATE_POLYGON", new System.Drawing.Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.PolygonSelection_Confirm, 24, 24).ToBitmap(), theTracker, false);
            createMenuItemWithParameter((int)OperationID2DBase.PolygonSelectionCancel, "@IDS_UNREADABLE", new System.Drawing.Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.PolygonSelection_Cancel, 24, 24).ToBitmap(), theTracker, false);
        }
    
        /// <summary>
        /// the eventhandler listening on DocumentSet events from the UILogicController
        /// </summary>
        /// <param name="theSender">the sender of this event</param>
        /// <param name="theArgs">the args holding the OccDocument or null</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void onDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            OccDocument theDocument;
            if (theArgs != null)
                theDocument = theArgs.Document as OccDocument;
            else
                theDocument = null;
            // All models follow the current document. When the event carries no document, or one
            // that is not an OccDocument, the models get null.
            myToolModel.Document = theDocument;
            myMillModel.Document = theDocument;
            myConvertModel.Document = theDocument;
            myDrillAlgo.Document = theDocument;
            myDispAlgo.Document = theDocument;
            myBRepModel.Document = theDocument;
            myPhaseModel.Document = theDocument;
            myToolpathModel.Document = theDocument;
        }
    
        /// <summary>
        /// Fills the <see cref="PopupController"/> with menu items.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void fillPopupMenu(ContextMenuStrip thePopup, ViewType theViewType, IList<int> theSelectedObjects)
        {
            // Nothing is shown while the machine is operating. The base implementation always
            // returns false, so this only takes effect through an override.
            if (thePopup == null || isMachineOperating())
                return;

            if (theViewType == ViewType.FaultMonitorView)
            {
                thePopup.Items.Add(myMenuItems[(int)OperationID.SaveMessages]);
                thePopup.Items.Add(myMenuItems[(int)OperationID.ClearMessages]);
            }
            else if (theViewType == ViewType.SurfaceQualityView)
            {
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.SelectedLayersVidible]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.SelectedLayersInvidible]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.SelectedLayersSelectable]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.SelectedLayersNotSelectable]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.OnlySelectedLayersVisible]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.SelectedLayersInvertSelection]);
            }
            else
            {
                // Only the first display view of the requested type decides whether polygon
                // selection is active.
                IList<IDisplayView> viewControllers = GALDELIO.Core.UI.UILogicController.DisplayController.DisplayViews(theViewType);
                if (viewControllers.Count > 0)
                {
                    ViewController vc = viewControllers[0] as ViewController;
                    // While polygon selection is in progress, the popup offers only its three
                    // entries (back, confirm and cancel), and all selection-based entries are suppressed.
                    if (vc != null && vc.IsSupportPolygonSelection() && vc.IsPolygonSelectionActive())
                    {
                        int separatorIndex = 0;
                        // The view type is placed in the Tag. These items were connected with
                        // their parameter in the Tag, so the operation receives the view on which
                        // the popup was opened.
                        myMenuItems[(int)OperationID2DBase.PolygonSelectionRollback].Tag = theViewType;
                        thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.PolygonSelectionRollback]);
                        thePopup.Items.Add(getSeparator(separatorIndex++));
                        myMenuItems[(int)OperationID2DBase.PolygonSelectionConfirm].Tag = theViewType;
                        thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.PolygonSelectionConfirm]);
                        thePopup.Items.Add(getSeparator(separatorIndex++));
                        myMenuItems[(int)OperationID2DBase.PolygonSelectionCancel].Tag = theViewType;
                        thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.PolygonSelectionCancel]);
                        return;
                    }
                }

                IDictionary<ObjectType, IList<int>> theSelected;
                // With no explicit list of ids, the current selection is used, already grouped by
                // type. Otherwise the given ids are grouped against the current document.
                if (theSelectedObjects == null)
                    theSelected = GALDELIO.Core.UI.UILogicController.SelectionController.SelectedByTypes();
                else
                    theSelected = ObjectsUtilities.SortObjectsByType(GALDELIO.Core.UI.UILogicController.Document, theSelectedObjects);
                int cnt = 0;
                // Null per-type lists are skipped, so cnt counts only real ids. For example,
                // {CurveGroup: [3, 4], Ink: null} gives cnt = 2.
                if (theSelected != null && theSelected.Count > 0)
                {
                    foreach (IList<int> l in theSelected.Values)
                    {
                        if (l != null)
                            cnt += l.Count;
                    }
                }
                int sepCounter = 0;
                // The machine process view builds its menu entirely in createMachiningViewMenu and
                // skips both the selection-based entries and the material-size entry.
                if (theViewType == ViewType.MachineProcessView)
                {
                    createMachiningViewMenu(thePopup, ref sepCounter, theSelected, cnt);
                    return;
                }

                // An empty selection offers measure, paste and select all in place of the object
                // entries.
                if (cnt > 0)
                {
                    // The single-selection entries come first, so display, clipboard and other
                    // entries follow after them.
                    if (cnt == 1)
                    { //if only one object is selected then we can add some special menuentries
                        createSingleSelectionMenu(thePopup, ref sepCounter, theSelected);
                    }
                    createDisplayHideMenu(thePopup, ref sepCounter, theSelected);
                    createCutCopyPasteMenu(thePopup, ref sepCounter, theSelected);
                    if (isTransformAvailable(theSelected))
                    {
                        thePopup.Items.Add(getSeparator(sepCounter++));
                        thePopup.Items.Add(myMenuItems[(int)OperationID.Transform]);
                    }
                    if (isStepRepeatAvailable(theSelected))
                    {
                         thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.StepAndRepeat]);
                    }

                    //export menu
                    if (isExportAvailable(theSelected))
                    {
                        thePopup.Items.Add(getSeparator(sepCounter++));
                        thePopup.Items.Add(myMenuItems[(int)OperationID.Export]);
                    }
                    if (isGeomSelection(theSelected))
                    { // check if only objecttype Geom is selected
                        createGeomMenu(thePopup, ref sepCounter, theSelected);
                    }
                    if (isSelection25D(theSelected))
                    {
                        createGeom25Menu(thePopup, ref sepCounter, theSelected);
                    }
                    if (isToolpathSelection(theSelected))
                    {
                        createToolpathMenu(thePopup, ref sepCounter, theSelected);
                    }
                    if (isGroupSelection(theSelected))
                    { //check if only groups are selected
                        thePopup.Items.Add(getSeparator(sepCounter++));
                        thePopup.Items.Add(myMenuItems[(int)OperationID.Reimport]);
                    }
                    //check if toolpaths are contained if yes add the CreateProcess operation
                    if (theSelected.ContainsKey(ObjectType.ToolpathGroup))
                    {
                        // The cutting-process entry appears only when a machine is connected and
                        // not operating.
                        MachineLogicController controller = UILogicController.Instance2DBase.MachineController;
                        if (controller.IsMachineConnected && !isMachineOperating())
                        {
                            thePopup.Items.Add(getSeparator(sepCounter++));
                            thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.ProcessToolpath]);
                        }
                    }

                    //delete
                    if (isDeleteAvailable(theSelected))
                    {
                        thePopup.Items.Add(getSeparator(sepCounter++));
                        thePopup.Items.Add(myMenuItems[(int)OperationID.Delete]);
                    }
                }
                else
                { //if nothing is selected then the following menuentries will be available
                    thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.Measure]);
                    thePopup.Items.Add(getSeparator(sepCounter++));
                    thePopup.Items.Add(myMenuItems[(int)OperationID.Paste]);
                    thePopup.Items.Add(getSeparator(sepCounter++));
                    thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.SelectAll]);
                }

                // The material-size entry is appended in every view handled here, for both empty
                // and non-empty selections, whenever the job is 3D.
                if (MachineProcessDatas.Is3DJob)
                {
                    thePopup.Items.Add(getSeparator(sepCounter++));
                    thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.MaterialProperties]);
                }
            }
        }

        /// <summary>
        /// Returns true, if the machine is working
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isMachineOperating()
        {
            return false;
        }

        /// <summary>
        /// create popup menu for machine process view
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void createMachiningViewMenu(ContextMenuStrip thePopup, ref int theSepCounter, IDictionary<GALDELIO.Core.IContracts.ObjectType, IList<int>> theSelected, int theCount)
        {
        }

        /// <summary>
        /// creates menu for the case that only one object is selected
        /// </summary>
        /// <param name="thePopup">the menustrip to add the special menuentries to</param>
        /// <param name="theSepCounter">the separator index</param>
        /// <param name="theSelected">the list of selected data objects</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void createSingleSelectionMenu(ContextMenuStrip thePopup, ref int theSepCounter, IDictionary<ObjectType, IList<int>> theSelected)
        {
            int currDataView = -1;
            if (theSelected.ContainsKey(ObjectType.DataView))
            {
                // The list under DataView is indexed directly. This method runs only when exactly
                // one object is selected, so the list holds one id.
                currDataView = theSelected[ObjectType.DataView][0];
            }
            // The branch order matters. The data-view roots are checked first, then the object
            // types. Only the first match contributes entries, and each branch returns at once.
            if (currDataView == UILogicController.Instance2DBase.GetDataViewRootObject(ObjectType.CurveGroup))
            {
                thePopup.Items.Add(myMenuItems[(int)OperationID.Import]);
                thePopup.Items.Add(getSeparator(theSepCounter++));
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CreateOpenPath]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CreateClosedPath]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CreatePolygon]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CreateRectangle]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CreateCircle]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CreateCirclePath]);
                // The define-text item is shared between the curve-group root, where it reads as tiling with
                // an icon, and a single Ink, where it reads as edit ink without an icon. Text, key
                // and image must be set again on every use, because the item keeps whatever the
                // last branch assigned.
                myMenuItems[(int)OperationID2DBase.DefineText].Text = TranslationController.tr("@IDS_TILING", this);
                myMenuItemsStrKeys[(int)OperationID2DBase.DefineText] = "@IDS_TILING";
                // The image is assigned here and cleared in the Ink branch. The item created in
                // the constructor gets its icon only through this assignment.
                myMenuItems[(int)OperationID2DBase.DefineText].Image = GALDELIO.Core.UI.Common.CoreResources.Icons.Insert_InsertTextObject.ToBitmap();
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.DefineText]);
                return;
            }
            else if (currDataView == UILogicController.Instance2DBase.GetDataViewRootObject(ObjectType.ApertureTable))
            {
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.ApertureLists]);
                return;
            }
            else if (currDataView == UILogicController.Instance2DBase.GetDataViewRootObject(ObjectType.Layer))
            {
                // The label and key are set again, which restores any text that the new-phase item may
                // carry.
                myMenuItems[(int)OperationID2DBase.NewPhase].Text = TranslationController.tr("@IDS_RENAME_LAYER", this);
                myMenuItemsStrKeys[(int)OperationID2DBase.NewPhase] = "@IDS_RENAME_LAYER";
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.NewPhase]);
                return;
            }
            else if (currDataView == UILogicController.Instance2DBase.GetDataViewRootObject(ObjectType.Tool))
            {
                thePopup.Items.Add(myMenuItems[(int)OperationID.ToolLibrary]);
                return;
            }
            else if (theSelected.ContainsKey(ObjectType.Aperture))
            {
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.SelectByAperture]);
                return;
            }
            else if (theSelected.ContainsKey(ObjectType.Tool))
            {
                // The single selected tool id is read from the first element of its list.
                if (myToolModel.IsPureVirtualTool(theSelected[ObjectType.Tool][0]))
                {
                    // The assign-tool item is relabelled on each popup depending on whether the selected tool
                    // is pure virtual. Because the text persists on the shared item, both branches
                    // set it.
                    myMenuItems[(int)OperationID.AssignTool].Text = TranslationController.tr("@IDS_EDIT_VIRTUAL_TOOL", this);
                    myMenuItemsStrKeys[(int)OperationID.AssignTool] = "@IDS_EDIT_VIRTUAL_TOOL";
                }
                else
                {
                    myMenuItems[(int)OperationID.AssignTool].Text = TranslationController.tr("@IDS_EDIT_TOOL", this);
                    myMenuItemsStrKeys[(int)OperationID.AssignTool] = "@IDS_EDIT_TOOL";
                }
                thePopup.Items.Add(myMenuItems[(int)OperationID.AssignTool]);
                thePopup.Items.Add(getSeparator(theSepCounter++));
                return;
            }
            else if (theSelected.ContainsKey(ObjectType.Ink))
            {
                myMenuItems[(int)OperationID2DBase.DefineText].Text = TranslationController.tr("@IDS_EDIT_INK", this);
                myMenuItemsStrKeys[(int)OperationID2DBase.DefineText] = "@IDS_EDIT_INK";
                myMenuItems[(int)OperationID2DBase.DefineText].Image = null;
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.DefineText]);
                thePopup.Items.Add(getSeparator(theSepCounter++));
                return;
            }
            else if (theSelected.ContainsKey(ObjectType.Layer))
            {
                myMenuItems[(int)OperationID2DBase.NewPhase].Text = TranslationController.tr("@IDS_RENAME_LAYER", this);
                myMenuItemsStrKeys[(int)OperationID2DBase.NewPhase] = "@IDS_RENAME_LAYER";
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.NewPhase]);
                thePopup.Items.Add(getSeparator(theSepCounter++));
                return;
            }
        }

        /// <summary>
        /// checks if the selected objects can be displayed/hidden in the current DisplayView
        /// </summary>
        /// <param name="theSelected">a dictionary holding the objecttypes as keys and lists of corresponding ids as values</param>
        /// <returns>true if the selected objects can be displayed/hidden ,otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool canBeDisplayed(IDictionary<ObjectType, IList<int>> theSelected, ViewType theViewType)
        {
            // A null or empty selection can never be displayed or hidden.
            if (theSelected == null || theSelected.Count == 0)
                return false;

            // Only the 2D and 3D views support show and hide. Any other view type always yields
            // false.
            if (theViewType == ViewType.TwoDimensionView || theViewType == ViewType.ThreeDimensionView)
            {
                if (theSelected.ContainsKey(ObjectType.CurveGroup) || theSelected.ContainsKey(ObjectType.Ink) 
                    || theSelected.ContainsKey(ObjectType.Additional) || theSelected.ContainsKey(ObjectType.ToolpathGroup) || theSelected.ContainsKey(ObjectType.BRepGroup))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// creates menuitems to display/hide objects
        /// </summary>
        /// <param name="thePopup">the menustrip to add the menuitems to</param>
        /// <param name="theSepCounter">the separator index</param>
        /// <param name="theSelected">the list of selected data objects</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void createDisplayHideMenu(ContextMenuStrip thePopup, ref int theSepCounter, IDictionary<ObjectType, IList<int>> theSelected)
        {
            bool twodVisible = false;
            bool twodInvisible = false;
            bool threeDVisible = false;
            bool threeDInvisible = false;

            bool tdViewCanBeDisplayed = canBeDisplayed(theSelected, ViewType.TwoDimensionView);
            bool threedViewCanBeDisplayed = canBeDisplayed(theSelected, ViewType.ThreeDimensionView);
            if (tdViewCanBeDisplayed || threedViewCanBeDisplayed)
            {
                GALDELIO.Core.UI.Common.DisplayController dc = GALDELIO.Core.UI.UILogicController.DisplayController;

                int checkedObjects = 0;
                foreach (IList<int> list in theSelected.Values)
                {
                    if (list != null && list.Count > 0)
                    {
                        foreach (int id in list)
                        {
                            ++checkedObjects;
                            if (tdViewCanBeDisplayed)
                            {
                                if (dc.IsDisplayed(id, ViewType.TwoDimensionView))
                                    twodVisible = true;
                                else
                                    twodInvisible = true;
                                // When only the 2D view applies, seeing one visible and one
                                // invisible object already settles both 2D flags, so the remaining
                                // ids need not be queried.
                                if (!threedViewCanBeDisplayed)
                                {
                                    if (twodVisible && twodInvisible)
                                        break;
                                }
                            }
                            if (threedViewCanBeDisplayed)
                            {
                                if (dc.IsDisplayed(id, ViewType.ThreeDimensionView))
                                    threeDVisible = true;
                                else
                                    threeDInvisible = true;
                                if (!tdViewCanBeDisplayed)
                                {
                                    if (threeDVisible && threeDInvisible)
                                        break;
                                }
                            }
                            // When both views are relevant, the inner loop stops only after both
                            // views have been seen both visible and invisible. Stopping after one
                            // view would leave the other view's flags incomplete.
                            if (twodVisible && twodInvisible && threeDInvisible && threeDVisible)
                                break;
                            // Once more than MaxNumberOfAnalizedObjects (20) ids have been
                            // checked, all four flags are forced to true so that show and hide
                            // entries are offered for both views. This keeps the number of
                            // IsDisplayed queries small on a large selection. With 25 selected
                            // objects, the loop stops after the 21st id and the flags no longer
                            // reflect the real visibility.
                            if (checkedObjects > MaxNumberOfAnalizedObjects)
                            {
                                twodVisible = twodInvisible = threeDInvisible = threeDVisible = true;
                            }
                        }
                    }

                    // The inner break only leaves the loop over ids. The same exit test is
                    // repeated here so that the loop over the per-type lists also stops.
                    if (twodVisible && twodInvisible && !threedViewCanBeDisplayed ||
                        threeDInvisible && threeDVisible && !tdViewCanBeDisplayed ||
                        twodVisible && twodInvisible && threeDInvisible && threeDVisible)
                        break;
                }

                // A separator is added only when entries are already present, so the popup never
                // starts with a separator. The same check before the 3D group keeps the 2D and 3D
                // entries apart.
                if (thePopup.Items.Count > 0)
                    thePopup.Items.Add(getSeparator(theSepCounter++));
                // An invisible object offers the display entry, and a visible one the hide entry. A mixed
                // selection gets both entries.
                if (twodInvisible)
                    thePopup.Items.Add(myMenuItems[(int)OperationID.Display2D]);
                if (twodVisible)
                    thePopup.Items.Add(myMenuItems[(int)OperationID.Hide2D]);

                if (thePopup.Items.Count > 0)
                    thePopup.Items.Add(getSeparator(theSepCounter++));
                if (threeDInvisible)
                    thePopup.Items.Add(myMenuItems[(int)OperationID.Display3D]);
                if (threeDVisible)
                    thePopup.Items.Add(myMenuItems[(int)OperationID.Hide3D]);
            }
        }

        /// <summary>
        /// creates cut, copy and paste menuitems
        /// </summary>
        /// <param name="thePopup">the menustrip to add the menuitems to</param>
        /// <param name="theSepCounter">the separator index</param>
        /// <param name="theSelected">the list of selected data objects</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void createCutCopyPasteMenu(ContextMenuStrip thePopup, ref int theSepCounter, IDictionary<ObjectType, IList<int>> theSelected)
        {
            bool canCopy = false;
            // When no clipboard copy operation is registered, canCopy stays false and no
            // clipboard entries are added.
            OperationClipboard opClipBoard = GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)OperationID.Copy) as OperationClipboard;
            if (opClipBoard != null)
            {
                // One copyable type is enough to enable cut and copy for the whole selection. Both
                // entries are then offered together.
                foreach (ObjectType objType in theSelected.Keys)
                {
                    canCopy = opClipBoard.CanCopy(objType);
                    if (canCopy)
                        break;
                }
            }
            if (canCopy)
            {
                thePopup.Items.Add(getSeparator(theSepCounter++));
                thePopup.Items.Add(myMenuItems[(int)OperationID.Cut]);
                thePopup.Items.Add(myMenuItems[(int)OperationID.Copy]);
            }
        }

        /// <summary>
        /// creates the menuitems for selected geometry objects
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void createGeomMenu(ContextMenuStrip thePopup,ref int theSepCounter,IDictionary<ObjectType, IList<int>> theSelected)
        {
            // Curve-only selections get the curve and conversion entries. A mix with Ink gets only
            // the layer entries.
            if (theSelected.Count == 1 && theSelected.ContainsKey(ObjectType.CurveGroup))
            { // only one object type selected
                thePopup.Items.Add(getSeparator(theSepCounter++));
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CurveClose]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.CurveCombine]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.FilterCurve]);
                thePopup.Items.Add(getSeparator(theSepCounter++));
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.ConvertToPolygon]);
                thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.ConvertToPath]);
                insertMenuItemWithTools(thePopup, ref theSepCounter, (int)OperationID2DBase.ConvertPathToToolpath);
            }
            /* insert layers popup menu*/
            thePopup.Items.Add(getSeparator(theSepCounter++));
            // The separator counter is passed by value here. Separators created inside these calls
            // do not advance the caller's counter, so the indices they use can repeat ones used
            // later.
            insertMenuItemWithLayers(thePopup, theSepCounter, (int)OperationID2DBase.AssignToLayer);
            insertMenuItemWithLayers(thePopup, theSepCounter, (int)OperationID2DBase.CopyToLayer);
        }

        /// <summary>
        /// creates the menuitems for selected toolpath objects
        /// </summary>
        /// <param name="thePopup">the menustrip to add the menuitem to </param>
        /// <param name="theSepCounter">index of current separator</param>
        /// <param name="theSelected">list of current selected object types</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void createToolpathMenu(ContextMenuStrip thePopup, ref int theSepCounter, IDictionary<ObjectType, IList<int>> theSelected)
        {
            // Phase and tool entries require that ToolpathGroup is the only selected type. The
            // toolpath up and down entries additionally require exactly one toolpath group.
            if (theSelected.Count == 1 && theSelected.ContainsKey(ObjectType.ToolpathGroup))
            { //if only toolpaths are selected then the following operations are allowed
                thePopup.Items.Add(getSeparator(theSepCounter++));
                insertAssignToPhasesMenu(thePopup, ref theSepCounter, theSelected);
                insertMenuItemWithTools(thePopup, ref theSepCounter, (int)OperationID2DBase.ToolAttachment);
                if (theSelected[ObjectType.ToolpathGroup].Count == 1)
                {
                    thePopup.Items.Add(getSeparator(theSepCounter++));
                    thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.MoveToolpathUp]);
                    thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.MoveToolpathDown]);
                }
            }
        }

        /// <summary>
        /// creates the menuitems for selected 2.5D objects
        /// </summary>
        /// <param name="thePopup">the menustrip to add the menuitem to</param>
        /// <param name="theSepCounter">index of current separator</param>
        /// <param name="theSelected">list of current selected object types</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void createGeom25Menu(ContextMenuStrip thePopup, ref int theSepCounter, IDictionary<ObjectType, IList<int>> theSelected)
        {
        }

        /// <summary>
        /// create a submenu for assignment of a toolpath to a phase
        /// </summary>
        /// <param name="thePopup">the menustrip to add the menuitem to</param>
        /// <param name="theSepCounter">index of current separator</param>
        /// <param name="theSelected">list of current selected object types</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void insertAssignToPhasesMenu(ContextMenuStrip thePopup, ref int theSepCounter, IDictionary<ObjectType, IList<int>> theSelected)
        {
            bool sameType = true;
            // This indexes the first toolpath id directly. The only shown caller reaches this
            // method when the selection holds exactly the ToolpathGroup type. The per-type list
            // must then be non-empty.
            bool is3D = myToolpathModel.Is3D(theSelected[ObjectType.ToolpathGroup][0]);
            foreach (int trpId in theSelected[ObjectType.ToolpathGroup])
            {
                // The result is overwritten on every iteration, so the break on the first mismatch
                // is needed. Without it, a later toolpath with the same type would hide an earlier
                // mismatch.
                sameType = is3D == myToolpathModel.Is3D(trpId);
                if (!sameType)
                    break;

            }

            // The submenu is shown only when at least one phase exists. When none exists, the
            // whole assign-to-phase entry is left out.
            IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(true);

            if (phases != null && phases.Count > 0)
            {// also check if phases are available
                ToolStripMenuItem subItem = myMenuItems[(int)OperationID2DBase.AssignToPhase];
                // The connections of the previous entries are removed before the items are
                // cleared, so that stale items do not stay registered with the OperationTracker.
                // Each popup rebuild then starts from an empty submenu.
                foreach (ToolStripItem item in subItem.DropDownItems)
                {
                    if (item is ToolStripMenuItem)
                    {
                        GALDELIO.Core.UI.UILogicController.OperationTracker.RemoveConnectionObjectToOperationID((int)OperationID2DBase.AssignToPhase, item);
                    }
                }
                subItem.DropDownItems.Clear();
                ToolStripMenuItem mi = new ToolStripMenuItem(TranslationController.tr("@IDS_NEW_PHASE",
                                    this));
                // The phase ID -1 marks the entry that creates a new phase, as opposed to
                // assigning to an existing phase ID.
                mi.Tag = new OperationAssignToPhase.Parameters(-1, null);
                GALDELIO.Core.UI.UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag((int)OperationID2DBase.AssignToPhase, mi, false);
                subItem.DropDownItems.Add(mi);
                // With a mix of 2D and 3D toolpaths only the new-phase entry is offered, because
                // no existing phase can accept both kinds.
                if (sameType)
                { //only if all toolpaths are either 2D or 3D
                    subItem.DropDownItems.Add(getSeparator(theSepCounter++));
                    foreach (PhaseDescriptorObject phase in phases)
                    {
                        // A phase counts as 3D when its Technology is one of these four codes. A
                        // toolpath is listed only under phases of the matching dimension.
                        bool is3dPhase = phase.Technology == 83
                                      || phase.Technology == 82
                                      || phase.Technology == 86
                                      || phase.Technology == 85;

                        if (is3D == is3dPhase)
                        {
                            ToolStripMenuItem smi = new ToolStripMenuItem(phase.Name);
                            smi.Tag = new OperationAssignToPhase.Parameters(phase.ID, null);
                            GALDELIO.Core.UI.UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag((int)OperationID2DBase.AssignToPhase, smi, false);
                            subItem.DropDownItems.Add(smi);
                        }
                    }
                }
                thePopup.Items.Add(subItem);
            }
        }

        /// <summary>
        /// insert tool attachment menu
        /// </summary>
        /// <param name="thePopup">the menustrip to add the menuitem to</param>
        /// <param name="theSepCounter">index of current separator</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected int insertToolAttachmentPopups(ContextMenuStrip thePopup, int theSepCounter)
        {
            // No tool library entries means no attachment submenu. The separator counter is then
            // returned unchanged.
            IList<ToolDescriptorObject> allTools = myToolModel.Tools(OperationTools.LibraryTools);
            if (allTools == null || allTools.Count <= 0)
                return theSepCounter;

            removeSubMenus((int)OperationID2DBase.ToolAttachment);
            ToolStripMenuItem mi = new ToolStripMenuItem(TranslationController.tr("@IDS_TOOL_ATTACHMENT_OPERATION",
                                    this));
            // The tag -1 marks the entry that creates a new tool attachment, in contrast to
            // entries tagged with a tool ID.
            mi.Tag = -1;
            GALDELIO.Core.UI.UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag((int)OperationID2DBase.ToolAttachment, mi, false);
            myMenuItems[(int)OperationID2DBase.ToolAttachment].DropDownItems.Add(mi);
            myMenuItems[(int)OperationID2DBase.ToolAttachment].DropDownItems.Add(getSeparator(theSepCounter++));
            //Add submenus for all library tools
            IList<BaseDescriptorObject> subMenuStrings = new List<BaseDescriptorObject>();
            // The tools are copied into a list of the base descriptor type, because addSubMenus
            // takes only that type.
            foreach (ToolDescriptorObject current in allTools)
            {
                subMenuStrings.Add(new BaseDescriptorObject(current.ID, current.Name));
            }
            addSubMenus((int)OperationID2DBase.ToolAttachment, subMenuStrings);
            thePopup.Items.Add(myMenuItems[(int)OperationID2DBase.ToolAttachment]);

            return theSepCounter;
        }

        /// <summary>
        /// checks if only objects of the given ObjectTypes are selected
        /// </summary>
        /// <param name="theSelected">a list of objecttypes to check</param>
        /// <param name="theObjectTypes">the objecttypes to check for</param>
        /// <returns>true, if all ObjectTypes in the list to check are in the given objecttypes,otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool containsOnly(IDictionary<ObjectType, IList<int>> theSelected, params ObjectType[] theObjectTypes)
        {
            // An empty or null selection counts as not "only" of any type, so every is...Selection
            // helper built on this returns false for it.
            if (theSelected == null || theSelected.Count == 0)
                return false;

            // This is a membership test only. A selection that holds a subset of the given types,
            // for example only Ink for (CurveGroup, Ink), still returns true.
            List<ObjectType> typeList = new List<ObjectType>(theObjectTypes);
            foreach (ObjectType ot in theSelected.Keys)
            {
                if (!typeList.Contains(ot))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// checks if the transform operation is available for the given objecttypes
        /// </summary>
        /// <param name="theSelected">a dictionary holding the objecttypes as keys and lists of corresponding ids as values</param>
        /// <returns>true if the transform operation is available, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isTransformAvailable(IDictionary<ObjectType, IList<int>> theSelected)
        {
            bool allowedTypesPresent = theSelected != null && (theSelected.ContainsKey(ObjectType.CurveGroup) || theSelected.ContainsKey(ObjectType.Additional) ||
                                theSelected.ContainsKey(ObjectType.ToolpathGroup) || theSelected.ContainsKey(ObjectType.Ink) || theSelected.ContainsKey(ObjectType.BRepGroup));

            // A single BRep group of type Additional cannot be transformed. Any other selection
            // containing an allowed type can.
            if (allowedTypesPresent && theSelected.Count == 1 && theSelected.ContainsKey(ObjectType.BRepGroup)
                    && theSelected[ObjectType.BRepGroup].Count == 1)
            {
                return myBRepModel.GetType(theSelected[ObjectType.BRepGroup][0]) != BRepType.Additional;
            }

            return allowedTypesPresent;
        }


        /// <summary>
        /// checks if the step-repeat operation is available for the given objecttypes
        /// </summary>
        /// <param name="theSelected">a dictionary holding the objecttypes as keys and lists of corresponding ids as values</param>
        /// <returns>true if the step-repeat operation is available, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isStepRepeatAvailable(IDictionary<ObjectType, IList<int>> theSelected)
        {
          return theSelected != null && (theSelected.ContainsKey(ObjectType.CurveGroup) ||
                    theSelected.ContainsKey(ObjectType.Additional) ||
                    theSelected.ContainsKey(ObjectType.Ink));
        }

        /// <summary>
        /// checks if the export operation is available for the given objecttypes
        /// </summary>
        /// <param name="theSelected">a dictionary holding the objecttypes as keys and lists of corresponding ids as values</param>
        /// <returns>true if the export operation is available, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isExportAvailable(IDictionary<ObjectType, IList<int>> theSelected)
        {
            return theSelected != null && (theSelected.ContainsKey(ObjectType.CurveGroup) ||
                    theSelected.ContainsKey(ObjectType.ToolpathGroup) ||
                    theSelected.ContainsKey(ObjectType.Ink));
        }

        /// <summary>
        /// checks if the delete operation is available for the given objecttypes
        /// </summary>
        /// <param name="theSelected">a dictionary holding the objecttypes as keys and lists of corresponding ids as values</param>
        /// <returns>true if the delete operation is available, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isDeleteAvailable(IDictionary<ObjectType, IList<int>> theSelected)
        {
            // Deleting is refused only when data-view roots are the sole selected type. A mix that
            // includes DataView still offers delete.
            return theSelected!=null && theSelected.Count > 0 && !containsOnly(theSelected, ObjectType.DataView);
        }

        /// <summary>
        /// check if only geometry objects are selected
        /// </summary>
        /// <param name="theSelected">current selected ObjectTypes</param>
        /// <returns>true if only geometry objects are selected, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isGeomSelection(IDictionary<ObjectType, IList<int>> theSelected)
        {
            return containsOnly(theSelected, ObjectType.CurveGroup, ObjectType.Ink);
        }

        /// <summary>
        /// check if only toolpath objects are selected
        /// </summary>
        /// <param name="theSelected">current selected ObjectTypes</param>
        /// <returns>true if only toolpath objects are selected, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isToolpathSelection(IDictionary<ObjectType, IList<int>> theSelected)
        {
            return containsOnly(theSelected, ObjectType.ToolpathGroup, ObjectType.Toolpath);
        }

        /// <summary>
        /// check if only geometry 25D objects are selected
        /// </summary>
        /// <param name="theSelected">current selected ObjectTypes</param>
        /// <returns>true if only geometry 25D objects are selected, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isSelection25D(IDictionary<ObjectType, IList<int>> theSelected)
        {
            return containsOnly(theSelected, ObjectType.Additional);
        }

        /// <summary>
        /// check if only geometry groups are selected
        /// </summary>
        /// <param name="theSelected">current selected ObjectTypes</param>
        /// <returns>true if only geometry groups are selected, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isGroupSelection(IDictionary<ObjectType, IList<int>> theSelected)
        {
            return containsOnly(theSelected, ObjectType.Group);
        }

        /// <summary>
        /// select all items, which have the same aperture as the selected apertures
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void OnSelectByAperture(object sender, EventArgs e)
        {
            // The select-by-aperture operation is started once for each selected aperture. Selected ids of other
            // types are ignored.
            foreach (int id in GALDELIO.Core.UI.UILogicController.SelectionController.Selected())
            {
                if (GALDELIO.Core.UI.UILogicController.Document.GetObjectType(id) == ObjectType.Aperture)
                {
                    GALDELIO.Core.UI.UILogicController.OperationStack.StartOperation((int)OperationID2DBase.SelectByAperture, new IdEventArgs(id));
                }
            }
        }

        /// <summary>
        /// insert a <see cref="ToolStripMenuItem"/> for a given OperationID with Layer subentries into the given <see cref="ContextMenuStrip"/>
        /// </summary>
        /// <param name="thePopup">the menustrip to insert the menuitem and its subentries into</param>
        /// <param name="theSepCounter">index of current separator</param>
        /// <param name="theOperationID">the operation id of the menuitem</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void insertMenuItemWithLayers(ContextMenuStrip thePopup, int theSepCounter, int theOperationID)
        {
            if (!myMenuItems.ContainsKey(theOperationID))
                return;

            // The old entries are removed before the early return, so an empty layer list leaves
            // the item without entries and keeps it out of the popup.
            removeSubMenus(theOperationID);
            IList<BaseDescriptorObject> subItems = OperationUtilities.GetDocumentSortedLayers(false);

            if (subItems == null || subItems.Count <= 0)
                return;

            addSubMenus(theOperationID, subItems);
            thePopup.Items.Add(getSeparator(theSepCounter++));
            thePopup.Items.Add(myMenuItems[theOperationID]);
        }
        /// <summary>
        /// insert a <see cref="ToolStripMenuItem"/> for a given OperationID with Tool submenus into the given <see cref="ContextMenuStrip"/>
        /// </summary>
        /// <param name="thePopup">the menustrip to insert the menuitem and its subentries into</param>
        /// <param name="theSepCounter">index of current separator</param>
        /// <param name="theOperationID">the operation id of the menuitem</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void insertMenuItemWithTools(ContextMenuStrip thePopup, ref int theSepCounter, int theOperationID)
        {
            if (!myMenuItems.ContainsKey(theOperationID))
                return;

            removeSubMenus(theOperationID);
            // Only the select-tool item gets a leading new-tool entry, tagged -1. The assign-tool
            // item lists library tools only.
            if (theOperationID == (int)OperationID2DBase.ToolAttachment)
            {
                ToolStripMenuItem submi = new ToolStripMenuItem(TranslationController.tr("@IDS_NEW_TOOL",
                                    this));
                submi.Tag = -1;
                GALDELIO.Core.UI.UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag((int)OperationID2DBase.ToolAttachment, submi, false);
                myMenuItems[(int)OperationID2DBase.ToolAttachment].DropDownItems.Add(submi);
                myMenuItems[(int)OperationID2DBase.ToolAttachment].DropDownItems.Add(getSeparator(theSepCounter++));
            }

            foreach (GALDELIO.Core.ToolLibrary.ToolClass tc in OperationTools.LibraryTools)
            {
                ToolStripMenuItem mi = new ToolStripMenuItem(tc.Name);
                // Here the tag holds the ToolClass object itself, whereas addSubMenus stores a
                // descriptor ID in the tag. The operation behind each id therefore receives a
                // different parameter type.
                mi.Tag = tc;
                GALDELIO.Core.UI.UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag(theOperationID, mi, false);
                myMenuItems[theOperationID].DropDownItems.Add(mi);
            }

            // The item is added only when it has entries. For the select-tool item the new-tool entry and
            // separator are always present, so that item always shows.
            if (myMenuItems[theOperationID].DropDownItems.Count > 0)
            {
                thePopup.Items.Add(getSeparator(theSepCounter++));
                thePopup.Items.Add(myMenuItems[theOperationID]);
            }
        }
        /// <summary>
        /// add sub menus to popup menu
        /// </summary>
        /// <param name="theOperationID">menu id</param>
        /// <param name="theItems">menus</param>
        private void addSubMenus(int theOperationID, IList<BaseDescriptorObject> theItems)
        {
            if (!myMenuItems.ContainsKey(theOperationID))
                return;

            foreach (BaseDescriptorObject layer in theItems)
            {
                // Each entry is tagged with the descriptor ID, so the connected operation receives
                // the ID of the chosen layer or tool.
                ToolStripMenuItem mi = new ToolStripMenuItem(layer.Name);
                mi.Tag = layer.ID;
                GALDELIO.Core.UI.UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag(theOperationID, mi, false);
                myMenuItems[theOperationID].DropDownItems.Add(mi);
            }
        }
        /// <summary>
        /// remove popup menu sub menus
        /// </summary>
        /// <param name="theOperationID">menu id</param>
        private void removeSubMenus(int theOperationID)
        {
            if (!myMenuItems.ContainsKey(theOperationID))
                return;
            foreach (ToolStripItem item in myMenuItems[theOperationID].DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    GALDELIO.Core.UI.UILogicController.OperationTracker.RemoveConnectionObjectToOperationID(theOperationID, item);
                }
            }
            // Clearing happens after the connections are removed. The loop needs the items still
            // present to remove their connections.
            myMenuItems[theOperationID].DropDownItems.Clear();
        }

        /// <summary>
        /// create a <see cref="ToolStripMenuItem"/> for a given OperationID without subitems
        /// if theIsCheckable==true the menuitems get a Parameter in the tag returning if the item is checked or not
        /// </summary>
        /// <param name="theOpID">the id of the operation the menuitem will call on click</param>
        /// <param name="theText">the text that should be displayed in the menuitem</param>
        private void createMenuItemWithParameter(int theOpID, string theText, System.Drawing.Bitmap theImage, OperationTracker theTracker, bool theIsCheckable)
        {
            ToolStripMenuItem item;
            item = new ToolStripMenuItem(TranslationController.tr(theText, this), theImage);
            // For checkable items the tracker places the checked state in the Tag as the
            // operation's parameter.
            item.CheckOnClick = theIsCheckable;
            myMenuItems[theOpID] = item;
            theTracker.ConnectObjectToOperationIDParameterInTag(theOpID, item, theIsCheckable);
        }
    }
}

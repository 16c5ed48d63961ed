/*
 * Builds the context menus shown for the application's views. The constructor creates one fixed
 * set of menu items keyed by integer operation IDs and subscribes onDocumentSet, which hands the
 * current OccDocument to the nine helper models that fillPopupMenu later queries. Each time a menu
 * opens, fillPopupMenu picks items by view type, by the selection grouped per ObjectType and by
 * the machine state, reusing the same item instances every time and relabelling shared ones.
 * Submenus for phases, tools, layers and toolpath conversion are rebuilt on every opening: old
 * dropdown entries lose their tracker connections and are cleared before new entries are connected
 * and added. Separators come from getSeparator with a running counter.
 */
namespace GALDELIO.Pritalio.UI
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using GALDELIO.Core.UI;
    using System.Drawing;
    using GALDELIO.Core.UI.Common;
    using System.Windows.Forms;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.UI.View3D;
    using GALDELIO.Core.Utility.PointExtPickerExt;
    using GALDELIO.Pritalio.OCC.Algo;
    #endregion

    /// <summary>
    /// Represents the popup controller for Pritalio.
    /// </summary>
    internal sealed class PopupController : GALDELIO.Core.UI.Common.PopupController
    {
        #region Constants

        /// <summary>
        /// Max number of Objects which are analized in fillMenu-method to check, if Objects are visible or not.
        /// If the number of analized Objects are greater than this number, it is assumed, that all objects are visible or not visible.
        /// </summary>
        private const int MaxNumberOfAnalizedObjects = 20;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Access to the used ToolModel
        /// </summary>
        ToolModel myToolModel;

        /// <summary>
        /// Access to the used InsulationModel
        /// </summary>
        InsulationAlgo myMillModel;

        /// <summary>
        /// Access to the used ConvertModel
        /// </summary>
        ConvertToolpathAlgo myConvertModel;

        /// <summary>
        /// Access to the used DrillingModel
        /// </summary>
        DrillingAlgo myDrillAlgo;

        /// <summary>
        /// Access to the used PhaseModel
        /// </summary>
        PhaseModel myPhaseModel;

        /// <summary>
        /// Access to the used ToolpathModel
        /// </summary>
        ToolpathModel myToolpathModel;

        /// <summary>
        /// Access to the used DispensingModel
        /// </summary>
        DispensingAlgo myDispAlgo;

        /// <summary>
        /// Access to the used Conver25DModel
        /// </summary>
        ConvertInto25DAlgo my25DAlgo;

        /// <summary>
        /// Access to the used BRepModel
        /// </summary>
        BRepModel myBRepModel;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="PopupController"/> class.
        /// </summary>
        /// <param name="theTracker"></param>
        public PopupController(OperationTracker theTracker)
        {
            // Every model starts with a null document and gets a real one only when onDocumentSet
            // runs, so menus opened before the first DocumentSet event query models that have no
            // document.
            myToolModel = new ToolModel(null);
            myMillModel = new InsulationAlgo(null);
            myConvertModel = new ConvertToolpathAlgo(null);
            myDrillAlgo = new DrillingAlgo(null);
            myPhaseModel = new PhaseModel(null);
            myToolpathModel = new ToolpathModel(null);
            myDispAlgo = new DispensingAlgo(null);
            my25DAlgo = new ConvertInto25DAlgo(null);
            myBRepModel = new BRepModel(null);
            // The subscription is what keeps the models in step with the document that
            // UILogicController reports; without it they would stay on the null document given
            // above.
            UILogicController.Instance.DocumentSet += onDocumentSet;

            //Create all MenuItems
            this.createMenuItem(14, "MNU_DISPLAY_IN_2D", (Bitmap)null, theTracker, false);
            this.createMenuItem(15, "MNU_DISPLAY_IN_3D", (Bitmap)null, theTracker, false);
            this.createMenuItem(16, "MNU_HIDE_IN_2D", (Bitmap)null, theTracker, false);
            this.createMenuItem(17, "MNU_HIDE_IN_3D", (Bitmap)null, theTracker, false);
            // Icons are taken at 24 by 24 from the core icon resources and turned into bitmaps
            // once here, so opening a menu creates no images.
            this.createMenuItem(41, "MNU_TRANSFORM", new Icon(CoreResources.Icons.Toolbar_TransformObjects, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(8, "MNU_IMPORT", new Icon(CoreResources.Icons.File_Import, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(20, "MNU_DELETE", new Icon(CoreResources.Icons.Edit_Delete, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(9, "MNU_EXPORT", new Icon(CoreResources.Icons.File_Export, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(27, "MNU_TOOL_LIBRARY", new Icon(CoreResources.Icons.Edit_Toollibrary, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1003, "MNU_APERTURES_LIBRARY", new Icon(CoreResources.Icons.Edit_Aperturelibrary, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(24, "MNU_CUT", new Icon(CoreResources.Icons.Edit_Cut, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(25, "MNU_COPY", new Icon(CoreResources.Icons.Edit_Copy, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(26, "MNU_PASTE", new Icon(CoreResources.Icons.Edit_Paste, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(39, "MNU_ASSIGN_TOOL", (Bitmap)null, theTracker, false);
            this.createMenuItem(1027, "MNU_CURVE_COMBINE", new Icon(CoreResources.Icons.Modify_Curve_Combine, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1026, "MNU_CURVE_CLOSE", new Icon(CoreResources.Icons.Modify_Curve_Close, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1028, "MNU_CONVERT_TO_POLYGON", new Icon(CoreResources.Icons.Modify_Convert_Polygon, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1029, "MNU_CONVERT_TO_CLOSED_PATH", new Icon(CoreResources.Icons.Modify_Convert_Path, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1050, "MNU_NEW_PHASE", (Bitmap)null, theTracker, false);
            this.createMenuItem(1053, "MNU_PROCESS_TOOLPATH", new Icon(CoreResources.Icons.Operate_ProzessSelected, 24, 24).ToBitmap(), theTracker, false);

            this.createMenuItem(1045, "MNU_PROCESS_SELECTED", new Icon(CoreResources.Icons.Process_Following, 24, 24).ToBitmap(), theTracker, false);

            // These insert entries are shown as a group only when the single selection is the
            // electronic-object root node of the data view.
            this.createMenuItem(1008, "MNU_OPEN_PATH", new Icon(CoreResources.Icons.Insert_InsertPath, 24, 24).ToBitmap(), theTracker, true);
            this.createMenuItem(1009, "MNU_CLOSED_PATH", new Icon(CoreResources.Icons.Insert_InsertClosedPath, 24, 24).ToBitmap(), theTracker, true);
            this.createMenuItem(1010, "MNU_POLYGON", new Icon(CoreResources.Icons.Insert_InsertPolygon, 24, 24).ToBitmap(), theTracker, true);
            this.createMenuItem(1011, "MNU_RECTANGLE", new Icon(CoreResources.Icons.Insert_InsertRectangle, 24, 24).ToBitmap(), theTracker, true);
            this.createMenuItem(1012, "MNU_CIRCLE", new Icon(CoreResources.Icons.Insert_InsertCircle, 24, 24).ToBitmap(), theTracker, true);
            this.createMenuItem(1013, "MNU_CIRCLE_PATH", new Icon(CoreResources.Icons.Insert_InsertCirclePath, 24, 24).ToBitmap(), theTracker, true);
            // Item 1006 is shared. fillPopupMenu sets it to MNU_TEXT with the create_text image
            // for the electronic root, or to MNU_EDIT with no image for a group, so both branches
            // must set Text, key and Image every time.
            this.createMenuItem(1006, "MNU_TEXT", new Icon(CoreResources.Icons.Insert_InsertTextObject, 24, 24).ToBitmap(), theTracker, true);
            this.createMenuItem(1124, "MNU_CONVERT_TO_25D", (Bitmap)null, theTracker, false);
            this.createMenuItem(1125, "MNU_PRITALIO_CHANGE_ZVALUE_25D", (Bitmap)null, theTracker, false);
            // The step-repeat entry is shown for editable selections and for any selection that
            // contains a BRep.
            this.createMenuItem(1035, "MNU_SUB_STEP_REPEAT_TEXT", (Bitmap)null, theTracker, false);
            this.createMenuItem(1052, "MNU_PLACEMENT", new Icon(CoreResources.Icons.Placement, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1149, "MNU_SUB_MATERIAL_PROPERTIES_TEXT", new Icon(CoreResources.Icons.Operate_Material_Size, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1150, "MNU_SUB_MATERIAL_PLACEMENT_TEXT", new Icon(CoreResources.Icons.Material_Settings, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1064, "MNU_CONNECT", new Icon(CoreResources.Icons.Operate_ProzessAll, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1037, "MNU_MEASURE", new Icon(CoreResources.Icons.MeasureDistancebetween2Points, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(28, "MNU_SAVE_TO_FILE", new Icon(CoreResources.Icons.File_Export, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(29, "MNU_CLEAR", new Icon(CoreResources.Icons.FaultMon_Clear, 24, 24).ToBitmap(), theTracker, false);
            this.createMenuItem(1131, "MNU_SELECT_ALL", (Bitmap)null, theTracker, false);
            this.createMenuItem(1135, "MNU_SELECTED_LAYERS_VISIBLE", (Bitmap)null, theTracker, false);
            this.createMenuItem(1136, "MNU_SELECTED_LAYERS_INVISIBLE", (Bitmap)null, theTracker, false);
            this.createMenuItem(1137, "MNU_SELECTED_LAYERS_SELECTABLE", (Bitmap)null, theTracker, false);
            this.createMenuItem(1138, "MNU_SELECTED_LAYERS_NOT_SELECTABLE", (Bitmap)null, theTracker, false);
            this.createMenuItem(1139, "MNU_ONLY_SELECTED_LAYERS_VISIBLE", (Bitmap)null, theTracker, false);
            this.createMenuItem(1140, "MNU_SELECTED_LAYERS_INVERT_SELECTION", (Bitmap)null, theTracker, false);
            this.createMenuItem(1148, "MNU_MOVE_TOOLPATH_DOWN", (Bitmap)null, theTracker, false);
            // Up is registered as 1147 and down as 1148; fillPopupMenu adds 1147 first, so up
            // appears above down.
            this.createMenuItem(1147, "MNU_MOVE_TOOLPATH_UP", (Bitmap)null, theTracker, false);

            // Create Sub-MenuItems
            myMenuItems[1007] = new ToolStripMenuItem(TranslationController.tr("MNU_SELECT_BY_APERTURE", this));
            // The key is stored alongside the translated text so that the key always names the
            // label currently shown.
            myMenuItemsStrKeys[1007] = "MNU_SELECT_BY_APERTURE";
            // Only this sub-menu item gets a click handler here; the others act through the
            // submenu entries that are connected to the tracker when they are built.
            myMenuItems[1007].Click += OnSelectByAperture;

            // The phase submenu for item 1046 is rebuilt inside fillPopupMenu when a toolpath
            // selection is shown.
            myMenuItems[1046] = new ToolStripMenuItem(TranslationController.tr("MNU_ASSIGN_TO_PHASE", this));
            myMenuItemsStrKeys[1046] = "MNU_ASSIGN_TO_PHASE";

            // Items 1127 and 1141 are filled with the same sorted layer list by
            // fillMenuItemByLayers, one for assigning and one for copying.
            myMenuItems[1127] = new ToolStripMenuItem(TranslationController.tr("MNU_ASSIGN_TO_LAYER", this));
            myMenuItemsStrKeys[1127] = "MNU_ASSIGN_TO_LAYER";
            myMenuItems[1141] = new ToolStripMenuItem(TranslationController.tr("MNU_COPY_TO_LAYER", this));
            myMenuItemsStrKeys[1141] = "MNU_COPY_TO_LAYER";

            // Item 1144 receives one entry per library tool class in
            // fillConvertToToolpathMenuItem.
            myMenuItems[1144] = new ToolStripMenuItem(TranslationController.tr("MNU_CONVERT_PATH_TO_TOOLPATH", this));
            myMenuItemsStrKeys[1144] = "MNU_CONVERT_PATH_TO_TOOLPATH";

            // Item 1060 is the only sub-menu item with an icon; addToolAttachmentPopups fills it
            // with the library tools.
            myMenuItems[1060] = new ToolStripMenuItem(TranslationController.tr("MNU_ATTACH_TOOL", this), new Icon(CoreResources.Icons.Select_SelectTool, 24, 24).ToBitmap());
            myMenuItemsStrKeys[1060] = "MNU_ATTACH_TOOL";
        }

        #endregion Constructor

        #region Event methods

        //-----------------------------------------------
        /// <summary>
        /// Called if we got a change in Document
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            // A null argument and a document that is not an OccDocument both leave doc null, so
            // the models are detached instead of being left on the previous document.
            OccDocument doc = null;
            if (theArgs != null)
            {
                doc = theArgs.Document as OccDocument;
            }
            // All nine models get the same document in one pass, which keeps tool, phase, toolpath
            // and BRep queries in fillPopupMenu consistent with one another.
            myToolModel.Document = doc;
            myMillModel.Document = doc;
            myConvertModel.Document = doc;
            myDrillAlgo.Document = doc;
            myPhaseModel.Document = doc;
            myToolpathModel.Document = doc;
            myDispAlgo.Document = doc;
            my25DAlgo.Document = doc;
            myBRepModel.Document = doc;
        }
        #endregion Event methods

        #region Protected methods

        //-----------------------------------------------
        /// <summary>
        /// Fill the specific menus
        /// </summary>
        /// <param name="popup">Popup to fill with menus</param>
        /// <param name="viewType">ID of the ViewType used</param>
        /// <param name="selectedObjects">List with selected objects.</param>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void fillPopupMenu(ContextMenuStrip popup, ViewType viewType, IList<int> selectedObjects)
        {
            // With no popup, or while the machine is operating, nothing is added and the popup is
            // left as it was passed in.
            if (popup == null
                || UILogicController.InstanceRP.MachineController.IsMachineOperating)
            {
                return;
            }

            // The log and layers views get fixed menus that do not depend on the selection, and
            // return before the selection is looked up.
            if (viewType == ViewType.LogView)
            {
                popup.Items.Add(myMenuItems[28]);
                popup.Items.Add(myMenuItems[29]);
                return;
            }
            if (viewType == ViewType.LayersView)
            {
                popup.Items.Add(myMenuItems[1135]);
                popup.Items.Add(myMenuItems[1136]);
                popup.Items.Add(myMenuItems[1137]);
                popup.Items.Add(myMenuItems[1138]);
                popup.Items.Add(myMenuItems[1139]);
                popup.Items.Add(myMenuItems[1140]);
                return;
            }

            // AreObjectsSelected
            IDictionary<ObjectType, IList<int>> theSelected;
            // With no explicit ID list, the current selection is grouped by type; otherwise the
            // given IDs are sorted by type against the current document. Both give a map from
            // ObjectType to the IDs of that type.
            if (selectedObjects == null)
            {
                theSelected = UILogicController.SelectionController.SelectedByTypes();
            }
            else
            {
                theSelected = ObjectsUtilities.SortObjectsByType(UILogicController.Document, selectedObjects);
            }

            // aSelectedSum totals the IDs across all type lists and skips null lists; for example
            // two toolpaths and one group give 3. A null or empty map gives 0, which leads to the
            // no-selection menus.
            int aSelectedSum = 0;
            if (theSelected != null
                && theSelected.Count > 0)
            {
                foreach (IList<int> aList in theSelected.Values)
                {
                    if (aList != null)
                    {
                        aSelectedSum += aList.Count;
                    }
                }
            }

            //Fill popup
            int aSepCounter = 0;
            // The machine controller is read once and used both for the process view and for the
            // toolpath processing entry further down.
            var machController = UILogicController.InstanceRP.MachineController;
            // Special Menu for Process-View
            if (viewType == ViewType.ProcessView)
            {
                // Processing the selection is offered only with a connected, idle machine and at
                // least one selected toolpath. Adding the entry also switches the phase selected
                // in the positioning view frame.
                if (machController.IsMachineConnected
                    && !machController.IsMachineOperating
                    && theSelected.ContainsKey(ObjectType.Toolpath))
                {
                    popup.Items.Add(myMenuItems[1045]);
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.SetSelectedPhase(1002); // Pritalio phase "Process"
                }

                // The remaining process-view entries appear only when nothing is selected; with a
                // selection the process view shows at most the entry added above.
                if (aSelectedSum == 0)
                {
                    popup.Items.Add(myMenuItems[1037]);
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    if (viewType == ViewType.ProcessView)
                    {
                        if (machController.IsMachineConnected)
                        {
                            // Make the popup for MNU_PLACEMENT
                            var aPlacement = UILogicController.OperationStack.GetOperation((int)OperationID.Placement, false) as OperationPlacement;
                            if (aPlacement != null && !aPlacement.IsRunning())
                            {
                                var machiningView = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
                                if (machiningView != null && machiningView.VPort.IsHandleCreated)
                                {
                                    var aPoint = machiningView.VPort.PointToClient(Cursor.Position);
                                    int anObjectID;
                                    if (UILogicController.InstanceRP.PlacementController.PickProjectBox(aPoint, out anObjectID))
                                    {
                                        // The picked project box ID is stored on the operation
                                        // before the entry is added, so the placement started from
                                        // the menu acts on the object under the cursor.
                                        aPlacement.LastDetected = anObjectID;
                                        popup.Items.Add(this.getSeparator(aSepCounter++));
                                        popup.Items.Add(myMenuItems[1052]);
                                    }
                                }
                            }

                            // if we have 3D-Material, those are shown
                            if (MachineProcessDatas.Is3DJob)
                            {
                                popup.Items.Add(this.getSeparator(aSepCounter++));
                                popup.Items.Add(myMenuItems[1149]); // Material properties
                                popup.Items.Add(myMenuItems[1150]); // Material placement
                                return; // we have only these menu items to show
                            }
                        }
                        else
                        {
                            //Horizontal Line
                            popup.Items.Add(this.getSeparator(aSepCounter++));
                            popup.Items.Add(myMenuItems[1064]);
                        }
                    }
                }
                // The process view always returns here, so the object menus below are never built
                // for it.
                return;
            }
            // Make the popup for every other view

            // Make the popup for OccObjects
            if (aSelectedSum > 0)
            {
                // The display controller is used only in the visibility scan below.
                var dispController = UILogicController.DisplayController;

                // For a single selected object the first matching branch wins, in this order:
                // aperture, electronic root, tool root, tool, aperture library root, group, phase
                // root, phase.
                if (aSelectedSum == 1)
                {
                    // aSelectedID stays invalid unless a constant group is selected, so the
                    // comparisons with the data-view root objects below can only match when a
                    // constant group is the selection.
                    int aSelectedID = BaseModel.InvalidID;
                    if (theSelected.ContainsKey(ObjectType.ConstantGroup))
                    {
                        aSelectedID = theSelected[ObjectType.ConstantGroup][0];
                    }

                    if (theSelected.ContainsKey(ObjectType.Aperture))
                    {
                        popup.Items.Add(myMenuItems[1007]);
                    }
                    else if (aSelectedID == UILogicController.InstanceRP.GetDataViewRootObject(ObjectType.ElectronicObject))
                    {
                        popup.Items.Add(myMenuItems[8]);
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                        popup.Items.Add(myMenuItems[1008]);
                        popup.Items.Add(myMenuItems[1009]);
                        popup.Items.Add(myMenuItems[1010]);
                        popup.Items.Add(myMenuItems[1011]);
                        popup.Items.Add(myMenuItems[1012]);
                        popup.Items.Add(myMenuItems[1013]);

                        myMenuItems[1006].Text = TranslationController.tr("MNU_TEXT", this);
                        myMenuItemsStrKeys[1006] = "MNU_TEXT";
                        myMenuItems[1006].Image = Pritalio.UI.Properties.Resources.create_text;
                        popup.Items.Add(myMenuItems[1006]);
                    }
                    else if (aSelectedID == UILogicController.InstanceRP.GetDataViewRootObject(ObjectType.Tool))
                    {
                        popup.Items.Add(myMenuItems[27]);
                    }
                    else if (theSelected.ContainsKey(ObjectType.Tool))
                    {
                        // The same item 39 gets a different label for a pure virtual tool and for
                        // other tools, and the key is changed with it, so the label always fits
                        // the tool selected now.
                        if (myToolModel.IsPureVirtualTool(theSelected[ObjectType.Tool][0]))
                        {
                            myMenuItems[39].Text = TranslationController.tr("MNU_ASSIGN_TO_TOOL_LIBRARY", this);
                            myMenuItemsStrKeys[39] = "MNU_ASSIGN_TO_TOOL_LIBRARY";
                        }
                        else
                        {
                            myMenuItems[39].Text = TranslationController.tr("MNU_RE_ASSIGN_TOOL", this);
                            myMenuItemsStrKeys[39] = "MNU_RE_ASSIGN_TOOL";
                        }
                        popup.Items.Add(myMenuItems[39]);
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                    }
                    else if (aSelectedID == UILogicController.InstanceRP.GetDataViewRootObject(ObjectType.ApertureLibrary))
                    {
                        popup.Items.Add(myMenuItems[1003]);
                    }
                    else if (theSelected.ContainsKey(ObjectType.Group))
                    {
                        myMenuItems[1006].Text = TranslationController.tr("MNU_EDIT", this);
                        myMenuItemsStrKeys[1006] = "MNU_EDIT";
                        myMenuItems[1006].Image = null;
                        popup.Items.Add(myMenuItems[1006]);
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                    }
                    else if (aSelectedID == UILogicController.InstanceRP.GetDataViewRootObject(ObjectType.Phase))
                    {
                        // Item 1050 is shared between the phase root, where it reads new phase,
                        // and a single phase, where it reads edit, so each branch resets its text
                        // and key.
                        myMenuItems[1050].Text = TranslationController.tr("MNU_NEW_PHASE", this);
                        myMenuItemsStrKeys[1050] = "MNU_NEW_PHASE";
                        popup.Items.Add(myMenuItems[1050]);
                    }
                    else if (theSelected.ContainsKey(ObjectType.Phase))
                    {
                        myMenuItems[1050].Text = TranslationController.tr("MNU_EDIT", this);
                        myMenuItemsStrKeys[1050] = "MNU_EDIT";
                        popup.Items.Add(myMenuItems[1050]);
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                    }
                }

                // Add "Display/Hide" entries
                bool aVisible = theSelected.ContainsKey(ObjectType.ElectronicObject)
                                || theSelected.ContainsKey(ObjectType.Toolpath)
                                || theSelected.ContainsKey(ObjectType.Group)
                                || theSelected.ContainsKey(ObjectType.BRep)
                                || theSelected.ContainsKey(ObjectType.ToolpathProject);
                if (aVisible)
                {
                    // The X flags belong to the first view and the Y flags to the second view,
                    // matching the 2D and 3D entries added below. Each pair records whether any
                    // scanned object is shown and whether any is hidden.
                    bool aInvisibleX = false;
                    bool aVisibleX = false;
                    bool aInvisibleY = false;
                    bool aVisibleY = false;

                    // if there are a lot of objects, assume both states are present, because of performance
                    int aSum3D = 0;
                    // Every type list is scanned, including lists of non-displayable types
                    // selected together with displayable ones.
                    foreach (IList<int> anIdsList in theSelected.Values)
                    {
                        if (anIdsList != null
                            && anIdsList.Count > 0)
                        {
                            foreach (int anId in anIdsList)
                            {
                                aSum3D++;
                                if (dispController.IsDisplayed(anId, ViewType.FirstView))
                                {
                                    aVisibleX = true;
                                }
                                else
                                {
                                    aInvisibleX = true;
                                }
                                if (dispController.IsDisplayed(anId, ViewType.SecondView))
                                {
                                    aVisibleY = true;
                                }
                                else
                                {
                                    aInvisibleY = true;
                                }
                                // Once both states have been seen in both views no later object
                                // can change the result, so the inner loop stops, and the check
                                // after it stops the outer loop.
                                if (aVisibleX && aInvisibleX && aVisibleY && aInvisibleY)
                                {
                                    break;
                                }
                                // Past the limit all four flags are forced on. For example, with
                                // 25 shown objects, object 21 makes the count 21 and sets all
                                // flags, object 22 is still queried, and the check above then ends
                                // both loops, so at most 22 objects are queried.
                                if (aSum3D > MaxNumberOfAnalizedObjects)
                                {
                                    aVisibleX = aInvisibleX = aInvisibleY = aVisibleY = true;
                                }
                            }
                        }
                        if (aVisibleX && aInvisibleX && aVisibleY && aInvisibleY)
                        {
                            break;
                        }
                    }
                    // A hidden object in the first view offers display in 2D and a shown one
                    // offers hide in 2D; a mixed selection gets both.
                    if (aInvisibleX)
                    {
                        popup.Items.Add(myMenuItems[14]);
                    }
                    if (aVisibleX)
                    {
                        popup.Items.Add(myMenuItems[16]);
                    }
                    // The count includes every item already in the popup, such as single-selection
                    // entries, not only the 2D entries just added.
                    if (popup.Items.Count > 0)
                    {
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                    }
                    if (aInvisibleY)
                    {
                        popup.Items.Add(myMenuItems[15]);
                    }
                    if (aVisibleY)
                    {
                        popup.Items.Add(myMenuItems[17]);
                    }
                }

                // Add "Cut, Copy, Paste" entries
                bool aCanCopy = false;
                // Cut and copy depend on the registered copy operation; if it is not on the
                // operation stack, aCanCopy stays false and neither entry is shown. Paste is only
                // offered when nothing is selected.
                OperationClipboard aClipboard = UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.Copy) as OperationClipboard;
                if (aClipboard != null)
                {
                    // Test, if we can copy any of the selected object types
                    foreach (ObjectType aType in theSelected.Keys)
                    {
                        // One copyable type is enough. For example, a tool together with an
                        // electronic object shows cut and copy if the clipboard accepts either
                        // type.
                        aCanCopy = aClipboard.CanCopy(aType);
                        if (aCanCopy)
                        {
                            break;
                        }
                    }
                }
                if (aCanCopy)
                {
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    popup.Items.Add(myMenuItems[24]);
                    popup.Items.Add(myMenuItems[25]);
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                }

                // Add "Transform" entry
                bool aCanEdit = theSelected.Count == 1 && (theSelected.ContainsKey(ObjectType.ElectronicObject) || theSelected.ContainsKey(ObjectType.Group))
                    || (theSelected.Count == 2 && theSelected.ContainsKey(ObjectType.ElectronicObject) && theSelected.ContainsKey(ObjectType.Group));
                // The switch on a bool with a single true case works as an if statement.
                switch (isTransformAvailable(theSelected))
                {
                    case true:
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                        popup.Items.Add(myMenuItems[41]);
                        break;
                }

                // Add "StepRepeat-Text" entry
                if (aCanEdit || theSelected.ContainsKey(ObjectType.BRep))
                {
                    popup.Items.Add(myMenuItems[1035]);
                }

                // Add "Export" entry
                switch (isExportAvailable(theSelected))
                {
                    case true:
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                        popup.Items.Add(myMenuItems[9]);
                        break;
                }

                // Add "Convert to 2.5D" when only editable objects are selected
                if (aCanEdit)
                {
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    popup.Items.Add(myMenuItems[1124]);
                }

                // Add curve modification, conversion & ConvertToolpath when only electronic objects are selected
                if (theSelected.Count == 1 && theSelected.ContainsKey(ObjectType.ElectronicObject))
                {
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    popup.Items.Add(myMenuItems[1026]);
                    popup.Items.Add(myMenuItems[1027]);

                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    popup.Items.Add(myMenuItems[1028]);
                    popup.Items.Add(myMenuItems[1029]);

                    // edit submenu
                    fillConvertToToolpathMenuItem(popup, aSepCounter);
                }
                // Toolpath
                if (theSelected.Count == 1 && theSelected.ContainsKey(ObjectType.Toolpath))
                {
                    // aSame is true when every selected toolpath has the same 3D flag as the
                    // first. The loop stops at the first mismatch, so for 2D, 2D, 3D it ends false
                    // at the third ID.
                    bool aSame = true;
                    bool aIs3D = myToolpathModel.Is3D(theSelected[ObjectType.Toolpath][0]);
                    foreach (int anId in theSelected[ObjectType.Toolpath])
                    {
                        aSame = aIs3D == myToolpathModel.Is3D(anId);
                        if (!aSame)
                        {
                            break;
                        }
                    }
                    // The phase submenu is rebuilt only when the model returns at least one phase;
                    // otherwise item 1046 is not added to the popup.
                    IList<PhaseDescriptorObject> aPhases = myPhaseModel.GetPhases(true);
                    if (aPhases != null && aPhases.Count > 0)
                    {
                        ToolStripMenuItem aMenu = myMenuItems[1046];
                        // Tracker connections of the old entries are removed before the dropdown
                        // is cleared, so earlier menu entries do not stay connected to operation
                        // 1046.
                        foreach (ToolStripItem aTool in aMenu.DropDownItems)
                        {
                            if (aTool is ToolStripMenuItem)
                            {
                                UILogicController.OperationTracker.RemoveConnectionObjectToOperationID(1046, aTool);
                            }
                        }
                        aMenu.DropDownItems.Clear();

                        // The none entry carries an invalid phase ID and is always first; it is
                        // the only phase entry when the selected toolpaths mix 2D and 3D.
                        ToolStripMenuItem aNoneMenu = new ToolStripMenuItem();
                        aNoneMenu.Text = TranslationController.tr("IT_NONE", this);
                        aNoneMenu.Tag = new OperationAssignToPhase.Parameters(BaseModel.InvalidID, null);
                        UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag(1046, aNoneMenu, false);
                        aMenu.DropDownItems.Add(aNoneMenu);
                        if (aSame)
                        {
                            aMenu.DropDownItems.Add(this.getSeparator(aSepCounter++));
                            foreach (PhaseDescriptorObject oPhase in aPhases)
                            {
                                // A phase counts as 3D when its Technology equals one of these
                                // four values, and only phases whose 3D flag matches the
                                // toolpaths' flag are listed.
                                bool aIs3DPase = 83 == oPhase.Technology
                                                    || 82 == oPhase.Technology
                                                    || 86 == oPhase.Technology
                                                    || 85 == oPhase.Technology;
                                if (aIs3D == aIs3DPase)
                                {
                                    ToolStripMenuItem aSubMenu = new ToolStripMenuItem(oPhase.Name);
                                    aSubMenu.Tag = new OperationAssignToPhase.Parameters(oPhase.ID, null);
                                    UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag(1046, aSubMenu, false);
                                    aMenu.DropDownItems.Add(aSubMenu);
                                }
                            }
                        }
                        popup.Items.Add(aMenu);
                    }
                    // Tools submenu
                    aSepCounter = addToolAttachmentPopups(popup, aSepCounter);

                    // Put Toolpath up or down
                    if (theSelected[ObjectType.Toolpath].Count == 1)
                    {
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                        popup.Items.Add(myMenuItems[1147]);
                        popup.Items.Add(myMenuItems[1148]);
                        popup.Items.Add(this.getSeparator(aSepCounter++));
                    }
                }

                // SelectedToolpathProcessing
                if (theSelected.ContainsKey(ObjectType.Toolpath) && machController.IsMachineConnected && !machController.IsMachineOperating)
                {
                    popup.Items.Add(myMenuItems[1053]);
                }

                // Add "AssignLayer" entry
                if (aCanEdit)
                {
                    // Both layer submenus are rebuilt from the same sorted layer list; each is
                    // left out when the document has no layers.
                    fillMenuItemByLayers(popup, aSepCounter, 1127); // ASSIGN_TO_LAYER
                    fillMenuItemByLayers(popup, aSepCounter, 1141); // COPY_TO_LAYER
                }

                // Changing Z values is offered only when BRep is the sole selected type.
                if (theSelected.Count == 1 && theSelected.ContainsKey(ObjectType.BRep))
                {
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    popup.Items.Add(myMenuItems[1125]); // Change Z-Values
                }

                // Delete
                if (!theSelected.ContainsKey(ObjectType.ConstantGroup) || theSelected.Count > 1)
                {
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                    popup.Items.Add(myMenuItems[20]);
                }
            }
            else // make the popup for non-Occ-objects
            {
                // everything before Paste is not for LayoutObjectView
                if (viewType != ViewType.LayoutObjectView)
                {
                    // Add "AddMeasure" entry
                    popup.Items.Add(myMenuItems[1037]);

                    // Horizontal Line
                    popup.Items.Add(this.getSeparator(aSepCounter++));
                }
                // Add "Paste" entry
                popup.Items.Add(myMenuItems[26]);

                // Horizontal Line
                popup.Items.Add(this.getSeparator(aSepCounter++));

                // Add "SelectAll" entry
                popup.Items.Add(myMenuItems[1131]);
            }
            // Add Materialproperties to popup if 3D machining was selected
            if (MachineProcessDatas.Is3DJob)
            {
                popup.Items.Add(this.getSeparator(aSepCounter++));
                popup.Items.Add(myMenuItems[1149]);
            }
        }
        #endregion Protected methods

        #region Private methods

        //-----------------------------------------------
        /// <summary>
        /// Check if objects are good for a transform
        /// </summary>
        /// <param name="theSelected"></param>
        /// <returns></returns>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isTransformAvailable(IDictionary<ObjectType, IList<int>> theSelected)
        {
            // Any one of the five types makes transform available, so mixed selections qualify and
            // a null map gives false.
            bool aCanEdit = theSelected != null
                            && (theSelected.ContainsKey(ObjectType.ElectronicObject)
                                || theSelected.ContainsKey(ObjectType.BRep)
                                || theSelected.ContainsKey(ObjectType.Toolpath)
                                || theSelected.ContainsKey(ObjectType.Group)
                                || theSelected.ContainsKey(ObjectType.ToolpathProject));
            // The only exception is a selection of exactly one ToolpathProject ID and no other
            // type: then the BRep type decides, and a block outline is refused. Two project IDs
            // skip this check and return true.
            if (aCanEdit
                && theSelected.Count == 1
                && theSelected.ContainsKey(ObjectType.ToolpathProject)
                && theSelected[ObjectType.ToolpathProject].Count == 1
                )
            {
                return myBRepModel.GetType(theSelected[ObjectType.ToolpathProject][0]) != BRepType.BlockOutline;
            }
            return aCanEdit;
        }

        //-----------------------------------------------
        /// <summary>
        /// Check if objects are good for a export
        /// </summary>
        /// <param name="theSelected"></param>
        /// <returns></returns>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isExportAvailable(IDictionary<ObjectType, IList<int>> theSelected)
        {
            // Export needs at least one electronic object, toolpath or group; a null map gives
            // false.
            return theSelected != null
                   && (theSelected.ContainsKey(ObjectType.ElectronicObject)
                   || theSelected.ContainsKey(ObjectType.Toolpath)
                   || theSelected.ContainsKey(ObjectType.Group));
        }

        //-----------------------------------------------
        /// <summary>
        /// Selects all objects with the selected aperture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSelectByAperture(object sender, EventArgs e)
        {
            // One SelectByAperture operation is started per selected aperture, each with that
            // aperture's ID, and selected IDs of other types are skipped.
            foreach (int anId in UILogicController.SelectionController.Selected())
            {
                if (UILogicController.Document.GetObjectType(anId) == ObjectType.Aperture)
                {
                    IdEventArgs anArg = new IdEventArgs(anId);
                    UILogicController.OperationStack.StartOperation((int)OperationID.SelectByAperture, anArg);
                }
            }
        }

        //-----------------------------------------------
        /// <summary>
        /// Fill the attach tool menu item with the library tools
        /// </summary>
        /// <param name="thePopup"></param>
        /// <param name="theSepCounter">Actually used separator counter</param>
        /// <returns>The updated separator counter</returns>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int addToolAttachmentPopups(ContextMenuStrip thePopup, int theSepCounter)
        {
            IList<ToolDescriptorObject> aLibTools;
            // The library tools come from the tool model for the library tool list; if there are
            // none, item 1060 is not added and its old dropdown entries stay as they were.
            aLibTools = myToolModel.Tools(OperationTools.LibraryTools);

            if (aLibTools != null && aLibTools.Count > 0)
            {
                // The rebuild order is: disconnect and clear the old entries, add a none entry
                // tagged with the invalid ID, a separator, then one entry per tool tagged with its
                // ID.
                removeSubMenus(1060);
                ToolStripMenuItem aNoneMenu = new ToolStripMenuItem(TranslationController.tr("IT_NONE", this));
                aNoneMenu.Tag = BaseModel.InvalidID;
                UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag(1060, aNoneMenu, false);
                myMenuItems[1060].DropDownItems.Add(aNoneMenu);
                myMenuItems[1060].DropDownItems.Add(this.getSeparator(theSepCounter++));
                // The tools are copied into a list of the base type because addSubMenus takes
                // IList<BaseDescriptorObject> and IList<T> is not covariant in C#.
                IList<BaseDescriptorObject> aToolDescList = new List<BaseDescriptorObject>();
                foreach (ToolDescriptorObject aTool in aLibTools)
                {
                    aToolDescList.Add(aTool);
                }
                addSubMenus(1060, aToolDescList);
                thePopup.Items.Add(myMenuItems[1060]);
            }
            // The returned counter is one higher when the submenu was added and unchanged
            // otherwise.
            return theSepCounter;
        }

        //-----------------------------------------------
        /// <summary>
        /// Fill a specific menu item
        /// </summary>
        /// <param name="thePopup"></param>
        /// <param name="theSepCounter">Actually used separator counter</param>
        /// <param name="theOperationMenuID"></param>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void fillMenuItemByLayers(ContextMenuStrip thePopup, int theSepCounter, int theOperationMenuID)
        {
            // The layers are fetched sorted from the document; an empty or null list leaves the
            // item out of the popup and its old entries untouched.
            IList<BaseDescriptorObject> aLayers = OperationUtilities.GetDocumentSortedLayers(false);
            if (aLayers != null && aLayers.Count > 0)
            {
                // Clearing first keeps a layer list from the previous opening from being repeated
                // in the dropdown.
                removeSubMenus(theOperationMenuID);
                addSubMenus(theOperationMenuID, aLayers);
                thePopup.Items.Add(this.getSeparator(theSepCounter++));
                thePopup.Items.Add(myMenuItems[theOperationMenuID]);
            }
        }

        //-----------------------------------------------
        /// <summary>
        /// Delete all old submenus and fill the new ones with the values specified in the tool library
        /// </summary>
        /// <param name="thePopup">The popup that is edited.</param>
        /// <param name="theSepCounter">Counter for the number of seperators.</param>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void fillConvertToToolpathMenuItem(ContextMenuStrip thePopup, int theSepCounter)
        {
            // Unlike addSubMenus, each entry's Tag holds the ToolClass object itself and not an
            // ID, and the item is added to the popup even when the library lists no tool classes.
            int operationId = 1144;
            removeSubMenus(operationId);

            foreach (ToolClass oClass in OperationTools.LibraryTools)
            {
                ToolStripMenuItem oItem = new ToolStripMenuItem(oClass.Name);
                oItem.Tag = oClass;
                UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag(operationId, oItem, false);
                myMenuItems[operationId].DropDownItems.Add(oItem);
            }

            thePopup.Items.Add(getSeparator(theSepCounter++));
            thePopup.Items.Add(myMenuItems[operationId]);
        }

        //-----------------------------------------------
        /// <summary>
        /// Remove all sub menus from a menu
        /// </summary>
        /// <param name="theOperationMenuID">ID if the menu</param>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void removeSubMenus(int theOperationMenuID)
        {
            // An ID with no registered item is ignored, so the method can be called for any
            // operation ID.
            if (!myMenuItems.ContainsKey(theOperationMenuID))
            {
                return;
            }

            // Only menu items are disconnected from the tracker, because separators added to these
            // dropdowns are never connected; the whole dropdown is then cleared.
            foreach (ToolStripItem aMenu in myMenuItems[theOperationMenuID].DropDownItems)
            {
                if (aMenu is ToolStripMenuItem)
                {
                    UILogicController.OperationTracker.RemoveConnectionObjectToOperationID(theOperationMenuID, aMenu);
                }
            }
            myMenuItems[theOperationMenuID].DropDownItems.Clear();
        }

        //-----------------------------------------------
        /// <summary>
        /// Add a list of given ObjectDescriptors as submenus to a certain menu
        /// </summary>
        /// <param name="theMenuOperationID">ID of the menu to fill</param>
        /// <param name="theItems">Items to add</param>
        //-----------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addSubMenus(int theMenuOperationID, IList<BaseDescriptorObject> theItems)
        {
            // Each descriptor becomes an entry showing its Name with its ID in Tag, connected to
            // the tracker under the parent menu's operation ID. Entries are appended in list order
            // after anything already in the dropdown, such as the none entry and separator added
            // by addToolAttachmentPopups.
            foreach (BaseDescriptorObject oDesc in theItems)
            {
                ToolStripMenuItem aSubMenu = new ToolStripMenuItem(oDesc.Name);
                aSubMenu.Tag = oDesc.ID;
                UILogicController.OperationTracker.ConnectObjectToOperationIDParameterInTag(theMenuOperationID, aSubMenu, false);
                myMenuItems[theMenuOperationID].DropDownItems.Add(aSubMenu);
            }
        }

        #endregion Private methods
    }
}

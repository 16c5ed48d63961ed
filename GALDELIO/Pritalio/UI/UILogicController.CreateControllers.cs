/*
 * Specializes the base UI logic controller for the Pritalio machine: its factory overrides return
 * the Pritalio versions of the command-availability, process-data, placement, machine-logic and
 * property objects, and its lifecycle overrides wire them together. createMachineControllers
 * builds the machine display and processing objects, and createViewControllers then hooks views
 * and the positioning frame to them, so the machine controllers must exist before the views are
 * set up. setDocument runs on each document load: it can show the tools-options dialog, pick the
 * first tab, and check the tool library or apply the operation radius. The code reads its settings
 * from myPrefController and reaches frame windows by casting myMainFrame to FormMainFrame.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    public sealed partial class UILogicController : GALDELIO.CPro2DBase.UI.UILogicController
    {
        #region Methods

        /// <summary>
        /// Returns the Pritalio command-availability controller for the base class to use in place
        /// of the generic one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override GALDELIO.Core.UI.CommandAvailabilityController createCommandAvailabilityController()
        {
            return new CommandAvailabilityController();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void createMachineControllers()
        {
            // Runs the base setup first; myPlacementController must be non-null by the
            // subscription below, or creating that handler throws.
            base.createMachineControllers();

            // Each of these four fields is replaced with a new instance on every call, so handlers
            // attached to earlier instances stay on those instances.
            myMachiningDisplayCtrl = new MachineViewDisplayer();
            myMachineProcessingCtrl = new MachineProcessingController();
            myMachineStartup = new MachineFirstStartup();
            myProcessTools = new MachineProcessTools();

            // The placement controller learns of mirror changes; createViewControllers adds a
            // redraw handler to the same event afterwards.
            myMachiningDisplayCtrl.MirrorStateChanged += myPlacementController.OnMirrorStateChanged;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override GALDELIO.CPro2DBase.UI.MachineProcessDatas createMachineProcessDatas()
        {
            return new MachineProcessDatas();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override GALDELIO.CPro2DBase.UI.PlacementController createPlacementController()
        {
            return new PlacementController();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override GALDELIO.CPro2DBase.UI.MachineLogicController createMachineLogicController()
        {
            return new MachineLogicController();
        }


        /// <summary>
        /// Needs myMachiningDisplayCtrl from createMachineControllers and a first DataList and User
        /// view of the cast types, otherwise a cast or index fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void createViewControllers()
        {
            base.createViewControllers();

            // On every mirror change the machine area outlines are redrawn by
            // onMachineMirrorStateChanged.
            myMachiningDisplayCtrl.MirrorStateChanged += onMachineMirrorStateChanged;


            GALDELIO.Core.UI.Common.DataViewController dtvCtrl = (GALDELIO.Core.UI.Common.DataViewController)DisplayController.DisplayViews(ViewType.DataList)[0];

            // A global radius of zero or less means unset: with global 0 and RoutTec 2.5 the view
            // gets 2.5, while with global 3 it gets 3.
            double radius = myPrefController.GetDoubleValue(null, (int)ParameterPritalio.GlobalOperationRadius);

            if (radius <= 0)
            {
                radius = myPrefController.GetDoubleValue(null, (int)ParameterPritalio.RoutTecOperationRadius);
            }

            GALDELIO.Core.UI.View3D.ViewController dc = (GALDELIO.Core.UI.View3D.ViewController)DisplayController.DisplayViews(ViewType.User)[0];

            dtvCtrl.NodeDragDropProvider = new DataViewNodeDragDropProvider();

            dc.OperationRadius = radius;

            // Position and special-task events from the positioning frame go straight to the
            // static handlers of MachineControllerPritalio.
            ViewFramePositioning frame = ((FormMainFrame)myMainFrame).PositioningViewFrame;
            frame.PositionChanged += new EventHandler<Point4DEventArgs>(MachineControllerPritalio.OnPositionChanged);
            frame.SpecialTaskActivated += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(MachineControllerPritalio.OnSpecialTaskActivated);

            // Filters the tool library for the connected machine once the views exist.
            InitToolLibraryFilter(MachineControllerPritalio.ConnectedMachine);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override GALDELIO.Core.IContracts.IPropertyFactory createPropertyFactory()
        {
            return new PropertyFactory();
        }

        /// <summary>
        /// Removes the three temporary outlines by their stored ids and draws them anew, so a
        /// mirror change never leaves a stale area on screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onMachineMirrorStateChanged(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs e)
        {
            // Does nothing until both the display controller and its machining view exist.
            if (myMachiningDisplayCtrl != null && myMachiningDisplayCtrl.MachiningView != null)
            {
                myMachiningDisplayCtrl.MachiningView.DisplayerPrimitives.RemoveTemporary(myMaxWorkAreaPrsID);
                myMachiningDisplayCtrl.MachiningView.DisplayerPrimitives.RemoveTemporary(myWorkAreaPrsID);
                myMachiningDisplayCtrl.MachiningView.DisplayerPrimitives.RemoveTemporary(myMaterialAreaPrsID);
                drawMachineAreas(myMachiningDisplayCtrl.MachiningView);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onCursorMovedUserView3(object theSender, ClickEventArgs theArgs)
        {
            base.onCursorMovedUserView3(theSender, theArgs);

            // Shows tool info at the cursor position only when the event carries coordinates.
            if (theArgs != null)
            {
                showToolInfo(theArgs.X, theArgs.Y);
            }
        }

        /// <summary>
        /// Returns false for a null document, true if the user chose a tools option in the dialog,
        /// and true when automatic prepath is on and the library check fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool setDocument(IDocument theNewDocument, bool theIsQuietMode)
        {
            // The base result is not used; this method computes its own return value.
            base.setDocument(theNewDocument, theIsQuietMode);

            bool returnValue = false;

            if (theNewDocument == null)
            {
                return returnValue;
            }

            // The dialog is shown only while the ToolsOptionsOnLoad preference is true.
            if (myPrefController.GetBoolValue(null, (int)ParameterPritalio.ToolsOptionsOnLoad))
            {
                FormToolsOptionsOnLoadDocument formToolsOptions = new FormToolsOptionsOnLoadDocument();

                if (!string.IsNullOrEmpty(theNewDocument.DocumentPath))
                {
                    System.IO.FileInfo fi = new FileInfo(theNewDocument.DocumentPath);
                    formToolsOptions.SetFileName(fi.Name);
                }

                // Modal over the main frame, so the code below waits until the user closes the
                // dialog.
                formToolsOptions.ShowDialog(myMainFrame);

                switch (formToolsOptions.SelectedToolsOption)
                {
                    // This choice turns the preference off, so later loads skip the dialog; both
                    // choices record the file as recently loaded.
                    case FormToolsOptionsOnLoadDocument.ToolsOptionsOnLoad.ApplicationToolsSaveInDocFalse:
                        myPrefController.SetValue(null, (int)ParameterPritalio.ToolsOptionsOnLoad, false);
                        myOperationTracker.AddRecentFile((int)GALDELIO.Core.UI.OperationID.Load, theNewDocument.DocumentPath, myPrefController, false);
                        returnValue = true;
                        break;
                    case FormToolsOptionsOnLoadDocument.ToolsOptionsOnLoad.ApplicationToolsSaveInDocTrue:
                        myOperationTracker.AddRecentFile((int)GALDELIO.Core.UI.OperationID.Load, theNewDocument.DocumentPath, myPrefController, false);
                        returnValue = true;
                        break;
                }
            }

            // With no placement or no design primitives in the document, the view tabs go back to
            // the first tab.
            if (!CurrentPlacement.IsPlaced || theNewDocument.GetObjects(ObjectType.DesignPrimitive).Count == 0)
            {
                ((FormMainFrame)myMainFrame).ViewTabsController.ActivateFirstTab();
            }

            if (IsAutomaticPrepath)
            {
                ViewFrameTool toolLibraryWindow = ((FormMainFrame)myMainFrame).ToolInfoViewFrame;

                // Opens the tool window if closed and lets pending window messages run before the
                // library is checked.
                if (!toolLibraryWindow.IsOpen)
                {
                    toolLibraryWindow.Open();
                    Application.DoEvents();
                }

                // When every toolpath tool is in the library, the tool view is refreshed and, with
                // a placed board, the menus and processed presentation are updated.
                if (CheckToolLibrary(true, true))
                {
                    RefreshToolLibrary();

                    if (CurrentPlacement != null && CurrentPlacement.IsPlaced && MachiningDisplay != null)
                    {
                        MachineControllerPritalio.UpdateMachineAndCameraMenus(true);
                        MachiningDisplay.UpdateProcessedPresentation(true);
                    }
                    // Here the result is true only if a tools option was chosen in the dialog.
                    return returnValue;
                }
            }
            else
            {
                // Without automatic prepath, the global radius is sent to the head only for a
                // connected machine and a stored preference value.
                if (MachineControllerPritalio.Machine != null
                    && MachineControllerPritalio.Machine.IsConnected
                    && myPrefController.IsValueFound(null, (int)ParameterPritalio.GlobalOperationRadius))
                {
                    MachineControllerPritalio.Pritalio.Head.SetOperationRadius(myPrefController.GetDoubleValue(null, (int)ParameterPritalio.GlobalOperationRadius));
                }

                // Clears the placement and tool selections before the menus are refreshed.
                CurrentPlacement.Select(null);
                ProcessTools.Select(null);
                MachineControllerPritalio.UpdateMachineAndCameraMenus(true);
                return returnValue;
            }

            // Reached only with automatic prepath and a failed library check; a one-shot handler
            // is attached that detaches itself when raised.
            if (theIsQuietMode)
            {
                System.EventHandler delayedHandler = null;
                delayedHandler = delegate
                {
                    Form.ActiveForm.Shown -= delayedHandler;
                };
                Form.ActiveForm.Shown += delayedHandler;
            }
            else
            {
                // In normal mode the one-shot handler waits for the operation stack's Stopped
                // event instead of the active form's Shown event.
                System.EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> delayedHandler = null;
                delayedHandler = delegate
                {
                    myOperationStack.Stopped -= delayedHandler;
                };
                myOperationStack.Stopped += delayedHandler;
            }

            returnValue = true;
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onPreferencesChanged(bool theDocChanged)
        {
            base.onPreferencesChanged(theDocChanged);

            if (MachineControllerPritalio != null)
            {
                // Copies the machine's operating state and marks it as validated whenever
                // preferences change.
                IsMachineOperating = MachineControllerPritalio.IsMachineOperating;
                MachineControllerPritalio.WasAlreadyValidated = true;
            }

            // On a document change, automatic prepath switches machining-view toolpath selection
            // off and disables it; otherwise selection is enabled and its mode kept.
            if (theDocChanged && myToolpathSelectionController != null)
            {
                if (IsAutomaticPrepath)
                    myToolpathSelectionController.SetSelectionModeOfMachiningView(ToolpathSelectionMode.SelectionMode_Off);
                myToolpathSelectionController.EnableSelectionModeOfMachiningView = !IsAutomaticPrepath;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void updateUserUnits()
        {
            base.updateUserUnits();

            // The frame's view units are refreshed only when a machine controller exists.
            if (MachineControllerPritalio != null)
                ((FormMainFrame)myMainFrame).UpdateViewUnit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void updateMachView()
        {
            // The profiler is started only if not running but stopped whenever present, so it
            // times the zoom-to-fit below.
            if (myProfiler != null)
            {
                if (!myProfiler.IsRunning)
                {
                    myProfiler.Start();
                }
            }

            updateZoomToFitView3Ds();

            if (myProfiler != null)
            {
                myProfiler.Stop();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void updateView3D()
        {
            showProcessState();
            // Same fallback as in createViewControllers: a global radius of zero or less gives way
            // to the RoutTec radius.
            double operationRadius = myPrefController.GetDoubleValue(null, (int)ParameterPritalio.GlobalOperationRadius);
            if (operationRadius <= 0)
            {
                operationRadius = myPrefController.GetDoubleValue(null, (int)ParameterPritalio.RoutTecOperationRadius);
            }
            // Every User view is given the radius; each must be a View3D ViewController, since a
            // failed cast leaves null.
            foreach (IDisplayView view in myDisplayController.DisplayViews(ViewType.User))
            {
                GALDELIO.Core.UI.View3D.ViewController view3DCtrl = view as GALDELIO.Core.UI.View3D.ViewController;
                view3DCtrl.OperationRadius = operationRadius;
            }
        }

        #endregion Methods

        #region View helpers of the machine UI
        /// <summary>
        /// Whether the tool library holds the tool of every toolpath of the job's executable phases.
        /// </summary>
        private bool CheckToolLibrary(bool theIsJobWide, bool theIsLibraryOnly)
        {
            // True when the status map of all toolpaths has no NoToolInLibrary entry.
            return !ProcessTools.CheckProcessStatusOfToolpaths(null).ContainsKey(MachineProcessTools.ElementProcessStatus.NoToolInLibrary);
        }

        /// <summary>
        /// Shows the tool library's current state in the frame's tool view.
        /// </summary>
        private void RefreshToolLibrary()
        {
            ((FormMainFrame)myMainFrame).ToolInfoViewFrame.UpdateToolInfo();
        }

        /// <summary>
        /// The placement of the document's board: the placement controller.
        /// </summary>
        private GALDELIO.CPro2DBase.UI.PlacementController CurrentPlacement
        {
            get { return myPlacementController; }
        }

        /// <summary>
        /// Whether the prepaths are chosen automatically (the preference of that name).
        /// </summary>
        private bool IsAutomaticPrepath
        {
            // Read from preferences on each access, so a changed setting takes effect at once.
            get { return myPrefController.GetBoolValue(null, (int)ParameterPritalio.AutomaticPrepath); }
        }

        /// <summary>
        /// Fits every 3D view whose viewport exists to its content.
        /// </summary>
        private void updateZoomToFitView3Ds()
        {
            foreach (IDisplayView view in myDisplayController.DisplayViews(ViewType.View3D))
            {
                GALDELIO.Core.UI.View3D.ViewController view3DCtrl = view as GALDELIO.Core.UI.View3D.ViewController;
                // Views without a viewport or without a created window handle are skipped.
                if (view3DCtrl != null && view3DCtrl.VPort != null && view3DCtrl.VPort.IsHandleCreated)
                    view3DCtrl.VPort.FitAll();
            }
        }

        /// <summary>
        /// Shows the processing state: the processed presentation of the machining view.
        /// </summary>
        private void showProcessState()
        {
            // Does nothing before createMachineControllers has created the display controller.
            if (myMachiningDisplayCtrl != null)
                myMachiningDisplayCtrl.UpdateProcessedPresentation();
        }
        #endregion
    }
}

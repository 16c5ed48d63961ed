/*
 * Extends the shared 2D UI logic controller with the Pritalio reactions to selection, layout,
 * toolpath and material changes, and sets the tool library's machine type. Each override calls its
 * base version first and then adds its own steps. A selection change records the first selected
 * object of each type. For a component, or for a single toolpath that the machining view cannot
 * highlight, it also moves the positioning view to the matching phase. Layout changes work out
 * from the machine controller and startup state whether processing may be offered, and toolpath
 * updates refresh material placement for 3D jobs and the processed presentation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    ///     Controls all UI activity of CircuitPro.
    /// </summary>
    public sealed partial class UILogicController : CPro2DBase.UI.UILogicController
    {

        #region UILogicController - Members
        /// <summary>
        /// Runs after the base class has handled the selection change, and adds the current-object
        /// bookkeeping and positioning-view sync.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void updateCurrentObjects(object theSender, EventArgs theArgs)
        {
            base.updateCurrentObjects(theSender, theArgs);

            // Selections raised by the layer view only go through the base handling.
            if (theSender is LayerViewController)
            {
                return;
            }

            var newSelection = mySelectionController.SelectedByTypes();
            // An empty selection leaves the current objects as they were; nothing is cleared.
            if ((newSelection == null) || (newSelection.Count <= 0))
            {
                return;
            }

            foreach (var item in newSelection)
            {
                if ((item.Value == null) || (item.Value.Count <= 0))
                {
                    continue;
                }

                // Only the first id of each type is kept; e.g. selecting toolpaths 7 and 9 makes 7
                // the current toolpath.
                myCurrentObjects[item.Key] = item.Value[0];

                if (item.Key == ObjectType.Component)
                {
                    // A selected component id is passed as the phase to select in the positioning
                    // view, if that view exists.
                    ViewFramePositioning aPositioningDlg =
                        ((FormMainFrame) MainFrame).PositioningViewFrame;

                    if (aPositioningDlg != null)
                    {
                        aPositioningDlg.SetSelectedPhase(item.Value[0]);
                    }
                    continue;
                }

                // Toolpaths drive the positioning view only when exactly one is selected.
                if ((item.Key != ObjectType.Toolpath) || (item.Value.Count != 1))
                {
                    continue;
                }

                ViewFramePositioning aToolpathPositioningDlg =
                    ((FormMainFrame) MainFrame).PositioningViewFrame;
                if (aToolpathPositioningDlg == null)
                {
                    continue;
                }

                // highlight machining-toolpath
                if (MachiningDisplay.MachiningView == null)
                {
                    continue;
                }

                var aPhaseModel =
                    new PhaseModel(
                        Document as OccDocument);
                // The owning phase is looked up here but is only used when no machining toolpath
                // gets highlighted.
                int compId = aPhaseModel.GetPhaseOfToolpath(item.Value[0]);

                bool machiningTPFound =
                    MachiningDisplay.MachiningView.HighlightMachineToolpathWithComponentId(item.Value[0]);
                // When the machining view highlights the toolpath, the positioning view is left
                // unchanged.
                if (machiningTPFound)
                {
                    continue;
                }

                // A phase without a physical counterpart is not selected in the positioning view.
                if (!aPhaseModel.HasPhysicalPhase(compId))
                {
                    continue;
                }

                aToolpathPositioningDlg.SetSelectedPhase(compId);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GetApplicationName()
        {
            // Returns the current application domain's friendly name, which for the default domain
            // is the executable's file name.
            return AppDomain.CurrentDomain.FriendlyName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void onLayoutReplaced(object sender, EventArgs e)
        {
            base.onLayoutReplaced(sender, e);

            // All flags start false, so without a machine controller processing is switched off.
            bool aFirstDataSetWizardInactive = false;
            bool aSensitive = false;
            bool aFirstStartupEnabled = false;

            if (MachineControllerPritalio != null)
            {
                // Stays false when there is no startup object, which also keeps processing off on
                // an idle machine.
                aFirstDataSetWizardInactive =
                    (MachineStartup != null) &&
                    (MachineStartup.State != State.OptionState.Active);

                if (MachineControllerPritalio.IsMachineConnected)
                {
                    // True only when the machine is connected and not operating.
                    aSensitive = !MachineControllerPritalio.IsMachineOperating;
                }

                aFirstStartupEnabled =
                    (MachineStartup != null) &&
                    MachineStartup.IsEnabled;
            }

            SetRibbonSensitivity(aFirstDataSetWizardInactive, aFirstStartupEnabled, aSensitive);
            System.Diagnostics.Trace.TraceInformation("");
        }

        /// <summary>
        /// Processing is offered only while the machine is connected and idle and its first-start
        /// set-up is not running.
        /// </summary>
        private void SetRibbonSensitivity(bool theFirstDataSetWizardInactive, bool theFirstStartupEnabled, bool theSensitive)
        {
            // Both conditions must hold; e.g. a connected, idle machine whose startup state is
            // Active leaves processing off.
            myOperationTracker.SetOperation(theSensitive && theFirstDataSetWizardInactive, MachineLogicController.ControlCommand_Processing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void updateMachiningToolpaths(IList<int> theToolpathList)
        {
            base.updateMachiningToolpaths(theToolpathList);
            // For 3D jobs the material placement is updated before the processed presentation is
            // refreshed.
            if (GALDELIO.CPro2DBase.UI.MachineProcessDatas.Is3DJob)
            {
                OperationMaterialPlacement.UpdateProjectPlacement();
            }
            myMachiningDisplayCtrl.UpdateProcessedPresentation(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void updateMaterialPresentation()
        {
            OccDocument aDoc = Document as OccDocument;
            // aDoc is null whenever Document is, so this returns only when there is no document; a
            // document with no material objects still goes on.
            if (((aDoc == null) || aDoc.GetObjects(ObjectType.Material).Count == 0) && Document == null)
            {
                return;
            }

            var aBRepModel = new BRepModel(Document as
                                               OccDocument);
            var aPolysInDoc = aBRepModel.Document.GetObjects(ObjectType.Polygon);
            var aPolyList = new List<int>();
            foreach (var polyId in aPolysInDoc)
            {
                // Only polygons whose shape is a face are coloured; other polygons keep their
                // colour.
                if (aBRepModel.GetType(polyId) == BRepType.Face)
                {
                    Color aRGB24Color = Color.Tan;
                    // The count covers all polygons, not only faces: with two or more, tan gets
                    // alpha 156 of 255, about 61% opaque; with a single polygon it stays fully
                    // opaque.
                    if (aPolysInDoc.Count > 1)
                    {
                        aRGB24Color = Color.FromArgb(156, aRGB24Color);
                    }

                    var aColor = aBRepModel.GetColor(polyId);

                    // Only polygons whose colour actually changes are collected, so unchanged ones
                    // are not redisplayed.
                    if (!aColor.Equals(aRGB24Color))
                    {
                        aBRepModel.SetColor(polyId, aRGB24Color);
                        aPolyList.Add(polyId);
                    }
                }
            }
            // The changed polygons are redrawn in the processed view only.
            base.redisplayObjects(aPolyList, ViewType.Processed);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override IDocumentUpdater CreateDocumentUpdater()
        {
            // Each call returns a new updater.
            return new DocumentUpdater();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitToolLibraryFilter(PritalioTypes theMachineType)
        {
            // Without a tool library the machine type is left as it was.
            if (ToolLibrary == null)
            {
                return;
            }

            // The type is stored in a static member of the tool library class, so it applies to
            // every user of that class.
            switch (theMachineType)
            {
                // S42 shares E33's tool-library type.
                case PritalioTypes.S42:
                case PritalioTypes.E33:
                    GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_E33;
                    break;
                case PritalioTypes.S63:
                    GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S63;
                    break;
                case PritalioTypes.S100:
                    GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S100;
                    break;
                case PritalioTypes.C60:
                    GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.C60;
                    break;
                case PritalioTypes.E34:
                    GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_E34;
                    break;
                // S62L shares S62's tool-library type.
                case PritalioTypes.S62:
                case PritalioTypes.S62L:
                    GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S62;
                    break;
                // Machine types without a type of their own in the tool library (no machine connected,
                // the virtual machine and any added to the enumeration later) take the library's newest
                // type, S104.
                default:
                    GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S104;
                    break;
            }
        }
        #endregion
    }
}

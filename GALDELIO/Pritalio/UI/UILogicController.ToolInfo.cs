/*
 * Extends the shared 2D UI controller for Pritalio machines. It marks the last drilled reference
 * holes on a 2D view, builds one hover tooltip per tool holder in the machine's magazine, and
 * activates the tooltip of the holder under the cursor. updateToolInfo fills myToolPos and
 * myToolInfo in the same loop, so index i in both lists describes holder i+1. getToolHolderNumber
 * hit-tests myToolPos, and showToolInfo uses that number to pick the tooltip to activate, so
 * updateToolInfo must run first. The remaining overrides pass display and recompute work on to the
 * base controller or the machining display controller.
 */
namespace GALDELIO.Pritalio.UI
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.View3D;
    using GALDELIO.Core.Utility;
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.UI;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Pritalio.Machines.SettingsManagement;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using CPro2DUILogicController = GALDELIO.CPro2DBase.UI.UILogicController;

    public sealed partial class UILogicController : CPro2DUILogicController
    {
        /// <summary>
        /// Returns the same value on every call, whatever the machine or connection state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ApplicationType GetApplicationType()
        {
            return ApplicationType.Pritalio;
        }

        /// <summary>
        /// Displays the new objects in the viewports.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The object collection event args.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DisplayNewObjects(object theSender, ObjectCollectionEventArgs theArgs)
        {
            base.DisplayNewObjects(theSender, theArgs);
        }

        /// <summary>
        /// Draws a temporary marker at each of the two last drilled reference holes recorded in the
        /// settings, using the reference hole color from preferences. Nothing is drawn unless the
        /// machine is connected and is not an H100. A hole outside a known working area is skipped,
        /// and a null working area lets every recorded hole through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void drawReferenceHoleCollisionArea(ViewController aView2d)
        {
            if ((myMachineController == null) || (MachineControllerPritalio.Machine == null) || (MachineControllerPritalio.Pritalio.Settings == null))
            {
                return;
            }
            if (!MachineControllerPritalio.Pritalio.IsConnected || (MachineControllerPritalio.ConnectedMachine == PritalioTypes.H100))
            {
                return;
            }
            Color _color = myPrefController.GetColorValue(null, (int)ParameterPritalio.ReferenceHoleColor);
            Settings machineConfigSettings = MachineControllerPritalio.Pritalio.Settings;
            // Each hole has its own Specified flag and its own primitive ID, so one hole can be
            // shown while the other is absent. The containment test uses Z = 0 because the
            // settings hold only X and Y.
            if (machineConfigSettings.ReferenceHole_LastDrilled1stHole_mmSpecified)
            {
                Point2D _rh1 = machineConfigSettings.ReferenceHole_LastDrilled1stHole_mm;
                if ((machineConfigSettings.WorkingArea_mm == null) || machineConfigSettings.WorkingArea_mm.IsInside(new Point3D(_rh1.X, _rh1.Y, 0)))
                {
                    aView2d.DisplayerPrimitives.DisplayTemporary(myRefHole1stID, new List<double> { _rh1.X, _rh1.Y, 12.5 }, _color);
                }
            }
            if (machineConfigSettings.ReferenceHole_LastDrilled2ndHole_mmSpecified)
            {
                Point2D _rh2 = machineConfigSettings.ReferenceHole_LastDrilled2ndHole_mm;
                if ((machineConfigSettings.WorkingArea_mm == null) || machineConfigSettings.WorkingArea_mm.IsInside(new Point3D(_rh2.X, _rh2.Y, 0)))
                {
                    aView2d.DisplayerPrimitives.DisplayTemporary(myRefHole2ndID, new List<double> { _rh2.X, _rh2.Y, 12.5 }, _color);
                }
            }
        }

        /// <summary>
        /// Marks at most one tooltip active: the one whose index equals the hit holder number minus
        /// one. For example, a cursor on holder 3 gives index 2, so only myToolInfo[2] is active. A
        /// miss gives 0 - 1 = -1, which matches no index, so every tooltip goes inactive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void showToolInfo(double theToolX, double theToolY)
        {
            if (myToolInfo == null)
            {
                return;
            }
            int _selectedTool = getToolHolderNumber(theToolX, theToolY) - 1;
            bool _showToolTips = false;
            for (int i = 0; i < myToolInfo.Count; i++)
            {
                if (i != _selectedTool)
                {
                    myToolInfo[i].Active = false;
                }
                else
                {
                    myToolInfo[i].Active = true;
                    _showToolTips = true;
                }
            }
            // The viewport's ToolTipActivated flag follows whether any tooltip was hit. Each
            // tooltip carries its viewport in Tag, set by updateToolInfo, and a tooltip whose Tag
            // is not a ViewPort is skipped.
            foreach (ToolTip _t in myToolInfo)
            {
                ViewPort _viewPort = _t.Tag as ViewPort;
                if (_viewPort != null)
                {
                    _viewPort.ToolTipActivated = _showToolTips;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateToolInfo(ViewController theMachView)
        {
            // Without a magazine, or with an empty one, the old tooltips are disposed and the list
            // is set to null, which makes showToolInfo return at once. myToolPos is left as it is.
            if ((MachineControllerPritalio.Machine == null) ||
                (MachineControllerPritalio.Pritalio.ToolController == null) ||
                (MachineControllerPritalio.Pritalio.ToolController.ToolHolderMagazine == null) ||
                (MachineControllerPritalio.Pritalio.ToolController.ToolHolderMagazine.Count <= 0))
            {
                cleanToolInfo();
                myToolInfo = null;
                return;
            }
            ToolController _toolController = MachineControllerPritalio.Pritalio.ToolController;
            ToolHolderMagazine _magazine = MachineControllerPritalio.Pritalio.ToolController.ToolHolderMagazine;
            if (myToolInfo == null)
            {
                myToolInfo = new List<ToolTip>();
            }
            // The list is cleared and refilled on every call, so positions never pile up. A new
            // list is created only when the stored count differs from MaxToolPositions.
            if ((myToolPos == null) || (myToolPos.Count != _magazine.MaxToolPositions))
            {
                myToolPos = new List<Point2D>(_magazine.MaxToolPositions);
            }
            myToolPos.Clear();
            cleanToolInfo();
            // Magazine holders are numbered from 1, and the loop stops at the smaller of
            // MaxToolPositions and Count. For example, 8 positions with 6 holders yields 6
            // positions and 6 tooltips.
            for (int i = 1; (i <= _magazine.MaxToolPositions) && (i <= _magazine.Count); i++)
            {
                var _toolHolder = _magazine[i];
                myToolPos.Add(_toolHolder.Position);
                string _toolInfomation;
                // The text is chosen in this order. The active tool wins, even if its holder is
                // unknown or empty. Next come unknown, then empty (the empty constant or an empty
                // string, shown with only the holder number), and otherwise the normal text. The
                // diameter is multiplied by 100 before formatting, so a class diameter of 0.25 is
                // passed as 25.
                if (_toolController.ActiveToolId == i)
                {
                    _toolInfomation = TranslationController.format("ToolInfoInUse", this, new object[] { i, _toolHolder.Tool, toolHolderDiameter(_toolHolder) * 100.0 });
                }
                else if (_toolHolder.Tool == ToolController.UnknownToolInToolHolder)
                {
                    _toolInfomation = TranslationController.format("ToolInfoUnknown", this, new object[] { i, _toolHolder.Tool, toolHolderDiameter(_toolHolder) * 100.0 });
                }
                else if ((_toolHolder.Tool == ToolController.EmptyToolHolder) || (_toolHolder.Tool == string.Empty))
                {
                    _toolInfomation = TranslationController.format("ToolInfoEmpty", this, new object[] { i });
                }
                else
                {
                    _toolInfomation = TranslationController.format("ToolInfo", this, new object[] { i, _toolHolder.Tool, toolHolderDiameter(_toolHolder) * 100.0 });
                }
                // A registry value under the current user chooses the balloon style. A missing key
                // or a missing value falls back to 1, which gives a balloon; a stored 0 gives a
                // plain rectangle.
                Microsoft.Win32.RegistryKey pKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("ToolTipSettingsKey");
                ToolTip toolTip = new ToolTip();
                toolTip.SetToolTip(theMachView.VPort, _toolInfomation);
                toolTip.Tag = theMachView.VPort;
                toolTip.InitialDelay = 0;
                toolTip.ReshowDelay = 0;
                toolTip.AutoPopDelay = 5000;
                toolTip.UseAnimation = false;
                toolTip.UseFading = false;
                toolTip.ShowAlways = true;
                // Tooltips start inactive, and showToolInfo activates the hovered one. Zero delays
                // with no animation or fading show the text as soon as it is activated, and it
                // stays up for 5000 ms.
                toolTip.Active = false;
                toolTip.IsBalloon = ((pKey != null) ? (int) pKey.GetValue("ToolTipSettingsValue", 1) : 1) != 0;
                myToolInfo.Add(toolTip);
            }
        }

        /// <summary>
        /// Disposes each tip before clearing the list, which releases the handles tied to the
        /// viewport. Null or empty lists are left untouched.
        /// </summary>
        /// <summary>
        /// Radius of a tool holder's mark in the machining view (as drawToolHolders draws it).
        /// </summary>
        private const double ToolHolderMarkRadius = 5.0;

        /// <summary>
        /// The 1-based number of the tool holder whose mark holds the point, 0 if none does.
        /// </summary>
        private int getToolHolderNumber(double theX, double theY)
        {
            // Returns the first holder within ToolHolderMarkRadius by straight-line distance. For
            // example, a holder at (10, 20) and a point at (13, 24) are sqrt(9 + 16) = 5 apart,
            // which is on the edge and counts, so it returns 1. Overlapping marks resolve to the
            // lower holder number.
            if (myToolPos == null)
                return 0;
            for (int i = 0; i < myToolPos.Count; i++)
            {
                double dx = myToolPos[i].X - theX;
                double dy = myToolPos[i].Y - theY;
                if (Math.Sqrt(dx * dx + dy * dy) <= ToolHolderMarkRadius)
                    return i + 1;
            }
            return 0;
        }

        /// <summary>
        /// The diameter of the tool class that a tool holder holds, 0 when the library does not know it.
        /// </summary>
        private double toolHolderDiameter(ToolHolderMagazineSpot theSpot)
        {
            // The class is looked up by the spot's ToolType_ClassId. A missing library, data
            // handler or class yields 0, so the tooltip shows a diameter of 0.
            GALDELIO.Core.ToolLibrary.ToolClass aClass = (ToolLibrary == null || ToolLibrary.ToolDataHandler == null) ? null : ToolLibrary.ToolDataHandler.FindToolClass(theSpot.ToolType_ClassId);
            return aClass == null ? 0.0 : aClass.Diameter;
        }

        /// <summary>
        /// The list object itself is kept. Callers that want it null set that themselves, as
        /// updateToolInfo does when the magazine is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cleanToolInfo()
        {
            if ((myToolInfo != null) && (myToolInfo.Count > 0))
            {
                foreach (ToolTip _t in myToolInfo)
                {
                    _t.Dispose();
                }
                myToolInfo.Clear();
            }
        }

        /// <summary>
        /// The base display runs first. The material presentation is refreshed only when the new
        /// objects include a Material type and a layout view exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void displayInGraphicViews(IList<int> theObjectIDs, Dictionary<int, ObjectType> aObjToType, Dictionary<ObjectType, IList<int>> aTypeToObjs)
        {
            base.displayInGraphicViews(theObjectIDs, aObjToType, aTypeToObjs);
            if (aTypeToObjs.ContainsKey(ObjectType.Material) && (myMainFrame.GetView(ViewType.LayoutView) != null))
            {
                updateMaterialPresentation();
            }
        }

        /// <summary>
        ///   Recomputes the proccessed presentations.
        /// </summary>
        /// <param name="theIsNeedRecomputePlacement">
        ///   Determines if placement must also be computed.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void recomputeProccessedPresentations(bool theIsNeedRecomputePlacement)
        {
            // Hands the work to the machining display controller alone; the base implementation is
            // not called.
            myMachiningDisplayCtrl.UpdateProcessedPresentation(theIsNeedRecomputePlacement);
        }
    }
}

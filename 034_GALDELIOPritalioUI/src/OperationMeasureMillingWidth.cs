using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.ParameterServer;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using TD.SandDock;

namespace GALDELIO.Pritalio.UI
{
    internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
    {
        public Color PointColor { get; set; }
        public double PointSize { get; set; }
        public MarkerType PointMarker { get; set; }
        /// <summary>
        /// Displayer and view are cleared first, so they stay null unless exactly one 3D view
        /// exists and it is a ViewController.
        /// </summary>
        void initHotPointDisplayer()
        {
            myView = null;
            myDisplayer = null;
            IList<IDisplayView> displayViews = DisplayController.DisplayViews(ViewType.Any3D);
            if (displayViews != null && displayViews.Count == 1)
            {
                if (displayViews[0] is ViewController)
                {
                    myView = displayViews[0] as ViewController;
                    myDisplayer = new HotPointDisplayer((ViewController)myView);
                }
            }
        }

        #region Object update

        /// <summary>
        /// Entry point to the command
        /// </summary>
        protected override void startOperation()
        {
            // Read straight from the machine logic controller, before the null check on myMachine
            // below, so a missing Machine fails here rather than at the guarded check.
            isManual60DegMode = myMachineLogicController.Machine.MachineSettings.IsManual60DegMode;
            myIsCurrentlyMillingLine = false;
            myMachine = myMachineLogicController.Machine;

            if (myMachine == null || !myMachine.IsConnected)
            {
                RaiseContextMessage(new OperationContextEventArgs(CoreResources.GetString("ERR_NO_MACHINE"), MSG_TYPE.ERR_MACHINE));
                endOperation();
                return;
            }

            bool isToolAllowed = false;
            if (myMachine != null && myMachine.Spindle != null && myMachine.Spindle.Tool != null)
                isToolAllowed = IsToolTypeAllowed(myMachine.Spindle.Tool.ToolClass, myMachine);

            if (!isToolAllowed)
            {
                RaiseContextMessage(new OperationContextEventArgs(Resources.ToolTypeNotAllowed, MSG_TYPE.INF_GENERALTASKSET));
                endOperation();
                return;
            }

            if (Utility.IsFullscreenMode)
            {
                MessageBox.Show(Resources.LongOperationInFullscreen, Resources.Warning);
                endOperation();
                return;
            }

            // Any depth process mode other than None means another depth process is active, so the
            // width check ends without a message.
            if (myMachineLogicController.GetDepthProcessMode(DepthProcessMode.None) != DepthProcessMode.None)
            {
                endOperation();
                return;
            }

            if (myMachine.Spindle.Tool == null)
            {
                endOperation();
                return;
            }

            if (myMachine.IsInitialized)
                SyreDex.SetState(1049, 1003201);
            else
                SyreDex.ResetState(1049);

            // A non-null parameter means this operation was re-entered (from the tool magazine, or
            // as a string command) rather than started fresh, and it takes the shortcut branch
            // below.
            object theObject = myParameters.Value;
            Utility.Controllers.Selection.Clear();

            if (theObject != null)
            {
                if (theObject is OperationToolMagazin || theObject is string)
                {
                    // return from magazin
                    myMachine.MachiningData.MillingWidthData.Offset = -1.0;
                    myMachine.Spindle.RefreshTool(myMachine.Spindle.Tool);

                    Mode theMode = Mode.ChangeOffset;
                    if (myMachine.Spindle.Tool.ToolClass.ShapeType == ToolShapeType.Cylindrical)
                    {
                        theMode = Mode.ChangeOffsetCylindrical;
                        MillingDepthAdjuster theAdjuster = (MillingDepthAdjuster)myMachine.Spindle.DepthAdjuster;
                        if (theAdjuster.IsActive)
                        {
                            double theCompensation;
                            // With an active depth adjuster, a cylindrical tool needs a
                            // compensation first, computed with the fixed arguments 0.2 and 0.1;
                            // if it fails the width check is not started.
                            Result theResult = theAdjuster.CalculateToolCompensation(ToolShapeType.Cylindrical, 0.2, 0.1, out theCompensation);
                            if (theResult != Result.Ok)
                            {
                                RaiseContextMessage(new OperationContextEventArgs(Resources.ToolCompensationFailed, MSG_TYPE.ERR_MACHINE));
                                endOperation();
                                return;
                            }
                        }
                    }

                    // Equals on an object compares the string value, so only the exact parameter
                    // "FineAdjustment" selects fine adjustment; any other string or a magazine
                    // operation keeps the change-offset mode.
                    if (theObject.Equals("FineAdjustment"))
                        theMode = Mode.FineAdjustment;

                    startCheckMillingWidth(theMode);
                }

                // This branch returns without opening the measuring window or setting up the hot
                // point displayer.
                myMachine.Spindle.RefreshTool(myMachine.Spindle.Tool);
                return;
            }

            // A tool with at least 1.0 of used length gets a warning; pressing OK ends the
            // operation, and only Cancel goes on with the measurement.
            if (myMachine.Spindle.Tool.UsedLength >= 1.0)
            {
                if (MessageBoxEx.Show(Utility.MainFrame,
                    Resources.UsedToolQuestion, Resources.UsedToolCaption,
                    CoreResources.GetString("BTN_OK"), CoreResources.GetString("BTN_CANCEL"),
                    MessageBoxIcon.None) == DialogResult.OK)
                {
                    endOperation();
                    return;
                }
            }

            // The displayer is created lazily and only when exactly one 3D view exists; without it
            // no measuring points can be shown, so the operation ends.
            if (myDisplayer == null || myMachine == null)
            {
                initHotPointDisplayer();
                if (myDisplayer == null)
                {
                    RaiseContextMessage(new OperationContextEventArgs(Resources.NoHotPointDisplayer, MSG_TYPE.ERR_MACHINE));
                    endOperation();
                    return;
                }
            }

            FormMainFrame theMainFrame = (FormMainFrame)Utility.MainFrame;
            TabWindow theTab = (TabWindow)theMainFrame.MeasureWindow;
            if (theTab.IsOpen)
                theTab.Activate();
            else
                theTab.Open(WindowOpenMethod.OnScreenActivate);

            // -1 marks each of the three displayed point slots as empty before any new point is
            // drawn.
            myDisplayedIDs[0] = -1;
            myDisplayedIDs[1] = -1;
            myDisplayedIDs[2] = -1;
            myMachine.Spindle.RefreshTool(myMachine.Spindle.Tool);

            // An automatic check needs a SubMin head with an available depth adjuster; other
            // machines fall back to the manual procedure.
            if (myMachine.HeadType.HasFlag(HeadTypes.SubMinHead) && myMachine.Spindle.DepthAdjuster.IsAvailable)
            {
                Mode theMode = Mode.CheckWidth;
                if (myMachine.Spindle.Tool.ToolClass.ShapeType == ToolShapeType.Cylindrical)
                    theMode = Mode.CheckCylindrical;
                startCheckMillingWidth(theMode);
            }
            else
            {
                startManual();
            }

            myMachine.Spindle.RefreshTool(myMachine.Spindle.Tool);
        }
        #endregion Object update

        #region Misc

        /// <summary>
        /// Check if the current tool type is appropriate for this operation.
        /// </summary>
        /// <param name="theToolClass">Tool class which should be checked</param>
        /// <param name="thePritalio">Pritalio on which the operation should be performed</param>
        /// <returns>True if the tool is appropriate</returns>
        internal static bool IsToolTypeAllowed(object theToolClass, object thePritalio)
        {
            if (theToolClass == null)
                return false;

            return IsToolTypeAllowed(theToolClass.GetType());
        }

        void startAutomatic()
        {
            // Only library tools whose type passes the same check as the spindle tool are offered
            // in the form's list.
            IList<ToolClass> theToolList = new List<ToolClass>();
            foreach (ToolClass theTool in OperationTools.LibraryTools)
            {
                if (IsToolTypeAllowed(theTool.GetType()))
                    theToolList.Add(theTool);
            }
            myToolModel = myMachine.MachiningData.ToolModelData;
            IList<ToolDescriptorObject> theDesctriptors = ((ToolModel)myToolModel).Tools(theToolList);
            if (theDesctriptors == null || theDesctriptors.Count == 0)
            {
                RaiseContextMessage(new OperationContextEventArgs(Resources.NoRoundTool, MSG_TYPE.ERR_MACHINE));
                endOperation();
                return;
            }
            ToolDescriptorObject[] theList = new ToolDescriptorObject[theDesctriptors.Count];
            theDesctriptors.CopyTo(theList, 0);
            FormMeasureMillingWidth theForm = OperationForm as FormMeasureMillingWidth;
            theForm.setList(theList);
            theForm.CorrectionWidth = 0.0;
            theForm.MeasuredWidth = 0.0;

            // The previous mouse-mover state is kept so that it can be restored when measuring
            // ends.
            myWasMouseMoverActive = myMachineLogicController.IsMouseMoverActive;
            if (!myWasMouseMoverActive)
                myMachineLogicController.IsMouseMoverActive = true;
            myMachineLogicController.MachiningPointClicked += new EventHandler<Point4DEventArgs>(onPositionChanged);
            myPoint1 = null;
            // Clicked machining points fill the measuring points in order, starting with the
            // first.
            myNextPointToSet = 1;

            theForm.Show(Utility.MainFrame);
            // The form is modeless, so this loop pumps messages every 250 ms and returns only
            // after the form sets a DialogResult; the clicked-point handler keeps running during
            // the wait.
            theForm.DialogResult = DialogResult.None;
            while (theForm.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                Thread.Sleep(250);
            }
        }

        #endregion Misc
    }
}

/*
 * Runs the milling width measurement as an operation with a manual width form and a result form.
 * Execute stores the machine and UI controllers in static fields, creates an instance and calls
 * ShowView. ShowView refills the shared tool model, then either tells the user no milling tool is
 * available and aborts, or shows the width form and commits or aborts on its dialog result. Events
 * from the result form lead to SaveMeasurment, which writes the width to the test parameter store,
 * mirrors it into the milling depth adjuster's settings, updates tool parameters and sends
 * statistic messages. Execute must run first, since instance methods read the static controllers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using TD.SandDock;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.UI
{
    internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
    {
        /// <summary>
        /// Static and shared by every instance; assigned by Execute and read by ShowView and all
        /// handlers, so it must be set before ShowView runs.
        /// </summary>
        private static MachineLogicController _machineController;
        /// <summary>
        /// Static like the machine controller; Execute sets it to UILogicController.Instance2DBase.
        /// </summary>
        private static UILogicController      _uiController;
        /// <summary>
        /// Created by CreateMillingWidthForm and recreated only after it is null or disposed.
        /// </summary>
        private FormManualMillingWidth        _milWidthForm;
        /// <summary>
        /// Created by ShowCheckMillingWidthResultForm and recreated only after it is null or
        /// disposed.
        /// </summary>
        private FormCheckMillingWidthResult   _resForm;

        /// <summary>
        /// Width used by SaveMeasurment: on the full-axis path it is applied as an offset from the
        /// tool diameter, otherwise a non-negative value is stored as is and a negative one falls
        /// back to the diameter.
        /// </summary>
        private double _lastResult = 0;

        /// <summary>
        /// Set when the width form is created: true only if no machine messages were pending. It
        /// gates the zoom on form disposal and the default start point.
        /// </summary>
        private bool Is3DMeasurementRunning { get; set; }

        public OperationMeasureMillingWidth()
        {
            XmlTagName = CONSTANTS.MEASURE_WIDTH_TAG;
        }

        /// <summary>
        /// Defaults to 60.0 with a fixed value of 60.0 that may be overridden; shown in the Main
        /// container at all times.
        /// </summary>
        [Parameter(Container = OperationParametersContainer.Main, InternalDefaultValue = 60.0, InternalFixedValue = 60.0, CanOverrideFixedValues = true, Visibility = ParameterVisibility.Always)]
        public PositiveDouble MeasurementWidth { get; set; }

        public override string ToString()
        {
            // The display name is the translated text, not the type name.
            return TranslationController.tr("MillingWidthMeasurement");
        }

        /// <summary>
        /// Registered in ShowView for the machine controller's MessagesOccured event; forwards
        /// every pending machine message as an information message.
        /// </summary>
        private void OnMessagesOccured(object sender, EventArgs e)
        {
            // take all new added messages and show it
            foreach (MachineMessage iMessage in _machineController.MachineMessages)
                OperationController.AddMessage(MSG_TYPE.Information, iMessage);

            // Clearing after forwarding keeps the next event from adding the same messages again.
            _machineController.MachineMessages.Clear();
        }

        /// <summary>
        /// Runs when the width form is disposed; zooms the machining display around the form's
        /// first position, but only while the 3D flag is set.
        /// </summary>
        private void OnMillingWidthMeasurementDisposed(object sender, EventArgs e)
        {
            if (Is3DMeasurementRunning)
            {
                // Only X and Y matter for the area lookup, so Z and the fourth coordinate are 0.
                Point4D point4D = new Point4D(_milWidthForm.FirstPosition.X,
                                              _milWidthForm.FirstPosition.Y, 0, 0);
                Rect2D actualRect = _uiController.MachiningDisplay.GetActualArea(new Rect2D(point4D.X, point4D.Y, 0, 0));
                // Stays 0 when no tool is loaded, so the zoom box then has no tool margin.
                double usedDiameter_mm = 0;
                if (!ToolController.IsNullTool)
                {
                    usedDiameter_mm = ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
                }
                // A void area leaves the zoom unchanged.
                if (!actualRect.IsVoid())
                {
                    // Square box three area widths wide. Example: XMax 100, YMin 50, Width 10 and
                    // diameter 3 give origin (97, 37) and size 30 by 30.
                    _uiController.MachiningDisplay
                                 .ZoomBox(new Rect2D(actualRect.XMax - usedDiameter_mm,
                                                     actualRect.YMin - actualRect.Width - usedDiameter_mm,
                                                     3.0 * actualRect.Width, 3.0 * actualRect.Width));
                }
            }
        }

        /// <summary> Checks if the Milling Width Measurement can be useful given the active tool. </summary>
        /// <returns>If the currently loaded tool is usefull or not.</returns>
        private static bool UseCurrentTool()
        {
            // Returns true only when a tool is loaded and its type passes IsToolTypeAllowed; any
            // exception is logged as a warning and counts as false.
            try
            {
                DescriptorList<ToolDescriptorObject> activeTool = new DescriptorList<ToolDescriptorObject>();
                if ((ToolController.IsNullTool == false))
                {
                    if (IsToolTypeAllowed(ToolController.CurrentlyLoadedTool))
                    {
                        // The clone gets the current-task and current-class flags and a zero life
                        // cycle. The list only serves to count whether a suitable tool was found.
                        ToolDescriptorObject aCopy = (ToolDescriptorObject)ToolController.CurrentlyLoadedTool.Clone();
                        aCopy.CurrentToolTask.IsCurrentTask = true;
                        aCopy.ToolClass.IsCurrentToolClass = true;
                        aCopy.LifeCycle = 0.0; // don't need, don't want unnecessary warnings
                        activeTool.Add(aCopy);
                    }
                }

                // An empty list means no allowed tool is loaded.
                if (activeTool.Count > 0 == false)
                    return (false);
            }
            catch (Exception e)
            {
                LogMaster.WriteWarning(e);
                return (false);
            }
            return (true);
        }

        /// <summary> Return whether the given tool descriptor may be used for width measuremnt or not.</summary>
        /// <param name="aToolInstance">Tool descriptor to verifiy</param>
        /// <returns></returns>
        private static bool IsToolTypeAllowed(ToolInstance aToolInstance)
        {
            // Eight types pass: mill, single, special and routing cutters and drills. Every other
            // type returns false.
            switch (aToolInstance.ToolClass.Type)
            {
                // If we only allow milling tools
                case ToolType.RMillCutter:
                case ToolType.RMillDrill:
                case ToolType.SingleCutter:
                case ToolType.SingleDrill:
                case ToolType.SpecialCutter:
                case ToolType.SpecialDrill:
                case ToolType.RoutingCutter:
                case ToolType.RoutingDrill:
                    return true;
                default:
                    return false;
            }
        }

        #region TestParameterInitialization

        /// <summary>
        /// Fills the form's tool list and target width, only when the current tool is allowed and
        /// e.Result is a CListTestParameters.
        /// </summary>
        private void _wdgtController_MilWidthFormInitTools(object sender, TestParameterInitializeArguments e)
        {
            if (UseCurrentTool() && e.Result is CListTestParameters selectedParameters)
            {
                // The array is sized to the model's count so CopyTo fills it exactly.
                ToolDescriptorObject[] tools = new ToolDescriptorObject[_uiController.ProcessDatas.ToolModel.Count];
                _uiController.ProcessDatas.ToolModel.CopyTo(tools, 0);
                _milWidthForm.InitTools(tools);
                // A positive stored width takes precedence; zero or negative falls back to the
                // loaded tool's diameter.
                if (selectedParameters.MW_WidthMilling > 0)
                    _milWidthForm.SetShouldBeWidth(selectedParameters.MW_WidthMilling);
                else
                    _milWidthForm.SetShouldBeWidth(ToolController.CurrentlyLoadedTool.
                                                   CurrentToolTask.CurrentParameterSet.
                                                   Diameter);

                // A line width of 0 means none was reported, so the form's measured width is left
                // as it is.
                if (e.LineWidth_mm != 0) _milWidthForm.SetIsWidth(e.LineWidth_mm);
            }
        }

        #endregion TestParameterInitialization

        #region Forms

        public static FunctionReturn Execute(MachineLogicController theMachineController)
        {
            // Set before ShowView, which reads the static controllers.
            _machineController = (MachineLogicController)theMachineController;
            _uiController = UILogicController.Instance2DBase;
            OperationMeasureMillingWidth toolOperation = new OperationMeasureMillingWidth();
            // ShowView does not return until the width form has a dialog result (see
            // ShowMillingWidth), so the form returned below has finished its loop. Result is not
            // set here and keeps its default.
            toolOperation.ShowView(UILogicController.MainFrame);
            FunctionReturn result = new FunctionReturn();
            result.Form = toolOperation._milWidthForm;
            return result;
        }

        public override OperationView ShowView(IWin32Window theWindow)
        {
            // event registration
            _machineController.MessagesOccured += OnMessagesOccured;

            // The model is replaced by the ready tools; the width form is built on this same
            // model.
            _uiController.ProcessDatas.ToolModel.Clear();
            _uiController.ProcessDatas.ToolModel.AddRange(ToolController.GetReadyToolList());

            // Aborts only when there are no ready tools and the loaded tool is not allowed; either
            // one is enough to go on.
            if (_uiController.ProcessDatas.ToolModel.Count == 0 && !UseCurrentTool())
            {
                CoreResources.CProMessageBox.ShowInformation(TranslationController.tr("id_SC00000466_No_Milling_Tool"),
                                                             TranslationController.tr("id_SC00000467_No_Milling_Tool_Available"));
                AbortOperation();
            }
            else if (ShowMillingWidth() == true)
                CommitOperation();
            else
                AbortOperation();

            return OperationView;
        }

        /// <summary>
        /// Runs the tool initialisation on the form's UI thread when called from another thread,
        /// passing empty arguments.
        /// </summary>
        private void InvokeMillingWidthFormInitTools()
        {
            if (_milWidthForm.InvokeRequired)
            {
                _milWidthForm.BeginInvoke((Action)(() =>
                    _wdgtController_MilWidthFormInitTools(_milWidthForm,
                                                          TestParameterInitializeArguments.Empty)));
            }
            else
            {
                _wdgtController_MilWidthFormInitTools(_milWidthForm, TestParameterInitializeArguments.Empty);
            }
        }

        private void CreateMillingWidthForm()
        {
            // A live form is reused, so its handlers are attached only once per form instance.
            if (_milWidthForm == null || _milWidthForm.IsDisposed)
            {
                // Pending messages give false here and false as the form's second constructor
                // argument; none gives true for both.
                Is3DMeasurementRunning = _machineController.MachineMessages.Count == 0;
                if (_machineController.MachineMessages.Count == 0)
                {
                    _milWidthForm = new FormManualMillingWidth(_machineController,
                                                               true,
                                                               _uiController.ProcessDatas.ToolModel);
                }
                else
                {
                    _milWidthForm = new FormManualMillingWidth(_machineController,
                                                               false,
                                                               _uiController.ProcessDatas.ToolModel);
                }

                // Disposal triggers the zoom in OnMillingWidthMeasurementDisposed.
                _milWidthForm.Disposed += OnMillingWidthMeasurementDisposed;

                // event registration
                _milWidthForm.MilWidthFormInitTools += _wdgtController_MilWidthFormInitTools;
                _milWidthForm.ShouldBeWidthChanged += _wdgtController_ShouldBeWidthChanged;
            }
        }

        /// <summary>
        /// Returns true only for an OK result, after calling Commit; every other result calls
        /// Abort.
        /// </summary>
        private bool ShowMillingWidth()
        {
            bool returnValue = false;
            CreateMillingWidthForm();
            // The form is shown through OperationView; this method then waits for its result by
            // polling.
            OperationView.ShowView(_milWidthForm as IWin32Window); //show as modal
            
            DialogResult mDlResult;
            do
            {
                // OperationView's result is reset to None on each pass, marshalled to its thread
                // when needed.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => OperationView.DialogResult = DialogResult.None));
                }
                else
                {
                    OperationView.DialogResult = DialogResult.None;
                }

                // DoEvents keeps the UI processing messages while this loop holds the thread; with
                // the 500 ms sleep a result is seen up to half a second after it is set.
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                mDlResult = _milWidthForm.DialogResult;
            }
            while (mDlResult == DialogResult.None);
            // Closes the form once a result is read, if it is still open.
            if (_milWidthForm != null && !_milWidthForm.IsDisposed)
                _milWidthForm.Close();
            
            switch (mDlResult)
            {
                case DialogResult.OK:
                    Commit();
                    returnValue = true;
                    break;

                // Any result other than OK, not just Cancel, takes the abort path.
                default:
                case DialogResult.Cancel:
                    Abort();
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Creates the result form with a null controller, attaches four handlers once per
        /// instance, refreshes its labels and shows it modally.
        /// </summary>
        private void ShowCheckMillingWidthResultForm()
        {
            if (_resForm == null || _resForm.IsDisposed)
            {
                _resForm = new FormCheckMillingWidthResult((MachineLogicController)null);
                // When off the form's thread, the handlers are attached through BeginInvoke on
                // that thread.
                if (_resForm.InvokeRequired)
                {
                    _resForm.BeginInvoke((Action)delegate()
                            {
                                // event registration
                                _resForm.MeasuredValueChanged += OnMeasuredValueChanged;
                                _resForm.SaveForAllTools      += OnSaveForAllTools;
                                _resForm.EvReMeasure          += OnRemeasureEvent;
                                _resForm.RepeatCheckMillingWidth += OnRepeatCheckMillingWidthEvent;
                            });
                }
                else
                {
                    // event registration
                    _resForm.MeasuredValueChanged += OnMeasuredValueChanged;
                    _resForm.SaveForAllTools      += OnSaveForAllTools;
                    _resForm.EvReMeasure          += OnRemeasureEvent;
                    _resForm.RepeatCheckMillingWidth += OnRepeatCheckMillingWidthEvent;
                }
            }

            // update result message
            _resForm.UpdateLabels();
            // ShowDialog blocks until the result form closes.
            _resForm.ShowDialog();
        }

        private void OnRemeasureEvent(object sender, EventArgs e)
        {
            // Runs the width form loop again, reusing the existing form if it is not disposed.
            ShowMillingWidth();
        }

        private void OnRepeatCheckMillingWidthEvent(object sender, EventArgs e)
        {
            // Resets the operation's result before showing the result form again.
            OperationView.DialogResult = DialogResult.None;
            ShowCheckMillingWidthResultForm();
        }

        private void OnSaveForAllTools(object sender, EventArgs e)
        {
            // Acts only when raised by a result form; it updates the parameters of every tool in
            // ToolController.Tools and discards each return value.
            FormCheckMillingWidthResult frmRes = sender as FormCheckMillingWidthResult;
            if (frmRes != null)
            {
                ToolController.Tools.ForEach(tool => _ = ToolController.UpdateToolParameters(tool));
            }
        }

        private void OnMeasuredValueChanged(object sender, EventArgs e)
        {
            SaveMeasurment();
        }

        private void SaveMeasurment()
        {
            // Full axis with a positive stored width applies the difference as a correction.
            // Example: stored 0.40, _lastResult 0.35, diameter 0.30 gives 0.40 + 0.05 = 0.45.
            if (_machineController.Machine.ZAxis1.IsFullAxis && _machineController.Settings.TestParametersStore.MW_WidthMilling > 0)
            {
                _machineController.Settings.TestParametersStore.MW_WidthMilling = _machineController.Settings.TestParametersStore.MW_WidthMilling + (_lastResult - ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter);
                // Mirrors the value into the depth adjuster's machine settings so both stores hold
                // the same width.
                _machineController.Machine.MillingDepthAdjuster.Machine.Settings.TestParametersStore.MW_WidthMilling = _machineController.Settings.TestParametersStore.MW_WidthMilling;
            }
            else
            {
                // Example: _lastResult 0 is stored as 0; -1 falls back to the tool diameter.
                if (_lastResult >= 0)
                    _machineController.Settings.TestParametersStore.MW_WidthMilling = _lastResult;
                else
                    _machineController.Settings.TestParametersStore.MW_WidthMilling = ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
                _machineController.Machine.MillingDepthAdjuster.Machine.Settings.TestParametersStore.MW_WidthMilling = _machineController.Settings.TestParametersStore.MW_WidthMilling;
            }

            // Tool parameters are updated only when the current tool is controllable.
            if (ToolController.CurrentToolControllable)
            {
                // Exact double comparison. When the last result equals the diameter, the top Z
                // position is recomputed from spindle speed, task, tool and focus distance and
                // stored before the update; otherwise only the update runs.
                if (ToolController.CurrentlyLoadedTool.CurrentToolTask.LastMWresult ==
                    ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter)
                {
                    ToolController currentToolController = _machineController.Machine.ToolController;
                    ToolDescriptorObject currentTool = currentToolController.CurrentlyLoadedTool;
                    ToolTask currentTask = currentTool.CurrentToolTask;
                    ParameterSet currentParamSet = currentTask.CurrentParameterSet;
                    double sPindleSpeed = currentParamSet.SpindleSpeed;
                    double sTopPosZ = _machineController.CalculateCurrentHeightRelative(sPindleSpeed,
                                                                                        currentTask,
                                                                                        currentTool,
                                                                                        _machineController.Settings.CurrentFocusDistanceToSurface_mm);
                    _machineController.Machine.MillingDepthAdjuster.Machine.Settings.TestParametersStore.MW_TopPos_Z = sTopPosZ;
                    _ = ToolController.UpdateToolParameters(ToolController.CurrentlyLoadedTool);
                }
                else
                {
                    _ = ToolController.UpdateToolParameters(ToolController.CurrentlyLoadedTool);
                }
            }

            // set value for AutoTool Cutter Controlling
            if (OperationController.CurrentMachine.MillingDepthAdjuster.SupportsWidthAdjustment)
            {
                OperationController.CurrentMachine.MillingDepthAdjuster.SetCutterMillingWidth(_milWidthForm.LastMeasurementResult_mm);
            }

            // Five messages in fixed order: opening marker, form target width, stored width, last
            // measured result, closing marker.
            FaultHandling.SendStatisticMessage("<Widthmilling>");
            FaultHandling.SendStatisticMessage("EW=" + _milWidthForm.ShouldBeWidth_mm);
            FaultHandling.SendStatisticMessage("RW=" + _machineController.Settings.TestParametersStore.MW_WidthMilling);
            FaultHandling.SendStatisticMessage("MW=" + _milWidthForm.LastMeasurementResult_mm);
            FaultHandling.SendStatisticMessage("</Widthmilling>");
        }

        /// <summary>
        /// Keeps the stored width in step whenever the form's target width changes.
        /// </summary>
        private void _wdgtController_ShouldBeWidthChanged(object sender, ShouldBeWidthArgs e)
        {
            _machineController.Settings.TestParametersStore.MW_WidthMilling = e.ShouldBeWidth;
        }

        #endregion Forms

        /// <summary> Calculates the default starting point of the measurement. </summary>
        /// <param name="theInvertedAxis">Axis on which the X and Y axis have been inverted.</param>
        private Point4D CalculateDefaultStartPoint(AxisID theInvertedAxis)
        {
            // Example: material at (0, 0), 100 wide and 40 high gives line length max(30, 20) = 30
            // and point (50, 30); materials under about 26.7 high get the 20 minimum.
            DeviceRectangle matRect = _machineController.MaterialRectangle;

            // Default setting
            double lineLength = Math.Max(matRect.Height * 3 / 4, 20);
            double lineLength2 = lineLength / 2.0;
            double lineLength4 = lineLength / 4.0;
            double calcPos_X = matRect.X + matRect.Width / 2.0;
            double calcPos_Y = matRect.Y + matRect.Height * 3 / 4.0;

            // Axis inverted (displayed y and x are wrongly assigned)
            // Inverting the X axis will result in the bed being rendered
            // as it is, but measurement is done at different points.
            if (theInvertedAxis == AxisID.X)
            {
                // Only an inverted X axis shifts the point, by three quarters of the line length:
                // 30 gives 22.5, so X becomes 72.5.
                calcPos_X += lineLength2 + lineLength4;
            }
            return new Point4D(calcPos_X, calcPos_Y, 0, 0);
        }

        private GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode EnsureMillMode()
        {
            // Returns the mode actually in effect; the caller fails unless it is Milling.
            return _machineController.SwitchDepthMode(GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.Milling);
        }

        /// <summary>
        /// Docks the 2D machine view on the right, shows the machining view when the machine is
        /// idle, opens and activates it, then turns off the mouse mover and shows the form
        /// non-modally, owned by OperationView. Off the UI thread the two steps are queued in that
        /// order.
        /// </summary>
        private void InvokeMillingWidthFormShow()
        {
            if (_milWidthForm.InvokeRequired)
            {
                _milWidthForm.BeginInvoke((Action)delegate()
                                {
                                    ViewFrame2DMachine viewFrame = _uiController.MainFrame.ViewFrame2DMachine;
                                    viewFrame.WindowPosition = DockWindowPosition.Right;
                                    if (_machineController.IsMachineOperating == false)
                                        _uiController.MachiningDisplay.ShowMachiningView();

                                    // An open or undocked frame is moved to a right tab and hidden
                                    // before it is reopened.
                                    if (viewFrame.IsOpen == true ||
                                        viewFrame.WindowState != DockWindowState.Docking)
                                    {
                                        viewFrame.TabPosition = DockWindowPosition.Right;
                                        viewFrame.WindowPosition = DockWindowPosition.Hidden;
                                    }

                                    viewFrame.Open(WindowOpenMethod.OnScreenActivate);
                                    viewFrame.Activate();
                                });

                _milWidthForm.BeginInvoke((Action)delegate()
                        {
                            _machineController.MouseMoverActive = false;
                            _milWidthForm.Show(OperationView as IWin32Window);
                        });
            }
            else
            {
                ViewFrame2DMachine viewFrame = _uiController.MainFrame.ViewFrame2DMachine;
                viewFrame.WindowPosition = DockWindowPosition.Right;
                if (_machineController.IsMachineOperating == false)
                    _uiController.MachiningDisplay.ShowMachiningView();

                if (viewFrame.IsOpen == true || viewFrame.WindowState != DockWindowState.Docking)
                {
                    viewFrame.TabPosition = DockWindowPosition.Right;
                    viewFrame.WindowPosition = DockWindowPosition.Hidden;
                }

                viewFrame.Open(WindowOpenMethod.OnScreenActivate);
                viewFrame.Activate();

                _machineController.MouseMoverActive = false;
                _milWidthForm.Show(OperationView as IWin32Window);
            }
        }

        private void InvokeMachineVomitAbsPosMeasurement(Point4D measurementPoint)
        {
            // The returned area is not used here; only the move below acts on the machine.
            _uiController.MachiningDisplay.GetActualArea(new Rect2D(measurementPoint.X, measurementPoint.Y, 0, 0));

            if (_uiController.MainFrame.InvokeRequired)
            {
                // Invoke is synchronous, so the move has been issued on the main frame's thread
                // before this method returns.
                _uiController.MainFrame.Invoke(new Func<Result>(() => _machineController.MoveToAbsPos(measurementPoint)));

                return;
            }

            _ = _machineController.MoveToAbsPos(measurementPoint);
        }

        private FunctionReturn PerformMillingWidthMeasuremnt()
        {
            // Steps run in order: choose point, init tools, set shape, force milling mode, move,
            // clone tool, show form, seed results.
            FunctionReturn result = new FunctionReturn();
            Point4D measurementPoint;
            // The default point is used only with the 3D flag, an adjuster without width support
            // and the form asking for it. The point is written back to FirstPosition, which the
            // disposal zoom reads later.
            if (Is3DMeasurementRunning && _machineController.Machine.MillingDepthAdjuster.SupportsWidthAdjustment == false
                && _milWidthForm.UseDefaultStartPosition)
            {
                measurementPoint = CalculateDefaultStartPoint(OperationController.CurrentMachine.InvertedAxis);

                _milWidthForm.FirstPosition.X = measurementPoint.X;
                _milWidthForm.FirstPosition.Y = measurementPoint.Y;
            }
            else
            {
                measurementPoint = new Point4D(_milWidthForm.FirstPosition.X, _milWidthForm.FirstPosition.Y, 0, 0);
            }

            InvokeMillingWidthFormInitTools();

            _milWidthForm.ToolShapeType = ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
            // Short milling tools override the shape angle with ConusFull.
            if (ToolTypeExtensions.IsShortMillingTool(ToolController.CurrentlyLoadedTool.ToolClass.Type))
            {
                _milWidthForm.ToolShapeType = ToolShapeType.ConusFull;
            }

            // Fails before any move or form display; Form stays null in the returned object.
            if (EnsureMillMode() != DepthProcessMode.Milling)
            {
                result.Result = Result.FAILURE;
                return (result);
            }

            InvokeMachineVomitAbsPosMeasurement(measurementPoint);

            ToolDescriptorObject aToolDescriptorObject = (ToolDescriptorObject)ToolController.CurrentlyLoadedTool.Clone();

            InvokeMillingWidthFormShow();

            result.Form = _milWidthForm;
            // Example: diameter 0.5 and depth 0.1 give 0.3; depth 0.3 gives max(-0.1, 0) = 0.
            // Special cutters keep the full diameter.
            if (aToolDescriptorObject.ToolClass.Type != ToolType.SpecialCutter)
            {
                _milWidthForm.LastMeasurementResult_mm = Math.Max(aToolDescriptorObject.CurrentToolTask.CurrentParameterSet.Diameter
                                                        - 2 * _uiController.ProcessDatas.DepthFromZero_mm, 0);
            }
            else
            {
                _milWidthForm.LastMeasurementResult_mm = aToolDescriptorObject.CurrentToolTask.CurrentParameterSet.Diameter;
            }

            // Seeds the form with the stored top Z position.
            _milWidthForm.TopZPosMeasured_mm = _machineController.Settings.TestParametersStore.MW_TopPos_Z;
            return (result);
        }

        /// <summary>
        /// Carries the form and a result code; success paths set only Form, so Result keeps its
        /// default value.
        /// </summary>
        internal class FunctionReturn
        {
            public Result Result { get; set; }

            public Form Form
            {
                get => _Form;
                set => _Form = value;
            }

            private Form _Form;
        }
    }
}

/*
 * Runs the check of a tool's milling width on the main form's thread. It first makes sure material
 * and a start line exist, prompting the user through the manual form and click-and-mill when they
 * don't. It then validates the start point and, depending on the tool's shape, mills a line with a
 * width measurement, mills a plain line, or mills a test pattern and derives the expected width. A
 * flag guards against starting a second run. While milling, the board view is locked and the
 * machine's active operations are marked; the finally block undoes all three. It returns a
 * FunctionReturn holding the result form, the measured width and the shape, or null when the user
 * cancels or the check cannot run.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using Machine = GALDELIO.CPro2DBase.Machines.Controller.Machine2D;
using ToolShapeType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType;
using ToolType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;


namespace GALDELIO.Pritalio.UI
{
    internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
    {
        private FunctionReturn executePreWaitCheckMillingWidth(Mode theMode)
        {
            // The method calls itself through Invoke so that everything below runs on the form's
            // thread. Any value that is not a FunctionReturn becomes null through the "as" cast.
            if (MainController.MainForm.InvokeRequired)
            {
                var invokeResult = MainController.MainForm.Invoke(new Func<Mode, FunctionReturn>(executePreWaitCheckMillingWidth), new object[] { theMode });

                return invokeResult as FunctionReturn;
            }

            var ret = new FunctionReturn();

            // After the material operation runs, the flow goes on whether or not the material is
            // now defined.
            if (!myMachine.Settings.Material.IsDefined)
            {
                MessageBox.Show(Localization.GetString("Please define a Start Position!", this), Localization.GetString("Check Milling Width", this));

                // The material parameters operation is cast to OperationMaterialParameters; a different type would
                // give null and the Execute call would throw.
                var materialParameters = OperationManager.Instance.GetOperation((int)OperationID.MaterialParameters) as OperationMaterialParameters;
                materialParameters.Execute();
            }

            // The manual form must exist before executeClickAndMill and the ShowDialog calls below
            // use it.
            createFormManualForCheckMillingWidth();

            if (!myIsLineDefined)
            {
                executeClickAndMill();

                if (myFormManual.ShowDialog() != DialogResult.OK) { return null; }
            }

            // checkStartPoint gives two independent results: whether the point lies inside, and,
            // through the out argument, whether it is far from zero.
            bool isStartPointTooFarFromZero;
            var isInside = checkStartPoint(out isStartPointTooFarFromZero);

            // A start point outside the area makes the user confirm and then define the line
            // again; a cancel at either dialog ends the check.
            if (!isInside)
            {
                if (myMessages.ShowDialog() != DialogResult.OK) { return null; }

                executeClickAndMill();

                if (myFormManual.ShowDialog() != DialogResult.OK) { return null; }
            }

            if (isStartPointTooFarFromZero)
            {
                var answer = myMessages.ShowQuestion(Localization.GetString("CheckMillingWidth_StartPointFarFromZero", this));

                // Only Ignore lets the check go on; any other answer ends it.
                if (answer != DialogResult.Ignore) { return null; }
            }

            // This guard sits before the try block, so a rejected second call does not reach the
            // finally block and cannot clear the flag of the run in progress.
            if (myIsCurrentlyMillingLine)
            {
                myMessages.ShowInformation(Localization.GetString("CheckMillingWidth_AlreadyRunning", this));
                return null;
            }

            myIsCurrentlyMillingLine = true;

            MainController.Instance.BoardView.IsLocked = true;

            try
            {
                FormCheckMillingWidthResult aForm;
                double aMeasuredWidth_mm;
                // It stays Invalid when no tool is inserted, which leads to the early return
                // below.
                var aToolShapeType = ToolShapeType.Invalid;

                myToolModel = MainController.Instance.ToolLibrary.ActiveToolModel;

                if (myMachine.ToolHead.Tool != null)
                {
                    myShouldBeWidth_mm = myMachine.ToolHead.Tool.Definition.NominalWidth.Millimeter;
                    aToolShapeType = myMachine.ToolHead.Tool.ToolData.ShapeType;
                }
                else
                {
                    myShouldBeWidth_mm = 0;
                }

                if (aToolShapeType == ToolShapeType.Invalid)
                {
                    MessageCenter.Instance.Add(MSG_TYPE.MSG_INFO, Localization.GetString("CheckMillingWidth_NoToolInserted", this));
                    // Returning inside the try still runs the finally block, which unlocks the
                    // board view and clears the flag.
                    return null;
                }

                // The operation is added only when it is absent, so the single Remove in the
                // finally block leaves no copy behind.
                if (((Machine) myMachine).ActiveOperations.Contains(ActiveOperation.MeasureMillingWidth) == false)
                {
                    ((Machine) myMachine).ActiveOperations.Add(ActiveOperation.MeasureMillingWidth);
                }

                var measuredWidthIsValid = false;
                Result result;

                // mill a line or a test pattern for the measurement

                if (aToolShapeType == ToolShapeType.Cone90)
                {
                    // The cast to Milling reaches MillLineAndMeasureWidth, which mills and reports
                    // both the width and whether that width is valid.
                    result = ((Milling) myMachine.MillingAuxiliary).MillLineAndMeasureWidth((Point2D) myStartPoint, endPoint, out measuredWidthIsValid, out aMeasuredWidth_mm);
                }
                else if (aToolShapeType == ToolShapeType.Cone60)
                {
                    if (isManual60DegMode)
                    {
                        // In manual 60° mode the line is only milled; the width stays 0, and the
                        // check further down keeps it at 0.
                        result = myMachine.MillingAuxiliary.MillLine(myStartPoint, endPoint);
                        aMeasuredWidth_mm = 0;
                        measuredWidthIsValid = true;
                    }
                    else
                    {
                        result = ((Milling) myMachine.MillingAuxiliary).MillLineAndMeasureWidth((Point2D) myStartPoint, endPoint, out measuredWidthIsValid, out aMeasuredWidth_mm);
                    }
                }
                else
                {
                    // Dust extraction is switched on only outside simulation, but it is switched
                    // off below in every case.
                    if (myMachine.ApplicationMode != ApplicationMode.Simulation)
                    {
                        myMachine.DustExtraction.Switch(true);
                    }

                    result = myMachine.MillingAuxiliary.MillTestPattern(new Point2D(myStartPoint.X + myLineLength / 2, myStartPoint.Y), 1.5, myMachine.ToolHead.Tool.ToolData.Diameter, 0.25, -1);

                    // For example, a diameter of 1.5 gives 9 / 1.5 * 1.25 = 7.5. The view zoom is
                    // set only when the pattern was milled successfully.
                    var zoomFactor = 9 / myMachine.ToolHead.Tool.ToolData.Diameter * 1.25;

                    // Each step runs only if the one before returned Ok, so the first failure is
                    // the result that carries through.
                    if (result == Result.Ok)
                    {
                        MainController.Instance.BoardView.ZoomFactor = zoomFactor;
                        result = myMachine.Spindle.SwitchOff(false, false);
                    }

                    if (result == Result.Ok)
                    {
                        result = myMachine.Axes.MoveHome();
                    }

                    myMachine.DustExtraction.Switch(false);
                    aMeasuredWidth_mm = 0;

                    // With no depth sensor and a positive head width offset, the expected width is
                    // the tool's nominal width plus that offset. Otherwise the nominal width is
                    // replaced by a base width plus the copper thickness.
                    if (!myMachine.ToolHead.DepthControl.UsesToolDepthSensor && myMachine.ToolHead.WidthOffset > 0)
                    {
                        myShouldBeWidth_mm += myMachine.ToolHead.WidthOffset;
                    }
                    else
                    {
                        // This is the base width in mm when neither an active adjuster ramp nor a
                        // depth sensor supplies one.
                        var shouldBeWidth = 0.1;

                        if (myMachine.ToolHead != null && myMachine.ToolHead.DepthControl != null)
                        {
                            if (myMachine.ToolHead.DepthControl.UsesAdjusterRamp)
                            {
                                var adjusterRamp = (PritalioSettings_AdjusterRamp) myMachine.PritalioSettings.AdjusterRamp;

                                if (adjusterRamp != null && adjusterRamp.IsInstalled && adjusterRamp.IsEnabled)
                                {
                                    shouldBeWidth = adjusterRamp.MillingWidth;
                                }
                            }
                            else if (myMachine.ToolHead.DepthControl.UsesToolDepthSensor)
                            {
                                var toolDepthSensor = (PritalioSettings_ToolDepthSensor) myMachine.PritalioSettings.ToolDepthSensor;

                                if (toolDepthSensor != null)
                                {
                                    // Engravers take their own width from the sensor settings.
                                    if (myMachine.ToolHead.Tool.ToolData.ToolType == ToolType.Engraver)
                                        shouldBeWidth = toolDepthSensor.MillingWidthEngraver;
                                    else
                                        shouldBeWidth = toolDepthSensor.MillingWidth;
                                }
                            }
                        }

                        myShouldBeWidth_mm = shouldBeWidth;

                        // For example, a base of 0.1 with copper 0.035 gives 0.135 mm. The
                        // thickness comes from the machine settings when the material is defined,
                        // else from the material operation.
                        if (myMachine.PritalioSettings.Material.IsDefined)
                        {
                            myShouldBeWidth_mm += myMachine.PritalioSettings.Material.CopperThickness;
                        }
                        else
                        {
                            var materialParameters = OperationManager.Instance.GetOperation((int)OperationID.MaterialParameters) as OperationMaterialParameters;

                            if (materialParameters != null)
                            {
                                myShouldBeWidth_mm += materialParameters.CopperThickness;
                            }
                        }
                    }
                }

                myMachine.UpdatePosition();

                // The start point is restored from the saved copy after milling.
                myStartPoint.Assign(myOldStartPoint);

                if (result != Result.Ok)
                {
                    // Any failed step marks the measurement as invalid, so its width is reset to 0
                    // below.
                    measuredWidthIsValid = false;
                }

                // move away from the milled line

                if (aToolShapeType == ToolShapeType.Cone60 && isManual60DegMode)
                {
                    // The park point is 150 beyond the end point in Y, capped 0.5 below the work
                    // area's MaxY. For example, MaxY 300 and end Y 200 give 350, clamped to 299.5.
                    // The head is lowered to height 0 before the move.
                    var maxY = MainController.Instance.BoardView.WorkArea.MaxY - 0.5;
                    var parkPosition = new Point4D(endPoint.X, endPoint.Y + 150, 0, 0);

                    if (parkPosition.Y > maxY)
                    {
                        parkPosition.Y = maxY;
                    }

                    if (result == Result.Ok)
                    {
                        result = myMachine.Head.MoveToHeight(0);
                    }

                    if (result == Result.Ok)
                    {
                        result = myMachine.Axes.MoveTo(parkPosition.ToPosition());
                        myMachine.UpdatePosition();
                    }
                }

                // A width of 0 therefore means there is no usable measurement.
                if (aMeasuredWidth_mm <= 0 || result != Result.Ok || !measuredWidthIsValid)
                {
                    aMeasuredWidth_mm = 0;
                }

                aForm = null;

                // display result to user

                if (result == Result.Ok || result == Result.MeasurementFailed)
                {
                    // The form is created and shown through Invoke on the form thread. A
                    // MeasurementFailed result still opens it, with a width of 0.
                    MainController.MainForm.Invoke(new Action(() => aForm = createFormCheckMillingWidthResult(theMode, aToolShapeType, aMeasuredWidth_mm)));
                    aForm.Invoke(new Action(() => aForm.Show()));
                }
                else if (result == Result.OperationAborted)
                {
                    MessageCenter.Instance.Add(MSG_TYPE.MSG_INFO, Localization.GetString("CheckMillingWidth_Aborted", this));
                }
                else
                {
                    // The text of the failing Result value is appended to the error message.
                    MessageCenter.Instance.Add(MSG_TYPE.MSG_ERROR, Localization.GetString("CheckMillingWidth_Failed", this) + result + ".");
                }

                ret.aForm = aForm;
                ret.aMeasuredWidth_mm = aMeasuredWidth_mm;
                ret.aToolShapeType = aToolShapeType;

                return ret;
            }
            finally
            {
                // This block runs on every exit from the try, including returns and exceptions,
                // and releases the flag, the active operation and the board lock.
                myMachine.UpdatePosition();
                myIsCurrentlyMillingLine = false;

                if (((Machine) myMachine).ActiveOperations.Contains(ActiveOperation.MeasureMillingWidth))
                    ((Machine) myMachine).ActiveOperations.Remove(ActiveOperation.MeasureMillingWidth);

                MainController.Instance.BoardView.IsLocked = false;
            }
        }
    }
}

/*
 * Runs one milling-width test cut for the manual operation, then returns the machine to standby
 * and moves the start point on for the next cut. A camera head with a conical 90° tool, or a
 * conical 60° tool outside manual 60° mode, takes the measuring path: the line is milled, the
 * width read back is pushed into myFormManual, and a height correction may be derived from it. Any
 * other setup mills a plain line or a circle, publishes a milling length to the active view, then
 * lifts Z and drives XY clear. The busy flag, the ActiveOperations entry and the view's
 * IsMillingWidthActive are set together and cleared together in finally.
 */
using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines;

namespace GALDELIO.Pritalio.UI {
    internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable {

        /// <summary>
        /// True only with a camera head plus either one of the two listed machine types or a scaled
        /// micrometer screw; it controls both the screw's visibility and whether a height
        /// correction is computed.
        /// </summary>
        private bool hasCameraAndScaledMicrometerScrew {
            get {
                return myMachine.HeadType.HasFlag(HeadTypes.Camera) &&
                       ((myMachine.PritalioType == PritalioTypes.S103) ||
                        (myMachine.PritalioType == PritalioTypes.PritalioE103) || myMachine.HasScaledMicrometerScrew);
            }
        }

        private void execMilling() {
            bool _startPointIsChanged;
            // A failed start-point check stops before any machine state is touched; the check also
            // reports whether the start point was changed.
            if (!checkStartPoint(out _startPointIsChanged)) {
                myMessages.ShowMessages();
                return;
            }

            if (_startPointIsChanged) {
                DialogResult _dialogResult = myMessages.AskQuestion(
                    Translation.GetText(Texts.START_POINT_POSITION_IS_CHANGED, this));
                // Only the Ignore answer lets milling go on; any other answer aborts.
                if (_dialogResult != DialogResult.Ignore) {
                    return;
                }
            }

            // Blocks a second run while one is still busy; the flag is set before the try, so the
            // finally always clears it.
            if (myIsCurrentlyMillingLine) {
                myMessages.ShowWarning(Translation.GetText(Texts.MODIFY_MILLING_LINE, this));
                return;
            }

            myIsCurrentlyMillingLine = true;

            MachineViewManager.Instance.ActiveView.IsMillingWidthActive = true;

            try {
                // The Contains check keeps MillingWidth from being added twice to the active
                // operations.
                if (!((Machine2D)myMachine).ActiveOperations.Contains(ActiveOperation.MillingWidth)) {
                    ((Machine2D)myMachine).ActiveOperations.Add(ActiveOperation.MillingWidth);
                }

                Result _result = Result.Success;

                ToolShapeType _currentlyMountedToolShape =
                    myMachine.ToolChanger.MountedTool.ToolData.ShapeType;

                if (myMachine.HeadType.HasFlag(HeadTypes.Camera)
                    && ((_currentlyMountedToolShape == ToolShapeType.Conical60 & !isManual60DegMode)
                        || _currentlyMountedToolShape == ToolShapeType.Conical90)) {

                    bool _widthIsMeasured;
                    double _lastMeasuredLineWidth_mm;

                    _result = ((Milling)myMachine.Milling)
                        .MillLineAndMeasureWidth((Point2D)myStartPoint, endPoint, out _widthIsMeasured, out _lastMeasuredLineWidth_mm);

                    // A missing or failed caliper is not a milling error: the cut still counts as
                    // a success but with no measured width, so the stored width falls to 0.
                    if (_result == Result.CaliperMeasurementFailed || _result == Result.CaliperNotAvailable) {
                        _widthIsMeasured = false;
                        _result = Result.Success;
                    }

                    // Keeps a width only when it is measured and positive; otherwise 0.0 is stored
                    // and shown in the form.
                    if (_result == Result.Success && _widthIsMeasured && _lastMeasuredLineWidth_mm > 0.0) {
                        myLastMilledLineWidthInManualMode_mm = _lastMeasuredLineWidth_mm;
                    }
                    else {
                        myLastMilledLineWidthInManualMode_mm = 0.0;
                    }

                    myFormManual.IsMicrometerScrewVisible = hasCameraAndScaledMicrometerScrew;
                    myFormManual.IsCameraAvailable = myMachine.HeadType.HasFlag(HeadTypes.Camera);

                    if (hasCameraAndScaledMicrometerScrew) {
                        // The tool diameter is passed as the wanted width, so the correction
                        // compares it against the measured line width.
                        myFormManual.HeightCorrection_mm = getHeightCorrection(
                            myMachine.ToolChanger.MountedTool.ToolData.ShapeType,
                            myMachine.ToolChanger.MountedTool.ToolData.Diameter_mm,
                            myLastMilledLineWidthInManualMode_mm);
                    }

                    myFormManual.ToolShapeType = _currentlyMountedToolShape;

                    myFormManual.MillingWidthMeasurement_mm = myLastMilledLineWidthInManualMode_mm;
                }
                else {
                    double _millingLength_mm = 0.0;

                    if (_currentlyMountedToolShape == ToolShapeType.Conical60
                        || _currentlyMountedToolShape == ToolShapeType.Conical90) {
                        _result = myMachine.Milling.MillLine(myStartPoint, endPoint);
                        _millingLength_mm = myStartPoint.DistanceTo(endPoint);
                    }
                    else {
                        // Centres the circle half a line length to the right of the start point,
                        // on the same Y.
                        _result = myMachine.Milling.MillCircle(new Point2D(myStartPoint.X + myLineLength / 2.0, myStartPoint.Y),
                                                               1.5,
                                                               myMachine.ToolChanger.MountedTool.ToolData.Diameter_mm,
                                                               0.25, -1);
                        // The length shrinks as the diameter grows; for a 3 mm tool it is 9 / 3 ×
                        // 1.25 = 3.75 mm.
                        _millingLength_mm = 9.0 / myMachine.ToolChanger.MountedTool.ToolData.Diameter_mm;
                        _millingLength_mm *= 1.25;
                    }

                    if (_result == Result.Success) {
                        MachineViewManager.Instance.ActiveView.MillingLength_mm = _millingLength_mm;
                    }
                }

                // The pen goes up whatever the result, before the result is reported.
                myMachine.Head.SetPenState(PenState.Up);

                // The spindle is switched off only after a successful cut; a user abort is logged
                // as info, anything else as an error that includes the result.
                if (_result == Result.Success) {
                    myMachine.SpindleMotor.SwitchMotor(false, true);
                }
                else if (_result == Result.AbortedByUser) {
                    MessageLogger.Instance.AddMessage(MSG_TYPE.Info,
                                                      Translation.GetText(Texts.MILLING_ABORTED, this));
                }
                else {
                    MessageLogger.Instance.AddMessage(MSG_TYPE.Error,
                                                      string.Concat(Translation.GetText(Texts.COULD_NOT_MILL_WITH_MILLING_WIDTH, this),
                                                                    _result, Texts.RESULT_SUFFIX));
                }

                if (!myMachine.HeadType.HasFlag(HeadTypes.Camera)
                    || ((_currentlyMountedToolShape != ToolShapeType.Conical60 || isManual60DegMode)
                        && _currentlyMountedToolShape != ToolShapeType.Conical90)) {

                    // Target is 150 mm beyond the end point in Y, clamped to 0.5 mm below the
                    // working area's MaxY; for example, with MaxY 400 and end Y 300 the target
                    // becomes 399.5.
                    double _maxY_mm = MachineViewManager.Instance.ActiveView.WorkingArea.MaxY - 0.5;

                    Point4D _endPoint = new Point4D(endPoint.X, endPoint.Y + 150.0, 0.0, 0.0);

                    if (_endPoint.Y > _maxY_mm) {
                        _endPoint.Y = _maxY_mm;
                    }

                    // Z goes to 0 before the XY move; a failed move is logged but the following
                    // moves still run.
                    _result = myMachine.ZAxis.MoveTo(0.0);
                    if (_result != Result.Success) {
                        MessageLogger.Instance.AddMessage(MSG_TYPE.Error,
                                                          string.Concat(Translation.GetText(Texts.COULD_NOT_MOVE_HEAD_UP, this),
                                                                        _result, Texts.RESULT_SUFFIX));
                    }

                    _result = myMachine.XYTable.MoveTo((Point2D)_endPoint);
                    if (_result != Result.Success) {
                        MessageLogger.Instance.AddMessage(MSG_TYPE.Error,
                                                          string.Concat(Translation.GetText(Texts.COULD_NOT_MOVE_TO_END_POINT, this),
                                                                        _result, Texts.RESULT_SUFFIX));
                    }
                }

                // The standby move runs on both paths, even after a failed cut.
                _result = myMachine.MoveToStandbyPosition();
                if (_result != Result.Success) {
                    MessageLogger.Instance.AddMessage(MSG_TYPE.Error,
                                                      string.Concat(Translation.GetText(Texts.COULD_NOT_MOVE_TO_STANDBY_POSITION, this),
                                                                    _result, Texts.RESULT_SUFFIX));
                }

                // Restores the saved start point before shifting it in the direction chosen in the
                // form, so each shift starts from the stored position rather than from wherever
                // the cut ended.
                myStartPoint.CopyFrom(myOldStartPoint);

                ShiftStartPoint(myFormManual.ShiftDirection);

                drawMillingLine();
            }
            finally {
                // Runs even when milling throws, so no busy flag, active-operation entry or view
                // flag is left behind.
                myIsCurrentlyMillingLine = false;

                if (((Machine2D) myMachine).ActiveOperations.Contains(ActiveOperation.MillingWidth)) {
                    ((Machine2D) myMachine).ActiveOperations.Remove(ActiveOperation.MillingWidth);
                }

                MachineViewManager.Instance.ActiveView.IsMillingWidthActive = false;
            }
        }

        /// <summary>
        /// Turns a width difference into a height difference through the cone geometry; a positive
        /// result means the measured line is narrower than wanted.
        /// </summary>
        private static double getHeightCorrection(ToolShapeType theToolShapeType, double theWantedWidth,
                                                  double theMeasuredWidth) {
            double _result;

            switch (theToolShapeType) {
                case ToolShapeType.Conical90:
                    // tan(π/4) is 1, so the divisor is 2: wanted 0.4 mm and measured 0.3 mm give
                    // 0.05 mm.
                    _result = (theWantedWidth - theMeasuredWidth) / (2 * Math.Tan(Math.PI / 4));
                    break;
                case ToolShapeType.Conical60:
                    // The angle is half of 72° in radians, so the divisor is 2·tan(36°) ≈ 1.453; a
                    // 0.1 mm difference gives about 0.069 mm.
                    _result = (theWantedWidth - theMeasuredWidth) / (2 * Math.Tan(72 / 180.0 * Math.PI / 2.0));
                    break;
                default:
                    // Any other tool shape returns the raw width difference without a geometric
                    // factor.
                    return theWantedWidth - theMeasuredWidth;
            }

            return _result;
        }
    }
}

/*
 * Handlers for the camera/dispenser offset teaching dialog, all working on the shared
 * m_CameraSettings and m_Pritalio state. Closing the dialog is blocked while an offset measurement
 * runs. A non-OK close asks for confirmation when values changed, while an OK close writes the
 * taught offset to the settings and saves it; either way the step ends through fireStepDone. The
 * Start handler moves through the measurement steps by reading MeasureOffsetStep, and StopStep
 * clears the running flag and sets that step back to Start. Auto focus switches the processing
 * mode only for its duration, and the angle check drills two holes around a middle point and then
 * focuses the camera there.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Steuerklasse für Set-Up-Schritt Kamera Dispenser Versatz anlernen 
    /// </summary>
    public partial class TeachCameraSettingsController : SetUpStepController
    {
        /// <summary>
        /// Setzt den Kamera Offset.
        /// Sets the camera offset and store it to camera settings.
        /// </summary>
        /// <param name="theOffset">new offset</param>
        /// <param name="theUsedTeachingPosition">Position of machine at teaching</param>	
        public void SetCameraOffset(Point2D theOffset, Point2D theUsedTeachingPosition)
        {
            // the settings hold no points until a value is taught, so copies are stored
            m_Pritalio.PritalioSettings.Camera.Offset_mm = new Point2D(theOffset);
            m_Pritalio.PritalioSettings.Camera.UsedOffsetTeachPosition_mm = new Point2D(theUsedTeachingPosition);
        }

        /// <summary>
        /// Dialog Closing
        /// </summary>
        /// <param name="sender">da</param>
        /// <param name="e">da</param>
        private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // im laufenden Prozess brechen wir einfach hier ab
            if (m_IsCurrentlyMeasuringOffset)
            {
                // Cancelling keeps the dialog open while m_IsCurrentlyMeasuringOffset is set;
                // StopStep clears that flag, after which closing works again.
                e.Cancel = true;
                return;
            }

            // On a non-OK close, differences within 0.001 mm for the focus height or 0.002 mm for
            // either offset distance count as unchanged; for example, focus 10.000 against 10.0015
            // differs by 0.0015 and triggers the prompt.
            if (m_Dialog.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                // ohne Übernahme schliessen, geänderte Werte bestätigen lassen
                if (Math.Abs(m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm - m_CameraSettings.CameraFocusHeight_mm) > 0.001 ||
                    m_Pritalio.PritalioSettings.Camera.Offset_mm.DistanceTo(m_CameraSettings.CameraOffset_mm) > 0.002 ||
                    m_Pritalio.PritalioSettings.Dispenser.DefaultOffsetXY_mm.DistanceTo(m_CameraSettings.DispenserOffset_mm) > 0.002)
                {
                    // OK lets the dialog close without taking over the values; Cancel keeps it
                    // open and skips the result and step-done handling below.
                    DialogResult result = System.Windows.Forms.MessageBox.Show(m_Dialog, Properties.Resources.LblCameraTeachValueChangedMessage, Properties.Resources.LblCameraTeachValueChanged, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
                    if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if ((m_Pritalio != null) && (m_Pritalio.Settings != null))
            {
                // Eingelernte Werte übernehmen und speichern
                if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
                {
                    // In dispenser mode the taught value becomes both the default and the current
                    // dispenser offset.
                    m_Pritalio.PritalioSettings.Dispenser.DefaultOffsetXY_mm = m_CameraSettings.DispenserOffset_mm;
                    m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm = m_CameraSettings.DispenserOffset_mm;
                }
                else
                {
                    // In camera mode the last drilled position is stored as the teaching position
                    // that belongs to the new camera offset.
                    SetCameraOffset(m_CameraSettings.CameraOffset_mm, m_CameraSettings.LastDrilledPosition_mm);
                }

                // Saving happens only on an OK close with settings present, after whichever offset
                // the working mode selected has been written.
                m_Pritalio.PritalioSettings.SaveSettings();
            }

            // Each close that isn't cancelled reaches this point, so a step that never set a
            // result is reported as Aborted before fireStepDone signals the end.
            if (m_LastExecutionResult == ExecutionResult.Unknown)
            {
                m_LastExecutionResult = ExecutionResult.Aborted;
            }

            // Ende
            fireStepDone();
        }

        /// <summary>
        /// Handler zum Kalibrieren der Kamera
        /// </summary>
        /// <param name="sender">da</param>
        /// <param name="e">da</param>
        private void Dialog_CallingCalibrateCamera(object sender, EventArgs e)
        {
            // Kalibrieren mit der Kamera
            m_Pritalio.Camera.CameraOperationController.ExecuteOperation(GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraDialogActions.CalibrateCamera);
        }

        /// <summary>
        /// Handler zum Auto Fokus anfahren
        /// </summary>
        /// <param name="sender">da</param>
        /// <param name="e">da</param>
        private void Dialog_CallingMoveToAutoFocus(object sender, EventArgs e)
        {
            // The mode is restored in the finally block, so early returns after a failed focus
            // also leave it unchanged.
            var originalProcessingMode = m_Pritalio.ProcessingMode;

            try
            {
                m_Pritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.DrillingMachine;

                m_Dialog.StatusMessage = Properties.Resources.LblCameraTeachMoveCameraToTop;

                // The focus range is clamped: start not below 0 and end not above the pen surface
                // height; for example, a start of -2 and a stop of 40 with a surface height of 35
                // give 0 to 35.
                double zStart = Math.Max(0d, m_CameraSettings.InitialStartValueAutoFocus_mm);
                double zEnd = Math.Min(m_Pritalio.Pen.SurfaceHeight_mm, m_CameraSettings.InitialStopValueAutoFocus_mm);

                // Begrenzung nur bei echtem Werkzeug
                if ((m_Pritalio.Pen.CurrentToolType != PritalioToolType.BLIND) && (m_Pritalio.Pen.CurrentToolType != PritalioToolType.NONE))
                {
                    // With a real tool mounted, the end is also capped at the pen-up height; for
                    // example, a pen-up height of 20 turns 0 to 35 into 0 to 20.
                    zEnd = Math.Min(zEnd, m_Pritalio.PritalioSettings.PenUpHeight_mm);
                }

                GALDELIO.Core.Client.IContracts.Enumerations.Result liRes;
                // The Focus_Pritalio camera takes extra arguments: the midpoint of the range as a
                // start value, for example (0 + 35) * 0.5 = 17.5, and the auto-focus offset mode
                // and its value.
                if (m_Pritalio.Camera.FocusController is Focus_Pritalio)
                {
                    liRes = ((Focus_Pritalio)m_Pritalio.Camera.FocusController).MoveToAutoFocus(zStart, zEnd, m_CameraSettings.InitialStepAutoFocus_mm, m_CameraSettings.TargetStepForAutoFocus_mm, (zStart + zEnd) * 0.5, m_CameraSettings.AutoFocusFilterType, m_CameraSettings.AutoFocusFilterSize);
                }
                else
                {
                    // Other focus controllers receive only the range and the initial and target
                    // step sizes.
                    liRes = m_Pritalio.Camera.FocusController.MoveToAutoFocus(zStart, zEnd, m_CameraSettings.InitialStepAutoFocus_mm, m_CameraSettings.TargetStepForAutoFocus_mm);
                }

                // On failure the error and status are shown and the method returns without
                // changing the light or waiting; the finally block still restores the processing
                // mode.
                if (liRes != GALDELIO.Core.Client.IContracts.Enumerations.Result.successful)
                {
                    m_Pritalio.EventsAndMessages.ShowError(m_Dialog, string.Format(Properties.Resources.LblCameraTeachAutoFocusFailed, this));
                    m_Dialog.StatusMessage = string.Format(Properties.Resources.LblCameraTeachAutoFocusFailedStatus, this);
                    return;
                }

                // After a successful focus the camera light is set to 0 and the calling thread
                // waits one second before the done status appears.
                m_Pritalio.CameraLight.ChangeCameraLight(0);
                Thread.Sleep(1000);
                m_Dialog.StatusMessage = Properties.Resources.LblCameraTeachAutoFocusDone;
            }
            finally
            {
                // Machen wir wieder sauber
                m_Pritalio.ProcessingMode = originalProcessingMode;
            }
        }

        /// <summary>
        /// Handler zum Anhalten
        /// </summary>
        /// <param name="sender">da</param>
        /// <param name="e">da</param>
        private void Dialog_CallingStop(object sender, EventArgs e)
        {
            StopStep();
        }
             
        /// <summary>
        /// stoppt den Schritt
        /// stops the step
        /// </summary>
        /// <returns>Result</returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
        {
            // Clearing the flag first lets Dialog_FormClosing close the dialog again after a stop.
            m_IsCurrentlyMeasuringOffset = false;
            if ((m_Dialog != null) && !m_Dialog.IsDisposed)
            {
                // The dialog is only updated while it exists and isn't disposed, so StopStep can
                // also run after the dialog is gone.
                m_Dialog.IsMeasuringOffset = m_IsCurrentlyMeasuringOffset;
            }
            // Zustand klären
            if (m_CameraSettings != null)
            {
                // Resetting to Start makes the next Start press begin again with drilling; the
                // method reports successful in every case.
                m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.Start;
            }
            return Core.Client.IContracts.Enumerations.Result.successful;
        }
               
        /// <summary>
        /// Handler zum Start
        /// </summary>
        /// <param name="sender">da</param>
        /// <param name="e">da</param>
        private void Dialog_CallingStart(object sender, EventArgs e)
        {
            // Start drills at the current position and DrillDone searches and centers the hole;
            // any other step shows a message with its name and falls back to Start.
            switch (m_CameraSettings.MeasureOffsetStep)
            {
                case TeachCameraSettings.CurrentMeasureOffsetStep.Start:
                    {
                        executeDrillingAtCurrentPos();
                        break;
                    }
                case TeachCameraSettings.CurrentMeasureOffsetStep.DrillDone:
                    {
                        searchDrillHoleAndCenter();
                        break;
                    }
                default:
                    {
                        m_Dialog.ShowMessage(string.Concat(Properties.Resources.LblCameraTeachUnknownMeasureStep, m_CameraSettings.MeasureOffsetStep.ToString()));
                        m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.Start;
                        break;
                    }
            }
        }

        /// <summary>
        /// Bohrt eine Bohrung, um die Drehwinkellage zu ermitteln
        /// </summary>
        /// <returns>Result</returns>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result executeDrillingForAngleCheck()
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result result;
            GALDELIO.Core.Client.IContracts.Enumerations.Result drillResult;
            Point2D xyMiddle;
            Point2D xyFirstCheckPoint;
            Point2D xySecondCheckPoint;

            // Ohne Bohrwerkzeug ein Ersatzwerkzeug verwenden
            if (m_Pritalio.Pen.CurrentToolType != PritalioToolType.DRILLING)
            {
                // Without a drilling tool, a dummy spiral drill is registered at index 0 and
                // automatic tool exchange is switched off.
                m_Pritalio.ToolController.SetCurrentlyLoadedTool(0, new DummyTools(DummyTools.DummyToolTypes.SpiralDrill1_5, m_Pritalio));
                m_Pritalio.ToolController.ToolExchange.IsAutomaticToolExchangeSwitchedOff = true;
                // When no active tool id is set (negative), tool 1 is loaded.
                if (m_Pritalio.ToolController.ActiveToolId < 0)
                {
                    m_Pritalio.ToolController.SetCurrentlyLoadedTool(1);
                }
            }

            if ((m_Pritalio.ToolController.CurrentlyLoadedTool != null) && (m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass != null))
            {
                // The diameter is only updated when a loaded tool and its tool class are known;
                // otherwise the previous value stays in the settings.
                m_CameraSettings.CurrentToolDiameter_mm = m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Diameter;
            }

            // Mittelpunkt der Prüfbohrungen
            xyMiddle = new Point2D(30d, 45d);
            // The fixed middle (30, 45) applies unless the camera settings enable a configured
            // angle-check position, which is then copied into xyMiddle.
            if ((m_Pritalio.Settings != null) && (m_Pritalio.Settings.Camera != null) && m_Pritalio.Settings.Camera.UseAngleCheckPosition)
            {
                m_Pritalio.Settings.Camera.AngleCheckPosition.CopyTo(xyMiddle);
            }

            // Erste Prüfbohrung
            xyFirstCheckPoint = xyMiddle - 0.5 * m_DistanceAngleCheckPoints_mm;
            // The two holes lie half the check distance on either side of the middle; for example,
            // middle (30, 45) and distance (20, 0) give (20, 45) and (40, 45). Each move or drill
            // returns its first non-successful result at once, so the later steps are not reached.
            result = this.m_Pritalio.Movement.MoveAbs(xyFirstCheckPoint);
            if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.successful)
            {
                return result;
            }

            // Bohren
            drillResult = this.m_Pritalio.Drilling.Drill(xyFirstCheckPoint);
            if (drillResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.successful)
            {
                return drillResult;
            }

            // Zweite Prüfbohrung
            xySecondCheckPoint = xyMiddle + 0.5 * m_DistanceAngleCheckPoints_mm;
            // The second hole mirrors the first around the middle point.
            result = this.m_Pritalio.Movement.MoveAbs(xySecondCheckPoint);
            if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.successful)
            {
                return result;
            }

            // Bohren
            drillResult = this.m_Pritalio.Drilling.Drill(xySecondCheckPoint);
            if (drillResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.successful)
            {
                return drillResult;
            }

            // The spindle is switched off only after both holes were drilled successfully, before
            // the camera is moved.
            this.m_Pritalio.SpindleMotor.SwitchOff(true, true);

            // Kamera anfahren
            result = this.m_Pritalio.Movement.MoveAbs(xyMiddle);
            if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.successful)
            {
                return result;
            }

            // The camera is focused at the middle between the two holes, and success is returned
            // without using the focusCamera outcome.
            focusCamera();

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.successful;
        }
    }
}

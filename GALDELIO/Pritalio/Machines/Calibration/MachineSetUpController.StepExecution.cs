/*
 * Keeps the machine setup dialog in step with the machine and runs the setup steps the dialog asks
 * for. StartStepEventHandler turns the dialog's step ID into a SetUpSteps value and hands it to
 * executeStep on a background thread, so the dialog stays responsive. executeStep checks that the
 * machine allows the step, creates its step controller and starts it. Afterwards it calls
 * updateView to copy air, barcode, camera, exhaust and calibration state into the dialog.
 * m_CurrentExecutedStep is the shared busy flag: any value other than Unknown blocks new steps.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;


namespace GALDELIO.Pritalio.Machines.Calibration
{
    #region class MachineSetUpController

    /// <summary>
    /// Calibration Calibration for Pritalio Machines
    /// </summary>
    public partial class MachineSetUpController
    {
        #region logging

        /// <summary>
        /// updates the state of the UI Elements
        /// </summary>
        private void updateView()
        {
            SettingUpMachineForm.CalibrationType aCalibrationType;
            // The view may be refreshed after the dialog has closed, so a missing or disposed
            // dialog makes this a no-op.
            if(m_MainDialog == null || m_MainDialog.IsDisposed)
            {
                return;
            }

            m_MainDialog.AirState = m_Pritalio.Air.State;
            // Barcode entry counts as done if a scanner is present or the HDMI camera is a phantom
            // or connected, even when no barcode has been read.
            m_MainDialog.BarcodeEntered = m_Pritalio.BarcodeScanner.IsPresent || m_Pritalio.Camera.HdmiCamera.IsPhantom || m_Pritalio.Camera.HdmiCamera.IsConnected;
            m_MainDialog.BarcodeScannerPresent = m_Pritalio.BarcodeScanner.IsPresent;
            m_MainDialog.ToolChangeDepthMM = m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;

            // An SCX head also passes the scanned barcode along with the scanner state; other
            // heads get the state only.
            if (m_Pritalio.DrillHead != null && m_Pritalio.DrillHead.HeadIsSCX())
            {
                m_MainDialog.SetBarcodeScannerState(m_Pritalio.BarcodeScanner.State, m_Pritalio.BarcodeScanner.Barcode);
            }
            else
            {
                m_MainDialog.BarcodeScannerState = m_Pritalio.BarcodeScanner.State;
            }

            m_MainDialog.ZoomValue = m_Pritalio.Camera.Zoom;
            m_MainDialog.ExhaustControlOn = m_Pritalio.VacuumCleaner.CurrentState == ExhaustState.On;
            // Cuts the percentage down to a whole number by long division, e.g. 37.8 gives 37800,
            // then 37.
            m_MainDialog.LightDetectionValueVisibleLight = (long)(1000 * m_Pritalio.Settings2D.Camera.LastUsedLightValue_Percent) / 1000;
            m_MainDialog.VacuumState = m_Pritalio.VacuumCleaner.CurrentState;
            m_MainDialog.SetMode(m_Mode);
            setMiscOptions();

            m_MainDialog.HeadHasBarcode = m_Pritalio != null && m_Pritalio.DrillHead != null && m_Pritalio.DrillHead.HeadIsSCX();
            m_MainDialog.IsMillMaster = m_Pritalio.Head.ActiveHead == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.LDD100;

            // Each branch only sets its flag to true, so neither flag is ever set back to false
            // here.
            if (m_Pritalio.MachineType == PritalioTypes.H100)
            {
                m_MainDialog.ExhaustControlVisible = true;
            }
            else
            {
                m_MainDialog.ToolChangerLabelVisible = true;
            }

            m_MainDialog.FumeExtractorState = m_Pritalio.FumeExtractor.State;

            // Glasmaster-only measurement machines calibrate with the Glasmaster type; every other
            // type uses the drill pattern.
            if (MeasurementMachineType == MeasurementMachineTypes.GLASMASTER_ONLY)
            {
                aCalibrationType = SettingUpMachineForm.CalibrationType.Glasmaster;
            }
            else
            {
                aCalibrationType = SettingUpMachineForm.CalibrationType.DrillPattern;
            }

            m_MainDialog.GaldelioSetCalibrationType(aCalibrationType);
            m_MainDialog.DrillHeadOffset = m_Pritalio.DrillHeadOffset;

            // With no camera the light control is disabled; otherwise any stored light value above
            // zero shows as On.
            if (!m_Pritalio.Camera.IsAvailable)
            {
                m_MainDialog.CameraVisibleLightEnabled = TripleState.Disabled;
            }
            else if (m_Pritalio.Settings2D.Camera.LastUsedLightValue_Percent > 0)
            {
                m_MainDialog.CameraVisibleLightEnabled = TripleState.On;
            }
            else
            {
                m_MainDialog.CameraVisibleLightEnabled = TripleState.Off;
            }
        }


        /// <summary>
        /// Receives a signal from the MainDialogue and Starts the appropriate step controller
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theEventArgs">contains the step to execute</param>
        private void StartStepEventHandler(object theSender, IdEventArgs theEventArgs)
        {
            SetUpSteps aStep;
            // Only one step may run at a time, so a request while a step is active is refused with
            // a message.
            if (m_CurrentExecutedStep != SetUpSteps.Unknown)
            {
                UIHelper.ShowServiceInfo(m_MainDialog, LocalizedStrings.MachineSetUpController_PleaseFinishTheCurrentActionBeforeYouProceedWithTheNextOne);
                return;
            }
            // If the ID cannot be converted, Unknown is passed on, and executeStep rejects it
            // unless PossibleSetUpSteps enables Unknown.
            aStep = SetUpSteps.Unknown;
            try
            {
                aStep = (SetUpSteps)theEventArgs.ID;
            }
            catch
            {
                UIHelper.ShowServiceInfo(m_MainDialog, string.Format(LocalizedStrings.MachineSetUpController_UnableToSetSetUpStep0To1, theEventArgs.ID, LocalizedStrings.MachineSetUpController_MSUC));
            }

            //this is done so that the dialog is not blocked in this thread
            ExecuteStepDelegate aExecuteStepDelegate = this.executeStep;
            // BeginInvoke runs executeStep on a thread-pool thread, so the handler returns to the
            // dialog at once.
            aExecuteStepDelegate.BeginInvoke(aStep, null, null);
        }

        /// <summary>
        /// Executes the given step
        /// </summary>
        /// <param name="aStep"></param>
        private void executeStep(SetUpSteps aStep)
        {
            try
            {
                // The busy flag is checked again on the worker thread; if a step is already
                // running, the view is only refreshed.
                if (m_CurrentExecutedStep != SetUpSteps.Unknown)
                {
                    updateView();
                    return;
                }
                // Cleared first so a controller from an earlier step is never reused if no new one
                // is created.
                m_LastUsedStepController = null;
                // A step is refused if it is missing from PossibleSetUpSteps or mapped to false.
                if (!m_Pritalio.PossibleSetUpSteps.ContainsKey(aStep) || !m_Pritalio.PossibleSetUpSteps[aStep])
                {
                    if (m_MainDialog != null && !m_MainDialog.IsDisposed)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, string.Format(LocalizedStrings.MachineSetUpController_TakingActionDIBExecuteClampChange2, aStep));
                    }
                    return;
                }
                // createStepController can give null; AdjustToolClamp has no controller and runs
                // through executeClampChange instead.
                createStepController(aStep, out m_LastUsedStepController);
                if (m_LastUsedStepController != null)
                {
                    // The step is marked busy before StartStep, so requests made while it starts
                    // up are refused.
                    m_CurrentExecutedStep = aStep;
                    checkCameraStateE33(aStep);
                    m_LastUsedStepController.StartStep(m_MainDialog, m_Mode);
                }
                else if (aStep == SetUpSteps.AdjustToolClamp)
                {
                    executeClampChange();
                }

                if (m_LastUsedStepController != null)
                {
                    // The "taking action" message appears only for steps run through a controller,
                    // not for the clamp change.
                    UIHelper.ShowServiceInfo(m_MainDialog, string.Format(LocalizedStrings.MachineSetUpController_TakingAction_0, aStep));
                }
                updateView();
            }
            catch (Exception anException)
            {
                string aMessageString = LocalizedStrings.MachineSetUpController_ErrorWhileSettingUpTheMachine;
                // This code runs on a worker thread, so the error dialog is marshalled to the
                // dialog's UI thread through Invoke.
                m_MainDialog.Invoke(new Action(() => UIHelper.ServiceExceptionMessage(
                                                        this,
                                                        anException, aMessageString)));
                // Clearing the busy flag after a failure lets the user start another step.
                m_CurrentExecutedStep = SetUpSteps.Unknown;
                updateView();
            }
        }

        /// <summary>
        /// On E33 machines with the camera light off, turns the light to 100 percent before the
        /// drilling, milling, backlash and reference-hole steps.
        /// </summary>
        private void checkCameraStateE33(SetUpSteps theStep)
        {
            if (m_Pritalio.MachineType != PritalioTypes.E33)
            {
                return;
            }
            // A stored light value above zero means the light is already on, so the user's setting
            // is left alone.
            if (m_Pritalio.Settings2D.Camera.LastUsedLightValue_Percent > 0)
            {
                return;
            }
            if (theStep == SetUpSteps.DrillCalibrationPattern
                || theStep == SetUpSteps.ExecuteCircleTestDrilling
                || theStep == SetUpSteps.ExecuteCircleTestMilling
                || theStep == SetUpSteps.TeachBacklash
                || theStep == SetUpSteps.DrillReferenceHole)
            {
                // The stored value is set as well as the hardware light, so updateView then shows
                // the light as On.
                m_Pritalio.Settings2D.Camera.LastUsedLightValue_Percent = 100;
                m_Pritalio.CameraLight.ChangeCameraLight(100);
            }
        }

        #endregion // Methods

        #region SetUpStepController

        #endregion
    }


    #endregion // class MachineSetUpController
}

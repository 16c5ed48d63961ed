/*
 * Handles the manual spindle and laser switch, camera status events, machine error events and
 * click-to-move positioning for the Pritalio machine UI. toggleSpindleState either stops through
 * stopSpindle or, after a tool-life prompt, vacuum and cover-monitoring setup, starts through
 * startSpindle. Both paths store the machine result in myMachineError and pass it through
 * faultMonitoring, which reports every failure except ErrNotOperational. Camera events keep
 * myIsCameraConnectionLost set across calls, and onRotationChanged runs the command-availability
 * refresh on the main form's thread.
 */
using System;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Common;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        #region Properties

        public bool IsCameraConnected
        {
            get
            {
                // True when a machine exists, it is connected and it carries a camera: the machines
                // layer reports the camera as a head of its own (no head is the UV head that carried
                // it in another generation), whichever head is active.
                return myMachine != null && Pritalio.IsConnected && Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera);
            }
        }

        #endregion

        #region Methods

        #region Movement

        /// <summary>
        /// Aktuelle Position anfahren
        /// </summary>
        private void MoveToAbsPos(object theSender, double theX, double theY)
        {
            // The working-area test is computed before the mouse-mover check, so it runs even when
            // the mover is inactive. A move is sent only when the mover is active, the point lies
            // inside the working area and it is outside the tool-holder safety zone; the safety
            // zone case alone shows a warning.
            bool isBlocked = isPointOutsideWorkingArea(new Point4D(theX, theY, 0));

            if (!myIsMouseMoverActiv)
            {
                return;
            }

            if (isBlocked)
            {
                return;
            }

            if (isMoveIntoToolHolderSafetyZone(new Point4D(theX, theY, 0)))
            {
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr(StringResources.Get(128206), this));
                return;
            }

            MoveToAbsPos(new Point4D(theX, theY, double.PositiveInfinity, double.PositiveInfinity));
        }

        #endregion

        #region overrides

        #region Spindle

        /// <summary>
        /// Setzen der Drehzahl im manual mode
        /// </summary>
        private Result toggleSpindleState()
        {
            Result result = Result.Ok;
            Result stopResult;
            ToolInstance activeTool;
            ViewFramePositioning positioning;

            // If the spindle or laser is running, the toggle stops it and returns the stop result
            // at once, after switching cover monitoring off for a spindle tool.
            if (!isSpindleOrLaserOff)
            {
                stopResult = stopSpindle();
                switchCoverMonitoringOffIfSpindleOff();
                return stopResult;
            }

            activeTool = Pritalio.ToolController.CurrentlyLoadedTool;
            // A tool at or beyond its life (LifeCycle 1.0 qualifies, 0.99 does not) triggers a
            // prompt unless the laser head is active. OK aborts the start and refreshes command
            // availability; any other answer carries on.
            if (activeTool != null && activeTool.LifeCycle >= 1d &&
                Pritalio.Head.ActiveHead != HeadTypes.LaserHead)
            {
                if (Messages.AskToolLifeTime() == DialogResult.OK)
                {
                    onRotationChanged(null, null);
                    return Result.InfAbortedByUser;
                }
            }

            // The vacuum is switched on only if it is off, followed by a 3000 ms wait that keeps
            // the UI responsive.
            if (!vacuumState)
            {
                vacuumState = true;
                sleepBackground(3000);
            }

            CoverMonitoring = true;

            positioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
            // The positioning view stays locked only for the duration of the start call.
            positioning.LockPositioningView(true);
            result = startSpindle();
            positioning.LockPositioningView(false);

            // With a non-laser tool, ErrMissingParameters leads to a wait of up to 15000 ms for
            // rotation. If the wait succeeds but the spindle is not turning, the spindle is
            // stopped, a warning is shown and ErrSpindle is returned.
            if (result == Result.ErrMissingParameters && activeTool != null && !activeTool.ToolClass.Type.IsLaserTool())
            {
                result = Pritalio.SpindleMotor.WaitForRotation(15000L);
                if (result == Result.Ok && !Pritalio.SpindleMotor.IsRotating)
                {
                    stopSpindleOrDisableLaser();
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr(StringResources.Get(128260), this));
                    result = Result.ErrSpindle;
                }
            }

            // Cover monitoring, switched on before the start, is switched off again only if a
            // spindle tool is loaded and the spindle ended up off.
            switchCoverMonitoringOffIfSpindleOff();
            return result;
        }

        /// <summary>
        /// Called both as an event handler and directly with null arguments; Invoke runs the
        /// refresh on the main form's UI thread and waits for it to finish.
        /// </summary>
        private void onRotationChanged(object theSender, EventArgs theArgs)
        {
            FormMainFrame aForm = UILogicController.MainFrame as FormMainFrame;
            aForm.Invoke(new Action(delegate
                                    {
                                        UILogicController.CommandAvailabilityController.UpdateCommandAvailability();
                                    }));
        }

        #endregion
        
        #region Camera

        private void onCameraInfo(object theSender, CameraInfoEventArgs theInfo)
        {
            // Codes not listed below keep the Information type.
            MSG_TYPE theType = MSG_TYPE.Information;

            switch ((CameraInfoCodes)theInfo.InfoCode)
            {
                case CameraInfoCodes.NotConnected:
                    theType = MSG_TYPE.Warning;
                    break;

                case CameraInfoCodes.ConnectionLost:
                case CameraInfoCodes.ConnectionFailure:
                    // The lost flag persists across events and is cleared only by a successful
                    // connection, so later codes such as a connection search still end up as
                    // warnings while it is set.
                    myIsCameraConnectionLost = true;
                    break;

                case CameraInfoCodes.ConnectedSuccessfully:
                    // Nachdem die Kamera automatisch verbunden ist, soll gleich das UV-Kamera-Interface aktiviert werden.
                    activateCameraView();
                    myIsCameraConnectionLost = false;
                    break;

                case CameraInfoCodes.ConnectionSearch:
                    theType = MSG_TYPE.Warning;
                    break;
            }

            if (myIsCameraConnectionLost)
            {
                theType = MSG_TYPE.Warning;
                // The camera is switched off only while no machine job is active.
                if (!IsMachineActive)
                {
                    switchCamera(State.SwitchState.AlwaysOff);
                }
            }
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(theType, theInfo.ToString());
            // Menus are refreshed after every camera event, whatever its code.
            UpdateMachineAndCameraMenus();
        }

        #endregion
        
        #region Error-Management

        public void onErrorOccured(object theSender, ErrorEventArgs theError)
        {
            String errDesc;

            // An error during an active job aborts processing as a machine fault and marks the
            // cover as open under process.
            if (IsMachineActive)
            {
                abortProcessing(AbortReason.MachineFault);
                isCoverOpenUnderProcess = true;
            }

            errDesc = string.Empty;

            // When no description can be looked up, the numeric code is used as text, e.g. code 12
            // becomes "12".
            if (this.Pritalio.GetErrorDescription(theError.ShortErrorCode, out errDesc) != Result.Ok)
            {
                errDesc = theError.ShortErrorCode.ToString();
            }

            if (myMachine.SystemType == MotionIOConstants.SystemType.PritalioC45)
            {
                theError.ShortErrorCode = (short)theError.ShortErrorCode;
                // On the PritalioC45, error code 38 is dropped after its number is set and never
                // reaches the fault display.
                if (theError.ShortErrorCode == 38)
                {
                    return;
                }
            }

            // The short error code is cast straight to Result and reported against the interrupt
            // unit as an error.
            faultMonitoring(errorUnit.Interrupt, (Result)theError.ShortErrorCode, errDesc, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error);
        }

        /// <summary>
        /// Fehlerausgabe
        /// </summary>
        private Result faultMonitoring(Result theError, errorUnit theUnit)
        {
            // Returns theError unchanged in every case. Ok is not reported, ErrNotOperational is
            // returned silently, and any other value is reported as a warning with the enum name
            // as its text.
            Result result = theError;
            if (result != Result.Ok)
            {
                if (result == Result.ErrNotOperational)
                {
                    return theError;
                }

                // Fehlerausgabe
                faultMonitoring(theUnit, theError, theError.ToString(), GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Warning);
            }
            return theError;
        }

        #endregion
                
        #region Spindle Auxiliary

        private void switchCoverMonitoringOffIfSpindleOff()
        {
            // Requires a machine and a loaded tool; laser tools never switch cover monitoring off
            // here.
            if (myMachine != null && Pritalio.ToolController.CurrentlyLoadedTool != null)
            {
                if (ToolControllerUtility.IsSpindleTool(Pritalio.ToolController.CurrentlyLoadedTool.ToolClass) && isSpindleOrLaserOff)
                {
                    CoverMonitoring = false;
                }

            }
        }

        private void sleepBackground(int theMilliseconds)
        {
            int sleepPartMiliseconds = 100;
            // Start followed by Stop leaves the elapsed time near zero, and afterwards only the
            // Sleep slices are timed, not the DoEvents work. For 3000 ms the loop runs until more
            // than 3000 ms of sleep has passed, about 31 slices of 100 ms, so wall time can be
            // longer.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            sw.Stop();
            while (sw.ElapsedMilliseconds <= theMilliseconds)
            {
                Application.DoEvents();
                sw.Start();
                System.Threading.Thread.Sleep(sleepPartMiliseconds);
                sw.Stop();
            }
        }

        /// <summary>
        /// Spindle abschalten
        /// </summary>
        private Result stopSpindle()
        {
            // The default overload also switches the vacuum off.
            return (stopSpindle(true));
        }

        /// <summary>
        /// Spindle ausschalten ohne den Vacuum auszuschalten
        /// </summary>
        /// <param name="theSwitchOffVacuum">Schlater ob der Vacuum mit ausgeschaltet wird</param>
        /// <returns></returns>
        private Result stopSpindle(bool theSwitchOffVacuum)
        {
            // The raw result is kept in myMachineError before faultMonitoring reports it.
            myMachineError = stopSpindleOrDisableLaser(theSwitchOffVacuum);
            return faultMonitoring(myMachineError, errorUnit.Spindle);
        }

        /// <summary>
        /// Spindel starten
        /// </summary>
        private Result startSpindle()
        {
            ToolInstance activeTool;
            bool reloadActiveTool;

            // When placement is not Off and the current placement is invalid, the user must
            // confirm. Declining returns ErrMaterialPlacement; confirming opens the placement or
            // material-parameters operation, and placement is checked again afterwards.
            if (Pritalio.MaterialPlacement.State != State.TripleState.Off && !ProcessDatas.IsMaterialPlacementValid)
            {
                if (DialogResult.OK != GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(TranslationController.tr(StringResources.Get(128308), this), TranslationController.tr(StringResources.Get(128354), this), TranslationController.tr(StringResources.Get(128444), "GALDELIO.Pritalio.UI.FormPlacement"), TranslationController.tr(StringResources.Get(128470)), MessageBoxIcon.Hand))
                {
                    return Result.ErrMaterialPlacement;
                }

                if (IsPlacementActive())
                {
                    OperationMaterialPlacement matplacementdlg = UILogicController.OperationStack.GetOperation((int)OperationID.MaterialPlacement) as OperationMaterialPlacement;
                    UILogicController.OperationStack.StartOperation((int)OperationID.MaterialPlacement, matplacementdlg);
                }
                else
                {
                    GALDELIO.CPro2DBase.UI.OperationMaterialParameters placementdlg =
                        UILogicController.OperationStack.GetOperation((int)OperationID.MaterialParameters) as GALDELIO.CPro2DBase.UI.OperationMaterialParameters;
                    UILogicController.OperationStack.StartOperation((int)OperationID.MaterialParameters, placementdlg);
                }

                if (!ProcessDatas.IsMaterialPlacementValid)
                {
                    return Result.ErrMaterialPlacement;
                }
            }

            // Tool checks apply only to the milling head; other heads go straight to the start.
            if (Pritalio.Head.ActiveHead == HeadTypes.MillingHead)
            {
                activeTool = Pritalio.ToolController.CurrentlyLoadedTool;
                // A missing loaded tool with an active tool id above zero is recovered by pumping
                // pending events and replaying the active-tool info event for that id.
                reloadActiveTool = activeTool == null && Pritalio.ToolController.ActiveToolId > 0;

                if (reloadActiveTool)
                {
                    Application.DoEvents();
                    onMachineActiveToolInfo(this, new ActiveToolInfoEventArgs(Pritalio.ToolController.ActiveToolId));
                    activeTool = Pritalio.ToolController.CurrentlyLoadedTool;
                }

                if (activeTool != null && activeTool.CurrentToolTask == null)
                {
                    Pritalio.ToolController.CurrentlyLoadedTool = activeTool;
                }

                // Without a tool or a tool task, no start is attempted. An active tool id of zero
                // or more also shows an abort message, while a negative id returns silently.
                if (activeTool == null || activeTool.CurrentToolTask == null)
                {
                    if (Pritalio.ToolController.ActiveToolId >= 0)
                    {
                        PritalioMessages.ErrAbort(TranslationController.tr("ToolMessageKey", this));
                    }
                    return Result.ErrMissingParameters;
                }
            }

            // Drehzahl setzen
            myMachineError = startSpindleOrEnableLaser();
            // The start result is stored and routed through faultMonitoring like the stop path.
            return faultMonitoring(myMachineError, errorUnit.Spindle);
        }

        #endregion

        #endregion

        #endregion
    }
}

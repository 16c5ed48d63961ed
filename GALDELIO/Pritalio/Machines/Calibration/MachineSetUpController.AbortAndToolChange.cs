/*
 * Reacts to aborts and progress during machine set-up and switches the loaded tool.
 * MachineSetUp_StepProgress handles each step report: on an abort it returns a full Z axis to its
 * expected height if the pen was lowered during pre-warm-up, and it posts the current position to
 * the main dialog. Machine_StopClearPen reacts only to an aborted exchange, and both of its
 * branches end in MessageBoxForAbord on the dialog's thread, which resets m_CurrentExecutedStep.
 * UIHandlerChangedTool removes the current tool, identifies the axis range, moves Z to -1.0,
 * closes the clamp, may warn about the carrier, and then records the new tool and its type. The
 * flags and lastSetUpAxis are fields shared across these handlers, while z3DAxis and z2DAxis split
 * the same ZAxis by IsFullAxis.
 */
using System;
using System.Drawing;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using DeviceError;
using Laser;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using System.Windows.Forms;




namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// steuert die übergeordneten Abfragungen und Bewegungen der Maschine
    /// </summary>
    public partial class MachineSetUpController
    {
        /// <summary>
        /// Fortschritt eines SetUp-Schritts: Z-Achse nach Abbruch zurücksetzen und aktuelle Position anzeigen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void MachineSetUp_StepProgress(object sender, EventArgs e)
        {
            // The direct cast requires e to be an InfoEventArgs; any other argument type throws
            // InvalidCastException before anything else runs.
            int infoCode = ((InfoEventArgs)e).InfoCode;
            // Only the abort code triggers the Z reset; every other info code skips to the
            // position display.
            if (infoCode == (int)Result.OperationAborted)
            {
                m_Z2AxisActive = false;
                // All three conditions must hold: a moveable axis, a pen lowered during
                // pre-warm-up, and a full axis. Otherwise no Z move is issued.
                if (m_Pritalio.ZAxis.IsMoveableAxis && this.theHasPenBeenLoweredInPreWarmUpProcess && m_Pritalio.ZAxis.IsFullAxis)
                {
                    // The target is the axis's expected Z position rather than a measured height,
                    // so the axis returns to where the controller believes it should be.
                    double theTargetZ = m_Pritalio.ZAxis.ExpectedZPosition_mm;
                    m_Pritalio.ZAxis.MoveAbsZ(theTargetZ);
                    this.theOperationHasBeenAbortedHasBeenTriggered = true;
                    // Clearing the pen flag means a second abort report does not issue the return
                    // move again.
                    this.theHasPenBeenLoweredInPreWarmUpProcess = false;
                }
            }
            // Without a main dialog there is nowhere to show the position, so only the trace below
            // can still run.
            if (null != m_MainDialog)
            {
                // The string comparison is exact and case-sensitive. If the last set-up axis was
                // one of these Z-related steps, the display also gets a Z value; otherwise it
                // shows only the movement position.
                if (".Z" == this.lastSetUpAxis || "_Z_to_ExpectedPosition" == this.lastSetUpAxis || "MoveToPackPosition" == this.lastSetUpAxis)
                {
                    // The Z value is read now, but CurrentPosition_mm inside the lambda is read
                    // only when the dialog thread runs the delegate.
                    double theCurrentZ2 = m_Pritalio.ZAxis.ExpectedZPosition_mm;
                    // BeginInvoke queues the update on the dialog's thread and returns at once, so
                    // this handler never waits for the UI.
                    m_MainDialog.BeginInvoke(() => m_MainDialog.GaldelioSetCurrentPositionText(
                        m_Pritalio.Movement.CurrentPosition_mm, theCurrentZ2));
                }
                else
                {
                    m_MainDialog.BeginInvoke(() => m_MainDialog.GaldelioSetCurrentPositionText(
                        m_Pritalio.Movement.CurrentPosition_mm));
                }
            }
            // The step description is traced only when the host application is SetUp.
            if (m_Pritalio.Host == HostApplication.SetUp)
            {
                System.Diagnostics.Trace.WriteLine("SetUpStep:" + (e as InfoEventArgs).InfoCodeDescription);
            }
        }
        #region Methods
        /// <summary>
        /// return dialogResult
        /// </summary>
        /// <param name="theOwner"></param>
        /// <param name="theText"></param>
        /// <param name="theCaption"></param>
        /// <param name="theButtons"></param>
        /// <param name="theIcon"></param>
        /// <returns></returns>
        protected DialogResult ShowServiceMessageBox(IWin32Window theOwner, string theText, string theCaption, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            // Passes every argument through unchanged and returns the UIHelper result as is.
            return UIHelper.ShowServiceMessageBox(theOwner, theText, theCaption, theButtons, theIcon);
        }

        /// <summary>
        /// return dialogResult
        /// </summary>
        /// <param name="theOwner"></param>
        /// <param name="theText"></param>
        /// <param name="theCaption"></param>
        /// <returns></returns>
        protected DialogResult ShowServiceInfo(IWin32Window theOwner, string theText, string theCaption)
        {
            // A shorter variant with no buttons or icon, which forwards to
            // UIHelper.ShowServiceInfo.
            return UIHelper.ShowServiceInfo(theOwner, theText, theCaption);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Abbruch des Austauschvorgangs
        /// </summary>
        /// <param name="e"></param>
        private void Machine_StopClearPen(MachineProtocolEventArgs e)
        {
            // Results other than OperationAborted are ignored here.
            if (e.Result == Result.OperationAborted)
            {
                // z3DAxis is non-null only when ZAxis.IsFullAxis is true.
                if (null != z3DAxis)
                {
                    // With a 3D Z axis the movement has already stopped when the abort is
                    // reported, so the cleanup step runs at once.
                    this.Machine_StopClearPen_Step(this, EventArgs.Empty);
                }
                else
                {
                    // Without a full axis, the abort message is posted straight to the dialog
                    // thread.
                    m_MainDialog.BeginInvoke(new MethodInvoker(delegate { MessageBoxForAbord(); }));
                }
            }
        }

        /// <summary>
        /// routine um im Aborting Vorgang eine Messabox anzuzeigen
        /// </summary>
        private void MessageBoxForAbord()
        {
            // The active form is used as owner, so the info box is parented to whichever form has
            // focus at that moment.
            this.ShowServiceInfo(Form.ActiveForm, "You can continue your work!", "Operation Aborted");
            // The step resets to Unknown only after the info call returns, so the set-up stays in
            // its aborted step while the message is showing.
            m_CurrentExecutedStep = SetUpSteps.Unknown;
        }

        /// <summary>
        /// LifeTime Counting zurücksetzen
        /// </summary>
        /// <param name="o"> Caller</param>
        /// <param name="e"></param>
        private void PritalioControllerToolLifeTimeZero(object o, Core.ClientUI.StringCommandEventArgs e)
        {
            // An empty value is ignored. Convert.ToInt32 parses the whole string, so "3" gives 3.
            if (0 < e.Value.Length)
            {
                int nToolIndex = Convert.ToInt32(e.Value);
                // A negative index or a disconnected machine skips the reset.
                if (0 <= nToolIndex && m_Pritalio.IsConnected)
                {
                    try
                    {
                        // The index only gates the call; ResetValues receives no tool index. Any
                        // exception it throws is shown to the user as a message box.
                        m_Pritalio.LifeTimeCounter.ResetValues(false);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// wechselt zwischen den Bohrern
        /// </summary>
        /// <param name="o"> Caller</param>
        /// <param name="e"></param>
        private void UIHandlerChangedTool(object o, Core.ClientUI.StringCommandEventArgs e)
        {
            // Uses the same parsing as the lifetime reset: an empty value does nothing.
            if (0 < e.Value.Length)
            {
                int nToolIndex = Convert.ToInt32(e.Value);
                if (0 <= nToolIndex)
                {
                    // Choosing the tool that is already active returns before any tool removal or
                    // axis move.
                    if (nToolIndex == m_Pritalio.ToolController.ActiveToolId)
                    {
                        return; // nothing to do
                    }
                    // The && short-circuits, so IdentifyRange runs only after RemoveTool returned
                    // OK. If either step fails, the whole change is skipped.
                    if (Result.OK == m_Pritalio.ToolController.RemoveTool()
                        && Result.OK == m_Pritalio.AxisRanges.IdentifyRange()
                        )
                    {// Halterung
                        // Starting from Unknown means that if no Z axis exists at all, the clamp
                        // and tool setup below are skipped.
                        Result theResult = Result.Unknown;
                        double theMaxZ2Speed_mm_Sek = 1.0;
                        if (null != z3DAxis)
                        {
                            // workaround, wegen anschließendem ExpectedPosition-Move
                            theMaxZ2Speed_mm_Sek = m_Pritalio.PritalioSettings.JumpSpeedZ2_mm_s;
                        }
                        if (null != z3DAxis)
                        {
                            m_Pritalio.PritalioSettings.JumpSpeedZ2_mm_s = theMaxZ2Speed_mm_Sek;
                            // Absolute move of the full axis to -1.0 mm.
                            theResult = z3DAxis.MoveAbsZ(
                                    -1.0
                                );
                        }
                        else
                        {
                            if (null != z2DAxis)
                            {
                                // The non-full axis gets the same -1.0 mm target through its own
                                // MoveAbsZ.
                                theResult = z2DAxis.MoveAbsZ(
                                    -1.0
                                );
                            }
                        }
                        // The clamp, carrier checks and tool registration run only if the Z move
                        // reported OK.
                        if (Result.OK == theResult)
                        {
                            m_Pritalio.ActivateCollisionDetection = false; // the Collision-Alg. is not useable here
                            m_Pritalio.Clamp.Close();
                            // The carrier checks apply only when the active tool id is 0 and the
                            // carrier was recognized from force calibration values.
                            if (0 == m_Pritalio.ToolController.ActiveToolId
                                && m_Pritalio.AxisRanges.CarrierInformation.HasCarrierBeenRecognizedByForceCalibrationValues
                                )
                            {
                                // Umsetzung der Halterung PCB Lite (Motorschaden)
                                string strMessage = Properties.Resources.T0003320;// or Properties.Resources.T0003321
                                DialogResult theDR = DialogResult.OK;
                                // The SX types keep the default message and an OK result. Lite
                                // asks with OK/Cancel, and NoCarrier warns with only an OK button
                                // and its own caption.
                                switch (m_Pritalio.AxisRanges.CarrierInformation.CarrierTypeFromAxis)
                                {
                                    case CarrierType.SX42:
                                    case CarrierType.SX53:
                                    case CarrierType.SX62:
                                    case CarrierType.SX72:
                                        break;
                                    case CarrierType.Lite:
                                        strMessage = Properties.Resources.T0003423;
                                        theDR = UIHelper.ShowServiceMessageBox(
                                                        m_Pritalio.MainApplicationForm,
                                                        strMessage,
                                                        Properties.Resources.T0002095, //"Warning",
                                                        MessageBoxButtons.OKCancel,
                                                        MessageBoxIcon.Warning);
                                        break;
                                    case CarrierType.NoCarrier:
                                        strMessage = Properties.Resources.T0003422;
                                        theDR = UIHelper.ShowServiceMessageBox(
                                                        m_Pritalio.MainApplicationForm,
                                                        strMessage,
                                                        Properties.Resources.T0003029, //"Warning",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Warning);
                                        break;
                                    default:
                                        break;
                                }
                                // The dialog message fires for every carrier type, with the
                                // default resource text unless Lite or NoCarrier replaced it.
                                m_Pritalio.EventsAndMessages.fireDialogMessage(Dialogs.NoCarrierOnAxis, strMessage);

                                // Bit test on the option flags: true only if every bit of
                                // CarrierClampBack is set in PritalioOptions.
                                if ((UInt64)(GlobalData.PritalioOptions & PritalioOptions.CarrierClampBack)
                                    == (UInt64)PritalioOptions.CarrierClampBack)
                                {
                                    // auf diese Weise sollte das Schließen nur im Fall des NoCarrierOnAxis Dialogs ausgeführt werden: CarrierController::ag_OnDialogClosed
                                    m_Pritalio.EventsAndMessages.AlignToobackTriggoggle = true;
                                    // The toggle is set before this info box appears, so it is
                                    // already in place when the NoCarrierOnAxis dialog closes.
                                    theDR = UIHelper.ShowServiceInfo(
                                        System.Windows.Forms.Form.ActiveForm,
                                        Properties.Resources.T0003116/* ("Please clear the Tool clamps." */);
                                }
                            }
                            // The tool controller takes the tool of that holder as the loaded one.
                            m_Pritalio.ToolController.SetCurrentlyLoadedTool(nToolIndex);
                            // set correct tool type
                            m_Pritalio.ToolController.SetCurrentToolType(m_Pritalio.ToolController.GetToolTypeFromIndex(nToolIndex));
                            // For any tool id other than 0, warm-up before the cut is switched
                            // off.
                            if (0 != m_Pritalio.ToolController.ActiveToolId)
                            {
                                // Update Pen-Signal
                                m_Pritalio.Pen.WarmUpBeforeCut = false;
                                // SetUp: no WarmUp because of Movement (first Movement that needs a Pen)
                            }
                            // The pen state is reset to Unknown before the warm-up need is
                            // evaluated again for the new tool.
                            m_MainDialog.GaldelioSetPenState(PenState.Unknown);
                            m_Pritalio.Pen.EvaluateWarmUpNeeded();

                        }
                        // This check runs whenever removal and range identification succeeded,
                        // even if the Z move failed.
                        ZAxis2DBase theZAxis = m_Pritalio.ZAxis;
                        // The threshold is a strict greater-than: with tool 0, a force of 4.5 at
                        // -1 mm shows the message, but 4.0 does not.
                        if (null != theZAxis && 0 == m_Pritalio.ToolController.ActiveToolId
                            && 4 < m_Pritalio.AxisRanges.CarrierInformation.ForceAtMinus1et_mm)
                        {
                            System.Windows.Forms.MessageBox.Show(Properties.Resources.T0003423);
                        }
                    }
                }
            }
        }
        #endregion

        #region abort and tool change handling state
        /// <summary>The Z axis when it is a full (3D) axis, else null.</summary>
        private ZAxis2DBase z3DAxis { get { return m_Pritalio.ZAxis.IsFullAxis ? m_Pritalio.ZAxis : null; } }

        /// <summary>The Z axis when it is not a full axis, else null.</summary>
        private ZAxis2DBase z2DAxis { get { return m_Pritalio.ZAxis.IsFullAxis ? null : m_Pritalio.ZAxis; } }

        /// <summary>
        /// Cleared after the abort return move in MachineSetUp_StepProgress, so that move is issued
        /// only once per lowering.
        /// </summary>
        private bool theHasPenBeenLoweredInPreWarmUpProcess;
        /// <summary>
        /// Set to true together with the abort return move.
        /// </summary>
        private bool theOperationHasBeenAbortedHasBeenTriggered;
        /// <summary>
        /// Starts empty, so until a set-up axis is recorded the position display shows no Z value.
        /// </summary>
        private string lastSetUpAxis = string.Empty;

        /// <summary>
        /// The movement has stopped after an abort: tells the user, on the dialog's thread.
        /// </summary>
        private void Machine_StopClearPen_Step(object theSender, EventArgs theArgs)
        {
            // Both arguments are ignored. The message box and the step reset run on the dialog's
            // thread, not on the caller's thread.
            m_MainDialog.BeginInvoke(new MethodInvoker(delegate { MessageBoxForAbord(); }));
        }
        #endregion
    }
}

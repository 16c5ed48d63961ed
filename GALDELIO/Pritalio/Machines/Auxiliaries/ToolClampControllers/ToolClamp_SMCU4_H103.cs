/*
 * Specializes the SMCU4 tool clamp controller for a variant that opens and closes the clamp with
 * script commands and, on opening, invalidates tool height and depth-sensor calibration. Normal
 * open and close go through setClampStateByCommand. The maintenance move goes to the soft frame's
 * X maximum. CreateSafeStateForClamp runs a dialog-driven manual tool exchange: confirm, open the
 * clamp, mark no tool loaded, synchronize, reference Z, synchronize again, then set the exchange
 * state to SAFE once the operator confirms. An active fast stop is switched off for this sequence
 * and restored in the finally block.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Pritalio.Machines.Machine;
using System.Windows.Forms;
namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    public class ToolClamp_SMCU4_H103 : ToolClamp_SMCU4
    {
        public ToolClamp_SMCU4_H103(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            if (theOpen)
            {
                // The command is sent first, and the height flag and depth calibration are cleared
                // whatever result it returns, because result is only returned afterwards.
                Result result = setClampStateByCommand(OpenToolClampS63Command, theForceAsynchronous);
                // If ToolController is null, only the depth calibration is reset.
                if (m_Pritalio.ToolController != null)
                {
                    m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
                }
                m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = -1;
                return result;
            }
            return setClampStateByCommand(CloseToolClampS63Command, theForceAsynchronous);
        }

        protected override Result moveToClampMaintenancePosition() => m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax, 0);

        internal override Result CreateSafeStateForClamp()
        {
            // The entry state is saved so the finally block restores fast stop only if this method
            // switched it off.
            bool fastStopWasActive = m_Pritalio.Cover.IsFastStopActive;
            if (fastStopWasActive)
            {
                m_Pritalio.StatusLight.IsNormalStartingUp = false;
                m_Pritalio.Cover.SwitchFastStop(false);
            }
            try
            {
                DialogResult dialogResult = m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.Yes_No, Type.InfoType.ManualToolExchange);
                if (dialogResult == DialogResult.No)
                {
                    // Declining sends nothing to the clamp, but the finally block still sets the
                    // depth calibration to -1.
                    return Result.OK;
                }
                // This call goes straight to MotionIO rather than through setClampStateByCommand,
                // and any non-OK result is reported as TOOL_CLAMP_OPEN_FAILED.
                if (m_Pritalio.MotionIO.PutScriptCommand(OpenToolClampS63Command) != Result.OK)
                {
                    return Result.TOOL_CLAMP_OPEN_FAILED;
                }
                // The loaded tool is set to 0 and the type to UNKNOWN before the machine is
                // synchronized.
                m_Pritalio.ToolController.SetCurrentlyLoadedTool(0);
                m_Pritalio.ToolController.SetCurrentToolType(PritalioToolType.UNKNOWN);
                Result result = m_Pritalio.SynchronizeMachine();
                if (result != Result.OK)
                {
                    return result;
                }
                dialogResult = m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.DIRECT_START_ERROR, Type.InfoType.ManualToolExchange);
                // Each failure of the Z reference move or of a synchronize step returns that
                // step's own Result at once.
                result = m_Pritalio.ZAxis.MoveToReference();
                if (result != Result.OK)
                {
                    return result;
                }
                result = m_Pritalio.SynchronizeMachine();
                if (result != Result.OK)
                {
                    return result;
                }
                dialogResult = m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.CONTINUE_START, Type.InfoType.ManualToolExchange);
                // On a declined dialog the cancel is returned and ToolExchangeState is left
                // unchanged.
                if (dialogResult != DialogResult.OK)
                {
                    return Result.CANCEL;
                }
                if (m_Pritalio.ToolController != null)
                {
                    m_Pritalio.ToolController.ToolExchangeState = ToolExchangeState.SAFE;
                }
                return Result.OK;
            }
            finally
            {
                // This runs on every exit path, including early OK, cancel and failure returns.
                m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = -1;
                if (fastStopWasActive)
                {
                    // The restore steps run in the reverse order of the entry steps.
                    m_Pritalio.StatusLight.IsNormalStartingUp = true;
                    m_Pritalio.Cover.SwitchFastStop(true);
                }
            }
        }
    }
}

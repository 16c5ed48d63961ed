using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.MotionIO;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    namespace PenController
    {
        /// <summary>
        /// Class to handle the pen of an SMCU2 HX device.
        /// </summary>
        public class Pen_SMCU2_HX : Pen
        {
            #region constructor

            #region methods

            #region public

            /// <summary>
            /// Constructor for pen holder.
            /// </summary>
            /// <param name="thePritalio">reference to pritalio instance</param>
            public Pen_SMCU2_HX(PritalioController thePritalio)
                : base(thePritalio)
            {
            }

            #endregion

            #endregion

            #endregion
            #region fields

            #region public

            /// <summary>
            /// This device does not support removing a depth limiter.
            /// </summary>
            public override bool SupportsRemovingDepthLimiter { get { return false; } }

            #endregion

            #region protected

            /// <summary>
            /// Always 0 because there is no pen up possiblity.
            /// </summary>
            protected override double PenUpHeightForReferenceHole_mm { get { return 0; } }

            /// <summary>
            /// Always 0 because there is no pen down possiblity.
            /// </summary>
            protected override double PenDownHubForReferenceHole_mm { get { return 0; } }


            #endregion

            #endregion

            #region properties

            #region public

            /// <summary>
            /// gets the surface height of the material
            /// </summary>
            /// <param name="theMaterialThickness_mm">Material thickness in millimeters</param>
            /// <returns>The surface height of the material in millimeters.</returns>
            public override double GetSurfaceHeight(double theMaterialThickness_mm)
            {
                // The surface height is the material thickness itself, with no offset added for
                // this device.
                return theMaterialThickness_mm;
            }

            #endregion

            #region protected

            /// <summary>
            /// Do the setting of the pen state.
            /// </summary>
            /// <param name="theState">state to set</param>
            /// <param name="theTransaction">Transaction if this method is used in a transaction</param>
            /// <param name="theForceMoving">defines how to switch aircushion and if the pendown state is forced</param>
            /// <returns>Result of command execution</returns>
            protected override Result executeSetPenState(PenState theState, ForceType theForceMoving, TransactionData theTransaction)
            {
                // Any requested state other than PEN_DOWN is sent to the machine as pen up, so
                // this default covers every non-down case.
                MotionIOConstants.PenState penState = MotionIOConstants.PenState.PEN_UP;
                Result multiPurposeResult; //for intermediate results.

                // The pen-up path skips the working-mode sync and the air cushion handling and
                // goes straight to the motion command.
                if (theState == PenState.PEN_DOWN)
                {
                    penState = MotionIOConstants.PenState.PEN_DOWN;

                    // This runs before the "already down" check, so the working mode is
                    // synchronized on every pen-down request, even when the pen is already down.
                    synchronizeWorkingMode();

                    // pen is already down
                    if (this.ExpectedState == PenState.PEN_DOWN)
                    {
                        // An early return here skips the air cushion, the transaction id and the
                        // motion command. A repeated pen-down costs nothing beyond the
                        // working-mode sync.
                        return Result.ERR_NONE;
                    }

                    // Only ForceAndSwitchAirCushion turns the cushion on. ExecutePenDown passes
                    // NonForced, so the plain pen-down path never touches the cushion.
                    if (theForceMoving == ForceType.ForceAndSwitchAirCushion)
                    {
                        this.m_Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.ON);
                    }
                }

                //Set the transaction id in the device on this transaction so that the device
                //knows that it is in this transaction.
                this.m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
                // The transaction data must be set before the pen command so the motion controller
                // ties that command to this transaction.
                this.m_Pritalio.Transactions.SetTransactionIdInMotionIO();

                // If the controller rejects the command, ExpectedState and CurrentState stay
                // unchanged and its error code is returned as is.
                if ((multiPurposeResult = this.m_Pritalio.MotionIO.SetPenState(penState)) != Result.ERR_NONE)
                {
                    return multiPurposeResult;
                }

                // ExpectedState changes as soon as the command is accepted, before any
                // synchronization. A later pen-down with the same state then returns early even if
                // the move has not finished.
                this.ExpectedState = theState;

                // In serial mode the machine is not synchronized, so CurrentState is not updated
                // here and only ExpectedState shows the new state.
                if (m_Pritalio.ProcessingMode == ProcessingMode.SERIAL)
                {
                    return Result.ERR_NONE;
                }

                // If synchronization fails, ExpectedState already holds the new state while
                // CurrentState keeps the old one.
                if ((multiPurposeResult = m_Pritalio.SynchronizeMachine()) != Result.ERR_NONE)
                {
                    return multiPurposeResult;
                }

                //store the pen state.
                this.CurrentState = theState;
                return Result.ERR_NONE;
            }

            /// <summary>
            /// Do the pen down command.
            /// </summary>
            /// <returns>Result of command execution</returns>
            /// <param name="theTransaction">Transaction if this method is used in a transaction</param>
            protected override Result ExecutePenDown(TransactionData theTransaction)
            {
                return this.executeSetPenState(PenState.PEN_DOWN, ForceType.NonForced, theTransaction);
            }

            /// <summary>
            /// Force Pen up always allowed.
            /// </summary>
            /// <param name="theTransaction">Transaction if this method is used in a transaction</param>
            /// <returns>Result of command execution</returns>
            protected override Result executeForcePenUp(TransactionData theTransaction)
            {
                // Pen up goes through the normal non-forced path first. The air cushion is handled
                // afterwards, only when that path succeeds.
                Result result = ExecutePenUp(theTransaction);
                // When pen up fails, the air cushion is left in whatever state it was in and the
                // failure code is passed back.
                if (result == Result.ERR_NONE)
                {
                    //Pressure must always be switched off with pen up. (e.g. wait for pen up was active and pen Up because of invalid field)
                    this.m_Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.OFF);
                }
                return result;
            }


            /// <summary>
            /// Do pen up command.
            /// </summary>
            /// <returns>Result of command execution</returns>
            /// <param name="theTransaction">Transaction if this method is used in a transaction</param>
            protected override Result ExecutePenUp(TransactionData theTransaction)
            {
                return this.executeSetPenState(PenState.PEN_UP, ForceType.NonForced, theTransaction);
            }

            /// <summary>
            /// Do pen down command.
            /// </summary>
            /// <returns>Result of command execution</returns>
            /// <param name="theTransaction">Transaction if this method is used in a transaction</param>
            /// <param name="thePenDownHeight_mm">pen down height</param>
            /// <param name="thePenUpHeight_mm">pen up height</param>
            protected override Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction)
            {
                // Both heights are ignored because this device has only a plain up/down pen. The
                // call behaves exactly like the parameterless pen down.
                return ExecutePenDown(theTransaction);
            }

            /// <summary>
            /// Always 0 because in this device no possiblity to retrieve the current pen down height.
            /// </summary>
            /// <param name="theCurrentHeight_mm">Current height; not used</param>
            /// <returns>Always Result.ERR_NONE</returns>
            internal override Result GetCurrentPenDownHeight(out double theCurrentHeight_mm)
            {
                // The device cannot report this height, so the out value is always 0.0 and the
                // call still reports success.
                theCurrentHeight_mm = 0.0;
                return Result.ERR_NONE;
            }

            /// <summary>
            /// Sets the MaximumIn soft frame for z axes.
            /// </summary>
            /// <param name="thePritalio">pritalio machine instance</param>
            /// <param name="theSettings">Current machine settings</param>
            /// <param name="theForceUpdate">Force update (e.g. after saving machine configuration)</param>
            /// <returns>Result of command execution</returns>
            public override Result SynchronizeZValuesSoftFrame(
                PritalioController thePritalio,
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings,
                bool theForceUpdate)
            {
                // If the Z axis cannot move, no limits are sent and the call reports success
                // without touching the controller.
                if (thePritalio.ZAxis1.IsMoveableAxis)
                {
                    // Settings are in millimetres, but the controller limits are in micrometres.
                    // For example, ZMin 1.5 mm becomes 1500 µm and MaxZ2 35 mm becomes 35000 µm.
                    // The force-update flag has no effect here; limits are sent on every call.
                    Result result = thePritalio.MotionIO.SetAxisLimits(
                        m_Pritalio.ZAxis1.ZAxisCode,
                        theSettings.Dimensions.SoftFrame_mm.ZMin * 1000d, // in µm
                        theSettings.Dimensions.MaxZ2_mm * 1000); // in µm

                    return result;
                }
                else
                {
                    return Result.ERR_NONE;
                }
            }

            /// <summary>
            /// Gets the pen down velocity.
            /// </summary>
            /// <param name="theValue">Output parameter with the value.</param>
            /// <returns>Result of command execution. If the velocity can not be read Result.ERR_NOT_ACTIVATED is returned.</returns>
            public override Result GetPenDownVelocityFromMachine(ref double theValue)
            {
                // ERR_NOT_ACTIVATED tells the caller this device has no pen-down velocity setting,
                // and theValue is left untouched.
                return Result.ERR_NOT_ACTIVATED;
            }

            /// <summary>
            /// Set the pen down velocity
            /// </summary>
            /// <param name="theValue">new pen down down velocity</param>
            /// <returns>Result of command execution. If the velocity can not be read Result.ERR_NOT_ACTIVATED is returned.</returns>
            public override Result SetPenDownVelocity(double theValue)
            {
                // The velocity is never applied. Callers get ERR_NOT_ACTIVATED instead of a silent
                // success, so they can reject this speed for this hardware.
                return Result.ERR_NOT_ACTIVATED;
            }

            /// <summary>
            /// Gets the pen down hub in the machine.
            /// </summary>
            /// <param name="theValue">Output parameter with the value.</param>
            /// <returns>Result of command execution. If the hub can not be read Result.ERR_NOT_ACTIVATED is returned.</returns>
            public override Result GetPenDownHubFromMachine(ref double theValue)
            {
                // The device has no readable stroke (hub), and theValue is left untouched.
                return Result.ERR_NOT_ACTIVATED;
            }

            /// <summary>
            /// Set the pen down hub in the machine.
            /// </summary>
            /// <param name="theValue">new pen down hub</param>
            /// <returns>Result of command execution. If the hub can not be read Result.ERR_NOT_ACTIVATED is returned.</returns>
            public override Result SetPenDownHub(double theValue)
            {
                // The stroke (hub) can't be set on this device, and the value is rejected with
                // ERR_NOT_ACTIVATED.
                return Result.ERR_NOT_ACTIVATED;
            }

            /// <summary>
            /// Set the pen up height in the machine.
            /// </summary>
            /// <param name="theValue">new pen up height</param>
            /// <returns>Always Result.ERR_NONE</returns>
            public override Result SetPenUpHeight(double theValue)
            {
                // The pen up height is accepted with success, but it is never stored or sent to
                // the machine.
                return Result.ERR_NONE;
            }

            /// <summary>
            /// Set the pen 2.5D up/down heights.
            /// </summary>
            /// <param name="theState">state to set</param>
            /// <param name="thePenUpHeight_mm">pen up height</param>
            /// <param name="thePenDownHub_mm">pen down hub</param>
            /// <param name="theTransaction">Transaction if this method is used in a transaction</param>
            /// <returns>Always Result.ERR_NOT_ACTIVATED</returns>
            protected override Result executeSetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm, TransactionData theTransaction)
            {
                // 2.5D moves with separate up and down heights are not available on this device,
                // so the call always fails with ERR_NOT_ACTIVATED.
                return Result.ERR_NOT_ACTIVATED;
            }

            /// <summary>
            /// Property to check if this is a force physical up device.
            /// </summary>
            public override bool IsForcePhysicalPenUp { get { return false; } set { } }

            #endregion

            #endregion
        }
    }
}

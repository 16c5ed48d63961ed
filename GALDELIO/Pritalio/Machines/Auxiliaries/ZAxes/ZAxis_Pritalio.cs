/*
 * Decides whether a requested z-axis move is permitted on this machine family, and reconciles the
 * pen state before a move. isZMovementAllowed runs the base position check first. For a full axis
 * it then resolves an absolute target and skips the remaining checks for the CIRCUITCAM and
 * BOARDMASTER hosts and in simulation. Otherwise it tests whether the expected XY position lies
 * inside the working area, adding a laser offset on some machine types, and hands the target to
 * the inside or the outside check. Every method reaches the machine through m_Pritalio, which
 * re-casts the shared m_Machine on each read.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes
{
    /// <summary>
    /// Handles the operations performed by the z-axis of a Pritalio.
    /// </summary>
    public abstract class ZAxis_Pritalio : ZAxis_Moveable
    {
        #region Fields
        #region Helper

        /// <summary>
        /// Casts the machine to a pritalio.
        /// </summary>
        protected PritalioController m_Pritalio
        {
            // The "as" cast yields null when m_Machine is not a PritalioController, and nothing is
            // cached, so each access repeats the cast.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_Machine as PritalioController; }
        }

        #endregion Helper
        #endregion Fields

        /// <summary>
        /// Both constructors only forward to the base class; the second also passes an explicit
        /// axis ID.
        /// </summary>
        protected ZAxis_Pritalio(PritalioController thePritalio) : base(thePritalio) { }

        protected ZAxis_Pritalio(PritalioController thePritalio, GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID theAxisID) : base(thePritalio, theAxisID) { }


        #region Methods

        /// <summary>
        /// Sets the pen state to up synchronously.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void setPenStateToUp()
        {
            // Only CurrentState is written here; ExpectedState, which checkPenState reads, is left
            // unchanged.
            m_Pritalio.Pen.CurrentState = Core.Client.IContracts.Enumerations.State.PenState.Up;
        }


        /// <summary>
        /// Checks, if the pen state is appropriate.
        /// </summary>
        /// <param name="theZ_mm">The position in the z-axis.</param>
        /// <returns>The error code or Result.NoError if everything is fine.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result checkPenState(double theZ_mm)
        {
            MotionIOConstants.PenState actualState;
            MotionIOConstants.PenState machineState;
            Result aResult;

            // A missing pen is reported before any pen member is read, so the later checks never
            // dereference null.
            if (m_Pritalio.Pen == null)
            {
                return Result.NotInitialized;
            }

            // The check only matters when the pen is expected Down; any other expected state
            // passes at once.
            if (m_Pritalio.Pen.ExpectedState != Core.Client.IContracts.Enumerations.State.PenState.Down)
            {
                return Result.NoError;
            }

            // A target at or above the pen-up height needs no pen check. For example, with
            // PenUpHeight_mm 2.0, a z of 2.5 returns NoError without querying the hardware.
            if (theZ_mm >= m_Pritalio.Pen.PenUpHeight_mm)
            {
                return Result.NoError;
            }

            actualState = MotionIOConstants.PenState.Unknown;
            // The hardware is queried by ref, starting from Unknown. MachineNotReady is passed
            // back unchanged, while any other failed read falls through to PenIsInvalid.
            aResult = m_Machine.MotionIO.GetPenState(ref actualState);

            if (aResult == Result.MachineNotReady)
            {
                return aResult;
            }

            // Only a reported Up or Down is carried over; every other reading leaves machineState
            // as Unknown.
            machineState = MotionIOConstants.PenState.Unknown;

            if (actualState == MotionIOConstants.PenState.Down)
            {
                machineState = MotionIOConstants.PenState.Down;
            }
            else if (actualState == MotionIOConstants.PenState.Up)
            {
                machineState = MotionIOConstants.PenState.Up;
            }

            // If the hardware confirms the pen is down, a pen-up is requested and its result
            // becomes the answer. A reading of Up or Unknown, or a failed read, ends in
            // PenIsInvalid.
            if (aResult == Result.NoError && machineState == MotionIOConstants.PenState.Down)
            {
                return m_Pritalio.Pen.SetPenState(Core.Client.IContracts.Enumerations.State.PenState.Up);
            }

            return Result.PenIsInvalid;
        }

        /// <summary>
        /// Checks if the specified position or a relative movement to it is allowed.
        /// Returns Result.OutOfZArea if the position is not valid for the z-axis,
        /// otherwise checks the movement inside or outside the working area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result isZMovementAllowed(double theZ_mm, bool theIsRelative)
        {
            #region Local Fields
            double aTargetZ;
            Point2D aPosition;
            Point2D aLaserOffset;
            Result aResult;
            #endregion

            // The base validity check receives the relative flag itself, so it sees the raw value
            // rather than the resolved target.
            if (!base.isZPositionValid(theZ_mm, theIsRelative))
            {
                return Result.OutOfZArea;
            }

            // When the axis is not a full axis, passing the base check is enough.
            if (IsFullAxis == false)
            {
                return Result.NoError;
            }

            #region Absolute and Realtive movement handling
            aTargetZ = theZ_mm;

            if (theIsRelative)
            {
                // A relative value is turned into an absolute target. For example, an expected z
                // of 1.5 and a delta of -0.5 give a target of 1.0.
                aTargetZ = ExpectedZPosition_mm + theZ_mm;
            }
            #endregion

            if (m_Machine.Host == HostApplication.CIRCUITCAM || m_Machine.Host == HostApplication.BOARDMASTER)
            {
                return Result.NoError;
            }

            if (m_Machine.ApplicationMode == ApplicationMode.Simulation)
            {
                return Result.NoError;
            }

            // This expected XY position may be null; the null case counts as outside the working
            // area in both branches below.
            aPosition = m_Machine.Movement.GetExpectedPosition();

            // A virtual machine needs the laser offset only when the current tool is the laser,
            // while H103 and S104 always add it, whatever the tool.
            if ((m_Pritalio.Pen.CurrentToolType == PritalioToolType.LASER && m_Pritalio.MachineType == PritalioTypes.VIRTUAL)
                || m_Pritalio.MachineType == PritalioTypes.H103
                || m_Pritalio.MachineType == PritalioTypes.S104)
            {
                aResult = m_Pritalio.Movement.GetLaserOffset(aPosition, out aLaserOffset);

                // A failed offset lookup is returned as is, before any working-area test.
                if (aResult != Result.NoError)
                {
                    return aResult;
                }

                // The inside test uses the shifted point, position plus laser offset, rather than
                // the raw expected position.
                if (aPosition != null && m_Machine.Settings2D.WorkingArea_mm.IsInside(aPosition + aLaserOffset))
                {
                    return isMovementAllowedInsideWorkingArea(aTargetZ);
                }

                return isZMovementAllowedOutsideWorkingArea(aTargetZ);
            }

            if (aPosition != null && m_Machine.Settings2D.WorkingArea_mm.IsInside(aPosition))
            {
                return isMovementAllowedInsideWorkingArea(aTargetZ);
            }

            return isZMovementAllowedOutsideWorkingArea(aTargetZ);
        }


        /// <summary>
        /// Checks if there is no reason why we can't move z Axis to a point outside the working area.
        /// </summary>
        /// <param name="thePositionToMoveTo_mm">z coordinate which has to be checked.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result isZMovementAllowedOutsideWorkingArea(double thePositionToMoveTo_mm)
        {
            Boolean aIsInFocus;
            Result aResult;

            // A target within 0.001 of zero is always allowed, before any machine state is
            // consulted.
            if (Math.Abs(thePositionToMoveTo_mm) < 0.001)
            {
                return Result.NoError;
            }

            // On machines without automatic tool exchange, any target at or below the pen-up
            // height is allowed.
            if (!m_Pritalio.HasAutoToolExchange && thePositionToMoveTo_mm <= m_Pritalio.Pen.PenUpHeight_mm)
            {
                return Result.NoError;
            }

            // Each of the following active operations permits the move on its own; the first match
            // returns NoError.
            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.ToolExchange))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.FiducialSearch))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.AlignAutomatic))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.Milling))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.Drilling))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.Drawing))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.Etching))
            {
                return Result.NoError;
            }

            // FiducialConfirm and MillingDepthAdjusting also permit the move here.
            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.FiducialConfirm) || m_Pritalio.ActiveOperations.Contains(ActiveOperation.ToolExchange)
                || m_Pritalio.ActiveOperations.Contains(ActiveOperation.MillingDepthAdjusting))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.ExecuteProgramFromQrCode))
            {
                return Result.NoError;
            }

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.Engraving))
            {
                return Result.NoError;
            }

            #region Checking Camera in use
            // The camera is consulted only when its option is Active. The move passes only if the
            // call succeeds and reports the target in focus; otherwise the checks go on.
            if (m_Pritalio.GetOptionAvailability(Options.Camera) == State.OptionState.Active)
            {
                aResult = m_Pritalio.Camera.InWorkingAreaInFocus(thePositionToMoveTo_mm, out aIsInFocus);

                if (aIsInFocus && aResult == Core.Client.IContracts.Enumerations.Result.NoError)
                {
                    return Result.NoError;
                }
            }
            #endregion

            // The last decision rests on machine type alone.
            if (m_Pritalio.MachineType == PritalioTypes.VIRTUALPROTOWELD)
            {
                return Result.NoError;
            }

            // VIRTUALPROTOWELD and PW104 fall through to NoError, while every other type is
            // refused with NonWorkingAreaPermitted.
            if (m_Pritalio.MachineType != PritalioTypes.PW104)
            {
                return Result.NonWorkingAreaPermitted;
            }

            return Result.NoError;
        }


        /// <summary>
        /// Checks if a Movement is allowed inside the working Area.
        /// Performs various checks:
        /// - Is the active tool above the pen up height while the spindle is not rotating?
        /// - Is the position above the surface height while no tool is active?
        /// </summary>
        /// <param name="thePositionToMoveTo_mm">The position to move to.</param>
        /// <returns>The error code or Result.NoError if everything is fine.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result isMovementAllowedInsideWorkingArea(double thePositionToMoveTo_mm)
        {
            // As in the outside check, a target within 0.001 of zero is always allowed.
            if (Math.Abs(thePositionToMoveTo_mm - 0.0) < 0.001)
            {
                return Result.NoError;
            }

            // During tracking calibration the tool and surface limits below are skipped.
            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.TrackingCalibration))
            {
                return Result.NoError;
            }

            // A non-negative ActiveToolId selects the tool rule; otherwise the surface-height rule
            // below applies.
            if (m_Pritalio.ToolController.ActiveToolId >= 0)
            {
                // A 0.001 tolerance sits above the pen-up height. For example, with a height of
                // 2.0, 2.0005 passes, while 2.5 needs a spindle rotation above zero.
                if (thePositionToMoveTo_mm > m_Pritalio.Pen.PenUpHeight_mm + 0.001)
                {
                    if (m_Pritalio.SpindleMotor.ExpectedMotorRotation > 0)
                    {
                        return Result.NoError;
                    }

                    // Above the pen-up height with the spindle not turning, the move is refused.
                    return Result.OutOfWorkingArea;
                }

                return Result.NoError;
            }

            // With no active tool, any target above SurfaceHeight_mm is refused; a target equal to
            // it passes.
            if (thePositionToMoveTo_mm > m_Pritalio.PritalioSettings.SurfaceHeight_mm)
            {
                return Result.OutOfWorkingArea;
            }

            return Result.NoError;
        }

        #endregion Methods
    }
}

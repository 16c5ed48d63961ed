namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
    #region NameSpaceReferences
    using System;

    using GALDELIO.CPro2DBase.Machines.Enumerations;

    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;

    using GALDELIO.Pritalio.Machines.Machine;
    using System.Linq;
    #endregion

    /// <summary>
    /// Startup sequence for SMCU2 machines, with hooks that subclasses fill in for start values,
    /// stop ports and reference order.
    /// </summary>
    public abstract class Startup_SMCU2 : Machines.StateControlling.Initializing.Startup
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        protected Startup_SMCU2(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// moves to a save position after referencing the Y axis and before referencing the X axis
        /// </summary>
        /// <returns></returns>
        protected override Result moveToSafePositionAfterReferenceX()
        {
             
            return Result.NO_ERROR;
        }

        public override Result MoveToStartupDonePosition()
        {
            return m_Pritalio.Movement.MoveToPause();
        }
        #region overrides of StartupProcess

        /// <summary>
        /// enters a save state for machine switch off
        /// </summary>
        /// <returns></returns>
        public override Result EnterSafeStateForSwitchingOff()
        {
            // With no connection nothing can be moved, so switching off proceeds without an error.
            if (!m_Pritalio.IsConnected)
            {
                return Result.NO_ERROR;
            }
            // Cut mode is set first so the following Z, pen and spindle commands run in cutting
            // mode.
            m_Pritalio.ProcessingMode = ProcessingMode.Cut;

            // A full Z axis is lowered to zero; without one, the pen is lifted instead. Any
            // non-zero result aborts before the spindle is touched.
            if (m_Pritalio.ZAxis.IsFullAxis)
            {
                var res = m_Pritalio.ZAxis.MoveAbsZ(0);
                if (res != 0)
                {
                    return res;
                }
            }
            else
            {
                var resPenUp = m_Pritalio.Pen.ExecutePenUp();
                if (resPenUp != 0)
                {
                    return resPenUp;
                }
            }

            // The spindle must stand still before the head travels to the origin.
            var resultStopSpindle = m_Pritalio.SpindleMotor.SetRotation(0);
            if (resultStopSpindle != 0)
            {
                return resultStopSpindle;
            }

            // Synchronizing before and after the move makes the move start only once earlier
            // commands are done and return only once it has finished.
            m_Pritalio.SynchronizeMachine();

            var resMove = m_Pritalio.Movement.MoveAbs(0, 0);

            m_Pritalio.SynchronizeMachine();

            return resMove;
        }

        /// <summary>
        /// a save position  for z axis and pen after exiting startup (command from machine not from laser) 
        /// </summary>
        /// <returns></returns>
        protected override void enterSafeStateForClamp()
        {
            return ;
        }

        /// <summary>
        /// stops all processes on the machine
        /// </summary>
        /// <returns></returns>
        public override Result StopProcesses()
        {
            // Ports are prepared before any axis is stopped.
            configurePortsForStop();
            // Only axes the machine actually has are stopped; the first failure aborts the loop
            // and skips synchronization.
            foreach (var axis in Enum.GetValues(typeof(AxisID)).Cast<AxisID>())
            {
                if (m_Pritalio.HasAxis(axis))
                {
                    var res = m_Pritalio.MotionIO.StopAxisProcesses(axis);
                    if (res != Result.NO_ERROR)
                    {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                        // Any stop failure is reported as this obsolete code rather than the
                        // underlying result.
                        return Result.ERR_SAVE_STOP_AXIS; // aus gründen der Downward-kompatibilität
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                    }
                }
            }
 
            var res2 = m_Pritalio.SynchronizeMachine();
            if (res2 != Result.NO_ERROR)
            {
                return res2;
            }
            return Result.NO_ERROR;
        }

        /// <summary>
        /// executes an axes specific initialization
        /// </summary>
        /// <returns></returns>
        internal override Result InitializizeAxes()
        {
            return initializizeAxes_Standard();
        }

        /// <summary>
        /// creates a save state for theBaseStartup switch on (because the machine might not be in a save state)
        /// </summary>
        /// <returns></returns>
        protected override Result createSafeStateForStartup()
        {
            // The machine may still be spinning from an earlier session, so the spindle is stopped
            // before start-up continues.
            var res = m_Pritalio.SpindleMotor.SetRotation(0L);
            if (res != 0)
            {
                return res;
            }
 
            return res;
        }
        #endregion
        #endregion
    }
}

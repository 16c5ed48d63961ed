using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    /// <summary>
    /// Clamp with no position feedback: success is judged only from the motor starting and then
    /// stopping.
    /// </summary>
    public class ToolClamp_S62 : ToolClamp
    {
        public ToolClamp_S62(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Counts the opening and closing cycles.
        /// </summary>
        /// <value>Zero or a positive number.</value>
        protected override uint ClampOperationCounter
        {
            get
            {
                return m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;
            }

            set
            {
                m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = value;
            }
        }

        /// <summary>
        /// Checks if the clamp motor is still moving.
        /// </summary>
        /// <param name="isMoving">Holds the new value, or false if the hardware could not be queried.</param>
        /// <returns>True if the three readings of the hardware agree, false otherwise.</returns>
        protected virtual bool isClampMotorMoving(ref bool isMoving)
        {
            int openingState = -1;
            int closingState = -1;
            int openState = -1;
            bool querySucceeded = false;
            GALDELIOMotionIO myMotionIO = m_Pritalio.MotionIO;

            // The same port is read three times, 5 ms apart, and a state counts only if all three
            // readings agree; mixed readings report a failed query so callers keep polling.
            m_Pritalio.GetIOPort(MotionIOConstants.DigitalPorts.PORT_AF_LIFT_STATE, out openingState);
            m_Pritalio.SynchronizeMachine();
            myMotionIO.TimeToWait(5);

            m_Pritalio.GetIOPort(MotionIOConstants.DigitalPorts.PORT_AF_LIFT_STATE, out closingState);
            m_Pritalio.SynchronizeMachine();
            myMotionIO.TimeToWait(5);

            m_Pritalio.GetIOPort(MotionIOConstants.DigitalPorts.PORT_AF_LIFT_STATE, out openState);
            m_Pritalio.SynchronizeMachine();
            myMotionIO.TimeToWait(5);

            // All ones means the motor is stopped, all zeros means it is running.
            if (openingState == 1 && closingState == 1 && openState == 1)
            {
                isMoving = false;
                querySucceeded = true;
            }
            else if (openingState == 0 && closingState == 0 && openState == 0)
            {
                isMoving = true;
                querySucceeded = true;
            }
            else
            {
                isMoving = false;
            }

            return querySucceeded;
        }

        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            int tryCounter = 0;
            bool opened = false;

            // start process
            while (!opened && tryCounter < m_Pritalio.PritalioSettings.RetriesForClampOperations)
            {
                // On a retry the clamp is first driven the opposite way, so the requested move
                // starts again from the other end; only the result of the requested move is kept.
                if (tryCounter > 0)
                {
                    opened = trySetClampState(!theOpen);
                }

                opened = trySetClampState(theOpen);
                tryCounter++;
            }

            if (opened)
            {
                // An opened clamp with top-down tool exchange holds no tool, so the active tool is
                // cleared.
                if (m_Pritalio.ToolController != null && theOpen && m_Pritalio.TypeOfToolExchange == ToolExchangeType.TOPDOWN)
                {
                    m_Pritalio.ToolController.ActiveToolId = 0;
                }

                // Counts one cycle per successful open or close, not per attempt.
                ClampOperationCounter++;
                signalTransactionFinished();
                return Result.SUCCESS;
            }

            m_Pritalio.MotionIO.MoveAxisToReference(m_Pritalio.ZAxis.ZAxisCode);
            m_Pritalio.SynchronizeMachine();
            m_Pritalio.MotionIO.PutScriptCommand(SynchronizedScriptResponses.MOVE_CARRIAGE);
            return Result.TIMEOUT_REACHED;
        }

        /// <summary>
        /// Sets the clamp, waits until the clamp motor has started and then until it has stopped.
        /// </summary>
        ///
        /// <param name="theOpen"></param>
        ///
        /// <returns>true if clamp changed status, false otherwise</returns>
        private bool trySetClampState(bool theOpen)
        {
            bool closing = false;
            int jj = 0;
            bool theClampOpenedOrClosed = true;
            bool querySucceeded;
            short destinationPosition;
            GALDELIOMotionIO myMotionIO = m_Pritalio.MotionIO;

            if (theOpen == false)
            {
                destinationPosition = 0;
            }
            else
            {
                destinationPosition = 1;
            }

            m_Pritalio.SetIOPort(MotionIOConstants.DigitalPorts.PORT_AF_LIFT_INOUT, destinationPosition);

            // First phase: waits for the motor to start. Both loops poll every 100 ms and give up
            // after 21 polls, so each phase waits about 2.1 s plus the 15 ms spent on reads.
            querySucceeded = isClampMotorMoving(ref closing);

            // Leaves only on a successful query that reports movement; a motor that never starts
            // makes the attempt fail.
            while (!querySucceeded || !closing)
            {
                querySucceeded = isClampMotorMoving(ref closing);
                myMotionIO.TimeToWait(100);
                jj++;
                if (jj > 20)
                {
                    theClampOpenedOrClosed = false;
                    break;
                }
            }

            if (theClampOpenedOrClosed)
            {
                jj = 0;
                // Second phase: waits until a successful query reports the motor has stopped.
                while (!querySucceeded || closing)
                {
                    m_State = ToolClampState.Moving;
                    querySucceeded = isClampMotorMoving(ref closing);
                    myMotionIO.TimeToWait(100);
                    jj++;
                    if (jj > 20)
                    {
                        theClampOpenedOrClosed = false;
                        break;
                    }
                }
            }

            return theClampOpenedOrClosed;
        }

        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            // The clamp state is never read from the hardware here; callers always get Unknown
            // with an error result.
            theState = ToolClampState.Unknown; // unknown for the moment

            return Result.UNEXPECTED_ERROR;
        }

        /// <summary>
        /// Creates all conditions to position the tool clamp in a gravity neutral place since some tool clamps can fall down after closing. Additional, the machine is moved into a safe position. 
        /// But only if safeStateChecks is flagged true.
        /// </summary>
        ///
        /// <returns>returns Result.SUCCESS if the tool clamp safe state is restablished or Result.UNEXPECTED_ERROR if any error occurs, otherwise.</returns>
        internal override Result CreateSafeStateForClamp()
        {
            return Result.SUCCESS;  //toolClamp does NOT fall down. No special position for opening is required.
        }

        /// <summary>
        /// Zero disables maintenance-cycle reporting here, whereas the simulated clamp uses 100000.
        /// </summary>
        protected override int clampMaintenanceCycle => 0;
    }
}

/*
 * Controls a tool clamp by writing the requested state to output port 22 and watching input port
 * 28 to see the clamp motor start and then stop. A sensor value counts only when three reads in a
 * row agree; each read is followed by a queue wait and TimeToWait(5). executeSetClampState repeats
 * trySetClampState up to the configured retry count. If every attempt fails, it references the Z
 * axis, sends a script error command and returns HOLDER_MOTOR_ERROR. On success it increments the
 * lifetime clamp-cycle counter and signals the transaction finished.
 */
using System;
using System.Threading;

using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
    public class ToolClamp_S62 : ToolClamp
    {
        #region Constructor

        public ToolClamp_S62(PritalioController thePritalio) : base(thePritalio)
        {
            // Starts as Closed without querying the machine; ReadClampStateFromMachine cannot
            // report a state either.
            m_State = ToolClampState.Closed;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Backed by LifeTimeData.ClampCycles in the settings, the same field the virtual subclass
        /// increments directly.
        /// </summary>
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
        #endregion

        #region ToolClamp_NEHAM functions

        // Funtion to Control the Motor
        protected virtual Boolean isClampMotorMoving(ref bool isMoving)
        {
            // Set Timeout to 5 ms && Read E445-Sensor / Machine Open (Herramienta abierta) 1-> 24V is open , 0-> 0V is close
            int isMachineOpen = -1;
            int isMachineOpenCheck = -1;
            int isMachineOpenCheck2 = -1;
            Boolean retval = false;


            // Samples input 28 three times. Three 1s give isMoving false and return true; three 0s
            // give isMoving true and return true. Any mix returns false with isMoving false, so a
            // reading taken while the input changes is rejected.
            AxSyviZo.AxGALDELIOMotionIO motionIOLib1 = m_Pritalio.MotionIO;
            

            m_Pritalio.GetIOPort(28, out isMachineOpen);
            motionIOLib1.WaitExecutionFinished(System.Int32.MaxValue);
            motionIOLib1.TimeToWait(5);

            m_Pritalio.GetIOPort(28, out isMachineOpenCheck);
            motionIOLib1.WaitExecutionFinished(System.Int32.MaxValue);
            motionIOLib1.TimeToWait(5);

            m_Pritalio.GetIOPort(28, out isMachineOpenCheck2);
            motionIOLib1.WaitExecutionFinished(System.Int32.MaxValue);
            motionIOLib1.TimeToWait(5);



            // Check sensor-Inputs from the three consecutives readings
            if ((isMachineOpen == 1) && (isMachineOpenCheck == 1) && (isMachineOpenCheck2 == 1))
            {
                isMoving = false;
                retval = true;

            }
            else if ((isMachineOpen == 0) && (isMachineOpenCheck == 0) && (isMachineOpenCheck2 == 0))
            {
                isMoving = true;
                retval = true;

            }
            else
            {
                isMoving = false;
                retval = false;
            }
            return retval;
        }


        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            int retryCount = 0;
            bool operationSuccess = false;

            // Each retry after the first drives the clamp to the opposite state first, then again
            // to the requested state; only the requested move's outcome ends the loop. With
            // RetriesForClampOperations at 0 no attempt is made and the failure path runs.
            while (!operationSuccess && (retryCount < m_Pritalio.PritalioSettings.RetriesForClampOperations))
            {
                if (retryCount > 0)
                {
                    operationSuccess = trySetClampState(!theOpen);

                }
                operationSuccess = trySetClampState(theOpen);
                ++retryCount;
            }
            // The Z axis is referenced and the queue waited on before the error script is sent.
            if ((!operationSuccess))
            {
                m_Pritalio.MotionIO.MoveAxisToReference((short)m_Pritalio.ZAxis.ZAxisCode);
                m_Pritalio.MotionIO.WaitExecutionFinished(System.Int32.MaxValue);

                m_Pritalio.MotionIO.PutScriptCommand("error(707);");
                return Result.HOLDER_MOTOR_ERROR;
            }

            ++ClampOperationCounter;

            signalTransactionFinished();
            return Result.HM_SUCCESS;
        }



        /// <summary>
        /// Writes 1 to port 22 to open and 0 to close, then polls in two phases. First it waits
        /// until a valid reading shows the motor moving, then until a valid reading shows it
        /// stopped. m_State is set to Moving during the second phase. Each phase gives up after 21
        /// polls, each followed by TimeToWait(100), and then returns false.
        /// </summary>
        private Boolean trySetClampState(bool theOpen)
        {
            Boolean isClampMoving = false;
            int maxCounts = 0;
            bool retval = true;
            short newValue = 0;
            if (theOpen)
                newValue = 1;

            AxSyviZo.AxGALDELIOMotionIO motionIOLib1 = m_Pritalio.MotionIO;
            m_Pritalio.SetIOPort(22, newValue);

            bool checkFunctionRetVal;

            checkFunctionRetVal = isClampMotorMoving(ref isClampMoving);

            while (!checkFunctionRetVal || !isClampMoving)
            {
                checkFunctionRetVal = isClampMotorMoving(ref isClampMoving);
                motionIOLib1.TimeToWait(100);
                maxCounts++;
                if (maxCounts > 20)
                {
                    retval = false;
                    break;
                }
            }

            if (retval == true)
            {
                maxCounts = 0;
                while (!checkFunctionRetVal || isClampMoving)
                {
                    m_State = ToolClampState.Moving;
                    checkFunctionRetVal = isClampMotorMoving(ref isClampMoving);
                    motionIOLib1.TimeToWait(100);
                    maxCounts++;
                    if (maxCounts > 20)
                    {
                        retval = false;
                        break;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Always returns Unknown with HM_SUCCESS_UNPROCESSED.
        /// </summary>
        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            theState = ToolClampState.Unknown;
            return Result.HM_SUCCESS_UNPROCESSED;
        }
        #endregion
    }
}

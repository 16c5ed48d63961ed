/*
 * Switches and reads two pneumatic functions of this machine through digital ports of the
 * controller held in m_Pritalio. The air cushion uses Port_430_Rampg_Valve and air sealing uses
 * Port_431_Vacuum. Switch methods write 1 for On and 0 for any other state. Get methods read the
 * same port and map 1 to On and anything else to Off. Each controller result is passed back
 * unchanged, and nothing is cached, so every Get reads the port again.
 */
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using MotionIO = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.PressureController
{
    public class Pressure_H103
      : Pressure
    {
        #region Constructors

        //__________________________________________________________________________________
        public Pressure_H103(PritalioController thePritalio)
            : base(thePritalio)
        { }

        #endregion

        #region Auxiliary interface

        //__________________________________________________________________________________
        /// <summary>
        /// Retrieves the state of the pressure regulator
        /// </summary>
        /// <param name="theState"></param>
        /// <returns></returns>
        public override Result GetAirCushionState(out GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
        {
            /* 09f: MACHINE_DIFFERENCE */
            Result theResult = Result.Ok;
            // Off is set first so the out value is assigned even when the read fails or returns
            // early.
            theState = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off;

            // -1 marks "not read". If GetIOPort leaves it unchanged, the controller's result is
            // returned with the Off default.
            Int32 thePortState = -1;
            theResult = m_Pritalio.GetIOPort(MotionIO.DigitalPorts.Port_430_Rampg_Valve, out thePortState);
            if (thePortState == -1)
                return theResult;
            // Only exactly 1 counts as On. A read of 0, or of any other value such as 2, leaves
            // the state Off.
            if (thePortState == 1)
            {
                theState = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On;
            }

            return theResult;
        }

        //__________________________________________________________________________________
        public override Result SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
        {
            /* 09f: MACHINE_DIFFERENCE */
            Result theResult = Result.Ok;

            // Any state other than On, including an unexpected enum value, falls to the else
            // branch and writes 0, switching the cushion off.
            if (theState == GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On)
            {
                // The SetIOPort result is returned as-is, and the port is not read back to confirm
                // the valve moved.
                theResult = m_Pritalio.SetIOPort(MotionIO.DigitalPorts.Port_430_Rampg_Valve, 1);
            }
            else
            {
                theResult = m_Pritalio.SetIOPort(MotionIO.DigitalPorts.Port_430_Rampg_Valve, 0);
            }

            return theResult;
        }

        //__________________________________________________________________________________
        public override Result SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
        {
            /* 09f: MACHINE_DIFFERENCE */
            Result theResult = Result.Ok;

            // This follows the same On/else pattern as SwitchAirCushion, but on the vacuum port,
            // so any non-On state writes 0.
            if (theState == GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On)
            {
                theResult = m_Pritalio.SetIOPort(MotionIO.DigitalPorts.Port_431_Vacuum, 1);
            }
            else
            {
                theResult = m_Pritalio.SetIOPort(MotionIO.DigitalPorts.Port_431_Vacuum, 0);
            }

            return theResult;
        }

        //__________________________________________________________________________________
        /// <summary>
        /// Retrieves the state of the pressure regulator
        /// </summary>
        /// <param name="theState"></param>
        /// <returns></returns>
        public override Result GetAirSealingState(out GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
        {
            /* 09f: MACHINE_DIFFERENCE */
            Result theResult = Result.Ok;
            // Off is set first so the out value is assigned on every return path.
            theState = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off;

            Int32 thePortState = -1;
            // This reads the same vacuum port that SwitchAirSealing writes, so a read right after
            // a switch should match the value written.
            theResult = m_Pritalio.GetIOPort(MotionIO.DigitalPorts.Port_431_Vacuum, out thePortState);
            if (thePortState == -1)
                return theResult;
            // As for the air cushion, only a port value of exactly 1 maps to On, and every other
            // value reports Off.
            if (thePortState == 1)
            {
                theState = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On;
            }

            return theResult;
        }

        #endregion
    }
}

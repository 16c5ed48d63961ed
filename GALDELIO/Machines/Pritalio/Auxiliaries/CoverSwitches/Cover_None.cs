/*
 * Cover for a machine without cover switches. It needs no pressure control, and its switching
 * calls do nothing and return Ok. Its cover and pressure queries report a closed cover and good
 * pressure, each together with Result.Exception.
 */
using System;

using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Communication.Devices;
using GALDELIO.Core.Utility;

using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class Cover_None : Cover
    {
        public Cover_None(PritalioController thePritalio) : base(thePritalio)
        {
            // Cleared so this cover is marked as not needing pressure control.
            m_IsPressureControlNecessary = false;
        }

        protected override Result executeGetCoverState(ref bool isCoverOpen)
        {
            isCoverOpen = false;
            return Result.Exception;
        }

        public override Result SwitchCoverControl(bool isControlled)
        {
            return Result.Ok;
        }


        protected override Result executeSwitchFastStop(bool theFastStopActive)
        {
            return Result.Ok;
        }

        protected override Result executeGetPressureState(ref bool isPressureOK)
        {
            isPressureOK = true;
            return Result.Exception;
        }
    }
}

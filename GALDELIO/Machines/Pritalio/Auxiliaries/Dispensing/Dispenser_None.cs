/*
 * Dispenser for a machine with no dispenser: every member answers at once from constants and never
 * reaches hardware. Requests that need a dispenser, such as dispensing, tool setup, pen state,
 * shot size, pen heights and temperature, return NOT_SUPPORTED_BY_MACHINE. Cleaning, removal and
 * offset measurement return ALL_OK, so a sequence that calls them anyway goes on. Out parameters
 * get negative constants that only make sense next to the returned code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing {
    [ComVisible(false)]
    public class Dispenser_None : Dispenser
    {
        public Dispenser_None(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio) : base(thePritalio) { }


        #region Implementation of abstract members of base class

        public override bool IsDispenserMounted
        {
            get { return false; }
            // The setter drops the value, so IsDispenserMounted reads false whatever a caller
            // assigns.
            set { }
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result Dispense()
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE; // special error code used by syringe tests
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetActiveDispenseTool(GALDELIO.Core.ToolLibrary.ToolInstance theDispenseTool)
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE; // special error code used by syringe tests
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeDispenseTool(GALDELIO.Core.ToolLibrary.ToolInstance theDispenseTool)
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE; // special error code used by syringe tests
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result RemoveDispenserParts()
        {
            // Nothing is mounted, so removal succeeds without doing anything.
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ALL_OK;
        }

        public override bool IsInDispenseMode
        {
            get { return false; }
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result GetDispenserTemperature(out double theTemp_Celsius)
        {
            // -9999 comes back together with NOT_SUPPORTED_BY_MACHINE; it is not a reading and is
            // meaningful only alongside that code.
            theTemp_Celsius = -9999;
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE;
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result ExecuteSetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState)
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE;
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result DispenserMounted()
        {
            // Mounting cannot be accepted, while DispenserRemoved below returns ALL_OK because
            // "removed" is already the only state.
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE;
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result DispenserRemoved()
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ALL_OK;
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result CheckTemperatureSensorState(out bool isMounted)
        {
            // The check itself succeeds and reports no sensor, which matches
            // SupportsTemperatureSensor returning false.
            isMounted = false;
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ALL_OK;
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result CleanDispenser()
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ALL_OK;
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result CleanWithOneShot()
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ALL_OK;
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm)
        {
            // Only the shot size is written; theMeasuredResults_mm is passed by ref but left as
            // the caller gave it.
            theShotSize_mm = -1.0;
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE; // special error code used by syringe tests
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result CleanAndMeasureOffsetXY(EventHandler<GALDELIO.Machines.Pritalio.Auxiliaries.Camera.ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            // The manual-centering handler is never raised; the call returns ALL_OK without
            // measuring.
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ALL_OK;
        }


        public override GALDELIO.Core.Client.IContracts.Enumerations.Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm)
        {
            // Both heights get -1.0, which goes with the NOT_SUPPORTED_BY_MACHINE result below.
            thePenUpHeight_mm = -1.0;
            thePenDownHeight_mm = -1.0;
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NOT_SUPPORTED_BY_MACHINE; // special error code used by syringe tests
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result MeasureOffsetXY(EventHandler<GALDELIO.Machines.Pritalio.Auxiliaries.Camera.ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ALL_OK;
        }

        public override double SurfaceHeightRaw_mm
        {
            // A fixed constant rather than a measured height; with no dispenser there is no
            // surface reading.
            get { return -999.0; }
        }

        public override bool SupportsTemperatureSensor
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}

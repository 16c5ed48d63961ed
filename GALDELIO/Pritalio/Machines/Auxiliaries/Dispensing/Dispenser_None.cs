/*
 * Stands in for a dispenser on a machine that has none, so code working through the Dispenser base
 * type gets fixed answers instead of hardware actions. Dispensing, tool selection, pen state,
 * temperature reading, shot-size checks and pen-height calculation return FUNCTION_NOT_AVAILABLE.
 * Cleaning, offset measurement, part removal and DispenserRemoved report COMMANDEXECUTED without
 * doing anything. No state is kept; the controller is only passed to the base constructor.
 */
#region using

using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Alignment;
using System.Runtime.InteropServices;

#endregion

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing
{
    ///<summary>
    /// This class implements the interface for those machines that do not have a dispenser.
    /// </summary>
    ///<seealso cref="Dispenser"/>
    ///<seealso cref="ColdDispenser"/>
    ///<seealso cref="PasteDispenser"/>
    [ComVisible(false)]
    public class Dispenser_None: Dispenser
    {
        #region constructor

        public Dispenser_None(PritalioController thePritalio)
            : base(thePritalio)
        {
        }
        #endregion

        #region Auxiliary functions (DIOs)

        public override bool IsDispenserMounted
        {
            get
            {
                return false;
            }
            // The setter discards the assigned value, so the getter keeps reporting false after
            // any assignment.
            set
            {
            }
        }

        #endregion

        #region Methods for dispenser handling

        public override Result Dispense()
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        public override Result SetActiveDispenseTool(ToolInstance theDispenseTool)
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        public override Result ExchangeDispenseTool(ToolInstance theDispenseTool)
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        public override  Result RemoveDispenserParts()
        {
            // Unlike Dispense, this reports success even though nothing is removed, so a caller
            // expecting COMMANDEXECUTED can proceed.
            return Result.COMMANDEXECUTED;
        }

        public override bool IsInDispenseMode
        {
            get
            {
                return false;
            }
        }

        #endregion

        public override Result GetDispenserTemperature(out double theTemp_Celsius)
        {
            // The out parameter must be assigned before returning; this fixed value is not a
            // reading, so callers should check the result first.
            theTemp_Celsius = -9999d;
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        #region SetPenState

        public override Result ExecuteSetPenState(PenState theState)
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }
        #endregion

        /// <summary>
        /// Function to perform necessary actions if the dispenser has mechanically mounted
        /// </summary>
        public override Result DispenserMounted()
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        /// <summary>
        /// Function to perform needed actions if the dispenser is removed
        /// </summary>
        public override Result DispenserRemoved()
        {
            return Result.COMMANDEXECUTED;
        }

        public override Result CheckTemperatureSensorState(out bool isMounted)
        {
            isMounted = false;
            // Success is returned together with isMounted set to false, so the flag, not the
            // result, tells the caller there is no sensor.
            return Result.COMMANDEXECUTED;
        }

        public override Result CleanDispenser()
        {
            return Result.COMMANDEXECUTED;
        }

        public override  Result CleanWithOneShot()
        {
            return Result.COMMANDEXECUTED;
        }

        public override Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm)
        {
            // The shot size is set to -1, and theMeasuredResults_mm is passed by ref but left
            // untouched, so the caller's list stays as it was.
            theShotSize_mm = -1;
            return Result.FUNCTION_NOT_AVAILABLE;
        }
        public override Result CleanAndMeasureOffsetXY(System.EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            // The manual-centering delegate is not invoked; success is reported without any
            // cleaning or measurement taking place.
            return Result.COMMANDEXECUTED;
        }

        public override Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm)
        {
            thePenUpHeight_mm = -1;
            thePenDownHeight_mm = -1;
            // Both pen heights are set to -1 only to satisfy the out parameters; the result marks
            // them as unavailable.
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        public override Result MeasureOffsetXY(System.EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            // As with CleanAndMeasureOffsetXY, the delegate is ignored and no offset is measured.
            return Result.COMMANDEXECUTED;
        }


        public override double SurfaceHeightRaw_mm
        {
            get
            {
                // A fixed value returned for every call rather than a measured surface height.
                return -999d;
            }
        }

        /// <summary>
        /// Returns if the dispenser supports an external temperature sensor or not.
        /// </summary>
        public override bool SupportsTemperatureSensor
        {
            get
            {
                return false;
            }
        }

    }
}

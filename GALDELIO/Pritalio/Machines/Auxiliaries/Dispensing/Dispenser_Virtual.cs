/*
 * Stands in for a real dispenser by answering the base class's calls without hardware. Values come
 * from the controller's pen settings, the active dispense tool and the changing flag held by the
 * base class. GetDispenserTemperature relies on CheckTemperatureSensorState, so its fixed reading
 * appears only while a tool is active and no dispenser change is under way. Dispensing, XY offset
 * measurement and exchange checks do nothing and report success.
 */
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing
{
    public class Dispenser_Virtual : Dispenser_Common
    {
        #region Construction and Destruction
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Dispenser_Virtual(Machine.PritalioController thePritalio) : base(thePritalio)
        {
        }
        #endregion

        #region Public Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm)
        {
            thePenUpHeight_mm = m_Pritalio.Pen.PenUpHeight_mm;
            // The down height is the up height plus the hub; for example, an up height of 10 mm
            // with a 2 mm hub gives a down height of 12 mm.
            thePenDownHeight_mm = m_Pritalio.Pen.PenUpHeight_mm + m_Pritalio.Pen.PenDownHub_mm;
            return Result.Success;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm)
        {
            try
            {
                // The shot size is the tool's default diameter, not a measurement. Any exception
                // along this chain, such as no active tool, leads to the failure branch.
                theShotSize_mm = m_ActiveDispenseTool.ToolClass.DefaultParameterSet.Diameter;

                // The list passed in by ref is replaced, not appended to, and holds that single
                // diameter.
                theMeasuredResults_mm = new List<double>();
                theMeasuredResults_mm.Add(theShotSize_mm);
            }
            catch (Exception)
            {
                // On failure the size is -1 and the list null, so callers must check the result
                // before reading the list.
                theShotSize_mm = -1;
                theMeasuredResults_mm = null;
                return Result.MessageForUser;
            }

            return Result.Success;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result CheckTemperatureSensorState(out bool isMounted)
        {
            // During a dispenser change the sensor counts as unmounted even if a tool is still
            // set.
            if (m_IsCurrentlyChangingDispenser)
                isMounted = false;
            else
                isMounted = !(m_ActiveDispenseTool == null);
            return Result.Success;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result MeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            return Result.Success;
        }
        #endregion

        #region Handling of needles

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result GetDispenserTemperature(out double theTemp_Celsius)
        {
            // The reading is 20 only when a sensor counts as mounted, otherwise -1. Success is
            // returned in both cases, so callers tell them apart by the value.
            if (CheckTemperatureSensorState(out bool isMounted) == Result.Success && isMounted)
                theTemp_Celsius = 20;
            else
                theTemp_Celsius = -1;
            return Result.Success;
        }
        #endregion

        #region help methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result executeDispense(double theDispenseTime_ms, double theDispenseStopTime_ms)
        {
            return Result.Success;
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void checkExchangeStillNeeded(out bool isOperationNeeded)
        {
            // Always reporting false means the caller never has to carry out an exchange here.
            isOperationNeeded = false;
        }

        public override bool SupportsTemperatureSensor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return false; }
        }
    }
}

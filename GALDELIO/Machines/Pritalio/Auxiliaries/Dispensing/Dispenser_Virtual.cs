/*
 * Simulates a dispenser without touching hardware: each override returns fixed or derived values
 * and reports Result.OK, except the shot-size check, which can fail. Pen heights come from the
 * controller's pen settings, the temperature follows the result of the sensor-state check, and
 * dispensing, offset measurement and the exchange check do nothing. The sensor state depends on
 * the base fields for the active tool and an ongoing dispenser change.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing
{
    public class Dispenser_Virtual : Dispenser_Common
    {
        #region [...] Construction / Destruction [...]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dispenser_Virtual(PritalioController thePritalio) : base(thePritalio) { }

        #endregion

        #region [...] Methods [...]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm)
        {
            thePenUpHeight_mm = m_Pritalio.Pen.PenUpHeight_mm;
            // The pen-down height is the up height plus the down hub; for example, an up height of
            // 5 mm and a hub of 2 mm give 7 mm.
            thePenDownHeight_mm = m_Pritalio.Pen.PenUpHeight_mm + m_Pritalio.Pen.PenDownHub_mm;
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm)
        {
            try
            {
                // The shot size is the diameter of the active tool's default parameter set; a null
                // tool or a default set that is not a ParameterSet throws, which ends in the catch
                // below.
                theShotSize_mm = ((ParameterSet)m_ActiveDispenseTool.ToolClass.DefaultParameterSet).Diameter;
                theMeasuredResults_mm = new List<double>();
                // The list holds the single simulated measurement, so it equals the returned size;
                // any list passed in by ref is replaced rather than appended to.
                theMeasuredResults_mm.Add(theShotSize_mm);
                return Result.OK;
            }
            catch (Exception)
            {
                // On failure the size is -1 and the list is null, so callers must check the result
                // before using either value.
                theShotSize_mm = -1;
                theMeasuredResults_mm = null;
                return Result.Dispensing_TestShotMeasurement_Failure;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CheckTemperatureSensorState(out bool isMounted)
        {
            // During a dispenser change the sensor reads as unmounted even if an active tool is
            // still set.
            if (m_IsCurrentlyChangingDispenser)
                isMounted = false;
            else
                isMounted = (m_ActiveDispenseTool != null);
            return Result.OK;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result MeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            return Result.OK;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result GetDispenserTemperature(out double theTemp_Celsius)
        {
            bool isConnected;
            // The temperature is -1 when no tool is mounted or a change is under way, and a
            // constant 20 °C otherwise; the result is OK in both cases.
            if (CheckTemperatureSensorState(out isConnected) != Result.OK || !isConnected)
            {
                theTemp_Celsius = -1;
            }
            else
            {
                theTemp_Celsius = 20;
            }
            return Result.OK;
        }
        #endregion

        #region [...] protected/virtual methods [...]

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeDispense(double theDispenseTime_ms, double theDispenseStopTime_ms)
        {
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void checkExchangeStillNeeded(out bool isOperationNeeded)
        {
            // Always reports that no exchange is needed.
            isOperationNeeded = false;
        }


        /// <summary>
        /// Reports no temperature sensor, while the temperature methods above still answer from the
        /// tool state.
        /// </summary>
        public override bool SupportsTemperatureSensor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }
        #endregion
    }
}

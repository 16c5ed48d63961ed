/*
 * Moves machine life-time data between the controller's settings and the counters in the machine's
 * flash memory, and reads live temperatures from machine parameters. ReadValues checks the flash
 * Checksum counter to choose one of three paths: load every counter, only add the current
 * connection time, or leave the settings alone. Loading goes through readCounter and
 * readTemperature, which convert each raw 32-bit value and store it in PritalioSettings.
 * WriteValues goes the other way through GetLifeTimeValue, a CounterConversion delegate and
 * FlashMemory.SetCounter. The read path and the write path share m_RunningTimeCountedUntil, which
 * records how far device running time has already been added.
 */
using GALDELIO.Pritalio.Machines.Machine;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DialogResult = System.Windows.Forms.DialogResult;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
{
	/// <summary>
	/// Life-time counter handling for the SMCU4 controller. It maps each Counters entry to a field
	/// of LifeTimeData, WarmUpInfo or the reference-hole settings, and gets temperatures either
	/// from flash counters or from machine parameters.
	/// </summary>
	[ComVisible(false)]
	public class LifeTimeCounter_SMCU4 : LifeTimeCounter
	{
		public LifeTimeCounter_SMCU4(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
		    : base(thePritalio)
		{
		}

		#region Definition of Counter Address Lists

		/// <summary>
		/// Static map shared by all instances. It is built on first use through TemperatureCounters
		/// and is not rebuilt afterwards.
		/// </summary>
		static private Dictionary<Temperatures, Counters> m_TemperatureCounters;
		/// <summary>
		/// Lazy accessor for the temperature-to-counter map. Code that goes through this property
		/// never sees the map as null.
		/// </summary>
		static internal Dictionary<Temperatures, Counters> TemperatureCounters
		{
			get
			{
				if (m_TemperatureCounters == null)
				{
					 initTemperatureCounters();
				}
				return m_TemperatureCounters;
			}
		}

		/// <summary>
		/// Flash counters exchanged one by one, in list order, by readValuesFromCounters and
		/// forwardValuesToCounters. Both loops stop at the first counter that fails, so the order
		/// decides which counters are already done when an error occurs.
		/// </summary>
		private List<Counters> m_LifeTimeCounters;
		
		/// <summary>
		/// Checksum counter values that ReadValues compares against. A connection checksum from the
		/// settings is checked between these two values.
		/// </summary>
		static internal int ChecksumAllOk = 1;
		static internal int ChecksumToolInfoOnly = 2;

		#endregion

		#region Initialisation

		/// <summary>
		/// Fills the life-time counter list: the fifteen tool-holder exchange counters, then the
		/// distance, time, clamp, ramp, reference-hole and depth-limiter counters. Each entry must
		/// also have a case in both GetLifeTimeValue and SetLifeTimeValue. Otherwise that counter
		/// returns NotSupported and the whole read or write stops there.
		/// </summary>
		private void initLifeTimeCounters()
		{
			m_LifeTimeCounters = new List<Counters>();
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder01 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder02 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder03 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder04 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder05 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder06 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder07 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder08 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder09 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder10 );
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder11);
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder12);
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder13);
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder14);
			m_LifeTimeCounters.Add(Counters.ToolExchangesHolder15);
			m_LifeTimeCounters.Add(Counters.TotalDistanceX );
			m_LifeTimeCounters.Add(Counters.TotalDistanceY );
			m_LifeTimeCounters.Add(Counters.TotalDistanceZ );
			m_LifeTimeCounters.Add(Counters.TotalDistanceZ2 );
			m_LifeTimeCounters.Add(Counters.TotalMotorRunningTime );
			m_LifeTimeCounters.Add(Counters.TotalVacuumTime );
			m_LifeTimeCounters.Add(Counters.ClampCycles );
			m_LifeTimeCounters.Add(Counters.LastClampMaintenanceCycles );
			m_LifeTimeCounters.Add(Counters.ToolAdjustmentsOnRamp );
			m_LifeTimeCounters.Add(Counters.TotalDeviceRunningTime );
			m_LifeTimeCounters.Add(Counters.LastMotorSwitchOffTime );
			m_LifeTimeCounters.Add(Counters.ReferenceHole1);
			m_LifeTimeCounters.Add(Counters.ReferenceHole2);
			m_LifeTimeCounters.Add(Counters.LastDepthLimiterCheck );
		}

		/// <summary>
		/// Pairs each Temperatures value with its flash counter. Dictionary.Add throws on a
		/// duplicate key, so each temperature can appear only once. Temperatures left out of this
		/// map, such as Device, get NotSupported from readTemperature and are skipped by
		/// forwardTemperature.
		/// </summary>
		static private void initTemperatureCounters()
		{
			m_TemperatureCounters = new Dictionary<Temperatures, Counters>();
			m_TemperatureCounters.Add(Temperatures.BoardMax, Counters.Temperature_BoardMax );
			m_TemperatureCounters.Add(Temperatures.BoardMin, Counters.Temperature_BoardMin );
			m_TemperatureCounters.Add(Temperatures.DispenserMax, Counters.Temperature_DispenserMax );
			m_TemperatureCounters.Add(Temperatures.DispenserMin, Counters.Temperature_DispenserMin );
			m_TemperatureCounters.Add(Temperatures.LaserMountingPlateMax, Counters.Temperature_LaserMountingPlateMax );
			m_TemperatureCounters.Add(Temperatures.LaserMountingPlateMin, Counters.Temperature_LaserMountingPlateMin );
			m_TemperatureCounters.Add(Temperatures.LaserCrystalOvenSHGSetValue, Counters.Temperature_LaserCrystalOvenSHGSetValue );
			m_TemperatureCounters.Add(Temperatures.LaserCrystalOvenSHGRadius, Counters.Temperature_LaserCrystalOvenSHGRadius );
			m_TemperatureCounters.Add(Temperatures.LaserCrystalOvenTHGSetValue, Counters.Temperature_LaserCrystalOvenTHGSetValue );
			m_TemperatureCounters.Add(Temperatures.LaserCrystalOvenTHGRadius, Counters.Temperature_LaserCrystalOvenTHGRadius );
			m_TemperatureCounters.Add(Temperatures.EndStageClampMax, Counters.Temperature_EndStageClampMax );
			m_TemperatureCounters.Add(Temperatures.EndStageClampMin, Counters.Temperature_EndStageClampMin );
			m_TemperatureCounters.Add(Temperatures.EndStageHFECMax, Counters.Temperature_EndStageHFECMax );
			m_TemperatureCounters.Add(Temperatures.EndStageHFECMin, Counters.Temperature_EndStageHFECMin );
			m_TemperatureCounters.Add(Temperatures.EndStageXMax, Counters.Temperature_EndStageXMax );
			m_TemperatureCounters.Add(Temperatures.EndStageXMin, Counters.Temperature_EndStageXMin );
			m_TemperatureCounters.Add(Temperatures.EndStageYMax, Counters.Temperature_EndStageYMax );
			m_TemperatureCounters.Add(Temperatures.EndStageYMin, Counters.Temperature_EndStageYMin );
			m_TemperatureCounters.Add(Temperatures.EndStageZMax, Counters.Temperature_EndStageZMax );
			m_TemperatureCounters.Add(Temperatures.EndStageZMin, Counters.Temperature_EndStageZMin );
			m_TemperatureCounters.Add(Temperatures.MotorXMax, Counters.Temperature_MotorXMax );
			m_TemperatureCounters.Add(Temperatures.MotorXMin, Counters.Temperature_MotorXMin );
			m_TemperatureCounters.Add(Temperatures.MotorYMax, Counters.Temperature_MotorYMax );
			m_TemperatureCounters.Add(Temperatures.MotorYMin, Counters.Temperature_MotorYMin );
			m_TemperatureCounters.Add(Temperatures.MotorZMax, Counters.Temperature_MotorZMax );
			m_TemperatureCounters.Add(Temperatures.MotorZMin, Counters.Temperature_MotorZMin );
		}

		#endregion

		#region CneControllerBase Implementations

		/// <summary>
		/// Reports that this controller always keeps life-time counters in the machine.
		/// </summary>
		protected Result countersInMachineSupported(out bool isSupported)
		{
			isSupported = true;
			return Result.Ok;
		}

		/// <summary>
		/// Decides from the flash Checksum counter how much to read. If the checksum cannot be
		/// read, or is 0, it returns Ok and changes nothing. A value of 1 (ChecksumAllOk) loads all
		/// counters. A value equal to the stored connection checksum only adds the elapsed
		/// connection time. Any other value, including 2, also loads all counters. ChecksumAllOk is
		/// tested first, so a connection checksum of 1 still leads to a full load.
		/// </summary>
		public override Result ReadValues()
		{
			Result aResult;
			UInt32 aChecksum = 0;
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.Checksum, out aChecksum);
			if (aResult != Result.Ok)
			{
				return Result.Ok;
			}

			if ((aChecksum == 0))
			{
				return Result.Ok;
			}
			
			if (aChecksum == ChecksumAllOk)
			{
				return readValuesFromCounters();
			}
			
			// Same connection as the one recorded in the settings, so the flash values are not
			// copied back. The time connected so far is added to the local running time instead.
			if (aChecksum == m_Pritalio.PritalioSettings.LifeTimeData.ConnectionChecksum)
			{
				updateConnectionTime();
				return Result.Ok;
			}
			
			if (aChecksum == ChecksumToolInfoOnly)
			{
				return readValuesFromCounters();
			}

			return readValuesFromCounters();
		}

		/// <summary>
		/// Adds the elapsed connection time to DeviceRunningTime_s and marks it as counted up to
		/// now. This lets forwardCounter start from this moment instead of from the connection
		/// start. A value of 0, or of 94867200 or more, is ignored, and the counted-until mark then
		/// stays unchanged.
		/// </summary>
		private void updateConnectionTime()
		{
			UInt32 timeElapsed = m_Pritalio.PritalioSettings.LifeTimeData.GetCurrentConnectionTime();
			if (timeElapsed > 0)
			{
				if (timeElapsed < 94867200)
				{
					m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s = m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s + timeElapsed;
					m_RunningTimeCountedUntil = DateTime.Now;
				}
			}
		}

		/// <summary>
		/// Reads one temperature as a machine parameter string and parses it in °C. The result
		/// starts at -273.15 and is only replaced by parsed values above 0.001. A reply of "0"
		/// therefore returns Ok with -273.15, while "23.5" gives 23.5.
		/// </summary>
		public override Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C)
		{
			theValue_C = -273.15;

			Result aResult;
			string aValueString;

			// Invariant format: "." is the decimal separator. NumberStyles.Float has no thousands
			// flag, so a reply such as "1,5" fails to parse and yields
			// CouldNotReadMachineParameter.
			System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
			nfi.NumberGroupSeparator = "";				
			nfi.NumberGroupSizes = new int[] { 3 };
			nfi.NumberDecimalSeparator = ".";

			// A negative id means the temperature has no SMCU4 parameter, and NotSupported is
			// returned before the machine is contacted.
			Int32 aTemperatureId = CounterConversion.getSmcu4ParameterId(theTemperature);
			if (aTemperatureId < 0)
			{
				logError("Could not read " + theTemperature.ToString() + " from machine! No machine parameter available.");
				return Result.NotSupported;
			}

			aResult = m_Pritalio.ReadMachineParameterValue(aTemperatureId, out aValueString);
			if (aResult != Result.Ok)
			{
				logError("Could not read " + theTemperature.ToString() + " from machine! Result: " + aResult.ToString());
				return aResult;
			}
			else
			{
				double theValue;

				if (double.TryParse(aValueString, System.Globalization.NumberStyles.Float, nfi, out theValue))
				{
					if (theValue > 0.001)
					{
						theValue_C = theValue;
					}
				}
				else
				{
					logError("Could not read " + theTemperature.ToString() + " from machine! Parsing error: " + aValueString);
					return Result.CouldNotReadMachineParameter;
				}
			}
			
			return Result.Ok;
		}
		
		/// <summary>
		/// Refreshes every value of the Temperatures enum in declaration order. Ok and Failed
		/// results move on to the next value. Any other result, such as NotSupported for a
		/// temperature without a parameter id, ends the loop and is returned, so the temperatures
		/// after it are not updated.
		/// </summary>
		public override Result ReadAndUpdateTemperatures()
		{
			foreach (Temperatures aTemperature in Enum.GetValues(typeof(Temperatures)))
			{
				Result aResult = readAndUpdateTemperature(aTemperature);
				if (aResult == Result.Ok)
				{
					continue;
				}
				if (Result.Failed == aResult) 
				{					
					continue;
				}
				return aResult;
			}
			return Result.Ok;
		}
		
		/// <summary>
		/// Device is skipped and counts as success. Every other temperature is read from the
		/// machine, and only a successful read is passed on to UpdateTemperature.
		/// </summary>
		private Result readAndUpdateTemperature(Temperatures theTemperature)
		{
			Result aResult;
			double theValue_C = 0; 
			switch (theTemperature)
			{
				case Temperatures.Device:
				{
					return Result.Ok;
				}
				default:
				{
					aResult = ReadTemperatureFromMachine(theTemperature, out theValue_C);
					if (aResult != Result.Ok)
					{
						return aResult;
					}
					break;
				}
			}			
			return UpdateTemperature(theTemperature, theValue_C);
		}

		#endregion

		#region ControllerBase Implementations

		/// <summary>
		/// Operating time cannot be queried on this controller. The method always returns Failed
		/// with a zero span.
		/// </summary>
		public override Result GetMachineOperatingTime(out TimeSpan theOperatingTime)
		{
			theOperatingTime = new TimeSpan(0);
			return Result.Failed;
		}

		/// <summary>
		/// Writes all life-time counters and then all mapped temperatures to flash.
		/// </summary>
		public override Result WriteValues()
		{
			return forwardValuesToCounters(); // ohne Checksum gesendet
		}

		#endregion

		#region Communication

		/// <summary>
		/// Sends the counters first and then the temperatures, and stops at the first non-Ok
		/// result. Counters written before a failure stay written, so the flash can hold a mix of
		/// new and old values.
		/// </summary>
		private Result forwardValuesToCounters()
		{
			foreach (Counters aCounter in m_LifeTimeCounters)
			{
				Result aResult = forwardCounter(aCounter);
				if (aResult != Result.Ok)
				{
					return aResult;
				}			
			}
			foreach (KeyValuePair<Temperatures, Counters> aTemperaturePair in m_TemperatureCounters)
			{
				Result aResult = forwardTemperature(aTemperaturePair.Key);
				if (aResult != Result.Ok)
				{
					return aResult;
				}
			}
			return Result.Ok;
		}
		/// <summary>
		/// Loads all counters and temperatures from flash into the settings. LifeTimeData is
		/// created first if missing, because SetLifeTimeValue and readTemperature both need it. The
		/// first failing counter ends the load, and any values after it keep their previous
		/// contents.
		/// </summary>
		private Result readValuesFromCounters()
		{
			if (m_Pritalio.PritalioSettings.LifeTimeData == null)
			{
				m_Pritalio.PritalioSettings.LifeTimeData = new LifeTimeCountingData();
			}

			foreach (Counters aCounter in m_LifeTimeCounters)
			{
				Result aResult = readCounter(aCounter);
				if (aResult != Result.Ok)
				{
					return aResult;
				}
			}

			foreach (KeyValuePair<Temperatures, Counters> aTemperaturePair in TemperatureCounters)
			{
				Result aResult = readTemperature(aTemperaturePair.Key);
				if (aResult != Result.Ok)
				{
					return aResult;
				}
			}
			return Result.Ok;

		}
		/// <summary>
		/// Reads one raw flash value, converts it to life-time units and stores it through
		/// SetLifeTimeValue. A missing conversion gives NotSupported.
		/// </summary>
		private Result readCounter(Counters theCounter)
		{
			UInt32 aValue;
			Result aResult = m_Pritalio.FlashMemory.GetCounter(theCounter, out aValue);
			if (aResult != Result.Ok)
			{
				return aResult;
			}
			
			CounterConversion.delegate_ConvertCounter aConversion = CounterConversion.GetConversion(theCounter);
			if (aConversion == null)
			{
				return Result.NotSupported;
			}

			// A zero counter leaves the stored setting as it is, so an empty flash slot does not
			// wipe a local total. Reference holes are the exception: their zero still goes through
			// conversion and SetLifeTimeValue, where values of 1 or less reset the point to
			// (-1,-1).
			if (aValue == 0
				&& theCounter != Counters.ReferenceHole1  
				&& theCounter != Counters.ReferenceHole2) 
			{
				return Result.Ok;
			}
			return SetLifeTimeValue(theCounter, aConversion(CounterConversion.Conversion.ToLifeTimeData, aValue));
		}

		/// <summary>
		/// Moment up to which device running time has already been added. It is set by
		/// updateConnectionTime and forwardCounter, and the next span is counted from the later of
		/// this and the connection start. For example, with a connection at 10:00, a write at 10:30
		/// adds 1800 s, and a write at 10:45 adds only 900 s more.
		/// </summary>
		private DateTime m_RunningTimeCountedUntil = DateTime.MinValue;

		private Result forwardCounter(Counters theCounter)
		{
			// Adds the time since the connection was established, or since running time was last
			// counted if that is later, to the device running time before it is sent. Spans that
			// are negative, which happens when the clock is set back, or longer than 1300 days are
			// dropped so that a bad timestamp cannot inflate the total.
			if (theCounter == Counters.TotalDeviceRunningTime
				&& m_Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished > DateTime.MinValue)
			{
				DateTime aCountedFrom = m_Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished;
				if (m_RunningTimeCountedUntil > aCountedFrom)
				{
					aCountedFrom = m_RunningTimeCountedUntil;
				}
				DateTime aNow = DateTime.Now;
				TimeSpan aConnectionSpan = aNow.Subtract(aCountedFrom);
				if (aConnectionSpan.TotalSeconds >= 0 && aConnectionSpan.TotalDays <= 1300.0)
				{
					// Rounding is half away from zero, so a span of 1800.5 s adds 1801 s.
					m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s = m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s + (UInt32)Math.Round(aConnectionSpan.TotalSeconds, MidpointRounding.AwayFromZero);
					m_RunningTimeCountedUntil = aNow;
				}
			}

			UInt64 aValueToSend;
			// Takes the value from the settings in life-time units. A counter without a case in
			// GetLifeTimeValue ends the write here with NotSupported.
			Result aResult = GetLifeTimeValue(theCounter, out aValueToSend);
			if (aResult != Result.Ok)
			{
				return aResult;
			}

			CounterConversion.delegate_ConvertCounter aConvertToMachine = CounterConversion.GetConversion(theCounter);
			if (aConvertToMachine == null)
			{
				return Result.NotSupported;
			}
			// The converted value is narrowed to the 32-bit width that FlashMemory.SetCounter
			// takes.
			UInt32 aMachineValue = (UInt32)aConvertToMachine(CounterConversion.Conversion.ToMachine, aValueToSend);
			return m_Pritalio.FlashMemory.SetCounter(theCounter, aMachineValue);
		}

		/// <summary>
		/// Reads a temperature counter from flash and stores its CounterToTemperature result with
		/// SetTemperature. Unlike readCounter, a raw 0 is converted and stored as well. A
		/// temperature that is not in the map gives NotSupported.
		/// </summary>
		private Result readTemperature(Temperatures theTemperature)
		{
			if (!TemperatureCounters.ContainsKey(theTemperature))
			{
				return Result.NotSupported;
			}
			Counters aCounter = TemperatureCounters[theTemperature];
			UInt32 aValue;
			Result aResult = m_Pritalio.FlashMemory.GetCounter(aCounter, out aValue);
			if (aResult != Result.Ok)
			{
				return aResult;
			}
			double aTemperature_C;
			aTemperature_C = CounterConversion.CounterToTemperature(aValue);
			m_Pritalio.PritalioSettings.LifeTimeData.SetTemperature(theTemperature, aTemperature_C);
			return Result.Ok;
		}
		/// <summary>
		/// Converts the stored temperature with TemperatureToCounter and writes it to the mapped
		/// counter. Unlike readTemperature, an unmapped temperature is skipped with Ok, so it does
		/// not stop forwardValuesToCounters.
		/// </summary>
		private Result forwardTemperature(Temperatures theTemperature)
		{
			if (m_Pritalio == null) return Result.PritalioNotReady; 
			if (m_Pritalio.PritalioSettings == null) return Result.PritalioNotReady; 
			if (m_Pritalio.PritalioSettings.LifeTimeData == null) return Result.PritalioNotReady; 
			if (!TemperatureCounters.ContainsKey(theTemperature))
			{
				return Result.Ok;
			}

			double aTemperature_C = m_Pritalio.PritalioSettings.LifeTimeData.GetTemperature(theTemperature);
			UInt64 aCounterValue = CounterConversion.TemperatureToCounter(aTemperature_C);

			return m_Pritalio.FlashMemory.SetCounter(m_TemperatureCounters[theTemperature] ,(UInt32)aCounterValue);			
		}

		/// <summary>
		/// Maps a counter to its current value in the settings, in the unit the counter conversion
		/// expects. Counters without a case, such as temperatures or the checksum, give
		/// NotSupported. The out value is 0 whenever the method returns early.
		/// </summary>
		private Result GetLifeTimeValue(Counters theCounter, out UInt64 theValueFromLifeTime)
		{
			theValueFromLifeTime = 0;
			if (m_Pritalio == null) return Result.PritalioNotReady;
			if (m_Pritalio.PritalioSettings == null) return Result.PritalioNotReady;
			if (m_Pritalio.PritalioSettings.LifeTimeData == null) return Result.PritalioNotReady;
			switch (theCounter)
			{
				case Counters.TotalDistanceZ:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ_um;
					break;
				case Counters.TotalDistanceZ2:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ2_um;
					break;
					
					
				case Counters.TotalDistanceY:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceY_um;
					break;
				case Counters.TotalDistanceX:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceX_um;
					break;
					

				case Counters.ClampCycles:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;
					break;
				case Counters.LastClampMaintenanceCycles:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.LastClampMaintenanceCycles;
					break;

				
				case Counters.TotalVacuumTime:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalVacuumTime_s;
					break;

				
				case Counters.TotalDeviceRunningTime:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s;
					break;

				case Counters.TotalMotorRunningTime:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s;
					break;
				case Counters.LastMotorSwitchOffTime:
					// Whole minutes from the fixed epoch to the last motor switch-off. A
					// switch-off at or before the epoch, including the placeholder date set by
					// SetLifeTimeValue, leaves the value at 0. For example, 90 minutes after the
					// epoch gives 90.
					TimeSpan aWarmupSpan = m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime.Subtract(new DateTime(2011, 1, 1));
					double aWarmupMinutes = Math.Round(aWarmupSpan.TotalMinutes);
					if (aWarmupMinutes > 0)
					{
						theValueFromLifeTime = (UInt64)aWarmupMinutes;
					}
					break;
				case Counters.LastDepthLimiterCheck:

					// Whole weeks from the fixed epoch to the last depth-limiter check, rounded.
					// For example, 10 days gives 1.43, which rounds to 1. The round trip through
					// SetLifeTimeValue therefore only keeps week precision. A check date more than
					// half a week before the epoch rounds to a negative count, which
					// Convert.ToUInt32 rejects with an OverflowException.
					TimeSpan age = m_Pritalio.PritalioSettings.LifeTimeData.LastDepthLimiterCheck.Subtract( new DateTime(2015, 1, 1) );
					theValueFromLifeTime = Convert.ToUInt32(Math.Round(age.TotalDays / 7d, 0));
					break;
					
				case Counters.ToolAdjustmentsOnRamp:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.ToolAdjustmentsOnRamp;
					break;
				case Counters.ToolExchangesHolder01:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(1);
					break;
				case Counters.ToolExchangesHolder02:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(2);
					break;
				case Counters.ToolExchangesHolder03:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(3);
					break;
				case Counters.ToolExchangesHolder04:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(4);
					break;
				case Counters.ToolExchangesHolder05:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(5);
					break;
				case Counters.ToolExchangesHolder06:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(6);
					break;
				case Counters.ToolExchangesHolder07:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(7);
					break;
				case Counters.ToolExchangesHolder08:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(8);
					break;
				case Counters.ToolExchangesHolder09:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(9);
					break;
				case Counters.ToolExchangesHolder10:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(10);
					break;
				case Counters.ToolExchangesHolder11:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(11);
					break;
				case Counters.ToolExchangesHolder12:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(12);
					break;
				case Counters.ToolExchangesHolder13:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(13);
					break;
				case Counters.ToolExchangesHolder14:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(14);
					break;
				case Counters.ToolExchangesHolder15:
					theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(15);
					break;

				
				// 1 marks a hole that is not specified, and real points are shifted by 2 so that 0
				// and 1 never stand for a point. For example, if PointToCounter gives 500, then
				// 502 is sent, and SetLifeTimeValue subtracts 2 again.
				case Counters.ReferenceHole1:
					if (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mmSpecified == false)
					{
						theValueFromLifeTime = 1;
						return Result.Ok;
					}
					GALDELIO.Core.Utility.Point2D point = m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm;
					theValueFromLifeTime = 2 + CounterConversion.PointToCounter(point);
					break;
				case Counters.ReferenceHole2:
					if (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mmSpecified == false)
					{
						theValueFromLifeTime = 1;
						return Result.Ok;
					}
					GALDELIO.Core.Utility.Point2D point2 = m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm;
					theValueFromLifeTime = 2 + CounterConversion.PointToCounter(point2);
					break;

				// Counters without a case here are refused, and the calling read or write stops at
				// them.
				default:
					return Result.NotSupported;
			}
			return Result.Ok;
		}
		/// <summary>
		/// Stores a converted counter value into the matching setting, narrowed to UInt32 where the
		/// setting needs it. It is the inverse of GetLifeTimeValue for every counter that both
		/// methods handle.
		/// </summary>
		private Result SetLifeTimeValue(Counters theCounter, UInt64 theValue)
		{
			if (m_Pritalio == null) return Result.PritalioNotReady;
			if (m_Pritalio.PritalioSettings == null) return Result.PritalioNotReady;
			if (m_Pritalio.PritalioSettings.LifeTimeData == null) return Result.PritalioNotReady;
			switch (theCounter)
			{
				case Counters.TotalDistanceZ:
					m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ_um = (UInt32)theValue;
					break;
				case Counters.TotalDistanceZ2:
					m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ2_um = (UInt32)theValue;
					break;

				case Counters.TotalDistanceY:
					m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceY_um = (UInt32)theValue;
					break;
				case Counters.TotalDistanceX:
					m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceX_um = (UInt32)theValue;
					break;
				
				case Counters.ClampCycles:
					m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = (UInt32)theValue;
					break;
				case Counters.LastClampMaintenanceCycles:
					m_Pritalio.PritalioSettings.LifeTimeData.LastClampMaintenanceCycles = (UInt32)theValue;
					break;

				
				case Counters.TotalVacuumTime:
					m_Pritalio.PritalioSettings.LifeTimeData.TotalVacuumTime_s = (UInt32)theValue;
					break;


				// Whenever the total is loaded from flash, the current connection time is set back
				// to zero along with it.
				case Counters.TotalDeviceRunningTime:
					m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s = (UInt32)theValue;
					m_Pritalio.PritalioSettings.LifeTimeData.CurrentConnectionTime_s = 0;
					break;

				case Counters.TotalMotorRunningTime:
					m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s = (UInt32)theValue;
					break;
				// Values of 1 or less set the switch-off time to a fixed early placeholder date.
				// Larger values are minutes after the fixed epoch, for example 90 gives the epoch
				// plus 90 minutes. These are only applied when the machine needs spindle warm-up;
				// otherwise the stored time is left unchanged.
				case Counters.LastMotorSwitchOffTime:
					if (theValue <= 1)
					{
						m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = new DateTime(1582, 10, 6);

					}
					else if (m_Pritalio.NeedsSpindleWarmUp)
					{
						m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = new DateTime(2011, 1, 1).AddTicks((long)theValue * TimeSpan.TicksPerMinute);
					}
					break;
				// Inverse of the week count in GetLifeTimeValue: 2 gives the epoch plus 14 days.
				case Counters.LastDepthLimiterCheck:
					m_Pritalio.PritalioSettings.LifeTimeData.LastDepthLimiterCheck = new DateTime(2015, 1, 1).AddDays((double)7 * (double)theValue);
					break;

				case Counters.ToolAdjustmentsOnRamp:
					m_Pritalio.PritalioSettings.LifeTimeData.ToolAdjustmentsOnRamp = (UInt32)theValue;
					break;
				case Counters.ToolExchangesHolder01:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(1, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder02:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(2, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder03:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(3, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder04:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(4, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder05:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(5, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder06:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(6, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder07:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(7, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder08:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(8, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder09:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(9, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder10:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(10, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder11:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(11, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder12:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(12, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder13:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(13, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder14:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(14, (UInt32)theValue);
					break;
				case Counters.ToolExchangesHolder15:
					m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(15, (UInt32)theValue);
					break;

				
				// Values of 1 or less mean no hole has been recorded, and the point is set to
				// (-1,-1). Larger values are shifted back by 2 before CounterToPoint.
				case Counters.ReferenceHole1:
					if (theValue <= 1)
					{
						m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new GALDELIO.Core.Utility.Point2D(-1,-1);
					}
					else
					{
						m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = CounterConversion.CounterToPoint(theValue - 2);
					}
					break;
				case Counters.ReferenceHole2:
					if (theValue <= 1)
					{
						m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new GALDELIO.Core.Utility.Point2D(-1,-1);
					}
					else
					{
						m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = CounterConversion.CounterToPoint(theValue - 2);
					}
					break;

				default:
					return Result.NotSupported;
			}
			return Result.Ok;
		}

		#endregion

		#region Counter Information Update
		
		/// <summary>
		/// Shows the life-time data in a read-only property grid on the UI thread.
		/// </summary>
		public override DialogResult ShowDialog(Control theControlToInvoke, IWin32Window theOwner)
		{
			Control aControlToInvoke = theControlToInvoke;
			// Falls back to the controller's invokable form when the given control is missing or
			// disposed.
			if (aControlToInvoke == null || aControlToInvoke.IsDisposed)
			{
				aControlToInvoke = m_Pritalio.InvokableForm;
			}
			if (aControlToInvoke != null)
			{
				if (aControlToInvoke.IsDisposed == false)
				{
					// Called from a worker thread: the method runs itself again through Invoke on
					// the control's thread. In that second call InvokeRequired is false, so it
					// does not recurse further. If Invoke returns something other than a
					// DialogResult, OK is reported.
					if (aControlToInvoke.InvokeRequired)
					{
						object anInvokeResult = aControlToInvoke.Invoke(new UIHelper.Delegate_InvokeAndShowDialog(ShowDialog), new object[] { aControlToInvoke, theOwner });
						if (anInvokeResult is DialogResult)
						{
							return (DialogResult)anInvokeResult;
						}
						return System.Windows.Forms.DialogResult.OK;
					}
				}
			}
			
			// Works on a deep copy marked read-only, so nothing done in the grid can reach the
			// live LifeTimeData. The read-only flag is cleared again on the copy after the dialog
			// closes.
			LifeTimeCountingData aLifeTimeDataToDisplay = new LifeTimeCountingData();
			LifeTimeCountingData.DeepCopy(m_Pritalio.PritalioSettings.LifeTimeData, ref aLifeTimeDataToDisplay);
			aLifeTimeDataToDisplay.PropertiesReadOnly = true;
			GALDELIO.Core.Utility.UI.PropertyGridHost aPropertyGridHost = new PropertyGridHost();

			aPropertyGridHost.SetPropertyGridContent(aLifeTimeDataToDisplay, String.Format(Resources.LifeTimeCounting_FormText));
			DialogResult aDialogResult = aPropertyGridHost.ShowDialog(theOwner);

			aLifeTimeDataToDisplay.PropertiesReadOnly = false;
			return aDialogResult;
		}

		#endregion
	} 
} 

/*
 * Holds the machine's running totals: busy, motor and vacuum seconds, clamp cycles, ramp
 * adjustments and axis distances in micrometres, plus per-holder tool exchange counts and a list
 * of temperature readings. These are exposed as properties that carry XML serialization and
 * component-model display attributes. Each numeric counter is a plain get/set pair with a
 * ShouldSerialize method, so zero values are left out of the output. The two lists are handled by
 * helper methods that grow, look up and deduplicate entries. DeepCopy produces a copy whose lists
 * and temperature entries are not shared with the source. The connection time is recomputed from
 * the stored connection start every time it is read through its property.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using GALDELIO.Core.Utility.UI;
	
	public class LifeTimeCountingData
	{
		#region Constants

		/// <summary>
		/// GetTemperature returns this value when no reading exists; it is absolute zero in degrees
		/// Celsius, which no real reading can reach.
		/// </summary>
		internal const double ZeroK = -273.15;

		#region Constants only for use in LifetimeCountingData

		internal const double AlmostZeroK = -273;

		#endregion Constants only for use in LifetimeCountingData

		#endregion Constants

		/// <summary>
		/// Time of connection established
		/// </summary>
		protected DateTime m_Time_ConnectionEstablished;

		/// <summary>
		/// Time in seconds of the time since the last connection.
		/// </summary>
		protected uint m_CurrentConnectionTime_s;

		#region Members

		/// <summary>
		/// Checksum of the connection data
		/// </summary>
		private uint m_ConnectionChecksum;

		/// <summary>
		/// Number of seconds that the motor was running
		/// </summary>
		private uint m_TotalMotorRunningTime_s;

		/// <summary>
		/// Number of seconds that the vacuum is running currently
		/// </summary>
		private uint m_Vacuum_CurrentTime_s;

		/// <summary>
		/// Number of seconds that the machine was busy
		/// </summary>
		private uint m_DeviceRunningTime_s;

		private uint m_TotalVacuumTime_s;

		/// <summary>
		/// Number of toolclamp operations
		/// </summary>
		private uint m_ClampCycles;

		/// <summary>
		/// Amount of tool changes per tool holder
		/// </summary>
		private List<uint> m_ToolExchangeOperationsPerHolder;

		/// <summary>
		/// Total amount of ramp adjustments
		/// </summary>
		private uint m_ToolAdjustmentsOnRamp;

		/// <summary>
		/// Total distance in x-axis of machine
		/// </summary>
		private ulong m_TotalDistanceX_um;

		/// <summary>
		/// Total distance in y-axis of machine
		/// </summary>
		private ulong m_TotalDistanceY_um;

		/// <summary>
		/// Total distance in z-axis of machine
		/// </summary>
		private ulong m_TotalDistanceZ_um;

		/// <summary>
		/// List with temperature values
		/// </summary>
		private List<TemperatureValue> m_TemperatureValues;

		#endregion Members

		#region Construction

		/// <summary>
		/// All counters start at zero and both lists start empty but not null. The connection start
		/// is DateTime.MinValue, which updateTime treats as "not connected", reporting 0 seconds.
		/// </summary>
		public LifeTimeCountingData()
		{
			m_TotalVacuumTime_s = 0;

			m_TotalMotorRunningTime_s = 0;
			m_ToolExchangeOperationsPerHolder = new List<uint>();
			m_DeviceRunningTime_s = 0;
			m_ClampCycles = 0;
			m_ToolAdjustmentsOnRamp = 0;
			m_TotalDistanceX_um = 0;
			m_TotalDistanceY_um = 0;
			m_TotalDistanceZ_um = 0;
			m_ConnectionChecksum = 0;
			m_Vacuum_CurrentTime_s = 0;
			m_TemperatureValues = new List<TemperatureValue>();
			m_Time_ConnectionEstablished = DateTime.MinValue;
			m_CurrentConnectionTime_s = 0;
		}

		#endregion Construction

		/// <summary>
		/// (recursively) Deep copies the members of a given instance of the LifeTimeCountingData object into the output instance,
		/// creating the output instance if null.
		/// </summary>
		public static void DeepCopy(LifeTimeCountingData theInput, ref LifeTimeCountingData theOutput)
		{
			// A null source also makes the output null, discarding any instance the caller passed
			// in.
			if (theInput == null)
			{
				theOutput = null;
				return;
			}
			if (theOutput == null)
			{
				// A new instance is created only when the caller passed null; otherwise the
				// caller's instance is overwritten in place, so other references to it see the
				// copied values.
				theOutput = new LifeTimeCountingData();
			}
			// Cloning all members one by one
			theOutput.m_TotalVacuumTime_s = theInput.m_TotalVacuumTime_s;
			theOutput.m_TotalMotorRunningTime_s = theInput.m_TotalMotorRunningTime_s;
			if (theInput.m_ToolExchangeOperationsPerHolder != null)
			{
				// if the output instance does not contain an entry yet, allocate an entry,
				// otherwise clear its contents
				if (theOutput.m_ToolExchangeOperationsPerHolder == null)
				{
					theOutput.m_ToolExchangeOperationsPerHolder = new List<uint>(theInput.m_ToolExchangeOperationsPerHolder.Count);
				}
				else
				{
					// Clearing and refilling the existing list keeps the same list object, so
					// anyone already holding theOutput's list sees the copied contents.
					theOutput.m_ToolExchangeOperationsPerHolder.Clear();
				}
				// now copy each entry of the list one by one
				for (int i = 0; i < theInput.m_ToolExchangeOperationsPerHolder.Count; i++)
				{
					// The entries are uint values, so copying each element is enough to keep the
					// two lists independent.
					theOutput.m_ToolExchangeOperationsPerHolder.Add(theInput.m_ToolExchangeOperationsPerHolder[i]);
				}
			}
			else
			{
				theOutput.m_ToolExchangeOperationsPerHolder = null;
			}
			if (theInput.m_TemperatureValues == null)
			{
				theOutput.m_TemperatureValues = null;
			}
			else
			{
				if (theOutput.m_TemperatureValues == null)
				{
					theOutput.m_TemperatureValues = new List<TemperatureValue>();
				}
				else
				{
					theOutput.m_TemperatureValues.Clear();
				}
				for (int i = 0; i < theInput.m_TemperatureValues.Count; i++)
				{
					// Each TemperatureValue is rebuilt from its Temperature and Value_C.
					// SetTemperature changes Value_C in place, so without this the two instances
					// would share and change each other's readings.
					theOutput.m_TemperatureValues.Add(
						new TemperatureValue(theInput.m_TemperatureValues[i].Temperature, theInput.m_TemperatureValues[i].Value_C));
				}
			}
			theOutput.m_DeviceRunningTime_s = theInput.m_DeviceRunningTime_s;
			theOutput.m_ClampCycles = theInput.m_ClampCycles;
			theOutput.m_ToolAdjustmentsOnRamp = theInput.m_ToolAdjustmentsOnRamp;
			theOutput.m_TotalDistanceX_um = theInput.m_TotalDistanceX_um;
			theOutput.m_TotalDistanceY_um = theInput.m_TotalDistanceY_um;
			theOutput.m_TotalDistanceZ_um = theInput.m_TotalDistanceZ_um;
			theOutput.m_Vacuum_CurrentTime_s = theInput.m_Vacuum_CurrentTime_s;
			// Rebuilding from Ticks copies the instant, but the new value's Kind is
			// DateTimeKind.Unspecified.
			theOutput.m_Time_ConnectionEstablished = new DateTime(theInput.m_Time_ConnectionEstablished.Ticks);
			theOutput.m_CurrentConnectionTime_s = theInput.m_CurrentConnectionTime_s;
		}

		#region Properties

		/// <summary>
		/// XmlIgnore keeps the connection start out of serialized data. After deserialization it
		/// stays MinValue from the constructor, so CurrentConnectionTime_s reads 0 until the start
		/// is set again.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public DateTime Time_ConnectionEstablished
		{
			get
			{
				return m_Time_ConnectionEstablished;
			}
			set
			{
				m_Time_ConnectionEstablished = value;
			}
		}

		private void updateTime()
		{
			// Only a connection start later than MinValue counts. Example: a start 90.5 s ago
			// gives 91, because midpoints round away from zero.
			if (m_Time_ConnectionEstablished > DateTime.MinValue)
			{
				m_CurrentConnectionTime_s = (uint)Math.Round(
					DateTime.Now.Subtract(m_Time_ConnectionEstablished).TotalSeconds, MidpointRounding.AwayFromZero);
			}
			else
			{
				m_CurrentConnectionTime_s = 0;
			}
		}

		public uint CurrentConnectionTime_s
		{
			get
			{
				// Every read overwrites the backing field, so a value stored through the setter is
				// replaced on the next read, either by the elapsed time or by 0 when no connection
				// start is set.
				updateTime();
				return m_CurrentConnectionTime_s;
			}
			set
			{
				m_CurrentConnectionTime_s = value;
			}
		}

		/// <summary>
		/// Returns the stored field without recomputing it: the value from the last read of
		/// CurrentConnectionTime_s, the last set, or the last DeepCopy.
		/// </summary>
		public uint GetCurrentConnectionTime()
		{
			return m_CurrentConnectionTime_s;
		}

		public uint ConnectionChecksum
		{
			get
			{
				return m_ConnectionChecksum;
			}
			set
			{
				m_ConnectionChecksum = value;
			}
		}

		/// <summary>
		/// ShouldSerialize&lt;Name&gt; methods follow the naming pattern XmlSerializer and the
		/// component model look for. Returning false for zero leaves the element out, and on
		/// loading the field keeps the constructor's 0.
		/// </summary>
		public bool ShouldSerializeConnectionChecksum()
		{
			return (m_ConnectionChecksum != 0);
		}

		[ReadOnly(false)]
		public uint TotalMotorRunningTime_s
		{
			get
			{
				return m_TotalMotorRunningTime_s;
			}
			set
			{
				m_TotalMotorRunningTime_s = value;
			}
		}

		public bool ShouldSerializeTotalMotorRunningTime_s()
		{
			return (m_TotalMotorRunningTime_s != 0);
		}

		[ReadOnly(false)]
		public uint Vacuum_CurrentTime_s
		{
			get
			{
				return m_Vacuum_CurrentTime_s;
			}
			set
			{
				m_Vacuum_CurrentTime_s = value;

			}
		}

		public bool ShouldSerializeVacuum_CurrentTime_s()
		{
			return (m_Vacuum_CurrentTime_s != 0);
		}

		[ReadOnly(false)]
		public uint DeviceRunningTime_s
		{
			get
			{
				return m_DeviceRunningTime_s;
			}
			set
			{
				m_DeviceRunningTime_s = value;

			}
		}

		public bool ShouldSerializeDeviceRunningTime_s()
		{
			return (m_DeviceRunningTime_s != 0);
		}

		[ReadOnly(false)]
		public uint TotalVacuumTime_s
		{
			get
			{
				return m_TotalVacuumTime_s;
			}
			set
			{
				m_TotalVacuumTime_s = value;
			}
		}

		public bool ShouldSerializeTotalVacuumTime_s()
		{
			return (m_TotalVacuumTime_s != 0);
		}

		[ReadOnly(false)]
		public uint ClampCycles
		{
			get
			{
				return m_ClampCycles;
			}
			set
			{
				m_ClampCycles = value;
			}
		}

		public bool ShouldSerializeClampCycles()
		{
			return (m_ClampCycles != 0);
		}

		/// <summary>
		/// This property is get-only, so XmlSerializer fills it by adding items to the list the
		/// getter returns, which the constructor has already created.
		/// </summary>
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("Tool Exchanges Per Holder")]
		public List<uint> ToolExchangeOperationsPerHolder
		{
			get
			{
				return m_ToolExchangeOperationsPerHolder;
			}
		}

		/// <summary>
		/// Returns true only if some holder has a non-zero count, so a list of zeros, such as the
		/// padding SetToolExchangeCounter writes, is not serialized.
		/// </summary>
		public bool ShouldSerializeToolExchangeOperationsPerHolder()
		{
			if (m_ToolExchangeOperationsPerHolder != null && m_ToolExchangeOperationsPerHolder.Count > 0)
			{
				foreach (uint val in m_ToolExchangeOperationsPerHolder)
				{
					if (val > 0)
					{
						return true;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// ToArray returns a new array on each read, so changing its elements does not change the
		/// counters.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Tool Exchanges Per Holder")]
		[System.Xml.Serialization.XmlIgnore]
		public uint[] ToolExchangeOperationsPerHolderAsArray
		{
			get
			{
				if (m_ToolExchangeOperationsPerHolder == null)
				{
					return null;
				}
				return m_ToolExchangeOperationsPerHolder.ToArray();
			}
		}
		public void IncreaseToolExchangeCounter(int theToolHolderId)
		{
			// SetToolExchangeCounter ignores ids of 0 and below, so increasing such an id has no
			// effect.
			SetToolExchangeCounter(theToolHolderId, GetToolExchangeCounter(theToolHolderId) + 1);
		}

		internal void SetToolExchangeCounter(int theToolHolderId, uint theValue)
		{
			// Holder ids start at 1; slot 0 of the list is never written here and stays 0.
			if (theToolHolderId <= 0)
			{
				return;
			}

			if (m_ToolExchangeOperationsPerHolder == null)
			{
				m_ToolExchangeOperationsPerHolder = new List<uint>();
			}

			// Pads the list with zeros until the id is a valid index. Example: for an empty list
			// and id 3, four zeros are added (indexes 0 to 3) and then index 3 is set.
			while (m_ToolExchangeOperationsPerHolder.Count <= theToolHolderId)
			{
				m_ToolExchangeOperationsPerHolder.Add(0);
			}

			m_ToolExchangeOperationsPerHolder[theToolHolderId] = theValue;
		}

		public uint GetToolExchangeCounter(int theToolHolderId)
		{
			// A holder that was never set, or whose id lies beyond the list, counts as 0, and the
			// list is not grown.
			if (m_ToolExchangeOperationsPerHolder == null || m_ToolExchangeOperationsPerHolder.Count <= theToolHolderId)
			{
				return 0;
			}

			return m_ToolExchangeOperationsPerHolder[theToolHolderId];
		}

		[ReadOnly(false)]
		public uint ToolAdjustmentsOnRamp
		{
			get
			{
				return m_ToolAdjustmentsOnRamp;
			}
			set
			{
				m_ToolAdjustmentsOnRamp = value;
			}
		}

		public bool ShouldSerializeToolAdjustmentsOnRamp()
		{
			return (m_ToolAdjustmentsOnRamp != 0);
		}

		[ReadOnly(false)]
		public ulong TotalDistanceX_um
		{
			get
			{
				return m_TotalDistanceX_um;
			}
			set
			{
				m_TotalDistanceX_um = value;
			}
		}

		public bool ShouldSerializeTotalDistanceX_um()
		{
			return (m_TotalDistanceX_um != 0);
		}

		[ReadOnly(false)]
		public ulong TotalDistanceY_um
		{
			get
			{
				return m_TotalDistanceY_um;
			}
			set
			{
				m_TotalDistanceY_um = value;
			}
		}

		public bool ShouldSerializeTotalDistanceY_um()
		{
			return (m_TotalDistanceY_um != 0);
		}

		[ReadOnly(false)]
		public ulong TotalDistanceZ_um
		{
			get
			{
				return m_TotalDistanceZ_um;
			}
			set
			{
				m_TotalDistanceZ_um = value;
			}
		}

		public bool ShouldSerializeTotalDistanceZ_um()
		{
			return (m_TotalDistanceZ_um != 0);
		}

		[DisplayName("Temperatures")]
		[ReadOnly(false)]
		[Browsable(true)]
		public List<TemperatureValue> TemperatureValues
		{
			get
			{
				return m_TemperatureValues;
			}
			set
			{
				m_TemperatureValues = value;
			}
		}

		/// <summary>
		/// The list is written only when it is non-empty; an empty or null list is left out.
		/// </summary>
		public bool ShouldSerializeTemperatureValues()
		{
			return (m_TemperatureValues != null && m_TemperatureValues.Count > 0);
		}

		[System.Xml.Serialization.XmlIgnore]
		[Browsable(false)]
		[DisplayName("Temperatures")]
		public TemperatureValue[] TemperatureValuesAsArray
		{
			get
			{
				if (m_TemperatureValues == null)
				{
					return null;
				}
				return m_TemperatureValues.ToArray();
			}
		}

		public double GetTemperature(Temperatures theTemperature)
		{
			// ZeroK means "no reading" here: it is returned for a null list, for the Unknown
			// selector, and when no entry matches.
			if (m_TemperatureValues == null || theTemperature == Temperatures.Unknown)
			{
				return ZeroK;
			}

			List<int> temperatureIndex = new List<int>();
			for (int i = 0; i < m_TemperatureValues.Count; i++)
			{
				// Null entries are skipped when collecting matches.
				if (m_TemperatureValues[i] != null && (m_TemperatureValues[i].Temperature == theTemperature))
				{
					temperatureIndex.Add(i);
				}
			}

			if (temperatureIndex.Count < 1)
			{
				return ZeroK;
			}

			// Reading also repairs the list: every duplicate after the first is removed, and the
			// first entry's value is returned.
			if (temperatureIndex.Count > 1)
			{
				// Removing from the highest index down keeps the lower stored indexes valid.
				// Example: matches at 1, 3 and 5 remove 5, then 3, keep 1, and return its Value_C.
				for (int i = temperatureIndex.Count - 1; i > 0; i--)
				{
					// remove element, since it is redundant.
					m_TemperatureValues.RemoveAt(temperatureIndex[i]);
				}
			}

			return (m_TemperatureValues[temperatureIndex[0]].Value_C);
		}

		public void SetTemperature(Temperatures theTemperature, double theValue_C)
		{
			// Unknown is never stored, which matches GetTemperature never looking it up.
			if (theTemperature == Temperatures.Unknown)
			{
				return;
			}

			if (m_TemperatureValues == null)
			{
				m_TemperatureValues = new List<TemperatureValue>();
			}

			for (int i = 0; i < m_TemperatureValues.Count; i++)
			{
				// The first entry with the same selector is updated in place, so anyone holding
				// that TemperatureValue sees the new value. A new entry is appended only when none
				// matches.
				if (m_TemperatureValues[i].Temperature == theTemperature)
				{
					m_TemperatureValues[i].Value_C = theValue_C;
					return;
				}
			}

			m_TemperatureValues.Add(new TemperatureValue(theTemperature, theValue_C));
		}

		#endregion Properties

		public override string ToString()
		{
			return "Life Time Data";
		}

		internal bool PropertiesReadOnly
		{
			set
			{
				bool readOnly = value;

				// Only public instance properties are returned, so this internal property is not
				// in the list.
				System.Reflection.PropertyInfo[] properties = this.GetType().GetProperties(System.Reflection.BindingFlags.Public |
																						   System.Reflection.BindingFlags.Instance);
				foreach (System.Reflection.PropertyInfo property in properties)
				{
					AttributeChanger.SetReadOnlyAttribute(this, property.Name, readOnly);
				}

				// The list and array forms get opposite Browsable values: passing true sets the
				// arrays to true and the lists to false, and passing false does the reverse.
				AttributeChanger.SetBrowsableAttribute(this, "TemperatureValues", !value);
				AttributeChanger.SetBrowsableAttribute(this, "TemperatureValuesAsArray", value);
				AttributeChanger.SetBrowsableAttribute(this, "ToolExchangeOperationsPerHolder", !value);
				AttributeChanger.SetBrowsableAttribute(this, "ToolExchangeOperationsPerHolderAsArray", value);
			}
		}
	}
}

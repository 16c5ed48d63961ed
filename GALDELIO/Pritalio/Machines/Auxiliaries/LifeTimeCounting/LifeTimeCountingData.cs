/*
 * Holds a machine's lifetime counters (motor and device running seconds, clamp cycles, tool
 * exchanges per holder, ramp tool adjustments, a connection checksum, stored temperatures and the
 * last depth-limiter check date) as a settings object that XmlSerializer can persist. Each scalar
 * counter has a ShouldSerialize method, so the serializer leaves zero values out of the XML and
 * they come back as the constructor's zero on load. The tool-exchange and temperature lists are
 * changed through keyed get/set helpers that grow or search the lists on demand. DeepCopy copies
 * one instance into another, reusing the target's lists where they exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;

public class LifeTimeCountingData : Settings_LifeTimeData
{
    /// <summary>
    /// DateTime.MinValue means no connection is established; updateTime then reports a connection
    /// time of 0.
    /// </summary>
    protected DateTime m_Time_ConnectionEstablished;

    /// <summary>
    /// Cached connection duration in seconds, recomputed only when the CurrentConnectionTime_s
    /// getter runs.
    /// </summary>
    protected uint m_CurrentConnectionTime_s;

    private uint m_ConnectionChecksum;

    private uint m_TotalMotorRunningTime_s;

    private uint m_DeviceRunningTime_s;

    private DateTime m_LastDepthLimiterCheck;

    private uint m_ClampCycles;

    private uint m_LastClampMaintenanceCycles;

    /// <summary>
    /// Indexed by tool holder id; SetToolExchangeCounter pads the list with zeros up to the id, so
    /// a slot for holder 0 can exist but is never written.
    /// </summary>
    private List<uint> m_ToolExchangeOperationsPerHolder;

    private uint m_ToolAdjustmentsOnRamp;

    /// <summary>
    /// SetTemperature keeps at most one entry per Temperatures value; entries added in other ways
    /// can duplicate one, and GetTemperature removes the later duplicates.
    /// </summary>
    private List<TemperatureValue> m_TemperatureValues;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LifeTimeCountingData()
    {
        m_TotalMotorRunningTime_s = 0u;
        m_ToolExchangeOperationsPerHolder = new List<uint>();
        m_DeviceRunningTime_s = 0u;
        m_ClampCycles = 0u;
        m_LastClampMaintenanceCycles = 0u;
        m_ToolAdjustmentsOnRamp = 0u;
        m_ConnectionChecksum = 0u;
        m_TemperatureValues = new List<TemperatureValue>();
        m_Time_ConnectionEstablished = DateTime.MinValue;
        m_CurrentConnectionTime_s = 0u;
        // Today gives the current date at midnight, the same value resetDateLastDepthLimiterCheck
        // writes.
        m_LastDepthLimiterCheck = DateTime.Today;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeepCopy(LifeTimeCountingData theInput, ref LifeTimeCountingData theOutput)
    {
        // A null source yields a null target rather than an empty instance.
        if (theInput == null)
        {
            theOutput = null;
            return;
        }
        if (theOutput == null)
        {
            theOutput = new LifeTimeCountingData();
        }
        // The inherited copyBaseValuesTo runs first, before this class's own fields are copied.
        theInput.copyBaseValuesTo(theOutput);
        theOutput.m_TotalMotorRunningTime_s = theInput.m_TotalMotorRunningTime_s;
        if (theInput.m_ToolExchangeOperationsPerHolder != null)
        {
            // An existing target list is cleared and refilled rather than replaced, so references
            // to it held elsewhere see the copied values.
            if (theOutput.m_ToolExchangeOperationsPerHolder != null)
            {
                theOutput.m_ToolExchangeOperationsPerHolder.Clear();
            }
            else
            {
                theOutput.m_ToolExchangeOperationsPerHolder = new List<uint>(theInput.m_ToolExchangeOperationsPerHolder.Count);
            }
            for (int e = 0; e < theInput.m_ToolExchangeOperationsPerHolder.Count; e++)
            {
                theOutput.m_ToolExchangeOperationsPerHolder.Add(theInput.m_ToolExchangeOperationsPerHolder[e]);
            }
        }
        else
        {
            theOutput.m_ToolExchangeOperationsPerHolder = null;
        }
        if (theInput.m_TemperatureValues != null)
        {
            if (theOutput.m_TemperatureValues != null)
            {
                theOutput.m_TemperatureValues.Clear();
            }
            else
            {
                theOutput.m_TemperatureValues = new List<TemperatureValue>();
            }
            for (int i = 0; i < theInput.m_TemperatureValues.Count; i++)
            {
                // Each entry is rebuilt from its Temperature and Value_C, so the copy shares no
                // TemperatureValue objects with the source and later SetTemperature calls on one
                // do not change the other.
                theOutput.m_TemperatureValues.Add(new TemperatureValue(theInput.m_TemperatureValues[i].Temperature, theInput.m_TemperatureValues[i].Value_C));
            }
        }
        else
        {
            theOutput.m_TemperatureValues = null;
        }
        theOutput.m_DeviceRunningTime_s = theInput.m_DeviceRunningTime_s;
        theOutput.m_ConnectionChecksum = theInput.m_ConnectionChecksum;
        theOutput.m_ClampCycles = theInput.m_ClampCycles;
        theOutput.m_LastClampMaintenanceCycles = theInput.m_LastClampMaintenanceCycles;
        theOutput.m_ToolAdjustmentsOnRamp = theInput.m_ToolAdjustmentsOnRamp;
        theOutput.m_Time_ConnectionEstablished = new DateTime(theInput.m_Time_ConnectionEstablished.Ticks);
        theOutput.m_CurrentConnectionTime_s = theInput.m_CurrentConnectionTime_s;
        theOutput.m_LastDepthLimiterCheck = theInput.m_LastDepthLimiterCheck;
    }

    /// <summary>
    /// Not written to XML, so after loading this stays MinValue and the connection time reads 0
    /// until it is set again.
    /// </summary>
    [XmlIgnore]
    public DateTime Time_ConnectionEstablished
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_Time_ConnectionEstablished;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_Time_ConnectionEstablished = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void updateTime()
    {
        if (m_Time_ConnectionEstablished > DateTime.MinValue)
        {
            // Elapsed seconds since the connection started, rounded half away from zero, for
            // example 90.5 s becomes 91.
            m_CurrentConnectionTime_s = (uint)Math.Round(DateTime.Now.Subtract(m_Time_ConnectionEstablished).TotalSeconds, MidpointRounding.AwayFromZero);
        }
        else
        {
            m_CurrentConnectionTime_s = 0u;
        }
    }

    public uint CurrentConnectionTime_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Each read refreshes the cached value from the current clock before returning it.
            updateTime();
            return m_CurrentConnectionTime_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_CurrentConnectionTime_s = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public uint GetCurrentConnectionTime()
    {
        // Returns the last cached value without calling updateTime, so it can lag behind the
        // CurrentConnectionTime_s getter.
        return m_CurrentConnectionTime_s;
    }

    public uint ConnectionChecksum
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_ConnectionChecksum;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_ConnectionChecksum = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeConnectionChecksum()
    {
        // XmlSerializer calls ShouldSerialize<Property> and omits the property when it returns
        // false; a zero checksum is therefore not written.
        return m_ConnectionChecksum != 0u;
    }

    [ReadOnly(false)]
    public uint TotalMotorRunningTime_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_TotalMotorRunningTime_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_TotalMotorRunningTime_s = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeTotalMotorRunningTime_s()
    {
        return m_TotalMotorRunningTime_s != 0u;
    }

    [ReadOnly(false)]
    public uint DeviceRunningTime_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_DeviceRunningTime_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_DeviceRunningTime_s = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeDeviceRunningTime_s()
    {
        return m_DeviceRunningTime_s != 0u;
    }

    [ReadOnly(false)]
    public DateTime LastDepthLimiterCheck
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_LastDepthLimiterCheck;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_LastDepthLimiterCheck = value;
        }
    }

    /// <summary>
    /// Stamps today's date at midnight, not the current time of day; LastDepthLimiterCheck has no
    /// ShouldSerialize method and is always written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void resetDateLastDepthLimiterCheck()
    {
        LastDepthLimiterCheck = DateTime.Today;
    }

    [ReadOnly(false)]
    public uint ClampCycles
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_ClampCycles;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_ClampCycles = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeClampCycles()
    {
        return m_ClampCycles != 0u;
    }

    [ReadOnly(false)]
    public uint LastClampMaintenanceCycles
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_LastClampMaintenanceCycles;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_LastClampMaintenanceCycles = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeLastClampMaintenanceCycles()
    {
        return m_LastClampMaintenanceCycles != 0u;
    }

    /// <summary>
    /// Exposed without a setter; XmlSerializer fills a get-only list by adding items to the
    /// instance the getter returns.
    /// </summary>
    [DisplayName("Tool Exchanges Per Holder")]
    [ReadOnly(false)]
    [Browsable(true)]
    public List<uint> ToolExchangeOperationsPerHolder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_ToolExchangeOperationsPerHolder;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeToolExchangeOperationsPerHolder()
    {
        // The list is written only when at least one holder has a nonzero count, so a list of all
        // zeros is left out.
        if (m_ToolExchangeOperationsPerHolder == null || m_ToolExchangeOperationsPerHolder.Count <= 0)
        {
            return false;
        }
        foreach (uint e in m_ToolExchangeOperationsPerHolder)
        {
            if (e > 0u)
            {
                return true;
            }
        }
        return false;
    }

    [Browsable(false)]
    [XmlIgnore]
    [DisplayName("Tool Exchanges Per Holder")]
    public uint[] ToolExchangeOperationsPerHolderAsArray
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // ToArray gives a new array, so changing the result does not change the stored
            // counters.
            if (m_ToolExchangeOperationsPerHolder == null)
            {
                return null;
            }
            return m_ToolExchangeOperationsPerHolder.ToArray();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void IncreaseToolExchangeCounter(int theToolHolderId)
    {
        // Reads the current count, where a missing slot counts as 0, and stores it plus one; for
        // example, holder 2 on an empty list ends up as [0, 0, 1].
        SetToolExchangeCounter(theToolHolderId, GetToolExchangeCounter(theToolHolderId) + 1u);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetToolExchangeCounter(int theToolHolderId, uint theValue)
    {
        // Ids of zero or below are ignored, so only holders numbered from 1 are counted.
        if (theToolHolderId <= 0)
        {
            return;
        }
        if (m_ToolExchangeOperationsPerHolder == null)
        {
            m_ToolExchangeOperationsPerHolder = new List<uint>();
        }
        // Appends zeros until index theToolHolderId exists; for id 3 on an empty list the count
        // grows to 4 before slot 3 is assigned.
        while (m_ToolExchangeOperationsPerHolder.Count <= theToolHolderId)
        {
            m_ToolExchangeOperationsPerHolder.Add(0u);
        }
        m_ToolExchangeOperationsPerHolder[theToolHolderId] = theValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public uint GetToolExchangeCounter(int theToolHolderId)
    {
        // Ids past the end of the list read as 0 instead of throwing, matching the zero padding
        // the setter would add.
        if (m_ToolExchangeOperationsPerHolder == null || m_ToolExchangeOperationsPerHolder.Count <= theToolHolderId)
        {
            return 0u;
        }
        return m_ToolExchangeOperationsPerHolder[theToolHolderId];
    }

    [ReadOnly(false)]
    public uint ToolAdjustmentsOnRamp
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_ToolAdjustmentsOnRamp;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_ToolAdjustmentsOnRamp = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeToolAdjustmentsOnRamp()
    {
        return m_ToolAdjustmentsOnRamp != 0u;
    }

    [ReadOnly(false)]
    [Browsable(true)]
    [DisplayName("Temperatures")]
    public List<TemperatureValue> TemperatureValues
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_TemperatureValues;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            m_TemperatureValues = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeTemperatureValues()
    {
        return m_TemperatureValues != null && m_TemperatureValues.Count > 0;
    }

    [DisplayName("Temperatures")]
    [XmlIgnore]
    [Browsable(false)]
    public TemperatureValue[] TemperatureValuesAsArray
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (m_TemperatureValues == null)
            {
                return null;
            }
            // Like the tool counter array, this is a copy of the list, but its elements are the
            // same TemperatureValue objects.
            return m_TemperatureValues.ToArray();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double GetTemperature(Temperatures theTemperature)
    {
        if (m_TemperatureValues == null)
        {
            // -273.15 is the value returned when no temperature can be found: for a null list, for
            // None, or when no entry matches.
            return -273.15;
        }
        if (theTemperature == Temperatures.None)
        {
            return -273.15;
        }
        // Collects every matching index so that duplicate entries for the same kind can be pruned.
        List<int> indices = new List<int>();
        for (int i = 0; i < m_TemperatureValues.Count; i++)
        {
            if (m_TemperatureValues[i] != null && m_TemperatureValues[i].Temperature == theTemperature)
            {
                indices.Add(i);
            }
        }
        if (indices.Count < 1)
        {
            return -273.15;
        }
        if (indices.Count > 1)
        {
            // Removes from the highest index down so the lower indices still to be removed keep
            // pointing at the right entries; for matches at 1, 4 and 6 it removes 6 then 4 and
            // returns the value at 1.
            for (int j = indices.Count - 1; j > 0; j--)
            {
                m_TemperatureValues.RemoveAt(indices[j]);
            }
        }
        return m_TemperatureValues[indices[0]].Value_C;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTemperature(Temperatures theTemperature, double theValue_C)
    {
        // None is never stored, which fits GetTemperature always reporting -273.15 for it.
        if (theTemperature == Temperatures.None)
        {
            return;
        }
        if (m_TemperatureValues == null)
        {
            m_TemperatureValues = new List<TemperatureValue>();
        }
        for (int e = 0; e < m_TemperatureValues.Count; e++)
        {
            // Updates the first matching entry in place, so an existing entry object keeps its
            // identity.
            if (m_TemperatureValues[e].Temperature == theTemperature)
            {
                m_TemperatureValues[e].Value_C = theValue_C;
                return;
            }
        }
        // Only reached when no entry of this kind exists, which keeps one entry per kind for
        // values set through this method.
        m_TemperatureValues.Add(new TemperatureValue(theTemperature, theValue_C));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        return "";
    }

    internal bool PropertiesReadOnly
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            bool readOnly = value;
            // Reflection picks up every public instance property, including inherited ones, and
            // passes each property's name to AttributeChanger.SetReadOnlyAttribute with the new
            // flag.
            PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo property in properties)
            {
                AttributeChanger.SetReadOnlyAttribute(this, property.Name, readOnly);
            }
            AttributeChanger.SetBrowsableAttribute(this, "", !value);
            AttributeChanger.SetBrowsableAttribute(this, "", value);
            AttributeChanger.SetBrowsableAttribute(this, "", !value);
            AttributeChanger.SetBrowsableAttribute(this, "", value);
        }
    }
}

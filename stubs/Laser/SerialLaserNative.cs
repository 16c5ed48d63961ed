// Stand-in for the native drivers of the lasers on serial ports that 045 GALDELIOLaserBase,
// GALDELIOLaserSLDP10, GALDELIOLaserInnolight and PelnoVel hold by raw pointer: the common LaserIO
// functions and the CLaserSLDP10, CLaserInnolightEOS and CLaserSPI objects. It opens no port: it
// answers as an idle laser source on its port would. It connects once it has a port, keeps what is
// set (enable, gate, shutter, pointer, standby, sleep, power, current, frequency, ...) and reads it
// back; its power meters read the set power only while the laser is enabled with its gate open.
// Values it has no data for (ratings, temperatures, modes never set) are not available.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Values of a laser that the native driver sets and reads; the index tells apart the values of
/// one kind that the caller names by type (temperatures, operating modes). The set points come
/// first, up to PowerAmpActiveCurrent; the values after it the source only reports.
/// </summary>
public enum LaserIOValue
{
    Enable, Gate, Shutter, Pointer, Standby, Sleep, PulseMode,
    Power, Current, Frequency, FirstPulseLevel, FirstPulseRamp, FirstPulseSuppression,
    Temperature, OperatingMode, OperatingModeID,
    PumpDutyFactor, PulseBurstLength, PulseWaveform, PowerAmpSimmerCurrent, PowerAmpActiveCurrent,
    MinPower, MaxPower, MinCurrent, MaxCurrent, MinFrequency, MaxFrequency,
    LaserType, LaserSubType, MeasuredPowerInt, MeasuredPowerExt
}

/// <summary>
/// The laser source behind one native driver object, found by the object's address.
/// </summary>
internal class SerialLaserDevice
{
    private const int FUNCTION_NOT_AVAILABLE = -1;
    private const int SERIAL_DEVICE_NOT_CONNECTED = 8010;
    private static readonly Dictionary<IntPtr, SerialLaserDevice> s_Devices = new Dictionary<IntPtr, SerialLaserDevice>();

    private int m_nComport;
    private bool m_bConnected;
    private readonly Dictionary<long, double> m_Values = new Dictionary<long, double>();
    private readonly StringBuilder m_Console = new StringBuilder();

    private static long Key(LaserIOValue eValue, int nIndex)
    {
        return ((long)eValue << 32) | (uint)nIndex;
    }

    // A new driver object: an idle source, off, with all set points at zero.
    internal static IntPtr Create(params double[] aTypeAndSubType)
    {
        IntPtr p = Marshal.AllocHGlobal(IntPtr.Size);
        SerialLaserDevice aDevice = new SerialLaserDevice();
        for (LaserIOValue e = LaserIOValue.Enable; e <= LaserIOValue.PowerAmpActiveCurrent; e++)
        {
            if (e != LaserIOValue.Temperature && e != LaserIOValue.OperatingMode && e != LaserIOValue.OperatingModeID)
                aDevice.m_Values[Key(e, 0)] = 0.0;
        }
        if (aTypeAndSubType.Length == 2)
        {
            aDevice.m_Values[Key(LaserIOValue.LaserType, 0)] = aTypeAndSubType[0];
            aDevice.m_Values[Key(LaserIOValue.LaserSubType, 0)] = aTypeAndSubType[1];
        }
        lock (s_Devices)
            s_Devices.Add(p, aDevice);
        return p;
    }

    internal static void Delete(IntPtr p)
    {
        lock (s_Devices)
            s_Devices.Remove(p);
        Marshal.FreeHGlobal(p);
    }

    internal static SerialLaserDevice Of(IntPtr p)
    {
        SerialLaserDevice aDevice;
        lock (s_Devices)
            return s_Devices.TryGetValue(p, out aDevice) ? aDevice : null;
    }

    internal static int SetCommSettings(IntPtr p, int nComport)
    {
        SerialLaserDevice aDevice = Of(p);
        if (aDevice == null)
            return SERIAL_DEVICE_NOT_CONNECTED;
        lock (aDevice)
            aDevice.m_nComport = nComport;
        return 0;
    }

    // The port opens when one is set.
    internal static int Connect(IntPtr p, bool bConnect)
    {
        SerialLaserDevice aDevice = Of(p);
        if (aDevice == null)
            return SERIAL_DEVICE_NOT_CONNECTED;
        lock (aDevice)
        {
            aDevice.m_bConnected = bConnect && aDevice.m_nComport > 0;
            return (bConnect && !aDevice.m_bConnected) ? SERIAL_DEVICE_NOT_CONNECTED : 0;
        }
    }

    internal static bool IsConnected(IntPtr p)
    {
        SerialLaserDevice aDevice = Of(p);
        return aDevice != null && aDevice.m_bConnected;
    }

    // Ready to emit: connected, neither in standby nor asleep.
    internal static bool IsReady(IntPtr p)
    {
        SerialLaserDevice aDevice = Of(p);
        if (aDevice == null)
            return false;
        lock (aDevice)
            return aDevice.m_bConnected && aDevice.m_Values[Key(LaserIOValue.Standby, 0)] == 0 && aDevice.m_Values[Key(LaserIOValue.Sleep, 0)] == 0;
    }

    internal static int Get(IntPtr p, LaserIOValue eValue, int nIndex, out double fValue)
    {
        fValue = 0.0;
        SerialLaserDevice aDevice = Of(p);
        if (aDevice == null || !aDevice.m_bConnected)
            return SERIAL_DEVICE_NOT_CONNECTED;
        lock (aDevice)
        {
            if (eValue == LaserIOValue.MeasuredPowerInt || eValue == LaserIOValue.MeasuredPowerExt)
            {
                bool bEmitting = aDevice.m_Values[Key(LaserIOValue.Enable, 0)] != 0 && aDevice.m_Values[Key(LaserIOValue.Gate, 0)] != 0;
                fValue = bEmitting ? aDevice.m_Values[Key(LaserIOValue.Power, 0)] : 0.0;
                return 0;
            }
            return aDevice.m_Values.TryGetValue(Key(eValue, nIndex), out fValue) ? 0 : FUNCTION_NOT_AVAILABLE;
        }
    }

    // Only set points can be set; the console notes each command the source takes.
    internal static int Set(IntPtr p, LaserIOValue eValue, int nIndex, double fValue)
    {
        SerialLaserDevice aDevice = Of(p);
        if (aDevice == null || !aDevice.m_bConnected)
            return SERIAL_DEVICE_NOT_CONNECTED;
        if (eValue > LaserIOValue.PowerAmpActiveCurrent)
            return FUNCTION_NOT_AVAILABLE;
        lock (aDevice)
        {
            aDevice.m_Values[Key(eValue, nIndex)] = fValue;
            aDevice.m_Console.AppendFormat("{0} {1}\r\n", eValue, fValue);
        }
        return 0;
    }

    // The console text written since the last read.
    internal static string ReadConsole(IntPtr p)
    {
        SerialLaserDevice aDevice = Of(p);
        if (aDevice == null)
            return string.Empty;
        lock (aDevice)
        {
            string strText = aDevice.m_Console.ToString();
            aDevice.m_Console.Clear();
            return strText;
        }
    }
}

public unsafe struct CLaserSLDP10
{
    public static CLaserSLDP10* Create()
    {
        // GALDELIO_SLDP10; the stand-in knows no model, so no subtype.
        return (CLaserSLDP10*)SerialLaserDevice.Create(5, 0);
    }

    public static void Delete(CLaserSLDP10* p)
    {
        SerialLaserDevice.Delete((IntPtr)p);
    }

    public static int SetLaserPointerState(CLaserSLDP10* p, bool bOn, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.Pointer, 0, bOn ? 1 : 0);
    }

    public static int SetSleepState(CLaserSLDP10* p, bool bOn, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.Sleep, 0, bOn ? 1 : 0);
    }

    public static int SetStandbyState(CLaserSLDP10* p, bool bOn, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.Standby, 0, bOn ? 1 : 0);
    }

    // No operation (warm-up, calibration) ever runs on the idle source.
    public static int SkipCurrentOperation(CLaserSLDP10* p)
    {
        return Module1.LaserIOSkipCurrentOperation((LaserIO*)p);
    }

    public static string GetConsoleText(CLaserSLDP10* p)
    {
        return SerialLaserDevice.ReadConsole((IntPtr)p);
    }
}

public unsafe struct CLaserInnolightEOS
{
    public static CLaserInnolightEOS* Create()
    {
        return (CLaserInnolightEOS*)SerialLaserDevice.Create();
    }

    public static void Delete(CLaserInnolightEOS* p)
    {
        SerialLaserDevice.Delete((IntPtr)p);
    }
}

public unsafe struct CLaserSPI
{
    public static CLaserSPI* Create()
    {
        return (CLaserSPI*)SerialLaserDevice.Create();
    }

    public static void Delete(CLaserSPI* p)
    {
        SerialLaserDevice.Delete((IntPtr)p);
    }
}

unsafe partial class Module1
{
    // The port settings the driver opens its port with.
    public static int LaserIOSetCommSettings(LaserIO* p, int nComport)
    {
        return SerialLaserDevice.SetCommSettings((IntPtr)p, nComport);
    }

    // Opens or closes the laser's port (the beam driver connects its laser).
    public static int LaserIOConnect(LaserIO* p, bool bConnect)
    {
        return SerialLaserDevice.Connect((IntPtr)p, bConnect);
    }

    public static bool LaserIOIsConnected(LaserIO* p)
    {
        return SerialLaserDevice.IsConnected((IntPtr)p);
    }

    public static bool LaserIOIsReady(LaserIO* p)
    {
        return SerialLaserDevice.IsReady((IntPtr)p);
    }

    public static int LaserIOGetValue(LaserIO* p, LaserIOValue eValue, int nIndex, out double fValue)
    {
        return SerialLaserDevice.Get((IntPtr)p, eValue, nIndex, out fValue);
    }

    public static int LaserIOSetValue(LaserIO* p, LaserIOValue eValue, int nIndex, double fValue, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, eValue, nIndex, fValue);
    }

    public static int LaserIOSkipCurrentOperation(LaserIO* p)
    {
        return SerialLaserDevice.IsConnected((IntPtr)p) ? 0 : 8010;
    }

    public static int SetPumpDutyFactor(CLaserSPI* p, int l, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.PumpDutyFactor, 0, l);
    }

    public static int SetPulseBurstLength(CLaserSPI* p, int l, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.PulseBurstLength, 0, l);
    }

    public static int SetPulseWaveForm(CLaserSPI* p, int l, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.PulseWaveform, 0, l);
    }

    public static int SetPowerAmpSimmerCurrentSetPoint(CLaserSPI* p, int l, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.PowerAmpSimmerCurrent, 0, l);
    }

    public static int SetPowerAmpActiveStateCurrentSetPoint(CLaserSPI* p, int l, int nVerifyState)
    {
        return SerialLaserDevice.Set((IntPtr)p, LaserIOValue.PowerAmpActiveCurrent, 0, l);
    }
}

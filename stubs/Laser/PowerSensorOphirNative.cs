// Stand-in for the native driver of the Ophir power meter on its serial port that 045
// GALDELIOPowerSensorOphir holds by raw pointer (PowerSensorIO, PowerSensorOphir and their
// functions). It opens no port: it answers as a connected idle meter would. It connects once it has
// a port; no beam reaches its head, so it reads 0 W.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public struct PowerSensorIO
{
}

public struct PowerSensorOphir
{
}

public static unsafe class PowerSensorOphirNative
{
    private const int SERIAL_DEVICE_NOT_CONNECTED = 8010;

    private class Meter
    {
        internal int m_nSerialPort;
        internal bool m_bConnected;
    }

    private static readonly Dictionary<IntPtr, Meter> s_Meters = new Dictionary<IntPtr, Meter>();

    private static Meter Of(PowerSensorOphir* p)
    {
        Meter aMeter;
        lock (s_Meters)
            return s_Meters.TryGetValue((IntPtr)p, out aMeter) ? aMeter : null;
    }

    public static PowerSensorOphir* Create()
    {
        IntPtr p = Marshal.AllocHGlobal(IntPtr.Size);
        lock (s_Meters)
            s_Meters.Add(p, new Meter());
        return (PowerSensorOphir*)p;
    }

    public static void Delete(PowerSensorOphir* p)
    {
        lock (s_Meters)
            s_Meters.Remove((IntPtr)p);
        Marshal.FreeHGlobal((IntPtr)p);
    }

    public static int GetSerialPort(PowerSensorOphir* p)
    {
        return Of(p).m_nSerialPort;
    }

    public static void SetSerialPort(PowerSensorOphir* p, int iSerPort)
    {
        Of(p).m_nSerialPort = iSerPort;
    }

    // The port opens when one is set.
    public static int Connect(PowerSensorOphir* p, bool bConnect)
    {
        Meter aMeter = Of(p);
        aMeter.m_bConnected = bConnect && aMeter.m_nSerialPort > 0;
        return (bConnect && !aMeter.m_bConnected) ? SERIAL_DEVICE_NOT_CONNECTED : 0;
    }

    public static bool IsConnected(PowerSensorOphir* p)
    {
        return Of(p).m_bConnected;
    }

    public static int GetPower(PowerSensorOphir* p, out double fPower_W)
    {
        fPower_W = 0.0;
        return IsConnected(p) ? 0 : SERIAL_DEVICE_NOT_CONNECTED;
    }

    // Zeroing the head and resetting the meter need the meter on its port.
    public static int ZeroHead(PowerSensorOphir* p)
    {
        return IsConnected(p) ? 0 : SERIAL_DEVICE_NOT_CONNECTED;
    }

    public static int Reset(PowerSensorOphir* p)
    {
        return IsConnected(p) ? 0 : SERIAL_DEVICE_NOT_CONNECTED;
    }

    // The head fitted to the meter; the stand-in knows none.
    public static int GetHeadInformation(PowerSensorOphir* p)
    {
        return 0;
    }
}

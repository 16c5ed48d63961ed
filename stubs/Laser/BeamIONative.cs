// Stand-in for the native beam driver (BeamIO) that 045 GALDELIOBeamBase holds by raw pointer and
// its concrete beams (GALDELIOBeamInLaser, GALDELIOBeamInLaserWithShutter, GALDELIOBeamSplitter14)
// go through: the beam answers as a connected, idle device. It connects and disconnects the laser
// driver it is made with, keeps its connection, the laser enable, the power control input and the
// shutter it is given and reads them back; it has no firmware version to report.
using System.Runtime.InteropServices;

public unsafe struct BeamIO
{
    private LaserIO* pLaser;
    private bool bConnected;
    private bool bEnabled;
    private bool bShutterOpen;
    private double fPowerControlInput;

    public static BeamIO* Create(LaserIO* pLaser)
    {
        BeamIO* p = (BeamIO*)Marshal.AllocHGlobal(sizeof(BeamIO));
        *p = new BeamIO();
        p->pLaser = pLaser;
        return p;
    }

    public static void Delete(BeamIO* p)
    {
        Marshal.FreeHGlobal((System.IntPtr)p);
    }

    public static int Connect(BeamIO* p, bool bConnect)
    {
        int nRes = (null == p->pLaser) ? 0 : Module1.LaserIOConnect(p->pLaser, bConnect);
        p->bConnected = bConnect && 0 == nRes;
        return nRes;
    }

    public static bool IsConnected(BeamIO* p)
    {
        return p->bConnected;
    }

    public static int GetPowerControlInput(BeamIO* p, out double fPCIVal)
    {
        fPCIVal = p->fPowerControlInput;
        return 0;
    }

    public static int SetPowerControlInput(BeamIO* p, double fPCIVal)
    {
        p->fPowerControlInput = fPCIVal;
        return 0;
    }

    public static int IsLaserEnabled(BeamIO* p, out bool bEnabled)
    {
        bEnabled = p->bEnabled;
        return 0;
    }

    public static int EnableLaser(BeamIO* p, bool bEnable)
    {
        p->bEnabled = bEnable;
        return 0;
    }

    public static int GetShutter(BeamIO* p, ref bool bOpen)
    {
        bOpen = p->bShutterOpen;
        return 0;
    }

    public static int SetShutter(BeamIO* p, bool bOpen)
    {
        p->bShutterOpen = bOpen;
        return 0;
    }

    // -1: FUNCTION_NOT_AVAILABLE.
    public static int GetVersion(BeamIO* p, int nSubVersion, ref string strVersion)
    {
        return -1;
    }
}

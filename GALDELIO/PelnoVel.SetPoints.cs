using System;

internal partial class PelnoVel
{
    unsafe protected override void CreateInstance()
    {
        Lock();
        if (my_pLaserSPI == null)
        {
            my_pLaserSPI = CLaserSPI.Create();
            m_pNativeImpl = (LaserIO*)my_pLaserSPI;
        }
        Unlock();
    }

    unsafe private void DisposeIt()
    {
        Lock();
        if (my_pLaserSPI != null)
        {
            CLaserSPI.Delete(my_pLaserSPI);
            my_pLaserSPI = null;
            m_pNativeImpl = null;
        }
        Unlock();
    }

    // The set points are whole numbers; each getter reads one into l and returns the result code.
    private Int32 GetSetPoint(LaserIOValue eValue, ref Int32 l, String strFunction)
    {
        double fValue;
        Int32 WRes1 = (Int32)GetValue(eValue, 0, out fValue, strFunction);
        l = (Int32)fValue;
        return WRes1;
    }

    virtual public Int32 GetPumpDutyFactor(ref Int32 l) { return GetSetPoint(LaserIOValue.PumpDutyFactor, ref l, "GetPumpDutyFactor"); }
    virtual public Int32 GetPowerAmpSimmerCurrentSetPoint(ref Int32 l) { return GetSetPoint(LaserIOValue.PowerAmpSimmerCurrent, ref l, "GetPowerAmpSimmerCurrentSetPoint"); }
    virtual public Int32 GetPowerAmpActiveStateCurrentSetPoint(ref Int32 l) { return GetSetPoint(LaserIOValue.PowerAmpActiveCurrent, ref l, "GetPowerAmpActiveStateCurrentSetPoint"); }
    virtual public Int32 GetPulsBurstLength(ref Int32 l) { return GetSetPoint(LaserIOValue.PulseBurstLength, ref l, "GetPulsBurstLength"); }
    virtual public Int32 GetPulseWaveform(ref Int32 pl) { return GetSetPoint(LaserIOValue.PulseWaveform, ref pl, "GetPulseWaveform"); }
}

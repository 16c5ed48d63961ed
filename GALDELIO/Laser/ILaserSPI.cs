/*
 * Gets and sets integer pump and power-amplifier parameters: pump duty factor, simmer and
 * active-state current set points, pulse burst length and pulse waveform. Each getter fills a ref
 * Int32 and each setter takes the new value plus a verify mode. Every method returns an Int32
 * status.
 */
namespace Laser
{
    using System;

    public interface ILaserSPI
    {
        Int32 GetPumpDutyFactor(ref Int32 l);
        
        Int32 SetPumpDutyFactor(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        
        Int32 GetPowerAmpSimmerCurrentSetPoint(ref Int32 l);
        
        Int32 SetPowerAmpSimmerCurrentSetPoint(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        
        Int32 GetPowerAmpActiveStateCurrentSetPoint(ref Int32 l);
        
        Int32 SetPowerAmpActiveStateCurrentSetPoint(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        
        Int32 GetPulsBurstLength(ref Int32 l);
        
        Int32 SetPulsBurstLength(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        
        Int32 GetPulseWaveform(ref Int32 pl);
        
        Int32 SetPulseWaveform(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        
    }
}

/*
 * Sends laser pulse and power-amplifier settings through native Module1 calls that take the
 * my_pLaserSPI pointer. Each setter follows the same steps: Lock, one Module1 call with the value
 * and the verify state cast to int, Unlock. A nonzero result code then raises EvErrorCode with a
 * formatted message and is also returned. Dispose routes both paths through local cleanup before
 * calling the base class.
 */
using System;
using GALDELIO.Core;
using GALDELIO.Core.ClientUI;


internal partial class PelnoVel : GALDELIOLaserBaseSerialComm, GALDELIO.Core.Client.IContracts.ILaserPulseForm, Laser.ILaserSPI
{
	
	/// <summary>
	/// This native pointer is passed as-is to every Module1 setter call.
	/// </summary>
	unsafe private CLaserSPI* my_pLaserSPI;

    private void DisposeDelete()
    {
        DisposeIt();
    }

    /// <summary>
    /// The label names the second power parameter and its unit, percent.
    /// </summary>
    public override String PowerParam2Name
    {
        get
        {
            return  "PowerAmpCurrent [%]";
        }
    }

    /// <summary>
    /// Lock and Unlock bracket only the native call, so error reporting runs after the lock is
    /// released.
    /// </summary>
    virtual public unsafe int SetPumpDutyFactor(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState)
    {
        Lock();
        int WRes1 = Module1.SetPumpDutyFactor(my_pLaserSPI, l, (int)theVerifyState);
        Unlock();
        // Zero means success. Any other code is returned to the caller and also raised with a
        // message such as "PelnoVel::SetPumpDutyFactor (50) failed".
        if (WRes1 != 0)
        {
            raise_EvErrorCode(String.Format("PelnoVel::SetPumpDutyFactor ({0}) failed" , l), WRes1);
        }
        return WRes1;
    }

	virtual public unsafe int SetPulsBurstLength(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState)
    {
        Lock();
        int WRes1 = Module1.SetPulseBurstLength(my_pLaserSPI, l, (int)theVerifyState);
        Unlock();
        if (WRes1 != 0)
        {
            // The message reads "SetPulseBurstLength", while the method is named
            // SetPulsBurstLength.
            raise_EvErrorCode(String.Format("PelnoVel::SetPulseBurstLength ({0}) failed", l), WRes1);
        }
        return WRes1;
    }

	virtual public unsafe int SetPulseWaveform(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState)
    {
        Lock();
        int WRes1 = Module1.SetPulseWaveForm(my_pLaserSPI, l, (int)theVerifyState);
        Unlock();
        if (WRes1 != 0)
        {
            // For example, a failed call with l = 3 raises "PelnoVel::SetPulsWaveForm (3) failed"
            // along with the returned code.
            raise_EvErrorCode(String.Format("PelnoVel::SetPulsWaveForm ({0}) failed", l), WRes1);
        }
        return WRes1;
    }

	virtual public unsafe int SetPowerAmpSimmerCurrentSetPoint(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState)
    {
        Lock();
        int WRes1 = Module1.SetPowerAmpSimmerCurrentSetPoint(my_pLaserSPI, l, (int)theVerifyState);
        Unlock();
        if (WRes1 != 0)
        {
            raise_EvErrorCode(String.Format("PelnoVel::SetPowerAmpSimmerCurrentSetPoint ({0}) failed", l), WRes1);
        }
        return WRes1;
    }

	virtual public unsafe int SetPowerAmpActiveStateCurrentSetPoint(Int32 l, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState)
    {
        Lock();
        int WRes1 = Module1.SetPowerAmpActiveStateCurrentSetPoint(my_pLaserSPI, l, (int)theVerifyState);
        Unlock();
        if (WRes1 != 0)
        {
            raise_EvErrorCode(String.Format("PelnoVel::SetPowerAmpActiveStateCurrentSetPoint ({0}) failed", l), WRes1);
        }
        return WRes1;
    }

    /// <summary>
    /// When disposing, cleanup goes through DisposeDelete, which calls DisposeIt. From the
    /// finalizer, DisposeIt is called directly. Either way, base.Dispose runs with the same flag.
    /// </summary>
    unsafe override protected void Dispose(System.Boolean bDisposing)
    {
        if (bDisposing)
        {
            try
            {
				DisposeDelete();
			}
            finally
            {
				base.Dispose(true);
			}
		}
        else
        {
            try
            {
				DisposeIt();
			}
			finally
            {
				base.Dispose(false);
			}
		}
    }
}

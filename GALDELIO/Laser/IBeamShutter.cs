/*
 * Reads and sets a beam shutter's open state; each call returns an Int32 status, and setting takes
 * a verify mode.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;
    using Laser;

    public interface IBeamShutter
    {
        Int32 GetShutter(ref bool bOpen);

        Int32 SetShutter([MarshalAs(UnmanagedType.U1)] bool bOpen, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
    }
}

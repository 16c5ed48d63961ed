/*
 * Adds console text retrieval, skipping of the current operation, and standby and sleep state
 * control to a laser; getters fill a ref flag and setters take a verify mode.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;


    public interface ILaserSLDP10
    {
        string GetConsoleText();
        
        Int32 SkipCurrentOperation();

        Int32 GetStandbyState(ref bool bOn);

        Int32 SetStandbyState([MarshalAs(UnmanagedType.U1)] bool bOn, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        
        Int32 GetSleepState(ref bool bOn);
        
        Int32 SetSleepState([MarshalAs(UnmanagedType.U1)] bool bOn, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
    }
}

/*
 * Declares gate and shutter enable control, plus a way to register a command delegate and a bool
 * getter for each. The CallbacksRegistered properties report whether each pair has been supplied.
 * Enable and query methods stay separate, so a getter can be registered and read without issuing a
 * command.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;

    using GALDELIO.Core.Device;

    public interface ILaserSecurityExt
    {
        Int32 EnableGate([MarshalAs(UnmanagedType.U1)] bool bEnable);
        
        Int32 EnableShutter([MarshalAs(UnmanagedType.U1)] bool bEnable);

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsGateEnabled();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsShutterEnabled();

        /// <summary>
        /// The command delegate comes first and the bool getter second; SetShutterEnableCallbacks
        /// uses the same order.
        /// </summary>
        void SetGateEnableCallbacks(DeviceDelegates.ExecCmdDelegate pCallbackForSet, DeviceDelegates.GetValueDelegate<bool> pCallbackForGet);

        void SetShutterEnableCallbacks(DeviceDelegates.ExecCmdDelegate pCallbackForSet, DeviceDelegates.GetValueDelegate<bool> pCallbackForGet);

        bool ShutterCallbacksRegistered { [return: MarshalAs(UnmanagedType.U1)] get; }
        
        bool GateCallbacksRegistered { [return: MarshalAs(UnmanagedType.U1)] get; }
    }
}

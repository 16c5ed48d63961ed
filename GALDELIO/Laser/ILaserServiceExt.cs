/*
 * Service functions for focus offset, scanner position and the laser pointer, each paired with a
 * method that registers a getter and a setter delegate. A property reports whether those callbacks
 * are registered. GetFocusOffset returns its value directly, while the scanner position comes back
 * through two ref doubles alongside an Int32 status.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;

    using GALDELIO.Core.Device;

    public interface ILaserServiceExt
    {
        double GetFocusOffset();
        
        Int32 SetFocusOffset(double fPos);
        
        Int32 GetScannerPos(ref double fPosX, ref double fPosY);
        
        Int32 SetScannerPos(double fPosX, double fPosY);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsLaserPointerOn();
        
        Int32 SwitchLaserPointer([MarshalAs(UnmanagedType.U1)] bool bOn);
        
        /// <summary>
        /// The getter comes first here, unlike the security extension's callback setters, which
        /// take the command delegate first.
        /// </summary>
        void SetFocusOffsetCallbacks(DeviceDelegates.GetValueDelegate<double> pCallbackForGet, DeviceDelegates.SetValueDelegate<double> pCallbackForSet);

        void SetScannerPosCallbacks(DeviceDelegates.GetPointDelegate<double> pCallbackForGet, DeviceDelegates.SetPointDelegate<double> pCallbackForSet);

        void SetLaserPointerCallbacks(DeviceDelegates.GetValueDelegate<bool> pCallbackForGet, DeviceDelegates.SetValueDelegate<bool> pCallbackForSet);

        bool FocusOffetCallbacksRegistered { [return: MarshalAs(UnmanagedType.U1)] get; }
        
        bool ScannerPosCallbacksRegistered { [return: MarshalAs(UnmanagedType.U1)] get; }
        
        bool LaserPointerCallbacksRegistered { [return: MarshalAs(UnmanagedType.U1)] get; }
    }
}

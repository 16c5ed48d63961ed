/*
 * A power sensor that accepts a PowerRequest callback, which returns an Int32 status and yields
 * power through an out double. It also takes get and set delegates for an Enabled flag and reports
 * whether the request callback is registered.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;

    using Laser;

    public interface IPowerSensorExternal : IPowerSensorIO
    {
        void SetPowerRequestCallback(PowerRequest pCallback);

        bool PowerRequestCallbackRegistered { [return: MarshalAs(UnmanagedType.U1)] get; }

        void SetEnableCallbacks(DeviceDelegates.GetValueDelegate<bool> pGetCallback, DeviceDelegates.SetValueDelegate<bool> pSetCallback);

        bool Enabled 
        { 
            [return: MarshalAs(UnmanagedType.U1)] get;

            [param: MarshalAs(UnmanagedType.U1)] set;
        }

        #region delegate definitions

	    public delegate Int32 PowerRequest(out double pdPower_W);

        #endregion

    }

}

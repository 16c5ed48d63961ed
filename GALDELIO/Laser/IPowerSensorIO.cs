/*
 * Core power sensor plugin contract: connect, disconnect, read power through an out double with an
 * Int32 status, zero the head, and set a stabilize time. Extra interfaces are looked up by type,
 * and a native implementation pointer is also exposed.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;
    
    using Infrastructure;
    
    public interface IPowerSensorIO : IPlugin, INotifierBase<Double>
    {
        #region Function
        Int32 Connect();
        
        Int32 Disconnect();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsConnected();
        
        object GetInterface(Type type);
        
        IntPtr GetNativeImpl();
        
        Int32 GetPower( out double pdPower_W );

        UInt32 StabilizeTime { get; set; }
		
        Int32 ZeroHead();
        #endregion
    }
}

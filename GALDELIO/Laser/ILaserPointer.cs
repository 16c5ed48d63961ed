/*
 * Reads and switches a laser pointer on or off; both calls return an Int32 status.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;
       
    using Laser;

    public interface ILaserPointer
    {
        Int32 GetLaserPointerState(ref bool bOn);

        Int32 SetLaserPointerState([MarshalAs(UnmanagedType.U1)] bool bOn);
    }
}

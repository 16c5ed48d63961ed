using System;
using System.Runtime.InteropServices;

public partial class CurveHandle
{
    /// <summary>
    /// Initializes a new instance with an empty native curve handle of its own.
    /// </summary>
    public unsafe CurveHandle()
    {
        myHandle = (Handle_PhGeom_Curve*)Marshal.AllocHGlobal(IntPtr.Size);
        *(IntPtr*)myHandle = IntPtr.Zero;
    }

    /// <summary>
    /// Makes the handle refer to the curve another handle refers to.
    /// </summary>
    private static unsafe void assignCurve(Handle_PhGeom_Curve* theHandle, Handle_PhGeom_Curve* theSource)
    {
        NativeHandles.Assign(theHandle, theSource);
    }

    /// <summary>
    /// Gives up the handle's reference and frees the handle.
    /// </summary>
    private static unsafe void decRefCount(Handle_PhGeom_Curve* theHandle)
    {
        NativeHandles.Delete(theHandle, 1u);
        Marshal.FreeHGlobal((IntPtr)theHandle);
    }
}

// Stands in for the native view functions that the 2D view port of part 027 calls through its
// occ helper, on the view handle it holds as a pointer value.
namespace GALDELIO.Core.UI.View3D
{
    using System;

    internal static unsafe class occ
    {
        internal static uint IsNull(IntPtr theHandle)
        {
            return theHandle == IntPtr.Zero || *(IntPtr*)theHandle == IntPtr.Zero ? 1u : 0u;
        }

        internal static IntPtr GetView(IntPtr theHandle)
        {
            return theHandle == IntPtr.Zero ? IntPtr.Zero : *(IntPtr*)theHandle;
        }

        internal static uint SetImmediateUpdate(IntPtr theView, uint theFlag)
        {
            return 0u;
        }

        internal static void SetProjection(IntPtr theView, double theX, double theY, double theZ)
        {
        }

        internal static void SetProjection(IntPtr theView, V3d_TypeOfOrientation theOrientation)
        {
        }

        internal static void SetUp(IntPtr theView, double theX, double theY, double theZ)
        {
        }
    }
}

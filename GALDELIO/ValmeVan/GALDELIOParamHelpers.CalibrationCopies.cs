/*
 * Copies managed calibration structures into native memory supplied by the caller. Each method
 * marshals the boxed struct into a temporary unmanaged buffer sized by Marshal.SizeOf of its
 * runtime type, passes that buffer and the native pointer to Module1.memcpy, then frees the
 * buffer; the three differ only in the native pointer type.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Infrastructure;
namespace ValmeVan
{
    #region Helpers
    internal partial class GALDELIOParamHelpers
    {
        /// <summary>
        /// The destination must hold at least nSize bytes; the match with nSizeOfNative is only
        /// asserted, and Debug.Assert checks it only in debug builds.
        /// </summary>
        public unsafe static void CopyToNativeCalibParams(ValueType pStruct, BAIMPL_CalibParams* pNative, int nSizeOfNative)
        {
            int nSize = Marshal.SizeOf(pStruct.GetType());
            System.Diagnostics.Debug.Assert(nSize == nSizeOfNative);
            IntPtr pBuffer = Marshal.AllocHGlobal(nSize);
            // fDeleteOld is false because the newly allocated buffer holds no earlier structure
            // whose fields would need freeing.
            Marshal.StructureToPtr(pStruct, pBuffer, false);
            Module1.memcpy(pNative, pBuffer.ToPointer(), (uint)nSize);
            Marshal.FreeHGlobal(pBuffer);
        }
        public unsafe static void CopyToNativeInputData(ValueType pStruct, BACalibInputData* 
            pNative, int nSizeOfNative)
        {
            int nSize = Marshal.SizeOf(pStruct.GetType());
            System.Diagnostics.Debug.Assert(nSize == nSizeOfNative);
            IntPtr pBuffer = Marshal.AllocHGlobal(nSize);
            Marshal.StructureToPtr(pStruct, pBuffer, false);
            Module1.memcpy(pNative, pBuffer.ToPointer(), (uint)nSize);
            Marshal.FreeHGlobal(pBuffer);
        }

        /// <summary>
        /// Same marshal, copy and free sequence as the other two methods, for an IP_SIZE
        /// destination.
        /// </summary>
        public unsafe static void CopyToNativeIpSize(ValueType pStruct, IP_SIZE* 
          pNative, int nSizeOfNative)
        {
            int nSize = Marshal.SizeOf(pStruct.GetType());
            System.Diagnostics.Debug.Assert(nSize == nSizeOfNative);
            IntPtr pBuffer = Marshal.AllocHGlobal(nSize);
            Marshal.StructureToPtr(pStruct, pBuffer, false);
            Module1.memcpy(pNative, pBuffer.ToPointer(), (uint)nSize);
            Marshal.FreeHGlobal(pBuffer);
        }
    }
    #endregion
}

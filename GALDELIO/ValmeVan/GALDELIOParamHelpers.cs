/*
 * Copies managed parameter structs into native structs for the blob analysis code. Each method
 * marshals the struct into a temporary unmanaged buffer sized by Marshal.SizeOf, copies those
 * bytes into the native pointer with memcpy, and then frees the buffer. The methods differ only in
 * the native target type.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace ValmeVan
{
    internal partial class GALDELIOParamHelpers
    {
        public unsafe static void CopyToNativeCalibFactors(System.ValueType pStruct, BACalibFactors* pNative, Int32 nSizeOfNative)
        {
            // The size comes from the runtime type of the boxed struct; for example, a struct that
            // marshals to 24 bytes gets a 24-byte buffer and a 24-byte copy.
            Int32 nsize = Marshal.SizeOf(pStruct.GetType());
            // Debug.Assert is compiled only into debug builds, so the size check against the
            // caller's nSizeOfNative does not run in release builds.
            Debug.Assert(nsize == nSizeOfNative);

            IntPtr pStructInBuf = Marshal.AllocHGlobal(nsize);
            // fDeleteOld is false because the freshly allocated buffer holds no earlier structure
            // to release.
            Marshal.StructureToPtr(pStruct, pStructInBuf, false);
            // The copy length is the managed marshaled size, not nSizeOfNative.
            Module1.memcpy(pNative, pStructInBuf.ToPointer(), (UInt32)nsize);
            Marshal.FreeHGlobal(pStructInBuf);
        }   // CopyToNativeCalibFactors()

        //--------------------------------------
        public unsafe static void CopyToNativeBlobParams(System.ValueType pStruct, BAIMPL_BlobParams* pNative, Int32 nSizeOfNative)
        {
            // Same marshal, copy and free steps as CopyToNativeCalibFactors, targeting
            // BAIMPL_BlobParams.
            Int32 nsize = Marshal.SizeOf(pStruct.GetType());
            Debug.Assert(nsize == nSizeOfNative);

            IntPtr pStructInBuf = Marshal.AllocHGlobal(nsize);
            Marshal.StructureToPtr(pStruct, pStructInBuf, false);
            Module1.memcpy(pNative, pStructInBuf.ToPointer(), (UInt32)nsize);
            Marshal.FreeHGlobal(pStructInBuf);
        }   // CopyToNativeBlobParams()

        //--------------------------------------
        public unsafe static void CopyToNativeEdgeBlobParams(System.ValueType pStruct, BAIMPL_EdgeBlobParams* pNative, Int32 nSizeOfNative)
        {
            // Same steps, targeting BAIMPL_EdgeBlobParams.
            Int32 nsize = Marshal.SizeOf(pStruct.GetType());
            Debug.Assert(nsize == nSizeOfNative);

            IntPtr pStructInBuf = Marshal.AllocHGlobal(nsize);
            Marshal.StructureToPtr(pStruct, pStructInBuf, false);
            Module1.memcpy(pNative, pStructInBuf.ToPointer(), (UInt32)nsize);
            Marshal.FreeHGlobal(pStructInBuf);
        }   // CopyToNativeEdgeBlobParams()

        //--------------------------------------
        public unsafe static void CopyToNativeFidRectParams(System.ValueType pStruct, BAIMPL_FidRectParams* pNative, Int32 nSizeOfNative)
        {
            // Same steps, targeting BAIMPL_FidRectParams.
            Int32 nsize = Marshal.SizeOf(pStruct.GetType());
            Debug.Assert(nsize == nSizeOfNative);

            IntPtr pStructInBuf = Marshal.AllocHGlobal(nsize);
            Marshal.StructureToPtr(pStruct, pStructInBuf, false);
            Module1.memcpy(pNative, pStructInBuf.ToPointer(), (UInt32)nsize);
            Marshal.FreeHGlobal(pStructInBuf);
        }   // CopyToNativeFidRectParams()

        //--------------------------------------
        public unsafe static void CopyToNativeFidParams(System.ValueType pStruct, BAIMPL_FidParams* pNative, Int32 nSizeOfNative)
        {
            // Same steps, targeting BAIMPL_FidParams.
            Int32 nsize = Marshal.SizeOf(pStruct.GetType());
            Debug.Assert(nsize == nSizeOfNative);

            IntPtr pStructInBuf = Marshal.AllocHGlobal(nsize);
            Marshal.StructureToPtr(pStruct, pStructInBuf, false);
            Module1.memcpy(pNative, pStructInBuf.ToPointer(), (UInt32)nsize);
            Marshal.FreeHGlobal(pStructInBuf);
        }   // CopyToNativeFidParams()


    }
}

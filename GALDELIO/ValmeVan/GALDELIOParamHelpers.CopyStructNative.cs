/*
 * Copies a managed value type into a native struct through a temporary unmanaged buffer: the value
 * is marshalled with StructureToPtr, copied with memcpy, and the buffer is then freed. The two
 * overloads differ only in the type of the target pointer.
 */
using System;
using System.Runtime.InteropServices;


namespace ValmeVan
{
    internal partial class GALDELIOParamHelpers
    {
        public static unsafe void CopyStructNative(ValueType pStruct, BACalibFactors* pNative, int nSizeOfNative)
        {
            int nSizeOfStruct = Marshal.SizeOf(pStruct.GetType());

            // The size check runs only in debug builds. In release builds the marshalled size sets
            // the copy length whatever nSizeOfNative says.
            System.Diagnostics.Debug.Assert(nSizeOfStruct == nSizeOfNative);
            IntPtr dataPtr = Marshal.AllocHGlobal(nSizeOfStruct);
            Marshal.StructureToPtr(pStruct, dataPtr, false);

            Module1.memcpy(pNative, dataPtr.ToPointer(), (uint)nSizeOfStruct);
            Marshal.FreeHGlobal(dataPtr);
        }

        public static unsafe void CopyStructNative(ValueType pStruct, IP_SIZE* pNative, int nSizeOfNative)
        {
            int nSizeOfStruct = Marshal.SizeOf(pStruct.GetType());

            System.Diagnostics.Debug.Assert(nSizeOfStruct == nSizeOfNative);
            IntPtr dataPtr = Marshal.AllocHGlobal(nSizeOfStruct);
            Marshal.StructureToPtr(pStruct, dataPtr, false);

            Module1.memcpy(pNative, dataPtr.ToPointer(), (uint)nSizeOfStruct);
            Marshal.FreeHGlobal(dataPtr);
        }
    }
}

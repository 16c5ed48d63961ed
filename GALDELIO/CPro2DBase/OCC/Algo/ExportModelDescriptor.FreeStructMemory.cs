using System;
using System.Runtime.InteropServices;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class ExportModelDescriptor
    {
        /// <summary>
        /// Frees the native list of exported objects and forgets the model it came from.
        /// </summary>
        private void FreeStructMemory()
        {
            if (objectsList != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(objectsList);
                objectsList = IntPtr.Zero;
            }
            objectsCount = 0;
            referenceMap = IntPtr.Zero;
            dataModel = IntPtr.Zero;
        }
    }
}

/*
 * Carries native pointers to a data model, a reference map and an object list, plus an object
 * count, all zero at construction, and frees them through FreeStructMemory when disposed. Both
 * branches of Dispose(bool) reach FreeStructMemory; only the disposing branch also suppresses
 * finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class ExportModelDescriptor : IDisposable
    {
        private IntPtr dataModel;

        public IntPtr DataModel
        {
            get { return dataModel; }
            set { dataModel = value; }
        }

        private IntPtr referenceMap;

        public IntPtr ReferenceMap
        {
            get { return referenceMap; }
            set { referenceMap = value; }
        }

        /// <summary>
        /// The count is stored apart from ObjectsList, and the setters do not check one against the
        /// other.
        /// </summary>
        private int objectsCount;

        public int ObjectsCount
        {
            get { return objectsCount; }
            set { objectsCount = value; }
        }

        private IntPtr objectsList;

        public IntPtr ObjectsList
        {
            get { return objectsList; }
            set { objectsList = value; }
        }

        public ExportModelDescriptor()
        {
            this.DataModel = IntPtr.Zero;
            this.ReferenceMap =  IntPtr.Zero;
            this.ObjectsCount = 0;
            this.ObjectsList =  IntPtr.Zero;
        }

        #region IDisposable Members

        private void ReleaseAllocatedMemory()
        {
            this.FreeStructMemory();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The U1 attribute marshals the flag as a one-byte value. The false branch frees the same
        /// memory but leaves finalization in place.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing == true)
            {
                this.ReleaseAllocatedMemory();
            }
            else
            {
                FreeStructMemory();
            }
        }

        public void Dispose()
        {
            // ReleaseAllocatedMemory has already suppressed finalization, so the next line repeats
            // that call.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}

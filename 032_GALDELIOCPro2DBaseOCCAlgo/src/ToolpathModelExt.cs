using System;
using System.Runtime.InteropServices;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo 
{
    public class ToolpathModelExt : ToolpathModel
    {
        public ToolpathModelExt(OccDocument theOccDocument) : base(theOccDocument) { }

        #region IDisposable Members

        /// <summary>
        /// The finally block makes base.Dispose(true) run even if managed cleanup throws. The
        /// finalizer path only calls base.Dispose(false).
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResource();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void DisposeManagedResource()
        {
        }

        #endregion

        /// <summary>
        /// The toolpath group of an algorithm, or of the algorithm a toolpath was computed by, as
        /// the kernel keeps it; Unknown for an object without one.
        /// </summary>
        public ToolpathGroup DetectAlgoGroup(int theObjectID)
        {
            if (!checkModelValidity())
            {
                return ToolpathGroup.Unknown;
            }
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject anObject = Document.Native.GetObject(theObjectID);
            if (anObject != null && anObject.Type == (int)GALDELIO.Core.IContracts.ObjectType.ToolpathObject)
            {
                anObject = Document.Native.GetObject(anObject.GetLink(LinkAlgo));
            }
            return (ToolpathGroup)getValue(anObject, "ToolpathGroup", (int)ToolpathGroup.Unknown);
        }
    }
}

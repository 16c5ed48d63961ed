/*
 * Reports whether a document needs a backup by asking the native algorithm library whether the
 * document's data model needs an upgrade. The check runs in a fixed order: a null check on the
 * native model handle, a lookup of the data model behind it, then the upgrade query.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class DocumentUpdater : IDocumentUpdater
    {
        public DocumentUpdater()
        {
        }

        public virtual bool IsBackupNeeded(IDocument theDocument)
        {
            OccDocument aDoc = null;

            if (null != theDocument)
            {
                aDoc = theDocument as OccDocument;
                if (null != aDoc)
                {
                    unsafe
                    {
                        // Both the managed model pointer and the native handle it wraps must be
                        // non-null (modelHandleIsNull returning 0) before the data model is read.
                        if (null != aDoc.Model() && modelHandleIsNull(aDoc.Model()) == 0)
                        {
                            // Only a return of exactly 1 counts as needing a backup. Any other
                            // value, a null document or one that is not an OccDocument ends in
                            // false.
                            if (1 == isUpgradeRequired(dataModel(aDoc.Model())))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        unsafe private IntPtr dataModel(ModelNative* theModel)
        {
            return dataModelNative(theModel);
        }

        [DllImport("CPro2DBase.OCC.Core.dll", CallingConvention =
            CallingConvention.Cdecl)]
        unsafe private static extern IntPtr dataModelNative(ModelNative* theModel);

        [DllImport("CPro2DBase.OCC.Core.dll", CallingConvention =
            CallingConvention.Cdecl)]
        unsafe private static extern uint modelHandleIsNull(ModelNative* theModel);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        unsafe extern private static uint isUpgradeRequired(IntPtr theModel);
    }
}

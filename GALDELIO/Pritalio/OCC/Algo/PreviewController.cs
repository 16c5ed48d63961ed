/*
 * Drives a 3D preview that keeps native preview models in a map keyed by integer. It reads
 * aperture lists back from those models and refreshes the active viewer of a native display
 * context. Clear wipes the data and then redraws. Dispose passes the explicit or finalizer case on
 * to a lowercase dispose.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using OCChelper_Namespace;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public partial class PreviewController : IDisposable
    {

        #region Public members

        private GALDELIO.Core.UI.View3D.ViewControl myViewPort = null;

        public ViewControl VPort
        {
            get { return myViewPort; }
        }

        #endregion
        #region IDispose

        ~PreviewController()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // Dem Destruktor sagen, dass wir schon aufr„umen
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag is passed through unchanged, so explicit disposal and finalization reach the
        /// same lowercase dispose and differ only in that flag.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                dispose(true);
                GC.SuppressFinalize(this);
            }
            else
            {
                dispose(false);
            }
        }

        #endregion

        #region Operationen

        private unsafe AISObject_DisplayContext *myContext = null;
        /// <summary>
        /// Each value is a raw pointer to a native preview model, stored as IntPtr and cast back in
        /// GetAperturesVector.
        /// </summary>
        private Dictionary<int, IntPtr> myPreviewMap = new Dictionary<int, IntPtr>();
        private unsafe OCC_Handle_AISObject_PreviewModel* myContextMap = null;
        private int myDispKey = 10;

        /// <summary>
        /// Loads the whole model by passing IntPtr.Zero as the third argument of LoadPartOfModel,
        /// and returns its result unchanged.
        /// </summary>
        public int LoadModel(IntPtr theDataModel, IntPtr theApertures, ProgressableCallback theProgressable)
        {
            return LoadPartOfModel(theDataModel, theApertures, IntPtr.Zero, theProgressable);
        }

        private int myNextKey = 10;

        unsafe private OCC_PCBMisc_Apertures* myLayers = null;

        /// <summary>
        /// Returns IntPtr.Zero when the key is -1, is not in the map, or maps to a null pointer;
        /// otherwise it returns the native aperture list handle of that preview model.
        /// </summary>
        unsafe public IntPtr GetAperturesVector(int theKey)
        {
            AISObject_PreviewModel* aPreviewModel = null;
            OCC_Handle_NCToolpath_Apertures* aAperPtr = null;
            if (theKey != -1)
            {
                if (myPreviewMap.ContainsKey(theKey))
                {
                    IntPtr aPreviewKeyIntPtr = (IntPtr)myPreviewMap[theKey];
                    aPreviewModel = (AISObject_PreviewModel*)aPreviewKeyIntPtr.ToPointer();

                    if (aPreviewModel != null)
                    {
                        aAperPtr = OCChelper_Namespace.Module1.AISObject_PreviewModel_getAperturesList(aPreviewModel);
                    }
                }
            }
            return (IntPtr)aAperPtr;
        }



        public void Clear()

        {
            // The data is cleared before the view is updated, so the redraw shows the cleared
            // state.
            clearData();
            UpdateView();
        }


        public unsafe void UpdateView()
        {
            Module1.update(Module1.ActiveViewer(Module1.context(myContext)));
        }
        #endregion

        #region EventHandling
        private void OnResized(object sender, EventArgs args)
        {
        }
        #endregion

    }
}

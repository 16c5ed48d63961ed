/*
 * Keeps track of previews for a view control: each loaded data model is filed under a new integer
 * key, and one key at a time can be marked as shown. LoadModel and CreatePreview both go through
 * LoadPartOfModel to get a key. ShowPreview and DisplayModel set the shown key and re-render.
 * RemoveModel and ClearPreviews reset that key to -1 whenever the shown preview is dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.View3D;
using static GALDELIO.CPro2DBase.OCC.Algo.UnsafeNativeMethods;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	public partial class PreviewController : IDisposable
    {
		private ViewControl myViewPort;
		private unsafe AISObject_DisplayContext* myContext;
		/// <summary>
		/// Maps each issued key to the data model pointer that was passed in when the key was
		/// issued.
		/// </summary>
		private Dictionary<int, IntPtr> myPreviewMap;
		private unsafe MapOfInteger* myContextMap;
		/// <summary>
		/// Key of the preview marked as shown; -1 means no preview is shown.
		/// </summary>
		private int myDispKey;
		private int myNextKey;
		private unsafe MachData_LayerVector* myLayers;

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool theIsExplicitDestruction)
		{
			if (theIsExplicitDestruction)
			{
				// dispose managed objects
                dispose(true);
                GC.SuppressFinalize(this);
            }
			else
			{
				//unmanaged code
                dispose(false);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#region Public properties
        /// <summary>
        /// Gets the V port.
        /// </summary>
        /// <value>The V port.</value>
		public ViewControl VPort
		{
			get { return myViewPort; }
		}
        #endregion //Public properties

		public int LoadModel(IntPtr theDataModel, IntPtr theApertures, ProgressableCallback theProgressable)
		{
			int result = LoadPartOfModel(theDataModel, theApertures, IntPtr.Zero, theProgressable);

			return result;
		}

		public void Clear()
		{
			clearData();
			UpdateView();
		}

		public void UpdateView()
		{
			myViewPort.Render();
		}

		private void OnResized(object sender, EventArgs args)
		{
		}

		// The previews' bookkeeping. Building and drawing a preview is the native kernel's work,
		// here its plain stand-in: each preview is held under a key and shown on request.
		public PreviewController(ViewControl theViewPort)
		{
			myViewPort = theViewPort;
			myPreviewMap = new Dictionary<int, IntPtr>();
			// Keys start at 10 and rise by one, so -1 is never issued as a key.
			myNextKey = 10;
			myDispKey = -1;
		}

		public int CreatePreview(IntPtr theDataModel, IntPtr theApertures, ProgressableCallback theProgressable)
		{
			return LoadPartOfModel(theDataModel, theApertures, IntPtr.Zero, theProgressable);
		}

		public int LoadPartOfModel(IntPtr theDataModel, IntPtr theApertures, IntPtr theObjects, ProgressableCallback theProgressable)
		{
			// The post-increment hands out the current key and then advances the counter. Keys are
			// never reused: after keys 10 and 11 are removed, the next key is still 12.
			int aKey = myNextKey++;
			myPreviewMap[aKey] = theDataModel;
			return aKey;
		}

		public void LoadPreview(int theKey, string theLayerName, bool theUseFileLayers)
		{
		}

		public void ShowPreview(int theKey)
		{
			// A key with no entry in the map hides everything. For example, after RemoveModel(10),
			// ShowPreview(10) stores -1.
			myDispKey = myPreviewMap.ContainsKey(theKey) ? theKey : -1;
			UpdateView();
		}

		public bool DisplayModel(int theKey)
		{
			// Unlike ShowPreview, this stores the key as given; the return value tells the caller
			// whether a preview is held under it.
			myDispKey = theKey;
			UpdateView();
			return myPreviewMap.ContainsKey(theKey);
		}

		public void RemoveModel(int theKey)
		{
			myPreviewMap.Remove(theKey);
			// Dropping the shown preview resets the shown key to -1, so no stale key stays marked
			// as shown.
			if (myDispKey == theKey)
				myDispKey = -1;
		}

		public void RemoveFile(int theKey)
		{
			RemoveModel(theKey);
		}

		public void ClearPreviews()
		{
			myPreviewMap.Clear();
			myDispKey = -1;
		}

		public void SetSelection(int theIndex)
		{
		}

		public void SetLayer(int theKey, string theLayer, bool theDirectAliasing)
		{
		}

		public void SetLayerColors(IList<LayerColorDescriptor> theColors)
		{
		}

		public void UpdateModelColors(int theKey, string theLayerName, bool theHighlighted)
		{
		}
    }
}

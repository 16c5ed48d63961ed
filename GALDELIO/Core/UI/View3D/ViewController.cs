using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI.View3D
{
	/// <summary>
	/// Class to manage a scene for the OCC
	/// </summary>
	public unsafe partial class ViewController : SelectionView, IDisplayView, ILocalizableForm, IDisposable
	{
		public ViewController (ViewPort vp, ViewType type)
			: base ()
		{
			myPendingDisplays = new List<PendingDisplays> ();
			myViewPort = vp;
			myViewPort.HandleCreated += OnHandleCreated;
			myViewPort.GotFocus += OnViewFocused;

			myViewScene = null;	
			myType = type;

			myContext = null;
			mySelection = null;

			myRectColor = Color.FromKnownColor (KnownColor.White);
			myRectTrans = 0.7;

			// These defaults stay until a SetTolerances overload runs. They do not follow the a²/8
			// relation used there.
			myTolerance = 0.001;
			myAngleTol = 0.035;

			mySupportPolygonSelection = false;
			mySavedMode = SelectionMode.Point;

			mySnapToGrid = false;
			myExternalHandlerCounter = 0;
			myToolpathMode = ToolpathSelectionMode.WholeToolpath;

			// Until CreateContexts runs there is no selector, so the counter goes to 1 and left
			// clicks and moves on the viewport are reported as PointClicked, PointMoved and
			// PointDragged.
			ActivateExternalPointClickedHandler (true);
			UpdateMode = ViewUpdateMode.Postponed;
			mySuspendedUpdateMode = UpdateMode;
			mySuspendedCount = 0;
		}


		/// <summary>
		/// Create the Contexts for this view
		/// </summary>
		/// <param name="createNIS">Creates a NIS Context</param>
		public void CreateContexts (bool createNIS, bool isView3d)
		{
			myContext = createDisplayContext (createNIS, isView3d);

			if (myContext == null) {
				return;
			}

			// The Pritalio flag reaches the context only here, so IsPritalio must be set before
			// CreateContexts.
			Module1.SetPritalioFlag (myContext, myIsPritalio);

			mySelection = createSelectionContext (myContext);
			Module1.SetSelectionContext (myContext, mySelection);

			mySurfaceDisplayer = new SurfaceDisplayer (myContext);
			myPrimitiveDisplayer = new PrimitiveDisplayer ();

			mySelector = new Selector (myContext, myViewPort);
			mySelector.DynamicHilight = DynamicHilightPolicy.On;
			mySavedMode = mySelector.Mode;
			mySelector.SelectionChanged += On3DSelectionChanged;
			mySelector.SelectionModeChanged += OnSelectionModeChanged;
			// This undoes the activation made in the constructor: the counter drops to 0, the
			// point handlers are removed, the selector is attached and the popup MouseUp handler
			// is added. If the display context cannot be created, the method returns before this
			// point and clicks keep being reported as points.
			ActivateExternalPointClickedHandler (false);

			// A viewport that has its window already gets its view now.
			if (myViewPort.IsHandleCreated)
				OnHandleCreated (myViewPort, EventArgs.Empty);
		}

		/// <summary>
		/// Create the Contexts for this view, for a toolpath write mode of Pritalio machines or not
		/// </summary>
		public void CreateContexts (bool createNIS, bool isView3d, bool isPritalio)
		{
			IsPritalio = isPritalio;
			CreateContexts (createNIS, isView3d);
		}

		~ViewController ()
		{
			Dispose (false);
		}

		/// <summary>
		/// Disposes the object and frees up resources.
		/// </summary>
		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}


		#region public properties

		/// <summary>
		/// ViewPort class object, in which this view is put
		/// </summary>
		public ViewPort VPort {
			get { return myViewPort; }
		}

		/// <summary>
		/// ViewScene class object with the rectangle around the model
		/// </summary>
		public ViewScene VScene {
			get { return myViewScene; }
		}

		/// <summary>
		/// Sets the point selection mode to Single (false) or multiple (true) selection
		/// </summary>
		public override bool MultiSelection {
			set {
				// A value set before CreateContexts reaches only the base class, because the
				// selector does not exist yet.
				base.MultiSelection = value;
				if (mySelector != null) {
					mySelector.IsMultiSelection = value;
				}
			}
		}

		/// <summary>
		/// Activates or deactivates the rapid motions in the toolpath display
		/// </summary>
		public bool IsTPJumps {
			get { return myIsTPJumps != 0 ? true : false; }
			set {
				uint state = value ? 1u : 0u;
				// Without a display context the new value is not stored, so the getter keeps
				// returning the old state. The view is updated in either case.
				if (state != myIsTPJumps && myContext != null) {
					myIsTPJumps = state;
					Module1.ActivateTPJumps (myContext, myIsTPJumps);
				}
				UpdateView ();
			}
		}

		/// <summary>
		/// Activates the automatic mode for toolpath coloring: if auto mode is active, the toolpath colors changed during laser power adaptation are recovered after this adaptation only
		/// </summary>
		public bool ToolpathColorAutoMode {
			set { Module1.SetToolpathColorAutoMode (myContext, value ? 1u : 0u); }
		}

		/// <summary>
		/// sets angular deflection and deflection on the NIS context
		/// </summary>
		/// <param name="thePerformanceQualitySettings"></param>
		/// <param name="theProgress"></param>
		public void SetTolerances (PerformanceQualitySettings thePerformanceQualitySettings, IProgressable theProgress)
		{
			switch (thePerformanceQualitySettings) {
			case PerformanceQualitySettings.HighPerformance:
				myAngleTol = 0.44;
				break;
			case PerformanceQualitySettings.Performance:
				myAngleTol = 0.21;
				break;
			case PerformanceQualitySettings.Quality:
				myAngleTol = 0.1;
				break;
			default:
				// Any other setting, including the highest quality, uses the finest angle.
				myAngleTol = 0.05;
				break;
			}

			// 0.125 * a * a is a²/8, the chord height of an arc of angle a on a unit radius.
			// Quality: 0.1 gives 0.00125. Performance: 0.21 gives about 0.0055. HighPerformance:
			// 0.44 gives 0.0242. The default: 0.05 gives 0.0003125.
			myTolerance = 0.125 * myAngleTol * myAngleTol;

			setTolerancesToContext (theProgress);

			//use updateview here, no refresh
			UpdateView ();
		}

		public void SetTolerances (double theTolerance, double theAngTol)
		{
			// The values are used as given, without the derivation used by the other overload, and
			// no progress is reported.
			myTolerance = theTolerance;
			myAngleTol = theAngTol;
			setTolerancesToContext (null);
			//use updateview here, no refresh
			UpdateView ();
		}

		/// <summary>
		/// Activates or deactivates the toolpath selection possibility
		/// </summary>
		public ToolpathSelectionMode ToolpathSelection {
			get { return myToolpathMode; }
			set {
				// Without a selection context, or when the value does not change, the assignment
				// is ignored and no SelectionChanged is raised.
				if (myToolpathMode != value && mySelection != null) {
					myToolpathMode = value;
					// This cast relies on both ToolpathSelectionMode enums sharing the same
					// numeric values.
					Module1.SetToolpathSelectionMode (mySelection, (AISObject.ToolpathSelectionMode)myToolpathMode);
					UpdateView ();
					raiseSelectionChanged ();
				}
			}
		}

		/// <summary>
		/// enables or disables point selection from grid points
		/// </summary>
		public bool SnapToGrid {
			get { return mySnapToGrid; }
			set { mySnapToGrid = value; }
		}

		/// <summary>
		/// gets/sets the write mode of a toolpath
		/// </summary>
		public bool IsPritalio {
			get { return (myIsPritalio == 1) ? true : false; }
			set { myIsPritalio = value ? 1u : 0u; }
		}
		#endregion public properties

		/// <summary>
		/// hide the free boundary.
		/// </summary>
		public void HideFreeBoundary ()
		{
			if (myContext != null) {
				Module1.HideFreeBoundary (myContext);
				UpdateView ();
			}
		}

		/// <summary>
		/// sets a ViewScene as a scene observer
		/// </summary>
		/// <param name="vs"></param>
		public void SetViewScene (ViewScene vs)
		{
			// The scene takes the color and transparency stored earlier, so SetRectangleColor and
			// SetRectangleTransparency may be called before a scene exists.
			myViewScene = vs;
			myViewScene.BaseView = VPort;
			myViewScene.Color = myRectColor;
			myViewScene.Transparency = myRectTrans;
			myViewScene.HandleCreated += OnHandleCreated;
		}

		/// <summary>
		/// sets colors for rectangle scene
		/// </summary>
		/// <param name="newColor"></param>
		public void SetRectangleColor (Color newColor)
		{
			// The color is kept even without a scene and is applied by SetViewScene.
			myRectColor = newColor;
			if (myViewScene != null) {
				myViewScene.Color = myRectColor;
			}
		}

		/// <summary>
		/// sets transparency of the scene
		/// </summary>
		/// <param name="value"></param>
		public void SetRectangleTransparency (double value)
		{
			myRectTrans = value;
			if (myViewScene != null) {
				myViewScene.Transparency = myRectTrans;
			}
		}

		public void DisableColors ()
		{
			if (myContext != null) {
				Module1.DisableColor (myContext, (Handle_V3d_View*)myViewPort.GetView ());
				UpdateView ();
			}
		}

		/// <summary>
		/// Allows display of an object associated with an ID
		/// </summary>
		/// <param name="theObjectIds">IDs of the objects</param>
		/// <param name="theColor">Color of an object</param>
		public virtual void Display (IList<int> theObjectIds, int theDisplayMode, Color theColor, object theParameter, IProgressable theProgress)
		{
			Display (theObjectIds, theDisplayMode, theColor, theParameter, theProgress, true);
		}

		public virtual void Display (IList<int> theObjectIds, int theDisplayMode, Color theColor, IProgressable theProgress)
		{
			Display (theObjectIds, theDisplayMode, theColor, null, theProgress, true);
		}

		public virtual void EraseObjects (IList<int> theObjectIds)
		{
			EraseObjects (theObjectIds, null);
		}

		/// <summary>
		/// Displays the objects in the given mode and color. Until the viewport has its handle the
		/// request waits and OnHandleCreated displays it.
		/// </summary>
		public virtual void Display (IList<int> theObjectIds, int theDisplayMode, Color theColor, object theParameter, IProgressable theProgress, bool theIsUpdate)
		{
			if (myContext == null || !myViewPort.IsHandleCreated) {
				myPendingDisplays.Add (new PendingDisplays (theObjectIds, theDisplayMode, theColor, theParameter, theProgress));
				return;
			}
			if (myViewPort.InvokeRequired) {
				myViewPort.Invoke (new Action (() => Display (theObjectIds, theDisplayMode, theColor, theParameter, theProgress, theIsUpdate)));
				return;
			}

			Quantity_Color aColor;
			Util.ToQuantityColor (&aColor, theColor);
			foreach (int anId in theObjectIds)
				Module1.DisplayObject (myContext, anId, theDisplayMode, &aColor);
			objectsChanged (theIsUpdate);
		}

		/// <summary>
		/// Displays the shown objects among the given ones again, after they have changed.
		/// </summary>
		public virtual void Redisplay (IList<int> theObjectIds, IProgressable theProgress)
		{
			if (myContext == null)
				return;
			if (myViewPort.InvokeRequired) {
				myViewPort.Invoke (new Action (() => Redisplay (theObjectIds, theProgress)));
				return;
			}

			foreach (int anId in theObjectIds)
				if (IsDisplayed (anId))
					Module1.RedisplayObject (myContext, anId);
			objectsChanged (true);
		}

		public virtual void EraseObjects (IList<int> theObjectIds, object theParameter)
		{
			// Objects still waiting for the viewport are taken out of the waiting requests.
			foreach (PendingDisplays aPending in myPendingDisplays)
				aPending.ObjectIDs = aPending.ObjectIDs.Where (anId => !theObjectIds.Contains (anId)).ToList ();
			if (myContext == null)
				return;
			if (myViewPort.InvokeRequired) {
				myViewPort.Invoke (new Action (() => EraseObjects (theObjectIds, theParameter)));
				return;
			}

			foreach (int anId in theObjectIds)
				Module1.EraseObject (myContext, anId);
			objectsChanged (true);
		}

		public virtual bool IsDisplayed (int theObjectId)
		{
			return myContext != null && Module1.IsDisplayed (myContext, theObjectId) != 0;
		}

		/// <summary>
		/// Color an object is displayed in; black if it is not displayed.
		/// </summary>
		public Color GetColor (int theObjectId)
		{
			Quantity_Color aColor;
			Util.ToQuantityColor (&aColor, Color.Black);
			if (myContext != null)
				Module1.GetColor (myContext, theObjectId, &aColor);
			return Util.ToSystemColor (&aColor);
		}

		/// <summary>
		/// Writes the view as an image file (its format by the file's extension, else PNG) and gives
		/// the size of the shown model; theIsWholeModel fits the whole model into the view first.
		/// </summary>
		public bool Export (string theFileName, bool theIsWholeModel, out double theModelWidth, out double theModelHeight)
		{
			if (theIsWholeModel)
				myViewPort.FitAll ();
			double aLeft, aRight, aBottom, aTop;
			myViewPort.GetBndBox (out aLeft, out aRight, out aBottom, out aTop);
			theModelWidth = aRight - aLeft;
			theModelHeight = aTop - aBottom;
			if (myViewPort.Width <= 0 || myViewPort.Height <= 0)
				return false;

			System.Drawing.Imaging.ImageFormat aFormat = System.Drawing.Imaging.ImageFormat.Png;
			switch (System.IO.Path.GetExtension (theFileName).ToLowerInvariant ()) {
			case ".bmp": aFormat = System.Drawing.Imaging.ImageFormat.Bmp; break;
			case ".jpg":
			case ".jpeg": aFormat = System.Drawing.Imaging.ImageFormat.Jpeg; break;
			case ".gif": aFormat = System.Drawing.Imaging.ImageFormat.Gif; break;
			case ".tif":
			case ".tiff": aFormat = System.Drawing.Imaging.ImageFormat.Tiff; break;
			}
			using (Bitmap anImage = new Bitmap (myViewPort.Width, myViewPort.Height)) {
				myViewPort.DrawToBitmap (anImage, new Rectangle (0, 0, anImage.Width, anImage.Height));
				anImage.Save (theFileName, aFormat);
			}
			return true;
		}

		/// <summary>
		/// Shows the machine model in the view; it reaches the context when the contexts are made.
		/// </summary>
		public void ShowMachineModel (bool theIsShown)
		{
			myShowMachineModel = theIsShown;
			if (myContext != null)
				Module1.ShowMachineModel (myContext, theIsShown ? 1u : 0u);
		}

		/// <summary>
		/// Zooming by the mouse in NIS views, around the mouse position if theIsCenterByMouse.
		/// </summary>
		public void SetZoomMode (bool theIsNIS, bool theIsCenterByMouse)
		{
			myViewPort.AllowZoom = theIsNIS;
			myViewPort.CenterByMouse = theIsCenterByMouse;
		}

		public void SetPerformanceQuality (PerformanceQualitySettings theSettings, IProgressable theProgress)
		{
			SetTolerances (theSettings, theProgress);
		}

		/// <summary>
		/// Prepares the polygon selection on the viewport; a view window shows its tools once
		/// SupportPolygonSelection is called with it.
		/// </summary>
		public void InitializePolyLineDrawer (ViewPort theViewPort, bool theIsSupported)
		{
			mySupportPolygonSelection = theIsSupported && theViewPort == myViewPort;
		}

		/// <summary>
		/// Color of selected objects; it reaches the context when the contexts are made.
		/// </summary>
		public void SetSelectionColor (Color theColor)
		{
			mySelectionColor = theColor;
			if (myContext != null) {
				Quantity_Color aColor;
				Util.ToQuantityColor (&aColor, theColor);
				Module1.SetSelectionColor (myContext, &aColor);
			}
		}

		public event EventHandler ViewSelectionModeChanged {
			add { SelectionModeChanged += value; }
			remove { SelectionModeChanged -= value; }
		}

		/// <summary>
		/// Shows the outlines of the printed pages over the box (left, right, bottom, top), one page
		/// a width and height step, overlapping by theOverlap; or hides them.
		/// </summary>
		public void DisplayPageOutlines (bool theIsDisplay, IList<double> theBounds, double theWidthStep, double theHeightStep, double theOverlap)
		{
			if (myContext == null)
				return;
			if (theIsDisplay && theBounds != null && theBounds.Count >= 4)
				Module1.DisplayPageOutlines (myContext, theBounds[0], theBounds[1], theBounds[2], theBounds[3], theWidthStep, theHeightStep, theOverlap);
			else
				Module1.ErasePageOutlines (myContext);
			UpdateView ();
		}

		/// <summary>
		/// The Z range follows the displayed objects: it is updated at once, or when the last
		/// suspension of updates ends.
		/// </summary>
		private void objectsChanged (bool theIsUpdate)
		{
			myUpdateZRange = true;
			if (mySuspendedCount == 0) {
				updateZRange ();
				if (theIsUpdate)
					UpdateView ();
			}
		}

		private void updateZRange ()
		{
			myUpdateZRange = false;
			if (myContext != null)
				Module1.UpdateZRange (myContext);
		}

		private void clearObjects ()
		{
			myPendingDisplays.Clear ();
			if (myContext != null)
				Module1.EraseAll (myContext);
			myUpdateZRange = true;
			if (mySuspendedCount == 0)
				updateZRange ();
		}


		public virtual void EraseAll ()
		{
			// Clearing objects must run on the UI thread, so the call is re-entered through
			// Invoke.
			if (myViewPort.InvokeRequired) {
				myViewPort.Invoke (new EraseAllDelegate (EraseAll));
				return;
			}

			clearObjects ();
			UpdateView ();
		}

		public virtual void SuspendUpdate ()
		{
			// Suspensions nest. Only the outermost call saves the current mode, so the inner calls
			// cannot overwrite it with NoUpdate.
			if (mySuspendedCount == 0) {
				mySuspendedUpdateMode = UpdateMode;
				UpdateMode = ViewUpdateMode.NoUpdate;
			}
			++mySuspendedCount;
		}

		public virtual void ResumeUpdate ()
		{
			// Only the call that brings the count back to 0 restores the saved mode, refreshes the
			// Z range if flagged, redraws and raises ObjectChanged.
			--mySuspendedCount;
			if (mySuspendedCount == 0) {
				UpdateMode = mySuspendedUpdateMode;
				if (myUpdateZRange)
					updateZRange ();
				UpdateView ();

				raise_ObjectChanged (this, null);
			}

			// An unbalanced resume from 0 goes to -1 and is clamped here without triggering a
			// redraw.
			if (mySuspendedCount < 0)
				mySuspendedCount = 0;

		}
		public void UpdateView (bool theForce)
		{
			ViewUpdateMode initialUpdateMode = UpdateMode;

			// Invoke in UpdateView() is synchronous, so the forced Immediate mode still applies
			// when the call is marshalled to the UI thread. The previous mode is restored
			// afterwards.
			if (theForce)
				UpdateMode = ViewUpdateMode.Immediate;

			UpdateView ();

			UpdateMode = initialUpdateMode;
		}

		/// <summary>
		/// update view function to force the 3d-viewer for redraw
		/// </summary>
		public virtual void UpdateView ()
		{
			// Redraw work must run on the viewport's UI thread. Invoke blocks the caller until it
			// is done.
			if (myViewPort.InvokeRequired) {
				myViewPort.Invoke (new UpdateViewDelegate (UpdateView));
				return;
			}

			// NoUpdate skips everything, including the scene recompute flag.
			if (UpdateMode == ViewUpdateMode.NoUpdate)
				return;
			if (myViewScene != null)
				myViewScene.SetRecomputeAll ();
			// Immediate redraws through the native viewer at once. Any other mode only
			// invalidates, so the repaint happens on the next paint message.
			if (UpdateMode == ViewUpdateMode.Immediate) {
				Module1.UpdateCurrentViewer (Module1.GetContextPtr (Module1.GetDisplayContextHandle (myContext)));
			} else {
				if (myViewScene != null)
					myViewScene.Invalidate ();
				if (myViewPort != null)
					myViewPort.Invalidate ();
			}
		}

		/// <summary>
		/// Sets the max. Z-Value for displaying colors. 
		/// Beyond this level colors will be ignored and faces will be colored with the material color
		/// </summary>
		/// <param name="theZvalue">Desired Z-Level for the max. display depth</param>
		public void SetMaxZLevel (double theZvalue)
		{
			if (myContext != null) {
				Module1.SetMaxZLevel (myContext, theZvalue);
				UpdateView ();
			}
		}

		/// <summary>
		/// re-computes the vertical section of the components included in the selected components during translation.
		/// </summary>
		/// <param name="theObjectIDs">List of IDs to get the components from</param>
		/// <param name="progressable"></param>
		public void UpdateTransformation (IEnumerable<int> theObjectIDs, IProgressable progressable)
		{
			UpdateTransformation (theObjectIDs, progressable, false);
		}

		/// <summary>
		/// Set the display flag. This function is called after finishing the transformation (rotation anf translation)
		/// </summary>
		public void FinishTransformation ()
		{
			Module1.FinishTransformation (myContext);
		}

		/// <summary>
		/// returns the current display mode of an AISObject
		/// </summary>
		/// <param name="theObjectId">AISObject id</param>
		/// <returns>Current display mode</returns>
		public int GetDisplayMode (int theObjectId)
		{
			// -1 is returned when there is no display context.
			int result = -1;
			if (myContext != null) {
				result = Module1.GetDisplayMode (myContext, theObjectId);
			}

			return result;
		}

		/// <summary>
		/// returns the current transparency settings of an AISObject
		/// </summary>
		/// <param name="theObjectId">AISObject id</param>
		/// <returns>Current transparency mode</returns>
		public double GetTransparency (int theObjectId)
		{
			// Without a display context, 0 is returned, the same value as opaque.
			double result = 0;
			if (myContext != null) {
				result = Module1.GetTransparency (myContext, theObjectId);
			}

			return result;
		}

		/// <summary>
		/// sets the desired displaying mode for an AISObject (for example, only as a wireframe)
		/// </summary>
		/// <param name="theObjectId">AISObject id to set the displaying mode to</param>
		/// <param name="theMode">displaying mode</param>
		public void SetDisplayMode (int theObjectId, int theMode)
		{
			if (myContext != null) {
				Module1.SetDisplayMode (myContext, theObjectId, theMode);
				UpdateView ();
			}
		}

		/// <summary>
		/// Sets the desired display mode for an AISObject (for example, semi-transparent or opaque)
		/// </summary>
		/// <param name="theObjectId">AISObject id to change the transparency value</param>
		/// <param name="theTransparency">Transparency value set in the range of [0..1], 0 - opaque, 1 - transparent</param>
		public void SetTransparency (int theObjectId, double theTransparency)
		{
			// Values outside 0..1 (inclusive) are ignored without an exception and without a
			// redraw.
			if (theTransparency >= 0 && theTransparency <= 1 && myContext != null) {
				Module1.SetTransparency (myContext, theObjectId, theTransparency);
				UpdateView ();
			}
		}

		/// <summary>
		/// select the shape data again, this override the inherited method.
		/// </summary>
		/// <param name="theSelection">The shape data</param>
		public override void SetSelectedInverse (ISelectionData theSelection)
		{
			SelectionData selection = null;
			if (mySelection == null || theSelection == null) {
				return;
			}

			// Only SelectionData instances are applied. Other ISelectionData types leave the
			// selection unchanged, but the view is still updated.
			if (typeof (SelectionData).IsInstanceOfType (theSelection)) {
				selection = theSelection as SelectionData;
				if (selection != null) {
					Module1.SelectObjects (mySelection, (DataModel_MapOfObjectWithSubPart*)selection.GetSelectedWithSubPart ());
				}
			}
			UpdateView ();
		}

		/// <summary>
		/// the objects selected in the view's selection context: the selection it was shown, or what
		/// Select all and Invert selection selected there
		/// </summary>
		public override void Selected (ref ISelectionData theSelection, bool theAppend)
		{
			if (mySelection == null) {
				base.Selected (ref theSelection, theAppend);
				return;
			}
			theSelection.SetSelected (Module1.GetSelected (mySelection), theAppend);
		}

		/// <summary>
		/// shows the selection made in another view in the view's selection context
		/// </summary>
		public override void SetSelected (ISelectionData theSelection, ISelectionView theSource)
		{
			base.SetSelected (theSelection, theSource);
			SetSelectedInverse (theSelection);
		}

		/// <summary>
		/// invert selection
		/// </summary>
		public override void InvertSelection ()
		{
			if (mySelection == null) {
				return;
			}

			Module1.InvertSelection (mySelection);
			UpdateView ();
		}


		/// <summary>
		/// Select all selectable objects.
		/// </summary>
		public override void SelectAll ()
		{
			if (mySelection == null) {
				return;
			}
			Module1.SelectAll (mySelection);
			UpdateView ();
		}

		/// <summary>
		/// Start local selection. All subshapes that are selectable with a given filter are selected
		/// 
		/// To start only one component (TCOMPLEX) can be selected
		/// </summary>
		/// <param name="theFilter">Filter to determine, if given subshape is selectable</param>
		/// <param name="theObjSelectable">If true, original shape can also be selected</param>
		public void StartLocalSelection (SelectionFilter theFilter, bool theObjSelectable)
		{
			if (mySelection != null && Module1.IsDisplayContextNull (myContext) != 0 && theFilter != null) {
				Module1.ResetViewInteractiveObject (Module1.GetNisView (myViewPort.GetView ()));
				Module1.SetSecondFlag (Module1.GetNisView (myViewPort.GetView ()), 1u);
				Module1.StartLocalSelection (mySelection, theFilter.GetFilter (), Util.ToStandardBoolean (theObjSelectable));
			}
		}

		/// <summary>
		/// Start local selection for shapes with color and linewidth: the shapes are shown and
		/// their sub-shapes of the type can be selected
		/// </summary>
		public void StartLocalSelection (ShapeCollector theShapes, BRepShapeType theShapeType, Color theColor, double theLineWidth)
		{
			if (mySelection != null && Module1.IsDisplayContextNull (myContext) != 0 && theShapes != null) {
				Module1.ResetViewInteractiveObject (Module1.GetNisView (myViewPort.GetView ()));
				Module1.SetSecondFlag (Module1.GetNisView (myViewPort.GetView ()), 1u);
				Quantity_Color aColor;
				Util.ToQuantityColor (&aColor, theColor);
				foreach (IntPtr aShape in theShapes.Shapes)
					Module1.AddLocalSelectionShape (mySelection, (TopoDS_HShape*)aShape, &aColor, theLineWidth);
				Module1.StartLocalSelection (mySelection, theShapeType, -1, 0u, 0u);
			}
		}

		/// <summary>
		/// Start local selection for shapes with linewidth
		/// </summary>
		/// <param name="theShapes">List of shapes to display, which can be selected</param>
		/// <param name="theShapeType">Shape type for all shapes in the list</param>
		/// <param name="theLineWidth">Line width for shape display</param>
		public void StartLocalSelection (ShapeCollector theShapes, BRepShapeType theShapeType, double theLineWidth)
		{
			Color color = Color.Red;
			StartLocalSelection (theShapes, theShapeType, color, theLineWidth);
		}

		/// <summary>
		/// Start local selection for shapes with color
		/// </summary>
		/// <param name="theShapes">List of shapes to display, which can be selected</param>
		/// <param name="theShapeType">Shape type for all shapes in the list</param>
		/// <param name="theColor">Color for shape display</param>
		public void StartLocalSelection (ShapeCollector theShapes, BRepShapeType theShapeType, Color theColor)
		{
			StartLocalSelection (theShapes, theShapeType, theColor, 1.0);
		}

		/// <summary>
		/// Start local selection for shapes
		/// </summary>
		/// <param name="theShapes">List of shapes to display, which can be selected</param>
		/// <param name="theShapeType">Shape type for all shapes in the list</param>
		public void StartLocalSelection (ShapeCollector theShapes, BRepShapeType theShapeType)
		{
			Color color = Color.Red;
			StartLocalSelection (theShapes, theShapeType, color);
		}

		/// <summary>
		/// Start local selection. All subshapes that are selectable with a given filter are selected
		/// </summary>
		/// <param name="theShapeType"></param>
		/// <param name="theShapeID"></param>
		/// <param name="theIsExceptShape"></param>
		/// <param name="theUsePoseTrsf"></param>
		public void StartLocalSelection (BRepShapeType theShapeType, int theShapeID, bool theIsExceptShape, bool theUsePoseTrsf)
		{
			if (mySelection != null && Module1.IsDisplayContextNull (myContext) != 0 && theShapeType >= BRepShapeType.Vertex && theShapeType <= BRepShapeType.Shape) {
				Module1.ResetViewInteractiveObject (Module1.GetNisView (myViewPort.GetView ()));
				Module1.SetSecondFlag (Module1.GetNisView (myViewPort.GetView ()), 1u);
				Module1.StartLocalSelection (mySelection, theShapeType, theShapeID, theIsExceptShape ? 1u : 0u, theUsePoseTrsf ? 1u : 0u);
			}
		}

		/// <summary>
		/// shortfunction for subshape selection in NIS
		/// </summary>
		/// <param name="theShapeType"></param>
		public void StartLocalSelection (BRepShapeType theShapeType)
		{
			StartLocalSelection (theShapeType, -1, false, false);
		}

		/// <summary>
		/// Check if local selection is active
		/// </summary>
		/// <returns>True if selection is active, False otherwise</returns>
		public bool HasLocalSelection ()
		{
			// False without a selection context.
			return mySelection != null && Module1.HasLocalSelection (mySelection) == 1 ? true : false;
		}

		/// <summary>
		/// set an object with a specific objectID explicitly not selectable
		/// </summary>
		/// <param name="objectID">the objectID that has to be omitted from selection</param>
		/// <param name="isSelectable">true if object is selectable</param>
		public void SetSelectable (int objectID, bool isSelectable)
		{
			if (myContext == null) {
				return;
			}

			Module1.SetSelectable (myContext, objectID, isSelectable ? 1u : 0u);
		}

		/// <summary>
		/// Activates or stops the local point selection (used for profiling corner offsets)
		/// </summary>
		/// <param name="state"></param>
		public void ActivateLocalPointSelection (bool state)
		{
			if (mySelector == null) {
				return;
			}

			// Calls must alternate. A second true call would save SubShape as the mode to restore.
			if (state) {
				mySavedMode = mySelector.Mode;
				mySelector.Mode = SelectionMode.SubShape;
			} else {
				mySelector.Mode = mySavedMode;
			}
		}

		/// <summary>
		/// This event is thrown after the local selection has changed, it passes the object id of the selected subshape
		/// </summary>
		public event EventHandler<LocalSelectionEventArgs> LocalSelectionChanged;

		protected void raise_LocalSelectionChanged (object value0, LocalSelectionEventArgs value1)
		{
			// The delegate is copied first so an unsubscribe between the null check and the call
			// cannot cause a null call. The same pattern is used by the other raise methods.
			EventHandler<LocalSelectionEventArgs> handler = null;
			handler = LocalSelectionChanged;

			if (handler != null) {
				handler (value0, value1);
			}
		}

		/// <summary>
		/// Support or not polygon selection
		/// </summary>
		/// <param name="state">Enable or disable polygon selection mode</param>
		public void SupportPolygonSelection (ViewWindow view, bool state)
		{
			// The flag is stored even without a selector, so ActivatePolygonSelection honours it
			// once the selector exists.
			mySupportPolygonSelection = state;
			if (mySelector == null) {
				return;
			}
			if (state) {
				mySelector.LocalizeObject (mySelector);
				// The selector's tool strip items are inserted directly after the Reset action.
				view.InsertToolStripItems (view.GetActionPosition (ViewWindow.ViewWindowAction.Reset) + 1, mySelector.GetToolStripItems (), false);
			} else {
				view.RemoveToolStripItems (mySelector.GetToolStripItems ());
				// Disabling support while a polygon is active falls back to point mode so the
				// selector is not left in an unusable mode.
				if (mySelector.Mode == SelectionMode.Polygon) {
					mySelector.Mode = SelectionMode.Point;
				}
			}
		}

		/// <summary>
		/// Activates or deactivates polygon selection mode
		/// </summary>
		/// <param name="state">Enable or disable polygon selection mode</param>
		public void ActivatePolygonSelection (bool state)
		{
			// Polygon mode can only be switched on after SupportPolygonSelection(true).
			if (!mySupportPolygonSelection || mySelector == null) {
				return;
			}

			if (state) {
				mySelector.Mode = SelectionMode.Polygon;
			} else {
				mySelector.Mode = SelectionMode.Point;
			}
		}

		/// <summary>
		/// Check if polygon selection is supported
		/// </summary>
		/// <returns>True if supported, False otherwise</returns>
		public bool IsSupportPolygonSelection ()
		{
			return mySupportPolygonSelection;
		}

		/// <summary>
		/// Check if polygon selection is activated
		/// </summary>
		/// <returns>True if activated, False otherwise</returns>
		public bool IsPolygonSelectionActive ()
		{
			return mySelector != null && mySelector.Mode == SelectionMode.Polygon ? true : false;
		}

		/// <summary>
		/// This event is thrown after the selector has changed its internal mode
		/// </summary>
		public event EventHandler SelectionModeChanged;

		protected void raise_SelectionModeChanged (object value0, EventArgs value1)
		{
			EventHandler handler = null;
			handler = SelectionModeChanged;

			if (handler != null) {
				handler (value0, value1);
			}
		}

		public event EventHandler Activated;

		protected void raise_Activated (object value0, EventArgs value1)
		{
			EventHandler handler = null;
			handler = Activated;

			if (handler != null) {
				handler (value0, value1);
			}
		}

		public event EventHandler<ClickEventArgs> PointClicked;

		protected void raise_PointClicked (object value0, ClickEventArgs value1)
		{
			EventHandler<ClickEventArgs> handler = null;
			handler = PointClicked;

			if (handler != null) {
				handler (value0, value1);
			}
		}
		public event EventHandler<ClickEventArgs> PointMoved;

		protected void raise_PointMoved (object value0, ClickEventArgs value1)
		{
			EventHandler<ClickEventArgs> handler = null;
			handler = PointMoved;

			if (handler != null) {
				handler (value0, value1);
			}
		}

		public event EventHandler<ClickEventArgs> PointDragged;

		protected void raise_PointDragged (object value0, ClickEventArgs value1)
		{
			EventHandler<ClickEventArgs> handler = null;
			handler = PointDragged;

			if (handler != null) {
				handler (value0, value1);
			}
		}

		/// <summary>
		/// Activations are counted. Only the first one subscribes the point handlers and detaches
		/// the selector, and only the call that brings the count back to 0 reverses this. Nested
		/// users must pair true and false calls.
		/// </summary>
		public void ActivateExternalPointClickedHandler (bool raisePointClicked)
		{
			if (raisePointClicked) {
				if (myExternalHandlerCounter == 0) {
					myViewPort.MouseClick += OnMouseClick;
					myViewPort.MouseMove += OnMouseMove;
					if (mySelector != null) {
						mySelector.Detach ();
					}
				}
				myExternalHandlerCounter++;
			} else {
				myExternalHandlerCounter--;
				// An extra false call is clamped at zero and changes no subscriptions.
				if (myExternalHandlerCounter < 0) {
					myExternalHandlerCounter = 0;
				} else if (myExternalHandlerCounter == 0) {
					myViewPort.MouseClick -= OnMouseClick;
					myViewPort.MouseMove -= OnMouseMove;
					// MouseUp is removed before it is added so the popup handler is never
					// subscribed twice.
					myViewPort.MouseUp -= OnMouseUp;
					if (mySelector != null) {
						mySelector.Attach ();
					}
					myViewPort.MouseUp += OnMouseUp;
				}
			}
		}

		public bool IsExternalHandlerActive ()
		{
			return myExternalHandlerCounter > 0 ? true : false;
		}

		/// <summary>
		/// The native display context of this view; null until CreateContexts.
		/// </summary>
		internal AISObject_DisplayContext* DisplayContext {
			get { return myContext; }
		}

		public SurfaceDisplayer DisplayerSurfaces {
			get { return mySurfaceDisplayer; }
		}

		public PrimitiveDisplayer DisplayerPrimitives {
			get { return myPrimitiveDisplayer; }
		}

		public DynamicHilightPolicy DynamicHilight {
			get {
				if (mySelector != null) {
					return mySelector.DynamicHilight;
				}
				// Without a selector, dynamic highlighting is reported as off.
				return DynamicHilightPolicy.Off; ;
			}
			set {
				if (mySelector != null) {
					mySelector.DynamicHilight = value;
				}
			}
		}

		public ViewUpdateMode UpdateMode {
			get { return myUpdateMode; }
			set { myUpdateMode = value; }
		}

		public bool ToggleSelectionMode {
			get {
				if (mySelector != null) {
					return mySelector.ToggleSelectionMode;
				}
				return false;
			}
			set {
				if (mySelector != null) {
					mySelector.ToggleSelectionMode = value;
				}
			}
		}

		/// <summary>
		/// computes the 3d-coordinates of a point lying on the top of the model
		/// </summary>
		/// <param name="theObjectIDs">list of the model IDs</param>
		/// <param name="theTolerance">tolerance</param>
		public bool GetPointOnNisObject (IList<int> theObjectIDs, double theTolerance, ref double theX, ref double theY, ref double theZ)
		{
			int picked;
			return GetPointOnNisObject (theObjectIDs, theTolerance, ref theX, ref theY, ref theZ, out picked);
		}
		/// <summary>
		/// gets the picked component from the objects by its IDs and a (X/Y)-point
		/// </summary>
		/// <param name="theObjectIDs">a list of the objects (components)</param>
		/// <param name="theX">X-coordinate</param>
		/// <param name="theY">Y-coordinate</param>
		/// <param name="thePickedX">the X-coordinate of the point</param>
		/// <param name="thePickedY">the Y-coordinate of the point</param>
		/// <param name="thePickedZ">the Z-coordinate of the point</param>
		/// <returns>object ID of the picked component</returns>
		public int GetPicked (IList<int> theObjectIDs, int theX, int theY, out double thePickedX, out double thePickedY, out double thePickedZ)
		{
			// nextPicked starts at any value other than -1 so the loop body runs at least once.
			int result = -1, nextPicked = -6;
			thePickedX = thePickedY = thePickedZ = 0;
			IList<int> picked = new List<int> ();
			// Each pick at the same pixel that is not in theObjectIDs is made unselectable, so the
			// next pick returns the object beneath it. The loop ends on the first match or when
			// nothing more is hit (-1).
			for (; nextPicked != -1; ) {
				// The out coordinates always come from the last pick, so when no match is found
				// they belong to the last hit or to the empty pick.
				nextPicked = myViewPort.GetPicked (theX, theY, true, out thePickedX, out thePickedY, out thePickedZ);
				if (nextPicked != -1) {
					if (theObjectIDs.Contains (nextPicked)) {
						result = nextPicked;
						break;
					}
					SetSelectable (nextPicked, false);
					picked.Add (nextPicked);
				}
			}
			// Every object disabled during the search is made selectable again, whether or not a
			// match was found.
			foreach (int shape in picked) {
				SetSelectable (shape, true);
			}
			return result;
		}

		/// <summary>
		/// This event is thrown every time the viewScene reports a change
		/// </summary>
		public event EventHandler<EventArgs> ObjectChanged;

		protected void raise_ObjectChanged (object value0, EventArgs value1)
		{
			EventHandler<EventArgs> handler = null;
			handler = ObjectChanged;

			if (handler != null) {
				handler (value0, value1);
			}
		}

		#region public methods

		/// <summary>
		/// Converts screen coordinates to viewport coordinates sorted towards 'InsetZY' planes.
		/// </summary>
		/// <param name="theScreenX">X coordinate of point (screen coordinates)</param>
		/// <param name="theScreenY">Y coordinate of point (screen coordinates)</param>
		/// <param name="theViewX">X coresponding coordinate of point (viewport coordinates)</param>
		/// <param name="theViewY">Y coresponding coordinate of point (viewport coordinates)</param>
		/// <param name="theViewZ">Z coresponding coordinate of point (viewport coordinates)</param>
		/// <returns>True if convert was successful, False otherwise</returns>
		public bool ConvertScreenToWorldCoords (int theScreenX, int theScreenY, out double theViewX, out double theViewY, out double theViewZ)
		{
			return ConvertScreenToWorldCoords (theScreenX, theScreenY, out theViewX, out theViewY, out theViewZ, false);
		}

		/// <summary>
		/// Detaches the view and it's events
		/// </summary>
		public void Detach ()
		{
			// All viewport handlers added by this class are removed, including any that are
			// currently not subscribed.
			if (myViewPort != null) {
				myViewPort.Detach ();
				myViewPort.HandleCreated -= OnHandleCreated;
				myViewPort.MouseUp -= OnMouseUp;
				myViewPort.ViewProjectionChanged -= OnProjectionChanged;
				myViewPort.GotFocus -= OnViewFocused;
				myViewPort.MouseClick -= OnMouseClick;
				myViewPort.MouseMove -= OnMouseMove;
			}
			if (mySelector != null) {
				mySelector.Detach ();
			}
			if (myViewScene != null) {
				myViewScene.Detach ();
			}
		}

		/// <summary>
		/// Removes all selection presentations
		/// </summary>
		public void ResetSelectionPreview ()
		{
			if (mySelector != null) {
				mySelector.ResetPresention ();
			}
		}

		/// <summary>
		/// Emulates clicking of "Back" button
		/// </summary>
		public void RollBackPolygonSelection ()
		{
			if (mySelector != null) {
				mySelector.ClickBtnBack ();
			}
		}

		/// <summary>
		/// Emulates clicking of "Select" button
		/// </summary>
		public void ConfirmPolygonSelection ()
		{
			if (mySelector != null) {
				mySelector.ClickBtnSelect ();
			}
		}

		/// <summary>
		/// Emulates clicking of "Cancel" button
		/// </summary>
		public void CancelPolygonSelection ()
		{
			if (mySelector != null) {
				mySelector.ClickBtnCancel ();
			}
		}

		/// <summary>
		/// Localize view control after CurrentCulture was changed. Return true if should foreign ILocalizable objects should be localized.
		/// </summary>
		public virtual bool LocalizeObject ()
		{
			bool result = true;
			if (mySelector != null) {
				mySelector.LocalizeObject (this);
			}
			return result;
		}

		/// <summary>
		/// Converts a distance of pixels to a distance in world coordinates (mil)
		/// </summary>
		/// <param name="theDis">Desired pixel distance</param>
		/// <returns>Distance in mil</returns>
		public double ConvertPixelsToMil (int theDis)
		{
			double result = -1;
			// -1 is returned when the viewport has no view.
			if (Module1.IsTransientNull ((Handle_Standard_Transient*)myViewPort.GetView ()) == 0) {
				result = Module1.ConvertPixelsToMil ((V3d_View*)Module1.GetNisView (myViewPort.GetView ()), theDis);
			}
			return result;
		}
		#endregion public methods

		/// <summary>
		/// Disposes of this object and frees resources.
		/// </summary>
		/// <param name="theDisposing">True if called from Dispose(), false if called from the finalizer</param>
		protected virtual void Dispose (bool theDisposing)
		{
			if (theDisposing) {
				dispose (true);
				GC.SuppressFinalize (this);
			} else {
				dispose (false);
			}
		}

		/// <summary>
		/// Disposes of this object and frees resources.
		/// </summary>
		/// <param name="theIsExplicitDestruction">If this parameter is true - than dispose() is explicitly called </param>
		private void dispose (bool theIsExplicitDestruction)
		{
			// Queued display requests are dropped together with the contexts they would be shown
			// in.
			myPendingDisplays.Clear ();

			if (myContext != null) {
				// The viewport and scene views are removed from the context before the context is
				// deleted.
				Handle_NIS_View* theView = myViewPort.GetView ();

				if (Module1.IsTransientNull ((Handle_Standard_Transient*)theView) == 0) {
					Module1.RemoveView (myContext, theView);

					if (mySurfaceDisplayer != null)
						mySurfaceDisplayer.DetachView (theView);
					if (myPrimitiveDisplayer != null)
						myPrimitiveDisplayer.DetachView (theView);
				}

				if (myViewScene != null) {
					Module1.RemoveView (myContext, myViewScene.GetView ());
				}
				// The selection context was created from the display context, so it is deleted
				// first. Both pointers are set to null so a second dispose skips the native calls.
				if (mySelection != null) {
					AISSelect_SelectionContext* selection = mySelection;
					if (selection != null) {
						Module1.DeleteSelectionContext (selection, 1u);
					}

					mySelection = null;
				}

				AISObject_DisplayContext* context = myContext;
				if (context != null) {
					Module1.DeleteDisplayContext (context, 1u);
				}

				myContext = null;
			}
		}

		/// <summary>
		///  right mouse button press event reaction
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnMouseUp (object sender, MouseEventArgs args)
		{
			// Only a plain Alt is excluded. Alt combined with another modifier still requests the
			// popup.
			if (args.Button == MouseButtons.Right && Control.ModifierKeys != Keys.Alt) {
				raisePopupRequested (myViewPort, args.X, args.Y);
			}
		}

		private void OnMouseClick (object sender, MouseEventArgs args)
		{
			// Clicks are not reported while the viewport reports a view action.
			if (args.Button == MouseButtons.Left && !myViewPort.IsViewAction ()) {
				double Xv, Yv, Zv;
				ConvertScreenToWorldCoords (args.X, args.Y, out Xv, out Yv, out Zv);
				raise_PointClicked (this, new ClickEventArgs (Xv, Yv, Zv, args.X, args.Y));
			}
		}

		private void OnMouseMove (object sender, MouseEventArgs args)
		{
			if (!myViewPort.IsViewAction ()) {
				double Xv, Yv, Zv;
				ConvertScreenToWorldCoords (args.X, args.Y, out Xv, out Yv, out Zv);
				// Any button state other than the left button alone, including no button, is
				// reported as a plain move.
				if (Control.MouseButtons == MouseButtons.Left) {
					raise_PointDragged (this, new ClickEventArgs (Xv, Yv, Zv, args.X, args.Y));
				} else {
					raise_PointMoved (this, new ClickEventArgs (Xv, Yv, Zv, args.X, args.Y));
				}
			}
		}
		/// <summary>
		/// reaction for selection in the 3d-view
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void On3DSelectionChanged (object sender, MouseEventArgs args)
		{
			if (Module1.IsDisplayContextNull (myContext) != 0) {
				// In sub-shape mode the local selection event carries the selected sub-shape and
				// the pixel position. All other modes raise the general selection event.
				if (Module1.GetSelectMode (mySelection) == AISSelect_SelectionContext.SelectMode.Subshape) {
					raise_LocalSelectionChanged (this, new LocalSelectionEventArgs (LocalSelected (), args.X, args.Y, (Handle_V3d_View*)myViewPort.GetView ()));
				} else {
					raiseSelectionChanged ();
				}
			}
		}

		private void OnSelectionModeChanged (object sender, EventArgs e)
		{
			raise_SelectionModeChanged (this, null);
		}

		private void OnRotationStarted (object theSender, EventArgs theArgs)
		{
			if (myContext != null) {
				Module1.StartedTransform (myContext);
			}
		}

		private void OnProjectionChanged (object theSender, EventArgs theArgs)
		{
			if (myContext != null) {
				Module1.ProjectionChanged (myContext);
			}
		}

		private void OnViewFocused (object theSender, EventArgs theArgs)
		{
			raise_Activated (this, EventArgs.Empty);
		}

		#region contexts and views

		private AISObject_DisplayContext* createDisplayContext (bool theCreateNIS, bool theIsView3d)
		{
			AISObject_DisplayContext* aContext = Module1.CreateDisplayContext (theCreateNIS ? 1u : 0u, theIsView3d ? 1u : 0u);
			if (aContext != null) {
				myViewPort.SetContext (aContext);
				Module1.ShowMachineModel (aContext, myShowMachineModel ? 1u : 0u);
				Quantity_Color aColor;
				Util.ToQuantityColor (&aColor, mySelectionColor);
				Module1.SetSelectionColor (aContext, &aColor);
			}
			return aContext;
		}

		private AISSelect_SelectionContext* createSelectionContext (AISObject_DisplayContext* theContext)
		{
			return Module1.CreateSelectionContext (theContext);
		}

		private void setTolerancesToContext (IProgressable theProgress)
		{
			if (myContext != null)
				Module1.SetTolerances (myContext, myTolerance, myAngleTol, Module1.createProgressableCallback (theProgress));
		}

		/// <summary>
		/// A viewport or scene got its window: its native view is made on it and joined to the
		/// context; then the displays that waited for the viewport are made.
		/// </summary>
		private void OnHandleCreated (object theSender, EventArgs theArgs)
		{
			ViewControl aControl = theSender as ViewControl;
			if (aControl == null || myContext == null)
				return;

			aControl.SetContext (myContext);
			aControl.InitView (Module1.CreateView (myContext, aControl.Handle));
			Handle_NIS_View* aView = aControl.GetView ();
			if (aControl == myViewPort && Module1.IsTransientNull ((Handle_Standard_Transient*)aView) == 0) {
				mySurfaceDisplayer.AttachView (aView);
				myPrimitiveDisplayer.AttachView (aView);
			}
			setTolerancesToContext (null);

			if (aControl == myViewPort) {
				List<PendingDisplays> aPendings = new List<PendingDisplays> (myPendingDisplays);
				myPendingDisplays.Clear ();
				foreach (PendingDisplays aPending in aPendings)
					Display (aPending.ObjectIDs, aPending.DisplayMode, aPending.AColor, aPending.Parameter, aPending.Progressable, true);
			}
		}

		/// <summary>
		/// Re-computes the displayed objects among the given ones after they were moved or rotated.
		/// </summary>
		public void UpdateTransformation (IEnumerable<int> theObjectIDs, IProgressable theProgress, bool theIsFinished)
		{
			if (myContext == null)
				return;
			foreach (int anId in theObjectIDs)
				if (IsDisplayed (anId))
					Module1.UpdateTransformation (myContext, anId, theIsFinished ? 1u : 0u);
			if (theIsFinished)
				FinishTransformation ();
			objectsChanged (true);
		}

		/// <summary>
		/// Computes the point on top of the first of the given displayed objects that lies under
		/// the point; thePicked is that object, -1 if none.
		/// </summary>
		public bool GetPointOnNisObject (IList<int> theObjectIDs, double theTolerance, ref double theX, ref double theY, ref double theZ, out int thePicked)
		{
			thePicked = -1;
			if (myContext == null)
				return false;
			foreach (int anId in theObjectIDs) {
				if (IsDisplayed (anId) && Module1.GetPointOnObject (myContext, anId, theTolerance, ref theX, ref theY, ref theZ) != 0) {
					thePicked = anId;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Converts screen coordinates to world coordinates, on the grid if asked and snapping is on.
		/// </summary>
		public bool ConvertScreenToWorldCoords (int theScreenX, int theScreenY, out double theViewX, out double theViewY, out double theViewZ, bool theIsOnGrid)
		{
			theViewX = theViewY = theViewZ = 0;
			Handle_NIS_View* aView = myViewPort.GetView ();
			if (Module1.IsTransientNull ((Handle_Standard_Transient*)aView) != 0)
				return false;
			return Module1.ConvertToWorld (Module1.GetNisView (aView), theScreenX, theScreenY, theIsOnGrid && mySnapToGrid ? 1u : 0u, out theViewX, out theViewY, out theViewZ) != 0;
		}

		/// <summary>
		/// The sub-shapes of the local selection.
		/// </summary>
		private ShapeCollector LocalSelected ()
		{
			ShapeCollector aShapes = new ShapeCollector ();
			for (int anIndex = 0; anIndex < Module1.GetLocalSelectedCount (mySelection); anIndex++)
				aShapes.AddShape (Module1.GetLocalSelected (mySelection, anIndex));
			return aShapes;
		}

		#endregion contexts and views

		#region private/protected data

		private class PendingDisplays
		{
			public IList<int> ObjectIDs;
			public int DisplayMode;
			public Color AColor;
			public object Parameter;
			public IProgressable Progressable;
			public PendingDisplays (IList<int> theObjs, int theDisplayMode, Color theColor, object theParameter, IProgressable theProgress)
			{
				ObjectIDs = theObjs;
				DisplayMode = theDisplayMode;
				AColor = theColor;
				Parameter = theParameter;
				Progressable = theProgress;
			}
		}

		IList<PendingDisplays> myPendingDisplays;

		protected AISObject_DisplayContext* myContext;
		protected AISSelect_SelectionContext* mySelection;
		protected Selector mySelector;
		protected SurfaceDisplayer mySurfaceDisplayer;
		protected PrimitiveDisplayer myPrimitiveDisplayer;

		private Color myRectColor;
		private double myRectTrans;
		private bool mySupportPolygonSelection;
		private SelectionMode mySavedMode;

		bool mySnapToGrid;

		int myExternalHandlerCounter;

		ViewType myType;
		ViewPort myViewPort;
		ViewScene myViewScene;

		uint myIsTPJumps;
		double myTolerance;
		double myAngleTol;
		ToolpathSelectionMode myToolpathMode;
		uint myIsPritalio;

		ViewUpdateMode myUpdateMode;
		int mySuspendedCount;
		ViewUpdateMode mySuspendedUpdateMode;
		bool myUpdateZRange;
		bool myShowMachineModel;
		Color mySelectionColor = Color.Red;

		#endregion private/protected data

		/// <summary>
		/// Shows a displayed body with its outer faces in one color and its inner faces in another.
		/// The display context keeps one color per object: the body is displayed again in its mode
		/// in the outer color.
		/// </summary>
		public void RecoloredSurface (int theObjectId, Color theOuterColor, Color theInnerColor)
		{
			if (myContext == null)
				return;
			Quantity_Color aColor;
			Util.ToQuantityColor (&aColor, theOuterColor);
			Module1.DisplayObject (myContext, theObjectId, Module1.GetDisplayMode (myContext, theObjectId), &aColor);
		}

		/// <summary>
		/// Shows the change of a layer in this view: its objects are shown or erased with the layer
		/// (theIsUpdateVis) or displayed again in its color (theIsForceDisplay), with the tolerances
		/// of the quality setting; made selectable with the layer or not (theIsUpdateSel); and the
		/// view is updated (theIsUpdateView).
		/// </summary>
		public void processLayerChanged (int theLayerId, bool theIsUpdateVis, bool theIsUpdateSel, bool theIsForceDisplay, bool theIsUpdateView, PerformanceQualitySettings theQuality)
		{
			OccDocument aDocument = Document as OccDocument;
			if (aDocument == null)
				return;
			LayerModel aLayers = new LayerModel (aDocument);
			IList<int> anObjects = aLayers.GetAllReferencedObjects (theLayerId);
			if (theIsUpdateVis && !aLayers.GetIsVisible (theLayerId))
				EraseObjects (anObjects, null);
			else if (theIsUpdateVis || theIsForceDisplay) {
				SetTolerances (theQuality, null);
				Display (anObjects, aLayers.GetVisuMode (theLayerId), aLayers.GetDColor (theLayerId), null);
			}
			if (theIsUpdateSel)
				foreach (int anObject in anObjects)
					SetSelectable (anObject, aLayers.GetIsSelectable (theLayerId));
			if (theIsUpdateView)
				UpdateView ();
		}

		/// <summary>
		/// Shows the change of a layer as processLayerChanged does, with the view's current
		/// tolerances: its objects are erased with a hidden layer or displayed again.
		/// </summary>
		public void RedisplayLayer (int theLayerId, bool theIsUpdateVis, bool theIsUpdateSel, bool theIsForceDisplay, bool theIsUpdateView, IProgressable theProgress)
		{
			OccDocument aDocument = Document as OccDocument;
			if (aDocument == null)
				return;
			LayerModel aLayers = new LayerModel (aDocument);
			IList<int> anObjects = aLayers.GetAllReferencedObjects (theLayerId);
			if (theIsUpdateVis && !aLayers.GetIsVisible (theLayerId))
				EraseObjects (anObjects, null);
			else if (theIsUpdateVis || theIsForceDisplay)
				Redisplay (anObjects, theProgress);
			if (theIsUpdateSel)
				foreach (int anObject in anObjects)
					SetSelectable (anObject, aLayers.GetIsSelectable (theLayerId));
			if (theIsUpdateView)
				UpdateView ();
		}

		/// <summary>
		/// The kind of view given at construction: the display and selection controllers pick views by it.
		/// </summary>
		public override ViewType Type ()
		{
			return myType;
		}

		// View settings the stand-in renderer does not draw: the view controller keeps them as set.
		public bool DeleteAndMoveEnabled { get; set; }

		public bool IsActive { get; set; }

		public IDictionary<int, object> ViewSettings { get; } = new Dictionary<int, object> ();

		public IDictionary<int, object> OverlaySettings { get; } = new Dictionary<int, object> ();

		public bool IsXRayProjection { get; private set; }
		public double XRayFrontOffset { get; private set; }
		public double XRayBackOffset { get; private set; }
		public int XRayLevels { get; private set; }
		public Color XRayBackColor { get; private set; }
		public Color XRayFrontColor { get; private set; }

		public void XRayProjection (bool theIsEnabled, double theFrontOffset, double theBackOffset, int theLevels, Color theBackColor, Color theFrontColor)
		{
			IsXRayProjection = theIsEnabled;
			XRayFrontOffset = theFrontOffset;
			XRayBackOffset = theBackOffset;
			XRayLevels = theLevels;
			XRayBackColor = theBackColor;
			XRayFrontColor = theFrontColor;
		}

		public bool IsLayersAsOverlays { get; private set; }

		public void ManageLayersAsOverlays (bool theIsEnabled)
		{
			IsLayersAsOverlays = theIsEnabled;
		}

		public bool IsAntialiasing { get; private set; }

		public void Antialiasing (bool theIsEnabled)
		{
			IsAntialiasing = theIsEnabled;
		}

		public bool IsAllTransparentObjects { get; private set; }

		public void DisplayedAllTransparentObjects (bool theIsAllTransparent)
		{
			IsAllTransparentObjects = theIsAllTransparent;
		}

		/// <summary>
		/// Displays an object in the given color, in its display mode.
		/// </summary>
		public void SetColor (int theObjectId, Color theColor)
		{
			if (myContext == null)
				return;
			Quantity_Color aColor;
			Util.ToQuantityColor (&aColor, theColor);
			Module1.DisplayObject (myContext, theObjectId, Module1.GetDisplayMode (myContext, theObjectId), &aColor);
		}

		/// <summary>
		/// Converts world coordinates to the pixel of the view they are shown at.
		/// </summary>
		public bool ConvertWorldToScreenCoords (double theX, double theY, double theZ, out int theScreenX, out int theScreenY)
		{
			theScreenX = theScreenY = 0;
			Handle_NIS_View* aView = myViewPort.GetView ();
			if (Module1.IsTransientNull ((Handle_Standard_Transient*)aView) != 0)
				return false;
			return Module1.ConvertToScreen (Module1.GetNisView (aView), theX, theY, theZ, out theScreenX, out theScreenY) != 0;
		}

		/// <summary>
		/// Makes the temporary copies of the displayed objects among the given ones that follow a
		/// move until UpdateTransformation finishes it.
		/// </summary>
		public void CreateTempObjectsForTransformation (IEnumerable<int> theObjectIDs)
		{
			if (myContext == null)
				return;
			foreach (int anId in theObjectIDs)
				if (IsDisplayed (anId))
					Module1.CreateTransformationCopy (myContext, anId);
		}

		#region Operation radius
		/// <summary>
		/// The radius of the tool operations shown in this view, in length units, as the product
		/// UI layer (034) sets it from the preferences.
		/// </summary>
		public double OperationRadius { get; set; }
		#endregion
	}
}

/*
 * Runs an interactive operation that creates a new text object or edits an existing one, using a
 * form for text, font, position, alignment and layer, and a 2D view for placing the text with the
 * mouse. Starting fills the form's layer and text lists, loads the selected text object or
 * defaults, shows the form and hooks mouse handlers on the viewport. Stopping unhooks them and
 * removes the temporary box and point primitives. Form edits, clicks and drags update the form's
 * position, mark the data as modified and redraw the preview. Applying validates the input,
 * creates or updates the object inside a transaction, raises an event and reselects the object.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CAAManager.SelectionUtilities;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Edits one text object at a time, whose id is held in myObjectID; BaseModel.InvalidID there
	/// means the form is set up to create a new text.
	/// </summary>
	internal sealed class OperationDefineText : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		/// <summary>
		/// Negative id given to the first destination-layer entry; getDestinationLayer takes it as
		/// a request to create a layer named PredefinedDestLayerName.
		/// </summary>
		private const int NewLayer = -101;
		private const string PredefinedDestLayerName = "TextLayer";

		private Color myBoxColor;
		private Color myPointColor;
		/// <summary>
		/// Ids of the temporary box and point primitives, or InvalidID when none exists;
		/// displayTextBox creates them on demand and suspendOperation removes them.
		/// </summary>
		private int myBoxPrsID;
		private int myPointPrsID;
		/// <summary>
		/// View mode of the working view, captured in startOperation and restored in stopOperation.
		/// </summary>
		private enViewMode myInitialViewMode;

		/// <summary>
		/// A new colour takes effect at the next displayTextBox call, which passes myBoxColor to
		/// the displayer.
		/// </summary>
		public Color BoundaryColor
		{
			get { return myBoxColor; }
			set { myBoxColor = value; }
		}

		/// <summary>
		/// Raised with the new text id and its layer id after a creation, or with only the layer id
		/// when a destination layer is created.
		/// </summary>
		public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs> NewObjectsCreated;
		/// <summary>
		/// Raised after an update has been committed, with the working view type and the edited
		/// text id.
		/// </summary>
		public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;

		// data model support
		private TextModel myModel;
		/// <summary>
		/// Both models follow the controller's current document through onDocumentSet.
		/// </summary>
		private LayerModel myLayerModel;

		private int myObjectID;
		/// <summary>
		/// Set by form edits and mouse placement, cleared by displayObjectData and at the end of
		/// onViewApply; selectTextObject checks it to offer saving before switching objects.
		/// </summary>
		private bool myModified;

		// Event handling
		private RectangleF myTextBox;
		/// <summary>
		/// 2D view taken at start; while it is null, no mouse handler is attached and nothing is
		/// drawn.
		/// </summary>
		private ViewController myView;
		/// <summary>
		/// The delegates are kept so that the same instances are removed as were added.
		/// </summary>
		private EventHandler<ClickEventArgs> myPointDraggedHandler;
		private MouseEventHandler myMouseDownHandler;
		private MouseEventHandler myMouseUpHandler;
		private MouseEventHandler myMouseMoveHandler;
		/// <summary>
		/// Displayer update mode in force before a drag, put back on mouse up.
		/// </summary>
		private ViewUpdateMode mySavedMode;
		/// <summary>
		/// True from the start of a drag in onMouseMove until the next mouse up.
		/// </summary>
		private bool myHandlerActivated;
		/// <summary>
		/// Screen point of the last left press, or of the last handled drag position; Point.Empty
		/// means no point is tracked.
		/// </summary>
		private Point myPickPoint;
		/// <summary>
		/// Screen distance from the anchor to the pressed point, subtracted while dragging so the
		/// anchor does not jump under the cursor. Example: anchor at (100,50), press at (110,58)
		/// gives (10,8); a drag to (130,70) puts the anchor at the world point of (120,62).
		/// </summary>
		private Point myOffset;

		/// <summary>
		/// Builds the form, subscribes to its change events, creates both models on the current
		/// document and follows later document changes.
		/// </summary>
		public OperationDefineText()
            : base( (int)OperationID.DefineText )
		{
			this.myBoxColor = Color.LightGreen;
			this.myPointColor = Color.Yellow;

			myBoxPrsID = BaseModel.InvalidID;
			myPointPrsID = BaseModel.InvalidID;

			myObjectID = BaseModel.InvalidID;

			FormDefineText frm = new FormDefineText();
			base.OperationView = frm;
			frm.FontAttributesChanged += onFontChanged;
			frm.PositionChanged += onTextPositionChanged;
			frm.SizeChanged += onTextSizeChanged;
			frm.TextObjectChanged += onTextObjectChanged;

			// The as cast yields null when the document is not an OccDocument, and the models then
			// start without a document.
			OccDocument doc = UILogicController.Document as OccDocument;
				
			myModel = new TextModel( doc );
			myLayerModel = new LayerModel( doc );

			// observe the controller
			UILogicController.Instance.DocumentSet += onDocumentSet;

			// Created once, so the += in resumeOperation and the -= in suspendOperation refer to
			// the same instances.
			myMouseDownHandler = new MouseEventHandler( onMouseDown );
			myMouseUpHandler = new MouseEventHandler( onMouseUp );
			myMouseMoveHandler = new MouseEventHandler( onMouseMove );
			myPointDraggedHandler = new EventHandler<ClickEventArgs>( this.onPointDragged );
			myHandlerActivated = false;
		}
		
		/// <summary>
		/// Null args or a document of another type leave both models with a null document.
		/// </summary>
		private void onDocumentSet( object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args )
		{
			OccDocument doc = null;

			if( args != null )
			{
				doc = args.Document as OccDocument;
			}

			myModel.Document = doc;
			myLayerModel.Document = doc;
		}
		// IOperationController implementations
		protected override void startOperation()
		{
			// The view must be set before displayObjectData and resumeOperation, which draw into
			// it and hook its viewport.
			myView = OperationUtilities.GetView2D();

			initDataModelObjects();

			// use the selected text object as default
			int textObjectID = BaseModel.InvalidID;

			// Only a selection holding exactly one text object preselects it; none or several
			// start the form in new-text mode.
			IDictionary<ObjectType, IList<int>> selected = UILogicController.SelectionController.SelectedByTypes();
			if( selected.ContainsKey( ObjectType.Text ) && ( selected[ ObjectType.Text ].Count == 1 ) )
			{
				textObjectID = selected[ ObjectType.Text ][ 0 ];
			}

			displayObjectData( textObjectID );

			base.OperationView.ShowView( UILogicController.MainFrame );

			resumeOperation();

			// The view mode read here is restored when the operation stops.
			ViewWindow workingView = ( UILogicController.MainFrame.GetView( ViewType.Working ) as TabWindow ).View;

			//memory current view mode
			myInitialViewMode = workingView.GetViewPort().ViewMode;
			workingView.ChangeViewMode( myInitialViewMode);
		}
		/// <summary>
		/// Nothing is done on abort or commit; the transactions are opened and closed inside
		/// onViewApply.
		/// </summary>
		protected override void abortOperation()
		{
		}
		protected override void commitOperation()
		{
		}
		protected override void stopOperation()
		{
			// Unhooks the mouse handlers and removes the preview before the view mode is restored.
			suspendOperation();

			ViewWindow workingView = ( UILogicController.MainFrame.GetView( ViewType.Working ) as TabWindow ).View;
			workingView.ChangeViewMode(myInitialViewMode);
		}

		/// <summary>
		/// Hooks the mouse, drops any tracked pick point and redraws the preview using the last
		/// measured size rather than measuring the text again.
		/// </summary>
		protected override void resumeOperation()
		{
			if( myView != null )
			{
				myView.VPort.MouseDown += myMouseDownHandler;
				myView.VPort.MouseMove += myMouseMoveHandler;
				myView.VPort.MouseUp += myMouseUpHandler;

				myPickPoint = Point.Empty;
			}
			displayTextBox( false );
		}

		/// <summary>
		/// Unhooks the mouse and deletes both temporary primitives, resetting their ids so
		/// displayTextBox recreates them; the display context is refreshed only when something was
		/// removed.
		/// </summary>
		protected override void suspendOperation()
		{

			if( myView != null )
			{
				myView.VPort.MouseDown -= myMouseDownHandler;
				myView.VPort.MouseMove -= myMouseMoveHandler;
				myView.VPort.MouseUp -= myMouseUpHandler;

				bool hasChanged = false;
				if( myBoxPrsID != BaseModel.InvalidID )
				{
					myView.DisplayerPrimitives.RemoveTemporary( myBoxPrsID );
					myBoxPrsID = BaseModel.InvalidID;
					hasChanged = true;
				}
				if( myPointPrsID != BaseModel.InvalidID )
				{
					myView.DisplayerPrimitives.RemoveTemporary( myPointPrsID );
					myPointPrsID = BaseModel.InvalidID;
					hasChanged = true;
				}
				if( hasChanged == true )
				{
					myView.DisplayerPrimitives.UpdateTemporaryContext();
				}
			}
		}
		/// <summary>
		/// Refills both form lists while UserChange is false and sets it back to true when done.
		/// </summary>
		private void initDataModelObjects()
		{
			FormDefineText opView = OperationView as FormDefineText;

			opView.UserChange = false;
			opView.UpdateLanguage();

			// refill destination layers 
			IList<BaseDescriptorObject> layers = OperationUtilities.GetDocumentSortedLayers( true );
			int nbLayers = 0;
			if( layers != null )
			{
				nbLayers = layers.Count;
			}

			// Slot 0 holds the create-new-layer entry and the sorted layers follow; with 3 layers
			// the array has 4 entries, and with a null list it holds only the create entry.
			BaseDescriptorObject[] objs = new BaseDescriptorObject[ nbLayers + 1 ];
			objs[ 0 ] = new BaseDescriptorObject( NewLayer, TranslationController.tr( "IT_CREATE_NEW_LAYER", "OperationDefineText" ) );

			if( nbLayers > 0 )
			{
				layers.CopyTo( objs, 1 );
			}

			opView.InitDestinationLayers( objs );

			// refill text objects
			IDocument document = UILogicController.Document;

			IList<int> texts = document.GetObjects( ObjectType.Text );
			int nbTexts = 0;
			if( texts != null )
			{
				nbTexts = texts.Count;
			}

			// Slot 0 carries InvalidID, so picking it in the form leads selectTextObject into
			// new-text mode; document texts fill slots 1 onward.
			objs = new BaseDescriptorObject[ nbTexts + 1 ];
			objs[ 0 ] = new BaseDescriptorObject( BaseModel.InvalidID, TranslationController.tr( "IT_CREATE_NEW_TEXT", this ) );

			if( nbTexts > 0 )
			{
				int i = 1;
				foreach( int item in texts )
				{
					objs[ i++ ] = new BaseDescriptorObject( item, document.GetObjectName( item ) );
				}
			}
			opView.InitTextObjects( objs );

			opView.UserChange = true;
		}

		/// <summary>
		/// Font used for a new text and passed to the form as its base font.
		/// </summary>
		private FontParameters getDefaultFont()
		{
			FontParameters ret = new FontParameters( "Arial" );

			return ret;
		}

		/// <summary>
		/// Records the object id and fills the form either with defaults for a new text (current
		/// copper layer, empty string, default font, origin) or with the stored object's data, then
		/// clears the modified flag and measures the text again for the preview.
		/// </summary>
		private void displayObjectData( int theObjectID )
		{
			FormDefineText opView = OperationView as FormDefineText;

			myObjectID = theObjectID;

			IDocument document = UILogicController.Document;

			object txtObject = null;
			int layerID = BaseModel.InvalidID;
			string txtString = string.Empty;
			FontParameters font = this.getDefaultFont();
			Point2D pos = new Point2D( 0.0, 0.0 );

			if( myObjectID == BaseModel.InvalidID )
			{
				layerID = UILogicController.Instance.GetCurrentObject( ObjectType.CopperLayer );
			}
			else
			{
				txtObject = new BaseDescriptorObject( myObjectID, document.GetObjectName( myObjectID ) );
				layerID = myLayerModel.GetObjectLayer( myObjectID );
				txtString = myModel.GetTextString( myObjectID );
				font = myModel.GetFontParameters( myObjectID );
				double px, py;
				// If the position cannot be read, the form shows the origin.
				if( myModel.GetTextPosition( myObjectID, out px, out py ) )
				{
					pos.SetCoords( px, py );
				}
			}

			object layer = null;
			// Without a layer id the form's destination layer is set to null.
			if( layerID != BaseModel.InvalidID )
			{
				layer = new BaseDescriptorObject( layerID, document.GetObjectName( layerID ) );
			}

			opView.TextObject = txtObject;
			opView.DestinationLayer = layer;
			opView.BaseFont = font;
			opView.TextPosition = pos;
			opView.DisplayedText = txtString;

			myModified = false;

			displayTextBox( true );
		}

		/// <summary>
		/// Returns true only when the edited object actually changed; choosing the id already being
		/// edited returns false and does nothing.
		/// </summary>
		private bool selectTextObject( int theObjectID )
		{
			bool status = false;

			if( theObjectID != myObjectID )
			{
				myPickPoint = Point.Empty;

				status = true;
				// Yes applies the pending edits, and the switch goes ahead only if onViewApply
				// cleared the flag; a validation failure such as empty text leaves it set and
				// refuses the switch. No discards the edits, and Cancel refuses.
				if( myModified )
				{
					// ask if we should save it
					string title = TranslationController.tr( "FRM_SAVE", this );
					string message = TranslationController.tr( "MSG_SAVE_CHANGES", this );

					DialogResult qRes;
					qRes = CProMessageBox.ShowDialog(
						title,
						message,
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1 );
					if( qRes == DialogResult.Cancel )
					{
						status = false;
					}
					else if( qRes == DialogResult.Yes )
					{
						onViewApply( this, EventArgs.Empty );
						status = !myModified;
					}
				}
				if( status )
				{
					// A failure while loading the new object shows the exception and aborts the
					// whole operation.
					try
					{
						this.displayObjectData( theObjectID );
					}
					catch( Exception except )
					{
						CProMessageBox.ShowExceptionOn( OperationView as FormDefineText, except );
						this.Abort();
					}
				}
				// Runs whether or not the switch went ahead, so the document selection follows
				// myObjectID, which may have changed if Yes created a new text.
				if( myObjectID != BaseModel.InvalidID )
				{
					UILogicController.SelectionController.SetSelected( new List<int> { myObjectID } );
				}
				else
				{
					UILogicController.SelectionController.ClearSelected();
				}
			}
			return ( status );
		}
		
		/// <summary>
		/// Reacts only when exactly one text object is selected; other selections leave the form as
		/// it is.
		/// </summary>
		public override void SelectionChanged()
		{
			int hitObject = BaseModel.InvalidID;

			IDictionary<ObjectType, IList<int>> selected = UILogicController.SelectionController.SelectedByTypes();
			if( selected.ContainsKey( ObjectType.Text ) && ( selected[ ObjectType.Text ].Count == 1 ) )
			{
				hitObject = selected[ ObjectType.Text ][ 0 ];

				selectTextObject(hitObject);
			}
		}
		/// <summary>
		/// Applies the text chosen in the form; when the switch is refused, the form's choice is
		/// put back to the current object, or to null in new-text mode.
		/// </summary>
		private void onTextObjectChanged( object sender, EventArgs e )
		{
			FormDefineText opView = OperationView as FormDefineText;

			// check if the currently selected object has changed
			int hitObject = OperationUtilities.GetObjectID( opView.TextObject );
			bool stillValid = this.selectTextObject( hitObject );

			if( !stillValid )
			{
				if( hitObject != myObjectID )
				{
					object txtObject = null;
					if( myObjectID != BaseModel.InvalidID )
					{
						txtObject = new BaseDescriptorObject( myObjectID, UILogicController.Document.GetObjectName( myObjectID ) );
					}
					opView.TextObject = txtObject;
				}
			}
		}

		private void onViewClicked( object theSender, ClickEventArgs theArgs )
		{
			FormDefineText opView = OperationView as FormDefineText;

			if( theArgs != null && opView != null )
			{
				opView.TextPosition = new Point2D( theArgs.X, theArgs.Y );
				displayTextBox( false );
			}
		}

		/// <summary>
		/// On a visible viewport, a left press records the pick point and its offset from the
		/// anchor's screen position; if the anchor cannot be converted, the offset stays zero.
		/// </summary>
		private void onMouseDown( object sender, MouseEventArgs e )
		{
			if( myView.VPort.Visible == true && e.Button == MouseButtons.Left )
			{
				myPickPoint = Point.Empty;
				myOffset = Point.Empty;

				// remember the pick point on left button down
				// when it will become larger than the drag threshold,
				// the drag handlers will be activated.
				myPickPoint = e.Location;

				// at the same time, compute the offset from the coord point -
				// be it top left corner, center or bottom right corner
				FormDefineText opView = OperationView as FormDefineText;
				Point2D coord = opView.TextPosition;

				int screenX, screenY;
				if( myView.ConvertWorldToScreenCoords( coord.X, coord.Y, 0, out screenX, out screenY ) )
				{
					myOffset.X = e.X - screenX;
					myOffset.Y = e.Y - screenY;
				}
			}
		}

		/// <summary>
		/// A drag starts only with the left button held, no drag in progress and a press that
		/// landed inside the preview box; movement of a single pixel is enough.
		/// </summary>
		private void onMouseMove( object sender, MouseEventArgs e )
		{
			if( myView.VPort.Visible == true 
				&& e.Button == MouseButtons.Left && !myHandlerActivated && !myPickPoint.IsEmpty )
			{
				if( e.X != myPickPoint.X || e.Y != myPickPoint.Y )
				{
					// are we over the text object ?
					if( this.checkPointInside( myPickPoint ) )
					{
						myView.ActivateExternalPointClickedHandler( true );

						myView.PointDragged += myPointDraggedHandler;
						myHandlerActivated = true;
						// Redrawing is switched to manual for the drag, and the saved mode is
						// restored in onMouseUp.
						mySavedMode = myView.DisplayerPrimitives.UpdateMode;
						// suspend updates while dragging the text..
						myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.Manual;
					}
				}
			}
		}
		
		/// <summary>
		/// Ends a drag, or treats a release at exactly the press pixel as a click that moves the
		/// anchor to that world point; a release elsewhere without a drag changes nothing.
		/// </summary>
		private void onMouseUp( object sender, MouseEventArgs e )
		{
			if( myHandlerActivated )
			{
				// we were in dragging mode : get out
				myView.DisplayerPrimitives.UpdateMode = mySavedMode;
				myView.PointDragged -= myPointDraggedHandler;
				myView.ActivateExternalPointClickedHandler( false );

				myHandlerActivated = false;
			}
			else
			{
				// handle a click pick : snap the text on the cursor point
				if( !myPickPoint.IsEmpty )
				{
					if( myPickPoint.X == e.X && myPickPoint.Y == e.Y )
					{
						double px, py, pz;
						if( myView.ConvertScreenToWorldCoords( e.X, e.Y, out px, out py, out pz ) )
						{
							FormDefineText opView = OperationView as FormDefineText;
							opView.TextPosition = new Point2D( px, py );
							myModified = true;
							displayTextBox( false );

							// invalidate the tracking point
							myPickPoint = Point.Empty;
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves the anchor to the dragged pixel minus the press offset and stores that pixel, so
		/// repeated events at the same pixel are skipped.
		/// </summary>
		private void onPointDragged( object sender, ClickEventArgs args )
		{
			if( !myPickPoint.IsEmpty )
			{
				if( myPickPoint.X != args.XPixel || myPickPoint.Y != args.YPixel )
				{
					Point newPos = new Point( args.XPixel, args.YPixel );

					// compute the new coord of the object point

					double px, py, pz;
					if( myView.ConvertScreenToWorldCoords( newPos.X - myOffset.X, newPos.Y - myOffset.Y, out px, out py, out pz ) )
					{
						FormDefineText opView = OperationView as FormDefineText;
						opView.TextPosition = new Point2D( px, py );
						myModified = true;
						displayTextBox( false );

						// remember the last position noted
						myPickPoint = newPos;
					}
				}
			}
		}

		/// <summary>
		/// Redraws the anchor marker and the preview box. With theRecompute the text is measured
		/// again through the model; otherwise the last width and height are kept, so changing only
		/// the position keeps the size.
		/// </summary>
		private void displayTextBox( bool theRecompute )
		{
			if( myView == null )
			{
				return;
			}

			IList<double> x = new List<double>( 2 );
			IList<double> tb = new List<double>( 5 );

			FormDefineText opView = OperationView as FormDefineText;
			Point2D pos = opView.TextPosition;

			// set the loc to it...
			myTextBox.Location = new PointF( (float)pos.X, (float)pos.Y );


			// position of the point
			x.Add( pos.X );
			x.Add( pos.Y );

			double w, h;
			if( theRecompute == true )
			{
				if( !myModel.ComputeTextMetrics(
					opView.DisplayedText,
					opView.BaseFont,
					out w,
					out h ) )
				{
					// either empty text or something went wrong -
					// assume some default values
					h = opView.BaseSize;
					// Fallback size, for example a base size of 2 gives a box 10 wide and 2 high.
					w = h * 5;
				}
				myTextBox.Width = (float)w;
				myTextBox.Height = (float)h;
				// ignore the position
			}
			else
			{
				w = myTextBox.Width;
				h = myTextBox.Height;
				// keep also the position
			}

			// compute the top left corner
			double dx, dy;
			dx = dy = 0.0;

			// Without an offset the anchor is the rectangle's origin corner; alignments outside
			// the listed groups keep that placement. Example: w 50, h 10, anchor (0,0),
			// middle-center gives a box from (-25,-5) to (25,5).
			int alignment = opView.Alignment;
			if( alignment == TextModel.ALIGN_MIDDLE_LEFT
				|| alignment == TextModel.ALIGN_MIDDLE_CENTER
				|| alignment == TextModel.ALIGN_MIDDLE_RIGHT )
			{
				dy = -( h / 2 );
			}
			else if( alignment == TextModel.ALIGN_TOP_LEFT
				|| alignment == TextModel.ALIGN_TOP_CENTER
				|| alignment == TextModel.ALIGN_TOP_RIGHT )
			{
				dy = -h;
			}

			if( alignment == TextModel.ALIGN_TOP_CENTER
				|| alignment == TextModel.ALIGN_MIDDLE_CENTER
				|| alignment == TextModel.ALIGN_BOTTOM_CENTER )
			{
				dx = -( w / 2 );
			}
			else if( alignment == TextModel.ALIGN_TOP_RIGHT
				|| alignment == TextModel.ALIGN_MIDDLE_RIGHT
				|| alignment == TextModel.ALIGN_BOTTOM_RIGHT )
			{
				dx = -w;
			}

			myTextBox.Offset( (float)dx, (float)dy );

			// mirror it, based around the point coord,  that can be top left, bottom right, bottom left of center
			int mirrorValue = TextModel.GetMirrorValue( opView.Mirror );
			if( mirrorValue == TextModel.MIRROR_X )
			{
				myTextBox.Y = 2 * (float)pos.Y - myTextBox.Bottom;
			}
			else if( mirrorValue == TextModel.MIRROR_Y )
			{
				myTextBox.X = 2 * (float)pos.X - myTextBox.Right;
			}

			// Seven values are passed: the box edges, then the rotation angle and its pivot, the
			// anchor, so the displayer rotates this box.
			tb.Add( myTextBox.Left );
			tb.Add( myTextBox.Top );
			tb.Add( myTextBox.Right );
			tb.Add( myTextBox.Bottom );

			// add the rotation info, we want to rotate the previous box, not to recompute it
			tb.Add( opView.RotationAngle );
			tb.Add( pos.X );
			tb.Add( pos.Y );

			// get resources
			if( myBoxPrsID == BaseModel.InvalidID )
			{
				myBoxPrsID = myView.DisplayerPrimitives.CreateTemporary( GALDELIO.Core.UI.View3D.PrimitiveType.Box );
			}

			if( myPointPrsID == BaseModel.InvalidID )
			{
				myPointPrsID = myView.DisplayerPrimitives.CreateTemporary( GALDELIO.Core.UI.View3D.PrimitiveType.Point );
			}

			// A primitive whose creation returned InvalidID is skipped, and the display context is
			// still refreshed.
			if( myPointPrsID != BaseModel.InvalidID )
			{
				myView.DisplayerPrimitives.DisplayTemporaryPoint(
					myPointPrsID,
					x,
					myPointColor,
					8,
					GALDELIO.Core.UI.View3D.MarkerType.CircleCenter,
					false );
			}

			if( myBoxPrsID != BaseModel.InvalidID )
			{
				myView.DisplayerPrimitives.DisplayTemporary(
					myBoxPrsID,
					tb,
					myBoxColor );
			}
			myView.DisplayerPrimitives.UpdateTemporaryContext();
		}

		/// <summary>
		/// Tests a screen point against the preview box by turning it into world coordinates and
		/// rotating it back by the text angle around the anchor; points on an edge are outside, and
		/// an empty box or a missing view gives false.
		/// </summary>
		private bool checkPointInside( Point thePoint )
		{
			bool result = false;

			if( !myTextBox.IsEmpty && myView != null )
			{
				double px, py, pz;
				if( myView.ConvertScreenToWorldCoords( thePoint.X, thePoint.Y, out px, out py, out pz, true ) )
				{
					Point2D coord = new Point2D( px, py );

					double minx = myTextBox.X;
					double miny = myTextBox.Y;
					double maxx = myTextBox.X + myTextBox.Width;
					double maxy = myTextBox.Y + myTextBox.Height;

					// unapply the rotation angle
					FormDefineText opView = OperationView as FormDefineText;
					double angle = opView.RotationAngle;
					Point2D center = opView.TextPosition; // rotation around the coord point

					OperationUtilities.RotatePoint( ref coord, center, -angle );

					if( coord.X > minx && coord.X < maxx && coord.Y > miny && coord.Y < maxy )
					{
						result = true;
					}
				}
			}
			return ( result );
		}

		/// <summary>
		/// Font and size changes alter the text's extent, so both remeasure; a position change only
		/// moves the existing box.
		/// </summary>
		private void onFontChanged( object sender, EventArgs e )
		{
			myModified = true;
			displayTextBox( true );
		}
	
		private void onTextSizeChanged( object sender, EventArgs e )
		{
			myModified = true;
			displayTextBox( true );
		}

		private void onTextPositionChanged( object sender, EventArgs e )
		{
			myModified = true;
			displayTextBox( false );
		}
		
		/// <summary>
		/// Checks the text and the destination layer first and returns with an error message,
		/// keeping the modified flag, when either is missing.
		/// </summary>
		protected override void onViewApply( object theSender, EventArgs theArgs )
		{
			FormDefineText opView = OperationView as FormDefineText;

			string txt = opView.DisplayedText;
			//check if string is empty
			if( txt == null || txt.Length == 0 )
			{
				string msg = TranslationController.tr( "MSG_PROVIDE_NON_EMPTY_STRING", this );
				UILogicController.MessageController.AddMessage( MSG_TYPE.Error, msg );
				return;
			}
			FontParameters font = opView.BaseFont;
			Point2D coord = opView.TextPosition;

			// A new destination layer is created here, before the transaction is opened.
			int destLayerID = getDestinationLayer( opView.DestinationLayer );
			if( destLayerID == BaseModel.InvalidID )
			{
				string msg = TranslationController.tr( "MSG_PROVIDE_VALID_LAYER", this );
				UILogicController.MessageController.AddMessage( MSG_TYPE.Error, msg );
				return;
			}

			// Any transaction left open is aborted so that this apply starts a fresh one.
			if( hasOpenTransaction() )
			{
				abortTransaction();
			}
			openTransaction();

			// where do we create the text object ?
			if( myObjectID == BaseModel.InvalidID )
			{
				// create it and move if needed 
				myObjectID = myModel.CreateTextObject( txt, font, coord.X, coord.Y );
				// On failure the transaction is aborted and myObjectID stays InvalidID, so the
				// form remains in new-text mode.
				if( myObjectID == BaseModel.InvalidID )
				{
					abortTransaction();
					string msg = TranslationController.tr( "MSG_FAILED_TO_CREATE_TEXT", this ) + myModel.ErrorMessage;
					UILogicController.MessageController.AddMessage( MSG_TYPE.Warning, msg );
				}
				else
				{
					myLayerModel.SetObjectLayer( myObjectID, destLayerID );
						
					commitTransaction();

					IDocument doc = UILogicController.Document;
					string msg = String.Format( TranslationController.tr( "MSG_IS_CREATED", this ),
						TranslationController.tr( "MSG_TEXT_OBJECT", "OperationDefineText" ),
						doc.GetObjectName( myObjectID ),
						doc.GetObjectName( destLayerID )
						);
						
					UILogicController.MessageController.AddMessage(
						MSG_TYPE.Info,
						msg,
						(object)myObjectID );
					if( NewObjectsCreated != null )
					{
						NewObjectsCreated( this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs( new List<int> { myObjectID, destLayerID } ) );
					}

					// reset the UI
					opView.UserChange = false;
					// Reloading lists the new text and switches the form to edit it, so a later
					// apply updates instead of creating another object.
					this.initDataModelObjects();
					this.displayObjectData( myObjectID );
					opView.UserChange = true;
				}
			}
			else
			{
				// modify it glyphs and move it if needed
				bool status = myModel.UpdateTextObject( myObjectID, txt, font );
				// After a successful glyph update the position is written back and the layer is
				// changed only when it differs, with object counts refreshed in every layer view
				// for both layers.
				if( status == true )
				{
					bool isLayerImpacted = false;

					// move it even if unchanged ( in case its size has been modified )
					myModel.SetTextPosition( myObjectID, coord.X, coord.Y );

					// check for layer update
					int existingLayerID = myLayerModel.GetObjectLayer( myObjectID );
					if( existingLayerID != destLayerID )
					{
						myLayerModel.SetObjectLayer( myObjectID, destLayerID );

						isLayerImpacted = true;

						// refresh displayed numbers
						foreach( IDisplayView displayView in UILogicController.DisplayController.DisplayViews( ViewType.Layers ) )
						{
							LayerViewController layerView = displayView as LayerViewController;

							layerView.UpdateNumberOfObjects( existingLayerID );
							layerView.UpdateNumberOfObjects( destLayerID );
						}
					}

					commitTransaction();

					// log a message
					IDocument doc = UILogicController.Document;
					string msg = String.Format( TranslationController.tr( "MSG_IS_MODIFIED", "OperationDefineText" ),
						TranslationController.tr( "MSG_TEXT_OBJECT", "OperationDefineText" ),
						doc.GetObjectName( myObjectID ) );
						
					UILogicController.MessageController.AddMessage(
						MSG_TYPE.Info,
						msg,
						(object) myObjectID );

					// inform the scene that there is something new
					if( ObjectsModified != null )
					{
						ObjectsModified( this, new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs( ViewType.Working, new List<int> { myObjectID } ) );
					}
					// if layer has been modified, reload the UI
					if( isLayerImpacted == true )
					{
						// Reloading puts the form on the object's actual layer, so a
						// create-new-layer entry chosen before is not applied again.
						opView.UserChange = false;
						this.initDataModelObjects();
						this.displayObjectData( myObjectID );
						opView.UserChange = true;
					}
				}
				else
				{
					// this is an excepction - do not denied this with the user, abort
					abortTransaction();
					string msg = TranslationController.tr( "MSG_FAILED_TO_MODIFY_TEXT", this ) + myModel.ErrorMessage;
					UILogicController.MessageController.AddMessage( MSG_TYPE.Warning, msg );

					// restore the originals ?...
					this.displayObjectData( myObjectID );
				}
			}

			// make it undiry
			myModified = false;
			//set the object selected
			if(myObjectID != BaseModel.InvalidID)
			{
				UILogicController.SelectionController.SetSelected( new List<int> { myObjectID } );
			}
		}

		/// <summary>
		/// Turns the form's destination entry into a layer id: a missing or non-descriptor entry
		/// gives InvalidID, non-negative ids pass through unchanged, NewLayer creates a layer and
		/// any other negative id gives InvalidID.
		/// </summary>
		private int getDestinationLayer( object theDestObject )
		{
			int layerID = BaseModel.InvalidID;

			if( theDestObject != null && theDestObject is BaseDescriptorObject )
			{
				layerID = ( theDestObject as BaseDescriptorObject ).ID;
			}

			if( layerID != BaseModel.InvalidID && layerID < 0 )
			{
				if( layerID == NewLayer )
				{
					layerID = myLayerModel.CreateNewLayer( PredefinedDestLayerName );

					if( layerID == BaseModel.InvalidID )
					{
						UILogicController.MessageController.AddMessage( MSG_TYPE.Warning, TranslationController.tr( "MSG_FAILED_TO_CREATE_A_NEW_LAYER", "OperationDefineText" ) );
						return BaseModel.InvalidID;
					}

					// The new layer gets the wiring technology and thin-line display, and
					// observers are told about it before its id is returned.
					myLayerModel.SetTechnology( layerID, LayerModel.TD_WIRING );
					myLayerModel.SetVisuMode( layerID, LayerModel.VM_THINLINE );

					// tell the observers
					if( NewObjectsCreated != null )
					{
						NewObjectsCreated( this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs( new List<int> { layerID } ) );
					}

					return layerID;
				}
				else
				{
					// anything else can't be updated
					return BaseModel.InvalidID;
				}
			}

			// default will be proposed
			return layerID;
		}

		// a common definition
		public override bool CanBeReplaced( int theOtherOperationID )
		{
			OperationID otherOpID = (OperationID) theOtherOperationID;

			// we can replace ourself
			// any object definition operation can replace us

			if( otherOpID == OperationID.CreateOpenPath
				|| otherOpID == OperationID.CreateClosedPath
				|| otherOpID == OperationID.CreatePolygon
				|| otherOpID == OperationID.CreateRectangle
				|| otherOpID == OperationID.CreateCircle
				|| otherOpID == OperationID.CreateCirclePath
				|| otherOpID == OperationID.CreateFlash
                || otherOpID == OperationID.CreateFiducial
				|| otherOpID == OperationID.SetTopography
				|| otherOpID == OperationID.CreateDrillHole
				|| otherOpID == OperationID.CreateCopperPouring
				|| otherOpID == OperationID.CreatePolygonWithCutouts
				|| otherOpID == OperationID.CreateRubout )
			{
				return true;	// the post processing will take care of it
			}

			return base.CanBeReplaced( theOtherOperationID );
		}

		/// <summary>
		/// Delegates to OperationStack for the operation's display string.
		/// </summary>
		public override string ToString()
		{
			return OperationStack.ToString( this );
		}
	}
}

namespace GALDELIO.Pritalio.UI
{
	using System;
	using System.Collections.Generic;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.UI;
	using GALDELIO.Core.UI.View3D;


	/// <summary>
	/// Operation for rectangle creation.
	/// </summary>
	internal class OperationCreateRect : OperationGeomBase
	{
		/// <summary>
		/// Operation id of the rectangle creation.
		/// </summary>
		private const int OperationId = 1011;

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="OperationCreateRect"/> class.
		/// </summary>
		public OperationCreateRect()
			: base(OperationId)
		{
			// The form holds the start and end points that createObject, the preview and the mouse
			// handlers all read and write, so every later cast back to FormCreateRectangle relies
			// on this assignment.
			this.OperationView = new FormCreateRectangle();
		}
		#endregion

		#region Construction
		/// <summary>
		/// Creates a new Rectangle with the passed Layer
		/// </summary>
		/// <param name="theLayerID">
		/// Layer to create the Rectangle on.
		/// </param>
		/// <returns>
		/// The newly created rectangle ID.
		/// </returns>
		protected override int createObject(int theLayerID)
		{
			var form = this.OperationView as FormCreateRectangle;
			// The rectangle is built from the two corner points only; the order of start and end
			// is passed through as entered.
			int id = this.myModel.CreateRectangle(theLayerID, form.StartPoint.X, form.StartPoint.Y, form.EndPoint.X, form.EndPoint.Y);

			// The anchor moves only after a successful creation, so a failed rectangle leaves the
			// previous anchor in place for the next relative entry.
			if (id != BaseModel.InvalidID)
			{
				AnchorPointProvider.SetAnchorPoint(form.EndPoint.X, form.EndPoint.Y);
			}

			return id;
		}
		#endregion

		#region Event handling
		/// <summary>
		/// Starts the operation.
		/// </summary>
		protected override void startObjectCreation()
		{
			// The single temporary line primitive created here is the one updatePreview later
			// redraws through myTempObjList[0], so it has to exist before any preview is drawn.
			ViewController view = OperationUtilities.GetView2D();
			// Create the Primitive
			int tmpPrimitiveId = view.DisplayerPrimitives.CreateTemporary(PrimitiveType.Line);

			// Add the Primitive Id to the List
			this.myTempObjList.Add(tmpPrimitiveId);

			// The temporary primitive is registered before the base start runs.
			base.startObjectCreation();
		}

		/// <summary>
		/// Called if the user click on a point. This event is only fired in graphical 
		/// relative mode with snap off.
		/// </summary>
		/// <param name="sender">Eventsender</param>
		/// <param name="args">Eventarguements</param>
		protected override void OnPointClick(object sender, ClickEventArgs args)
		{
			// Remove event installation.
			this.uninstallEventsHandlers();
			var form = this.OperationView as FormCreateRectangle;
			// In relative mode each clicked point becomes the new anchor, so typed values that
			// follow are measured from the last click.
			if (!form.IsAbsolute)
			{
				// Save coord as anchor point
				AnchorPointProvider.SetAnchorPoint(args.X, args.Y);
			}

			// Check if this is the first or second point. If first simply
			// initialize the first point. If this is the second one update the
			// end point and terminate editing.
			if (myFirstClick)
			{
				// The first click fixes the start corner; from then on OnPointMoved drags the end
				// corner with the mouse.
				form.StartPoint.SetCoords(args.X, args.Y);

				// Indicate that the first clicked aready happend.
				myFirstClick = false;
			}
			else
			{
				// The second click completes the rectangle, and endObjectCreation runs before the
				// handlers are installed again.
				form.EndPoint.SetCoords(args.X, args.Y);

				// Second click, end editing.
				endObjectCreation();
			}

			// Re-Install the event handlers.
			installEventsHandlers();
		}

		/// <summary>
		/// Called if the user move the mouse but does not click. 
		/// This event is only fired in graphical relative mode with snap off.
		/// </summary>
		/// <param name="sender">Eventsender</param>
		/// <param name="args">Eventargs</param>
		protected override void OnPointMoved(object sender, ClickEventArgs args)
		{
			// Only update data if this is the second click.
			if (!myFirstClick)
			{
				// Before the first click there is no start corner, so mouse movement is ignored.
				FormCreateRectangle form = this.OperationView as FormCreateRectangle;
				form.EndPoint.SetCoords(args.X, args.Y);
			}
			
		}

		/// <summary>
		/// Called if the user edits a value inside the rectangle form.
		/// </summary>
		/// <param name="sender">Eventsender</param>
		/// <param name="e">Eventargs</param>
		protected override void OnObjectModified(object sender, EventArgs e)
		{
			// As soon as the user starts entering values in the rectangle form
			// he is no longer able to select points per mouse click.
			if (myFirstClick)
			{
				// Once a value has been typed, myFirstClick stays false, so a later click is taken
				// as the end corner rather than the start.
				myFirstClick = false;
			}

			FormCreateRectangle form = this.OperationView as FormCreateRectangle;
			if (!form.IsAbsolute)
			{
				// In relative mode typed coordinates are anchored to the start corner.
				AnchorPointProvider.SetAnchorPoint(form.StartPoint.X, form.StartPoint.Y);
			}

			// calculate preview
			updatePreview();

			base.OnObjectModified(sender, e);

		}
		#endregion

		/// <summary>
		/// Updates the primitives.
		/// </summary>
		private void updatePreview()
		{
			FormCreateRectangle form = this.OperationView as FormCreateRectangle;
			// convert start and end points into a list
			IList<double> coords = new List<double>(10);
			coords.Add(form.StartPoint.X);
			coords.Add(form.StartPoint.Y);
			coords.Add(form.EndPoint.X);
			coords.Add(form.StartPoint.Y);
			coords.Add(form.EndPoint.X);
			coords.Add(form.EndPoint.Y);
			coords.Add(form.StartPoint.X);
			coords.Add(form.EndPoint.Y);
			coords.Add(form.StartPoint.X);
			coords.Add(form.StartPoint.Y);
			ViewController view2D = OperationUtilities.GetView2D();
			// The list holds the four corners in order and closes back at the start corner, so
			// the preview is drawn as the rectangle's four sides.
			view2D.DisplayerPrimitives.DisplayTemporary(myTempObjList[0], coords, this.BuildColor, this.LineWidth);
			// The temporary context has to be refreshed here, otherwise the redrawn preview does
			// not appear until some other update happens.
			view2D.DisplayerPrimitives.UpdateTemporaryContext();
		}

		/// <summary>
		/// Called if the coordinate mode changed.
		/// </summary>
		/// <param name="sender">Evenstrigger</param>
		/// <param name="theArgs">Eventargs</param>
		protected override void OnModeValueChanged(object sender, EventArgs theArgs)
		{
			var form = this.OperationView as FormCreateRectangle;

			if (!form.IsAbsolute)
			{
				AnchorPointProvider.SetAnchorPoint(form.StartPoint.X, form.StartPoint.Y);
				if (this.myFirstClick)
				{
					// Switching to relative mode before any click takes the typed start point as
					// the first click, so the next click or typed value sets the end corner.
					this.OnPointClick(this, new ClickEventArgs(form.StartPoint.X, form.StartPoint.Y, 0d));
				}
			}
		}

		#region Object Name
		/// <summary>
		/// Gets the name of the object.
		/// </summary>
		/// <returns>object name</returns>
		protected override string getObjectName()
		{
			return "Rectangle";
		}
		#endregion
	}

}

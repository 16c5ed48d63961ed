using System;
using GALDELIO.Core;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Device;
using GALDELIO.Core.Exceptions;
using GALDELIO.Core.CAA;
using GALDELIO.Core.ToolLibrary;
using LocalizedText = GALDELIO.Pritalio.UI.LocalizedText;
using GALDELIO.Core.UI;
using System.Runtime.CompilerServices;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Operation to measure the milling width -- app-dependent
	/// </summary>
	internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
	{
		#region Properties

		/// <summary>
		/// Did the fine adjustment work
		/// </summary>
		public bool WasLastFineAdjustmentSuccessful
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get { return m_WasLastFineAdjustmentSuccessful; }
			[MethodImpl( MethodImplOptions.NoInlining )]
			set { m_WasLastFineAdjustmentSuccessful = value; }
		}

		#endregion

        #region Methods

        /// <summary>
        /// Creates the form showing the result of the measured milling width
        /// </summary>
        /// <param name="aMeasuredWidth_mm">The measured width.</param>
        /// <param name="theMode">The mode.</param>
        /// <returns></returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private FormCheckMillingWidthResult createCheckMillingWidthForm( double aMeasuredWidth_mm, Mode theMode )
		{
			FormCheckMillingWidthResult myCheckMillingWidthResult = new FormCheckMillingWidthResult();
			myCheckMillingWidthResult.CurrentLineWidth = aMeasuredWidth_mm;
            // Any width below 0.001 counts as no milled line, so the delta is forced to 0.0 and
            // not reported as the whole expected width.
            if ( aMeasuredWidth_mm < 0.001 )
			{
				// no line could be milled
				myCheckMillingWidthResult.Width_delta = 0.0;
			}
			else
            {
				// A positive delta means the line is narrower than expected. For example, 0.200
				// expected and 0.180 measured gives 0.020.
				myCheckMillingWidthResult.Width_delta = myShouldBeWidth_mm - aMeasuredWidth_mm;
			}
			myCheckMillingWidthResult.ShouldLineWidth = myShouldBeWidth_mm;
            // Without a default tool the form keeps its own tool and description values.
            if ( myMachine != null && myMachine.Data != null && myMachine.Data[ "DefaultTool" ] != null )
            {
                myCheckMillingWidthResult.Tool = myMachine.Data[ "DefaultTool" ] as ToolInstance;
                // This throws if the "DefaultTool" entry is not a ToolInstance, since the "as"
                // cast then yields null.
                myCheckMillingWidthResult.CurrentToolDescription = myCheckMillingWidthResult.Tool.ToolDimension.Name;
            }
            myCheckMillingWidthResult.DialogResult = DialogResult.None;
			myCheckMillingWidthResult.Mode = theMode;
            return myCheckMillingWidthResult;
		}

		/// <summary>
		/// Create the form manual for check milling width step.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
        private void createFormManualForCheckMillingWidth()
		{
            // This requires a default tool of type ToolInstance. The direct cast throws when the
            // entry is missing or of another type.
            myFormManual = new FormManualMillingWidth( ((ToolInstance) myMachine.Data[ "DefaultTool" ]).IsSetForTilting, isManual60DegMode );
			( (FormManualMillingWidth) myFormManual ).MillALinePressed += onCheckMillingWidthMillALinePressed;
			( (FormManualMillingWidth) myFormManual ).ChangeTheToolPressed += onCheckMillingWidthChangeTheToolPressed;
			( (FormManualMillingWidth) myFormManual ).LineLengthChanged += onLineLengthChanged;
			( (FormManualMillingWidth) myFormManual ).LineDirectionChanged += onLineDirectionChanged;
		}

		/// <summary>Handles a change of the tool.</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void onCheckMillingWidthChangeTheToolPressed( object sender, EventArgs e )
		{
			// Cancel closes the manual form and reports a tool change, while OK reports a request
			// to mill a line.
			myFormManual.DialogResult = DialogResult.Cancel;
		}

		/// <summary>Called when [check milling width mill a line pressed].</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void onCheckMillingWidthMillALinePressed( object sender, EventArgs e )
		{
			myFormManual.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Draws the edge between the two mouse clicks in the mouse mover mode.
		/// </summary>
		/// <param name="thePrsID">The presentation id.</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void drawEdge( ref int thePrsID )
		{
			if ( myDisplayer == null )
			{
				return;
			}

			// -1 marks an empty slot, and it is never passed to RemovePresentation.
			if ( -1 != thePrsID )
			{
				//remove the old edge
				myDisplayer.RemovePresentation( thePrsID );
			}

			//draw a new one
			thePrsID = myDisplayer.DisplayEdge( ( (int[]) myDisplayedIDs )[ 0 ], ( (int[]) myDisplayedIDs )[ 2 ], PointColor );
			myDisplayer.Update();
		}

		/// <summary>
		/// Draws a point in the mouse mover mode.
		/// </summary>
		/// <param name="theX">The x coordinate of the point.</param>
		/// <param name="theY">The y coordinate of the point.</param>
		/// <param name="thePrsID">The presentation id.</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void drawPoint( double theX, double theY, ref int thePrsID )
		{
			if ( myDisplayer == null )
			{
				return;
			}

			//check for already existing points
			if ( -1 != thePrsID )
			{
				//remove the old point
				myDisplayer.RemovePresentation( thePrsID );
			}

			//draw a new one
			thePrsID = myDisplayer.DisplayPoint( theX, theY, PointColor, PointSize );
			// The point can be neither selected nor picked, so clicks go through to the machining
			// view.
			myDisplayer.SetSelectionMode( thePrsID, false );
			myDisplayer.SetDisplayMode( thePrsID, PointMarker );
			myDisplayer.EnableHighlight( thePrsID, true );
			myDisplayer.SetAlwaysVisibleCamera( thePrsID, theX, theY, 100 );
			myDisplayer.Update();
		}

		/// <summary>
		/// The handler for the position changed event.
		/// Sets the measuring points and starts the measurement -- app-dependent
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The <see cref="Point4DEventArgs"/> instance containing theEvent data.</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void onPositionChanged( object theSender, Point4DEventArgs theArgs )
		{
			if ( theArgs == null )
			{
				return;
			}

			var theNewPos = new GALDELIO.Core.Utility.Point2D( theArgs.X, theArgs.Y );

			// The first click, a click while the second point is due, or a click within 5.0 of the
			// first point starts a new pair. Otherwise the click becomes the second point and the
			// pair is measured.
			if ( myPoint1 == null || myNextPointToSet == 1 || theNewPos.Distance( myPoint1 ) < 5.0 )
			{
				//set the first point
				myPoint1 = theNewPos;
				myPoint2 = null;
				// Removing the old point, edge and second point here keeps only the new first
				// point visible, so a half pair never shows a stale edge.
				clearPresentations();

				// The cast yields null when the manual form is not a FormMeasureMillingWidth, and
				// the next line would then throw.
				var myManualForm = myFormManual as FormMeasureMillingWidth;
				myManualForm.OutputPos1DistanceToDrillSym = 0.0;
				myManualForm.OutputPos2DistanceToDrillSym = 0.0;

				//display a point on the given position
				drawPoint( theArgs.X, theArgs.Y, ref ( (int[]) myDisplayedIDs )[ 0 ] );
				// Only the next click inside the 5.0 radius restarts the pair; any other click
				// completes it.
				myNextPointToSet = 2;
				return;
			}

			//set the second point
			myNextPointToSet = 1;
			myPoint2 = theNewPos;
			// Slot 2 holds the second point and slot 1 the edge. drawEdge reads slots 0 and 2, so
			// both points must be drawn before it runs.
			drawPoint( theArgs.X, theArgs.Y, ref ( (int[]) myDisplayedIDs )[ 2 ] );
			drawEdge( ref ( (int[]) myDisplayedIDs )[ 1 ] );
			// The measurement runs only once both points are set, after the edge has been drawn.
			doMeasure();
		}

		/// <summary>
		/// Stops the operation by clearing the graphic devices.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		protected override void stopOperation()
		{
			// The mouse mover is switched off only if it was not already active before this
			// operation, so the state found at start is restored.
			if ( !myWasMouseMoverActive )
			{
				myCore.GetMachineLogicController().IsMouseMoverActive = false;
			}
			// Unsubscribing before the forms are torn down keeps late clicks from reaching a
			// cleared operation.
			myCore.GetMachineLogicController().MachiningPointClicked -= onPositionChanged;

			clearPresentations();

			var myManual = myFormManual as FormMeasureMillingWidth;
			if ( myManual != null )
			{
				myManual.DialogResult = DialogResult.Cancel;
			}
			myIsCurrentlyMillingLine = false;

            // The handlers removed below are the mill and tool handlers of this class. Those added
            // in createFormManualForCheckMillingWidth are not removed here.
            if ( myFormManual == null )
            {
                return;
            }
			( (FormManualMillingWidth) myFormManual ).MillALinePressed -= onMillALinePressed;
            ( (FormManualMillingWidth) myFormManual ).ChangeTheToolPressed -= onChangeTheToolPressed;
			( (FormManualMillingWidth) myFormManual ).LineLengthChanged -= onLineLengthChanged;
			( (FormManualMillingWidth) myFormManual ).LineDirectionChanged -= onLineDirectionChanged;
			// Dropping the form makes a repeated stop return early at the null check.
			myFormManual = null;
		}

		/// <summary>
		/// Clears the presentation
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void clearPresentations()
		{
			if ( myDisplayer == null )
			{
				return;
			}

			if ( myView == null )
			{
				return;
			}

			// The IDs are not reset to -1 here. Callers overwrite them when they draw again.
			if ( -1 != ( (int[]) myDisplayedIDs )[ 0 ] )
				myDisplayer.RemovePresentation( ( (int[]) myDisplayedIDs )[ 0 ] );
			if ( -1 != ( (int[]) myDisplayedIDs )[ 1 ] )
				myDisplayer.RemovePresentation( ( (int[]) myDisplayedIDs )[ 1 ] );
			if ( -1 != ( (int[]) myDisplayedIDs )[ 2 ] )
				myDisplayer.RemovePresentation( ( (int[]) myDisplayedIDs )[ 2 ] );

			myDisplayer.Update();
		}

		/// <summary>
		/// Handle the change of the tool on the manual form
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void onChangeTheToolPressed( object theSender, EventArgs theArgs )
		{
			// With no default tool there is nothing to change, so the form is left as it is.
			if ( myMachine.Data[ "DefaultTool" ] == null )
            {
                return;
            }

			myMachine.ChangeTool();
			// -1 marks that no line has been milled with the new tool, and the form is updated
			// with this value.
			myLastMilledLineWidthInManualMode_mm = -1;

            ( (FormManualMillingWidth) myFormManual ).IsSetForTilting = ( (ToolInstance) myMachine.Data[ "DefaultTool" ] ).IsSetForTilting;
            ( (FormManualMillingWidth) myFormManual ).UpdateLastMilledLineWidthAndInfoControl( myLastMilledLineWidthInManualMode_mm );
		}

		/// <summary>Called when [millALine pressed].</summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void onMillALinePressed( object theSender, EventArgs theArgs )
		{
			// The wait cursor is set only on a live form, because milling may close or dispose it.
			if ( myFormManual != null && !myFormManual.IsDisposed )
			{
				((FormManualMillingWidth) myFormManual).UseWaitCursor = true;
			}
			try
			{
				execMilling();
			}
			finally
			{
				// The finally block restores the cursor even if execMilling throws. The form is
				// checked again because it may have been disposed during milling.
				if ( myFormManual != null && !myFormManual.IsDisposed )
				{
					((FormManualMillingWidth) myFormManual).UseWaitCursor = false;
				}
			}
        }
        #endregion
    }
}

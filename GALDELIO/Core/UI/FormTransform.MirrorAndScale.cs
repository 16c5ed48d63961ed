using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// A class derived from OperationView to create the UI-Form for the transformation operation.
	/// </summary>
	public partial class FormTransform : OperationView
	{
		#region properties
		#region public
		/// <summary>
		/// Method to get the dimension of the translation and sets the given parameter.
		/// </summary>
		/// <param name="theRelTranslationPnt">Return value: Point that determines the translation dimensions.</param>
		public void GetTranslationRelativeSimpleValues( out Point2D theRelTranslationPnt )
		{
			theRelTranslationPnt = new Point2D();
			theRelTranslationPnt.X = (double)my2DTransRelX.Value;
			theRelTranslationPnt.Y = (double)my2DTransRelY.Value;
		}

		/// <summary>
		/// Gets or sets the value for the rotation angle.
		/// </summary>
		public double RotationAngle
		{
			get { return (double)my2DRotateAngle.Value; }
			// Assigning a value outside the control's Minimum/Maximum throws
			// ArgumentOutOfRangeException. A NaN or infinite double throws OverflowException when
			// converted to decimal.
			set { my2DRotateAngle.Value = value; }
		}

		/// <summary>
		/// Method to get the user coordinates of the rotation point.
		/// </summary>
		/// <param name="theRotationPoint">Return value: The rotation point in user coordinates.</param>
		public void GetRotationPoint( out Point2D theRotationPoint )
		{
			theRotationPoint = new Point2D();
			theRotationPoint.X = (double)my2DRotateGivenPntX.Value;
			theRotationPoint.Y = (double)my2DRotateGivenPntY.Value;
		}

		/// <summary>
		/// Method to get the dimension of the mirror positions in x- and y-direction and set the given parameters.
		/// </summary>
		/// <param name="thePnt1">Return value: The first point that determines the mirror symmetry axis.</param>
		/// <param name="thePnt2">Return value: The second point that determines the mirror symmetry axis.</param>
		public void GetMirrorValues( out Point2D thePnt1, out Point2D thePnt2 )
		{
			thePnt1 = new Point2D();
			thePnt1.X = (double)my2DMirX1.Value;
			thePnt1.Y = (double)my2DMirY1.Value;
			thePnt2 = new Point2D();
			thePnt2.X = (double)my2DMirX2.Value;
			thePnt2.Y = (double)my2DMirY2.Value;
		}


		/// <summary>
		/// Gets or sets the value of the scale factor.
		/// </summary>
		public int ScaleFactor
		{
			// The cast truncates a fractional control value toward zero. The setter assigns to the
			// control, so a value outside its Minimum/Maximum throws ArgumentOutOfRangeException.
			get { return (int)myScaleInPercent.Value; }
			set { myScaleInPercent.Value = value; }
		}


		/// <summary>
		/// Gets a value whether to scale WorkPiece nonsymmetrically.
		/// </summary>
		public bool ScaleIndividually
		{
			get { return myScaleIndividuallyBtn.Checked; }
		}

		/// <summary>
		/// Gets or sets the value for relative translation in y direction.
		/// </summary>
		public double TransRelYEdt
		{
			get { return (double)my2DTransRelY.Value; }
			set { my2DTransRelY.Value = value; }
		}

		/// <summary>
		/// Gets or sets the value for relative translation in x direction.
		/// </summary>
		public double TransRelXEdt
		{
			get { return (double)my2DTransRelX.Value; }
			set { my2DTransRelX.Value = value; }
		}
		#endregion


		#region event handling
		/// <summary>
		/// Method to handle the scale mode change.
		/// </summary>
		/// <param name="sender">The radio button that raised the event.</param>
		/// <param name="e">Event destination.</param>
		private void on3DScaleModeChanged( object sender, EventArgs e )
		{
			// Unchecking a radio button also raises this event. Returning unless the sender is now
			// checked means one mode switch raises only one action change.
			if ( !( sender is RadioButton && ( sender as RadioButton ).Checked ) )
				return;
			if ( sender == myScaleSymBtn )
			{
				setControlsFont( myScaleSymBtn, myScaleNonSimBtn );
			}
			else if ( sender == myScaleNonSimBtn )
			{
				setControlsFont( myScaleNonSimBtn, myScaleSymBtn );
			}
			RaiseActionChanged();
		}

		/// <summary>
		/// Handles the event when one scaling value changed.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Additional event arguments.</param>
		private void on3DScaleValuesChanged( object sender, EventArgs e )
		{
			// Editing the symmetric factor selects symmetric mode. Setting Checked fires
			// on3DScaleModeChanged, which updates the label fonts and raises the action change.
			if ( sender == my3DScaleSym )
			{
				if ( !myScaleSymBtn.Checked )
					myScaleSymBtn.Checked = true;
				return;
			}
			// Ignores any other sender so that only the per-axis scale fields switch the panel to
			// non-symmetric mode.
			if ( sender != my3DNonSymmScaleY && sender != my3DNonSymmScaleX && sender != my3DNonSymmScaleZ )
				return;
			if ( !myScaleNonSimBtn.Checked )
				myScaleNonSimBtn.Checked = true;
		}

		/// <summary>
		/// Method to handle point changed events.
		/// </summary>
		/// <param name="thePointCoords">The coordinates of the point that is changed in user coordinates.</param>
		public void SetPointCoords( Point2D thePointCoords )
		{
			// Suppresses action-changed notifications while the numeric fields are filled, so the
			// value-changed handlers fired by each assignment don't raise partial updates. The
			// flag is cleared before the explicit handler call so that call raises exactly one
			// notification.
			myDontRaiseActionChanged = true;
			switch ( CurrentAction )
			{
				case TransformAction.Translation2DAbsolute: // destination of absolute translation
					my2DTransAbsX.Value = thePointCoords.X;
					my2DTransAbsY.Value = thePointCoords.Y;
					myDontRaiseActionChanged = false;
					on2DTranslatePointChanged( my2DTransAbsY, null );
					break;
				case TransformAction.TranslationRelative:
					setRelTranslationValues( thePointCoords );
					myDontRaiseActionChanged = false;
					on2DTranslatePointChanged( my2DTransRelYEnd, null );
					break;
				case TransformAction.RotationPoint:
					my2DRotateGivenPntX.Value = thePointCoords.X;
					my2DRotateGivenPntY.Value = thePointCoords.Y;
					myDontRaiseActionChanged = false;
					on2DRotatePointChanged( my2DRotateGivenPntY, null );
					break;
				case TransformAction.MirrorX:
					my2DMirX1.Value = thePointCoords.X;
					my2DMirY1.Value = thePointCoords.Y;
					// The picked point becomes the first axis point and the second lies 10 units
					// along x from it, giving a horizontal mirror axis. Example: a pick at (5, 3)
					// sets the axis from (5, 3) to (15, 3).
					my2DMirX2.Value = thePointCoords.X + 10;
					my2DMirY2.Value = thePointCoords.Y;
					myDontRaiseActionChanged = false;
					break;
				case TransformAction.MirrorY:
					my2DMirX1.Value = thePointCoords.X;
					my2DMirY1.Value = thePointCoords.Y;
					my2DMirX2.Value = thePointCoords.X;
					// The second axis point lies 10 units along y, giving a vertical mirror axis.
					// Example: a pick at (5, 3) sets the axis from (5, 3) to (5, 13).
					my2DMirY2.Value = thePointCoords.Y + 10;
					myDontRaiseActionChanged = false;
					break;
				case TransformAction.MirrorFree: // select a (new) point for mirror free
					setMirrorFreeValues( thePointCoords );
					myDontRaiseActionChanged = false;
					on2DMirrorPointChanged( my2DMirY2, null );
					break;
			}
			// Clears the flag again for actions not matched by any case, so a pick with an
			// unhandled action never leaves notifications suppressed.
			myDontRaiseActionChanged = false;
		}
		#endregion


		#region GUI
		/// <summary>
		/// Method to set the start and end point of the relative translation vector by a point.
		/// </summary>
		/// <param name="theRelTranslationPnt">The point that determines the vector to set.</param>
		private void setRelTranslationValues( Point2D theRelTranslationPnt )
		{
			// A bold start label marks the start point as the one awaiting a pick. Only then does
			// the pick also set the start, so the first pick sets start and end to the same point
			// and later picks move only the end.
			if ( myTransRelStartXLbl.Font.Bold )
			{
				my2DTransRelXSt.Value = theRelTranslationPnt.X;
				my2DTransRelYSt.Value = theRelTranslationPnt.Y;
			}

			my2DTransRelXEnd.Value = theRelTranslationPnt.X;
			my2DTransRelYEnd.Value = theRelTranslationPnt.Y;

			// Toggles the bold marker afterwards, so the next pick goes to the other vector point.
			updateFontStyleForRelTranslation();
		}

		/// <summary>
		/// Adapts the bold style from UI labels to indicate the currently used vector point.
		/// </summary>
		private void updateFontStyleForRelTranslation()
		{
			// Set start  to normal and end to bold
			if ( myTransRelStartXLbl.Font.Bold == true )
			{
				myTransRelStartXLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );
				// Both start labels are built from the X start label's font, which was just set to
				// regular on the line above, so the Y label copies its family and size.
				myTransRelStartYLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );

				myTransRelEndXLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );
				myTransRelEndYLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );
			}
			else // Set start to bold and end to normal
			{
				myTransRelStartXLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );
				myTransRelStartYLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );

				myTransRelEndXLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );
				myTransRelEndYLbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );
			}
		}

		/// <summary>
		/// Method to set point of a free mirror position according to a point.
		/// </summary>
		/// <param name="theMirrorCoords">The point that determines the reflective point.</param>
		private void setMirrorFreeValues( Point2D theMirrorCoords )
		{
			// Same alternation as the relative translation: a bold first-point label means the
			// pick sets both axis points, otherwise only the second point moves.
			if ( myMirX1Lbl.Font.Bold )
			{
				my2DMirX1.Value = theMirrorCoords.X;
				my2DMirY1.Value = theMirrorCoords.Y;
			}

			my2DMirX2.Value = theMirrorCoords.X;
			my2DMirY2.Value = theMirrorCoords.Y;

			updateFontStyleForMirrorFree();
		}

		/// <summary>
		/// Adapts the fonts of mirror labels according to the activation curse.
		/// </summary>
		private void updateFontStyleForMirrorFree()
		{
			if ( myMirX1Lbl.Font.Bold == false )
			{
				// The new fonts are derived from the start-translation label's font rather than
				// the mirror labels' own, so the mirror labels take that label's family and size.
				myMirX1Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );
				myMirY1Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );
				myMirX2Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );
				myMirY2Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );
			}
			else
			{
				myMirX1Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );
				myMirY1Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Regular );
				myMirX2Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );
				myMirY2Lbl.Font = new Font( myTransRelStartXLbl.Font, FontStyle.Bold );
			}
		}

		/// <summary>
		/// Method to handle no future raising mode change events
		/// caused by change events of the radio buttons.
		/// </summary>
		/// <param name="sender">The radio button that raised the event.</param>
		/// <param name="e">Event destination.</param>
		private void on2DRotateModeChanged( object sender, EventArgs e )
		{
			RadioButton theRadioButton = sender as RadioButton;
			if ( theRadioButton != null && theRadioButton.Checked ) // don't process if radio button is not checked although Mode-Button was pressed...
			{
				// The typed rotation-point fields are editable only while the given-point button is
				// checked (a view pick fills them through SetPointCoords).
				my2DRotateGivenPntX.Enabled = my2DRotatePointBtn.Checked;
				my2DRotateGivenPntY.Enabled = my2DRotatePointBtn.Checked;
				my2DRotateGivenPntX.Refresh();
				my2DRotateGivenPntY.Refresh();

				RaiseActionChanged();
			}
		}
		#endregion
		#endregion
	}
}

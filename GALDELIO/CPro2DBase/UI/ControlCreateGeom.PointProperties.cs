using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
	public partial class ControlCreateGeom : CProUserControlPanel
	{
		private EventHandler myToolChanged, myApertureChanged, myStartPointModified, myEndPointModified, myCenterPointModified, myDiameterModified;

		#region EVENTS

		public event EventHandler ToolChanged
		{
			// Accessors combine and remove delegates by hand without locking, so subscribing from
			// several threads at once can lose a handler.
			add { myToolChanged = (EventHandler)Delegate.Combine(myToolChanged, value); }
			remove { myToolChanged = (EventHandler)Delegate.Remove(myToolChanged, value); }
		}

		public event EventHandler ApertureChanged
		{
			add { myApertureChanged = (EventHandler)Delegate.Combine(myApertureChanged, value); }
			remove { myApertureChanged = (EventHandler)Delegate.Remove(myApertureChanged, value); }
		}

		/// <summary>
		/// raises the event if a new phase of the geometry is chosen
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">additional description of the event</param>
		private void onPhaseChanged(object sender, EventArgs e)
		{
			// Layer, phase, tool and aperture notifications are suppressed the same way while the
			// panel fills its own fields.
			if (PhaseChanged != null && !myInternalChange)
				PhaseChanged(this, EventArgs.Empty);
		}


		/// <summary>
		/// raises the event if the operator modifies the currently active layer
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">additional description of the event</param>
		private void onLayerChanged(object sender, EventArgs e)
		{
			if (LayerChanged != null)
			{
				if (!myInternalChange)
					LayerChanged(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// raises the event if the operator modifies the selected tool in the corresponding combobox
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">additional description of the event</param>
		private void onToolChanged(object sender, EventArgs e)
		{
			if (myToolChanged != null && !myInternalChange)
				myToolChanged(this, EventArgs.Empty);
		}


		/// <summary>
		/// raises the ApertureChanged event
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">further desctiption of the event</param>
		private void onApertureChanged(object sender, EventArgs e)
		{
			if (myApertureChanged != null && !myInternalChange)
				myApertureChanged(this, EventArgs.Empty);
		}
		#endregion

		#region PROPERTIES
		public bool IsAbsoluteCoords
		{
			get { return myIsAbsoluteChk.Checked; }
			// Setting false checks the relative box instead of unchecking the absolute one, so the
			// two checkboxes act as a pair and one of them is always checked.
			set
			{
				if (value)
					myIsAbsoluteChk.Checked = true;
				else
					myIsRelativeChk.Checked = true;
			}
		}

		public Point2D AnchorPoint
		{
			get { return myAnchorPoint; }
			set
			{
				// The panel keeps its own point instances; callers never get their object stored,
				// and the getter hands out the panel's live instance. Null resets to a fresh
				// Point2D.
				if (value != null)
					// note: this makes a deep value copy between the objects
					value.CopyValuesTo(ref myAnchorPoint);
				else
					myAnchorPoint = new Point2D();
			}
		}

		public Point2D StartPoint
		{
			get { return myStartPoint; }
			set
			{
				if (value != null)
					// note: this makes a deep value copy between the objects
					value.CopyValuesTo(ref myStartPoint);
				else
					myStartPoint = new Point2D();
			}
		}

		public Point2D EndPoint
		{
			get { return myEndPoint; }
			set
			{
				if (value != null)
					// note: this makes a deep value copy between the objects
					value.CopyValuesTo(ref myEndPoint);
				else
					myEndPoint = new Point2D();
			}
		}

		public Point2D CenterPoint
		{
			get { return myCenterPoint; }
			set
			{
				if (value != null)
					// note: this makes a deep value copy between the objects
					value.CopyValuesTo(ref myCenterPoint);
				else
					myCenterPoint = new Point2D();
			}
		}

		public double Diameter
		{
			get { return myDiameter.Value; }
			set
			{
				// Negative diameters are dropped silently; the previous value stays and no
				// exception is thrown.
				if (value >= 0)
				{
					myDiameter.Value = value;
					myDiameter.Refresh();
				}
			}
		}

		public bool DiameterEnabled
		{
			set { myDiameter.Enabled = value; }
		}

		#endregion
		#region EVENTS

		public event EventHandler StartPointModified
		{
			add { myStartPointModified = (EventHandler)Delegate.Combine(myStartPointModified, value); }
			remove { myStartPointModified = (EventHandler)Delegate.Remove(myStartPointModified, value); }
		}

		public event EventHandler EndPointModified
		{
			add { myEndPointModified = (EventHandler)Delegate.Combine(myEndPointModified, value); }
			remove { myEndPointModified = (EventHandler)Delegate.Remove(myEndPointModified, value); }
		}

		public event EventHandler CenterPointModified
		{
			add { myCenterPointModified = (EventHandler)Delegate.Combine(myCenterPointModified, value); }
			remove { myCenterPointModified = (EventHandler)Delegate.Remove(myCenterPointModified, value); }
		}

		public event EventHandler DiameterModified
		{
			add { myDiameterModified = (EventHandler)Delegate.Combine(myDiameterModified, value); }
			remove { myDiameterModified = (EventHandler)Delegate.Remove(myDiameterModified, value); }
		}


		/// <summary>
		/// absolute/relative mode is changed by some other program logic. the dialog shall update its content correspondingly.
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">type of the event</param>
		private void onInputModeChanged(object sender, EventArgs e)
		{
			// for all coordinates: show them in the respective relative or absolute mode, depending on control setting!
			Double x, y;

			// no notification events during the layout of the contents for the visible coordinates: could lead to unconstructive notifications!
			myInternalChange = true;

			// update start point coordinates
			getCoordinates(myStartPoint, out x, out y);
			// The point objects stay untouched here; only the shown numbers change, so toggling
			// absolute/relative never alters the stored geometry.
			myStartX.Value = x;
			myStartY.Value = y;

			// update end point coordinates
			getCoordinates(myEndPoint, out x, out y);
			myEndX.Value = x;
			myEndY.Value = y;

			// update center point coordinates
			getCoordinates(myCenterPoint, out x, out y);
			myCenterX.Value = x;
			myCenterY.Value = y;
			// Cleared without try/finally: if a Value assignment throws, the flag stays set and
			// every later user edit is ignored until another internal update resets it.
			myInternalChange = false;
		}


		/// <summary>
		/// refreshes the shown coordinates if the anchor point has been modified while relative coordinates are active
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">event type. EventArgs.Empty</param>
		private void onAnchorPointChanged(object sender, EventArgs e)
		{
			// In absolute mode the shown values do not depend on the anchor, so nothing needs
			// redrawing.
			if (this.IsAbsoluteCoords == false)
				onInputModeChanged(this, EventArgs.Empty);
		}


		/// <summary>
		/// raises the event on modification of the start point coordinates
		/// </summary>
		/// <param name="theSender">sender of the event</param>
		/// <param name="theArgs">technical event description</param>
		private void onStartCoordinatesChanged(Object theSender, EventArgs theArgs)
		{
			// While the panel fills the fields itself, the fields hold shown values, not new user
			// input; converting them back through updateCoordinates would be skipped on purpose.
			if (!myInternalChange)
			{
				// update the member variable values once the content of the textboxes changed
				updateCoordinates(myStartX.Value, myStartY.Value, ref myStartPoint);

				if (myStartPointModified != null)
					myStartPointModified(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// raises the event once the start point value has been set by code, not by the user!
		/// </summary>
		/// <param name="theSender">sender of the event</param>
		/// <param name="theArgs">technical event description</param>
		private void onStartPointChanged(Object theSender, EventArgs theArgs)
		{
			// Code-side setters land here; a set made while fields are being filled in returns at
			// once, so the fields are not rewritten and no second StartPointModified is raised.
			if (myInternalChange)
				return;

			// these statements refresh the numeric controls for the start point coordinates
			myInternalChange = true;
			Double x, y;
			{
				// set absolute or relative coordinates depending on the absolute/relative setting
				getCoordinates(myStartPoint, out x, out y);
				myStartX.Value = x;
				myStartX.Refresh();
				myStartY.Value = y;
				myStartY.Refresh();
			}
			myInternalChange = false;

			// Raised once, after the flag is cleared, so a listener reading StartPoint or the
			// fields sees the finished state.
			if (myStartPointModified != null)
				myStartPointModified(this, EventArgs.Empty);
		}

		/// <summary>
		/// raises the event on modification of the end point coordinates
		/// </summary>
		/// <param name="theSender">sender of the event</param>
		/// <param name="theArgs">technical event description</param>
		private void onEndCoordinatesChanged(Object theSender, EventArgs theArgs)
		{
			if (!myInternalChange)
			{
				// update the member variable values once the content of the textboxes changed
				updateCoordinates(myEndX.Value, myEndY.Value, ref myEndPoint);

				if (myEndPointModified != null)
					myEndPointModified(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// raises the event once the end point value has been set by code, not by the user!
		/// </summary>
		/// <param name="theSender">sender of the event</param>
		/// <param name="theArgs">technical event description</param>
		private void onEndPointChanged(Object theSender, EventArgs theArgs)
		{
			if (myInternalChange)
				return;

			// these statements refresh the numeric controls for the end point coordinates
			myInternalChange = true;
			Double x, y;
			{
				getCoordinates(myEndPoint, out x, out y);
				myEndX.Value = x;
				myEndX.Refresh();
				myEndY.Value = y;
				myEndY.Refresh();
			}
			myInternalChange = false;

			if (myEndPointModified != null)
				myEndPointModified(this, EventArgs.Empty);
		}


		/// <summary>
		/// raises the event on modification of the center point coordinates
		/// </summary>
		/// <param name="theSender">sender of the event</param>
		/// <param name="theArgs">technical event description</param>
		private void onCenterCoordinatesChanged(Object theSender, EventArgs theArgs)
		{
			if (!myInternalChange)
			{
				// update the member variable values once the content of the textboxes changed
				updateCoordinates(myCenterX.Value, myCenterY.Value, ref myCenterPoint);

				if (myCenterPointModified != null)
					myCenterPointModified(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// raises the event once the center point value has been set by code, not by the user!
		/// </summary>
		/// <param name="theSender">sender of the event</param>
		/// <param name="theArgs">technical event description</param>
		private void onCenterPointChanged(Object theSender, EventArgs theArgs)
		{
			if (myInternalChange)
				return;

			// these statements refresh the numeric controls for the center point coordinates
			myInternalChange = true;
			Double x, y;
			{
				getCoordinates(myCenterPoint, out x, out y);
				myCenterX.Value = x;
				myCenterX.Refresh();
				myCenterY.Value = y;
				myCenterY.Refresh();
			}
			myInternalChange = false;

			if (myCenterPointModified != null)
				myCenterPointModified(this, EventArgs.Empty);
		}


		/// <summary>
		/// raises the event on modification of the diameter value
		/// </summary>
		/// <param name="theSender">sender of the event</param>
		/// <param name="theArgs">technical event description</param>
		private void onDiameterModified(Object theSender, EventArgs theArgs)
		{
			// Unlike the point handlers, no stored value is updated here; Diameter always reads
			// the control directly.
			if (!myInternalChange)
				if (myDiameterModified != null)
					myDiameterModified(this, EventArgs.Empty);
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Core.FaultMonitor
{
	public partial class FaultMonitorViewPanel : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FaultMonitorViewPanel"/> class.
		/// </summary>
		public FaultMonitorViewPanel ()
		{
			// The images and handlers are assigned after InitializeComponent because the buttons
			// do not exist before it runs.
			InitializeComponent ();

			myFirstBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.ListAction_First.ToBitmap ();
			myPrevBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.ListAction_Previous.ToBitmap ();
			myNextBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.ListAction_Next.ToBitmap ();
			myLastBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.ListAction_Last.ToBitmap ();
			myValBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.FaultMon_AcceptSel.ToBitmap ();
			myValAllBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.FaultMon_Accept.ToBitmap ();
			myClearBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.FaultMon_ClearSel.ToBitmap ();
			myClearAllBtn.Image = global::GALDELIO.Core.UI.Common.CoreResources.Icons.FaultMon_Clear.ToBitmap ();

			// Every click is only forwarded to the host through the matching public event. The
			// panel never changes the list or the selection itself, and a click with no subscriber
			// does nothing.
			myFirstBtn.Click += onFirstClick;
			myPrevBtn.Click += onPrevClick;
			myNextBtn.Click += onNextClick;
			myLastBtn.Click += onLastClick;
			myValBtn.Click += onValClick;
			myValAllBtn.Click += onValAllClick;
			myClearBtn.Click += onClearClick;
			myClearAllBtn.Click += onClearAllClick;

			// Selection and data changes both refresh the buttons, so their enabled state follows
			// the list without the host having to call UpdateButtonState.
			myFaultMonitor.SelectionChanged += onFaultSelectionChanged;
			myFaultMonitor.FaultDataChanged += onFaultValueChanged;
		}
		/// <summary>
		/// Gets the FaultMonitor.
		/// </summary>
		/// <value>The fault monitor.</value>
		public FaultMonitorView FaultMonitor {
			get { return myFaultMonitor; }
		}

		/// <summary>
		/// Updates the state of the button.
		/// </summary>
		public void UpdateButtonState ()
		{
			// Both flags start false, so a selection without entries leaves "accept" and "clear"
			// disabled.
			bool hasSelNotAccepted = false;
			bool hasSelAccepted = false;

			// The selection is read before "accept all" and "clear all" are set, but it is only
			// enumerated afterwards. If the list changes between the two, the buttons reflect two
			// different moments.
			IEnumerable<FaultEntry> entriesSel = myFaultMonitor.GetSelectedEntries();
		
			// Enable button "clear all" only when list has accepted entries
			myClearAllBtn.Enabled = myFaultMonitor.HasAcceptedEntries();

			// Enable button "accept all" only when list is not empty and has non accepted entries
			myValAllBtn.Enabled = myFaultMonitor.HasNotAcceptedEntries();

			// A null entry in the selection resets both flags and stops the scan, so "accept" and
			// "clear" for the selection are both disabled even if earlier entries were valid.
			using (var faults = entriesSel.GetEnumerator()) {
				while (faults.MoveNext ()) {
					FaultEntry fault = faults.Current;
					if (fault == null) {
						hasSelAccepted = false;
						hasSelNotAccepted = false;
						break;
					}

					// A selection that mixes accepted and non-accepted entries sets both flags, so
					// "accept" and "clear" are enabled together. With an empty selection, neither
					// is set and both stay disabled.
					if (fault.IsAccepted)
						hasSelAccepted = true;
					else
						hasSelNotAccepted = true;
				}
			}

			// "Clear" needs at least one accepted entry in the selection, and "accept" needs at
			// least one entry not yet accepted.
			myClearBtn.Enabled = hasSelAccepted;
			myValBtn.Enabled = hasSelNotAccepted;
		}

		/// <summary>
		/// Handles the state of the fault value changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void onFaultValueChanged (object sender, EventArgs e) { UpdateButtonState (); }

		/// <summary>
		/// Updates the state of the fault selection changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void onFaultSelectionChanged (object sender, EventArgs e) { UpdateButtonState (); }

		/// <summary>
		/// Gets the toolstrip.
		/// </summary>
		/// <value>The toolstrip.</value>
		public ToolStrip Toolstrip { get { return myToolStrip; } }

		/// <summary>
		/// One selection moves to first
		/// </summary>
		public event EventHandler SelFirst;

		/// <summary>
		/// One selection moves to previous
		/// </summary>
		public event EventHandler SelPrev;

		/// <summary>
		/// One selection moves to next
		/// </summary>
		public event EventHandler SelNext;

		/// <summary>
		/// One selection moves to last
		/// </summary>
		public event EventHandler SelLast;

		/// <summary>
		/// One fault is accepted
		/// </summary>
		public event EventHandler Accept;

		/// <summary>
		/// All faults are accepted
		/// </summary>
		public event EventHandler AcceptAll;

		/// <summary>
		/// One fault is cleared
		/// </summary>
		public event EventHandler Clear;

		/// <summary>
		/// All faults are cleared
		/// </summary>
		public event EventHandler ClearAll;

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="FaultMonitorViewPanel"/> is active.
		/// </summary>
		/// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
		public bool IsActive {
			// Only the "first" button is read back, so IsActive reports the state the setter last
			// gave it, not the state of the other buttons. UpdateButtonState can later change
			// those without touching "first".
			get { return myFirstBtn.Enabled; }
			// This enables every button at once without checking the entries. The next selection
			// or data change calls UpdateButtonState, which overrides the four accept/clear
			// buttons again.
			set {
				myFirstBtn.Enabled = value;
				myPrevBtn.Enabled = value;
				myNextBtn.Enabled = value;
				myLastBtn.Enabled = value;
				myValBtn.Enabled = value;
				myClearBtn.Enabled = value;
				myValAllBtn.Enabled = value;
				myClearAllBtn.Enabled = value;
			}
		}

	/// <summary>
	/// Raises the <see cref="SelFirst"/> event.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onFirstClick (object sender, EventArgs e) { if (SelFirst != null) SelFirst (this, e); }

		/// <summary>
		/// Raises the <see cref="SelPrev"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onPrevClick (object sender, EventArgs e) { if (SelPrev != null) SelPrev (this, e); }
		/// <summary>
		/// Raises the <see cref="SelNext"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onNextClick (object sender, EventArgs e) { if (SelNext != null) SelNext (this, e); }
		/// <summary>
		/// Raises the <see cref="SelLast"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onLastClick (object sender, EventArgs e) { if (SelLast != null) SelLast (this, e); }

		/// <summary>
		/// Raises the <see cref="Accept"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onValClick (object sender, EventArgs e) { if (Accept != null) Accept (this, e); }

		/// <summary>
		/// Raises the <see cref="AcceptAll"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onValAllClick (object sender, EventArgs e) { if (AcceptAll != null) AcceptAll (this, e); }

		/// <summary>
		/// Raises the <see cref="Clear"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onClearClick (object sender, EventArgs e) { if (Clear != null) Clear (this, e); }
		/// <summary>
		/// Raises the <see cref="ClearAll"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void onClearAllClick (object sender, EventArgs e) { if (ClearAll != null) ClearAll (this, e); }
	}
}

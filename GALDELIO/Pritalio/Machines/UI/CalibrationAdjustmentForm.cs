/*
 * Turns each button click into a CallOperationClicked event whose id is an Operations value cast
 * to int, leaving the real work to the subscriber. The subscriber calls UpdateView to enable
 * deactivation and relabel the activate button, and can read IsClosing once the form has started
 * closing.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.Machines.UI
{
	public partial class CalibrationAdjustmentForm : Form
	{
		#region Embedded Types
		/// <summary>
		/// Handlers receive these values as int ids in declaration order, DeactivateAdjustment 0
		/// through Close 5, so reordering or inserting members changes the ids they see.
		/// </summary>
		public enum Operations
		{
			DeactivateAdjustment,
			Drill,
			Mill,
			Measure,
			ActivateAdjustment,
			Close,
		}
		#endregion

		#region Members
		bool m_IsClosing = false;
		#endregion

		#region Ctor
		public CalibrationAdjustmentForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Properties
		public bool IsClosing
		{
			get { return m_IsClosing; }
			set { m_IsClosing = value; }
		}
		#endregion

		#region Events
		public event System.EventHandler<IdEventArgs> CallOperationClicked;
		private void fireCallOperationClicked(CalibrationAdjustmentForm.Operations theOperation)
		{
			// With no subscribers the event is null and the click does nothing.
			if (CallOperationClicked != null)
				CallOperationClicked(this, new IdEventArgs((int)theOperation));
		}
		#endregion

		#region On Button Click
		private void buttonDrill_Click(object sender, System.EventArgs e)
		{
			fireCallOperationClicked(Operations.Drill);
		}
		private void buttonMill_Click(object sender, System.EventArgs e)
		{
			fireCallOperationClicked(Operations.Mill);
		}
		private void buttonMeasure_Click(object sender, System.EventArgs e)
		{
			fireCallOperationClicked(Operations.Measure);
		}
		/// <summary>Updates the enabling state of the controls within the form.</summary>
		/// <param name="theIsAdjustmentActive">True if the adjustment is activated.</param>
		internal void UpdateView(bool theIsAdjustmentActive)
		{
			// Passing the same flag twice means an active adjustment also relabels the activate
			// button to "ADD TO ADJUSTMENT".
			UpdateView(theIsAdjustmentActive, theIsAdjustmentActive);
		}
		/// <summary>Updates the enabling state of the controls within the form.</summary>
		/// <param name="theIsAdjustmentActive">True if the adjustment is activated.</param>
		/// <param name="theAddToAdjustment">True if the view is in add to adjustment mode.</param>
		internal void UpdateView(bool theIsAdjustmentActive, bool theAddToAdjustment)
		{
			ThreadSafeAccess.InvokeIfRequired(this, () =>
			{
				// Deactivation is offered only while an adjustment is active.
				buttonDeactivateAdjustment.Enabled = theIsAdjustmentActive;
				buttonActivate.Text = theAddToAdjustment ? "ADD TO ADJUSTMENT" : "ACTIVATE ADJUSTMENT";
			});
		}
		private void buttonDeactivateAdjustment_Click(object sender, System.EventArgs e)
		{
			fireCallOperationClicked(Operations.DeactivateAdjustment);
		}
		private void buttonActivate_Click(object sender, System.EventArgs e)
		{
			fireCallOperationClicked(Operations.ActivateAdjustment);
		}
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// As the form's CancelButton, this button is also clicked by Escape, and its Cancel
			// dialog result closes a modal form after the event fires.
			fireCallOperationClicked(Operations.Close);
		}
		private void CalibrationAdjustmentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Nothing here clears the flag again; only the IsClosing setter can reset it.
			m_IsClosing = true;
		}
		#endregion
	}
}

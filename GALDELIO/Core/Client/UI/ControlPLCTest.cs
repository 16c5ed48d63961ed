/*
 * Provides a panel of PLC test controls whose buttons only forward their clicks to public events,
 * leaving the actual PLC requests to whatever code subscribes. Each click handler checks whether
 * its event has a subscriber and, if so, raises it with the original sender and arguments. The
 * subscriber then reads the user's choices back through the read-only properties, which read the
 * combo box selections and the captured position texts. For the three position-setting buttons,
 * the text box content is copied into a field before the event is raised. This lets the subscriber
 * read it through PositionAbs, PositionRel or PositionZero.
 */
using System;
using System.Windows.Forms;

namespace GALDELIO.Core.Client.UI
{
	public partial class ControlPLCTest : ControlClient
	{
		/// <summary>
		/// InitializeComponent must run before any property getter is used, because every enum
		/// property reads a combo box that it creates.
		/// </summary>
		public ControlPLCTest()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each enum property reads its combo box at the moment it is called, not when the button
		/// was clicked. A subscriber therefore sees whatever is selected when it reads the
		/// property, and the GetSelection result is cast straight to the enum type.
		/// </summary>
		public Core.Client.IContracts.Enumerations.State.HandshakingState HandshakingState { get { return (Core.Client.IContracts.Enumerations.State.HandshakingState)comboBoxHandshakingState.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.Mode.DebugMode DebugMode { get { return (Core.Client.IContracts.Enumerations.Mode.DebugMode)comboBoxDebugMode.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.State.EmergencyStopState EmergencyStopState { get { return (Core.Client.IContracts.Enumerations.State.EmergencyStopState)comboBoxEmergencyStopState.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.Mode.PLCOperatingMode PLCOperatingMode { get { return (Core.Client.IContracts.Enumerations.Mode.PLCOperatingMode)comboBoxPLCOperatingMode.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.State.ExecutionState ExecutionState { get { return (Core.Client.IContracts.Enumerations.State.ExecutionState)comboBoxExecutionState.GetSelection(); } }
		/// <summary>
		/// Each AxisID property has its own combo box, so the axis chosen for reading the current
		/// position is independent of the axis chosen for the target position, absolute or relative
		/// moves, zeroing and the other axis actions below.
		/// </summary>
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDPositionCurrent { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDPositionCurrent.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDPositionTarget { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDPositionTarget.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDSetPositionAbs { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDSetPositionAbs.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDSetPositionRel { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDSetPositionRel.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDSetPositionZero { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDSetPositionZero.GetSelection(); } }
        public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDGetQuickStopState { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDGetQuickStopState.GetSelection(); } }
        /// <summary>
        /// This return type is written relative to the enclosing GALDELIO.Core.Client namespace and
        /// resolves to the same AxisID type that the other properties name in full.
        /// </summary>
        public IContracts.Enumerations.ID.AxisID AxisIDSetQuickStopState { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDSetQuickStopState.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDReferenceAxis { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDReferenceAxis.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDStoreReferenceOffset { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDStoreReferenceOffset.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.ID.AxisID AxisIDWaitTargetPositionReached { get { return (Core.Client.IContracts.Enumerations.ID.AxisID)comboBoxAxisIDWaitTargetPositionReached.GetSelection(); } }
		/// <summary>
		/// These string properties return text captured at the last click that raised a subscribed
		/// event, not the live text box content. The value is neither parsed nor validated, so the
		/// subscriber must convert it, for example "12.5" to a number, and handle input that is
		/// empty or not numeric.
		/// </summary>
		public string PositionAbs { get { return m_PositionAbs; } }
		public string PositionRel { get { return m_PositionRel; } }
		public string PositionZero { get { return m_PositionZero; } }
		public string WaitTargetPositionReached { get { return m_WaitTargetPositionReached; } }
        /// <summary>
        /// QuickStopState comes from a single combo box, while the axis for setting and for getting
        /// quick stop state comes from two separate ones, AxisIDSetQuickStopState and
        /// AxisIDGetQuickStopState.
        /// </summary>
        public Core.Client.IContracts.Enumerations.State.QuickStopState QuickStopState { get { return (Core.Client.IContracts.Enumerations.State.QuickStopState)comboBoxQuickStopState.GetSelection(); } }
		/// <summary>
		/// Sync modes exist only for absolute moves, relative moves and axis referencing, and each
		/// has its own combo box.
		/// </summary>
		public Core.Client.IContracts.Enumerations.Mode.SyncMode SyncModeSetPositionAbs { get { return (Core.Client.IContracts.Enumerations.Mode.SyncMode)comboBoxSyncModeSetPositionAbs.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.Mode.SyncMode SyncModeSetPositionRel { get { return (Core.Client.IContracts.Enumerations.Mode.SyncMode)comboBoxSyncModeSetPositionRel.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.Mode.SyncMode SyncModeReferenceAxis { get { return (Core.Client.IContracts.Enumerations.Mode.SyncMode)comboBoxSyncModeReferenceAxis.GetSelection(); } }
		public Core.Client.IContracts.Enumerations.Type.SystemConfigurationType SystemConfigurationType { get { return (Core.Client.IContracts.Enumerations.Type.SystemConfigurationType)comboBoxSystemConfigurationType.GetSelection(); } }

		/// <summary>
		/// Every button follows the same pattern: a public event, plus a private handler that
		/// raises it with the button as sender. With no subscriber, a click has no effect at all.
		/// </summary>
		public event EventHandler<System.EventArgs> OnButtonGetAliveHandshakingState_Click;
		private void buttonGetAliveHandshakingState_Click(object sender, System.EventArgs e)
		{
			// The null check keeps a click with no subscriber from throwing a
			// NullReferenceException when the event is invoked.
			if (this.OnButtonGetAliveHandshakingState_Click != null)
				this.OnButtonGetAliveHandshakingState_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetAliveHandshakingState_Click;
		private void buttonSetAliveHandshakingState_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetAliveHandshakingState_Click != null)
				this.OnButtonSetAliveHandshakingState_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonGetDebugMode_Click;
		private void buttonGetDebugMode_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetDebugMode_Click != null)
				this.OnButtonGetDebugMode_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetDebugMode_Click;
		private void buttonSetDebugMode_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetDebugMode_Click != null)
				this.OnButtonSetDebugMode_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonGetEmergencyStopState_Click;
		private void buttonGetEmergencyStopState_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetEmergencyStopState_Click != null)
				this.OnButtonGetEmergencyStopState_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetEmergencyStopState_Click;
		private void buttonSetEmergencyStopState_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetEmergencyStopState_Click != null)
				this.OnButtonSetEmergencyStopState_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonGetOperatingMode_Click;
		private void buttonGetOperatingMode_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetOperatingMode_Click != null)
				this.OnButtonGetOperatingMode_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetOperatingMode_Click;
		private void buttonSetOperatingMode_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetOperatingMode_Click != null)
				this.OnButtonSetOperatingMode_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonGetPLCStep_Click;
		private void buttonGetPLCStep_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetPLCStep_Click != null)
				this.OnButtonGetPLCStep_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonGetExecutionState_Click;
		private void buttonGetExecutionState_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetExecutionState_Click != null)
				this.OnButtonGetExecutionState_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetNextPLCStep_Click;
		private void buttonSetNextPLCStep_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetNextPLCStep_Click != null)
				this.OnButtonSetNextPLCStep_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetPreviousPLCStep_Click;
		private void buttonSetPreviousPLCStep_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetPreviousPLCStep_Click != null)
				this.OnButtonSetPreviousPLCStep_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetExecutionState_Click;
		private void buttonSetExecutionState_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetExecutionState_Click != null)
				this.OnButtonSetExecutionState_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonGetPositionCurrent_Click;
		private void buttonGetPositionCurrent_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetPositionCurrent_Click != null)
				this.OnButtonGetPositionCurrent_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonGetPositionTarget_Click;
		private void buttonGetPositionTarget_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetPositionTarget_Click != null)
				this.OnButtonGetPositionTarget_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetPositionAbs_Click;
		private void buttonSetPositionAbs_Click(object sender, System.EventArgs e)
		{
			// The text is captured only inside the subscriber check. If no one is subscribed,
			// m_PositionAbs keeps its earlier value, and PositionAbs then returns stale text.
			if (this.OnButtonSetPositionAbs_Click != null)
			{
				// The text must be stored before the event is raised, because the subscriber reads
				// PositionAbs during its handler. Reversing these two lines would hand it the
				// previous click's text.
				this.m_PositionAbs = this.textBoxSetPositionAbs.Text;
				this.OnButtonSetPositionAbs_Click(sender, e);
			}
		}

		public event EventHandler<System.EventArgs> OnButtonSetPositionRel_Click;
		private void buttonSetPositionRel_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetPositionRel_Click != null)
			{
				// As with the absolute move, the relative offset is captured before raising, so
				// PositionRel holds this click's text, for example "-3", while the subscriber
				// runs.
				this.m_PositionRel = this.textBoxSetPositionRel.Text;
				this.OnButtonSetPositionRel_Click(sender, e);
			}
		}

		public event EventHandler<System.EventArgs> OnButtonSetPositionZero_Click;
		private void buttonSetPositionZero_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetPositionZero_Click != null)
			{
				// The text for PositionZero is captured the same way, before raising, and only
				// when a subscriber exists.
				this.m_PositionZero = this.textBoxSetPositionZero.Text;
				this.OnButtonSetPositionZero_Click(sender, e);
			}
		}

        /// <summary>
        /// The quick stop handlers, like the rest below, capture nothing themselves. A subscriber
        /// reads the relevant axis and state properties when the event fires.
        /// </summary>
        public event EventHandler<System.EventArgs> OnButtonGetQuickStopState_Click;
        private void buttonGetQuickStopState_Click(object sender, System.EventArgs e)
        {
            if (this.OnButtonGetQuickStopState_Click != null)
                this.OnButtonGetQuickStopState_Click(sender, e);
        }

        public event EventHandler<System.EventArgs> OnButtonSetQuickStopState_Click;
        private void buttonSetQuickStopState_Click(object sender, System.EventArgs e)
        {
            if (this.OnButtonSetQuickStopState_Click != null)
                this.OnButtonSetQuickStopState_Click(sender, e);
        }

		/// <summary>
		/// Referencing uses AxisIDReferenceAxis together with SyncModeReferenceAxis, and both are
		/// read by the subscriber when this event fires.
		/// </summary>
		public event EventHandler<System.EventArgs> OnButtonReferenceAxis_Click;
		private void buttonReferenceAxis_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonReferenceAxis_Click != null)
				this.OnButtonReferenceAxis_Click(sender, e);
		}

		/// <summary>
		/// StoreReferenceOffset relies on its own axis selection, AxisIDStoreReferenceOffset, and
		/// passes no value of its own.
		/// </summary>
		public event EventHandler<System.EventArgs> OnButtonStoreReferenceOffset_Click;
		private void buttonStoreReferenceOffset_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonStoreReferenceOffset_Click != null)
				this.OnButtonStoreReferenceOffset_Click(sender, e);
		}

		/// <summary>
		/// The reset button carries no parameters from the panel. Its event only signals the click.
		/// </summary>
		public event EventHandler<System.EventArgs> OnButtonResetPLC_Click;
		private void buttonResetPLC_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonResetPLC_Click != null)
				this.OnButtonResetPLC_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonWaitTargetPositionReached_Click;
		/// <summary>
		/// Unlike the position-setting buttons, this handler does not read any text box before
		/// raising its event. Only the axis selection is current when the subscriber runs.
		/// </summary>
		private void buttonWaitTargetPositionReached_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonWaitTargetPositionReached_Click != null)
				this.OnButtonWaitTargetPositionReached_Click(sender, e);
		}

		/// <summary>
		/// The get and set configuration buttons share one combo box, so the subscriber for the get
		/// event can write the value it reads back into the same selection that the set event
		/// reads.
		/// </summary>
		public event EventHandler<System.EventArgs> OnButtonGetSystemConfigurationType_Click;
		private void buttonGetSystemConfigurationType_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonGetSystemConfigurationType_Click != null)
				this.OnButtonGetSystemConfigurationType_Click(sender, e);
		}

		public event EventHandler<System.EventArgs> OnButtonSetSystemConfigurationType_Click;
		/// <summary>
		/// Because the handler raises the event without checking the selection, the subscriber sees
		/// whatever SystemConfigurationType currently returns, even if the user has not changed it.
		/// </summary>
		private void buttonSetSystemConfigurationType_Click(object sender, System.EventArgs e)
		{
			if (this.OnButtonSetSystemConfigurationType_Click != null)
				this.OnButtonSetSystemConfigurationType_Click(sender, e);
		}
	}
}

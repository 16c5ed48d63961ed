#region Using

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

#endregion

namespace GALDELIO.Pritalio.UI.Wizard
{
	/// <summary>
	/// The operation for the maintenance wizard
	/// </summary>
	class OperationMaintenanceWizard : OperationController
	{
		#region Construction

		/// <summary>
		/// Default constructor
		/// </summary>
		public OperationMaintenanceWizard()
			: base( 1156 )
		{
		}

		#endregion Construction

		#region Methods

		/// <summary>
		/// Runs the clamp check once and commits at once; the empty overrides below mean there is
		/// no state to stop, abort or resume.
		/// </summary>
		protected override void startOperation()
		{
			// Set the help ID
			HelpIDs.SetReplacementID( 1156, 1005005 );

			// Start the clamp maintenance check:
			UILogicController.InstanceRP.MachineController.Pritalio.Clamp.CheckClampMaintenance();
			Commit();
		}

		/// <summary>
		/// Checks whether the given operation id is valid in its current state with the given operation.
		/// </summary>
		public override bool IsValid( int theOtherOperationID )
		{
			switch ( theOtherOperationID )
			{
				// These operations may run alongside the wizard; all other IDs are decided by the
				// base class.
				case 1043:
				case 1045:
				case 1047:
				case 1077:
					return true;
			}
			return base.IsValid( theOtherOperationID );
		}

		protected override void stopOperation() { }
		protected override void abortOperation() { }
		protected override void commitOperation() { }
		protected override void resumeOperation() { }
		protected override void suspendOperation() { }

		#endregion Methods
	}
}

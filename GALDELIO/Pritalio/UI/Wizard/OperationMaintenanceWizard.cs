/*
 * Defines a maintenance wizard operation that, when started, replaces one help ID with another,
 * has the machine's clamp check its maintenance, and commits at once. It accepts the board
 * production wizard and the process operations as other operations.
 */
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;

namespace GALDELIO.Pritalio.UI.Wizard;


internal class OperationMaintenanceWizard : OperationController
{
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public OperationMaintenanceWizard()
			: base( (int)GALDELIO.CPro2DBase.UI.OperationID2DBase.MaintenanceWizard )
		{
		}
	protected override void startOperation()
	{
		HelpIDs.SetReplacementID(1158, 1005005);
		UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Clamp.CheckClampMaintenance();
		// Commits directly after the clamp check. The commitOperation override is empty, so this
		// class adds nothing to the commit.
		Commit();
	}

	public override bool IsValid(int theOtherOperationID)
	{
		// The four listed operation IDs are accepted outright. Any other ID is decided by the base
		// class rule.
		return theOtherOperationID switch
		{
			(int)OperationID.BoardProductionWizard or 
			(int)OperationID.ProcessAll or 
			(int)OperationID.ProcessStop or 
			(int)OperationID.ProcessFollowing => true, 
			_ => base.IsValid(theOtherOperationID), 
		};
	}

	/// <summary>
	/// This and the remaining lifecycle overrides do nothing.
	/// </summary>
	protected override void stopOperation()
	{
	}

	protected override void abortOperation()
	{
	}

	protected override void commitOperation()
	{
	}

	protected override void resumeOperation()
	{
	}

	protected override void suspendOperation()
	{
	}
}

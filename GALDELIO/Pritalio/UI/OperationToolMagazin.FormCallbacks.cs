/*
 * Handles form events for the tool magazine operation. Changing the selection mode empties the
 * magazine form's selected tools, each loaded form is passed to JgDRlYZMZc7uIg6OwfrR, and the
 * laser tools form is shown modally. A static constructor sets the shared static values once,
 * before the class is first used.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.CPro2DBase.UI;


namespace GALDELIO.Pritalio.UI
{
	public partial class OperationToolMagazin : OperationController, IParameterizable
	{
		private void SelectMultipleTools() {
			// Assigns a new empty list, so no tools stay selected after the selection mode
			// changes.
			this.myFormToolMagazin.SelectedTools = new List<int>();
		}

		
		private void SelectSingleTools()
		{
			this.myFormToolMagazin.SelectedTools = new List<int>();
		}
		
		private void ToolMagazinDisplayLoaded()
		{
			JgDRlYZMZc7uIg6OwfrR(this.myFormToolMagazin);
		}
		
		private void FormLaserToolsLoaded()
		{
			JgDRlYZMZc7uIg6OwfrR(this.myFormLaserTools);
		}

		private void ShowLaserToolsDialog()
		{
			// ShowDialog blocks this call until the dialog closes, and the main frame is its
			// owner, so the dialog stays modal over it.
			this.myFormLaserTools.ShowDialog(UILogicController.MainFrame);
		}
				
		static OperationToolMagazin()
		{
			myIsToolFineAdjustmentTriggered = false;
			aDistanceBetweenLines = 5;
		}
	}
}

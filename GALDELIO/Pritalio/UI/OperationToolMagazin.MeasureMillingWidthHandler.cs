/*
 * Handles two events for the tool magazine controller: a tool-exchange event sets a flag
 * requesting a milling-width measurement, and a checked-state change refreshes the view.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using System;
using GALDELIO.Core.ToolLibrary;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
	public partial class OperationToolMagazin : GALDELIO.Core.UI.Common.OperationController, GALDELIO.Core.IContracts.IParameterizable
	{
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void onMeasureMillingWidth(object theSender, GALDELIO.Pritalio.Machines.Machine.ToolExchangeNeededEventArgs theArgs)
		{
			// Only sets the flag; the sender and tool-exchange arguments are ignored.
			this.myMeasureMillingWidth = true;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void myFormToolMagazin_CheckedChanged(object theSender, System.EventArgs theArgs)
		{
			// Refreshes the whole view for any checked change, regardless of sender.
			this.updateView();
		}
	}
}

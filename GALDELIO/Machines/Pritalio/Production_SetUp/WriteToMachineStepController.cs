/*
 * Set-up step that writes the settings currently held by the program into the machine's flash
 * memory. It has no dialog of its own and no pre-show work; startStep does everything with message
 * boxes. startStep asks for confirmation, calls FlashMemory.WriteSettingsToMachineMemory, shows
 * the outcome, records it in m_LastExecutionResult as Aborted, Failed or Succeeded, and then calls
 * fireStepDone. StopStep does not interrupt anything and returns UNDEFINED_RESULT.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Auxiliaries.Accessories;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.CutWidthToolAdjustments;
using GALDELIO.Machines.Pritalio.Auxiliaries.HeightDetectors;
using GALDELIO.Machines.Pritalio.Auxiliaries.Lasers;
using GALDELIO.Machines.Pritalio.Auxiliaries.Ports;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureSensors;
using GALDELIO.Machines.Pritalio.Auxiliaries.Process;
using GALDELIO.Machines.Pritalio.Auxiliaries.Tools;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling;
using GALDELIO.Machines.Pritalio.StateControlling.ButtonController;
using GALDELIO.Machines.Pritalio.StateControlling.UserInterfaceController;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.UI.StateControlling.UserInterfaceController;
using GALDELIO.Machines.Pritalio.Utility;

using GALDELIO.Devices.Pritalio;

using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Runtime.CompilerServices;

namespace GALDELIO.Machines.Pritalio.Production_SetUp
{
	[ComVisible(false)]
	public class WriteToMachineStepController : SetUpStepController
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public WriteToMachineStepController(PritalioController thePritalio)
			: base(thePritalio)
		{
		}
		
		public override Pritalio.Calibration.SetUpSteps StepOfController
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return Machines.Pritalio.Calibration.SetUpSteps.WriteToMachine;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		internal sealed override Result StopStep()
		{
			// The write is a single synchronous call inside startStep, so there is nothing to
			// stop; UNDEFINED_RESULT is returned.
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override void executePreShowSteps()
		{
		}
		
		protected sealed override System.Windows.Forms.Form StepDialog
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				// Returns null because this step uses no form of its own; all interaction goes
				// through the message boxes in startStep.
				return null;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override void startStep(Form theParentForm)
		{
			// Continues on any answer other than No. Button2 makes No the default, so pressing
			// Enter cancels instead of overwriting the machine's stored settings.
			if (UIHelper.ShowServiceMessageBox(theParentForm, theParentForm, "This will overwrite the settings that are currently stored in the machine. Are you sure you want to continue?", "Overwriting Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.No)
			{
				// Preset to Aborted; the write's outcome below replaces it with Failed or
				// Succeeded.
				m_LastExecutionResult = ExecutionResult.Aborted;
				Result myResult = m_Pritalio.FlashMemory.WriteSettingsToMachineMemory();
				if (myResult != Result.SUCCESS)
				{
					// The Result name from ToString is shown to the user as the error code.
					UIHelper.ShowServiceInfo(theParentForm, "An error has occured on writing Settings. Error Code: " + myResult.ToString());
					m_LastExecutionResult = ExecutionResult.Failed;
				}
				else
				{
					UIHelper.ShowServiceInfo(theParentForm, "Settings written to machine.");
					m_LastExecutionResult = ExecutionResult.Succeeded;
					
				}
			}
			else
			{
				// Declining the confirmation records Aborted; nothing is written to the machine.
				m_LastExecutionResult = ExecutionResult.Aborted;
			}
			
			// Reached on every path that returns normally, including cancel, so listeners must
			// read m_LastExecutionResult to tell the outcomes apart.
			fireStepDone();
		}
	}
}

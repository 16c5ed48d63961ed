/*
 * Keeps the tool magazine window in step with machine state and replaces or discards the tools in
 * selected magazine spots. updateView turns the machine state into the window's enabled flags:
 * picking state, tool changer busy, cover state outside simulation, magazine availability, and the
 * kinds of tool in the selected spots. replaceToolsInMagazine walks the selected spots and gives
 * each spot a newly created tool instance, depositing a tool that is still in the spindle first.
 * When an operation is passed in, it then refreshes that operation's form and saves the tool
 * library. The discard handler confirms with the user, discards the tools, clears the selection
 * and refreshes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;

using Machine = GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.UI.UserLog;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.ToolControlling;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Implements a operation that is used to organize tools in the tool magazine.
	/// </summary>
	public partial class OperationToolMagazin : OperationController, IParameterizable
	{
		/// <summary>
		/// Notifies this operation to update its state.
		/// </summary>
		private void updateView()
		{
			// The window may already be closed; then there is nothing to update.
			if (myFormToolMagazin == null || myFormToolMagazin.IsDisposed)
			{
				return;
			}

			// While a tool is being picked, the whole window stays disabled.
			bool isEnabled = !myIsCurrentlyPickingTool;

			// is a tool controller available ?
			ToolController toolController = null;

			// If the controller lookup yields null, only the picking flag decides enabling, and
			// toolController stays null, so the magazine is also disabled.
			var mController = (Machine.PritalioController)CPro2DBase.Machines.CProController.Components("GALDELIO.Pritalio");

			if (mController != null)
			{
				toolController = mController.GetToolController();

				isEnabled = isEnabled && !toolController.GetToolChanger().IsBusy();

				// The cover check is skipped in simulation mode, without a cover handler, or when
				// the window is already disabled.
				if (mController.GetCoverHandler() != null && mController.ApplicationMode != ApplicationMode.Simulation && isEnabled)
				{
					CoverState coverState = default(CoverState);

					//Cover Check available 
					Result rResult = ((GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches.Cover2DBase)mController.GetCoverHandler()).GetCoverState(ref coverState, false);
					// A cover handler that cannot report its state counts as closed, so it never
					// blocks the window.
					if (rResult == Result.NotImplemented)
					{
						coverState = CoverState.Closed;
					}

					// Only a closed cover enables the window; an open cover disables it even when
					// the tool changer is idle.
					isEnabled = coverState == CoverState.Closed;
				}
			}

			myFormToolMagazin.SetEnableWindow(isEnabled);

			var magazineController = toolController != null ? toolController.GetMagazineController() : null;
			// The magazine is usable if a magazine is present or manual tool change is active.
			bool isMagazineUsable = toolController != null &&
									magazineController != null &&
									(magazineController.IsMagazineAvailable() || magazineController.IsManualToolChange());

			myFormToolMagazin.SetEnableMagazine(isMagazineUsable);

			if (toolController != null)
			{
				// build the window content.
				myFormToolMagazin.UpdateWindow(toolController.GetToolHolders());
			}

			GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary toolLibInstance = (GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary)CPro2DBase.Machines.CProController.Components("GALDELIO.GALDELIOToolLibrary");

			// The state starts Undefined, becomes OK at the first selected milling tool whose
			// width is unchecked, and becomes NotOK for any selected non-milling tool. OK is set
			// only from Undefined, so once NotOK it stays NotOK. Example: spot 2 holds a milling
			// tool with an unchecked width and spot 5 a drill, so the state goes OK and then
			// NotOK, and the button is off.
			TripleState millingWidthState = TripleState.Undefined;
			bool isToolSelected = false;

			// Spots are numbered from 1 up to the highest spot number, inclusive.
			for (int i = 1; i <= myMagazine.GetHighestSpotNumber(); i++)
			{
				GALDELIO.Core.ToolLibrary.ToolInstance toolInstace = (GALDELIO.Core.ToolLibrary.ToolInstance)GetMilliScribeToolFromMagazinSpot(i, mController, myMagazine, toolLibInstance);

				// Empty or unselected spots are ignored, so isToolSelected is true only if a
				// selected spot holds a tool.
				if (toolInstace != null && myFormToolMagazin.IsSpotSelected(i))
				{
					if (!GALDELIO.CPro2DBase.Machines.Auxiliaries.Utilities.isMillingTool(toolInstace.Id, mController))
					{
						millingWidthState = TripleState.NotOK;
					}
					else if (millingWidthState == TripleState.Undefined && !myFormToolMagazin.IsMillingWidthChecked(i))
					{
						millingWidthState = TripleState.OK;
					}

					isToolSelected = true;
				}
			}

			// If every selected milling tool is already checked, the state stays Undefined and the
			// check button stays disabled.
			myFormToolMagazin.SetEnableCheckMillingWidth(isMagazineUsable && millingWidthState == TripleState.OK);
			myFormToolMagazin.SetEnableToolButtons(isToolSelected);
		}
		#region --- IsValid methods ---

		/// <summary>
		/// Determines if this operation is valid to the given operation.
		/// <remarks></remarks>
		/// </summary>
		/// <param name="theOtherOperationID">Specifies how the <paramref name="theOtherOperationID"/> determines the validity of this operation.</param>
		/// <returns>True, if this operation is valid for the given <paramref name="theOtherOperationID"/>.</returns>
		public override bool IsValid(int theOtherOperationID)
		{
			// Operation 1049 and interaction operations are always accepted; all others go to the
			// shared validity check.
			if (theOtherOperationID == 1049 || isInteractionOperation(theOtherOperationID))
			{
				return true;
			}

			return isValidForOperation(theOtherOperationID);
		}
		#endregion

		/// <summary>
		/// Notifies this operation that the check of the milling width was called.
		/// </summary>
		/// <param name="sender">The sender of this event.</param>
		/// <param name="e">The event argument associated with this event.</param>
		private void onCheckMillingWidthCalled(object sender, System.EventArgs e)
		{
			startDefineCheckArea();
		}

		private void onResetLifetimeCalled(object sender, System.EventArgs e)
		{
			// The operation itself is passed in, so after the replacement its form is refreshed
			// and the library is saved.
			replaceToolsInMagazine(myFormToolMagazin, myFormToolMagazin.SelectedTools.ToArray(), myMagazine, this);
		}

		/// <summary>
		/// replaces a tool by one from the current tool library
		/// </summary>
		/// <param name="theParent">calling gui</param>
		/// <param name="theSpotsToReset">selected tools in tool magazine</param>
		/// <param name="theMagazine">tool magazine</param>
		internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ReplaceToolsInMagazine(object theParent, object theSpotsToReset, object theMagazine)
		{
			// With no operation there is no form to refresh, and a tool in the spindle is
			// deposited through the tool controller directly.
			return replaceToolsInMagazine(theParent, theSpotsToReset, theMagazine, null);
		}

		/// <summary>
		/// operation to replace the selected tools 
		/// </summary>
		/// <param name="theParent">calling parent</param>
		/// <param name="theSpotsToReset">selected tools in toolmagazine</param>
		/// <param name="theMagazine">the whole magazine</param>
		/// <param name="theMagazineOperation">the tool magazine operation that shows the magazine, or null</param>
		/// <returns>The result of the replacement.</returns>
		private static GALDELIO.Core.Client.IContracts.Enumerations.Result replaceToolsInMagazine(object theParent, object theSpotsToReset, object theMagazine, Object theMagazineOperation)
		{
			// The spots must be a non-null int array with at least one entry, and the magazine
			// must be non-null.
			if (theSpotsToReset != null)
			{
				if (((int[])theSpotsToReset).Length < 1)
				{
					return GALDELIO.Core.Client.IContracts.Enumerations.Result.InvalidParameter;
				}
			}
			else
			{
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.InvalidParameter;
			}

			if (theMagazine == null)
			{
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.InvalidParameter;
			}

			// This instance only serves as the owner for localized string lookups.
			var resourceOwner = new OperationToolMagazin();

			//create a new magazin milltool
			GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary toolLibInstance = (GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary)CPro2DBase.Machines.CProController.Components("GALDELIO.GALDELIOToolLibrary");

			var mController = (Machine.PritalioController)CPro2DBase.Machines.CProController.Components("GALDELIO.Pritalio");

			// Collects the spots whose new milling tool still needs its width checked.
			List<int> intList = new List<int>();

			int[] rSelectedIndices = (int[])theSpotsToReset;
			for (int iIdx = 0; iIdx < rSelectedIndices.Length; iIdx++)
			{
				int iSelectedIndice = rSelectedIndices[iIdx];
				ToolHolderMagazineSpot magazineSpotInstance = ((ToolHolderMagazine)theMagazine).GetSpot(iSelectedIndice);

				// The lifetime is reset before the library lookup, so a spot whose instance is
				// missing from the library still ends at zero and is then skipped.
				magazineSpotInstance.SetUsedLifetime(0d);

				GALDELIO.Core.ToolLibrary.ToolInstance toolInstace = toolLibInstance.ToolInstances.GetToolInstance(magazineSpotInstance.ToolInstanceId);

				if (toolInstace == null)
				{
					continue;
				}

				var toolInSpindle = mController.GetToolController().GetToolInSpindle();
				// A tool still in the spindle is deposited before it is replaced. If deposit fails
				// without an operation, the method returns early, and spots replaced earlier stay
				// replaced.
				if (toolInSpindle != null && toolInSpindle.Equals(toolInstace))
				{
					if (theMagazineOperation != null)
					{
						((OperationToolMagazin)theMagazineOperation).depositToolInSpindle(-1, theMagazine);
					}
					else
					{
						Result depositResult = mController.GetToolController().DepositToolInSpindle();
						if (depositResult != Result.OK)
						{
							return depositResult;
						}
					}
				}

				// The magazine is refreshed after any deposit and before the message that names
				// the spot number.
				mController.UpdateToolMagazine();

				UserMessageBox.Show(theParent,
					LocalizedStrings.GetString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(122758), resourceOwner),
					LocalizedStrings.GetFormattedString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(122792), resourceOwner, new object[]
					{
						iSelectedIndice
					}));

				GALDELIO.Core.ToolLibrary.ToolInstance newToolInstance = null;

				// If no new tool can be created, an error is logged and the loop ends. Spots
				// already processed stay replaced, and the library is not saved on this path.
				if (createNewTool(toolInstace.Id, out newToolInstance) != Result.OK)
				{
					// In this case the tool is not used.
					UserLogger.Instance.AddMessage(MSG_TYPE.MSG_ERROR, LocalizedStrings.GetString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(122826), resourceOwner));
					return GALDELIO.Core.Client.IContracts.Enumerations.Result.ToolMagazine;
				}

				// The old instance leaves the library, and the spot takes the new instance's id,
				// name and lifetime, which overrides the zero set earlier.
				toolLibInstance.ToolInstances.Remove(toolInstace);
				magazineSpotInstance.SetToolInstanceId(newToolInstance.InstanceId);
				magazineSpotInstance.SetToolName(newToolInstance.Name);
				magazineSpotInstance.SetUsedLifetime(newToolInstance.UsedLifetime);

				UserLogger.Instance.AddMessage(MSG_TYPE.MSG_INFO, LocalizedStrings.GetFormattedString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(122890), resourceOwner, new object[]
				{
					newToolInstance.Id.ToString()
				}));

				// Spots are collected only when an operation and its form are given and the width
				// for that spot is not yet checked.
				if (GALDELIO.CPro2DBase.Machines.Auxiliaries.Utilities.isMillingTool(newToolInstance.Id, mController) &&
					theMagazineOperation != null &&
					!((OperationToolMagazin)theMagazineOperation).myFormToolMagazin.IsMillingWidthChecked(iSelectedIndice))
				{
					intList.Add(iSelectedIndice);
				}
			}

			if (theMagazineOperation == null)
			{
				if (intList.Count <= 0)
				{
					return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
				}

				return requestMillingWidthCheck();
			}

			var magazineOperation = (OperationToolMagazin)theMagazineOperation;

			// The form gets the full tool list and redraws the magazine before the library is
			// saved.
			magazineOperation.myFormToolMagazin.AvailableTools = magazineOperation.allMachineTools;
			magazineOperation.myFormToolMagazin.UpdateMagazine(magazineOperation.myMagazine);

			// A failed save is only logged, and the method still returns OK.
			if (!toolLibInstance.ToolInstances.Save())
			{
				UserLogger.Instance.AddMessage(MSG_TYPE.MSG_INFO, LocalizedStrings.GetString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(122940), resourceOwner));
			}

			// After reloading, the collected spots become the selection, and the selection handler
			// refreshes the state that depends on it.
			magazineOperation.reloadMagazine();
			magazineOperation.myFormToolMagazin.SelectedTools = intList;
			magazineOperation.onSelectionChanged(null, null);
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
		}

		/// <summary>
		/// Notifies this operation that the discard tool operation was called.
		/// </summary>
		/// <param name="sender">The sender of this event.</param>
		/// <param name="e">The event argument associated with this event.</param>
		private void onDiscardToolCalled(object sender, System.EventArgs e)
		{
			int[] rSelectedIndices = myFormToolMagazin.SelectedTools.ToArray();
			if (rSelectedIndices != null)
			{
				if (rSelectedIndices.Length >= 1)
				{
					// Any answer other than No goes ahead with the discard.
					if (UserMessageBox.Show(myFormToolMagazin,
						LocalizedStrings.GetString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(122988), this),
						LocalizedStrings.GetString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(123024), this),
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.No)
					{
						// discard the tools
						discardToolsInMagazine(myFormToolMagazin, rSelectedIndices, myMagazine, this);

						// Clearing the selection is run through Invoke on the form's thread.
						myFormToolMagazin.Invoke(new Action(() =>
						{
							myFormToolMagazin.SelectedTools = new List<int>();
						}
						));

						myFormToolMagazin.AvailableTools = allMachineTools;
						myFormToolMagazin.UpdateMagazine(myMagazine);
						// Recomputes enabling with the now empty selection, which turns the tool
						// buttons off.
						updateView();
					}
				}
			}
		}
	}
}

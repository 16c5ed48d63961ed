using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.ToolLibrary;



using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// The <see cref="OperationToolMagazin"/> contains actions for the tool magazine assignment.
	/// </summary>
	public partial class OperationToolMagazin : OperationController, IParameterizable
	{
		#region Methods
		/// <summary>
		/// Executes this instance.
		/// </summary>
		/// <returns>indicates this operation is called successfully</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ExecuteToolMagazineAssignment(string theInfoText)
		{
			bool aResult = false;
			// Start the operation
			if (InstanceBase.IsUiReadyForOperation)
			{
				aResult = InstanceBase.StartOperation(OperationMode.ManagementAdministration1051, theInfoText);
			}
			else
			{
				// If the UI is busy, the operation is not started; the method waits briefly and
				// then waits for the state.
				LogicController.RunOperationDelay(250);
			}

			// Blocks until the operation reports Ready and pumps UI messages so the window stays
			// responsive. This loop runs even when the start was skipped or failed, so the return
			// value alone does not show that anything ran.
			while (InstanceBase.GetState(OperationMode.ManagementAdministration1051) != OperationState.Ready)
			{
				LogicController.ProcessApplicationMessages();
			}

			return aResult;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Executes this instance.
		/// </summary>
		/// <returns>indicates this operation is called successfully</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ExecuteToolMagazineAssignment()
		{
			bool aResult = false;
			// Start the operation
			if (InstanceBase.IsUiReadyForOperation)
			{
				aResult = InstanceBase.StartOperation(OperationMode.ManagementAdministration1051);
			}
			else
			{
				LogicController.RunOperationDelay(250);
			}

			while (InstanceBase.GetState(OperationMode.ManagementAdministration1051) != OperationState.Ready)
			{
				LogicController.ProcessApplicationMessages();
			}

			return aResult;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gets the tool from spot.
		/// The result may be null.
		/// </summary>
		/// <param name="theSpotNumber">The spot number.</param>
		/// <param name="thePritalio">The pritalio.</param>
		/// <param name="theMagazine">The magazine.</param>
		/// <param name="theToolLibrary">the ToolLibrary.</param>
		/// <returns>Get Tool from specified spot. May be invalid or null.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ToolInstance GetIToolFromSpot(int theSpotNumber, PritalioController thePritalio, ToolHolderMagazine theMagazine, GALDELIOToolLibrary theToolLibrary)
		{
			// Spot numbers start at 1; zero, negative and beyond-SpotCount spots return null.
			if ((theSpotNumber <= 0) || (thePritalio == null))
				return null;

			// With no magazine given, the primary tool holder is used. The cast throws if that
			// holder is not a ToolHolderMagazine.
			if ((theMagazine == null) && (thePritalio.ToolController != null))
				theMagazine = (ToolHolderMagazine)thePritalio.ToolController.PrimaryToolHolder;

			if ((theMagazine == null) || (theSpotNumber > theMagazine.SpotCount))
				return null;

			// The tool library is not null-checked here, so the caller must pass one.
			return theToolLibrary.ToolDataHandler.FindInstance(theMagazine[theSpotNumber].Uid);
		}
		#endregion Methods

		#region Methods

		/// <summary>
		/// calculates the <see cref="GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState"/> for a condition based on list of tool instances and the used material
		/// </summary>
		/// <remarks>it looks for the toolClass of the first element in the list and the material inserted in the machine</remarks>
		/// <param name="theToolInstances">list of tool instances used for a condition</param>
		/// <returns>summarized tool lifecycle</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static TripleState GetToolLifeCycleStatus(List<ToolInstance> theToolInstances)
		{
			TripleState aLifeCycleStatus = TripleState.Undefined;

			UILogicController theUILogicController = UILogicController.InstanceRP;

			var aMachineController = theUILogicController.MachineControllerPritalio;
			var aToolDatabase = theUILogicController.ToolLibrary.ToolDataHandler;
			// An empty list, a disconnected machine or a missing tool database returns Undefined.
			if (theToolInstances.Count > 0 && aMachineController != null && aMachineController.IsMachineConnected && aToolDatabase != null)
			{
				//get the used material
				var aMaterial = aToolDatabase.FindMaterial(aMachineController.Pritalio.PritalioSettings.Material.Material_InsertedType);
				// Only the first instance's tool class is used; the other instances are assumed to
				// share it.
				if (Material.IsValid(aMaterial) && ToolInstance.IsValid(theToolInstances[0]))
				{
					//calculate the total milling time and divide it to the number of available instances for this condition
					double aTotalMillingTime = theUILogicController.ProcessDatas.ProcessCycleOfTool(theToolInstances[0].ToolClass.ClassID, null);
					// A milling time of zero or less leaves the status Undefined, so nothing is
					// rated when no time is planned for this tool class.
					if (aTotalMillingTime > 0)
					{
						// create a filter that use ToolClassType, Material and ToolTaskLocation
						ToolTaskFilter aToolMaterialLocationFilter = new ToolTaskFilter(theToolInstances[0].ToolClass, aMaterial);

						// Narrows the class and material filter to tasks for the spindle motor
						// type of the connected machine.
						aToolMaterialLocationFilter.CombineWith(new ToolTaskFilter(aMachineController.Pritalio.SpindleMotorType));

						//get all possible tool task depending on the toolClass and the material
						IEnumerable<ToolTask> aAllToolTasks = aToolDatabase.GetFilteredToolTasks(aToolMaterialLocationFilter);

						List<ToolTask> aToolTasks = new List<ToolTask>();
						foreach (var aToolTask in aAllToolTasks)
						{
							// Without a tool controller every filtered task is kept. Otherwise the
							// controller must accept the task for this machine.
							if (aMachineController.Pritalio.ToolController == null ||
							   aMachineController.Pritalio.ToolController.IsToolTaskValidForMachine(aToolTask))
							{
								aToolTasks.Add(aToolTask);
							}
						}

						//summarize the lifecycle usage of the instances used for this condition
						if (aToolTasks.Count() == 1)
						{
							double aUsedLifeCycleInSeconds = aToolTasks.ElementAt(0).MaxLifeCycle;
							double aRemainingLifeCycleInSeconds = 0.0;
							foreach (ToolInstance aToolInstance in theToolInstances)
							{
								if (ToolInstance.IsValid(aToolInstance))
									aRemainingLifeCycleInSeconds = aRemainingLifeCycleInSeconds + (aUsedLifeCycleInSeconds * (1.0 - aToolInstance.LifeCycle));
							}

							// Both sides are divided by the same count, so the test reduces to
							// total remaining life >= total milling time; the result is Green if
							// it holds and Red otherwise. Example: MaxLifeCycle 1000 s, two tools
							// at LifeCycle 0.25 and 0.5 give 750 + 500 = 1250 s remaining, which
							// covers a milling time of 1200 s.
							if (aRemainingLifeCycleInSeconds / theToolInstances.Count >= aTotalMillingTime / theToolInstances.Count)
								aLifeCycleStatus = TripleState.Green;
							else
								aLifeCycleStatus = TripleState.Red;
						}
					}
				}
			}

			return aLifeCycleStatus;
		}
		#endregion Methods

		#region IParameterizable Members

		/// <summary>
		/// Sets the parameter.
		/// </summary>
		/// <param name="theParameter">The parameter.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetParameter(object theParameter)
		{
			myUserInfo = (string)theParameter;
		}
		#endregion // IParameterizable Members
	}
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.Enumerations;
using GALDELIO.Core.Logging;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Controls;
using GALDELIO.Core.UI.Controls.Dialogs;
using GALDELIO.Core.UI.Forms;
using GALDELIO.Core.UI.Forms.Dialogs;
using GALDELIO.Core.UI.Forms.Reporting;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Geometry;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.ToolController;
using GALDELIO.CPro2DBase.OCC.Controller;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.UI.Controls;
using GALDELIO.CPro2DBase.UI.Forms;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Options;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.UI.Forms;

namespace GALDELIO.Pritalio.UI
{
	#region OperationToolMagazin

	/// <summary>
	/// This class implements OperationToolMagazin.
	/// </summary>
	public partial class OperationToolMagazin : OperationController, IParameterizable
	{
		#region protected methods

		/// <summary>
		/// Action call after ok button pressed on OperationView
		/// </summary>
		/// <param name="theSender">Object invoking the operation.</param>
		/// <param name="theArgs">libUsings information not used.</param>
		protected override void onViewOk(object theSender, EventArgs theArgs)
		{
			hideOperationView();

			MachineLogicController machineLogicController = (MachineLogicController)UILogicController.InstanceRP.CurrentMachine;
			// Cold-flow heads and the listed device types have no tool holder magazine to save;
			// the laser-tool branch below handles exactly those cases.
			if (machineLogicController != null
				&& machineLogicController.Controller != null
				&& machineLogicController.Controller.HeadSettings.HeadType != HeadTypes.ColdFlow
				&& UILogicController.InstanceRP.CurrentMachine.DeviceType != PritalioTypes.GALDELIOColdflow
				&& UILogicController.InstanceRP.CurrentMachine.DeviceType != PritalioTypes.CmdPritaLioC100)
			{
				PritalioController pritalioController = (PritalioController)machineLogicController.Controller;
				pritalioController.ToolController.ToolHolderMagazine = myMagazine;
				machineLogicController.UpdateToolHolderView();
				pritalioController.ToolController.SaveToolHolderMagazineSettings();
			}

			if (myFormLaserTools != null && myFormLaserTools.SelectedTools.Count > 0)
			{
				// This reads machineLogicController.Controller without the null checks used above,
				// so it needs a current machine with a controller whenever laser tools are
				// selected.
				if (machineLogicController.Controller.HeadSettings.HeadType == HeadTypes.ColdFlow
					|| UILogicController.InstanceRP.CurrentMachine.DeviceType == PritalioTypes.GALDELIOColdflow
					|| UILogicController.InstanceRP.CurrentMachine.DeviceType == PritalioTypes.CmdPritaLioC100)
				{
					// SelectedTools holds indices into allMachineLaserTools; only the first
					// selected one is applied.
					ToolInstance sel_tool = allMachineLaserTools.ElementAt(myFormLaserTools.SelectedTools.First());
					machineLogicController.SelectLaserTool(sel_tool.ToolClass);
				}
			}

			// The base call comes last, after the magazine is saved and the laser tool is chosen.
			base.onViewOk(theSender, theArgs);
		}

		/// <summary>
		/// Action call after close button pressed on OperationView
		/// </summary>
		/// <param name="theSender">Object invoking the operation.</param>
		/// <param name="theArgs">libUsings information not used.</param>
		protected override void onViewClose(object theSender, EventArgs theArgs)
		{
			hideOperationView();
			base.onViewClose(theSender, theArgs);
		}

		/// <summary>
		/// Retrieves the currently selected tools. The tool "removal" mechanism
		/// which is included in this method can remove the current tool from
		/// the machine tool cylinder.
		/// </summary>
		/// <returns>
		/// A list containing the tools of the tool magazine(in machine).
		/// </returns>
		private List<ToolInstance> getToolsToCheck()
		{
			if (MachineProcessDatas.Is3DJob)
			{
				// Keeps the magazine dialog open, because no check can run for a 3D job.
				myFormToolMagazin.DialogResult = DialogResult.None;
				CProMessageBox.ShowInformation(TranslationController.tr("Originally measuring is not possible for 3D jobs because the processing data are generated later. An exact width can't be recognized before generating the data.", "GALDELIO.Pritalio.UI.OperationMeasureMillingWidth"), TranslationController.tr("Measure milling width", "GALDELIO.Pritalio.UI.OperationMeasureMillingWidth"));
				return null;
			}

			//
			// Retrieve the list of tools that are checked.
			//
			List<int> selectedTools = myFormToolMagazin.SelectedTools;
			// A null return means the caller stops; an empty selection never starts the area
			// definition.
			if (selectedTools.Count == 0)
				return null;

            GALDELIOToolLibrary toolLibrary = ((GALDELIO.Core.UI.UILogicController)UILogicController.InstanceRP).ToolLibrary;
            PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

            //
            // If a tool has been taken out from the machine, we need to store it back to the
            // machine tool magazine.
            //
            Result result;
			// A tool taken out of the spindle must go back before the magazine changes; on failure
			// nothing is saved and the flag stays set, so the next try removes it again.
			if (myIsToolRemoveNecessary)
			{
                result = pritalioController.ToolController.RemoveTool();
                if (result != Result.Ok)
				{
					myMessages.ErrRemoveTool(result);
					return null;
				}

				// Cleared only after a successful removal.
				myIsToolRemoveNecessary = false;
			}

			//
			// Store the new machine tool magazin. And send it to the machine.
			//
			pritalioController.ToolController.ToolHolderMagazine = myMagazine;
			UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderView();
			pritalioController.ToolController.SaveToolHolderMagazineSettings();
			pritalioController.ToolController.SyncWithToolLibrary();

			//
			// Create a list of ToolInstance objects which the machine is allowed to measure.
			//
			List<ToolInstance> toolsToMeasure = new List<ToolInstance>();
			foreach (int index in selectedTools)
			{
				ToolInstance tool = toolLibrary.ToolDataHandler.FindToolInstancesByGUID(myMagazine[index].ToolInstance_GUID);
				// Only valid tools of a type the check accepts and without a warning in the dialog
				// are measured, so the list can be empty even with tools checked.
				if (ToolInstance.IsValid(tool) && OperationMeasureMillingWidth.IsToolTypeAllowed(tool.ToolClass, pritalioController) && !myFormToolMagazin.IsWarningTool(index))
					toolsToMeasure.Add(tool);
			}

			return toolsToMeasure;
		}

		/// <summary>
		/// Starts the definition of the check area.
		/// </summary>
		private void startDefineCheckArea()
		{
			startDefineCheckArea(false);
		}

		/// <summary>
		/// Starts the definition of the check area.
		/// </summary>
		private void startDefineCheckArea(bool theIsFineAdjustmentMode)
		{
			PritalioController pritalioController = (PritalioController)((MachineLogicController)UILogicController.InstanceRP.CurrentMachine).Controller;
			List<ToolInstance> additionalToolsToCheck = new List<ToolInstance>();
			if (theIsFineAdjustmentMode)
			{
				// Fine adjustment checks only the tool now in the spindle and skips the magazine
				// save and the tool removal.
				additionalToolsToCheck.Add((ToolInstance)pritalioController.ToolController.CurrentTool);
			}
			else
			{
				List<ToolInstance> toolsToCheck = getToolsToCheck();
				if (toolsToCheck == null)
					return;
				additionalToolsToCheck.AddRange(toolsToCheck);
			}

			Rect2D checkArea = new Rect2D(0, 0, 0, 0);
			OperationMeasureMillingWidth operation = UILogicController.InstanceRP.CurrentMachine.Operations.GetOperation("OperationCheckSlot") as OperationMeasureMillingWidth;
			if (operation == null)
				return;

			operation.IsCalledFromToolMagazine = true;
			if (operation.CheckPosition != null)
			{
				// The check area starts as a zero-size rectangle at the last check position; Width
				// and Height are widened below, so only its origin is taken from here.
				checkArea = new Rect2D(operation.CheckPosition.X, operation.CheckPosition.X, operation.CheckPosition.Y, operation.CheckPosition.Y);
			}
			else
			{
				Point2D points = (Point2D)UILogicController.InstanceRP.CurrentMachine.CoordinateTransformation.Transform(pritalioController.FirstContact);
				// With a mirrored axis the 10 mm start offset goes on Y instead of X, so the test
				// lines keep their direction on the table after mirroring.
				if (pritalioController.MirroringAxis != MirroringAxisType.None)
					checkArea = new Rect2D(points.X, points.X, points.Y + 10, points.Y);
				else
					checkArea = new Rect2D(points.X, points.X + 10, points.Y, points.Y);
			}

			// Running offset of each test line. Each tool adds its diameter (or width) truncated
			// to whole mm plus one, then the line gap. Example: tools of 0.2 and 1.0 mm with a gap
			// of 2 give 0+1+2 = 3, then 3+1+1+2 = 7.
			double current = 0;
			myMeasureWidthCoords.Clear();
			foreach (ToolInstance tool in additionalToolsToCheck)
			{
				if (tool.ToolDiameter != null)
					current += (int)tool.ToolDiameter + 1;
				else
					current += (int)tool.ToolWidth + 1;
				current += aDistanceBetweenLines;
				myMeasureWidthCoords.Add(current);
			}

			// The area grows by 10 in width and by the summed line offsets in height, so every
			// test line fits inside it.
			checkArea.Width = checkArea.Width + 10;
			checkArea.Height = checkArea.Height + current;

			OperationDefineArea operationDefineArea = UILogicController.InstanceRP.CurrentMachine.Operations.GetOperation("OperationDefineArea") as OperationDefineArea;
			if (operationDefineArea == null)
				return;

			operationDefineArea.ParentOperation = OperationController.CurrentOperation;
			operationDefineArea.Area = checkArea;
			operationDefineArea.WorkingArea = pritalioController.MachineSettings.WorkingArea;
			operationDefineArea.Description = TranslationController.tr("Define the area for the milling width check.", this);
			hideOperationView();

			if (myDefineAreaHandler == null)
				myDefineAreaHandler = new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(onDefineAreaFinished);
			operationDefineArea.Stopped += myDefineAreaHandler;
			operationDefineArea.StartDefineArea();
		}

		/// <summary>
		/// We expect, that theSender is valid.
		/// No protection against this is done.
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		private void onDefineAreaFinished(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
		{
			OperationDefineArea defineArea = theSender as OperationDefineArea;
            // Unhook first so that a later StartDefineArea does not call this handler twice; the
            // handler is cached so the same delegate can be removed.
            defineArea.Stopped -= myDefineAreaHandler;

			// ExecutionStatus.None means the area definition was cancelled, so the dialog is shown
			// again without measuring.
			if (defineArea.DefineAreaResult != ExecutionStatus.None)
			{
				if (defineArea.IsAreaValid)
				{
					myMeasureWidthArea = (Rect2D)defineArea.Area;

					for (int i = 0; i < myMeasureWidthCoords.Count; i++)
					{
						// The offsets were relative; once the user confirms the area they are
						// moved by its height minus half a line gap. Example: height 20, gap 2,
						// offset 3 becomes 22.
						myMeasureWidthCoords[i] += myMeasureWidthArea.Height - aDistanceBetweenLines / 2;
					}
					executeCheckMillingWidth();
				}
				else
				{
					CProMessageBox.ShowWarning(MainForm.Instance, TranslationController.tr("The defined area is not valid.", this), TranslationController.tr("Define area", this));
					showOperationView();
				}
			}
			else
			{
				showOperationView();
			}

            // Reset on every exit path, whether cancelled, invalid or measured.
            myIsToolFineAdjustmentTriggered = false;
		}

		/// <summary>
		/// Creates a ToolInstance object based on the given ToolClass object.
		/// </summary>
		/// <param name="theClass">In - The toolClass parameter contains the class-ID which is used for the determination of the proper instance data.</param>
		/// <param name="theInstance">Out - The newly created ToolInstance object.</param>
		/// <returns>Result.Ok - In case of success.</returns>
		private static Result createNewTool(object theClass, out ToolInstance theInstance)
		{
			theInstance = null;
			ToolDataHandler toolDataHandler = (ToolDataHandler)UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
			ToolHolderMagazine toolHolderMagazine = (ToolHolderMagazine)((MachineLogicController)UILogicController.InstanceRP.CurrentMachine).Controller.ToolController.ToolHolderMagazine;

			// On failure the error is returned as is and theInstance is not used further.
			Result result = toolDataHandler.CreateToolInstance((GALDELIO.Core.ToolLibrary.ToolClass)theClass, out theInstance);
			if (result != Result.Ok)
				return result;

			// -1 marks "no offset"; only a positive magazine offset for graver, drill or ball end
			// mill is written to the new tool and saved. Other shapes keep their library value.
			double tolerance = -1; // Default is -1.
			if (((GALDELIO.Core.ToolLibrary.ToolClass)theClass).ToolShapeType == ToolShapeType.Graver)
			{
				tolerance = toolHolderMagazine.SignalOffsetGraver;
			}
			else if (((GALDELIO.Core.ToolLibrary.ToolClass)theClass).ToolShapeType == ToolShapeType.Drill)
			{
				tolerance = toolHolderMagazine.SignalOffsetDrill;
			}
			else if (((GALDELIO.Core.ToolLibrary.ToolClass)theClass).ToolShapeType == ToolShapeType.BallEndMill)
			{
				tolerance = toolHolderMagazine.SignalOffsBallEndMill;
			}

			if (tolerance > 0.0)
			{
				theInstance.SignalOffset = tolerance;
				toolDataHandler.RecalcTool(theInstance, ToolInstanceParams.SignalOffset);
				toolDataHandler.SaveToolData();
			}
			return result;
		}

		/// <summary>
		/// Stop the currently running operation
		/// </summary>		
		protected override void stopOperation()
		{
			((MachineLogicController)UILogicController.InstanceRP.CurrentMachine).Stop();
		}

		/// <summary>
		/// Aborts the currently running operation
		/// </summary>
		protected override void abortOperation()
		{
		}

		/// <summary>
		/// Resumes the device state after an error
		/// </summary>
		protected override void resumeOperation()
		{
			MachineLogicController machine = (MachineLogicController)UILogicController.InstanceRP.CurrentMachine;
			if (machine != null)
			{
				if (machine.Controller != null)
				{
					((CommunicationController)machine.Controller.Communication).CoverStateChanged += new EventHandler<CoverStateEventArgs>(onCoverStateChanged);
				}
			}
			return;
		}

		/// <summary>
		/// Suspends the currently running operation
		/// </summary>
		protected override void suspendOperation()
		{
			MachineLogicController machine = (MachineLogicController)UILogicController.InstanceRP.CurrentMachine;
			if (machine != null)
			{
				if (machine.Controller != null)
				{
					((CommunicationController)machine.Controller.Communication).CoverStateChanged -= new EventHandler<CoverStateEventArgs>(onCoverStateChanged);
				}
			}
			return;
		}
		#endregion
	}
	#endregion
}

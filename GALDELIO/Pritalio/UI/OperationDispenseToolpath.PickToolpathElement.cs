/*
 * Lets the user pick a single toolpath element in the machining view and reports its location and
 * the diameter of the tool that made it. startOperation takes a snapshot of the selectable state
 * of every phase and warns if no phase has technology 32. resumeOperation then makes only
 * technology-32 phases selectable and switches the view to element selection. suspendOperation,
 * which both abort and commit call, reads the selection into Result. stopOperation puts back the
 * saved selectability, mirroring and selection mode. SetParameter must provide the phase being
 * edited before resumeOperation runs, because resumeOperation reads its mirroring flag.
 */
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
	internal class OperationDispenseToolpath : OperationController, IParameterizable
	{

#region OperationResult

		/// <summary>
		/// Holds the picked element's position and tool diameter. A Diameter of -1 means no tool
		/// was found, so isValid returns false; a diameter of exactly 0 still counts as valid.
		/// </summary>
		public class OperationResult
		{
			public Point2D ElementLocation;
			public double Diameter;

			public OperationResult() { ElementLocation = new Point2D(); Diameter = -1.0; }
			public bool isValid() { return Diameter >= 0.0; }
		}
#endregion

		public OperationResult Result => myOperationResult;
		private OperationResult myOperationResult;
		private Dictionary<GALDELIO.Core.OCC.Common.PhaseDescriptorObject, bool> myBackupOfPhaseStates;
		private PhaseModel myPhaseModel;
		private ToolpathSelectionMode myPrevSelectionMode;
		private GALDELIO.Core.OCC.Common.PhaseDescriptorObject myCurrentDispensePhase;

		public OperationDispenseToolpath () : base(1129)
		{
			myBackupOfPhaseStates = new Dictionary<GALDELIO.Core.OCC.Common.PhaseDescriptorObject, bool>();
		}

		/// <summary>
		/// Reuses the phase model across runs and only rebinds it to the current document. The
		/// warning does not stop the operation: resumeOperation runs either way.
		/// </summary>
		protected override void startOperation ()
		{
			var occDocument = UILogicController.Document as OccDocument;

			if (myPhaseModel == null)
			{
				myPhaseModel = new PhaseModel (occDocument);
			}
			else
			{
				myPhaseModel.Document = occDocument;
			}

			// Cleared before refilling because Dictionary.Add throws on a key that is already
			// present from an earlier run.
			myBackupOfPhaseStates.Clear();

			bool hasDrillPlatedPhase = false;

			foreach (var phaseDescriptorObject in myPhaseModel.GetPhases (true))
			{
				bool isSelectable = myPhaseModel.GetIsSelectable (phaseDescriptorObject.ID);
				myBackupOfPhaseStates.Add(phaseDescriptorObject, isSelectable);
				hasDrillPlatedPhase = hasDrillPlatedPhase || phaseDescriptorObject.Technology == 32;
			}

			if (!hasDrillPlatedPhase)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_TYPE_WARNING, TranslationController.tr("MSG_NO_DRILLPLATED_PHASE", this));
			}

			resumeOperation ();
		}

		/// <summary>
		/// Abort and commit both go through suspendOperation, so Result reflects the selection at
		/// the moment the operation ends in either case.
		/// </summary>
		protected override void abortOperation ()
		{
			suspendOperation ();
		}

		/// <summary>
		/// Undoes the changes made by resumeOperation. Selectability comes from the backup, and
		/// mirroring comes from each descriptor's own IsMirrored value.
		/// </summary>
		protected override void stopOperation ()
		{
			foreach (var phaseDescriptorObject in myBackupOfPhaseStates.Keys)
			{
				myPhaseModel.SetIsSelectable (phaseDescriptorObject.ID, myBackupOfPhaseStates[phaseDescriptorObject]);
				myPhaseModel.SetIsMirrored (phaseDescriptorObject.ID, phaseDescriptorObject.IsMirrored);
			}

			UILogicController.InstanceRP.MachiningDisplay.MachiningView.ToolpathSelection = myPrevSelectionMode;
			UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation ();
		}

		protected override void commitOperation ()
		{
			suspendOperation ();
		}

		protected override void resumeOperation ()
		{
			GALDELIO.Core.OCC.Common.PhaseDescriptorObject firstSelectablePhase = null;

			foreach (var owningPhase in myBackupOfPhaseStates.Keys)
			{
				// Only technology-32 phases stay selectable. All other phases in the backup are
				// made unselectable.
				bool isSelectable = owningPhase.Technology == 32;
				myPhaseModel.SetIsSelectable(owningPhase.ID, isSelectable);

				if (isSelectable)
				{
					// Turns off mirroring on a selectable phase whose mirror state differs from
					// the phase being edited.
					if (owningPhase.IsMirrored != myCurrentDispensePhase.IsMirrored)
					{
						myPhaseModel.SetIsMirrored(owningPhase.ID, false);
					}

					if (firstSelectablePhase == null)
					{
						firstSelectablePhase = owningPhase;
					}
				}
			}

			// The current mode is saved before it is overwritten, so stopOperation can put it
			// back.
			myPrevSelectionMode = UILogicController.InstanceRP.MachiningDisplay.MachiningView.ToolpathSelection;
			UILogicController.InstanceRP.MachiningDisplay.MachiningView.ToolpathSelection = ToolpathSelectionMode.TOOLPATH_ELEMENT;

			// we have to select the same phase we are editing
			// in order to see (selected) toolpath elements
			var pfp = UILogicController.MainFrame as FormMainFrame;
			var viewFramePositioning = pfp.PositioningViewFrame;
			if (firstSelectablePhase != null && viewFramePositioning != null)
			{
				viewFramePositioning.SetSelectedPhase (firstSelectablePhase.ID);
			}

			UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation();
		}

		/// <summary>
		/// A fresh result is made on each call, so a pick from an earlier run cannot leak into this
		/// one.
		/// </summary>
		protected override void suspendOperation ()
		{
			myOperationResult = new OperationResult ();

			var mvc = UILogicController.InstanceRP.MachiningDisplay.MachiningView;

			var selectedElements = mvc.GetSelectedElements (BaseModel.InvalidID);
			// Count is the number of toolpath keys. With one key, the first element in its list is
			// used, even if more elements of that toolpath are selected.
			if (selectedElements != null && selectedElements.Count == 1)
			{
				GALDELIO.Core.OCC.Common.Toolpath2DElement toolpathElement = selectedElements.Values.First().First();

				// An element without a second point is treated as a point and reports FirstPoint.
				// A two-point element reports its CenterPoint.
				if (toolpathElement.SecondPoint == null)
				{
					myOperationResult.ElementLocation = toolpathElement.FirstPoint;
				}
				else
				{
					myOperationResult.ElementLocation = toolpathElement.CenterPoint;
				}

				var toolpathModel = new ToolpathModel (UILogicController.Document as OccDocument);
				int toolID = toolpathModel.GetTool(selectedElements.Keys.First());

				// Without a tool the diameter stays -1, so Result is invalid even though
				// ElementLocation was set.
				if (toolID != BaseModel.InvalidID)
				{
					ToolModel toolModel = new ToolModel(UILogicController.Document as OccDocument);
					myOperationResult.Diameter = toolModel.GetToolDiameter(toolID);
				}
			}
		}

		/// <summary>
		/// Throws InvalidCastException for any argument that is not a PhaseDescriptorObject.
		/// </summary>
		public void SetParameter (object theParameter)
		{
			myCurrentDispensePhase = (GALDELIO.Core.OCC.Common.PhaseDescriptorObject) theParameter;
		}
	}
}

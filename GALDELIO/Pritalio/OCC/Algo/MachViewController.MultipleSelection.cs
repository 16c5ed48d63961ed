using System;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	///     This class is the AlgoController of the MachData Algorithm.
	///     This class is the Controller for the MachData object. It defines
	///     the <code>WinActions</code> for the <see cref="MachViewWindow" />.
	/// </summary>
	public partial class MachViewController : ViewController
	{
		#region Miscellaneous public functions

		/// <summary>
		///     Constructor.
		///     For detailed informations see <see cref="MachViewController" />
		/// </summary>
		/// <param name="theViewWindow">Pointer to the MachViewWindow of the MachData object.</param>
		/// <param name="theViewType">ViewType.</param>
		public unsafe MachViewController(MachViewWindow theViewWindow, ViewType theViewType, PlacementModel thePlacementModel)
			: base(theViewWindow.GetViewPort(), theViewType)
		{
			// This uses the same pattern as the property classes: if any step fails, the base is
			// disposed before the exception propagates.
			bool isCompleted = false;
			try
			{
				myViewWindow = theViewWindow;
				myPlacementModel = thePlacementModel;

				// The contexts must exist before the selector and the handlers are configured.
				CreateContexts(true, false, false);

				// Sets the selection policy for the current controller
				mySelector.SelectionInAIS = SelectionPolicy.SP_MULTIPLE;
				// The non-inertial screen allows only one selection, while the other selection
				// context allows several.
				mySelector.SelectionInNIS = SelectionPolicy.SP_SINGLE;

				// The window buttons call the fit methods below.
				myViewWindow.InstallHandler(MachViewWindow.MachViewAction.FitJobData, onClickFitJob);
				myViewWindow.InstallHandler(MachViewWindow.MachViewAction.FitJobDataAndMachine, onClickFitJobAndMachine);
				// The bounding box stays enabled by default, so a plain FitAll also includes the
				// machine.
				DisplayerPrimitives.SetHasBndBox(true);

				((ViewControl) myViewWindow.GetViewPort()).RestictedViewMode = true;

				isCompleted = true;
			}
			finally
			{
				if (!isCompleted)
					base.Dispose(true);
			}
		}

		/// <summary>
		///     Fits view to bnd-box of job data.
		///     Fits the view to the bnd-box of  the job data. The machine is located outside this box on the
		///     positive x-axis. If some rotation or scale has been applied, you can not be sure that the machine
		///     is out of view after this method is called.
		/// </summary>
		public void ViewFitJob()
		{
			if ((VPort != null) && (DisplayerPrimitives != null))
			{
				// The bounding box is switched off only for the duration of the fit, so the fit
				// covers the job data alone. It is then restored so later fits include the machine
				// again.
				DisplayerPrimitives.SetHasBndBox(false);
				VPort.FitAll();
				DisplayerPrimitives.SetHasBndBox(true);
			}
		}

		/// <summary>
		///     Fits view to bnd-box of job data and machine.
		///     Fits the view to machine and job data.
		/// </summary>
		public void ViewFitJobAndMachine()
		{
			// The bounding box is already on, so FitAll covers both the job and the machine.
			if ((VPort != null) && (DisplayerPrimitives != null))
				VPort.FitAll();
		}

		public unsafe void UpdatePhaseSelectability(int thePhaseObjectID)
		{
			contextUpdatePhaseSelectability(myContext, thePhaseObjectID);
		}

		public void ActivateViewOperations(bool theNewStatus)
		{
			ActivateViewPortOperations(theNewStatus);
			// if view operations are deactivated, milling operations must be deactivated too
			if (myViewWindow != null)
			{
				// Buttons follow the view-operation state. A null window is skipped.
				myViewWindow.EnableButtons(theNewStatus);
			}
		}

		public unsafe void ClearTransformations(bool isRecomputePrs)
		{
			// All transformations are cleared first. Presentations are rebuilt only when
			// requested, which lets callers batch several changes.
			contextClearTransformations(myContext, true);
			if (isRecomputePrs)
				contextRecomputePresentations(myContext);
		}

		public unsafe void AddTransformation(ViewTransformation theTransformation, bool isRecomputePrs)
		{
			// When adding several transformations, pass false except on the last call to avoid
			// recomputing the presentations repeatedly.
			contextAddTransformation(myContext, theTransformation.GetData(), true);
			if (isRecomputePrs)
				contextRecomputePresentations(myContext);
		}

		public unsafe bool ContainsTransformations()
		{
			return contextContainsTransformations(myContext);
		}

		#endregion

		#region Observer Pattern

		private void onClickFitJob(object sender, EventArgs e)
		{
			ViewFitJob();
		}

		private void onClickFitJobAndMachine(object sender, EventArgs e)
		{
			ViewFitJobAndMachine();
		}

		#endregion
	}
}

using System;

using GALDELIO.Core.UI.View3D;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	/// <summary>
	/// MachViewController class for configuring mach 3D machine view.
	/// Provides methods for manipulating visualization AIS context and
	/// viewing the job on machine.
	/// </summary>
	public unsafe partial class MachViewController : ViewController
	{
		private MachViewWindow myViewWindow;
		private PlacementModel myPlacementModel;

		#region Constructor

		/// <summary>
		/// Create a new instance of MachViewController
		/// </summary>
		/// <param name="theViewWindow">Mach 3D machine view window</param>
        /// <param name="theViewType">Type of the view</param>
        /// <param name="thePlacementModel">Placement model shown in the view</param>
        /// <param name="theIsPritalio">Machine family flag passed to the view controller</param>
        public MachViewController(MachViewWindow theViewWindow, GALDELIO.Core.IContracts.ViewType theViewType, PlacementModel thePlacementModel, bool theIsPritalio)
			: base(theViewWindow.GetViewPort(), theViewType)
		{
            // If any setup step throws, the base controller is disposed so a partly built
            // controller is released before the exception propagates.
            bool isSuccess = false;

            try
            {
                myViewWindow = theViewWindow;
                myPlacementModel = thePlacementModel;
                IsPritalio = theIsPritalio;
                

                base.CreateContexts(true, false);
                mySelector.SelectionInNIS = SelectionPolicy.Selectable;

                // The view window's fit actions are routed to ViewFitJob and ViewFitJobAndMachine.
                myViewWindow.InstallHandler(MachViewWindow.MachViewAction.FitJobData,
                    new EventHandler(onClickFitJob));
                myViewWindow.InstallHandler(MachViewWindow.MachViewAction.FitJobDataAndMachine,
                    new EventHandler(onClickFitJobAndMachine));

                //set initial behaviour
                DisplayerPrimitives.SetHasBndBox(true);
                // The bounding box is switched on just above as the initial state. ViewFitJob
                // turns it off only around its FitAll and then switches it back on.
                this.myViewWindow.GetViewPort().RestictedViewMode = true;
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        #endregion Constructor

        #region Special Functions

        /// <summary>
        /// Fits the whole job to the view.
        /// Precondition: VPort must be defined.
        /// Postcondition: The whole job is made visible in the viewport.
        /// </summary>
        public void ViewFitJob()
        {
            // Does nothing when the viewport or the displayer is missing. The bounding box is off
            // only during FitAll, so the fit covers the job without it. It is switched on again
            // afterwards, even if it was off before the call.
            if ((VPort != null) && (DisplayerPrimitives != null))
            {
                DisplayerPrimitives.SetHasBndBox(false);
                VPort.FitAll();
                DisplayerPrimitives.SetHasBndBox(true);
            }
        }

        /// <summary>
        /// Fits the machine and the job to the view.
        /// Precondition: VPort must be defined.
        /// Postcondition: The whole job and machine are made visible in the viewport.
        /// </summary>
        public void ViewFitJobAndMachine()
        {
            if ((VPort != null) && (DisplayerPrimitives != null))
            {
                // Fits with the current bounding-box setting, which is on unless changed
                // elsewhere, so the fitted extent includes it along with the job.
                VPort.FitAll();
            }
        }

        /// <summary>
        /// Updates the selectability of the components in the specific phase AIS interactive context
        /// </summary>
        /// <param name="thePhaseObjectID">Phase ID</param>
        public void UpdatePhaseSelectability(int thePhaseObjectID)
        {
            NativeMethods.MachData_UpdatePhaseSelectability(myContext, thePhaseObjectID);
        }

        /// <summary>
        /// Switches the machine view to the given phase: its components become the selectable ones.
        /// </summary>
        /// <param name="thePhaseObjectID">Phase ID</param>
        public void SwitchPhase(int thePhaseObjectID)
        {
            UpdatePhaseSelectability(thePhaseObjectID);
        }

        /// <summary>
        /// Clears the transformations.
        /// </summary>
        public void ClearTransformations(bool isRecomputePrs)
        {
            NativeMethods.MachData_DisplayContext_ClearTransformations(myContext, isRecomputePrs);
        }

        /// <summary>
        /// Adds the transformation to the context.
        /// </summary>
        /// <param name="theTransformation">The transformation.</param>
        public void AddTransformation(ViewTransformation theTransformation, bool isRecomputePrs)
        {
            // theTransformation must not be null, because GetData() is called on it.
            NativeMethods.MachData_DisplayContext_AddTransformation(myContext,
                theTransformation.GetData(), isRecomputePrs);
        }

        /// <summary>
        /// Determines whether there are any transformations assigned to the context
        /// </summary>
        /// <returns>If false, then no transformations were found.</returns>
        public bool ContainsTransformations()
        {
            bool ret = NativeMethods.MachData_DisplayContext_ContainsTransformations(myContext);
			return ret;
		}

		#endregion Special Functions
		
        #region Private Functions
        
        /// <summary>
        /// Handles the FitJobData click event
        /// </summary>
        /// <param name="sender">The object triggering the event</param>
        /// <param name="e">Event parameters</param>
        private void onClickFitJob(object sender, EventArgs e)
		{
			ViewFitJob();
		}

		/// <summary>
		/// Handles the FitJobDataAndMachine click event
		/// </summary>
		/// <param name="sender">The object triggering the event</param>
		/// <param name="e">Event parameters</param>
		private void onClickFitJobAndMachine(object sender, EventArgs e)
		{
			ViewFitJobAndMachine();
		}
		#endregion

		#region selected elements for processing
		/// <summary>
		/// The toolpaths of a phase (-1: of any phase) selected in this view's selection context,
		/// each with its elements as placed; null when none of them is selected.
		/// </summary>
		public System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.Toolpath2DElement>> GetSelectedElements(int thePhaseID)
		{
			System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.Toolpath2DElement>> selected = null;
			GALDELIO.Core.OCC.Common.OccDocument document = Document as GALDELIO.Core.OCC.Common.OccDocument;
			if (mySelection == null || document == null || myPlacementModel == null)
			{
				return null;
			}
			GALDELIO.Core.OCC.Common.PhaseModel phases = new GALDELIO.Core.OCC.Common.PhaseModel(document);
			foreach (int id in Module1.GetSelected(mySelection))
			{
				if (document.GetObjectType(id) != GALDELIO.Core.IContracts.ObjectType.ToolpathObject || (thePhaseID != -1 && phases.GetPhaseOfToolpath(id) != thePhaseID))
				{
					continue;
				}
				var elements = new System.Collections.Generic.List<GALDELIO.Core.OCC.Common.Toolpath2DElement>();
				foreach (var curve in myPlacementModel.GetCurves(id))
				{
					elements.AddRange(curve);
				}
				if (selected == null)
				{
					selected = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.Toolpath2DElement>>();
				}
				selected[id] = elements;
			}
			return selected;
		}
		#endregion

		#region Toolpath highlighting
		/// <summary>
		/// This view highlights no single toolpath of a component; it answers false, so the caller
		/// selects the toolpath's phase instead.
		/// </summary>
		public bool HighlightMachineToolpathWithComponentId(int theToolpathId)
		{
			return false;
		}
		#endregion

		#region mouse move state of the machine view
		/// <summary>Whether the head follows mouse clicks in this view; kept in line with the status bar.</summary>
		public bool MouseMoveActive { get; set; }

		/// <summary>Whether the machine view is locked against changes; unlocked once a machine is connected.</summary>
		public bool IsLocked { get; set; }
		#endregion
	}
}

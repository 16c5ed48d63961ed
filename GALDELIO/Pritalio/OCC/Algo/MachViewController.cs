using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo {
  /// <summary>
  /// View controller handling events and communication with displayer
  /// </summary>
  public partial class MachViewController : ViewController  {

  #region Constructor

    /// <summary>
    /// Creates a view controller with do not destroy his own contexts
    /// </summary>
    /// <param name="theViewWindow">the 3D view wondow</param>
    /// <param name="theViewType">the occ doc view type</param>
    /// <param name="thePlacementModel">the placement model</param>
    public MachViewController (MachViewWindow theViewWindow, ViewType theViewType, PlacementModel thePlacementModel) :
      base (theViewWindow.GetViewPort (), theViewType) {
      // On any failure during setup the controller disposes itself and rethrows, so partially
      // installed handlers and contexts are not left behind.
      try {
        myViewWindow = theViewWindow;
        myPlacementModel = thePlacementModel;

        // Contexts must exist before the selector policies below are set and before the displayer
        // is used.
        CreateContexts (true, false, false);

        // Selection in the AIS context is independent while NIS selection is exclusive.
        mySelector.SelectionInAIS = SelectionPolicy.SP_INDEPENDANT;
        mySelector.SelectionInNIS = SelectionPolicy.SP_EXCLUSIVE;

        myViewWindow.InstallHandler (MachViewWindow.MachViewAction.FitJobData, onClickFitJob);
        myViewWindow.InstallHandler (MachViewWindow.MachViewAction.FitJobDataAndMachine, onClickFitJobAndMachine);

        // By default the displayer includes its bounding box in fits; ViewFitJob switches this off
        // temporarily.
        DisplayerPrimitives.SetHasBndBox (true);

        ((ViewControl) myViewWindow.GetViewPort ()).RestictedViewMode = true;
      } catch {
        Dispose (true);
        throw;
      }
    }
  #endregion

  #region View actions

    /// <summary>
    /// Fits the view to the job data.
    /// </summary>
    public void ViewFitJob () {

      // Without a viewport or displayer there is nothing to fit, so the call silently does
      // nothing.
      if (VPort != null && DisplayerPrimitives != null) {
        // displayer must not take care about the bounding box
        DisplayerPrimitives.SetHasBndBox (false);
        // fit all only on displayer (i3dview)
        ((ViewControl) VPort).FitAll ();
        // The bounding box flag is restored right after the fit, so other fits still include the
        // machine extent.
        DisplayerPrimitives.SetHasBndBox (true);
      }
    }


    /// <summary>
    /// Fits the view to the job data and the machine.
    /// </summary>
    public void ViewFitJobAndMachine () {
      // Here the bounding box stays enabled, so the fit covers the machine as well as the job.
      if (VPort != null && DisplayerPrimitives != null) {
        ((ViewControl) VPort).FitAll ();
      }
    }
  #endregion

  #region Transformations

    /// <summary>
    /// Updates the selectability of the given phase.
    /// </summary>
    public unsafe void UpdatePhaseSelectability (int thePhaseObjectID) {

      // The native context pointer must be valid; no null check is made here.
      Module1.dha((MachData_DisplayContext*)myContext, thePhaseObjectID) ;        
    }

    /// <summary>
    /// Removes all transformations.
    /// </summary>
    public unsafe void ClearTransformations ([MarshalAs (UnmanagedType.U1)] bool isRecomputePrs) {
            

            // When isRecomputePrs is true the presentations are recomputed after clearing.
            Module1.dhc((MachData_DisplayContext*)myContext, isRecomputePrs) ;
    }


    /// <summary>
    /// Adds a transformation.
    /// </summary>
    public unsafe void AddTransformation (ViewTransformation theTransformation, [MarshalAs (UnmanagedType.U1)] bool isRecomputePrs) {
            // The transformation's native data is passed directly to the display context.
            Module1.dhb((MachData_DisplayContext*)myContext, theTransformation.GetData(), isRecomputePrs) ;
    }


    /// <summary>
    /// Returns whether transformations are present.
    /// </summary>
    [return: MarshalAs (UnmanagedType.U1)]
    public unsafe bool ContainsTransformations () {
      bool returnValue = Module1.dhd((MachData_DisplayContext*)myContext);
      return returnValue;
    }

  #endregion
  #region Private methods

    /// <summary>
    /// Fits the view to the job data.
    /// </summary>
    private void onClickFitJob (object sender, EventArgs e) {
      // Toolbar handler forwarding to the public fit so both paths behave the same.
      ViewFitJob ();
    }


    /// <summary>
    /// Fits the view to the job data and the machine.
    /// </summary>
    private void onClickFitJobAndMachine (object sender, EventArgs e) {
      ViewFitJobAndMachine ();
    }

  #endregion
  }
}

/*
 * Drives the machine 3D view: the constructor binds the controller to the window's viewport and
 * placement model, creates the display contexts, sets how erased and other objects are selected,
 * and wires the window's fit buttons to the fit methods. If any setup step throws, the partly
 * built controller is disposed and the exception is rethrown. After that, callers fit the view,
 * toggle view operations, or queue transformations. Each transformation call goes to
 * MachDisplayFunctions on the native context, and presentations are recomputed only when asked.
 */
using System;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo {
  public partial class MachViewController : GALDELIO.Core.UI.View3D.ViewController {

    public MachViewController(MachViewWindow theViewWindow, GALDELIO.Core.IContracts.ViewType theViewType, PlacementModel thePlacementModel)
      : base(theViewWindow.GetViewPort(), theViewType) {

      try {
        // These fields must be set before CreateContexts and InstallHandler, because the handlers
        // and the fit methods rely on them.
        myViewWindow = theViewWindow;
        myPlacementModel = thePlacementModel;

        CreateContexts(true, false, false);

        mySelector.SelectionInAIS = SelectionPolicy.SP_ERASED;
        mySelector.SelectionInNIS = SelectionPolicy.SP_SELECTABLE;

        // Both handlers call back into this instance, so the window's fit buttons work only while
        // the controller lives.
        myViewWindow.InstallHandler(MachViewWindow.MachViewAction.FitJobData, onClickFitJob);
        myViewWindow.InstallHandler(MachViewWindow.MachViewAction.FitJobDataAndMachine, onClickFitJobAndMachine);

        DisplayerPrimitives.SetHasBndBox(true);

        ((ViewControl)myViewWindow.GetViewPort()).RestictedViewMode = true;      
      }// try
      catch(Exception) {
        Dispose();
        throw;
      }// catch
    }// ctor

    public void ViewFitJob() {
      if(VPort != null && DisplayerPrimitives != null) {
        // The bounding-box display is switched off while FitAll runs and turned back on
        // afterwards, so this fit differs from ViewFitJobAndMachine only in that toggle.
        DisplayerPrimitives.SetHasBndBox(false);
        ((ViewControl)VPort).FitAll();
        DisplayerPrimitives.SetHasBndBox(true);
      }// if
    }// ViewFitJob

    public void ViewFitJobAndMachine() {
      if(VPort != null && DisplayerPrimitives != null) {
        ((ViewControl)VPort).FitAll();
      }// if
    }// ViewFitJobAndMachine

    public unsafe void UpdatePhaseSelectability(int thePhaseObjectID) {
      // The managed context is cast to the native display-context pointer, so myContext must
      // already have been created by CreateContexts.
      MachDisplayFunctions.UpdatePhaseSelectability((MachData_DisplayContext*)myContext, thePhaseObjectID);
    }// UpdatPhaseSelectability

    public void ActivateViewOperations(bool theNewStatus) {
      base.ActivateViewPortOperations(theNewStatus);

      if(myViewWindow != null) {
        // The window buttons follow the same status as the viewport operations, so one call
        // enables or disables both.
        myViewWindow.EnableButtons(theNewStatus);
      }// if
    }// ActivateViewOperations

    public unsafe void ClearTransformations(bool isRecomputePrs) {
      MachDisplayFunctions.ClearTransformations((MachData_DisplayContext*)myContext, true);

      // Callers adding several transformations can pass false for all but the last, which avoids
      // recomputing presentations more than once.
      if(isRecomputePrs) {
        MachDisplayFunctions.RecomputePresentations((MachData_DisplayContext*)myContext);
      }// if
    }// ClearTransformations

    public unsafe void AddTransformation(ViewTransformation theTransformation, bool isRecomputePrs) {
      MachDisplayFunctions.AddTransformation((MachData_DisplayContext*)myContext, theTransformation.GetData(), true);

      if(isRecomputePrs) {
        MachDisplayFunctions.RecomputePresentations((MachData_DisplayContext*)myContext);
      }// if
    }// AddTransformation

    public unsafe bool ContainsTransformations() {
      bool Result = MachDisplayFunctions.ContainsTransformations((MachData_DisplayContext*)myContext);
      return Result;
    }// ContainsTransformations

    private void onClickFitJob(object sender, EventArgs e) {
      ViewFitJob();
    }// onClickFitJob()

    private void onClickFitJobAndMachine(object sender, EventArgs e) {
      ViewFitJobAndMachine();
    }// onClickFitJobAndMachine

  }// class MachViewController

}// namespace GALDELIO.Pritalio.OCC.Algo

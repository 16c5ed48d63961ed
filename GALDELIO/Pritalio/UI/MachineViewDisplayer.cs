using System;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Display the actual output of the machine
  /// </summary>
  public partial class MachineViewDisplayer
  {
    /// <summary>
    /// Event to indicate that the machining view has (eventually) changed its
    /// mirror state
    /// </summary>
    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> MirrorStateChanged;

    private GALDELIO.CPro2DBase.OCC.Algo.MachViewController myViewController = null;
    private IList<MachineLogicController.sToolpathElement> myToolpathElements = null;
    private Dictionary<int, int> myProcessedPrsIDs = null;
    private IList<int> myDisplayedToolpathIDs = null;
    private MirrorState myMirrorState;
    private FormMainFrame myMainFrame;

    /// <summary>
    /// Constructor
    /// </summary>
    public MachineViewDisplayer()
      : base()
    {
      myMainFrame = UILogicController.MainFrame as FormMainFrame;
      UILogicController.Instance.DocumentSet += new EventHandler<GALDELIO.Core.Utility.EventArgs.DocumentEventArgs>(onNewDocument);

      myToolpathElements = new List<MachineLogicController.sToolpathElement>();
      myDisplayedToolpathIDs = new List<int>();
      myProcessedPrsIDs = new Dictionary<int,int>();
    }
    #region Actions, Functions

    /// <summary>
    /// Shows the whole machining view when the frame's controls are set up.
    /// </summary>
    public void Initialize()
    {
      fitMachining2DView();
    }

    public MirrorState MirrorState
    {
      get
      {
        return myMirrorState;
      }
    }

    /// <summary>
    /// The machining 2D view
    /// </summary>
    public GALDELIO.CPro2DBase.OCC.Algo.MachViewController MachiningView
    {
      get
      {
        // Only a machining view whose viewport handle has been created is accepted; the first one
        // found is cached in myViewController. When none qualifies, the cache is cleared, so later
        // drawing calls do nothing.
        var theViews = UILogicController.DisplayController.DisplayViews(GALDELIO.Core.IContracts.ViewType.Machining2D);

        foreach (var theView in theViews)
        {
          var theDisplay = theView as GALDELIO.CPro2DBase.OCC.Algo.MachViewController;
          if ((theDisplay != null) && theDisplay.VPort.IsHandleCreated)
          {
            myViewController = theDisplay;
            return myViewController;
          }
        }

        myViewController = null;
        return null;
      }
    }

    /// <summary>
    /// Changes the docker to represent the machining view
    /// </summary>
    public ViewFramePositioning ShowMachiningView()
    {
      // first, open the view's docker
      if (!myMainFrame.ViewFrame2DMachine.IsOpen)
      {
        myMainFrame.ViewFrame2DMachine.Open(TD.SandDock.WindowOpenMethod.OnScreenActivate);
      }
      else
      {
        myMainFrame.ViewFrame2DMachine.Activate();
      }

      return myMainFrame.PositioningViewFrame;
    }

    /// <summary>
    /// Updates the processed presentatation depending on the status of the
    /// ongoing transformation group and the selected phase
    /// </summary>
    public void UpdateProcessedPresentation()
    {
      if (myMainFrame.PositioningViewFrame != null)
      {
        var theSelectedPhase = myMainFrame.PositioningViewFrame.GetSelectedPhase();

        // Film phases never get a processed presentation; for every other phase the placement is
        // recomputed.
        if ((theSelectedPhase != null) && (theSelectedPhase.Technology != (int)GALDELIO.Pritalio.UI.PhaseID.ApplyProtectionFilm))
        {
          UpdateProcessedPresentation(true);
        }
      }
    }

    /// <summary>
    /// Updates the processed presentatation depending on the status of the
    /// ongoing transformation group and the selected phase
    /// </summary>
    /// <param name="IsNeedRecomputePlacement">
    /// True if the placement must be recomputed. If the placement stays the same,
    /// the machining path is not recalculated, and the resulting motion file is
    /// only generated once the next "Run" operation is executed.
    /// </param>
    public void UpdateProcessedPresentation(bool IsNeedRecomputePlacement)
    {
      var theViewController = MachiningView;
      // Existing transformations are cleared only while the machine is idle, so a running job
      // keeps its displayed transformation.
      if ((theViewController != null) && theViewController.ContainsTransformations() && !UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating)
      {
        theViewController.ClearTransformations(true);
      }

      clearProcessedPresentations();
      updateMachiningView(IsNeedRecomputePlacement);
    }

    /// <summary>
    /// Prepare the display of the processed presentation
    /// </summary>
    /// <param name="theToolpathElements">
    /// A list of all toolpath elements for the ongoing processing
    /// </param>
    public void PrepareProcessedPresentations(IList<MachineLogicController.sToolpathElement> theToolpathElements)
    {
      // Overwrite the OpenCascade presentations for the processed part of the currently loaded toolpath
      // All presentations are initially deactivated and gets activated when the machine has passed them
      clearProcessedPresentations();

      // When no machining view exists, the method returns before the new list is stored, so
      // myToolpathElements keeps its previous contents.
      GALDELIO.Core.UI.View3D.ViewController theViewController = MachiningView;
      if (theViewController == null)
        return;

      for (int i = 0; i < theToolpathElements.Count; i++)
      {
        switch (theToolpathElements[i].Type)
        {
          case GALDELIO.Core.OCC.Common.Toolpath2DElementType.Arc:
            myProcessedPrsIDs[i] = theViewController.DisplayerPrimitives.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.Arc, 5);
            break;
          case GALDELIO.Core.OCC.Common.Toolpath2DElementType.LineCircle:
            myProcessedPrsIDs[i] = theViewController.DisplayerPrimitives.CreateTemporary(
              GALDELIO.Core.UI.View3D.PrimitiveType.Circle, 5);
            break;
          case GALDELIO.Core.OCC.Common.Toolpath2DElementType.Line:
          case GALDELIO.Core.OCC.Common.Toolpath2DElementType.Point:
            myProcessedPrsIDs[i] = theViewController.DisplayerPrimitives.CreateTemporary(
              GALDELIO.Core.UI.View3D.PrimitiveType.Polyline, 5);
            break;
          case GALDELIO.Core.OCC.Common.Toolpath2DElementType.PointMat:
            myProcessedPrsIDs[i] = theViewController.DisplayerPrimitives.CreateTemporary(
              GALDELIO.Core.UI.View3D.PrimitiveType.Polyline, 5);
            break;
          default:
            // Unknown element types get -1 so that every index still has an entry and
            // DrawProcessedPresentation can look it up. For such types no parameter array is built
            // there.
            myProcessedPrsIDs[i] = -1;
            break;
        }
      }

      // keep those toolpaths for now
      myToolpathElements = theToolpathElements;
    }

    /// <summary>
    /// Display the processed presentation matching the specified elements
    /// </summary>
    /// <param name="theIndex">The index on the toolpath element list</param>
    /// <returns>
    /// The point below the tool. This value is needed by the "cross-hair cursor" implementation
    /// </returns>
    public GALDELIO.Core.Utility.Point4D DrawProcessedPresentation(int theIndex)
    {
      GALDELIO.Core.Utility.Point4D theToolCenterPoint = new GALDELIO.Core.Utility.Point4D(0.0, 0.0, 0.0, 0.0);

      // myViewController is only assigned by the MachiningView getter. These guards return the
      // origin point when the view, the index or the prepared lists are unavailable.
      if (myViewController == null)
      {
        return theToolCenterPoint;
      }
      else if (theIndex < 0)
      {
        return theToolCenterPoint;
      }
      else if (myToolpathElements.Count <= 0)
      {
        return theToolCenterPoint;
      }
      else if (myProcessedPrsIDs.Count <= 0)
      {
        return theToolCenterPoint;
      }

      int theLineWidth = 3;
      System.Drawing.Color theColor = System.Drawing.Color.OrangeRed;
      // The index is not checked against the upper bound, so theIndex must be below the number of
      // elements passed to PrepareProcessedPresentations. myProcessedPrsIDs holds one entry per
      // element under the same index.
      int thePrsID = myProcessedPrsIDs[theIndex];
      Double[] theParameters = null;
      MachineLogicController.sToolpathElement theCurrentElement = myToolpathElements[theIndex];

      // the tool center is taken from the following element
      theIndex++;
      if (theIndex >= myToolpathElements.Count)
      {
        theIndex = myToolpathElements.Count - 1;
      }

      switch (theCurrentElement.Type)
      {
        case GALDELIO.Core.OCC.Common.Toolpath2DElementType.Arc:
          {
            double theStartAngle = theCurrentElement.StartAngle;
            double theEndAngle = theCurrentElement.EndAngle;
            // Angles are swapped so that the start angle is never greater than the end angle; the
            // arc primitive receives them in ascending order.
            if (theStartAngle > theEndAngle)
            {
              theStartAngle = theCurrentElement.EndAngle;
              theEndAngle = theCurrentElement.StartAngle;
            }

            theParameters = new Double[8];
            theParameters[0] = theCurrentElement.Point1.X;
            theParameters[1] = theCurrentElement.Point1.Y;
            theParameters[2] = theCurrentElement.Point2.X;
            theParameters[3] = theCurrentElement.Point2.Y;
            theParameters[4] = theCurrentElement.Center.X;
            theParameters[5] = theCurrentElement.Center.Y;
            theParameters[6] = theStartAngle;
            theParameters[7] = theEndAngle;

            theToolCenterPoint.X = myToolpathElements[theIndex].Point2.X;
            theToolCenterPoint.Y = myToolpathElements[theIndex].Point2.Y;
            break;
          }
        case GALDELIO.Core.OCC.Common.Toolpath2DElementType.Line:
        case GALDELIO.Core.OCC.Common.Toolpath2DElementType.Point:
          {
            theParameters = new Double[4];
            theParameters[0] = theCurrentElement.Point1.X;
            theParameters[1] = theCurrentElement.Point1.Y;
            theParameters[2] = theCurrentElement.Point2.X;
            theParameters[3] = theCurrentElement.Point2.Y;

            theToolCenterPoint.X = myToolpathElements[theIndex].Point2.X;
            theToolCenterPoint.Y = myToolpathElements[theIndex].Point2.Y;
            break;
          }
        case GALDELIO.Core.OCC.Common.Toolpath2DElementType.LineCircle:
          {
            MachineProcessDatas theProcessDatas = (MachineProcessDatas)UILogicController.InstanceRP.ProcessDatas;
            int theTool = theProcessDatas.ToolpathModel.GetTool(theCurrentElement.ToolpathID);
            // The circle is drawn with the tool radius, which is half the diameter of the tool
            // assigned to this element's toolpath. Example: a 0.4 diameter gives a 0.2 radius.
            double theRadius = theProcessDatas.ToolModel.GetToolDiameter(theTool) / 2;

            theLineWidth = 1;

            // center and radius of the circle
            theParameters = new Double[4];
            theParameters[0] = theCurrentElement.Point1.X;
            theParameters[1] = theCurrentElement.Point1.Y;
            theParameters[2] = theRadius;

            theToolCenterPoint.X = myToolpathElements[theIndex].Point1.X;
            theToolCenterPoint.Y = myToolpathElements[theIndex].Point1.Y;
            break;
          }
        case GALDELIO.Core.OCC.Common.Toolpath2DElementType.PointMat:
          {
            theParameters = new Double[4];
            theParameters[0] = theCurrentElement.Point1.X;
            theParameters[1] = theCurrentElement.Point1.Y;
            theParameters[2] = theCurrentElement.Point2.X;
            theParameters[3] = theCurrentElement.Point2.Y;

            theToolCenterPoint.X = myToolpathElements[theIndex].Point1.X;
            theToolCenterPoint.Y = myToolpathElements[theIndex].Point1.Y;

            theColor = System.Drawing.Color.DimGray;
            theLineWidth = 1;
            break;
          }
      }

      if (theParameters != null)
      {
        myViewController.DisplayerPrimitives.DisplayTemporary(
          thePrsID, new List<double>(theParameters), theColor, theLineWidth);
      }

      return theToolCenterPoint;
    }

    /// <summary>
    /// Refresh the machining view
    /// </summary>
    public void RefreshTheView()
    {
      // The machining view is looked up as for the drawing calls; without a shown machining view
      // there is nothing to refresh.
      MachiningView?.UpdateView();
    }

    /// <summary>
    /// Convert a machine position to the actual position to be processed by the machine
    /// </summary>
    /// <param name="theMachinePosition">
    /// The machine position to convert
    /// </param>
    /// <returns>
    /// the calculated actual position
    /// </returns>
    public GALDELIO.Core.Utility.Point3D GetActualPosition(GALDELIO.Core.Utility.Point3D theMachinePosition)
    {
      GALDELIO.Core.Utility.Point3D theActualPosition;

      if (this.MirrorState == GALDELIO.Pritalio.UI.MirrorState.Mirrored)
      {
        theActualPosition = GetMirroredPosition(theMachinePosition);
      }
      else
      {
        theActualPosition = theMachinePosition;
      }

      return theActualPosition;
    }

    /// <summary>
    /// Convert a position to its mirrored position
    /// </summary>
    /// <param name="theMachinePosition">
    /// The position to convert
    /// </param>
    /// <returns>
    /// The mirrored position
    /// </returns>
    public GALDELIO.Core.Utility.Point3D GetMirroredPosition(GALDELIO.Core.Utility.Point3D theMachinePosition)
    {
      GALDELIO.Core.Utility.Point3D theMirroredPosition = theMachinePosition;

      if (this.MirrorState == GALDELIO.Pritalio.UI.MirrorState.Mirrored)
      {
        MachineLogicController theMachineLogic = UILogicController.InstanceRP.MachineControllerPritalio;

        if ((theMachineLogic != null) && (theMachineLogic.Pritalio != null))
        {
          // Only X and Y are reflected across the axis through the two reflexion points; Z is kept
          // from the input. Without a machine controller or Pritalio, the position is returned
          // unchanged even in the mirrored state.
          GALDELIO.Core.Utility.Point2D theMirroredPosition2D = GALDELIO.Core.Utility.Point2D.MirrorPoint(new GALDELIO.Core.Utility.Point2D(theMachinePosition),
           new GALDELIO.Core.Utility.Point2D(theMachineLogic.ReflexionAxisPoint1), new GALDELIO.Core.Utility.Point2D(theMachineLogic.ReflexionAxisPoint2));

          theMirroredPosition.X = theMirroredPosition2D.X;
          theMirroredPosition.Y = theMirroredPosition2D.Y;
        }
      }

      return theMirroredPosition;
    }

    /// <summary>
    /// Convert an area coordinate to the actual area to be processed by the
    /// machine
    /// </summary>
    /// <param name="theMachineArea">
    /// The machine area to convert
    /// </param>
    /// <returns>
    /// the calculated actual area
    /// </returns>
    public GALDELIO.Core.Utility.Maths.Rect2D GetActualArea(GALDELIO.Core.Utility.Maths.Rect2D theMachineArea)
    {
      GALDELIO.Core.Utility.Maths.Rect2D theActualArea;

      if (this.MirrorState == GALDELIO.Pritalio.UI.MirrorState.Mirrored)
      {
        theActualArea = GetMirroredArea(theMachineArea);
      }
      else
      {
        theActualArea = theMachineArea;
      }

      return theActualArea;
    }

    /// <summary>
    /// Convert an area to its mirrored area
    /// </summary>
    /// <param name="theMachineArea">
    /// The area to convert
    /// </param>
    /// <returns>
    /// The mirrored area
    /// </returns>
    public GALDELIO.Core.Utility.Maths.Rect2D GetMirroredArea(GALDELIO.Core.Utility.Maths.Rect2D theMachineArea)
    {
      // Unlike GetMirroredPosition, this does not check the mirror state itself; callers decide.
      // Mirroring can swap which corner is the minimum, so the extents are rebuilt with Min and
      // Max. Example: mirroring across x = 0 maps X 2..5 to -5..-2.
      GALDELIO.Core.Utility.Maths.Rect2D theMirroredArea = theMachineArea;
      var theMachineLogic = UILogicController.InstanceRP.MachineControllerPritalio;

      if ((theMachineLogic != null) && (theMachineLogic.Pritalio != null))
      {
        GALDELIO.Core.Utility.Point2D theMirroredPoint1 = GALDELIO.Core.Utility.Point2D.MirrorPoint(new GALDELIO.Core.Utility.Point2D(theMachineArea.XMin, theMachineArea.YMin),
          new GALDELIO.Core.Utility.Point2D(theMachineLogic.ReflexionAxisPoint1), new GALDELIO.Core.Utility.Point2D(theMachineLogic.ReflexionAxisPoint2));
        GALDELIO.Core.Utility.Point2D theMirroredPoint2 = GALDELIO.Core.Utility.Point2D.MirrorPoint(new GALDELIO.Core.Utility.Point2D(theMachineArea.XMax, theMachineArea.YMax),
          new GALDELIO.Core.Utility.Point2D(theMachineLogic.ReflexionAxisPoint1), new GALDELIO.Core.Utility.Point2D(theMachineLogic.ReflexionAxisPoint2));

        theMirroredArea = new GALDELIO.Core.Utility.Maths.Rect2D(System.Math.Min(theMirroredPoint1.X, theMirroredPoint2.X), System.Math.Max(theMirroredPoint1.X, theMirroredPoint2.X),
                                                             System.Math.Min(theMirroredPoint1.Y, theMirroredPoint2.Y), System.Math.Max(theMirroredPoint1.Y, theMirroredPoint2.Y));
      }

      return theMirroredArea;
    }

    private void onNewDocument(object theSender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs theArgs)
    {
      // A new document drops processed segments and displayed toolpaths, then fits the view, in
      // that order.
      clearProcessedPresentations();
      clearMachining2DView();
      fitMachining2DView();
    }

    /// <summary>
    /// Erase the processed presentations
    /// </summary>
    private void clearProcessedPresentations()
    {
      var theViewController = MachiningView;

      if (theViewController != null)
      {
        // Entries of -1 from unknown element types are passed to RemoveTemporary as well. IDs are
        // cleared only when a view exists, so without a view they persist until the next
        // successful clear.
        foreach (int thePrsId in myProcessedPrsIDs.Values)
        {
          theViewController.DisplayerPrimitives.RemoveTemporary(thePrsId);
        }

        myProcessedPrsIDs.Clear();
        theViewController.DisplayerPrimitives.UpdateTemporaryContext();
      }
    }

    /// <summary>
    /// Erase the toolpaths in the machining view
    /// </summary>
    private void clearMachining2DView()
    {
      UILogicController.DisplayController.EraseObjects(myDisplayedToolpathIDs, GALDELIO.Core.IContracts.ViewType.Machining2D);
      myDisplayedToolpathIDs.Clear();
    }

    /// <summary>
    /// Fit the machining view so all bounding boxes are visible
    /// </summary>
    private void fitMachining2DView()
    {
      GALDELIO.CPro2DBase.OCC.Algo.MachViewController theController = MachiningView;

      if (theController != null)
      {
        theController.VPort.FitAll();
      }
    }

    /// <summary>
    /// Update machining view
    /// </summary>
    /// <param name="IsNeedRecomputePlacement">
    /// True if the placement must be recomputed. If the placement stays the same,
    /// the machining path is not recalculated, and the resulting motion file is
    /// only generated once the next "Run" operation is executed.
    /// </param>
    private void updateMachiningView(bool IsNeedRecomputePlacement)
    {
      MachineProcessDatas theProcessDatas = (MachineProcessDatas)UILogicController.InstanceRP.ProcessDatas;

      IList<GALDELIO.Core.OCC.Common.PhaseDescriptorObject> thePhases = theProcessDatas.PhaseModel.GetPhases(true);

      int thePhaseID = -1;
      bool theAllToolpathsEmpty = true;

      if (thePhases == null)
      {
        clearMachining2DView();
        return;
      }

      if (thePhases.Count == 0)
      {
        // erase previous machining 2D view...
        clearMachining2DView();

        // no phases available.. We can't display anything here...
        return;
      }

      if (myMainFrame.PositioningViewFrame != null)
      {

        if (myMainFrame.PositioningViewFrame.GetSelectedPhase() != null)
        {
          thePhaseID = myMainFrame.PositioningViewFrame.GetSelectedPhase().ID;
        }
      }

      // With no phase selected, the first phase that owns a non-empty toolpath triggers selection
      // of phase 1001 and this method returns without drawing. The display is then expected to be
      // refreshed by whatever handles the selection change.
      if (thePhaseID == -1)
      {
        foreach (GALDELIO.Core.OCC.Common.PhaseDescriptorObject thePhase in thePhases)
        {
          IList<int> theToolpathIDs = theProcessDatas.PhaseModel.GetToolpaths(thePhase.ID);

          foreach (int theToolPath in theToolpathIDs)
          {
            if (theProcessDatas.PlacementConverter.IsToolpathEmpty(theToolPath) == false)
            {
              if (myMainFrame.PositioningViewFrame != null)
              {
                myMainFrame.PositioningViewFrame.SetSelectedPhase(1001);
              }

              return;
            }
          }
        }

        // no data to render,. Erase display and return.
        clearMachining2DView();
        return;
      }

      // A selected ID of -2 is resolved to the first phase, in GetPhases order, that owns a
      // non-empty toolpath. If none is found, the ID stays -2 and theAllToolpathsEmpty stays true.
      if (thePhaseID == -2)
      {
        foreach (GALDELIO.Core.OCC.Common.PhaseDescriptorObject thePhase in thePhases)
        {
          IList<int> theToolpathIDs = theProcessDatas.PhaseModel.GetToolpaths(thePhase.ID);

          foreach (int theToolPath in theToolpathIDs)
          {
            if (theProcessDatas.PlacementConverter.IsToolpathEmpty(theToolPath) == false)
            {

              thePhaseID = thePhase.ID;

              theAllToolpathsEmpty = false;
              break;
            }
          }

          if (theAllToolpathsEmpty == false)
          {
            break;
          }

        }
      }

      // The previous state is captured before recomputing so that MirrorStateChanged fires only on
      // a real transition, and so bounding boxes are recomputed below when the mirror state flips
      // even if no placement recompute was requested.
      var theCurrentTransformationViewMode = myMirrorState;
      bool isMirrored = theProcessDatas.PhaseModel.GetIsMirrored(thePhaseID);

      // When the phase is still -2 after the search, every phase had only empty toolpaths; the
      // view is then treated as mirrored. Otherwise the mirror flag of the resolved phase decides.
      if (isMirrored || (theAllToolpathsEmpty && (thePhaseID == -2)))
      {
        myMirrorState = GALDELIO.Pritalio.UI.MirrorState.Mirrored;
      }
      else
      {
        myMirrorState = GALDELIO.Pritalio.UI.MirrorState.NotMirrored;
      }

      if (myMirrorState != theCurrentTransformationViewMode)
      {
        if (this.MirrorStateChanged != null)
        {
          this.MirrorStateChanged(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
        }
      }

      // The previously displayed toolpaths are kept in a temporary list so they can be erased in
      // one call below. Toolpaths from phases whose mirror flag differs from the active one are
      // appended so they are erased too, while the list being rebuilt holds only the toolpaths to
      // show.
      List<int> theTempList = new List<int>(myDisplayedToolpathIDs);
      myDisplayedToolpathIDs.Clear();

      // update the machining view with the ongoing active phase
      foreach (GALDELIO.Core.OCC.Common.PhaseDescriptorObject thePhase in thePhases)
      {
        IList<int> theToolpathIDs = theProcessDatas.PhaseModel.GetToolpaths(thePhase.ID);
        bool isThisPhaseMirrored = theProcessDatas.PhaseModel.GetIsMirrored(thePhase.ID);

        foreach (int theToolpath in theToolpathIDs)
        {
          if (theProcessDatas.PlacementConverter.IsToolpathEmpty(theToolpath) == false)
          {
            // Toolpaths are shown for every phase that shares the active phase's mirror flag, not
            // only for the active phase itself, so mirrored and unmirrored geometry never appear
            // together.
            if (isMirrored == isThisPhaseMirrored)
            {
              myDisplayedToolpathIDs.Add(theToolpath);
            }
            else
            {
              theTempList.Add(theToolpath);
            }
          }
        }
      }

      // Bounding boxes depend on the mirror state, so they are recomputed either on request or
      // whenever the state changed in this call.
      if (IsNeedRecomputePlacement || (myMirrorState != theCurrentTransformationViewMode))
      {
        UILogicController.InstanceRP.PlacementController.UpdateBoundingBoxes(false);
      }

      GALDELIO.CPro2DBase.OCC.Algo.MachViewController theViewController = MachiningView;
      if (theViewController == null)
      {
        return;
      }

      GALDELIO.Core.UI.View3D.ViewUpdateMode theOldUpdateMode = theViewController.UpdateMode;
      // Redraws are suppressed while erasing, displaying and syncing selection, so the view
      // repaints once at the end. The previous mode is restored afterwards, whatever it was.
      theViewController.UpdateMode = GALDELIO.Core.UI.View3D.ViewUpdateMode.Suppressed;

      UILogicController.DisplayController.EraseObjects(theTempList, GALDELIO.Core.IContracts.ViewType.Machining2D);

      // Render the machining toolpath...
      UILogicController.DisplayController.Display(myDisplayedToolpathIDs, GALDELIO.Core.IContracts.ViewType.Machining2D);

      UILogicController.SelectionController.SyncSelected(GALDELIO.Core.IContracts.ViewType.Machining2D);

      theViewController.UpdateMode = theOldUpdateMode;
      theViewController.UpdateView();
    }
    #endregion
  }
}

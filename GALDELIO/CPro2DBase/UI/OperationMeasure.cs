/*
 * Runs an interactive two-point distance measurement in the 2D view, or in the machining view when
 * the 2D view is hidden. startOperation resets the segment id, shows the measurement info,
 * initialises the properties and calls resumeOperation. resumeOperation hooks click and move
 * handlers on the chosen view, switches its displayer to Draw mode, shows the properties in the
 * grid and takes over key handling on the main frame. suspendOperation undoes these view,
 * selection and key changes and removes the temporary primitive. A click sets the previous point
 * and pointer movement sets the current one; each Modified event from the properties redraws the
 * segment and pushes length, X/Y lengths and angle to the main frame.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
  internal sealed class OperationMeasure : OperationController
  {
      /// <summary>
      /// Held as object and cast in Properties; the setter keeps the Modified subscription on
      /// whichever object is current.
      /// </summary>
      private object myProperties;
      private ViewController myActiveView;
      /// <summary>
      /// -1 means no temporary primitive exists yet; the first click creates one and
      /// suspendOperation resets it.
      /// </summary>
      private int myCurrentSegId;
      private ViewUpdateMode mySavedMode;
      /// <summary>
      /// KeyPreview value from before resumeOperation, restored by suspendOperation.
      /// </summary>
      private bool myMainFrameKeyPreview;
      /// <summary>
      /// The delegates are created once in the constructor, so the same instances are attached in
      /// resumeOperation and detached in suspendOperation.
      /// </summary>
      private EventHandler<ClickEventArgs> myPointClickedHandler;
      private EventHandler<ClickEventArgs> myPointMovedHandler;
      private KeyEventHandler myKeyDownHandler;

      public OperationMeasure()
        : base((int)OperationID2DBase.Measure)
      {
        this.Properties = new PropertyMeasure();
        myPointClickedHandler = OnPointClick;
        myPointMovedHandler = OnPointMoved;
        myKeyDownHandler = OnKeyDown;
        myCurrentSegId = -1;
      }

    public PropertyMeasure Properties
    {
      get { return (PropertyMeasure)myProperties; }

      set
      {
        // Unsubscribe from the old object first so a replaced object no longer triggers redraws;
        // null is accepted on either side.
        if (myProperties != null)
          ((PropertyMeasure)myProperties).Modified -= OnObjectModified;
        myProperties = value;
        if (myProperties != null)
          ((PropertyMeasure)myProperties).Modified += OnObjectModified;
      }
    }

    protected override void startOperation()
    {
      myCurrentSegId = -1;
      (UILogicController.MainFrame as FormMainFrame).DisplayMeasurementInfo(true);

      startPointSelection();
      resumeOperation();
    }

    protected override void stopOperation()
    {
      suspendOperation();
      (UILogicController.MainFrame as FormMainFrame).DisplayMeasurementInfo(false);
    }

    protected override void commitOperation()
    {
    }

    protected override void abortOperation()
    {
    }

    protected void startPointSelection()
    {
      if (myProperties != null)
        ((PropertyMeasure)myProperties).Init();
    }

    protected override void resumeOperation()
    {
      FormMainFrame mainFrame = UILogicController.MainFrame as FormMainFrame;

      // control the changes on this view
      myActiveView = null;
      // If the chosen view getter returns null, no handlers are attached and the displayer mode is
      // left unchanged.
      if (mainFrame.GetView(ViewType.View2D).Visible)
        myActiveView = OperationUtilities.GetView2D();
      else
        myActiveView = OperationUtilities.GetMachiningView();

      if (myActiveView != null)
      {
        myActiveView.ActivateExternalPointClickedHandler(true);
        myActiveView.PointClicked += myPointClickedHandler;
        myActiveView.PointMoved += myPointMovedHandler;
        // Keep the displayer's update mode so suspendOperation can put it back.
        mySavedMode = myActiveView.DisplayerPrimitives.UpdateMode;
        myActiveView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.Draw;
        myActiveView.VPort.Render();
      }

      mainFrame.PropertyViewFrame.PropertyGrid.SelectedObject = myProperties;

      // control the selection
      UILogicController.SelectionController.RemoveSelectionView(UILogicController.PropertyViewController);

      myMainFrameKeyPreview = mainFrame.KeyPreview;
      // With KeyPreview on, the main frame receives KeyDown before the focused child control, so
      // Escape reaches OnKeyDown.
      mainFrame.KeyPreview = true;

      // control the key events in the main frame
      mainFrame.KeyDown += myKeyDownHandler;
    }

    protected override void suspendOperation()
    {
      FormMainFrame mainFrame = UILogicController.MainFrame as FormMainFrame;

      if (myActiveView != null)
      {
        myActiveView.ActivateExternalPointClickedHandler(false);
        myActiveView.PointClicked -= myPointClickedHandler;
        myActiveView.PointMoved -= myPointMovedHandler;
        // Without a created segment there is nothing temporary to remove; the saved update mode
        // is put back either way.
        if (myCurrentSegId != -1)
        {
          // Resetting the id makes the next click after a resume create a fresh primitive.
          myActiveView.DisplayerPrimitives.RemoveTemporary(myCurrentSegId);
          myActiveView.DisplayerPrimitives.UpdateTemporaryContext();
          myCurrentSegId = -1;
        }
        myActiveView.DisplayerPrimitives.UpdateMode = mySavedMode;
      }

      UILogicController.SelectionController.InstallSelectionView(UILogicController.PropertyViewController);
      UILogicController.SelectionController.ClearSelected();

      mainFrame.KeyDown -= myKeyDownHandler;
      mainFrame.KeyPreview = myMainFrameKeyPreview;
    }

    public override bool CanBeReplaced(int theOtherOperationID)
    {
      // Any other operation may replace measuring at any time.
      return true;
    }

    private void OnObjectModified(object sender, EventArgs e)
    {
      // Drawing needs both points valid and a primitive already created; the values go in order
      // x1, y1, x2, y2. For example, previous (0,0) and current (3,4) give [0, 0, 3, 4].
      if (Properties.PreviousPoint.IsValid() && Properties.CurrentPoint.IsValid() && (myCurrentSegId != -1))
      {
        List<double> values = new List<double>(4);

        values.Add(Properties.PreviousPoint.X);
        values.Add(Properties.PreviousPoint.Y);
        values.Add(Properties.CurrentPoint.X);
        values.Add(Properties.CurrentPoint.Y);

        myActiveView.DisplayerPrimitives.DisplayTemporary(myCurrentSegId, values, System.Drawing.Color.YellowGreen);
        myActiveView.DisplayerPrimitives.UpdateTemporaryContext();
      }

      FormMainFrame frame = UILogicController.MainFrame as FormMainFrame;
      // The distance fields are updated on every Modified event, even when the segment was not
      // redrawn.
      frame.SetDistanceProperties(Properties.Length, Properties.LengthX, Properties.LengthY, Properties.Angle);

      UILogicController.PropertyViewController.Refresh();
    }

    private void OnPointClick(object sender, ClickEventArgs args)
    {
      double theXWorld, theYWorld, theZWorld;

      // new point
      if (myCurrentSegId == -1)
        myCurrentSegId = myActiveView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Ellipse);

      theXWorld = args.X;
      theYWorld = args.Y;

      // use the world coordinates of the active view, if there is one
      if (myActiveView != null)
        myActiveView.ConvertScreenToWorldCoords(args.XPixel, args.YPixel, out theXWorld, out theYWorld, out theZWorld, true);

      // The clicked point becomes the start of the measurement, while OnPointMoved keeps updating
      // its end.
      Properties.PreviousPoint.SetCoords(theXWorld, theYWorld);
    }

    private void OnPointMoved(object sender, ClickEventArgs args)
    {
      double theXWorld, theYWorld, theZWorld;

      theXWorld = args.X;
      theYWorld = args.Y;

      // use the world coordinates of the active view, if there is one
      if (myActiveView != null)
        myActiveView.ConvertScreenToWorldCoords(args.XPixel, args.YPixel, out theXWorld, out theYWorld, out theZWorld, true);

      // Setting the current point on every move makes the segment follow the pointer, once the
      // properties raise Modified.
      Properties.CurrentPoint.SetCoords(theXWorld, theYWorld);
    }

    private void OnKeyDown(object theSender, KeyEventArgs theArgs)
    {
      // abort the measurement
      if (theArgs.KeyCode == Keys.Escape)
      {
        Abort();
        // Marking the key handled keeps Escape from being processed further after the abort.
        theArgs.Handled = true;
      }
    }
  }
}

/*
 * Runs one manual click-and-mill session. startManual builds the manual form once and hooks its
 * events, then executeClickAndMill runs a pre step, waits until the form's DialogResult leaves
 * None, and runs a post step. The pre step saves the mouse-mover and machine-operating flags,
 * listens for machining-point clicks and moves to a start point. The post step hides the form,
 * puts those flags back and stops listening. Both steps are sent to the main form's thread when
 * called from another thread.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.ClientUI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Pritalio.UI
{
  internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
  {
    #region Implementation of IOperationController

    private void startManual()
    {
      // The form and its event handlers are set up only on first use, so later sessions reuse them
      // without subscribing the handlers twice.
      if (myFormManual == null)
      {
        FormManualMillingWidth da = new FormManualMillingWidth();
        myFormManual = da;
        ClientUiUtilities.ManageFormPosition(da);
        da.MillALinePressed += onMillALinePressed;
        da.ChangeTheToolPressed += onChangeTheToolPressed;
        da.LineLengthChanged += onLineLengthChanged;
        da.LineDirectionChanged += onLineDirectionChanged;
      }
      // -1.0 is reset before every session and is handed to the form as the current milled line
      // width in the pre step.
      myLastMilledLineWidthInManualMode_mm = -1.0;
      executeClickAndMill();
      // Runs only after the session ends, because executeClickAndMill blocks until the form
      // closes.
      clearPresentations();
    }

    private void executeClickAndMill()
    {
      ThreadSafeAccess.ParameterlessVoidFunctionDelegate prepareClickMillFunction;
      ThreadSafeAccess.ParameterlessVoidFunctionDelegate finishClickMillFunction;

      if (ClientUiUtilities.MainForm.InvokeRequired)
      {
        prepareClickMillFunction = executePreClickAndMill;
        ThreadSafeAccess.RunFunctionSynchron(ClientUiUtilities.MainForm, prepareClickMillFunction);
      }
      else
      {
        executePreClickAndMill();
      }

      // Blocks until the form sets a DialogResult, which the pre step reset to None. DoEvents
      // keeps the UI responsive, and the 250 ms sleep spaces out the checks.
      while (myFormManual.DialogResult == DialogResult.None)
      {
        Application.DoEvents();
        System.Threading.Thread.Sleep(250);
      }

      if (ClientUiUtilities.MainForm.InvokeRequired)
      {
        finishClickMillFunction = executePostClickAndMill;
        ThreadSafeAccess.RunFunctionSynchron(ClientUiUtilities.MainForm, finishClickMillFunction);
      }
      else
      {
        executePostClickAndMill();
      }
    }

   
    public static Point2D CalculateDefaultStartPoint(object theMaterialArea, AxisID theInvertedAxis)
    {
      // Returned unchanged when the transformed material area is null or empty.
      Point2D result = new Point2D(50, 50);
      Rect2D invertedArea = (Rect2D)ClientController.Instance.DisplayTransformation.Transform(theMaterialArea);
      if ((object)invertedArea == null || invertedArea.IsEmpty)
      {
        return result;
      }

      // Picks a corner 5 units inside the displayed area. For example, with X=0, Y=0, Right=200
      // and Bottom=100, axis X gives (195,5), axis Y gives (5,95), and any other axis gives (5,5).
      if (theInvertedAxis == AxisID.X)
      {
        result = new Point2D((invertedArea.Right - 5), (invertedArea.Y + 5));
      }
      else if (theInvertedAxis == AxisID.Y)
      {
        result = new Point2D((invertedArea.X + 5), (invertedArea.Bottom - 5));
      }
      else
      {
        result = new Point2D((invertedArea.X + 5), (invertedArea.Y + 5));
      }

      return result;
    }

    private void executePreClickAndMill()
    {
      FormManualMillingWidth form = (FormManualMillingWidth)myFormManual;
      MachineLogicController machineLogic = ClientController.Instance.MachineLogicController;

      myToolModel = ClientController.Instance.ToolManager.CurrentToolModel;

      if (myMachine.ActiveHead.CurrentTool != null)
      {
        form.ToolWidth_MM = myMachine.ActiveHead.CurrentTool.Definition.Diameter.Value_MM;
      }
      else
      {
        form.ToolWidth_MM = 0.0;
      }

      // Saved so the post step knows whether to switch the mover off again.
      myWasMouseMoverActive = machineLogic.IsMouseMoverActive;
      if (!myWasMouseMoverActive)
      {
        machineLogic.IsMouseMoverActive = true;
      }

      // Saved before being forced to false. The post step restores it only when the mover was
      // already active.
      myIsMachineOperatingState = machineLogic.IsMachineOperating;
      machineLogic.IsMachineOperating = false;

      machineLogic.MachiningPointClicked += new EventHandler<Point4DEventArgs>(onPositionChangedManual);

      // A valid start point from an earlier session is kept.
      if (myStartPoint == null || !myStartPoint.IsValid(true))
      {
        myStartPoint = CalculateDefaultStartPoint(machineLogic.MaterialArea, machineLogic.Machine.InvertAxxisDisplayed);
      }

      drawMillingLine();

      machineLogic.MoveTo(new Point4D(myStartPoint.X, myStartPoint.Y, 0.0));

      if (myMachine.AvailableHeads.HasFlag(HeadTypes.Milling) && myMachine.ActiveHead.CurrentTool != null)
      {
        var toolType = myMachine.ActiveHead.CurrentTool.Shape.ShapeType;

        // The shape and width are passed on unless 60-degree mode is set and the tool shape is
        // Custom.
        if (!isManual60DegMode || (toolType != ToolShapeType.Custom))
        {
          form.ToolShape = toolType;
          form.CurrentMilledLineWidth_MM = myLastMilledLineWidthInManualMode_mm;
        }
      }

      myFormManual.Show(ClientUiUtilities.MainForm);
      myFormManual.DialogResult = DialogResult.None;
    }

    private void executePostClickAndMill()
    {
      MachineLogicController machineLogic = ClientController.Instance.MachineLogicController;

      myFormManual.Hide();

      if (myWasMouseMoverActive)
      {
        machineLogic.IsMachineOperating = myIsMachineOperatingState;
      }
      else
      {
        machineLogic.IsMouseMoverActive = false;
      }

      // Matches the subscription in the pre step, so clicks after the session no longer reach
      // onPositionChangedManual.
      machineLogic.MachiningPointClicked -= onPositionChangedManual;
    }

    #endregion
  }
}

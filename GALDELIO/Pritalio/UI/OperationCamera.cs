/*
 * Runs camera actions for the Pritalio machine and keeps the camera parts of the user interface in
 * step with camera state. Each instance carries a numeric operation id, and startOperation maps
 * that id to a camera dialog action and passes it to the camera operation controller. For some
 * actions it first turns on cover monitoring or suspends the pen. The static UpdateCameraMenu
 * shows, hides, enables or disables every camera menu node, command and view item from two flags.
 * The measure mode is set from a string parameter and read back statically through the operation
 * that the operation stack returns for id 1085.
 */
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.Customization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI
{
  #region Implementations

  /// <summary>
  /// The "Camera" operation.
  /// </summary>
  internal class OperationCamera : OperationController, IParameterizable
  {
    /// <summary>
    /// The integer values follow the parameter that SetParameter parses: None=0, PointToPoint=1,
    /// WidthOfMill=2 and CircleDiam=3.
    /// </summary>
    private enum MeasureModeType : int
    {
      None = 0, PointToPoint, WidthOfMill, CircleDiam
    }

    // Id of the main menu
    public const string _MainMenuId = "Menu_1";

    // Id of the menu "Camera Light"
    public const string _CameraLightChangeMenuId = "Camera_ChangeLignt";

    /// <summary>
    /// IsCameraPossible decides visibility and IsCameraAvailable decides availability, command
    /// enabling and the check mark. If the tracker or the menu customizer is null, nothing is
    /// changed.
    /// </summary>
    public static void UpdateCameraMenu(bool IsCameraPossible, bool IsCameraAvailable)
    {
      OperationTracker
        theTracker = UILogicController.OperationTracker;
      MenuStripController
        theMenucustomizer = UILogicController.MenuCustomizer;

      if (theTracker == null || theMenucustomizer == null)
        return;

      // Every id in this list gets the same visibility and availability handling in the loop
      // below. An id left out of the list keeps whatever state it had before.
      List<OperationID> CameraOperations = new List<OperationID>();

      // all camera menu structure nodes
      CameraOperations.Add(OperationID.CAM_AutoFocus);
      CameraOperations.Add(OperationID.CAM_CalibrateCamera);
      CameraOperations.Add(OperationID.CAM_ClearOverlay);
      CameraOperations.Add(OperationID.CAM_CreateCameraParameterSet);
      CameraOperations.Add(OperationID.CAM_ExecuteSpiralSearch);
      CameraOperations.Add(OperationID.CAM_FindCircles);
      CameraOperations.Add(OperationID.CAM_FindCorner);
      CameraOperations.Add(OperationID.CAM_FindFiducials);
      CameraOperations.Add(OperationID.CAM_FindLines);
      CameraOperations.Add(OperationID.CAM_Live);
      CameraOperations.Add(OperationID.CAM_LoadFiducialParameterSet);
      CameraOperations.Add(OperationID.CAM_LoadParameterSet);
      CameraOperations.Add(OperationID.CAM_LoadSettingsFile);
      CameraOperations.Add(OperationID.CAM_MeasureModeChanged);
      CameraOperations.Add(OperationID.CAM_MoveCameraToHeadPosition);
      CameraOperations.Add(OperationID.CAM_MoveHeadToCameraPosition);
      CameraOperations.Add(OperationID.CAM_MoveToFocusHeight);
      CameraOperations.Add(OperationID.CAM_ReInitCamera);
      CameraOperations.Add(OperationID.CAM_ReStartShowingPicture);
      CameraOperations.Add(OperationID.CAM_SaveCurrentImage);
      CameraOperations.Add(OperationID.CAM_SaveCurrentParameterSet);
      CameraOperations.Add(OperationID.CAM_SaveSettings);
      CameraOperations.Add(OperationID.CAM_SetCurrentHeightAsFocusHeight);
      CameraOperations.Add(OperationID.CAM_SetOverlayColor);
      CameraOperations.Add(OperationID.CAM_ShowAllAvailableCameras);
      CameraOperations.Add(OperationID.CAM_ShowFiducialSearchConfig);
      CameraOperations.Add(OperationID.CAM_ShowImage);
      CameraOperations.Add(OperationID.CAM_ShowLightChangeDialog);
      CameraOperations.Add(OperationID.CAM_ShowSettings);
      CameraOperations.Add(OperationID.CAM_SizeChanged);
      CameraOperations.Add(OperationID.CAM_SwitchCrosshairState);

      // first the menu structure
      UILogicController.MenuCustomizer.SetNodeVisible("top_Camera_current", IsCameraPossible);

      IList<UIStructNode>
        theNodeList;

      // second the operation tracker and the UIFactory
      foreach (OperationID i in CameraOperations)
      {
        // One operation can map to several UI nodes, and each of them is shown or hidden by its
        // name.
        theNodeList = UILogicController.UICustomizer.GetOperationNodes((int)i);

        foreach (UIStructNode Node in theNodeList)
        {
          theMenucustomizer.SetNodeVisible(Node.Name, IsCameraPossible);
        }

        // Availability follows IsCameraAvailable rather than IsCameraPossible, so an entry can be
        // visible but disabled. For example, possible=true and available=false shows the camera
        // menus but disables their commands.
        theTracker.SetAvailabilityOfOperation(IsCameraAvailable, (int)i);
        UIFactory.Instance.EnableCommand((int)i, IsCameraAvailable);
      }

      // third the windows item
      foreach (UIStructNode Node in UILogicController.UICustomizer.GetOperationNodes((int)OperationID.OID_View))
      {
        if (Node.Command != null)
        {
          // The command parameter holds a ViewType name, and Enum.Parse turns it into the value
          // compared below.
          ViewType _View = (ViewType)System.Enum.Parse(typeof(ViewType), Node.Command.Parameter);

          if (_View == ViewType.View_Camera)
          {
            foreach (DisplayItem Item in Node.DisplayItemContainer.MenuItems)
            {
              if (Item.WindowsItem != null)
              {
                // The view item's visibility follows whether a camera is possible, and its check
                // mark follows whether one is available.
                Item.WindowsItem.Visible = IsCameraPossible;
                (Item.WindowsItem as ToolStripMenuItem).Checked = IsCameraAvailable;
              }
            }

            // Only the first node whose command selects the camera view is updated, because the
            // search stops here.
            break;
          }
        }
      }
    }

    /// <summary>
    /// The id passed in decides which action startOperation runs. Each construction also hides the
    /// light change menu node through the static setter.
    /// </summary>
    public OperationCamera(int theCamOpId) : base(theCamOpId)
    {
      IsLightChangePossible = false;
      myParameters = new OperationParametersContainer();
    }

    protected override void startOperation()
    {
      try
      {
        if (UILogicController.InstanceRP.MachineController.Pritalio == null)
        {
          // Without a Pritalio controller there is nothing to act on, so the operation is aborted
          // before any id is checked.
          Abort();
          return;
        }

        // If any link in this chain is null, the NullReferenceException is caught below and
        // reported as a connection message.
        CameraOperationController theOperationController =
          UILogicController.InstanceRP.MachineController.Pritalio.Camera.CameraOperationController;
        // CheckCoverProtection keeps cover monitoring on for the duration of the action and is set
        // for ids 1091, 1093, 1094, 1099 and 1107. DoPenSuspend puts the pen into the suspend
        // state first and is set only for 1094 and 1099.
        bool
          CheckCoverProtection = false,
          DoPenSuspend = false;
        CameraDialogActions
          theDialogAction = CameraDialogActions.none;

        // Ids run from 1080 to 1112, but 1101 and 1102 have no case, so they reach the default
        // branch.
        switch (this.ID)
        {
          case 1080:
            theDialogAction = CameraDialogActions.AutoFocus;
            break;
          case 1081:
            theDialogAction = CameraDialogActions.CameraCalibration;
            break;
          case 1082:
            theDialogAction = CameraDialogActions.ClearOverlay;
            break;
          case 1083:
            theDialogAction = CameraDialogActions.CreateParameterSet;
            break;
          case 1084:
            theDialogAction = CameraDialogActions.ExecuteSpiralSearch;
            break;
          case 1085:
            theDialogAction = CameraDialogActions.FindCircles;
            break;
          case 1086:
            theDialogAction = CameraDialogActions.FindCorner;
            break;
          case 1087:
            theDialogAction = CameraDialogActions.FindFiducials;
            break;
          case 1088:
            theDialogAction = CameraDialogActions.FindLines;
            break;
          case 1089:
            theDialogAction = CameraDialogActions.Live;
            break;
          case 1090:
            theDialogAction = CameraDialogActions.LoadFiducialParameterSet;
            break;
          case 1091:
            CheckCoverProtection = true;
            theDialogAction = CameraDialogActions.LoadParameterSet;
            break;
          case 1092:
            theDialogAction = CameraDialogActions.LoadSettingsFile;
            break;
          case 1093:
            CheckCoverProtection = true;
            theDialogAction = CameraDialogActions.MeasureModeChanged;
            break;
          case 1094:
            CheckCoverProtection = true;
            DoPenSuspend = true;
            theDialogAction = CameraDialogActions.MoveCameraToHeadPosition;
            break;
          case 1095:
            theDialogAction = CameraDialogActions.MoveHeadToCameraPosition;
            break;
          case 1096:
            theDialogAction = CameraDialogActions.MoveToFocusHeight;
            break;
          case 1097:
            theDialogAction = CameraDialogActions.ResetProperties;
            break;
          case 1098:
            theDialogAction = CameraDialogActions.ReStartShowingPicture;
            break;
          case 1099:
            CheckCoverProtection = true;
            DoPenSuspend = true;
            theDialogAction = CameraDialogActions.SaveCurrentImage;
            break;
          case 1100:
            theDialogAction = CameraDialogActions.SaveCurrentParameterSet;
            break;
          case 1103:
            theDialogAction = CameraDialogActions.SaveSettings;
            break;
          case 1104:
            theDialogAction = CameraDialogActions.SetCurrentHeightAsFocusHeight;
            break;
          case 1105:
            theDialogAction = CameraDialogActions.SetOverlayColor;
            break;
          case 1106:
            theDialogAction = CameraDialogActions.ShowAllAvailableCameras;
            break;
          case 1107:
            CheckCoverProtection = true;
            theDialogAction = CameraDialogActions.ShowFiducialSearchConfig;
            break;
          case 1108:
            theDialogAction = CameraDialogActions.ShowImage;
            break;
          case 1109:
            theDialogAction = CameraDialogActions.LightDlgClosed;
            break;
          case 1110:
            theDialogAction = CameraDialogActions.ShowSettings;
            break;
          case 1111:
            theDialogAction = CameraDialogActions.SizeChanged;
            break;
          case 1112:
            theDialogAction = CameraDialogActions.CrosshairStateChanged;
            break;
          // An unknown id posts a message and returns inside the try block, so Commit below is not
          // reached for it.
          default:
            UILogicController.MessageController.AddMessage(MSG_TYPE.Message_Left,
              TranslationController.tr("MSG_IVALID_CAMERA_OPERATION_ID", this));
            return;
        }

        PritalioController
          theMachine = UILogicController.InstanceRP.MachineController.Pritalio;
        // The fast stop state is read once, before the action runs. The same value then decides
        // both turning monitoring on and turning it off again, so the two steps stay paired even
        // if the state changes during the action.
        bool
          IsFastStopActive = theMachine.Cover.IsFastStopActive;

        // Monitoring is only switched on when fast stop is not already active.
        if (CheckCoverProtection && !IsFastStopActive)
          UILogicController.InstanceRP.MachineController.CoverMonitoring = true;

        if (DoPenSuspend)
          theMachine.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenSuspend);

        // The switch above has no case that leaves the action at none, so every id that gets this
        // far executes a real action.
        theOperationController.ExecuteOperation(theDialogAction);

        // This reset is only reached when ExecuteOperation returns normally.
        if (CheckCoverProtection && !IsFastStopActive)
          UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
      }
      catch (System.NullReferenceException ex)
      {
        // The exception text is appended after the translated message. Execution then falls
        // through to Commit, but exception types other than NullReferenceException propagate and
        // skip it.
        UILogicController.MessageController.AddMessage(MSG_TYPE.Message_Left,
          TranslationController.tr("MSG_CAN_NOT_CONNECT_TO_THE_CAMERA_CONTROLLER", this) + ex.Message);
      }

      // Reached after a successful action or after a caught NullReferenceException.
      Commit();
    }

    /// <summary>
    /// All work happens inside startOperation before Commit, so this lifecycle hook and the ones
    /// below have nothing to do.
    /// </summary>
    protected override void abortOperation()
    {
    }

    protected override void commitOperation()
    {
    }

    protected override void stopOperation()
    {
    }

    protected override void resumeOperation()
    {
    }

    protected override void suspendOperation()
    {
    }

    /// <summary>
    /// The parameter must be a string holding an integer, because it is cast to string and parsed.
    /// For example, "2" selects WidthOfMill. A parsed value outside 0 to 3 leaves the current mode
    /// unchanged.
    /// </summary>
    public void SetParameter(object theParameter)
    {
      int theTempInt = int.Parse((string)theParameter);

      switch (theTempInt)
      {
        case (int)MeasureModeType.None:
          myCurrentMode = Camera.MeasureMode.None;
          break;
        case (int)MeasureModeType.PointToPoint:
          myCurrentMode = Camera.MeasureMode.PointToPoint;
          break;
        case (int)MeasureModeType.WidthOfMill:
          myCurrentMode = Camera.MeasureMode.WidthOfMill;
          break;
        case (int)MeasureModeType.CircleDiam:
          myCurrentMode = Camera.MeasureMode.CircleDiam;
          break;
      }
    }

    /// <summary>
    /// Returns the mode of the operation the stack gives back for id 1085, or None when there is no
    /// such OperationCamera. The setter ignores the assigned value.
    /// </summary>
    public static Camera.MeasureMode CurrentMeasureMode
    {
      get
      {
        Camera.MeasureMode
          theTempMode = Camera.MeasureMode.None;
        OperationCamera
          theCamera = UILogicController.OperationStack.GetOperation(1085, false)
          as OperationCamera; ;

        if (theCamera != null)
          theTempMode = theCamera.myCurrentMode;

        return theTempMode;
      }
      set
      {
      }
    }

    /// <summary>
    /// This property is write-only: assigning it shows or hides the camera light change menu node.
    /// </summary>
    public static bool IsLightChangePossible
    {
      set
      {
        UILogicController.MenuCustomizer.SetNodeVisible(_CameraLightChangeMenuId, value);
      }
    }

    /// <summary>
    /// Accepts the same ids as the switch in startOperation. For example, 1095 returns true, while
    /// 1101 and 1102 return false.
    /// </summary>
    public static bool IsCameraOperation(int theId)
    {
      switch (theId)
      {
        case 1080:
        case 1081:
        case 1082:
        case 1083:
        case 1084:
        case 1085:
        case 1086:
        case 1087:
        case 1088:
        case 1089:
        case 1090:
        case 1091:
        case 1092:
        case 1093:
        case 1094:
        case 1095:
        case 1096:
        case 1097:
        case 1098:
        case 1099:
        case 1100:
        case 1103:
        case 1104:
        case 1105:
        case 1106:
        case 1107:
        case 1108:
        case 1109:
        case 1110:
        case 1111:
        case 1112:
          return true;
        default:
          return false;
      }
    }

    private OperationParametersContainer myParameters;
    /// <summary>
    /// Stays at its default until SetParameter matches a value from 0 to 3.
    /// </summary>
    private Camera.MeasureMode myCurrentMode;
  }

  #endregion
}

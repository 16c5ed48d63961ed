/*
 * Turns camera menu operation IDs into camera dialog actions and passes them to the machine's
 * camera operation controller; it also decides which camera menu items are shown and enabled.
 * startOperation marks the camera dialog as an active machine operation, maps its ID through a
 * switch, moves the Z axis to 0 first for the two focus-height actions, runs the action, then
 * removes the marker and commits. One static measure mode is shared by every instance. The menu
 * list in UpdateCameraMenu, the switch in startOperation and IsCameraOperation all hold the same
 * 31 IDs, so a new camera operation must be added to all three.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Executes the camera operations.
	/// </summary>
	public class OperationCamera : OperationController, IParameterizable
    {
        #region Static Members

        /// <summary>
        /// Shared by every instance and every operation ID. It starts as None until the property
        /// setter or SetParameter assigns it.
        /// </summary>
        private static CameraMeasureMode myCurrentMeasureMode = CameraMeasureMode.None;

        public static CameraMeasureMode CurrentMeasureMode
        {
            get
            {
                return myCurrentMeasureMode;
            }
            set
            {
                // The setter stores the value first, then reports the enum member's name as the
                // checked item of the CAM_MeasureModeChanged operation so the menu matches.
                // SetParameter writes the field directly and skips this menu update.
                myCurrentMeasureMode = value;
                UILogicController.OperationTracker.SetCurrentOperationCheckedItem((int)OperationID2DBase.CAM_MeasureModeChanged, myCurrentMeasureMode.ToString());
            }
        }
        #endregion

        /// <summary>
        /// The ID passed here is what startOperation later switches on to choose the camera dialog
        /// action.
        /// </summary>
        public OperationCamera(int theOperationID)
            : base(theOperationID)
        {
        }

        #region Public Methods
        /// <summary>
        /// Changes the menu state for all cammera operations, according to the given parameter
        /// </summary>
        /// <param name="IsCameraSupported">If true, camera is supported and all the operations should be visible.</param>
        /// <param name="IsAutoFocusSupported">If true, the autofocus operation is supported</param>
        /// <param name="IsCameraAvailable">If true, Campera can be used.</param>
        public static void UpdateCameraMenu(bool IsCameraSupported, bool IsAutoFocusSupported, bool IsCameraAvailable)
        {
            // Without a menu customizer there are no items to change, so the method returns
            // silently and all menu state stays as it was.
            if (UILogicController.MenuCustomizer == null)
            {
                return;
            }

            // These IDs must match the cases in startOperation and IsCameraOperation. An ID left
            // out here keeps its menu state when camera support or availability changes.
            List<OperationID2DBase> nList = new List<OperationID2DBase>();
			#region Load Operations
			nList.Add(OperationID2DBase.CAM_LoadSettingsFile);
			nList.Add(OperationID2DBase.CAM_LoadParameterSet);
			nList.Add(OperationID2DBase.CAM_LoadFiducialParameterSet);
			#endregion
			#region Save Operations
			nList.Add(OperationID2DBase.CAM_SaveSettings);
			nList.Add(OperationID2DBase.CAM_SaveCurrentParameterSet);
			nList.Add(OperationID2DBase.CAM_SaveCurrentImage);
			#endregion
			#region Crosshair Operations
			nList.Add(OperationID2DBase.CAM_SwitchCrosshairState);
			nList.Add(OperationID2DBase.CAM_MeasureModeChanged);
			nList.Add(OperationID2DBase.CAM_FindLines);
			nList.Add(OperationID2DBase.CAM_FindCircles);
			nList.Add(OperationID2DBase.CAM_FindCorner);
			nList.Add(OperationID2DBase.CAM_FindFiducials);
			nList.Add(OperationID2DBase.CAM_ExecuteSpiralSearch);
			#endregion
			#region Fiducial Search
			nList.Add(OperationID2DBase.CAM_ShowFiducialSearchConfig);
			#endregion
			#region Camera Options
			nList.Add(OperationID2DBase.CAM_ClearOverlay);
			nList.Add(OperationID2DBase.CAM_SetOverlayColor);
			nList.Add(OperationID2DBase.CAM_CalibrateCamera);
			nList.Add(OperationID2DBase.CAM_AutoFocus);
			nList.Add(OperationID2DBase.CAM_CreateCameraParameterSet);
			nList.Add(OperationID2DBase.CAM_SetCurrentHeightAsFocusHeight);
			nList.Add(OperationID2DBase.CAM_MoveToFocusHeight);
			nList.Add(OperationID2DBase.CAM_ShowAllAvailableCameras);
			nList.Add(OperationID2DBase.CAM_Live);
			nList.Add(OperationID2DBase.CAM_ReInitCamera);
			nList.Add(OperationID2DBase.CAM_SizeChanged);
			nList.Add(OperationID2DBase.CAM_ShowSettings);
			nList.Add(OperationID2DBase.CAM_MoveHeadToCameraPosition);
			nList.Add(OperationID2DBase.CAM_MoveCameraToHeadPosition);
			nList.Add(OperationID2DBase.CAM_ShowLightChangeDialog);
			nList.Add(OperationID2DBase.CAM_ReStartShowingPicture);
			nList.Add(OperationID2DBase.CAM_ShowImage);
            #endregion

            // First Level
            foreach (ToolStripMenuItem aItem in UILogicController.MenuCustomizer.GetMenuItems(WindowDescriptors.CamShowWindowDesc.ID)) {
                // The first level is the camera window's own menu entries. They are only shown or
                // hidden, never disabled.
                aItem.Visible = IsCameraSupported;
            }

            foreach (ToolStripMenuItem aItem in UILogicController.MenuCustomizer.GetMenuItems(WindowDescriptors.LightWindowDesc.ID))
            {
                aItem.Visible = IsCameraSupported;
                // The light window entries are also checked when the camera is supported and
                // unchecked otherwise.
                aItem.Checked = IsCameraSupported;
            }

            // Second Level
            foreach (OperationID2DBase aOperation in nList) {
                foreach (ToolStripMenuItem aItem in UILogicController.MenuCustomizer.GetMenuItems((int)aOperation)) {
                    aItem.Visible = IsCameraSupported;
                    // Enabled is only set when the camera is supported. Unsupported items are
                    // hidden and keep their previous Enabled state. Example: supported=true and
                    // available=false gives visible but disabled items.
                    if (IsCameraSupported) {
                        aItem.Enabled = IsCameraAvailable;
                    }
                }
            }

            // Focus Operations
            if (!IsAutoFocusSupported && IsCameraAvailable)
            {
                foreach (ToolStripMenuItem aItem in UILogicController.MenuCustomizer.GetMenuItems((int)OperationID2DBase.CAM_AutoFocus))
                {
                    aItem.Visible = false;
                }

                foreach (ToolStripMenuItem aItem in UILogicController.MenuCustomizer.GetMenuItems((int)OperationID2DBase.CAM_SetCurrentHeightAsFocusHeight))
                {
                    aItem.Visible = false;
                }

                foreach (ToolStripMenuItem aItem in UILogicController.MenuCustomizer.GetMenuItems((int)OperationID2DBase.CAM_MoveToFocusHeight))
                {
                    aItem.Visible = false;
                }
            }
        }
        #endregion

        #region Operation - Start
        protected override void startOperation()
        {
			try
			{
				// With no machine the operation aborts. The return still runs the finally block
				// below, but Commit at the end is not reached.
				if ((UILogicController.Instance2DBase.MachineController.Machine == null))
				{
					Abort();
					return;
				}

				Machine2D aMachine2D = UILogicController.Instance2DBase.MachineController.Machine;
				// The marker is added once, so repeated starts do not stack duplicate
				// CamDialogOpen entries. The finally block removes it again on every exit path.
				if (!aMachine2D.ActiveOperations.Contains(ActiveOperation.CamDialogOpen))
				{
					aMachine2D.ActiveOperations.Add(ActiveOperation.CamDialogOpen);
				}

				// The controller is reached through Machine.Camera. If any link in that chain is
				// null, the NullReferenceException is handled by the catch below.
				CameraOperationController2DBase aCameraOperationController = UILogicController.Instance2DBase.MachineController.Machine.Camera.CameraOperationController;

				// closeCamWindow is set only for AutoFocus and MoveToFocusHeight. For those two
				// actions the Z axis is driven to absolute 0 before the action runs.
				bool closeCamWindow = false;
				CameraDialogActions aOperation = CameraDialogActions.Unknown;

				switch (this.ID)
				{
					// Load
					case (int)OperationID2DBase.CAM_LoadSettingsFile:
						aOperation = CameraDialogActions.LoadSettingsFile;
						break;
					case (int)OperationID2DBase.CAM_LoadParameterSet:
						aOperation = CameraDialogActions.LoadParameterSetFile;
						break;
					case (int)OperationID2DBase.CAM_LoadFiducialParameterSet:
						aOperation = CameraDialogActions.LoadFiducialParameterSetFile;
						break;
					// Save
					case (int)OperationID2DBase.CAM_SaveSettings:
						aOperation = CameraDialogActions.SaveSettingsFile;
						break;
					case (int)OperationID2DBase.CAM_SaveCurrentParameterSet:
						aOperation = CameraDialogActions.SaveParameterSetFile;
						break;
					case (int)OperationID2DBase.CAM_SaveCurrentImage:
						aOperation = CameraDialogActions.SaveCurrentImage;
						break;
					// Crosshair
					case (int)OperationID2DBase.CAM_SwitchCrosshairState:
						aOperation = CameraDialogActions.SwitchCrosshairsState;
						break;
					case (int)OperationID2DBase.CAM_MeasureModeChanged:
						aOperation = CameraDialogActions.CurrentMeasureModeChanged;
						break;
					case (int)OperationID2DBase.CAM_FindLines:
						aOperation = CameraDialogActions.FindLines;
						break;
					case (int)OperationID2DBase.CAM_FindCircles:
						aOperation = CameraDialogActions.FindCircles;
						break;
					case (int)OperationID2DBase.CAM_FindCorner:
						aOperation = CameraDialogActions.FindCorner;
						break;
					case (int)OperationID2DBase.CAM_FindFiducials:
						aOperation = CameraDialogActions.FindFiducials;
						break;
					case (int)OperationID2DBase.CAM_ExecuteSpiralSearch:
						aOperation = CameraDialogActions.ExecuteSpiralSearch;
						break;
					// Fiducal Search
					case (int)OperationID2DBase.CAM_ShowFiducialSearchConfig:
						aOperation = CameraDialogActions.ShowFiducialSearchParameterDialog;
						break;
					// Camera Options
					case (int)OperationID2DBase.CAM_ClearOverlay:
						aOperation = CameraDialogActions.ClearOverlay;
						break;
					case (int)OperationID2DBase.CAM_SetOverlayColor:
						aOperation = CameraDialogActions.SetOverlayColor;
						break;
					case (int)OperationID2DBase.CAM_CalibrateCamera:
						aOperation = CameraDialogActions.CalibrateCamera;
						break;
					case (int)OperationID2DBase.CAM_AutoFocus:
						aOperation = CameraDialogActions.AutoFocus;
						closeCamWindow = true;
						break;
					case (int)OperationID2DBase.CAM_CreateCameraParameterSet:
						aOperation = CameraDialogActions.CreateCameraParameterSet;
						break;
					case (int)OperationID2DBase.CAM_SetCurrentHeightAsFocusHeight:
						aOperation = CameraDialogActions.SetCurrentHeightAsFocusHeight;
						break;
					case (int)OperationID2DBase.CAM_MoveToFocusHeight:
						aOperation = CameraDialogActions.MoveToFocusHeight;
						closeCamWindow = true;
						break;
					case (int)OperationID2DBase.CAM_ShowAllAvailableCameras:
						aOperation = CameraDialogActions.ShowAllAvailableCameras;
						break;
					case (int)OperationID2DBase.CAM_Live:
						aOperation = CameraDialogActions.Live;
						break;
					case (int)OperationID2DBase.CAM_ReInitCamera:
						aOperation = CameraDialogActions.ResetCamera;
						break;
					case (int)OperationID2DBase.CAM_SizeChanged:
						aOperation = CameraDialogActions.SizeChange;
						break;
					case (int)OperationID2DBase.CAM_MoveHeadToCameraPosition:
						aOperation = CameraDialogActions.MoveHeadToCameraPosition;
						break;
					case (int)OperationID2DBase.CAM_MoveCameraToHeadPosition:
						aOperation = CameraDialogActions.MoveCameraToHeadPosition;
						break;
					case (int)OperationID2DBase.CAM_ShowSettings:
						aOperation = CameraDialogActions.ShowPreferences;
						break;
					case (int)OperationID2DBase.CAM_ShowLightChangeDialog:
						aOperation = CameraDialogActions.ShowLightChangeDialog;
						break;
					case (int)OperationID2DBase.CAM_ReStartShowingPicture:
						aOperation = CameraDialogActions.ActivateVideoCapture;
						break;
					case (int)OperationID2DBase.CAM_ShowImage:
						aOperation = CameraDialogActions.ShowImageWindow;
						break;
					default:
						// An ID without a case logs an error and returns without running any
						// action. The finally block still clears the marker, and Commit is
						// skipped.
						UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("Camera Operation cannot start because of unknown operation id", this));
						return;
				}

				if (closeCamWindow)
				{
					// This call happens before ExecuteOperation, so the Z move is issued before
					// the focus action starts.
					UILogicController.Instance2DBase.MachineController.Machine.ZAxis.MoveAbsZ(0);
				}

				// This call runs synchronously inside the try, and the marker is not removed until
				// it returns.
				aCameraOperationController.ExecuteOperation(aOperation);
			}
			catch (System.NullReferenceException err)
			{
				// Only null references are caught here, and they reuse the unknown-ID message text
				// with the exception message appended. After this catch the method falls through
				// to Commit. Any other exception passes through the finally block and leaves the
				// method without committing.
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("Camera Operation cannot start because of unknown operation id ", this) + err.Message);
			}
			finally
			{
				// The machine is read again because it may be null on the early-abort path. The
				// marker is removed only when a machine exists and the marker is present.
				Machine2D aMachine2D = UILogicController.Instance2DBase.MachineController.Machine;
				if (aMachine2D != null)
				{
					if (aMachine2D.ActiveOperations.Contains(ActiveOperation.CamDialogOpen))
					{
						aMachine2D.ActiveOperations.Remove(ActiveOperation.CamDialogOpen);
					}
				}
			}
			// Commit is reached after a successful run or after a caught null reference. It is not
			// reached after the early returns for a null machine or an unknown ID.
			this.Commit();
		}
        #endregion

        #region Operation - Other Operations
        /// <summary>
        /// All work happens synchronously in startOperation, which commits itself, so the remaining
        /// lifecycle hooks have nothing to do.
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
        #endregion

        #region IParameterizable Members

        public void SetParameter(object theParameter)
        {
            try
            {
                // The parameter is expected to be a string holding the enum's integer value; for
                // example "2" becomes (CameraMeasureMode)2. A non-string turns into null through
                // the as cast, so int.Parse throws. The same happens with non-numeric text. In
                // both cases only a debug message is logged and the mode keeps its old value.
                myCurrentMeasureMode = (CameraMeasureMode)int.Parse(theParameter as string);
            }
            catch
            {
                // The message has the debug type rather than the error type used for failed
                // operations.
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_DEBUG, "Invalid measurement mode!");
            }
		}
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns true if theId is a camera operation
        /// </summary>
        /// <param name="theId"></param>
        /// <returns></returns>
        public static bool IsCameraOperation(int theId)
        {
            // Returns true for exactly the IDs handled by the switch in startOperation, so a
            // caller can check an ID before creating an OperationCamera for it.
            switch (theId)
            {
                case (int)OperationID2DBase.CAM_LoadSettingsFile:
                case (int)OperationID2DBase.CAM_LoadParameterSet:
                case (int)OperationID2DBase.CAM_LoadFiducialParameterSet:
                case (int)OperationID2DBase.CAM_SaveSettings:
                case (int)OperationID2DBase.CAM_SaveCurrentParameterSet:
                case (int)OperationID2DBase.CAM_SaveCurrentImage:
                case (int)OperationID2DBase.CAM_SwitchCrosshairState:
                case (int)OperationID2DBase.CAM_MeasureModeChanged:
                case (int)OperationID2DBase.CAM_FindCorner:
                case (int)OperationID2DBase.CAM_FindCircles:
                case (int)OperationID2DBase.CAM_FindLines:
                case (int)OperationID2DBase.CAM_FindFiducials:
                case (int)OperationID2DBase.CAM_ExecuteSpiralSearch:
                case (int)OperationID2DBase.CAM_ShowFiducialSearchConfig:
                case (int)OperationID2DBase.CAM_ClearOverlay:
                case (int)OperationID2DBase.CAM_SetOverlayColor:
                case (int)OperationID2DBase.CAM_CalibrateCamera:
                case (int)OperationID2DBase.CAM_AutoFocus:
                case (int)OperationID2DBase.CAM_CreateCameraParameterSet:
                case (int)OperationID2DBase.CAM_SetCurrentHeightAsFocusHeight:
                case (int)OperationID2DBase.CAM_MoveToFocusHeight:
                case (int)OperationID2DBase.CAM_ShowAllAvailableCameras:
                case (int)OperationID2DBase.CAM_Live:
                case (int)OperationID2DBase.CAM_ReInitCamera:
                case (int)OperationID2DBase.CAM_SizeChanged:
                case (int)OperationID2DBase.CAM_ShowSettings:
                case (int)OperationID2DBase.CAM_MoveHeadToCameraPosition:
                case (int)OperationID2DBase.CAM_MoveCameraToHeadPosition:
                case (int)OperationID2DBase.CAM_ShowLightChangeDialog:
                case (int)OperationID2DBase.CAM_ReStartShowingPicture:
                case (int)OperationID2DBase.CAM_ShowImage:
                    return true;
                default:
                    return false;
            }
        }
        #endregion
	}
}

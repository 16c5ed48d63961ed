 using System;
 using System.Windows.Forms;
 using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
	/// <summary>
	/// The numeric value of each action is its position in this list, so inserting a new action in
	/// the middle renumbers every one after it. Append new actions at the end.
	/// </summary>
	public enum CameraDialogActions
	{
		ShowSettings,
		Live,
		ReStartShowingPicture,
		ShowImage,
		SizeChanged,
		MeasureModeChanged,
		SaveSettings,
		ShowFiducialSearchConfig,
		FindFiducials,
		CalibrateCamera,
		SwitchCrosshairState,
		AutoFocus,
		ShowLightChangeDialog,
		MoveToFocusHeight,
		MoveCameraToHeadPosition,
		SaveCurrentImage,
		ClearOverlay,
		FindCircles,
		FindLines,
		MoveHeadToCameraPosition,
		SetOverlayColor,
		PickLineFinderParamset,
		PickCircleFinderParamset,
		LoadSettingsFile,
		ReInitCamera,
		LoadParameterSet,
		LoadFiducialParameterSet,
		ExecuteSpiralSearch,
		SaveCurrentParameterSet,
		CreateCameraParameterSet,
		FindCorner,
		SetCurrentHeightAsFocusHeight,
		ShowAllAvailableCameras,
		ShowAvailableCamerasIfAtLeast2,
		// The names the camera dialog's menu items and the camera operations give an action take its value, so
		// an action sent under one name reaches the case that handles it under another; Unknown (no action) keeps its own.
		ActivateVideoCapture = ReStartShowingPicture,
		CameraSettings = ShowSettings,
		ChangeCamera = ShowAllAvailableCameras,
		ChangeLight = ShowLightChangeDialog,
		Contrast = CalibrateCamera,
		CurrentMeasureModeChanged = MeasureModeChanged,
		FindCircle = FindCircles,
		FindFiducial = FindFiducials,
		FindLine = FindLines,
		LoadCameraParameterSet = LoadParameterSet,
		LoadFiducialParameterSetFile = LoadFiducialParameterSet,
		LoadParameterSetFile = LoadParameterSet,
		MeasurementModeChanged = MeasureModeChanged,
		MiscParameter = ShowFiducialSearchConfig,
		MoveCameraOffset = MoveCameraToHeadPosition,
		MoveHeadToCurrentCameraPosition = MoveHeadToCameraPosition,
		MoveToFocus = MoveToFocusHeight,
		PickCircleFinderParameters = PickCircleFinderParamset,
		PickLineFinderParameters = PickLineFinderParamset,
		ReloadCameraSettings = LoadSettingsFile,
		ResetCamera = ReInitCamera,
		ResizeEnds = SizeChanged,
		SaveCameraSettingsAtMachine = SaveSettings,
		SaveCurrentCameraParameterSet = SaveCurrentParameterSet,
		SaveImage = SaveCurrentImage,
		SaveParameterSetFile = SaveCurrentParameterSet,
		SaveSettingsFile = SaveSettings,
		SetColor = SetOverlayColor,
		SetCurrentHeightAsFocus = SetCurrentHeightAsFocusHeight,
		ShowCrosshair = SwitchCrosshairState,
		ShowFiducialSearchParameterDialog = ShowFiducialSearchConfig,
		ShowImageWindow = ShowImage,
		ShowPreferences = ShowSettings,
		SizeChange = SizeChanged,
		SpiralSearch = ExecuteSpiralSearch,
		SwitchCrosshairsState = SwitchCrosshairState,
		Unknown = 70,
	};

	/// <summary>
	/// identifier of supported lens-type for the (different) tracking-cameras,
	/// and the Default lens of the active camera
	/// </summary>
	public enum CameraLensType
	{
		/// <summary>
		/// unknown lens
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Default lens
		/// </summary>
		Default = 1,
		/// <summary>
		/// Tamron badged as "SV" is known in Europe as model L-SV 3519
		/// </summary>
		L_SV_3519 = 2,
		/// <summary>
		/// Unknown is 0, so a lens field that was never assigned reads as Unknown and not as
		/// Default.
		/// </summary>
		SV_3518V = 3,
		// No lens, no camera in use and a lens not yet defined are the unknown lens (0, the value a lens field
		// that was never set holds); the other lenses keep their own values.
		Cameralens_50_5mm = 4,
		Cameralens_Manual = 5,
		Fixed = 6,
		Microscope = 7,
		NoCameraInUse = Unknown,
		None = Unknown,
		Standard = 10,
		Telecentric = 11,
		Undefined = Unknown,
		Zoom = 13,
		µEYE_1280_1024xx = 14,
		µEYE_1280x1024 = 15,
		µEYE_1280x1024_Autofocus = 16,
		// Lenses the product UI layer's (034) lens choice offers.
		Zoom_M60C35100_Type = 17,
		Normal_M10C10000_Type = 18,
		NewZoom_M60C50100_Type = 19,
	}

//--------------------------------------------------------------------------------
	/// <summary>
	/// public interface for my camera view - supplied to allow tdd for the camera, its views and
	/// the operation-controller
	/// </summary>
	//--------------------------------------------------------------------------------
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface ICameraView
	{
		/// <summary>
		/// status label, dynamically changed.
		/// </summary>
		string StatusMessage { set; }
		/// <summary>
		/// the displayed data are about the ... parameter-set.
		/// </summary>
		string CurrentCameraParameterSet { set; }
		/// <summary>
		/// set the measure-mode, corresponding to the related radio-button state
		/// </summary>
		CameraMeasureMode CurrentMeasureMode { get; set; }
		/// <summary>
		/// whether the light level can be changed. Concerns all camera models & the
		/// mirror-camera-module.
		/// 
		/// It is not changeable, if the camera has no capabilities or is inactive.
		/// </summary>
		bool IsLightChangePossible { set; }
//===============================================================================


		/// <summary>
		/// event handler - the control elements on this form produce(s) these events.
		/// </summary>
		event EventHandler<CameraOperationEventArgs> CallActionClicked;
		/// <summary>
		/// reference to the control, which shows the video from the camera.
		/// 
		/// It is used for overlay output.
		/// </summary>
		Control ImageControl { get; }


//================================================================================
//		implementation here, for the following items, according to the request
//		of the designer, because "there must be some public interface" - there
//		was no other possibility.

		bool InvokeRequired { get; }
		/// <summary>
		/// Form-like members such as InvokeRequired, Invoke and IsDisposed are declared here so
		/// that a test double can stand in for the real form. Callers can check IsDisposed and
		/// InvokeRequired before they marshal a call onto the UI thread.
		/// </summary>
		bool IsDisposed { get; }
		event FormClosingEventHandler FormClosing;

		Object Invoke(Delegate method);
		Object Invoke(Delegate method, params object[] args);

		void Hide();

		bool Visible { get; }

		void Show(IWin32Window theWindowOwner);

		/// <summary>
		/// Destroy sits next to Hide. The difference is that Hide keeps the view around so it can
		/// be shown again later.
		/// </summary>
		void Destroy();
	}
}

namespace GALDELIO.CPro2DBase.Machines.Enumerations
{
	/// <remarks>This is the same order as in the sc_CameraParameterSet.xml file.</remarks>
	public enum CameraParameterSetTypes
	{
		/// <summary>
		/// These members follow the order of the sets in sc_CameraParameterSet.xml. Reordering them
		/// or inserting one here breaks the mapping between the enum and the file.
		/// </summary>
		Active,
		FiducialSearch,
		LineFinder,
		ToolHolderRecognition,
		Standard,
		// The names the other parts give one of these sets take its value, so a set asked for under one name gets
		// that set's prefix and default name; a set of its own keeps its own value.
		ActiveSettings = Active,
		Bright = 6,
		CalibrationCenter = 7,
		Camera = 8,
		ChamferWearCompensationWithTableMask = 9,
		Default = Standard,
		Drilling = FiducialSearch,
		FibreLightLineFinder = LineFinder,
		Fiducial = FiducialSearch,
		GLASMASTER = 14,
		LineWidthMeasurement = LineFinder,
		LostStepCheck = 16,
		StandardLFParameterSetKey = LineFinder,
		ToolHolder = ToolHolderRecognition,
		ToolholderFiducial = 19,
	}
}

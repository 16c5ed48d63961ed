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
		ActivateVideoCapture,
		CameraSettings,
		ChangeCamera,
		ChangeLight,
		Contrast,
		CurrentMeasureModeChanged,
		FindCircle,
		FindFiducial,
		FindLine,
		LoadCameraParameterSet,
		LoadFiducialParameterSetFile,
		LoadParameterSetFile,
		MeasurementModeChanged,
		MiscParameter,
		MoveCameraOffset,
		MoveHeadToCurrentCameraPosition,
		MoveToFocus,
		PickCircleFinderParameters,
		PickLineFinderParameters,
		ReloadCameraSettings,
		ResetCamera,
		ResizeEnds,
		SaveCameraSettingsAtMachine,
		SaveCurrentCameraParameterSet,
		SaveImage,
		SaveParameterSetFile,
		SaveSettingsFile,
		SetColor,
		SetCurrentHeightAsFocus,
		ShowCrosshair,
		ShowFiducialSearchParameterDialog,
		ShowImageWindow,
		ShowPreferences,
		SizeChange,
		SpiralSearch,
		SwitchCrosshairsState,
		Unknown,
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
		Cameralens_50_5mm,
		Cameralens_Manual,
		Fixed,
		Microscope,
		NoCameraInUse,
		None,
		Standard,
		Telecentric,
		Undefined,
		Zoom,
		µEYE_1280_1024xx,
		µEYE_1280x1024,
		µEYE_1280x1024_Autofocus,
		// Lenses the product UI layer's (034) lens choice offers.
		Zoom_M60C35100_Type,
		Normal_M10C10000_Type,
		NewZoom_M60C50100_Type,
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
		ActiveSettings,
		Bright,
		CalibrationCenter,
		Camera,
		ChamferWearCompensationWithTableMask,
		Default,
		Drilling,
		FibreLightLineFinder,
		Fiducial,
		GLASMASTER,
		LineWidthMeasurement,
		LostStepCheck,
		StandardLFParameterSetKey,
		ToolHolder,
		ToolholderFiducial,
	}
}

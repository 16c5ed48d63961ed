/*
 * Runs a machine camera through an image-processing manager loaded at runtime from a DLL in this
 * assembly's folder. It offers live display, fiducial, circle and line search, autofocus, regions
 * of interest and named parameter sets to the rest of the machine controller. The constructor
 * creates the manager through initLMVObject. executeInitCamera then initializes it, binds the
 * "MainCamera" image chain through SetActImgChain and loads the circle, fiducial and camera
 * parameter sets, and CloseCamera and DeInitCamera undo that through ResetActImgChain.
 * IsCameraInitialized combines the manager's own Initialized flag with m_IsCameraInitialized and
 * guards most public members. Methods that touch forms marshal themselves onto the owning UI
 * thread with Invoke and run again there, and the image chain calls back into the class to set the
 * light and to move Z during autofocus.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.ToolControlling;
using GALDELIO.Machines.Pritalio.UI;
using JallaNex;
using BrareBex;
using TalteVio;
using ValmeVan;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;
namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
	public partial class Camera_SMCU4 : Auxiliaries.Camera.Camera
	{
		/// <summary>
		/// Role name of the bound image chain, used by every parameter-set method to look up the
		/// chain's parameter map. SetActImgChain sets it only after a chain was found for the role,
		/// and ResetActImgChain sets it to the empty string.
		/// </summary>
		private string m_strActImageChainRoleName;
		/// <summary>
		/// Image chain that grabbing, searching, the ROI and calibration work on. It is null until
		/// SetActImgChain finds a chain, which is why many members check it, and
		/// CameraDisconnected, before they grab.
		/// </summary>
		private IImgChain m_actImgChain;
		/// <summary>
		/// Optional camera-selection interface queried from the active chain. It stays null when
		/// the chain does not expose it, and then ShowDSCamSelection and ImageShow skip the
		/// selection dialog.
		/// </summary>
		private IDirectShowCamInfo m_pIFDSCamInfo;
		/// <summary>
		/// Created lazily by the ImageSettings getter and kept for the object's lifetime.
		/// </summary>
		private Auxiliaries.Camera.ImageSettings_LPKFIP m_ImageSettings;
		/// <summary>
		/// Image-processing manager. The constructor sets it to null, and initLMVObject assigns it
		/// only while it is null, so deinitializing the camera keeps the same manager object for
		/// the next Init.
		/// </summary>
		private IIPManager m_ipman;
		/// <summary>
		/// Fiducial configuration window, created on demand by executeShowFiducialSearchConfig and
		/// created again once the old one is disposed.
		/// </summary>
		private SetFiducialConfigForm m_FiducialConfigForm;
		/// <summary>
		/// Value that the next SwitchCrosshair writes to DrawCrosshair. initOptions sets it to
		/// true, so the first switch shows the crosshair, and SetCrosshairState compares against
		/// it.
		/// </summary>
		private bool m_NextCrosshairOperation;
		/// <summary>
		/// Name dialog for new camera parameter sets, created by CreateCameraParameterSet and
		/// reused until it is disposed.
		/// </summary>
		private SetCameraParameterSetNameDialog m_SetCameraParameterSetNameDialog;
		/// <summary>
		/// Handler instance built once in initOptions and attached to each newly created name
		/// dialog.
		/// </summary>
		private EventHandler<CameraParameterSetNameSpecification> m_CameraParameterSetNameDialog_InputChanged;
		/// <summary>
		/// Overlay colours start as Color.Empty. Each setter stores its colour and returns the
		/// result of syncColors.
		/// </summary>
		private Color m_OverlayColor;
		private Color m_CircleOverlayColor;
		private Color m_MeasureOverlayColor;
		public override Auxiliaries.Camera.ImageSettings ImageSettings
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// The first read creates the settings object bound to this camera, and every later
				// read returns that same instance.
				if (this.m_ImageSettings == null)
				{
					this.m_ImageSettings = new Auxiliaries.Camera.ImageSettings_LPKFIP(this);
				}
				return this.m_ImageSettings;
			}
		}
		/// <summary>
		/// Lens assumed when the machine settings give CameraLensType.Default. UpdateLensType and
		/// getOptionalEndingForParamSet compare against it.
		/// </summary>
		protected CameraLensType DefaultLensType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return CameraLensType.L_SV_3519;
			}
		}
		/// <summary>
		/// True only when the manager exists, reports Initialized, and m_IsCameraInitialized is
		/// set. The two early exits write a trace line that says which check failed.
		/// </summary>
		public override bool IsCameraInitialized
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				if (this.m_ipman == null)
				{
					Trace.TraceInformation("IsCameraInitialized: No IP manager allocated!");
					return false;
				}
				if (!this.m_ipman.Initialized)
				{
					Trace.TraceInformation("IsCameraInitialized: IP manager not initialized!");
					return false;
				}
				return this.m_IsCameraInitialized;
			}
		}
		/// <summary>
		/// Binds the chain for a role. Positioning requests from the manager's focusing object go
		/// to MoveZCallbackFunction, and lighting requests from the chain go to
		/// SetCameraLightCallbackFunction. The focusing subscription is made before the chain
		/// lookup, and a lookup that returns null leaves the earlier role name and camera info in
		/// place.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetActImgChain(string strRoleName)
		{
			if (this.m_ipman == null)
			{
				return;
			}
			if (this.m_ipman.Focussing != null)
			{
				this.m_ipman.Focussing.SetPositioningRequest += new IFocusPositioning.PositioningRequestDelegate(this.MoveZCallbackFunction);
			}
			// The manager resolves the role name. A role with no chain returns null here.
			this.m_actImgChain = this.m_ipman.GetImageChain(strRoleName);
			if (this.m_actImgChain == null)
			{
				return;
			}
			// The name is stored only after a chain was found, so m_strActImageChainRoleName and
			// m_actImgChain describe the same chain.
			this.m_strActImageChainRoleName = string.Copy(strRoleName);
			IImagingPlugin iImagingPlugin = this.m_actImgChain as IImagingPlugin;
			if (iImagingPlugin != null)
			{
				// GetInterface returns an object, and the as cast gives null when the chain does
				// not implement the camera-info interface.
				this.m_pIFDSCamInfo = (iImagingPlugin.GetInterface(typeof(IDirectShowCamInfo)) as IDirectShowCamInfo);
			}
			// Light changes the chain asks for during acquisition reach the machine's camera light
			// through this subscription.
			this.m_actImgChain.SetLightingRequest += new IAcqSourceControl.LightingDelegate(this.SetCameraLightCallbackFunction);
		}
		/// <summary>
		/// Undoes SetActImgChain and marks the camera uninitialized. The removals build new
		/// delegates, and C# delegate equality (same target, same method) lets -= remove the
		/// instances added earlier.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ResetActImgChain()
		{
			if (this.m_ipman.Focussing != null)
			{
				this.m_ipman.Focussing.SetPositioningRequest -= new IFocusPositioning.PositioningRequestDelegate(this.MoveZCallbackFunction);
			}
			if (this.m_actImgChain != null)
			{
				this.m_actImgChain.SetLightingRequest -= new IAcqSourceControl.LightingDelegate(this.SetCameraLightCallbackFunction);
			}
			this.m_actImgChain = null;
			// Set to an empty string rather than null, so GetActImageChainRoleName can copy it,
			// and GetImgChainParamObj returns null for it.
			this.m_strActImageChainRoleName = string.Copy("");
			this.m_pIFDSCamInfo = null;
			// Clearing the flag here makes IsCameraInitialized false after every reset, whatever
			// the manager still reports.
			this.m_IsCameraInitialized = false;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal IImgChain GetActImageChain()
		{
			return this.m_actImgChain;
		}
		/// <summary>
		/// Returns a copy of the stored role name.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string GetActImageChainRoleName()
		{
			return string.Copy(this.m_strActImageChainRoleName);
		}
		/// <summary>
		/// Looks the chain up through the manager by role name each time instead of using
		/// m_actImgChain, so it works for any role. It returns null for an empty role, a missing
		/// manager, a chain that is not an imaging plugin, or a plugin without a parameter map.
		/// LoadModuleSettings and SaveSettings call it for every role, and the parameter-set
		/// methods call it for the active role.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IParamSetMapGeneric<CImgChainParams> GetImgChainParamObj(string strRoleName)
		{
			if (string.IsNullOrEmpty(strRoleName))
			{
				return null;
			}
			if (this.m_ipman == null)
			{
				return null;
			}
			IParamSetMapGeneric<CImgChainParams> result = null;
			IImagingPlugin imagingPlugin = this.m_ipman.GetImageChain(strRoleName) as IImagingPlugin;
			if (imagingPlugin == null)
			{
				return null;
			}
			// The interface query returns an object, and the as cast below gives null when the
			// object has another type.
			object @interface = imagingPlugin.GetInterface(typeof(IParamSetMapGeneric<CImgChainParams>));
			if (@interface != null)
			{
				result = (@interface as IParamSetMapGeneric<CImgChainParams>);
			}
			return result;
		}
		/// <summary>
		/// Fixed filter type that the public MoveToAutoFocus passes on. The internal overload casts
		/// it to EAFFilter.
		/// </summary>
		internal int AutoFocusFilterType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return 1;
			}
		}
		/// <summary>
		/// Fixed filter length that the public MoveToAutoFocus passes to FindFocusLevel.
		/// </summary>
		internal int AutoFocusFilterSize
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return 7;
			}
		}
		/// <summary>
		/// Start interval, 0.75 mm, for the autofocus search.
		/// </summary>
		internal override double AutoFocusStartInterval_mm
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return 0.75;
			}
		}
		/// <summary>
		/// This camera always reports line-width measurement, circle finding and fiducial search as
		/// available.
		/// </summary>
		public override bool LineWidthMeasurementAvailable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		public override bool CircleFinderAvailable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		public override bool FiducialSearchAvailable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		/// <summary>
		/// The base constructor runs first. The three references are then cleared, initLMVObject
		/// makes sure the camera view and the manager exist, and initOptions resets the dialog and
		/// crosshair state.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Camera_SMCU4(PritalioController thePritalio) : base(thePritalio)
		{
			this.m_ipman = null;
			this.m_actImgChain = null;
			this.m_pIFDSCamInfo = null;
			this.initLMVObject();
			this.initOptions();
		}
		/// <summary>
		/// Runs itself again on the sub-dialog owner's thread when it is called from another
		/// thread. It sets the dialog references to null, prepares the crosshair toggle, and builds
		/// the name-dialog handler once.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void initOptions()
		{
			if (this.SubDialogOwnerForm != null && !this.SubDialogOwnerForm.IsDisposed && this.SubDialogOwnerForm.InvokeRequired)
			{
				this.SubDialogOwnerForm.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.initOptions));
				return;
			}
			this.m_FiducialConfigForm = null;
			this.m_NextCrosshairOperation = true;
			this.m_SetCameraParameterSetNameDialog = null;
			this.m_CameraParameterSetNameDialog_InputChanged = new EventHandler<CameraParameterSetNameSpecification>(this.SetCameraParameterSetNameDialog_InputChanged);
		}
		/// <summary>
		/// Handles the save button of the fiducial form. The form's values are applied first, and
		/// if that fails the error is shown with the Result and nothing is saved. The set is then
		/// saved under its own name.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void FiducialConfigForm_SaveFiducialConfigCalled(object sender, EventArgs e)
		{
			Result result = this.SetFiducialValues();
			if (result != Result.SUCCEEDED)
			{
				this.m_Pritalio.EventsAndMessages.ShowError(this.m_FiducialConfigForm, string.Format(TranslationController.tr("MSG_ERROR_{0}_SET_VALUES", this.m_FiducialConfigForm), result));
				return;
			}
			string text = this.m_FiducialSearchConfig.ParameterSetName;
			if (string.IsNullOrEmpty(text))
			{
				// A set without a name is saved under the current date, hour and minute.
				text = PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.DateHourMinute);
			}
			// SaveFiducialParameterSet also saves the active camera parameter set when it
			// succeeds.
			Result saveResult = this.SaveFiducialParameterSet(text);
			if (saveResult != Result.SUCCEEDED)
			{
				this.m_Pritalio.EventsAndMessages.ShowError(this.m_FiducialConfigForm, string.Format(TranslationController.tr("MSG_ERROR_{0}_SAVE_VALUES", this.m_FiducialConfigForm), saveResult));
			}
		}
		/// <summary>
		/// Creates the camera view if it is missing or disposed, then loads the manager once.
		/// DoEvents lets the new dialog handle its pending window messages before the manager is
		/// created.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void initLMVObject()
		{
			if (this.SubDialogOwnerForm != null && !this.SubDialogOwnerForm.IsDisposed && this.SubDialogOwnerForm.InvokeRequired)
			{
				this.SubDialogOwnerForm.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.initLMVObject));
				return;
			}
			if (this.CameraView == null || this.CameraView.IsDisposed)
			{
				this.initCameraDialog();
				Application.DoEvents();
			}
			if (this.m_ipman == null)
			{
				Assembly assembly = Assembly.GetAssembly(base.GetType());
				new AssemblyName(assembly.FullName);
				// The manager DLL is expected in the same directory as the assembly that defines
				// this class's runtime type.
				string fullName = Directory.GetParent(assembly.Location).FullName;
				string classLocation = fullName + "\\LPKFIPManager.dll";
				GALDELIOImagingPluginFactory<IIPManager> galdeLioImagingPluginFactory = new GALDELIOImagingPluginFactory<IIPManager>();
				// The factory creates the manager from the DLL path and the type name in the
				// string. The path given here is the full settings file, and executeInitCamera
				// sets the path again before Init.
				this.m_ipman = galdeLioImagingPluginFactory.CreateObject(classLocation, "LPKFIPManager");
				this.m_ipman.SetParamFilePath(this.getSettingsFileLocation());
				// Errors and information messages from the manager both use the Error delegate and
				// reach OnLPKFIPError and OnLPKFIPInfo.
				this.m_ipman.OnIPManError += new Error(this.OnLPKFIPError);
				this.m_ipman.OnIPManInfo += new Error(this.OnLPKFIPInfo);
			}
		}
		/// <summary>
		/// Forwards only the first entry of a non-empty container as a LOG camera message, with
		/// code, description and time. An empty container is ignored.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnLPKFIPInfo(IErrorContainer error)
		{
			if (error.Count > 0u)
			{
				int code = error.Errors[0].Code.Code;
				this.m_Pritalio.EventsAndMessages.fireCameraInfo(ID.ModuleID.GALDELIO_CAMERA, this.getInfoCode(code), Type.InfoType.LOG, code, error.Errors[0].Descr, error.Errors[0].Time.ToString());
			}
		}
		/// <summary>
		/// Marshals itself to the invokable form's thread, passing the container as the Invoke
		/// argument. On a lost connection it closes the active chain's settings dialog and the
		/// camera before it forwards the first error as a LOG message.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnLPKFIPError(IErrorContainer error)
		{
			if (error.Count > 0u)
			{
				if (this.m_Pritalio.InvokableForm != null && !this.m_Pritalio.InvokableForm.IsDisposed && this.m_Pritalio.InvokableForm.InvokeRequired)
				{
					this.m_Pritalio.InvokableForm.Invoke(new Camera_SMCU4.LPKFIPErrorDelegate(this.OnLPKFIPError), new object[]
					{
						error
					});
					return;
				}
				int code = error.Errors[0].Code.Code;
				// On IMGGRAB_CONNECTION_LOST the settings dialog is closed only while a chain is
				// bound, because the dialog is looked up by the active role name.
				if (code == IImgChainErrors.IMGGRAB_CONNECTION_LOST)
				{
					if (this.GetActImageChain() != null)
					{
						this.m_ipman.GetCamCtrlSettingsDlg(this.GetActImageChainRoleName()).CloseSettingsDlg();
					}
					// CloseCamera returns SUCCEEDED at once when the camera was not initialized,
					// so this call is harmless during a failed init.
					this.CloseCamera();
				}
				this.m_Pritalio.EventsAndMessages.fireCameraInfo(ID.ModuleID.GALDELIO_CAMERA, this.getInfoCode(code), Type.InfoType.LOG, code, error.Errors[0].Descr, error.Errors[0].Time.ToString());
			}
		}
		/// <summary>
		/// Maps the two known grab codes to camera info codes. IMGGRAB_ABORT becomes
		/// OperationAbortedBecauseOfError, IMGGRAB_CONNECTION_LOST becomes ConnectionLost, and any
		/// other code becomes Unknown.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CameraInfoCodes getInfoCode(int nCode)
		{
			if (nCode == IImgChainErrors.IMGGRAB_ABORT)
			{
				return CameraInfoCodes.OperationAbortedBecauseOfError;
			}
			if (nCode == IImgChainErrors.IMGGRAB_CONNECTION_LOST)
			{
				return CameraInfoCodes.ConnectionLost;
			}
			return CameraInfoCodes.Unknown;
		}
		/// <summary>
		/// Apply button of the fiducial form: the values take effect without being saved, and the
		/// Result is discarded.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void FiducialConfigForm_SetFiducialConfigCalled(object sender, EventArgs e)
		{
			this.SetFiducialValues();
		}
		/// <summary>
		/// Runs on the camera view's thread. When called from another thread it invokes itself
		/// there, and a return value that is not a Result becomes PARAM_TYPE.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result ReInitCamera()
		{
			Result result;
			if (this.m_CameraView != null && !this.m_CameraView.IsDisposed && this.m_CameraView.InvokeRequired)
			{
				UIHelper.ParameterlessResultFunctionDelegate method = new UIHelper.ParameterlessResultFunctionDelegate(this.ReInitCamera);
				object invokeResult = this.m_CameraView.Invoke(method);
				if (invokeResult is Result)
				{
					result = (Result)invokeResult;
				}
				else
				{
					result = Result.PARAM_TYPE;
				}
			}
			else
			{
				result = this.executeReInitCamera();
			}
			return result;
		}
		/// <summary>
		/// Stops display and grabbing before unbinding the chain, then closes and disposes the
		/// camera view form, and finally calls DeInit on the manager. The manager object itself is
		/// kept. Any exception is shown to the user and not rethrown.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DeInitCamera()
		{
			try
			{
				if (this.m_ipman != null)
				{
					this.m_ipman.StopDisplay();
					this.m_ipman.StopGrabbingAll();
				}
				this.m_IsImageShownHere = false;
				this.ResetActImgChain();
				Form form = this.m_CameraView as Form;
				if (form != null && !form.IsDisposed)
				{
					// The form's controls are cleared before the form is closed and disposed.
					form.Controls.Clear();
					form.Close();
					form.Dispose();
					form = null;
					this.m_IsCameraInitialized = false;
				}
				if (this.m_ipman != null)
				{
					this.m_ipman.DeInit();
				}
			}
			catch (Exception ex)
			{
				this.m_Pritalio.EventsAndMessages.ShowException(this.m_Pritalio.InvokableForm, this.m_Pritalio.ApplicationMainForm, ex, "Cleaning camera components failed!", new object[0]);
			}
		}
		/// <summary>
		/// Deinitializes on the calling thread, then runs executeNewInit on the invokable form's
		/// thread. A return value that is not a Result becomes CAMERA_INIT_ERROR, and an exception
		/// is shown and returns EXCEPTION.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result executeReInitCamera()
		{
			this.DeInitCamera();
			Result result;
			try
			{
				Control invokableForm = this.m_Pritalio.InvokableForm;
				if (invokableForm != null && invokableForm.InvokeRequired)
				{
					UIHelper.ParameterlessResultFunctionDelegate method = new UIHelper.ParameterlessResultFunctionDelegate(this.executeNewInit);
					object invokeResult = invokableForm.Invoke(method);
					if (invokeResult is Result)
					{
						result = (Result)invokeResult;
					}
					else
					{
						result = Result.CAMERA_INIT_ERROR;
					}
				}
				else
				{
					result = this.executeNewInit();
				}
				return result;
			}
			catch (Exception ex)
			{
				result = Result.EXCEPTION;
				this.m_Pritalio.EventsAndMessages.ShowException(this.m_Pritalio.InvokableForm, this.m_Pritalio.ApplicationMainForm, ex, "init and show components failed!", new object[0]);
			}
			return result;
		}
		/// <summary>
		/// Returns the InitCamera result when that fails. Otherwise the camera dialog is shown to
		/// m_CameraDialogOwner and its Result is returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result executeNewInit()
		{
			Result result;
			Result initResult = this.InitCamera();
			if (initResult != Result.SUCCEEDED)
			{
				result = initResult;
				return result;
			}
			result = this.ShowCameraDialog(this.m_CameraDialogOwner, true);
			return result;
		}
		/// <summary>
		/// Returns SUCCEEDED without work when there is no manager or the camera is not
		/// initialized. Otherwise it marshals to the camera view's thread, unbinds the chain, calls
		/// DeInit on the manager and forces a garbage collection. The wait message starts before
		/// that work, and the finally ends it with Succeeded whether the work returned SUCCEEDED or
		/// EXCEPTION.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result CloseCamera()
		{
			if (this.m_ipman == null || !this.IsCameraInitialized)
			{
				this.m_IsCameraInitialized = false;
				return Result.SUCCEEDED;
			}
			if (this.m_CameraView != null && this.m_CameraView.InvokeRequired)
			{
				UIHelper.ParameterlessResultFunctionDelegate method = new UIHelper.ParameterlessResultFunctionDelegate(this.CloseCamera);
				object invokeResult = this.m_CameraView.Invoke(method);
				if (invokeResult is Result)
				{
					return (Result)invokeResult;
				}
				return Result.EXCEPTION;
			}
			else
			{
				Result result;
				try
				{
					Trace.TraceInformation("CloseCamera called");
					// The flag is cleared first, so IsCameraInitialized is already false while the
					// teardown below runs.
					this.m_IsCameraInitialized = false;
					this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileDisconnectingCamera, TemporaryMessageEventArgs.Status.Starting);
					this.ResetActImgChain();
					this.m_ipman.DeInit();
					if (this.m_IsImageShownHere)
					{
						this.m_IsImageShownHere = false;
					}
					GC.Collect();
					result = Result.SUCCEEDED;
					return result;
				}
				catch (Exception)
				{
					result = Result.EXCEPTION;
				}
				finally
				{
					this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileDisconnectingCamera, TemporaryMessageEventArgs.Status.Succeeded);
				}
				return result;
			}
		}
		/// <summary>
		/// Returns an empty container for CAMCTRL_NOERR. Any other code gives one error-level entry
		/// whose text is the code's description, a space, then strAddInfo. executeInitCamera uses
		/// it to send a connection loss through the same handler that real manager errors take.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected CErrorContainer GenerateErrorCont(int eErr, string strAddInfo)
		{
			CErrorContainer cErrorContainer = new CErrorContainer();
			if (eErr != IImgChainErrors.CAMCTRL_NOERR)
			{
				IError.ELevel level = IError.ELevel.EL_ERROR;
				CError value = new CError(string.Format("{0} {1}", IImgChainErrors.get_Description(eErr), strAddInfo), level, eErr, "IImgChainControl", DateTime.Now, -1, "Camera_SMCU4.cs");
				cErrorContainer.AddErr(value);
			}
			return cErrorContainer;
		}
		/// <summary>
		/// Creates the manager if needed and calls Init with a parameter object whose ConfigPath is
		/// the folder of camera.ini and whose other fields are all 0. It binds "MainCamera" only
		/// when the manager reports Initialized. The circle, fiducial and camera parameter setup
		/// then runs with its results ignored, so any path that reaches the end returns SUCCEEDED.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Result executeInitCamera()
		{
			try
			{
				if (this.m_ipman == null)
				{
					this.initLMVObject();
				}
				// initLMVObject can leave the manager null, for example when it created nothing,
				// and that case ends with MACHINE_ERROR.
				if (this.m_ipman == null)
				{
					return Result.MACHINE_ERROR;
				}
				string settingsFile = this.getSettingsFileLocation();
				GALDELIOClientInitParameter galdeLioClientInitParameter = new GALDELIOClientInitParameter();
				galdeLioClientInitParameter.ConfigPath = Directory.GetParent(settingsFile).FullName;
				galdeLioClientInitParameter.InstanceIndex = 0;
				galdeLioClientInitParameter.LanguageID = 0;
				galdeLioClientInitParameter.ModuleID = 0;
				galdeLioClientInitParameter.PersistenceType = 0;
				galdeLioClientInitParameter.SystemConfigurationType = 0;
				galdeLioClientInitParameter.UserLevel = 0;
				// Both the parameter path and ConfigPath point at the folder of camera.ini, not at
				// the file.
				this.m_ipman.SetParamFilePath(galdeLioClientInitParameter.ConfigPath);
				this.m_ipman.Init(galdeLioClientInitParameter);
				if (this.m_ipman.Initialized)
				{
					// m_IsCameraInitialized is set after SetActImgChain, and SetActImgChain does
					// not check it.
					this.SetActImgChain("MainCamera");
					this.m_IsCameraInitialized = true;
				}
				else
				{
					// A failed Init is reported as a lost connection. With no chain bound, the
					// handler skips the settings dialog, and CloseCamera returns early.
					this.OnLPKFIPError(this.GenerateErrorCont(IImgChainErrors.IMGGRAB_CONNECTION_LOST, "Could not connect any camera!"));
					Result result = Result.DEVICE_CONNECTION_LOST;
					return result;
				}
			}
			catch (Exception ex)
			{
				this.m_Pritalio.EventsAndMessages.ShowException(this.m_Pritalio.InvokableForm, this.m_Pritalio.ApplicationMainForm, ex, "An error occured on initalizing camera.", new object[0]);
				Result result = Result.EXCEPTION;
				return result;
			}
			this.syncColors();
			this.InitFindCirclesParams();
			this.initFiducialParams();
			// The camera parameter set is loaded last.
			this.initCameraParameters();
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// With no camera sets, or if listing fails, it creates "default", which adds and saves it
		/// but does not activate it. Otherwise it force-loads "default" if that set exists, or else
		/// the first listed key. Both loads go through the lens-suffix logic of
		/// LoadCameraParameterSet.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void initCameraParameters()
		{
			int keyCount;
			List<string> list;
			Result parameterSets = this.getParameterSets(ParameterSetTypes.Camera, out keyCount, out list);
			if (parameterSets != Result.SUCCEEDED || keyCount == 0)
			{
				this.CreateCameraParameterSet("default");
				return;
			}
			if (list.Contains("default"))
			{
				this.LoadCameraParameterSet("default", true);
				return;
			}
			this.LoadCameraParameterSet(list[0], true);
		}
		/// <summary>
		/// Makes sure "default" exists and force-loads it. If that fails it raises a
		/// HIGHER_TOLERANCE message and falls back. With no listed sets it applies the current form
		/// values. With sets it tries "default" again or else the first key, and each failure
		/// raises the message again. The search config is always refreshed from the manager at the
		/// end.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void initFiducialParams()
		{
			this.createFiducialParameterSetIfNotExists("default");
			Result result;
			if ((result = this.LoadFiducialParameterSet("default", true)) != Result.SUCCEEDED)
			{
				// This first message is raised before the fallback runs, so a successful fallback
				// still leaves this message raised.
				this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ErrorLoadingFiducialParams, Type.InfoType.HIGHER_TOLERANCE);
				int keyCount;
				List<string> list;
				Result parameterSets = this.getParameterSets(ParameterSetTypes.Fiducials, out keyCount, out list);
				if (parameterSets != Result.SUCCEEDED || keyCount == 0)
				{
					this.SetFiducialValues();
				}
				else
				{
					if (list.Contains("default"))
					{
						if ((result = this.LoadFiducialParameterSet("default", true)) != Result.SUCCEEDED)
						{
							this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ErrorLoadingFiducialParams, Type.InfoType.HIGHER_TOLERANCE);
						}
					}
					else
					{
						if ((result = this.LoadFiducialParameterSet(list[0], true)) != Result.SUCCEEDED)
						{
							this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ErrorLoadingFiducialParams, Type.InfoType.HIGHER_TOLERANCE);
						}
					}
				}
			}
			this.updateFiducialValues();
		}
		/// <summary>
		/// Returns -1 when the camera is not initialized. Otherwise it points the five operation
		/// maps at the folder of the given config file and reloads them, then reloads the parameter
		/// map of every image chain role, then the graphics settings. It returns 0 whatever those
		/// calls return.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int LoadModuleSettings(string theConfigFile)
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			string fullName = Directory.GetParent(theConfigFile).FullName;
			this.m_ipman.FiducialSearchParamMap.ParamFilePath = fullName;
			this.m_ipman.LineFinderParamMap.ParamFilePath = fullName;
			this.m_ipman.CircleFinderParamMap.ParamFilePath = fullName;
			this.m_ipman.CornerFinderParamMap.ParamFilePath = fullName;
			this.m_ipman.EdgeBlobOpParamMap.ParamFilePath = fullName;
			// keyCount is only an out value for the parameter-set count and is overwritten by each
			// call.
			int keyCount = -1;
			this.m_ipman.FiducialSearchParamMap.InitializeParamSets(ref keyCount);
			this.m_ipman.LineFinderParamMap.InitializeParamSets(ref keyCount);
			this.m_ipman.CircleFinderParamMap.InitializeParamSets(ref keyCount);
			this.m_ipman.CornerFinderParamMap.InitializeParamSets(ref keyCount);
			this.m_ipman.EdgeBlobOpParamMap.InitializeParamSets(ref keyCount);
			// Every role the manager knows is reloaded, not just the active one. Roles whose chain
			// has no parameter map are skipped.
			string[] imageChainRoleNames = this.m_ipman.ImageChainRoleNames;
			for (int i = 0; i < imageChainRoleNames.Length; i++)
			{
				string strRoleName = imageChainRoleNames[i];
				IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(strRoleName);
				if (imgChainParamObj != null)
				{
					imgChainParamObj.InitializeParamSets(ref keyCount);
				}
			}
			this.m_ipman.IPGraphics.LoadSettings();
			return 0;
		}
		/// <summary>
		/// Returns 9999 when the camera view could not be shown or the chain is unavailable, -1
		/// when the search fails, otherwise 0. The count is the fiducial search's blob count.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int FindFiducials(ref int theNumberOfFiducialsFound)
		{
			// When the view is hidden or the chain is missing or disconnected, showing the camera
			// dialog is the recovery step, and only a failure to show it returns 9999 here.
			if (!this.IsCameraInitialized || !this.m_CameraView.Visible || this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				Result result = this.ShowCameraDialog(this.m_CameraDialogOwner, true);
				if (result != Result.SUCCEEDED)
				{
					return 9999;
				}
			}
			// Checked again because showing the dialog can still leave no usable chain.
			if (this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				return 9999;
			}
			// Switches to a camera parameter set for fiducial search, unless the active key
			// already carries that type's prefix.
			this.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);
			// Uses the configured search ROI, or the full frame when there is no config or the ROI
			// is void.
			if (this.m_FiducialSearchConfig != null && !this.m_FiducialSearchConfig.SearchROI.IsVoid())
			{
				this.SetROI(this.m_FiducialSearchConfig.SearchROI);
			}
			else
			{
				this.RemoveROI();
			}
			// The machine is synchronized, then window messages are pumped five times with a 50 ms
			// sleep each, about 250 ms in all, before the grab.
			this.m_Pritalio.SynchronizeMachine();
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			// Grabs one image on the active chain and runs the fiducial search on it. Any result
			// other than IMGOP_NOERR returns -1 and leaves the count unchanged.
			int grabResult = this.m_ipman.GrabAndExec(this.m_ipman.FiducialSearch, this.GetActImageChain());
			if (grabResult != IImageOpBaseErrors.IMGOP_NOERR)
			{
				return -1;
			}
			theNumberOfFiducialsFound = this.m_ipman.FiducialSearch.IPResults.BlobCount;
			return 0;
		}
		/// <summary>
		/// Starts from the bare file name "camera.ini", which AddPathInformation rewrites in place
		/// through ref.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override string getSettingsFileLocation()
		{
			string text = "camera.ini";
			this.m_Pritalio.AddPathInformation(ref text);
			return text;
		}
		/// <summary>
		/// Opens the camera-selection dialog, owned by the main form or else by the hosting form.
		/// It returns SUCCEEDED even when the chain has no camera-info interface and nothing opens,
		/// NOT_CONNECTED when the camera is not initialized, and EXCEPTION on any exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result ShowDSCamSelection()
		{
			Result result;
			try
			{
				if (this.IsCameraInitialized)
				{
					if (this.m_pIFDSCamInfo != null)
					{
						IWin32Window applicationMainForm = this.m_Pritalio.ApplicationMainForm;
						if (applicationMainForm == null)
						{
							applicationMainForm = this.m_Pritalio.OcxHostingForm;
						}
						this.m_pIFDSCamInfo.OpenCamSelectDlg(applicationMainForm);
					}
					result = Result.SUCCEEDED;
				}
				else
				{
					result = Result.NOT_CONNECTED;
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// Opens the settings dialog of the active chain. The owner is the main form or else the
		/// hosting form, and only while a camera view exists; otherwise it is null. A missing
		/// dialog still counts as SUCCEEDED.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result ShowSettings()
		{
			Result result;
			try
			{
				if (this.IsCameraInitialized)
				{
					ICamCtrlSettingsDlg camCtrlSettingsDlg = this.m_ipman.GetCamCtrlSettingsDlg(this.GetActImageChainRoleName());
					if (camCtrlSettingsDlg != null)
					{
						IWin32Window owner = null;
						if (this.m_CameraView != null)
						{
							owner = this.m_Pritalio.ApplicationMainForm;
							if (owner == null)
							{
								owner = this.m_Pritalio.OcxHostingForm;
							}
						}
						camCtrlSettingsDlg.OpenSettingsDlg(owner);
					}
					result = Result.SUCCEEDED;
				}
				else
				{
					result = Result.NOT_CONNECTED;
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// The getter returns MICROMETERS when there is no manager or manual-measure object, and
		/// otherwise maps the manual-measure display unit through the table below. The setter uses
		/// the same table in reverse and ignores units not in it, so a unit set and read back
		/// returns the same value.
		/// </summary>
		public override LengthUnits DisplayUnit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				if (this.m_ipman == null || this.m_ipman.ManualMeasure == null)
				{
					return LengthUnits.MICROMETERS;
				}
				LengthUnits result = LengthUnits.MICROMETERS;
				IIPDisplayProps.EDisplayUnit displayUnit = this.m_ipman.ManualMeasure.DisplayUnit;
				switch (displayUnit)
				{
				case IIPDisplayProps.EDisplayUnit.EDU_UM:
					result = LengthUnits.MICROMETERS;
					break;
				case IIPDisplayProps.EDisplayUnit.EDU_INCH:
					result = LengthUnits.INCHES;
					break;
				case IIPDisplayProps.EDisplayUnit.EDU_MM:
					result = LengthUnits.MILLIMETERS;
					break;
				case IIPDisplayProps.EDisplayUnit.EDU_PIXELS:
					result = LengthUnits.METERS;
					break;
				case IIPDisplayProps.EDisplayUnit.EDU_MIL:
					result = LengthUnits.MILS;
					break;
				case IIPDisplayProps.EDisplayUnit.EDU_TIX:
					result = LengthUnits.CENTIMETERS;
					break;
				}
				return result;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (this.m_ipman == null || this.m_ipman.ManualMeasure == null)
				{
					return;
				}
				LengthUnits lengthUnits = value;
				switch (lengthUnits)
				{
				case LengthUnits.MICROMETERS:
					this.m_ipman.ManualMeasure.DisplayUnit = IIPDisplayProps.EDisplayUnit.EDU_UM;
					return;
				case LengthUnits.INCHES:
					this.m_ipman.ManualMeasure.DisplayUnit = IIPDisplayProps.EDisplayUnit.EDU_INCH;
					return;
				case LengthUnits.MILLIMETERS:
					this.m_ipman.ManualMeasure.DisplayUnit = IIPDisplayProps.EDisplayUnit.EDU_MM;
					return;
				case LengthUnits.METERS:
					this.m_ipman.ManualMeasure.DisplayUnit = IIPDisplayProps.EDisplayUnit.EDU_PIXELS;
					return;
				case LengthUnits.MILS:
					this.m_ipman.ManualMeasure.DisplayUnit = IIPDisplayProps.EDisplayUnit.EDU_MIL;
					return;
				case LengthUnits.CENTIMETERS:
					this.m_ipman.ManualMeasure.DisplayUnit = IIPDisplayProps.EDisplayUnit.EDU_TIX;
					return;
				default:
					return;
				}
			}
		}
		/// <summary>
		/// Writes the mode straight to the manual-measure object. When the camera is not
		/// initialized it writes a trace line and returns NOT_CONNECTED.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SetMeasurementMode(Camera.MeasureMode theMode)
		{
			if (!this.IsCameraInitialized)
			{
				Trace.TraceInformation("SetMeasurementMode: Camera not inialized!");
				return Result.NOT_CONNECTED;
			}
			Trace.TraceInformation("SetMeasurementMode called");
			this.m_ipman.ManualMeasure.Mode = theMode;
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Clears every overlay the manager draws. The only failure is an uninitialized camera.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result ClearOverlay()
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			this.m_ipman.ClearOverlays();
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// theMode is left unchanged when the camera is not initialized or the read throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result GetMeasurementMode(ref Camera.MeasureMode theMode)
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			try
			{
				theMode = this.m_ipman.ManualMeasure.Mode;
			}
			catch
			{
				return Result.EXCEPTION;
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Runs on the camera view's thread and then on the form's own thread, calling itself
		/// through Invoke each time. The handlers are attached only when a new form is created, so
		/// repeated calls do not attach them twice. The config is refreshed from the manager before
		/// the form gets it and is shown without blocking.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void executeShowFiducialSearchConfig()
		{
			if (this.m_CameraView.InvokeRequired)
			{
				this.m_CameraView.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.executeShowFiducialSearchConfig));
				return;
			}
			if (this.m_FiducialConfigForm == null || this.m_FiducialConfigForm.IsDisposed)
			{
				this.m_FiducialConfigForm = new SetFiducialConfigForm();
				this.m_FiducialConfigForm.SetFiducialConfigCalled += new EventHandler(this.FiducialConfigForm_SetFiducialConfigCalled);
				this.m_FiducialConfigForm.SaveFiducialConfigCalled += new EventHandler<EventArgs>(this.FiducialConfigForm_SaveFiducialConfigCalled);
			}
			if (this.m_FiducialConfigForm.InvokeRequired)
			{
				this.m_FiducialConfigForm.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.executeShowFiducialSearchConfig));
				return;
			}
			this.updateFiducialValues();
			this.m_FiducialConfigForm.FiducialSearchConfig = this.m_FiducialSearchConfig;
			this.m_FiducialConfigForm.Show();
			this.m_FiducialConfigForm.Activate();
		}
		/// <summary>
		/// Copies the manager's current fiducial values into m_FiducialSearchConfig. On any failure
		/// the config keeps its old values. The integer flag is true for any non-zero value, and
		/// the last out value is not used.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void updateFiducialValues()
		{
			string theParameterSetName;
			double theFidDia_mm;
			double theMinQ_Percentage;
			int theMinContourLength_px;
			int theFiducialCount;
			int theBiggestFittingOnly;
			double theThresholdFactor;
			double theMinDiameter_mm;
			double theMaxDiameter_mm;
			double theFormFactor;
			int unusedValue;
			Result result = this.getCurrentFiducialValues(out theParameterSetName, out theFidDia_mm, out theMinQ_Percentage, out theMinContourLength_px, out theFiducialCount, out theBiggestFittingOnly, out theThresholdFactor, out theMinDiameter_mm, out theMaxDiameter_mm, out theFormFactor, out unusedValue);
			if (result == Result.SUCCEEDED)
			{
				this.m_FiducialSearchConfig.FiducialCircleDiameter = theFidDia_mm;
				this.m_FiducialSearchConfig.FiducialCount = theFiducialCount;
				this.m_FiducialSearchConfig.MinFiducialQuality_Percent = theMinQ_Percentage;
				this.m_FiducialSearchConfig.ParameterSetName = theParameterSetName;
				this.m_FiducialSearchConfig.SetBiggestFittingFiducialOnly = theBiggestFittingOnly != 0;
				this.m_FiducialSearchConfig.ThresholdFactor = theThresholdFactor;
				this.m_FiducialSearchConfig.FiducialFormFactor = theFormFactor;
				this.m_FiducialSearchConfig.MinFiducialDiameter = theMinDiameter_mm;
				this.m_FiducialSearchConfig.MaxFiducialDiameter = theMaxDiameter_mm;
				this.m_FiducialSearchConfig.MinContourLength_px = theMinContourLength_px;
			}
		}
		/// <summary>
		/// Keeps the active chain set when its key starts with the prefix for the requested type.
		/// Otherwise it loads that type's default set without forcing, and if that fails it creates
		/// and loads it. A warning naming the set is shown only when both attempts fail.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override Result LoadCameraParameters(CameraParameterSetTypes theCameraParameterSetTypes)
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			string actImageChainRoleName = this.GetActImageChainRoleName();
			IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(actImageChainRoleName);
			if (imgChainParamObj == null)
			{
				return Result.PARAM_TYPE;
			}
			string text = string.Empty;
			int numParamSets = imgChainParamObj.NumParamSets;
			// With no sets the active key is not read, and the empty text forces the default path
			// below.
			if (numParamSets > 0)
			{
				text = imgChainParamObj.ActKey;
			}
			string prefix = CameraParameterSetNameSpecification.GetParameterSetPrefix(theCameraParameterSetTypes);
			if (numParamSets < 1 || string.IsNullOrEmpty(text) || !text.StartsWith(prefix))
			{
				string defaultName = CameraParameterSetNameSpecification.GetDefaultName(theCameraParameterSetTypes);
				Result result = this.LoadCameraParameterSet(defaultName, false);
				if (result != Result.SUCCEEDED)
				{
					result = this.CreateCameraParameterSet(defaultName);
					if (result == Result.SUCCEEDED)
					{
						result = this.LoadCameraParameterSet(defaultName, false);
					}
					if (result != Result.SUCCEEDED)
					{
						this.m_Pritalio.EventsAndMessages.ShowWarning(this.SubDialogOwnerForm, string.Format(TranslationController.tr("MSG_{0}_PARAMSET_NOT_FOUND", this), defaultName));
					}
				}
				return result;
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Calibration here only opens the chain's settings dialog, and its Result is discarded.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void CalibrateCamera()
		{
			this.ShowSettings();
		}
		/// <summary>
		/// Writes the pending value to DrawCrosshair, then flips it. From the start value true, the
		/// first call shows the crosshair, the second hides it, and so on.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SwitchCrosshair()
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			this.m_ipman.IPGraphics.DrawCrosshair = this.m_NextCrosshairOperation;
			this.m_NextCrosshairOperation = !this.m_NextCrosshairOperation;
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Needs a full, moveable Z axis. The target is the focus level from getFocusHeightLevel
		/// plus the offset, and it is moved to only if the Z axis accepts it as valid. For example,
		/// a level of 10 mm and an offset of 0.5 mm target 10.5 mm.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result MoveToFocusHeight(double theOffset_mm)
		{
			if (this.m_Pritalio == null || !this.m_Pritalio.ZAxis.IsFullAxis || !this.m_Pritalio.ZAxis.IsMoveableAxis)
			{
				return Result.FAILED;
			}
			if (this.m_Pritalio.PritalioSettings != null && this.m_Pritalio.ZAxis != null)
			{
				double targetZ_mm;
				Result focusHeightLevel = this.getFocusHeightLevel(out targetZ_mm);
				if (focusHeightLevel != Result.SUCCEEDED)
				{
					return focusHeightLevel;
				}
				targetZ_mm += theOffset_mm;
				if (this.m_Pritalio.ZAxis.isZPositionValid(targetZ_mm, false))
				{
					return this.m_Pritalio.ZAxis.MoveAbsZ(targetZ_mm);
				}
				return Result.NO_VALID_PARAM;
			}
			return Result.NO_VALID_PARAM;
		}
		/// <summary>
		/// Starts from the pen's surface height. When the camera head position is unknown or
		/// outside the working area, the value is lowered to the tool-magazine change height and,
		/// with an S63 adjuster, to its block height. The focus distance is then subtracted.
		/// Example: surface 20, change height 15, distance 5 give 15 inside the area and 10
		/// outside.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result getFocusHeightLevel(out double aFocusHeightLevel_mm)
		{
			// A focus distance of zero or less is rejected, and the out value is set to -1.
			if (this.m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm <= 0.0)
			{
				aFocusHeightLevel_mm = -1.0;
				return Result.NO_VALID_PARAM;
			}
			Point3D point3D;
			Result headPosition = this.m_Pritalio.Head.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Expected, out point3D);
			aFocusHeightLevel_mm = this.m_Pritalio.Pen.SurfaceHeight_mm;
			if (headPosition != Result.SUCCEEDED || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(point3D))
			{
				aFocusHeightLevel_mm = Math.Min(aFocusHeightLevel_mm, this.m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm);
				MillingDepthAdjusterS63 millingDepthAdjusterS = this.m_Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjusterS63;
				if (millingDepthAdjusterS != null)
				{
					aFocusHeightLevel_mm = Math.Min(aFocusHeightLevel_mm, millingDepthAdjusterS.MillingDepthComponent.BlockHeight);
				}
			}
			aFocusHeightLevel_mm -= this.m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm;
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Lighting callback for the image chain. It returns -1 when the controller or camera light
		/// is missing, 0 on success, and otherwise the failing Result as an int.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int SetCameraLightCallbackFunction(double theLightValue)
		{
			if (this.m_Pritalio == null || this.m_Pritalio.CameraLight == null)
			{
				return -1;
			}
			Result result = this.m_Pritalio.CameraLight.ChangeCameraLight(theLightValue);
			if (result == Result.SUCCEEDED)
			{
				return 0;
			}
			return (int)result;
		}
		/// <summary>
		/// Positioning callback used during autofocus. It switches the controller to SYNCHRONOUS,
		/// moves Z, then sleeps for the configured settle time. For example, 0.2 s sleeps 200 ms.
		/// The earlier processing mode is restored in the finally, even when the move throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int MoveZCallbackFunction(double theHeight_mm)
		{
			if (this.m_Pritalio == null || this.m_Pritalio.ZAxis == null)
			{
				return -1;
			}
			ProcessingMode processingMode = this.m_Pritalio.ProcessingMode;
			int result;
			try
			{
				this.m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;
				Result moveResult = this.m_Pritalio.ZAxis.MoveAbsZ(theHeight_mm);
				if (this.m_Pritalio.PritalioSettings != null && this.m_Pritalio.PritalioSettings.Camera_WaitingTimeAutoFocus_s > 0.0)
				{
					Thread.Sleep((int)(this.m_Pritalio.PritalioSettings.Camera_WaitingTimeAutoFocus_s * 1000.0));
				}
				// 0 means the move succeeded. Otherwise the Result is returned as an int for the
				// chain to read.
				result = ((moveResult != Result.SUCCEEDED) ? ((int)moveResult) : 0);
			}
			finally
			{
				this.m_Pritalio.ProcessingMode = processingMode;
			}
			return result;
		}
		/// <summary>
		/// Starts the search at the current Z clamped into the search range. For example, min 2,
		/// max 8 and a current Z of 10 start at 8. The fixed filter type and length from this class
		/// are passed on.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result MoveToAutoFocus(double theMinPos_mm, double theMaxPos_mm, double theStartIntervalLength_mm, double theTargetIntervalLength_mm)
		{
			double mm = this.m_Pritalio.Movement.CurrentPosition_mm.Z;
			mm = Math.Max(mm, theMinPos_mm);
			mm = Math.Min(mm, theMaxPos_mm);
			return this.MoveToAutoFocus(theMinPos_mm, theMaxPos_mm, theStartIntervalLength_mm, theTargetIntervalLength_mm, mm, this.AutoFocusFilterType, this.AutoFocusFilterSize);
		}
		/// <summary>
		/// Needs a full, moveable Z axis and a visible camera with a connected chain, and shows the
		/// dialog first when needed. Autofocus is added to ActiveOperations while it runs and
		/// removed in the finally, which also ends the wait message as Failed or Succeeded.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result MoveToAutoFocus(double theMinPos_mm, double theMaxPos_mm, double theStartIntervalLength_mm, double theTargetIntervalLength_mm, double theStartPosition_mm, int theFilterType, int theFilterLength)
		{
			if (this.m_Pritalio == null || !this.m_Pritalio.ZAxis.IsFullAxis || !this.m_Pritalio.ZAxis.IsMoveableAxis)
			{
				return Result.FAILED;
			}
			if (!this.IsCameraInitialized || this.m_ipman == null || this.m_CameraView == null || !this.m_CameraView.Visible || this.m_CameraView.IsDisposed || this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				Result result = this.ShowCameraDialog(this.m_CameraDialogOwner, true);
				if (result != Result.SUCCEEDED)
				{
					return result;
				}
			}
			// focusResult starts as EXCEPTION, so an exception thrown inside the try still reports
			// Failed in the finally.
			Result focusResult = Result.EXCEPTION;
			// This return comes before the try, so neither the wait message nor the removal in the
			// finally runs for it.
			if (!this.m_Pritalio.ActiveOperations.Add(ActiveOperation.AutoFocus))
			{
				return Result.PARAM_SEQUENCE;
			}
			Result returnResult;
			try
			{
				this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileAutoFocus, TemporaryMessageEventArgs.Status.Starting);
				if (this.m_ipman.Focussing == null)
				{
					focusResult = Result.FAILED;
					returnResult = focusResult;
					return returnResult;
				}
				// The Z moves made during the search come back through the positioning callback
				// that SetActImgChain subscribed to MoveZCallbackFunction. Any non-zero result
				// becomes PARAM_TYPE.
				int findFocusResult = this.m_ipman.Focussing.FindFocusLevel(this.GetActImageChain(), theMinPos_mm, theMaxPos_mm, theStartIntervalLength_mm, theTargetIntervalLength_mm, theStartPosition_mm, (EAFFilter)theFilterType, theFilterLength);
				if (findFocusResult != 0)
				{
					focusResult = Result.PARAM_TYPE;
					returnResult = focusResult;
					return returnResult;
				}
				focusResult = Result.SUCCEEDED;
				returnResult = focusResult;
			}
			finally
			{
				this.m_Pritalio.ActiveOperations.Remove(ActiveOperation.AutoFocus);
				if (focusResult != Result.SUCCEEDED)
				{
					this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileAutoFocus, TemporaryMessageEventArgs.Status.Failed);
				}
				else
				{
					this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileAutoFocus, TemporaryMessageEventArgs.Status.Succeeded);
				}
			}
			return returnResult;
		}
		/// <summary>
		/// Lets the user choose a file and saves the displayed image through the draw window.
		/// Cancelling the dialog also returns SUCCEEDED. A save error returns PARAM_TYPE.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SaveCurrentImage()
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "bitmap files (*.bmp)|*.bmp|All files (*.*)|*.*";
			if (saveFileDialog.ShowDialog(this.SubDialogOwnerWindow) == DialogResult.OK)
			{
				string fileName = saveFileDialog.FileName;
				int saveResult = this.m_ipman.IPDrawWindow.SaveDisplayedImage(fileName);
				if (saveResult == IIPDrawWindowErrors.IIPDRAW_NOERR)
				{
					return Result.SUCCEEDED;
				}
				return Result.PARAM_TYPE;
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Runs a fiducial search. Any non-zero FindFiducials result, including 9999, becomes
		/// PARAM_TYPE. No fiducials returns SUCCEEDED with isFound false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result FindBestFiducial(out bool isFound, out FiducialSearchResult theResult)
		{
			isFound = false;
			theResult = new FiducialSearchResult();
			int fiducialCount = 0;
			int findResult = this.FindFiducials(ref fiducialCount);
			if (findResult != 0)
			{
				return Result.PARAM_TYPE;
			}
			if (fiducialCount == 0)
			{
				return Result.SUCCEEDED;
			}
			double theX_mm = 0.0;
			double theY_mm = 0.0;
			double theDiam_mm = 0.0;
			double theAngle = 0.0;
			double theScale = 0.0;
			double theScore = 0.0;
			double theTime = 0.0;
			// The loop ends after the first result has been read, so theResult always holds index
			// 0.
			for (int i = 0; i < fiducialCount; i++)
			{
				if (isFound)
				{
					break;
				}
				int searchResult = this.GetSearchResult(i, ref theX_mm, ref theY_mm, ref theDiam_mm, ref theAngle, ref theScale, ref theScore, ref theTime);
				if (searchResult != 0)
				{
					return Result.CAMERA_GET_RESULT_ERROR;
				}
				isFound = true;
				theResult.Angle = theAngle;
				theResult.Diameter_mm = theDiam_mm;
				theResult.PosX = theX_mm;
				theResult.PosY = theY_mm;
				theResult.Scale = theScale;
				theResult.Score = theScore;
				theResult.Time = theTime;
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Runs a fiducial search and returns one entry per blob, in index order. A failed read
		/// clears isFound and returns PARAM_TYPE, with the entries read so far left in the list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result FindAllFiducials(out bool isFound, out List<FiducialSearchResult> theResult)
		{
			isFound = false;
			theResult = new List<FiducialSearchResult>();
			int fiducialCount = 0;
			int findResult = this.FindFiducials(ref fiducialCount);
			if (findResult != 0)
			{
				return Result.PARAM_TYPE;
			}
			if (fiducialCount > 0)
			{
				isFound = true;
			}
			for (int i = 0; i < fiducialCount; i++)
			{
				double theX_mm = 0.0;
				double theY_mm = 0.0;
				double theDiam_mm = 0.0;
				double theAngle = 0.0;
				double theScale = 0.0;
				double theScore = 0.0;
				double theTime = 0.0;
				int searchResult = this.GetSearchResult(i, ref theX_mm, ref theY_mm, ref theDiam_mm, ref theAngle, ref theScale, ref theScore, ref theTime);
				if (searchResult != 0)
				{
					isFound = false;
					return Result.PARAM_TYPE;
				}
				FiducialSearchResult item = new FiducialSearchResult
				{
					Angle = theAngle,
					Diameter_mm = theDiam_mm,
					PosX = theX_mm,
					PosY = theY_mm,
					Scale = theScale,
					Score = theScore,
					Time = theTime
				};
				theResult.Add(item);
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Passes true to the shared offset move. MoveHeadToCurrentCameraPosition passes false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result MoveCameraToCurrentHeadPosition()
		{
			return this.executeMoveCameraOffset(true);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result MoveHeadToCurrentCameraPosition()
		{
			return this.executeMoveCameraOffset(false);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result MoveCameraToPosition(double thePositionX_mm, double thePositionY_mm)
		{
			return this.executeMoveCameraToPosition(thePositionX_mm, thePositionY_mm);
		}
		/// <summary>
		/// Returns the StopDisplay result. Grabbing on all chains is stopped whatever that result
		/// is.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int ImageHide()
		{
			if (this.m_ipman == null)
			{
				return -1;
			}
			int result = this.m_ipman.StopDisplay();
			this.m_ipman.StopGrabbingAll();
			return result;
		}
		/// <summary>
		/// Only needs the manager, not an initialized camera. It attaches the display to the
		/// control's window handle, and it asks the user to choose a camera when the chain reports
		/// that none is selected.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int ImageShow(Control theControl)
		{
			if (this.m_ipman == null)
			{
				return -1;
			}
			this.m_ipman.InitDisplayWnd(theControl.Handle, true);
			if (this.m_pIFDSCamInfo != null && !this.m_pIFDSCamInfo.IsCamSelected())
			{
				this.ShowDSCamSelection();
			}
			return 0;
		}
		/// <summary>
		/// Starts grabbing on the active chain, then display. A non-zero grab result is returned
		/// and display is not started.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int ImageLive()
		{
			if (!this.IsCameraInitialized || this.m_actImgChain == null)
			{
				return -1;
			}
			int grabResult = this.m_ipman.StartGrabbing(this.GetActImageChain());
			if (grabResult != 0)
			{
				return grabResult;
			}
			return this.m_ipman.StartDisplay(this.GetActImageChain());
		}
		/// <summary>
		/// Reads the chain's ROI in world coordinates and returns only its size, dropping the
		/// position. A size of zero is returned on every failure.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result GetROISize(out Point2D theROISize_mm)
		{
			if (!this.IsCameraInitialized || this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				theROISize_mm = new Point2D(0.0, 0.0);
				return Result.DEVICE_NOT_INIT;
			}
			Result result;
			try
			{
				double roiSizeX_mm = 0.0;
				double roiSizeY_mm = 0.0;
				double roiPosX_mm = 0.0;
				double roiPosY_mm = 0.0;
				int roiResult = ((IImgAcquisition)this.m_actImgChain).GetROI_WorldCoord(ref roiPosX_mm, ref roiPosY_mm, ref roiSizeX_mm, ref roiSizeY_mm);
				if (roiResult != 0)
				{
					theROISize_mm = new Point2D(0.0, 0.0);
					result = Result.PARAM_TYPE;
				}
				else
				{
					theROISize_mm = new Point2D(roiSizeX_mm, roiSizeY_mm);
					result = Result.SUCCEEDED;
				}
			}
			catch (Exception)
			{
				theROISize_mm = new Point2D(0.0, 0.0);
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// Moves the display window to 0,0 and resizes it to the given pixel size, returning the
		/// draw window's result code.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetImageSize(int theX_px, int theY_px)
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			return this.m_ipman.IPDrawWindow.MoveDispWindow(0, 0, theX_px, theY_px);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Dispose()
		{
			this.m_IsImageShownHere = false;
			base.Dispose();
		}
		/// <summary>
		/// Writes the same maps that LoadModuleSettings reads, in the same order, then the graphics
		/// settings. Save results are ignored, and it returns 0 when the camera is initialized.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SaveSettings(ref string theLocation)
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			this.m_ipman.FiducialSearchParamMap.SaveAllParams();
			this.m_ipman.LineFinderParamMap.SaveAllParams();
			this.m_ipman.CircleFinderParamMap.SaveAllParams();
			this.m_ipman.CornerFinderParamMap.SaveAllParams();
			this.m_ipman.EdgeBlobOpParamMap.SaveAllParams();
			string[] imageChainRoleNames = this.m_ipman.ImageChainRoleNames;
			for (int i = 0; i < imageChainRoleNames.Length; i++)
			{
				string strRoleName = imageChainRoleNames[i];
				IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(strRoleName);
				if (imgChainParamObj != null)
				{
					imgChainParamObj.SaveAllParams();
				}
			}
			this.m_ipman.IPGraphics.SaveSettings();
			return 0;
		}
		/// <summary>
		/// Reads entry i from the results of the last fiducial search. Position and diameter come
		/// from the blob's fitted circle and the score from the fiducial results. Angle, scale and
		/// time are always 0, 1 and 0. An i at or beyond the blob count returns -1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetSearchResult(int i, ref double aPosX, ref double aPosY, ref double aDiam, ref double anAngle, ref double aScale, ref double aScore, ref double aTime)
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			if (i >= this.m_ipman.FiducialSearch.IPResults.BlobCount)
			{
				return -1;
			}
			IBlobFeatures iBlobFeatures = this.m_ipman.FiducialSearch.IPResults.get_Features(i);
			((IBAResults)this.m_ipman.FiducialSearch.IPResults).get_Moments(i);
			aScore = ((IFidResults)this.m_ipman.FiducialSearch.IPResults).get_Score(i);
			aPosX = iBlobFeatures.CircleCenterX;
			aPosY = iBlobFeatures.CircleCenterY;
			aDiam = iBlobFeatures.CircleDiam;
			anAngle = 0.0;
			aScale = 1.0;
			aTime = 0.0;
			return 0;
		}
		/// <summary>
		/// An id at or beyond the current number of circles appends one circle; a smaller id
		/// replaces that entry. With two circles, id 1 changes the second one, and id 2 or id 7
		/// each add a third.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int ShowCircleOverlay(int theId, double theCircleDiameter)
		{
			if (!this.IsCameraInitialized || !this.m_CameraView.Visible)
			{
				Result result = this.ShowCameraDialog(this.m_CameraDialogOwner, true);
				if (result != Result.SUCCEEDED)
				{
					return 9999;
				}
			}
			double[] drawCircleDiams = this.m_ipman.IPGraphics.DrawCircleDiams;
			if (theId >= drawCircleDiams.Length)
			{
				this.m_ipman.IPGraphics.AddDrawCircle(theCircleDiameter);
			}
			else
			{
				this.m_ipman.IPGraphics.DrawCircleDiams[theId] = theCircleDiameter;
			}
			return 0;
		}
		/// <summary>
		/// The count is read even when the grab or search fails, so theNumberFound can be set on a
		/// -1 return.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int FindCircles(ref int theNumberFound)
		{
			if (!this.IsCameraInitialized || !this.m_CameraView.Visible || this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				Result result = this.ShowCameraDialog(this.m_CameraDialogOwner, true);
				if (result != Result.SUCCEEDED)
				{
					return 9999;
				}
			}
			if (this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				return 9999;
			}
			int findResult = this.m_ipman.GrabAndExec(this.m_ipman.CircleFinder, this.GetActImageChain());
			theNumberFound = this.m_ipman.CircleFinder.IPResults.Count;
			return (findResult != IImageOpBaseErrors.IMGOP_NOERR) ? -1 : 0;
		}
		/// <summary>
		/// Loads the default line-finder camera parameter set without forcing before the grab. As
		/// in FindCircles, the count is set even when the search fails.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int FindLines(ref int theNumberFound)
		{
			if (!this.IsCameraInitialized || !this.m_CameraView.Visible || this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				Result result = this.ShowCameraDialog(this.m_CameraDialogOwner, true);
				if (result != Result.SUCCEEDED)
				{
					return 9999;
				}
			}
			if (this.m_actImgChain == null || ((IImgAcquisition)this.m_actImgChain).CameraDisconnected)
			{
				return 9999;
			}
			this.LoadCameraParameterSet(CameraParameterSetNameSpecification.DefaultLineFinderParameterSet, false);
			int findResult = this.m_ipman.GrabAndExec(this.m_ipman.LineFinder, this.GetActImageChain());
			theNumberFound = this.m_ipman.LineFinder.IPResults.Count;
			if (findResult == IImageOpBaseErrors.IMGOP_NOERR)
			{
				return 0;
			}
			return -1;
		}
		/// <summary>
		/// Count of circles from the last circle search, or -1 when the camera is not initialized.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetNumberOfCirclesFound()
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			return this.m_ipman.CircleFinder.IPResults.Count;
		}
		/// <summary>
		/// Returns the fitted radius and centre coordinates of one circle from the last circle
		/// search. An index at or beyond the count returns -1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFoundCircle(int theIndex, ref double theRadius, ref double theDistanceToCenterX, ref double theDistanceToCenterY)
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			if (theIndex >= this.m_ipman.CircleFinder.IPResults.Count)
			{
				return -1;
			}
			IPCircle circle = this.m_ipman.CircleFinder.IPResults.AllCircleFinderResults[theIndex].GetCircle();
			theRadius = circle.fRadius;
			theDistanceToCenterX = circle.ptCenter.fX;
			theDistanceToCenterY = circle.ptCenter.fY;
			return 0;
		}
		/// <summary>
		/// Loads every circle-finder set, lets the user pick one in a modal list and activates it.
		/// Cancelling keeps the current set and returns SUCCEEDED. Failed loading, an empty map or
		/// an empty choice returns DEVICE_PARAMS_ERROR.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result PickFindCirclesParamset()
		{
			try
			{
				int keyCount = 0;
				int loadResult = this.m_ipman.CircleFinderParamMap.LoadAllParams(ref keyCount);
				if (loadResult != IImageOpBaseErrors.IMGOP_NOERR || keyCount <= 0)
				{
					return Result.DEVICE_PARAMS_ERROR;
				}
				List<string> list = new List<string>(keyCount);
				for (int i = 0; i < keyCount; i++)
				{
					string item = string.Copy(this.m_ipman.CircleFinderParamMap.get_Key(i));
					list.Add(item);
				}
				PickFromStringsDialog pickFromStringsDialog = new PickFromStringsDialog("Circle Finder Parameters", "Please select.", list.ToArray());
				if (pickFromStringsDialog.ShowDialog(this.SubDialogOwnerWindow) == DialogResult.OK)
				{
					string text = pickFromStringsDialog.SelectedString;
					if (string.IsNullOrEmpty(text))
					{
						return Result.DEVICE_PARAMS_ERROR;
					}
					int activateResult = this.m_ipman.CircleFinderParamMap.ActivateParams(text);
					if (activateResult != IImageOpBaseErrors.IMGOP_NOERR)
					{
						return Result.DEVICE_PARAMS_ERROR;
					}
				}
				return Result.SUCCEEDED;
			}
			catch (Exception)
			{
				return Result.EXCEPTION;
			}
		}
		/// <summary>
		/// When loading fails or finds no sets, it adds a set named "Default", saves it and loads
		/// again. It then activates the first key. Each failure on this path returns
		/// DEVICE_PARAMS_ERROR.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result InitFindCirclesParams()
		{
			try
			{
				int keyCount = 0;
				int loadResult = this.m_ipman.CircleFinderParamMap.LoadAllParams(ref keyCount);
				if (loadResult != IImageOpBaseErrors.IMGOP_NOERR || keyCount <= 0)
				{
					string text = "Default";
					int addResult = this.m_ipman.CircleFinderParamMap.AddDefaultParamSet(text);
					if (addResult != IImageOpBaseErrors.IMGOP_NOERR)
					{
						return Result.DEVICE_PARAMS_ERROR;
					}
					int saveResult = this.m_ipman.CircleFinderParamMap.SaveParams(text);
					if (saveResult != IImageOpBaseErrors.IMGOP_NOERR)
					{
						return Result.DEVICE_PARAMS_ERROR;
					}
					loadResult = this.m_ipman.CircleFinderParamMap.LoadAllParams(ref keyCount);
					if (loadResult != IImageOpBaseErrors.IMGOP_NOERR || keyCount <= 0)
					{
						return Result.DEVICE_PARAMS_ERROR;
					}
				}
				string key = string.Copy(this.m_ipman.CircleFinderParamMap.get_Key(0));
				int activateResult = (this.m_ipman.CircleFinderParamMap.ActivateParams(key) != IImageOpBaseErrors.IMGOP_NOERR) ? -1 : 0;
				if (activateResult != 0)
				{
					return Result.DEVICE_PARAMS_ERROR;
				}
				return Result.SUCCEEDED;
			}
			catch (Exception)
			{
				return Result.EXCEPTION;
			}
		}
		/// <summary>
		/// Passes a fixed factor of 1.15 to the line finder's mean-distance call and returns that
		/// call's code.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetLineDistance(ref double theDistance)
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			return this.m_ipman.LineFinder.GetMeanDistOfOuterLines(ref theDistance, 1.15);
		}
		/// <summary>
		/// Returns Radius and Angle of one line from the last line search. An index at or beyond
		/// the count returns -1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFoundLine(int theIndex, ref double theRadius, ref double theAngle)
		{
			if (!this.IsCameraInitialized)
			{
				return -1;
			}
			if (theIndex >= this.m_ipman.LineFinder.IPResults.Count)
			{
				return -1;
			}
			theRadius = this.m_ipman.LineFinder.IPResults.AllLineFinderResults[theIndex].Radius;
			theAngle = this.m_ipman.LineFinder.IPResults.AllLineFinderResults[theIndex].Angle;
			return 0;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetOverlayColor(Color theColor)
		{
			this.m_OverlayColor = theColor;
			return this.syncColors();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetCircleOverlayColor(Color theColor)
		{
			this.m_CircleOverlayColor = theColor;
			return this.syncColors();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetMeasureOverlayColor(Color theColor)
		{
			this.m_MeasureOverlayColor = theColor;
			return this.syncColors();
		}
		/// <summary>
		/// Replaces each colour still at Color.Empty with yellow and leaves colours already set
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void initColorsIfNull()
		{
			if (this.m_OverlayColor == Color.Empty)
			{
				this.m_OverlayColor = Color.Yellow;
			}
			if (this.m_MeasureOverlayColor == Color.Empty)
			{
				this.m_MeasureOverlayColor = Color.Yellow;
			}
			if (this.m_CircleOverlayColor == Color.Empty)
			{
				this.m_CircleOverlayColor = Color.Yellow;
			}
		}
		/// <summary>
		/// Builds Major.Minor.Build.Revision from the assembly that defines the manager's runtime
		/// type. There is no manager, theVersion stays empty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result GetVersion(out string theVersion)
		{
			theVersion = string.Empty;
			try
			{
				if (this.m_ipman == null)
				{
					return Result.DEVICE_NOT_INIT;
				}
				Assembly assembly = Assembly.GetAssembly(this.m_ipman.GetType());
				AssemblyName assemblyName = new AssemblyName(assembly.FullName);
				theVersion = string.Format("{0}.{1}.{2}.{3}", new object[]
				{
					assemblyName.Version.Major,
					assemblyName.Version.Minor,
					assemblyName.Version.Build,
					assemblyName.Version.Revision
				});
			}
			catch (Exception)
			{
				return Result.DEVICE_ERROR;
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// m_NextCrosshairOperation equal to the requested state means the crosshair is currently
		/// in the other state, so one switch reaches it. With the start value true, a request to
		/// show switches, and a request to hide does nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SetCrosshairState(bool theDoShow)
		{
			if (this.m_NextCrosshairOperation == theDoShow)
			{
				this.SwitchCrosshair();
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Adds a lens suffix to the name. If the name already ends with it (ignoring case) or
		/// there is none, the name is used as given. Otherwise the suffixed set is tried first,
		/// then the plain one. When only the plain one loads, the suffixed set is created from
		/// defaults, activated, and its lens calibration set. For example, with the lens SV_3518V,
		/// "default" tries "default_SV_3518V" and falls back to "default".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result LoadCameraParameterSet(string theParameterSetName, bool theForceLoad)
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			string optionalEndingForParamSet = this.getOptionalEndingForParamSet();
			if (string.IsNullOrEmpty(optionalEndingForParamSet) || theParameterSetName.EndsWith(optionalEndingForParamSet, StringComparison.InvariantCultureIgnoreCase))
			{
				return this.activateCameraParameterSet(theParameterSetName, theForceLoad);
			}
			string text = theParameterSetName + optionalEndingForParamSet;
			Result result = this.activateCameraParameterSet(text, theForceLoad);
			if (result == Result.SUCCEEDED)
			{
				return Result.SUCCEEDED;
			}
			Result baseActivateResult = this.activateCameraParameterSet(theParameterSetName, theForceLoad);
			if (baseActivateResult == Result.SUCCEEDED)
			{
				Result createResult = this.CreateCameraParameterSet(text);
				if (createResult == Result.SUCCEEDED)
				{
					this.activateCameraParameterSet(text, theForceLoad);
					this.UpdateLensType();
				}
			}
			// The result of the plain set is returned, even though the suffixed set may be the
			// active one afterwards.
			return baseActivateResult;
		}
		/// <summary>
		/// Writes fixed scale factors for the configured lens, or for DefaultLensType when Default
		/// is set: 0.00625 for SV_3518V and 0.0044 for L_SV_3519. Angle and shift are zeroed. Other
		/// lenses return without a change. The data goes to the active chain's calibration and the
		/// active camera set is then saved.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void UpdateLensType()
		{
			TCalibData calibData;
			calibData.fAngle = 0.0;
			calibData.fAngleOffset = 0.0;
			calibData.fShiftX = 0.0;
			calibData.fShiftY = 0.0;
			if (this.m_Pritalio.PritalioSettings.Camera.LensType == CameraLensType.SV_3518V || (this.m_Pritalio.PritalioSettings.Camera.LensType == CameraLensType.Default && this.DefaultLensType == CameraLensType.SV_3518V))
			{
				calibData.fFactorX = 0.00625;
				calibData.fFactorY = 0.00625;
			}
			else
			{
				if (this.m_Pritalio.PritalioSettings.Camera.LensType != CameraLensType.L_SV_3519 && (this.m_Pritalio.PritalioSettings.Camera.LensType != CameraLensType.Default || this.DefaultLensType != CameraLensType.L_SV_3519))
				{
					return;
				}
				calibData.fFactorX = 0.0044;
				calibData.fFactorY = 0.0044;
			}
			IImgChain actImageChain = this.GetActImageChain();
			if (actImageChain == null || actImageChain.Calibration == null)
			{
				return;
			}
			actImageChain.Calibration.SetCalibrationData(calibData);
			this.SaveCameraParameterSet();
		}
		/// <summary>
		/// Gives no suffix for Default, for the zero value or for the default lens. Otherwise it is
		/// an underscore plus the lens enum name, for example "_SV_3518V". Any exception also gives
		/// an empty suffix.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string getOptionalEndingForParamSet()
		{
			try
			{
				if (this.m_Pritalio.PritalioSettings.Camera.LensType == CameraLensType.Default || this.m_Pritalio.PritalioSettings.Camera.LensType == 0 || this.m_Pritalio.PritalioSettings.Camera.LensType == this.DefaultLensType)
				{
					return string.Empty;
				}
				return "_" + Enum.GetName(typeof(CameraLensType), this.m_Pritalio.PritalioSettings.Camera.LensType);
			}
			catch (Exception)
			{
			}
			return string.Empty;
		}
		/// <summary>
		/// Unless forced, a set whose name already equals the active key (trailing whitespace
		/// trimmed) is not activated again. After a successful activation the view title shows the
		/// set name, and the chain's active ROI, when one is returned, becomes the fiducial search
		/// ROI.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result activateCameraParameterSet(string theParameterSetName, bool theForceLoad)
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			Result result;
			try
			{
				IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(this.GetActImageChainRoleName());
				if (imgChainParamObj == null)
				{
					result = Result.PARAM_TYPE;
				}
				else
				{
					if (!theForceLoad)
					{
						string actKey = imgChainParamObj.ActKey;
						// TrimEnd with an empty array trims trailing whitespace.
						if (actKey.TrimEnd(new char[0]) == theParameterSetName)
						{
							result = Result.SUCCEEDED;
							return result;
						}
					}
					int activateResult = imgChainParamObj.ActivateParams(theParameterSetName);
					if (activateResult != IImgChainErrors.CAMCTRL_NOERR)
					{
						result = Result.PARAM_TYPE;
					}
					else
					{
						this.updateWindowTitle(theParameterSetName);
						Rect2D rect2D;
						Result activeROI = this.ImageSettings.GetActiveROI(out rect2D);
						if (activeROI == Result.SUCCEEDED && rect2D != null)
						{
							this.FiducialSearchConfig.SearchROI = rect2D;
						}
						result = Result.SUCCEEDED;
					}
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void updateWindowTitle(string theCameraParameterSetName)
		{
			this.m_CameraView.CurrentCameraParameterSet = theCameraParameterSetName;
		}
		/// <summary>
		/// Checks the manager's Initialized flag rather than IsCameraInitialized. Unless forced, a
		/// set that is already active is skipped. The LoadParams result is ignored, and only the
		/// activation decides PARAM_TYPE or SUCCEEDED.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result LoadFiducialParameterSet(string theParameterSetName, bool theForceLoad)
		{
			Result result;
			try
			{
				if (string.IsNullOrEmpty(theParameterSetName))
				{
					result = Result.NO_VALID_PARAM;
				}
				else
				{
					if (!this.m_ipman.Initialized)
					{
						result = Result.NOT_CONNECTED;
					}
					else
					{
						if (!theForceLoad)
						{
							string aKey = this.m_ipman.FiducialSearchParamMap.ActKey;
							if (aKey == theParameterSetName)
							{
								result = Result.SUCCEEDED;
								return result;
							}
						}
						this.m_ipman.FiducialSearchParamMap.LoadParams(theParameterSetName);
						int activateResult = this.m_ipman.FiducialSearchParamMap.ActivateParams(theParameterSetName);
						if (activateResult != IImageOpBaseErrors.IMGOP_NOERR)
						{
							result = Result.PARAM_TYPE;
						}
						else
						{
							result = Result.SUCCEEDED;
						}
					}
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// Saves the active chain's current values under the given name. A failed save returns
		/// PARAM_TYPE.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SaveCameraParameterSet(string theParameterSetName)
		{
			Result result;
			try
			{
				if (this.m_ipman == null || !this.IsCameraInitialized)
				{
					result = Result.DEVICE_NOT_INIT;
				}
				else
				{
					IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(this.GetActImageChainRoleName());
					if (imgChainParamObj == null)
					{
						result = Result.PARAM_TYPE;
					}
					else
					{
						int saveResult = imgChainParamObj.SaveParams(theParameterSetName);
						if (saveResult != IImgChainErrors.CAMCTRL_NOERR)
						{
							result = Result.PARAM_TYPE;
						}
						else
						{
							result = Result.SUCCEEDED;
						}
					}
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// Creates the named fiducial set when missing, saves it, and on success also saves the
		/// active camera set under its active key.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SaveFiducialParameterSet(string theParameterSetName)
		{
			Result result;
			try
			{
				this.createFiducialParameterSetIfNotExists(theParameterSetName);
				if (!this.m_ipman.Initialized)
				{
					result = Result.NOT_CONNECTED;
				}
				else
				{
					int saveResult = this.m_ipman.FiducialSearchParamMap.SaveParams(theParameterSetName);
					if (saveResult != IImageOpBaseErrors.IMGOP_NOERR)
					{
						result = Result.PARAM_TYPE;
					}
					else
					{
						this.SaveCameraParameterSet();
						result = Result.SUCCEEDED;
					}
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// Same flow as PickFindCirclesParamset, for the line finder, plus an initialization check
		/// first.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result PickLineFindParamset()
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			try
			{
				int keyCount = 0;
				int loadResult = this.m_ipman.LineFinderParamMap.LoadAllParams(ref keyCount);
				if (loadResult != IImageOpBaseErrors.IMGOP_NOERR || keyCount <= 0)
				{
					return Result.DEVICE_PARAMS_ERROR;
				}
				List<string> list = new List<string>(keyCount);
				for (int i = 0; i < keyCount; i++)
				{
					string item = string.Copy(this.m_ipman.LineFinderParamMap.get_Key(i));
					list.Add(item);
				}
				PickFromStringsDialog pickFromStringsDialog = new PickFromStringsDialog("Pick Line Finder Parameters", "Please select.", list.ToArray());
				if (pickFromStringsDialog.ShowDialog(this.SubDialogOwnerWindow) == DialogResult.OK)
				{
					string text = pickFromStringsDialog.SelectedString;
					if (string.IsNullOrEmpty(text))
					{
						return Result.DEVICE_PARAMS_ERROR;
					}
					int activateResult = this.m_ipman.LineFinderParamMap.ActivateParams(text);
					if (activateResult != IImageOpBaseErrors.IMGOP_NOERR)
					{
						return Result.DEVICE_PARAMS_ERROR;
					}
				}
				return Result.SUCCEEDED;
			}
			catch (Exception)
			{
				return Result.EXCEPTION;
			}
		}
		/// <summary>
		/// Unlike InitFindCirclesParams, it creates no default. Without line-finder sets it returns
		/// DEVICE_PARAMS_ERROR, and otherwise it activates the first key.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result InitFindLinesParams()
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			try
			{
				int keyCount = 0;
				int loadResult = this.m_ipman.LineFinderParamMap.LoadAllParams(ref keyCount);
				if (loadResult != IImageOpBaseErrors.IMGOP_NOERR || keyCount <= 0)
				{
					return Result.DEVICE_PARAMS_ERROR;
				}
				string key = string.Copy(this.m_ipman.LineFinderParamMap.get_Key(0));
				int activateResult = this.m_ipman.LineFinderParamMap.ActivateParams(key);
				if (activateResult != IImageOpBaseErrors.IMGOP_NOERR)
				{
					return Result.DEVICE_PARAMS_ERROR;
				}
				return Result.SUCCEEDED;
			}
			catch (Exception)
			{
				return Result.EXCEPTION;
			}
		}
		/// <summary>
		/// Lists fiducial sets, lets the user pick one and force-loads it. A listing error returns
		/// that error, cancelling returns SUCCEEDED, and an empty choice returns PARAM_TYPE.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result LoadFiducialParameterSet()
		{
			Result result;
			try
			{
				int keyCount;
				List<string> list;
				Result parameterSets = this.getParameterSets(ParameterSetTypes.Fiducials, out keyCount, out list);
				if (parameterSets != Result.SUCCEEDED)
				{
					result = parameterSets;
				}
				else
				{
					PickFromStringsDialog pickFromStringsDialog = new PickFromStringsDialog("Fiducial Parameter Set", "Please select.", list.ToArray());
					if (pickFromStringsDialog.ShowDialog(this.SubDialogOwnerWindow) == DialogResult.OK)
					{
						string text = pickFromStringsDialog.SelectedString;
						if (string.IsNullOrEmpty(text))
						{
							result = Result.PARAM_TYPE;
						}
						else
						{
							result = this.LoadFiducialParameterSet(text, true);
						}
					}
					else
					{
						result = Result.SUCCEEDED;
					}
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// Unpacks executeGetParameterSets into its out values. A null result gives 0 keys, a null
		/// list and DEVICE_PARAMS_ERROR.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result getParameterSets(ParameterSetTypes theType, out int theKeyCount, out List<string> theKeys)
		{
			GetParameterSetsResult parameterSets = this.executeGetParameterSets(theType);
			if (parameterSets != null)
			{
				theKeyCount = parameterSets.KeyCount;
				theKeys = parameterSets.Keys;
				return parameterSets.ReturnValue;
			}
			theKeyCount = 0;
			theKeys = null;
			return Result.DEVICE_PARAMS_ERROR;
		}
		/// <summary>
		/// Loads all sets of the active chain and force-loads the one the user picks, through the
		/// lens-suffix logic. Cancelling returns SUCCEEDED.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result LoadCameraParameterSet()
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			try
			{
				IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(this.GetActImageChainRoleName());
				if (imgChainParamObj == null)
				{
					return Result.PARAM_TYPE;
				}
				int keyCount = 0;
				int loadResult = imgChainParamObj.LoadAllParams(ref keyCount);
				if (loadResult != IImgChainErrors.CAMCTRL_NOERR || keyCount <= 0)
				{
					return Result.PARAM_TYPE;
				}
				List<string> list = new List<string>(keyCount);
				for (int i = 0; i < keyCount; i++)
				{
					string item = string.Copy(imgChainParamObj.get_Key(i));
					list.Add(item);
				}
				PickFromStringsDialog pickFromStringsDialog = new PickFromStringsDialog("FRM_LOAD_CAMERA_PARAMETER_SET", TranslationController.tr("MSG_INSTRUCTION_PARAMETER_SET", this), list.ToArray());
				if (pickFromStringsDialog.ShowDialog(this.SubDialogOwnerWindow) == DialogResult.OK)
				{
					string text = pickFromStringsDialog.SelectedString;
					if (string.IsNullOrEmpty(text))
					{
						return Result.PARAM_TYPE;
					}
					return this.LoadCameraParameterSet(text, true);
				}
				return Result.SUCCEEDED;
			}
			catch (Exception)
			{
				return Result.EXCEPTION;
			}
		}
		/// <summary>
		/// Saves the active chain's values under the active key. When there is no active key, it
		/// adds "default", saves all sets, activates "default" and returns DEVICE_PARAMS_OK instead
		/// of SUCCEEDED.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SaveCameraParameterSet()
		{
			try
			{
				if (!this.IsCameraInitialized || this.m_ipman == null)
				{
					return Result.DEVICE_NOT_INIT;
				}
				IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(this.GetActImageChainRoleName());
				if (imgChainParamObj == null)
				{
					return Result.PARAM_TYPE;
				}
				string text = imgChainParamObj.ActKey;
				if (!string.IsNullOrEmpty(text))
				{
					return this.SaveCameraParameterSet(text);
				}
				text = "default";
				imgChainParamObj.AddDefaultParamSet(text);
				imgChainParamObj.SaveAllParams();
				imgChainParamObj.ActivateParams(text);
				return Result.DEVICE_PARAMS_OK;
			}
			catch (Exception)
			{
				return Result.EXCEPTION;
			}
		}
		/// <summary>
		/// Shows the modal name dialog and returns SUCCEEDED whatever the user does. The set is
		/// created only in the SaveCalled handler. Handlers are attached once per dialog instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result CreateCameraParameterSet()
		{
			try
			{
				if (this.m_SetCameraParameterSetNameDialog == null || this.m_SetCameraParameterSetNameDialog.IsDisposed)
				{
					this.m_SetCameraParameterSetNameDialog = new SetCameraParameterSetNameDialog(CameraParameterSetTypes.Active, "", "");
					this.m_SetCameraParameterSetNameDialog.InputChanged += this.m_CameraParameterSetNameDialog_InputChanged;
					this.m_SetCameraParameterSetNameDialog.SaveCalled += new EventHandler<CameraParameterSetNameSpecification>(this.SetCameraParameterSetNameDialog_SaveCalled);
				}
				this.m_SetCameraParameterSetNameDialog.ShowDialog(this.SubDialogOwnerWindow);
				return Result.SUCCEEDED;
			}
			catch (Exception)
			{
				return Result.EXCEPTION;
			}
		}
		/// <summary>
		/// The full name is the type's prefix plus the entered suffix. It is created, then
		/// force-loaded through the lens-suffix logic.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetCameraParameterSetNameDialog_SaveCalled(object theSender, CameraParameterSetNameSpecification theEventArgs)
		{
			string theParameterSetName = CameraParameterSetNameSpecification.GetParameterSetPrefix(theEventArgs.Type) + theEventArgs.NameSuffix;
			if (this.CreateCameraParameterSet(theParameterSetName) == Result.SUCCEEDED)
			{
				this.LoadCameraParameterSet(theParameterSetName, true);
			}
		}
		/// <summary>
		/// Adds a set with default values to the active chain and saves it, but does not activate
		/// it. A failed add sends an error message carrying the name and the error code.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result CreateCameraParameterSet(string theParameterSetName)
		{
			if (!this.IsCameraInitialized)
			{
				return Result.NOT_CONNECTED;
			}
			IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(this.GetActImageChainRoleName());
			if (imgChainParamObj == null)
			{
				return Result.PARAM_TYPE;
			}
			int addResult = imgChainParamObj.AddDefaultParamSet(theParameterSetName);
			MessageWithDataArgs messageObject;
			if (addResult != IImgChainErrors.CAMCTRL_NOERR)
			{
				messageObject = new MessageWithDataArgs(this.SubDialogOwnerForm, this.SubDialogOwnerWindow, Type.InfoType.HIGHER_TOLERANCE, MessageBoxButtons.OK, MessageWithDataArgs.Type.ErrorAddingParamset, new object[]
				{
					theParameterSetName,
					addResult
				});
				this.m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, messageObject);
				return Result.PARAM_TYPE;
			}
			int saveResult = imgChainParamObj.SaveParams(theParameterSetName);
			if (saveResult != IImgChainErrors.CAMCTRL_NOERR)
			{
				return Result.PARAM_TYPE;
			}
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Keeps the dialog's preview of the full name (prefix plus suffix) current while the user
		/// edits.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetCameraParameterSetNameDialog_InputChanged(object theSender, CameraParameterSetNameSpecification theEventArgs)
		{
			this.updateSetCameraParameterSetNameDialog(theEventArgs.Type, theEventArgs.NameSuffix);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void updateSetCameraParameterSetNameDialog(CameraParameterSetTypes theCurrentType, string theSuffix)
		{
			if (this.m_SetCameraParameterSetNameDialog != null && !this.m_SetCameraParameterSetNameDialog.IsDisposed)
			{
				this.m_SetCameraParameterSetNameDialog.CurrentFullName = CameraParameterSetNameSpecification.GetParameterSetPrefix(theCurrentType) + theSuffix;
			}
		}
		/// <summary>
		/// Handles only Fiducials and Camera; any other type fails. When the camera is not
		/// initialized, a new result object is returned as it is. Keys are shortened with
		/// CutOffAfter, empty ones are dropped, and KeyCount is counted again from the list. For
		/// example, three keys of which one is empty give KeyCount 2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private GetParameterSetsResult executeGetParameterSets(ParameterSetTypes theType)
		{
			GetParameterSetsResult getParameterSetsResult = new GetParameterSetsResult();
			if (!this.IsCameraInitialized)
			{
				return getParameterSetsResult;
			}
			int keyCount = 0;
			int loadResult = -1;
			List<string> list = new List<string>();
			IParamSetMapGeneric<CImgChainParams> imgChainParamObj = this.GetImgChainParamObj(this.GetActImageChainRoleName());
			ParameterSetTypes parameterSetTypes = theType;
			if (parameterSetTypes == ParameterSetTypes.Fiducials)
			{
				loadResult = ((this.m_ipman.FiducialSearchParamMap.LoadAllParams(ref keyCount) != IImageOpBaseErrors.IMGOP_NOERR) ? -1 : 0);
			}
			else if (parameterSetTypes == ParameterSetTypes.Camera)
			{
				// Without a parameter map loadResult stays -1, so the Camera type returns
				// PARAM_TYPE with an empty list.
				if (imgChainParamObj != null)
				{
					loadResult = ((imgChainParamObj.LoadAllParams(ref keyCount) != IImgChainErrors.CAMCTRL_NOERR) ? -1 : 0);
				}
			}
			else
			{
				loadResult = -1;
			}
			if (loadResult != 0)
			{
				list = new List<string>();
				getParameterSetsResult.ReturnValue = Result.PARAM_TYPE;
				getParameterSetsResult.Keys = list;
				getParameterSetsResult.KeyCount = keyCount;
				return getParameterSetsResult;
			}
			list = new List<string>(keyCount);
			for (int i = 0; i < keyCount; i++)
			{
				string text = string.Empty;
				ParameterSetTypes parameterSetTypes2 = theType;
				if (parameterSetTypes2 != ParameterSetTypes.Fiducials)
				{
					if (parameterSetTypes2 != ParameterSetTypes.Camera)
					{
						text = string.Empty;
					}
					else
					{
						text = string.Copy(imgChainParamObj.get_Key(i));
					}
				}
				else
				{
					text = string.Copy(this.m_ipman.FiducialSearchParamMap.get_Key(i));
				}
				if (!string.IsNullOrEmpty(text))
				{
					text = PritalioUtility.CutOffAfter(text, 0);
					if (!string.IsNullOrEmpty(text))
					{
						list.Add(text);
					}
				}
			}
			keyCount = list.Count;
			getParameterSetsResult.ReturnValue = Result.SUCCEEDED;
			getParameterSetsResult.Keys = list;
			getParameterSetsResult.KeyCount = keyCount;
			return getParameterSetsResult;
		}
		/// <summary>
		/// True only when the camera head position lies inside the mill/drill working area and Z
		/// lies from 0 to 0.5 mm above the focus level. With a level of 15, a Z of 15.4 is in,
		/// while 15.6 and -0.1 are out.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn)
		{
			Point3D point3D;
			Result headPosition = this.m_Pritalio.Head.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Expected, out point3D);
			if (headPosition != Result.SUCCEEDED || point3D == null)
			{
				theIsIn = false;
				return headPosition;
			}
			Rect2D value;
			Result result = this.m_Pritalio.Head.GetWorkingArea(HeadTypes.MillDrill, out value);
			if (result != Result.SUCCEEDED)
			{
				theIsIn = false;
				return result;
			}
			if (!value.IsInside(point3D))
			{
				theIsIn = false;
				return Result.SUCCEEDED;
			}
			double focusHeight_mm;
			Result focusHeightLevel = this.getFocusHeightLevel(out focusHeight_mm);
			if (focusHeightLevel != Result.SUCCEEDED)
			{
				theIsIn = false;
				return focusHeightLevel;
			}
			if (theZPosition_mm < 0.0 || theZPosition_mm > focusHeight_mm + 0.5)
			{
				theIsIn = false;
				return Result.SUCCEEDED;
			}
			theIsIn = true;
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Autofocuses at several points, moves to their trimmed mean height and asks the user to
		/// confirm the focus. The distance stored is the surface height minus that Z. One point is
		/// widened to five: itself plus four diagonal neighbours 3 mm away, so (100,50) also gives
		/// (103,53), (97,53), (97,47) and (103,47).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override Result MeasureCurrentFocusDistanceToSurface_mm(List<Point2D> theSearchPoints)
		{
			List<Point2D> list = new List<Point2D>();
			double step_mm = 3.0;
			bool retryOnNo = true;
			if (theSearchPoints == null || theSearchPoints.Count <= 0)
			{
				return Result.NO_VALID_PARAM;
			}
			// Point2D values are copied so the shifts below never change the caller's points.
			if (theSearchPoints.Count == 1)
			{
				Point2D point2D = new Point2D();
				theSearchPoints[0].CopyValuesTo(ref point2D);
				list.Add(point2D);
				list.Add(point2D + new Point2D(step_mm, step_mm));
				list.Add(point2D + new Point2D(-step_mm, step_mm));
				list.Add(point2D + new Point2D(-step_mm, -step_mm));
				list.Add(point2D + new Point2D(step_mm, -step_mm));
			}
			else
			{
				retryOnNo = true;
				foreach (Point2D current in theSearchPoints)
				{
					Point2D point2D = new Point2D();
					current.CopyValuesTo(ref point2D);
					list.Add(point2D);
				}
			}
			double focusDistance_mm = -1.0;
			Point2D passShift = new Point2D(0.0, 0.0);
			// focusDistance_mm stays negative until the operator accepts a focus height, and a Yes answer is
			// the only way to set it.
			while (focusDistance_mm < 0.0)
			{
				List<double> focusHeights = new List<double>(list.Count);
				// The WorkingArea_mm check in the loop condition ends the pass early when no
				// working area is set. focusHeights then holds fewer heights than there are points.
				for (int i = 0; i < list.Count && m_Pritalio.PritalioSettings.WorkingArea_mm != null; i++)
				{
					int j = 0;
					// A point outside the working area moves 0.3 × 3 = 0.9 mm per axis toward the
					// area centre on each turn until it lies inside.
					while (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(list[i]))
					{
						if (list[i].X > m_Pritalio.PritalioSettings.WorkingArea_mm.Center.X)
						{
							list[i].X -= 0.3 * step_mm;
						}
						else
						{
							list[i].X += 0.3 * step_mm;
						}
						if (list[i].Y > m_Pritalio.PritalioSettings.WorkingArea_mm.Center.Y)
						{
							list[i].Y -= 0.3 * step_mm;
						}
						else
						{
							list[i].Y += 0.3 * step_mm;
						}
						if (j > 10)
						{
							list[i].X = m_Pritalio.PritalioSettings.WorkingArea_mm.Center.X;
							list[i].Y = m_Pritalio.PritalioSettings.WorkingArea_mm.Center.Y;
							break;
						}
					}
					// Each point: move there, autofocus, record the expected Z. The first failing
					// Result ends the method.
					Result result = m_Pritalio.Camera.MoveCameraToPosition(list[i]);
					if (result != 0)
					{
						return result;
					}
					result = m_Pritalio.Camera.AutoFocus();
					if (result != 0)
					{
						return result;
					}
					focusHeights.Add(m_Pritalio.ZAxis.ExpectedZPosition_mm);
				}
				// Finds the indices of the highest and lowest heights so that both can be left out
				// of the mean.
				int highestIndex = 0;
				int lowestIndex = 0;
				for (int i = 1; i < focusHeights.Count; i++)
				{
					if (focusHeights[i] > focusHeights[highestIndex])
					{
						highestIndex = i;
					}
					if (focusHeights[i] < focusHeights[lowestIndex])
					{
						lowestIndex = i;
					}
				}
				// Trimmed mean: 10, 11, 12, 13 and 14 give (11+12+13)/3 = 12. Two different
				// heights leave nothing, so the fallback below averages both. Equal heights share
				// index 0, so only that one entry is dropped.
				double averageHeight_mm = 0.0;
				int heightCount = 0;
				for (int i = 0; i < focusHeights.Count; i++)
				{
					if (i != highestIndex && i != lowestIndex)
					{
						averageHeight_mm += focusHeights[i];
						heightCount++;
					}
				}
				if (heightCount == 0)
				{
					foreach (double height in focusHeights)
					{
						averageHeight_mm += height;
						heightCount++;
					}
				}
				// A single height needs no division, and the sum already equals that height.
				if (heightCount > 1)
				{
					averageHeight_mm /= (double)heightCount;
				}
				Result moveResult = m_Pritalio.ZAxis.MoveAbsZ(averageHeight_mm);
				if (moveResult != Result.SUCCEEDED)
				{
					return moveResult;
				}
				// Fast stop is switched off while the operator may jog the machine to judge focus.
				// Its earlier state is put back further down, and before the early return on
				// Cancel.
				bool isFastStopActive = m_Pritalio.Cover.IsFastStopActive;
				m_Pritalio.Cover.SwitchFastStop(false);
				CProMessageBox messageBox = null;
				ThreadSafeAccess.InvokeIfRequired(m_Pritalio.InvokableForm, delegate
				{
					messageBox = new CProMessageBox();
					messageBox.MessageIcon = Icons.Messages_ShowQuestions;
					messageBox.HeaderText = TranslationController.tr("FRM_CHECK_FOCUS_HEIGHT", this);
					messageBox.InfoText = TranslationController.tr("MSG_CHECK_FOCUS_HEIGHT", this);
					messageBox.UpdateButtons(CProStdButton.Yes | CProStdButton.No | CProStdButton.Cancel);
					messageBox.Show(m_Pritalio.InvokableForm);
					messageBox.DialogResult = DialogResult.None;
					this.fireAllowUserMovements(true);
				});
				// Polls every 250 ms and pumps messages until the non-modal box has a result. The
				// user can move the machine meanwhile.
				while (messageBox.DialogResult == DialogResult.None)
				{
					Application.DoEvents();
					Thread.Sleep(250);
				}
				fireAllowUserMovements(false);
				DialogResult dialogResult = messageBox.DialogResult;
				ThreadSafeAccess.InvokeIfRequired(m_Pritalio.InvokableForm, delegate
				{
					messageBox.Close();
					messageBox.Dispose();
				});
				if (dialogResult == DialogResult.Yes)
				{
					// For example, a surface height of 20 mm and a Z of 12 mm store a focus
					// distance of 8 mm and end the loop.
					focusDistance_mm = m_Pritalio.PritalioSettings.SurfaceHeight_mm - m_Pritalio.ZAxis.ExpectedZPosition_mm;
				}
				else
				{
					if (dialogResult == DialogResult.Cancel)
					{
						m_Pritalio.Cover.SwitchFastStop(isFastStopActive);
						return Result.CANCELED_BY_USER;
					}
					// retryOnNo is always true here, so a No answer never returns. It falls through and
					// tries again at shifted points.
					if (!retryOnNo)
					{
						return Result.CANCELED_BY_USER;
					}
				}
				// After a No, every search point shifts 3 mm on each axis, toward the working-area
				// centre as seen from the first point's side. The shift of a pass adds up: a second
				// No shifts the points 6 mm more, 9 mm from where they started.
				if (list[0].X < m_Pritalio.PritalioSettings.WorkingArea_mm.Center.X)
				{
					passShift.X += step_mm;
				}
				else
				{
					passShift.X -= step_mm;
				}
				if (list[0].Y < m_Pritalio.PritalioSettings.WorkingArea_mm.Center.Y)
				{
					passShift.Y += step_mm;
				}
				else
				{
					passShift.Y -= step_mm;
				}
				m_Pritalio.Cover.SwitchFastStop(isFastStopActive);
				for (int k = 0; k < list.Count; k++)
				{
					list[k].X += passShift.X;
					list[k].Y += passShift.Y;
				}
			}
			// The measured distance is only written after a Yes answer.
			m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = focusDistance_mm;
			return Result.SUCCEEDED;
		}
		/// <summary>
		/// Resets the ROI to the full grab size starting at pixel 0,0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result RemoveROI()
		{
			if (!this.IsCameraInitialized)
			{
				return Result.DEVICE_NOT_INIT;
			}
			Result result;
			try
			{
				IImgChain actImageChain = this.GetActImageChain();
				int setRoiResult = ((IImgAcquisition)actImageChain).SetROI(0, 0, ((IImgAcquisition)actImageChain).GrabSizeX, ((IImgAcquisition)actImageChain).GrabSizeY);
				if (setRoiResult != 0)
				{
					result = Result.PARAM_TYPE;
				}
				else
				{
					result = Result.SUCCEEDED;
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		/// <summary>
		/// A null, void or inverted rectangle falls back to the full frame. Otherwise X is passed
		/// as -XMin and Y as YMax, with sizes as absolute widths. XMin 10, XMax 14, YMin 5 and YMax
		/// 8 give (-10, 8, 4, 3).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SetROI(Rect2D theROI_mm)
		{
			if (!this.IsCameraInitialized)
			{
				return Result.DEVICE_NOT_INIT;
			}
			Result result;
			try
			{
				if (theROI_mm == null || theROI_mm.IsVoid() || theROI_mm.XMax < theROI_mm.XMin || theROI_mm.YMax < theROI_mm.YMin)
				{
					result = this.RemoveROI();
				}
				else
				{
					Point2D theXY_mm = new Point2D(-1.0 * theROI_mm.XMin, theROI_mm.YMax);
					Point2D thePos_mm = new Point2D(Math.Abs(theROI_mm.XMax - theROI_mm.XMin), Math.Abs(theROI_mm.YMax - theROI_mm.YMin));
					IImgChain actImageChain = this.GetActImageChain();
					int setRoiResult = ((IImgAcquisition)actImageChain).SetROI_WorldCoord(theXY_mm.X, theXY_mm.Y, thePos_mm.X, thePos_mm.Y);
					if (setRoiResult != 0)
					{
						result = Result.PARAM_TYPE;
					}
					else
					{
						result = Result.SUCCEEDED;
					}
				}
			}
			catch (Exception)
			{
				result = Result.EXCEPTION;
			}
			return result;
		}
		private enum Camera_SMCU4FaultCodes
		{
			EC_ERRORABORT = 3,
			EC_DEVICE_LOST = 31
		}
		/// <summary>
		/// Signature used to invoke OnLPKFIPError again on the invokable form's thread.
		/// </summary>
		private delegate void LPKFIPErrorDelegate(IErrorContainer error);
		private delegate int delegate_int_void();
	}
}

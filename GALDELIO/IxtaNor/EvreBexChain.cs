/*
 * Wraps an unmanaged camera grabber and camera-control layer, reached through raw native pointers,
 * as a COM-visible image-chain plugin. StartInit runs Init on a thread-pool thread, which reads
 * the init parameter, sets up the chain and reports through OnInitReady; DeInit aborts grabbing,
 * unregisters the instance and releases the native camera configuration when the last client of a
 * camera INI number leaves. Named parameter sets kept in a map are activated, pushed to the camera
 * by ApplyCamSettings and saved back with hardware values. Snap calls and background
 * GALDELIOThread workers deliver images and errors through events. Shared fields are guarded by a
 * lock reached through Lock/Unlock, and LockAccess/ReleaseAccess drive a second lock for external
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using DeviceError;
using Infrastructure;
using DeviceDelegates;
using DraveLor;

namespace IxtaNor
{
    [ComVisible(true)]
    public partial class EvreBexChain : JallaNex.IImgChain, JallaNex.IImagingInitPluginExt, Infrastructure.IParamSetMapGeneric<JallaNex.CImgChainParams>, IDisposable
    {
        #region Command callback handling ...

        /// <summary>
        /// Signature of the native command callback; the U1 attribute marshals the bool as a single
        /// byte, which is how the native side passes it.
        /// </summary>
        private delegate void CommandCallback(int nCmdID, [MarshalAs(UnmanagedType.U1)] bool bCmdValue);

        /// <summary>
        /// Kept as a field so the delegate stays reachable while native code may still call it. The
        /// GCHandle is freed in DeInit only when it was allocated.
        /// </summary>
        private CommandCallback m_pCommandCallback;
        private System.Runtime.InteropServices.GCHandle m_hCommandCallbackHandle;

        // OnCommandCallback: Something happen in the camera driver.
        private void OnCommandCallback(int nCmdID, [MarshalAs(UnmanagedType.U1)] bool bCmdValue)
        {
        }


        #endregion

        #region Grabber error callback handling ...

        /// <summary>
        /// Native error callback signature. The strings arrive as raw char pointers and are turned
        /// into managed strings with new string(char*), which reads up to the terminating null
        /// character.
        /// </summary>
        private unsafe delegate void ErrorCallback(int nEventType, char* pszFaultTime, int nFaultCode, char* pszFaultDescription);

        /// <summary>
        /// Built in the constructor and kept for the object's lifetime, for the same reachability
        /// reason as the command callback.
        /// </summary>
        private ErrorCallback m_pGrabberErrorCallback;
        private System.Runtime.InteropServices.GCHandle m_hGrabberErrorCallbackHandle;

        // Fault codes reported by the grabber error callback
        private const int GALDELIO_CAM_DISCONNECTED = 0;
        /// <summary>
        /// Any fault code other than the three named here is turned into a fatal error and raised
        /// through OnImgChainError.
        /// </summary>
        private const int GALDELIO_CAM_ERRORABORT = 2;
        private const int GALDELIO_CAM_PAUSED = 3;

        // OnGrabberErrorCallback: Something happen in the frame grabber subsystem
        private unsafe void OnGrabberErrorCallback(int nEventType, char* pszFaultTime, int nFaultCode, char* pszFaultDescription)
        {
            // A fresh container is made for every callback, but only the unknown-fault branch
            // fills and raises it.
            DeviceError.CErrorContainer pErrCont = null;

            pErrCont = new DeviceError.CErrorContainer();

            // The evaluation mechanism in the c++ layer returns 0 if the camera was disconnected
            if (nFaultCode == GALDELIO_CAM_DISCONNECTED)
            {
                // The disconnect path clears frame-ready delivery, marks the camera as gone and
                // stops continuous acquisition.
                System.Diagnostics.Trace.TraceInformation("EvreBexChain::OnGrabberErrorCallback: GALDELIO_CAM_DISCONNECTED");
                
                // Both flags change under the lock, so readers such as CameraDisconnected and
                // ContinousAcqFrameReadyEnabled never see one flag changed without the other.
                Lock();
                m_bContinousAcqFrameReadyEnabled = false;
                m_bCameraDisconnected = true;
                Unlock();

                // Signal thread to quit a.s.a.p.
                m_evStopContSnapFrameReadyThread.Set();
                // Just to be sure
                AbortContinousAcq();
            }
            else if (nFaultCode == GALDELIO_CAM_ERRORABORT)
            {
                // Error-abort is only traced; no error event is raised for it.
                System.Diagnostics.Trace.TraceInformation("EvreBexChain::OnGrabberErrorCallback: GALDELIO_CAM_ERRORABORT");
            }
            else if (nFaultCode == GALDELIO_CAM_PAUSED)
            {
                // A paused grabber is only traced as well.
                System.Diagnostics.Trace.TraceInformation("EvreBexChain::OnGrabberErrorCallback: GALDELIO_CAM_PAUSED");
            }
            else
            {
                // Unknown codes keep the native description and code. For example, fault code 5
                // with description "X" yields one EL_FATAL error with code 5 and text "X", raised
                // at once through OnImgChainError.
                DeviceError.CError pErr = new DeviceError.CError(new string(pszFaultDescription), 
                    DeviceError.IError.ELevel.EL_FATAL, nFaultCode, "", System.DateTime.Now);
                pErrCont.AddErr(pErr);
                raise_OnImgChainError(pErrCont);        
            }
        }

        #endregion

        /// <summary>
        /// Interface implementations handed out by GetInterface. FreeIFImpls disposes them and
        /// nulls them.
        /// </summary>
        private JallaNex.IAnalogGrabberSettings m_pIFAnalogGrabberSettings;
        private JallaNex.ICamCtrlSettingsDlg m_pIFCamCtrlSettingsDlg;
        private JallaNex.IFileGrabControl m_pIFFileGrabControl;
        private JallaNex.IIntensityControl m_pIFIntensityControl;
        private JallaNex.IFramedropCounting m_pIFFramedropCounting;
        private JallaNex.ITriggeredImgAcq m_pTriggeredAcq;
        private JallaNex.IDirectShowCamInfo m_pDSCamInfo;
        private JallaNex.IImgAcqMILHelper m_pImgAcqMILHelper;
        private JallaNex.IROI m_pROI;
        private JallaNex.IImgCalibration m_pCalib;

        /// <summary>
        /// Native grabber pointer. IsInitialized reports true only when this pointer and
        /// m_poCameraControl are both non-null and m_bInitialized is set.
        /// </summary>
        private unsafe CLPKFGrabberBase* m_poGrabber;
        private unsafe CLPKFCameraControlBase* m_poCameraControl;
        /// <summary>
        /// Obtained in the constructor from m_HWAcc and used by DeInit to release the camera
        /// configuration and close streams.
        /// </summary>
        private unsafe CLPKFCameraConfigManager* m_poCamCfgMgr;
        /// <summary>
        /// Camera INI number. It is -1 from the constructor until Init_Internal runs, and it is the
        /// key into the static m_mapClients count.
        /// </summary>
        private int m_nGALDELIOCameraININo;
        /// <summary>
        /// Native callback objects. DeInit deletes them when they are non-null and resets them to
        /// null.
        /// </summary>
        private unsafe CLPKFCameraCallbacks* m_poCameraControlCBObject;
        private unsafe CLPKFGrabberCallbacks* m_poGrabberCBObject;

        /// <summary>
        /// Cleared by DeInit. Together with the two native pointers it decides IsInitialized.
        /// </summary>
        private bool m_bInitialized;
        private string m_strRoleName;
        /// <summary>
        /// Index under which Init registers this instance in GALDELIOGlobalList. DeInit unregisters
        /// it under the same index.
        /// </summary>
        private int m_nInstanceIndex;

        /// <summary>
        /// Worker threads. Each one is bound once in the constructor to its TF_ handler.
        /// </summary>
        private GALDELIOThread m_oSnapNWaitThread;
        private GALDELIOThread m_oSingleSnapWaitThread;
        private GALDELIOThread m_oContSnapFrameReadyThread;
        /// <summary>
        /// Only stored here, by SetAcqHandlingThreadPriority. It starts as AboveNormal.
        /// </summary>
        private ThreadPriority m_ContSnapFrameReadyThreadPriority;
        /// <summary>
        /// Manual reset: once Set, the event stays signaled until it is reset, so the frame-ready
        /// thread sees the stop request however often it waits.
        /// </summary>
        private EventWaitHandle m_evStopContSnapFrameReadyThread;
        /// <summary>
        /// Auto reset: each Set releases a single wait.
        /// </summary>
        private EventWaitHandle m_evSnapReadyHAL;

        // Static GALDELIO client-lib reference counting
        private static Dictionary<int, int> m_mapClients = new Dictionary<int, int>();

        /// <summary>
        /// Native scanfield callback. It fills the distortion parameters by reference and returns
        /// its success as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool ScanfieldParameterCallback(ref GALDELIODistortionParams oParams);

        protected JallaNex.IImgChain.RequestScanfieldPosition m_pRequestScanfieldPositionDelegate; 
        private ScanfieldParameterCallback m_pScanfieldParameterCallback;
        private GCHandle m_hScanfieldParameter;
        /// <summary>
        /// F-theta and scanfield values. SetFThetaParameter and SetScanfieldParameter write them
        /// without taking the lock.
        /// </summary>
        private bool m_bFThetaCorrection;
        private double m_dMountingAngle;
        private double m_dAdditionalAngle;
        private double m_dCameraDistance;
        private double m_dFThetaDist2Angle;
        private double m_dFThetaScale;
        private double m_dFThetaRef;

        /// <summary>
        /// Value stamped into the nMirrorAndRotate field of every parameter set that passes through
        /// AddParamSet.
        /// </summary>
        private int m_nMirrorAndRotateDefault;

        private bool m_bCameraDisconnected;

        // Parameter set management
        private CCamParamSetMap m_pCamParamSetMap;
        /// <summary>
        /// Key of the active parameter set. It is null from the constructor until a key is
        /// assigned; ActivateParams replaces it with a copy of the activated key.
        /// </summary>
        private string m_strActCamParamsKey;

        // Delegates with custom registration
        protected JallaNex.IAcqSourceControl.LightingDelegate m_pLightingDelegate;
        /// <summary>
        /// The delegates below use custom add/remove accessors, so their registration rules differ:
        /// some combine handlers, one keeps only the first.
        /// </summary>
        protected DeviceDelegates.ValueChangedDelegate<int> m_pAcqModeChangedDelegate;
        protected JallaNex.IImgAcquisition.ContinousAcqFrameReady m_pContinousAcqFrameReadyDelegate;
        protected DeviceDelegates.ValueChangedDelegate<int> m_pContinousAcqFrameReadyMissedFramesDelegate;

        private LPKFHWLayerObjAcc m_HWAcc;

        /// <summary>
        /// Calibration-change handler. It ignores tData and reads m_pCalib directly. When
        /// RotateImage is set, the preprocessing rotation is the negated angle (1.5 becomes -1.5);
        /// otherwise the rotation is reset to 0.
        /// </summary>
        private unsafe void onCalibChanged(ref JallaNex.TCalibData tData, object pAddData)
        {
            if (m_poGrabber != null && m_pCalib != null)
            {
                unsafe
                {
                    // The grabber may have no preprocessing object, in which case the rotation is
                    // left untouched.
                    CLPKFPreProcImage* pPreProc = CLPKFGrabberBase_GetPreProcessing(m_poGrabber);

                    if (pPreProc != null)
                    {
                        if (m_pCalib.RotateImage)
                            CLPKFPreProcImage_SetRotation(pPreProc, -m_pCalib.RotateImageAngle);
                        else
                            CLPKFPreProcImage_SetRotation(pPreProc, 0.0);
                    }
                }
            }
        }

        #region Implementation ...

        // FreeIFImpls: Free all interface implementations
        private void FreeIFImpls()
        {
            // Each interface is disposed only if it implements IDisposable, and is then nulled
            // either way, so a second call finds nothing left to do.
            if (null != m_pIFAnalogGrabberSettings)
            {
                IDisposable pIFAnalogGrabberSettings = m_pIFAnalogGrabberSettings as IDisposable;
                if (pIFAnalogGrabberSettings != null)
                    pIFAnalogGrabberSettings.Dispose();
            }
            m_pIFAnalogGrabberSettings = null;

            if (null != m_pIFCamCtrlSettingsDlg)
            {
                IDisposable pIFCamCtrlSettingsDlg = m_pIFCamCtrlSettingsDlg as IDisposable;
                if (pIFCamCtrlSettingsDlg != null)
                    pIFCamCtrlSettingsDlg.Dispose();
            }
            m_pIFCamCtrlSettingsDlg = null;

            if (null != m_pIFFileGrabControl)
            {
                IDisposable pIFFileGrabControl = m_pIFFileGrabControl as IDisposable;
                if (pIFFileGrabControl != null)
                    pIFFileGrabControl.Dispose();
            }
            m_pIFFileGrabControl = null;

            if (null != m_pIFIntensityControl)
            {
                IDisposable pIFIntensityControl = m_pIFIntensityControl as IDisposable;
                if (pIFIntensityControl != null)
                    pIFIntensityControl.Dispose();
            }
            m_pIFIntensityControl = null;

            if (null != m_pImgAcqMILHelper)
            {
                IDisposable pImgAcqMILHelper = m_pImgAcqMILHelper as IDisposable;
                if (pImgAcqMILHelper != null)
                    pImgAcqMILHelper.Dispose();
            }
            m_pImgAcqMILHelper = null;

            if (null != m_pIFFramedropCounting)
            {
                IDisposable pIFFramedropCounting = m_pIFFramedropCounting as IDisposable;
                if (pIFFramedropCounting != null)
                    pIFFramedropCounting.Dispose();
            }
            m_pIFFramedropCounting = null;

            if (null != m_pTriggeredAcq)
            {
                IDisposable pTriggeredAcq = m_pTriggeredAcq as IDisposable;
                if (pTriggeredAcq != null)
                    pTriggeredAcq.Dispose();
            }
            m_pTriggeredAcq = null;

            if (null != m_pDSCamInfo)
            {
                IDisposable pDSCamInfo = m_pDSCamInfo as IDisposable;
                if (pDSCamInfo != null)
                    pDSCamInfo.Dispose();
            }
            m_pDSCamInfo = null;

            // Obtain reference to ROI interface !!!
            if (null != m_pROI)
            {
                IDisposable pROI = m_pROI as IDisposable;
                if (pROI != null)
                    pROI.Dispose();
            }
            m_pROI = null;

            // Obtain reference to calibration interface !!!
            if (null != m_pCalib)
            {
                // The handler is unhooked before disposal. A new delegate instance removes the
                // earlier one because delegate equality compares target and method.
                m_pCalib.OnCalibrationChanged -= new JallaNex.IImgCalibration.CalibrationChanged(onCalibChanged);
                IDisposable pCalib = m_pCalib as IDisposable;
                if (pCalib != null)
                    pCalib.Dispose();
            }
            m_pCalib = null;
        }

        // CalcSnapTimeout: Calculate the timeout how long to wait for a snap

        #endregion

        private int CalcSnapTimeout()
        {
            // Starting value: 1 fps, used when the frame rate reads as zero or negative.
            double dFPS = 1.0;
            // 10000 is returned unchanged when GetFps reports a nonzero result.
            int nTimeout = 10000;

            if (m_pTriggeredAcq != null && m_pTriggeredAcq.TriggerEnabled) {
                // With triggering enabled the wait has no time limit (-1). StartSnapAsyncThread
                // casts this to uint, so it reaches the thread as 0xFFFFFFFF.
                nTimeout = -1;
            }
            else
            {
                int nRes = GetFps(ref dFPS);
                if (nRes == 0)
                {
                    if (dFPS <= 0)
                        dFPS = 1.0;

                    // Timeout is 10000 divided by the fps and rounded. For example, 25 fps gives
                    // 400, 0.5 fps gives 20000, and a reported 0 fps is forced to 1 and gives
                    // 10000.
                    nTimeout = (int)((double)10000.0 / dFPS + 0.5);
                }
            }

            return nTimeout;
        }

        #region Internal helper ...

        #region error helper ...

        /// <summary>
        /// Builds an error container from an error code. CAMCTRL_NOERR yields an empty container,
        /// so callers can pass the result straight to an event.
        /// </summary>
        private DeviceError.CErrorContainer GenerateErrorCont(int eErr, string strAddInfo)
        {
            DeviceError.CErrorContainer pErrCont = null;
            DeviceError.CError pErr = null;

            pErrCont = new DeviceError.CErrorContainer();

            if (eErr != JallaNex.IImgChainErrors.CAMCTRL_NOERR)
            {
                // Text is the code's description, a space, then strAddInfo. With no extra info the
                // text ends in a trailing space.
                pErr = new CError(String.Format("{0} {1}", JallaNex.IImgChainErrors.get_Description(eErr), strAddInfo),
                    DeviceError.IError.ELevel.EL_FATAL,
                    eErr, "IImgChainControl", System.DateTime.Now);
                pErrCont.AddErr(pErr);
            }
            return pErrCont;
        }

        private DeviceError.CErrorContainer GenerateErrorCont(int eErr)
        {
            // Shortcut for an error with no additional text.
            return GenerateErrorCont(eErr, "");
        }

        #endregion

        #endregion

        #region Members ...

        protected string m_strCameraName;

        protected int m_AcqMode;

        /// <summary>
        /// Cleared by StopContinousAcq_ and by a disconnect callback, under the lock.
        /// </summary>
        private bool m_bContinousAcqFrameReadyEnabled;
        /// <summary>
        /// Mirror flags: each one is true exactly while its delegate is non-null. They are
        /// recomputed in the matching add/remove accessors.
        /// </summary>
        private bool m_bRegisterMissedFramesHandlers;
        private bool m_bContinousAcqFrameReadyHandlers;
        
        private EvreBexChainSync m_lock;            // Synchronisation of multi thread access
        private EvreBexChainEASync m_EALock;        // Another Lock for multiclient EA-Access externally (by public functions - whole life-cycle)
        private bool m_bEALock = false;             // Protect EALock when it should be by external (public functions - but only write/read access are locked!)

        #endregion

        #region ImgChain Control implementation ...

        /// <summary>
        /// Sets up locks, events, threads and callback delegates but does not touch the grabber.
        /// m_poGrabber stays null, so IsInitialized is false until Init runs.
        /// </summary>
        public unsafe EvreBexChain()
        {
            m_nInstanceIndex = -1;                  // Index in global instance list
            m_strActCamParamsKey = null;
            m_strRoleName = "NoRoleDefined";
            m_AcqMode = -1;
            m_bContinousAcqFrameReadyEnabled = false;
            m_bRegisterMissedFramesHandlers = false;
            m_bContinousAcqFrameReadyHandlers = false;
            
            m_lock = new EvreBexChainSync();
            m_EALock = new EvreBexChainEASync();
            m_bEALock = false;

            // Make sure, GALDELIO.dll is in GaldelioClientLibCS scope
            m_HWAcc = new LPKFHWLayerObjAcc();

            // get camera config manager
            IntPtr CamCfg = m_HWAcc.GetCameraConfigManager();
            unsafe
            {
                // The IntPtr from the hardware access object is reinterpreted as the native
                // config-manager pointer.
                m_poCamCfgMgr = (CLPKFCameraConfigManager*)CamCfg.ToPointer();
            }
            
            // Init unmanaged pointers
            m_poGrabber = null;
            m_poCameraControl = null;
            m_nGALDELIOCameraININo = -1;

            // Init interface pointers
            m_pIFAnalogGrabberSettings = null;
            m_pIFCamCtrlSettingsDlg = null;
            m_pIFFileGrabControl = null;
            m_pIFIntensityControl = null;
            m_pImgAcqMILHelper = null;
            m_pIFFramedropCounting = null;
            m_pTriggeredAcq = null;
            m_pDSCamInfo = null;
            m_pROI = null;
            m_pCalib = null;

            m_bInitialized = false;
            m_bCameraDisconnected = false;

            // Init delegates
            m_pLightingDelegate = null;
            m_pRequestScanfieldPositionDelegate = null;
            m_pAcqModeChangedDelegate = null;
            m_pContinousAcqFrameReadyDelegate = null;
            m_pContinousAcqFrameReadyMissedFramesDelegate = null;

            // The callback delegates are created once and held in fields for the object's
            // lifetime, since native code may call them at any time after they are registered.
            m_pCommandCallback = new CommandCallback(OnCommandCallback);

            m_pGrabberErrorCallback = new ErrorCallback(OnGrabberErrorCallback);

            m_pScanfieldParameterCallback = new ScanfieldParameterCallback(OnScanfieldParameterCallback);
            unsafe
            {
                m_poCameraControlCBObject = null;
                m_poGrabberCBObject = null;

            }
            // Starts unsignaled. DeInit, StopContinousAcq_ and the disconnect path Set it to stop
            // the frame-ready thread.
            m_evStopContSnapFrameReadyThread = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_evSnapReadyHAL = new EventWaitHandle(false, EventResetMode.AutoReset);

            m_oSnapNWaitThread = new GALDELIOThread();
            // Each worker thread gets its handler once here. Starting a thread later only supplies
            // timeout and parameter values.
            m_oSnapNWaitThread.OnThreadDelegateObjParam += new GALDELIOThread.ThreadDelegateObjParam(TF_SnapNAndIntegrate);
            m_oSingleSnapWaitThread = new GALDELIOThread();
            m_oSingleSnapWaitThread.OnThreadDelegateObjParam += new GALDELIOThread.ThreadDelegateObjParam(TF_SingleSnapWait);
            m_oContSnapFrameReadyThread = new GALDELIOThread();
            m_oContSnapFrameReadyThread.OnThreadDelegateObjParam += new GALDELIOThread.ThreadDelegateObjParam(TF_ContSnapFrameReady);

            // Default priority for the continuous frame-ready thread. SetAcqHandlingThreadPriority
            // can change it.
            m_ContSnapFrameReadyThreadPriority = ThreadPriority.AboveNormal;

            // Init FTheta parameter
            m_bFThetaCorrection = false;
            m_dMountingAngle = 0;
            m_dAdditionalAngle = 0;
            m_dCameraDistance = 0;
            m_dFThetaDist2Angle = 0;
            m_dFThetaScale = 0;
            m_dFThetaRef = 0;

            m_nMirrorAndRotateDefault = 0;
        }

        #region IDispose implementation ...

		/// <summary>Dispose method</summary>
		public void Dispose()
		{
			// All cleanup happens in Dispose(bool). SuppressFinalize then keeps the runtime from
			// queuing this object for finalization.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>Cleans up resources</summary>
		private void CleanUp()
		{
			// Disposes the locks, then the three worker threads, then the interface
			// implementations. Native pointers, callback handles and the global-list registration
			// are released only by DeInit, not here.
			IDisposable pLock = m_lock;
			if (pLock != null)
				pLock.Dispose();

			IDisposable pEALock = m_EALock as IDisposable;
			if (pEALock != null)
				pEALock.Dispose();

			IDisposable pSnapNWaitThread = m_oSnapNWaitThread;
			if (pSnapNWaitThread != null)
				pSnapNWaitThread.Dispose();

			IDisposable pSingleSnapWaitThread = m_oSingleSnapWaitThread;
			if (pSingleSnapWaitThread != null)
				pSingleSnapWaitThread.Dispose();

			IDisposable pContSnapFrameReadyThread = m_oContSnapFrameReadyThread;
			if (pContSnapFrameReadyThread != null)
				pContSnapFrameReadyThread.Dispose();

			// Free all kind of resources
			FreeIFImpls();
		}

		/// <summary>Disposes all system resources by cleaning up dependend wrapper classes.</summary>
		protected void DisposeResources() 
		{
			// Ensure that we dont hold any memory blocks.
			CleanUp();
		}

		/// <summary>Dispose method.</summary>
		/// <param name="disposing">Whether method is called explicitly or not.</param>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches end in CleanUp, so explicit and non-explicit disposal release the same
			// resources.
			if (disposing)
				DisposeResources();
			else
			{
				// Avoid any memory leaks - so call CleanUp method at any rate.
				CleanUp();
			}
		}
		#endregion
        
        // IMgGrab-Implementation ...

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsInitialized()
        {
            // All three conditions are required. After DeInit clears m_bInitialized this returns
            // false even though m_poGrabber is still set. GetInterface calls this while already
            // holding the lock, so it relies on the lock allowing re-entry from the same thread.
            Lock();
            bool bIsInitialized = (m_bInitialized
                && m_poGrabber != null
                && m_poCameraControl != null);
            Unlock();
            return bIsInitialized;
        }

        public virtual bool CameraDisconnected
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                // Becomes true only when the grabber error callback reports a disconnect.
                bool bCameraDisconnected;
                Lock();
                bCameraDisconnected = m_bCameraDisconnected;
                Unlock();
                return bCameraDisconnected;
            }
        }

        /// <summary>
        /// Returns the calibration scale factors. On CAMCTRL_NOT_INITIALIZED the ref arguments are
        /// left as the caller passed them.
        /// </summary>
        public virtual int GetPixelSize(ref double dPixelSizeX, ref double dPixelSizeY)
        {
            int nRetVal;

            if (m_pCalib == null)
            {
                nRetVal = JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED;
            }
            else
            {
                dPixelSizeX = m_pCalib.CalibrationData.fFactorX;
                dPixelSizeY = m_pCalib.CalibrationData.fFactorY;

                nRetVal = JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            }
            return nRetVal;
        }

        #region IImagingInitPlugin/ IDeviceInitEx implementation ...

        // Init
        public virtual void Init(object parameter)
        {
            // Runs on a thread-pool thread when started through StartInit, so OnInitReady fires on
            // that thread. Every path ends by raising OnInitReady, with an empty container on
            // success.
            CErrorContainer pErrCont = null;
            CErrorContainer pErrContOut = null;
            Infrastructure.GALDELIOImagingPluginInitParamBase pInitData = null;
            GALDELIOGlobalList<JallaNex.IImgChain> oGlobalList = null;
            
            pErrCont = new CErrorContainer();
            pInitData = null;

            try
            {
                // A null parameter casts without error and leaves pInitData null. Only a non-null
                // object of the wrong type reaches the catch block.
                pInitData = (Infrastructure.GALDELIOImagingPluginInitParamBase)parameter;
            }
            catch (InvalidCastException)
            {
                pErrCont.AddErr(new DeviceError.CError(JallaNex.IImagingInitDataReaderErrors.get_Description(JallaNex.IImagingInitDataReaderErrors.INIT_DATA_INVALID),
                    IError.ELevel.EL_FATAL, JallaNex.IImagingInitDataReaderErrors.get_ErrCode(JallaNex.IImagingInitDataReaderErrors.INIT_DATA_INVALID), System.DateTime.Now));
                pErrCont.AddErr(new DeviceError.CError(String.Format("Expected data type: {0} - Found data type {1}", typeof(string).ToString(), parameter.GetType().ToString()),
                    DeviceError.IError.ELevel.EL_INFO, 0, "", System.DateTime.Now));
            }

            if (pInitData == null)
            {
                // The invalid-data error is added only if the cast failure has not already added
                // it, so it is never reported twice.
                if (!pErrCont.IsError())
                    pErrCont.AddErr(new DeviceError.CError(JallaNex.IImagingInitDataReaderErrors.get_Description(JallaNex.IImagingInitDataReaderErrors.INIT_DATA_INVALID),
                        IError.ELevel.EL_FATAL, JallaNex.IImagingInitDataReaderErrors.get_ErrCode(JallaNex.IImagingInitDataReaderErrors.INIT_DATA_INVALID), System.DateTime.Now));
                raise_OnInitReady(pErrCont);
                return;
            }

            // Native set-up runs first, then SetImgChain loads the named chain and its parameter
            // file. Only SetImgChain's result decides success.
            Init_Internal(pInitData.m_nININo);
            pErrContOut = SetImgChain(pInitData.m_Name, pInitData.m_ParamFilePath);
            
            if (pErrContOut.IsError())
            {
                // Failure is reported as IMGGRAB_ERROR_INIT followed by the detailed errors from
                // SetImgChain.
                pErrCont.AddErr(new DeviceError.CError(JallaNex.IImgChainErrors.get_Description(JallaNex.IImgChainErrors.IMGGRAB_ERROR_INIT),
                        IError.ELevel.EL_FATAL, JallaNex.IImgChainErrors.get_ErrCode(JallaNex.IImgChainErrors.IMGGRAB_ERROR_INIT), System.DateTime.Now));
                pErrCont.AddErr(pErrContOut);
            }
            else
            {
                // The chain is registered in the global list only on success, under its current
                // InstanceIndex. DeInit removes it again.
                oGlobalList = GALDELIOGlobalList<JallaNex.IImgChain>.GetObj();
                oGlobalList.Register(InstanceIndex, this);
            }
            
            raise_OnInitReady(pErrCont);
        }

        // GetInterface: The central mechanism to obtain references to internal interface implementations of the plugin object
        public virtual object GetInterface(System.Type pType)
        {
            // !!! IMPORTANT: In the current implementation, there always exists a one-to-one relation
            // between the plugin and its internal interface implementations! This means, the plugin returns references
            // to the same object for each call. So, an internal object always exists as long as the plugin itself exists !!!

            bool bTrue = true;
            // Each known interface type yields null before initialization. The lock is released
            // before every early return.
            object pIFRet = null;
            pIFRet = null;

            Lock();

            if (bTrue == pType.Equals(typeof(JallaNex.IAnalogGrabberSettings)))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pIFAnalogGrabberSettings;
            }
            else
            if (bTrue == pType.Equals(typeof(JallaNex.ICamCtrlSettingsDlg)))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pIFCamCtrlSettingsDlg;
            }
            else
            if (bTrue == pType.Equals(typeof(JallaNex.IFileGrabControl)))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pIFFileGrabControl;
            }
            else
            if (bTrue == pType.Equals(typeof(JallaNex.IIntensityControl)))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pIFIntensityControl;
            }
            else 
            if (bTrue == (pType.Equals(typeof(JallaNex.IImgAcqMILHelper))))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pImgAcqMILHelper;
            }
            else
            if (bTrue == pType.Equals(typeof(JallaNex.IDirectShowCamInfo)))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pDSCamInfo;
            }
            else
            if (true == (pType.Equals(typeof(JallaNex.IFramedropCounting))))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pIFFramedropCounting;
            }
            else		
             if (true == (pType.Equals(typeof(JallaNex.ITriggeredImgAcq))))
             {
                 if (!IsInitialized())
                 {
                     Unlock();
                     return null;
                 }
                 pIFRet = m_pTriggeredAcq;
             }
            else
            if (bTrue == pType.Equals(typeof(JallaNex.IROI)))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                // IROI goes through ROIRef, which takes the lock with a timeout on its own.
                pIFRet = ROIRef;
            }
            else
            if (bTrue == pType.Equals(typeof(JallaNex.IImgCalibration)))
            {
                if (!IsInitialized())
                {
                    Unlock();
                    return null;
                }
                pIFRet = m_pCalib;
            }
            else
            { 
                // Unknown interface types are resolved by the shared GetInterfaceImpl helper
                // against this object.
                pIFRet = new Infrastructure.GetInterfaceImpl().op_FunctionCall(pType, this);
            }

            Unlock();
            return pIFRet;
        }

        // OnInitReady
        public virtual event JallaNex.IImagingInitPlugin.InitReadyDelegate OnInitReady;

        protected virtual void raise_OnInitReady(DeviceError.IErrorContainer value0)
        {
            // The handler list is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            JallaNex.IImagingInitPlugin.InitReadyDelegate pHandler;
            pHandler = OnInitReady;
            if (pHandler != null)
            {
                pHandler(value0);
            }
        }

        // StartInit
        public virtual void StartInit(object parameter)
        {
            // Returns at once. Init runs on a pool thread, and completion is signalled only
            // through OnInitReady.
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(Init), parameter);
        }

        // RoleName
        public virtual string RoleName
        {
            get
            {
                string strPath = null;
                Lock();
                // String.Copy throws ArgumentNullException on null, so both the getter and the
                // setter require non-null strings.
                strPath = String.Copy(m_strRoleName);
                Unlock();
                return strPath;
            }
            set
            {
                Lock();
                m_strRoleName = String.Copy(value);
                Unlock();
            }
        }

        // InstanceIndex
        public virtual int InstanceIndex
        {
            get
            {
                int m_nRet;
                Lock();
                // Read and written under the lock because Init and DeInit use it as the
                // global-list key from other threads.
                m_nRet = m_nInstanceIndex;
                Unlock();
                return m_nRet;
            }
            set
            {
                Lock();
                m_nInstanceIndex = value;
                Unlock();
            }
        }

        // DeInit
        public virtual void DeInit()
        {
            // Teardown order: stop the frame-ready thread and abort the grab, unregister, release
            // the native camera configuration if this is the last client, then free callback
            // objects and handles.
            int neListener;
            object[] oTraceParams = null;
            GALDELIOGlobalList<JallaNex.IImgChain> oGlobalList = null;

            unsafe
            {
                if (m_poGrabber != null)
                {
                    if (m_evStopContSnapFrameReadyThread != null)
                    {
                        // The stop event is signalled before the native abort, so the frame-ready
                        // thread stops delivering frames while the grab is being torn down.
                        m_evStopContSnapFrameReadyThread.Set();
                    }
                    CLPKFGrabberBase_Abort(m_poGrabber, true);
                    
                    oTraceParams = new object[1];
                    oTraceParams[0] = MyImgChainName;
                    Trace.TraceInformation("IMAGE CHAIN {0} DEINIT, ABORTING GRAB THREAD", oTraceParams);
                }
            }

            oGlobalList = GALDELIOGlobalList<JallaNex.IImgChain>.GetObj();
            oGlobalList.UnRegister(InstanceIndex, this);

            unsafe
            {
                // A camera INI number missing from the map counts as 0 clients, so nothing is
                // released for it.
                neListener = 0;

                // Reference conting behaviour of LPKFDLL ...
                if (m_mapClients.ContainsKey(m_nGALDELIOCameraININo))
                    neListener = m_mapClients[m_nGALDELIOCameraININo];

                // Only the last client releases the configuration, and streams are closed only
                // when the release succeeded. With a count of 2 this instance just decrements to
                // 1.
                if (neListener == 1)
                {
                    // Release configuration manager and
                    // close all streams
                    if (CLPKFCameraConfigManager_ReleaseCameraConfig(m_poCamCfgMgr, m_nGALDELIOCameraININo))
                        CLPKFCameraConfigManager_CloseAllStreams(m_poCamCfgMgr, m_nGALDELIOCameraININo);
                }

                // Remove from list
                if (m_mapClients.ContainsKey(m_nGALDELIOCameraININo))
                {
                    // The entry is decremented but never removed, so the map keeps a key for each
                    // camera number ever used.
                    neListener--;
                    m_mapClients[m_nGALDELIOCameraININo] = neListener;
                }

                // From here on IsInitialized reports false, which blocks later snap and
                // acquisition calls.
                m_bInitialized = false;

                if (m_poCameraControlCBObject != null)
                    delete((void*)m_poCameraControlCBObject);
                m_poCameraControlCBObject = null;

                if (m_poGrabberCBObject != null)
                    delete((void*)m_poGrabberCBObject);
                m_poGrabberCBObject = null;

                // A GCHandle that was never allocated converts to IntPtr.Zero, so Free runs only
                // on handles that actually exist.
                if (GCHandle.ToIntPtr(m_hCommandCallbackHandle) != IntPtr.Zero)
                    m_hCommandCallbackHandle.Free();

                if (GCHandle.ToIntPtr(m_hGrabberErrorCallbackHandle) != IntPtr.Zero)
                    m_hGrabberErrorCallbackHandle.Free();
            }
        }

        #endregion

        #region IImagingInitPluginExt implementation ...

        // OnReadyForEventRegistration
        public virtual event JallaNex.IImagingInitPluginExt.ReadyForEventRegistration OnReadyForEventRegistration;

        protected virtual void raise_OnReadyForEventRegistration()
        {
            // Same copy-then-invoke pattern as the other raise_ methods.
            JallaNex.IImagingInitPluginExt.ReadyForEventRegistration pHandler;
            pHandler = OnReadyForEventRegistration;
            if (pHandler != null)
            {
                pHandler();
            }
        }

        #endregion

        #endregion

        #region IAccsssControl ...
        // LockAccess: 

        public virtual void LockAccess()
        {
            // The flag is set under the internal lock, but the blocking EALock call comes after
            // Unlock, so a caller waiting for external access never holds the internal lock.
            // AccessLocked can read true while this caller is still waiting.
            Lock();
            m_bEALock = true;
            Unlock();
            m_EALock.EALock();
        }

        public virtual void ReleaseAccess()
        {
            // Mirror of LockAccess: the external lock is released first, then the flag is cleared
            // under the internal lock.
            m_EALock.EAUnlock();
            Lock();
            m_bEALock = false;
            Unlock();
        }

        // AccessLocked
        public virtual bool AccessLocked
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool pLockedAccess;
                Lock();
                pLockedAccess = m_bEALock;
                Unlock();
                return pLockedAccess;
            }
        }
        #endregion

        #region JallaNex.IImgInterface implementation ...

        public virtual unsafe ushort ImgChainCount
        {
            get
            {
                ushort nRes;
                // Asks the native container manager for this camera's control container. A null
                // container raises CAMCTRL_ERROR_ACCESS and reports 0 chains.
                CLPKFCameraControlContainer* pCmdContainer = CLPKFCameraControlContainerManager_GetCameraControlContainer(GetCameraControlContainerManager(), m_nGALDELIOCameraININo);
                if (pCmdContainer == null)
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_ERROR_ACCESS));
                    return 0;
                }
                int nNoOfChains = CLPKFCameraControlContainer_GetNoOfMias(pCmdContainer);
                 // The native int count is narrowed to ushort.
                 nRes = (ushort)nNoOfChains;
                return nRes;
            }
        }

        public virtual string[] ImgChainNames
        {
            get
            {
                int i;
                string[] strNames = null;
                // The count is read once. If the container is unavailable the count is 0, so the
                // result is an empty array and an error event has already fired.
                int nNoOfChains = ImgChainCount;
                strNames = new string[nNoOfChains];

                for (i = 0; i < nNoOfChains; ++i)
                {
                    // Names are fetched one by one by index, in the same order as the native
                    // count.
                    strNames[i] = get_ImgChainName((ushort)i);
                }
                return strNames;
            }
        }

        public virtual bool Initialized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return IsInitialized(); }
        }

        public virtual JallaNex.ITriggeredImgAcq TrigAcq 
        { 
            get
            {
                // Returns the same object on every call; it is null before initialization and
                // after FreeIFImpls.
                JallaNex.ITriggeredImgAcq pTrigAcq = null;
                Lock();
                pTrigAcq = m_pTriggeredAcq;
                Unlock();
                return pTrigAcq;
            }
        }

        #endregion

        #region JallaNex.IImgChainControl implementation ...

        // OnImgChainError
        public virtual event DeviceDelegates.Error OnImgChainError;

        protected virtual void raise_OnImgChainError(DeviceError.IErrorContainer value0)
        {
            // Used by every error path in this class. With no subscriber, errors are dropped
            // silently.
            DeviceDelegates.Error pHandler;
            pHandler = OnImgChainError;
            if (pHandler != null)
            {
                pHandler(value0);
            }
        }

        #endregion

        #region JallaNex.IImgChainControl implementation ...

        // SetAcqHandlingThreadPriority: Change the priority of the acquisition handling thread
        public virtual void SetAcqHandlingThreadPriority([In] ThreadPriority priority)
        {
            // Only stores the value; nothing here changes the priority of a thread that is already
            // running.
            Lock();
            m_ContSnapFrameReadyThreadPriority = priority;
            Unlock();
        }

        public virtual void SetScanfieldParameter(double dMountingAngle, double dCornerAngle, double dCameraDistance)
        {
            // Stored without the lock. Concurrent readers may see a mix of old and new values.
            m_dMountingAngle = dMountingAngle;
            m_dAdditionalAngle = dCornerAngle;
            m_dCameraDistance = dCameraDistance;
        }

        public virtual void SetFThetaParameter([In] [MarshalAs(UnmanagedType.U1)] bool bFThetaCorrection, double dDist2Angle, double dFThetaScale, double dCameraRef)
        {
            m_bFThetaCorrection = bFThetaCorrection;
            m_dFThetaDist2Angle = dDist2Angle;
            m_dFThetaScale = dFThetaScale;
            m_dFThetaRef = dCameraRef;
        }

        public virtual event JallaNex.IImgChain.RequestScanfieldPosition OnRequestScanfieldPosition
        {
            add
            {
                // Only the first handler is accepted; further adds are ignored while one is
                // registered. Adding also shows the approach-IO control, which requires
                // m_pIFCamCtrlSettingsDlg to be non-null, that is, an initialized chain.
                if (m_pRequestScanfieldPositionDelegate == null)
                {
                    m_pRequestScanfieldPositionDelegate = value;
                    m_pIFCamCtrlSettingsDlg.SetControlVisible(JallaNex.ECamControl.CC_APPROACH_IO, true);
                }
            }
            remove
            {
                // When the last handler is removed, the approach-IO control is hidden again.
                m_pRequestScanfieldPositionDelegate -= value;
                if (m_pRequestScanfieldPositionDelegate == null)
                {
                    m_pIFCamCtrlSettingsDlg.SetControlVisible(JallaNex.ECamControl.CC_APPROACH_IO, false);
                }
            }
        }

        public virtual void raise_OnRequestScanfieldPosition(out bool bSuccess, out double dX, out double dY, out double dZ, out double dRotatingHeight)
        {
            // With no handler the outputs stay false and zero, so callers can always read them.
            bSuccess = false;
            dX = 0;
            dY = 0;
            dZ = 0;
            dRotatingHeight = 0;
            if (m_pRequestScanfieldPositionDelegate != null)
                m_pRequestScanfieldPositionDelegate(out bSuccess, out dX, out dY, out dZ, out dRotatingHeight);
        }

        public virtual bool RequestScanfieldPositionHandlerRegistered
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_pRequestScanfieldPositionDelegate != null; }
        }

        // SendError: 
        // This function is NOT part of the IImgChainContol interface 

        public void SendError(DeviceError.IErrorContainer pErrorCont)
        {
            raise_OnImgChainError(pErrorCont);
        }

        #endregion

        #region JallaNex.IPIFImg ...
        #endregion

        #region JallaNex.IIFParams implementation ...

        #region helper function ...

        // AppplyCamSettings

        private int ApplyCamSettings()
        {
            // Applies the active parameter set to the camera. Each Get call works as a support
            // probe: its value goes into the scratch setParams and is dropped, and only when it
            // returns 0 is the matching value from actParams written.
            JallaNex.TImgChainParams actParams = new JallaNex.TImgChainParams();
            JallaNex.TImgChainParams setParams = new JallaNex.TImgChainParams();

            bool pbIsSupported = false;
            bool pbIsSupportedOffset = false;

            int nRet = JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            string strTraceText = null;

            GetActCamParams(ref actParams);

            // Frame rate
            if (GetFps(ref setParams.fFrameRate) == 0)
            {
                SetFps(actParams.fFrameRate);
            }

            // Acquisition mode
            if (GetAcqMode(ref setParams.nAcqMode) == 0)
            {
                SetAcqMode(actParams.nAcqMode);
            }

            // Digital Gain
            if (GetDigitalGain(ref setParams.nDigitalGain) == 0)
            {
                SetDigitalGain(actParams.nDigitalGain);
            }

            // Aperture
            if (GetAperture(ref setParams.fAperture) == 0)
            {
                SetAperture(actParams.fAperture);
            }

            // Lightning
            raise_SetLightingRequest(actParams.fLighting);

            // MirrorAndRotate
            MirrorAndRotate = actParams.nMirrorAndRotate < 0 ? 0 : actParams.nMirrorAndRotate;

            // A/D gain and offset are written only where the analog settings report support for
            // them.
            if (m_pIFAnalogGrabberSettings != null)
            {
                if (m_pIFAnalogGrabberSettings.ADGainSupported == true)
                    m_pIFAnalogGrabberSettings.ADGain = actParams.nGainMaster;

                if (m_pIFAnalogGrabberSettings.ADOffsetSupported == true)
                    m_pIFAnalogGrabberSettings.ADOffset = actParams.nBrightness;
            }

            // Threshold
            if (GetContrast(ref setParams.nContrast) == 0)
            {
                SetContrast(actParams.nContrast);
            }

            // Exposure
            if (GetExposure(ref setParams.nExposure, ref pbIsSupported) == 0)
            {
                SetExposure(actParams.nExposure, false);
            }

            // WhiteBalance
            if (GetWhiteBalance(ref setParams.nWhiteBalance, ref pbIsSupported) == 0)
            {
                SetWhiteBalance(actParams.nWhiteBalance, false);
            }

            // Sharpness
            if (GetSharpness(ref setParams.nSharpness) == 0)
            {
                SetSharpness(actParams.nSharpness);
            }

            // GammaCorr
            if (GetGammaCorr(ref setParams.nGammaCorr) == 0)
            {
                SetGammaCorr(actParams.nGammaCorr);
            }

            // BlCompOffset and nBlCompEnable
            if (GetBacklightCompOffset(ref setParams.nBlCompOffset, ref pbIsSupportedOffset, ref pbIsSupported) == 0)
            {
                // Any nonzero nBlCompEnable turns backlight compensation on.
                SetBacklightCompOffset(actParams.nBlCompOffset, false, actParams.nBlCompEnable != 0 ? true : false);
            }

            JallaNex.IPRGB rgbGain = new JallaNex.IPRGB();
            JallaNex.IPRGB iProfOldRGBGain = new JallaNex.IPRGB();
            // In this class GetGainRGB always returns CAMCTRL_NOT_SUPPORTED, so this block runs
            // only when a derived class overrides it.
            if (GetGainRGB(ref iProfOldRGBGain) == 0)
            {
                rgbGain.red = actParams.nGainRed;
                rgbGain.green = actParams.nGainGreen;
                rgbGain.blue = actParams.nGainBlue;

                SetGainRGB(rgbGain);
            }

            // actParams is written back to the active set. Its values were read before the
            // lighting write and are unchanged since.
            SetActCamParams(ref actParams);
            
            object[] arrObjs = {
                actParams.nExposure,
	            actParams.nGainMaster,
	            actParams.nBrightness,
	            actParams.nContrast,
		        actParams.nGammaCorr,
		        actParams.nBlCompEnable,
		        actParams.nBlCompOffset,
                actParams.fFrameRate,
                actParams.nDigitalGain,
                actParams.nGainRed,
                actParams.nGainGreen,
                actParams.nGainBlue,
                actParams.nSharpness,
                actParams.nWhiteBalance};

            // The trace lists the fourteen values in the same order as arrObjs; the placeholders
            // must stay aligned with the array.
            strTraceText = string.Format("Exposure: {0}, GainMaster: {1}, Brightness: {2}, Contrast: {3}, GammaCorr: {4}, BlCompEnable: {5}, BlCompOffset: {6}, FrameRate: {7}, DigitalGain: {8}, GainRed: {9}, GainGreen: {10}, GainBlue: {11}, Sharpness: {12}, WhiteBalance: {13}", arrObjs);

            System.Diagnostics.Trace.TraceInformation(strTraceText);

            // Always CAMCTRL_NOERR; failures of individual Set calls are not reported.
            return nRet;
        }

        // GetRelevantCamSettingsFromHardware

        private void GetRelevantCamSettingsFromHardware(JallaNex.CImgChainParams cip)
        {
            JallaNex.IPRGB gainRGB = new JallaNex.IPRGB();
            int nBlCompEnable;

            // Without analog grabber settings nothing is read and cip is left unchanged.
            if (m_pIFAnalogGrabberSettings == null)
            {
                return;
            }

            Infrastructure.ILPKFParamSet<JallaNex.TImgChainParams> oParams = cip;
            // ParamSet is fetched into a local, filled from the camera, and assigned back in one
            // step at the end.
            JallaNex.TImgChainParams oParamSet = oParams.ParamSet;
            
            GetAcqMode(ref oParamSet.nAcqMode);
            GetFps(ref oParamSet.fFrameRate);
            GetAperture(ref oParamSet.fAperture);
            GetDigitalGain(ref oParamSet.nDigitalGain);

            oParamSet.nGainMaster = m_pIFAnalogGrabberSettings.ADGain;
            oParamSet.nBrightness = m_pIFAnalogGrabberSettings.ADOffset;
            
            GetContrast(ref oParamSet.nContrast);

            bool bIsSupportedBlCompOffset = false;
     		bool bbIsSupportedBlCompEnable	= false;

            GetBacklightCompOffset(ref oParamSet.nBlCompOffset, ref bIsSupportedBlCompOffset, ref bbIsSupportedBlCompEnable);
            // The third flag returned by GetBacklightCompOffset is stored as nBlCompEnable, 1 or
            // 0.
            nBlCompEnable = (bbIsSupportedBlCompEnable == true ? 1 : 0);
            oParamSet.nBlCompEnable = nBlCompEnable;
            // bIsSupportedBlCompOffset is reused here as a scratch support flag for exposure and
            // white balance, so its earlier value is overwritten.
            GetExposure(ref oParamSet.nExposure, ref bIsSupportedBlCompOffset);
            GetWhiteBalance(ref oParamSet.nWhiteBalance, ref bIsSupportedBlCompOffset);
            GetSharpness(ref oParamSet.nSharpness);
            GetGammaCorr(ref oParamSet.nGammaCorr);

            // Zeroed first, so a camera without RGB gain support stores 0 for all three channels.
            gainRGB.red = 0; gainRGB.green = 0; gainRGB.blue = 0;
            GetGainRGB(ref gainRGB);
            oParamSet.nGainRed = gainRGB.red;
            oParamSet.nGainGreen = gainRGB.green;
            oParamSet.nGainBlue = gainRGB.blue;
            oParams.ParamSet = oParamSet;
        }


        #endregion

        #region Active parameter set mangement ...

        // SaveActCamParamSet: Save the actual parameter set
        private void SaveActCamParamSet()
        {
            // SaveParams takes the lock itself, so this relies on the lock allowing re-entry from
            // the same thread.
            Lock();
            SaveParams(m_strActCamParamsKey);
            Unlock();
        }



        // SetActCamParams
        private void SetActCamParams(ref JallaNex.TImgChainParams camparams)
        {
            Lock();
            // The map stores a set under the active key; with a null key the outcome depends on
            // the map.
            m_pCamParamSetMap.SetParamSet(m_strActCamParamsKey, camparams);
            Unlock();
        }

        // GetActCamParams: Read the values of the active parameter set from 
        // the internal datastructures
        private void GetActCamParams(ref JallaNex.TImgChainParams camparams)
        {
            CCamParamSet pParamSet = null;

            Lock();
            // When no set exists for the active key, camparams is left exactly as the caller
            // passed it.
            pParamSet = m_pCamParamSetMap.Get(m_strActCamParamsKey);
            if (pParamSet != null)
            {
                pParamSet.GetParamSet(ref camparams);
            }
            Unlock();
        }

        #endregion

        // EvActiveParamSetChanged
        public virtual event DeviceDelegates.ValueChangedDelegate<string> EvActiveParamSetChanged;

        protected virtual void raise_EvActiveParamSetChanged(string value0)
        {
            // Raised by ActivateParams when the active key changes, with the new key as the value.
            DeviceDelegates.ValueChangedDelegate<string> pHandler;
            pHandler = EvActiveParamSetChanged;
            if (pHandler != null)
            {
                pHandler(value0);
            }
        } 

        // NumParamSets: Return the overall number of config/parameter sets
        public virtual int NumParamSets
        {
            get
            {
                int numParamSets;
                Lock();
                numParamSets = m_pCamParamSetMap.GetNumParamSets();
                Unlock();
                return numParamSets;
            }
        }

        public virtual void set_ParamClass([In] string strKey, [In] JallaNex.CImgChainParams pParamClass)
        {
            Lock();
            // Stores the ParamSet of the given class under strKey.
            bool bRes = m_pCamParamSetMap.SetParamSet(strKey, ((Infrastructure.ILPKFParamSet<JallaNex.TImgChainParams>)pParamClass).ParamSet);
            Unlock();
        }

        // Key
        public virtual string get_Key(int nIdx)
        {
            string m_strRet = null;

            Lock();
            // Maps an index in the range 0 to NumParamSets - 1 to its key name.
            m_strRet = m_pCamParamSetMap.GetKeyName(nIdx);
            Unlock();

            return m_strRet;
        }

        // ActKey: Returns the m_strActCamParamKey
        public virtual string ActKey
        {
            get
            {
                string strKey = null;
                Lock();
                // String.Copy throws while the active key is still null, that is, before a key has
                // been activated.
                strKey = String.Copy(m_strActCamParamsKey);
                Unlock();
                return strKey;
            }
        }
        // ParamFilePath: Returns the file path for the parameter file
        public virtual string ParamFilePath
        {
            get
            {
                string strPath = null;
                Lock();
                strPath = m_pCamParamSetMap.GetParamFilePath();
                Unlock();
                return strPath;
            }
            set
            {
                Lock();
                m_pCamParamSetMap.SetParamFilePath(value);
                Unlock();
            }
        }

        // ParamFileName: Returns the file name of the parameter file
        public virtual string ParamFileName
        {
            get
            {
                string strPath = null;
                Lock();
                strPath = m_pCamParamSetMap.GetParamFileName();
                Unlock();
                return strPath;
            }
        }

        public virtual int AddDefaultParamSet(string strKey)
        {
            JallaNex.CImgChainParams pImgChainParams = null;
            pImgChainParams = new JallaNex.CImgChainParams();

            GetRelevantCamSettingsFromHardware(pImgChainParams);
            Infrastructure.ILPKFParamSet<JallaNex.TImgChainParams> oParams = pImgChainParams;
            JallaNex.TImgChainParams oParamSet = oParams.ParamSet;
            // Right and bottom ROI edges are inclusive, so a 640x480 grab gives 639 and 479. Sizes
            // of 1 or less would give 0 or below and are forced to 1.
            oParamSet.nROI_r = GrabSizeX-1 > 0 ? GrabSizeX-1 : 1;
            oParamSet.nROI_b = GrabSizeY-1 > 0 ? GrabSizeY-1 : 1;
            oParams.ParamSet = oParamSet;

            // AddParamSet then replaces the set's mirror and rotate value with the current
            // default.
            return AddParamSet(strKey, pImgChainParams);
        }

        public virtual int AddParamSet(string strKey, JallaNex.CImgChainParams pParamClass)
        {
            Infrastructure.ILPKFParamSet<JallaNex.TImgChainParams> oParams = pParamClass;
            JallaNex.TImgChainParams oParamSet = oParams.ParamSet;
            // Every added set gets m_nMirrorAndRotateDefault, whatever value the caller supplied.
            oParamSet.nMirrorAndRotate = m_nMirrorAndRotateDefault;
            oParams.ParamSet = oParamSet;
            // A refusal by the map is reported as CAMCTRL_ERROR_ACCESS.
            if (m_pCamParamSetMap.MakeAndAddParamSet(strKey, oParams.ParamSet, false))
                return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            else
                return JallaNex.IImgChainErrors.CAMCTRL_ERROR_ACCESS;
        }

        // ActivateParams
        public virtual int ActivateParams(string strKey)
        {
            CCamParamSet pParam = null;
            // The lookup runs before the lock is taken; an unknown key returns
            // CAMCTRL_INVALID_PARAMETER and changes nothing.
            pParam = m_pCamParamSetMap.Get(strKey);

            if (pParam != null)
            {
                int nCompare = -1;
                Lock();
                // nCompare stays -1 when either key is empty, so the change event fires. With no
                // active key yet (null), String.Compare ranks the new key above null and the event
                // also fires. Re-activating the same non-empty key gives 0 and no event, but the
                // settings are still re-applied.
                if (m_strActCamParamsKey != String.Empty && strKey != String.Empty)
                    nCompare = String.Compare(strKey, m_strActCamParamsKey);

                m_strActCamParamsKey = String.Copy(strKey);
                Unlock();

                // Set settings to camera ...
                ApplyCamSettings();

                JallaNex.TImgChainParams oSetParams = new JallaNex.TImgChainParams();
                pParam.GetParamSet(ref oSetParams);
                // Inclusive edges become sizes: l=0, r=639 gives width 640.
                SetROI(oSetParams.nROI_l, oSetParams.nROI_t, oSetParams.nROI_r - oSetParams.nROI_l + 1, oSetParams.nROI_b - oSetParams.nROI_t + 1);
                // m_pCalib must already exist, which Init provides.
                m_pCalib.SetCalibrationData(oSetParams.calibData);

                if (nCompare != 0)
                {
                    // A parameter set was changed, the event is thrown
                    raise_EvActiveParamSetChanged(strKey);
                }

                return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            }
            else
            {
                return JallaNex.IImgChainErrors.CAMCTRL_INVALID_PARAMETER;
            }
        }

        // RemoveParams: Remove a parameter set
        public virtual int RemoveParams(string strKey)
        {
            Lock();
            // False from the map, for example for an unknown key, becomes
            // CAMCTRL_INVALID_PARAMETER.
            bool bRes = m_pCamParamSetMap.Remove(strKey);
            Unlock();

            if (bRes == true)
                return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            else
                return JallaNex.IImgChainErrors.CAMCTRL_INVALID_PARAMETER;
        }

        public virtual void RemoveAllParams()
        {
            Lock();
            m_pCamParamSetMap.RemoveAll();
            Unlock();
        }

        // LoadParams
        public virtual int LoadParams(string strKey)
        {
            JallaNex.CImgChainParams paramset = new JallaNex.CImgChainParams();

            Lock();
            // Only the success flag of Load is used for the return code.
            bool bRes = m_pCamParamSetMap.Load(strKey, ((Infrastructure.ILPKFParamSet<JallaNex.TImgChainParams>)paramset).ParamSet);
            Unlock();
            if (bRes == true)
                return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            else
                return JallaNex.IImgChainErrors.CAMCTRL_INVALID_PARAMETER;
        }

        // SaveParams
        public virtual int SaveParams(string strKey)
        {
            // The active set first takes the camera's current settings, which the camera control
            // dialog sets on the camera (its A/D settings store themselves in the set).
            if (strKey == m_strActCamParamsKey)
            {
                // The == test compares string contents. This refresh runs only for the active key,
                // so inactive sets are saved exactly as stored.
                JallaNex.CImgChainParams pActParams = get_ParamClass(strKey);
                GetRelevantCamSettingsFromHardware(pActParams);
                set_ParamClass(strKey, pActParams);
            }

            Lock();
            bool bRes = m_pCamParamSetMap.Save(strKey);
            Unlock();

            if (bRes == true)
                return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            else
                return JallaNex.IImgChainErrors.CAMCTRL_INVALID_PARAMETER;
        }

        public virtual int SaveAllParams()
        {
            Lock();
            // Unlike the single-set calls, a failure here is reported as CAMCTRL_UNKNOWN_ERROR.
            bool bRes = m_pCamParamSetMap.SaveAll();
            Unlock();

            if (bRes == true)
                return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
            else
                return JallaNex.IImgChainErrors.CAMCTRL_UNKNOWN_ERROR;
        }

        #endregion

        #region IAnalogGrabberSettings interface ..

        public virtual bool CameraInitialized
        {
            // Same answer as GrabberInitialized, which asks the native grabber directly.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return GrabberInitialized; }
        }

        public virtual int GetGainRGB(ref JallaNex.IPRGB nVal)
        {
            // RGB gain is not supported here: nVal is left untouched and the code says so.
            int nRes = JallaNex.IImgChainErrors.CAMCTRL_NOT_SUPPORTED;
            return nRes;
        }

        public virtual int SetGainRGB(JallaNex.IPRGB nVal)
        {
            int nRes = JallaNex.IImgChainErrors.CAMCTRL_NOT_SUPPORTED;
            return nRes;
        }

        public virtual event DeviceDelegates.ValueChangedDelegate<JallaNex.TImgChainParams> EvSettingsChanged;

        protected virtual void raise_EvSettingsChanged(JallaNex.TImgChainParams value0)
        {
            DeviceDelegates.ValueChangedDelegate<JallaNex.TImgChainParams> pHandler;
            pHandler = EvSettingsChanged;
            if (pHandler != null)
            {
                pHandler(value0);
            }
        }
        #endregion


        #region JallaNex.IImgAcquisition implementation ...

        #region JallaNex.IAcqSourceControl  ...

        // OnAcqModeChanged
        public virtual event DeviceDelegates.ValueChangedDelegate<int> OnAcqModeChanged
        {
            add
            {
                Lock();
                // Handlers are combined, so every subscriber is called. The lock makes concurrent
                // add and remove safe against each other.
                m_pAcqModeChangedDelegate = Delegate.Combine(m_pAcqModeChangedDelegate, value) as DeviceDelegates.ValueChangedDelegate<int>;
                Unlock();
            }
            remove
            {
                Lock();
                m_pAcqModeChangedDelegate = Delegate.Remove(m_pAcqModeChangedDelegate, value) as DeviceDelegates.ValueChangedDelegate<int>;
                Unlock();
            }
        }

        public virtual void raise_OnAcqModeChanged(int nMode)
        {
            // Invokes all combined handlers in subscription order.
            if (m_pAcqModeChangedDelegate != null)
                m_pAcqModeChangedDelegate(nMode);
        }

        public virtual event JallaNex.IAcqSourceControl.LightingDelegate SetLightingRequest
        {
            add
            {
                Lock();
                // Only one lighting handler is kept; later adds are ignored until it is removed.
                if (m_pLightingDelegate == null)
                {
                    m_pLightingDelegate = value;
                }
                Unlock();
            }
            remove
            {
                Lock();
                m_pLightingDelegate = (JallaNex.IAcqSourceControl.LightingDelegate)(Delegate.Remove(m_pLightingDelegate, value));
                Unlock();
            }
        }

        // raise_SetLightingRequest

        public virtual int raise_SetLightingRequest(double fLighting)
        {
            JallaNex.CImgChainParams iClass = null;
            string strActParamKey = null;
            // CAMCTRL_NOT_INITIALIZED is returned when no lighting handler is registered.
            int nRetVal = JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED;

            iClass = null;

            // The lock is held across ActKey, get_ParamClass, set_ParamClass and the handler call,
            // each of which may take the same lock again. This relies on re-entry, and a handler
            // that blocks holds the lock the whole time.
            Lock();
            // Get current active key ...
            strActParamKey = ActKey;
            // Obtain the structure ...
            iClass = get_ParamClass(strActParamKey);
            // Store the lightning value in the structure
            JallaNex.TImgChainParams oParamSet = iClass.ParamSet;
            // The value is stored in the active set before the handler runs. For example, 0.7
            // becomes the set's fLighting even if the handler then fails.
            oParamSet.fLighting = fLighting;
            iClass.ParamSet = oParamSet;
            // Write back to configuration ...
            set_ParamClass(strActParamKey, iClass);

            if (m_pLightingDelegate != null)
                nRetVal = m_pLightingDelegate(fLighting);
            Unlock();
            return nRetVal;
        }

        public virtual bool LightingRequestHandlerRegistered
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                bool bRetVal;
                Lock();
                bRetVal = (m_pLightingDelegate != null);
                Unlock();
                return bRetVal;
            }
        }

        #endregion

        #region JallaNex.IImgCropped  implementation ...

        public virtual JallaNex.IROI ROIRef 
        {
            get
            {
                object[] oInput = { Thread.CurrentThread.ManagedThreadId };
                JallaNex.IROI ROIRef = null;

                // Gives up on the lock after the timeout of 10 and still returns m_pROI unlocked,
                // tracing the thread id, so this getter never blocks for long.
                bool bLockAcquired = LockTimed(10);
                ROIRef = m_pROI;
                if (bLockAcquired)
                    Unlock();
                else
                    Trace.TraceInformation("EvreBexChain::ROIRef::get: Failed to acquire lock (ThreadId: {0})", oInput);
              
                return ROIRef;
            }
        }

        #endregion

        #region JallaNex.IImgCalibration implementation ...

        public virtual JallaNex.IImgCalibration Calibration
        {
            get {
                JallaNex.IImgCalibration pCalibRef = null;
                // Returns the shared calibration object; callers work on it directly, not on a
                // copy.
                Lock();
                pCalibRef = m_pCalib;
                Unlock();
                return pCalibRef;
            }
        }

        #endregion

        #region JallaNex.IImgGrabFullData ...
        #region Grab Infrastructure ...

        public virtual unsafe int NumChannels
        {
            get
            {
                int rVal;
                if (!IsInitialized())
                {
                    // Before initialization this raises CAMCTRL_NOT_INITIALIZED and returns -1 as
                    // the channel count.
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED));
                    return -1;
                }
                rVal = CLPKFGrabberBase_GetMyNumChannels(m_poGrabber);
                return rVal;
            }
        }

        public virtual unsafe int ActiveChannel
        {
            get
            {
                int rVal;
                if (!IsInitialized())
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED));
                    return -1;
                }

                // Also -1 with an error event when the chain is not initialized.
                rVal = CLPKFGrabberBase_GetActiveChannel(m_poGrabber);
                return rVal;
            }
        }

        public virtual unsafe bool GrabberInitialized
        {
            // Asks the native grabber for its own state; a null grabber counts as not initialized.
            [return: MarshalAs(UnmanagedType.U1)] get { Lock(); bool bIsInitialized = false; if (null != m_poGrabber) bIsInitialized = CLPKFGrabberBase_IsInitialized(m_poGrabber); Unlock(); return bIsInitialized; }
        }

        public virtual unsafe int MirrorAndRotate
        {
            get
            {
                int nRes;
                CLPKFPreProcImage* pImg;

                if (!IsInitialized())
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED));
                    return -1;
                }
                else
                {
                    // Returns -1 both when the chain is uninitialized and when there is no
                    // preprocessing object; only the second case raises CAMCTRL_ERROR_ACCESS.
                    nRes = -1;
                    pImg = CLPKFGrabberBase_GetPreProcessing(m_poGrabber);
                    if (pImg != null)
                        nRes = CLPKFPreProcImage_GetMirrorAndRotate(pImg);
                }
                if (pImg == null)
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_ERROR_ACCESS));
                return nRes;
            }
            set
            {
                CLPKFPreProcImage* pImg;
                if (!IsInitialized())
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED));
                    return;
                }
                pImg = CLPKFGrabberBase_GetPreProcessing(m_poGrabber);
                if (pImg == null)
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_ERROR_ACCESS));
                    return;
                }
                // The change event fires only after the native value has been set.
                CLPKFPreProcImage_SetMirrorAndRotate(pImg, value);
                raise_EvMirrorAndRotateChanged(value);
            }
        }

        public virtual event DeviceDelegates.ValueChangedDelegate<int> EvMirrorAndRotateChanged;

        protected virtual void raise_EvMirrorAndRotateChanged(Int32 value0)
        {
            DeviceDelegates.ValueChangedDelegate<Int32> pHandler;
            pHandler = EvMirrorAndRotateChanged;
            if (pHandler != null)
            {
                pHandler(value0);
            }
        }

        public virtual int MirrorAndRotateDefault
        {
            get
            {
                int nVal;
                Lock();
                // Only read when a set is added through AddParamSet; changing it does not touch
                // existing sets.
                nVal = m_nMirrorAndRotateDefault;
                Unlock();
                return nVal;
            }

            set
            {
                Lock();                
                m_nMirrorAndRotateDefault = value;
                Unlock();
            }
        }
        #endregion


        #region Snap ..

        public virtual bool IsSnapODSupported
        {
            // Snap on demand is never supported here, so every on-demand snap request below is
            // rejected.
            [return: MarshalAs(UnmanagedType.U1)] get { bool bIsSnapODSupported = false; return bIsSnapODSupported; }
        }

        public virtual unsafe System.IntPtr Snap([In] [MarshalAs(UnmanagedType.U1)] bool bSnapOnDemand)
        {
            // Already installed or not initialized ...
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                return new IntPtr(0);
            }

            // Continous running ...
            if (ContinousAcqRuns && !ContinousAcqSuspended)
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP));
                return new IntPtr(0);
            }

            if (bSnapOnDemand && !IsSnapODSupported)
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED));
                return new IntPtr(0);
            }

            // Is our channel active or not
            SetMyChannelIfNotActive();

            // Blocks for up to the CalcSnapTimeout time; with triggering enabled there is no time
            // limit.
            IntPtr pRetVal = new IntPtr(CLPKFGrabberBase_GetSingleBitmap(m_poGrabber, false, CalcSnapTimeout()));
            return pRetVal;
        }

        public virtual unsafe int SnapAsync([In] [MarshalAs(UnmanagedType.U1)] bool bSnapOnDemand)
        {
            int nRetVal;
            // Already installed or not initialized ...
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                return JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED;
            }

            // Continous running ...
            if (ContinousAcqRuns && !ContinousAcqSuspended)
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP));
                return JallaNex.IImgChainErrors.IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP;
            }

            if (bSnapOnDemand && !IsSnapODSupported)
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED));
                return JallaNex.IImgChainErrors.IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED;
            }

            // Is our channel active or not
            SetMyChannelIfNotActive();

            // Starts a native snap that completes by event. 0 means it started, which
            // StartSnapAsyncThread relies on.
            nRetVal = CLPKFGrabberBase_GetSingleBitmapForEvent(m_poGrabber, false);

            return nRetVal;
        }

        public virtual int StartSnapAsyncThread([In] [MarshalAs(UnmanagedType.U1)] bool bSnapOnDemand)
        {
            // When the chain is uninitialized, ContinousAcqRuns already raises a not-initialized
            // error, and SnapAsync then raises a second one.
            if (ContinousAcqRuns && !ContinousAcqSuspended)
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP));
                return JallaNex.IImgChainErrors.IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP;
            }

            if (bSnapOnDemand && !IsSnapODSupported)
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED));
                return JallaNex.IImgChainErrors.IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED;
            }

            int nInitRetVal = SnapAsync(bSnapOnDemand);
            if (nInitRetVal == 0)
            {
                if (!m_oSingleSnapWaitThread.IsThreadRunning())
                {
                    int nSnapTmout = CalcSnapTimeout();
                    // The wait thread gets the snap timeout cast to uint; the -1 used for
                    // triggering becomes 0xFFFFFFFF.
                    m_oSingleSnapWaitThread.Start(true, (uint)nSnapTmout, true, null);
                }
                else
                {
                    // If a wait is already in progress, OnSnapReady fires at once with a zero
                    // pointer and EICC_ERROR but a success container.
                    IntPtr p = new IntPtr(0);
                    {
                        raise_OnSnapReady(
                            p,
                            0, 0, 0,
                            JallaNex.IImgAcquisition.EImgChainColorMode.EICC_ERROR,
                            DeviceError.CErrorContainer.Success);
                    }
                }
            }
            else
            {
                {
                    // A failed start is reported through OnSnapReady with IMGGRAB_ERROR_GRAB, as
                    // well as by the return value.
                    IntPtr p = new IntPtr(0);
                    raise_OnSnapReady(
                        p,
                        0, 0, 0,
                        JallaNex.IImgAcquisition.EImgChainColorMode.EICC_ERROR,
                        GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_GRAB));
                }
            }
            return nInitRetVal;
        }

        // OnSnapReady
        public virtual event JallaNex.IImgAcquisition.SnapReady OnSnapReady;

        public virtual void StartSnapNAndIntegrate(int nImgCount)
        {
            GALDELIOSnapNParams pSnapNParams = null;
            // Only one integration runs at a time; a second request while the thread is busy gets
            // OnSnapReady with IMGGRAB_ERROR_BUSY.
            if (!m_oSnapNWaitThread.IsThreadRunning())
            {
                pSnapNParams = new GALDELIOSnapNParams();
                // The image count reaches the worker through the thread's start parameter object.
                pSnapNParams.m_nImgCount = nImgCount;
                int mtimeout = CalcSnapTimeout();
                m_oSnapNWaitThread.Start(true, (uint)mtimeout, true, pSnapNParams);
            }
            else
            {
                IntPtr p = new IntPtr(0);
                {
                    raise_OnSnapReady(
                        p,
                        0, 0, 0,
                        JallaNex.IImgAcquisition.EImgChainColorMode.EICC_ERROR,
                        GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_BUSY));
                }
            }
        }

        // OnSnapNAndIntegrateReady
        public virtual event JallaNex.IImgAcquisition.SnapReady OnSnapNAndIntegrateReady;

        #endregion

        #region Continous Acquisition ...

        // LastFrameNumber
        public virtual unsafe uint LastFrameNumber
        {
            get
            {
                uint uiFrameNum;
                if (!IsInitialized())
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                    // 0xFFFFFFFF marks the error case. The unchecked cast below also turns a
                    // native -1 into that same value.
                    return 0xFFFFFFFF;
                }

                uiFrameNum = unchecked((uint)CLPKFGrabberBase_GetLastFrameNum(m_poGrabber));
                return uiFrameNum;
            }
        }

        // OnContinousAcqFrameReady
        public virtual event JallaNex.IImgAcquisition.ContinousAcqFrameReady OnContinousAcqFrameReady
        {
            add
            {
                Lock();
                // The combined handlers and the m_bContinousAcqFrameReadyHandlers flag are updated
                // together under the lock.
                m_pContinousAcqFrameReadyDelegate = Delegate.Combine(m_pContinousAcqFrameReadyDelegate, value) as JallaNex.IImgAcquisition.ContinousAcqFrameReady;
                m_bContinousAcqFrameReadyHandlers = (m_pContinousAcqFrameReadyDelegate != null);
                Unlock();
            }
            remove
            {
                Lock();
                m_pContinousAcqFrameReadyDelegate = Delegate.Remove(m_pContinousAcqFrameReadyDelegate, value) as JallaNex.IImgAcquisition.ContinousAcqFrameReady;
                m_bContinousAcqFrameReadyHandlers = (m_pContinousAcqFrameReadyDelegate != null);
                Unlock();
            }
        }

        public virtual void raise_OnContinousAcqFrameReady(JallaNex.IImgAcquisition pImgAcq, string strID)
        {
            // Calls every registered frame-ready handler with the acquisition object and the frame
            // id.
            if (m_pContinousAcqFrameReadyDelegate != null)
                m_pContinousAcqFrameReadyDelegate(pImgAcq, strID);
        }

        // OnContinousAcqFrameReadyMissedFrames
        public virtual event DeviceDelegates.ValueChangedDelegate<int> OnContinousAcqFrameReadyMissedFrames
        {
            add
            {
                Lock();
                // Same combine-and-flag pattern as the frame-ready event, for the missed-frame
                // count.
                m_pContinousAcqFrameReadyMissedFramesDelegate = Delegate.Combine(m_pContinousAcqFrameReadyMissedFramesDelegate, value) as DeviceDelegates.ValueChangedDelegate<int>;
                m_bRegisterMissedFramesHandlers = (m_pContinousAcqFrameReadyMissedFramesDelegate != null);
                Unlock();
            }
            remove
            {
                Lock();
                m_pContinousAcqFrameReadyMissedFramesDelegate = Delegate.Remove(m_pContinousAcqFrameReadyMissedFramesDelegate, value) as DeviceDelegates.ValueChangedDelegate<int>;
                m_bRegisterMissedFramesHandlers = (m_pContinousAcqFrameReadyMissedFramesDelegate != null);
                Unlock();
            }
        }

        public virtual void raise_OnContinousAcqFrameReadyMissedFrames(Int32 NewValue)
        {
            if (m_pContinousAcqFrameReadyMissedFramesDelegate != null)
                m_pContinousAcqFrameReadyMissedFramesDelegate(NewValue);
        }

        // OnAcqStateChanged
        public virtual event JallaNex.IImgAcquisition.AcqStateChanged OnAcqStateChanged;

        // ContinousAcqFrameReadyEnabled
        public virtual bool ContinousAcqFrameReadyEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bEnabled;
                Lock();
                // False after a stop, an abort or a disconnect.
                bEnabled = m_bContinousAcqFrameReadyEnabled;
                Unlock();
                return bEnabled;
            }
        }

        // ContinousAcqRuns
        public virtual unsafe bool ContinousAcqRuns
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bContinousAcqRuns;
                // An uninitialized chain raises an error and reports false; Snap and SnapAsync
                // call this, so they can raise two errors in that case.
                if (!IsInitialized())
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                    return false;
                }
                bContinousAcqRuns = CLPKFGrabberBase_GetContinuousSnap(m_poGrabber);
                return bContinousAcqRuns;
            }
        }

        // ContinousAcqSuspended
        public virtual unsafe bool ContinousAcqSuspended
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bContinousAcqSuspended;
                if (!IsInitialized())
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                    return false;
                }
                // Suspended acquisition lets single snaps through even while continuous
                // acquisition runs.
                bContinousAcqSuspended = CLPKFGrabberBase_GetSnapPause(m_poGrabber);
                return bContinousAcqSuspended;
            }
        }

        // SetStartNextSnapEvent
        public virtual unsafe void SetStartNextSnapEvent(System.Threading.EventWaitHandle hHandle)
        {
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                return;
            }
            // The native OS handle is passed on, so the EventWaitHandle must stay alive and
            // undisposed while the grabber uses it.
            void* hEvent = hHandle.Handle.ToPointer();
            CLPKFGrabberBase_SetSnapEvent(m_poGrabber, hEvent);
        }

        // StopContinousAcq_ (protected)
        protected unsafe void StopContinousAcq_([In] [MarshalAs(UnmanagedType.U1)] bool bAbort)
        {
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                return;
            }
            {
                // Does nothing when continuous acquisition is not running.
                if (ContinousAcqRuns)
                {
                    // Controlled shutdown of grabbing process, breaks the grabbing and waiting is timedout if
                    // grabbing takes to long.
                    int nResult = CLPKFGrabberBase_Abort(m_poGrabber, bAbort);

                    // Since we cannot stop the wait call from the unmanaged interface, we
                    // stop the managed thread from calling the acq ready Event.
                    Lock();
                    // Delivery is disabled and the stop event is signalled after the native abort
                    // returns; the event stays signaled because it is manual reset and is not
                    // reset here.
                    m_bContinousAcqFrameReadyEnabled = false;
                    Unlock();
                    m_evStopContSnapFrameReadyThread.Set();
                    // Waits with a limit of 10000 so a stuck thread cannot block the stop forever.
                    if (m_oContSnapFrameReadyThread.IsThreadRunning())
                    {
                        // Wait for the thread to finish its outstandig operations
                        m_oContSnapFrameReadyThread.WaitForThreadFinish(10000);
                    }

                    // A nonzero native abort result is reported as IMGGRAB_TIMEOUT.
                    if (nResult != 0)
                    {
                        Trace.TraceInformation("EvreBexChain::StopContinousAcq_: Timeout waiting for thread end");
                        raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_TIMEOUT));
                    }

                    // The stopped state is announced only once the native grabber confirms it has
                    // stopped.
                    if (ContinousAcqRuns == false)
                    {
                        raise_OnAcqStateChanged(JallaNex.IImgAcquisition.EAcqState.IMGCHAIN_ACQSTATE_STOPPED);
                    }
                }
            }
        }

        // StopContinousAcq
        public virtual void StopContinousAcq()
        {
            // Controlled stop: passes false to the native abort.
            StopContinousAcq_(false);
        }

        // AbortContinousAcq
        public virtual void AbortContinousAcq()
        {
            // Hard abort. The disconnect callback uses this path as well.
            StopContinousAcq_(true);
        }

        // ChangeContinousAcqSnapPriority
        public virtual unsafe int ChangeContinousAcqThreadPriority(int nPriority)
        {
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                return JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED;
            }
            // Changes the native snap thread priority, separate from the managed priority stored
            // by SetAcqHandlingThreadPriority.
            int res = CLPKFGrabberBase_ChangeSnapThreadPriority(m_poGrabber, nPriority);
            return res;
        }
        #endregion

        #region Geometrical information ...

        public virtual unsafe bool IsImgRotated
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bVal;
                if (!IsInitialized())
                {
                    raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                    return false;
                }
                // Rotation is asked per channel, for this chain's channel.
                bVal = CLPKFGrabberBase_IsImgRotated(m_poGrabber, MyChannel);
                return bVal;
            }
        }

        public virtual int GetRotatedSize(ref int w, ref int h)
        {
            int nres;
            int x, y, tw, th;
            // Starts at -1, so on failure the sizes returned are whatever GetGrabRect left,
            // possibly -1.
            x = y = tw = th = -1;

            nres = GetGrabRect(ref x, ref y, ref tw, ref th);
            w = tw;
            h = th;
            // A rotated image swaps the sizes: a 640x480 grab rect yields w=480 and h=640.
            if (nres == JallaNex.IImgChainErrors.CAMCTRL_NOERR && IsImgRotated)
            {
                w = th;
                h = tw;
            }
            return nres;
        }
        #endregion

        #region Image processing capabilities ...
        public virtual int GetROI(ref int nOffsX, ref int nOffsY, ref int nSizeX, ref int nSizeY)
        {
            JallaNex.IPSize roi;
            // ROIRef is read twice, each time through the timed lock.
            if (ROIRef == null)
                return JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED;

            roi = ROIRef.ROI;

            nOffsX = roi.nOffsX;
            nOffsY = roi.nOffsY;
            nSizeX = roi.nROIWidth;
            nSizeY = roi.nROIHeight;

            return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
        }

        // SetROI_WorldCoord
        public virtual int SetROI_WorldCoord(double fOffsX, double fOffsY, double fSizeX, double fSizeY)
        {
            // Converts a world-coordinate ROI, with offsets measured from the image center, into
            // pixels for SetROI.
            int nRet;
            int x, y, w, h, ROIH, ROIW;
            JallaNex.IPSize curROI;

            JallaNex.TImgChainParams Params = new JallaNex.TImgChainParams();
            GetActCamParams(ref Params);

            curROI = ROIRef.ROI;
            // Half the full image size, in pixels, is the center that the offsets are measured
            // from.
            ROIW = curROI.nWidth / 2;
            ROIH = curROI.nHeight / 2;

            // Dividing by the calibration factors turns world units into pixels; for example 2.0 /
            // 0.01 = 200.
            fOffsX = fOffsX / Params.calibData.fFactorX;
            fOffsY = fOffsY / Params.calibData.fFactorY;
            fSizeX = fSizeX / Params.calibData.fFactorX;
            fSizeY = fSizeY / Params.calibData.fFactorY;

            // Rounds half away from zero. The four rounded values land in x, w, h and y in that
            // order: X offset, Y offset, X size and Y size.
            x = (fOffsX > 0 ? (int)(fOffsX + 0.5) : (int)(fOffsX - 0.5));
            w = (fOffsY > 0 ? (int)(fOffsY + 0.5) : (int)(fOffsY - 0.5));
            h = (fSizeX > 0 ? (int)(fSizeX + 0.5) : (int)(fSizeX - 0.5));
            y = (fSizeY > 0 ? (int)(fSizeY + 0.5) : (int)(fSizeY - 0.5));

            // Offsets are subtracted from the center: with a 1000-pixel width (center 500) and a
            // 200-pixel X offset, x becomes 300.
            x = ROIW - x;
            w = ROIH - w;

            // SetROI receives the center-relative X and Y offsets followed by the X and Y sizes.
            nRet = SetROI(x, w, h, y);

            return nRet;
        }

        // GetROI_WorldCoord
        public virtual int GetROI_WorldCoord(ref double fOffsX, ref double fOffsY, ref double fSizeX, ref double fSizeY)
        {
            // Inverse of SetROI_WorldCoord: pixel ROI values are turned back into center-relative
            // world values.
            int nRet, x, w, h, y;
            int fullFOVW, fullFOVH;
            double fFovOffsetX, fFovOffsetY;

            JallaNex.IPSize curROI;
            JallaNex.TImgChainParams Params = new JallaNex.TImgChainParams();
            GetActCamParams(ref Params);
            curROI = ROIRef.ROI;

            fullFOVW = curROI.nWidth;
            fullFOVH = curROI.nHeight;

            // Half the full field of view in world units; for example 0.01 * 1000 / 2 = 5.0.
            fFovOffsetX = Params.calibData.fFactorX * fullFOVW / 2;
            fFovOffsetY = Params.calibData.fFactorY * fullFOVH / 2;

            x = y = w = h = -1;
            // GetROI fills x, w, h and y with X offset, Y offset, X size and Y size.
            GetROI(ref x, ref w, ref h, ref y);

            fSizeX = h * Params.calibData.fFactorX;
            fSizeY = y * Params.calibData.fFactorY;

            // Center minus pixel offset: 5.0 - 300 * 0.01 = 2.0, which matches the
            // SetROI_WorldCoord example.
            fOffsX = fFovOffsetX - (x * Params.calibData.fFactorX);
            fOffsY = fFovOffsetY - (w * Params.calibData.fFactorY);

            // CAMCTRL_NOERR is returned whatever GetROI reported.
            nRet = JallaNex.IImgChainErrors.CAMCTRL_NOERR;

            return nRet;
        }
        #endregion

        #region Measurement support ...

        public virtual unsafe void SetMeasurePreProcessTime([In] [MarshalAs(UnmanagedType.U1)] bool bOn)
        {
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED));
                return;
            }
            // Without a preprocessing object the request is ignored, and no error is raised.
            CLPKFPreProcImage* pPreProc = CLPKFGrabberBase_GetPreProcessing(m_poGrabber);
            if (pPreProc != null)
                CLPKFPreProcImage_SetMeasurePreProcessTime(pPreProc, bOn);
        }

        public virtual unsafe double GetLastPreProcessTime()
        {
            CLPKFPreProcImage* pPreProc;
            double dTime;

            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED));
                return -1.0;
            }
            else
            {
                // -1.0 marks an unavailable time, both for an uninitialized chain and for a
                // missing preprocessing object.
                dTime = -1.0;
                pPreProc = CLPKFGrabberBase_GetPreProcessing(m_poGrabber);
                if (pPreProc != null)
                    dTime = CLPKFPreProcImage_GetPreProcessTime(pPreProc);
            }
            return dTime;
        }

        #endregion
        #endregion
        #endregion

        #region Synchronisation ...

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool LockTimed(int nTimeout)
        {
            // Returns whether the lock was acquired within the timeout; callers must call Unlock
            // only when it returns true.
            return m_lock.LPKFICLockTimed(nTimeout);
        }

        protected void Lock()
        {
            // Several paths take this lock again while already holding it (GetInterface,
            // SaveActCamParamSet, raise_SetLightingRequest), so they depend on the lock allowing
            // re-entry from the same thread.
            m_lock.LPKFICLock();
        }

        protected void Unlock()
        {
            // Every Lock and every successful LockTimed must be paired with exactly one call here.
            m_lock.LPKFICUnlock();
        }

        #endregion
    }
}

using System;
using System.Runtime.InteropServices;
using System.Threading;
using DeviceError;
using DraveLor;

namespace IxtaNor
{
    public partial class EvreBexChain
    {
        private int m_nMyChannel = -1;
        private string m_strMyImgChainName;

        #region Init ...

        // Init_Internal: the chain joins the camera of the given INI number
        private void Init_Internal(int nININo)
        {
            Lock();
            m_nGALDELIOCameraININo = nININo;
            if (m_mapClients.ContainsKey(nININo))
                m_mapClients[nININo] = m_mapClients[nININo] + 1;
            else
                m_mapClients[nININo] = 1;
            Unlock();
        }

        // SetImgChain: binds the chain to the camera's image chain of that name and loads its parameter sets
        private unsafe DeviceError.CErrorContainer SetImgChain(string strName, string strParamFilePath)
        {
            CErrorContainer pErrCont = new CErrorContainer();
            CLPKFCameraControlContainer* pContainer = CLPKFCameraControlContainerManager_GetCameraControlContainer(GetCameraControlContainerManager(), m_nGALDELIOCameraININo);
            if (pContainer == null)
                return GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_ERROR_ACCESS, strName);

            int nChannel = -1;
            for (int i = 0; i < CLPKFCameraControlContainer_GetNoOfMias(pContainer); i++)
                if (CLPKFCameraControlContainer_GetMiaName(pContainer, i) == strName)
                    nChannel = i;
            if (nChannel < 0)
                return GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_CHANNEL_INVALID, strName);

            m_hGrabberErrorCallbackHandle = GCHandle.Alloc(m_pGrabberErrorCallback);
            m_poGrabberCBObject = CLPKFGrabberCallbacks.Create(Marshal.GetFunctionPointerForDelegate(m_pGrabberErrorCallback));

            Lock();
            m_nMyChannel = nChannel;
            m_strMyImgChainName = strName;
            m_poCameraControl = CLPKFCameraControlContainer_CreateCameraControl(pContainer, nChannel);
            m_poGrabber = CLPKFCameraControlContainer_CreateGrabber(pContainer, nChannel, m_poGrabberCBObject);
            m_pCamParamSetMap = new CCamParamSetMap(strParamFilePath, strName + ".xml");
            m_pROI = new EvreBex.SyriZaROI();
            m_pIFFramedropCounting = new GALDELIOFramedropCounting(m_poGrabber);
            m_pTriggeredAcq = new GALDELIOTriggeredImgAcq(m_poGrabber);
            m_pIFIntensityControl = new GALDELIOIntensityControl(m_poGrabber, m_poCameraControl, this);
            CLPKFFileGrabber* pFileGrabber = CLPKFGrabberBase_GetFileGrabber(m_poGrabber);
            if (pFileGrabber != null)
                m_pIFFileGrabControl = new GALDELIOFileGrabControl(pFileGrabber, m_poCameraControl);
            m_pIFAnalogGrabberSettings = new GALDELIOAnalogGrabberSettings(m_poGrabber, m_poCameraControl, this);
            CLPKFMILImgAcqIF* pMilImgAcq = CLPKFGrabberBase_GetMILImgAcqIF(m_poGrabber);
            if (pMilImgAcq != null)
            {
                m_pImgAcqMILHelper = new EvreBexAcqMILHelper(pMilImgAcq);
                m_pCalib = new LPKFMILCalibration(pMilImgAcq, this);
            }
            else
                m_pCalib = new GALDELIODefaultCalibration(this);
            m_pCalib.OnCalibrationChanged += new JallaNex.IImgCalibration.CalibrationChanged(onCalibChanged);
            m_bInitialized = true;
            Unlock();

            int nKeyCount = 0;
            string strKey = InitializeParamSets(ref nKeyCount);
            if (ActivateParams(strKey) != JallaNex.IImgChainErrors.CAMCTRL_NOERR)
                pErrCont.AddErr(GenerateErrorCont(JallaNex.IImgChainErrors.CAMCTRL_INVALID_PARAMETER, strKey));
            if (IPLPKFIF_Functions.CC_HasOwnSettingsDialog(m_poCameraControl))
                m_pIFCamCtrlSettingsDlg = new GALDELIOCamCtrlSettingsDlg_ThirdParty(m_poCameraControl);
            else
                m_pIFCamCtrlSettingsDlg = new GALDELIOCamCtrlSettingsDlg_General(this, m_pIFAnalogGrabberSettings, m_pCalib);
            raise_OnReadyForEventRegistration();
            return pErrCont;
        }

        private unsafe void SetMyChannelIfNotActive()
        {
            if (CLPKFGrabberBase_GetActiveChannel(m_poGrabber) != m_nMyChannel)
                CLPKFGrabberBase_SetActiveChannel(m_poGrabber, m_nMyChannel);
        }

        private unsafe bool OnScanfieldParameterCallback(ref GALDELIODistortionParams oParams)
        {
            bool bSuccess;
            raise_OnRequestScanfieldPosition(out bSuccess, out oParams.dX, out oParams.dY, out oParams.dZ, out oParams.dRotatingHeight);
            oParams.dMountingAngle = m_dMountingAngle;
            oParams.dAdditionalAngle = m_dAdditionalAngle;
            oParams.dCameraDistance = m_dCameraDistance;
            oParams.bFThetaCorrection = m_bFThetaCorrection;
            oParams.dFThetaDist2Angle = m_dFThetaDist2Angle;
            oParams.dFThetaScale = m_dFThetaScale;
            oParams.dFThetaRef = m_dFThetaRef;
            return bSuccess;
        }

        #endregion

        #region Image chain names ...

        public virtual int MyChannel
        {
            get { return m_nMyChannel; }
        }

        public virtual string MyImgChainName
        {
            get { return m_strMyImgChainName; }
        }

        public virtual string this[ushort index]
        {
            get { return get_ImgChainName(index); }
        }

        private unsafe string get_ImgChainName(ushort index)
        {
            CLPKFCameraControlContainer* pContainer = CLPKFCameraControlContainerManager_GetCameraControlContainer(GetCameraControlContainerManager(), m_nGALDELIOCameraININo);
            return pContainer == null ? null : CLPKFCameraControlContainer_GetMiaName(pContainer, index);
        }

        #endregion

        #region Parameter sets ...

        string Infrastructure.IParamSetMapGeneric<JallaNex.CImgChainParams>.this[int nIdx]
        {
            get { return get_Key(nIdx); }
        }

        public virtual JallaNex.CImgChainParams get_ParamClass(string strKey)
        {
            CCamParamSet pParam = m_pCamParamSetMap.Get(strKey);
            if (pParam == null)
                return null;
            JallaNex.TImgChainParams oParams = new JallaNex.TImgChainParams();
            pParam.GetParamSet(ref oParams);
            return new JallaNex.CImgChainParams(ref oParams);
        }

        // InitializeParamSets: loads the stored sets; without any, a default set is made. Returns the first key.
        public virtual string InitializeParamSets(ref int nKeyCount)
        {
            LoadAllParams(ref nKeyCount);
            if (nKeyCount == 0)
            {
                AddDefaultParamSet("Default");
                nKeyCount = NumParamSets;
            }
            return get_Key(0);
        }

        public virtual int LoadAllParams(ref int nKeyCount)
        {
            Lock();
            foreach (string strKey in m_pCamParamSetMap.GetStoredKeys())
                m_pCamParamSetMap.MakeAndAddParamSet(strKey, new JallaNex.TImgChainParams(), false);
            for (int i = 0; i < m_pCamParamSetMap.GetNumParamSets(); i++)
                m_pCamParamSetMap.Get(m_pCamParamSetMap.GetKeyName(i)).Load();
            nKeyCount = m_pCamParamSetMap.GetNumParamSets();
            Unlock();
            return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
        }

        #endregion

        #region Camera control ...

        private unsafe int CamCtrlAccess()
        {
            return IsInitialized() ? JallaNex.IImgChainErrors.CAMCTRL_NOERR : JallaNex.IImgChainErrors.CAMCTRL_NOT_INITIALIZED;
        }

        public virtual unsafe int GetAcqMode(ref int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) nVal = m_poCameraControl->nAcqMode; return nRes; }
        public virtual unsafe int SetAcqMode(int nVal)
        {
            int nRes = CamCtrlAccess();
            if (nRes == 0)
            {
                m_poCameraControl->nAcqMode = nVal;
                m_AcqMode = nVal;
                raise_OnAcqModeChanged(nVal);
            }
            return nRes;
        }
        public virtual unsafe int GetFps(ref double fVal) { int nRes = CamCtrlAccess(); if (nRes == 0) fVal = m_poCameraControl->dFps; return nRes; }
        public virtual unsafe int SetFps(double fVal) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->dFps = fVal; return nRes; }
        public virtual unsafe int GetAperture(ref double fVal) { int nRes = CamCtrlAccess(); if (nRes == 0) fVal = m_poCameraControl->dAperture; return nRes; }
        public virtual unsafe int SetAperture(double fVal) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->dAperture = fVal; return nRes; }
        public virtual unsafe int GetDigitalGain(ref int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) nVal = m_poCameraControl->nDigitalGain; return nRes; }
        public virtual unsafe int SetDigitalGain(int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->nDigitalGain = nVal; return nRes; }
        public virtual unsafe int GetContrast(ref int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) nVal = m_poCameraControl->nContrast; return nRes; }
        public virtual unsafe int SetContrast(int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->nContrast = nVal; return nRes; }
        public virtual unsafe int GetExposure(ref int nVal, ref bool bAuto) { int nRes = CamCtrlAccess(); if (nRes == 0) { nVal = m_poCameraControl->nExposure; bAuto = false; } return nRes; }
        public virtual unsafe int SetExposure(int nVal, bool bAuto) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->nExposure = nVal; return nRes; }
        public virtual unsafe int GetWhiteBalance(ref int nVal, ref bool bAuto) { int nRes = CamCtrlAccess(); if (nRes == 0) { nVal = m_poCameraControl->nWhiteBalance; bAuto = false; } return nRes; }
        public virtual unsafe int SetWhiteBalance(int nVal, bool bAuto) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->nWhiteBalance = nVal; return nRes; }
        public virtual unsafe int GetSharpness(ref int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) nVal = m_poCameraControl->nSharpness; return nRes; }
        public virtual unsafe int SetSharpness(int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->nSharpness = nVal; return nRes; }
        public virtual unsafe int GetGammaCorr(ref int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) nVal = m_poCameraControl->nGammaCorr; return nRes; }
        public virtual unsafe int SetGammaCorr(int nVal) { int nRes = CamCtrlAccess(); if (nRes == 0) m_poCameraControl->nGammaCorr = nVal; return nRes; }
        public virtual unsafe int GetBacklightCompOffset(ref int nVal, ref bool bAuto, ref bool bEnabled)
        {
            int nRes = CamCtrlAccess();
            if (nRes == 0) { nVal = m_poCameraControl->nBlCompOffset; bAuto = false; bEnabled = m_poCameraControl->bBlCompEnable; }
            return nRes;
        }
        public virtual unsafe int SetBacklightCompOffset(int nVal, bool bAuto, bool bEnabled)
        {
            int nRes = CamCtrlAccess();
            if (nRes == 0) { m_poCameraControl->nBlCompOffset = nVal; m_poCameraControl->bBlCompEnable = bEnabled; }
            return nRes;
        }

        #endregion

        #region Acquisition ...

        public virtual string GrabberName
        {
            get { return MyImgChainName; }
        }

        public virtual int ColorMode
        {
            get { return (int)JallaNex.IImgAcquisition.EImgChainColorMode.IMGCHAIN_CM_GREY8; }
        }

        public virtual uint BytesPerPixel
        {
            get { return 1; }
        }

        public virtual unsafe int GrabOffsX { get { return IsInitialized() ? m_poGrabber->nOffsX : 0; } }
        public virtual unsafe int GrabOffsY { get { return IsInitialized() ? m_poGrabber->nOffsY : 0; } }
        public virtual unsafe int GrabSizeX { get { return IsInitialized() ? m_poGrabber->nWidth : 0; } }
        public virtual unsafe int GrabSizeY { get { return IsInitialized() ? m_poGrabber->nHeight : 0; } }

        public virtual int NumRingBufferElems
        {
            get { return 1; }
        }

        public virtual int GetGrabRect(ref int x, ref int y, ref int w, ref int h)
        {
            if (!IsInitialized())
                return JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED;
            x = GrabOffsX; y = GrabOffsY; w = GrabSizeX; h = GrabSizeY;
            return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
        }

        public virtual unsafe int SetROI(int nOffsX, int nOffsY, int nSizeX, int nSizeY)
        {
            if (!IsInitialized())
                return JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED;
            if (nSizeX <= 1 || nSizeY <= 1)
                return JallaNex.IImgChainErrors.IMGGRAB_ERROR_GRABSIZE;
            if (ContinousAcqRuns)
                return JallaNex.IImgChainErrors.IMGGRAB_ERROR_BUSY;
            Lock();
            CLPKFGrabberBase_SetGrabRect(m_poGrabber, nOffsX, nOffsY, nSizeX, nSizeY);
            m_pROI.Set(nOffsX, nOffsY, nSizeX, nSizeY, nSizeX, nSizeY);
            Unlock();
            return JallaNex.IImgChainErrors.CAMCTRL_NOERR;
        }

        public virtual unsafe IntPtr WaitForSnap()
        {
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                return IntPtr.Zero;
            }
            return new IntPtr(CLPKFGrabberBase_WaitForSingleBitmap(m_poGrabber, CalcSnapTimeout()));
        }

        public virtual void StopSnap()
        {
            StopContinousAcq_(true);
        }

        // SnapNAndIntegrate: the mean of nImgCount single grabs, in a buffer of the chain
        public virtual unsafe IntPtr SnapNAndIntegrate(int nImgCount)
        {
            int nSize = GrabSizeX * GrabSizeY;
            if (nImgCount <= 0 || nSize <= 0)
                return IntPtr.Zero;
            int[] aSum = new int[nSize];
            for (int n = 0; n < nImgCount; n++)
            {
                byte* pImg = (byte*)Snap(false).ToPointer();
                if (pImg == null)
                    return IntPtr.Zero;
                for (int i = 0; i < nSize; i++)
                    aSum[i] += pImg[i];
            }
            if (m_pIntegrated != IntPtr.Zero)
                Marshal.FreeHGlobal(m_pIntegrated);
            m_pIntegrated = Marshal.AllocHGlobal(nSize);
            byte* pDst = (byte*)m_pIntegrated.ToPointer();
            for (int i = 0; i < nSize; i++)
                pDst[i] = (byte)(aSum[i] / nImgCount);
            return m_pIntegrated;
        }
        private IntPtr m_pIntegrated;

        public virtual unsafe void StartContinousAcq(bool bEnableFrameReadyEvent)
        {
            if (!IsInitialized())
            {
                raise_OnImgChainError(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED));
                return;
            }
            if (ContinousAcqRuns)
                return;
            SetMyChannelIfNotActive();
            CLPKFGrabberBase_StartContinuousSnap(m_poGrabber);
            raise_OnAcqStateChanged(JallaNex.IImgAcquisition.EAcqState.IMGCHAIN_ACQSTATE_STARTED);
            if (bEnableFrameReadyEvent)
            {
                Lock();
                m_bContinousAcqFrameReadyEnabled = true;
                Unlock();
                m_evStopContSnapFrameReadyThread.Reset();
                m_oContSnapFrameReadyThread.SetPriority(m_ContSnapFrameReadyThreadPriority);
                m_oContSnapFrameReadyThread.Start(true, (uint)CalcSnapTimeout(), true, null);
                raise_OnAcqStateChanged(JallaNex.IImgAcquisition.EAcqState.IMGCHAIN_ACQSTATE_FRAME_READY_STARTED);
            }
        }

        public virtual unsafe void SuspendContinousAcq()
        {
            if (!ContinousAcqRuns)
                return;
            CLPKFGrabberBase_SetSnapPause(m_poGrabber, true);
            raise_OnAcqStateChanged(JallaNex.IImgAcquisition.EAcqState.IMGCHAIN_ACQSTATE_SUSPENDED);
        }

        public virtual unsafe void ResumeContinousAcq()
        {
            if (!ContinousAcqRuns)
                return;
            CLPKFGrabberBase_SetSnapPause(m_poGrabber, false);
            raise_OnAcqStateChanged(JallaNex.IImgAcquisition.EAcqState.IMGCHAIN_ACQSTATE_RESUMED);
        }

        public virtual unsafe IntPtr GetLastBuffer(bool bLockBuffer)
        {
            if (!IsInitialized())
                return IntPtr.Zero;
            if (bLockBuffer)
                Lock();
            return new IntPtr(CLPKFGrabberBase_GetLastBitmap(m_poGrabber));
        }

        public virtual IntPtr GetLastBufferSynced(int nTimeout)
        {
            if (!LockTimed(nTimeout))
                return IntPtr.Zero;
            IntPtr p = GetLastBuffer(false);
            if (p == IntPtr.Zero)
                Unlock();
            return p;
        }

        public virtual void ReleaseBuffer()
        {
            Unlock();
        }

        protected virtual void raise_OnSnapReady(IntPtr pBuffer, int nWidth, int nHeight, int nBPP, JallaNex.IImgAcquisition.EImgChainColorMode nColorMode, DeviceError.IErrorContainer error)
        {
            JallaNex.IImgAcquisition.SnapReady pHandler = OnSnapReady;
            if (pHandler != null)
                pHandler(pBuffer, nWidth, nHeight, nBPP, nColorMode, error);
        }

        protected virtual void raise_OnAcqStateChanged(JallaNex.IImgAcquisition.EAcqState eAcqState)
        {
            JallaNex.IImgAcquisition.AcqStateChanged pHandler = OnAcqStateChanged;
            if (pHandler != null)
                pHandler(eAcqState);
        }

        // TF_SingleSnapWait: waits for the snap started by SnapAsync and hands it to OnSnapReady
        private void TF_SingleSnapWait(uint nTimeout, object pObj)
        {
            IntPtr p = WaitForSnap();
            if (p == IntPtr.Zero)
                raise_OnSnapReady(p, 0, 0, 0, JallaNex.IImgAcquisition.EImgChainColorMode.EICC_ERROR, GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_TIMEOUT));
            else
                raise_OnSnapReady(p, GrabSizeX, GrabSizeY, (int)BytesPerPixel * 8, (JallaNex.IImgAcquisition.EImgChainColorMode)ColorMode, DeviceError.CErrorContainer.Success);
        }

        private void TF_SnapNAndIntegrate(uint nTimeout, object pObj)
        {
            IntPtr p = SnapNAndIntegrate(((GALDELIOSnapNParams)pObj).m_nImgCount);
            JallaNex.IImgAcquisition.SnapReady pHandler = OnSnapNAndIntegrateReady;
            if (pHandler == null)
                return;
            if (p == IntPtr.Zero)
                pHandler(p, 0, 0, 0, JallaNex.IImgAcquisition.EImgChainColorMode.EICC_ERROR, GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_ERROR_GRAB));
            else
                pHandler(p, GrabSizeX, GrabSizeY, (int)BytesPerPixel * 8, (JallaNex.IImgAcquisition.EImgChainColorMode)ColorMode, DeviceError.CErrorContainer.Success);
        }

        // TF_ContSnapFrameReady: tells the frame-ready handlers of each new frame until stopped
        private unsafe void TF_ContSnapFrameReady(uint nTimeout, object pObj)
        {
            uint nLastFrame = LastFrameNumber;
            while (ContinousAcqFrameReadyEnabled && !m_evStopContSnapFrameReadyThread.WaitOne(0))
            {
                if (!ContinousAcqSuspended)
                    CLPKFGrabberBase_GetSingleBitmapForEvent(m_poGrabber, false);
                uint nFrame = LastFrameNumber;
                if (nFrame != nLastFrame)
                {
                    if (nFrame - nLastFrame > 1)
                        raise_OnContinousAcqFrameReadyMissedFrames((int)(nFrame - nLastFrame - 1));
                    nLastFrame = nFrame;
                    raise_OnContinousAcqFrameReady(this, MyImgChainName);
                }
                m_evStopContSnapFrameReadyThread.WaitOne((int)Math.Min(nTimeout, 1000u) / 10);
            }
        }

        #endregion
    }
}

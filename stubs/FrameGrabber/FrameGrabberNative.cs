// Stand-in for the native frame grabber and camera control behind 040 IxtaNor.EvreBexChain (the
// camera config manager, the camera control container, the grabber and its preprocessing). It
// holds the one camera that the camera-finder stand-in provides; a grab gives a blank 8-bit
// image of the grab size.
using System;
using System.Runtime.InteropServices;

public struct CLPKFCameraConfigManager { }
public struct CLPKFCameraControlContainerManager { }
public struct CLPKFCameraControlContainer { }
public struct CLPKFCameraCallbacks { }
public struct CLPKFPreProcImage { public int nMirrorAndRotate; public double dRotation; public bool bMeasure; }
public struct CLPKFCameraControlBase { public double dFps, dAperture; public int nAcqMode, nDigitalGain, nContrast, nExposure, nWhiteBalance, nSharpness, nGammaCorr, nBlCompOffset; public bool bBlCompEnable; }
public unsafe struct CLPKFGrabberBase
{
    public int nWidth, nHeight, nOffsX, nOffsY, nChannel, nADGain, nADOffset;
    public bool bContinuous, bPause, bFrameDropCounting, bTrigger, bExposureTimer;
    public uint nFrameNum;
    public byte* pBuffer;
    public CLPKFPreProcImage* pPreProc;
}
public struct GALDELIODistortionParams
{
    public double dX, dY, dZ, dRotatingHeight, dMountingAngle, dAdditionalAngle, dCameraDistance, dFThetaDist2Angle, dFThetaScale, dFThetaRef;
    [MarshalAs(UnmanagedType.U1)] public bool bFThetaCorrection;
}

public struct CLPKFMILImgAcqIF { public JallaNex.TCalibData tCalib; public bool bCalibrated; }
public struct CLPKFFileGrabber { public uint nLoadIntervall; }

// The grabber functions of the native imaging interface: the stand-in grabber drops no frames.
internal static unsafe class IPLPKFIF_Functions
{
    public static bool FGC_IsFrameDropCountingSupported(CLPKFGrabberBase* g) { return true; }
    public static bool FGC_IsFrameDropCountingEnabled(CLPKFGrabberBase* g) { return g->bFrameDropCounting; }
    public static void FGC_EnableFrameDropCounting(CLPKFGrabberBase* g, bool bEnable) { g->bFrameDropCounting = bEnable; }
    public static uint FGC_GetFrameDropCount(CLPKFGrabberBase* g) { return 0; }
    public static void FGC_ResetFrameDropCount(CLPKFGrabberBase* g) { }
    public static uint FGC_GetLoadIntervall(CLPKFFileGrabber* g) { return g->nLoadIntervall; }
    public static void FGC_SetLoadIntervall(CLPKFFileGrabber* g, uint nIntervall) { g->nLoadIntervall = nIntervall; }
    public static int FGC_EnableTrigger(CLPKFGrabberBase* g, bool bEnable, int nExposureMode, int nTrigInput, int nExposureInput, int nExposureDelay)
    {
        g->bTrigger = bEnable;
        g->bExposureTimer = bEnable && nExposureMode != 0;
        return 0;
    }
    public static bool FGC_IsTriggerEnabled(CLPKFGrabberBase* g) { return g->bTrigger; }
    public static bool FGC_IsExposureTimerEnabled(CLPKFGrabberBase* g) { return g->bExposureTimer; }
    public static void FGC_FireSoftwareTrigger(CLPKFGrabberBase* g) { if (g->bTrigger) g->nFrameNum++; }
    public static void FGC_SimulateExposureTimer(CLPKFGrabberBase* g) { }
    // The stand-in camera has no settings dialog of its own driver.
    public static bool CC_HasOwnSettingsDialog(CLPKFCameraControlBase* c) { return false; }
    public static void CC_OpenSettingsDialog(CLPKFCameraControlBase* c, IntPtr hOwner) { }
    // Imaging-library calibration: the stand-in measures no grid of dots, so a grid calibration
    // fails; the transforms apply the calibration data (factors, angle in degrees, shift).
    public static int MIL_CalibrateGrid(CLPKFMILImgAcqIF* p, void* pImg, int w, int h, ref JallaNex.TCalibInputData tInput, ref JallaNex.TCalibData tData)
    {
        return -1;
    }
    public static void MIL_TransformPixelToWorld(CLPKFMILImgAcqIF* p, ref double x, ref double y)
    {
        double a = p->tCalib.fCalibAngle * Math.PI / 180, sx = x * p->tCalib.fFactorX, sy = y * p->tCalib.fFactorY;
        x = sx * Math.Cos(a) - sy * Math.Sin(a) + p->tCalib.fShiftX;
        y = sx * Math.Sin(a) + sy * Math.Cos(a) + p->tCalib.fShiftY;
    }
    public static void MIL_TransformWorldToPixel(CLPKFMILImgAcqIF* p, ref double x, ref double y)
    {
        double a = p->tCalib.fCalibAngle * Math.PI / 180, dx = x - p->tCalib.fShiftX, dy = y - p->tCalib.fShiftY;
        x = (dx * Math.Cos(a) + dy * Math.Sin(a)) / p->tCalib.fFactorX;
        y = (-dx * Math.Sin(a) + dy * Math.Cos(a)) / p->tCalib.fFactorY;
    }
    public static int MIL_AssociateCalib(CLPKFMILImgAcqIF* p, int idObj) { p->tCalib.nExtCalibID = idObj; p->bCalibrated = idObj >= 0; return 0; }
    public static string MIL_GetCalibrationFilename(CLPKFMILImgAcqIF* p) { return "Calib" + p->tCalib.nExtCalibID + ".mca"; }
    public static bool MIL_ReloadCalibration(CLPKFMILImgAcqIF* p) { return p->bCalibrated; }
    public static void memcpy(void* pDest, void* pSrc, uint nBytes) { Buffer.MemoryCopy(pSrc, pDest, nBytes, nBytes); }
}

internal unsafe partial class Module1
{
    public static CLPKFCameraConfigManager* GetCamCfgMgr()
    {
        return (CLPKFCameraConfigManager*)1;
    }
}

namespace IxtaNor
{
    public partial class EvreBexChain
    {
        private const string GrabberStandInChainName = "FrameGrabberStandIn";

        private static unsafe T* NativeNew<T>() where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
            *p = default(T);
            return p;
        }

        private static unsafe void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }

        private static unsafe CLPKFCameraControlContainerManager* GetCameraControlContainerManager() { return (CLPKFCameraControlContainerManager*)1; }
        private static unsafe CLPKFCameraControlContainer* CLPKFCameraControlContainerManager_GetCameraControlContainer(CLPKFCameraControlContainerManager* p, int nININo) { return (CLPKFCameraControlContainer*)1; }
        private static unsafe int CLPKFCameraControlContainer_GetNoOfMias(CLPKFCameraControlContainer* p) { return 1; }
        private static unsafe string CLPKFCameraControlContainer_GetMiaName(CLPKFCameraControlContainer* p, int nIdx) { return nIdx == 0 ? GrabberStandInChainName : null; }
        private static unsafe bool CLPKFCameraConfigManager_ReleaseCameraConfig(CLPKFCameraConfigManager* p, int nININo) { return true; }
        private static unsafe void CLPKFCameraConfigManager_CloseAllStreams(CLPKFCameraConfigManager* p, int nININo) { }

        private static unsafe CLPKFCameraControlBase* CLPKFCameraControlContainer_CreateCameraControl(CLPKFCameraControlContainer* p, int nMia)
        {
            CLPKFCameraControlBase* c = NativeNew<CLPKFCameraControlBase>();
            c->dFps = 25.0;
            return c;
        }

        private static unsafe CLPKFGrabberBase* CLPKFCameraControlContainer_CreateGrabber(CLPKFCameraControlContainer* p, int nMia, DraveLor.CLPKFGrabberCallbacks* pCallbacks)
        {
            CLPKFGrabberBase* g = NativeNew<CLPKFGrabberBase>();
            g->nChannel = nMia;
            g->pPreProc = NativeNew<CLPKFPreProcImage>();
            CLPKFGrabberBase_SetGrabRect(g, 0, 0, 640, 480);
            return g;
        }

        private static unsafe void CLPKFGrabberBase_SetGrabRect(CLPKFGrabberBase* g, int x, int y, int w, int h)
        {
            if (g->pBuffer != null)
                Marshal.FreeHGlobal((IntPtr)g->pBuffer);
            g->nOffsX = x; g->nOffsY = y; g->nWidth = w; g->nHeight = h;
            g->pBuffer = (byte*)Marshal.AllocHGlobal(w * h);
            for (int i = 0; i < w * h; i++)
                g->pBuffer[i] = 0;
        }

        // The stand-in grabber is neither an image file grabber nor one of the imaging library.
        private static unsafe CLPKFFileGrabber* CLPKFGrabberBase_GetFileGrabber(CLPKFGrabberBase* g) { return null; }
        private static unsafe CLPKFMILImgAcqIF* CLPKFGrabberBase_GetMILImgAcqIF(CLPKFGrabberBase* g) { return null; }
        private static unsafe bool CLPKFGrabberBase_IsInitialized(CLPKFGrabberBase* g) { return g->pBuffer != null; }
        private static unsafe int CLPKFGrabberBase_GetMyNumChannels(CLPKFGrabberBase* g) { return 1; }
        private static unsafe int CLPKFGrabberBase_GetActiveChannel(CLPKFGrabberBase* g) { return g->nChannel; }
        private static unsafe void CLPKFGrabberBase_SetActiveChannel(CLPKFGrabberBase* g, int nChannel) { g->nChannel = nChannel; }
        private static unsafe CLPKFPreProcImage* CLPKFGrabberBase_GetPreProcessing(CLPKFGrabberBase* g) { return g->pPreProc; }
        private static unsafe bool CLPKFGrabberBase_IsImgRotated(CLPKFGrabberBase* g, int nChannel) { int m = g->pPreProc->nMirrorAndRotate; return m == 3 || m == 5 || m == 6 || m == 7; }
        private static unsafe bool CLPKFGrabberBase_GetContinuousSnap(CLPKFGrabberBase* g) { return g->bContinuous; }
        private static unsafe bool CLPKFGrabberBase_GetSnapPause(CLPKFGrabberBase* g) { return g->bPause; }
        private static unsafe void CLPKFGrabberBase_SetSnapPause(CLPKFGrabberBase* g, bool bPause) { g->bPause = bPause; }
        private static unsafe void CLPKFGrabberBase_StartContinuousSnap(CLPKFGrabberBase* g) { g->bContinuous = true; g->bPause = false; g->nFrameNum++; }
        private static unsafe int CLPKFGrabberBase_Abort(CLPKFGrabberBase* g, bool bAbort) { g->bContinuous = false; g->bPause = false; return 0; }
        private static unsafe void CLPKFGrabberBase_SetSnapEvent(CLPKFGrabberBase* g, void* hEvent) { }
        private static unsafe int CLPKFGrabberBase_ChangeSnapThreadPriority(CLPKFGrabberBase* g, int nPriority) { return 0; }
        private static unsafe int CLPKFGrabberBase_GetLastFrameNum(CLPKFGrabberBase* g) { return (int)g->nFrameNum; }
        private static unsafe byte* CLPKFGrabberBase_WaitForSingleBitmap(CLPKFGrabberBase* g, int nTimeout) { return g->nFrameNum > 0 ? g->pBuffer : null; }
        private static unsafe byte* CLPKFGrabberBase_GetLastBitmap(CLPKFGrabberBase* g) { return g->nFrameNum > 0 ? g->pBuffer : null; }

        private static unsafe void* CLPKFGrabberBase_GetSingleBitmap(CLPKFGrabberBase* g, bool bSnapOnDemand, int nTimeout)
        {
            g->nFrameNum++;
            return g->pBuffer;
        }

        private static unsafe int CLPKFGrabberBase_GetSingleBitmapForEvent(CLPKFGrabberBase* g, bool bSnapOnDemand)
        {
            g->nFrameNum++;
            return 0;
        }

        private static unsafe void CLPKFPreProcImage_SetRotation(CLPKFPreProcImage* p, double dAngle) { p->dRotation = dAngle; }
        private static unsafe int CLPKFPreProcImage_GetMirrorAndRotate(CLPKFPreProcImage* p) { return p->nMirrorAndRotate; }
        private static unsafe void CLPKFPreProcImage_SetMirrorAndRotate(CLPKFPreProcImage* p, int nMode) { p->nMirrorAndRotate = nMode; }
        private static unsafe void CLPKFPreProcImage_SetMeasurePreProcessTime(CLPKFPreProcImage* p, bool bOn) { p->bMeasure = bOn; }
        private static unsafe double CLPKFPreProcImage_GetPreProcessTime(CLPKFPreProcImage* p) { return 0.0; }
    }
}

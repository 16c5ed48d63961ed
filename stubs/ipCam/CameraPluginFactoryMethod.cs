// Stand-in for the camera's image-processing plug-in (ipCam.dll, outside code that is not in the tree): a manager of
// one image chain (the first the camera configuration names), the program's own camera chain on the frame-grabber
// stand-in, whose frames are blank images of the chain's size. Parameter sets are kept per key for the session (the
// line finder's in its parameter file); the line finder is the program's own (038), run on a grabbed frame, and so are
// the display and its overlays (042's GDI display plug-in, its window in the window handed in); other image operators,
// calibration and the other services of the plug-in answer as a manager with nothing to offer.
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceError;
using Infrastructure;
using JallaNex;
using ValmeVan;

public class CameraPluginFactoryMethod : IIPManager
{
    private const string ChainRoleName = "Quadcode.ipchain";
    private IxtaNor.EvreBexChain m_Chain;
    private GALDELIOLineFinderOp m_LineFinder;
    private readonly LPKFIPGDI m_Display = new LPKFIPGDI();
    private string m_ParamFilePath;
    private int m_LogLevel;
    private readonly ParamMap<LPKFIPParamSet<GALDELIOFidParams>> m_FidMap = new ParamMap<LPKFIPParamSet<GALDELIOFidParams>>(null);
    private readonly ParamMap<LPKFIPParamSet<GALDELIOFidRectParams>> m_FidRectMap = new ParamMap<LPKFIPParamSet<GALDELIOFidRectParams>>(null);
    private readonly ParamMap<LPKFIPParamSet<GALDELIOEdgeBlobParams>> m_EdgeBlobMap = new ParamMap<LPKFIPParamSet<GALDELIOEdgeBlobParams>>(null);
    private readonly ParamMap<LPKFIPParamSet<LPKFCFParams>> m_CircleMap = new ParamMap<LPKFIPParamSet<LPKFCFParams>>(() => new CLPKFCFParams());
    private readonly ParamMap<LPKFIPParamSet<GALDELIOCornerFinderParams>> m_CornerMap = new ParamMap<LPKFIPParamSet<GALDELIOCornerFinderParams>>(() => new CLPKFCornerFinderParams());
    private readonly ParamMap<LPKFIPParamSet<GALDELIOIntensityCheckParams>> m_IntensityMap = new ParamMap<LPKFIPParamSet<GALDELIOIntensityCheckParams>>(() => new CLPKFIntensityCheckParams());
    private readonly ParamMap<LPKFIPParamSet<GALDELIOHistogramParams>> m_HistogramMap = new ParamMap<LPKFIPParamSet<GALDELIOHistogramParams>>(() => new CLPKFHistogramParams());

    public event DeviceDelegates.Error OnIPManError;
    public event DeviceDelegates.Error OnIPManInfo;
    public event IIPManagerBase.ExecTimeDelegate OnExecTime;

    public void SetParamFilePath(string strPath) { m_ParamFilePath = strPath; }
    public int InstanceIndex { get; set; }

    public void Init(GALDELIOClientInitParameter pParams)
    {
        DeInit();
        InstanceIndex = pParams.InstanceIndex;
        IErrorContainer anError = null;
        var aChain = new IxtaNor.EvreBexChain();
        aChain.OnInitReady += e => anError = e;
        aChain.OnImgChainError += e => OnIPManError?.Invoke(e);
        aChain.Init(new GALDELIOImagingPluginInitParamBase { m_nININo = pParams.InstanceIndex, m_Name = aChain.ImgChainNames.FirstOrDefault(), m_ParamFilePath = pParams.ConfigPath });
        if (anError != null && anError.IsError())
        {
            OnIPManError?.Invoke(anError);
            aChain.DeInit();
            return;
        }
        m_Chain = aChain;
        m_Display.Init(new GALDELIOImagingPluginInitParamBase { m_nININo = InstanceIndex });
        m_LineFinder = new GALDELIOLineFinderOp();
        m_LineFinder.Init(new GALDELIOImagingPluginInitParamBase { m_ParamFilePath = pParams.ConfigPath });
    }

    public void Init(GALDELIOClientInitParameter pParams, IntPtr hWndParent, LANSATO.IImageDisplayControl pControl, bool bRegisterForIPOpEvents) { Init(pParams); }

    public void DeInit()
    {
        m_Display.DeInit();
        if (m_Chain != null)
        {
            m_Chain.DeInit();
            m_Chain = null;
        }
        if (m_LineFinder != null)
        {
            m_LineFinder.DeInit();
            m_LineFinder.Dispose();
            m_LineFinder = null;
        }
    }

    public bool Initialized { get { return m_Chain != null; } }
    public IImgChain GetImageChain(string strRoleName) { return strRoleName == ChainRoleName ? m_Chain : null; }
    public ushort ImageChainCount { get { return (ushort)(m_Chain == null ? 0 : 1); } }
    public string[] ImageChainRoleNames { get { return m_Chain == null ? new string[0] : new[] { ChainRoleName }; } }

    public int StartGrabbing(IImgChain pImgChain)
    {
        if (pImgChain == null || !Initialized) return IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED;
        pImgChain.StartContinousAcq(true); // each frame is announced to the display
        return IImgChainErrors.CAMCTRL_NOERR;
    }

    public int StopGrabbing(IImgChain pImgChain)
    {
        if (pImgChain != null && pImgChain.ContinousAcqRuns) pImgChain.StopContinousAcq();
        return IImgChainErrors.CAMCTRL_NOERR;
    }

    public int StopGrabbingAll() { return m_Chain == null ? IImgChainErrors.CAMCTRL_NOERR : StopGrabbing(m_Chain); }
    public bool IsAnyGrabbing() { return m_Chain != null && m_Chain.ContinousAcqRuns; }
    public bool IsGrabbing(IImgChain pImgChain) { return pImgChain != null && pImgChain.ContinousAcqRuns; }
    public bool AllowMultipleContinuousGrabs { get; set; }

    /// <summary>The frame of the chain's grab region, copied into an 8-bit image; null when the grab fails.</summary>
    public unsafe EvreBex.SyriZa GrabNewImage(IImgAcquisition pImgChain, EGrabType eGrabType, uint nTimeout)
    {
        if (pImgChain == null) return null;
        bool aLive = pImgChain.ContinousAcqRuns;
        IntPtr aBuffer = aLive ? pImgChain.GetLastBufferSynced((int)nTimeout) : pImgChain.Snap(false);
        if (aBuffer == IntPtr.Zero) return null;
        try
        {
            int x = 0, y = 0, w = 0, h = 0;
            if (pImgChain.GetGrabRect(ref x, ref y, ref w, ref h) != IImgChainErrors.CAMCTRL_NOERR) return null;
            var anImage = new EvreBex.ByteImage();
            anImage.CreateImg((uint)w, (uint)h, (byte*)aBuffer.ToPointer());
            return anImage;
        }
        finally
        {
            if (aLive) pImgChain.ReleaseBuffer();
        }
    }

    public EvreBex.SyriZa SnapImage(IImgChain pImgChain) { return GrabNewImage(pImgChain, EGrabType.ENew, 5000); }
    public int SingleSnap(IImgChain pImgChain) { return SnapImage(pImgChain) == null ? IImgChainErrors.IMGGRAB_GRABBER_NOT_INITIALIZED : IImgChainErrors.CAMCTRL_NOERR; }

    public ICamCtrlSettingsDlg GetCamCtrlSettingsDlg(string strImgChainRoleName)
    {
        return GetImageChain(strImgChainRoleName) == null ? null : m_Chain.GetInterface(typeof(ICamCtrlSettingsDlg)) as ICamCtrlSettingsDlg;
    }

    public IParamSetMapGeneric<LPKFIPParamSet<GALDELIOFidParams>> FiducialSearchParamMap { get { return m_FidMap; } }
    public IParamSetMapGeneric<LPKFIPParamSet<GALDELIOFidRectParams>> FiducialRectSearchParamMap { get { return m_FidRectMap; } }
    public IParamSetMapGeneric<LPKFIPParamSet<GALDELIOEdgeBlobParams>> EdgeBlobOpParamMap { get { return m_EdgeBlobMap; } }
    public IParamSetMapGeneric<LPKFIPParamSet<LPKFLFParams>> LineFinderParamMap { get { return m_LineFinder; } }
    public IParamSetMapGeneric<LPKFIPParamSet<LPKFCFParams>> CircleFinderParamMap { get { return m_CircleMap; } }
    public IParamSetMapGeneric<LPKFIPParamSet<GALDELIOCornerFinderParams>> CornerFinderParamMap { get { return m_CornerMap; } }
    public IParamSetMapGeneric<LPKFIPParamSet<GALDELIOIntensityCheckParams>> IntensityCheckParamMap { get { return m_IntensityMap; } }
    public IParamSetMapGeneric<LPKFIPParamSet<GALDELIOHistogramParams>> HistogramParamMap { get { return m_HistogramMap; } }

    /// <summary>The display window fills the window handed in; it shows the frames of the chain whose display is started.</summary>
    public void InitDisplayWnd(IntPtr hWndParent, LANSATO.IImageDisplayControl pControl, bool bRegisterForIPOpEvents)
    {
        System.Windows.Forms.Control aParent = System.Windows.Forms.Control.FromHandle(hWndParent);
        if (aParent != null)
            m_Display.InitDispWindow(hWndParent, pControl, 0, 0, aParent.ClientSize.Width, aParent.ClientSize.Height, "IPGDI");
    }

    public void DeInitDisplayWnd() { m_Display.DeInitDispWindow(); }
    public int StartDisplay(IImgChain pImgChain) { return m_Display.StartDisplayForImgChain(pImgChain); }
    public int StopDisplay() { return m_Display.StopDisplayAll(); }
    public IImgDisplay IPDisplay { get { return Initialized ? m_Display : null; } }
    public IIPGraphics IPGraphics { get { return Initialized ? (IIPGraphics)m_Display.GetInterface(typeof(IIPGraphics)) : null; } }
    public IIPManualMeasure ManualMeasure { get { return Initialized ? (IIPManualMeasure)m_Display.GetInterface(typeof(IIPManualMeasure)) : null; } }
    public IIPDrawWindow IPDrawWindow { get { return Initialized ? m_Display : null; } }
    public void ClearOverlays() { }
    public void ClearOperatorResults() { }

    // Image operators, timing, calibration and analysis saving: none on offer.
    public bool MeasureExecTime { get; set; }
    public IPPerformanceInfo LastPerformanceInfo { get { return default(IPPerformanceInfo); } }
    public object GetInterface(Type type) { return null; }
    public void RegisterForIPOpEvents() { }
    public void UnRegisterEvents() { }
    public IImageOpBase GetImageOp(string strRoleName) { return null; }
    public ushort ImageOpCount { get { return 0; } }
    public string[] ImageOpRoleNames { get { return new string[0]; } }
    public int SnapSingleAndExec(IImageOpBase pOp, IImgChain pImgChain, bool bIgnoreGlobalROI, int nCmdID) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public int SnapSingleAndExec(IImageOpBase pOp, IImgChain pImgChain, bool bIgnoreGlobalROI) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public int SnapSingleAndExec(IImageOpBase pOp, IImgChain pImgChain) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    /// <summary>Runs the operator on a new frame of the chain.</summary>
    public int GrabAndExec(IImageOpBase pOp, IImgChain pImgChain, bool bIgnoreGlobalROI, int nCmdID)
    {
        EvreBex.SyriZa anImage = pOp == null ? null : GrabNewImage(pImgChain, EGrabType.ENew, 5000);
        if (anImage == null) return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR;
        pOp.Execute(anImage, null, nCmdID.ToString());
        return IImageOpBaseErrors.IMGOP_NOERR;
    }
    public int GrabAndExec(IImageOpBase pOp, IImgChain pImgChain, bool bIgnoreGlobalROI) { return GrabAndExec(pOp, pImgChain, bIgnoreGlobalROI, 0); }
    public int GrabAndExec(IImageOpBase pOp, IImgChain pImgChain) { return GrabAndExec(pOp, pImgChain, false, 0); }
    public int StartAsyncProcessing(IImgChain pImgChain) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public void StopAsyncProcessing(IImgChain pImgChain) { }
    public bool AsyncProcessingRuns(IImgChain pImgChain) { return false; }
    public int StartTriggeredProcessing(IImageOpBase pOp, IImgChain pImgChain, bool bSWTrigger, bool bIgnoreGlobalROI) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public int StopTriggeredProcessing(IImgChain pImgChain) { return IImageOpBaseErrors.IMGOP_NOERR; }
    public bool TriggeredProcessingRuns(IImgChain pImgChain) { return false; }
    public bool SynchronousTriggeredExecution { get; set; }
    public void SetTriggeredAcquisitionReadyHandler(IIPManagerBase.TriggeredAcquisitionReadyDelegate pDel) { }
    public void SetTrigProcOp(IImageOpBase pOp, bool bIgnoreGlobalROI) { }
    public void FireSWTrigger(IImgChain pImgChain) { }
    public void SimulateExposure(IImgChain pImgChain) { }
    public int ExecOnDisplayed(IImageOpBase pOp, IImgChain pImgChain, bool bIgnoreGlobalROI) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public int ExecOnDisplayed(IImageOpBase pOp, IImgChain pImgChain) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public IImageOpBase CreateOp(IPOperatorDescr pOperatorDescr) { return null; }
    public IList<IImageOpBase> GetCreatedOpList() { return new List<IImageOpBase>(); }
    public bool RemoveOp(IImageOpBase pOp) { return false; }
    public void RemoveAllOps() { }
    public IFocusPositioning Focussing { get { return null; } }
    public int SendPositioningRequest(double fPos) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public IIntensityCheck IntensityCheck { get { return null; } }
    public IHistogram Histogram { get { return null; } }
    public IFiducialSearch FiducialSearch { get { return null; } }
    public IFiducialRectSearch FiducialRectSearch { get { return null; } }
    public IEdgeBlobOp EdgeBlobOp { get { return null; } }
    public ILineFinder LineFinder { get { return m_LineFinder; } }
    public ICornerFinder CornerFinder { get { return null; } }
    public ICircleFinder CircleFinder { get { return null; } }
    public EvreBex.SyriZa GetSubImgCopy(EvreBex.SyriZa pImgSrc, System.Drawing.Rectangle rectSelectedRegion, bool b4ByteAlign) { return null; }
    public bool SaveAnalyzedImages { get; set; }
    public string SaveAnalyzedImagesPath { get; set; }
    public void SetAndSaveDefaultCalibSettings(ValueType pCalibSettings) { }
    public int CallDefaultCalibDetection(ref TCalibData tData, GALDELIOCalibInputParameter pInput) { return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR; }
    public void SetLogger(object pLogger) { }
    public void StartCamSettingsTest(IImgChain pImgChain, bool bExtTriggerSWForced) { }
    public void StopCamSettingsTest(IImgChain pImgChain) { }

    public void log(string str) { System.Diagnostics.Trace.WriteLine(str); }
    public void logInfo(string str) { log(str); }
    public void logError(string str) { log(str); }
    public void logTrace(string str) { log(str); }
    public void SetLogFile(string strLogFilePath) { }
    public void SetLogLevel(int nLogLevel) { m_LogLevel = nLogLevel; }
    public int GetLogLevel() { return m_LogLevel; }

    /// <summary>The parameter sets of one operator, by key, for the session; a new set is the operator's default.</summary>
    private class ParamMap<T> : IParamSetMapGeneric<T> where T : class
    {
        private readonly Func<T> m_NewSet;
        private readonly List<string> m_Keys = new List<string>();
        private readonly Dictionary<string, T> m_Sets = new Dictionary<string, T>();
        public ParamMap(Func<T> theNewSet) { m_NewSet = theNewSet; }
        public event DeviceDelegates.ValueChangedDelegate<string> EvActiveParamSetChanged;
        public int NumParamSets { get { return m_Keys.Count; } }
        public T get_ParamClass(string strKey) { T aSet; return m_Sets.TryGetValue(strKey, out aSet) ? aSet : null; }
        public void set_ParamClass(string strKey, T pParamClass) { AddParamSet(strKey, pParamClass); }
        public string this[int nIdx] { get { return m_Keys[nIdx]; } }
        public string ActKey { get; private set; }
        public string ParamFilePath { get; set; }
        public string ParamFileName { get { return typeof(T).Name + ".xml"; } }
        public string InitializeParamSets(ref int nKeyCount) { nKeyCount = m_Keys.Count; return ActKey; }
        public int AddDefaultParamSet(string strKey) { return AddParamSet(strKey, m_NewSet == null ? null : m_NewSet()); }
        public int AddParamSet(string strKey, T pParamClass)
        {
            if (!m_Sets.ContainsKey(strKey)) m_Keys.Add(strKey);
            m_Sets[strKey] = pParamClass;
            return IImageOpBaseErrors.IMGOP_NOERR;
        }
        public int ActivateParams(string strKey)
        {
            if (!m_Sets.ContainsKey(strKey)) return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            ActKey = strKey;
            EvActiveParamSetChanged?.Invoke(strKey);
            return IImageOpBaseErrors.IMGOP_NOERR;
        }
        public int RemoveParams(string strKey) { m_Keys.Remove(strKey); return m_Sets.Remove(strKey) ? IImageOpBaseErrors.IMGOP_NOERR : IImageOpBaseErrors.IMGOP_INVALID_PARAMETER; }
        public void RemoveAllParams() { m_Keys.Clear(); m_Sets.Clear(); ActKey = null; }
        public int LoadParams(string strKey) { return m_Sets.ContainsKey(strKey) ? IImageOpBaseErrors.IMGOP_NOERR : IImageOpBaseErrors.IMGOP_INVALID_PARAMETER; }
        public int SaveParams(string strKey) { return LoadParams(strKey); }
        public int LoadAllParams(ref int nKeyCount) { nKeyCount = m_Keys.Count; return IImageOpBaseErrors.IMGOP_NOERR; }
        public int SaveAllParams() { return IImageOpBaseErrors.IMGOP_NOERR; }
    }
}

/*
 * Base class for image-analysis operations that draw result overlays. It keeps a list of
 * region-and-result entries with a highlight flag on each, two score thresholds and four colours,
 * and it maps an entry's score and highlight state to a drawing colour. Most shared state is read
 * and written between Lock and Unlock, and each getter copies the field to a local before
 * unlocking. The constructor registers the operation under InstanceIndex in a managed global list
 * and in a native overlay list, and it allocates a GCHandle for the save-parameters delegate,
 * which the Dispose path frees. Subclasses supply DrawOverlay and OnSaveOpParams. The rest of the
 * file defines parameter-set classes, each with fixed defaults in GetDefault and a ParamSet setter
 * that stores the incoming value raw, runs its filter sizes through AdjustFilterSize and then
 * stores the result.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Infrastructure;
using JallaNex;
using DeviceDelegates;
using LANSATO;

namespace ValmeVan
{   
    /// <summary>replacement for CIPOpBase/IImageOpBase and IPControl</summary>
    public abstract class ValmeVanBase : GALDELIOImagingPluginBase, IIPControlDraw {
        /// <summary>
        /// Sets the colours, the thresholds 90 and 75 and both draw flags to off, registers the op,
        /// then creates the save-params delegate and its GCHandle. validCtor becomes true only
        /// after the last step, so an exception anywhere earlier makes the finally block call the
        /// base Dispose(true) before the exception leaves the constructor. That call goes straight
        /// to the base class, so this class's own Dispose override and ReleaseNative do not run on
        /// that path.
        /// </summary>
        public unsafe ValmeVanBase() {
            bool validCtor = false;
            try {
                m_ColorDraw = Color.FromArgb(0, 0, 255);
                m_pControlRegionAndResults = new List<GALDELIORegionAndResults>();
                // Registers under InstanceIndex in both the managed and the native operation
                // lists; UnRegisterOp removes the entry from both lists again.
                RegisterOp((IImageOpBase)this, new IntPtr(m_pNativeOpImpl));
                m_clrControlGoodScore = Color.FromArgb(85,240,105);
                m_clrControlMediumScore = Color.FromArgb(255,215,60);
                m_clrControlBadScore = Color.FromArgb(255,105,120);
                m_clrControlHighlight = Color.FromArgb(255,0,0);
                m_bEnableControlDraw = false;
                m_bActivateControlDraw = false;
                m_fGoodScoreThr = 90;
                m_fBadScoreThr = 75;
                Valid = false;
                m_pNativeOpImpl = null;
                m_bShowSizeParams = false;
                m_pPanAndZoomProvider = null;
                // The delegate is referenced both by this field and by the GCHandle allocated
                // next. ReleaseNative frees that handle during disposal.
                m_pSaveParamsCallback = new SimpleEventDelegate(OnSaveParamsCallback);
                GCHandle pinDeviceManagerHelper =
          GCHandle.Alloc(this.m_pSaveParamsCallback);
                m_hSaveParamsCallbackHandle = pinDeviceManagerHelper;
                validCtor = true;
}
            finally {
                // release allocated resources in heap extern call failed
                if (!validCtor) {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Managed and native release share one routine: Dispose(true) reaches ReleaseNative
        /// through here, and Dispose(false) calls it directly.
        /// </summary>
        private void ReleaseManaged() {
            ReleaseNative();
        }
        /// <summary>
        /// Both branches release this class's resources first and call the base Dispose inside a
        /// finally, so the base cleanup still runs if the release throws. The disposing flag is
        /// passed on unchanged.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) 
                try {
                    ReleaseManaged();
                }
                finally {
                    base.Dispose(true);
                }
            else 
                try {
                    ReleaseNative();
                }
                finally {
                    base.Dispose(false);
                }
        }
        /// <summary>
        /// Frees the callback handle only when it was allocated. A default GCHandle converts to
        /// IntPtr.Zero, so if no handle was ever allocated the Free call is skipped.
        /// </summary>
        private void ReleaseNative() {
            // free nativ resource
            if (GCHandle.ToIntPtr(this.m_hSaveParamsCallbackHandle) != IntPtr.Zero)
                m_hSaveParamsCallbackHandle.Free();
            IDisposable pIDispose = this.m_pControlRegionAndResults as IDisposable;
            if (pIDispose != null)
                pIDispose.Dispose();
        }
        protected abstract void OnSaveOpParams();
        /// <summary> callback function for calibration modules </summary>
        protected void OnSaveParamsCallback() {
            OnSaveOpParams();
        }
        /// <summary>
        /// Starts false from the constructor. Unlike the drawing properties below, it is read and
        /// written without Lock.
        /// </summary>
        public virtual Boolean Valid  {
            // U1 marshals the Boolean as a single byte across interop; the same attribute recurs
            // on the other Boolean members and parameters.
            [return:MarshalAs(UnmanagedType.U1)]get {
                return m_bValid;
            }

            [param:MarshalAs(UnmanagedType.U1)]set {
                m_bValid = value;
            }
        }

        /// <summary>
        /// Each locked property copies the field into a local inside Lock/Unlock and returns the
        /// copy after the lock is released.
        /// </summary>
        public virtual Boolean ShowSizeParams  {
            [return:MarshalAs(UnmanagedType.U1)]get {
                Lock();
                Boolean bTemp = m_bShowSizeParams;
                Unlock();
                return bTemp;
            }
            [param: MarshalAs(UnmanagedType.U1)]set {
                Lock();
                m_bShowSizeParams = value;
                Unlock();
            }
        }

        /// <summary>
        /// Always true at this level; a subclass may override it.
        /// </summary>
        public virtual Boolean IsAnalysisOp  {
            [return:MarshalAs(UnmanagedType.U1)]get {
                return true;
            }
        }

        public virtual Boolean EnableControlDraw  {
            [return:MarshalAs(UnmanagedType.U1)]get {
                Lock();
                Boolean bTemp = m_bEnableControlDraw;
                Unlock();
                return bTemp;
            }

            [param:MarshalAs(UnmanagedType.U1)]set {
                Lock();
                m_bEnableControlDraw = value;
                Unlock();
            }
        }

        /// <summary>
        /// Reads true only when both flags are set. For example, activated true with enabled false
        /// reads as false, and enabling drawing later turns it true without touching this flag. The
        /// setter stores only the activation flag.
        /// </summary>
        public virtual Boolean ActivateControlDraw  {
            [return:MarshalAs(UnmanagedType.U1)]get {
                Lock();
                Boolean bTemp = ((m_bActivateControlDraw == true) && (m_bEnableControlDraw == true));
                Unlock();
                return bTemp;
            }

            [param:MarshalAs(UnmanagedType.U1)]set {
                Lock();
                m_bActivateControlDraw = value;
                Unlock();
            }
        }

        /// <summary>
        /// A score at or above this value counts as good in GetColorFromScore; the constructor
        /// starts it at 90.
        /// </summary>
        public virtual double GoodScoreThr  {
            get {
                Lock();
                double fTemp = m_fGoodScoreThr;
                Unlock();
                return fTemp;
            }

            set {
                Lock();
                m_fGoodScoreThr = value;
                Unlock();
            }
        }

        /// <summary>
        /// A score strictly below this value counts as bad; the constructor starts it at 75. No
        /// code here keeps it below GoodScoreThr.
        /// </summary>
        public virtual double BadScoreThr  {
            get {
                Lock();
                double fTemp = m_fBadScoreThr;
                Unlock();
                return fTemp;
            }

            set {
                Lock();
                m_fBadScoreThr = value;
                Unlock();
            }
        }

        public virtual Color ClrGoodScore  {
            get {
                Lock();
                Color pTemp = m_clrControlGoodScore;
                Unlock();
                return pTemp;
            }

            set {
                Lock();
                m_clrControlGoodScore = value;
                Unlock();
            }
        }

        public virtual Color ClrMediumScore  {
            get {
                Lock();
                Color pTemp = m_clrControlMediumScore;
                Unlock();
                return pTemp;
            }

            set {
                Lock();
                m_clrControlMediumScore = value;
                Unlock();
            }
        }

        public virtual Color ClrBadScore  {
            get {
                Lock();
                Color pTemp = m_clrControlBadScore;
                Unlock();
                return pTemp;
            }

            set {
                Lock();
                m_clrControlBadScore = value;
                Unlock();
            }
        }

        public virtual Color ClrHighlight  {
            get {
                Lock();
                Color pTemp = m_clrControlHighlight;
                Unlock();
                return pTemp;
            }

            set {
                Lock();
                m_clrControlHighlight = value;
                Unlock();
            }
        }

        /// <summary>
        /// Returns m_ColorDraw when control drawing is disabled; otherwise it tests highlight,
        /// good, bad and then medium, in that order. With thresholds 90 and 75, a score of 92 gives
        /// good, 80 and exactly 75 give medium, and 74.9 gives bad. If the good threshold were set
        /// below the bad one, the good test still runs first and wins: with 70 and 80, a score of
        /// 75 is good. nIndex matters only for the highlight test.
        /// </summary>
        public virtual Color GetColorFromScore(int nIndex, double fScore) {
            Color pColor = m_ColorDraw;
            Lock();
            if (m_bEnableControlDraw) {
                // Highlighting takes precedence over the score, so a highlighted entry is drawn in
                // the highlight colour even with a good or bad score.
                if (IsHighlighted(nIndex)) {
                    pColor = m_clrControlHighlight;
                } else if (fScore >= m_fGoodScoreThr) {
                    pColor = m_clrControlGoodScore;
                } else if (fScore < m_fBadScoreThr) {
                    pColor = m_clrControlBadScore;
                } else {
                    pColor = m_clrControlMediumScore;
                }
            }
            Unlock();
			return pColor;
        }

        /// <summary>
        /// Clears the flag on every stored entry; a null list leaves nothing to do.
        /// </summary>
        public virtual void ResetHighlighting() {
            Lock();
            if (m_pControlRegionAndResults != null) {
                for (int i = 0; i < m_pControlRegionAndResults.Count; i++) {
                    m_pControlRegionAndResults[i].m_bHighlighted = false;
                }
            }
            Unlock();
        }

        /// <summary>
        /// An index outside 0..Count-1 is ignored without an error; for example, index 3 in a list
        /// of 3 entries changes nothing.
        /// </summary>
        public virtual void SetHighlight(int nIndex, [MarshalAs(UnmanagedType.U1)]bool bHighlight) {
            Lock();
            if (m_pControlRegionAndResults != null) {
                if (nIndex >= 0 && nIndex < m_pControlRegionAndResults.Count) {
                    m_pControlRegionAndResults[nIndex].m_bHighlighted = bHighlight;
                }
            }
            Unlock();
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public virtual Boolean IsHighlighted(int nIndex) {
            Boolean bHighlighted = false;
            Lock();
            if (m_pControlRegionAndResults != null) {
                if (nIndex >= 0 && nIndex < m_pControlRegionAndResults.Count) {
                    bHighlighted = m_pControlRegionAndResults[nIndex].m_bHighlighted;
                }
            }
            Unlock();
            return bHighlighted;
        }

        /// <summary>
        /// Returns a new list that CopyOverlayRegions fills while the lock is held, so callers
        /// never receive the internal list object and can keep the result after the lock is
        /// released.
        /// </summary>
        public virtual List<GALDELIORegionAndResults> GetOverlayRegions() {
            List<GALDELIORegionAndResults> pRetVal = null;
            Lock();
            pRetVal = new List<GALDELIORegionAndResults>();
            GALDELIORegionAndResults.CopyOverlayRegions(m_pControlRegionAndResults, pRetVal);
            Unlock();
            return pRetVal;
        }
        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        public virtual void UpdateControlRegions() {
        }
        /// <summary>
        /// Stores the provider reference under the lock. GetPanAndZoomRef returns that same
        /// reference, which is null until this is called.
        /// </summary>
        public virtual void SetPanAndZoomRef(IIPPanAndZoom pPanAndZoomProvider) {
            Lock();
            m_pPanAndZoomProvider = pPanAndZoomProvider;
            Unlock();
        }
        public IIPPanAndZoom GetPanAndZoomRef() {
            IIPPanAndZoom pRetVal = null;
            Lock();
            pRetVal = m_pPanAndZoomProvider;
            Unlock();
            return pRetVal;
        }
        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        public virtual void ResetCalibration() {
        }
        /// <summary>
        /// Subclasses must draw their overlay onto the given Graphics.
        /// </summary>
        public abstract void DrawOverlay(Graphics pGraphics);
        /// <summary>
        /// Registers the op twice under the same InstanceIndex: the managed object in the shared
        /// list returned by GetObj, and the native pointer in the global native overlay list after
        /// casting it to the overlay interface pointer type.
        /// </summary>
        public unsafe virtual void RegisterOp(IImageOpBase pOp, IntPtr pNativeOvlOp) {
            GALDELIOGlobalList<IImageOpBase> pImageOpBaseList = null;
            pImageOpBaseList = GALDELIOGlobalList<IImageOpBase>.GetObj();
            pImageOpBaseList.Register(InstanceIndex, pOp);
            COverlayOpList* pList = Module1.LPKFIP_GetGlobalOverlayOpList();
            Module1.LPKFIP_OverlayOpList_Register(pList, InstanceIndex,
          (CIPOpOverlayGDIIF*)pNativeOvlOp.ToPointer());
        }
        /// <summary>
        /// Mirrors RegisterOp step for step and takes the same kind of arguments, removing the
        /// InstanceIndex entry from the managed list and then from the native list.
        /// </summary>
        public unsafe virtual void UnRegisterOp(IImageOpBase pOp, IntPtr pNativeOvlOp) {
            GALDELIOGlobalList<IImageOpBase> pImageOpBaseList = null;
            pImageOpBaseList = GALDELIOGlobalList<IImageOpBase>.GetObj();
            pImageOpBaseList.UnRegister(InstanceIndex, pOp);
            COverlayOpList* pList = Module1.LPKFIP_GetGlobalOverlayOpList();
            Module1.LPKFIP_OverlayOpList_UnRegister(pList, InstanceIndex,
          (CIPOpOverlayGDIIF*)pNativeOvlOp.ToPointer());
        }
        /// <summary>
        /// Returns -1 when the list is null and Count otherwise, so -1 means there is no list while
        /// 0 means an empty one.
        /// </summary>
        protected int getNumOverlayRegions() {
            int nRetVal = -1;
            Lock();
            if (m_pControlRegionAndResults != null) {
                nRetVal = m_pControlRegionAndResults.Count;
            }
            Unlock();
            return nRetVal;
        }
        /// <summary>
        /// Under one lock, empties and disposes each entry's region and then clears the list.
        /// Entries whose region is null skip the dispose step, and every entry is dropped by Clear.
        /// </summary>
        protected virtual void clearControlRegions() {
            GALDELIORegionAndResults pRegionAndResults = null;
            Lock();
            foreach (GALDELIORegionAndResults pRegionAndResults_loopVariable in m_pControlRegionAndResults) {
                pRegionAndResults = pRegionAndResults_loopVariable;
                if (pRegionAndResults.m_pRegion != null) {
                    pRegionAndResults.m_pRegion.MakeEmpty();
                    IDisposable DisposeRes = pRegionAndResults.m_pRegion;
                    if (DisposeRes != null)
                        DisposeRes.Dispose();
                }
            }
            m_pControlRegionAndResults.Clear();
            Unlock();
        }
        /// <summary>
        /// Colour returned by GetColorFromScore when control drawing is off. It starts as (0,0,255)
        /// from the constructor and can be changed only through DrawColor.
        /// </summary>
        private Color m_ColorDraw;
        // The unit the display shows lengths in.
        protected IIPDisplayProps.EDisplayUnit DisplayUnit_;
        /// <summary>
        /// Write-only, with no getter; within this class the value is read only by
        /// GetColorFromScore.
        /// </summary>
        public virtual Color DrawColor {
            set { Lock(); m_ColorDraw = value; Unlock(); }
        }
        /// <summary>
        /// Converted to an IntPtr and passed to RegisterOp in the constructor.
        /// </summary>
        private unsafe CIPOpNativeIF* m_pNativeOpImpl;
        private Boolean m_bShowSizeParams;
        /// <summary>
        /// Protected, so subclasses can reach the provider directly; the accessors above wrap it in
        /// the lock.
        /// </summary>
        protected IIPPanAndZoom m_pPanAndZoomProvider;
        /// <summary>
        /// Per-region entries. A list position is the nIndex taken by the highlight and colour
        /// methods.
        /// </summary>
        protected List<GALDELIORegionAndResults> m_pControlRegionAndResults;
        private Color m_clrControlGoodScore;
        private Color m_clrControlMediumScore;
        private Color m_clrControlBadScore;
        private Color m_clrControlHighlight;
        private Boolean m_bEnableControlDraw;
        private Boolean m_bActivateControlDraw;
        private double m_fGoodScoreThr;
        private double m_fBadScoreThr;
        /// <summary>
        /// Kept in a field so this object holds the delegate in addition to the GCHandle below.
        /// </summary>
        protected SimpleEventDelegate m_pSaveParamsCallback;
        protected GCHandle m_hSaveParamsCallbackHandle;
        private Boolean m_bValid;
    } //// ValmeVanBase

    #region "AP ParamSets" /////////////////////////////
    #region "IPCalibModuleBase" extend-Classes
    /// <summary>
    /// Parameter set made of three filter sizes, two flags and a low and a high threshold.
    /// GetDefault supplies the starting values, and the setter stores raw and adjusted forms.
    /// </summary>
    public class CLPKFEDParams : LPKFIPParamSet<LPKFEDParams> {
        /// <summary>
        /// Passes the initial values and the size straight to the base constructor.
        /// </summary>
        public CLPKFEDParams(ref LPKFEDParams pEDParams, ref IPSize size) : 
        base(ref pEDParams, ref size) {}
        public CLPKFEDParams() {}
        /// <summary>
        /// The low threshold of 400 stays below the high threshold of 900. Unlike the nested
        /// defaults in the classes below, image saving is on here (1).
        /// </summary>
        public override void GetDefault(ref LPKFEDParams @params) {
            @params.nSobelFilterSize = 5;
            @params.nSmoothFilterSize = 15;
            @params.nAddFilterSize = 1;
            @params.nDoAC = 0;
            @params.nDoSaveImages = 1;
            @params.fLowThr = 400.0;
            @params.fHiThr = 900.0;
        }
        /// <summary>
        /// Both stores sit inside one Lock/Unlock pair. m_ParamSetRaw receives value before any
        /// AdjustFilterSize call, and m_ParamSet receives it after all three calls. Only the setter
        /// is overridden in this class.
        /// </summary>
        public override LPKFEDParams ParamSet {
            set {
                Lock();
                ref LPKFEDParams refLPKFEDParams1 = ref m_ParamSetRaw;
                refLPKFEDParams1 = value;
                AdjustFilterSize(ref value.nSmoothFilterSize);
                AdjustFilterSize(ref value.nSobelFilterSize);
                AdjustFilterSize(ref value.nAddFilterSize);
                ref LPKFEDParams refLPKFEDParams = ref m_ParamSet;
                refLPKFEDParams = value;
                Unlock();
            }
        }
    } //CLED

    /// <summary>
    /// Wraps a complete edge parameter block in edParams and adds line-search limits; the setter
    /// adjusts the three nested filter sizes.
    /// </summary>
    public class CLPKFLFParams : LPKFIPParamSet<LPKFLFParams> {
        public CLPKFLFParams(ref LPKFLFParams pLFParams, ref IPSize size) : 
        base(ref pLFParams, ref size) {}
        public CLPKFLFParams() {}
        /// <summary>
        /// These nested edge defaults differ from the standalone ones above: smooth size 11 instead
        /// of 15, thresholds 500 and 1000 instead of 400 and 900, and image saving off.
        /// </summary>
        public override void GetDefault(ref LPKFLFParams @params) {
            @params.edParams.nSmoothFilterSize = 11;
            @params.edParams.nSobelFilterSize = 5;
            @params.edParams.nAddFilterSize = 1;
            @params.edParams.nDoAC = 0;
            @params.edParams.nDoSaveImages = 0;
            @params.edParams.fLowThr = 500.0;
            @params.edParams.fHiThr = 1000.0;
            @params.nMaxLineCount = 6;
            @params.fMinLineLength = 100.0;
            @params.fRadIncr = 1.0;
            // The radius range spans -10000 to 10000 with the fRadIncr step of 1 set just above.
            @params.fRadMin = -10000.0;
            @params.fRadMax = 10000.0;
            @params.fMinRadDiff = 10.0;
            @params.fAngleIncr = 0.001;
            @params.fDefAngle = 0.0;
            @params.fAngleTolerance = -1.0;
            @params.nDirection = -1;
            @params.nDoRefineCornerF = 0;
            @params.nDoShowLinesInCornerFinder = 0;
            @params.nCalcScore = 1;
            @params.fMinScore = 30.0;
        }
        /// <summary>
        /// Same raw-then-adjusted order as the first set, reaching the filter sizes through
        /// edParams.
        /// </summary>
        public override LPKFLFParams ParamSet {
            set {
                Lock();
                ref LPKFLFParams refLPKFLFParams1 = ref m_ParamSetRaw;
                refLPKFLFParams1 = value;
                AdjustFilterSize(ref value.edParams.nSmoothFilterSize);
                AdjustFilterSize(ref value.edParams.nSobelFilterSize);
                AdjustFilterSize(ref value.edParams.nAddFilterSize);
                ref LPKFLFParams refLPKFLFParams = ref m_ParamSet;
                refLPKFLFParams = value;
                Unlock();
            }
        }
    } // CLinefinder

    /// <summary>
    /// Nests the line parameters in lfParams, which in turn nest the edge parameters in edParams.
    /// </summary>
    public class CLPKFCornerFinderParams : LPKFIPParamSet<GALDELIOCornerFinderParams> {
        public CLPKFCornerFinderParams(ref GALDELIOCornerFinderParams pCornerFinderParams, 
        ref IPSize size) : base(ref pCornerFinderParams, ref size) {}
        public CLPKFCornerFinderParams() {}
        /// <summary>
        /// Repeats the line defaults field for field and adds fSearchAngle 0, so the two default
        /// lists match only while both methods are edited together.
        /// </summary>
        public override void GetDefault(ref GALDELIOCornerFinderParams @params) {
            @params.lfParams.edParams.nSmoothFilterSize = 11;
            @params.lfParams.edParams.nSobelFilterSize = 5;
            @params.lfParams.edParams.nAddFilterSize = 1;
            @params.lfParams.edParams.nDoAC = 0;
            @params.lfParams.edParams.nDoSaveImages = 0;
            @params.lfParams.edParams.fLowThr = 500.0;
            @params.lfParams.edParams.fHiThr = 1000.0;
            @params.lfParams.nMaxLineCount = 6;
            @params.lfParams.fMinLineLength = 100.0;
            @params.lfParams.fRadIncr = 1.0;
            @params.lfParams.fRadMin = -10000.0;
            @params.lfParams.fRadMax = 10000.0;
            @params.lfParams.fMinRadDiff = 10.0;
            @params.lfParams.fAngleIncr = 0.001;
            @params.lfParams.fDefAngle = 0.0;
            @params.lfParams.fAngleTolerance = -1.0;
            @params.lfParams.nDirection = -1;
            @params.lfParams.nDoRefineCornerF = 0;
            @params.lfParams.nDoShowLinesInCornerFinder = 0;
            @params.fSearchAngle = 0.0;
            @params.lfParams.nCalcScore = 1;
            @params.lfParams.fMinScore = 30.0;
        }
        /// <summary>
        /// Adjusts the filter sizes two levels down, at lfParams.edParams, before storing the
        /// result.
        /// </summary>
        public override GALDELIOCornerFinderParams ParamSet {
            set {
                Lock();
                ref GALDELIOCornerFinderParams refGALDELIOCornerFinderParams1 = ref m_ParamSetRaw;
                refGALDELIOCornerFinderParams1 = value;
                AdjustFilterSize(ref value.lfParams.edParams.nSmoothFilterSize);
                AdjustFilterSize(ref value.lfParams.edParams.nSobelFilterSize);
                AdjustFilterSize(ref value.lfParams.edParams.nAddFilterSize);
                ref GALDELIOCornerFinderParams refGALDELIOCornerFinderParams = ref m_ParamSet;
                refGALDELIOCornerFinderParams = value;
                Unlock();
            }
        }
    } // CLPKFCornerFinder

    /// <summary>
    /// Parameter set with a nested edge block plus X, Y and radius bounds and circle-count limits.
    /// </summary>
    public class CLPKFCFParams : LPKFIPParamSet<LPKFCFParams> {
        public CLPKFCFParams(ref LPKFCFParams pCFParams, ref IPSize size) : 
        base(ref pCFParams, ref size) {}
        public CLPKFCFParams() {}
        /// <summary>
        /// The nested edge defaults here use larger values: Sobel size 15, add size 3, and
        /// thresholds 800 and 1500.
        /// </summary>
        public override void GetDefault(ref LPKFCFParams @params) {
            @params.edParams.nSmoothFilterSize = 11;
            @params.edParams.nSobelFilterSize = 15;
            @params.edParams.nAddFilterSize = 3;
            @params.edParams.nDoAC = 0;
            @params.edParams.nDoSaveImages = 0;
            @params.edParams.fLowThr = 800.0;
            @params.edParams.fHiThr = 1500.0;
            // Default bounds are X from 0 to 639 and Y from 0 to 479 with the increment fXYIncr of
            // 0.05. The radius runs from 0 to 10000 with a step of 0.01.
            @params.fXYIncr = 0.05;
            @params.fXMin = 0.0;
            @params.fXMax = 639.0;
            @params.fYMin = 0.0;
            @params.fYMax = 479.0;
            @params.fRadIncr = 0.01;
            @params.fRadMin = 0.0;
            @params.fRadMax = 10000.0;
            @params.fMinRadDiff = 10.0;
            // Defaults allow one circle at most, and nMinPointsForCircle asks for 16.
            @params.nMaxCircleCount = 1;
            @params.nMinPointsForCircle = 16;
        }
        /// <summary>
        /// Same raw-then-adjusted order as the other setters, through edParams.
        /// </summary>
        public override LPKFCFParams ParamSet {
            set {
                Lock();
                ref LPKFCFParams refLPKFCFParams1
                    = ref m_ParamSetRaw;
                refLPKFCFParams1 = value;
                AdjustFilterSize(ref value.edParams.nSmoothFilterSize);
                AdjustFilterSize(ref value.edParams.nSobelFilterSize);
                AdjustFilterSize(ref value.edParams.nAddFilterSize);
                ref LPKFCFParams refLPKFCFParams = ref m_ParamSet;
                refLPKFCFParams = value;
                Unlock();
            }
        }
    } // CitcleFinder

    /// <summary>
    /// Blob parameters carry two filter sizes, median and rank; both default to 1 and both are
    /// adjusted by the setter.
    /// </summary>
    public class CLPKFBlobParams : LPKFIPParamSet<GALDELIOBlobParams> {
        public CLPKFBlobParams(ref GALDELIOBlobParams pParams, ref IPSize size) : 
        base(ref pParams, ref size) {}
        public CLPKFBlobParams() {}
        public override void GetDefault(ref GALDELIOBlobParams @params) {
            @params.fThrFactor = 1.0;
            @params.nMedianFilterSize = 1;
            @params.nRankFilterSize = 1;
            @params.nDoAC = 0;
            @params.nDoSaveImages = 0;
            // nFitForm is 2 here and in the circle fiducial set; the rectangle fiducial set below
            // uses 3.
            @params.nFitForm = 2;
            @params.nImageInvert = 0;
            @params.nCalcCentralMoments = 1;
        }
        public override GALDELIOBlobParams ParamSet {
            set {
                Lock();
                ref GALDELIOBlobParams refGALDELIOBlobParams1 = ref m_ParamSetRaw;
                refGALDELIOBlobParams1 = value;
                AdjustFilterSize(ref value.nMedianFilterSize);
                AdjustFilterSize(ref value.nRankFilterSize);
                ref GALDELIOBlobParams refGALDELIOBlobParams = ref m_ParamSet;
                refGALDELIOBlobParams = value;
                Unlock();
            }
        }
    } // CLPKFBlob

    /// <summary>
    /// Wraps blob parameters in blobParams. Its blob defaults match the plain blob set except
    /// nCalcCentralMoments, which is 0 here and 1 there.
    /// </summary>
    public class CLPKFFidParams : LPKFIPParamSet<GALDELIOFidParams> {
        public CLPKFFidParams(ref GALDELIOFidParams pParams, ref IPSize size) : 
        base(ref pParams, ref size) {}
        public CLPKFFidParams() {}
        public override void GetDefault(ref GALDELIOFidParams @params) {
            @params.blobParams.fThrFactor = 1.0;
            @params.blobParams.nMedianFilterSize = 1;
            @params.blobParams.nRankFilterSize = 1;
            @params.blobParams.nDoAC = 0;
            @params.blobParams.nDoSaveImages = 0;
            @params.blobParams.nFitForm = 2;
            @params.blobParams.nImageInvert = 0;
            @params.blobParams.nCalcCentralMoments = 0;
            @params.fDefCircle = 10.0;
            @params.fMinQuality = 800000.0;
            @params.nBFFO = 0;
            @params.fMinDiam = 0.0;
            // The diameter range defaults to 0 through 1000.
            @params.fMaxDiam = 1000.0;
            @params.fMaxFormFactor = -1.0;
            @params.fMinLengthFactor = 0.1;
            @params.nNumIterations = 1;
            @params.fExcludeRatio = 0.1;
        }
        /// <summary>
        /// Only the two nested blob filter sizes go through AdjustFilterSize.
        /// </summary>
        public override GALDELIOFidParams ParamSet {
            set {
                Lock();
                ref GALDELIOFidParams refGALDELIOFidParams1 = ref m_ParamSetRaw;
                refGALDELIOFidParams1 = value;
                AdjustFilterSize(ref value.blobParams.nMedianFilterSize);
                AdjustFilterSize(ref value.blobParams.nRankFilterSize);
                ref GALDELIOFidParams refGALDELIOFidParams = ref m_ParamSet;
                refGALDELIOFidParams = value;
                Unlock();
            }
        }
    } // CircleFidFinder
        
    /// <summary>
    /// Rectangle parameters built on a nested blob block with width, height and angle limits.
    /// </summary>
    public class CLPKFFidRectParams : LPKFIPParamSet<GALDELIOFidRectParams> {
        public CLPKFFidRectParams(ref GALDELIOFidRectParams pParams, ref IPSize size) : 
        base(ref pParams, ref size) {}
        public CLPKFFidRectParams() {}
        public override void GetDefault(ref GALDELIOFidRectParams @params) {
            @params.blobParams.fThrFactor = 1.0;
            @params.blobParams.nMedianFilterSize = 1;
            @params.blobParams.nRankFilterSize = 1;
            @params.blobParams.nDoAC = 0;
            @params.blobParams.nDoSaveImages = 0;
            @params.blobParams.nFitForm = 3;
            @params.blobParams.nCalcCentralMoments = 1;
            @params.blobParams.nImageInvert = 0;
            // Width and height each default to 80 and are bounded by 10 and 200. fMaxAngleDev is
            // 360 around fDefAngle 0.
            @params.fDefHeight = 80.0;
            @params.fDefWidth = 80.0;
            @params.fMinQuality = 800000.0;
            @params.fMinWidth = 10.0;
            @params.fMaxWidth = 200.0;
            @params.fMinHeight = 10.0;
            @params.fMaxHeight = 200.0;
            @params.fDefAngle = 0.0;
            @params.fMaxAngleDev = 360.0;
            @params.fMinLengthFactor = 0.1;
        }
        /// <summary>
        /// Adjusts the two nested blob filter sizes between the raw store and the adjusted store.
        /// </summary>
        public override GALDELIOFidRectParams ParamSet {
            set {
                Lock();
                ref GALDELIOFidRectParams refGALDELIOFidRectParams1 = ref m_ParamSetRaw;
                refGALDELIOFidRectParams1 = value;
                AdjustFilterSize(ref value.blobParams.nMedianFilterSize);
                AdjustFilterSize(ref value.blobParams.nRankFilterSize);
                ref GALDELIOFidRectParams refGALDELIOFidRectParams = ref m_ParamSet;
                refGALDELIOFidRectParams = value;
                Unlock();
            }
        }
    } // CRectangleFidFinder

    /// <summary>
    /// Holds both a blob block and an edge block, so its setter adjusts five filter sizes: two from
    /// blobParams and three from edParams.
    /// </summary>
    public class CLPKFEdgeBlobParams : LPKFIPParamSet<GALDELIOEdgeBlobParams> {
        public CLPKFEdgeBlobParams(ref GALDELIOEdgeBlobParams pParams, ref IPSize size) : 
        base(ref pParams, ref size) {}
        public CLPKFEdgeBlobParams() {}
        public override void GetDefault(ref GALDELIOEdgeBlobParams @params) {
            @params.blobParams.fThrFactor = 1.0;
            // The median filter defaults to 5 here rather than the 1 used by the other blob-based
            // sets.
            @params.blobParams.nMedianFilterSize = 5;
            @params.blobParams.nRankFilterSize = 1;
            @params.blobParams.nDoAC = 0;
            @params.blobParams.nDoSaveImages = 0;
            @params.blobParams.nImageInvert = 0;
            // The nested edge smooth size defaults to 3, smaller than in any other set in this
            // file.
            @params.edParams.nSmoothFilterSize = 3;
            @params.edParams.nSobelFilterSize = 5;
            @params.edParams.nAddFilterSize = 1;
            @params.edParams.fLowThr = 400.0;
            @params.edParams.fHiThr = 900.0;
            @params.edParams.nDoAC = 0;
            @params.edParams.nDoSaveImages = 0;
            @params.nCalcBlobToBlobDist = 0;
            @params.fLineFitRgeFac = 1.0;
            @params.nCalcLineOffset = 0;
            @params.nConnectDist = 11;
            @params.fMinAreaQuot = 0.5;
            @params.nCalcFeatureDist = 0;
            // Rectangle diagonal limits default to the range 1 through 1000.
            @params.fMinRectDiag = 1.0;
            @params.fMaxRectDiag = 1000.0;
            @params.fMinLengthFactor = 0.1;
        }
        public override GALDELIOEdgeBlobParams ParamSet {
            set {
                Lock();
                ref GALDELIOEdgeBlobParams refGALDELIOEdgeBlobParams1 = ref m_ParamSetRaw;
                refGALDELIOEdgeBlobParams1 = value;
                AdjustFilterSize(ref value.blobParams.nMedianFilterSize);
                AdjustFilterSize(ref value.blobParams.nRankFilterSize);
                AdjustFilterSize(ref value.edParams.nSmoothFilterSize);
                AdjustFilterSize(ref value.edParams.nSobelFilterSize);
                AdjustFilterSize(ref value.edParams.nAddFilterSize);
                ref GALDELIOEdgeBlobParams refGALDELIOEdgeBlobParams = ref m_ParamSet;
                refGALDELIOEdgeBlobParams = value;
                Unlock();
            }
        }
    } // CLPKFEdgeBlob

    /// <summary>
    /// Blob parameters plus area and angle limits. The area defaults span 30 to 1.0E7, which is ten
    /// million.
    /// </summary>
    public class CLPKFBlobCalibParams : LPKFIPParamSet<GALDELIOBlobCalibParams> {
        public CLPKFBlobCalibParams(ref GALDELIOBlobCalibParams pParams, ref IPSize size) : 
        base(ref pParams, ref size){}
        public CLPKFBlobCalibParams() {}
        public override void GetDefault(ref GALDELIOBlobCalibParams @params) {
            @params.blobParams.fThrFactor = 1.0;
            @params.blobParams.nMedianFilterSize = 1;
            @params.blobParams.nRankFilterSize = 1;
            @params.blobParams.nDoAC = 0;
            @params.blobParams.nDoSaveImages = 0;
            @params.blobParams.nImageInvert = 0;
            @params.fMinArea = 30.0;
            @params.fMaxArea = 1.0E7;
            @params.fMaxAngleDev = 360.0;
        }
        /// <summary>
        /// Adjusts the two nested blob filter sizes after the raw copy is stored and before the
        /// adjusted copy is stored, all under one lock.
        /// </summary>
        public override GALDELIOBlobCalibParams ParamSet {
            set {
                Lock();
                ref GALDELIOBlobCalibParams refGALDELIOBlobCalibParams1
                    = ref m_ParamSetRaw;
                refGALDELIOBlobCalibParams1 = value;
                AdjustFilterSize(ref value.blobParams.nMedianFilterSize);
                AdjustFilterSize(ref value.blobParams.nRankFilterSize);
                ref GALDELIOBlobCalibParams refGALDELIOBlobCalibParams
                    = ref m_ParamSet;
                refGALDELIOBlobCalibParams = value;
                Unlock();
            }
        }
    } // CLPKFBlobCalib
    #endregion
    #endregion
} // ValmeVan

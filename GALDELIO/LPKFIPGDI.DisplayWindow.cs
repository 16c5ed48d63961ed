using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using DeviceError;
using EvreBex;
using JallaNex;
using ValmeVan;

public unsafe partial class LPKFIPGDI
{
    private int m_nImgWidth;
    private int m_nImgHeight;
    private Point m_DispOffs;
    private double m_fImgZoom = 1.0;

    /// <summary>
    /// Takes the instance number from the init data and makes the overlay graphics and the manual
    /// measurement drawn in the window.
    /// </summary>
    public override void Init(object parameter)
    {
        Infrastructure.GALDELIOImagingPluginInitParamBase pInit = parameter as Infrastructure.GALDELIOImagingPluginInitParamBase;
        if (pInit != null)
            InstanceIndex = pInit.m_nININo;
        DisposeOverlays();
        Lock();
        m_pIFGraphics = new DortaLia { DrawWin = this };
        m_pIFManualMeasure = new LPKFIPManualMeasureGDI { DrawWin = this };
        Unlock();
        raise_OnInitReady(new CErrorContainer());
    }

    public override void DeInit()
    {
        StopDisplayAll();
        DeInitDispWindow();
        m_evStopImgToDisplayThread.Set();
        m_pImgToDisplayThread.Stop();
        FreeImgCopy();
        DisposeOverlays();
    }

    private void DisposeOverlays()
    {
        Lock();
        if (m_pIFGraphics != null)
            ((IDisposable)m_pIFGraphics).Dispose();
        if (m_pIFManualMeasure != null)
            ((IDisposable)m_pIFManualMeasure).Dispose();
        m_pIFGraphics = null;
        m_pIFManualMeasure = null;
        Unlock();
    }

    public virtual int InitDispWindow(IntPtr hParentWindow, int x, int y, int w, int h, string strWndName)
    {
        Lock();
        DeInit_Internal();
        m_pGDIWnd = CIPGraphicsWndIF.Create(hParentWindow, x, y, w, h, strWndName, DrawOverlays);
        bool bOK = m_pGDIWnd != null;
        Unlock();
        if (!bOK)
            return IIPDrawWindowErrors.IIPDRAW_INVALID_WINDOW;
        // The display thread hands each new image copy to the window, until DeInit.
        if (!m_pImgToDisplayThread.IsThreadRunning())
        {
            m_evStopImgToDisplayThread.Reset();
            m_pImgToDisplayThread.Start(true, 0, false, null);
        }
        m_evNewImgToDisplay.Set();
        return IIPDrawWindowErrors.IIPDRAW_NOERR;
    }

    private void DeInit_Internal()
    {
        if (m_pGDIWnd != null)
            CIPGraphicsWndIF.Destroy(m_pGDIWnd);
        m_pGDIWnd = null;
    }

    public virtual int MoveDispWindow(int x, int y, int w, int h)
    {
        Lock();
        bool bOK = m_pGDIWnd != null;
        if (bOK)
            CIPGraphicsWndIF.Window(m_pGDIWnd).Bounds = new Rectangle(x, y, w, h);
        Unlock();
        if (!bOK)
            return IIPDrawWindowErrors.IIPDRAW_NOT_READY;
        if (OnWndChanged != null)
            OnWndChanged(x, y, w, h);
        return IIPDrawWindowErrors.IIPDRAW_NOERR;
    }

    public virtual void GetDispWindowPos(ref int nX, ref int nY, ref int nW, ref int nH)
    {
        Lock();
        if (m_pGDIWnd != null)
        {
            Rectangle r = CIPGraphicsWndIF.Window(m_pGDIWnd).Bounds;
            nX = r.X; nY = r.Y; nW = r.Width; nH = r.Height;
        }
        Unlock();
    }

    // The size of the image held, else the size last set.
    public virtual void GetImgSize(ref int nW, ref int nH)
    {
        Lock();
        nW = m_pImgCopy != null ? (int)m_pImgCopy.Width : m_nImgWidth;
        nH = m_pImgCopy != null ? (int)m_pImgCopy.Height : m_nImgHeight;
        Unlock();
    }

    public virtual void SetImgSize(int nW, int nH)
    {
        Lock();
        m_nImgWidth = nW;
        m_nImgHeight = nH;
        Unlock();
    }

    public virtual void GetPixelPosition(int nXWnd, int nYWnd, ref int nXPix, ref int nYPix)
    {
        Lock();
        nXPix = (int)((nXWnd - m_DispOffs.X) / m_fImgZoom);
        nYPix = (int)((nYWnd - m_DispOffs.Y) / m_fImgZoom);
        Unlock();
    }

    public virtual int StartDisplayForImgChain(IImgChain pImgChain)
    {
        Lock();
        if (!m_pImgChainEventsRegistered.ContainsKey(pImgChain))
            m_pImgChainEventsRegistered.Add(pImgChain, false);
        Unlock();
        RegisterImgChainEvents(pImgChain);
        return IIPDrawWindowErrors.IIPDRAW_NOERR;
    }

    public virtual int StopDisplayAll()
    {
        Lock();
        List<IImgChain> pChains = new List<IImgChain>(m_pImgChainEventsRegistered.Keys);
        Unlock();
        foreach (IImgChain pImgChain in pChains)
            UnRegisterImgChainEvents(pImgChain);
        return IIPDrawWindowErrors.IIPDRAW_NOERR;
    }

    public virtual bool DisplayActive { get { return AnyImgChainEventsRegistered(); } }

    public virtual void CenterImageInDisplay()
    {
        int x = 0, y = 0, w = 0, h = 0, nImgW = 0, nImgH = 0;
        GetDispWindowPos(ref x, ref y, ref w, ref h);
        GetImgSize(ref nImgW, ref nImgH);
        Lock();
        m_DispOffs = new Point((int)((w - nImgW * m_fImgZoom) / 2), (int)((h - nImgH * m_fImgZoom) / 2));
        Unlock();
        m_evNewImgToDisplay.Set();
    }

    public virtual int TextOffset { get; set; }

    public virtual IIPPanAndZoom.EViewMode ViewMode { get; set; }

    public virtual double ImgZoom
    {
        get { Lock(); double f = m_fImgZoom; Unlock(); return f; }
        set { Lock(); m_fImgZoom = value; Unlock(); m_evNewImgToDisplay.Set(); }
    }

    public virtual bool IsPanningEnabled { get { return ViewMode == IIPPanAndZoom.EViewMode.PAN_AND_ZOOM; } }

    public virtual Point displayposoffs { get { Lock(); Point p = m_DispOffs; Unlock(); return p; } }

    /// <summary>
    /// The display thread: each new image copy goes to the window, unless the display is suspended
    /// or runs empty; it ends when the stop event is set.
    /// </summary>
    private void TF_SetImgToDisplay(uint nTimeout, object pObj)
    {
        WaitHandle[] events = { m_evStopImgToDisplayThread, m_evDispThreadRunEmptyCmd, m_evNewImgToDisplay };
        for (int n = WaitHandle.WaitAny(events); n != 0; n = WaitHandle.WaitAny(events))
        {
            if (n == 1)
            {
                SignalDispThreadRunsEmpty();
                continue;
            }
            if (IsDispThreadRunningEmpty() || DisplaySuspended)
                continue;
            Lock();
            if (m_pGDIWnd != null && m_pImgCopy != null)
                CIPGraphicsWndIF.SetImage(m_pGDIWnd, m_pImgCopy, m_fImgZoom, m_DispOffs);
            Unlock();
        }
    }

    // New results of an operator: its overlay is drawn again.
    private void OnNewOpResults(IImageOpBase pOp, SyriZa pImgIn, string strExecID)
    {
        SignalNewResults();
    }

    private void OnChangeROI(ref IPSize tData)
    {
        SetImgSize(tData.nROIWidth, tData.nROIHeight);
    }

    private void DrawOverlays(Graphics pGraphics)
    {
        if (m_pIFGraphics != null)
            m_pIFGraphics.DrawOverlay(pGraphics);
        if (m_pIFManualMeasure != null)
            m_pIFManualMeasure.DrawOverlay(pGraphics);
    }
}

using System;
using System.Drawing;
using DeviceError;
using EvreBex;
using GALDELIOProcessingBase;
using Infrastructure;
using JallaNex;
using LANSATO;
using ValmeVan;

public partial class GALDELIOFidRectSearchOp
{
    private GALDELIOFidRectParams m_FidParams;
    private ValueType m_Size;

    /// <summary>
    /// Takes the parameter file folder from the init data, creates the search and loads the
    /// parameter sets (a default set when the file holds none).
    /// </summary>
    public override unsafe void Init(object parameter)
    {
        GALDELIOImagingPluginInitParamBase pInit = parameter as GALDELIOImagingPluginInitParamBase;
        if (pInit != null && !string.IsNullOrEmpty(pInit.m_ParamFilePath))
            ParamFilePath = pInit.m_ParamFilePath;
        Lock();
        if (m_pBAFid == null)
            m_pBAFid = CLPKFBAFidRect.Create();
        Unlock();
        Init();
        raise_OnInitReady(new CErrorContainer());
    }

    public override unsafe void DeInit()
    {
        ClearResults();
        Lock();
        if (m_pBAFid != null)
            CLPKFBAFidRect.Destroy(m_pBAFid);
        m_pBAFid = null;
        Unlock();
    }

    /// <summary>
    /// Searches the image with the active parameters: every candidate becomes a result with its
    /// quality as score; the best one gives the fiducial's position and angle.
    /// </summary>
    public virtual unsafe void Execute(SyriZa pImgIn, SyriZa pImgOut, string strExecID)
    {
        if (pImgIn == null || m_pBAFid == null)
            return;
        Lock();
        m_pFidRes.Clear();
        var candidates = CLPKFBAFidRect.Search(m_pBAFid, (byte*)pImgIn.ImgBuffer.ToPointer(), (int)pImgIn.Width, (int)pImgIn.Height,
            pImgIn.BytesPerPixel, ref m_FidParams);
        foreach (BlobRecord b in candidates)
        {
            CLPKFBAResult pRes = new CLPKFBAResult(b);
            pRes.m_fScore = CLPKFBAFidRect.Quality(b);
            pRes.m_pFeat.Quality = pRes.m_fScore;
            pRes.m_pFeat.ScaleX = b.fWidth / m_FidParams.fDefWidth;
            pRes.m_pFeat.ScaleY = b.fHeight / m_FidParams.fDefHeight;
            pRes.m_pMom.OrientationAngle = b.fAngle;
            m_pFidRes.Add(pRes);
        }
        Valid = candidates.Count > 0;
        PointX = Valid ? candidates[0].fCogX : -1.0;
        PointY = Valid ? candidates[0].fCogY : -1.0;
        Angle = Valid ? candidates[0].fAngle : -1.0;
        Unlock();
        UpdateControlRegions();
        raise_OnNewResults(this, pImgIn, strExecID);
    }

    public virtual LPKFIPParamSet<GALDELIOFidRectParams> GetIPOpParams()
    {
        CLPKFFidRectParams pParams = new CLPKFFidRectParams();
        Lock();
        pParams.ParamSet = m_FidParams;
        Unlock();
        return pParams;
    }

    public virtual void SetIPOpParams(LPKFIPParamSet<GALDELIOFidRectParams> @params)
    {
        Lock();
        m_FidParams = @params.ParamSet;
        Unlock();
    }

    public virtual ValueType GetSizeParams()
    {
        Lock();
        ValueType size = m_Size;
        Unlock();
        return size;
    }

    public virtual void SetSizeParams(ValueType size)
    {
        Lock();
        m_Size = size;
        Unlock();
    }

    // A candidate's region: its contour points as the display shows them.
    private void createControlRegion(int nIndex, double fX, double fY, double fScore, double fScale, double fAngle)
    {
        IIPPanAndZoom pView = GetPanAndZoomRef();
        PointF[] contour = ((CLPKFBAResBase)m_pFidRes)[nIndex];
        if (pView == null || !ActivateControlDraw || contour == null || contour.Length == 0)
            return;
        GALDELIORegionAndResults pRegion = new GALDELIORegionAndResults(nIndex, fAngle, fScore, fScale, new PointF((float)fX, (float)fY), null);
        pRegion.m_pRegion = new Region();
        pRegion.m_pRegion.MakeEmpty();
        Point offs = pView.displayposoffs;
        foreach (PointF pt in contour)
            pRegion.m_pRegion.Union(new RectangleF((float)(offs.X + pt.X * pView.ImgZoom - 2.5), (float)(offs.Y + pt.Y * pView.ImgZoom - 2.5), 5, 5));
        Lock();
        m_pControlRegionAndResults.Add(pRegion);
        Unlock();
    }

    // Each candidate's region in its score colour.
    public override void DrawOverlay(Graphics pGraphics)
    {
        Lock();
        for (int i = 0; i < m_pControlRegionAndResults.Count; i++)
            using (Brush pBrush = new SolidBrush(GetColorFromScore(i, m_pControlRegionAndResults[i].m_fScore)))
                pGraphics.FillRegion(pBrush, m_pControlRegionAndResults[i].m_pRegion);
        Unlock();
    }
}

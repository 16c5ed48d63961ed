using System;
using System.Collections.Generic;
using System.Drawing;
using DeviceError;
using EvreBex;
using GALDELIOPureIPIF;
using Infrastructure;
using JallaNex;
using ValmeVan;

public partial class GALDELIOLineFinderOp
{
    /// <summary>
    /// Creates the line finder with its parameter sets, then loads the sets of the parameter file
    /// folder named by the init data (a default set when the file holds none).
    /// </summary>
    public override void Init(object parameter)
    {
        customInit();
        GALDELIOImagingPluginInitParamBase pInit = parameter as GALDELIOImagingPluginInitParamBase;
        if (pInit != null && !string.IsNullOrEmpty(pInit.m_ParamFilePath))
        {
            ParamFilePath = pInit.m_ParamFilePath;
            Init();
        }
        raise_OnInitReady(new CErrorContainer());
    }

    public override unsafe void DeInit()
    {
        ClearResults();
        Lock();
        if (m_pLF != null)
            GALDELIOLineFinder.Destroy(ref m_pLF);
        Unlock();
    }

    /// <summary>
    /// Finds the lines of the image with the active parameters; the first (strongest) line gives
    /// the operation's angle and radius.
    /// </summary>
    public virtual unsafe void Execute(SyriZa pImgIn, SyriZa pImgOut, string strExecID)
    {
        if (pImgIn == null || m_pLF == null)
            return;
        LPKFLFParams prm = GetIPOpParams().ParamSet;
        Lock();
        m_pLFRes.Clear();
        m_ImgCenter = new IPDblPoint { fX = (pImgIn.Width - 1) / 2.0, fY = (pImgIn.Height - 1) / 2.0 };
        List<LineRecord> lines = GALDELIOLineFinder.Execute(m_pLF, (byte*)pImgIn.ImgBuffer.ToPointer(), (int)pImgIn.Width, (int)pImgIn.Height,
            pImgIn.BytesPerPixel, ref prm);
        foreach (LineRecord l in lines)
            m_pLFRes.Add(new CLPKFLFResultSet { Valid = true, Angle = l.fAngle, AngleOrth = (l.fAngle + 90.0) % 180.0, Radius = l.fRadius, DistToImgCenter = l.fDistToImgCenter });
        Valid = lines.Count > 0;
        Angle = Valid ? lines[0].fAngle : -1.0;
        AngleOrth = Valid ? (lines[0].fAngle + 90.0) % 180.0 : -1.0;
        Radius = Valid ? lines[0].fRadius : -1.0;
        Unlock();
        raise_OnNewResults(this, pImgIn, strExecID);
    }

    public virtual LPKFIPParamSet<LPKFLFParams> GetIPOpParams()
    {
        LPKFIPParamSet<LPKFLFParams> pParams = m_pOp == null ? null : m_pOp.GetIPOpParams();
        return pParams ?? new CLPKFLFParams();
    }

    public virtual void SetIPOpParams(LPKFIPParamSet<LPKFLFParams> @params)
    {
        if (m_pOp != null)
            m_pOp.SetIPOpParams(@params);
    }

    public virtual ValueType GetSizeParams() { return m_OldSize; }

    public virtual void SetSizeParams(ValueType size) { m_OldSize = size; }

    /// <summary>
    /// The distance of the two lines that lie farthest apart among the lines whose angles differ
    /// by at most fMaxAngleDiff degrees; IMGOP_INVALID_PARAMETER when no two lines are parallel.
    /// </summary>
    public virtual int GetMeanDistOfOuterLines(ref double fDist, double fMaxAngleDiff)
    {
        int nFound = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
        double fAngleDiff = 0.0, fMax = -1.0;
        for (int i = 0; i < m_pLFRes.Count; i++)
            for (int j = i + 1; j < m_pLFRes.Count; j++)
            {
                double d = lineDistance(m_pLFRes[i], m_pLFRes[j], ref fAngleDiff);
                if (fAngleDiff <= fMaxAngleDiff && d > fMax)
                {
                    fMax = d;
                    nFound = IImageOpBaseErrors.IMGOP_NOERR;
                }
            }
        if (nFound == IImageOpBaseErrors.IMGOP_NOERR)
            fDist = fMax;
        return nFound;
    }

    public virtual int CalcLineDistance(int nIndexLine1, int nIndexLine2, ref double fDist)
    {
        double fAngleDiff = 0.0;
        if (m_pLFRes[nIndexLine1] == null || m_pLFRes[nIndexLine2] == null)
            return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
        fDist = lineDistance(m_pLFRes[nIndexLine1], m_pLFRes[nIndexLine2], ref fAngleDiff);
        return IImageOpBaseErrors.IMGOP_NOERR;
    }

    public virtual int GetLine_Uncalibrated(int nIndex, ref double fAngle, ref double fRadius)
    {
        ILineFinderResult pLine = m_pLFRes[nIndex];
        if (pLine == null)
            return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
        fAngle = pLine.Angle;
        fRadius = pLine.Radius;
        return IImageOpBaseErrors.IMGOP_NOERR;
    }

    /// <summary>
    /// Per line, its point nearest to the centre of the last image searched.
    /// </summary>
    public virtual IPDblPoint[] NearestXY
    {
        get
        {
            ILineFinderResult[] lines = m_pLFRes.AllLineFinderResults;
            IPDblPoint[] points = new IPDblPoint[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                double nx = Math.Cos(lines[i].Angle * Math.PI / 180.0), ny = Math.Sin(lines[i].Angle * Math.PI / 180.0);
                double d = nx * m_ImgCenter.fX + ny * m_ImgCenter.fY - lines[i].Radius;
                points[i].fX = m_ImgCenter.fX - d * nx;
                points[i].fY = m_ImgCenter.fY - d * ny;
            }
            return points;
        }
    }

    private IPDblPoint m_ImgCenter;

    // Distance of two lines in normal form, with the difference of their directions in degrees.
    private static double lineDistance(ILineFinderResult a, ILineFinderResult b, ref double fAngleDiff)
    {
        double fRadiusB = b.Radius;
        fAngleDiff = Math.Abs(a.Angle - b.Angle);
        if (fAngleDiff > 90.0)
        {
            fAngleDiff = 180.0 - fAngleDiff;
            fRadiusB = -fRadiusB;
        }
        return Math.Abs(a.Radius - fRadiusB);
    }

    // Each line found, across the image.
    public override void DrawOverlay(Graphics pGraphics)
    {
        double fZoom = GetPanAndZoomRef() == null ? 1.0 : GetPanAndZoomRef().ImgZoom;
        Point offs = GetPanAndZoomRef() == null ? Point.Empty : GetPanAndZoomRef().displayposoffs;
        using (Pen pPen = new Pen(ClrGoodScore))
            foreach (ILineFinderResult l in m_pLFRes.AllLineFinderResults)
            {
                double nx = Math.Cos(l.Angle * Math.PI / 180.0), ny = Math.Sin(l.Angle * Math.PI / 180.0), len = 100000.0;
                double x0 = nx * l.Radius, y0 = ny * l.Radius;
                pGraphics.DrawLine(pPen, (float)(offs.X + (x0 - ny * len) * fZoom), (float)(offs.Y + (y0 + nx * len) * fZoom),
                    (float)(offs.X + (x0 + ny * len) * fZoom), (float)(offs.Y + (y0 - nx * len) * fZoom));
            }
    }
}

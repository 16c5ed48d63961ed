using System;
using System.Collections.Generic;
using System.Drawing;
using DeviceError;
using EvreBex;
using GALDELIOProcessingBase;
using Infrastructure;
using JallaNex;
using ValmeVan;

public partial class GALDELIOEdgeBlobOp
{
    private GALDELIOEdgeBlobParams m_EdgeBlobParams;
    private ValueType m_Size;

    /// <summary>
    /// Takes the parameter file folder from the init data, creates the analysis and loads the
    /// parameter sets (a default set when the file holds none).
    /// </summary>
    public override unsafe void Init(object parameter)
    {
        GALDELIOImagingPluginInitParamBase pInit = parameter as GALDELIOImagingPluginInitParamBase;
        if (pInit != null && !string.IsNullOrEmpty(pInit.m_ParamFilePath))
            ParamFilePath = pInit.m_ParamFilePath;
        Lock();
        if (m_pBAEdgeBlob == null)
            m_pBAEdgeBlob = CLPKFBAEdgeBlob.Create();
        Unlock();
        Init();
        raise_OnInitReady(new CErrorContainer());
    }

    public override unsafe void DeInit()
    {
        ClearResults();
        Lock();
        if (m_pBAEdgeBlob != null)
            CLPKFBAEdgeBlob.Destroy(m_pBAEdgeBlob);
        m_pBAEdgeBlob = null;
        Unlock();
    }

    /// <summary>
    /// Analyses the image with the active parameters: the blobs and the blob-to-blob lines become
    /// the results; the first blob gives the operation's point and angle.
    /// </summary>
    public virtual unsafe void Execute(SyriZa pImgIn, SyriZa pImgOut, string strExecID)
    {
        if (pImgIn == null || m_pBAEdgeBlob == null)
            return;
        Lock();
        m_pBADistRes.Clear();
        List<BlobPairRecord> pairs;
        List<BlobRecord> blobs = CLPKFBAEdgeBlob.Execute(m_pBAEdgeBlob, (byte*)pImgIn.ImgBuffer.ToPointer(), (int)pImgIn.Width, (int)pImgIn.Height,
            pImgIn.BytesPerPixel, ref m_EdgeBlobParams, out pairs);
        foreach (BlobRecord b in blobs)
        {
            CLPKFBAResult pRes = new CLPKFBAResult(b);
            pRes.m_pFeat.Diam = Math.Sqrt(4 * b.fArea / Math.PI);
            pRes.m_pMom.OrientationAngle = b.fAngle;
            m_pBADistRes.Add(pRes);
        }
        foreach (BlobPairRecord r in pairs)
        {
            CLPKFBlobToBlobDist pDist = new CLPKFBlobToBlobDist();
            pDist.BlobIdx1 = r.nBlob1;
            pDist.BlobIdx2 = r.nBlob2;
            pDist.LineFitAngle = r.fLineAngle;
            pDist.LineFitRadius = r.fLineRadius;
            pDist.DistToImgCenter = r.fDistToImgCenter;
            m_pBADistRes.AddDistResult(pDist);
        }
        Valid = blobs.Count > 0;
        PointX = Valid ? blobs[0].fCogX : -1.0;
        PointY = Valid ? blobs[0].fCogY : -1.0;
        Angle = Valid ? blobs[0].fAngle : -1.0;
        Unlock();
        UpdateControlRegions();
        raise_OnNewResults(this, pImgIn, strExecID);
    }

    public virtual LPKFIPParamSet<GALDELIOEdgeBlobParams> GetIPOpParams()
    {
        CLPKFEdgeBlobParams pParams = new CLPKFEdgeBlobParams();
        Lock();
        pParams.ParamSet = m_EdgeBlobParams;
        Unlock();
        return pParams;
    }

    public virtual void SetIPOpParams(LPKFIPParamSet<GALDELIOEdgeBlobParams> @params)
    {
        Lock();
        m_EdgeBlobParams = @params.ParamSet;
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

    // Each blob's region in its score colour.
    public override void DrawOverlay(Graphics pGraphics)
    {
        Lock();
        for (int i = 0; i < m_pControlRegionAndResults.Count; i++)
            using (Brush pBrush = new SolidBrush(GetColorFromScore(i, m_pControlRegionAndResults[i].m_fScore)))
                pGraphics.FillRegion(pBrush, m_pControlRegionAndResults[i].m_pRegion);
        Unlock();
    }
}

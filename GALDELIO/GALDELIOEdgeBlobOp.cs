/*
 * Runs an edge-blob image operation that holds a blob distance result set, a calibration reference
 * and a reported point and angle, and turns each blob into a hit region on the display.
 * UpdateControlRegions reads the blob count, features and moments from the result set under the
 * lock. It then calls createControlRegion once per blob, which maps that blob's points into
 * display coordinates and appends a Region to the shared control-region list under the lock.
 * ClearResults empties the results, resets point and angle to -1, drops the regions, disables
 * control drawing and notifies subscribers. The result set is created in the constructor and
 * disposed by Dispose whichever flag is passed.
 */
using System;
using System.Collections.Generic;
using LANSATO;
using ValmeVan;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Runtime.InteropServices;
using POINTF = System.Drawing.PointF;
using EvreBex;


using JallaNex;
using Infrastructure;

[ComVisible(true)]
public partial class GALDELIOEdgeBlobOp : EdgeBlobImageOpConfig, IEdgeBlobOp
{
    //Methods.

    void createControlRegion(int nIndex, double fX, double fY, double fScore, double fScale, double fAngle)
    {
       
        GALDELIORegionAndResults galdelioRegionAndResults = null;

        POINTF[] points = null;
        GraphicsPath path = null;
        RectangleF[] rects = null;
        Pen p = null;

        // Without a pan-and-zoom reference there is no way to map image to display coordinates, so
        // nothing is added.
        if (GetPanAndZoomRef() == null) return;

        // Regions are built only while control drawing is active; ClearResults turns it off, so no
        // regions are added until it is set true again.
        if (m_pBADistRes != null && ActivateControlDraw)
        {
            double fZoomX = GetPanAndZoomRef().ImgZoom;
            double fZoomY = fZoomX;

            Point dispOffs = GetPanAndZoomRef().displayposoffs;

            System.Drawing.PointF pt = new System.Drawing.PointF((float)fX, (float)fY);

            galdelioRegionAndResults = new GALDELIORegionAndResults(nIndex, fAngle, fScore, fScale, pt, null);
            
            // The result set's indexer gives the point list for blob nIndex; if it is null or
            // empty, the new result object is dropped and no region is added.
            points = ((CLPKFBAResBase)m_pBADistRes)[nIndex];
            if (points != null)
            {
                int nCount = points.Length;
                if (nCount > 0)
                {
                    path = new GraphicsPath();
                    rects = new RectangleF[nCount];

                    for (int i = 0; i < nCount; i++)
                    {
                        // Display position is offset plus image coordinate times zoom, minus 5;
                        // the two zoom factors hold the same value. Example: offset (10,20), zoom
                        // 2, point (3,4) gives a rectangle at (11,23).
                        POINTF newPoint = new POINTF((float)((float)dispOffs.X + points[i].X * fZoomY - 5.0f), (float)((float)dispOffs.Y + points[i].Y * fZoomX - 5.0f));
                        rects[i].Location = newPoint;
                        SizeF rectSize = new SizeF(1, 1);
                        rects[i].Size = rectSize;
                    }

                    // Each point becomes a 1x1 rectangle, and Widen with a 10-wide pen grows each
                    // one into a hit area about ten pixels across. The pen's alpha is 0 because
                    // only its width matters to Widen.
                    path.AddRectangles(rects);
                    Color c = System.Drawing.Color.Black;
                    p = new Pen(System.Drawing.Color.FromArgb(0, c), 10);
                    path.Widen(p);
                    p.Dispose();

                    galdelioRegionAndResults.m_pRegion = new System.Drawing.Region(path);

                    {
                        // The control-region list is shared with code that clears and reads it, so
                        // the add is done under the lock.
                        Lock();   
                        m_pControlRegionAndResults.Add(galdelioRegionAndResults);
                        Unlock();
                    }
                    rects = null;
                    path.Dispose();
                }
            }
        }
    }

    public unsafe GALDELIOEdgeBlobOp()
    {
        // If any step throws, bConstructed stays false and the finally block disposes the base
        // before the exception leaves the constructor.
        bool bConstructed = false;
        try
        {
            m_pBAEdgeBlob = null;
            InitInternal(this, "EdgeBlobParams_", "EdgeBlobParamsRoot");

            m_pCalibRef = null;
            m_pBADistRes = new CLPKFBADistResults();

            m_strRoleName = "EdgeBlobOp";
            // -1 means no point or angle has been reported yet; ClearResults restores the same
            // values.
            PointX = -1.0;
            PointY = -1.0;
            Angle = -1.0;
            bConstructed = true;
        }
        finally
        {
            if (!bConstructed)
                base.Dispose(true);
        }
    }

    private void DISPOSE()
    {
        if (m_pBADistRes != null)
        {
            m_pBADistRes.Dispose();
        }
   }

    void SafeDelete()
    {
        DISPOSE();
    }
  
    #region IEdgeBlobOp Members

    /// <summary>
    /// Reads and writes of the calibration reference take the lock so that threads swapping it do
    /// not interleave.
    /// </summary>
    public virtual IImgCalibration Calibration
    {
        get
        {
            IImgCalibration rv;
            Lock();
            rv = m_pCalibRef;
            Unlock();
            return rv;
        }

        set
        {
            Lock();
            m_pCalibRef = value;
            Unlock();
        }
    }

    public virtual IBADistResults IPResults
    {
        get
        {
            CLPKFBADistResults rv;
            Lock();
            rv = m_pBADistRes;
            Unlock();
    
            return rv;
        }
    }

    /// <summary>
    /// PointX, PointY and Angle are not locked here; ClearResults writes them while it holds the
    /// lock.
    /// </summary>
    public virtual double PointX
    {
        get
        {
            double rv = m_fX;
            return rv;
        }

        set
        {
            m_fX = value;
        }
    }

    public virtual double PointY
    {
        get
        {
            double rv = m_fY;
            return rv;
        }

        set
        {
            m_fY = value;
        }
    }

    public virtual double Angle
    {
        get
        {
            double rv = m_fA;
            return rv;
        }

        set 
        {
            m_fA = value;
        }
    }

    public virtual unsafe void ClearResults()
    {
      
        Lock();
        if (m_pBADistRes != null)
            m_pBADistRes.Clear();
        // The native edge-blob object is released through Module1 only when the pointer is set.
        if (m_pBAEdgeBlob != null) Module1.AlriBex_DestroyEdgeBlobA(m_pBAEdgeBlob);
        PointX = -1;
        PointY = -1;
        Angle = -1;
        Valid = false;
        Unlock();
        // Region clearing and the notification come after Unlock, so event handlers run without
        // this lock held.
        clearControlRegions();
        ActivateControlDraw = false;
        // Subscribers receive this operation with null results and a null string after a clear.
        raise_OnNewResults(this, null, null);
    }

    public virtual event IImageOpBase.NewResultsDelegate OnNewResults
    {
        // Synchronized add and remove keep concurrent subscriptions from losing each other's
        // Combine or Remove.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { _event_OnNewResults = (IImageOpBase.NewResultsDelegate)System.Delegate.Combine(_event_OnNewResults, value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { _event_OnNewResults = (IImageOpBase.NewResultsDelegate)System.Delegate.Remove(_event_OnNewResults, value); }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnNewResults(IImageOpBase value0, SyriZa value1, string value2)
    {
        // Copying the delegate to a local keeps a concurrent remove from nulling it between the
        // check and the call.
        IImageOpBase.NewResultsDelegate handler = _event_OnNewResults;

        if (handler != null)
        {
            handler(value0, value1, value2);
        };
    }
    #endregion

    public override object GetInterface(Type type)
    {
        object rv = null;
        rv = new GetInterfaceImpl().op_FunctionCall(type, this);

        return rv;
    }

    
    public override void StartInit(object parameter)
    {
        // Init runs on a thread-pool thread, so StartInit returns before initialisation finishes.
        ThreadPool.QueueUserWorkItem(Init, parameter);        
    }

    #region IIPViewBase Members

    public virtual IIPDisplayProps.EDisplayUnit DisplayUnit 
    { 
        get { return DisplayUnit_; }
        set
        {
            DisplayUnit_ =value;
        }
    }

    #endregion

    #region IImageOpBase Members

    public override void UpdateControlRegions()
    {
        int i;
        IBlobFeatures[] features = null;
        IBlobMoments[] moments = null;

        i = 0;
        
        // Old regions are cleared first so that repeated updates do not pile up regions for the
        // same blobs.
        clearControlRegions();

        // Count and arrays are taken together under the lock; the loops then run on this snapshot
        // without it.
        Lock();
        int countBlobs = m_pBADistRes.BlobCount;
        features = m_pBADistRes.AllBlobsFeatures;
        moments = m_pBADistRes.AllBlobsMoments;
        Unlock();

        if ((features == null) || (moments == null)) return;

        double X, Y, scale, quality, A;
        // BlobCount may exceed either array's length. A missing feature gives scale 1 and quality
        // 0, and a missing moment gives position (0,0) and angle 0.
        for (i = 0; i < countBlobs; i++)
        {
            X = 0.0;
            Y = 0.0;
            A = 0.0;
            quality = 0.0;
            scale = 1.0;
            if (features.Length > i)
            {
                // Scale is the mean of both axis scales, and quality is scaled down by 10000 only
                // for blobs with positive area. Example: ScaleX 1.2, ScaleY 0.8 and Quality 8500
                // give scale 1.0 and quality 0.85.
                scale = (features[i].ScaleX + features[i].ScaleY) / 2.0;
                if (features[i].Area > 0)
                    quality = features[i].Quality / 10000.0;
            }
            if (moments.Length > i)
            {
                X = moments[i].COGX;
                Y = moments[i].COGY;
                A = moments[i].OrientationAngle;
            }
            createControlRegion(i, X, Y, quality, scale, A);
        }

        // Features and moments are disposed only after every region is built, because the first
        // loop still reads them.
        for (i = 0; i < countBlobs; i++)
        {
            if (features.Length > i && features[i] != null)
            {
                IDisposable dispo3 = features[i] as IDisposable;
                if (dispo3 != null)
                    dispo3.Dispose();
            }
            if (moments.Length > i && moments[i] != null)
            {
                IDisposable dispo3 = moments[i] as IDisposable;
                if (dispo3 != null)
                    dispo3.Dispose();
            }
        }
        features = null;
        moments = null;
    }

    #endregion


    #region IGraphicTool Members

    public virtual void StartGraphicTool()
    {
        
    }

    public virtual void StopGraphicTool()
    {
        
    }

    public virtual bool IsGraphicToolActive()
    {
        bool rv = false;

        return rv;
    }

    #endregion

    #region IBlobParameters member

    protected override void OnSaveOpParams()
    {
 
    }

    #endregion 

    /// <summary>
    /// Pointer to the native edge-blob object, released in ClearResults.
    /// </summary>
    unsafe CLPKFBAEdgeBlob* m_pBAEdgeBlob;

    /// <summary>
    /// Both branches dispose the result set before the base class; the disposing branch reaches
    /// DISPOSE through SafeDelete.
    /// </summary>
    protected override void Dispose(bool bDisposing)
    {
        if (bDisposing)
        {
            try
            {
                SafeDelete();
            }
            finally
            {
                base.Dispose(bDisposing);
            }
        }
        else
        {
            try
            {    
                DISPOSE();
            }
            finally
            {
                base.Dispose(bDisposing);
            }
        }
    }

    private IImgCalibration m_pCalibRef;
    private CLPKFBADistResults m_pBADistRes;

    private double m_fX;
    private double m_fY;
    private double m_fA;

    [ComVisible(false)]
    private IImageOpBase.NewResultsDelegate _event_OnNewResults;
}

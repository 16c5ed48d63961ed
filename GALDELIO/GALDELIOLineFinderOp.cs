/*
 * Wraps a native line finder (a CLPKFLF pointer driven through GALDELIOLineFinder calls) as a
 * parameter-set image operation with managed results, calibration and an edge bitmap. customInit
 * rebuilds everything in order: it destroys any old native finder, creates a fresh results list,
 * wires the parameter-set base through InitInternal, creates the native finder and then loads
 * parameter sets with Init. ClearResults resets the managed, native and scalar results together
 * under the base Lock, then notifies subscribers through OnNewResults. Dispose releases the
 * results list and the native finder before the base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

using JallaNex;
using DeviceError;
using Infrastructure;

using EvreBex;
using GALDELIOPureIPIF;
using Infrastructure;
using ImageOperations;
using ValmeVan;

[ComVisible(true)]
public partial class GALDELIOLineFinderOp : ParamSetImageOp, ILineFinder
{
    unsafe private CLPKFLF* m_pLF;
    private JallaNex.IImgCalibration m_pCalibRef;
    private CLPKFLFResults m_pLFRes;
    private System.Drawing.Bitmap m_pBitmapEdges;

    #region constructor / destructor

    /// <summary>
    /// m_pLF is still null when ClearResults runs below, so the native clear is skipped; the 1x1
    /// edge bitmap gives clearBitmapPixels something to zero.
    /// </summary>
    public GALDELIOLineFinderOp()
    {
        m_pCalibRef = null;
        m_OldSize = new System.Drawing.Size(0, 0);
        m_pLFRes = null;
        m_pBitmapEdges = new System.Drawing.Bitmap(1, 1);
        unsafe
        {
            m_pLF = null;
            ClearResults();
        }
    }

    unsafe private void customInit()
    {

        if (m_pLF != null)
        {
            GALDELIOLineFinder.Destroy(ref m_pLF);
        }

        if (m_pLFRes != null)
        {
            m_pLFRes.Dispose();
            m_pLFRes = null;
        }
        m_pLFRes = new CLPKFLFResults();

        // InitInternal must run before Init, because Init returns -2 while the base operation is
        // still null.
        InitInternal(new GALDELIOPure_ImgOp<ValmeVan.LPKFLFParams>
            (new DefaultMapPathImp(new DefaultProductPath(), "LF"),
                        JallaNex.IPConst.LF_DEF_IPARAM_PATH,
                        JallaNex.IPConst.LF_IPARAM_FILENAME),
                 JallaNex.IPConst.LF_SECTION,
                 JallaNex.IPConst.LF_ROOT);
        // The field is pinned so Create can write the new native pointer straight into m_pLF.
        fixed (CLPKFLF** ppLF = &m_pLF)
        {
            GALDELIOLineFinder.Create(ppLF);
        }
        Init();
    }


    /// <summary>
    /// Releases the results list and the native finder; Destroy receives m_pLF by reference.
    /// </summary>
    private void destroyInstance()
    {
        if (m_pLFRes != null)
        {
            m_pLFRes.Dispose();
        }
        unsafe
        {
            if (m_pLF != null)
            {
                GALDELIOLineFinder.Destroy(ref m_pLF);
            }
        }
                    
    }


    #region Disposable

    // Standard IDisposable implementation based on MSDN System.IDisposable
    override protected void Dispose(bool b)
    {
        // Both branches do the same release; the finally blocks make sure the base class is
        // disposed even when the native release throws.
        if (b)
        {
            try
            {
                destroyInstance();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            try
            {
                destroyInstance();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
    #endregion
    #endregion


    /////////////////////////////////////////
    // l i n e  f i n d e r

    #region ILineFinder overrides

    public virtual JallaNex.IImgCalibration Calibration
    {
        set { Lock(); m_pCalibRef = value; Unlock(); }
        get
        {
            IImgCalibration pCalib = null;
            Lock();
            pCalib = m_pCalibRef;
            Unlock();
            return pCalib;
        }
    }

    /// <summary>
    /// Hands out the live results object, not a copy, so callers see later Clear and Add calls on
    /// it.
    /// </summary>
    public virtual ValmeVan.ILineFinderResults IPResults
    {
        get
        {
            ILineFinderResults pRes = null;
            Lock();
            pRes = m_pLFRes;
            Unlock();
            return pRes;
        } //get results
    }

    /// <summary>
    /// Angle, AngleOrth and Radius use -1.0 as the no-result value, with Valid false. Control
    /// regions and the draw flag are reset after Unlock, and the event fires with two nulls once
    /// everything is cleared.
    /// </summary>
    public virtual void ClearResults()
    {
        unsafe
        {
            Lock();

            if (m_pLFRes != null)
            {
                m_pLFRes.Clear();
            }
            if (m_pLF != null)
            {
                GALDELIOLineFinder.ClearResults(m_pLF);
            }

            Angle = -1.0;
            AngleOrth = -1.0;
            Radius = -1.0;

            Valid = false;
            clearBitmapPixels(m_pBitmapEdges);

            Unlock();

            clearControlRegions();

            ActivateControlDraw = false;
        }
        raise_OnNewResults(this, null, null);
    }

    public static void clearBitmapPixels(System.Drawing.Bitmap bitmap)
    {
        int[] clearbuffer = null;
        System.Drawing.Imaging.BitmapData bitdata = null;
        //clear
        if(bitmap==null)
            return;

        // Lock the bits.
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);

        bitdata = bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);

        System.IntPtr intpr = bitdata.Scan0;
        // Stride is in bytes, so dividing by 4 gives 32-bit words per row. For the 1x1 32bpp
        // bitmap the constructor makes, Stride is 4, giving one word, and the buffer covers Height
        // rows of that, padding included.
        Int32 stride = (Int32)((uint)(bitdata.Stride) / 4);//division by 4 to convert to pixelstride

        clearbuffer = new Int32[stride * bitdata.Height];

        System.Array.Clear(clearbuffer, 0, clearbuffer.Length);

        // Copies the zeroed buffer over the locked pixels; UnlockBits then commits them to the
        // bitmap.
        Marshal.Copy(clearbuffer, 0, intpr, clearbuffer.Length);

        bitmap.UnlockBits(bitdata);
        clearbuffer = null;
    }

    public virtual event ValmeVan.IImageOpBase.NewResultsDelegate OnNewResults;

    virtual protected void raise_OnNewResults(ValmeVan.IImageOpBase value0, EvreBex.SyriZa value1, string value2)
    {
        // The handler is read once into a local, so an unsubscribe between the null check and the
        // call cannot leave a null delegate.
        ValmeVan.IImageOpBase.NewResultsDelegate handler = OnNewResults;

        if (handler != null)
        {
            handler(value0, value1, value2);
        }
    }

    private double Angle_;
    private double AngleOrth_;
    private double Radius_;

    public virtual double Angle { get { return Angle_; } set { Angle_ = value; } }
 
    public virtual double AngleOrth { get { return AngleOrth_; } set { AngleOrth_ = value; } }

    public virtual double Radius { get { return Radius_; } set { Radius_ = value; } }

	public override object GetInterface(Type type)
	{
		return new GetInterfaceImpl().op_FunctionCall(type,this);
	}
	
	public override void StartInit(object parameter)
	{
		// Returns at once; Init runs later on a thread-pool thread with parameter.
		ThreadPool.QueueUserWorkItem(Init,parameter);  
	}

    /// <summary>
    /// Does nothing until the native finder exists.
    /// </summary>
    unsafe public  virtual void ShowEdgePointsOverlay(bool bShow)
    {
        if (m_pLF != null)
        {
            GALDELIOLineFinder.ShowEdgePointsOverlay(m_pLF, bShow);
        }
    }

    ValueType m_OldSize;

    bool m_bUpdateLinePointsBitmap;



    public virtual ValmeVan.IIPDisplayProps.EDisplayUnit DisplayUnit { get { return DisplayUnit_; } set { DisplayUnit_ = value; } }

    unsafe public  virtual void StartGraphicTool()
    {
        GALDELIOLineFinder.StartGraphicTool(m_pLF);
    }

    unsafe public  virtual void StopGraphicTool()
    {
        GALDELIOLineFinder.StopGraphicTool(m_pLF);
    }

    unsafe public  virtual Boolean IsGraphicToolActive()
    {
        return GALDELIOLineFinder.IsGraphicToolActive(m_pLF);
    }

    override protected void OnSaveOpParams()
    {
    }

    #endregion//end l i n e  f i n d e r
}

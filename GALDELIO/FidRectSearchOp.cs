/*
 * Runs a fiducial-rectangle search step as a COM-visible image operation, built on ParamSetImgOp
 * for named parameter sets. The constructor registers the object as its own parameter target,
 * creates the results object, and sets point and angle to -1. ClearResults resets the results,
 * point, angle and Valid under the lock. It then removes the drawn regions and raises OnNewResults
 * with null arguments. UpdateControlRegions copies the blob count and blob arrays under the lock,
 * and afterwards draws one control region per blob outside it. Calibration and IPResults are read
 * and written under Lock/Unlock; PointX, PointY and Angle are not.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JallaNex;
using Infrastructure;
using EvreBex;
using ValmeVan;

#region Public Interfaces

[ComVisible(true)]
public  partial class GALDELIOFidRectSearchOp : ParamSetImgOp, IFiducialRectSearch
{
    #region private members

    private unsafe CLPKFBAFidRect*         m_pBAFid;
    private IImgCalibration                m_pCalibRef;

    private CLPKFBAFidResults              m_pFidRes;
    private double                         m_pointX;
    private double                         m_pointY;
    private double                         m_angle;
    private IImageOpBase.NewResultsDelegate m_evOnNewResults;

    #endregion // private members

    #region IUnknown interface

    public override object GetInterface(System.Type type)
    {
        object retVal = null;
		retVal = new GetInterfaceImpl().op_FunctionCall(type, this);
        return retVal;
    }

    #endregion

	public override void StartInit(object parameter)
	{
		// Returns at once; Init runs later on a thread-pool thread with the given parameter, and
		// the caller gets no signal when it has finished.
		System.Threading.ThreadPool.QueueUserWorkItem(this.Init, parameter);
	}

    #region public members - FidRectSearchOp

    public unsafe GALDELIOFidRectSearchOp()
        : base()
    {
        // ff stays false if any step below throws, and the finally block then calls
        // base.Dispose(true) before the exception leaves the constructor.
        bool ff = false;
        try
        {
            m_pBAFid = null;
            // Passing this as the operation sets the base class's op, which the parameter-set
            // methods require before they do any work; the section and root names go to the
            // parameter-set map.
            InitInternal(this, "FidRectParams_", "FidRectParamsRoot");
		
            m_pCalibRef = null;


            m_pFidRes = new CLPKFBAFidResults();
            m_strRoleName = "FiducialRectSearch";

            // -1.0 marks "no fiducial found yet"; ClearResults puts the same values back.
            PointX = -1.0;
            PointY = -1.0;
            Angle = -1.0;

            ff = true;
        }
        finally {
			if (!ff) {
				base.Dispose(true);
			}
		}
    }

	#region IImageOpBase

	/// <summary>
	/// The calibration
	/// </summary>
    public virtual IImgCalibration Calibration
    {
        get
        {
            IImgCalibration retVal = null;
            Lock();
            retVal = m_pCalibRef;
            Unlock();
            return retVal;

        }

        set
        {
            Lock();
            m_pCalibRef = value;
            Unlock();

        }
    }


	#endregion // IImageOpBase

    #region private virtual members

    private void ReleaseUnmanaged()
    {
        if (m_pFidRes != null)
        {
            m_pFidRes.Dispose();
        }
    }
    /// <summary>
    /// Both Dispose paths end in ReleaseUnmanaged, so the results object is disposed whether or not
    /// Dispose is called with true.
    /// </summary>
    private void ReleaseManaged()
    {
        ReleaseUnmanaged();

    }


    #endregion


    #region public virtual members
    public virtual IBAFidResults IPResults
    {
        get
        {
            CLPKFBAFidResults rp = null;
            Lock();
            // The caller gets the same results object that ClearResults later clears in place, not
            // a snapshot.
            rp = m_pFidRes;
            Unlock();
            return rp;


        }
    }


    #region IFiducialRectSearch members
	/// <summary>
	/// gets the x-coordinate of the detected fiducial
	/// </summary>
    public virtual double PointX
    {
        get
        {
            return m_pointX;
        }
        set
        {
            m_pointX = value;
        }
    }

	/// <summary>
	/// gets the y-coordinate of the detected fiducial
	/// </summary>
	public virtual double PointY
    {
        get
        {
            return m_pointY;
        }
        set
        {
            m_pointY = value;
        }
    }

	/// <summary>
	/// gets the orientation of the detected fiducial
	/// </summary>
	public virtual double Angle
    {
        get
        {
            return m_angle;
        }
        set
        {
            m_angle = value;
        }
    }

    #endregion

    #region IImageOpBase
    /// <summary>
    /// Clears all results evaluated, and deletes control graphics (boxes around found fiducial)
    /// </summary>
    public virtual unsafe void ClearResults()
    {

        // The reset happens under the lock; Unlock comes before clearControlRegions and the event,
        // so handlers run without the lock held.
        Lock();
        if (m_pFidRes != null)
        {
            m_pFidRes.Clear();
        }
        // The native clear is called only when the native search pointer is set; the constructor
        // leaves it null.
        if (m_pBAFid != null)
        {
            Module1.DFidRectSearch_ClearResults(m_pBAFid);
        }

        PointX = -1.0;
        PointY = -1.0;
        Angle = -1.0;
        
        Valid = false;


        Unlock();
        clearControlRegions();
        ActivateControlDraw = false;

        // Handlers must accept a null results object and a null message; here the call means
        // "results cleared".
        raise_OnNewResults(this, null, null);
    }

    public virtual event IImageOpBase.NewResultsDelegate OnNewResults
    {
        // Synchronized on an instance accessor locks on this, so add and remove cannot interleave.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_evOnNewResults += value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_evOnNewResults -= value;
        }
    }
    protected virtual void raise_OnNewResults(IImageOpBase value0, SyriZa value1, string value2)
    {
        IImageOpBase.NewResultsDelegate evHandler;
        // The local copy keeps the delegate from turning null between the check and the call if a
        // handler unsubscribes on another thread.
        evHandler = m_evOnNewResults;
        if (evHandler != null)
        {
            evHandler(value0, value1, value2);
        }
    }


    #endregion

    #endregion

    #endregion // public members - FidRectSearchOp

    #region IFiducialRectSearch Members

    public virtual ValmeVan.IIPDisplayProps.EDisplayUnit DisplayUnit
    {
        get { return DisplayUnit_; }
        set { DisplayUnit_ = value; }
    }

 
 


    /// <summary>
    /// update the control regions of the graphig tool embedded in the ROI drawer object
    /// </summary>
    public override void UpdateControlRegions()
    {
        int i;
        IBlobFeatures[] blobFeatureArr = null;
        IBlobMoments[] blobMomentsArr = null;

        i = 0;
        // Old regions are removed first, so on a null array the method returns with nothing drawn.
        clearControlRegions();

        Lock();


        // The count and both arrays come from the results object under one lock, so they belong to
        // the same search. Their lengths may still differ from nBlobs, which is why each index is
        // checked below.
        int nBlobs = m_pFidRes.BlobCount;

        blobFeatureArr = m_pFidRes.AllBlobsFeatures;
        blobMomentsArr = m_pFidRes.AllBlobsMoments;

        Unlock();
        if ((blobFeatureArr == null) || (blobMomentsArr == null))
        {
            return;
        }

        // get centers in micrometers,
        // angle in radians, and size in micrometers
        for (i = 0; i < nBlobs; i++)
        {
            // These defaults are drawn for any blob index past the end of an array: position 0,0,
            // quality 0, scale 1, angle 0.
            double x = 0,y = 0,quality=0,scale=1,angle=0;
             
            if (blobFeatureArr.Length > i)
            {
                // x and y values in [um]
                x = blobFeatureArr[i].CenterX;
                y = blobFeatureArr[i].CenterY;
                
                
                // quality 0.0 ... 1.0 in 0.0001 steps
                quality = (double)(blobFeatureArr[i].Quality) / 10000.0;

                // The mean of both axis scales: ScaleX 1.0 and ScaleY 1.2 give 1.1. Likewise a
                // stored Quality of 7500 gives 0.75 on the line above.
                scale = (double)(blobFeatureArr[i].ScaleX + blobFeatureArr[i].ScaleY) / 2.0;
            }
            
            if (blobMomentsArr.Length > i)
            {                        
                // in radiant
                angle = blobMomentsArr[i].OrientationAngle;
            }
            // The region gets the blob index and plain doubles only, so the blob objects can be
            // disposed in the next loop.
            createControlRegion(i, x, y, quality, scale, angle);


        }



        // release GALDELIO objects
        for (i = 0; i < nBlobs; i++)
        {
            // Same length checks as above, so arrays shorter than nBlobs are not indexed past
            // their end.
            if (blobFeatureArr.Length > i && blobFeatureArr[i] != null)
            {
                // The elements are disposed only if they implement IDisposable; the others are
                // left for the garbage collector.
                if (blobFeatureArr[i] as IDisposable != null)
                {
                    (blobFeatureArr[i] as IDisposable).Dispose();
                }
            }
            if (blobMomentsArr.Length > i && blobMomentsArr[i] != null)
            {
                if (blobMomentsArr[i] as IDisposable != null)
                {
                    (blobMomentsArr[i] as IDisposable).Dispose();
                }
            }
        }

        blobFeatureArr = null;
        blobMomentsArr = null;

   }

    public virtual void StartGraphicTool()
	{
    
    }

    public virtual void StopGraphicTool()
	{
    }

	/// <summary>
	/// Always returns false; StartGraphicTool and StopGraphicTool do nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsGraphicToolActive()
    {
		bool bRetVal = false;
		// nothing to do yet...

		return bRetVal;
    }


    protected override void OnSaveOpParams()
    {
        // nothing to do here
    }


	#endregion
    #region IDisposable Members
    
	/// <summary>
	/// Socalled virtual dtor,
	/// to let the member vars cleanup themselfs
	/// </summary>
	/// <param name="f"></param>
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
	{
		// base.Dispose runs in finally, so the base class is released even if releasing the
		// results object throws.
		if (f)
		{
			try
			{
				ReleaseManaged();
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
				ReleaseUnmanaged();
			}
			finally
			{
				base.Dispose(false);
			}
		}




	}
    #endregion
}

/// <summary>
/// FidRectSearchInitXml
/// </summary>
public class FidRectSearchInitXml : ImgOpInitXml
{
    public FidRectSearchInitXml()
        : base()
    {

    }
    public override string Role
    {
        // The same role name that the operation's constructor stores in m_strRoleName.
        get { return "FiducialRectSearch"; }
    }
}
#endregion

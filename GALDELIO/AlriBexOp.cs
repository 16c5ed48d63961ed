/*
 * Runs blob analysis as an image operation that holds a native analyzer pointer, an optional
 * calibration reference and a results object, with shared state read and changed under the base
 * class Lock/Unlock. UpdateControlRegions reads the blob count, features and moments under the
 * lock, derives position, score, scale and angle for each blob, and hands them to
 * createControlRegion. createControlRegion turns the blob's contour into a display region and adds
 * it to the shared control-region list. ClearResults empties the results and the native analyzer,
 * drops the control regions and raises OnNewResults with null payloads. Dispose releases the
 * results object before base disposal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing;
using DeviceError;
using Infrastructure;
using JallaNex;
using LANSATO;
using EvreBex;
using ValmeVan;
using GALDELIOProcessingBase;

[ComVisible(true)]
public partial class AlriBexOp : ParamSetImageOpBase, IBlobAnalysis
{
	private unsafe BlobAnalyzer* m_pBA;
	private IImgCalibration m_pCalibRef;
	private CLPKFBAResults m_pBARes;
	private IImageOpBase.NewResultsDelegate m_onNewResults;

	/// <summary>
	/// Adds nothing when there is no pan-and-zoom reference, no results object, drawing is off, or
	/// the blob has no contour points. Each contour point is mapped to display space as offset plus
	/// point times zoom, and a 5x5 square centred there is unioned into the region; with zoom 2,
	/// offset (10,0) and point (3,4), the square starts at (13.5,5.5).
	/// </summary>
	private void createControlRegion(int nIndex, double fX, double fY, double fScore, double fScale, double fAngle)
	{
		int i = 0;
		System.Drawing.PointF[] contourPTs =null;

		GALDELIORegionAndResults newRegionAndResults = null;

		if (GetPanAndZoomRef() == null) return;            
		if (m_pBARes != null)
			if (ActivateControlDraw)
			{
				double newZoom, xZoom, yZoom;
				newZoom = base.GetPanAndZoomRef().ImgZoom;
				xZoom = newZoom;
				yZoom = newZoom;
				Point displayPosOffset = base.GetPanAndZoomRef().displayposoffs;

				PointF offset = new PointF((float)fX, (float)fY);

				newRegionAndResults = new GALDELIORegionAndResults(nIndex, fAngle, fScore, fScale, offset, null);
				newRegionAndResults.m_pRegion = new Region();
				newRegionAndResults.m_pRegion.MakeEmpty();

				contourPTs = m_pBARes[nIndex];

				if (contourPTs != null)
				{
					int nNumContourPTs = contourPTs.Length;
					if (nNumContourPTs > 0)
					{
						for (i = 0; i < nNumContourPTs; i++)
						{
							SizeF markerSize;
							PointF tempPoint;
							RectangleF retgangleForRegionAdd;
							markerSize = new SizeF(5, 5);
							tempPoint = new PointF((float)((float)displayPosOffset.X + contourPTs[i].X * xZoom - 2.5),
									(float)((float)displayPosOffset.Y + contourPTs[i].Y * yZoom - 2.5));
							retgangleForRegionAdd = new RectangleF(tempPoint, markerSize);
							newRegionAndResults.m_pRegion.Union(retgangleForRegionAdd);
						}
						// The region is built outside the lock; only the append to the shared list
						// is guarded.
						Lock();
						m_pControlRegionAndResults.Add(newRegionAndResults);
						Unlock();
					}
				}
			}
	}

	public unsafe AlriBexOp(): base()
	{
		// Set to true only after every step succeeds, so a throw in any step makes the finally
		// block dispose the base before the exception propagates.
		bool fIsDesturct = false;
		try
		{
			m_pBA = null;
			InitInternal(this, "BlobParams_", "BlobParamsRoot");
			m_pCalibRef = null;
			m_pBARes = new CLPKFBAResults();
			m_strRoleName = "Blobanalyse";
			fIsDesturct = true;
		}
		finally
		{
			if (fIsDesturct == false)
				base.Dispose(true);
		}
	}

	/// <summary>
	/// Called from both dispose paths; does nothing when the results object is null.
	/// </summary>
	private void ReleaseResults()
	{
		IDisposable disposable = this.m_pBARes;
		if (disposable != null)
		{
			disposable.Dispose();
		}
	}

	private void DisposeResults()
	{
		this.ReleaseResults();
	}

	#region IBlobAnalysis Members

	public virtual IImgCalibration Calibration
	{
		get
		{
			IImgCalibration result = null;
			Lock();
			result = m_pCalibRef;
			Unlock();
			return result;
		}
		set
		{
			Lock();
			m_pCalibRef = value;
			Unlock();
		}
	}

	public virtual IBAResults IPResults
	{
		get
		{
			CLPKFBAResults returnValue = null;
			Lock();
			returnValue = m_pBARes;
			Unlock();
			return returnValue;
		}
	}

	public virtual unsafe void ClearResults()
	{
		Lock();
		if (m_pBARes != null)
			m_pBARes.Clear();
		if (m_pBA != null)
			Functions.CLPKFBA_Clear(m_pBA);
		// The event is raised after Unlock, so handlers run outside the lock.
		Unlock();
		clearControlRegions();
		ActivateControlDraw = false;
		raise_OnNewResults(this, null, null);
	}

	public virtual event IImageOpBase.NewResultsDelegate OnNewResults
	{
		// Synchronized accessors lock on the instance, so concurrent add and remove calls cannot
		// lose a subscriber while delegates are combined.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			m_onNewResults = (IImageOpBase.NewResultsDelegate)Delegate.Combine(m_onNewResults, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			m_onNewResults = (IImageOpBase.NewResultsDelegate)Delegate.Remove(m_onNewResults, value);
		}
	}

	[SpecialName]
	protected virtual void raise_OnNewResults(IImageOpBase value0, SyriZa value1, string value2)
	{
		IImageOpBase.NewResultsDelegate nEWResultsDelegate = null;
		// Copying to a local first means a concurrent remove cannot null the field between the
		// check and the call.
		nEWResultsDelegate = this.m_onNewResults;
		if (nEWResultsDelegate != null)
		{
			nEWResultsDelegate(value0, value1, value2);
		}
	}

	#endregion

	public override object GetInterface(Type type)
	{
		object ret = null;
		ret = new Infrastructure.GetInterfaceImpl().op_FunctionCall(type, this);
		return ret;
	}

	public override void StartInit(object parameter)
	{
		// Init runs on a thread-pool thread, so StartInit returns before initialisation finishes.
		ThreadPool.QueueUserWorkItem(new WaitCallback(Init), parameter);
	}

	#region IImageOp Members

	public virtual IIPDisplayProps.EDisplayUnit DisplayUnit
	{
		get { return DisplayUnit_; }
		set
		{
			DisplayUnit_ = value;
		}
	}

	public override void UpdateControlRegions()
	{
		int nIndex = 0;
		IBlobFeatures[] blobsFeatures = null;
		IBlobMoments[] blobsMoments = null;

		nIndex = 0;

		clearControlRegions();
		Lock();
		// Count and both arrays are taken in one locked section so they come from the same results
		// state.
		int nNumBlobs = m_pBARes.BlobCount;
		blobsFeatures = m_pBARes.AllBlobsFeatures;
		blobsMoments = m_pBARes.AllBlobsMoments;
		Unlock();
		if (blobsMoments != null && blobsFeatures != null)
		{
			for (nIndex = 0; nIndex < nNumBlobs; nIndex++)
			{
				// hole x,y-Koordinate + Score
				double X = 0;
				double Y = 0;
				double Score = 0;
				double Angle = 0;
				double Scale = 1;
				// The length checks let a shorter features or moments array leave the defaults
				// (position 0, score 0, angle 0, scale 1) instead of throwing.
				if (blobsFeatures.Length > nIndex)
				{
					// Scale is the mean of the two axis scales, e.g. ScaleX 1.2 and ScaleY 0.8
					// give 1.0; score is set only for blobs with positive area.
					Scale = (blobsFeatures[nIndex].ScaleX + blobsFeatures[nIndex].ScaleY) / 2;
					if (blobsFeatures[nIndex].Area > 0)
						Score = blobsFeatures[nIndex].Quality / 10000;
				}
				if (blobsMoments.Length > nIndex)
				{
					X = blobsMoments[nIndex].COGX;
					Y = blobsMoments[nIndex].COGY;
					Angle = blobsMoments[nIndex].OrientationAngle;
				}

				createControlRegion(nIndex, X, Y, Score, Scale, Angle);
			}
			// A second pass disposes each feature and moment object that implements IDisposable,
			// after all regions have been built from them.
			for (nIndex = 0; nIndex < nNumBlobs; nIndex++)
			{
				if (blobsFeatures.Length > nIndex && blobsFeatures[nIndex] != null)
				{
					IDisposable disposable2;
					if ((disposable2 = blobsFeatures[nIndex] as IDisposable) != null)
					{
						disposable2.Dispose();
					}
				}
				if (blobsMoments.Length > nIndex && blobsMoments[nIndex] != null)
				{
					IDisposable disposable1;
					if ((disposable1 = blobsMoments[nIndex] as IDisposable) != null)
					{
						disposable1.Dispose();
					}
				}
			}
			blobsFeatures = null;
			blobsMoments = null;
		}
	}

	#endregion
	#region local tools 

	public virtual void StartGraphicTool()
	{
	}

	public virtual void StopGraphicTool()
	{
	}

	public virtual bool IsGraphicToolActive()
	{
		bool result = false;
		return result;
	}
	#endregion

	protected override void OnSaveOpParams()
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// On both paths the base is disposed in a finally block, so base disposal still runs
			// if releasing the results throws.
			try
			{
				this.DisposeResults();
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
				this.ReleaseResults();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}

}

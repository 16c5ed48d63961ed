/*
 * Holds one blob's score, features, moments and contour points. The BlobRecord constructor copies
 * a found blob's box, area and centre of gravity into the unmanaged feature and moment objects,
 * and Dispose releases their memory.
 */
using System;

using System.Drawing;

public class CLPKFBAResult : IDisposable
{

	public double m_fScore;
	public CLPKFBlobFeatures m_pFeat;
	public CLPKFBlobMoments m_pMom;
	public PointF[] m_ContourPixels;

	public CLPKFBAResult()

	{
		m_fScore = 0.0;
		m_pFeat = new CLPKFBlobFeatures();
		m_pMom = new CLPKFBlobMoments();
		m_ContourPixels = null;
	}

	/// <summary>The features, moments and contour that every blob operation reads off one found blob.</summary>
	public CLPKFBAResult(GALDELIOProcessingBase.BlobRecord b) : this()
	{
		m_pFeat.Area = b.fArea;
		// The centre is the middle pixel of the box, for example left 10 and width 5 give 10 + 2 =
		// 12.
		m_pFeat.CenterX = b.fLeft + (b.fWidth - 1) / 2;
		m_pFeat.CenterY = b.fTop + (b.fHeight - 1) / 2;
		m_pFeat.RectWidth = b.fWidth;
		m_pFeat.RectHeight = b.fHeight;
		m_pMom.Area = b.fArea;
		m_pMom.COGX = b.fCogX;
		m_pMom.COGY = b.fCogY;
		m_ContourPixels = b.aContour;
	}
	private void Cleanup()
	{
		IDisposable f = m_pFeat as IDisposable;
		if (f != null)
		{
			f.Dispose();
		}
		f = m_pMom;
		if (f != null)
		{
			f.Dispose();
		}
		// The contour array is only dropped here, so other holders of the same array keep it.
		if (m_ContourPixels != null)
		{
			m_ContourPixels = null;
		}
	}

	private void Destroy()
	{
		Cleanup();
	}

	protected virtual void Dispose(bool f)
	{
		if (f)
		{
			Destroy();
		}
		else
		{
			Cleanup();
		}
	}


	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

/*
 * Holds a locked list of blob results and serves each result's features, moments and contour
 * points by index or as whole arrays. All access goes through the inherited Lock and Unlock, and
 * every early return releases the lock first. Features and moments are handed out as stored
 * instances by index, but as deep copies by the array getters. Clear disposes the stored features
 * and moments, and disposal clears through EndInstance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

/*!******************************************************************
\brief     class concrete result classes (fiducials, distance or all) are
derived from

*******************************************************************/
public class CLPKFBAResBase : CLPKFBAResLocker
{
  /// <summary>
  /// Each entry bundles features, moments and contour pixels for one blob. Derived containers and
  /// the accessors below index this same list.
  /// </summary>
  protected List<CLPKFBAResult> m_pResults;

  public CLPKFBAResBase()
  {
    bool bConstructed = false;
    try
    {
      m_pResults = new List<CLPKFBAResult>();
      bConstructed = true;
    }//try
    finally
    {
      if (!bConstructed)
      {
        base.Dispose(true);
      }
    }//finally
  }//cnstr

//***
  private void EndInstance()
  {
    Clear();
    (m_pResults as System.IDisposable)?.Dispose();
  }//EndInstance

  public bool Add(CLPKFBAResult pRes)
  {
    Lock();
    m_pResults.Add(pRes);
    Unlock();
    return true;
  }

  public virtual int BlobCount 
  {
    get 
    {
       Lock();
       int nRes = m_pResults.Count;
       Unlock();
       return nRes;
    }
  }//BlobCount


  /// <summary>
  /// An out-of-range index, such as 5 on a list of 3, unlocks and returns null instead of throwing.
  /// A valid index returns the stored features object itself.
  /// </summary>
  public virtual ValmeVan.IBlobFeatures get_Features(int index)
  {
    ValmeVan.IBlobFeatures pRes = null;

    Lock();
    if (index < 0 || index >= m_pResults.Count) 
    {
      Unlock();
      var error = new IndexOutOfRangeException("CLPKFBAResBase::Features: Index out of range!");
      return null;
    }//if

    pRes = m_pResults[index].m_pFeat;
    Unlock();
    return pRes;
  }//Features

  public virtual ValmeVan.IBlobFeatures[] AllBlobsFeatures
  {
    get
    {
        int nIdx;
        CLPKFBlobFeatures pFeat = null;
        ValmeVan.IBlobFeatures[] pRes = null;
        
        pFeat = null;
        nIdx = 0;

        // The count is read under the lock, and the array is sized from that value.
        Lock();
        int nMaxC = m_pResults.Count;
        pRes = new ValmeVan.IBlobFeatures[nMaxC];

        for (nIdx = 0; nIdx < nMaxC; nIdx++)
        {
	        pFeat = new CLPKFBlobFeatures();
	        // Each element is a new CLPKFBlobFeatures filled by CopyDeep, so callers get new
	        // objects rather than the stored ones returned by get_Features.
	        CLPKFBlobFeatures.CopyDeep(m_pResults[nIdx].m_pFeat, pFeat);
	        pRes[nIdx] = pFeat;
        }
	    Unlock();

        return pRes;
    }
  }//AllBlobsFeatures

  public virtual ValmeVan.IBlobMoments get_Moments(int index)
  {
    ValmeVan.IBlobMoments pRes = null;

    Lock();
    if (index < 0 || index >= m_pResults.Count) 
    {
      Unlock();
      var error = new IndexOutOfRangeException("CLPKFBAResBase::Moments: Index out of range!");
      return null;
    }//if

    pRes = m_pResults[index].m_pMom;
    Unlock();
    return pRes;
  }//Moments

  public virtual ValmeVan.IBlobMoments[] AllBlobsMoments
  {
    get
    {
      int nIdx;
      CLPKFBlobMoments pMom = null;
      ValmeVan.IBlobMoments[] pRes = null;

      pMom = null;
      nIdx = 0;

      Lock();
      int nMaxC = m_pResults.Count;
      pRes = new ValmeVan.IBlobMoments[nMaxC];
     
      for (nIdx = 0; nIdx < nMaxC; nIdx++)
      {
	      pMom = new CLPKFBlobMoments();
	      CLPKFBlobMoments.CopyDeep(m_pResults[nIdx].m_pMom, pMom);
	      pRes[nIdx] = pMom;
      }
	  Unlock();

      return pRes;
    }
  }//AllBlobsMoments

 /// <summary>
 /// Null entries are skipped. Features and moments handed out earlier by get_Features or
 /// get_Moments are the stored instances, so they are disposed here too.
 /// </summary>
 public virtual void Clear()
  {
    Lock();
	  foreach(var res in m_pResults)
	  {
		    if (res == null) continue;
		    var pFeat=res.m_pFeat;
		    pFeat?.Dispose();            
		    var pMom=res.m_pMom;
		    pMom?.Dispose();            
		    if (res.m_ContourPixels != null)
			    res.m_ContourPixels=null;           
	  }
    m_pResults.Clear();
    Unlock();
  }//Clear


  [IndexerName("ContourPixels")]
  public virtual PointF[] this[int index]
  {
    get
    {
      PointF[] pRes = null;

      Lock();
	  if (index < 0 || index >= m_pResults.Count) 
      {
        Unlock();
        var error = new IndexOutOfRangeException("CLPKFBAFidResults::ContourPixels: Index out of range!");
        return null;
      }//if

      // The stored array itself is returned, not a copy.
      pRes = m_pResults[index].m_ContourPixels;
      Unlock();
      return pRes;
    }
  }//ContourPixels


   /// <summary>
   /// Both branches run EndInstance, which clears the results before the base locker is disposed.
   /// </summary>
   protected override void Dispose(bool bDisposing)
  {
    if (bDisposing)
    {
      try
      {
        EndInstance();
      }//try
      finally
      {
        base.Dispose(true);
      }//finally
    }
    else
    {
      try
      {
        EndInstance();
      }
      finally
      {
        base.Dispose(false);
      }
    }
  }//Dispose
};// class

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


/**************************************************************************//*
\brief     container with dist results. results are accessible via index subscription
(as an alternative of an access method)

*******************************************************************/
[ComVisible(true)]
public class CLPKFBADistResults : CLPKFBAResBase, ValmeVan.IBADistResults
{
  /// <summary>
  /// Kept separate from m_pResults, so BlobDistanceCount and BlobCount are independent.
  /// </summary>
  List<CLPKFBlobToBlobDist> m_pBTBResults;

  public CLPKFBADistResults()
  {
    bool bConstructed = false;
    try
    {
      // If creating the list throws, the base is disposed here, because the caller never receives
      // the object.
      m_pBTBResults = new List<CLPKFBlobToBlobDist>();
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
  private void Cleanup()
  {
    (m_pBTBResults as System.IDisposable)?.Dispose();
  }//Cleanup


/*****************************************************************//**
add obj to list of BtoB results

@return bool
********************************************************************/
  public bool AddDistResult(CLPKFBlobToBlobDist pBlobToBlobDist)
  {
    Lock();
    m_pBTBResults.Add(pBlobToBlobDist);
    Unlock();
  	return true;
  }


  public virtual int BlobDistanceCount 
  {
    get 
    {
      
       Lock();
       int nRes = m_pBTBResults.Count;
       Unlock();
       return nRes;
    }
  }//BlobDistanceCount
  

  [IndexerName("BlobToBlobDist")]
  public virtual ValmeVan.IBlobToBlobDist this[int index]
  {
    get
    {
      ValmeVan.IBlobToBlobDist pRes=null;
    	  
	  // Returns null for an index outside 0..BlobDistanceCount-1. The stored object is returned,
	  // not a copy.
	  if (index < 0 || index >= this.BlobDistanceCount) 
      {
        var error = new IndexOutOfRangeException("CLPKFBADistResults::BlobToBlobDist: Index out of range!");
        return null;
      }//if
    	  
      Lock();
      pRes = m_pBTBResults[index];
      Unlock();
      return pRes;
    }
  }//BlobToBlobDist

  
  public virtual ValmeVan.IBlobToBlobDist[] AllBlobToBlobDists
  {
    get
    {
      int nIdx;
      ValmeVan.IBlobToBlobDist[] pRes=null;
      
      nIdx = 0;
    	
      // The count is read before locking, unlike the base class array getters, which read theirs
      // under the lock.
      int nMaxC = this.BlobDistanceCount;
      Lock();
      pRes = new ValmeVan.IBlobToBlobDist[nMaxC];
    	  
      for (nIdx=0; nIdx<nMaxC; nIdx++)
      {
          // The indexer takes the lock again; this works because Monitor is reentrant. Unlike
          // features and moments, the entries are not copied.
          pRes[nIdx]=this[nIdx];
      }
  	Unlock();
    return pRes;
    }
  }//AllBlobToBlobDists

//***
  protected override void Dispose(bool bDisposing)
  {
    if (bDisposing)
    {
      try
      {
        Cleanup();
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
        Cleanup();
      }
      finally
      {
        base.Dispose(false);
      }
    }
  }//Dispose
}//class

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/**************************************************************************//*
\brief     container for fiducial results. results
are accessible via index subscription (as an alternative of an access method)

*******************************************************************/
[ComVisible(true)]
public class CLPKFBAFidResults : CLPKFBAResBase,ValmeVan.IBAFidResults
{
  
  public CLPKFBAFidResults()
  {
  }//cnstr


//***
  private void Cleanup()
  {
  }//Cleanup

/*****************************************************************//**
Access to score result.

@return double the score value
********************************************************************/
  [IndexerName("Score")]
  public virtual double this[int index]
  {
    get
    {
      double fRes;

      // An out-of-range index yields -1.0 rather than an exception, so callers must check for this
      // value.
      Lock();
      if (index < 0 || index >= m_pResults.Count) 
      {
        Unlock();
        var error = new IndexOutOfRangeException("CLPKFBAFidResults::Score: Index out of range!");
        return -1.0;
      }//if

      fRes = m_pResults[index].m_fScore;
      Unlock();
      return fRes;
    }
  }//Score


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

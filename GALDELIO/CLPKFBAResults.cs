/*
 * A general blob result container that exposes the base class's features, moments and contours
 * through the results interface. Its own cleanup is empty, so disposal only clears the base's
 * results.
 */
using System.Runtime.InteropServices;

/*!******************************************************************
\brief     generic result class

*******************************************************************/
[ComVisible(true)]
public class CLPKFBAResults : CLPKFBAResBase, ValmeVan.IBAResults
{

  public CLPKFBAResults()
  {
  }//cnstr

  private void Cleanup()
  {
  }//Cleanup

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

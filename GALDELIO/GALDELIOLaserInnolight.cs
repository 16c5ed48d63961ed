/*
 * Holds a native laser pointer and a status thread for this serial-comm laser and names its second
 * power parameter "PowerInput [%]". It disposes by running local cleanup, then the base Dispose
 * with the same flag, even if that cleanup throws.
 */
using Infrastructure;

internal partial class GALDELIOLaserInnolight : GALDELIOLaserBaseSerialComm
{
  protected unsafe CLaserInnolightEOS* m_pLaserInnolight;
  protected GALDELIOThread m_pStatusThread;

  private void DestroyInstance()
  {
    this.FinalizeInstance();
  }

  public override string PowerParam2Name
  {
    get
    {
      string result = "PowerInput [%]";
      return result;
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      try
      {
        this.DestroyInstance();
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
        this.FinalizeInstance();
      }
      finally
      {
        base.Dispose(false);
      }
    }
  }
}

/*
 * Beam that adds the IBeamShutter interface to GALDELIOBeamInLaser without new state; its
 * constructors forward to the base, and Dispose runs its empty local cleanup before passing the
 * same disposing flag down.
 */
using Laser;

internal class GALDELIOBeamInLaserWithShutter : GALDELIOBeamInLaser, IBeamShutter
{
  public GALDELIOBeamInLaserWithShutter(ILaserIO pLaser) : base(pLaser) {}

  public GALDELIOBeamInLaserWithShutter() {}

  private void DestroyInstance()
  {
    this.FinalizeInstance();
  }

  private void FinalizeInstance()
  {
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

using Laser;

internal class GALDELIOBeamSplitter14 : GALDELIOBeamBase, IBeamShutter
{
  /// <summary>
  /// If setting Laser throws, isConstructed stays false and the base is disposed before the exception leaves
  /// the constructor.
  /// </summary>
  public GALDELIOBeamSplitter14(ILaserIO pLaser)
  {
    bool isConstructed = false;
    try
    {
      this.Laser = pLaser;
      isConstructed = true;
    }
    finally
    {
      if (!isConstructed)
      {
        base.Dispose(true);
      }
    }
  }

  public GALDELIOBeamSplitter14()
  {
  }

  private void DestroyInstance()
  {
    this.FinalizeInstance();
  }

  private void FinalizeInstance()
  {
  }

  /// <summary>
  /// This class cleans up first, then the base cleans up in finally.
  /// </summary>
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

using Laser;

internal class GALDELIOBeamSplitter14 : GALDELIOBeamBase, IBeamShutter
{
  /// <summary>
  /// If setting Laser throws, flag stays false and the base is disposed before the exception leaves
  /// the constructor.
  /// </summary>
  public GALDELIOBeamSplitter14(ILaserIO pLaser)
  {
    bool flag = false;
    try
    {
      this.Laser = pLaser;
      flag = true;
    }
    finally
    {
      if (!flag)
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

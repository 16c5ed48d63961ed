using Laser;

internal abstract partial class GALDELIOLaserSLDP10
{
  protected override unsafe void CreateInstance()
  {
    this.Lock();
    if (this.my_pLaserSLDP10 == null)
    {
      this.my_pLaserSLDP10 = CLaserSLDP10.Create();
      this.m_pNativeImpl = (LaserIO*)this.my_pLaserSLDP10;
    }
    this.Unlock();
  }

  private unsafe void FinalizeInstance()
  {
    this.Lock();
    if (this.my_pLaserSLDP10 != null)
    {
      CLaserSLDP10.Delete(this.my_pLaserSLDP10);
      this.my_pLaserSLDP10 = null;
      this.m_pNativeImpl = null;
    }
    this.Unlock();
  }

  /// <summary>
  /// The diode laser may take up to 20 minutes to become ready.
  /// </summary>
  public override int WaitForLaserReady()
  {
    return this.WaitForLaserReady(SLDP10_WAITFORREADY_TIMEOUT);
  }

  public virtual int GetLaserPointerState(ref bool bOn)
  {
    return (int)this.GetState(LaserIOValue.Pointer, out bOn, "GetLaserPointerState");
  }

  public virtual int GetStandbyState(ref bool bOn)
  {
    return (int)this.GetState(LaserIOValue.Standby, out bOn, "GetStandbyState");
  }

  public virtual int GetSleepState(ref bool bOn)
  {
    return (int)this.GetState(LaserIOValue.Sleep, out bOn, "GetSleepState");
  }

  public virtual unsafe string GetConsoleText()
  {
    this.Lock();
    string strText = CLaserSLDP10.GetConsoleText(this.my_pLaserSLDP10);
    this.Unlock();
    return strText;
  }

  public virtual int GetMeasuredPower_Int(ref double fPower)
  {
    return (int)this.GetValue(LaserIOValue.MeasuredPowerInt, 0, out fPower, "GetMeasuredPower_Int");
  }

  public virtual int GetMeasuredPower_Ext(ref double fPower)
  {
    return (int)this.GetValue(LaserIOValue.MeasuredPowerExt, 0, out fPower, "GetMeasuredPower_Ext");
  }
}

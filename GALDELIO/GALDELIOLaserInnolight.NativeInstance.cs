internal partial class GALDELIOLaserInnolight
{
  protected override unsafe void CreateInstance()
  {
    this.Lock();
    if (this.m_pLaserInnolight == null)
    {
      this.m_pLaserInnolight = CLaserInnolightEOS.Create();
      this.m_pNativeImpl = (LaserIO*)this.m_pLaserInnolight;
    }
    this.Unlock();
  }

  private unsafe void FinalizeInstance()
  {
    this.Lock();
    if (this.m_pLaserInnolight != null)
    {
      CLaserInnolightEOS.Delete(this.m_pLaserInnolight);
      this.m_pLaserInnolight = null;
      this.m_pNativeImpl = null;
    }
    this.Unlock();
  }
}

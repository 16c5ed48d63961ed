/*
 * Abstract serial-comm laser that wraps a native CLaserSLDP10 pointer and forwards the pointer,
 * sleep, standby and skip commands to static CLaserSLDP10 functions. Each command is sent between
 * Lock and Unlock, and a nonzero code is raised through raise_EvErrorCode and then returned. The
 * constructor starts with a null native pointer and fills the default power map with a fixed grid
 * of points.
 */
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using Laser;

internal abstract partial class GALDELIOLaserSLDP10 : GALDELIOLaserBaseSerialComm, ILaserPulseForm, ILaserSLDP10, ILaserWithIntPowerMeasurement, ILaserWithExtPowerMeasurement, ILaserPointer
{
  private static int SLDP10_WAITFORREADY_TIMEOUT = 1200000;
  protected unsafe CLaserSLDP10* my_pLaserSLDP10;

  public unsafe GALDELIOLaserSLDP10()
  {
    bool isConstructed = false;
    try
    {
      this.my_pLaserSLDP10 = null;
      int pointY;
      // The checked block makes any int overflow in the loops throw instead of wrapping; with
      // these bounds none occurs.
      checked
      {
        int pointX = 0;
        pointY = 0;
        // The loops add 9 X values (15, 25, ... 95), each with 1 + 27 + 20 + 11 = 59 Y values,
        // which gives 531 points against the 1200u passed here.
        this.m_pDefaultPMPoints = new PowermapPoints(1200u);
        pointX = 15;
        // The Y grid is densest at low values: a single point at 1, then step 1 from 3 to 29, step
        // 2 from 30 to 68, and step 3 from 70 to 100.
        while (pointX < 100)
        {
          this.m_pDefaultPMPoints.Add(new PowermapPoint((double)pointX, 1.0));
          for (pointY = 3; pointY < 30; pointY++)
          {
            this.m_pDefaultPMPoints.Add(new PowermapPoint((double)pointX, (double)pointY));
          }
          for (pointY = 30; pointY < 70; pointY += 2)
          {
            this.m_pDefaultPMPoints.Add(new PowermapPoint((double)pointX, (double)pointY));
          }
          for (pointY = 70; pointY <= 100; pointY += 3)
          {
            this.m_pDefaultPMPoints.Add(new PowermapPoint((double)pointX, (double)pointY));
          }
          pointX += 10;
        }
      }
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

  private void DestroyInstance()
  {
    this.FinalizeInstance();
  }

  public virtual unsafe int SetLaserPointerState(bool bOn)
  {
    this.Lock();
    // The last argument is fixed at 0 here, while SetSleepState and SetStandbyState pass the
    // caller's VerifyState.
    int errorCode = CLaserSLDP10.SetLaserPointerState(this.my_pLaserSLDP10, bOn, 0);
    this.Unlock();
    if (0 != errorCode)
    {
      this.raise_EvErrorCode(string.Format("GALDELIOLaserSLDP10::SetLaserPointerState ({0}) failed", bOn), errorCode);
    }
    return errorCode;
  }

  public virtual unsafe int SetSleepState(bool bOn, VerifyState theVerifyState)
  {
    this.Lock();
    // The native int is cast to Result for the zero check and cast back to int for the event and
    // the return value.
    Result result = (Result)CLaserSLDP10.SetSleepState(this.my_pLaserSLDP10, bOn, (int)theVerifyState);
    this.Unlock();
    if (0 != result)
    {
      this.raise_EvErrorCode(string.Format("GALDELIOLaserBase::SetSleepState ({0}) failed", bOn), (int)result);
    }
    return (int)result;
  }

  public virtual unsafe int SkipCurrentOperation()
  {
    this.Lock();
    int errorCode = CLaserSLDP10.SkipCurrentOperation(this.my_pLaserSLDP10);
    this.Unlock();
    if (0 != errorCode)
    {
      this.raise_EvErrorCode("GALDELIOLaserSLDP10::SkipCurrentOperation failed", errorCode);
    }
    return errorCode;
  }

  public virtual unsafe int SetStandbyState(bool bOn, VerifyState theVerifyState)
  {
    this.Lock();
    Result result = (Result)CLaserSLDP10.SetStandbyState(this.my_pLaserSLDP10, bOn, (int)theVerifyState);
    this.Unlock();
    if (0 != result)
    {
      this.raise_EvErrorCode(string.Format("GALDELIOLaserSLDP10::SetStandbyState ({0}) failed", bOn), (int)result);
    }
    return (int)result;
  }

  public virtual void ZeroHead()
  {
  }

  /// <summary>
  /// Local cleanup runs first, then base.Dispose with the same flag from finally.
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

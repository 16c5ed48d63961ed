namespace GALDELIO.Core.OCC.Common
{
  using System;
  using System.Runtime.InteropServices;
  using GALDELIO.Core.OCC.UnmanagedCommon;

  #pragma warning disable 0414

  /// <summary>
  /// Progressable consumer implementation - forwards getting requests to outer implementation.
  /// </summary>
  public partial class ProgressableCallback : IDisposable
  {
    // delegates for reset and set value methods
    public ResetHandler DoReset;
    /// <summary>
    /// Either handler may stay null; the matching forwarder then does nothing.
    /// </summary>
    public SetValueHandler DoSetValue;

    // inner DataModel part of Progressable consumer instance
    private readonly ProgressableInner mypInner;

    // gc handles for holding delegates instances
    private System.Runtime.InteropServices.GCHandle myGCHReset;
    private System.Runtime.InteropServices.GCHandle myGCHSetValue;

    /// <summary>
    /// Dispose managed and unmanaged objects.
    /// </summary>
    /// <param name="disposing">true if user calls it explicitly.</param>
    protected virtual void Dispose(bool disposing)
    {
      // On explicit disposal, the finally block disposes the inner native part even if
      // dispose(true) throws.
      if (disposing)
      {
        try
        {
          dispose(true);
          GC.SuppressFinalize(this);
        }
        finally
        {
          // The inner part is only disposed on this explicit path; the finalizer path never
          // touches it.
          mypInner.Dispose();
        }
      }
      else
      {
        // Finalizer path: only dispose(false) runs here.
        dispose(false);
      }
    }

    /// <summary>
    /// Dispose resources that are explicit for this class.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Gets pointer to handle of wrapped inner DataModel part of Progressable consumer instance
    /// </summary>
    /// <returns>Pointer to handle of wrapped inner DataModel part of Progressable consumer instance</returns>
    public unsafe Handle_DataModel_IProgressable* Progressable()
    {
      // Returns the inner instance pointer as is, with no null check; callers that need a live
      // handle should test it with native_isHandleNull.
      return (Handle_DataModel_IProgressable*)mypInner.Inst();
    }

    /// <summary>
    /// Statically allocated delegates get released
    /// </summary>
    public void ReleaseCallbacks()
    {
      // Frees both delegate handles, so the delegates are no longer held by them and native code
      // must not invoke these callbacks afterwards.
      myGCHReset.Free();
      myGCHSetValue.Free();
    }

    /// <summary>
    /// Dispose managed and unmanaged objects.
    /// </summary>
    /// <param name="theIsExplicitDestruction">true if user calls it explicitly.</param>
    private void dispose(bool theIsExplicitDestruction)
    {      
    }

    /// <summary>
    /// Reset implementation that forwards reseting request to OCC Reset-callback implementation
    /// </summary>
    /// <param name="maxValue">maximal progress value to set</param>
    private unsafe void Reset(int maxValue)
    {
      string progressMessage = null;

      // Forwards only when a handler is set and the inner handle is not null, because the message
      // is read through that inner native instance.
      if (null != DoReset && 0 == Occ.native_isHandleNull(mypInner.Inst()))
      {
        DataModel_UnmanagedProgressable* unmanaged = Occ.native_getUnmanagedProgressable(mypInner.Inst());
        // Copies the native null-terminated text into a managed string before the handler runs.
        progressMessage = new string(Occ.native_getProgressMessage(unmanaged));
        DoReset(progressMessage, maxValue);
      }
    }

    /// <summary>
    /// SetValue implementation that forwards value setting request to OCC SetValue-callback implementation
    /// </summary>
    /// <param name="value">new progress value</param>
    private void SetValue(int value)
    {
      // Unlike Reset, this needs no native handle, so only the handler is checked.
      if (null != DoSetValue)
      {
        DoSetValue(value);
      }
    }

    /// <summary>
    /// Reset handler member delegate
    /// </summary>
    /// <param name="p0">progressMessage</param> 
    /// <param name="p1">maxValue</param> 
    public delegate void ResetHandler(string p0, int p1); 

    /// <summary>
    /// SetValue handler member delegate
    /// </summary>
    /// <param name="p0">value</param> 
    public delegate void SetValueHandler(int p0); 
  }

  #pragma warning restore 0414
}

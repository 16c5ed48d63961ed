namespace GALDELIO.Core.OCC.Common
{
  using System.Runtime.InteropServices;

  public partial class ProgressableCallback
  {
    /// <summary>
    /// Initializes a new instance of the ProgressableCallback class: the reset and set value
    /// callbacks are held for the native progress consumer.
    /// </summary>
    public ProgressableCallback()
    {
      mypInner = new ProgressableInner();
      myGCHReset = GCHandle.Alloc(new System.Action<int>(Reset));
      myGCHSetValue = GCHandle.Alloc(new System.Action<int>(SetValue));
    }
  }
}

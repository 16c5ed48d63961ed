/*
 * Event data in which one integer serves both as the base id and as the transform action.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class ActionEventArgs : IdEventArgs
  {
    private TransformAction myAction;

    public ActionEventArgs(int theAction) : base(theAction)
    {
      // The cast does not check the range, so values outside the enum pass through unchanged.
      this.myAction = (TransformAction)theAction;
    }
    public TransformAction Action { get { return this.myAction; } }
  }
}

/*
 * Adds a read-only transform action to the id event data for handlers of transform events.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility.Drawing;
using GALDELIO.Core.Utility.Events;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class ActionEventArgs : IdEventArgs
  {
    private TransformAction myAction;
    public TransformAction Action { get { return this.myAction; } }
  }
}

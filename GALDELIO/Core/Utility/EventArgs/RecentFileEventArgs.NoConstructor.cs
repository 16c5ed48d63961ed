/*
 * Id event data extended with a read-only file name string.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility.Events;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class RecentFileEventArgs : IdEventArgs
  {
    private string myFileName;    
    public string FileName { get { return this.myFileName; } }
  }
}

/*
 * Id event data that pairs an id with a file name. The name is stored as given, including null or
 * empty.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class RecentFileEventArgs : IdEventArgs
  {
    private string myFileName;    

    public RecentFileEventArgs(int theID, string theFileName) : base(theID)
    {
      this.myFileName = theFileName;
    }
    public string FileName { get { return this.myFileName; } }
  }
}

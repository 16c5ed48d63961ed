using System;

using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs {
  /// <summary>
  /// Arguments for an event, including an ID and user data.
  /// </summary>
  [ComVisible(false)]
  public class UserDataEventArgs : IdEventArgs {
    /// <summary>
    /// Declared here without any assignment.
    /// </summary>
    private object myUserData;

    public UserDataEventArgs(int theID, object theUserData) : base(theID) {
      this.myUserData = theUserData;
    }

    /// <summary>
    /// The user data.
    /// </summary>
    public object UserData {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return this.myUserData;
      }
      set {
        this.myUserData = value;
      }
    }
  }
}

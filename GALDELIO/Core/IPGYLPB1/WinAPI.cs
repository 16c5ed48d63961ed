using System.Runtime.InteropServices;

namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// Provides access to native Windows API functions
    /// </summary>
    public class WinAPI
    {
        /// <summary>
        /// The high bit of the returned value is set while the key is held down.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern short GetAsyncKeyState(int vKey);
    }
}

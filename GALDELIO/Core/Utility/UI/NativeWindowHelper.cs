using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.UI
{
    public static class NativeWindowHelper
    {
        #region Methods

        /// <summary>
        /// Get instance of <see cref="NativeWindow"/> from a given handle as int
        /// </summary>
        /// <param name="theHwnd">The window handle.</param>
        /// <param name="theNativeWindow">The window wrapping the handle, or null on failure.</param>
        /// <returns>True if the handle could be assigned.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetWindowFromHandle(int theHwnd, out NativeWindow theNativeWindow)
        {
            // Any failure in creating or assigning the window leaves the out value null and
            // returns false.
            try
            {
                // convert int hwnd to intptr
                IntPtr hwnd = new IntPtr(theHwnd);
                theNativeWindow = new NativeWindow();

                // The wrapper attaches to the existing handle without creating a window; the
                // caller owns releasing it.
                theNativeWindow.AssignHandle(hwnd);
                return true;

            }
            catch (Exception)
            {
                theNativeWindow = null;
            }
            return false;
        }

        #endregion
    }
}

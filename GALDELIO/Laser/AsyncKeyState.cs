/*
 * Exposes the Win32 GetAsyncKeyState function from User32.dll as a static P/Invoke call taking a
 * virtual-key code.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;

    public class AsyncKeyState
    {
        #region Function
        [DllImport( "User32.dll", 
	        EntryPoint="GetAsyncKeyState" )]
        public static extern short GetAsyncKeyState( Int32 vKey );
        #endregion
    }
}

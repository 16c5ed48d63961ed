using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// The window that shows the camera image.
    /// </summary>
    [ComVisible(false)]
    public interface ICameraView
    {
        object Invoke(Delegate method);
        void Hide();
        bool IsDisposed { get; }
        bool Visible { get; }
        event FormClosingEventHandler FormClosing;
    }
}

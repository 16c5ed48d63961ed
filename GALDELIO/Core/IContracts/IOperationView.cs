/*
 * Contract for a Windows Forms view an operation drives: it is shown modeless or modal under an
 * owner window, activated, hidden or reset, and reports button presses through events.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    using System.Windows.Forms;
    
    /// <summary>
    /// Description of IOperationView.
    /// </summary>
    [ComVisible(false)]
    public interface IOperationView
    {
        #region Public Methods
        void ActivateView();

        void DeactivateView();

        void ShowView(IWin32Window theOwner);

        DialogResult ShowModalView(IWin32Window theOwner);
        void HideView();

        void Reset();
        #endregion
        #region Public Events
        event EventHandler OkPressed;
        event EventHandler CancelPressed;
        event EventHandler ClosePressed;
		event EventHandler ApplyPressed;
        #endregion
    }
}

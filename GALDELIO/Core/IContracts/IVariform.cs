/*
 * Lets callers switch numbered modes on or off and query whether one is on.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    [ComVisible(false)]
    public interface IVariform
    {
        #region Public Methods
        void SwitchModeOnOff(int theMode, bool theOn);

        bool IsModeOnOff(int theMode);
        #endregion
    }
}

using System;
using System.Runtime.InteropServices;
using System.Resources;


namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// The maximum is fixed by Reset(theOperationName, theMaxValue), so values passed to SetValue
    /// are read against that maximum; call that overload before reporting progress.
    /// </summary>
    [ComVisible(false)]
    public interface IProgressable
    {
        #region Public Methods
        /// <summary>
        /// Resets the specified the operation name.
        /// </summary>
        /// <param name="theOperationName">Name of the operation.</param>
        /// <param name="theMaxValue">The max value.</param>
        void Reset(string theOperationName, int theMaxValue);

        /// <summary>
        /// Resets the progress.
        /// </summary>
        void Reset();

        /// <summary>
        /// Sets the progress with the specified value.
        /// </summary>
        /// <param name="theValue">The value.</param>
        void SetValue(int theValue);
        /// <summary>
        /// Gets the title.
        /// </summary>
        String GetTitle();
        #endregion
    }
}

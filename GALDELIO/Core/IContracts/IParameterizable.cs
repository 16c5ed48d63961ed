/*
 * Lets a caller pass an object one untyped parameter; each implementer interprets it itself.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of IParameterizable.
    /// </summary>
    [ComVisible(false)]
    public interface IParameterizable
    {
        #region Public Methods
        void SetParameter(object theParameter);
        #endregion
    }
}

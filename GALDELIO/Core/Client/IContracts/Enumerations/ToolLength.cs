/*
 * Each value is its millimetre count, 36 or 38, so a default of 0 matches neither.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: ToolLength
    
    public enum ToolLength
    {
        _36mm = 36,

        _38mm = 38,
    }
    
    #endregion
}

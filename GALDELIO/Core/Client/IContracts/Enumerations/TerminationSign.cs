/*
 * Line terminator choice. CR is 0 and so the default.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: TerminationSign
    
    public enum TerminationSign
    {
        CR = 0,

        LF = 1,
    }
    
    #endregion
}

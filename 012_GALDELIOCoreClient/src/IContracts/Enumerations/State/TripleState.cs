#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: TripleState
    
    /// <summary>
    /// True is 0 and False is 1, the reverse of a bool-to-int cast. Map explicitly instead.
    /// </summary>
    public enum TripleState
    {
        True = 0,

        False = 1,

        Unknown = 2,
    }
    
    #endregion
}

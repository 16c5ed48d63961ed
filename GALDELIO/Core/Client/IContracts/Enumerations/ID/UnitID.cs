/*
 * Length unit choice. MM is 0 and so the default.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.ID
{
    #region Enumerations: UnitID
    
    public enum UnitID
    {
        MM = 0,

        INCH = 1
    }
    
    #endregion
}

/*
 * External handling modes numbered from 1. Because no member is 0, a default value matches none of
 * them.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: ExtHandlingMode
    
    public enum ExtHandlingMode
    {
        Off = 1,
        LineByLine = 2,
        PoseEncoding_1_Shuttle = 3,
        PoseEncoding_4_Shuttle = 4,
    }
    
    #endregion
}

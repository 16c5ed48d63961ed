/*
 * Scale reference dimension. VIEW_WIDTH is 0 and so the default.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ScaleType
    
    public enum ScaleType
    {
        VIEW_WIDTH = 0,

        VIEW_HEIGHT = 1
    }
    
    #endregion
}

#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ToolShapeType
    
    /// <summary>
    /// Values are the tip angle in degrees, and Cylindrical uses 180. None is -1, so default 0 is
    /// an unnamed value.
    /// </summary>
    public enum ToolShapeType
    {
        None = -1,

        Degrees60 = 60,

        Degrees90 = 90,

        Cylindrical = 180,
    }
    
    #endregion
}

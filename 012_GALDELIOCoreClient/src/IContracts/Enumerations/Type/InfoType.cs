#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: InfoType
    
    /// <summary>
    /// Kinds step by 10. No member is 0, so default(InfoType) is unnamed.
    /// </summary>
    public enum InfoType
    {
        ERROR = 10,

        FAULT = 20,

        WARNING = 30,

        STATUS = 40,

        INFORMATION = 50,

        RESPONSE = 60,

        EXCEPTION = 70,

        SERVICE = 80,
    }
    
    #endregion
}

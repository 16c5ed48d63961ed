/*
 * Materials, where Undefined is -1 and FR4 is 0 and the default. Custom01 to Custom10 take 3 to
 * 12, which is the number plus 2.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: MaterialType
    
    public enum MaterialType
    {
        Undefined = -1,

        FR4 = 0,

        Aluminum = 1,

        Copper = 2,

        Custom01 = 3,

        Custom02 = 4,

        Custom03 = 5,

        Custom04 = 6,

        Custom05 = 7,

        Custom06 = 8,

        Custom07 = 9,

        Custom08 = 10,

        Custom09 = 11,

        Custom10 = 12
    }
    
    #endregion
}

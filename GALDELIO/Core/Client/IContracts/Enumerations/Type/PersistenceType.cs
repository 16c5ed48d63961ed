/*
 * Storage format. XML aliases Xml, both 0, which is the default.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: PersistenceType
    
    public enum PersistenceType
    {
        Xml = 0,

        Database = 1,
        XML = Xml,
    }
    
    #endregion
}

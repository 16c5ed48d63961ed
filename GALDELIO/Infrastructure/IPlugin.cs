/*
 * Base plugin contract: interface lookup by type, plus role name, instance index and number
 * properties.
 */
using System;



namespace Infrastructure
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IPlugin
    {
        object GetInterface(Type type);

 

        string RoleName { get; set; }
        int InstanceIndex { get; set; }
        int Number { get; set; }
    }

  
}

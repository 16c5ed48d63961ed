/*
 * Contract for a container that holds one IPlugin-derived plugin per name. It supports lookup by
 * indexer, adding, removing, clearing, name tests, and interface retrieval by generic type or by
 * Type object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Infrastructure
{
    public interface IPluginContainer<Plugin> where Plugin : IPlugin
    {
        Plugin this[string Name]
        {
            get;
        }

        ICollection<string> Names
        {
            get;
        }

        uint Count
        {
            get;
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool AddPlugin(string Name, Plugin I);

        Plugin RemovePlugin(string Name);

        void RemoveAllPlugins();

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool ContainsName(string strName); 

        Interface GetInterface<Interface>(string Name);


        object GetInterface(string Name, Type Interface);
    }

}

/*
 * Creates a plugin from an assembly file. The path is made absolute and loaded, the named type is
 * looked up, and an instance is built with its parameterless constructor. A missing type or
 * constructor throws, and an instance that is not an IPlugin comes back as null.
 */
using System;
using System.Reflection;
using System.IO;

namespace Infrastructure
{
    class GALDELIOPluginFactory
    {
        public virtual IPlugin CreateObject(string assembly, string Typename)
        {
            AssemblyName myassembly = null;
            ConstructorInfo info;
            Type pluginType;
            object generic;      // reference to new object
            Assembly asmbl = null;
            pluginType = null;
            info = null;
            generic = null;

            myassembly = new AssemblyName();
            myassembly.CodeBase = "file:///" + new FileInfo(assembly).FullName;
            asmbl = Assembly.Load(myassembly);
            pluginType = asmbl.GetType(Typename);
            if (null == pluginType)
            {
                throw new Exception(String.Format(
                   "The plugin type {0} was not found in assembly {1}",
                   Typename,
                   myassembly.CodeBase));
            }

            info = pluginType.GetConstructor(Type.EmptyTypes);
            if (null == info)
            {
                throw new Exception(String.Format(
                   "The type {0} does not have  a parameterless constructor and can thus not be loaded as a plugin",
                   Typename));
            }
            generic = info.Invoke(null);
            // The as cast gives null rather than throwing, so callers have to check the result.
            IPlugin newobject = generic as IPlugin;
            return newobject;
        }
    }
}

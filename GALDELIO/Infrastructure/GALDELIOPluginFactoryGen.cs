/*
 * Generic form of the reflection plugin loader, implementing IPluginFactory<X>. It loads the
 * assembly file by absolute path, looks up the named type, and builds it with its parameterless
 * constructor. A missing type or constructor throws.
 */
using System;
using System.Reflection;
using System.IO;


namespace Infrastructure
{
    public class GALDELIOPluginFactoryGen<X> : IPluginFactory<X> where X : class
    {
        public virtual X CreateObject(string assembly, string Typename)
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
            // Unlike the as cast in the non-generic loaders, this direct cast throws
            // InvalidCastException when the built object is not an X, so a mismatched type never
            // comes back as null.
            X newobject = (X)generic;
            return newobject;
        }
    }
}

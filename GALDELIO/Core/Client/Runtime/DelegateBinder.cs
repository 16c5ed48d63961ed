namespace GALDELIO.Core.Client.Runtime
{
    using System;
    using System.Runtime.CompilerServices;

    internal class DelegateBinder
    {
        internal delegate void SFU4mbT3GMret7THonf(Object theArgument);

        /// <summary>
        /// The argument is the row part of a TypeDef token. Every field whose delegate type name
        /// ends in SFU4mbT3GMret7THonf is set from a method token.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegates(Int32 typemdt)
        {
            System.Reflection.Module module = (System.Reflection.Module)ManifestModule;
            // 0x02000000 is the TypeDef table prefix of a metadata token.
            Type type = module.ResolveType(33554432 + typemdt);
            System.Reflection.FieldInfo[] fields = type.GetFields();
            for (Int32 i = 0; i < fields.Length; i++)
            {
                System.Reflection.FieldInfo field = fields[i];
                if (field.FieldType.FullName.EndsWith(@".SFU4mbT3GMret7THonf") == true)
                {
                    // Adding 0x06000000 to the field token gives a MethodDef token with the same
                    // low bits.
                    System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)module.ResolveMethod(field.MetadataToken + 100663296);
                    // Fields are set with a null target, so only static fields can hold the
                    // delegate.
                    field.SetValue(null, Delegate.CreateDelegate(type, method));
                }
            }
        }

        static DelegateBinder()
        {
            ManifestModule = typeof(DelegateBinder).Assembly.ManifestModule;
        }
        internal static Object ManifestModule;
    }
}

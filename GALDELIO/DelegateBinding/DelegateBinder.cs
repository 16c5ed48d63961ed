/*
 * Fills the public static fields of one type with delegates built at run time from metadata
 * tokens. BindEventFields resolves the type from a row number, then binds each field to a method
 * resolved from that field's own token.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DelegateBinding
{
    class DelegateBinder
    {
        internal static object AssemblyModule;
        internal delegate void VoidObjectHandler(object o);
        static DelegateBinder() { AssemblyModule =  typeof(DelegateBinder).Assembly.ManifestModule; }
        internal static void BindEventFields(int typemdt)
        {
            Type tour;
            FieldInfo fild;
            MethodInfo mymethod;
            FieldInfo[] flds;

            // 0x2000000 is the TypeDef table prefix of an ECMA-335 token, so typemdt is a row
            // number; Module.ResolveType is called through reflection.
            tour =  (Type)AssemblyModule.GetType().InvokeMember("ResolveType", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance, null, AssemblyModule, new object[1] { 0x2000000 + typemdt }, null);
            flds = tour.GetFields();

            for (int i = 0; i < flds.Length; i++)
            {
                fild = flds[i];
                // The method token is the field's token plus 0x6000000, so each field's token
                // alone decides its method.
                mymethod = (MethodInfo)AssemblyModule.GetType().InvokeMember("ResolveMethod", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance, null, AssemblyModule, new object[1] { 0x6000000 + fild.MetadataToken }, null);
                // The null target requires static fields, and this overload requires a static
                // method; the delegate type is the resolved type itself.
                fild.SetValue(null, Delegate.CreateDelegate(tour, mymethod));
            }
        }
    }
}

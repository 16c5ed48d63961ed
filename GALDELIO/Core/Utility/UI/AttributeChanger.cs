using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.UI
{
    /// <summary>
    /// Flips the flags by writing the private field of the attribute instance that TypeDescriptor
    /// hands back for a property, so a property grid reflects the change without the class being
    /// rebuilt.
    /// </summary>
    public static class AttributeChanger
    {
        /// <summary>
        ///     Sets the browsable attribute value of object for object's specific properties at
        ///     runtime.
        /// </summary>
        /// <param name="theObject">the object for which the browsable attribute value will be set</param>
        /// <param name="thePropertyName">the property's name which attribute value will be changed</param>
        /// <param name="isBrowsable">Browsable attribute value set by user</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBrowsableAttribute(
            object theObject,
            string thePropertyName,
            bool isBrowsable)
        {
            // Any failure, including an unknown property name or a null object, is silently
            // ignored here.
            try
            {
                var propertyDescriptor =
                    TypeDescriptor.GetProperties(theObject.GetType())[thePropertyName];
                var attrCollection = propertyDescriptor.Attributes;
                var attr = (BrowsableAttribute) attrCollection[typeof(BrowsableAttribute)];
                if (ReferenceEquals(attr, BrowsableAttribute.Default))
                    return;
                // The field is looked up by its private name; if the framework names it
                // differently, fld is null and the next line throws, which the catch swallows,
                // leaving visibility unchanged.
                var fld = attr.GetType().GetField("browsable", BindingFlags.Instance | BindingFlags.NonPublic);
                fld.SetValue(attr, isBrowsable);
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        ///     Sets the READONLY attribute value of object for object's specific properties at
        ///     runtime.
        /// </summary>
        /// <param name="theObject">the object for which the read-only attribute value will be set</param>
        /// <param name="thePropertyName">the property's name which attribute value will be changed</param>
        /// <param name="isReadOnly">ReadOnly attribute value set by user</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetReadOnlyAttribute(
            object theObject,
            string thePropertyName,
            bool isReadOnly)
        {
            // No try/catch here: an unknown property name, a null object or a missing field throws
            // to the caller.
            var propertyDescriptor =
                TypeDescriptor.GetProperties(theObject.GetType())[thePropertyName];
            var attrCollection = propertyDescriptor.Attributes;
            var attr = (ReadOnlyAttribute) attrCollection[typeof(ReadOnlyAttribute)];
            if (ReferenceEquals(attr, ReadOnlyAttribute.Default))
                return;
            var fld = attr.GetType().GetField("isReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            fld.SetValue(attr, isReadOnly);
        }
    }
}

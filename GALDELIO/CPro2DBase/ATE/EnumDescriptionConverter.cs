using System;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>The values of an enumeration as the choices of a list.</summary>
    internal static class EnumDescriptionConverter
    {
        internal static Array GetSelection(Type theEnumType)
        {
            return Enum.GetValues(theEnumType);
        }
    }
}

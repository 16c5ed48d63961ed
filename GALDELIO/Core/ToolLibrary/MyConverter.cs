/*
 * Base for the string converters above: it declares that a standard value list exists and is
 * exclusive, so only listed values may be chosen.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.ToolLibrary;

public class MyConverter : StringConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        return true;
    }
}

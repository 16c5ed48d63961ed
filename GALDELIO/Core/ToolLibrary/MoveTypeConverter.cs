/*
 * Gives a string property a closed pick list of two move modes, through the shared base converter
 * that marks the list exclusive.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.ToolLibrary;

public class MoveTypeConverter : MyConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        string[] values = new string[2]
        {
            "One",
            "Spiral"
        };
        return new TypeConverter.StandardValuesCollection(values);
    }
}

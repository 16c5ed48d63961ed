/*
 * Supplies a fixed drop-down of four drill modes for a string property; the base converter makes
 * the list exclusive.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.ToolLibrary;

public class DrillTypeConverter : MyConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        // Each entry is the exact string stored in the property.
        string[] values = new string[4]
        {
            "Route",
            "Plunge",
            "SpiralPlunge",
            "HelicalPlunge"
        };
        return new TypeConverter.StandardValuesCollection(values);
    }
}

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.ToolLibrary;

public class MoveTypeConverter : MyConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        // The two movement choices; since the list is exclusive, values must match these strings
        // exactly.
        string[] array = new string[2]
        {
            "One",
            "Spiral"
        };
        return new TypeConverter.StandardValuesCollection(array);
    }
}

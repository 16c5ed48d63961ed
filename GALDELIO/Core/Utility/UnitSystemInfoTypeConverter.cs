using System.ComponentModel;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Shows a <see cref="UnitSystemInfo"/> in a property grid with its units as sub-properties.
    /// </summary>
    public class UnitSystemInfoTypeConverter : ExpandableObjectConverter
    {
    }
}

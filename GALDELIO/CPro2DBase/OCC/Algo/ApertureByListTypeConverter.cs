/*
 * Marks a property as having a closed list of standard values, but only while the object being
 * edited is a PropertyGeom; everything else comes from the base TypeConverter.
 */
using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// TypeConverter with standard value
    /// </summary>
    public class ApertureByListTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // A null context, a null instance or an instance of any other type reports no standard
            // values, so the editor offers no list.
            return context != null && context.Instance != null && context.Instance is PropertyGeom;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returns true for every context, so when a list is offered, typed text outside that
            // list is not accepted.
            return true;
        }
    }
}

/*
 * Supplies the drop-down list for an aperture geometry property in a property grid. Standard
 * values are both supported and exclusive, so the user can only pick listed entries. Those entries
 * are the string values held in the edited PropertyAperture's myTypes.
 */
using System;
using GALDELIO.Core.Client;
using GALDELIO.Core.OCC.Common;
using System.ComponentModel;


namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// This class is used to convert the enum for the aperture geometry to a displayed string. 
    /// </summary>
    /// <seealso cref="System.ComponentModel.TypeConverter" />
    public class ApertureGeomTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            string[] choices = null;
            // The type test is exact equality, so a subclass of PropertyAperture also falls
            // through to the collection built from null.
            if (null != context &&
                null != context.Instance && context.Instance.GetType() == typeof(PropertyAperture))
            {
                PropertyAperture thePropertyAperture = context.Instance as PropertyAperture;
                choices = new string[thePropertyAperture.myTypes.Count];
                // Values, not keys, are copied, so the list shows the display strings in the
                // dictionary's enumeration order.
                thePropertyAperture.myTypes.Values.CopyTo(choices, 0);
                return new StandardValuesCollection(choices);
            }
            else
                return new StandardValuesCollection(null);
        }
    }
}

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using System.ComponentModel;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Converter class that provides the valid values for the resolution in HPGL.
    /// </summary>
    internal class ResolutionUnitsTypeConverter : LocalizedEnumConverter

    {
        public ResolutionUnitsTypeConverter()
            : base(typeof(LengthUnits))
        {
        }

        #region ----------  overrides  ----------
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)

        {
            // Only inches and millimetres are offered as the resolution unit; other length units
            // are not listed.
            return new StandardValuesCollection(new LengthUnits[] {LengthUnits.GUI_INCHES, LengthUnits.GUI_MM});
        }
        #endregion
    }
}

/*
 * Two enums shown through LocalizedEnumConverter, each member's Description being the key for its
 * display text: absolute or relative values, and omitting leading or trailing zeros.
 */
using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ValuesType
    {
        [Description("IT_VALUES_ABSOLUTE")]
        Absolute,
        [Description("IT_VALUES_RELATIVE")]
        Relative
    }

    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum DecimalType
    {
        [Description("IT_OMIT_LEADING_ZEROS")]
        OmitLeading,
        [Description("IT_OMIT_TRAILING_ZEROS")]
        OmitTrailing
    }
}

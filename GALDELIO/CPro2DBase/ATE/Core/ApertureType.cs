/*
 * Defines the enumerations that describe a template: aperture shapes, input configuration, length
 * units, coordinate mode and zero handling. Some members are aliases that share a value with
 * another member, so they compare equal and cannot both appear as separate case labels in one
 * switch.
 */
using System;

using GALDELIO.Core.Utility.Localization;

namespace GALDELIO.CPro2DBase.ATE.Core
{
    /// <summary>
    /// Undefined is -1, which keeps it outside the shape values that start at 0x0; the named shapes
    /// run up to 0x12.
    /// </summary>
    public enum ApertureType { Undefined = -1, Circle = 0x0, Rectangle = 0x1, Square = 0x2, Octagon = 0x3, Oval = 0x4, RoundedRectangle = 0x5, BelevedRectangle = 0x6, Marker = 0x7, Special = 0x8, None = 0x9,
        /// <summary>
        /// These aliases share the value of the member they name, so Round == Circle holds.
        /// </summary>
        Round = Circle, RoundRectangle = RoundedRectangle, BeveledRectangle = BelevedRectangle,
        Donut = 0xA, CircularDonut = 0xB, Thermal = 0xC, AnnularRing = 0xD, Moire = 0xE, Polygon = 0xF, Target = 0x10, Macro = 0x11, FormatType = 0x12 };

    public enum Config { Excellon, Gerber, Hpgl, SiebMeyer, Standard, Extended, Custom };

    [System.ComponentModel.TypeConverter(typeof(GALDELIO.Core.Utility.Localization.LocalizedLengthUnitsConverter))]
    public enum Units : int
    {
        /// <summary>
        /// The Description strings are keys that the attached converter resolves to display text;
        /// Mils, Inches and Millimeters map to 0, 1 and 2.
        /// </summary>
        [System.ComponentModel.Description("IT_MILS")]
        Mils = 0x0,
        [System.ComponentModel.Description("IT_INCHES")]
        Inches = 0x1,
        [System.ComponentModel.Description("IT_MILLIMETERS")]
        Millimeters = 0x2,
        Mil = Mils,
        Inch = Inches,
        Millimeter = Millimeters,
    };

    public enum ViewMode { Absolute, Incremental };

    /// <summary>
    /// None is an alias of Decimal, so both share one value.
    /// </summary>
    public enum ViewZeros { Trailing, Leading, Decimal, None = Decimal };
}

/*
 * Provides the property-grid side of a text object. Three converters offer closed lists of
 * TextModel int codes for mirror, mode and alignment, and turn the strings shown in the editor
 * back into those codes. PropertyText supplies translated type and category names and font style
 * setters that each pass their own code to setFontAttr. updateTextObject notifies the base for two
 * view types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using System.Runtime.InteropServices;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Offers exactly NO_MIRROR, MIRROR_X and MIRROR_Y as an exclusive list, and maps editor
    /// strings back through TextModel.GetMirrorValue.
    /// </summary>
    public class MirrorTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list holds raw int codes, so the editor receives ints, and ConvertFrom must
            // return ints for the values to match.
            int[] temp = new int[] {
                TextModel.NO_MIRROR,
                TextModel.MIRROR_X,
                TextModel.MIRROR_Y
            };

            return new TypeConverter.StandardValuesCollection(temp);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertFrom(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // The check compares the exact runtime type, so only string input goes through
            // TextModel, and the result comes back as a boxed int. A null value throws at GetType
            // before either branch runs, and any other type is handed to the base converter.
            if (value.GetType() == typeof(string))
            {
                int temp = TextModel.GetMirrorValue(value as string);
                return (object)temp;
            }
            return base.ConvertFrom(context, culture, value);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            // allways true, because getStandardValuesExclusive 
            return true;
        }
    }

    /// <summary>
    /// Same pattern as the mirror converter for two text modes, MODE_FILLED and MODE_OUTLINE, with
    /// strings mapped by TextModel.GetModeValue.
    /// </summary>
    public class TextModeTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            int[] temp = new int[] {
                TextModel.MODE_FILLED,
                TextModel.MODE_OUTLINE
            };

            return new TypeConverter.StandardValuesCollection(temp);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertFrom(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // typeof(String) and typeof(string) are the same type, so this test behaves exactly
            // like the lowercase checks in the other converters.
            if (value.GetType() == typeof(String))
            {
                int temp = TextModel.GetModeValue(value as String);
                return (object)temp;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Offers the nine alignment codes row by row, from top-left to bottom-right, and maps strings
    /// back by comparing them with translated alignment labels instead of calling TextModel.
    /// </summary>
    public class TextAlignmentTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            int[] temp = new int[] {
                TextModel.ALIGN_TOP_LEFT,
                TextModel.ALIGN_TOP_CENTER,
                TextModel.ALIGN_TOP_RIGHT,

                TextModel.ALIGN_MIDDLE_LEFT,
                TextModel.ALIGN_MIDDLE_CENTER,
                TextModel.ALIGN_MIDDLE_RIGHT,

                TextModel.ALIGN_BOTTOM_LEFT,
                TextModel.ALIGN_BOTTOM_CENTER,
                TextModel.ALIGN_BOTTOM_RIGHT
            };

            return new TypeConverter.StandardValuesCollection(temp);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertFrom(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                string temp = value as string;
                // This is the result for unmatched text: a string equal to none of the nine
                // labels, an empty one for example, yields ALIGN_BOTTOM_LEFT.
                int result = TextModel.ALIGN_BOTTOM_LEFT;

                // Each test is an exact, case-sensitive comparison with whatever
                // TranslationController.tr returns for that key, so text that differs in casing or
                // wording falls to the default. Example: a string equal to the
                // IT_ALIGN_MIDDLE_RIGHT label fails five tests and then returns
                // ALIGN_MIDDLE_RIGHT.
                if (temp == TranslationController.tr("IT_ALIGN_TOP_LEFT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_TOP_LEFT;
                else if (temp == TranslationController.tr("IT_ALIGN_TOP_CENTER", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_TOP_CENTER;
                else if (temp == TranslationController.tr("IT_ALIGN_TOP_RIGHT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_TOP_RIGHT;
                else if (temp == TranslationController.tr("IT_ALIGN_MIDDLE_LEFT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_MIDDLE_LEFT;
                else if (temp == TranslationController.tr("IT_ALIGN_MIDDLE_CENTER", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_MIDDLE_CENTER;
                else if (temp == TranslationController.tr("IT_ALIGN_MIDDLE_RIGHT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_MIDDLE_RIGHT;
                else if (temp == TranslationController.tr("IT_ALIGN_BOTTOM_LEFT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_BOTTOM_LEFT;
                else if (temp == TranslationController.tr("IT_ALIGN_BOTTOM_CENTER", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_BOTTOM_CENTER;
                else if (temp == TranslationController.tr("IT_ALIGN_BOTTOM_RIGHT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
                    result = TextModel.ALIGN_BOTTOM_RIGHT;

                // Returned boxed as an int, like the other converters, so it matches the entries
                // of the standard-value list.
                return result;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }


    [TypeConverter(typeof(RuntimePropertyConverter))]
    [DefaultProperty("Type")]
    public partial class PropertyText : PropertyIObject, ISortable
    {
        /// <summary>
        /// Registers the object with the base under the eOCC_TEXT_PROPERTIES view type. The class
        /// attributes name RuntimePropertyConverter as its type converter and Type as its default
        /// property.
        /// </summary>
        public PropertyText()
            : base(GALDELIO.Core.IContracts.ViewType.eOCC_TEXT_PROPERTIES)
        {
        }

        #region ISortable Members

        /// <summary>
        /// Builds a new map on each call, from translated category names to a flag: true for the
        /// first two categories, false for the other three. Dictionary.Add throws ArgumentException
        /// if two keys translate to the same text, so the five labels must stay distinct.
        /// </summary>
        public virtual IDictionary<string, bool> GetSortedCategories()
        {
            IDictionary<string, bool> result = new Dictionary<string, bool>(5);
            result.Add(TranslationController.tr("CAT_OBJECT_DATA", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), true);
            result.Add(TranslationController.tr("CAT_LOCATION", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), true);
            result.Add(TranslationController.tr("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), false);
            result.Add(TranslationController.tr("CAT_ORIENTATION", "PropertyText"), false);
            result.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

            return result;
        }

        private int _selectedCount;
        /// <summary>
        /// Browsable(false) hides this from the property grid; it only stores whatever count the
        /// caller sets.
        /// </summary>
        [Browsable(false)]
        public int SelectedCountGetter
        {
            get { return this._selectedCount; }
            set { this._selectedCount = value; }
        }

        #endregion

        #region IContracts.IClassInstance-Properties
        /// <summary>
        /// The label is translated again on every read, and with no setter the grid shows it as
        /// read-only.
        /// </summary>
        [LocalizedDisplayName("PR_TYPE_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        [LocalizedDescription("PR_TYPE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        [LocalizedCategory("CAT_OBJECT_DATA", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        [PropertyOrder(11)]
        public string Type
        {
            get { return TranslationController.tr("LBL_TEXT_TYPE", this); }
        }
        #endregion

        #region Font-Attributes
        /// <summary>
        /// Bold
        /// </summary>
        [LocalizedDisplayName("PR_BOLD_NAME", "PropertyText")]
        [DefaultValue(false)]
        [PropertyOrder(32)]
        [LocalizedDescription("PR_FONT_FLAGS7_DESCR", "PropertyText")]
        [LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        public bool Bold
        {
            // Bold passes code 1 to setFontAttr; Underline uses 2, Italic 4 and StrikeThrough 8,
            // so each style has its own code, and the property has no getter.
            [param: MarshalAs(UnmanagedType.U1)]
            set { setFontAttr(value, 1); }
        }

        /// <summary>
        /// Schrägschrift
        /// </summary>
        [LocalizedDisplayName("PR_ITALIC_NAME", "PropertyText")]
        [DefaultValue(false)]
        [PropertyOrder(33)]
        [LocalizedDescription("PR_FONT_FLAGS9_DESCR", "PropertyText")]
        [LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        public bool Italic
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set { setFontAttr(value, 4); }
        }

        /// <summary>
        /// Unterstreichen
        /// </summary>
        [LocalizedDisplayName("PR_UNDERLINE_NAME", "PropertyText")]
        [DefaultValue(false)]
        [PropertyOrder(34)]
        [LocalizedDescription("PR_FONT_FLAGS8_DESCR", "PropertyText")]
        [LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        public bool Underline
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set { setFontAttr(value, 2); }
        }

        /// <summary>
        /// Durchstreichen
        /// </summary>
        [LocalizedDisplayName("PR_STRIKE_THROUGH_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        [DefaultValue(false)]
        [PropertyOrder(35)]
        [LocalizedDescription("PR_STRIKE_THROUGH_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        [LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        public bool StrikeThrough
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set { setFontAttr(value, 8); }
        }
        #endregion

        #region Observer-Methoden
        /// <summary>
        /// Calls RaiseObjectModified once for eD3 and then once for eOCC_AXO.
        /// </summary>
        private void updateTextObject()
        {
            RaiseObjectModified(ViewType.eD3);
            RaiseObjectModified(ViewType.eOCC_AXO);
        }
        #endregion

    }
}

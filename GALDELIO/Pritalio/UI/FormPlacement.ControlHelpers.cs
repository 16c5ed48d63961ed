/*
 * Lets callers that hold only Object references work with the form's combo boxes, numeric inputs,
 * points, number formatting and translation. Most helpers cast their arguments to one concrete
 * type and forward to a single property or library call, returning the result as is or as Object.
 * A wrong argument type makes the cast throw InvalidCastException instead of yielding a default.
 */
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using System;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{

    public partial class FormPlacement : OperationView
    {

        /// <summary>
        /// The objects argument must be a BaseDescriptorObject[] at runtime; array covariance also
        /// lets an array of a derived element type pass the cast.
        /// </summary>
        internal static void InitComboObjects(Object comboBox, Object objects)
        {
            ((ControlObjectComboBox)comboBox).InitObjects((BaseDescriptorObject[])objects);
        }

        internal static Object GetComboItems(Object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }

        /// <summary>
        /// Expects the live Items collection that GetComboItems returns, so the count reflects the
        /// combo box's current contents.
        /// </summary>
        internal static Int32 GetItemCount(Object items)
        {
            return ((ComboBox.ObjectCollection)items).Count;
        }

        internal static Int32 GetSelectedId(Object comboBox)
        {
            return ((ControlObjectComboBox)comboBox).SelectedID;
        }

        internal static void SetSelectedId(Object comboBox, Int32 id)
        {
            ((ControlObjectComboBox)comboBox).SelectedID = id;
        }

        internal static Boolean IsControlEnabled(Object control)
        {
            return ((Control)control).Enabled;
        }

        internal static Double GetNumericValue(Object numeric)
        {
            return ((CProNumericUpDown)numeric).Value;
        }

        internal static Double GetPointX(Object point)
        {
            return ((Point2D)point).X;
        }

        internal static void SetNumericValue(Object numeric, Double value)
        {
            ((CProNumericUpDown)numeric).Value = value;
        }

        internal static Double GetPointY(Object point)
        {
            return ((Point2D)point).Y;
        }

        internal static Int32 GetDefaultPrecision(MeasureType type)
        {
            return NumberProvider.GetDefaultPrecision(type);
        }

        internal static Double ConvertToUserValue(Double value, MeasureType type)
        {
            return UnitSystem.ConvertToUserValue(value, type);
        }

        internal static Object DoubleToString(Double value, Int32 precision)
        {
            return NumberProvider.DoubleToString(value, precision);
        }

        /// <summary>
        /// args must itself be an Object[]; a single non-array value fails the cast instead of
        /// being wrapped.
        /// </summary>
        internal static Object FormatTranslated(Object format, Object context, Object args)
        {
            return TranslationController.format((String)format, context, (Object[])args);
        }

        /// <summary>
        /// A null reference casts to String without error, so null yields true here, as an empty
        /// string does.
        /// </summary>
        internal static Boolean IsNullOrEmpty(Object text)
        {
            return String.IsNullOrEmpty((String)text);
        }

        internal static Object Translate(Object text, Object context)
        {
            return TranslationController.tr((String)text, context);
        }

        /// <summary>
        /// String.Concat treats each null argument as an empty string, so a missing part does not
        /// throw.
        /// </summary>
        internal static Object Concat(Object first, Object second, Object third, Object fourth)
        {
            return String.Concat((String)first, (String)second, (String)third, (String)fourth);
        }

    }

}

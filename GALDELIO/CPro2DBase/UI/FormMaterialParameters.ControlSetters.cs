/*
 * Static helpers that each take an untyped object, cast it to a specific control or form type, and
 * then set one property, subscribe one event handler or drive one layout step on it. No helper
 * checks the type before casting, so an argument of the wrong type throws InvalidCastException and
 * a null argument throws NullReferenceException. Layout and initialization calls are meant to
 * close work opened elsewhere: resume with false and perform layout later, or finish an
 * initialization batch.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using GALDELIO.CPro2DBase;

    public partial class FormMaterialParameters : OperationView
    {
        /// <summary>
        /// Minimum here takes a double on CProNumericUpDown, whereas SetMaximum casts to
        /// NumericUpDown and takes a decimal, so the two bounds go through different types and
        /// different property overloads.
        /// </summary>
        internal static void SetNumericMinimum(object control, double value)
        {
            ((CProNumericUpDown) control).Minimum = value;
        }

        internal static object GetResourceObject(object resources, object name)
        {
            // GetObject returns null when the resource manager finds no resource under the name,
            // and it throws ArgumentNullException when name is null, because the null passes
            // through the string cast unchanged.
            return ((ResourceManager) resources).GetObject((string) name);
        }

        internal static void SetNumericUserUnits(object control, UnitSystemInfo value)
        {
            ((CProNumericUpDown) control).UserUnits = value;
        }

        internal static void SetNumericUserValue(object control, double value)
        {
            ((CProNumericUpDown) control).UserValue = value;
        }

        internal static void SetNumericValueType(object control, ValueRangeType value)
        {
            ((CProNumericUpDown) control).ValueType = value;
        }

        internal static void SetNumericVisualTheme(object control, StyleTheme value)
        {
            ((CProNumericUpDown) control).VisualTheme = value;
        }

        internal static void SetLabelIsLocalizable(object control, bool value)
        {
            ((CProLabel) control).IsLocalizable = value;
        }

        internal static void SetLabelType(object control, LabelType value)
        {
            ((CProLabel) control).LabelType = value;
        }

        /// <summary>
        /// Casting to string lets a null key through as null, but any non-string value throws.
        /// </summary>
        internal static void SetLabelLocKey(object control, object value)
        {
            ((CProLabel) control).LocKey = (string) value;
        }

        /// <summary>
        /// Assigns the member named theTextRendering directly, the only label setter here that uses
        /// that name rather than a PascalCase property.
        /// </summary>
        internal static void SetLabelTextRendering(object control, System.Drawing.Text.TextRenderingHint value)
        {
            ((CProLabel) control).theTextRendering = value;
        }

        internal static void SetLabelUseScrollBar(object control, bool value)
        {
            ((CProLabel) control).UseScrollBar = value;
        }

        internal static void SetLabelVisualTheme(object control, StyleTheme value)
        {
            ((CProLabel) control).VisualTheme = value;
        }

        internal static void SetComboDrawMode(object control, DrawMode value)
        {
            ((ComboBox) control).DrawMode = value;
        }

        internal static void SetComboDropDownStyle(object control, ComboBoxStyle value)
        {
            ((ComboBox) control).DropDownStyle = value;
        }

        /// <summary>
        /// The cast targets ListControl rather than ComboBox, so this works for any list-derived
        /// control, including the combo boxes configured above.
        /// </summary>
        internal static void SetListFormattingEnabled(object control, bool value)
        {
            ((ListControl) control).FormattingEnabled = value;
        }

        internal static void SetComboVisualTheme(object control, StyleTheme value)
        {
            ((CProComboBox) control).VisualTheme = value;
        }

        /// <summary>
        /// The handler must be an EventHandler delegate. Adding it twice subscribes it twice, so it
        /// then runs twice per selection change.
        /// </summary>
        internal static void AddSelectedValueChanged(object control, object handler)
        {
            ((ListControl) control).SelectedValueChanged += (EventHandler) handler;
        }

        /// <summary>
        /// NumericUpDown rejects values outside 0 to 99 with ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetDecimalPlaces(object control, int value)
        {
            ((NumericUpDown) control).DecimalPlaces = value;
        }

        /// <summary>
        /// When the new maximum is below the current Minimum, NumericUpDown lowers Minimum to
        /// match, so setting Maximum to 5 while Minimum is 10 leaves both at 5.
        /// </summary>
        internal static void SetMaximum(object control, decimal value)
        {
            ((NumericUpDown) control).Maximum = value;
        }

        internal static void SetFlexibleDecimalVisualTheme(object control, StyleTheme value)
        {
            ((NumericUpDownFlexibleDecimal) control).VisualTheme = value;
        }

        internal static void AddNumericValueChanged(object control, object handler)
        {
            ((CProNumericUpDown) control).ValueChanged += (EventHandler) handler;
        }

        internal static void SetMinimumSize(object control, Size value)
        {
            ((Control) control).MinimumSize = value;
        }

        /// <summary>
        /// The span is stored against the child control in the panel's layout settings, and a span
        /// below 1 throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetColumnSpan(object panel, object control, int span)
        {
            ((TableLayoutPanel) panel).SetColumnSpan((Control) control, span);
        }

        internal static void SetLineOrientation(object control, System.Windows.Forms.Orientation value)
        {
            ((CProLineControl) control).Orientation = value;
        }

        /// <summary>
        /// Provides the color value for SetLineShadowColor, so the shadow color reaches
        /// CProLineControl through an ordinary method call.
        /// </summary>
        internal static Color GetDarkGray()
        {
            return Color.DarkGray;
        }

        internal static void SetLineShadowColor(object control, Color value)
        {
            ((CProLineControl) control).ShadowColor = value;
        }

        internal static void SetLineVisualTheme(object control, StyleTheme value)
        {
            ((CProLineControl) control).VisualTheme = value;
        }

        /// <summary>
        /// ContainerControl compares these dimensions with the current font or DPI to compute
        /// scaling, and does so only when SetAutoScaleMode selects Font or Dpi.
        /// </summary>
        internal static void SetAutoScaleDimensions(object control, SizeF value)
        {
            ((ContainerControl) control).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl) control).AutoScaleMode = value;
        }

        internal static void SetClientSize(object form, Size value)
        {
            ((Form) form).ClientSize = value;
        }

        internal static void SetFormLocKey(object form, object value)
        {
            ((CProBaseForm) form).LocKey = (string) value;
        }

        internal static void SetFormMargin(object form, Padding value)
        {
            ((Form) form).Margin = value;
        }

        internal static void SetName(object control, object value)
        {
            ((Control) control).Name = (string) value;
        }

        internal static void SetPadding(object control, Padding value)
        {
            ((Control) control).Padding = value;
        }

        internal static void SetStartPosition(object form, FormStartPosition value)
        {
            ((Form) form).StartPosition = value;
        }

        internal static void SetViewVisualTheme(object view, StyleTheme value)
        {
            ((OperationView) view).VisualTheme = value;
        }

        /// <summary>
        /// Passing false defers the pending layout, which PerformControlLayout or PerformFormLayout
        /// can then apply. ResumeFormLayout has an identical body, so choosing between the two
        /// names does not change behavior.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control) control).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object control)
        {
            ((Control) control).PerformLayout();
        }

        /// <summary>
        /// Ends an initialization batch on a component implementing ISupportInitialize, such as a
        /// NumericUpDown.
        /// </summary>
        internal static void EndInit(object component)
        {
            ((ISupportInitialize) component).EndInit();
        }

        internal static void ResumeFormLayout(object control, bool performLayout)
        {
            ((Control) control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Same body as PerformControlLayout. It forces the layout that ResumeFormLayout(false)
        /// left pending.
        /// </summary>
        internal static void PerformFormLayout(object control)
        {
            ((Control) control).PerformLayout();
        }
    }
}

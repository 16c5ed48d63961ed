/*
 * Static helpers that each take a control, form or component typed as object, cast it straight to
 * a concrete WinForms or CPro type, and then assign one property, attach one handler, or run one
 * layout or initialization call. The casts are hard casts, so an argument of the wrong type throws
 * InvalidCastException instead of being skipped. No helper keeps state, so the caller's call order
 * is the only ordering; in standard WinForms initialization, EndInit and ResumeLayout come after
 * the property setters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Remoting;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// This is the operation view of the Action
    /// </summary>
    public partial class FormMilling25DToolpath : OperationView
    {
        /// <summary>
        /// Returns a fixed colour and reads no state.
        /// </summary>
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        /// <summary>
        /// Sets the step the value moves by on each spin or arrow press.
        /// </summary>
        internal static void SetNumericIncrement(object control, double value)
        {
            ((CProNumericUpDown)control).Increment = value;
        }

        internal static void SetNumericMaximum(object control, double value)
        {
            ((CProNumericUpDown)control).Maximum = value;
        }

        internal static void SetNumericMeasureType(object control, MeasureType value)
        {
            ((CProNumericUpDown)control).MeasureType = value;
        }

        /// <summary>
        /// With SetNumericMaximum this bounds the control; each helper sets one bound and checks
        /// nothing against the other.
        /// </summary>
        internal static void SetNumericMinimum(object control, double value)
        {
            ((CProNumericUpDown)control).Minimum = value;
        }

        internal static void SetNumericUserUnits(object control, UnitSystemInfo value)
        {
            ((CProNumericUpDown)control).UserUnits = value;
        }

        /// <summary>
        /// Writes UserValue, not the base Value, so the number is taken as it is expressed in the
        /// control's user units.
        /// </summary>
        internal static void SetNumericUserValue(object control, double value)
        {
            ((CProNumericUpDown)control).UserValue = value;
        }

        internal static void SetNumericVisualTheme(object control, StyleTheme value)
        {
            ((CProNumericUpDown)control).VisualTheme = value;
        }

        internal static void SetComboDrawMode(object control, DrawMode value)
        {
            ((ComboBox)control).DrawMode = value;
        }

        /// <summary>
        /// Casts to ListControl, the shared base of ComboBox and ListBox, so either kind of list
        /// control is accepted.
        /// </summary>
        internal static void SetFormattingEnabled(object control, bool value)
        {
            ((ListControl)control).FormattingEnabled = value;
        }

        internal static void SetComboVisualTheme(object control, StyleTheme value)
        {
            ((CProComboBox)control).VisualTheme = value;
        }

        /// <summary>
        /// Casts to the CheckedListBox base, so any CheckedListBox works here.
        /// </summary>
        internal static void SetCheckOnClick(object control, bool value)
        {
            ((CheckedListBox)control).CheckOnClick = value;
        }

        internal static void SetDisableUnchecks(object control, bool value)
        {
            ((CProCheckedListBox)control).DisableUnchecks = value;
        }

        /// <summary>
        /// A non-string value throws InvalidCastException, and a null value is stored as a null
        /// key.
        /// </summary>
        internal static void SetCheckedListLocKey(object control, object value)
        {
            ((CProCheckedListBox)control).LocKey = (string)value;
        }

        internal static void SetCheckedListVisualTheme(object control, StyleTheme value)
        {
            ((CProCheckedListBox)control).VisualTheme = value;
        }

        /// <summary>
        /// The handler must be an ItemCheckEventHandler, and every call adds one more subscription,
        /// so two calls with the same handler make it run twice per check change.
        /// </summary>
        internal static void AddItemCheckHandler(object control, object handler)
        {
            ((CheckedListBox)control).ItemCheck += (ItemCheckEventHandler)handler;
        }

        /// <summary>
        /// The button must implement IButtonControl; the form clicks it when Enter is pressed.
        /// </summary>
        internal static void SetAcceptButton(object form, object button)
        {
            ((Form)form).AcceptButton = (IButtonControl)button;
        }

        /// <summary>
        /// AutoScaleDimensions and AutoScaleMode together set how the container rescales its
        /// children for font or DPI.
        /// </summary>
        internal static void SetAutoScaleDimensions(object control, SizeF value)
        {
            ((ContainerControl)control).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl)control).AutoScaleMode = value;
        }

        /// <summary>
        /// The form clicks this button when Escape is pressed.
        /// </summary>
        internal static void SetCancelButton(object form, object button)
        {
            ((Form)form).CancelButton = (IButtonControl)button;
        }

        internal static void SetClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        internal static void SetFormLocKey(object form, object value)
        {
            ((CProBaseForm)form).LocKey = (string)value;
        }

        internal static void SetControlName(object control, object value)
        {
            ((Control)control).Name = (string)value;
        }

        internal static void SetShowDialogButtons(object view, object value)
        {
            ((OperationView)view).ShowDialogButtons = (string)value;
        }

        /// <summary>
        /// With performLayout true, pending layout runs at once; with false it waits for the next
        /// layout pass.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// The component must implement ISupportInitialize; this closes the batch of property
        /// changes opened by BeginInit.
        /// </summary>
        internal static void EndInitialize(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

        /// <summary>
        /// Same call as ResumeControlLayout, applied to a form.
        /// </summary>
        internal static void ResumeFormLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformFormLayout(object control)
        {
            ((Control)control).PerformLayout();
        }    }
}

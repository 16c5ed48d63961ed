/*
 * Applies single property assignments, event subscriptions and layout calls to WinForms and
 * custom-styled controls, for a geometry-creation user control. Each helper is static, takes the
 * target control as a plain object and casts it to the needed type before acting. A target of the
 * wrong type throws InvalidCastException, and a null target throws NullReferenceException. The
 * helpers share no state, so their only ordering is the one the caller imposes, such as ending
 * initialization and performing layout after properties are set.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
	public partial class ControlCreateGeom : GALDELIO.Core.UI.Common.CoreResources.Controls.CProUserControlPanel
	{
		/// <summary>
		/// NoInlining keeps this helper, and every helper below marked the same way, as its own
		/// call that the JIT will not merge into the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxVisualTheme(object a, GALDELIO.Core.UI.Common.CoreResources.StyleTheme e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)a).VisualTheme = e;
		}
		/// <summary>
		/// The cell span is stored on the table for that child. TableLayoutPanel.SetRowSpan rejects
		/// a span below 1 with ArgumentOutOfRangeException, so o must be at least 1, for example 2
		/// to cover two rows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTableRowSpan(object a, object e, int o) {
			((System.Windows.Forms.TableLayoutPanel)a).SetRowSpan((System.Windows.Forms.Control)e, o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioDisableForeColor(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).DisableForeColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioGradientBottom(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).GradientBottom = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioGradientTop(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).GradientTop = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioIsLocalizable(object a, bool e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).IsLocalizable = e;
		}
		/// <summary>
		/// A null key passes the string cast and is stored as null. Any other non-string object
		/// throws InvalidCastException at the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioLocKey(object a, object e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).LocKey = (string)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioTextRendering(object a, System.Drawing.Text.TextRenderingHint e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).TextRendering = e;
		}
		/// <summary>
		/// Casting to ButtonBase rather than a radio type lets this one setter serve radio buttons,
		/// check boxes and plain buttons.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetUseVisualStyleBackColor(object a, bool e) {
			((System.Windows.Forms.ButtonBase)a).UseVisualStyleBackColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioVisualTheme(object a, GALDELIO.Core.UI.Common.CoreResources.StyleTheme e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).VisualTheme = e;
		}
		/// <summary>
		/// The handler is added, not assigned, so each call adds another subscription. Calling it
		/// twice with the same delegate makes that handler run twice per change. The handler must
		/// be a System.EventHandler instance, or the cast throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddRadioCheckedChanged(object a, object e) {
			((System.Windows.Forms.RadioButton)a).CheckedChanged += (System.EventHandler)e;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioTabStop(object a, bool e) {
			((System.Windows.Forms.RadioButton)a).TabStop = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxButtonCheckedColor(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).ButtonCheckedColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxButtonContourColor(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).ButtonContourColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxDisableForeColor(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).DisableForeColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxGradientBottom(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).GradientBottom = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxGradientTop(object a, System.Drawing.Color e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).GradientTop = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxIsLocalizable(object a, bool e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).IsLocalizable = e;
		}
		/// <summary>
		/// A null key is stored as null, as in the radio button version. A non-string value throws
		/// at the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxLocKey(object a, object e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).LocKey = (string)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxTextRendering(object a, System.Drawing.Text.TextRenderingHint e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).TextRendering = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxVisualTheme(object a, GALDELIO.Core.UI.Common.CoreResources.StyleTheme e) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)a).VisualTheme = e;
		}
		/// <summary>
		/// The handler is added to CheckBox.CheckedChanged with the same additive behaviour as the
		/// radio helper, so repeated calls stack.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddCheckBoxCheckedChanged(object a, object e) {
			((System.Windows.Forms.CheckBox)a).CheckedChanged += (System.EventHandler)e;
		}

		/// <summary>
		/// The dimensions act as the design-time baseline that scaling compares against the current
		/// font or DPI, so they matter together with the mode set below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleDimensions(object a, System.Drawing.SizeF e) {
			((System.Windows.Forms.ContainerControl)a).AutoScaleDimensions = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleMode(object a, System.Windows.Forms.AutoScaleMode e) {
			((System.Windows.Forms.ContainerControl)a).AutoScaleMode = e;
		}

		/// <summary>
		/// The collection is returned as object, so callers must cast it back to
		/// Control.ControlCollection before adding or removing children.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object a) {
			return ((System.Windows.Forms.Control)a).Controls;
		}

		/// <summary>
		/// Forces an immediate layout pass on the control, applying docking, anchoring and size
		/// changes made since the last pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformControlLayout(object a) {
			((System.Windows.Forms.Control)a).PerformLayout();
		}

		/// <summary>
		/// EndInit closes an initialization batch opened with BeginInit on the same object.
		/// Property changes made inside the batch are applied at this point.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EndInitialize(object a) {
			((System.ComponentModel.ISupportInitialize)a).EndInit();
		}

		/// <summary>
		/// Has the same effect as PerformControlLayout. A separate name lets callers distinguish
		/// panel layout calls from other control layout calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformPanelLayout(object a) {
			((System.Windows.Forms.Control)a).PerformLayout();
		}
	}
}
#pragma warning restore 1591

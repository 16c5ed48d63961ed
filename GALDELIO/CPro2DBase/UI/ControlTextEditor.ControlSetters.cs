/*
 * Static helpers that take untyped object arguments, cast each one to a concrete WinForms, CPro or
 * font-parameter type, and then read, set, subscribe to or call a single member. Callers can hold
 * controls, fonts, FontParameters, event arguments and delegates as object and still reach them
 * through these helpers. If an argument has the wrong runtime type, the cast throws
 * InvalidCastException. A null argument usually fails only when its member is used. The helpers
 * keep no state of their own; the only shared state they touch is the system Clipboard and
 * UILogicController.MainFrame.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI;

public partial class ControlTextEditor : CProUserControlPanel
{
	internal static void SetMinimum(object control, double v)
	{
		((CProNumericUpDown)control).Minimum = v;
	}

	internal static void SetUserValue(object control, double v)
	{
		((CProNumericUpDown)control).UserValue = v;
	}

	internal static void SetValueType(object control, ValueRangeType v)
	{
		((CProNumericUpDown)control).ValueType = v;
	}

	internal static void SetNumericVisualTheme(object control, StyleTheme v)
	{
		((CProNumericUpDown)control).VisualTheme = v;
	}

	internal static void SetCheckBoxAppearance(object control, Appearance v)
	{
		((CheckBox)control).Appearance = v;
	}

	/// <summary>
	/// Color.Transparent has an alpha of 0, so a control painted with it shows its parent's
	/// background.
	/// </summary>
	internal static Color GetTransparentColor()
	{
		return Color.Transparent;
	}

	/// <summary>
	/// FromArgb(r, g, b) always gives alpha 255, so (255, 0, 0) is opaque red. A component outside
	/// 0–255 throws ArgumentException.
	/// </summary>
	internal static Color ColorFromRgb(int r, int g, int b)
	{
		return Color.FromArgb(r, g, b);
	}

	internal static void SetButtonCheckedColor(object control, Color v)
	{
		((CProCheckBox)control).ButtonCheckedColor = v;
	}

	internal static void SetButtonContourColor(object control, Color v)
	{
		((CProCheckBox)control).ButtonContourColor = v;
	}

	internal static void SetDisableForeColor(object control, Color v)
	{
		((CProCheckBox)control).DisableForeColor = v;
	}

	internal static void SetGradientBottom(object control, Color v)
	{
		((CProCheckBox)control).GradientBottom = v;
	}

	internal static void SetGradientTop(object control, Color v)
	{
		((CProCheckBox)control).GradientTop = v;
	}

	/// <summary>
	/// The (string) cast lets null through as a null LocKey. A non-string value throws
	/// InvalidCastException.
	/// </summary>
	internal static void SetCheckBoxLocKey(object control, object v)
	{
		((CProCheckBox)control).LocKey = (string)v;
	}

	internal static void SetButtonTextAlign(object control, ContentAlignment v)
	{
		((ButtonBase)control).TextAlign = v;
	}

	internal static void SetUseVisualStyleBackColor(object control, bool v)
	{
		((ButtonBase)control).UseVisualStyleBackColor = v;
	}

	internal static void SetCheckBoxVisualTheme(object control, StyleTheme v)
	{
		((CProCheckBox)control).VisualTheme = v;
	}

	/// <summary>
	/// The span is stored for child c inside panel. A value below 1 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	internal static void SetColumnSpan(object panel, object c, int v)
	{
		((TableLayoutPanel)panel).SetColumnSpan((Control)c, v);
	}

	internal static void SetDetectUrls(object control, bool v)
	{
		((RichTextBox)control).DetectUrls = v;
	}

	internal static void SetHideSelection(object control, bool v)
	{
		((TextBoxBase)control).HideSelection = v;
	}

	internal static void SetRichTextLocKey(object control, object v)
	{
		((CProRichTextBox)control).LocKey = (string)v;
	}

	/// <summary>
	/// A negative length throws ArgumentOutOfRangeException.
	/// </summary>
	internal static void SetMaxLength(object control, int v)
	{
		((TextBoxBase)control).MaxLength = v;
	}

	internal static void SetControlText(object control, object v)
	{
		((Control)control).Text = (string)v;
	}

	internal static void SetRichTextVisualTheme(object control, StyleTheme v)
	{
		((CProRichTextBox)control).VisualTheme = v;
	}

	internal static void SetWordWrap(object control, bool v)
	{
		((TextBoxBase)control).WordWrap = v;
	}

	internal static void SetIsLocalizable(object control, bool v)
	{
		((CProLabel)control).IsLocalizable = v;
	}

	internal static void SetLabelType(object control, LabelType v)
	{
		((CProLabel)control).LabelType = v;
	}

	internal static void SetLabelLocKey(object control, object v)
	{
		((CProLabel)control).LocKey = (string)v;
	}

	internal static void SetLabelTextAlign(object control, ContentAlignment v)
	{
		((Label)control).TextAlign = v;
	}

	internal static void SetTextRendering(object control, TextRenderingHint v)
	{
		((CProLabel)control).theTextRendering = v;
	}

	internal static void SetUseScrollBar(object control, bool v)
	{
		((CProLabel)control).UseScrollBar = v;
	}

	internal static void SetLabelVisualTheme(object control, StyleTheme v)
	{
		((CProLabel)control).VisualTheme = v;
	}

	internal static void SetAutoScaleDimensions(object control, SizeF v)
	{
		((ContainerControl)control).AutoScaleDimensions = v;
	}

	internal static void SetAutoScaleMode(object control, AutoScaleMode v)
	{
		((ContainerControl)control).AutoScaleMode = v;
	}

	/// <summary>
	/// Returns the control's live ControlCollection, not a copy, so anything later passed to
	/// AddControl appears in the control at once.
	/// </summary>
	internal static object GetControls(object control)
	{
		return ((Control)control).Controls;
	}

	/// <summary>
	/// Adding a control that already has a parent removes it from that parent's collection, because
	/// a control has only one parent.
	/// </summary>
	internal static void AddControl(object controls, object elm)
	{
		((Control.ControlCollection)controls).Add((Control)elm);
	}

	internal static void SetName(object control, object v)
	{
		((Control)control).Name = (string)v;
	}

	internal static void SetSize(object control, Size v)
	{
		((Control)control).Size = v;
	}

	/// <summary>
	/// ResumeLayout(true) runs any pending layout immediately, and false only re-enables layout.
	/// ResumeNestedLayout below does exactly the same thing.
	/// </summary>
	internal static void ResumeLayoutOf(object control, bool v)
	{
		((Control)control).ResumeLayout(v);
	}

	internal static void PerformLayoutOf(object control)
	{
		((Control)control).PerformLayout();
	}

	/// <summary>
	/// Ends an initialization that was started with BeginInit on the same component, which lets it
	/// apply the property values set in between.
	/// </summary>
	internal static void EndInitOf(object component)
	{
		((ISupportInitialize)component).EndInit();
	}

	internal static void ResumeNestedLayout(object control, bool v)
	{
		((Control)control).ResumeLayout(v);
	}

	internal static void PerformNestedLayout(object control)
	{
		((Control)control).PerformLayout();
	}

	/// <summary>
	/// Delegate.Combine returns a new delegate and never changes its inputs, so the caller must
	/// store the result. If one side is null the other is returned: Combine(null, h) gives h.
	/// </summary>
	internal static object CombineDelegates(object del, object handler)
	{
		return Delegate.Combine((Delegate)del, (Delegate)handler);
	}

	internal static object RemoveDelegate(object del, object handler)
	{
		// Removes the last occurrence of handler's invocation list from del. Returns null when
		// nothing is left, for example Remove(h, h).
		return Delegate.Remove((Delegate)del, (Delegate)handler);
	}

	internal static void SetFontEncoding(object parameters, int v)
	{
		((FontParameters)parameters).Encoding = v;
	}

	/// <summary>
	/// Converts a FontStyle into the integer flags kept in FontParameters.FontFlags. ToFontStyle
	/// uses the other ConvertFontFlags overload to go back.
	/// </summary>
	internal static int ToFontFlags(FontStyle x)
	{
		return GALDELIO.Core.OCC.Common.TextModel.ConvertFontFlags(x);
	}

	internal static void SetFontFlags(object parameters, int v)
	{
		((FontParameters)parameters).FontFlags = v;
	}

	internal static void SetFontSize(object parameters, double v)
	{
		((FontParameters)parameters).Size = v;
	}

	internal static object GetParameterFontName(object x)
	{
		return ((FontParameters)x).FontName;
	}

	internal static double GetParameterFontSize(object x)
	{
		return ((FontParameters)x).Size;
	}

	internal static int GetParameterEncoding(object x)
	{
		return ((FontParameters)x).Encoding;
	}

	internal static int GetParameterFontFlags(object x)
	{
		return ((FontParameters)x).FontFlags;
	}

	internal static FontStyle ToFontStyle(int x)
	{
		return GALDELIO.Core.OCC.Common.TextModel.ConvertFontFlags(x);
	}

	internal static float GetSizeInPoints(object x)
	{
		// SizeInPoints converts the font's size from its own GraphicsUnit into points.
		return ((Font)x).SizeInPoints;
	}

	/// <summary>
	/// With no text selected, the font applies at the insertion point to text typed next.
	/// SelectAllText first makes it apply to the whole text.
	/// </summary>
	internal static void SetSelectionFont(object control, object v)
	{
		((RichTextBox)control).SelectionFont = (Font)v;
	}

	internal static void SelectAllText(object control)
	{
		((TextBoxBase)control).SelectAll();
	}

	internal static void SetSelectionAlignment(object control, HorizontalAlignment v)
	{
		((RichTextBox)control).SelectionAlignment = v;
	}

	internal static int GetTextLength(object x)
	{
		return ((TextBoxBase)x).TextLength;
	}

	/// <summary>
	/// A negative start or length throws ArgumentOutOfRangeException. A start past the end is
	/// clamped to the text length.
	/// </summary>
	internal static void SelectRange(object control, int start, int length)
	{
		((TextBoxBase)control).Select(start, length);
	}

	internal static object GetControlFont(object x)
	{
		return ((Control)x).Font;
	}

	internal static object GetComboItems(object x)
	{
		return ((ComboBox)x).Items;
	}

	internal static object GetFontStrings()
	{
		return GALDELIO.Core.OCC.Common.TextModel.GetFontStrings();
	}

	/// <summary>
	/// The range must be an object[] at runtime. A string[] also passes through array covariance.
	/// </summary>
	internal static void AddComboItems(object items, object range)
	{
		((ComboBox.ObjectCollection)items).AddRange((object[])range);
	}

	internal static object GetEncodingStrings()
	{
		return GALDELIO.Core.OCC.Common.TextModel.GetEncodingStrings();
	}

	/// <summary>
	/// Each call adds one more subscription, so adding the same handler twice makes it run twice
	/// per event. The same holds for the Add… helpers below.
	/// </summary>
	internal static void AddTextChanged(object control, object v)
	{
		((Control)control).TextChanged += (EventHandler)v;
	}

	internal static void AddSelectionChanged(object control, object v)
	{
		((RichTextBox)control).SelectionChanged += (EventHandler)v;
	}

	internal static void AddKeyDown(object control, object v)
	{
		((Control)control).KeyDown += (KeyEventHandler)v;
	}

	internal static void AddSelectedIndexChanged(object control, object v)
	{
		((ComboBox)control).SelectedIndexChanged += (EventHandler)v;
	}

	internal static void AddValueChanged(object control, object v)
	{
		((CProNumericUpDown)control).ValueChanged += (EventHandler)v;
	}

	internal static void AddCheckedChanged(object control, object v)
	{
		((CheckBox)control).CheckedChanged += (EventHandler)v;
	}

	internal static object FormatTranslation(object s, object a, object args)
	{
		return TranslationController.format((string)s, a, (object[])args);
	}

	internal static void SetSelectedItem(object control, object v)
	{
		((ComboBox)control).SelectedItem = v;
	}

	internal static void SetNumericValue(object control, double v)
	{
		((CProNumericUpDown)control).Value = v;
	}

	internal static object GetEncodingString(int x)
	{
		return GALDELIO.Core.OCC.Common.TextModel.GetEncodingString(x);
	}

	internal static void SetChecked(object control, bool v)
	{
		((CheckBox)control).Checked = v;
	}

	/// <summary>
	/// Compares strings by ordinal value with a null-safe !=, so null and "" count as different.
	/// </summary>
	internal static bool StringsDiffer(object a, object b)
	{
		return (string)a != (string)b;
	}

	internal static bool IsNullOrEmptyString(object x)
	{
		return string.IsNullOrEmpty((string)x);
	}

	internal static bool IsControlVisible(object x)
	{
		return ((Control)x).Visible;
	}

	internal static object GetMainFrame()
	{
		return UILogicController.MainFrame;
	}

	internal static object Translate(object s, object a)
	{
		return TranslationController.tr((string)s, a);
	}

	internal static object GetExceptionMessage(object x)
	{
		return ((Exception)x).Message;
	}

	/// <summary>
	/// Shows the warning box over owner and returns whichever button the user pressed.
	/// </summary>
	internal static DialogResult ShowWarning(object owner, object text, object caption)
	{
		return CProMessageBox.ShowWarningOn((Control)owner, (string)text, (string)caption);
	}

	internal static object GetOriginalFontName(object x)
	{
		return ((Font)x).OriginalFontName;
	}

	internal static object GetFontName(object x)
	{
		return ((Font)x).Name;
	}

	internal static IntPtr GetHandle(object x)
	{
		// Reading Handle creates the native window if it does not exist yet, so this call can
		// force handle creation.
		return ((Control)x).Handle;
	}

	internal static object GetDeviceFont(object font, IntPtr handle)
	{
		return GALDELIO.Core.OCC.Common.TextModel.GetDeviceFont((Font)font, handle);
	}

	/// <summary>
	/// The list is keyed by int and kept in ascending key order.
	/// </summary>
	internal static void ClearFontDescriptions(object list)
	{
		((SortedList<int, ControlTextEditor.FontDescription>)list).Clear();
	}

	internal static int GetSelectionLength(object x)
	{
		return ((TextBoxBase)x).SelectionLength;
	}

	internal static int GetSelectionStart(object x)
	{
		return ((TextBoxBase)x).SelectionStart;
	}

	internal static int GetFontDescriptionCount(object list)
	{
		return ((SortedList<int, ControlTextEditor.FontDescription>)list).Count;
	}

	internal static int MaxOf(int a, int b)
	{
		return Math.Max(a, b);
	}

	/// <summary>
	/// The index is a position in key order, not a key. With keys 3, 7 and 9, RemoveAt(1) removes
	/// the entry keyed 7. An index outside 0..Count−1 throws.
	/// </summary>
	internal static void RemoveFontDescriptionAt(object list, int index)
	{
		((SortedList<int, ControlTextEditor.FontDescription>)list).RemoveAt(index);
	}

	internal static object GetSelectionFont(object x)
	{
		// RichTextBox returns null when the selection spans more than one font, so callers must
		// allow for a null result.
		return ((RichTextBox)x).SelectionFont;
	}

	internal static void InvokeHandler(object handler, object sender, object e)
	{
		((EventHandler)handler).Invoke(sender, (EventArgs)e);
	}

	internal static Keys GetKeyCode(object e)
	{
		return ((KeyEventArgs)e).KeyCode;
	}

	internal static Keys GetModifiers(object e)
	{
		return ((KeyEventArgs)e).Modifiers;
	}

	/// <summary>
	/// Setting SuppressKeyPress to true also sets Handled, and it stops the KeyPress event for this
	/// key.
	/// </summary>
	internal static void SetSuppressKeyPress(object e, bool v)
	{
		((KeyEventArgs)e).SuppressKeyPress = v;
	}

	internal static bool ClipboardContainsText(TextDataFormat format)
	{
		// Clipboard access needs an STA thread; otherwise it throws ThreadStateException.
		return Clipboard.ContainsText(format);
	}

	internal static object GetClipboardText(TextDataFormat format)
	{
		// Returns an empty string when the clipboard holds no data in the requested format.
		return Clipboard.GetText(format);
	}

	internal static void SetRtf(object control, object v)
	{
		((RichTextBox)control).Rtf = (string)v;
	}

	internal static object SubstringOf(object s, int start, int length)
	{
		// Throws ArgumentOutOfRangeException when start + length is past the end of the string.
		// For "abc", (1, 2) gives "bc" and (2, 2) throws.
		return ((string)s).Substring(start, length);
	}

	internal static byte GetGdiCharSet(object x)
	{
		// The character set is the GDI byte value that was given when the Font was created.
		return ((Font)x).GdiCharSet;
	}

	internal static FontStyle GetFontStyle(object x)
	{
		return ((Font)x).Style;
	}
}

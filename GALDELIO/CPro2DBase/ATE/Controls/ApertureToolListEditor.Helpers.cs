/*
 * Provides internal static wrappers for ApertureToolListEditor. Each wrapper takes its arguments
 * as object, casts them to the concrete WinForms, IO, regex, string or editor type, and performs
 * one member access or call. A wrong runtime type therefore fails with InvalidCastException, and a
 * null target of an instance member fails with NullReferenceException. Every wrapper carries
 * MethodImplOptions.NoInlining, so the JIT keeps each one as a separate call. The wrappers hold no
 * state; some only make sense in order, such as advancing an enumerator before reading its current
 * item, or reading a stream before asking for its detected encoding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using GALDELIO.CPro2DBase.ATE.Core;
using static GALDELIO.CPro2DBase.ATE.Core.TemplateObject;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.ATE.Controls
{
	public partial class ApertureToolListEditor : UserControl, ILocalizable
	{
		/// <summary>
		/// Delegate.Combine returns value when source is null, and builds a new invocation list
		/// otherwise; both delegates must have the same type or it throws ArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CombineDelegates(object source, object value)
		{
			return Delegate.Combine((Delegate)source, (Delegate)value);
		}

		/// <summary>
		/// Returns the constant true whatever the state of the editor; NoInlining keeps it a real
		/// call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		/// <summary>
		/// Returns the constant false whatever the state of the editor; NoInlining keeps it a real
		/// call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}

		/// <summary>
		/// Delegate.Remove drops the last matching occurrence of value from source; if that leaves
		/// an empty list the result is null, and if value is absent source comes back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RemoveDelegate(object source, object value)
		{
			return Delegate.Remove((Delegate)source, (Delegate)value);
		}

		/// <summary>
		/// Takes no arguments and returns nothing; it only forwards to Yah2IrszSANyy on
		/// RuntimeGuard.StartupInitializer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunHelperAction()
		{
			RuntimeGuard.StartupInitializer.Yah2IrszSANyy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color MintCreamColor()
		{
			return Color.MintCream;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color WhiteColor()
		{
			return Color.White;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color LightGrayColor()
		{
			return Color.LightGray;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color MistyRoseColor()
		{
			return Color.MistyRose;
		}

		/// <summary>
		/// Encoding.Default depends on the runtime: the system ANSI code page on .NET Framework,
		/// UTF-8 on .NET Core and later.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDefaultEncoding()
		{
			return Encoding.Default;
		}

		/// <summary>
		/// Adding the same handler twice makes it run twice per CheckedChanged; each removal
		/// through RemoveCheckedChangedHandler takes away one subscription.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddCheckedChangedHandler(object button, object handler)
		{
			((ToolStripButton)button).CheckedChanged += (EventHandler)handler;
		}

		/// <summary>
		/// Returns the control's Control.ControlCollection, which derives from
		/// ArrangedElementCollection and so can be passed to GetArrangedEnumerator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		/// <summary>
		/// The returned enumerator starts before the first element, so AdvanceEnumerator must
		/// return true before GetCurrentItem yields a valid item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetArrangedEnumerator(object collection)
		{
			return ((ArrangedElementCollection)collection).GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentItem(object enumerator)
		{
			return ((IEnumerator)enumerator).Current;
		}

		/// <summary>
		/// The item must implement ILocalizable or the cast throws; the returned bool is whatever
		/// LocalizeObject reports.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LocalizeItem(object localizable, object localizationObject)
		{
			return ((ILocalizable)localizable).LocalizeObject(localizationObject);
		}

		/// <summary>
		/// Returns false once the collection is exhausted; after that GetCurrentItem must not be
		/// read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AdvanceEnumerator(object enumerator)
		{
			return ((IEnumerator)enumerator).MoveNext();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// True for null and for ""; a string of spaces such as "  " returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsEmptyString(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControlText(object control)
		{
			return ((Control)control).Text;
		}

		/// <summary>
		/// Clears the MarkedEntry collection in place, so GetMarkedEntryCount returns 0 afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearMarkedEntries(object collection)
		{
			((ICollection<MarkedEntry>)collection).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetItemEnabled(object item, bool isEnabled)
		{
			((ToolStripItem)item).Enabled = isEnabled;
		}

		/// <summary>
		/// Empties a non-generic Stack; a later PopFromStack on it would throw until something is
		/// pushed again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearStack(object stack)
		{
			((Stack)stack).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RemoveCheckedChangedHandler(object button, object handler)
		{
			((ToolStripButton)button).CheckedChanged -= (EventHandler)handler;
		}

		/// <summary>
		/// Setting Checked raises CheckedChanged when the value changes, so any handler attached
		/// through AddCheckedChangedHandler runs during this call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonChecked(object button, bool isChecked)
		{
			((ToolStripButton)button).Checked = isChecked;
		}

		/// <summary>
		/// Forwards to ATERichTextBox.ChangeLineBackground with the line index and colour
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLineBackground(object textBox, int theLineIndex, Color theBackgroundColor)
		{
			((ATERichTextBox)textBox).ChangeLineBackground(theLineIndex, theBackgroundColor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearIntCollection(object collection)
		{
			((ICollection<int>)collection).Clear();
		}

		/// <summary>
		/// Forwards the text and an untyped context to TranslationController.tr and returns its
		/// string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string TranslateText(object text, object context)
		{
			return TranslationController.tr((string)text, context);
		}

		/// <summary>
		/// Casts text and caption to string and forwards them with the button and icon choices to
		/// CProMessageBox.ShowDialog.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessageDialog(object text, object caption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
		{
			return CProMessageBox.ShowDialog((string)text, (string)caption, messageBoxButtons, messageBoxIcon);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetWaitCursor()
		{
			return Cursors.WaitCursor;
		}

		/// <summary>
		/// Setting Cursor on a control affects only that control and its children that do not set
		/// their own cursor; callers switch between the cursors from GetWaitCursor and
		/// GetArrowCursor with it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlCursor(object control, object cursor)
		{
			((Control)control).Cursor = (Cursor)cursor;
		}

		/// <summary>
		/// Sets the three FileDialogEx options used before ShowFileDialog; the dialog object is
		/// only cast, not created here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetIsOpenFileDialog(object dialog, bool isOpenFileDialog)
		{
			((FileDialogEx)dialog).IsOpenFileDialog = isOpenFileDialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFileFilter(object dialog, object filter)
		{
			((FileDialogEx)dialog).Filter = (string)filter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRestoreDirectory(object dialog, bool restoreDirectory)
		{
			((FileDialogEx)dialog).RestoreDirectory = restoreDirectory;
		}

		/// <summary>
		/// Passes through FileDialogEx.ShowDialog's bool result; GetFileName is read after it
		/// returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ShowFileDialog(object dialog)
		{
			return ((FileDialogEx)dialog).ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFileName(object dialog)
		{
			return ((FileDialogEx)dialog).FileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowExceptionDialog(object exception)
		{
			return CProMessageBox.ShowException((Exception)exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetArrowCursor()
		{
			return Cursors.Arrow;
		}

		/// <summary>
		/// Invokes the delegate directly, so a null handler throws NullReferenceException and args
		/// must be an EventArgs or the cast fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RaiseEvent(object handler, object sender, object args)
		{
			((EventHandler)handler).Invoke(sender, (EventArgs)args);
		}

		/// <summary>
		/// ReadToEnd reads from the current position to the end, so a second call on the same
		/// reader returns "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadAllText(object reader)
		{
			return ((TextReader)reader).ReadToEnd();
		}

		/// <summary>
		/// StreamReader detects a byte order mark only on its first read, so CurrentEncoding
		/// reflects the detected encoding only after ReadAllText or another read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentEncoding(object reader)
		{
			return ((StreamReader)reader).CurrentEncoding;
		}

		/// <summary>
		/// Close releases the underlying stream; the reader cannot be read afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseReader(object reader)
		{
			((TextReader)reader).Close();
		}

		/// <summary>
		/// IsMatch tests for a match anywhere in input unless the pattern itself is anchored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MatchesPattern(object regex, object input)
		{
			return ((Regex)regex).IsMatch((string)input);
		}

		/// <summary>
		/// Regex.Replace substitutes every match, and the replacement may use group references such
		/// as $1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReplacePattern(object regex, object input, object replacement)
		{
			return ((Regex)regex).Replace((string)input, (string)replacement);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		/// <summary>
		/// SelectionStart is the caret position when no text is selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSelectionStart(object textBox)
		{
			return ((TextBoxBase)textBox).SelectionStart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetLineIndexFromChar(object textBox, int index)
		{
			return ((TextBoxBase)textBox).GetLineFromCharIndex(index);
		}

		/// <summary>
		/// Location is in client coordinates of the control that raised the mouse event, the same
		/// space GetCharIndexAtPoint expects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point GetMouseLocation(object args)
		{
			return ((MouseEventArgs)args).Location;
		}

		/// <summary>
		/// Returns the index of the character nearest to the point, even when the point lies past
		/// the end of a line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCharIndexAtPoint(object textBox, Point point)
		{
			return ((TextBoxBase)textBox).GetCharIndexFromPosition(point);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetIBeamCursor()
		{
			return Cursors.IBeam;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetFirstCharIndexOfLine(object textBox, int lineIndex)
		{
			return ((TextBoxBase)textBox).GetFirstCharIndexFromLine(lineIndex);
		}

		/// <summary>
		/// Returns the client-coordinate position of the character's top-left corner.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point GetPointFromCharIndex(object textBox, int charIndex)
		{
			return ((TextBoxBase)textBox).GetPositionFromCharIndex(charIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point GetControlLocation(object control)
		{
			return ((Control)control).Location;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlLocation(object control, Point point)
		{
			((Control)control).Location = point;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowControl(object control)
		{
			((Control)control).Show();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlVisible(object control, bool isVisible)
		{
			((Control)control).Visible = isVisible;
		}

		/// <summary>
		/// Each of these image getters returns one bitmap from the Pictures resources for use with
		/// SetItemImage.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetDiameterImage()
		{
			return Pictures.diameter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetItemImage(object item, object image)
		{
			((ToolStripItem)item).Image = (Image)image;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetBArgumentImage()
		{
			return Pictures.B_Argument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetCArgumentImage()
		{
			return Pictures.C_Argument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetDArgumentImage()
		{
			return Pictures.D_Argument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetXArgumentImage()
		{
			return Pictures.X_Argument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetYArgumentImage()
		{
			return Pictures.Y_Argument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetRadiusImage()
		{
			return Pictures.radius;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetAArgumentImage()
		{
			return Pictures.A_Argument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsButtonChecked(object button)
		{
			return ((ToolStripButton)button).Checked;
		}

		/// <summary>
		/// Paired with AddSelectionChangedHandler; the handler is removed by delegate equality, so
		/// the same delegate instance or an equal method target must be passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RemoveSelectionChangedHandler(object textBox, object handler)
		{
			((RichTextBox)textBox).SelectionChanged -= (EventHandler)handler;
		}

		/// <summary>
		/// The button must be a ToolTypedToolStripButton or the cast throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ApertureType GetToolType(object button)
		{
			return ((ToolTypedToolStripButton)button).ToolType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PushToStack(object stack, object item)
		{
			((Stack)stack).Push(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSelectionChangedHandler(object textBox, object handler)
		{
			((RichTextBox)textBox).SelectionChanged += (EventHandler)handler;
		}

		/// <summary>
		/// The button must be an ArgumentTypedToolStripButton; GetArgumentColor reads the Color
		/// from the same kind of button.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ArgumentTypedToolStripButton.ArgumentType GetArgumentType(object button)
		{
			return ((ArgumentTypedToolStripButton)button).Type;
		}

		/// <summary>
		/// SelectedText is "" when nothing is selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedText(object textBox)
		{
			return ((TextBoxBase)textBox).SelectedText;
		}

		/// <summary>
		/// Throws NullReferenceException for a null string, unlike IsEmptyString.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetStringLength(object text)
		{
			return ((string)text).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetArgumentColor(object button)
		{
			return ((ArgumentTypedToolStripButton)button).Color;
		}

		/// <summary>
		/// Forwards to ATERichTextBox.ChangeSelectionBackground, colouring whatever range is
		/// currently selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectionBackground(object textBox, Color theColor)
		{
			((ATERichTextBox)textBox).ChangeSelectionBackground(theColor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetEntryLength(object entry)
		{
			return ((MarkedEntry)entry).Length;
		}

		/// <summary>
		/// Forwards start, length and colour unchanged to ATERichTextBox.ChangeBackground.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackgroundRange(object textBox, int theStartIndex, int theLenght, Color theColor)
		{
			((ATERichTextBox)textBox).ChangeBackground(theStartIndex, theLenght, theColor);
		}

		/// <summary>
		/// TextBoxBase.Lines builds a new array from the current text on every read, so reading it
		/// inside a loop splits the text each time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLines(object textBox)
		{
			return ((TextBoxBase)textBox).Lines;
		}

		/// <summary>
		/// Forwards to ATERichTextBox.FindLineIndex with the text cast to string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int FindLineIndexByText(object textBox, object text)
		{
			return ((ATERichTextBox)textBox).FindLineIndex((string)text);
		}

		/// <summary>
		/// The + operator treats null strings as empty, so (null, "a", "b") gives "ab".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object first, object second, object third)
		{
			return (string)first + (string)second + (string)third;
		}

		/// <summary>
		/// Returns a new string without count characters from startIndex; "abcdef" with 1 and 2
		/// gives "adef", and a range past the end throws ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RemoveSubstring(object text, int startIndex, int count)
		{
			return ((string)text).Remove(startIndex, count);
		}

		/// <summary>
		/// string.Concat calls ToString on each argument and treats null as empty, so ("T", 12,
		/// ";") gives "T12;".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatObjects(object first, object second, object third)
		{
			return string.Concat(first, second, third);
		}

		/// <summary>
		/// Sets the Format text on a TemplateApertureFormat; SetDrawType and SetFlashType set the
		/// two ApertureType fields of the same kind of object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTemplateFormat(object format, object text)
		{
			((TemplateApertureFormat)format).Format = (string)text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetMarkedEntryCount(object collection)
		{
			return ((ICollection<MarkedEntry>)collection).Count;
		}

		/// <summary>
		/// "abcdef" with start 2 and length 3 gives "cde"; a range beyond the string throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSubstring(object text, int startIndex, int length)
		{
			return ((string)text).Substring(startIndex, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDrawType(object format, ApertureType theToolType)
		{
			((TemplateApertureFormat)format).DrawType = theToolType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFlashType(object format, ApertureType theToolType)
		{
			((TemplateApertureFormat)format).FlashType = theToolType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetStackCount(object stack)
		{
			return ((Stack)stack).Count;
		}

		/// <summary>
		/// Pop on an empty Stack throws InvalidOperationException, so GetStackCount should be
		/// checked first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PopFromStack(object stack)
		{
			return ((Stack)stack).Pop();
		}

		/// <summary>
		/// Selecting moves the caret and raises SelectionChanged, so a handler attached with
		/// AddSelectionChangedHandler runs during this call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SelectRange(object textBox, int start, int length)
		{
			((TextBoxBase)textBox).Select(start, length);
		}

		/// <summary>
		/// PerformClick raises Click only when the item is enabled and available, so an item
		/// disabled by SetItemEnabled does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClickItem(object item)
		{
			((ToolStripItem)item).PerformClick();
		}

		/// <summary>
		/// Ordinal, case-sensitive search; a null value throws ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ContainsText(object text, object value)
		{
			return ((string)text).Contains((string)value);
		}

		/// <summary>
		/// Throws IndexOutOfRangeException for an index outside 0 to length minus one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char GetCharAt(object text, int index)
		{
			return ((string)text)[index];
		}

		/// <summary>
		/// char.IsDigit accepts any Unicode decimal digit, not only '0' to '9'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDigitChar(char character)
		{
			return char.IsDigit(character);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetTextLength(object textBox)
		{
			return ((TextBoxBase)textBox).TextLength;
		}

		/// <summary>
		/// Returns the invariant culture so numbers format with '.' as the decimal separator
		/// regardless of user settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvariantCulture()
		{
			return CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Calls the protected Dispose(bool) of ApertureToolListEditor, reachable because this
		/// helper is a member of that class; disposing set to true also releases managed resources.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeControl(object control, bool disposing)
		{
			((ApertureToolListEditor)control).Dispose(disposing);
		}

		/// <summary>
		/// SuspendControlLayout and PauseLayout make the same SuspendLayout call; suspends nest, so
		/// each needs a matching ResumeLayout on that control before layout runs again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		/// <summary>
		/// BeginInit must be matched by EndInit on the same component before its settings take full
		/// effect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginInitialize(object component)
		{
			((ISupportInitialize)component).BeginInit();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PauseLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		/// <summary>
		/// Adding a control that already has another parent moves it into this collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object collection, object control)
		{
			((Control.ControlCollection)collection).Add((Control)control);
		}

		/// <summary>
		/// Despite the parameter name, any DockStyle value is applied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDock(object control, DockStyle top)
		{
			((Control)control).Dock = top;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMargin(object control, Padding padding)
		{
			((Control)control).Margin = padding;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlSize(object control, Size size)
		{
			((Control)control).Size = size;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoSize(object control, bool autoSize)
		{
			((Control)control).AutoSize = autoSize;
		}

		/// <summary>
		/// Sets the column count; column widths come from the styles added through AddColumnStyle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnCount(object panel, int columnCount)
		{
			((TableLayoutPanel)panel).ColumnCount = columnCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetColumnStyles(object panel)
		{
			return ((TableLayoutPanel)panel).ColumnStyles;
		}

		/// <summary>
		/// Returns the zero-based index at which the new column style was added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddColumnStyle(object collection, object style)
		{
			return ((TableLayoutColumnStyleCollection)collection).Add((ColumnStyle)style);
		}
	}
}

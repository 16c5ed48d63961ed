/*
 * Static, loosely typed accessors that FormAlignment code uses to read and write WinForms
 * controls, custom CPro controls and AlignmentParameters values. Each method takes its targets as
 * object, casts each to one concrete type and performs a single property access or call. A target
 * of the wrong type fails with InvalidCastException at the cast, and a null target fails when its
 * member is used. The methods keep no state and need no call order, except where one accessor
 * returns a collection or enumerator that another accessor then consumes. Every method is marked
 * NoInlining, so the JIT keeps each one as its own call frame.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Data;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

using GALDELIO.CPro2DBase.ATE;

#endregion

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// A Form to configure the FormAlignment operation
	/// </summary>
	public partial class FormAlignment : OperationView
	{
		/// <summary>
		/// Subscribes the handler to the control's Click event with +=, so calling this twice with
		/// the same handler makes it run twice per click.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddClickHandler(object a, object e)
		{
			((Control)a).Click += (EventHandler)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetInvokeRequired(object a)
		{
			// True when the caller runs on a thread other than the one that created the control's
			// handle, which is the case where InvokeDelegate or InvokeIfRequired must be used
			// before touching the control.
			return ((Control)a).InvokeRequired;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeDelegate(object a, object e)
		{
			// Control.Invoke runs the delegate synchronously on the control's UI thread and blocks
			// the caller until it finishes, then returns the delegate's return value, or null for
			// a void delegate.
			return ((Control)a).Invoke((Delegate)e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetVisible(object a, bool e)
		{
			((Control)a).Visible = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetEnabled(object a, bool e)
		{
			((Control)a).Enabled = e;
		}
		/// <summary>
		/// Casts the first argument to string and passes the second through unchanged to
		/// TranslationController.tr, returning its result boxed as object so callers must cast it
		/// back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Translate(object a, object e)
		{
			return TranslationController.tr((string)a, e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetText(object a, object e)
		{
			((Control)a).Text = (string)e;
		}
		/// <summary>
		/// Returns the live Items collection, not a copy, so later changes made through
		/// ClearComboBoxItems or AddComboBoxItemRange show up in the combo box at once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboBoxItems(object a)
		{
			return ((ComboBox)a).Items;
		}
		/// <summary>
		/// Expects the collection returned by GetComboBoxItems rather than the ComboBox itself;
		/// passing the ComboBox throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearComboBoxItems(object a)
		{
			((ComboBox.ObjectCollection)a).Clear();
		}
		/// <summary>
		/// Returns the live Items collection of the ListBox; ClearListBoxItems must be given this
		/// collection, not the ListBox.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetListBoxItems(object a)
		{
			return ((ListBox)a).Items;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearListBoxItems(object a)
		{
			((ListBox.ObjectCollection)a).Clear();
		}
		/// <summary>
		/// The second argument must really be an array whose elements are references; a string[]
		/// passes the cast through array covariance, but a List or an int[] throws
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddComboBoxItemRange(object a, object e)
		{
			((ComboBox.ObjectCollection)a).AddRange((object[])e);
		}
		/// <summary>
		/// Setting an item that is not in the Items collection leaves no matching selection, so
		/// items should be added with AddComboBoxItemRange before this call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboBoxSelectedItem(object a, object e)
		{
			((ComboBox)a).SelectedItem = e;
		}
		/// <summary>
		/// Starts a non-generic enumeration over a combo box collection, for example
		/// GetComboBoxItems(box) passed here; the result is driven by EnumeratorMoveNext and
		/// GetEnumeratorCurrent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboBoxItemsEnumerator(object a)
		{
			return ((ComboBox.ObjectCollection)a).GetEnumerator();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorCurrent(object a)
		{
			// Valid only after EnumeratorMoveNext has returned true; reading it before the first
			// MoveNext or after MoveNext has returned false is not a defined position.
			return ((System.Collections.IEnumerator)a).Current;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool EnumeratorMoveNext(object a)
		{
			// Advances one element and returns false once the end is passed; for a collection with
			// three items the loop sees true, true, true, then false.
			return ((System.Collections.IEnumerator)a).MoveNext();
		}
		/// <summary>
		/// Casts to IDisposable before calling Dispose, so an object that does not implement the
		/// interface throws InvalidCastException here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object a)
		{
			((IDisposable)a).Dispose();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvokeIfRequired(object a, object e)
		{
			// Forwards the control and the action unchanged to ThreadSafeAccess.InvokeIfRequired;
			// the second argument must be an Action, so a delegate that returns a value fails the
			// cast.
			ThreadSafeAccess.InvokeIfRequired((Control)a, (Action)e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboBoxSelectedItem(object a)
		{
			return ((ComboBox)a).SelectedItem;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char GetKeyChar(object a)
		{
			// Unboxes nothing: the argument must be the KeyPressEventArgs object itself, and the
			// character is returned as typed, for example '\r' for Enter.
			return ((KeyPressEventArgs)a).KeyChar;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallOnKeyPress(object a, object e)
		{
			((FormAlignment)a).OnKeyPress((KeyPressEventArgs)e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoSize(object a, bool e)
		{
			((Control)a).AutoSize = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetNumericValue(object a)
		{
			// The value of the custom numeric control is read as a double and passed straight
			// through, with no rounding or unit conversion.
			return ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)a).Value;
		}
		/// <summary>
		/// Writes the millimetre search length straight into the parameters object; this code
		/// checks no range, so any limit must be enforced by the control or by AlignmentParameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSearchAreaLength(object a, double value)
		{
			((AlignmentParameters)a).SearchAreaLength_mm = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMinFiducialQuality(object a, double value)
		{
			((AlignmentParameters)a).MinFiducialQuality_percent = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMaxCenteringTries(object a, int value)
		{
			((AlignmentParameters)a).MaxCenteringTries = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDistanceForDirectAcceptance(object a, double value)
		{
			((AlignmentParameters)a).DistanceForDirectAcceptance_mm = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShowFiducialTime(object a, double value)
		{
			((AlignmentParameters)a).ShowFiducialTime_s = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetRadioButtonChecked(object a)
		{
			// Reads one radio button's state; with radio buttons that share a container, at most
			// one of them reports true at a time.
			return ((RadioButton)a).Checked;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDiameterTolerance(object a, double value)
		{
			((AlignmentParameters)a).DiameterTolerance_mm = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMinFiducialScore(object a, int value)
		{
			((AlignmentParameters)a).MinFiducialScore = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetSearchAreaLength(object a)
		{
			return ((AlignmentParameters)a).SearchAreaLength_mm;
		}
		/// <summary>
		/// Goes through the static CProNumericUpDown.SetValue instead of assigning Value, passing
		/// the control and the new value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericValue(object a, double e)
		{
			GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown.SetValue((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)a, e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetMinFiducialQuality(object a)
		{
			return ((AlignmentParameters)a).MinFiducialQuality_percent;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetMaxCenteringTries(object a)
		{
			return ((AlignmentParameters)a).MaxCenteringTries;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetDistanceForDirectAcceptance(object a)
		{
			return ((AlignmentParameters)a).DistanceForDirectAcceptance_mm;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetShowFiducialTime(object a)
		{
			return ((AlignmentParameters)a).ShowFiducialTime_s;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetDiameterTolerance(object a)
		{
			return ((AlignmentParameters)a).DiameterTolerance_mm;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetMinFiducialScore(object a)
		{
			return ((AlignmentParameters)a).MinFiducialScore;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckedState(object a, object e, bool o)
		{
			// Forwards the container control, the radio button and the desired state to
			// ThreadSafeAccess.SetCheckedState without checking them here.
			ThreadSafeAccess.SetCheckedState((Control)a, (RadioButton)e, o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallDispose(object a, bool e)
		{
			((FormAlignment)a).Dispose(e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle a)
		{
			// Converts a runtime type handle, as produced by typeof, back into its Type object.
			return Type.GetTypeFromHandle(a);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object a)
		{
			((Control)a).SuspendLayout();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginInit(object a)
		{
			((System.ComponentModel.ISupportInitialize)a).BeginInit();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendPanelLayout(object a)
		{
			((Control)a).SuspendLayout();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object a)
		{
			// Returns the live child collection; AddControl expects this collection as its first
			// argument, not the parent control.
			return ((Control)a).Controls;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object a, object e)
		{
			((Control.ControlCollection)a).Add((Control)e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSize(object a, Size e)
		{
			((Control)a).Size = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLocation(object a, Point e)
		{
			((Control)a).Location = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAnchor(object a, AnchorStyles e)
		{
			((Control)a).Anchor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetTransparentColor()
		{
			// Color.Transparent has alpha 0, so as a BackColor it lets the parent's background
			// show through on controls that support transparency.
			return Color.Transparent;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackColor(object a, Color e)
		{
			((Control)a).BackColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFont(object a, object e)
		{
			((Control)a).Font = (Font)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetBlackColor()
		{
			return Color.Black;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetForeColor(object a, Color e)
		{
			((Control)a).ForeColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelIsLocalizable(object a, bool e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)a).IsLocalizable = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelType(object a, GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)a).LabelType = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelLocKey(object a, object e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)a).LocKey = (string)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetName(object a, object e)
		{
			((Control)a).Name = (string)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object a, int e)
		{
			((Control)a).TabIndex = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelTextRendering(object a, System.Drawing.Text.TextRenderingHint e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)a).theTextRendering = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelUseScrollBar(object a, bool e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)a).UseScrollBar = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelVisualTheme(object a, GALDELIO.Core.UI.Common.CoreResources.StyleTheme e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)a).VisualTheme = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDock(object a, DockStyle e)
		{
			((Control)a).Dock = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFlowDirection(object a, FlowDirection e)
		{
			((FlowLayoutPanel)a).FlowDirection = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonAutoSizeMode(object a, AutoSizeMode e)
		{
			((Button)a).AutoSizeMode = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color ColorFromRgb(int a, int e, int o)
		{
			// Builds an opaque color, alpha 255, from red, green and blue, for example (255, 0, 0)
			// gives pure red; any component outside 0 to 255 throws ArgumentException.
			return Color.FromArgb(a, e, o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonDisableForeColor(object a, Color e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).DisableForeColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetWhiteColor()
		{
			return Color.White;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonFillColor(object a, Color e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).FillColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonGradientBottom(object a, Color e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).GradientBottom = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonGradientTop(object a, Color e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).GradientTop = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonIsLocalizable(object a, bool e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).IsLocalizable = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonLocKey(object a, object e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).LocKey = (string)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMargin(object a, Padding e)
		{
			((Control)a).Margin = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPadding(object a, Padding e)
		{
			((Control)a).Padding = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonPrimary(object a, bool e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).PrimaryButton = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonSizePolicy(object a, GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).SizePolicy = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonTextRendering(object a, System.Drawing.Text.TextRenderingHint e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).theTextRendering = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetUseVisualStyleBackColor(object a, bool e)
		{
			((ButtonBase)a).UseVisualStyleBackColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonVisualTheme(object a, GALDELIO.Core.UI.Common.CoreResources.StyleTheme e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)a).VisualTheme = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPanelAutoSizeMode(object a, AutoSizeMode e)
		{
			((Panel)a).AutoSizeMode = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnCount(object a, int e)
		{
			((TableLayoutPanel)a).ColumnCount = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetColumnStyles(object a)
		{
			return ((TableLayoutPanel)a).ColumnStyles;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddColumnStyle(object a, object e)
		{
			// The argument must be the collection returned by GetColumnStyles; the return value is
			// the zero-based index of the new style, 0 for the first column.
			return ((TableLayoutColumnStyleCollection)a).Add((ColumnStyle)e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTableControls(object a)
		{
			return ((TableLayoutPanel)a).Controls;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddTableControl(object a, object e, int o, int x)
		{
			((TableLayoutControlCollection)a).Add((Control)e, o, x);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRowCount(object a, int e)
		{
			((TableLayoutPanel)a).RowCount = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowStyles(object a)
		{
			return ((TableLayoutPanel)a).RowStyles;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddRowStyle(object a, object e)
		{
			// Expects the collection from GetRowStyles and returns the zero-based index of the
			// added row style.
			return ((TableLayoutRowStyleCollection)a).Add((RowStyle)e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonChecked(object a, bool e)
		{
			((RadioButton)a).Checked = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonDisableForeColor(object a, Color e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).DisableForeColor = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonGradientBottom(object a, Color e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).GradientBottom = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonGradientTop(object a, Color e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).GradientTop = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonIsLocalizable(object a, bool e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).IsLocalizable = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonLocKey(object a, object e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).LocKey = (string)e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonTabStop(object a, bool e)
		{
			((RadioButton)a).TabStop = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonTextRendering(object a, System.Drawing.Text.TextRenderingHint e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).TextRendering = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioButtonVisualTheme(object a, GALDELIO.Core.UI.Common.CoreResources.StyleTheme e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)a).VisualTheme = e;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericIncrement(object a, double e)
		{
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)a).Increment = e;
		}
	}
}

/*
 * Gathers small static helpers. Each one casts an untyped object argument to a WinForms or
 * CoreResources control, grid, column or cell-style type. It then does one thing: assigns one
 * property, adds one event handler, calls one layout or initialization method, or returns a fixed
 * or system color. No helper keeps state or checks its arguments, so the cast alone decides which
 * types are accepted. A wrong type throws InvalidCastException and a null target throws
 * NullReferenceException. Every helper is marked NoInlining, so the JIT keeps it as a separate
 * call that shows as its own frame in stack traces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI;

namespace GALDELIO.CPro2DBase.UI
{
  public partial class ControlImportAssignmentPanel : GALDELIO.Core.UI.Common.CoreResources.Controls.CProUserControlPanel
  {
    /// <summary>
    /// Casts to the base Control, so any control is accepted. ForeColor is an ambient property, so
    /// child controls without a value of their own pick up the new color from this one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetForeColor(object control, System.Drawing.Color value)
    {
      ((System.Windows.Forms.Control)control).ForeColor = value;
    }
    /// <summary>
    /// Unlike SetGroupBoxTabStop, this cast demands the CoreResources group box type, so a plain
    /// WinForms GroupBox throws InvalidCastException here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGroupBoxFrameColor(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)control).FrameColor = value;
    }
    /// <summary>
    /// Casts only to the WinForms GroupBox base, so any group box passes, not just the
    /// CoreResources type that the other group box setters require.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGroupBoxTabStop(object control, bool value)
    {
      ((System.Windows.Forms.GroupBox)control).TabStop = value;
    }
    /// <summary>
    /// The key arrives as object and is cast to string. Null passes through as a null key, while
    /// any non-string object throws InvalidCastException before the property is touched. Every
    /// LocKey and Name setter below follows the same rule.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGroupBoxLocKey(object control, object value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)control).LocKey = (string)value;
    }
    /// <summary>
    /// StyleTheme is passed by its declared type, so the value cannot fail a cast; only the cast of
    /// the control can. The same holds for the other VisualTheme setters.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGroupBoxVisualTheme(object control, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)control).VisualTheme = value;
    }
    /// <summary>
    /// Anchored edges keep their distance to the matching parent edges. For example, Top | Left |
    /// Right widens the control by 100 pixels when the parent grows 100 pixels wider.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetAnchor(object control, System.Windows.Forms.AnchorStyles value)
    {
      ((System.Windows.Forms.Control)control).Anchor = value;
    }
    /// <summary>
    /// Needs a CProButton. Every Button-prefixed setter here uses the same cast, so a plain
    /// WinForms Button fails with all of them.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonDisableForeColor(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).DisableForeColor = value;
    }
    /// <summary>
    /// Returns the fixed named color White, which does not change with the system color settings,
    /// unlike the SystemColors values returned by the other color getters.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Drawing.Color GetWhiteColor()
    {
      return System.Drawing.Color.White;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonFillColor(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).FillColor = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonGradientBottom(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).GradientBottom = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonGradientTop(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).GradientTop = value;
    }
    /// <summary>
    /// Padding is the space inside the control between its edge and its content. Margin, set by
    /// SetMargin, is the space that layout containers keep outside it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetPadding(object control, System.Windows.Forms.Padding value)
    {
      ((System.Windows.Forms.Control)control).Padding = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonPrimaryButton(object control, bool value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).PrimaryButton = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonSizePolicy(object control, GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).SizePolicy = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonLocKey(object control, object value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).LocKey = (string)value;
    }
    /// <summary>
    /// Assigns theTextRendering as a TextRenderingHint such as AntiAlias or ClearTypeGridFit.
    /// SetLabelTextRendering does the same for CProLabel.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonTextRendering(object control, System.Drawing.Text.TextRenderingHint value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).theTextRendering = value;
    }
    /// <summary>
    /// Casts to ButtonBase, so Button, CheckBox and RadioButton are all accepted. With true, the
    /// control paints its background with the current visual style instead of BackColor when visual
    /// styles are active.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetUseVisualStyleBackColor(object control, bool value)
    {
      ((System.Windows.Forms.ButtonBase)control).UseVisualStyleBackColor = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonVisualTheme(object control, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).VisualTheme = value;
    }
    /// <summary>
    /// Each call adds one more subscription, so registering the same handler twice makes it run
    /// twice per click. The handler must be an EventHandler; a delegate of any other type throws
    /// InvalidCastException. The other Add…Handler helpers follow the same rules.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void AddClickHandler(object control, object handler)
    {
      ((System.Windows.Forms.Control)control).Click += (System.EventHandler)handler;
    }
    /// <summary>
    /// With true, the grid shows an extra empty row at the bottom for new entries, and that row
    /// counts in Rows. With false, the row is removed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridAllowUserToAddRows(object grid, bool value)
    {
      ((System.Windows.Forms.DataGridView)grid).AllowUserToAddRows = value;
    }
    /// <summary>
    /// With false, the Delete key no longer removes selected rows, though code can still remove
    /// them.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridAllowUserToDeleteRows(object grid, bool value)
    {
      ((System.Windows.Forms.DataGridView)grid).AllowUserToDeleteRows = value;
    }
    /// <summary>
    /// This is the grid-wide default. A column whose own AutoSizeMode is NotSet inherits it, and
    /// any other column value overrides it. For example, Fill shares the spare width among the fill
    /// columns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridAutoSizeColumnsMode(object grid, System.Windows.Forms.DataGridViewAutoSizeColumnsMode value)
    {
      ((System.Windows.Forms.DataGridView)grid).AutoSizeColumnsMode = value;
    }
    /// <summary>
    /// SystemColors.Window is a system color, so the color it resolves to follows the user's
    /// Windows color settings rather than a fixed ARGB value. The same applies to the
    /// GradientActiveCaption and Desktop getters.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Drawing.Color GetWindowColor()
    {
      return System.Drawing.SystemColors.Window;
    }
    /// <summary>
    /// BackgroundColor paints only the part of the grid not covered by cells. Cell colors come from
    /// the cell styles instead.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridBackgroundColor(object grid, System.Drawing.Color value)
    {
      ((System.Windows.Forms.DataGridView)grid).BackgroundColor = value;
    }
    /// <summary>
    /// Alignment, such as MiddleCenter, places content inside each cell that uses this style.
    /// NotSet leaves the choice to the style it inherits from.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCellStyleAlignment(object style, System.Windows.Forms.DataGridViewContentAlignment value)
    {
      ((System.Windows.Forms.DataGridViewCellStyle)style).Alignment = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCellStyleBackColor(object style, System.Drawing.Color value)
    {
      ((System.Windows.Forms.DataGridViewCellStyle)style).BackColor = value;
    }
    /// <summary>
    /// The value is cast to Font, and the cast lets null through. A style without a font of its own
    /// makes its cells use the inherited font.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCellStyleFont(object style, object value)
    {
      ((System.Windows.Forms.DataGridViewCellStyle)style).Font = (System.Drawing.Font)value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Drawing.Color GetGradientActiveCaptionColor()
    {
      return System.Drawing.SystemColors.GradientActiveCaption;
    }
    /// <summary>
    /// SelectionBackColor, and SelectionForeColor below, apply only while a cell using this style
    /// is selected.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCellStyleSelectionBackColor(object style, System.Drawing.Color value)
    {
      ((System.Windows.Forms.DataGridViewCellStyle)style).SelectionBackColor = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Drawing.Color GetDesktopColor()
    {
      return System.Drawing.SystemColors.Desktop;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCellStyleSelectionForeColor(object style, System.Drawing.Color value)
    {
      ((System.Windows.Forms.DataGridViewCellStyle)style).SelectionForeColor = value;
    }
    /// <summary>
    /// True lets text wrap onto extra lines in cells using this style. NotSet takes the wrap mode
    /// from the inherited style.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCellStyleWrapMode(object style, System.Windows.Forms.DataGridViewTriState value)
    {
      ((System.Windows.Forms.DataGridViewCellStyle)style).WrapMode = value;
    }
    /// <summary>
    /// Attaches a cell-style object, such as one shaped by the SetCellStyle helpers, to the column
    /// headers. The object must be a DataGridViewCellStyle or the cast throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridColumnHeadersDefaultCellStyle(object grid, object style)
    {
      ((System.Windows.Forms.DataGridView)grid).ColumnHeadersDefaultCellStyle = (System.Windows.Forms.DataGridViewCellStyle)style;
    }
    /// <summary>
    /// AutoSize makes the header height follow its content, such as wrapped header text.
    /// DisableResizing fixes the height and stops users from dragging it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridColumnHeadersHeightSizeMode(object grid, System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode value)
    {
      ((System.Windows.Forms.DataGridView)grid).ColumnHeadersHeightSizeMode = value;
    }
    /// <summary>
    /// The range must be a DataGridViewColumn array, and a null array makes AddRange throw
    /// ArgumentNullException. Columns are added in array order, which becomes their display order
    /// unless DisplayIndex is changed later.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void AddColumnRange(object columns, object range)
    {
      ((System.Windows.Forms.DataGridViewColumnCollection)columns).AddRange((System.Windows.Forms.DataGridViewColumn[])range);
    }
    /// <summary>
    /// The span counts columns starting from the control's own column. For example, a control in
    /// column 0 with span 2 covers columns 0 and 1. A span below 1 makes SetColumnSpan throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetTableColumnSpan(object table, object control, int span)
    {
      ((System.Windows.Forms.TableLayoutPanel)table).SetColumnSpan((System.Windows.Forms.Control)control, span);
    }
    /// <summary>
    /// GridColor is the color of the lines drawn between cells.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridColor(object grid, System.Drawing.Color value)
    {
      ((System.Windows.Forms.DataGridView)grid).GridColor = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridRowHeadersDefaultCellStyle(object grid, object style)
    {
      ((System.Windows.Forms.DataGridView)grid).RowHeadersDefaultCellStyle = (System.Windows.Forms.DataGridViewCellStyle)style;
    }
    /// <summary>
    /// False hides the header column at the left edge of the rows.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridRowHeadersVisible(object grid, bool value)
    {
      ((System.Windows.Forms.DataGridView)grid).RowHeadersVisible = value;
    }
    /// <summary>
    /// FullRowSelect selects a whole row on click. Column-wide selection modes are refused with
    /// InvalidOperationException while any column's SortMode is Automatic.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetGridSelectionMode(object grid, System.Windows.Forms.DataGridViewSelectionMode value)
    {
      ((System.Windows.Forms.DataGridView)grid).SelectionMode = value;
    }
    /// <summary>
    /// A per-column override of the grid's AutoSizeColumnsMode. NotSet hands the choice back to the
    /// grid.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetColumnAutoSizeMode(object column, System.Windows.Forms.DataGridViewAutoSizeColumnMode value)
    {
      ((System.Windows.Forms.DataGridViewColumn)column).AutoSizeMode = value;
    }
    /// <summary>
    /// Requires the CoreResources text box column type, while SetComboBoxColumnLocKey requires the
    /// combo box column type. A column's key must therefore go through the setter that matches its
    /// column type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetTextBoxColumnLocKey(object column, object value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn)column).LocKey = (string)value;
    }
    /// <summary>
    /// A MinimumWidth below 2 is rejected with ArgumentOutOfRangeException. Neither users nor
    /// auto-sizing can shrink the column below this width.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetColumnMinimumWidth(object column, int value)
    {
      ((System.Windows.Forms.DataGridViewColumn)column).MinimumWidth = value;
    }
    /// <summary>
    /// The column Name is the string key for looking the column up in its grid's Columns
    /// collection. It is separate from the LocKey set on CoreResources columns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetColumnName(object column, object value)
    {
      ((System.Windows.Forms.DataGridViewColumn)column).Name = (string)value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetComboBoxColumnLocKey(object column, object value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn)column).LocKey = (string)value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetButtonIsLocalizable(object control, bool value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)control).IsLocalizable = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetLabelType(object control, GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)control).LabelType = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetLabelLocKey(object control, object value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)control).LocKey = (string)value;
    }
    /// <summary>
    /// Same role as SetButtonTextRendering, but the cast requires a CProLabel.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetLabelTextRendering(object control, System.Drawing.Text.TextRenderingHint value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)control).theTextRendering = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetLabelUseScrollBar(object control, bool value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)control).UseScrollBar = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetLabelVisualTheme(object control, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)control).VisualTheme = value;
    }
    /// <summary>
    /// Casts to TextBoxBase, so any WinForms text box type is accepted, while SetTextBoxVisualTheme
    /// demands CProTextBox. ReadOnly blocks user edits, but code can still set Text.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetTextBoxReadOnly(object control, bool value)
    {
      ((System.Windows.Forms.TextBoxBase)control).ReadOnly = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetTextBoxVisualTheme(object control, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox)control).VisualTheme = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void AddVisibleChangedHandler(object control, object handler)
    {
      ((System.Windows.Forms.Control)control).VisibleChanged += (System.EventHandler)handler;
    }
    /// <summary>
    /// TextChanged fires when Text is set from code as well as when the user types.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void AddTextChangedHandler(object control, object handler)
    {
      ((System.Windows.Forms.Control)control).TextChanged += (System.EventHandler)handler;
    }
    /// <summary>
    /// SizeChanged fires for every size change, including changes made by anchoring or by a layout
    /// container.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void AddSizeChangedHandler(object control, object handler)
    {
      ((System.Windows.Forms.Control)control).SizeChanged += (System.EventHandler)handler;
    }
    /// <summary>
    /// Layout containers such as FlowLayoutPanel and TableLayoutPanel keep Margin as free space
    /// around the control.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetMargin(object control, System.Windows.Forms.Padding value)
    {
      ((System.Windows.Forms.Control)control).Margin = value;
    }
    /// <summary>
    /// Requires a FlowLayoutPanel. Changing the direction reflows its children; for example,
    /// TopDown stacks them vertically.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetFlowDirection(object panel, System.Windows.Forms.FlowDirection value)
    {
      ((System.Windows.Forms.FlowLayoutPanel)panel).FlowDirection = value;
    }
    /// <summary>
    /// Every CheckBox-prefixed setter requires CProCheckBox, while SetCheckState accepts any
    /// WinForms CheckBox.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckBoxCheckedColor(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)control).ButtonCheckedColor = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckBoxContourColor(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)control).ButtonContourColor = value;
    }
    /// <summary>
    /// Setting CheckState also moves Checked: Checked and Indeterminate both read as Checked true,
    /// and Unchecked reads as false. A real change raises CheckStateChanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckState(object control, System.Windows.Forms.CheckState value)
    {
      ((System.Windows.Forms.CheckBox)control).CheckState = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckBoxDisableForeColor(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)control).DisableForeColor = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckBoxGradientBottom(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)control).GradientBottom = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckBoxGradientTop(object control, System.Drawing.Color value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)control).GradientTop = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckBoxLocKey(object control, object value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)control).LocKey = (string)value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCheckBoxVisualTheme(object control, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
    {
      ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)control).VisualTheme = value;
    }
    /// <summary>
    /// The cast to ContainerControl accepts forms and user controls. AutoScaleDimensions records
    /// the font or DPI size the layout was designed for, and scaling compares it with the current
    /// size whenever AutoScaleMode is not None.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetAutoScaleDimensions(object control, System.Drawing.SizeF value)
    {
      ((System.Windows.Forms.ContainerControl)control).AutoScaleDimensions = value;
    }
    /// <summary>
    /// Font mode scales by font size, Dpi mode by screen DPI, and None turns scaling off. For
    /// example, a layout designed at 96 DPI and shown at 144 DPI in Dpi mode grows by a factor of
    /// 1.5.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetAutoScaleMode(object control, System.Windows.Forms.AutoScaleMode value)
    {
      ((System.Windows.Forms.ContainerControl)control).AutoScaleMode = value;
    }
    /// <summary>
    /// Returns the child collection typed as object, so callers must cast it back to
    /// Control.ControlCollection before adding children.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetControls(object control)
    {
      return ((System.Windows.Forms.Control)control).Controls;
    }
    /// <summary>
    /// The control Name is the key used when looking the control up by name in its parent's
    /// Controls.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetName(object control, object value)
    {
      ((System.Windows.Forms.Control)control).Name = (string)value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetSize(object control, System.Drawing.Size value)
    {
      ((System.Windows.Forms.Control)control).Size = value;
    }
    /// <summary>
    /// ResumeLayout lowers the count raised by SuspendLayout. Pending layout runs only once the
    /// count reaches zero and performLayout is true; with false, it waits for a later PerformLayout
    /// or layout event.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ResumeLayoutOf(object control, bool performLayout)
    {
      ((System.Windows.Forms.Control)control).ResumeLayout(performLayout);
    }
    /// <summary>
    /// PerformLayout forces a layout pass even with nothing pending, but it is deferred while
    /// layout on this control is still suspended.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void PerformLayoutOf(object control)
    {
      ((System.Windows.Forms.Control)control).PerformLayout();
    }
    /// <summary>
    /// EndInit closes a batch opened by BeginInit on the same object. The component must implement
    /// ISupportInitialize, as DataGridView does, or the cast throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void EndInitOf(object component)
    {
      ((System.ComponentModel.ISupportInitialize)component).EndInit();
    }
    /// <summary>
    /// Same body as ResumeLayoutOf, and any Control is accepted, not only panels.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ResumeLayoutOfPanel(object control, bool performLayout)
    {
      ((System.Windows.Forms.Control)control).ResumeLayout(performLayout);
    }
    /// <summary>
    /// Same body as PerformLayoutOf, and any Control is accepted, not only panels.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void PerformLayoutOfPanel(object control)
    {
      ((System.Windows.Forms.Control)control).PerformLayout();
    }
  }
}

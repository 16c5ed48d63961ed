/*
 * Static helpers for FormDispensing, each taking its target as an untyped object. Each one casts
 * that object to a specific WinForms or library type and then reads, assigns or subscribes to a
 * single member. Value arguments such as Color, bool, int and double arrive typed, so only
 * reference payloads (strings, arrays, delegates, fonts, cell styles) are cast inside. A wrong
 * runtime type throws InvalidCastException at the cast, and a null target throws
 * NullReferenceException at the member access. Several helpers chain together: a collection getter
 * feeds the add or clear helpers, and the grid row getter feeds the enumerator and cell readers.
 * No fields are declared, and NoInlining keeps every body a separate call rather than letting the
 * JIT fold it into the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.Pritalio.UI
{
	public  partial class FormDispensing : OperationView
	{
		/// <summary>
		/// Sets the text color a CProCheckBox draws while disabled. Any other control type fails
		/// the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxDisableForeColor(object e, System.Drawing.Color o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).DisableForeColor = o;
		}
		/// <summary>
		/// Bottom color of the check box gradient, paired with SetCheckBoxGradientTop below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxGradientBottom(object e, System.Drawing.Color o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).GradientBottom = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxGradientTop(object e, System.Drawing.Color o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).GradientTop = o;
		}
		/// <summary>
		/// o is cast to string, so a null o is assigned as null and a non-string throws
		/// InvalidCastException before LocKey is touched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxLocKey(object e, object o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).LocKey = (string)o;
		}
		/// <summary>
		/// Casts to ButtonBase rather than CProCheckBox, so this works for any button, check box or
		/// radio button.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonTextAlign(object e, System.Drawing.ContentAlignment o) {
			((System.Windows.Forms.ButtonBase)e).TextAlign = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxTextRendering(object e, System.Drawing.Text.TextRenderingHint o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).TextRendering = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).VisualTheme = o;
		}
		/// <summary>
		/// Uses += so the handler is added, not replaced. Subscribing the same delegate twice makes
		/// it run twice on each CheckedChanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddCheckedChangedHandler(object e, object o) {
			((System.Windows.Forms.CheckBox)e).CheckedChanged += (System.EventHandler)o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelTextAlign(object e, System.Drawing.ContentAlignment o) {
			((System.Windows.Forms.Label)e).TextAlign = o;
		}
		/// <summary>
		/// Sets DrawMode on any ComboBox. With an owner-draw mode the combo relies on DrawItem
		/// handlers to paint its items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboBoxDrawMode(object e, System.Windows.Forms.DrawMode o) {
			((System.Windows.Forms.ComboBox)e).DrawMode = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboBoxDropDownStyle(object e, System.Windows.Forms.ComboBoxStyle o) {
			((System.Windows.Forms.ComboBox)e).DropDownStyle = o;
		}
		/// <summary>
		/// Targets ListControl, so a ListBox works here as well as a ComboBox.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormattingEnabled(object e, bool o) {
			((System.Windows.Forms.ListControl)e).FormattingEnabled = o;
		}
		/// <summary>
		/// Returns the combo's own Items collection, typed as object. AddComboBoxItemRange,
		/// ClearComboBoxItems and AddComboBoxItem expect this collection, not the ComboBox itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboBoxItems(object e) {
			return ((System.Windows.Forms.ComboBox)e).Items;
		}
		/// <summary>
		/// The cast to object[] also accepts arrays of any reference element type through array
		/// covariance, for example a string[].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddComboBoxItemRange(object e, object o) {
			((System.Windows.Forms.ComboBox.ObjectCollection)e).AddRange((object[])o);
		}
		/// <summary>
		/// Selects by ID on a ControlObjectComboBox. GetObjectComboBoxSelectedID reads the same
		/// property back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetObjectComboBoxSelectedID(object e, int o) {
			((GALDELIO.Core.UI.Common.ControlObjectComboBox)e).SelectedID = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboBoxVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox)e).VisualTheme = o;
		}
		/// <summary>
		/// Step used by the CProNumericUpDown, typed as double rather than decimal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericIncrement(object e, double o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).Increment = o;
		}
		/// <summary>
		/// Upper bound of the CProNumericUpDown, a double like Minimum and the value setters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericMaximum(object e, double o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).Maximum = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericMeasureType(object e, GALDELIO.Core.Utility.MeasureType o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).MeasureType = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericMinimum(object e, double o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).Minimum = o;
		}
		/// <summary>
		/// Writes UserValue, which is a separate member from Value; SetNumericValue and
		/// GetNumericValue work with Value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericUserValue(object e, double o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).UserValue = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericValueType(object e, GALDELIO.Core.Utility.ValueRangeType o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).ValueType = o;
		}
		/// <summary>
		/// Adds to SelectedIndexChanged with +=, so a repeated call means a repeated invocation on
		/// every change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSelectedIndexChangedHandler(object e, object o) {
			((System.Windows.Forms.ComboBox)e).SelectedIndexChanged += (System.EventHandler)o;
		}
		/// <summary>
		/// Horizontal or vertical orientation for a CProLineControl.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLineOrientation(object e, System.Windows.Forms.Orientation o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl)e).Orientation = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLineShadowColor(object e, System.Drawing.Color o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl)e).ShadowColor = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLineVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl)e).VisualTheme = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridAllowUserToAddRows(object e, bool o) {
			((System.Windows.Forms.DataGridView)e).AllowUserToAddRows = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridAllowUserToDeleteRows(object e, bool o) {
			((System.Windows.Forms.DataGridView)e).AllowUserToDeleteRows = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridAllowUserToResizeRows(object e, bool o) {
			((System.Windows.Forms.DataGridView)e).AllowUserToResizeRows = o;
		}
		/// <summary>
		/// Row auto-size mode for the whole grid, as opposed to the per-column setting in
		/// SetColumnAutoSizeMode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridAutoSizeRowsMode(object e, System.Windows.Forms.DataGridViewAutoSizeRowsMode o) {
			((System.Windows.Forms.DataGridView)e).AutoSizeRowsMode = o;
		}
		/// <summary>
		/// Reads SystemColors.Window at call time, so the result follows the current system color
		/// scheme instead of a fixed value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetWindowColor() {
			return System.Drawing.SystemColors.Window;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridBackgroundColor(object e, System.Drawing.Color o) {
			((System.Windows.Forms.DataGridView)e).BackgroundColor = o;
		}
		/// <summary>
		/// The cell style helpers below act on a DataGridViewCellStyle object. That object is then
		/// attached to a grid through SetGridColumnHeadersDefaultCellStyle or
		/// SetGridRowHeadersDefaultCellStyle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellStyleAlignment(object e, System.Windows.Forms.DataGridViewContentAlignment o) {
			((System.Windows.Forms.DataGridViewCellStyle)e).Alignment = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellStyleBackColor(object e, System.Drawing.Color o) {
			((System.Windows.Forms.DataGridViewCellStyle)e).BackColor = o;
		}
		/// <summary>
		/// o is cast to System.Drawing.Font; any other type throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellStyleFont(object e, object o) {
			((System.Windows.Forms.DataGridViewCellStyle)e).Font = (System.Drawing.Font)o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellStyleForeColor(object e, System.Drawing.Color o) {
			((System.Windows.Forms.DataGridViewCellStyle)e).ForeColor = o;
		}
		/// <summary>
		/// System gradient caption color, read at call time like the other SystemColors getters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetGradientActiveCaptionColor() {
			return System.Drawing.SystemColors.GradientActiveCaption;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellStyleSelectionBackColor(object e, System.Drawing.Color o) {
			((System.Windows.Forms.DataGridViewCellStyle)e).SelectionBackColor = o;
		}
		/// <summary>
		/// System desktop color, read when called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetDesktopColor() {
			return System.Drawing.SystemColors.Desktop;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellStyleSelectionForeColor(object e, System.Drawing.Color o) {
			((System.Windows.Forms.DataGridViewCellStyle)e).SelectionForeColor = o;
		}
		/// <summary>
		/// DataGridViewTriState allows NotSet, True or False. NotSet leaves wrapping to the
		/// inherited style.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellStyleWrapMode(object e, System.Windows.Forms.DataGridViewTriState o) {
			((System.Windows.Forms.DataGridViewCellStyle)e).WrapMode = o;
		}
		/// <summary>
		/// Assigns the style object from o as the grid's column header default style.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridColumnHeadersDefaultCellStyle(object e, object o) {
			((System.Windows.Forms.DataGridView)e).ColumnHeadersDefaultCellStyle = (System.Windows.Forms.DataGridViewCellStyle)o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridColumnHeadersHeightSizeMode(object e, System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode o) {
			((System.Windows.Forms.DataGridView)e).ColumnHeadersHeightSizeMode = o;
		}
		/// <summary>
		/// Returns the grid's column collection for AddGridColumnRange, which casts it back to
		/// DataGridViewColumnCollection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGridColumns(object e) {
			return ((System.Windows.Forms.DataGridView)e).Columns;
		}
		/// <summary>
		/// The array must be castable to DataGridViewColumn[]. Columns are added in array order,
		/// which gives their display order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddGridColumnRange(object e, object o) {
			((System.Windows.Forms.DataGridViewColumnCollection)e).AddRange((System.Windows.Forms.DataGridViewColumn[])o);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridColor(object e, System.Drawing.Color o) {
			((System.Windows.Forms.DataGridView)e).GridColor = o;
		}
		/// <summary>
		/// Minimum size for any Control. Layout will not shrink the control below this Size.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlMinimumSize(object e, System.Drawing.Size o) {
			((System.Windows.Forms.Control)e).MinimumSize = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridRowHeadersDefaultCellStyle(object e, object o) {
			((System.Windows.Forms.DataGridView)e).RowHeadersDefaultCellStyle = (System.Windows.Forms.DataGridViewCellStyle)o;
		}
		/// <summary>
		/// false hides the row header column of the grid.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridRowHeadersVisible(object e, bool o) {
			((System.Windows.Forms.DataGridView)e).RowHeadersVisible = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridSelectionMode(object e, System.Windows.Forms.DataGridViewSelectionMode o) {
			((System.Windows.Forms.DataGridView)e).SelectionMode = o;
		}
		/// <summary>
		/// Subscribes on Control, so any control can receive the handler. o must be a
		/// MouseEventHandler, not a plain EventHandler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddMouseDoubleClickHandler(object e, object o) {
			((System.Windows.Forms.Control)e).MouseDoubleClick += (System.Windows.Forms.MouseEventHandler)o;
		}
		/// <summary>
		/// Adds a SelectionChanged handler with +=, so repeated calls stack.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddGridSelectionChangedHandler(object e, object o) {
			((System.Windows.Forms.DataGridView)e).SelectionChanged += (System.EventHandler)o;
		}
		/// <summary>
		/// Per-column sizing. FillWeight only takes effect when this mode is Fill.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnAutoSizeMode(object e, System.Windows.Forms.DataGridViewAutoSizeColumnMode o) {
			((System.Windows.Forms.DataGridViewColumn)e).AutoSizeMode = o;
		}
		/// <summary>
		/// Under Fill, spare width is split by weight. For example, two Fill columns with weights
		/// 100 and 50 receive two thirds and one third of it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnFillWeight(object e, float o) {
			((System.Windows.Forms.DataGridViewColumn)e).FillWeight = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnHeaderText(object e, object o) {
			((System.Windows.Forms.DataGridViewColumn)e).HeaderText = (string)o;
		}
		/// <summary>
		/// Localization key for a CProDataGridViewCheckBoxColumn; o must be a string or null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxColumnLocKey(object e, object o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewCheckBoxColumn)e).LocKey = (string)o;
		}
		/// <summary>
		/// Lower limit for the column width in pixels. WinForms rejects values below 2 with
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnMinimumWidth(object e, int o) {
			((System.Windows.Forms.DataGridViewColumn)e).MinimumWidth = o;
		}
		/// <summary>
		/// Column Name, used for lookups by name in the Columns collection, separate from
		/// HeaderText.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnName(object e, object o) {
			((System.Windows.Forms.DataGridViewColumn)e).Name = (string)o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnWidth(object e, int o) {
			((System.Windows.Forms.DataGridViewColumn)e).Width = o;
		}
		/// <summary>
		/// Localization key for a CProDataGridViewTextBoxColumn, cast the same way as the check box
		/// column variant.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextBoxColumnLocKey(object e, object o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn)e).LocKey = (string)o;
		}
		/// <summary>
		/// DataGridViewBand is the base of both rows and columns, so this sets ReadOnly on either.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBandReadOnly(object e, bool o) {
			((System.Windows.Forms.DataGridViewBand)e).ReadOnly = o;
		}
		/// <summary>
		/// Casts to DataGridViewTextBoxColumn, so a column of another type fails here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextBoxColumnSortMode(object e, System.Windows.Forms.DataGridViewColumnSortMode o) {
			((System.Windows.Forms.DataGridViewTextBoxColumn)e).SortMode = o;
		}
		/// <summary>
		/// Design-time scaling reference. At run time WinForms scales by the current dimensions
		/// divided by this value; for example (6F, 13F) measured as (7F, 15F) scales widths by 7/6
		/// and heights by 15/13.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleDimensions(object e, System.Drawing.SizeF o) {
			((System.Windows.Forms.ContainerControl)e).AutoScaleDimensions = o;
		}
		/// <summary>
		/// Chooses what AutoScaleDimensions is measured in, such as Font or Dpi.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleMode(object e, System.Windows.Forms.AutoScaleMode o) {
			((System.Windows.Forms.ContainerControl)e).AutoScaleMode = o;
		}
		/// <summary>
		/// Sets the client area size, which excludes the form's border and caption.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormClientSize(object e, System.Drawing.Size o) {
			((System.Windows.Forms.Form)e).ClientSize = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormLocKey(object e, object o) {
			((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)e).LocKey = (string)o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object e, object o) {
			((System.Windows.Forms.Control)e).Name = (string)o;
		}
		/// <summary>
		/// ShowDialogButtons on an OperationView takes a string; o is cast and may be null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShowDialogButtons(object e, object o) {
			((GALDELIO.Core.UI.Common.OperationView)e).ShowDialogButtons = (string)o;
		}
		/// <summary>
		/// Body is identical to ResumeFormLayout. true runs any pending layout at once; false only
		/// lifts the suspension taken by a matching SuspendLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(object e, bool o) {
			((System.Windows.Forms.Control)e).ResumeLayout(o);
		}
		/// <summary>
		/// Forces a layout pass now, whatever the suspension state of the control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformControlLayout(object e) {
			((System.Windows.Forms.Control)e).PerformLayout();
		}
		/// <summary>
		/// Works on any ISupportInitialize, for example a DataGridView. It ends the batch of
		/// property sets opened by BeginInit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EndInitialize(object e) {
			((System.ComponentModel.ISupportInitialize)e).EndInit();
		}
		/// <summary>
		/// Same ResumeLayout call as ResumeControlLayout, under a second name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeFormLayout(object e, bool o) {
			((System.Windows.Forms.Control)e).ResumeLayout(o);
		}
		/// <summary>
		/// Same PerformLayout call as PerformControlLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformFormLayout(object e) {
			((System.Windows.Forms.Control)e).PerformLayout();
		}
		/// <summary>
		/// Reads back the ID set through SetObjectComboBoxSelectedID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetObjectComboBoxSelectedID(object e) {
			return ((GALDELIO.Core.UI.Common.ControlObjectComboBox)e).SelectedID;
		}
		/// <summary>
		/// Returns Value, not UserValue; the two are separate members of CProNumericUpDown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetNumericValue(object e) {
			return ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).Value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNumericValue(object e, double o) {
			((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)e).Value = o;
		}
		/// <summary>
		/// Returns null when no item is selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboBoxSelectedItem(object e) {
			return ((System.Windows.Forms.ComboBox)e).SelectedItem;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboBoxSelectedItem(object e, object o) {
			((System.Windows.Forms.ComboBox)e).SelectedItem = o;
		}
		/// <summary>
		/// Returns -1 when nothing is selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSelectedIndex(object e) {
			return ((System.Windows.Forms.ListControl)e).SelectedIndex;
		}
		/// <summary>
		/// -1 clears the selection. ComboBox throws ArgumentOutOfRangeException below -1 or at or
		/// past the item count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedIndex(object e, int o) {
			((System.Windows.Forms.ListControl)e).SelectedIndex = o;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetCheckBoxChecked(object e) {
			return ((System.Windows.Forms.CheckBox)e).Checked;
		}
		/// <summary>
		/// Takes no control; it calls RuntimeSupport.Initialization.RuntimeInitializer.Initialize
		/// and returns nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime() {
			RuntimeSupport.Initialization.RuntimeInitializer.Initialize();
		}
		/// <summary>
		/// Passes the bool from CProButton.LocalizeObject back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LocalizeButtonObject(object e, object o) {
			return ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).LocalizeObject(o);
		}
		/// <summary>
		/// e must be a CProFormProgressive, o a CheckBox and p any Control. Each cast is checked
		/// separately before setOptionsPanel runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetProgressiveOptionsPanel(object e, object o, object p) {
			((GALDELIO.Core.UI.Common.CoreResources.Forms.CProFormProgressive)e).setOptionsPanel((System.Windows.Forms.CheckBox)o, (System.Windows.Forms.Control)p);
		}
		/// <summary>
		/// e is the collection from GetComboBoxItems. Clearing it empties the combo's item list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearComboBoxItems(object e) {
			((System.Windows.Forms.ComboBox.ObjectCollection)e).Clear();
		}
		/// <summary>
		/// Returns the index where the item landed. After a clear, the first add returns 0 and the
		/// next returns 1 when the combo is not sorted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddComboBoxItem(object e, object o) {
			return ((System.Windows.Forms.ComboBox.ObjectCollection)e).Add(o);
		}
		/// <summary>
		/// Assigns a UnitSystemInfo to FormDispensePad.Units; the type is fixed by the parameter,
		/// so only e is cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDispensePadUnits(object e, GALDELIO.Core.Utility.UnitSystemInfo value) {
			((FormDispensePad)e).Units = value;
		}
		/// <summary>
		/// System gray text color, read when called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetGrayTextColor() {
			return System.Drawing.SystemColors.GrayText;
		}
		/// <summary>
		/// o must be a BaseDescriptorObject[] array, handed to InitObjects as a whole.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitComboBoxObjects(object e, object o) {
			((GALDELIO.Core.UI.Common.ControlObjectComboBox)e).InitObjects((GALDELIO.Core.Utility.BaseDescriptorObject[])o);
		}
		/// <summary>
		/// Adds a single BaseDescriptorObject together with the integer p on a
		/// ControlObjectComboBox.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddComboBoxObject(object e, object o, int p) {
			((GALDELIO.Core.UI.Common.ControlObjectComboBox)e).AddObject((GALDELIO.Core.Utility.BaseDescriptorObject)o, p);
		}
		/// <summary>
		/// Hands an object[] to FormDispensePad.InitToolObjects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitDispensePadToolObjects(object e, object o) {
			((FormDispensePad)e).InitToolObjects((object[])o);
		}
		/// <summary>
		/// Start of the cell-reading chain: rows, then GetEnumeratorOf, then MoveNext, then
		/// GetEnumeratorCurrent, GetRowCells, GetCellAt and GetCellValue. When AllowUserToAddRows
		/// is true, the rows include the new-row placeholder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGridRows(object e) {
			return ((System.Windows.Forms.DataGridView)e).Rows;
		}
		/// <summary>
		/// Works on any IEnumerable. The returned enumerator sits before the first element until
		/// MoveNext is called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorOf(object e) {
			return ((System.Collections.IEnumerable)e).GetEnumerator();
		}
		/// <summary>
		/// Only valid after MoveNext has returned true. Before that, or after the end, Current is
		/// undefined for this enumerator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorCurrent(object e) {
			return ((System.Collections.IEnumerator)e).Current;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowCells(object e) {
			return ((System.Windows.Forms.DataGridViewRow)e).Cells;
		}
		/// <summary>
		/// Zero-based index into the row's cells. An index outside the column count throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCellAt(object e, int o) {
			return ((System.Windows.Forms.DataGridViewCellCollection)e)[o];
		}
		/// <summary>
		/// Returns the raw cell value, which is null for empty cells, including those in the
		/// new-row placeholder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCellValue(object e) {
			return ((System.Windows.Forms.DataGridViewCell)e).Value;
		}
		/// <summary>
		/// Null elements become empty strings; for example {"A", 5, null, "B"} gives "A5B". A null
		/// array throws ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object e) {
			return string.Concat((object[])e);
		}
		/// <summary>
		/// Returns ToolClass.ClassID boxed as object; callers cast it back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolClassID(object e) {
			return ((GALDELIO.Core.ToolLibrary.ToolClass)e).ClassID;
		}
		/// <summary>
		/// Returns the ToolClass name as object, for example as an element for ConcatStrings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolClassName(object e) {
			return ((GALDELIO.Core.ToolLibrary.ToolClass)e).Name;
		}
	}
}

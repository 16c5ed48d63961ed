/*
 * Static helpers that each take a control, grid part, collection or delegate typed as object, cast
 * it to the concrete Windows Forms or CPro type, and then set one property, subscribe or
 * unsubscribe one handler, or read one value. Because every parameter is object, the compiler
 * checks nothing: a wrong runtime type throws InvalidCastException at the cast, and a null target
 * passes the cast but throws NullReferenceException at the member access. The getters return live
 * collections and enumerators, so callers can chain calls, for example GetGridRows, then
 * GetEnumeratorOf, then MoveNextItem and GetCurrentItem, to walk and edit a grid without naming
 * its types.
 */
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
  public partial class ControlExportConfigPanel : CProUserControlPanel
  {
    /// <summary>
    /// The argument a must be a CProButton or a subclass of it. Any other control compiles here but
    /// fails at run time with InvalidCastException.
    /// </summary>
    internal static void SetPrimaryButton(object a, bool e)
    {
      ((CProButton)a).PrimaryButton = e;
    }

    internal static void SetButtonSizePolicy(
      object a,
      CProButtonStdWidth e)
    {
      ((CProButton)a).SizePolicy = e;
    }

    /// <summary>
    /// A null e casts to a null string without error. A non-string e, such as a boxed int, throws
    /// InvalidCastException rather than being converted with ToString.
    /// </summary>
    internal static void SetText(object a, object e)
    {
      ((Control)a).Text = (string)e;
    }

    internal static void SetButtonIsLocalizable(object a, bool e)
    {
      ((CProButton)a).IsLocalizable = e;
    }

    internal static void SetButtonTextRendering(
      object a,
      TextRenderingHint e)
    {
      ((CProButton)a).theTextRendering = e;
    }

    internal static void SetUseVisualStyleBackColor(object a, bool e)
    {
      ((ButtonBase)a).UseVisualStyleBackColor = e;
    }

    internal static void SetButtonVisualTheme(
      object a,
      StyleTheme e)
    {
      ((CProButton)a).VisualTheme = e;
    }

    /// <summary>
    /// The handler is added to the control's Click event. Calling this twice with the same delegate
    /// makes it run twice per click, so each subscription needs its own matching removal.
    /// </summary>
    internal static void AddClickHandler(object a, object e)
    {
      ((Control)a).Click += (EventHandler)e;
    }

    internal static void SetReadOnly(object a, bool e)
    {
      ((TextBoxBase)a).ReadOnly = e;
    }

    internal static void SetTextBoxTextAlign(
      object a,
      HorizontalAlignment e)
    {
      ((TextBox)a).TextAlign = e;
    }

    internal static void SetTextBoxVisualTheme(
      object a,
      StyleTheme e)
    {
      ((CProTextBox)a).VisualTheme = e;
    }

    internal static void AddVisibleChangedHandler(object a, object e)
    {
      ((Control)a).VisibleChanged += (EventHandler)e;
    }

    internal static void AddTextChangedHandler(object a, object e)
    {
      ((Control)a).TextChanged += (EventHandler)e;
    }

    internal static void AddSizeChangedHandler(object a, object e)
    {
      ((Control)a).SizeChanged += (EventHandler)e;
    }

    internal static void SetLabelType(
      object a,
      LabelType e)
    {
      ((CProLabel)a).LabelType = e;
    }

    internal static void SetLabelLocKey(object a, object e)
    {
      ((CProLabel)a).LocKey = (string)e;
    }

    internal static void SetLabelTextRendering(
      object a,
      TextRenderingHint e)
    {
      ((CProLabel)a).theTextRendering = e;
    }

    internal static void SetLabelVisualTheme(
      object a,
      StyleTheme e)
    {
      ((CProLabel)a).VisualTheme = e;
    }

    /// <summary>
    /// The span is stored on the panel a for its child e, so e should already be, or later become,
    /// a child of that panel. A span of 2, for example, lets e cover its own column and the next
    /// one.
    /// </summary>
    internal static void SetTableColumnSpan(object a, object e, int o)
    {
      ((TableLayoutPanel)a).SetColumnSpan((Control)e, o);
    }

    internal static void SetGroupBoxBorderColor(object a, Color e)
    {
      ((CProGroupBox)a).BorderColor = e;
    }

    /// <summary>
    /// Returns the control's own ControlCollection, not a snapshot. Passing the result to
    /// AddControl changes the control itself.
    /// </summary>
    internal static object GetControls(object a)
    {
      return (object) ((Control)a).Controls;
    }

    /// <summary>
    /// The argument a is the collection returned by GetControls or GetChildControls, not the parent
    /// control. Passing the control itself throws InvalidCastException.
    /// </summary>
    internal static void AddControl(object a, object e)
    {
      ((Control.ControlCollection)a).Add((Control)e);
    }

    internal static void SetGroupBoxDisableColor(object a, Color e)
    {
      ((CProGroupBox)a).DisableColor = e;
    }

    internal static void SetGroupBoxFrameColor(object a, Color e)
    {
      ((CProGroupBox)a).FrameColor = e;
    }

    internal static void SetGroupBoxTabStop(object a, bool e)
    {
      ((GroupBox)a).TabStop = e;
    }

    internal static void SetGroupBoxLocKey(object a, object e)
    {
      ((CProGroupBox)a).LocKey = (string)e;
    }

    internal static void SetGroupBoxVisualTheme(
      object a,
      StyleTheme e)
    {
      ((CProGroupBox)a).VisualTheme = e;
    }

    internal static void SetControlPadding(object a, Padding e)
    {
      ((Control)a).Padding = e;
    }

    internal static void SetButtonLocKey(object a, object e)
    {
      ((CProButton)a).LocKey = (string)e;
    }

    internal static void SetAllowUserToAddRows(object a, bool e)
    {
      ((DataGridView)a).AllowUserToAddRows = e;
    }

    internal static void SetAllowUserToDeleteRows(object a, bool e)
    {
      ((DataGridView)a).AllowUserToDeleteRows = e;
    }

    /// <summary>
    /// Reads the current system colour on each call, so a theme change made while the program runs
    /// is picked up by the next call.
    /// </summary>
    internal static Color GetWindowColor()
    {
      return SystemColors.Window;
    }

    internal static void SetGridBackgroundColor(object a, Color e)
    {
      ((DataGridView)a).BackgroundColor = e;
    }

    internal static void SetCellStyleAlignment(
      object a,
      DataGridViewContentAlignment e)
    {
      ((DataGridViewCellStyle)a).Alignment = e;
    }

    internal static void SetCellStyleBackColor(object a, Color e)
    {
      ((DataGridViewCellStyle)a).BackColor = e;
    }

    internal static void SetCellStyleFont(object a, object e)
    {
      ((DataGridViewCellStyle)a).Font = (Font)e;
    }

    internal static void SetCellStyleForeColor(object a, Color e)
    {
      ((DataGridViewCellStyle)a).ForeColor = e;
    }

    internal static Color GetGradientActiveCaptionColor()
    {
      return SystemColors.GradientActiveCaption;
    }

    internal static void SetCellStyleSelectionBackColor(object a, Color e)
    {
      ((DataGridViewCellStyle)a).SelectionBackColor = e;
    }

    internal static Color GetDesktopColor()
    {
      return SystemColors.Desktop;
    }

    internal static void SetCellStyleSelectionForeColor(object a, Color e)
    {
      ((DataGridViewCellStyle)a).SelectionForeColor = e;
    }

    internal static void SetCellStyleWrapMode(
      object a,
      DataGridViewTriState e)
    {
      ((DataGridViewCellStyle)a).WrapMode = e;
    }

    internal static void SetColumnHeadersDefaultCellStyle(object a, object e)
    {
      ((DataGridView)a).ColumnHeadersDefaultCellStyle = (DataGridViewCellStyle)e;
    }

    internal static void SetColumnHeadersVisible(object a, bool e)
    {
      ((DataGridView)a).ColumnHeadersVisible = e;
    }

    /// <summary>
    /// Returns the grid's live column collection, which is meant to be passed to AddColumnRange.
    /// </summary>
    internal static object GetGridColumns(object a)
    {
      return (object) ((DataGridView)a).Columns;
    }

    /// <summary>
    /// The argument e must be an array whose runtime type casts to DataGridViewColumn[]. The
    /// columns are appended after any columns the grid already has.
    /// </summary>
    internal static void AddColumnRange(object a, object e)
    {
      ((DataGridViewColumnCollection)a).AddRange((DataGridViewColumn[])e);
    }

    internal static void SetGridLineColor(object a, Color e)
    {
      ((DataGridView)a).GridColor = e;
    }

    internal static void SetControlMinimumSize(object a, Size e)
    {
      ((Control)a).MinimumSize = e;
    }

    internal static void SetRowHeadersDefaultCellStyle(object a, object e)
    {
      ((DataGridView)a).RowHeadersDefaultCellStyle = (DataGridViewCellStyle)e;
    }

    internal static void SetRowHeadersVisible(object a, bool e)
    {
      ((DataGridView)a).RowHeadersVisible = e;
    }

    internal static void SetGridSelectionMode(
      object a,
      DataGridViewSelectionMode e)
    {
      ((DataGridView)a).SelectionMode = e;
    }

    internal static void SetColumnAutoSizeMode(
      object a,
      DataGridViewAutoSizeColumnMode e)
    {
      ((DataGridViewColumn)a).AutoSizeMode = e;
    }

    internal static void SetTextBoxColumnLocKey(object a, object e)
    {
      ((CProDataGridViewTextBoxColumn)a).LocKey = (string)e;
    }

    internal static void SetColumnMinimumWidth(object a, int e)
    {
      ((DataGridViewColumn)a).MinimumWidth = e;
    }

    internal static void SetColumnName(object a, object e)
    {
      ((DataGridViewColumn)a).Name = (string)e;
    }

    internal static void SetControlMargin(object a, Padding e)
    {
      ((Control)a).Margin = e;
    }

    internal static void SetLabelTextAlign(
      object a,
      ContentAlignment e)
    {
      ((Label)a).TextAlign = e;
    }

    internal static void SetComboBoxDrawMode(object a, DrawMode e)
    {
      ((ComboBox)a).DrawMode = e;
    }

    internal static void SetComboBoxDropDownStyle(object a, ComboBoxStyle e)
    {
      ((ComboBox)a).DropDownStyle = e;
    }

    internal static void SetFormattingEnabled(object a, bool e)
    {
      ((ListControl)a).FormattingEnabled = e;
    }

    internal static void SetComboBoxVisualTheme(
      object a,
      StyleTheme e)
    {
      ((CProComboBox)a).VisualTheme = e;
    }

    internal static void SetColumnHeadersHeightSizeMode(
      object a,
      DataGridViewColumnHeadersHeightSizeMode e)
    {
      ((DataGridView)a).ColumnHeadersHeightSizeMode = e;
    }

    internal static void SetTableRowSpan(object a, object e, int o)
    {
      ((TableLayoutPanel)a).SetRowSpan((Control)e, o);
    }

    internal static void SetComboBoxColumnLocKey(object a, object e)
    {
      ((CProDataGridViewComboBoxColumn)a).LocKey = (string)e;
    }

    internal static void SetBandResizable(
      object a,
      DataGridViewTriState e)
    {
      ((DataGridViewBand)a).Resizable = e;
    }

    internal static void SetAutoScaleDimensions(
      object a,
      SizeF e)
    {
      ((ContainerControl)a).AutoScaleDimensions = e;
    }

    internal static void SetAutoScaleMode(
      object a,
      AutoScaleMode e)
    {
      ((ContainerControl)a).AutoScaleMode = e;
    }

    /// <summary>
    /// Does the same work as GetControls and returns the same live collection.
    /// </summary>
    internal static object GetChildControls(object a)
    {
      return (object) ((Control)a).Controls;
    }

    internal static void SetControlName(object a, object e)
    {
      ((Control)a).Name = (string)e;
    }

    internal static void SetControlSize(object a, Size e)
    {
      ((Control)a).Size = e;
    }

    /// <summary>
    /// With e true, layout that was suspended and is still pending runs at once. With e false, it
    /// waits for the next layout pass, for example the one PerformLayoutOf triggers.
    /// </summary>
    internal static void ResumeLayoutOf(object a, bool e)
    {
      ((Control)a).ResumeLayout(e);
    }

    internal static void PerformLayoutOf(object a)
    {
      ((Control)a).PerformLayout();
    }

    /// <summary>
    /// Ends an initialisation that was started with BeginInit on the same object. The object must
    /// implement ISupportInitialize.
    /// </summary>
    internal static void EndInitOf(object a)
    {
      ((ISupportInitialize)a).EndInit();
    }

    /// <summary>
    /// Does the same as ResumeLayoutOf.
    /// </summary>
    internal static void ResumeControlLayout(object a, bool e)
    {
      ((Control)a).ResumeLayout(e);
    }

    internal static void PerformControlLayout(object a)
    {
      ((Control)a).PerformLayout();
    }

    internal static object GetControlText(object a)
    {
      return (object) ((Control)a).Text;
    }

    internal static object GetGridRows(object a)
    {
      return (object) ((DataGridView)a).Rows;
    }

    /// <summary>
    /// If the grid allows users to add rows, the count includes the empty new-row placeholder. For
    /// example, two data rows give a count of 3.
    /// </summary>
    internal static int GetRowCount(object a)
    {
      return ((DataGridViewRowCollection)a).Count;
    }

    /// <summary>
    /// The returned enumerator starts before the first item. MoveNextItem must return true before
    /// GetCurrentItem gives a valid item.
    /// </summary>
    internal static object GetEnumeratorOf(object a)
    {
      return (object) ((System.Collections.IEnumerable)a).GetEnumerator();
    }

    /// <summary>
    /// Only valid after a MoveNextItem call that returned true. The item is returned as object, so
    /// the caller must cast it, for example to a row for GetBandTag or GetRowCells.
    /// </summary>
    internal static object GetCurrentItem(object a)
    {
      return ((System.Collections.IEnumerator)a).Current;
    }

    /// <summary>
    /// The Tag holds whatever object SetBandTag stored earlier, or null if nothing was set.
    /// </summary>
    internal static object GetBandTag(object a)
    {
      return ((DataGridViewBand)a).Tag;
    }

    internal static object GetRowCells(object a)
    {
      return (object) ((DataGridViewRow)a).Cells;
    }

    /// <summary>
    /// The index e must lie from 0 to the cell count minus one. Any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static object GetCellAt(object a, int e)
    {
      return (object) ((DataGridViewCellCollection)a)[e];
    }

    internal static object GetCellValue(object a)
    {
      return ((DataGridViewCell)a).Value;
    }

    /// <summary>
    /// Gives the band's position in its grid. A row or column not yet added to a grid reports -1.
    /// </summary>
    internal static int GetBandIndex(object a)
    {
      return ((DataGridViewBand)a).Index;
    }

    /// <summary>
    /// Returns false once the items run out. Changing the collection while enumerating it makes the
    /// next call throw InvalidOperationException.
    /// </summary>
    internal static bool MoveNextItem(object a)
    {
      return ((System.Collections.IEnumerator)a).MoveNext();
    }

    /// <summary>
    /// Removing a handler that is not subscribed does nothing, so this is harmless to call before
    /// AddSelectionChangedHandler when refilling rows.
    /// </summary>
    internal static void RemoveSelectionChangedHandler(object a, object e)
    {
      ((DataGridView)a).SelectionChanged -= (EventHandler)e;
    }

    internal static void ClearRows(object a)
    {
      ((DataGridViewRowCollection)a).Clear();
    }

    /// <summary>
    /// Returns the index of the new row, which GetRowAt can then use. A row that already belongs to
    /// a grid cannot be added and throws.
    /// </summary>
    internal static int AddRow(object a, object e)
    {
      return ((DataGridViewRowCollection)a).Add((DataGridViewRow)e);
    }

    /// <summary>
    /// Reads the row at position e of the row collection from GetGridRows. The index must be in
    /// range.
    /// </summary>
    internal static object GetRowAt(object a, int e)
    {
      return (object) ((DataGridViewRowCollection)a)[e];
    }

    internal static void SetBandTag(object a, object e)
    {
      ((DataGridViewBand)a).Tag = e;
    }

    internal static void SetCellValue(object a, object e)
    {
      ((DataGridViewCell)a).Value = e;
    }

    /// <summary>
    /// Passing null clears the current cell. A cell that is not visible, or a failed commit of the
    /// cell being edited, makes the grid throw.
    /// </summary>
    internal static void SetCurrentCell(object a, object e)
    {
      ((DataGridView)a).CurrentCell = (DataGridViewCell)e;
    }

    /// <summary>
    /// Adds the handler on top of any existing ones. Pair each add with
    /// RemoveSelectionChangedHandler so the handler is not counted twice.
    /// </summary>
    internal static void AddSelectionChangedHandler(object a, object e)
    {
      ((DataGridView)a).SelectionChanged += (EventHandler)e;
    }

    internal static object CombineDelegates(object a, object e)
    {
      // Delegates are immutable, so a new combined delegate is returned and a and e are left
      // unchanged. Combining null with a handler h returns h itself.
      return (object) Delegate.Combine((Delegate)a, (Delegate)e);
    }

    internal static object RemoveDelegate(object a, object e)
    {
      // Removes the last occurrence of e from a's invocation list. It returns null if that empties
      // the list, and returns a unchanged if e is not in it.
      return (object) Delegate.Remove((Delegate)a, (Delegate)e);
    }

    internal static void InitializeRuntime()
    {
      ejJ8JWVmEnpGd95ZAx.ecgRduZgpGRgX8i3QU.Rv6c7DMzbImgF();
    }

    internal static bool LocalizePanel(object a)
    {
      // Returns the bool produced by the panel's own LocalizeObject. The argument a must be a
      // CProUserControlPanel.
      return ((CProUserControlPanel)a).LocalizeObject();
    }

    /// <summary>
    /// The handler type must be DataGridViewDataErrorEventHandler, not a plain EventHandler, or the
    /// cast fails.
    /// </summary>
    internal static void AddDataErrorHandler(object a, object e)
    {
      ((DataGridView)a).DataError += (DataGridViewDataErrorEventHandler)e;
    }

    /// <summary>
    /// The handler runs after a cell's value passes validation. It must be a
    /// DataGridViewCellEventHandler.
    /// </summary>
    internal static void AddCellValidatedHandler(object a, object e)
    {
      ((DataGridView)a).CellValidated += (DataGridViewCellEventHandler)e;
    }
  }
}

/*
 * Static helpers that each cast an untyped target to one WinForms or chart type, then set one
 * property, add an event handler or add a range of items. Some helpers return fixed colours, the
 * settings object or the logo resource instead. Getters hand back collections and sub-objects such
 * as grid columns, data bindings, list items and scale-break styles as object, so callers must
 * pass those results into the matching Add or Set helper, which casts them back. No state is
 * shared; a target or value of the wrong type fails at the cast with InvalidCastException. Where
 * control ranges matter, the range setters must be called before the value setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GALDELIO.Core.Device.SyreDex.Properties;
using GALDELIO.Core.Device.SyreDex.Settings;

namespace GALDELIO.Core.Device.SyreDex;

public partial class FormSyreDex : Form, IGUI
{
    /// <summary>
    /// The target must be a Series; a Chart or ChartArea passed here fails at the cast rather than
    /// being ignored.
    /// </summary>
    internal static void SetSeriesXValueType(object target, ChartValueType value)
    {
        ((Series)target).XValueType = value;
    }

    /// <summary>
    /// A null value passes the string cast as null, but a non-string value throws
    /// InvalidCastException.
    /// </summary>
    internal static void SetSeriesYValueMembers(object target, object value)
    {
        ((Series)target).YValueMembers = (string)value;
    }

    internal static void SetSeriesYValueType(object target, ChartValueType value)
    {
        ((Series)target).YValueType = value;
    }

    internal static Color GetLimeColor()
    {
        return Color.Lime;
    }

    internal static Color GetYellowColor()
    {
        return Color.Yellow;
    }

    internal static void SetSeriesYAxisType(object target, AxisType value)
    {
        ((Series)target).YAxisType = value;
    }

    internal static Color GetFuchsiaColor()
    {
        return Color.Fuchsia;
    }

    /// <summary>
    /// Returns the chart's SeriesCollection typed as object, so the caller has to cast it back
    /// before adding series.
    /// </summary>
    internal static object GetChartSeries(object target)
    {
        return ((Chart)target).Series;
    }

    internal static void SetChartSize(object target, Size value)
    {
        ((Chart)target).Size = value;
    }

    internal static void SetBindingSourceDataSource(object target, object value)
    {
        ((BindingSource)target).DataSource = value;
    }

    /// <summary>
    /// Returns the application settings singleton typed as object; it is the expected target for
    /// GetNewRecordData.
    /// </summary>
    internal static object GetDefaultSettings()
    {
        return Properties.Settings.Default;
    }

    /// <summary>
    /// Reads NewRecordData from a settings instance, normally the object returned by
    /// GetDefaultSettings.
    /// </summary>
    internal static bool GetNewRecordData(object target)
    {
        return ((Properties.Settings)target).NewRecordData;
    }

    /// <summary>
    /// While false, the BindingSource does not raise ListChanged, so bound grids and lists are not
    /// told about changes to the underlying list until it is switched back on.
    /// </summary>
    internal static void SetBindingSourceRaiseListChangedEvents(object target, bool value)
    {
        ((BindingSource)target).RaiseListChangedEvents = value;
    }

    internal static void SetGridAllowUserToAddRows(object target, bool value)
    {
        ((DataGridView)target).AllowUserToAddRows = value;
    }

    internal static void SetGridAllowUserToDeleteRows(object target, bool value)
    {
        ((DataGridView)target).AllowUserToDeleteRows = value;
    }

    internal static void SetGridAutoGenerateColumns(object target, bool value)
    {
        ((DataGridView)target).AutoGenerateColumns = value;
    }

    /// <summary>
    /// Pairs with AddGridColumns: the returned DataGridViewColumnCollection is the target that
    /// helper expects.
    /// </summary>
    internal static object GetGridColumns(object target)
    {
        return ((DataGridView)target).Columns;
    }

    /// <summary>
    /// The value must be an array of columns; through array covariance an array of a derived column
    /// type, such as DataGridViewTextBoxColumn[], also passes the cast.
    /// </summary>
    internal static void AddGridColumns(object target, object value)
    {
        ((DataGridViewColumnCollection)target).AddRange((DataGridViewColumn[])value);
    }

    /// <summary>
    /// Pairs with AddControlBinding, which casts this result back to ControlBindingsCollection.
    /// </summary>
    internal static object GetControlDataBindings(object target)
    {
        return ((Control)target).DataBindings;
    }

    internal static void AddControlBinding(object target, object value)
    {
        ((ControlBindingsCollection)target).Add((Binding)value);
    }

    internal static void SetGridDataSource(object target, object value)
    {
        ((DataGridView)target).DataSource = value;
    }

    internal static void SetGridReadOnly(object target, bool value)
    {
        ((DataGridView)target).ReadOnly = value;
    }

    internal static void SetControlTabStop(object target, bool value)
    {
        ((Control)target).TabStop = value;
    }

    /// <summary>
    /// Names the property of each bound item that fills this column; it takes effect when the grid
    /// has a DataSource.
    /// </summary>
    internal static void SetColumnDataPropertyName(object target, object value)
    {
        ((DataGridViewColumn)target).DataPropertyName = (string)value;
    }

    internal static void SetCellStyleFormat(object target, object value)
    {
        ((DataGridViewCellStyle)target).Format = (string)value;
    }

    /// <summary>
    /// DataGridViewBand is the common base of columns and rows, so the same helper styles either.
    /// </summary>
    internal static void SetBandDefaultCellStyle(object target, object value)
    {
        ((DataGridViewBand)target).DefaultCellStyle = (DataGridViewCellStyle)value;
    }

    internal static void SetColumnHeaderText(object target, object value)
    {
        ((DataGridViewColumn)target).HeaderText = (string)value;
    }

    internal static void SetColumnName(object target, object value)
    {
        ((DataGridViewColumn)target).Name = (string)value;
    }

    internal static void SetBandReadOnly(object target, bool value)
    {
        ((DataGridViewBand)target).ReadOnly = value;
    }

    /// <summary>
    /// Unlike the other column helpers, this cast requires the text-box column type specifically,
    /// so a plain DataGridViewColumn fails here.
    /// </summary>
    internal static void SetTextBoxColumnSortMode(object target, DataGridViewColumnSortMode value)
    {
        ((DataGridViewTextBoxColumn)target).SortMode = value;
    }

    internal static void SetCellStyleAlignment(object target, DataGridViewContentAlignment value)
    {
        ((DataGridViewCellStyle)target).Alignment = value;
    }

    /// <summary>
    /// ListControl is the shared base of ListBox, CheckedListBox and ComboBox, so one helper binds
    /// any of them.
    /// </summary>
    internal static void SetListControlDataSource(object target, object value)
    {
        ((ListControl)target).DataSource = value;
    }

    internal static void SetListControlDisplayMember(object target, object value)
    {
        ((ListControl)target).DisplayMember = (string)value;
    }

    /// <summary>
    /// SystemColors values follow the current Windows colour scheme, unlike the fixed named colours
    /// such as Lime or Fuchsia returned above.
    /// </summary>
    internal static Color GetInfoTextColor()
    {
        return SystemColors.InfoText;
    }

    internal static void SetControlForeColor(object target, Color value)
    {
        ((Control)target).ForeColor = value;
    }

    internal static void SetListBoxScrollAlwaysVisible(object target, bool value)
    {
        ((ListBox)target).ScrollAlwaysVisible = value;
    }

    /// <summary>
    /// DataMember selects a list or table inside the DataSource; it applies to whatever DataSource
    /// the BindingSource holds.
    /// </summary>
    internal static void SetBindingSourceDataMember(object target, object value)
    {
        ((BindingSource)target).DataMember = (string)value;
    }

    internal static void SetCheckedListBoxCheckOnClick(object target, bool value)
    {
        ((CheckedListBox)target).CheckOnClick = value;
    }

    internal static object GetCheckedListBoxItems(object target)
    {
        return ((CheckedListBox)target).Items;
    }

    /// <summary>
    /// CheckedListBox.Items is a subclass of ListBox.ObjectCollection, so the collection from
    /// GetCheckedListBoxItems is a valid target here.
    /// </summary>
    internal static void AddListBoxItems(object target, object value)
    {
        ((ListBox.ObjectCollection)target).AddRange((object[])value);
    }

    /// <summary>
    /// Each call adds another subscription, so calling it twice for the same handler makes
    /// ItemCheck run that handler twice.
    /// </summary>
    internal static void AddCheckedListBoxItemCheckHandler(object target, object value)
    {
        ((CheckedListBox)target).ItemCheck += (ItemCheckEventHandler)value;
    }

    internal static void SetGroupBoxTabStop(object target, bool value)
    {
        ((GroupBox)target).TabStop = value;
    }

    /// <summary>
    /// Pairs with SetAxisScaleBreakStartFromZero, which casts this result to AxisScaleBreakStyle.
    /// </summary>
    internal static object GetAxisScaleBreakStyle(object target)
    {
        return ((Axis)target).ScaleBreakStyle;
    }

    internal static void SetAxisScaleBreakStartFromZero(object target, StartFromZero value)
    {
        ((AxisScaleBreakStyle)target).StartFromZero = value;
    }

    /// <summary>
    /// AxisX2 is the secondary X axis of the area, separate from the primary axis.
    /// </summary>
    internal static object GetChartAreaAxisX2(object target)
    {
        return ((ChartArea)target).AxisX2;
    }

    internal static void SetGridColumnHeadersHeightSizeMode(object target, DataGridViewColumnHeadersHeightSizeMode value)
    {
        ((DataGridView)target).ColumnHeadersHeightSizeMode = value;
    }

    internal static Color GetWindowColor()
    {
        return SystemColors.Window;
    }

    internal static void SetCellStyleBackColor(object target, Color value)
    {
        ((DataGridViewCellStyle)target).BackColor = value;
    }

    internal static void SetCellStyleFont(object target, object value)
    {
        ((DataGridViewCellStyle)target).Font = (Font)value;
    }

    internal static Color GetControlTextColor()
    {
        return SystemColors.ControlText;
    }

    internal static void SetCellStyleForeColor(object target, Color value)
    {
        ((DataGridViewCellStyle)target).ForeColor = value;
    }

    internal static Color GetHighlightColor()
    {
        return SystemColors.Highlight;
    }

    internal static void SetCellStyleSelectionBackColor(object target, Color value)
    {
        ((DataGridViewCellStyle)target).SelectionBackColor = value;
    }

    internal static Color GetHighlightTextColor()
    {
        return SystemColors.HighlightText;
    }

    internal static void SetCellStyleSelectionForeColor(object target, Color value)
    {
        ((DataGridViewCellStyle)target).SelectionForeColor = value;
    }

    internal static void SetCellStyleWrapMode(object target, DataGridViewTriState value)
    {
        ((DataGridViewCellStyle)target).WrapMode = value;
    }

    internal static void SetGridDefaultCellStyle(object target, object value)
    {
        ((DataGridView)target).DefaultCellStyle = (DataGridViewCellStyle)value;
    }

    internal static void SetAxisIntervalOffsetType(object target, DateTimeIntervalType value)
    {
        ((Axis)target).IntervalOffsetType = value;
    }

    internal static void SetAxisIntervalType(object target, DateTimeIntervalType value)
    {
        ((Axis)target).IntervalType = value;
    }

    /// <summary>
    /// Size is in axis units, not pixels; the view shows that span of the axis at a time.
    /// </summary>
    internal static void SetAxisScaleViewSize(object target, double value)
    {
        ((AxisScaleView)target).Size = value;
    }

    internal static void SetAxisScaleViewZoomable(object target, bool value)
    {
        ((AxisScaleView)target).Zoomable = value;
    }

    /// <summary>
    /// The type is fully qualified because the Forms namespace also has a Cursor class, and the
    /// short name would be ambiguous here.
    /// </summary>
    internal static void SetCursorIntervalOffsetType(object target, DateTimeIntervalType value)
    {
        ((System.Windows.Forms.DataVisualization.Charting.Cursor)target).IntervalOffsetType = value;
    }

    /// <summary>
    /// When true, points are placed by their index in the series at equal spacing instead of at
    /// their X values.
    /// </summary>
    internal static void SetSeriesIsXValueIndexed(object target, bool value)
    {
        ((Series)target).IsXValueIndexed = value;
    }

    internal static void SetBindingSourceAllowNew(object target, bool value)
    {
        ((BindingSource)target).AllowNew = value;
    }

    /// <summary>
    /// The BindingComplete handler is added on top of any existing ones; nothing here removes a
    /// previous handler.
    /// </summary>
    internal static void AddBindingSourceBindingCompleteHandler(object target, object value)
    {
        ((BindingSource)target).BindingComplete += (BindingCompleteEventHandler)value;
    }

    internal static void SetGridAllowUserToResizeColumns(object target, bool value)
    {
        ((DataGridView)target).AllowUserToResizeColumns = value;
    }

    internal static void SetGridAllowUserToResizeRows(object target, bool value)
    {
        ((DataGridView)target).AllowUserToResizeRows = value;
    }

    internal static void SetGridEditMode(object target, DataGridViewEditMode value)
    {
        ((DataGridView)target).EditMode = value;
    }

    internal static void SetControlImeMode(object target, ImeMode value)
    {
        ((Control)target).ImeMode = value;
    }

    internal static void SetGridMultiSelect(object target, bool value)
    {
        ((DataGridView)target).MultiSelect = value;
    }

    internal static void SetGridRowHeadersWidthSizeMode(object target, DataGridViewRowHeadersWidthSizeMode value)
    {
        ((DataGridView)target).RowHeadersWidthSizeMode = value;
    }

    internal static void SetGridShowEditingIcon(object target, bool value)
    {
        ((DataGridView)target).ShowEditingIcon = value;
    }

    internal static void SetColumnAutoSizeMode(object target, DataGridViewAutoSizeColumnMode value)
    {
        ((DataGridViewColumn)target).AutoSizeMode = value;
    }

    /// <summary>
    /// NullValue is what the cell shows for null or DBNull data, instead of an empty cell.
    /// </summary>
    internal static void SetCellStyleNullValue(object target, object value)
    {
        ((DataGridViewCellStyle)target).NullValue = value;
    }

    internal static void SetColumnWidth(object target, int value)
    {
        ((DataGridViewColumn)target).Width = value;
    }

    internal static Color GetGreenColor()
    {
        return Color.Green;
    }

    /// <summary>
    /// Increment is the step applied by the up and down buttons or arrow keys.
    /// </summary>
    internal static void SetNumericUpDownIncrement(object target, decimal value)
    {
        ((NumericUpDown)target).Increment = value;
    }

    internal static void SetNumericUpDownMaximum(object target, decimal value)
    {
        ((NumericUpDown)target).Maximum = value;
    }

    internal static void SetNumericUpDownMinimum(object target, decimal value)
    {
        ((NumericUpDown)target).Minimum = value;
    }

    /// <summary>
    /// Value must lie inside Minimum and Maximum or an ArgumentOutOfRangeException is thrown. For
    /// example, with the default range of 0 to 100, setting 250 fails unless
    /// SetNumericUpDownMaximum has first raised the limit to at least 250.
    /// </summary>
    internal static void SetNumericUpDownValue(object target, decimal value)
    {
        ((NumericUpDown)target).Value = value;
    }

    internal static void SetControlEnabled(object target, bool value)
    {
        ((Control)target).Enabled = value;
    }

    internal static void SetNumericUpDownDecimalPlaces(object target, int value)
    {
        ((NumericUpDown)target).DecimalPlaces = value;
    }

    /// <summary>
    /// The CheckBox and RadioButton handler helpers both add a plain EventHandler, so the same
    /// delegate may be passed to either.
    /// </summary>
    internal static void AddCheckBoxCheckedChangedHandler(object target, object value)
    {
        ((CheckBox)target).CheckedChanged += (EventHandler)value;
    }

    internal static void AddRadioButtonCheckedChangedHandler(object target, object value)
    {
        ((RadioButton)target).CheckedChanged += (EventHandler)value;
    }

    /// <summary>
    /// CustomFormat is only used for display while Format is DateTimePickerFormat.Custom; otherwise
    /// it is kept but ignored.
    /// </summary>
    internal static void SetDateTimePickerCustomFormat(object target, object value)
    {
        ((DateTimePicker)target).CustomFormat = (string)value;
    }

    internal static void SetDateTimePickerFormat(object target, DateTimePickerFormat value)
    {
        ((DateTimePicker)target).Format = value;
    }

    /// <summary>
    /// Set MinDate before Value, because a Value earlier than MinDate throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static void SetDateTimePickerMinDate(object target, DateTime value)
    {
        ((DateTimePicker)target).MinDate = value;
    }

    /// <summary>
    /// ShowUpDown swaps the drop-down calendar for spin buttons, as is common for time-only
    /// pickers.
    /// </summary>
    internal static void SetDateTimePickerShowUpDown(object target, bool value)
    {
        ((DateTimePicker)target).ShowUpDown = value;
    }

    internal static void SetDateTimePickerValue(object target, DateTime value)
    {
        ((DateTimePicker)target).Value = value;
    }

    /// <summary>
    /// With AutoCheck on, checking one radio button unchecks the others in the same container.
    /// </summary>
    internal static void SetRadioButtonChecked(object target, bool value)
    {
        ((RadioButton)target).Checked = value;
    }

    internal static void SetRadioButtonTabStop(object target, bool value)
    {
        ((RadioButton)target).TabStop = value;
    }

    internal static object GetComboBoxItems(object target)
    {
        return ((ComboBox)target).Items;
    }

    /// <summary>
    /// Pairs with GetComboBoxItems; the value must cast to object[].
    /// </summary>
    internal static void AddComboBoxItems(object target, object value)
    {
        ((ComboBox.ObjectCollection)target).AddRange((object[])value);
    }

    /// <summary>
    /// UpDownBase is the base of NumericUpDown and DomainUpDown, so this aligns the text of either.
    /// </summary>
    internal static void SetUpDownBaseTextAlign(object target, HorizontalAlignment value)
    {
        ((UpDownBase)target).TextAlign = value;
    }

    internal static void SetLabelFlatStyle(object target, FlatStyle value)
    {
        ((Label)target).FlatStyle = value;
    }

    internal static void SetComboBoxDataSource(object target, object value)
    {
        ((ComboBox)target).DataSource = value;
    }

    internal static void SetListControlValueMember(object target, object value)
    {
        ((ListControl)target).ValueMember = (string)value;
    }

    /// <summary>
    /// Returns the embedded Logo resource typed as object; SetControlBackgroundImage casts it back
    /// to Image.
    /// </summary>
    internal static object GetLogoImage()
    {
        return Properties.Resources.Logo;
    }

    internal static void SetControlBackgroundImage(object target, object value)
    {
        ((Control)target).BackgroundImage = (Image)value;
    }

    internal static void SetFileDialogDefaultExt(object target, object value)
    {
        ((FileDialog)target).DefaultExt = (string)value;
    }

    internal static void SetFileDialogFileName(object target, object value)
    {
        ((FileDialog)target).FileName = (string)value;
    }

    /// <summary>
    /// When true, the dialog restores the process's current directory after it closes.
    /// </summary>
    internal static void SetFileDialogRestoreDirectory(object target, bool value)
    {
        ((FileDialog)target).RestoreDirectory = value;
    }

    /// <summary>
    /// FileOk handlers receive CancelEventArgs; setting Cancel to true keeps the dialog open
    /// instead of accepting the chosen file.
    /// </summary>
    internal static void AddFileDialogFileOkHandler(object target, object value)
    {
        ((FileDialog)target).FileOk += (CancelEventHandler)value;
    }
}

namespace GALDELIO.Core.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;

    /// <summary>
    /// This class represents the UI for the Transform operation
    /// </summary>
    public partial class FormTransform : OperationView
    {
        /// <summary>
        /// Returns the transparent color.
        /// </summary>
        internal static Color GetTransparentColor()
        {
            // Transparent has alpha 0. Setting it as a BackColor throws ArgumentException on a
            // control that does not support a transparent back color.
            return Color.Transparent;
        }

        /// <summary>
        /// Sets the back color of a control.
        /// </summary>
        internal static void SetBackColor(object e, Color g)
        {
            ((System.Windows.Forms.Control)(e)).BackColor = g;
        }

        /// <summary>
        /// Sets the font of a control.
        /// </summary>
        internal static void SetFont(object e, object g)
        {
            ((System.Windows.Forms.Control)(e)).Font = ((System.Drawing.Font)(g));
        }

        /// <summary>
        /// Returns the black color.
        /// </summary>
        internal static Color GetBlackColor()
        {
            // Color equality also compares names, so this named color is not equal to FromArgb(0,
            // 0, 0) even though the channels match. Compare with ToArgb when only the channels
            // matter.
            return Color.Black;
        }

        /// <summary>
        /// Sets the fore color of a control.
        /// </summary>
        internal static void SetForeColor(object e, Color g)
        {
            ((System.Windows.Forms.Control)(e)).ForeColor = g;
        }

        /// <summary>
        /// Sets whether a label is localizable.
        /// </summary>
        internal static void SetLabelIsLocalizable(object e, bool g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)(e)).IsLocalizable = g;
        }

        /// <summary>
        /// Sets the label type of a label.
        /// </summary>
        internal static void SetLabelType(
                    object e, 
                    GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)(e)).LabelType = g;
        }

        /// <summary>
        /// Sets the localization key of a label.
        /// </summary>
        internal static void SetLabelLocKey(object e, object g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)(e)).LocKey = ((string)(g));
        }

        /// <summary>
        /// Sets the name of a control.
        /// </summary>
        internal static void SetControlName(object e, object g)
        {
            ((System.Windows.Forms.Control)(e)).Name = ((string)(g));
        }

        /// <summary>
        /// Sets the tab index of a control.
        /// </summary>
        internal static void SetControlTabIndex(object e, int g)
        {
            ((System.Windows.Forms.Control)(e)).TabIndex = g;
        }

        /// <summary>
        /// Sets the text of a control.
        /// </summary>
        internal static void SetControlText(object e, object g)
        {
            ((System.Windows.Forms.Control)(e)).Text = ((string)(g));
        }

        /// <summary>
        /// Sets the text rendering hint of a label.
        /// </summary>
        internal static void SetLabelTextRendering(
                    object e, 
                    System.Drawing.Text.TextRenderingHint g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)(e)).theTextRendering = g;
        }

        /// <summary>
        /// Sets whether a label uses a scroll bar.
        /// </summary>
        internal static void SetLabelUseScrollBar(object e, bool g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)(e)).UseScrollBar = g;
        }

        /// <summary>
        /// Sets the visual theme of a label.
        /// </summary>
        internal static void SetLabelVisualTheme(
                    object e, 
                    GALDELIO.Core.UI.Common.CoreResources.StyleTheme g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)(e)).VisualTheme = g;
        }

        /// <summary>
        /// Sets the column span of a control in a table layout panel.
        /// </summary>
        internal static void SetTableColumnSpan(object e, object g, int m)
        {
            ((System.Windows.Forms.TableLayoutPanel)(e)).SetColumnSpan(((System.Windows.Forms.Control)(g)), m);
        }

        /// <summary>
        /// Sets the auto size mode of a panel.
        /// </summary>
        internal static void SetPanelAutoSizeMode(object e, System.Windows.Forms.AutoSizeMode g)
        {
            ((System.Windows.Forms.Panel)(e)).AutoSizeMode = g;
        }

        /// <summary>
        /// Sets the column count of a table layout panel.
        /// </summary>
        internal static void SetTableColumnCount(object e, int g)
        {
            ((System.Windows.Forms.TableLayoutPanel)(e)).ColumnCount = g;
        }

        /// <summary>
        /// Returns the column styles of a table layout panel.
        /// </summary>
        internal static object GetTableColumnStyles(object e)
        {
            // ColumnStyles is the panel's own collection, so styles added through AddColumnStyle
            // change the panel's layout. Styles are matched to columns by index, so the first
            // style added applies to column 0.
            return ((System.Windows.Forms.TableLayoutPanel)(e)).ColumnStyles;
        }

        /// <summary>
        /// Adds a column style to a column style collection.
        /// </summary>
        internal static int AddColumnStyle(object e, object g)
        {
            // Add returns the index of the new style, so the first style added to an empty
            // collection returns 0, the next 1.
            return ((System.Windows.Forms.TableLayoutColumnStyleCollection)(e)).Add(((System.Windows.Forms.ColumnStyle)(g)));
        }

        /// <summary>
        /// Returns the controls of a table layout panel.
        /// </summary>
        internal static object GetTableControls(object e)
        {
            // For a TableLayoutPanel this returns the TableLayoutControlCollection that
            // AddTableControl casts to. Passing a plain ControlCollection from another control
            // there throws InvalidCastException.
            return ((System.Windows.Forms.TableLayoutPanel)(e)).Controls;
        }

        /// <summary>
        /// Adds a control to a table layout control collection at the given cell.
        /// </summary>
        internal static void AddTableControl(object e, object g, int m, int o)
        {
            ((System.Windows.Forms.TableLayoutControlCollection)(e)).Add(((System.Windows.Forms.Control)(g)), m, o);
        }

        /// <summary>
        /// Sets the dock style of a control.
        /// </summary>
        internal static void SetDock(object e, System.Windows.Forms.DockStyle g)
        {
            ((System.Windows.Forms.Control)(e)).Dock = g;
        }

        /// <summary>
        /// Sets the row count of a table layout panel.
        /// </summary>
        internal static void SetTableRowCount(object e, int g)
        {
            ((System.Windows.Forms.TableLayoutPanel)(e)).RowCount = g;
        }

        /// <summary>
        /// Returns the row styles of a table layout panel.
        /// </summary>
        internal static object GetTableRowStyles(object e)
        {
            // RowStyles is the panel's own collection, and styles apply to rows by index in the
            // order they are added.
            return ((System.Windows.Forms.TableLayoutPanel)(e)).RowStyles;
        }

        /// <summary>
        /// Adds a row style to a row style collection.
        /// </summary>
        internal static int AddRowStyle(object e, object g)
        {
            // The returned index counts from 0 in insertion order, so the third row style added
            // returns 2.
            return ((System.Windows.Forms.TableLayoutRowStyleCollection)(e)).Add(((System.Windows.Forms.RowStyle)(g)));
        }

        /// <summary>
        /// Returns the white color.
        /// </summary>
        internal static Color GetWhiteColor()
        {
            // This named color is not equal to FromArgb(255, 255, 255) under Color equality,
            // because the name is compared too.
            return Color.White;
        }

        /// <summary>
        /// Creates a color from red, green and blue components.
        /// </summary>
        internal static Color ColorFromRgb(int e, int g, int m)
        {
            // FromArgb with three components always yields alpha 255, so (0, 120, 215) gives a
            // fully opaque color. Any component outside 0 to 255 throws ArgumentException.
            return System.Drawing.Color.FromArgb(e, g, m);
        }

        /// <summary>
        /// Sets the bottom gradient color of a tab control.
        /// </summary>
        internal static void SetTabControlGradientBottom(object e, System.Drawing.Color g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl)(e)).GradientBottom = g;
        }

        /// <summary>
        /// Sets the top gradient color of a tab control.
        /// </summary>
        internal static void SetTabControlGradientTop(object e, System.Drawing.Color g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl)(e)).GradientTop = g;
        }

        /// <summary>
        /// Sets the selected index of a tab control.
        /// </summary>
        internal static void SetTabControlSelectedIndex(object e, int g)
        {
            ((System.Windows.Forms.TabControl)(e)).SelectedIndex = g;
        }

        /// <summary>
        /// Returns the system window color.
        /// </summary>
        internal static System.Drawing.Color GetWindowColor()
        {
            // This is a system color that follows the user's Windows settings, so its channel
            // values can differ between machines. It is also not equal to a FromArgb color with
            // the same channels.
            return System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Sets the back color of a tab control.
        /// </summary>
        internal static void SetTabControlBackColor(object e, System.Drawing.Color g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl)(e)).TabControlBackColor = g;
        }

        /// <summary>
        /// Sets the selected tab color of a tab control.
        /// </summary>
        internal static void SetTabSelectedColor(object e, System.Drawing.Color g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl)(e)).TabSelectedColor = g;
        }

        /// <summary>
        /// Sets the visual theme of a tab control.
        /// </summary>
        internal static void SetTabControlVisualTheme(
                    object e, 
                    GALDELIO.Core.UI.Common.CoreResources.StyleTheme g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl)(e)).VisualTheme = g;
        }

        /// <summary>
        /// Sets whether a tab page is localizable.
        /// </summary>
        internal static void SetTabPageIsLocalizable(object e, bool g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage)(e)).IsLocalizable = g;
        }

        /// <summary>
        /// Sets the location of a tab page.
        /// </summary>
        internal static void SetTabPageLocation(object e, System.Drawing.Point g)
        {
            ((System.Windows.Forms.TabPage)(e)).Location = g;
        }

        /// <summary>
        /// Sets the localization key of a tab page.
        /// </summary>
        internal static void SetTabPageLocKey(object e, object g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage)(e)).LocKey = ((string)(g));
        }

        /// <summary>
        /// Sets the padding of a control.
        /// </summary>
        internal static void SetPadding(object e, System.Windows.Forms.Padding g)
        {
            ((System.Windows.Forms.Control)(e)).Padding = g;
        }

        /// <summary>
        /// Sets the tab index of a tab page.
        /// </summary>
        internal static void SetTabPageTabIndex(object e, int g)
        {
            ((System.Windows.Forms.TabPage)(e)).TabIndex = g;
        }

        /// <summary>
        /// Sets whether a tab page uses the visual style back color.
        /// </summary>
        internal static void SetTabPageUseVisualStyleBackColor(object e, bool g)
        {
            ((System.Windows.Forms.TabPage)(e)).UseVisualStyleBackColor = g;
        }

        /// <summary>
        /// Sets the increment of a numeric input.
        /// </summary>
        internal static void SetNumericIncrement(
                    object e, 
                    double g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).Increment = g;
        }

        /// <summary>
        /// Sets the maximum of a numeric input.
        /// </summary>
        internal static void SetNumericMaximum(object e, double g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).Maximum = g;
        }

        /// <summary>
        /// Sets the measure type of a numeric input.
        /// </summary>
        internal static void SetNumericMeasureType(object e, GALDELIO.Core.Utility.MeasureType g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).MeasureType = g;
        }

        /// <summary>
        /// Sets the minimum of a numeric input.
        /// </summary>
        internal static void SetNumericMinimum(object e, double g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).Minimum = g;
        }

        /// <summary>
        /// Sets the suffix notation of a numeric input.
        /// </summary>
        internal static void SetNumericSuffixNotation(
                    object e, 
                    object g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).SuffixNotation = ((string)(g));
        }

        /// <summary>
        /// Sets the user value of a numeric input.
        /// </summary>
        internal static void SetNumericUserValue(
                    object e, 
                    double g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).UserValue = g;
        }

        /// <summary>
        /// Sets the value range type of a numeric input.
        /// </summary>
        internal static void SetNumericValueType(object e, GALDELIO.Core.Utility.ValueRangeType g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).ValueType = g;
        }

        /// <summary>
        /// Sets the disabled fore color of a radio button.
        /// </summary>
        internal static void SetRadioDisableForeColor(object e, System.Drawing.Color g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)(e)).DisableForeColor = g;
        }

        /// <summary>
        /// Sets the bottom gradient color of a radio button.
        /// </summary>
        internal static void SetRadioGradientBottom(object e, System.Drawing.Color g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)(e)).GradientBottom = g;
        }

        /// <summary>
        /// Sets the top gradient color of a radio button.
        /// </summary>
        internal static void SetRadioGradientTop(object e, System.Drawing.Color g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)(e)).GradientTop = g;
        }

        /// <summary>
        /// Sets whether a radio button is localizable.
        /// </summary>
        internal static void SetRadioIsLocalizable(object e, bool g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)(e)).IsLocalizable = g;
        }

        /// <summary>
        /// Sets the localization key of a radio button.
        /// </summary>
        internal static void SetRadioLocKey(object e, object g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)(e)).LocKey = ((string)(g));
        }

        /// <summary>
        /// Sets the text rendering hint of a radio button.
        /// </summary>
        internal static void SetRadioTextRendering(
                    object e, 
                    System.Drawing.Text.TextRenderingHint g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)(e)).TextRendering = g;
        }

        /// <summary>
        /// Sets whether a button uses the visual style back color.
        /// </summary>
        internal static void SetButtonUseVisualStyleBackColor(object e, bool g)
        {
            ((System.Windows.Forms.ButtonBase)(e)).UseVisualStyleBackColor = g;
        }

        /// <summary>
        /// Sets the visual theme of a radio button.
        /// </summary>
        internal static void SetRadioVisualTheme(
                    object e, 
                    GALDELIO.Core.UI.Common.CoreResources.StyleTheme g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton)(e)).VisualTheme = g;
        }

        /// <summary>
        /// Sets the checked state of a radio button.
        /// </summary>
        internal static void SetRadioChecked(object e, bool g)
        {
            ((System.Windows.Forms.RadioButton)(e)).Checked = g;
        }

        /// <summary>
        /// Sets the tab stop of a radio button.
        /// </summary>
        internal static void SetRadioTabStop(object e, bool g)
        {
            ((System.Windows.Forms.RadioButton)(e)).TabStop = g;
        }

        /// <summary>
        /// Sets whether an up-down control is read only.
        /// </summary>
        internal static void SetUpDownReadOnly(object e, bool g)
        {
            ((System.Windows.Forms.UpDownBase)(e)).ReadOnly = g;
        }

        /// <summary>
        /// Adds a handler to the CheckedChanged event of a radio button.
        /// </summary>
        internal static void AddRadioCheckedChanged(object e, object g)
        {
            ((System.Windows.Forms.RadioButton)(e)).CheckedChanged += ((System.EventHandler)(g));
        }

        /// <summary>
        /// Sets the row span of a control in a table layout panel.
        /// </summary>
        internal static void SetTableRowSpan(object e, object g, int m)
        {
            ((System.Windows.Forms.TableLayoutPanel)(e)).SetRowSpan(((System.Windows.Forms.Control)(g)), m);
        }

        /// <summary>
        /// Sets the auto scale dimensions of a container control.
        /// </summary>
        internal static void SetAutoScaleDimensions(object e, System.Drawing.SizeF g)
        {
            ((System.Windows.Forms.ContainerControl)(e)).AutoScaleDimensions = g;
        }

        /// <summary>
        /// Sets the auto scale mode of a container control.
        /// </summary>
        internal static void SetAutoScaleMode(
                    object e, 
                    System.Windows.Forms.AutoScaleMode g)
        {
            ((System.Windows.Forms.ContainerControl)(e)).AutoScaleMode = g;
        }

        /// <summary>
        /// Sets the cancel button of a form.
        /// </summary>
        internal static void SetFormCancelButton(
                    object e, 
                    object g)
        {
            ((System.Windows.Forms.Form)(e)).CancelButton = ((System.Windows.Forms.IButtonControl)(g));
        }

        /// <summary>
        /// Sets the client size of a form.
        /// </summary>
        internal static void SetFormClientSize(object e, System.Drawing.Size g)
        {
            ((System.Windows.Forms.Form)(e)).ClientSize = g;
        }

        /// <summary>
        /// Sets the localization key of a form.
        /// </summary>
        internal static void SetFormLocKey(object e, object g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)(e)).LocKey = ((string)(g));
        }

        /// <summary>
        /// Sets the name of a form.
        /// </summary>
        internal static void SetFormName(object e, object g)
        {
            ((System.Windows.Forms.Control)(e)).Name = ((string)(g));
        }

        /// <summary>
        /// Sets the dialog buttons shown by an operation view.
        /// </summary>
        internal static void SetShowDialogButtons(object e, object g)
        {
            ((GALDELIO.Core.UI.Common.OperationView)(e)).ShowDialogButtons = ((string)(g));
        }

        /// <summary>
        /// Resumes the layout of a control.
        /// </summary>
        internal static void ResumeControlLayout(object e, bool g)
        {
            ((System.Windows.Forms.Control)(e)).ResumeLayout(g);
        }

        /// <summary>
        /// Performs the layout of a control.
        /// </summary>
        internal static void PerformControlLayout(object e)
        {
            ((System.Windows.Forms.Control)(e)).PerformLayout();
        }

        /// <summary>
        /// Ends the initialization of a component.
        /// </summary>
        internal static void EndInitialization(object e)
        {
            ((System.ComponentModel.ISupportInitialize)(e)).EndInit();
        }

        /// <summary>
        /// Resumes the layout of a form.
        /// </summary>
        internal static void ResumeFormLayout(object e, bool g)
        {
            ((System.Windows.Forms.Control)(e)).ResumeLayout(g);
        }

        /// <summary>
        /// Performs the layout of a form.
        /// </summary>
        internal static void PerformFormLayout(object e)
        {
            ((System.Windows.Forms.Control)(e)).PerformLayout();
        }

        /// <summary>
        /// Combines two delegates.
        /// </summary>
        internal static object CombineDelegates(object e, object g)
        {
            // Delegate.Combine returns the other argument when one is null, and null when both
            // are. Otherwise the combined list runs e's targets first, then g's, so A combined
            // with B invokes A before B. The caller must cast the result back to the delegate type
            // it needs.
            return System.Delegate.Combine(((System.Delegate)(e)), ((System.Delegate)(g)));
        }

        /// <summary>
        /// Removes a delegate from another.
        /// </summary>
        internal static object RemoveDelegate(object e, object g)
        {
            // Delegate.Remove takes the last occurrence of g's invocation list out of e. If g is
            // not found, e comes back unchanged. If nothing is left, the result is null, so a
            // caller must check for null before invoking it. For example, the list A, B, A minus A
            // gives A, B.
            return System.Delegate.Remove(((System.Delegate)(e)), ((System.Delegate)(g)));
        }

        /// <summary>
        /// Invokes the runtime helper.
        /// </summary>
        internal static void InvokeRuntimeHelper()
        {
            ejJ8JWVmEnpGd95ZAx.ecgRduZgpGRgX8i3QU.PmQqy47zsL1NG();
        }

        /// <summary>
        /// Localizes a form.
        /// </summary>
        internal static bool LocalizeForm(object e)
        {
            // e must be a CProBaseForm or a subclass of it. Any other object throws
            // InvalidCastException, and the bool from LocalizeObject is passed back unchanged.
            return ((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)(e)).LocalizeObject();
        }

        /// <summary>
        /// Returns the tab pages of a tab control.
        /// </summary>
        internal static object GetTabPages(object e)
        {
            // TabPages returns the control's own collection, so RemoveTabPage, ClearTabPages and
            // AddTabPage act directly on the tabs shown. They expect exactly this object and throw
            // InvalidCastException on any other collection type.
            return ((System.Windows.Forms.TabControl)(e)).TabPages;
        }

        /// <summary>
        /// Removes a tab page from a tab page collection.
        /// </summary>
        internal static void RemoveTabPage(object e, object g)
        {
            ((System.Windows.Forms.TabControl.TabPageCollection)(e)).Remove(((System.Windows.Forms.TabPage)(g)));
        }

        /// <summary>
        /// Adds a handler to the ValueChanged event of a numeric input.
        /// </summary>
        internal static void AddNumericValueChanged(object e, object g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).ValueChanged += ((System.EventHandler)(g));
        }

        /// <summary>
        /// Clears a tab page collection.
        /// </summary>
        internal static void ClearTabPages(object e)
        {
            ((System.Windows.Forms.TabControl.TabPageCollection)(e)).Clear();
        }

        /// <summary>
        /// Adds a tab page to a tab page collection.
        /// </summary>
        internal static void AddTabPage(object e, object g)
        {
            ((System.Windows.Forms.TabControl.TabPageCollection)(e)).Add(((System.Windows.Forms.TabPage)(g)));
        }

        /// <summary>
        /// Resumes the layout of a control.
        /// </summary>
        internal static void ResumeLayoutDefault(object e)
        {
            ((System.Windows.Forms.Control)(e)).ResumeLayout();
        }

        /// <summary>
        /// Returns the selected tab of a tab control.
        /// </summary>
        internal static object GetSelectedTab(object e)
        {
            // SelectedTab is null when the tab control holds no pages, so callers must handle a
            // null result.
            return ((System.Windows.Forms.TabControl)(e)).SelectedTab;
        }

        /// <summary>
        /// Returns the checked state of a radio button.
        /// </summary>
        internal static bool GetRadioChecked(object e)
        {
            // Inside a CheckedChanged handler this already reports the new state.
            return ((System.Windows.Forms.RadioButton)(e)).Checked;
        }

        /// <summary>
        /// Translates a text.
        /// </summary>
        internal static object Translate(object e, object g)
        {
            // e is cast to string, so a non-string key throws InvalidCastException. g is passed on
            // unchanged.
            return GALDELIO.Core.Utility.TranslationController.tr(((string)(e)), g);
        }

        /// <summary>
        /// Shows an operation view.
        /// </summary>
        internal static void ShowOperationView(object e, object g)
        {
            ((GALDELIO.Core.UI.Common.OperationView)(e)).ShowView(((System.Windows.Forms.IWin32Window)(g)));
        }

        /// <summary>
        /// Activates an operation view.
        /// </summary>
        internal static void ActivateOperationView(object e)
        {
            ((GALDELIO.Core.UI.Common.OperationView)(e)).ActivateView();
        }

        /// <summary>
        /// Formats a translated text.
        /// </summary>
        internal static object FormatTranslation(object e, object g, object m)
        {
            // m must be null or an object array. A string[] passes through array covariance, but
            // an int[] throws InvalidCastException. The format text e is cast to string, and g is
            // passed on unchanged.
            return GALDELIO.Core.Utility.TranslationController.format(((System.String)(e)), g, ((object[])(m)));
        }

        /// <summary>
        /// Sets whether a control is enabled.
        /// </summary>
        internal static void SetEnabled(object e, bool g)
        {
            ((System.Windows.Forms.Control)(e)).Enabled = g;
        }

        /// <summary>
        /// Returns the length of a string.
        /// </summary>
        internal static int GetStringLength(object e)
        {
            // A null e passes the cast and then throws NullReferenceException on Length. A
            // non-string object throws InvalidCastException.
            return ((string)(e)).Length;
        }

        /// <summary>
        /// Returns a part of a string.
        /// </summary>
        internal static object GetSubstring(object e, int g, int m)
        {
            // Substring throws ArgumentOutOfRangeException when g or m is negative or g + m
            // exceeds the length. For the nine-character "Transform", (0, 5) gives "Trans" and (5,
            // 5) throws. A null e throws NullReferenceException.
            return ((string)(e)).Substring(g, m);
        }

        /// <summary>
        /// Concatenates two strings.
        /// </summary>
        internal static object ConcatStrings(object e, object g)
        {
            // String.Concat treats a null argument as empty, so "X" joined with null gives "X". A
            // non-string argument throws InvalidCastException before Concat runs.
            return System.String.Concat(((string)(e)), ((string)(g)));
        }

        /// <summary>
        /// Returns the font of a control.
        /// </summary>
        internal static object GetFont(object e)
        {
            // Font is an ambient property, so a control without its own font returns its parent's
            // font.
            return ((System.Windows.Forms.Control)(e)).Font;
        }

        /// <summary>
        /// Returns the value of a numeric input.
        /// </summary>
        internal static double GetNumericValue(object e)
        {
            // This reads Value, which is a separate property from the UserValue written by
            // SetNumericUserValue.
            return ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).Value;
        }

        /// <summary>
        /// Sets the X coordinate of a 3D point.
        /// </summary>
        internal static void SetPointX(object e, double g)
        {
            ((GALDELIO.Core.Utility.Point3D)(e)).X = g;
        }

        /// <summary>
        /// Sets the Y coordinate of a 3D point.
        /// </summary>
        internal static void SetPointY(object e, double g)
        {
            ((GALDELIO.Core.Utility.Point3D)(e)).Y = g;
        }

        /// <summary>
        /// Sets the Z coordinate of a 3D point.
        /// </summary>
        internal static void SetPointZ(object e, double g)
        {
            ((GALDELIO.Core.Utility.Point3D)(e)).Z = g;
        }

        /// <summary>
        /// Returns the X coordinate of a 3D point.
        /// </summary>
        internal static double GetPointX(object e)
        {
            // A null e throws NullReferenceException, and any object that is not a Point3D throws
            // InvalidCastException.
            return ((GALDELIO.Core.Utility.Point3D)(e)).X;
        }

        /// <summary>
        /// Sets the value of a numeric input.
        /// </summary>
        internal static void SetNumericValue(object e, double g)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)(e)).Value = g;
        }

        /// <summary>
        /// Returns the Y coordinate of a 3D point.
        /// </summary>
        internal static double GetPointY(object e)
        {
            // The same cast rules as GetPointX apply: null throws NullReferenceException, and any
            // other type throws InvalidCastException.
            return ((GALDELIO.Core.Utility.Point3D)(e)).Y;
        }

        /// <summary>
        /// Returns the Z coordinate of a 3D point.
        /// </summary>
        internal static double GetPointZ(object e)
        {
            // The same cast rules as GetPointX apply: null throws NullReferenceException, and any
            // other type throws InvalidCastException.
            return ((GALDELIO.Core.Utility.Point3D)(e)).Z;
        }

        /// <summary>
        /// Returns whether a font is bold.
        /// </summary>
        internal static bool IsFontBold(object e)
        {
            // Bold is true only when the font's style includes the Bold flag, whatever other style
            // flags are set.
            return ((System.Drawing.Font)(e)).Bold;
        }

        /// <summary>
        /// Sets the X coordinate of a 2D point.
        /// </summary>
        internal static void SetPoint2DX(object e, double g)
        {
            ((GALDELIO.Core.Utility.Point2D)(e)).X = g;
        }
    }
}

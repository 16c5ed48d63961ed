/*
 * Wraps single WinForms and GALDELIO control operations as static helpers that take their targets
 * as object, cast them to the concrete type, and then make one property set, method call,
 * collection access or event subscription. No helper holds state, so each result depends only on
 * the objects passed in. The casts decide correctness: a target of the wrong type throws
 * InvalidCastException, and a null target throws NullReferenceException as soon as a member is
 * used on it. Several helpers only make sense in sequence, such as SuspendLayout before style
 * changes and ResumeLayout after them, or GetEnumerator, MoveNext, Current and then Dispose when
 * walking a collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlCreateGeom : CProUserControlPanel
    {
        /// <summary>
        /// Every helper in this class carries NoInlining, so the JIT keeps each one as a real call
        /// instead of folding its body into the caller. This one takes no arguments, reads no
        /// member of this class and returns nothing. Its whole effect is the single parameterless
        /// static call it makes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeRuntimeInitialization()
        {
            ejJ8JWVmEnpGd95ZAx.ecgRduZgpGRgX8i3QU.Rv6c7DMzbImgF();
        }

        /// <summary>
        /// Returns the combo box's own ObjectCollection, so AddComboBoxItem, ClearComboItems,
        /// AddComboItemRange and GetComboItemsEnumerator called on the result change or read the
        /// box's list directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetComboBoxItems(object comboBox)
        {
            return ((System.Windows.Forms.ComboBox)comboBox).Items;
        }

        /// <summary>
        /// Returns the index at which the item landed. When the combo box is sorted, that is its
        /// sorted position rather than the old count. Adding null throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int AddComboBoxItem(object items, object item)
        {
            return ((System.Windows.Forms.ComboBox.ObjectCollection)items).Add(item);
        }

        /// <summary>
        /// Setting Checked to true on a RadioButton with AutoCheck on unchecks the other AutoCheck
        /// radio buttons in the same parent, so only one per group stays set. Setting it to false
        /// changes only this button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRadioButtonChecked(object radioButton, bool value)
        {
            ((System.Windows.Forms.RadioButton)radioButton).Checked = value;
        }

        /// <summary>
        /// True sets CheckState to Checked and false sets it to Unchecked, so an Indeterminate
        /// state is lost on either write.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCheckBoxChecked(object checkBox, bool value)
        {
            ((System.Windows.Forms.CheckBox)checkBox).Checked = value;
        }

        /// <summary>
        /// Subscribes the handler to Point2D.Modified. A delegate of another type fails the
        /// EventHandler cast before anything is subscribed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddPointModifiedHandler(object point, object handler)
        {
            ((GALDELIO.Core.Utility.Point2D)point).Modified += (System.EventHandler)handler;
        }

        /// <summary>
        /// Because the call is not inlined, a caller that branches on this result still makes the
        /// call at run time, and the JIT cannot drop the other branch. The result itself is always
        /// true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        /// <summary>
        /// Constant counterpart of AlwaysTrue: it always returns false and is likewise kept as a
        /// real call, so a branch on it stays in the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Raises the control's layout-suspend count. Layout stays deferred until resume calls
        /// bring the count back to zero, so every call here needs one matching resume or the
        /// control stops laying out its children.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((System.Windows.Forms.Control)control).SuspendLayout();
        }

        /// <summary>
        /// Hiding a control hides its children as well, and a hidden control takes no space in
        /// docking or table layout until it is shown again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object control, bool value)
        {
            ((System.Windows.Forms.Control)control).Visible = value;
        }

        /// <summary>
        /// Returns the table's own column style collection, which GetColumnStyleAt and
        /// AddColumnStyle then work on directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTableColumnStyles(object table)
        {
            return ((System.Windows.Forms.TableLayoutPanel)table).ColumnStyles;
        }

        /// <summary>
        /// The index is zero-based, and an index outside the collection throws instead of returning
        /// null. The result is a ColumnStyle, ready for SetLayoutStyleSizeType and
        /// SetColumnStyleWidth.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetColumnStyleAt(object columnStyles, int index)
        {
            return ((System.Windows.Forms.TableLayoutColumnStyleCollection)columnStyles)[index];
        }

        /// <summary>
        /// SizeType decides how the width number is read. With Absolute, a Width of 120 means 120
        /// pixels. With Percent, it is a share of the space left after absolute and auto-sized
        /// columns. With AutoSize, the number is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLayoutStyleSizeType(object style, System.Windows.Forms.SizeType value)
        {
            ((System.Windows.Forms.TableLayoutStyle)style).SizeType = value;
        }

        /// <summary>
        /// The width is stored as given and read according to the style's SizeType. For example,
        /// two Percent columns of 25 and 75 split the free space one to three. A negative width
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColumnStyleWidth(object columnStyle, float value)
        {
            ((System.Windows.Forms.ColumnStyle)columnStyle).Width = value;
        }

        /// <summary>
        /// Lowers the suspend count raised by SuspendControlLayout or SuspendLayoutOf. With
        /// performLayout true, a pending layout runs at once when the count reaches zero; with
        /// false, it waits for the next layout request.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((System.Windows.Forms.Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// The table's Controls collection is a TableLayoutControlCollection, which derives from
        /// ArrangedElementCollection, so the result can go straight to
        /// GetArrangedElementsEnumerator or AddTableControl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTableControls(object table)
        {
            return ((System.Windows.Forms.TableLayoutPanel)table).Controls;
        }

        /// <summary>
        /// Returns an enumerator positioned before the first element. MoveEnumeratorNext must
        /// return true before GetEnumeratorCurrent gives a usable element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetArrangedElementsEnumerator(object elements)
        {
            return ((System.Windows.Forms.Layout.ArrangedElementCollection)elements).GetEnumerator();
        }

        /// <summary>
        /// Returns the element at the enumerator's position as object. Read it only after
        /// MoveEnumeratorNext has returned true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).Current;
        }

        /// <summary>
        /// Returns the row stored for the control in the table's layout settings. That value is -1
        /// when no row was set and the table placed the control itself, so a walk over the Controls
        /// enumerator can meet -1 for such children.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetTableRow(object table, object control)
        {
            return ((System.Windows.Forms.TableLayoutPanel)table).GetRow((System.Windows.Forms.Control)control);
        }

        /// <summary>
        /// Returns false once the last element has been passed. The loop that reads
        /// GetEnumeratorCurrent must stop at that point.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MoveEnumeratorNext(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Calls Dispose through IDisposable, so an object that does not implement it fails the
        /// cast with InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((System.IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// Returns the control's own child collection. AddChildControl on that collection gives a
        /// control this parent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetChildControls(object control)
        {
            return ((System.Windows.Forms.Control)control).Controls;
        }

        /// <summary>
        /// A control that already has another parent is removed from it and moved here, since a
        /// control has only one parent. Adding it again to the same collection does not duplicate
        /// it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddChildControl(object controls, object control)
        {
            ((System.Windows.Forms.Control.ControlCollection)controls).Add((System.Windows.Forms.Control)control);
        }

        /// <summary>
        /// Reads the integer SelectedID. The target must be a ControlObjectComboBox, so a plain
        /// ComboBox fails the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetObjectComboSelectedId(object comboBox)
        {
            return ((GALDELIO.Core.UI.Common.ControlObjectComboBox)comboBox).SelectedID;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetObjectComboSelectedId(object comboBox, int value)
        {
            ((GALDELIO.Core.UI.Common.ControlObjectComboBox)comboBox).SelectedID = value;
        }

        /// <summary>
        /// Returns the selected entry, or null when nothing is selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetComboBoxSelectedItem(object comboBox)
        {
            return ((System.Windows.Forms.ComboBox)comboBox).SelectedItem;
        }

        /// <summary>
        /// Hands the cast tool to the static ToolClass.IsValid. A null tool passes the cast
        /// unchanged, so what null yields is decided inside IsValid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsToolValid(object tool)
        {
            return GALDELIO.Core.ToolLibrary.ToolClass.IsValid((GALDELIO.Core.ToolLibrary.ToolClass)tool);
        }

        /// <summary>
        /// Enumerates the combo box's items in list order, using the same MoveNext and Current
        /// helpers as the table walk.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetComboItemsEnumerator(object items)
        {
            return ((System.Windows.Forms.ComboBox.ObjectCollection)items).GetEnumerator();
        }

        /// <summary>
        /// Calls IsEqual on the first tool with the second as its argument, so the first must not
        /// be null. Together with GetComboItemsEnumerator and SetComboBoxSelectedItem, this lets a
        /// caller find the item matching a tool and select it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreToolsEqual(object tool, object other)
        {
            return ((GALDELIO.Core.ToolLibrary.ToolClass)tool).IsEqual((GALDELIO.Core.ToolLibrary.ToolClass)other);
        }

        /// <summary>
        /// Selecting an item through this setter also moves SelectedIndex, and it raises
        /// SelectedIndexChanged when the index changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetComboBoxSelectedItem(object comboBox, object item)
        {
            ((System.Windows.Forms.ComboBox)comboBox).SelectedItem = item;
        }

        /// <summary>
        /// The objects must arrive as a BaseDescriptorObject array. An array of a derived element
        /// type also passes the cast through array covariance, but a List does not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitObjectComboObjects(object comboBox, object objects)
        {
            ((GALDELIO.Core.UI.Common.ControlObjectComboBox)comboBox).InitObjects((GALDELIO.Core.Utility.BaseDescriptorObject[])objects);
        }

        /// <summary>
        /// Adds one descriptor at the given position. The range allowed for position is decided by
        /// ControlObjectComboBox.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddObjectComboObject(object comboBox, object descriptor, int position)
        {
            ((GALDELIO.Core.UI.Common.ControlObjectComboBox)comboBox).AddObject((GALDELIO.Core.Utility.BaseDescriptorObject)descriptor, position);
        }

        /// <summary>
        /// Empties the list, and the selection goes with it, so afterwards SelectedIndex is -1 and
        /// SelectedItem is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearComboItems(object items)
        {
            ((System.Windows.Forms.ComboBox.ObjectCollection)items).Clear();
        }

        /// <summary>
        /// Appends every entry in array order after the current ones. The range must be an object
        /// array (a string array also passes by covariance), and a null range throws
        /// ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddComboItemRange(object items, object range)
        {
            ((System.Windows.Forms.ComboBox.ObjectCollection)items).AddRange((object[])range);
        }

        /// <summary>
        /// -1 clears the selection, and any index below -1 or not below the item count throws
        /// ArgumentOutOfRangeException. For example, with 3 items the valid values are -1, 0, 1 and
        /// 2. A change raises SelectedIndexChanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetListSelectedIndex(object listControl, int value)
        {
            ((System.Windows.Forms.ListControl)listControl).SelectedIndex = value;
        }

        /// <summary>
        /// Disabling a container also blocks input to all its children, even though their own
        /// Enabled settings stay as they were.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object control, bool value)
        {
            ((System.Windows.Forms.Control)control).Enabled = value;
        }

        /// <summary>
        /// Returns one delegate whose invocation list runs first's targets and then second's, so
        /// combining a and b calls a, then b. If either argument is null the other is returned, and
        /// delegates of different types throw ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombineDelegates(object first, object second)
        {
            return System.Delegate.Combine((System.Delegate)first, (System.Delegate)second);
        }

        /// <summary>
        /// Removes the last occurrence of value's invocation list from source, so source a, b, a
        /// with value a gives a, b. If nothing remains the result is null, and if value is not
        /// found, source comes back unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RemoveDelegate(object source, object value)
        {
            return System.Delegate.Remove((System.Delegate)source, (System.Delegate)value);
        }

        /// <summary>
        /// Runs the handler synchronously on the calling thread. A null handler throws
        /// NullReferenceException, while null args is passed through as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeEventHandler(object handler, object sender, object args)
        {
            ((System.EventHandler)handler).Invoke(sender, (System.EventArgs)args);
        }

        /// <summary>
        /// Reads the current Checked flag, which is false for a radio button that another button in
        /// its group has just unchecked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsRadioButtonChecked(object radioButton)
        {
            return ((System.Windows.Forms.RadioButton)radioButton).Checked;
        }

        /// <summary>
        /// Calls Clear on the same Point2D instance, so every holder of that reference sees the
        /// cleared point.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearPoint(object point)
        {
            ((GALDELIO.Core.Utility.Point2D)point).Clear();
        }

        /// <summary>
        /// Reads the CProNumericUpDown value as a double, unlike the decimal of the standard
        /// NumericUpDown, so callers need no decimal conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetNumericValue(object numeric)
        {
            return ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).Value;
        }

        /// <summary>
        /// Writes the value as a double. How it relates to Minimum, Maximum and UserValue is
        /// handled inside CProNumericUpDown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericValue(object numeric, double value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).Value = value;
        }

        /// <summary>
        /// Invalidates the control and its children and repaints them at once, without waiting for
        /// the message loop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RefreshControl(object control)
        {
            ((System.Windows.Forms.Control)control).Refresh();
        }

        /// <summary>
        /// The answer comes from Point2D.IsValid. Callers about to read X and Y through GetPointX
        /// and GetPointY can check it first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsPointValid(object point)
        {
            return ((GALDELIO.Core.Utility.Point2D)point).IsValid();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetPointX(object point)
        {
            return ((GALDELIO.Core.Utility.Point2D)point).X;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetPointY(object point)
        {
            return ((GALDELIO.Core.Utility.Point2D)point).Y;
        }

        /// <summary>
        /// Sets X and Y in a single SetCoords call rather than as two separate writes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPointCoords(object point, double x, double y)
        {
            ((GALDELIO.Core.Utility.Point2D)point).SetCoords(x, y);
        }

        /// <summary>
        /// Returns true for both the Checked and the Indeterminate states, so an indeterminate
        /// three-state box reads as checked here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsCheckBoxChecked(object checkBox)
        {
            return ((System.Windows.Forms.CheckBox)checkBox).Checked;
        }

        /// <summary>
        /// Returns false when the control or any of its parents is disabled, even if the control's
        /// own flag was set to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsControlEnabled(object control)
        {
            return ((System.Windows.Forms.Control)control).Enabled;
        }

        /// <summary>
        /// When disposing is false the call does nothing. When it is true, the ContainerControl and
        /// the child controls it contains are disposed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeContainer(object container, bool disposing)
        {
            // Dispose(bool) is protected; from outside only the managed path (Dispose()) can run.
            if (disposing)
                ((System.Windows.Forms.ContainerControl)container).Dispose();
        }

        /// <summary>
        /// Defers initialization work until EndInit is called on the same component, so each
        /// BeginInit must be paired with an EndInit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BeginComponentInit(object component)
        {
            ((System.ComponentModel.ISupportInitialize)component).BeginInit();
        }

        /// <summary>
        /// Same operation as SuspendControlLayout: both raise one suspend count, and each needs its
        /// own resume.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendLayoutOf(object control)
        {
            ((System.Windows.Forms.Control)control).SuspendLayout();
        }

        /// <summary>
        /// With AutoSize on, the control sizes itself to its content, so a size set through
        /// SetControlSize can be overridden at layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlAutoSize(object control, bool value)
        {
            ((System.Windows.Forms.Control)control).AutoSize = value;
        }

        /// <summary>
        /// AutoSizeMode acts only while AutoSize is true. GrowOnly never shrinks below the set
        /// size, while GrowAndShrink fits the content exactly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPanelAutoSizeMode(object panel, System.Windows.Forms.AutoSizeMode value)
        {
            ((System.Windows.Forms.Panel)panel).AutoSizeMode = value;
        }

        /// <summary>
        /// Color.Transparent has an alpha of 0. SetControlBackColor throws ArgumentException with
        /// it on a control whose style does not support a transparent back color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetTransparentColor()
        {
            return System.Drawing.Color.Transparent;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlBackColor(object control, System.Drawing.Color value)
        {
            ((System.Windows.Forms.Control)control).BackColor = value;
        }

        /// <summary>
        /// ColumnCount and the number of column styles are kept separately. Setting 3 columns while
        /// only 2 styles exist leaves the third column without a style of its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTableColumnCount(object table, int value)
        {
            ((System.Windows.Forms.TableLayoutPanel)table).ColumnCount = value;
        }

        /// <summary>
        /// Returns the index of the added style; the first style added to an empty collection gets
        /// 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int AddColumnStyle(object columnStyles, object columnStyle)
        {
            return ((System.Windows.Forms.TableLayoutColumnStyleCollection)columnStyles).Add((System.Windows.Forms.ColumnStyle)columnStyle);
        }

        /// <summary>
        /// Places the control in a zero-based cell, so column 1, row 0 is the second column of the
        /// first row. Passing -1 for both lets the table pick the next free cell.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddTableControl(object controls, object control, int column, int row)
        {
            ((System.Windows.Forms.TableLayoutControlCollection)controls).Add((System.Windows.Forms.Control)control, column, row);
        }

        /// <summary>
        /// A Dock value other than None takes over from Anchor, and the control then fills its
        /// parent or sticks to the chosen edge.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlDock(object control, System.Windows.Forms.DockStyle value)
        {
            ((System.Windows.Forms.Control)control).Dock = value;
        }

        /// <summary>
        /// Location is the top-left corner in the parent's client coordinates. Dock, Anchor or a
        /// table cell can move the control again on the next layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object control, System.Drawing.Point value)
        {
            ((System.Windows.Forms.Control)control).Location = value;
        }

        /// <summary>
        /// A value that is not a string fails the cast, while null passes it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object value)
        {
            ((System.Windows.Forms.Control)control).Name = (string)value;
        }

        /// <summary>
        /// RowCount, like ColumnCount, is kept apart from the row style collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTableRowCount(object table, int value)
        {
            ((System.Windows.Forms.TableLayoutPanel)table).RowCount = value;
        }

        /// <summary>
        /// Returns the table's own row styles, which AddRowStyle appends to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTableRowStyles(object table)
        {
            return ((System.Windows.Forms.TableLayoutPanel)table).RowStyles;
        }

        /// <summary>
        /// Returns the index of the new style. The style at index n applies to row n, counting from
        /// zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int AddRowStyle(object rowStyles, object rowStyle)
        {
            return ((System.Windows.Forms.TableLayoutRowStyleCollection)rowStyles).Add((System.Windows.Forms.RowStyle)rowStyle);
        }

        /// <summary>
        /// The size can be changed again by AutoSize, Dock or the table during layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object control, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Control)control).Size = value;
        }

        /// <summary>
        /// A negative tab index throws ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object control, int value)
        {
            ((System.Windows.Forms.Control)control).TabIndex = value;
        }

        /// <summary>
        /// Setting Anchor clears any Dock on the control. The named edges keep a fixed distance
        /// from the parent's edges when the parent resizes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlAnchor(object control, System.Windows.Forms.AnchorStyles value)
        {
            ((System.Windows.Forms.Control)control).Anchor = value;
        }

        /// <summary>
        /// Children that do not set a font of their own inherit this one, because Font is an
        /// ambient property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object control, object value)
        {
            ((System.Windows.Forms.Control)control).Font = (System.Drawing.Font)value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetBlackColor()
        {
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// ForeColor is ambient too, so children without their own value inherit it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlForeColor(object control, System.Drawing.Color value)
        {
            ((System.Windows.Forms.Control)control).ForeColor = value;
        }

        /// <summary>
        /// The target must be a CProLabel, so a standard Label fails the cast. The same holds for
        /// every label helper that follows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelLocalizable(object label, bool value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)label).IsLocalizable = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelType(object label, GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)label).LabelType = value;
        }

        /// <summary>
        /// LocKey takes a string; a value of another type fails the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelLocKey(object label, object value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)label).LocKey = (string)value;
        }

        /// <summary>
        /// A value that is not a string fails the cast. On a GroupBox, this text is shown as its
        /// header.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object value)
        {
            ((System.Windows.Forms.Control)control).Text = (string)value;
        }

        /// <summary>
        /// theTextRendering is written directly as a field, not through a property, so no setter
        /// code runs on the label.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelTextRendering(object label, System.Drawing.Text.TextRenderingHint value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)label).theTextRendering = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelUseScrollBar(object label, bool value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)label).UseScrollBar = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelVisualTheme(object label, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)label).VisualTheme = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhiteColor()
        {
            return System.Drawing.Color.White;
        }

        /// <summary>
        /// Increment, Maximum, Minimum, MeasureType, UserValue and ValueType are written straight
        /// through to CProNumericUpDown, each after the same cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericIncrement(object numeric, double value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).Increment = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericMaximum(object numeric, double value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).Maximum = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericMeasureType(object numeric, GALDELIO.Core.Utility.MeasureType value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).MeasureType = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericMinimum(object numeric, double value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).Minimum = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericUserValue(object numeric, double value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).UserValue = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericValueType(object numeric, GALDELIO.Core.Utility.ValueRangeType value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).ValueType = value;
        }

        /// <summary>
        /// Subscribes to the CProNumericUpDown ValueChanged event; a delegate of another type fails
        /// the EventHandler cast first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddNumericValueChangedHandler(object numeric, object handler)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).ValueChanged += (System.EventHandler)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNumericVisualTheme(object numeric, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)numeric).VisualTheme = value;
        }

        /// <summary>
        /// The span must be at least 1, and a lower value throws ArgumentOutOfRangeException. A
        /// span of 2 on a control in column 1 covers columns 1 and 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTableColumnSpan(object table, object control, int span)
        {
            ((System.Windows.Forms.TableLayoutPanel)table).SetColumnSpan((System.Windows.Forms.Control)control, span);
        }

        /// <summary>
        /// With OwnerDrawFixed or OwnerDrawVariable, the box relies on DrawItem handlers to paint
        /// its items, while Normal lets the system draw them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetComboBoxDrawMode(object comboBox, System.Windows.Forms.DrawMode value)
        {
            ((System.Windows.Forms.ComboBox)comboBox).DrawMode = value;
        }

        /// <summary>
        /// DropDownList allows choosing only from the list, while DropDown also accepts typed text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetComboBoxDropDownStyle(object comboBox, System.Windows.Forms.ComboBoxStyle value)
        {
            ((System.Windows.Forms.ComboBox)comboBox).DropDownStyle = value;
        }

        /// <summary>
        /// FormattingEnabled lets the Format event and FormatString shape how each item's text is
        /// shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetListFormattingEnabled(object listControl, bool value)
        {
            ((System.Windows.Forms.ListControl)listControl).FormattingEnabled = value;
        }

        /// <summary>
        /// Unlike the other combo helpers, this one casts to CProComboBox, so a plain ComboBox
        /// fails here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetComboBoxVisualTheme(object comboBox, GALDELIO.Core.UI.Common.CoreResources.StyleTheme value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox)comboBox).VisualTheme = value;
        }

        /// <summary>
        /// SelectedIndexChanged fires for changes made in code, such as through
        /// SetListSelectedIndex or SetComboBoxSelectedItem, and not only for choices made by the
        /// user.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddComboBoxSelectedIndexChangedHandler(object comboBox, object handler)
        {
            ((System.Windows.Forms.ComboBox)comboBox).SelectedIndexChanged += (System.EventHandler)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxAutoSizeMode(object groupBox, System.Windows.Forms.AutoSizeMode value)
        {
            ((System.Windows.Forms.GroupBox)groupBox).AutoSizeMode = value;
        }

        /// <summary>
        /// Alpha is fixed at 255, and each component must lie between 0 and 255 or
        /// ArgumentException is thrown. For example, 0, 128, 255 gives an opaque blue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color ColorFromRgb(int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// BorderColor, DisableColor and FrameColor belong to CProGroupBox, so these three helpers
        /// need that type and not a plain GroupBox.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxBorderColor(object groupBox, System.Drawing.Color value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)groupBox).BorderColor = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxDisableColor(object groupBox, System.Drawing.Color value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)groupBox).DisableColor = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxFrameColor(object groupBox, System.Drawing.Color value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)groupBox).FrameColor = value;
        }

        /// <summary>
        /// As on CProLabel, IsLocalizable and LocKey are written by separate helpers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxLocalizable(object groupBox, bool value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)groupBox).IsLocalizable = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxLocKey(object groupBox, object value)
        {
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)groupBox).LocKey = (string)value;
        }

        /// <summary>
        /// Padding is the inner space between the control's edge and its content or children.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlPadding(object control, System.Windows.Forms.Padding value)
        {
            ((System.Windows.Forms.Control)control).Padding = value;
        }

        /// <summary>
        /// Decides whether the Tab key can stop on the group box itself, separately from the
        /// controls inside it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxTabStop(object groupBox, bool value)
        {
            ((System.Windows.Forms.GroupBox)groupBox).TabStop = value;
        }
    }
}

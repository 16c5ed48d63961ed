/*
 * Applies Windows Forms UI changes (property grid selection, text, enabled state, values, checked
 * state, colors, visibility, tab pages, showing forms) from any thread. Most helpers check
 * InvokeRequired on a control. If the caller is on another thread, the helper hands a delegate
 * back to itself to Control.Invoke, which blocks until the control's owning thread has run it. On
 * that second pass InvokeRequired is false, so the change happens directly. Where the target is a
 * PropertyGrid, ComboBox, ToolStripItem or check button, a separate control passed in decides the
 * thread, and the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.UI
{
  /// <summary>
  /// You cannot use self build methods from a worker thread to perform ui-changes! 
  /// This is error-prone and will fail if you change the functions later.
  /// Example:
  /// SetPropertyGridObject(this, this.propertyGrid1, this.fileInfo_);
  /// </summary>
  public static class ThreadSafeAccess
  {
    /// <summary>
    /// Each private delegate matches its method's signature exactly, so the method can pass itself
    /// to Invoke and re-enter on the UI thread with the same arguments.
    /// </summary>
    private delegate void SetPropertyGridObjectCallback(Control theControl, PropertyGrid thePropertyGrid, object theValue);
    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetPropertyGridObject(Control theControl, PropertyGrid thePropertyGrid, object theValue)
    {
      // The thread test uses theControl, not the grid, so theControl must belong to the same UI
      // thread as thePropertyGrid.
      if (theControl.InvokeRequired)
      {
        var d = new SetPropertyGridObjectCallback(SetPropertyGridObject);
        theControl.Invoke(d, new object[] { theControl, thePropertyGrid, theValue });
      }
      else
      {
        thePropertyGrid.SelectedObject = theValue;
      }
    }

    private delegate void SetPropertyGridObjectsCallback(Control theControl, PropertyGrid thePropertyGrid, params object[] theValues);
    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetPropertyGridObjects(Control theControl, PropertyGrid thePropertyGrid, params object[] theValues)
    {
      if (theControl.InvokeRequired)
      {
        var d = new SetPropertyGridObjectsCallback(SetPropertyGridObjects);
        // theValues goes in as a single element of the argument array, so it reaches the
        // re-entered call as the params array itself rather than being spread out.
        theControl.Invoke(d, new object[] { theControl, thePropertyGrid, theValues });
      }
      else
      {
        thePropertyGrid.SelectedObjects = theValues;
      }
    }

    public delegate void ParameterlessVoidFunctionDelegate();

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SafeShow(this Form theForm)
    {
        if (theForm.InvokeRequired)
        {
          // The parameterless delegate type makes the method group bind to the Show() overload
          // without an owner.
          var d = new ParameterlessVoidFunctionDelegate(theForm.Show);
          theForm.Invoke(d);
        }
        else
        {
          theForm.Show();
        }
    }

    public delegate void FormShowDelegate(IWin32Window theWindowOwner);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SafeShow(this Form theForm, IWin32Window theWindowOwner)
    {
      if (theForm.InvokeRequired)
      {
        // The FormShowDelegate signature selects the Show(IWin32Window) overload.
        var d = new FormShowDelegate(theForm.Show);
        theForm.Invoke(d, new object[] {theWindowOwner});
        // A second Invoke repaints the form on its owning thread, and DoEvents then processes
        // pending messages on the calling thread before returning.
        theForm.Invoke(new Action(() => theForm.Refresh()));
        Application.DoEvents();
      }
      else
      {
        theForm.Show(theWindowOwner);
      }
    }

    private delegate void SetControlTextDelegate(Control theObject, string theText);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetControlText(this Control theObject, string theText)
    {
      if (theObject.InvokeRequired)
      {
        var d = new SetControlTextDelegate(SetControlText);
        theObject.Invoke(d, new object[] { theObject, theText });
      }
      else
      {
        theObject.Text = theText;
      }
    }

    public delegate DialogResult ShowDialogDelegate(IWin32Window theOwner);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DialogResult ShowDialog(Form theForm, IWin32Window theWindowOwner)
    {
      // A null form yields DialogResult.None instead of throwing, which the caller cannot tell
      // apart from a failed cross-thread result.
      if (theForm == null)
      {
        return DialogResult.None;
      }

      if (theForm.InvokeRequired)
      {
        var d = new ShowDialogDelegate(theForm.ShowDialog);
        // Invoke returns the dialog's result boxed as object, and it blocks the worker until the
        // modal dialog closes.
        object res = theForm.Invoke(d, new object[] { theWindowOwner });
        // Anything other than a boxed DialogResult, such as null, falls back to None.
        if (res is DialogResult)
        {
          return (DialogResult)res;
        }

        return DialogResult.None;
      }

      return theForm.ShowDialog(theWindowOwner);
    }

    private delegate void SetComboBoxSelectedItemDelegate(Control theControlToInvoke, ComboBox theComboBox, object theSelectedItem);
    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetComboBoxSelectedItem(Control theControlToInvoke, ComboBox theComboBox, object theSelectedItem)
    {
      // theControlToInvoke, not the combo box, decides whether marshalling is needed, so the two
      // controls must share a UI thread.
      if (theControlToInvoke.InvokeRequired)
      {
        var d = new SetComboBoxSelectedItemDelegate(SetComboBoxSelectedItem);
        theControlToInvoke.Invoke(d, new object[] { theControlToInvoke, theComboBox, theSelectedItem });
      }
      else
      {
        theComboBox.SelectedItem = theSelectedItem;
      }
    }
    
    private delegate void SetComboBoxSelectablesDelegate(Control theControlToInvoke, ComboBox theComboBox, IEnumerable<object> theItems);
    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetComboBoxSelectables(Control theControlToInvoke, ComboBox theComboBox, IEnumerable<object> theItems)
    {
      if (theControlToInvoke.InvokeRequired)
      {
        var d = new SetComboBoxSelectablesDelegate(SetComboBoxSelectables);
        theControlToInvoke.Invoke(d, new object[] { theControlToInvoke, theComboBox, theItems });
      }
      else
      {
        // The items are replaced, not merged. An empty sequence leaves the box with no items, and
        // a lazy sequence is enumerated here on the UI thread.
        theComboBox.Items.Clear();
        foreach (var item in theItems)
        {
          theComboBox.Items.Add(item);
        }
      }
    }

    //*********************************************************************
    private delegate void SetControlEnabledDelegate(Control theObject, bool isEnabled);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetControlEnabled(this Control theObject, bool isEnabled)
    {
      if (theObject.InvokeRequired)
      {
        var d = new SetControlEnabledDelegate(SetControlEnabled);
        theObject.Invoke(d, new object[] { theObject, isEnabled });
      }
      else
      {
        theObject.Enabled = isEnabled;
      }
    }

    //*********************************************************************
    private delegate void SetNumericValueDelegate(NumericUpDown theObject, Decimal theValue);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetNumericValue(this NumericUpDown theObject, Decimal theValue)
    {
      if (theObject.InvokeRequired)
      {
        var d = new SetNumericValueDelegate(SetNumericValue);
        theObject.Invoke(d, new object[] { theObject, theValue });
      }
      else
      {
        // A NumericUpDown rejects a value outside Minimum..Maximum with
        // ArgumentOutOfRangeException, so a range set with SetNumericMinMax should come before the
        // value.
        theObject.Value = theValue;
      }
    }

    //*********************************************************************
    private delegate void SetNumericMinMaxDelegate(NumericUpDown theObject, Decimal theValueMin, Decimal theValueMax);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetNumericMinMax(this NumericUpDown theObject, Decimal theValueMin, Decimal theValueMax)
    {
      if (theObject.InvokeRequired)
      {
        var d = new SetNumericMinMaxDelegate(SetNumericMinMax);
        theObject.Invoke(d, new object[] { theObject, theValueMin, theValueMax });
      }
      else
      {
        // Order matters because NumericUpDown pushes the other bound along when one crosses it.
        // For example, with a range of 0..10 and new bounds of 20..30, setting Minimum to 20 first
        // raises Maximum to 20, and then Maximum becomes 30, giving 20..30. The current value is
        // clamped into the new range.
        theObject.Minimum = theValueMin;
        theObject.Maximum = theValueMax;
      }
    }

    //*********************************************************************
    private delegate void SetToolStripItemEnabledDelegate(Control theInvokingControl, ToolStripItem theObject, bool isEnabled);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetToolStripItemEnabled(Control theInvokingControl, ToolStripItem theObject, bool isEnabled)
    {
      // The ToolStripItem is not itself a Control, so the owning control passed in supplies the
      // thread check.
      if (theInvokingControl.InvokeRequired)
      {
        var d = new SetToolStripItemEnabledDelegate(SetToolStripItemEnabled);
        theInvokingControl.Invoke(d, new object[] { theInvokingControl, theObject, isEnabled });
      }
      else
      {
        theObject.Enabled = isEnabled;
      }
    }

    //*********************************************************************
    private delegate void SetCheckedStateDelegate(Control theInvokingControl, Control theButton, bool theCheckedState);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void setCheckedState(Control theInvokingControl, Control theButton, bool theCheckedState)
    {
      // This is kept private so the public overloads restrict callers to RadioButton or CheckBox
      // at compile time. Any other control type would fall through both branches and be left
      // unchanged.
      if (theInvokingControl.InvokeRequired)
      {
        var d = new SetCheckedStateDelegate(setCheckedState);
        theInvokingControl.Invoke(d, new object[] { theInvokingControl, theButton, theCheckedState });
      }
      else
      {
        // Checked is declared separately on CheckBox and RadioButton with no shared base member,
        // hence the type tests and casts.
        if (theButton is CheckBox)
        {
          ((CheckBox)theButton).Checked = theCheckedState;
        }
        else if (theButton is RadioButton)
        {
          ((RadioButton)theButton).Checked = theCheckedState;
        }
      }
    }

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetCheckedState(this Control theInvokingControl, RadioButton theButton, bool theCheckedState)
    {
      // Both public overloads only narrow the argument type and forward to the shared private
      // helper.
      setCheckedState(theInvokingControl, theButton, theCheckedState);
    }
    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetCheckedState(this Control theInvokingControl, CheckBox theButton, bool theCheckedState)
    {
      setCheckedState(theInvokingControl, theButton, theCheckedState);
    }

    //*********************************************************************
    private delegate void SetBackColorDelegate(Control theControl, Color theColor);

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetBackColor(Control theControl, Color theColor)
    {
      if (theControl.InvokeRequired)
      {
        var d = new SetBackColorDelegate(SetBackColor);
        theControl.Invoke(d, new object[] { theControl, theColor });
      }
      else
      {
        theControl.BackColor = theColor;
      }
    }

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetVisible(this Control theControl, bool theVisibility)
    {
      // A null control is ignored silently, and the re-entered call on the UI thread passes
      // through this check again.
      if (theControl == null)
      {
        return;
      }

      if (theControl.InvokeRequired)
      {
        // The cast to Action<Control, bool> picks this method group as the delegate, so no
        // separate delegate type is declared.
        theControl.Invoke((Action<Control, bool>) SetVisible, new object[] { theControl, theVisibility });
        return;
      }

      theControl.Visible = theVisibility;
    }

    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetTabPageAvailable(TabControl theControl, TabPage thePage, bool isAccesible)
    {
      if (theControl == null)
      {
        return;
      }

      if (theControl.InvokeRequired)
      {
        // This re-enters with the same three arguments. The null check above covers only the
        // TabControl, not thePage.
        theControl.Invoke((Action<TabControl, TabPage, bool>)SetTabPageAvailable, new object[] { theControl, thePage, isAccesible });
        return;
      }

      // The Contains tests make the method idempotent. Asking to show a page already present, or
      // to hide one already removed, changes nothing and skips the Update call.
      if (isAccesible)
      {
        if (!theControl.TabPages.Contains(thePage))
        {
          // A re-added page goes to the end of the tab collection, not back to its former
          // position.
          theControl.TabPages.Add(thePage);
          // Update repaints any invalidated area at once instead of waiting for the next paint
          // message.
          theControl.Update();
        }
      }
      else
      {
        if (theControl.TabPages.Contains(thePage))
        {
          theControl.TabPages.Remove(thePage);
          theControl.Update();
        }
      }
    }
    
    //*********************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void InvokeIfRequired(this Control theControl, Action theAction)
    {
      // A null control runs the action directly on the current thread with no marshalling.
      // Otherwise, the action runs synchronously on the owning thread when called from elsewhere.
      if (theControl != null && theControl.InvokeRequired)
      {
        theControl.Invoke(theAction);
      }
      else
      {
        theAction();
      }
    }
  }
}

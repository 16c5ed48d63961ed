using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using TD.SandDock;

namespace GALDELIO.Core.Utility.UI {
  /// <summary>
  /// Form utilities.
  /// </summary>
  public static class FormUtilities {
    /// <summary>
    /// Retrieve the parent <see cref="DockControl">DockControl</see> of the
    /// child control.
    /// </summary>
    /// <param name="theChildControl">A child control residing in a
    /// <see cref="DockControl">DockControl</see>.</param>
    /// <returns>The parent <see cref="DockControl">DockControl</see>, <c>NULL</c>
    /// if <paramref name="theChildControl"/> doesn't reside in a
    /// <see cref="DockControl">DockControl</see>.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static DockControl GetParentDockControl(Control theChildControl) {
      Control c;
      DockControl rc;

      c = theChildControl;
      // Starts with the control itself, so a DockControl passed in is returned as is; the walk
      // ends at the first DockControl up the parent chain or when the top is reached, and null
      // input yields null.
      rc = c as DockControl;
      while ((rc == null) && (c != null)) {
        c = c.Parent;
        rc = c as DockControl;
      }
      return rc;
    }

    /// <summary>
    /// Is the docking host visible.
    /// </summary>
    /// <param name="theControl">Control residing in a <see cref="DockControl" />.</param>
    /// <param name="theConsiderInactiveTabAsVisible">False:
    /// <paramref name="theControl" /> is visible only if the active tab page is visible too.
    /// True: <paramref name="theControl" /> is visible.</param>
    /// <returns>true/false, if <paramref name="theControl" /> resides in an open
    /// <see cref="DockControl" />, <i>false</i> otherwise.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsDockableVisible(Control theControl,
                                         bool theConsiderInactiveTabAsVisible) {
      DockControl c;

      c = FormUtilities.GetParentDockControl(theControl);
      if (c == null) {
        return false;
      }
      if (theConsiderInactiveTabAsVisible) {
        // A pane that sits behind another tab still has a dock situation other than None, so it
        // counts as visible here although IsOpen may be false.
        return c.DockSituation != DockSituation.None;
      }
      return c.IsOpen;
    }

    /// <summary>
    /// Centers a form without owner relative to the main MDI frame.
    /// </summary>
    /// <param name="theControl"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void CenterRelativeMainFrame(Control theControl) {
      Form f;
      int x;
      int y;

      f = theControl as Form;
      if (f == null) {
        return;
      }
      if (f.Owner != null) {
        return;
      }
      // Only the first MDI container found among the open forms is used, skipping the form itself;
      // with no MDI container the form keeps its location.
      foreach (Form mainFrame in Application.OpenForms) {
        if (mainFrame.IsMdiContainer == false) {
          continue;
        }
        if (mainFrame == f) {
          continue;
        }
        // Centers on the frame's outer bounds, e.g. a frame at X 100 and 1000 wide with a 400 wide
        // form gives 100 + 300 = 400; a form larger than the frame gets a smaller coordinate than
        // the frame.
        x = mainFrame.Location.X + (mainFrame.Width - f.Width) / 2;
        y = mainFrame.Location.Y + (mainFrame.Height - f.Height) / 2;
        f.Location = new Point(x, y);
        return;
      }
    }

    /// <summary>
    /// User data input control?
    /// </summary>
    /// <param name="theControl">The control.</param>
    /// <returns> true/false, <paramref name="theControl" /> is user input control.
    /// </returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool isUserInputControl(object theControl) {
      if ((theControl is TextBox) || (theControl is UpDownBase) ||
          (theControl is ButtonBase) || (theControl is ListControl) ||
          (theControl is ListView) || (theControl is DataGridView)) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Save all user input controls with their factual enabled status.
    /// </summary>
    /// <param name="theControls">Children of a container.</param>
    /// <param name="theEnabledStatuses">Dictionary with user input control keys and their
    /// factual enabled status.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void saveEnabledStatuses(
    object theControls,
    Dictionary<Control, bool> theEnabledStatuses) {
      // The cast holds because Control.ControlCollection derives from ArrangedElementCollection.
      foreach (Control c in (ArrangedElementCollection)theControls) {
        // A user input control is recorded and not descended into, so the children of a
        // DataGridView or similar are never touched.
        if (FormUtilities.isUserInputControl((object)c)) {
          // The indexer overwrites instead of throwing on a repeated key.
          theEnabledStatuses[c] = c.Enabled;
        } else if (c.HasChildren) {
          FormUtilities.saveEnabledStatuses((object)c.Controls,
                                            theEnabledStatuses);
        }
      }
    }

    /// <summary>
    /// Unblock user input control, recursively which are children of containers.
    /// </summary>
    /// <param name="theControls">Children of a container.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void unblockUserInput(object theControls) {
      foreach (Control c in (ArrangedElementCollection)theControls) {
        // Unlike saving, containers are checked first, so an input control that has children is
        // descended into and never enabled itself.
        if (c.HasChildren) {
          FormUtilities.unblockUserInput((object)c.Controls);
        } else if (FormUtilities.isUserInputControl((object)c)) {
          c.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Block user input of all user input controls in a container.<para />
    /// It takes care of restoring the enabled status of all user input controls to
    /// their factual status, even if nested containers exist.
    /// </summary>
    /// <param name="theFormToBlock">The form to block.</param>
    /// <returns>Dictionary storing all user input control with their factual enabled
    /// status, for usage in
    /// <see cref="UnblockUserInput">UnblockUserInput.</see></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static object BlockUserInput(Control theFormToBlock) {
      Dictionary<Control, bool> savedEnabledStatuses;

      savedEnabledStatuses = new Dictionary<Control, bool>();
      if (theFormToBlock == (Control)null) {
        // An empty dictionary is still returned so that the unblock call restores nothing and does
        // not fall back to enabling everything.
        return (object)savedEnabledStatuses;
      }
      FormUtilities.saveEnabledStatuses((object)theFormToBlock.Controls,
                                        savedEnabledStatuses);
      // Statuses are saved before any control is disabled, so the dictionary keeps the states from
      // before blocking.
      foreach (Control c in savedEnabledStatuses.Keys) {
        c.Enabled = false;
      }
      return (object)savedEnabledStatuses;
    }

    /// <summary>
    /// Unblock user input of all user input controls in a container based on previously
    /// stored information as returned from
    /// <see cref="BlockUserInput(System.Windows.Forms.Control)">BlockUserInput.</see><para />
    /// Takes care of restoring factual enabled status of all controls.
    /// </summary>
    /// <param name="theFormToUnblock">Form to unblock.</param>
    /// <param name="theBlockObject">Object returned from
    /// <see cref="BlockUserInput(System.Windows.Forms.Control)">BlockUserInput</see>.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void UnblockUserInput(Control theFormToUnblock,
                                        object theBlockObject) {
      Dictionary<Control, bool> savedEnabledStatuses;

      if (theFormToUnblock == (Control)null) {
        return;
      }
      // Any object that is not the dictionary from blocking, including null, leads to enabling
      // every input control found, whatever its earlier state.
      savedEnabledStatuses = theBlockObject as Dictionary<Control, bool>;
      if (savedEnabledStatuses != null) {
        foreach (KeyValuePair<Control, bool> kvp in savedEnabledStatuses) {
          kvp.Key.Enabled = kvp.Value;
        }
      } else {
        FormUtilities.unblockUserInput((object)theFormToUnblock.Controls);
      }
    }

    /// <summary>
    /// Adjust the geometry to fit within/on the screen, taking into account all
    /// screens (multi screens setup).
    /// </summary>
    /// <param name="theGeometry">Original geometry.</param>
    /// <returns>Cropped geometry, inside the screen boundaries.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Rectangle AdjustGeometry(Rectangle theGeometry) {
      Rectangle r;
      Screen s;
      Rectangle workingArea;

      r = default(Rectangle);
      // An empty rectangle gives back Rectangle.Empty.
      if (theGeometry.IsEmpty) {
        return r;
      }
      s = Screen.FromRectangle(theGeometry);
      if (s == (Screen)null) {
        s = Screen.PrimaryScreen;
      }
      workingArea = s.WorkingArea;
      // Already fitting bounds are returned unchanged.
      if (workingArea.Contains(theGeometry)) {
        return theGeometry;
      }
      r.Location = theGeometry.Location;
      // Size is cut to the working area first so the shifts below can keep the whole window inside
      // it.
      r.Width = Math.Min(theGeometry.Width, workingArea.Width);
      r.Height = Math.Min(theGeometry.Height, workingArea.Height);
      // Only one edge per axis is corrected; e.g. Right 2000 against a working area Right of 1920
      // with width 800 moves X to 1120.
      if (theGeometry.Left < workingArea.Left) {
        r.X = workingArea.X;
      } else if (theGeometry.Right > workingArea.Right) {
        r.X = workingArea.Right - r.Width;
      }
      if (theGeometry.Top < workingArea.Top) {
        r.Y = workingArea.Y;
      } else if (theGeometry.Bottom > workingArea.Bottom) {
        r.Y = workingArea.Bottom - r.Height;
      }
      return r;
    }
  }
}

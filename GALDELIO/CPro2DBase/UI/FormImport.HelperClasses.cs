using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;


namespace GALDELIO.CPro2DBase.UI {
  #region FormImport
  /// <summary>
  /// formular for import windows, supports different formats
  /// </summary>
  public partial class FormImport : OperationView {
    #region Helper classes

    #region AlphabeticalFileSort
    /// <summary>
    /// Provides one method for comparing and sorting strings, primarily used
    /// for the file open dialog for sorting file names
    /// </summary>
    public partial class AlphabeticalFileSort : IComparer {
    }
    #endregion

    #region FileFormatEventArgs
    /// <summary>
    /// Event args class for changes in file format selection in Open/Save dialogs
    /// </summary>
    public class FileFormatEventArgs : EventArgs {
      #region Instance variables
      /// <summary>
      /// The file format for the old selection of the dialog
      /// </summary>
      public FormatDescriptor PreviousFormat;
      #endregion

      #region Constructor
      /// <summary>
      /// Stores the format selected before the change, so handlers can compare it with the new one.
      /// </summary>
      public FileFormatEventArgs(FormatDescriptor thePrevValue) {
        PreviousFormat = thePrevValue;
      }
      #endregion
    }
    #endregion

    #region InternalProgressable
    /// <summary>
    /// Proxy class for the IProgressable interface
    /// </summary>
    private class InternalProgressable : GALDELIO.Core.IContracts.IProgressable {
      #region Instance fields

      private ToolStripProgressBar myProgress;
      private ToolStripStatusLabel myLabel;
      private int myMaxValue;

      #endregion

      #region constructor

      /// <summary>
      /// Constructs an InternalProgressable with a statusbar label and a progress bar
      /// </summary>
      /// <param name="theStatusLabel"></param>
      /// <param name="theProgressBar"></param>
      public InternalProgressable(ToolStripStatusLabel theStatusLabel, ToolStripProgressBar theProgressBar) {
        myProgress = theProgressBar;
        myLabel = theStatusLabel;
        // Starts hidden with an empty range, matching the state that reset with a maximum of 0
        // produces.
        myProgress.Minimum = 0;
        myMaxValue = 0;
        myProgress.Maximum = myMaxValue;
        myProgress.Visible = false;
      }

      #endregion

      #region internals
      /// <summary>
      /// Delegate for executing Reset in the GUI thread
      /// </summary>
      /// <param name="theProgressMessage"></param>
      /// <param name="theMaxValue"></param>
      private delegate void ResetDelegate(string theProgressMessage, int theMaxValue);

      /// <summary>
      /// execution in GUI thread
      /// </summary>
      /// <param name="theProgressMessage"></param>
      /// <param name="theMaxValue"></param>
      private void reset(string theProgressMessage, int theMaxValue) {
        // An empty or null message keeps the current label text; only the range is reset.
        if (!string.IsNullOrEmpty(theProgressMessage)) {
          myLabel.Text = theProgressMessage + "...";
        }
        myMaxValue = theMaxValue;

        // show progress to user
        myProgress.Maximum = myMaxValue;
        // Value is set after Maximum so it never lies above a smaller new maximum, which the bar
        // would reject.
        myProgress.Value = 0;
        // A maximum of zero or below hides the bar, so Reset with 0 shows only the message, as
        // after construction.
        bool showProgress = 0 < myMaxValue;
        myProgress.Visible = showProgress;
        // Invalidate plus Update of the parent strip repaints at once, so the message shows even
        // while the GUI thread stays busy after this call.
        myLabel.Invalidate();
        myLabel.GetCurrentParent().Update();
      }
      /// <summary>
      /// Delegate for executing ResetDefault in the GUI thread
      /// </summary>
      private delegate void ResetDefaultDelegate();

      /// <summary>
      /// execution in GUI thread
      /// </summary>
      private void resetDefault() {
        // DeclaringType is FormImport, so the ready text is translated in the context of the outer
        // form rather than this nested class.
        myLabel.Text = TranslationController.tr(Resources.ElementReady, this.GetType().DeclaringType);
        myProgress.Visible = false;
      }
      /// <summary>
      /// Delegate for executing Progress in the GUI thread
      /// </summary>
      /// <param name="theValue"></param>
      private delegate void SetValueDelegate(int theValue);

      /// <summary>
      /// execution in GUI thread
      /// </summary>
      /// <param name="theValue"></param>
      private void setValue(int theValue) {
        // Values outside 0..max are never written to the bar, since ProgressBar.Value throws
        // outside Minimum..Maximum; e.g. with max 10, a value of 12 skips the bar but still resets
        // to the ready message.
        if (theValue >= 0 && theValue <= myMaxValue) {
          myProgress.Value = theValue;
        }
        // Reaching or passing the maximum ends the progress: the label returns to the ready text
        // and the bar is hidden, so SetValue(myMaxValue) also acts as finish.
        if (theValue >= myMaxValue) {
          resetDefault();
        }
      }
      #endregion

      #region public methods

      /// <summary>
      /// resets the progress with a customized message and maximum progress value
      /// </summary>
      /// <param name="theProgressMessage">current progress message</param>
      /// <param name="theMaxValue">maximum progress value</param>
      public void Reset(string theProgressMessage, int theMaxValue) {
        // The hosted ProgressBar control is checked because ToolStrip items have no
        // InvokeRequired; Invoke blocks the worker until the GUI thread has applied the change.
        if (myProgress.ProgressBar.InvokeRequired) {
          /** not in the GUI thread, invoke there */
          myProgress.ProgressBar.Invoke((ResetDelegate)reset, new object[]{theProgressMessage, theMaxValue});
          return;
        }

        reset(theProgressMessage, theMaxValue);
      }

      /// <summary>
      /// resets the progress to a default message and empty progress value
      /// </summary>
      public void Reset() {
        if (myProgress.ProgressBar.InvokeRequired) {
          /** not in the GUI thread, invoke there */
          myProgress.ProgressBar.Invoke((ResetDefaultDelegate)resetDefault);
          return;
        }

        resetDefault();
      }

      /// <summary>
      /// Moves the progress to a specific step inside the range
      /// </summary>
      /// <param name="theValue">progress value</param>
      /// <remarks>
      /// If the value reaches or is above the maximum progress, the progress is same as reset
      /// </remarks>
      public void SetValue(int theValue) {
        if (myProgress.ProgressBar.InvokeRequired) {
          /** not in the GUI thread, invoke there */
          myProgress.ProgressBar.Invoke((SetValueDelegate)setValue, new object[]{theValue});
          return;
        }

        setValue(theValue);
      }

      /// <summary>
      /// Get the title comming from the currently set progress message
      /// </summary>
      /// <returns>progress title</returns>
      public string GetTitle() {
        // Returns the label text as shown, including the "..." that reset appends.
        return myLabel.Text;
      }
      #endregion
    }
    #endregion
    #endregion
  }
  #endregion
}

using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;

namespace GALDELIO.Machines.Pritalio.UI 
{
  /// <summary>
  /// Static helper methods for user interface
  /// </summary>
  public static class UIHelper
  {
    #region PropertyGrid / TypeConvertersAndTypeEditor

    /// <summary>
    /// Delegate for the service to show message boxes.
    /// </summary>
    internal delegate System.Windows.Forms.DialogResult Delegate_InvokeAndShowDialog(System.Windows.Forms.Control theControlToInvoke, System.Windows.Forms.IWin32Window theOwner);

    /// <summary>
    /// Delegate for showing in "alert" state.
    /// </summary>
    /// <param name="isTrue"><value>true</value> for showing it.</param>
    internal delegate void Delegate_SetState(bool isTrue);


    /// <summary>
    /// Delegate for showing a dialog as modeless (uses a callback internally to look if the dialog is closed and sends an event then).
    /// </summary>
    /// <param name="theWindowOwner">Parent window of the modeless form.</param>
    internal delegate void Delegate_ShowModelessForm(Form theWindowOwner);

    /// <summary>
    /// Delegate to pass a parameterless function to the server side service. Usefull to call state control methods for changing the machine state.
    /// </summary>
    /// <returns>Result of function.</returns>
    internal delegate GALDELIO.Core.Client.IContracts.Enumerations.Result ParameterlessResultFunctionDelegate();
    
    /// <summary>
    /// Delegate to show a modeless dialog.
    /// </summary>
    /// <param name="theWindowOwner">Owner of the modeless form.</param>
    /// <param name="theDoShow"><value>false</value> to close the dialog.</param>
    /// <returns>Current result of operation.</returns>
    internal delegate GALDELIO.Core.Client.IContracts.Enumerations.Result Delegate_SetModelessFormShowState(System.Windows.Forms.IWin32Window theWindowOwner, bool theDoShow);

    /// <summary>
    /// Delegate to Show an message box or info box if found.
    /// </summary>
    /// <param name="theOwner">Window owner of the dialog if found.</param>
    internal delegate void Delegate_Show(System.Windows.Forms.IWin32Window theOwner);

    #endregion

    #region Message Boxes from the service.

    /// <summary>
    /// Shows text in a message box with title "Info".
    /// </summary>
    /// <param name="theWindowOwner">Owner of the window.</param>
    /// <param name="theMessage">Message text.</param>
    /// <returns>Closing state of the message box.</returns>
    internal static DialogResult ShowServiceInfo(System.Windows.Forms.IWin32Window theWindowOwner, string theMessage)
    {
      // A null invoke control is passed, so how the box is marshalled is left to
      // ThreadSafeAccess.InvokeIfRequired.
      return UIHelper.ShowServiceInfo(null, theWindowOwner, theMessage, "Info");
    }

    /// <summary>
    /// Shows text in a message box with title "Info"
    /// </summary>
    /// <param name="theWindowOwner">Owner of the window.</param>
    /// <param name="theMessage">Message text.</param>
    /// <param name="theTitle">Title of the message box.</param>
    /// <returns>Closing state of the message box.</returns>
    internal static DialogResult ShowServiceInfo(System.Windows.Forms.IWin32Window theWindowOwner, string theMessage, string theTitle)
    {
      return UIHelper.ShowServiceInfo(null, theWindowOwner, theMessage, theTitle);
    }

    /// <summary>
    /// Shows text in a message box with title "Info" - THREAD-SAFE!
    /// </summary>
    /// <param name="theControlToInvoke">Control that is used to invoke the ShowDialog method from another thread.</param>
    /// <param name="theWindowOwner">Owner of the window.</param>
    /// <param name="theMessage">Message text.</param>
    /// <returns>Closing state of the message box.</returns>
    internal static DialogResult ShowServiceInfo(Control theControlToInvoke, System.Windows.Forms.IWin32Window theWindowOwner, string theMessage)
    {
      return UIHelper.ShowServiceInfo(theControlToInvoke, theWindowOwner, theMessage, "Info");
    }

    /// <summary>
    /// Shows text in a message box with title "Info" - THREAD-SAFE!
    /// </summary>
    /// <param name="theControlToInvoke">Control that is used to invoke the ShowDialog method from another thread.</param>
    /// <param name="theWindowOwner">Owner of the window.</param>
    /// <param name="theMessage">Message text.</param>
    /// <param name="theTitle">Title of the message box.</param>
    /// <returns>Closing state of the message box.</returns>
    internal static DialogResult ShowServiceInfo(Control theControlToInvoke, System.Windows.Forms.IWin32Window theWindowOwner, string theMessage, string theTitle)
    {
      return UIHelper.ShowServiceMessageBox(theControlToInvoke, theWindowOwner, theMessage, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Makes the message box to an alert message box with a single window owner.
    /// </summary>
    /// <param name="theWindowOwner">Owner of the window.</param>
    /// <param name="theMessage">Message text.</param>
    /// <param name="theTitle">Title of the message box.</param>
    /// <param name="theButtons">Buttons of the message box.</param>
    /// <param name="theIcon">Icon of the message box.</param>
    /// <returns>Result of the message box.</returns>
    internal static DialogResult ShowServiceMessageBox(System.Windows.Forms.IWin32Window theWindowOwner, string theMessage, string theTitle, System.Windows.Forms.MessageBoxButtons theButtons, System.Windows.Forms.MessageBoxIcon theIcon)
    {
      // The owner is cast with "as", so an owner that is not a Control gives null as the invoke
      // control, and the box is shown without marshalling.
      return UIHelper.ShowServiceMessageBox(theWindowOwner as Control, theWindowOwner, theMessage, theTitle, theButtons, theIcon);
    }

    /// <summary>
    /// Makes the message box to an alert message box.
    /// </summary>
    /// <param name="theControlToInvoke">Control that is used to invoke the ShowDialog method from another thread.</param>
    /// <param name="theWindowOwner">Owner of the window.</param>
    /// <param name="theMessage">Message text.</param>
    /// <param name="theTitle">Title of the message box.</param>
    /// <param name="theButtons">Buttons of the message box.</param>
    /// <param name="theIcon">Icon of the message box.</param>
    /// <returns>Result of the message box.</returns>
    internal static DialogResult ShowServiceMessageBox(Control theControlToInvoke, System.Windows.Forms.IWin32Window theWindowOwner, string theMessage, string theTitle, System.Windows.Forms.MessageBoxButtons theButtons, System.Windows.Forms.MessageBoxIcon theIcon)
    {
      // The arguments are copied into locals that the lambda captures. The lambda assigns the
      // result back to ret.
      string messageCopy = theMessage;
      string titleCopy = theTitle;
      MessageBoxButtons messageButtonsCopy = theButtons;
      MessageBoxIcon messageIconCopy = theIcon;
      // Stays None if the delegate never runs. The caller cannot tell this apart from the value
      // returned after an exception.
      DialogResult ret = DialogResult.None;

      try
      {
        // If marshalling is required, the caller waits until the modal box closes, because ret is
        // read right after this call.
        ThreadSafeAccess.InvokeIfRequired(theControlToInvoke, new Action(() =>
        {
          ret = System.Windows.Forms.MessageBox.Show(theWindowOwner, messageCopy, titleCopy, messageButtonsCopy, messageIconCopy);
        }));
      }
      catch (Exception theException)
      {
        // Exceptions from showing the box are logged, not thrown further. The title and text are
        // in the log to identify the box.
        ServiceExceptionMessage("UIHelper", theException, "Exception when showing Title: {0} Text {1}",  titleCopy, messageCopy);
        // None is returned so callers treat a failed display like a box that was never answered.
        return System.Windows.Forms.DialogResult.None;
      }
      return ret;
    }

    /// <summary>
    /// Makes the message box to an alert message box.
    /// </summary>
    /// <param name="theControlToInvoke">Control that is used to invoke the ShowDialog method from another thread.</param>
    /// <param name="theWindowOwner">Owner of the window.</param>
    /// <param name="theMessage">Message text.</param>
    /// <param name="theTitle">Title of the message box.</param>
    /// <param name="theButtons">Buttons of the message box.</param>
    /// <param name="theIcon">Icon of the message box.</param>
    /// <param name="theDefaultButton">Default button of the message box.</param>
    /// <returns>Result of the message box.</returns>
    internal static DialogResult ShowServiceMessageBox(Control theControlToInvoke, System.Windows.Forms.IWin32Window theWindowOwner, string theMessage, string theTitle, System.Windows.Forms.MessageBoxButtons theButtons, System.Windows.Forms.MessageBoxIcon theIcon, System.Windows.Forms.MessageBoxDefaultButton theDefaultButton)
    {
      // Same as the overload without a default button, except that the default button is also
      // passed through to MessageBox.Show.
      string messageCopy = theMessage;
      string titleCopy = theTitle;
      MessageBoxButtons messageButtonsCopy = theButtons;
      MessageBoxIcon messageIconCopy = theIcon;
      MessageBoxDefaultButton messageDefaultButtonCopy = theDefaultButton;
      DialogResult ret = DialogResult.None;

      try
      {
        ThreadSafeAccess.InvokeIfRequired(theControlToInvoke, new Action(() =>
        {
          ret = System.Windows.Forms.MessageBox.Show(theWindowOwner, messageCopy, titleCopy, messageButtonsCopy, messageIconCopy, messageDefaultButtonCopy);
        }));
      }
      catch (Exception theException)
      {
        ServiceExceptionMessage("UIHelper", theException, "Exception when showing Title: {0} Text {1}", titleCopy, messageCopy);
        return System.Windows.Forms.DialogResult.None;
      }
      return ret;
    }

    #endregion

    #region Helpers to avoid the Command-Draw-Pattern from CProControls

    /// <summary>
    /// Converts a CPro.Button to a standard Windows.Forms.Button.
    /// </summary>
    /// <param name="theButton">Button to convert.</param>
    internal static void ConvertToStandardButton(CProButton theButton)
    {
      ConvertToStandardControl(theButton);
      // The disabled text colour and the fill colour are set to the system colours.
      theButton.DisableForeColor = Color.FromKnownColor(KnownColor.ControlText);
      theButton.FillColor = Color.FromKnownColor(KnownColor.Control);
      // Both gradient ends are set to the BackColor that ConvertToStandardControl just set. Order
      // matters: that call must run first, so the gradient becomes a flat system colour.
      theButton.GradientBottom = theButton.BackColor;
      theButton.GradientTop = theButton.BackColor;
      theButton.FlatStyle = FlatStyle.Standard;
    }

    /// <summary>
    /// Converts a CPro.Control to a standard Windows.Forms.Control.
    /// </summary>
    /// <param name="theControl">Control to convert.</param>
    internal static void ConvertToStandardControl(Control theControl)
    {
      theControl.BackColor = Color.FromKnownColor(KnownColor.Control);
      theControl.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
      // Matches the standard font size of Windows Forms in points, so converted controls line up
      // with standard ones.
      theControl.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
    }

    #endregion

    #region Error Logging of service exceptions.

    /// <summary>
    /// Helper to log a Exception to the Error Log of the service.
    /// </summary>
    /// <param name="theCaller">Calling object of the method.</param>
    /// <param name="theException">Exception to log.</param>
    /// <param name="theAdditionalMessage">String.Format() header text until "{0}".</param>
    /// <param name="theObjectsForStringFormat">Objects to format into the theAdditionalMessage text.</param>
    public static void ServiceExceptionMessage(object theCaller, System.Exception theException, string theAdditionalMessage, params object[] theObjectsForStringFormat)
    {
      // A new handler is created on each call, and theCaller is not passed to it.
      var messageHandler = new EventsAndMessages(null);
      // theAdditionalMessage is a String.Format pattern. theObjectsForStringFormat must match its
      // {n} placeholders.
      messageHandler.ShowException(null, null, theException, theAdditionalMessage, theObjectsForStringFormat);
    }

    #endregion

    #region Topmost elements

    /// <summary>
    /// Returns a topmost top-level window that can be used as owner for message boxes etc.
    /// </summary>
    /// <returns>The top-level window.</returns>
    private static System.Windows.Forms.Form getTopMostParent()
    {
      // A new topmost form is created on each call and used only as the owner, so the message box
      // comes up in front of other windows.
      System.Windows.Forms.Form form = new System.Windows.Forms.Form();
      form.TopMost = true;
      return form;
    }

    /// <summary>
    /// Shows a topmost MessageBox that shows itself always in front of others.
    /// </summary>
    /// <param name="theText">Text to show in the message box.</param>
    /// <param name="theCaption">Caption of the message box.</param>
    /// <param name="theButtons">Buttons in the message box.</param>
    /// <param name="theIcon">Icon in the message box.</param>
    /// <returns>Return of this message box.</returns>
    internal static DialogResult TopMostMessage(string theText, string theCaption, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
    {
      return System.Windows.Forms.MessageBox.Show(getTopMostParent(), theText, theCaption, theButtons, theIcon);
    }

    /// <summary>
    /// Shows a topmost MessageBox that shows itself always in front of others.
    /// </summary>
    /// <param name="theText">Text to show in the message box.</param>
    /// <param name="theCaption">Caption of the message box.</param>
    /// <param name="theButtons">Buttons in the message box.</param>
    /// <param name="theIcon">Icon in the message box.</param>
    /// <param name="theDefaultButton">The default button.</param>
    /// <returns>Return of this message box.</returns>
    internal static DialogResult TopMostMessage(string theText, string theCaption, MessageBoxButtons theButtons, MessageBoxIcon theIcon, MessageBoxDefaultButton theDefaultButton)
    {
      return System.Windows.Forms.MessageBox.Show(getTopMostParent(), theText, theCaption, theButtons, theIcon, theDefaultButton);
    }

    #endregion
  }
}

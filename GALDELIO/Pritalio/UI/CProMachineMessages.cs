using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// A dialog which shows information to the user that the machine needs
    /// to continue the current operation. This dialog counts the displayed time
    /// and displays a <see cref="CProButton"/> which lets the user interact with the machine.
    /// E.g. a pump move warning dialog. 
    /// </summary>
    public class CProMachineMessages : CProProgressBox
    {
        #region Types
        //=============================================================================================

        /// <summary>
        /// Represents the Function pointer doing the CProForm create.
        /// </summary>
        /// <param name="theControlToInvoke">The control to invoke.</param>
        /// <returns>created Form</returns>
        private delegate CProProgressBox createCProFormDelegate(Control theControlToInvoke);

        /// <summary>
        /// Represents the function pointer doing the update progress
        /// </summary>
        /// <param name="theSecondsLeft">The seconds left.</param>
        private delegate void updateProgressDelegate(double theSecondsLeft);
        #endregion

        #region Fields
        //=============================================================================================
        /// <summary>
        /// holds the parent window
        /// </summary>
        private IWin32Window myParentWindow;

        /// <summary>
        /// Holds a eventhandler which is regitered to resize events of the mainwindow. This will gives 
        /// the posibility to show the dialog after maximizing the mainwindow
        /// </summary>
        private EventHandler myDialogShow;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        #endregion

        #region Constructor
        //=============================================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="CProMachineMessages"/> class.
        /// </summary>
        public CProMachineMessages()
        {
            // The parent is captured at construction, so a main frame created later is not picked
            // up here.
            InitializeComponent();
            myParentWindow = UILogicController.MainFrame as FormMainFrame;
        }
        #endregion

        #region Properties
        //=============================================================================================
        /// <summary>
        /// Sets the parent window.
        /// </summary>
        /// <value>The parent window.</value>
        public IWin32Window ParentWindow
        {
            // The setter ignores its value; the parent always comes from the main frame captured
            // in the constructor.
            set
            {
            }
        }
        #endregion

        #region Methods
        //=============================================================================================
        /// <summary>
        /// Creates the C pro form.
        /// </summary>
        /// <param name="theControlToInvoke">The control to invoke.</param>
        /// <returns>a created CProForm</returns>        
        public static CProMachineMessages CreateCProForm(Control theControlToInvoke)
        {
            // Creation is marshalled to the UI thread of the given control so the form's handle
            // belongs to that thread. A null control creates the form on the calling thread.
            if (theControlToInvoke != null 
                && theControlToInvoke.InvokeRequired)
            {
                createCProFormDelegate methodInvoker = new createCProFormDelegate(CreateCProForm);
                object desc = theControlToInvoke.Invoke(methodInvoker, new object[] { theControlToInvoke });

                // The result is null if the invoked call returns something other than this type.
                return desc as CProMachineMessages;
            }
            
            return new CProMachineMessages();
        }

        /// <summary>
        /// Opens the message box with given prameters
        /// </summary>
        /// <param name="theTimeLeft">The time left.</param>
        /// <param name="theTotalTime">The total time.</param>
        /// <param name="theButtonText">The button text.</param>
        public void ShowProgress(double theTimeLeft, double theTotalTime, string theButtonText)
        {
            // This re-enters itself on the main frame thread and returns without waiting for the
            // shown dialog to be reused elsewhere.
            if (UILogicController.MainFrame.InvokeRequired)
            {
                Action<double, double, string> methodInvoker =
                    new Action<double, double, string>(ShowProgress);
                UILogicController.MainFrame.BeginInvoke(methodInvoker, new object[] { theTimeLeft, theTotalTime, theButtonText });
                
                return;
            }

            // Hiding first also unregisters any pending resize handler from an earlier call, so
            // two deferred shows never stack up.
            HideMessage();
            SecondsTotal = theTotalTime;
            // A time left that is negative or not below the total restarts the countdown. Example:
            // 12 of 10 becomes 10, and 4 of 10 stays 4.
            if (theTimeLeft < theTotalTime && theTimeLeft >= 0)
            {
                SecondsLeft = theTimeLeft;
            }
            else
            {
                SecondsLeft = theTotalTime;
            }
            ButtonText = theButtonText;

            if (UILogicController.MainFrame != null
                && !UILogicController.MainFrame.IsDisposed
                && UILogicController.MainFrame.WindowState == FormWindowState.Minimized)
            {
                // While the main window is minimized, showing is deferred until a resize leaves it
                // non-minimized. The handler unregisters itself before showing so it fires only
                // once.
                myDialogShow = (o, a) =>
                        {
                            if ((UILogicController.MainFrame != null)
                                && (!UILogicController.MainFrame.IsDisposed)
                                && (UILogicController.MainFrame.WindowState != FormWindowState.Minimized))
                            {
                                if (myDialogShow != null)
                                {
                                    UILogicController.MainFrame.Resize -= myDialogShow;
                                    myDialogShow = null;
                                }
                                
                                ThreadSafeAccess.InvokeIfRequired(UILogicController.MainFrame, () => ShowDialog(UILogicController.MainFrame));
                            }
                        };

                UILogicController.MainFrame.Resize += myDialogShow;
            }
            else
            {
                // ShowDialog blocks this call until the dialog closes, so the Refresh after it
                // runs only then.
                ShowDialog(myParentWindow);
            }

            Refresh();
        }

        /// <summary>
        /// Sets the seconds left.
        /// </summary>
        /// <param name="theSecondsLeft">The new seconds left</param>
        public void SetSecondsLeft(double theSecondsLeft)
        {
            // This is marshalled to the main frame thread because the progress display is bound to
            // that thread.
            if (UILogicController.MainFrame.InvokeRequired)
            {
                updateProgressDelegate myInvokerForm = new updateProgressDelegate(SetSecondsLeft);
                UILogicController.MainFrame.Invoke(myInvokerForm, new object[] { theSecondsLeft });
                
                return;
            }

            SecondsLeft = theSecondsLeft;
            Refresh();
        }

        /// <summary>
        /// Hides the message.
        /// </summary>
        public void HideMessage()
        {
            // Removing the deferred handler here cancels a show that is still waiting for the main
            // window to be restored.
            if (InvokeRequired)
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate myDelegate = HideMessage;
                Invoke(myDelegate);
                
                return;
            }

            if (myDialogShow != null)
            {
                UILogicController.MainFrame.Resize -= myDialogShow;
                myDialogShow = null;
            }

            Hide();
        }
        #endregion

        #region Clean Up
        //=============================================================================================

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(336, 192);
            // 
            // CProMachineMessages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 202);
            this.Name = "CProMachineMessages";
            this.ResumeLayout(false);

        }
        #endregion
    }
}

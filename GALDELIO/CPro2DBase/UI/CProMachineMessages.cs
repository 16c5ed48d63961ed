using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.Client;

using System.Timers;

namespace GALDELIO.CPro2DBase.UI
{
	using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility.UI;

	/// <summary>
	/// This dialog shows the progress of a running machine process
	/// </summary>
	public class CProMachineMessages : CProProgressBox
	{
        // delegate for invoke method
        private delegate CProProgressBox createCProFormDelegate(Control theControlToInvoke);

        // delegate for invoke method
        private delegate void updateProgressDelegate(double theSecondsLeft);

        // Reference to the main window 
        private IWin32Window myParentWindow;

        // flag for the dialog resize / re-positioning event
		private EventHandler myDialogShow;
		
		// required UI object
		private System.ComponentModel.IContainer components;
		
		/// <summary>Dialog for an extended message box.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public CProMachineMessages()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Override default window parent with Frame Window, so that the message box window can be positionned centered to the frame's window
            this.myParentWindow = UILogicController.MainFrame as FormMainFrame;
        } // constructor
		
		/// <summary>
		/// Parent for dialog position
		/// </summary>
		public IWin32Window ParentWindow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {} // default is FormMainFrame
		} // ParentWindow
				
		/// <summary>
		/// Create form on worker thread if needed
		/// </summary>
		/// <param name="theControlToInvoke"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static CProMachineMessages CreateCProForm(Control theControlToInvoke)
        { 
            createCProFormDelegate  xCreateCProFormDelegate;
            object                  xBox;

            // A null control, or one already on its own thread, creates the form on the calling
            // thread.
            if (theControlToInvoke != null && theControlToInvoke.InvokeRequired)
            {
                // create delegate for invoke
                xCreateCProFormDelegate = new createCProFormDelegate(CreateCProForm);

                // execute invoke
                xBox = theControlToInvoke.Invoke(xCreateCProFormDelegate, new object[] {theControlToInvoke});

                // unpack box object from result
                return xBox as CProMachineMessages;
            }

            // return created box
            return new CProMachineMessages();
        } // CreateCProForm

        /// <summary>
        /// Shows the progress of the process
        /// </summary>
        /// <param name="theTimeLeft">The time left.</param>
        /// <param name="theTotalTime">The total time.</param>
        /// <param name="theButtonText">An opitonal text for the text box.</param>
        /// <param name="theSecondaryButtonText"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowProgress(double theTimeLeft, double theTotalTime, string theButtonText, string theSecondaryButtonText)
        {
            Action<double, double, string, string> xShowProgress;

            // this can be called from a worker thread
            if (UILogicController.MainFrame.InvokeRequired)
            {
                xShowProgress = this.ShowProgress;

                // BeginInvoke returns at once, so the calling worker thread is not blocked while
                // the UI-thread path waits in ShowDialog and can still update or hide the dialog.
                UILogicController.MainFrame.BeginInvoke(
                    xShowProgress, 
                    new object[] { theTimeLeft, theTotalTime, theButtonText, theSecondaryButtonText });
                
                // Return here so the body runs only once, on the UI thread.
                return;
            }

            // hide a message that is still shown
            HideMessage();

            // set total time first (for percentage bar calculation)
            this.SecondsTotal = theTotalTime;

            // Any time left outside the range 0 to just below the total is shown as the full
            // total. For a total of 60: 75 gives 60, -1 gives 60, 60 gives 60, and 42 stays 42.
            if (theTimeLeft < theTotalTime && theTimeLeft >= 0.0)
            {
                this.SecondsLeft = theTimeLeft;
            }
            else
            {
                this.SecondsLeft = theTotalTime;
            }

            this.ButtonText = theButtonText;
            this.ButtonSecondaryText = theSecondaryButtonText;

            // A minimized main window defers showing the dialog. Until it is restored, nothing is
            // displayed and the method returns at once.
            if (UILogicController.MainFrame != null &&
                (! UILogicController.MainFrame.IsDisposed) &&
                UILogicController.MainFrame.WindowState == FormWindowState.Minimized)
            {
                // show the dialog as soon as the main window is restored
                this.myDialogShow = this.OnMainFrameResize;
                // The handler is kept in a field so that HideMessage and OnMainFrameResize can
                // detach the same delegate. HideMessage at the top of this method drops any
                // earlier subscription, so repeated calls never stack handlers.
                UILogicController.MainFrame.Resize += this.myDialogShow;
            }
            else
            {
                // note: Show() does not work because it hides the invisible MainWindow, so we have to use ShowDialog
                // the ShowDialog command is executed on the main thread, even when the function itself works from a worker thread
                this.ShowDialog(this.myParentWindow);
            }

            // In the modal branch, this line runs only after ShowDialog has returned. In the
            // minimized branch, it runs right away while the dialog is still hidden.
            this.Refresh();
        } // ShowProgress
		
		/// <summary>
		/// Updates the dialog box for multiple actions, without creating a new box for each action
		/// </summary>
		/// <param name="theSecondsLeft"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSecondsLeft(double theSecondsLeft)
        {
            updateProgressDelegate xUpdateProgress;
            
            // this can be called from a worker thread
            if (UILogicController.MainFrame.InvokeRequired)
            {
                // Marshal to the UI thread, because SecondsLeft drives the progress bar, which may
                // only be touched by its owning thread.
                xUpdateProgress = SetSecondsLeft;
                
                UILogicController.MainFrame.Invoke(xUpdateProgress, new object[] {theSecondsLeft});
                // Return here so SecondsLeft is not set a second time from the worker thread.
                return;
            }
            
            // set progress
            this.SecondsLeft = theSecondsLeft;
            this.Refresh();
        } // SetSecondsLeft
		
		/// <summary>
		/// Hides the window, from others than the worker thread (e.g. from the main thread, when worker thread is aborted)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void HideMessage()
        {
            ThreadSafeAccess.ParameterlessVoidFunctionDelegate xHideMessage;
            
            // this can also be called from a worker thread
            if (this.InvokeRequired)
            {
                // invoke our own member function on the main thread
                xHideMessage = HideMessage;
                
                // Invoke waits until the hide has completed on the form's own thread.
                this.Invoke(xHideMessage);
                
                return;
            }

            // The handler is only set while the dialog is waiting for the main window to be
            // restored, so it is null in every other case.
            if (this.myDialogShow != null)
            {
                UILogicController.MainFrame.Resize -= this.myDialogShow;
                // Clearing the field marks that no deferred show is pending and makes a second
                // detach a no-op.
                this.myDialogShow = null;
            }

            // end the dialog that ShowProgress showed modal: a hidden one (Hide) leaves every
            // window it disabled disabled under Mono, which enables them again only on closing
            this.DialogResult = DialogResult.Cancel;
        } // HideMessage
		
		/// <summary>
		/// Dispose-Methode
		/// </summary>
		/// <param name="disposing"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose( bool disposing )
        {
            // components is never assigned in this class, so this check guards the call.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Dialog
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(313, 171);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 181);
            this.Name = CViewSchedulerStringConst.DIALOG_TEXT_OPERATION_IN_PROGRESS;
            this.ResumeLayout(false);
        } // InitializeComponent 

		/// <summary>
		/// Shows the message window, when the main window is restored
		/// </summary>
		/// <param name="o"></param>
		/// <param name="a"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMainFrameResize(object o, EventArgs a) 
        {
            Action xBringToTop;

            // Resize also fires while the window is minimizing. Only a restored, undisposed main
            // window triggers the deferred show.
            if (UILogicController.MainFrame != null &&
                UILogicController.MainFrame.WindowState != FormWindowState.Minimized &&
                (! UILogicController.MainFrame.IsDisposed)
               )
            {
                // avoid event loop during dialog close
                if (this.myDialogShow != null)
                {
                    // Detach before showing the dialog. ShowDialog runs a modal loop, and resize
                    // events raised during it or while it closes would otherwise re-enter this
                    // handler and open the dialog a second time.
                    UILogicController.MainFrame.Resize -= this.myDialogShow;
                    this.myDialogShow = null;
                }

                xBringToTop = this.BringToTop;
                
                ThreadSafeAccess.InvokeIfRequired(UILogicController.MainFrame, xBringToTop);
            }
        } // OnMainFrameResize

		[MethodImpl(MethodImplOptions.NoInlining)]
        private void BringToTop()
        {
            // The main frame is the owner here, so the dialog centres on the restored window.
            this.ShowDialog(UILogicController.MainFrame);
        } // BringToTop
    } // CProMachineMessages
}

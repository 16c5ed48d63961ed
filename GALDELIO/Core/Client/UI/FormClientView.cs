using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// This code is only dedicated to support the WinForms designer.
    /// Form creation with WinForms designer runs best this way.
    /// The clientView implements the IClientView and serves as a convenience instance for parenting dialogs.
    /// Restricted to connector development.
    /// Data logic code has to go into the FormController-Class!
    /// </summary>
    public class FormClientView : FormBase, IClientView
    {
        protected object m_IsMainFrame;
        protected Result m_Result;
        private DialogID m_ID;
        private IContainer components;
        public event EventHandler<EventArgs> OnViewActivated;

        //! Identifier of dialog
        public new DialogID ID
        {
            get { return m_ID; }
            protected set { m_ID = value; }
        }

        /// <summary>
        /// Returns the current visibility state of the clientView
        /// </summary>
        public new DialogState State
        {
            get
            {
                // Derived only from Visible, so a hidden view reports Hidden even though it was
                // never closed or disposed.
                return (this.Visible) ? DialogState.Visible : DialogState.Hidden;
            }
        }

        //! Constructs a client view derived from FormBase
        public FormClientView()
        {
            this.ID = DialogID.None;
            this.InitializeComponent();
            m_IsMainFrame = new object();
            // Defaults to Cancel; ShowView returns this value, and nothing in this class ever
            // changes it.
            m_Result = Result.Cancel;
            // Subscribed after InitializeComponent so designer setup cannot raise activation or
            // closing before the fields are set.
            this.Activated += this.FormClientView_Activated;
            this.FormClosing += this.FormClientView_FormClosing;
        }

        #region Methods

        //! Called when form view receives focus
        private void FormClientView_Activated(object sender, EventArgs e)
        {
            //! Inform subscribers
            if (this.OnViewActivated != null)
            {
                // Forwards the original sender, so subscribers receive the form itself rather than
                // a wrapper.
                this.OnViewActivated(sender, e);
            }
        }

        /// <summary>
        /// Suppress closing operation of sub forms.
        /// Hides the (mainframe clientView) in order for clientcontroller to continue operation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormClientView_FormClosing(object sender, FormClosingEventArgs e)
        {
            const bool abort = true;

            //! Special case when the client is running in the MainFrame
            if (sender is Form)
            {
                // The main frame is recognised by reference: its Tag must hold this exact
                // m_IsMainFrame object, which is a fresh object per view, so no other Tag value
                // can match.
                if ((sender as Form).Tag == this.m_IsMainFrame)
                {
                    //!! Close
                }
                else
                {
                    //! Abort the shut down operation with mainframe
                    e.Cancel = abort;
                    // Cancelling and hiding keeps the form and its handle alive so the controller
                    // can show it again; only a form tagged as this view's main frame is allowed
                    // to close.
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// Convenience method to open dialog.
        /// Simply calls Show().
        /// Can be overloaded for functional extensions.
        /// </summary>
        public Result ShowView()
        {
            ((Control)this).Show();
            // Show() does not block, so the returned result is whatever m_Result holds at the
            // moment of the call, not the user's answer.
            return m_Result;
        }

        /// <summary>
        /// Convenience method to close dialog.
        /// Simply calls Hide() instead of Close().
        /// Can be overloaded for functional extensions.
        /// </summary>
        public void HideView()
        {
            ((Control)this).Hide();
        }
        #endregion

        #region

        /// <summary>
        /// Form overrides dispose to clean up the component list.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only this class's designer container; base.Dispose still runs for both
            // managed and finalizer paths.
            if (disposing && (this.components != null))
            {
                ((IDisposable)(this.components)).Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Form Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "FormClientView";
        }
        #endregion
    }
}

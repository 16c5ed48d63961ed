using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// shows the current image from the camera and let's the user capture a correction pattern
    /// </summary>
    public partial class ViewFrameCamera : global::TD.SandDock.UserDockableWindow, 
                                           ICameraView,
                                           ILocalizableForm
    {
        private IContainer components;
        private StatusStrip statusStripBottom;
        private CProToolStripStatusLabel toolStripStatusLabelBottom;
        private PictureBox pictureBoxCamera;
        private CProToolStripStatusLabel toolStripStatusLabelCameraParameterSet;
        private CProToolStripStatusLabel toolStripStatusLabelLimit;

        private Dictionary<ToolStripMenuItem, CameraDialogActions> m_CallingToolStripMenuItems;

        public ViewFrameCamera()
        {
            InitializeComponent();
            // Empty strings clear the designer placeholder texts and, through updateLimitLabel,
            // the separator as well.
            StatusMessage = string.Empty;
            CurrentCameraParameterSet = string.Empty;
            // A fixed Guid gives this window the same identity on every run, so SandDock can match
            // it to a stored layout.
            Guid = new Guid("A05CF340-2DE8-4660-88AB-977A0070720A");
            pictureBoxCamera.SizeChanged += pictureBoxCamera_SizeChanged;
            Closing += onClosing;
            // Closing only hides the window and keeps the instance, which is why Destroy does
            // nothing and Dispose is not called.
            CloseAction = TD.SandDock.DockControlCloseAction.HideOnly;
        }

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
            this.statusStripBottom = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelBottom = new CProToolStripStatusLabel();
            this.toolStripStatusLabelLimit = new CProToolStripStatusLabel();
            this.toolStripStatusLabelCameraParameterSet = new CProToolStripStatusLabel();
            this.pictureBoxCamera = new System.Windows.Forms.PictureBox();
            this.statusStripBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCamera)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStripBottom
            // 
            this.statusStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripStatusLabelBottom,
                this.toolStripStatusLabelLimit,
                this.toolStripStatusLabelCameraParameterSet});
            this.statusStripBottom.Location = new System.Drawing.Point(0, 380);
            this.statusStripBottom.Name = "statusStripBottom";
            this.statusStripBottom.Size = new System.Drawing.Size(336, 22);
            this.statusStripBottom.TabIndex = 3;
            // 
            // toolStripStatusLabelBottom
            // 
            this.toolStripStatusLabelBottom.Name = "toolStripStatusLabelBottom";
            this.toolStripStatusLabelBottom.Size = new System.Drawing.Size(44, 17);
            this.toolStripStatusLabelBottom.Text = "LBL_CAMERA";
            // 
            // toolStripStatusLabelLimit
            // 
            this.toolStripStatusLabelLimit.Name = "toolStripStatusLabelLimit";
            this.toolStripStatusLabelLimit.Size = new System.Drawing.Size(11, 17);
            this.toolStripStatusLabelLimit.Text = "|";
            // 
            // toolStripStatusLabelCameraParameterSet
            // 
            this.toolStripStatusLabelCameraParameterSet.Name = "toolStripStatusLabelCameraParameterSet";
            this.toolStripStatusLabelCameraParameterSet.Size = new System.Drawing.Size(57, 17);
            this.toolStripStatusLabelCameraParameterSet.Text = "LBL_PARAMETER";
            // 
            // pictureBoxCamera
            // 
            this.pictureBoxCamera.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxCamera.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxCamera.Name = "pictureBoxCamera";
            this.pictureBoxCamera.Size = new System.Drawing.Size(336, 380);
            this.pictureBoxCamera.TabIndex = 4;
            this.pictureBoxCamera.TabStop = false;
            // 
            // ViewFrameCamera
            // 
            this.Controls.Add(this.pictureBoxCamera);
            this.Controls.Add(this.statusStripBottom);
            this.Name = "ViewFrameCamera";
            this.Size = new System.Drawing.Size(336, 402);
            this.Text = "FRM_CAMERA";
            this.statusStripBottom.ResumeLayout(false);
            this.statusStripBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCamera)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public event EventHandler<CameraOperationController.CameraOperationEventArgs> CallActionClicked;
        private void fireCallActionEvent(CameraDialogActions theAction)
        {
            // Null check leaves the event silent when no controller has subscribed.
            if (CallActionClicked != null)
            {
                CallActionClicked(this, new CameraOperationController.CameraOperationEventArgs(theAction));
            }
        }


        private void pictureBoxCamera_SizeChanged(object sender, EventArgs e)
        {
            // Raised on every size change of the docked picture box, including while the window is
            // being dragged.
            fireCallActionEvent(CameraDialogActions.ImageControlResized);
        }

        private void toolStripComboBoxMeasureMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            fireCallActionEvent(CameraDialogActions.MeasureModeChanged);
        }

        private void CameraDialog_ResizeEnd(object sender, EventArgs e)
        {
            fireCallActionEvent(CameraDialogActions.ImageControlResized);
        }

        public string StatusMessage
        {
            set
            {
                setToolStripStatusLabelText(this, toolStripStatusLabelBottom, value);
                updateLimitLabel();
            }
        }

        #region Implementation of IFormClosing

        /// <summary>
        /// Raised when the view is being closed.
        /// </summary>
        public event FormClosingEventHandler FormClosing;

        /// <summary>
        /// Trigger the <see cref="FormClosing"/> event.
        /// </summary>
        /// <param name="sender">Source of invocation.</param>
        /// <param name="theArgs">Event arguments.</param>
        private void onClosing(object sender, TD.SandDock.DockControlClosingEventArgs theArgs)
        {
            if (FormClosing != null)
            {
                // A new args object is passed, so a handler that sets Cancel on it does not change
                // theArgs and cannot cancel the dock close.
                FormClosing(this, new FormClosingEventArgs(CloseReason.UserClosing, theArgs.Cancel));
            }
        }

        #endregion // IFormClosing

        /// <summary>
        /// Opens the dockable window.
        /// </summary>
        /// <param name="theWindowOwner">Parent container of this form.</param>
        public void Show(IWin32Window theWindowOwner)
        {
            // The owner is ignored, because SandDock opens the window inside its own dock
            // container.
            Open();
        }

        public string CurrentCameraParameterSet
        {
            set
            {
                setToolStripStatusLabelText(this, toolStripStatusLabelCameraParameterSet, value);
                updateLimitLabel();
            }
        }

        private void updateLimitLabel()
        {
            if (InvokeRequired)
            {
                // Re-entered on the UI thread, because the label texts are read and written below.
                Invoke(new Action(updateLimitLabel));
            }
            else
            {
                // The separator is shown only when both the status text and the parameter set are
                // non-empty; otherwise it would stand alone next to a single label.
                if (string.IsNullOrEmpty(toolStripStatusLabelCameraParameterSet.Text) ||
                    string.IsNullOrEmpty(toolStripStatusLabelBottom.Text))
                {
                    setToolStripStatusLabelText(this, toolStripStatusLabelLimit, string.Empty);
                }
                else
                {
                    setToolStripStatusLabelText(this, toolStripStatusLabelLimit, "|");
                }
            }
        }

        private void setToolStripStatusLabelText(Control theControlToInvoke, CProToolStripStatusLabel theLabel, string theText)
        {
            if (theControlToInvoke.InvokeRequired)
            {
                // Calls itself again on the UI thread with the same arguments. Invoke blocks the
                // calling thread until the label has been set.
                theControlToInvoke.Invoke(new Action<Control, CProToolStripStatusLabel, string>(setToolStripStatusLabelText), theControlToInvoke, theLabel, theText);
            }
            else
            {
                theLabel.Text = theText;
                // Clears the localization key so that a later localization pass does not overwrite
                // this runtime text with a translated resource string.
                theLabel.LocKey = string.Empty;
            }
        }
  
        /// <summary>
        /// Destroy object.
        /// </summary>
        public void Destroy() // Dispose is not used, because the form is cached
        {
            // nothing yet
        }

        #region Implementation of ILocalizableForm

        /// <summary>
        /// The localized string with which this object will be initialized.
        /// </summary>
        private string myLocKey = string.Empty;

        /// <summary>
        /// Localization key of this UI element. Default is the name of the control.
        /// </summary>
        public string LocKey
        {
            get
            {
                return myLocKey;
            } // get

            set
            {
                myLocKey = value;
            } // set
        } // LocKey

        /// <summary>
        /// Tranlate an object into users desired language.
        /// </summary>
        public bool LocalizeObject()
        {
            // A key is taken from Text only while none is set and Text is neither empty nor the
            // generic default form caption. After that the translated text is never used as a key.
            if (LocKey.Equals(string.Empty) && (!Text.Equals(string.Empty) && !Text.Equals("FormGaldelio")))
            { // text defined
                LocKey = Text;
            }
            if (!LocKey.Equals(string.Empty))
            {
                // The key is kept and Text is replaced, so calling this again translates from the
                // same key and not from an already translated caption.
                Text = TranslationController.tr(LocKey, this);
            }
            // return 'true' if a non-empty translation has been found.
            return (TranslationController.IsTranslated(LocKey, Text));
        } // public bool LocalizeObject()

        #endregion // ILocalizableForm


        #region Implementation of ICameraView

        /// <summary>
        /// See <see cref="ICameraView.IsLightChangePossible"/> for details.
        /// </summary>
        /// <remarks>
        /// Writing only property, because the application is not allowed to determine if the
        /// light change makes sense. Surely it would be possible to decide this in the camera,
        /// but this change is not part of the MoF, so skipped it.
        /// </remarks>
        public bool IsLightChangePossible
        {
            set
            {
                OperationCamera.IsLightChangePossible = value;
            }
        }

		/// <summary>
		/// See <see cref="ICameraView.CurrentMeasureMode"/> for details.
		/// </summary>
		public GALDELIO.Machines.Pritalio.Auxiliaries.Camera.Camera.MeasureMode CurrentMeasureMode
		{
			get { return OperationCamera.CurrentMeasureMode; }
			set { OperationCamera.CurrentMeasureMode = value; }
		} //

        /// <summary>
        /// See <see cref="ICameraView.ImageControl"/> for details.
        /// </summary>
        public Control ImageControl
        {
            get { return pictureBoxCamera; }
        }

        /// <summary>
        /// Invokes the method of hte base class 'Control.Invoke()'
        /// </summary>
        /// <param name="a"></param>
        object ICameraView.Invoke(Delegate a)
        {
            // Passes through to Control.Invoke so that callers can use the interface to reach the
            // UI thread.
            return this.Invoke(a);
        } // object ICameraView.Invoke(Delegate a)

        void ICameraView.Hide()
        {
            this.Hide();
        } // void ICameraView.Hide()

        bool ICameraView.IsDisposed
        {
            get { return this.IsDisposed; }
        } // bool ICameraView.IsDisposed

        bool ICameraView.Visible
        {
            get { return this.Visible; }
        } // bool ICameraView.Visible

        #endregion     
    } // class ViewFrameCamera
} // namespace GALDELIO.Pritalio.UI

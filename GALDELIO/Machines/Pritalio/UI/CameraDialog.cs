/*
 * Turns menu clicks, measure-mode changes and resizes into one CallActionClicked event carrying a
 * CameraDialogActions value, so the subscriber decides what each action does and the form itself
 * holds no camera logic. The constructor builds the designer controls, fills the measure-mode
 * combo with the Camera.MeasureMode values, hooks the resize and selection handlers, then maps
 * menu items to actions. Every mapped item shares one click handler that looks up its sender. The
 * measure-mode and status-text setters re-enter themselves through Invoke when called off the UI
 * thread, and the light and title setters go through ThreadSafeAccess helpers.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;

namespace GALDELIO.Machines.Pritalio.UI
{
    using System.Windows.Forms;

    using Auxiliaries.Camera.CameraOperationController;
    using Core.UI.Common.CoreResources.Forms;

    ///<summary>
    ///Form for camera view
    ///</summary>
    public partial class CameraDialog : FormBase, ICameraView
    {
        /// <summary>
        /// Keyed by item reference; items absent from it, such as the disabled "Measure Mode:"
        /// label, get no click handler and raise nothing.
        /// </summary>
        private Dictionary<ToolStripMenuItem, CameraDialogActions> m_CallingToolStripMenuItems;

        ///<summary>
        ///Default constructor
        ///</summary>
        public CameraDialog()
        {
            // Must run first: every control field used below stays null until the designer code
            // creates it.
            InitializeComponent();

            toolStripComboBoxMeasureMode.Items.Clear();
            // Items hold boxed MeasureMode values in enum order, which is what lets the
            // CurrentMeasureMode getter cast SelectedItem back to the enum.
            foreach ( Camera.MeasureMode lAvailableEnum in Enum.GetValues( typeof( Camera.MeasureMode ) ) )
            {
                toolStripComboBoxMeasureMode.Items.Add( lAvailableEnum );
            }

            // Hooked after filling, so only later selection changes raise MeasureModeChanged,
            // including ones made through the CurrentMeasureMode setter.
            toolStripComboBoxMeasureMode.SelectedIndexChanged += toolStripComboBoxMeasureMode_SelectedIndexChanged;

            // The picture box is docked to fill, so dragging the form resizes it repeatedly; with
            // ResizeEnd, one user resize can report SizeChanged several times.
            pictureBoxCamera.SizeChanged += pictureBoxCamera_SizeChanged;
            initMenuItems();
        }

        /// <summary>
        /// Allow the caller of the dialog to destroy the form
        /// </summary>
        public void Destroy()
        {
            // Goes through the Dispose override, which also disposes the designer components
            // container.
            Dispose();
        }

        private void initMenuItems()
        {
            // Dictionary.Add throws on a duplicate key, so each menu item can map to only one
            // action.
            m_CallingToolStripMenuItems = new Dictionary<ToolStripMenuItem, CameraDialogActions>();
            m_CallingToolStripMenuItems.Add( showCameraImageSettingsToolStripMenuItem, CameraDialogActions.ShowSettings );
            m_CallingToolStripMenuItems.Add( saveCameraSettingsToolStripMenuItem, CameraDialogActions.SaveSettings );
            m_CallingToolStripMenuItems.Add( setFiducialParametersToolStripMenuItem, CameraDialogActions.ShowFiducialSearchConfig );
            m_CallingToolStripMenuItems.Add( findFiducialToolStripMenuItem, CameraDialogActions.FindFiducials );
            m_CallingToolStripMenuItems.Add( calibrateCameraToolStripMenuItem, CameraDialogActions.CalibrateCamera );
            m_CallingToolStripMenuItems.Add( autoFocusToolStripMenuItem, CameraDialogActions.AutoFocus );
            m_CallingToolStripMenuItems.Add( saveCurrentImageToolStripMenuItem, CameraDialogActions.SaveCurrentImage );
            m_CallingToolStripMenuItems.Add( moveToFocusHeightToolStripMenuItem, CameraDialogActions.MoveToFocusHeight );
            m_CallingToolStripMenuItems.Add( moveCameraOffsetToolStripMenuItem, CameraDialogActions.MoveCameraToHeadPosition );
            m_CallingToolStripMenuItems.Add( moveHeadToCurrentCameraPositionToolStripMenuItem, CameraDialogActions.MoveHeadToCameraPosition );
            m_CallingToolStripMenuItems.Add( switchCrosshairStateToolStripMenuItem, CameraDialogActions.SwitchCrosshairState );
            m_CallingToolStripMenuItems.Add( clearOverlayToolStripMenuItem, CameraDialogActions.ClearOverlay );
            m_CallingToolStripMenuItems.Add( setColorToolStripMenuItem, CameraDialogActions.SetOverlayColor );
            m_CallingToolStripMenuItems.Add( findCirclesToolStripMenuItem, CameraDialogActions.FindCircles );
            m_CallingToolStripMenuItems.Add( findLinesToolStripMenuItem, CameraDialogActions.FindLines );
            m_CallingToolStripMenuItems.Add( pickCircleFinderParamsetToolStripMenuItem, CameraDialogActions.PickCircleFinderParamset );
            m_CallingToolStripMenuItems.Add( pickLineFinderParamsetToolStripMenuItem, CameraDialogActions.PickLineFinderParamset );
            // These two items sit under a menu whose Visible is false, so users cannot reach them,
            // but they stay mapped.
            m_CallingToolStripMenuItems.Add( reInitCameraToolStripMenuItem, CameraDialogActions.ReInitCamera );
            m_CallingToolStripMenuItems.Add( reloadCameraSettingsToolStripMenuItem, CameraDialogActions.LoadSettingsFile );
            m_CallingToolStripMenuItems.Add( changeCameraLightToolStripMenuItem, CameraDialogActions.ShowLightChangeDialog );
            m_CallingToolStripMenuItems.Add( saveCurrentParameterSetToolStripMenuItem, CameraDialogActions.SaveCurrentParameterSet );
            m_CallingToolStripMenuItems.Add( loadCameraParameterSetToolStripMenuItem, CameraDialogActions.LoadParameterSet );
            m_CallingToolStripMenuItems.Add( spiralSearchToolStripMenuItem, CameraDialogActions.ExecuteSpiralSearch );
            m_CallingToolStripMenuItems.Add( createCameraParameterSetToolStripMenuItem, CameraDialogActions.CreateCameraParameterSet );
            m_CallingToolStripMenuItems.Add( findCornerToolStripMenuItem, CameraDialogActions.FindCorner );
            m_CallingToolStripMenuItems.Add( setCurrentHeightAsFocusHeightToolStripMenuItem, CameraDialogActions.SetCurrentHeightAsFocusHeight );
            m_CallingToolStripMenuItems.Add( changeConnectedCameraToolStripMenuItem, CameraDialogActions.ShowAllAvailableCameras );

            // One delegate instance serves all items; the handler tells them apart only by sender.
            EventHandler lEventHandler = new EventHandler( ToolStripMenuItem_Click );
            foreach ( ToolStripMenuItem lToolStripItem in m_CallingToolStripMenuItems.Keys )
            {
                lToolStripItem.Click += lEventHandler;
            }
        }

        private void ToolStripMenuItem_Click( object theSender, EventArgs theEventArgs )
        {
            // Guards against a sender that is not a mapped menu item, so a stray subscription does
            // nothing instead of throwing KeyNotFoundException.
            if ( theSender is ToolStripMenuItem && m_CallingToolStripMenuItems.ContainsKey( theSender as ToolStripMenuItem ) )
            {
                fireCallActionEvent( m_CallingToolStripMenuItems[theSender as ToolStripMenuItem] );
            }
        }

        private delegate void setMeasurementModeDelegate( Camera.MeasureMode theMode );

        private void setMeasurementMode( Camera.MeasureMode theMode )
        {
            // From a worker thread, Invoke runs this same method synchronously on the UI thread
            // and blocks the caller until it finishes; the return keeps the control from being
            // touched twice or off-thread.
            if ( InvokeRequired )
            {
                setMeasurementModeDelegate lDelegate = setMeasurementMode;
                Invoke( lDelegate, theMode );
                return;
            }
            toolStripComboBoxMeasureMode.SelectedItem = theMode;
        }

        /// <summary>
        /// Sets if light change is possible. Disable that feature if there is no good backlight requipped.
        /// </summary>
        public bool IsLightChangePossible
        {
            set => ThreadSafeAccess.SetToolStripItemEnabled( this, changeCameraLightToolStripMenuItem, value );
        }

        /// <summary>
        /// Get or Set current measure mode
        /// </summary>
        public Camera.MeasureMode CurrentMeasureMode
        {
            get
            {
                // Returns None while nothing is selected, as right after construction, because no
                // selection is set when the combo is filled.
                return toolStripComboBoxMeasureMode.SelectedItem == null || !(toolStripComboBoxMeasureMode.SelectedItem is Camera.MeasureMode) ?
                    Camera.MeasureMode.None :
                    (Camera.MeasureMode) toolStripComboBoxMeasureMode.SelectedItem;
            }
            set
            {
                setMeasurementMode( value );
            }
        }

        /// <summary>
        /// Get Picturebox
        /// </summary>
        public Control ImageControl
        {
            // Exposed as a plain Control so the caller can work with the image area without the
            // form's other controls.
            get { return pictureBoxCamera; }
        }

        /// <summary>
        /// Reports an action requested from the camera dialog.
        /// </summary>
        public event EventHandler<CameraOperationEventArgs> CallActionClicked;

        private void fireCallActionEvent( CameraDialogActions theAction )
        {
            // With no subscriber, the action is silently dropped; otherwise handlers run
            // synchronously on the thread that raised it, the UI thread for clicks.
            if ( CallActionClicked != null )
            {
                CallActionClicked( this, new CameraOperationEventArgs( theAction ) );
            }
        }

        private void pictureBoxCamera_SizeChanged( object sender, EventArgs e )
        {
            // Reported with the same action as ResizeEnd, so a subscriber cannot tell the two
            // sources apart.
            fireCallActionEvent( CameraDialogActions.SizeChanged );
        }

        private void toolStripComboBoxMeasureMode_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Raised for user picks and for programmatic changes through setMeasurementMode alike.
            fireCallActionEvent( CameraDialogActions.MeasureModeChanged );
        }

        private void CameraDialog_ResizeEnd( object sender, EventArgs e )
        {
            fireCallActionEvent( CameraDialogActions.SizeChanged );
        }

        private delegate void setStatusMessageDelegate( string theText );

        /// <summary>
        /// Set status line text
        /// </summary>
        public string StatusMessage
        {
            set
            {
                setStatusMessage( value );
            }
        }

        private void setStatusMessage( string theText )
        {
            // Same self-invoking pattern as setMeasurementMode; Invoke blocks the calling thread
            // until the label is updated.
            if ( InvokeRequired )
            {
                setStatusMessageDelegate lDelegate = setStatusMessage;
                Invoke( lDelegate, theText );
                return;
            }
            toolStripStatusLabelBottom.Text = theText;
        }

        /// <summary>
        /// Set the name of currently loaded camera parameter set.
        /// </summary>
        public string CurrentCameraParameterSet
        {
            set
            {
                // Null or empty restores the plain title; for example, "Default" gives "Camera -
                // Parameter Set: Default".
                if ( string.IsNullOrEmpty( value ) )
                {
                    ThreadSafeAccess.SetControlText( this, "Camera" );
                }
                else
                {
                    ThreadSafeAccess.SetControlText( this, "Camera - Parameter Set: " + value );
                }
            }
        }
    }
}

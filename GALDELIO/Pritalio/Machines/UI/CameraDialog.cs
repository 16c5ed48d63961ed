/*
 * Shows a camera image in a picture box and turns menu clicks, measure-mode changes and window
 * resizes into CameraDialogActions raised through CallActionClicked. The camera side listens to
 * that event, writes back the mode, status text, caption and menu state, and reaches the form only
 * through ICameraView. Menu items are linked to actions once, through the
 * m_CallingToolStripMenuItems dictionary built by initMenuItems. The measure-mode combo box holds
 * translated names, so filling it and reading the mode back both go through getLocalizedName. The
 * constructor runs a fixed order: designer setup, filling the modes, attaching handlers, building
 * the dictionary, menu translation and registration with LanguageManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.UI;

using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using ICameraView = GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.ICameraView;
using GALDELIO.Core.CAAManager;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using DeviceError;
using GALDELIO.Core.Utility.UI;


using GALDELIO.Pritalio.Machines.Common;
// RI::2D_7500
// RI::3D_7500
namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Form used as the camera view. Other code drives it through ICameraView, and its setters can
    /// be called off the UI thread because they marshal through ThreadSafeAccess or Invoke.
    /// </summary>
    public class CameraDialog : FormBase, ICameraView
    {
        /// <summary>
        /// Lets setMeasurementMode re-invoke itself on the UI thread.
        /// </summary>
        private delegate void setMeasurementModeDelegate(CameraMeasureMode theMode);

        #region C'tor and Dtor
        /// <summary>
        /// InitializeComponent must run first, because every later step touches controls it
        /// creates.
        /// </summary>
        public CameraDialog()
        {
            //
            // Required for Windows Forms Designer support
            //
            InitializeComponent();          // for Designer use

            // The measure modes are filled before the selection handler is attached, so filling
            // them does not fire MeasurementModeChanged during construction.
            LocalizeMeasureModes();

            // Picture box resizes are passed on through EvSizeChanged, and the listener receives
            // the picture box as sender.
            pictureBoxCamera.SizeChanged += new EventHandler(pictureBoxCamera_SizeChanged);
            toolStripComboBoxMeasureMode.SelectedIndexChanged += new EventHandler(toolStripComboBoxMeasureMode_SelectedIndexChanged);
            // The menu items must be registered before LocalizeMenu runs, because LocalizeMenu
            // walks this dictionary's keys.
            initMenuItems();
            LocalizeMenu();

            //
            // Add Form to Translation
            //
            LanguageManager.AddControl(this);
        }



        /// <summary>
        /// Internal so a language change can refill the list. After the refill no item is selected,
        /// so CurrentMeasureMode reads as the default until a mode is set again.
        /// </summary>
        internal void LocalizeMeasureModes()
        {
            // The items are cleared first so that calling this again after a language change
            // replaces the names instead of appending a second set.
            toolStripComboBoxMeasureMode.Items.Clear();

            // The items follow enum declaration order. CurrentMeasureMode depends on the same
            // names, not on their positions.
            foreach (CameraMeasureMode lMode in Enum.GetValues(typeof(CameraMeasureMode)))
            {
                // Each entry is the translated text, not the enum value, so the getter later has
                // to match strings back to modes.
                toolStripComboBoxMeasureMode.Items.Add(getLocalizedName(lMode));
            }
        }


        /// <summary>
        /// Maps a mode to a fixed resource key and translates it with this form as context. For
        /// example, Tilted becomes "MeasureModeTilt" and then that key's text in the current
        /// language. Filling the list, selecting an item and reading it back all call this, so the
        /// three stay consistent only while the translation does not change between calls.
        /// </summary>
        private string getLocalizedName(CameraMeasureMode aMode)
        {
            string lName;
            switch (aMode)
            {
                case CameraMeasureMode.Flat:
                    {
                        lName = "MeasureModeFlat";
                        break;
                    }

                case CameraMeasureMode.Concentric:
                    {
                        lName = "MeasureModeFocus";
                        break;
                    }

                case CameraMeasureMode.Tilted:
                    {
                        lName = "MeasureModeTilt";
                        break;
                    }

                case CameraMeasureMode.SingleFocus:
                    {
                        lName = "MeasureModeSingleFocus";
                        break;
                    }



                // Any value without its own case shows the Concentric name. Reading the mode back
                // then returns Concentric, not the value that was set.
                default:
                    lName = "MeasureModeFocus";
                    break;
            }
            // The key is only the lookup; the combo box and the comparisons use the translated
            // result.
            return TranslationWrapper.tr(lName, this);
        }
        #endregion

        /// <summary>
        /// Dispose closes the window and releases the form. The instance must not be shown again
        /// afterwards.
        /// </summary>
        public void Destroy()
        {
            // Both callers that close the window for good and the form's own teardown end in
            // Dispose(bool) below.
            this.Dispose();
        }
        #region publics


        /// <summary>
        /// Determines, if menu item lightness is available
        /// </summary>
        public bool IsLightChangePossible
        {
            // Write-only. The camera side switches the light menu item on or off without needing a
            // reference to the item itself.
            set
            {
                // The item's enabled state is set through ThreadSafeAccess, so this setter can be
                // called from any thread.
                ThreadSafeAccess.SetToolStripItemEnabled(this, changeCameraLightToolStripMenuItem, value);
            }
        }

        /// <summary>
        /// changes / gets the camera measurement mode.
        /// </summary>
        public CameraMeasureMode CurrentMeasureMode
        {
            // Example: if the selected text equals the translation of "MeasureModeTilt", the loop
            // checks Flat and Concentric without a match, then matches Tilted and returns it.
            get
            {
                // With nothing selected, the enum's default value is returned.
                if (toolStripComboBoxMeasureMode.SelectedItem == null)
                    return default(CameraMeasureMode); //< default mode

                // Handles items that were added as enum values rather than as strings.
                if (toolStripComboBoxMeasureMode.SelectedItem is CameraMeasureMode)
                    return (CameraMeasureMode)toolStripComboBoxMeasureMode.SelectedItem;

                // Entries added by LocalizeMeasureModes are strings, so this is the branch
                // normally taken.
                if (toolStripComboBoxMeasureMode.SelectedItem is string)
                {
                    foreach (CameraMeasureMode lMode in Enum.GetValues(typeof(CameraMeasureMode)))
                    {
                        // The combo box holds translated display strings rather than enum values,
                        // so the mode is recovered by translating every enum value again and
                        // comparing case-insensitively. If the language changes without
                        // LocalizeMeasureModes being called again, no entry matches and the
                        // default mode is returned.
                        if (getLocalizedName(lMode).Equals(toolStripComboBoxMeasureMode.SelectedItem as string, StringComparison.InvariantCultureIgnoreCase))
                            return lMode;
                    }
                }

                // Reached when the selected item is neither a mode nor a string, or when no
                // translated name matches.
                return default(CameraMeasureMode);  //< default mode
            }
            set
            {
                // The setter never writes a field. The combo box selection is the only store of
                // the current mode.
                setMeasurementMode(value);
            }
        }

        /// <summary>
        /// Hands out the picture box control itself, so the camera side can place the image and
        /// overlays into it and size them to it.
        /// </summary>
        public Control ImageControl
        {
            get
            {
                return pictureBoxCamera;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles all menustrip clicks
        /// </summary>
        public event EventHandler<CameraOperationEventArgs> CallActionClicked;


        /// <summary>
        /// Raised from pictureBoxCamera_SizeChanged for each size change of the picture box, not of
        /// the form.
        /// </summary>
        public virtual event EventHandler EvSizeChanged;


        public event EventHandler EvFormShown;


        /// <summary>
        /// Fires a call action event to MachCamera especially handed over action type
        /// </summary>
        /// <param name="theAction"></param>
        private void fireCallActionEvent(CameraDialogActions theAction)
        {
            // With no subscriber, clicks are silently dropped.
            if (CallActionClicked != null)
                CallActionClicked(this, new CameraOperationEventArgs(theAction));
        }


        /// <summary>
        /// One handler is shared by all registered items, and the sender decides which action is
        /// raised. A click on an item that was never added to the dictionary does nothing.
        /// </summary>
        private void ToolStripMenuItem_Click(object theSender, EventArgs theEventArgs)
        {
            // Only items registered in initMenuItems raise an action. Any other sender is ignored.
            if (theSender is ToolStripMenuItem && m_CallingToolStripMenuItems.ContainsKey(theSender as ToolStripMenuItem))
                fireCallActionEvent(m_CallingToolStripMenuItems[theSender as ToolStripMenuItem]);
        }

        #endregion

        /// <summary>
        /// Private worker for the CurrentMeasureMode setter. It also serves as the target of the
        /// delegate it invokes, so the second pass runs on the UI thread and skips the Invoke
        /// branch.
        /// </summary>
        private void setMeasurementMode(CameraMeasureMode theMode)
        {
            // The mode can be set from a machine thread. The call is marshalled to the UI thread
            // and blocks until the combo box has been updated.
            if (this.InvokeRequired)
            {
                // The delegate type declared at the top of the class exists only so this method
                // can pass itself to Invoke.
                Invoke(new setMeasurementModeDelegate(setMeasurementMode), new object[] { theMode });
                return;
            }

            // Selection is made by the translated string, so it only works if the items were
            // filled by LocalizeMeasureModes in the current language. Setting the item raises
            // SelectedIndexChanged, which fires MeasurementModeChanged back to the listener even
            // when the change came from code.
            toolStripComboBoxMeasureMode.SelectedItem = getLocalizedName(theMode);

        }


        /// <summary>
        /// See ICameraView
        /// </summary>
        public string StatusMessage
        {
            // Write-only and usable from any thread. Each set replaces the whole status text.
            set
            {
                Action lAction = null;
                // The value is captured by the lambda and applied to the label on the UI thread.
                lAction = () =>
                {
                    toolStripStatusLabelBottom.Text = value;
                };
                // Runs the lambda directly when already on the UI thread, otherwise marshals it
                // there.
                ThreadSafeAccess.InvokeIfRequired(this, lAction);
            }
        }

        /// <summary>
        /// Write-only. It changes only the window caption, using the set name when one is given.
        /// </summary>
        public string CurrentCameraParameterSet
        {
            set
            {
                // With no parameter set name, the plain translated dialog title is shown.
                if (!string.IsNullOrEmpty(value))
                    ThreadSafeAccess.SetControlText(this, TranslationWrapper.format("Kamera - {0}", this, new object[] { value }));
                else
                    ThreadSafeAccess.SetControlText(this, TranslationWrapper.tr("CameraDialog", this));

            }
        }

        /// <summary>
        /// Determines the visibility of the parameter set menu items depending on the host application
        /// </summary>
        /// <param name="theHostApplication"></param>
        internal void UpdateView(HostApplication theHostApplication)
        {
            // Runs on the UI thread, because the host may call this from another thread.
            Action lAction = () =>
            {
                // Every host except HM gets the parameter set items. The fiducial search paramset
                // item is always hidden regardless of the host.
                bool lLocalCameraLicence = theHostApplication != HostApplication.HM;

                // The create, load and both finder-parameter items share one flag, so they are
                // shown or hidden together.
                this.createCameraParameterSetToolStripMenuItem.Visible = lLocalCameraLicence;

                this.loadCameraParameterSetToolStripMenuItem.Visible = lLocalCameraLicence;

                this.pickCircleFinderParamsetToolStripMenuItem.Visible = lLocalCameraLicence;
                this.pickLineFinderParamsetToolStripMenuItem.Visible = lLocalCameraLicence;
                this.pickFiducialSearchParamsetToolStripMenuItem.Visible = false;
            };
            // The captured host value is applied to all menu items in one pass on the UI thread.
            ThreadSafeAccess.InvokeIfRequired(this, lAction);
        }

        /// <summary>
        /// Translates the texts of the menu items and of the status label
        /// </summary>
        internal void LocalizeMenu()
        {
            // Returns early if the item dictionary has not been built yet.
            if (m_CallingToolStripMenuItems == null || m_CallingToolStripMenuItems.Keys == null)
                return;

            // The keys are copied into a separate list so the top-level menus can be added without
            // changing the dictionary that drives the clicks.
            List<ToolStripMenuItem> lMenuItems = new List<ToolStripMenuItem>();

            foreach (ToolStripMenuItem lItem in m_CallingToolStripMenuItems.Keys)
            {
                lMenuItems.Add(lItem);
            }

            // These top-level menus trigger no action, so they are not in the dictionary and are
            // added here so they are still translated.
            lMenuItems.Add(measureModeToolStripMenuItem);
            lMenuItems.Add(optionsToolStripMenuItem);
            lMenuItems.Add(actionsToolStripMenuItem);
            lMenuItems.Add(movementToolStripMenuItem);
            lMenuItems.Add(overlayToolStripMenuItem);
            lMenuItems.Add(searchToolStripMenuItem);

            foreach (ToolStripMenuItem anItem in lMenuItems)
            {
                // Items that are null or already disposed are skipped, so a late call during
                // teardown does not touch released controls.
                if (anItem == null || anItem.IsDisposed)
                    continue;

                string aNewText = TranslationWrapper.tr(anItem.Text, this);
                if (aNewText.StartsWith(""))
                    continue;

                // Each item and the status label are updated through the UI thread, because this
                // method is internal and may be called from elsewhere.
                ThreadSafeAccess.InvokeIfRequired(this, () => { anItem.Text = aNewText; });
            }

            string aNewLabelText = TranslationWrapper.tr(toolStripStatusLabelBottom.Text, this);
            if (aNewLabelText.StartsWith(""))
                return;

            ThreadSafeAccess.InvokeIfRequired(this, () => { toolStripStatusLabelBottom.Text = aNewLabelText; });
        }

        #region overridden methods

        /// <summary>
        /// Extends the base Dispose with the designer component container.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "components", Justification = "The components field gets disposed by base implementation")]
        protected override void Dispose(bool aDisposing)
        {
            // Disposes the designer components only on an explicit dispose, not during
            // finalization.
            if (aDisposing)
            {
                if (components != null)
                    components.Dispose();
            }

            // The base call must run in both the disposing and the finalizing case so FormBase can
            // release its own resources.
            base.Dispose(aDisposing);
        }


        /// <summary>
        /// Forwards picture box resizes, so listeners can react to the image area changing size.
        /// </summary>
        private void pictureBoxCamera_SizeChanged(object sender, EventArgs e)
        {
            // Without a subscriber, resize notifications are dropped.
            if (EvSizeChanged != null)
                EvSizeChanged(sender, e);
        }


        /// <summary>
        /// If measurement mode of camera should be changed, invert Call camera action event for changes to the camera.
        /// camera class should then return an UpdateView() call with desired measuring mode.
        /// 
        /// See Camera App
        /// 
        /// Application.Camera.NotifyParameterOptionsChanged
        /// 
        /// See MachCamera
        /// 
        /// EvCameraDialogAction
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripComboBoxMeasureMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection change is not applied here. It is reported as an action, and the
            // camera side is expected to answer with the new mode.
            fireCallActionEvent(CameraDialogActions.MeasurementModeChanged);
        }

        /// <summary>
        /// Attached in InitializeComponent, not in the constructor.
        /// </summary>
        private void CameraDialog_ResizeEnd(object sender, EventArgs e)
        {
            // Fired once after an interactive resize ends, not for every intermediate size.
            fireCallActionEvent(CameraDialogActions.ResizeEnds);
        }


        /// <summary>
        /// These explicit members expose Form behaviour through ICameraView, so callers can hold
        /// the interface without a reference to the Form.
        /// </summary>
        object ICameraView.Invoke(Delegate e)
        {
            // Blocks until the delegate has run on the UI thread and returns its result to the
            // caller.
            return Invoke(e);
        }



        /// <summary>
        /// Hides the window without disposing it, so it can be shown again through Show.
        /// </summary>
        void ICameraView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// The parameter is the owner window, so the dialog stays tied to that window.
        /// </summary>
        void ICameraView.Show(IWin32Window e)
        {
            Show(e);
        }

        /// <summary>
        /// These two properties let the camera side check whether the form can still be used before
        /// calling it.
        /// </summary>
        bool ICameraView.IsDisposed { get { return IsDisposed; } }
        bool ICameraView.Visible { get { return Visible; } }


        /// <summary>
        /// Handlers are attached directly to the form's own FormClosing event.
        /// </summary>
        event System.Windows.Forms.FormClosingEventHandler ICameraView.FormClosing
        {
            // Adding and removing go straight to the form's event, so removal must use the same
            // handler instance that was added.
            add { this.FormClosing += value; }
            remove { this.FormClosing -= value; }
        }



        #endregion

        #region initialisation
        
        /// <summary>
        /// Add all menu ClickEvents and initialize m_CallingToolStripMenuItems dictionary
        /// </summary>
        private void initMenuItems()
        {
            // The dictionary maps each menu item to the action it raises and also supplies the
            // item list used by LocalizeMenu. Adding the same item twice throws ArgumentException.
            m_CallingToolStripMenuItems = new Dictionary<ToolStripMenuItem, CameraDialogActions>();

            // One shared handler serves every item. The action is looked up from the sender.
            EventHandler lClickHandler = new EventHandler(ToolStripMenuItem_Click);

            // PritaLio
            m_CallingToolStripMenuItems.Add(this.showCameraImageSettingsToolStripMenuItem, CameraDialogActions.CameraSettings);
            // The light item is also enabled and disabled by IsLightChangePossible, and that does
            // not change this mapping.
            m_CallingToolStripMenuItems.Add(this.changeCameraLightToolStripMenuItem, CameraDialogActions.ChangeLight);
            m_CallingToolStripMenuItems.Add(this.saveCameraSettingsToolStripMenuItem, CameraDialogActions.SaveCameraSettingsAtMachine);
            m_CallingToolStripMenuItems.Add(this.saveCurrentParameterSetToolStripMenuItem, CameraDialogActions.SaveCurrentCameraParameterSet);
            m_CallingToolStripMenuItems.Add(this.setFiducialParametersToolStripMenuItem, CameraDialogActions.MiscParameter);
            m_CallingToolStripMenuItems.Add(this.setColorToolStripMenuItem, CameraDialogActions.SetColor);
            // Handlers receive only the action value, so the item name and the action name need
            // not match.
            m_CallingToolStripMenuItems.Add(this.calibrateCameraToolStripMenuItem, CameraDialogActions.Contrast);
            m_CallingToolStripMenuItems.Add(this.autoFocusToolStripMenuItem, CameraDialogActions.AutoFocus);
            m_CallingToolStripMenuItems.Add(this.moveCameraOffsetToolStripMenuItem, CameraDialogActions.MoveCameraOffset);
            m_CallingToolStripMenuItems.Add(this.moveToFocusHeightToolStripMenuItem, CameraDialogActions.MoveToFocus);
            m_CallingToolStripMenuItems.Add(this.saveCurrentImageToolStripMenuItem, CameraDialogActions.SaveImage);
            m_CallingToolStripMenuItems.Add(this.moveHeadToCurrentCameraPositionToolStripMenuItem, CameraDialogActions.MoveHeadToCurrentCameraPosition);
            m_CallingToolStripMenuItems.Add(this.findFiducialToolStripMenuItem, CameraDialogActions.FindFiducial);
            m_CallingToolStripMenuItems.Add(this.clearOverlayToolStripMenuItem, CameraDialogActions.ClearOverlay);
            m_CallingToolStripMenuItems.Add(this.switchCrosshairStateToolStripMenuItem, CameraDialogActions.ShowCrosshair);
            m_CallingToolStripMenuItems.Add(this.findCirclesToolStripMenuItem, CameraDialogActions.FindCircle);
            m_CallingToolStripMenuItems.Add(this.findLinesToolStripMenuItem, CameraDialogActions.FindLine);
            m_CallingToolStripMenuItems.Add(this.spiralSearchToolStripMenuItem, CameraDialogActions.SpiralSearch);
            m_CallingToolStripMenuItems.Add(this.pickLineFinderParamsetToolStripMenuItem, CameraDialogActions.PickLineFinderParameters);
            m_CallingToolStripMenuItems.Add(this.pickCircleFinderParamsetToolStripMenuItem, CameraDialogActions.PickCircleFinderParameters);
            // This item and the next one sit under the hidden outdated-items menu, so they cannot
            // be clicked unless that menu is made visible.
            m_CallingToolStripMenuItems.Add(reloadCameraSettingsToolStripMenuItem, CameraDialogActions.ReloadCameraSettings);
            m_CallingToolStripMenuItems.Add(reInitCameraToolStripMenuItem, CameraDialogActions.ReInitCamera);
            m_CallingToolStripMenuItems.Add(this.loadCameraParameterSetToolStripMenuItem, CameraDialogActions.LoadCameraParameterSet);

            // Its visibility is set by UpdateView, but it stays registered whatever the host
            // application is.
            m_CallingToolStripMenuItems.Add(this.createCameraParameterSetToolStripMenuItem, CameraDialogActions.CreateCameraParameterSet);
            m_CallingToolStripMenuItems.Add(this.findCornerToolStripMenuItem, CameraDialogActions.FindCorner);
            m_CallingToolStripMenuItems.Add(this.setCurrentHeightAsFocusHeightToolStripMenuItem, CameraDialogActions.SetCurrentHeightAsFocus);
            m_CallingToolStripMenuItems.Add(this.changeConnectedCameraToolStripMenuItem, CameraDialogActions.ChangeCamera);

            // The handler is attached once per dictionary entry. Calling this method again would
            // add a second handler to each item, so every click would fire twice.
            foreach (ToolStripMenuItem lItem in m_CallingToolStripMenuItems.Keys)
            {
                // The same delegate instance is added to each item, so a single `-=` with this
                // instance would remove it again from each item.
                lItem.Click += lClickHandler;
            }
        }
        #endregion

        #region private
        
        /// <summary>
        /// Null until initMenuItems runs; LocalizeMenu checks for that before reading it.
        /// </summary>
        Dictionary<ToolStripMenuItem, CameraDialogActions> m_CallingToolStripMenuItems;
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBoxCamera;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showCameraImageSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem actionsToolStripMenuItem;
        /// <summary>
        /// The only place the current measure mode is held. Both the getter and the setter work on
        /// its selected item.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxMeasureMode;
        private System.Windows.Forms.ToolStripMenuItem measureModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCameraSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem setFiducialParametersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findFiducialToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calibrateCameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchCrosshairStateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoFocusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeCameraLightToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem moveToFocusHeightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveCameraOffsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem movementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem overlayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearOverlayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findCirclesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findLinesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveHeadToCurrentCameraPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem pickCircleFinderParamsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pickLineFinderParamsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadCameraSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reInitCameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentParameterSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadCameraParameterSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pickFiducialSearchParamsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem spiralSearchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createCameraParameterSetToolStripMenuItem;
        /// <summary>
        /// Parent of the reload and re-init items; InitializeComponent sets it invisible.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem outdateMenuItemsToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStripBottom;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBottom;
        private System.Windows.Forms.ToolStripMenuItem findCornerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setCurrentHeightAsFocusHeightToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem changeConnectedCameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;

        /// <summary>
        /// Builds the menus, the picture box and the status strip. Layout is suspended for the
        /// whole build and resumed at the end so the controls are measured only once. The
        /// measure-mode menu item is disabled and sits above the combo box in the actions menu. The
        /// picture box is docked to fill the space between the menu strip and the status strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeConnectedCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.showCameraImageSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeCameraLightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveCameraSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCurrentParameterSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadCameraParameterSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createCameraParameterSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measureModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxMeasureMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.setFiducialParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findFiducialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrateCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoFocusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCurrentImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.movementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setCurrentHeightAsFocusHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToFocusHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.moveCameraOffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveHeadToCurrentCameraPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.overlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchCrosshairStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearOverlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findCirclesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findLinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.pickCircleFinderParamsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pickLineFinderParamsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pickFiducialSearchParamsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.spiralSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findCornerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outdateMenuItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadCameraSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reInitCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxCamera = new System.Windows.Forms.PictureBox();
            this.statusStripBottom = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelBottom = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCamera)).BeginInit();
            this.statusStripBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.actionsToolStripMenuItem,
            this.movementToolStripMenuItem,
            this.overlayToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.outdateMenuItemsToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "";
            this.menuStripMain.Size = new System.Drawing.Size(692, 24);
            this.menuStripMain.TabIndex = 1;
            this.menuStripMain.Text = "";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeConnectedCameraToolStripMenuItem,
            this.toolStripSeparator6,
            this.showCameraImageSettingsToolStripMenuItem,
            this.changeCameraLightToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveCameraSettingsToolStripMenuItem,
            this.saveCurrentParameterSetToolStripMenuItem,
            this.loadCameraParameterSetToolStripMenuItem,
            this.createCameraParameterSetToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(92, 20);
            this.optionsToolStripMenuItem.Text = "";
            // 
            // changeConnectedCameraToolStripMenuItem
            // 
            this.changeConnectedCameraToolStripMenuItem.Name = "";
            this.changeConnectedCameraToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.changeConnectedCameraToolStripMenuItem.Text = "";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "";
            this.toolStripSeparator6.Size = new System.Drawing.Size(234, 6);
            // 
            // showCameraImageSettingsToolStripMenuItem
            // 
            this.showCameraImageSettingsToolStripMenuItem.Name = "";
            this.showCameraImageSettingsToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.showCameraImageSettingsToolStripMenuItem.Text = "";
            // 
            // changeCameraLightToolStripMenuItem
            // 
            this.changeCameraLightToolStripMenuItem.Name = "";
            this.changeCameraLightToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.changeCameraLightToolStripMenuItem.Text = "";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "";
            this.toolStripSeparator2.Size = new System.Drawing.Size(234, 6);
            // 
            // saveCameraSettingsToolStripMenuItem
            // 
            this.saveCameraSettingsToolStripMenuItem.Name = "";
            this.saveCameraSettingsToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.saveCameraSettingsToolStripMenuItem.Text = "";
            // 
            // saveCurrentParameterSetToolStripMenuItem
            // 
            this.saveCurrentParameterSetToolStripMenuItem.Name = "";
            this.saveCurrentParameterSetToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.saveCurrentParameterSetToolStripMenuItem.Text = "";
            // 
            // loadCameraParameterSetToolStripMenuItem
            // 
            this.loadCameraParameterSetToolStripMenuItem.Name = "";
            this.loadCameraParameterSetToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.loadCameraParameterSetToolStripMenuItem.Text = "";
            // 
            // createCameraParameterSetToolStripMenuItem
            // 
            this.createCameraParameterSetToolStripMenuItem.Name = "";
            this.createCameraParameterSetToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.createCameraParameterSetToolStripMenuItem.Text = "";
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.measureModeToolStripMenuItem,
            this.toolStripComboBoxMeasureMode,
            this.toolStripSeparator1,
            this.setFiducialParametersToolStripMenuItem,
            this.findFiducialToolStripMenuItem,
            this.calibrateCameraToolStripMenuItem,
            this.autoFocusToolStripMenuItem,
            this.saveCurrentImageToolStripMenuItem});
            this.actionsToolStripMenuItem.Name = "";
            this.actionsToolStripMenuItem.Size = new System.Drawing.Size(92, 20);
            this.actionsToolStripMenuItem.Text = "";
            // 
            // measureModeToolStripMenuItem
            // 
            this.measureModeToolStripMenuItem.Enabled = false;
            this.measureModeToolStripMenuItem.Name = "";
            this.measureModeToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.measureModeToolStripMenuItem.Text = "";
            // 
            // toolStripComboBoxMeasureMode
            // 
            this.toolStripComboBoxMeasureMode.Name = "";
            this.toolStripComboBoxMeasureMode.Size = new System.Drawing.Size(121, 21);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "";
            this.toolStripSeparator1.Size = new System.Drawing.Size(192, 6);
            // 
            // setFiducialParametersToolStripMenuItem
            // 
            this.setFiducialParametersToolStripMenuItem.Name = "";
            this.setFiducialParametersToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.setFiducialParametersToolStripMenuItem.Text = "";
            // 
            // findFiducialToolStripMenuItem
            // 
            this.findFiducialToolStripMenuItem.Name = "";
            this.findFiducialToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.findFiducialToolStripMenuItem.Text = "";
            // 
            // calibrateCameraToolStripMenuItem
            // 
            this.calibrateCameraToolStripMenuItem.Name = "";
            this.calibrateCameraToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.calibrateCameraToolStripMenuItem.Text = "";
            // 
            // autoFocusToolStripMenuItem
            // 
            this.autoFocusToolStripMenuItem.Name = "";
            this.autoFocusToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.autoFocusToolStripMenuItem.Text = "";
            // 
            // saveCurrentImageToolStripMenuItem
            // 
            this.saveCurrentImageToolStripMenuItem.Name = "";
            this.saveCurrentImageToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.saveCurrentImageToolStripMenuItem.Text = "";
            // 
            // movementToolStripMenuItem
            // 
            this.movementToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setCurrentHeightAsFocusHeightToolStripMenuItem,
            this.moveToFocusHeightToolStripMenuItem,
            this.toolStripSeparator5,
            this.moveCameraOffsetToolStripMenuItem,
            this.moveHeadToCurrentCameraPositionToolStripMenuItem});
            this.movementToolStripMenuItem.Name = "";
            this.movementToolStripMenuItem.Size = new System.Drawing.Size(102, 20);
            this.movementToolStripMenuItem.Text = "";
            // 
            // setCurrentHeightAsFocusHeightToolStripMenuItem
            // 
            this.setCurrentHeightAsFocusHeightToolStripMenuItem.Name = "";
            this.setCurrentHeightAsFocusHeightToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.setCurrentHeightAsFocusHeightToolStripMenuItem.Text = "";
            // 
            // moveToFocusHeightToolStripMenuItem
            // 
            this.moveToFocusHeightToolStripMenuItem.Name = "";
            this.moveToFocusHeightToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.moveToFocusHeightToolStripMenuItem.Text = "";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "";
            this.toolStripSeparator5.Size = new System.Drawing.Size(241, 6);
            // 
            // moveCameraOffsetToolStripMenuItem
            // 
            this.moveCameraOffsetToolStripMenuItem.Name = "";
            this.moveCameraOffsetToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.moveCameraOffsetToolStripMenuItem.Text = "";
            // 
            // moveHeadToCurrentCameraPositionToolStripMenuItem
            // 
            this.moveHeadToCurrentCameraPositionToolStripMenuItem.Name = "";
            this.moveHeadToCurrentCameraPositionToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
            this.moveHeadToCurrentCameraPositionToolStripMenuItem.Text = "";
            // 
            // overlayToolStripMenuItem
            // 
            this.overlayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.switchCrosshairStateToolStripMenuItem,
            this.clearOverlayToolStripMenuItem,
            this.setColorToolStripMenuItem});
            this.overlayToolStripMenuItem.Name = "";
            this.overlayToolStripMenuItem.Size = new System.Drawing.Size(92, 20);
            this.overlayToolStripMenuItem.Text = "";
            // 
            // switchCrosshairStateToolStripMenuItem
            // 
            this.switchCrosshairStateToolStripMenuItem.Name = "";
            this.switchCrosshairStateToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.switchCrosshairStateToolStripMenuItem.Text = "";
            // 
            // clearOverlayToolStripMenuItem
            // 
            this.clearOverlayToolStripMenuItem.Name = "";
            this.clearOverlayToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.clearOverlayToolStripMenuItem.Text = "";
            // 
            // setColorToolStripMenuItem
            // 
            this.setColorToolStripMenuItem.Name = "";
            this.setColorToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.setColorToolStripMenuItem.Text = "";
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findCirclesToolStripMenuItem,
            this.findLinesToolStripMenuItem,
            this.toolStripSeparator3,
            this.pickCircleFinderParamsetToolStripMenuItem,
            this.pickLineFinderParamsetToolStripMenuItem,
            this.pickFiducialSearchParamsetToolStripMenuItem,
            this.toolStripSeparator4,
            this.spiralSearchToolStripMenuItem,
            this.findCornerToolStripMenuItem});
            this.searchToolStripMenuItem.Name = "";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(87, 20);
            this.searchToolStripMenuItem.Text = "";
            // 
            // findCirclesToolStripMenuItem
            // 
            this.findCirclesToolStripMenuItem.Name = "";
            this.findCirclesToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.findCirclesToolStripMenuItem.Text = "";
            // 
            // findLinesToolStripMenuItem
            // 
            this.findLinesToolStripMenuItem.Name = "";
            this.findLinesToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.findLinesToolStripMenuItem.Text = "";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "";
            this.toolStripSeparator3.Size = new System.Drawing.Size(257, 6);
            // 
            // pickCircleFinderParamsetToolStripMenuItem
            // 
            this.pickCircleFinderParamsetToolStripMenuItem.Name = "";
            this.pickCircleFinderParamsetToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.pickCircleFinderParamsetToolStripMenuItem.Text = "";
            // 
            // pickLineFinderParamsetToolStripMenuItem
            // 
            this.pickLineFinderParamsetToolStripMenuItem.Name = "";
            this.pickLineFinderParamsetToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.pickLineFinderParamsetToolStripMenuItem.Text = "";
            // 
            // pickFiducialSearchParamsetToolStripMenuItem
            // 
            this.pickFiducialSearchParamsetToolStripMenuItem.Name = "";
            this.pickFiducialSearchParamsetToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.pickFiducialSearchParamsetToolStripMenuItem.Text = "";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "";
            this.toolStripSeparator4.Size = new System.Drawing.Size(257, 6);
            // 
            // spiralSearchToolStripMenuItem
            // 
            this.spiralSearchToolStripMenuItem.Name = "";
            this.spiralSearchToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.spiralSearchToolStripMenuItem.Text = "";
            // 
            // findCornerToolStripMenuItem
            // 
            this.findCornerToolStripMenuItem.Name = "";
            this.findCornerToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.findCornerToolStripMenuItem.Text = "";
            // 
            // outdateMenuItemsToolStripMenuItem
            // 
            this.outdateMenuItemsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadCameraSettingsToolStripMenuItem,
            this.reInitCameraToolStripMenuItem});
            this.outdateMenuItemsToolStripMenuItem.Name = "";
            this.outdateMenuItemsToolStripMenuItem.Size = new System.Drawing.Size(118, 20);
            this.outdateMenuItemsToolStripMenuItem.Text = "";
            this.outdateMenuItemsToolStripMenuItem.Visible = false;
            // 
            // reloadCameraSettingsToolStripMenuItem
            // 
            this.reloadCameraSettingsToolStripMenuItem.Name = "";
            this.reloadCameraSettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.reloadCameraSettingsToolStripMenuItem.Text = "";
            // 
            // reInitCameraToolStripMenuItem
            // 
            this.reInitCameraToolStripMenuItem.Name = "";
            this.reInitCameraToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.reInitCameraToolStripMenuItem.Text = "";
            // 
            // pictureBoxCamera
            // 
            this.pictureBoxCamera.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxCamera.Location = new System.Drawing.Point(0, 24);
            this.pictureBoxCamera.Name = "";
            this.pictureBoxCamera.Size = new System.Drawing.Size(692, 509);
            this.pictureBoxCamera.TabIndex = 0;
            this.pictureBoxCamera.TabStop = false;
            // 
            // statusStripBottom
            // 
            this.statusStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelBottom});
            this.statusStripBottom.Location = new System.Drawing.Point(0, 511);
            this.statusStripBottom.Name = "";
            this.statusStripBottom.Size = new System.Drawing.Size(692, 22);
            this.statusStripBottom.TabIndex = 2;
            // 
            // toolStripStatusLabelBottom
            // 
            this.toolStripStatusLabelBottom.Name = "";
            this.toolStripStatusLabelBottom.Size = new System.Drawing.Size(99, 17);
            this.toolStripStatusLabelBottom.Text = "";
            // 
            // CameraDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(692, 533);
            this.Controls.Add(this.statusStripBottom);
            this.Controls.Add(this.pictureBoxCamera);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "";
            this.LocKey = "";
            this.ResizeEnd += new System.EventHandler(this.CameraDialog_ResizeEnd);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCamera)).EndInit();
            this.statusStripBottom.ResumeLayout(false);
            this.statusStripBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}

/*
 * Shows the tool task of the tool loaded in the Pritalio machine in an embedded tool panel, and
 * lets the user edit and save it. The constructor connects the panel's save request to onSave.
 * onSave updates the task in the tool library, saves the library, then pushes the tool parameters
 * to the machine and re-applies the spindle speed if the spindle is turning. UpdateToolInfo fills
 * the panel from machine state, or shows a reason text when the connection, material, tool or task
 * is missing. On becoming visible, the window refreshes and relocalizes only if the language has
 * changed since the last localization, which is recorded in myLangKey.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;

#endregion Using directives

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// This is the displayer for the selected data.
    /// </summary>
    public class ViewFrameTool : TD.SandDock.UserDockableWindow, ILocalizableForm
    {
        #region executed at startup

        /// <summary>
        /// Constructor method for ViewFrameTool control.
        /// </summary>
        public ViewFrameTool()
        {
            // Both keys start empty. An empty myLangKey makes the first OnVisibleChanged with
            // Visible true refresh the tool info and localize.
            myLocKey = string.Empty;
            myLangKey = string.Empty; // do not chage to Resource.LangKey

            //  Required for Windows Form Designer support.
            InitializeComponent();

            // Set Guid by Type so
            // FrontendLibrary.GetSnapshot(DockingControl)
            // can find GUID. Name and Type are used there as key.
            Guid = new Guid(Properties.Resources.FRAME_TOOL_GUID);

            // Update tool panel if task is applied to the local tool
            myToolPanel.TaskSaveRequested += new EventHandler<EventArgs>(onSave);
            // DisableToolInfo only has an effect if IsOpen is already true at this point.
            DisableToolInfo();
        }

        /// <summary>
        /// Should be called after changing tool images.
        /// </summary>
        public void ReloadToolImages()
        {
            myToolPanel.UpdateInfo();
        }

        #endregion executed at startup

        #region event handlers

        /// <summary>
        /// Handles the save request of the tool panel.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onSave(object theSender, EventArgs theArgs)
        {
            // Each step gates the next. The library is saved only if the task update succeeded,
            // and the machine is updated only if both succeeded. A failure at either step ends in
            // the warning message instead.
            bool doUpdate = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.UpdateToolTask(myToolPanel.SelectedTask);

            if (doUpdate)
            {
                doUpdate = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.Save();
            }

            if (doUpdate)
            {
                ToolController toolController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController;
                SpindleMotor spindle = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotor;

                toolController.UpdateToolParameters(toolController.CurrentlyLoadedTool);

                // The speed is re-applied only while the spindle turns, so saving never starts a
                // stopped spindle. For example, a rotation of 0.0 skips this, while any positive
                // rotation sets the loaded task's RotationSpeed, cast to long.
                if (spindle.CurrentMotorRotation > 0.0d)
                {
                    ToolTask loadedTask = toolController.CurrentlyLoadedTool.CurrentToolTask;
                    spindle.SetRotation((long)loadedTask.RotationSpeed);
                }
            }
            else
            {
                // Both a failed task update and a failed save lead to this single warning.
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("SaveTipToTool_Message", this));
            }
        }

        /// <summary>
        /// Overriden VisibleChanged DockControl Handler
        /// </summary>
        /// <param name="theArgs"></param>
        protected override void OnVisibleChanged(EventArgs theArgs)
        {
            base.OnVisibleChanged(theArgs);

            if (Visible)
            {
                // Work is done only if nothing has been localized yet (empty key) or the current
                // language differs from the stored one. Showing and hiding the window in the same
                // language therefore skips the refresh.
                if ((string.Empty.Equals(myLangKey)) || (!myLangKey.Equals(TranslationController.GetCurentLanguage())))
                {
                    UpdateToolInfo();

                    if (LocalizeObject())
                    {
                        // The language is stored only when localization reports success;
                        // LocalizeObject as written always returns true.
                        myLangKey = TranslationController.GetCurentLanguage();
                    }
                }
            }
        }

        #endregion event handlers

        #region public methods

        /// <summary>
        /// Disables the tool information.
        /// </summary>
        public void DisableToolInfo()
        {
            // A window that is not open keeps its panel untouched.
            if (IsOpen)
            {
                myToolPanel.ClearInfo(Properties.Resources.TOOL_UNAVAILABLE);
                myToolPanel.LocalizeObject(this);
            };
        }

        /// <summary>
        /// Updating the tool information.
        /// </summary>
        public void UpdateToolInfo()
        {
            if (IsOpen)
            {
                // The checks run in order: connection, inserted material, loaded tool, then its
                // task. The first missing piece decides the resource text shown. For example, a
                // connected machine with no inserted material shows MAT_NOT_CONFIGURED without the
                // tool being examined.
                if (UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected)
                {
                    PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
                    string matInserted = pritalio.PritalioSettings.Material.Material_InsertedType;

                    if (!string.IsNullOrEmpty(matInserted))
                    {
                        ToolInstance toolUnderTest = pritalio.ToolController.CurrentlyLoadedTool;

                        if ((toolUnderTest != null) && (ToolInstance.IsValid(toolUnderTest)))
                        {
                            ToolTask task = toolUnderTest.CurrentToolTask;
                            if ((task != null) && (ToolTask.IsValid(task)))
                            {
                                // The task is only handed to the panel when it differs from the
                                // one already selected, so an equal task does not reset the panel.
                                if (!task.IsEqual(myToolPanel.SelectedTask))
                                {

                                    myToolPanel.SetSelectedTask(task);
                                }

                                // Editing is allowed only when the pen is both reported and
                                // expected up, and no tool exchange is running. For example, a pen
                                // that is currently up but expected down makes the panel
                                // read-only.
                                bool penUp = (pritalio.Pen.CurrentState == PenState.Up) && (pritalio.Pen.ExpectedState == PenState.Up);
                                ToolExchange exchange = pritalio.ToolController.ToolExchange;
                                myToolPanel.ReadOnly = (!penUp || exchange.IsCurrentlyExchanging);

                                // A hidden window skips localization here. OnVisibleChanged
                                // localizes on showing only if the language differs from
                                // myLangKey.
                                if (Visible)
                                {
                                    myToolPanel.LocalizeObject(this);
                                }
                            }
                            else
                            {
                                myToolPanel.ClearInfo(Properties.Resources.TOOL_NOT_AVAILABLE);
                            }
                        }
                        else
                        {
                            myToolPanel.ClearInfo(Properties.Resources.TOOL_NOT_AVAILABLE);
                        }
                    }
                    else
                    {
                        myToolPanel.ClearInfo(Properties.Resources.MAT_NOT_CONFIGURED);
                    }
                }
                else
                {
                    myToolPanel.ClearInfo(Properties.Resources.NOT_CONNECTED);
                }
            }
        }

        #endregion public methods

        #region ILocalizeObject

        /// <summary>
        /// Gets or sets the loc key.Should contain
        /// the relative path to the object in the Localisation folder.
        /// </summary>
        /// <value>The loc key.</value>
        public string LocKey
        {
            get { return myLocKey; }
            set { myLocKey = value; }
        }

        /// <summary>
        /// Localizes the object.
        /// </summary>
        /// <returns></returns>
        public bool LocalizeObject()
        {
            // retranslate
            bool ReturnValue = true;

            // The window title is translated only when a LocKey is set, while the panel is
            // localized in every case.
            if ((LocKey != null) && (!string.Empty.Equals(LocKey)))
            {
                this.Text = TranslationController.tr(LocKey, this);
            }

            myToolPanel.LocalizeObject(this);

            return ReturnValue;
        }
        #endregion ILocalizeObject

        #region protected members

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Everything else, including the child
            // controls, is left to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion protected members

        #region private fields

        /// <summary>
        /// The language in use at the last successful localization, or empty if none has happened
        /// yet.
        /// </summary>
        private string myLangKey;
        private string myLocKey;

        /// <summary>
        /// Tool Panel
        /// </summary>
        private PritalioExternToolPanel myToolPanel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion private fields

        #region Designer Created

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            myToolPanel = new PritalioExternToolPanel();
            this.SuspendLayout();
            //
            // myToolPanel
            //
            myToolPanel.BackColor = System.Drawing.Color.White;
            myToolPanel.Location = new System.Drawing.Point(0, 0);
            myToolPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            myToolPanel.Name = "myToolPanel";
            myToolPanel.Size = new System.Drawing.Size(413, 400);
            myToolPanel.TabIndex = 0;
            //
            // ViewFrameTool
            //
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(myToolPanel);
            this.Name = "ViewFrameTool";
            this.Size = new System.Drawing.Size(413, 400);
            this.ResumeLayout(false);
        }

        #endregion Designer Created
    }
}

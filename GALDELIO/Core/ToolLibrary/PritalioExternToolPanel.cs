/*
 * Tasks whose tool class or material is custom get an editable extern task control, and other
 * tasks fall back to the base panel's control. When that extern control reports an apply click,
 * the panel raises TaskSaveRequested so listeners can save the task. ClearInfo and UpdateInfo both
 * go through SetSelectedTask. ReadOnly reads and writes the current task control's flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary.Events;
using GALDELIO.Core.Utility;

/* <summary>
 * This represents the user control for permanent tool editing.
 * </summary>
 */
namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Specialization class for the Pritalio extern tool panel window.
    /// </summary>
    public class PritalioExternToolPanel : PritalioToolPanel
    {
#region Attributes, Properties, Events

        private IContainer components;

        public event EventHandler<EventArgs> TaskSaveRequested;

        public PritalioExternToolPanel ()
        {
            InitializeComponent ();
        }

#endregion
#region Methods

        public void ClearInfo ( string theStatusMessage )
        {
            SetSelectedTask ( null );
            ToolDescriptionText = theStatusMessage;
        }

        public bool ReadOnly
        {
            get
            {
                // With no task control this returns false, so an empty panel never counts as
                // read-only.
                return ( TaskControl != null && ( TaskControl.ReadOnly ) );
            }
            set
            {
                // With no task control the value is dropped, not kept for a control created later.
                if ( TaskControl != null )
                {
                    TaskControl.ReadOnly = value;
                }
            }
        }

        /// <summary>
        /// Update the information.
        /// </summary>
        public void UpdateInfo ()
        {
            // Passing the current selection back in refreshes what is shown without choosing a
            // different task.
            SetSelectedTask ( SelectedTask );
        }

        private void onClickApply ( object sender, EventArgs args )
        {
            // The null check skips raising the event when nothing has subscribed.
            if ( TaskSaveRequested != null )
            {
                TaskSaveRequested ( this, new EventArgs () );
            }
        }

        protected override void onTaskObjectChanged ( object sender, EventTaskChanged theArgs )
        {
            base.onTaskObjectChanged ( sender, theArgs );
        }

        protected override ITaskControl CreateTaskControl ( ToolTask theToolTask )
        {
            ITaskControl myTaskControl = null;

            // An invalid task yields a null control.
            if ( ToolTask.IsValid ( theToolTask ) )
            {
                if ( theToolTask.ToolClass.Custom || theToolTask.Material.Custom )
                {
                    PritalioExternTaskControl myTaskControlExtern = new PritalioExternTaskControl ( this.TaskProperties ( theToolTask.ToolClass.Type ) );
                    myTaskControl = myTaskControlExtern;
                    // A custom task's control starts editable, whatever ReadOnly reported before
                    // it was created.
                    myTaskControl.ReadOnly = false;
                    myTaskControl.ToolTaskObject = theToolTask;
                    // This subscription links the control's apply action to TaskSaveRequested
                    // through onClickApply; base-created controls get no such link.
                    myTaskControlExtern.ApplyClicked += new EventHandler<EventArgs> ( onClickApply );
                }
                else
                {
                    myTaskControl = base.CreateTaskControl ( theToolTask );
                }
            }

            return ( myTaskControl );
        }

#endregion

#region Component Designer generated code

        protected override void Dispose ( Boolean disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose ();
                }

            }
            base.Dispose ( disposing );

        }

        private void InitializeComponent ()
        {
            this.SuspendLayout ();

            this.myMainPanel.Size = new System.Drawing.Size ( 348, 427 );
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 6, 13 );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PritalioExternToolPanel";
            this.ResumeLayout ( false );
        }

#endregion

    }
}

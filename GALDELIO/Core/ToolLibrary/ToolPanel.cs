/*
 * A base WinForms control that shows a tool's content inside a gray-themed group box, with an
 * inner panel that fills it. The selection methods only store or clear the selected task here, and
 * they are virtual so derived panels can build their own UI; CreateTaskControl returns null by
 * default. Changes are reported through raiseTaskChangedEvent, which passes them to handlers
 * attached with the internal TaskChanged event.
 */
namespace GALDELIO.Core.ToolLibrary
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing;

    using GALDELIO.Core;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.ToolLibrary.Events;


    public class ToolPanel : UserControl
    {
        /// <summary>
        /// Backing delegate for the TaskChanged accessors below; it stays null until a handler is
        /// added.
        /// </summary>
        private System.EventHandler<EventTaskChanged> myTaskChanged;

        internal event System.EventHandler<EventTaskChanged> TaskChanged
        {
            add
            {
                // Delegate.Combine with a null first argument returns value alone, so the first
                // subscription needs no special case.
                this.myTaskChanged = (System.EventHandler<EventTaskChanged>)System.Delegate.Combine(this.myTaskChanged, value);
            }
            remove
            {
                // Removing the last handler sets the field back to null, which
                // raiseTaskChangedEvent checks for.
                this.myTaskChanged = (System.EventHandler<EventTaskChanged>)System.Delegate.Remove(this.myTaskChanged, value);
            }
        }

        private System.ComponentModel.IContainer components;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myMainGroupBox;
        /// <summary>
        /// Subclasses put their controls here; it fills the group box with 3 pixels of padding.
        /// </summary>
        protected Panel myMainPanel;
        private ControllerFormMain _controller;
        private ToolTask mySelectedTask;

        public ToolPanel()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Write-only; replaces the group box caption, which starts as "INIT".
        /// </summary>
        protected string PanelText
        {
            set
            {
                myMainGroupBox.Text = value;
            }
        }


        #region ' Properties '

        internal ControllerFormMain Controller
        {
            get
            {
                return _controller;
            }
            set
            {
                _controller = value;
            }
        }

        [Browsable(false)]
        public ToolTask SelectedTask
        {
            get
            {
                return mySelectedTask;
            }
            // Only this panel and its subclasses can change the selection.
            protected set
            {
                mySelectedTask = value;
            }
        }
        #endregion

        #region ' Public Functions '

        /// <summary>
        /// sets the tool information
        /// </summary>
        /// <param name="theSelectedTool">the ToolClass info</param>
        public virtual void SetSelectedTool(ToolClass theSelectedTool)
        {
            // Selecting a whole tool leaves no single task selected.
            SelectedTask = null;
        }


        /// <summary>
        /// sets the task information
        /// </summary>
        /// <param name="theSelectedTask">the ToolTask info</param>
        public virtual void SetSelectedTask(ToolTask theSelectedTask)
        {
            SelectedTask = theSelectedTask;
        }


        /// <summary>
        /// sets the information of several tasks
        /// </summary>
        /// <param name="theSelectedTask">the ToolTask infos</param>
        protected virtual ITaskControl CreateTaskControl(ToolTask theToolTask)
        {
            // The base class supplies no control for any task.
            return null;
        }

        public virtual void SetSelectedTasks(List<ToolTask> theSelectedTask)
        {
            // Selecting several tasks also leaves no single task selected.
            SelectedTask = null;
        }
        #endregion

        #region ' Protected Functions '

        /// <summary>
        /// triggers the event for a changed task
        /// </summary>
        /// <param name="theArgs">
        /// arguments with information 
        /// regarding the changed task
        /// </param>
        protected internal void raiseTaskChangedEvent(EventTaskChanged theArgs)
        {
            // With no subscribers the delegate is null, so calling it directly would throw.
            if (myTaskChanged != null)
            {
                myTaskChanged(this, theArgs);
            }
        }
        #endregion

        #region ' Disposal '
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The group box fills this control and the panel fills the group box, so both resize with
        /// the host.
        /// </summary>
        private void InitializeComponent()
        {
            this.myMainGroupBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myMainPanel = new System.Windows.Forms.Panel();
            this.myMainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainGroupBox
            // 
            this.myMainGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.myMainGroupBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myMainGroupBox.Controls.Add(this.myMainPanel);
            this.myMainGroupBox.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMainGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMainGroupBox.ForeColor = System.Drawing.Color.Black;
            this.myMainGroupBox.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myMainGroupBox.Location = new System.Drawing.Point(0, 0);
            this.myMainGroupBox.Name = "myMainGroupBox";
            this.myMainGroupBox.Size = new System.Drawing.Size(451, 446);
            this.myMainGroupBox.TabIndex = 0;
            this.myMainGroupBox.TabStop = false;
            this.myMainGroupBox.Text = "INIT";
            this.myMainGroupBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Gray;
            // 
            // myMainPanel
            // 
            this.myMainPanel.BackColor = System.Drawing.Color.Transparent;
            this.myMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainPanel.Location = new System.Drawing.Point(3, 18);
            this.myMainPanel.Name = "myMainPanel";
            this.myMainPanel.Padding = new System.Windows.Forms.Padding(3);
            this.myMainPanel.Size = new System.Drawing.Size(445, 425);
            this.myMainPanel.TabIndex = 0;
            // 
            // ToolPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.myMainGroupBox);
            this.Name = "ToolPanel";
            this.Size = new System.Drawing.Size(451, 446);
            this.myMainGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Tool panel of the laser tool libraries: shows the current task's laser properties in a grid
    /// and asks for new or removed tasks through its buttons.
    /// </summary>
    public class LaserToolPanel : ToolPanel
    {
        [Flags]
        public enum AvailableTaskOperations
        {
            None = 0,
            Add = 1,
            Remove = 2,
            CopyPaste = 4
        }

        private GeneralTaskControl myTaskGrid;
        private Button myBtnAdd;
        private Button myBtnRemove;
        private AvailableTaskOperations myAvailableOperations;

        public event EventHandler NewTaskRequested;

        public event EventHandler RemoveTaskRequested;

        public LaserToolPanel()
        {
            FlowLayoutPanel aButtons = new FlowLayoutPanel();
            aButtons.Dock = DockStyle.Bottom;
            aButtons.AutoSize = true;
            myBtnAdd = new Button();
            myBtnAdd.Text = TranslationController.tr("Add", this);
            myBtnAdd.Click += delegate { if (NewTaskRequested != null) NewTaskRequested(this, EventArgs.Empty); };
            myBtnRemove = new Button();
            myBtnRemove.Text = TranslationController.tr("Remove", this);
            myBtnRemove.Click += delegate { if (RemoveTaskRequested != null) RemoveTaskRequested(this, EventArgs.Empty); };
            aButtons.Controls.Add(myBtnAdd);
            aButtons.Controls.Add(myBtnRemove);
            myMainPanel.Controls.Add(aButtons);
            AvailableOperations = AvailableTaskOperations.None;
        }

        public AvailableTaskOperations AvailableOperations
        {
            get { return myAvailableOperations; }
            set
            {
                myAvailableOperations = value;
                myBtnAdd.Visible = (value & AvailableTaskOperations.Add) != 0;
                myBtnRemove.Visible = (value & AvailableTaskOperations.Remove) != 0;
            }
        }

        protected virtual string[] TaskProperties
        {
            get { return new string[0]; }
        }

        public ToolTask CurrentTask
        {
            get { return SelectedTask; }
            set { SetSelectedTask(value); }
        }

        public override void SetSelectedTask(ToolTask theSelectedTask)
        {
            base.SetSelectedTask(theSelectedTask);
            if (myTaskGrid == null)
            {
                myTaskGrid = new GeneralTaskControl(TaskProperties);
                myTaskGrid.Dock = DockStyle.Fill;
                myTaskGrid.TaskChanged += delegate(object theSender, Events.EventTaskChanged theArgs) { raiseTaskChangedEvent(theArgs); };
                myMainPanel.Controls.Add(myTaskGrid);
                myTaskGrid.BringToFront();
            }
            myTaskGrid.ToolTaskObject = theSelectedTask;
        }
    }
}

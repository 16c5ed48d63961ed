using System;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary.Events;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Property grid that shows the given properties of a tool task and reports each edit.
    /// </summary>
    internal class GeneralTaskControl : PropertyGrid, ITaskControl
    {
        private readonly string[] myProperties;
        private ToolTask myToolTask;
        private bool myReadOnly;

        public event EventHandler<EventTaskChanged> TaskChanged;

        public GeneralTaskControl(string[] theProperties)
        {
            myProperties = theProperties;
        }

        public ToolTask ToolTaskObject
        {
            get { return myToolTask; }
            set
            {
                myToolTask = value;
                SelectedObject = value == null ? null : new MemberFilter(value, myProperties);
            }
        }

        public bool ReadOnly
        {
            get { return myReadOnly; }
            set { myReadOnly = value; Enabled = !value; }
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            base.OnPropertyValueChanged(e);
            if (TaskChanged != null) TaskChanged(this, new EventTaskChanged(myToolTask));
        }
    }
}

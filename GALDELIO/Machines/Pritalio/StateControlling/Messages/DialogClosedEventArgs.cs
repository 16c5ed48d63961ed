/*
 * Event data for a closed dialog: which dialog closed and whether the tool might have changed. The
 * constructor sets both values, and public setters let handlers change them afterwards.
 */
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
    public class DialogClosedEventArgs : EventArgs
    {
        private Dialogs m_Dialog;
        /// <summary>
        /// The flag tells handlers whether they need to re-check the current tool.
        /// </summary>
        private bool m_ToolMightHaveChanged;

        public Dialogs Dialog
        {
            set
            {
                this.m_Dialog = value;
            }
            get
            {
                return this.m_Dialog;
            }
        }

        public bool ToolMightHaveChanged
        {
            set
            {
                this.m_ToolMightHaveChanged = value;
            }
            get
            {
                return this.m_ToolMightHaveChanged;
            }
        }

        public DialogClosedEventArgs(Dialogs theDialog, bool theToolMightHaveChanged) : base()
        {
            this.m_Dialog = theDialog;
            this.m_ToolMightHaveChanged = theToolMightHaveChanged;
        }
    }

}

/*
 * Carries which dialog was closed and whether closing it may have changed the tool, for handlers
 * of a dialog-closed event. The constructor sets both values, and both stay writable afterwards.
 */
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
    public class DialogClosedEventArgs : EventArgs
    {
        #region Variables, Properties

        private Dialogs m_Dialog;

        public Dialogs Dialog
        {
            get
            {
                return m_Dialog;
            }
            set
            {
                m_Dialog = value;
            }
        }

        /// <summary>
        /// This is a hint, not a confirmation: true says the tool may have changed while the dialog
        /// was open, not that it did.
        /// </summary>
        private bool m_ToolMightHaveChanged;

        public bool ToolMightHaveChanged
        {
            get
            {
                return m_ToolMightHaveChanged;
            }
            set
            {
                m_ToolMightHaveChanged = value;
            }
        }

        #endregion

        #region Construction

        public DialogClosedEventArgs(Dialogs theDialog,
                                     bool theToolMightHaveChanged)
        {
            m_Dialog = theDialog;

            m_ToolMightHaveChanged = theToolMightHaveChanged;
        }

        #endregion
    }
}

using System;

namespace GALDELIO.Pritalio.Machines.Machine
{
    #region | Event arguments for requesting the ToolController |

    /// <summary>
    /// Event argument. Event reference toolction request
    /// </summary>
    public class ToolControllerReferenceNeededEventArgs : EventArgs
    {
        /// <summary>
        /// The member for the reference request
        /// </summary>
        private ToolControllerContainer m_ToolControllerReference;

        #region Properties

        /// <summary>
        /// Gets/Sets the tool controller reference
        /// </summary>
        /// <value>
        /// Reference on the tool controller container
        /// </value>
        public ToolControllerContainer ToolControllerReference
        {
            get
            {
                return m_ToolControllerReference;
            }
            set
            {
                // Replacing the container here breaks that link, since the raiser still holds the
                // old container; set its ToolController instead.
                m_ToolControllerReference = value;
            }
        }

        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theToolController">given ToolController reference
        /// necessary for the tool change interactive tool selection</param>
        public ToolControllerReferenceNeededEventArgs(
            ref ToolControllerContainer theToolController)
            : base()
        {
            // The container object itself is stored, not its controller, so a handler that sets
            // ToolController on it is seen by the code that raised the event.
            ToolControllerReference = theToolController;
        }
    }

    #endregion | Event arguments for requesting the ToolController |
}

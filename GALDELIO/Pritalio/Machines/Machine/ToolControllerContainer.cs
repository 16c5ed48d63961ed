using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.Machine
{
    /// <summary>
    /// encapsulates a reference to the tool controller container - 
    /// necessary for providing a reference dynamically needed
    /// </summary>
    public class ToolControllerContainer
    {
        /// <summary>
        /// Remembers the ToolController reference
        /// </summary>
        private ToolController m_ToolController;
        /// <summary>
        /// Gets or sets the tool controller.
        /// </summary>
        /// <value>
        /// The tool controller.
        /// </value>
        public ToolController ToolController
        {
            get
            {
                return m_ToolController;
            }
            set
            {
                // Any value is accepted, null included, so a handler can clear the reference as
                // well as set it.
                m_ToolController = value;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolControllerContainer"/> class.
        /// </summary>
        public ToolControllerContainer()
        {
            // The container starts empty; a caller must check for null before using the
            // controller, because nothing here fills it in.
            m_ToolController = null;
        }
    }
}

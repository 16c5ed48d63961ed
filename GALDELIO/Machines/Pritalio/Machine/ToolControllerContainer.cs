using System.Runtime.CompilerServices;
using GALDELIO.Machines.Pritalio.ToolControlling;

namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// This class is used as container for the tool controller created at startup to pass a reference 
    /// of this instance to event subscribers
    /// </summary>
    public class ToolControllerContainer
    {
        private ToolController m_ToolController;

        /// <summary>
		/// Gets or sets a reference of a tool controller
		/// </summary>
		public ToolController ToolController
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return m_ToolController; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { m_ToolController = value; }
		}


        #region [...] Construction / Destruction [...]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolControllerContainer()
        {
            // Stays null until a subscriber to the reference-needed event assigns a controller.
            m_ToolController = null;
        }

        #endregion
    }
    /// <summary>
    /// This class is used as container for the tool container created at startup to pass a reference 
    /// of this instance to event subscribers
    /// </summary>
    public class ToolControllerReferenceNeededEventArgs : System.EventArgs
    {
        private ToolControllerContainer m_ToolControllerReference;

        /// <summary>
		/// Gets or sets a reference of a newly created ToolControllerSmcu4
		/// </summary>
        public ToolControllerContainer ToolControllerReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return m_ToolControllerReference; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { m_ToolControllerReference = value; }
		}

        #region [...] Constructors [...]

        /// <summary>
        /// Creates a new instance of ToolControllerReferenceNeededEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolControllerReferenceNeededEventArgs(ref ToolControllerContainer theToolController)
        {
            m_ToolControllerReference = theToolController;
        }
        #endregion
    }
}

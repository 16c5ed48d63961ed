using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Controller
{
    /// <summary>
    /// Base of the 2D machine controllers: holds the machine's components (connection, start-up,
    /// cover, status light, events and messages) and its state.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Machine2D
    {
        protected Connection2DBase m_Connection;

        protected Startup2DBase m_Startup;

        protected Cover2DBase m_Cover;

        protected StatusLight m_StatusLight;

        protected CommunicationController m_CommunicationController;

        private bool m_HasUnclearedError;

        public Cover2DBase Cover
        {
            get { return m_Cover; }
        }

        public Startup2DBase Startup
        {
            get { return m_Startup; }
        }

        public StatusLight StatusLight
        {
            get { return m_StatusLight; }
        }

        public CommunicationController CommunicationController
        {
            get { return m_CommunicationController; }
        }

        /// <summary>
        /// Whether the connection to the machine is established.
        /// </summary>
        public bool IsConnected
        {
            get { return m_Connection != null && m_Connection.IsConnected; }
        }

        /// <summary>
        /// An error the machine reported that was not cleared yet.
        /// </summary>
        public bool HasUnclearedError
        {
            get { return m_HasUnclearedError; }
            internal set { m_HasUnclearedError = value; }
        }

        /// <summary>
        /// Whether commands wait for the machine (synchronous) or are only queued.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }

        /// <summary>
        /// Waits until the machine has executed the queued commands.
        /// </summary>
        public abstract Result SynchronizeMachine();

        public abstract Result GetIOPort(MotionIOConstants.DigitalPorts thePortId, out int thePortValue);

        public abstract Result SetIOPort(MotionIOConstants.DigitalPorts thePortId, int thePortValue);
    }
}

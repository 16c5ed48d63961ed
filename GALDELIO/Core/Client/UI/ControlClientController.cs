/*
 * Keeps a client and its device form side by side for a control. Writing Client stores the value
 * and refreshes m_Device from it. Construction first assigns Container from GetContainer, then
 * calls RegisterViewControls.
 */
using System.ComponentModel;
using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Core.Client.UI
{
    public partial class ControlClientController
    {
        #region Fields

        public IClient m_Client;
        public IDevice m_Device;

        #endregion Fields

        #region Constructors

        public ControlClientController()
        {
            Container = GetContainer();

            RegisterViewControls();
        }

        #endregion Constructors

        #region Properties

        public IClient Client
        {
            get
            {
                return m_Client;
            }
            // m_Device ends up as the same object when the client implements IDevice, and null
            // otherwise; null input gives null for both, because 'is' is false for null.
            set
            {
                m_Client = value;
                if (m_Client is IDevice)
                {
                    m_Device = m_Client as IDevice;
                }
                else
                {
                    m_Device = null;
                }
            }
        }

        #endregion Properties
    }
}

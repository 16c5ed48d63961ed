/*
 * Keeps a client and its device form side by side for a form view. Writing Client refreshes
 * m_Device from the value. The constructor assigns Container before it calls RegisterViewControls.
 */
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Core.Client.UI
{
    public partial class FormClientViewController
    {
        #region Fields

        public IClient m_Client;
        public IDevice m_Device;

        #endregion Fields

        #region Constructors

        public FormClientViewController()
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
            // The device field follows the client: an IDevice client is stored twice under both
            // types, while any other client or null clears m_Device, since 'is' fails on null.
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

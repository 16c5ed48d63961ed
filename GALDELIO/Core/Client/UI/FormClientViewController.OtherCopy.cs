/*
 * Tracks a client and, when it also implements IDevice, the same object as a device.
 */
using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Core.Client.UI
{

    public class FormClientViewController
    {
        public IClient m_Client;
        public IDevice m_Device;

        public IClient Client
        {
            get { return m_Client; }
            set
            {
                m_Client = value;
                // Setting Client always refreshes m_Device, so a non-device client or null clears
                // it.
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
    }
}

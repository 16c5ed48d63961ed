/*
 * A serial device with persisted settings that declares a config request event and a
 * FireConfigRequest method, both taking the device itself.
 */
namespace Laser
{
    public interface ISerialCommDevice : GALDELIO.Core.Client.IContracts.ISettingsPersist, Infrastructure.ISerialCommSettings
    {
        event ConfigRequest EvConfigRequest;

        void FireConfigRequest(ISerialCommDevice pDevice);

        #region delegate definitions

        public delegate void ConfigRequest(ISerialCommDevice pDevice);

        #endregion
    }
}

/*
 * Numeric identifiers for the client dialogs, spaced a thousand apart per area. The configuration
 * pages take 3010 to 3050 beside CONFIGURATION_GENERAL at 3000, and the later names are packed
 * just above 18000.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.ID
{
    #region Enumerations: DialogID
    
    public enum DialogID
    {
        APPLICATION_FULL = 0,

        CALIBRATION_GENERAL = 1000,

        CLIENTTEST = 2000,

        CONFIGURATION_ALGORITHM = 3010,

        CONFIGURATION_CONNECTION = 3020,

        CONFIGURATION_FILTER = 3030,

        CONFIGURATION_GENERAL = 3000,

        CONFIGURATION_HAL = 3040,

        CONFIGURATION_IMAGING = 3050,

        CONSOLE = 4000,

        CONTROL = 5000,

        CURRENT_SETTINGS = 6000,

        DIAGNOSTICS = 7000,

        INSPECTION = 8000,

        GRAPHICS = 9000,

        MASKING = 10000,

        NODE_STATES = 11000,

        OPERATOR = 12000,

        SERIAL_PORT_MONITOR = 13000,

        STATISTICS = 14000,

        VISION = 15000,

        TOOLLIBRARY = 16000,
        
        CONVERSION = 17000,

        MOTIONIO_ID_CONNECT_DIALOG = 18000,
        // The client (013) and the laser register their console and settings views under these names.
        ClientConsole = CONSOLE,
        ClientDeviceSettings = 18002,
        /// <summary>
        /// An alias has the same value as the name it points to, so ClientSettings equals
        /// CURRENT_SETTINGS and the two cannot both be case labels in one switch.
        /// </summary>
        ClientSettings = CURRENT_SETTINGS,
        DialogClient = 18004,
        FAULT_MONITOR = 18005,
        FAULT_MONITOR_SETTINGS = 18006,
        ImportSaveData = 18007,
        /// <summary>
        /// None is not zero, so a default DialogID is APPLICATION_FULL and not None.
        /// </summary>
        None = 18008,
    }
    
    #endregion
}

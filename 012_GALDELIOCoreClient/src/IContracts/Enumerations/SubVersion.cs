#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: SubVersion
    
    /// <summary>
    /// Members are not declared in value order. When adding one, check the numbers for duplicates
    /// rather than the position in the list.
    /// </summary>
    public enum SubVersion
    {
        /// <summary>
        /// Serial number entries use the tens: 60 head, 70 board, 80 and 90 diodes, 100 power
        /// supply.
        /// </summary>
        BOARD_SERIAL = 70,

        CHASSIS = 20,
        
        CLIENT = 2,
        
        CLIENT_CONTROLLER = 3,
        
        /// <summary>
        /// The device family occupies 120–125.
        /// </summary>
        DEVICE = 120,
        
        DEVICE_FIRMWARE = 121,
        
        DEVICE_SERIAL = 122,

        DEVICE_BOARD = 123,

        DEVICE_FPGA = 124,

        DEVICE_EXTENSIONBOARD_FIRMWARE = 125,

        DIODE1_SERIAL = 80,
        
        DIODE2_SERIAL = 90,

        DRIVER_DLL = 130,
        
        HAL = 1,
        
        HARDWARE = 31,
        
        HEAD_SERIAL = 60,
        
        HEAD_SOFTWARE = 40,

        HEX_FILE = 140,

        LASER = 50,

        POWERSUPPLY_SERIAL = 100,

        SERIES = 10,

        SOFTWARE = 30,

        VENDOR_INFO = 110,

        /// <summary>
        /// VIRTUALMACHINE is 0, so it is what an unset SubVersion holds.
        /// </summary>
        VIRTUALMACHINE = 0,
        BUILD = 141,
        Cam700 = 142,
        DeviceID = 143,
        Firmware = 144,
        Fpga = 145,
        InCCD = 146,
        InMachine = 147,
        InPlusOneBoard = 148,
        InToolchanger = 149,
        MACHINE = 150,
        MachineType = 151,
        Minor = 152,
        SUBVERSION_BOARD_VERSION = 153,
        SUBVERSION_EXTENSION_VERSION = 154,
        SUBVERSION_FIRMWARE = 155,
        SUBVERSION_FPGA_VERSION_NUMBER = 156,
        SUBVERSION_HARDWARE = 157,
        SUBVERSION_INTEGRATION_VERSION = 158,
        SUBVERSION_MACHINE_SERIAL_NUMBER = 159,
        SUBVERSION_MACHINE_TYPE = 160,
        Serial = 161,
        SoftwareBoard = 162,
        SubVersion121 = 163,
        SubVersion123 = 164,
        SubVersion124 = 165,
        SubVersion125 = 166,
        V32bit = 167,
        V33bit = 168,
    }
    
    #endregion
}

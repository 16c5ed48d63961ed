/*
 * Keys selecting which version or serial of a component is asked for. The values do not follow
 * declaration order: VIRTUALMACHINE is 0, HAL 1 and CLIENT 2, and DEVICE at 120 is followed by its
 * firmware, serial, board, FPGA and extension board firmware at 121 to 125. Names declared without
 * a value run on from 141, skipping each slot after an alias.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: SubVersion
    
    public enum SubVersion
    {
        BOARD_SERIAL = 70,

        CHASSIS = 20,
        
        CLIENT = 2,
        
        CLIENT_CONTROLLER = 3,
        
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

        VIRTUALMACHINE = 0,
        /// <summary>
        /// BUILD follows HEX_FILE at 140. Because the compiler numbers from the previous member,
        /// the slots after aliases, such as 150 and 153 to 157, stay unused.
        /// </summary>
        BUILD = 141,
        Cam700 = 142,
        DeviceID = 143,
        /// <summary>
        /// Firmware is 144, a value of its own, so it does not equal DEVICE_FIRMWARE at 121.
        /// </summary>
        Firmware = 144,
        Fpga = 145,
        InCCD = 146,
        InMachine = 147,
        InPlusOneBoard = 148,
        InToolchanger = 149,
        // The machine controller asks for its versions under these names: the device version of that
        // kind (the logic controller asks by number, 121-125), so each request reaches its case.
        MACHINE = SUBVERSION_MACHINE_TYPE,
        /// <summary>
        /// MachineType is 151, separate from SUBVERSION_MACHINE_TYPE and its alias MACHINE, both
        /// 160.
        /// </summary>
        MachineType = 151,
        Minor = 152,
        SUBVERSION_BOARD_VERSION = DEVICE_BOARD,
        SUBVERSION_EXTENSION_VERSION = DEVICE_EXTENSIONBOARD_FIRMWARE,
        SUBVERSION_FIRMWARE = DEVICE_FIRMWARE,
        SUBVERSION_FPGA_VERSION_NUMBER = DEVICE_FPGA,
        SUBVERSION_HARDWARE = HARDWARE,
        SUBVERSION_INTEGRATION_VERSION = 158,
        SUBVERSION_MACHINE_SERIAL_NUMBER = DEVICE_SERIAL,
        SUBVERSION_MACHINE_TYPE = 160,
        Serial = 161,
        SoftwareBoard = 162,
        /// <summary>
        /// Each numbered alias equals the device value it names, so SubVersion121 is 121. Equal
        /// values cannot both be case labels in one switch.
        /// </summary>
        SubVersion121 = DEVICE_FIRMWARE,
        SubVersion123 = DEVICE_BOARD,
        SubVersion124 = DEVICE_FPGA,
        SubVersion125 = DEVICE_EXTENSIONBOARD_FIRMWARE,
        V32bit = 167,
        V33bit = 168,
    }
    
    #endregion
}

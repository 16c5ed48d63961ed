/*
 * Numeric identifiers for host and client modules, where the value range groups a kind, for
 * example 30000s for sensors, 40000s for tools and 90000s for inspection, with members 100 apart.
 * The later names run from 150001 to 150017, with gaps where an alias takes a slot.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.ID
{
    #region Enumerations: ModuleID
    
    public enum ModuleID
    {
        /// <summary>
        /// Leading zeros do not make a C# literal octal, so 00100 is one hundred. This member is 0
        /// and therefore the default.
        /// </summary>
        HOST_APPLICATION_MAIN = 00000,

        HOST_MACHINE_MAIN = 00100,

        CLIENT_LASER = 10000,

        CLIENT_SENSOR_MLSENSOR = 30000,

        CLIENT_SENSOR_OPTONCDT = 30100,

        CLIENT_TOOL_DAAT = 40000,

        CLIENT_TOOL_STENCILGUI = 40200,

        CLIENT_TOOL_SYSTEMINFO = 40300,

        CLIENT_TOOL_STATUSLOG = 40400,

        CLIENT_TOOL_FAULTMONITOR = 40500,

        CLIENT_TOOL_FAULTMONITOR20 = 40600,

        CLIENT_TOOL_PERSISTENCE = 40700,

        CLIENT_TOOL_CAAMANAGER = 40800,
        
        CLIENT_TOOL_TOOLLIBRARY = 40900,

        CLIENT_TOOL_INFOMONITOR = 41000,
        
        CLIENT_TOOL_GUARD = 41100,

        CLIENT_MOTION_RHSV = 50000,

        CLIENT_MOTION_IO_SCANNER = 60000,

        CLIENT_ROBOT_KR5SCARA = 70000,

        CLIENT_PLANNING_PPS = 80000,

        CLIENT_INSPECTION_LIPS = 90000,

        CLIENT_INSPECTION_VSDEM = 90100,

        CLIENT_CONTROL_TWINCAT = 100000,

        CLIENT_COMM_SERIALPORT = 110000,

        CLIENT_COMM_GSM = 110100,

        CLIENT_BARCODE_MICROSCAN_MS3 = 120000,

        CLIENT_PRITALIO_MACHINES = 130000,

        CLIENT_MOTION_MOTIONIO = 140000,

        CLIENT_PROTOLASER_MACHINES = 150000,
        Archive = 150001,
        CLIENT_PLUGIN = 150002,
        Driver = 150003,
        ELM_DialogService = 150004,
        HeadController = 150005,
        IPG_YLP_B1 = 150006,
        LaserIO = 150007,
        // The Pritalio machines' messages name their module so; it is the client above.
        MOD_PRITALIO = CLIENT_PRITALIO_MACHINES,
        /// <summary>
        /// MotionIO is an alias, so it equals CLIENT_MOTION_MOTIONIO, 140000.
        /// </summary>
        MotionIO = CLIENT_MOTION_MOTIONIO,
        NA = 150010,
        /// <summary>
        /// NONE is negative so it does not collide with HOST_APPLICATION_MAIN at 0. A default
        /// ModuleID is still HOST_APPLICATION_MAIN, not NONE.
        /// </summary>
        NONE = -1,
        PRITALIO = CLIENT_PRITALIO_MACHINES,
        PS = 150013,
        Pritalio_1 = 150014,
        Rotation = 150015,
        ShowDialog = 150016,
        Unknown = 150017,
    }
    
    #endregion
}

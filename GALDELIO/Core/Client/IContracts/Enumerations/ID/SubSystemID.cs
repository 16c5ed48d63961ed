/*
 * Subsystem identifiers: main subsystems take 2 to 15, information takes 10000, and system and
 * physical devices take multiples of a million.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.ID
{
    #region Enumerations: SubSystemID
    
    public enum SubSystemID
    {
        /// <summary>
        /// All is 0 and therefore the default; None is 1.
        /// </summary>
        All = 0,

        None = 1,

        #region Main sub systems

        Barcode = 2,

        CAA = 3,

        Database = 4,

        FaultMonitor = 5,

        Imaging = 6,

        Inspection = 7,

        MotionIO = 8,

        Sensor = 9,

        OPC = 10,

        Planning = 11,

        PLC = 12,

        ScannerIO = 13,

        SerialCommunication = 14,

        Tool = 15,

        #endregion

        #region Information...

        Information = 10000,

        #endregion

        #region System...

        /// <summary>
        /// The leading zeros are decimal, so General is 1,000,000 and AirPressure is 5,000,000.
        /// </summary>
        General = 01000000,

        EmergencyStop = 02000000,

        CoverMonitor = 03000000,

        Exhaust = 04000000,

        AirPressure = 05000000,

        #endregion

        #region Physical devices...

        /// <summary>
        /// Laser sits one above AirPressure at 5,000,001, and Robot sits one above Axis2 at
        /// 11,000,001.
        /// </summary>
        Laser = 05000001,

        Laser1 = 06000000,

        Laser2 = 07000000,

        Laser3 = 08000000,

        Laser4 = 09000000,

        Axis1 = 10000000,

        Axis2 = 11000000,

        Robot = 11000001,

        Robot1 = 12000000,

        Robot2 = 13000000,

        TemperaturMonitor = 14000000,

        ProcessingUnit = 15000000,

        Conveyor = 16000000,

        Production = 17000000,

        Shuttle1 = 18000000,

        Shuttle2 = 19000000,

        Shuttle3 = 20000000,

        Shuttle4 = 21000000,

        TurnTable = 22000000,

        AxisController = 23000000,

        ExternalHandling = 24000000,

        #endregion

        /// <summary>
        /// At 40,000,000, EtherCAT is far above the 24,000,000 top of the device block.
        /// </summary>
        EtherCAT = 40000000
    }
    
    #endregion
}

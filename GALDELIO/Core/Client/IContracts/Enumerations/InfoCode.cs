/*
 * Gives each event the client can report a fixed int code, so that events can be stored, sent and
 * compared as plain numbers. Every value except NotAvailable has nine digits: two area digits, two
 * maker digits, two group digits and a three-digit index. For example, 141410037 splits into 14,
 * 14, 10 and 037. Member names follow the same order of area, maker, group and event. Arithmetic
 * on the digits, such as dividing by 1000 to drop the index (141410037 / 1000 = 141410), gives a
 * consistent result only while every member keeps this layout.
 */
namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    /// <summary>
    /// Backed by int, so every value has to stay at or below 2147483647. Nine digits always fit,
    /// but a ten-digit value such as 2200000000 would not compile. Each member has an explicit
    /// value, so reordering or inserting members never changes an existing number. The compiler
    /// does accept two members with the same number, so a new code needs a manual uniqueness check.
    /// default(InfoCode) is 0, which is not a named member. Casting an int that matches no member
    /// also gives an unnamed value instead of an exception.
    /// </summary>
    public enum InfoCode : int
    {
        // Wird für nicht definierte Warnmeldungen verwendet
        NotAvailable = -1,

        /// <summary>
        /// Maker digits 10 are used by all GALDELIO groups in every area. Group 10 holds the
        /// general codes and 11 the production codes.
        /// </summary>
        Application_GALDELIO_General_SystemNotReady = 101010000,
        Application_GALDELIO_General_InitializationFailed = 101010001,
        Application_GALDELIO_General_ShutDownFailed = 101010002,
        Application_GALDELIO_General_ExitApplicationRequest = 101010003,

        /// <summary>
        /// The production group restarts its index at 000, so moving between groups changes the
        /// group digits and not the index.
        /// </summary>
        Application_GALDELIO_Production_Started = 101011000,
        Application_GALDELIO_Production_Stopped = 101011001,
        Application_GALDELIO_Production_Aborted = 101011002,
        Application_GALDELIO_Production_MaxGoodPartsReached = 101011003,
        Application_GALDELIO_Production_MaxFaultPartsReached = 101011004,

        /// <summary>
        /// Client codes use area 11 with maker 10, for example 111010000 = 11, 10, 10, 000. The
        /// groups General, Laser, ScannerIO, ToolLibrary, Barcode, Machine and Guard take group
        /// digits 10 to 16 in that order.
        /// </summary>
        Client_GALDELIO_General_IsNotReady = 111010000,
        Client_GALDELIO_General_IsReady = 111010001,
        /// <summary>
        /// Dialog codes come in pairs, with Invisible at an even index and Visible at the next odd
        /// one. For example, Console is 006 and 007. Adding 1 to an Invisible code gives its
        /// Visible partner for every pair from 002 to 017.
        /// </summary>
        Client_GALDELIO_General_DialogClienttestInvisible = 111010002,
        Client_GALDELIO_General_DialogClienttestVisible = 111010003,
        Client_GALDELIO_General_DialogConfigurationGeneralInvisible = 111010004,
        Client_GALDELIO_General_DialogConfigurationGeneralVisible = 111010005,
        Client_GALDELIO_General_DialogConsoleInvisible = 111010006,
        Client_GALDELIO_General_DialogConsoleVisible = 111010007,
        Client_GALDELIO_General_DialogCurrentSettingsInvisible = 111010008,
        Client_GALDELIO_General_DialogCurrentSettingsVisible = 111010009,
        Client_GALDELIO_General_DialogSerialPortMonitorInvisible = 111010010,
        Client_GALDELIO_General_DialogSerialPortMonitorVisible = 111010011,
        Client_GALDELIO_General_DialogToolLibraryInvisible = 111010012,
        Client_GALDELIO_General_DialogToolLibraryVisible = 111010013,
        Client_GALDELIO_General_DialogConfigurationConnectionInvisible = 111010014,
        Client_GALDELIO_General_DialogConfigurationConnectionVisible = 111010015,
        Client_GALDELIO_General_DialogDiagnosticsInvisible = 111010016,
        Client_GALDELIO_General_DialogDiagnosticsVisible = 111010017,

        /// <summary>
        /// The client laser group is 11; its three codes run consecutively from 000.
        /// </summary>
        Client_GALDELIO_Laser_IsNotReady = 111011000,
        Client_GALDELIO_Laser_ConnectionLost = 111011001,
        Client_GALDELIO_Laser_SetParameterError = 111011002,

        /// <summary>
        /// ScannerIO is group 12, indices 000 to 007. The Z correction file code sits directly
        /// after the plain correction file code.
        /// </summary>
        Client_GALDELIO_ScannerIO_DeviceConnectedInConnectionDialog = 111012000,
        Client_GALDELIO_ScannerIO_DeviceDisconnectedInConnectionDialog = 111012001,
        Client_GALDELIO_ScannerIO_DeviceConfigurationChangedInConfigurationDialog = 111012002,
        Client_GALDELIO_ScannerIO_DeviceChangedInConnectionDialog = 111012003,
        Client_GALDELIO_ScannerIO_ScannerTypeChangedInConnectionDialog = 111012004,
        Client_GALDELIO_ScannerIO_SimulationModeChangedInConnectionDialog = 111012005,
        Client_GALDELIO_ScannerIO_LoadErrorCorrectionFile = 111012006,
        Client_GALDELIO_ScannerIO_LoadErrorCorrectionFileZ = 111012007,

        /// <summary>
        /// ToolLibrary, Barcode and Machine start their index at 001, whereas General, Laser,
        /// ScannerIO and Guard start at 000. Code that assumes every group begins at 000 finds no
        /// member there for these three groups.
        /// </summary>
        Client_GALDELIO_ToolLibrary_NewTools = 111013001,
        Client_GALDELIO_ToolLibrary_ToolNotFound = 111013002,

        Client_GALDELIO_Barcode_NewScanResult = 111014001,
        Client_GALDELIO_Barcode_NotRecognized = 111014002,

        /// <summary>
        /// For shuttle n, the good part code has index 2n-1 and the bad part code has index 2n.
        /// Shuttle 3, for example, gives 005 and 006.
        /// </summary>
        Client_GALDELIO_Machine_NewGoodPartShuttle1 = 111015001,
        Client_GALDELIO_Machine_NewBadPartShuttle1 = 111015002,
        Client_GALDELIO_Machine_NewGoodPartShuttle2 = 111015003,
        Client_GALDELIO_Machine_NewBadPartShuttle2 = 111015004,
        Client_GALDELIO_Machine_NewGoodPartShuttle3 = 111015005,
        Client_GALDELIO_Machine_NewBadPartShuttle3 = 111015006,
        Client_GALDELIO_Machine_NewGoodPartShuttle4 = 111015007,
        Client_GALDELIO_Machine_NewBadPartShuttle4 = 111015008,
        /// <summary>
        /// For laser n, NotReady has index 2n+7 and Ready has 2n+8. Laser 3 gives 013 and 014,
        /// Laser 4 gives 015 and 016. Here NotReady comes first, as in the client General group.
        /// </summary>
        Client_GALDELIO_Machine_NotReadyLaser1 = 111015009,
        Client_GALDELIO_Machine_ReadyLaser1 = 111015010,
        Client_GALDELIO_Machine_NotReadyLaser2 = 111015011,
        Client_GALDELIO_Machine_ReadyLaser2 = 111015012,
        Client_GALDELIO_Machine_NotReadyLaser3 = 111015013,
        Client_GALDELIO_Machine_ReadyLaser3 = 111015014,
        Client_GALDELIO_Machine_NotReadyLaser4 = 111015015,
        Client_GALDELIO_Machine_ReadyLaser4 = 111015016,

        /// <summary>
        /// Guard is group 16, with seven consecutive codes from 000 to 006.
        /// </summary>
        Client_GALDELIO_Guard_IsNotReady = 111016000,
        Client_GALDELIO_Guard_IsReady = 111016001,
        Client_GALDELIO_Guard_LicenseNotValid = 111016002,
        Client_GALDELIO_Guard_NeedtoRestart = 111016003,
        Client_GALDELIO_Guard_ProductionAborted = 111016004,
        Client_GALDELIO_Guard_RestartProduction = 111016005,
        Client_GALDELIO_Guard_PauseProduction = 111016006,

        /// <summary>
        /// Exhaust codes use area 12 and maker 11. The General group is 10 and starts at 000. The
        /// two airflow codes form group 11 and start at 001.
        /// </summary>
        Exhaust_TEKA_General_IsNotReady = 121110000,
        Exhaust_TEKA_General_FilterFull = 121110001,
        Exhaust_TEKA_General_ON = 121110002,
        Exhaust_TEKA_General_OFF = 121110003,
        Exhaust_TEKA_AirflowrateHigh = 121111001,
        Exhaust_TEKA_AirflowrateLow = 121111002,

        /// <summary>
        /// Laser devices share area 13 and are separated only by maker digits: 12 here and 13 for
        /// the next block.
        /// </summary>
        Laser_Coherent_Prisma_Error = 131210000,

        /// <summary>
        /// Five consecutive codes, 000 to 004, all in group 10 of maker 13.
        /// </summary>
        Laser_IPG_YLPB1_EmergencyStopActivated = 131310000,
        Laser_IPG_YLPB1_GuideLaserActivated = 131310001,
        Laser_IPG_YLPB1_ExternalSynchronizationFrequencyOn20PinAboveSpecification = 131310002,
        Laser_IPG_YLPB1_ExternalSynchronizationFrequencyOn20PinBelowSpecification = 131310003,
        Laser_IPG_YLPB1_ModulationRateOfBoosterOn19PinHigherThanSpecified = 131310004,

        /// <summary>
        /// The GALDELIO PLC codes use maker digits 10, like the other GALDELIO areas. Off is 000
        /// and on is 001.
        /// </summary>
        PLC_GALDELIO_General_ServiceModeOff = 141010000,
        /// <summary>
        /// The On code follows Off directly, so On = Off + 1.
        /// </summary>
        PLC_GALDELIO_General_ServiceModeOn = 141010001,

        /// <summary>
        /// Beckhoff codes use area 14, maker 14 and group 10. The index is split into three ranges:
        /// events 001 to 059, inputs 400 to 494 and outputs 701 to 764. Indices 060 to 399 and 495
        /// to 700 name no member, which leaves each range room to grow without renumbering the
        /// next.
        /// </summary>
        PLC_Beckhoff_TwinCAT_HandshakeFailed = 141410001,
        PLC_Beckhoff_TwinCAT_NewStep = 141410002,
        PLC_Beckhoff_TwinCAT_NoConnection = 141410003,
        PLC_Beckhoff_TwinCAT_ApplicationFault = 141410004,
        PLC_Beckhoff_TwinCAT_NewGoodPart = 141410005,
        PLC_Beckhoff_TwinCAT_NewBadPart = 141410006,
        /// <summary>
        /// For camera n the index is n+6. Camera 1 is 007 and camera 8 is 014.
        /// </summary>
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera1 = 141410007,
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera2 = 141410008,
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera3 = 141410009,
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera4 = 141410010,
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera5 = 141410011,
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera6 = 141410012,
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera7 = 141410013,
        PLC_Beckhoff_TwinCAT_NewStartTriggerCamera8 = 141410014,
        /// <summary>
        /// The cleaning codes run Ready, InProgress, Done, with nest 1 before nest 2 at each stage.
        /// Nest 2 is always one above nest 1, for example 017 and 018.
        /// </summary>
        PLC_Beckhoff_TwinCAT_CleaningReady_Nest1 = 141410015,
        PLC_Beckhoff_TwinCAT_CleaningReady_Nest2 = 141410016,
        PLC_Beckhoff_TwinCAT_CleaningInProgress_Nest1 = 141410017,
        PLC_Beckhoff_TwinCAT_CleaningInProgress_Nest2 = 141410018,
        PLC_Beckhoff_TwinCAT_CleaningDone_Nest1 = 141410019,
        PLC_Beckhoff_TwinCAT_CleaningDone_Nest2 = 141410020,
        /// <summary>
        /// For processing unit n, Ready has index 20+n and Failed has 24+n. PU3 gives 023 and 027.
        /// </summary>
        PLC_Beckhoff_TwinCAT_PowerMeasurementReady_PU1 = 141410021,
        PLC_Beckhoff_TwinCAT_PowerMeasurementReady_PU2 = 141410022,
        PLC_Beckhoff_TwinCAT_PowerMeasurementReady_PU3 = 141410023,
        PLC_Beckhoff_TwinCAT_PowerMeasurementReady_PU4 = 141410024,
        PLC_Beckhoff_TwinCAT_PowerMeasurementFailed_PU1 = 141410025,
        PLC_Beckhoff_TwinCAT_PowerMeasurementFailed_PU2 = 141410026,
        PLC_Beckhoff_TwinCAT_PowerMeasurementFailed_PU3 = 141410027,
        PLC_Beckhoff_TwinCAT_PowerMeasurementFailed_PU4 = 141410028,
        /// <summary>
        /// For sensor n, High has index 2n+27 and Low has 2n+28. Sensor 4 gives 035 and 036.
        /// </summary>
        PLC_Beckhoff_TwinCAT_TempSensor1_High = 141410029,
        PLC_Beckhoff_TwinCAT_TempSensor1_Low = 141410030,
        PLC_Beckhoff_TwinCAT_TempSensor2_High = 141410031,
        PLC_Beckhoff_TwinCAT_TempSensor2_Low = 141410032,
        PLC_Beckhoff_TwinCAT_TempSensor3_High = 141410033,
        PLC_Beckhoff_TwinCAT_TempSensor3_Low = 141410034,
        PLC_Beckhoff_TwinCAT_TempSensor4_High = 141410035,
        PLC_Beckhoff_TwinCAT_TempSensor4_Low = 141410036,
        /// <summary>
        /// For shuttle n the fault part index is 36+n, so shuttle 4 is 040.
        /// </summary>
        PLC_Beckhoff_TwinCAT_FaultPart_Shuttle1 = 141410037,
        PLC_Beckhoff_TwinCAT_FaultPart_Shuttle2 = 141410038,
        PLC_Beckhoff_TwinCAT_FaultPart_Shuttle3 = 141410039,
        PLC_Beckhoff_TwinCAT_FaultPart_Shuttle4 = 141410040,
        PLC_Beckhoff_TwinCAT_SignalLamp_TestRequired = 141410041,
        PLC_Beckhoff_TwinCAT_NewBenchmarkDataAvailable = 141410042,
        /// <summary>
        /// For shuttle s and processing unit p, the index is 43 + 4(s-1) + (p-1). Shuttle 3, PU2
        /// gives 43 + 8 + 1 = 52, which is 141410052. Shuttle 4, PU4 gives 58, the last code of
        /// this set.
        /// </summary>
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle1_PU1 = 141410043,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle1_PU2 = 141410044,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle1_PU3 = 141410045,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle1_PU4 = 141410046,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle2_PU1 = 141410047,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle2_PU2 = 141410048,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle2_PU3 = 141410049,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle2_PU4 = 141410050,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle3_PU1 = 141410051,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle3_PU2 = 141410052,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle3_PU3 = 141410053,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle3_PU4 = 141410054,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle4_PU1 = 141410055,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle4_PU2 = 141410056,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle4_PU3 = 141410057,
        PLC_Beckhoff_TwinCAT_StartProcessing_Shuttle4_PU4 = 141410058,
        /// <summary>
        /// One shared code covers the end of processing for shuttles 1 to 4. It takes the index
        /// after the last StartProcessing code.
        /// </summary>
        PLC_Beckhoff_TwinCAT_EndProcessing_Shuttle1_4 = 141410059,

        /// <summary>
        /// Input codes come in pairs. The pressed, open, on, busy or reached state has the even
        /// index and its opposite has the next odd one, for example 400 and 401.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_SignalLamp_TestPressed = 141410400,
        PLC_Beckhoff_TwinCAT_Input_SignalLamp_TestReleased = 141410401,
        /// <summary>
        /// For cover n, Open has index 400+2n and Close has 401+2n. Cover 10 gives 420 and 421.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_Cover1_Open = 141410402,
        PLC_Beckhoff_TwinCAT_Input_Cover1_Close = 141410403,
        PLC_Beckhoff_TwinCAT_Input_Cover2_Open = 141410404,
        PLC_Beckhoff_TwinCAT_Input_Cover2_Close = 141410405,
        PLC_Beckhoff_TwinCAT_Input_Cover3_Open = 141410406,
        PLC_Beckhoff_TwinCAT_Input_Cover3_Close = 141410407,
        PLC_Beckhoff_TwinCAT_Input_Cover4_Open = 141410408,
        PLC_Beckhoff_TwinCAT_Input_Cover4_Close = 141410409,
        PLC_Beckhoff_TwinCAT_Input_Cover5_Open = 141410410,
        PLC_Beckhoff_TwinCAT_Input_Cover5_Close = 141410411,
        PLC_Beckhoff_TwinCAT_Input_Cover6_Open = 141410412,
        PLC_Beckhoff_TwinCAT_Input_Cover6_Close = 141410413,
        PLC_Beckhoff_TwinCAT_Input_Cover7_Open = 141410414,
        PLC_Beckhoff_TwinCAT_Input_Cover7_Close = 141410415,
        PLC_Beckhoff_TwinCAT_Input_Cover8_Open = 141410416,
        PLC_Beckhoff_TwinCAT_Input_Cover8_Close = 141410417,
        PLC_Beckhoff_TwinCAT_Input_Cover9_Open = 141410418,
        PLC_Beckhoff_TwinCAT_Input_Cover9_Close = 141410419,
        PLC_Beckhoff_TwinCAT_Input_Cover10_Open = 141410420,
        PLC_Beckhoff_TwinCAT_Input_Cover10_Close = 141410421,
        /// <summary>
        /// Both start keys and the emergency stop each have a pair, and the pressed code is the
        /// even one.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_InternalStartKey_Pressed = 141410422,
        PLC_Beckhoff_TwinCAT_Input_InternalStartKey_Released = 141410423,
        PLC_Beckhoff_TwinCAT_Input_ExternalStartKey_Pressed = 141410424,
        PLC_Beckhoff_TwinCAT_Input_ExternalStartKey_Released = 141410425,
        PLC_Beckhoff_TwinCAT_Input_EmergencyStop_Pressed = 141410426,
        PLC_Beckhoff_TwinCAT_Input_EmergencyStop_Released = 141410427,
        /// <summary>
        /// The exhaust inputs have two pairs: On/Off at 428 and 429, and FilterFull/FilterOK at 430
        /// and 431.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_Exhaust_On = 141410428,
        PLC_Beckhoff_TwinCAT_Input_Exhaust_Off = 141410429,
        PLC_Beckhoff_TwinCAT_Input_Exhaust_FilterFull = 141410430,
        PLC_Beckhoff_TwinCAT_Input_Exhaust_FilterOK = 141410431,
        /// <summary>
        /// For laser n, Power On has index 430+2n and Power Off has 431+2n. Laser 4 gives 438 and
        /// 439.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_Laser1_Power_On = 141410432,
        PLC_Beckhoff_TwinCAT_Input_Laser1_Power_Off = 141410433,
        PLC_Beckhoff_TwinCAT_Input_Laser2_Power_On = 141410434,
        PLC_Beckhoff_TwinCAT_Input_Laser2_Power_Off = 141410435,
        PLC_Beckhoff_TwinCAT_Input_Laser3_Power_On = 141410436,
        PLC_Beckhoff_TwinCAT_Input_Laser3_Power_Off = 141410437,
        PLC_Beckhoff_TwinCAT_Input_Laser4_Power_On = 141410438,
        PLC_Beckhoff_TwinCAT_Input_Laser4_Power_Off = 141410439,
        /// <summary>
        /// For laser n and alarm a, On has index 440 + 4(n-1) + 2(a-1) and Off is one higher. Laser
        /// 3, alarm 2 gives 440 + 8 + 2 = 450 and 451.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_Laser1_Alarm1_On = 141410440,
        PLC_Beckhoff_TwinCAT_Input_Laser1_Alarm1_Off = 141410441,
        PLC_Beckhoff_TwinCAT_Input_Laser1_Alarm2_On = 141410442,
        PLC_Beckhoff_TwinCAT_Input_Laser1_Alarm2_Off = 141410443,
        PLC_Beckhoff_TwinCAT_Input_Laser2_Alarm1_On = 141410444,
        PLC_Beckhoff_TwinCAT_Input_Laser2_Alarm1_Off = 141410445,
        PLC_Beckhoff_TwinCAT_Input_Laser2_Alarm2_On = 141410446,
        PLC_Beckhoff_TwinCAT_Input_Laser2_Alarm2_Off = 141410447,
        PLC_Beckhoff_TwinCAT_Input_Laser3_Alarm1_On = 141410448,
        PLC_Beckhoff_TwinCAT_Input_Laser3_Alarm1_Off = 141410449,
        PLC_Beckhoff_TwinCAT_Input_Laser3_Alarm2_On = 141410450,
        PLC_Beckhoff_TwinCAT_Input_Laser3_Alarm2_Off = 141410451,
        PLC_Beckhoff_TwinCAT_Input_Laser4_Alarm1_On = 141410452,
        PLC_Beckhoff_TwinCAT_Input_Laser4_Alarm1_Off = 141410453,
        PLC_Beckhoff_TwinCAT_Input_Laser4_Alarm2_On = 141410454,
        PLC_Beckhoff_TwinCAT_Input_Laser4_Alarm2_Off = 141410455,
        /// <summary>
        /// The scanner number is the outer step and the nest the inner one. For nest n and scanner
        /// m, Busy has index 456 + 4(m-1) + 2(n-1) and Idle is one higher. Nest 2, scanner 3 gives
        /// 466 and 467.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner1_Busy = 141410456,
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner1_Idle = 141410457,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner1_Busy = 141410458,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner1_Idle = 141410459,
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner2_Busy = 141410460,
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner2_Idle = 141410461,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner2_Busy = 141410462,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner2_Idle = 141410463,
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner3_Busy = 141410464,
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner3_Idle = 141410465,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner3_Busy = 141410466,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner3_Idle = 141410467,
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner4_Busy = 141410468,
        PLC_Beckhoff_TwinCAT_Input_Nest1Scanner4_Idle = 141410469,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner4_Busy = 141410470,
        PLC_Beckhoff_TwinCAT_Input_Nest2Scanner4_Idle = 141410471,
        /// <summary>
        /// For pose n, Reached has index 470+2n and Unreached has 471+2n. Pose 10 gives 490 and
        /// 491.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_Pose1_Reached = 141410472,
        PLC_Beckhoff_TwinCAT_Input_Pose1_Unreached = 141410473,
        PLC_Beckhoff_TwinCAT_Input_Pose2_Reached = 141410474,
        PLC_Beckhoff_TwinCAT_Input_Pose2_Unreached = 141410475,
        PLC_Beckhoff_TwinCAT_Input_Pose3_Reached = 141410476,
        PLC_Beckhoff_TwinCAT_Input_Pose3_Unreached = 141410477,
        PLC_Beckhoff_TwinCAT_Input_Pose4_Reached = 141410478,
        PLC_Beckhoff_TwinCAT_Input_Pose4_Unreached = 141410479,
        PLC_Beckhoff_TwinCAT_Input_Pose5_Reached = 141410480,
        PLC_Beckhoff_TwinCAT_Input_Pose5_Unreached = 141410481,
        PLC_Beckhoff_TwinCAT_Input_Pose6_Reached = 141410482,
        PLC_Beckhoff_TwinCAT_Input_Pose6_Unreached = 141410483,
        PLC_Beckhoff_TwinCAT_Input_Pose7_Reached = 141410484,
        PLC_Beckhoff_TwinCAT_Input_Pose7_Unreached = 141410485,
        PLC_Beckhoff_TwinCAT_Input_Pose8_Reached = 141410486,
        PLC_Beckhoff_TwinCAT_Input_Pose8_Unreached = 141410487,
        PLC_Beckhoff_TwinCAT_Input_Pose9_Reached = 141410488,
        PLC_Beckhoff_TwinCAT_Input_Pose9_Unreached = 141410489,
        PLC_Beckhoff_TwinCAT_Input_Pose10_Reached = 141410490,
        PLC_Beckhoff_TwinCAT_Input_Pose10_Unreached = 141410491,
        /// <summary>
        /// The service key pair keeps the input parity rule: On is 492 and Off is 493.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_ServiceKey_On = 141410492,
        PLC_Beckhoff_TwinCAT_Input_ServiceKey_Off = 141410493,
        /// <summary>
        /// This is the only input code without a partner. It closes the input range at 494.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Input_Processing_Cycle_Done = 141410494,

        /// <summary>
        /// Output pairs start at an odd index: On, Start, Active or Release is odd and its opposite
        /// is the next even number. This is the reverse of the input range, so one parity test
        /// cannot serve both ranges.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_GreenOn = 141410701,
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_GreenOff = 141410702,
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_YellowOn = 141410703,
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_YellowOff = 141410704,
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_RedOn = 141410705,
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_RedOff = 141410706,
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_OrangeOn = 141410707,
        PLC_Beckhoff_TwinCAT_Output_SignalLamp_OrangeOff = 141410708,
        /// <summary>
        /// Exhaust, camera light and the two LTI supplies each use one pair, running from 709 to
        /// 716.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Output_Exhaust_Start = 141410709,
        PLC_Beckhoff_TwinCAT_Output_Exhaust_Stop = 141410710,
        PLC_Beckhoff_TwinCAT_Output_CameraLight_On = 141410711,
        PLC_Beckhoff_TwinCAT_Output_CameraLight_Off = 141410712,
        PLC_Beckhoff_TwinCAT_Output_LTI230VAC_Start = 141410713,
        PLC_Beckhoff_TwinCAT_Output_LTI230VAC_Stop = 141410714,
        PLC_Beckhoff_TwinCAT_Output_LTI48VAC_Start = 141410715,
        PLC_Beckhoff_TwinCAT_Output_LTI48VAC_Stop = 141410716,
        /// <summary>
        /// Each laser takes six consecutive output codes in the order MO on/off, Release/Blocked,
        /// Pilot on/off. Laser n starts at 717 + 6(n-1), so laser 4 begins at 735.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Output_Laser1_MOOn = 141410717,
        PLC_Beckhoff_TwinCAT_Output_Laser1_MOOff = 141410718,
        PLC_Beckhoff_TwinCAT_Output_Laser1_Release = 141410719,
        PLC_Beckhoff_TwinCAT_Output_Laser1_Blocked = 141410720,
        PLC_Beckhoff_TwinCAT_Output_Laser1_PilotOn = 141410721,
        PLC_Beckhoff_TwinCAT_Output_Laser1_PilotOff = 141410722,
        PLC_Beckhoff_TwinCAT_Output_Laser2_MOOn = 141410723,
        PLC_Beckhoff_TwinCAT_Output_Laser2_MOOff = 141410724,
        PLC_Beckhoff_TwinCAT_Output_Laser2_Release = 141410725,
        PLC_Beckhoff_TwinCAT_Output_Laser2_Blocked = 141410726,
        PLC_Beckhoff_TwinCAT_Output_Laser2_PilotOn = 141410727,
        PLC_Beckhoff_TwinCAT_Output_Laser2_PilotOff = 141410728,
        PLC_Beckhoff_TwinCAT_Output_Laser3_MOOn = 141410729,
        PLC_Beckhoff_TwinCAT_Output_Laser3_MOOff = 141410730,
        PLC_Beckhoff_TwinCAT_Output_Laser3_Release = 141410731,
        PLC_Beckhoff_TwinCAT_Output_Laser3_Blocked = 141410732,
        PLC_Beckhoff_TwinCAT_Output_Laser3_PilotOn = 141410733,
        PLC_Beckhoff_TwinCAT_Output_Laser3_PilotOff = 141410734,
        PLC_Beckhoff_TwinCAT_Output_Laser4_MOOn = 141410735,
        PLC_Beckhoff_TwinCAT_Output_Laser4_MOOff = 141410736,
        PLC_Beckhoff_TwinCAT_Output_Laser4_Release = 141410737,
        PLC_Beckhoff_TwinCAT_Output_Laser4_Blocked = 141410738,
        PLC_Beckhoff_TwinCAT_Output_Laser4_PilotOn = 141410739,
        PLC_Beckhoff_TwinCAT_Output_Laser4_PilotOff = 141410740,
        /// <summary>
        /// For pose n, Active has index 739+2n and Inactive has 740+2n. Pose 1 gives 741 and 742.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Output_Pose1_Active = 141410741,
        PLC_Beckhoff_TwinCAT_Output_Pose1_Inactive = 141410742,
        PLC_Beckhoff_TwinCAT_Output_Pose2_Active = 141410743,
        PLC_Beckhoff_TwinCAT_Output_Pose2_Inactive = 141410744,
        PLC_Beckhoff_TwinCAT_Output_Pose3_Active = 141410745,
        PLC_Beckhoff_TwinCAT_Output_Pose3_Inactive = 141410746,
        PLC_Beckhoff_TwinCAT_Output_Pose4_Active = 141410747,
        PLC_Beckhoff_TwinCAT_Output_Pose4_Inactive = 141410748,
        PLC_Beckhoff_TwinCAT_Output_Pose5_Active = 141410749,
        PLC_Beckhoff_TwinCAT_Output_Pose5_Inactive = 141410750,
        PLC_Beckhoff_TwinCAT_Output_Pose6_Active = 141410751,
        PLC_Beckhoff_TwinCAT_Output_Pose6_Inactive = 141410752,
        PLC_Beckhoff_TwinCAT_Output_Pose7_Active = 141410753,
        PLC_Beckhoff_TwinCAT_Output_Pose7_Inactive = 141410754,
        PLC_Beckhoff_TwinCAT_Output_Pose8_Active = 141410755,
        PLC_Beckhoff_TwinCAT_Output_Pose8_Inactive = 141410756,
        PLC_Beckhoff_TwinCAT_Output_Pose9_Active = 141410757,
        PLC_Beckhoff_TwinCAT_Output_Pose9_Inactive = 141410758,
        PLC_Beckhoff_TwinCAT_Output_Pose10_Active = 141410759,
        PLC_Beckhoff_TwinCAT_Output_Pose10_Inactive = 141410760,
        /// <summary>
        /// InProgress is 761 and Finished is 762, following the output parity rule.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Output_Processing_InProgress = 141410761,
        PLC_Beckhoff_TwinCAT_Output_Processing_Finished = 141410762,
        /// <summary>
        /// The two restart codes carry no Output prefix but take the last indices of the output
        /// range, 763 and 764.
        /// </summary>
        PLC_Beckhoff_TwinCAT_Was_Restarted = 141410763,
        PLC_Beckhoff_TwinCAT_Ready_After_Restarted = 141410764,

        /// <summary>
        /// Siemens codes use area 14 and maker 15. They hold thirteen consecutive codes from 000 to
        /// 012, all in group 10.
        /// </summary>
        PLC_Siemens_S7_IsNotResponding = 141510000,
        PLC_Siemens_S7_EmergencyStopActivated = 141510001,
        PLC_Siemens_S7_LiveBitMachineMissing = 141510002,
        PLC_Siemens_S7_LiveBitHandlingMissing = 141510003,
        PLC_Siemens_S7_AxisZReferenceError = 141510004,
        PLC_Siemens_S7_AxisZError = 141510005,
        PLC_Siemens_S7_RSDeviceAxisXError = 141510006,
        PLC_Siemens_S7_RSDeviceAxisYError = 141510007,
        /// <summary>
        /// For RS axis n, the reference error index is 7+n, so axis 4 is 011.
        /// </summary>
        PLC_Siemens_S7_RSDeviceAxis1ReferenceError = 141510008,
        PLC_Siemens_S7_RSDeviceAxis2ReferenceError = 141510009,
        PLC_Siemens_S7_RSDeviceAxis3ReferenceError = 141510010,
        PLC_Siemens_S7_RSDeviceAxis4ReferenceError = 141510011,
        PLC_Siemens_S7_HandlingInTableArea = 141510012,

        /// <summary>
        /// The scanner area is 15. GALDELIO uses maker digits 10 and SCANLAB uses 16, both in group
        /// 10.
        /// </summary>
        Scanner_GALDELIO_General_HardwareNotResponding = 151010000,
        /// <summary>
        /// The GALDELIO scanner codes run consecutively from 000 to 009.
        /// </summary>
        Scanner_GALDELIO_General_SystemIsNotRunning = 151010001,
        Scanner_GALDELIO_General_SystemIsBusy = 151010002,
        Scanner_GALDELIO_General_ErrorProcessingJobEmptyJob = 151010003,
        Scanner_GALDELIO_General_CantProcessData = 151010004,
        Scanner_GALDELIO_General_TooLittleLaserPower = 151010005,
        Scanner_GALDELIO_General_CantAllocateMemory = 151010006,
        Scanner_GALDELIO_General_FunctionNotSupported = 151010007,
        /// <summary>
        /// EndExposer directly follows StartExposer, at 008 and 009.
        /// </summary>
        Scanner_GALDELIO_General_StartExposer = 151010008,
        Scanner_GALDELIO_General_EndExposer = 151010009,
        /// <summary>
        /// This code changes the maker digits to 16 rather than taking the next GALDELIO index, so
        /// the index counts from 000 again.
        /// </summary>
        Scanner_SCANLAB_General_IsNotReady = 151610000,

        /// <summary>
        /// The robot code uses area 16, maker 17 and group 10, and is the only code of its area.
        /// </summary>
        Robot_KUKA_Vacuum_Error = 161710000,

        /// <summary>
        /// Imaging uses area 17 and maker 10. Here IsReady has index 000 and IsNotReady 001, the
        /// reverse of client General and Guard. The ready state therefore cannot be read from the
        /// index across areas.
        /// </summary>
        Imaging_GALDELIO_General_IsReady = 171010000,
        Imaging_GALDELIO_General_IsNotReady = 171010001,

        /// <summary>
        /// The model group is 11 and, like several client groups, it starts at 001.
        /// </summary>
        Imaging_GALDELIO_Model_NotFound = 171011001,
    }
}

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Laser Mode Type
    /// </summary>
    public enum LaserModeType
    {
        /// <summary>
        /// General Laser Mode Type
        /// </summary>
        GENERAL = 0,

        /// <summary>
        /// Installed Configuration
        /// </summary>
        CONFIGURATION_INSTALLED,

        /// <summary>
        /// Changeable Configuration
        /// </summary>
        CONFIGURATION_CHANGEABLE,

        /// <summary>
        /// Current Configuration
        /// </summary>
        CONFIGURATION_CURRENT,

        /// <summary>
        /// EEPROM Configuration
        /// </summary>
        CONFIGURATION_EEPROM,

        // The IPG YLP-B1's four operating mode registers; its cut register is the third, its mark
        // register the fourth, which also holds the RS232 selector bits (master oscillator,
        // booster, guide laser).
        Spot = 101,

        JumpOnly = 102,

        Standard = 103,

        EndOfLineAndJump = 104,

        Cut = Standard,

        Mark = EndOfLineAndJump,

        RS232Selector = EndOfLineAndJump,

        MasterOscillator = RS232Selector,

        EXTENDED = RS232Selector,
    }

    /// <summary>
    /// Laser Temperature Type
    /// </summary>
    public enum LaserTemperatureType
    {
        /// <summary>
        /// General Laser Temperature Type
        /// </summary>
        GENERAL = 0,

        /// <summary>
        /// Chiller Sensed
        /// </summary>
        CHILLER_SENSED,

        /// <summary>
        /// Diode
        /// </summary>
        DIODE,

        /// <summary>
        /// Default Diode
        /// </summary>
        DIODE_DEFAULT,

        /// <summary>
        /// Current Diode
        /// </summary>
        DIODE_CURRENT,

        /// <summary>
        /// Sensed Diode
        /// </summary>
        DIODE_SENSED,

        /// <summary>
        /// Head
        /// </summary>
        HEAD,
    }

    /// <summary>
    /// Operating modes a laser can be put in, mixing trigger source, control location, sync
    /// behaviour, start/stop and emission control. Only INTERNAL_TRIGGER is pinned to 0; the rest
    /// count up by declaration order, so LOCAL is 3 and APC is 11. Inserting or reordering members
    /// shifts every later value stored or exchanged as a number.
    /// </summary>
    public enum LaserOperatingMode
    {
        /// <summary>
        /// Internal trigger generation
        /// </summary>
        INTERNAL_TRIGGER = 0,

        /// <summary>
        /// External trigger generation
        /// </summary>
        EXTERNAL_TRIGGER,

        /// <summary>
        /// Continous trigger generation on startup, no further trigger generation, e.g. double pulse triggering
        /// </summary>
        BURST, //for double pulse triggering

        /// <summary>
        /// Value 3.
        /// </summary>
        LOCAL,

        /// <summary>
        /// Value 4.
        /// </summary>
        REMOTE,

        /// <summary>
        /// Value 5, the synchronous mode.
        /// </summary>
        SYNC, //synchronous        

        /// <summary>
        /// Value 6, the asynchronous mode.
        /// </summary>
        ASYNC, //asynchrony
        
        /// <summary>
        /// Start Laser Operating Mode
        /// </summary>
        START,

        /// <summary>
        /// Stop Laser Operating Mode
        /// </summary>
        STOP,

        /// <summary>
        /// External emission On Operation Mode
        /// </summary>
        EXT_EMISSION_ON,

        /// <summary>
        /// External emission Off Operation Mode
        /// </summary>
        EXT_EMISSION_OFF,

        /// <summary>
        /// ACC Control Operation Mode
        /// </summary>
        ACC,

        /// <summary>
        /// APC Control Operation Mode
        /// </summary>
        APC,

        /// <summary>
        /// Laser Operating Mode Not Available
        /// </summary>
        NOT_AVAILABLE,

        InternalTrigger = INTERNAL_TRIGGER,

        Cutting,

        UserDefined,

        RS232_CMD4
    }

    /// <summary>
    /// How the laser emits per trigger. CW is 0 and PULSED is 1 by declaration order.
    /// </summary>
    public enum LaserPulseMode
    {
        /// <summary>
        /// Emits continuously when triggers 
        /// </summary>
        CW,

        /// <summary>
        /// Emits a defined pulse per trigger 
        /// </summary>
        PULSED
    }
}

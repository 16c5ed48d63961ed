namespace GALDELIO.Core.Client.IContracts.Enumerations.ID
{
    /// <summary>
    /// ALL is 0, so an unset OverlayDrawingID field means ALL rather than any single drawing.
    /// </summary>
    public enum OverlayDrawingID
    {
        ALL            = 0,
        CROSSHAIR      = 1,
        MODELPREVIEW   = 2,
        GRID           = 3,
        SEARCHRESULT   = 4
    }
}


namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    /// <summary>
    /// Every member has an explicit value. Inserting or reordering members keeps the existing
    /// integer mapping, but a new member must not reuse a number. NOT_AVAILABLE is 13, not 0, so a
    /// default-initialized field reads as INTERNAL_TRIGGER.
    /// </summary>
    public enum LaserOperatingMode
    {
        INTERNAL_TRIGGER = 0,
        EXTERNAL_TRIGGER = 1,
        BURST            = 2,
        LOCAL            = 3,
        REMOTE           = 4,
        SYNC             = 5,
        ASYNC            = 6,
        START            = 7,
        STOP             = 8,
        EXT_EMISSION_ON  = 9,
        EXT_EMISSION_OFF = 10,
        ACC              = 11,
        APC              = 12,
        NOT_AVAILABLE    = 13
    }

    public enum LaserPulseMode
    {
        CW      = 0,
        PULSED  = 1
    }

    public enum LaserYAGMode
    {
        YAG2 = 0,
        YAG4 = 1
    }

    /// <summary>
    /// Each value equals the number in its name, for example (int)SpindleType.Spindle60 == 60, and
    /// the values are not in ascending order. None is 0 and is therefore the default.
    /// </summary>
    public enum SpindleType
    {
        None = 0,
        Spindle100 = 100,
        Spindle60 = 60,
        Spindle40 = 40,
        Spindle30 = 30,
        Axial = 101,
        Bits_GALDELIO_Standard = 102,
        Bits_GALDELIO_Standard_40 = 103,
        Drill1 = 104,
        ES_HSK100_SL = 105,
        ES_HSK100_SL_S44 = 106,
        ES_HSK46 = 107,
        ES_HSK63E = 108,
        ES_PT100 = 109,
        Flatspindle = 110,
        FlatspindleAsCn80 = 111,
        FlatspindleAsCnc = 112,
        GALDELIO_46224 = 113,
        GSpindleOverCowcatcher = 114,
        H103_HighSpeed = 115,
        L20X_SSK81 = 116,
        L20_sew = 117,
        LMD_IHPRB_150 = 118,
        METEOR_C60 = 119,
        NMB_HP = 120,
        NONE = None,
        Normal = 121,
        NotDefined = 122,
        OC60G72 = 123,
        PRITALIO = 124,
        PRITALIO_H60 = 125,
        S100 = 126,
        SKM65_24 = 127,
        SMCU4_BLDC = 128,
        SPINDEL = 129,
        SPINDLE_NONE = 130,
        SingleDriveUnit = 131,
        // The speed names of a spindle above take its value (100 and 60 thousand rpm).
        Spindle100000rpm = Spindle100,
        Spindle60000 = Spindle60,
        Spindle60000rpm = Spindle60,
        SpindleMCP = 135,
        SpindleTypeToolChagner = 136,
        Standard100W = 137,
        TM40 = 138,
        UNKNOWN = 139,
        Undefined = 140,
        Unknown = 141,
        ePneumaticIntegrated = 142,
        kINVALID = 143,
    }

    /// <summary>
    /// The imaging view mode.
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// OFF.
        /// </summary>
        OFF,

        /// <summary>
        /// LIVE mode.
        /// </summary>
        LIVE,

        /// <summary>
        /// TRIGGERED mode.
        /// </summary>
        TRIGGERED,
    }
}


namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    public enum LaserBoosterState
    {
        OFF = 0,
        ON  = 1,
        INVALID = 2
    }

    public enum LaserExtControlState
    {
        DISABLE = 0,
        ENABLE  = 1
    }

    /// <summary>
    /// FLOWING is 0, so an uninitialized field of this type reads as flowing.
    /// </summary>
    public enum LaserFlowSwitchState
    {
        FLOWING = 0,
        NO_FLOW = 1
    }

    public enum LaserFreqGenState
    {
        OFF = 0,
        ON  = 1
    }

    public enum LaserGateState
    {
        CLOSE = 0,
        OPEN  = 1
    }

    /// <summary>
    /// RESET is the only member, with value 0.
    /// </summary>
    public enum LaserInterlockState
    {
        RESET = 0
    }

    public enum LaserModulationState
    {
        DISABLE = 0,
        ENABLE  = 1
    }

    public enum LaserOscillatorState
    {
        OFF = 0,
        ON  = 1
    }

    public enum LaserPointerState
    {
        OFF = 0,
        ON  = 1
    }

    public enum LaserPowerMeasState
    {
        OFF = 0,
        ON  = 1
    }

    public enum LaserShutterState
    {
        CLOSE   = 0,
        OPEN    = 1
    }

    public enum LaserSleepState
    {
        OFF = 0,
        ON  = 1
    }

    public enum LaserStandbyState
    {
        OFF = 0,
        ON  = 1
    }

    public enum LaserState
    {
        NOTREADY    = 0,
        READY       = 1,
        CALIBRATION = 2,
        EMISSIONREADY = 3,
        ERROR = 4,
        NOT_INITIALIZED = 5,
        ON = 6,
        On = 7,
        STANDBY = 8,
        WARMUP = 9,
    }

    /// <summary>
    /// The overlay drawing state.
    /// </summary>
    public enum OverlayDrawingState
    {
        /// <summary>
        /// The overlay drawing is hidden.
        /// </summary>
        HIDE,

        /// <summary>
        /// The overlay drawing is visible.
        /// </summary>
        SHOW
    }
}


namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    /// <summary>
    /// The CAA file format.
    /// </summary>
    public enum CAAFileType
    {
        /// <summary>
        /// UNDEFINED.
        /// </summary>
        UNDEFINED,

        /// <summary>
        /// TBL.
        /// </summary>
        TBL,

        /// <summary>
        /// DAT_STENCIL.
        /// </summary>
        DAT_STENCIL,

        /// <summary>
        /// DAT_ML3D.
        /// </summary>
        DAT_ML3D,

        /// <summary>
        /// CTB.
        /// </summary>
        CTB,

        /// <summary>
        /// Catend Zerostretchdatei speichern
        /// </summary>
        CALDATA_NEWSON,

        /// <summary>
        /// Board Master Protocol.
        /// </summary>
        BOARDMASTERPROTOCOL,

        /// <summary>
        /// SPINDLEX and SPINDLEY have implicit values 7 and 8, which follow from their position
        /// after BOARDMASTERPROTOCOL (6). Inserting a member above them shifts these numbers.
        /// </summary>
        SPINDLEX,

        SPINDLEY
    }

    /// <summary>
    /// Describes the imaging type. Each type defines a vendor to be used for imaging.
    /// Note that the imaging system's type "<c>MIL</c>" and "<c>QL_LIB</c>" correspond to the only existing imaging system implementations.
    /// The imaging type "<c>UNKNOWN</c>" is also available but only to be used to initialize a certain instance variable.
    /// Passing the <c>UNKNOWN</c> value to an imaging factory object will cause the factory to throw an exception.
    /// </summary>
    public enum ImagingSystemType
    {
        /// <summary>
        /// The imaging type implementation is based on the Matrox Imaging Library (<c>MIL</c>).
        /// </summary>
        MIL,

        /// <summary>
        /// The imaging type implementation is based on the vision engine <c>QL.Lib</c>, as shipped by the former <c>Quintic Lab</c>, 
        /// used with its integrated OpenCV version, or optionally, with an external OpenCV dependency.
        /// </summary>
        QL_LIB,

        /// <summary>
        /// The imaging type implementation is also based on the vision engine <c>QL.Lib</c>, as shipped by the former <c>Quintic Lab</c>, but with
        /// an explicit <c>Matrox Camera Interface (MCI)</c> configuration.
        /// </summary>
        QL_LIB_MCI,

        /// <summary>
        /// Indicates an unknown type.
        /// </summary>
        UNKNOWN
    }

    /// <summary>
    /// Describes the laser modes
    /// </summary>
    public enum LaserModeType
    {
        /// <summary>
        /// The GENERAL system configuration register (Reg1).
        /// </summary>
        GENERAL,

        /// <summary>
        /// The CONFIGURATION INSTALLED register (Reg2).
        /// </summary>
        CONFIGURATION_INSTALLED,

        /// <summary>
        /// The CONFIGURATION CHANGEABLE register (Reg3).
        /// </summary>
        CONFIGURATION_CHANGEABLE,

        /// <summary>
        /// The CONFIGURATION CURRENT register (Reg4).
        /// </summary>
        CONFIGURATION_CURRENT,

        /// <summary>
        /// The CONFIGURATION EEPROM register (Reg5).
        /// </summary>
        CONFIGURATION_EEPROM
    }

    /// <summary>
    /// Describes the laser subtypes
    /// </summary>
    public enum LaserSubType
    {
        /// <summary>
        /// Members have no explicit values, so the order defines the integers. NOT_AVAILABLE is 0
        /// and is the default, and the members that follow run from 1 to 10 in order.
        /// </summary>
        NOT_AVAILABLE,

        SLDP10_DSL,
        SLDP10_W2_PLS_ADSL,
        SLDP10_3F_W2_AD3F,
        SLDP10_W2_FUSION_D3D,
        SLDP10_W1_SOLAR_DSO,
        SLDP10_W1_1B_SOLAR_DSO,
        SLDP10_W2_SOLAR_ADSO,
        SLDP10_W2_2B_D2F2B,
        SLDP10_2F_W2_2B_AD2F2B,
        SLDP10_2F_W2_2B_2ATT_AD2F2B
    }

    /// <summary>
    /// Explicit values from 0 to 6 fix the mapping independent of member order.
    /// </summary>
    public enum LaserTemperatureType
    {
        GENERAL         = 0,
        CHILLER_SENSED  = 1,
        DIODE           = 2,
        DIODE_DEFAULT   = 3,
        DIODE_CURRENT   = 4,
        DIODE_SENSED    = 5,
        HEAD            = 6,
        Pilot           = 7,
        Head            = HEAD
    }

    /// <summary>
    /// Describes the laser type
    /// </summary>
    public enum LaserType
    {
        /// <summary>
        /// With no explicit values, COHERENT_PRISMA is 0 and is the value of any uninitialized
        /// LaserType. New members belong at the end so existing integers stay unchanged.
        /// </summary>
        COHERENT_PRISMA,

        IPG_YLR_100,
        IPG_YLR_200,
        IPG_YLR_300,
        IPG_YLP_B1,

        GALDELIO_SLDP10
    }
}

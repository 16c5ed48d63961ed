using System;

namespace GALDELIO.Core.MotionIO.Enumerations
{
  /// <summary>
  /// Numbers shared by the motion layer and the controller; the values are exchanged with the
  /// device, so existing members must keep their numbers.
  /// </summary>
  public class MotionIOConstants
  {
    public enum SystemType
    {
      /// <summary>
      /// The numbers are not contiguous: 4 is not assigned, so a cast from an int in 0..11 can
      /// yield an undefined member.
      /// </summary>
      SMCU2_ML           = 0,
      SMCU2_GANTRY_SM    = 1,
      SMCU3              = 2,
      SMCU1              = 3,
      SMCU2              = 5,
      SMCU2_PORTAL_SM    = 6,
      ACS                = 7,
      ACS_GANTRY_ML      = 8,
      SMCU4              = 9,
      SMCU2_DAC          = 10,
      ACS_GANTRY_SM      = 11,
      Hermes,
      NoDevice,
      S74,
      S63,
      eC70,
      /// <summary>
      /// The system types whose port groups the I/O port test names.
      /// </summary>
      ProMat_S,
      ProMat_X,
      EssenceNet,
      Pritalio_R3,
      PritalioC45
    }

    public enum VersionType
    {
      CTRL               = 0,
      API                = 1,
      API_RS             = 2,
      FIRMWARE           = 3,
      CM_LIB             = 4
    }

    public enum BufferType
    {
      Send               = 0,
      Device             = 1,
      Recv               = 2,
      Input              = 3,
      Bufferless         = 4,
      BitmapBuffer       = 5
    }

    public enum WorkingMode
    {
      DRILLING           = 0,
      MILLING            = 1,
      NormalMode         = 2,
      SpecialHead        = 3
    }

    /// <summary>
    /// Each member is a single bit, so the members combine into one mask; adding an axis needs the
    /// next free bit, 0x40.
    /// </summary>
    public enum PositionChangingType
    {
      AXIS_X             = 0x01,
      AXIS_Y             = 0x02,
      AXIS_Z             = 0x04,
      AXIS_Z1            = 0x08,
      AXIS_Z2            = 0x10,
      AXIS_Z3            = 0x20
    }

    /// <summary>
    /// Must keep the same bit layout as PositionChangingType so a mask can move between the two
    /// without translation.
    /// </summary>
    public enum PositionChangedType
    {
      AXIS_X             = 0x01,
      AXIS_Y             = 0x02,
      AXIS_Z             = 0x04,
      AXIS_Z1            = 0x08,
      AXIS_Z2            = 0x10,
      AXIS_Z3            = 0x20
    }

    public enum PenState
    {
      /// <summary>
      /// -1 is used for a state that could not be read, so this member cannot be treated as a plain
      /// index.
      /// </summary>
      UNKNOWN            = -1,
      UP                 = 0,
      DOWN               = 1,
      USER1              = 2,
      USER2              = 3,
      USER3              = 4,
      Up = UP, Down = DOWN, PenUp = UP, PEN_UP = UP, PEN_DOWN = DOWN, Unknown = UNKNOWN
    }

    public enum EventTypes
    {
      Error              = 0,
      CONTROLLER         = 1,
      TRANSACTION        = 2,
      DLGSELECTCHANNEL   = 3,
      DLGCVINFO          = 4,
      DLGCONFIGURATION   = 5,
      WARNING            = 6,
      INFO               = 7
    }

    /// <summary>
    /// Declaration order differs from numeric order; the values 0 to 24 are each used once, and
    /// lookups go by value.
    /// </summary>
    public enum MonitoringItems
    {
      SMCU2_IN           = 0,
      DAC1_IN            = 2,
      DAC2_IN            = 3,
      DAC3_IN            = 4,
      DAC0_IN            = 1,
      ACS0_IN            = 7,
      ACS1_IN            = 8,
      SMCU2_AN_A         = 5,
      SMCU2_AN_B         = 6,
      /// <summary>
      /// These share names with AnalogPorts but are numbered 9 to 24, while there the same inputs
      /// are 10 to 25, so the two enums cannot be cast into each other.
      /// </summary>
      ACS_AIN_0          = 9,
      ACS_AIN_1          = 10,
      ACS_AIN_2          = 11,
      ACS_AIN_3          = 12,
      ACS_AIN_4          = 13,
      ACS_AIN_5          = 14,
      ACS_AIN_6          = 15,
      ACS_AIN_7          = 16,
      ACS_AIN_8          = 17,
      ACS_AIN_9          = 18,
      ACS_AIN_10         = 19,
      ACS_AIN_11         = 20,
      ACS_AIN_12         = 21,
      ACS_AIN_13         = 22,
      ACS_AIN_14         = 23,
      ACS_AIN_15         = 24
    }

    /// <summary>
    /// For each device block the bare name is the whole port, and _n is bit n of it. For 8-bit
    /// blocks the whole port sits at base + 8 and bit n at base + n, e.g. SMCU2_IN = 18 and
    /// SMCU2_IN_3 = 13.
    /// </summary>
    public enum DigitalPorts
    {
      SMCU2_OUT          = 8,
      SMCU2_OUT_0        = 0,
      SMCU2_OUT_1        = 1,
      SMCU2_OUT_2        = 2,
      SMCU2_OUT_3        = 3,
      SMCU2_OUT_4        = 4,
      SMCU2_OUT_5        = 5,
      SMCU2_OUT_6        = 6,
      SMCU2_OUT_7        = 7,
      SMCU2_IN           = 18,
      SMCU2_IN_0         = 10,
      SMCU2_IN_1         = 11,
      SMCU2_IN_2         = 12,
      SMCU2_IN_3         = 13,
      SMCU2_IN_4         = 14,
      SMCU2_IN_5         = 15,
      SMCU2_IN_6         = 16,
      SMCU2_IN_7         = 17,
      /// <summary>
      /// The four-bit DAC blocks follow the same rule with a width of 4: DAC_0_OUT = 24 with bits
      /// at 20 to 23, and DAC_0_IN = 29 with bits at 25 to 28.
      /// </summary>
      DAC_0_OUT          = 24,
      DAC_0_OUT_0        = 20,
      DAC_0_OUT_1        = 21,
      DAC_0_OUT_2        = 22,
      DAC_0_OUT_3        = 23,
      DAC_0_IN           = 29,
      DAC_0_IN_0         = 25,
      DAC_0_IN_1         = 26,
      DAC_0_IN_2         = 27,
      DAC_0_IN_3         = 28,
      DAC_1_OUT          = 34,
      DAC_1_OUT_0        = 30,
      DAC_1_OUT_1        = 31,
      DAC_1_OUT_2        = 32,
      DAC_1_OUT_3        = 33,
      DAC_1_IN           = 39,
      DAC_1_IN_0         = 35,
      DAC_1_IN_1         = 36,
      DAC_1_IN_2         = 37,
      DAC_1_IN_3         = 38,
      DAC_2_OUT          = 44,
      DAC_2_OUT_0        = 40,
      DAC_2_OUT_1        = 41,
      DAC_2_OUT_2        = 42,
      DAC_2_OUT_3        = 43,
      DAC_2_IN           = 49,
      DAC_2_IN_0         = 45,
      DAC_2_IN_1         = 46,
      DAC_2_IN_2         = 47,
      DAC_2_IN_3         = 48,
      DAC_3_OUT          = 54,
      DAC_3_OUT_0        = 50,
      DAC_3_OUT_1        = 51,
      DAC_3_OUT_2        = 52,
      DAC_3_OUT_3        = 53,
      DAC_3_IN           = 59,
      DAC_3_IN_0         = 55,
      DAC_3_IN_1         = 56,
      DAC_3_IN_2         = 57,
      DAC_3_IN_3         = 58,
      BINIO_0_OUT        = 108,
      BINIO_0_OUT_0      = 100,
      BINIO_0_OUT_1      = 101,
      BINIO_0_OUT_2      = 102,
      BINIO_0_OUT_3      = 103,
      BINIO_0_OUT_4      = 104,
      BINIO_0_OUT_5      = 105,
      BINIO_0_OUT_6      = 106,
      BINIO_0_OUT_7      = 107,
      BINIO_0_IN         = 118,
      BINIO_0_IN_0       = 110,
      BINIO_0_IN_1       = 111,
      BINIO_0_IN_2       = 112,
      BINIO_0_IN_3       = 113,
      BINIO_0_IN_4       = 114,
      BINIO_0_IN_5       = 115,
      BINIO_0_IN_6       = 116,
      BINIO_0_IN_7       = 117,
      BINIO_1_OUT        = 128,
      BINIO_1_OUT_0      = 120,
      BINIO_1_OUT_1      = 121,
      BINIO_1_OUT_2      = 122,
      BINIO_1_OUT_3      = 123,
      BINIO_1_OUT_4      = 124,
      BINIO_1_OUT_5      = 125,
      BINIO_1_OUT_6      = 126,
      BINIO_1_OUT_7      = 127,
      BINIO_1_IN         = 138,
      BINIO_1_IN_0       = 130,
      BINIO_1_IN_1       = 131,
      BINIO_1_IN_2       = 132,
      BINIO_1_IN_3       = 133,
      BINIO_1_IN_4       = 134,
      BINIO_1_IN_5       = 135,
      BINIO_1_IN_6       = 136,
      BINIO_1_IN_7       = 137,
      BINIO_2_OUT        = 148,
      BINIO_2_OUT_0      = 140,
      BINIO_2_OUT_1      = 141,
      BINIO_2_OUT_2      = 142,
      BINIO_2_OUT_3      = 143,
      BINIO_2_OUT_4      = 144,
      BINIO_2_OUT_5      = 145,
      BINIO_2_OUT_6      = 146,
      BINIO_2_OUT_7      = 147,
      BINIO_2_IN         = 158,
      BINIO_2_IN_0       = 150,
      BINIO_2_IN_1       = 151,
      BINIO_2_IN_2       = 152,
      BINIO_2_IN_3       = 153,
      BINIO_2_IN_4       = 154,
      BINIO_2_IN_5       = 155,
      BINIO_2_IN_6       = 156,
      BINIO_2_IN_7       = 157,
      SMCU3_OUT          = 168,
      SMCU3_OUT_0        = 160,
      SMCU3_OUT_1        = 161,
      SMCU3_OUT_2        = 162,
      SMCU3_OUT_3        = 163,
      SMCU3_OUT_4        = 164,
      SMCU3_OUT_5        = 165,
      SMCU3_OUT_6        = 166,
      SMCU3_OUT_7        = 167,
      SMCU3_IN           = 178,
      SMCU3_IN_0         = 170,
      SMCU3_IN_1         = 171,
      SMCU3_IN_2         = 172,
      SMCU3_IN_3         = 173,
      SMCU3_IN_4         = 174,
      SMCU3_IN_5         = 175,
      SMCU3_IN_6         = 176,
      SMCU3_IN_7         = 177,
      SMCU1_OUT          = 188,
      SMCU1_OUT_0        = 180,
      SMCU1_OUT_1        = 181,
      SMCU1_OUT_2        = 182,
      SMCU1_OUT_3        = 183,
      SMCU1_OUT_4        = 184,
      SMCU1_OUT_5        = 185,
      SMCU1_OUT_6        = 186,
      SMCU1_OUT_7        = 187,
      SMCU1_IN           = 198,
      SMCU1_IN_0         = 190,
      SMCU1_IN_1         = 191,
      SMCU1_IN_2         = 192,
      SMCU1_IN_3         = 193,
      SMCU1_IN_4         = 194,
      SMCU1_IN_5         = 195,
      SMCU1_IN_6         = 196,
      SMCU1_IN_7         = 197,
      /// <summary>
      /// The 32-bit blocks put the inputs right after the outputs: outputs at 200 to 231, whole
      /// output port at 232, input bits at 233 to 264, whole input port at 265.
      /// </summary>
      ACS_0_OUT          = 232,
      ACS_0_OUT_0        = 200,
      ACS_0_OUT_1        = 201,
      ACS_0_OUT_2        = 202,
      ACS_0_OUT_3        = 203,
      ACS_0_OUT_4        = 204,
      ACS_0_OUT_5        = 205,
      ACS_0_OUT_6        = 206,
      ACS_0_OUT_7        = 207,
      ACS_0_OUT_8        = 208,
      ACS_0_OUT_9        = 209,
      ACS_0_OUT_10       = 210,
      ACS_0_OUT_11       = 211,
      ACS_0_OUT_12       = 212,
      ACS_0_OUT_13       = 213,
      ACS_0_OUT_14       = 214,
      ACS_0_OUT_15       = 215,
      ACS_0_OUT_16       = 216,
      ACS_0_OUT_17       = 217,
      ACS_0_OUT_18       = 218,
      ACS_0_OUT_19       = 219,
      ACS_0_OUT_20       = 220,
      ACS_0_OUT_21       = 221,
      ACS_0_OUT_22       = 222,
      ACS_0_OUT_23       = 223,
      ACS_0_OUT_24       = 224,
      ACS_0_OUT_25       = 225,
      ACS_0_OUT_26       = 226,
      ACS_0_OUT_27       = 227,
      ACS_0_OUT_28       = 228,
      ACS_0_OUT_29       = 229,
      ACS_0_OUT_30       = 230,
      ACS_0_OUT_31       = 231,
      ACS_0_IN           = 265,
      ACS_0_IN_0         = 233,
      ACS_0_IN_1         = 234,
      ACS_0_IN_2         = 235,
      ACS_0_IN_3         = 236,
      ACS_0_IN_4         = 237,
      ACS_0_IN_5         = 238,
      ACS_0_IN_6         = 239,
      ACS_0_IN_7         = 240,
      ACS_0_IN_8         = 241,
      ACS_0_IN_9         = 242,
      ACS_0_IN_10        = 243,
      ACS_0_IN_11        = 244,
      ACS_0_IN_12        = 245,
      ACS_0_IN_13        = 246,
      ACS_0_IN_14        = 247,
      ACS_0_IN_15        = 248,
      ACS_0_IN_16        = 249,
      ACS_0_IN_17        = 250,
      ACS_0_IN_18        = 251,
      ACS_0_IN_19        = 252,
      ACS_0_IN_20        = 253,
      ACS_0_IN_21        = 254,
      ACS_0_IN_22        = 255,
      ACS_0_IN_23        = 256,
      ACS_0_IN_24        = 257,
      ACS_0_IN_25        = 258,
      ACS_0_IN_26        = 259,
      ACS_0_IN_27        = 260,
      ACS_0_IN_28        = 261,
      ACS_0_IN_29        = 262,
      ACS_0_IN_30        = 263,
      ACS_0_IN_31        = 264,
      /// <summary>
      /// The second block repeats that layout with an offset of 100, so ACS_1_IN_n = ACS_0_IN_n +
      /// 100.
      /// </summary>
      ACS_1_OUT          = 332,
      ACS_1_OUT_0        = 300,
      ACS_1_OUT_1        = 301,
      ACS_1_OUT_2        = 302,
      ACS_1_OUT_3        = 303,
      ACS_1_OUT_4        = 304,
      ACS_1_OUT_5        = 305,
      ACS_1_OUT_6        = 306,
      ACS_1_OUT_7        = 307,
      ACS_1_OUT_8        = 308,
      ACS_1_OUT_9        = 309,
      ACS_1_OUT_10       = 310,
      ACS_1_OUT_11       = 311,
      ACS_1_OUT_12       = 312,
      ACS_1_OUT_13       = 313,
      ACS_1_OUT_14       = 314,
      ACS_1_OUT_15       = 315,
      ACS_1_OUT_16       = 316,
      ACS_1_OUT_17       = 317,
      ACS_1_OUT_18       = 318,
      ACS_1_OUT_19       = 319,
      ACS_1_OUT_20       = 320,
      ACS_1_OUT_21       = 321,
      ACS_1_OUT_22       = 322,
      ACS_1_OUT_23       = 323,
      ACS_1_OUT_24       = 324,
      ACS_1_OUT_25       = 325,
      ACS_1_OUT_26       = 326,
      ACS_1_OUT_27       = 327,
      ACS_1_OUT_28       = 328,
      ACS_1_OUT_29       = 329,
      ACS_1_OUT_30       = 330,
      ACS_1_OUT_31       = 331,
      ACS_1_IN           = 365,
      ACS_1_IN_0         = 333,
      ACS_1_IN_1         = 334,
      ACS_1_IN_2         = 335,
      ACS_1_IN_3         = 336,
      ACS_1_IN_4         = 337,
      ACS_1_IN_5         = 338,
      ACS_1_IN_6         = 339,
      ACS_1_IN_7         = 340,
      ACS_1_IN_8         = 341,
      ACS_1_IN_9         = 342,
      ACS_1_IN_10        = 343,
      ACS_1_IN_11        = 344,
      ACS_1_IN_12        = 345,
      ACS_1_IN_13        = 346,
      ACS_1_IN_14        = 347,
      ACS_1_IN_15        = 348,
      ACS_1_IN_16        = 349,
      ACS_1_IN_17        = 350,
      ACS_1_IN_18        = 351,
      ACS_1_IN_19        = 352,
      ACS_1_IN_20        = 353,
      ACS_1_IN_21        = 354,
      ACS_1_IN_22        = 355,
      ACS_1_IN_23        = 356,
      ACS_1_IN_24        = 357,
      ACS_1_IN_25        = 358,
      ACS_1_IN_26        = 359,
      ACS_1_IN_27        = 360,
      ACS_1_IN_28        = 361,
      ACS_1_IN_29        = 362,
      ACS_1_IN_30        = 363,
      ACS_1_IN_31        = 364,
      SMCU4_OUT          = 408,
      SMCU4_OUT_0        = 400,
      SMCU4_OUT_1        = 401,
      SMCU4_OUT_2        = 402,
      SMCU4_OUT_3        = 403,
      SMCU4_OUT_4        = 404,
      SMCU4_OUT_5        = 405,
      SMCU4_OUT_6        = 406,
      SMCU4_OUT_7        = 407,
      SMCU4_IN           = 418,
      SMCU4_IN_0         = 410,
      SMCU4_IN_1         = 411,
      SMCU4_IN_2         = 412,
      SMCU4_IN_3         = 413,
      SMCU4_IN_4         = 414,
      SMCU4_IN_5         = 415,
      SMCU4_IN_6         = 416,
      SMCU4_IN_7         = 417,
      SMCU4_EB_OUT       = 438,
      SMCU4_EB_OUT_0     = 430,
      SMCU4_EB_OUT_1     = 431,
      SMCU4_EB_OUT_2     = 432,
      SMCU4_EB_OUT_3     = 433,
      SMCU4_EB_OUT_4     = 434,
      SMCU4_EB_OUT_5     = 435,
      SMCU4_EB_OUT_6     = 436,
      SMCU4_EB_OUT_7     = 437,
      SMCU4_EB_IN        = 448,
      SMCU4_EB_IN_0      = 440,
      SMCU4_EB_IN_1      = 441,
      SMCU4_EB_IN_2      = 442,
      SMCU4_EB_IN_3      = 443,
      SMCU4_EB_IN_4      = 444,
      SMCU4_EB_IN_5      = 445,
      SMCU4_EB_IN_6      = 446,
      SMCU4_EB_IN_7      = 447,
      /// <summary>
      /// The clamp ports under the names the clamp controllers use.
      /// </summary>
      DigitalPort_P1     = 1,
      Port_2_Exchange_Tool_clamp = 2,
      Port_12_Exchange_Door = 12,
      OUT6               = 20,
      General_Purpose_IO_Port_1 = 20,
      /// <summary>
      /// The port groups the I/O port test reads and switches, 8-bit blocks after the last block
      /// above: bits at base to base + 7, whole port at base + 8.
      /// </summary>
      PortD1D8           = 458,
      PortD9D12          = 468,
      PortD1D12          = 478,
      PortD13D15_A0A4    = 488,
      PortD1D8_B1B8      = 498,
      PortD9D12_B9B12    = 508,
      PortB1B8           = 518,
      PortB9B12          = 528,
      /// <summary>
      /// Single ports the machine parts name: Port_N is port N as above; the named ones are the
      /// bits of the next 8-bit block (530 to 537).
      /// </summary>
      Port15             = 15,
      Port16             = 16,
      Port_21            = 21,
      Port_430_Rampg_Valve = 430,
      Port_431_Vacuum    = 431,
      InSt800_SafetyCircuitFeedback_PGOOD = 530,
      LASER_CHARGE       = 531,
      ToolDepthSensor    = 532,
      AirSealing         = 533,
      PORT_AF_LIFT_INOUT = 534,
      PORT_AF_LIFT_STATE = 535
    }

    /// <summary>
    /// Inputs 10 to 25 and outputs 30 to 45 leave gaps, so not every int in 0..45 maps to a member.
    /// </summary>
    public enum AnalogPorts
    {
      SMCU2_AN_A         = 0,
      SMCU2_AN_B         = 1,
      ACS_AIN_0          = 10,
      ACS_AIN_1          = 11,
      ACS_AIN_2          = 12,
      ACS_AIN_3          = 13,
      ACS_AIN_4          = 14,
      ACS_AIN_5          = 15,
      ACS_AIN_6          = 16,
      ACS_AIN_7          = 17,
      ACS_AIN_8          = 18,
      ACS_AIN_9          = 19,
      ACS_AIN_10         = 20,
      ACS_AIN_11         = 21,
      ACS_AIN_12         = 22,
      ACS_AIN_13         = 23,
      ACS_AIN_14         = 24,
      ACS_AIN_15         = 25,
      ACS_AOUT_0         = 30,
      ACS_AOUT_1         = 31,
      ACS_AOUT_2         = 32,
      ACS_AOUT_3         = 33,
      ACS_AOUT_4         = 34,
      ACS_AOUT_5         = 35,
      ACS_AOUT_6         = 36,
      ACS_AOUT_7         = 37,
      ACS_AOUT_8         = 38,
      ACS_AOUT_9         = 39,
      ACS_AOUT_10        = 40,
      ACS_AOUT_11        = 41,
      ACS_AOUT_12        = 42,
      ACS_AOUT_13        = 43,
      ACS_AOUT_14        = 44,
      ACS_AOUT_15        = 45
    }
    /// <summary>
    /// These are state notifications rather than faults, and the values come in pairs, e.g. 1051
    /// opened and 1052 closed.
    /// </summary>
    public enum SMCU4EventCodes
    {
      DISPENSER_REMOVED       = 2000,
      DISPENSER_MOUNTED       = 2001,
      COVER_OPENED            = 1051,
      COVER_CLOSED            = 1052,
      PRESSURE_OK             = 1061,
      PRESSURE_LOW            = 1062,
      VACUUM_OFF              = 1021,
      VACUUM_ON               = 1022,
      DIODE_TEMP_NORMAL       = 5000,
      DIODE_TEMP_WARM         = 5001,
      DIODE_TEMP_HIGH         = 5002,
    }

    public enum PenSimulationModes
    {
      NONE               = 0,
      AXIS               = 1,
      PORT               = 2
    }

    public enum BacklashCorrectionType
    {
      BACKLASH               = 0,
      BACKLASH_AND_SLIPSTICK = 1
    }

    public enum MeasureTypes
    {
      RANGE              = 0,
      LOWER_LIMIT        = 1,
      UPPER_LIMIT        = 2,
      MEASURE_RANGE      = RANGE,
      Normal             = RANGE
    }

    /// <summary>
    /// Equals int.MaxValue, 2147483647. This is a public mutable static, so assigning it changes
    /// the value for every caller.
    /// </summary>
    public static int Infinite = 0x7FFFFFFF;
  } // end public class MotionIOConstants

  public class MotionErrorCodes
  {
    /// <summary>
    /// Codes as the SMCU2 controller reports them; 700 and above are controller faults, while 28
    /// and 30 sit outside that range.
    /// </summary>
    public enum SMCU2
    {
      Unknown            = -1,           //Unspecified error
      NoError            = 0,            //No error occured
      VCApi_ControllerReset                 = 28,
      VCApi_ConnectionLost                 = 30,
      ConnectionLost     = 701,         //Connection between host pc and smcu2 has been lost.
      SyncLost           = 702,          //SYNC IN on CPU Module disturbed.
      DeadlineMissed     = 703,          //Hard realtime deadline missed.
      EventLost          = 704,          //Event of CM module lost due to unsufficent resources.
      PipeFull           = 705,          //IPC pipe to Motion core full.
      LimitSwitch        = 706,          //Movement out of axis limit switch.
      HardwareMalfunction = 707,          //Malfunction detected. SMCU2 can't compensate wrong hardware behavior.
      AbortMode          = 708,          //Smcu2 firmware in abort mode. Creset needed to reset FW.
      EncoderError       = 709,          //Encoder related error.
      CriticalIOEvent     = 710,          //Not in use. Depr. Critical IO event signalled by I/O interface.
      CirtialCanOpenEvent = 711,          //Not in use. Depr. Critical CanOpen event signalled by I/O interface.
      PowerDriveProtectionInterrupt = 712, //Power drive signalled protection interrupt.
      ControlDeviationTooHigh = 713,       //Controller system has been consequently running into control deviation.
      NoSensorSignal     = 714,            //Encoder signal flow interrupted.
      Motor_VoltageTooLow  = 715,          //Wheel motor voltage too low.
      LeaveMovementArea_Min = 716,        //Position lower minimum.
      LeaveMovementArea_Max = 717,        //Position higher maximum.
      IllegalControllerState = 718,        //Controller state does not fit actual controller situation.
      Motor_TemperatureTooHigh = 719,      //Wheel motor overheated.
      Exception = 700                       //System Exception
    }

    /// <summary>
    /// Codes as the SMCU4 controller reports them. Entries are not in numeric order, so new codes
    /// must be checked against all existing values, including Timeout at the end.
    /// </summary>
    public enum SMCU4
    {
      Unknown			  = -1,
      NoError                                           = 0,
      MissingParameter	                          = 107,	//The parameter list for the executed command is missing. PC must send missing parameters.
      ExternalDataMemory_Error                = 104,	//Error in external or internal RAM.
      UnknownCommand		                        = 113,	//The command received from PC is unknown or framing of command is incorrect.
      FastStop                                            = 110,   //MQ2: EXTERNAL_FAST_STOP is activated.
      /// <summary>
      /// The limits quoted below are in internal counts, the controller's own unit, not machine
      /// units.
      /// </summary>
      VelocityToLow		                        = 112,	//The value, passed to the Controller by command, is to low. |value| < 10 internal counts (es).
      VelocityToHigh		                        = 111,	//The value, passed to the Controller by command, is to high. |value| > 2000000 es
      AccelerationToHigh	                        = 117,	//The value, passed to the Controller by command,  is to high. |value| > 500000000 es
      AccelerationToLow                               = 118,	//The value, passed to the Controller by command, is to low. |value| < 10000 es
      ResolutionToHigh	                        = 119,	//The value, passed to the Controller by command,  is to high. Value to high to correct precisely. |value| > 130560000 (125394) es
      ResolutionToLow	                              = 120,	//The value, passed to the Controller by command,  is to low. Value to low to correct precisely. |value| < 3265 (3134) es
       // For No Stepmotors
      AxisNotAvailable                      = 121,  //Trying to address an axis to which no movement module is registered. 
       // Limits min max for all SM Axis
      LeaveMovementArea_XMin        = 125,  //Position lower than X legal minimum.	
      LeaveMovementArea_XMax                  = 126,  //Position greater than X legal maximum.
      LeaveMovementArea_YMin             = 127, //Position lower than Y legal minimum.
      LeaveMovementArea_YMax        = 128, //Position greater than Y legal maximum.
     LeaveMovementArea_ZMin         = 129, //Position lower than Z legal minimum.	
     LeaveMovementArea_ZMax         = 130, //Position greater than Z legal maximum.
     LimitSwitch_XMin               = 137, //Passing X lower limit switch.	
     LimitSwitch_XMax               = 138, //Passing X upper limit switch.	
     LimitSwitch_YMin               = 139, //Passing Y lower limit switch.	
     LimitSwitch_YMax               = 140, //Passing Y upper limit switch.	
     LimitSwitch_ZMin               = 141, //Passing Z lower limit switch.	
     LimitSwitch_ZMax               = 142, //Passing Z upper limit switch.
     EndPhase_Error                 = 162, //Controller has been disabled due to some error.
     WrongCommandForNonInitializedMachine = 186, //The command send to mq2 is not suitable regarding currently machine init state.
     ParameterOutOfRange              = 188, //A checked parameter is out of range.
     Spindle_MotorError               = 187, //Spindle encoder error. MQ2 Only!
     Spindle_VoltageTooLow            = 189, //Voltage for spindle is too low MQ2 Only!
     StepMotor_VoltageTooLow          = 190, //Wheel motor voltage too low.
     Voltage24V_TooLow                = 191, // 24V too low. MQ2 Only!
     ConnectionLost                   = 192, //Connection between host pc and smcu4 has been lost.
     ReferencingNeeded                = 193, //One or more axis need to be referenced before processing can be started.
     FPGA_Error                       = 194, //FPGA is not well programmed. MQ2 Only!
     Board_TemperatureTooHigh         = 195, //Internal temp. of the Board is too high (internal watchdog). MQ2 Only!
     EndPhaseX_TemperatureTooHigh     = 196, //End phase of X-Axis is too hot.
     EndPhaseY_TemperatureTooHigh     = 197, //End phase of Y-Axis is too hot.
     EndPhaseZ_TemperatureTooHigh     = 198, //End phase of Z-Axis is too hot.
     EndPhaseHFEC_TemperatureTooHigh  = 199, //HF End phase electronics are too hot. MQ2 Only!
     EndPhaseClamp_TemperatureTooHigh = 200, //End phase of Clamp-Axis is too hot.
     MotorX_OverCurrent               = 201, //X Motor has overcurrent.
     MotorY_OverCurrent               = 202, // Y Motor has overcurrent.
     MotorZ_OverCurrent               = 203, // Z Motor has overcurrent.
     Spindle_OverCurrent              = 204, // Spindle has overcurrent. MQ2 Only!
     Clamp_OverCurrent                = 205, // Clamp has overcurrent. MQ2 Only!
     Voltage24V_OverCurrent           = 206, // The 24V supply has overcurrent. MQ2 Only!
     Clamp_Timeout                    = 207, // Timeout for clamp activation or deactivation. MQ2 Only!
     Clamp_UnexpectedLimitSwitch_Closed = 208, // Clamp reported closed while tool not locked. MQ2 Only!
     Clamp_UnexpectedLimitSwitch_Opened = 209, // Clamp reported "open" unexpectedly. MQ2 Only!
     MotorX_TemperatureTooHigh          = 210, // X Motor is too hot.
     MotorY_TemperatureTooHigh          = 211, // Y Motor is too hot
     Dispenser_TemperatureTooHigh       = 212, // Dispenser TEC dump is too high.
     ReferencingX_HomingFailed          = 213, // X Axis Referencing Homing Phase Failed.
     ReferencingY_HomingFailed          = 214, // Y Axis Referencing Homing Phase Failed.
     ReferencingZ_HomingFailed          = 215, // Referencing Z-Axis Homing-Phase failed.
     ReferencingX_ReleasingFailed       = 216, // Referencing X-axis Releasing-Phase faield.
     ReferencingY_ReleasingFailed       = 217, // Referencing Y-axis Releasing-phase failed.
     ReferencingZ_ReleasingFailed       = 218, // Referencing Z-axis Releasing-phase failed.
     FastStopActivated                  = 219, // CM-Architecture: Axis has been stopped (& locked) by fast-stop feature.
/// <summary>
/// 173 lies between the command and limit codes but is declared last; the trailing comma is
/// missing, so any member added after it needs one.
/// </summary>
Timeout			  = 173 	// Command processing takes too long

    }
  } // End of class MotionErrorCodes
} // End of namespace GALDELIO.Core.MotionIO

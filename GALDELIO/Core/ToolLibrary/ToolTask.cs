/*
 * Holds all settings for one tool task: its own Material, ToolClass and current ParameterSet, plus
 * laser scanner, wobble, hatching, start/end and polygon move, spindle, Z travel, dispenser and
 * repetition values. The default constructor creates the three owned objects and resets the
 * process values through InitPritalioValues. The other constructors chain to it and then fill in
 * values from another task or from a key. Copy, CopyParameters and the
 * CopyLaserTask/CopyPritalioTask pairs transfer the same value groups that IsEqual,
 * IsEqualParameters and the private IsEqual methods compare, and PasteParameters builds on Copy.
 * Property attributes drive a property grid, UpdateReadOnly switches the grid's read-only flags
 * for the repetition speeds, and XML goes through one shared ToolTaskXmlDriver.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using GALDELIO.Core.Utility;
using System.Xml.Serialization;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary.Xml;
using GALDELIO.Core.ToolLibrary.Deprecated;

namespace GALDELIO.Core.ToolLibrary
{
  /// <summary>
  /// Each property keeps its value in a private field or in CurrentParameterSet; the setters that
  /// do more than store a value are noted where they occur.
  /// </summary>
  [TypeConverter(typeof(LocalizedFilterTypeConverter))]
  public class ToolTask : XmlSerializableObject
  {
    #region Fields

    /// <summary>
    /// The fields from here through the hatch values form the group that CopyLaserTask copies and
    /// IsEqualLaserParameters compares. timeToStabilizeField is the one field in this run that
    /// neither method touches.
    /// </summary>
    private bool myIsAirPressureField;
    private double powerField;
    private double frequencyField;
    private double timeToStabilizeField;
    private double FocusHeightField;
    private double currentField;
    private double pulseWidthField;
    private double markSpeedField;
    private double jumpSpeedField;
    private double jumpDelayField;
    private double markDelayField;
    private double polygonDelayField;
    /// <summary>
    /// Both laser delays also belong to the process group: InitPritalioValues resets them, and they
    /// are copied and compared there as well as in the laser group.
    /// </summary>
    private int laserOffDelayField;
    private int laserOnDelayField;
    private bool outwartField;
    private double innerDiamField;
    /// <summary>
    /// Compared with string ==, so a null file name and an empty one count as different.
    /// </summary>
    private string fileNameField;
    private double diamFactorField;
    private double noOfTurnsField;
    private bool wobbleField;
    private double wobbleAmpField;
    private double wobbleFreqField;
    private double amplitudeDistanceField;
    private double delayField;
    private double repeatField;
    /// <summary>
    /// Starts as geometric; the other fields here fall back to the type defaults until
    /// InitPritalioValues or a copy overwrites them.
    /// </summary>
    private DrillType m_drillType = DrillType.geometric;
    /// <summary>
    /// The three move flags start true here, and InitLaserValues sets them back to true; the
    /// lengths, move types and minimum angle start at their type defaults.
    /// </summary>
    private bool m_StartMovesEnabled = true;
    private double m_StartMovesLen;
    private bool m_EndMovesEnabled = true;
    private double m_EndMovesLen;
    private ScannerMoveType m_StartMoveType;
    private ScannerMoveType m_EndMoveType;
    private bool m_PolygonMovesEnabled = true;
    private double m_PolygonStartMovesLen;
    private double m_PolygonEndMovesLen;
    private ScannerMoveType m_PolygonStartMoveType;
    private ScannerMoveType m_PolygonEndMoveType;
    private bool m_PolygonMinAngleEnable = true;
    private double m_PolygonMinAngle_deg;
    /// <summary>
    /// The four hatch values are stored without Validate and are compared both in
    /// IsEqualLaserParameters and in IsEqualHatchingParameters.
    /// </summary>
    private double myHatchStretchFactor;
    private double myHatchPulseOverlap;
    private double myHatchOverlap;
    private double myHatchBeamCompensation;
    /// <summary>
    /// The fields from here to mySpindleType, plus the dispenser, laser power, gain, offset,
    /// repetition and repetition speed fields below, make up the group that InitPritalioValues
    /// resets, CopyPritalioTask copies and IsEqualPritalioParameters compares.
    /// </summary>
    private double myFeedSpeed;
    private double myHeadDownTime;
    /// <summary>
    /// Backs both MaxLifeCycle and MaxLifeCycleNonDrill, so writing either property changes what
    /// the other returns.
    /// </summary>
    private double myMaxLifeCycle;
    private int myRotationSpeed;
    private int myRotationSpeedPrecise;
    private WorkingMode myWorkingMode;
    private double myZSpeed;
    private double myZSpeedPrecise;
    private double myZPenetrationOffset;
    private double myMaxPenetrationDepth;
    private SpindleType mySpindleType;
    /// <summary>
    /// The -1.0 starting values last only until the constructor runs InitPritalioValues, which sets
    /// all three speeds to 10.0.
    /// </summary>
    private double m_RepetitionSpeed1 = -1.0;
    private double m_RepetitionSpeed2 = -1.0;
    private double m_RepetitionSpeed3 = -1.0;
    /// <summary>
    /// Not set by InitPritalioValues, not copied and not compared, so it stays at -1.0 until
    /// RepetitionSpeedOld is assigned.
    /// </summary>
    private double m_RepetitionSpeedOld = -1.0;
    private double myMinTemperature;
    private double myMaxTemperature;
    private double myDispenseTime;
    private double myPressure;
    private double myDispenseNeedleDistanceToMaterial;
    private double myLaserPower;
    private double m_LaserGain;
    private double m_LaserEnergyOffset;
    private int myRepetition;
    /// <summary>
    /// One driver serves all instances; the static constructor creates it and GetXmlDriver returns
    /// it.
    /// </summary>
    private static readonly ToolTaskXmlDriver myDriverInstance;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Runs once before the type is first used, so myDriverInstance is set before any GetXmlDriver
    /// call.
    /// </summary>
    static ToolTask ()
    {
      myDriverInstance = new ToolTaskXmlDriver ();
    } // ctor

    /// <summary>
    /// The three owned objects are created before InitPritalioValues, so the chained constructors
    /// can write into them. Laser fields keep their initializers or type defaults.
    /// </summary>
    public ToolTask ()
    {
      Material = new Material ();
      ToolClass = new ToolClass ();
      CurrentParameterSet = new ParameterSet ();
      InitPritalioValues ();
    } // ctor

    /// <summary>
    /// A task with its own copies of the given task's class, material and parameters.
    /// </summary>
    public ToolTask (ToolTask theToolTask) : this ()
    {
      // Copy calls Copy on this task's freshly created ToolClass, Material and ParameterSet
      // instead of assigning the source's instances.
      Copy (theToolTask);
    } // ctor

    /// <summary>
    /// A task that only names its class, material, spindle type and diameter, as stored in the
    /// tool instance file; the model fills in the rest.
    /// </summary>
    public ToolTask (ToolTaskXMLKey theKey) : this ()
    {
      // Only the identifiers and the diameter are set; every other value stays at the defaults
      // from the chained constructor.
      ToolClass.ClassID = theKey.ClassID;
      Material.GUID = theKey.MaterialGUID;
      SpindleType = theKey.SpindleType;
      CurrentParameterSet.Diameter = theKey.Diameter;
    } // ctor

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Read-only only in the grid. Code can still set it, and the copy methods write currentField
    /// directly.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(true)]
    [Category("PR_MAIN_LASER_CAT")]
    [CategoryOrder(10)]
    [PropertyOrder(1)]
    [DisplayName("PR_CURRENT_NAME")]
    [Description("PR_CURRENT_DESCR")]
    public double CurrentAmperage
    {
      get
      {
        return currentField;
      }
      set
      {
        currentField = value;
      }
    } // CurrentAmperage

    [Browsable(true)]
    [Category("PR_MAIN_LASER_CAT")]
    [CategoryOrder(10)]
    [PropertyOrder(2)]
    [DisplayName("PR_FREQUENCY_NAME")]
    [Description("PR_FREQUENCY_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double Frequency
    {
      get
      {
        return frequencyField;
      }
      set
      {
        // The value returned by Validate for the property name and new value is what gets stored;
        // the other scanner, circle, move and wobble setters use the same pattern.
        frequencyField = Validate(nameof(Frequency), value);
      }
    } // Frequency

    [Browsable(true)]
    [Category("PR_MAIN_LASER_CAT")]
    [CategoryOrder(10)]
    [PropertyOrder(3)]
    [DisplayName("PR_POWER_NAME")]
    [Description("PR_POWER_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double Power
    {
      get
      {
        return powerField;
      }
      set
      {
        powerField = Validate(nameof(Power), value);
      }
    } // Power

    /// <summary>
    /// Shows CurrentParameterSet.Diameter scaled by 1000, so a stored 0.05 reads as 50.
    /// </summary>
    [Browsable(true)]
    [Category("PR_TYPEOFCIRCLE_CAT")]
    [CategoryOrder(30)]
    [PropertyOrder(31)]
    [DisplayName("PR_BEAMDIAMETER_NAME")]
    [Description("PR_BEAMDIAMETER_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double BeamDiameter
    {
      get
      {
        if (CurrentParameterSet == null)
        {
          // A -1.0 here, where Diameter returns NaN, marks a task with no parameter set.
          return -1.0;
        }
        return CurrentParameterSet.Diameter * 1000.0;
      }
      set
      {
        // The setter creates a parameter set when none exists and applies no clamping, unlike
        // Diameter: 0.5 is stored as 0.0005, below Diameter's lower bound.
        if (CurrentParameterSet == null)
        {
          CurrentParameterSet = new ParameterSet ();
        }
        CurrentParameterSet.Diameter = value / 1000.0;
      }
    } // BeamDiameter

    /// <summary>
    /// Hidden from the grid and left out of every copy and comparison method, so each instance
    /// keeps its own value.
    /// </summary>
    [Browsable(false)]
    [Category("PR_MAIN_LASER_CAT")]
    [CategoryOrder(10)]
    [DisplayName("PR_TIMETOSTABILIZE_NAME")]
    [Description("PR_TIMETOSTABILIZE_DESCR")]
    public double TimeToStabilize
    {
      get
      {
        return timeToStabilizeField;
      }
      set
      {
        timeToStabilizeField = value;
      }
    } // TimeToStabilize

    [Browsable(true)]
    [Category("PR_MAIN_LASER_CAT")]
    [CategoryOrder(10)]
    [PropertyOrder(84)]
    [DisplayName("PR_FOCUSHEIGHT_NAME")]
    [Description("PR_FOCUSHEIGHT_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double FocusHeight
    {
      get
      {
        return FocusHeightField;
      }
      set
      {
        FocusHeightField = Validate(nameof(FocusHeight), value);
      }
    } // FocusHeight

    [Browsable(true)]
    [Category("PR_MAIN_LASER_CAT")]
    [CategoryOrder(10)]
    [DisplayName("PR_PULSEWIDTH_NAME")]
    [Description("PR_PULSEWIDTH_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double PulseWidth
    {
      get
      {
        return pulseWidthField;
      }
      set
      {
        pulseWidthField = Validate(nameof(PulseWidth), value);
      }
    } // PulseWidth

    [Browsable(true)]
    [Category("PR_SCANNER_CAT")]
    [CategoryOrder(20)]
    [PropertyOrder(21)]
    [DisplayName("PR_JUMPDELAY_NAME")]
    [Description("PR_JUMPDELAY_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double JumpDelay
    {
      get
      {
        return jumpDelayField;
      }
      set
      {
        jumpDelayField = Validate(nameof(JumpDelay), value);
      }
    } // JumpDelay

    [Browsable(true)]
    [Category("PR_SCANNER_CAT")]
    [CategoryOrder(20)]
    [PropertyOrder(22)]
    [DisplayName("PR_JUMPSPEED_NAME")]
    [Description("PR_JUMPSPEED_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double JumpSpeed
    {
      get
      {
        return jumpSpeedField;
      }
      set
      {
        jumpSpeedField = Validate(nameof(JumpSpeed), value);
      }
    } // JumpSpeed

    /// <summary>
    /// Held as an int, unlike the double delays. InitPritalioValues sets it to 50 and the off delay
    /// to 0.
    /// </summary>
    [Browsable(true)]
    [Category("PR_SCANNER_CAT")]
    [CategoryOrder(20)]
    [PropertyOrder(23)]
    [DisplayName("PR_LASERONDELAY_NAME")]
    [Description("PR_LASERONDELAY_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public int LaserOnDelay
    {
      get
      {
        return laserOnDelayField;
      }
      set
      {
        laserOnDelayField = Validate(nameof(LaserOnDelay), value);
      }
    } // LaserOnDelay

    [Browsable(true)]
    [Category("PR_SCANNER_CAT")]
    [CategoryOrder(20)]
    [PropertyOrder(24)]
    [DisplayName("PR_LASEROFFDELAY_NAME")]
    [Description("PR_LASEROFFDELAY_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public int LaserOffDelay
    {
      get
      {
        return laserOffDelayField;
      }
      set
      {
        laserOffDelayField = Validate(nameof(LaserOffDelay), value);
      }
    } // LaserOffDelay

    [Browsable(true)]
    [Category("PR_SCANNER_CAT")]
    [CategoryOrder(20)]
    [PropertyOrder(25)]
    [DisplayName("PR_MARKDELAY_NAME")]
    [Description("PR_MARKDELAY_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double MarkDelay
    {
      get
      {
        return markDelayField;
      }
      set
      {
        markDelayField = Validate(nameof(MarkDelay), value);
      }
    } // MarkDelay

    [Browsable(true)]
    [Category("PR_SCANNER_CAT")]
    [CategoryOrder(20)]
    [PropertyOrder(26)]
    [DisplayName("PR_MARKSPEED_NAME")]
    [Description("PR_MARKSPEED_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double MarkSpeed
    {
      get
      {
        return markSpeedField;
      }
      set
      {
        markSpeedField = Validate(nameof(MarkSpeed), value);
        // A new mark speed triggers SetWobbleFreq, which passes the stored wobble frequency back
        // through the WobbleFreq setter.
        SetWobbleFreq();
      }
    } // MarkSpeed

    [Browsable(true)]
    [Category("PR_SCANNER_CAT")]
    [CategoryOrder(20)]
    [PropertyOrder(27)]
    [DisplayName("PR_POLYGONDELAY_NAME")]
    [Description("PR_POLYGONDELAY_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double PolygonDelay
    {
      get
      {
        return polygonDelayField;
      }
      set
      {
        polygonDelayField = Validate(nameof(PolygonDelay), value);
      }
    } // PolygonDelay

    [Browsable(true)]
    [Category("PR_TYPEOFCIRCLE_CAT")]
    [CategoryOrder(30)]
    [PropertyOrder(37)]
    [DisplayName("PR_OUTWART_NAME")]
    [Description("PR_OUTWART_DESCR")]
    [TypeConverter(typeof(YesNoConverter))]
    public bool Outwart
    {
      get
      {
        return outwartField;
      }
      set
      {
        outwartField = value;
      }
    } // Outwart

    [Browsable(true)]
    [Category("PR_TYPEOFCIRCLE_CAT")]
    [CategoryOrder(30)]
    [PropertyOrder(33)]
    [DisplayName("PR_INNERDIAM_NAME")]
    [Description("PR_INNERDIAM_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double InnerDiam
    {
      get
      {
        return innerDiamField;
      }
      set
      {
        innerDiamField = Validate(nameof(InnerDiam), value);
      }
    } // InnerDiam

    /// <summary>
    /// Edited with FilteredFileNameEditor in the grid. It is stored without validation and is null
    /// until set.
    /// </summary>
    [Browsable(true)]
    [Category("PR_TYPEOFCIRCLE_CAT")]
    [CategoryOrder(30)]
    [PropertyOrder(35)]
    [DisplayName("PR_FILENAME_NAME")]
    [Description("PR_FILENAME_DESCR")]
    [Editor(typeof(FilteredFileNameEditor), typeof(UITypeEditor))]
    public string FileName
    {
      get
      {
        return fileNameField;
      }
      set
      {
        fileNameField = value;
      }
    } // FileName

    [Browsable(true)]
    [Category("PR_TYPEOFCIRCLE_CAT")]
    [CategoryOrder(30)]
    [PropertyOrder(32)]
    [DisplayName("PR_DIAMFACTOR_NAME")]
    [Description("PR_DIAMFACTOR_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double DiamFactor
    {
      get
      {
        return diamFactorField;
      }
      set
      {
        diamFactorField = Validate(nameof(DiamFactor), value);
      }
    } // DiamFactor

    [Browsable(true)]
    [Category("PR_TYPEOFCIRCLE_CAT")]
    [CategoryOrder(30)]
    [PropertyOrder(36)]
    [DisplayName("PR_NOOFTURNS_NAME")]
    [Description("PR_NOOFTURNS_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double NoOfTurns
    {
      get
      {
        return noOfTurnsField;
      }
      set
      {
        noOfTurnsField = Validate(nameof(NoOfTurns), value);
      }
    } // NoOfTurns

    /// <summary>
    /// Defaults to geometric from the field initializer; InitPritalioValues leaves it unchanged.
    /// </summary>
    [Browsable(true)]
    [Category("PR_TYPEOFCIRCLE_CAT")]
    [CategoryOrder(30)]
    [PropertyOrder(34)]
    [DisplayName("PR_DRILLTYPE_NAME")]
    [Description("PR_DRILLTYPE_DESCR")]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public DrillType DrillType
    {
      get
      {
        return m_drillType;
      }
      set
      {
        m_drillType = value;
      }
    } // DrillType

    [Browsable(true)]
    [Category("PR_STARTENDMOVES_CAT")]
    [CategoryOrder(40)]
    [PropertyOrder(41)]
    [DisplayName("PR_STARTMOVE_NAME")]
    [Description("PR_STARTMOVE_DESCR")]
    [TypeConverter(typeof(YesNoConverter))]
    public bool StartMoves
    {
      get
      {
        return m_StartMovesEnabled;
      }
      set
      {
        m_StartMovesEnabled = value;
      }
    } // StartMoves

    [Browsable(true)]
    [Category("PR_STARTENDMOVES_CAT")]
    [CategoryOrder(40)]
    [PropertyOrder(42)]
    [DisplayName("PR_STARTMOVESLEN_NAME")]
    [Description("PR_STARTMOVESLEN_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double StartMovesLen
    {
      get
      {
        return m_StartMovesLen;
      }
      set
      {
        m_StartMovesLen = Validate(nameof(StartMovesLen), value);
      }
    } // StartMovesLen

    [Browsable(true)]
    [Category("PR_STARTENDMOVES_CAT")]
    [CategoryOrder(40)]
    [PropertyOrder(43)]
    [DisplayName("PR_STARTMOVETYPE_NAME")]
    [Description("PR_STARTMOVETYPE_DESCR")]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public ScannerMoveType StartMoveType
    {
      get
      {
        return m_StartMoveType;
      }
      set
      {
        m_StartMoveType = value;
      }
    } // StartMoveType

    [Browsable(true)]
    [Category("PR_STARTENDMOVES_CAT")]
    [CategoryOrder(40)]
    [PropertyOrder(51)]
    [DisplayName("PR_ENDMOVE_NAME")]
    [Description("PR_ENDMOVE_DESCR")]
    [TypeConverter(typeof(YesNoConverter))]
    public bool EndMoves
    {
      get
      {
        return m_EndMovesEnabled;
      }
      set
      {
        m_EndMovesEnabled = value;
      }
    } // EndMoves

    [Browsable(true)]
    [Category("PR_STARTENDMOVES_CAT")]
    [CategoryOrder(40)]
    [PropertyOrder(52)]
    [DisplayName("PR_ENDMOVESLEN_NAME")]
    [Description("PR_ENDMOVESLEN_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double EndMovesLen
    {
      get
      {
        return m_EndMovesLen;
      }
      set
      {
        m_EndMovesLen = Validate(nameof(EndMovesLen), value);
      }
    } // EndMovesLen

    [Browsable(true)]
    [Category("PR_STARTENDMOVES_CAT")]
    [CategoryOrder(40)]
    [PropertyOrder(53)]
    [DisplayName("PR_ENDMOVETYPE_NAME")]
    [Description("PR_ENDMOVETYPE_DESCR")]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public ScannerMoveType EndMoveType
    {
      get
      {
        return m_EndMoveType;
      }
      set
      {
        m_EndMoveType = value;
      }
    } // EndMoveType

    [Browsable(true)]
    [Category("PR_POLYGONMOVES_CAT")]
    [CategoryOrder(60)]
    [PropertyOrder(61)]
    [DisplayName("PR_POLYGONMOVES_NAME")]
    [Description("PR_POLYGONMOVES_DESCR")]
    [TypeConverter(typeof(YesNoConverter))]
    public bool PolygonMoves
    {
      get
      {
        return m_PolygonMovesEnabled;
      }
      set
      {
        m_PolygonMovesEnabled = value;
      }
    } // PolygonMoves

    [Browsable(true)]
    [Category("PR_POLYGONMOVES_CAT")]
    [CategoryOrder(60)]
    [PropertyOrder(62)]
    [DisplayName("PR_POLYGONSTARTMOVESLEN_NAME")]
    [Description("PR_POLYGONSTARTMOVESLEN_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double PolygonStartMovesLen
    {
      get
      {
        return m_PolygonStartMovesLen;
      }
      set
      {
        m_PolygonStartMovesLen = Validate(nameof(PolygonStartMovesLen), value);
      }
    } // PolygonStartMovesLen

    [Browsable(true)]
    [Category("PR_POLYGONMOVES_CAT")]
    [CategoryOrder(60)]
    [PropertyOrder(63)]
    [DisplayName("PR_POLYGONENDMOVESLEN_NAME")]
    [Description("PR_POLYGONENDMOVESLEN_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double PolygonEndMovesLen
    {
      get
      {
        return m_PolygonEndMovesLen;
      }
      set
      {
        m_PolygonEndMovesLen = Validate(nameof(PolygonEndMovesLen), value);
      }
    } // PolygonEndMovesLen

    [Browsable(true)]
    [Category("PR_POLYGONMOVES_CAT")]
    [CategoryOrder(60)]
    [PropertyOrder(64)]
    [DisplayName("PR_POLYGONSTARTMOVETYPE_NAME")]
    [Description("PR_POLYGONSTARTMOVETYPE_DESCR")]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public ScannerMoveType PolygonStartMoveType
    {
      get
      {
        return m_PolygonStartMoveType;
      }
      set
      {
        m_PolygonStartMoveType = value;
      }
    } // PolygonStartMoveType

    [Browsable(true)]
    [Category("PR_POLYGONMOVES_CAT")]
    [CategoryOrder(60)]
    [PropertyOrder(65)]
    [DisplayName("PR_POLYGONENDMOVETYPE_NAME")]
    [Description("PR_POLYGONENDMOVETYPE_DESCR")]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public ScannerMoveType PolygonEndMoveType
    {
      get
      {
        return m_PolygonEndMoveType;
      }
      set
      {
        m_PolygonEndMoveType = value;
      }
    } // PolygonEndMoveType

    [Browsable(true)]
    [Category("PR_POLYGONMOVES_CAT")]
    [CategoryOrder(60)]
    [PropertyOrder(66)]
    [DisplayName("PR_POLYGONMINANGLEENABLE_NAME")]
    [Description("PR_POLYGONMINANGLEENABLE_DESCR")]
    [TypeConverter(typeof(YesNoConverter))]
    public bool PolygonMinAngleEnable
    {
      get
      {
        return m_PolygonMinAngleEnable;
      }
      set
      {
        m_PolygonMinAngleEnable = value;
      }
    } // PolygonMinAngleEnable

    /// <summary>
    /// Backed by m_PolygonMinAngle_deg and stored without Validate, unlike the polygon move
    /// lengths.
    /// </summary>
    [Browsable(true)]
    [Category("PR_POLYGONMOVES_CAT")]
    [CategoryOrder(60)]
    [PropertyOrder(67)]
    [DisplayName("PR_POLYGONMINANGLE_NAME")]
    [Description("PR_POLYGONMINANGLE_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double PolygonMinAngle
    {
      get
      {
        return m_PolygonMinAngle_deg;
      }
      set
      {
        m_PolygonMinAngle_deg = value;
      }
    } // PolygonMinAngle

    [Browsable(true)]
    [Category("PR_WOBBLE_CAT")]
    [CategoryOrder(70)]
    [PropertyOrder(71)]
    [DisplayName("PR_WOBBLE_NAME")]
    [Description("PR_WOBBLE_DESCR")]
    [TypeConverter(typeof(YesNoConverter))]
    public bool Wobble
    {
      get
      {
        return wobbleField;
      }
      set
      {
        wobbleField = value;
      }
    } // Wobble

    [Browsable(true)]
    [Category("PR_WOBBLE_CAT")]
    [CategoryOrder(70)]
    [PropertyOrder(72)]
    [DisplayName("PR_WOBBLEAMP_NAME")]
    [Description("PR_WOBBLEAMP_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double WobbleAmp
    {
      get
      {
        return wobbleAmpField;
      }
      set
      {
        wobbleAmpField = Validate(nameof(WobbleAmp), value);
        // Assigning AmplitudeDistance its current value runs that setter, which calls
        // SetWobbleFreq. A new amplitude therefore goes through the same chain as a new amplitude
        // distance or mark speed.
        AmplitudeDistance = AmplitudeDistance;
      }
    } // WobbleAmp

    [Browsable(true)]
    [Category("PR_WOBBLE_CAT")]
    [CategoryOrder(70)]
    [PropertyOrder(73)]
    [DisplayName("PR_AMPLITUDEDISTANCE_NAME")]
    [Description("PR_AMPLITUDEDISTANCE_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double AmplitudeDistance
    {
      get
      {
        return amplitudeDistanceField;
      }
      set
      {
        amplitudeDistanceField = Validate(nameof(AmplitudeDistance), value);
        SetWobbleFreq();
      }
    } // AmplitudeDistance

    /// <summary>
    /// Read-only in the grid. Its value comes from code or the copy methods, and this setter is the
    /// one SetWobbleFreq calls.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(true)]
    [Category("PR_WOBBLE_CAT")]
    [CategoryOrder(70)]
    [PropertyOrder(74)]
    [DisplayName("PR_WOBBLEFREQ_NAME")]
    [Description("PR_WOBBLEFREQ_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double WobbleFreq
    {
      get
      {
        return wobbleFreqField;
      }
      set
      {
        wobbleFreqField = Validate(nameof(WobbleFreq), value);
      }
    } // WobbleFreq

    [Browsable(true)]
    [Category("PR_PROCESSPARAMETERS_CAT")]
    [CategoryOrder(50)]
    [PropertyOrder(81)]
    [DisplayName("PR_AIRPRESSURE_NAME")]
    [Description("PR_AIRPRESSURE_DESCR")]
    [TypeConverter(typeof(YesNoConverter))]
    public bool AirPressure
    {
      get
      {
        return myIsAirPressureField;
      }
      set
      {
        myIsAirPressureField = value;
      }
    } // AirPressure

    [Browsable(true)]
    [Category("PR_PROCESSPARAMETERS_CAT")]
    [CategoryOrder(50)]
    [PropertyOrder(83)]
    [DisplayName("PR_DELAY_NAME")]
    [Description("PR_DELAY_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double Delay
    {
      get
      {
        return delayField;
      }
      set
      {
        delayField = Validate(nameof(Delay), value);
      }
    } // Delay

    [Browsable(true)]
    [Category("PR_PROCESSPARAMETERS_CAT")]
    [CategoryOrder(50)]
    [PropertyOrder(82)]
    [DisplayName("PR_REPEAT_NAME")]
    [Description("PR_REPEAT_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double Repeat
    {
      get
      {
        return repeatField;
      }
      set
      {
        repeatField = Validate(nameof(Repeat), value);
      }
    } // Repeat

    /// <summary>
    /// The hatch values are stored without Validate. CopyLaserTask copies them from a current task
    /// but leaves them unchanged when the source is a deprecated task.
    /// </summary>
    [Browsable(true)]
    [Category("PR_HATCHING_CAT")]
    [CategoryOrder(80)]
    [PropertyOrder(91)]
    [DisplayName("PR_HATCHSTRETCHFACTOR_NAME")]
    [Description("PR_HATCHSTRETCHFACTOR_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double HatchStretchFactor
    {
      get
      {
        return myHatchStretchFactor;
      }
      set
      {
        myHatchStretchFactor = value;
      }
    } // HatchStretchFactor

    [Browsable(true)]
    [Category("PR_HATCHING_CAT")]
    [CategoryOrder(80)]
    [PropertyOrder(92)]
    [DisplayName("PR_HATCHPULSEOVERLAP_NAME")]
    [Description("PR_HATCHPULSEOVERLAP_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double HatchPulseOverlap
    {
      get
      {
        return myHatchPulseOverlap;
      }
      set
      {
        myHatchPulseOverlap = value;
      }
    } // HatchPulseOverlap

    [Browsable(true)]
    [Category("PR_HATCHING_CAT")]
    [CategoryOrder(80)]
    [PropertyOrder(93)]
    [DisplayName("PR_HATCHOVERLAP_NAME")]
    [Description("PR_HATCHOVERLAP_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double HatchOverlap
    {
      get
      {
        return myHatchOverlap;
      }
      set
      {
        myHatchOverlap = value;
      }
    } // HatchOverlap

    [Browsable(true)]
    [Category("PR_HATCHING_CAT")]
    [CategoryOrder(80)]
    [PropertyOrder(94)]
    [DisplayName("PR_HATCHBEAMCOMPENSATION_NAME")]
    [Description("PR_HATCHBEAMCOMPENSATION_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double HatchBeamCompensation
    {
      get
      {
        return myHatchBeamCompensation;
      }
      set
      {
        myHatchBeamCompensation = value;
      }
    } // HatchBeamCompensation

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_MAIN_CAT")]
    [DisplayName("PR_FEEDSPEED_NAME")]
    [Description("PR_FEEDSPEED_DESCR")]
    [MeasureTypeAttribute(MeasureType.Speed)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double FeedSpeed
    {
      get
      {
        return myFeedSpeed;
      }
      // When copying from a deprecated task, this receives FeedSpeed_mm_s as a plain number,
      // without conversion.
      set
      {
        myFeedSpeed = value;
      }
    } // FeedSpeed

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_MAIN_CAT")]
    [DisplayName("PR_HEADDOWNTIME_NAME")]
    [Description("PR_HEADDOWNTIME_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double HeadDownTime
    {
      get
      {
        return myHeadDownTime;
      }
      set
      {
        myHeadDownTime = value;
      }
    } // HeadDownTime

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_MAXLIFECYCLE_CAT")]
    [DisplayName("PR_MAXLIFECYCLE_NAME")]
    [Description("PR_MAXLIFECYCLE_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double MaxLifeCycle
    {
      get
      {
        return myMaxLifeCycle;
      }
      set
      {
        myMaxLifeCycle = value;
      }
    } // MaxLifeCycle

    /// <summary>
    /// A second view of myMaxLifeCycle with a length measure attribute and its own display name;
    /// both properties read and write the same field.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_MAXLIFECYCLE_CAT")]
    [DisplayName("PR_MAXLIFECYCLENONDRILL_NAME")]
    [Description("PR_MAXLIFECYCLE_DESCR")]
    [MeasureTypeAttribute(MeasureType.Length)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double MaxLifeCycleNonDrill
    {
      get
      {
        return myMaxLifeCycle;
      }
      set
      {
        myMaxLifeCycle = value;
      }
    } // MaxLifeCycleNonDrill

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_MAIN_CAT")]
    [DisplayName("PR_ROTSPEED_NAME")]
    [Description("PR_ROTSPEED_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public int RotationSpeed
    {
      get
      {
        return myRotationSpeed;
      }
      // Set from the deprecated task's RotationSpeed_rpm when copying from one;
      // RotationSpeedPrecise is not.
      set
      {
        myRotationSpeed = value;
      }
    } // RotationSpeed

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_MAIN_CAT")]
    [DisplayName("PR_ROTSPEED_PREC_NAME")]
    [Description("PR_ROTSPEED_PREC_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public int RotationSpeedPrecise
    {
      get
      {
        return myRotationSpeedPrecise;
      }
      set
      {
        myRotationSpeedPrecise = value;
      }
    } // RotationSpeedPrecise

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_WORKINGMODE_CAT")]
    [DisplayName("PR_WORKINGMODE_NAME")]
    [Description("PR_WORKINGMODE_DESCR")]
    public WorkingMode WorkingMode
    {
      get
      {
        return myWorkingMode;
      }
      set
      {
        myWorkingMode = value;
      }
    } // WorkingMode

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_ZTRAVEL_CAT")]
    [DisplayName("PR_ZSPEED_NAME")]
    [Description("PR_ZSPEED_DESCR")]
    [MeasureTypeAttribute(MeasureType.Speed)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double ZSpeed
    {
      get
      {
        return myZSpeed;
      }
      set
      {
        myZSpeed = value;
      }
    } // ZSpeed

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_ZTRAVEL_CAT")]
    [DisplayName("PR_ZSPEED_PREC_NAME")]
    [Description("PR_ZSPEED_PREC_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double ZSpeedPrecise
    {
      get
      {
        return myZSpeedPrecise;
      }
      set
      {
        myZSpeedPrecise = value;
      }
    } // ZSpeedPrecise

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_ZPENETRATIONOFFSET_CAT")]
    [DisplayName("PR_ZPENETRATIONOFFSET_NAME")]
    [Description("PR_ZPENETRATIONOFFSET_DESCR")]
    [MeasureTypeAttribute(MeasureType.Length)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double ZPenetrationOffset
    {
      get
      {
        return myZPenetrationOffset;
      }
      set
      {
        myZPenetrationOffset = value;
      }
    } // ZPenetrationOffset

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_MAXPENETRATIONDEPTH2_5D_CAT")]
    [DisplayName("PR_MAXPENETRATIONDEPTH2_5D_NAME")]
    [Description("PR_MAXPENETRATIONDEPTH2_5D_DESCR")]
    [MeasureTypeAttribute(MeasureType.Length)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double MaxPenetrationDepth
    {
      get
      {
        return myMaxPenetrationDepth;
      }
      set
      {
        myMaxPenetrationDepth = value;
      }
    } // MaxPenetrationDepth

    /// <summary>
    /// Hidden from the grid. It is part of the task's identity in IsEqual and in the XML key, and
    /// PasteParameters restores it separately because CopyPritalioTask overwrites it.
    /// </summary>
    [ReadOnly(false)]
    [Browsable(false)]
    public SpindleType SpindleType
    {
      get
      {
        return mySpindleType;
      }
      set
      {
        mySpindleType = value;
      }
    } // SpindleType

    /// <summary>
    /// The same value as BeamDiameter without the 1000 scale. It is marked XmlIgnore; the value
    /// itself lives in CurrentParameterSet.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(false)]
    [XmlIgnore]
    [Category("PR_MAIN_CAT")]
    [DisplayName("PR_DIAMETER_NAME")]
    [Description("PR_DIAMETER_DESCR")]
    [MeasureTypeAttribute(MeasureType.Length)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double Diameter
    {
      get
      {
        if (CurrentParameterSet == null)
        {
          // NaN here, where BeamDiameter returns -1.0, marks a task with no parameter set.
          return double.NaN;
        }
        return CurrentParameterSet.Diameter;
      }
      set
      {
        if (CurrentParameterSet == null)
        {
          // Without a parameter set the assignment is dropped, whereas BeamDiameter would create a
          // set.
          return;
        }
        // Clamped to the range 0.001 to 100: 0.0002 becomes 0.001 and 250 becomes 100. NaN fails
        // both comparisons and is stored unchanged.
        if (value < 0.001)
        {
          value = 0.001;
        }
        if (value > 100.0)
        {
          value = 100.0;
        }
        CurrentParameterSet.Diameter = value;
      }
    } // Diameter

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_DISPENSER_CAT")]
    [DisplayName("PR_MINTEMPERATURE_NAME")]
    [Description("PR_MINTEMPERATURE_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double MinTemperature
    {
      get
      {
        return myMinTemperature;
      }
      set
      {
        myMinTemperature = value;
      }
    } // MinTemperature

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_DISPENSER_CAT")]
    [DisplayName("PR_MAXTEMPERATURE_NAME")]
    [Description("PR_MAXTEMPERATURE_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double MaxTemperature
    {
      get
      {
        return myMaxTemperature;
      }
      set
      {
        myMaxTemperature = value;
      }
    } // MaxTemperature

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_DISPENSER_CAT")]
    [DisplayName("PR_PRESSURE_NAME")]
    [Description("PR_PRESSURE_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double Pressure
    {
      get
      {
        return myPressure;
      }
      set
      {
        myPressure = value;
      }
    } // Pressure

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_DISPENSER_CAT")]
    [DisplayName("PR_DISPENSETIME_NAME")]
    [Description("PR_DISPENSETIME_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double DispenseTime
    {
      get
      {
        return myDispenseTime;
      }
      set
      {
        myDispenseTime = value;
      }
    } // DispenseTime

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_DISPENSER_CAT")]
    [DisplayName("PR_DISPENSEDISTANCE_NAME")]
    [Description("PR_DISPENSEDISTANCE_DESCR")]
    [MeasureTypeAttribute(MeasureType.Length)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double DispenceDistance
    {
      get
      {
        // The copy and compare methods read the other task's value through this property, which
        // returns the same field.
        return myDispenseNeedleDistanceToMaterial;
      }
      set
      {
        myDispenseNeedleDistanceToMaterial = value;
      }
    } // DispenceDistance

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_LASER_CAT")]
    [DisplayName("PR_LASER_POWER_W_NAME")]
    [Description("PR_LASER_POWER_W_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double LaserPower
    {
      get
      {
        return myLaserPower;
      }
      set
      {
        // InitPritalioValues sets this to 0.1, and IsEqualPritalioParameters compares it with
        // exact == rather than Utilities.IsEquals.
        myLaserPower = value;
      }
    } // LaserPower

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_LASER_CAT")]
    [DisplayName("PR_LASER_ENERGYOFFSET_NAME")]
    [Description("PR_LASER_ENERGYOFFSET_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double LaserEnergyOffset
    {
      get
      {
        return m_LaserEnergyOffset;
      }
      set
      {
        m_LaserEnergyOffset = value;
      }
    } // LaserEnergyOffset

    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_GAIN_CAT")]
    [DisplayName("PR_LASER_GAIN_NAME")]
    [Description("PR_LASER_GAIN_DESCR")]
    [MeasureTypeAttribute(MeasureType.Percent)]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public double LaserGain
    {
      get
      {
        return m_LaserGain;
      }
      set
      {
        // Marked as a percent measure; InitPritalioValues sets it to 100.
        m_LaserGain = value;
      }
    } // LaserGain

    /// <summary>
    /// RefreshProperties.All makes a property grid re-read every property after this one changes,
    /// so the flags switched by UpdateReadOnly show up at once.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(false)]
    [RefreshProperties(RefreshProperties.All)]
    [Category("PR_LASER_CAT")]
    [DisplayName("PR_REPETITION_NAME")]
    [Description("PR_REPETITION_DESCR")]
    [TypeConverter(typeof(ToolPropertyConverter))]
    public int Repetition
    {
      get
      {
        return myRepetition;
      }
      set
      {
        myRepetition = value;
        // Only this setter refreshes the read-only flags. InitPritalioValues and CopyPritalioTask
        // write myRepetition directly and leave the flags as they were.
        UpdateReadOnly();
      }
    } // Repetition

    /// <summary>
    /// Editable in the grid only when Repetition is 2, 3 or 4. The ReadOnly attribute must stay on
    /// this property, because setReadOnly changes that attribute in place.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_LASER_CAT")]
    [DisplayName("PR_REP_SPEED1_NAME")]
    [Description("PR_REPSPEED_DESCR")]
    [MeasureTypeAttribute(MeasureType.Speed)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double RepetitionSpeed1
    {
      get
      {
        return m_RepetitionSpeed1;
      }
      set
      {
        m_RepetitionSpeed1 = value;
      }
    } // RepetitionSpeed1

    /// <summary>
    /// Editable only when Repetition is 3 or 4; it needs its ReadOnly attribute for setReadOnly.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_LASER_CAT")]
    [DisplayName("PR_REP_SPEED2_NAME")]
    [Description("PR_REPSPEED_DESCR")]
    [MeasureTypeAttribute(MeasureType.Speed)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double RepetitionSpeed2
    {
      get
      {
        return m_RepetitionSpeed2;
      }
      set
      {
        m_RepetitionSpeed2 = value;
      }
    } // RepetitionSpeed2

    /// <summary>
    /// Editable only when Repetition is exactly 4; it needs its ReadOnly attribute for setReadOnly.
    /// </summary>
    [Browsable(true)]
    [ReadOnly(false)]
    [Category("PR_LASER_CAT")]
    [DisplayName("PR_REP_SPEED3_NAME")]
    [Description("PR_REPSPEED_DESCR")]
    [MeasureTypeAttribute(MeasureType.Speed)]
    [TypeConverter(typeof(DoubleTypeConverter))]
    public double RepetitionSpeed3
    {
      get
      {
        return m_RepetitionSpeed3;
      }
      set
      {
        m_RepetitionSpeed3 = value;
      }
    } // RepetitionSpeed3

    /// <summary>
    /// Hidden from the grid and outside every init, copy and comparison method.
    /// </summary>
    [ReadOnly(false)]
    [Browsable(false)]
    public double RepetitionSpeedOld
    {
      get
      {
        return m_RepetitionSpeedOld;
      }
      set
      {
        m_RepetitionSpeedOld = value;
      }
    } // RepetitionSpeedOld

    public string Name
    {
      get 
      {
        // An explicitly set name wins. Otherwise the material's name is used, and after that the
        // tool class's name.
        if (!string.IsNullOrEmpty(myName))
        {
          return myName;
        }
        else if (!string.IsNullOrEmpty(Material.Name))
        {
          return Material.Name;
        }
        else
        {
          return ToolClass.Name;
        }
      }
      set
      {
        // Setting null or an empty string brings the material and class fallback back.
        myName = value;
      }
    } // Name

    /// <summary>
    /// Copied by CopyParameters but compared by neither IsEqual nor IsEqualParameters.
    /// </summary>
    [Description("PR_ENABLED_DESCR")]
    [Browsable(true)]
    [DisplayName("PR_ENABLED_NAME")]
    [TypeConverter(typeof(YesNoConverter))]
    [Category("PR_MAIN_CAT")]
    public bool Enabled
    {
      get
      {
        return myIsEnabled;
      }
      set
      {
        myIsEnabled = value;
      }
    } // Enabled

    public Material Material
    {
      get
      {
        return myMaterial;
      }
      // Assignment replaces the instance. Copy(ToolTask) instead writes into the existing one,
      // while Copy from a deprecated task assigns the model's object.
      set
      {
        myMaterial = value;
      }
    } // Material

    public ToolClass ToolClass
    {
      get
      {
        return myToolClass;
      }
      set
      {
        myToolClass = value;
      }
    } // ToolClass

    public ParameterSet CurrentParameterSet
    {
      get
      {
        return myParameterSet;
      }
      // May be set to null. BeamDiameter and Diameter check for that, while GetXMLKey and
      // CopyParameters use the set directly.
      set
      {
        myParameterSet = value;
      }
    } // ParameterSet

    private bool myIsEnabled;
    private Material myMaterial;
    private ToolClass myToolClass;
    private ParameterSet myParameterSet;
    /// <summary>
    /// myName starts null, so Name falls back to the material or class name until something sets
    /// it.
    /// </summary>
    private string myName;

    [ReadOnly(false)]
    [Browsable(false)]
    public bool Available
    {
      // Reads ToolClass and Material directly; the static IsAvailable adds the null and validity
      // checks in front of this.
      get { return (ToolClass.Available && Material.Available); }
    } // Available

    #endregion Properties

    #region Methods

    private double Validate(string strItem, double newValue)
    {
      return newValue;
    } // Validate

    private int Validate(string strItem, int newValue)
    {
      return newValue;
    } // Validate

    /// <summary>
    /// Passes the current wobble frequency back through the WobbleFreq setter, so its Validate call
    /// runs whenever mark speed, wobble amplitude or amplitude distance changes.
    /// </summary>
    private void SetWobbleFreq()
    {
      WobbleFreq = wobbleFreqField;
    } // SetWobbleFreq

    /// <summary>
    /// Mostly writes fields directly, bypassing Validate and the SetWobbleFreq chain. The move and
    /// polygon values go through their properties, whose setters only store or Validate.
    /// timeToStabilizeField and the parameter set are not copied.
    /// </summary>
    private void CopyLaserTask(ToolTask theTask)
    {
      myIsAirPressureField = theTask.myIsAirPressureField;
      powerField = theTask.powerField;
      frequencyField = theTask.frequencyField;
      FocusHeightField = theTask.FocusHeightField;
      currentField = theTask.currentField;
      pulseWidthField = theTask.pulseWidthField;
      markSpeedField = theTask.markSpeedField;
      jumpSpeedField = theTask.jumpSpeedField;
      jumpDelayField = theTask.jumpDelayField;
      markDelayField = theTask.markDelayField;
      polygonDelayField = theTask.polygonDelayField;
      laserOffDelayField = theTask.laserOffDelayField;
      laserOnDelayField = theTask.laserOnDelayField;
      outwartField = theTask.outwartField;
      innerDiamField = theTask.innerDiamField;
      fileNameField = theTask.fileNameField;
      diamFactorField = theTask.diamFactorField;
      noOfTurnsField = theTask.noOfTurnsField;
      StartMoves = theTask.StartMoves;
      m_StartMovesLen = theTask.m_StartMovesLen;
      EndMoves = theTask.EndMoves;
      m_EndMovesLen = theTask.m_EndMovesLen;
      StartMoveType = theTask.StartMoveType;
      EndMoveType = theTask.EndMoveType;
      PolygonMoves = theTask.PolygonMoves;
      PolygonStartMovesLen = theTask.PolygonStartMovesLen;
      PolygonEndMovesLen = theTask.PolygonEndMovesLen;
      PolygonStartMoveType = theTask.PolygonStartMoveType;
      PolygonEndMoveType = theTask.PolygonEndMoveType;
      PolygonMinAngleEnable = theTask.PolygonMinAngleEnable;
      PolygonMinAngle = theTask.PolygonMinAngle;
      wobbleField = theTask.wobbleField;
      wobbleAmpField = theTask.wobbleAmpField;
      wobbleFreqField = theTask.wobbleFreqField;
      delayField = theTask.delayField;
      repeatField = theTask.repeatField;
      m_drillType = theTask.DrillType;
      amplitudeDistanceField = theTask.amplitudeDistanceField;
      myHatchBeamCompensation = theTask.myHatchBeamCompensation;
      myHatchOverlap = theTask.myHatchOverlap;
      myHatchPulseOverlap = theTask.myHatchPulseOverlap;
      myHatchStretchFactor = theTask.myHatchStretchFactor;
    } // CopyLaserTask

    /// <summary>
    /// Fills the same field group from a deprecated task through its properties.
    /// PolygonMinAngleEnable and the four hatch values are not read and keep their current values.
    /// </summary>
    private void CopyLaserTask(Deprecated.ToolTask theTask)
    {
      myIsAirPressureField = theTask.AirPressure;
      powerField = theTask.Power;
      frequencyField = theTask.Frequency;
      // Written only when positive, and through the setter, which divides by 1000 into the current
      // parameter set (50 becomes 0.05). Copy from a deprecated task may later replace that set.
      if (theTask.BeamDiameter > 0)
      {
        BeamDiameter = theTask.BeamDiameter;
      }
      FocusHeightField = theTask.FocusHeight;
      // The deprecated task's Current feeds currentField, which is shown as CurrentAmperage.
      currentField = theTask.Current;
      pulseWidthField = theTask.PulseWidth;
      markSpeedField = theTask.MarkSpeed;
      jumpSpeedField = theTask.JumpSpeed;
      jumpDelayField = theTask.JumpDelay;
      markDelayField = theTask.MarkDelay;
      polygonDelayField = theTask.PolygonDelay;
      laserOffDelayField = theTask.LaserOffDelay;
      laserOnDelayField = theTask.LaserOnDelay;
      outwartField = theTask.Outwart;
      innerDiamField = theTask.InnerDiam;
      fileNameField = theTask.FileName;
      diamFactorField = theTask.DiamFactor;
      noOfTurnsField = theTask.NoOfTurns;
      StartMoves = theTask.StartMoves;
      m_StartMovesLen = theTask.StartMovesLen;
      EndMoves = theTask.EndMoves;
      m_EndMovesLen = theTask.EndMovesLen;
      StartMoveType = theTask.StartMoveType;
      EndMoveType = theTask.EndMoveType;
      PolygonMoves = theTask.PolygonMoves;
      m_PolygonStartMovesLen = theTask.PolygonStartMovesLen;
      m_PolygonEndMovesLen = theTask.PolygonEndMovesLen;
      PolygonStartMoveType = theTask.PolygonStartMoveType;
      PolygonEndMoveType = theTask.PolygonEndMoveType;
      m_PolygonMinAngle_deg = theTask.PolygonMinAngle;
      wobbleField = theTask.Wobble;
      wobbleAmpField = theTask.WobbleAmp;
      wobbleFreqField = theTask.WobbleFreq;
      delayField = theTask.Delay;
      repeatField = theTask.Repeat;
      DrillType = theTask.DrillType;
      amplitudeDistanceField = theTask.AmplitudeDistance;
    } // CopyLaserTask

    private bool IsEqualLaserParameters(ToolTask theTask)
    {
      // Every term must match. Doubles go through Utilities.IsEquals; bools, enums and the file
      // name use ==. timeToStabilizeField, PolygonMinAngleEnable and BeamDiameter are not
      // compared, so tasks that differ only there count as equal here.
      return myIsAirPressureField == theTask.myIsAirPressureField &&
        Utilities.IsEquals(powerField, theTask.powerField) &&
        Utilities.IsEquals(frequencyField, theTask.frequencyField) &&
        Utilities.IsEquals(FocusHeightField, theTask.FocusHeightField) &&
        Utilities.IsEquals(currentField, theTask.currentField) &&
        Utilities.IsEquals(pulseWidthField, theTask.pulseWidthField) &&
        Utilities.IsEquals(markSpeedField, theTask.markSpeedField) &&
        Utilities.IsEquals(jumpSpeedField, theTask.jumpSpeedField) &&
        Utilities.IsEquals(jumpDelayField, theTask.jumpDelayField) &&
        Utilities.IsEquals(markDelayField, theTask.markDelayField) &&
        Utilities.IsEquals(polygonDelayField, theTask.polygonDelayField) &&
        Utilities.IsEquals(laserOffDelayField, theTask.laserOffDelayField) &&
        Utilities.IsEquals(laserOnDelayField, theTask.laserOnDelayField) &&
        outwartField == theTask.outwartField &&
        Utilities.IsEquals(innerDiamField, theTask.innerDiamField) &&
        fileNameField == theTask.fileNameField &&
        Utilities.IsEquals(diamFactorField, theTask.diamFactorField) &&
        Utilities.IsEquals(noOfTurnsField, theTask.noOfTurnsField) &&
        StartMoves == theTask.StartMoves &&
        Utilities.IsEquals(m_StartMovesLen, theTask.m_StartMovesLen) &&
        EndMoves == theTask.EndMoves &&
        Utilities.IsEquals(m_EndMovesLen, theTask.m_EndMovesLen) &&
        StartMoveType == theTask.StartMoveType &&
        EndMoveType == theTask.EndMoveType &&
        PolygonMoves == theTask.PolygonMoves &&
        Utilities.IsEquals(m_PolygonStartMovesLen, theTask.m_PolygonStartMovesLen) &&
        Utilities.IsEquals(m_PolygonEndMovesLen, theTask.m_PolygonEndMovesLen) &&
        PolygonStartMoveType == theTask.PolygonStartMoveType &&
        PolygonEndMoveType == theTask.PolygonEndMoveType &&
        Utilities.IsEquals(m_PolygonMinAngle_deg, theTask.m_PolygonMinAngle_deg) &&
        wobbleField == theTask.wobbleField &&
        Utilities.IsEquals(wobbleAmpField, theTask.wobbleAmpField) &&
        Utilities.IsEquals(wobbleFreqField, theTask.wobbleFreqField) &&
        Utilities.IsEquals(delayField, theTask.delayField) &&
        Utilities.IsEquals(repeatField, theTask.repeatField) &&
        m_drillType == theTask.DrillType &&
        Utilities.IsEquals(amplitudeDistanceField, theTask.amplitudeDistanceField) &&
        Utilities.IsEquals(HatchBeamCompensation, theTask.HatchBeamCompensation) &&
        Utilities.IsEquals(HatchOverlap, theTask.HatchOverlap) &&
        Utilities.IsEquals(HatchPulseOverlap, theTask.HatchPulseOverlap) &&
        Utilities.IsEquals(HatchStretchFactor, theTask.HatchStretchFactor);
    } // IsEqualLaserParameters

    private bool IsEqualHatchingParameters(ToolTask theTask)
    {
      // Unlike the laser comparison, this includes BeamDiameter. Two tasks without a parameter set
      // both report -1.0 and match on that term.
      return Utilities.IsEquals(BeamDiameter, theTask.BeamDiameter) &&
        Utilities.IsEquals(HatchBeamCompensation, theTask.HatchBeamCompensation) &&
        Utilities.IsEquals(HatchOverlap, theTask.HatchOverlap) &&
        Utilities.IsEquals(HatchPulseOverlap, theTask.HatchPulseOverlap) &&
        Utilities.IsEquals(HatchStretchFactor, theTask.HatchStretchFactor);
    } // IsEqualHatchingParameters

    /// <summary>
    /// Resets only the three move flags; the other laser values keep what they hold.
    /// </summary>
    public void InitLaserValues()
    {
      StartMoves = true;
      EndMoves = true;
      PolygonMoves = true;
    } // InitLaserValues

    /// <summary>
    /// Resets the process group to fixed starting values. RepetitionSpeedOld, drill type and the
    /// other laser fields are left alone.
    /// </summary>
    public void InitPritalioValues()
    {
      myFeedSpeed = 0.0;
      myHeadDownTime = 0.0;
      myMaxLifeCycle = 0.0;
      myRotationSpeed = 0;
      myRotationSpeedPrecise = 0;
      myWorkingMode = default(WorkingMode);
      myZSpeed = 0.0;
      myZSpeedPrecise = 0.0;
      myZPenetrationOffset = 0.0;
      myMaxPenetrationDepth = 0.0;
      mySpindleType = default(SpindleType);
      myMinTemperature = 0.0;
      myMaxTemperature = 0.0;
      myDispenseTime = 0.0;
      myPressure = 0.0;
      myDispenseNeedleDistanceToMaterial = 0.0;
      myLaserPower = 0.1;
      // The two laser delays also belong to the laser group, so calling this after CopyLaserTask
      // overwrites the delays it copied.
      laserOnDelayField = 50;
      laserOffDelayField = 0;
      // With repetition 1, UpdateReadOnly would mark all three speeds read-only, but it is not
      // called here.
      myRepetition = 1;
      m_RepetitionSpeed1 = 10.0;
      m_RepetitionSpeed2 = 10.0;
      m_RepetitionSpeed3 = 10.0;
      m_LaserGain = 100.0;
      m_LaserEnergyOffset = 0.0;
    } // InitPritalioValues

    protected void CopyPritalioTask(ToolTask theTask)
    {
      if (theTask == null)
      {
        // A null source throws ArgumentException naming theTask before any field changes.
        throw new ArgumentException("The tool task to copy from is not set.", "theTask");
      }
      myFeedSpeed = theTask.myFeedSpeed;
      myHeadDownTime = theTask.myHeadDownTime;
      myMaxLifeCycle = theTask.myMaxLifeCycle;
      myRotationSpeed = theTask.myRotationSpeed;
      myRotationSpeedPrecise = theTask.myRotationSpeedPrecise;
      myWorkingMode = theTask.myWorkingMode;
      myZSpeed = theTask.myZSpeed;
      myZSpeedPrecise = theTask.myZSpeedPrecise;
      myZPenetrationOffset = theTask.myZPenetrationOffset;
      myMaxPenetrationDepth = theTask.myMaxPenetrationDepth;
      mySpindleType = theTask.mySpindleType;
      myMinTemperature = theTask.myMinTemperature;
      myMaxTemperature = theTask.myMaxTemperature;
      myDispenseTime = theTask.myDispenseTime;
      myPressure = theTask.myPressure;
      // Read through the DispenceDistance property, which returns the same field as the others
      // read directly.
      myDispenseNeedleDistanceToMaterial = theTask.DispenceDistance;
      myLaserPower = theTask.myLaserPower;
      laserOnDelayField = theTask.laserOnDelayField;
      laserOffDelayField = theTask.laserOffDelayField;
      myRepetition = theTask.myRepetition;
      m_RepetitionSpeed1 = theTask.m_RepetitionSpeed1;
      m_RepetitionSpeed2 = theTask.m_RepetitionSpeed2;
      m_RepetitionSpeed3 = theTask.m_RepetitionSpeed3;
      m_LaserGain = theTask.m_LaserGain;
      m_LaserEnergyOffset = theTask.m_LaserEnergyOffset;
    } // CopyPritalioTask

    /// <summary>
    /// Copies only the nine values the deprecated task provides, as plain numbers without unit
    /// conversion. RotationSpeedPrecise, ZSpeedPrecise, the dispenser, laser power, gain, offset,
    /// delay and repetition values keep their current values, normally the InitPritalioValues
    /// defaults.
    /// </summary>
    public void CopyPritalioTask(Deprecated.ToolTask theOldToolTask)
    {
      myFeedSpeed = theOldToolTask.FeedSpeed_mm_s;
      myHeadDownTime = theOldToolTask.HeadDownTime_ms;
      myMaxLifeCycle = theOldToolTask.MaxLifeCycle_mm;
      myRotationSpeed = theOldToolTask.RotationSpeed_rpm;
      myWorkingMode = theOldToolTask.WorkingMode;
      myZSpeed = theOldToolTask.ZSpeed_mm_s;
      myZPenetrationOffset = theOldToolTask.ZPenetrationOffset_mm;
      myMaxPenetrationDepth = theOldToolTask.MaxPenetrationDepth2_5D_mm;
      mySpindleType = theOldToolTask.SpindleType;
    } // CopyPritalioTask

    protected bool IsEqualPritalioParameters(ToolTask theOtherToolTask)
    {
      // Most doubles go through Utilities.IsEquals, but laser power, the three repetition speeds,
      // gain and energy offset use exact ==. RepetitionSpeedOld is not compared.
      return Utilities.IsEquals(myFeedSpeed, theOtherToolTask.myFeedSpeed) &&
        Utilities.IsEquals(myHeadDownTime, theOtherToolTask.myHeadDownTime) &&
        Utilities.IsEquals(myMaxLifeCycle, theOtherToolTask.myMaxLifeCycle) &&
        myRotationSpeed == theOtherToolTask.myRotationSpeed &&
        myRotationSpeedPrecise == theOtherToolTask.myRotationSpeedPrecise &&
        myWorkingMode == theOtherToolTask.myWorkingMode &&
        Utilities.IsEquals(myZSpeed, theOtherToolTask.myZSpeed) &&
        Utilities.IsEquals(myZSpeedPrecise, theOtherToolTask.myZSpeedPrecise) &&
        Utilities.IsEquals(myZPenetrationOffset, theOtherToolTask.myZPenetrationOffset) &&
        Utilities.IsEquals(myMaxPenetrationDepth, theOtherToolTask.myMaxPenetrationDepth) &&
        mySpindleType == theOtherToolTask.mySpindleType &&
        Utilities.IsEquals(myMinTemperature, theOtherToolTask.myMinTemperature) &&
        Utilities.IsEquals(myMaxTemperature, theOtherToolTask.myMaxTemperature) &&
        Utilities.IsEquals(myDispenseTime, theOtherToolTask.myDispenseTime) &&
        Utilities.IsEquals(myPressure, theOtherToolTask.myPressure) &&
        Utilities.IsEquals(myDispenseNeedleDistanceToMaterial, theOtherToolTask.DispenceDistance) &&
        myLaserPower == theOtherToolTask.myLaserPower &&
        laserOnDelayField == theOtherToolTask.laserOnDelayField &&
        laserOffDelayField == theOtherToolTask.laserOffDelayField &&
        myRepetition == theOtherToolTask.myRepetition &&
        m_RepetitionSpeed1 == theOtherToolTask.m_RepetitionSpeed1 &&
        m_RepetitionSpeed2 == theOtherToolTask.m_RepetitionSpeed2 &&
        m_RepetitionSpeed3 == theOtherToolTask.m_RepetitionSpeed3 &&
        m_LaserEnergyOffset == theOtherToolTask.m_LaserEnergyOffset &&
        m_LaserGain == theOtherToolTask.m_LaserGain;
    } // IsEqualPritalioParameters

    /// <summary>
    /// Each speed is editable only inside its range. Repetition 1 locks all three speeds; 2 unlocks
    /// Speed1; 3 unlocks Speed1 and Speed2; 4 unlocks all three; 0 or 5 locks all three again.
    /// </summary>
    public void UpdateReadOnly()
    {
      setReadOnly(nameof(RepetitionSpeed1), Repetition < 2 || Repetition > 4);
      setReadOnly(nameof(RepetitionSpeed2), Repetition < 3 || Repetition > 4);
      setReadOnly(nameof(RepetitionSpeed3), Repetition != 4);
    } // UpdateReadOnly

    private void setReadOnly(string thePropertyKey, bool theIsReadOnly)
    {
      // The descriptor is looked up by type, not by this instance, so the flag set here is what a
      // property grid sees for this property on any ToolTask until the next call.
      PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this.GetType())[thePropertyKey];
      ReadOnlyAttribute attribute = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];
      // Sets the private field of ReadOnlyAttribute through reflection, since the attribute has no
      // public setter. The field is named "isReadOnly" in .NET Framework and is the property's
      // backing field in Mono; the property must carry a ReadOnly attribute.
      FieldInfo field = attribute.GetType().GetField("isReadOnly", BindingFlags.Instance | BindingFlags.NonPublic)
        ?? attribute.GetType().GetField("<IsReadOnly>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
      field.SetValue(attribute, theIsReadOnly);
    } // setReadOnly

    public override XmlSerializeDriver GetXmlDriver()
    {
      return myDriverInstance;
    } // GetXmlDriver

    public void Copy(Deprecated.ToolTask theOldToolTask, ToolXmlModel theModel)
    {
      // Class and material are replaced by the model's objects found by class id and GUID instead
      // of being written into, and the parameter set then starts as a copy of the class default.
      this.ToolClass = theModel.FindToolByClassId (theOldToolTask.ToolClassId);
      this.Material = theModel.FindMaterialByGUID (theOldToolTask.GUID);
      this.CurrentParameterSet.Copy(this.ToolClass.DefaultParameterSet);
      this.Enabled = theOldToolTask.EnableTask;
      this.Name = theOldToolTask.Name;

      // Process values come first, then laser values. CopyLaserTask may write the old beam
      // diameter into the set just copied from the class default.
      CopyPritalioTask(theOldToolTask);
      CopyLaserTask(theOldToolTask);      

      // When the class is valid and the old beam diameter is positive, a matching parameter set
      // replaces the current one; an old 50 looks up 0.05. With no match, the current set,
      // including any diameter CopyLaserTask wrote, stays.
      if (ToolClass.IsValid(this.ToolClass) && theOldToolTask.BeamDiameter > 0)
      {
        double newDiameter = theOldToolTask.BeamDiameter/1000.0;
        ParameterSet newParameterSet = this.ToolClass.FindParameterSet (newDiameter);

        if (newParameterSet != null)
        {
          CurrentParameterSet = newParameterSet;
        }
      }     
    } // Copy

    public void Copy(ToolTask theToolTask)
    {
      // Writes into the existing ToolClass, so a task built by the copy constructor keeps its own
      // instance.
      this.ToolClass.Copy(theToolTask.ToolClass);
      // Takes the source's effective name. A source whose name came from its material gives the
      // target that text as an explicit name.
      this.Name = theToolTask.Name;
      this.CopyParameters( theToolTask );
    } // Copy

    /// <summary>
    /// Copies everything except ToolClass and Name; SpindleType comes across inside
    /// CopyPritalioTask. Laser values are copied before process values, and both copy the two laser
    /// delays from the same source.
    /// </summary>
    public void CopyParameters(ToolTask theToolTask)
    {
      this.CurrentParameterSet.Copy(theToolTask.CurrentParameterSet);
      this.Enabled = theToolTask.Enabled;
      this.Material.Copy (theToolTask.Material);
      this.CopyLaserTask(theToolTask);
      this.CopyPritalioTask(theToolTask);
    } // CopyParameters

    public bool IsEqual(ToolTask theOtherToolTask)
    {
      // An identity check on material, class, effective name and spindle type. Enabled, the
      // parameter set and all process values are ignored, and a null argument gives false.
      if (theOtherToolTask != null &&
        this.Material.IsEqual(theOtherToolTask.Material) &&
        this.ToolClass.IsEqual(theOtherToolTask.ToolClass) &&
        this.Name == theOtherToolTask.Name &&
        this.SpindleType == theOtherToolTask.SpindleType)
      {
        return true;
      }
      else
      {
        return false;
      }
    } // IsEqual

    public bool IsEqualParameters(ToolTask theOtherToolTask)
    {
      // Adds the class parameter, process and laser comparisons to IsEqual and stops at the first
      // mismatch. The parameter set and Enabled are still not compared.
      if ( IsEqual(theOtherToolTask) &&
        this.ToolClass.IsEqualParameters (theOtherToolTask.ToolClass) &&
        IsEqualPritalioParameters(theOtherToolTask) &&
        IsEqualLaserParameters(theOtherToolTask))
      {
        return true;
      }
      else
      {
        return false;
      }
    } // IsEqualParameters

    public bool IsEqualHatchParameters(ToolTask theOtherToolTask)
    {
      // Compares only the beam diameter and the four hatch values, with no identity check, so
      // tasks for different classes or materials can match.
      return IsEqualHatchingParameters(theOtherToolTask);
    } // IsEqualHatchParameters

    public ToolTaskXMLKey GetXMLKey()
    {
      // Reads the four values the key-taking constructor writes. The diameter is the unscaled
      // parameter-set value, not BeamDiameter's value scaled by 1000.
      return new ToolTaskXMLKey(this.ToolClass.ClassID, this.Material.GUID, this.SpindleType,
        this.CurrentParameterSet.Diameter);
    } // GetXMLKey

    #endregion Methods

    #region ### Static ###

    public static bool IsValid(ToolTask theTask)
    {
      // False for null; otherwise both class and material must pass their own static IsValid
      // checks.
      bool valid = (theTask != null && ToolClass.IsValid(theTask.ToolClass) && Material.IsValid (theTask.Material));
      return valid;
    } // IsValid

    public static bool IsAvailable(ToolTask theTask)
    {
      // IsValid runs first, so a null task gives false before Available is read.
      return (IsValid (theTask) && theTask.ToolClass.Available && theTask.Material.Available);
    } // IsAvailable

    /// <summary>
    /// Copies everything from the source, then puts back the target's own class, material, spindle,
    /// parameter set and name. Class and material are saved as new copies because Copy writes into
    /// the existing objects. The parameter set is saved by reference and the copy writes into a
    /// fresh one, so the target's own set keeps its values and is reassigned afterwards.
    /// </summary>
    public static void PasteParameters(ToolTask theSourceTask, ToolTask theTargetTask)
    {
      ToolClass toolClass = new ToolClass (theTargetTask.ToolClass);
      Material material = new Material (theTargetTask.Material);
      SpindleType spindleType = theTargetTask.SpindleType;
      ParameterSet parameterSet = theTargetTask.CurrentParameterSet;
      string taskName = theTargetTask.Name;

      theTargetTask.CurrentParameterSet = new ParameterSet ();
      // Copy also brings over the source's Enabled flag and all laser and process values; these
      // are what the paste keeps.
      theTargetTask.Copy(theSourceTask);
      theTargetTask.ToolClass = toolClass;
      theTargetTask.Material = material;
      theTargetTask.SpindleType = spindleType;
      theTargetTask.CurrentParameterSet = parameterSet;
      // taskName was read through the getter, so a target whose name came from its material ends
      // up with that text as an explicit name.
      theTargetTask.Name = taskName;
    } // PasteParameters

    #endregion Static
  } // ToolTask
} // GALDELIO.Core.ToolLibrary

/*
 * Holds the settings of a sloped adjuster ramp and the milling width and depth calibrations
 * measured along it, and derives values from them on each read. The ramp runs in XY from the upper
 * to the lower taught position. The pick depths at its two ends define a straight line that
 * converts between depth and ramp distance. Pairs of calibration points define straight lines of
 * width over distance for 60 and 90 degree tools, or of depth over distance for cylindrical tools.
 * A value of -1 marks unset data. The possible-width values change only through
 * computeMinMaxValues or their setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
  /// <summary>
  /// Instances are plain mutable settings objects. Derived properties recompute from the fields on
  /// every read and cache nothing.
  /// </summary>
  [ComVisible(false)]
  public class MillingDepthComponent
  {
    /// <summary>
    /// Upper and lower taught positions. X/Y give the ramp ends in the plane, and each PickHeight
    /// field gives the pick depth at that end. LengthOfAdjustingRamp and convertDepthToDistance are
    /// built from these six fields.
    /// </summary>
    private double m_LowestPositionX;
    private double m_LowestPositionY;
    private double m_LowestPositionPickHeight;
    private double m_HighestPositionX;
    private double m_HighestPositionY;
    private double m_HighestPositionPickHeight;
    /// <summary>
    /// Block and drop depths are used only by IsRampWellDefined, which requires BlockHeight &gt;
    /// DropHeight &gt; 0.
    /// </summary>
    private double m_BlockHeight;
    private double m_DropHeight;
    private double m_WidthOfDropDownArea_mm;
    private double m_WidthOfWholeBlock_mm;
    private double m_DeriveCylindricalFrom90degWidthEquivalent_mm;
    private double m_DeriveCylindrical_FactorForDiameterInclusion;
    private bool m_DeriveCylindricalFrom90deg;
    private double m_WaitingAfterDropping_Sec;
    private double m_OffsetLayingDownTool_mm;
    private ActivityState m_VacuumStateAtTeaching;
    private double m_OffsetUpwardMovingWhenClosingClamp_mm;
    private double m_AdditionalOffsetDrillingTools_mm;
    private double m_TeachingCopperThickness_mm;
    /// <summary>
    /// Calibration pairs: each width or depth is measured at its matching distance along the ramp,
    /// counted from the upper end. -1 means not yet measured.
    /// </summary>
    private double m_MillingWidthLowest_60deg_mm;
    private double m_MillingWidthUpper_60deg_mm;
    private double m_DistanceLowerCalibrationPoint_60deg_mm;
    private double m_DistanceUpperCalibrationPoint_60deg_mm;
    private double m_MillingWidthLowest_90deg_mm;
    private double m_PeakFrustum_mm;
    private double m_MillingWidthUpper_90deg_mm;
    private double m_DistanceLowerCalibrationPoint_90deg_mm;
    private double m_DistanceUpperCalibrationPoint_90deg_mm;
    private double m_DistanceLowerPoint_Depth_mm;
    private double m_DistanceUpperPoint_Depth_mm;
    private double m_DepthUpperPoint_mm;
    private double m_DepthLowerPoint_mm;
    /// <summary>
    /// Runtime values for the loaded tool. They are left out of XML, and two of them raise
    /// PropertyChanged when set.
    /// </summary>
    private double m_HeightAdjustmentForCurrentlyLoadedTool_mm;
    private double m_LastUsedDistanceForAdjusting_mm;
    private double m_LayDownDepthForCurrentlyLoadedTool_mm;
    /// <summary>
    /// Widths at the two ramp ends, filled by computeMinMaxValues. They stay at -1 while that
    /// angle's calibration is incomplete.
    /// </summary>
    private double m_MinPossibleWidthFor60deg;
    private double m_MinPossibleWidthFor90deg;
    private double m_MaxPossibleWidthFor60deg;
    private double m_MaxPossibleWidthFor90deg;
    private double m_WantedHeight;
    /// <summary>
    /// Backing delegate for PropertyChanged. The setters copy it into a local before the null test,
    /// so an unsubscribe between test and call cannot lead to a null invocation.
    /// </summary>
    private EventHandler myPropertyChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      // Returns the same label for every instance whatever its values, so lists and grids show a
      // fixed caption.
      return "Adjuster Ramp Settings";
    }

    /// <summary>
    /// Category names carry numeric prefixes because a property grid sorts categories
    /// alphabetically; the prefixes fix the displayed order.
    /// </summary>
    [DisplayName("Lower Position X (mm)")]
    [Category("(06) Lower Position")]
    public double LowestPositionX
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_LowestPositionX;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_LowestPositionX = value;
      }
    }

    [Category("(06) Lower Position")]
    [DisplayName("Lower Position Y (mm)")]
    public double LowestPositionY
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_LowestPositionY;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_LowestPositionY = value;
      }
    }

    /// <summary>
    /// Pick depth at the lower end. The constructor sets it to 2.0 against 0.0 for the upper end,
    /// which keeps the depth span in convertDepthToDistance non-zero by default.
    /// </summary>
    [Category("(06) Lower Position")]
    [DisplayName("Lower Position Depth (mm)")]
    [Description("The value describes at which depth in mm the tool is being picked w.r.t. the milling depth limiter")]
    public double LowestPositionPickHeight_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_LowestPositionPickHeight;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_LowestPositionPickHeight = value;
      }
    }

    [DisplayName("Upper Position X (mm)")]
    [Category("(05) Upper Position")]
    public double HighestPositionX
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_HighestPositionX;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_HighestPositionX = value;
      }
    }

    [Category("(05) Upper Position")]
    [DisplayName("Upper Position Y (mm)")]
    public double HighestPositionY
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_HighestPositionY;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_HighestPositionY = value;
      }
    }

    [Description("The value describes at which depth in mm the tool is being picked w.r.t. the milling depth limiter")]
    [Category("(05) Upper Position")]
    [DisplayName("Upper Position Depth (mm)")]
    public double HighestPositionPickHeight_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_HighestPositionPickHeight;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_HighestPositionPickHeight = value;
      }
    }

    [DisplayName("Pick Up Depth (mm)")]
    [Category("(01) Main")]
    public double BlockHeight
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_BlockHeight;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_BlockHeight = value;
      }
    }

    [Category("(01) Main")]
    [DisplayName("Drop Depth (mm)")]
    public double DropHeight
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DropHeight;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DropHeight = value;
      }
    }

    [DisplayName("Width Of Drop Down Area (mm)")]
    [Category("(01) Main")]
    public double WidthOfDropDownArea_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_WidthOfDropDownArea_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_WidthOfDropDownArea_mm = value;
      }
    }

    [Category("(01) Main")]
    [DisplayName("Width Of Whole Block (mm)")]
    public double WidthOfWholeBlock_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_WidthOfWholeBlock_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_WidthOfWholeBlock_mm = value;
      }
    }

    [DisplayName("Derive Cylindrical From 90 degree: Width equivalent (mm)")]
    [Category("(01) Main")]
    public double DeriveCylindricalFrom90degWidthEquivalent_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DeriveCylindricalFrom90degWidthEquivalent_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DeriveCylindricalFrom90degWidthEquivalent_mm = value;
      }
    }

    /// <summary>
    /// True only when the width equivalent is above zero (the default is 0.2). The empty setter
    /// discards what it is given.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public bool DeriveCylindricalTo90degWidthEquivalent_mmSpecified
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DeriveCylindricalFrom90degWidthEquivalent_mm > 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    [DisplayName("Derive Cylindrical: Factor For Diameter Inclusion")]
    [Category("(01) Main")]
    public double DeriveCylindrical_FactorForDiameterInclusion
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DeriveCylindrical_FactorForDiameterInclusion;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DeriveCylindrical_FactorForDiameterInclusion = value;
      }
    }

    /// <summary>
    /// When true, widthAtBorderPositions answers cylindrical (0 or 180 degree) requests with the 90
    /// degree calibration instead of the depth calibration.
    /// </summary>
    [Category("(01) Main")]
    [DisplayName("Derive Cylindrical From 90 degree settings")]
    public bool DeriveCylindricalFrom90deg
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DeriveCylindricalFrom90deg;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DeriveCylindricalFrom90deg = value;
      }
    }

    /// <summary>
    /// Hidden from the grid and left out of XML, so it keeps the constructor's 0 after loading
    /// unless code sets it. DeepCopy carries it over.
    /// </summary>
    [Category("(01) Main")]
    [Browsable(false)]
    [XmlIgnore]
    public double WaitingAfterDropping_Sec
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_WaitingAfterDropping_Sec;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_WaitingAfterDropping_Sec = value;
      }
    }

    /// <summary>
    /// Hidden alias that always reads as 0. Assigning it zeroes the laying-down offset and passes
    /// the value on to OffsetUpwardMovingWhenClosingClamp_mm, so an element with this name read
    /// from XML ends up in the clamp offset.
    /// </summary>
    [DisplayName("Offset for Laying Down Tool (mm)")]
    [Category("(01) Main")]
    [Browsable(false)]
    [Description("If you have a higher value the tool will be dropped further above:vALID FOR ALL TOOLS")]
    public double ToolPeakDropValue_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_OffsetLayingDownTool_mm = 0.0;
        this.OffsetUpwardMovingWhenClosingClamp_mm = value;
      }
    }

    /// <summary>
    /// Always false, which under the XmlSerializer Specified convention keeps ToolPeakDropValue_mm
    /// out of written XML. The empty setter ignores the flag that deserialization sets.
    /// </summary>
    [Browsable(false)]
    [XmlIgnore]
    public bool ToolPeakDropValue_mmSpecified
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return false;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// ToolPeakDropValue_mm forces this back to 0 whenever it is assigned, so after loading its
    /// value depends on which of the two elements is read last.
    /// </summary>
    [DisplayName("Offset for Laying Down Tool (mm)")]
    [Category("(01) Main")]
    [Description("If you have a higher value the tool will be dropped further above:vALID FOR ALL TOOLS")]
    public double OffsetLayingDownTool_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_OffsetLayingDownTool_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_OffsetLayingDownTool_mm = value;
      }
    }

    /// <summary>
    /// Persisted with the rest of the settings. The constructor starts it at ActivityState.Unknown.
    /// </summary>
    [Description("Stores whether vacuum was switched on or off during teaching.Normally it should be on for machines with vacuum table and off for machines without")]
    [DisplayName("Vacuum State At Teaching")]
    [Category("(01) Main")]
    public ActivityState VacuumStateAtTeaching
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_VacuumStateAtTeaching;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_VacuumStateAtTeaching = value;
      }
    }

    /// <summary>
    /// Defaults to 1.0. The two CalculatedOffset properties below derive alternative values from
    /// the ramp and the 90 degree calibration, but they never write this field.
    /// </summary>
    [DisplayName("Offset for Tool Movement when closing clamp (mm)")]
    [Category("(01) Main")]
    [Description("The higher this value, the higher the drilling tool moves when picking up again ")]
    public double OffsetUpwardMovingWhenClosingClamp_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_OffsetUpwardMovingWhenClosingClamp_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_OffsetUpwardMovingWhenClosingClamp_mm = value;
      }
    }

    [XmlIgnore]
    [Description("The higher this value, the higher the drilling tool moves when picking up again ")]
    [Category("(01) Main")]
    [DisplayName("Offset (Calculated from Upper) for Tool Movement when closing clamp (mm)")]
    public double CalculatedOffsetUpwardMovingWhenClosingClamp_Upper_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Interpolates the pick depth at the upper 90 degree calibration distance, then subtracts
        // copper thickness plus half the width, which is the cut depth of a 90 degree tip.
        // Example: pick depths 1 (upper) and 3 (lower), ramp 200, distance 50 give 1 + 50/200*2 =
        // 1.5. Copper 0.035 and width 0.2 give 0.135, so the result is 1.365. With a ramp length
        // of 0, the double division yields infinity or NaN instead of throwing.
        double depthTerm_mm = this.m_TeachingCopperThickness_mm + 0.5 * this.m_MillingWidthUpper_90deg_mm;
        return this.m_HighestPositionPickHeight + this.m_DistanceUpperCalibrationPoint_90deg_mm / this.LengthOfAdjustingRamp * (this.m_LowestPositionPickHeight - this.m_HighestPositionPickHeight) - depthTerm_mm;
      }
    }

    [XmlIgnore]
    [Description("The higher this value, the higher the drilling tool moves when picking up again ")]
    [DisplayName("Offset (Calculated from Lower) for Tool Movement when closing clamp (mm)")]
    [Category("(01) Main")]
    public double CalculatedOffsetUpwardMovingWhenClosingClamp_Lower_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Same depth term as the upper variant, but using the lower 90 degree width.
        double depthTerm_mm = this.m_TeachingCopperThickness_mm + 0.5 * this.m_MillingWidthLowest_90deg_mm;
        // Starts from the highest pick depth like the upper variant, with the same slope term,
        // evaluated at the lower calibration distance.
        return this.m_HighestPositionPickHeight + this.m_DistanceLowerCalibrationPoint_90deg_mm / this.LengthOfAdjustingRamp * (this.m_LowestPositionPickHeight - this.m_HighestPositionPickHeight) - depthTerm_mm;
      }
    }

    /// <summary>
    /// Also receives any value assigned to PressDownDepthMargin_mm.
    /// </summary>
    [Category("(01) Main")]
    [Description("A higher value leads to the long tools being dropped higher above.")]
    [DisplayName("Offset for Long Tools Laying Down (mm)")]
    public double AdditionalOffsetDrillingTools_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_AdditionalOffsetDrillingTools_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_AdditionalOffsetDrillingTools_mm = value;
      }
    }

    /// <summary>
    /// XmlSerializer calls this to decide whether to write the offset. Values within 0.001 of zero
    /// are omitted and come back as the constructor's 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeAdditionalOffsetDrillingTools_mm()
    {
      return Math.Abs(this.m_AdditionalOffsetDrillingTools_mm) > 0.001;
    }

    /// <summary>
    /// Reads as 0 and ignores assignments. Its ShouldSerialize method returns false, so it is never
    /// written and any value read back is dropped.
    /// </summary>
    [DisplayName("Offset Closing Clamp With Floating Depth Limiter (mm)")]
    [Category("(01) Main")]
    [Browsable(false)]
    [Description("A lower value leads to the long tools being dropped higher above.")]
    public double OffsetClosingClampFloatingLimiter_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializeOffsetClosingClampFloatingLimiter_mm()
    {
      return false;
    }

    /// <summary>
    /// Reads as 0. An assigned value, including one read from XML, goes to
    /// AdditionalOffsetDrillingTools_mm, and its ShouldSerialize method keeps it from being
    /// written.
    /// </summary>
    [DisplayName("Press Down Deph Margin (mm)")]
    [Description("Value at which the head presses down if limiter is on the ramp")]
    [Category("(01) Main")]
    [Browsable(false)]
    public double PressDownDepthMargin_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 0.0;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.AdditionalOffsetDrillingTools_mm = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ShouldSerializePressDownDepthMargin_mm()
    {
      return false;
    }

    [DisplayName("Length Of Adjuster Ramp (mm)")]
    [Category("(01) Main")]
    public double LengthOfAdjustingRamp
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Straight-line XY distance between the two taught positions; pick depths are not
        // included. Example: (0,0) to (120,160) gives 200. It has no setter, so it is recomputed
        // on each read. With all positions at their default of 0, the length is 0.
        return Math.Sqrt(Math.Pow(this.m_HighestPositionY - this.m_LowestPositionY, 2.0) + Math.Pow(this.m_HighestPositionX - this.m_LowestPositionX, 2.0));
      }
    }

    /// <summary>
    /// Starts at -1. The depth formulas add it without a check, so an unset thickness shifts their
    /// results down by 1 mm.
    /// </summary>
    [DisplayName("Teaching Copper thickness (mm)")]
    [Description("Copper thickness of the material that was inserted when the ramp teaching was made")]
    [Category("(01) Main")]
    public double TeachingCopperThickness_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_TeachingCopperThickness_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_TeachingCopperThickness_mm = value;
      }
    }

    /// <summary>
    /// Widths measured with a 60 degree tool at two ramp distances. widthAtBorderPositions extends
    /// the line through them to both ramp ends.
    /// </summary>
    [Category("(02) Milling Width Calibration 60 Degree Tools")]
    [DisplayName("Milling Width At Lower Pos(mm)")]
    public double MillingWidthLowest_60deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MillingWidthLowest_60deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MillingWidthLowest_60deg_mm = value;
      }
    }

    [DisplayName("Milling Width At Upper Pos(mm)")]
    [Category("(02) Milling Width Calibration 60 Degree Tools")]
    public double MillingWidthUpper_60deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MillingWidthUpper_60deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MillingWidthUpper_60deg_mm = value;
      }
    }

    [DisplayName("Distance Of Lower Calibration Point(mm)")]
    [Category("(02) Milling Width Calibration 60 Degree Tools")]
    public double DistanceLowerCalibrationPoint_60deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DistanceLowerCalibrationPoint_60deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DistanceLowerCalibrationPoint_60deg_mm = value;
      }
    }

    [Category("(02) Milling Width Calibration 60 Degree Tools")]
    [DisplayName("Distance Of Upper Calibration Point(mm)")]
    public double DistanceUpperCalibrationPoint_60deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DistanceUpperCalibrationPoint_60deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DistanceUpperCalibrationPoint_60deg_mm = value;
      }
    }

    [DisplayName("Milling Width At Lower Pos(mm)")]
    [Category("(03) Milling Width Calibration 90 Degree Tools")]
    public double MillingWidthLowest_90deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MillingWidthLowest_90deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MillingWidthLowest_90deg_mm = value;
      }
    }

    [Category("(03) Milling Width Calibration 90 Degree Tools")]
    [DisplayName("Milling Depth At Lower Pos(mm)")]
    public double MillingDepthLowest_90_deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // A negative width counts as unset, so -1 is returned instead of a depth.
        if (this.m_MillingWidthLowest_90deg_mm < 0.0)
        {
          return -1.0;
        }
        // For a 90 degree tip the cut depth is half the width; copper thickness is added and the
        // tip frustum subtracted. Example: width 0.2, copper 0.035 and frustum 0.03 give 0.1 +
        // 0.035 - 0.03 = 0.105.
        return 0.5 * this.m_MillingWidthLowest_90deg_mm + this.m_TeachingCopperThickness_mm - this.m_PeakFrustum_mm;
      }
    }

    [DisplayName("Milling Depth At Upper Pos(mm)")]
    [Category("(03) Milling Width Calibration 90 Degree Tools")]
    public double MillingDepthUpper_90_deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (this.m_MillingWidthUpper_90deg_mm < 0.0)
        {
          return -1.0;
        }
        return 0.5 * this.m_MillingWidthUpper_90deg_mm + this.m_TeachingCopperThickness_mm - this.m_PeakFrustum_mm;
      }
    }

    /// <summary>
    /// Not persisted, so every new or loaded instance starts at the constructor's 0.03 until it is
    /// set. DeepCopy copies the current value.
    /// </summary>
    [XmlIgnore]
    [DisplayName("Tool peak frustum value (mm)")]
    [Category("(03) Milling Width Calibration 90 Degree Tools")]
    public double PeakFrustum_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_PeakFrustum_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_PeakFrustum_mm = value;
      }
    }

    [DisplayName("Milling Width At Upper Pos(mm)")]
    [Category("(03) Milling Width Calibration 90 Degree Tools")]
    public double MillingWidthUpper_90deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MillingWidthUpper_90deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MillingWidthUpper_90deg_mm = value;
      }
    }

    [Category("(03) Milling Width Calibration 90 Degree Tools")]
    [DisplayName("Distance Of Lower Calibration Point(mm)")]
    public double DistanceLowerCalibrationPoint_90deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DistanceLowerCalibrationPoint_90deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DistanceLowerCalibrationPoint_90deg_mm = value;
      }
    }

    [DisplayName("Distance Of Upper Calibration Point(mm)")]
    [Category("(03) Milling Width Calibration 90 Degree Tools")]
    public double DistanceUpperCalibrationPoint_90deg_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DistanceUpperCalibrationPoint_90deg_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DistanceUpperCalibrationPoint_90deg_mm = value;
      }
    }

    /// <summary>
    /// Depth calibration used for cylindrical tools when DeriveCylindricalFrom90deg is false.
    /// </summary>
    [DisplayName("Distance Of Lower Calibration Point(mm)")]
    [Category("(04) Milling Depth Calibration")]
    public double DistanceLowerPoint_Depth_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DistanceLowerPoint_Depth_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DistanceLowerPoint_Depth_mm = value;
      }
    }

    [DisplayName("Distance Of Upper Calibration Point(mm)")]
    [Category("(04) Milling Depth Calibration")]
    public double DistanceUpperPoint_Depth_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DistanceUpperPoint_Depth_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DistanceUpperPoint_Depth_mm = value;
      }
    }

    [Category("(04) Milling Depth Calibration")]
    [DisplayName("Depth at Upper Calibration Point(mm)")]
    public double DepthUpperPoint_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DepthUpperPoint_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DepthUpperPoint_mm = value;
      }
    }

    [DisplayName("Depth at lower Calibration Point(mm)")]
    [Category("(04) Milling Depth Calibration")]
    public double DepthLowerPoint_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_DepthLowerPoint_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_DepthLowerPoint_mm = value;
      }
    }

    /// <summary>
    /// ReadOnly only blocks editing in a property grid; code can still assign it.
    /// </summary>
    [ReadOnly(true)]
    [Category("(07) Current values for active tool")]
    [DisplayName("Height Adjustment For Currently Loaded Tool (mm))")]
    [XmlIgnore]
    public double HeightAdjustmentForCurrentlyLoadedTool_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_HeightAdjustmentForCurrentlyLoadedTool_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_HeightAdjustmentForCurrentlyLoadedTool_mm = value;
        // The event fires on every assignment, even when the value is unchanged. Handlers receive
        // this object and empty EventArgs.
        EventHandler eventHandler = this.myPropertyChanged;
        if (eventHandler != null)
        {
          EventArgs args = new EventArgs();
          eventHandler((object)this, args);
        }
      }
    }

    [ReadOnly(true)]
    [Category("(07) Current values for active tool")]
    [XmlIgnore]
    [DisplayName("Used Distance For Adjustment For Currently Loaded Tool (mm))")]
    public double LastUsedDistanceForAdjusting_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_LastUsedDistanceForAdjusting_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // Unlike the two neighbouring runtime values, assigning this raises no event.
        this.m_LastUsedDistanceForAdjusting_mm = value;
      }
    }

    [ReadOnly(true)]
    [DisplayName("Lay Down Depth For Currently Loaded Tool (mm))")]
    [XmlIgnore]
    [Category("(07) Current values for active tool")]
    public double LayDownDepthForCurrentlyLoadedTool_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_LayDownDepthForCurrentlyLoadedTool_mm;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_LayDownDepthForCurrentlyLoadedTool_mm = value;
        EventHandler eventHandler = this.myPropertyChanged;
        if (eventHandler != null)
        {
          EventArgs args = new EventArgs();
          eventHandler((object)this, args);
        }
      }
    }

    /// <summary>
    /// computeMinMaxValues fills this with the 60 degree width at the upper ramp end (distance 0).
    /// </summary>
    [Category("(08) Possible Values")]
    [ReadOnly(true)]
    [XmlIgnore]
    [DisplayName("Smallest possible milling width for 60 deg tools (mm)")]
    public double MinPossibleWidthFor60deg
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MinPossibleWidthFor60deg;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MinPossibleWidthFor60deg = value;
      }
    }

    [ReadOnly(true)]
    [XmlIgnore]
    [DisplayName("Smallest possible milling width for 90 deg tools (mm)")]
    [Category("(08) Possible Values")]
    public double MinPossibleWidthFor90deg
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MinPossibleWidthFor90deg;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MinPossibleWidthFor90deg = value;
      }
    }

    /// <summary>
    /// computeMinMaxValues fills this with the 60 degree width at the lower ramp end (distance
    /// equal to the ramp length).
    /// </summary>
    [ReadOnly(true)]
    [DisplayName("Largest possible milling width for 60 deg tools (mm)")]
    [Category("(08) Possible Values")]
    [XmlIgnore]
    public double MaxPossibleWidthFor60deg
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MaxPossibleWidthFor60deg;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MaxPossibleWidthFor60deg = value;
      }
    }

    [ReadOnly(true)]
    [XmlIgnore]
    [Category("(08) Possible Values")]
    [DisplayName("Largest possible milling width for 90 deg tools (mm)")]
    public double MaxPossibleWidthFor90deg
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_MaxPossibleWidthFor90deg;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_MaxPossibleWidthFor90deg = value;
      }
    }

    /// <summary>
    /// Hidden from the grid and not persisted; DeepCopy copies it.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    [Category("(09) Values To Reach")]
    public double WantedHeight
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.m_WantedHeight;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.m_WantedHeight = value;
      }
    }

    [Category("(10) Verification")]
    [DisplayName("Is ramp well defined")]
    public bool IsRampWellDefined
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // All four must hold: a positive drop depth, pick-up depth above drop depth, a lower-end
        // pick depth greater than the upper one, and a ramp longer than 100 mm. The constructor
        // defaults fail on the first test.
        return this.m_DropHeight > 0.0 && this.m_BlockHeight > this.m_DropHeight && this.m_LowestPositionPickHeight > this.m_HighestPositionPickHeight && this.LengthOfAdjustingRamp > 100.0;
      }
    }

    [DisplayName("Is 60 degrees well defined")]
    [Category("(10) Verification")]
    public bool Is60DegWellDefined
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Stricter than is60degCalibrated. The lower point must lie farther along the ramp than
        // the upper one, and the width must fall from the lower to a positive upper value. The -1
        // defaults fail.
        return this.m_DistanceLowerCalibrationPoint_60deg_mm > this.m_DistanceUpperCalibrationPoint_60deg_mm && this.m_DistanceUpperCalibrationPoint_60deg_mm >= 0.0 && this.m_MillingWidthLowest_60deg_mm > this.m_MillingWidthUpper_60deg_mm && this.m_MillingWidthUpper_60deg_mm > 0.0;
      }
    }

    [Category("(10) Verification")]
    [DisplayName("Is 90 degrees well defined")]
    public bool Is90DegWellDefined
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Same rules as the 60 degree check, applied to the 90 degree fields.
        return this.m_DistanceLowerCalibrationPoint_90deg_mm > this.m_DistanceUpperCalibrationPoint_90deg_mm && this.m_DistanceUpperCalibrationPoint_90deg_mm >= 0.0 && this.m_MillingWidthLowest_90deg_mm > this.m_MillingWidthUpper_90deg_mm && this.m_MillingWidthUpper_90deg_mm > 0.0;
      }
    }

    [DisplayName("Is Depth for 2.5D well defined")]
    [Category("(10) Verification")]
    public bool IsDepthWellDefined
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Same ordering rules for the depth calibration. widthAtBorderPositions uses this check,
        // not a looser one, before using the depth points.
        return this.m_DistanceLowerPoint_Depth_mm > this.m_DistanceUpperPoint_Depth_mm && this.m_DistanceUpperPoint_Depth_mm >= 0.0 && this.m_DepthLowerPoint_mm > this.m_DepthUpperPoint_mm && this.m_DepthUpperPoint_mm > 0.0;
      }
    }

    internal event EventHandler PropertyChanged
    {
      // Synchronized locks this instance during add and remove, so concurrent subscriptions do not
      // lose handlers. The setters that invoke the delegate take no lock.
      [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
      add
      {
        this.myPropertyChanged += value;
      }
      [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
      remove
      {
        this.myPropertyChanged -= value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MillingDepthComponent()
    {
      // Unset calibration entries start at -1, the marker the calibrated checks and depth
      // properties test for. The lower pick depth starts at 2.0 against 0.0 for the upper end.
      this.m_BlockHeight = 0.0;
      this.m_HighestPositionPickHeight = 0.0;
      this.m_HighestPositionX = 0.0;
      this.m_HighestPositionY = 0.0;
      this.m_LowestPositionPickHeight = 2.0;
      this.m_LowestPositionX = 0.0;
      this.m_LowestPositionY = 0.0;
      this.m_WantedHeight = 0.0;
      this.m_DropHeight = 0.0;
      this.m_WaitingAfterDropping_Sec = 0.0;
      this.m_OffsetLayingDownTool_mm = 0.0;
      this.m_HeightAdjustmentForCurrentlyLoadedTool_mm = 0.0;
      this.m_LayDownDepthForCurrentlyLoadedTool_mm = 0.0;
      this.m_LastUsedDistanceForAdjusting_mm = -1.0;
      this.m_MinPossibleWidthFor60deg = -1.0;
      this.m_MinPossibleWidthFor90deg = -1.0;
      this.m_MaxPossibleWidthFor60deg = -1.0;
      this.m_MaxPossibleWidthFor90deg = -1.0;
      this.m_DistanceLowerCalibrationPoint_60deg_mm = -1.0;
      this.m_DistanceLowerCalibrationPoint_90deg_mm = -1.0;
      this.m_DistanceLowerPoint_Depth_mm = -1.0;
      this.m_DistanceUpperCalibrationPoint_60deg_mm = -1.0;
      this.m_DistanceUpperCalibrationPoint_90deg_mm = -1.0;
      this.m_DistanceUpperPoint_Depth_mm = -1.0;
      this.m_MillingWidthLowest_60deg_mm = -1.0;
      this.m_MillingWidthLowest_90deg_mm = -1.0;
      this.m_DepthLowerPoint_mm = -1.0;
      this.m_MillingWidthUpper_60deg_mm = -1.0;
      this.m_MillingWidthUpper_90deg_mm = -1.0;
      this.m_DepthUpperPoint_mm = -1.0;
      // Working defaults: a tip frustum of 0.03, a clamp offset of 1.0, and cylindrical derivation
      // from 90 degree turned on.
      this.m_PeakFrustum_mm = 0.03;
      this.m_OffsetUpwardMovingWhenClosingClamp_mm = 1.0;
      this.m_AdditionalOffsetDrillingTools_mm = 0.0;
      this.m_TeachingCopperThickness_mm = -1.0;
      this.m_DeriveCylindricalFrom90deg = true;
      this.m_DeriveCylindricalFrom90degWidthEquivalent_mm = 0.2;
      this.m_DeriveCylindrical_FactorForDiameterInclusion = 1.0;
      this.m_WidthOfDropDownArea_mm = 10.0;
      this.m_WidthOfWholeBlock_mm = 25.0;
      this.m_VacuumStateAtTeaching = ActivityState.Unknown;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeepCopy(MillingDepthComponent theInput, out MillingDepthComponent theOutput)
    {
      // A null input gives a null copy instead of throwing.
      if (theInput == null)
      {
        theOutput = (MillingDepthComponent) null;
      }
      else
      {
        theOutput = new MillingDepthComponent();
        // Fields are copied directly, so the event-raising setters do not fire, and the new object
        // starts with no subscribers.
        theOutput.m_BlockHeight = theInput.m_BlockHeight;
        theOutput.m_HighestPositionPickHeight = theInput.m_HighestPositionPickHeight;
        theOutput.m_HighestPositionX = theInput.m_HighestPositionX;
        theOutput.m_HighestPositionY = theInput.m_HighestPositionY;
        theOutput.m_LowestPositionPickHeight = theInput.m_LowestPositionPickHeight;
        theOutput.m_LowestPositionX = theInput.m_LowestPositionX;
        theOutput.m_LowestPositionY = theInput.m_LowestPositionY;
        theOutput.m_WantedHeight = theInput.m_WantedHeight;
        theOutput.m_DropHeight = theInput.m_DropHeight;
        theOutput.m_WaitingAfterDropping_Sec = theInput.m_WaitingAfterDropping_Sec;
        theOutput.m_OffsetLayingDownTool_mm = theInput.m_OffsetLayingDownTool_mm;
        theOutput.m_LayDownDepthForCurrentlyLoadedTool_mm = theInput.m_LayDownDepthForCurrentlyLoadedTool_mm;
        theOutput.m_HeightAdjustmentForCurrentlyLoadedTool_mm = theInput.m_HeightAdjustmentForCurrentlyLoadedTool_mm;
        theOutput.m_DistanceLowerCalibrationPoint_60deg_mm = theInput.m_DistanceLowerCalibrationPoint_60deg_mm;
        theOutput.m_DistanceLowerCalibrationPoint_90deg_mm = theInput.m_DistanceLowerCalibrationPoint_90deg_mm;
        theOutput.m_DistanceLowerPoint_Depth_mm = theInput.m_DistanceLowerPoint_Depth_mm;
        theOutput.m_DistanceUpperCalibrationPoint_60deg_mm = theInput.m_DistanceUpperCalibrationPoint_60deg_mm;
        theOutput.m_DistanceUpperCalibrationPoint_90deg_mm = theInput.m_DistanceUpperCalibrationPoint_90deg_mm;
        theOutput.m_DistanceUpperPoint_Depth_mm = theInput.m_DistanceUpperPoint_Depth_mm;
        theOutput.m_MillingWidthLowest_60deg_mm = theInput.m_MillingWidthLowest_60deg_mm;
        theOutput.m_MillingWidthLowest_90deg_mm = theInput.m_MillingWidthLowest_90deg_mm;
        theOutput.m_DepthLowerPoint_mm = theInput.m_DepthLowerPoint_mm;
        theOutput.m_MillingWidthUpper_60deg_mm = theInput.m_MillingWidthUpper_60deg_mm;
        theOutput.m_MillingWidthUpper_90deg_mm = theInput.m_MillingWidthUpper_90deg_mm;
        theOutput.m_DepthUpperPoint_mm = theInput.m_DepthUpperPoint_mm;
        theOutput.m_PeakFrustum_mm = theInput.m_PeakFrustum_mm;
        theOutput.m_OffsetUpwardMovingWhenClosingClamp_mm = theInput.m_OffsetUpwardMovingWhenClosingClamp_mm;
        theOutput.m_AdditionalOffsetDrillingTools_mm = theInput.m_AdditionalOffsetDrillingTools_mm;
        theOutput.m_TeachingCopperThickness_mm = theInput.m_TeachingCopperThickness_mm;
        theOutput.m_DeriveCylindricalFrom90deg = theInput.m_DeriveCylindricalFrom90deg;
        theOutput.m_DeriveCylindricalFrom90degWidthEquivalent_mm = theInput.m_DeriveCylindricalFrom90degWidthEquivalent_mm;
        theOutput.m_DeriveCylindrical_FactorForDiameterInclusion = theInput.m_DeriveCylindrical_FactorForDiameterInclusion;
        theOutput.m_WidthOfWholeBlock_mm = theInput.m_WidthOfWholeBlock_mm;
        theOutput.m_WidthOfDropDownArea_mm = theInput.m_WidthOfDropDownArea_mm;
        // The possible widths are recomputed from the copied calibration rather than copied, so
        // they match the copy's own data.
        theOutput.computeMinMaxValues();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void checkValidity()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void computeMinMaxValues()
    {
      // All four are reset to -1 first, so an angle whose calibration has become incomplete keeps
      // no old widths.
      this.m_MinPossibleWidthFor60deg = -1.0;
      this.m_MaxPossibleWidthFor60deg = -1.0;
      this.m_MinPossibleWidthFor90deg = -1.0;
      this.m_MaxPossibleWidthFor90deg = -1.0;
      // widthAtBorderPositions returns the upper-end width first, which goes into the Min field,
      // and the lower-end width second, which goes into Max.
      if (this.is60degCalibrated())
        this.widthAtBorderPositions(60.0, out this.m_MinPossibleWidthFor60deg, out this.m_MaxPossibleWidthFor60deg);
      if (!this.is90degCalibrated())
        return;
      this.widthAtBorderPositions(90.0, out this.m_MinPossibleWidthFor90deg, out this.m_MaxPossibleWidthFor90deg);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool is60degCalibrated()
    {
      // Looser than Is60DegWellDefined. All four values must be non-negative and the two distances
      // at least 0.001 apart, which keeps the interpolation divisor away from zero; point order
      // and width trend are not checked.
      return !(this.m_MillingWidthLowest_60deg_mm < 0.0) && !(this.m_MillingWidthUpper_60deg_mm < 0.0) && (!(this.m_DistanceUpperCalibrationPoint_60deg_mm < 0.0) && !(this.m_DistanceLowerCalibrationPoint_60deg_mm < 0.0)) && !(Math.Abs(this.m_DistanceUpperCalibrationPoint_60deg_mm - this.m_DistanceLowerCalibrationPoint_60deg_mm) < 0.001);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool is90degCalibrated()
    {
      // Same test, applied to the 90 degree fields.
      return !(this.m_MillingWidthLowest_90deg_mm < 0.0) && !(this.m_MillingWidthUpper_90deg_mm < 0.0) && (!(this.m_DistanceUpperCalibrationPoint_90deg_mm < 0.0) && !(this.m_DistanceLowerCalibrationPoint_90deg_mm < 0.0)) && !(Math.Abs(this.m_DistanceUpperCalibrationPoint_90deg_mm - this.m_DistanceLowerCalibrationPoint_90deg_mm) < 0.001);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal double convertDepthToDistance(double theDepth_mm)
    {
      // Maps pick depth linearly to ramp distance: the upper pick depth gives 0 and the lower one
      // the full length. Example: end depths 1 and 3, ramp 200, input 2.5 gives (1.5/2)*200 = 150.
      // Depths outside the span extrapolate past the ramp ends, and equal end depths give infinity
      // or NaN.
      double rampFraction = (theDepth_mm - this.m_HighestPositionPickHeight) / (this.m_LowestPositionPickHeight - this.m_HighestPositionPickHeight);
      return rampFraction * this.LengthOfAdjustingRamp;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal bool widthAtBorderPositions(double theToolAngle_deg, out double aCurrentToolWidth_High_mm, out double aCurrentToolWidth_Low_mm)
    {
      // Both outputs start at -1, so every false return leaves them at the unset marker.
      aCurrentToolWidth_High_mm = -1.0;
      aCurrentToolWidth_Low_mm = -1.0;
      // Angles within 5 degrees of 60 use the 60 degree calibration. This branch is tested first,
      // and an angle matching no branch returns false.
      if (Math.Abs(theToolAngle_deg - 60.0) < 5.0)
      {
        if (this.is60degCalibrated())
        {
          // Evaluates the straight line through the two calibration points at distance 0 and at
          // the ramp length. Example: upper point at 20 mm with width 0.15, lower at 180 mm with
          // 0.35, ramp 200. The fractions -20/160 = -0.125 and 180/160 = 1.125 give 0.125 and
          // 0.375.
          double upperEndFraction = (0.0 - this.m_DistanceUpperCalibrationPoint_60deg_mm) / (this.m_DistanceLowerCalibrationPoint_60deg_mm - this.m_DistanceUpperCalibrationPoint_60deg_mm);
          aCurrentToolWidth_High_mm = this.m_MillingWidthUpper_60deg_mm + upperEndFraction * (this.m_MillingWidthLowest_60deg_mm - this.m_MillingWidthUpper_60deg_mm);
          double lowerEndFraction = (this.LengthOfAdjustingRamp - this.m_DistanceUpperCalibrationPoint_60deg_mm) / (this.m_DistanceLowerCalibrationPoint_60deg_mm - this.m_DistanceUpperCalibrationPoint_60deg_mm);
          aCurrentToolWidth_Low_mm = this.m_MillingWidthUpper_60deg_mm + lowerEndFraction * (this.m_MillingWidthLowest_60deg_mm - this.m_MillingWidthUpper_60deg_mm);
          return true;
        }
        return false;
      }
      if (Math.Abs(theToolAngle_deg - 90.0) < 5.0)
      {
        if (this.is90degCalibrated())
        {
          // Same interpolation, using the 90 degree points.
          double upperEndFraction = (0.0 - this.m_DistanceUpperCalibrationPoint_90deg_mm) / (this.m_DistanceLowerCalibrationPoint_90deg_mm - this.m_DistanceUpperCalibrationPoint_90deg_mm);
          aCurrentToolWidth_High_mm = this.m_MillingWidthUpper_90deg_mm + upperEndFraction * (this.m_MillingWidthLowest_90deg_mm - this.m_MillingWidthUpper_90deg_mm);
          double lowerEndFraction = (this.LengthOfAdjustingRamp - this.m_DistanceUpperCalibrationPoint_90deg_mm) / (this.m_DistanceLowerCalibrationPoint_90deg_mm - this.m_DistanceUpperCalibrationPoint_90deg_mm);
          aCurrentToolWidth_Low_mm = this.m_MillingWidthUpper_90deg_mm + lowerEndFraction * (this.m_MillingWidthLowest_90deg_mm - this.m_MillingWidthUpper_90deg_mm);
          return true;
        }
        return false;
      }
      // Angles near 0 or 180 degrees are treated as cylindrical tools.
      if (Math.Abs(theToolAngle_deg - 180.0) < 5.0 || Math.Abs(theToolAngle_deg - 0.0) < 5.0)
      {
        // Delegating to the 90 degree branch recurses only one level, since that branch does not
        // call back in.
        if (this.m_DeriveCylindricalFrom90deg)
          return this.widthAtBorderPositions(90.0, out aCurrentToolWidth_High_mm, out aCurrentToolWidth_Low_mm);
        if (this.IsDepthWellDefined)
        {
          // Without derivation, the depth calibration is used, and the outputs are depths at the
          // two ramp ends rather than widths.
          double upperEndFraction = (0.0 - this.m_DistanceUpperPoint_Depth_mm) / (this.m_DistanceLowerPoint_Depth_mm - this.m_DistanceUpperPoint_Depth_mm);
          aCurrentToolWidth_High_mm = this.m_DepthUpperPoint_mm + upperEndFraction * (this.m_DepthLowerPoint_mm - this.m_DepthUpperPoint_mm);
          double lowerEndFraction = (this.LengthOfAdjustingRamp - this.m_DistanceUpperPoint_Depth_mm) / (this.m_DistanceLowerPoint_Depth_mm - this.m_DistanceUpperPoint_Depth_mm);
          aCurrentToolWidth_Low_mm = this.m_DepthUpperPoint_mm + lowerEndFraction * (this.m_DepthLowerPoint_mm - this.m_DepthUpperPoint_mm);
          return true;
        }
        return false;
      }
      return false;
    }
  }
}

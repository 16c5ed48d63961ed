/*
 * Holds the taught geometry and calibration of an adjuster ramp, a sloped block whose two ends are
 * given as X/Y positions with a pick depth at each end. A property grid edits the values through
 * the DisplayName, Category, Browsable and ReadOnly attributes, and XmlSerializer stores them,
 * controlled by XmlIgnore and the ShouldSerialize and Specified members. A depth along the ramp is
 * a straight-line interpolation between the two end pick depths over LengthOfAdjustingRamp. For
 * 60° and 90° tools, and for 2.5D depth, two measurements taken at two distances from the upper
 * end form a line. computeMinMaxValues extends that line to distance 0 and to the full ramp length
 * to give the range of reachable widths. The constructor sets every calibration value to -1, and
 * the calibration checks treat -1 as "not taught".
 */
using System;
using GALDELIO.CPro2DBase.Machines;
using System.ComponentModel;
using System.Xml.Serialization;
using GALDELIO.Pritalio.Machines.Enumerations;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Computed values such as the length, the calculated offsets, the milling depths and the
    /// checks read the fields on each access. The four Min/MaxPossibleWidth values are the
    /// exception: they change only when computeMinMaxValues runs, so after a calibration edit they
    /// stay stale until it is called again.
    /// </summary>
    public class PritalioSettings_AdjusterRamp
    {
        
        
        #region private fields
        
        /// <summary>
        /// Lower ramp end, in machine X/Y (mm), with the pick depth there. LengthOfAdjustingRamp
        /// and the depth-to-distance interpolation use these values as the "low" end.
        /// </summary>
        private double m_LowestPositionX;
        private double m_LowestPositionY;
        private double m_LowestPositionPickHeight;

        /// <summary>
        /// Upper ramp end. Distances along the ramp are measured from this point, so distance 0 is
        /// here and distance LengthOfAdjustingRamp is at the lower end.
        /// </summary>
        private double m_HighestPositionX;
        private double m_HighestPositionY;
        private double m_HighestPositionPickHeight;

        /// <summary>
        /// Shown as "Pick Up Depth" and "Drop Depth". IsRampWellDefined requires BlockHeight &gt;
        /// DropHeight &gt; 0.
        /// </summary>
        private double m_BlockHeight;
        private double m_DropHeight;
        /// <summary>
        /// Drop-down area width and whole-block width, defaulting to 10 mm and 25 mm. The shown
        /// code only stores and copies them.
        /// </summary>
        private double m_WidthOfDropDownArea_mm;
        private double m_WidthOfWholeBlock_mm;
        private double m_DeriveCylindricalFrom90degWidthEquivalent_mm;
        private double m_DeriveCylindrical_FactorForDiameterInclusion;
        /// <summary>
        /// When true, widthAtBorderPositions answers 0° and 180° (cylindrical) requests with the
        /// 90° calibration instead of the depth calibration.
        /// </summary>
        private bool   m_DeriveCylindricalFrom90deg;
        /// <summary>
        /// Not written to XML, but DeepCopy carries it over.
        /// </summary>
        private double m_WaitingAfterDropping_Sec;
        
        private double m_OffsetLayingDownTool_mm;

        /// <summary>
        /// Records the vacuum setting in use during teaching. It starts at the enum's default
        /// value.
        /// </summary>
        private GALDELIO.CPro2DBase.Machines.Enumerations.ActivityState m_VacuumStateAtTeaching;


        private double m_OffsetUpwardMovingWhenClosingClamp_mm;
        private double m_AdditionalOffsetDrillingTools_mm;
        /// <summary>
        /// Copper thickness present during teaching. The 90° milling depths and both calculated
        /// clamp offsets add it to half a measured width. -1 means it has not been set.
        /// </summary>
        private double m_TeachingCopperThickness_mm;

        /// <summary>
        /// 60° calibration: milling widths measured at two points and the distances of those points
        /// from the upper ramp end. -1 means not taught.
        /// </summary>
        private double m_MillingWidthLowest_60deg_mm;
        private double m_MillingWidthUpper_60deg_mm;
        private double m_DistanceLowerCalibrationPoint_60deg_mm;
        private double m_DistanceUpperCalibrationPoint_60deg_mm;

        /// <summary>
        /// 90° calibration, laid out like the 60° one. PeakFrustum_mm is subtracted when a width is
        /// turned into a milling depth.
        /// </summary>
        private double m_MillingWidthLowest_90deg_mm;
        private double m_PeakFrustum_mm;
        private double m_MillingWidthUpper_90deg_mm;
        private double m_DistanceLowerCalibrationPoint_90deg_mm;
        private double m_DistanceUpperCalibrationPoint_90deg_mm;

        /// <summary>
        /// 2.5D depth calibration: depths measured at two distances from the upper ramp end. -1
        /// means not taught.
        /// </summary>
        private double m_DistanceLowerPoint_Depth_mm;
        private double m_DistanceUpperPoint_Depth_mm;
        private double m_DepthUpperPoint_mm;
        private double m_DepthLowerPoint_mm;
        private System.Double myDepthBelowCopper;

        /// <summary>
        /// Values for the tool that is loaded right now. None of them is written to XML, and two of
        /// the setters raise PropertyChanged.
        /// </summary>
        private double m_HeightAdjustmentForCurrentlyLoadedTool_mm;
        private double m_LastUsedDistanceForAdjusting_mm;
        private double m_LayDownDepthForCurrentlyLoadedTool_mm;
        
        /// <summary>
        /// Reachable width range per tool angle, filled by computeMinMaxValues. The value stays -1
        /// while that angle is not calibrated.
        /// </summary>
        private double m_MinPossibleWidthFor60deg;
        private double m_MinPossibleWidthFor90deg;
        private double m_MaxPossibleWidthFor60deg;
        private double m_MaxPossibleWidthFor90deg;

        private double m_WantedHeight;

        /// <summary>
        /// Half-width of the angle bands in widthAtBorderPositions, in degrees. For example, 57°
        /// falls in the 60° band, while 65° does not, because |65-60| &lt; 5 is false.
        /// </summary>
        private const double myToleranceDeg = 5d;

        #endregion


        #region constructor

        /// <summary>
        /// On a fresh instance every X/Y is 0, so the ramp length is 0. BlockHeight and DropHeight
        /// are both 0, so IsRampWellDefined is false until the positions and heights have been
        /// taught.
        /// </summary>
        public PritalioSettings_AdjusterRamp()
        {
            m_BlockHeight = 0;
            m_HighestPositionPickHeight = 0;
            m_HighestPositionX = 0;
            m_HighestPositionY = 0;
            m_LowestPositionPickHeight = 2;
            m_LowestPositionX = 0;
            m_LowestPositionY = 0;
            m_WantedHeight = 0;
            m_DropHeight = 0;
            m_WaitingAfterDropping_Sec = 0;
            m_OffsetLayingDownTool_mm = 0;
            m_HeightAdjustmentForCurrentlyLoadedTool_mm = 0;
            m_LayDownDepthForCurrentlyLoadedTool_mm = 0;
            // -1 here and in the calibration fields below marks "not set". is60degCalibrated,
            // is90degCalibrated and the min/max computation rely on it.
            m_LastUsedDistanceForAdjusting_mm = -1;
            m_MinPossibleWidthFor60deg = -1;
            m_MinPossibleWidthFor90deg = -1;
            m_MaxPossibleWidthFor60deg = -1;
            m_MaxPossibleWidthFor90deg = -1;
            m_DistanceLowerCalibrationPoint_60deg_mm = -1;
            m_DistanceLowerCalibrationPoint_90deg_mm = -1;
            m_DistanceLowerPoint_Depth_mm = -1;
            m_DistanceUpperCalibrationPoint_60deg_mm = -1;
            m_DistanceUpperCalibrationPoint_90deg_mm = -1;
            m_DistanceUpperPoint_Depth_mm = -1;
            m_MillingWidthLowest_60deg_mm = -1;
            m_MillingWidthLowest_90deg_mm = -1;
            m_DepthLowerPoint_mm = -1;
            m_MillingWidthUpper_60deg_mm = -1;
            m_MillingWidthUpper_90deg_mm = -1;
            m_DepthUpperPoint_mm = -1;
            m_PeakFrustum_mm = 0.03;
            m_OffsetUpwardMovingWhenClosingClamp_mm = 1;
            m_AdditionalOffsetDrillingTools_mm = 0;
            m_TeachingCopperThickness_mm = -1;
            // Cylindrical requests use the 90° calibration by default.
            m_DeriveCylindricalFrom90deg = true;
            m_DeriveCylindricalFrom90degWidthEquivalent_mm = 0.2;
            m_DeriveCylindrical_FactorForDiameterInclusion = 1;
            m_WidthOfDropDownArea_mm = 10;
            m_WidthOfWholeBlock_mm = 25;
            m_VacuumStateAtTeaching = default(GALDELIO.CPro2DBase.Machines.Enumerations.ActivityState);
            // Set through the property rather than the field. The effect is the same, because that
            // setter only assigns.
            DepthBelowCopper = 0.03;
        }

        /// <summary>
        /// Fixed label, used wherever the object is turned into text, for example as a grid or list
        /// caption.
        /// </summary>
        public override string ToString()
        {
            return "Adjuster ramp";
        }


        #region public properties

        //property for complete setting window

        [DisplayName("Lower Position X (mm)")]
        [Category("(06) Lower Position")]
        public double LowestPositionX
        {
            get { return m_LowestPositionX; }
            set { m_LowestPositionX = value; }
        }

        [DisplayName("Lower Position Y (mm)")]
        [Category("(06) Lower Position")]
        public double LowestPositionY
        {
            get { return m_LowestPositionY; }
            set { m_LowestPositionY = value; }
        }

        /// <summary>
        /// Pick depth at the lower end, relative to the milling depth limiter. The interpolations
        /// take it as the value at distance LengthOfAdjustingRamp.
        /// </summary>
        [DisplayName("Lower Position Depth (mm)")]
        [Category("(06) Lower Position")]
        [Description("The value describes at which depth in mm the tool is being picked w.r.t. the milling depth limiter")]
        public double LowestPositionPickHeight_mm
        {
            get { return m_LowestPositionPickHeight; }
            set { m_LowestPositionPickHeight = value; }
        }



        [DisplayName("Upper Position X (mm)")]
        [Category("(05) Upper Position")]
        public double HighestPositionX
        {
            get { return m_HighestPositionX; }
            set { m_HighestPositionX = value; }
        }

        [DisplayName("Upper Position Y (mm)")]
        [Category("(05) Upper Position")]
        public double HighestPositionY
        {
            get { return m_HighestPositionY; }
            set { m_HighestPositionY = value; }
        }

        /// <summary>
        /// Pick depth at the upper end, taken as the value at distance 0. IsRampWellDefined
        /// requires it to be smaller than the lower-end depth.
        /// </summary>
        [DisplayName("Upper Position Depth (mm)")]
        [Category("(05) Upper Position")]
        [Description("The value describes at which depth in mm the tool is being picked w.r.t. the milling depth limiter")]
        public double HighestPositionPickHeight_mm
        {
            get { return m_HighestPositionPickHeight; }
            set { m_HighestPositionPickHeight = value; }
        }


        [DisplayName("Pick Up Depth (mm)")]
        [Category("(01) Main")]
        public double BlockHeight
        {
            get { return m_BlockHeight; }
            set { m_BlockHeight = value; }
        }


        [DisplayName("Drop Depth (mm)")]
        [Category("(01) Main")]
        public double DropHeight
        {
            get { return m_DropHeight; }
            set { m_DropHeight = value; }
        }

        [DisplayName("Width Of Drop Down Area (mm)")]
        [Category("(01) Main")]
        public double WidthOfDropDownArea_mm
        {
            get { return m_WidthOfDropDownArea_mm; }
            set { m_WidthOfDropDownArea_mm = value; }
        }

        [DisplayName("Width Of Whole Block (mm)")]
        [Category("(01) Main")]
        public double WidthOfWholeBlock_mm
        {
            get { return m_WidthOfWholeBlock_mm; }
            set { m_WidthOfWholeBlock_mm = value; }
        }



        [DisplayName("Derive Cylindrical From 90 degree: Width equivalent (mm)")]
        [Category("(01) Main")]
        public double DeriveCylindricalFrom90degWidthEquivalent_mm
        {
            get { return m_DeriveCylindricalFrom90degWidthEquivalent_mm; }
            set { m_DeriveCylindricalFrom90degWidthEquivalent_mm = value; }
        }

       
         /// <summary>
         /// Returns true only when the width equivalent is positive. The empty setter lets a
         /// serializer assign it with no effect.
         /// </summary>
         [XmlIgnore]
         [Browsable(false)]
        public bool DeriveCylindricalTo90degWidthEquivalent_mmSpecified
        {
            get { return (this.m_DeriveCylindricalFrom90degWidthEquivalent_mm > 0); }
            set {}
        }


        [DisplayName("Derive Cylindrical: Factor For Diameter Inclusion")]
        [Category("(01) Main")]
        public double DeriveCylindrical_FactorForDiameterInclusion
        {
            get { return m_DeriveCylindrical_FactorForDiameterInclusion; }
            set { m_DeriveCylindrical_FactorForDiameterInclusion = value; }
        }

        [DisplayName("Derive Cylindrical From 90 degree settings")]
        [Category("(01) Main")]
        public bool DeriveCylindricalFrom90deg
        {
            get { return m_DeriveCylindricalFrom90deg; }
            set { m_DeriveCylindricalFrom90deg = value; }
        }



        /// <summary>
        /// Hidden from the grid and left out of XML, so a loaded instance keeps its constructor
        /// value of 0.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Category("(01) Main")]
        public double WaitingAfterDropping_Sec
        {
            get { return m_WaitingAfterDropping_Sec; }
            set { m_WaitingAfterDropping_Sec = value; }
        }


        /// <summary>
        /// Kept as a hidden, read-only-to-XML entry point. The getter always returns 0 and
        /// ToolPeakDropValue_mmSpecified always returns false, so it is never written. When a
        /// stored element of this name is read, the setter zeroes OffsetLayingDownTool_mm and puts
        /// the value into OffsetUpwardMovingWhenClosingClamp_mm.
        /// </summary>
        [DisplayName("Offset for Laying Down Tool (mm)")]
        [Browsable(false)]
        [Description("If you have a higher value the tool will be dropped further above:vALID FOR ALL TOOLS")]
        [Category("(01) Main")]
        public double ToolPeakDropValue_mm
        {
            get {  return 0; }
            set { m_OffsetLayingDownTool_mm = 0; m_OffsetUpwardMovingWhenClosingClamp_mm = value;}
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool ToolPeakDropValue_mmSpecified
        {
            get {  return false; }
            set { }
        }


        [DisplayName("Offset for Laying Down Tool (mm)")]
        [Category("(01) Main")]
        [Description("If you have a higher value the tool will be dropped further above:vALID FOR ALL TOOLS")]
        public double OffsetLayingDownTool_mm
        {
            get { return m_OffsetLayingDownTool_mm; }
            set { m_OffsetLayingDownTool_mm = value; }
        }



        [DisplayName("Vacuum State At Teaching")]
        [Category("(01) Main")]
        [Description("Stores whether vacuum was switched on or off during teaching." +
                    "Normally it should be on for machines with vacuum table and off for machines without")]
        public GALDELIO.CPro2DBase.Machines.Enumerations.ActivityState VacuumStateAtTeaching
        {
            get { return m_VacuumStateAtTeaching; }
            set { m_VacuumStateAtTeaching = value; }
        }


        [DisplayName("Offset for Tool Movement when closing clamp (mm)")]
        [Category("(01) Main")]
        [Description("The higher this value, the higher the drilling tool moves when picking up again " )]
        public double OffsetUpwardMovingWhenClosingClamp_mm
        {
            get { return m_OffsetUpwardMovingWhenClosingClamp_mm; }
            set { m_OffsetUpwardMovingWhenClosingClamp_mm = value; }
        }

		
		//In contrary to its name, this is the difference between highest position and current movement height.

		[DisplayName("Offset (Calculated from Upper) for Tool Movement when closing clamp (mm)")]
        [Category("(01) Main")]
        [Description("The higher this value, the higher the drilling tool moves when picking up again ")]
        [XmlIgnore]
        public double CalculatedOffsetUpwardMovingWhenClosingClamp_Upper_mm
        {
            get { 
                
                
                // Tip depth of a 90° tool at the upper calibration point: teaching copper
                // thickness plus half the measured upper width.
                double adjust = m_TeachingCopperThickness_mm + 0.5 * m_MillingWidthUpper_90deg_mm;


                // Interpolates the pick depth at the upper 90° calibration distance. For example,
                // with upper depth 0, lower depth 2, length 200 and distance 50, the result is
                // 0.5. With copper 0.035 and width 0.2, adjust is 0.135, so the property returns
                // 0.365. With a ramp length of 0 the double division gives Infinity or NaN and
                // does not throw.
                double currentAdjustmentHeight = m_HighestPositionPickHeight + m_DistanceUpperCalibrationPoint_90deg_mm / this.LengthOfAdjustingRamp * (m_LowestPositionPickHeight - m_HighestPositionPickHeight);

                return currentAdjustmentHeight - adjust;
            }
            
        }


        [DisplayName("Offset (Calculated from Lower) for Tool Movement when closing clamp (mm)")]
        [Category("(01) Main")]
        [Description("The higher this value, the higher the drilling tool moves when picking up again ")]
        [XmlIgnore]
        public double CalculatedOffsetUpwardMovingWhenClosingClamp_Lower_mm
        {
            get {


                    // Same calculation as the upper variant, but with the lowest 90° width and the
                    // lower calibration distance. Unset -1 values go into the arithmetic as they
                    // are.
                    double adjust = m_TeachingCopperThickness_mm + 0.5 * m_MillingWidthLowest_90deg_mm;


                    double currentAdjustmentHeight = m_HighestPositionPickHeight + m_DistanceLowerCalibrationPoint_90deg_mm / this.LengthOfAdjustingRamp * (m_LowestPositionPickHeight - m_HighestPositionPickHeight);

                    return currentAdjustmentHeight - adjust;
                }
        }
        

        [DisplayName("Offset for Long Tools Laying Down (mm)")]
        [Category("(01) Main")]
        [Description("A higher value leads to the long tools being dropped higher above.")]
        public double AdditionalOffsetDrillingTools_mm
        {
            get { return m_AdditionalOffsetDrillingTools_mm; }
            set { m_AdditionalOffsetDrillingTools_mm = value; }
        }


        /// <summary>
        /// Writes the value to XML only when its magnitude exceeds 0.001 mm. When the element is
        /// missing on load, the constructor default of 0 stays.
        /// </summary>
        public bool ShouldSerializeAdditionalOffsetDrillingTools_mm()
        {
            return (System.Math.Abs(m_AdditionalOffsetDrillingTools_mm) > 0.001);
        }


        /// <summary>
        /// Placeholder that reads as 0 and ignores writes. Because its ShouldSerialize method
        /// returns false, it is never written to XML.
        /// </summary>
        [DisplayName("Offset Closing Clamp With Floating Depth Limiter (mm)")]
        [Category("(01) Main")]
        [Browsable(false)]
        [Description("A lower value leads to the long tools being dropped higher above.")]
        public double OffsetClosingClampFloatingLimiter_mm
        {
            get { return 0; } 
            set { } //!! has to be kept here for the settings to open without an exception..
        }

        
        public bool ShouldSerializeOffsetClosingClampFloatingLimiter_mm()
        {
            return false;
        }


        /// <summary>
        /// Hidden and never written to XML. A stored value of this name is redirected on load into
        /// AdditionalOffsetDrillingTools_mm.
        /// </summary>
        [DisplayName("Press Down Deph Margin (mm)")]
        [Category("(01) Main")]
        [Browsable(false)]
        [Description("Value at which the head presses down if limiter is on the ramp")]
        public double PressDownDepthMargin_mm
        {
            get { return 0;}
            set{AdditionalOffsetDrillingTools_mm = value;}
        }

        public bool ShouldSerializePressDownDepthMargin_mm()
        {
            return false;
        }


        /// <summary>
        /// Straight-line distance between the two ramp ends in the X/Y plane. For example, (0,0) to
        /// (60,80) gives 100, which still fails IsRampWellDefined because that check requires more
        /// than 100.
        /// </summary>
        [DisplayName("Length Of Adjuster Ramp (mm)")]
        [Category("(01) Main")]
        public double LengthOfAdjustingRamp
        {
            get { return Math.Sqrt(Math.Pow(m_HighestPositionY - m_LowestPositionY, 2) + Math.Pow(m_HighestPositionX - m_LowestPositionX, 2)); }
             //nur getter,da readonly!
        }

        


        #endregion

        #endregion                

        
        
        #region 60 and 90 degree teaching



            [DisplayName("Teaching Copper thickness (mm)")]
            [Category("(01) Main")]
            [Description("Copper thickness of the material that was inserted when the ramp teaching was made")]
            public double TeachingCopperThickness_mm
            {
                get { return m_TeachingCopperThickness_mm; }
                set { m_TeachingCopperThickness_mm = value; }
            }




            /// <summary>
            /// The grid shows the 60° width pair next to the distances at which each width was
            /// measured. Is60DegWellDefined expects the lower width to be the larger one.
            /// </summary>
            [DisplayName("Milling Width At Lower Pos(mm)")]
            [Category("(02) Milling Width Calibration 60 Degree Tools")]
            public double MillingWidthLowest_60deg_mm
            {
                get { return m_MillingWidthLowest_60deg_mm; }
                set { m_MillingWidthLowest_60deg_mm = value; }
            }

            [DisplayName("Milling Width At Upper Pos(mm)")]
            [Category("(02) Milling Width Calibration 60 Degree Tools")]
            public double MillingWidthUpper_60deg_mm
            {
                get { return m_MillingWidthUpper_60deg_mm; }
                set { m_MillingWidthUpper_60deg_mm = value; }
            }

            [DisplayName("Distance Of Lower Calibration Point(mm)")]
            [Category("(02) Milling Width Calibration 60 Degree Tools")]
            public double DistanceLowerCalibrationPoint_60deg_mm
            {
                get { return m_DistanceLowerCalibrationPoint_60deg_mm; }
                set { m_DistanceLowerCalibrationPoint_60deg_mm = value; }
            }

            [DisplayName("Distance Of Upper Calibration Point(mm)")]
            [Category("(02) Milling Width Calibration 60 Degree Tools")]
            public double DistanceUpperCalibrationPoint_60deg_mm
            {
                get { return m_DistanceUpperCalibrationPoint_60deg_mm; }
                set { m_DistanceUpperCalibrationPoint_60deg_mm = value; }
            }
            

            [DisplayName("Milling Width At Lower Pos(mm)")]
            [Category("(03) Milling Width Calibration 90 Degree Tools")]
            public double MillingWidthLowest_90deg_mm
            {
                get { return m_MillingWidthLowest_90deg_mm; }
                set { m_MillingWidthLowest_90deg_mm = value; }
            }
            /// <summary>
            /// Turns a measured 90° width into a cutting depth: for a 90° V tool the depth equals
            /// half the width, plus copper, minus the frustum. For example, 0.3 wide with 0.035
            /// copper and 0.03 frustum gives 0.15 + 0.035 - 0.03 = 0.155. An unset width returns
            /// -1.
            /// </summary>
            [DisplayName("Milling Depth At Lower Pos(mm)")]
            [Category("(03) Milling Width Calibration 90 Degree Tools")]
            public double MillingDepthLowest_90_deg_mm
            {
                get
                {
                    if (m_MillingWidthLowest_90deg_mm < 0)
                        return -1;

                    return 0.5 * m_MillingWidthLowest_90deg_mm + this.m_TeachingCopperThickness_mm - m_PeakFrustum_mm;
                }
            }

            /// <summary>
            /// Upper-point counterpart of MillingDepthLowest_90_deg_mm, with the same formula and
            /// the same -1 result for an unset width.
            /// </summary>
            [DisplayName("Milling Depth At Upper Pos(mm)")]
            [Category("(03) Milling Width Calibration 90 Degree Tools")]
            public double MillingDepthUpper_90_deg_mm
            {
                get 
                {
                    if (m_MillingWidthUpper_90deg_mm < 0)
                        return -1;

                    return 0.5 * m_MillingWidthUpper_90deg_mm + this.m_TeachingCopperThickness_mm - m_PeakFrustum_mm; 
                }
            }
            /// <summary>
            /// Not written to XML, so every loaded instance starts from the constructor's 0.03.
            /// DeepCopy still copies the current value.
            /// </summary>
            [XmlIgnore]
            [DisplayName("Tool peak frustum value (mm)")]
            [Category("(03) Milling Width Calibration 90 Degree Tools")]
            public double PeakFrustum_mm
            {
                get { return m_PeakFrustum_mm; }
                set { m_PeakFrustum_mm = value; }
            }

            [DisplayName("Milling Width At Upper Pos(mm)")]
            [Category("(03) Milling Width Calibration 90 Degree Tools")]
            public double MillingWidthUpper_90deg_mm
            {
                get { return m_MillingWidthUpper_90deg_mm; }
                set { m_MillingWidthUpper_90deg_mm = value; }
            }

            [DisplayName("Distance Of Lower Calibration Point(mm)")]
            [Category("(03) Milling Width Calibration 90 Degree Tools")]
            public double DistanceLowerCalibrationPoint_90deg_mm
            {
                get { return m_DistanceLowerCalibrationPoint_90deg_mm; }
                set { m_DistanceLowerCalibrationPoint_90deg_mm = value; }
            }

            [DisplayName("Distance Of Upper Calibration Point(mm)")]
            [Category("(03) Milling Width Calibration 90 Degree Tools")]
            public double DistanceUpperCalibrationPoint_90deg_mm
            {
                get { return m_DistanceUpperCalibrationPoint_90deg_mm; }
                set { m_DistanceUpperCalibrationPoint_90deg_mm = value; }
            }
            

        #endregion


        #region depth value fields and properties for teaching

            /// <summary>
            /// Depth calibration pair. IsDepthWellDefined requires the lower distance to be greater
            /// than the upper distance, the upper distance to be at least 0, and the lower depth to
            /// be greater than the upper depth, which must be positive.
            /// </summary>
            [DisplayName("Distance Of Lower Calibration Point(mm)")]
            [Category("(04) Milling Depth Calibration")]
            public double DistanceLowerPoint_Depth_mm
            {
                get { return m_DistanceLowerPoint_Depth_mm; }
                set { m_DistanceLowerPoint_Depth_mm = value; }
            }

            [DisplayName("Distance Of Upper Calibration Point(mm)")]
            [Category("(04) Milling Depth Calibration")]
            public double DistanceUpperPoint_Depth_mm
            {
                get { return m_DistanceUpperPoint_Depth_mm; }
                set { m_DistanceUpperPoint_Depth_mm = value; }
            }

            [DisplayName("Depth at Upper Calibration Point(mm)")]
            [Category("(04) Milling Depth Calibration")]
            public double DepthUpperPoint_mm
            {
                get { return m_DepthUpperPoint_mm; }
                set { m_DepthUpperPoint_mm = value; }
            }

            [DisplayName("Depth at lower Calibration Point(mm)")]
            [Category("(04) Milling Depth Calibration")]
            public double DepthLowerPoint_mm
            {
                get { return m_DepthLowerPoint_mm; }
                set { m_DepthLowerPoint_mm = value; }
            }


            /// <summary>
            /// Default depth applied to end mills that are not calibrated. It starts at 0.03 mm.
            /// </summary>
            [DisplayName("Default depth for end mills (mm)")]
            [Category("(04) Milling Depth Calibration")]
            [Description("This is the default end mill depth. It is for uncalibrated end mills only. The real depth my vary up to ±15 µm.")]
            public double DepthBelowCopper
            {
                get { return this.myDepthBelowCopper; }
                set { this.myDepthBelowCopper = value; }
            }

        #endregion
               

        #region

        [XmlIgnore]
        [ReadOnly(true)]
        [DisplayName("Height Adjustment For Currently Loaded Tool (mm))")]
        [Category("(07) Current values for active tool")]
        public double HeightAdjustmentForCurrentlyLoadedTool_mm
        {
            // Every assignment raises PropertyChanged with empty EventArgs, even when the value
            // does not change. Internal listeners get no indication of which property changed.
            get { return m_HeightAdjustmentForCurrentlyLoadedTool_mm; }
            set 
            { 
                m_HeightAdjustmentForCurrentlyLoadedTool_mm = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new EventArgs());
            }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [DisplayName("Used Distance For Adjustment For Currently Loaded Tool (mm))")]
        [Category("(07) Current values for active tool")]
        public double LastUsedDistanceForAdjusting_mm
        {
            // Unlike the two neighbouring current-tool values, this setter raises no event.
            get { return m_LastUsedDistanceForAdjusting_mm; }
            set { m_LastUsedDistanceForAdjusting_mm = value; }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [DisplayName("Lay Down Depth For Currently Loaded Tool (mm))")]
        [Category("(07) Current values for active tool")]
        public double LayDownDepthForCurrentlyLoadedTool_mm
        {
            // Raises the same PropertyChanged event as HeightAdjustmentForCurrentlyLoadedTool_mm,
            // so a listener cannot tell the two apart.
            get { return m_LayDownDepthForCurrentlyLoadedTool_mm; }
            set 
            { 
                m_LayDownDepthForCurrentlyLoadedTool_mm = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new EventArgs());
            }
        }

        //readonly values calculated with adjustments

        [XmlIgnore]
        [ReadOnly(true)]
        [DisplayName("Smallest possible milling width for 60 deg tools (mm)")]
        [Category("(08) Possible Values")]
        public double MinPossibleWidthFor60deg
        {
            // ReadOnly only in the grid. Code writes it through this setter in
            // computeMinMaxValues, or through the field directly when it is passed as an out
            // argument.
            get { return m_MinPossibleWidthFor60deg; }
            set { m_MinPossibleWidthFor60deg = value; }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [DisplayName("Smallest possible milling width for 90 deg tools (mm)")]
        [Category("(08) Possible Values")]
        public double MinPossibleWidthFor90deg
        {
            get { return m_MinPossibleWidthFor90deg; }
            set { m_MinPossibleWidthFor90deg = value; }
        }

          [XmlIgnore]
        [ReadOnly(true)]
        [DisplayName("Largest possible milling width for 60 deg tools (mm)")]
        [Category("(08) Possible Values")]
        public double MaxPossibleWidthFor60deg
        {
            get { return m_MaxPossibleWidthFor60deg; }
            set { m_MaxPossibleWidthFor60deg = value; }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [DisplayName("Largest possible milling width for 90 deg tools (mm)")]
        [Category("(08) Possible Values")]
        public double MaxPossibleWidthFor90deg
        {
            get { return m_MaxPossibleWidthFor90deg; }
            set { m_MaxPossibleWidthFor90deg = value; }
        }



        //reine lese variable für die userinput only gui!
        [XmlIgnore]
        [Browsable(false)]
        [Category("(09) Values To Reach")]
        public double WantedHeight
        {
            // Hidden from the grid and not written to XML. In the shown code it is only stored and
            // copied.
            get { return m_WantedHeight; }
            set { m_WantedHeight = value; }
        }




        #endregion




        #region consistency checks
        /// <summary>
        /// makes an ability check for the given settings, returns true if possible
        /// </summary>
        [Category("(10) Verification")]
        [DisplayName("Is ramp well defined")]
        public bool IsRampWellDefined
        {
            // All four conditions must hold: pick depth > drop depth, drop depth > 0, lower-end
            // pick depth > upper-end pick depth, and ramp length > 100 mm. The default instance
            // fails at the first check, because 0 <= 0.
            get 
            {
                if(m_BlockHeight <= m_DropHeight)
                    return false;

                if( m_DropHeight <= 0)
                    return false;

                if( m_LowestPositionPickHeight <= m_HighestPositionPickHeight)
                    return false;

                if(LengthOfAdjustingRamp <=100)
                    return false;

                
                return true;

            }

        }


        [Category("(10) Verification")]
        [DisplayName("Is 60 degrees well defined")]
        public bool Is60DegWellDefined
        {
            // Stricter than is60degCalibrated. The lower point must lie further down the ramp than
            // the upper point (upper distance at least 0), and the width must grow going down
            // (upper width greater than 0).
            get 
            { 
                if(m_DistanceLowerCalibrationPoint_60deg_mm <= m_DistanceUpperCalibrationPoint_60deg_mm)
                    return false;

                if(m_DistanceUpperCalibrationPoint_60deg_mm < 0)
                    return false;

                if(m_MillingWidthLowest_60deg_mm <= m_MillingWidthUpper_60deg_mm)
                    return false;

                if(m_MillingWidthUpper_60deg_mm <= 0)
                    return false;

                return true ;

            }

        }


        [Category("(10) Verification")]
        [DisplayName("Is 90 degrees well defined")]
        public bool Is90DegWellDefined
        {
            // Same ordering rules as the 60° check, applied to the 90° calibration.
            get 
            {

                if( this.m_DistanceLowerCalibrationPoint_90deg_mm <= m_DistanceUpperCalibrationPoint_90deg_mm)
                    return false;

                if( m_DistanceUpperCalibrationPoint_90deg_mm < 0)
                    return false;

                if(m_MillingWidthLowest_90deg_mm <= m_MillingWidthUpper_90deg_mm)
                    return false;

                if(m_MillingWidthUpper_90deg_mm <= 0)
                    return false;

                return true;
            }

        }


        [Category("(10) Verification")]
        [DisplayName("Is Depth for 2.5D well defined")]
        public bool IsDepthWellDefined
        {
            // The default -1 depths fail at the first comparison, because -1 <= -1.
            get 
            { 
                if(m_DepthLowerPoint_mm <= m_DepthUpperPoint_mm)
                    return false;

                if( m_DistanceUpperPoint_Depth_mm < 0)
                {
                    return false;
                }

                if(m_DistanceLowerPoint_Depth_mm <= m_DistanceUpperPoint_Depth_mm)
                {
                    return false;
                }

                if( m_DepthUpperPoint_mm <= 0)
                {
                    return false;
                }
                
                return true; 

            }
        }

        #endregion


        #region events

        /// <summary>
        /// Raised only by the setters of the two current-tool values, with this object as sender. A
        /// copy made by DeepCopy starts with no subscribers.
        /// </summary>
        internal event EventHandler PropertyChanged;

        #endregion



        #region static methods


        /// <summary>
        /// copy own values to the new object
        /// </summary>
        /// <param name="theInput"></param>
        /// <param name="theOutput"></param>
        public static void DeepCopy(PritalioSettings_AdjusterRamp theInput, out PritalioSettings_AdjusterRamp theOutput)
        {
            // A null input gives a null output. Otherwise the copy starts from constructor
            // defaults and every value field listed below is copied across; since all fields are
            // value types, the two objects share no state.
            if (theInput != null)
            {
                theOutput = new PritalioSettings_AdjusterRamp();
                theOutput.m_BlockHeight = theInput.m_BlockHeight;
                theOutput.m_OffsetUpwardMovingWhenClosingClamp_mm = theInput.m_OffsetUpwardMovingWhenClosingClamp_mm;
                theOutput.m_DeriveCylindrical_FactorForDiameterInclusion = theInput.m_DeriveCylindrical_FactorForDiameterInclusion;
                theOutput.m_WidthOfWholeBlock_mm = theInput.m_WidthOfWholeBlock_mm;
                theOutput.m_HighestPositionPickHeight = theInput.m_HighestPositionPickHeight;
                theOutput.m_DeriveCylindricalFrom90degWidthEquivalent_mm = theInput.m_DeriveCylindricalFrom90degWidthEquivalent_mm;

                theOutput.m_MillingWidthUpper_60deg_mm = theInput.m_MillingWidthUpper_60deg_mm;
                theOutput.m_DistanceUpperCalibrationPoint_60deg_mm = theInput.m_DistanceUpperCalibrationPoint_60deg_mm;
                theOutput.m_PeakFrustum_mm = theInput.m_PeakFrustum_mm;


                theOutput.m_HeightAdjustmentForCurrentlyLoadedTool_mm = theInput.m_HeightAdjustmentForCurrentlyLoadedTool_mm;
                theOutput.m_DepthLowerPoint_mm = theInput.m_DepthLowerPoint_mm;

                theOutput.m_DistanceLowerCalibrationPoint_60deg_mm = theInput.m_DistanceLowerCalibrationPoint_60deg_mm;

                theOutput.m_DistanceUpperCalibrationPoint_90deg_mm = theInput.m_DistanceUpperCalibrationPoint_90deg_mm;

                theOutput.m_WidthOfDropDownArea_mm = theInput.m_WidthOfDropDownArea_mm;
                theOutput.m_AdditionalOffsetDrillingTools_mm = theInput.m_AdditionalOffsetDrillingTools_mm;
                theOutput.m_TeachingCopperThickness_mm = theInput.m_TeachingCopperThickness_mm;
                theOutput.m_LowestPositionPickHeight = theInput.m_LowestPositionPickHeight;

                theOutput.m_DeriveCylindricalFrom90deg = theInput.m_DeriveCylindricalFrom90deg;
                theOutput.m_DropHeight = theInput.m_DropHeight;

                theOutput.m_DistanceUpperPoint_Depth_mm = theInput.m_DistanceUpperPoint_Depth_mm;
                theOutput.m_WaitingAfterDropping_Sec = theInput.m_WaitingAfterDropping_Sec;

                theOutput.m_HighestPositionY = theInput.m_HighestPositionY;
                theOutput.m_DistanceLowerPoint_Depth_mm = theInput.m_DistanceLowerPoint_Depth_mm;

                theOutput.m_LowestPositionX = theInput.m_LowestPositionX;
                theOutput.m_DepthUpperPoint_mm = theInput.m_DepthUpperPoint_mm;

                theOutput.m_HighestPositionX = theInput.m_HighestPositionX;
                theOutput.m_LowestPositionY = theInput.m_LowestPositionY;
                theOutput.m_WantedHeight = theInput.m_WantedHeight;
                theOutput.m_MillingWidthLowest_60deg_mm = theInput.m_MillingWidthLowest_60deg_mm;

                theOutput.m_MillingWidthLowest_90deg_mm = theInput.m_MillingWidthLowest_90deg_mm;

                theOutput.m_OffsetLayingDownTool_mm = theInput.m_OffsetLayingDownTool_mm;

                theOutput.m_MillingWidthUpper_90deg_mm = theInput.m_MillingWidthUpper_90deg_mm;
                theOutput.m_DistanceLowerCalibrationPoint_90deg_mm = theInput.m_DistanceLowerCalibrationPoint_90deg_mm;

                theOutput.m_LayDownDepthForCurrentlyLoadedTool_mm = theInput.m_LayDownDepthForCurrentlyLoadedTool_mm;
                theOutput.m_VacuumStateAtTeaching = theInput.m_VacuumStateAtTeaching;
                theOutput.myDepthBelowCopper = theInput.myDepthBelowCopper;

                // Runs last because it reads the calibration fields copied above. The min/max
                // values are recomputed here, not copied.
                theOutput.computeMinMaxValues();
            }
            else
                theOutput = null;
        }


        #endregion


        #region computation methods

        internal void checkValidity()
        {

        }

        
        /// <summary>
        /// Compute minimum and maximum width for 60 & 90 deg.
        /// </summary>
        internal void computeMinMaxValues()
        {
            // first avoid overflows in calculations that have not taken place yet...
            this.MinPossibleWidthFor60deg = -1;
            // Resetting first means an angle that fails its calibration check keeps -1 and does
            // not hold an older result.
            this.MaxPossibleWidthFor60deg = -1;
            this.MinPossibleWidthFor90deg = -1;
            this.MaxPossibleWidthFor90deg = -1;

            // The width at the upper end (distance 0) goes into Min and the width at the lower end
            // into Max. They only come out in that order when the width grows down the ramp, as
            // Is60DegWellDefined requires.
            if (is60degCalibrated())
                widthAtBorderPositions(60, out this.m_MinPossibleWidthFor60deg, out this.m_MaxPossibleWidthFor60deg);

            if (is90degCalibrated())
                widthAtBorderPositions(90, out this.m_MinPossibleWidthFor90deg, out this.m_MaxPossibleWidthFor90deg);
        }



       
            /// <summary>
            /// Needs all four 60° values to be non-negative and the two distances to differ by at
            /// least 0.001 mm, because that difference is the divisor in widthAtBorderPositions. It
            /// does not check the order of the points or that widths are positive.
            /// </summary>
            private bool is60degCalibrated()
            {
                if(m_MillingWidthUpper_60deg_mm < 0)
                     return false;

                if(m_MillingWidthLowest_60deg_mm < 0)
                     return false;

                if(m_DistanceUpperCalibrationPoint_60deg_mm  < 0)
                     return false;

                    

                if(m_DistanceLowerCalibrationPoint_60deg_mm < 0)
                     return false;

                if( Math.Abs( m_DistanceUpperCalibrationPoint_60deg_mm - m_DistanceLowerCalibrationPoint_60deg_mm)  < 0.001) //Zwei Angaben von 60 Grad nahe aneinander. Unzulässig.
                    return (false);

                return (true);
            }

            /// <summary>
            /// Same rules as is60degCalibrated, applied to the 90° values.
            /// </summary>
            private bool is90degCalibrated()
            {
                if( m_DistanceUpperCalibrationPoint_90deg_mm  < 0)
                     return false;

                if(m_MillingWidthLowest_90deg_mm < 0)
                     return false;

                if(m_MillingWidthUpper_90deg_mm < 0)
                     return false;

                if(m_DistanceLowerCalibrationPoint_90deg_mm < 0)
                     return false;

                if( Math.Abs( m_DistanceUpperCalibrationPoint_90deg_mm - m_DistanceLowerCalibrationPoint_90deg_mm)  < 0.001) //Zwei Angaben von 90 Grad nahe aneinander. Unzulässig.
                    return (false);

                return (true);
            }



        /// <summary>
        /// converts a depth of the tool on the ramp into the distance on the ramp
        /// </summary>
        /// <param name="theDepth_mm"></param>
        internal double convertDepthToDistance(double theDepth_mm)
        {
            // Fraction of the way from the upper pick depth to the lower one, scaled to the ramp
            // length. For example, with upper 0, lower 2, length 200 and depth 0.5, the fraction
            // is 0.25 and the distance is 50. The result is not clamped, so depths outside the
            // taught range give distances outside 0..length. Equal end depths divide by zero.
            double temp = (theDepth_mm- m_HighestPositionPickHeight) / (m_LowestPositionPickHeight - m_HighestPositionPickHeight);
            return temp*LengthOfAdjustingRamp;


        }
            /// <summary>
            /// returns the width of the tool wit tool position at the border 
            /// parameter a = 0 is at the end (high)
            /// parameter a = LengthOfAdjustingRamp is at the end (low)
            /// 
            /// the second - the Low, the smaller position in x,y coordinates
            /// </summary>
            internal bool widthAtBorderPositions(double theToolAngle_deg, out double aCurrentToolWidth_High_mm, out double aCurrentToolWidth_Low_mm)
            {
                // Position expressed as a fraction of the span from the upper calibration point
                // (0) to the lower one (1). Values outside 0..1 extrapolate.
                double x;

                // Set before any check so that every false return leaves both outputs at -1.
                aCurrentToolWidth_High_mm = -1;
                aCurrentToolWidth_Low_mm = -1;

                if (Math.Abs(theToolAngle_deg - 60d) < myToleranceDeg)
                {
                    if (!is60degCalibrated())
                        return false;

                    // Extends the 60° line to distance 0. For example, with upper distance 20 and
                    // width 0.2, lower distance 180 and width 0.5, and length 200: x = -20/160 =
                    // -0.125, so the high-end width is 0.1625. At the low end x = 180/160 = 1.125,
                    // giving 0.5375.
                    x = (0d - m_DistanceUpperCalibrationPoint_60deg_mm) / (m_DistanceLowerCalibrationPoint_60deg_mm - m_DistanceUpperCalibrationPoint_60deg_mm);
                    aCurrentToolWidth_High_mm = m_MillingWidthUpper_60deg_mm + x * (m_MillingWidthLowest_60deg_mm - m_MillingWidthUpper_60deg_mm);

                    x = (LengthOfAdjustingRamp - m_DistanceUpperCalibrationPoint_60deg_mm) / (m_DistanceLowerCalibrationPoint_60deg_mm - m_DistanceUpperCalibrationPoint_60deg_mm);
                    aCurrentToolWidth_Low_mm = m_MillingWidthUpper_60deg_mm + x * (m_MillingWidthLowest_60deg_mm - m_MillingWidthUpper_60deg_mm);
                    return true;
                }
                else if (Math.Abs(theToolAngle_deg - 90d) < myToleranceDeg)
                {
                    if (!is90degCalibrated())
                        return false;

                    // Same extrapolation to both ramp ends as the 60° branch, using the 90°
                    // calibration pair.
                    x = (0d - m_DistanceUpperCalibrationPoint_90deg_mm) / (m_DistanceLowerCalibrationPoint_90deg_mm - m_DistanceUpperCalibrationPoint_90deg_mm);
                    aCurrentToolWidth_High_mm = m_MillingWidthUpper_90deg_mm + x * (m_MillingWidthLowest_90deg_mm - m_MillingWidthUpper_90deg_mm);

                    x = (LengthOfAdjustingRamp - m_DistanceUpperCalibrationPoint_90deg_mm) / (m_DistanceLowerCalibrationPoint_90deg_mm - m_DistanceUpperCalibrationPoint_90deg_mm);
                    aCurrentToolWidth_Low_mm = m_MillingWidthUpper_90deg_mm + x * (m_MillingWidthLowest_90deg_mm - m_MillingWidthUpper_90deg_mm);
                    return true;
                }
                else if ((Math.Abs(theToolAngle_deg - 180d) < myToleranceDeg) || (Math.Abs(theToolAngle_deg) < myToleranceDeg))
                {
                    //Cylindrical milling - derived from the 90 degree calibration
                    if (m_DeriveCylindricalFrom90deg)
                        return widthAtBorderPositions(90d, out aCurrentToolWidth_High_mm, out aCurrentToolWidth_Low_mm);

                    // 2.5D milling, based on interpolation between lower and upper point of cutting depth.
                    if (this.IsDepthWellDefined == true)
                    {
                        //depth - interpolate
                        //+ Depth in um comes with a "+" which is correct since alarm screen is expecting +.
                        x = (0d - m_DistanceUpperPoint_Depth_mm) / (m_DistanceLowerPoint_Depth_mm - m_DistanceUpperPoint_Depth_mm);
                        // In the 2.5D case the outputs hold depths, not widths. They come from the
                        // same line through the two depth calibration points, evaluated at
                        // distance 0 and at the full ramp length.
                        aCurrentToolWidth_High_mm = m_DepthUpperPoint_mm + x * (m_DepthLowerPoint_mm - m_DepthUpperPoint_mm);

                        x = (LengthOfAdjustingRamp - m_DistanceUpperPoint_Depth_mm) / (m_DistanceLowerPoint_Depth_mm - m_DistanceUpperPoint_Depth_mm);
                        aCurrentToolWidth_Low_mm = m_DepthUpperPoint_mm + x * (m_DepthLowerPoint_mm - m_DepthUpperPoint_mm);
                        return true;
                    }
                }

                // Reached when the angle is outside every ±5° band (for example 45° or 120°), when
                // a 60° or 90° calibration is missing, or when a cylindrical request finds the
                // derive flag off and the depth calibration not well defined. With the derive flag
                // on, cylindrical requests instead return the 90° result and its calibration
                // rules.
                return false;

            }



        #endregion
    }
}

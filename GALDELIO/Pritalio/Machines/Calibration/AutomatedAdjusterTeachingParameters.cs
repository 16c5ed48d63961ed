/*
 * Holds the settings, goal ranges and measured results of an automated adjuster teaching run as a
 * set of properties with backing fields. The System.ComponentModel attributes group and label the
 * properties for a property grid, hiding or greying some of them. The XmlIgnore attributes keep
 * the end-mill settings out of XmlSerializer output. The constructor fills the fields with
 * defaults and then resets the measured results through initMeasuredValues. The only derived value
 * is the end-mill diameter, read from a DummyTools object that is built lazily from the selected
 * end-mill type and dropped whenever that type is set.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// A class holding all parameters of the automated adjuster teaching.
    /// </summary>
    public class AutomatedAdjusterTeachingParameters
    {
        /// <summary>
        /// Selected end-mill type; EndMillTool_Diameter_mm builds its tool object from this value.
        /// </summary>
        private DummyTools.DummyToolTypes m_EndMillUsedForTeaching;
        /// <summary>
        /// Cache for EndMillTool_Diameter_mm, where null means it must be rebuilt on the next read;
        /// only that getter creates it, and only the constructor and the EndMillUsedForTeaching
        /// setter clear it.
        /// </summary>
        private DummyTools m_EndMillTool = null;
        /// <summary>
        /// Both residual-circle values start at 0, are hidden from the grid and are not serialized,
        /// so only code reads or writes them.
        /// </summary>
        private double m_EndMill_ResidualCircleDiameter_mm;
        private double m_EndMill_ResidualCircleDiameterTolerance_mm;

        /// <summary>
        /// Holder numbers default to 1, 2 and 3; nothing in this class checks that they differ or
        /// are in any range.
        /// </summary>
        private int m_HolderWithMicroCutter;
        private int m_HolderWithUniCutter;
        private int m_HolderWithEndMill;

        private Point2D m_PositionOfNextLine_mm;
        private double m_DistanceBetweenLines_mm;
        private bool m_AskForConfirmations;
        private double m_UsedCopperThickness_mm;
        private double m_StartDistanceForMicroCutter_mm;
        private double m_StartDistanceForUniCutter_mm;
        private double m_StartDistanceForEndMill;
        /// <summary>
        /// Per-tool width window, starting at -1; the grid shows it read-only, so only code changes
        /// it.
        /// </summary>
        private double m_MinWantedWidthForCurrentTool_mm;
        private double m_MaxWantedWidthForCurrentTool_mm;
        private double m_MaxWantedWidth_60deg_mm;
        private double m_MinWantedWidth_60deg_mm;
        private double m_MaxWantedWidth_90deg_mm;
        private double m_MinWantedWidth_90deg_mm;
        private double m_MaxWantedDepth_cylindrical_mm;
        private double m_MinWantedDepth_cylindrical_mm;
        private ToolShapeType m_AngleOfTool;

        /// <summary>
        /// Measured values for one auto teach process.  
        /// </summary>
        private double m_DistanceAtUpperTeachedPosition_mm;
        private double m_WidthAtUpperPosition_mm;
        private double m_WidthAtLowerPosition_mm;
        private double m_DistanceAtLowerPosition_mm;
        /// <summary>
        /// Kept apart from the four measured results: initMeasuredValues does not reset it.
        /// </summary>
        private double m_LastUsedDistance_mm;

        /// <summary>
        /// Editable in the grid but ignored by XmlSerializer, so after deserialization it keeps the
        /// constructor default EndMill1_0.
        /// </summary>
        [Browsable(true)]
        [Category("(1) Tool Holders containg the tools")]
        [XmlIgnore]
        [DisplayName("End Mill Used For Teaching")]
        public DummyTools.DummyToolTypes EndMillUsedForTeaching
        {
            // The cached tool is dropped even when the same type is assigned again, so the next
            // diameter read builds a fresh DummyTools.
            get { return m_EndMillUsedForTeaching; } set { m_EndMillUsedForTeaching = value; m_EndMillTool = null; }
        }

        /// <summary>
        /// Get-only and XmlIgnore, so the grid shows it without an editor and it is never
        /// serialized.
        /// </summary>
        [XmlIgnore]
        [Browsable(true)]
        [Category("(00) End Mill New!")]
        [DisplayName("Diameter(mm) Used For Teaching")]
        public double EndMillTool_Diameter_mm
        {
            // Example: after EndMillUsedForTeaching is set, the first read constructs DummyTools
            // with that type and a null second argument; later reads return the diameter of the
            // cached tool's current parameter set without constructing it again.
            get
            {
                // Created lazily on first read and cached until EndMillUsedForTeaching is set
                // again.
                if (m_EndMillTool == null)
                    m_EndMillTool = new DummyTools(EndMillUsedForTeaching, null);
                
                if (m_EndMillTool != null)
                    return m_EndMillTool.CurrentToolTask.CurrentParameterSet.Diameter;

                return -1;
            }
        }

        [Category("(00) End Mill New!")]
        [XmlIgnore]
        [DisplayName("Diameter(mm) of residual circle on teaching")]
        [Browsable(false)]
        public double EndMill_ResidualCircleDiameter_mm 
        { 
            get { return m_EndMill_ResidualCircleDiameter_mm; } 
            set { m_EndMill_ResidualCircleDiameter_mm = value; } 
        }

        [Category("(00) End Mill New!")]
        [DisplayName("Diameter(mm) tolerance of residual circle")]
        [Browsable(false)]
        [XmlIgnore]
        public double EndMill_ResidualCircleDiameterTolerance_mm 
        { 
            get { return m_EndMill_ResidualCircleDiameterTolerance_mm; } 
            set { m_EndMill_ResidualCircleDiameterTolerance_mm = value; } 
        }

        /// <summary>
        /// Plain ints with no range check; any value, including 0 or a negative number, is stored
        /// as given.
        /// </summary>
        [Category("(1) Tool Holders containg the tools")]
        public int HolderWithMicroCutter { get { return m_HolderWithMicroCutter; } set { m_HolderWithMicroCutter = value; } }

        [Category("(1) Tool Holders containg the tools")]
        public int HolderWithUniCutter { get { return m_HolderWithUniCutter; } set { m_HolderWithUniCutter = value; } }

        [Category("(1) Tool Holders containg the tools")]
        public int HolderWithEndMill { get { return m_HolderWithEndMill; } set { m_HolderWithEndMill = value; } }

        [Category("(2) Positions")]
        public Point2D PositionOfNextLine_mm { get { return m_PositionOfNextLine_mm; } set { m_PositionOfNextLine_mm = value; } }

        [Category("(2) Positions")]
        public double DistanceBetweenLines_mm { get { return m_DistanceBetweenLines_mm; } set { m_DistanceBetweenLines_mm = value; } }

        [Category("(3) General")]
        public bool AskForConfirmations { get { return m_AskForConfirmations; } set { m_AskForConfirmations = value; } }

        /// <summary>
        /// Auto-property that the constructor never sets, so it starts as false.
        /// </summary>
        [Category("(3) General")]
        public bool DummyToolUsage { get; set; }

        [Category("(3) General")]
        public double UsedCopperThickness_mm { get { return m_UsedCopperThickness_mm; } set { m_UsedCopperThickness_mm = value; } }

        /// <summary>
        /// Start distances default to 55 for both cutters and to 50 for the end mill.
        /// </summary>
        [Category("(4) Start values")]
        public double StartDistanceForMicroCutter_mm { get { return m_StartDistanceForMicroCutter_mm; } set { m_StartDistanceForMicroCutter_mm = value; } }

        [Category("(4) Start values")]
        public double StartDistanceForUniCutter_mm { get { return m_StartDistanceForUniCutter_mm; } set { m_StartDistanceForUniCutter_mm = value; } }

        [Category("(4) Start values")]
        public double StartDistanceForEndMill { get { return m_StartDistanceForEndMill; } set { m_StartDistanceForEndMill = value; } }


        /// <summary>
        /// ReadOnly(true) greys the value only in the property grid; the public setter still lets
        /// code write it.
        /// </summary>
        [Category("(5) Goals")]
        [ReadOnly( true)]
        public double MinWantedWidthForCurrentTool_mm { get { return m_MinWantedWidthForCurrentTool_mm; } set { m_MinWantedWidthForCurrentTool_mm = value; } }

        [Category("(5) Goals")]
        [ReadOnly(true)]
        public double MaxWantedWidthForCurrentTool_mm { get { return m_MaxWantedWidthForCurrentTool_mm; } set { m_MaxWantedWidthForCurrentTool_mm = value; } }


        /// <summary>
        /// Wanted max. width. 
        /// </summary>     
        [Category("(5) Goals")]
        public double MaxWantedWidth_60deg_mm { get { return m_MaxWantedWidth_60deg_mm; } set { m_MaxWantedWidth_60deg_mm = value; } }
        /// <summary>
        /// Wanted min. width. 
        /// </summary>       
        [Category("(5) Goals")]
        public double MinWantedWidth_60deg_mm { get { return m_MinWantedWidth_60deg_mm; } set { m_MinWantedWidth_60deg_mm = value; } }
        /// <summary>
        /// Wanted max. width. 
        /// </summary>     
        [Category("(5) Goals")]
        public double MaxWantedWidth_90deg_mm { get { return m_MaxWantedWidth_90deg_mm; } set { m_MaxWantedWidth_90deg_mm = value; } }
        /// <summary>
        /// Wanted min. width. 
        /// </summary>  
        [Category("(5) Goals")]
        public double MinWantedWidth_90deg_mm { get { return m_MinWantedWidth_90deg_mm; } set { m_MinWantedWidth_90deg_mm = value; } }
        /// <summary>
        /// Wanted max. depth. 
        /// </summary>  
        [Category("(5) Goals")]
        public double MaxWantedDepth_cylindrical_mm
        {
            // The setters accept any value, so the minimum can end up above the maximum; nothing
            // here compares the two.
            get { return m_MaxWantedDepth_cylindrical_mm; }
            set { m_MaxWantedDepth_cylindrical_mm = value; }
        }

        [Category("(5) Goals")]
        public double MinWantedDepth_cylindrical_mm { get { return m_MinWantedDepth_cylindrical_mm; } set { m_MinWantedDepth_cylindrical_mm = value; } }

        /// <summary>
        /// Defaults to ToolShapeType.None, so no tool shape is selected until one is assigned.
        /// </summary>
        [Category("(5) Goals")]
        public ToolShapeType AngleOfTool { get { return m_AngleOfTool; } set { m_AngleOfTool = value; } }


        // Result of current measure process

        /// <summary>
        /// Distance at the upper taught position. 
        /// </summary>        
        [Category("(6) Result of current measure run")]
        public double DistanceAtUpperTeachedPosition_mm { get { return m_DistanceAtUpperTeachedPosition_mm; } set { m_DistanceAtUpperTeachedPosition_mm = value; } }
        /// <summary>
        /// Results of the current run are public read/write; the constructor resets them to -1
        /// through initMeasuredValues.
        /// </summary>
        [Category("(6) Result of current measure run")]
        public double WidthAtUpperPosition_mm { get { return m_WidthAtUpperPosition_mm; } set { m_WidthAtUpperPosition_mm = value; } }
        /// <summary>
        /// Width at the lower position.
        /// </summary>
        [Category("(6) Result of current measure run")]
        public double WidthAtLowerPosition_mm { get { return m_WidthAtLowerPosition_mm; } set { m_WidthAtLowerPosition_mm = value; } }
        [Category("(6) Result of current measure run")]
        public double DistanceAtLowerPosition_mm { get { return m_DistanceAtLowerPosition_mm; } set { m_DistanceAtLowerPosition_mm = value; } }

        /// <summary>
        /// Starts at -1 from the constructor alone, because the reset helper leaves it untouched.
        /// </summary>
        [Category("(6) Result of current measure run")]
        public double LastUsedDistance_mm { get { return m_LastUsedDistance_mm; } set { m_LastUsedDistance_mm = value; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AutomatedAdjusterTeachingParameters()
        {
            // diameter of residual circle on one auto teach run.
            m_EndMill_ResidualCircleDiameter_mm = 0;
            m_EndMill_ResidualCircleDiameterTolerance_mm = 0;

            // Only the enum is set here; the tool object stays null until the diameter is first
            // read.
            m_EndMillUsedForTeaching = DummyTools.DummyToolTypes.EndMill1_0;
            m_EndMillTool = null;
            
            m_HolderWithMicroCutter = 1;
            m_HolderWithUniCutter = 2;
            m_HolderWithEndMill = 3;

            // Default first line at (35, 35) mm, with 5 mm between lines.
            m_PositionOfNextLine_mm = new Point2D(35, 35);
            m_DistanceBetweenLines_mm = 5;
            m_AskForConfirmations = true;
            // A negative start value, like the per-tool width window below, so these never begin
            // at a plausible measurement.
            m_UsedCopperThickness_mm = -1;
            m_StartDistanceForMicroCutter_mm = 55;
            m_StartDistanceForUniCutter_mm = 55;
            m_StartDistanceForEndMill = 50;
            m_MinWantedWidthForCurrentTool_mm = -1;
            m_MaxWantedWidthForCurrentTool_mm = -1;
            // Default windows: 60deg width 0.1 to 0.25 mm, 90deg width 0.2 to 0.35 mm, cylindrical
            // depth 0.1 to 1.2 mm.
            m_MaxWantedWidth_60deg_mm = 0.25;
            m_MinWantedWidth_60deg_mm = 0.1;
            m_MaxWantedWidth_90deg_mm = 0.35;
            m_MinWantedWidth_90deg_mm = 0.2;
            m_MaxWantedDepth_cylindrical_mm = 1.200;
            m_MinWantedDepth_cylindrical_mm = 0.1;
            m_AngleOfTool = ToolShapeType.None;

             // measured values for auto teach process.
            {
                // The braces only form a scope block; the call resets the four measured results.
                initMeasuredValues();                
            }
            // Set after the reset because initMeasuredValues does not touch this field.
            m_LastUsedDistance_mm = -1;
        }

        /// <summary>
        /// init at the begining
        /// </summary>
        void initMeasuredValues()
        {
            // All four results start at -1, so a caller can compare against -1 to see which still
            // hold their initial value.
            m_DistanceAtUpperTeachedPosition_mm = -1;
            m_DistanceAtLowerPosition_mm = -1;
            m_WidthAtUpperPosition_mm = -1;
            m_WidthAtLowerPosition_mm = -1;
        }
    }
}

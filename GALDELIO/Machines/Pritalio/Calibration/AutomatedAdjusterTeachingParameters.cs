/*
 * Holds the settings entered for teaching the automated adjuster, together with the results of the
 * current measure run, as properties meant for a property grid. Category, DisplayName, Browsable
 * and ReadOnly attributes set how each value is grouped, named and edited there. Members marked
 * XmlIgnore are skipped when the object goes through XmlSerializer, so the end-mill choice and the
 * residual-circle values keep their constructor defaults after loading. The constructor fills in
 * defaults and sets several values to -1 until they are assigned. EndMillTool_Diameter_mm builds a
 * DummyTools object from EndMillUsedForTeaching on demand and keeps it until that property
 * changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.ToolLibrary.DataModel;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// Beinhaltet alle Paramter die im Assistenten eingegeben wrden koennen und in regelmaessigen Abstaenden auf der Festplatte
	/// gesichert werden,damit im falle eines Systemabsturzes kein Datenverlust entsteht.
	/// </summary>
	public class AutomatedAdjusterTeachingParameters
	{
        #region Members
        /// <summary>
        /// Writing this field through the EndMillUsedForTeaching property also clears
        /// m_EndMillTool, so the cached tool always matches the selected type.
        /// </summary>
        private DummyTools.DummyToolTypes m_EndMillUsedForTeaching;
        /// <summary>
        /// Null means the tool has to be built again the next time the diameter is read.
        /// </summary>
        private DummyTools m_EndMillTool;
        private double m_EndMill_ResidualCircleDiameter_mm;
        private double m_EndMill_ResidualCircleDiameterTolerance_mm;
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
        /// These two bounds are set by code but shown read-only in the grid; both start at -1.
        /// </summary>
        private double m_MinWantedWidthForCurrentTool_mm;
        private double m_MaxWantedWidthForCurrentTool_mm;
        private double m_MaxWantedWidth_60deg_mm;
        private double m_MinWantedWidth_60deg_mm;
        private double m_MaxWantedWidth_90deg_mm;
        private double m_MinWantedWidth_90deg_mm;
        private double m_MaxWantedDepth_cylindrical_mm;
        private double m_MinWantedDepth_cylindrical_mm;
        /// <summary>
        /// Starts as NoDataMatches, so no tool shape is selected until one is assigned.
        /// </summary>
        private ToolShapeType m_AngleOfTool;
        /// <summary>
        /// These run results start at -1 through initMeasuredValues; m_LastUsedDistance_mm is the
        /// exception and is set to -1 directly in the constructor.
        /// </summary>
        private double m_DistanceAtUpperTeachedPosition_mm;
        private double m_WidthAtUpperPosition_mm;
        private double m_WidthAtLowerPosition_mm;
        private double m_DistanceAtLowerPosition_mm;
        private double m_LastUsedDistance_mm;
        #endregion

        #region CTor

        /// <summary>
        /// Ctor
        /// </summary>
        public AutomatedAdjusterTeachingParameters()
		{
            m_AskForConfirmations = true;
            m_UsedCopperThickness_mm =-1;
            // Sets the four run results through their property setters. None of the defaults below
            // touch those fields, so calling it here instead of later changes nothing.
            initMeasuredValues();
            m_PositionOfNextLine_mm = new Point2D(35, 35);
            m_MinWantedWidthForCurrentTool_mm = -1;
            m_MaxWantedWidthForCurrentTool_mm = -1;
            // Default holder numbers are micro cutter 1, uni cutter 2 and end mill 3.
            m_HolderWithUniCutter = 2;
            m_HolderWithMicroCutter = 1;
            m_HolderWithEndMill = 3;
            m_DistanceBetweenLines_mm = 5;
            m_AngleOfTool = ToolShapeType.NoDataMatches;
            m_LastUsedDistance_mm = -1;
            m_StartDistanceForEndMill = 50;
            m_StartDistanceForMicroCutter_mm = 55;
            m_StartDistanceForUniCutter_mm = 55;
            // Target ranges depend on tool shape: width 0.1–0.25 mm at 60°, width 0.2–0.35 mm at
            // 90°, and for cylindrical tools a depth of 0.1–1.2 mm.
            m_MinWantedWidth_60deg_mm = 0.1;
            m_MaxWantedWidth_60deg_mm = 0.25;
            m_MinWantedWidth_90deg_mm = 0.2;
            m_MaxWantedWidth_90deg_mm = 0.35;
            m_MinWantedDepth_cylindrical_mm = 0.1;
            m_MaxWantedDepth_cylindrical_mm = 1.2;
            m_EndMill_ResidualCircleDiameter_mm = 0;
            m_EndMill_ResidualCircleDiameterTolerance_mm = 0;
            m_EndMillTool = null;
            // Assigned through the property rather than the field, which also sets m_EndMillTool
            // to null again. No tool exists until EndMillTool_Diameter_mm is first read.
            EndMillUsedForTeaching = GALDELIO.Machines.Pritalio.Common.DummyTools.DummyToolTypes.EndMill1_0;
        }
        #endregion

        #region Properties

        /// <summary>
        /// XmlIgnore keeps this out of XmlSerializer output. After deserialization the value is the
        /// constructor default EndMill1_0.
        /// </summary>
        [Category("(1) Tool Holders containg the tools")]
        [Browsable(true)]
        [XmlIgnore]
        [DisplayName("End Mill Used For Teaching")]
        public DummyTools.DummyToolTypes EndMillUsedForTeaching
        {
            get { return m_EndMillUsedForTeaching; }
            set { m_EndMillUsedForTeaching = value; m_EndMillTool = null; }
        }
        
        [Category("(00) End Mill New!")]
        [XmlIgnore]
        [Browsable(true)]
        [DisplayName("Diameter(mm) Used For Teaching")]
        public double EndMillTool_Diameter_mm
        {
            // The tool is built on first access and cached until EndMillUsedForTeaching is set
            // again.
            get
            {
                if (m_EndMillTool == null)
                {
                    m_EndMillTool = new DummyTools(EndMillUsedForTeaching, null);
                }

                if (m_EndMillTool != null)
                {
                    // The diameter is read through CurrentToolTask and then CurrentParameterSet; a
                    // null at either step throws NullReferenceException. Example: after
                    // EndMillUsedForTeaching is set to a new type, the first read builds
                    // DummyTools(type, null) and returns its diameter, and later reads reuse that
                    // object.
                    return m_EndMillTool.CurrentToolTask.CurrentParameterSet.Diameter;
                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// Hidden from the grid and not serialized, so it only changes through code; the default is
        /// 0.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Diameter(mm) of residual circle on teaching")]
        [Category("(00) End Mill New!")]
        [XmlIgnore]
        public double EndMill_ResidualCircleDiameter_mm
        {
            get { return m_EndMill_ResidualCircleDiameter_mm; }
            set { m_EndMill_ResidualCircleDiameter_mm = value; }
        }

        [Category("(00) End Mill New!")]
        [DisplayName("Diameter(mm) tolerance of residual circle")]
        [XmlIgnore]
        [Browsable(false)]
        public double EndMill_ResidualCircleDiameterTolerance_mm
        {
            get { return m_EndMill_ResidualCircleDiameterTolerance_mm; }
            set { m_EndMill_ResidualCircleDiameterTolerance_mm = value; }
        }

        [Category("(1) Tool Holders containg the tools")]
        public int HolderWithMicroCutter
        {
            get { return m_HolderWithMicroCutter; }
            set { m_HolderWithMicroCutter = value; }
        }

        [Category("(1) Tool Holders containg the tools")]
        public int HolderWithUniCutter
        {
            get { return m_HolderWithUniCutter; }
            set { m_HolderWithUniCutter = value; }
        }

        [Category("(1) Tool Holders containg the tools")]
        public int HolderWithEndMill
        {
            get { return m_HolderWithEndMill; }
            set { m_HolderWithEndMill = value; }
        }
        
        [Category("(2) Positions")]
        public Point2D PositionOfNextLine_mm
        {
            get { return m_PositionOfNextLine_mm; }
            set { m_PositionOfNextLine_mm = value; }
        }

        [Category("(2) Positions")]
        public double DistanceBetweenLines_mm
        {
            get { return m_DistanceBetweenLines_mm; }
            set { m_DistanceBetweenLines_mm = value; }
        }

        [Category("(3) General")]
        public bool AskForConfirmations
        {
            get { return m_AskForConfirmations; }
            set { m_AskForConfirmations = value; }
        }

        [Category("(3) General")]
        public double UsedCopperThickness_mm
        {
            get { return m_UsedCopperThickness_mm; }
            set { m_UsedCopperThickness_mm = value; }
        }

        [Category("(4) Start values")]
        public double StartDistanceForMicroCutter_mm
        {
            get { return m_StartDistanceForMicroCutter_mm; }
            set { m_StartDistanceForMicroCutter_mm = value; }
        }

        [Category("(4) Start values")]
        public double StartDistanceForUniCutter_mm
        {
            get { return m_StartDistanceForUniCutter_mm; }
            set { m_StartDistanceForUniCutter_mm = value; }
        }

        [Category("(4) Start values")]
        public double StartDistanceForEndMill
        {
            get { return m_StartDistanceForEndMill; }
            set { m_StartDistanceForEndMill = value; }
        }

        /// <summary>
        /// ReadOnly(true) only blocks editing in the property grid; the public setter still lets
        /// code assign the value.
        /// </summary>
        [Category("(5) Goals")]
        [ReadOnly(true)]
        public double MinWantedWidthForCurrentTool_mm
        {
            get { return m_MinWantedWidthForCurrentTool_mm; }
            set { m_MinWantedWidthForCurrentTool_mm = value; }
        }
        [Category("(5) Goals")]
        [ReadOnly(true)]
        public double MaxWantedWidthForCurrentTool_mm
        {
            get { return m_MaxWantedWidthForCurrentTool_mm; }
            set { m_MaxWantedWidthForCurrentTool_mm = value; }
        }

        /// <summary>
        /// Width goals for 60° tools; 90° tools have their own pair below.
        /// </summary>
        [Category("(5) Goals")]
        public double MaxWantedWidth_60deg_mm
        {
            get { return m_MaxWantedWidth_60deg_mm; }
            set { m_MaxWantedWidth_60deg_mm = value; }
        }
        [Category("(5) Goals")]
        public double MinWantedWidth_60deg_mm
        {
            get { return m_MinWantedWidth_60deg_mm; }
            set { m_MinWantedWidth_60deg_mm = value; }
        }

        [Category("(5) Goals")]
        public double MaxWantedWidth_90deg_mm
        {
            get { return m_MaxWantedWidth_90deg_mm; }
            set { m_MaxWantedWidth_90deg_mm = value; }
        }
        [Category("(5) Goals")]
        public double MinWantedWidth_90deg_mm
        {
            get { return m_MinWantedWidth_90deg_mm; }
            set { m_MinWantedWidth_90deg_mm = value; }
        }

        /// <summary>
        /// Cylindrical tools are judged by depth instead of width.
        /// </summary>
        [Category("(5) Goals")]
        public double MaxWantedDepth_cylindrical_mm
        {
            get { return m_MaxWantedDepth_cylindrical_mm; }
            set { m_MaxWantedDepth_cylindrical_mm = value; }
        }
        [Category("(5) Goals")]
        public double MinWantedDepth_cylindrical_mm
        {
            get { return m_MinWantedDepth_cylindrical_mm; }
            set { m_MinWantedDepth_cylindrical_mm = value; }
        }

        /// <summary>
        /// Typed as ToolShapeType despite the name; the default NoDataMatches is set in the
        /// constructor.
        /// </summary>
        [Category("(5) Goals")]
        public ToolShapeType AngleOfTool
        {
            get { return m_AngleOfTool; }
            set { m_AngleOfTool = value; }
        }

        /// <summary>
        /// Results of the current measure run; this value and the three after it are reset to -1 by
        /// initMeasuredValues.
        /// </summary>
        [Category("(6) Result of current measure run")]
        public double DistanceAtUpperTeachedPosition_mm
        {
            get { return m_DistanceAtUpperTeachedPosition_mm; }
            set { m_DistanceAtUpperTeachedPosition_mm = value; }
        }

        [Category("(6) Result of current measure run")]
        public double WidthAtUpperPosition_mm
        {
            get { return m_WidthAtUpperPosition_mm; }
            set { m_WidthAtUpperPosition_mm = value; }
        }

        [Category("(6) Result of current measure run")]
        public double WidthAtLowerPosition_mm
        {
            get { return m_WidthAtLowerPosition_mm; }
            set { m_WidthAtLowerPosition_mm = value; }
        }

        [Category("(6) Result of current measure run")]
        public double DistanceAtLowerPosition_mm
        {
            get { return m_DistanceAtLowerPosition_mm; }
            set { m_DistanceAtLowerPosition_mm = value; }
        }

        /// <summary>
        /// Not reset by initMeasuredValues; only the constructor sets it to -1.
        /// </summary>
        [Category("(6) Result of current measure run")]
        public double LastUsedDistance_mm
        {
            get { return m_LastUsedDistance_mm; }
            set { m_LastUsedDistance_mm = value; }
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Sets the lower and upper distances and widths to -1 through their setters, leaving
        /// LastUsedDistance_mm as it is. In this class the only caller is the constructor.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void initMeasuredValues()
        {
            DistanceAtLowerPosition_mm = -1;
            DistanceAtUpperTeachedPosition_mm = -1;
            WidthAtLowerPosition_mm = -1;
            WidthAtUpperPosition_mm = -1;
        }
        #endregion
    }
}

/*
 * Holds the data objects for milling width teaching: the teaching input parameters, the widths
 * measured at the upper and lower adjuster positions, and a test-line pattern. The classes are
 * property bags that do not call one another. The only logic is updateAttributes, which the
 * MillingMode setter runs on every assignment to switch the pattern's four layout properties
 * between editable and read-only. Category, ReadOnly, Browsable and DisplayName attributes group,
 * lock or show properties in a property-grid editor but do not stop code from using the setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;


namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    #region Datastructure
    /// <summary>
    /// Define input parameters for milling width teaching process.
    /// </summary>
    [ComVisible(false)]
    public class MillingWidthTeachingInputParameters
    {
        #region Data

        /// <summary>
        /// Starts at -1 and stays there when the parameterless constructor is used, until a caller
        /// assigns ToolId.
        /// </summary>
        protected int m_ToolId = -1;
        protected PritalioToolType m_CurrentlyLoadedToolType = PritalioToolType.UNKNOWN;
        protected GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType m_AngleOfMeasuringTool = Core.Client.IContracts.Enumerations.Type.ToolShapeType.Undefined;
        /// <summary>
        /// Has no initializer, so it starts at 0. Neither constructor sets it; only the
        /// LengthOfAdjusterRamp_mm setter changes it.
        /// </summary>
        protected double m_LengthOfAdjusterRamp_mm;
        /// <summary>
        /// The -1f float literal widens to exactly -1.0, so both teaching distances start at the
        /// same -1 value.
        /// </summary>
        protected double m_DistanceUsedAtUpperTeachingPosition_mm = -1f;
        protected double m_DistanceUsedAtLowerTeachingPosition_mm = -1;
        #endregion

        #region Construction
        public MillingWidthTeachingInputParameters() { }
        /// <summary>
        /// Sets only the tool id, tool shape and the two distances. CurrentlyLoadedToolType stays
        /// UNKNOWN and LengthOfAdjusterRamp_mm stays 0. The upper distance comes before the lower
        /// one in the parameter list.
        /// </summary>
        public MillingWidthTeachingInputParameters(int theToolId,GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theAngleOfMeasuringTool,double theDistanceUsedAtUpperTeachingPosition_mm, double theDistanceUsedAtLowerTeachingPosition_mm)
        {
            m_ToolId = theToolId;
            m_AngleOfMeasuringTool = theAngleOfMeasuringTool;
            m_DistanceUsedAtLowerTeachingPosition_mm = theDistanceUsedAtLowerTeachingPosition_mm;
            m_DistanceUsedAtUpperTeachingPosition_mm = theDistanceUsedAtUpperTeachingPosition_mm;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Tool Id for teaching measurement.
        /// </summary>
        [CategoryAttribute("Input"), ReadOnlyAttribute(true)]
        public int ToolId
        {
            get { return m_ToolId; }
            set { m_ToolId = value; }
        }

        /// <summary>
        /// ReadOnlyAttribute(true) only locks the field in a property editor. Code can still write
        /// it through the setter.
        /// </summary>
        [CategoryAttribute("Input"), ReadOnlyAttribute(true)]
        public PritalioToolType CurrentlyLoadedToolType
        {
            get { return m_CurrentlyLoadedToolType; }
            set { m_CurrentlyLoadedToolType = value; }
        }

        /// <summary>
        /// The angle of the tool for teaching measurement.
        /// </summary>
        [CategoryAttribute("Input")]
        public GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType AngleOfMeasuringTool
        {
            get { return m_AngleOfMeasuringTool; }
            set { m_AngleOfMeasuringTool = value; }
        }

        /// <summary>
        /// Length of max and min adjusted tool position.
        /// </summary>
        [CategoryAttribute("Input"), ReadOnlyAttribute(true), DisplayNameAttribute("Length Of Adjuster Ramp (mm)")]
        public double LengthOfAdjusterRamp_mm
        {
            get { return m_LengthOfAdjusterRamp_mm; }
            set { m_LengthOfAdjusterRamp_mm = value; }
        }

        /// <summary>
        /// Distance between max and min position for milling width teaching routine in mm.
        /// </summary>
        [CategoryAttribute("Input")]
        public double DistanceUsedAtUpperTeachingPosition_mm
        {
            get { return m_DistanceUsedAtUpperTeachingPosition_mm; }
            set { m_DistanceUsedAtUpperTeachingPosition_mm = value; }
        }

        /// <summary>
        /// Distance between max and min position for milling width teaching routine in mm.
        /// </summary>
        [CategoryAttribute("Input")]
        public double DistanceUsedAtLowerTeachingPosition_mm
        {
            get { return m_DistanceUsedAtLowerTeachingPosition_mm; }
            set { m_DistanceUsedAtLowerTeachingPosition_mm = value; }
        }

        #endregion
    }


    /// <summary>
    /// Describes the measured values after milling width teaching.
    /// </summary>
    [ComVisible(false)]
    public class MillingWidthAdjustTeachingMeasuredValues
    {
        #region Data
        /// <summary>
        /// Both widths start at -1 (from -1f) until the two-argument constructor or the setters
        /// assign measured values.
        /// </summary>
        protected double m_MillingWidthAtUpperPosition_mm = -1f; // The milling width at the "end" position of the adjuster. In this position the milling will be wider.
        protected double m_MillingWidthAtLowerPosition_mm = -1f; // The milling width at the "start" position of the adjuster. In this position the milling will be smaller.

        #endregion

        #region Construction
        public MillingWidthAdjustTeachingMeasuredValues() { }
        /// <summary>
        /// The upper-position width comes first, which is the reverse of the order the body assigns
        /// them. Callers must pass upper, then lower.
        /// </summary>
        public MillingWidthAdjustTeachingMeasuredValues(double theMillingWidthAtUpperPosition_mm, double theMillingWidthAtLowerPosition_mm)
        {
            m_MillingWidthAtLowerPosition_mm = theMillingWidthAtLowerPosition_mm;
            m_MillingWidthAtUpperPosition_mm = theMillingWidthAtUpperPosition_mm;
        }
        #endregion

        #region Properties

        [CategoryAttribute("Measured Values")]
        public double MillingWidthAtUpperPosition_mm
        {
            get { return m_MillingWidthAtUpperPosition_mm; }
            set { m_MillingWidthAtUpperPosition_mm = value; }
        }
        [CategoryAttribute("Measured Values")]
        public double MillingWidthAtLowerPosition_mm
        {
            get { return m_MillingWidthAtLowerPosition_mm; }
            set { m_MillingWidthAtLowerPosition_mm = value; }
        }
        #endregion    
    }


    /// <summary>
    /// Settings menu for Milling width teaching.
    /// </summary>
    [ComVisible(false)]
    public class MillingWidthTeachingPattern
    {
        #region Data
        /// <summary>
        /// Setting Manual here does not run updateAttributes; only the MillingMode setter does. So
        /// the [ReadOnly(false)] attributes below stay in effect until MillingMode is first
        /// assigned.
        /// </summary>
        protected MillingModeTeaching m_MillingMode= MillingModeTeaching.Manual;
        protected double m_LineLength_mm = 20; 
        protected double m_GapBetweenLines_mm = 10;
        protected int m_NumberOfLines = 1;
        protected Point2D m_StartPosition_mm = new Point2D(0, 0); // TestLine for teaching
        #endregion

        #region Construction
        public MillingWidthTeachingPattern() { }
        #endregion

        #region Properties
        [Browsable(true)]
        public MillingModeTeaching MillingMode
        {
            get { return m_MillingMode; }
            // Runs updateAttributes on every assignment, even when the new mode equals the old
            // one.
            set { 
                m_MillingMode = value;
                updateAttributes();
            }
        }

        /// <summary>
        /// Passes true for each layout property when the mode is Manual and false for any other
        /// mode. For example, switching from Manual to another mode makes all four properties
        /// editable again. The property names are passed as strings, so they must match the
        /// properties below if those are renamed.
        /// </summary>
        internal void updateAttributes()
        {
            GALDELIO.Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(this, "LineLength_mm", MillingMode == MillingModeTeaching.Manual); 
            GALDELIO.Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(this, "GapBetweenLines_mm", MillingMode == MillingModeTeaching.Manual);
            GALDELIO.Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(this, "StartPosition_mm", MillingMode == MillingModeTeaching.Manual);
            GALDELIO.Core.Utility.UI.AttributeChanger.SetReadOnlyAttribute(this, "NumberOfLines", MillingMode == MillingModeTeaching.Manual);
        }

        /// <summary>
        /// ReadOnly(false) is only the starting state; updateAttributes replaces it whenever
        /// MillingMode is set.
        /// </summary>
        [ReadOnly(false), Browsable(true)]
        public double LineLength_mm
        {
            get { return m_LineLength_mm; }
            set { m_LineLength_mm = value;}
        }
        [ReadOnly(false), Browsable(true)]
        public double GapBetweenLines_mm
        {
            get { return m_GapBetweenLines_mm; }
            set { m_GapBetweenLines_mm = value;}
        }
        [ReadOnly(false), Browsable(true)]
        public int NumberOfLines
        {
            get { return m_NumberOfLines; }
            set { m_NumberOfLines = value;}
        }
        [ReadOnly(false), Browsable(true)]
        public Point2D StartPosition_mm
        {
            get { return m_StartPosition_mm; }
            set { m_StartPosition_mm = value;}
        }
        #endregion
    }
    #endregion
}    

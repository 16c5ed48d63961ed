/*
 * Holds the depth limiter's grinding settings as a plain mutable object, and wraps it in
 * PritalioSettings_DepthLimiter so a property grid can show the settings as one expandable
 * category. Neither class validates the values it holds. Both classes have a static DeepCopy that
 * fills an existing target in place when one is given and creates one only when the target is
 * null. The wrapper hands its nested copy to the parameter class's DeepCopy.
 */
using System;
using System.ComponentModel;
using Point2D = GALDELIO.Core.Utility.Point2D;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Each property reads or writes its field directly, so any value is accepted, including
    /// negative counts or radii.
    /// </summary>
    public class DepthLimiterGrindingParameters
    {
        #region Attributes

        #region private attributes

        double m_PaperThickness_mm;

        int m_CirclesCW; // clock wise
        int m_CirclesCCW; // counter clock wise

        double m_Radius_mm;
        Point2D m_Offset_mm;

        double m_GrindingVelocity_mm_s;
        #endregion private attributes

        #endregion Attributes

        #region Constructors

        public DepthLimiterGrindingParameters()
        {
            m_PaperThickness_mm = 0.1;
            m_CirclesCW = 5;
            m_CirclesCCW = 0;
            m_Radius_mm = 85;
            m_Offset_mm = Point2D.Zero;
            m_GrindingVelocity_mm_s = 10;
        }

        #endregion Constructors

        #region Properties

        #region Public Properties

        public double PaperThickness_mm
        {
            get { return m_PaperThickness_mm; }
            set { m_PaperThickness_mm = value; }
        }

        public int CirclesCW
        {
            get { return m_CirclesCW; }
            set { m_CirclesCW = value; }
        }

        public int CirclesCCW
        {
            get { return m_CirclesCCW; }
            set { m_CirclesCCW = value; }
        }

        public double Radius_mm
        {
            get { return m_Radius_mm; }
            set { m_Radius_mm = value; }
        }

        public Point2D Offset_mm
        {
            get { return m_Offset_mm; }
            set { m_Offset_mm = value; }
        }

        public double GrindingVelocity_mm_s
        {
            get { return m_GrindingVelocity_mm_s; }
            set { m_GrindingVelocity_mm_s = value; }
        }

        #endregion Public Properties
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns fixed text whatever values the instance holds.
        /// </summary>
        public override string ToString()
        {
            return "DepthLimiterGrindingParameters";
        }

        #region public methods

        /// <summary>
        /// Copies every field of theInput into theOutput and creates theOutput only when it is
        /// null, so an existing target object keeps its identity. A null theInput sets theOutput to
        /// null rather than leaving it unchanged.
        /// </summary>
        public static void DeepCopy(DepthLimiterGrindingParameters theInput, ref DepthLimiterGrindingParameters theOutput)
        {
            if (theInput == null)
            {
                theOutput = null;
                return;
            }

            if (theOutput == null)
            {
                theOutput = new DepthLimiterGrindingParameters();
            }
            theOutput.m_PaperThickness_mm = theInput.m_PaperThickness_mm;
            theOutput.m_CirclesCW = theInput.m_CirclesCW;
            theOutput.m_CirclesCCW = theInput.m_CirclesCCW;

            theOutput.m_Radius_mm = theInput.m_Radius_mm;
            // The offset is copied by value rather than by sharing the input's Point2D. An
            // existing target offset gets the values in place, a missing one is built from the
            // input's, and a null input offset makes the target's null.
            if (theInput.m_Offset_mm != null)
            {
                if (theOutput.m_Offset_mm == null)
                {
                    theOutput.m_Offset_mm = new Point2D(theInput.m_Offset_mm);
                }
                else
                {
                    Point2D.DeepCopyValues(theInput.m_Offset_mm, theOutput.m_Offset_mm);
                }
            }
            else
            {
                theOutput.m_Offset_mm = null;
            }

            theOutput.m_GrindingVelocity_mm_s = theInput.m_GrindingVelocity_mm_s;
        }
        #endregion public methods

        #endregion Methods
    }

    /// <summary>
    /// Settings-class representing settings for the grinding points for DepthLimiter.
    /// </summary>
    public class PritalioSettings_DepthLimiter
    {
        #region Attributes

        #region private attributes

        /// <summary>
        /// Created in the constructor, but the setter and DeepCopy can still set it to null.
        /// </summary>
        DepthLimiterGrindingParameters m_GrindingParameters;
        #endregion private attributes

        #endregion Attributes

        #region Constructors

        public PritalioSettings_DepthLimiter()
        {
            m_GrindingParameters = new DepthLimiterGrindingParameters();
        }
        #endregion Constructors

        #region Properties

        #region public properties
        #endregion public properties

        #endregion Properties

        #region Methods

        #region public methods

        /// <summary>
        /// ExpandableObjectConverter lets a property grid expand the nested parameters under the
        /// GrindingParameters category. The setter replaces the whole object rather than copying
        /// into it.
        /// </summary>
        [Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [Category("GrindingParameters")]
        public DepthLimiterGrindingParameters GrindingParameters
        {
            get
            {
                return m_GrindingParameters;
            }
            set
            {
                m_GrindingParameters = value;
            }
        }

        public override String ToString()
        {
            return "DepthLimiterGrindingParameters";
        }

        /// <summary>
        /// Follows the same null rules as the parameter class's DeepCopy.
        /// </summary>
        public static void DeepCopy(PritalioSettings_DepthLimiter theInput, ref PritalioSettings_DepthLimiter theOutput)
        {
            if (theInput == null)
            {
                theOutput = null;
                return;
            }

            if (theOutput == null)
            {
                theOutput = new PritalioSettings_DepthLimiter();
            }

            // The nested object goes through a local because DeepCopy takes it by ref and may
            // replace it. For example, a null target gets a fresh instance, and a null source
            // makes it null. The result is then written back.
            DepthLimiterGrindingParameters GrindingParameters = theOutput.m_GrindingParameters;

            DepthLimiterGrindingParameters.DeepCopy(theInput.m_GrindingParameters, ref GrindingParameters);
            theOutput.m_GrindingParameters = GrindingParameters;
        }

        #endregion public methods

        #endregion Methods
    }
}

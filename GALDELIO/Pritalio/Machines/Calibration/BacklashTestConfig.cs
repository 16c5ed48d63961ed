/*
 * Holds the inputs and results of one backlash test run and exposes them as properties for a
 * property grid. The constructors fill the four inputs through setInputValues and start both
 * backlash results at -1. DeepCopy clones the inputs only. SetBrowsableAttributes shows or hides
 * the input properties depending on the setup controller mode, while the two output properties
 * stay as they are.
 */
using Laser;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// This type contains the configuration for one run of the Backlash Test
    /// </summary>
    public partial class BacklashTestConfig
    {
        #region Constructor
        public BacklashTestConfig()
        {
            // Defaults: approach direction (-1, 1), line length 5, marking circle diameter -1 and
            // mode BOTH.
            setInputValues
                (
                new Point2D(-1, 1),
                5,
                -1,
                BacklashTestMode.BOTH
                );
            // Both results start at -1 until a caller sets them. This also holds for the
            // parameterized constructor, because it chains to this one.
            m_BacklashX_mm = -1;
            m_BacklashY_mm = -1;
        }

        /// <summary>
        /// this() runs first, so the defaults and the -1 results are set before the given inputs
        /// overwrite the four input fields.
        /// </summary>
        public BacklashTestConfig(Point2D theDirectionToComeFromInStep1_mm, double theLineLength, double theMarkingCircleDiameter_mm, BacklashTestMode theTestMode)
            : this()
        {
            setInputValues(theDirectionToComeFromInStep1_mm, theLineLength, theMarkingCircleDiameter_mm, theTestMode);
        }
        #endregion Constructor

        #region Attributes
        private Point2D m_DirectionToComeFromInStep1_mm;
        private double m_LineLength_mm;
        private double m_MarkingCircleDiameter_mm;
        private double m_BacklashX_mm;
        private double m_BacklashY_mm;
        private BacklashTestMode m_MillingLineMode;
        #endregion Attributes

        #region Properties
        [System.ComponentModel.Browsable(true)]
        public Point2D DirectionToComeFromInStep1_mm
        {
            get { return m_DirectionToComeFromInStep1_mm; }
            set { m_DirectionToComeFromInStep1_mm = value; }
        }

        /// <summary>
        /// ReadOnly only stops editing in the property grid. Code can still assign the value
        /// through the setter.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Browsable(true)]
        public double LineLength_mm
        {
            get { return m_LineLength_mm; }
            set { m_LineLength_mm = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public double MarkingCircleDiameter_mm
        {
            get { return m_MarkingCircleDiameter_mm; }
            set { m_MarkingCircleDiameter_mm = value; }
        }

        /// <summary>
        /// The Output category groups the measured results apart from the input properties in the
        /// grid.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Output")]
        public double BacklashX_mm
        {
            get { return m_BacklashX_mm; }
            set { m_BacklashX_mm = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Output")]
        public double BacklashY_mm
        {
            get { return m_BacklashY_mm; }
            set { m_BacklashY_mm = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public BacklashTestMode MillingLineMode
        {
            get { return m_MillingLineMode; }
            set { m_MillingLineMode = value; }
        }
        #endregion Properties

        /// <summary>
        /// Assigns the four input fields only, so the backlash results are never changed here.
        /// </summary>
        private void setInputValues(Point2D theDirectionToComeFromInStep1_mm, double theLineLength,
            double theMarkingCircleDiameter_mm, BacklashTestMode theTestMode)
        {
            m_DirectionToComeFromInStep1_mm = theDirectionToComeFromInStep1_mm;
            m_LineLength_mm = theLineLength;
            m_MarkingCircleDiameter_mm = theMarkingCircleDiameter_mm;
            m_MillingLineMode = theTestMode;
        }

        /// <summary>
        /// returns a deep copy of this instance
        /// </summary>
        public BacklashTestConfig DeepCopy()
        {
            // The copy goes through the parameterized constructor, so BacklashX_mm and
            // BacklashY_mm are not carried over and read -1 in the copy. The direction is rebuilt
            // from its X and Y values.
            return new BacklashTestConfig(new Point2D(m_DirectionToComeFromInStep1_mm.X, m_DirectionToComeFromInStep1_mm.Y), m_LineLength_mm, m_MarkingCircleDiameter_mm, m_MillingLineMode);
        }

        internal void SetBrowsableAttributes(SetUpControllerMode theMode)
        {
            // Any mode other than Advanced hides the inputs.
            bool adv = theMode == SetUpControllerMode.Advanced;

            // Only the four input properties are toggled, so the two output properties keep their
            // current browsable state.
            AttributeChanger.SetBrowsableAttribute(this, "DirectionToComeFromInStep1_mm", adv);
            AttributeChanger.SetBrowsableAttribute(this, "LineLength_mm", adv);
            AttributeChanger.SetBrowsableAttribute(this, "MillingLineMode", adv);
            AttributeChanger.SetBrowsableAttribute(this, "MarkingCircleDiameter_mm", adv);
        }
    }
}

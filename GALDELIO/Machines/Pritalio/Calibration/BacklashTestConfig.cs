/*
 * Holds the inputs and results of a backlash test as browsable properties. The approach direction,
 * line length, marking circle diameter and milling mode go in, and the measured X and Y backlash
 * come out under the Output category. The parameterless constructor fills the defaults, and the
 * four-argument constructor starts from those defaults and then overwrites the inputs. DeepCopy
 * goes through that constructor. SetBrowsableAttributes shows or hides the input properties at
 * runtime according to the set-up mode.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    public class BacklashTestConfig
    {
        #region Construction

        public BacklashTestConfig()
        {
            // Default approach direction is (-1, 1); the diameter and both backlash results start
            // at -1.
            m_DirectionToComeFromInStep1_mm = new Point2D(-1, 1);
            m_LineLength_mm = 5;
            m_MarkingCircleDiameter_mm = -1;
            m_BacklashX_mm = -1;
            m_BacklashY_mm = -1;
            m_MillingLineMode = BacklashTestMode.BOTH;
        }

        /// <summary>
        /// Chaining to this() first gives the two backlash results their -1 defaults, since
        /// setInputValues sets only the four inputs.
        /// </summary>
        public BacklashTestConfig(Point2D theDirectionToComeFromInStep1_mm, double theLineLength, double theMarkingCircleDiameter_mm, BacklashTestMode theTestMode)
            : this()
        {
            setInputValues(theDirectionToComeFromInStep1_mm, theLineLength, theMarkingCircleDiameter_mm, theTestMode);
        }
        #endregion

        #region Methods

        private void setInputValues(Point2D theDirectionToComeFromInStep1_mm, double theLineLength, double theMarkingCircleDiameter_mm, BacklashTestMode theTestMode)
        {
            m_DirectionToComeFromInStep1_mm = theDirectionToComeFromInStep1_mm;
            m_LineLength_mm = theLineLength;
            m_MarkingCircleDiameter_mm = theMarkingCircleDiameter_mm;
            m_MillingLineMode = theTestMode;
        }

        /// <summary>
        /// Builds a new Point2D from X and Y so the copy holds its own direction point, then passes
        /// only the inputs on; the copy's backlash results are therefore -1, not the measured
        /// values.
        /// </summary>
        public BacklashTestConfig DeepCopy()
        {
            Point2D tDirCome = new Point2D(m_DirectionToComeFromInStep1_mm.X, m_DirectionToComeFromInStep1_mm.Y);
            return new BacklashTestConfig(tDirCome, m_LineLength_mm, m_MarkingCircleDiameter_mm, m_MillingLineMode);
        }

        internal void SetBrowsableAttributes(SetUpControllerMode theMode)
        {
            // Only SetUpControllerMode.Advanced makes the inputs browsable; every other mode hides
            // them. The names are passed as strings, so renaming one of these properties needs the
            // matching string changed here too.
            bool tUseBetaAttributes = (theMode == SetUpControllerMode.Advanced);

            AttributeChanger.SetBrowsableAttribute(this, "MillingLineMode", tUseBetaAttributes);
            AttributeChanger.SetBrowsableAttribute(this, "DirectionToComeFromInStep1_mm", tUseBetaAttributes);
            AttributeChanger.SetBrowsableAttribute(this, "LineLength_mm", tUseBetaAttributes);
            AttributeChanger.SetBrowsableAttribute(this, "MarkingCircleDiameter_mm", tUseBetaAttributes);
        }

        #endregion

        #region Properties

        [Browsable(true)]
        public Point2D DirectionToComeFromInStep1_mm
        {
            get
            {
                return m_DirectionToComeFromInStep1_mm;
            }
            set
            {
                m_DirectionToComeFromInStep1_mm = value;
            }
        }

        [Browsable(true)]
        public double LineLength_mm
        {
            get
            {
                return m_LineLength_mm;
            }
            set
            {
                m_LineLength_mm = value;
            }
        }

        [Browsable(true)]
        public double MarkingCircleDiameter_mm
        {
            get
            {
                return m_MarkingCircleDiameter_mm;
            }
            set
            {
                m_MarkingCircleDiameter_mm = value;
            }
        }

        /// <summary>
        /// The two output properties are not touched by SetBrowsableAttributes, so they keep their
        /// Browsable(true) in every mode.
        /// </summary>
        [Category("Output"), Browsable(true)]
        public double BacklashX_mm
        {
            get
            {
                return m_BacklashX_mm;
            }
            set
            {
                m_BacklashX_mm = value;
            }
        }

        [Category("Output"), Browsable(true)]
        public double BacklashY_mm
        {
            get
            {
                return m_BacklashY_mm;
            }
            set
            {
                m_BacklashY_mm = value;
            }
        }
                
        [Browsable(true)]
        public BacklashTestMode MillingLineMode
        {
            get
            {
                return m_MillingLineMode;
            }
            set
            {
                m_MillingLineMode = value;
            }
        }

        #endregion

        #region Data

        private Point2D m_DirectionToComeFromInStep1_mm;
        private double m_LineLength_mm;
        private double m_MarkingCircleDiameter_mm;
        private double m_BacklashX_mm;
        private double m_BacklashY_mm;
        private BacklashTestMode m_MillingLineMode;

        #endregion

    }
}

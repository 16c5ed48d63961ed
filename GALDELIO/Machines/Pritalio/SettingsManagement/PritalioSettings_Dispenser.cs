/*
 * Holds the dispenser settings of a Pritalio controller as categorized properties. Most are plain
 * field wrappers paired with ShouldSerialize methods, which let XmlSerializer and the property
 * grid skip values that are null, non-positive or out of range. Two properties marked XmlIgnore
 * read and drive the live dispenser through the attached controller instead of stored data. The
 * current XY offset is never serialized; it is rebuilt from the default offset when it is missing
 * or further than 900 mm from the origin. DeepCopy copies every field into a new or reused
 * instance, keeping the controller reference shared.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
    public class PritalioSettings_Dispenser
    {
        #region Construction

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; instances made this way have no
        /// controller until Pritalio is set.
        /// </summary>
        public PritalioSettings_Dispenser()
            : this(null)
        {
        }

        /// <summary>
        /// The current offset starts at (-999, -999), about 1412.8 mm from the origin, so the first
        /// read of CurrentOffsetXY_mm swaps it for the default (34.5, -45.2) once a dispenser other
        /// than Dispenser_None is attached. The cleaning time of -1 is left out by its
        /// ShouldSerialize check, while the OffsetZ of -3.5 is written because its magnitude is
        /// below 50.
        /// </summary>
        public PritalioSettings_Dispenser(PritalioController thePritalio)
            : base()
        {
            m_Pritalio                       = thePritalio;

            m_DispenserLogging               = false;
            m_DispenserCleaningTime_ms       = -1;
            m_OffsetZ_mm                     = -3.5;
            m_CleaningTimes_ms               = new List<double>();
            m_CleaningArea_mm                = new Rect2D(-1, -1, -1, -1);
            m_CurrentOffsetXY_mm             = new Point2D(-999, -999);
            m_DefaultOffsetXY_mm             = new Point2D(34.5, -45.2);
            m_DispenseSizeMeasurementArea_mm = new Rect2D(-1, -1, -1, -1);
            m_LastSizeMeasurementPoint_mm    = new Point2D(-1, -1);
            m_MeasurementSizeSteps_mm        = new Point2D(1, 1);
            m_NumberOfPointsForSizeMeasurement = 5;
            m_OffsetTeachingTime_ms = 200;
            m_PenDownHub_mm = 0.7;
            m_NeedleDistanceToMaterial_mm = 0.035;
            m_ServiceAreaThickness_mm = -1;
        }

        #endregion

        #region PritalioSerializeableSettings Members

        /// <summary>
        /// Returns a fixed label whatever the settings hold.
        /// </summary>
        public override string ToString()
        {
            return "Dispenser Settings";
        }

        #endregion

        #region Special deep copy methods
        /// <summary>
        /// A null input nulls the output. Otherwise a null output gets a new instance and an
        /// existing one is filled in place, and both receive the input's controller reference
        /// rather than a copy. Each of the sixteen fields is assigned below, so a new field needs
        /// its own line here or a reused output keeps its old value.
        /// </summary>
        public static void DeepCopy(PritalioSettings_Dispenser theInput, ref PritalioSettings_Dispenser theOutput)
        {
            if (theInput == null)
            {
                theOutput = null;
                return;
            }

            if (theOutput == null)
            {
                theOutput = new PritalioSettings_Dispenser(theInput.m_Pritalio);
            }
            else
            {
                theOutput.m_Pritalio = theInput.m_Pritalio;
            }
            theOutput.m_NumberOfPointsForSizeMeasurement = theInput.m_NumberOfPointsForSizeMeasurement;

            {
                // Each point is copied into a fresh Point2D through CopyValuesTo; a null source
                // leaves the target field null instead.
                Point2D tOutp = new Point2D();
                if (theInput.m_MeasurementSizeSteps_mm != null)
                {
                    theInput.m_MeasurementSizeSteps_mm.CopyValuesTo(ref tOutp);
                }
                else
                {
                    tOutp = null;
                }
                theOutput.m_MeasurementSizeSteps_mm = tOutp;
            }

            {
                Point2D tOutp = new Point2D();
                if (theInput.m_LastSizeMeasurementPoint_mm != null)
                {
                    theInput.m_LastSizeMeasurementPoint_mm.CopyValuesTo(ref tOutp);
                }
                else
                {
                    tOutp = null;
                }
                theOutput.m_LastSizeMeasurementPoint_mm = tOutp;
            }

            // Rectangles go through their own DeepCopy, with null kept as null.
            if (theInput.m_DispenseSizeMeasurementArea_mm != null)
            {
                theOutput.m_DispenseSizeMeasurementArea_mm = theInput.m_DispenseSizeMeasurementArea_mm.DeepCopy();
            }
            else
            {
                theOutput.m_DispenseSizeMeasurementArea_mm = null;
            }
            theOutput.m_DispenserLogging = theInput.m_DispenserLogging;
            theOutput.m_DispenserCleaningTime_ms = theInput.m_DispenserCleaningTime_ms;
            theOutput.m_OffsetZ_mm = theInput.m_OffsetZ_mm;
            theOutput.m_OffsetTeachingTime_ms = theInput.m_OffsetTeachingTime_ms;
            theOutput.m_PenDownHub_mm = theInput.m_PenDownHub_mm;
            theOutput.m_NeedleDistanceToMaterial_mm = theInput.m_NeedleDistanceToMaterial_mm;
            theOutput.m_ServiceAreaThickness_mm = theInput.m_ServiceAreaThickness_mm;

            {
                Point2D tOutp = new Point2D();
                if (theInput.m_CurrentOffsetXY_mm == null)
                {
                    tOutp = null;
                }
                else
                {
                    theInput.m_CurrentOffsetXY_mm.CopyValuesTo(ref tOutp);
                }
                theOutput.m_CurrentOffsetXY_mm = tOutp;
            }

            {
                Point2D tOutp = new Point2D();
                if (theInput.m_DefaultOffsetXY_mm == null)
                {
                    tOutp = null;
                }
                else
                {
                    theInput.m_DefaultOffsetXY_mm.CopyValuesTo(ref tOutp);
                }
                theOutput.m_DefaultOffsetXY_mm = tOutp;
            }

            if (theInput.m_CleaningArea_mm == null)
            {
                theOutput.m_CleaningArea_mm = null;
            }
            else
            {
                theOutput.m_CleaningArea_mm = theInput.m_CleaningArea_mm.DeepCopy();
            }
            if (theInput.m_CleaningTimes_ms == null)
            {
                theOutput.m_CleaningTimes_ms = null;
            }
            else
            {
                // The list is rebuilt element by element, so adding to or removing from one list
                // afterwards does not change the other.
                theOutput.m_CleaningTimes_ms = new List<double>();
                for (int i = 0; i < theInput.m_CleaningTimes_ms.Count; i++)
                {
                    theOutput.m_CleaningTimes_ms.Add(theInput.m_CleaningTimes_ms[i]);

                }
            }
        }
        #endregion

        #region Properties

        #region PritalioSerializeableSettings Members

        /// <summary>
        /// Besides DeepCopy and the constructor, this is the only way to attach or replace the
        /// controller that the dispenser-state properties and ShouldSerializeDefaultOffsetXY_mm
        /// depend on.
        /// </summary>
        internal PritalioController Pritalio
        {
            get
            {
                return m_Pritalio;
            }
            set
            {
                m_Pritalio = value;
            }
        }

        #endregion

        /// <summary>
        /// Not stored here: reads and writes the mounted flag on the controller's dispenser. Reads
        /// false and ignores writes when the controller or its dispenser is null.
        /// </summary>
        [Category("Dispenser State"), XmlIgnore]
        public bool IsDispenserMounted
        {
            get
            {
                return (m_Pritalio != null && m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsDispenserMounted);
            }
            set
            {
                if (m_Pritalio != null && m_Pritalio.Dispenser != null)
                {
                    m_Pritalio.Dispenser.IsDispenserMounted = value;
                }
            }
        }

        [Category("Dispenser State"), XmlIgnore]
        public double DispenserTemperature
        {
            get
            {
                // Any exception, including the one raised when no controller or dispenser is
                // attached, is reported as negative infinity instead of being thrown.
                try
                {
                    double tCurrTemp = 0.0;
                    m_Pritalio.Dispenser.GetDispenserTemperature(out tCurrTemp);
                    return tCurrTemp;
                }
                catch (Exception)
                {
                    return double.NegativeInfinity;
                }
            }
        }

        [Category("General")]
        public bool DispenserLogging
        {
            get
            {
                return m_DispenserLogging;
            }
            set
            {
                m_DispenserLogging = value;
            }
        }

        [Category("Configuration")]
        public double DispenserCleaningTime_ms
        {
            get
            {
                return m_DispenserCleaningTime_ms;
            }
            set
            {
                m_DispenserCleaningTime_ms = value;
            }
        }
        /// <summary>
        /// The -1 default and any value up to 0 are left out of serialization.
        /// </summary>
        public bool ShouldSerializeDispenserCleaningTime_ms()
        {
            return m_DispenserCleaningTime_ms > 0;
        }

        [Category("Configuration")]
        public double OffsetTeachingTime_ms
        {
            get
            {
                return m_OffsetTeachingTime_ms;
            }
            set
            {
                m_OffsetTeachingTime_ms = value;
            }
        }

        [Category("Configuration")]
        public Point2D CurrentOffsetXY_mm
        {
            get
            {
                //Invalid input -> Take from default.
                if ((m_CurrentOffsetXY_mm == null) || m_CurrentOffsetXY_mm.DistanceTo(new Point2D(0.0d, 0.0d)) > 900.0d)
                {
                    // Falls back only when ShouldSerializeDefaultOffsetXY_mm holds, that is when a
                    // default exists and a dispenser other than Dispenser_None is attached;
                    // otherwise the null or far value is returned as is. The getter writes to the
                    // field, so later reads and CurrentOffsetXY_mmValid see the copied default.
                    if (ShouldSerializeDefaultOffsetXY_mm())
                    {
                        m_CurrentOffsetXY_mm = new Point2D();
                        m_DefaultOffsetXY_mm.CopyValuesTo(ref m_CurrentOffsetXY_mm);
                    }
                }
                return m_CurrentOffsetXY_mm;
            }
            set
            {
                m_CurrentOffsetXY_mm = value;
            }
        }

        /// <summary>
        /// Uses the same 900 mm limit as the getter but triggers no fallback: a stored (-999, -999)
        /// reads as invalid here until CurrentOffsetXY_mm has been read with a dispenser attached.
        /// </summary>
        public bool CurrentOffsetXY_mmValid
        {
            get { return ((m_CurrentOffsetXY_mm != null) && (m_CurrentOffsetXY_mm.DistanceTo(new Point2D(0.0d, 0.0d)) <= 900.0d)); }
        }

        /// <summary>
        /// Because the current offset is never written, a deserialized instance keeps the
        /// constructor's (-999, -999) and takes the default offset on first read.
        /// </summary>
        public bool ShouldSerializeCurrentOffsetXY_mm()
        {
            //Do not serialize this :-)
            return false;
        }

        [Category("Configuration")]
        public Point2D DefaultOffsetXY_mm
        {
            get
            {
                return m_DefaultOffsetXY_mm;
            }
            set
            {
                m_DefaultOffsetXY_mm = value;
                // Setting the default also overwrites the current offset when it is null or more
                // than 100 mm from the origin, a tighter limit than the getter's 900 mm. A current
                // offset of (200, 0) passes the getter but is replaced here, while (34.5, -45.2),
                // about 56.9 mm out, is kept.
                if (value != null)
                {
                    if ((m_CurrentOffsetXY_mm == null) || m_CurrentOffsetXY_mm.DistanceTo(new Point2D(0.0d, 0.0d)) > 100)
                    {
                        m_CurrentOffsetXY_mm = new Point2D(-999, -999);
                        Point2D.DeepCopyValues(value, m_CurrentOffsetXY_mm);
                    }
                }
            }
        }
        /// <summary>
        /// The default offset is written only when it is non-null and the attached controller has a
        /// dispenser that is not Dispenser_None, so settings with no controller leave it out.
        /// </summary>
        public bool ShouldSerializeDefaultOffsetXY_mm()
        {
            return (m_DefaultOffsetXY_mm != null) && (m_Pritalio != null) && (m_Pritalio.Dispenser != null) && !(m_Pritalio.Dispenser is Dispenser_None);
        }

        [Category("Height")]
        public double OffsetZ_mm
        {
            get
            {
                return m_OffsetZ_mm;
            }
            set
            {
                m_OffsetZ_mm = value;
            }
        }
        /// <summary>
        /// Z offsets of 50 mm or more in magnitude are not written; for example 60 is dropped, and
        /// a reload returns the constructor's -3.5.
        /// </summary>
        public bool ShouldSerializeOffsetZ_mm()
        {
            return OffsetZ_mmSpecified;
        }

        [Browsable(false)]
        public bool OffsetZ_mmSpecified
        {
            get
            {
                return (Math.Abs(m_OffsetZ_mm) < 50.0d);
            }
        }

        [Category("Cleaning")]
        public Rect2D CleaningArea_mm
        {
            get
            {
                return m_CleaningArea_mm;
            }
            set
            {
                m_CleaningArea_mm = value;
            }
        }
        /// <summary>
        /// The cleaning area is written only when it exists and AreAllValuesPositive returns true
        /// for it.
        /// </summary>
        public bool ShouldSerializeCleaningArea_mm()
        {
            return (m_CleaningArea_mm != null) && (m_CleaningArea_mm.AreAllValuesPositive());
        }

        [Category("Cleaning")]
        public List<double> CleaningTimes_ms
        {
            get
            {
                return m_CleaningTimes_ms;
            }
            set
            {
                m_CleaningTimes_ms = value;
            }
        }
        /// <summary>
        /// A null or empty list is not written.
        /// </summary>
        public bool ShouldSerializeCleaningTimes_ms()
        {
            return (m_CleaningTimes_ms != null) && (m_CleaningTimes_ms.Count > 0);
        }

        [Category("Checking")]
        public Rect2D DispenseSizeMeasurementArea_mm
        {
            get
            {
                return m_DispenseSizeMeasurementArea_mm;
            }
            set
            {
                m_DispenseSizeMeasurementArea_mm = value;
            }
        }

        public bool ShouldSerializeDispenseSizeMeasurementArea_mm()
        {
            return (m_DispenseSizeMeasurementArea_mm != null) && (m_DispenseSizeMeasurementArea_mm.AreAllValuesPositive());
        }

        [Category("Checking")]
        public Point2D LastSizeMeasurementPoint_mm
        {
            get
            {
                // A null point is replaced by (-1, -1) on read, so this getter never returns null.
                if (m_LastSizeMeasurementPoint_mm == null)
                {
                    m_LastSizeMeasurementPoint_mm = new Point2D(-1, -1);
                }
                return m_LastSizeMeasurementPoint_mm;
            }
            set
            {
                m_LastSizeMeasurementPoint_mm = value;
            }
        }
        /// <summary>
        /// The area check runs first, so IsInside is only reached when the area is non-null. The
        /// point is written only if it lies inside that written area, with 0.001 as IsInside's
        /// third argument.
        /// </summary>
        public bool ShouldSerializeLastSizeMeasurementPoint_mm()
        {
            return (m_LastSizeMeasurementPoint_mm != null) && ShouldSerializeDispenseSizeMeasurementArea_mm() && m_DispenseSizeMeasurementArea_mm.IsInside(m_LastSizeMeasurementPoint_mm.X, m_LastSizeMeasurementPoint_mm.Y, 0.001);
        }

        [Category("Checking")]
        public Point2D MeasurementSizeSteps_mm
        {
            get
            {
                return m_MeasurementSizeSteps_mm;
            }
            set
            {
                m_MeasurementSizeSteps_mm = value;
            }
        }

        /// <summary>
        /// Steps are written whenever the point exists, whatever its values.
        /// </summary>
        public bool ShouldSerializeMeasurementSizeSteps_mm()
        {
            return (m_MeasurementSizeSteps_mm != null);
        }

        [Category("Checking")]
        public int NumberOfPointsForSizeMeasurement
        {
            get
            {
                return m_NumberOfPointsForSizeMeasurement;
            }
            set
            {
                m_NumberOfPointsForSizeMeasurement = value;
            }
        }

        /// <summary>
        /// Zero or negative counts are not written; the default is 5.
        /// </summary>
        public bool ShouldSerializeNumberOfPointsForSizeMeasurement()
        {
            return m_NumberOfPointsForSizeMeasurement > 0;
        }

        [Category("Firing")]
        public double PenDownHub_mm
        {
            get
            {
                return m_PenDownHub_mm;
            }
            set
            {
                m_PenDownHub_mm = value;
            }
        }

        [Category("Height")]
        public double NeedleDistanceToMaterial_mm
        {
            get
            {
                return m_NeedleDistanceToMaterial_mm;
            }
            set
            {
                m_NeedleDistanceToMaterial_mm = value;
            }
        }

        /// <summary>
        /// With no ShouldSerialize method, this value is always written, including its -1 default.
        /// </summary>
        public Double ServiceAreaThickness_mm
        {
            get
            {
                return m_ServiceAreaThickness_mm;
            }
            set
            {
                m_ServiceAreaThickness_mm = value;
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// May be null; DispenserTemperature reaches through it without a check and relies on its
        /// catch, while the other members test for null first.
        /// </summary>
        private PritalioController m_Pritalio;
        private bool m_DispenserLogging;
        private double m_DispenserCleaningTime_ms;
        private double m_OffsetTeachingTime_ms;
        private Point2D m_CurrentOffsetXY_mm;
        private Point2D m_DefaultOffsetXY_mm;
        private double m_OffsetZ_mm;
        private Rect2D m_CleaningArea_mm;
        private List<double> m_CleaningTimes_ms;
        private Rect2D m_DispenseSizeMeasurementArea_mm;
        private Point2D m_LastSizeMeasurementPoint_mm;
        private Point2D m_MeasurementSizeSteps_mm;
        private int m_NumberOfPointsForSizeMeasurement;
        private double m_PenDownHub_mm;
        private double m_NeedleDistanceToMaterial_mm;
        private double m_ServiceAreaThickness_mm;

        #endregion
    }
}

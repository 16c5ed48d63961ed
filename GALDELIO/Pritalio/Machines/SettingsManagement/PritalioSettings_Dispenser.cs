using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Linq;
using System.ComponentModel;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing.Design;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Device.SyreDex;
using DeviceError;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// A subcollection of all the settings used in the Pritalio machine. The settings
    /// will be persisted and loaded by an aggregator as a one group.
    /// </summary>
    public class PritalioSettings_Dispenser
    {
        #region Members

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

        #region Constructor
        /// <summary>
        ///     Standard constructor.
        /// </summary>
        public PritalioSettings_Dispenser() : this(null)
        { }

        /// <summary>
        ///     Constructor for cloned objects.
        /// </summary>
        public PritalioSettings_Dispenser(PritalioController thePritalio)
        {
            this.m_DispenserLogging = false;
            // -1 and the other negative or -999 values below mark a value as unset; the
            // ShouldSerialize methods and the offset getter depend on these markers, so changing
            // them changes what is saved and when the default offset is used.
            this.m_DispenserCleaningTime_ms = -1;
            this.m_OffsetTeachingTime_ms = 200;
            // This point lies about 1413 mm from the origin, beyond the 900 mm limit, so the first
            // read falls back to the default offset.
            this.m_CurrentOffsetXY_mm = new Point2D(-999, -999);
            this.m_DefaultOffsetXY_mm = new Point2D(34.5, -45.2);
            this.m_OffsetZ_mm = -3.5;
            this.m_CleaningArea_mm = new Rect2D(-1, -1, -1, -1);
            this.m_CleaningTimes_ms = new List<double>();
            this.m_DispenseSizeMeasurementArea_mm = new Rect2D(-1, -1, -1, -1);
            this.m_LastSizeMeasurementPoint_mm = new Point2D(-1, -1);
            this.m_MeasurementSizeSteps_mm = new Point2D(1, 1);
            this.m_NumberOfPointsForSizeMeasurement = 5;
            this.m_PenDownHub_mm = 0.7;
            this.m_NeedleDistanceToMaterial_mm = 0.035;
            this.m_ServiceAreaThickness_mm = -1;
            // May be null; every member that uses the controller must allow for that.
            this.m_Pritalio = thePritalio;
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            return "Dispenser";
        }
        #endregion

        #region Deep Copy

        /// <summary>
        /// Creates a deep copy from all values which are currently in the MachineSettings_Dispenser instance.
        /// </summary>
        /// <param name="theInput">The instance of which we copy the values.</param>
        /// <param name="theOutput">The instance of which we copy the values to.</param>
        public static void DeepCopy(PritalioSettings_Dispenser theInput, ref PritalioSettings_Dispenser theOutput)
        {
            // A null input gives a null output, discarding any instance passed in.
            if (theInput != null)
            {
                if (theOutput == null)
                {
                    // A new output keeps the same controller reference; the controller is shared,
                    // never copied, by both branches.
                    theOutput = new PritalioSettings_Dispenser(theInput.m_Pritalio);
                }
                else
                {
                    theOutput.m_Pritalio = theInput.m_Pritalio;
                }

                theOutput.m_DispenserLogging = theInput.m_DispenserLogging;
                theOutput.m_DispenserCleaningTime_ms = theInput.m_DispenserCleaningTime_ms;
                theOutput.m_OffsetTeachingTime_ms = theInput.m_OffsetTeachingTime_ms;

                // Each point is copied into a fresh instance so edits on the copy never reach the
                // input; null stays null.
                if (theInput.m_CurrentOffsetXY_mm != null)
                {
                    Point2D thePoint = new Point2D();
                    theInput.m_CurrentOffsetXY_mm.CopyValuesTo(ref thePoint);
                    theOutput.m_CurrentOffsetXY_mm = thePoint;
                }
                else
                { theOutput.m_CurrentOffsetXY_mm = null; }

                if (theInput.m_DefaultOffsetXY_mm != null)
                {
                    Point2D thePoint = new Point2D();
                    theInput.m_DefaultOffsetXY_mm.CopyValuesTo(ref thePoint);
                    theOutput.m_DefaultOffsetXY_mm = thePoint;
                }
                else
                { theOutput.m_DefaultOffsetXY_mm = null; }

                theOutput.m_OffsetZ_mm = theInput.m_OffsetZ_mm;

                if (theInput.m_CleaningArea_mm != null)
                    theOutput.m_CleaningArea_mm = theInput.m_CleaningArea_mm.DeepCopy();
                else
                    theOutput.m_CleaningArea_mm = null;

                // Cleared first so a null input list leaves the output null rather than keeping
                // the old list of a reused output.
                theOutput.m_CleaningTimes_ms = null;
                if (theInput.m_CleaningTimes_ms != null)
                {
                    theOutput.m_CleaningTimes_ms = new List<double>();
                    // A new list is built so both instances can be changed independently; doubles
                    // are copied by value.
                    for (int i = 0; i < theInput.m_CleaningTimes_ms.Count; i++)
                    {
                        theOutput.m_CleaningTimes_ms.Add(theInput.m_CleaningTimes_ms[i]);
                    }
                }

                if (theInput.m_DispenseSizeMeasurementArea_mm != null)
                    theOutput.m_DispenseSizeMeasurementArea_mm = theInput.m_DispenseSizeMeasurementArea_mm.DeepCopy();
                else
                    theOutput.m_DispenseSizeMeasurementArea_mm = null;

                if (theInput.m_LastSizeMeasurementPoint_mm != null)
                {
                    Point2D thePoint = new Point2D();
                    theInput.m_LastSizeMeasurementPoint_mm.CopyValuesTo(ref thePoint);
                    theOutput.m_LastSizeMeasurementPoint_mm = thePoint;
                }
                else
                { theOutput.m_LastSizeMeasurementPoint_mm = null; }

                if (theInput.m_MeasurementSizeSteps_mm != null)
                {
                    Point2D thePoint = new Point2D();
                    theInput.m_MeasurementSizeSteps_mm.CopyValuesTo(ref thePoint);
                    theOutput.m_MeasurementSizeSteps_mm = thePoint;
                }
                else
                { theOutput.m_MeasurementSizeSteps_mm = null; }

                theOutput.m_NumberOfPointsForSizeMeasurement = theInput.m_NumberOfPointsForSizeMeasurement;
                theOutput.m_PenDownHub_mm = theInput.m_PenDownHub_mm;
                theOutput.m_NeedleDistanceToMaterial_mm = theInput.m_NeedleDistanceToMaterial_mm;
                theOutput.m_ServiceAreaThickness_mm = theInput.m_ServiceAreaThickness_mm;
            }
            else
            {
                theOutput = null;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A reference to the PritalioController
        /// </summary>
        internal PritalioController Pritalio
        {
            get { return m_Pritalio; }
            set { m_Pritalio = value; }
        }

        /// <summary>
        /// Specifies whether the dispenser of the machine is mounted.
        /// </summary>
        [CategoryAttribute("Dispenser State")]
        [XmlIgnore]
        public bool IsDispenserMounted
        {
            get
            {
                // Each link is checked because the controller is null when built by the
                // parameterless constructor, and reports false in that case.
                return m_Pritalio != null && m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsDispenserMounted;
            }
            set
            {
                // With no controller or no dispenser the value is silently dropped.
                if (m_Pritalio != null && m_Pritalio.Dispenser != null)
                    m_Pritalio.Dispenser.IsDispenserMounted = value;
            }
        }

        /// <summary>
        /// The current temperature of the dispenser.
        /// Negative infinity if the temperature could not be read.
        /// </summary>
        [CategoryAttribute("Dispenser State")]
        [XmlIgnore]
        public double DispenserTemperature
        {
            get
            {
                double theTemperature;
                // Any failure, including a null controller or a dispenser of another type, yields
                // negative infinity instead of an exception, so a property grid can show this
                // value without a guard.
                try
                {
                    double theValue;
                    m_Pritalio.Dispenser.GetDispenserTemperature(out theValue);
                    theTemperature = theValue;
                }
                catch (Exception)
                {
                    theTemperature = double.NegativeInfinity;
                }
                return theTemperature;
            }
        }

        /// <summary>
        /// This variable specifies whether the software has to log into the dispenser module table.
        /// </summary>
        [CategoryAttribute("General")]
        public bool DispenserLogging
        {
            get { return m_DispenserLogging; }
            set { m_DispenserLogging = value; }
        }


        /// <summary>
        /// This variable specifies the time in ms which the needle will be held into the cleaningfluid while
        /// cleaning.
        /// Unit to 10ms.
        /// </summary>
        [CategoryAttribute("Configuration")]
        public double DispenserCleaningTime_ms
        {
            get { return m_DispenserCleaningTime_ms; }
            set { m_DispenserCleaningTime_ms = value; }
        }

        /// <summary>
        /// Determines if the value of DispenserCleaningTime_ms should be serialized.
        /// </summary>
        public bool ShouldSerializeDispenserCleaningTime_ms()
        {
            // Only positive cleaning times are saved, so the -1 default, and zero, stay out of the
            // file.
            return DispenserCleaningTime_ms > 0;
        }

        /// <summary>
        /// This variable specifies the time in ms within which the XY teaching will finish.
        /// Unit to 10ms.
        /// </summary>
        [CategoryAttribute("Configuration")]
        public double OffsetTeachingTime_ms
        {
            get { return m_OffsetTeachingTime_ms; }
            set { m_OffsetTeachingTime_ms = value; }
        }

        /// <summary>
        /// This variable specifies the current XY offset of the fiducial teaching tool as a Point2D.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Configuration")]
        public Point2D CurrentOffsetXY_mm
        {
            get
            {
                // A null or placeholder offset (farther than 900 mm from the origin, as the
                // -999/-999 default is at about 1413 mm) is replaced here by a copy of the default
                // offset, but only while ShouldSerializeDefaultOffsetXY_mm holds: a controller is
                // set and it has a real dispenser. Otherwise the placeholder is returned as it is.
                if (m_CurrentOffsetXY_mm == null || m_CurrentOffsetXY_mm.DistanceTo(new Point2D(0, 0)) > 900)
                {
                    if (ShouldSerializeDefaultOffsetXY_mm())
                    {
                        m_CurrentOffsetXY_mm = new Point2D();
                        // The getter writes to the field, so merely reading this property changes
                        // the stored current offset; it is copied, not shared, so later edits to
                        // the default do not move it.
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

        public bool CurrentOffsetXY_mmValid
        {
            get
            {
                if (m_CurrentOffsetXY_mm != null)
                {
                    // Same 900 mm threshold as the getter, but this check never falls back to the
                    // default, so it reports false for the -999/-999 placeholder even when a
                    // default exists.
                    return !(m_CurrentOffsetXY_mm.DistanceTo(new Point2D(0, 0)) > 900);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Determines if the value of CurrentOffsetXY_mm should be serialized.
        /// </summary>
        public bool ShouldSerializeCurrentOffsetXY_mm()
        {
            // The current offset is never written to the settings file; only DefaultOffsetXY_mm
            // is, and the current value is rebuilt from it on load or on first read.
            return false;
        }

        /// <summary>
        /// This variable specifies the XY offset in the settings file as a Point2D.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Configuration")]
        public Point2D DefaultOffsetXY_mm
        {
            get { return m_DefaultOffsetXY_mm; }
            set
            {
                m_DefaultOffsetXY_mm = value;
                // The setter uses a stricter bound than the getter: any current offset farther
                // than 100 mm from the origin is overwritten, for example 120/0, which the getter
                // and CurrentOffsetXY_mmValid would still accept.
                if (value != null && (m_CurrentOffsetXY_mm == null || (m_CurrentOffsetXY_mm.DistanceTo(new Point2D(0, 0)) > 100)))
                {
                    // The point is created first so that DeepCopyValues has a separate target and
                    // the current offset never aliases the default point passed in.
                    m_CurrentOffsetXY_mm = new Point2D(-999, -999);
                    Point2D.DeepCopyValues(value, m_CurrentOffsetXY_mm);
                }
            }
        }

        /// <summary>
        /// Determines if the value of DefaultOffsetXY_mm should be serialized.
        /// </summary>
        public bool ShouldSerializeDefaultOffsetXY_mm()
        {
            // No default offset is written when there is no controller, no dispenser object, or
            // the dispenser is Dispenser_None, so a machine without a dispensing unit saves no
            // offset.
            return m_Pritalio != null && m_DefaultOffsetXY_mm != null && m_Pritalio.Dispenser != null && !(m_Pritalio.Dispenser is Dispenser_None);
        }

        /// <summary>
        /// This variable specifies the Z offset in the settings file.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Height")]
        public double OffsetZ_mm
        {
            get { return m_OffsetZ_mm; }
            set { m_OffsetZ_mm = value; }
        }

        /// <summary>
        /// Determines if the value of OffsetZ_mm should be serialized.
        /// </summary>
        public bool ShouldSerializeOffsetZ_mm()
        {
            return OffsetZ_mmSpecified;
        }

        /// <summary> 
        /// Gets a value indicating whether the OffsetZ_mm property value is specified (is an actual machine value).
        /// </summary>
        [Browsable(false)]
        public bool OffsetZ_mmSpecified
        {
            // Values of 50 mm or more in magnitude are treated as unset and are not saved; the
            // default -3.5 counts as set.
            get { return Math.Abs(m_OffsetZ_mm) < 50; }
        }

        /// <summary>
        /// This variable specifies the area where the Z offset of the fiducial teaching tool has to be checked.
        /// An empty area will not perform the check at all.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Cleaning")]
        public Rect2D CleaningArea_mm
        {
            get { return m_CleaningArea_mm; }
            set { m_CleaningArea_mm = value; }
        }

        /// <summary>
        /// Determines if the value of CleaningArea_mm should be serialized.
        /// </summary>
        public bool ShouldSerializeCleaningArea_mm()
        {
            // The -1 default rectangle fails the positive-values test, so an area is only saved
            // once all four values are positive.
            return m_CleaningArea_mm != null && m_CleaningArea_mm.AreAllValuesPositive();
        }

        /// <summary>
        /// This variable specifies all cleaning times that were measured.
        /// If cleaning time is equal to 0, dispenser cleaning is ignored.
        /// Unit to 10ms.
        /// </summary>
        [CategoryAttribute("Cleaning")]
        public List<double> CleaningTimes_ms
        {
            get { return m_CleaningTimes_ms; }
            set { m_CleaningTimes_ms = value; }
        }

        /// <summary>
        /// Determines if the value of CleaningTimes_ms should be serialized.
        /// </summary>
        public bool ShouldSerializeCleaningTimes_ms()
        {
            return m_CleaningTimes_ms != null && m_CleaningTimes_ms.Count > 0;
        }

        /// <summary>
        /// This variable specifies the area where the dispensing size will be checked.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Checking")]
        public Rect2D DispenseSizeMeasurementArea_mm
        {
            get { return m_DispenseSizeMeasurementArea_mm; }
            set { m_DispenseSizeMeasurementArea_mm = value; }
        }

        /// <summary>
        /// Determines if the value of DispenseSizeMeasurementArea_mm should be serialized.
        /// </summary>
        public bool ShouldSerializeDispenseSizeMeasurementArea_mm()
        {
            return m_DispenseSizeMeasurementArea_mm != null && m_DispenseSizeMeasurementArea_mm.AreAllValuesPositive();
        }

        /// <summary>
        /// This variable specifies the last point in the measurement area the fiducial teaching tool has worked at.
        /// NULL if a measurement beginning at the upper left corner is required.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Checking")]
        public Point2D LastSizeMeasurementPoint_mm
        {
            get
            {
                // A null point is replaced by -1/-1 on read, so callers never get null here even
                // though the setter accepts it.
                if (m_LastSizeMeasurementPoint_mm == null)
                    m_LastSizeMeasurementPoint_mm = new Point2D(-1, -1);
                return m_LastSizeMeasurementPoint_mm; ;
            }
            set { m_LastSizeMeasurementPoint_mm = value; }
        }

        /// <summary>
        /// Determines if the value of LastSizeMeasurementPoint_mm should be serialized.
        /// </summary>
        public bool ShouldSerializeLastSizeMeasurementPoint_mm()
        {
            // The last point is only saved while the measurement area itself is saved and the
            // point lies inside it within 0.001 mm; the -1/-1 reset value therefore is never
            // written.
            return m_LastSizeMeasurementPoint_mm != null && ShouldSerializeDispenseSizeMeasurementArea_mm() && m_DispenseSizeMeasurementArea_mm.IsInside(m_LastSizeMeasurementPoint_mm, 0.001);
        }

        /// <summary>
        /// This variable specifies the measurement step distances the fiducial teaching tool has to be moved in X
        /// and Y when the size check will be performed.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Checking")]
        public Point2D MeasurementSizeSteps_mm
        {
            get { return m_MeasurementSizeSteps_mm; }
            set { m_MeasurementSizeSteps_mm = value; }
        }

        /// <summary>
        /// Determines if the value of MeasurementSizeSteps_mm should be serialized.
        /// </summary>
        public bool ShouldSerializeMeasurementSizeSteps_mm()
        {
            return (m_MeasurementSizeSteps_mm != null);
        }

        /// <summary>
        /// This variable specifies the number of points the fiducial teaching tool will dispense while taking one
        /// size measurement.
        /// </summary>
        [CategoryAttribute("Checking")]
        public int NumberOfPointsForSizeMeasurement
        {
            get { return m_NumberOfPointsForSizeMeasurement; }
            set { m_NumberOfPointsForSizeMeasurement = value; }
        }

        /// <summary>
        /// Determines if the value of NumberOfPointsForSizeMeasurement should be serialized.
        /// </summary>
        public bool ShouldSerializeNumberOfPointsForSizeMeasurement()
        {
            // Zero or negative point counts are not saved, so the file keeps only a usable count.
            return m_NumberOfPointsForSizeMeasurement > 0;
        }

        /// <summary>
        /// This variable specifies the additional hub of the Z axis when dispensing a dot.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Firing")]
        public double PenDownHub_mm
        {
            get { return m_PenDownHub_mm; }
            set { m_PenDownHub_mm = value; }
        }


        /// <summary>
        /// This variable specifies the distance between the needle and the material.
        /// Unit to mm.
        /// </summary>
        [CategoryAttribute("Height")]
        public double NeedleDistanceToMaterial_mm
        {
            get { return m_NeedleDistanceToMaterial_mm; }
            set { m_NeedleDistanceToMaterial_mm = value; }
        }

        /// <summary>
        /// Determines the thickness of the usable service area
        /// </summary>
        public double ServiceAreaThickness_mm
        {
            get { return m_ServiceAreaThickness_mm; }
            set { m_ServiceAreaThickness_mm = value; }
        }
        #endregion
    }
}

/*
 * Holds the laser configuration of one machine, fills every value with a default in the
 * constructor and exposes each one as a property with property-grid categories. The
 * ShouldSerialize methods, which XmlSerializer honours, decide which values are written, so an
 * omitted value comes back as the constructor default on load. DeepCopy moves the values between
 * two instances and gives the output its own power map entries and offset point.
 * LaserMountingPlateTemperature reads live from the controller rather than from a stored field.
 * SynchronizeLaserOffset hands the offset grid file, or an empty path, to the movement controller.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using System.ComponentModel;
using static GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.Pritalio.Machines.Properties;


namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Each private field backs exactly one public property; the controller reference is exposed
    /// only through an internal property, so XML serialization of the public members leaves it out.
    /// </summary>
    public class PritalioSettings_Laser
    {
        /// <summary>
        /// Read only by LaserMountingPlateTemperature; it is null after the parameterless
        /// constructor and DeepCopy never copies it.
        /// </summary>
        private PritalioController m_Pritalio;

        private int m_LaserPowerCircuitWarmup_ms;
        /// <summary>
        /// ShouldSerializePowerMap reads Count on this list, so it expects the list to be non-null
        /// whenever the object is serialized.
        /// </summary>
        private List<PowerPair> m_PowerMap;
        /// <summary>
        /// OffsetXY_mmValid only accepts this point when it is non-null and lies less than 9999
        /// from the origin.
        /// </summary>
        private Point2D m_OffsetXY_mm;
        private double m_LaserPowerMinimum_mw;
        private double m_LaserPowerCalibrationOpt_mw;
        private bool m_EnablePowerCalibrationOnStartup;
        private double m_FocusHeight_mm;
        private string m_FileForLaserOffsetGrid;
        private bool m_UseLaserOffsetGrid;
        private int m_PowerCalibrationInterval_s;
        private double m_LaserMountingPlateMaxTemperature_c;
        private double m_SVEOStandbyTimer_s;
        private double m_FocusRadius_mm;


        /// <summary>
        /// A settings object built this way has no controller, so LaserMountingPlateTemperature
        /// reports negative infinity until Pritalio is set.
        /// </summary>
        public PritalioSettings_Laser()
            :this(null)
        {
        }

        /// <summary>
        /// Every setting starts at its default here; the controller may be null and can be set
        /// later through Pritalio.
        /// </summary>
        public PritalioSettings_Laser(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;

            // The default point (0, 32) lies 32 from the origin, so it counts as valid and is
            // written on save.
            m_OffsetXY_mm = new Point2D(0, 32);
            m_FocusRadius_mm = 0.42;
            m_PowerMap = new List<PowerPair>();

            // Starts at -1 and keeps that value until something sets it.
            m_LaserPowerCalibrationOpt_mw = -1;
            m_LaserPowerMinimum_mw = 120.0;
            // 50 * 60 gives 3000 seconds.
            m_SVEOStandbyTimer_s = 50 * 60;//50 min

            m_UseLaserOffsetGrid = false;
            m_FileForLaserOffsetGrid = String.Empty;

            m_FocusHeight_mm = 3.3;

            m_LaserPowerCircuitWarmup_ms = 35000;
            m_EnablePowerCalibrationOnStartup = true;
            // 30 * 60 gives 1800 seconds.
            m_PowerCalibrationInterval_s = 30 * 60;
            m_LaserMountingPlateMaxTemperature_c = 32.5;
        }

        /// <summary>
        /// Returns the same resource string whatever the values are, so every instance shows under
        /// one name in a list or grid.
        /// </summary>
        public override string ToString()
        {
            return Resources.ProtoLaseSettings;
        }

        /// <summary>
        /// Deep copy the entire given laser settings object to a output object.
        /// </summary>
        /// <param name="theInput">Given object to deep copy.</param>
        /// <param name="theOutput">Output copy object.</param>
        public static void DeepCopy(PritalioSettings_Laser theInput, ref PritalioSettings_Laser theOutput)
        {
            // A null input makes the output null and drops any object the caller passed in.
            if (theInput == null)
            {
                theOutput = null;
                return;
            }

            // An existing output is reused and its fields are overwritten in place. Neither the
            // controller nor InitializeOnPenDown is copied: a reused output keeps its own values,
            // and a new one has a null controller and false.
            if (theOutput == null)
            {
                theOutput = new PritalioSettings_Laser();
            }

            theOutput.m_LaserPowerCircuitWarmup_ms = theInput.m_LaserPowerCircuitWarmup_ms;
            // The power map and its entries are copied, so editing, adding or removing entries
            // through either object does not show in the other; a null map stays null.
            theOutput.m_PowerMap = theInput.m_PowerMap == null ? null : theInput.m_PowerMap.ConvertAll(p => new PowerPair { NP_mW = p.NP_mW, MP_mW = p.MP_mW });

            // The point is copied into a fresh Point2D so the two settings objects never share one
            // offset instance; a null offset stays null.
            if (theInput.m_OffsetXY_mm == null)
            {
                theOutput.m_OffsetXY_mm = null;
            }
            else
            {
                Point2D aCopy = new Point2D();
                Point2D.DeepCopyValues(theInput.m_OffsetXY_mm, aCopy);
                theOutput.m_OffsetXY_mm = aCopy;
            }

            theOutput.m_UseLaserOffsetGrid = theInput.m_UseLaserOffsetGrid;
            theOutput.m_FileForLaserOffsetGrid = theInput.m_FileForLaserOffsetGrid;
            theOutput.m_FocusHeight_mm = theInput.m_FocusHeight_mm;

            theOutput.m_LaserPowerMinimum_mw = theInput.m_LaserPowerMinimum_mw;
            theOutput.m_LaserPowerCalibrationOpt_mw = theInput.m_LaserPowerCalibrationOpt_mw;
            theOutput.m_EnablePowerCalibrationOnStartup = theInput.m_EnablePowerCalibrationOnStartup;

            theOutput.m_PowerCalibrationInterval_s = theInput.m_PowerCalibrationInterval_s;
            theOutput.m_FocusRadius_mm = theInput.m_FocusRadius_mm;

            theOutput.m_LaserMountingPlateMaxTemperature_c = theInput.m_LaserMountingPlateMaxTemperature_c;
            theOutput.m_SVEOStandbyTimer_s = theInput.m_SVEOStandbyTimer_s;
        }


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

        [Category("Laser State")]
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.ReadOnly(true)]
        public double LaserMountingPlateTemperature
        {
            // Any exception from the lookup gives negative infinity, including the
            // NullReferenceException thrown when no controller is set, so callers must treat that
            // value as "no reading".
            get
            {
                double aTemp;
                try
                {
                    m_Pritalio.LifeTimeCounter.GetTemperature(GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting.Temperatures.LaserMountingPlateCurrent, false, out aTemp);
                    return aTemp;
                }
                catch (Exception)
                {
                    return Double.NegativeInfinity;
                }
            }
        }

        [Category("Configuration")]
        [Description("Warmup time for powering up the laser circuit.")]
        public int LaserPowerCircuitWarmup_ms
        {
            get
            {
                return m_LaserPowerCircuitWarmup_ms;
            }
            set
            {
                m_LaserPowerCircuitWarmup_ms = value;
            }
        }

        /// <summary>
        /// The value is written only when it is zero or more; a negative value such as -1 is
        /// omitted, and loading then keeps the default of 35000.
        /// </summary>
        public bool ShouldSerializeLaserPowerCircuitWarmup_ms()
        {
            return m_LaserPowerCircuitWarmup_ms >= 0;
        }


        [Category("Configuration")]
        [Description("Powermap for the Laser - only used for ProtoWeld.")]
        public List<PowerPair> PowerMap
        {
            get
            {
                return m_PowerMap;
            }
            set
            {
                m_PowerMap = value;
            }
        }

        /// <summary>
        /// An empty map is not written, and loading then keeps the constructor's empty list.
        /// </summary>
        public bool ShouldSerializePowerMap()
        {
            return m_PowerMap.Count > 0;
        }

        [Category("Configuration")]
        public Point2D OffsetXY_mm
        {
            get
            {
                return m_OffsetXY_mm;
            }
            set
            {
                m_OffsetXY_mm = value;
            }
        }

        [Category("Configuration")]
        [Description("Minimum power the laser has to deliver.")]
        public double LaserPowerMinimum_mw
        {
            get
            {
                return m_LaserPowerMinimum_mw;
            }
            set
            {
                m_LaserPowerMinimum_mw = value;
            }
        }

        [Category("Configuration")]
        [Description("Maximum power the laser reached during teaching.")]
        [ReadOnly(true)]
        public double LaserPowerCalibrationOpt_mw
        {
            get
            {
                return m_LaserPowerCalibrationOpt_mw;
            }
            set
            {
                m_LaserPowerCalibrationOpt_mw = value;
            }
        }

        [Category("Configuration")]
        [Description("Enable or disable the oven temperature calibration on Cpro startup.")]
        public bool EnablePowerCalibrationOnStartup
        {
            get
            {
                return m_EnablePowerCalibrationOnStartup;
            }
            set
            {
                m_EnablePowerCalibrationOnStartup = value;
            }
        }

        [Category("Configuration")]
        [Description("Move Z2 to this height for optimal laser focus position.")]
        public double FocusHeight_mm
        {
            get
            {
                return m_FocusHeight_mm;
            }
            set
            {
                m_FocusHeight_mm = value;
            }
        }

        /// <summary>
        /// Ties saving to the validity check: a null offset, or one such as (10000, 0) at 9999 or
        /// more from the origin, is left out, and the default (0, 32) returns on load.
        /// </summary>
        public bool ShouldSerializeOffsetXY_mm()
        {
            return OffsetXY_mmValid;
        }

        [Browsable(false)]
        public bool OffsetXY_mmValid
        {
            get
            {
                // DistanceTo is measured against the origin, so for (3, 4) the distance is 5 and
                // the offset is valid.
                return m_OffsetXY_mm != null && m_OffsetXY_mm.DistanceTo(Point2D.Zero) < 9999;
            }
        }

        [Category("Laser Offset")]
        public string FileForLaserOffsetGrid
        {
            get
            {
                return m_FileForLaserOffsetGrid;
            }
            set
            {
                m_FileForLaserOffsetGrid = value;
            }
        }

        [Category("Laser Offset")]
        public bool UseLaserOffsetGrid
        {
            get
            {
                return m_UseLaserOffsetGrid;
            }
            set
            {
                m_UseLaserOffsetGrid = value;
            }
        }

        [Category("Configuration")]
        [Description("Time until laser power calibration is called.")]
        public int PowerCalibrationInterval_s
        {
            get
            {
                return m_PowerCalibrationInterval_s;
            }
            set
            {
                m_PowerCalibrationInterval_s = value;
            }
        }

        /// <summary>
        /// Always true, so the interval is written even when it equals the default or zero.
        /// </summary>
        public bool ShouldSerializePowerCalibrationInterval_s()
        {
            return true;
        }

        [Category("Configuration")]
        [Description("Temperature on laser mounting plate before temperature monitoring event is triggered.")]
        public double LaserMountingPlateMaxTemperature_c
        {
            get
            {
                return m_LaserMountingPlateMaxTemperature_c;
            }
            set
            {
                m_LaserMountingPlateMaxTemperature_c = value;
            }
        }

        /// <summary>
        /// Always true, so the threshold is written on every save.
        /// </summary>
        public bool ShouldSerializeLaserMountingPlateMaxTemperature_c()
        {
            return true;
        }


        [Category("Configuration")]
        [Description("Temperature on laser mounting plate before temperature monitoring event is triggered.")]
        public double SVEOStandbyTimer_s
        {
            get
            {
                return m_SVEOStandbyTimer_s;
            }
            set
            {
                m_SVEOStandbyTimer_s = value;
            }
        }

        /// <summary>
        /// Always true, so the standby time is written on every save.
        /// </summary>
        public bool ShouldSerializeSVEOStandbyTimer_s()
        {
            return true;
        }

        [Category("Configuration")]
        [Description("Radius of the Laser beam at the focus point.")]
        public double FocusRadius_mm
        {
            get
            {
                return m_FocusRadius_mm;
            }
            set
            {
                m_FocusRadius_mm = value;
            }
        }


        /// <summary>
        /// Syncing of the laser offsets on the machine and from the given settings object.
        /// </summary>
        /// <param name="thePritalio">Access to hardware device.</param>
        /// <param name="theSettings">Given settings object to take the laser offset from or the path.</param>
        /// <param name="isForceReload">Should the offset grid be enforced to reload.</param>
        /// <returns>Error code on problems.</returns>
        internal static Result SynchronizeLaserOffset(
            PritalioController thePritalio, 
            PritalioSettings_Laser theSettings, 
            bool isForceReload)
        {
            string offsetPath = string.Empty;

            // When the grid is switched off the empty path is passed on, even if a file name is
            // still stored.
            if (theSettings.UseLaserOffsetGrid)
            {
                offsetPath = theSettings.FileForLaserOffsetGrid;
            }

            // Both arguments must be non-null because their members are used directly. The call's
            // result reaches the caller unchanged, since a non-error result returns NoError either
            // way.
            Result result = thePritalio.Movement.InitLaserOffsetCalibration(offsetPath, isForceReload);
            if (result != Result.NoError)
            {
                return result;
            }

            return Result.NoError;
        }


        #region laser start-up on pen down
        /// <summary>Whether the laser is initialised when the pen is first lowered; off on machines without that option.</summary>
        public bool InitializeOnPenDown { get; set; }
        #endregion
    }
}

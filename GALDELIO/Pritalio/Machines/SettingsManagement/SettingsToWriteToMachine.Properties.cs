using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Device;
using GALDELIO.Pritalio.Machines.Machine;
using System.Xml.Schema;
using System.Xml.Linq;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Xml container class storing values that shall be written on the machine
    /// </summary>
    /// <remarks>this class is similiar to the 'MachineSettings' but it does not contain any default values and has '..Specified' properties</remarks>
    public partial class SettingsToWriteToMachine
    {
        #region Constructor

        /// <summary>
        /// Machine values are used only when both the machine and its settings object exist. If
        /// either is null, the defaults apply, so a half-initialised machine never supplies partial
        /// values.
        /// </summary>
        private void initValues()
        {
            if (m_Pritalio != null && m_Pritalio.Settings != null)
                initValuesFromPritalio();
            else
                initWithDefaultValues();
        }
        #endregion

        #region Properties

        public bool ShouldSerializeWorkingArea_NoVacuumTable_mm()
        {
            return m_WorkingArea_NoVacuumTable_mm != null && m_WorkingArea_NoVacuumTable_mm.AreAllValuesPositive();
        }

        public Rect3D SoftFrame_mm
        {
            get { return m_SoftFrame_mm; }
            set { m_SoftFrame_mm = value; }
        }

        /// <summary>
        /// Enables reading/writing the softframe values.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool SoftFrame_mmSpecified
        {
            get { return m_SoftFrame_mm != null && m_SoftFrame_mm.AreAllValuesPositive(); }
            set { }
        }

        /// <summary>
        /// Flag to control the usage of the pneumatic vacuum for the clamps, has influence to compressed air usage 
        /// and results in remote control IO commands 10 and 11 (see IOFunction)
        /// </summary>
        public bool UsePneumaticPressure
        {
            get { return m_UsePneumaticPressure; }
            // Any assignment marks the value as specified, including false. Setting false
            // therefore still writes an explicit false to the file, while a value never assigned
            // is left out.
            set { m_UsePneumaticPressure = value; m_UsePneumaticPressureSpecified = true; }
        }

        /// <summary>
        /// Enables reading/writing the UsePneumaticPressure flag
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool UsePneumaticPressureSpecified
        {
            get { return m_UsePneumaticPressureSpecified; }
            // The setter ignores its value. When XmlSerializer reads a file it may assign this
            // flag, but that has no effect. The flag only becomes true through the
            // UsePneumaticPressure setter.
            set { }
        }

        /// <summary>
        /// not supported any more since CMM2
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ToolExchangeOffsetForDrillingTools_mmSpecified
        {
            get { return m_ToolExchangeOffsetForDrillingTools_mmSpecified; }
            // Like the other Specified flags here, this ignores assignments. Only the paired value
            // setter can turn it on.
            set { }
        }

        /// <summary>
        /// not supported any more since CMM2
        /// </summary>
        public double ToolExchangeOffsetForDrillingTools_mm
        {
            get { return m_ToolExchangeOffsetForDrillingTools_mm; }
            // When the serializer reads this element, the setter runs and the flag is set. A
            // loaded value is therefore written back on the next save.
            set { m_ToolExchangeOffsetForDrillingTools_mm = value; m_ToolExchangeOffsetForDrillingTools_mmSpecified = true; }
        }

        /// <summary>
        /// not supported any more since CMM2
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified
        {
            get { return m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified; }
            set { }
        }

        /// <summary>
        /// not supported since CMM2
        /// </summary>
        public double ToolExchangeWithAdjustment_OffsetForDrillingTools_mm
        {
            get { return m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm; }
            set { m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm = value; m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified = true; }
        }

        /// <summary>
        /// not supported any more since CMM2
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ToolExchangeOffsetForRefHoleTools_mmSpecified
        {
            get { return m_ToolExchangeOffsetForRefHoleTools_mmSpecified; }
            set { }
        }

        /// <summary>
        /// not supported any more since CMM2
        /// </summary>
        public double ToolExchangeOffsetForRefHoleTools_mm
        {
            get { return m_ToolExchangeOffsetForRefHoleTools_mm; }
            set { m_ToolExchangeOffsetForRefHoleTools_mm = value; m_ToolExchangeOffsetForRefHoleTools_mmSpecified = true; }
        }

        /// <summary>
        /// not supported since CMM2
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified
        {
            get { return m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified; }
            set { }
        }

        /// <summary>
        /// not supported since CMM2
        /// </summary>
        public double ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm
        {
            get { return m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm; }
            set { m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm = value; m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified = true; }
        }

        /// <summary>
        /// The z-position which is reached, when the milling tool turret turns and no milling spindle is in the spindle slot
        /// </summary>
        public double ToolMagazineChangeHeight
        {
            // Whether this is written is decided by ToolMagazineChangeHeightSpecified, which needs
            // a positive value.
            get { return m_ToolMagazineChangeHeight; }
            set { m_ToolMagazineChangeHeight = value; }
        }

		/// <summary>
		/// Change height property usable for persistence and PritalioSettings 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool ToolMagazineChangeHeightSpecified
		{
			// Only a positive height is written. A value of 0.0 or below is treated as unset and
			// left out of the file.
			get { return m_ToolMagazineChangeHeight > 0.0; }
			set {}
		}

        /// <summary>
        /// The z-position which is reached, when the milling tool turret turns and a milling spindle is in the spindle slot
        /// </summary>
        public double ToolMagazineMaxChangeHeight
        {
            // Whether this is written is decided by ToolMagazineMaxChangeHeightSpecified, which
            // needs a positive value.
            get { return m_ToolMagazineMaxChangeHeight; }
            set { m_ToolMagazineMaxChangeHeight = value; }
        }

		/// <summary>
		/// Max. change height property usable for persistence and PritalioSettings 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool ToolMagazineMaxChangeHeightSpecified
		{
			// Same rule as ToolMagazineChangeHeightSpecified: zero or negative heights are not
			// stored.
			get { return m_ToolMagazineMaxChangeHeight > 0.0; }
			set { }
		}

        /// <summary>
        /// The position at which a tool change is made
        /// </summary>
        public Point3D PausePosition_mm
        {
            // The stored point is shared with the caller, not copied. PausePosition_mmSpecified
            // checks its coordinates at the moment of saving.
            get { return m_PausePosition_mm; }
            set { m_PausePosition_mm = value; }
        }

        /// <summary>
        /// Pause position property usable for persistence and PritalioSettings 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool PausePosition_mmSpecified
        {
            // The point is written only when it is non-null and every coordinate is zero or above.
            // One negative coordinate, for example Z = -1, leaves out the whole position.
            get { return (m_PausePosition_mm != null) && (m_PausePosition_mm.X >= 0) && (m_PausePosition_mm.Y >= 0) && (m_PausePosition_mm.Z >= 0); }
            set { }
        }

        /// <summary>
        /// Maximum acceleration of the X/Y axis while milling
        /// </summary>
        public double MaxAxisAccelerationXY_m_s
        {
            get { return m_MaxAxisAccelerationXY_m_s; }
            set { m_MaxAxisAccelerationXY_m_s = value; }
        }

        /// <summary>
        /// Acceleration property usable for persistence and PritalioSettings 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool MaxAxisAccelerationXY_m_sSpecified
        {
            // A zero or negative acceleration counts as unset, so no value is written for it.
            get { return m_MaxAxisAccelerationXY_m_s > 0; }
            set { }
        }

        /// <summary>
        /// Maximum acceleration of the Z axis
        /// </summary>
        public double MaxAxisAccelerationZ_m_s
        {
            get { return m_MaxAxisAccelerationZ_m_s; }
            set { m_MaxAxisAccelerationZ_m_s = value; }
        }

        /// <summary>
        /// Acceleration property usable for persistence and PritalioSettings 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool MaxAxisAccelerationZ_m_sSpecified
        {
            // A zero or negative acceleration counts as unset, so no value is written for it.
            get { return m_MaxAxisAccelerationZ_m_s > 0; }
            set { }
        }


        /// <summary>
        /// Milling depth adjusting velocity of the Z axis
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool MillingDepthAdjustingVelocityZ_mm_sSpecified
        {
            // Only a positive velocity is written. Zero and negative values stay out of the file.
            get { return m_MillingDepthAdjustingVelocityZ_mm_s > 0; }
            set { }
        }

        
        /// <summary>
        /// Milling depth adjusting velocity of the Z axis
        /// </summary>
        public double MillingDepthAdjustingVelocityZ_mm_s
        {
            get { return m_MillingDepthAdjustingVelocityZ_mm_s; }
            set { m_MillingDepthAdjustingVelocityZ_mm_s = value; }
        }

        /// <summary>
        /// Array of values describing the time the laser is emitting radiation during pulsed radiation depending on the laser power of the pritalio.
        /// The reference for those values is the 150 W YAG laser
        /// </summary>
        public double[] MillingTimesLaser_ms
        {
            // The array is stored and returned as given, without a copy. Changes to its elements
            // by the caller therefore affect the values written.
            get { return m_LaserMillingTimes_ms; }
            set { m_LaserMillingTimes_ms = value; }
        }

        ///<remarks>Never called by Xmlserializer</remarks>
        public bool ShouldSerializeLaserMillingTimes_ms()
        {
            return true; //Always true, because never reached
        }

        /// <summary>
        /// Configuration value on how long should be wait after sending the command to set the laser diodes
        /// current IO state until taking the image  
        /// </summary>
        public int TimeToStabilize_ms
        {
            // Whether this value is written depends on ShouldSerializeTimeToStabilize_ms below.
            get { return m_TimeToStabilize_ms; }
            set { m_TimeToStabilize_ms = value; }
        }

        public bool ShouldSerializeTimeToStabilize_ms()
        {
            // Zero is a valid wait time and is written. Only a negative value, for example -1,
            // marks the setting as unset and omits it.
            return m_TimeToStabilize_ms >= 0;
        }

        /// <summary>
        /// Configuration value on how long the machine should wait before shooting a laser shot to let the LasCalc do his work and 
        /// to activate the lasers again without removing the vacuum 
        /// </summary>
        public int TimeToStabilizeLaser_ms
        {
            get { return m_TimeToStabilizeLaser_ms; }
            set { m_TimeToStabilizeLaser_ms = value; }
        }

        public bool ShouldSerializeTimeToStabilizeLaser_ms()
        {
            // Same rule as TimeToStabilize_ms: zero is kept, and negative values are left out.
            return m_TimeToStabilizeLaser_ms >= 0;
        }

        /// <summary>
        /// Only called from PritalioSettings for reading and writing the specific fileEnding 
        /// </summary>
        public string CalibrationFileEnding
        {
            // Nothing here limits when this is written; it is serialized whenever its value is not
            // null.
            get { return m_CalibrationFileEnding; }
            set { m_CalibrationFileEnding = value; }
        }

        /// <summary>
        /// Only called from PritalioSettings for reading and writing the content of the specific file ending 
        /// </summary>
        public string CalibrationFileContent
        {
            // Nothing here limits when this is written; it is serialized whenever its value is not
            // null.
            get { return m_CalibrationFileContent; }
            set { m_CalibrationFileContent = value; }
        }

        /// <summary>
        /// Only called from PritalioSettings for reading and writing the content of the external calibration file GM-reference.Calib
        /// </summary>
        public string GMReferenceCalib
        {
            get { return m_GMReferenceCalib; }
            set { m_GMReferenceCalib = value; }
        }

        public bool ShouldSerializeGMReferenceCalib()
        {
            // A null or empty string is not written. After a reload the property is then left
            // unset rather than holding an empty string.
            return !string.IsNullOrEmpty(m_GMReferenceCalib);
        }

        /// <summary>
        /// Only called from PritalioSettings for reading and writing the content of the external adjustment calibration file
        /// </summary>
        public string CalibrationAdjustment
        {
            get { return m_CalibrationAdjustment; }
            set { m_CalibrationAdjustment = value; }
        }

        public bool ShouldSerializeCalibrationAdjustment()
        {
            // A null or empty string is not written, so no empty element appears in the file.
            return !string.IsNullOrEmpty(m_CalibrationAdjustment);
        }

        /// <summary>
        /// Only called from PritalioSettings for reading and writing the file type of the external adjustment calibration file
        /// </summary>
        public string CalibrationAdjustmentFileType
        {
            get { return m_CalibrationAdjustmentFileType; }
            set { m_CalibrationAdjustmentFileType = value; }
        }

        public bool ShouldSerializeCalibrationAdjustmentFileType()
        {
            // A null or empty string is not written, so no empty element appears in the file.
            return !string.IsNullOrEmpty(m_CalibrationAdjustmentFileType);
        }

        public string CalibX
        {
            // No ShouldSerialize or Specified member exists for this property, so it is written
            // whenever it is not null.
            get { return m_CalibX; }
            set { m_CalibX = value; }
        }

        public string CalibY
        {
            // No ShouldSerialize or Specified member exists for this property, so it is written
            // whenever it is not null.
            get { return m_CalibY; }
            set { m_CalibY = value; }
        }

        /// <summary>
        /// Enabling browsing of milling width configuration
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool MillingWidthConfigurationSpecified
        {
            // A null configuration leaves out the whole element. Browsable(false) keeps this
            // helper flag out of property grids.
            get { return m_MillingWidthConfiguration != null; }
            set { }
        }

        /// <summary>
        /// data holder for the milling with adjustment
        /// </summary>
        public PritalioSettings_AdjusterRamp MillingWidthConfiguration
        {
            // Whether this is written is decided by MillingWidthConfigurationSpecified.
            get { return m_MillingWidthConfiguration; }
            set { m_MillingWidthConfiguration = value; }
        }

        /// <summary>
        /// Enabling browsing of tool depth sensor configuration
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool ToolDepthSensorSpecified
        {
            // A null sensor object leaves out the whole element. Browsable(false) keeps this
            // helper flag out of property grids.
            get { return m_ToolDepthSensor != null; }
            set { }
        }

        /// <summary>
        /// data holder for tool depth sensor
        /// </summary>
        public PritalioSettings_ToolDepthSensor ToolDepthSensor
        {
            // Whether this is written is decided by ToolDepthSensorSpecified.
            get { return m_ToolDepthSensor; }
            set { m_ToolDepthSensor = value; }
        }

        /// <summary>
        /// Specifies the maximum Z2 axis position that is accepted before a warning is displayed. 
        /// </summary>
        public double MaxZ2_mm
        {
            get { return m_MaxZ2_mm; }
            set { m_MaxZ2_mm = value; }
        }

        /// <summary>
        /// Max Z2 position property usable for persistence and PritalioSettings 
        /// </summary>
        public bool ShouldSerializeMaxZ2_mm()
        {
            // A positive value is written, while zero or below counts as unset.
            return m_MaxZ2_mm > 0;
        }

        /// <summary>
        /// Tool exchange position for main e.g. PCB clamp
        /// </summary>
        public Point2D ToolExchangePositionForMainClamp_mm
        {
            get { return m_ToolExchangePositionForMainClamp_mm; }
            set { m_ToolExchangePositionForMainClamp_mm = value; }
        }

        /// <summary>
        /// Tool exchange position for main clamp property usable for persistence and PritalioSettings
        /// </summary>
        public bool ShouldSerializeToolExchangePositionForMainClamp_mm()
        {
            // Only a null point is left out. A point at 0/0 is still written.
            return m_ToolExchangePositionForMainClamp_mm != null;
        }

        /// <summary>
        /// Tool exchange position for auxiliary e.g. Panel clamp
        /// </summary>
        public Point2D ToolExchangePositionForAuxiliaryClamp_mm
        {
            get { return m_ToolExchangePositionForAuxiliaryClamp_mm; }
            set { m_ToolExchangePositionForAuxiliaryClamp_mm = value; }
        }

        /// <summary>
        /// Tool exchange position for auxiliary clamp property usable for persistence and PritalioSettings
        /// </summary>
        public bool ShouldSerializeToolExchangePositionForAuxiliaryClamp_mm()
        {
            // Only a null point is left out. A point at 0/0 is still written.
            return m_ToolExchangePositionForAuxiliaryClamp_mm != null;
        }

        /// <summary>
        /// Tool exchange position for LSC
        /// </summary>
        public double LSCPosition_mm
        {
            get { return m_LSCYPosition_mm; }
            set { m_LSCYPosition_mm = value; }
        }

        /// <summary>
        /// Tool exchange position for LSC property usable for persistence and PritalioSettings
        /// </summary>
        public bool ShouldSerializeLSCPosition_mm()
        {
            // Always written, even when the value is 0.
            return true;
        }

        /// <summary>
        /// Max LSC Deviation
        /// </summary>
        public double MaxLSCDeviation_mm
        {
            get { return m_MaxLSCDeviation_mm; }
            set { m_MaxLSCDeviation_mm = value; }
        }

        /// <summary>
        /// Max LSC Deviation property usable for persistence and PritalioSettings
        /// </summary>
        public bool ShouldSerializeMaxLSCDeviation_mm()
        {
            // Always written, even when the value is 0.
            return true;
        }

        public bool EnableLSC
        {
            get { return m_EnableLSC; }
            set { m_EnableLSC = value; }
        }

        public bool ShouldSerializeEnableLSC()
        {
            // Always written, so false is stored explicitly.
            return true;
        }

        /// <summary>
        /// The Nr. of Tool Exchange positions 
        /// </summary>
        public int NoToolPos
        {
            // This count is kept separately from the ToolExchangePositions list and is not derived
            // from it.
            set { m_ToolExchangePositionsCount = value; }
            get { return m_ToolExchangePositionsCount; }
        }

        /// <summary>
        /// Tool exchange positions property usable for persistence and PritalioSettings
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool ToolExchangePositionsSpecified
        {
            // This depends on the count, not on the list. The list is written only when NoToolPos
            // is above zero. A count of 0 leaves out the list even when it holds points, and a
            // positive count with a null list writes no points.
            get { return m_ToolExchangePositionsCount > 0; }
            set { }
        }

        /// <summary>
        /// Tool exchange positions
        /// </summary>
        public List<Point2D> ToolExchangePositions
        {
            // The list is stored as given, without a copy, so later changes by the caller show up
            // here.
            set { m_ToolExchangePositions = value; }
            get { return m_ToolExchangePositions; }
        }
        #endregion

    } 

}

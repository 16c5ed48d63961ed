/*
 * Holds a flat set of machine settings that is serialized to XML with XmlSerializer and later
 * written back into a PritalioController's settings, tool controller and calibration files. Built
 * with a controller that has settings, it takes a snapshot of backlash, working areas, camera,
 * tool-exchange and motion values, embeds the calibration and spindle file texts, and records the
 * tool magazine positions; without one it fills -1, null or empty sentinels. Paired Specified
 * properties and ShouldSerialize methods decide which values go into the XML and, in
 * syncPritalioSettings, which of most values are copied back, so sentinels are skipped both ways.
 * SynchronizeValuesToMachine is the return path: it ensures settings exist, adjusts working areas
 * for older software versions, then syncs settings, tool controller and correction files in that
 * order, stops at the first error, and saves the settings only when no step failed or reported
 * FILE_OVERWRITTEN.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Reflection;

using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.CorrectionController;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.ToolControlling;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using System.ComponentModel;


namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
    /// <summary>
    /// An instance is either a snapshot taken from a controller through the second constructor or
    /// an empty shell. When XmlSerializer deserializes this type it uses the parameterless
    /// constructor, so it starts from the default sentinels and only the elements present in the
    /// XML overwrite them.
    /// </summary>
    public class SettingsToWriteToMachine
    {
        /// <summary>
        /// Controller whose settings are read at construction and written by
        /// SynchronizeValuesToMachine. When it is null, initValues picks the defaults and
        /// SynchronizeValuesToMachine returns NO_ERROR without doing anything.
        /// </summary>
        private PritalioController m_Pritalio;
        private ulong m_Checksum;
        private Boolean m_HasSuccesfullyReadFromMachine;
        private String m_SoftwareVersion;
        private Double m_TableHeightLevel_mm;
        private Point2D m_CameraOffset_mm;
        /// <summary>
        /// Kept in step with m_CameraOffset_mm by the CameraOffset_mm setter, but
        /// CameraOffset_mmSpecified can also set it on its own. A non-null offset may therefore
        /// still be marked unspecified, which is the state initWithDefaultValues leaves.
        /// </summary>
        private Boolean m_CameraOffset_mmSpecified;
        private CameraLensType m_LensType;
        private double m_CameraFocusDistanceToSurface25D_mm;
        private Double m_BacklashX_mm;
        private Double m_BacklashY_mm;
        private Double m_BacklashZ_mm;
        private Int64 m_MaxRotation_rpm;
        private Rect2D m_WorkingArea_WithVacuumTable_mm;
        private Rect2D m_WorkingArea_NoVacuumTable_mm;
        private Rect3D m_SoftFrame_mm;
        private Boolean m_UsePneumaticPressure;
        /// <summary>
        /// This flag and the four tool-exchange Specified fields below are raised by their value
        /// property setters and reset only by the init methods. Their own Specified setters ignore
        /// assignment.
        /// </summary>
        private Boolean m_UsePneumaticPressureSpecified;
        private Double m_ToolExchangeOffsetForDrillingTools_mm;
        private Boolean m_ToolExchangeOffsetForDrillingTools_mmSpecified;
        private Double m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm;
        private Boolean m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified;
        private Double m_ToolExchangeOffsetForRefHoleTools_mm;
        private Boolean m_ToolExchangeOffsetForRefHoleTools_mmSpecified;
        private Double m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm;
        private Boolean m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified;
        private Double m_ToolMagazineChangeHeight;
        private Double m_ToolMagazineMaxChangeHeight;
        private Point3D m_PausePosition_mm;
        private Double m_MaxAxisAccelerationXY_m_s;
        private Double m_MaxAxisAccelerationZ_m_s;
        private Double m_MillingDepthAdjustingVelocityZ_mm_s;
        private String m_CalibrationFileEnding;
        /// <summary>
        /// Calibration files are held as whole texts, filled by readCalibrationFileContent and
        /// written back to new files by syncCorrection. The ending and file type fields keep the
        /// extension including its leading dot.
        /// </summary>
        private String m_CalibrationFileContent;
        private String m_CalibrationAdjustment;
        private String m_CalibrationAdjustmentFileType;
        /// <summary>
        /// Spindle calibration texts. initWithDefaultValues does not set them, so they stay null
        /// there, which the IsNullOrEmpty checks in syncCorrection treat like empty.
        /// </summary>
        private String m_CalibX;
        private String m_CalibY;
        private MillingDepthComponent m_MillingWidthConfiguration;
        /// <summary>
        /// Count taken from the machine's magazine and serialized as NoToolPos. It gates the
        /// positions element and the magazine write in syncToolMagazinePositions on its own,
        /// whatever the list's actual length is.
        /// </summary>
        private Int32 m_ToolExchangePositionsCount;
        private List<Point2D> m_ToolExchangePositions;

        /// <summary>
        /// Static, so XmlSerializer, which handles only public instance members, never writes it.
        /// </summary>
        public static string Version
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return "0.0.0.3";}
        }

        /// <summary>
        /// Excluded from the XML. It must hold a controller before SynchronizeValuesToMachine can
        /// write any values.
        /// </summary>
        [XmlIgnore]
        public PritalioController Pritalio
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_Pritalio; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_Pritalio = value; }
        }
        /// <summary>
        /// Not part of the XML. initValuesFromPritalio fills it from the current date and time, and
        /// initWithDefaultValues sets it to 0.
        /// </summary>
        [XmlIgnore]
        public ulong Checksum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_Checksum; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_Checksum = value; }
        }
        [XmlIgnore]
        public Boolean HasSuccesfullyReadFromMachine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_HasSuccesfullyReadFromMachine; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_HasSuccesfullyReadFromMachine = value; }
        }
        /// <summary>
        /// With no controller, initValues always takes the default branch, so most numeric settings
        /// start at -1 sentinels that their Specified checks reject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SettingsToWriteToMachine()
        {
            m_Pritalio = null;
            m_HasSuccesfullyReadFromMachine = false;
            initValues();
        }
        /// <summary>
        /// thePritalio may be null or have null PritalioSettings. initValues then falls back to the
        /// defaults, just as the parameterless constructor does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SettingsToWriteToMachine(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            initValues();
        }

        /// <summary>
        /// initValuesFromPritalio fills it from this assembly's version. On the way back, an empty
        /// or older value makes isOverwritingWorkingAreaNecessary reset the working areas, and an
        /// empty value also makes syncMillingDepthAdjusterConfig force the derived cylindrical
        /// settings.
        /// </summary>
        public String SoftwareVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_SoftwareVersion; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_SoftwareVersion = value; }
        }
        public Double THL_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_TableHeightLevel_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_TableHeightLevel_mm = value; }
        }
        /// <summary>
        /// Computed from the value, so only a positive table height is written or synced. The -1.0
        /// default and 0.0 are skipped, while 12.5 is kept. The setter ignores the true that
        /// XmlSerializer assigns when the element is present.
        /// </summary>
        [XmlIgnore]
        public Boolean THL_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_TableHeightLevel_mm > 0.0; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Unlike most Specified properties here, this one stores what it is given, so an
        /// assignment made while reading an element sticks. syncPritalioSettings also requires the
        /// offset itself to be non-null.
        /// </summary>
        [XmlIgnore]
        public Boolean CameraOffset_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CameraOffset_mmSpecified; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CameraOffset_mmSpecified = value; }
        }

        public Point2D CameraOffset_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CameraOffset_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set 
            { 
                m_CameraOffset_mm = value;
                if (m_CameraOffset_mm != null)
                {
                    m_CameraOffset_mmSpecified = true;
                }
                else
                {
                    m_CameraOffset_mmSpecified = false;
                }
            }
        }
        public CameraLensType LensType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_LensType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set{ m_LensType = value;}
        }
        /// <summary>
        /// Unknown is the "no lens" marker. It is left out of the XML, and syncPritalioSettings
        /// never restores it over a known lens.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ShouldSerializeLensType()
        {
            return m_LensType != CameraLensType.Unknown;
        }
        public double CFDTS25D
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CameraFocusDistanceToSurface25D_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CameraFocusDistanceToSurface25D_mm = value; }
        }
        /// <summary>
        /// Uses 0.001 rather than 0 as the cut-off. The 0.0 set by the defaults or when the
        /// controller has no material settings, and tiny values such as 0.0005, are left out of the
        /// XML and not written back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ShouldSerializeCFDTS25D()
        {
            return m_CameraFocusDistanceToSurface25D_mm > 0.001;
        }

        /// <summary>
        /// BlX_mm, BlY_mm and BlZ_mm have no Specified or ShouldSerialize member. They are always
        /// serialized, and syncPritalioSettings always copies them, including the -1.0 defaults.
        /// </summary>
        public Double BlX_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_BacklashX_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_BacklashX_mm = value; }
        }
        public Double BlY_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_BacklashY_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_BacklashY_mm = value; }
        }
        public Double BlZ_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_BacklashZ_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_BacklashZ_mm = value; }
        }
        public Int64 MaxRotation_rpm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MaxRotation_rpm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_MaxRotation_rpm = value; }
        }
        /// <summary>
        /// Positive only: neither the -1 default nor 0 is written or synced, while 1 and above are.
        /// </summary>
        [XmlIgnore]
        public Boolean MaxRotation_rpmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MaxRotation_rpm > 0; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rect2D WorkingArea_WithVacuumTable_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_WorkingArea_WithVacuumTable_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_WorkingArea_WithVacuumTable_mm = value; }
        }
        /// <summary>
        /// A working area counts only when it is present and Rect2D.AreAllValuesPositive returns
        /// true. Otherwise the element is omitted and syncPritalioSettings leaves the machine's
        /// area as it is. The no-vacuum area below follows the same rule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean ShouldSerializeWorkingArea_WithVacuumTable_mm()
        {
            return m_WorkingArea_WithVacuumTable_mm != null && m_WorkingArea_WithVacuumTable_mm.AreAllValuesPositive();
        }
        public Rect2D WorkingArea_NoVacuumTable_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_WorkingArea_NoVacuumTable_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_WorkingArea_NoVacuumTable_mm = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean ShouldSerializeWorkingArea_NoVacuumTable_mm()
        {
            return m_WorkingArea_NoVacuumTable_mm != null && m_WorkingArea_NoVacuumTable_mm.AreAllValuesPositive();
        }
        public Rect3D SoftFrame_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_SoftFrame_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_SoftFrame_mm = value; }
        }
        /// <summary>
        /// Same rule as the working areas, using Rect3D.AreAllValuesPositive. The empty setter
        /// means a present XML element cannot force it to true.
        /// </summary>
        [XmlIgnore]
        public Boolean SoftFrame_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_SoftFrame_mm != null && m_SoftFrame_mm.AreAllValuesPositive();}
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        public Boolean UsePneumaticPressure
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_UsePneumaticPressure; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set 
            { 
                m_UsePneumaticPressure = value;
                m_UsePneumaticPressureSpecified = true;
            }
        }
        /// <summary>
        /// The serializer can mark presence only through the UsePneumaticPressure setter, because
        /// this setter discards its value.
        /// </summary>
        [XmlIgnore]
        public Boolean UsePneumaticPressureSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_UsePneumaticPressureSpecified; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// The flag becomes true only through the matching value setter or initValuesFromPritalio.
        /// An XML file without this element therefore leaves the offset unspecified and the
        /// machine's offset unchanged.
        /// </summary>
        [XmlIgnore]
        public Boolean ToolExchangeOffsetForDrillingTools_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeOffsetForDrillingTools_mmSpecified; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Double ToolExchangeOffsetForDrillingTools_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeOffsetForDrillingTools_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set 
            { 
                m_ToolExchangeOffsetForDrillingTools_mm = value;
                m_ToolExchangeOffsetForDrillingTools_mmSpecified = true;
            }
        }

        /// <summary>
        /// Follows the same pattern as the drilling offset above. initValuesFromPritalio takes its
        /// flag from the settings' own ShouldSerialize method instead of setting it to true.
        /// </summary>
        [XmlIgnore]
        public Boolean ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Double ToolExchangeWithAdjustment_OffsetForDrillingTools_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm = value;
                m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified = true;
            }
        }

        /// <summary>
        /// Raised only by the ToolExchangeOffsetForRefHoleTools_mm setter or
        /// initValuesFromPritalio. syncPritalioSettings reads the backing field directly, which
        /// holds the same flag.
        /// </summary>
        [XmlIgnore]
        public Boolean ToolExchangeOffsetForRefHoleTools_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get{ return m_ToolExchangeOffsetForRefHoleTools_mmSpecified; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set{}
        }

        public Double ToolExchangeOffsetForRefHoleTools_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeOffsetForRefHoleTools_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set 
            { 
                m_ToolExchangeOffsetForRefHoleTools_mm = value;
                m_ToolExchangeOffsetForRefHoleTools_mmSpecified = true;
            }
        }

        /// <summary>
        /// Like the drilling with-adjustment flag, this one copies the settings' ShouldSerialize
        /// result during initValuesFromPritalio.
        /// </summary>
        [XmlIgnore]
        public Boolean ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Double ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm = value;
                m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified = true;
            }
        }

        public Double ToolMagazineChangeHeight
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolMagazineChangeHeight; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_ToolMagazineChangeHeight = value; }
        }
        /// <summary>
        /// Positive only, so the -1.0 default and 0.0 are neither serialized nor synced. The
        /// maximum change height below uses the same test.
        /// </summary>
        [XmlIgnore]
        public Boolean ToolMagazineChangeHeightSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolMagazineChangeHeight > 0.0; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {}
        }
        public Double ToolMagazineMaxChangeHeight
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolMagazineMaxChangeHeight; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_ToolMagazineMaxChangeHeight = value; }
        }
        [XmlIgnore]
        public Boolean ToolMagazineMaxChangeHeightSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ToolMagazineMaxChangeHeight > 0.0; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        public Point3D PausePosition_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_PausePosition_mm; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_PausePosition_mm = value; }
        }
        /// <summary>
        /// Zero is accepted: (0, 0, 0) counts as specified, while a null position or any negative
        /// coordinate, such as (10, -1, 5), does not.
        /// </summary>
        [XmlIgnore]
        public Boolean PausePosition_mmSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (m_PausePosition_mm != null && m_PausePosition_mm.X >= 0.0 && m_PausePosition_mm.Y >= 0.0 && m_PausePosition_mm.Z >= 0.0); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        public Double MaxAxisAccelerationXY_m_s
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MaxAxisAccelerationXY_m_s; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_MaxAxisAccelerationXY_m_s = value; }
        }
        /// <summary>
        /// Positive only. The -1.0 default keeps the XY acceleration out of the XML and out of the
        /// sync, and so does 0.0. The Z acceleration below follows the same rule.
        /// </summary>
        [XmlIgnore]
        public Boolean MaxAxisAccelerationXY_m_sSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MaxAxisAccelerationXY_m_s > 0.0; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        public Double MaxAxisAccelerationZ_m_s
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MaxAxisAccelerationZ_m_s; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_MaxAxisAccelerationZ_m_s = value; }
        }
        [XmlIgnore]
        public Boolean MaxAxisAccelerationZ_m_sSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MaxAxisAccelerationZ_m_s > 0.0; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// A milling depth velocity of 0.0 or the -1.0 default is treated as absent.
        /// </summary>
        [XmlIgnore]
        public Boolean MillingDepthAdjustingVelocityZ_mm_sSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MillingDepthAdjustingVelocityZ_mm_s > 0.0; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        public Double MillingDepthAdjustingVelocityZ_mm_s
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MillingDepthAdjustingVelocityZ_mm_s; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_MillingDepthAdjustingVelocityZ_mm_s = value; }
        }
        /// <summary>
        /// CalibrationFileEnding and CalibrationFileContent have no ShouldSerialize method, so they
        /// are written even when empty. syncCorrection treats empty content as no field
        /// calibration.
        /// </summary>
        public String CalibrationFileEnding
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CalibrationFileEnding; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CalibrationFileEnding = value; }
        }
        public String CalibrationFileContent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CalibrationFileContent; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CalibrationFileContent = value; }
        }
        public String CalibrationAdjustment
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CalibrationAdjustment; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CalibrationAdjustment = value; }
        }

        /// <summary>
        /// Omitted when null or empty. A missing element on reading leaves the String.Empty from
        /// initWithDefaultValues, so syncCorrection skips the adjustment file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ShouldSerializeCalibrationAdjustment()
        {
            return (!String.IsNullOrEmpty(m_CalibrationAdjustment));
        }
        public String CalibrationAdjustmentFileType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CalibrationAdjustmentFileType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CalibrationAdjustmentFileType = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ShouldSerializeCalibrationAdjustmentFileType()
        {
            return (!String.IsNullOrEmpty(this.m_CalibrationAdjustmentFileType));
        }
        /// <summary>
        /// CalibX and CalibY have no ShouldSerialize method. XmlSerializer omits them only when
        /// they are null.
        /// </summary>
        public String CalibX
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CalibX; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CalibX = value; }
        }
        public String CalibY
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_CalibY; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_CalibY = value; }
        }
        /// <summary>
        /// Browsable(false) hides it from property grids and XmlIgnore keeps it out of the XML. It
        /// only lets the serializer omit a null configuration.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Boolean MillingWidthConfigurationSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get{ return (m_MillingWidthConfiguration != null);}
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set{}
        }
        public MillingDepthComponent MillingWidthConfiguration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MillingWidthConfiguration; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_MillingWidthConfiguration = value; }
        }
        /// <summary>
        /// Stored next to the list rather than derived from it. syncToolMagazinePositions uses it
        /// as the magazine's MaxToolPositions, and the list must be non-null there whenever this
        /// count is positive.
        /// </summary>
        public Int32 NoToolPos
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get{ return m_ToolExchangePositionsCount;}
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set{ m_ToolExchangePositionsCount = value;}
        }
        /// <summary>
        /// Depends on the count, not the list. A positive NoToolPos with an empty list still emits
        /// the element, and a zero count suppresses a non-empty list.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Boolean ToolExchangePositionsSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get{ return (m_ToolExchangePositionsCount > 0);}
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set{}
        }
        /// <summary>
        /// Zero-based, while the magazine is indexed from 1. List entry i-1 matches magazine spot i
        /// in both the read and the write direction.
        /// </summary>
        public List<Point2D> ToolExchangePositions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get{return m_ToolExchangePositions;}
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set{ m_ToolExchangePositions = value;}
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initValues()
        {
            // Chooses the source once, at construction. A controller with non-null
            // PritalioSettings gives a snapshot; anything else gives the sentinel defaults.
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null) initWithDefaultValues();
            else initValuesFromPritalio();
        }
        /// <summary>
        /// Expects m_Pritalio and its PritalioSettings to be non-null, as initValues checks, and
        /// also expects PritalioSettings.Camera and Calibration to be present. MaterialSettings and
        /// ToolController are checked before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initValuesFromPritalio()
        {
            m_BacklashX_mm = m_Pritalio.PritalioSettings.BacklashX_mm;
            m_BacklashY_mm = m_Pritalio.PritalioSettings.BacklashY_mm;
            m_BacklashZ_mm = m_Pritalio.PritalioSettings.BacklashZ_mm;
            m_TableHeightLevel_mm = m_Pritalio.PritalioSettings.TableHeightLevel_mm;
            m_MaxRotation_rpm = m_Pritalio.PritalioSettings.MaxRotation_rpm;
            m_WorkingArea_WithVacuumTable_mm = m_Pritalio.PritalioSettings.WorkingArea_WithVacuumTable_mm;
            m_WorkingArea_NoVacuumTable_mm = m_Pritalio.PritalioSettings.WorkingArea_NoVacuumTable_mm;
            m_UsePneumaticPressure = m_Pritalio.PritalioSettings.UsePneumaticPressure;
            // Values taken from a controller always count as specified, so the pressure flag is
            // written even when it is false.
            m_UsePneumaticPressureSpecified = true;

            Point2D tempCameraOffset_mm = m_Pritalio.PritalioSettings.CameraOffset_mm;
            if (tempCameraOffset_mm == null)
            {
                m_CameraOffset_mm = null;
                m_CameraOffset_mmSpecified = false;
            }
            else
            {
                // On the constructor path m_CameraOffset_mm is still null, so a fresh Point2D is
                // created for CopyValuesTo to fill. The Specified flag then comes from the
                // settings rather than from nullness.
                if (m_CameraOffset_mm == null)
                {
                    m_CameraOffset_mm = new Point2D();
                }
                tempCameraOffset_mm.CopyValuesTo(ref m_CameraOffset_mm);
                m_CameraOffset_mmSpecified = m_Pritalio.PritalioSettings.CameraOffset_mmSpecified;
            }
            // The lens type is taken only when HasCamera equals default(State.TripleState). Any
            // other state stores Unknown, which ShouldSerializeLensType then drops.
            if(m_Pritalio.PritalioSettings.Camera.HasCamera == default(State.TripleState))
            {
                m_LensType = m_Pritalio.PritalioSettings.Camera.LensType;
            }
            else
            {
                m_LensType = CameraLensType.Unknown;
            }

            // Without material settings the focus distance becomes 0.0, which the 0.001 cut-off in
            // ShouldSerializeCFDTS25D keeps out of the XML.
            if (m_Pritalio.PritalioSettings.MaterialSettings != null)
            {
                m_CameraFocusDistanceToSurface25D_mm = m_Pritalio.PritalioSettings.MaterialSettings.Offset25DMaterialToCamera_mm;
            }
            else
            {
                m_CameraFocusDistanceToSurface25D_mm = 0.0;
            }

            // The two plain pickup offsets are always marked specified. The two with-adjustment
            // offsets take their flag from the settings' own ShouldSerialize methods, so they
            // appear in the XML only when the settings would write them as well.
            m_ToolExchangeOffsetForRefHoleTools_mm = m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForRefHole_mm;
            m_ToolExchangeOffsetForRefHoleTools_mmSpecified = true;
            m_ToolExchangeOffsetForDrillingTools_mm = m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForDrillingTools_mm;
            m_ToolExchangeOffsetForDrillingTools_mmSpecified = true;
            m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm = m_Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
            m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified = m_Pritalio.PritalioSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm();
            m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm = m_Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
            m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified = m_Pritalio.PritalioSettings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm();

            // The remaining values carry no flag, so their computed Specified properties decide
            // later. For example, a change height of 0.0 or below is neither serialized nor
            // synced. The soft frame and pause position are assigned directly, without the
            // CopyValuesTo step used for the camera offset.
            m_ToolMagazineChangeHeight = m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;
            m_ToolMagazineMaxChangeHeight = m_Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm;
            m_SoftFrame_mm = m_Pritalio.PritalioSettings.SoftFrame_mm;
            m_PausePosition_mm = m_Pritalio.PritalioSettings.PausePosition_mm;
            m_MaxAxisAccelerationXY_m_s = m_Pritalio.PritalioSettings.MaxAxisAccelerationXY_m_s;
            m_MaxAxisAccelerationZ_m_s = m_Pritalio.PritalioSettings.MaxAxisAccelerationZ_m_s;
            m_MillingDepthAdjustingVelocityZ_mm_s = m_Pritalio.PritalioSettings.MillingDepthAdjustingVelocityZ_mm_s;

            m_Checksum = PritalioUtility.GetChecksumFromDateTime();

            // Must run after the settings fields are copied, and it needs m_Pritalio. The
            // calibration text, adjustment text and spindle files are embedded by content, not by
            // path.
            readCalibrationFileContent();

            // A missing tool controller leaves no milling configuration and no magazine positions.
            // NoToolPos is then 0 and the positions element is omitted.
            ToolController toolController = m_Pritalio.ToolController;

            // Tool Magazine
            if (toolController != null)
            {
                initValuesFromToolController(toolController);
            }
            else
            {
                initToolControllerValuesWithDefaultValues();
            }

            // GetName().Version gives a four-part string of the kind compared in
            // isOverwritingWorkingAreaNecessary. On failure the literal "Unknown" is stored, which
            // fails to parse there and so counts as outdated.
            try
            {
                Assembly assembly = Assembly.GetAssembly(GetType());
                m_SoftwareVersion = assembly.GetName().Version.ToString();
            }
            catch (Exception)
            {
                m_SoftwareVersion = "Unknown";
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initWithDefaultValues()
        {
            // The -1 and -1.0 values are sentinels. Each has a Specified check that requires a
            // positive value, except the backlash values, which have none and are copied back as
            // -1.0.
            m_BacklashX_mm = -1.0;
            m_BacklashY_mm = -1.0;
            m_BacklashZ_mm = -1.0;
            m_TableHeightLevel_mm = -1.0;
            m_MaxRotation_rpm = -1;
            m_WorkingArea_WithVacuumTable_mm = null;
            m_WorkingArea_NoVacuumTable_mm = null;
            m_CalibrationFileContent = String.Empty;
            m_CalibrationFileEnding = String.Empty;
            m_CalibrationAdjustment = String.Empty;
            m_CalibrationAdjustmentFileType = String.Empty;
            m_Checksum = 0;
            m_UsePneumaticPressure = false;
            m_UsePneumaticPressureSpecified = false;   // für die Serialisierung, wird false => kein Wert wird hierfür ausgegeben

            // die zusätzlichen Optionalen SW-Anforderungen
            m_CameraOffset_mm = new Point2D();
            m_CameraOffset_mmSpecified = false;          // für die Serialisierung, wird false => kein Wert wird hierfür ausgegeben

            // ToolMagazine
            m_ToolMagazineChangeHeight = -1.0;
            m_ToolMagazineMaxChangeHeight = -1.0;

            m_SoftFrame_mm = null;
            m_PausePosition_mm = null;
            m_MaxAxisAccelerationXY_m_s = -1.0;
            m_MaxAxisAccelerationZ_m_s = -1.0;
            m_MillingDepthAdjustingVelocityZ_mm_s = -1.0;
            m_ToolExchangeOffsetForDrillingTools_mmSpecified = false;
            m_ToolExchangeOffsetForDrillingTools_mm = 0;
            m_ToolExchangeOffsetForRefHoleTools_mmSpecified = false;
            m_ToolExchangeOffsetForRefHoleTools_mm = 0;
            m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm = 0;
            m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified = false;
            m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm = 0;
            m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified = false;

            // An empty SoftwareVersion makes isOverwritingWorkingAreaNecessary and
            // syncMillingDepthAdjusterConfig treat the data as coming from old software. An XML
            // file without this element therefore gets both adjustments.
            m_SoftwareVersion = String.Empty;

            m_LensType = CameraLensType.Unknown;
            m_CameraFocusDistanceToSurface25D_mm = 0.0;

            // Shared with the no-controller branch of initValuesFromPritalio, so both paths leave
            // the tool data in the same empty state: null configuration, count 0 and null list.
            initToolControllerValuesWithDefaultValues();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initToolControllerValuesWithDefaultValues()
        {
            m_MillingWidthConfiguration = null;
            m_ToolExchangePositionsCount = 0;
            m_ToolExchangePositions = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initValuesFromToolController(ToolController theToolController)
        {
            // Only an S63 adjuster supplies a milling configuration. Any other adjuster type, or
            // none, leaves the configuration null, and the as cast does the same for a component
            // of another type.
            MillingDepthAdjusterS63 millingDepthAdjusterS63 = theToolController.MillingDepthAdjuster as MillingDepthAdjusterS63;

            if (millingDepthAdjusterS63 != null)
            {
                m_MillingWidthConfiguration = millingDepthAdjusterS63.MillingDepthComponent as MillingDepthComponent;
            }
            else
            {
                m_MillingWidthConfiguration = null;
            }

            if (theToolController.ToolHolderMagazine != null)
            {
                m_ToolExchangePositionsCount = theToolController.ToolHolderMagazine.Count;
                m_ToolExchangePositions = new List<Point2D>(theToolController.ToolHolderMagazine.Count);

                // The magazine is indexed from 1 to Count. The list grows by one on each pass, so
                // its Count stays below i and each pass appends. With three spots, spots 1, 2 and
                // 3 land at list indices 0, 1 and 2.
                for (Int32 i = 1; i <= theToolController.ToolHolderMagazine.Count; i++)
                {
                    if (m_ToolExchangePositions.Count <= i)
                    {
                        m_ToolExchangePositions.Add(theToolController.ToolHolderMagazine[i].Position);
                    }
                    else
                    {
                        m_ToolExchangePositions[i] = theToolController.ToolHolderMagazine[i].Position;
                    }
                }
            }
            else
            {
                m_ToolExchangePositions = null;
                m_ToolExchangePositionsCount = 0;
            }
        }
        /// <summary>
        /// Called only from initValuesFromPritalio, after PritalioSettings is known to be non-null.
        /// The m_Pritalio check is the only guard here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void readCalibrationFileContent()
        {
            // kann so erfolgen da die Dateien des Correction-Controllers nur ~4 kb lang sind
            if(m_Pritalio == null)
            {
                return;
            }
            // The field adjustment is read only together with the field calibration file. If file
            // calibration is off or has no name, all four calibration strings are cleared whatever
            // the adjustment settings say.
            if(m_Pritalio.PritalioSettings.UseCalibrationFromFile == true && !String.IsNullOrEmpty(m_Pritalio.PritalioSettings.CalibrationFile))
            {
                string calibrationFile = m_Pritalio.PritalioSettings.CalibrationFile;
                // AddPathInformation turns the stored name into a full path in place. A read
                // failure inside readFileContent gives empty content and an empty ending rather
                // than an exception.
                m_Pritalio.AddPathInformation(ref calibrationFile);
                readFileContent(ref calibrationFile, out m_CalibrationFileContent, out m_CalibrationFileEnding);

                if (m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection==true && !String.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection))
                {
                    string calibrationAdjustmentFile = m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection;
                    m_Pritalio.AddPathInformation(ref calibrationAdjustmentFile);
                    readFileContent(ref calibrationAdjustmentFile, out m_CalibrationAdjustment, out m_CalibrationAdjustmentFileType);
                }
                else
                {
                    m_CalibrationAdjustment = String.Empty;
                    m_CalibrationAdjustmentFileType = String.Empty;
                }
            }
            else
            {
                m_CalibrationFileContent = String.Empty;
                m_CalibrationFileEnding = String.Empty;
                m_CalibrationAdjustment = String.Empty;
                m_CalibrationAdjustmentFileType = String.Empty;
            }

            // Spindle files do not depend on the field calibration. Their extension goes into a
            // throwaway variable because syncCorrection always writes them back with .txt.
            if (m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX == true && !String.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_SpindleX))
            {
                string calibrationFile = m_Pritalio.PritalioSettings.Calibration.FileName_SpindleX;
                m_Pritalio.AddPathInformation(ref calibrationFile);
                string dummyFileEnding;
                readFileContent(ref calibrationFile, out m_CalibX, out dummyFileEnding);
            }
            else
            {
                m_CalibX = String.Empty;
            }

            if (m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY == true && !String.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_SpindleY))
            {
                string calibrationFile = m_Pritalio.PritalioSettings.Calibration.FileName_SpindleY;
                m_Pritalio.AddPathInformation(ref calibrationFile);
                string dummyFileEnding;
                readFileContent(ref calibrationFile, out m_CalibY, out dummyFileEnding);
            }
            else
            {
                m_CalibY = String.Empty;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void readFileContent(ref string theFullPath, out string theFileContent, out string theFileEnding)
        {
            StringBuilder fileContent = new StringBuilder();
            StreamReader streamReader = null;
            try
            {
                streamReader = new StreamReader(theFullPath);
                fileContent.Append(streamReader.ReadToEnd());
                theFileContent = fileContent.ToString();
                theFileEnding = Path.GetExtension(theFullPath);
            }
            catch
            {
                theFileContent = String.Empty;
                theFileEnding = String.Empty;
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result SynchronizeValuesToMachine()
        {
            if (m_Pritalio != null)
            {
                // Without settings, Settings_<ShortMachineName>.xml is loaded first, and values
                // this object does not carry come from that file. If loading fails, a fresh
                // Settings with defaultSettingsFileName is used instead.
                if (m_Pritalio.PritalioSettings == null)
                {
                    Settings tempSettings = new Settings(m_Pritalio);
                    tempSettings.SettingsFile = "Settings_" + m_Pritalio.ShortMachineName + ".xml";
                    GALDELIO.Core.Client.IContracts.Enumerations.Result tempResult = SettingsReaderWriter.LoadSettings(m_Pritalio,
                                                                                               ref tempSettings, true);
                    if (tempResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR)
                    {
                        m_Pritalio.PritalioSettings = tempSettings;
                    }
                    else
                    {
                        m_Pritalio.PritalioSettings = new Settings(m_Pritalio);
                        m_Pritalio.PritalioSettings.SettingsFile = m_Pritalio.defaultSettingsFileName;
                    }
                }

                // verarbeite zunächst alte Version diese Funktion auch mehrfach aufrufbar, ohne Datenänderung
                overwriteOutdateSettings();

                // FILE_OVERWRITTEN from the first two steps is not treated as an error. It is
                // remembered and returned only after syncCorrection succeeds, while syncCorrection
                // itself must return NO_ERROR.
                GALDELIO.Core.Client.IContracts.Enumerations.Result pritalioSettingsResult = syncPritalioSettings();
                if (pritalioSettingsResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR &&
                    pritalioSettingsResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_FILE_OVERWRITTEN)
                {
                    return pritalioSettingsResult;
                }

                GALDELIO.Core.Client.IContracts.Enumerations.Result toolControllerResult = syncToolController();
                if (toolControllerResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR &&
                    toolControllerResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_FILE_OVERWRITTEN)
                {
                    return toolControllerResult;
                }

                GALDELIO.Core.Client.IContracts.Enumerations.Result correctionResult = syncCorrection();
                if (correctionResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR)
                {
                    return correctionResult;
                }

                // wird einer der beiden Werte überschrieben wurde eine neue Datei erzeugt mit überschriebenen
                // Wert, damit FILE_OVERWRITTEN zurückgegeben wird auch wenn korrektur vorher noch geklappt hat
                if (pritalioSettingsResult == Result.GALDELIO_PROTO_FILE_OVERWRITTEN ||
                    toolControllerResult == Result.GALDELIO_PROTO_FILE_OVERWRITTEN)
                {
                    // This return skips SaveSettings below, so the settings are saved only when
                    // all three steps returned NO_ERROR.
                    return Result.GALDELIO_PROTO_FILE_OVERWRITTEN;
                }

                // Falls nichts überschrieben wurde einfach die Settings regulär speichern
                m_Pritalio.PritalioSettings.SaveSettings();
            }

            // Also reached with no controller, so NO_ERROR alone does not mean anything was
            // written.
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR;
        }

        /// <summary>
        /// Prüft für die erhaltene Xml-Datei ob die Settings in der Datei noch bestätigt werden müssen
        /// und überschreibt diese falls die Einschätzung getroffen wird.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void overwriteOutdateSettings()
        {
            // Must run before syncPritalioSettings because it edits only this object's fields. The
            // replaced areas reach the machine through that later copy, subject to the
            // AreAllValuesPositive checks.
            bool overwriteWorkingArea = isOverwritingWorkingAreaNecessary();
            
            if (overwriteWorkingArea)
            {
                m_WorkingArea_NoVacuumTable_mm = SPritalio_SMCU4.DefaultWorkingArea_NoVacuumTable_mm;
                m_WorkingArea_WithVacuumTable_mm = SPritalio_SMCU4.DefaultWorkingArea_WithVacuumTable_mm;


                // 325 acts as an upper cap on Y: a soft frame YMax of 400 becomes 325 while 300
                // stays. The pause position's Y gets the same cap, and both objects are edited in
                // place.
                if (m_SoftFrame_mm != null)
                {
                    m_SoftFrame_mm.YMax = Math.Min(m_SoftFrame_mm.YMax, 325);
                }

                if (m_PausePosition_mm != null)
                {
                    m_PausePosition_mm.Y = Math.Min(m_PausePosition_mm.Y, 325);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isOverwritingWorkingAreaNecessary()
        {
            bool overwriteWorkingArea = false;
            // Only SPritalio_SMCU4 controllers can be affected. For any other controller, or none,
            // the result is false.
            if (m_Pritalio != null && m_Pritalio is SPritalio_SMCU4)
            {
                if (String.IsNullOrEmpty(SoftwareVersion))
                {
                    overwriteWorkingArea = true;
                }
                else
                {
                    try
                    {
                        Version version = new Version(SoftwareVersion);
                        if (version < new Version(1, 6, 400, 42))
                        {
                            overwriteWorkingArea = true;
                        }
                        else
                        {
                            if (version >= new Version(1, 7, 0, 0) &&
                                version < new Version(1, 7, 100, 79))
                            {
                                overwriteWorkingArea = true;
                            }
                            else
                            {
                                if (version >= new Version(1, 8, 0, 0) &&
                                    version < new Version(2, 0, 0, 0))
                                {
                                    overwriteWorkingArea = true;
                                }
                                else
                                {
                                    overwriteWorkingArea = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        overwriteWorkingArea = true;
                    }
                }
            }
            return overwriteWorkingArea;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result syncPritalioSettings()
        {
            // Each value is copied into the controller's settings only if its Specified or
            // ShouldSerialize check passes, so values absent from the XML or left at a sentinel
            // keep the machine's current setting. Backlash has no such check and is copied as it
            // is. Every path returns NO_ERROR.
            m_Pritalio.PritalioSettings.BacklashX_mm = this.BlX_mm;
            m_Pritalio.PritalioSettings.BacklashY_mm = this.BlY_mm;
            m_Pritalio.PritalioSettings.BacklashZ_mm = this.BlZ_mm;

            if (THL_mmSpecified)
            {
                m_Pritalio.PritalioSettings.TableHeightLevel_mm = this.THL_mm;
            }
            if (MaxRotation_rpmSpecified)
            {
                m_Pritalio.PritalioSettings.MaxRotation_rpm = this.MaxRotation_rpm;
            }
            if (ShouldSerializeWorkingArea_NoVacuumTable_mm())
            {
                m_Pritalio.PritalioSettings.WorkingArea_NoVacuumTable_mm = this.WorkingArea_NoVacuumTable_mm;
            }
            if (ShouldSerializeWorkingArea_WithVacuumTable_mm())
            {
                m_Pritalio.PritalioSettings.WorkingArea_WithVacuumTable_mm = this.WorkingArea_WithVacuumTable_mm;
            }
            if (UsePneumaticPressureSpecified)
            {
                m_Pritalio.PritalioSettings.UsePneumaticPressure = this.UsePneumaticPressure;
            }
            // Both the flag and a non-null value are required, because CameraOffset_mmSpecified
            // can be set independently of the offset.
            if (CameraOffset_mmSpecified && CameraOffset_mm != null)
            {
                m_Pritalio.PritalioSettings.CameraOffset_mm = CameraOffset_mm;
            }
            if (ShouldSerializeLensType())
            {
                m_Pritalio.PritalioSettings.Camera.LensType = this.LensType;
            }
            // Needs MaterialSettings on the controller side. Without it the focus distance is not
            // written back, and no error is reported.
            if (ShouldSerializeCFDTS25D() && m_Pritalio.PritalioSettings.MaterialSettings != null)
            {
                m_Pritalio.PritalioSettings.MaterialSettings.Offset25DMaterialToCamera_mm = this.CFDTS25D;
            }
            if (ToolMagazineChangeHeightSpecified)
            {
                m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm = this.ToolMagazineChangeHeight;
            }
            if (ToolMagazineMaxChangeHeightSpecified)
            {
                m_Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm = this.ToolMagazineMaxChangeHeight;
            }
            if (SoftFrame_mmSpecified)
            {
                m_Pritalio.PritalioSettings.SoftFrame_mm = this.SoftFrame_mm;
            }
            if (PausePosition_mmSpecified)
            {
                m_Pritalio.PritalioSettings.PausePosition_mm = this.PausePosition_mm;
            }
            if (MaxAxisAccelerationXY_m_sSpecified)
            {
                m_Pritalio.PritalioSettings.MaxAxisAccelerationXY_m_s = this.MaxAxisAccelerationXY_m_s;
            }
            if (MaxAxisAccelerationZ_m_sSpecified)
            {
                m_Pritalio.PritalioSettings.MaxAxisAccelerationZ_m_s = this.MaxAxisAccelerationZ_m_s;
            }
            if (MillingDepthAdjustingVelocityZ_mm_sSpecified)
            {
                m_Pritalio.PritalioSettings.MillingDepthAdjustingVelocityZ_mm_s = this.MillingDepthAdjustingVelocityZ_mm_s;
            }
            // PendingCorrectionTime_s wird nicht synchronisiert

            if (ToolExchangeOffsetForDrillingTools_mmSpecified)
            {
                m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForDrillingTools_mm = this.ToolExchangeOffsetForDrillingTools_mm;
            }
            if (ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified)
            {
                m_Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = this.ToolExchangeWithAdjustment_OffsetForDrillingTools_mm;
            }
            if (m_ToolExchangeOffsetForRefHoleTools_mmSpecified)
            {
                m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForRefHole_mm = this.ToolExchangeOffsetForRefHoleTools_mm;
            }
            if (ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified)
            {
                m_Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = this.ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm;
            }
            return Result.GALDELIO_PROTO_NO_ERROR;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result syncToolController()
        {
            // Both parts always run, milling first, so a ToolController created by
            // syncMillingDepthAdjusterConfig is reused by syncToolMagazinePositions. In the
            // result, a milling error takes precedence, then a magazine error, then
            // FILE_OVERWRITTEN if either part reported it; otherwise NO_ERROR.
            Result millDepthAdjusterConfig = syncMillingDepthAdjusterConfig();
            Result toolMagazinePositions = syncToolMagazinePositions();

            switch (millDepthAdjusterConfig)
            {
                case Result.GALDELIO_PROTO_NO_ERROR:
                case Result.GALDELIO_PROTO_FILE_OVERWRITTEN:
                    {
                        switch (toolMagazinePositions)
                        {
                            case Result.GALDELIO_PROTO_NO_ERROR:
                            case Result.GALDELIO_PROTO_FILE_OVERWRITTEN:
                                {
                                    if (toolMagazinePositions == Result.GALDELIO_PROTO_FILE_OVERWRITTEN ||
                                        millDepthAdjusterConfig == Result.GALDELIO_PROTO_FILE_OVERWRITTEN)
                                    {
                                        return Result.GALDELIO_PROTO_FILE_OVERWRITTEN;
                                    }
                                    else
                                    {
                                        return Result.GALDELIO_PROTO_NO_ERROR;
                                    }
                                }
                            default:
                                return toolMagazinePositions;
                        }
                    }
                default:
                    return millDepthAdjusterConfig;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result syncToolMagazinePositions()
        {
            ToolController toolController = m_Pritalio.ToolController;

            // Without automatic tool exchange, the positions read are discarded on this object
            // too, so NoToolPos is 0 afterwards and the magazine is left untouched.
            if (!m_Pritalio.HasAutoToolExchange)
            {
                m_ToolExchangePositionsCount = 0;
                m_ToolExchangePositions = null;
            }

            // A ToolController is created only when there are positions to write and none exists
            // yet.
            if (m_ToolExchangePositionsCount > 0 && m_ToolExchangePositions != null && toolController == null)
            {
                ToolController newToolController = new ToolController(m_Pritalio);
                m_Pritalio.ToolController = newToolController;
                toolController = m_Pritalio.ToolController;
            }

            if (toolController != null && m_ToolExchangePositionsCount > 0)
            {
                // A new magazine is sized from the machine's MaxToolPositions, and its
                // MaxToolPositions is then overwritten with the count read from the XML.
                if (toolController.ToolHolderMagazine == null)
                {
                    // setting magazine count
                    toolController.ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
                }

                toolController.ToolHolderMagazine.MaxToolPositions = m_ToolExchangePositionsCount;

                // Stops at the end of the list or at the machine's MaxToolPositions, whichever
                // comes first; a negative machine limit means no limit. Eight positions with a
                // limit of 6 write spots 1 to 6, and with a limit of -1 all 8. The list must be
                // non-null here whenever NoToolPos is positive.
                for (int i = 1; i <= m_ToolExchangePositions.Count && (i <= m_Pritalio.MaxToolPositions || m_Pritalio.MaxToolPositions < 0); i++)
                {
                    // A spot is appended whenever the magazine's Count is not above i. Missing
                    // spots and positions get placeholders, with a position of (-1, -1), before
                    // list entry i-1 is copied into spot i.
                    if (toolController.ToolHolderMagazine.Count <= i)
                    {
                        toolController.ToolHolderMagazine.AddMagazineSpot(new ToolHolderMagazineSpot());
                    }
                    // array index starts with 1 => 0 is unused
                    if (toolController.ToolHolderMagazine[i] == null)
                    {
                        toolController.ToolHolderMagazine[i] = new ToolHolderMagazineSpot();
                    }
                    if (toolController.ToolHolderMagazine[i].Position == null)
                    {
                        toolController.ToolHolderMagazine[i].Position = new Point2D(-1, -1);
                    }
                    Point2D.DeepCopyValues(m_ToolExchangePositions[i - 1], toolController.ToolHolderMagazine[i].Position);
                }
                // Validity is checked once, after all spots are written, against the tool
                // controller's own Pritalio.
                toolController.ToolHolderMagazine.CheckValidity(toolController.Pritalio);
            }
            return Result.GALDELIO_PROTO_NO_ERROR;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result syncMillingDepthAdjusterConfig()
        {
            ToolController toolController = m_Pritalio.ToolController;
            // Does nothing when no milling configuration was read. Otherwise it makes sure a
            // ToolController and an S63 adjuster exist, replacing an adjuster of any other type,
            // and hands the adjuster this object's configuration.
            if (m_MillingWidthConfiguration != null && toolController == null)
            {
                // toolcontroller Komponenten wurden erstellt => neu Erstellung erzwingen
                ToolController tempToolController = new ToolController(m_Pritalio);
                m_Pritalio.ToolController = tempToolController;
                toolController = m_Pritalio.ToolController;
            }
            if (m_MillingWidthConfiguration != null && toolController != null)
            {
                if ((toolController.MillingDepthAdjuster as MillingDepthAdjusterS63) == null)
                {
                    toolController.MillingDepthAdjuster = new MillingDepthAdjusterS63(toolController);
                }
                (toolController.MillingDepthAdjuster as MillingDepthAdjusterS63).MillingDepthComponent = m_MillingWidthConfiguration;
                // An empty SoftwareVersion turns on DeriveCylindricalFrom90deg and, when the
                // Specified flag checked here is false, sets the width equivalent to 0.2.
                // writeComponentFile then runs for every configuration, adjusted or not.
                if (String.IsNullOrEmpty(m_SoftwareVersion))
                {
                    (toolController.MillingDepthAdjuster as MillingDepthAdjusterS63).MillingDepthComponent.DeriveCylindricalFrom90deg = true;
                    if (!(toolController.MillingDepthAdjuster as MillingDepthAdjusterS63).MillingDepthComponent.DeriveCylindricalTo90degWidthEquivalent_mmSpecified)
                    {
                        (toolController.MillingDepthAdjuster as MillingDepthAdjusterS63).MillingDepthComponent.DeriveCylindricalFrom90degWidthEquivalent_mm = 0.2;
                    }
                }
                (toolController.MillingDepthAdjuster as MillingDepthAdjusterS63).writeComponentFile();
            }
            // else do not write zero component file as the controller does not provide cylindrical milling
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result syncCorrection()
        {
            // Each embedded text is written to a new timestamped file and the settings are pointed
            // at it. A spindle X or Y failure only switches that spindle calibration off, while an
            // adjustment or field calibration failure returns the error at once and leaves the
            // later steps undone.
            bool hr = false;
            GALDELIO.Core.Client.IContracts.Enumerations.Result syncOneCorrectionResult;

            if (String.IsNullOrEmpty(m_CalibX) == false)
            {
                string calibX;
                syncOneCorrectionResult = syncOneCorrection("SpindleCalibFromMachineX", ".txt", m_CalibX, out calibX);
                if (syncOneCorrectionResult == Result.GALDELIO_PROTO_NO_ERROR)
                {
                    m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = true;
                    m_Pritalio.PritalioSettings.Calibration.FileName_SpindleX = calibX;
                    hr = true;
                }
            }
            // Reached both when no text was read and when writing failed. In either case spindle X
            // calibration is turned off, and FileName_SpindleX keeps its previous value. The Y
            // flag below works the same way.
            if (hr == false)
            {
                m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = false;
            }

            bool vr = false;
            if (String.IsNullOrEmpty(this.m_CalibY) == false)
            {
                string calibY;
                syncOneCorrectionResult = syncOneCorrection("SpindleCalibFromMachineY", ".txt", m_CalibY, out calibY);
                if (syncOneCorrectionResult == Result.GALDELIO_PROTO_NO_ERROR)
                {
                    m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = true;
                    m_Pritalio.PritalioSettings.Calibration.FileName_SpindleY = calibY;
                    vr = true;
                }
            }
            if (vr == false)
            {
                m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = false;
            }

            // The adjustment file is written even when no field calibration text follows. Its
            // ending defaults to .dat when none was recorded.
            if (String.IsNullOrEmpty(m_CalibrationAdjustment) == false)
            {
                string theFileEnding = ".dat";
                if (String.IsNullOrEmpty(m_CalibrationAdjustmentFileType) == false)
                {
                    theFileEnding = m_CalibrationAdjustmentFileType;
                }

                string theCalibFileName;
                syncOneCorrectionResult = syncOneCorrection("FieldAdjustmentFromMachine", theFileEnding, m_CalibrationAdjustment, out theCalibFileName);

                if (syncOneCorrectionResult != Result.GALDELIO_PROTO_NO_ERROR)
                {
                    return syncOneCorrectionResult;
                }

                m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = true;
                m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection = theCalibFileName;
            }
            bool calibrationFileContentRead = false;
            if (String.IsNullOrEmpty(m_CalibrationFileContent) == false)
            {
                string theFileEnding = ".dat";
                if (String.IsNullOrEmpty(m_CalibrationFileEnding) == false)
                {
                    theFileEnding = m_CalibrationFileEnding;
                }

                string theCalibFileName;
                syncOneCorrectionResult = syncOneCorrection("FieldCalibrationFromMachine", theFileEnding, m_CalibrationFileContent, out theCalibFileName);

                if (syncOneCorrectionResult != Result.GALDELIO_PROTO_NO_ERROR)
                {
                    return syncOneCorrectionResult;
                }

                m_Pritalio.PritalioSettings.UseCalibrationFromFile = true;
                m_Pritalio.PritalioSettings.CalibrationFile = theCalibFileName;
                // CalibrationKey is cleared and SynchronizeCorrection is asked to apply the new
                // file. Only its success marks CalibrationReadFromMachine; any other result is
                // returned.
                m_Pritalio.PritalioSettings.CalibrationKey = String.Empty;

                Result synchronizeCorrectionResult = SettingSynchronization.SynchronizeCorrection(m_Pritalio, m_Pritalio.PritalioSettings, true);
                if (synchronizeCorrectionResult == Result.GALDELIO_PROTO_NO_ERROR)
                {
                    m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.CalibrationReadFromMachine;
                    calibrationFileContentRead = true;
                }
                else
                {
                    return synchronizeCorrectionResult;
                }
            }

            // With no field calibration text, ShowWarning is called, file calibration is turned
            // off and SynchronizeCorrection runs with its result unused. The state becomes
            // NoCalibrationFound, and the method still returns NO_ERROR.
            if (calibrationFileContentRead == false)
            {
                m_Pritalio.EventsAndMessages.ShowWarning(m_Pritalio.InvokableForm,
                                                         Core.Utility.TranslationController.tr("MSG_NO_CORRECTION_FOUND", this));
                m_Pritalio.PritalioSettings.UseCalibrationFromFile = false;
                Result synchronizeCorrectionResult = SettingSynchronization.SynchronizeCorrection(m_Pritalio, m_Pritalio.PritalioSettings, true);
                m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.NoCalibrationFound;
            }

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result syncOneCorrection(string theCalibName, string theFileEnding, string theCalibrationFileContent, out string theCalibFileName)
        {
            StreamWriter streamWriter = null;
            string fullPath = string.Empty;
            try
            {
                // The name follows <theCalibName>_yyyy-MM-dd_HH-mm<theFileEnding> from the local
                // clock and is returned without a path; only the written copy uses the full path
                // from AddPathInformation. Two writes with the same name and ending in the same
                // minute target the same file, which StreamWriter overwrites.
                theCalibFileName = string.Format("{0}_{1}{2}", theCalibName, DateTime.Now.ToString("yyyy-MM-dd_HH-mm"), theFileEnding);
                fullPath = theCalibFileName;
                m_Pritalio.AddPathInformation(ref fullPath);

                streamWriter = new StreamWriter(fullPath);
                streamWriter.Write(theCalibrationFileContent);
                streamWriter.Close();
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_NO_ERROR;
            }
            catch (Exception theException)
            {
                // Any failure while naming, building the path or writing is passed to
                // ShowException. The method then returns CALIBRATION_READ_ERROR and leaves the
                // output name empty.
                m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm,
                                                           m_Pritalio.ApplicationMainForm,
                                                           theException,
                                                           "Error occured in restoring calibration file. Path to Write: {0}{1}{1}{2}{3}",
                                                           fullPath,
                                                           Environment.NewLine);
                theCalibFileName = String.Empty;
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_PROTO_CALIBRATION_READ_ERROR;
            }
            finally
            {
                // Closes the writer when an exception skipped the Close inside the try block.
                // After a normal write, this second Close has no effect.
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }

            }
        }
    }
}

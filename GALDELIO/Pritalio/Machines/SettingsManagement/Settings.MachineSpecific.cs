/*
 * Part of the Settings class that exposes machine-specific values to XML persistence and to a
 * property grid. Some properties read old XML element names into the current structures, such as
 * the vacuum table height, the last read checksum and the working areas; their ShouldSerialize
 * methods return false, so those elements are read on load but never written back. Other
 * ShouldSerialize methods decide from m_Pritalio's machine type or tool exchange type whether to
 * write a value, and write it whenever no machine is attached. The pen heights and the reference
 * hole strip are computed on each read and are not stored.
 */
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public partial class Settings
    {
        /// <summary>
        /// Maps the old LastReadChecksum element onto m_MachineSynchronization, creating that
        /// object on first use from either accessor so neither accessor can dereference null.
        /// </summary>
        [XmlElement("LastReadChecksum")]
        [Browsable(false)]
        public UInt64  LastReadChecksumForXmlSerializer
        {
            get
            {
                if (m_MachineSynchronization == null)
                    m_MachineSynchronization = new PritalioSettings_MachineSynchronization();

                return m_MachineSynchronization.LastReadChecksum;
            }
            set
            {
                if (m_MachineSynchronization == null)
                    m_MachineSynchronization = new PritalioSettings_MachineSynchronization();

                m_MachineSynchronization.LastReadChecksum = value;
                // Setting a read checksum this way also empties the write checksum and the shared
                // storage serial number, so values loaded here never sit next to stale values in
                // those two fields.
                m_MachineSynchronization.LastWriteChecksum = String.Empty;
                m_MachineSynchronization.SharedStorageSerialNumber = String.Empty;
            }
        }

        public bool ShouldSerializeLastReadChecksumForXmlSerializer() => false; // necessary for XML serializer to ignore the property instead of writing out default if the getter returns null

        [TypeConverter(typeof(LanguageConverter))]
        public string Language
        {
            get => m_Language;
            set => m_Language = value;
        }

        /// <summary>
        /// An empty or null language is not written, so the element appears in the file only once a
        /// language has been chosen.
        /// </summary>
        public bool ShouldSerializeLanguage() => !String.IsNullOrEmpty(m_Language);



        /// <summary>
        /// Reads the old single VacuumTableHeight_mm element into the two current dimensions. The
        /// setter always assumes a 5 mm sinter plate: loading 25 gives a base of 20 and a plate of
        /// 5, and the getter returns 25 again. A loaded value below 5 makes the base negative, and
        /// the getter then reports 999.
        /// </summary>
        [XmlElement("VacuumTableHeight_mm")]
        [Category("Height Level Parameters")]
        [Browsable(false)]
        public double XmlBackwardVacuumTableHeight_mm
        {
            get
            {
                // 999 marks an unusable height whenever either part is negative, instead of
                // returning a misleading sum.
                if (Dimensions.SinterPlateThickness_mm < 0 || Dimensions.VacuumTableBaseThickness_mm < 0)
                    return 999;

                return Dimensions.VacuumTableBaseThickness_mm + Dimensions.SinterPlateThickness_mm;
            }
            set
            {
                Dimensions.VacuumTableBaseThickness_mm = value - 5;
                Dimensions.SinterPlateThickness_mm = 5;
            }
        }

        /// <summary>
        /// Read-only view of the same sum for the grid, with the same 999 result. For example, a
        /// base of 18 and a plate of 6 show 24, while a base of -1 shows 999.
        /// </summary>
        [Category("Height Level Parameters")]
        [DisplayName(" Vacuum Table Height (mm)")]
        [Description(" See Vacuum Table Base Height and Sinter Plate Thickness")]
        public double VacuumTableThickness_mm
        {
            get
            {
                if (Dimensions.SinterPlateThickness_mm < 0 || Dimensions.VacuumTableBaseThickness_mm < 0)
                    return 999;

                return Dimensions.VacuumTableBaseThickness_mm + Dimensions.SinterPlateThickness_mm;
            }
        }

        public bool ShouldSerializeXmlBackwardVacuumTableHeight_mm() => false; // necessary for XML serializer to ignore the property instead of writing out default if the getter returns null

        #region Height level parameters
        [Category("Height Level Parameters")]
        public double TableHeightLevel_mm
        {
            get => m_TableHeightLevel_mm;
            set => m_TableHeightLevel_mm = value;
        }

        [Category("Height Level Parameters")]
        public double FreeDriveHeight_mm
        {
            get => m_FreeDriveHeight_mm;
            set => m_FreeDriveHeight_mm = value;
        }
        
        [Category("Height Level Parameters")]
        public double CurrentToolZHub_mm
        {
            get
            {
                // A zero or negative hub is replaced by 1 on read, and the replacement is stored
                // in the field. For example, 0 or -2 become 1, while 0.5 is kept. The float
                // literal is widened to double for the comparison.
                if(m_CurrentToolZHub_mm <= 0.0f)
                    m_CurrentToolZHub_mm = 1;   //Minimum Width Z Hub

                return m_CurrentToolZHub_mm;
            } 
            set => m_CurrentToolZHub_mm = value;
        }

        [Category("Height Level Parameters")]
        public double AdditionalMillDrillThroughDepth_mm
        {
            get
            {
                // Only values below -0.001 count as unset and are replaced by 0.5 and stored. Zero
                // and tiny negatives such as -0.0005 pass through unchanged.
                if (m_AdditionalMillDrillThroughDepth_mm < -0.001)
                    m_AdditionalMillDrillThroughDepth_mm = 0.5;

                return m_AdditionalMillDrillThroughDepth_mm;
            }
            set => m_AdditionalMillDrillThroughDepth_mm = value;
        }

        /// <summary>
        /// These heights come live from the machine's pen controller and are not saved. When no
        /// machine or head is attached they report -1.
        /// </summary>
        [XmlIgnore]
        [Category("Height Level Parameters")]
        public double PenDownHub_mm => m_Pritalio?.Pen?.PenDownHub_mm ?? -1;

        [XmlIgnore]
        [Category("Height Level Parameters")]
        public double PenUpHeight_mm => m_Pritalio?.Pen?.PenUpHeight_mm ?? -1;

        [XmlIgnore]
        [Category("Height Level Parameters")]
        public double SurfaceHeight_mm => m_Pritalio?.Pen?.SurfaceHeight_mm ?? -1;

        [Browsable(false)]
        public List<SetUpStepController.StepValuePair> ExecutedSetUpSteps 
        {
            get => m_ExecutedSetUpSteps;
            set => m_ExecutedSetUpSteps = value;
        }

        /// <summary>
        /// The list is written only when it holds at least one step; a null or empty list is left
        /// out of the file.
        /// </summary>
        public bool ShouldSerializeExecutedSetUpSteps() => m_ExecutedSetUpSteps != null && m_ExecutedSetUpSteps.Count > 0; // necessary for XML serializer to ignore the property instead of writing out default if the getter returns null
        #endregion Height level parameters

        #region Working Area
        /// <summary>
        /// Reads the old element straight into m_Dimensions; its ShouldSerialize method returns
        /// false, so the area is saved only through the current dimensions.
        /// </summary>
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [XmlElement("WorkingArea_WithVacuumTable_mm")]
        [Category("Working Area")]
        [ReadOnly(false)]
        [Browsable(false)]
        public Rect2D XmlBackwardWorkingArea_WithVacuumTable_mm
        {
            get => m_Dimensions.WorkingArea_WithVacuumTable_mm;
            set => m_Dimensions.WorkingArea_WithVacuumTable_mm = value;
        }

        public bool ShouldSerializeXmlBackwardWorkingArea_WithVacuumTable_mm() => false; // necessary for XML serializer to ignore the property instead of writing out default if the getter returns null

        /// <summary>
        /// Same mapping as above, for the working area without the vacuum table.
        /// </summary>
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [XmlElement("WorkingArea_NoVacuumTable_mm")]
        [Category("Working Area")]
        [ReadOnly(false)]
        [Browsable(false)]
        public Rect2D XmlBackwardWorkingArea_NoVacuumTable_mm
        {
            get => m_Dimensions.WorkingArea_NoVacuumTable_mm;
            set => m_Dimensions.WorkingArea_NoVacuumTable_mm = value;
        }

        public bool ShouldSerializeXmlBackwardWorkingArea_NoVacuumTable_mm() => false; // necessary for XML serializer to ignore the property instead of writing out default if the getter returns null
        #endregion Working Area
        #region Reference Holes Settings
        [XmlIgnore]
        [ReadOnly(true)]
        [Category("Reference Holes Settings")]
        [Description("Area where ref hole drilling is allowed")]
        public Rect2D RefHoleStripArea
        {
            // Recomputed on every read from the home position, the working area and the machine's
            // mirroring settings. For example, with mirroring about X, a home Y of 10 and a strip
            // thickness of 15, the strip runs from Y -5 to 25 across the full working width.
            get
            {
                Rect2D refRect = null;

                if (HomePosition_mm != null && WorkingArea_mm != null)
                {
                    // The allowed strip is a band of twice ReferenceHoleStripThickness_mm centred on the
                    // reference hole line. It spans the full working width when mirroring about X,
                    // and the full height when mirroring about Y.
                    if (m_Pritalio.MirroringAxis == MirroringAxisType.X_Axis)
                        refRect = new Rect2D(WorkingArea_mm.XMin,
                                             WorkingArea_mm.XMax,
                                             HomePosition_mm.Y - m_Pritalio.ReferenceHoleStripThickness_mm,
                                             HomePosition_mm.Y + m_Pritalio.ReferenceHoleStripThickness_mm);
                    else if (m_Pritalio.MirroringAxis == MirroringAxisType.Y_Axis)
                        refRect = new Rect2D(HomePosition_mm.X - m_Pritalio.ReferenceHoleStripThickness_mm,
                                             HomePosition_mm.X + m_Pritalio.ReferenceHoleStripThickness_mm,
                                             WorkingArea_mm.YMin,
                                             WorkingArea_mm.YMax);
                }

                // (-1, -1, -1, -1) is returned when the home position or the working area is null,
                // or when the mirroring axis is neither X nor Y, so callers never receive null.
                if (refRect == null)
                    refRect = new Rect2D(-1, -1, -1, -1);

                return refRect;
            }
            // Assignments are discarded, so the grid and any serializer cannot change the strip;
            // it always follows its inputs.
            set
            {}
        }

        #region ReferenceHole_LastDrilled1stHole_mm
        [Category("Reference Holes Settings")]
        [Description("Reference Hole Next To Home: Last Drilled Position (mm)")]
        public Point2D ReferenceHole_LastDrilled1stHole_mm
        {
            get => m_ReferenceHole_LastDrilled1stHole_mm;
            set => m_ReferenceHole_LastDrilled1stHole_mm = value;
        }
        /// <summary>
        /// The point is written only when the Specified property below is true.
        /// </summary>
        public bool ShouldSerializeReferenceHole_LastDrilled1stHole_mm() => ReferenceHole_LastDrilled1stHole_mmSpecified;

        [Browsable(false)]
        public bool ReferenceHole_LastDrilled1stHole_mmSpecified
        {
            // True only for a non-null point that Point2D.Equals does not match to Point2D.Zero,
            // so a point at the origin counts as never drilled and is not saved.
            get => m_ReferenceHole_LastDrilled1stHole_mm != null && !m_ReferenceHole_LastDrilled1stHole_mm.Equals(Point2D.Zero);
        }
        #endregion

        #region ReferenceHole_LastDrilled2ndHole_mm
        [Category("Reference Holes Settings")]
        [Description("Reference Hole Opposite To Home: Last Drilled Position (mm)")]
        public Point2D ReferenceHole_LastDrilled2ndHole_mm
        {
            get => m_ReferenceHole_LastDrilled2ndHole_mm;
            set => m_ReferenceHole_LastDrilled2ndHole_mm = value;
        }

        /// <summary>
        /// Same rule as for the first hole: a null or zero point for the hole opposite home is not
        /// written.
        /// </summary>
        public bool ShouldSerializeReferenceHole_LastDrilled2ndHole_mm() => ReferenceHole_LastDrilled2ndHole_mmSpecified;

        [Browsable(false)]
        public bool ReferenceHole_LastDrilled2ndHole_mmSpecified
        {
            get => m_ReferenceHole_LastDrilled2ndHole_mm != null && !m_ReferenceHole_LastDrilled2ndHole_mm.Equals(Point2D.Zero);
        }
        #endregion

        #endregion Reference Holes Settings

        /// <summary>
        /// Retries are written only for S62 machines, or whenever no machine is attached, because
        /// the type cannot then be checked.
        /// </summary>
        public bool ShouldSerializeRetriesForClampOperations()
        {
            if (m_Pritalio == null)
                return true;

            return m_Pritalio.MachineType == PritalioTypes.S62;
        }

        [Browsable(true)]
        [Description("Only used for S62Pritalio")]
        public int RetriesForClampOperations
        {
            get => m_RetriesForClampOperations;
            set => m_RetriesForClampOperations = value;
        }

        #region Tool Management
        /// <summary>
        /// The change height is written for every tool exchange type except MANUAL, and always when
        /// no machine is attached.
        /// </summary>
        public bool ShouldSerializeToolMagazineChangeHeight_mm()
        {
            if (m_Pritalio == null)
                return true;

            return !m_Pritalio.TypeOfToolExchange.Equals(ToolExchangeType.MANUAL);    // pritalio cannot change a tool with a manual tool exchange
        }

        [Browsable(true)]
        [ReadOnly(false)]
        public double ToolMagazineChangeHeight_mm
        {
            get => m_ToolMagazineChangeHeight_mm;
            set => m_ToolMagazineChangeHeight_mm = value;
        }

        public bool Manual60DegAdjustment
        {
            get => m_Manual60DegAdjustment;
            set => m_Manual60DegAdjustment = value;
        }

        /// <summary>
        /// Uses the same gate as the magazine change height: the value is skipped only for a MANUAL
        /// tool exchange on an attached machine.
        /// </summary>
        public bool ShouldSerializeManual60DegAdjustment()
        {
            if (m_Pritalio == null)
                return true;

            return !m_Pritalio.TypeOfToolExchange.Equals(ToolExchangeType.MANUAL);	// pritalio cannot change a tool with a manual tool exchange
        }

        [ReadOnly(false)]
        public double ToolMagazineMaxChangeHeight_mm
        {
            get => m_ToolMagazineMaxChangeHeight_mm;
            set => m_ToolMagazineMaxChangeHeight_mm = value;
        }

        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        [Category("Milling Width Adjusting")]
        public PritalioSettings_AdjusterRamp MillingWidthAdjusterConfig
        {
            get => m_MillingWidthAdjusterConfig;
            set => m_MillingWidthAdjusterConfig = value;
        }

        /// <summary>
        /// The adjuster ramp is written only when one exists, so a null configuration leaves no
        /// element in the file.
        /// </summary>
        public bool ShouldSerializeMillingWidthAdjusterConfig() => m_MillingWidthAdjusterConfig != null;

        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        [Category("Milling Width Adjusting")]
        public PritalioSettings_ToolDepthSensor ToolDepthSensor
        {
            get => m_ToolDepthSensor;
            set => m_ToolDepthSensor = value;
        }

        public bool ShouldSerializeToolDepthSensor() => m_ToolDepthSensor != null;


        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        [Category("Tool Exchange")]
        public ToolHolderMagazine ToolHolderMagazine
        {
            get => m_ToolHolderMagazine;
            set => m_ToolHolderMagazine = value;
        }

        /// <summary>
        /// The magazine is written only when it exists and holds at least one entry.
        /// </summary>
        public bool ShouldSerializeToolHolderMagazine() => m_ToolHolderMagazine != null && m_ToolHolderMagazine.Count > 0;

        [Description("This parameter is only used in case of a top-down-tool exchange (theEventArgs.g. S62 or S100) to push the tool into the magazine")]
        public double ToolExchangeDropAdditionalHeight
        {
            get => m_ToolExchangeDropAdditionalHeight;
            set => m_ToolExchangeDropAdditionalHeight = value;
        }
      
        [Description("This parameter is only used in case of a top-down-tool exchange (theEventArgs.g. S62 or S100) to push the tool into the magazine")]
        public double ToolExchangeAdditionalDownward_mm
        {
            get => m_ToolExchangeAdditionalDownward_mm;
            set => m_ToolExchangeAdditionalDownward_mm = value;
        }

        [Browsable(true)]
        public bool ToolExchange_UseAdjustmentForLongTools
        {
            get => m_ToolExchange_UseAdjustmentForLongTools;
            // Any assignment, even of the same value, marks the tool controller's adjusted height
            // for the active tool as unspecified. The height then has to be set again under the
            // new mode; without this the old adjusted height would stay in use.
            set
            {
                m_ToolExchange_UseAdjustmentForLongTools = value;
                if (m_Pritalio != null && m_Pritalio.ToolController != null)
                    m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
            }
        }

        /// <summary>
        /// Written for both side tool exchange types, with and without helper, or when no machine
        /// is attached.
        /// </summary>
        public bool ShouldSerializeToolExchange_UseAdjustmentForLongTools()
        {
            if (m_Pritalio == null)
                return true;

            return m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER;
        }

        /// <summary>
        /// Unlike the long-tool flag, this offset is written only for FROMSIDE and not for
        /// FROMSIDE_WITHHELPER.
        /// </summary>
        public bool ShouldSerializeToolExchangePickUpOffsetForDrillingTools_mm()
        {
            if (m_Pritalio == null)
                return true;

            return m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
        }

        [Browsable(true)]
        public double ToolExchangePickUpOffsetForDrillingTools_mm
        {
            get => m_ToolExchangePickUpOffsetForDrillingTools_mm;
            set => m_ToolExchangePickUpOffsetForDrillingTools_mm = value;
        }
        #endregion


    }
}

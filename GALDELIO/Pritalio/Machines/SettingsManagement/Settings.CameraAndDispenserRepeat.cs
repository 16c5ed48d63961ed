/*
 * Maps machine settings onto properties that an XML serializer and a property grid both use, with
 * attributes that choose grid category, visibility and element names. Most values are stored in
 * nested camera, dispenser, dispenser-settings and timing objects or in plain fields, and the
 * properties here only forward to them. The pen-down trajectory velocity is fetched from the
 * motion controller once and cached, while the pen-up velocity is fetched on each read. Properties
 * carrying older XmlElement names let earlier files load into the nested objects, and where their
 * ShouldSerialize method returns false the old elements are not saved again.
 */
namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
  using System.Xml.Serialization;
  using GALDELIO.CPro2DBase.Machines.Settings;
  using GALDELIO.Core.Client.IContracts.Enumerations;
  using System.Windows.Forms;
  using GALDELIO.Core.Utility.Maths;
  using GALDELIO.Core.Utility;
  using System.ComponentModel;
  using GALDELIO.Core.Utility.UI;
  using System.Drawing.Design;
  using GALDELIO.Pritalio.Machines.Machine;
  using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
  using static GALDELIO.Pritalio.Machines.Calibration.SetUpStepController;

  public partial class Settings : MachineSettings
  {
    /// <summary>
    /// The controller is queried only while settings are readable and the cached field is not
    /// positive, so one successful query is reused. Example: the field starts at 0, the query gives
    /// 30.0, the field stores 30.0, and every later read returns it directly.
    /// </summary>
    public double TrajectoryVelocity_PenDown_mm_s
    {
      get 
      {
        if (this.isSettingsReadable() != false && m_TrajectoryVelocity_PenDown_mm_s <= 0)
        {
          double trajectoryVelocity = 0.0;
          Result result = this.m_Pritalio.MotionIO.GetTrajectoryVelocityPenDown(out trajectoryVelocity);
          if (result == Result.eOK)
          {
            this.m_TrajectoryVelocity_PenDown_mm_s = trajectoryVelocity;
          }
          else
          {
            // On a failed query the field becomes -1. Since that is not positive, the next
            // readable access tries again, and until then callers see -1.
            this.m_TrajectoryVelocity_PenDown_mm_s = -1;
          }
        }
        return this.m_TrajectoryVelocity_PenDown_mm_s; 
      }
      // A positive value written here is returned as is, and the controller is not asked until the
      // value drops to zero or below.
      set
      {
        this.m_TrajectoryVelocity_PenDown_mm_s = value;
      }
    }

    /// <summary>
    /// Has no setter and is ignored by XML, so it is never stored. Each read queries the
    /// controller, and 0 is returned when settings are unreadable or the query fails.
    /// </summary>
    [Category("Tool Dependant Settings")]
    [XmlIgnore]
    public double TrajectoryVelocity_PenUp_mm_s
    {
      get
      {
        double trajectoryVelocity=0.0;
        if (this.isSettingsReadable() != false)
        {
          Result result = this.m_Pritalio.MotionIO.GetTrajectoryVelocityPenUp(out trajectoryVelocity);
          if (result == Result.eOK)
          {
            return trajectoryVelocity;
          }
        }
        return 0;
      }
    }

    #region XmlSerializationProblemFixOnly
    [XmlElement("CameraOffset_mm")]
    [Category("Camera Settings")]
    [Browsable(false)]
    public Point2D XmlBackwardCameraOffset_mm
    {
      // Routes the old CameraOffset_mm element to the camera object's offset. ShouldSerialize
      // returns false, so a save does not emit it.
      get { return this.m_Camera.CameraOffset_mm; }
      set { this.m_Camera.CameraOffset_mm = value; }
    }

    public bool ShouldSerializeXmlBackwardCameraOffset_mm()
    {
      return false;
    }

    [XmlElement("CameraOffsetZ_mm")]
    [Category("Camera Settings")]
    [Browsable(false)]
    public double XmlBackwardCameraOffsetZ_mm
    {
      // The old Z offset element goes to the camera object in the same way and is not emitted on
      // save.
      get { return this.m_Camera.CameraOffsetZ_mm; }
      set { this.m_Camera.CameraOffsetZ_mm = value; }
    }

    public bool ShouldSerializeXmlBackwardCameraOffsetZ_mm()
    {
      return false;
    }

    [XmlElement("CameraLastUsedLightValue_Percent")]
    [Category("Camera Settings")]
    [Browsable(false)]
    public double XmlBackwardCameraLastUsedLightValue_Percent
    {
      // The old light-value element sets the camera's light value when a file is loaded.
      get { return this.m_Camera.CameraLightVal; }
      set { this.m_Camera.CameraLightVal = value; }
    }

    public bool ShouldSerializeCameraXmlBackwardCameraLastUsedLightValue_Percent()
    {
      return false;
    }
    #endregion

    [DisplayName("Camera Focus Distance to Surface (mm)")]
    [Category("Camera Settings")]
    [Description("Value relative to surface, negative means: not defined")]
    public double CameraFocusDistanceToSurface_mm
    {
      get { return m_CameraFocusDistanceToSurface_mm; }
      set { m_CameraFocusDistanceToSurface_mm = value; }
    }

    public bool ShouldSerializeCameraFocusDistanceToSurface_mm()
    {
      // Omits the focus distance unless a machine with a pen exists and the value is non-negative.
      // A negative value stands for not defined, so it is not stored, and loading such a file
      // leaves the field unchanged.
      return ((this.m_Pritalio == null) || (this.m_Pritalio.Pen == null) || (m_CameraFocusDistanceToSurface_mm < 0)) ? false : true;
    }


    ///<summary>
    /// Focus in a height value.
    /// m_CameraFocusDistanceToSurface_mm is stay there because of Backward compatibility
    /// </summary>
    [Browsable(false)]
    public double CameraFocusHeight_mm
    {
      // Uses the same backing field as CameraFocusDistanceToSurface_mm, so the two always read the
      // same number. It is hidden in the grid and never saved.
      get { return this.m_CameraFocusDistanceToSurface_mm; }
      set { this.m_CameraFocusDistanceToSurface_mm = value; }
    }

    public bool ShouldSerializeCameraFocusHeight_mm()
    {
      return false;
    }

    #region DispenserOffset

    /// <summary>
    /// Offset of the dispenser tip to the pen in the pen-up position,
    /// a positive value indicates the dispensers tip is left/up of the pen's tip.
    /// </summary>
    /// <remarks>
    /// Must be requestable w/o an Active system!
    /// </remarks>
    [XmlElement("DispenserOffset_mm")]
    [Category("Dispenser Settings")]
    [Browsable(false)]
    public Point2D DispenserOffset_mmForXMLSerializer
    {
      // Keeps the XY offset on the Dispenser object and gives it the DispenserOffset_mm element
      // name for loading.
      get { return this.Dispenser.DispenserOffset_mm; }
      set { this.Dispenser.DispenserOffset_mm = value; }
    }

    public bool ShouldSerializeDispenserOffset_mm()
    {
      return false;
    }

    /// <summary>
    /// Offset of the dispenser tip to the pen in the pen-up position,
    /// a positive value indicates the dispenser tip is up of the pen's tip.
    /// </summary>
    /// <remarks>
    /// Must be requestable w/o an Active system!
    /// </remarks>
    [XmlElement("DispenserOffsetZ_mm")]
    [Category("Dispenser Settings")]
    [Browsable(false)]
    public double DispenserOffsetZ_mmForXmlSerializer
    {
      // The Z offset is also held by the Dispenser object. Its ShouldSerialize returns false, so
      // it is loaded but not saved.
      get { return this.Dispenser.DispenserOffsetZ_mm; }
      set { this.Dispenser.DispenserOffsetZ_mm = value; }
    }

    public bool ShouldSerializeDispenserOffsetZ_mmForXmlSerializer()
    {      
      return false;
    }
    
    #endregion


    /// <summary>
    /// Moves the needle into this distance, into the material
    /// </summary>
    [XmlElement("DispenseNeedleDistanceToMaterial_mm")]
    [Category("Dispenser Settings")]
    [Browsable(false)]
    public double DispenseNeedleDistanceToMaterial_mmForXmlSerializer
    {
      // Stored in the dispenser settings object and only filled from old files, never saved from
      // here.
      get { return this.m_DispenserSettings.DispenseNeedleDistanceToMaterial_mm; }
      set { this.m_DispenserSettings.DispenseNeedleDistanceToMaterial_mm = value; }
    }

    public bool ShouldSerializeDispenseNeedleDistanceToMaterial_mmForXmlSerializer()
    {
      return false;
    }

    /// <summary>
    /// This distance will be added to the press down distance of the dispenser needle
    /// </summary>
    [XmlElement("PenDownHubDispenser_mm")]
    [Category("Dispenser Settings")]
    [Browsable(false)]
    public double PenDownHubDispenser_mmForXmlSerializer
    {
      // Also held by the dispenser settings object, loaded from old files and not saved back.
      get { return this.m_DispenserSettings.PenDownHubDispenser_mm; }
      set { this.m_DispenserSettings.PenDownHubDispenser_mm = value; }
    }

    public bool ShouldSerializePenDownHubDispenser_mmForXmlSerializer()
    {
      return false;
    }




    #region Dispenser Settings

    /// <summary>
    /// Dispense time, stop time and wait-before-pen-up live in fields of this class. They lack
    /// ShouldSerialize methods, so each is saved under its own name and shown in the grid.
    /// </summary>
    [Category("Dispenser Settings")]
    public double DispenseTime_ms
    {
      get { return this.m_DispenseTime_ms; }
      set { this.m_DispenseTime_ms = value; }
    }

    [Category("Dispenser Settings")]
    public double DispenseStopTime_ms
    {
      get { return this.m_DispenseStopTime_ms; }
      set { this.m_DispenseStopTime_ms = value; }
    }

    [Category("Dispenser Settings")]
    public double DispenseWaitTimeBeforePenUp_ms
    {
      get { return this.m_DispenseWaitTimeBeforePenUp_ms; }
      set { this.m_DispenseWaitTimeBeforePenUp_ms = value; }
    }

    [Browsable(false)]
    [Category("Dispenser Settings")]
    public double DispenserCleaningTime_ms
    {
      // The cleaning time is kept on the Dispenser object, and it is hidden and not saved through
      // this class.
      get { return this.Dispenser.DispenserCleaningTime_ms; }
      set { this.Dispenser.DispenserCleaningTime_ms = value; }
    }

    public bool ShouldSerializeDispenserCleaningTime_ms()
    {
      return false;
    }

    [Browsable(false)]
    [Category("Dispenser Settings")]
    public bool DispenserLogging
    {
      // The logging flag is likewise read from and written to the Dispenser object, hidden and
      // unsaved here.
      get { return this.Dispenser.DispenserLogging; }
      set { this.Dispenser.DispenserLogging = value; }
    }

    public bool ShouldSerializeDispenserLogging()
    {
      return false;
    }
    #endregion

    #region LifeTime

    /// <summary>
    /// Shown as an expandable grid node with TypeEditorByProperties as its editor.
    /// </summary>
    [EditorAttribute(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Category("Life Time")]
    public LifeTimeCountingData LifeTimeData
    {
      get { return this.m_LifeTimeData; }
      set { this.m_LifeTimeData = value; }
    }

    public bool ShouldSerializeLifeTimeData()
    {
      // Saved only when a lifetime object is present, and null is skipped.
      return (this.m_LifeTimeData == null) ? false : true;
    }



    // property particularly used for updating the lifetimedata
    public override Settings_LifeTimeData BaseLifeTime { get { return this.m_LifeTimeData; } }
    // an explicit pointer to the lifetime data is used, which, however, shows the data in the config tab
    #endregion

    #region Solder Legacy

    [Browsable(false)]
    [Category("Vacuum")]
    [XmlElement("VacuumTable_SoftSwitchOffTime_s")]
    public double XmlBackwardVacuumTable_SoftSwitchOffTime_s 
    {
      // Maps the old vacuum soft switch-off element onto the timing object so earlier files still
      // load, and it is not saved again.
      get { return this.m_Timing.VacuumTable_SoftSwitchOffTime_s; }
      set { this.m_Timing.VacuumTable_SoftSwitchOffTime_s = value; }
    }

    public bool ShouldSerializeXmlBackwardVacuumTable_SoftSwitchOffTime_s()
    {
      return false;
    }

    #endregion



    #region from base
    /// <summary>
    /// Sets the backup file extension to "backup" once, before the Settings type is first used.
    /// </summary>
    static Settings()
    {
      BackUpFileExtension = "backup";
    }
    #endregion
  }

}

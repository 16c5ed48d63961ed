/*
 * Exposes machine settings as properties that serve both XML persistence and a property-grid
 * editor, through the Category, Browsable and DisplayName attributes. Most properties forward to
 * fields or to nested camera, dispenser, dispenser-settings and timing objects, so the values live
 * in those objects and the properties only map names onto them. The pen-down trajectory velocity
 * is read lazily from the motion controller and cached, while the pen-up velocity is queried on
 * every read. Members tagged with old flat XmlElement names let existing files load into the
 * nested objects, and where a matching ShouldSerialize method returns false those elements are not
 * written back.
 */
namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.Xml.Serialization;
  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.CPro2DBase.Machines.Settings;
  using GALDELIO.Core.MotionIO;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.Maths;
  using GALDELIO.Core.Utility.UI;
  using GALDELIO.Pritalio.Machines.Machine;
  using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;

  public partial class Settings : MachineSettings
  {
    /// <summary>
    /// Caches the velocity: the motion controller is asked only while settings are readable and the
    /// cached value is zero or negative, so one successful read is kept. Example: the cache holds
    /// 0, the controller returns 25.0, the field becomes 25.0, and later reads return 25.0 without
    /// a query.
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
            // -1 marks a failed read. Because it is not positive, the next read queries the
            // controller again, and callers get -1 until a query succeeds.
            this.m_TrajectoryVelocity_PenDown_mm_s = -1;
          }
        }
        return this.m_TrajectoryVelocity_PenDown_mm_s; 
      }
      // Storing a positive value keeps the controller from being asked until the value is set back
      // to zero or below.
      set
      {
        this.m_TrajectoryVelocity_PenDown_mm_s = value;
      }
    }

    /// <summary>
    /// Not cached and not persisted (XmlIgnore, no setter): each read asks the controller, and 0 is
    /// returned when settings are not readable or the query fails.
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
    /// <summary>
    /// Loads the old flat CameraOffset_mm element into the camera object's offset. With
    /// ShouldSerialize returning false, the element is not written on save.
    /// </summary>
    [XmlElement("CameraOffset_mm")]
    [Category("Camera Settings")]
    [Browsable(false)]
    public Point2D XmlBackwardCameraOffset_mm
    {
      get { return this.m_Camera.Offset_mm; }
      set { this.m_Camera.Offset_mm = value; }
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
      // Loads the old Z offset element into the camera object in the same way, and it is not
      // written back.
      get { return this.m_Camera.OffsetZ_mm; }
      set { this.m_Camera.OffsetZ_mm = value; }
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
      // Maps the old light-value element onto the camera object, so a loaded file updates the
      // camera's last used light value.
      get { return this.m_Camera.LastUsedLightValue_Percent; }
      set { this.m_Camera.LastUsedLightValue_Percent = value; }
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
      // Writes the focus distance only when a machine with a pen exists and the value is zero or
      // above. A negative value means not defined and is left out of the file, so a later load
      // leaves the field as it was.
      return ((this.m_Pritalio == null) || (this.m_Pritalio.Pen == null) || (m_CameraFocusDistanceToSurface_mm < 0)) ? false : true;
    }


    ///<summary>
    /// Focus in a height value.
    /// m_CameraFocusDistanceToSurface_mm is stay there because of Backward compatibility
    /// </summary>
    [Browsable(false)]
    public double CameraFocusHeight_mm
    {
      // Shares its backing field with CameraFocusDistanceToSurface_mm, so writing either one
      // changes both. It is hidden from the grid and never written to XML.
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
      // Forwards to the Dispenser object's current XY offset. The value is held there, and this
      // property only gives it the DispenserOffset_mm element name.
      get { return this.Dispenser.CurrentOffsetXY_mm; }
      set { this.Dispenser.CurrentOffsetXY_mm = value; }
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
      // Forwards the Z offset to the Dispenser object in the same way. Its ShouldSerialize method
      // returns false, so it is read from old files but not written.
      get { return this.Dispenser.OffsetZ_mm; }
      set { this.Dispenser.OffsetZ_mm = value; }
    }

    public bool ShouldSerializeDispenserOffsetZ_mmForXmlSerializer()
    {      
      return false;
    }
    
    #endregion


    [XmlElement("DispenseNeedleDistanceToMaterial_mm")]
    [Category("Dispenser Settings")]
    [Browsable(false)]
    public double DispenseNeedleDistanceToMaterial_mmForXmlSerializer
    {
      // The needle distance and the pen-down hub are stored in the dispenser settings object.
      // These properties only let old files fill that object, and neither is written back.
      get { return this.m_DispenserSettings.NeedleDistanceToMaterial_mm; }
      set { this.m_DispenserSettings.NeedleDistanceToMaterial_mm = value; }
    }

    public bool ShouldSerializeDispenseNeedleDistanceToMaterial_mmForXmlSerializer()
    {
      return false;
    }

    [XmlElement("PenDownHubDispenser_mm")]
    [Category("Dispenser Settings")]
    [Browsable(false)]
    public double PenDownHubDispenser_mmForXmlSerializer
    {
      get { return this.m_DispenserSettings.PenDownHub_mm; }
      set { this.m_DispenserSettings.PenDownHub_mm = value; }
    }

    public bool ShouldSerializePenDownHubDispenser_mmForXmlSerializer()
    {
      return false;
    }




    #region Dispenser Settings

    /// <summary>
    /// Dispense time, stop time and wait-before-pen-up are held directly in fields of this class.
    /// None has a ShouldSerialize method, so each is written under its own name.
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
      // The cleaning time and the logging flag are held on the Dispenser object. Both are hidden
      // from the grid and are not written by this class.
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
    /// Appears in the grid as an expandable node and is edited through TypeEditorByProperties.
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
      // A null lifetime object is not written.
      return (this.m_LifeTimeData == null) ? false : true;
    }



    // property particularly used for updating the lifetimedata
    public override Settings_LifeTimeData BaseLifeTime { get { return this.m_LifeTimeData; } }

    #endregion


    [Browsable(false)]
    [Category("Vacuum")]
    [XmlElement("VacuumTable_SoftSwitchOffTime_s")]
    public double XmlBackwardVacuumTable_SoftSwitchOffTime_s 
    {
      // Loads the old vacuum soft switch-off element into the timing object and does not write it
      // back.
      get { return this.m_Timing.VacuumTable_SoftSwitchOffTime_s; }
      set { this.m_Timing.VacuumTable_SoftSwitchOffTime_s = value; }
    }

    public bool ShouldSerializeXmlBackwardVacuumTable_SoftSwitchOffTime_s()
    {
      return false;
    }




    #region from base
    /// <summary>
    /// Runs once before Settings is first used and sets the backup file extension to "backup".
    /// </summary>
    static Settings()
    {
      BackUpFileExtension = "backup";
    }
    #endregion
  }
}

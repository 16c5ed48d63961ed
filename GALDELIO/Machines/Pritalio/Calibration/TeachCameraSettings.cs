using System.Runtime.InteropServices;

using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;
using System.ComponentModel;

namespace GALDELIO.Machines.Pritalio.Calibration
{
  /// <summary>
  /// Settings for Teach camera operations.
  /// </summary>
  [ComVisible (false)]
  public class TeachCameraSettings
  {
    #region Enums

    /// <summary>
    /// Operations for teach Camera
    /// </summary>
    public enum TeachCameraSettingsOperation
    {
      /// <summary>
      /// Move to default drill position
      /// </summary>
      MoveToDefaultDrillPos,
      /// <summary>
      /// Drill default drill position
      /// </summary>
      Drill,
      /// <summary>
      /// Search fiducial for center position
      /// </summary>
      SearchFiducialAndCenter,
      /// <summary>
      /// accept current values
      /// </summary>
      Accept
    }

    /// <summary>
    /// Working mode
    /// </summary>
    public enum Mode
    {
      /// <summary>
      /// Calibrate camera offset and focus
      /// </summary>
      CameraOffset,
      /// <summary>
      /// Calibrate dispenser offset from camera offset
      /// </summary>
      DispenserOffset
    }

    /// <summary>
    /// Current measure offset position step
    /// </summary>
    public enum CurrentMeasureOffsetStep
    {
      /// <summary>
      /// StartValue
      /// </summary>
      Start ,
      /// <summary>
      /// Drill pressed
      /// </summary>
      DrillDone,
      /// <summary>
      /// ManualCenterDone
      /// </summary>
      ManualCenterDone,
      /// <summary>
      /// AutofocusDone
      /// </summary>
      AutoCenterDone,
      /// <summary>
      /// Done
      /// </summary>
      Done
    }
    #endregion

    #region Fields

    /// <summary>
    /// Plane offset between machine coordinates and camera coordinates.
    ///  camera plane = machine plane - offset <p />        
    /// </summary>
    private Point2D m_CameraOffset_mm;

    /// <summary>
    /// Focus height for the camera in machine coordinates
    /// </summary>
    private double m_CameraFocusHeight_mm;

    /// <summary>
    /// Plane offset between machine coordinates and dispenser coordinates.
    ///  dispenser plane = camera plane - offset <p />        
    /// </summary>
    private Point2D m_DispenserOffset_mm;

    /// <summary>
    /// Auto focus filter type
    /// </summary>
    private int m_AutoFocusFilterType;

    /// <summary>
    /// Auto focus filter size
    /// </summary>
    private int m_AutoFocusFilterSize;

    /// <summary>
    /// Initial step in mm for auto-focus
    /// </summary>
    private double m_InitialStepAutoFocus_mm;

    /// <summary>
    /// current tool diam
    /// </summary>
    private double m_CurrentToolDiameter_mm;

    /// <summary>
    /// Last position where the drill bit was applied
    /// </summary>
    private Point2D m_LastDrilledPosition_mm;

    /// <summary>
    /// operating mode 
    /// </summary>
    private Mode m_Mode;

    /// <summary>
    /// Boolean to know if the setting is used in automatic mode
    /// </summary>
    private bool m_IsAutomaticMode;

    /// <summary>
    /// Walks Start, DrillDone, ManualCenterDone, AutoCenterDone, Done in declaration order. This
    /// class only sets it to Start; it never advances it.
    /// </summary>
    private CurrentMeasureOffsetStep m_CurrentMeasureOffsetStep;

    /// <summary>
    /// Target val for auto-focus
    /// </summary>
    private double m_TargetStepForAutoFocus_mm;

    /// <summary>
    /// Starts at -1, like the other values that are marked unset by a negative number.
    /// </summary>
    private double m_InitialStartValueAutoFocus_mm;

    /// <summary>
    /// Starts at 99999.0, a large upper bound set in the constructor.
    /// </summary>
    private double m_InitialStopValueAutoFocus_mm;
    #endregion

    #region Properties

    /// <summary>
    /// Plane offset between machine coordinates and camera coordinates.
    ///  camera plane = machine plane - offset <p />        
    /// </summary>
    [Description (" Distance from machine head to camera head in machine coordinates")]
    public Point2D CameraOffset_mm
    {
      get
      {
        return m_CameraOffset_mm;
      }
      set
      {
        m_CameraOffset_mm = value;
      }
    }

    /// <summary>
    /// Focus height for the camera in machine coordinates
    /// </summary>
    public double CameraFocusHeight_mm
    {
      get
      {
        return m_CameraFocusHeight_mm;
      }
      set
      {
        m_CameraFocusHeight_mm = value;
      }
    }

    /// <summary>
    /// Plane offset between machine coordinates and dispenser coordinates.
    /// <para>dispenser plane = camera plane - offset</para>
    /// </summary>
    [Category ("Dispenser")]
    public Point2D DispenserOffset_mm
    {
      get
      {
        return m_DispenserOffset_mm;
      }
      set
      {
        m_DispenserOffset_mm = value;
      }
    }

    /// <summary>
    /// Auto focus filter type
    /// </summary>
    public int AutoFocusFilterType
    {
      get
      {
        return m_AutoFocusFilterType;
      }
      set
      {
        m_AutoFocusFilterType = value;
      }
    }

    /// <summary>
    /// Auto focus filter size
    /// </summary>
    public int AutoFocusFilterSize
    {
      get
      {
        return m_AutoFocusFilterSize;
      }
      set
      {
        m_AutoFocusFilterSize = value;
      }
    }

    /// <summary>
    /// Initial step in mm for auto-focus
    /// </summary>
    public double InitialStepAutoFocus_mm
    {
      get
      {
        return m_InitialStepAutoFocus_mm;
      }
      set
      {
        m_InitialStepAutoFocus_mm = value;
      }
    }

    /// <summary>
    /// current tool diameter
    /// </summary>
    public double CurrentToolDiameter_mm
    {
      get
      {
        return m_CurrentToolDiameter_mm;
      }
      set
      {
        m_CurrentToolDiameter_mm = value;
      }
    }

    /// <summary>
    /// Last position where the drill bit was applied
    /// </summary>
    [ReadOnly (true)]
    public Point2D LastDrilledPosition_mm
    {
      get
      {
        return m_LastDrilledPosition_mm;
      }
      set
      {
        m_LastDrilledPosition_mm = value;
      }
    }

    /// <summary>
    /// get / set working mode
    /// </summary>
    public Mode WorkingMode
    {
      get
      {
        return m_Mode;
      }
      set
      {
        m_Mode = value;
      }
    }

    /// <summary>
    /// Boolean to know if the setting is used in automatic mode
    /// </summary>
    public bool IsAutomaticMode
    {
      get
      {
        return m_IsAutomaticMode;
      }
      set
      {
        m_IsAutomaticMode = value;
      }
    }

    /// <summary>
    /// get / set measure offset step 
    /// </summary>
    public CurrentMeasureOffsetStep MeasureOffsetStep
    {
      get { return m_CurrentMeasureOffsetStep; }
      set { m_CurrentMeasureOffsetStep = value; }
    }

    /// <summary>
    /// get / set Target for auto focus
    /// </summary>
    public double TargetStepForAutoFocus_mm
    {
      get { return m_TargetStepForAutoFocus_mm; }
      set { m_TargetStepForAutoFocus_mm = value; }
    }

    public double InitialStartValueAutoFocus_mm
    {
      get { return m_InitialStartValueAutoFocus_mm; }
      set { m_InitialStartValueAutoFocus_mm = value; }
    }

    public double InitialStopValueAutoFocus_mm
    {
      get { return m_InitialStopValueAutoFocus_mm; }
      set { m_InitialStopValueAutoFocus_mm = value; }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Inits the Teach Camera Settings.
    /// </summary>
    public TeachCameraSettings ()
    {
      // Offsets start at a default Point2D, so RefreshValues is needed to get calibrated values
      // from the machine.
      CameraOffset_mm = new Point2D ();

      // -1 marks the focus height as unset until RefreshValues copies it from the machine
      // settings.
      CameraFocusHeight_mm = -1;

      CurrentToolDiameter_mm = 1.0;

      // (-1, -1) marks that nothing has been drilled yet.
      LastDrilledPosition_mm = new Point2D (-1, -1);

      m_CurrentMeasureOffsetStep = CurrentMeasureOffsetStep.Start;

      // Auto-focus starts with a 1 mm step and has a 0.01 mm target step.
      InitialStepAutoFocus_mm = 1;

      TargetStepForAutoFocus_mm = 0.01;

      // Filter size 7 and filter type 1 are the starting auto-focus parameters. Their meaning is
      // set by whatever consumes them.
      AutoFocusFilterSize = 7;

      AutoFocusFilterType = 1;

      m_InitialStopValueAutoFocus_mm = 99999.0;

      // The initial start value is set through the field and is -1.
      m_InitialStartValueAutoFocus_mm = -1;

      DispenserOffset_mm = new Point2D ();

      m_Mode = Mode.CameraOffset;

      m_IsAutomaticMode = false;
    }

    /// <summary>
    /// updates to current machine values
    /// </summary>
    /// <param name="thePritalio">the machine object</param>
    public void RefreshValues (PritalioController thePritalio)
    {
      // If the controller or its settings are null, all current values stay as they were and no
      // exception is thrown.
      if ((null != thePritalio) && (null != thePritalio.PritalioSettings))
      {
        m_CameraFocusHeight_mm = thePritalio.PritalioSettings.CameraFocusDistanceToSurface_mm;
        // The Point2D reference is copied and not cloned, so it may be shared with the machine
        // settings if Point2D is a class.
        m_CameraOffset_mm = thePritalio.PritalioSettings.CameraOffset_mm;
        // The current dispenser offset is used only if it is non-null and lies under 100 mm
        // (1.0e2) from the origin. For example, (30, 40) is 50 mm away and is kept. The cast to
        // object makes the null check skip any overloaded == on Point2D.
        if ((null != (object) thePritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm)
          && (thePritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm.DistanceTo (new Point2D (0, 0)) < 1.0e2))
        {
          m_DispenserOffset_mm = thePritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm;
        }
        else
        {
          // A null or far-off current offset falls back to the default offset. That default is not
          // range-checked.
          m_DispenserOffset_mm = thePritalio.PritalioSettings.DispenserSettings.DefaultOffsetXY_mm;
        }
      }
    }
    #endregion
  }
}

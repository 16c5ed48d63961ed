/*
 * Turns a file of measured points into calibration or offset data for one setup step. The
 * scenario's mode decides the output file and where the result is recorded in the machine
 * settings. Refresh and refreshInputOutput fill the shared m_Configuration with the output name,
 * merge flags, lower-left point, origin, mirroring and factor. Run then loads the input into
 * m_CAAManager, hands it to one create method by mode, and synchronizes the correction with the
 * settings. Create methods either save a file directly or merge into an existing calibration
 * through addToCurrentCalibration, and they report failure through m_LastExecutionResult, which
 * Run copies to the scenario.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Properties;

using SystemIO = System.IO;


namespace GALDELIO.Pritalio.Machines.Calibration
{
  /// <summary>
  /// Setup-step controller for the CreateCalibrationFile step; it has no dialog of its own and
  /// works through the point measurement scenario passed to the constructor.
  /// </summary>
  public class CreateCalibrationDataController : SetUpStepController
  {
      /// <summary>
      /// theScenario may be null; startStep, StepDialog and Refresh check for that, and Run then
      /// builds a plain field calibration.
      /// </summary>
      public CreateCalibrationDataController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio, PointMeasurementScenarioController theScenario)
          : base(thePritalio)
      {
          // Starts with default parameters; Refresh and refreshInputOutput overwrite them before
          // Run reads them.
          m_Configuration = new CreateCalibrationDataParameters();
          m_Scenario = theScenario;
          // One manager instance serves Run, addToCurrentCalibration, ShowInput and ShowOutput, so
          // its Data and TransformationBuilder carry state from call to call; Run clears the
          // builder before each use.
          m_CAAManager = new GALDELIO.Core.CAAManager.CAAManagerClient();
      }

    
    #region members
    private CreateCalibrationDataParameters m_Configuration;
    private GALDELIO.Core.CAAManager.CAAManagerClient m_CAAManager;
    private PointMeasurementScenarioController m_Scenario;
    #endregion
    #region properties
    
    protected override void executePreShowSteps()
    {
    }
    
    /// <summary>
    /// Tells the scenario which setup step it runs for before starting it in the current mode.
    /// </summary>
    protected override void startStep(Form theParentForm)
    {
      if (m_Scenario != null)
        m_Scenario.StepOfController_set(this.StepOfController);
      if (m_Scenario != null)
        m_Scenario.StartStep(theParentForm, m_Mode);
    }
    /// <summary>
    /// Nothing is undone when the step stops; the result is OK unconditionally.
    /// </summary>
    internal override Result StopStep()
    {
      return Result.OK;
    }
    
    public override SetUpSteps StepOfController
    {
      get { return SetUpSteps.CreateCalibrationFile; }
    }
    public CreateCalibrationDataParameters Configuration
    {
      get { return m_Configuration; }
      set
      {
        m_Configuration = value;
      }
    }
    
    /// <summary>
    /// The step's dialog is the scenario's form; without a scenario there is none.
    /// </summary>
    protected override Form StepDialog
    {
      get
      {
        if (m_Scenario != null)
          return m_Scenario.Form;

        return null;
      }
    }
    #endregion

    #region methods
    
    protected override void startStepCpro(Form theParentForm)
    {
    }

    /// <summary>
    /// Recomputes the output settings first, then the geometry parameters from the scenario, and
    /// hands the result to the view if one is given. Circle-test and stencil-board modes use fixed
    /// values. The origin (-1, -1) is negative, so createFieldCalibration skips the origin step.
    /// The lower-left point (35.0, 22.5) is non-negative, so its translation is applied.
    /// </summary>
    public void Refresh(CalibrationScenarioForm theDataView)
    {
      refreshInputOutput();

      if (m_Scenario != null)
      {
        if ((m_Scenario.Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) || (m_Scenario.Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT))
        {
          m_Configuration.LowerLeftPointCoordinates = new Point2D(35.0, 22.5);
          m_Configuration.MeasurementOrigin = new Point2D(-1.0, -1.0);
          // Mirroring is applied only for the circle test, not for stencil board measurement.
          m_Configuration.DoMirroring = (m_Scenario.Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK);
          // A factor of 1.0 is within 0.001 of one, so createFieldCalibration adds no scaling.
          m_Configuration.Factor = 1.0;
        }
        else
        {
          Point2D lowerLeftPoint = new Point2D();
          // The grid's lower-left point becomes the target of the lower-left translation in
          // createFieldCalibration.
          m_Scenario.GridConfiguration.LowerLeftPoint.CopyValuesTo(ref lowerLeftPoint);
          m_Configuration.LowerLeftPointCoordinates = lowerLeftPoint;

          // MeasurementOrigin is updated only for grid-defined movement; otherwise it keeps
          // whatever value it had.
          if (m_Scenario.Configuration.ModeOfMovement == MovementMode.USE_GRID_DEFINITION)
          {
            Point2D moveToPoint;
            // Moves the origin to the last grid point; for example, 5 x 4 points spaced 10 mm
            // apart give an offset of (40, 30) from the lower-left point.
            if (m_Scenario.GridConfiguration.UseAdjustOrigin == GridDefinition.AdjustOrigin.UpperRight)
              moveToPoint = new Point2D(m_Scenario.GridConfiguration.DistanceBetweenPointsX_mm * (m_Scenario.GridConfiguration.NumberOfPointsX - 1),
                m_Scenario.GridConfiguration.DistanceBetweenPointsY_mm * (m_Scenario.GridConfiguration.NumberOfPointsY - 1));
            else if (m_Scenario.GridConfiguration.UseAdjustOrigin == GridDefinition.AdjustOrigin.MirroringAxis)
            {
              // Moves along one axis by a whole number of grid steps toward the home position.
              // Convert.ToInt32 rounds to the nearest integer, with .5 going to the even number.
              // Example: home X 103, lower-left X 10 and spacing 20 give 4.65, which rounds to 5
              // steps, so the offset is (100, 0).
              if (this.Pritalio.MirroringAxis == MirroringAxisType.DoMirroringObject)
              {
                int number = Convert.ToInt32((this.Pritalio.PritalioSettings.HomePosition_mm.X - m_Scenario.GridConfiguration.LowerLeftPoint.X) / m_Scenario.GridConfiguration.DistanceBetweenPointsX_mm);
                moveToPoint = new Point2D(m_Scenario.GridConfiguration.DistanceBetweenPointsX_mm * number, 0.0);
              }
              else
              {
                // The same computation along Y when objects are not mirrored.
                int number = Convert.ToInt32((this.Pritalio.PritalioSettings.HomePosition_mm.Y - m_Scenario.GridConfiguration.LowerLeftPoint.Y) / m_Scenario.GridConfiguration.DistanceBetweenPointsY_mm);
                moveToPoint = new Point2D(0.0, m_Scenario.GridConfiguration.DistanceBetweenPointsY_mm * number);
              }
            }
            else
              moveToPoint = new Point2D(0.0, 0.0);

            // The origin is the grid's lower-left point plus the chosen offset.
            m_Configuration.MeasurementOrigin = m_Scenario.GridConfiguration.LowerLeftPoint + moveToPoint;
          }
        }
      }

      // The view is optional; when it is given, it receives the configuration and the current
      // mode.
      if (theDataView != null)
      {
        theDataView.CreateCalibrationParameters = m_Configuration;
        theDataView.Mode = Mode;
      }
    }

    /// <summary>
    /// Chooses OutputFileName and whether the result is merged into an existing calibration
    /// (AddToCurrentCalibration, StorePreviousCalibration) from the scenario mode and the
    /// calibration settings. The four special modes return early, so the rules about active
    /// correction further down apply only to the other modes.
    /// </summary>
    private void refreshInputOutput()
    {
      if (m_Scenario != null)
      {
        if (m_Scenario.Configuration.Mode == ScenarioMode.SpindleX)
        {
          // Merges into the spindle X file only when that calibration is enabled and has a file
          // name; otherwise a new time-stamped name is built and nothing is merged.
          if (this.Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX && !String.IsNullOrEmpty(this.Pritalio.PritalioSettings.Calibration.FileName_SpindleX))
          {
            m_Configuration.AddToCurrentCalibration = true;
            m_Configuration.OutputFileName = this.Pritalio.PritalioSettings.Calibration.FileName_SpindleX;
            m_Configuration.StorePreviousCalibration = true;
          }
          else
          {
            m_Configuration.AddToCurrentCalibration = false;
            m_Configuration.OutputFileName = String.Format(Resources.DefaultSpindleXFileFormat, DateTime.Now.ToString(Resources.DefaultDateTimeFormat_Minutes));
            m_Configuration.StorePreviousCalibration = false;
          }
          return;
        }
        if (m_Scenario.Configuration.Mode == ScenarioMode.SpindleY)
        {
          // The same rule for the Y spindle file.
          if (this.Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY && !String.IsNullOrEmpty(this.Pritalio.PritalioSettings.Calibration.FileName_SpindleY))
          {
            m_Configuration.AddToCurrentCalibration = true;
            m_Configuration.OutputFileName = this.Pritalio.PritalioSettings.Calibration.FileName_SpindleY;
            m_Configuration.StorePreviousCalibration = true;
          }
          else
          {
            m_Configuration.AddToCurrentCalibration = false;
            m_Configuration.OutputFileName = String.Format(Resources.DefaultSpindleYFileFormat, DateTime.Now.ToString(Resources.DefaultDateTimeFormat_Minutes));
            m_Configuration.StorePreviousCalibration = false;
          }
          return;
        }
        // The camera-offset and laser-offset modes set only a file name and leave the merge flags
        // as they were.
        if (m_Scenario.Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
        {
          m_Configuration.OutputFileName = String.Format(Resources.DefaultMeasureCameraOffsetGridFileFormat, DateTime.Now.ToString(Resources.DefaultDateTimeFormat_Minutes));
          return;
        }
        if (m_Scenario.Configuration.Mode == ScenarioMode.TEACH_LASER_OFFSET_GRID)
        {
          // Laser offset uses the utility's full date-and-time stamp instead of the minute format
          // used by the other modes.
          m_Configuration.OutputFileName = String.Format(Resources.DefaultLaserOffsetGridFileFormat,
                                                         Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime));
          return;
        }
      }

      // With correction active, the result is added onto an existing file: circle test and stencil
      // board use the adjusted-correction file when it is enabled and named, and every other mode
      // uses the main calibration file.
      if (this.Pritalio.Movement.IsCorrectionActive)
      {
        if ((m_Scenario.Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) || (m_Scenario.Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT))
        {
          if (this.Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection && !String.IsNullOrEmpty(this.Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection))
          {
            m_Configuration.AddToCurrentCalibration = true;
            m_Configuration.OutputFileName = this.Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection;
            m_Configuration.StorePreviousCalibration = true;
          }
          else
          {
            m_Configuration.AddToCurrentCalibration = false;
            m_Configuration.OutputFileName = String.Format(Resources.DefaultAdjustedCorrectionFileFormat,
                                                           DateTime.Now.ToString(Resources.DefaultDateTimeFormat_Minutes));
            m_Configuration.StorePreviousCalibration = false;
          }
        }
        else
        {
          m_Configuration.AddToCurrentCalibration = true;
          m_Configuration.OutputFileName = this.Pritalio.PritalioSettings.Calibration.CalibrationFile;
          m_Configuration.StorePreviousCalibration = true;
        }
        return;
      }

      // Without active correction, the check modes get only a new check-file name and keep their
      // merge flags.
      if ((m_Scenario.Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) || (m_Scenario.Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT))
      {
        m_Configuration.OutputFileName = String.Format(Resources.DefaultCalibrationCheckFileFormat, Resources.CalibrationCheckFilePrefix,
                                                       DateTime.Now.ToString(Resources.DefaultDateTimeFormat_Minutes));
        return;
      }

      // Any other mode writes a new time-stamped file without merging.
      m_Configuration.AddToCurrentCalibration = false;
      m_Configuration.StorePreviousCalibration = false;
      m_Configuration.OutputFileName = String.Format(Resources.DefaultPreviousCalibrationFileFormat, Resources.PathPrefix_PreviousCalibrationFile,
                                                     DateTime.Now.ToString(Resources.DefaultDateTimeFormat_Minutes));
    }

    /// <summary>
    /// Returns without touching the result when no input file is set. The try/finally passes
    /// LastExecutionResult to the scenario on every later return path, and also when an exception
    /// propagates.
    /// </summary>
    public void Run()
    {
      if (String.IsNullOrEmpty(m_Configuration.InputFileName))
        return;

      // Reset here so a result from an earlier run is not reported; synchronization below decides
      // the outcome when a create method sets nothing.
      m_LastExecutionResult = ExecutionResult.Unknown;
      try
      {
        // In Adjusted mode, writing over the active calibration is refused. Names are compared
        // without folder or extension and ignoring case, so "a\Calib.dat" and "CALIB.xml" count as
        // the same file.
        if (m_Configuration.CalibrationMode == CreateCalibrationDataParameters.CalibrationSpecialType.Adjusted)
        {
          string outputName = Path.GetFileNameWithoutExtension(m_Configuration.OutputFileName);
          string calibrationName = Path.GetFileNameWithoutExtension(this.Pritalio.PritalioSettings.Calibration.CalibrationFile);
          if (String.Equals(outputName, calibrationName, StringComparison.InvariantCultureIgnoreCase))
          {
            UIHelper.ShowServiceInfo(this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_OutputIsCurrentCalibration);
            return;
          }
        }

        Core.CAAManager.CAAManagerData caaData = new GALDELIO.Core.CAAManager.CAAManagerData();
        // An input the loader can't read, or one with no points, counts as a failure. The
        // exception is laser-offset teaching, where the file is read again as text by
        // createLaserOffsetCalibrationCustomFormat.
        bool loaded = Core.CAAManager.CAAFileReaderWriter.LoadDataFromFile(m_Configuration.InputFileName, ref caaData);
        if (!loaded || caaData.DataPointsSize <= 0)
        {
          if (m_Scenario.Configuration.Mode == ScenarioMode.TEACH_LASER_OFFSET_GRID)
          {
            Result customFormatResult = createLaserOffsetCalibrationCustomFormat();
            if (customFormatResult == Result.OK)
            {
              m_LastExecutionResult = ExecutionResult.Succeeded;
            }
            else
            {
              UIHelper.ShowServiceInfo(this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_CustomFormatFailed);
              m_LastExecutionResult = ExecutionResult.Failed;
            }
            return;
          }

          UIHelper.ShowServiceInfo(this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_InputDataNotLoadable);
          m_LastExecutionResult = ExecutionResult.Failed;
          return;
        }

        // The loaded data becomes the manager's working data and leftover transformations are
        // dropped, so the create methods start with an empty builder.
        m_CAAManager.Data = caaData;
        m_CAAManager.TransformationBuilder.Clear();

        // Dispatches by scenario mode. Camera and laser offset return straight after their create
        // method, skipping the correction synchronization below, because they synchronize their
        // own settings.
        if (m_Scenario == null)
        {
          createFieldCalibration(caaData);
        }
        else if (m_Scenario.Configuration.Mode == ScenarioMode.SpindleX)
        {
          createSpindleX(caaData);
        }
        else if (m_Scenario.Configuration.Mode == ScenarioMode.SpindleY)
        {
          createSpindleY(caaData);
        }
        else if (m_Scenario.Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
        {
          createCameraOffsetCalibration(caaData);
          return;
        }
        else if (m_Scenario.Configuration.Mode == ScenarioMode.TEACH_LASER_OFFSET_GRID)
        {
          createLaserOffsetCalibration(caaData);
          return;
        }
        else if (m_Scenario.Configuration.Mode == ScenarioMode.GLASMASTER)
        {
          // Glasmaster mode passes whether a GM reference calibration is being built.
          createFieldCalibration(caaData, m_Configuration.CalibrationMode == CreateCalibrationDataParameters.CalibrationSpecialType.GMReference);
        }
        else
        {
          createFieldCalibration(caaData);
        }

        // Stops when a create method reported failure; otherwise the settings it changed are
        // synchronized with the machine.
        if (m_LastExecutionResult == ExecutionResult.Failed)
          return;

        // Spindle Y on S103 and S63 machines extrapolates from the three closest points; every
        // other case uses the many-points mode.
        Settings_Calibration.CalibExtrapolationMode extrapolMode = Settings_Calibration.CalibExtrapolationMode.UseManyPointsAbove;
        if ((m_Scenario.Configuration.Mode == ScenarioMode.SpindleY) &&
            ((Pritalio.MachineType == PritalioTypes.S103) || (Pritalio.MachineType == PritalioTypes.S63)))
          extrapolMode = Settings_Calibration.CalibExtrapolationMode.UseThreeClosestPointsAlways;

        // Only a successful synchronization turns the run into Succeeded.
        Result result = Settings_Calibration.SynchronizeCorrection(this.Pritalio, this.Pritalio.PritalioSettings, true, extrapolMode);
        if (result == Result.OK)
        {
          UIHelper.ShowServiceInfo(this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_Succeeded, Resources.CreateCalibrationData_Succeeded_Caption);
          m_LastExecutionResult = ExecutionResult.Succeeded;
        }
        else
        {
          UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm, String.Concat(Resources.UnaccessibleCorrectionData, result.ToString()),
                                         Resources.UnaccessibleCorrectionDataCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          m_LastExecutionResult = ExecutionResult.Failed;
        }
      }
      finally
      {
        if (m_Scenario != null)
          m_Scenario.LastExecutionResult = LastExecutionResult;
      }
    }

    /// <summary>
    /// Saves the loaded points unchanged as a camera-based 2D correction. It can then fold them
    /// into the GM reference calibration to form a new main calibration file. Finally it registers
    /// the output as the camera offset grid and synchronizes.
    /// </summary>
    private void createCameraOffsetCalibration(Core.CAAManager.CAAManagerData aData)
    {
      // Fills in a default name when none was set; for this mode that is a time-stamped
      // camera-offset name.
      if (String.IsNullOrEmpty(m_Configuration.OutputFileName))
        refreshInputOutput();

      string destinationPath = m_Configuration.OutputFileName;
      // The path-expanded name is used for saving, while the settings at the end keep the
      // unexpanded OutputFileName.
      this.Pritalio.AddPathInformation(ref destinationPath);
      bool destinationResult = Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, Core.Utility.CAAFileType.Correction_2D_FromCamera, destinationPath);
      if (!destinationResult)
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_SaveFailed,
                                       Resources.CreateCalibrationData_SaveFailed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
        return;
      }

      // The question is asked only when a GM reference calibration is in use; any answer other
      // than No continues.
      if (this.Pritalio.PritalioSettings.Calibration.UseReferenceGMCalibration &&
          UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_AdjustReferenceGMCalibration_Question,
                                         Resources.CreateCalibrationData_AdjustReferenceGMCalibration_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
      {
        string filename = String.Format(Resources.DefaultCameraCalibrationFileFormat,
                                        Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.DateHourMinute));
        this.Pritalio.AddPathInformation(ref filename);

        string referenceFile = this.Pritalio.PritalioSettings.Calibration.FileName_ReferenceGMCalibration;
        this.Pritalio.AddPathInformation(ref referenceFile);

        string pathToSaveTo = m_Configuration.OutputFileName;
        this.Pritalio.AddPathInformation(ref pathToSaveTo);

        // Interpolation mode is on, so the offsets are zero-stretched before being added to the
        // reference file. pathToSaveTo only names the backup copy and appears in error messages.
        // On success, the new time-stamped file becomes the main calibration and the reference is
        // switched off.
        if (addToCurrentCalibration(filename, ref referenceFile, pathToSaveTo, Core.Utility.CAAFileType.Correction_2D_FromCamera, true))
        {
          this.Pritalio.PritalioSettings.Calibration.UseReferenceGMCalibration = false;
          this.Pritalio.PritalioSettings.Calibration.UseCalibrationFromFile = true;
          this.Pritalio.PritalioSettings.Calibration.CalibrationFile = filename;
          this.Pritalio.PritalioSettings.Calibration.CalibrationRead = CalibrationReadState.RefreshCalibration;
        }
      }

      // Registered whether or not the reference step ran or succeeded.
      this.Pritalio.PritalioSettings.Calibration.FileForCameraOffsetGrid = m_Configuration.OutputFileName;
      this.Pritalio.PritalioSettings.Calibration.UseCameraOffsetGrid = true;

      GALDELIO.Core.Client.IContracts.Enumerations.Result result = GALDELIO.CPro2DBase.Machines.Settings.Settings_Calibration.SynchronizeCameraOffset(this.Pritalio, this.Pritalio.PritalioSettings, true);
      if (result != Result.OK)
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm, String.Concat(Resources.Operation_Failed_Arguments, result.ToString()),
                                       Resources.Operation_Failed, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
        return;
      }

      this.m_LastExecutionResult = ExecutionResult.Succeeded;
    }

    
    /// <summary>
    /// Saves the loaded points as a laser offset grid, stores the expanded path in the laser
    /// settings, synchronizes, and persists the settings only when synchronization succeeds.
    /// </summary>
    private void createLaserOffsetCalibration(Core.CAAManager.CAAManagerData aData)
    {
      if (String.IsNullOrEmpty(m_Configuration.OutputFileName))
        refreshInputOutput();

      string filename = m_Configuration.OutputFileName;
      this.Pritalio.AddPathInformation(ref filename);

      bool saved = Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, Core.Utility.CAAFileType.Correction_2D_FromCamera, filename);
      if (!saved)
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_SaveFailed,
                                       Resources.CreateCalibrationData_SaveFailed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
        return;
      }

      Pritalio.PritalioSettings.Laser.FileForLaserOffsetGrid = filename;
      Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid = true;

      GALDELIO.Core.Client.IContracts.Enumerations.Result result = PritalioSettings_Laser.SynchronizeLaserOffset(this.Pritalio, this.Pritalio.PritalioSettings.Laser, true);
      if (result != Result.OK)
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm, String.Concat(Resources.Operation_Failed_Arguments, result.ToString()),
                                       Resources.Operation_Failed, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
        return;
      }

      Pritalio.PritalioSettings.SaveSettings();
      this.m_LastExecutionResult = ExecutionResult.Succeeded;
    }

    /// <summary>
    /// Reads a text export with a fixed layout: 8 header lines, 3 footer lines and 6 lines per
    /// point, with X on a point's second line and Y three lines later. Points are taken row by row
    /// from the lower-left corner, X varying fastest, and their count must equal the grid size.
    /// </summary>
    private GALDELIO.Core.Client.IContracts.Enumerations.Result createLaserOffsetCalibrationCustomFormat()
    {
      const int headerLineCount = 8;
      const int footerLineCount = 3;
      const int linesPerPoint = 6;
      const int offsetOfYLine = 3;
      string row = string.Empty;

      try
      {
        string[] lines = File.ReadAllLines(m_Configuration.InputFileName);

        // Integer division drops a remainder; for example, both 83 and 85 lines give (85 - 11) / 6
        // = 12 points, which matches a 4 x 3 grid.
        int numberOfPoints = (lines.Length - footerLineCount - headerLineCount) / linesPerPoint;
        if (numberOfPoints != this.m_Scenario.GridConfiguration.NumberOfPointsX * this.m_Scenario.GridConfiguration.NumberOfPointsY)
        {
          return Result.OperationFailed;
        }

        // The output name comes from the configuration of the scenario's create-calibration
        // controller.
        string destinationPath = m_Scenario.CreateCalibrationController.Configuration.OutputFileName;
        this.Pritalio.AddPathInformation(ref destinationPath);

        StreamWriter writer;
        writer = new StreamWriter(destinationPath);
        int numberOfYPoints = 0;
        for (int i = 0; i < numberOfPoints; i++)
        {
          string lineX = lines[headerLineCount + 1 + i * linesPerPoint];
          string lineY = lines[headerLineCount + 1 + offsetOfYLine + i * linesPerPoint];
          // A separator array holding only null splits on whitespace, and empty entries are
          // dropped. The last token is the offset, parsed with invariant culture so the decimal
          // separator is a dot.
          string[] splitX = lineX.Split(new string[] { null }, StringSplitOptions.RemoveEmptyEntries);
          string[] splitY = lineY.Split(new string[] { null }, StringSplitOptions.RemoveEmptyEntries);
          double offsetX = double.Parse(splitX[splitX.Length - 1], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
          double offsetY = double.Parse(splitY[splitY.Length - 1], NumberStyles.Float, NumberFormatInfo.InvariantInfo);

          // The column runs 1..NumberOfPointsX as i grows, and the row count rises each time the
          // column wraps to 1. With 4 columns, i = 5 is column 2 of row 2.
          int numberOfXPoints = i % this.m_Scenario.GridConfiguration.NumberOfPointsX + 1;
          if (numberOfXPoints == 1)
            numberOfYPoints++;

          double locationX = this.m_Scenario.GridConfiguration.LowerLeftPoint.X + ((numberOfXPoints - 1) * this.m_Scenario.GridConfiguration.DistanceBetweenPointsX_mm);
          double locationY = this.m_Scenario.GridConfiguration.LowerLeftPoint.Y + ((numberOfYPoints - 1) * this.m_Scenario.GridConfiguration.DistanceBetweenPointsY_mm);
          // Each output line joins twelve pieces: resource labels interleaved with the nominal
          // position, the position plus offset, and the raw offsets, all formatted in invariant
          // culture.
          string[] writeThisLine = new string[12];
          writeThisLine[0] = Resources.StartMarkPointConfiguration;
          writeThisLine[1] = locationX.ToString(CultureInfo.InvariantCulture);
          writeThisLine[2] = Resources.Coordinate;
          writeThisLine[3] = (locationX + offsetX).ToString(CultureInfo.InvariantCulture);
          writeThisLine[4] = Resources.Angle;
          writeThisLine[5] = locationY.ToString(CultureInfo.InvariantCulture);
          writeThisLine[6] = Resources.Separator;
          writeThisLine[7] = (locationY + offsetY).ToString(CultureInfo.InvariantCulture);

          writeThisLine[8] = Resources.Defocus;
          writeThisLine[9] = offsetX.ToString(CultureInfo.InvariantCulture);
          writeThisLine[10] = Resources.Speed;
          writeThisLine[11] = offsetY.ToString(CultureInfo.InvariantCulture);

          row = string.Concat(writeThisLine);
          writer.WriteLine(row);
        }
        writer.Close();

        // The laser settings keep the expanded destination path.
        Pritalio.PritalioSettings.Laser.FileForLaserOffsetGrid = destinationPath;
        Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid = true;

        Result result = PritalioSettings_Laser.SynchronizeLaserOffset(this.Pritalio, this.Pritalio.PritalioSettings.Laser, true);
        if (result == Result.OK)
        {
          Pritalio.PritalioSettings.SaveSettings();
          this.m_LastExecutionResult = ExecutionResult.Succeeded;
        }
        else
        {
          UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm, String.Concat(Resources.Operation_Failed_Arguments, result.ToString()),
                                         Resources.Operation_Failed, MessageBoxButtons.OK, MessageBoxIcon.Error);
          this.m_LastExecutionResult = ExecutionResult.Failed;
        }
      }
      catch (System.Exception)
      {
        // Any read, parse or write error, including an index past the end of a short file, gives
        // OperationFailed; Run then shows the custom-format failure.
        return Result.OperationFailed;
      }
      // OK means the file was written; the synchronization outcome is recorded only in
      // m_LastExecutionResult.
      return Result.OK;
    }

    
    
    /// <summary>
    /// Builds an ordinary field calibration, not a GM reference.
    /// </summary>
    private void createFieldCalibration(Core.CAAManager.CAAManagerData aData)
    {
      createFieldCalibration(aData, false);
    }
    
    /// <summary>
    /// Applies a chain of transformations to the loaded points, then saves them as a new 2D
    /// correction or adds them to an existing one, and points the matching settings entry at the
    /// output. The mirroring rotation acts on Data at once, while the queued builder steps all run
    /// together at Transform.
    /// </summary>
    private void createFieldCalibration(Core.CAAManager.CAAManagerData theData, bool isGMReference)
    {
      if (this.Pritalio.MirroringAxis == MirroringAxisType.DoMirroringObject)
      {
        Core.CAAManager.CAATransformationBuilder builder = new Core.CAAManager.CAATransformationBuilder();
        // With object mirroring, points are first turned by -90 degrees about (0, 0), through a
        // separate builder so the turn takes effect immediately.
        builder.AddRotationAroundCenter(-Math.PI / 2.0, 0, 0);
        builder.Transform(m_CAAManager.Data);
      }

      // A negative coordinate switches this step off. The shift moves the data's own lower-left
      // point onto the configured one: data lower-left (5, 3) and target (35, 22.5) give a shift
      // of (30, 19.5).
      if ((m_Configuration.LowerLeftPointCoordinates != null) &&
          (m_Configuration.LowerLeftPointCoordinates.X >= 0.0) && (m_Configuration.LowerLeftPointCoordinates.Y >= 0.0))
      {
        ICAADataPoint lowerLeftPoint = theData.GetLowerLeftPoint();
        m_CAAManager.TransformationBuilder.AddTranslationAlgorithm(true,
                                                m_Configuration.LowerLeftPointCoordinates.X - lowerLeftPoint.X_mm,
                                                m_Configuration.LowerLeftPointCoordinates.Y - lowerLeftPoint.Y_mm);
      }

      // The (-1, -1) origin set by Refresh for the check modes fails this test, so no origin step
      // is queued.
      if ((m_Configuration.MeasurementOrigin != null) &&
          (m_Configuration.MeasurementOrigin.X >= 0.0) && (m_Configuration.MeasurementOrigin.Y >= 0.0))
      {
        m_CAAManager.TransformationBuilder.AddTransformation(new Core.CAAManager.AdjustOriginTranslation(m_Configuration.MeasurementOrigin.X,
                                                                                                         m_Configuration.MeasurementOrigin.Y));
      }

      // Unrotating uses the configured lower-left point as its reference.
      if (m_Configuration.UnrotateGrid)
      {
        Core.CAAManager.Algorithms.UnrotateGridAlgorithm translationPart =
          new Core.CAAManager.Algorithms.UnrotateGridAlgorithm(m_Configuration.LowerLeftPointCoordinates);
        m_CAAManager.TransformationBuilder.AddTransformation(translationPart);
      }

      // Mirroring is done as scaling by -1.
      if (m_Configuration.DoMirroring)
        m_CAAManager.AddScalingAlgorithm(-1.0);

      // Scaling is added only when the factor differs from 1 by more than 0.001: 1.0005 is ignored
      // and 1.002 is applied.
      if (Math.Abs(m_Configuration.Factor - 1) > 0.001)
        m_CAAManager.AddScalingAlgorithm(m_Configuration.Factor);

      // Runs every queued step on the manager's data in the order it was added.
      m_CAAManager.TransformationBuilder.Transform(m_CAAManager.Data);

      bool result;
      // Merging needs active correction; without it, the step fails before any file is touched.
      if (m_Configuration.AddToCurrentCalibration)
      {
        if (!this.Pritalio.Movement.IsCorrectionActive)
        {
          UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_CorrectionNotActive,
                                         Resources.CreateCalibrationData_CorrectionNotActive_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          this.m_LastExecutionResult = ExecutionResult.Failed;
          return;
        }

        // Chooses the base file: the GM reference file, the adjusted correction file for the
        // circle test, and the main calibration file otherwise.
        string fileName;
        if (isGMReference)
          fileName = this.Pritalio.PritalioSettings.Calibration.FileName_ReferenceGMCalibration;
        else if (m_Scenario.Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
          fileName = this.Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection;
        else
          fileName = this.Pritalio.PritalioSettings.Calibration.CalibrationFile;

        this.Pritalio.AddPathInformation(ref fileName);
        // The main calibration name is passed as the previous file, which only names the backup
        // copy and appears in error messages.
        result = addToCurrentCalibration(m_Configuration.OutputFileName, ref fileName, this.Pritalio.PritalioSettings.Calibration.CalibrationFile,
                                         Core.Utility.CAAFileType.Correction_2D_FromCamera);
      }
      else
      {
        // A missing name is filled with the default for the current mode before the direct save.
        if (String.IsNullOrEmpty(m_Configuration.OutputFileName))
          refreshInputOutput();

        string destinationPath = m_Configuration.OutputFileName;
        this.Pritalio.AddPathInformation(ref destinationPath);
        result = Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, Core.Utility.CAAFileType.Correction_2D_FromCamera, destinationPath);
      }

      if (!result)
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_SaveFailed,
                                       Resources.CreateCalibrationData_SaveFailed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
        return;
      }

      // Points the settings entry for this kind of result at the new file, using the unexpanded
      // OutputFileName.
      if (isGMReference)
      {
        this.Pritalio.PritalioSettings.Calibration.FileName_ReferenceGMCalibration = m_Configuration.OutputFileName;
        this.Pritalio.PritalioSettings.Calibration.UseReferenceGMCalibration = true;
      }
      else if ((m_Scenario.Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) || (m_Scenario.Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT))
      {
        this.Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection = m_Configuration.OutputFileName;
        this.Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = true;
      }
      else
      {
        this.Pritalio.PritalioSettings.Calibration.CalibrationFile = m_Configuration.OutputFileName;
        this.Pritalio.PritalioSettings.Calibration.UseCalibrationFromFile = true;
        // Marks the main calibration for reloading.
        this.Pritalio.PritalioSettings.Calibration.CalibrationRead = CalibrationReadState.RefreshCalibration;
      }
    }

    private bool addToCurrentCalibration(string aOutputName, ref string aCalibFileFullPath, string aPreviousFile, Core.Utility.CAAFileType aFileType)
    {
      return addToCurrentCalibration(aOutputName, ref aCalibFileFullPath, aPreviousFile, aFileType, false);
    }
    
    /// <summary>
    /// Backs up the base calibration, saves the manager's current data as a fine-tune file next to
    /// the output, then reloads the base file, adds the fine-tune data and saves the sum as
    /// aOutputName. Afterwards the manager's Data holds the sum, so the transformed measurement
    /// survives only in the fine-tune file. Returns false, with a message, when the base file can't
    /// be loaded; errors from creating the folder or copying the file propagate.
    /// </summary>
    private bool addToCurrentCalibration(string aOutputName, ref string aCalibFileFullPath, string aPreviousFile, Core.Utility.CAAFileType aFileType,
      bool theInterpolateMode)
    {
      string outputName = aOutputName;
      this.Pritalio.AddPathInformation(ref outputName);
      string outputPath = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(outputName));
      // The backup folder is the output directory joined with the resource text, so any path
      // separator must come from that text.
      string backupPath = String.Concat(outputPath, Resources.CalibrationBackupFolder);

      if (!System.IO.Directory.Exists(backupPath))
        System.IO.Directory.CreateDirectory(backupPath);

      // The backup is named from the previous file's name and extension plus a time stamp;
      // File.Copy without overwrite throws if that name already exists.
      File.Copy(aCalibFileFullPath, String.Format(Resources.CopySourceToDestFormat, backupPath, Path.GetFileNameWithoutExtension(aPreviousFile),
                                                  DateTime.Now.ToString(Resources.CopySourceToDestFormatDateTimeFormat), Path.GetExtension(aPreviousFile)));

      // The fine-tune file keeps the output's extension, for example "Calib" plus the suffix plus
      // ".xyz".
      string finetuneFileOutputName = String.Concat(Path.GetFileNameWithoutExtension(outputName), Resources.FinetuneFileSuffix, Path.GetExtension(outputName));
      this.Pritalio.AddPathInformation(ref finetuneFileOutputName);
      Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, aFileType, finetuneFileOutputName);

      // Interpolation reloads the base file and runs zero-stretch with the fine-tune file; if that
      // result saves, the interpolated file replaces the fine-tune file for the addition below.
      if (theInterpolateMode == true)
      {
        Result loadResult = m_CAAManager.LoadDataFromFile(aCalibFileFullPath, true);
        if (loadResult != Result.OK)
        {
          UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm,
                                         String.Concat(Resources.CreateCalibrationData_CalibDataNotLoadable_Part1, aPreviousFile,
                                                       Resources.CreateCalibrationData_CalibDataNotLoadable_Part2),
                                         Resources.CreateCalibrationData_CalibDataNotLoadable_Caption, MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
          this.m_LastExecutionResult = ExecutionResult.Failed;
          return false;
        }

        string interpolatedFileName = String.Concat(Path.GetFileNameWithoutExtension(finetuneFileOutputName), Resources.InterpolatedFileSuffix,
                                                    Path.GetExtension(finetuneFileOutputName));
        this.Pritalio.AddPathInformation(ref interpolatedFileName);

        m_CAAManager.TransformationBuilder.Clear();
        Core.CAAManager.Algorithms.ZeroStretch.ZeroStretchAlgorithm zeroStretch = new Core.CAAManager.Algorithms.ZeroStretch.ZeroStretchAlgorithm();
        zeroStretch.FileWithData = finetuneFileOutputName;
        m_CAAManager.TransformationBuilder.AddTransformation(zeroStretch);
        m_CAAManager.TransformationBuilder.Transform(m_CAAManager.Data);

        if (Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, aFileType, interpolatedFileName))
          finetuneFileOutputName = interpolatedFileName;
      }

      // Loaded again even after interpolation, so the addition starts from the unmodified base
      // data.
      Result result = m_CAAManager.LoadDataFromFile(aCalibFileFullPath, true);
      if (result != Result.OK)
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm,
                                       String.Concat(Resources.CreateCalibrationData_CalibDataNotLoadable_Part1, aPreviousFile,
                                                     Resources.CreateCalibrationData_CalibDataNotLoadable_Part2),
                                       Resources.CreateCalibrationData_CalibDataNotLoadable_Caption, MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
        return false;
      }

      // Clearing first means only the addition runs in this Transform.
      m_CAAManager.TransformationBuilder.Clear();
      Core.CAAManager.AdjustWithFinetuneCalibration finetuneCalibration =
                      new Core.CAAManager.AdjustWithFinetuneCalibration();
      finetuneCalibration.FileWithData = finetuneFileOutputName;
      finetuneCalibration.FinetuneOperation = Core.CAAManager.FinetuningOperation.Adding;
      m_CAAManager.TransformationBuilder.AddTransformation(finetuneCalibration);
      m_CAAManager.TransformationBuilder.Transform(m_CAAManager.Data);

      // The result of the final save is the method's result.
      return Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, aFileType, outputName);
    }

    /// <summary>
    /// Spindle Y correction: either merges into the configured spindle Y file, which must be
    /// enabled, or saves a new file; on success the output becomes the spindle Y file in the
    /// settings.
    /// </summary>
    private void createSpindleY(Core.CAAManager.CAAManagerData aData)
    {
      bool result;
      if (m_Configuration.AddToCurrentCalibration)
      {
        if (!Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY)
        {
          UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, Resources.CalibrationCreation_TryOpenNotAllowed,
                                         Resources.CalibrationCreation_TryOpenNotAllowed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          this.m_LastExecutionResult = ExecutionResult.Failed;
          return;
        }

        string filename = Pritalio.PritalioSettings.Calibration.FileName_SpindleY;
        this.Pritalio.AddPathInformation(ref filename);
        // The unexpanded settings name serves as the previous file for backup naming.
        result = addToCurrentCalibration(m_Configuration.OutputFileName, ref filename, Pritalio.PritalioSettings.Calibration.FileName_SpindleY, Core.Utility.CAAFileType.Correction_Spindle_Y);
      }
      else
      {
        string destinationPath = m_Configuration.OutputFileName;
        this.Pritalio.AddPathInformation(ref destinationPath);
        result = Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, Core.Utility.CAAFileType.Correction_Spindle_Y, destinationPath);
      }

      if (result)
      {
        // The settings keep the unexpanded OutputFileName.
        Pritalio.PritalioSettings.Calibration.FileName_SpindleY = m_Configuration.OutputFileName;
        Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = true;
      }
      else
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_SaveFailed, Resources.CreateCalibrationData_SaveFailed_Caption,
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
      }
    }

    /// <summary>
    /// Does the same as createSpindleY for the X spindle file and file type.
    /// </summary>
    private void createSpindleX(Core.CAAManager.CAAManagerData aData)
    {
      bool result;
      if (m_Configuration.AddToCurrentCalibration)
      {
        if (!Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX)
        {
          UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, Resources.CalibrationCreation_TryOpenNotAllowed,
                                         Resources.CalibrationCreation_TryOpenNotAllowed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          this.m_LastExecutionResult = ExecutionResult.Failed;
          return;
        }

        string filename = Pritalio.PritalioSettings.Calibration.FileName_SpindleX;
        this.Pritalio.AddPathInformation(ref filename);
        result = addToCurrentCalibration(m_Configuration.OutputFileName, ref filename, Pritalio.PritalioSettings.Calibration.FileName_SpindleX, Core.Utility.CAAFileType.Correction_Spindle_X);
      }
      else
      {
        string destinationPath = m_Configuration.OutputFileName;
        this.Pritalio.AddPathInformation(ref destinationPath);
        result = Core.CAAManager.CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, Core.Utility.CAAFileType.Correction_Spindle_X, destinationPath);
      }

      if (result)
      {
        Pritalio.PritalioSettings.Calibration.FileName_SpindleX = m_Configuration.OutputFileName;
        Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = true;
      }
      else
      {
        UIHelper.ShowServiceMessageBox(this.Pritalio.ApplicationMainForm, Resources.CreateCalibrationData_SaveFailed, Resources.CreateCalibrationData_SaveFailed_Caption,
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.m_LastExecutionResult = ExecutionResult.Failed;
      }
    }

    /// <summary>
    /// Replaces the manager's working data with the input file and shows it in the manager's import
    /// dialog; exceptions are shown as a service message instead of propagating.
    /// </summary>
    public void ShowInput()
    {
      try
      {
        m_CAAManager.Data.Clear();
        string filename;

        filename = m_Configuration.InputFileName;
        this.Pritalio.AddPathInformation(ref filename);
        m_CAAManager.LoadDataFromFile(filename, true);

        m_CAAManager.ShowDialog(Core.Client.IContracts.Enumerations.ID.DialogID.ImportSaveData,
                                Core.Client.IContracts.Enumerations.State.DialogState.Input);
      }
      catch (Exception ex)
      {
        UIHelper.ServiceExceptionMessage(this, ex, Resources.CalibrationCreation_UnknownError);
      }
    }

    /// <summary>
    /// Does the same as ShowInput for the output file.
    /// </summary>
    public void ShowOutput()
    {
      try
      {
        m_CAAManager.Data.Clear();
        string englishname;

        englishname = m_Configuration.OutputFileName;
        this.Pritalio.AddPathInformation(ref englishname);
        m_CAAManager.LoadDataFromFile(englishname, true);

        m_CAAManager.ShowDialog(Core.Client.IContracts.Enumerations.ID.DialogID.ImportSaveData,
                                Core.Client.IContracts.Enumerations.State.DialogState.Input);
      }
      catch (Exception ex)
      {
        UIHelper.ServiceExceptionMessage(this, ex, Resources.SpecialErrorMessageFormatIdentifAndParam);
      }
    }
    
    /// <summary>
    /// Entry point for the spindle modes. Refreshes the parameters, asks a question that matches
    /// the merge choice, and only on Yes runs with the given file and synchronizes again. The
    /// method returns OK in every case, so callers must read LastExecutionResult.
    /// </summary>
    internal Result CreateSpindleData(string theFileName)
    {
      // The scenario form acts as the view, so it shows the refreshed parameters.
      Refresh(this.m_Scenario.Form);

      string questionText = Resources.CreateSpindleData_Question;
      if (m_Configuration.AddToCurrentCalibration)
        questionText = Resources.CreateSpindleData_Question_Alt;

      if (UIHelper.ShowServiceMessageBox(this.m_Scenario.Form, questionText, Resources.CreateSpindleData_Question_Caption,
          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        m_Configuration.InputFileName = theFileName;

        Run();

        GALDELIO.CPro2DBase.Machines.Settings.Settings_Calibration.CalibExtrapolationMode extrapolMode = Settings_Calibration.CalibExtrapolationMode.UseManyPointsAbove;
        // Unlike Run, the choice of three-closest-points extrapolation here depends only on the
        // machine type.
        if (Pritalio.MachineType == PritalioTypes.S103 || Pritalio.MachineType == PritalioTypes.S63)
          extrapolMode = Settings_Calibration.CalibExtrapolationMode.UseThreeClosestPointsAlways;

        Result synchronizeResult = GALDELIO.CPro2DBase.Machines.Settings.Settings_Calibration.SynchronizeCorrection(this.Pritalio, this.Pritalio.PritalioSettings, true, extrapolMode);
        // Only a successful synchronization sets Succeeded; a failed one leaves Run's result in
        // place.
        if (synchronizeResult == Result.OK)
          m_LastExecutionResult = ExecutionResult.Succeeded;
      }

      // Only a Succeeded result survives; anything else, including a declined question, becomes
      // Failed.
      if (m_LastExecutionResult != ExecutionResult.Succeeded)
        m_LastExecutionResult = ExecutionResult.Failed;

      return Result.OK;
    }

    #endregion
  }
}

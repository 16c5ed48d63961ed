namespace GALDELIO.Machines.Pritalio.Calibration
{
  #region Using Directives

  using System;
  using System.Linq;
  using Core.Utility;
  using Machine;
  using Machine.StateControlling.Shutdown;
  using UI;
  using System.Windows.Forms;
  using System.IO;
  using GALDELIO.Core.Client.IContracts;

  using GALDELIO.Machines.Pritalio.SettingsManagement;

  using GALDELIO.CAAManager;

  #endregion

  /// <summary>
  /// message invoked after calibration data was created
  /// </summary>
  /// <param name="theLastExecutionResult"></param>
  public delegate void DataCreatedDelegate(SetUpStepController.ExecutionResult theLastExecutionResult);

  /// <summary>
  /// Handles calibration data creation.
  /// Allows to 
  /// * execute calibration data creation (accessible to external use)
  /// * check calibration data creation result (accessible to external use)
  /// * allows to control if the calibration data is used for all references.
  /// </summary>
  public class CreateCalibrationDataController : SetUpStepController
  {
    /// <summary>
    /// Used to configure point measurement dialog.
    /// </summary>
    private CreateCalibrationDataParameters m_Configuration;

    /// <summary>
    /// Link to CAA Manager.
    /// </summary>
    private CAAManagerClient m_CAAManager;

    private PointMeasurementScenarioController m_Scenario;
    
    #region Methods & Operators & static stuff
    
    /// <summary>
    /// Stops and finishes the setup step.
    /// </summary>
    /// <returns></returns>
    override internal GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
    {
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
    }

    /// <summary>
    /// Returns the form used as the step's dialog.
    /// </summary>
    override protected System.Windows.Forms.Form StepDialog
    {
      get
      {
        return (null != m_Scenario ? m_Scenario.Form : null);
      }
    }
    /// <summary>
    /// execute steps that are epected to be executed before showing the form (i.e. before Run).
    /// </summary>
    protected override void executePreShowSteps()
    {
      //nothing to do
    }
    
    /// <summary>
    /// Begins execution of the step. When execution is finished,
    /// the IStepDataConnection must be properly set and returned with the finished callback.
    /// </summary>
    /// <param name="theParentForm">This parameter is one for system-wide step.</param>
    override protected void startStep(System.Windows.Forms.Form theParentForm)
    {
      if (null != m_Scenario)
      {
        m_Scenario.StepOfController = StepOfController;
        m_Scenario.StartStep(theParentForm, m_Mode); 
      }
    }

    #endregion

    #region Properties (incl. Indexer)

    /// <summary>
    /// Defines if step belongs to system level or machine level.
    /// </summary>
    override public SetUpSteps StepOfController
    {
      get
      {
        return SetUpSteps.CreateCalibrationFile;
      }
    }

    /// <summary>
    /// Gets or sets the configuration for the calibration data creation
    /// </summary>
    public CreateCalibrationDataParameters Configuration
    {
      get
      {
        return m_Configuration;
      }
      set
      {
        m_Configuration = value;
      }
    }

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="thePritalio"></param>
    public CreateCalibrationDataController(PritalioController thePritalio, PointMeasurementScenarioController theScenario)
    : base(thePritalio)
    {
      m_Configuration = new CreateCalibrationDataParameters();

      m_Scenario = theScenario;
      m_CAAManager = new CAAManagerClient();
    }

    #endregion
    
    #region from IDataViewObserver

    /// <summary>
    /// will be called when new point data were acquired
    /// </summary>
    /// <param name="theDataView"></param>
    public void Refresh(CalibrationScenarioForm theDataView)
    { // user interface stuff: so put it in the controller not in the scenario
      // get shared data of machine
      
      if (m_Pritalio.Movement.IsCorrectionActive)
      {
        // In circle test and stencil board modes a new timestamped file is written; it is merged
        // into the current adjusted correction only if one is enabled and named, and the previous
        // one is archived only in that case.
        if ((ScenarioMode.CIRCLETEST_CHECK == m_Scenario.Configuration.Mode) || (ScenarioMode.STENCIL_BOARD_MEASUREMENT == m_Scenario.Configuration.Mode))
        {
          m_Configuration.OutputFileName
            = string.Format("Calibration_{0}.dat", DateTime.Now.ToString("yyyy-MM-dd_HH-mm"));
          m_Configuration.AddToCurrentCalibration = (m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection && !string.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection));
          m_Configuration.StorePreviousCalibration = m_Configuration.AddToCurrentCalibration; 
        }
        else
        {
          // Field calibration with correction active overwrites the current calibration file in
          // place, so the old one is always archived first.
          m_Configuration.AddToCurrentCalibration = true;
          m_Configuration.OutputFileName = m_Pritalio.PritalioSettings.CalibrationFile;
          m_Configuration.StorePreviousCalibration = true;
        }       
      }
      else
      {
        // With correction inactive the measured points are not relative to any correction, so
        // nothing is merged or archived and a fresh prefixed file is written.
        m_Configuration.AddToCurrentCalibration = false;
        if ((ScenarioMode.CIRCLETEST_CHECK == m_Scenario.Configuration.Mode) || (ScenarioMode.STENCIL_BOARD_MEASUREMENT == m_Scenario.Configuration.Mode))
        {
          m_Configuration.OutputFileName
            = string.Format("{0}_Calibration_{1}.dat", "Adjusted", DateTime.Now.ToString("yyyy-MM-dd_HH-mm"));
        }
        else
        {
          m_Configuration.OutputFileName 
            = string.Format("{0}_Calibration_{1}.dat", "Field", DateTime.Now.ToString("yyyy-MM-dd_HH-mm"));
        }

        m_Configuration.StorePreviousCalibration = false;
      } // end if (m_Pritalio.Movement.IsCorrectionActive)
      
      if (null != m_Scenario)
      {
        if ((ScenarioMode.CIRCLETEST_CHECK == m_Scenario.Configuration.Mode) || (ScenarioMode.STENCIL_BOARD_MEASUREMENT == m_Scenario.Configuration.Mode))
        {
          // Fixed reference point for the special modes; the -1 origin fails the non-negative
          // check in Run, so no origin adjustment is applied there.
          m_Configuration.LowerLeftPointCoordinates = new Point2D(35, 22.5);
          m_Configuration.MeasurementOrigin = new Point2D(-1, -1);
          // Only the circle test is mirrored; stencil board data keeps its sign.
          m_Configuration.DoMirroring = (ScenarioMode.CIRCLETEST_CHECK == m_Scenario.Configuration.Mode);
          m_Configuration.Factor = 1.0;
        }
        else
        { // this is the default case
          Point2D llPointToSet = new Point2D();
          // Copied into a new point so later edits of the grid do not change the stored
          // configuration.
          m_Scenario.GridConfiguration.LowerLeftPoint.CopyValuesTo(ref llPointToSet);
          m_Configuration.LowerLeftPointCoordinates = llPointToSet;
          if (MovementMode.USE_GRID_DEFINITION == m_Scenario.Configuration.ModeOfMovement)
          {
            if (MirroringAxisType.YAxis == m_Pritalio.MirroringAxis)
            {
              // Origin is the middle column of the grid on the lower edge. Example: 9 points in X
              // gives 9 / 2.0 = 4.5, which is rounded down to 4; 11 points give 5.5,
              // rounded down to 5.
              int pointIndex = Convert.ToInt32(Math.Floor(m_Scenario.GridConfiguration.NumberOfPointsX /2.0 ));
              m_Configuration.MeasurementOrigin 
                = new Point2D(
                    m_Scenario.GridConfiguration.LowerLeftPoint.X + m_Scenario.GridConfiguration.DistanceBetweenPointsX_mm * pointIndex,
                    m_Scenario.GridConfiguration.LowerLeftPoint.Y);
            }
            else
            {
              // Same as above along Y, for machines not mirrored about the Y axis.
              int pointIndex = Convert.ToInt32(Math.Floor(m_Scenario.GridConfiguration.NumberOfPointsY / 2.0));
              m_Configuration.MeasurementOrigin
                  = new Point2D(
                      m_Scenario.GridConfiguration.LowerLeftPoint.X, 
                      m_Scenario.GridConfiguration.LowerLeftPoint.Y + m_Scenario.GridConfiguration.DistanceBetweenPointsY_mm * pointIndex);
            }
          }
        }
        
      } // end if (null != m_Scenario)
      
      // Null when called without a view; the configuration is still updated.
      if (null != theDataView)
      {
        theDataView.CreateCalibrationParameters = m_Configuration;
      } // end if when called from UI
    } // end public void ...

    #endregion

    /// <summary>
    /// Method called when ok button is pressed (action for correction setting).
    /// <ul>
    /// <li>Transform data as configured</li>
    /// <li>Create correction file</li>
    /// <li>if configured, save some intermediate status of calibration</li>
    /// </ul>
    /// </summary>
    public void Run()
    {
      // Without an input file Run does nothing and leaves the last result unchanged.
      if (!String.IsNullOrEmpty(m_Configuration.InputFileName))
      {
        m_LastExecutionResult = ExecutionResult.Unknown;

        try
        {
          // An adjustment written under the field calibration name would overwrite the field
          // calibration that it is meant to sit on top of.
          if (m_Configuration.IsCalibrationAdjustment)
          {
            string outputName = Path.GetFileNameWithoutExtension(m_Configuration.OutputFileName);
            string currentFieldName = Path.GetFileNameWithoutExtension(m_Pritalio.PritalioSettings.CalibrationFile);
            if (String.Equals(outputName, currentFieldName, StringComparison.InvariantCultureIgnoreCase))
            {
              UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "The output file name must not be equal to the current field calibration file name. Please change the filename.");
              return;
            }
          }

          CAAManagerData dataToEdit = new CAAManagerData();
          bool isLoadingSuccesful = CAAFileReaderWriter.LoadDataFromFile(m_Configuration.InputFileName, ref dataToEdit);
          // An empty point set is treated as a load failure.
          if (!isLoadingSuccesful || dataToEdit.DataPointsSize <= 0)
          {
            UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Error Loading Data!");
            m_LastExecutionResult = ExecutionResult.Failed;
            return;
          }
          m_CAAManager.Data = dataToEdit;

          m_CAAManager.TransformationBuilder.Clear();
          // On Y-mirrored machines the data is first rotated by 90 degrees around the home
          // position, before any translation, so translations use the rotated coordinates.
          if (MirroringAxisType.YAxis == m_Pritalio.MirroringAxis)
          {
            CAATransformationBuilder builder = new CAATransformationBuilder();
            builder.AddRotationAroundCenter(
                 Math.PI / 2, 
                 m_Pritalio.PritalioSettings.HomePosition_mm.X , 
                 m_Pritalio.PritalioSettings.HomePosition_mm.Y);
            builder.Transform(m_CAAManager.Data);
          }

          // Negative coordinates act as "not set" and skip the translation; the shift moves the
          // measured lower left point onto the configured one.
          if ((null != m_Configuration.LowerLeftPointCoordinates)
            && (m_Configuration.LowerLeftPointCoordinates.X >= 0)
            && (m_Configuration.LowerLeftPointCoordinates.Y >= 0))
          {
            ICAADataPoint llPoint = dataToEdit.GetLowerLeftPoint();
            m_CAAManager.TransformationBuilder.AddTranslationAlgorithm(true, 
              (m_Configuration.LowerLeftPointCoordinates.X - llPoint.X_mm),
              (m_Configuration.LowerLeftPointCoordinates.Y - llPoint.Y_mm));
          }
          if ((null != m_Configuration.MeasurementOrigin)
            && (m_Configuration.MeasurementOrigin.X >= 0)
            && (m_Configuration.MeasurementOrigin.Y >= 0))
          {
            m_CAAManager.TransformationBuilder.AddTransformation(
                        new AdjustOriginTranslation(m_Configuration.MeasurementOrigin.X,
                                                                  m_Configuration.MeasurementOrigin.Y));
          }
          // Mirroring is applied as scaling by -1.
          if (m_Configuration.DoMirroring)
          {
            m_CAAManager.AddScalingAlgorithm(-1);
          }
          // Factors within 0.001 of 1.0 are treated as 1 and skipped.
          if (Math.Abs(m_Configuration.Factor - 1.0) > 0.001 )
          {
            m_CAAManager.AddScalingAlgorithm(m_Configuration.Factor);
          }
          // All queued transformations run in the order added: lower left shift, origin, mirror,
          // scale.
          m_CAAManager.TransformationBuilder.Transform(m_CAAManager.Data);
          
         
          string pathAndFileOutput = m_Configuration.OutputFileName;
          m_Pritalio.AddPathInformation(ref pathAndFileOutput);

          bool isSavingSuccessful;
          // Merge path: archive the old file, write the new points to a temp file, reload the
          // current calibration, fine-tune it with the temp data and save the result.
          if (m_Configuration.AddToCurrentCalibration)
          { // save back into calibration directory
            string currentCalibrationFileName = m_Pritalio.PritalioSettings.CalibrationFile;
            // For an adjustment the base is the adjusted correction file, not the field
            // calibration.
            if (m_Configuration.IsCalibrationAdjustment)
            {
              currentCalibrationFileName = m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection;
            }

            // add path
            string directory = Path.GetDirectoryName(Path.GetFullPath(pathAndFileOutput));
            
            string calibrationSubDir = directory + @"\CalibrationStorage";
            if (!Directory.Exists(calibrationSubDir))
            {
              Directory.CreateDirectory(calibrationSubDir);
            }

            // store the old calibration to the storage
            string currentCalibFileWithPath = currentCalibrationFileName;
            m_Pritalio.AddPathInformation(ref currentCalibFileWithPath);
            // Backup name example: Field.dat archived at 14:05 becomes
            // CalibrationStorage\Field_before_<date>_14-05.dat. File.Copy throws if a backup with
            // that minute stamp already exists.
            File.Copy(currentCalibFileWithPath,
              String.Format(@"{0}\{1}_before_{2}{3}", 
                calibrationSubDir,
                Path.GetFileNameWithoutExtension(currentCalibrationFileName),
                DateTime.Now.ToString("yyyy-MM-dd_HH-mm"),
                Path.GetExtension(currentCalibrationFileName)));

            // create a temporary calibration file
            string calibrationDataTemp = Path.GetFileNameWithoutExtension(pathAndFileOutput) + "_temp" + Path.GetExtension(m_Configuration.OutputFileName);
            m_Pritalio.AddPathInformation(ref calibrationDataTemp);
            CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, GALDELIO.Core.Client.IContracts.Enumerations.Type.CAAFileType.Txt, calibrationDataTemp);

            // load the current calibration from file
            string pointDatabaseFilenameFull = currentCalibrationFileName;
            m_Pritalio.AddPathInformation(ref pointDatabaseFilenameFull);
            // Loading replaces the manager data, so the transformed measurement survives only in
            // the temp file.
            GALDELIO.Core.Client.IContracts.Enumerations.Result retVal = m_CAAManager.LoadDataFromFile(pointDatabaseFilenameFull, true);

            if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != retVal)
            {
              MessageBox.Show(
                m_Pritalio.ApplicationMainForm,
                "It was not possible to load the current calibration from file " + pointDatabaseFilenameFull + ". Aborting file creation.",
                "Error", 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Error
                );

              m_LastExecutionResult = ExecutionResult.Failed;
             return;
            }

            // now apply the new calibration data into the data matrix
            m_CAAManager.TransformationBuilder.Clear();
            var finetuneCalibration = new AdjustWithFinetuneCalibration();
            finetuneCalibration.FileWithData = calibrationDataTemp;
            finetuneCalibration.FinetuneOperation = FinetuningOperation.AdjustPoints;
            m_CAAManager.TransformationBuilder.AddTransformation(finetuneCalibration);
            m_CAAManager.TransformationBuilder.Transform(m_CAAManager.Data);
            // final: save the output into the calibration directory
            isSavingSuccessful = CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, GALDELIO.Core.Client.IContracts.Enumerations.Type.CAAFileType.Txt, pathAndFileOutput);
          }
          else
          {
            isSavingSuccessful = CAAFileReaderWriter.SaveDataToFile(m_CAAManager.ManagerData, GALDELIO.Core.Client.IContracts.Enumerations.Type.CAAFileType.Txt, pathAndFileOutput);
          }
          
          // A failed save leaves the settings unchanged, so the previous correction stays active.
          if (!isSavingSuccessful)
          {
            MessageBox.Show(
              m_Pritalio.ApplicationMainForm,
              "An error occured during saving the file.",
              "Error",
              MessageBoxButtons.OK,
              MessageBoxIcon.Error);
            m_LastExecutionResult = ExecutionResult.Failed;
            return;
          }

          // special correction (for circle test) vs. normal correction
          if ((ScenarioMode.CIRCLETEST_CHECK == m_Scenario.Configuration.Mode)
              || (ScenarioMode.STENCIL_BOARD_MEASUREMENT == m_Scenario.Configuration.Mode))
          {
            // Special modes activate the new file as the adjusted correction; the field
            // calibration stays as it is.
            m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection = m_Configuration.OutputFileName;
            m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = true;
          }
          else
          {
            m_Pritalio.PritalioSettings.CalibrationFile = m_Configuration.OutputFileName;
            m_Pritalio.PritalioSettings.UseCalibrationFromFile = true;
            m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.CalibrationFromFile;
          }
          // The file is already saved at this point; a sync failure only means the correction was
          // not activated.
          var result = SettingSynchronization.SynchronizeCorrection(m_Pritalio, m_Pritalio.PritalioSettings, true);
          if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success == result)
          {
            UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Creating calibration data and activating correction successful.", "Calibration");
            m_LastExecutionResult = ExecutionResult.Succeeded;
          }
          else
          {
            UIHelper.ShowServiceMessageBox(
              m_Pritalio.ApplicationMainForm,
              "The calibration data has been saved, but the following error occured while activating correction: " + result.ToString(),
              "Error",
              MessageBoxButtons.OK,
              MessageBoxIcon.Error);
            m_LastExecutionResult = ExecutionResult.Failed;
          }
        }
        finally
        {
          // Runs on every exit, including early returns and exceptions, so the scenario always
          // sees the final result, which may still be Unknown.
          if (null != m_Scenario)
          {
            m_Scenario.LastExecutionResult = LastExecutionResult;
          }
        }

      } // end if when called from UI
    } // end public void Run()


    #region Show input and output files

    /// <summary>
    /// shows input file
    /// </summary>
    public void ShowInput()
    {
      try
      {
        // Cleared first so that data from an earlier view is not mixed with the loaded file.
        m_CAAManager.Data.Clear();
        m_CAAManager.LoadDataFromFile(m_Configuration.InputFileName, true);
        m_CAAManager.ShowDialog();
      }
      catch (Exception exc)
      {
        UIHelper.ServiceExceptionMessage(this, exc, "Show Input failed.");
      }

    }
    /// <summary>
    /// shows output file
    /// </summary>
    public void ShowOutput()
    {
      try
      {
        m_CAAManager.Data.Clear();
        string outputWithPath = m_Configuration.OutputFileName;
        m_Pritalio.AddPathInformation(ref outputWithPath);
        if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != m_CAAManager.LoadDataFromFile(outputWithPath, true))
        {
          UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Error Loading Data!");
          return;
        }
        m_CAAManager.ShowDialog();
      }
      catch (Exception exc)
      {
        UIHelper.ServiceExceptionMessage(this, exc, "Show Output failed.");
      }
    } 

    #endregion
  }
}

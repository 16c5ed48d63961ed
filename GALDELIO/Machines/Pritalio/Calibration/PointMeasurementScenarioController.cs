/*
 * Runs calibration scenarios: at each configured point it drills holes, mills circles, or centers
 * the camera on a fiducial to record the real position, round after round, and writes the results
 * to files. RunScenario checks tool and operation state and prepares through
 * doOperationsPreScenarioRun. It then loops rounds over PointsToMeasure through drillHole,
 * millCircle or measureValue, and finishes with doOperationsForEndOfRound and
 * doEndOfScenarioOperations. Measuring recurses through MoveFiducialToCenterAndMeasure,
 * searchTheFiducialWithRetrying and findFiducialAndCheckDistance, sharing a sliding list of recent
 * results. The form is built lazily, and m_IsScenarioRunning blocks closing it during a run.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using GALDELIO.CAAManager;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Alignment;

using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Machines.Pritalio.Calibration
{
  /// <summary>
  /// The PointMeasurementScenarioController controls the PointMeasurementScenario
  /// It also is the Controller for the Dialog which is shown (CalibrationScenarioForm)
  /// </summary>
  public class PointMeasurementScenarioController : SetUpStepController
  {
    /// <summary>
    /// Shared by every instance because it is static. mirrorPoint is called with this flag for
    /// drilled coordinates, and m_DoCircleTestMirrorForMilling is its negation. So with the value
    /// true, drilled holes are mirrored, while milled circles, the circle-test check and the corner
    /// search in getClosestPosition use unmirrored coordinates.
    /// </summary>
    private static bool m_DoCircleTestMirrorForDrills = true;

    private bool m_DoCircleTestMirrorForMilling
    {
      get { return !m_DoCircleTestMirrorForDrills; }
    }

    /// <summary>
    /// Maps the configured mode to the setup step this controller reports. RunScenario records
    /// m_LastExecutionResult only when this is not Unknown, so a null configuration and modes
    /// falling to the default branch never set an execution result.
    /// </summary>
    public override SetUpSteps StepOfController
    {
      get
      {
        if (m_Configuration == null)
        {
          return SetUpSteps.Unknown;
        }

        switch (m_Configuration.Mode)
        {
          case ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST:
            return SetUpSteps.ExecuteCircleTestDrilling;

          case ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST:
            return SetUpSteps.ExecuteCircleTestMilling;

          case ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK:
            // Position-check drilling serves two steps, so the step passed to StepOfController_set
            // decides which one is reported; any other started step falls back to
            // DrillCalibrationPattern.
            if (m_CurrentStartedStep == SetUpSteps.CreateCalibrationFile ||
                m_CurrentStartedStep == SetUpSteps.DrillCalibrationPattern)
            {
              return m_CurrentStartedStep;
            }

            return SetUpSteps.DrillCalibrationPattern;

          default:
            return SetUpSteps.Unknown;
        }
      }
    }

    /// <summary>
    /// Holds the step the caller started; besides StepOfController it decides which form sections
    /// updateScenarioView shows.
    /// </summary>
    private SetUpSteps m_CurrentStartedStep = SetUpSteps.Unknown;

    /// <summary>
    /// Stores the step and refreshes the form at once, so the create-calibration page, the simple
    /// view and the configuration section follow the new step.
    /// </summary>
    public void StepOfController_set(SetUpSteps theStep)
    {
      m_CurrentStartedStep = theStep;
      UpdateView();
    }

    /// <summary>
    /// Remembered tab index, -1 when none; SetActiveTab stores it even without a form, and initForm
    /// reapplies it only when it is greater than zero.
    /// </summary>
    private int m_ActiveTab = -1;

    /// <summary>
    /// Set by initForm; StepDialog and executePreShowSteps build the form while it is false.
    /// </summary>
    private bool m_IsFormInitialized;

    /// <summary>
    /// Current scenario; replaced as a whole by the Configuration setter and by LoadConfiguration,
    /// so members read it fresh each time rather than keeping their own reference.
    /// </summary>
    private PointMeasurementScenario m_Configuration;

    private CalibrationScenarioForm m_Form;

    /// <summary>
    /// Setting it before the form exists only stores the value; initForm later pushes it to the
    /// form through UpdateView.
    /// </summary>
    public PointMeasurementScenario Configuration
    {
      get { return m_Configuration; }
      set
      {
        m_Configuration = value;
        if (m_Form != null)
        {
          updateScenarioView();
        }
      }
    }

    /// <summary>
    /// Hooks Dialog_FormClosing on each newly assigned form; assigning null or the same instance
    /// changes nothing, so one form does not get the handler twice from this setter.
    /// </summary>
    public CalibrationScenarioForm Form
    {
      get { return m_Form; }
      set
      {
        if (value != null && value != m_Form)
        {
          m_Form = value;
          m_Form.FormClosing += (this.Dialog_FormClosing);
        }
      }
    }

    private bool m_IsCreateCalibrationReadOnly;

    public bool IsCreateCalibrationReadOnly
    {
      get { return m_IsCreateCalibrationReadOnly; }
      // Unlike the other two read-only flags, this setter re-syncs the form even when the value
      // does not change.
      set { m_IsCreateCalibrationReadOnly = value; syncPropertyGridsReadOnly(); }
    }

    private bool m_IsScenarioReadOnly;

    public bool IsScenarioReadOnly
    {
      get { return m_IsScenarioReadOnly; }
      set
      {
        if (value != m_IsScenarioReadOnly)
        {
          m_IsScenarioReadOnly = value;
          syncPropertyGridsReadOnly();
        }
      }
    }

    private bool m_IsClosed;

    public bool IsClosed
    {
      get { return m_IsClosed; }
      set { m_IsClosed = value; }
    }

    private bool m_IsGridReadOnly;

    public bool IsGridReadOnly
    {
      get { return m_IsGridReadOnly; }
      set
      {
        if (value != m_IsGridReadOnly)
        {
          m_IsGridReadOnly = value;
          syncPropertyGridsReadOnly();
        }
      }
    }

    /// <summary>
    /// Pushes all three flags together, so changing any one rewrites the form's read-only state for
    /// the scenario, the create-calibration page and the grid. Nothing happens before the form
    /// exists; initForm calls this again once the form is built.
    /// </summary>
    private void syncPropertyGridsReadOnly()
    {
      if (m_Form != null)
      {
        m_Form.SetScenarioReadOnlyState(m_IsScenarioReadOnly);
        m_Form.SetCreateCalibrationReadOnlyState(m_IsCreateCalibrationReadOnly);
        m_Form.SetGridConfigurationReadOnly(m_IsGridReadOnly);
      }
    }

    /// <summary>
    /// Pass-through to the configuration's grid, so it follows whatever object m_Configuration
    /// holds at the moment, including one loaded from file.
    /// </summary>
    public GridDefinition GridConfiguration
    {
      get { return m_Configuration.GridConfiguration; }
      set { m_Configuration.GridConfiguration = value; }
    }

    /// <summary>
    /// Created in the constructor with this controller as owner; initForm and
    /// RefreshCreateCalibrationPage hand it the form so it can refresh its page.
    /// </summary>
    private CreateCalibrationDataController m_CreateCalibrationController;

    public CreateCalibrationDataController CreateCalibrationController
    {
      get
      {
        return m_CreateCalibrationController;
      }

      set
      {
        m_CreateCalibrationController = value;
      }
    }

    /// <summary>
    /// Set in RunScenario just before preparation and cleared in its finally block. While true, the
    /// form cannot be closed, StopStep takes effect, and a second RunScenario call returns at once.
    /// </summary>
    private bool m_IsScenarioRunning;

    public bool IsScenarioRunning
    {
      get { return m_IsScenarioRunning; }
    }

    /// <summary>
    /// Set by StopStep or by declining to mill without alignment. The point and round loops in
    /// RunScenario test it between points, and initStatusValues clears it during the preparation of
    /// each run.
    /// </summary>
    private bool m_HasExecutionBeenAborted;
    /// <summary>
    /// Zero-based index of the current round; writeCurrentState shows it plus one, and the
    /// per-round file names use it as is.
    /// </summary>
    private int m_RoundCount;
    private Point2D m_CurrentPointToMeasure;
    private Point2D m_LastMeasuredDifference;
    private int m_NumberOfPointsMeasured;
    private int m_NumberOfMeasurements;
    /// <summary>
    /// Counts measurements that ended within AcceptableDistanceToCenter_mm; in the drilling modes
    /// drillHole reuses it as a count of drilled grid points to decide when to drill its extra
    /// hole.
    /// </summary>
    private int m_NumberOfValuesThatWerePerfectlyCentered;
    private int m_NumberOfTimesWhereIterationMaxReached;
    private int m_NumberOfPointsThatCouldNotBeMeasured;
    /// <summary>
    /// The four collections exist only in CIRCLETEST_CHECK mode, and initStatusValues sets them to
    /// null otherwise. measureForCircleTest adds one median entry per point, and
    /// doOperationsForEndOfRound writes and replaces them each round.
    /// </summary>
    private CAAManagerData m_DataCenterErrorMill;
    private CAAManagerData m_DataCenterErrorDrill;
    private CAAManagerData m_DataCenterDifferenceMillDrill;
    private CAAManagerData m_DataDeviation;
    /// <summary>
    /// Alignment result from alignCirclesToHoles, null when no alignment is in use. It survives
    /// between runs so a CIRCLETEST_CHECK run can reuse it, until AskForKeepingAlignment or the
    /// preparation step clears it.
    /// </summary>
    private CAATransformationBuilder m_TransformationForAlignment;

    #region Constructor
    /// <summary>
    /// Builds a default configuration and the create-calibration controller; the form is not
    /// created here but later by initForm. thePritalio may be null, in which case RunScenario and
    /// MoveToStartPosition return INVALID_ARG.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    public PointMeasurementScenarioController(PritalioController thePritalio)
      : base(thePritalio)
    {
      m_IsScenarioRunning = false;
      initStatusValues();
      m_Configuration = new PointMeasurementScenario();
      m_Pritalio = thePritalio;
      // Seeds ZDepth_mm from the current Z position. Preparation treats a depth below 0.001 as
      // unset, so a nonzero start height lets a measuring run move straight to that depth.
      if (m_Pritalio != null && m_Pritalio.Movement.CurrentPosition_mm != null)
      {
        m_Configuration.ZDepth_mm = m_Pritalio.Movement.CurrentPosition_mm.Z;
      }

      m_IsFormInitialized = false;
      m_Form = null;

      this.m_IsScenarioReadOnly = false;
      this.m_IsGridReadOnly = false;

      // Receives m_Pritalio, which is not checked here, and this controller as owner.
      this.m_CreateCalibrationController = new CreateCalibrationDataController(m_Pritalio, this);
      this.m_TransformationForAlignment = null;

      this.m_CurrentStartedStep = SetUpSteps.Unknown;
      this.m_ActiveTab = -1;

      this.m_IsClosed = false;
    }
    #endregion

    /// <summary>
    /// Builds the form and wires it to this controller. When called off the UI thread it re-runs
    /// itself through Invoke, which blocks until the form is built, so callers can use m_Form as
    /// soon as it returns.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private void initForm()
    {
      if (m_Pritalio != null && m_Pritalio.InvokableForm != null && m_Pritalio.InvokableForm.InvokeRequired)
      {
        m_Pritalio.InvokableForm.Invoke(new System.Action(() => initForm()));
        return;
      }

      // Set first, so StepDialog and executePreShowSteps treat the form as initialized from here
      // on.
      m_IsFormInitialized = true;
      //Form
      m_Form = new CalibrationScenarioForm();
      // Attached directly rather than through the Form setter, so closing this form is intercepted
      // too.
      m_Form.FormClosing += Dialog_FormClosing;

      m_Form.Controller = this;

      if (m_Pritalio != null && m_Pritalio.Camera != null)
      {
        // Shows the camera's fiducial search settings on the form when a camera is present.
        m_Form.FiducialSearchConfig = m_Pritalio.Camera.FiducialSearchConfig;
      }

     m_Form.GridConfiguration = GridConfiguration;
      // Only a remembered index above zero is applied; -1 and 0 leave the form's own selection.
      if (m_ActiveTab > 0)
      {
        m_Form.SetActiveTab(m_ActiveTab);
      }

      // Pushes configuration, section visibility and running state to the new form before the
      // camera dialog opens.
      UpdateView();

      //start camera only if not in boardmaster
      if (m_Pritalio.Host != HostApplication.BoardMaster)
      {
        initQLLibAndCameraImage();
      }

      // Refreshes the create-calibration page on the finished form.
      m_CreateCalibrationController.Refresh(m_Form);

      // Read-only flags set before the form existed are applied now.
      syncPropertyGridsReadOnly();
    }

    /// <summary>
    /// Opens the camera dialog. Its owner is the camera's configured dialog owner when there is
    /// one, and the main application form otherwise.
    /// </summary>
    private void initQLLibAndCameraImage()
    {
      IWin32Window theParentControl = m_Pritalio.ApplicationMainForm as IWin32Window;
      if (m_Pritalio.Camera != null && m_Pritalio.Camera.CameraDialogOwner != null)
      {
        theParentControl = m_Pritalio.Camera.CameraDialogOwner;
      }

      m_Pritalio.Camera.ShowCameraDialog(theParentControl, true);
    }

    /// <summary>
    /// While a run is active, the close is cancelled outright. Otherwise, unless IsClosed was set,
    /// the close becomes a hide so the same form instance is reused on the next show. In both
    /// non-running cases fireDialogClosing reports the step as done.
    /// </summary>
    private void Dialog_FormClosing(object theSender, FormClosingEventArgs theEventArgs)
    {
      if (m_IsScenarioRunning)
      {
        theEventArgs.Cancel = true;
        return;
      }
      if (!m_IsClosed)
      {
        theEventArgs.Cancel = true;
        m_Form.Hide();
      }

      fireDialogClosing();
    }

    #region Serializing

    /// <summary>
    /// Writes the whole configuration as XML, creating or overwriting the file. Any failure is
    /// shown to the user and reported as PERFORM; the finally block closes the stream on both
    /// paths.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    public Result SaveConfiguration(string theFileName)
    {
      FileStream theFileStream = null;

      try
      {
        var mySerializer = new XmlSerializer(typeof(PointMeasurementScenario));
        theFileStream = new FileStream(theFileName, FileMode.Create);
        mySerializer.Serialize(theFileStream, m_Configuration);
        return Result.OK;
      }
      catch (Exception e)
      {
        UIHelper.ServiceExceptionMessage(this, e, "Saving Config failed.");
        return Result.PERFORM;
      }
      finally
      {
        if (theFileStream != null)
        {
          theFileStream.Close();
        }
      }
    }

    /// <summary>
    /// Replaces m_Configuration with the file's content. If reading or deserializing throws, the
    /// assignment never happens and the old configuration stays; a null result gives INVALID_ARG.
    /// The finally block refreshes the form on every path, so the view shows whichever
    /// configuration is now held.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    public Result LoadConfiguration(string theFileName)
    {
      FileStream theFileStream = null;
      try
      {
        var mySerializer = new XmlSerializer(typeof(PointMeasurementScenario));
        theFileStream = new FileStream(theFileName, FileMode.Open);
        m_Configuration = (PointMeasurementScenario)mySerializer.Deserialize(theFileStream);
        if (m_Configuration != null)
        {
          return Result.OK;
        }
        else
        {
          return Result.INVALID_ARG;
        }
      }
      catch (Exception e)
      {
        UIHelper.ServiceExceptionMessage(this, e, " Loading Config failed. ");

        return Result.PERFORM;
      }
      finally
      {
        if (theFileStream != null)
        {
          theFileStream.Close();
        }

        updateScenarioView();
      }
    }

    /// <summary>
    /// Writes the measured values of every point, one line per value, in the layout chosen by the
    /// mode. An empty name gives INVALID_ARG before any file is touched. Write failures are shown
    /// and give PERFORM, and the finally block closes whatever writer is still open.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    public Result SaveData(string theFileName, bool theSaveLastRoundOnly)
    {
      if (String.IsNullOrEmpty(theFileName))
      {
        return Result.INVALID_ARG;
      }

      string aFileNameFullData = string.Empty;
      // Spindle modes write a .txt file plus a companion file in the GLASMASTER layout, named by
      // replacing the extension with _full.dat; spindle.txt gives spindle_full.dat. Other modes
      // write one .dat file.
      if (m_Configuration.Mode == ScenarioMode.SpindleX || m_Configuration.Mode == ScenarioMode.SpindleY)
      {
        // The check ignores case, so data.TXT is kept as is, while a name with another extension
        // gets .txt appended after it.
        if (!theFileName.ToLowerInvariant().EndsWith(".txt"))
        {
          theFileName += ".txt";
        }

        aFileNameFullData = theFileName;
        aFileNameFullData = aFileNameFullData.Replace(Path.GetExtension(theFileName), "_full.dat");
      }
      else
      {
        if (!theFileName.ToLowerInvariant().EndsWith(".dat"))
        {
          theFileName += ".dat";
        }
      }

      StreamWriter theStreamWriter = null;
      StreamWriter theStreamWriterFullData = null;

      try
      {
        // Fixed '.' decimal separator, so the files read the same whatever the system culture.
        var aFormatProvider = new NumberFormatInfo();
        aFormatProvider.NumberDecimalSeparator = ".";
        aFormatProvider.NumberGroupSeparator = ",";
        aFormatProvider.NumberGroupSizes = new int[] { 3 };

        theStreamWriter = new StreamWriter(theFileName);
        if (!String.IsNullOrEmpty(aFileNameFullData))
        {
          theStreamWriterFullData = new StreamWriter(aFileNameFullData);
        }

        foreach (SinglePointToMeasure aPoint in m_Configuration.PointsToMeasure)
        {
          // A full save writes every round's value for each point. Last-round-only writes just the
          // newest value and skips points with none; the per-round save in
          // doOperationsForEndOfRound uses that mode.
          if (!theSaveLastRoundOnly)
          {
            foreach (Point2D aMeasuredPoint in aPoint.MeasuredValues)
            {
              addDataPointToFile(theStreamWriter, aFormatProvider, aPoint, aMeasuredPoint, m_Configuration.Mode);
              if (theStreamWriterFullData != null)
              {
                addDataPointToFile(theStreamWriterFullData, aFormatProvider, aPoint, aMeasuredPoint, ScenarioMode.GLASMASTER);
              }
            }
          }
          else
          {
            if (aPoint.MeasuredValues.Count > 0)
            {
              addDataPointToFile(theStreamWriter, aFormatProvider, aPoint, aPoint.MeasuredValues[aPoint.MeasuredValues.Count - 1], m_Configuration.Mode);
              if (theStreamWriterFullData != null)
              {
                addDataPointToFile(theStreamWriterFullData, aFormatProvider, aPoint, aPoint.MeasuredValues[aPoint.MeasuredValues.Count - 1], ScenarioMode.GLASMASTER);
              }
            }
          }
        }

        string theFooter = null;

        // Nulling the writer stops the finally block from flushing and closing it a second time.
        theStreamWriter.Flush();
        //MKHP needs File not to be open!
        theStreamWriter.Close();
        theStreamWriter = null;
        if (theStreamWriterFullData != null)
        {
          theStreamWriterFullData.WriteLine(theFooter);
        }

        // In spindle modes the user may make the new file the active spindle calibration for that
        // axis. On Yes the file name and the use flag are stored, and SynchronizeCorrection is
        // called to apply the settings.
        if (m_Configuration.Mode == ScenarioMode.SpindleX || m_Configuration.Mode == ScenarioMode.SpindleY)
        {
          if (MessageBox.Show(m_Form, "Do you want to activate the result file as new calibration?", "Calibration", MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            if (m_Configuration.Mode == ScenarioMode.SpindleX)
            {
              m_Pritalio.PritalioSettings.Calibration.FileName_SpindleX = theFileName;
              m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = true;
            }
            else //ScenarioMode.SpindleY
            {
              m_Pritalio.PritalioSettings.Calibration.FileName_SpindleY = theFileName;
              m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = true;
            }

            PritalioSettings_Calibration.SynchronizeCorrection(m_Pritalio, m_Pritalio.PritalioSettings, true);
          }
        }

        return Result.OK;
      }
      catch (Exception ex)
      {
        UIHelper.ServiceExceptionMessage(this, ex, "Saving Data failed!");
        return Result.PERFORM;
      }
      finally
      {
        if (theStreamWriter != null)
        {
          theStreamWriter.Flush();
          theStreamWriter.Close();
        }

        if (theStreamWriterFullData != null)
        {
          theStreamWriterFullData.Flush();
          theStreamWriterFullData.Close();
        }
      }
    }

   /// <summary>
   /// Formats one measured value and writes it as one line. Modes with no case here, such as
   /// CIRCLETEST_CHECK, produce an empty string, and nothing is written.
   /// </summary>
   [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    static private void addDataPointToFile(StreamWriter aStream, NumberFormatInfo aFormatProvider, SinglePointToMeasure aPoint, Point2D aMeasuredPoint, ScenarioMode theSaveMode)
    {
      string theDataString = string.Empty;

      switch (theSaveMode)
      {
        case ScenarioMode.GLASMASTER:
        case ScenarioMode.STENCIL_BOARD_MEASUREMENT:
          // Tab-separated and starting with a tab: target X, measured X, target Y, measured Y,
          // then the X and Y differences. Target (10, 20) measured at (10.5, 19.75) gives the
          // fields 10, 10.5, 20, 19.75, 0.5 and -0.25.
          theDataString = String.Format("{0}{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}",
            "\t",
                   Convert.ToString(aPoint.PointToMeasure_mm.X, aFormatProvider),
                   Convert.ToString(aMeasuredPoint.X, aFormatProvider),
                   Convert.ToString(aPoint.PointToMeasure_mm.Y, aFormatProvider),
                   Convert.ToString(aMeasuredPoint.Y, aFormatProvider),
                   Convert.ToString(aMeasuredPoint.X - aPoint.PointToMeasure_mm.X, aFormatProvider),
                   Convert.ToString(aMeasuredPoint.Y - aPoint.PointToMeasure_mm.Y, aFormatProvider));
          break;

        case ScenarioMode.SpindleX:
          theDataString = formatSpindleData(aFormatProvider, aPoint.PointToMeasure_mm.X, aMeasuredPoint.X);
          break;

        case ScenarioMode.SpindleY:
          theDataString = formatSpindleData(aFormatProvider, aPoint.PointToMeasure_mm.Y, aMeasuredPoint.Y);
          break;
      }

      if (!String.IsNullOrEmpty(theDataString))
      {
        aStream.WriteLine(theDataString);
      }
    }

   /// <summary>
   /// Two values separated by a space, target first; a target of 100 measured at 100.25 gives "100
   /// 100.25". Spindle modes pass only the coordinate of their own axis.
   /// </summary>
   [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    static private string formatSpindleData(NumberFormatInfo aFormatProvider, double aPoint_mm, double aMeasuredPoint_mm)
    {
      return String.Format("{0} {1}",
        Convert.ToString(aPoint_mm, aFormatProvider),
                    Convert.ToString(aMeasuredPoint_mm, aFormatProvider));
    }
    #endregion

    /// <summary>
    /// Moves to the first point of the scenario: the grid's lower-left point in grid mode,
    /// otherwise the first listed point, returning CAMERA_OUT_OF_RANGE when the list is empty.
    /// CIRCLETEST_CHECK positions the camera instead of the head. Z then goes to ZDepth_mm in
    /// measuring modes, or to the pen-up height in cutting modes when that height is positive.
    /// </summary>
    internal Result MoveToStartPosition()
    {
      if (m_Pritalio == null)
      {
        return Result.INVALID_ARG;
      }

      Func<Point2D, Result> aMovementFunction = m_Pritalio.Movement.MoveAbs;
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        aMovementFunction = m_Pritalio.Camera.MoveCameraToPosition;
      }

      if (m_Configuration.ModeOfMovement == MovementMode.USE_GRID_DEFINITION)
      {
        aMovementFunction(m_Configuration.GridConfiguration.LowerLeftPoint);
      }
      else
      {
        if (m_Configuration.PointsToMeasure == null || m_Configuration.PointsToMeasure.Count <= 0)
        {
          return Result.CAMERA_OUT_OF_RANGE;
        }

        aMovementFunction(m_Configuration.PointsToMeasure[0].PointToMeasure_mm);
      }

      if (m_Pritalio.ZAxis != null)
      {
        if (isMeasuringScenario())
        {
          m_Pritalio.ZAxis.MoveAbsZ(m_Configuration.ZDepth_mm);
        }
        else if (m_Pritalio.PritalioSettings.PenUpHeight_mm > 0)
        {
          m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.PenUpHeight_mm);
        }
      }

      return Result.OK;
    }

    /// <summary>
    /// Runs the whole scenario on the calling thread; a call while a run is active returns OK
    /// without doing anything. The finally block clears the running flag and removes the operation
    /// added for the mode on every exit. That includes early returns and any exception, which is
    /// not caught here and reaches the caller.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public Result RunScenario()
    {
      if (m_Pritalio == null)
      {
        return Result.INVALID_ARG;
      }
      if (!m_IsScenarioRunning)
      {
        try
        {
          // Cutting modes need a matching tool. With no pen or no tool loaded, the user must
          // confirm one is inserted, and Cancel ends the run with CELL_COUNT_NOT_IN_RANGE. A
          // loaded tool that is not in the needed list ends the run with CAMERA_OUT_OF_RANGE.
          if (!isMeasuringScenario())
          {
            //Check if tool is fitting
            List<PritalioToolType> aToolNeededList = ToolTypeExtensions.TypesForMeasuringScenario(m_Configuration.Mode);

            if (m_Pritalio.Pen == null || m_Pritalio.Pen.CurrentToolType == PritalioToolType.NONE)
            {


              // The message names DRILLING whenever it is among the allowed types, otherwise the
              // first allowed type.
              DialogResult theResult = UIHelper.ShowServiceMessageBox(m_Form,
                                                                      m_Form,
                                                                      String.Format("A tool of type {1} is needed for this operation. Press OK if a  tool of type {1} is already inserted. {0} Press CANCEL if no tool of type {1} is inserted. Insert a {1} tool and restart the scenario in that case",
                                                                                    Environment.NewLine,
                                                                                    aToolNeededList.Contains(PritalioToolType.DRILLING) ? PritalioToolType.DRILLING : aToolNeededList[0]),
                                                                      "Tool needed",
                                                                      MessageBoxButtons.OKCancel,
                                                                      MessageBoxIcon.Question);

              if (theResult != DialogResult.OK)
              {
                return Result.CELL_COUNT_NOT_IN_RANGE;
              }
            }
            else
            {
              if (!(aToolNeededList.Contains(m_Pritalio.Pen.CurrentToolType)))
              {
                UIHelper.ShowServiceMessageBox(m_Form,
                                               m_Form,
                                               String.Format("A tool of type {0} is needed for this operation. The operation will be aborted. Please load a {0} tool and restart",
                                                             aToolNeededList[0]),
                                               "Tool needed",
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Warning);
                return Result.CAMERA_OUT_OF_RANGE;
              }
            }
          }
          else
          {
            // Measuring modes register an active operation before running. Only the ReadFiducials
            // registration is checked, and its refusal ends the run with DEMO_MODE_UNLICENSED.
            if (m_Configuration.Mode == ScenarioMode.GLASMASTER ||
                 m_Configuration.Mode == ScenarioMode.SpindleX ||
                 m_Configuration.Mode == ScenarioMode.SpindleY)
            {
              m_Pritalio.ActiveOperations.Add(ActiveOperation.Glasmaster);
            }
            if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK ||
                m_Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT)
            {
              bool hasOperationSucceded = m_Pritalio.ActiveOperations.Add(ActiveOperation.ReadFiducials);
              if (!hasOperationSucceded)
              {
                return Result.DEMO_MODE_UNLICENSED;
              }
            }
          }

          // All messages and state text of the run go to m_Form, so it is built here if missing or
          // disposed.
          if (m_Form == null || m_Form.IsDisposed)
          {
            initForm();
          }

          m_Form.SetStateText("Execution started.");

          // Set before preparation so closing the dialog is blocked from now on. The finally block
          // clears the flag again on every exit.
          m_IsScenarioRunning = true;
          // A preparation failure is returned unchanged; the finally block still resets the flag
          // and removes the operations.
          Result theResult1 = doOperationsPreScenarioRun();
          if (theResult1 != Result.OK)
          {
            return theResult1;
          }

          // Milling without an alignment transformation asks whether to continue. Answering No
          // sets the abort flag, so no round runs, but doEndOfScenarioOperations still switches
          // the spindle off and moves to pause. The question also appears when
          // UseAlignmentForCircleTest is off, since preparation then clears the transformation.
          if (m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST)
          {
            if (m_TransformationForAlignment == null)
            {
              if (UIHelper.ShowServiceMessageBox(m_Form,
                                                 m_Form,
                                                 "Aligning failed. Do you want to continue without aligning?",
                                                 "Circle Test Milling",
                                                 MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Error) != DialogResult.Yes)
              {
                m_HasExecutionBeenAborted = true;
              }
            }
          }

          bool checkIfRoundShouldBeContinued = true;
          m_RoundCount = 0;

          // Runs up to NumberOfMeasurements rounds. A point that fails, or an abort, ends the loop
          // after that round's end-of-round steps.
          while (m_RoundCount < m_Configuration.NumberOfMeasurements && checkIfRoundShouldBeContinued && !m_HasExecutionBeenAborted)
          {
            // The sliding result list starts empty each round, so tolerance checks and
            // search-region shifts only use earlier points of the same round.
            List<CAADataPoint> thePreviousResults = new List<CAADataPoint>();
            m_NumberOfPointsMeasured = 0;

            //do one round
            foreach (SinglePointToMeasure aPoint in m_Configuration.PointsToMeasure)
            {
              Point2D theOriginalPoint = null;
              // In CIRCLETEST_CHECK with an alignment, the target is measured at its mirrored and
              // transformed position. The original coordinates are saved first and handed to the
              // measuring code. It copies them back into the point and shifts the results by the
              // same difference, so stored results keep the unaligned target.
              if (m_TransformationForAlignment != null && m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK && aPoint != null && aPoint.PointToMeasure_mm != null)
              {
                theOriginalPoint = new Point2D();
                aPoint.PointToMeasure_mm.CopyValuesTo(ref theOriginalPoint);

                Point2D theNewCentre;
                if (!mirrorPoint(m_DoCircleTestMirrorForMilling, aPoint, out theNewCentre))
                {
                  checkIfRoundShouldBeContinued = false;
                  break;
                }

                aPoint.PointToMeasure_mm = theNewCentre;

                m_TransformationForAlignment.Transform(aPoint.PointToMeasure_mm);
              }

              m_CurrentPointToMeasure = aPoint.PointToMeasure_mm;

              // Created on demand for measuring modes only; the cutting paths do not use it.
              if (aPoint.MeasuredValues == null && isMeasuringScenario())
              {
                aPoint.MeasuredValues = new List<Point2D>();
              }

              Result theMoveResult = Result.OK;
              // Cutting modes get no approach move here; drillHole and millCircle position the
              // machine themselves.
              if (
                  m_Configuration.Mode != ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST &&
                  m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK &&
                  m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST
                 )
              {
                theMoveResult = moveToMeasurePoint(aPoint);
              }

              if (theMoveResult != Result.OK)
              {
                checkIfRoundShouldBeContinued = false;
                break;
              }

              if (!isMeasuringScenario())
              {
                if (m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST)
                {
                  millCircle(ref checkIfRoundShouldBeContinued, aPoint);
                }
                else
                {
                  drillHole(ref checkIfRoundShouldBeContinued, aPoint);
                }
              }
              else
              {
                CAADataPoint newResult;
                measureValue(ref checkIfRoundShouldBeContinued, aPoint, thePreviousResults, theOriginalPoint, out newResult);

                if (newResult != null)
                {
                  // Keeps at most the three newest results; adding a fourth drops the oldest.
                  thePreviousResults.Add(newResult);
                  if (thePreviousResults.Count > 3)
                  {
                    thePreviousResults.RemoveAt(0);
                  }
                }
              }

              // Runs after every point, including a failed one, so the shown count includes the
              // point that stopped the round.
              writeCurrentState();
              m_NumberOfPointsMeasured++;

              if (!checkIfRoundShouldBeContinued || m_HasExecutionBeenAborted)
              {
                break;
              }
            }

            // Set per round, so after the loop it holds the outcome of the last round run. It is
            // Succeeded when the round finished, Aborted when the abort flag was set, and Failed
            // when a point stopped the round.
            if (StepOfController != SetUpSteps.Unknown)
            {
              if (checkIfRoundShouldBeContinued && !m_HasExecutionBeenAborted)
              {
                m_LastExecutionResult = ExecutionResult.Succeeded;
              }
              else if (m_HasExecutionBeenAborted)
              {
                m_LastExecutionResult = ExecutionResult.Aborted;
              }
              else
              {
                m_LastExecutionResult = ExecutionResult.Failed;
              }
            }

            // Runs even after a failed or aborted round, so that round's data is still saved and
            // referencing still happens.
            doOperationsForEndOfRound();
            m_RoundCount++;

            //one round done
          }

          doEndOfScenarioOperations();
          // Cleared before writeCurrentState, so the final text reads as not executing and shows
          // no current point.
          m_IsScenarioRunning = false;

          updateButtonAvailability();
          m_CurrentPointToMeasure = null;
          writeCurrentState();
        }
        finally
        {
          // Removes the same operation the mode added before the run. These removals also run when
          // an early check returned before anything was added.
          m_IsScenarioRunning = false;
          updateButtonAvailability();
          if (m_Configuration.Mode == ScenarioMode.GLASMASTER ||
               m_Configuration.Mode == ScenarioMode.SpindleX ||
               m_Configuration.Mode == ScenarioMode.SpindleY)
          {
            m_Pritalio.ActiveOperations.Remove(ActiveOperation.Glasmaster);
          }
          else if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK ||
                   m_Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT)
          {
            m_Pritalio.ActiveOperations.Remove(ActiveOperation.ReadFiducials);
          }
        }
      }
      return Result.OK;
    }

    /// <summary>
    /// Saves every round's values to the run's output file and records its full path as
    /// LastStoredData. Cutting modes then switch the spindle off and move to the pause position.
    /// </summary>
    private void doEndOfScenarioOperations()
    {
      if (!String.IsNullOrEmpty(m_Configuration.FileToSaveToWhenDone))
      {
        SaveData(m_Configuration.FileToSaveToWhenDone, false);
        string theFileName = m_Configuration.FileToSaveToWhenDone;
        m_Pritalio.AddPathInformation(ref theFileName);
        m_Configuration.LastStoredData = theFileName;
      }

      if (!isMeasuringScenario())
      {
        m_Pritalio.SpindleMotor.SwitchOff(true, true);
        m_Pritalio.Movement.MoveToPause();
      }
    }

    /// <summary>
    /// Every mode other than the three cutting modes counts as measuring, including spindle,
    /// GLASMASTER, stencil and circle-test check, and any other mode value.
    /// </summary>
    private bool isMeasuringScenario()
    {
      return m_Configuration.Mode != ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST &&
             m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK &&
             m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST;
    }

    /// <summary>
    /// Prepares one run in a fixed order: build or clear the points, reset counters and the output
    /// name, set synchronous processing, reference, bring Z to the measuring height, align if
    /// required, and start the spindle for cutting modes. A non-OK result stops the run before any
    /// point is handled.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private Result doOperationsPreScenarioRun()
    {
      updateButtonAvailability();

      // Grid mode rebuilds the point list, so the new points start without measured values;
      // otherwise the old values are cleared, so one run's values are not mixed with the previous
      // run's.
      if (m_Configuration.ModeOfMovement == MovementMode.USE_GRID_DEFINITION)
      {
        CreateScenarioFromGrid();
      }
      else
      {
        foreach (SinglePointToMeasure anEntry in m_Configuration.PointsToMeasure)
        {
          anEntry.MeasuredValues = new List<Point2D>();
        }
      }

      //init status values
      initStatusValues();
      // Runs after initStatusValues, which allocates the circle-test data sets from the current
      // mode and clears an abort flag left from the previous run. initFileName then fixes this
      // run's output path with a new timestamp.
      initFileName();

      //Do standard operations
      m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

      //Referencing
      doReferencing();

      //Set ZDepth
      if (m_Pritalio.ZAxis != null && isMeasuringScenario())
      {
        // A depth under 0.001 counts as unset. Circle-test check and stencil measurement then
        // derive the height from the camera focus; other measuring modes stop with BOARD_NOT_FOUND
        // and ask the user to set ZDepth_mm.
        if (m_Configuration.ZDepth_mm < 0.001)
        {
          if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK || m_Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT)
          {
            // With no stored focus distance, it is measured first: at the first point for
            // circle-test check, at five points for stencil measurement.
            if (m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm <= 0.001)
            {
              if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
              {
                //Set focus distance to surface
                Point2D aPoint = m_Configuration.PointsToMeasure[0].PointToMeasure_mm;

                //No focus distance to surface set, abort if Point can't be measured
                if (m_Pritalio.Camera.MeasureCurrentFocusDistanceToSurface_mm(aPoint) == Result.CELL_COUNT_NOT_IN_RANGE)
                {
                  return Result.CELL_COUNT_NOT_IN_RANGE;
                }
              }
              else
              {
                //Stencil Measurement
                Rect2D tempRect = new Rect2D(m_Configuration.PointsToMeasure[0].PointToMeasure_mm.X, m_Configuration.PointsToMeasure[0].PointToMeasure_mm.X,
                                             m_Configuration.PointsToMeasure[0].PointToMeasure_mm.Y, m_Configuration.PointsToMeasure[0].PointToMeasure_mm.Y);
                foreach (var thePoints in m_Configuration.PointsToMeasure)
                {
                  tempRect.XMin = Math.Min(tempRect.XMin, thePoints.PointToMeasure_mm.X);
                  tempRect.YMin = Math.Min(tempRect.YMin, thePoints.PointToMeasure_mm.Y);
                  tempRect.XMax = Math.Max(tempRect.XMax, thePoints.PointToMeasure_mm.X);
                  tempRect.YMax = Math.Max(tempRect.YMax, thePoints.PointToMeasure_mm.Y);
                }

                tempRect.XMin = Math.Max(0, tempRect.XMin + m_Pritalio.PritalioSettings.CameraOffset_mm.X);
                tempRect.XMax = Math.Max(0, tempRect.XMax + m_Pritalio.PritalioSettings.CameraOffset_mm.X);
                tempRect.YMin = Math.Max(0, tempRect.YMin + m_Pritalio.PritalioSettings.CameraOffset_mm.Y);
                tempRect.YMax = Math.Max(0, tempRect.YMax + m_Pritalio.PritalioSettings.CameraOffset_mm.Y);

                List<Point2D> thePoints1 = new List<Point2D>();
                thePoints1.Add(new Point2D(tempRect.XMin, tempRect.YMin));
                thePoints1.Add(new Point2D(tempRect.XMax, tempRect.YMin));
                thePoints1.Add(new Point2D(tempRect.XMax, tempRect.YMax));
                thePoints1.Add(new Point2D(tempRect.XMin, tempRect.YMax));
                thePoints1.Add(new Point2D(tempRect.Center.X, tempRect.Center.Y));

                if (m_Pritalio.Camera.MeasureCurrentFocusDistanceToSurface_mm(thePoints1) == Result.CELL_COUNT_NOT_IN_RANGE)
                {
                  return Result.CELL_COUNT_NOT_IN_RANGE;
                }
              }
            }

            // With a focus distance known, Z goes to surface height minus that distance; 30 minus
            // 12 gives 18. Autofocus runs instead when no distance is known, or when the move
            // returns CAMERA_OUT_OF_RANGE; any other move result is left as it is.
            Result theMoveResult = Result.CAMERA_OUT_OF_RANGE;
            if (m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm > 0.001)
            {
              double theDist = m_Pritalio.PritalioSettings.SurfaceHeight_mm - m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm;
              theMoveResult = m_Pritalio.ZAxis.MoveAbsZ(theDist);
            }

            if (theMoveResult == Result.CAMERA_OUT_OF_RANGE)
            {
              theMoveResult = m_Pritalio.Camera.AutoFocus();
            }
          }
          else
          {
            UIHelper.ShowServiceInfo(m_Form,
                                     m_Form,
                                     "Please set a value for ZDepth_mm first. Make sure that the camera is in focus and restart.");

            return Result.BOARD_NOT_FOUND;
          }
        }
        else
        {
          m_Pritalio.ZAxis.MoveAbsZ(m_Configuration.ZDepth_mm);
        }
      }

      // Milling with UseAlignmentForCircleTest always aligns anew. Circle-test check with it
      // aligns only when no transformation is kept from an earlier run. Every other case drops the
      // transformation.
      bool doAlignTestPad = false;
      if (m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST && m_Configuration.UseAlignmentForCircleTest)
      {
        doAlignTestPad = true;
      }
      else if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK && m_Configuration.UseAlignmentForCircleTest)
      {
        //if Transformation is set, it should be used, else align
        if (m_TransformationForAlignment == null)
        {
          doAlignTestPad = true;
        }
      }
      else
      {
        //do not use alignment
        m_TransformationForAlignment = null;
      }

      // The vacuum table gets suction before alignment when it is mounted.
      if (doAlignTestPad && m_Pritalio.PritalioSettings.IsVacuumTableMounted)
      {
        m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.ON);
      }
      // Repeats alignment until it succeeds or the user stops. Abort returns the alignment result
      // and Retry runs it again. Ignore continues with whatever transformation the failed attempt
      // left, which can be null.
      while (doAlignTestPad)
      {
        doAlignTestPad = false;
        m_TransformationForAlignment = null;

        Result theResult = alignCirclesToHoles();

        if (theResult != Result.OK)
        {
          DialogResult aResult = UIHelper.ShowServiceMessageBox(m_Form, m_Form, "Alignment was unsuccesful. Do you want to continue?", "Alignment failed", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);

          if (aResult == DialogResult.Abort)
          {
            return theResult;
          }

          if (aResult == DialogResult.Ignore)
          {
            doAlignTestPad = false;
          }
          else
          {
            doAlignTestPad = true;
          }
        }
      }

      // Cutting modes start the spindle when its expected rotation is below 10000. The tool's own
      // default speed wins when positive, else the drill or mill default for the mode. The vacuum
      // is switched on only after a successful start.
      if (!isMeasuringScenario() && m_Pritalio.SpindleMotor.ExpectedMotorRotation < 10000)
      {
        // A position outside the working area is first left by moving Z to 0 and moving to the
        // area's center. An exception from this is swallowed, so the spindle start still runs.
        try
        {
          if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(m_Pritalio.Movement.CurrentPosition_mm))
          {
            m_Pritalio.ZAxis.MoveAbsZ(0);
            m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.WorkingArea_mm.Center);
          }
        }
        catch (Exception)
        {

        }


        Result theResult;
        if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK ||
             m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST)
        {
          //Start holding drill
          if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
          {
            theResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
          }
          else
          {
            theResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultMotorRotationDrill_rpm);
          }
        }
        else
        {
          //Start holding mill
          if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
          {
            theResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
          }
          else
          {
            theResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultMotorRotationMill_rpm);
          }
        }

        if (theResult != Result.OK)
        {
          return theResult;
        }
        m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.ON);
      }


      return Result.OK;
    }

    /// <summary>
    /// Sets the camera to search circles of 0.7 to 1.3 mm and runs the spiral-search alignment on
    /// grid corners; with fewer than four points it returns OK and leaves no transformation.
    /// Circle-test check sets AskForAcceptance and uses two corners with a translate-scale-rotate
    /// fit; other modes use four corners and a four-point fit. The active head is switched to the
    /// camera and restored afterwards.
    /// </summary>
    private Result alignCirclesToHoles()
    {
      // Cleared first, so an early return leaves no transformation from an earlier alignment.
      m_TransformationForAlignment = null;

      if (m_Pritalio.Camera != null && m_Pritalio.Camera.FiducialSearchConfig == null)
      {
        m_Pritalio.Camera.FiducialSearchConfig = new FiducialSearchConfiguration();
      }
      m_Pritalio.Camera.SetFiducialCircle(1d);//Bigger than 1mm should be no problem, as only compared later
      m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = 0.7d;
      m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = 1.3d;
      m_Pritalio.Camera.SetFiducialValues();

      var theAlgorithm = new Alignment.AlignmentWithSpiralSearch(m_Pritalio, new SpiralSearchParameters(10d, false, 0.1, 0.05, true));

      List<Point2D> thePointsForAlignment = new List<Point2D>();
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        theAlgorithm.SpiralSearchParams.AskForAcceptance = true;
      }

      // A point list smaller than four is treated as nothing to align.
      if (m_Configuration.PointsToMeasure == null || m_Configuration.PointsToMeasure.Count < 4)
      {
        return Result.OK;
      }

      Point2D lowerLeft;
      Result theResult = getClosestPosition(CornerPoints.LowerLeft, out lowerLeft);
      if (theResult != Result.OK || lowerLeft == null)
      {
        return Result.INVALID_ARG;
      }
      thePointsForAlignment.Add(lowerLeft);
      if (m_Configuration.Mode != ScenarioMode.CIRCLETEST_CHECK)
      {
        Point2D lowerRight;
        theResult = getClosestPosition(CornerPoints.LowerRight, out lowerRight);
        if (theResult != Result.OK || lowerRight == null)
        {
          return Result.INVALID_ARG;
        }
        thePointsForAlignment.Add(lowerRight);

        Point2D upperLeft;
        theResult = getClosestPosition(CornerPoints.UpperLeft, out upperLeft);
        if (theResult != Result.OK || upperLeft == null)
        {
          return Result.INVALID_ARG;
        }
        thePointsForAlignment.Add(upperLeft);
      }
      Point2D upperRight;
      theResult = getClosestPosition(CornerPoints.UpperRight, out upperRight);
      if (theResult != Result.OK || upperRight == null)
      {
        return Result.INVALID_ARG;
      }
      thePointsForAlignment.Add(upperRight);

      // For circle-test check, the ReadFiducials operation registered by RunScenario is released
      // during the alignment and registered again afterwards. A refused re-registration returns
      // DEMO_MODE_UNLICENSED instead of the alignment result.
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        m_Pritalio.ActiveOperations.Remove(ActiveOperation.ReadFiducials);
      }

      HeadTypes anOldHead = m_Pritalio.Head.ActiveHead;
      m_Pritalio.Head.SetActiveHead(HeadTypes.Camera, false);

      // A full Z axis goes to 0 before the camera searches.
      if (m_Pritalio.ZAxis.IsFullAxis)
      {
        m_Pritalio.ZAxis.MoveAbsZ(0d);
      }

      Result theAlignmentResult;
      // Four points come only from the non-circle-test path, so the count selects the fit.
      if (thePointsForAlignment.Count == 4)
      {
        theAlignmentResult = theAlgorithm.Calculate4PointAlignment(thePointsForAlignment, out m_TransformationForAlignment);
      }
      else
      {
        List<FiducialDescription> thePointsForScaleTransformRotate = new List<FiducialDescription>();
        foreach (Point2D thePoints in thePointsForAlignment)
        {
          thePointsForScaleTransformRotate.Add(new FiducialDescription(new Point2D(thePoints.X, thePoints.Y), 1d));
        }

        theAlignmentResult = theAlgorithm.CalculateTranslateScaleRotateAlignment(thePointsForScaleTransformRotate, out m_TransformationForAlignment);
      }

      m_Pritalio.Head.SetActiveHead(anOldHead, false);

      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        bool hasOperationSucceded = m_Pritalio.ActiveOperations.Add(ActiveOperation.ReadFiducials);
        if (!hasOperationSucceded)
        {
          return Result.DEMO_MODE_UNLICENSED;
        }
      }

      return theAlignmentResult;
    }

    /// <summary>
    /// Grid corners for the alignment search; getClosestPosition turns each into a starting column
    /// and row.
    /// </summary>
    private enum CornerPoints
    {
      LowerLeft,
      UpperLeft,
      LowerRight,
      UpperRight
    }

    /// <summary>
    /// Starting at the given grid corner, finds the first grid point whose camera position lies
    /// inside the working area, stepping one column or row per pass. The returned point is the
    /// mirrored machine coordinate, not the camera one. It returns DATABASE_INTERNAL_ERROR when the
    /// index leaves the list, and INVALID_ARG when mirroring fails or no point is found within
    /// Count + 1 passes.
    /// </summary>
    private Result getClosestPosition(CornerPoints theCornerPoint, out Point2D thePoint)
    {
      thePoint = null;

      int anXVarStart;
      int anYVarStart;

      switch (theCornerPoint)
      {
        case CornerPoints.LowerRight:
          anXVarStart = m_Configuration.GridConfiguration.NumberOfPointsX - 1;
          anYVarStart = 0;
          break;
        case CornerPoints.UpperLeft:
          anXVarStart = 0;
          anYVarStart = m_Configuration.GridConfiguration.NumberOfPointsY - 1;
          break;
        case CornerPoints.UpperRight:
          anXVarStart = m_Configuration.GridConfiguration.NumberOfPointsX - 1;
          anYVarStart = m_Configuration.GridConfiguration.NumberOfPointsY - 1;
          break;

        case CornerPoints.LowerLeft:
        default:
          anXVarStart = 0;
          anYVarStart = 0;
          break;
      }

      //find closest coordinate
      bool thePointFound = false;
      int theArrayIndex = 0;
      while (!thePointFound && theArrayIndex <= m_Configuration.PointsToMeasure.Count)
      {
        theArrayIndex++;

        // Row-major index, matching the order CreateScenarioFromGrid builds. On a 5 by 3 grid the
        // upper-right corner is row 2, column 4, so the index is 2 * 5 + 4 = 14.
        int theInnerArrayIndex = anYVarStart * m_Configuration.GridConfiguration.NumberOfPointsX + anXVarStart;

        if (theInnerArrayIndex < 0 || theInnerArrayIndex >= m_Configuration.PointsToMeasure.Count)
        {
          thePoint = null;
          return Result.DATABASE_INTERNAL_ERROR;
        }


        Point2D aMeasuredPoint;
        if (!mirrorPoint(m_DoCircleTestMirrorForMilling, m_Configuration.PointsToMeasure[theInnerArrayIndex], out thePoint) || thePoint == null)
        {
          thePoint = null;
          return Result.INVALID_ARG;
        }
        aMeasuredPoint = m_Pritalio.Camera.MachineToCameraCoordinate(thePoint);

        // The working-area test applies only when neither IsVacuumTableMounted nor
        // IsMKHPPlateMounted is set; with either, the corner point is accepted at once. Only one
        // side is checked per pass, in the order X low, X high, Y high, Y low. The step direction
        // depends on the mirroring axis and the milling mirror flag. With X mirroring, a camera X
        // beyond XMax moves one column left, so index 14 becomes 13.
        if (aMeasuredPoint.X < m_Pritalio.PritalioSettings.WorkingArea_mm.XMin && !m_Pritalio.PritalioSettings.IsVacuumTableMounted && !m_Pritalio.PritalioSettings.MaterialSettings.IsMKHPPlateMounted)
        {
          if (m_Pritalio.MirroringAxis == MirroringAxisType.XAxis || !m_DoCircleTestMirrorForMilling)
          {
            anXVarStart = anXVarStart + 1;
          }
          else
          {
            anXVarStart = anXVarStart - 1;
          }
        }
        else if (aMeasuredPoint.X > m_Pritalio.PritalioSettings.WorkingArea_mm.XMax && !m_Pritalio.PritalioSettings.IsVacuumTableMounted && !m_Pritalio.PritalioSettings.MaterialSettings.IsMKHPPlateMounted)
        {
          if (m_Pritalio.MirroringAxis == MirroringAxisType.XAxis || !m_DoCircleTestMirrorForMilling)
          {
            anXVarStart = anXVarStart - 1;
          }
          else
          {
            anXVarStart = anXVarStart + 1;
          }
        }
        else if (aMeasuredPoint.Y > m_Pritalio.PritalioSettings.WorkingArea_mm.YMax && !m_Pritalio.PritalioSettings.IsVacuumTableMounted && !m_Pritalio.PritalioSettings.MaterialSettings.IsMKHPPlateMounted)
        {
          if (m_Pritalio.MirroringAxis == MirroringAxisType.XAxis && m_DoCircleTestMirrorForMilling)
          {
            anYVarStart = anYVarStart + 1;
          }
          else
          {
            anYVarStart = anYVarStart - 1;
          }
        }
        else if (aMeasuredPoint.Y < m_Pritalio.PritalioSettings.WorkingArea_mm.YMin && !m_Pritalio.PritalioSettings.IsVacuumTableMounted && !m_Pritalio.PritalioSettings.MaterialSettings.IsMKHPPlateMounted)
        {
          if (m_Pritalio.MirroringAxis == MirroringAxisType.XAxis && m_DoCircleTestMirrorForMilling)
          {
            anYVarStart = anYVarStart - 1;
          }
          else
          {
            anYVarStart = anYVarStart + 1;
          }
        }
        else
        {
          thePointFound = true;
        }
      }// loop close searching right point

      if (!thePointFound)
      {
        thePoint = null;
        return Result.INVALID_ARG;
      }

      return Result.OK;
    }

    /// <summary>
    /// Builds the run's output path from directory, name and a minute timestamp, with extension
    /// dat, or txt for spindle modes. An empty file name or directory gets a default, written back
    /// into the configuration so later runs keep it, and the directory is created when missing.
    /// Failures are shown and swallowed, leaving FileToSaveToWhenDone as it was.
    /// </summary>
    private void initFileName()
    {
      try
      {
        string aNameToUse = "CalibrationTest";
        string aFileExtensionForPrint = "dat";

        if (m_Configuration.Mode == ScenarioMode.SpindleX)
        {
          aNameToUse = "SpindleTestX";
          aFileExtensionForPrint = "txt";
        }
        else if (m_Configuration.Mode == ScenarioMode.SpindleY)
        {
          aNameToUse = "SpindleTestY";
          aFileExtensionForPrint = "txt";
        }

        if (String.IsNullOrEmpty(m_Configuration.FileName))
        {
          m_Configuration.FileName = aNameToUse;
        }

        if (String.IsNullOrEmpty(m_Configuration.DirectoryToSaveFile))
        {
          string theCalibrationTestPath = "CalibrationTest";
          m_Pritalio.AddPathInformation(ref theCalibrationTestPath);
          m_Configuration.DirectoryToSaveFile = theCalibrationTestPath;
        }
        if (!Directory.Exists(m_Configuration.DirectoryToSaveFile))
        {
          Directory.CreateDirectory(m_Configuration.DirectoryToSaveFile);
        }

        // Trailing whitespace and backslashes are cut from the directory before one backslash is
        // added, so dir\ and dir give the same path.
        m_Configuration.FileToSaveToWhenDone = String.Format("{0}\\{1}_{2}.{3}",
                                                             m_Configuration.DirectoryToSaveFile.TrimEnd(null).TrimEnd('\\'),
                                                              m_Configuration.FileName,
                                                              DateTime.Now.ToString("yyyy-MM-dd_HH-mm"),
                                                              aFileExtensionForPrint);

      }
      catch (Exception anExeception)
      {
        UIHelper.ServiceExceptionMessage(this, anExeception, "Can't create output file. ");
      }
    }

    /// <summary>
    /// Resets the counters, the current point and the abort flag for a new run. The four
    /// circle-test data sets are created fresh only in CIRCLETEST_CHECK mode and set to null
    /// otherwise, which also hides their size line in writeCurrentState. The constructor calls this
    /// before any configuration exists, so there it always takes the null branch.
    /// </summary>
    private void initStatusValues()
    {
      m_HasExecutionBeenAborted = false;
      m_CurrentPointToMeasure = null;
      m_LastMeasuredDifference = null;
      m_NumberOfMeasurements = 0;
      m_NumberOfPointsMeasured = 0;
      m_NumberOfValuesThatWerePerfectlyCentered = 0;
      m_NumberOfTimesWhereIterationMaxReached = 0;
      m_NumberOfPointsThatCouldNotBeMeasured = 0;
      if (m_Configuration != null && m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        m_DataCenterDifferenceMillDrill = new CAAManagerData();
        m_DataCenterErrorDrill = new CAAManagerData();
        m_DataCenterErrorMill = new CAAManagerData();
        m_DataDeviation = new CAAManagerData();
      }
      else
      {
        m_DataCenterDifferenceMillDrill = null;
        m_DataCenterErrorDrill = null;
        m_DataCenterErrorMill = null;
        m_DataDeviation = null;
      }
    }

    /// <summary>
    /// Ends one round with an optional per-round save of the measured values and referencing. In
    /// circle-test check it also writes this round's four result files.
    /// </summary>
    private void doOperationsForEndOfRound()
    {
      //Save Data
      if (!String.IsNullOrEmpty(m_Configuration.FileToSaveToWhenDone) && m_Configuration.SaveDataAfterEachRound
          && this.isMeasuringScenario())
      {
        //change FileName
        string theNewFileName = m_Configuration.FileToSaveToWhenDone;
        // The round number is inserted before the extension only when the last dot comes after the
        // last path separator; round 0 of dir\Test.dat gives dir\Test_0.dat. SaveData then writes
        // only the newest value of each point.
        int thePointer = theNewFileName.LastIndexOf('.');
        int thePathIndex = Math.Max(theNewFileName.LastIndexOf('\\'), theNewFileName.LastIndexOf('/'));
        if ((thePointer >= 0) && (thePointer < theNewFileName.Length) && (thePointer > thePathIndex))
        {
          theNewFileName = theNewFileName.Insert(thePointer, String.Format("_{0}", m_RoundCount));
        }
        else
        {
          theNewFileName = theNewFileName + String.Format("_{0}.", m_RoundCount);
        }

        SaveData(theNewFileName, true);

        m_Configuration.LastStoredData = theNewFileName;
      }

      // Referencing at end of round
      doReferencing();

      // Circle-test check writes four CAA files per round, named from the output file, or
      // circletestresult.dat when there is none, with the round and kind inserted. For round 1 of
      // Test.dat: Test_1_CenterDifference.dat, Test_1_ErrorInnerCircle.dat with the drill centers,
      // Test_1_ErrorOuterCircle.dat with the mill centers, and Test_1_Deviation.dat.
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        string theFileNameForLastMeasurements = m_Configuration.FileToSaveToWhenDone;
        if (String.IsNullOrEmpty(m_Configuration.FileToSaveToWhenDone))
        {
          theFileNameForLastMeasurements = "circletestresult.dat";
        }
        int thePointer = theFileNameForLastMeasurements.LastIndexOf('.');
        int thePathIndex = Math.Max(theFileNameForLastMeasurements.LastIndexOf('\\'), theFileNameForLastMeasurements.LastIndexOf('/'));
        string theFileCenterDifference;
        string theFileErrorMill;
        string theFileErrorDrill;
        string theFileDeviation;

        if ((thePointer >= 0) && (thePointer < theFileNameForLastMeasurements.Length) && (thePointer > thePathIndex))
        {
          theFileCenterDifference = theFileNameForLastMeasurements.Insert(thePointer, String.Format("_{0}_CenterDifference", m_RoundCount));
          theFileErrorDrill = theFileNameForLastMeasurements.Insert(thePointer, String.Format("_{0}_ErrorInnerCircle", m_RoundCount));
          theFileErrorMill = theFileNameForLastMeasurements.Insert(thePointer, String.Format("_{0}_ErrorOuterCircle", m_RoundCount));
          theFileDeviation = theFileNameForLastMeasurements.Insert(thePointer, String.Format("_{0}_Deviation", m_RoundCount));
        }
        else
        {
          theFileCenterDifference = String.Format("{0}_{1}_CenterDifference.dat", theFileNameForLastMeasurements, m_RoundCount);
          theFileErrorDrill = String.Format("{0}_{1}_ErrorInnerCircle.dat", theFileNameForLastMeasurements, m_RoundCount);
          theFileErrorMill = String.Format("{0}_{1}_ErrorOuterCircle.dat", theFileNameForLastMeasurements, m_RoundCount);
          theFileDeviation = String.Format("{0}_{1}_Deviation.dat", theFileNameForLastMeasurements, m_RoundCount);
        }

        CAAFileReaderWriter.SaveDataToFile(m_DataCenterDifferenceMillDrill, CAAFileType.CAA, theFileCenterDifference);
        m_Configuration.LastStoredCenterDifference = theFileCenterDifference;
        CAAFileReaderWriter.SaveDataToFile(m_DataCenterErrorDrill, CAAFileType.CAA, theFileErrorDrill);
        CAAFileReaderWriter.SaveDataToFile(m_DataCenterErrorMill, CAAFileType.CAA, theFileErrorMill);
        CAAFileReaderWriter.SaveDataToFile(m_DataDeviation, CAAFileType.CAA, theFileDeviation);

        // Fresh collections, so each file holds only one round's points.
        m_DataCenterErrorDrill = new CAAManagerData();
        m_DataCenterErrorMill = new CAAManagerData();
        m_DataCenterDifferenceMillDrill = new CAAManagerData();
        m_DataDeviation = new CAAManagerData();
      }
    }

    /// <summary>
    /// Re-references the axes selected by ModeOfReferencing; any other mode does nothing. Called
    /// during preparation and after every round.
    /// </summary>
    private void doReferencing()
    {
      switch (m_Configuration.ModeOfReferencing)
      {
        case ReferencingMode.REFERENCE_X_AFTER_EACH_ROUND:
          m_Pritalio.Movement.MoveAxisToReference(Axis.X);
          break;

        case ReferencingMode.REFERENCE_Y_AFTER_EACH_ROUND:
          m_Pritalio.Movement.MoveAxisToReference(Axis.Y);
          break;

        case ReferencingMode.REFERENCE_X_AND_Y_AFTER_EACH_ROUND:
          // Moves to a fixed position before referencing both axes.
          m_Pritalio.Movement.MoveAbs(10, 10);
          m_Pritalio.Movement.MoveAxisToReference(Axis.X);
          m_Pritalio.Movement.MoveAxisToReference(Axis.Y);
          break;
      }
    }

    /// <summary>
    /// The form enables or disables its controls from the running flag; without a form nothing
    /// happens.
    /// </summary>
    private void updateButtonAvailability()
    {
      if (m_Form != null)
      {
        m_Form.SetRunningState(m_IsScenarioRunning);
      }
    }

    /// <summary>
    /// Builds the status text: running state, round and point numbers shown one-based, the current
    /// target, the last measured difference, the total search count and the counters. In
    /// circle-test check it adds the size of the center-difference data. Round index 0 with two
    /// points done reads "Execution Round: 1; Point # 3;".
    /// </summary>
    private void writeCurrentState()
    {
      if (m_Form != null)
      {
        string stateMessage;
        if (m_IsScenarioRunning)
        {
          stateMessage = "Execution running.";
        }
        else
        {
          stateMessage = "Currently not executing.";
        }

        string currentPoint = string.Empty;

        if (m_CurrentPointToMeasure != null)
        {
          currentPoint = "Current Point to measure: " + m_CurrentPointToMeasure.ToString();
        }
        string lastCalculation = string.Empty;
        if (m_LastMeasuredDifference != null)
        {
          lastCalculation = "Last Measurement difference: " + m_LastMeasuredDifference.ToString();
        }

        string aDataData = string.Empty;
        if (m_DataCenterDifferenceMillDrill != null)
        {
          aDataData = String.Format("{0}DataCenterDifferenceMillDrill Size: {1}",
                                    Environment.NewLine,
                                    m_DataCenterDifferenceMillDrill.DataPointsSize);
        }

        string theState = String.Format("{1}{0}{2}{3}{0}{4}{0}{5}{0}{6}{7}",
                                        Environment.NewLine,
                                        stateMessage,
                                        String.Format("Execution Round: {0}; Point # {1};", m_RoundCount + 1, m_NumberOfPointsMeasured + 1),
                                        currentPoint,
                                        lastCalculation,
                                        String.Format(" Number Of Measurements Total: {0}", m_NumberOfMeasurements),
                                        String.Format(" No measurement possible: {0}; Centered: {1};MaxIterationReached: {2}", m_NumberOfPointsThatCouldNotBeMeasured, m_NumberOfValuesThatWerePerfectlyCentered, m_NumberOfTimesWhereIterationMaxReached),
                                        aDataData);
        m_Form.SetStateText(theState);
      }
    }
   /// <summary>
   /// Drills for one grid point. Circle-test drilling loads a dummy tool if none is loaded and
   /// drills one hole at the mirrored point. Position-check drilling drills
   /// NumberOfDrillPointsAroundCenter holes on a circle around the point. A drilling error sets
   /// doContinue to false and ends the round; a hole outside the working area only ends this point.
   /// </summary>
   [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private void drillHole(ref bool doContinue, SinglePointToMeasure aPoint)
    {
      // A spindle expected below 10000 stops the round instead of drilling.
      if (m_Pritalio.SpindleMotor.ExpectedMotorRotation < 10000)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, "Motor is not rotating. Aborting!", "Aborting.");
        doContinue = false;
        return;
      }

      //Load Dummy Tool if drilling for circle test
      if (Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST)
      {
        if (m_Pritalio.ToolController.CurrentlyLoadedTool == null)
        {
          // ActiveToolId is clamped at zero for the dummy tool's slot.
          m_Pritalio.ToolController.SetCurrentlyLoadedTool(Math.Max(m_Pritalio.ToolController.ActiveToolId, 0), new Common.DummyTools(Common.DummyTools.DummyToolTypes.SpiralDrill1_0, m_Pritalio));
        }

        Point2D aMeasuredPoint;
        if (!mirrorPoint(m_DoCircleTestMirrorForDrills, aPoint, out aMeasuredPoint))
        {
          doContinue = false;
          return;
        }

        Result theResult = m_Pritalio.Drilling.Drill(aMeasuredPoint);
        if (theResult != Result.OK)
        {
          UIHelper.ShowServiceInfo(m_Form, m_Form, "Error in Drilling occured. Aborting!", "Aborting");
          doContinue = false;
          return;
        }
      }
      else
      {
        //move around circle
        double theAngle = 2 * Math.PI / m_Configuration.NumberOfDrillPointsAroundCenter;

        // Holes are spaced evenly and start half a step in. Four holes on a 2 mm circle sit at 45,
        // 135, 225 and 315 degrees, 1 mm from the center, so the first is the center plus (0.707,
        // 0.707). Y mirroring turns all of them by 90 degrees.
        for (int i = 0; i < m_Configuration.NumberOfDrillPointsAroundCenter; i++)
        {
          Point2D theNewPointToMove = new Point2D();
          double theAngleToUse = (0.5 + i) * theAngle;
          if (m_Pritalio.MirroringAxis == MirroringAxisType.YAxis)
          {
            theAngleToUse += Math.PI / 2;
          }

          theNewPointToMove.X = aPoint.PointToMeasure_mm.X + 0.5 * m_Configuration.CircleDiameterOfDrillPointsAroundCenter * Math.Cos(theAngleToUse);
          theNewPointToMove.Y = aPoint.PointToMeasure_mm.Y + 0.5 * m_Configuration.CircleDiameterOfDrillPointsAroundCenter * Math.Sin(theAngleToUse);

          // Each hole is approached from the point's come-from offset before the move onto it.
          m_Pritalio.Movement.MoveAbs(theNewPointToMove.X + aPoint.PointToComeFrom_Difference_mm.X, theNewPointToMove.Y + aPoint.PointToComeFrom_Difference_mm.Y);
          m_Pritalio.Movement.MoveAbs(theNewPointToMove.X, theNewPointToMove.Y);

          if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theNewPointToMove))
          {
            return;
          }

          Result aResult = m_Pritalio.Drilling.Drill(theNewPointToMove);

          if (aResult != Result.OK)
          {
            UIHelper.ShowServiceInfo(m_Form, m_Form, "Error in Drilling occured. Aborting!", "Aborting");
            doContinue = false;
            return;
          }
        }
      }

      // The count runs over the whole run, not per round, because only initStatusValues resets it.
      // The extra hole is drilled when the count reaches 1, after the first grid point, or
      // NumberOfPointsX - 1 with Y mirroring.
      if (m_NumberOfValuesThatWerePerfectlyCentered < 0)
      {
        m_NumberOfValuesThatWerePerfectlyCentered = 0;
      }
      m_NumberOfValuesThatWerePerfectlyCentered++;

      if ((m_Pritalio.MirroringAxis == MirroringAxisType.YAxis && m_NumberOfValuesThatWerePerfectlyCentered == (m_Configuration.GridConfiguration.NumberOfPointsX - 1))
        || (m_Pritalio.MirroringAxis != MirroringAxisType.YAxis && m_NumberOfValuesThatWerePerfectlyCentered == 1))
      {
        // The extra hole sits half a grid step up and right of the point. Spacing 10 by 8 at (50,
        // 40) gives (55, 44), which is mirrored with the drill flag before drilling.
        SinglePointToMeasure theNewPoint = aPoint.DeepCopy();
        theNewPoint.PointToMeasure_mm = new Point2D(aPoint.PointToMeasure_mm.X + 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsX_mm, aPoint.PointToMeasure_mm.Y + 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsY_mm);

        Point2D aMeasuredPoint;
        if (!mirrorPoint(m_DoCircleTestMirrorForDrills, theNewPoint, out aMeasuredPoint))
        {
          doContinue = false;
          return;
        }

        Result theResult = m_Pritalio.Drilling.Drill(aMeasuredPoint);
        if (theResult != Result.OK)
        {
          UIHelper.ShowServiceInfo(m_Form, m_Form, "Error in Drilling occured. Aborting!", "Aborting");
          doContinue = false;
        }
      }
    }

   /// <summary>
   /// Mills one circle of CircleDiameter_mm around the grid point, mirrored with the milling flag.
   /// The cut starts at +X from the center, so center (20, 30) with diameter 4 starts at (22, 30).
   /// With an alignment, both the center and the start are transformed. The machine approaches the
   /// start, lowers the pen, runs an arc of -2π around the center and resets the pen. A failure
   /// stops the round; a center or start outside the working area only skips this point.
   /// </summary>
   [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private void millCircle(ref bool doContinue, SinglePointToMeasure aPoint)
    {
      if (m_Pritalio.SpindleMotor.ExpectedMotorRotation < 10000)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, "Motor is not rotating. Aborting!", "Aborting");
        doContinue = false;
        return;
      }

      Point2D theNewCentre;
      if (!mirrorPoint(m_DoCircleTestMirrorForMilling, aPoint, out theNewCentre))
      {
        doContinue = false;
        return;
      }

      Point2D theMoveToCenter = new Point2D(theNewCentre.X + 0.5 * m_Configuration.CircleDiameter_mm, theNewCentre.Y);

      //aligned
      if (m_TransformationForAlignment != null)
      {
        double aInX = theNewCentre.X;
        double anOutX = theNewCentre.X;
        double aInY = theNewCentre.Y;
        double anOutY = theNewCentre.Y;

        // The center and the start point are transformed separately; a failed transform of either
        // stops the round.
        if (m_TransformationForAlignment.Transform(ref aInX, ref aInY, ref anOutX, ref anOutY))
        {
          theNewCentre.X = anOutX;
          theNewCentre.Y = anOutY;
        }
        else
        {
          UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Alignment calculation for center failed!");
          doContinue = false;
          return;
        }
        aInX = theMoveToCenter.X;
        anOutX = theMoveToCenter.X;
        aInY = theMoveToCenter.Y;
        anOutY = theMoveToCenter.Y;

        if (m_TransformationForAlignment.Transform(ref aInX, ref aInY, ref anOutX, ref anOutY))
        {
          theMoveToCenter.X = anOutX;
          theMoveToCenter.Y = anOutY;
        }
        else
        {
          UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Alignment calculation failed!");
          doContinue = false;
          return;
        }
      }

      if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theMoveToCenter) ||
          !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theNewCentre))
      {
        return;
      }

      // A temporary point reuses moveToMeasurePoint, so the start is approached from the grid
      // point's come-from offset.
      SinglePointToMeasure newSinglePointToMeasure = new SinglePointToMeasure();
      newSinglePointToMeasure.PointToMeasure_mm = theMoveToCenter;
      newSinglePointToMeasure.PointToComeFrom_Difference_mm = aPoint.PointToComeFrom_Difference_mm;

      Result theResult = moveToMeasurePoint(newSinglePointToMeasure);
      if (theResult != Result.OK)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, "Error in move to circle start!");
        doContinue = false;
        return;
      }

      theResult = m_Pritalio.Pen.SetPenState(PenState.PEN_DOWN);
      if (theResult != Result.OK)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, "Error in moving pen down!");
        doContinue = false;
        return;
      }

      theResult = m_Pritalio.Movement.MoveArcAbsolute(theNewCentre.X, theNewCentre.Y, -2 * Math.PI);
      if (theResult != Result.OK)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, "Error in milling circle");
        doContinue = false;
        return;
      }

      theResult = m_Pritalio.Pen.SetPenState(PenState.NO_STATE);
      if (theResult != Result.OK)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, "Error in moving pen up");
        doContinue = false;
        return;
      }
    }

   /// <summary>
   /// Returns the point's coordinates as a new object, mirrored when theDoMirror is true, and
   /// leaves aPoint untouched. It returns false only when home mirroring is requested without a
   /// home position. Otherwise it returns true, even when no mirror line applies and the copy is
   /// unchanged.
   /// </summary>
   [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private bool mirrorPoint(bool theDoMirror, SinglePointToMeasure aPoint, out Point2D theNewCentre)
    {
      theNewCentre = new Point2D();
      aPoint.PointToMeasure_mm.CopyValuesTo(ref theNewCentre);

      if (!theDoMirror)
      {
        return true;
      }

      Point2D firstPoint = null;
      Point2D secondPoint = null;
      double m = 0.0;

      if (m_Configuration.MirrorCircleCoordinatesOnHomeAxis)
      {
        if (m_Pritalio.PritalioSettings.HomePosition_mm == null)
        {
          UIHelper.ShowServiceInfo(m_Form, m_Form, "Home Position not defined! Aborting!");
          return false;
        }

        // Home mirroring reflects across a line through the home position. With the X mirroring
        // axis it reflects Y, so home Y 100 turns Y 30 into 170; otherwise it reflects X the same
        // way.
        if (m_Pritalio.MirroringAxis == MirroringAxisType.XAxis)
        {
          theNewCentre.X = aPoint.PointToMeasure_mm.X;
          theNewCentre.Y = aPoint.PointToMeasure_mm.Y + 2 * (m_Pritalio.PritalioSettings.HomePosition_mm.Y - aPoint.PointToMeasure_mm.Y);
        }
        else
        {
          theNewCentre.Y = aPoint.PointToMeasure_mm.Y;
          theNewCentre.X = aPoint.PointToMeasure_mm.X + 2 * (m_Pritalio.PritalioSettings.HomePosition_mm.X - aPoint.PointToMeasure_mm.X);
        }

        return true;
      }

      Rect2D theSoftFrame = m_Pritalio.PritalioSettings.SoftFrame_mm;
      // The two configured points define the mirror line only when the first lies inside the soft
      // frame; otherwise the point is returned unchanged.
      if (theSoftFrame.IsInside(m_Configuration.MirroringAxis1stPoint))
      {
        firstPoint = m_Configuration.MirroringAxis1stPoint;
        secondPoint = m_Configuration.MirroringAxis2ndPoint;

        //Calculate slope
        if (Math.Abs(firstPoint.X - secondPoint.X) > 0.001)
        {
          m = (firstPoint.Y - secondPoint.Y) / (firstPoint.X - secondPoint.X);
        }
        else
        {
          m = 0.0;
        }
      }

      //aMirror_axis = 1St and second of Point defined.
      if (firstPoint != null && secondPoint != null)
      {
        Point2D aPerpendicularPoint = new Point2D();

        // The reflection takes the foot of the perpendicular from the point to the line and
        // returns twice the foot minus the point. For the line through (0, 0) and (10, 10), m = 1
        // and q = 0, and point (2, 0) gives p = 2, foot (1, 1) and result (0, 2). A vertical line
        // x = 50 maps (30, 10) to (70, 10).
        if (m != 0.0 || Math.Abs(firstPoint.X - secondPoint.X) <= 0.001)
        {
          //Clearance from horizontal to vertical axis

          if (Math.Abs(firstPoint.X - secondPoint.X) <= 0.001) //Vertical Line
          {
            aPerpendicularPoint.X = firstPoint.X;
            aPerpendicularPoint.Y = theNewCentre.Y;
          }
          else
          {
            //Equation: Object-Y=m x Object-X +q
            //Equation: Mirror-Y=-(1/m) x Object-X +p
            //Intersection where Object-Y=Mirror-Y
            //==> Intersection-X= m x (p-q) /(1+m^2)
            //where q = Mirror-Y-Coordinate if Object-X =0
            //and p= Mirror-Y Coordinate if Mirror-X=0

            double q = secondPoint.Y - (m * secondPoint.X);
            double p = theNewCentre.Y + (theNewCentre.X / m);

            aPerpendicularPoint.X = (m * (p - q)) / (1 + (Math.Pow(m, 2)));
            aPerpendicularPoint.Y = m * aPerpendicularPoint.X + q;
          }
        }
        else
        {
          //Horizontal Line
          aPerpendicularPoint.X = theNewCentre.X;
          aPerpendicularPoint.Y = firstPoint.Y;
        }

        theNewCentre.X = 2 * aPerpendicularPoint.X - theNewCentre.X;
        theNewCentre.Y = 2 * aPerpendicularPoint.Y - theNewCentre.Y;
      }

      return true;
    }
    #region measurement
   /// <summary>
   /// Measures one point, handing CIRCLETEST_CHECK to measureForCircleTest. Other modes center the
   /// camera on the fiducial from the current head position, let checkValidity handle misses and
   /// outliers, and append the result. A miss appends the fixed pair 9999, 9999, counts the point
   /// as not measurable and returns no data point, so the sliding list in RunScenario is not
   /// changed.
   /// </summary>
   [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private void measureValue(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, Point2D theOriginalPoint, out CAADataPoint theResult)
    {
      theResult = null;
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        measureForCircleTest(ref doContinue, aPoint, thePreviousResults, theOriginalPoint, out theResult);
        return;
      }

      bool isMaxIterationReached;
      bool isPerfectlyCentered;

      bool ignoreNotFound = m_Configuration.IgnoreNotFound;

      Point2D aMeasuredPoint_mm = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);

      bool isFiducialFound = MoveFiducialToCenterAndMeasure(aPoint, ref aMeasuredPoint_mm, 1, ref doContinue, out isMaxIterationReached, out isPerfectlyCentered, thePreviousResults);
      // checkValidity can update aMeasuredPoint_mm in place on a retry, and can turn a miss into a
      // found value or the reverse, so the flags are read only after it.
      checkValidity(ref doContinue, aPoint, thePreviousResults, aMeasuredPoint_mm, ref isMaxIterationReached, ref isPerfectlyCentered, ref ignoreNotFound, ref isFiducialFound);

      if (isFiducialFound)
      {
        if (theOriginalPoint != null)
        {
          Point2D theDelta = theOriginalPoint - aPoint.PointToMeasure_mm;
          Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
          aMeasuredPoint_mm += theDelta;
          theOriginalPoint = null;
        }

        // The data point pairs the target with the measured position; its deltas feed the
        // tolerance check and the search-region shift for later points.
        theResult = new CAADataPoint(aPoint.PointToMeasure_mm, aMeasuredPoint_mm);

        if (isMaxIterationReached)
        {
          m_NumberOfTimesWhereIterationMaxReached++;
        }
        if (isPerfectlyCentered)
        {
          m_NumberOfValuesThatWerePerfectlyCentered++;
        }
      }
      else
      {
        m_NumberOfPointsThatCouldNotBeMeasured++;
        aMeasuredPoint_mm = new Point2D(9999, 9999);
        m_LastMeasuredDifference = new Point2D(9999, 9999);

        if (theOriginalPoint != null)
        {
          Point2D theDelta = theOriginalPoint - aPoint.PointToMeasure_mm;
          Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
          aMeasuredPoint_mm += theDelta;
          theOriginalPoint = null;
        }
      }

      if (theOriginalPoint != null)
      {
        Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
      }

      aPoint.MeasuredValues.Add(aMeasuredPoint_mm);
    }

   /// <summary>
   /// Measures a circle-test point. The inner, drill, circle is centered as in other modes, then
   /// the outer, mill, circle is searched once from that camera position without moving. Samples
   /// are repeated up to MinNumberOfMeasurements and reduced by median. One median entry of each
   /// kind goes into the drill, mill and center-difference data, and one deviation entry per sample
   /// into the deviation data.
   /// </summary>
   [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private void measureForCircleTest(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, Point2D theOriginalPoint, out CAADataPoint theResult)
    {
      List<CAADataPoint> theCenterDifferencePoints = new List<CAADataPoint>();
      List<CAADataPoint> theDrillPoints = new List<CAADataPoint>();
      List<CAADataPoint> theMillPoints = new List<CAADataPoint>();

      // The sample target and the failure limit are both at least 1. The loop stops at enough
      // samples, after more failed attempts than that limit, or after two failures with no sample
      // at all. With MinNumberOfMeasurements 3, two early misses end it, while one success
      // followed by misses allows up to four misses.
      int aMinNumberOfMeasurements = Math.Max(1, m_Configuration.MinNumberOfMeasurements);
      bool isMaxIterationReached = false;
      bool isPerfectlyCentered = false;
      bool ignoreNotFound = m_Configuration.IgnoreNotFound;
      int maxLoopsToAvoidEndless = Math.Max(1, m_Configuration.MinNumberOfMeasurements);
      int loopCount = 0;

      while ((theCenterDifferencePoints.Count < aMinNumberOfMeasurements) &&
             (loopCount <= maxLoopsToAvoidEndless) &&
             //If not one measurement is found do only loop 2 times
             ((loopCount < 2) || (theCenterDifferencePoints.Count > 0)))
      {
        Point3D theCamPosition;
        // Each attempt starts from the camera's physical position.
        m_Pritalio.Head.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Physical, out theCamPosition);
        Point2D aMeasuredPoint_mm = new Point2D(theCamPosition.X, theCamPosition.Y);
        bool isFiducialFound = MoveFiducialToCenterAndMeasure(aPoint, ref aMeasuredPoint_mm, 1, ref doContinue, out isMaxIterationReached, out isPerfectlyCentered, thePreviousResults);
        checkValidity(ref doContinue, aPoint, thePreviousResults, aMeasuredPoint_mm, ref isMaxIterationReached, ref isPerfectlyCentered, ref ignoreNotFound, ref isFiducialFound);
        if (isFiducialFound)
        {
          CAADataPoint theCenterDifferenceEntry = new CAADataPoint();
          theCenterDifferenceEntry.X_mm = aPoint.PointToMeasure_mm.X;
          theCenterDifferenceEntry.Y_mm = aPoint.PointToMeasure_mm.Y;
          theCenterDifferenceEntry.XNew_mm = 9999;
          theCenterDifferenceEntry.YNew_mm = 9999;
          theCenterDifferenceEntry.RecalcLengthAndAngle();

          CAADataPoint theDrillPointEntry = (CAADataPoint)theCenterDifferenceEntry.DeepCopy();
          CAADataPoint theMillPointEntry = (CAADataPoint)theCenterDifferenceEntry.DeepCopy();

          double theDeltaXFromPulledPointToReal = aMeasuredPoint_mm.X - aPoint.PointToMeasure_mm.X;
          double theDeltaYFromPulledPointToReal = aMeasuredPoint_mm.Y - aPoint.PointToMeasure_mm.Y;

          //Search the outer circle
          m_Pritalio.Camera.SetFiducialCircle(m_Configuration.DiameterOuterCircle_mm);
          // Switches the camera to the outer circle size, plus or minus the tolerance;
          // MoveFiducialToCenterAndMeasure switches back to the inner size at the start of the
          // next attempt.
          m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = m_Configuration.DiameterOuterCircle_mm - Math.Abs(m_Configuration.MinDiameterTolerance_mm);
          m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = m_Configuration.DiameterOuterCircle_mm + Math.Abs(m_Configuration.MinDiameterTolerance_mm);
          m_Pritalio.Camera.SetFiducialValues();

          // Only one search is allowed for the outer circle; the configured try count is restored
          // right after.
          int theOldNumberOfTries = m_Configuration.NumberOfTriesForFindFiducial;
          m_Configuration.NumberOfTriesForFindFiducial = 1;
          double theDistanceOuterX;
          double theDistanceOuterY;
          bool isOuterCircleFound = searchTheFiducialWithRetrying(ref doContinue, out theDistanceOuterX, out theDistanceOuterY, thePreviousResults);
          m_Configuration.NumberOfTriesForFindFiducial = theOldNumberOfTries;

          theDrillPointEntry.XNew_mm = aMeasuredPoint_mm.X;
          theDrillPointEntry.YNew_mm = aMeasuredPoint_mm.Y;

          if (isOuterCircleFound)
          {
            Result theHeadPositionResult = m_Pritalio.Head.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Physical, out theCamPosition);
            if (theHeadPositionResult != Result.OK || theCamPosition == null)
            {
              loopCount++;
            }
            else
            {
              Point2D theOuterCenter = new Point2D(theCamPosition.X, theCamPosition.Y);
              theOuterCenter += new Point2D(theDistanceOuterX, theDistanceOuterY);
              double theDeltaOuterXFromPulledPointToReal = theOuterCenter.X - aPoint.PointToMeasure_mm.X;
              double theDeltaOuterYFromPulledPointToReal = theOuterCenter.Y - aPoint.PointToMeasure_mm.Y;

              // The three entries of one sample are the drill entry at the inner center, the mill
              // entry at the outer center, and the center difference: the target shifted by outer
              // minus inner. Target (10, 10) with inner (10.02, 9.99) and outer (10.05, 10.01)
              // gives drill (10.02, 9.99), mill (10.05, 10.01) and center difference (10.03,
              // 10.02).
              theMillPointEntry.XNew_mm = aMeasuredPoint_mm.X + theDeltaOuterXFromPulledPointToReal - theDeltaXFromPulledPointToReal;
              theMillPointEntry.YNew_mm = aMeasuredPoint_mm.Y + theDeltaOuterYFromPulledPointToReal - theDeltaYFromPulledPointToReal;
              theCenterDifferenceEntry.XNew_mm = aPoint.PointToMeasure_mm.X + theDeltaOuterXFromPulledPointToReal - theDeltaXFromPulledPointToReal;
              theCenterDifferenceEntry.YNew_mm = aPoint.PointToMeasure_mm.Y + theDeltaOuterYFromPulledPointToReal - theDeltaYFromPulledPointToReal;

              theCenterDifferencePoints.Add(theCenterDifferenceEntry);
              theDrillPoints.Add(theDrillPointEntry);
              theMillPoints.Add(theMillPointEntry);
            }
          }
          else
          {
            loopCount++;
          }
        }
        else
        {
          loopCount++;
        }
      }

      //Calculate Median
      CAADataPoint theCenterDifferenceEntryMedian = new CAADataPoint();
      theCenterDifferenceEntryMedian.X_mm = aPoint.PointToMeasure_mm.X;
      theCenterDifferenceEntryMedian.Y_mm = aPoint.PointToMeasure_mm.Y;
      theCenterDifferenceEntryMedian.XNew_mm = 9999;
      theCenterDifferenceEntryMedian.YNew_mm = 9999;
      theCenterDifferenceEntryMedian.RecalcLengthAndAngle();
      CAADataPoint theDrillPointEntryMedian = (CAADataPoint)theCenterDifferenceEntryMedian.DeepCopy();
      CAADataPoint theMillPointEntryMedian = (CAADataPoint)theCenterDifferenceEntryMedian.DeepCopy();
      Point2D theMeasuredCenter;
      // Fewer samples than required count as a failed point even when some were taken; the median
      // entries then keep XNew and YNew at 9999.
      bool foundSomething = theCenterDifferencePoints.Count >= aMinNumberOfMeasurements;
      if (foundSomething)
      {
        List<double> theXValues = new List<double>();
        List<double> theYValues = new List<double>();

        foreach (CAADataPoint aDataPoint in theCenterDifferencePoints)
        {
          theXValues.Add(aDataPoint.XNew_mm);
          theYValues.Add(aDataPoint.YNew_mm);
        }

        // Each coordinate is reduced separately with GetMedian, so the median X and Y can come
        // from different samples.
        double newX = PritalioUtility.GetMedian(theXValues.ToArray());
        double newY = PritalioUtility.GetMedian(theYValues.ToArray());

        theXValues = new List<double>();
        theYValues = new List<double>();

        foreach (CAADataPoint aDataPoint in theDrillPoints)
        {
          theXValues.Add(aDataPoint.XNew_mm);
          theYValues.Add(aDataPoint.YNew_mm);
        }

        double newDrillX = PritalioUtility.GetMedian(theXValues.ToArray());
        double newDrillY = PritalioUtility.GetMedian(theYValues.ToArray());

        theXValues = new List<double>();
        theYValues = new List<double>();

        foreach (CAADataPoint aDataPoint in theMillPoints)
        {
          theXValues.Add(aDataPoint.XNew_mm);
          theYValues.Add(aDataPoint.YNew_mm);
        }

        double newMillX = PritalioUtility.GetMedian(theXValues.ToArray());
        double newMillY = PritalioUtility.GetMedian(theYValues.ToArray());

        theCenterDifferenceEntryMedian.XNew_mm = newX;
        theCenterDifferenceEntryMedian.YNew_mm = newY;
        theDrillPointEntryMedian.XNew_mm = newDrillX;
        theDrillPointEntryMedian.YNew_mm = newDrillY;
        theMillPointEntryMedian.XNew_mm = newMillX;
        theMillPointEntryMedian.YNew_mm = newMillY;

        //Corrector difference from Median
        if (theOriginalPoint != null)
        {
          // With an alignment the target was moved, so the difference back to the original is
          // added to every entry, and results are reported around the unaligned target. Original
          // (10, 10) measured at transformed target (10.3, 9.8) adds (-0.3, 0.2) to all
          // coordinates. The point's target is restored at the same time.
          Point2D theDelta = theOriginalPoint - aPoint.PointToMeasure_mm;
          Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
          theDrillPointEntryMedian.X_mm += theDelta.X;
          theDrillPointEntryMedian.Y_mm += theDelta.Y;
          theDrillPointEntryMedian.XNew_mm += theDelta.X;
          theDrillPointEntryMedian.YNew_mm += theDelta.Y;
          theMillPointEntryMedian.X_mm += theDelta.X;
          theMillPointEntryMedian.Y_mm += theDelta.Y;
          theMillPointEntryMedian.XNew_mm += theDelta.X;
          theMillPointEntryMedian.YNew_mm += theDelta.Y;
          theCenterDifferenceEntryMedian.X_mm += theDelta.X;
          theCenterDifferenceEntryMedian.Y_mm += theDelta.Y;
          theCenterDifferenceEntryMedian.XNew_mm += theDelta.X;
          theCenterDifferenceEntryMedian.YNew_mm += theDelta.Y;

          foreach (CAADataPoint theEntries in theCenterDifferencePoints)
          {
            theEntries.X_mm += theDelta.X;
            theEntries.Y_mm += theDelta.Y;
            theEntries.XNew_mm += theDelta.X;
            theEntries.YNew_mm += theDelta.Y;
          }

          theOriginalPoint = null;
        }
        theMeasuredCenter = new Point2D(theCenterDifferenceEntryMedian.XNew_mm, theCenterDifferenceEntryMedian.YNew_mm);

        // The flags come from the last sample's centering only.
        if (isMaxIterationReached)
        {
          m_NumberOfTimesWhereIterationMaxReached++;
        }
        if (isPerfectlyCentered)
        {
          m_NumberOfValuesThatWerePerfectlyCentered++;
        }
      }
      else
      {
        m_NumberOfPointsThatCouldNotBeMeasured++;
        theMeasuredCenter = new Point2D(9999, 9999);

        m_LastMeasuredDifference = new Point2D(9999, 9999);

        // Only the target coordinates are shifted here, so the 9999 values stay as they are.
        if (theOriginalPoint != null)
        {
          Point2D theDelta = theOriginalPoint - aPoint.PointToMeasure_mm;
          Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
          theDrillPointEntryMedian.X_mm += theDelta.X;
          theDrillPointEntryMedian.Y_mm += theDelta.Y;
          theMillPointEntryMedian.X_mm += theDelta.X;
          theMillPointEntryMedian.Y_mm += theDelta.Y;
          theCenterDifferenceEntryMedian.X_mm += theDelta.X;
          theCenterDifferenceEntryMedian.Y_mm += theDelta.Y;

          foreach (CAADataPoint theEntries in theCenterDifferencePoints)
          {
            theEntries.X_mm += theDelta.X;
            theEntries.Y_mm += theDelta.Y;
          }

          theOriginalPoint = null;
        }
      }

      if (theOriginalPoint != null)
      {
        Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
      }

      // The point's stored value and the returned data point use the median center difference, not
      // a raw camera position.
      theResult = new CAADataPoint(aPoint.PointToMeasure_mm, theMeasuredCenter);
      aPoint.MeasuredValues.Add(theMeasuredCenter);

      theCenterDifferenceEntryMedian.RecalcLengthAndAngle();
      theDrillPointEntryMedian.RecalcLengthAndAngle();
      theMillPointEntryMedian.RecalcLengthAndAngle();

      m_DataCenterDifferenceMillDrill.AddDataPoint(theCenterDifferenceEntryMedian);
      m_DataCenterErrorDrill.AddDataPoint(theDrillPointEntryMedian);
      m_DataCenterErrorMill.AddDataPoint(theMillPointEntryMedian);

      // Each sample becomes one deviation entry at the median target, displaced by that sample's
      // offset from the median.
      foreach (CAADataPoint aCenterDifferencePoint in theCenterDifferencePoints)
      {
        m_DataDeviation.AddDataPoint(new CAADataPoint(new Point2D(theCenterDifferenceEntryMedian.X_mm, theCenterDifferenceEntryMedian.Y_mm), new Point2D(theCenterDifferenceEntryMedian.X_mm + aCenterDifferencePoint.XNew_mm - theCenterDifferenceEntryMedian.XNew_mm, theCenterDifferenceEntryMedian.Y_mm + aCenterDifferencePoint.YNew_mm - theCenterDifferenceEntryMedian.YNew_mm)));
      }
    }

   /// <summary>
   /// Resolves a missing or outlying measurement with the user, unless IgnoreNotFound is
   /// configured. A value is outlying when its difference to the target departs from the newest
   /// previous result's difference by more than ToleranceToPreviousMeasuredValue_mm on an axis
   /// whose tolerance is positive. Tolerance 0.05 with a previous X difference of 0.10 and a new
   /// one of 0.18 gives 0.08, which is out of range.
   /// </summary>
   [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "GALDELIO.Core.UI.InformationalForm.#ShowInfo(System.String,System.String,System.Char,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon,System.Drawing.Image)")]
    private void checkValidity(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, Point2D aMeasuredPoint_mm, ref bool isMaxIterationReached, ref bool isPerfectlyCentered, ref bool isIgnoreNotFound, ref bool aIsFiducialFound)
    {
      if (isIgnoreNotFound)
      {
        return;
      }
      bool isOutOfRange = false;

      Point2D theLastDeltaFromCenter = new Point2D(-9999, -9999);
      Point2D theNewDeltaFromCenter = new Point2D(9999, 9999);

      //Get the previous Measurements

      if (thePreviousResults != null)
      {
        if (thePreviousResults.Count > 0)
        {
          //Check if delta is above tolerances:
          theNewDeltaFromCenter = aMeasuredPoint_mm - aPoint.PointToMeasure_mm;

          theLastDeltaFromCenter = new Point2D(thePreviousResults[thePreviousResults.Count - 1].DeltaX_mm, thePreviousResults[thePreviousResults.Count - 1].DeltaY_mm);

          if (m_Configuration.ToleranceToPreviousMeasuredValue_mm.X > 0)
          {
            isOutOfRange = isOutOfRange || Math.Abs(theNewDeltaFromCenter.X - theLastDeltaFromCenter.X) > m_Configuration.ToleranceToPreviousMeasuredValue_mm.X;
          }

          if (m_Configuration.ToleranceToPreviousMeasuredValue_mm.Y > 0)
          {
            isOutOfRange = isOutOfRange || Math.Abs(theNewDeltaFromCenter.Y - theLastDeltaFromCenter.Y) > m_Configuration.ToleranceToPreviousMeasuredValue_mm.Y;
          }
        }
      }

      while (isIgnoreNotFound == false && (aIsFiducialFound == false || isOutOfRange))

      {
        string thePossibleReason;
        if (!aIsFiducialFound)
        {
          thePossibleReason = "No Fiducial found.";
        }
        else
        {
          thePossibleReason = "Fiducial out of range. Not close enough to previous measured value.";
          thePossibleReason = thePossibleReason + String.Format("{0} Delta for previous point: {1} {0} Delta for current point {2}",
                                                                Environment.NewLine,
                                                                theLastDeltaFromCenter,
                                                                theNewDeltaFromCenter);
        }
        thePossibleReason = thePossibleReason + Environment.NewLine;
        thePossibleReason = thePossibleReason + "Press ABORT to stop measuring.";
        thePossibleReason = thePossibleReason + Environment.NewLine;
        thePossibleReason = thePossibleReason + "Press RETRY to measure again.";
        thePossibleReason = thePossibleReason + Environment.NewLine;
        thePossibleReason = thePossibleReason + "Press IGNORE to continue with next point. Value will then be added as Out of Range";

        DialogResult theMessageFiducialOutOfRange = UIHelper.ShowServiceMessageBox(m_Form,
                                                                   m_Form,
                                                                   thePossibleReason,
                                                                   "Fiducial Search",
                                                                   MessageBoxButtons.AbortRetryIgnore,
                                                                   MessageBoxIcon.Question);

        // Abort stops the run through StopStep and marks the value not found. Retry measures again
        // from the last position and copies a found result into aMeasuredPoint_mm in place; the
        // caller sees it because it holds the same object. Ignore keeps the found flag as it is
        // and leaves the loop.
        if (theMessageFiducialOutOfRange == DialogResult.Abort)
        {
          StopStep();
          isIgnoreNotFound = true;
          aIsFiducialFound = false;
        }
        else if (theMessageFiducialOutOfRange == DialogResult.Retry)
        {
          Point2D aRetryPoint = new Point2D(aMeasuredPoint_mm);
          aIsFiducialFound = MoveFiducialToCenterAndMeasure(aPoint, ref aRetryPoint, 1, ref doContinue, out isMaxIterationReached, out isPerfectlyCentered, thePreviousResults);
          if (aIsFiducialFound)
          {
            Point2D.DeepCopyValues(aRetryPoint, aMeasuredPoint_mm);
          }
        }
        else//ignore
        {
          isIgnoreNotFound = true;
        }
      }
    }

    /// <summary>
    /// Approaches the target from target plus the come-from offset when both offset components
    /// exceed 0.001 in size; otherwise it moves home first. Target (50, 40) with offset (-2, -2)
    /// goes to (48, 38) and then to (50, 40). CIRCLETEST_CHECK positions the camera, other modes
    /// the head. A failed approach is returned without the final move.
    /// </summary>
    private Result moveToMeasurePoint(SinglePointToMeasure thePoint)
    {
      Result theMoveResult;
      Point2D thePointToMove = thePoint.PointToMeasure_mm;

      if (thePoint.PointToComeFrom_Difference_mm != null && Math.Abs(thePoint.PointToComeFrom_Difference_mm.X) > 0.001 && Math.Abs(thePoint.PointToComeFrom_Difference_mm.Y) > 0.001)
      {
        if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
        {
          theMoveResult = m_Pritalio.Camera.MoveCameraToPosition(thePointToMove + thePoint.PointToComeFrom_Difference_mm);
        }
        else
        {
          theMoveResult = m_Pritalio.Movement.MoveAbs(thePointToMove + thePoint.PointToComeFrom_Difference_mm);
        }
      }
      else
      {
        theMoveResult = m_Pritalio.Movement.MoveToHome();
      }

      if (theMoveResult != Result.OK)
      {
        return theMoveResult;
      }

      //Move to position
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        theMoveResult = m_Pritalio.Camera.MoveCameraToPosition(thePointToMove);
      }
      else
      {
        theMoveResult = m_Pritalio.Movement.MoveAbs(thePointToMove);
      }

      return theMoveResult;
    }




    /// <summary>
    /// Centers the camera on the fiducial step by step and returns the fiducial's machine position
    /// in theMeasuredPoint_mm. Each pass searches, adds the found offset to the current position
    /// and records the difference to the target. A pass stops when the offset is within
    /// AcceptableDistanceToCenter_mm, when a positive MaximumNumberOfTries is reached, or when a
    /// move fails. Otherwise it moves onto the estimate and calls itself with theIteration + 1.
    /// Only a failed search or head-position query in the first pass returns false.
    /// </summary>
    private bool MoveFiducialToCenterAndMeasure(SinglePointToMeasure theCurrentPoint, ref Point2D theMeasuredPoint_mm, int theIteration, ref bool doContinue, out bool isMaxIterationReached, out bool isPerfectlyCentered, List<CAADataPoint> thePreviousResults)
    {
      isPerfectlyCentered = false;
      isMaxIterationReached = false;

      writeCurrentState();

      //Build new Fiducial from Diameters
      double theFiducialSizeToUse = -1;
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        theFiducialSizeToUse = m_Configuration.DiameterInnerCircle_mm;
      }
      else
      {
        theFiducialSizeToUse = m_Configuration.CircleDiameter_mm;
      }


      // A diameter of zero or less leaves the camera's current fiducial settings.
      if (theFiducialSizeToUse > 0)
      {
        m_Pritalio.Camera.SetFiducialCircle(theFiducialSizeToUse);
        m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = theFiducialSizeToUse - Math.Abs(m_Configuration.MinDiameterTolerance_mm);
        m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = theFiducialSizeToUse + Math.Abs(m_Configuration.MinDiameterTolerance_mm);
        m_Pritalio.Camera.SetFiducialValues();
      }

      Func<Point2D, Result> aMovementFunction = m_Pritalio.Movement.MoveAbs;
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        aMovementFunction = m_Pritalio.Camera.MoveCameraToPosition;
      }

      //Wait Here.
      if (m_Configuration.WaitBeforeMeasuring_s > 0)
      {
        // Blocks the calling thread for the configured settle time.
        System.Threading.Thread.Sleep((int)(1000 * (m_Configuration.WaitBeforeMeasuring_s)));
      }

      double aDistanceFromCenterX;
      double aDistanceFromCenterY;
      bool isFiducalFound = searchTheFiducialWithRetrying(ref doContinue, out aDistanceFromCenterX, out aDistanceFromCenterY, thePreviousResults);

      if (!isFiducalFound)
      {
        return false;
      }

      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
      {
        Point3D aMeasuredPoint3DPoint;
        Result theResultHeadPos = m_Pritalio.Head.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Physical, out aMeasuredPoint3DPoint);
        if (theResultHeadPos != Result.OK || aMeasuredPoint3DPoint == null)
        {
          theMeasuredPoint_mm = new Point2D(-9999, -9999);
          return false;
        }

        theMeasuredPoint_mm = new Point2D(aMeasuredPoint3DPoint.X, aMeasuredPoint3DPoint.Y);
      }
      else
      {
        theMeasuredPoint_mm = m_Pritalio.Movement.CurrentPosition_mm.ToPoint2D();
      }

      theMeasuredPoint_mm = theMeasuredPoint_mm + new Point2D(aDistanceFromCenterX, aDistanceFromCenterY);
      m_LastMeasuredDifference = theMeasuredPoint_mm - theCurrentPoint.PointToMeasure_mm;

      // Compared as squares: limit 0.01 with offset (0.006, 0.007) gives 0.000085, below 0.0001,
      // so the point counts as centered.
      if (Math.Pow(aDistanceFromCenterX, 2) + Math.Pow(aDistanceFromCenterY, 2) <= Math.Pow(m_Configuration.AcceptableDistanceToCenter_mm, 2))
      {
        //fiducial is centered
        isPerfectlyCentered = true;
        return true;
      }

      // MaximumNumberOfTries 3 lets passes 1 and 2 move and retry, and stops at pass 3; zero or
      // less means no pass limit.
      if (m_Configuration.MaximumNumberOfTries > 0 && m_Configuration.MaximumNumberOfTries <= theIteration)
      {
        //maximum number of iterations reached
        isMaxIterationReached = true;
        return true;
      }

      //I can come to position rather then use difference because of spindleCalibration
      Result theMoveResult;
      // The approach rule here differs from moveToMeasurePoint's. The offset is used when both
      // components are zero or more; home is used when either is negative or the offset is null.
      if (theCurrentPoint.PointToComeFrom_Difference_mm != null && theCurrentPoint.PointToComeFrom_Difference_mm.X >= 0 && theCurrentPoint.PointToComeFrom_Difference_mm.Y >= 0)
      {
        theMoveResult = aMovementFunction(theMeasuredPoint_mm + theCurrentPoint.PointToComeFrom_Difference_mm);
      }
      else
      {
        theMoveResult = m_Pritalio.Movement.MoveToHome();
      }

      // A failed move still returns true with this pass's estimate.
      if (theMoveResult != Result.OK)
      {
        return true;
      }

      theMoveResult = aMovementFunction(theMeasuredPoint_mm);

      if (theMoveResult != Result.OK)
      {
        return true;
      }

      Point2D aNewPoint = new Point2D(theMeasuredPoint_mm);

      // The deeper pass overwrites the out flags. Its estimate replaces this one only when it
      // found the fiducial, and it is copied into the caller's object in place.
      if (MoveFiducialToCenterAndMeasure(theCurrentPoint, ref aNewPoint, theIteration + 1, ref doContinue, out isMaxIterationReached, out isPerfectlyCentered, thePreviousResults))
      {
        Point2D.DeepCopyValues(aNewPoint, theMeasuredPoint_mm);
      }


      return true;
    }

    /// <summary>
    /// Searches without moving the camera, up to NumberOfTriesForFindFiducial times with the settle
    /// wait between tries; a count of 1 or less means one search. The offsets returned come from
    /// the last try, and it returns true only when that try succeeded and both camera result codes
    /// are zero.
    /// </summary>
    private bool searchTheFiducialWithRetrying(ref bool doContinue, out double aDistanceFromCenterX, out double aDistanceFromCenterY, List<CAADataPoint> thePreviousResults)
    {
      int aFunctionResult;
      int aResultFiguresFound;

      bool isSuccesFulSearch = findFiducialAndCheckDistance(out aFunctionResult, out aResultFiguresFound, out aDistanceFromCenterX, out aDistanceFromCenterY, thePreviousResults);

      //if Point is not found, move a bit and retry without moving the camera. If fiducial is found, re-measure.
      if (!isSuccesFulSearch)
      {
        for (int i = 2; i <= m_Configuration.NumberOfTriesForFindFiducial && !isSuccesFulSearch; i++)
        {
          writeCurrentState();

          //Wait Here.
          if (m_Configuration.WaitBeforeMeasuring_s > 0)
          {
            System.Threading.Thread.Sleep((int)(1000 * (m_Configuration.WaitBeforeMeasuring_s)));
          }

          isSuccesFulSearch = findFiducialAndCheckDistance(out aFunctionResult, out aResultFiguresFound, out aDistanceFromCenterX, out aDistanceFromCenterY, thePreviousResults);
        }
      }

      // A camera error from FindFiducials is shown unless SilentMode is set; Cancel clears
      // doContinue, so the round stops after this point.
      if (aFunctionResult != 0)
      {
        //Measurement failed
        if (!m_Configuration.SilentMode)
        {
          DialogResult theMessageFiducialNotFound = UIHelper.ShowServiceMessageBox(m_Form,
                                                                                   m_Form,
                                                                                   String.Format(" Find Fiducials failed! {0}{0}{1}{0}{0}{2}",
                                                                                                 Environment.NewLine,
                                                                                                 QL_LibWrapper.TranslateErrorCodeToString(aFunctionResult),
                                                                                                 "Press OK to continue and Cancel to stop"),
                                                                                   "Fiducial not found",
                                                                                   MessageBoxButtons.OKCancel,
                                                                                   MessageBoxIcon.Question);
          if (theMessageFiducialNotFound == DialogResult.Cancel)
          {
            doContinue = false;
          }
        }

        return false;
      }

      if (!isSuccesFulSearch)
      {
        //Fiducial Search not fine=>Measurement failed or no fiducial found!
        return false;
      }

      // aResultFiguresFound holds the GetSearchResult code of the last try.
      if (aResultFiguresFound != 0)
      {
        //Measurement failed or no fiducial found!
        return false;
      }

      return true;
    }

    /// <summary>
    /// Runs one camera search and decides whether it counts. The configured region of interest is
    /// copied and shifted by the mean difference of the previous results. Deltas (0.1, 0), (0.2, 0)
    /// and (0.3, 0.3) give (0.2, 0.1), so an X range of 0 to 5 becomes 0.2 to 5.2. Success needs a
    /// zero FindFiducials code and at least one find. With MaximumDistanceToTreatAsMeasured_mm
    /// positive, it also needs a zero GetSearchResult code and an offset within that radius.
    /// </summary>
    private bool findFiducialAndCheckDistance(out int aFunctionResultFindFiducials, out int aFunctionResultGetSearchResult, out double aDistanceFromCenterX, out double aDistanceFromCenterY, List<CAADataPoint> thePreviousResults)
    {
      Rect2D aROI = null;
      if (m_Configuration.ROIForMeasuring != null)
      {
        // Copied, so the shift never changes the configured region.
        aROI = (Rect2D)m_Configuration.ROIForMeasuring.DeepCopy();
      }

      Point2D aDelta = new Point2D(0, 0);

      if (thePreviousResults != null && thePreviousResults.Count > 0)
      {
        foreach (CAADataPoint aPoint in thePreviousResults)
        {
          aDelta = aDelta + new Point2D(aPoint.DeltaX_mm, aPoint.DeltaY_mm);
        }

        aDelta = aDelta / (1.0 * thePreviousResults.Count);
      }

      if (aROI != null)
      {
        //aROI generated from Working Area, so add the Delta values
        aROI.XMax += aDelta.X;
        aROI.XMin += aDelta.X;
        aROI.YMax += aDelta.Y;
        aROI.YMin += aDelta.Y;
      }
      m_Pritalio.Camera.FiducialSearchConfig.SearchROI = aROI;

      int aResultFiguresFound = 0;
      aFunctionResultFindFiducials = m_Pritalio.Camera.FindFiducials(ref aResultFiguresFound);
      // Every search is counted, including retries and outer-circle searches.
      m_NumberOfMeasurements++;
      aDistanceFromCenterX = 0;
      aDistanceFromCenterY = 0;
      // The region is removed right after the search so it does not stay set on the camera.
      m_Pritalio.Camera.RemoveROI();
      //Error in Search
      if (aFunctionResultFindFiducials != 0)
      {
        // On a search error both outputs carry that error code, and the offsets stay 0.
        aFunctionResultGetSearchResult = aFunctionResultFindFiducials;
      }
      else
      {
        aFunctionResultGetSearchResult = m_Pritalio.Camera.GetSearchResult(0, ref aDistanceFromCenterX, ref aDistanceFromCenterY);
      }

      bool aSuccessfulSearch = aFunctionResultFindFiducials == 0;
      if (aSuccessfulSearch && aResultFiguresFound <= 0)
      {
        aSuccessfulSearch = false;
      }

      if (aSuccessfulSearch && m_Configuration.MaximumDistanceToTreatAsMeasured_mm > 0)
      {
        //Check if delta is above tolerance:
        if (aFunctionResultGetSearchResult != 0 ||
          Math.Pow(aDistanceFromCenterX, 2) + Math.Pow(aDistanceFromCenterY, 2) > Math.Pow(m_Configuration.MaximumDistanceToTreatAsMeasured_mm, 2))
        {
          aSuccessfulSearch = false;
        }
      }

      return aSuccessfulSearch;
    }

    /// <summary>
    /// Diagnostic: searches once at the current position and shows the number found and, for each
    /// index, the values GetSearchResult returns.
    /// </summary>
    internal void FindFiducial()
    {
      int aCount = 0;
      this.m_Pritalio.Camera.FindFiducials(ref aCount);
      String aMessage = string.Format("Number of Fiducials Found: {0}{1}", aCount.ToString(), Environment.NewLine);
      for (int aLooper = 0; aLooper < aCount; aLooper++)
      {
        double aX = 0;
        double aY = 0;
        double aRadius = 0;
        double anAngle = 0;
        double aFidR = 0;
        double aScale = 0;
        double aScore = 0;

        this.m_Pritalio.Camera.GetSearchResult(aLooper, ref aX, ref aY, ref aRadius, ref anAngle, ref aFidR, ref aScale, ref aScore);
        aMessage += string.Format("Index: {0};X:{1};Y:{2};D:{3};A:{4};Scale:{5};Score:{6};T:{7}{8}",
                                  aLooper, aX, aY, aRadius, anAngle, aFidR, aScale, aScore, Environment.NewLine);
      }
      GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Form, m_Form, aMessage);
    }

    /// <summary>
    /// Applies the camera's fiducial settings and shows them on the form; it uses m_Form without
    /// creating it.
    /// </summary>
    internal void SetFiducialValues()
    {
      if (m_Pritalio != null && m_Pritalio.Camera != null)
      {
        m_Pritalio.Camera.SetFiducialValues();
        m_Form.FiducialSearchConfig = m_Pritalio.Camera.FiducialSearchConfig;
      }
    }
    #endregion

    /// <summary>
    /// Rebuilds the point list from the grid when the grid is valid: a lower-left point with
    /// non-negative coordinates, positive point counts and non-negative spacing. Points are added
    /// row by row upward, left to right within a row, which is the order getClosestPosition
    /// indexes. A 3 by 2 grid from (0, 0) with spacing 10 by 5 gives (0, 0), (10, 0), (20, 0), (0,
    /// 5), (10, 5), (20, 5). An invalid grid leaves the list as it was; the view is refreshed
    /// either way.
    /// </summary>
    internal void CreateScenarioFromGrid()
    {
      if (GridConfiguration.LowerLeftPoint != null &&
          GridConfiguration.LowerLeftPoint.X >= 0 &&
          GridConfiguration.LowerLeftPoint.Y >= 0 &&
          GridConfiguration.NumberOfPointsX > 0 &&
          GridConfiguration.NumberOfPointsY > 0 &&
          GridConfiguration.DistanceBetweenPointsX_mm >= 0 &&
          GridConfiguration.DistanceBetweenPointsY_mm >= 0)
      {
        m_Configuration.PointsToMeasure = new List<SinglePointToMeasure>();

        Point2D anUpperLeftPoint = new Point2D();
        GridConfiguration.LowerLeftPoint.CopyValuesTo(ref anUpperLeftPoint);
        for (int i = 0; i < GridConfiguration.NumberOfPointsY; i++)
        {
          Point2D aRightLooper = new Point2D();
          anUpperLeftPoint.CopyValuesTo(ref aRightLooper);

          for (int f = 0; f < GridConfiguration.NumberOfPointsX; f++)
          {
            Point2D aPointLooper = new Point2D();
            aRightLooper.CopyValuesTo(ref aPointLooper);

            SinglePointToMeasure aNewPoint = new SinglePointToMeasure();
            aNewPoint.PointToMeasure_mm = aPointLooper;
            Point2D aTempPoint = new Point2D();
            // Each point gets its own copy of the come-from offset, so changing one point's offset
            // leaves the others and the grid unchanged.
            GridConfiguration.DirectionToComeFrom_mm.CopyValuesTo(ref aTempPoint);
            aNewPoint.PointToComeFrom_Difference_mm = aTempPoint;

            m_Configuration.PointsToMeasure.Add(aNewPoint);

            aRightLooper.X += GridConfiguration.DistanceBetweenPointsX_mm;
          }

          anUpperLeftPoint.Y += GridConfiguration.DistanceBetweenPointsY_mm;
        }
      }

      updateScenarioView();
    }

    /// <summary>
    /// Pushes the configuration to the form and sets which parts show. Fiducial search shows in
    /// measuring modes, and the create-calibration page for the CreateCalibrationFile or Unknown
    /// step. The simple create view shows only in service mode for CreateCalibrationFile. The
    /// configuration is hidden in service mode for the circle-test drilling and milling steps.
    /// </summary>
    private void updateScenarioView()
    {
      if (m_Form != null)
      {
        m_Form.ScenarioConfiguration = m_Configuration;

        if (GridConfiguration != null)
        {
          m_Form.GridConfiguration = GridConfiguration;
        }

        if (isMeasuringScenario())
        {
          m_Form.FiducialSearchTabVisible = true;
        }
        else
        {
          m_Form.FiducialSearchTabVisible = false;
        }

        if (m_CurrentStartedStep == SetUpSteps.CreateCalibrationFile ||
            m_CurrentStartedStep == SetUpSteps.Unknown)
        {
          m_Form.CreateCalibrationDataVisible = true;
        }
        else
        {
          m_Form.CreateCalibrationDataVisible = false;
        }

        if (m_CurrentStartedStep == SetUpSteps.CreateCalibrationFile &&
            m_Mode == ModeInformation.SERVICE_MODE)
        {
          m_Form.SimpleCreateView = true;
        }
        else
        {
          m_Form.SimpleCreateView = false;
        }

        if (m_Mode == ModeInformation.SERVICE_MODE &&
            (
              m_CurrentStartedStep == SetUpSteps.ExecuteCircleTestDrilling ||
              m_CurrentStartedStep == SetUpSteps.ExecuteCircleTestMilling
            )
           )
        {
          m_Form.ConfigVisible = false;
        }
        else
        {
          m_Form.ConfigVisible = true;
        }

        // Circle-test modes make the scenario editable regardless of IsScenarioReadOnly, until
        // syncPropertyGridsReadOnly runs again.
        if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
        {
          //Circle Test Measure
          m_Form.SetScenarioReadOnlyState(false);
          return;
        }

        if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST ||
            m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST)
        {
          m_Form.SetScenarioReadOnlyState(false);
          return;
        }
      }
    }

    /// <summary>
    /// Copies the current XY into the grid's existing lower-left point. The point list is rebuilt
    /// from it only when CreateScenarioFromGrid runs, which preparation does in grid mode.
    /// </summary>
    internal void SetCurrentPositionAsGridStart()
    {
      if (GridConfiguration != null && m_Pritalio.Movement.CurrentPosition_mm != null)
      {
        GridConfiguration.LowerLeftPoint.X = m_Pritalio.Movement.CurrentPosition_mm.X;
        GridConfiguration.LowerLeftPoint.Y = m_Pritalio.Movement.CurrentPosition_mm.Y;
        if (m_Form != null)
        {
          m_Form.GridConfiguration = GridConfiguration;
        }
      }
    }

    #region event handling

    /// <summary>
    /// Only sets the abort flag while a run is active, and the loops in RunScenario see it after
    /// the current point finishes. Outside a run it changes nothing, and it always returns OK.
    /// </summary>
    internal override Result StopStep()
    {
      if (m_IsScenarioRunning)
      {
        m_HasExecutionBeenAborted = true;
      }
      return Result.OK;
    }

    public event EventHandler DialogClosing;

    /// <summary>
    /// Reports the step as done to the base class before raising DialogClosing.
    /// </summary>
    private void fireDialogClosing()
    {
      fireStepDone();

      if (this.DialogClosing != null)
      {
        DialogClosing(this, new EventArgs());
      }
    }
    #endregion

    internal void UpdateView()
    {
      updateScenarioView();
      updateButtonAvailability();
    }

    /// <summary>
    /// Re-enters itself on the form's thread through Invoke when called from another thread;
    /// without a form or create-calibration controller it does nothing.
    /// </summary>
    internal void RefreshCreateCalibrationPage()
    {
      if (m_Form != null && m_CreateCalibrationController != null)
      {
        if (m_Form.InvokeRequired)
        {
          ThreadSafeAccess.ParameterlessVoidFunctionDelegate aCallback = RefreshCreateCalibrationPage;

          m_Form.Invoke(aCallback);

          return;
        }

        CreateCalibrationController.Refresh(m_Form);

      }
    }

    /// <summary>
    /// Stored even when no form exists, so initForm can apply it later.
    /// </summary>
    internal void SetActiveTab(int theTabPage)
    {
      if (m_Form != null && !m_Form.IsDisposed)
      {
        m_Form.SetActiveTab(theTabPage);
      }
      m_ActiveTab = theTabPage;
    }

    /// <summary>
    /// For circle-test check under one host application, the camera becomes the active head before
    /// the dialog opens.
    /// </summary>
    protected override void startStep(Form theParentForm)
    {
      if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK && m_Pritalio.Host == HostApplication.CircuitPro)
      {
        m_Pritalio.Head.SetActiveHead(HeadTypes.Camera, false);
      }

      Show(theParentForm);

      UpdateView();
    }

    /// <summary>
    /// Builds the form on first access, or when initForm has not run yet.
    /// </summary>
    protected override Form StepDialog
    {
      get
      {
        if (m_Form == null || !m_IsFormInitialized)
        {
          initForm();
        }
        return m_Form;
      }
    }

    /// <summary>
    /// Unlike StepDialog, this also rebuilds a disposed form before showing.
    /// </summary>
    protected override void executePreShowSteps()
    {
      if (m_Form == null || m_Form.IsDisposed || !m_IsFormInitialized)
      {
        initForm();
      }
    }

    /// <summary>
    /// Asks only when an alignment exists. No drops it, so the next circle-test check aligns again;
    /// Yes keeps it for the preparation step to reuse.
    /// </summary>
    internal void AskForKeepingAlignment()
    {
      if (m_TransformationForAlignment != null)
      {
        DialogResult theResult = UIHelper.ShowServiceMessageBox(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, "Do you want to keep the current alignment?", "Keep Alignment", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (theResult == DialogResult.No)
        {
          m_TransformationForAlignment = null;
        }
      }
    }
  }
}

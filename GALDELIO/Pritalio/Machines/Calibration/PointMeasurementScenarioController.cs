using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using Infrastructure;
using DeviceError;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.CAAManager;
using GALDELIO.Pritalio.Machines.UI;


namespace GALDELIO.Pritalio.Machines.Calibration
{
	/// <summary>
	/// Controls a measurement to calculate a calibration.
	/// </summary>
	public partial class PointMeasurementScenarioController : SetUpStepController
	{
		#region members

		private static bool m_DoCircleTestMirrorForDrills = false;
		private SetUpSteps m_CurrentStartedStep = SetUpSteps.CreateCalibrationFile;

		private int m_ActiveTab = 0;
		private bool m_IsFormInitialized;
		private PointMeasurementScenario m_Configuration;
		private CalibrationScenarioForm m_Form;

		private bool m_IsCreateCalibrationReadOnly;
		private bool m_IsScenarioReadOnly;
		private bool m_IsClosed;
		private bool m_IsGridReadOnly;
		private CreateCalibrationDataController m_CreateCalibrationController;
		private bool m_IsScenarioRunning;
		private bool m_HasExecutionBeenAborted = false;


		private int m_RoundCount;
		private Point2D m_CurrentPointToMeasure;
		private Point2D m_LastMeasuredDifference;

		private int m_NumberOfPointsMeasured = 0;
		private int m_NumberOfMeasurements = 0;
		private int m_NumberOfValuesThatWerePerfectlyCentered = 0;
		private int m_NumberOfTimesWhereIterationMaxReached = 0;
		private int m_NumberOfPointsThatCouldNotBeMeasured = 0;
		private CAAManagerData m_DataCenterErrorMill;
		private CAAManagerData m_DataCenterErrorDrill;
		private CAAManagerData m_DataCenterDifferenceMillDrill;
		private double m_PreviousLightValue = -1;
		private CAAManagerData m_DataDeviation;
		private CAATransformationBuilder m_TransformationForAlignment;
		#endregion

		#region properties

		private bool DoCircleTestMirrorForMilling
		{
			// Mirroring for milling is always the opposite of the static setting for drills.
			get { return !m_DoCircleTestMirrorForDrills; }
		}

		/// <summary>
		/// Property to get the actual step of the controller.
		/// </summary>
		public override SetUpSteps StepOfController 
		{ 
			get 
			{
				if (m_Configuration == null)
					return SetUpSteps.Unknown;
				
				switch (m_Configuration.Mode)
				{
					case ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST:
						return SetUpSteps.ExecuteCircleTestDrilling;

					case ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST:
						return SetUpSteps.ExecuteCircleTestMilling;

					case ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK:
						// For position checks only CreateCalibrationFile and
						// DrillCalibrationPattern are reported as started steps; any other started
						// step falls back to DrillCalibrationPattern.
						if (m_CurrentStartedStep == SetUpSteps.CreateCalibrationFile ||
							m_CurrentStartedStep == SetUpSteps.DrillCalibrationPattern)
							return m_CurrentStartedStep;

						return SetUpSteps.DrillCalibrationPattern;

					// Spindle modes have no fixed step, so the step set through
					// StepOfController_set is reported unchanged.
					case ScenarioMode.SpindleX:
					case ScenarioMode.SpindleY:
						return m_CurrentStartedStep;

					case ScenarioMode.DISPENSING:
					default:
						return SetUpSteps.Unknown;
				}
			}
		}

		/// <summary>
		/// Sets the step that has been started and updates the view.
		/// </summary>
		public void StepOfController_set(SetUpSteps theStep)
		{
			m_CurrentStartedStep = theStep;
			UpdateView();
		}

		/// <summary>
		/// Property to get or set the configuration.
		/// </summary>
		public PointMeasurementScenario Configuration
		{
			get { return m_Configuration; }
			set 
			{ 
				m_Configuration = value; 
				
				// Without a form there is nothing to refresh; initForm refreshes the view when it
				// creates the form.
				if (m_Form != null)
					updateScenarioView();
			}
		}

		/// <summary>
		/// Property to get or set the form.
		/// </summary>
		public CalibrationScenarioForm Form
		{
			get { return m_Form; }
			set 
			{
				// Null and the current form are ignored, so the closing handler is attached only
				// once per form.
				if (value != null && value != m_Form)
				{
					m_Form = value;
					m_Form.FormClosing += new FormClosingEventHandler(Dialog_FormClosing);
				}
			}
		}

		/// <summary>
		/// Property to get or set dear the calibration values should be changeable
		/// </summary>
		public bool IsCreateCalibrationReadOnly
		{ 
			get { return m_IsCreateCalibrationReadOnly; } 
			set 
			{
				m_IsCreateCalibrationReadOnly = value; 
				syncPropertyGridsReadOnly(); 
			} 
		}

		/// <summary>
		/// Property to get whether the calibration scenario should be changeable.
		/// </summary>
		public bool IsScenarioReadOnly
		{ 
			get { return m_IsScenarioReadOnly; } 
			set
			{
				// Only a real change pushes the flags to the form; IsCreateCalibrationReadOnly
				// pushes them on every assignment.
				if (value != m_IsScenarioReadOnly)
				{
					m_IsScenarioReadOnly = value;
					syncPropertyGridsReadOnly();
				}
			} 
		}
		/// <summary>
		/// Property to get whether the dialog is closed or about to be closed.
		/// </summary>
		public bool IsClosed
		{ 
			get { return m_IsClosed; } 
			set { m_IsClosed = value; } 
		}

		/// <summary>
		/// Property to get or set whether the grid should be changeable.
		/// </summary>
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
		/// Synchronizes the IsReadOnly-Property with the property grids.
		/// </summary>
		private void syncPropertyGridsReadOnly()
		{
			if (m_Form != null)
			{
				m_Form.SetScenarioReadOnlyState(m_IsScenarioReadOnly);
				m_Form.SetCreateCalibrationReadOnlyState(m_IsCreateCalibrationReadOnly);

				m_Form.SetGridReadOnlyState(m_IsGridReadOnly);
				m_Form.SetGridConfigurationReadOnly(m_IsGridReadOnly);
			}
		}

		/// <summary>
		/// Property to get or set the grid definition.
		/// </summary>
		public GridDefinition GridConfiguration
		{
			// Throws if no configuration has been set yet, since Configuration is read without a
			// null check.
			get { return Configuration.GridConfiguration; }
			set { Configuration.GridConfiguration = value; }
		}

		/// <summary>
		/// Property to get or set the controller for the dialog page to create the calibration data.
		/// </summary>
		public CreateCalibrationDataController CreateCalibrationController
		{
			get { return m_CreateCalibrationController; }
			set { m_CreateCalibrationController = value; }
		}

		/// <summary>
		/// Property to get whether the scenario is being executed as a job.
		/// </summary>
		public bool IsScenarioRunning
		{ 
			get { return m_IsScenarioRunning; } 
		}

		#endregion

		#region methods

		/// <summary>
		/// Initializes the dialog.
		/// </summary>
		private void initForm()
		{
			// the dialog has to be created by the thread of the main window
			if (Pritalio != null && Pritalio.InvokableForm != null && Pritalio.InvokableForm.InvokeRequired)
			{
				Pritalio.InvokableForm.Invoke(new Action(() => initForm()));
				return;
			}

			// Set before the form exists, so the flag is already true if a later step throws.
			m_IsFormInitialized = true;

			m_Form = new CalibrationScenarioForm();
			m_Form.FormClosing += new FormClosingEventHandler(Dialog_FormClosing);
			m_Form.Controller = this;

			if (Pritalio != null && Pritalio.Camera != null && Pritalio.Camera.SearchController != null)
				m_Form.FiducialSearchConfig = Pritalio.Camera.SearchController.FiducialSearchConfig;

			m_Form.GridConfiguration = GridConfiguration;

			// Setting the tab only matters for tabs other than the first, because tab 0 is the
			// default selection.
			if (m_ActiveTab > 0)
			{
				// the grid editor selects tab 0 by default, therefore do this first
				m_Form.SetActiveTab(m_ActiveTab);
			}

			UpdateView();

			// Under CIRCUITPRO the camera and laser library setup is skipped.
			if (Pritalio.Host != HostApplication.CIRCUITPRO)
				initQLLibAndCameraImage();

			// m_CreateCalibrationController must be set before the form is initialized.
			m_CreateCalibrationController.Refresh(m_Form);

			// Runs last so the read-only flags set before the form existed are applied to the
			// newly created grids.
			syncPropertyGridsReadOnly();
		}

		/// <summary>
		/// Creates the form for creating the calibration data and configures it.
		/// </summary>
		private void initQLLibAndCameraImage()
		{
			Control theCameraImage;

			// determine to which host application the machine belongs
			if (Pritalio.Host ==
				HostApplication.PRITALIO_MDS)
			{
				// MDS: Create the camera image control
				theCameraImage = new CameraDialog();
				
				// An existing camera image is kept; the newly created control is then not used
				// further.
				if (Pritalio.Camera.CameraDialog == null)
					// set for MDS as camera image
					Pritalio.Camera.CameraDialog = (CameraDialog)theCameraImage;

				// MDS - registers the callbacks for image acquisition
				Pritalio.initCameraDialog();
			}
			else
				// P100: Configure camera image control that is already available
				theCameraImage = Pritalio.Camera.CameraDialog;

			// shows the camera image on the Graphics Tab page and
			// starts the automatic camera acquisition
			Pritalio.Camera.ShowCameraDialog(Pritalio.MainApplicationForm, true);
		}

		/// <summary>
		/// Handles the closing of the form.
		/// </summary>
		private void Dialog_FormClosing(object theSender, FormClosingEventArgs theEventArgs)
		{
			// do not close if the scenario is still running
			if (m_IsScenarioRunning)
			{
				theEventArgs.Cancel = true;
				return;
			}

			// While m_IsClosed is false the close is cancelled and the form is only hidden, so the
			// same form instance and its state are reused when the dialog is shown again.
			if (!m_IsClosed)
			{
				// reset the light value to the value before the dialog was opened
				if (m_PreviousLightValue > -0.001)
				{
					Pritalio.CameraLight.ChangeCameraLight(m_PreviousLightValue);
					// -1 is invalid value
					m_PreviousLightValue = -1;
				}

				// only hide the dialog
				theEventArgs.Cancel = true;
				m_Form.Hide();
			}

			// Raised both when the form is only hidden and when it really closes.
			fireDialogClosing();
		}

		#region saving configuration

		public Result SaveConfiguration(string theFileName)
		{
			FileStream stream = null;

			try
			{
				var serial = new XmlSerializer(typeof(PointMeasurementScenario));

				// FileMode.Create overwrites an existing file with the same name.
				stream = new FileStream(theFileName, FileMode.Create);
				serial.Serialize(stream, m_Configuration);

				return Result.SUCCESS;
			}
			catch (Exception ex)
			{
				UIHelper.ServiceExceptionMessage(this, ex, Properties.Resources.ERROR_SAVE_CALIBRATION_CONFIG_MESSAGE);
				// Any failure, including the serializer, is reported to the user and mapped to
				// FILE_OPERATION_FAILED.
				return Result.FILE_OPERATION_FAILED;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}

		public Result LoadConfiguration(string theFileName)
		{
			FileStream stream = null;

			try
			{
				var serial = new XmlSerializer(typeof(PointMeasurementScenario));

				stream = new FileStream(theFileName, FileMode.Open);

				// On an exception m_Configuration keeps its previous value because the assignment
				// never happens.
				m_Configuration = (PointMeasurementScenario)serial.Deserialize(stream);

				if (m_Configuration != null)
				{
					return Result.SUCCESS;
				}
				return Result.NO_DATA_AVAILABLE;
			}
			catch (Exception ex)
			{
				UIHelper.ServiceExceptionMessage(this, ex, Properties.Resources.ERROR_LOAD_CALIBRATION_CONFIG_MESSAGE);
				return Result.FILE_OPERATION_FAILED;
			}
			finally
			{
				if (stream != null)
					stream.Close();

				updateScenarioView();
			}
		}
		#endregion

		#endregion

		#region GlasMaster pattern parameters
		/// <summary>
		/// A test height and the height it is clamped at.
		/// </summary>
		public sealed class TestHeight
		{
			public double Value { get; private set; }
			public double ClampedAt { get; private set; }
			public void ChangeValue(double theValue) { Value = theValue; }
			public void ClampValue(double theValue) { ClampedAt = theValue; }
		}

		/// <summary>
		/// The test height of the drilled pattern.
		/// </summary>
		public sealed class PatternParameters
		{
			public TestHeight zTestPosition { get; } = new TestHeight();
		}

		public PatternParameters Parameters { get; } = new PatternParameters();

		/// <summary>
		/// Whether the drill depth is measured on the aluminium table.
		/// </summary>
		public bool MeasureOnAluTable { get; set; } = true;

		/// <summary>
		/// The tools the drilled calibration pattern is made with.
		/// </summary>
		public sealed class PatternTools
		{
			public GALDELIO.Core.ToolLibrary.ToolDataHandler ToolCatalog { get; set; }
		}

		public PatternTools CalibrationPattern { get; } = new PatternTools();
		#endregion
	}
}

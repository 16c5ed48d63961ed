/*
 * Defines the S42 machine model on the SMCU1 controller as a set of overrides on the base SMCU1
 * machine. It fixes model identity and capabilities: no standby, manual tool exchange with zero
 * tool positions, reference hole stripes and calibration with a key. It also supplies warm-up
 * steps, the default settings for a new configuration and the auxiliary components. Most
 * auxiliaries are the "None" variants, and only the pen gets a working binary controller.
 */
using GALDELIO.CPro2DBase.Machines.Settings;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Machine.SMCU3;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU1
{
	public sealed class S42Pritalio_SMCU1 : Pritalio_SMCU1
	{
		#region constructors

		internal S42Pritalio_SMCU1()
			: base()
		{

		}

		#endregion

		#region properties
		public override PritalioTypes MachineType
		{
			get
			{
				return PritalioTypes.S42_SMCU1;
			}
		}


		public override bool SupportsStandby { 
			get 
			{ 
				return false; 
			} 
		} 


		#endregion

		#region public methods

		/// <summary>
		/// Returns a new Result whatever theSwitch is, and sends nothing to the machine.
		/// </summary>
		public override Result KeepAliveSwitch(bool theSwitch)
		{
			return new Result();
		}

		#endregion

		#region properties

		public override string ShortMachineName 
		{
			get { return Resources.strPritalioS42; }
		}

		public override OptionState DefaultCameraAvailability
		{
			get
			{
				return OptionState.NotNecessary;
			}
		}

		public override CameraType DefaultCameraType
		{
			get
			{
				return CameraType.BY_GALDELIO;
			}
		}

		public override bool HasAutoToolExchange 
		{
			get { return false; }
		}


		#endregion

		#region protected methods

		/// <summary>
		/// Each pair is (first value, second value): 60.0 maps to 0.357… and 120.0 to 0.714….
		/// Doubling the first value doubles the second, so the two steps keep the same ratio.
		/// </summary>
		protected override void initWarmUpDescription()
		{
			List<KeyValuePair<double, double>> descriptions;


			descriptions = new List<KeyValuePair<double, double>>();

            descriptions.Add(new KeyValuePair<double, double>(60.0, 0.35714285714285715));
            descriptions.Add(new KeyValuePair<double, double>(120.0, 0.7142857142857143));

            WarmUpDescription = descriptions;
		}

		public override bool HasReferenceHoleStripes 
		{
			get { return true; }
		}

		public override bool RequiresCalibrationWithKey
		{
			get
			{
				return true;
			}
		}

		protected override void initDefaultMovementValues()
		{
			// Movement defaults come from the S42 SMCU3 class, so both controller variants of this
			// model start from the same values.
			S42Pritalio_SMCU3.InitDefaultMovementValuesS42(out m_DefaultMovementValues);
		}


		public override double ReferenceHoleDepth_mm 
		{
			get
			{
				return 4.5;
			}
		}

		public override double HeadRadius_mm 
		{
			get
			{
				return 15.0;
			}
		}

		/// <summary>
		/// A null settings object is left untouched and no defaults are applied.
		/// </summary>
		protected override void initDefaultSettingsForMachine(Settings theSettings)
		{
			if (theSettings != null)
			{

				//here we have the default workarea
				theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(0, 317, 0, 281);

				theSettings.MaxRotation_rpm = 42000;
	


				theSettings.ScaledResolution_mm = new Point3D(7.5, 7.5, 0.0);


                // The working area without the vacuum table is set to the same rectangle as the
                // one with it.
                theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(0, 317, 0, 281);
                // Calibration is taken from file, matching RequiresCalibrationWithKey being true.
                theSettings.Calibration.UseCalibrationFromFile = true;
				theSettings.UsePneumaticPressure = false;

				theSettings.MinAngleForCorneredMovements_deg = 3.0;
			}
		}



		public override ToolExchangeType TypeOfToolExchange 
		{
			get
			{
				return ToolExchangeType.MANUAL;
			}
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleMotorType
		{
			get
			{
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.PRITALIO;
			}
		}



		/// <summary>
		/// Zero positions is consistent with TypeOfToolExchange returning MANUAL and
		/// HasAutoToolExchange returning false.
		/// </summary>
		public override int MaxToolPositions
		{
			get
			{
				return 0;
			}
		}

		protected override Result initMachineComponent_VacuumCleaner()
		{
			m_VacuumCleaner = new Vacuum_None(this);
			return new Result();
		}

		protected override Result initMachineComponent_ToolClamp()
		{
			m_Clamp = new GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.ToolClampNone(this);
			return new Result();
		}

		protected override Result initMachineComponent_Pen()
		{
			m_Pen = new GALDELIO.Pritalio.Machines.Auxiliaries.PenController.Pen_Binary(this);
			return new Result();
		}

		protected override Result initMachineComponent_Pressure()
		{
			m_Pressure = new GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Pressure_None(this);
			return new Result();
		}

		/// <summary>
		/// Both Z-axis fields are assigned, so neither is left unset after initialization.
		/// </summary>
		protected override Result initMachineComponent_ZAxis()
		{
			m_ZAxis = new ZAxis_None(this);
			m_ZAxis1 = new ZAxis_None(this);
			return new Result();
		}
		#endregion

	}
}

/*
 * Describes an abstract Pritalio_SMCU2 machine variant: it returns fixed feature flags, reports
 * which axes exist, and gives each base-class init hook a concrete component object. Each hook
 * returns SUCCESS. Subclasses only decide whether the Z1 axis exists. The class also fills in
 * default movement values, default settings and its configuration folder. A static helper sends a
 * port query to a controller and reduces the reply to its low eight bits.
 */
using System;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;


namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
	/// <summary>
	/// This class is the representation of Pritalio C HX.
	/// </summary>
	public abstract class HXPritalio_SMCU2 : Pritalio_SMCU2
	{
		#region constructor

		internal HXPritalio_SMCU2()
		{ }

		#endregion

		#region Feature description

		public override bool RequiresCalibrationWithKey 
		{ 
			get { return false; } 
		}

		public override bool SupportsRefHoleDrillingWithMillingDepthLimiter
		{
			get { return true; }
		}

		public override MirroringAxisType MirroringAxis
		{
			get { return MirroringAxisType.X; }
		}
		#endregion

		#region hardware configuration

		/// <summary>
		/// Subclasses supply this flag, and HasAxis reads it only for AxisID.Z1.
		/// </summary>
		protected abstract bool hasZ1Axis
		{
			get;
		}
	
		internal override bool HasAxis(AxisID theAxis)
		{
			switch (theAxis)
			{
				case AxisID.X:
				case AxisID.Y:
				case AxisID.Z:
					return true;

				case AxisID.Z1:
					return hasZ1Axis;
			}
			// Any axis other than X, Y, Z and Z1 is reported as absent.
			return false;
		}
		#endregion
  
		#region hardware components

		protected override Result initMachineComponent_SpindleMotor()
		{
			m_SpindleMotor = new SpindleMotor_SMCU2_HX( this );
			return Result.SUCCESS;
		}

		protected override Result initMachineComponent_Pen()
		{
			m_Pen = new Pen_SMCU2_HX(this);
			return Result.SUCCESS;
		}

		protected override Result initMachineComponent_CameraLight()
		{
			m_CameraLight = new CameraLight_SMCU2_NonDimmable( this );
			return Result.SUCCESS;
		}

		#endregion

		#region Settings

		protected override void initDefaultMovementValues()
		{
			m_DefaultMovementValues = new DefaultMovementValues();

			m_DefaultMovementValues.AxisAccelerationZ_m_s		= -1.0; //m_s_2
			m_DefaultMovementValues.AxisAccelerationXY_m_s		= 0.4;	//m_s_2
			m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;	//m_s_2
		}

        /// <summary>
        /// The offset is marked invalid and theOffset_mm keeps whatever value the caller passed, so
        /// callers must check the flag before using it.
        /// </summary>
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            isOffsetValidForThisMachine = false;
        }

        protected override void initDefaultSettingsForMachine(Settings theSettings)
		{
			// A tool depth sensor settings object is created only for the H100 type and only when
			// none is present, so existing sensor settings are kept.
			if (this.MachineType == PritalioTypes.H100 && theSettings.ToolDepthSensor == null)
				theSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();

			// Both working areas get the same rectangle, so the vacuum table does not change the
			// usable area on this machine.
			theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D( 0, 382, 0, 366 );
			theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D( 0, 382, 0, 366 );
                
			theSettings.Calibration.UseCalibrationFromFile = false;
		}

		#endregion

		#region SMCU2 file directory pathes

		protected override string getConfigPath()
		{
			string theConfigPath = @"Configs\Pritalio\CSeries\HX";
			// The relative folder is passed by ref, so the value returned is whatever
			// AddPathInformation makes of it using m_SmcuConfigurationDataPath.
			AddPathInformation(ref theConfigPath, m_SmcuConfigurationDataPath);
			return theConfigPath;
		}

		#endregion


		protected override Result initMachineComponent_StatusLight()
		{
			m_StatusLight = new StatusLight_SMCU2( this );
			return Result.SUCCESS;
		}

		protected override Result initMachineComponent_AxisRanges()
		{
			m_AxisRanges = new AxisRanges_H100( this );
			return Result.SUCCESS;
		}

		protected override Result initMachineComponent_ToolClamp()
		{
			m_Clamp = new ToolClamp_SMCU2_HX( this );
			return Result.SUCCESS;
		}

		protected override Result initMachineComponent_Cover()
        {
			m_Cover = new Cover_SMCU2_HX( this, true );
			return Result.SUCCESS;
		}

		protected override Result initMachineComponent_VacuumCleaner()
		{
			m_VacuumCleaner = new Vacuum_SMCU2_S( this );
			return Result.SUCCESS;
		}

		protected override Result initMachineComponent_Pressure()
		{
			m_Pressure = new Pressure_SMCU2_HX( this );
			return Result.SUCCESS;
		}

        /// <summary>
        /// A failed send returns that failure with theValue set to 0. An empty or null reply gives
        /// Z_NO_RESPONSE. Otherwise the reply is parsed as an unsigned integer first and as a
        /// double second, and only the low byte is kept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Result GetPortStates( PritalioController theController, string thePortCommand, out uint theValue )
		{
			string theResponse = null;

			// retrieve states of digital ports (initial state)
			Result theResult = theController.SendAndGetResponse( thePortCommand, ref theResponse );
			if ( theResult != Result.SUCCESS )
			{
				theValue = 0;
				return theResult;
			}

			if (!string.IsNullOrEmpty(theResponse))
			{
				try
				{
					uint theIntResult;
					bool theIsInt = uint.TryParse(theResponse, out theIntResult);

					if (theIsInt)
					{
						// Only the low byte is kept. For example, "300" gives 300 & 0xFF = 44.
						theValue = theIntResult & 0xFF;
					}
					else
					{
						double theDblResult;
						bool theIsDbl = double.TryParse(theResponse, out theDblResult);

						if (theIsDbl)
						{
							// Convert.ToUInt32 rounds the double to the nearest integer, so "12.6"
							// gives 13. A negative or too-large value throws OverflowException,
							// which the catch below handles.
							theValue = Convert.ToUInt32(theDblResult) & 0xFF;
						}
						else
						{
							theValue = 0x00;
							return Result.Z_H100_CMD_ERR_UNPARSABLE_RESPONSE;
						}
					}
				}
				catch
				{
					// A conversion overflow ends up here and is reported as unparsable, with
					// theValue set to 0.
					theValue = 0x00;
					return Result.Z_H100_CMD_ERR_UNPARSABLE_RESPONSE;
				}
				return Result.SUCCESS;
			}
			else
			{
				theValue = 0x00;
				return Result.Z_NO_RESPONSE;
			}
		}
	}
}

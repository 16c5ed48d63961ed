/*
 * Holds the machine's configuration values and sets them to fixed defaults when an instance is
 * built. Both constructors call Clear and then initMemberVariables, and only after that attach the
 * controller through the Pritalio setter, which passes it on to the tool exchange and dispenser
 * settings. The controller and the load flag are marked XmlIgnore, so XML serialization neither
 * writes nor restores them.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Pritalio.Machines.Machine;
using System.Xml.Serialization;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.Utility;
using static GALDELIO.Pritalio.Machines.Calibration.SetUpStepController;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
	public partial class Settings : MachineSettings
	{
		#region Members and properties

		static internal string BackUpFileExtension = "__.bak";
		/// <summary>
		/// Controller reference shared with the nested settings objects. Assign it through the
		/// Pritalio property rather than directly, or the nested objects keep their old reference.
		/// </summary>
		PritalioController m_Pritalio;

		[XmlIgnore]
		public PritalioController Pritalio
		{
			get { return m_Pritalio; }
			// The field is stored first, and then the same reference is pushed to
			// ToolExchangeSettings and Dispenser, so all three point at one controller.
			set
			{
				m_Pritalio = value;
				ToolExchangeSettings.Pritalio = m_Pritalio;
				Dispenser.Pritalio = m_Pritalio;
			}
		}
		bool m_HasBeenSuccesfullyLoadedFromFile;
		bool m_IsCurrentlySynchronizing;
		string m_SerialNumber;
		string m_Language;
		double m_TableHeightLevel_mm;
		double m_FreeDriveHeight_mm;
		double m_CurrentToolZHub_mm;
		double m_AdditionalMillDrillThroughDepth_mm;
		List<StepValuePair> m_ExecutedSetUpSteps;
		Point2D m_ReferenceHole_LastDrilled1stHole_mm;
		Point2D m_ReferenceHole_LastDrilled2ndHole_mm;
		int m_RetriesForClampOperations;
		double m_ToolMagazineChangeHeight_mm;
		bool m_Manual60DegAdjustment;
		double m_ToolMagazineMaxChangeHeight_mm;
		PritalioSettings_AdjusterRamp m_MillingWidthAdjusterConfig;
		PritalioSettings_ToolDepthSensor m_ToolDepthSensor;
		ToolHolderMagazine m_ToolHolderMagazine;
		double m_ToolExchangeDropAdditionalHeight;
		double m_ToolExchangeAdditionalDownward_mm;
		bool m_ToolExchange_UseAdjustmentForLongTools;
		double m_ToolExchangePickUpOffsetForDrillingTools_mm;
		double m_ToolExchangePickUpOffsetForRefHole_mm;
		double m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
		double m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;

		string m_TLSFile;
		string m_SettingsFile;

		Point3D m_ToolExchangeManualPosition_mm;
		long m_DefaultMotorRotationMill_rpm;
		long m_DefaultMotorRotationDrill_rpm;
		bool m_DisableSpindle;
		
		PritalioSettings_MachineSynchronization m_MachineSynchronization;
		PritalioSettings_Dispenser m_DispenserSettings;
		PritalioSettings_DepthLimiter m_DepthLimiterSettings;
		PritalioSettings_Laser m_LaserSettings;
		PritalioSettings_ToolExchange m_ToolExchangeSettings;
		ConnectionDescription m_ConnectionInfo;
		int m_CommandTimeout_ms;
		int m_KeepAliveTime_s;
		int m_KeepAliveSendIntervall_s;
		int m_MemoryAddressForToolState;
		string m_InitString;
		TripleState m_IsDepthLimiterMounted;
		double m_JumpSpeedXY_mm_s;
		double m_JumpSpeedXYService_mm_s;
		double m_ToolExchangeVelocityXY_mm_s;
		double m_ToolExchangeVelocityZ_mm_s;
		double m_MillingDepthAdjustingVelocityZ_mm_s;
		double m_AxisAccelerationXY_m_s;
		double m_AxisAccelerationPenDownXY_m_s;
		double m_AxisAccelerationPenDownLaserXY_m_s;
		double m_AxisAccelerationZ_m_s;
		double m_MaxDepth25D_RemovableDepthLimiter_mm;
		double m_MaxDepth25D_MovableZAxis_mm;
		double m_MaxDepthPocketing_Ramp_mm;
		double m_MaxDepthPocketing_MoveableZAxis_mm;
		double m_AxisAccelerationZ2_m_s;
		double m_MinAngleForCorneredMovements_deg;
		double m_MaxAxisAccelerationXY_m_s;
		double m_MaxAxisAccelerationZ_m_s;
		double[] m_MillingTimes_ms;
		double[] m_DrillingTimes_ms;
		double[] m_LaserMillingTimes_ms;
		int m_TimeToStabilize_ms;
		int m_TimeToStabilizeLaser_ms;
		double m_JumpSpeedZ_mm_s;
		double m_JumpSpeedZ2_mm_s;
		Point3D m_ScaledResolution_mm;
		long m_MaxRotation_rpm;
		double m_SpindleSwitchOnWait_ms;
		double m_SpindleSwitchOffWait_ms;
		bool m_UseSpindleSwitchOffWait;
		bool m_UsePneumaticPressure;
		PritalioSettings_WarmUpInfo m_WarmUpInfo;
		double m_BacklashX_mm;
		double m_BacklashY_mm;
		double m_BacklashZ_mm;
		long m_DefaultRotationForCurrentTool_rpm;
		double m_PenDownVelocity_mm;

		[XmlIgnore]
		[System.ComponentModel.Category("Tool Dependant Settings")]
		double m_TrajectoryVelocity_PenDown_mm_s;

		double m_CameraFocusDistanceToSurface_mm;
		double m_DispenseTime_ms;
		double m_DispenseStopTime_ms;
		double m_DispenseWaitTimeBeforePenUp_ms;
		LifeTimeCountingData m_LifeTimeData;

		#endregion

		#region Construction

		/// <summary>
		/// Used by the XML serializer. The controller must be attached afterwards through Pritalio.
		/// </summary>
		public Settings()
		{
			// Clear runs first, so for any field it also touches, the default written by
			// initMemberVariables is the value that remains.
			Clear();
			initMemberVariables();
			// Both calls above already ran with m_Pritalio unset, so nothing created in them holds
			// a controller.
			m_Pritalio = null;
		}

		public Settings(PritalioController thePritalio)
		{
			Clear();
			initMemberVariables();
			// Goes through the property instead of the field so that the dispenser and tool
			// exchange settings also receive the controller.
			this.Pritalio = thePritalio;
		}

		#endregion

		[XmlIgnore]
		public bool HasBeenSuccesfullyLoadedFromFile
		{
			get { return m_HasBeenSuccesfullyLoadedFromFile; }
			// Only code in this assembly can set the flag, and initMemberVariables resets it to
			// false on every construction.
			internal set { m_HasBeenSuccesfullyLoadedFromFile = value; }
		}

		/// <summary>
		/// Gives each field its starting value. Many numeric fields start at -1, and several
		/// sub-settings start as null: the width adjuster, depth sensor, holder magazine, laser and
		/// tool exchange settings, and the scaled resolution. Any reader of these fields sees -1 or
		/// null until values are loaded or assigned.
		/// </summary>
		void initMemberVariables()
		{
			// Wenn hier die Memeber-Variablen nicht einheitlich initialisiert werden, gibt es Probleme bei der Synchronisation
			// mit Settings und Hardware!

			// Reihenfolge laut Deklarationsreihenfolge
			m_IsCurrentlySynchronizing = false;
			m_HasBeenSuccesfullyLoadedFromFile = false;

			m_SerialNumber = String.Empty;
			m_Language = String.Empty;

			m_TableHeightLevel_mm = 0;
			m_FreeDriveHeight_mm = 5; // Fester Wert, Die Ram übernimmt immer die Kontrolle über die Z-Achse und fährt auf 5mm

			m_AdditionalMillDrillThroughDepth_mm = 0.5;
			
			// A fresh empty list per instance, so executed set-up steps are never shared between
			// Settings objects.
			m_ExecutedSetUpSteps = new List<StepValuePair>();

			// Both last-drilled reference holes start at (-1, -1) rather than the origin.
			m_ReferenceHole_LastDrilled1stHole_mm = new Point2D(-1, -1);
			m_ReferenceHole_LastDrilled2ndHole_mm = new Point2D(-1, -1);
			m_RetriesForClampOperations = 3;
			m_ToolMagazineChangeHeight_mm = 45;
			m_Manual60DegAdjustment = true;
			m_ToolMagazineMaxChangeHeight_mm = 50;
			m_MillingWidthAdjusterConfig = null;
			m_ToolDepthSensor = null;
			m_ToolHolderMagazine = null;

			m_ToolExchangeDropAdditionalHeight = 13;

			m_ToolExchange_UseAdjustmentForLongTools = false;
			m_ToolExchangeAdditionalDownward_mm = 0;

			m_ToolExchangePickUpOffsetForDrillingTools_mm = 0;
			m_ToolExchangePickUpOffsetForRefHole_mm = 0;

			m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = 0;
			// This is the only pick-up offset with a non-zero default. The other three start at 0.
			m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = -2.5;

			m_TLSFile = String.Empty;
			// The path is built from the global profile path at construction time, so it depends
			// on that configuration even when the XML serializer creates the instance.
			m_SettingsFile = System.IO.Path.Combine(Core.UI.Common.SettingsConfiguration.GetGlobalProfilePath(), "Settings.xml");
			m_ToolExchangeManualPosition_mm = new Point3D(0, 0, 0);

			m_CurrentToolZHub_mm = 0;
			// Milling and drilling share the same default spindle speed of 45000 rpm, below the
			// 62000 rpm set for m_MaxRotation_rpm.
			m_DefaultMotorRotationMill_rpm = 45000;
			m_DefaultMotorRotationDrill_rpm = 45000;
			m_DisableSpindle = false;

			m_MachineSynchronization = new PritalioSettings_MachineSynchronization();
			// This reads m_Pritalio while it is still unset, so the dispenser starts without a
			// controller. Both constructors rely on the Pritalio setter to hand it over
			// afterwards.
			m_DispenserSettings = new PritalioSettings_Dispenser(m_Pritalio);
			m_DepthLimiterSettings = new PritalioSettings_DepthLimiter();
			m_LaserSettings = null;
			m_ToolExchangeSettings = null;
			// A new connection description of COM type is created per instance, and m_InitString
			// starts empty.
			m_ConnectionInfo = new ConnectionDescription(ConnectionType.COM);
			m_CommandTimeout_ms = -12;
			m_KeepAliveTime_s = 30;
			m_KeepAliveSendIntervall_s = 5;
			m_MemoryAddressForToolState = -1;
			m_InitString = String.Empty;

			// The depth limiter state begins as Undefined, neither mounted nor unmounted.
			m_IsDepthLimiterMounted = TripleState.Undefined;

			m_JumpSpeedXY_mm_s = 110;
			m_JumpSpeedXYService_mm_s = 33;
			m_ToolExchangeVelocityXY_mm_s = -1;
			m_ToolExchangeVelocityZ_mm_s = -1;
			m_MillingDepthAdjustingVelocityZ_mm_s = -1;
			m_AxisAccelerationXY_m_s = -1;
			m_AxisAccelerationPenDownXY_m_s = -1;
			m_AxisAccelerationPenDownLaserXY_m_s = -1;
			m_AxisAccelerationZ_m_s = -1;
			m_MaxDepth25D_RemovableDepthLimiter_mm = 8;
			m_MaxDepth25D_MovableZAxis_mm = 5;
			m_MaxDepthPocketing_Ramp_mm = 1.8;
			m_MaxDepthPocketing_MoveableZAxis_mm = 5;
			m_AxisAccelerationZ2_m_s = 0.02;
			m_MinAngleForCorneredMovements_deg = 3;
			m_MaxAxisAccelerationXY_m_s = -1;
			m_MaxAxisAccelerationZ_m_s = -1;

			// Each time array has four slots, but only slot 0 is set to -1. The remaining three
			// keep the double default of 0. For example, m_MillingTimes_ms starts as {-1, 0, 0,
			// 0}.
			m_MillingTimes_ms = new double[4];
			m_MillingTimes_ms[0] = -1;

			m_DrillingTimes_ms = new double[4];
			m_DrillingTimes_ms[0] = -1;

			m_LaserMillingTimes_ms = new double[4];
			m_LaserMillingTimes_ms[0] = -1;
			m_TimeToStabilize_ms = 0;
			m_TimeToStabilizeLaser_ms = 0;
			m_JumpSpeedZ_mm_s = 40;
			m_JumpSpeedZ2_mm_s = 1.5;
			m_ScaledResolution_mm = null;
			m_MaxRotation_rpm = 62000;
			m_SpindleSwitchOnWait_ms = -1;
			// The switch-off wait has a concrete 20000 ms default, but m_UseSpindleSwitchOffWait
			// starts false, while the switch-on wait starts at -1.
			m_SpindleSwitchOffWait_ms = 20000;
			m_UseSpindleSwitchOffWait = false;
			m_UsePneumaticPressure = false;

			// Each instance gets its own warm-up info object, and m_LifeTimeData below also starts
			// as a new object.
			m_WarmUpInfo = new PritalioSettings_WarmUpInfo();

			// All three backlash values start at -1 together.
			m_BacklashX_mm = -1;
			m_BacklashY_mm = -1;
			m_BacklashZ_mm = -1;

			m_DefaultRotationForCurrentTool_rpm = -1;

			m_PenDownVelocity_mm = -1;
			// Unlike m_PenDownVelocity_mm, which starts at -1, this pen-down trajectory velocity
			// starts at 0.
			m_TrajectoryVelocity_PenDown_mm_s = 0;

			m_CameraFocusDistanceToSurface_mm = -1;
			// The dispense time starts at -1, the stop time at 0 and the wait before pen up at 100
			// ms.
			m_DispenseTime_ms = -1;
			m_DispenseStopTime_ms = 0;
			m_DispenseWaitTimeBeforePenUp_ms = 100;

			m_LifeTimeData = new LifeTimeCountingData();
		}
	}
}

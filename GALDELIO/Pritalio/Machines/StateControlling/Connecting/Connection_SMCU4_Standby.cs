using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Imaging;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Properties;
using BaseMotionFactory = GALDELIO.Pritalio.Machines.Properties.Resources;



namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Connection_SMCU4_Standby : Connection_SMCU4
	{
		/// <summary>
		/// The machine has been put into standby (connected, devices switched off).
		/// </summary>
		protected bool m_IsStandby;

		public bool IsStandby
		{
			get { return m_IsStandby; }
		}

		#region Konstruktor

		public Connection_SMCU4_Standby(PritalioController thePritalio) : base(thePritalio)
		{
		}

		#endregion



		#region Connect and disconnect

		/// <summary>
		/// Connects now to the device.
		/// </summary>
		/// <param name="theAskIfFailed">Defines whether to ask the user if connection establishing failed.</param>
		/// <returns>The result: Error code if establishing was not successful or 0 else.</returns>
		public override Result ConnectDevice(bool theAskIfFailed)
		{
			Result aResult;

			// The second argument is passed as false for every connect made through this override.
			aResult = ConnectDevice(theAskIfFailed, false);

			if (aResult == Result.OKAY)
			{
				//Switch on keep alive, if connection established.
				//Special: if only StandBy is done, then no startup
				//key is done. To signal Startup keep alive must be on.
				this.Pritalio.KeepAliveSwitch(true);

				//Focus camera
				if (m_Machine.Camera.FocusController != null)
				{
					//Arbitrary: -1.0 means the camera should focus.
					m_Machine.Settings2D.Camera.CurrentFocusDistanceToSurface_mm = -1.0;
				}

				// Standby is left only on a successful connect; on failure the previous standby
				// flag is kept.
				m_IsStandby = false;
			}


			return aResult;
		}


		/// <summary>
		/// Disconnects now.
		/// </summary>
		/// <param name="theIsRegular">Regular connection disconnect or not?</param>
		/// <returns>The result: Error code or 0 if all was okay.</returns>
		public override Result DisconnectDevice(bool theIsRegular)
		{
			Result aResult;

			if (m_Machine.Laser.IsAvailable() == true)
			{
				if (m_Machine.VacuumCleaner.CurrentState == ExhaustState.EXH_COOLDOWN)
				{
					m_Machine.Laser.Disconnect();

					m_Machine.VacuumCleaner.ForceSwitchOff();
				}
			}

			// Keep alive is switched off only when the base disconnect reports OKAY, so a failed
			// disconnect leaves it running.
			aResult = base.DisconnectDevice(theIsRegular);

			if (aResult == Result.OKAY)
			{
				this.Pritalio.KeepAliveSwitch(false);
			}

			return aResult;
		}

		#endregion
		
		
		#region StandBy and WakeUp

		/// <summary>
		/// Device is set to StandBy now.
		/// </summary>
		/// <returns>The result: Error code or 0 if all was okay.</returns>
		public override Result DeviceStandby()
		{
			Result aResult;
			string aString;

			// Calling standby twice does nothing the second time and reports OKAY.
			if (this.IsStandby == true)
			{
				return Result.OKAY;
			}

			try
			{
				Form aForm;

				aForm = this.Pritalio.InvokableForm;

				if (aForm != null)
				{
					bool aIsDisposed = aForm.IsDisposed;
				}
				
			}
			catch (Exception)
			{
			}


			this.Pritalio.PritalioSettings.SaveSettings();


			//Set StatusLight red/yellow blinking in standby
			this.Pritalio.StatusLight.SetLight(GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.RedAndYellowBlinking);
			this.Pritalio.StatusLight.CurrentLEDStatus = GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling.LEDStatus.LEDStatus_Standby;


			// Counters and tool info are written to the machine only when it supports machine
			// memory; the connection checksum is written only if the tool info write succeeded.
			if (this.Pritalio.SupportsWritingToMachineMemory == true)
			{
				this.Pritalio.LifeTimeCounter.WriteValues();

				GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.ToolInfoIO_SMCU4 aToolInfoIO = new ToolInfoIO_SMCU4(this.Pritalio);
				aResult = aToolInfoIO.WriteInfo();

				if (aResult == Result.OKAY)
				{
					ulong aChecksum;
					aChecksum = (ulong)LifeTimeCounter_SMCU4.ChecksumAllOk;

					this.Pritalio.FlashMemory.WriteConnectionChecksum(false, ref aChecksum);
				}

				this.Pritalio.FlashMemory.WriteCounters(true);
			}


			if (this.Pritalio.Camera != null)
			{
				this.Pritalio.Camera.CloseCamera();
			}


			this.Pritalio.SpindleMotor.SwitchOff(false, false);

			this.Pritalio.VacuumCleaner.ForceSwitchOff();

			this.Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished = DateTime.MinValue;


			// Only a non-dimmable camera light is forced off here; a dimmable one is left
			// unchanged.
			if (this.Pritalio.CameraLight.IsCameraLightDimmable == false)
			{
				this.Pritalio.CameraLight.ForceChangeCameraLight(0.0);
			}

			this.Pritalio.Startup.StopProcesses();


			// The start-state command is the last step; if it fails, standby is reported as failed
			// and m_IsStandby stays false, although settings, counters and devices have already
			// been handled above.
			aString = String.Format(BaseMotionFactory.COMMAND_GIVE_START_STATE);
			aResult = this.Pritalio.MotionIO.PutScriptCommand(aString);

			if (aResult != Result.OKAY)
			{
				m_IsStandby = false;
				return Result.ERROR_STANDBY;
			}


			// The stored connection checksum is reset only after the standby state is set, so a
			// failed standby keeps the old value.
			m_IsStandby = true;
			this.Pritalio.ConnectionChecksum = 0;

			return Result.OKAY;
		}
		
		
		
		/// <summary>
		/// Device is set from StandBy to normal mode now.
		/// </summary>
		/// <returns>The result: Error code or 0 if all was okay.</returns>
		public override Result DeviceWakeUp()
		{
			Result aResult;
			string aString;
			ModuleID aModuleID;


			aResult = Result.OKAY;

			try
			{

				// Nothing to do when already connected and not in standby; any other combination
				// runs the full wake-up.
				if ((this.m_IsConnected == true) && (this.m_IsStandby == false))
				{
					return Result.OKAY;
				}


				this.Pritalio.DeviceInfo.CleanDeviceInfo();

				this.Pritalio.Startup.HasErrorOccuredWhileInitializing = false;

				this.Pritalio.reInitMotionIoSettings();


				aModuleID = ModuleID.Pritalio_1;

				GALDELIO.Core.Client.InfoEventArgs anInfoEventArgs = new GALDELIO.Core.Client.InfoEventArgs(aModuleID, 0, "", InfoType.HARDWARE_STARTUP, 4, Resources.PritalioController_HARDWARE_START.ToString());
				this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, anInfoEventArgs);


				// Wake-up is refused when no connection type is set, when a virtual connection is
				// set for a non-virtual machine, or when a COM connection has a negative port ID.
				if ((this.Pritalio.PritalioSettings.TypeOfConnection == 0) ||
					((this.Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.VIRTUAL) && (this.Pritalio.MachineType != PritalioTypes.VIRTUAL)) ||
					((this.Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.COM) && (this.Pritalio.PritalioSettings.ConnectionPortID < 0)))
				{
					return Result.ERROR__NO_SEND_CONNECTION;
				}


				this.Pritalio.Startup.IsMachineReady = GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing.Startup2DBase.StartupState.Idle;

				aString = String.Format(Resources.PritalioController_WAKEUP_NO_CONNECTION.ToString());
				aResult = this.Pritalio.MotionIO.PutScriptCommand(aString);


				// Virtual machine types are forced to a virtual connection after the wake-up
				// command is sent, whether or not that command succeeded.
				if ((this.Pritalio.MachineType == PritalioTypes.VIRTUAL) ||
					(this.Pritalio.MachineType == PritalioTypes.VIRTUALPROTOWELD))
				{
					this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.VIRTUAL;
				}


				if (aResult != Result.OKAY)
				{
					return Result.ERROR_WAKEUP;
				}


				if (this.Pritalio.StatusLight != null)
				{
					// The light turns green only if preparing it for the connection succeeds;
					// otherwise it keeps its standby setting.
					if (this.prepareLightInConnection() == Result.OKAY)
					{
						this.Pritalio.StatusLight.SetLight(GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.Green);
					}
				}

				m_IsStandby = false;

				aResult = Result.OKAY;

			}
			catch (Exception)
			{
				aResult = Result.ERROR_HARDWARE;
			}



			return aResult;
		}

		#endregion


	}
}

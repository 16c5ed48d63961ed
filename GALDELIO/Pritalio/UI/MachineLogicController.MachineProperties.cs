using System;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Provides methods for a Pritalio machine
	/// </summary>
	public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
	{
		//===========================================================================================================
		// Public properties
		//===========================================================================================================
		/// <summary>
		/// Gets or sets, if the machine is currently operating (e.g. is printing)
		/// </summary>
		public bool IsMachineOperating
		{
			// This shares its backing field with the process-active state, so setting it also
			// changes what the base logic sees as an active process.
			get { return this.isProcessActive; }
			set { this.isProcessActive = value; }
		}

		/// <summary>
		/// Gets the state if the active process was aborted by the user
		/// </summary>
		public bool IsProcessAborted
		{
			// There is no setter here, so this flag can only be changed from inside the
			// controller.
			get { return this.myIsProcessAborted; }
		}

        /// <summary>
        /// Gets or sets the type of the machine (in the persistent machine settings, as well as in the transient
        /// settings)
        /// </summary>
        public PritalioTypes MachineType
        {
            get
            {
                GALDELIO.Core.UI.Common.PreferencesController prefsMgr = UILogicController.PreferencesController;
                string systemId = GetSystemNick();
                // Preference 1072 is keyed by the system nick, so each system keeps its own
                // configured machine type.
                string id = prefsMgr.GetStringValue(systemId, 1072);
                // A missing preference for this system gives null, which is reported as
                // PritalioTypes.UNDEFINED, the same result as an unparseable id.
                if (id == null)
                {
                    return PritalioTypes.UNDEFINED;
                }
                // A stored id equal to this decoded string is read as S63 before the enum parse is
                // tried, because Enum.Parse alone would not map it to that member.
                if (id == eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(126462) )
                {
                    return PritalioTypes.S63;
                }

                try
                {
                    // Enum.Parse is case-sensitive here and also accepts numeric text, so a stored
                    // "3" parses to whatever member has value 3 (or to an undefined value) instead
                    // of failing.
                    return (PritalioTypes)Enum.Parse(typeof(PritalioTypes), id);
                }
                catch
                {
                    // Any id that is not a member name, such as an empty string or unknown text,
                    // throws inside Enum.Parse and falls back to Null instead of surfacing an
                    // exception from the getter.
                    return PritalioTypes.UNDEFINED;
                }
            }
            set
            {
                GALDELIO.Core.UI.Common.PreferencesController prefsMgr = UILogicController.PreferencesController;
                string systemNick = GetSystemNick();

                // The enum name is stored as text, so the getter can parse it back with
                // Enum.Parse; setting Null stores "Null", which reads back as Null.
                prefsMgr.SetValue(systemNick, 1072, value.ToString());
            }
        }

		/// <summary>
		/// Gets the type of the machine that is currently connected with the UI
		/// </summary>
		public PritalioTypes ConnectedMachine
		{
			get
			{
                if (this.IsMachineConnected)
                {
                    // The type comes from the live controller, so it can differ from MachineType,
                    // which holds the configured value from the preferences.
                    return this.Pritalio.MachineType;
                }
				// Without a connection there is no live machine to ask, so Null is returned.
				return PritalioTypes.UNDEFINED;
			}
		}

        /// <summary>
        /// Gets a value indicating if a camera is available on the device
        /// </summary>
        public bool IsCameraAvailable
        {
            get
            {
                if (!this.IsMachineConnected)
                    return false;
                // Both the controller and its communication handler are checked because either can
                // be null even while IsConnected is true; in that case no camera is reported.
                if (this.Pritalio != null && this.Pritalio.CommunicationController != null)
                    return this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera);
                return false;
            }
        }

		/// <summary>
		/// Get the number of the holder
		/// </summary>
		public int ToolCount
		{
			// This counts the entries currently held in the holder list, and it bounds the valid
			// indices for GetToolFromHolder.
			get { return myToolInHolder.Count; }
		}

		//===========================================================================================================
		// Private methods
		//===========================================================================================================
		/// <summary>
		/// Setup the event connections between the machine and this controller
		/// </summary>
		/// <param name="thePritalio">Pritalio controller to use logic for</param>
		private void connectToMachineEvents(PritalioController thePritalio)
		{
			// With no controller there is nothing to subscribe to. The rest of the method assumes
			// CommunicationHandler is not null, because it subscribes to that handler's events
			// without checking it.
			if (null == thePritalio)
			{
				return;
			}

			// Warmup done
			thePritalio.EventsAndMessages.WarmUpDone -= new EventHandler(onWarmupDone);

			// Messages
			thePritalio.EventsAndMessages.MessageNeeded -= new EventHandler<GALDELIO.Pritalio.Machines.StateControlling.Messages.MessageEventArgs>(onMachineMessageNeeded);
			// Every handler is removed before it is added again, so calling this method twice for
			// the same controller never leaves a handler attached twice and never fires it twice
			// per event.
			thePritalio.EventsAndMessages.MessageWithDataNeeded -= new EventHandler<MessageWithDataArgs>(onMachineMessageWithDataNeeded);
			thePritalio.EventsAndMessages.MessageWithReturnValuesNeeded -= new EventHandler<MessageWithReturnValuesArgs>(onMessageWithReturnValuesNeeded);
			// These subscriptions are on the communication handler rather than the controller, so
			// swapping the handler without calling this method again leaves these events
			// unhandled.
			thePritalio.CommunicationController.TemporaryMessageNeeded -= new EventHandler<TemporaryMessageEventArgs>(onTemporaryMessageOccured);
			thePritalio.EventsAndMessages.AskingForCurrentToolNeeded -= new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(onCurrentToolNeeded);

			// Doors
			thePritalio.CommunicationController.CoverStateChanged -= new EventHandler<CoverStateEventArgs>(onCoverStateChanged);

			// Info stuff
			thePritalio.EventsAndMessages.PritalioControllerInfo -= new EventHandler<InfoEventArgs>(onMachineInfo);
			thePritalio.EventsAndMessages.ErrorOccured -= new EventHandler<GALDELIO.Pritalio.Machines.Machine.ErrorEventArgs>(onErrorOccured);
			thePritalio.EventsAndMessages.TransactionFinished -= new EventHandler<TransactionEventArgs>(onTransactionFinished);

			// Tool Changing
			thePritalio.EventsAndMessages.ManualToolExchangeNeeded -= new EventHandler<ToolExchangeNeededEventArgs>(onManualToolExchangeNeeded);
			thePritalio.EventsAndMessages.ToolControllerInfo -= new EventHandler<InfoEventArgs>(onToolControllerInfo);

			// Actives tool
			thePritalio.EventsAndMessages.ActiveToolInfo -= new EventHandler<ActiveToolInfoEventArgs>(onMachineActiveToolInfo);

			// Loaded Tool Task
			thePritalio.EventsAndMessages.LoadedToolTaskChanged -= new EventHandler<LoadedToolTaskChangedEventArgs>(onLoadedToolTaskChanged);

			// Vacuum and pressure
			thePritalio.CommunicationController.VacuumStateChanged -= new EventHandler(onVacuumStateChanged);
			thePritalio.EventsAndMessages.PressureStateChanged -= new EventHandler<PressureStateEventArgs>(onPressureStateChanged);

			// Rotation
			thePritalio.EventsAndMessages.RotationChanged -= new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(onRotationChanged);

			// Warming up
			thePritalio.EventsAndMessages.WarmingUp -= new EventHandler<Machines.StateControlling.Messages.WarmUpArgs>(onWarmingUp);

			// Diode state
			thePritalio.EventsAndMessages.DiodeTemperatureHigh -= new EventHandler(onDiodeTemperatureHigh);

			// Camera info
			thePritalio.CommunicationController.CameraInfo -= new EventHandler<CameraInfoEventArgs>(onCameraInfo);

			// Warmup done
			thePritalio.EventsAndMessages.WarmUpDone += new EventHandler(onWarmupDone);

			// Messages
			thePritalio.EventsAndMessages.MessageNeeded += new EventHandler<GALDELIO.Pritalio.Machines.StateControlling.Messages.MessageEventArgs>(onMachineMessageNeeded);
			thePritalio.EventsAndMessages.MessageWithDataNeeded += new EventHandler<MessageWithDataArgs>(onMachineMessageWithDataNeeded);
			thePritalio.EventsAndMessages.MessageWithReturnValuesNeeded += new EventHandler<MessageWithReturnValuesArgs>(onMessageWithReturnValuesNeeded);
			thePritalio.CommunicationController.TemporaryMessageNeeded += new EventHandler<TemporaryMessageEventArgs>(onTemporaryMessageOccured);
			thePritalio.EventsAndMessages.AskingForCurrentToolNeeded += new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(onCurrentToolNeeded);

			// Doors
			thePritalio.CommunicationController.CoverStateChanged += new EventHandler<CoverStateEventArgs>(onCoverStateChanged);

			// Info stuff
			thePritalio.EventsAndMessages.PritalioControllerInfo += new EventHandler<InfoEventArgs>(onMachineInfo);
			thePritalio.EventsAndMessages.ErrorOccured += new EventHandler<GALDELIO.Pritalio.Machines.Machine.ErrorEventArgs>(onErrorOccured);
			thePritalio.EventsAndMessages.TransactionFinished += new EventHandler<TransactionEventArgs>(onTransactionFinished);

			// Tool Changing
			thePritalio.EventsAndMessages.ManualToolExchangeNeeded += new EventHandler<ToolExchangeNeededEventArgs>(onManualToolExchangeNeeded);
			thePritalio.EventsAndMessages.ToolControllerInfo += new EventHandler<InfoEventArgs>(onToolControllerInfo);

			// Actives tool
			thePritalio.EventsAndMessages.ActiveToolInfo += new EventHandler<ActiveToolInfoEventArgs>(onMachineActiveToolInfo);

			// Loaded Tool Task
			thePritalio.EventsAndMessages.LoadedToolTaskChanged += new EventHandler<LoadedToolTaskChangedEventArgs>(onLoadedToolTaskChanged);

			// Vacuum and pressure
			thePritalio.CommunicationController.VacuumStateChanged += new EventHandler(onVacuumStateChanged);
			thePritalio.EventsAndMessages.PressureStateChanged += new EventHandler<PressureStateEventArgs>(onPressureStateChanged);

			// Rotation
			thePritalio.EventsAndMessages.RotationChanged += new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(onRotationChanged);

			// Warming up
			thePritalio.EventsAndMessages.WarmingUp += new EventHandler<Machines.StateControlling.Messages.WarmUpArgs>(onWarmingUp);

			// Diode state
			thePritalio.EventsAndMessages.DiodeTemperatureHigh += new EventHandler(onDiodeTemperatureHigh);

            // Camera
            thePritalio.CommunicationController.CameraInfo += new EventHandler<CameraInfoEventArgs>(onCameraInfo);
		}

        //===========================================================================================================
        // Public methods
        //===========================================================================================================
        /// <summary>
        /// Update the UI dependent on the configured depth limiter status
        /// </summary>
        public void UpdateDepthLimiterStatus()
        {
            TripleState state;
            if (true == this.IsMachineConnected)
            {
                // The state is read from the connected machine each time, so this method must be
                // called again whenever the limiter changes.
                state = this.Pritalio.Pen.IsDepthLimiterMounted;
            }
            else
            {
                // With no machine connected the status panel is given True, so the indicator shows
                // a fixed state instead of reading DepthLimiter from a missing controller.
                state = TripleState.True;
            }
            ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.SetIsDepthLimiterStatus(state); 
        }

        // Tool of holder
        //===========================================================================================================
        /// <summary>
        /// Gets an entry in the tool holder
        /// </summary>
        /// <param name="theIndex">the index of the tool to get</param>
        /// <returns>Tool in holder whose index corresponds to the given index.
        /// Returns a tool with 0,0,0 as coordinates if theIndex was invalid</returns>
        public ToolOfToolHolder GetToolFromHolder(int theIndex)
        {
            ToolOfToolHolder ret = new ToolOfToolHolder();
            // Indices outside 0..Count-1, including negative ones, never throw; the caller gets a
            // default tool instead.
            if ((theIndex >= 0) && (theIndex < myToolInHolder.Count))
            {
                return myToolInHolder[theIndex];
            }
            // The returned default is a fresh instance not held in the holder list, so changing it
            // does not affect the stored tools.
            return ret;
        }
    }
}

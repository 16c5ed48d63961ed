namespace GALDELIO.Pritalio.UI
{
	using System.Collections.Generic;
	using GALDELIO.Core.IContracts;
	using GALDELIO.CPro2DBase.Machines.Enumerations;
	using GALDELIO.Pritalio.Machines;
	using GALDELIO.Pritalio.Machines.Common;
	using GALDELIO.Pritalio.Machines.Machine;
	using GALDELIO.Pritalio.Machines.StateControlling;
	using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
	using GALDELIO.Core.Client.IContracts.Enumerations;

	/// <summary>
	/// The UI-related logic controller for the device mechanics.
	/// </summary>
	public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
	{
        public bool MachineConnectFirstFound()
        {
            bool myResult = false;
            // Message handling is on only for the connect attempt and is switched off again
            // afterwards. If the inner call throws, it stays on.
            Messages.ConnectionStarted = true;
            myResult = machineConnectFirstFound();
            Messages.ConnectionStarted = false;
            return myResult;
        }

        public bool MachineConnectToPreselected()
        {
            bool myResult = false;
            Messages.ConnectionStarted = true;
            myResult = machineConnectToPreselected();
            Messages.ConnectionStarted = false;
            if (myResult)
            {
                // The views are refreshed only after a successful connect. The first-found and
                // set-views wrappers do not refresh.
                CPro2DBase.UI.OperationUtilities.GetActiveView().UpdateView(true);
            }
            return myResult;
        }

        public bool MachineConnectSetViews(PritalioTypes theMachine, bool theAskIfConnectionFailed)
		{
            bool myResult = false;
            Messages.ConnectionStarted = true;
            myResult = machineConnectSetViews(theMachine, theAskIfConnectionFailed);
            Messages.ConnectionStarted = false;
            return myResult;
        }

        #region machine connect logic

        /// <summary>
        /// Connects from the application base class.
        /// </summary>
        private bool machineConnectFirstFound()
		{
            PritalioController myProto = null;
            if (myMachine != null)
            {
                if (Pritalio.IsConnected)
                {
                    return true;
                }

                // A machine that exists but is not connected is tried as the preselected type
                // first; the first-found search runs only if that attempt fails.
                if (machineConnectToPreselected())
                {
                    return true;
                }
            }

            if (myMachine == null)
            {
                // With no machine yet, an S63 controller is created only so the device search
                // below has a connection object to run on.
                MachineType = PritalioTypes.S63;
                myProto = null;
				PritalioController.CreatePritalioController(MachineType, out myProto, HostApplication.Pritalio);

                // Register events, because some client commands work and we want to listen to their events
                // e.g. GetBoardSeries Command or SetMachineMode Command or ShowMessageDisplay Command
                connectToMachineEvents(myProto);

                myMachine = myProto;
            }

            if (myMachine == null)
            {
                // This should not happen. If it actually did then Pritalio is not created
                MachineType = PritalioTypes.UNDEFINED;
                return false;
            }

            // If the lock cannot be taken, no initialisation runs and the machine type is reset to
            // None.
            if (!lockConnection())
            {
                MachineType = PritalioTypes.UNDEFINED;
                return false;
            }

            // Refresh camera view.
            connectCameraView();
            // Initialize runs only while the connection lock is held; lockConnection, Initialize,
            // UpdateMaterialParameters and releaseConnection keep this order so the lock is
            // released before the result is checked.
            myMachineError = Pritalio.InitClient(UILogicController.MainFrame, GetConfigPath(), UILogicController.Instance.ToolLibrary);
            UpdateMaterialParameters();
            releaseConnection();

            if (myMachineError != Result.OK)
            {
                MachineType = PritalioTypes.UNDEFINED;
                return false;
            }

            Dictionary<ConnectionDescription.Immutable, PritalioTypes> myConnections;
            // Only the first device found is used: the loop returns on its first pass, and an
            // empty result falls through to MachineType None.
            if (Pritalio.Connection.TryConnectDevices(out myConnections, false) == Result.OK)
            {
                foreach (KeyValuePair<ConnectionDescription.Immutable, PritalioTypes> myConnection in myConnections)
                {
                    MachineType = myConnection.Value;
                    // The S63 controller created above exists only to search for devices, so it is
                    // disconnected, disposed and cleared before machineConnectSetViews builds the
                    // controller for the type that was found.
                    Pritalio.Connection.DisconnectDevice();
                    Pritalio.ExitClient();
                    myMachine = null;
                    return machineConnectSetViews(MachineType, true);
                }
            }

            MachineType = PritalioTypes.UNDEFINED;
            return false;
        }

        /// <summary>
        /// Connects the machine to preselected.
        /// </summary>
        private bool machineConnectToPreselected()
        {
            PritalioTypes myMachineType;

            if (myMachine != null)
            {
                // get last known machine type from machine base class
                myMachineType = MachineType;
            }
            else
            {
                // Without an existing machine there is no last known type, so nothing can be
                // preselected.
                return false;
            }

            // connect to preselected machine
            if (myMachineType == PritalioTypes.UNDEFINED)
            {
                // no machine preselected -> abort
                return false;
            }

            if (lockConnection())
            {
                // Refresh camera view.
                connectCameraView();

                // get last known error
                myMachineError = Pritalio.InitClient(UILogicController.MainFrame, GetConfigPath(), UILogicController.Instance.ToolLibrary);
                UpdateMaterialParameters();
                releaseConnection();

                // connected to machine
                if (myMachineError == Result.OK)
                {
                    // We have an initialized machine and we should reload the frames view controller user interfaces
                    return machineConnectSetViews(myMachineType, false);
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the Pritalio to the frame in which the camera is presented.
        /// </summary>
        private void connectCameraView()
        {
            ICameraView myCam = null;

            // The cast throws if MainFrame is not a FormMainFrame.
            myCam = ((FormMainFrame)UILogicController.MainFrame).CameraViewFrame as ICameraView;
            // The camera view is assigned only when it differs from the main frame's current view;
            // a null CameraView from the frame is also assigned.
            if (Pritalio.Camera.CameraView != myCam)
            {
                // Assign camera here
                Pritalio.Camera.CameraDialog = myCam as System.Windows.Forms.Form;
            }
        }

        #endregion
    }
}

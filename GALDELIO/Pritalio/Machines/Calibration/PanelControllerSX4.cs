/*
 * Connects a calibration panel form to the machine controller. StartPanel creates or reuses the
 * form, wires its two events to this class and shows it. Action IDs from the form are dispatched
 * in executeCommand, which runs cover, laser, stress-test or camera routines and prints a green or
 * red result line. Free-text commands go to sendCommand, which picks by prefix between a light
 * test, a parameter lookup, a send-and-read exchange or a plain send, then echoes the reply in
 * blue. trackCameraTemp and displayTemp share a timer field and a flag to toggle a temperature
 * readout.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.IO.Ports;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Timers;

namespace GALDELIO.Pritalio.Machines.Calibration {
	/// <summary>
	/// PanelControlerSX4 handles all events like in panel caused by user.
	/// </summary>
	public class PanelControllerSX4 {

		// private members

		private PritalioController m_Pritalio;
		/// <summary>
		/// True while the temperature readout is meant to run; each TrackCameraTemp action flips
		/// it, so repeated presses alternate between starting and stopping the timer.
		/// </summary>
		private bool isCameraTracking = false;
		private PanelFormSX4 m_Dialog;
        /// <summary>
        /// Elapsed fires on a thread-pool thread, so displayTemp runs there and not on the form's
        /// thread.
        /// </summary>
        private System.Timers.Timer m_CameraTempTimer;

        #region Initialize

		/// <summary>
		/// Constructor of PanelController class
		/// </summary>
		/// <param name="thePritalio"></param>
		public PanelControllerSX4(PritalioController thePritalio) {
			// A null controller leaves the field null; executeCommand branches then skip their
			// calls and report NotImplemented.
			if (thePritalio != null) m_Pritalio = thePritalio;
		} // PanelController


        /// <summary>
        /// Used by sendCommand to strip every non-digit, e.g. "PMX 12" becomes "12".
        /// </summary>
        static Regex digitsOnly = new Regex(@"[^\d]"); // matches anything that's NOT a digit
		
		
		/// <summary>
		/// Start PanelControlerSX4
		/// </summary>		
		public void StartPanel() {

			// An open form is reused; one that was closed and disposed is replaced by a new
			// instance.
			if (m_Dialog == null || m_Dialog.IsDisposed) {
				m_Dialog = new PanelFormSX4();
			} // if

			isCameraTracking = false;

			// Removing before adding keeps exactly one subscription per handler when StartPanel
			// runs again on the same form; removing an absent handler does nothing.
			m_Dialog.LPActionsCommandEvent -= new EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(this.LPActionsCommandEventHandler);
			m_Dialog.LPActionsCommandEvent += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(this.LPActionsCommandEventHandler);
			m_Dialog.LPActionsSendCommandEvent -= new EventHandler<GALDELIO.Core.Utility.EventArgs.MsgEventArgs>(this.LPActionsSendCommandEventHandler);
			m_Dialog.LPActionsSendCommandEvent += new EventHandler<GALDELIO.Core.Utility.EventArgs.MsgEventArgs>(this.LPActionsSendCommandEventHandler);
			m_Dialog.Pritalio = m_Pritalio;
			m_Dialog.InitAlgoSettings();
			m_Dialog.Show();
		} // StartPanel

		#endregion Initialize

		#region Command Event Handler

		/// <summary>
		/// CommandEventHandler for LPAction
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LPActionsCommandEventHandler(object sender, GALDELIO.Core.Utility.EventArgs.IdEventArgs e) {
			try
			// use exception handler for host commands 
			{
				// An ID with no matching enum member reaches no case and is reported as
				// NotImplemented; exceptions thrown by any action land in the catch below together
				// with this ID.
				PanelFormSX4.LPActions theAction = (PanelFormSX4.LPActions)e.ID;
				executeCommand(theAction);
			} // try
			catch (Exception exc) {
				// Uses the controller's message service when both it and its EventsAndMessages
				// exist, otherwise the generic UIHelper fallback.
				if (m_Pritalio != null && m_Pritalio.EventsAndMessages != null)
					m_Pritalio.EventsAndMessages.ShowException(m_Dialog, m_Dialog, exc, Messages.MessageResource.strEV_HostIfMsgErrorSendingMessageToPanelController, new object[] { e.ID });
				else {
					UIHelper.ServiceExceptionMessage(this, exc, Messages.MessageResource.strEV_HostIfMsgErrorSendingMessageToPanelController, new object[] { e.ID });
				} // if - else
			} // catch
		} // CommandEventHandler

		/// <summary>
		/// LPActionsSendCommandEventHandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LPActionsSendCommandEventHandler(object sender, GALDELIO.Core.Utility.EventArgs.MsgEventArgs e) {
			sendCommand(e.Message);
		} // LPActionsSendCommandEventHandler

		/// <summary>
		/// executeCommand
		/// </summary>
		/// <param name="theCommand"></param>
		private void executeCommand(PanelFormSX4.LPActions theCommand) {

			// Stays NotImplemented for actions with no branch, for RunLaserWarmup,
			// MemoryDumpStressTest, TrackCameraTemp, LaserPowerCalibration and when m_Pritalio is
			// null, so these always print the red warning line.
			Result theResult = Result.NotImplemented;

			switch (theCommand) {
				case PanelFormSX4.LPActions.DisableDiode:
                    // The diode is switched indirectly by reporting a cover state: gated cover
                    // opened disables it, cover closed enables it.
                    if ( m_Pritalio!=null )
                       theResult = m_Pritalio.Cover.CoverStateChanged(State.CoverState.GatedCoverOpened);
					break;

				case PanelFormSX4.LPActions.EnableDiode:
                    if (m_Pritalio != null)
                        theResult = m_Pritalio.Cover.CoverStateChanged(State.CoverState.CoverClosed);
					break;

				case PanelFormSX4.LPActions.EnableLaser:
                    // Second argument is 0 here and 1 for EnableLaserStationary.
                    if (m_Pritalio != null)
                        theResult = m_Pritalio.PritalioLaser.EnableLaser(true, 0);
					break;

				case PanelFormSX4.LPActions.EnableLaserPowerCircuit:
                    if (m_Pritalio != null)
                    {
                        theResult = m_Pritalio.PritalioLaser.Connect();
                    }
                    
					break;

				case PanelFormSX4.LPActions.DisableLaserGate:
                    if ( m_Pritalio != null)
                        theResult = m_Pritalio.PritalioLaser.EnableLaser(false, 0);
					break;

				case PanelFormSX4.LPActions.RunLaserWarmup:
					break;

				case PanelFormSX4.LPActions.LaserPowerCalibration:
                    if (m_Pritalio != null)
                    {
                        // Runs the lost-step stress test with arguments 50 and 1.
                        LostStepCheck FIFOTest = new LostStepCheck(m_Pritalio);
                        FIFOTest.StressTest(50, 1);
                    }
                    
					break;

				case PanelFormSX4.LPActions.EnableLaserStationary:
                    if (m_Pritalio != null)
                    {
                        // The message box blocks until dismissed, so the laser is enabled only
                        // after the user clicks OK.
                        MessageBox.Show("Laser is enabled stationary.");
                        theResult = m_Pritalio.PritalioLaser.EnableLaser(true, 1);
                    }
                    
					break;

				case PanelFormSX4.LPActions.GetLaserStatus:
                    if (m_Pritalio != null) {
                        m_Dialog.PutTextToConsole("Laser status:");
                        string[] laserStatus;
                        // Status lines are printed one per console line under the heading; the
                        // result is set to NoError by hand because the helper's return value is
                        // not checked.
                        m_Pritalio.PritalioLaser.GetLaserStatusDescriptionHelper(out laserStatus);
                        foreach (string status in laserStatus)
                        {
                            m_Dialog.PutTextToConsole(status);
                        }
                        theResult = Result.NoError;
                    }
					break;

				case PanelFormSX4.LPActions.MemoryDumpStressTest:
					break;

				case PanelFormSX4.LPActions.TrackCameraTemp:
					// Only toggles the timer; the result stays at its default.
					trackCameraTemp();					
					break;

			} // switch

			// Every result other than NoError, NotImplemented included, is printed in red.
			if (theResult != Result.NoError) {
				m_Dialog.PutTextToConsole(theCommand.ToString() + " warning received. Reason:" + theResult.ToString(), Color.Red);
			}
            else
            {
                m_Dialog.PutTextToConsole(theCommand.ToString() + " executed. Result:" + theResult.ToString(), Color.Green);
            }
		} // executeCommand

		#endregion Event Handler
        
        /// <summary>
        /// Tracks the camera temperature in a timer loop
        /// </summary>
		private void trackCameraTemp()
		{
			// Stopping unsubscribes, stops and disposes the timer; the field keeps the disposed
			// instance until the next start replaces it.
			if (isCameraTracking)
			{
				isCameraTracking = false;
				if (m_CameraTempTimer != null) {
					m_CameraTempTimer.Elapsed -= new System.Timers.ElapsedEventHandler(displayTemp);
					m_CameraTempTimer.Stop();
					m_CameraTempTimer.Dispose();
				} // if
			} else {
				isCameraTracking = true;
				if (m_CameraTempTimer != null) {
					m_CameraTempTimer.Dispose();
				} // if

				m_CameraTempTimer = new System.Timers.Timer();
				// Interval is 5000 ms and the timer keeps firing until stopped, giving one reading
				// every five seconds.
				m_CameraTempTimer.Interval = 5000;
				m_CameraTempTimer.Elapsed += new System.Timers.ElapsedEventHandler(displayTemp);
				m_CameraTempTimer.Start();
			} // else
		} // trackCameraTemp
		
		/// <summary>
		/// displayTemp visualize it in the console
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void displayTemp(object sender, EventArgs e) {
			double currentTemp = 0;
			int resoultion = 1000;
			// A failed read prints nothing for that tick.
			if (m_Pritalio.Camera.ReadCameraSensorTemperature(ref currentTemp) == Result.NoError) {
				// Truncates toward zero to three decimals, e.g. 23.45678 gives 23456.78, cast to
				// 23456, then 23.456.
				currentTemp = (int)(currentTemp * resoultion) / (double)resoultion;
				m_Dialog.PutTextToConsole("Camera Temp=" + currentTemp.ToString() + "°C");
			} // if		
		} // displayTemp

		/// <summary>
		/// sendCommand
		/// </summary>
		/// <param name="myCommand"></param>
		private void sendCommand(string myCommand) {
			string strTo = "";
			// Matched exactly and checked first, so the board test and the PMX branch win over the
			// checkbox test below.
			if (myCommand == "LASER_CTL_BOARD_STATUS") {
				panelHelper();
				strTo = "Panel test finished.";

			} else if (myCommand.StartsWith("PMX")) {
                // With no digits nothing is read and the reply stays empty; more digits than fit
                // an int make Convert.ToInt32 throw.
                myCommand = digitsOnly.Replace(myCommand, "");
                if (myCommand.Length > 0)
                {
                    int parameterNumber = Convert.ToInt32(myCommand);
                    m_Pritalio.ReadMachineParameterValue(parameterNumber, out strTo);
                }

			} else if (myCommand.StartsWith("LC_GET_FIRMWARE_INFO") ||
				myCommand.StartsWith("LS_GET_FIRMWARE_INFO") ||
				myCommand.StartsWith("MDMP") ||
				myCommand.StartsWith("MESSAGE") ||
				myCommand.StartsWith("LIO_R") ||
				m_Dialog.getLCCheckbox()) {

				// With the checkbox set, every command not caught above is sent with an "M24?"
				// prefix through the send-and-read path.
				if (m_Dialog.getLCCheckbox()) {
                    myCommand = "M24?" + myCommand;
				}

                m_Pritalio.SendAndGetResponse(myCommand, ref strTo);
                // An empty reply is shown as "No response." rather than a blank.
                if (strTo == string.Empty)
                {
                    strTo = "No response.";
                }

			} else if (myCommand != string.Empty) {
                try
                {
                    // Sent without waiting for a reply; any exception is replaced by a fixed
                    // message.
                    m_Pritalio.SendCommandString(myCommand);
                    strTo = "Command sent: " + myCommand;
                }
                catch
                {
                    strTo = "Cannot send command ...";
                }
			} // else
            
            // Echoes the command as modified above, so "PMX 12" shows as "> 12 = ..." and a
            // prefixed command shows its "M24?".
            m_Dialog.PutTextToConsole("> " + myCommand + " = " + strTo, Color.Blue);
		} // sendCommand

        /// <summary>
        /// a helper for PanelSX4 test
        /// </summary>
        private void panelHelper() {
            // Sends one setup command, then 50 rounds of random values with a 300 ms pause each,
            // blocking the calling thread for at least 15 s, and ends with a bare "LIO_W 24 3".
            Random rng = new Random();
            int laserAirBlastPulse;
            int angleX;
            int angleY;
            int angleZ;
            int count = 0;
            int step = 3;
            // Upper bound is exclusive, so angleX is 0 to 5; the values in the loop are 1 to 99.
            angleX = rng.Next(0, 6);
            m_Pritalio.MotionIO.PutScriptCommand("LIO_W 24 " + step.ToString() + " " + angleX.ToString() + " 0 0");

            while (count != 50) {
                laserAirBlastPulse = rng.Next(1, 100);
                angleY = rng.Next(1, 100);
                angleZ = rng.Next(1, 100);
                // Argument order places the pulse value in the first slot, angleZ in the second
                // and angleY in the third.
                insideHelper(laserAirBlastPulse, angleZ, angleY);
                System.Threading.Thread.Sleep(300);
                count++;
            }
            m_Pritalio.MotionIO.PutScriptCommand("LIO_W 24 3");
        }


        /// <summary>
        /// Writes three commands in order, each carrying one value in its own position with the
        /// other two set to 0.
        /// </summary>
        private void insideHelper(int theR, int theG, int theB) {
            m_Pritalio.MotionIO.PutScriptCommand("LIO_W 24 3 " + theR + " 0 0");
            m_Pritalio.MotionIO.PutScriptCommand("LIO_W 24 3 0 " + theG + " 0");
            m_Pritalio.MotionIO.PutScriptCommand("LIO_W 24 3 0 0 " + theB);
        }
	} // class
} // Namespace

#if UNITTEST

#define NOLOGGER

#endif

#region Using directives

using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.EventArgs;
using Laser;
using DeviceError;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Controller;

using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.ToolControlling;

using GALDELIO.Pritalio.Machines.UI;

#endregion Using directives

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public class LaserPanelController
    {
        #region Member variables

        PritalioController m_Pritalio;
        LaserPanelForm m_Dialog;

        private static Regex digitsOnly = new Regex(@"[^\d]");

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        public LaserPanelController(PritalioController thePritalio)
        {
            if (thePritalio == null)
                return;

            m_Pritalio = thePritalio;
        }

        #endregion

        #region Methoden

        public void StartPanel()
        {
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new LaserPanelForm();
                m_Dialog.LPActionsSendCommandEvent += new EventHandler<MsgEventArgs>(LPActionsSendCommandEventHandler);
                m_Dialog.LPActionsCommandEvent += new EventHandler<IdEventArgs>(LPActionsCommandEventHandler);
            }

            m_Dialog.Show();

        }

        #endregion
        private void LPActionsCommandEventHandler(object sender, IdEventArgs e)
        {
            try
            {
                executeCommand((LaserPanelForm.LPActions)e.ID);
            }
            catch (Exception exception)
            {
                UIHelper.ServiceExceptionMessage(this, exception, LocalStrings.LaserPanelInternalErrorOutputText, e.ID);
            }
        }
        private void LPActionsSendCommandEventHandler(object sender, MsgEventArgs e)
        {
            sendCommand(e.Message);
        }
        private void executeCommand(LaserPanelForm.LPActions theCommand)
        {
            Result aResult = Result.NotExecuted;
            string[] laserStatusArray;
            LostStepCheck toolChanger;
            ToolSensorLSCController toolsensor;

            switch (theCommand)
            {
                case LaserPanelForm.LPActions.GetLaserPowerCircuitStatus:
                    if (m_Pritalio != null) aResult = m_Pritalio.PritalioLaser.GetLaserCircuitPowerStatus(true);
                    break;
                case LaserPanelForm.LPActions.LaserPowerCalibration:
                    if (m_Pritalio != null)
                    {

                        toolChanger = new LostStepCheck(m_Pritalio);

                        toolChanger.StressTest(50, 1);
                    }
                    break;
                case LaserPanelForm.LPActions.EnableDiode:
                    if (m_Pritalio != null) aResult = m_Pritalio.Cover.CoverStateChanged(State.CoverState.CoverOpen);
                    break;
                case LaserPanelForm.LPActions.DisableDiode:
                    if (m_Pritalio != null) aResult = m_Pritalio.Cover.CoverStateChanged(State.CoverState.CoverClose);
                    break;
                case LaserPanelForm.LPActions.EnableLaser:
                    if (m_Pritalio != null) aResult = m_Pritalio.PritalioLaser.EnableLaser(true, 0);
                    break;
                case LaserPanelForm.LPActions.EnableLaserStationary:
                    if (m_Pritalio != null)
                    {
                        MessageBox.Show("The laser will be enabled in stationary mode.");
                        aResult = m_Pritalio.PritalioLaser.EnableLaser(true, 1);
                    }
                    break;
                case LaserPanelForm.LPActions.DisableLaserGate:
                    if (m_Pritalio != null) aResult = m_Pritalio.PritalioLaser.EnableLaser(false, 0);
                    break;
                case LaserPanelForm.LPActions.EnableLaserPowerCircuit:
                    if (m_Pritalio != null) aResult = m_Pritalio.PritalioLaser.Connect();
                    break;
                case LaserPanelForm.LPActions.DisableLaserPowerCircuit:
                    if (m_Pritalio != null) aResult = m_Pritalio.PritalioLaser.Disconnect();
                    break;
                case LaserPanelForm.LPActions.RunLaserWarmup:
                    if (m_Pritalio != null)
                    {

                        toolsensor = new ToolSensorLSCController(m_Pritalio);

                        toolsensor.StressTest(50, 1);
                    }
                    break;
                case LaserPanelForm.LPActions.GetLaserStatus:
                    if (m_Pritalio != null)
                    {
                        m_Dialog.PutTextToConsole("Laser status");
                        m_Pritalio.PritalioLaser.GetLaserStatusDescriptionHelper(out laserStatusArray);
                        foreach (String status in laserStatusArray)
                        {
                            m_Dialog.PutTextToConsole(status);
                        }
                        aResult = Result.Ok;
                    }
                    break;
                default:
                    break;
            }

            if (aResult != Result.Ok)
                m_Dialog.PutTextToConsole(theCommand.ToString() + @": " + aResult.ToString(), Color.Red);
            else
                m_Dialog.PutTextToConsole(theCommand.ToString() + @": " + aResult.ToString(), Color.Green);
        }

        private void sendCommand(string myCommand)
        {
            string myResponse = "";

            if (myCommand == "getHomeSwitchProRatio3")
            {
                panelHelper();
                myResponse = "Demo finished";
            }
            else if (myCommand.StartsWith("getNV"))
            {
                myCommand = digitsOnly.Replace(myCommand, ""); // Remove... | ([^\d])

                if (myCommand.Length > 0)
                {
                    m_Pritalio.ReadMachineParameterValue(Convert.ToInt32(myCommand), out myResponse);
                }
            }
            else if (myCommand.StartsWith("mc1011")        // enable CompScript FREEZE
                || myCommand.StartsWith("mc1012")     // disable CompScript FREEZE
                || myCommand.StartsWith("mc1700")     // C#-Script LOG
                || myCommand.StartsWith("mc1007")     // Echo real time
                || myCommand.StartsWith("getCyclingCount")
                || m_Dialog.getLCCheckbox())
            {
                if (m_Dialog.getLCCheckbox())
                {
                    myCommand = LocalStrings.AppendScriptIndex + myCommand;
                }

                m_Pritalio.SendAndGetResponse(myCommand, ref myResponse);

                if (myResponse == string.Empty)
                {
                    myResponse = LocalStrings.ResponseEmptyOutputText;
                }
            }
            else if (myCommand != string.Empty)
            {
                try
                {
                    m_Pritalio.SendCommandString(myCommand);
                    myResponse = LocalStrings.IgnoreEmptyOutputText + myCommand;
                }
                catch
                {
                    myResponse = "Sending the command failed";
                }
            }

            m_Dialog.PutTextToConsole(LocalStrings.SendCommandOutputText + myCommand + LocalStrings.AnswerFromMachineOutputText + myResponse, Color.Blue);
        }

        private void panelHelper()
        {
            int LoopCount = 0;
            int randomR = 0;
            int randomG = 0;
            int randomB = 0;
            int demoMode = 0;
            int randomQuality = 0;

            Random rand = new Random();

            demoMode = 3;
            randomQuality = rand.Next(0, 6);

            m_Pritalio.MotionIO.PutScriptCommand(@"mc1001 " + demoMode + @" " + randomQuality + @" 1 1 3 1 1");

            while (LoopCount < 50)
            {
                randomR = rand.Next(1, 100);
                randomB = rand.Next(1, 100);
                randomG = rand.Next(1, 100);

                insideHelper(randomR, randomG, randomB);

                System.Threading.Thread.Sleep(300);  //wait

                LoopCount++;
            }

            m_Pritalio.MotionIO.PutScriptCommand(@"mc1003 2000");
        }

        private void insideHelper(int theR, int theG, int theB)
        {
            m_Pritalio.MotionIO.PutScriptCommand(@"mc4 " + theR + @" 20 0 0 3");
            m_Pritalio.MotionIO.PutScriptCommand(@"mc4 " + theG + @" 20 0 0 4");
            m_Pritalio.MotionIO.PutScriptCommand(@"mc4 " + theB + @" 20 0 0 5");
        }
    }
}

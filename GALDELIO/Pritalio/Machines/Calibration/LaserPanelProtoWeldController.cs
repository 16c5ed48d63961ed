/*
 * Runs a laser panel test window for a machine controller. StartPanel creates the form, attaches
 * its two events and shows it. Button presses arrive as numeric IDs, run against the laser or
 * movement objects, and print green or red results. Typed commands are routed by prefix to a
 * parameter read, a send-and-reply call, a plain command send, or a scripted acknowledgement test,
 * then echoed in blue. The handlers are attached only in StartPanel, so m_Dialog is set whenever
 * they run.
 */
using System;
using System.Reflection;
using GALDELIO.Core.UI.Common.CoreResources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Core.Utility.EventArgs;
using System.Text.RegularExpressions;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Drawing;

using System.Diagnostics;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public class LaserPanelProtoWeldController
    {
        private PritalioController m_Pritalio;
        private LaserPanelProtoWeldForm m_Dialog = null;
        /// <summary>
        /// The pattern matches every non-digit, so replacing matches with "" keeps only digits;
        /// "GET 12a3" becomes "123".
        /// </summary>
        static Regex digitsOnly = new Regex(@"[^\d]");

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LaserPanelProtoWeldController(PritalioController thePritalio)
        {
            this.m_Pritalio = thePritalio;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartPanel()
        {
            // A new form is built only when none exists or the previous one was disposed;
            // otherwise the same form is shown again, so its events are never subscribed twice.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new LaserPanelProtoWeldForm();
                m_Dialog.LPActionsCommandEvent += new EventHandler<IdEventArgs>(this.LPActionsCommandEventHandler);
                m_Dialog.LPActionsSendCommandEvent += new EventHandler<MsgEventArgs>(this.LPActionsSendCommandEventHandler);
            }
            m_Dialog.Show();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LPActionsCommandEventHandler(object sender, IdEventArgs e)
        {
            try
            {
                // The cast does not check that the ID is a defined LPActions value; an undefined
                // one reaches the default branch. Any exception is reported through UIHelper
                // together with the raw ID.
                LaserPanelProtoWeldForm.LPActions theCmd = (LaserPanelProtoWeldForm.LPActions)e.ID;
                this.executeCommand(theCmd);
            }
            catch (Exception e1)
            {
                UIHelper.ServiceExceptionMessage(this, e1, MethodBase
                    .GetCurrentMethod().Name, new object[] { e.ID });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LPActionsSendCommandEventHandler(object sender, MsgEventArgs e)
        {
            this.sendCommand(e.Message);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void executeCommand(LaserPanelProtoWeldForm.LPActions theCommand)
        {
            // The result stays NotExecuted when m_Pritalio is null or the command is unknown, so
            // those cases print a red "not ok" line.
            GALDELIO.Core.Client.IContracts.Enumerations.Result theResult = Result.NotExecuted;
            switch (theCommand)
            {
                case LaserPanelProtoWeldForm.LPActions.GetLaserPowerCircuitStatus:
                    if (m_Pritalio != null)
                    {
                        theResult = m_Pritalio.PritalioLaser.GetLaserCircuitPowerStatus(true);
                    }
                    break;
                // The stationary variant first shows a modal message box, which blocks until it is
                // dismissed, and passes 1 as the second argument where EnableLaser passes 0.
                case LaserPanelProtoWeldForm.LPActions.EnableLaserStationary:
                    if (m_Pritalio != null)
                    {
                        MessageBox.Show("Enable Laser 1");
                        theResult = m_Pritalio.PritalioLaser.EnableLaser(true, 1, true);
                    }
                    break;
                case LaserPanelProtoWeldForm.LPActions.EnableLaser:
                    if (m_Pritalio != null)
                    {
                        theResult = m_Pritalio.PritalioLaser.EnableLaser(true, 0, true);
                    }
                    break;
                case LaserPanelProtoWeldForm.LPActions.DisableLaser:
                    if (m_Pritalio != null)
                    {
                        theResult = m_Pritalio.PritalioLaser.EnableLaser(false, 0);
                    }
                    break;
                case LaserPanelProtoWeldForm.LPActions.MoveToSensor:
                    if (m_Pritalio != null)
                    {
                        theResult = m_Pritalio.Movement.MoveAbs(52, 250); 
                    }
                    break;
                default:
                    // Debug.Assert stops only debug builds; release builds fall through to the
                    // result check.
                    Debug.Assert(false);
                    break;
            }

            // Each outcome is echoed with the action name and result, e.g. "EnableLaser not ok
            // NotExecuted" when m_Pritalio is null.
            if (theResult == Result.Ok)
            {
                m_Dialog.PutTextToConsole(theCommand.ToString() + " ok "
                    + theResult.ToString(), Color.Green);
                return;
            }
            else
            {
                m_Dialog.PutTextToConsole(theCommand.ToString() + " not ok "
                    + theResult.ToString(), Color.Red);
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sendCommand(string myCommand)
        {

            String theReply;

            theReply = "";
            // Only an exact match runs the acknowledgement test, which sleeps 50 times for 300 ms,
            // blocking the calling thread for at least 15 seconds.
            if (myCommand == "testfunctionPanel")
            {
                panelHelper();
                theReply = "panel test finished";
            }
            else if (myCommand.StartsWith("GET"))
            {
                // myCommand is overwritten here, so the echo shows only the digits. A bare "GET"
                // leaves nothing, skips the read and echoes an empty reply. A digit string beyond
                // Int32 range makes Convert.ToInt32 throw.
                myCommand = digitsOnly.Replace(myCommand, "");
                if (myCommand.Length > 0)
                {
                    var result = m_Pritalio.ReadMachineParameterValue(
                        Convert.ToInt32(myCommand), out theReply);
                }
            }
            else if (myCommand.StartsWith("Laser:")
                || myCommand.StartsWith("SET")
                || myCommand.StartsWith("PUT")
                || myCommand.StartsWith("CMD")
                || myCommand.StartsWith("LC")
                || m_Dialog.getLCCheckbox())
            {
                // With the LC checkbox set, every command not matched above gets "Laser:"
                // prepended, even one already starting with "Laser:". An empty string also enters
                // this branch.
                if (m_Dialog.getLCCheckbox())
                {
                    myCommand = "Laser:" + myCommand;
                }

                m_Pritalio.SendAndGetResponse(myCommand, ref theReply);

                if (theReply == string.Empty)
                {
                    theReply = "no reply or error";
                }
            }
            else if (myCommand != string.Empty)
            {
                // Any other non-empty text is sent as a plain command; an exception turns the
                // reply into "error". Empty text matches no branch and echoes an empty reply.
                try
                {
                    m_Pritalio.SendCommandString(myCommand);
                    theReply = "ACK - executed Pritalio command: " + myCommand;
                }
                catch
                {
                    theReply = "error";
                }
            }

            m_Dialog.PutTextToConsole("CMD: " + myCommand + " | REPLY: " + theReply,
                Color.Blue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void panelHelper()
        {
            Random ackrandom = new Random();
            int rr, rg, rb;
            int rx;
            int rs;
            int n;

            // Random.Next excludes its upper bound, so rx ranges over 0 to 5 and each colour value
            // over 1 to 99.
            rs = 3;
            rx = ackrandom.Next(0, 6);  // number of error code
            m_Pritalio.MotionIO.PutScriptCommand(
                "send_acknowledgement "
                + rs + " 0 " + rx + " ;");

            for (n = 0; n < 50; n++)
            {
                rr = ackrandom.Next(1, 100);
                rb = ackrandom.Next(1, 100);
                rg = ackrandom.Next(1, 100);
                // rr, rg and rb are passed in that order as the red, green and blue values.
                insideHelper(rr, rg, rb);
                System.Threading.Thread.Sleep(300);
            }

            // The closing all-zero acknowledgement follows the last round.
            m_Pritalio.MotionIO.PutScriptCommand("send_acknowledgement 0 0 0 0 0 ;");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void insideHelper(int theR, int theG, int theB)
        {
            // Each of the three commands carries one value in the first, second or third position,
            // with zeros elsewhere.
            m_Pritalio.MotionIO.PutScriptCommand(
                "send_acknowledgement "
                + theR + " 0 0 0 0");

            m_Pritalio.MotionIO.PutScriptCommand(
                "send_acknowledgement 0 "
                + theG + " 0 0 0");

            m_Pritalio.MotionIO.PutScriptCommand(
                "send_acknowledgement 0 0 "
                + theB + " 0 0");
        }


    }
}

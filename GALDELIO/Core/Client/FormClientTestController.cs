/*
 * Connects the buttons of a client test control to calls on the inherited m_Client and reports
 * each outcome in a status log. The constructor subscribes one handler per button. Each handler
 * reads its inputs from the test control, calls the matching client method, formats the returned
 * Result and any out values into a resource string, and appends the text to the log. Every handler
 * checks m_Client first, so clicks made while no client is assigned do nothing and log nothing.
 */
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.Resources;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Core.Client {
    /// <summary>
    /// Routes test-form button clicks to the client held in the base class's m_Client.
    /// </summary>
    public class FormClientTestController : ControlClientTestController {
        /// <summary>
        /// Supplies the user's input values (sub-version, dialog, module, user level, config file)
        /// and raises the button events.
        /// </summary>
        protected ControlClientTest m_ControlClientTest;
        /// <summary>
        /// Receives one formatted status line per completed client call.
        /// </summary>
        protected ControlStatusLog m_ControlStatusLog;

        /// <summary>
        /// Both controls are used right away to subscribe handlers, so passing null for the test
        /// control throws here. A null status log only fails later, when a handler tries to log.
        /// </summary>
        public FormClientTestController(ControlClientTest theControlClientTest, ControlStatusLog theControlStatusLog) {
            m_ControlClientTest = theControlClientTest;
            m_ControlStatusLog = theControlStatusLog;

            m_ControlClientTest.OnButtonGetVersion_Click += ControlClientTest_OnButtonGetVersion_Click;
            m_ControlClientTest.OnButtonShowDialog_Click += m_ControlClientTest_OnButtonShowDialog_Click;
            m_ControlClientTest.OnButtonGetClientStatus_Click += m_ControlClientTest_OnButtonGetClientStatus_Click;
            m_ControlClientTest.OnButtonInitClient_Click += m_ControlClientTest_OnButtonInitClient_Click;
            m_ControlClientTest.OnButtonExitClient_Click += m_ControlClientTest_OnButtonExitClient_Click;
            m_ControlClientTest.OnButtonSetUserLevel_Click += m_ControlClientTest_OnButtonSetUserLevel_Click;
            m_ControlClientTest.OnButtonGetUserLevel_Click += m_ControlClientTest_OnButtonGetUserLevel_Click;
            m_ControlClientTest.OnButtonSaveClientSettings_Click += m_ControlClientTest_OnButtonSaveClientSettings_Click;
            m_ControlClientTest.OnButtonLoadClientSettings_Click += m_ControlClientTest_OnButtonLoadClientSettings_Click;
        }

        /// <summary>
        /// Method calls GetVersion of the client.
        /// </summary>
        private void ControlClientTest_OnButtonGetVersion_Click(Object sender, EventArgs e) {
            // The same null guard appears in every handler, so no call or log entry happens until
            // m_Client is set.
            if (this.m_Client != null) {
                String lDescription;
                SubVersion lSubVersion = m_ControlClientTest.SubVersion;

                // The sub-version is read from the control before the call, so the logged value is
                // the one actually sent.
                Result lResult = this.m_Client.GetVersion(lSubVersion, out lDescription);
                // The log line shows the Result, the requested sub-version and the description the
                // client returned.
                String lStatusText = String.Format(Strings.strClient_Controller_Status_Get_Version_2, lResult.ToString(), lSubVersion.ToString(), lDescription);
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }

        /// <summary>
        /// Method showing the dialog.
        /// </summary>
        private void m_ControlClientTest_OnButtonShowDialog_Click(Object sender, EventArgs e) {
            if (this.m_Client != null) {
                DialogID lDialogID = m_ControlClientTest.DialogID;
                DialogState lDialogState = m_ControlClientTest.ShowState;

                // Only the Result is logged; the dialog ID and show state that were sent do not
                // appear in the status line.
                Result lResult = this.m_Client.ShowDialog(lDialogID, lDialogState);
                String lStatusText = String.Format(Strings.strClient_Controller_Status_ShowDialog_1, lResult.ToString());
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }
        /// <summary>
        /// Method calls GetClientStatus of the client.
        /// </summary>
        private void m_ControlClientTest_OnButtonGetClientStatus_Click(Object sender, EventArgs e) {
            if (this.m_Client != null) {
                Int32 mStateID;
                String mStateText;

                // Both out values are logged next to the Result, with the numeric state ID
                // converted to text.
                Result lResult = this.m_Client.GetClientStatus(out mStateID, out mStateText);
                String lStatusText = String.Format(Strings.strClient_Controller_Status_Get_Client_Status_3, lResult.ToString(), mStateID.ToString(), mStateText);
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }
        /// <summary>
        /// Method calls InitClient of the client.
        /// </summary>
        private void m_ControlClientTest_OnButtonInitClient_Click(Object sender, EventArgs e) {
            if (this.m_Client != null) {
                ModuleID lModuleID = m_ControlClientTest.ModuleID;
                UserLevel lUserLevel = m_ControlClientTest.UserLevel;

                // The init parameter combines the control's module, user level and config file
                // path with a fixed value list.
                ClientInitParameter mInitParam = new ClientInitParameter();
                mInitParam.ModuleID = lModuleID;
                mInitParam.UserLevel = lUserLevel;
                mInitParam.ConfigFile = m_ControlClientTest.ConfigFile;
                // Every init sends the same three boxed values: a string, the Int32 123 and the
                // Double 456.789. This shows how the client receives mixed-type values through an
                // object list.
                List<object> valueList = new List<object>();
                valueList.Add("T est");
                valueList.Add((object)123);
                valueList.Add((object)456.789);
                mInitParam.ValueList = valueList;

                Result lResult = m_Client.InitClient(mInitParam);
                String lStatusText = String.Format(Strings.strClient_Controller_Status_Init_Client_1, lResult.ToString());
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }
        /// <summary>
        /// Method calls ExitClient of the client.
        /// </summary>
        private void m_ControlClientTest_OnButtonExitClient_Click(Object sender, EventArgs e) {
            // The empty initial text is never logged; it is only replaced and used inside the
            // guard.
            String lStatusText = "";

            if (this.m_Client != null) {
                Result lResult = this.m_Client.ExitClient();
                lStatusText = String.Format(Strings.strClient_Controller_Status_Exit_Client_1, lResult.ToString());
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }

        /// <summary>
        /// Sends whichever user level is currently selected in the control, the same selector that
        /// InitClient reads.
        /// </summary>
        private void m_ControlClientTest_OnButtonSetUserLevel_Click(Object sender, EventArgs e) {
            String lStatusText = "";

            if (this.m_Client != null) {
                UserLevel lUserLevel = this.m_ControlClientTest.UserLevel;
                Result lResult = this.m_Client.SetUserLevel(lUserLevel);
                lStatusText = String.Format(Strings.strClient_Controller_Status_Set_User_Level_1, lResult.ToString());
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }

        /// <summary>
        /// Reads the client's current user level and logs it, so a SetUserLevel call can be checked
        /// right after it is made.
        /// </summary>
        private void m_ControlClientTest_OnButtonGetUserLevel_Click(Object sender, EventArgs e) {
            String lStatusText = "";

            if (this.m_Client != null) {
                UserLevel eUserLevel;
                // eUserLevel is assigned by the out parameter, which lets the handler format it
                // even when the Result is not a success.
                Result lResult = this.m_Client.GetUserLevel(out eUserLevel);
                lStatusText = String.Format(Strings.strClient_Controller_Status_UserLevel_2, lResult.ToString(), eUserLevel.ToString());
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }

        /// <summary>
        /// Method calls SaveClientSettings of the client.
        /// </summary>
        private void m_ControlClientTest_OnButtonSaveClientSettings_Click(Object sender, EventArgs e) {
            String lStatusText = "";

            if (this.m_Client != null) {
                // Saves to the config file path currently shown in the control, the same path that
                // InitClient and LoadClientSettings use.
                Result lResult = m_Client.SaveClientSettings(m_ControlClientTest.ConfigFile);
                lStatusText = String.Format(Strings.strClient_Controller_Status_Save_Sets_1, lResult.ToString());
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }
        /// <summary>
        /// Method calls LoadClientSettings of the client.
        /// </summary>
        private void m_ControlClientTest_OnButtonLoadClientSettings_Click(Object sender, EventArgs e) {
            String lStatusText = "";
            if (this.m_Client != null) {
                // Loads from the control's config file path, so a save followed by a load with the
                // path unchanged reads the file that was just written.
                Result lResult = m_Client.LoadClientSettings(m_ControlClientTest.ConfigFile);
                lStatusText = String.Format(Strings.strClient_Controller_Status_Load_Sets_2, lResult.ToString());
                this.m_ControlStatusLog.AddStatusText(lStatusText);
            }
        }
    }
}

/*
 * Lets a user read and change each setting of a laser device through buttons on a test panel, and
 * shows each outcome in a status log. The constructor attaches one private handler to each button
 * event of the panel. Every handler first checks the device inherited from the base controller,
 * treats it as ILaser, makes one synchronous device call, and writes the returned Result, plus any
 * values read, as one line to the status log. Readers pass out parameters and log what came back.
 * Writers take typed selections or parse text fields from the panel, together with a verify
 * choice, and log only the Result. Nothing is cached between clicks, so each click works from the
 * panel's values at that moment.
 */
using System;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using LaserOperatingMode = GALDELIO.Core.Client.IContracts.Enumerations.Mode.LaserOperatingMode;
using LaserPulseMode = GALDELIO.Core.Client.IContracts.Enumerations.Mode.LaserPulseMode;

namespace GALDELIO.Core.Client.ClientDeviceLaser
{
    /// <summary>
    /// Adds laser commands to the generic device test controller. The device, client and status-log
    /// controls go to the base constructor, while the laser panel is kept here. Handlers check only
    /// m_Device before using m_ControlStatusLog, so they rely on the log control being present
    /// whenever a device is set.
    /// </summary>
    public class FormClientDeviceLaserTestController : ClientDevice.FormClientDeviceTestController
    {
        /// <summary>
        /// The laser panel is both the source of every button event and the place the setters read
        /// their input text, enum selections and verify choices from. Those values are read each
        /// time a button is clicked, never stored in this class.
        /// </summary>
        private GALDELIO.Core.Client.UI.ControlLaserTest m_ControlLaserTest;

        // The monitor name under which a laser's test form tells the host it is shown or hidden.
        public const string STRING_CURRENT_MONITOR = "FormClientDeviceLaserTest";

        //#######################################################################################
        //Constructor
        //#######################################################################################

        public FormClientDeviceLaserTestController(GALDELIO.Core.Client.UI.ControlLaserTest theControlLaserTest, GALDELIO.Core.Client.UI.ControlDeviceTest theControlDeviceTest, GALDELIO.Core.Client.UI.ControlClientTest theControlClientTest, GALDELIO.Core.Client.UI.ControlStatusLog theControlStatusLog)
            : base(theControlDeviceTest, theControlClientTest, theControlStatusLog)
        {
            //Defaults
            m_ControlLaserTest = theControlLaserTest;

            // Each line pairs one panel event with the handler of matching name. Nothing wires
            // handlers by convention, so a new button needs its event on the panel and a line
            // here. Clicks made while no device is set still reach the handlers, which then do
            // nothing.
            m_ControlLaserTest.OnButtonGetCurrent_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetCurrent_Click);
            m_ControlLaserTest.OnButtonGetFirstPulseLevel_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetFirstPulseLevel_Click);
            m_ControlLaserTest.OnButtonGetFirstPulseRamp_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetFirstPulseRamp_Click);
            m_ControlLaserTest.OnButtonGetFirstPulseSuppression_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetFirstPulseSuppression_Click);
            m_ControlLaserTest.OnButtonGetFrequency_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetFrequency_Click);
            m_ControlLaserTest.OnButtonGetGateState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetGateState_Click);
            m_ControlLaserTest.OnButtonGetLaserPointerState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetLaserPointerState_Click);
            m_ControlLaserTest.OnButtonGetLaserType_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetLaserType_Click);
            m_ControlLaserTest.OnButtonGetMaxCurrent_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetMaxCurrent_Click);
            m_ControlLaserTest.OnButtonGetMaxFrequency_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetMaxFrequency_Click);
            m_ControlLaserTest.OnButtonGetMaxPower_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetMaxPower_Click);
            m_ControlLaserTest.OnButtonGetMinCurrent_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetMinCurrent_Click);
            m_ControlLaserTest.OnButtonGetMinFrequency_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetMinFrequency_Click);
            m_ControlLaserTest.OnButtonGetMinPower_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetMinPower_Click);
            m_ControlLaserTest.OnButtonGetOperatingMode_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetOperatingMode_Click);
            m_ControlLaserTest.OnButtonGetPower_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetPower_Click);
            m_ControlLaserTest.OnButtonGetPulseMode_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetPulseMode_Click);
            m_ControlLaserTest.OnButtonGetShutterState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetShutterState_Click);
            m_ControlLaserTest.OnButtonGetStandbyState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetStandbyState_Click);
            m_ControlLaserTest.OnButtonGetTemperature_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetTemperature_Click);
            m_ControlLaserTest.OnButtonGetToolParameters_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonGetToolParameters_Click);
            // The setter subscriptions start here. Unlike the getters, their handlers depend on
            // panel input, and most of them parse text before any device call is made.
            m_ControlLaserTest.OnButtonSetCurrent_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetCurrent_Click);
            m_ControlLaserTest.OnButtonSetFirstPulseLevel_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetFirstPulseLevel_Click);
            m_ControlLaserTest.OnButtonSetFirstPulseRamp_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetFirstPulseRamp_Click);
            m_ControlLaserTest.OnButtonSetFirstPulseSuppression_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetFirstPulseSuppression_Click);
            m_ControlLaserTest.OnButtonSetFrequency_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetFrequency_Click);
            m_ControlLaserTest.OnButtonSetGateState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetGateState_Click);
            m_ControlLaserTest.OnButtonSetLaserPointerState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetLaserPointerState_Click);
            m_ControlLaserTest.OnButtonSetOperatingMode_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetOperatingMode_Click);
            m_ControlLaserTest.OnButtonSetPower_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetPower_Click);
            m_ControlLaserTest.OnButtonSetPulseMode_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetPulseMode_Click);
            m_ControlLaserTest.OnButtonSetShutterState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetShutterState_Click);
            m_ControlLaserTest.OnButtonSetStandbyState_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetStandbyState_Click);
            m_ControlLaserTest.OnButtonSetTemperature_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetTemperature_Click);
            m_ControlLaserTest.OnButtonSetToolParameters_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSetToolParameters_Click);
            // Skip is the only command that sends no value and reads none back.
            m_ControlLaserTest.OnButtonSkipCurrentOperation_Click += new EventHandler<EventArgs>(m_ControlLaserTest_OnButtonSkipCurrentOperation_Click);
        }
        
        #region EventHandling ControlLaserTest

        /// <summary>
        /// Reads the present current. The null check covers only m_Device. The as cast yields null
        /// for a device that does not implement ILaser, and the call would then throw
        /// NullReferenceException, so this handler and every other one assume a laser device.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetCurrent_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                // C# requires the callee to assign an out parameter before it returns normally, so
                // the zero set here is replaced, and the logged number is whatever GetCurrent
                // produced.
                double aCurrent = new double();
                Result theResult = (m_Device as ILaser).GetCurrent(out aCurrent);
                string theStatus = "";
                // The Result and the value go into one line. If the device reports 1.5, the line
                // ends "Current=1.5". double.ToString follows the current culture, so under a
                // comma-decimal culture it reads "Current=1,5".
                theStatus = string.Format("GetCurrent={0}, Current={1}", theResult.ToString(), aCurrent.ToString());
                // The handler waits for the device call to return before logging, so a slow device
                // delays both the log line and the return from the click.
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        
        /// <summary>
        /// Reads the first pulse level the same way as the current reader: one out parameter, then
        /// one log line with the Result and the value.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetFirstPulseLevel_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aFirstPulseLevel = new double();
                Result theResult = (m_Device as ILaser).GetFirstPulseLevel(out aFirstPulseLevel);
                string theStatus = "";
                theStatus = string.Format("GetFirstPulseLevel={0}, FirstPulseLevel={1}", theResult.ToString(), aFirstPulseLevel.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        
        /// <summary>
        /// Reads the first pulse ramp as a double. The log label matches the device method name, so
        /// a log line can be traced back to the button that produced it.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetFirstPulseRamp_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aFirstPulseRamp = new double();
                Result theResult = (m_Device as ILaser).GetFirstPulseRamp(out aFirstPulseRamp);
                string theStatus = "";
                theStatus = string.Format("GetFirstPulseRamp={0}, FirstPulseRamp={1}", theResult.ToString(), aFirstPulseRamp.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        
        /// <summary>
        /// Reads the first pulse suppression value. It follows the same null check, ILaser cast and
        /// log format as the other double readers.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetFirstPulseSuppression_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aFirstPulseSuppression = new double();
                Result theResult = (m_Device as ILaser).GetFirstPulseSuppression(out aFirstPulseSuppression);
                string theStatus = "";
                theStatus = string.Format("GetFirstPulseSuppression={0}, FirstPulseSuppression={1}", theResult.ToString(), aFirstPulseSuppression.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        
        /// <summary>
        /// Reads the present frequency and logs it with the Result. It pairs with the frequency
        /// setter, so the two can be used to check a written value.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetFrequency_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aFrequency = new double();
                Result theResult = (m_Device as ILaser).GetFrequency(out aFrequency);
                string theStatus = "";
                theStatus = string.Format("GetFrequency={0}, Frequency={1}", theResult.ToString(), aFrequency.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }
       
        /// <summary>
        /// Reads the gate state as a LaserGateState enum. Enum ToString gives the member name, or
        /// the underlying number if the device returns a value that matches no named member.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetGateState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserGateState aLaserGateState = new LaserGateState();
                Result theResult = (m_Device as ILaser).GetGateState(out aLaserGateState);
                string theStatus = "";
                theStatus = string.Format("GetGateState={0}, GateState={1}", theResult.ToString(), aLaserGateState.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the laser pointer state. The value is logged by its enum name in the same way as
        /// the gate state.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetLaserPointerState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserPointerState aLaserPointerState = new LaserPointerState();
                Result theResult = (m_Device as ILaser).GetLaserPointerState(out aLaserPointerState);
                string theStatus = "";
                theStatus = string.Format("GetLaserPointerState={0}, LaserPointerState={1}", theResult.ToString(), aLaserPointerState.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads two values at once, the laser type and its subtype, through two out parameters.
        /// Both are logged in one line after the Result, in the order type then subtype.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetLaserType_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                // Both types are written with full namespace paths because the Type namespace
                // holding them is not among the file's using directives.
                GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserType aLaserType = new GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserType();
                GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserSubType aLaserSubType = new GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserSubType();
                Result theResult = (m_Device as ILaser).GetLaserType(out aLaserType, out aLaserSubType);
                string theStatus = "";
                theStatus = string.Format("GetLaserType={0}, LaserType={1}, LaserSubType={2}", theResult.ToString(), aLaserType.ToString(), aLaserSubType.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the upper current limit. Together with the minimum current reader, it shows the
        /// range the device reports for values typed into the current setter.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMaxCurrent_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aMaxCurrent = new double();
                Result theResult = (m_Device as ILaser).GetMaxCurrent(out aMaxCurrent);
                string theStatus = "";
                theStatus = string.Format("GetMaxCurrent={0}, MaxCurrent={1}", theResult.ToString(), aMaxCurrent.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the upper frequency limit. It follows the same pattern as the other limit readers.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMaxFrequency_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aMaxFrequency = new double();
                Result theResult = (m_Device as ILaser).GetMaxFrequency(out aMaxFrequency);
                string theStatus = "";
                theStatus = string.Format("GetMaxFrequency={0}, MaxFrequency={1}", theResult.ToString(), aMaxFrequency.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the upper power limit that the device reports.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMaxPower_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aMaxPower = new double();
                Result theResult = (m_Device as ILaser).GetMaxPower(out aMaxPower);
                string theStatus = "";
                theStatus = string.Format("GetMaxPower={0}, MaxPower={1}", theResult.ToString(), aMaxPower.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the lower current limit that the device reports.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMinCurrent_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aMinCurrent = new double();
                Result theResult = (m_Device as ILaser).GetMinCurrent(out aMinCurrent);
                string theStatus = "";
                theStatus = string.Format("GetMinCurrent={0}, MinCurrent={1}", theResult.ToString(), aMinCurrent.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the lower frequency limit that the device reports.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMinFrequency_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aMinFrequency = new double();
                Result theResult = (m_Device as ILaser).GetMinFrequency(out aMinFrequency);
                string theStatus = "";
                theStatus = string.Format("GetMinFrequency={0}, MinFrequency={1}", theResult.ToString(), aMinFrequency.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the lower power limit that the device reports.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMinPower_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aMinPower = new double();
                Result theResult = (m_Device as ILaser).GetMinPower(out aMinPower);
                string theStatus = "";
                theStatus = string.Format("GetMinPower={0}, MinPower={1}", theResult.ToString(), aMinPower.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Unlike most readers, this one sends an input: the mode type picked in the panel's getter
        /// selector, OperatingModeTypeGet. This selector is separate from OperatingModeTypeSet, so
        /// reading and writing can target different mode types.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetOperatingMode_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserModeType aLaserModeType = m_ControlLaserTest.OperatingModeTypeGet;
                LaserOperatingMode aLaserOperatingMode = new LaserOperatingMode();
                int aOperatingModeID = new int();
                // The device returns both an enum mode and a numeric mode ID. Both are logged, for
                // example "OperatingModeID=3" when the device reports 3.
                Result theResult = (m_Device as ILaser).GetOperatingMode(aLaserModeType, out aLaserOperatingMode, out aOperatingModeID);
                string theStatus = "";
                theStatus = string.Format("GetOperatingMode={0}, OperatingMode={1}, OperatingModeID={2}", theResult.ToString(), aLaserOperatingMode.ToString(), aOperatingModeID.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the present power and logs it together with the Result.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetPower_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aPower = new double();
                Result theResult = (m_Device as ILaser).GetPower(out aPower);
                string theStatus = "";
                theStatus = string.Format("GetPower={0}, Power={1}", theResult.ToString(), aPower.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the pulse mode as an enum and logs its name.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetPulseMode_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserPulseMode aLaserPulseMode = new LaserPulseMode();
                Result theResult = (m_Device as ILaser).GetPulseMode(out aLaserPulseMode);
                string theStatus = "";
                theStatus = string.Format("GetPulseMode={0}, PulseMode={1}", theResult.ToString(), aLaserPulseMode.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the shutter state as an enum and logs its name.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetShutterState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserShutterState aLaserShutterState = new LaserShutterState();
                Result theResult = (m_Device as ILaser).GetShutterState(out aLaserShutterState);
                string theStatus = "";
                theStatus = string.Format("GetShutterState={0}, ShutterState={1}", theResult.ToString(), aLaserShutterState.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads the standby state as an enum and logs its name.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetStandbyState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserStandbyState aLaserStandbyState = new LaserStandbyState();
                Result theResult = (m_Device as ILaser).GetStandbyState(out aLaserStandbyState);
                string theStatus = "";
                theStatus = string.Format("GetStandbyState={0}, StandbyState={1}", theResult.ToString(), aLaserStandbyState.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads one temperature. The panel's TemperatureType selects which one, and the
        /// temperature setter reads the same selector, so a read followed by a write targets the
        /// same temperature.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetTemperature_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserTemperatureType aLaserTemperatureType = m_ControlLaserTest.TemperatureType;
                double aTemperature = new double();
                Result theResult = (m_Device as ILaser).GetTemperature(aLaserTemperatureType, out aTemperature);
                string theStatus = "";
                theStatus = string.Format("GetTemperature={0}, Temperature={1}", theResult.ToString(), aTemperature.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Reads both tool parameters in a single call. The log labels keep the local names, so the
        /// line reads "aParam1=…, aParam2=…".
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetToolParameters_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aParam1 = new double();
                double aParam2 = new double();
                Result theResult = (m_Device as ILaser).GetToolParameters(out aParam1, out aParam2);
                string theStatus = "";
                theStatus = string.Format("GetToolParameters={0}, aParam1={1}, aParam2={2}", theResult.ToString(), aParam1.ToString(), aParam2.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Writes the current. The verify choice is read before the text is parsed. Double.TryParse
        /// uses the current culture, so "2.5" gives 2.5 under an invariant-style culture. Text such
        /// as "" or "abc" fails to parse, and then nothing is sent to the device and nothing is
        /// logged.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetCurrent_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                double aCurrent = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetCurrent;
                if (Double.TryParse(m_ControlLaserTest.Current, out aCurrent))
                {
                    // The VerifyState from the panel goes to the device unchanged. What it makes
                    // the device do lies in the ILaser implementation.
                    Result theResult = (m_Device as ILaser).SetCurrent(aCurrent, aVerifyState);
                    string theStatus = "";
                    // Setters log only the Result. To see the applied value, press the matching
                    // Get button afterwards.
                    theStatus = string.Format("SetCurrent={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }

        /// <summary>
        /// Writes the first pulse level from the panel text. It parses and skips silently like the
        /// current setter, so a value that cannot be parsed leaves no trace in the log.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetFirstPulseLevel_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aValue = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetFirstPulseLevel;
                if (Double.TryParse(m_ControlLaserTest.FirstPulseLevel, out aValue))
                {
                    Result theResult = (m_Device as ILaser).SetFirstPulseLevel(aValue, aVerifyState);
                    string theStatus = "";
                    theStatus = string.Format("SetFirstPulseLevel={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }

        /// <summary>
        /// Writes the first pulse ramp. Parsing and the verify choice follow the current setter:
        /// the device call happens only when the text parses as a double.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetFirstPulseRamp_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aValue = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetFirstPulseRamp;
                if (Double.TryParse(m_ControlLaserTest.FirstPulseRamp, out aValue))
                {
                    Result theResult = (m_Device as ILaser).SetFirstPulseRamp(aValue, aVerifyState);
                    string theStatus = "";
                    theStatus = string.Format("SetFirstPulseRamp={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }

        /// <summary>
        /// Writes the first pulse suppression, sent only if the panel text parses as a double in
        /// the current culture.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetFirstPulseSuppression_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aValue = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetFirstPulseSuppression;
                if (Double.TryParse(m_ControlLaserTest.FirstPulseSuppression, out aValue))
                {
                    Result theResult = (m_Device as ILaser).SetFirstPulseSuppression(aValue, aVerifyState);
                    string theStatus = "";
                    theStatus = string.Format("SetFirstPulseSuppression={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }

        /// <summary>
        /// Writes the frequency. The text is parsed as a double, and on failure the click has no
        /// effect and logs nothing.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetFrequency_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aValue = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetFrequency;
                if (Double.TryParse(m_ControlLaserTest.Frequency, out aValue))
                {
                    Result theResult = (m_Device as ILaser).SetFrequency(aValue, aVerifyState);
                    string theStatus = "";
                    theStatus = string.Format("SetFrequency={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }

        /// <summary>
        /// Writes the gate state. The value is an enum taken straight from the panel, so nothing is
        /// parsed, and every click with a device set reaches the device and logs a line.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetGateState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserGateState aGateState = m_ControlLaserTest.GateState;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetGateState;
                Result theResult = (m_Device as ILaser).SetGateState(aGateState, aVerifyState);
                string theStatus = "";
                theStatus = string.Format("SetGateState={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Writes the laser pointer state. The local keeps the name aGateState, but it holds the
        /// panel's LaserPointerState selection.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetLaserPointerState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserPointerState aGateState = m_ControlLaserTest.LaserPointerState;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetLaserPointerState;
                Result theResult = (m_Device as ILaser).SetLaserPointerState(aGateState, aVerifyState);
                string theStatus = "";
                theStatus = string.Format("SetLaserPointerState={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Sets the operating mode from three panel inputs: the mode type from the setter selector,
        /// the enum mode, and an ID typed as text.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetOperatingMode_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserModeType aOperatingModeType = m_ControlLaserTest.OperatingModeTypeSet;
                LaserOperatingMode aOperatingMode = m_ControlLaserTest.OperatingMode;
                int aOperatingModeId = 0;
                // Unlike the double setters, a failed parse does not stop the call. The ID falls
                // back to 0 and is still sent. "7" sends 7, while "" or "x" sends 0, so a typo
                // goes to the device as mode ID 0.
                if (!int.TryParse(m_ControlLaserTest.OperatingModeID, out aOperatingModeId)) 
                    aOperatingModeId = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetOperatingMode;
                Result theResult = (m_Device as ILaser).SetOperatingMode(aOperatingModeType, aOperatingMode, aOperatingModeId, aVerifyState);
                string theStatus = "";
                theStatus = string.Format("SetOperatingMode={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Writes the power, sent only when the panel text parses as a double.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetPower_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aValue = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetPower;
                if (Double.TryParse(m_ControlLaserTest.Power, out aValue))
                {
                    Result theResult = (m_Device as ILaser).SetPower(aValue, aVerifyState);
                    string theStatus = "";
                    theStatus = string.Format("SetPower={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }

        /// <summary>
        /// Writes the pulse mode chosen in the panel. There is no parsing, so each click with a
        /// device set produces a device call and a log line.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetPulseMode_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserPulseMode aLaserPulseMode = m_ControlLaserTest.PulseMode;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetPulseMode;
                Result theResult = (m_Device as ILaser).SetPulseMode(aLaserPulseMode, aVerifyState);
                string theStatus = "";
                theStatus = string.Format("SetPulseMode={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Writes the shutter state from the panel's enum selection, with no parsing step.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetShutterState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserShutterState aShutterState = m_ControlLaserTest.ShutterState;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetShutterState;
                Result theResult = (m_Device as ILaser).SetShutterState(aShutterState, aVerifyState);
                string theStatus = "";
                theStatus = string.Format("SetShutterState={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Writes the standby state from the panel's enum selection.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetStandbyState_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                LaserStandbyState aStandbyState = m_ControlLaserTest.StandbyState;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetStandbyState;
                Result theResult = (m_Device as ILaser).SetStandbyState(aStandbyState, aVerifyState);
                string theStatus = "";
                theStatus = string.Format("SetStandbyState={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }

        /// <summary>
        /// Writes a temperature. The target comes from the same TemperatureType selector that the
        /// reader uses. The value is sent only if its text parses as a double.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetTemperature_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserTemperatureType aLaserTemperatureType = m_ControlLaserTest.TemperatureType;
                double aValue = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetTemperature;
                if (Double.TryParse(m_ControlLaserTest.Temperature, out aValue))
                {
                    Result theResult = (m_Device as ILaser).SetTemperature(aLaserTemperatureType, aValue, aVerifyState);
                    string theStatus = "";
                    theStatus = string.Format("SetTemperature={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }
     
        /// <summary>
        /// Writes both tool parameters together. The device gets nothing unless both fields parse.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetToolParameters_Click(object sender, EventArgs e)
        {
            if (m_Device != null)
            {
                double aParam1 = 0;
                double aParam2 = 0;
                VerifyState aVerifyState = m_ControlLaserTest.VerifySetToolParameters;
                // The && short-circuits: if ToolParameter1 fails to parse, ToolParameter2 is never
                // parsed, and no call or log line follows. For example, "1.0" and "2.0" send (1.0,
                // 2.0), while "1.0" and "" send nothing.
                if (Double.TryParse(m_ControlLaserTest.ToolParameter1, out aParam1) && 
                    Double.TryParse(m_ControlLaserTest.ToolParameter2, out aParam2))
                {
                    Result theResult = (m_Device as ILaser).SetToolParameters(aParam1, aParam2, aVerifyState);
                    string theStatus = "";
                    theStatus = string.Format("SetToolParameters={0}", theResult.ToString());
                    m_ControlStatusLog.AddStatusText(theStatus);
                }
            }
        }

        /// <summary>
        /// Asks the device to skip its present operation. The call takes no arguments, and the log
        /// line carries only the Result.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSkipCurrentOperation_Click(object sender, EventArgs e)
        {
            if(m_Device != null)
            {
                Result theResult = (m_Device as ILaser).SkipCurrentOperation();
                string theStatus = "";
                theStatus = string.Format("SkipCurrentOperation={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(theStatus);
            }
        }
        #endregion EventHandling      
    } 
}

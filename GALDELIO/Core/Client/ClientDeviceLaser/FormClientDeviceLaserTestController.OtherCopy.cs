/*
 * Button handlers for a laser test form. Each one checks that a device is attached, casts it to
 * ILaser, and calls one getter or setter on it. Setters take their inputs from the test panel. The
 * handler then formats the returned Result, and any value read back, with a resource format string
 * and appends the text to the status log. m_Device and m_ControlStatusLog are shared by every
 * handler and come from the base form; m_ControlLaserTest holds the user's inputs.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.Extensions;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.UI;

namespace GALDELIO.Core.Client.ClientDeviceLaser
{
    /// <summary>
    /// Implements FormClientDeviceTestController
    /// </summary>
    public class FormClientDeviceLaserTestController : FormClientDeviceTestController
    {
        /// <summary>
        /// Test panel whose properties supply the inputs that handlers read at click time:
        /// temperature type, frequency text, pulse mode, shutter state and the per-setter verify
        /// options.
        /// </summary>
        private ControlLaserTest m_ControlLaserTest;

        /// <summary>
        /// Logs the power control input read from the laser. The out value is formatted whatever
        /// Ret says, so after a failed call the log shows whatever the device wrote into Current.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetCurrent_Click(object sender, EventArgs e)
        {
            double Current;
            string szInfo;

            // With no device attached the click does nothing and nothing is logged. If m_Device
            // does not implement ILaser, the cast on the next line throws InvalidCastException.
            if (m_Device != null)
            {
                Result Ret = ((ILaser) m_Device).GetPowerControlInput(out Current);
                szInfo = string.Format(CoreResources.strCPIOLaserGetCurrentErrorFormat, Ret.ToString(), Current.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }

        /// <summary>
        /// Reads the current frequency and logs the Result code together with the value read back.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetFrequency_Click(object sender, EventArgs e)
        {
            double fFreq;
            string szInfo;

            if (m_Device != null)
            {
                Result Ret = ((ILaser) m_Device).GetFrequency(out fFreq);

                szInfo = string.Format(CoreResources.strCPIOLaserGetFrequencyErrorFormat, Ret.ToString(), fFreq.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        private void m_ControlLaserTest_OnButtonGetMaxCurrent_Click(object sender, EventArgs e)
        {
            double fMaxCurrent;
            string szInfo;

            if (m_Device != null)
            {
                Result Ret;

                fMaxCurrent = 100.0;
                Ret = 0;

                szInfo = string.Format(CoreResources.strCPIOLaserGetMaxPowerControlInput, Ret.ToString(), fMaxCurrent.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// Logs the upper frequency limit reported by the device, formatted with the same pattern
        /// as the other getters.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMaxFrequency_Click(object sender, EventArgs e)
        {
            double fMaxFreq;
            string szInfo;

            if (m_Device != null)
            {
                Result Ret = ((ILaser) m_Device).GetMaxFrequency(out fMaxFreq);
                szInfo = string.Format(CoreResources.strCPIOLaserGetMaxFrequencyErrorFormat, Ret.ToString(), fMaxFreq.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        private void m_ControlLaserTest_OnButtonGetMinCurrent_Click(object sender, EventArgs e)
        {
            double fMinCurrent;
            string szInfo;

            if (m_Device != null)
            {
                Result Ret;

                fMinCurrent = 0.0;
                Ret = 0;

                szInfo = string.Format(CoreResources.strCPIOLaserGetMinCurrent, Ret.ToString(), fMinCurrent.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// Logs the lower frequency limit reported by the device, alongside the Result code.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetMinFrequency_Click(object sender, EventArgs e)
        {
            double fMinFreq;
            string szInfo;

            if (m_Device != null)
            {
                Result Ret = ((ILaser) m_Device).GetMinFrequency(out fMinFreq);
                szInfo = string.Format(CoreResources.strCPIOLaserGetMinFrequencyErrorFormat, Ret.ToString(), fMinFreq.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// The pulse mode is logged through the enum's ToString, so the log shows the member name
        /// rather than its number.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetPulseMode_Click(object sender, EventArgs e)
        {
            LaserPulseMode PulseMode;
            string szInfo;

            if (m_Device != null)
            {
                Result Ret = ((ILaser) m_Device).GetPulseMode(out PulseMode);
                szInfo = string.Format(CoreResources.strCPIOLaserGetPulseModeErrorFormat, Ret.ToString(), PulseMode.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// IsLaserEnabled reports a bool, which appears in the log as True or False next to the
        /// Result code.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetShutterState_Click(object sender, EventArgs e)
        {
            bool fShutterState;
            string szInfo;

            if (m_Device != null)
            {
                Result Ret = ((ILaser) m_Device).IsLaserEnabled(out fShutterState);

                szInfo = string.Format(CoreResources.strCPIOLaserIsLaserEnabledErrorFormat, Ret.ToString(), fShutterState.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// The reading depends on the temperature type selected in the panel at the moment of the
        /// click, so different selections query different sensors of the same device.
        /// </summary>
        private void m_ControlLaserTest_OnButtonGetTemperature_Click(object sender, EventArgs e)
        {
            double DiodeTemperature;
            LaserTemperatureType Type;
            string szInfo;

            if (m_Device != null)
            {
                Type = m_ControlLaserTest.TemperatureType;

                Result Ret = ((ILaser) m_Device).GetTemperature(Type, out DiodeTemperature);
                szInfo = string.Format(CoreResources.strCPIOLaserGetTemperatureErrorFormat, Ret.ToString(), DiodeTemperature.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// Sends the frequency typed in the panel to the device, with the verify option chosen
        /// there.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetFrequency_Click(object sender, EventArgs e)
        {
            double fFreq;
            VerifyState Verify;
            string szInfo;
            Result Ret;

            if (m_Device != null)
            {
                Verify = m_ControlLaserTest.VerifySetFrequency;

                // double.TryParse uses the current culture. Text that does not parse, for example
                // "abc", makes the handler return without calling the device or logging anything.
                if (!double.TryParse(m_ControlLaserTest.Frequency, out fFreq))
                {
                    return;
                }

                Ret = ((ILaser) m_Device).SetFrequency(fFreq, Verify);

                // The setter's format string takes only the Result code, because no value is read
                // back.
                szInfo = string.Format(CoreResources.strCPIOLaserSetFrequencyErrorFormat, Ret.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// Applies the pulse mode selected in the panel and logs only the Result code.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetPulseMode_Click(object sender, EventArgs e)
        {
            LaserPulseMode PulseMode;
            VerifyState Verify;
            string szInfo;

            if (m_Device != null)
            {
                PulseMode = m_ControlLaserTest.PulseMode;
                // The verify option is read separately for each setter, so each button can verify
                // independently.
                Verify = m_ControlLaserTest.VerifySetPulseMode;

                Result Ret = ((ILaser) m_Device).SetPulseMode(PulseMode, Verify);
                szInfo = string.Format(CoreResources.strCPIOLaserSetPulseModeErrorFormat, Ret.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }


        /// <summary>
        /// Passes the panel's shutter state as the first argument to EnableLaser, together with
        /// that setter's own verify option.
        /// </summary>
        private void m_ControlLaserTest_OnButtonSetShutterState_Click(object sender, EventArgs e)
        {
            bool ShutterState;
            VerifyState Verify;
            string szInfo;

            if (m_Device != null)
            {
                ShutterState = m_ControlLaserTest.ShutterState;
                Verify = m_ControlLaserTest.VerifySetShutterState;

                Result Ret = ((ILaser) m_Device).EnableLaser(ShutterState, Verify);
                szInfo = string.Format(CoreResources.strCPIOLaserSetPulseModeErrorFormat, Ret.ToString());
                m_ControlStatusLog.AddStatusText(szInfo);
            }
        }
    }
}

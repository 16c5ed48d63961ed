/*
 * Opens or hides the machine set-up dialog and fills its status area with version and device
 * details. Show first lets the dialog be created, then, in the set-up tool host, widens the set of
 * possible steps when a camera may exist. It then marks each step available or not, shows the
 * dialog and writes status lines. In the set-up tool host it also makes the dialog the main form
 * and attaches a new camera dialog. addCurrentProgramVersion wraps each status detail in its own
 * try block, so one failing lookup writes a fallback line and the rest still run.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using PritalioTypes = GALDELIO.Pritalio.Machines.PritalioTypes;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class MachineSetUpController
    {

        #region From interface IMachineSetUpController

        /// <summary>
        /// NoInlining keeps the JIT from inlining this method, so it stays its own stack frame.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Show(Form theFormToInvoke, IWin32Window theParent, bool isShown)
        {
            if (isShown)
            {
                // initDialog goes through ThreadSafeAccess.InvokeIfRequired with theFormToInvoke.
                // m_MainDialog is checked only afterwards, because creation can leave it null or
                // disposed.
                ThreadSafeAccess.InvokeIfRequired(theFormToInvoke, () => initDialog());
                if (m_Pritalio.Host == HostApplication.SetUpTool)
                {
                    // This must run before the availability loop below, so the camera steps it
                    // turns on are already set when the dialog reads them.
                    correctPossibleSetUpSteps();
                }
                if (m_MainDialog != null && !m_MainDialog.IsDisposed)
                {
                    if (!m_MainDialog.Visible)
                    {
                        // Availability is pushed only when the dialog is hidden, so a Show on an
                        // already visible dialog keeps its current step states. A step missing
                        // from PossibleSetUpSteps counts as unavailable.
                        foreach (SetUpSteps step in Enum.GetValues(typeof(SetUpSteps)))
                        {
                            m_MainDialog.GaldelioSetAvailabilityOfSetUpStep(step, m_Pritalio.PossibleSetUpSteps.ContainsKey(step) ? m_Pritalio.PossibleSetUpSteps[step] : false);
                        }
                        m_MainDialog.Show(theParent);
                    }
                    if (m_Pritalio.Host == HostApplication.SetUpTool)
                    {
                        m_Pritalio.ApplicationMainForm = m_MainDialog;
                        m_MainDialog.Refresh();
                        // Refresh, DoEvents, a 10 ms sleep and a second DoEvents let pending
                        // window messages such as painting run before the camera dialog is built.
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                        Application.DoEvents();
                        if (m_Pritalio.PritalioSettings.Camera.HasCamera == TripleState.True)
                        {
                            // A new CameraDialog is built on each such Show while the settings say
                            // the machine has a camera, and it replaces the one the camera object
                            // held.
                            CameraDialog cameraDialog = new CameraDialog();
                            cameraDialog.CallActionClicked += m_Pritalio.Camera.CameraDialog_CallActionClicked;
                            // Setting Owner ties the camera dialog to the main dialog, so WinForms
                            // keeps it above that dialog and minimizes and closes it along with
                            // it.
                            cameraDialog.Owner = m_MainDialog;
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(10);
                            Application.DoEvents();
                            cameraDialog.UpdateView(m_Pritalio.Host);
                            m_Pritalio.Camera.CameraDialog = cameraDialog;
                            System.Threading.Thread.Sleep(10);
                            Application.DoEvents();
                        }
                    }
                    // Removing the handler before adding it keeps repeated Show calls from
                    // subscribing it more than once, which would run it several times per event.
                    m_Pritalio.EventsAndMessages.VacuumTimeExceeded -= m_VacuumTimeExceededHandler;
                    m_Pritalio.EventsAndMessages.VacuumTimeExceeded += m_VacuumTimeExceededHandler;
                    m_MainDialog.GaldelioShowStatusText(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(175664));
                    // The version lines are written after the first status text, so they appear
                    // below it.
                    addCurrentProgramVersion();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(m_Pritalio.ApplicationMainForm, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(175684), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(175730), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    // When the dialog could not be created, the controller reports itself done
                    // right after the error message, and nothing below runs.
                    fireSetUpControllerDone();
                    return;
                }
                updateView();
                // Hosts other than CircuitPro and BoardMaster get the camera dialog shown through
                // Invoke on the main dialog, which runs the call on that dialog's thread.
                if (m_Pritalio.Host != HostApplication.CircuitPro && m_Pritalio.Host != HostApplication.BoardMaster)
                {
                    m_MainDialog.Invoke(new Action(() => m_Pritalio.Camera.ShowCameraDialog(m_MainDialog, true)));
                }
                // Added on every Show with isShown true whose dialog opened.
                m_Pritalio.ActiveOperations.Add(ActiveOperation.MachineSetUp);
            }
            else if (m_MainDialog != null && !m_MainDialog.IsDisposed && m_MainDialog.Visible)
            {
                // Hiding goes through Invoke when the caller is not on the dialog's thread,
                // because WinForms controls may only be changed from the thread that created them.
                if (m_MainDialog.InvokeRequired)
                {
                    m_MainDialog.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(m_MainDialog.Hide));
                }
                else
                {
                    m_MainDialog.Hide();
                }
            }
        }

        #endregion


        /// <summary>
        /// Only ever sets the four camera-related steps to true, and only when
        /// DefaultCameraAvailability is anything other than NotAvailable. It never sets a step to
        /// false, so steps that are already on stay on.
        /// </summary>
        private void correctPossibleSetUpSteps()
        {
            if (m_Pritalio.DefaultCameraAvailability != OptionState.NotAvailable)
            {
                m_Pritalio.PossibleSetUpSteps[SetUpSteps.SetUpCamera] = true;
                m_Pritalio.PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
                m_Pritalio.PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;
                m_Pritalio.PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = true;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addCurrentProgramVersion()
        {
            try
            {
                // GetEntryAssembly can return null, for example when called from unmanaged code.
                // The null check then skips this line without writing a fallback text.
                Assembly assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                {
                    // Any exception here, such as a null Version, is caught, and the fallback line
                    // below is written instead.
                    m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(175744), assembly.GetName().Name, assembly.GetName().Version.ToString()));
                }
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(175820));
            }
            try
            {
                // Reports the assembly that contains PritalioController, which may differ from the
                // entry program.
                Assembly assembly3 = Assembly.GetAssembly(typeof(PritalioController));
                if (assembly3 != null)
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(175912), assembly3.GetName().Name, assembly3.GetName().Version.ToString()));
                }
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(175978));
            }
            try
            {
                m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176060), m_Pritalio.DeviceInfo.FirmwareVersion));
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176114));
            }
            try
            {
                // The serial number line is written only when the setting differs from this fixed
                // string.
                if (!string.Equals(m_Pritalio.PritalioSettings.SerialNumber, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176180)))
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176198), m_Pritalio.PritalioSettings.SerialNumber));
                }
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176282));
            }
            try
            {
                string text = string.Empty;
                // The FPGA version comes back through the ref string. On a result other than Ok,
                // both the result value and whatever text was returned are written, so a partial
                // answer is still visible.
                global::GALDELIO.Core.Client.IContracts.Enumerations.Result result = m_Pritalio.DeviceInfo.GetFpgaVersionNumber(ref text);
                if (result == global::GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176378), text));
                }
                else
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176418), result, text));
                }
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176486));
            }
            try
            {
                string deviceDescription;
                // The description comes back through the out parameter, and any exception from the
                // call or the formatting falls through to the fallback line.
                m_Pritalio.DeviceInfo.getDeviceDescription(out deviceDescription);
                m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176544), deviceDescription));
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(176612));
            }
        }
    }
}
